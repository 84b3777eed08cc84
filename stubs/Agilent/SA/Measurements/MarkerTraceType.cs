// Stand-in for the engine's marker trace choices of the I/Q measurements: which trace a marker sits on.
namespace Agilent.SA.Measurements {
    public enum MarkerTraceType {
        RFEnvelope,
        I,
        Q,
        Trajectory,
        Spectrum,
        AvgSpectrum,
        IQtrace,
        IQavg,
        SpecTraceSpectogram,
        Envelope = RFEnvelope,
        Normal = RFEnvelope,
        RealI = I,
        ImaginaryQ = Q,
        Actual = Spectrum,
        Trace1 = Spectrum,
        Average = AvgSpectrum,
        Specavg = AvgSpectrum,
        MaxHold,
        MinHold,
        UpperLimitMask,
        LowerLimitMask,
    }
}
