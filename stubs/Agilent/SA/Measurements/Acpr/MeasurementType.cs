// Stand-in for the engine's ACP measurement type (the AcpMeasurementType parameter's values): total power or power spectral density.
// The Meas Type menu writes TotalPwrRef and PsdRef; the result views and power reference menus read the same two under their other names.
namespace Agilent.SA.Measurements.Acpr {
    public enum MeasurementType {
        TotalPwrRef,
        PsdRef,
        CARRIER,
        NR,
        Receiver,
        HighFreqSource,
        PSD_Ref_Trace,
        Normal,
        TotalPower = TotalPwrRef,
        Power = TotalPwrRef,
        Psd = PsdRef,
        PSD = PsdRef,
        ACPR = TotalPwrRef,
        MCACPR = PsdRef,
        // The CMMB and DTMB screens' names of the same two.
        Absolute = TotalPwrRef,
        ChannelPower = TotalPwrRef,
        Relative = PsdRef,
        Occupied = PsdRef,
        PowerSpectralDensity = PsdRef,
    }
}
