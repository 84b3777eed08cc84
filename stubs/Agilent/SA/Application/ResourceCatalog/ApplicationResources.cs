// Stand-in for the host's application resource catalog: named by unused using aliases of the
// reverse link rho panels, no member of it is read.
namespace Agilent.SA.Application.ResourceCatalog {
    public static class ApplicationResources {
    }
}
