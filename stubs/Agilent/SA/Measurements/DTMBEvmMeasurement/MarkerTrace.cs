// Stand-in for the host's DTMB EVM marker trace choice: the trace of the view a marker reads.
namespace Agilent.SA.Measurements.DTMBEvmMeasurement {
    public enum MarkerTrace {
        IqPolarTrace,
        ConstellationTrace,
        MERVsCarrTrace,
        SpectrumTrace,
        AmptdVsCarrTrace,
        PhaseVsCarrTrace,
        GDelayVsCarrTrace,
        CCDFGaussTrace,
        MagVsTimeTrace,
        MagTrace,
        PhaseTrace,
        GroupDelayTrace,
        MeasResultTrace,
    }
}
