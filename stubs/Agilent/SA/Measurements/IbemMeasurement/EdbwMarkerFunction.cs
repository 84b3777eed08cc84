// Stand-in for the host's in-band emission marker functions: off, marker noise, band power, band density (the value the marker function keys write).
namespace Agilent.SA.Measurements.IbemMeasurement {
    public enum EdbwMarkerFunction {
        FunctionOff,
        MarkerNoise,
        BandPower,
        BandDensity,
    }
}
