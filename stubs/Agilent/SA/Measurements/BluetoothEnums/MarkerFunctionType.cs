// Stand-in for the host's Bluetooth marker functions: off, noise, band power, or band noise (with the names the in-band emission screen gives them).
namespace Agilent.SA.Measurements.BluetoothEnums {
    public enum MarkerFunctionType {
        OFF,
        Noise,
        Band,
        BandNoise,
        Off = OFF,
        HigherThanAbsolute = Noise,
        BandPower = Band,
        NDensity = BandNoise,
    }
}
