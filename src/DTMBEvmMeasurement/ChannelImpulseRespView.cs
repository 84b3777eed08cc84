/*
 * Hosts one amplitude-versus-time control as the single, view-filling window of a results view.
 * The constructor stores the measurement and display before building that control, and activation,
 * inactivation and drawing are all passed on to it.
 */
using Agilent.SA.Application.Controls;
using System.Drawing;
using Agilent.SA.Application;

namespace Agilent.SA.Measurements.DTMBEvmMeasurement
{
	[global::System.ComponentModel.DesignerCategoryAttribute("")]
    public class ChannelImpulseRespView : ResultsView
    {
        private global::System.ComponentModel.IContainer components;
        private AmpvsTimeControl m_AmpvsTimeControl;
        private IMeasurement m_ParentMeas;
        private DTMBEvmViewContainer m_ParentDisplay;
						
		public ChannelImpulseRespView(IMeasurement parent, DTMBEvmViewContainer display)
		{
            InitializeComponent();
            m_ParentMeas = parent;
            m_ParentDisplay = display;
            // Must run after the two fields are set, because it passes them to the new control's
            // constructor.
            AssignResultControls();
        }

        private void InitializeComponent()
        {
            this.components = new global::System.ComponentModel.Container();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		protected override void Activate()
		{
			base.Activate();
            m_AmpvsTimeControl.ControlActivate();
        }

		protected override void InActivate()
		{
			base.InActivate();
            m_AmpvsTimeControl.ControlInactivate();
        }

		private void AssignResultControls()
		{
            this.m_AmpvsTimeControl = new AmpvsTimeControl(m_ParentMeas, m_ParentDisplay);
            // Batches the property changes below; ResumeLayout(false) then re-enables layout
            // without forcing an immediate layout pass.
            this.SuspendLayout();
            // AmpvsTimeControl
            this.m_AmpvsTimeControl.BackColor = System.Drawing.SystemColors.ControlText;
            // The Fill dock set below overrides this location and sizes the control to the whole
            // view.
            this.m_AmpvsTimeControl.Location = new System.Drawing.Point(-3, -3);
            this.m_AmpvsTimeControl.Name = "AmpvsTimeControl";
            this.m_AmpvsTimeControl.TabIndex = 0;
            this.m_AmpvsTimeControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Controls.Add(this.m_AmpvsTimeControl);
            // this
            this.Name = "AmpvsTimeControl";
            this.Size = new System.Drawing.Size(857, 541);
            this.ResumeLayout(false);
            // Registers the control as this view's only window and selects it as the current one.
            AddWindow(m_AmpvsTimeControl);
            CurrentWindow = m_AmpvsTimeControl;
        }

        public AmpvsTimeControl AmpvsTimeControl
        {
            get
            {
                return m_AmpvsTimeControl;
            }
        }

        public void DrawResults()
        {
            DrawResults(true);
        }

        public void DrawResults(bool refresh)
        {
            // With false nothing is drawn; the parameterless overload always passes true.
            if (refresh)
            {
                m_AmpvsTimeControl.DrawResults();
            }
        }
         
    }
}
