// Stand-in for the host's soft-key label catalog as the measurements' namespace names it: the Application catalog's labels.
namespace Agilent.SA.Measurements {
    public class SoftpanelResources : Agilent.SA.Application.ResourceCatalog.SoftpanelResources {
    }
}
