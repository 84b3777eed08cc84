// Stand-in for the host's result conversions: a trace of magnitudes squared (volts squared) into dBm
// at the input, less the external gain.
namespace Agilent.SA.Measurements {
    public static class ResultsGenerator {
        public static void ConvertMagSqrToDbmTrace(float[] src, int srcOffset, float[] dst, int dstOffset, int length, double inputScaleFactor, double extGain) {
            for (int i = 0; i < length; i++)
                dst[dstOffset + i] = (float)(10 * System.Math.Log10(src[srcOffset + i]) + inputScaleFactor - extGain);
        }
    }
}
