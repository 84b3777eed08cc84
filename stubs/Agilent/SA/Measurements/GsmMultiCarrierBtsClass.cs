// Stand-in for the host's GsmMultiCarrierBtsClass: the GSM multi-carrier base station classes.
namespace Agilent.SA.Measurements {
    public enum GsmMultiCarrierBtsClass {
        AutoDetect,
        WideArea,
        MediumRange,
        LocalArea,
        Attended,
        Unattended,
    }
}
