// Stand-in for the host's detector group: each trace's detector and its auto state. A detector
// chosen by hand turns auto off; with auto on the detector follows the trace type.
using System;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Types;

namespace Keysight.SA.Data {
    public class DetectorParamGroup {
        private readonly IEnumParameterArray _traceTypes;
        private bool _applyingAuto;

        public DetectorParamGroup(IDataDictionary data, int traceCount) {
            DetectorFunction = DictionaryRegistration.Add(data, new EnumParameterArray("Detector", traceCount, typeof(Detector), Detector.Normal));
            DetectorAuto = DictionaryRegistration.Add(data, new BooleanParameterArray("Detector Auto", traceCount, true));
            _traceTypes = data["Trace Type"] as IEnumParameterArray;
            for (int i = 0; i < traceCount; i++) {
                int trace = i;
                DetectorFunction[i].AfterValueChanged += (s, e) => { if (!_applyingAuto) DetectorAuto[trace].Value = false; };
                DetectorAuto[i].AfterValueChanged += (s, e) => ApplyAuto(trace);
                if (_traceTypes != null) _traceTypes[i].AfterValueChanged += (s, e) => ApplyAuto(trace);
            }
        }

        public EnumParameterArray DetectorFunction { get; private set; }
        public BooleanParameterArray DetectorAuto { get; private set; }

        // The auto detector of a trace: average for an averaged trace, peak for max hold,
        // negative peak for min hold, else normal.
        private void ApplyAuto(int trace) {
            if (!DetectorAuto[trace].Value) return;
            TraceType type = _traceTypes != null ? (TraceType)_traceTypes[trace].Value : TraceType.Clearwrite;
            Detector detector = type == TraceType.Average ? Detector.Average
                : type == TraceType.Maxhold ? Detector.Peak
                : type == TraceType.Minhold ? Detector.NegativePeak : Detector.Normal;
            _applyingAuto = true;
            try {
                DetectorFunction[trace].Value = detector;
            } finally {
                _applyingAuto = false;
            }
        }
    }
}
