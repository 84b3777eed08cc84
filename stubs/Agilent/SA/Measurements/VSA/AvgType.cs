// Stand-in for the host's VSA AvgType enum: the averaging type choices.
namespace Agilent.SA.Measurements.VSA {
    public enum AvgType {
        RMS,
        Time,
        Max,
        LogAvg,
        MaxMax,
        RmsAvg,
        CompositeEvmAllOrNothing,
    }
}
