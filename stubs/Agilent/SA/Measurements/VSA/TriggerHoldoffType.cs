// Stand-in for the host's VSA TriggerHoldoffType enum: the trigger holdoff type choices.
namespace Agilent.SA.Measurements.VSA {
    public enum TriggerHoldoffType {
        Below,
        Above,
    }
}
