// Stand-in for Unity's engine: Component, Behaviour and MonoBehaviour, the parts attached to a GameObject.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		[NonSerialized] internal GameObject itsGameObject;

		public GameObject gameObject { get { return itsGameObject; } internal set { itsGameObject = value; } }
		public Transform transform { get { return itsGameObject.transform; } }
		public override string name { get { return itsGameObject.name; } set { itsGameObject.name = value; } }
		public string tag { get { return itsGameObject.tag; } set { itsGameObject.tag = value; } }

		public Rigidbody rigidbody { get { return itsGameObject.rigidbody; } }
		public Collider collider { get { return itsGameObject.collider; } }
		public Renderer renderer { get { return itsGameObject.renderer; } }
		public AudioSource audio { get { return itsGameObject.audio; } }
		public Light light { get { return itsGameObject.light; } }
		public Animation animation { get { return itsGameObject.animation; } }
		public ParticleEmitter particleEmitter { get { return itsGameObject.particleEmitter; } }
		public HingeJoint hingeJoint { get { return itsGameObject.hingeJoint; } }

		public Component GetComponent(Type theType) { return itsGameObject.GetComponent(theType); }
		public T GetComponent<T>() where T : Component { return itsGameObject.GetComponent<T>(); }
		public Component GetComponent(string theTypeName) { return itsGameObject.GetComponent(theTypeName); }
		public Component[] GetComponentsInChildren(Type theType, bool isInactiveIncluded) { return itsGameObject.GetComponentsInChildren(theType, isInactiveIncluded); }
		public T[] GetComponentsInChildren<T>() where T : Component { return itsGameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool isInactiveIncluded) where T : Component { return itsGameObject.GetComponentsInChildren<T>(isInactiveIncluded); }

		public void SendMessage(string theMethodName) { itsGameObject.SendMessage(theMethodName); }
		public void SendMessage(string theMethodName, SendMessageOptions theOptions) { itsGameObject.SendMessage(theMethodName, theOptions); }
		public void SendMessage(string theMethodName, object theValue, SendMessageOptions theOptions) { itsGameObject.SendMessage(theMethodName, theValue, theOptions); }
		public void BroadcastMessage(string theMethodName, SendMessageOptions theOptions) { itsGameObject.BroadcastMessage(theMethodName, theOptions); }
		public void BroadcastMessage(string theMethodName, object theValue, SendMessageOptions theOptions) { itsGameObject.BroadcastMessage(theMethodName, theValue, theOptions); }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// Here this is a plain field, so changing it calls no OnEnable or OnDisable. In Unity,
		/// enabled is a property that calls them. Here it only decides whether Start and the
		/// FixedUpdate, Update, LateUpdate and OnGUI calls from Engine reach the behaviour; Deliver
		/// still calls methods on a disabled one.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool isAwoken;
		[NonSerialized] internal bool isStarted;

		/// <summary>
		/// Here the value is only stored. In Unity, setting it false makes OnGUI skip its layout
		/// event.
		/// </summary>
		public bool useGUILayout { get; set; }

		public Coroutine StartCoroutine(IEnumerator theRoutine) { return Engine.StartCoroutine(this, theRoutine); }
		public Coroutine StartCoroutine_Auto(IEnumerator theRoutine) { return Engine.StartCoroutine(this, theRoutine); }

		public static void print(object theMessage) { Debug.Log(theMessage); }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float itsSeconds;
		public WaitForSeconds(float theSeconds) { itsSeconds = theSeconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour itsOwner;
		internal readonly Stack<IEnumerator> itsStack = new Stack<IEnumerator>();
		internal bool isDone;
		internal float itsResumeTime;
		internal Coroutine itsAwaited;
		internal int itsLastFrame;

		internal Coroutine(MonoBehaviour theOwner, IEnumerator theRoutine)
		{
			itsOwner = theOwner;
			itsStack.Push(theRoutine);
		}
	}
}
