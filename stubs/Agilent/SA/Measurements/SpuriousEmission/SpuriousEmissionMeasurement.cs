// Stand-in for the host's spurious emission measurement: a range table of 20 frequency ranges (on or off,
// start and stop, RBW, VBW, points, sweep time, detectors, start and stop limits, peak threshold and
// excursion); each range on is swept across its own span as the spectrum of a -10 dBm carrier at the center
// frequency, with its harmonics 60 dB and more below it, above the noise floor of the range's RBW; the spurs
// are the peaks above the threshold that stand out by the excursion, each judged against the range's limit
// at its frequency. The report holds every spur, or only the failing ones in the limit test mode.
// MSR: a range set by offsets on one side of the operating band; digital video: limits relative to the channel mean power.
using System;
using System.Collections;
using Agilent.SA.InstInterfaces;
using Agilent.SA.MAC.SpuriousEmissionEngine;
using Agilent.SA.Measurements.ChannelPower;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.SpuriousEmission {
    public class SpuriousEmissionMeasurement : ChpMeasurementBase {
        private const int Ranges = SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges;

        public SpuriousEmissionMeasurement() : this(MeasMode.SpuriousEmissions) { }

        /// <summary>The digital video mode named modeName: its channel plan, and the channel mean power the range limits are relative to.</summary>
        public SpuriousEmissionMeasurement(MeasMode mode, string modeName) : this(mode) {
            Ccdf.CcdfMeasurement.AddChannelPlan(DataDictionary, modeName);
            GpsaParameters.Amp(DataDictionary, SpuriousEmissionNameStrings.CHMeanPowerForDVBTH, 0, -200, 100).AfterValueChanged += (s, e) => Compute();
            Compute();
        }

        public SpuriousEmissionMeasurement(MeasMode mode) : base(mode, 10e6, 3.84e6) {
            MeasurementMode = mode;
            IDataDictionary d = DataDictionary;
            // The table: three ranges on at preset, below, around and above the carrier.
            double[] start = { 9e3, 150e3, 30e6 }, stop = { 150e3, 30e6, 3e9 }, rbw = { 1e3, 10e3, 1e6 };
            BooleanParameterArray state = new BooleanParameterArray(SpuriousEmissionNameStrings.RangeStateArray, Ranges, false);
            FrequencyParameterArray starts = new FrequencyParameterArray(SpuriousEmissionNameStrings.RangeStartFrequencyArray, Ranges, 1e9, 0, 50e9);
            FrequencyParameterArray stops = new FrequencyParameterArray(SpuriousEmissionNameStrings.RangeStopFrequencyArray, Ranges, 2e9, 0, 50e9);
            FrequencyParameterArray rbws = new FrequencyParameterArray(SpuriousEmissionNameStrings.RangeResBwArray, Ranges, 1e6, 1, 8e6);
            for (int i = 0; i < start.Length; i++) {
                state[i].Value = true;
                starts[i].Value = start[i];
                stops[i].Value = stop[i];
                rbws[i].Value = rbw[i];
            }
            foreach (IParameterArray table in new IParameterArray[] { state, starts, stops, rbws,
                new FrequencyParameterArray(SpuriousEmissionNameStrings.RnageVideoBwArray, Ranges, 3e6, 1, 50e6),
                new EnumParameterArray(SpuriousEmissionNameStrings.RangeFilterTypeArray, Ranges, typeof(FilterType), FilterType.Gaussian),
                new EnumParameterArray(SpuriousEmissionNameStrings.RangeDetector1Array, Ranges, typeof(Detector1Selection), Detector1Selection.Peak),
                new EnumParameterArray(SpuriousEmissionNameStrings.RangeDetector2Array, Ranges, typeof(Detector2Selection), Detector2Selection.Off),
                new TimeParameterArray(SpuriousEmissionNameStrings.RangeSweepTimeArray, Ranges, 0.1, 1e-6, 4000),
                new IntParameterArray(SpuriousEmissionNameStrings.RangePointsArray, Ranges, 601, 1, 100001),
                new IntParameterArray(SpuriousEmissionNameStrings.RangeNumberOfValidPointsArray, Ranges, 601, 0, 100001),
                new AmplitudeParameterArray(SpuriousEmissionNameStrings.RangeStartLimitArray, Ranges, -36, -200, 100),
                new AmplitudeParameterArray(SpuriousEmissionNameStrings.RangeStopLimitArray, Ranges, -36, -200, 100),
                new AmplitudeParameterArray(SpuriousEmissionNameStrings.RangePeakThresholdArray, Ranges, -90, -200, 100),
                new RelativeAmplitudeParameterArray(SpuriousEmissionNameStrings.RangePeakExcursionArray, Ranges, 6, 0, 100),
                new RelativeAmplitudeParameterArray(SpuriousEmissionNameStrings.RangeAttenuationArray, Ranges, 10, 0, 70),
                new AmplitudeParameterArray(SpuriousEmissionNameStrings.RangeRfPowerRangeArray, Ranges, -10, -200, 100),
                new EnumParameterArray(SpuriousEmissionNameStrings.SweepTypeArray, Ranges, typeof(Agilent.SA.Types.AcquisitionTech), Agilent.SA.Types.AcquisitionTech.Swept),
                new EnumParameterArray(SpuriousEmissionNameStrings.SweepTypeActualArray, Ranges, typeof(Agilent.SA.Types.AcquisitionTech), Agilent.SA.Types.AcquisitionTech.Swept) })
                d[((dynamic)table).Name] = table;
            foreach (string auto in new[] { SpuriousEmissionNameStrings.RangeResBwModeArray, SpuriousEmissionNameStrings.RangeVideoBwModeArray, SpuriousEmissionNameStrings.RangeSweepTimeModeArray,
                SpuriousEmissionNameStrings.RangePointsModeArray, SpuriousEmissionNameStrings.RangeLimitModeArray, SpuriousEmissionNameStrings.RangeAttenuationModeArray, SpuriousEmissionNameStrings.RangeIfGainAutoArray,
                SpuriousEmissionNameStrings.RangeRfPowerRangeModeArray })
                d[auto] = new BooleanParameterArray(auto, Ranges, true);
            d[SpuriousEmissionNameStrings.RangeIfGainStateArray] = new BooleanParameterArray(SpuriousEmissionNameStrings.RangeIfGainStateArray, Ranges, false);
            d[SpuriousEmissionNameStrings.RangeStartFrequencyUIArray] = starts;
            d[SpuriousEmissionNameStrings.RangeStopFrequencyUIArray] = stops;
            d[SpuriousEmissionNameStrings.ResultTrace1Array] = new SAListParameterArray<float>(SpuriousEmissionNameStrings.ResultTrace1Array, Ranges);
            d[SpuriousEmissionNameStrings.ResultTrace2Array] = new SAListParameterArray<float>(SpuriousEmissionNameStrings.ResultTrace2Array, Ranges);
            d[SpuriousEmissionNameStrings.LimitLineArray] = new SAListParameterArray<float>(SpuriousEmissionNameStrings.LimitLineArray, Ranges);
            d[SpuriousEmissionNameStrings.MergedTrace] = new SAListParameter<float>(SpuriousEmissionNameStrings.MergedTrace);
            d[SpuriousEmissionNameStrings.MergedLimitLine] = new SAListParameter<float>(SpuriousEmissionNameStrings.MergedLimitLine);
            d[SpuriousEmissionNameStrings.ZeroSpanTrace] = new SAListParameter<float>(SpuriousEmissionNameStrings.ZeroSpanTrace);
            d[SpuriousEmissionNameStrings.ZeroSpanSyncTrace] = new SAListParameter<float>(SpuriousEmissionNameStrings.ZeroSpanSyncTrace);
            GpsaParameters.Int(d, SpuriousEmissionNameStrings.SelectedRangeNumber, 1, 1, Ranges);
            GpsaParameters.Int(d, SpuriousEmissionNameStrings.Spur, 1, 1, 200);
            GpsaParameters.Int(d, SpuriousEmissionNameStrings.NumberOfSpur, 0, 0, 200);
            GpsaParameters.Enum(d, SpuriousEmissionNameStrings.ViewSelection, ViewSelection.Results);
            GpsaParameters.Enum(d, SpuriousEmissionNameStrings.ReportModeSelection, ReportMode.AllSpurs);
            GpsaParameters.Enum(d, SpuriousEmissionNameStrings.MeasType, MeasTypeSelection.Examine);
            GpsaParameters.Enum(d, SpuriousEmissionNameStrings.AutoSweepTimeRules, AutoSweepTimeRulesSelection.NormalWide);
            GpsaParameters.Bool(d, SpuriousEmissionNameStrings.SweepTypeAuto, true);
            // The range table's page shown (1 to 3, as the range table menu numbers its pages), and the span of all ranges on (the merged view).
            GpsaParameters.Int(d, SpuriousEmissionNameStrings.RangeTableSelection, 1, 1, 3);
            GpsaParameters.Freq(d, SpuriousEmissionNameStrings.MinStartFrequency, 9e3, 0, 50e9);
            GpsaParameters.Freq(d, SpuriousEmissionNameStrings.MaxStopFrequency, 3e9, 0, 50e9);
            GpsaParameters.Bool(d, SpuriousEmissionNameStrings.AutoScaling, true);
            GpsaParameters.Amp(d, SpuriousEmissionNameStrings.UnitConversionForYAxisUnit, 0, -1000, 1000);
            GpsaParameters.Bool(d, "LimitTestResult", true);
            // The carrier the multi-carrier screens refer to: the one measured, at the center frequency.
            d["CarrierRefFreq"] = d["Center Frequency"];
            if (mode == MeasMode.X6) AddMsrRanges(d);
            if (d["YRefValue"] == null) d["YRefValue"] = d["Reference Level"];
            GpsaParameters.Rel(d, "YScalePerDiv", 10, 0.1, 20);
            d["MarkerContinuousPeakSearch"] = new BooleanParameterArray("MarkerContinuousPeakSearch", 12, false);
            d["MarkerTypeEnum"] = new EnumParameterArray("MarkerTypeEnum", 12, typeof(MarkerDepInfos.MarkerType), MarkerDepInfos.MarkerType.Normal);
            d["ReferenceTo"] = new IntParameterArray("ReferenceTo", 12, 1, 1, 12);
            GpsaParameters.Int(d, "SelectedMarker", 1, 1, 12);
            GpsaParameters.Bool(d, "CoupleMarkers", false);
            MarkerDataHandler = new SpurMarkerDataHandler(d, ValueAt, t => Tuple.Create(SelectedRange(true), SelectedRange(false)));
            FollowMarkers(d);
            Start();
            // An edit in the range table measures again.
            foreach (string name in new System.Collections.Generic.List<string>(((DataDictionary)d).Names)) {
                IParameterArray table = d[name] as IParameterArray;
                if (!name.StartsWith("Range", StringComparison.Ordinal) || table == null || name == SpuriousEmissionNameStrings.RangeNumberOfValidPointsArray) continue;
                foreach (IParameter element in table)
                    element.AfterValueChanged += (s, e) => Compute();
            }
        }

        /// <summary>The markers' types and references as the handler reads them: each marker refers to the next (the last to the first),
        /// a delta marker leaves its reference where it stood and its X value is its distance from there; each marker's value (a delta's the difference to its reference) follows
        /// its position and the traces.</summary>
        private void FollowMarkers(IDataDictionary d) {
            d["MarkerType"] = d["MarkerTypeEnum"];
            d["MarkerReference"] = d["ReferenceTo"];
            IIntParameterArray reference = (IIntParameterArray)d["ReferenceTo"];
            IDoubleParameterArray x = (IDoubleParameterArray)d["MarkerXValue"];
            bool[] delta = new bool[12];
            for (int i = 0; i < 12; i++) {
                int m = i, r = (i + 1) % 12;
                reference[m].Value = r + 1;
                // A delta marker's distance from its reference may lie either side of it.
                ((FrequencyParameter)x[m]).MinValue = -((FrequencyParameter)x[m]).MaxValue;
                x[m].AfterValueChanged += (s, e) => MarkerValues();
                ((IEnumParameterArray)d["MarkerTypeEnum"])[m].AfterValueChanged += (s, e) => {
                    bool now = MarkerDataHandler.IsDelta(m);
                    if (now && !delta[m] && MarkerDataHandler.GetMarkerState(m)) {
                        x[reference[m].Value - 1].Value = x[m].Value;
                        ((IBooleanParameterArray)d["MarkerState"])[reference[m].Value - 1].Value = true;
                        delta[m] = true;
                        x[m].Value = 0;
                    } else if (!now && delta[m]) {
                        delta[m] = false;
                        x[m].Value += x[reference[m].Value - 1].Value;
                    }
                    MarkerValues();
                };
            }
        }

        private void MarkerValues() {
            IAmplitudeParameterArray y = (IAmplitudeParameterArray)DataDictionary["MarkerYValue"];
            if (MarkerDataHandler == null || y == null) return;
            for (int i = 0; i < y.Size; i++) {
                double value = MarkerDataHandler.GetMarkerAbsYPosition(i);
                if (MarkerDataHandler.GetMarkerType(i) == MarkerDepInfos.MarkerType.Reference)
                    value -= MarkerDataHandler.GetMarkerAbsYPosition(MarkerDataHandler.GetMarkerReference(i));
                if (!double.IsNaN(value)) y[i].Value = value;
            }
        }

        /// <summary>MSR: the carrier configuration of its frequency panel, and a range set by absolute frequencies or by offsets
        /// on one side of the operating band (the base station's maximum RF bandwidth about the carrier reference).</summary>
        private void AddMsrRanges(IDataDictionary d) {
            GpsaParameters.FillLteAdvCarrier(d);
            d["CarrierRefFreq"] = d["Center Frequency"];
            Msr.MsrCarrierParameters.Fill(d, 12);
            EnumParameterArray type = new EnumParameterArray("MsrSpurFrequencyTypeArray", Ranges, typeof(MsrSpurFrequencyType), MsrSpurFrequencyType.Absolute);
            FrequencyParameterArray offStart = new FrequencyParameterArray("MsrSpurOffsetStartFreqArray", Ranges, 10e6, 0, 50e9);
            FrequencyParameterArray offStop = new FrequencyParameterArray("MsrSpurOffsetStopFreqArray", Ranges, 100e6, 0, 50e9);
            EnumParameterArray side = new EnumParameterArray("MsrSpurOffsetSideArray", Ranges, typeof(OffsetSide), OffsetSide.Positive);
            foreach (IParameterArray table in new IParameterArray[] { type, offStart, offStop, side }) {
                d[((dynamic)table).Name] = table;
                for (int r = 0; r < Ranges; r++) {
                    int range = r;
                    table[r].AfterValueChanged += (s, e) => ApplyOffsets(range);
                }
            }
            d["ApplyCarrConfToRangeTableForSpur"] = new ImmediateAction("ApplyCarrConfToRangeTableForSpur", new Action(() => { for (int r = 0; r < Ranges; r++) ApplyOffsets(r); }));
        }

        /// <summary>An offset range's absolute start and stop from its offsets, side and the operating band edges.</summary>
        private void ApplyOffsets(int r) {
            IDataDictionary d = DataDictionary;
            if ((MsrSpurFrequencyType)((IEnumParameterArray)d["MsrSpurFrequencyTypeArray"])[r].Value != MsrSpurFrequencyType.Offset) return;
            double half = ((IFrequencyParameter)d["MaxBsRfBw"]).Value / 2, reference = ((IFrequencyParameter)d["CarrierRefFreq"]).Value;
            double from = ((IFrequencyParameterArray)d["MsrSpurOffsetStartFreqArray"])[r].Value, to = ((IFrequencyParameterArray)d["MsrSpurOffsetStopFreqArray"])[r].Value;
            bool negative = (OffsetSide)((IEnumParameterArray)d["MsrSpurOffsetSideArray"])[r].Value == OffsetSide.Negative;
            ((IFrequencyParameterArray)d[SpuriousEmissionNameStrings.RangeStartFrequencyArray])[r].Value = negative ? reference - half - to : reference + half + from;
            ((IFrequencyParameterArray)d[SpuriousEmissionNameStrings.RangeStopFrequencyArray])[r].Value = negative ? reference - half - from : reference + half + to;
        }

        public MeasMode MeasurementMode { get; set; }
        /// <summary>Markers on the selected range's traces, and the searches along them.</summary>
        public SpurMarkerDataHandler MarkerDataHandler { get; private set; }
        public ZeroSpanTraceHolder ZeroSpanTrace { get { return ZeroSpanTraceHolder; } }
        public IBooleanParameterArray MarkerContinuousPeakSearch { get { return (IBooleanParameterArray)DataDictionary["MarkerContinuousPeakSearch"]; } }
        public IBooleanParameter LimitTestResult { get { return (IBooleanParameter)DataDictionary["LimitTestResult"]; } }
        /// <summary>The spurs reported by the last measurement (ResultRecord each).</summary>
        public ArrayList ResultRecords { get; private set; } = new ArrayList();
        /// <summary>Set when new results are there to draw; the view clears it when it draws them.</summary>
        public bool IsResultsReady { get; set; }

        private int Selected { get { return ((IIntParameter)DataDictionary[SpuriousEmissionNameStrings.SelectedRangeNumber]).Value - 1; } }

        private double SelectedRange(bool start) {
            string name = start ? SpuriousEmissionNameStrings.RangeStartFrequencyArray : SpuriousEmissionNameStrings.RangeStopFrequencyArray;
            return ((IFrequencyParameterArray)DataDictionary[name])[Selected].Value;
        }

        /// <summary>The value of the selected range's trace (2: the second detector's) at x.</summary>
        private double ValueAt(int trace, double x) {
            string name = trace == 2 ? SpuriousEmissionNameStrings.ResultTrace2Array : SpuriousEmissionNameStrings.ResultTrace1Array;
            float[] v = ((SAListParameterArray<float>)DataDictionary[name])[Selected].Value ?? new float[0];
            double start = SelectedRange(true), stop = SelectedRange(false);
            if (v.Length == 0) return double.NaN;
            int i = stop == start ? 0 : (int)Math.Round((x - start) / (stop - start) * (v.Length - 1));
            return v[Math.Max(0, Math.Min(v.Length - 1, i))];
        }

        /// <summary>None: the spurious screens' markers are held by their own marker data handler.</summary>
        protected override Agilent.SA.Measurements.ChannelPower.ChpMarkerDataHandler CreateMarkerHandler() {
            return null;
        }

        protected override bool IsResult(string name) {
            return base.IsResult(name) || name == SpuriousEmissionNameStrings.NumberOfSpur || name == "LimitTestResult"
                || name == SpuriousEmissionNameStrings.MinStartFrequency || name == SpuriousEmissionNameStrings.MaxStopFrequency;
        }

        /// <summary>Each range on swept across its own span; its spurs against its limits.</summary>
        protected override void ComputeResults(double[] dbm, double start, double span) {
            IDataDictionary d = DataDictionary;
            if (d[SpuriousEmissionNameStrings.RangeStateArray] == null) return;
            IBooleanParameterArray state = (IBooleanParameterArray)d[SpuriousEmissionNameStrings.RangeStateArray];
            IFrequencyParameterArray starts = (IFrequencyParameterArray)d[SpuriousEmissionNameStrings.RangeStartFrequencyArray];
            IFrequencyParameterArray stops = (IFrequencyParameterArray)d[SpuriousEmissionNameStrings.RangeStopFrequencyArray];
            IFrequencyParameterArray rbws = (IFrequencyParameterArray)d[SpuriousEmissionNameStrings.RangeResBwArray];
            IIntParameterArray points = (IIntParameterArray)d[SpuriousEmissionNameStrings.RangePointsArray];
            IIntParameterArray valid = (IIntParameterArray)d[SpuriousEmissionNameStrings.RangeNumberOfValidPointsArray];
            IDoubleParameterArray startLimit = (IDoubleParameterArray)d[SpuriousEmissionNameStrings.RangeStartLimitArray];
            IDoubleParameterArray stopLimit = (IDoubleParameterArray)d[SpuriousEmissionNameStrings.RangeStopLimitArray];
            IDoubleParameterArray threshold = (IDoubleParameterArray)d[SpuriousEmissionNameStrings.RangePeakThresholdArray];
            IDoubleParameterArray excursion = (IDoubleParameterArray)d[SpuriousEmissionNameStrings.RangePeakExcursionArray];
            IEnumParameterArray detector2 = (IEnumParameterArray)d[SpuriousEmissionNameStrings.RangeDetector2Array];
            IRelativeAmplitudeParameterArray atten = (IRelativeAmplitudeParameterArray)d[SpuriousEmissionNameStrings.RangeAttenuationArray];
            SAListParameterArray<float> trace1 = (SAListParameterArray<float>)d[SpuriousEmissionNameStrings.ResultTrace1Array];
            SAListParameterArray<float> trace2 = (SAListParameterArray<float>)d[SpuriousEmissionNameStrings.ResultTrace2Array];
            SAListParameterArray<float> limits = (SAListParameterArray<float>)d[SpuriousEmissionNameStrings.LimitLineArray];
            double carrier = ((IFrequencyParameter)d["Center Frequency"]).Value;
            bool limitTest = (ReportMode)((IEnumParameter)d[SpuriousEmissionNameStrings.ReportModeSelection]).Value == ReportMode.LimitTest;
            ArrayList records = new ArrayList();
            bool pass = true;
            IDoubleParameter reference = d[SpuriousEmissionNameStrings.CHMeanPowerForDVBTH] as IDoubleParameter;
            bool merged = Convert.ToInt32(((IEnumParameter)d[SpuriousEmissionNameStrings.ViewSelection]).Value) == (int)ViewSelection.Merged;
            double top = double.MinValue;
            for (int r = 0; r < Ranges; r++) {
                int n = Math.Max(2, points[r].Value);
                float[] y = new float[n], limit = new float[n];
                if (state[r].Value) {
                    double f0 = starts[r].Value, step = (stops[r].Value - f0) / (n - 1), rbw = rbws[r].Value;
                    // The noise's scatter in each point, as the swept engine's; the same in each sweep of the same range.
                    Random noise = new Random(r + 1);
                    for (int p = 0; p < n; p++) {
                        double f = f0 + step * p;
                        y[p] = (float)Level(f, step, carrier, rbw, atten[r].Value, (noise.NextDouble() + noise.NextDouble() - 1) * 2.5);
                        limit[p] = (float)(startLimit[r].Value + (stopLimit[r].Value - startLimit[r].Value) * p / (n - 1) + (reference == null ? 0 : reference.Value));
                        if (merged || r == Selected) top = Math.Max(top, Math.Max(y[p], limit[p]));
                    }
                    for (int p = 1; p < n - 1; p++) {
                        if (y[p] < y[p - 1] || y[p] < y[p + 1] || y[p] < threshold[r].Value) continue;
                        if (y[p] - Math.Min(Valley(y, p, -1), Valley(y, p, 1)) < excursion[r].Value) continue;
                        bool ok = y[p] <= limit[p];
                        pass &= ok;
                        if (!limitTest || !ok)
                            records.Add(new ResultRecord { RangeNumber = r + 1, Frequency = f0 + step * p, Amplitude = y[p], LimitValue = limit[p], TestResult = ok });
                    }
                }
                trace1[r].Value = y;
                trace2[r].Value = Convert.ToInt32(detector2[r].Value) == (int)Detector2Selection.Off ? new float[0] : (float[])y.Clone();
                limits[r].Value = limit;
                valid[r].Value = n;
            }
            double min = double.MaxValue, max = 0;
            for (int r = 0; r < Ranges; r++)
                if (state[r].Value) { min = Math.Min(min, starts[r].Value); max = Math.Max(max, stops[r].Value); }
            if (max > 0) {
                ((IFrequencyParameter)d[SpuriousEmissionNameStrings.MinStartFrequency]).Value = min;
                ((IFrequencyParameter)d[SpuriousEmissionNameStrings.MaxStopFrequency]).Value = max;
            }
            // Auto scaling puts the Y reference at the 10 dB step above the highest point shown, trace or limit line: the
            // selected range's, or every range's in the merged view.
            if (((IBooleanParameter)d[SpuriousEmissionNameStrings.AutoScaling]).Value && top > double.MinValue)
                ((IAmplitudeParameter)d["YRefValue"]).Value = 10 * Math.Floor(top / 10) + 10;
            ResultRecords = records;
            ((IIntParameter)d[SpuriousEmissionNameStrings.NumberOfSpur]).Value = records.Count;
            LimitTestResult.Value = pass;
            MarkerValues();
            IsResultsReady = true;
        }

        /// <summary>The lowest level from point p down the slope in direction dir.</summary>
        private static double Valley(float[] y, int p, int dir) {
            double low = y[p];
            for (int q = p + dir; q >= 0 && q < y.Length && y[q] <= low; q += dir) low = y[q];
            return low;
        }

        /// <summary>dBm of the point at f (its bucket step wide, peak detected): the carrier and its harmonics, each seen
        /// through a Gaussian RBW filter, over the noise floor (scattered by scatter dB), which rises with the range's
        /// attenuation as the swept engine's does (-150 dBm/Hz at 10 dB).</summary>
        private static double Level(double f, double step, double carrier, double rbw, double atten, double scatter) {
            double mw = Math.Pow(10, (-160 + atten + 10 * Math.Log10(rbw) + scatter) / 10);
            for (int h = 1; h <= 5; h++) {
                double dbc = h == 1 ? 0 : -50 - 10 * h, x = Math.Max(0, Math.Abs(f - h * carrier) - Math.Abs(step) / 2) / rbw;
                mw += Math.Pow(10, (-10 + dbc) / 10) * Math.Exp(-2.77 * x * x);
            }
            return 10 * Math.Log10(mw);
        }
    }
}
