// Stand-in for the host's uplink zone of the OFDMA zone map.
namespace Agilent.SA.Graph {
    public class UplinkZone : OfdmaZone {
        public WiMaxOfdmaEnums.UplinkZoneType ZoneType { get; set; }
    }
}
