/*
 * Builds the uplink IQ symbol view with four windows: the IQ-phase CDP bar graph, the symbol power
 * graph, the IQ symbol polar vector graph and the IQ error metrics panel. InitializeComponent
 * creates them through their properties, so with a CdpWcdmaViewContainer they are stored in its
 * slots and without one in the view's own fields. The constructor registers them with AddWindow in
 * NextWindowOrder sequence 1 to 4 and makes the CDP graph current. It then reads the measurement's
 * data dictionary, calls InitializePolarGraph and resizes the CDP graph. The polar graph, symbol
 * power graph and error metrics slots are shared with IqSymbolPolarViewDownlink, so the view built
 * last on a container supplies those instances to both.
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
    public class IqSymbolPolarViewUplink : ResultsView
    {
        private System.ComponentModel.IContainer components = null;

        private CdpWcdmaMeasurement m_cdpWcdmaMeasurement;
        private IDataDictionary m_data = null;

        private CdpWcdmaViewContainer _viewContainer;
        private IqErrorMetrics m_iqErrorMetrics;
        private SymbolPowerInChipGraph m_symbolPowerGraph;
        private CodeDomainBarGraphIqPhase m_cdpGraphIqPhase;
        private IqSymbolPolarVectorGraph m_iqPolarGraph;

        public IqSymbolPolarViewUplink()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        public IqSymbolPolarViewUplink(IMeasurement theMeas, CdpWcdmaViewContainer viewContainer)
        {
            // Must be set before InitializeComponent so its property assignments store the new
            // controls in the container.
            _viewContainer = viewContainer;

            // This call is required by the Windows.Forms Designer.
            InitializeComponent();


            // Registered in NextWindowOrder sequence rather than creation order;
            // InitializeComponent creates the error metrics panel first even though it is window
            // 4.
            AddWindow(CdpGraphIqPhase);
            AddWindow(SymbolPowerGraph);
            AddWindow(IqPolarGraph);
            AddWindow(IqErrorMetrics);
            CurrentWindow = CdpGraphIqPhase;

            // A measurement of another type makes this cast throw; a null one passes and then
            // fails at the DataDictionary read below.
            m_cdpWcdmaMeasurement = (CdpWcdmaMeasurement)theMeas;

            // Get the DataDictionary for getting the data out of the measurement.
            IDataContainer container = m_cdpWcdmaMeasurement as IDataContainer;
            m_data = container.DataDictionary;

            InitializePolarGraph();
            // Only the IQ-phase bar graph gets a Resize call, after InitializeComponent has given
            // it its 430 by 282 Size and enabled its docking.
            CdpGraphIqPhase.Resize();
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

        private void InitializePolarGraph()
        {
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IqSymbolPolarViewUplink));
            IqErrorMetrics = new IqErrorMetrics();
            IqPolarGraph = new IqSymbolPolarVectorGraph();
            SymbolPowerGraph = new SymbolPowerInChipGraph();
            CdpGraphIqPhase = new CodeDomainBarGraphIqPhase();
            ((System.ComponentModel.ISupportInitialize)(_dockingManager)).BeginInit();
            this.SuspendLayout();
            // 
            // _dockingManager
            // 
            _dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
            _dockingManager.SetDockLabel(this.IqErrorMetrics, "IqErrorMetrics");
            _dockingManager.SetDockLabel(this.IqPolarGraph, "IqSymbolPolarVectorGraph");
            _dockingManager.SetDockLabel(this.SymbolPowerGraph, "SymbolPowerGraph");
            _dockingManager.SetDockLabel(this.CdpGraphIqPhase, "CodeDomainBarGraphIqPhase");
            // 
            // m_iqErrorMetrics
            // 
            this.IqErrorMetrics.Caption = "";
            this.IqErrorMetrics.DefaultGraph = null;
            this.IqErrorMetrics.DesiredSize = new System.Drawing.Size(120, 232);
            _dockingManager.SetEnableDocking(this.IqErrorMetrics, true);
            this.IqErrorMetrics.Location = new System.Drawing.Point(1, 1);
            this.IqErrorMetrics.Name = "m_iqErrorMetrics";
            this.IqErrorMetrics.NextWindowOrder = 4;
            this.IqErrorMetrics.ResultName = "IqErrorMetrics";
            this.IqErrorMetrics.Size = new System.Drawing.Size(426, 278);
            this.IqErrorMetrics.TabIndex = 4;
            // 
            // m_iqPolarGraph
            // 
            this.IqPolarGraph.Caption = "";
            this.IqPolarGraph.DefaultMetrics = null;
            this.IqPolarGraph.DesiredSize = new System.Drawing.Size(120, 232);
            _dockingManager.SetEnableDocking(this.IqPolarGraph, true);
            this.IqPolarGraph.Location = new System.Drawing.Point(1, 1);
            this.IqPolarGraph.Name = "m_iqPolarGraph";
            this.IqPolarGraph.NextWindowOrder = 3;
            this.IqPolarGraph.ResultName = "IqSymbolPolarVectorGraph";
            this.IqPolarGraph.Size = new System.Drawing.Size(430, 278);
            this.IqPolarGraph.TabIndex = 3;
            // 
            // m_symbolPowerGraph
            // 
            this.SymbolPowerGraph.Caption = "";
            this.SymbolPowerGraph.DefaultMetrics = null;
            this.SymbolPowerGraph.DesiredSize = new System.Drawing.Size(120, 232);
            _dockingManager.SetEnableDocking(this.SymbolPowerGraph, true);
            this.SymbolPowerGraph.Location = new System.Drawing.Point(1, 1);
            this.SymbolPowerGraph.Name = "m_symbolPowerGraph";
            this.SymbolPowerGraph.NextWindowOrder = 2;
            this.SymbolPowerGraph.ResultName = "SymbolPowerGraph";
            this.SymbolPowerGraph.Size = new System.Drawing.Size(426, 282);
            this.SymbolPowerGraph.TabIndex = 2;
            // 
            // m_cdpGraphIqPhase
            // 
            this.CdpGraphIqPhase.Caption = "";
            this.CdpGraphIqPhase.DesiredSize = new System.Drawing.Size(120, 232);
            _dockingManager.SetEnableDocking(this.CdpGraphIqPhase, true);
            this.CdpGraphIqPhase.Location = new System.Drawing.Point(1, 1);
            this.CdpGraphIqPhase.Name = "m_cdpGraphIqPhase";
            this.CdpGraphIqPhase.NextWindowOrder = 1;
            this.CdpGraphIqPhase.ResultName = "CodeDomainBarGraphIqPhase";
            this.CdpGraphIqPhase.Size = new System.Drawing.Size(430, 282);
            this.CdpGraphIqPhase.TabIndex = 1;
            // 
            // IqSymbolPolarViewUplink
            // 
            this.Name = "IqSymbolPolarViewUplink";
            this.Size = new System.Drawing.Size(864, 568);
            ((System.ComponentModel.ISupportInitialize)(_dockingManager)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion


        public IqErrorMetrics IqErrorMetrics
        {
            // Reads and writes the container's IqErrorMetrics slot, which
            // IqSymbolPolarViewDownlink also uses. Constructing either view on that container
            // replaces the instance the other one returns.
            get { return _viewContainer != null ? _viewContainer.IqErrorMetrics : m_iqErrorMetrics; }
            set { if (_viewContainer != null) _viewContainer.IqErrorMetrics = value; else m_iqErrorMetrics = value; }
        }

        public SymbolPowerInChipGraph SymbolPowerGraph
        {
            // Through a container, this is the SymbolPowerGraph slot shared with
            // IqSymbolPolarViewDownlink, so the most recently constructed of the two views owns
            // the instance both display.
            get { return _viewContainer != null ? _viewContainer.SymbolPowerGraph : m_symbolPowerGraph; }
            set { if (_viewContainer != null) _viewContainer.SymbolPowerGraph = value; else m_symbolPowerGraph = value; }
        }

        /// <summary>
        /// The uplink screens use the IQ-phase bar graph type in place of CodeDomainBarGraph. This
        /// property is the container's CdpGraphIqPhase, a different slot from the one used by
        /// CdpAndCdeViewUplink; made without a container, the view keeps it.
        /// </summary>
        public CodeDomainBarGraphIqPhase CdpGraphIqPhase
        {
            get { return _viewContainer != null ? _viewContainer.CdpGraphIqPhase : m_cdpGraphIqPhase; }
            set { if (_viewContainer != null) _viewContainer.CdpGraphIqPhase = value; else m_cdpGraphIqPhase = value; }
        }

        public IqSymbolPolarVectorGraph IqPolarGraph
        {
            get { return _viewContainer != null ? _viewContainer.IqPolarGraph : m_iqPolarGraph; }
            set { if (_viewContainer != null) _viewContainer.IqPolarGraph = value; else m_iqPolarGraph = value; }
        }
    }


}
