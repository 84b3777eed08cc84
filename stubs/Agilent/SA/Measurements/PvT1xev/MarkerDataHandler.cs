// Stand-in for the host's marker data of the 1xEV-DO power vs time measurement: where each of the
// twelve markers stands (its x in seconds from the capture start, its y read from the envelope
// there), its kind, reference and trace, from the measurement's marker settings.
using System;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.PvT1xev {
    public class MarkerDataHandler {
        private readonly IDataDictionary _data;
        private readonly SAListParameter<float> _trace;

        public MarkerDataHandler(IDataDictionary data, SAListParameter<float> trace) {
            _data = data;
            _trace = trace;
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

        public double GetMarkerAbsXPosition(int marker) {
            return _data.SafeGet<IDoubleParameterArray>("MarkerXValue")[marker].Value;
        }

        /// <summary>Puts marker (from 1) on the envelope's highest point.</summary>
        public void MarkerMax(int marker) {
            float[] y = _trace.Value;
            if (marker < 1 || y.Length == 0) return;
            int peak = 0;
            for (int i = 1; i < y.Length; i++)
                if (y[i] > y[peak]) peak = i;
            _data.SafeGet<IDoubleParameterArray>("MarkerXValue")[marker - 1].Value = peak * _data.SafeGet<ITimeParameter>("PVT_SampleInterval").Value;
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
