// Stand-in for the EMI receiver's input (IF monitor, frequency scan): a CW carrier at the tuned frequency, 10 dB
// under the reference level, seen through the RBW's Gaussian shape, over the receiver noise in the RBW, which
// scatters ±2.5 dB from point to point (the same at the same frequency, so a marker reads what the trace drew).
using System;

namespace Agilent.SA.Measurements.FrequencyScan {
    public static class EmiSignal {
        /// <summary>The level at f (dBm) of the carrier of a level at a frequency over the noise level; width is the
        /// widest of the RBW and the spacing of the points drawn, so the point next to the carrier holds it.</summary>
        public static double Level(double f, double carrier, double carrierLevel, double noise, double width) {
            double d = 2 * (f - carrier) / width;
            double tone = carrierLevel - 3 * d * d;   // 3 dB down at half the width each side
            return 10 * Math.Log10(Math.Pow(10, tone / 10) + Math.Pow(10, (noise + Scatter(f)) / 10));
        }

        /// <summary>The noise's scatter at f, -2.5 to 2.5 dB, a function of f to the hertz.</summary>
        public static double Scatter(double f) {
            double h = Math.Sin(Math.Round(f) * 0.0129898) * 43758.5453;
            return (h - Math.Floor(h) - 0.5) * 5;
        }
    }
}
