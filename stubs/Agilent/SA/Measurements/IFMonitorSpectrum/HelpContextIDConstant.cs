// Stand-in for the host's help topic numbers of the IF monitor's peak search panel.
namespace Agilent.SA.Measurements.IFMonitorSpectrum {
    public static class HelpContextIDConstant {
        public const int PSPanelHelpContextID = 47600;
        public const int PSP_NextPeakHelpContextID = 47601;
        public const int PSP_NextPeakRightHelpContextID = 47602;
        public const int PSP_NextPeakLeftHelpContextID = 47603;
        public const int PSP_MinSearchHelpContextID = 47604;
        public const int PSP_PeakCriteriaHelpContextID = 47605;
        public const int PSP_MarkerToCFHelpContextID = 47606;
        public const int PSP_MarkerDeltaHelpContextID = 47607;
    }
}
