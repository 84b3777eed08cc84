// Stand-in for the host's marker data of the channel power family: where each marker of the
// swept marker group stands on the result trace, its kind and reference, and peak search.
using System;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.ChannelPower {
    public class ChpMarkerDataHandler {
        private readonly ChpMeasurementBase _meas;

        public ChpMarkerDataHandler(ChpMeasurementBase meas) {
            _meas = meas;
        }

        private MarkerGroup Markers { get { return (MarkerGroup)_meas.ParamGroups["MarkerGroup"]; } }

        private float[] Trace { get { return ((SAListParameterArray<float>)_meas.DataDictionary["ResultTraceArray"])[0].Value; } }

        public bool IsAnyMarkerOn {
            get {
                for (int i = 0; i < MarkerGroup.Count; i++)
                    if ((MarkerMode)Markers.MarkerModes[i].Value != MarkerMode.Off) return true;
                return false;
            }
        }

        /// <summary>The kind of marker markerIndex (from 0).</summary>
        public MarkerDepInfos.MarkerType GetMarkerType(int markerIndex) {
            switch ((MarkerMode)Markers.MarkerModes[markerIndex].Value) {
                case MarkerMode.Off: return MarkerDepInfos.MarkerType.Off;
                case MarkerMode.Delta: return MarkerDepInfos.MarkerType.Delta;
                default: return MarkerDepInfos.MarkerType.Normal;
            }
        }

        /// <summary>The index (from 0) of the marker a delta marker is taken from.</summary>
        public int GetMarkerReference(int markerIndex) {
            return Markers.RefMarker[markerIndex].Value - 1;
        }

        /// <summary>The trace point the marker stands on.</summary>
        public double GetMarkerXIndex(int markerIndex) {
            TraceHolder h = _meas.ResultTraceHolder;
            if (h.NumberOfPoints < 2 || h.Span <= 0) return 0;
            double x = Markers.AbsoluteX(markerIndex + 1);
            return Math.Max(0, Math.Min(h.NumberOfPoints - 1, (x - h.StartFrequency) / h.Span * (h.NumberOfPoints - 1)));
        }

        /// <summary>The level of the result trace where the marker stands.</summary>
        public double GetMarkerAbsYPosition(int markerIndex) {
            float[] trace = Trace;
            if (trace.Length == 0) return double.NaN;
            return trace[(int)Math.Round(GetMarkerXIndex(markerIndex))];
        }

        /// <summary>Moves the selected marker (turned on) to the peak of the result trace; false when there is no trace.</summary>
        public bool PeakSearch() {
            float[] trace = Trace;
            if (trace.Length == 0) return false;
            int peak = 0;
            for (int i = 1; i < trace.Length; i++) if (trace[i] > trace[peak]) peak = i;
            TraceHolder h = _meas.ResultTraceHolder;
            double x = trace.Length == 1 ? h.StartFrequency : h.StartFrequency + h.Span * peak / (trace.Length - 1);
            int marker = Markers.SelectMarker.Value;
            Markers.AffirmOn(marker);
            Markers.SetAbsoluteX(marker, x);
            return true;
        }
    }
}
