// Stand-in for the host graph's YUnitType enum: the y axis units the code names.
namespace Agilent.SA.Graph {
    public enum YUnitType {
        dBm, Dbm = dBm, ABSOLUTE_POWER = dBm,
        Watt, Power = Watt,
        V,
        dB, Db = dB, PowerRatiosDb = dB, LogMagnitude = dB,
        dBc,
        Percent, percent = Percent, Evm = Percent, PercentRmsEvm = Percent, ERROR_VECTOR_MAGNITUDE_PERCENT = Percent, RatioPercent = Percent,
        Degrees, deg = Degrees, DegreeSpan = Degrees, DegreesOffset = Degrees,
        Hertz, Freq = Hertz,
        Ratio, unitLinear = Ratio, Polar = Ratio,
        Noun
    }
}
