// Stand-in for the host's band function of a marker readout: which band result (if any) the selected marker text shows.
namespace Agilent.SA.Spectrum {
    public enum BandFunctionType {
        None,
        BandPower,
        BandDensity,
        BandPeakPower,
        High,
        Integrated,
        Noise,
        ACPower,
        Average,
        Peak,
        RMS,
        MODE_DENSITY,
        MODE_OFF,
        MODE_POWER,
        MODE_POWER_DENSITY,
        OccupiedPowerBandwidth,
        ChannelPowerDensity,
        ChannelPower,
        NoisePower,
        BandNoise,
        Off = None,
        BandOff = None,
        BandPowerFunction = BandPower,
    }
}
