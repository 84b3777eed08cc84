// Stand-in for the host's baseband IQ gain range readout: the full-scale power of a gain range into the reference impedance.
using System;
using Keysight.SA.Data;

namespace Agilent.SA.Types {
    public static class BBIQGainRangeDBmParameter {
        /// <summary>Full scale is 1 V peak at 0 dB gain; each range adds its gain in dB.</summary>
        private const double FullScaleVolts = 1.0;

        /// <summary>Reference impedance of the IQ inputs, ohms.</summary>
        public static readonly DoubleParameter BbiqReferenceZ = new DoubleParameter("BBIQ Reference Z", 50, 1, 1e6);

        /// <summary>The full-scale power of the range, dBm: the gain steps 0, 6, 12, 18 dB lower the full scale.</summary>
        public static double BbiqGainRangeToDBm(BbiqGainRange range) {
            int[] gains = { 0, 6, 12, 18 };
            int step;
            switch (range) {
                case BbiqGainRange.Gain6_dBmVertical: step = 1; break;
                case BbiqGainRange.Gain12_dBmVertical: step = 2; break;
                case BbiqGainRange.Gain18_dBmVertical: step = 3; break;
                case BbiqGainRange.Gain0_dBmVertical: step = 0; break;
                default: step = Math.Min(3, (int)range); break;
            }
            double watts = FullScaleVolts * FullScaleVolts / 2 / BbiqReferenceZ.Value;
            return 10 * Math.Log10(watts * 1000) - gains[step];
        }
    }
}
