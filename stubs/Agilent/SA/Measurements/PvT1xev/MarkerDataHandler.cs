// Stand-in for the host's marker data of the 1xEV-DO power vs time measurement: where each of the
// twelve markers stands (its x in seconds from the capture start, its y read from the envelope
// there), its kind, reference and trace, from the measurement's marker settings; a delta marker's
// time and level are read from its reference, which it turns on where it stood.
using System;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.PvT1xev {
    public class MarkerDataHandler {
        private readonly IDataDictionary _data;
        private readonly SAListParameter<float> _trace;

        private readonly MarkerDepInfos.MarkerType[] _types;

        public MarkerDataHandler(IDataDictionary data, SAListParameter<float> trace) {
            _data = data;
            _trace = trace;
            IEnumParameterArray types = data.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
            _types = new MarkerDepInfos.MarkerType[types == null ? 0 : types.Size];
            for (int i = 0; i < _types.Length; i++) {
                int m = i;
                _types[i] = GetMarkerType(i);
                types[i].AfterValueChanged += (s, e) => OnTypeChanged(m);
            }
        }

        private IDoubleParameterArray X { get { return _data.SafeGet<IDoubleParameterArray>("MarkerXValue"); } }

        // A delta marker's reference (from 0), else -1.
        private int DeltaReference(int marker) {
            int r = GetMarkerReference(marker) - 1;
            return GetMarkerType(marker) == MarkerDepInfos.MarkerType.Delta && r >= 0 && r != marker && r < _types.Length ? r : -1;
        }

        // A marker made Delta turns its reference on where it stood and holds its time as its distance from it; made
        // anything else, it stands again at its own time.
        private void OnTypeChanged(int m) {
            MarkerDepInfos.MarkerType was = _types[m], now = GetMarkerType(m);
            _types[m] = now;
            int r = GetMarkerReference(m) - 1;
            if (r < 0 || r == m || r >= _types.Length) return;
            if (now == MarkerDepInfos.MarkerType.Delta && was != now) {
                if (!GetMarkerState(r)) _data.SafeGet<IEnumParameterArray>("MarkerTypeEnum")[r].Value = MarkerDepInfos.MarkerType.Normal;
                X[r].Value = X[m].Value;
                X[m].Value = 0;
            } else if (was == MarkerDepInfos.MarkerType.Delta && was != now)
                X[m].Value += X[r].Value;
        }

        /// <summary>The marker's level as its readout reads it: a delta marker's less its reference's.</summary>
        public double GetMarkerLevel(int marker) {
            int r = DeltaReference(marker);
            return GetMarkerAbsYPosition(marker) - (r < 0 ? 0 : GetMarkerAbsYPosition(r));
        }

        public MarkerDepInfos.MarkerType GetMarkerType(int marker) {
            return (MarkerDepInfos.MarkerType)_data.SafeGet<IEnumParameterArray>("MarkerTypeEnum")[marker].Value;
        }

        public bool GetMarkerState(int marker) {
            return GetMarkerType(marker) != MarkerDepInfos.MarkerType.Off;
        }

        public bool IsAnyMarkerOn {
            get {
                for (int i = 0; i < CdmaDemodMeasurement.MarkerCount; i++)
                    if (GetMarkerState(i)) return true;
                return false;
            }
        }

        /// <summary>The selected marker, from 1.</summary>
        public int GetSelectedMarker() {
            return _data.SafeGet<IIntParameter>("SelectedMarker").Value;
        }

        /// <summary>The marker (from 1) a delta marker is taken from.</summary>
        public int GetMarkerReference(int marker) {
            return _data.SafeGet<IIntParameterArray>("ReferenceTo")[marker].Value;
        }

        /// <summary>The graph trace (from 0) the marker stands on.</summary>
        public int GetMarkerTrace(int marker) {
            return Convert.ToInt32(_data.SafeGet<IEnumParameterArray>("MarkerTraceEnum")[marker].Value);
        }

        /// <summary>Where the marker stands: a delta marker at its reference's time plus its own.</summary>
        public double GetMarkerAbsXPosition(int marker) {
            int r = DeltaReference(marker);
            return X[marker].Value + (r < 0 ? 0 : X[r].Value);
        }

        /// <summary>Puts marker (from 1) on the envelope's highest point.</summary>
        public void MarkerMax(int marker) {
            float[] y = _trace.Value;
            if (marker < 1 || y.Length == 0) return;
            int peak = 0;
            for (int i = 1; i < y.Length; i++)
                if (y[i] > y[peak]) peak = i;
            int r = DeltaReference(marker - 1);
            X[marker - 1].Value = peak * _data.SafeGet<ITimeParameter>("PVT_SampleInterval").Value - (r < 0 ? 0 : X[r].Value);
        }

        /// <summary>The envelope's value at the marker's x.</summary>
        public double GetMarkerAbsYPosition(int marker) {
            float[] y = _trace.Value;
            if (y.Length == 0) return 0;
            double dt = _data.SafeGet<ITimeParameter>("PVT_SampleInterval").Value;
            int i = (int)Math.Round(GetMarkerAbsXPosition(marker) / dt);
            return y[Math.Max(0, Math.Min(y.Length - 1, i))];
        }
    }
}
