// Stand-in for the host's W-CDMA demodulation helpers: the symbol rate of a code level.
namespace Agilent.SA.Measurements.DemodMeasUtil {
    public static class WcdmaDemodCommon {
        /// <summary>Symbols a second at a code level: the chip rate 3.84 Mcps over the spreading factor 2^level.</summary>
        public static int GetSymbolRate(int codeLevel) {
            return 3840000 / WcdmaCommonUtil.GetChipsPerSymbolByCodeLevel(codeLevel);
        }
    }
}
