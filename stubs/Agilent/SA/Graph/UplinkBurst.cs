// Stand-in for the host's uplink burst of the OFDMA zone map.
namespace Agilent.SA.Graph {
    public class UplinkBurst : OfdmaBurst {
        public WiMaxOfdmaEnums.UplinkBurstType BurstType { get; set; }
    }
}
