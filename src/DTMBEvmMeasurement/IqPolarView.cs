/*
 * Pairs the numeric metrics panel with the IQ polar graph in a two-pane view, numbers on the left
 * and the graph on the right. AssignResultControls builds both children, and the view forwards
 * activation, deactivation and drawing to them. Activation and deactivation go to the graph first,
 * while drawing goes to the numeric panel first.
 */
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Controls;

namespace Agilent.SA.Measurements.DTMBEvmMeasurement
{
    /// <summary>
    /// Summary description for IqPolarView.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class IqPolarView : DualVerticalResultsView, IGraphContainer
    {
        private System.ComponentModel.IContainer components;
        private IqPolarNumericResult m_IqPolarNumericResult;
        private IqPolarGraphResult m_IqPolarGraphResult;
        private IMeasurement m_ParentMeas;
        private DTMBEvmViewContainer m_ParentDisplay;
        /// <summary>
        /// parent and display are stored before AssignResultControls, because both child controls
        /// are built from them.
        /// </summary>
        public IqPolarView(IMeasurement parent, DTMBEvmViewContainer display)
        {
            m_ParentMeas = parent;
            m_ParentDisplay = display;

            InitializeComponent();

            AssignResultControls();
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) 
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(IqPolarView));
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
            // 
            // _leftView
            // 
            this._dockingManager.SetEnableDocking(this._leftView, true);
            this._leftView.Name = "_leftView";
            this._leftView.Size = new System.Drawing.Size(264, 666);
            // 
            // _rightView
            // 
            this._dockingManager.SetEnableDocking(this._rightView, true);
            this._rightView.Name = "_rightView";
            this._rightView.Size = new System.Drawing.Size(568, 666);
            // 
            // _dockingManager
            // 
            this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));

            this._dockingManager.SetDockLabel(this._leftView, "_leftView");
            this._dockingManager.SetDockIcon(this._leftView, -1);
            this._dockingManager.SetFloatOnly(this._leftView, false);
            this._dockingManager.SetAutoHideOnLoad(this._leftView, false);
            this._dockingManager.SetHiddenOnLoad(this._leftView, false);
            this._dockingManager.SetDockLabel(this._rightView, "_rightView");
            this._dockingManager.SetDockIcon(this._rightView, -1);
            this._dockingManager.SetFloatOnly(this._rightView, false);
            this._dockingManager.SetAutoHideOnLoad(this._rightView, false);
            this._dockingManager.SetHiddenOnLoad(this._rightView, false);
            // 
            // IqMeasuredPolarView
            // 
            this.Name = "IqMeasuredPolarView";
            this.Size = new System.Drawing.Size(888, 688);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();

        }
        #endregion

        private void AssignResultControls()
        {
            m_IqPolarNumericResult = new IqPolarNumericResult(m_ParentMeas, m_ParentDisplay);
            m_IqPolarGraphResult = new IqPolarGraphResult(m_ParentMeas, m_ParentDisplay, this);
            LeftResult = m_IqPolarNumericResult;
            RightResult = m_IqPolarGraphResult;
            // The numeric panel fills its pane and starts with SystemColors.ControlText as its
            // back color until its UpdateColors replaces it on the first draw.
            m_IqPolarNumericResult.BackColor = SystemColors.ControlText;
            m_IqPolarNumericResult.Dock = DockStyle.Fill;
            // Call the base CurrentWindow property to set the zoom window.
            base.CurrentWindow = m_IqPolarGraphResult;
        }

        /// <summary>
        /// Base activation runs first, then each child subscribes to its parameters; InActivate
        /// follows the same order.
        /// </summary>
        protected override void Activate()
        {
            base.Activate();
            m_IqPolarGraphResult.ControlActivate();
            m_IqPolarNumericResult.ControlActivate();
        }

        protected override void InActivate()
        {
            base.InActivate();
            m_IqPolarGraphResult.ControlInactivate();
            m_IqPolarNumericResult.ControlInactivate();
        }

        public void DrawResults()
        {
            m_IqPolarNumericResult.DrawResults();
            m_IqPolarGraphResult.DrawResults();
        }
        #region IGraphContainer Members

        /// <summary>
        /// Returns a new empty list on each call, so no graph is listed through this member.
        /// </summary>
        public ArrayList Graphs
        {
            get
            {
                ArrayList graphs = new ArrayList();
                return graphs;
            }
        }

        /// <summary>
        /// These properties give callers direct access to the two child controls.
        /// </summary>
        public IqPolarGraphResult PolarGraphResultControl
        {
            get
            {
                return m_IqPolarGraphResult;
            }
        }
        public IqPolarNumericResult PolarNumericResultControl
        {
            get
            {
                return m_IqPolarNumericResult;
            }
        }

        #endregion
    }
}
