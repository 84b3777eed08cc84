using Agilent.SA.Application;
using Agilent.SA.Application.Controls;

namespace Agilent.SA.Measurements.DigitalCATVEvmMeasurement
{
    [System.ComponentModel.DesignerCategory("")]
    public class BERResultView : ResultsView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private BERResultMetrics m_BERResultMetrics;

        // m_ParentMeas refers to the parent measurement, which implements the
        // IMeasurement interface defined by the measurement application framework
        private IMeasurement m_ParentMeas;

        /// <summary>
        /// Constructor - pass in a reference to the parent measurement
        /// </summary>
        /// <param name="parent"></param>
        public BERResultView(IMeasurement parent)
        {
            m_ParentMeas = parent;
            
            InitializeComponent();

            // The BERResultMetrics control is the result view
            this.AddWindow(m_BERResultMetrics);

            // Set the current window to the result view
            base.CurrentWindow = m_BERResultMetrics;
        }

        #region Component Designer generated code
        
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {

            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(BERResultView));
            // Create an instance of our result control
            this.m_BERResultMetrics = new BERResultMetrics(this.m_ParentMeas);

            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
            //
            // _dockingManager
            //
            this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
            this._dockingManager.SetDockLabel(this.m_BERResultMetrics, "BERResultMetricsSummary");

            //
            // m_BERResultMetrics
            // 
            this.m_BERResultMetrics.BackColor = System.Drawing.SystemColors.ControlText;
            this.m_BERResultMetrics.Location = new System.Drawing.Point(-3, -3);
            this.m_BERResultMetrics.Name = "m_BERResultMetrics";
            this.m_BERResultMetrics.TabIndex = 0;
            this.m_BERResultMetrics.Dock = System.Windows.Forms.DockStyle.Fill;

            //
            // EVMResultMetricsSummaryView
            // 
            this.Controls.Add(this.m_BERResultMetrics);
            this.Name = "EVMResultMetricsSummaryView";
            this.Size = new System.Drawing.Size(888, 688);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
            this.ResumeLayout(false);
           
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if the managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Called when this view is activated
        /// </summary>
        protected override void Activate()
        {
            base.Activate();

            m_BERResultMetrics.ControlActivate();
        }

        /// <summary>
        /// Called when this view is deactivated
        /// </summary>
        protected override void InActivate()
        {
            base.InActivate();

            m_BERResultMetrics.ControlInactivate();
        }

        /// <summary>
        /// Called whenever a result update is required
        /// </summary>
        public void DrawResults()
        {
            m_BERResultMetrics.DrawResults();
        }
    }
}
