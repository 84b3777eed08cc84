// Stand-in for the host's VSA TriggerSlopeType enum: the trigger slope choices.
namespace Agilent.SA.Measurements.VSA {
    public enum TriggerSlopeType {
        Positive,
        Negative,
    }
}
