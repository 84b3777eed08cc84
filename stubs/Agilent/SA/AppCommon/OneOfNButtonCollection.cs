// Stand-in for the host framework's Agilent.SA.AppCommon.OneOfNButtonCollection (not part of this product's source).
namespace Agilent.SA.AppCommon {
    public class OneOfNButtonCollection {
    }
}
