// Stand-in for the host's state factory of the digital video modes: the analog channel tables (the
// standard, and each standard's band or cable plan) that a channel number is looked up in.
namespace Agilent.SA.Measurements {
    public static class DVBCommonStateFactory {
        public enum enumChannelTable {
            NTSC_M, NTSC_J, NTSC_B, PAL_M, PAL_I, PAL_BG, PAL_DK,
            NTSM_M = NTSC_M, NTSM_J = NTSC_J, NTSM_B = NTSC_B,
            Pal_M = PAL_M, Pal_I = PAL_I, Pal_B = PAL_BG, Pal_D = PAL_DK,
        }

        // The channel key writes the member's name: each word stands where the runtime's name search lands.
        public enum enumNTSCMTable { DVBChannel_Air = Air, Air = 0, DVBChannel_Std = Std, Std = 1, DVBChannel_Hrc = HRC, HRC = 2, IRC = 3, DVBChannel_Irc = IRC }
        public enum enumNTSCJTable { Air, CBL, DCBL }
        public enum enumNTSCBTable { VHF_2_4, UHF_5_69 }
        public enum enumPALMTable { AIR, STD, HRC, IRC }
        public enum enumPALITable { DVBChannelI2, DVBChannelI4, DVBChannelI23 }
        public enum enumPALBGTable { DVBChannelB3, DVBChannelG5, DVBChannelS, DVBChannelS_CBL, DVBChannelS_CENELEC, DVBChannelL }
        public enum enumPALDKTable { DVBChannelD, DVBChannel_Z }
    }
}
