// Stand-in for the host's enum display-name catalog as code in Agilent.SA.* names it (ResourceCatalog.EnumDisplayNames): the Application catalog's names.
namespace Agilent.SA.ResourceCatalog {
    public class EnumDisplayNames : Agilent.SA.Application.ResourceCatalog.EnumDisplayNames {
    }
}
