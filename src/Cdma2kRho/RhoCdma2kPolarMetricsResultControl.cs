/*
 * Reads a fixed set of measurement result parameters from the parent measurement's data dictionary
 * and shows them on one embedded polar metrics graph. The constructor runs InitializeComponent
 * first, which creates the graph. It then resolves the parameter handles, initializes the graph
 * with the dictionary and the display's event connection manager, and makes the graph the default
 * metrics. On each OnResultsUpdated call, the current parameter values are copied into a
 * ResultMetricsSet and handed to DoUpdateResults. DoUpdateResults writes them to the graph, sets
 * the fail indicators from the pass/fail list, and refreshes. A change to the time offset unit is
 * handled separately, by queuing the graph update onto the control's thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Cdma2kRho
{
	/// <summary>
	/// Display result metrics summary for rho cdma2k measurement
	/// </summary>
	[System.ComponentModel.DesignerCategory("")]
	public class RhoCdma2kPolarMetricsResultControl : ResultControl
	{
		#region public Types

	    /// <summary>
	    /// Snapshot of the values read in one OnResultsUpdated call, passed to DoUpdateResults.
	    /// Only PeakCdeCodeIq has a setter, and because this is a struct, setting it changes only
	    /// the copy it is called on.
	    /// </summary>
	    public struct ResultMetricsSet
	    {
	        double m_Rho;
	        double m_RmsEvm;
	        double m_PeakEvm;
	        double m_PeakCdeValue;
	        int m_PeakCdeCodeLevel;
	        int m_PeakCdeCodeIndex;
	        string m_PeakCdeCodeIq;
	        double m_MagError;
	        double m_PhaseError;
	        double m_FreqError;
	        double m_IqOffset;
	        int m_ActiveChannel;
	        double m_TimeOffset;

			public double Rho
			{
                get { return m_Rho; }
			}
            public double RmsEvm
            {
                get { return m_RmsEvm; }
            }
            public double PeakEvm
            {
                get { return m_PeakEvm; }
            }
            public double PeakCdeValue
            {
                get { return m_PeakCdeValue; }
            }
            public int PeakCdeCodeLevel
            {
                get { return m_PeakCdeCodeLevel; }
            }
            public int PeakCdeCodeIndex
            {
                get { return m_PeakCdeCodeIndex; }
            }
            public string PeakCdeCodeIq
            {
                get { return m_PeakCdeCodeIq; }
                set { m_PeakCdeCodeIq = value; }
            }
            public double MagError
            {
                get { return m_MagError; }
            }
            public double PhaseError
            {
                get { return m_PhaseError; }
            }
            public double FreqError
	        {
	            get { return m_FreqError; }
	        }
			public double IqOffset
	        {
	            get { return m_IqOffset; }
	        }
			public int ActiveChannel
	        {
	            get { return m_ActiveChannel; }
	        }
	        public double TimeOffset
	        {
	            get { return m_TimeOffset; }
	        }

            /// <summary>
            /// Arguments are positional, and most of them are double, so swapping two of them still
            /// compiles and puts a value under the wrong label. OnResultsUpdated passes them in
            /// exactly this order.
            /// </summary>
            public ResultMetricsSet(double rho, double rmsEvm,
                double peakEvm, double peakCdeValue, int peakCdeCodeLevel, int peakCdeCodeIndex, string peakCdeCodeIq, 
                double magError, double phaseError, double freqError, 
                double iqOffset, int activeChannel, double timeOffset)
	        {
	            m_Rho = rho;
	            m_RmsEvm = rmsEvm;
	            m_PeakEvm = peakEvm;
	            m_PeakCdeValue = peakCdeValue;
	            m_PeakCdeCodeLevel = peakCdeCodeLevel;
	            m_PeakCdeCodeIndex = peakCdeCodeIndex;
	            m_PeakCdeCodeIq = peakCdeCodeIq;
	            m_MagError = magError;
	            m_PhaseError = phaseError;
	            m_FreqError = freqError;
	            m_IqOffset = iqOffset;
	            m_ActiveChannel = activeChannel;
	            m_TimeOffset = timeOffset;
	        }
        }

        public delegate void UpdateResultsDel(ResultMetricsSet results);
        #endregion

        #region public members

        /// <summary>
        /// Result control display graph RhoPolarResult
        /// </summary>
        public RhoCdma2kPolarMetricsGraph RhoPolarResultMetrics
        {
            // Returns the graph created in InitializeComponent, so it is non-null once the
            // constructor has run.
            get
            {
                return m_RhoCdma2kResultMetricsPolar;
            }
        }
        #endregion

        #region private member
        private static object m_lock = new object();
        private IContainer components = null;

        /// <summary>
        /// Parent measurement
        /// </summary>
        private IMeasurement m_ParentMeas;

        /// <summary>
        /// Parent display
        /// </summary>
        private IMeasurementViewContainer m_ParentDisplay;

        /// <summary>
        /// Measurement Data Dictionary
        /// </summary>
        private Agilent.SA.InstInterfaces.IDataDictionary m_Data;


        /// <summary>
        /// Result control to display polar vector metrics
        /// </summary>
        private RhoCdma2kPolarMetricsGraph m_RhoCdma2kResultMetricsPolar;

        /// <summary>
        /// Parameter handles are resolved once in InitializeDataObjects and kept for the control's
        /// lifetime. OnResultsUpdated reads each one's Value on every update.
        /// </summary>
        private IDoubleParameter m_Rho;
        private IDoubleParameter m_RmsEvm;
        private IDoubleParameter m_PeakEvm;
        private IDoubleParameter m_PeakCdeValue;
        private IIntParameter m_PeakCdeCodeLevel;
        private IIntParameter m_PeakCdeCodeIndex;
	    private IStringParameter m_PeakCdeCodeIq;
        private IDoubleParameter m_MagError;
        private IDoubleParameter m_PhaseError;
	    private IDoubleParameter m_FreqError;
	    private IDoubleParameter m_IqOffset;
	    private IIntParameter m_ActiveChannel;
	    private IDoubleParameter m_TimeOffset;
	    /// <summary>
	    /// Entries 0 to 3 drive the RMS EVM, peak EVM, rho and peak CDE fail indicators, in that
	    /// order. A nonzero entry shows the indicator.
	    /// </summary>
	    private SAListParameter<float> m_PassFailListAverage;
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public RhoCdma2kPolarMetricsResultControl(IMeasurement parent, IMeasurementViewContainer display)

		{
			// Must run before anything else here, because it creates
			// m_RhoCdma2kResultMetricsPolar, which InitializeDataObjects and the Initialize call
			// below both use.
			this.InitializeComponent();


            m_ParentMeas = parent;
            m_ParentDisplay = display;
            // The parent measurement is expected to also implement IDataContainer; otherwise this
            // cast throws InvalidCastException.
            m_Data = ((IDataContainer)m_ParentMeas).DataDictionary;
            // Depends on m_Data and m_ParentDisplay already being assigned, since it reads the
            // dictionary and registers with the display's event connection manager.
            InitializeDataObjects();

            // Gives the graph the same dictionary and event connection manager used by this
            // control.
            m_RhoCdma2kResultMetricsPolar.Initialize(m_Data, m_ParentDisplay.EventConnectionManager);

            DefaultMetrics = m_RhoCdma2kResultMetricsPolar;
		}

        /// <summary>
        /// Disposes the designer components container when it exists, then lets the base class
        /// dispose the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
        }

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.m_RhoCdma2kResultMetricsPolar = new RhoCdma2kPolarMetricsGraph();
			this.SuspendLayout();
			// 
			// _border
			// 
			this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(840, 616);
			// 
			// m_RhoCdma2kResultMetricsPolar
			// 
			this.m_RhoCdma2kResultMetricsPolar.AnnotationOn = true;
			this.m_RhoCdma2kResultMetricsPolar.BackColor = System.Drawing.Color.Black;
			this.m_RhoCdma2kResultMetricsPolar.CausesValidation = false;
			this.m_RhoCdma2kResultMetricsPolar.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_RhoCdma2kResultMetricsPolar.FreqError = 0;
			this.m_RhoCdma2kResultMetricsPolar.IqOffset = 0;
			this.m_RhoCdma2kResultMetricsPolar.IsTimeUnitSecond = true;
			this.m_RhoCdma2kResultMetricsPolar.Location = new System.Drawing.Point(0, 0);
			this.m_RhoCdma2kResultMetricsPolar.MagError = 0;
			this.m_RhoCdma2kResultMetricsPolar.Name = "m_RhoCdma2kResultMetricsPolar";
			this.m_RhoCdma2kResultMetricsPolar.PeakCde = 0;
			this.m_RhoCdma2kResultMetricsPolar.PeakCdeCodeIndex = 0;
			this.m_RhoCdma2kResultMetricsPolar.PeakCdeCodeLevel = 0;
			this.m_RhoCdma2kResultMetricsPolar.PeakEvm = 0;
			this.m_RhoCdma2kResultMetricsPolar.PhaseError = 0;
			this.m_RhoCdma2kResultMetricsPolar.Rho = 0;
			this.m_RhoCdma2kResultMetricsPolar.RmsEvm = 0;
            this.m_RhoCdma2kResultMetricsPolar.Size = new System.Drawing.Size(840, 616);
			this.m_RhoCdma2kResultMetricsPolar.TabIndex = 1;
			this.m_RhoCdma2kResultMetricsPolar.TimeOffset = 0;

			// 
			// RhoCdma2kResultMetricsDigest
			// 
			this.BackColor = System.Drawing.Color.Black;
			this.CausesValidation = false;
			this.Controls.Add(this.m_RhoCdma2kResultMetricsPolar);
            this.Name = "RhoCdma2kResultMetricsDigest";
            this.Size = new System.Drawing.Size(840, 616);
			this.Controls.SetChildIndex(this.m_RhoCdma2kResultMetricsPolar, 0);
			this.Controls.SetChildIndex(this._border, 0);
			this.ResumeLayout(false);
		}
		#endregion

        #region private methods
        /// <summary>
        /// Initialize data objects
        /// </summary>
        private void InitializeDataObjects()
        {
            // Subscribes to unit changes and also sets the initial unit, so the graph is correct
            // before the first change event arrives.
            IEnumParameter enumParm = m_Data.SafeGet<IEnumParameter>("Time Offset Unit");
            m_ParentDisplay.EventConnectionManager.Add(enumParm, TimeOffsetUnit_ValueChanged);
            // True only when the unit is Seconds; any other enum value gives false.
            m_RhoCdma2kResultMetricsPolar.IsTimeUnitSecond = enumParm.Value.Equals(TimeOffsetUnit.Seconds) ? true : false;

            // The dictionary keys must match the measurement's parameter names exactly. Some
            // results are averages and others are maxima or peak-hold values, as the keys show.
            m_Rho = m_Data.SafeGet<IDoubleParameter>("Rho Result Avg");
            m_RmsEvm = m_Data.SafeGet<IDoubleParameter>("RMS EVM Avg");
            m_PeakEvm = m_Data.SafeGet<IDoubleParameter>("Peak EVM PeakHold Max");
            m_PeakCdeValue = m_Data.SafeGet<IDoubleParameter>("Peak Cde Result Max");
            m_PeakCdeCodeLevel = m_Data.SafeGet<IIntParameter>("Peak CDE Code Level");
            m_PeakCdeCodeIndex = m_Data.SafeGet<IIntParameter>("Peak Cde Channel Number");
	        m_PeakCdeCodeIq = m_Data.SafeGet<IStringParameter>("Peak CDE Code I/Q Type");
            m_MagError = m_Data.SafeGet<IDoubleParameter>("Mag Error Avg");
            m_PhaseError = m_Data.SafeGet<IDoubleParameter>("Phase Error Avg");
	        m_FreqError = m_Data.SafeGet<IDoubleParameter>("Frequency Error Avg");
	        m_IqOffset = m_Data.SafeGet<IDoubleParameter>("I/Q Offset");
	        m_ActiveChannel = m_Data.SafeGet<IIntParameter>("Number of Active Channels Averaged");
	        m_TimeOffset = m_Data.SafeGet<IDoubleParameter>("Time Offset Result");
	        m_PassFailListAverage = m_Data.SafeGet<SAListParameter<float>>("Pass/Fail List Average");
        }


        /// <summary>
        /// EventHandler-shaped overload, so the refresh can be wired directly to an event.
        /// </summary>
        public void OnResultsUpdated(object sender, EventArgs e)
        {
            OnResultsUpdated();
        }

        /// <summary>
        /// Refresh data and update display
        /// </summary>
        public void OnResultsUpdated()
        {
            // Each Value is read one after another at this moment, and the copies are kept in the
            // struct for DoUpdateResults.
            ResultMetricsSet resultsSet =
                new ResultMetricsSet(m_Rho.Value, 
                m_RmsEvm.Value, 
                m_PeakEvm.Value, 
                m_PeakCdeValue.Value, m_PeakCdeCodeLevel.Value, m_PeakCdeCodeIndex.Value, m_PeakCdeCodeIq.Value,
                m_MagError.Value, 
                m_PhaseError.Value,
                m_FreqError.Value, 
                m_IqOffset.Value, 
                m_ActiveChannel.Value,
                m_TimeOffset.Value);

            DoUpdateResults(resultsSet);
        }

        /// <summary>
        /// Do update results display
        /// </summary>
        /// <param name="results"></param>
        private void DoUpdateResults(ResultMetricsSet results)
        {
            // Without at least four pass/fail entries the method returns before touching the graph
            // or calling Refresh, so the display keeps its previous values. For example, a list of
            // length 3 leaves everything unchanged.
            if (m_PassFailListAverage.Value == null || m_PassFailListAverage.Value.Length < 4)
                return;

            // Radio device and time offset unit are read again on every update rather than cached,
            // so the display follows the current settings.
            IEnumParameter<RadioDevice> deviceEnum = m_Data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
            bool isBaseType = deviceEnum.Value == RadioDevice.Base;
            IEnumParameter enumParm = m_Data.SafeGet<IEnumParameter>("Time Offset Unit");

            // IsBase is set before the metric values are assigned.
            m_RhoCdma2kResultMetricsPolar.IsBase = isBaseType;
            m_RhoCdma2kResultMetricsPolar.Rho = results.Rho;
            m_RhoCdma2kResultMetricsPolar.RmsEvm = results.RmsEvm;
            m_RhoCdma2kResultMetricsPolar.PeakEvm = results.PeakEvm;
            m_RhoCdma2kResultMetricsPolar.PeakCde = results.PeakCdeValue;
            m_RhoCdma2kResultMetricsPolar.PeakCdeCodeLevel = results.PeakCdeCodeLevel;
            m_RhoCdma2kResultMetricsPolar.PeakCdeCodeIndex = results.PeakCdeCodeIndex;
            m_RhoCdma2kResultMetricsPolar.PeakCdeCodeIq = results.PeakCdeCodeIq;
            m_RhoCdma2kResultMetricsPolar.MagError = results.MagError;
            m_RhoCdma2kResultMetricsPolar.PhaseError = results.PhaseError;
            m_RhoCdma2kResultMetricsPolar.FreqError = results.FreqError;
            m_RhoCdma2kResultMetricsPolar.IqOffset = results.IqOffset;
            m_RhoCdma2kResultMetricsPolar.ActiveChannel = results.ActiveChannel;
            // Repeats the unit check made in TimeOffsetUnit_ValueChanged, so the unit is also
            // brought up to date with each result update.
            m_RhoCdma2kResultMetricsPolar.IsTimeUnitSecond = enumParm.Value.Equals(TimeOffsetUnit.Seconds) ? true : false;
            m_RhoCdma2kResultMetricsPolar.TimeOffset = results.TimeOffset;

            //Visibility of PASS/FAIL labels are mixed between Base and Mobile
            m_RhoCdma2kResultMetricsPolar.FailIndEvmRms.Visible = m_PassFailListAverage.Value[0] != 0 ? true : false;
            // Indexes 0 to 2 are applied the same way for base and mobile devices; only index 3
            // depends on the device type.
            m_RhoCdma2kResultMetricsPolar.FailIndEvmPeak.Visible = m_PassFailListAverage.Value[1] != 0 ? true : false;
            m_RhoCdma2kResultMetricsPolar.FailIndRho.Visible = m_PassFailListAverage.Value[2] != 0 ? true : false;
            // For a base device, peak CDE follows entry 3 whatever the radio config is.
            if (isBaseType)
            {
                //Show for Base and ignore radio config type
                m_RhoCdma2kResultMetricsPolar.FailIndPeakCde.Visible = m_PassFailListAverage.Value[3] != 0 ? true : false;
            }
            else//Mobile
            {
                // For a mobile device, the radio config decides whether peak CDE can be shown at
                // all.
                IEnumParameter rConfig = m_Data.SafeGet<IEnumParameter>("Radio Config");
                //Only show for F-Ch/FCH+SCH not show for R-ch/DCCH+SCH 1x
                if ((RadioConfig)rConfig.Value == RadioConfig.Rev1x)
                {
                    // Rev1x hides the indicator even when it would fail. For example, a mobile
                    // device on Rev1x with entry 3 equal to 1 stays hidden, while any other config
                    // with the same entry shows it.
                    m_RhoCdma2kResultMetricsPolar.FailIndPeakCde.Visible = false;
                }
                else
                {
                    m_RhoCdma2kResultMetricsPolar.FailIndPeakCde.Visible = m_PassFailListAverage.Value[3] != 0 ? true : false;
                }
            }
            // Repaints the control so the new values and indicator states appear.
            Refresh();
        }
        #endregion


        #region event handlers
        /// <summary>
        /// Does not update the graph directly. It queues the change through
        /// ControlsHelper.SafeBeginInvoke onto this control's thread, so it runs asynchronously
        /// after the event returns.
        /// </summary>
        private void TimeOffsetUnit_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
                {
                    // Reads the unit inside the queued action, so the value used is the one
                    // current when the action runs.
                    IEnumParameter enumParm = m_Data.SafeGet<IEnumParameter>("Time Offset Unit");
                    m_RhoCdma2kResultMetricsPolar.IsTimeUnitSecond = enumParm.Value.Equals(TimeOffsetUnit.Seconds) ? true : false;
                });
        }

        #endregion
}
}
