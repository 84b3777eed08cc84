// Stand-in for the host's MsrRadioFormat: the radio format of an MSR carrier.
namespace Agilent.SA.Measurements.Msr {
    public enum MsrRadioFormat {
        None,
        Gsm,
        Wcdma,
        LteFdd,
        LteTdd,
        Cdma2k,
        Evdo,
        Tdscdma,
        GSM,
        WCDMA,
        LteFDD,
        LteTDD,
        CDMA2000,
        EVDO,
        TDSCDMA,
        EvmLteFdd,
        EvmWcdma,
        EvmGsm,
        EvmCdma,
        EvmEvdo,
        EvmLteTdd,
        EvmTdscdma,
    }
}
