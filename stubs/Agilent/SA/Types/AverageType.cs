// Stand-in for the host's AverageType enum: log-power, power (RMS) or voltage averaging, under each name the code uses.
namespace Agilent.SA.Types {
    public enum AverageType {
        LogPower,
        Power,
        Voltage,
        Scalar,
        Log = LogPower,
        Logarithmic = LogPower,
        Pwr = Power,
        Rms = Power,
        Volt = Voltage,
    }
}
