// Stand-in for the host's W-CDMA demodulation test helpers: the symbol rate of a code level.
namespace Agilent.SA.MAC.WcdmaDemodCommon {
    public static class DemodTestUtility {
        public static int GetSymbolRate(int codeLevel) {
            return Agilent.SA.Measurements.DemodMeasUtil.WcdmaDemodCommon.GetSymbolRate(codeLevel);
        }
    }
}
