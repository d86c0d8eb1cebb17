/*
 * Base class for a luck level that subclasses compute from an external value through GetLuckLevel.
 * SetupLuckLevel runs in Awake for subclass setup. Five seconds after Start, and then every 30
 * seconds, the level is recomputed. Whenever it changes, "SetLuckLevel" is broadcast to this
 * object and its children.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class LuckManager : MonoBehaviour
{
	private int itsExternalLuck;
	private int itsLuckLevel;
		
	public virtual void Awake ()
	{
		itsExternalLuck = 0;
		itsLuckLevel = 0;
		SetupLuckLevel ();
	}
	
	public virtual void Start ()
	{
		StartCoroutine_Auto (MessageSequence ());
	}
	
	private IEnumerator MessageSequence ()
	{
		int theNewLevel;
		yield return new WaitForSeconds (5);
		while (true) {
			theNewLevel = GetLuckLevel (itsExternalLuck);
			if (theNewLevel != itsLuckLevel) {
				itsLuckLevel = theNewLevel;
				// The message is sent only on a change, so a level that stays at the initial 0 is
				// never broadcast.
				BroadcastMessage ("SetLuckLevel", itsLuckLevel, SendMessageOptions.DontRequireReceiver);
				if (Application.isEditor) {
					print (tag + ":LuckLevel = " + itsLuckLevel.ToString ("D"));
				}
			}
			yield return new WaitForSeconds (30);
		}
	}

	protected virtual void SetupLuckLevel ()
	{}

	protected virtual int GetLuckLevel (int theExternalLuck)
	{ 
		// The base class always yields 0, so with no override the level never changes.
		return 0;
	}

	public virtual void SetExternalLuck (int theExternalLuck)
	{
		itsExternalLuck = theExternalLuck;
	}

	public virtual int RefLuckLevel ()
	{
		return itsLuckLevel;
	}
}
