// Stand-in for the host framework's Agilent.SA.InstInterfaces.MarkerToGroup (not part of this product's source).
namespace Agilent.SA.InstInterfaces {
    public class MarkerToGroup {
    }
}
