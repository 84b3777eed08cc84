// Stand-in for the host framework's Agilent.SA.Types.Detector (not part of this product's source).
namespace Agilent.SA.Types {
    public class Detector {
    }
}
