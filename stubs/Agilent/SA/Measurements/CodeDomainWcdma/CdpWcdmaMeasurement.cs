// Stand-in for the host's W-CDMA code measurement: the front end settings and markers of the demodulation
// measurements, and the flag that tells the view new results have come in.
namespace Agilent.SA.Measurements.CodeDomainWcdma {
    public class CdpWcdmaMeasurement : CdmaDemodMeasurement {
        private volatile bool _updated;

        public CdpWcdmaMeasurement() : base("CdpWcdma") {
            RememberPresets();
            _updated = true;
        }

        /// <summary>True once after new results have come in; the view's redraw consumes it.</summary>
        public bool GetStatusForUpdate() {
            if (!_updated)
                return false;
            _updated = false;
            return true;
        }
    }
}
