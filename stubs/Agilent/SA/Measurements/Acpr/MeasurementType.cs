// Stand-in for the engine's ACP measurement type (the AcpMeasurementType parameter's values): total power or power spectral density.
namespace Agilent.SA.Measurements.Acpr {
    public enum MeasurementType {
        TotalPower,
        Psd,
        Power,
        PsdRef,
        TotalPwrRef,
        CARRIER,
        ChannelPower,
        PowerSpectralDensity,
        Occupied,
        NR,
        Receiver,
        HighFreqSource,
        Relative,
        Absolute,
        PSD_Ref_Trace,
        Normal,
        PSD = Psd,
    }
}
