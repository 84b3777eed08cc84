// Stand-in for the host's disturbance list of the disturbance analyzer: the disturbances found in the
// measured trace (the stretches above the limit), each with its start time, duration, peak and
// quasi-peak level and comment; sorted as the Sort Disturbance settings say.
using System;
using System.Collections.Generic;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.DisturbanceAnalyzer {
    public class DistListDataHandler {
        /// <summary>One disturbance: its start (s from the start of the run), duration (s) and levels a detector.</summary>
        public class Disturbance {
            public double Time;
            public double Duration;
            public double[] Levels = new double[DanMeasurement.TRACE_NUM];
            public string Comment = string.Empty;
            public bool IsClick { get { return Duration <= DanClickAnalysis.ClickMaxDuration; } }
        }

        private readonly IDataDictionary _data;
        private List<Disturbance> _list = new List<Disturbance>();

        public DistListDataHandler(IDataDictionary data) {
            _data = data;
            Publish();
        }

        public int Count { get { return _list.Count; } }
        public IList<Disturbance> Disturbances { get { return _list; } }

        /// <summary>Takes a new list (in time order), sorts it and publishes its count and comments.</summary>
        public void SetDisturbances(List<Disturbance> list) {
            Dictionary<double, string> comments = new Dictionary<double, string>();
            foreach (Disturbance d in _list)
                comments[d.Time] = d.Comment;
            foreach (Disturbance d in list)
                if (comments.ContainsKey(d.Time)) d.Comment = comments[d.Time];
            _list = list;
            Publish();
        }

        /// <summary>Sorts by the Sort Disturbance choice, in the sort order; the count, comments and selection follow.</summary>
        public void Publish() {
            SortDisturbances by = (SortDisturbances)_data.SafeGet<IEnumParameter>(NameStrings.SortDisturbances).Value;
            int detector = Convert.ToInt32(_data.SafeGet<IEnumParameter>(NameStrings.SortByDetectorAmptd).Value);
            Comparison<Disturbance> compare;
            switch (by) {
                case SortDisturbances.ByDuration: compare = (a, b) => a.Duration.CompareTo(b.Duration); break;
                case SortDisturbances.ByDetectorAmptd: compare = (a, b) => a.Levels[detector].CompareTo(b.Levels[detector]); break;
                case SortDisturbances.ByTypeOfDist: compare = (a, b) => a.IsClick.CompareTo(b.IsClick); break;
                default: compare = (a, b) => a.Time.CompareTo(b.Time); break;
            }
            bool descending = Convert.ToString(_data.SafeGet<IEnumParameter>(NameStrings.SortOrder).Value) == "Descending";
            _list.Sort((a, b) => {
                int c = descending ? compare(b, a) : compare(a, b);
                return c != 0 ? c : a.Time.CompareTo(b.Time);
            });
            var comments = new List<string>();
            foreach (Disturbance d in _list) comments.Add(d.Comment);
            // The comment lists hold one blank comment while the list is empty (the Comment key edits row 0).
            if (comments.Count == 0) comments.Add(string.Empty);
            _data.SafeGet<SAListParameter<string>>(NameStrings.DistListComment).Value = new SAListValue<string>(comments);
            _data.SafeGet<SAListParameter<string>>(NameStrings.UnsortedDistListComment).Value = new SAListValue<string>(comments);
            IIntParameter selected = _data.SafeGet<IIntParameter>(NameStrings.SelectedDist);
            if (selected.Value > _list.Count) selected.Value = _list.Count;
            _data.SafeGet<IIntParameter>(NameStrings.NumberOfDists).Value = _list.Count;
        }

        private Disturbance At(int number) {
            return number >= 1 && number <= _list.Count ? _list[number - 1] : null;
        }

        /// <summary>Start time (s) of disturbance number (from 1); 0 when there is none.</summary>
        public double GetDistTime(int number) { Disturbance d = At(number); return d == null ? 0 : d.Time; }
        public double GetDistDuration(int number) { Disturbance d = At(number); return d == null ? 0 : d.Duration; }
        public string GetDistType(int number) { Disturbance d = At(number); return d == null ? string.Empty : d.IsClick ? "Click" : "Continuous"; }
        public double GetDistAmplitude(int number, int detector) { Disturbance d = At(number); return d == null ? 0 : d.Levels[detector]; }
        public string GetDistComment(int number) { Disturbance d = At(number); return d == null ? string.Empty : d.Comment; }

        /// <summary>Puts the selected disturbance in the middle of the time axis.</summary>
        public void AdjustXRef() {
            Disturbance d = At(_data.SafeGet<IIntParameter>(NameStrings.SelectedDist).Value);
            if (d == null)
                return;
            ITimeParameter scale = _data.SafeGet<ITimeParameter>(NameStrings.XScalePerDiv);
            _data.SafeGet<ITimeParameter>(NameStrings.XRefLevel).Value = Math.Max(0, d.Time - 5 * scale.Value);
        }

        /// <summary>Empties the list.</summary>
        public void Clear() {
            _list = new List<Disturbance>();
            Publish();
        }
    }
}
