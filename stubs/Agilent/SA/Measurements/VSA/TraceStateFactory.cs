// Stand-in for the host's VSA trace state factory: the key of a trace's setting.
namespace Agilent.SA.Measurements.VSA {
    public static class TraceStateFactory {
        /// <summary>The key of the setting name of trace trace1 (1-based), with the suffix.</summary>
        public static string KeyTrc(string name, int trace1) {
            return KeyTrc(name, trace1, string.Empty);
        }

        public static string KeyTrc(string name, int trace1, string suffix) {
            return MeasUtil.KeyArray(name + suffix, trace1 - 1);
        }
    }
}
