// Stand-in for the host's combined GSM view choice: the summary views of the SAM screen in their order,
// then the power vs time, zero span and RF envelope views.
namespace Agilent.SA.Measurements.CombinedGsm {
    public enum ViewSelect {
        Summary,
        Spectrum,
        SpecAlert,
        PowerVsTime,
        ZeroSpan,
        RFEnvelope,
        PowerVsotime = PowerVsTime,
        RfEnvelope = RFEnvelope,
    }
}
