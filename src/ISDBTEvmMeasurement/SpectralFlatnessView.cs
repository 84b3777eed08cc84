using System.ComponentModel;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;

namespace Agilent.SA.Measurements.ISDBTEvmMeasurement
{
    [DesignerCategory("")]
    public class SpectralFlatnessView : DualHorzResultView
    {
        #region Private fields

        private IContainer components;

        private AmpvsFreqControl m_SpecFlatControl;
        private SpectralFlatnessResultMetrics m_SpecFlatMetrics;

        private IMeasurement m_ParentMeas;        // reference to parent measurement
        private ISDBTEvmViewContainer m_ParentDisplay;
        #endregion

        /// <summary>
        /// Constructor for the SpectralFlatness View
        /// </summary>
        /// <param name="parent">parent measurement</param>
        /// <param name="display">display object</param>
        public SpectralFlatnessView(IMeasurement parent, ISDBTEvmViewContainer display)
        {
            InitializeComponent();
            m_ParentMeas = parent;
            m_ParentDisplay = display;
            // The result controls are made only after the measurement and display are stored,
            // because both constructors take those fields.
            AssignResultControls();
        }

        #region View Initialization functionality
        /// <summary>
        /// Initializes the internal component
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            SuspendLayout();
            BackColor = System.Drawing.SystemColors.Control;
            Name = "SpectralFlatnessView";
            Dock = System.Windows.Forms.DockStyle.Fill;
            ResumeLayout(false);
        }

        /// <summary>
        /// Dispose the resources in this window
        /// </summary>
        /// <param name="disposing">Flag to indicate whether desposible controls needed to be disposed or not</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Handle Measurement data update when the measurement is made active
        /// </summary>
        protected override void Activate()
        {
            // The base view is activated first, then the graph, then the metrics, whose activation
            // hooks up the dirty marker event.
            base.Activate();
            m_SpecFlatControl.ControlActivate();
            m_SpecFlatMetrics.ControlActivate();
        }

        /// <summary>
        /// Handles operations to be performed when current measurement is made inactive
        /// </summary>
        protected override void InActivate()
        {
            // Each control activated in Activate is inactivated here, which also detaches the
            // dirty marker handler from the metrics.
            base.InActivate();
            m_SpecFlatControl.ControlInactivate();
            m_SpecFlatMetrics.ControlInactivate();
        }

        /// <summary>
        /// Method assigns result control for each panel
        /// </summary>
        private void AssignResultControls()
        {
            m_SpecFlatControl = new AmpvsFreqControl(m_ParentMeas, m_ParentDisplay);
            m_SpecFlatMetrics = new SpectralFlatnessResultMetrics(m_ParentMeas, m_ParentDisplay);

            // Hide the MER Label, MER Value and Unit labels for iSDB-T (no MER label on the result)
            m_SpecFlatControl.AmpVsCarrierGraph.MerLabel.Visible = false;
            // All three MER parts of the graph are hidden together, so no lone label or unit is
            // left on the ISDB-T result.
            m_SpecFlatControl.AmpVsCarrierGraph.MerValue.Visible = false;
            m_SpecFlatControl.AmpVsCarrierGraph.MerUnit.Visible = false;

            // Initialize the top and bottom result views
            base.TopResult = m_SpecFlatControl;
            // The spectral flatness graph is the top panel and the maximum and minimum values sit
            // below it; focus starts on the graph.
            base.BottomResult = m_SpecFlatMetrics;

            CurrentWindow = m_SpecFlatControl;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Calls the DrawResults method to SpecFlat and SpecFlat Metrics controls
        /// </summary>
        public void DrawResults()
        {
            DrawResults(true);
        }

        /// <summary>
        /// Calls the DrawResults method to SpecFlat and SpecFlat Metrics controls
        /// </summary>
        public void DrawResults(bool refresh)
        {
            // When refresh is false neither panel is redrawn; the parameterless overload always
            // redraws both.
            if (refresh == true)
            {
                m_SpecFlatControl.DrawResults();
                m_SpecFlatMetrics.DrawResults();
            }
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets current SpectralFlatnessWindowType for SpecFlat and SpecFlat Metrics
        /// </summary>
        public SpectralFlatnessWindowTypeEnum WindowFocus
        {
            // SelectedWindow counts from one, so subtracting one makes the top graph enum value 0
            // and the metrics enum value 1.
            get { return (SpectralFlatnessWindowTypeEnum)(SelectedWindow - 1); }
        }

        /// <summary>
        /// Gets the reference to the control that contains the spectral flatness graph
        /// </summary>
        public AmpvsFreqControl SpecFlatControl => m_SpecFlatControl;

        /// <summary>
        /// Gets the reference to the control that contains the spectral flatness numeric metrics
        /// </summary>
        public SpectralFlatnessResultMetrics SpecFlatMetrics => m_SpecFlatMetrics;
        #endregion
    }

}
