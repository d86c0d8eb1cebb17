using UnityEngine;

/// <summary>
/// Help for a player who keeps losing. The helper daemon offers it once five sorties in a row have
/// failed since the last help; taking it raises every unlocked armament one level, and marks the
/// player as a weakling, which bars the expert badge. Kept with the entry: "06A00" how often help
/// was taken, "06A01" the sortie count when it was last taken.
/// </summary>
[System.Serializable]
public class WeaklingHelper : MonoBehaviour {

	// Failures in a row before help is offered; the operator starts to worry at the same count.
	const int itsFailureLimit = 5;

	//=====  Public Methods  =====

	/// <summary>
	/// Above 0 while the failures in a row since the last help reach the limit (1 at the limit).
	/// </summary>
	public virtual int RefWeaklingStatus() {
		int myFailures;

		// Only sorties after the last help count, so the offer does not return at once.
		myFailures = Mathf.Min(-SortieManager.itsLastBattleResult, SortieManager.itsTotalBattleCount - UserPrefsManager.GetIntEntry("06A01", 0));
		return myFailures - itsFailureLimit + 1;
	}

	public virtual int RefWeaklingCount() {
		return UserPrefsManager.GetIntEntry("06A00", 0);
	}

	public virtual void SetWeakling() {
		ArmamentStoreManager myStore;
		GameObject myArmament;
		ArmamentAction myAction;
		int i;

		UserPrefsManager.SetIntEntry("06A00", RefWeaklingCount() + 1);
		UserPrefsManager.SetIntEntry("06A01", SortieManager.itsTotalBattleCount);

		myStore = GetComponent<ArmamentLab>().RefArmamentStoreManager();
		for (i = 0; i < myStore.GetSize(); i++) {
			myArmament = myStore.GetItem(i);
			if (myArmament) {
				myAction = myArmament.GetComponent<ArmamentAction>();
				// ForceLevel only raises the earned level; the update with no wrecks then takes the
				// level in use one step up to it now.
				myAction.ForceLevel(Mathf.Min(myAction.GetPlayerLevel() + 1, myAction.GetMaxLevel()));
				myStore.CountWrecks(myAction.GetArmamentId(), 0);
			}
		}
		UserPrefsManager.SaveEntries();
	}
}
