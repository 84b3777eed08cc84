/*
 * Shows the burst results of the PvT measurement in a numeric display. UpdateResults reads the RF
 * envelope trace, the first burst start point and the sample interval from the measurement's data
 * dictionary, and walks the trace to find where the burst ends. It then computes mean, peak and
 * minimum power and burst width, adds a limit mask PASS/FAIL row, and hands all rows to SetRows.
 * Until Initialize supplies the measurement, UpdateResults does nothing. Dispose disposes the
 * display and drops both references.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.PvT1xev
{
    /// <summary>
    /// The numeric results under the RF envelope: the burst's mean, peak and minimum power and
    /// its width, read from the measurement's envelope trace, and the limit mask's verdict.
    /// </summary>
    [DesignerCategory("")]
    public class PvTNumericResultControl : ResultControl
    {
        /// <summary>
        /// Docked to fill the control, moved to child index 0 (the front of the z-order), and used
        /// as DefaultMetrics.
        /// </summary>
        private PvT1xevNumericResultDisplay m_PvTNumericResultWindow;
        private PvTMeasurement m_meas;

        public PvTNumericResultControl(EventConnectionManager eventConnectionMgr)
        {
            m_PvTNumericResultWindow = new PvT1xevNumericResultDisplay();
            m_PvTNumericResultWindow.Dock = DockStyle.Fill;
            Controls.Add(m_PvTNumericResultWindow);
            Controls.SetChildIndex(m_PvTNumericResultWindow, 0);
            DefaultMetrics = m_PvTNumericResultWindow;
        }

        public PvT1xevNumericResultDisplay PvTNumericResultWindow
        {
            get { return m_PvTNumericResultWindow; }
        }

        public void Initialize(PvTMeasurement meas)
        {
            m_meas = meas;
            UpdateResults();
        }

        /// <summary>Reads the burst (the envelope from the first burst point to its fall) and shows its powers.</summary>
        public void UpdateResults()
        {
            if (m_meas == null || m_PvTNumericResultWindow == null)
            {
                return;
            }
            IDataDictionary data = m_meas.DataDictionary;
            float[] trace = data.SafeGet<SAListParameter<float>>("PVT_RfEnvelopeTrace").Value;
            int start = data.SafeGet<IIntParameter>("PVT_FirstBurstStartPoint").Value;
            double dt = data.SafeGet<ITimeParameter>("PVT_SampleInterval").Value;
            // The burst threshold is the trace maximum minus 30; for example, a maximum of -5
            // gives -35. An empty trace gives 0, and the loop below then never runs.
            double threshold = trace.Length == 0 ? 0 : Max(trace, 0, trace.Length) - 30;
            // stop ends one past the last sample above the threshold. If start is outside the
            // trace or its sample is already at or below the threshold, stop stays equal to start
            // and "Not found" is shown.
            int stop = start;
            while (stop < trace.Length && trace[stop] > threshold)
            {
                stop++;
            }
            List<KeyValuePair<string, string>> rows = new List<KeyValuePair<string, string>>();
            if (stop > start)
            {
                double sum = 0;
                for (int i = start; i < stop; i++)
                {
                    // Powers are averaged in linear units and converted back to dB. For example,
                    // -10 and -20 dBm give (0.1 + 0.01) / 2 = 0.055, which is -12.60 dBm.
                    sum += Math.Pow(10, trace[i] / 10);
                }
                rows.Add(Row("Mean Power", 10 * Math.Log10(sum / (stop - start)), "dBm"));
                rows.Add(Row("Peak Power", Max(trace, start, stop), "dBm"));
                // The minimum is found by negating the trace and taking the negated maximum.
                rows.Add(Row("Min Power", -Max(Negate(trace), start, stop), "dBm"));
                // Sample count times the interval in seconds, scaled to microseconds; for example,
                // 500 samples × 2e-8 s = 10 us.
                rows.Add(Row("Burst Width", (stop - start) * dt * 1e6, "us"));
            }
            else
            {
                rows.Add(new KeyValuePair<string, string>("Burst", "Not found"));
            }
            // The limit row is added in both branches, even when no burst was found.
            bool fail = data.SafeGet<IBooleanParameter>("Calculate Climits Fail").Value;
            rows.Add(new KeyValuePair<string, string>("Limit Mask", fail ? "FAIL" : "PASS"));
            m_PvTNumericResultWindow.SetRows(rows);
        }

        private static KeyValuePair<string, string> Row(string name, double value, string unit)
        {
            // Two decimals in the invariant culture, so the decimal separator is always a point.
            return new KeyValuePair<string, string>(name, value.ToString("F2", CultureInfo.InvariantCulture) + " " + unit);
        }

        private static float[] Negate(float[] values)
        {
            float[] result = new float[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                result[i] = -values[i];
            }
            return result;
        }

        private static double Max(float[] values, int start, int stop)
        {
            // An empty range returns double.MinValue; both callers above pass only non-empty
            // ranges.
            double max = double.MinValue;
            for (int i = start; i < stop; i++)
            {
                max = Math.Max(max, values[i]);
            }
            return max;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && m_PvTNumericResultWindow != null)
            {
                m_PvTNumericResultWindow.Dispose();
            }
            m_PvTNumericResultWindow = null;
            m_meas = null;
            base.Dispose(disposing);
        }
    }
}
