// Stand-in for the host framework's Agilent.SA.AppCommon.ActiveFunctionStyle.BinaryToggle (not part of this product's source).
namespace Agilent.SA.AppCommon.ActiveFunctionStyle {
    public class BinaryToggle {
    }
}
