using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.Cdp1xEvdo
{
    [System.ComponentModel.DesignerCategory("")]
    public class RLCdpAndMetricsViewCombinedOff : Agilent.SA.Application.Controls.DualHorzResultView
    {
        public event EventHandler RefreshEvent;
        private RLCDPBarGraphIQPh m_cdpGraphIqPhase;
        private CdpMetricsUplink m_cdpMetricsUplink;
        private IDataDictionary _data;

        /// <summary>
        /// Construction order matters: the data dictionary must be stored before
        /// InitializeComponent, because both child controls are created from it.
        /// </summary>
        public RLCdpAndMetricsViewCombinedOff(IDataDictionary data)
        {
            this._data = data;
            InitializeComponent();
            AssignResultControls();
            // Set the default window control
            this.CurrentWindow = m_cdpGraphIqPhase;
            m_cdpGraphIqPhase.InitializeParameters(RLNameStringDisplay.CodeDomainPower1);
            m_cdpMetricsUplink.InitializeParameters(RLNameStringDisplay.CodeDomainPower1);
            m_cdpGraphIqPhase.CdpOvsfGraphIPhase.Name = RLNameStringDisplay.GraphCodeDomainPower;    // The title of the graph
            m_cdpGraphIqPhase.CdpOvsfGraphQPhase.Name = RLNameStringDisplay.GraphCodeDomainPower;    // The title of the graph
            // Handlers run in the order they are added here, so the graph is refreshed before the
            // metrics on every notification.
            this.RefreshEvent += new System.EventHandler(this.m_cdpGraphIqPhase.OnRefresh);
            this.RefreshEvent += new System.EventHandler(this.m_cdpMetricsUplink.OnRefresh);
        }
        private void AssignResultControls()
        {
            // Assign Top and Bottom results

            this.TopResult = m_cdpGraphIqPhase;
            this.BottomResult = m_cdpMetricsUplink;
            // Default main window
            this.CurrentWindow = m_cdpGraphIqPhase;
            // This is the name that the window uses in the Mini tabs.
            this.Name = "CdpAndMetricsView";
        }
        /// <summary>
        /// The child controls are created here, so AssignResultControls and every later call on
        /// them depend on this running first.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_cdpMetricsUplink = new CdpMetricsUplink(_data);
            this.m_cdpGraphIqPhase = new RLCDPBarGraphIQPh(_data);
            this.Size = new Size(882, 440);
            // Assign the Top and Bottom results
            this.TopResult = this.m_cdpGraphIqPhase;
            this.BottomResult = this.m_cdpMetricsUplink;
            // Set the proportion of display so that the top window has most
            this.Proportion = WindowProportion.TopEighty;
        }
        public RLCDPBarGraphIQPh CdpGraphIqPhase
        {
            get
            {
                return m_cdpGraphIqPhase;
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
            m_cdpGraphIqPhase.DrawResults();

            // Call the draw results function to paint the metrics 
            m_cdpMetricsUplink.DrawResults();

            // Call the function to refresh. This will update the graph and the metrics
            if (RefreshEvent != null)
            {
                // Every subscriber is notified twice, once for trace results and once for scalar
                // results, so each handler must tolerate both kinds.
                RefreshEvent(this, new RefreshEventArgs("TraceResults"));
                RefreshEvent(this, new RefreshEventArgs("ScalarResults"));
            }
        }
        /// <summary>
        /// Only the graph holds resources to prepare and release; the metrics table takes no part.
        /// </summary>
        public void PrepareResources()
        {
            m_cdpGraphIqPhase.PrepareResources();
        }
        public void ReleaseResources()
        {
            m_cdpGraphIqPhase.ReleaseResources();
        }
    }
}
