// Stand-in for the host framework's Agilent.SA.AppCommon.Rotary3Toggle (not part of this product's source).
namespace Agilent.SA.AppCommon {
    public class Rotary3Toggle {
    }
}
