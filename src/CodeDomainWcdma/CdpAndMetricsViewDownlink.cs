/*
 * Builds the downlink results view that pairs the CDP bar graph with a CdpMetricsDownlink panel.
 * InitializeComponent creates both through the CdpGraph and CdpMetricsDownlink properties, which
 * store them in a CdpWcdmaViewContainer when the constructor got one and in the view's fields
 * otherwise. The constructor registers the graph and the panel in window order 1 and 2, makes the
 * graph current and keeps the measurement's data dictionary. The CdpGraph slot is the same one the
 * other downlink views use, so the view built last on a container decides which graph instance
 * they all return.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;


namespace Agilent.SA.Measurements.CodeDomainWcdma
{
    [System.ComponentModel.DesignerCategory("")]
    public class CdpAndMetricsViewDownlink : ResultsView
    {
        private System.ComponentModel.IContainer components = null;

        private CdpWcdmaMeasurement m_cdpWcdmaMeasurement;
        private IDataDictionary m_data = null;

        private CdpWcdmaViewContainer _viewContainer;
        private CdpMetricsDownlink m_cdpMetricsDownlink;
        private CodeDomainBarGraph m_cdpGraph;

        public CdpAndMetricsViewDownlink()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        public CdpAndMetricsViewDownlink(IMeasurement theMeas, CdpWcdmaViewContainer viewContainer)
        {
            // Set first because InitializeComponent assigns through the properties; a null
            // container here sends both controls to the view's own fields instead.
            _viewContainer = viewContainer;
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            AddWindow(CdpGraph);
            AddWindow(CdpMetricsDownlink);
            // The graph, with NextWindowOrder 1, is made current rather than the metrics panel.
            CurrentWindow = CdpGraph;

            // A measurement of another type makes this cast throw; a null one passes and then
            // fails at the DataDictionary read below.
            m_cdpWcdmaMeasurement = (CdpWcdmaMeasurement)theMeas;

            // Get the DataDictionary for getting the data out of the measurement.
            IDataContainer container = m_cdpWcdmaMeasurement as IDataContainer;
            m_data = container.DataDictionary;

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
      
        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CdpAndMetricsViewDownlink));
            CdpGraph = new CodeDomainBarGraph();
            CdpMetricsDownlink = new CdpMetricsDownlink();
            ((System.ComponentModel.ISupportInitialize)(_dockingManager)).BeginInit();
            this.SuspendLayout();
            // 
            // _dockingManager
            // 
            _dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
            _dockingManager.SetDockLabel(this.CdpGraph, "CodeDomainBarGraph");
            _dockingManager.SetDockLabel(this.CdpMetricsDownlink, "CdpMetricsDownlink");
            // 
            // m_cdpGraph
            // 
            this.CdpGraph.Caption = "";
            this.CdpGraph.DefaultMetrics = null;
            this.CdpGraph.DesiredSize = new System.Drawing.Size(120, 232);
            _dockingManager.SetEnableDocking(this.CdpGraph, true);
            this.CdpGraph.Location = new System.Drawing.Point(1, 1);
            this.CdpGraph.Name = "m_cdpGraph";
            this.CdpGraph.NextWindowOrder = 1;
            this.CdpGraph.ResultName = "CodeDomainBarGraph";
            this.CdpGraph.Size = new System.Drawing.Size(774, 322);
            this.CdpGraph.TabIndex = 1;
            // 
            // m_cdpMetricsDownlink
            // 
            this.CdpMetricsDownlink.Caption = "";
            this.CdpMetricsDownlink.DefaultGraph = null;
            this.CdpMetricsDownlink.DesiredSize = new System.Drawing.Size(120, 232);
            _dockingManager.SetEnableDocking(this.CdpMetricsDownlink, true);
            this.CdpMetricsDownlink.Location = new System.Drawing.Point(1, 1);
            this.CdpMetricsDownlink.Name = "m_cdpMetricsDownlink";
            this.CdpMetricsDownlink.NextWindowOrder = 2;
            this.CdpMetricsDownlink.ResultName = "CdpMetricsDownlink";
            this.CdpMetricsDownlink.Size = new System.Drawing.Size(774, 166);
            this.CdpMetricsDownlink.TabIndex = 2;
            // 
            // CdpAndMetricsViewDownlink
            // 
            this.Name = "CdpAndMetricsViewDownlink";
            this.Size = new System.Drawing.Size(776, 496);
            ((System.ComponentModel.ISupportInitialize)(_dockingManager)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Each construction of this view on a container assigns a new CdpMetricsDownlink into it,
        /// replacing any earlier instance.
        /// </summary>
        public CdpMetricsDownlink CdpMetricsDownlink
        {
            get { return _viewContainer != null ? _viewContainer.CdpMetricsDownlink : m_cdpMetricsDownlink; }
            set { if (_viewContainer != null) _viewContainer.CdpMetricsDownlink = value; else m_cdpMetricsDownlink = value; }
        }

        /// <summary>
        /// This getter and setter go through the container's CdpGraph slot, so the control is
        /// shared with whichever view uses CdpGraph; made without a container, the view keeps it.
        /// </summary>
        public CodeDomainBarGraph CdpGraph
        {
            get { return _viewContainer != null ? _viewContainer.CdpGraph : m_cdpGraph; }
            set { if (_viewContainer != null) _viewContainer.CdpGraph = value; else m_cdpGraph = value; }
        }
    }


}
