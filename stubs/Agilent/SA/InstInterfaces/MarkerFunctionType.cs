// Stand-in for the host's MarkerFunctionType enum: the function a marker measures over its band (both spellings the code names; the monitor spectrum's marker handler names band density AdjacentChannelPower).
namespace Agilent.SA.InstInterfaces {
    public enum MarkerFunctionType {
        Off,
        Noise,
        BandPower,
        BandDensity,
        AveragedNoiseDensity,
        ResidualFm,
        RmsNoise,
        BAND_FUNCTION_DENSITY,
        BAND_FUNCTION_POWER,
        BAND_FUNCTION_POWER_DENSITY,
        BandPeakPower,
        OFF = Off,
        NOISE = Noise,
        BAND_POWER = BandPower,
        BAND_DENSITY = BandDensity,
        _Off = Off,
        Marker_Noise = Noise,
        Band_Power = BandPower,
        Band_Density = BandDensity,
        MarkerFctOff = Off,
        MarkerFctNoise = Noise,
        MarkerFctBandPower = BandPower,
        MarkerFctBandDensity = BandDensity,
        AdjacentChannelPower = BandDensity,
    }
}
