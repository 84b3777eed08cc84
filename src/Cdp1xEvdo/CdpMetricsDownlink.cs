using System;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Agilent.SA.Measurements.CodeDomainCdma2k;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Cdp1xEvdo
{
    /// <summary>
    /// The code domain metrics window of the 1xEV-DO code domain power views: the metrics of the
    /// last capture (total power, pilot, active channels, their average and maximum power), taken
    /// from the measurement's code domain power and active state traces.
    /// </summary>
    [DesignerCategory("")]
    public class CdpMetricsDownlink : ResultControl
    {
        private readonly CdpMetricsTable m_metrics;
        private readonly IDataDictionary m_data;
        private SAListParameterArray<double> m_traceArray;
        private IDoubleParameter m_totalPower;

        public CdpMetricsDownlink(IDataDictionary data)
        {
            m_data = data;
            m_metrics = new CdpMetricsTable();
            m_metrics.BackColor = System.Drawing.Color.Black;
            m_metrics.Dock = DockStyle.Fill;
            m_metrics.Name = "m_metrics";
            Controls.Add(m_metrics);
            DefaultMetrics = m_metrics;
        }

        /// <summary>The metrics display.</summary>
        public CdpMetricsTable CdpMetrics
        {
            get { return m_metrics; }
        }

        /// <summary>Takes the results of the view it is named for from the measurement.</summary>
        public void InitializeParameters(string name)
        {
            Name = name;
            m_traceArray = m_data.SafeGet<SAListParameterArray<double>>(NameStringResults.TraceArray);
            m_totalPower = m_data.SafeGet<IDoubleParameter>(RLNameStringResults.SresTotalPowerByChip);
        }

        /// <summary>Shows the metrics of the last capture: the code powers (trace 2) and active states (trace 1).</summary>
        public void DrawResults()
        {
            if (m_traceArray == null || m_totalPower == null)
                return;
            m_metrics.Show(m_totalPower.Value, m_traceArray[2].Value, m_traceArray[1].Value);
            m_metrics.Invalidate(false);
        }

        public void OnRefresh(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(new MethodInvoker(DrawResults));
        }
    }
}
