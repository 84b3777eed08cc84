// Stand-in for the host's marker data of the channel power family (channel power, OBW): the markers the screen's
// marker panel sets (MarkerTypeEnum: Normal, Delta, Off; SelectedMarker; ReferenceTo) and the marker UI handler reads
// (MarkerState; MarkerXValue, the frequency, or a delta marker's distance from its reference; MarkerXPosition, the
// trace point; MarkerYValue, the level there, or a delta marker's difference), kept in step with each other and with
// the result trace, the kind of each marker in the screen's graph terms, and peak search.
using System;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.MarkerDepInfos;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.ChannelPower {
    public class ChpMarkerDataHandler {
        private const int Count = 12;
        private readonly ChpMeasurementBase _meas;
        private readonly MarkerType _normalKind, _deltaKind;
        private bool _syncing;

        /// <summary>The handler of the measurement's markers; its graph calls a normal marker normalKind and a delta marker deltaKind.</summary>
        public ChpMarkerDataHandler(ChpMeasurementBase meas, MarkerType normalKind, MarkerType deltaKind) {
            _meas = meas;
            _normalKind = normalKind;
            _deltaKind = deltaKind;
            for (int i = 0; i < Count; i++) {
                int index = i;
                Types[i].AfterValueChanged += (s, e) => Sync(() => OnTypeChanged(index));
                States[i].AfterValueChanged += (s, e) => Sync(() => OnStateChanged(index));
                XValues[i].AfterValueChanged += (s, e) => Sync(() => Place(index, AbsoluteX(index), false));
                XPositions[i].AfterValueChanged += (s, e) => Sync(() => Place(index, FrequencyAt(XPositions[index].Value)));
            }
        }

        private IDataDictionary Data { get { return _meas.DataDictionary; } }
        private IEnumParameterArray Types { get { return (IEnumParameterArray)Data["MarkerTypeEnum"]; } }
        private IBooleanParameterArray States { get { return (IBooleanParameterArray)Data["MarkerState"]; } }
        private IDoubleParameterArray XValues { get { return (IDoubleParameterArray)Data["MarkerXValue"]; } }
        private IDoubleParameterArray XPositions { get { return (IDoubleParameterArray)Data["MarkerXPosition"]; } }
        private IDoubleParameterArray YValues { get { return (IDoubleParameterArray)Data["MarkerYValue"]; } }
        private IIntParameterArray References { get { return (IIntParameterArray)Data["ReferenceTo"]; } }
        private float[] Trace { get { return ((SAListParameterArray<float>)Data["ResultTraceArray"])[0].Value ?? new float[0]; } }

        private MarkerType Type(int index) { return (MarkerType)Types[index].Value; }

        private void Sync(Action action) {
            if (_syncing) return;
            _syncing = true;
            try { action(); } finally { _syncing = false; }
        }

        public bool IsAnyMarkerOn {
            get {
                for (int i = 0; i < Count; i++)
                    if (States[i].Value) return true;
                return false;
            }
        }

        /// <summary>The kind of marker markerIndex (from 0), as the screen's graph names it.</summary>
        public MarkerType GetMarkerType(int markerIndex) {
            switch (Type(markerIndex)) {
                case MarkerType.Off: return MarkerType.Off;
                case MarkerType.Delta: return _deltaKind;
                default: return _normalKind;
            }
        }

        /// <summary>The number (from 1) of the marker a delta marker is taken from.</summary>
        public int GetMarkerReference(int markerIndex) {
            return References[markerIndex].Value;
        }

        /// <summary>The trace point the marker stands on.</summary>
        public double GetMarkerXIndex(int markerIndex) {
            return XPositions[markerIndex].Value;
        }

        /// <summary>The level of the result trace where the marker stands.</summary>
        public double GetMarkerAbsYPosition(int markerIndex) {
            float[] trace = Trace;
            if (trace.Length == 0) return double.NaN;
            return trace[Math.Max(0, Math.Min(trace.Length - 1, (int)Math.Round(GetMarkerXIndex(markerIndex))))];
        }

        /// <summary>Moves the selected marker (turned on) to the peak of the result trace; false when there is no trace.</summary>
        public bool PeakSearch() {
            float[] trace = Trace;
            if (trace.Length == 0) return false;
            int peak = 0;
            for (int i = 1; i < trace.Length; i++) if (trace[i] > trace[peak]) peak = i;
            int index = ((IIntParameter)Data["SelectedMarker"]).Value - 1;
            if (!States[index].Value) States[index].Value = true;
            Sync(() => Place(index, FrequencyAt(peak)));
            return true;
        }

        /// <summary>Reads each marker that is on again from the result trace just measured.</summary>
        public void Refresh() {
            for (int i = 0; i < Count; i++)
                if (States[i].Value) Sync(() => Place(i, AbsoluteX(i), false));
        }

        private TraceHolder Holder { get { return _meas.ResultTraceHolder; } }

        private double FrequencyAt(double point) {
            return Holder.NumberOfPoints < 2 ? Holder.StartFrequency : Holder.StartFrequency + Holder.Span * point / (Holder.NumberOfPoints - 1);
        }

        private int Reference(int index) { return Math.Max(0, Math.Min(Count - 1, References[index].Value - 1)); }

        /// <summary>The frequency the marker stands at: a delta marker's X is its distance from its reference.</summary>
        private double AbsoluteX(int index) {
            return XValues[index].Value + (Type(index) == MarkerType.Delta && Reference(index) != index ? XValues[Reference(index)].Value : 0);
        }

        /// <summary>Puts the marker at frequency f (on the trace's nearest point): its point and Y value, and its X value
        /// unless that was given (an entered or another handler's X stays as it is).</summary>
        private void Place(int index, double f, bool writeX = true) {
            int n = Holder.NumberOfPoints;
            double point = n < 2 || Holder.Span <= 0 ? 0 : Math.Max(0, Math.Min(n - 1, Math.Round((f - Holder.StartFrequency) / Holder.Span * (n - 1))));
            f = FrequencyAt(point);
            bool delta = Type(index) == MarkerType.Delta && Reference(index) != index;
            XPositions[index].Value = point;
            if (writeX)
                XValues[index].Value = delta ? f - AbsoluteX(Reference(index)) : f;
            double y = GetMarkerAbsYPosition(index);
            YValues[index].Value = delta ? y - GetMarkerAbsYPosition(Reference(index)) : y;
        }

        /// <summary>A marker turned on starts at the middle of the trace; one made delta turns its reference on where it
        /// stands and reads 0 from it; one turned off is no longer on.</summary>
        private void OnTypeChanged(int index) {
            bool on = Type(index) != MarkerType.Off, was = States[index].Value;
            States[index].Value = on;
            if (!on) return;
            double f = FrequencyAt(was ? XPositions[index].Value : (Holder.NumberOfPoints - 1) / 2);
            if (Type(index) == MarkerType.Delta && Reference(index) != index) {
                int r = Reference(index);
                bool placed = States[r].Value;
                if (!placed) { Types[r].Value = MarkerType.Normal; States[r].Value = true; }
                Place(r, was || !placed ? f : AbsoluteX(r));
                XValues[index].Value = 0;
            }
            Place(index, f);
        }

        /// <summary>A marker turned on (by the Marker key) is a normal marker at the middle of the trace; one turned off is off.</summary>
        private void OnStateChanged(int index) {
            if (!States[index].Value)
                Types[index].Value = MarkerType.Off;
            else if (Type(index) == MarkerType.Off) {
                Types[index].Value = MarkerType.Normal;
                Place(index, FrequencyAt((Holder.NumberOfPoints - 1) / 2));
            }
        }
    }
}
