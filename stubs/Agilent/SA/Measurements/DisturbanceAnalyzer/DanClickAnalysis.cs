// Stand-in for the host's click analysis of the disturbance analyzer (the discontinuous disturbance
// rules): a disturbance above the limit L of at most 200 ms is a click, a longer one a continuous
// disturbance; two clicks less than 200 ms apart within 600 ms count as one (the 600 ms rule); the
// click rate N is f times the clicks a minute (f = 0.5 is the freezer rule), or the user's rate; the quasi-peak limit of
// clicks Lq = L + 20 log(30 / N) (L + 44 dB below N = 0.2, L from N = 30); the run passes when no
// continuous disturbance is found and at most a quarter of the clicks exceed Lq.
using System;
using System.Collections.Generic;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.DisturbanceAnalyzer {
    public class DanClickAnalysis {
        public const double ClickMaxDuration = 0.2;

        /// <summary>The counts of one evaluation of the disturbance list.</summary>
        private class Counts {
            public int Clicks, OverLq, Continuous, UpTo10, Below10, From10To20, Above20;
            public double ContinuousTime, Rate, Lq;
            public bool SixHundredRule;
        }

        private readonly DanMeasurement _meas;
        private Counts _live = new Counts();
        private Counts _analysis = new Counts();

        public DanClickAnalysis(DanMeasurement meas) {
            _meas = meas;
        }

        /// <summary>0: no verdict yet, 1: pass, 2: fail.</summary>
        public int ClickTestResult { get; private set; }

        public int ClickCounted { get { return _live.Clicks; } }
        public int ContDistCounted { get { return _live.Continuous; } }
        public double ContDistTotalTime { get { return _live.ContinuousTime; } }
        public int AnalysisLqClickCounted { get { return _analysis.OverLq; } }
        public int AnalysisContDistCounted { get { return _analysis.Continuous; } }
        public double AnalysisDistTotalTime { get { return _analysis.ContinuousTime; } }
        public int ClickLessThanTenMiliSecond { get { return _analysis.Below10; } }
        public int ClickLessThanOrEqualToTenMiliSecond { get { return _analysis.UpTo10; } }
        public int ClickMoreThanTenToTwentyMiliSecond { get { return _analysis.From10To20; } }
        public int ClickMoveThanTwentyMiliSecond { get { return _analysis.Above20; } }

        public double GetClickRate() { return _live.Rate; }
        public double GetLq() { return _live.Lq; }
        public int GetClickOverLq() { return _live.OverLq; }
        public double GetClickOverLqPercentage() { return Percent(_live); }
        public double GetAnalysisClickRate() { return _analysis.Rate; }
        public double GetAnalysisLq() { return _analysis.Lq; }
        public double GetAnalysisClickOverLqPercentage() { return Percent(_analysis); }
        public string GetSixHundredMiliSecondRuleUsedStatus() { return _analysis.SixHundredRule ? "Yes" : "No"; }
        public string GetFreezerRuleUsedStatus() { return Factor() == 0.5 ? "Yes" : "No"; }

        /// <summary>Overloaded when a peak level of a disturbance passed the reference level.</summary>
        public string GetOverloadStatus() {
            double reference = _meas.DataDictionary.SafeGet<IAmplitudeParameter>("ReferenceLevel").Value;
            foreach (DistListDataHandler.Disturbance d in _meas.DistListDataHandler.Disturbances)
                if (d.Levels[0] > reference) return "Yes";
            return "No";
        }

        /// <summary>The observation time so far, hh:mm:ss.</summary>
        public string GetDurationTime() { return Clock(_meas.ElapsedTime); }

        /// <summary>The time left of the set duration, hh:mm:ss.</summary>
        public string GetRemainingTime() {
            return Clock(Math.Max(0, _meas.DataDictionary.SafeGet<IDoubleParameter>(NameStrings.DanMaxDuration).Value - _meas.ElapsedTime));
        }

        private static string Clock(double seconds) {
            TimeSpan t = TimeSpan.FromSeconds(Math.Floor(seconds));
            return string.Format("{0:00}:{1:00}:{2:00}", (int)t.TotalHours, t.Minutes, t.Seconds);
        }

        private static double Percent(Counts c) {
            return c.Clicks == 0 ? 0 : Math.Round(100.0 * c.OverLq / c.Clicks, 1);
        }

        /// <summary>The factor f of the click rate: 0.5, 0.66 or 1.</summary>
        private double Factor() {
            object f = _meas.DataDictionary.SafeGet<IEnumParameter>(NameStrings.Factorf).Value;
            if (Factorf.OneandHalf.Equals(f)) return 0.5;
            if (Factorf.TwoandThird.Equals(f)) return 0.66;
            return 1;
        }

        /// <summary>The live counts, after each new stretch of the trace.</summary>
        public void Update() {
            _live = Evaluate(false);
        }

        /// <summary>Start Analysis: the analysis counts and the verdict.</summary>
        public void DoAnalysis() {
            _analysis = Evaluate(true);
            ClickTestResult = _analysis.Continuous == 0 && _analysis.OverLq * 4 <= _analysis.Clicks ? 1 : 2;
        }

        /// <summary>Resets the counts and the verdict (a new run).</summary>
        public void Clear() {
            _live = new Counts();
            _analysis = new Counts();
            ClickTestResult = 0;
        }

        private Counts Evaluate(bool analysis) {
            IDataDictionary d = _meas.DataDictionary;
            double limit = d.SafeGet<IAmplitudeParameter>(NameStrings.Limit).Value;
            Counts c = new Counts();
            List<DistListDataHandler.Disturbance> list = new List<DistListDataHandler.Disturbance>(_meas.DistListDataHandler.Disturbances);
            list.Sort((a, b) => a.Time.CompareTo(b.Time));
            List<double> clickLevels = new List<double>();
            for (int i = 0; i < list.Count; i++) {
                DistListDataHandler.Disturbance dist = list[i];
                if (!dist.IsClick) {
                    c.Continuous++;
                    c.ContinuousTime += dist.Duration;
                    continue;
                }
                double level = dist.Levels[1];
                // The 600 ms rule: the next click less than 200 ms later, both within 600 ms, is the same click.
                if (i + 1 < list.Count && list[i + 1].IsClick && list[i + 1].Time - (dist.Time + dist.Duration) < ClickMaxDuration
                    && list[i + 1].Time + list[i + 1].Duration - dist.Time <= 0.6) {
                    c.SixHundredRule = true;
                    level = Math.Max(level, list[i + 1].Levels[1]);
                    i++;
                }
                c.Clicks++;
                clickLevels.Add(level);
                double ms = dist.Duration * 1000;
                if (ms < 10) c.Below10++;
                if (ms <= 10) c.UpTo10++;
                else if (ms <= 20) c.From10To20++;
                else c.Above20++;
            }
            double minutes = _meas.ElapsedTime / 60;
            c.Rate = minutes > 0 ? Factor() * c.Clicks / minutes : 0;
            double rate = c.Rate;
            // Click Rate User (the state off): Lq from the user's click rate.
            if (!d.SafeGet<IBooleanParameter>(NameStrings.ClickRateLqState).Value)
                rate = d.SafeGet<IDoubleParameter>(NameStrings.ClickRateLq).Value;
            c.Lq = limit + (rate >= 30 ? 0 : rate < 0.2 ? 44 : 20 * Math.Log10(30 / rate));
            foreach (double level in clickLevels)
                if (level > c.Lq) c.OverLq++;
            return c;
        }
    }
}
