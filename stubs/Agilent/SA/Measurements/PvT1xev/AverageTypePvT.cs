// Stand-in for the host's 1xEV-DO power vs time engine: the average types of its Average Type key (the short names are the same values).
namespace Agilent.SA.Measurements.PvT1xev {
    public enum AverageTypePvT {
        LogPwrAvg,
        PwrAvg,
        VoltageAvg,
        Maximum,
        Minimum,
        Logarithmic,
        Power,
        VIDEO,
        LogPwrAvgVblSupp = LogPwrAvg,
        VoltAvg = VoltageAvg,
        max = Maximum,
        min = Minimum,
    }
}
