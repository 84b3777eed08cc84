// Stand-in for the host's harmonics measurement: a fundamental at the set frequency and its
// harmonics from a front end whose distortion falls as the attenuation rises; each harmonic is
// measured at its multiple of the fundamental, or, with the range table on, at the frequency and
// state of its row of the table (edited through the Range Table keys). The results are measured
// again after every change of a setting they depend on.
using System;
using System.Threading;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Harmonics {
    public class HarmonicsMeasurement : SweptMeasurementBase {
        /// <summary>Level of the fundamental at the input, dBm.</summary>
        public const double FundamentalLevel = -10;
        /// <summary>Harmonic intercept of the front end with no attenuation, dBm.</summary>
        public const double FrontEndIntercept = 35;
        public const int MaxHarmonics = 10;
        private const double NoiseFloor = -110;

        /// <summary>One row of the range table.</summary>
        public struct RangeRow {
            public bool State;
            public double Frequency;
            public double Rbw;
            public double DwellTime;
        }

        private readonly HarmonicsResults _results = new HarmonicsResults();
        private readonly RangeRow[] _table = new RangeRow[MaxHarmonics];
        private bool _loadingRow;

        public HarmonicsMeasurement() : base("Harmonics") {
            IDataDictionary d = DataDictionary;
            GpsaParameters.Freq(d, "Fundamental", 1e9, GpsaParameters.MinFrequency, GpsaParameters.MaxFrequency);
            GpsaParameters.Bool(d, "FundamentalAuto", false);
            GpsaParameters.Freq(d, "FrequencyStep", 1e6, 1, GpsaParameters.MaxFrequency);
            GpsaParameters.Int(d, "Harmonics", MaxHarmonics, 2, MaxHarmonics);
            GpsaParameters.Bool(d, "RangeTableState", false);
            GpsaParameters.Int(d, "Range Harmonic", 1, 1, MaxHarmonics);
            GpsaParameters.Bool(d, "Range Tone State", true);
            GpsaParameters.Freq(d, "Range Tone Frequency", 1e9, GpsaParameters.MinFrequency, GpsaParameters.MaxFrequency);
            GpsaParameters.Freq(d, "Range Tone RBW", 1e3, 1, 8e6);
            GpsaParameters.Time(d, "Range Tone Dwell Time", 0.01, 1e-6, 60);
            GpsaParameters.Time(d, "DwellTime", 0.01, 1e-6, 60);
            GpsaParameters.Bool(d, "DwellTimeAuto", true);
            GpsaParameters.Bool(d, "ScreenAnnotState", true);
            GpsaParameters.Bool(d, "GraticuleState", true);
            GpsaParameters.Bool(d, "DirtyMarker", false);
            if (d["Video Trigger Level"] == null)
                GpsaParameters.Amp(d, "Video Trigger Level", -25, -170, 30);
            GpsaParameters.Enum(d, "YReferencePosition", YRefPosition.Top);
            d["Average Mode"] = new ExpRepeatParameter("Average Mode", ExpRepeatParameter.ExpRepeat.Exponential);
            d["m_autoFillRangeTable"] = new ImmediateAction("m_autoFillRangeTable", new ThreadStart(AutoFillRangeTable));
            d["Metrics"] = _results;
            AutoFillRangeTable();
            RememberPresets();
            Follow((s, e) => LoadRow(), "Range Harmonic");
            Follow((s, e) => StoreRow(), "Range Tone State", "Range Tone Frequency", "Range Tone RBW", "Range Tone Dwell Time");
            Follow((s, e) => Measure(), "Fundamental", "Harmonics", "RangeTableState", "Mechanical Atten");
            Measure();
        }

        public HarmonicsResults Results { get { return _results; } }

        /// <summary>The range table's row of harmonic number (1 = the fundamental).</summary>
        public RangeRow Row(int harmonic) { return _table[harmonic - 1]; }

        /// <summary>Auto fill: each row at its multiple of the fundamental, on for the harmonics measured, with the present RBW and dwell time.</summary>
        private void AutoFillRangeTable() {
            double f0 = Number("Fundamental");
            for (int n = 1; n <= MaxHarmonics; n++) {
                _table[n - 1].Frequency = Math.Min(n * f0, GpsaParameters.MaxFrequency);
                _table[n - 1].State = n <= Number("Harmonics") && n * f0 <= GpsaParameters.MaxFrequency;
                _table[n - 1].Rbw = Math.Max(1, Number("Resolution Band Width"));
                _table[n - 1].DwellTime = Number("DwellTime");
            }
            LoadRow();
            Measure();
        }

        // The Range Tone keys show the selected harmonic's row.
        private void LoadRow() {
            RangeRow row = _table[(int)Number("Range Harmonic") - 1];
            _loadingRow = true;
            ((IBooleanParameter)DataDictionary["Range Tone State"]).Value = row.State;
            ((IFrequencyParameter)DataDictionary["Range Tone Frequency"]).Value = row.Frequency;
            ((IFrequencyParameter)DataDictionary["Range Tone RBW"]).Value = row.Rbw;
            ((ITimeParameter)DataDictionary["Range Tone Dwell Time"]).Value = row.DwellTime;
            _loadingRow = false;
        }

        // An edit of a Range Tone key goes into the selected harmonic's row.
        private void StoreRow() {
            if (_loadingRow) return;
            int i = (int)Number("Range Harmonic") - 1;
            _table[i].State = ((IBooleanParameter)DataDictionary["Range Tone State"]).Value;
            _table[i].Frequency = Number("Range Tone Frequency");
            _table[i].Rbw = Number("Range Tone RBW");
            _table[i].DwellTime = Number("Range Tone Dwell Time");
            Measure();
        }

        /// <summary>One measurement: the level of each harmonic measured and its segment of the trace.</summary>
        public void Measure() {
            if (_results == null || DataDictionary["Range Harmonic"] == null) return;
            double f0 = Number("Fundamental");
            bool useTable = ((IBooleanParameter)DataDictionary["RangeTableState"]).Value;
            int count = useTable ? MaxHarmonics : (int)Number("Harmonics");
            double intercept = FrontEndIntercept + Number("Mechanical Atten");
            var list = new System.Collections.Generic.List<HarmonicsResults.HarmonicData>();
            for (int n = 1; n <= count; n++) {
                double freq = useTable ? _table[n - 1].Frequency : n * f0;
                if ((useTable && !_table[n - 1].State) || freq > GpsaParameters.MaxFrequency) continue;
                // The n-th harmonic falls n-1 times the distance from the fundamental to the intercept.
                double level = n == 1 ? FundamentalLevel : FundamentalLevel - (n - 1) * (intercept - FundamentalLevel);
                // Measured where the table tunes: off its multiple of the fundamental only the noise is seen.
                if (Math.Abs(freq - n * f0) > Math.Max(1, useTable ? _table[n - 1].Rbw : Number("Resolution Band Width")))
                    level = double.NegativeInfinity;
                double measured = 10 * Math.Log10(Math.Pow(10, level / 10) + Math.Pow(10, NoiseFloor / 10));
                list.Add(new HarmonicsResults.HarmonicData { Number = n, Frequency = freq, Amplitude = measured });
            }
            HarmonicsResults.HarmonicData[] harmonics = list.ToArray();
            double reference = harmonics.Length > 0 && harmonics[0].Number == 1 ? harmonics[0].Amplitude : double.NaN;
            double[] y = new double[harmonics.Length * HarmonicsResults.PointsPerSegment];
            for (int i = 0; i < harmonics.Length; i++) {
                harmonics[i].RelativeAmplitude = harmonics[i].Amplitude - reference;
                for (int p = 0; p < HarmonicsResults.PointsPerSegment; p++)
                    y[i * HarmonicsResults.PointsPerSegment + p] = harmonics[i].Amplitude;
            }
            _results.Complete(harmonics, y);
        }
    }
}
