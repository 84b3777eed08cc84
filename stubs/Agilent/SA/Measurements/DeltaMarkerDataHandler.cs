// Stand-in for the host's marker data handler of the power vs time screens (GSM, WLAN, LTE) whose markers go
// through the generic marker data handler: the type is the marker keys' "MarkerTypeEnum", a marker's reference is
// its "ReferenceTo" (from 1), else the next marker; a marker made Delta turns its reference on where it stood, then
// holds its time as the distance from its reference (MarkerXValue, as the readout shows it), and each marker's level
// (MarkerYValue) is its trace's value where it stands, a delta marker's less its reference's.
using System;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Measurements.MarkerDepInfos;

namespace Agilent.SA.Measurements {
    public class DeltaMarkerDataHandler : MarkerDataHandler {
        private readonly IDataDictionary _data;
        private readonly MarkerType[] _types;

        public DeltaMarkerDataHandler(IDataDictionary data, Func<int, double, double> traceValueAt) : base(data, traceValueAt) {
            _data = data;
            _types = new MarkerType[MarkerCount];
            for (int i = 0; i < _types.Length; i++) {
                int m = i;
                _types[i] = GetMarkerType(i);
                MarkerTypeDataArray[i].AfterValueChanged += (s, e) => OnTypeChanged(m);
            }
            MarkerXDataArray.AfterValueChanged += (s, e) => WriteLevels();
        }

        public override MarkerType GetMarkerType(int marker) {
            IEnumParameterArray a = MarkerTypeDataArray;
            return a == null || marker < 0 || marker >= a.Size ? MarkerType.Normal : (MarkerType)Enum.ToObject(typeof(MarkerType), Convert.ToInt32(a[marker].Value));
        }

        /// <summary>The reference marker (from 1) of marker (from 0).</summary>
        public override int GetMarkerReference(int marker) {
            IIntParameterArray a = _data.SafeGet<IIntParameterArray>("ReferenceTo");
            int r = a == null || marker >= a.Size ? 0 : a[marker].Value;
            return r >= 1 && r <= MarkerCount ? r : (marker + 1) % MarkerCount + 1;
        }

        private int DeltaReference(int marker) {
            int r = GetMarkerReference(marker) - 1;
            return GetMarkerType(marker) == MarkerType.Delta && r != marker ? r : -1;
        }

        private void OnTypeChanged(int m) {
            MarkerType was = _types[m], now = GetMarkerType(m);
            _types[m] = now;
            int r = GetMarkerReference(m) - 1;
            IDoubleParameterArray xs = MarkerXDataArray;
            if (r == m) return;
            if (now == MarkerType.Delta && was != MarkerType.Delta) {
                xs[r].Value = xs[m].Value;
                MarkerStateDataArray[r].Value = true;
                xs[m].Value = 0;
            } else if (was == MarkerType.Delta && now != MarkerType.Delta)
                xs[m].Value = xs[m].Value + base.GetMarkerAbsXPosition(r);
            WriteLevels();
        }

        /// <summary>A delta marker stands at its reference's time plus its own.</summary>
        public override double GetMarkerAbsXPosition(int marker) {
            int r = DeltaReference(marker);
            return base.GetMarkerAbsXPosition(marker) + (r < 0 ? 0 : base.GetMarkerAbsXPosition(r));
        }

        /// <summary>A search moves a delta marker to a time, held as its distance from its reference.</summary>
        public override void SetMarkerAbsXPosition(int marker, double x) {
            int r = DeltaReference(marker);
            base.SetMarkerAbsXPosition(marker, x - (r < 0 ? 0 : base.GetMarkerAbsXPosition(r)));
        }

        /// <summary>Writes each marker's level (MarkerYValue): its trace's value where it stands, a delta marker's less its reference's.</summary>
        public void WriteLevels() {
            IDoubleParameterArray y = _data.SafeGet<IDoubleParameterArray>("MarkerYValue");
            for (int i = 0; y != null && i < Math.Min(y.Size, MarkerCount); i++) {
                int r = DeltaReference(i);
                // To a hundredth of a dB, as a readout writes it (the float traces' levels carry noise below that).
                y[i].Value = Math.Round(GetMarkerAbsYPosition(i) - (r < 0 ? 0 : GetMarkerAbsYPosition(r)), 2);
            }
        }
    }
}
