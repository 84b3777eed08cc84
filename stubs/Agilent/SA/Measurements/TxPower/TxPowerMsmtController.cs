// Stand-in for the engine's transmit power controller: the dictionary names of its settings and results.
namespace Agilent.SA.Measurements.TxPower {
    public static class TxPowerMsmtController {
        public const string c_RfEnvelopeTrace = "TXP_RfEnvelopeTrace";
        public const string c_MaxHoldTrace = "TXP_MaxHoldTrace";
        public const string c_MinHoldTrace = "TXP_MinHoldTrace";
        public const string c_XRefLevelRfEnv = "TXP_XRefLevel_RfEnv";
        public const string c_XScalePerDivRfEnv = "TXP_XScalePerDiv_RfEnv";
        public const string c_XRefPositionRfEnv = "TXP_XRefPosition_RfEnv";
        public const string c_InfoBw = "TXP_InfoBw";
        public const string c_IFFilterType = "TXP_IFFilterType";
        public const string c_ActualAcqPoints = "TXP_ActualAcqPoints";
        public const string c_SweepTime = "TXP_SweepTime";
        public const string c_SampleInterval = "TXP_SampleInterval";
        public const string c_BurstWidth = "TXP_BurstWidth";
        public const string c_BurstStartTime = "TXP_BurstStartTime";
        public const string c_BurstStopTime = "TXP_BurstStopTime";
        public const string c_OutputPwr = "TXP_OutputPwr";
        public const string c_MaxHoldState = "TXP_MaxHoldState";
        public const string c_MinHoldState = "TXP_MinHoldState";
        public const string c_BarGraphState = "TXP_BarGraphState";
        public const string c_MeasMethod = "TXP_MeasMethod";
        public const string c_AbsAmpThreshold = "TXP_AbsAmpThreshold";
    }
}
