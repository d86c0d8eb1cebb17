// Stand-in for Unity's engine: Object, the base of every engine object, with Instantiate and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
	public enum Space { World = 0, Self = 1 }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	public class Object
	{
		static int itsLastId;
		readonly int itsId = ++itsLastId;
		string itsName = "";
		internal bool isDestroyed;

		public virtual string name { get { return itsName; } set { itsName = value ?? ""; } }

		public int GetInstanceID() { return itsId; }

		static bool IsNull(Object theObject) { return ReferenceEquals(theObject, null) || theObject.isDestroyed; }

		public static implicit operator bool(Object theObject) { return !IsNull(theObject); }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = IsNull(a), bNull = IsNull(b);
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static void Destroy(Object theObject) { Destroy(theObject, 0); }

		public static void Destroy(Object theObject, float theDelay)
		{
			if (IsNull(theObject)) return;
			Engine.ScheduleDestroy(theObject, Time.time + theDelay);
		}

		public static Object Instantiate(Object theOriginal)
		{
			Transform aTransform = OriginalTransform(theOriginal);
			return Instantiate(theOriginal, aTransform.position, aTransform.rotation);
		}

		public static Object Instantiate(Object theOriginal, Vector3 thePosition, Quaternion theRotation)
		{
			if (IsNull(theOriginal)) throw new ArgumentException("The Object you want to instantiate is null.");
			// Any Object that is neither a GameObject nor a Component comes back as the same
			// instance in this stub, whereas Unity's Instantiate returns a new copy of it.
			if (!(theOriginal is GameObject) && !(theOriginal is Component))
				return theOriginal;
			GameObject aSource = theOriginal is GameObject ? (GameObject)theOriginal : ((Component)theOriginal).gameObject;
			var aMap = new Dictionary<Object, Object>();
			GameObject aCopy = CloneTree(aSource, null, aMap);
			aCopy.name = aSource.name + "(Clone)";
			aCopy.transform.position = thePosition;
			aCopy.transform.rotation = theRotation;
			foreach (var aPair in aMap) {
				if (aPair.Key is Component && !(aPair.Key is Transform)) {
					CopyFields(aPair.Key, aPair.Value, aMap);
					Engine.Deserialized((Component)aPair.Value);
				}
			}
			Engine.AwakeTree(aCopy);
			return aMap[theOriginal];
		}

		static Transform OriginalTransform(Object theOriginal)
		{
			if (theOriginal is GameObject) return ((GameObject)theOriginal).transform;
			return ((Component)theOriginal).transform;
		}

		static GameObject CloneTree(GameObject theSource, Transform theParent, Dictionary<Object, Object> theMap)
		{
			var aCopy = new GameObject(theSource.name);
			theMap[theSource] = aCopy;
			theMap[theSource.transform] = aCopy.transform;
			aCopy.tag = theSource.tag;
			aCopy.layer = theSource.layer;
			aCopy.SetActiveQuietly(theSource.activeSelf);
			Transform aFrom = theSource.transform, aTo = aCopy.transform;
			if (theParent != null) aTo.SetParentLocal(theParent);
			aTo.localPosition = aFrom.localPosition;
			aTo.localRotation = aFrom.localRotation;
			aTo.localScale = aFrom.localScale;
			foreach (Component aComponent in theSource.Components) {
				if (aComponent is Transform) continue;
				var aNew = (Component)Activator.CreateInstance(aComponent.GetType(), true);
				aCopy.Attach(aNew);
				theMap[aComponent] = aNew;
			}
			foreach (Transform aChild in aFrom.Children)
				CloneTree(aChild.gameObject, aTo, theMap);
			return aCopy;
		}

		static void CopyFields(Object theFrom, Object theTo, Dictionary<Object, Object> theMap)
		{
			for (Type aType = theFrom.GetType(); aType != typeof(Component) && aType != null; aType = aType.BaseType) {
				bool isEngine = aType.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo aField in aType.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (!isEngine && !aField.IsPublic && aField.GetCustomAttribute<SerializeField>() == null) continue;
					if ((aField.Attributes & (FieldAttributes.NotSerialized | FieldAttributes.InitOnly)) != 0) continue;
					object aValue = CopyValue(aField.GetValue(theFrom), theMap, out bool isCopied);
					if (isCopied) aField.SetValue(theTo, aValue);
				}
			}
		}

		static object CopyValue(object theValue, Dictionary<Object, Object> theMap, out bool isCopied)
		{
			isCopied = true;
			if (theValue == null) return null;
			if (theValue is Object) {
				return theMap.TryGetValue((Object)theValue, out Object aMapped) ? aMapped : theValue;
			}
			Type aType = theValue.GetType();
			if (aType.IsValueType || theValue is string) return theValue;
			if (theValue is Array) {
				// The array is copied shallowly: only elements found in the map are swapped for
				// their clones, and other reference elements stay shared, where Unity copies
				// serializable element objects too.
				var anArray = (Array)((Array)theValue).Clone();
				for (int i = 0; i < anArray.Length; i++) {
					object anItem = anArray.GetValue(i);
					if (anItem is Object && theMap.TryGetValue((Object)anItem, out Object aMapped)) anArray.SetValue(aMapped, i);
				}
				return anArray;
			}
			if (theValue is IList && aType.IsGenericType) {
				var aList = (IList)Activator.CreateInstance(aType);
				foreach (object anItem in (IList)theValue)
					aList.Add(anItem is Object && theMap.TryGetValue((Object)anItem, out Object aMapped) ? aMapped : anItem);
				return aList;
			}
			// An instance of a [Serializable] class ends up shared by the original and the clone
			// here; Unity serializes such fields by value, so its clone gets its own copy.
			if ((aType.Attributes & TypeAttributes.Serializable) != 0) return theValue;
			isCopied = false;
			return null;
		}
	}
}
