// Stand-in for the noise figure engine's system downconverter rule: with its LO fixed (parameters[0] Fixed)
// the IF it gives for an input frequency and that LO; with its IF fixed, the LO that gives that IF. The
// sideband (parameters[2]) says whether the input is above (upper) or below (lower) the LO.
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.NoiseFigure {
    public class SystemDownconvResolveRule : IFreqResolveRule {
        public double Resolve(double frequency, double other, object[] parameters) {
            bool loFixed = parameters != null && parameters.Length > 0 && parameters[0] is ExtLOMode && (ExtLOMode)parameters[0] == ExtLOMode.Fixed;
            SideBandTypes sideband = parameters != null && parameters.Length > 2 && parameters[2] is SideBandTypes ? (SideBandTypes)parameters[2] : SideBandTypes.DSB;
            if (loFixed)
                return sideband == SideBandTypes.Lower ? other - frequency : System.Math.Abs(frequency - other);
            return sideband == SideBandTypes.Lower ? frequency + other : frequency - other;
        }
    }
}
