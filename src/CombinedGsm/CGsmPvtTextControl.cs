using System;
using System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Graph.CGsmEdgeGraph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types.Persist;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.CombinedGsm
{
	#region CGsmPvtTextControl

    /// <summary>
    /// Summary description for CGsmPvtTextControl.
    /// </summary>
    [DesignerCategory("")] // Required to support PhotoEditor.
    public partial class CGsmPvtTextControl : ResultControl
    {
        private IContainer components = null;

		private IDataDictionary m_data;
		private CGsmPvtResultMetrics m_resultMetricsDisplay;

		private IIntParameter m_ViewFreqIndex;
		private IIntParameter m_ViewBurstIndex;
		private IIntParameter m_ViewPvtTestResult;
		private ITimeParameter m_View1stErrorTime;
		
		private IAmplitudeParameter m_ViewAveragedPwr;
		private IAmplitudeParameter m_ViewCurrentMaxPwr;
		private IBooleanParameter m_IsDirty;

		public  CGsmPvtResultMetrics ResultMetrics
		{
			get { return m_resultMetricsDisplay; }
		}

        /// <summary>
        /// Reads every parameter from the data dictionary before the dirty-marker handler is bound,
        /// so the handler never sees a null m_IsDirty.
        /// </summary>
        public CGsmPvtTextControl(IDataDictionary data)
        {
			InitializeComponent();
		
			m_data = data;
			InitializeDataObjects();

			// Must follow InitializeComponent, which creates m_resultMetricsDisplay; assigning
			// earlier would store null.
			DefaultMetrics = m_resultMetricsDisplay;

			//Event tied with keep updating data to state
			EventConnectionManager.Add(m_IsDirty, new EventHandler(DirtyMarker_ValueChanged));
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.m_resultMetricsDisplay = new CGsmPvtResultMetrics();

            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(680, 480);
            // 
            // m_resultMetricsDisplay
            // 
            this.m_resultMetricsDisplay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_resultMetricsDisplay.Location = new System.Drawing.Point(0, 0);
            this.m_resultMetricsDisplay.Name = "m_resultMetricsDisplay";
            this.m_resultMetricsDisplay.Size = new System.Drawing.Size(680, 480);
            this.m_resultMetricsDisplay.TabIndex = 1;
            // 
            // CGsmPvtTextControl
            // 
            this.CausesValidation = false;
            this.Controls.Add(this.m_resultMetricsDisplay);
            this.Name = "CGsmPvtTextControl";
            this.Size = new System.Drawing.Size(680, 480);
            this.Controls.SetChildIndex(this.m_resultMetricsDisplay, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

		}
		#endregion

		private void InitializeDataObjects()
		{
			m_ViewFreqIndex = (IIntParameter)m_data.SafeGet("ViewFreqIndex");
			m_ViewBurstIndex = (IIntParameter)m_data.SafeGet("ViewBurstIndex");
			m_ViewPvtTestResult = (IIntParameter)m_data.SafeGet("ViewPvtTestResult");
			m_View1stErrorTime = (ITimeParameter)m_data.SafeGet("View1stErrorTime");
			m_ViewAveragedPwr = (IAmplitudeParameter)m_data.SafeGet("ViewAveragedPwr");
			m_ViewCurrentMaxPwr = (IAmplitudeParameter)m_data.SafeGet("ViewCurrentMaxPwr");
			m_IsDirty = (IBooleanParameter)m_data.SafeGet("DirtyMarker");
		}

		/// <summary>
		/// The handler may have fired while the control was inactive, so the marker is
		/// resynchronised to the current flag on activation.
		/// </summary>
		protected override void Activate()
		{
			DirtyMarker_ValueChanged(this, System.EventArgs.Empty);
		}

		public void UpdateResults()
		{		
			UpdateMetrics();
			UpdatePassFail();
			ResultMetrics.Invalidate();
		}

		private void UpdateMetrics()
		{
			double rmsPwr = m_ViewAveragedPwr.Value;
			// A parameter still at its default value means no result yet; NaN is passed so the
			// panel does not show the default as a measured power.
			if (rmsPwr == m_ViewAveragedPwr.DefaultValue)
				rmsPwr = double.NaN;
			m_resultMetricsDisplay.RmsPower = rmsPwr;
			
			double peakPwr = m_ViewCurrentMaxPwr.Value;
			if (peakPwr == m_ViewCurrentMaxPwr.DefaultValue)
				peakPwr = double.NaN;
			m_resultMetricsDisplay.PeakPower = peakPwr;

			// Frequency and burst indexes are shown as they stand, with no default check, so the
			// panel always receives an integer for them.
			m_resultMetricsDisplay.SelectedFreq = m_ViewFreqIndex.Value;
			m_resultMetricsDisplay.SelectedBurst = m_ViewBurstIndex.Value;

			double firstErrorTime = m_View1stErrorTime.Value;
			// Same rule as the powers: a first error time still at its default means no error time
			// is available.
			if (firstErrorTime == m_View1stErrorTime.DefaultValue)
				firstErrorTime = double.NaN;
			m_resultMetricsDisplay.FirstErrorTime = firstErrorTime;
		}

		/// <summary>
		/// Only a test result of exactly 1 shows the fail indicator; every other value, including
		/// 0, hides it.
		/// </summary>
		private void UpdatePassFail()
		{
			bool testResult = false;
			if (m_ViewPvtTestResult.Value == 1)
				testResult = true;

			m_resultMetricsDisplay.FailIndicator.Visible = testResult;

		}
		private void DirtyMarker_ValueChanged(object sender, System.EventArgs e)
		{			
			// Parameter events can arrive on a non-UI thread, so the marker is updated through
			// BeginInvoke on the control's thread.
			this.SafeBeginInvoke(new System.Windows.Forms.MethodInvoker(() =>
			{
				// By default, markers are not dirty. If any changes are made to 
				// the state (so that the marker will be reset when the data is do update)
				// the dirty flag marker will go active.  The dirty marker is turned
				// off during processing in order to hide the display of the dirty
				// marker until after new results are available for display.
				ResultMetrics.DirtyMarker.Visible = m_IsDirty.Value;
				ResultMetrics.Invalidate(false);
			}));
		}
    }
    
	#endregion

}
