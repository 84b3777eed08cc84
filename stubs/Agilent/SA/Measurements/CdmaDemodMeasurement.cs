// Stand-in for the host's cdma2000 and 1xEV-DO demodulation measurements' common part: the
// front end settings (frequency, amplitude, input, trigger, averaging, as the swept measurement
// holds them), the twelve markers, and the measurement's own settings added by kind. Results
// are computed from those settings by each measurement (Compute).
using System;
using System.Collections;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements {
    public abstract class CdmaDemodMeasurement : MeasurementBase {
        public const int MarkerCount = 12;

        protected CdmaDemodMeasurement(string name) : base(name) {
            // The front end settings are the instrument's, shared with the swept measurement.
            GPSAMeasurement swept = new GPSAMeasurement();
            foreach (string n in ((DataDictionary)swept.DataDictionary).Names)
                DataDictionary[n] = swept.DataDictionary[n];
            foreach (DictionaryEntry e in swept.ParamGroups)
                ParamGroups[e.Key] = e.Value;
            IDataDictionary d = DataDictionary;
            // These measurements start free running (the measurement bar names it FreeRun).
            ((IParameter)d["TriggerSource"]).Value = Agilent.SA.Types.TriggerSource.FreeRun;
            GpsaParameters.Enum(d, "RadioStd", Agilent.SA.Types.RadioStandard.None);
            GpsaParameters.Int(d, "SelectedMarker", 1, 1, MarkerCount);
            d["MarkerState"] = new BooleanParameterArray("MarkerState", MarkerCount, false);
            d["MarkerXValue"] = new DoubleParameterArray("MarkerXValue", MarkerCount, 0, -1e12, 1e12);
            d["MarkerYValue"] = new AmplitudeParameterArray("MarkerYValue", MarkerCount, 0, -1e12, 1e12);
            d["ReferenceTo"] = NextMarkers("ReferenceTo");
            d["MarkerTypeEnum"] = new EnumParameterArray("MarkerTypeEnum", MarkerCount, typeof(MarkerDepInfos.MarkerType), MarkerDepInfos.MarkerType.Off);
            GpsaParameters.Bool(d, "DirtyMarker", false);
        }

        /// <summary>Has IsAnyMarkerOn follow the markers' states: whether any marker is on, which the views read to move
        /// their markers and readouts with new results.</summary>
        protected void FollowAnyMarkerOn() {
            IDataDictionary d = DataDictionary;
            IBooleanParameterArray states = (IBooleanParameterArray)d["MarkerState"];
            for (int i = 0; i < MarkerCount; i++)
                states[i].AfterValueChanged += (s, e) => {
                    bool any = false;
                    for (int k = 0; k < MarkerCount; k++) any |= states[k].Value;
                    ((IBooleanParameter)d["IsAnyMarkerOn"]).Value = any;
                };
        }

        /// <summary>A marker array of references that each start at the next marker (the last at the first), as the views number them.</summary>
        protected static IntParameterArray NextMarkers(string name) {
            IntParameterArray references = new IntParameterArray(name, MarkerCount, 1, 1, MarkerCount);
            for (int i = 0; i < MarkerCount; i++) references[i].Value = (i + 1) % MarkerCount + 1;
            return references;
        }

        /// <summary>The reference marker (0-based, another marker) of a delta marker; -1 for a marker that reads its own value.</summary>
        protected int DeltaReference(int marker, string typeName, string referenceName) {
            IDataDictionary d = DataDictionary;
            if ((MarkerDepInfos.MarkerType)((IEnumParameterArray)d[typeName])[marker].Value != MarkerDepInfos.MarkerType.Delta) return -1;
            int reference = ((IIntParameterArray)d[referenceName])[marker].Value - 1;
            return reference >= 0 && reference < MarkerCount && reference != marker ? reference : -1;
        }

        /// <summary>The position and value of the point of its trace a marker (0-based) stands on; false for none.</summary>
        protected delegate bool MarkerPoint(int marker, out double x, out double y);

        /// <summary>Writes the point a marker (0-based) stands on as its value (yName) and position (xName as its readout reads
        /// it, absName where its graph places it), a delta marker's value and position less those of its reference marker;
        /// false where it stands on no point.</summary>
        protected bool WriteMarkerPoint(int marker, string typeName, string referenceName, string yName, string xName, string absName, MarkerPoint point) {
            IDataDictionary d = DataDictionary;
            double x, y, fromX, fromY;
            if (!point(marker, out x, out y)) return false;
            int reference = DeltaReference(marker, typeName, referenceName);
            if (reference >= 0 && point(reference, out fromX, out fromY)) { x -= fromX; y -= fromY; } else fromX = 0;
            ((IDoubleParameterArray)d[yName])[marker].Value = y;
            ((IDoubleParameterArray)d[xName])[marker].Value = x;
            ((IDoubleParameterArray)d[absName])[marker].Value = x + fromX;
            return true;
        }

        /// <summary>
        /// Has a marker that turns Delta put its reference marker on, on its trace and at its point (the trace index in
        /// indexName), so the delta reads 0 there until it moves; place(marker) then writes a marker's position and value
        /// anew, a delta marker's as its difference from its reference. A marker that turns back reads its own value.
        /// </summary>
        protected void FollowDeltaMarkers(string typeName, string referenceName, string traceName, string indexName, Action<int> place) {
            IDataDictionary d = DataDictionary;
            IEnumParameterArray types = (IEnumParameterArray)d[typeName], traces = (IEnumParameterArray)d[traceName];
            IDoubleParameterArray index = (IDoubleParameterArray)d[indexName];
            for (int i = 0; i < MarkerCount; i++) {
                int marker = i;
                types[i].AfterValueChanged += (s, e) => {
                    int reference = DeltaReference(marker, typeName, referenceName);
                    if (reference >= 0) {
                        if (!Equals(traces[reference].Value, traces[marker].Value)) traces[reference].Value = traces[marker].Value;
                        index[reference].Value = index[marker].Value;
                        // A polar marker stands at its chip: the reference at the same.
                        foreach (string chip in new[] { "MarkerChip", "MarkerInChip" })
                            if (d.Contains(chip)) ((IDoubleParameterArray)d[chip])[reference].Value = ((IDoubleParameterArray)d[chip])[marker].Value;
                        if ((MarkerDepInfos.MarkerType)types[reference].Value == MarkerDepInfos.MarkerType.Off) types[reference].Value = MarkerDepInfos.MarkerType.Normal;
                        ((IBooleanParameterArray)d["MarkerState"])[reference].Value = true;
                        place(reference);
                    }
                    place(marker);
                };
            }
        }

        /// <summary>
        /// Has each marker's search (the point of its trace it writes into indexName) give the marker its value (yName) and
        /// position (xName as its readout reads them, absName where its graph places it), read from the list points(marker)
        /// gives (null for a trace whose handler places its marker itself, as the polar one), a delta marker's less those of
        /// its reference marker, anew when its trace changes; a marker that turns Delta puts its reference on at its point. The returned action places a
        /// marker (0-based) anew, as new results call for.
        /// </summary>
        protected Action<int> FollowMarkerPoints(string indexName, string xName, string absName, string yName, Func<int, double[]> points) {
            IDataDictionary d = DataDictionary;
            IDoubleParameterArray index = (IDoubleParameterArray)d[indexName], xs = (IDoubleParameterArray)d[xName], abs = (IDoubleParameterArray)d[absName], ys = (IDoubleParameterArray)d[yName];
            Action<int> place = m => {
                double[] t = points(m);
                int at = (int)Math.Round(index[m].Value), reference = DeltaReference(m, "MarkerTypeEnum", "ReferenceTo");
                if (t == null || at < 0 || at >= t.Length) return;
                double x = at, y = t[at];
                double[] r = reference < 0 ? null : points(reference);
                int from = reference < 0 ? -1 : (int)Math.Round(index[reference].Value);
                if (r != null && from >= 0 && from < r.Length) { x -= from; y -= r[from]; }
                ys[m].Value = y;
                xs[m].Value = x;
                abs[m].Value = at;
            };
            IEnumParameterArray traces = (IEnumParameterArray)d["MarkerTraceEnum"];
            for (int i = 0; i < MarkerCount; i++) {
                int marker = i;
                index[i].AfterValueChanged += (s, e) => place(marker);
                traces[i].AfterValueChanged += (s, e) => place(marker);
                // The graph places a marker at its point: a handler's reset of that place (to 0 when the marker's trace changes, as
                // a delta marker's reference does) is put back.
                abs[i].AfterValueChanged += (s, e) => { if (abs[marker].Value != Math.Round(index[marker].Value)) place(marker); };
            }
            FollowDeltaMarkers("MarkerTypeEnum", "ReferenceTo", "MarkerTraceEnum", indexName, place);
            return place;
        }

        /// <summary>Has redraw run whenever a marker of the named arrays is turned on, moved or retyped: the measurement runs on (free
        /// run), so the results that come next show it.</summary>
        protected void RedrawOnMarkerChange(Action redraw, params string[] names) {
            foreach (string n in names)
                foreach (IDataObject marker in (IEnumerable)DataDictionary[n])
                    marker.AfterValueChanged += (s, e) => redraw();
        }

        /// <summary>Has each marker's value (yName) read as a plain number, to two decimals: its readout writes the unit (%, deg) after it.</summary>
        protected void PlainMarkerValues(string yName) {
            foreach (NumericParameter<double> y in (IEnumerable)DataDictionary[yName])
                y.FormatString = "{0:F2}";
        }

        /// <summary>The lock that a view holds while it reads the results.</summary>
        public object SyncRoot { get { return DisplaySyncRoot; } }

        /// <summary>
        /// Adds settings by kind: B bool, I int, D double, F frequency, T time, A amplitude,
        /// R relative amplitude, S string; a trailing [] makes an array of MarkerCount. A name
        /// the front end already holds keeps its setting.
        /// </summary>
        protected void Add(string kind, params string[] names) {
            IDataDictionary d = DataDictionary;
            foreach (string n in names) {
                if (d.Contains(n))
                    continue;
                switch (kind) {
                    case "B": GpsaParameters.Bool(d, n, false); break;
                    case "I": GpsaParameters.Int(d, n, 0, 0, 100000); break;
                    case "D": GpsaParameters.Double(d, n, 0, -1e9, 1e9); break;
                    case "F": GpsaParameters.Freq(d, n, 1e6, 0, 26.5e9); break;
                    case "T": GpsaParameters.Time(d, n, 1e-3, 0, 100); break;
                    case "A": GpsaParameters.Amp(d, n, -10, -200, 100); break;
                    case "R": GpsaParameters.Rel(d, n, 10, -200, 200); break;
                    case "S": GpsaParameters.Str(d, n, string.Empty); break;
                    case "B[]": d[n] = new BooleanParameterArray(n, MarkerCount, false); break;
                    case "I[]": d[n] = new IntParameterArray(n, MarkerCount, 0, 0, 100000); break;
                    case "D[]": d[n] = new DoubleParameterArray(n, MarkerCount, 0, -1e9, 1e9); break;
                    case "F[]": d[n] = new FrequencyParameterArray(n, MarkerCount, 1e6, 0, 26.5e9); break;
                    case "T[]": d[n] = new TimeParameterArray(n, MarkerCount, 1e-3, 0, 100); break;
                    case "A[]": d[n] = new AmplitudeParameterArray(n, MarkerCount, -10, -200, 100); break;
                    case "R[]": d[n] = new RelativeAmplitudeParameterArray(n, MarkerCount, 10, -200, 200); break;
                    default: throw new ArgumentException("no parameter kind " + kind);
                }
            }
        }

        /// <summary>Adds an enum setting that starts at value.</summary>
        protected void Choice(string name, object value) {
            GpsaParameters.Enum(DataDictionary, name, value);
        }

        /// <summary>Adds an On/Off setting that starts Off.</summary>
        protected void OnOff(string name) {
            if (!DataDictionary.Contains(name))
                GpsaParameters.Put(DataDictionary, new OnOffParameter(name, OnOffValue.Off));
        }

        /// <summary>Adds an enum array of MarkerCount that starts at value.</summary>
        protected void Choices(string name, object value) {
            DataDictionary[name] = new EnumParameterArray(name, MarkerCount, value.GetType(), value);
        }

        /// <summary>Adds the one-based copy of the marker trace array (each marker's trace member plus one), which follows its markers' traces.</summary>
        protected void FakeTraces(string traceName, string fakeName) {
            IEnumParameterArray traces = (IEnumParameterArray)DataDictionary[traceName];
            IntParameterArray fake = new IntParameterArray(fakeName, MarkerCount, 1, 1, 1000);
            DataDictionary[fakeName] = fake;
            for (int i = 0; i < MarkerCount; i++) {
                IEnumParameter trace = traces[i];
                IntParameter one = fake[i];
                one.Value = Convert.ToInt32(trace.Value) + 1;
                trace.AfterValueChanged += (s, e) => one.Value = Convert.ToInt32(trace.Value) + 1;
            }
        }

        /// <summary>A result trace (list of values).</summary>
        protected SAListParameter<float> Trace(string name) {
            SAListParameter<float> p = new SAListParameter<float>(name);
            DataDictionary[name] = p;
            return p;
        }

        protected IParameter Param(string name) {
            return (IParameter)DataDictionary[name];
        }

        protected double Number(string name) {
            return Convert.ToDouble(((IParameter)DataDictionary[name]).Value);
        }
    }
}
