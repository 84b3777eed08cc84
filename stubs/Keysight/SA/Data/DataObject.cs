// Stand-in for the host's DataObject: the lock that guards reads and writes of measurement data.
// Code locks on SyncRoot or on what SyncRoot() returns: both are the same object.
namespace Keysight.SA.Data {
    public static class DataObject {
        public static readonly System.Func<object> SyncRoot = CreateSyncRoot();

        private static System.Func<object> CreateSyncRoot() {
            System.Func<object> root = null;
            root = () => root;
            return root;
        }
    }
}
