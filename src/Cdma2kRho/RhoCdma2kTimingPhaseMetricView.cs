using System.ComponentModel;
using System.Windows.Forms;

using Agilent.SA.Application.Controls;

namespace Agilent.SA.Measurements.Cdma2kRho
{
    /// <summary>
    /// A specific View that shows all cdma2000 timing and phase results.
    /// </summary>
    [DesignerCategory("")]
    public class RhoCdma2kTimingPhaseMetricView : Agilent.SA.Application.Controls.ResultsView
	{
		#region Member variables.
		private IContainer components;
		private RhoCdma2kTimingPhaseResultControl m_ResultMetricsControl;
        private Agilent.SA.Application.IMeasurement m_ParentMeas;
		#endregion

		#region Init & Dispose.
		/// <summary>
		/// Here the measurement is null when InitializeComponent builds the result control, which
		/// then reads no data and shows an empty table.
		/// </summary>
		public RhoCdma2kTimingPhaseMetricView()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// assign the Metric control to this View.
			AddWindow(m_ResultMetricsControl);
            m_ResultMetricsControl.NextWindowOrder = 1;
			// The metrics result should be the current window in the layout.
			CurrentWindow = m_ResultMetricsControl;
		}

        public RhoCdma2kTimingPhaseMetricView(Agilent.SA.Application.IMeasurement theMeas)
        {
            // Must be set before InitializeComponent, because that method passes m_ParentMeas to
            // the result control's constructor.
            m_ParentMeas = theMeas;

            InitializeComponent();

            AddWindow(m_ResultMetricsControl);
            m_ResultMetricsControl.NextWindowOrder = 1;
            CurrentWindow = m_ResultMetricsControl;
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if ( components != null )
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ResultMetricsView));

			this.m_ResultMetricsControl = new RhoCdma2kTimingPhaseResultControl(m_ParentMeas);
			((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
			this.SuspendLayout();
			// 
			// _dockingManager
			// 
			this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
			// 
			// m_ResultMetricsControl
			// 
			this.m_ResultMetricsControl.Caption = "";
			this.m_ResultMetricsControl.DesiredSize = new System.Drawing.Size(120, 232);
			this.m_ResultMetricsControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_ResultMetricsControl.Location = new System.Drawing.Point(1, 21);
			this.m_ResultMetricsControl.Name = "m_ResultMetricsControl";
			this.m_ResultMetricsControl.ParentMeas = m_ParentMeas;
			this.m_ResultMetricsControl.ResultName = "RhoCdma2kTimingPhaseResultMetricsControl";
			this.m_ResultMetricsControl.Size = new System.Drawing.Size(148, 128);
			this.m_ResultMetricsControl.TabIndex = 0;
			// 
			// RhoCdma2kTimingPhaseMetricView
			// 
			this.Controls.Add(this.m_ResultMetricsControl);
			this.Name = "ResultMetricsView";
			this.Size = new System.Drawing.Size(746, 405);
			((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Rebuilds the table from the current results vector on every call, not from a cached
		/// copy.
		/// </summary>
		public void DrawResults()
		{
			m_ResultMetricsControl.UpdateResults();
		}


		/// <summary>
		/// Prepares all resources used in this view.
		/// </summary>
		public void PrepareResources() 
		{}

		/// <summary>
		/// Releases all resources used in this view.
		/// </summary>
		public void ReleaseResources()
		{}

        public RhoCdma2kTimingPhaseResultControl TimingPhaseResultControl
        {
            get
            {
                return m_ResultMetricsControl;
            }
        }
    } // End class
} //end namespace
