// Stand-in for the host's help-context numbers of measurement keys (noise figure and others).
namespace Agilent.SA.Types {
    public static class HelpContexts {
        public const int Advanced = 27600;
        public const int AutoDetect = 27601;
        public const int AverageMode = 27602;
        public const int AverageNum = 27603;
        public const int Decode = 27604;
        public const int DeleteRawDataFile = 27605;
        public const int Demod = 27606;
        public const int FinalPeakExclutionOption = 27607;
        public const int FinalSettingsForLisn = 27608;
        public const int LISNControl = 27609;
        public const int LISNFinalHighPassFilterMode = 27610;
        public const int LISNSelection = 27611;
        public const int MERMonitor = 27612;
        public const int MERMonitorTime = 27613;
        public const int MERvsTimeLimit = 27614;
        public const int MERvsTimePointNum = 27615;
        public const int MERvsTimeState = 27616;
        public const int MaxRawDataFileNum = 27617;
        public const int MeasSetupPanel = 27618;
        public const int Meas_Preset = 27619;
        public const int NFDUT = 27620;
        public const int NFDiagram = 27621;
        public const int NFExtLOPower = 27622;
        public const int NFFixedFreqIF = 27623;
        public const int NFFixedFreqLO = 27624;
        public const int NFFixedFreqRF = 27625;
        public const int NFFreqContext = 27626;
        public const int NFMSCFixedFreqIF = 27627;
        public const int NFMSCFixedFreqLO = 27628;
        public const int NFMSCFixedFreqRF = 27629;
        public const int NFSysIFFixedFreq = 27630;
        public const int NFSysLOFixedFreq = 27631;
        public const int PhasesForQPand_CISPR_Avg = 27632;
        public const int SwpcPauseResume = 27633;
        public const int SwpcStartMeas = 27634;
        public const int SyncFrameNow = 27635;
        public const int T2Profile = 27636;
        public const int TraceSelectTrace = 27637;
        public const int TraceView = 27638;
        public const int TrcViewResetExceeded = 27639;
        public const int ViewBlank = 27640;
    }
}
