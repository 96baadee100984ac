// Stand-in for the runtime helper that the UnityScript-to-C# conversion left in the scripts:
// UnityScript.Lang.UnityBuiltins.
namespace UnityScript.Lang
{
	public static class UnityBuiltins
	{
		public static int parseInt(string value) { return int.Parse(value); }
	}
}
