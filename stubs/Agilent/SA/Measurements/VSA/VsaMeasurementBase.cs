// Stand-in for the host's VSA measurement base: a vector signal analysis measurement with its data
// dictionary (every name the VSA screens and panels read, see VsaParameters), its traces computed
// from its own settings, markers on them, data registers, and the run, trigger-wait and pass/fail
// events. It runs in a ModeApplication of its own, which it makes the current application.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.VSA {
    public class VsaMeasurementBase : MeasurementBase, IVsaMeasurementBase {
        public delegate void TestEventHandler(bool testPassed);
        public delegate void WaitTriggerHandler(bool waiting);
        public delegate void RunningHandler(bool isRunning);

        public const int NumTraces = 4;
        public const int NumMarkers = 12;

        private readonly TraceList _traces;
        private readonly MarkerList _markers;
        private readonly DataRegisters _registers = new DataRegisters(6);
        private readonly Agilent.SA.UI.VSA.Common.Measurement _engine = new Agilent.SA.UI.VSA.Common.Measurement();
        private DrawEngineCtl[] _displays = new DrawEngineCtl[0];
        private bool _watching;

        public VsaMeasurementBase() : this("VSA") {
        }

        public VsaMeasurementBase(string name) : base(name) {
            VsaParameters.Fill(this, DataDictionary, NumTraces, NumMarkers);
            _traces = new TraceList(this);
            _markers = new MarkerList(this);
            RememberPresets();
            ModeApplication app = new ModeApplication(name);
            ParentApplication = app;
            app.CurrentMeasurement = this;
            app.MakeCurrent();
        }

        public event TestEventHandler OnTestPassFail;
        public event WaitTriggerHandler OnWaitTriggerChanged;
        public event RunningHandler OnRunning;

        public ITraceViewList Traces { get { return _traces; } }
        public IMarkerViewList Markers { get { return _markers; } }
        public DataRegisters DataRegisters { get { return _registers; } }
        public Agilent.SA.UI.VSA.Common.Measurement Measurement { get { return _engine; } }
        public virtual bool IsDigitalDemod { get { return false; } }
        public virtual bool IsFskMod { get { return false; } }
        public bool UWPathControlEnabled { get { return false; } }
        public bool IsRunning { get { return _engine.IsRunning; } }
        public int CurrentAvgNum { get; private set; }

        /// <summary>Whether this is the measurement its application shows.</summary>
        public bool IsCurrentMeas {
            get { return ParentApplication != null && ParentApplication.CurrentMeasurement == this; }
        }

        /// <summary>Pause/Resume: the acquisition stops or runs again.</summary>
        public void PauseResume() {
            _engine.IsRunning = !_engine.IsRunning;
            OnRunning?.Invoke(_engine.IsRunning);
        }

        /// <summary>Joins the trace windows' draw engines to the traces and draws them.</summary>
        public void ConnectDisplay(ResultControl[] results, DrawEngineCtl[] displays, ISynchronizeInvoke uiSync) {
            _displays = displays ?? new DrawEngineCtl[0];
            WatchSettings();
            Update();
        }

        // While it runs, the measurement acquires again whenever one of its settings changes.
        private void WatchSettings() {
            Keysight.SA.Data.DataDictionary dictionary = DataDictionary as Keysight.SA.Data.DataDictionary;
            if (_watching || dictionary == null) return;
            _watching = true;
            HashSet<IDataObject> seen = new HashSet<IDataObject>();
            foreach (string name in dictionary.Names) {
                IDataObject p = DataDictionary[name] as IDataObject;
                if (p != null && seen.Add(p))
                    p.AfterValueChanged += (s, e) => { if (IsRunning) Update(); };
            }
        }

        /// <summary>Computes every trace from the settings and draws it in its window.</summary>
        public void Update() {
            _engine.IsUpdating = true;
            for (int i = 0; i < _displays.Length && i < _traces.Count; i++) {
                DrawEngineCtl d = _displays[i];
                if (d == null) continue;
                TraceViewBase t = (TraceViewBase)_traces[i];
                double[] values = t.Compute();
                d.SetData(values);
                d.DataXUnit = t.XUnit;
                // X across the span around the center (time traces: the main time length); Y from the
                // trace's reference level down ten divisions (the reference at the top, middle or bottom).
                double center = Setting(NameStringMeas.InputCenter), span = Setting(NameStringMeas.InputSpan);
                d.SclXDataMin = t.IsTime ? 0 : center - span / 2;
                d.SclXDataMax = t.IsTime ? Setting(NameStringMeas.TimeMainLength) : center + span / 2;
                double perDiv = Setting(MeasUtil.KeyArray(NameStringTrace.YPerDiv, i));
                YReferencePos refPos = (YReferencePos)((IEnumParameter)DataDictionary[MeasUtil.KeyArray(NameStringTrace.YRefPosEnum, i)]).Value;
                int below = refPos == YReferencePos.Bottom ? 0 : refPos == YReferencePos.Top ? 10 : 5;
                d.SclYMax = Setting(MeasUtil.KeyArray(NameStringTrace.YRefLevel, i)) + (10 - below) * perDiv;
                d.SclYMin = d.SclYMax - 10 * perDiv;
                d.GridText = new[] { (char)('A' + i) + ": " + t.DataName,
                    t.IsTime ? "Start 0 s   Stop " + Readout(d.SclXDataMax, "s") : "Center " + Readout(center, "Hz") + "   Span " + Readout(span, "Hz"),
                    "Ref " + Readout(d.SclYMax, "dBm") + "   " + Readout(perDiv, "dB") + "/div", "" };
                // The markers on this trace, each at its X's point; the selected one's readout under the scale.
                List<double> positions = new List<double>();
                int count = values.Length;
                for (int m = 0; m < NumMarkers; m++) {
                    MarkerView mk = (MarkerView)_markers[m];
                    if (!mk.IsVisible || mk.TraceNumValue != i + 1 || count < 2) continue;
                    positions.Add((mk.X - d.SclXDataMin) / Math.Max(1e-12, d.SclXDataMax - d.SclXDataMin) * (count - 1));
                    if (m + 1 == _markers.SelectedMarkerValue)
                        d.GridText[3] = "Mkr" + (m + 1) + " " + Readout(mk.IsRelative ? mk.X - ((MarkerView)_markers[mk.RefValue - 1]).X : mk.X, t.XUnit) + "   " + mk.YRelative.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + " " + mk.YRelativeUnit;
                }
                d.MkrPositions = positions.ToArray();
                d.MkrVisible = positions.Count > 0;
            }
            CurrentAvgNum++;
            _engine.IsUpdating = false;
            OnWaitTriggerChanged?.Invoke(false);
            OnTestPassFail?.Invoke(true);
        }

        private double Setting(string name) {
            return Convert.ToDouble(((IDataObject)DataDictionary[name]).Value);
        }

        // A value with its engineering prefix (1 GHz, 40 us).
        private static string Readout(double value, string unit) {
            string[] prefixes = { "p", "n", "u", "m", "", "k", "M", "G", "T" };
            int power = value == 0 || unit.StartsWith("dB") ? 0 : (int)Math.Floor(Math.Log10(Math.Abs(value)) / 3);
            power = Math.Max(-4, Math.Min(4, power));
            return (value / Math.Pow(1000, power)).ToString("0.###", System.Globalization.CultureInfo.InvariantCulture) + " " + prefixes[power + 4] + unit;
        }

        public override void Preset() {
            base.Preset();
            Update();
        }

        public void CopyTraceToRegister(int trace0, int register0) {
            TraceViewBase t = (TraceViewBase)_traces[trace0];
            _registers.Store(register0, t.DataName, t.Compute(), DateTime.Now);
        }

        private class TraceList : ITraceViewList {
            private readonly List<TraceViewBase> _list = new List<TraceViewBase>();
            private readonly VsaMeasurementBase _meas;

            public TraceList(VsaMeasurementBase meas) {
                _meas = meas;
                for (int i = 0; i < NumTraces; i++) _list.Add(new TraceViewBase(meas.DataDictionary, i));
            }

            public ITraceView this[int index0] { get { return _list[index0]; } }
            public int Count { get { return _list.Count; } }
            public int Length { get { return _list.Count; } }
            public int ActiveTrace { get { return _meas.DataDictionary.SafeGet<IIntParameter>(NameStringTraces.ActiveTrace).Value; } }
            public int DrawTraceNumber { get; set; } = -1;
        }

        private class MarkerList : IMarkerViewList {
            private readonly List<MarkerView> _list = new List<MarkerView>();
            private readonly VsaMeasurementBase _meas;

            public MarkerList(VsaMeasurementBase meas) {
                _meas = meas;
                for (int i = 0; i < NumMarkers; i++) _list.Add(new MarkerView(meas, i));
            }

            public IMarkerView this[int index0] { get { return _list[index0]; } }
            public int Length { get { return _list.Count; } }
            public int SelectedMarkerValue { get { return _meas.DataDictionary.SafeGet<IIntParameter>(NameStringMarker.SelectedMarker).Value; } }
        }

        /// <summary>Groups the settings changed until it is disposed (each change here takes effect as it is made).</summary>
        public IDisposable NewChangeGroup() {
            return new ChangeGroup();
        }

        private sealed class ChangeGroup : IDisposable {
            public void Dispose() {
            }
        }
    }
}
