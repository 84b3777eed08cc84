// Stand-in for the host's disturbance analyzer Marker To keys' state: whether they may act (kept as set).
namespace Agilent.SA.Measurements.DisturbanceAnalyzer {
    public class DanMarkerTo {
        public bool Enabled { get; private set; } = true;

        public void UpdateEnable(bool enable) {
            Enabled = enable;
        }
    }
}
