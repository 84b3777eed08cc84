// Stand-in for the host's VSA trace: trace index0 of a measurement, its data name from the
// dictionary, and its data computed from the measurement's settings: a spectrum across the span
// around the center frequency (a noise floor below the range, one tone at the center), or, in time
// formats, the tone's envelope over the main time length.
using System;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.VSA {
    public class TraceViewBase : ITraceView {
        public const string NoData = "No Data";
        private readonly IDataDictionary _data;
        private readonly int _index0;

        public TraceViewBase(IDataDictionary data, int index0) {
            _data = data;
            _index0 = index0;
            CustomInfo = new TraceCustomInfo(this);
        }

        public TraceCustomInfo CustomInfo { get; private set; }

        private static readonly System.Drawing.Color[] BurstColors = {
            System.Drawing.Color.Yellow, System.Drawing.Color.Cyan, System.Drawing.Color.Magenta, System.Drawing.Color.LimeGreen,
            System.Drawing.Color.Orange, System.Drawing.Color.DodgerBlue, System.Drawing.Color.Red, System.Drawing.Color.White,
        };

        public int[] AllBurstColorsArgb {
            get { return Array.ConvertAll(BurstColors, c => c.ToArgb()); }
        }

        public int ModTypeColorArgb(int modType) {
            return BurstColors[((modType % BurstColors.Length) + BurstColors.Length) % BurstColors.Length].ToArgb();
        }
        public string DataNameNoData { get { return NoData; } }
        public string Name { get { return DataName; } }

        public string DataName {
            get {
                IStringParameter p = _data[TraceStateFactory.KeyTrc(NameStringTrace.DataName, _index0 + 1, "")] as IStringParameter;
                return p == null ? NoData : p.Value;
            }
        }

        public bool IsTime {
            get { return DataName.IndexOf("Time", StringComparison.OrdinalIgnoreCase) >= 0 || DataName.IndexOf("Error", StringComparison.OrdinalIgnoreCase) >= 0; }
        }

        public bool IsMkrFreq { get { return !IsTime && DataName != NoData; } }
        public string XUnit { get { return IsTime ? "s" : "Hz"; } }

        /// <summary>Whether a unit is logarithmic (dB, dBm, ...): such values are not scaled by a prefix.</summary>
        public static bool IsDbUnit(string unit) {
            return unit != null && unit.StartsWith("dB", StringComparison.OrdinalIgnoreCase);
        }

        public object HeaderValue(string name) {
            switch (name) {
                case "ObwCentroid":
                    return Number(NameStringMeas.InputCenter, 1e9);
                default:
                    return 0.0;
            }
        }

        public void DisplayIndicatorReason() {
        }

        /// <summary>Sets the trace's Y reference and scale so its data fills the graticule.</summary>
        public void YScaleAuto() {
            double[] y = Compute();
            if (y.Length == 0) return;
            double min = double.MaxValue, max = double.MinValue;
            foreach (double v in y) { min = Math.Min(min, v); max = Math.Max(max, v); }
            IDoubleParameter perDiv = _data[MeasUtil.KeyArray(NameStringTrace.YPerDiv, _index0)] as IDoubleParameter;
            IDoubleParameter refLevel = _data[MeasUtil.KeyArray(NameStringTrace.YRefLevel, _index0)] as IDoubleParameter;
            double div = Math.Max(0.001, Math.Ceiling((max - min) / 8));
            if (perDiv != null) perDiv.Value = div;
            if (refLevel != null) refLevel.Value = Math.Ceiling(max / div) * div + div;
        }

        /// <summary>The trace's points: no data gives none.</summary>
        public double[] Compute() {
            if (DataName == NoData) return new double[0];
            int points = (int)Number(NameStringNewMeas.FreqPoints, 401);
            points = Math.Max(11, Math.Min(points, 4001));
            double range = Number(NameStringNewMeas.RangeInDbm, 0);
            double span = Math.Max(1, Number(NameStringMeas.InputSpan, 10e6));
            double rbw = Math.Max(1, Number(NameStringMeas.ResBW, span / 100));
            double floor = range - 100 + 10 * Math.Log10(rbw / 1e3);
            double tone = range - 10;
            double[] y = new double[points];
            for (int i = 0; i < points; i++) {
                if (IsTime) {
                    y[i] = tone;
                } else {
                    double offset = (i - (points - 1) / 2.0) * span / (points - 1);
                    double shape = Math.Exp(-0.5 * Math.Pow(offset / rbw, 2));
                    double mw = Math.Pow(10, floor / 10) + Math.Pow(10, tone / 10) * shape;
                    y[i] = 10 * Math.Log10(mw);
                }
            }
            return y;
        }

        private double Number(string name, double otherwise) {
            object p = _data[name];
            INumericParameter n = p as INumericParameter;
            if (n != null) return Convert.ToDouble(n.Value);
            return otherwise;
        }
    }
}
