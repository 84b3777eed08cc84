// Stand-in for the host's marker data of the digital video channel power screens: where each marker stands on
// its trace (spectrum, left or right shoulder graph, mask view), its kind and reference, and peak search.
using System;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Measurements.MarkerDepInfos;

namespace Agilent.SA.Measurements.ChannelPower {
    public class DigitalVideoChpMarkerDataHandler {
        public const int MARKER_NUM = 12;
        private readonly DigitalVideoChpMeasurement _meas;

        public DigitalVideoChpMarkerDataHandler(DigitalVideoChpMeasurement meas) {
            _meas = meas;
        }

        private IParameterArray Array(string name) { return _meas.DataDictionary.SafeGet<IParameterArray>(name); }

        public bool IsAnyMarkerOn {
            get {
                for (int i = 0; i < MARKER_NUM; i++)
                    if ((bool)Array("MarkerState")[i].Value) return true;
                return false;
            }
        }

        public MarkerType GetMarkerType(int marker) {
            return (MarkerType)Convert.ToInt32(Array("MarkerTypeEnum")[marker].Value) == MarkerType.Delta ? MarkerType.DeltaType : MarkerType.NormalType;
        }

        /// <summary>The trace (from 1) the marker (from 0) stands on.</summary>
        public int GetMarkerTrace(int marker) {
            return Convert.ToInt32(Array("MarkerTraceEnum")[marker].Value);
        }

        /// <summary>The number (from 1) of the marker a delta marker is taken from.</summary>
        public int GetMarkerReference(int marker) {
            return (int)Array("ReferenceTo")[marker].Value;
        }

        /// <summary>The frequency the marker stands at: a delta marker's X value is its distance from its reference's.</summary>
        public double GetMarkerAbsXPosition(int marker) {
            return GetMarkerXData(marker) + (IsDelta(marker) ? GetMarkerXData(Reference(marker)) : 0);
        }

        /// <summary>The marker's X value as its readout shows it (a delta marker's distance from its reference).</summary>
        public double GetMarkerXData(int marker) {
            return (double)Array("MarkerXValue")[marker].Value;
        }

        private int Reference(int marker) { return Math.Max(0, Math.Min(MARKER_NUM - 1, GetMarkerReference(marker) - 1)); }

        private bool IsDelta(int marker) { return GetMarkerType(marker) == MarkerType.DeltaType && Reference(marker) != marker; }

        // Puts the marker at frequency f: a delta marker's X value is taken from its reference's.
        private void MoveTo(int marker, double f) {
            Array("MarkerXValue")[marker].Value = f - (IsDelta(marker) ? GetMarkerXData(Reference(marker)) : 0);
        }

        /// <summary>The level of the marker's trace under the marker.</summary>
        public double GetMarkerAbsYValue(int marker) {
            double start, step;
            float[] trace = _meas.MarkerTrace(GetMarkerTrace(marker), out start, out step);
            if (trace.Length == 0) return double.NaN;
            int i = step > 0 ? (int)Math.Round((GetMarkerAbsXPosition(marker) - start) / step) : 0;
            return trace[Math.Max(0, Math.Min(trace.Length - 1, i))];
        }

        /// <summary>The marker's reading: its level, or for a delta marker its level less its reference's.</summary>
        public double GetMarkerYList(int marker) {
            double y = GetMarkerAbsYValue(marker);
            if (IsDelta(marker))
                y -= GetMarkerAbsYValue(Reference(marker));
            ((IAmplitudeParameterArray)Array("MarkerYValue"))[marker].Value = y;
            return y;
        }

        /// <summary>Puts a marker just turned on at the middle of its trace.</summary>
        public void InitializeXArrayFromMarkerTrace(int marker) {
            double start, step;
            float[] trace = _meas.MarkerTrace(GetMarkerTrace(marker), out start, out step);
            MoveTo(marker, start + step * (trace.Length / 2));
        }

        /// <summary>Moves marker number (from 1) to the highest point of its trace.</summary>
        public void PeakSearchMax(int markerNumber) {
            int marker = markerNumber - 1;
            double start, step;
            float[] trace = _meas.MarkerTrace(GetMarkerTrace(marker), out start, out step);
            if (trace.Length == 0) return;
            int peak = 0;
            for (int i = 1; i < trace.Length; i++) if (trace[i] > trace[peak]) peak = i;
            Array("MarkerState")[marker].Value = true;
            MoveTo(marker, start + step * peak);
        }
    }
}
