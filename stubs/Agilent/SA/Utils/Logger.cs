// Stand-in for the host's logger: named by the combined WLAN menus' usings, no member is called.
namespace Agilent.SA.Utils {
    public static class Logger {
    }
}
