// Stand-in for the host's application data library: only named in a using alias, no member is called.
namespace Agilent.SA.ApplicationDataLib {
    public static class ApplicationDataLib {
    }
}
