// Stand-in for the engine's average types of the I/Q measurements, under each name the code uses.
namespace Agilent.SA.Measurements.AverageStateFactory {
    public enum AverageType {
        LogPowerVideoAvg,
        PowerAvg,
        VoltageAvg,
        Maximum,
        Minimum,
        Vector,
        Log = LogPowerVideoAvg,
        LogPower = LogPowerVideoAvg,
        LogVideo = LogPowerVideoAvg,
        LogPwrVideo = LogPowerVideoAvg,
        PwrAvg = PowerAvg,
        Voltage = VoltageAvg,
        MAX = Maximum,
        MaxHold = Maximum,
        MIN = Minimum,
        MinHold = Minimum
    }
}
