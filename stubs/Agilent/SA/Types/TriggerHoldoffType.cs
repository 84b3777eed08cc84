// Stand-in for the host's TriggerHoldoffType enum: the choices the code names.
namespace Agilent.SA.Types {
    public enum TriggerHoldoffType {
        Normal,
        PeakBelow,
        PeakAbove,
        Above,
        Below,
        HoldoffAL = Above,
        HoldoffBL = Below
    }
}
