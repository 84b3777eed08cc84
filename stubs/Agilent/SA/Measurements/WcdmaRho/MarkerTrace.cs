// Stand-in for the host's W-CDMA rho MarkerTrace choices.
namespace Agilent.SA.Measurements.WcdmaRho {
    public enum MarkerTrace {
        Cdp,
        CodeDomainPower,
        Evm,
        EvmTimeDomain,
        FreqError,
        MagError,
        MagTimeDomain,
        PeakCde,
        PhaseError,
        PhaseTimeDomain,
        PolarError,
        RawPolarScatter,
        SlotCde,
        SlotEvm,
        SlotFerr,
    }
}
