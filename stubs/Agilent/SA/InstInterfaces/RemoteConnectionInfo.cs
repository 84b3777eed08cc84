// Stand-in for the host's remote analyzer entry: the values the in-memory list holds for it (no *IDN? answer, nothing is contacted).
namespace Agilent.SA.InstInterfaces {
    public class RemoteConnectionInfo : IRemoteConnectionInfo {
        public RemoteConnectionInfo(int channelIndex, string ip, int port, bool selected, bool verified) {
            ChannelIndex = channelIndex;
            IP = ip;
            ScpiSocketPort = port;
            Selected = selected;
            Verified = verified;
            IDN = "";
        }

        public int ChannelIndex { get; private set; }
        public bool Selected { get; private set; }
        public bool Verified { get; private set; }
        public string IP { get; private set; }
        public int ScpiSocketPort { get; private set; }
        public string IDN { get; private set; }
    }
}
