// The armament prefabs and the store that holds them at the index of their id, built from their parts
// as the game's prefabs are: each root carries its Arm*Action with its inspector values, and the
// children and components its code looks up.
using UnityEngine;

namespace Play
{
	public static partial class Scenes
	{
		/// <summary>The ArmamentStore prefab: ArmamentStoreManager with every armament at its id.</summary>
		internal static GameObject ArmamentStore()
		{
			GameObject aStore = Engine.Prefab("ArmamentStore");
			ArmamentStoreManager aManager = aStore.AddComponent<ArmamentStoreManager>();
			foreach (GameObject anArmament in new[] { Powerbeam() })
				aManager.itsArmaments[anArmament.GetComponent<ArmamentAction>().GetArmamentId()] = anArmament;
			return aStore;
		}

		/// <summary>An armament's root: its action, with a line renderer, looping audio, or a plain source.</summary>
		static T Armament<T>(string theName, bool isBeam = false, bool isLoop = false) where T : ArmamentAction
		{
			GameObject anArmament = Engine.Prefab(theName);
			if (isBeam) anArmament.AddComponent<LineRenderer>().enabled = false;
			AudioSource anAudio = anArmament.AddComponent<AudioSource>();
			anAudio.clip = Art.Clip(theName);
			if (isLoop) anArmament.AddComponent<LoopAudio>();
			return anArmament.AddComponent<T>();
		}

		static GameObject Powerbeam()
		{
			ArmPowerbeamAction anAction = Armament<ArmPowerbeamAction>("Powerbeam", true, true);
			anAction.itsBeamRange = 30;
			anAction.itsBeamPower = 10;
			Emitter(anAction.gameObject, "HitEmitter", 0.3f);
			return anAction.gameObject;
		}
	}
}
