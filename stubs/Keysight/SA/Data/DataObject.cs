// Stand-in for the host's DataObject: the lock that guards reads and writes of measurement data.
// Code locks on SyncRoot or on what SyncRoot() returns: both are the same object. It is also the base of the
// parameters, so a value can be taken as a DataObject to hear of its changes.
namespace Keysight.SA.Data {
    public abstract class DataObject {
        /// <summary>Raised after the value changed.</summary>
        public abstract event System.EventHandler AfterValueChanged;

        public static readonly System.Func<object> SyncRoot = CreateSyncRoot();

        private static System.Func<object> CreateSyncRoot() {
            System.Func<object> root = null;
            root = () => root;
            return root;
        }
    }
}
