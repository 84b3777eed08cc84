// Stand-in for the host's flexible capture RF envelope marker data handler: the marker data handler over the
// measurement's marker parameters, a marker's type the marker keys' "MarkerTypeEnum", its Y read from the envelope.
using System;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement {
    public class FlexCapRFEnvelopeMarkerDataHandler : MarkerDataHandler {
        public FlexCapRFEnvelopeMarkerDataHandler(IDataDictionary data, Func<int, double, double> traceValueAt) : base(data, traceValueAt) {
        }

        public override MarkerDepInfos.MarkerType GetMarkerType(int marker) {
            return (MarkerDepInfos.MarkerType)MarkerTypeDataArray[marker].Value;
        }
    }
}
