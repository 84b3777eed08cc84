// Stand-in for the host's BandFunctionMode enum: the choices the code names.
namespace Agilent.SA.InstInterfaces {
    public enum BandFunctionMode {
        Off,
        Band,
        Noise,
        BandPower,
        BandDensity,
        Density = BandDensity,
        Power = BandPower,
        OFF = Off
    }
}
