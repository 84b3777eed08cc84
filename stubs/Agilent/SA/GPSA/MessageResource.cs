// Stand-in for the host's message box text catalog as the GPSA code names it: the same strings as
// Agilent.SA.Application.ResourceCatalog.files.MessageResource.
namespace Agilent.SA.GPSA {
    public class MessageResource : Agilent.SA.Application.ResourceCatalog.files.MessageResource {
        protected MessageResource() { }
    }
}
