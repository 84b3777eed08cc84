// Stand-in for the engine's measurement context names: the start and stop of the x axis (times in zero span).
namespace Agilent.SA.Measurements.TxPower {
    public static class MsmtContext {
        public const string c_StartFreq = "TXP_StartTime";
        public const string c_StopFreq = "TXP_StopTime";
    }
}
