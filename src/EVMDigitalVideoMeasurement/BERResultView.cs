/*
 * Hosts a single BERResultMetrics window inside a docking results view and forwards lifecycle and
 * draw calls to it. The constructor stores the measurement and display before InitializeComponent,
 * which passes them on to the BERResultMetrics constructor. Activate and InActivate run the base
 * behaviour first, then attach or detach the window's dirty-marker handler, and DrawResults simply
 * delegates.
 */
using System.Windows.Forms;
using System.ComponentModel;

using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Utils;
using Keysight.SA.InstConfInterfaces;
using Agilent.SA.Measurements.EVMDigitalVideoMeasurement;

namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement
{
    [DesignerCategory("")]
    public class BERResultView : ResultsView
    {
        private IContainer components;
        private BERResultMetrics m_BERResultMetrics;
        private IMeasurement m_ParentMeas;
        private EVMDigitalVideoViewContainer m_ParentDisplay;

        #region Constructors

        /// <summary>
        /// Constructor for simple windowed DVB EVM results view.
        /// </summary>
        /// 
        public BERResultView(IMeasurement parent, EVMDigitalVideoViewContainer display)
        {
            m_ParentMeas = parent;
            m_ParentDisplay = display;
            // Must follow the two assignments above. Otherwise the metrics window would be built
            // with a null parent, and its constructor would throw when reading that parent's
            // DataDictionary.
            InitializeComponent();
           
            this.AddWindow(m_BERResultMetrics);
            this.CurrentWindow = m_BERResultMetrics;
        }

        /// <summary>
        /// Loads the saved dock layout from resources and labels the metrics window before adding
        /// it as a fill-docked child.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DVBNumericResultView));
            this.m_BERResultMetrics = new BERResultMetrics(m_ParentMeas, m_ParentDisplay);
           
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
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

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #region Methods
        protected override void Activate()
        {
            base.Activate();
            m_BERResultMetrics.ControlActivate();
            return;
        }
        protected override void InActivate()
        {
            base.InActivate();
            m_BERResultMetrics.ControlInactivate();
            return;
        }

        public void DrawResults()
        {
            m_BERResultMetrics.DrawResults();
        }

        #endregion

    }
}
