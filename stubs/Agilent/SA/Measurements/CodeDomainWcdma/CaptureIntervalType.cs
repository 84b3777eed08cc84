// Stand-in for the host's W-CDMA code domain CaptureIntervalType choices.
namespace Agilent.SA.Measurements.CodeDomainWcdma {
    public enum CaptureIntervalType {
        CaptureInterval16Frame,
        CaptureInterval1Frame,
        CaptureInterval1Slot,
        CaptureInterval2Frame,
        CaptureInterval3Frame,
        CaptureInterval3Slot,
        CaptureInterval4Frame,
        CaptureInterval8Frame,
        EightFrame,
        FourFrame,
        Frame1,
        Frame16,
        Frame2,
        Frame3,
        Frame4,
        Frame8,
        OneFrame,
        OneSlot,
        SixteenFrame,
        ThreeFrame,
        ThreeSlot,
        TwoFrame,
    }
}
