// Stand-in for the host's TD-SCDMA EVM marker traces: the result trace each marker reads. The Marker Trace panel's
// key, the name of the graph that draws the trace and the trace the Marker key puts a marker on are one value each;
// the value indexes the measurement's "MEAS/READ/FETC Results".
namespace Agilent.SA.Measurements.TdEvm {
    public enum MarkerTrace {
        Evm = 0,
        EvmForTimeslot = Evm,
        EvmGraph = Evm,
        eMarkerTraceEvmTime = Evm,
        eMarkerTraceAllPUsEVM = Evm,
        MagnitudeError = 1,
        EvmMagError = MagnitudeError,
        PhaseError = 2,
        EvmPhaseError = PhaseError,
        eMarkerTracePhaseErr = PhaseError,
        Polar = 3,
        STP = Polar,
        IqPolar = Polar,
        CodeDomainPower = 4,
        CodeDomain = CodeDomainPower,
        CdpGraph = CodeDomainPower,
        eMarkerTraceNormCodePower = CodeDomainPower,
        CapturRf = 5,
        CaptureTimeSummary = CapturRf,
        SumCapData = CapturRf,
        eMarkerTracePvsTime = CapturRf,
        FreqScale = 6,
        LocalScale = 7,
        eMarkerTraceFreqErr = 8,
    }
}
