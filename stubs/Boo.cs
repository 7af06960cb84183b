// Replacement for the Boo runtime, which no registry serves: the string joining that controller calls.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(object lhs, object rhs) => string.Concat(lhs, rhs);
	}
}
