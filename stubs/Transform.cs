// Stand-in for Unity's engine: Transform, the position, rotation, scale and hierarchy of a GameObject.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		[System.NonSerialized] Transform itsParent;
		[System.NonSerialized] readonly List<Transform> itsChildren = new List<Transform>();

		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		internal Transform() { }

		internal List<Transform> Children { get { return new List<Transform>(itsChildren); } }

		public Transform parent {
			get { return itsParent; }
			// Keeps the world position and rotation but leaves localScale as it is, so under a
			// scaled parent the world scale changes, unlike Unity, which also adjusts localScale
			// to keep it.
			set {
				Vector3 aPosition = position;
				Quaternion aRotation = rotation;
				SetParentLocal(value);
				position = aPosition;
				rotation = aRotation;
			}
		}

		internal void SetParentLocal(Transform theParent)
		{
			if (itsParent != null) itsParent.itsChildren.Remove(this);
			itsParent = theParent;
			if (theParent != null) theParent.itsChildren.Add(this);
			Engine.Changed();
		}

		public Transform root { get { Transform t = this; while (t.itsParent != null) t = t.itsParent; return t; } }
		public int childCount { get { return itsChildren.Count; } }

		public Transform Find(string thePath)
		{
			Transform aCurrent = this;
			foreach (string aName in thePath.Split('/')) {
				Transform aFound = null;
				foreach (Transform aChild in aCurrent.itsChildren)
					if (aChild.gameObject.name == aName) { aFound = aChild; break; }
				if (aFound == null) return null;
				aCurrent = aFound;
			}
			return aCurrent;
		}

		public Vector3 position {
			get { return itsParent == null ? localPosition : itsParent.TransformPoint(localPosition); }
			set { localPosition = itsParent == null ? value : itsParent.InverseTransformPoint(value); }
		}

		public Quaternion rotation {
			get { return itsParent == null ? localRotation : itsParent.rotation * localRotation; }
			set { localRotation = itsParent == null ? value : Quaternion.Inverse(itsParent.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

		/// <summary>
		/// A plain per-axis product of local scales that ignores every rotation in the chain,
		/// unlike Unity, whose lossy scale also accounts for rotated parents.
		/// </summary>
		public Vector3 lossyScale {
			get {
				Vector3 aScale = localScale;
				for (Transform t = itsParent; t != null; t = t.itsParent)
					aScale = new Vector3(aScale.x * t.localScale.x, aScale.y * t.localScale.y, aScale.z * t.localScale.z);
				return aScale;
			}
		}

		/// <summary>
		/// Setting forward turns +z onto the value by the shortest arc, so roll is whatever that
		/// arc gives, unlike Unity, which uses LookRotation and keeps up toward world up.
		/// </summary>
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = FromTo(Vector3.forward, value) ; } }
		public Vector3 up { get { return rotation * Vector3.up; } set { rotation = FromTo(Vector3.up, value); } }

		static Quaternion FromTo(Vector3 theFrom, Vector3 theTo)
		{
			Vector3 aTo = theTo.normalized;
			Vector3 anAxis = new Vector3(theFrom.y * aTo.z - theFrom.z * aTo.y, theFrom.z * aTo.x - theFrom.x * aTo.z, theFrom.x * aTo.y - theFrom.y * aTo.x);
			float anAngle = Vector3.Angle(theFrom, aTo);
			if (anAxis.magnitude < 1e-6f) {
				if (anAngle < 90) return Quaternion.identity;
				anAxis = Mathf.Abs(theFrom.x) < 0.9f ? new Vector3(0, -theFrom.z, theFrom.y) : new Vector3(-theFrom.z, 0, theFrom.x);
			}
			return Quaternion.AngleAxis(anAngle, anAxis.normalized);
		}

		static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }

		public Vector3 TransformPoint(Vector3 thePoint)
		{
			Vector3 aPoint = localPosition + localRotation * Scale(localScale, thePoint);
			return itsParent == null ? aPoint : itsParent.TransformPoint(aPoint);
		}

		public Vector3 InverseTransformPoint(Vector3 thePoint)
		{
			Vector3 aPoint = itsParent == null ? thePoint : itsParent.InverseTransformPoint(thePoint);
			aPoint = Quaternion.Inverse(localRotation) * (aPoint - localPosition);
			return new Vector3(Divide(aPoint.x, localScale.x), Divide(aPoint.y, localScale.y), Divide(aPoint.z, localScale.z));
		}

		static float Divide(float a, float b) { return b == 0 ? 0 : a / b; }

		public Vector3 TransformDirection(Vector3 theDirection) { return rotation * theDirection; }
		public Vector3 InverseTransformDirection(Vector3 theDirection) { return Quaternion.Inverse(rotation) * theDirection; }

		public void Translate(Vector3 theTranslation) { Translate(theTranslation, Space.Self); }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }

		public void Translate(Vector3 theTranslation, Space theSpace)
		{
			position += theSpace == Space.Self ? TransformDirection(theTranslation) : theTranslation;
		}

		public void Rotate(Vector3 theEulerAngles) { Rotate(theEulerAngles, Space.Self); }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z), Space.Self); }

		public void Rotate(Vector3 theEulerAngles, Space theSpace)
		{
			Quaternion aTurn = Quaternion.Euler(theEulerAngles);
			if (theSpace == Space.Self) localRotation = localRotation * aTurn;
			else rotation = aTurn * rotation;
		}

		public void RotateAround(Vector3 thePoint, Vector3 theAxis, float theAngle)
		{
			Quaternion aTurn = Quaternion.AngleAxis(theAngle, theAxis);
			position = thePoint + aTurn * (position - thePoint);
			rotation = aTurn * rotation;
		}

		public void LookAt(Transform theTarget, Vector3 theWorldUp)
		{
			Vector3 aDirection = theTarget.position - position;
			if (aDirection.magnitude > 1e-6f) rotation = Quaternion.LookRotation(aDirection, theWorldUp);
		}
	}
}
