// Stand-in for the host's DataObject: the lock that guards reads and writes of measurement data.
namespace Keysight.SA.Data {
    public static class DataObject {
        public static readonly object SyncRoot = new object();
    }
}
