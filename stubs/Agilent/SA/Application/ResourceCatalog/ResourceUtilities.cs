// Stand-in for the host's resource helpers: only named in a using alias, no member is called.
namespace Agilent.SA.Application.ResourceCatalog {
    public static class ResourceUtilities {
    }
}
