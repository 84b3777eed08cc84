// Stand-in for the host's W-CDMA rho MarkerTrace choices. The Marker Trace panel and the marker handler name each
// trace differently; the names of one trace are one value.
namespace Agilent.SA.Measurements.WcdmaRho {
    public enum MarkerTrace {
        CodeDomainPower,
        EvmTimeDomain,
        MagTimeDomain,
        PhaseTimeDomain,
        SlotEvm,
        // The polar trace is the sixth (5), its place in the trace array (TraceArray) that the marker handler reads it from.
        RawPolarScatter,
        SlotCde,
        SlotFerr,
        Cdp = CodeDomainPower,
        Evm = EvmTimeDomain,
        MagError = MagTimeDomain,
        PhaseError = PhaseTimeDomain,
        PolarError = RawPolarScatter,
        PeakCde = SlotCde,
        FreqError = SlotFerr,
    }
}
