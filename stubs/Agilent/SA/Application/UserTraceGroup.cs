// Stand-in for the host's trace group: per trace its type, update and display, trace math and normalize, and clear, copy, exchange and preset of traces.
using System;
using Agilent.SA.GPSA;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Measurements;
using Keysight.SA.Data;

namespace Agilent.SA.Application {
    public class UserTraceGroup {
        private readonly GPSA.GpsaEngine _engine;

        public UserTraceGroup(IDataDictionary data, GPSA.GpsaEngine engine) {
            _engine = engine;
            int n = engine.TraceCount;
            SelectedTrace = DictionaryRegistration.Add(data, new IntParameter("SelectedTrace", 1, 1, n));
            TraceTypes = DictionaryRegistration.Add(data, new EnumParameterArray("Trace Type", n, typeof(TraceType), TraceType.Clearwrite));
            TraceUpdates = DictionaryRegistration.Add(data, new BooleanParameterArray("Trace Update", n, true));
            TraceDisplays = DictionaryRegistration.Add(data, new BooleanParameterArray("Trace Display", n, true));
            MathType = DictionaryRegistration.Add(data, new EnumParameterArray("TraceMath", n, typeof(TraceMathMode), TraceMathMode.Off));
            MathOperand1 = DictionaryRegistration.Add(data, new EnumParameterArray("TraceMathOperand1", n, typeof(WhichTrace), WhichTrace.Trace5));
            MathOperand2 = DictionaryRegistration.Add(data, new EnumParameterArray("TraceMathOperand2", n, typeof(WhichTrace), WhichTrace.Trace6));
            MathLogOffset = DictionaryRegistration.Add(data, new RelativeAmplitudeParameterArray("TraceMathLogOffset", n, 0, -100, 100));
            MathLogReference = DictionaryRegistration.Add(data, new AmplitudeParameterArray("TraceMathLogReference", n, 0, -200, 100));
            NormalizeState = DictionaryRegistration.Add(data, new BooleanParameter("NormalizeState", false));
            Normalizelvl = DictionaryRegistration.Add(data, new RelativeAmplitudeParameter("NormalizeLevel", 0, -327.6, 327.6));
            NormalizePos = DictionaryRegistration.Add(data, new IntParameter("NormalizePosition", 10, 0, 10));
            CopyFromTrace = DictionaryRegistration.Add(data, new EnumParameter("CopyFromTrace", typeof(WhichTrace), WhichTrace.Trace1));
            CopyToTrace = DictionaryRegistration.Add(data, new EnumParameter("CopyToTrace", typeof(WhichTrace), WhichTrace.Trace2));
            // Only trace 1 is shown and written at first; the others are blank.
            for (int i = 1; i < n; i++) {
                TraceUpdates[i].Value = false;
                TraceDisplays[i].Value = false;
            }
        }

        public IIntParameter SelectedTrace { get; private set; }
        public EnumParameterArray TraceTypes { get; private set; }
        public BooleanParameterArray TraceUpdates { get; private set; }
        public BooleanParameterArray TraceDisplays { get; private set; }
        public EnumParameterArray MathType { get; private set; }
        public EnumParameterArray MathOperand1 { get; private set; }
        public EnumParameterArray MathOperand2 { get; private set; }
        public RelativeAmplitudeParameterArray MathLogOffset { get; private set; }
        public AmplitudeParameterArray MathLogReference { get; private set; }
        public IBooleanParameter NormalizeState { get; private set; }
        public IRelativeAmplitudeParameter Normalizelvl { get; private set; }
        public IIntParameter NormalizePos { get; private set; }
        public EnumParameter CopyFromTrace { get; private set; }
        public EnumParameter CopyToTrace { get; private set; }

        public void DoClearTrace(WhichTrace trace) {
            _engine.ClearTrace(Index(trace));
        }

        /// <summary>Clears every trace; the selected one (numbered from 1) stays the one shown.</summary>
        public void DoClearAllTraces(int selectedTrace) {
            for (int i = 0; i < _engine.TraceCount; i++) _engine.ClearTrace(i);
        }

        /// <summary>Every trace back to its preset: the given type, trace 1 shown and written, the others blank.</summary>
        public void DoPresetAllTraces(int traceType) {
            for (int i = 0; i < _engine.TraceCount; i++) {
                TraceTypes[i].Value = Enum.ToObject(typeof(TraceType), traceType);
                TraceUpdates[i].Value = i == 0;
                TraceDisplays[i].Value = i == 0;
                MathType[i].Value = TraceMathMode.Off;
                _engine.ClearTrace(i);
            }
        }

        public void DoCopyTrace() {
            DoCopyTrace((WhichTrace)CopyFromTrace.Value, (WhichTrace)CopyToTrace.Value);
        }

        /// <summary>Copies the data of one trace into another, which then holds it (view).</summary>
        public void DoCopyTrace(WhichTrace from, WhichTrace to) {
            int t = Index(to);
            if (t < 0 || t >= _engine.TraceCount) return;
            _engine.CopyTrace(Index(from), t);
            TraceUpdates[t].Value = false;
            TraceDisplays[t].Value = true;
        }

        public void DoExchangeTraces() {
            int a = Index((WhichTrace)CopyFromTrace.Value), b = Index((WhichTrace)CopyToTrace.Value);
            if (a < 0 || b < 0 || a >= _engine.TraceCount || b >= _engine.TraceCount) return;
            _engine.ExchangeTraces(a, b);
        }

        // The open/short calibration keeps an intermediate copy of trace 1 between its two steps.
        public void SaveIntermTrace() { _engine.SaveIntermediate(); }

        public void ClearIntermTraces() { _engine.ClearIntermediate(); }

        public void DoOpenCalc() { _engine.SaveIntermediate(); }

        public void DoShortCalc() { _engine.SaveIntermediate(); }

        private static int Index(WhichTrace trace) {
            return (int)trace;
        }
    }
}
