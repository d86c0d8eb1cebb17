// The scenes in the build, made in code as the editor's scene files would be: each object with the
// components and inspector values the game's scripts look up. Shared parts live here.
using UnityEngine;

namespace Play
{
	public static partial class Scenes
	{
		public static void Register()
		{
			Engine.RegisterScene("EntranceHall", EntranceHall);
			Engine.RegisterScene("HomeBase", HomeBase);
			Engine.RegisterScene("BattleField", BattleField);
		}

		/// <summary>A named object, placed under the parent if one is given.</summary>
		static GameObject Thing(string theName, Vector3 thePosition, GameObject theParent = null)
		{
			var anObject = new GameObject(theName);
			if (theParent != null) anObject.transform.parent = theParent.transform;
			anObject.transform.localPosition = thePosition;
			return anObject;
		}

		/// <summary>The camera with the listener, and the date every scene keeps.</summary>
		static void Camera()
		{
			GameObject aCamera = Thing("Main Camera", new Vector3(0, 0, -10));
			aCamera.AddComponent<Camera>();
			aCamera.AddComponent<AudioListener>();
			aCamera.AddComponent<CalenderManager>();
		}

		/// <summary>The full-screen plane that fades each scene in and out.</summary>
		static GameObject Fader()
		{
			GameObject aFader = Thing("FaderPlane", new Vector3(0, 0, -9));
			aFader.AddComponent<MeshRenderer>();
			aFader.AddComponent<FaderPlaneController>();
			return aFader;
		}
	}
}
