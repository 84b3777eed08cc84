// Stand-in for the host's ISDB-T mode settings: the radio standards of its "Radio Std" setting (each under the
// names the menus and views give it), the layers' modulations and the ISDB-Tsb super segment kinds.
namespace Agilent.SA.Measurements {
    public static class ISDBTModeParamStateFactory {
        public enum enumRadioStd {
            ISDBT,
            RadioStandard_1SEG,
            RadioStandard_ISDBTSB,
            Ofdm,
            ISDBTmm,
            ISDBT_3Seg,
            LBAND,
            TMCC,
            FullSeg = RadioStandard_ISDBTSB,
            DTV = ISDBT,
            Standard3Segments = ISDBT,
            Oneseg = RadioStandard_1SEG,
            ISDB_T_1_SEG = RadioStandard_1SEG,
            ISDBTSB = RadioStandard_ISDBTSB,
            ISDBTTSB = RadioStandard_ISDBTSB,
            ISDB_TSB = RadioStandard_ISDBTSB,
            TSB = RadioStandard_ISDBTSB,
            OneSegTransmission = RadioStandard_ISDBTSB,
            Tsb = RadioStandard_ISDBTSB,
            TSBTV = RadioStandard_ISDBTSB,
            Tmm = ISDBTmm,
            ISDBTMM = ISDBTmm,
        }

        /// <summary>A layer's carrier modulation.</summary>
        public enum enumModType {
            DQPSK,
            QPSK,
            QAM16,
            QAM64,
        }

        /// <summary>The channel bandwidth, by its MHz.</summary>
        public enum enumRadioBW {
            BW6MHz = 6,
            BW7MHz = 7,
            BW8MHz = 8,
        }

        /// <summary>The guard interval, by the symbol length's fraction it takes (1/4 .. 1/32).</summary>
        public enum enumGI {
            GI1_4 = 4,
            GI1_8 = 8,
            GI1_16 = 16,
            GI1_32 = 32,
        }

        /// <summary>An ISDB-Tsb super segment's kind, as its type list holds it (0 and 1 are the ISDB-T kinds).</summary>
        public enum enumTSBSuperSegType {
            MIX = 2,
        }
    }
}
