// Stand-in for the host framework's MeasCoreCommon.Agilent (not part of this product's source).
namespace MeasCoreCommon {
    public class Agilent {
    }
}
