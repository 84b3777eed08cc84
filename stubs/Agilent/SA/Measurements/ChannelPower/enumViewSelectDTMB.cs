// Stand-in for the host's view choices of the DTMB channel power screen (its View Selection): RF spectrum, shoulder attenuation, spectrum with mask.
namespace Agilent.SA.Measurements.ChannelPower {
    public enum enumViewSelectDTMB {
        NormalSpectrum,
        ShoulderAttenuation,
        SpectrumMask,
        enumSpectrumView = NormalSpectrum,
        enumLeftOrRightAdjChan = ShoulderAttenuation,
        enumSpecWithMask = SpectrumMask,
        UpperView = NormalSpectrum,
        LowerView = ShoulderAttenuation,
        UpperAndLowerView = SpectrumMask,
        View1 = NormalSpectrum,
        View2 = ShoulderAttenuation,
        ChpRFSpectrumView = NormalSpectrum,
        ChpShoulderView = ShoulderAttenuation,
    }
}
