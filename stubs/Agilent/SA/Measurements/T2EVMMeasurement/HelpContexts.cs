// Stand-in for the host's DVB-T2 EVM help numbers: one a menu or key the DVB-T2 panels name.
namespace Agilent.SA.Measurements.T2EVMMeasurement {
    public static class HelpContexts {
        public const int Advanced = 32000;
        public const int AutoDetect = 32001;
        public const int AverageMode = 32002;
        public const int AverageNum = 32003;
        public const int Decode = 32004;
        public const int DeleteRawDataFile = 32005;
        public const int Demod = 32006;
        public const int MERMonitor = 32007;
        public const int MERMonitorTime = 32008;
        public const int MERvsTimeLimit = 32009;
        public const int MERvsTimePointNum = 32010;
        public const int MERvsTimeState = 32011;
        public const int MaxRawDataFileNum = 32012;
        public const int MeasSetupPanel = 32013;
        public const int Meas_Preset = 32014;
        public const int SyncFrameNow = 32015;
        public const int T2Profile = 32016;
    }
}
