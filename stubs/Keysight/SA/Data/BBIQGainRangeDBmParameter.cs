// Stand-in for the host's baseband IQ range conversion: the power in dBm of a range's full scale
// (1, 0.5, 0.25 or 0.125 V peak) into the reference impedance.
using System;
using Agilent.SA.Types;

namespace Keysight.SA.Data {
    public static class BBIQGainRangeDBmParameter {
        /// <summary>The reference impedance in ohms.</summary>
        public static readonly DoubleParameter BbiqReferenceZ = new DoubleParameter("BbiqReferenceZ", 50, 1, 1e6);

        public static double BbiqGainRangeToDBm(BbiqGainRange range) {
            double peak = 1.0 / Math.Pow(2, (int)range);
            return 10 * Math.Log10(peak * peak / 2 / BbiqReferenceZ.Value * 1000);
        }
    }
}
