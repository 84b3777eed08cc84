// Stand-in for the host framework's Agilent.SA.Application.ResourceCatalog.BandGroup (not part of this product's source).
namespace Agilent.SA.Application.ResourceCatalog {
    public class BandGroup {
    }
}
