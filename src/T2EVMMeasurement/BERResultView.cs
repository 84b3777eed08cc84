/*
 * Results view that hosts one BERResultMetrics window as its current window and forwards
 * activation, deactivation and DrawResults to it, so the window's dirty-marker subscription
 * follows the view's active state.
 */
namespace Agilent.SA.Measurements.T2EVMMeasurement
{
    using System.Windows.Forms;
    using Agilent.SA.Application;
    using Agilent.SA.Application.Controls;
    using Agilent.SA.Graph;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Physics;
    using Agilent.SA.Types;
    using Agilent.SA.Utils;

    [System.ComponentModel.DesignerCategory("")]
    public class BERResultView : ResultsView
    {
        private System.ComponentModel.IContainer components;

        BERResultMetrics m_BERResultMetrics;

        IMeasurement m_ParentMeas;

        public BERResultView(IMeasurement parent)
            : base()
        {
            // Set before InitializeComponent, which builds the metrics window from this
            // measurement.
            m_ParentMeas = parent;
            InitializeComponent();
            this.AddWindow(m_BERResultMetrics);
            this.CurrentWindow = m_BERResultMetrics;
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NumericResultView));
            m_BERResultMetrics = new BERResultMetrics(m_ParentMeas);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
            this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
            this._dockingManager.SetDockLabel(m_BERResultMetrics, "BERResultMetricsSummary");
            this.m_BERResultMetrics.BackColor = System.Drawing.SystemColors.ControlText;
            this.m_BERResultMetrics.Location = new System.Drawing.Point(-3, -3);
            this.m_BERResultMetrics.Name = "m_BERResultMetrics";
            this.m_BERResultMetrics.TabIndex = 0;
            this.m_BERResultMetrics.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Controls.Add(this.m_BERResultMetrics);
            this.Name = "BERResultsView";
            this.Size = new System.Drawing.Size(840, 640);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
            this.ResumeLayout(false);
        }



        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Each activation and deactivation of the view adds or removes the window's dirty-marker
        /// subscription.
        /// </summary>
        protected override void Activate()
        {
            base.Activate();
            this.m_BERResultMetrics.ControlActivate();
        }

        protected override void InActivate()
        {
            base.InActivate();
            this.m_BERResultMetrics.ControlInactivate();
        }

        public void DrawResults()
        {
            m_BERResultMetrics.DrawResults();
        }
    }
}
