// Stand-in for the host's AverageType enum: the choices the code names.
namespace Agilent.SA.Types {
    public enum AverageType {
        Log,
        Pwr,
        Volt,
        Logarithmic,
        Rms,
        Voltage,
        LogPower,
        Power
    }
}
