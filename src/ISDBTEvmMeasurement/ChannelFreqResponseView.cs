/*
 * Builds a three-pane result view by creating three result controls that share one parent
 * measurement and one display, and placing them in the top, center and bottom slots of the base
 * layout. Activation, inactivation, drawing and resource release are each forwarded to all three
 * controls in top, center, bottom order. The constructor must finish before any other member is
 * used, because the forwarding members dereference the control fields without null checks.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.Measurements.Presentation;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;

namespace Agilent.SA.Measurements.ISDBTEvmMeasurement
{
    [System.ComponentModel.DesignerCategory("")]
    public class ChannelFreqResponseView : Agilent.SA.Application.Controls.TripleHorzResultView
    {
        #region [ Variables & Constructor ]

        private IContainer components = null;   // required by form designer

        // Result control
        AmpvsFreqControl m_AmpvsFreqControl;
        PhasevsFreqControl m_PhasevsFreqControl;
        GroupDelayvsFreqControl m_GroupDelayvsFreqControl;

        // parent measurement
        private IMeasurement m_ParentMeas = null;
        private ISDBTEvmViewContainer m_ParentDisplay = null;

        // open a ChannelFreqResponseView
        public ChannelFreqResponseView( IMeasurement parent, ISDBTEvmViewContainer display )
        {
            // Creates the container that Dispose later releases.
            InitializeComponent();

            // set my parent's value
            this.m_ParentMeas = parent;
            // Both parent fields must be set before AssignResultControls runs, because it passes
            // them to each control's constructor.
            this.m_ParentDisplay = display;
            
            // Assign Resources Controls
            AssignResultControls();
        }
        #endregion // [ Variables & Constructor ] 

        // required by form designer
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // The container is released only on an explicit Dispose, not from a finalizer, but the
            // base class is disposed in both cases.
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region [ ResultsView's pure virtual methods  ]

        /// <summary>
        /// Override ResultsView's Activate to do a control loading.
        /// </summary>
        override protected void Activate()
        {
            base.Activate();

            // The base activation runs first, then each control is activated.
            this.m_AmpvsFreqControl.ControlActivate();
            this.m_PhasevsFreqControl.ControlActivate();
            this.m_GroupDelayvsFreqControl.ControlActivate();
        }

        /// <summary>
        /// Override ResultsView's InActivate to do a control separation.
        /// </summary>		
        override protected void InActivate()
        {
            base.InActivate();

            // The base inactivation runs before the controls are inactivated, which is the same
            // order Activate uses.
            this.m_AmpvsFreqControl.ControlInactivate();
            this.m_PhasevsFreqControl.ControlInactivate();
            this.m_GroupDelayvsFreqControl.ControlInactivate();
        }
        #endregion

        /// <summary>
        /// create user control
        /// </summary>
        private void AssignResultControls()
        {
            m_AmpvsFreqControl = new AmpvsFreqControl(this.m_ParentMeas, this.m_ParentDisplay);
            m_PhasevsFreqControl = new PhasevsFreqControl(this.m_ParentMeas, this.m_ParentDisplay);
            m_GroupDelayvsFreqControl = new GroupDelayvsFreqControl(this.m_ParentMeas, this.m_ParentDisplay);

            // The layout order is fixed here, with the amplitude control on top, phase in the
            // center and group delay at the bottom.
            this.TopResult = m_AmpvsFreqControl;
            this.CenterResult = m_PhasevsFreqControl;
            this.BottomResult = m_GroupDelayvsFreqControl;
            // Only the amplitude control starts as the current window.
            this.CurrentWindow = m_AmpvsFreqControl; 
        }

        /// <summary>
        /// get window focus
        /// </summary>
        public ChannelFreqResponseWindowTypeEnum WindowFocus
        {
            // Subtracts one from SelectedWindow before the cast, so a SelectedWindow of 1 gives
            // enum value 0 and 3 gives 2.
            get { return (ChannelFreqResponseWindowTypeEnum)(this.SelectedWindow - 1); }
        }

        public AmpvsFreqControl AmpvsFreqControl
        {
            get { return m_AmpvsFreqControl; }
        }

        public PhasevsFreqControl PhasevsFreqControl
        {
            get { return m_PhasevsFreqControl; }
        }

        public GroupDelayvsFreqControl GroupDelayvsFreqControl
        {
            get { return m_GroupDelayvsFreqControl; }
        }
      
        public void DrawResults()
        {
            DrawResults( true );
        }

        public void DrawResults( bool refresh )
        {
            // When refresh is false, nothing is drawn at all. The parameterless overload always
            // passes true.
            if(refresh){
                m_AmpvsFreqControl.DrawResults();
                m_PhasevsFreqControl.DrawResults();
                m_GroupDelayvsFreqControl.DrawResults();
            }
        }

        /// <summary>
        /// Nothing is prepared here, so this call has no effect.
        /// </summary>
        public void PrepareResources() 
        {
            
        }

        public void ReleaseResources()
        {
            // Each control releases its own resources. This is separate from Dispose, which
            // releases only the designer container.
            m_AmpvsFreqControl.ReleaseResources();
            m_PhasevsFreqControl.ReleaseResources();
            m_GroupDelayvsFreqControl.ReleaseResources();
        }
    }
}
