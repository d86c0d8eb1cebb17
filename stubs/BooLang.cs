// Stand-in for the Boo and UnityScript runtimes that Unity ships: the few helpers that code compiled from
// UnityScript calls.
using System;
using System.Collections;

namespace Boo.Lang
{
	/// <summary>Boo's namespace; the scripts import it and use only its Runtime part.</summary>
	internal static class Namespace { }
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		/// <summary>Casts the value to the type, or converts a convertible value.</summary>
		public static object Coerce(object theValue, Type theType)
		{
			if (theValue == null || theType.IsInstanceOfType(theValue)) return theValue;
			if (theValue is IConvertible && typeof(IConvertible).IsAssignableFrom(theType)) return Convert.ChangeType(theValue, theType);
			throw new InvalidCastException("Cannot coerce " + theValue.GetType().Name + " to " + theType.Name);
		}
	}
}

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		public static IEnumerator EmptyEnumerator { get { return new object[0].GetEnumerator(); } }
	}

	public static class Extensions
	{
		public static int get_length(Array theArray) { return theArray.Length; }
	}
}
