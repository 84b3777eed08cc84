// Stand-in for the host's Tx band spur average types (the graph's trace label names them in the engine's spellings).
namespace Agilent.SA.Measurements.TxSpur {
    public enum AverageType { PowerAverageRms, LogPowerAverage, MaxHold, WEIGHTED_POWER = PowerAverageRms, LOG_PWR_AVG = LogPowerAverage, LIN_AVG = MaxHold }
}
