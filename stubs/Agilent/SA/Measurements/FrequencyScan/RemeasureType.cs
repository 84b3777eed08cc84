// Stand-in for the host's frequency scan remeasure choice: which signals of the signal list a
// remeasure measures again.
namespace Agilent.SA.Measurements.FrequencyScan {
    public enum RemeasureType {
        AllMeasurements,
        CurrentMeasurement,
        MarkedMeasurements,
        RemeasureAll = AllMeasurements,
        RemeasureCurrent = CurrentMeasurement,
        RemeasureMarked = MarkedMeasurements,
    }
}
