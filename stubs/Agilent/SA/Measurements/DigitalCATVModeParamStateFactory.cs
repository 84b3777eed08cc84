// Stand-in for the host's state factory of the digital cable TV mode: its radio standards and demodulation types.
namespace Agilent.SA.Measurements {
    public static class DigitalCATVModeParamStateFactory {
        public enum enumRadioStd {
            enumRadioStd_DVBC_US,
            enumRadioStd_J83_B_US,
            enumRadioStd_J83_C_US,
            J83ASingle,
            EuroDocsis,
            DVB_C = enumRadioStd_DVBC_US,
            ITU_T = enumRadioStd_J83_B_US,
        }

        public enum enumDemodType { Annex_A256QAM, Annex_B256QAM }
    }
}
