// Stand-in for the UnityScript runtime (Boo.Lang): the one member MissionScript calls.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		// UnityScript's "+" on a string and any value: the two joined as text.
		public static string op_Addition(string lhs, object rhs)
		{
			return lhs + rhs;
		}
	}
}
