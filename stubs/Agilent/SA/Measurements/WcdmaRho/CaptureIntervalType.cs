// Stand-in for the host's W-CDMA rho CaptureIntervalType choices.
namespace Agilent.SA.Measurements.WcdmaRho {
    public enum CaptureIntervalType {
        OneFrame,
        OneSlots,
        ThreeSlots,
    }
}
