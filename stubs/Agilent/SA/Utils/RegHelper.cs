// Stand-in for the host's registry helper: there is no instrument registry here, so no key is found.
namespace Agilent.SA.Utils {
    public static class RegHelper {
        public static bool TryGetKeyValue(string key, string name, out int value) {
            value = 0;
            return false;
        }
    }
}
