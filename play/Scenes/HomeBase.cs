// The HomeBase scene: one walled hall of whole-unit cells (y = 0 on stage, y = -100 hidden) with the
// console, the player and the follower, the people, the doors, the placard, the shrine, the A26 chamber
// and a map loader. The player starts at (0, 0, 0); the A26 chamber is z > 1.
using System.Linq;
using UnityEngine;

namespace Play
{
	public static partial class Scenes
	{
		/// <summary>
		/// This is the height for things kept off the stage. The dummy, the helper daemon, the
		/// elder and the girl start at this y, while everything else stands at y = 0.
		/// </summary>
		const float Hidden = -100;

		/// <summary>
		/// The order of steps matters. The console must exist before the player, because the
		/// player's controller takes the HomeBaseManager and SortieManager from it, and People and
		/// Fixtures later fetch components from the console with GetComponent. The prompt plane
		/// must exist before People, since every Npc is given it.
		/// </summary>
		static void HomeBase()
		{
			Camera();
			GameObject aFader = Fader();
			// There is one prompt plane, animated by PromptAnimator, and every person built in
			// People is given it as itsPromptPlane.
			GameObject aPromptPlane = Engine.Prefab("PromptPlane");
			Sprite(aPromptPlane).AddComponent<PromptAnimator>();

			GameObject aConsole = HomeBaseConsole(aFader);
			HomeBaseManager aManager = aConsole.GetComponent<HomeBaseManager>();

			GameObject aPlayer = Thing("Player", Vector3.zero);
			aPlayer.AddComponent<AudioSource>();
			PlayerCharacterMotor aMotor = aPlayer.AddComponent<PlayerCharacterMotor>();
			aMotor.itsFootSoundClip = Art.Clip("Foot");
			aMotor.itsFootSoundVolume = 1;
			PlayerLogManager aLog = aPlayer.AddComponent<PlayerLogManager>();
			aLog.itsLogStyle = Art.Style("Log");
			aLog.itsPromptStyle = Art.Style("Prompt");
			// The player controller is linked to the console's HomeBaseManager and SortieManager,
			// fetched from the object HomeBaseConsole returned.
			GamePlayerController1 aController = aPlayer.AddComponent<GamePlayerController1>();
			aController.itsHomeBaseManager = aManager;
			aController.itsSortieManager = aConsole.GetComponent<SortieManager>();
			Billboard(aPlayer);
			// The dummy is a grid person facing +z (direction 0), held at Hidden height with z =
			// 3.
			aController.itsDummy = Person("Dummy", new Vector3(0, Hidden, 3), 0);
			// The follower starts at the origin, where the player also starts, and is given the
			// player as its target.
			Thing("PlayerFollower", Vector3.zero).AddComponent<PlayerFollowerMotor>().itsTarget = aPlayer;

			// The A26 model and its chamber stand at the same position, (0, 0, 4). The model has
			// two lamp children at x = 1 and x = -1, one unit up, and the manager holds the model
			// as itsA26Model.
			GameObject aModel = Thing("A26Model", new Vector3(0, 0, 4));
			aModel.AddComponent<AudioSource>().clip = Art.Clip("Warp");
			aModel.AddComponent<MeshRenderer>();
			A26ModelController aModelController = aModel.AddComponent<A26ModelController>();
			aModelController.itsLampR = Thing("LampR", new Vector3(1, 1, 0), aModel);
			aModelController.itsLampR.AddComponent<MeshRenderer>();
			aModelController.itsLampL = Thing("LampL", new Vector3(-1, 1, 0), aModel);
			aModelController.itsLampL.AddComponent<MeshRenderer>();
			aManager.itsA26Model = aModel;
			GameObject aChamber = Thing("A26Chamber", new Vector3(0, 0, 4));
			aChamber.AddComponent<AudioSource>().clip = Art.Clip("Chamber");
			A26ChamberController aChamberController = aChamber.AddComponent<A26ChamberController>();
			aChamberController.itsTarget = aPlayer;
			// The chamber is given the player as its target and a limit line of 1.5.
			aChamberController.itsLimitLine = 1.5f;
			// The two chamber walls sit at x = -2 and x = 2. Each is a 1 x 2 x 5 box with the
			// default wall type 1.
			foreach (float aSide in new[] { -2f, 2f }) {
				GameObject aWall = Thing("ChamberWall", new Vector3(aSide, 0, 0), aChamber);
				Wall(aWall, new Vector3(1, 2, 5));
				aWall.AddComponent<MeshRenderer>();
			}
			Thing("ChamberLight", Vector3.up * 3, aChamber).AddComponent<Light>();

			People(aConsole, aPlayer, aPromptPlane);
			Fixtures(aConsole, aPlayer);
			Walls();
		}

		/// <summary>The console on the right of the screen, with the managers of the base's services.</summary>
		static GameObject HomeBaseConsole(GameObject theFader)
		{
			GameObject aConsole = Thing("HomeBaseConsole", Vector3.zero);
			aConsole.AddComponent<AudioSource>();
			HomeBaseManager aManager = aConsole.AddComponent<HomeBaseManager>();
			aManager.itsFaderPlane = theFader;
			aManager.itsConsolePicture = Art.Picture("Console", 200, 600);
			aManager.itsBlackPicture = Art.Picture("Black", 200, 600);
			aManager.itsOpenSoundClip = Art.Clip("Open");
			aManager.itsOpenSoundVolume = 1;
			aManager.itsEntrynameStyle = Art.Style("Entryname");
			aManager.itsLoadingStyle = Art.Style("Loading");
			SortieManager aSortie = aConsole.AddComponent<SortieManager>();
			aSortie.itsFields = EnemyFields(aConsole);
			aSortie.itsAreaStyle = Art.Style("Area");
			aConsole.AddComponent<ConsoleHelpOverlay>().itsHelpPicture = Art.Picture("ConsoleHelp", 800, 600);
			aConsole.AddComponent<LuckyShrine>();
			aConsole.AddComponent<SubWindowController>();
			GameObject aStore = ArmamentStore();

			MailManager aMail = aConsole.AddComponent<MailManager>();
			// Mail slots are filled by index, from "Mail/0.txt" up to one less than the length of
			// itsMailTexts. Each slot takes whatever TextOrNull returns for that name.
			for (int i = 0; i < aMail.itsMailTexts.Length; i++) aMail.itsMailTexts[i] = Art.TextOrNull("Mail/" + i + ".txt");
			aMail.itsMailStart = 10;
			aMail.itsMailStyle = Art.Style("Mail");
			aMail.itsPageStyle = Art.Style("Page");
			aMail.itsPageButtonStyle = Art.Style("PageButton");
			// The array order is fixed, because the mail, catalogue and lab all read it by index:
			// 0 top, 1 -10, 2 -1, 3 +1, 4 +10, 5 last, 6 blank. The lab uses only indices 2, 3 and
			// 6.
			Texture2D[] aPages = { Art.Picture("top"), Art.Picture("-10"), Art.Picture("-1"), Art.Picture("+1"), Art.Picture("+10"), Art.Picture("last"), Art.Picture("blank") };
			aMail.itsTopButtonPicture = aPages[0];
			aMail.itsPrevjButtonPicture = aPages[1];
			aMail.itsPrevButtonPicture = aPages[2];
			aMail.itsNextButtonPicture = aPages[3];
			aMail.itsNextjButtonPicture = aPages[4];
			aMail.itsLastButtonPicture = aPages[5];
			aMail.itsBlankButtonPicture = aPages[6];

			EnemyCatalogueManager aCatalogue = aConsole.AddComponent<EnemyCatalogueManager>();
			aCatalogue.itsArmamentStore = aStore;
			for (int i = 0; i < aCatalogue.itsCatalogueTexts.Length; i++) {
				aCatalogue.itsCatalogueTexts[i] = Art.TextOrNull("Catalogue/" + i + ".txt");
				// The enemy's model shown beside its page: a blank placeholder.
				if (!aCatalogue.itsCatalogueTexts[i]) continue;
				// A model is built only for an index whose text was found. For example, index 5
				// gives the prefab "CatalogueModel5" with an empty mesh named "Enemy5". Slots
				// without text get no model here.
				GameObject aModel = aCatalogue.itsCatalogueModels[i] = Engine.Prefab("CatalogueModel" + i);
				aModel.AddComponent<MeshFilter>().sharedMesh = new Mesh { name = "Enemy" + i };
				aModel.AddComponent<MeshRenderer>();
			}
			aCatalogue.itsCatalogueStyle = Art.Style("Catalogue");
			// The catalogue reuses the mail's page styles, so both are styled from the same "Page"
			// and "PageButton" entries.
			aCatalogue.itsPageStyle = aMail.itsPageStyle;
			aCatalogue.itsPageButtonStyle = aMail.itsPageButtonStyle;
			aCatalogue.itsTopButtonPicture = aPages[0];
			aCatalogue.itsPrevjButtonPicture = aPages[1];
			aCatalogue.itsPrevButtonPicture = aPages[2];
			aCatalogue.itsNextButtonPicture = aPages[3];
			aCatalogue.itsNextjButtonPicture = aPages[4];
			aCatalogue.itsLastButtonPicture = aPages[5];
			aCatalogue.itsBlankButtonPicture = aPages[6];

			ArmamentLab aLab = aConsole.AddComponent<ArmamentLab>();
			aLab.itsArmamentStore = aStore;
			// The lab gets its own dummy model prefab, with an empty MeshFilter for the lab to
			// fill.
			GameObject aDummy = Engine.Prefab("DummyModel");
			aDummy.AddComponent<MeshFilter>();
			aDummy.AddComponent<MeshRenderer>();
			aDummy.AddComponent<DummyModelController>();
			aLab.itsDummyModel = aDummy;
			aLab.itsLabStyle = Art.Style("Lab");
			aLab.itsButtonStyle = Art.Style("LabButton");
			aLab.itsPageStyle = aMail.itsPageStyle;
			aLab.itsPageButtonStyle = aMail.itsPageButtonStyle;
			aLab.itsPrevButtonPicture = aPages[2];
			aLab.itsNextButtonPicture = aPages[3];
			aLab.itsBlankButtonPicture = aPages[6];

			aConsole.AddComponent<WeaklingHelper>();
			CommendationDisplay aBadge = aConsole.AddComponent<CommendationDisplay>();
			aBadge.itsCriterionL = 20;
			aBadge.itsCriterionW = 100;
			aBadge.itsDisplayPicture = Art.Picture("Badge", 100, 68);
			aBadge.itsTextStyle = Art.Style("Badge");
			return aConsole;
		}

		/// <summary>The ten battle areas, whose names the consoles show.</summary>
		static EnemyFieldDefinition[] EnemyFields(GameObject theOwner)
		{
			// All ten field definitions, from EnemyField0 to EnemyField9, are added as components
			// on the owner (the console) and returned in id order.
			return new EnemyFieldDefinition[] {
				theOwner.AddComponent<EnemyField0>(), theOwner.AddComponent<EnemyField1>(), theOwner.AddComponent<EnemyField2>(),
				theOwner.AddComponent<EnemyField3>(), theOwner.AddComponent<EnemyField4>(), theOwner.AddComponent<EnemyField5>(),
				theOwner.AddComponent<EnemyField6>(), theOwner.AddComponent<EnemyField7>(), theOwner.AddComponent<EnemyField8>(),
				theOwner.AddComponent<EnemyField9>()
			};
		}

		/// <summary>A quad whose texture rect UnitPlaneUtil sets.</summary>
		static GameObject Sprite(GameObject theObject)
		{
			theObject.AddComponent<MeshFilter>().sharedMesh = new Mesh();
			theObject.AddComponent<MeshRenderer>();
			theObject.AddComponent<UnitPlaneUtil>();
			return theObject;
		}

		/// <summary>The sprite a grid character shows.</summary>
		static void Billboard(GameObject theCharacter)
		{
			// The billboard is a sprite child half a unit above the character's origin.
			Sprite(Thing("BillboardPlane", new Vector3(0, 0.5f, 0), theCharacter)).AddComponent<BillboardPlaneController>();
		}

		/// <summary>A grid character driven by requests and facing theDirection (0 +z, 1 +x, 2 -z, 3 -x).</summary>
		static GameObject Person(string theName, Vector3 thePosition, int theDirection)
		{
			GameObject aPerson = Thing(theName, thePosition);
			// The initial direction uses the encoding from the summary. For example, 3 makes the
			// entrance clerk face -x.
			aPerson.AddComponent<NpcCharacterMotor>().itsInitialDirection = theDirection;
			Billboard(aPerson);
			return aPerson;
		}

		/// <summary>A person the player talks to by walking into them.</summary>
		static T Npc<T>(string theName, Vector3 thePosition, int theDirection, GameObject thePromptPlane, bool isMoving = true) where T : DialogManager
		{
			// When isMoving is false, the person is a plain Thing with no NpcCharacterMotor and no
			// billboard; the dead end is built this way.
			GameObject aPerson = isMoving ? Person(theName, thePosition, theDirection) : Thing(theName, thePosition);
			NpcController aController = aPerson.AddComponent<NpcController>();
			T aDialog = aPerson.AddComponent<T>();
			aDialog.itsPromptPlane = thePromptPlane;
			// The talk collider is 0.8 x 1 x 0.8. Its FieldCollisionAction is type 0 and is linked
			// to the NpcController, unlike Wall's types 1 to 5, which are given no controller.
			aPerson.AddComponent<BoxCollider>().size = new Vector3(0.8f, 1, 0.8f);
			FieldCollisionAction anAction = aPerson.AddComponent<FieldCollisionAction>();
			anAction.itsType = 0;
			anAction.itsNpcController = aController;
			return aDialog;
		}

		static void People(GameObject theConsole, GameObject thePlayer, GameObject thePromptPlane)
		{
			// The four hangar people stand in the row z = -2 at x = -3, -1, 1 and 3, all facing
			// +z. The helper daemon at x = 3 starts hidden.
			DialogHangarTerminal aTerminal = Npc<DialogHangarTerminal>("Terminal", new Vector3(-3, 0, -2), 0, thePromptPlane);
			aTerminal.gameObject.AddComponent<AudioSource>().clip = Art.Clip("Terminal");
			aTerminal.itsSubWindowController = theConsole.GetComponent<SubWindowController>();
			aTerminal.itsMailManager = theConsole.GetComponent<MailManager>();
			aTerminal.itsArmamentLab = theConsole.GetComponent<ArmamentLab>();
			aTerminal.itsEnemyCatalogue = theConsole.GetComponent<EnemyCatalogueManager>();
			aTerminal.itsTextStyle = Art.Style("Terminal");
			aTerminal.itsDialogButtonStyle = Art.Style("TerminalButton");
			aTerminal.itsCloseButtonStyle = Art.Style("close");
			aTerminal.itsBlackPicture = Art.Picture("Black", 500, 370);
			aTerminal.itsTerminalPicture = Art.Picture("Terminal", 500, 370);

			DialogHangarMedium aMedium = Npc<DialogHangarMedium>("Medium", new Vector3(-1, 0, -2), 0, thePromptPlane);
			// The medium holds its own PlayerSettingManager, plus links to the console's
			// SortieManager and the player's controller.
			aMedium.gameObject.AddComponent<PlayerSettingManager>();
			aMedium.itsSortieManager = theConsole.GetComponent<SortieManager>();
			aMedium.itsPlayerController = thePlayer.GetComponent<GamePlayerController1>();

			Npc<DialogHangarOperator>("Operator", new Vector3(1, 0, -2), 0, thePromptPlane).itsArmamentLab = theConsole.GetComponent<ArmamentLab>();

			DialogHelperDaemon aDaemon = Npc<DialogHelperDaemon>("HelperDaemon", new Vector3(3, Hidden, -2), 0, thePromptPlane);
			aDaemon.itsWeaklingHelper = theConsole.GetComponent<WeaklingHelper>();
			aDaemon.itsDaemonEffect = Effect("DaemonEffect");

			Npc<DialogWarehouseMan>("WarehouseMan", new Vector3(-5, 0, 0), 0, thePromptPlane);
			Npc<DialogEntranceClerk>("EntranceClerk", new Vector3(5, 0, 0), 3, thePromptPlane).itsWordData = Art.Text("Words/Clerk.txt");
			Npc<DialogDeadend>("DeadEnd", new Vector3(0, 0, -5), 0, thePromptPlane, false);

			DialogDormitoryElder anElder = Npc<DialogDormitoryElder>("Elder", new Vector3(12, Hidden, -8), 3, thePromptPlane);
			KnowledgeBaseManager aKnowledge = anElder.gameObject.AddComponent<KnowledgeBaseManager>();
			// Files are named by index. For example, i = 1 gives "Knowledge/A01.txt", so set A
			// holds A01 to A06 and set B holds B01 and B02. Each bound equals the length of its
			// array, and the "A0" prefix yields two-digit names only while i stays below 10.
			aKnowledge.itsKnowledgeBaseA = Enumerable.Range(1, 6).Select(i => Art.Text("Knowledge/A0" + i + ".txt")).ToArray();
			aKnowledge.itsKnowledgeBoundA = 6;
			aKnowledge.itsKnowledgeBaseB = Enumerable.Range(1, 2).Select(i => Art.Text("Knowledge/B0" + i + ".txt")).ToArray();
			aKnowledge.itsKnowledgeBoundB = 2;
			anElder.gameObject.AddComponent<NpcDormitoryElderAction>().itsTarget = thePlayer;

			// The girl and the hall shrine are both given the console's single LuckyShrine
			// component, so they share it.
			DialogDormitoryGirl aGirl = Npc<DialogDormitoryGirl>("Girl", new Vector3(35, Hidden, -25), 0, thePromptPlane);
			aGirl.itsLuckyShrine = theConsole.GetComponent<LuckyShrine>();
			aGirl.itsWordData = Art.Text("Words/Girl.txt");
			aGirl.gameObject.AddComponent<MiniGameManager>();
			aGirl.gameObject.AddComponent<NpcDormitoryGirlAction>().itsTarget = thePlayer;
		}

		static void Fixtures(GameObject theConsole, GameObject thePlayer)
		{
			// The locked door at (7, 0, -4) has three door sprites, a floor plane and a 1 x 1 x 1
			// blocking wall (type 1) as its children.
			GameObject aDoor = Thing("DormitoryLockedDoor1", new Vector3(7, 0, -4));
			aDoor.AddComponent<AudioSource>();
			aDoor.AddComponent<FieldLockedDoorAction>();
			Sprite(Thing("FieldDoorX", Vector3.zero, aDoor));
			Sprite(Thing("FieldDoorR", Vector3.zero, aDoor));
			Sprite(Thing("FieldDoorL", Vector3.zero, aDoor));
			Thing("FloorPlane", Vector3.zero, aDoor).AddComponent<MeshRenderer>();
			Wall(Thing("WallCollision", Vector3.zero, aDoor), Vector3.one);

			// The warehouse door has only two door sprites, R and L, and no wall of its own.
			GameObject aSlidingDoor = Thing("WarehouseDoor", new Vector3(-2, 0, 0));
			aSlidingDoor.AddComponent<AudioSource>();
			aSlidingDoor.AddComponent<FieldDoorAction>();
			Sprite(Thing("FieldDoorR", Vector3.zero, aSlidingDoor));
			Sprite(Thing("FieldDoorL", Vector3.zero, aSlidingDoor));

			GameObject aSideDoor = Thing("SideDoor", new Vector3(20, 0, -8));
			aSideDoor.AddComponent<AudioSource>();
			aSideDoor.AddComponent<FieldSideDoorAction>();
			// The side door at (20, 0, -8) has four panel sprites, two per side.
			foreach (string aPanel in new[] { "FieldDoorR1", "FieldDoorR2", "FieldDoorL1", "FieldDoorL2" }) Sprite(Thing(aPanel, Vector3.zero, aSideDoor));

			GameObject aPlacard = Thing("Placard", new Vector3(2, 0, 0));
			aPlacard.AddComponent<AudioSource>();
			aPlacard.AddComponent<FieldPlacardAction>().itsPlacardPicture = Art.Picture("Placard", 256, 128);

			GameObject aShrine = Thing("HallShrine", new Vector3(-8, 0, -6));
			aShrine.AddComponent<AudioSource>().clip = Art.Clip("Shrine");
			HallShrineController aShrineController = aShrine.AddComponent<HallShrineController>();
			aShrineController.itsTarget = thePlayer;
			// Object5 is a child one unit above the shrine, turned by Object5Motor with a turn
			// speed of 30.
			aShrineController.itsObject5 = Thing("Object5", Vector3.up, aShrine);
			aShrineController.itsObject5.AddComponent<MeshRenderer>();
			aShrineController.itsObject5.AddComponent<Object5Motor>().itsTurnSpeed = 30;
			aShrineController.itsLuckyShrine = theConsole.GetComponent<LuckyShrine>();

			GameObject aLight = Thing("WarehouseLight", new Vector3(-6, 3, 0));
			aLight.AddComponent<Light>();
			// The warehouse light is given the player's transform as its target, not the player
			// object itself.
			aLight.AddComponent<WarehouseLightController>().itsTarget = thePlayer.transform;

			GameObject aMap = Thing("Map", Vector3.zero);
			// The map chunk prefab has two cells. "Cell" at z = -6 is rendered, while "UnusedCell"
			// at z = -7 has its renderer disabled. The loader is a child of "Map" at (0, 0, -3)
			// and is given both the chunk and the player.
			GameObject aChunk = Engine.Prefab("MapChunk");
			aChunk.AddComponent<FieldCellCleaner>();
			Thing("Cell", new Vector3(0, 0, -6), aChunk).AddComponent<MeshRenderer>();
			Thing("UnusedCell", new Vector3(0, 0, -7), aChunk).AddComponent<MeshRenderer>().enabled = false;
			FieldMapLoader aLoader = Thing("MapLoader", new Vector3(0, 0, -3), aMap).AddComponent<FieldMapLoader>();
			aLoader.itsMap = aChunk;
			aLoader.itsTarget = thePlayer;
		}

		/// <summary>A collider the grid ray stops at, with its kind of wall (1 blocks, 2 to 5 slide).</summary>
		static void Wall(GameObject theWall, Vector3 theSize, int theType = 1)
		{
			// The box size is the wall's full extent about its centre, and the wall's type goes on
			// its FieldCollisionAction.
			theWall.AddComponent<BoxCollider>().size = theSize;
			theWall.AddComponent<FieldCollisionAction>().itsType = theType;
		}

		/// <summary>The hall's four walls (x from -10 to 66, z from -32 to 7) and a pillar.</summary>
		static void Walls()
		{
			// Each wall is one unit thick and centred one unit outside the hall. For example, the
			// west wall at x = -11 spans -11.5 to -10.5, leaving cell x = -10 open. The east and
			// west walls are 42 long about z = -12.5, running from -33.5 to 8.5, so they reach the
			// outer faces of the north and south walls and close the corners.
			Wall(Thing("WallNorth", new Vector3(28, 0, 8)), new Vector3(79, 2, 1));
			Wall(Thing("WallSouth", new Vector3(28, 0, -33)), new Vector3(79, 2, 1));
			Wall(Thing("WallWest", new Vector3(-11, 0, -12.5f)), new Vector3(1, 2, 42));
			Wall(Thing("WallEast", new Vector3(67, 0, -12.5f)), new Vector3(1, 2, 42));
			// A pillar of four cells whose corners are cut: walking into one slides round it.
			Wall(Thing("PillarNE", new Vector3(21, 0, -11)), Vector3.one, 2);
			Wall(Thing("PillarSE", new Vector3(21, 0, -12)), Vector3.one, 3);
			Wall(Thing("PillarSW", new Vector3(20, 0, -12)), Vector3.one, 4);
			Wall(Thing("PillarNW", new Vector3(20, 0, -11)), Vector3.one, 5);
		}
	}
}
