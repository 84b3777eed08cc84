/*
 * Shows the code domain metrics in a black CdpMetricsTable that fills the control.
 * InitializeParameters must run first, because it caches the trace array and the total power
 * parameter from the data dictionary. OnTraceDataUpdate then hands the total power, the code
 * domain power trace and the channel type trace to the table on the UI thread and repaints it.
 * OnRefresh only repaints, and only for scalar results.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.CodeDomainCdma2k
{
    /// <summary>
    /// The code domain metrics window of the downlink code domain power view: the metrics of the
    /// last capture, taken from the measurement's code domain power trace and active channels.
    /// </summary>
    [DesignerCategory("")]
    public class CdpMetricsDownlink : ResultControl
    {
        private CdpMetricsTable m_metrics;
        private IDataDictionary m_data;
        private SAListParameterArray<float> m_traceArray;
        private IDoubleParameter m_totalPower;

        public CdpMetricsDownlink()
        {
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

        public void InitializeParameters(string name, IDataDictionary data, EventConnectionManager eventConnectionMgr)
        {
            m_data = data;
            m_traceArray = m_data.SafeGet<SAListParameterArray<float>>(NameStrings.TraceArray);
            m_totalPower = m_data.SafeGet<IDoubleParameter>(NameStrings.SresTotalPowerByChip);
        }

        public void OnTraceDataUpdate(object sender, EventArgs e)
        {
            // BeginInvoke queues the work, so the values are read when it runs on the UI thread,
            // not when the event fires.
            this.SafeBeginInvoke(new MethodInvoker(() =>
            {
                m_metrics.Show(m_totalPower.Value, m_traceArray[(int)TraceTypes.TRACE_CODE_DOMAIN_POWER].Value,
                    m_traceArray[(int)TraceTypes.TRACE_CHANNEL_TYPE].Value);
                m_metrics.Invalidate(false);
            }));
        }

        public void OnRefresh(object sender, EventArgs e)
        {
            // The cast throws if the arguments are not RefreshEventArgs.
            if (((RefreshEventArgs)e).RefreshType == "ScalarResults")
            {
                m_metrics.Invalidate(false);
            }
        }
    }
}
