// Stand-in for the host's baseband I/Q gain range helper: the reference impedance of the I/Q inputs
// (an instrument-wide setting, 50 ohm) and the level in dBm that each gain range stands for.
using Keysight.SA.Data;

namespace Agilent.SA.Types {
    public static class BBIQGainRangeDBmParameter {
        public static readonly DoubleParameter BbiqReferenceZ = new DoubleParameter("BBIQ Reference Z", 50, 1, 1e6);

        /// <summary>The full-scale level of the range: 0, 6, 12 or 18 dBm (the volt ranges in 50 ohm).</summary>
        public static double BbiqGainRangeToDBm(BbiqGainRange range) {
            switch (range) {
                case BbiqGainRange.Gain6_dBmVertical: return 6;
                case BbiqGainRange.Gain12_dBmVertical: return 12;
                case BbiqGainRange.Gain18_dBmVertical: return 18;
                case BbiqGainRange._0Point125V: return 10 * System.Math.Log10(0.125 * 0.125 / 50 * 1000);
                case BbiqGainRange._0Point25V: return 10 * System.Math.Log10(0.25 * 0.25 / 50 * 1000);
                case BbiqGainRange._0Point5V: return 10 * System.Math.Log10(0.5 * 0.5 / 50 * 1000);
                case BbiqGainRange._1V: return 10 * System.Math.Log10(1.0 / 50 * 1000);
                default: return 0;
            }
        }
    }
}
