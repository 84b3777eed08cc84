using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;

using Xsa.Presentation.DrawEngineBase;

using Keysight.SA.Data;

namespace Agilent.SA.Measurements.RLRhoCdma1xev
{
	/// <summary>
	/// Top half shows a code-domain power bar graph and the bottom half a metrics table, in equal
	/// parts. Graph 1 is the one focused at first.
	/// </summary>
	[System.ComponentModel.DesignerCategory("")]
	public class CdpAndMetricsIqCombinedView : DualHorzResultView, IGraphContainer
	{
        private CodeDomainBarGraph m_cdpGraph;
        private CdpResultMetricsControl m_cdpMetrics;
        private IDataDictionary _data;

        public CdpAndMetricsIqCombinedView(IDataDictionary data)
		{
            _data = data;
            this.InitializeComponent();
            this.AssignResultControls();

            // If using measurement-specific, shared colors and font parameter and property values:  
            // Call method to set control-specific trace/marker name lists and parameter names for colors and fonts for this measurement.
            // Note that this is essential for CDP due to a requirement that both IQ and List graphs have the same color for each trace!
            // If CurrentTraceView handles fonts then colors can be shared via BarGraphControl.cs.
            m_cdpGraph.InitializeParameters("CDP"); // Measurement requires same colors in both graphs.
            // Both result controls need their parameters set up before the first draw.
            m_cdpMetrics.InitializeParameters();

            // Set the name of the draw engine. This will be used when printing externally generated S SSimplified results.
            //Use the Mode specific names for Markers and Traces
            m_cdpGraph.CodeDomainOvsfGraph.Name = NameStringMarker.GraphCodeDomainPower;
        }

		/// <summary>
		/// Builds the two child controls from the shared data dictionary. AssignResultControls then
		/// sets them again as the top and bottom results.
		/// </summary>
		private void InitializeComponent()
		{
			m_cdpGraph = new CodeDomainBarGraph(_data);
			m_cdpMetrics = new CdpResultMetricsControl(_data);
			this.BottomResult = m_cdpMetrics;
			this.Size = new System.Drawing.Size(882, 440);
			this.TopResult = m_cdpGraph;
            this.BottomResult = m_cdpMetrics;
			this.Proportion = Agilent.SA.Application.Controls.DualHorzResultView.WindowProportion.EqualAmounts;
		}
		#region Presentation Layer

		private void AssignResultControls()
		{
            TopResult = m_cdpGraph;
            BottomResult = m_cdpMetrics;
			CurrentWindow = m_cdpGraph;
			this.Name = "CdpAndMetricsIqCombinedView";
		}

		public void DrawResults()
		{
            // The graph redraws before the metrics table updates, so both show the same result
            // set.
            m_cdpGraph.OnResultsUpdated();
            m_cdpGraph.OnRefresh();
            m_cdpMetrics.OnResultsUpdated();
		}

		public ArrayList Graphs
		{
			get
			{
				ArrayList retList = new ArrayList();
                //Use the Mode specific names for Markers and Traces
                m_cdpGraph.CodeDomainOvsfGraph.Name = MarkerTrace.TRACE_CODE_DOMAIN_POWER_LIST.ToString();
				retList.Add(m_cdpGraph.CodeDomainOvsfGraph);
				return retList;
			}
        }

        public CodeDomainBarGraph CdpGraph
        {
            get { return m_cdpGraph; }
        }

        public CdpResultMetricsControl CdpListMetrics
        {
            get { return m_cdpMetrics; }
        }

        /// <summary>
        /// Prepares the resources to display a new trace.
        /// </summary>
        public void PrepareResources()
        {
            m_cdpGraph.PrepareResources();
        }

        /// <summary>
        /// Releases the resources used to display a trace.
        /// </summary>
        public void ReleaseResources()
        {
            m_cdpGraph.ReleaseResources();
        }

        #endregion
    }
}
