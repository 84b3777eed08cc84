// Stand-in for the host framework's Agilent.SA.InstInterfaces.EscSelectSourcesView (not part of this product's source).
namespace Agilent.SA.InstInterfaces {
    public class EscSelectSourcesView {
    }
}
