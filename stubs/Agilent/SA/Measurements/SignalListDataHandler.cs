// Stand-in for the host's signal list of the EMI measurements: the signals (frequency, level, on-trace
// flag, comment, marked flag) held as lists in the measurement's dictionary under the names the
// signal list panels and table read, with the selected signal, the sort settings and the delete
// actions, which remove signals from every list at once.
using System;
using System.Collections.Generic;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;
using static Agilent.SA.Measurements.GpsaParameters;

namespace Agilent.SA.Measurements {
    public class SignalListDataHandler {
        private readonly IDataDictionary _data;
        private readonly SAListParameter<double> _freq;
        private readonly SAListParameter<double> _amptd;
        private readonly SAListParameter<bool> _onTrace;
        private readonly SAListParameter<string> _comment;
        private readonly SAListParameter<string> _unsortedComment;
        private readonly SAListParameter<bool> _marked;
        private readonly IntParameter _count;
        private readonly IntParameter _selected;

        public SignalListDataHandler(IDataDictionary data) {
            _data = data;
            _freq = List<double>("Signal List NFrequency");
            _amptd = List<double>("Signal List Amptd");
            _onTrace = List<bool>("Signal List On Trace");
            _comment = List<string>("Signal List Comment");
            _unsortedComment = List<string>("Signal List Unsorted Comment");
            _marked = List<bool>("Signal List Marked");
            _comment.Value = new[] { string.Empty };
            _unsortedComment.Value = new[] { string.Empty };
            _count = Int(data, "Signal List Number Of Signal", 0, 0, 1000);
            _selected = Int(data, "Selected Signal", 0, 0, 1000);
            Enum(data, "Sort Order", SortOrder.Ascending);
            Enum(data, "Sort Signals", SortSignals.ByFreq);
            Bool(data, "Auto Sort", false);
            Enum(data, "Sort By Detector Amptd", SelectDetector.Detector1);
            Enum(data, "Sort By Detector Delta", SelectDetector.Detector2);
            data["Delete Current Signal"] = new ImmediateAction("Delete Current Signal", new Action(() => {
                if (_selected.Value > 0) Delete(i => i == _selected.Value - 1);
            }));
            data["Delete All Signals"] = new ImmediateAction("Delete All Signals", new Action(() => DeleteAll(true)));
            data["Delete Marked Signals"] = new ImmediateAction("Delete Marked Signals", new Action(() => Delete(i => _marked.Value[i])));
            data["Delete Unmarked Signals"] = new ImmediateAction("Delete Unmarked Signals", new Action(() => Delete(i => !_marked.Value[i])));
        }

        private SAListParameter<T> List<T>(string name) {
            SAListParameter<T> list = new SAListParameter<T>(name);
            _data[name] = list;
            return list;
        }

        /// <summary>The number of signals in the list.</summary>
        public int Count { get { return _count.Value; } }

        /// <summary>Adds a signal found at the frequency with the level; it is shown on the trace.</summary>
        public void AddSignal(double frequency, double amplitude) {
            // An empty list keeps one blank comment (the one its panel shows), which the first signal takes.
            bool first = Count == 0;
            Rewrite(Append(_freq, frequency), Append(_amptd, amplitude), Append(_onTrace, true),
                first ? new[] { string.Empty } : Append(_comment, string.Empty), first ? new[] { string.Empty } : Append(_unsortedComment, string.Empty), Append(_marked, false));
        }

        /// <summary>Removes every signal (the flag asks the host to confirm first; the stand-in does not ask).</summary>
        public void DeleteAll(bool confirm) {
            Delete(i => true);
        }

        public void ToggleSignalMarkingAtIndex(int index) {
            if (index < 0 || index >= _marked.Value.Count)
                return;
            bool[] marked = _marked.Value.ToArray();
            marked[index] = !marked[index];
            _marked.Value = marked;
        }

        public bool IsSignalMarked(int index) {
            return index >= 0 && index < _marked.Value.Count && _marked.Value[index];
        }

        private void Delete(Predicate<int> remove) {
            var keep = new List<int>();
            for (int i = 0; i < _freq.Value.Count; i++)
                if (!remove(i)) keep.Add(i);
            Rewrite(Pick(_freq, keep), Pick(_amptd, keep), Pick(_onTrace, keep),
                Pick(_comment, keep), Pick(_unsortedComment, keep), Pick(_marked, keep));
        }

        private static T[] Append<T>(SAListParameter<T> list, T value) {
            var values = new List<T>(list.Value.ToArray());
            values.Add(value);
            return values.ToArray();
        }

        private static T[] Pick<T>(SAListParameter<T> list, List<int> rows) {
            return rows.ConvertAll(i => list.Value[i]).ToArray();
        }

        private void Rewrite(double[] freq, double[] amptd, bool[] onTrace, string[] comment, string[] unsorted, bool[] marked) {
            _freq.Value = freq;
            _amptd.Value = amptd;
            _onTrace.Value = onTrace;
            _comment.Value = comment.Length == 0 ? new[] { string.Empty } : comment;
            _unsortedComment.Value = unsorted.Length == 0 ? new[] { string.Empty } : unsorted;
            _marked.Value = marked;
            _count.Value = freq.Length;
            if (_selected.Value > freq.Length)
                _selected.Value = freq.Length;
            else if (_selected.Value == 0 && freq.Length > 0)
                _selected.Value = 1;
        }
    }
}
