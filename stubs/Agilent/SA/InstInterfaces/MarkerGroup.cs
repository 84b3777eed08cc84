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
                // fixes its reference marker where it stands.
                MarkerModes[i].BeforeValueChanged += (s, e) => _wasOn[marker - 1] = (MarkerMode)MarkerModes[marker - 1].Value != MarkerMode.Off;
                MarkerModes[i].AfterValueChanged += (s, e) => {
                    MarkerMode mode = (MarkerMode)MarkerModes[marker - 1].Value;
                    if (mode != MarkerMode.Off && !_wasOn[marker - 1]) MarkerXPos[marker - 1].Value = MiddleOfTrace(marker);
                    if (mode == MarkerMode.Delta) PlaceReference(marker);
                };
            }
        }

        private readonly bool[] _wasOn = new bool[Count];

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

        /// <summary>The marker becomes a delta marker; its reference marker stays where it is now.</summary>
        public void MakeDelta(int marker) {
            AffirmOn(marker);
            PlaceReference(marker);
            MarkerModes[marker - 1].Value = MarkerMode.Delta;
        }

        private void PlaceReference(int marker) {
            int reference = RefMarker[marker - 1].Value;
            if ((MarkerMode)MarkerModes[reference - 1].Value == MarkerMode.Off)
                MarkerModes[reference - 1].Value = MarkerMode.Fixed;
            MarkerXPos[reference - 1].Value = MarkerXPos[marker - 1].Value;
        }

        // The middle of the marker's trace as last swept, else the center frequency shown.
        private double MiddleOfTrace(int marker) {
            GPSA.GpsaEngine engine = DataList["GpsaEngine"] as GPSA.GpsaEngine;
            int trace = MarkerTrace[marker - 1].Value;
            if (engine != null && trace >= 1 && trace <= engine.TraceCount && engine.Traces[trace - 1].HasData)
                return (engine.Traces[trace - 1].StartX + engine.Traces[trace - 1].StopX) / 2;
            IFrequencyParameter center = DataList["Center Frequency UI"] as IFrequencyParameter;
            return center != null ? center.Value : 0;
        }
    }
}
