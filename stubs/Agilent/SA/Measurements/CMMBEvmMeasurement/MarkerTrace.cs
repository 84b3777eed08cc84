// Stand-in for the host's CMMB EVM marker trace choice: the trace a marker reads (Trace0 to Trace4 by the windows' order).
namespace Agilent.SA.Measurements.CMMBEvmMeasurement {
    public enum MarkerTrace {
        PolarTrace,
        MERvsCarr,
        AmpvsCarr,
        PhasevsCarr,
        GDvsCarr,
        CHIMP,
        AmpvsTime,
        Trace0 = PolarTrace,
        Trace1 = MERvsCarr,
        Trace2 = AmpvsCarr,
        Trace3 = PhasevsCarr,
        Trace4 = GDvsCarr,
    }
}
