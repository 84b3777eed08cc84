// Stand-in for the host's common message catalog as code in Agilent.SA.Measurements names it (Common.CommonResources): the Application catalog's strings.
namespace Agilent.SA.Measurements.Common {
    public class CommonResources : Agilent.SA.Application.ResourceCatalog.files.Common.CommonResources {
    }
}
