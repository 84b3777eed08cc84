// Stand-in for the host's W-CDMA rho MarkerTrace choices.
namespace Agilent.SA.Measurements.WcdmaRho {
    public enum MarkerTrace {
        Cdp,
        CodeDomainPower,
        Evm,
        EvmTimeDomain,
        FreqError,
        // The polar trace is the sixth (5), its place in the trace array (TraceArray) that the marker handler reads it from.
        RawPolarScatter,
        MagError,
        MagTimeDomain,
        PeakCde,
        PhaseError,
        PhaseTimeDomain,
        PolarError,
        SlotCde,
        SlotEvm,
        SlotFerr,
    }
}
