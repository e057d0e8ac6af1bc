// Plain stand-in for the UnityScript/Boo runtime helper that the converted scripts call.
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
	}
}
