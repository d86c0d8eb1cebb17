// Stand-in for Unity's engine: the player loop (scenes, lifecycle in Unity's order, coroutines, messages,
// destroys) that Unity runs behind the scripts; the host and the tests drive it through this class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 0.02f;

		static readonly Dictionary<string, Action> itsBuilders = new Dictionary<string, Action>();
		static readonly List<GameObject> itsObjects = new List<GameObject>();
		static readonly List<MonoBehaviour> itsBehaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> itsCoroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> itsDestroys = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo[]> itsMethods = new Dictionary<string, MethodInfo[]>();
		static bool isBuilding;
		static string itsPendingScene;

		/// <summary>Every error and exception the game logged, in order.</summary>
		public static readonly List<string> Errors = new List<string>();
		public static string LoadedScene { get; private set; }
		public static int SceneLoadCount { get; private set; }
		public static bool HasQuit { get; private set; }

		/// <summary>Ends the loop; like Unity on quitting, the player prefs are written.</summary>
		public static void Quit()
		{
			HasQuit = true;
			PlayerPrefs.Save();
		}

		public static void RegisterScene(string theName, Action theBuilder) { itsBuilders[theName] = theBuilder; }

		/// <summary>Makes an object that is not in the scene: a prefab the scene's components instantiate.</summary>
		public static GameObject Prefab(string theName)
		{
			var aPrefab = new GameObject(theName);
			aPrefab.isPrefab = true;
			return aPrefab;
		}

		/// <summary>Unloads the scene and builds the named one at once, then wakes its objects.</summary>
		public static void LoadScene(string theName)
		{
			if (!itsBuilders.ContainsKey(theName)) throw new ArgumentException("Level '" + theName + "' is not in the build.");
			Unload();
			isBuilding = true;
			try { itsBuilders[theName](); }
			finally { isBuilding = false; }
			LoadedScene = theName;
			SceneLoadCount++;
			foreach (GameObject anObject in itsObjects)
				foreach (Component aComponent in anObject.Components) Deserialized(aComponent);
			foreach (GameObject anObject in SceneObjects())
				if (anObject.transform.parent == null) AwakeTree(anObject);
		}

		static void Unload()
		{
			foreach (GameObject anObject in new List<GameObject>(itsObjects))
				if (anObject.IsInScene && anObject.transform.parent == null) DestroyTree(anObject);
			itsObjects.Clear();
			Changed();
			itsBehaviours.Clear();
			itsCoroutines.Clear();
			itsDestroys.Clear();
			itsPendingScene = null;
		}

		/// <summary>Clears the scene, the clock, the input and the log: a fresh start for a test.</summary>
		public static void Reset()
		{
			Unload();
			Errors.Clear();
			LoadedScene = null;
			HasQuit = false;
			Time.Reset();
			Input.Reset();
			GUI.Reset();
			Random.seed = 0;
			PlayerPrefs.Forget();
		}

		/// <summary>Runs one frame: starts, fixed update with physics, update, coroutines, late update, GUI,
		/// destroys, then a pending level load.</summary>
		public static void Frame()
		{
			Time.BeginFrame();
			Input.BeginFrame();
			RunStarts();
			Time.isFixed = true;
			// Here each frame runs exactly one FixedUpdate and one physics step, whatever the
			// frame's length. Unity runs as many fixed steps, zero or more, as the elapsed time
			// needs.
			Call("FixedUpdate");
			Physics.Simulate(Time.fixedDeltaTime);
			Time.isFixed = false;
			Call("Update");
			RunCoroutines();
			Call("LateUpdate");
			GUI.BeginFrame();
			// Here each running behaviour gets OnGUI once a frame, inside its own BeginCall and
			// EndCall. Unity calls OnGUI once for each GUI event, such as layout, repaint or
			// input, so usually several times a frame.
			foreach (MonoBehaviour aBehaviour in Running()) {
				MethodInfo aMethod = Method(aBehaviour.GetType(), "OnGUI", 0);
				if (aMethod == null) continue;
				GUI.BeginCall();
				Invoke(aBehaviour, aMethod, null);
				GUI.EndCall();
			}
			GUI.EndFrame();
			RunDestroys();
			if (itsPendingScene != null) LoadScene(itsPendingScene);
		}

		/// <summary>Runs frames for the given simulated time, or until the game quits.</summary>
		public static void Run(float theSeconds)
		{
			int aFrames = Mathf.Max(1, Mathf.RoundToInt(theSeconds / FrameTime));
			for (int i = 0; i < aFrames && !HasQuit; i++) Frame();
		}

		internal static void RequestScene(string theName)
		{
			if (!itsBuilders.ContainsKey(theName)) { Debug.LogError("Level '" + theName + "' couldn't be loaded."); return; }
			itsPendingScene = theName;
		}

		internal static void Register(GameObject theObject) { itsObjects.Add(theObject); Changed(); }

		static List<GameObject> itsSceneObjects;
		static int itsVersion, itsSceneVersion = -1;

		/// <summary>Counts changes to what the scene holds (objects, components, parents, activity).</summary>
		internal static int Version { get { return itsVersion; } }
		internal static void Changed() { itsVersion++; }

		/// <summary>The objects in the scene (not prefabs, not destroyed), active or not. Do not change the list.</summary>
		internal static List<GameObject> SceneObjects()
		{
			if (itsSceneVersion != itsVersion) {
				itsSceneObjects = itsObjects.FindAll(o => o.IsInScene);
				itsSceneVersion = itsVersion;
			}
			return itsSceneObjects;
		}

		static List<MonoBehaviour> Running()
		{
			var aList = new List<MonoBehaviour>();
			foreach (MonoBehaviour aBehaviour in itsBehaviours)
				if (IsRunning(aBehaviour)) aList.Add(aBehaviour);
			return aList;
		}

		static bool IsRunning(MonoBehaviour theBehaviour)
		{
			return !theBehaviour.isDestroyed && theBehaviour.enabled && theBehaviour.isStarted && theBehaviour.gameObject.activeInHierarchy;
		}

		static void Call(string theName)
		{
			foreach (MonoBehaviour aBehaviour in Running()) {
				if (!IsRunning(aBehaviour)) continue;
				MethodInfo aMethod = Method(aBehaviour.GetType(), theName, 0);
				if (aMethod != null) Invoke(aBehaviour, aMethod, null);
			}
		}

		static void RunStarts()
		{
			for (int aPass = 0; aPass < 10; aPass++) {
				var aList = itsBehaviours.FindAll(b => !b.isStarted && !b.isDestroyed && b.enabled && b.gameObject.activeInHierarchy);
				if (aList.Count == 0) return;
				foreach (MonoBehaviour aBehaviour in aList) {
					aBehaviour.isStarted = true;
					MethodInfo aMethod = Method(aBehaviour.GetType(), "Start", 0);
					if (aMethod != null) Invoke(aBehaviour, aMethod, null);
				}
			}
		}

		internal static void AwakeTree(GameObject theObject)
		{
			if (isBuilding || !theObject.IsInScene || !theObject.activeInHierarchy) return;
			foreach (Component aComponent in new List<Component>(theObject.Components)) AwakeComponent(aComponent);
			foreach (Transform aChild in theObject.transform.Children) AwakeTree(aChild.gameObject);
		}

		internal static void AwakeComponent(Component theComponent)
		{
			var aBehaviour = theComponent as MonoBehaviour;
			var anAudio = theComponent as AudioSource;
			if (!isBuilding && anAudio != null && anAudio.playOnAwake && anAudio.gameObject.IsInScene && anAudio.gameObject.activeInHierarchy) anAudio.Play();
			if (isBuilding || aBehaviour == null || aBehaviour.isAwoken) return;
			if (!aBehaviour.gameObject.IsInScene || !aBehaviour.gameObject.activeInHierarchy) return;
			aBehaviour.isAwoken = true;
			itsBehaviours.Add(aBehaviour);
			MethodInfo aMethod = Method(aBehaviour.GetType(), "Awake", 0);
			// Awake is called alone here, unlike Unity, which calls OnEnable right after Awake.
			if (aMethod != null) Invoke(aBehaviour, aMethod, null);
		}

		/// <summary>A script that comes from a scene or a prefab has been through Unity's serializer, which
		/// leaves no serialized array or string null: they are empty.</summary>
		internal static void Deserialized(Component theComponent)
		{
			for (Type aType = theComponent.GetType(); aType != null && aType.Assembly != typeof(Engine).Assembly; aType = aType.BaseType) {
				foreach (FieldInfo aField in aType.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (!aField.IsPublic && aField.GetCustomAttribute<SerializeField>() == null) continue;
					if ((aField.Attributes & FieldAttributes.NotSerialized) != 0 || aField.GetValue(theComponent) != null) continue;
					// Only arrays and strings are filled in. Unity's serializer also leaves a
					// serialized List<T> field as an empty list rather than null, but such a field
					// stays null here.
					if (aField.FieldType.IsArray) aField.SetValue(theComponent, Array.CreateInstance(aField.FieldType.GetElementType(), 0));
					else if (aField.FieldType == typeof(string)) aField.SetValue(theComponent, "");
				}
			}
		}

		/// <summary>Calls the named method on every behaviour of the object, as SendMessage does; an
		/// IEnumerator method starts as a coroutine. True when any behaviour had the method.</summary>
		internal static bool Deliver(GameObject theObject, string theName, object theValue)
		{
			if (theObject.isDestroyed || !theObject.activeInHierarchy) return false;
			bool isReceived = false;
			foreach (Component aComponent in new List<Component>(theObject.Components)) {
				var aBehaviour = aComponent as MonoBehaviour;
				if (aBehaviour == null || aBehaviour.isDestroyed) continue;
				MethodInfo aMethod = Method(aBehaviour.GetType(), theName, 1) ?? Method(aBehaviour.GetType(), theName, 0);
				if (aMethod == null) continue;
				isReceived = true;
				object[] anArguments = aMethod.GetParameters().Length == 1 ? new[] { theValue } : null;
				Invoke(aBehaviour, aMethod, anArguments);
			}
			return isReceived;
		}

		/// <summary>Finds a method by name and parameter count, public or not, as Unity does.</summary>
		internal static MethodInfo Method(Type theType, string theName, int theParameterCount)
		{
			string aKey = theType.FullName + ":" + theName + ":" + theParameterCount;
			if (!itsMethods.TryGetValue(aKey, out MethodInfo[] aFound)) {
				aFound = new MethodInfo[1];
				for (Type t = theType; t != null && t != typeof(MonoBehaviour) && aFound[0] == null; t = t.BaseType) {
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (m.Name == theName && m.GetParameters().Length == theParameterCount && !m.IsGenericMethod) { aFound[0] = m; break; }
					}
				}
				itsMethods[aKey] = aFound;
			}
			return aFound[0];
		}

		static void Invoke(MonoBehaviour theBehaviour, MethodInfo theMethod, object[] theArguments)
		{
			object aResult;
			try {
				if (theArguments != null) {
					Type aType = theMethod.GetParameters()[0].ParameterType;
					if (theArguments[0] == null && aType.IsValueType) theArguments[0] = Activator.CreateInstance(aType);
				}
				aResult = theMethod.Invoke(theBehaviour, theArguments);
			} catch (TargetInvocationException e) {
				LogException(e.InnerException ?? e);
				return;
			} catch (ArgumentException e) {
				LogException(e);
				return;
			}
			if (aResult is IEnumerator) StartCoroutine(theBehaviour, (IEnumerator)aResult);
		}

		internal static void LogException(Exception theException)
		{
			Errors.Add(theException.GetType().Name + ": " + theException.Message + "\n" + theException.StackTrace);
			Console.Error.WriteLine(theException.GetType().Name + ": " + theException.Message);
			Console.Error.WriteLine(theException.StackTrace);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour theOwner, IEnumerator theRoutine)
		{
			var aCoroutine = new Coroutine(theOwner, theRoutine);
			Advance(aCoroutine);
			if (!aCoroutine.isDone) itsCoroutines.Add(aCoroutine);
			return aCoroutine;
		}

		internal static void StopCoroutines(MonoBehaviour theOwner)
		{
			foreach (Coroutine aCoroutine in itsCoroutines)
				if (aCoroutine.itsOwner == theOwner) aCoroutine.isDone = true;
		}

		static void Advance(Coroutine theCoroutine)
		{
			theCoroutine.itsLastFrame = Time.frameCount;
			theCoroutine.itsResumeTime = 0;
			theCoroutine.itsAwaited = null;
			while (theCoroutine.itsStack.Count > 0 && !theCoroutine.isDone) {
				IEnumerator aTop = theCoroutine.itsStack.Peek();
				bool isMoved;
				try {
					isMoved = aTop.MoveNext();
				} catch (Exception e) {
					LogException(e);
					theCoroutine.isDone = true;
					return;
				}
				if (!isMoved) { theCoroutine.itsStack.Pop(); continue; }
				object aCurrent = aTop.Current;
				if (aCurrent is IEnumerator) { theCoroutine.itsStack.Push((IEnumerator)aCurrent); continue; }
				if (aCurrent is Coroutine) {
					if (((Coroutine)aCurrent).isDone) continue;
					theCoroutine.itsAwaited = (Coroutine)aCurrent;
					return;
				}
				if (aCurrent is WaitForSeconds) theCoroutine.itsResumeTime = Time.time + ((WaitForSeconds)aCurrent).itsSeconds;
				// Any other yielded value, null included, waits for the next frame's turn after
				// Update. In Unity some yield instructions resume elsewhere: WaitForEndOfFrame
				// after rendering, and WaitForFixedUpdate after the fixed step.
				return;
			}
			theCoroutine.isDone = true;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine aCoroutine in new List<Coroutine>(itsCoroutines)) {
				MonoBehaviour anOwner = aCoroutine.itsOwner;
				if (anOwner.isDestroyed || !anOwner.gameObject.activeInHierarchy) aCoroutine.isDone = true;
				if (aCoroutine.isDone || aCoroutine.itsLastFrame == Time.frameCount) continue;
				if (aCoroutine.itsAwaited != null && !aCoroutine.itsAwaited.isDone) continue;
				if (Time.time + 0.0001f < aCoroutine.itsResumeTime) continue;
				Advance(aCoroutine);
			}
			itsCoroutines.RemoveAll(c => c.isDone);
		}

		internal static void ScheduleDestroy(Object theObject, float theTime)
		{
			itsDestroys.Add(new KeyValuePair<Object, float>(theObject, theTime));
		}

		static void RunDestroys()
		{
			var aDue = itsDestroys.FindAll(p => p.Value <= Time.time + 0.0001f);
			itsDestroys.RemoveAll(p => p.Value <= Time.time + 0.0001f);
			foreach (var aPair in aDue) {
				if (aPair.Key.isDestroyed) continue;
				if (aPair.Key is GameObject) DestroyTree((GameObject)aPair.Key);
				else if (aPair.Key is Component) DestroyComponent((Component)aPair.Key);
				else aPair.Key.isDestroyed = true;
			}
		}

		static void DestroyTree(GameObject theObject)
		{
			if (theObject.isDestroyed) return;
			foreach (Transform aChild in theObject.transform.Children) DestroyTree(aChild.gameObject);
			foreach (Component aComponent in new List<Component>(theObject.Components)) DestroyComponent(aComponent);
			theObject.isDestroyed = true;
			theObject.transform.SetParentLocal(null);
			itsObjects.Remove(theObject);
			Changed();
		}

		static void DestroyComponent(Component theComponent)
		{
			if (theComponent.isDestroyed) return;
			var aBehaviour = theComponent as MonoBehaviour;
			if (aBehaviour != null && aBehaviour.isAwoken) {
				MethodInfo aMethod = Method(aBehaviour.GetType(), "OnDestroy", 0);
				if (aMethod != null) Invoke(aBehaviour, aMethod, null);
				StopCoroutines(aBehaviour);
				itsBehaviours.Remove(aBehaviour);
			}
			theComponent.isDestroyed = true;
			if (!(theComponent is Transform)) theComponent.gameObject.Detach(theComponent);
			Changed();
		}
	}
}
