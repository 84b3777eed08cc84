using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.CodeDomainWcdma
{
    /// <summary>
    /// The metrics beside the downlink code domain power graph: the channels found active (code
    /// power at or above the active set threshold) and the largest and mean code power of the
    /// active and the inactive codes, all read from the graph's code power trace.
    /// </summary>
    [DesignerCategory("")]
    public class CdpMetricsDownlink : ResultControl
    {
        private readonly Label m_text;
        private IDataDictionary m_data;
        private SAListParameterArray<double> m_traceArray;
        private IParameter m_activeSetThreshold;

        public CdpMetricsDownlink()
        {
            m_text = new Label { Dock = DockStyle.Fill, BackColor = Color.Black, ForeColor = Color.White, Font = new Font(FontFamily.GenericMonospace, 9f) };
            Controls.Add(m_text);
        }

        /// <summary>Binds the metrics to the measurement's code power traces and threshold.</summary>
        public void InitializeParameters(string graphName, IDataDictionary data)
        {
            m_data = data;
            m_traceArray = data.SafeGet<SAListParameterArray<double>>(NameStrings.TraceArray);
            m_activeSetThreshold = data.SafeGet<IParameter>(NameStrings.ActiveSetThreshold);
        }

        public void OnTraceDataUpdate(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate { m_text.Text = MetricsText(); });
        }

        public void OnRefresh(object sender, EventArgs e)
        {
            if (((RefreshEventArgs)e).RefreshType == "ScalarResults")
                OnTraceDataUpdate(sender, e);
        }

        /// <summary>The metrics of the code power trace (dB relative to the total power).</summary>
        protected string MetricsText()
        {
            if (m_traceArray == null || m_traceArray.Length == 0)
                return string.Empty;
            ListValue codePowers = m_traceArray[(int)CodeDomainDataTypes.CodePower].Value;
            double threshold = m_activeSetThreshold == null ? -20 : Convert.ToDouble(m_activeSetThreshold.Value);
            int active = 0, inactive = 0;
            double maxActive = double.NegativeInfinity, maxInactive = double.NegativeInfinity, sumActive = 0, sumInactive = 0;
            for (int i = 0; i < codePowers.Length; i++)
            {
                double p = codePowers[i];
                if (p >= threshold)
                {
                    active++;
                    sumActive += Math.Pow(10, p / 10);
                    maxActive = Math.Max(maxActive, p);
                }
                else
                {
                    inactive++;
                    sumInactive += Math.Pow(10, p / 10);
                    maxInactive = Math.Max(maxInactive, p);
                }
            }
            return string.Format("Active Channels   {0}\nMax Active CH     {1}\nAvg Active CH     {2}\nMax Inactive CH   {3}\nAvg Inactive CH   {4}",
                active, Db(maxActive), Db(active == 0 ? 0 : 10 * Math.Log10(sumActive / active)),
                Db(maxInactive), Db(inactive == 0 ? double.NegativeInfinity : 10 * Math.Log10(sumInactive / inactive)));
        }

        private static string Db(double value)
        {
            return double.IsInfinity(value) ? "---" : value.ToString("F2") + " dB";
        }
    }
}
