/*
 * Lays out a two-pane result view: a code domain power graph split into I- and Q-phase bar graphs
 * on top and the channel metrics list below, both built from one shared data dictionary.
 * Construction stores the dictionary, creates the children, assigns the panes and then binds each
 * child's parameters. DrawResults updates and refreshes the graph before updating the metrics
 * list. Both phase graphs are returned through IGraphContainer, and only the graph takes part in
 * resource preparation and release.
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
    /// Code Domain Power and Metrics display
    /// </summary>
    [DesignerCategory("")]
    public class CdpAndMetricsView : Agilent.SA.Application.Controls.DualHorzResultView, IGraphContainer
    {
        
        /// <summary>
        /// Top pane holding the I- and Q-phase graphs; also the initial current window.
        /// </summary>
        private CodeDomainBarGraphIqPhase m_cdpGraph;
        private CdpResultMetricsControl m_cdpMetrics;
        private IDataDictionary _data;
        

        /// <summary>
        /// Constructor
        /// </summary>
        public CdpAndMetricsView(IDataDictionary data) 
        {
            // Must be stored before InitializeComponent, which passes it to both children.
            _data = data;
           

            InitializeComponent();
         
            AssignResultControls();
            m_cdpGraph.InitializeParameters("CDP");
            m_cdpMetrics.InitializeParameters();
            // Only the I-phase graph is named here; the Graphs getter later renames both phase
            // graphs.
            m_cdpGraph.CdpOvsfGraphIPhase.Name = "GraphCodeDomainPower";
        }
        private void InitializeComponent()
        {
            // CdpAndMetricsView
            m_cdpGraph = new CodeDomainBarGraphIqPhase(_data);
            m_cdpMetrics = new CdpResultMetricsControl(_data);
            this.BottomResult = m_cdpMetrics;
            this.Size = new System.Drawing.Size(882, 440);
            this.TopResult = m_cdpGraph;
            this.BottomResult = m_cdpMetrics;
            this.Proportion = DualHorzResultView.WindowProportion.R2Over3;
        }

        /// <summary>
        /// Sets the same panes as InitializeComponent and makes the graph the current window.
        /// </summary>
        private void AssignResultControls()
        {
            TopResult = m_cdpGraph;
            BottomResult = m_cdpMetrics;
            CurrentWindow = m_cdpGraph;
            Name = "CdpAndMetricsView";
        }

        /// <summary>
        /// Draw Results on the Graphs
        /// </summary>
        public void DrawResults()
        {
            // Graph update comes before its refresh; the metrics list follows.
            m_cdpGraph.OnResultsUpdated();
            m_cdpGraph.OnRefresh();
            m_cdpMetrics.OnResultsUpdated();
            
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

                // Every read gives both phase graphs the same Power marker trace name.
                m_cdpGraph.CdpOvsfGraphIPhase.Name = MarkerTrace.Power.ToString();
                m_cdpGraph.CdpOvsfGraphQPhase.Name = MarkerTrace.Power.ToString();

                // Order is fixed: I-phase first, then Q-phase, so the list always holds exactly
                // two graphs.
                results.Add(m_cdpGraph.CdpOvsfGraphIPhase);
                results.Add(m_cdpGraph.CdpOvsfGraphQPhase);
                return results;
            }
        }
        #endregion
        /// <summary>
        /// Gets a reference to the Code Domain Power Bargraph
        /// </summary>
        public CodeDomainBarGraphIqPhase CdpGraph
        {
            get
            {
                return m_cdpGraph;
            }
        }

        /// <summary>
        /// Gets a reference to the Code Domain Power metrics control
        /// </summary>
        public CdpResultMetricsControl CdpListMetrics
        {
            get
            {
                return m_cdpMetrics;
            }
        }

        /// <summary>
        /// Forwards only to the graph; the metrics control takes no part in preparing or releasing
        /// resources.
        /// </summary>
        public void PrepareResources()
        {
            m_cdpGraph.PrepareResources();
        }

        public void ReleaseResources()
        {
            m_cdpGraph.ReleaseResources();
        }
    }
}
