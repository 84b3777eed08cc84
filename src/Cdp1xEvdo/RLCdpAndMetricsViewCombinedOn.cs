using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.Cdp1xEvdo
{
    /// <summary>
    /// Result view that puts the combined I/Q bar graph above the uplink metrics table, with the
    /// graph getting eighty percent of the height.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class RLCdpAndMetricsViewCombinedOn : Agilent.SA.Application.Controls.DualHorzResultView
    {
        public event System.EventHandler RefreshEvent;
        private RLCDPBarGraphIQCombined m_cdpGraphIqPhaseCombined;
        private CdpMetricsUplink m_cdpMetricsUplink;
        private IDataDictionary _data;

        /// <summary>
        /// The data dictionary must be stored before InitializeComponent, because both child
        /// controls are built from it.
        /// </summary>
        public RLCdpAndMetricsViewCombinedOn(IDataDictionary data)
        {
            this._data = data;
            InitializeComponent();
            AssignResultControls();
            // Set the default window control
            this.CurrentWindow = m_cdpGraphIqPhaseCombined;
            m_cdpGraphIqPhaseCombined.InitializeParameters(RLNameStringDisplay.CodeDomainPower1);
            m_cdpMetricsUplink.InitializeParameters(RLNameStringDisplay.CodeDomainPower1);
            // A single combined graph is shown, so only one title is set.
            m_cdpGraphIqPhaseCombined.CodeDomainOvsfGraph.Name = RLNameStringDisplay.GraphCodeDomainPower;    // The title of the graph
            // Handlers run in subscription order, so the graph refreshes before the metrics.
            this.RefreshEvent += new System.EventHandler(this.m_cdpGraphIqPhaseCombined.OnRefresh);
            this.RefreshEvent += new System.EventHandler(this.m_cdpMetricsUplink.OnRefresh);
        }
        private void AssignResultControls()
        {
            // Assign Top and Bottom results
            this.TopResult = m_cdpGraphIqPhaseCombined;
            this.BottomResult = m_cdpMetricsUplink;
            // Default main window
            this.CurrentWindow = m_cdpGraphIqPhaseCombined;
            // This is the name that the window uses in the Mini tabs.
            this.Name = "CdpAndMetricsView";
        }
        /// <summary>
        /// The child controls are created here and must exist before AssignResultControls and the
        /// parameter setup run.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_cdpMetricsUplink = new CdpMetricsUplink(_data);
            this.m_cdpGraphIqPhaseCombined = new RLCDPBarGraphIQCombined(_data);
            this.Size = new Size(882, 440);
            // Assign the Top and Bottom results
            this.TopResult = this.m_cdpGraphIqPhaseCombined;
            this.BottomResult = this.m_cdpMetricsUplink;
            // Set the proportion of display so that the top window has most
            this.Proportion = WindowProportion.TopEighty;
        }
        public RLCDPBarGraphIQCombined CdpGraph
        {
            get
            {
                return m_cdpGraphIqPhaseCombined;
            }
        }
        public CdpMetricsUplink CdpMetrics
        {
            get
            {
                return m_cdpMetricsUplink;
            }
        }
        //procedure and functions
        public void UpdateResults()
        {
            // Call the draw results function to paint the Bargraph for Cdp and the Code Domain Power
            m_cdpGraphIqPhaseCombined.DrawResults();

            // Call the draw results function to paint the metrics 
            m_cdpMetricsUplink.DrawResults();

            // Call the function to refresh. This will update the graph and the metrics.
            if (RefreshEvent != null)
            {
                // Subscribers are notified twice, first with trace results and then with scalar
                // results.
                RefreshEvent(this, new RefreshEventArgs("TraceResults"));
                RefreshEvent(this, new RefreshEventArgs("ScalarResults"));
            }
        }
        /// <summary>
        /// Only the combined graph has resources to prepare and release.
        /// </summary>
        public void PrepareResources()
        {
            m_cdpGraphIqPhaseCombined.PrepareResources();
        }
        public void ReleaseResources()
        {
            m_cdpGraphIqPhaseCombined.ReleaseResources();
        }
    }
}
