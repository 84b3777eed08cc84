/*
 * A results view that hosts a single AmpvsTimeControl filling its whole area and passes lifecycle
 * and drawing calls on to it. The constructor stores the parent measurement and view container,
 * then builds the control, restores the docking layout from embedded resources and makes the
 * control the current window. Activation, inactivation, drawing and resource release each go
 * straight to that one control, so it must exist before any of them run, which the constructor
 * ensures.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Measurements.ISDBTEvmMeasurement;
using Agilent.SA.Vsa;
using Syncfusion.Windows.Forms.Grid;

namespace Agilent.SA.Measurements.ISDBTEvmMeasurement
{
    [System.ComponentModel.DesignerCategory("")]
    public class ChannelImpulseRespView : ResultsView
    {

        #region integrated windows forms designer code

        private System.ComponentModel.IContainer components;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

     #region variables

        AmpvsTimeControl m_AmpvsTimeControl;
        private IMeasurement m_ParentMeas = null;
        private ISDBTEvmViewContainer m_ParentDisplay = null;

        #endregion

     #region constructor

        public ChannelImpulseRespView(IMeasurement parent, ISDBTEvmViewContainer display)
        {
            InitializeComponent();
            m_ParentMeas = parent;
            m_ParentDisplay = display;
            // Must run after both fields are set, because the new control is built with
            // m_ParentMeas and m_ParentDisplay.
            AssignResultControls();
 
        }

        #endregion

        public AmpvsTimeControl AmpvsTimeControl
        {
            get { return m_AmpvsTimeControl; }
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

        // create, bind and add result controls
        private void AssignResultControls()
        {
            this.m_AmpvsTimeControl = new AmpvsTimeControl(m_ParentMeas, m_ParentDisplay);
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChannelImpulseRespView));
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
            this.SuspendLayout();
            this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
            this.m_AmpvsTimeControl.BackColor = System.Drawing.SystemColors.ControlText;
            this.m_AmpvsTimeControl.Location = new System.Drawing.Point(-3, -3);
            this.m_AmpvsTimeControl.Name = "m_ISDBTChanelResponse";
            this.m_AmpvsTimeControl.TabIndex = 0;
            this.m_AmpvsTimeControl.Dock = DockStyle.Fill;     
            this.Controls.Add(this.m_AmpvsTimeControl);            
            this.Name = "AmpvsTimeControl";
            this.Size = new System.Drawing.Size(857, 541);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
            this.ResumeLayout(false);
                        
            // The control is registered with the view first, so it can then be made the current
            // window.
            this.AddWindow(m_AmpvsTimeControl);

            this.CurrentWindow = m_AmpvsTimeControl;
            
        }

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
              m_AmpvsTimeControl.DrawResults();
           }
        }
        public void PrepareResources()
        {
        }

        public void ReleaseResources()
        {
            // Only the hosted control's resources are released here; the components container is
            // disposed in Dispose.
            m_AmpvsTimeControl.ReleaseResources();
        }     
    }
}
