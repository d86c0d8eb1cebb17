/*
 * Keeps one calendar snapshot in static fields, shared by every instance, and fills it from the
 * system clock on Awake and OnDestroy unless debug mode is on. Month and day are packed into a
 * single month*100+day index, and the static TestDate compares that index with fixed holiday
 * values. ApplyDebugDate toggles between the inspector's itsDebugDate and the real clock. Because
 * the state is static, the choice also applies to later instances and to TestDate, RefHour and
 * RefMinute.
 */
using UnityEngine;
using System;

[System.Serializable]
public class CalenderManager : MonoBehaviour {
	public int itsDebugDate;

	static	private	int	itsMonth;
	static	private	int	itsDateIndex;
	static	private	int	itsHour;
	static	private	int	itsMinute;

	/// <summary>
	/// Static, so every instance shares it and it keeps its value after the component is destroyed;
	/// while it is set, Awake and OnDestroy leave the snapshot untouched.
	/// </summary>
	static	private	bool	isDebugMode;

	public virtual void Awake() {
		if(isDebugMode) {
			if(Application.isEditor) print("entry : Today is " + itsMonth + "," + itsDateIndex + " " + itsHour + ":" + itsMinute + " in debug mode");
		} else {
			SetSystemDate();
			if(Application.isEditor) print("entry : Today is " + itsMonth + "," + itsDateIndex + " " + itsHour + ":" + itsMinute);
		}
	}

	public virtual void OnDestroy() {
		if(!isDebugMode) {
			SetSystemDate();
			if(Application.isEditor) print("exit : Today is " + itsMonth + "," + itsDateIndex + " " + itsHour + ":" + itsMinute);
		}
	}

	public virtual void ApplyDebugDate() {
		if(isDebugMode) {
			SetSystemDate();
			isDebugMode = false;
			if(Application.isEditor) print("Stop debug mode " + itsMonth.ToString("D") + "," + itsDateIndex.ToString("D"));
		} else {
			SetDebugDate();
			isDebugMode = true;
			if(Application.isEditor) print("Debug date is " + itsMonth.ToString("D") + "," + itsDateIndex.ToString("D"));
		}
	}

	private	void SetSystemDate() {
		DateTime myTime;
		myTime = DateTime.Now;
		itsMonth = myTime.Month;
		// Packs the date into one integer: March 3 gives 3*100+3 = 303, and December 25 gives
		// 1225.
		itsDateIndex = itsMonth * 100 + myTime.Day;
		itsHour = myTime.Hour;
		itsMinute = myTime.Minute;
	}

	private	void SetDebugDate() {
		// itsDebugDate uses the same month*100+day form, so 1031 yields month 10 and index 1031;
		// the hour and minute are fixed at 10:10.
		itsMonth = itsDebugDate/100;
		itsDateIndex = itsDebugDate;
		itsHour = 10;
		itsMinute = 10;
	}

	/// <summary>
	/// Types not listed return false, and TODAY returns true whatever the date. The answer reflects
	/// whichever of Awake, OnDestroy or ApplyDebugDate last wrote the snapshot.
	/// </summary>
	static	public	bool	TestDate(CalenderManagerDateType theDateType) {
		bool	myResult = false;

		switch(theDateType) {
		case	CalenderManagerDateType.NEWYEAR:
			myResult = (itsDateIndex == 101);
			break;
		case	CalenderManagerDateType.NEWYEARS:
			myResult = (itsDateIndex == 101 || itsDateIndex == 102 || itsDateIndex == 103);
			break;
		case	CalenderManagerDateType.VALENTINE:
			myResult = (itsDateIndex == 214);
			break;
		case	CalenderManagerDateType.APRILFOOL:
			myResult = (itsDateIndex == 401);
			break;
		case	CalenderManagerDateType.SEVENSTARS:
			myResult = (itsDateIndex == 707);
			break;
		case	CalenderManagerDateType.HALLOWEEN:
			myResult = (itsDateIndex == 1031);
			break;
		case	CalenderManagerDateType.CHRISTMAS:
			myResult = (itsDateIndex == 1224 || itsDateIndex == 1225);
			break;
		case	CalenderManagerDateType.NEWYEARSEVE:
			myResult = (itsDateIndex == 1231);
			break;
		case	CalenderManagerDateType.LUCKYDAY:
			myResult = (itsDateIndex == 101 || itsDateIndex == 303 || itsDateIndex == 505 || itsDateIndex == 707 || itsDateIndex == 909 || itsDateIndex == 1111);
			break;
		case	CalenderManagerDateType.TODAY:
			myResult = true;
			break;
		default:
			break;
		}

		return	myResult;
	}

	static	public	int	RefHour() {
		return	itsHour;
	}

	static	public	int	RefMinute() {
		return	itsMinute;
	}

	public virtual void Main() {
	}
}
