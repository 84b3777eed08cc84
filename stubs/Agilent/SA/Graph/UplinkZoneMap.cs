// Stand-in for the host's uplink zone map display: the zone map of an uplink zone.
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class UplinkZoneMap : OfdmaZoneMap {
        public UplinkZone UplinkZone { get; set; }
        protected override OfdmaZone Zone { get { return UplinkZone; } }
    }
}
