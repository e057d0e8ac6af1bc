// Plain stand-in for the UnityScript/Boo runtime helpers that the converted scripts call.
using System;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		/// <summary>A negative index counts from the end, as UnityScript arrays allow.</summary>
		public static int NormalizeArrayIndex(Array array, int index)
		{
			return index < 0 ? index + array.Length : index;
		}

		/// <summary>The scripts pass the result straight to Object.Destroy, so it comes back as an engine object.</summary>
		public static UnityEngine.Object Coerce(object value, Type toType)
		{
			return (UnityEngine.Object)value;
		}
	}
}

namespace UnityScript.Lang
{
	public static class Extensions
	{
		public static int get_length(Array array) { return array.Length; }
	}
}
