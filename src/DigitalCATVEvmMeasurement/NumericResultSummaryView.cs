/*
 * Wraps a SummaryResultMetrics control in a docked view for the given measurement, loading the
 * docking layout from resources and forwarding activation, inactivation and drawing to that
 * control.
 */
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using System.ComponentModel;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;

namespace Agilent.SA.Measurements.DigitalCATVEvmMeasurement
{
    [DesignerCategory("")]
    public class NumericResultSummaryView : Agilent.SA.Application.Controls.ResultsView
    {   
        private System.ComponentModel.IContainer components;
        private SummaryResultMetrics m_SummaryResultMetrics;
        IMeasurement m_ParentMeas;        
        public NumericResultSummaryView(IMeasurement parent)
        {               
            // Must come before InitializeComponent, which passes this field to the
            // SummaryResultMetrics constructor; that constructor reads the measurement's
            // DataDictionary, so a null here would fail there.
            m_ParentMeas = parent;            
            InitializeComponent();            
            // Registers the control that InitializeComponent created and makes it the current
            // window.
            AddWindow(m_SummaryResultMetrics);
            CurrentWindow = m_SummaryResultMetrics;
        }
        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(NumericResultSummaryView));
            this.m_SummaryResultMetrics = new SummaryResultMetrics(m_ParentMeas);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
            // 
            // DockLayoutStream
            // 
            this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
            this._dockingManager.SetDockLabel(this.m_SummaryResultMetrics, "EVMResultMetricsSummary"); 

            this.m_SummaryResultMetrics.BackColor = System.Drawing.SystemColors.ControlText;
            this.m_SummaryResultMetrics.Location = new System.Drawing.Point(-3, -3);
            this.m_SummaryResultMetrics.Name = "m_SummaryResultMetrics";
            this.m_SummaryResultMetrics.TabIndex = 0;
            this.m_SummaryResultMetrics.Dock = DockStyle.Fill;

            this.Controls.Add(this.m_SummaryResultMetrics);
            this.Name = "EVMResultMetricsSummaryView";
            this.Size = new System.Drawing.Size(888, 688);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
        protected override void Dispose(bool disposing)
        {
            if(disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Control Activation/Inactivation functions
        protected override void Activate()
        {
            base.Activate();            
            // The child subscribes to the DirtyMarker parameter here and unsubscribes in
            // InActivate below, so the two calls need to stay paired.
            this.m_SummaryResultMetrics.ControlActivate();
        }
        protected override void InActivate()
        {
            base.InActivate();
            this.m_SummaryResultMetrics.ControlInactivate();
        }
        #endregion

        public void DrawResults()
        {
            this.m_SummaryResultMetrics.DrawResults();
        }
    }
}
