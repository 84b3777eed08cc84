// Stand-in for the host's third-order intercept measurement: two tones at the set lower and upper
// tone frequencies, their third-order products at 2f1-f2 and 2f2-f1 from a front end whose input
// intercept rises with the attenuation; the trace is swept across the set center and span, and
// the results are measured again after every change of a setting they depend on.
using System;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Toi {
    public class ToiMeasurement : SweptMeasurementBase {
        /// <summary>Level of each tone at the input, dBm.</summary>
        public const double ToneLevel = -20;
        /// <summary>Input third-order intercept of the front end with no attenuation, dBm.</summary>
        public const double FrontEndIntercept = 15;
        private const double NoiseFloor = -110;

        private readonly ToiResults _results = new ToiResults();

        public ToiMeasurement() : base("TOI") {
            IDataDictionary d = DataDictionary;
            double center = 1e9;
            ((IFrequencyParameter)d["Center Frequency"]).Value = center;
            ((IFrequencyParameter)d["Span"]).Value = 10e6;
            GpsaParameters.Freq(d, "Lower Tone", center - 1e6, GpsaParameters.MinFrequency, GpsaParameters.MaxFrequency);
            GpsaParameters.Bool(d, "Lower Tone Auto", true);
            GpsaParameters.Freq(d, "Upper Tone", center + 1e6, GpsaParameters.MinFrequency, GpsaParameters.MaxFrequency);
            GpsaParameters.Bool(d, "Upper Tone Auto", true);
            GpsaParameters.Bool(d, "ZeroSpanMeasurement", false);
            GpsaParameters.Freq(d, "ZeroSpanRBW", 10e3, 1, 8e6);
            GpsaParameters.Bool(d, "ZeroSpanRBWAuto", true);
            GpsaParameters.Time(d, "DwellTime", 0.01, 1e-6, 60);
            GpsaParameters.Bool(d, "DwellTimeAuto", true);
            GpsaParameters.Double(d, "Span Rbw Ratio", 106, 2, 10000);
            GpsaParameters.Bool(d, "Span Rbw Ratio Auto", true);
            GpsaParameters.Bool(d, "ScreenAnnotState", true);
            GpsaParameters.Bool(d, "GraticuleState", true);
            GpsaParameters.Bool(d, "DirtyMarker", false);
            GpsaParameters.Amp(d, "UnitConversionForYAxisUnit", 0, -1000, 1000);
            if (d["Video Trigger Level"] == null)
                GpsaParameters.Amp(d, "Video Trigger Level", -25, -170, 30);
            if (d["Center Frequency UI"] == null)
                d["Center Frequency UI"] = d["Center Frequency"];
            // The graph reads the swept video bandwidth under this name: the same parameter.
            if (d["Video Bandwidth"] == null)
                d["Video Bandwidth"] = d["Video Band Width"];
            GpsaParameters.Enum(d, "YReferencePosition", YRefPosition.Top);
            d["Average Mode"] = new ExpRepeatParameter("Average Mode", ExpRepeatParameter.ExpRepeat.Exponential);
            d["m_autoTune"] = new ImmediateAction("m_autoTune", new System.Threading.ThreadStart(AutoTune));
            // The video bandwidth settings under the names the TOI screen reads.
            string[,] names = { { "Video Bandwidth", "Video Band Width" }, { "Video Bandwidth Auto", "VbwMode" },
                { "Video Bandwidth Resolution Bandwidth Ratio", "VbwRbwRatio" }, { "Video Bandwidth Resolution Bandwidth Auto", "VbwRbwMode" } };
            for (int i = 0; i < names.GetLength(0); i++)
                if (d[names[i, 0]] == null)
                    d[names[i, 0]] = d[names[i, 1]];
            d["Metrics"] = _results;
            RememberPresets();
            Follow((s, e) => Measure(), "Center Frequency", "Span", "Lower Tone", "Upper Tone", "Mechanical Atten",
                "Sweep Points", "ZeroSpanMeasurement", "Resolution Band Width");
            Measure();
        }

        public ToiResults Results { get { return _results; } }

        /// <summary>Auto tune: centers on the two tones with a span that shows both products.</summary>
        private void AutoTune() {
            double low = Number("Lower Tone"), high = Number("Upper Tone");
            ((IFrequencyParameter)DataDictionary["Center Frequency"]).Value = (low + high) / 2;
            ((IFrequencyParameter)DataDictionary["Span"]).Value = Math.Max(4 * Math.Abs(high - low), 1e3);
        }

        /// <summary>One measurement: the tones, their products and the trace from the present settings.</summary>
        public void Measure() {
            double f1 = Number("Lower Tone"), f2 = Number("Upper Tone");
            double iip3 = FrontEndIntercept + Number("Mechanical Atten");
            double product = 3 * ToneLevel - 2 * iip3;
            ToiResults.ToneData[] tones = new ToiResults.ToneData[4];
            double[] freqs = { 2 * f1 - f2, f1, f2, 2 * f2 - f1 };
            double[] levels = { product, ToneLevel, ToneLevel, product };
            for (int i = 0; i < 4; i++) {
                tones[i].Frequency = freqs[i];
                tones[i].Amplitude = levels[i];
                tones[i].RelativeAmplitude = levels[i] - ToneLevel;
                // The intercept read from each product: tone level plus half the products' distance below it.
                tones[i].Toi = (i == 0 || i == 3) ? ToneLevel + (ToneLevel - levels[i]) / 2 : double.NaN;
            }
            int points = Math.Max(2, (int)Number("Sweep Points"));
            double center = Number("Center Frequency"), span = Number("Span");
            double rbw = Math.Max(1, Number("Resolution Band Width"));
            double[] x = new double[points], y = new double[points];
            for (int p = 0; p < points; p++) {
                x[p] = center - span / 2 + span * p / (points - 1);
                double power = Math.Pow(10, NoiseFloor / 10);
                for (int i = 0; i < 4; i++) {
                    double dist = (x[p] - freqs[i]) / rbw;
                    power += Math.Pow(10, levels[i] / 10) * Math.Exp(-2.77 * dist * dist);
                }
                y[p] = 10 * Math.Log10(power);
            }
            bool zeroSpan = DataDictionary["ZeroSpanMeasurement"] is IBooleanParameter z && z.Value;
            _results.Complete(x, y, tones, zeroSpan);
        }
    }
}
