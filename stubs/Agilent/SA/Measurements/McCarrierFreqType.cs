// Stand-in for the host's McCarrierFreqType: how a multi-carrier carrier frequency is given.
namespace Agilent.SA.Measurements {
    public enum McCarrierFreqType {
        Absolute,
        Offset,
        AbsoluteFrequency = Absolute,
        OffsetFrequency = Offset,
        Offsets = Offset,
        RelativeFreq = Offset,
        RelativeToCenter = Offset,
    }
}
