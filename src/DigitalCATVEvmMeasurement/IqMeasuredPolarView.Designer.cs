using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Graph;
using Agilent.SA.Measurements;
using Agilent.SA.Utils;
using Agilent.SA.Application;
using Agilent.SAPresentation;
using Agilent.SA.Application.Controls;

namespace Agilent.SA.Measurements.DigitalCATVEvmMeasurement
{
    [DesignerCategory("")]
    public class IqMeasuredPolarView : DualVerticalResultsView, IGraphContainer
    {
        private System.ComponentModel.IContainer components;
        private IqMeasuredPolarResultMetrics m_PolarResultMetrics;
        private IqMeasuredPolarResultControl m_PolarResultControl;
        private IMeasurement m_ParentMeas;     // "Parent" measurement - from VsaApp presentation layer
  
        public IqMeasuredPolarView(IMeasurement parent)
        {
            m_ParentMeas = parent;

            InitializeComponent();
            AssignResultControls();
            Name = "DigitalCATV EVM I/Q Polar View";
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IqMeasuredPolarView));
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
            this.SuspendLayout();
            // 
            // _dockingManager
            // 
            this._dockingManager.SetEnableDocking(this._leftView, true);
            this._leftView.Location = new System.Drawing.Point(1, 1);
            this._leftView.Size = new System.Drawing.Size(292, 686);
            this._dockingManager.SetEnableDocking(this._rightView, true);
            this._rightView.Location = new System.Drawing.Point(1, 1);
            this._rightView.Size = new System.Drawing.Size(540, 686);
            this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
            this._dockingManager.SetDockLabel(this._leftView, "_leftView");
            this._dockingManager.SetDockIcon(this._leftView, -1);
            this._dockingManager.SetDockLabel(this._rightView, "_rightView");
            this._dockingManager.SetDockIcon(this._rightView, -1);
            this._dockingManager.SetFloatOnly(this._leftView, false);
            this._dockingManager.SetFloatOnly(this._rightView, false);
            this._dockingManager.SetAutoHideOnLoad(this._leftView, false);
            this._dockingManager.SetAutoHideOnLoad(this._rightView, false);
            this._dockingManager.SetHiddenOnLoad(this._leftView, false);
            this._dockingManager.SetHiddenOnLoad(this._rightView, false);
            // 
            // IqMeasuredPolarView
            // 
            this.Name = "IqMeasuredPolarView";
            this.Size = new System.Drawing.Size(848, 616);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private void AssignResultControls()
        {
            // We are forced to inherit from DualVerticalResultsView since it is the only way we can get ACP
            // split screen support.  So we need a left and right control
            m_PolarResultMetrics = new IqMeasuredPolarResultMetrics(m_ParentMeas);
            m_PolarResultControl = new IqMeasuredPolarResultControl(m_ParentMeas, this);
                  
            LeftResult = m_PolarResultMetrics;
            RightResult = m_PolarResultControl;

            // Set Controls visible
            m_PolarResultMetrics.BackColor =
                SystemColors.ControlText;
            m_PolarResultMetrics.Dock = DockStyle.Fill;

            CurrentWindow = m_PolarResultControl;
        }

        protected override void Activate()
        {
            base.Activate();
            m_PolarResultControl.ControlActivate();
            m_PolarResultMetrics.ControlActivate();
        }

        protected override void InActivate()
        {
            base.InActivate();
            m_PolarResultControl.ControlInactivate();
            m_PolarResultMetrics.ControlInactivate();
        }

        #region Drawing methods

        public void DrawResults()
        {
            // Update each view
            m_PolarResultMetrics.DrawResults();
            m_PolarResultControl.DrawResults();
        }

        #endregion

        #region IGraphContainer Members

        public ArrayList Graphs { get { return new ArrayList(); } }

        #endregion

        #region Public properties

        public IqMeasuredPolarResultControl PolarResultControl { get { return m_PolarResultControl; } }

        #endregion

        #region IResultControl Members

        public void PrepareResources() { }

        public void ReleaseResources()
        {
            m_PolarResultControl.ReleaseResources();
        }

        #endregion
    }
}
