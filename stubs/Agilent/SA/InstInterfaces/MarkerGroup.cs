// Stand-in for the host's marker parameter group: the markers' modes, positions, traces and readouts, and marker all off.
using System;
using Agilent.SA.Types;
using Agilent.SA.Measurements;
using Keysight.SA.Data;

namespace Agilent.SA.InstInterfaces {
    public class MarkerGroup {
        public const int Count = 12;

        public MarkerGroup(IDataDictionary data, int traceCount) {
            DataList = data;
            SelectMarker = DictionaryRegistration.Add(data, new IntParameter("SelectedMarker", 1, 1, Count));
            MarkerModes = DictionaryRegistration.Add(data, new EnumParameterArray("MarkerMode", Count, typeof(MarkerMode), MarkerMode.Off));
            MarkerXPos = DictionaryRegistration.Add(data, new TimeFreqParameterArray("MarkerXPos", Count, 0, -1e12, 1e12));
            MarkerYPos = DictionaryRegistration.Add(data, new AmplitudeParameterArray("MarkerYPos", Count, 0, -1000, 1000));
            MarkerZPosUI = DictionaryRegistration.Add(data, new TimeParameterArray("MarkerZPosUI", Count, 0, 0, 1e6));
            MarkerTrace = DictionaryRegistration.Add(data, new IntParameterArray("MarkerTraceNum", Count, 1, 1, traceCount));
            MarkerTraceAuto = DictionaryRegistration.Add(data, new BooleanParameterArray("MarkerTraceAuto", Count, true));
            MarkerXReadOut = DictionaryRegistration.Add(data, new EnumParameterArray("MarkerXReadOut", Count, typeof(MarkerReadOutType), MarkerReadOutType.Freq));
            MarkerXScaleAutoMan = DictionaryRegistration.Add(data, new BooleanParameterArray("MarkerXScaleAutoMan", Count, true));
            MarkerLines = DictionaryRegistration.Add(data, new BooleanParameterArray("MarkerLines", Count, false));
            RefMarker = DictionaryRegistration.Add(data, new IntParameterArray("MarkerRef", Count, 2, 1, Count));
            MarkerCountState = DictionaryRegistration.Add(data, new BooleanParameterArray("MarkerCountState", Count, false));
            MarkerCountGateTime = DictionaryRegistration.Add(data, new TimeParameterArray("MarkerCountGateTime", Count, 0.1, 1e-6, 0.5));
            MarkerCountGateTimeAuto = DictionaryRegistration.Add(data, new BooleanParameterArray("MarkerCountGateTimeAuto", Count, true));
            TraceSpan = DictionaryRegistration.Add(data, new DoubleParameterArray("TraceSpan", traceCount, 0, -1e12, 1e12));
            MarkerTableState = DictionaryRegistration.Add(data, new BooleanParameter("MarkerTableState", false));
            MarkerCoupledState = DictionaryRegistration.Add(data, new BooleanParameter("MarkerCoupledState", false));
            SelectedMarkerToNormal = DictionaryRegistration.Add(data, new BooleanParameter("SelectedMarkerToNormal", false));
            FixedMarkerPosition = DictionaryRegistration.Add(data, new EnumParameter<FixedPosType>("FixedMarkerPosition", FixedPosType.X));
            data["NumMarkers"] = Count;
            for (int i = 0; i < Count; i++) {
                RefMarker[i].Value = i == Count - 1 ? 1 : i + 2;
                MarkerXPos[i].DisplayName = "Marker " + (i + 1);
                int marker = i + 1;
                // A marker turned on starts at the middle of its trace; one made delta (by any key)
                // fixes its reference marker where it stands and holds its X relative to it.
                MarkerModes[i].BeforeValueChanged += (s, e) => _was[marker - 1] = (MarkerMode)MarkerModes[marker - 1].Value;
                MarkerModes[i].AfterValueChanged += (s, e) => OnModeChanged(marker);
                MarkerXPos[i].AfterValueChanged += (s, e) => HoldInRange(marker);
            }
        }

        private readonly MarkerMode[] _was = new MarkerMode[Count];
        private bool _holding;

        public IDataDictionary DataList { get; private set; }
        public IIntParameter SelectMarker { get; private set; }
        public EnumParameterArray MarkerModes { get; private set; }
        public TimeFreqParameterArray MarkerXPos { get; private set; }
        public AmplitudeParameterArray MarkerYPos { get; private set; }
        public TimeParameterArray MarkerZPosUI { get; private set; }
        public IntParameterArray MarkerTrace { get; private set; }
        public BooleanParameterArray MarkerTraceAuto { get; private set; }
        public EnumParameterArray MarkerXReadOut { get; private set; }
        public BooleanParameterArray MarkerXScaleAutoMan { get; private set; }
        public BooleanParameterArray MarkerLines { get; private set; }
        public IntParameterArray RefMarker { get; private set; }
        public BooleanParameterArray MarkerCountState { get; private set; }
        public TimeParameterArray MarkerCountGateTime { get; private set; }
        public BooleanParameterArray MarkerCountGateTimeAuto { get; private set; }
        public DoubleParameterArray TraceSpan { get; private set; }
        public IBooleanParameter MarkerTableState { get; private set; }
        public IBooleanParameter MarkerCoupledState { get; private set; }
        public IBooleanParameter SelectedMarkerToNormal { get; private set; }
        public EnumParameter<FixedPosType> FixedMarkerPosition { get; private set; }

        /// <summary>Raised when a marker was placed by a search or a marker-to function.</summary>
        public event EventHandler MarkerMoved;

        public void MarkerAllOff() {
            for (int i = 0; i < Count; i++) MarkerModes[i].Value = MarkerMode.Off;
        }

        /// <summary>A marker that is off turns on as a normal marker (markers are numbered from 1).</summary>
        public void AffirmOn(int marker) {
            if ((MarkerMode)MarkerModes[marker - 1].Value == MarkerMode.Off)
                MarkerModes[marker - 1].Value = MarkerMode.Normal;
            MarkerMoved?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>The marker becomes a delta marker; its reference marker stays where it is now (a delta marker starts again from 0).</summary>
        public void MakeDelta(int marker) {
            AffirmOn(marker);
            if ((MarkerMode)MarkerModes[marker - 1].Value != MarkerMode.Delta) {
                MarkerModes[marker - 1].Value = MarkerMode.Delta;
                return;
            }
            PlaceReference(marker, AbsoluteX(marker));
            MarkerXPos[marker - 1].Value = 0;
        }

        /// <summary>Where a marker (numbered from 1) stands on its trace: a delta marker's X is kept relative to its reference.</summary>
        public double AbsoluteX(int marker) {
            return AbsoluteX(DataList, marker - 1);
        }

        /// <summary>The marker at this index: its X, plus its reference's while it is a delta marker.</summary>
        public static double AbsoluteX(IDataDictionary data, int index) {
            IEnumParameterArray modes = (IEnumParameterArray)data["MarkerMode"];
            IIntParameterArray refs = (IIntParameterArray)data["MarkerRef"];
            IDoubleParameterArray xs = (IDoubleParameterArray)data["MarkerXPos"];
            double x = 0;
            for (int depth = 0; depth <= Count; depth++) {
                x += xs[index].Value;
                if ((MarkerMode)modes[index].Value != MarkerMode.Delta) break;
                index = refs[index].Value - 1;
            }
            return x;
        }

        /// <summary>Puts a marker at x on its trace (a delta marker keeps the distance from its reference).</summary>
        public void SetAbsoluteX(int marker, double x) {
            bool delta = (MarkerMode)MarkerModes[marker - 1].Value == MarkerMode.Delta;
            MarkerXPos[marker - 1].Value = delta ? x - AbsoluteX(RefMarker[marker - 1].Value) : x;
        }

        private void OnModeChanged(int marker) {
            MarkerMode mode = (MarkerMode)MarkerModes[marker - 1].Value, was = _was[marker - 1];
            double x = MarkerXPos[marker - 1].Value;
            if (was == MarkerMode.Off) x = MiddleOfTrace(marker);
            else if (was == MarkerMode.Delta) x += AbsoluteX(RefMarker[marker - 1].Value);
            if (mode == MarkerMode.Delta && was != MarkerMode.Delta) {
                PlaceReference(marker, x);
                MarkerXPos[marker - 1].Value = 0;
            } else if (mode != MarkerMode.Off && mode != MarkerMode.Delta) {
                MarkerXPos[marker - 1].Value = x;
            }
        }

        private void PlaceReference(int marker, double x) {
            int reference = RefMarker[marker - 1].Value;
            if ((MarkerMode)MarkerModes[reference - 1].Value == MarkerMode.Off)
                MarkerModes[reference - 1].Value = MarkerMode.Fixed;
            SetAbsoluteX(reference, x);
        }

        // A marker entered or moved beyond its trace's x range stays at the nearer end.
        private void HoldInRange(int marker) {
            if (_holding || (MarkerMode)MarkerModes[marker - 1].Value == MarkerMode.Off) return;
            double lo, hi;
            Range(marker, out lo, out hi);
            double x = AbsoluteX(marker), held = System.Math.Max(lo, System.Math.Min(hi, x));
            if (held == x) return;
            _holding = true;
            try {
                SetAbsoluteX(marker, held);
            } finally {
                _holding = false;
            }
        }

        // The x range of the marker's trace as last swept, else the frequencies shown (the sweep time in zero span).
        private void Range(int marker, out double lo, out double hi) {
            GPSA.GpsaEngine engine = DataList["GpsaEngine"] as GPSA.GpsaEngine;
            int trace = MarkerTrace[marker - 1].Value;
            if (engine != null && trace >= 1 && trace <= engine.TraceCount && engine.Traces[trace - 1].HasData) {
                lo = engine.Traces[trace - 1].StartX;
                hi = engine.Traces[trace - 1].StopX;
                return;
            }
            IBooleanParameter zeroSpan = DataList["ZeroSpanBoolean"] as IBooleanParameter;
            IDoubleParameter start = DataList["Start Frequency UI"] as IDoubleParameter, stop = DataList["Stop Frequency UI"] as IDoubleParameter;
            IDoubleParameter sweepTime = DataList["Sweep Time"] as IDoubleParameter;
            bool time = zeroSpan != null && zeroSpan.Value;
            lo = time || start == null ? 0 : start.Value;
            hi = time ? (sweepTime != null ? sweepTime.Value : 0) : (stop != null ? stop.Value : 0);
        }

        // The middle of the marker's trace as last swept, else of the frequencies shown.
        private double MiddleOfTrace(int marker) {
            double lo, hi;
            Range(marker, out lo, out hi);
            return (lo + hi) / 2;
        }
    }
}
