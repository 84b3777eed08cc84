// Stand-in for the host's CCDF marker data: the markers' state and type from the marker parameters; each marker refers
// to the next (the last to the first); a delta marker's X value is its distance in dB from its reference marker's.
using System;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.Ccdf {
    public class CcdfMarkerDataHandler : MarkerDataHandlerBase {
        private readonly Func<int, double, double> _valueAt;

        /// <param name="valueAt">The probability in percent of a marker's trace (0-based marker) at x dB.</param>
        public CcdfMarkerDataHandler(int markerCount, IDataDictionary data, Func<int, double, double> valueAt) : base(markerCount, data) {
            _valueAt = valueAt;
            for (int i = 0; i < markerCount; i++) SetMarkerReference(i, (i + 1) % markerCount + 1);
        }

        public bool IsDelta(int index) {
            return GetMarkerType(index) == MarkerDepInfos.MarkerType.Delta && GetMarkerReference(index) - 1 != index;
        }

        public override double GetMarkerAbsXPosition(int index) {
            return MarkerXDataArray[index].Value + (IsDelta(index) ? MarkerXDataArray[GetMarkerReference(index) - 1].Value : 0);
        }

        /// <summary>The probability where the marker stands.</summary>
        public override double GetMarkerAbsYPosition(int index) {
            return _valueAt(index, GetMarkerAbsXPosition(index));
        }
    }
}
