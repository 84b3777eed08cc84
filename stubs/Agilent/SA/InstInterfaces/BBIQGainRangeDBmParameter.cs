// Stand-in for the host's baseband I/Q gain range helper: the reference impedance (50 ohm) and the power a gain range stands for.
using Keysight.SA.Data;

namespace Agilent.SA.InstInterfaces {
    public static class BBIQGainRangeDBmParameter {
        /// <summary>The impedance (ohm) the ranges' powers refer to.</summary>
        public static DoubleParameter BbiqReferenceZ { get; } = new DoubleParameter("BBIQ Reference Z", 50, 1, 1e6);

        /// <summary>The full-scale power of a range: 1 V peak at the reference impedance less 6 dB a range step.</summary>
        public static double BbiqGainRangeToDBm(object range) {
            double volts = 1.0 / System.Math.Pow(2, System.Convert.ToInt32(range));
            return 10 * System.Math.Log10(volts * volts / 2 / BbiqReferenceZ.Value * 1000);
        }
    }
}
