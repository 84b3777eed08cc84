// Stand-in for the host's IRemoteConnectionInfoManager: the list of remote analyzers ("address:port") and the one in use. An empty address means the highlighted entry.
namespace Agilent.SA.InstInterfaces {
    public interface IRemoteConnectionInfoManager {
        void SelectRemote(string address);
        void DeleteRemote(string address);
        void DeleteAllRemote();
        bool VerifyRemote(string address, int port);
        void ReleaseRemote();
        void InsertRemoteIp(string entry, bool highlight);
        int HighlightedIndex { get; set; }
        int Count { get; }
        IRemoteConnectionInfo this[int index] { get; }
        event System.Action RemoteChangesEventHandler;
    }
}
