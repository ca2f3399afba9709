// Plain stand-in for Boo.Lang (the Boo runtime, which no registry serves): only the member that
// timeController calls.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		// Boo's + on a string and any value: the two joined as text.
		public static string op_Addition(object lhs, object rhs)
		{
			return string.Concat(lhs, rhs);
		}
	}
}
