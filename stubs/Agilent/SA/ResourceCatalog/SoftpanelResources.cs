// Stand-in for the host's soft-key label catalog as code in Agilent.SA.* names it (ResourceCatalog.SoftpanelResources): the Application catalog's labels.
namespace Agilent.SA.ResourceCatalog {
    public class SoftpanelResources : Agilent.SA.Application.ResourceCatalog.SoftpanelResources {
    }
}
