// Stand-in for the host's power step trace a marker is on.
namespace Agilent.SA.Measurements.PowerStep {
    public enum EnumMarkerTraceType {
        AvgChipPhase,
        ChipPhase,
        FreqError,
        PhaseDiscon,
        PhaseError,
        RFEnvelope,
        RFPremask,
        SlotPower,
        trace1,
        trace2,
        trace3,
        trace4,
        trace5,
    }
}
