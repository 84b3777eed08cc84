// Stand-in for the engine's marker band functions of the I/Q measurements.
namespace Agilent.SA.Measurements {
    public enum eBandFunctionType {
        Off,
        BandPower,
        BandDensity,
        Noise,
        IntervalDensity,
        RMS,
        eFunctionPeak,
        eFunctionAverage,
        OFF = Off,
        eFunctionNone = Off,
        Power = BandPower,
        Density = BandDensity,
        eFunctionRMS = RMS
    }
}
