namespace Agilent.SA.Measurements.CodeDomainWcdma
{
    /// <summary>
    /// A view containing the DemodBitsTable and the SymbolPowerInChipGraph.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class DemodBitsLongCaptureView : Agilent.SA.Application.Controls.ResultsView
    {
        private System.ComponentModel.IContainer components;
        private CdpWcdmaMeasurement m_cdpWcdmaMeasurement; //!< The measurement passed to the view. Used in place of the view's base MeasurementBase field.
        private Agilent.SA.InstInterfaces.IDataDictionary m_data; //!< A measurement's DataDictionary.
        private CdpWcdmaViewContainer _viewContainer;
        private SymbolPowerInChipGraph m_symbolPowerGraph; //!< Holds the graph when no view container is supplied.
        private DemodBitsTable m_demodBitsTable; //!< Holds the table when no view container is supplied.

        /// <summary>
        /// Constructor.
        /// </summary>
        public DemodBitsLongCaptureView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Constructor.  Add this view to windows.  
        /// </summary>
        /// <param name="theMeas"> The measurement to which the result is attached. </param>
        /// <param name="viewContainer">Container to store objects that this will instantiate (since UI components must be re-used.</param>
        public DemodBitsLongCaptureView(Agilent.SA.Application.IMeasurement theMeas, CdpWcdmaViewContainer viewContainer)
        {
            _viewContainer = viewContainer;
            InitializeComponent();
            AddWindow(SymbolPowerGraph);   // add window 1 (the SymbolPowerInChipGraph)
            AddWindow(DemodBitsTable);     // add window 2 (the DemodBitsTable)
            CurrentWindow  = SymbolPowerGraph;

            // Save the measurement in a measurement object, and save the DataDictionary, for easy and efficient access.
            m_cdpWcdmaMeasurement = (CdpWcdmaMeasurement) theMeas;
            Agilent.SA.InstInterfaces.IDataContainer ee = m_cdpWcdmaMeasurement;
            m_data = ee.DataDictionary;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DemodBitsLongCaptureView));
            this.DemodBitsTable = new DemodBitsTable();
            this.SymbolPowerGraph = new SymbolPowerInChipGraph();
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
            this.SuspendLayout();
            // 
            // _dockingManager
            // 
            this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
            this._dockingManager.SetDockLabel(this.DemodBitsTable, "DemodBitsTable");
            this._dockingManager.SetDockLabel(this.SymbolPowerGraph, "SymbolPowerGraph");
            // 
            // m_demodBitsTable
            // 
            this.DemodBitsTable.Caption = "";
            this.DemodBitsTable.DefaultGraph = null;
            this.DemodBitsTable.DesiredSize = new System.Drawing.Size(120, 232);
            this._dockingManager.SetEnableDocking(this.DemodBitsTable, true);
            this.DemodBitsTable.Location = new System.Drawing.Point(1, 1);
            this.DemodBitsTable.Name = "m_demodBitsTable";
            this.DemodBitsTable.NextWindowOrder = 2;
            this.DemodBitsTable.ResultName = "DemodBitsTable";
            this.DemodBitsTable.Size = new System.Drawing.Size(766, 222);
            this.DemodBitsTable.TabIndex = 2;
            // 
            // m_symbolPowerGraph
            // 
            this.SymbolPowerGraph.Caption = "";
            this.SymbolPowerGraph.DefaultMetrics = null;
            this.SymbolPowerGraph.DesiredSize = new System.Drawing.Size(120, 232);
            this._dockingManager.SetEnableDocking(this.SymbolPowerGraph, true);
            this.SymbolPowerGraph.Location = new System.Drawing.Point(1, 1);
            this.SymbolPowerGraph.Name = "m_symbolPowerGraph";
            this.SymbolPowerGraph.NextWindowOrder = 1;
            this.SymbolPowerGraph.ResultName = "SymbolPowerGraph";
            this.SymbolPowerGraph.Size = new System.Drawing.Size(766, 226);
            this.SymbolPowerGraph.TabIndex = 1;
            // 
            // DemodBitsLongCaptureView
            // 
            this.Name = "DemodBitsLongCaptureView";
            this.Size = new System.Drawing.Size(768, 456);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        public SymbolPowerInChipGraph SymbolPowerGraph
        {
            get
            {
                return _viewContainer != null ? _viewContainer.SymbolPowerGraph : m_symbolPowerGraph;
            }
            set
            {
                if (_viewContainer != null)
                    _viewContainer.SymbolPowerGraph = value;
                else
                    m_symbolPowerGraph = value;
            }
        }

        public DemodBitsTable DemodBitsTable
        {
            get
            {
                return _viewContainer != null ? _viewContainer.DemodBitsTable : m_demodBitsTable;
            }
            set
            {
                if (_viewContainer != null)
                    _viewContainer.DemodBitsTable = value;
                else
                    m_demodBitsTable = value;
            }
        }

    }
}
