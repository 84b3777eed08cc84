// Stand-in for the host's TD-SCDMA code domain marker traces: the result trace each marker reads.
namespace Agilent.SA.Measurements.TdCdp {
    public enum MarkerTrace {
        ChipNum,
        CodeDomainErrorTrace,
        CodeDomainPowerTrace,
        CodePower,
        CodeQuadView,
        ConstellationMeasuredEVM,
        ConstellationMeasuredPhase,
        ConstellationMeasuredSymbols,
        CpichPower,
        Evm,
        IqImbalanceVsShiftFrequency,
        MCpichPower,
        MagError,
        Magnitude,
        MagnitudeError,
        PhaseError,
        Polar,
        RawTrace1,
        ScchPower,
        SymbolPower,
        TdCdpCodeGraph,
        TdCdpErrorGraph,
    }
}
