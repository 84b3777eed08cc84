// Stand-in for the host's IRemoteConnectionInfo: one remote analyzer of the list as the remote configuration view shows it.
namespace Agilent.SA.InstInterfaces {
    public interface IRemoteConnectionInfo {
        int ChannelIndex { get; }
        bool Selected { get; }
        bool Verified { get; }
        string IP { get; }
        int ScpiSocketPort { get; }
        string IDN { get; }
    }
}
