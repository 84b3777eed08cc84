// Stand-in for the host framework's Agilent.SA.Types.MarkerMode (not part of this product's source).
namespace Agilent.SA.Types {
    public class MarkerMode {
    }
}
