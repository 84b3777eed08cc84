// Stand-in for the host framework's Agilent.SA.Types.GpsaViewType (not part of this product's source).
namespace Agilent.SA.Types {
    public class GpsaViewType {
    }
}
