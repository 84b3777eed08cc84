// Stand-in for the host's icon resource catalog: named by a using alias of the SEM screen; no member is called.
namespace Agilent.SA.Application.ResourceCatalog {
    public static class IconResources {
    }
}
