// Stand-in for the host's application string catalog: named by a using alias of the SEM screen; no member is called.
namespace Agilent.SA.Application.ResourceCatalog.files.Application {
    public static class ApplicationResources {
    }
}
