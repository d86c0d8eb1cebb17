// The BattleField scene: the console with the field's name, the monitor that follows the player's ship
// at z = 0, the enemy field manager running the area chosen in the home base, and the ship, which waits
// at z = 100 until its entry portal brings it into the field. The battle field is the XY plane.
using UnityEngine;

namespace Play
{
	public static partial class Scenes
	{
		static void BattleField()
		{
			Camera();
			GameObject aFader = Fader();
			GameObject aStore = ArmamentStore();
			GameObject aWreck = Wreck();
			GameObject aConsole = BattleFieldConsole(aFader);
			GameObject aShip = PlayerShip(aConsole, aStore, aWreck);
			GameMonitor(aConsole, aShip);
			GameObject aFields = Thing("EnemyFieldManager", Vector3.zero);
			EnemyFieldManager aManager = aFields.AddComponent<EnemyFieldManager>();
			aManager.itsFields = EnemyFields(aFields);
			Enemies(aManager, aStore.GetComponent<ArmamentStoreManager>().itsArmaments, aWreck);
			aConsole.GetComponent<BattleFieldManager>().itsEnemyFieldManager = aManager;
		}

		/// <summary>The console on the right of the screen: the field's name, the help overlay, the sounds of
		/// the console and of the armament list.</summary>
		static GameObject BattleFieldConsole(GameObject theFader)
		{
			GameObject aConsole = Thing("BattleFieldConsole", Vector3.zero);
			aConsole.AddComponent<AudioSource>();
			BattleFieldManager aManager = aConsole.AddComponent<BattleFieldManager>();
			aManager.itsFaderPlane = theFader;
			aManager.itsConsolePicture = Art.Picture("Console", 200, 600);
			aManager.itsBlackPicture = Art.Picture("Black", 200, 600);
			aManager.itsOpenSoundClip = Art.Clip("Open");
			aManager.itsOpenSoundVolume = 1;
			aManager.itsEntrynameStyle = Art.Style("Entryname");
			aManager.itsHelpStyle = Art.Style("Help");
			aManager.itsLoadingStyle = Art.Style("Loading");
			aConsole.AddComponent<ConsoleHelpOverlay>().itsHelpPicture = Art.Picture("ConsoleHelp", 800, 600);
			return aConsole;
		}

		/// <summary>The player's ship (tag Player, layer 11) waiting at z = 100: thrust 40 against drag 1 (about 15
		/// a second at full thrust, top speed 20), turn 4 rad/s (the RotationCanceler takes half back), a body
		/// that leans on a spring hinge, two jets, life 100 that repairs 1 a second from a store of 50 and turns
		/// critical below 30, the controls, the armaments of its slots, the wreck catcher, its luck, the hum
		/// it makes on the field (BuzzSoundController: within 59 of the monitor), the portals, and a hull of
		/// radius 1 with wings under it, both round the centre so the wreck drop's ray down is clear; each hit
		/// loses 0.2 (a bump 5) and counts whole.</summary>
		static GameObject PlayerShip(GameObject theConsole, GameObject theStore, GameObject theWreck)
		{
			GameObject aShip = Thing("Player", new Vector3(0, 0, 100));
			aShip.tag = "Player";
			aShip.layer = PlayerLayer;
			Rigidbody aBody = aShip.AddComponent<Rigidbody>();
			aBody.drag = 1;
			aBody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;

			ThrustMotor aMotor = aShip.AddComponent<ThrustMotor>();
			aMotor.itsBody = Thing("Body", Vector3.zero, aShip);
			aMotor.itsBody.AddComponent<Rigidbody>();
			aMotor.itsBody.AddComponent<MeshFilter>().sharedMesh = new Mesh { name = "Player" };
			aMotor.itsBody.AddComponent<MeshRenderer>();
			HingeJoint aLean = aMotor.itsBody.AddComponent<HingeJoint>();
			aLean.connectedBody = aBody;
			aLean.axis = Vector3.up;
			aLean.useSpring = true;
			aLean.spring = new JointSpring { spring = 50, damper = 5 };
			aMotor.itsJets = new[] { Jet(aShip, -0.5f), Jet(aShip, 0.5f) };
			aMotor.itsMaxSpeed = 20;
			aMotor.itsMaxThrust = 40;
			aMotor.itsMaxRotate = 4;
			aMotor.itsExternalForceRate = 1;
			GameObject aJetAudio = Thing("JetAudio", Vector3.zero, aShip);
			aJetAudio.AddComponent<ConcurrentAudio>();
			foreach (string aName in new[] { "JetAudio1", "JetAudio2" }) Thing(aName, Vector3.zero, aJetAudio).AddComponent<AudioSource>().clip = Art.Clip("Jet");
			GameObject aHum = Thing("BuzzAudio", Vector3.zero, aShip);
			aHum.AddComponent<AudioSource>().clip = Art.Clip("Buzz");
			aHum.AddComponent<LoopAudio>();
			aHum.AddComponent<BuzzSoundController>();

			LifeManager aLife = aShip.AddComponent<LifeManager>();
			aLife.itsMaxLife = 100;
			aLife.itsMaxRepair = 50;
			aLife.itsCriticalRate = 0.3f;
			aLife.itsExplosion = Echoed(Effect("PlayerExplosion"));
			aLife.isImpactMessage = true;

			GamePlayerControlller2 aController = aShip.AddComponent<GamePlayerControlller2>();
			aController.itsConsole = theConsole;
			aController.itsReadySoundClip = Art.Clip("Ready");
			aController.itsReadySoundVolume = 1;
			aController.itsHudStyle = Art.Style("Hud");
			ArmamentManager anArmaments = aShip.AddComponent<ArmamentManager>();
			anArmaments.itsArmamentStore = theStore;
			anArmaments.itsConsole = theConsole;
			anArmaments.itsSelectSoundClip = Art.Clip("Select");
			anArmaments.itsSelectSoundVolume = 1;
			anArmaments.ItsInfoStyle0 = Art.Style("Info0");
			anArmaments.ItsInfoStyle1 = Art.Style("Info1");
			WreckCatcherP aCatcher = aShip.AddComponent<WreckCatcherP>();
			aCatcher.itsWreck = theWreck;
			aCatcher.itsDropSoundClip = Art.Clip("Drop");
			aCatcher.itsDropSoundVolume = 1;
			aShip.AddComponent<LuckManagerP>();
			aShip.AddComponent<RotationCanceler>();

			Thing("EntryPortal", Vector3.zero, aShip).AddComponent<EntryPortalController>().itsEffect = Effect("EntryPortalEffect");
			Thing("ReturnPortal", Vector3.zero, aShip).AddComponent<ReturnPortalController>().itsEffect = Effect("ReturnPortalEffect");
			GameObject anImpact = Effect("HullImpact");
			GameObject aHull = Hull(aShip, 1);
			GameObject aWings = Thing("Wings", Vector3.zero, aHull);
			aWings.AddComponent<BoxCollider>().size = new Vector3(2.6f, 0.8f, 1);
			foreach (GameObject aPart in new[] { aHull, aWings }) {
				aPart.layer = PlayerLayer;
				Armour(aPart.AddComponent<DamageDetector>(), 1, 0.2f).itsImpactEffect = anImpact;
			}
			aHull.GetComponent<DamageDetector>().isMainBody = true;
			return aShip;
		}

		/// <summary>A jet at the tail, spraying backwards while the thrust is on.</summary>
		static GameObject Jet(GameObject theShip, float theX)
		{
			ParticleEmitter aJet = Spray(Emitter(theShip, theX < 0 ? "JetL" : "JetR", 0.3f), 30, -12, 1);
			aJet.transform.localPosition = new Vector3(theX, -1, 0);
			aJet.emit = false;
			return aJet.gameObject;
		}

		/// <summary>An effect that is heard by its distance from the monitor.</summary>
		static GameObject Echoed(GameObject theEffect)
		{
			EchoSoundCaster anEcho = theEffect.AddComponent<EchoSoundCaster>();
			anEcho.itsAudioClip = theEffect.audio.clip;
			anEcho.itsAudioVolume = 1;
			return theEffect;
		}

		/// <summary>The GameMonitor above the ship: position, life and repair, the held wrecks with their
		/// icons, the low-life alarm, the backdrop and its ambience, the pointer home and the radar guide.</summary>
		static void GameMonitor(GameObject theConsole, GameObject theShip)
		{
			GameObject aMonitor = Thing("GameMonitor", Vector3.zero);
			aMonitor.AddComponent<AudioSource>().clip = Art.Clip("Alarm");
			GameMonitorController aController = aMonitor.AddComponent<GameMonitorController>();
			aController.itsTarget = theShip;
			aController.itsConsole = theConsole;
			aController.itsInfoStyleL = Art.Style("InfoL");
			aController.itsInfoStyleC = Art.Style("InfoC");
			aController.itsLifeRedPicture = Art.Picture("LifeRed", 100, 8);
			aController.itsLifeGreenPicture = Art.Picture("LifeGreen", 100, 8);
			aController.itsLifeBluePicture = Art.Picture("LifeBlue", 100, 8);
			aController.itsLifeStatusPicture = new[] { Art.Picture("LifeFine", 24, 24), Art.Picture("LifeLow", 24, 24), Art.Picture("LifeDying", 24, 24) };
			EnemyIconArrey anIcons = aMonitor.AddComponent<EnemyIconArrey>();
			for (int i = 0; i < anIcons.itsIcons.Length; i++) anIcons.itsIcons[i] = Art.Picture("EnemyIcon" + i.ToString("D2"));
			aController.itsEnemyIcons = anIcons;
			aController.itsEnemyIconArrowPicture = Art.Picture("IconArrow", 8, 8);
			aController.itsWreckButtonStyle = Art.Style("WreckButton");
			aController.itsWreckHoldPicture = Art.Picture("WreckHold", 16, 16);
			aController.itsWreckVacantPicture = Art.Picture("WreckVacant", 16, 16);

			GameObject aBackdrop = Thing("Backdrop", new Vector3(0, 0, 60));
			aBackdrop.AddComponent<MeshRenderer>();
			aBackdrop.AddComponent<BackdropAnimater>();
			AudioSource anAmbience = aBackdrop.AddComponent<AudioSource>();
			anAmbience.clip = Art.Clip("Ambience");
			anAmbience.loop = true;
			aMonitor.AddComponent<BackdropMotor>().itsBackdrop = aBackdrop;
			GameObject aPointer = Thing("HomePointer", Vector3.zero, aMonitor);
			aPointer.AddComponent<HomePointerMotor>();
			Thing("HomePointerPlane", new Vector3(0, -6, 0), aPointer).AddComponent<MeshRenderer>().enabled = false;
			Thing("RaderGuide", Vector3.zero, aMonitor).AddComponent<RaderGuideMotor>().itsTarget = theShip;
		}

		/// <summary>The wreck an enemy leaves (and the player drops): layer 15, tag WreckBody, a spinning craft
		/// the player picks up within 3.6 and shots destroy.</summary>
		static GameObject Wreck()
		{
			GameObject aWreck = Engine.Prefab("EnemyWreck");
			aWreck.tag = "WreckBody";
			aWreck.layer = ObstacleLayer;
			Motor(aWreck, 1, 2).itsMaxRotate = 1;
			LifeManager aLife = aWreck.AddComponent<LifeManager>();
			aLife.itsMaxLife = 20;
			aLife.itsCriticalRate = 0.3f;
			aLife.itsExplosion = Echoed(Effect("WreckExplosion"));
			EnemyWreckController aController = aWreck.AddComponent<EnemyWreckController>();
			aController.itsPickupEffect = Effect("WreckPickup");
			aController.itsRetrieverEffect = Effect("WreckRetrieve");
			Armour(Hull(aWreck, 0.8f).AddComponent<DamageDetector>(), 1, 0.5f).isMainBody = true;
			return aWreck;
		}
	}
}
