/*
 * Wraps a SummaryResultMetrics table in a ResultsView so the numeric results can be docked and
 * shown in the measurement display. The constructor creates the table in InitializeComponent, adds
 * it as the view's window and makes it current. Activate and InActivate forward to the table's own
 * subscribe and unsubscribe calls, and DrawResults asks the table to refresh its text.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;

namespace Agilent.SA.Measurements.ISDBTEvmMeasurement
{
    /// <summary>
    /// Summary description for EVMResultMetricsSummaryView.
    /// </summary>
    [DesignerCategory("")]
    public class NumericResultView : ResultsView
    {
        private System.ComponentModel.IContainer components;

        private SummaryResultMetrics m_ResultMetricsSummary;
        private IMeasurement m_ParentMeas;
        private ISDBTEvmViewContainer m_ParentDisplay;

        /// <summary>
        /// Constructor
        /// </summary>
        public NumericResultView(IMeasurement parent, ISDBTEvmViewContainer display)
        {
            // These assignments have to come before InitializeComponent, which constructs
            // SummaryResultMetrics from them; that constructor reads the parent's DataDictionary,
            // so a null parent fails there.
            m_ParentMeas = parent;
            m_ParentDisplay = display;

            InitializeComponent();
            //add something to control results view
            AddWindow(m_ResultMetricsSummary);
            // The table is the only window added, so it is also made the current one.
            CurrentWindow = m_ResultMetricsSummary;
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(NumericResultView));
            this.m_ResultMetricsSummary = new Agilent.SA.Measurements.ISDBTEvmMeasurement.SummaryResultMetrics(m_ParentMeas,m_ParentDisplay);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
            this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
            this._dockingManager.SetDockLabel(this.m_ResultMetricsSummary, "EVMResultMetricsSummary");

            //
            // m_ResultMetricsSummary
            //
            this.m_ResultMetricsSummary.BackColor = System.Drawing.SystemColors.ControlText;
            this.m_ResultMetricsSummary.Location = new System.Drawing.Point(-3, -3);
            this.m_ResultMetricsSummary.Name = "m_ResultMetricsSummary";
            this.m_ResultMetricsSummary.TabIndex = 0;
            this.m_ResultMetricsSummary.Dock = DockStyle.Fill;

            //
            // EVMResultMetricsSummaryView
            //
            this.Controls.Add(this.m_ResultMetricsSummary);
            this.Name = "EVMResultMetricsSummaryView";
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
            // Lets the table subscribe to the DirtyMarker parameter and catch up on any change it
            // missed while inactive.
            m_ResultMetricsSummary.ControlActivate();
        }
        protected override void InActivate()
        {
            base.InActivate();
            m_ResultMetricsSummary.ControlInactivate();
        }
        #endregion

        public void DrawResults()
        {
            // Refills every metric label from the measurement's data dictionary and repaints.
            m_ResultMetricsSummary.DrawResults();
        }

    }
}
