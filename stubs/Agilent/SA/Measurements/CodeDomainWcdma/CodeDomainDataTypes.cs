// Stand-in for the host's W-CDMA code domain result array layout: the index of each list in the
// measurement's trace array (the code power at 2 and the code error at 13, as the bar graphs read them).
namespace Agilent.SA.Measurements.CodeDomainWcdma {
    public enum CodeDomainDataTypes {
        TypeTriangleExpand = 0,
        CodePower = 2,
        CodeError = 13,
    }
}
