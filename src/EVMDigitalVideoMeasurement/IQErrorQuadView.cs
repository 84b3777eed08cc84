using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application.Controls;
using Agilent.SA.Vsa.LTE.UI;
using Agilent.SA.Measurements.LTE.Common;
using QuadWindowTypeEnum = Agilent.SA.Measurements.EVMDigitalVideoMeasurement.IqErrorQuadWindowTypeEnum;


namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement
{
    /// <summary>
    /// Summary description for IQErrorQuadView.
    /// </summary>
    [DesignerCategory("")]
    public class IQErrorQuadView : QuadResultsView
    {
        #region private member data
        private IContainer components;
        private SubcarrierMERControl m_SubcarrierMERControl;
        private SpectrumControl m_SpectrumControl;
        private CenterCarrierPolarResultControl m_PolarResultControl;
        private PeakMetrics m_PeakMetrics;
        private IMeasurement m_ParentMeas;
        private EVMDigitalVideoViewContainer m_ParentDisplay;
        #endregion

        #region constructors

        /// <summary>
        /// Constructor loads the class instance with the display as part of the view.
        /// That way the contol can know where it exists at all times.
        /// </summary>
        /// <param name="display"></param>
        public IQErrorQuadView(IMeasurement parent, EVMDigitalVideoViewContainer display) : base()
        {

            InitializeComponent();
            m_ParentMeas = parent;
            m_ParentDisplay = display;
            AssignResultControls();
        }
        #endregion

        #region methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        protected override void Activate()
        {
            // The base view is activated before the panes subscribe to their parameters.
            base.Activate();
            m_SubcarrierMERControl.ControlActivate();
            m_SpectrumControl.ControlActivate();
            m_PolarResultControl.ControlActivate();
            m_PeakMetrics.ControlActivate();
        }

        protected override void InActivate()
        {
            // The base view is deactivated first, then each pane unsubscribes and drops its
            // traces.
            base.InActivate();
            m_SubcarrierMERControl.ControlInactivate();
            m_SpectrumControl.ControlInactivate();
            m_PolarResultControl.ControlInactivate();
            m_PeakMetrics.ControlInactivate();
        }

        /// <summary>
        /// This is where the quad member variables are assigned to its controls.
        /// </summary>
        private void AssignResultControls()
        {
            m_SubcarrierMERControl = new SubcarrierMERControl(m_ParentMeas, m_ParentDisplay);
            m_SpectrumControl = new SpectrumControl(m_ParentMeas, m_ParentDisplay);
            // The polar pane is the only one that receives this view as its results view.
            m_PolarResultControl = new CenterCarrierPolarResultControl(m_ParentMeas, m_ParentDisplay, this);
            m_PeakMetrics = new PeakMetrics(m_ParentMeas, m_ParentDisplay);

            LeftTopResult = m_SubcarrierMERControl;
            RightTopResult = m_SpectrumControl;
            LeftBottomResult = m_PolarResultControl;
            RightBottomResult = m_PeakMetrics;

            // The top-left pane starts with the focus.
            CurrentWindow = m_SubcarrierMERControl;
        }

        #endregion

        #region properties

        //---------------------------------------------
        /// <summary>
        /// The current focus, to be used externally
        /// </summary>
        public QuadWindowTypeEnum WindowFocus 
        {
            get
            {
                // SelectedWindow counts from one above the window enumeration, so one is
                // subtracted to map the top-left pane to the first enumeration value.
                const int TOP_LEFT_CORRECTION = 1;
                return (QuadWindowTypeEnum)((int) SelectedWindow - TOP_LEFT_CORRECTION); 
            }
        }
        //---------------------------------------------

        public SubcarrierMERControl SubcarrierMERControl
        {
            get { return m_SubcarrierMERControl; }
        }

        public SpectrumControl SpectrumControl
        {
            get { return m_SpectrumControl; }
        }

        public CenterCarrierPolarResultControl PolarResultControl
        {
            get { return m_PolarResultControl; }
        }

        public PeakMetrics PeakMetrics
        {
            get { return m_PeakMetrics; }
        }

        #endregion

        #region control draw methods

        /// <summary>
        /// Draw all results of the quad view.
        /// </summary>
        public void DrawResults()
        {
            DrawResults(true);
        }

        /// <summary>
        /// Draw just the traces to the quad view
        /// </summary>
        public void DrawResults(bool refresh)
        {
            // With refresh false nothing is drawn; the parameterless overload always passes true.
            if (refresh)
            {
                
                // All four panes are redrawn together in one call, so they stay consistent with
                // each other.
                m_SubcarrierMERControl.DrawResults();
                m_SpectrumControl.DrawResults();
                m_PolarResultControl.DrawResults();
                m_PeakMetrics.DrawResults();
            }
        }

        /// <summary>
        /// Forces reallocation of SPAN memory.  Applied in high fail result
        /// </summary>
        public void ReleaseResources()
        {
            // Peak metrics holds no span traces, so only the three graph panes are released.
            m_SubcarrierMERControl.ReleaseResources();
            m_SpectrumControl.ReleaseResources();
            m_PolarResultControl.ReleaseResources();
        }

        #endregion
    }
}
