/*
 * Builds the downlink IQ symbol view with four windows: the CDP bar graph, the symbol power graph,
 * the IQ symbol polar vector graph and the IQ error metrics panel. InitializeComponent creates
 * each window through its property. The constructor registers them with AddWindow in
 * NextWindowOrder sequence 1 to 4, makes the CDP graph current and reads the measurement's data
 * dictionary. InitializePolarGraph runs last and sets the polar graph to one point per symbol,
 * plus-shaped symbols, state shape FDD_QPSK_CDP and a visible graticule. The polar graph, symbol
 * power graph and metrics panel go through the same container slots that IqSymbolPolarViewUplink
 * uses.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;


namespace Agilent.SA.Measurements.CodeDomainWcdma
{
    /// <summary>
    /// Given a CdpWcdmaViewContainer, the view keeps no graph instances of its own: every window
    /// property reads and writes the shared container, so screens that use the same property show
    /// the same control. Made without one, the view keeps its windows itself.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class IqSymbolPolarViewDownlink : ResultsView
    {
        private System.ComponentModel.IContainer components = null;

        private CdpWcdmaMeasurement m_cdpWcdmaMeasurement;
        private IDataDictionary m_data = null;

        private CdpWcdmaViewContainer _viewContainer;
        private IqSymbolPolarVectorGraph m_iqPolarGraph;
        private IqErrorMetrics m_iqErrorMetrics;
        private CodeDomainBarGraph m_cdpGraph;
        private SymbolPowerInChipGraph m_symbolPowerGraph;

        public IqSymbolPolarViewDownlink()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        public IqSymbolPolarViewDownlink(IMeasurement theMeas,CdpWcdmaViewContainer viewContainer)
        {
            // This must be set before InitializeComponent. The designer code assigns each new
            // graph through a property setter that writes into _viewContainer.
            _viewContainer = viewContainer;

            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Added in the order of the NextWindowOrder values, 1 through 4, that
            // InitializeComponent gives them, not in the order it created them.
            AddWindow(CdpGraph);
            AddWindow(SymbolPowerGraph);
            AddWindow(IqPolarGraph);
            AddWindow(IqErrorMetrics);
            CurrentWindow = CdpGraph;

            // A measurement of another type makes this cast throw; a null one passes and then
            // fails at the DataDictionary read below.
            m_cdpWcdmaMeasurement = (CdpWcdmaMeasurement)theMeas;

            // Get the DataDictionary for getting the data out of the measurement.
            IDataContainer container = m_cdpWcdmaMeasurement as IDataContainer;
            m_data = container.DataDictionary;

            // Called after InitializeComponent because it dereferences IqPolarGraph, which holds
            // nothing until the designer code has created it. With a container, it configures the
            // instance now held there.
            InitializePolarGraph();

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

        /// <summary>
        /// The settings live on the current IqPolarGraph instance. If IqSymbolPolarViewUplink is
        /// later built on the same container, it puts a new IqSymbolPolarVectorGraph into that
        /// slot, and these calls are not repeated for it.
        /// </summary>
        private void InitializePolarGraph()
        {
            // data has only 1 point per symbol, we therefore use the PointsPerSymbol = 1
            IqPolarGraph.IqPolarGraph.CData.PointsPerSymbol = 1;
            // The X axis gets the same one-point-per-symbol setting as the data above.
            IqPolarGraph.IqPolarGraph.CData.XPointsPerSymbol = 1;

            IqPolarGraph.IqPolarGraph.CDraw.SymType = SymbolDrawType.SYMBOL_PLUS;

            // Set the vector state, i.e. the data type always
            // starting with the first point,
            IqPolarGraph.IqPolarGraph.CDraw.SymStateShape = StateType.FDD_QPSK_CDP;

            IqPolarGraph.IqPolarGraph.Graticule.ShowScalePDiv = true;

            // switch the graticule on
            IqPolarGraph.IqPolarGraph.GraticuleOn=true;

        }
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IqSymbolPolarViewDownlink));
            IqPolarGraph = new IqSymbolPolarVectorGraph();
            IqErrorMetrics = new IqErrorMetrics();
            CdpGraph = new CodeDomainBarGraph();
            SymbolPowerGraph = new SymbolPowerInChipGraph();
            ((System.ComponentModel.ISupportInitialize)(_dockingManager)).BeginInit();
            this.SuspendLayout();
            // 
            // _dockingManager
            // 
            _dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
            _dockingManager.SetDockLabel(this.IqPolarGraph, "IqSymbolPolarVectorGraph");
            _dockingManager.SetDockLabel(this.IqErrorMetrics, "IqErrorMetrics");
            _dockingManager.SetDockLabel(this.CdpGraph, "CodeDomainBarGraph");
            _dockingManager.SetDockLabel(this.SymbolPowerGraph, "SymbolPowerGraph");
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
            this.IqPolarGraph.Size = new System.Drawing.Size(424, 277);
            this.IqPolarGraph.TabIndex = 3;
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
            this.IqErrorMetrics.Size = new System.Drawing.Size(424, 277);
            this.IqErrorMetrics.TabIndex = 4;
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
            this.CdpGraph.Size = new System.Drawing.Size(424, 275);
            this.CdpGraph.TabIndex = 1;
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
            this.SymbolPowerGraph.Size = new System.Drawing.Size(424, 275);
            this.SymbolPowerGraph.TabIndex = 2;
            // 
            // IqSymbolPolarViewDownlink
            // 
            this.Name = "IqSymbolPolarViewDownlink";
            this.Size = new System.Drawing.Size(856, 560);
            ((System.ComponentModel.ISupportInitialize)(_dockingManager)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

    
        public IqSymbolPolarVectorGraph IqPolarGraph
        {
            // Shares the container's IqPolarGraph slot with IqSymbolPolarViewUplink. Building this
            // view and then the uplink view on one container leaves both returning the uplink
            // view's graph, which has not had InitializePolarGraph's settings applied.
            get { return _viewContainer != null ? _viewContainer.IqPolarGraph : m_iqPolarGraph; }
            set { if (_viewContainer != null) _viewContainer.IqPolarGraph = value; else m_iqPolarGraph = value; }
        }

        public IqErrorMetrics IqErrorMetrics
        {
            get { return _viewContainer != null ? _viewContainer.IqErrorMetrics : m_iqErrorMetrics; }
            set { if (_viewContainer != null) _viewContainer.IqErrorMetrics = value; else m_iqErrorMetrics = value; }
        }

        public CodeDomainBarGraph CdpGraph
        {
            get { return _viewContainer != null ? _viewContainer.CdpGraph : m_cdpGraph; }
            set { if (_viewContainer != null) _viewContainer.CdpGraph = value; else m_cdpGraph = value; }
        }

        public SymbolPowerInChipGraph SymbolPowerGraph
        {
            get { return _viewContainer != null ? _viewContainer.SymbolPowerGraph : m_symbolPowerGraph; }
            set { if (_viewContainer != null) _viewContainer.SymbolPowerGraph = value; else m_symbolPowerGraph = value; }
        }
    }


}
