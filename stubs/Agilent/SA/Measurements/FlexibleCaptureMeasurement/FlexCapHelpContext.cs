// Stand-in for the host's flexible capture help topic numbers: one number a topic (the help file is the host's).
namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement {
    /// <summary>
    /// Gives each flexible capture help topic its own integer constant, numbered one apart from
    /// 47001 through 47021.
    /// </summary>
    public static class FlexCapHelpContext {
        public const int AcqInputPort = 47001;
        public const int AcquisitionDuration = 47002;
        public const int AcquisitionRadioSetup = 47003;
        public const int AnalysisSetup = 47004;
        public const int AvgNumberAcquisition = 47005;
        public const int Channel = 47006;
        public const int CurrentAcquisition = 47007;
        public const int DeleteAcquisition = 47008;
        public const int FlexCapAcqSetupPanelHelpContext = 47009;
        public const int FlexCapCooperationType = 47010;
        public const int Frequency = 47011;
        public const int InputTriggerType = 47012;
        public const int InsertBeforeAcquisition = 47013;
        public const int InstrumentGain = 47014;
        public const int MultiportAdapterInput = 47015;
        public const int NumberOfAcquisitions = 47016;
        public const int OutputTriggerType = 47017;
        public const int PeakPower = 47018;
        public const int TransitionTime = 47019;
        public const int TriggerDelay = 47020;
        public const int TriggerLevel = 47021;
    }
}
