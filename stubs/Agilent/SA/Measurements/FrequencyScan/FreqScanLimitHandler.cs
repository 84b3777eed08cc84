// Stand-in for the host's frequency scan limit handler: six limit lines, each its points, margin,
// the trace it tests and its result; CLimit tests each line that is on against its trace.
using System;
using System.Collections.Generic;

namespace Agilent.SA.Measurements.FrequencyScan {
    public class FreqScanLimit {
        public bool On { get; set; }
        /// <summary>Set when the line changes; the view clears it when it has drawn the line.</summary>
        public bool Changed { get; set; } = true;
        public float[] X { get; set; } = new float[0];
        public List<float> Y { get; set; } = new List<float>();
        public float[] MarginY { get; set; } = new float[0];
        public double Margin { get; set; }
        /// <summary>The trace the line tests (0 to 2).</summary>
        public int TraceNum { get; set; }
        public int TraceLength { get { return Math.Min(X.Length, Y.Count); } }
        /// <summary>The line's points as a spectrum (the IF monitor reads them so): its points and those with a level.</summary>
        public FreqScanLimit Spectrum { get { return this; } }
        public int NumPoints { get { return X.Length; } }
        public int NumValidPoints { get { return TraceLength; } }
        public FreqScanLimitFail PassFail { get; set; }

        /// <summary>The line's level at a frequency, between its points; NaN outside them.</summary>
        public double LevelAt(double frequency) {
            for (int i = 1; i < TraceLength; i++) {
                if (frequency >= X[i - 1] && frequency <= X[i])
                    return X[i] == X[i - 1] ? Y[i] : Y[i - 1] + (Y[i] - Y[i - 1]) * (frequency - X[i - 1]) / (X[i] - X[i - 1]);
            }
            return double.NaN;
        }
    }

    public class FreqScanLimitHandler {
        private readonly FreqScanLimit[] _limits = new FreqScanLimit[6];
        private readonly Func<int, double, double> _traceValueAt;

        public FreqScanLimitHandler(Func<int, double, double> traceValueAt) {
            _traceValueAt = traceValueAt;
            for (int i = 0; i < _limits.Length; i++)
                _limits[i] = new FreqScanLimit { TraceNum = Math.Min(i, 2) };
        }

        public FreqScanLimit this[int index] { get { return _limits[index]; } }

        /// <summary>A limit line as a file holds it: one "frequency,level" line a point.</summary>
        public string Write(int index) {
            FreqScanLimit limit = _limits[index];
            System.Text.StringBuilder text = new System.Text.StringBuilder();
            for (int i = 0; i < limit.TraceLength; i++)
                text.AppendLine(limit.X[i].ToString("R", System.Globalization.CultureInfo.InvariantCulture) + "," + limit.Y[i].ToString("R", System.Globalization.CultureInfo.InvariantCulture));
            return text.ToString();
        }

        /// <summary>Reads a limit line's points from a file's text, as Write writes them.</summary>
        public void Read(int index, string text) {
            List<float> x = new List<float>(), y = new List<float>();
            foreach (string line in text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)) {
                string[] pair = line.Split(',');
                x.Add(float.Parse(pair[0], System.Globalization.CultureInfo.InvariantCulture));
                y.Add(float.Parse(pair[1], System.Globalization.CultureInfo.InvariantCulture));
            }
            _limits[index].X = x.ToArray();
            _limits[index].Y = y;
            _limits[index].Changed = true;
        }
        public int Length { get { return _limits.Length; } }
        /// <summary>Whether the lines that are on are tested.</summary>
        public bool TestLimits { get; set; } = true;

        /// <summary>Tests each line that is on at each of its points: a trace level above the line
        /// fails it. Returns the overall result as a FreqScanLimitFail value.</summary>
        public int CLimit() {
            FreqScanLimitFail result = FreqScanLimitFail.None;
            foreach (FreqScanLimit limit in _limits) {
                limit.PassFail = FreqScanLimitFail.None;
                if (!limit.On || !TestLimits || limit.TraceLength == 0)
                    continue;
                limit.PassFail = FreqScanLimitFail.Pass;
                for (int i = 0; i < limit.TraceLength; i++) {
                    double level = _traceValueAt(limit.TraceNum, limit.X[i]);
                    if (!double.IsNaN(level) && level > limit.Y[i])
                        limit.PassFail = FreqScanLimitFail.Fail;
                }
                if (limit.PassFail == FreqScanLimitFail.Fail || result == FreqScanLimitFail.None)
                    result = limit.PassFail == FreqScanLimitFail.Fail ? FreqScanLimitFail.Fail : (result == FreqScanLimitFail.Fail ? result : FreqScanLimitFail.Pass);
            }
            return (int)result;
        }
    }
}
