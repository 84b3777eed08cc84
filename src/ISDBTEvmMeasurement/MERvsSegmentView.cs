/*
 * Wraps a single MERvsSegment chart in a ResultsView so the surrounding display can dock, activate
 * and redraw it. The constructor builds the chart in InitializeComponent, then registers it as the
 * view's only and current window. Activation changes and draw requests from the host are passed
 * straight through to the chart.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.Utils;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Vsa;

namespace Agilent.SA.Measurements.ISDBTEvmMeasurement
{
    /// <summary>
    /// Summary description for MERvsSegmentView.
    /// </summary>
    [DesignerCategory("")]
    public class MERvsSegmentView : ResultsView
    {
        private System.ComponentModel.IContainer components;

        private MERvsSegment m_MERvsSegResult;
        private IMeasurement m_ParentMeas;
        private ISDBTEvmViewContainer m_ParentDisplay;

        public MERvsSegmentView(IMeasurement parent, ISDBTEvmViewContainer display)
        {
            // Both fields must be set before InitializeComponent runs, because that method passes
            // them to the MERvsSegment constructor; moving these assignments below it would hand
            // the chart null references.
            m_ParentMeas = parent;
            m_ParentDisplay = display;

            InitializeComponent();
            //add something to control results view
            AddWindow(m_MERvsSegResult);
            CurrentWindow = m_MERvsSegResult;
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MERvsSegmentView));
            this.m_MERvsSegResult = new Agilent.SA.Measurements.ISDBTEvmMeasurement.MERvsSegment(m_ParentMeas,m_ParentDisplay);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
            this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
            this._dockingManager.SetDockLabel(this.m_MERvsSegResult, "MERvsSlotView");

            //
            // m_MERvsSegResult
            //
            this.m_MERvsSegResult.BackColor = System.Drawing.SystemColors.ControlText;
            this.m_MERvsSegResult.Location = new System.Drawing.Point(-3, -3);
            this.m_MERvsSegResult.Name = "m_MERvsSegResult";
            this.m_MERvsSegResult.TabIndex = 0;
            this.m_MERvsSegResult.Dock = DockStyle.Fill;

            //
            // MERvsSlotView
            //
            this.Controls.Add(this.m_MERvsSegResult);
            this.Name = "MERvsSlotView";
            this.Size = new System.Drawing.Size(888, 688);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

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

        #region Event Handlers
        protected override void Activate()
        {
            base.Activate();
            // The base view is activated first, then the chart is told to start reacting to its
            // own notifications.
            m_MERvsSegResult.ControlActivate();
        }
        protected override void InActivate()
        {
            base.InActivate();
            m_MERvsSegResult.ControlInactivate();
        }
        #endregion

        public void DrawResults()
        {
            // The chart reads and renders the latest results itself; this view only forwards the
            // request.
            m_MERvsSegResult.DrawResults();
        }
    }
}
