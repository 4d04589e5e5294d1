// Stand-in for UnityScript's runtime library (UnityScript.Lang): the built-in that src/ calls.
namespace UnityScript.Lang
{
	public class UnityBuiltins
	{
		// The whole part of the value.
		public static int parseInt(float value)
		{
			return (int)value;
		}
	}
}
