/*
 * Shows one peak/average metrics control in a docking results view, built from the shared data
 * dictionary and made the current window. DrawResults tells it to refresh, and the view disposes
 * it.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.RLRhoCdma1xev
{
    [DesignerCategory("")]
    public class ChannelMetricsView : ResultsView
    {
        private RhoCdma1xevPeakAvgMetricsControl m_ResultMetricsControl;
        private IDataDictionary _data;

        public ChannelMetricsView(IDataDictionary data)
            : base(data)
        {
            // Must come before InitializeComponent, which passes _data to the control's
            // constructor; reversing them would hand it null.
            _data = data;
            InitializeComponent();
            AddWindow(m_ResultMetricsControl);
            m_ResultMetricsControl.NextWindowOrder = 1;
            CurrentWindow = m_ResultMetricsControl;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (m_ResultMetricsControl != null))
            {
                m_ResultMetricsControl.Dispose();
                // Clearing the field makes a repeated Dispose skip the control.
                m_ResultMetricsControl = null;
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ChannelMetricsView));
            m_ResultMetricsControl = new RhoCdma1xevPeakAvgMetricsControl(_data);
            ((ISupportInitialize)_dockingManager).BeginInit();
            // 
            // _dockingManager
            // 
            this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
            this._dockingManager.SetDockLabel(this.m_ResultMetricsControl, "RhoCdma1xevPeakAvgMetricsControl");
            // 
            // m_ResultMetricsControl
            // 
            this.m_ResultMetricsControl.Caption = "";
            this.m_ResultMetricsControl.DesiredSize = new System.Drawing.Size(120, 232);
            this._dockingManager.SetEnableDocking(this.m_ResultMetricsControl, true);
            this.m_ResultMetricsControl.Location = new System.Drawing.Point(1, 21);
            this.m_ResultMetricsControl.Name = "m_ResultMetricsControl";
            this.m_ResultMetricsControl.ResultName = "RhoWcdmaResultMetricsAllResultControl";
            this.m_ResultMetricsControl.Size = new System.Drawing.Size(148, 128);
            this.m_ResultMetricsControl.TabIndex = 0;
            // 
            // ChannelMetricsView
            // 
            this.Name = "ChannelMetricsView";
            ((ISupportInitialize)_dockingManager).EndInit();
        }

        /// <summary>
        /// Callers invoke this after new results arrive.
        /// </summary>
        public void DrawResults()
        {
            m_ResultMetricsControl.OnResultsUpdated();
        }
        public RhoCdma1xevPeakAvgMetricsControl RhoCdma1xevPeakAvgMetricsControl
        {
            get { return m_ResultMetricsControl; }
        }
    }
}
