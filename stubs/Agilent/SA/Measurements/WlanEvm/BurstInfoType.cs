// Stand-in for the host WLAN demodulation engine's BurstInfoType enum: the choices its parameter holds.
namespace Agilent.SA.Measurements.WlanEvm {
    public enum BurstInfoType {
        Legacy,
        HTMixed,
        HTGreenfield,
        VHT,
        HE_SU,
        HE_ExtendedRangeSU,
        HE_MU,
        HE_TriggerBased,
        DSSS,
    }
}
