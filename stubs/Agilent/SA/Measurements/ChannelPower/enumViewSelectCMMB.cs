// Stand-in for the host's view choices of the CMMB channel power screen (its View Selection): RF spectrum, shoulder attenuation.
namespace Agilent.SA.Measurements.ChannelPower {
    public enum enumViewSelectCMMB {
        RfSpectrum,
        ShoulderAttenuation,
        RFInFOcusGraph = RfSpectrum,
        ShoulderAttenGraph = ShoulderAttenuation,
        ChpGateView = RfSpectrum,
        ChpShoulderView = ShoulderAttenuation,
    }
}
