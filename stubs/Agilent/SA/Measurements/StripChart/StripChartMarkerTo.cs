// Stand-in for the host's strip chart Marker To keys' state: whether they may act (kept as set).
namespace Agilent.SA.Measurements.StripChart {
    public class StripChartMarkerTo {
        private readonly StripChartMeasurement _meas;

        public StripChartMarkerTo(StripChartMeasurement meas) {
            _meas = meas;
        }

        public bool Enabled { get; private set; } = true;

        public void UpdateEnable(bool enable) {
            Enabled = enable;
        }
    }
}
