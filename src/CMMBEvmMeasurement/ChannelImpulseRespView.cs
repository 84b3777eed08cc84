/*
 * Builds a results view around one amplitude-versus-time control and passes activation, drawing
 * and resource release on to that control. The constructor stores the parent measurement and
 * display before building the control, because the control is constructed from those two
 * references. The control is docked to fill the view, added as a window and made the current
 * window. PrepareResources does nothing, while ReleaseResources passes through to the control.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


using Agilent.SA.Application;
using Agilent.SA.Application.Controls;


namespace Agilent.SA.Measurements.CMMBEvmMeasurement
{
    /// <summary>
    /// Results view showing the channel impulse response.
    /// </summary>
    [DesignerCategory("")]
    public class ChannelImpulseRespView : ResultsView
    {

        private System.ComponentModel.IContainer components = null;
        private AmpvsTimeControl m_AmpvsTimeControl;
        private IMeasurement m_ParentMeas;
        private CMMBEvmViewContainer m_ParentDisplay;

        public ChannelImpulseRespView(IMeasurement parent, CMMBEvmViewContainer display)
        {
            InitializeComponent();
            // Both fields must be set before AssignResultControls runs, since it passes them to
            // the new control's constructor.
            m_ParentMeas = parent;
            m_ParentDisplay = display;

            AssignResultControls();

        }


        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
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

        protected override void Activate()
        {
            base.Activate();
            // Base activation runs before the control is activated; InActivate follows the same
            // order for deactivation.
            m_AmpvsTimeControl.ControlActivate();
        }

        protected override void InActivate()
        {
            base.InActivate();
            m_AmpvsTimeControl.ControlInactivate();
        }

        private void AssignResultControls()
        {
            // Result Series 
            m_AmpvsTimeControl = new AmpvsTimeControl(m_ParentMeas, m_ParentDisplay);


            // 
            // m_AmpvsTimeControl
            //
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChannelImpulseRespView));
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
            this.SuspendLayout();
            // The docking layout is loaded from this type's resources while initialization and
            // layout are suspended, so it is applied when EndInit and ResumeLayout run.
            this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));

            this.m_AmpvsTimeControl.BackColor = System.Drawing.SystemColors.ControlText;
            this.m_AmpvsTimeControl.Location = new System.Drawing.Point(-3, -3);
            this.m_AmpvsTimeControl.Name = "m_CMMBChanelResponse";
            this.m_AmpvsTimeControl.TabIndex = 0;
            // Fill docking makes the control cover the whole client area, so the Location set
            // above does not decide where it appears.
            this.m_AmpvsTimeControl.Dock = DockStyle.Fill;
            this.Controls.Add(this.m_AmpvsTimeControl);

            this.Name = "AmpvsTimeControl";
            this.Size = new System.Drawing.Size(857, 541);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
            this.ResumeLayout(false);


            // The window is added and selected only after layout resumes.
            AddWindow(m_AmpvsTimeControl);
            CurrentWindow = m_AmpvsTimeControl;


        }

        public AmpvsTimeControl AmpvsTimeControl
        {
            get { return m_AmpvsTimeControl; }
        }

        public void DrawResults()
        {
            DrawResults(true);
        }

        // only redraw the control if refresh is TRUE
        public void DrawResults(bool refresh)
        {
            // With refresh false nothing is drawn; the parameterless overload always passes true.
            if (refresh)
                m_AmpvsTimeControl.DrawResults();
        }


        public void PrepareResources()
        {
        }
        public void ReleaseResources()
        {
            // The view's own components container is disposed separately in Dispose.
            m_AmpvsTimeControl.ReleaseResources();
        }

    }
}
