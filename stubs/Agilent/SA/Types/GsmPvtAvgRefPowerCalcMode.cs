// Stand-in for the host's calculation mode of the averaged reference power of GSM power vs time.
namespace Agilent.SA.Types {
    public enum GsmPvtAvgRefPowerCalcMode {
        Average,
        Maximum,
    }
}
