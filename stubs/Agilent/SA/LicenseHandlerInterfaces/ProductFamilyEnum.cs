// Stand-in for the host's product family: the stand-in instrument is a plain signal analyzer.
namespace Agilent.SA.LicenseHandlerInterfaces {
    public enum ProductFamilyEnum {
        SA,
        MW,
        UXA,
        EXA11,
        nrExX,
        X9060A,
    }
}
