using System.ComponentModel;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;

namespace Agilent.SA.Measurements.ISDBTEvmMeasurement
{
    [DesignerCategory("")]
    public class QuadView : QuadResultsView
    {
        #region Private fields
        private IContainer components;
        private QuadSubcarrierMERControl m_SubcarrierMERControl;
        private QuadSegMapControl m_SegMapControl;
        private QuadConstellationControl m_PolarResultControl;
        private QuadNumericControl m_NumericControl;

        private IMeasurement m_ParentMeas;        // reference to parent measurement
        private ISDBTEvmViewContainer m_ParentDisplay;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor for the Quad Results View
        /// </summary>
        /// <param name="parent">parent measurement</param>
        /// <param name="display">display object</param>
        public QuadView(IMeasurement parent, ISDBTEvmViewContainer display)
        {
            InitializeComponent();
            m_ParentMeas = parent;
            m_ParentDisplay = display;
            // Builds the four panel controls after the parent measurement and display are stored,
            // because each control's constructor is handed those fields; calling this first would
            // pass them null.
            AssignResultControls();
        }
        #endregion

        #region View Initialization functionality
        /// <summary>
        /// Initializes the internal component
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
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
            // The base view is activated before the panels, and each of the four panels must be
            // activated here or it is never activated with the view.
            base.Activate();
            m_SubcarrierMERControl.ControlActivate();
            m_SegMapControl.ControlActivate();
            m_PolarResultControl.ControlActivate();
            m_NumericControl.ControlActivate();
        }

        /// <summary>
        /// Handles operations to be performed when current measurement is made inactive
        /// </summary>
        protected override void InActivate()
        {
            // Every control activated in Activate is inactivated here, so the two lists need to
            // stay in step when a panel is added or removed.
            base.InActivate();
            m_SubcarrierMERControl.ControlInactivate();
            m_SegMapControl.ControlInactivate();
            m_PolarResultControl.ControlInactivate();
            m_NumericControl.ControlInactivate();
        }

        /// <summary>
        /// Method assigns result control for each panel
        /// </summary>
        private void AssignResultControls()
        {
            // Construct left top window results control
            m_SubcarrierMERControl = new QuadSubcarrierMERControl(m_ParentMeas, m_ParentDisplay);

            // Construct right top window results control
            m_SegMapControl = new QuadSegMapControl(m_ParentMeas, m_ParentDisplay, this, m_ParentMeas.DataDictionary);

            // The constellation and segment map controls are also given this view as an owner,
            // unlike the subcarrier and numeric controls.
            m_PolarResultControl = new QuadConstellationControl(m_ParentMeas, m_ParentDisplay, this);
            m_NumericControl = new QuadNumericControl(m_ParentMeas, m_ParentDisplay);

            // Panel placement: subcarrier error top left, segment map top right, constellation
            // bottom left, numeric results bottom right.
            LeftTopResult = m_SubcarrierMERControl;
            RightTopResult = m_SegMapControl;
            LeftBottomResult = m_PolarResultControl;
            RightBottomResult = m_NumericControl;

            // The left top subcarrier panel is the window that holds focus when the view is first
            // shown.
            CurrentWindow = m_SubcarrierMERControl;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets current focus SegMap, const or MerSubcarrier
        /// </summary>
        public QuadWindowTypeEnum WindowFocus
        {
            // SelectedWindow is one-based while QuadWindowTypeEnum starts at zero, so the first
            // panel maps to enum value 0, the second to 1, and so on.
            get { return (QuadWindowTypeEnum)(SelectedWindow - 1); }
        }

        /// <summary>
        /// Gets the reference to the subcarrier MER result control.
        /// </summary>
        public QuadSubcarrierMERControl SubcarrierMERControl => m_SubcarrierMERControl;

        /// <summary>
        /// Gets the reference to the constellation result control.
        /// </summary>
        public QuadConstellationControl ConstellationControl => m_PolarResultControl;

        /// <summary>
        /// Gets the reference to the numeric result control.
        /// </summary>
        public QuadNumericControl NumericControl => m_NumericControl;

        #endregion

        #region Public Methods
        /// <summary>
        /// Calls the DrawResults method to the individual composite controls. 
        /// </summary>
        public void DrawResults()
        {
            DrawResults(true);
        }

        /// <summary>
        /// Calls the DrawResults method to the individual composite controls. 
        /// </summary>
        public void DrawResults(bool refresh)
        {
            // With refresh false nothing is redrawn; the overload without a flag always redraws
            // all four panels.
            if (refresh == true)
            {
                m_SubcarrierMERControl.DrawResults();
                m_SegMapControl.DrawResults();
                m_PolarResultControl.DrawResults();
                m_NumericControl.DrawResults();
            }
        }
        #endregion
    }
}
