// Stands in for the Boo language's runtime, which no package serves: the one call that the
// scripts compiled from Boo make.
namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        /// <summary>
        /// Boo's + of a string and any value: the two joined as a string.
        /// </summary>
        public static string op_Addition(string lhs, object rhs)
        {
            return lhs + rhs;
        }
    }
}
