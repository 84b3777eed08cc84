/*
 * Builds a results view with two bar graphs, one for CDP and one for CDE, docked through the base
 * view's docking manager. InitializeComponent creates both graphs and stores them through the
 * CdpGraph and CdeGraph properties. Those properties write into the CdpWcdmaViewContainer when one
 * was given and into the view's own fields otherwise, so the container has to be set before
 * InitializeComponent runs. The constructor then hands both graphs to AddWindow, makes the CDP
 * graph current and keeps the measurement's data dictionary.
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
    public class CdpAndCdeViewDownlink : ResultsView
    {
        private System.ComponentModel.IContainer components = null;

        private CdpWcdmaMeasurement m_cdpWcdmaMeasurement;
        private IDataDictionary m_data = null;

        private CdpWcdmaViewContainer _viewContainer;
        private CodeDomainBarGraph m_cdpGraph;
        private CodeDomainBarGraph m_cdeGraph;

        public CdpAndCdeViewDownlink()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        public CdpAndCdeViewDownlink(IMeasurement theMeas, CdpWcdmaViewContainer viewContainer)
        {
            // Assigned before InitializeComponent so the graphs it creates land in the container's
            // slots rather than in m_cdpGraph and m_cdeGraph.
            _viewContainer = viewContainer;
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            AddWindow(CdpGraph);
            AddWindow(CdeGraph);
            // The CDP graph, which InitializeComponent gives NextWindowOrder 1, starts as the
            // current window.
            CurrentWindow = CdpGraph;

            // A measurement of another type makes this cast throw; a null one passes the cast and
            // then fails at the DataDictionary read, because the as-cast below also yields null.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CdpAndCdeViewDownlink));
            CdpGraph = new CodeDomainBarGraph();
            CdeGraph = new CodeDomainBarGraph();
            ((System.ComponentModel.ISupportInitialize)(_dockingManager)).BeginInit();
            this.SuspendLayout();
            // 
            // _dockingManager
            // 
            _dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
            _dockingManager.SetDockLabel(this.CdpGraph, "CodeDomainBarGraph");
            _dockingManager.SetDockLabel(this.CdeGraph, "CodeDomainBarGraph");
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
            this.CdpGraph.Size = new System.Drawing.Size(694, 250);
            this.CdpGraph.TabIndex = 1;
            // 
            // m_cdeGraph
            // 
            this.CdeGraph.Caption = "";
            this.CdeGraph.DefaultMetrics = null;
            this.CdeGraph.DesiredSize = new System.Drawing.Size(120, 232);
            _dockingManager.SetEnableDocking(this.CdeGraph, true);
            this.CdeGraph.Location = new System.Drawing.Point(1, 1);
            this.CdeGraph.Name = "m_cdeGraph";
            this.CdeGraph.NextWindowOrder = 2;
            this.CdeGraph.ResultName = "CodeDomainBarGraph";
            this.CdeGraph.Size = new System.Drawing.Size(694, 246);
            this.CdeGraph.TabIndex = 2;
            // 
            // CdpAndCdeViewDownlink
            // 
            this.Name = "CdpAndCdeViewDownlink";
            this.Size = new System.Drawing.Size(696, 504);
            ((System.ComponentModel.ISupportInitialize)(_dockingManager)).EndInit();
            this.ResumeLayout(false);

        }
      #endregion

        public CodeDomainBarGraph CdpGraph
        {
            // With a container this is its shared CdpGraph slot: building this view and then
            // CdpAndMetricsViewDownlink on one container leaves both views returning the second
            // view's graph.
            get { return _viewContainer != null ? _viewContainer.CdpGraph : m_cdpGraph; }
            set { if (_viewContainer != null) _viewContainer.CdpGraph = value; else m_cdpGraph = value; }
        }

        public CodeDomainBarGraph CdeGraph
        {
            get { return _viewContainer != null ? _viewContainer.CdeGraph : m_cdeGraph; }
            set { if (_viewContainer != null) _viewContainer.CdeGraph = value; else m_cdeGraph = value; }
        }
    }


}
