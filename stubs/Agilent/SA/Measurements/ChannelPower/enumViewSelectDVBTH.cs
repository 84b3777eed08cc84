// Stand-in for the host's view choices of the DVB-T/H channel power screen (its View Selection): RF spectrum, shoulder attenuation, spectrum with mask.
namespace Agilent.SA.Measurements.ChannelPower {
    public enum enumViewSelectDVBTH {
        RfSpectrum,
        ShoulderAtten,
        SpectrumMask,
        Spectrum_RFSpectrum = RfSpectrum,
        Spectrum_ShoulderAtten = ShoulderAtten,
        Spectrum_SpecWithMask = SpectrumMask,
        VIEW_SPECTRUM = RfSpectrum,
        VIEW_SHOULDER = ShoulderAtten,
        VIEW_MASK = SpectrumMask,
    }
}
