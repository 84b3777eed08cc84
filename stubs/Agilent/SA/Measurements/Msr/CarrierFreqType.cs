// Stand-in for the host's MSR CarrierFreqType: carrier frequencies shown absolute or as offsets from the RF bandwidth's centre.
namespace Agilent.SA.Measurements.Msr {
    public enum CarrierFreqType {
        Absolute,
        Offset,
        OffsetFromRFBWCenter = Offset,
        OFFSET = Offset,
    }
}
