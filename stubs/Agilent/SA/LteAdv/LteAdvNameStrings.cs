// Stand-in for the host's LTE-Advanced name strings: the names of the power measurements' per component carrier parameter sets.
namespace Agilent.SA.LteAdv {
    public static class LteAdvNameStrings {
        public static readonly string[] LteAdvPowerMeasParamSet = { "LteAdvPowerMeasCC0", "LteAdvPowerMeasCC1", "LteAdvPowerMeasCC2", "LteAdvPowerMeasCC3", "LteAdvPowerMeasCC4" };
    }
}
