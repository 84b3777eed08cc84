// Stand-in for the host's ISDB-T mode settings: the radio standards of its "Radio Std" setting that the SEM limit menu names.
namespace Agilent.SA.Measurements {
    public static class ISDBTModeParamStateFactory {
        public enum enumRadioStd {
            ISDBT,
            RadioStandard_1SEG,
            RadioStandard_ISDBTSB,
            Ofdm,
        }
    }
}
