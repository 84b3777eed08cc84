// Stand-in for the host's GsmBtsClass: the GSM base station classes.
namespace Agilent.SA.Measurements {
    public enum GsmBtsClass {
        Class2,
        Class3,
        Class4,
        ClassI_GSM850_GSM900____ClassIV_GSM1800_GSM1900,
        BTSEnhanced,
        DualStandard,
        Evo2,
        Iec62209,
        LA,
        Large,
        MC,
        Micro,
        MicroCoordinated,
        NonGsm,
        Pico,
        TypeOne,
    }
}
