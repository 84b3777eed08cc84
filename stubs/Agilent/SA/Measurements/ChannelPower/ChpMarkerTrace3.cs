// Stand-in for the host's marker trace choices of the channel power screens: the trace (from 1) a marker stands on.
namespace Agilent.SA.Measurements.ChannelPower {
    public enum ChpMarkerTrace3 {
        RFSpectrum = 1,
        LeftShouAtten,
        RightShouAtten,
        SpectrumTrace = RFSpectrum,
        LeftSideBand = LeftShouAtten,
        RightSideBand = RightShouAtten,
    }
}
