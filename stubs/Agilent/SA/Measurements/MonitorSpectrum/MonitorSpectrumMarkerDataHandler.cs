// Stand-in for the host's monitor spectrum marker data: the marker state of the monitor spectrum's result traces.
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.MonitorSpectrum {
    public class MonitorSpectrumMarkerDataHandler : MarkerDataHandlerBase {
        public MonitorSpectrumMarkerDataHandler(MonitorSpecMeasurement meas) : base(MarkerGroup.Count, meas.DataDictionary) {
        }
    }
}
