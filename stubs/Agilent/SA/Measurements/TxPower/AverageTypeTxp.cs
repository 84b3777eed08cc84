// Stand-in for the engine's transmit power average types.
namespace Agilent.SA.Measurements.TxPower {
    public enum AverageTypeTxp {
        PwrRMS,
        LogPwrVideoAvg,
        MaximumAvg,
        MinimumAvg,
        Power = PwrRMS,
        LogPower = LogPwrVideoAvg,
    }
}
