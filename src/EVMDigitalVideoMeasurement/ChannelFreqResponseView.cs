/*
 * Shows three frequency-response result controls (amplitude, phase and group delay) stacked in a
 * triple horizontal result view, all built for the same parent measurement and display container.
 * The constructor stores both references before creating the controls. Activation, inactivation,
 * drawing and resource release are passed on to each control in top, center, bottom order.
 */
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;

namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement
{
    /// <summary>
    /// An empty designer category keeps the Visual Studio forms designer from opening this class.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class ChannelFreqResponseView : TripleHorzResultView
    {
        /// <summary>
        /// Only this container is disposed in Dispose; the three result controls are never added to
        /// it.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private AmpvsFreqControl m_AmpvsFreqControl;
        private PhasevsFreqControl m_PhasevsFreqControl;
        private GroupDelayvsFreqControl m_GroupDelayvsFreqControl;
        private IMeasurement m_ParentMeas;
        private EVMDigitalVideoViewContainer m_ParentDisplay;

        public ChannelFreqResponseView(IMeasurement parent, EVMDigitalVideoViewContainer display)
        {
            InitializeComponent();
            // Both references must be stored before AssignResultControls runs, because it passes
            // them to each control's constructor.
            this.m_ParentMeas = parent;
            m_ParentDisplay = display;

            AssignResultControls();
        }


        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        /// <summary>
        /// Releases only the components container; the result controls are not disposed here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        protected override void Activate()
        {
            // The base view is activated before its three controls.
            base.Activate();
            m_AmpvsFreqControl.ControlActivate();
            m_PhasevsFreqControl.ControlActivate();
            m_GroupDelayvsFreqControl.ControlActivate();
        }

        protected override void InActivate()
        {
            // The base view is inactivated first, then each control.
            base.InActivate();

            m_AmpvsFreqControl.ControlInactivate();
            m_PhasevsFreqControl.ControlInactivate();
            m_GroupDelayvsFreqControl.ControlInactivate();
        }

        /// <summary>
        /// Sets the three view positions and makes the amplitude control the initial CurrentWindow.
        /// </summary>
        private void AssignResultControls()
        {
            m_AmpvsFreqControl = new AmpvsFreqControl(m_ParentMeas, m_ParentDisplay);
            m_PhasevsFreqControl = new PhasevsFreqControl(m_ParentMeas, m_ParentDisplay);
            m_GroupDelayvsFreqControl = new GroupDelayvsFreqControl(m_ParentMeas, m_ParentDisplay);

            TopResult = m_AmpvsFreqControl as Control;
            CenterResult = m_PhasevsFreqControl as Control;
            BottomResult = m_GroupDelayvsFreqControl as Control;
            CurrentWindow = m_AmpvsFreqControl as IResultControl;            
        }

        /// <summary>
        /// Gets the window currently given focus
        /// </summary>
        public ChannelFreqResponseWindowTypeEnum WindowFocus
        {
            // SelectedWindow is treated as one-based, so a SelectedWindow of 1 becomes enum value
            // 0.
            get { return (ChannelFreqResponseWindowTypeEnum)(SelectedWindow - 1); }
        }


        /// <summary>
        /// Get the AmpVersusFreqControl
        /// </summary>
        public AmpvsFreqControl AmpvsFreqControl
        {
            get { return m_AmpvsFreqControl; }
        }

        /// <summary>
        /// Get the PhaseVersusFreqControl
        /// </summary>
        public PhasevsFreqControl PhasevsFreqControl
        {
            get { return m_PhasevsFreqControl; }
        }

        /// <summary>
        /// Get the GroupDelayVersusFreqControl
        /// </summary>
        public GroupDelayvsFreqControl GroupDelayvsFreqControl
        {
            get { return m_GroupDelayvsFreqControl; }
        }


        /// <summary>
        /// Instructs our 3 controls to draw.
        /// </summary>
        public void DrawResults()
        {
            // Always passes true, so all three controls redraw.
            DrawResults(true);
        }


        /// <summary>
        /// Instructs our 3 controls to draw when refresh is set.
        /// </summary>
        public void DrawResults(bool refresh)
        {
            // When refresh is false, no control is drawn.
            if (refresh)
            {
                m_AmpvsFreqControl.DrawResults();
                m_PhasevsFreqControl.DrawResults();
                m_GroupDelayvsFreqControl.DrawResults();
            }
        }


        /// <summary>
        /// The controls exist from construction onward, so they can be called here without null
        /// checks.
        /// </summary>
        public void ReleaseResources()
        {
            m_AmpvsFreqControl.ReleaseResources();
            m_PhasevsFreqControl.ReleaseResources();
            m_GroupDelayvsFreqControl.ReleaseResources();
        }
    }
}
