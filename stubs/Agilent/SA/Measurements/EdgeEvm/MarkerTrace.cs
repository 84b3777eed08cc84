// Stand-in for the host's EDGE EVM marker trace: the result trace a marker sits on.
namespace Agilent.SA.Measurements.EdgeEvm {
    public enum MarkerTrace {
        IqPolar,
        Evm,
        MagError,
        PhaseError,
        Constellation,
        Demod,
        DemodError,
        DemodErrorSpectrum,
        IqPolarError,
        IqPolarErrorSpectrum,
        IqTime,
        IqTimeError,
        IqTimeErrorSpectrum,
        MaxEvm,
        MaxMagError,
        MaxPhaseError,
        MinEvm,
        MinMagError,
        MinPhaseError,
    }
}
