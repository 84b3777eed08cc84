// Stand-in for the host's application resource catalog of the vector analysis applications: named
// by a using alias of the CCDF measurement bar, no member of it is read.
namespace Agilent.SA.Vsa.ResourceCatalog {
    public static class ApplicationResources {
    }
}
