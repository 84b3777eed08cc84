// Stand-in for the host's ACP marker data: where each of the twelve markers stands on the first
// result trace (its point), its kind and reference, and the peak searches that move it.
using System;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Acpr {
    public class AcprMarkerDataHandler {
        private readonly AcprMeasurement _meas;

        public AcprMarkerDataHandler(AcprMeasurement meas) {
            _meas = meas;
        }

        private float[] Trace { get { return ((SAListParameterArray<float>)_meas.DataDictionary["ResultTraceArray"])[0].Value ?? new float[0]; } }

        public bool IsAnyMarkerOn {
            get {
                for (int i = 0; i < AcprMeasurement.MARKER_NUM; i++) if (GetMarkerState(i)) return true;
                return false;
            }
        }

        /// <summary>The selected marker (from 1).</summary>
        public int GetSelectedMarker() { return _meas.SelectedMarker.Value; }

        public bool GetMarkerState(int index) { return GetMarkerType(index) != MarkerDepInfos.MarkerType.Off; }

        public MarkerDepInfos.MarkerType GetMarkerType(int index) { return (MarkerDepInfos.MarkerType)_meas.MarkerTypeArray[index].Value; }

        /// <summary>The number (from 1) of the marker a delta marker is taken from: the next marker.</summary>
        public int GetMarkerReference(int index) { return index == AcprMeasurement.MARKER_NUM - 1 ? 1 : index + 2; }

        public double GetMarkerXIndex(int index) { return _meas.MarkerXIndexArray[index].Value; }

        public double GetMarkerAbsYPosition(int index) {
            float[] trace = Trace;
            if (trace.Length == 0) return double.NaN;
            return trace[Math.Max(0, Math.Min(trace.Length - 1, (int)Math.Round(GetMarkerXIndex(index))))];
        }

        public void MarkerMax(int marker) { MoveTo(marker, Find(i => true, true)); }

        public void MarkerMin(int marker) { MoveTo(marker, Find(i => true, false)); }

        /// <summary>To the highest peak below the marker's level.</summary>
        public void MarkerNextLower(int marker) {
            float[] t = Trace;
            double level = GetMarkerAbsYPosition(marker - 1);
            MoveTo(marker, Find(i => IsPeak(t, i) && t[i] < level, true));
        }

        /// <summary>To the highest peak left of the marker.</summary>
        public void MarkerNextLeft(int marker) {
            float[] t = Trace;
            double x = GetMarkerXIndex(marker - 1);
            MoveTo(marker, Find(i => IsPeak(t, i) && i < x, true));
        }

        /// <summary>To the highest peak right of the marker.</summary>
        public void MarkerNextRight(int marker) {
            float[] t = Trace;
            double x = GetMarkerXIndex(marker - 1);
            MoveTo(marker, Find(i => IsPeak(t, i) && i > x, true));
        }

        /// <summary>The marker's reference to the highest point, the marker to the lowest, as a delta.</summary>
        public void MarkerPkToPk(int marker) {
            MoveTo(GetMarkerReference(marker - 1), Find(i => true, true));
            MoveTo(marker, Find(i => true, false));
            _meas.MarkerTypeArray[marker - 1].Value = MarkerDepInfos.MarkerType.Delta;
        }

        private static bool IsPeak(float[] t, int i) {
            return (i == 0 || t[i] > t[i - 1]) && (i == t.Length - 1 || t[i] >= t[i + 1]);
        }

        private int Find(Func<int, bool> accept, bool highest) {
            float[] t = Trace;
            int found = -1;
            for (int i = 0; i < t.Length; i++)
                if (accept(i) && (found < 0 || (highest ? t[i] > t[found] : t[i] < t[found]))) found = i;
            return found;
        }

        /// <summary>Puts marker (from 1) on point index, turned on; nothing when no point was found.</summary>
        private void MoveTo(int marker, int index) {
            if (index < 0) return;
            if (!GetMarkerState(marker - 1)) _meas.MarkerTypeArray[marker - 1].Value = MarkerDepInfos.MarkerType.Normal;
            _meas.MarkerXIndexArray[marker - 1].Value = index;
        }
    }
}
