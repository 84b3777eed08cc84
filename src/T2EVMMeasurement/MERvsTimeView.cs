/*
 * Hosts one MERvsTimeControl inside a docking ResultsView and passes lifecycle calls through to
 * it. The constructor stores the measurement and display container. AssignResultControls then
 * builds the control from them, docks it to fill, registers it as the view's only window and makes
 * it the current one. Activate, InActivate, DrawResults and ReleaseResources each forward to that
 * control, and the MERvsTimeControl property exposes it to callers.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;

namespace Agilent.SA.Measurements.T2EVMMeasurement
{
    [DesignerCategory("")]
    public class MERvsTimeView : ResultsView
    {
        #region Class Members

        private System.ComponentModel.IContainer components;
        private IMeasurement m_ParentMeas;
        private T2EVMViewContainer m_ParentDisplay;

        #endregion

        #region Constructors
        public MERvsTimeView(IMeasurement parent, T2EVMViewContainer display)
        {
            InitializeComponent();

            // Both references must be stored before AssignResultControls runs, because that method
            // passes them to the MERvsTimeControl constructor; moving these lines below the call
            // would hand it nulls.
            m_ParentMeas = parent;
            m_ParentDisplay = display;

            AssignResultControls();
        }

        #endregion
        #region Windows Designer Code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        public void PrepareResources()
        {
        }

        public void ReleaseResources()
        {
            m_MERvsTimeControl.ReleaseResources();
        }

        protected override void Activate()
        {
            base.Activate(); // this should always be performed first
            m_MERvsTimeControl.ControlActivate();
        }

        protected override void InActivate()
        {
            // The base is notified first here too, then the child control detaches through
            // ControlInactivate.
            base.InActivate();
            m_MERvsTimeControl.ControlInactivate();
        }

        private void AssignResultControls()
        {
            m_MERvsTimeControl = new MERvsTimeControl(m_ParentMeas,m_ParentDisplay);
            //
            // MERvsTimeControl
            //

            this.m_MERvsTimeControl.BackColor = SystemColors.ControlText;
            this.m_MERvsTimeControl.Location = new System.Drawing.Point(-3, -3);
            this.m_MERvsTimeControl.Name = "MERvsTimeControl";
            this.m_MERvsTimeControl.TabIndex = 0;
            this.m_MERvsTimeControl.Dock = DockStyle.Fill;

            // The docking layout stream is read from the resources registered for
            // NumericResultView and applied between BeginInit and EndInit on the docking manager.
            ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NumericResultView));

            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
            this.SuspendLayout();
            // 
            // MERvsTimeView
            // 
            this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
            this.Controls.Add(this.m_MERvsTimeControl);
            this.Name = "MERvsTimeView";
            this.Size = new System.Drawing.Size(857, 640);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
            this.ResumeLayout(false);

            // Runs after the layout block, so the fully configured control becomes the view's only
            // registered window and its current one.
            this.AddWindow(this.m_MERvsTimeControl);
            this.CurrentWindow = this.m_MERvsTimeControl;
        }

        public void DrawResults()
        {
            m_MERvsTimeControl.DrawResults();
        }
        public MERvsTimeControl MERvsTimeControl
        {
            get { return m_MERvsTimeControl; }
        }
        #region Class Members

        private MERvsTimeControl m_MERvsTimeControl;

        #endregion
    }
}
