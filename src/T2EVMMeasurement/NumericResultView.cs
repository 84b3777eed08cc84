/*
 * Wraps one SummaryResultMetrics control in a docking ResultsView and relays activation,
 * deactivation and redraw calls to it. The constructor builds the control in InitializeComponent,
 * then registers it as the view's window and current window.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.InstInterfaces;
using System.IO;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.T2EVMMeasurement
{
    [DesignerCategory("")]
    public class NumericResultView : ResultsView
    {
        #region Class Members
        private SummaryResultMetrics m_ResultMetricsSummary;

        IMeasurement m_ParentMeas;

        private T2EVMViewContainer m_ParentDisplay;   


        #endregion

        #region Constructors

        public NumericResultView(IMeasurement parent, T2EVMViewContainer display)
        {
            // The fields are set before InitializeComponent because that method constructs
            // SummaryResultMetrics from them; reversing the order would pass nulls.
            m_ParentMeas = parent;
            m_ParentDisplay = display;

            InitializeComponent();

            AddWindow(m_ResultMetricsSummary);
            CurrentWindow = m_ResultMetricsSummary;
        }

        #endregion

        #region Windows Designer Code

        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(NumericResultView));
            this.m_ResultMetricsSummary = new Agilent.SA.Measurements.T2EVMMeasurement.SummaryResultMetrics(m_ParentMeas, m_ParentDisplay);

            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
            
            this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
            this._dockingManager.SetDockLabel(this.m_ResultMetricsSummary, "EVMResultMetricsSummary");

            this.m_ResultMetricsSummary.BackColor = System.Drawing.SystemColors.ControlText;
            this.m_ResultMetricsSummary.Location = new System.Drawing.Point(-3, -3);
            this.m_ResultMetricsSummary.Name = "m_ResultMetricsSummary";
            this.m_ResultMetricsSummary.TabIndex = 0;
            this.m_ResultMetricsSummary.Dock = DockStyle.Fill;

            //
            // NumericResultView
            //
            this.Controls.Add(this.m_ResultMetricsSummary);
            this.Name = "T2EVMResultMetricsSummaryView";
            this.Size = new System.Drawing.Size(888, 688);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
            this.ResumeLayout(false);
        }



        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
        protected override void Activate()
        {
            base.Activate(); // this should always be performed first

            m_ResultMetricsSummary.ControlActivate();
        }

        protected override void InActivate()
        {
            base.InActivate();
            // Deactivation removes the child's DirtyMarker subscription after the base view has
            // gone inactive.
            m_ResultMetricsSummary.ControlInactivate();
        }

        public void DrawResults()
        {
            m_ResultMetricsSummary.DrawResults();
        }
        #endregion
    }
}
