// Stand-in for the host's link to the instrument I/O connection expert (an outside program): it is not
// installed here, so starting it fails.
namespace Agilent.SA.Utils {
    public static class ConnectionExpertUtil {
        public static void RunConnectionExpert() {
            throw new System.InvalidOperationException("The connection expert is not installed.");
        }
    }
}
