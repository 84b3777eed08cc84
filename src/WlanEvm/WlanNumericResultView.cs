/*
 * Hosts one numeric results metric window inside a docking results view, and passes activation,
 * deactivation and drawing on to it.
 */
namespace Agilent.SA.Measurements.WlanEvm
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Agilent.SA.Application;
    using Agilent.SA.Application.Controls;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Utils;

    [DesignerCategory("")]
    public class WlanNumericResultView : ResultsView
    {
        private IContainer components;

        private WlanNumericResultsMetric m_ResultMetricsSummary;

        private IMeasurement m_ParentMeas;
        private IDataDictionary m_data;

        public WlanNumericResultView(IMeasurement parent) 
            : base()
        {
            // Must be set before InitializeComponent, which hands m_ParentMeas to the metric
            // control's constructor.
            m_ParentMeas = parent;
            m_data = ((IDataContainer)m_ParentMeas).DataDictionary;

            // Required for Windows Form Designer support
            InitializeComponent();
            // Registers the metric control as a window of this view and makes it the current one.
            AddWindow(m_ResultMetricsSummary);
            CurrentWindow = m_ResultMetricsSummary;
        }

        /// <summary>
        /// The dock layout is loaded from the resource stream stored with this type.
        /// </summary>
        private void InitializeComponent() 
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WlanNumericResultView));
            this.m_ResultMetricsSummary = new WlanNumericResultsMetric(this.m_ParentMeas);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();

            // 
            // _dockingManager
            // 
            this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
            this._dockingManager.SetDockLabel(this.m_ResultMetricsSummary,"WlanResultMetricsSummary");

            //
            // m_ResultMetricsSummary
            //
            this.m_ResultMetricsSummary.BackColor = System.Drawing.SystemColors.ControlText;
            this.m_ResultMetricsSummary.Location = new System.Drawing.Point(-3, -3);
            this.m_ResultMetricsSummary.Name = "m_ResultMetricsSummary";
            this.m_ResultMetricsSummary.TabIndex = 0;
            this.m_ResultMetricsSummary.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // WlanOfdmResultMetricsSummaryView
            // 
            this.Controls.Add(m_ResultMetricsSummary);            
            this.Name = "WlanOfdmResultMetricsSummaryView";
            this.Size = new System.Drawing.Size(888, 688);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
            this.ResumeLayout(false); 
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            // Base activation runs first, then the child subscribes to its parameters.
            m_ResultMetricsSummary.ControlActivate();
        }

        protected override void InActivate()
        {
            base.InActivate();
            // Base deactivation runs first, then the child drops its subscriptions.
            m_ResultMetricsSummary.ControlInactivate();
        }

        public void DrawResults()
        {
            m_ResultMetricsSummary.DrawResults();
        }
    }
}
