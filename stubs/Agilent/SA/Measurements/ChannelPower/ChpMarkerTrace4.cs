// Stand-in for the host's marker trace choices of the DTMB and DVB-T/H channel power screens: the trace a marker stands on.
namespace Agilent.SA.Measurements.ChannelPower {
    public enum ChpMarkerTrace4 {
        RFSpectrum = 1,
        LeftShouAtten,
        RightShouAtten,
        SpectrumMask,
        ChpTrace4 = RFSpectrum,
        ChpLeftShoulderAtten = LeftShouAtten,
        ChpRightShoulderAtten = RightShouAtten,
        LeftSsb = LeftShouAtten,
        RightSsb = RightShouAtten,
        SpectrumWithMask = SpectrumMask,
    }
}
