namespace Agilent.SA.Measurements.DigitalCATVEvmMeasurement
{
    [System.ComponentModel.DesignerCategory("")]
    public class ChannelFreqResponseView : Agilent.SA.Application.Controls.TripleHorzResultView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private AmpVsFreqResultControl m_AmpVsFreqControl;
        private PhaseVsFreqResultControl m_PhaseVsFreqControl;
        private GroupDelayVsFreqResultControl m_GroupDelayVsFreqControl;
        private Agilent.SA.Application.IMeasurement m_ParentMeas;

        public ChannelFreqResponseView( Agilent.SA.Application.IMeasurement parent )
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            m_ParentMeas = parent;
            AssignResultControls();
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
        #endregion

        protected override void Activate()
        {
            // actions to do when everything is setup for the view
            base.Activate();
            m_AmpVsFreqControl.ControlActivate();
            m_PhaseVsFreqControl.ControlActivate();
            m_GroupDelayVsFreqControl.ControlActivate();
        }

        protected override void InActivate()
        {
            // actions to do when the control is about to be inactivated
            base.InActivate();
            m_AmpVsFreqControl.ControlInactivate();
            m_PhaseVsFreqControl.ControlInactivate();
            m_GroupDelayVsFreqControl.ControlInactivate();
        }

        private void AssignResultControls()
        {
            //Instantiate result controls
            m_AmpVsFreqControl = new AmpVsFreqResultControl( m_ParentMeas );
            m_PhaseVsFreqControl = new PhaseVsFreqResultControl( m_ParentMeas );
            m_GroupDelayVsFreqControl = new GroupDelayVsFreqResultControl( m_ParentMeas );

            //Add to result control has a base class for some functionality
            TopResult = m_AmpVsFreqControl;
            CenterResult = m_PhaseVsFreqControl;
            BottomResult = m_GroupDelayVsFreqControl;

            CurrentWindow = m_AmpVsFreqControl;
        }

        public ChannelFreqResponseWindowTypeEnum WindowFocus
        {
            get
            {
                return (ChannelFreqResponseWindowTypeEnum)( SelectedWindow - 1 );
            }
        }

        public AmpVsFreqResultControl AmpVsFreqControl
        {
            get
            {
                return m_AmpVsFreqControl;
            }
        }

        public PhaseVsFreqResultControl PhaseVsFreqControl
        {
            get
            {
                return m_PhaseVsFreqControl;
            }
        }

        public GroupDelayVsFreqResultControl GroupDelayVsFreqControl
        {
            get
            {
                return m_GroupDelayVsFreqControl;
            }
        }

        public void DrawResults()
        {
            DrawResults( true );
        }

        public void DrawResults( bool refresh )
        {
            if ( refresh )
            {
                m_AmpVsFreqControl.DrawResults();
                m_PhaseVsFreqControl.DrawResults();
                m_GroupDelayVsFreqControl.DrawResults();
            }
        }

        public void PrepareResources()
        {
        }

        public void ReleaseResources()
        {
            m_AmpVsFreqControl.ReleaseResources();
            m_PhaseVsFreqControl.ReleaseResources();
            m_GroupDelayVsFreqControl.ReleaseResources();
        }
    }
}
