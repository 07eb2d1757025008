// Stand-in for Boo's runtime (Boo.Lang is not served by NuGet): only the string concatenation
// that compiled Boo/UnityScript code calls.
namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static string op_Addition(string lhs, string rhs)
        {
            return lhs + rhs;
        }
    }
}
