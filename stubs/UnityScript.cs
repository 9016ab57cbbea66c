// Stand-in for the UnityScript and Boo runtimes, which the scripts converted from UnityScript still name, and for
// the UnityEngine.UI namespace, which two scripts import without using.
using System.Globalization;

namespace UnityScript.Lang
{
	public static class UnityBuiltins
	{
		public static int parseInt(string value) => int.Parse(value, CultureInfo.InvariantCulture);
		public static float parseFloat(int value) => value;
	}
}

namespace Boo.Lang
{
	/// <summary> Nothing of the Boo runtime is called; the type lets its namespace be imported. </summary>
	public static class Builtins { }
}

namespace UnityEngine.UI
{
	/// <summary> Nothing of the engine's own UI is called; the type lets its namespace be imported. </summary>
	public static class DefaultControls { }
}
