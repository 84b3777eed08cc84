// Stand-in for the host's downlink zone of the OFDMA zone map.
namespace Agilent.SA.Graph {
    public class DownlinkZone : OfdmaZone {
        public WiMaxOfdmaEnums.DownlinkZoneType ZoneType { get; set; }
    }
}
