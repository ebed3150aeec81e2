/*
 * Helpers that return the shared Undefined.Instance value; CallWithNoArguments first requires an
 * empty argument array.
 */
using Serehfa;

namespace Feersum.Core {
    public static class LispProgram {
        public static object GetUndefined() {
            return Undefined.Instance;
        }

        [System.Diagnostics.DebuggerNonUserCode] [System.Diagnostics.DebuggerStepThrough]
        public static object CallWithNoArguments(object[] args) {
            // Any argument, even one, throws here instead of being ignored.
            if (args.Length != 0) { throw new System.Exception("Expected exactly 0 arguments"); }
            return GetUndefined();
        }
    }
}
