// Stand-in for the host's message box text catalog as the measurements' code names it: the same
// strings as Agilent.SA.Application.ResourceCatalog.files.MessageResource.
namespace Agilent.SA.Measurements {
    public class MessageResource : Agilent.SA.Application.ResourceCatalog.files.MessageResource {
        protected MessageResource() { }
    }
}
