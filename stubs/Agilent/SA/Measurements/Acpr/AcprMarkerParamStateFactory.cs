// Stand-in for the host's ACP marker state factory: the traces a marker can be put on.
namespace Agilent.SA.Measurements.Acpr {
    public static class AcprMarkerParamStateFactory {
        public enum MarkerTraceEnum {
            Trace1 = 1,
            Trace2,
            Trace3,
        }
    }
}
