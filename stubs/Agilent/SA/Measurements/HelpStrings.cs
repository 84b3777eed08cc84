// Stand-in for the host's catalog of the measurements' help contexts: the help numbers the menus name.
namespace Agilent.SA.Measurements {
    public static class HelpStrings {
        public const int EDGESetupDetector = 920000;
        public const int EDGESetupDetectorAuto = 920001;
        public const int EDGESetupDetectorAvgPosPeak = 920002;
        public const int EDGESetupHighestSegment = 920003;
        public const int EDGESetupLowerAdjSegment = 920004;
        public const int EDGESetupLowestSegment = 920005;
        public const int EDGESetupTraceAvgTypeAuto = 920006;
        public const int EDGESetupTraceDisp = 920007;
        public const int EDGESetupUpperAdjSegment = 920008;
        public const int LogPlotCopy = 920009;
        public const int LogPlotCopyExchange = 920010;
        public const int LogPlotExchange = 920011;
        public const int LogPlotGatePanel = 920012;
        public const int LogPlotPoints = 920013;
        public const int LogPlotTrace = 920014;
        public const int LogPlotTraceRaw = 920015;
        public const int LogPlotTraceSelect = 920016;
        public const int LteAddDelUser = 920017;
        public const int LteAddDelUserAddDl = 920018;
        public const int LteAddDelUserDeleteDl = 920019;
        public const int LteAddDelUserPdschInclude = 920020;
        public const int LteAddDelUserRntiDl = 920021;
        public const int LteAddDelUserUersActiveDl = 920022;
        public const int LteAddDelUserUersIncludeDl = 920023;
        public const int LteAddDelUserUersPortNoDl = 920024;
        public const int LteAddDelUserUersPowerBoostDl = 920025;
        public const int LteAddDelUserUersScIdDl = 920026;
        public const int LteAddDelUserUersTxPortNoDl = 920027;
        public const int LteChanProfileSetup = 920028;
        public const int LteChanProfileSetupAutoDetectMode = 920029;
        public const int LteChanProfileSetupCompositeInclude = 920030;
        public const int LteChanProfileSetupEditCtrl = 920031;
        public const int LteChanProfileSetupEditMapping = 920032;
        public const int LteChanProfileSetupIncludeDlCh = 920033;
        public const int LteChanProfileSetupIncludeDlExcludeCell = 920034;
        public const int LteChanProfileSetupIncludeDlExcludeCh = 920035;
        public const int LteChanProfileSetupIncludeDlManual = 920036;
        public const int LteChanProfileSetupIncludeDlUsers = 920037;
        public const int LteChanProfileSetupNumDlUsers = 920038;
        public const int LteChanProfileSetupRoundToStandardValue = 920039;
        public const int SetupDetector = 920040;
        public const int SetupDetectorAuto = 920041;
        public const int SetupDetectorAvgPosPeak = 920042;
        public const int SetupHighestSegment = 920043;
        public const int SetupLowerAdjSegment = 920044;
        public const int SetupLowestSegment = 920045;
        public const int SetupTraceAvgTypeAuto = 920046;
        public const int SetupTraceDisp = 920047;
        public const int SetupUpperAdjSegment = 920048;
        public const int SweepControlPanel = 920049;
    }
}
