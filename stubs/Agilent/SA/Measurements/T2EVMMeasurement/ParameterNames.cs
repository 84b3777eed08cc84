// Stand-in for the host's DVB-T2 EVM parameter names: each the name of its setting in the measurement's dictionary.
namespace Agilent.SA.Measurements.T2EVMMeasurement {
    public static class ParameterNames {
        public const string DeleteAllRawDataFileFlag = "DeleteAllRawDataFileFlag";
        public const string MERLimitLineState = "MERLimitLineState";
        public const string MERMonitorTime = "MERMonitorTime";
        public const string MERvsTimeLimit = "MERvsTimeLimit";
        public const string MERvsTimePointNumSetup = "MERvsTimePointNumSetup";
        public const string MERvsTimeState = "MERvsTimeState";
        public const string MaxRawDataFileNum = "MaxRawDataFileNum";
        public const string PlatformDatabase = "PlatformDatabase";
        public const string T2Profile = "T2Profile";
    }
}
