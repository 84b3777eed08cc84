// Stand-in for the host's list sequencer (sequence analyzer) setting ListSequencerRadioStandard: the choices its parameter holds.
namespace Agilent.SA.Types {
    public enum ListSequencerRadioStandard {
        BT_LE,
        Ble_GFSK,
        Bluetooth,
        Cdma1xEvDo,
        Cdma1xEvdo,
        Cdma2k,
        CdmaIs95,
        Dect,
        Edge,
        Evdo,
        Evdv,
        FM,
        Gsm,
        Ieee8021_11b,
        Ieee8021_11p,
        Lte,
        LteTdd,
        None,
        Oqpsk_DSSS_HRP,
        PM,
        TdScdma,
        Tetra,
        Wcdma,
        Wlan,
    }
}
