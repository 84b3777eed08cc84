using Agilent.Sa.Vsa.OfdmLte.UI.Common;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.WlanEvm
{
    [System.ComponentModel.DesignerCategory("")]
    public class WlanOFDMQuadView : QuadResultsView
    {
        private IqPolarGraphResult m_iqPolarGraph;
        private IqErrorMetricsOFDM m_iqErrorMetrics;
        private EVMVsSymbolGraphResults m_symbolEVMGraph;
        private EVMVsCarrGraphResults m_carrierEVMGraph;

        private System.ComponentModel.IContainer components;

        private Agilent.SA.Application.IMeasurement m_Measurement;
        private Agilent.SA.InstInterfaces.IDataDictionary m_data;

        #region Initialization and Cleanup

        /// <summary>
        /// Initializes OFDM Quad View
        /// </summary>
        public WlanOFDMQuadView(Agilent.SA.Application.IMeasurement theMeas)
        {
            InitializeComponent();         
            m_Measurement = theMeas;
            // When the measurement is not an IDataContainer, m_data stays null and is passed on to
            // the metrics control as null.
            Agilent.SA.InstInterfaces.IDataContainer meas = m_Measurement as Agilent.SA.InstInterfaces.IDataContainer;

            if (meas != null)
                m_data = meas.DataDictionary;
            
            // The result controls are created here, so this must come before the
            // InitializeParameters calls that use them.
            AssignResultControls();

            //Initialize graph parameters
            m_carrierEVMGraph.InitializeParameters(NameStrings.EvmCarrView1);
            m_iqErrorMetrics.InitializeParameters(m_data);

        }

        /// <summary>
        /// Cleanup. 
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code
        /// <remarks>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </remarks>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion

        private void AssignResultControls()
        {
            m_iqPolarGraph = new IqPolarGraphResult(m_Measurement, this, "IQPolarV", "I/Q Measured Polar Graph", false);
            m_iqErrorMetrics = new IqErrorMetricsOFDM(m_data, false, 0);
            m_symbolEVMGraph = new EVMVsSymbolGraphResults(m_Measurement);
            m_carrierEVMGraph = new EVMVsCarrGraphResults(m_Measurement);

            //attach result controls to their view window locations
            LeftTopResult = m_symbolEVMGraph;
            RightTopResult = m_carrierEVMGraph;
            LeftBottomResult = m_iqPolarGraph;
            RightBottomResult = m_iqErrorMetrics;

            m_iqPolarGraph.PolarGraph.GraphTitleText.Name = "   I/Q Polar Graph";

            m_iqPolarGraph.PolarGraph.CScale.YCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Polar;

            // Generates event to load the properties panel with settings for the "active" view
            CurrentWindow = (IResultControl)m_symbolEVMGraph;  
        }

        #region Public Methods

        public EVMVsCarrGraphResults CarrierEVMGraph
        {
            get { return m_carrierEVMGraph; }
        }

        public EVMVsSymbolGraphResults SymbolEVMGraph
        {
            get { return m_symbolEVMGraph; }
        }


        public IqPolarGraphResult IqPolarGraph
        {
            get { return m_iqPolarGraph; }
        }

        public IqErrorMetricsOFDM IqErrorMetrics
        {
            get { return m_iqErrorMetrics; }
        }

        public WindowTypeEnum WindowFocus
        {
            // SelectedWindow is one-based and the enum is zero-based, so window 1 maps to
            // ErrVsSymbol.
            get { return (WindowTypeEnum)(SelectedWindow - 1); }
        }

        #endregion

        #region Graph Management
        public void PrepareResources()
        {   // Optional -- prepare for Measurement to call DrawResults
        }

        /// <summary>
        /// The metrics control has no resources to release and is not called here.
        /// </summary>
        public void ReleaseResources()
        {
            m_carrierEVMGraph.ReleaseResources();
            m_symbolEVMGraph.ReleaseResources();
            m_iqPolarGraph.ReleaseResources();
        }

        protected override void Activate()
        {
            base.Activate();

            // Forward to sub-controls
            m_carrierEVMGraph.ControlActivate();
            m_symbolEVMGraph.ControlActivate();
            m_iqPolarGraph.ControlActivate();
            m_iqErrorMetrics.ControlActivate();

            // make sure results refreshed and drawn
            DrawResults();
        }

        protected override void InActivate()
        {
            base.InActivate();
            
            // Forward to sub-controls
            m_carrierEVMGraph.ControlInactivate();
            m_symbolEVMGraph.ControlInactivate();
            m_iqPolarGraph.ControlInactivate();
            m_iqErrorMetrics.ControlInactivate();

        }

        public void DrawResults()
        {
            DrawResults(true);
        }

        /// <summary>
        /// When refresh is false nothing is redrawn; the graph data is updated but is drawn on a
        /// later call.
        /// </summary>
        public void DrawResults(bool refresh)
        {
            // gets called when measurement thread is done.  This also gets called when view activated.
            if (refresh)
            {
                m_symbolEVMGraph.DrawResults();
                m_carrierEVMGraph.DrawResults();
                m_iqPolarGraph.DrawResults();

                //Draw the metrics
                m_iqErrorMetrics.DrawResults(0);
            }
            // else Graph data is updated but the graph is not redrawn yet.
        }

        #endregion

        /// <summary>
        /// View window type enumerations.  These are used to import/export window focus to sequencer and
        /// remote interface.
        /// </summary>

        public enum WindowTypeEnum
        {
            ErrVsSymbol = 0,
            ErrVsSubcarr = 1,
            IqConstell = 2,
            Numeric = 3
        }
    }
}
