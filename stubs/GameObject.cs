// Stand-in for Unity's engine: GameObject, a named holder of components in the scene (or a prefab).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		readonly List<Component> itsComponents = new List<Component>();
		bool isActive = true;
		string itsTag = "Untagged";
		internal bool isPrefab;

		public GameObject(string theName)
		{
			name = theName;
			Attach(new Transform());
			Engine.Register(this);
		}

		public Transform transform { get; private set; }
		public int layer { get; set; }
		/// <summary>
		/// Any string is stored as the tag here; Unity accepts only tags defined in the project's
		/// tag list.
		/// </summary>
		public string tag { get { return itsTag; } set { itsTag = value; } }
		public bool activeSelf { get { return isActive; } }
		public bool activeInHierarchy {
			get {
				for (Transform t = transform; t != null; t = t.parent)
					if (!t.gameObject.isActive) return false;
				return true;
			}
		}
		internal IList<Component> Components { get { return itsComponents; } }
		internal bool IsInScene { get { return !isDestroyed && !transform.root.gameObject.isPrefab; } }

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
		public HingeJoint hingeJoint { get { return GetComponent<HingeJoint>(); } }

		internal void Attach(Component theComponent)
		{
			theComponent.gameObject = this;
			itsComponents.Add(theComponent);
			if (theComponent is Transform) transform = (Transform)theComponent;
			Engine.Changed();
		}

		internal void Detach(Component theComponent) { itsComponents.Remove(theComponent); }

		internal void SetActiveQuietly(bool theValue) { isActive = theValue; }

		public Component AddComponent(Type theType)
		{
			var aComponent = (Component)Activator.CreateInstance(theType, true);
			Attach(aComponent);
			Engine.AwakeComponent(aComponent);
			return aComponent;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type theType)
		{
			foreach (Component aComponent in itsComponents)
				if (theType.IsInstanceOfType(aComponent) && !aComponent.isDestroyed) return aComponent;
			return null;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		/// <summary>The first component whose type, or a base type, has that name.</summary>
		public Component GetComponent(string theTypeName)
		{
			foreach (Component aComponent in itsComponents) {
				if (aComponent.isDestroyed) continue;
				for (Type aType = aComponent.GetType(); aType != null; aType = aType.BaseType)
					if (aType.Name == theTypeName) return aComponent;
			}
			return null;
		}

		public Component[] GetComponents(Type theType)
		{
			var aList = new List<Component>();
			foreach (Component aComponent in itsComponents)
				if (theType.IsInstanceOfType(aComponent) && !aComponent.isDestroyed) aList.Add(aComponent);
			return aList.ToArray();
		}

		public Component[] GetComponentsInChildren(Type theType, bool isInactiveIncluded)
		{
			var aList = new List<Component>();
			CollectInChildren(theType, isInactiveIncluded, aList);
			return aList.ToArray();
		}

		void CollectInChildren(Type theType, bool isInactiveIncluded, List<Component> theList)
		{
			if (!isInactiveIncluded && !activeInHierarchy) return;
			theList.AddRange(GetComponents(theType));
			foreach (Transform aChild in transform.Children)
				aChild.gameObject.CollectInChildren(theType, isInactiveIncluded, theList);
		}

		public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool isInactiveIncluded) where T : Component
		{
			return Array.ConvertAll(GetComponentsInChildren(typeof(T), isInactiveIncluded), c => (T)c);
		}

		public void SendMessage(string theMethodName) { SendMessage(theMethodName, null, SendMessageOptions.RequireReceiver); }

		public void SendMessage(string theMethodName, SendMessageOptions theOptions) { SendMessage(theMethodName, null, theOptions); }

		public void SendMessage(string theMethodName, object theValue, SendMessageOptions theOptions)
		{
			if (!Engine.Deliver(this, theMethodName, theValue) && theOptions == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + theMethodName + " has no receiver! (" + name + ")");
		}

		public void BroadcastMessage(string theMethodName, SendMessageOptions theOptions) { BroadcastMessage(theMethodName, null, theOptions); }

		public void BroadcastMessage(string theMethodName, object theValue, SendMessageOptions theOptions)
		{
			if (!Broadcast(theMethodName, theValue) && theOptions == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + theMethodName + " has no receiver! (" + name + ")");
		}

		bool Broadcast(string theMethodName, object theValue)
		{
			if (!activeInHierarchy) return false;
			bool isReceived = Engine.Deliver(this, theMethodName, theValue);
			foreach (Transform aChild in transform.Children)
				isReceived |= aChild.gameObject.Broadcast(theMethodName, theValue);
			return isReceived;
		}

		public static GameObject Find(string theName)
		{
			if (theName.Contains("/")) {
				string aPath = theName.TrimStart('/');
				int aCut = aPath.IndexOf('/');
				string aRootName = aCut < 0 ? aPath : aPath.Substring(0, aCut);
				foreach (GameObject aRoot in Engine.SceneObjects()) {
					if (aRoot.transform.parent != null || aRoot.name != aRootName || !aRoot.activeInHierarchy) continue;
					if (aCut < 0) return aRoot;
					Transform aFound = aRoot.transform.Find(aPath.Substring(aCut + 1));
					if (aFound != null && aFound.gameObject.activeInHierarchy) return aFound.gameObject;
				}
				return null;
			}
			foreach (GameObject anObject in Engine.SceneObjects())
				if (anObject.name == theName && anObject.activeInHierarchy) return anObject;
			return null;
		}

		/// <summary>
		/// A tag matching no active object gives null here even when no such tag is defined, unlike
		/// Unity, which throws for a tag not defined in the project.
		/// </summary>
		public static GameObject FindWithTag(string theTag)
		{
			foreach (GameObject anObject in Engine.SceneObjects())
				if (anObject.tag == theTag && anObject.activeInHierarchy) return anObject;
			return null;
		}

		/// <summary>
		/// Likewise an undefined tag gives an empty array in this stub, where Unity throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string theTag)
		{
			var aList = new List<GameObject>();
			foreach (GameObject anObject in Engine.SceneObjects())
				if (anObject.tag == theTag && anObject.activeInHierarchy) aList.Add(anObject);
			return aList.ToArray();
		}
	}
}
