// Stand-in for the host's TD-SCDMA EVM marker traces: the result trace each marker reads.
namespace Agilent.SA.Measurements.TdEvm {
    public enum MarkerTrace {
        CapturRf,
        CaptureTimeSummary,
        CdpGraph,
        CodeDomain,
        CodeDomainPower,
        Evm,
        EvmForTimeslot,
        EvmGraph,
        EvmMagError,
        EvmPhaseError,
        FreqScale,
        IqPolar,
        LocalScale,
        MagnitudeError,
        PhaseError,
        Polar,
        STP,
        SumCapData,
        eMarkerTraceAllPUsEVM,
        eMarkerTraceEvmTime,
        eMarkerTraceFreqErr,
        eMarkerTraceNormCodePower,
        eMarkerTracePhaseErr,
        eMarkerTracePvsTime,
    }
}
