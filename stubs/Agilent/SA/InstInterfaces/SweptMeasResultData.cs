// Stand-in for the host's swept result data: on each draw the engine sweeps with the measurement's
// current settings and the traces (and Y scale) are handed to the GPSADisplay.
using System;
using System.Collections.Generic;
using Agilent.SA.Application;
using Agilent.SA.GPSA;
using Agilent.SA.Graph;
using Agilent.SA.Measurements;
using Agilent.SA.Spectrum;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.InstInterfaces {
    public class SweptMeasResultData {
        // Settings that change what a sweep shows: a change draws at once instead of at the next tick.
        private static readonly string[] Watched = {
            "Center Frequency", "Span", "Start Frequency", "Stop Frequency", "Frequency Offset", "Sweep Points", "ReferenceLevel",
            "YScalePerDiv", "Mechanical Atten", "Resolution Band Width", "Internal Preamp", "ReferenceLevelOffset"
        };

        private readonly GPSAMeasurement _meas;
        private readonly GPSADisplay _display;
        private readonly List<IDataObject> _connected = new List<IDataObject>();

        public SweptMeasResultData(IMeasurement meas, GpsaViewType viewType, GPSADisplay display) {
            _meas = meas as GPSAMeasurement;
            _display = display;
            ViewType = viewType;
        }

        public GpsaViewType ViewType { get; private set; }
        public bool EventConnectionFlag { get; set; }

        public void DrawResults() {
            if (_meas == null || _display == null) return;
            GPSA.GpsaEngine engine = _meas.Engine;
            lock (engine) {
                engine.Sweep();
                IDataDictionary data = _meas.DataDictionary;
                IAmplitudeParameter refLevel = data["ReferenceLevel"] as IAmplitudeParameter;
                IRelativeAmplitudeParameter perDiv = data["YScalePerDiv"] as IRelativeAmplitudeParameter;
                IBooleanParameterArray shown = data["Trace Display"] as IBooleanParameterArray;
                // Ten divisions down from the reference level at the top.
                double top = refLevel != null ? refLevel.Value : 0;
                double div = perDiv != null ? perDiv.Value : 10;
                _display.YTop = top;
                _display.YBottom = top - 10 * div;
                _display.YDivisions = 10;
                _display.XDivisions = 10;
                _display.YUnit = "dBm";
                SpectrumTrace first = engine.Traces[0];
                _display.XStart = first.StartX;
                _display.XStop = first.StopX;
                _display.XUnit = first.IsFreqDomain ? "Hz" : "s";
                for (int i = 0; i < engine.TraceCount; i++) {
                    SpectrumTrace t = engine.Traces[i];
                    if (i < _display.Traces.Count) _display.Traces[i].Visible = (shown == null || shown[i].Value) && t.HasData;
                    _display.SetTraceData(i, t.Data);
                }
                _display.UpdateMarkers(engine);
            }
            ResultsAdapter.OnResultDataUpdated();
        }

        /// <summary>Tells the result's listeners that new results were drawn.</summary>
        public ResultsAdapter ResultsAdapter { get; } = new ResultsAdapter();

        public void InitializeEvents() {
            if (_meas == null || _connected.Count > 0) return;
            foreach (string name in Watched) {
                IDataObject p = _meas.DataDictionary[name] as IDataObject;
                if (p == null) continue;
                p.AfterValueChanged += OnSettingChanged;
                _connected.Add(p);
            }
        }

        public void UnInitializeEvents() {
            foreach (IDataObject p in _connected) p.AfterValueChanged -= OnSettingChanged;
            _connected.Clear();
        }

        public void ZoneSpanConnectEvents() { InitializeEvents(); }

        public void ZoneSpanDisconnectEvents() { UnInitializeEvents(); }

        public void ZoneSpanForceUpdate() { DrawResults(); }

        public void ReleaseResources() { UnInitializeEvents(); }

        private void OnSettingChanged(object sender, EventArgs e) {
            DrawResults();
        }
    }
}
