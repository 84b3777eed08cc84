/*
 * Builds a two-pane result view with a code domain power bar graph on top and the channel metrics
 * list below, both created from the same data dictionary. The constructor stores the dictionary,
 * creates the children, assigns them to the panes and then has each child bind its parameters.
 * DrawResults updates and refreshes the graph, then updates the metrics list. The graph is also
 * the one entry returned through IGraphContainer and the only child used by PrepareResources and
 * ReleaseResources.
 */
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Agilent.SA.Application.Context;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Instruments.PhysicalLayer;
using Agilent.SA.Measurements.RhoCdma1xev;
using Agilent.SA.Utils;
using Keysight.SA.Presentation;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.RhoCdma1xev
{
    /// <summary>
    /// Code Domain Power and Metrics IQCombined display
    /// </summary>
    [DesignerCategory("")]
    public class CdpAndMetricsIqCombinedView : Agilent.SA.Application.Controls.DualHorzResultView, IGraphContainer
    {
        /// <summary>
        /// Top pane, the initial current window and the single graph returned by Graphs.
        /// </summary>
        private CodeDomainBarGraph m_CdpGraph;
        private CdpResultMetricsControl m_CdpMetrics;
        private IDataDictionary _data;
        /// <summary>
        /// Constructor
        /// </summary>
        public CdpAndMetricsIqCombinedView(IDataDictionary data) 
        {
            _data = data;
            
            InitializeComponent();

            AssignResultControls();

            // Parameter binding runs only after InitializeComponent has created both children from
            // _data; the graph is bound with the "CDP" argument.
            m_CdpGraph.InitializeParameters("CDP");
            m_CdpMetrics.InitializeParameters();
            // This name lasts only until Graphs is first read, which renames the same graph.
            m_CdpGraph.CodeDomainOvsfGraph.Name = "GraphCodeDomainPower";

        }


        /// <summary>
        /// Disposes both child controls and clears their fields so a second call skips them, then
        /// lets the base class finish.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if(m_CdpGraph != null) {
                    m_CdpGraph.Dispose();
                    m_CdpGraph = null;
                }
                if(m_CdpMetrics != null) {
                    m_CdpMetrics.Dispose();
                    m_CdpMetrics = null;
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            // CdpAndMetricsIqCombinedView
            m_CdpGraph =  new CodeDomainBarGraph(_data);
            m_CdpMetrics =  new CdpResultMetricsControl(_data);
            this.BottomResult = m_CdpMetrics;
            this.Size = new System.Drawing.Size(882, 440);
            this.TopResult = m_CdpGraph;
            this.BottomResult = m_CdpMetrics;
            this.Proportion = DualHorzResultView.WindowProportion.R2Over3;
        }

        /// <summary>
        /// Sets the same panes as InitializeComponent and makes the graph the current window.
        /// </summary>
        private void AssignResultControls()
        {
            TopResult = m_CdpGraph;
            BottomResult = m_CdpMetrics;
            CurrentWindow = m_CdpGraph;
            Name = "CdpAndMetricsIqCombinedView";
        }

        /// <summary>
        /// Draw Results on the Graphs
        /// </summary>
        public void DrawResults()
        {
            // The graph takes new results before it refreshes; the metrics list is updated last.
            m_CdpGraph.OnResultsUpdated();
            m_CdpGraph.OnRefresh();
            m_CdpMetrics.OnResultsUpdated();
            
        }

        #region IGraphContainer Members

        /// <summary>
        /// Returns an ArrayList of all the graphs in this container
        /// </summary>
        public ArrayList Graphs
        {
            get
            {
                ArrayList results = new ArrayList();

                // Each read renames the graph to the Power marker trace name, replacing the
                // constructor's name.
                m_CdpGraph.CodeDomainOvsfGraph.Name = MarkerTrace.Power.ToString();
                
                results.Add(m_CdpGraph.CodeDomainOvsfGraph);
                return results;
            }
        }

        #endregion

        /// <summary>
        /// Gets a reference to the Code Domain Power Bargraph
        /// </summary>
        public CodeDomainBarGraph CdpGraph
        {
            get
            {
                return m_CdpGraph;
            }
        }

        public CdpResultMetricsControl  CdpListMetrics
        {
            get
            {
                return m_CdpMetrics;
            }
        }

        /// <summary>
        /// Only the graph is prepared here; the metrics control is not involved, and
        /// ReleaseResources below mirrors this.
        /// </summary>
        public void PrepareResources()
        {
            m_CdpGraph.PrepareResources();
        }

        public void ReleaseResources()
        {
            m_CdpGraph.ReleaseResources();
        }
    }
}
