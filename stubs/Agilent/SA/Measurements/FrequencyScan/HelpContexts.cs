// Stand-in for the host's help topic numbers of the LISN panels.
namespace Agilent.SA.Measurements.FrequencyScan {
    public static class HelpContexts {
        public const int FinalPeakExclutionOption = 33500;
        public const int FinalSettingsForLisn = 33501;
        public const int LISNControl = 33502;
        public const int LISNFinalHighPassFilterMode = 33503;
        public const int LISNSelection = 33504;
        public const int PhasesForQPand_CISPR_Avg = 33505;
    }
}
