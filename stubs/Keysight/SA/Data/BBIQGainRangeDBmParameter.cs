// Stand-in for the host's baseband I/Q range parameter: the reference impedance of the I/Q inputs, and the power (dBm)
// that a gain range's full scale voltage gives into it.
using System;
using Agilent.SA.Types;

namespace Keysight.SA.Data {
    public static class BBIQGainRangeDBmParameter {
        /// <summary>Full scale peak voltage of the 0 dB range; each further range is 6 dB (half the voltage) lower.</summary>
        public const double FullScaleVolts = 1.0;

        public static readonly DoubleParameter BbiqReferenceZ = new DoubleParameter("BBIQ Reference Z", 50, 1, 1e6);

        public static double BbiqGainRangeToDBm(BbiqGainRange range) {
            double volts = FullScaleVolts / Math.Pow(2, (int)range);
            double watts = volts * volts / 2 / BbiqReferenceZ.Value;
            return 10 * Math.Log10(watts * 1000);
        }
    }
}
