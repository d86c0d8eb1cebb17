// Stand-in for the UnityScript runtime that Unity ships: the few helpers that code compiled from
// UnityScript calls.
using System;
using System.Collections;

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
