// Stand-in for the host's application error text catalog: MeasPresentation only names it in a using alias.
namespace Agilent.SA.Application.ResourceCatalog {
    public static class AppErrorResources {
    }
}
