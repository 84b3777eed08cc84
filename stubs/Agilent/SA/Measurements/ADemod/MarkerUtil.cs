// Stand-in for the engine's analog demod marker helper: the result window a marker trace is drawn in
// (1 RF spectrum, 2 demod waveform, 3 AF spectrum, 4 RF envelope, 5 raw demod waveform).
namespace Agilent.SA.Measurements.ADemod {
    public static class MarkerUtil {
        public static int Window(MarkerTrace trace) {
            switch (trace) {
                case MarkerTrace.RF: return 1;
                case MarkerTrace.ShortVideo: return 3;
                case MarkerTrace.REF: return 4;
                case MarkerTrace.AF: return 5;
                default: return 2;
            }
        }
    }
}
