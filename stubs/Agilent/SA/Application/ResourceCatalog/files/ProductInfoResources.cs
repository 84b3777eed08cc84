// Stand-in for the host's product information catalog: MeasPresentation only names it in a using alias.
namespace Agilent.SA.Application.ResourceCatalog.files {
    public static class ProductInfoResources {
    }
}
