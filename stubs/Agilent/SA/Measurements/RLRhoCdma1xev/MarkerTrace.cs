// Stand-in for the host's 1xEV-DO reverse link rho marker traces: the I/Q polar, the EVM, magnitude and phase error and the code domain power traces (the spellings the views use for each).
namespace Agilent.SA.Measurements.RLRhoCdma1xev {
    public enum MarkerTrace {
        PolrTrace,
        EvmTrace,
        MagErrTrace,
        PhaseErrTrace,
        CdpOvsfTrace,
        IQMeasuredPolar = PolrTrace,
        Polar = PolrTrace,
        CompositeEvm = EvmTrace,
        TraceEVM = EvmTrace,
        MagError = MagErrTrace,
        TraceMagError = MagErrTrace,
        PhaseError = PhaseErrTrace,
        TracePhaseError = PhaseErrTrace,
        CodePower = CdpOvsfTrace,
        CodeDomainPowerAbsPwr = CdpOvsfTrace,
        MeasurementTraceCodeDomainPower = CdpOvsfTrace,
        TRACE_CODE_DOMAIN_POWER_LIST = CdpOvsfTrace,
    }
}
