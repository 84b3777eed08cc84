// Stand-in for the host's transmit analysis average types.
namespace Agilent.SA.Measurements.TransmitAnalysisMeasurement {
    public enum AverageType {
        Log,
        Exponential,
        Repeat,
    }
}
