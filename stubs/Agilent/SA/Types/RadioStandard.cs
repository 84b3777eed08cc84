// Stand-in for the host's RadioStandard enum: the radio standard a measurement follows (the swept SA follows none).
namespace Agilent.SA.Types {
    public enum RadioStandard {
        None,
        LTE_ReceivingCA,
        TwoDotThreeG_DL,
        TwoDotThreeG_UL,
        AcprIS136Class,
        Cdma2kBCClassN,
        EdgeClass,
        Fast,
        Lte,
        Nadc,
        Nr,
        TDScdma,
        WCDMA_3GPPFDD,
        CDMA2000,
        BluetoothClassic,
        UnknownStandard,
        GeneralDigitalModulation,
    }
}
