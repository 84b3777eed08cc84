// Stand-in for the host's transmit analysis hold choice: which result the max/min hold follows.
namespace Agilent.SA.Measurements.TransmitAnalysisMeasurement {
    public enum HoldResultType {
        EntireBurst,
        Df1Avg,
        Df2Avg,
    }
}
