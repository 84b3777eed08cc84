// Stand-in for the host's marker data handler of a measurement: reads the markers' state, type, trace, reference and position from the measurement's marker parameters.
using System;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Measurements.MarkerDepInfos;

namespace Agilent.SA.Measurements {
    public class MarkerDataHandler : MarkerDataHandlerBase {
        private readonly IDataDictionary _data;
        private readonly Func<int, double, double> _traceValueAt;

        /// <param name="traceValueAt">The value of a trace (0-based) at an x, for a marker's Y.</param>
        public MarkerDataHandler(IDataDictionary data, Func<int, double, double> traceValueAt) : base(MarkerGroup.Count, data) {
            _data = data;
            _traceValueAt = traceValueAt;
        }

        private IParameterArray Array(string name) { return _data.SafeGet<IParameterArray>(name); }

        private object Element(string name, int marker) {
            IParameterArray a = Array(name);
            return a == null || marker < 0 || marker >= a.Size ? null : a[marker].Value;
        }

        public int MarkerCount { get { IParameterArray a = Array("MarkerState"); return a == null ? 0 : a.Size; } }

        /// <summary>The selected marker, 1-based.</summary>
        public int GetSelectedMarker() {
            IIntParameter p = _data.SafeGet<IIntParameter>("SelectedMarker");
            return p == null ? 1 : p.Value;
        }

        public bool GetMarkerState(int marker) { return Element("MarkerState", marker) as bool? ?? false; }

        public MarkerType GetMarkerType(int marker) {
            object v = Element("MarkerType", marker);
            return v == null ? MarkerType.Normal : (MarkerType)Enum.ToObject(typeof(MarkerType), Convert.ToInt32(v));
        }

        /// <summary>The trace (0-based) the marker is on.</summary>
        public int GetMarkerTrace(int marker) {
            object v = Element("MarkerTraceEnum", marker);
            return v == null ? 0 : Convert.ToInt32(v);
        }

        /// <summary>The reference marker (0-based) of a delta marker.</summary>
        public int GetMarkerReference(int marker) {
            object v = Element("MarkerReference", marker);
            return v == null ? (marker + 1) % Math.Max(1, MarkerCount) : Convert.ToInt32(v) - 1;
        }

        public double GetMarkerAbsXPosition(int marker) {
            object v = Element("MarkerXValue", marker);
            return v == null ? 0 : Convert.ToDouble(v);
        }

        public double GetMarkerAbsYPosition(int marker) {
            return _traceValueAt == null ? 0 : _traceValueAt(GetMarkerTrace(marker), GetMarkerAbsXPosition(marker));
        }

        public bool IsAnyMarkerOn {
            get {
                for (int i = 0; i < MarkerCount; i++)
                    if (GetMarkerState(i)) return true;
                return false;
            }
        }

        /// <summary>Peak search: the marker (1-based) moves to the highest point of its trace.</summary>
        public void MarkerMax(int marker) {
            int i = marker - 1;
            IDoubleParameterArray x = _data.SafeGet<IDoubleParameterArray>("MarkerXValue");
            if (x == null || _traceValueAt == null || i < 0 || i >= x.Size) return;
            Func<int, double, double> f = _traceValueAt;
            double start = XStart, stop = XStop, best = start, bestY = double.MinValue;
            for (int k = 0; k <= 1000; k++) {
                double xx = start + (stop - start) * k / 1000.0;
                double y = f(GetMarkerTrace(i), xx);
                if (y > bestY) { bestY = y; best = xx; }
            }
            x[i].Value = best;
        }

        /// <summary>The x range a peak search covers.</summary>
        public double XStart { get; set; }
        public double XStop { get; set; }
    }
}
