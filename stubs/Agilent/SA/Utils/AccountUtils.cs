// Stand-in for the host's user-account helper: the stand-in runs under a customer account, never the factory one.
namespace Agilent.SA.Utils {
    public static class AccountUtils {
        public static bool IsFactory {
            get { return false; }
        }
    }
}
