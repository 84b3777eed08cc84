// Stand-in for the host's power step trace a marker is on. The trace array's traces (trace1..trace5) are, in its
// order, the RF envelope, RF premask, phase error, frequency error and chip phase.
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
        trace1 = RFEnvelope,
        trace2 = RFPremask,
        trace3 = PhaseError,
        trace4 = FreqError,
        trace5 = ChipPhase,
    }
}
