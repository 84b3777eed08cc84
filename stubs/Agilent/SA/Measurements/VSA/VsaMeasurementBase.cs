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
            Update();
        }

        /// <summary>Computes every trace from the settings and draws it in its window.</summary>
        public void Update() {
            _engine.IsUpdating = true;
            for (int i = 0; i < _displays.Length && i < _traces.Count; i++) {
                DrawEngineCtl d = _displays[i];
                if (d == null) continue;
                TraceViewBase t = (TraceViewBase)_traces[i];
                d.SetData(t.Compute());
                d.DataXUnit = t.XUnit;
                d.GridText = new[] { t.DataName };
                d.MkrVisible = false;
            }
            CurrentAvgNum++;
            _engine.IsUpdating = false;
            OnWaitTriggerChanged?.Invoke(false);
            OnTestPassFail?.Invoke(true);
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
