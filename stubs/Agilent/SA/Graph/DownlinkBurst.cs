// Stand-in for the host's downlink burst of the OFDMA zone map.
namespace Agilent.SA.Graph {
    public class DownlinkBurst : OfdmaBurst {
        public WiMaxOfdmaEnums.DownlinkBurstType BurstType { get; set; }
    }
}
