// Stand-in for the host's 1xEV-DO forward link rho marker traces: the I/Q measured polar, the composite EVM, magnitude and phase error, the code domain power, the I/Q waveform and the chip power traces (the spellings the views use for each).
namespace Agilent.SA.Measurements.RhoCdma1xev {
    public enum MarkerTrace {
        // Each numbered as its trace's place in the results list (MeasReadFetchResults), which the marker handler reads by it.
        IqMeasuredPolar = 74,
        CompositeEvm = 62,
        CompositeMagError = 63,
        CompositePhaseError = 64,
        CodeDomainPower = 78,
        IQWaveform = 65,
        ChipPower = 66,
        IQMeasuredPolar = IqMeasuredPolar,
        GraphIqMeasuredPolar = IqMeasuredPolar,
        EVM = CompositeEvm,
        GraphEvm = CompositeEvm,
        MagError = CompositeMagError,
        GraphMagError = CompositeMagError,
        PhaseError = CompositePhaseError,
        GraphPhaseError = CompositePhaseError,
        Power = CodeDomainPower,
        GraphIQWaveform = IQWaveform,
        GraphChipPower = ChipPower,
    }
}
