// Stand-in for the host's common message catalog as code in Agilent.SA.* names it (ResourceCatalog.files.Common.CommonResources): the Application catalog's strings.
namespace Agilent.SA.ResourceCatalog.files.Common {
    public class CommonResources : Agilent.SA.Application.ResourceCatalog.files.Common.CommonResources {
    }
}
