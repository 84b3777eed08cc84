// Stand-in for the host's downlink zone map display: the zone map of a downlink zone.
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class DownlinkZoneMap : OfdmaZoneMap {
        public DownlinkZone DownlinkZone { get; set; }
        protected override OfdmaZone Zone { get { return DownlinkZone; } }
    }
}
