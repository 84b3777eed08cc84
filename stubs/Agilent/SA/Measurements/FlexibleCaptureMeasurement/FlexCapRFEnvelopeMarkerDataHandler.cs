// Stand-in for the host's flexible capture RF envelope marker data handler: the marker data handler over the
// measurement's marker parameters, a marker's Y read from the envelope.
using System;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement {
    public class FlexCapRFEnvelopeMarkerDataHandler : MarkerDataHandler {
        public FlexCapRFEnvelopeMarkerDataHandler(IDataDictionary data, Func<int, double, double> traceValueAt) : base(data, traceValueAt) {
        }
    }
}
