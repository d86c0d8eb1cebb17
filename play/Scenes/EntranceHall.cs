// The EntranceHall scene: the manager with the save store, the fader and the camera.
using UnityEngine;

namespace Play
{
	public static partial class Scenes
	{
		/// <summary>
		/// Sets up the entrance scene: a camera, a fader plane, and one "EntranceHallManager"
		/// object at the origin holding an AudioSource, a UserPrefsManager and the
		/// EntranceHallManager. The fader is built first because the manager is given it as
		/// itsFaderPlane.
		/// </summary>
		static void EntranceHall()
		{
			Camera();
			GameObject aFader = Fader();
			GameObject aManager = Thing("EntranceHallManager", Vector3.zero);
			aManager.AddComponent<AudioSource>();
			aManager.AddComponent<UserPrefsManager>();
			EntranceHallManager aHall = aManager.AddComponent<EntranceHallManager>();
			aHall.itsFaderPlane = aFader;
			// The three help pages go in as an array in file order, Help1 to Help3, followed by
			// the version text.
			aHall.itsHelpTexts = new[] { Art.Text("Help1.txt"), Art.Text("Help2.txt"), Art.Text("Help3.txt") };
			aHall.itsVersionTextData = Art.Text("Version.txt");
			// Each sound clip is paired with its own volume field, and every one of those volumes
			// is set to 1.
			aHall.itsSelectSoundClip = Art.Clip("Select");
			aHall.itsSelectSoundVolume = 1;
			aHall.itsDeleteSoundClip = Art.Clip("Delete");
			aHall.itsDeleteSoundVolume = 1;
			aHall.itsReadySoundClip = Art.Clip("Ready");
			aHall.itsReadySoundVolume = 1;
			aHall.itsOpeningSoundClip = Art.Clip("Opening");
			aHall.itsOpeningSoundVolume = 1;
			aHall.itsDisplayStyle = Art.Style("Display");
			aHall.itsHiliteStyle = Art.Style("Hilite");
			aHall.itsDimStyle = Art.Style("Dim");
			aHall.itsEditingStyle = Art.Style("Editing");
			aHall.itsMessageStyle = Art.Style("Message");
			aHall.itsInformStyle = Art.Style("Inform");
			aHall.itsLoadingStyle = Art.Style("Loading");
			aHall.itsVersionStyle = Art.Style("Version");
			aHall.itsHelpStyle = Art.Style("Help");
			aHall.itsPageLtStyle = Art.Style("PageLt");
			aHall.itsPageRtStyle = Art.Style("PageRt");
			aHall.itsButtonStyle = Art.Style("Button");
			aHall.itsBlankButtonPicture = Art.Picture("BlankButton", 96, 32);
			aHall.itsEditFieldPicture = Art.Picture("EditField", 500, 30);
			aHall.itsByePicture = Art.Picture("Bye", 200, 100);
		}
	}
}
