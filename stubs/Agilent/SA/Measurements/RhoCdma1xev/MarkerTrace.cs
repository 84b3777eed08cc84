// Stand-in for the host's 1xEV-DO forward link rho marker traces: the I/Q measured polar, the composite EVM, magnitude and phase error, the code domain power, the I/Q waveform and the chip power traces (the spellings the views use for each).
namespace Agilent.SA.Measurements.RhoCdma1xev {
    public enum MarkerTrace {
        IqMeasuredPolar,
        CompositeEvm,
        CompositeMagError,
        CompositePhaseError,
        CodeDomainPower,
        IQWaveform,
        ChipPower,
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
