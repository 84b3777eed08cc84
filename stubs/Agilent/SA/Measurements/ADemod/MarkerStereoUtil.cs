// Stand-in for the engine's FM stereo marker helper: the result window a stereo marker trace is drawn in
// (1 RF spectrum, 2 demod waveform, 3 AF spectrum).
namespace Agilent.SA.Measurements.ADemod {
    public static class MarkerStereoUtil {
        public static int Window(MarkerTrace_Stereo trace) {
            if (trace == MarkerTrace_Stereo.MarkerTrace_MPX_RFSpectrum) return 1;
            // After the RF spectrum, each channel has five traces: demod, average, max, min, then its AF spectrum.
            return ((int)trace - 1) % 5 == 4 ? 3 : 2;
        }
    }
}
