// Stand-in for the host's TD-SCDMA code domain marker traces: the result trace each marker reads (a graph is named by
// its trace; the marker handler's names of the code domain power and error graphs' traces come last).
namespace Agilent.SA.Measurements.TdCdp {
    public enum MarkerTrace {
        ChipNum,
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
        CodeDomainPowerTrace = CodePower,
        CodeDomainErrorTrace = RawTrace1,
    }
}
