// Stand-in for the host's cdma2000 code domain processing helpers: the symbol rate of a code level
// and the channel type of a Walsh code on the forward and reverse links.
using Agilent.SA.MAC.Cdma2kDemodCommon;

namespace Agilent.SA.MAC.CalcResultsCdpCdma2k {
    public static class ProcCommon {
        /// <summary>The symbol rate (symbols per second) of a channel of Walsh length 2^codeLevel.</summary>
        public static int GetSymbolRate(int codeLevel) {
            return codeLevel >= 0 && codeLevel < 31 ? Agilent.SA.Measurements.CodeDomainCdma2k.CalculateUtil.ChipRate >> codeLevel : 0;
        }

        /// <summary>
        /// The forward link channel of a Walsh code of length 2^codeLevel: W64 0 pilot, W128 16
        /// transmit diversity pilot, W64 32 sync, W64 1 paging, W128 80, 48 and 112 quick paging.
        /// </summary>
        public static Cdma2kChannelType DoDetectChannelTypeDownlink(int codeLevel, int codeIndex) {
            int length = 1 << codeLevel;
            // A code of a shorter Walsh length stands for the codes of length 64 it covers.
            int w64 = length <= 64 ? codeIndex * (64 / length) : -1;
            if (w64 == 0) return Cdma2kChannelType.CDMA2K_PILOT_CHAN;
            if (length == 64 && codeIndex == 1) return Cdma2kChannelType.CDMA2K_PAGE_CHAN;
            if (length == 64 && codeIndex == 32) return Cdma2kChannelType.CDMA2K_SYNC_CHAN;
            if (length == 128 && codeIndex == 16) return Cdma2kChannelType.CDMA2K_TD_PILOT_CHAN;
            if (length == 128 && codeIndex == 80) return Cdma2kChannelType.CDMA2K_QPCH_1;
            if (length == 128 && codeIndex == 48) return Cdma2kChannelType.CDMA2K_QPCH_2;
            if (length == 128 && codeIndex == 112) return Cdma2kChannelType.CDMA2K_QPCH_3;
            return Cdma2kChannelType.CDMA2K_FWD_UNKNOWN;
        }

        /// <summary>
        /// The reverse link channel of a Walsh code and branch ("I_PART", "Q_PART" or "IQ_PART"):
        /// W32 0 pilot on Q, W8 2 access on I or Q, W16 8 dedicated control on I or Q, W4 1
        /// supplemental on I, W8 6 (W4 3) supplemental on Q.
        /// </summary>
        public static Cdma2kChannelType DoDetectChannelTypeUplink(int codeLevel, int codeIndex, string iqBranch) {
            int length = 1 << codeLevel;
            bool q = iqBranch == "Q_PART", i = iqBranch == "I_PART";
            if (length == 32 && codeIndex == 0) return q ? Cdma2kChannelType.CDMA2K_PILOT_CHAN_Q : Cdma2kChannelType.CDMA2K_UNKNOWN;
            if (length == 8 && codeIndex == 2) return i ? Cdma2kChannelType.CDMA2K_RACH_CHAN_I : Cdma2kChannelType.CDMA2K_RACH_CHAN;
            if (length == 16 && codeIndex == 8) return q ? Cdma2kChannelType.CDMA2K_USCH_CHAN_Q : Cdma2kChannelType.CDMA2K_USCH_CHAN;
            if (length == 4 && codeIndex == 1 && i) return Cdma2kChannelType.CDMA2K_SUP1_CHAN_I;
            if (length == 4 && codeIndex == 3 && q) return Cdma2kChannelType.CDMA2K_SUP2_CHAN_Q;
            return Cdma2kChannelType.CDMA2K_UNKNOWN;
        }
    }
}
