// Stand-in for the host's W-CDMA code domain CaptureIntervalType choices (the panels name each length in three ways).
namespace Agilent.SA.Measurements.CodeDomainWcdma {
    public enum CaptureIntervalType {
        CaptureInterval1Slot,
        CaptureInterval3Slot,
        CaptureInterval1Frame,
        CaptureInterval2Frame,
        CaptureInterval3Frame,
        CaptureInterval4Frame,
        CaptureInterval8Frame,
        CaptureInterval16Frame,
        OneSlot = CaptureInterval1Slot,
        ThreeSlot = CaptureInterval3Slot,
        OneFrame = CaptureInterval1Frame,
        TwoFrame = CaptureInterval2Frame,
        ThreeFrame = CaptureInterval3Frame,
        FourFrame = CaptureInterval4Frame,
        EightFrame = CaptureInterval8Frame,
        SixteenFrame = CaptureInterval16Frame,
        Frame1 = CaptureInterval1Frame,
        Frame2 = CaptureInterval2Frame,
        Frame3 = CaptureInterval3Frame,
        Frame4 = CaptureInterval4Frame,
        Frame8 = CaptureInterval8Frame,
        Frame16 = CaptureInterval16Frame,
    }
}
