// Stand-in for the two runtime helpers that the UnityScript-to-C# conversion left in the scripts:
// Boo.Lang.Runtime.RuntimeServices and UnityScript.Lang.UnityBuiltins.
using System;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		/// <summary>Converts a value to the type, as a UnityScript cast would.</summary>
		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value)) return value;
			return Convert.ChangeType(value, toType);
		}

		/// <summary>UnityScript's `number + string`: the two joined as text.</summary>
		public static string op_Addition(int lhs, string rhs) { return lhs + rhs; }
	}
}

namespace UnityScript.Lang
{
	public static class UnityBuiltins
	{
		public static int parseInt(string value) { return int.Parse(value); }
	}
}
