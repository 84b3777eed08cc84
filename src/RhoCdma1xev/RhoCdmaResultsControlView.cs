/*
 * Hosts a single RhoCdma1xevSummaryMetricsControl in the docking manager of a ResultsView and
 * restores the dock layout from resources. DrawResults forwards to that control's
 * OnResultsUpdated, and the control is also exposed through a property. MarkerTypeNum only holds
 * three static integers: 1, 2 and 4.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.RhoCdma1xev.Application.ResultsControl.Format;
using Agilent.SA.Application.Controls;
using Syncfusion.Windows.Forms;
using Agilent.SA.Vsa.RhoCdma1xevMeas;
using Keysight.SA.Data;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.RhoCdma1xev
{
    /// <summary>
    /// Summary description for SummaryMetricsView.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class SummaryMetricsView : ResultsView
    {
        /// <summary>
        /// _data is stored before InitializeComponent because that method passes it to the metrics
        /// control's constructor.
        /// </summary>
        public SummaryMetricsView(IDataDictionary data)
            : base(data)
        {
            // store the data
            _data = data;

            // build the panel
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // add the result window to the observer list
            AddWindow(m_ResultMetricsControl);

            // Define the order of the windows
            m_ResultMetricsControl.NextWindowOrder = 1;

            // Define the station in the docking manager that is to be the landing place
            // and selects the first window
            CurrentWindow = m_ResultMetricsControl;
        }

        #region IDisposable Members

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_ResultMetricsControl != null)
                {
                    m_ResultMetricsControl.Dispose();
                    m_ResultMetricsControl = null;
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Forms Designer generated code

        /// <summary>
        /// The docking manager's BeginInit and EndInit bracket the setup, so the layout stream and
        /// the dock settings for the control are applied as one initialization.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SummaryMetricsView));
            this.m_ResultMetricsControl = new RhoCdma1xevSummaryMetricsControl(_data);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
            // 
            // _dockingManager
            // 
            this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
            // 
            // m_ResultMetricsControl
            // 
            this._dockingManager.SetDockLabel(this.m_ResultMetricsControl, "RhoCdma1xevSummaryMetricsControl");

            this.m_ResultMetricsControl.Caption = "";
            this.m_ResultMetricsControl.DesiredSize = new System.Drawing.Size(120, 232);
            this._dockingManager.SetEnableDocking(this.m_ResultMetricsControl, true);
            this.m_ResultMetricsControl.Location = new System.Drawing.Point(1, 21);
            this.m_ResultMetricsControl.Name = "m_ResultMetricsControl";
            this.m_ResultMetricsControl.ResultName = "RhoCdma1xevSummaryMetricsControl";
            this.m_ResultMetricsControl.Size = new System.Drawing.Size(148, 128);
            this.m_ResultMetricsControl.TabIndex = 0;
            // 
            // SummaryMetricsView
            // 
            this.Name = "SummaryMetricsView";

            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
        }

        /// <summary>
        /// Refreshes the single hosted control from the current parameter values.
        /// </summary>
        public void DrawResults()
        {
            m_ResultMetricsControl.OnResultsUpdated();
        }
        #endregion

        #region IMetricsProvider implementation
        public RhoCdma1xevSummaryMetricsControl RhoCdma1xevSummaryMetricsControl
        {
            get { return m_ResultMetricsControl; }
        }
        #endregion

        #region Data Members

        private RhoCdma1xevSummaryMetricsControl m_ResultMetricsControl;
        IDataDictionary _data;
        #endregion
    }

    public class MarkerTypeNum
    {
        public MarkerTypeNum()
        {
        }
        public static readonly int Normal = 1;
        public static readonly int Delta = 2;
        public static readonly int Off = 4;
    }
}
