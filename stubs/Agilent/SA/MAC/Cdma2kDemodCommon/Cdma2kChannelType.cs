// Stand-in for the host's cdma2000 channel types, as the code domain processing detects them from a
// Walsh code (forward link: pilot, transmit diversity pilot, sync, paging, quick paging; reverse
// link: pilot, access, dedicated control, fundamental and supplemental channels).
namespace Agilent.SA.MAC.Cdma2kDemodCommon {
    public enum Cdma2kChannelType {
        CDMA2K_UNKNOWN,
        CDMA2K_FWD_UNKNOWN,
        CDMA2K_PILOT_CHAN,
        CDMA2K_TD_PILOT_CHAN,
        CDMA2K_SYNC_CHAN,
        CDMA2K_PAGE_CHAN,
        CDMA2K_QPCH_1,
        CDMA2K_QPCH_2,
        CDMA2K_QPCH_3,
        CDMA2K_PILOT_CHAN_Q,
        CDMA2K_RACH_CHAN,
        CDMA2K_RACH_CHAN_I,
        CDMA2K_USCH_CHAN,
        CDMA2K_USCH_CHAN_Q,
        CDMA2K_SUP1_CHAN_I,
        CDMA2K_SUP2_CHAN_Q,
    }
}
