// Stand-in for the host's debug assertions: a failed check is written to the trace output; the run goes on.
using System.Diagnostics;

namespace Agilent.SA.Utils {
    public static class AssertUtil {
        /// <summary>Reports an assertion that failed where it was reached.</summary>
        public static void DebugAssert(string message) {
            System.Diagnostics.Trace.WriteLine("Assertion failed: " + message);
        }

        /// <summary>Reports the failure when the condition is false.</summary>
        public static void DebugAssert(string source, bool condition, string message = null, string detail = null, object data = null) {
            if (condition)
                return;
            System.Diagnostics.Trace.WriteLine("Assertion failed: " + source + (string.IsNullOrEmpty(message) ? "" : ": " + message) + (string.IsNullOrEmpty(detail) ? "" : " " + detail));
        }
    }
}
