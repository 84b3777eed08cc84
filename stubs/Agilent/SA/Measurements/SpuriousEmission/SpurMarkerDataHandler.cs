// Stand-in for the host's marker data handler of the spurious emission screens: the in-band spurious markers and
// searches on the selected range's traces, with the marker panel's Delta read as the screen's delta (Reference) marker,
// whose X value is its distance from its reference marker's.
using System;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.SpuriousEmission {
    public class SpurMarkerDataHandler : WlanIbspMeasurement.IbspMarkerDataHandler {
        private readonly IDataDictionary _data;
        private readonly Func<int, double, double> _valueAt;

        public SpurMarkerDataHandler(IDataDictionary data, Func<int, double, double> valueAt, Func<int, Tuple<double, double>> range)
            : base(data, valueAt, range) {
            _data = data;
            _valueAt = valueAt;
            // A marker's level reads in dBm (the screen writes a delta's difference in dB itself).
            IDoubleParameterArray ys = data.SafeGet<IDoubleParameterArray>("MarkerYValue");
            for (int i = 0; ys != null && i < ys.Size; i++) ys[i].FormatString = "{0:F2} dBm";
        }

        private IDoubleParameterArray X { get { return _data.SafeGet<IDoubleParameterArray>("MarkerXValue"); } }

        /// <summary>The marker's type as the screen draws it: a Delta marker is its Reference marker.</summary>
        public new MarkerDepInfos.MarkerType GetMarkerType(int marker) {
            MarkerDepInfos.MarkerType type = base.GetMarkerType(marker);
            return type == MarkerDepInfos.MarkerType.Delta ? MarkerDepInfos.MarkerType.Reference : type;
        }

        public bool IsDelta(int marker) {
            return GetMarkerType(marker) == MarkerDepInfos.MarkerType.Reference && GetMarkerReference(marker) != marker;
        }

        /// <summary>Where the marker stands: a delta marker's X value is its distance from its reference's.</summary>
        public new double GetMarkerAbsXPosition(int marker) {
            return X[marker].Value + (IsDelta(marker) ? X[GetMarkerReference(marker)].Value : 0);
        }

        public new double GetMarkerAbsYPosition(int marker) {
            return _valueAt(GetMarkerTrace(marker), GetMarkerAbsXPosition(marker));
        }

        public override void SetMarkerAbsXPosition(int marker, double x) {
            base.SetMarkerAbsXPosition(marker, x - (IsDelta(marker) ? X[GetMarkerReference(marker)].Value : 0));
        }

        // A search (on the marker from 1) runs on where the marker stands; a delta marker's result is kept as its distance.
        private void Search(int marker, Action<int> search) {
            int i = marker - 1;
            double offset = i >= 0 && i < X.Size && IsDelta(i) ? X[GetMarkerReference(i)].Value : 0;
            if (offset != 0) X[i].Value += offset;
            search(marker);
            if (offset != 0) X[i].Value -= offset;
        }

        public new void MarkerMax(int marker) { Search(marker, base.MarkerMax); }
        public new void MarkerMin(int marker) { Search(marker, base.MarkerMin); }
        public new void MarkerNextLower(int marker) { Search(marker, base.MarkerNextLower); }
        public new void MarkerNextLeft(int marker) { Search(marker, base.MarkerNextLeft); }
        public new void MarkerNextRight(int marker) { Search(marker, base.MarkerNextRight); }
        public new void MarkerPkToPk(int marker) { Search(marker, base.MarkerPkToPk); }
    }
}
