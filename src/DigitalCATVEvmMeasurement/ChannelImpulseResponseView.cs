/*
 * Hosts a single AmpVsTimeResultControl that fills the whole view, built for the given
 * measurement, and forwards activation, inactivation, drawing and resource release to it. The
 * constructor must store the measurement before creating the child, because the child is built
 * from that field. Activate and InActivate run the base behaviour first and then the child's, and
 * DrawResults redraws the child only when asked to refresh.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Agilent.SA.Application;

namespace Agilent.SA.Measurements.DigitalCATVEvmMeasurement
{
    [DesignerCategory("")]
    public class ChannelImpulseResponseView : Agilent.SA.Application.Controls.ResultsView
    {
        /// <summary>
        /// Created empty by InitializeComponent and disposed together with the view in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private AmpVsTimeResultControl m_AmpVsTimeControl;

        IMeasurement m_ParentMeas;

        public ChannelImpulseResponseView(IMeasurement parent)
        {
            InitializeComponent();
            // Stored before AssignResultControls runs, because that method passes this field to
            // the child control's constructor; reversing the two calls would hand the child a null
            // measurement.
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
        #endregion

        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Control Activation/Inactivation functions

        protected override void Activate()
        {
			base.Activate();

            m_AmpVsTimeControl.ControlActivate();
		}

		protected override void InActivate()
		{
			base.InActivate();

            m_AmpVsTimeControl.ControlInactivate();

		}

        #endregion
        #region Control Creation

        private void AssignResultControls()
        {
            m_AmpVsTimeControl = new AmpVsTimeResultControl(m_ParentMeas);

            this.m_AmpVsTimeControl.BackColor = System.Drawing.SystemColors.ControlText;
            this.m_AmpVsTimeControl.Location = new System.Drawing.Point(-3, -3);
            this.m_AmpVsTimeControl.Name = "m_AmpVsTimeControl";
            this.m_AmpVsTimeControl.TabIndex = 0;
            // Fill docking makes the child take the whole client area, so the docked bounds
            // replace the Location set above.
            this.m_AmpVsTimeControl.Dock = DockStyle.Fill;

            this.Controls.Add(this.m_AmpVsTimeControl);
            this.Name = "AmpVsTimeControl";
            this.Size = new System.Drawing.Size(857, 541);
            this.ResumeLayout(false);

            // Registers the child with the base view and then makes it the current window.
            AddWindow(m_AmpVsTimeControl);
            CurrentWindow = m_AmpVsTimeControl;
        }

        public AmpVsTimeResultControl AmpVsTimeResultControl
        {
            get { return m_AmpVsTimeControl; }
        }
        #endregion

        #region IResultControl members

        public void DrawResults()
        {
            DrawResults(true);
        }

        /// <summary>
        /// With refresh false nothing is drawn; the parameterless overload always passes true.
        /// </summary>
        public void DrawResults(bool refresh)
        {
            if (refresh)
            {
                this.m_AmpVsTimeControl.DrawResults();
            }
        }

        /// <summary>
        /// Nothing to prepare here; the child control is created once in the constructor and kept
        /// for the view's lifetime.
        /// </summary>
        public void PrepareResources() { }

        public void ReleaseResources()
        {
            this.m_AmpVsTimeControl.ReleaseResources();
        }

        #endregion IResultControl members

    }
}
