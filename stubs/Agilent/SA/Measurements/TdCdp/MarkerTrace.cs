// Stand-in for the host's TD-SCDMA code domain marker traces: the result trace each marker reads (a graph is named by
// its trace). The Marker Trace panel's keys give the values of the error, code domain and polar traces; the trace the
// Marker key puts a marker on in a view is the trace of that view's graph. The value indexes the measurement's
// "MEAS/READ/FETC Results".
namespace Agilent.SA.Measurements.TdCdp {
    public enum MarkerTrace {
        ConstellationMeasuredEVM = 0,
        ConstellationMeasuredPhase = 1,
        IqImbalanceVsShiftFrequency = 2,
        MCpichPower = 3,
        MagError = 8,
        Magnitude = MagError,
        MagnitudeError = MagError,
        PhaseError = 9,
        Evm = 10,
        CodePower = 18,
        CodeDomainPowerTrace = CodePower,
        CpichPower = CodePower,
        TdCdpCodeGraph = CodePower,
        RawTrace1 = 19,
        CodeDomainErrorTrace = RawTrace1,
        ScchPower = RawTrace1,
        SymbolPower = 20,
        ChipNum = SymbolPower,
        CodeQuadView = SymbolPower,
        TdCdpErrorGraph = SymbolPower,
        Polar = 21,
        ConstellationMeasuredSymbols = Polar,
    }
}
