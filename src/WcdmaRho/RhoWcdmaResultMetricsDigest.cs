/*
 * Shows the W-CDMA Rho metrics by hosting one RhoWcdmaResultMetricsPolar child, which fills the
 * control, and feeding it values from the measurement's data dictionary. The constructor builds
 * the child, looks up each result parameter by name and subscribes to changes of the time offset
 * unit and the dirty marker flag. On each results update, every parameter value is read into a
 * ResultMetricsSet snapshot. DoUpdateResults then copies that snapshot onto the child, converts
 * the time offset into the selected unit using the chip rate, and shows fail indicators from the
 * pass/fail list. The unconverted time offset is kept, so a later unit change can redisplay it
 * without new results.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using Agilent.SA.Graph ;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Bus;           
using Agilent.SA.Application.Controls;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.QpskEvm;
using Agilent.SA.GpsaTypes;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using MemoryManager;


namespace Agilent.SA.Measurements.WcdmaRho
{
	/// <summary>
	/// Displays the result metrics of the W-CDMA Rho measurement.
	/// </summary>
	[System.ComponentModel.DesignerCategory("")]
	public class RhoWcdmaResultMetricsDigest: Agilent.SA.Application.Controls.ResultControl
	{	
		/// <summary>
		/// Creates the child and docks it to fill the control, with every value zero until the
		/// first update. The two SetChildIndex calls both target index 0, so the inherited _border,
		/// moved second, ends at index 0 and is drawn in front of the child, which falls to index
		/// 1.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_RhoWcdmaResultMetricsPolar = new RhoWcdmaResultMetricsPolar();
			this.SuspendLayout();
			// 
			// _border
			// 
			_border.Name = "_border";
			_border.Size = new System.Drawing.Size(840, 616);
			// 
			// RhoWcdmaResultMetricsPolar
			// 
			this.m_RhoWcdmaResultMetricsPolar.AnnotationOn = true;
			this.m_RhoWcdmaResultMetricsPolar.BackColor = System.Drawing.Color.Black;
			this.m_RhoWcdmaResultMetricsPolar.CausesValidation = false;
			this.m_RhoWcdmaResultMetricsPolar.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_RhoWcdmaResultMetricsPolar.FreqError = 0;
			this.m_RhoWcdmaResultMetricsPolar.IqOffset = 0;
			this.m_RhoWcdmaResultMetricsPolar.IsTimeUnitSecond = true;
			this.m_RhoWcdmaResultMetricsPolar.Location = new System.Drawing.Point(0, 0);
			this.m_RhoWcdmaResultMetricsPolar.MagError = 0;
			this.m_RhoWcdmaResultMetricsPolar.Name = "m_RhoWcdmaResultMetricsPolar";
			this.m_RhoWcdmaResultMetricsPolar.PeakActiveCdeCodeIndex = 0;
			this.m_RhoWcdmaResultMetricsPolar.PeakActiveCdeCodeLevel = 0;
			this.m_RhoWcdmaResultMetricsPolar.PeakCde = 0;
			this.m_RhoWcdmaResultMetricsPolar.PeakCdeCodeIndex = 0;
			this.m_RhoWcdmaResultMetricsPolar.PeakCdeCodeLevel = 0;
			this.m_RhoWcdmaResultMetricsPolar.PeakEvm = 0;
			this.m_RhoWcdmaResultMetricsPolar.PhaseError = 0;
			this.m_RhoWcdmaResultMetricsPolar.Rho = 0;
			this.m_RhoWcdmaResultMetricsPolar.RmsEvm = 0;
			this.m_RhoWcdmaResultMetricsPolar.Size = new System.Drawing.Size(840, 616);
			this.m_RhoWcdmaResultMetricsPolar.TabIndex = 1;
			this.m_RhoWcdmaResultMetricsPolar.TimeOffset = 0;
			// 
			// RhoWcdmaResultMetricsDigest
			// 
			this.BackColor = System.Drawing.Color.Black;
			this.CausesValidation = false;
			this.Controls.Add(this.m_RhoWcdmaResultMetricsPolar);
			this.Name = "RhoWcdmaResultMetricsDigest";
			this.Size = new System.Drawing.Size(840, 616);
			this.Controls.SetChildIndex(this.m_RhoWcdmaResultMetricsPolar, 0);
			this.Controls.SetChildIndex(this._border, 0);
			this.ResumeLayout(false);

		}
		private IContainer components=null;  //	Designer required Container
            
		/// <summary>
		/// The parent must be non-null, because the constructor reads its DataDictionary straight
		/// away.
		/// </summary>
		private IEvmMeasurement m_ParentMeas;          //	References to parent measur
		private IEvmViewContainer m_ParentDisplay;
	           
		/// <summary>
		/// Every parameter below is fetched from this dictionary by its string name. Each update
		/// also reads "Radio Device", "Time Offset Unit" and "Chip Rate" from it afresh.
		/// </summary>
		private IDataDictionary m_Data;					//	Measurement data dictionary
            
        #region Profile parameters

		/// <summary>
		/// Created in InitializeComponent and then initialized with the same dictionary and
		/// EventConnectionManager in the constructor. It is the only display target of every
		/// update.
		/// </summary>
		private RhoWcdmaResultMetricsPolar m_RhoWcdmaResultMetricsPolar; 
		
		/// <summary>
		/// InitializeDataObjects fills all of these fields. OnResultsUpdated reads .Value from each
		/// of them with no null check, so every lookup must find its parameter or the update
		/// throws.
		/// </summary>
		private IDoubleParameter m_Rho = null;                  //	RHO
		private IDoubleParameter m_RmsEvm = null;	            //	RMS EVM (%)
		private IDoubleParameter m_PeakEvm = null;              //	Peak EVM (%)
		private IDoubleParameter m_PeakCdeValue = null;         //	Peak CDE value
		private IIntParameter    m_PeakCdeCodeLevel = null;     //	Peak CDE code level
		private IIntParameter    m_PeakCdeCodeIndex = null;     //	Peak CDE code index
		private IStringParameter m_PeakCdeCodeIq;               //	Peak CDE code I/Q type
		private IDoubleParameter m_PeakActiveCdeValue = null;   //	PeakActive CDE value
		private IIntParameter    m_PeakActiveCdeCodeLevel = null;   //	PeakActive CDE code level
		private IIntParameter    m_PeakActiveCdeCodeIndex = null;   //	PeakActive CDE code index
		private IStringParameter m_PeakActiveCdeCodeIq = null;      //	PeakActive CDE code I/Q type
		private IDoubleParameter m_MagError = null;             //	Mag Error
		private IDoubleParameter m_PhaseError = null;           //	Phase Error
		private IDoubleParameter m_FreqError = null;            //	Frequency Error
		private IDoubleParameter m_IqOffset = null;             //	I/Q Offset
		private IDoubleParameter m_TimeOffset = null;           //	Time Offset
		private IIntParameter    m_PreambleSignatureResult = null;      //	Preamble Signature

		/// <summary>
		/// Its value sets whether the child's DirtyMarker is visible.
		/// </summary>
		private IBooleanParameter m_dirtyMarkerFlag = null;	    //  mkr update flag
		/// <summary>
		/// Per-limit fail flags, read as doubles where nonzero means failed: index 0 RMS EVM, 1
		/// peak EVM, 2 rho, 3 peak CDE, 4 frequency error, 6 peak active CDE. Index 5 is not read
		/// here.
		/// </summary>
		private IListParameter m_PassFailListMeasOffset = null;    
		 
		/// <summary>
		/// Gives outside code direct access to the child that shows the metrics.
		/// </summary>
		public RhoWcdmaResultMetricsPolar RhoPolarResultMetrics
		{
			get 
			{
				return m_RhoWcdmaResultMetricsPolar;
			}
	
		}
		#endregion

		/// <summary>
		/// Container struct to hold result values
		/// </summary>
		public struct ResultMetricsSet
		{                         
			/// <summary>
			/// The fields are set only by the constructor, except the two I/Q strings, which also
			/// have setters. Because this is a struct, setting one of them on a copy leaves the
			/// original unchanged.
			/// </summary>
			private double m_Rho;                   //	RHO
			private double m_RmsEvm;	            //	RMS EVM (%)												
			private double m_PeakEvm;                //	Peak EVM (%)												
			private double m_PeakCdeValue;       //	Peak CDE value			
			private int    m_PeakCdeCodeLevel;    //	Peak CDE code level										
			private int    m_PeakCdeCodeIndex;    //	Peak CDE code index													
			private string m_PeakCdeCodeIq;        //	Peak CDE code I/Q type								
			private double m_PeakActiveCdeValue; //	PeakActive CDE value			
			private int    m_PeakActiveCdeCodeLevel; //	PeakActive CDE code level									
			private int    m_PeakActiveCdeCodeIndex; //	PeakActive CDE code index													
			private string m_PeakActiveCdeCodeIq;      //	PeakActive CDE code I/Q type								
			private double m_MagError;           //	Mag Error													
			private double m_PhaseError;         //	Phase Error												
			private double m_FreqError;          //	Frequency Error												
			private double m_IqOffset;            //	I/Q Offset													
			private double m_TimeOffset;          //	Time Offset
			private int m_PreambleSignature;			//	Preamble Signature

		
			#region Public Properties
			public double Rho
			{
				get {return m_Rho;}
			}
			public double RmsEvm            
			{
				get {return m_RmsEvm;}
			}
			public double PeakEvm	
			{
				get {return m_PeakEvm;}
			}                        
			public double PeakCdeValue   
			{
				get {return m_PeakCdeValue;}
			}
			public int PeakCdeCodeLevel    
			{
				get {return m_PeakCdeCodeLevel;}
			}
			public int PeakCdeCodeIndex    
			{
				get {return m_PeakCdeCodeIndex;}
			}
			public string PeakCdeCodeIq  
			{
				get {return m_PeakCdeCodeIq;}
				set {m_PeakCdeCodeIq = value;}
			}
			public double PeakActiveCdeValue   
			{
				get {return m_PeakActiveCdeValue;}
			}
			public int PeakActiveCdeCodeLevel    
			{
				get {return m_PeakActiveCdeCodeLevel;}
			}
			public int PeakActiveCdeCodeIndex    
			{
				get {return m_PeakActiveCdeCodeIndex;}
			}
			public string PeakActiveCdeCodeIq   
			{
				get {return m_PeakActiveCdeCodeIq;}
				set {m_PeakActiveCdeCodeIq = value;}
			}
			public double MagError	 
			{
				get {return m_MagError;}
			}
			public double PhaseError   
			{
				get {return m_PhaseError;}
			}
			public double FreqError        
			{
				get {return m_FreqError;}
			}
			public double IqOffset           
			{
				get {return m_IqOffset;}
			}
			public double TimeOffset          
			{
				get {return m_TimeOffset;}
			}
			public int PreambleSignature
			{
				get {return m_PreambleSignature;}
			}
		  
			#endregion
			/// <summary>
			/// All arguments are positional and many share a type. Swapping two doubles, for
			/// example rmsEvm and peakEvm, still compiles and silently shows each value in the
			/// other's place.
			/// </summary>
			public ResultMetricsSet(double rho, double rmsEvm, double peakEvm, double peakCdeValue,
				int peakCdeCodeLevel, int peakCdeCodeIndex, string peakCdeCodeIq, 
				double peakActiveCdeValue, int peakActiveCdeCodeLevel, int peakActiveCdeCodeIndex, 
				string peakActiveCdeCodeIq, 
				double magError, double phaseError, double freqError, 
				double iqOffset, double timeOffset, int preambleSignature)
			{
				m_Rho = rho;
				m_RmsEvm = rmsEvm;
				m_PeakEvm = peakEvm;
				m_PeakCdeValue = peakCdeValue;
				m_PeakCdeCodeLevel = peakCdeCodeLevel;
				m_PeakCdeCodeIndex = peakCdeCodeIndex;
				m_PeakCdeCodeIq = peakCdeCodeIq;
				m_PeakActiveCdeValue = peakActiveCdeValue;
				m_PeakActiveCdeCodeLevel = peakActiveCdeCodeLevel;
				m_PeakActiveCdeCodeIndex = peakActiveCdeCodeIndex;
				m_PeakActiveCdeCodeIq = peakActiveCdeCodeIq;
				m_MagError = magError;
				m_PhaseError = phaseError;
				m_FreqError = freqError;
				m_IqOffset = iqOffset;
				m_TimeOffset = timeOffset;
				m_PreambleSignature = preambleSignature;
			}			
		}
		/// <summary>
		/// C'tor
		/// </summary>
		/// <param name="parent"></param>
		/// <param name="display"></param>
		public RhoWcdmaResultMetricsDigest(IEvmMeasurement parent, IEvmViewContainer display):base()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// InitializeComponent has already run at this point, so the child exists when
			// InitializeDataObjects writes IsTimeUnitSecond to it.
			m_ParentMeas = parent;
			m_ParentDisplay = display;
			m_Data = m_ParentMeas.DataDictionary;
								
			// connect to required dataobjects
			InitializeDataObjects(); 

			// The child is given the same dictionary and event manager, so its subscriptions are
			// managed together with this control's.
			m_RhoWcdmaResultMetricsPolar.Initialize(m_Data, EventConnectionManager);
			
			DefaultMetrics = m_RhoWcdmaResultMetricsPolar;
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		
		/// <summary>
		/// connect to required dataobjects
		/// </summary>
		private void InitializeDataObjects()
		{		
			// connect to required parameters
			//Profile parameters
			IEnumParameter timeOffsetUnitParam = m_Data.SafeGet<IEnumParameter>("Time Offset Unit");
            // The unit is also read once immediately below. Without that read, the seconds flag
            // would be wrong until the first unit change or the first results update.
            EventConnectionManager.Add( timeOffsetUnitParam, TimeOffsetUnit_ValueChanged );
			// True only for TimeOffsetUnit.sec; any other unit leaves the flag false.
			m_RhoWcdmaResultMetricsPolar.IsTimeUnitSecond = ((TimeOffsetUnit)timeOffsetUnitParam.Value == TimeOffsetUnit.sec);

			m_Rho = m_Data.SafeGet<IDoubleParameter>("RHO Meas Offset");
			m_RmsEvm = m_Data.SafeGet<IDoubleParameter>("RMS EVM Meas Offset");    
			m_PeakEvm = m_Data.SafeGet<IDoubleParameter>("Peak EVM Meas Offset");
			m_PeakCdeValue   = m_Data.SafeGet<IDoubleParameter>("Peak CDE Meas Offset");
			m_PeakCdeCodeLevel = m_Data.SafeGet<IIntParameter>("Peak CDE Code Level Meas Offset");
			m_PeakCdeCodeIndex = m_Data.SafeGet<IIntParameter>("Peak CDE Code Index Meas Offset");
			m_PeakCdeCodeIq   = m_Data.SafeGet<IStringParameter>("Peak CDE I/Q Part Meas Offset");
			m_PeakActiveCdeValue = m_Data.SafeGet<IDoubleParameter>("PeakActive CDE Meas Offset");
			m_PeakActiveCdeCodeLevel = m_Data.SafeGet<IIntParameter>("PeakActive CDE Code Level Meas Offset");
			m_PeakActiveCdeCodeIndex = m_Data.SafeGet<IIntParameter>("PeakActive CDE Code Index Meas Offset");
			m_PeakActiveCdeCodeIq   = m_Data.SafeGet<IStringParameter>("Peak Active CDE I/Q Type");
			m_MagError = m_Data.SafeGet<IDoubleParameter>("Mag Error Meas Offset");
			m_PhaseError = m_Data.SafeGet<IDoubleParameter>("Phase Error Meas Offset");
			m_FreqError = m_Data.SafeGet<IDoubleParameter>("Frequency Error Meas Offset");
			m_IqOffset = m_Data.SafeGet<IDoubleParameter>("I/Q Offset Meas Offset");
			m_TimeOffset = m_Data.SafeGet<IDoubleParameter>("Time Offset Meas Offset");
			m_PreambleSignatureResult = m_Data.SafeGet<IIntParameter>("Wcdma Preamble Signature Result");
			// DoUpdateResults does nothing until this list has at least 6 entries.
			m_PassFailListMeasOffset = m_Data.SafeGet<IListParameter>("Pass/Fail List MeasOffset");
			m_dirtyMarkerFlag = m_Data.SafeGet<IBooleanParameter>("DirtyMarker");

			// The flag is not read here, so DirtyMarker keeps the child's initial visibility until
			// the flag first changes.
			EventConnectionManager.Add( m_dirtyMarkerFlag, OnDirtyMarkerFlag_ValueChanged );
			
		}
		#region CCL Event Handling
		/// <summary>
		/// The work goes through ControlsHelper.SafeBeginInvoke rather than running inline, so the
		/// child is changed on the control's own thread.
		/// </summary>
		private void OnDirtyMarkerFlag_ValueChanged( object sender, EventArgs e)	
		{
			ControlsHelper.SafeBeginInvoke(this, delegate
			{
				// show or hide the old cursor image as necessary
				m_RhoWcdmaResultMetricsPolar.DirtyMarker.Visible = m_dirtyMarkerFlag.Value;
				// Passing false repaints the child itself without invalidating its own child
				// controls.
				m_RhoWcdmaResultMetricsPolar.Invalidate( false );
			});
		}

		#endregion // CCL Event Handling

		#region CCL Measurement Events Handling

		/// <summary>
		/// Handles the MEASUREMENT_RESULTS_UPDATED event
		/// </summary>
		/// <param name="sender">The object that sent the event; should be the measurement</param>
		/// <param name="e">The event arguments (typically empty for this eent)</param>
		public void OnResultsUpdated( object sender, EventArgs e )
		{
			OnResultsUpdated();
		}

		/// <summary>
		/// Reads every value into one snapshot before any of them reaches the display. A parameter
		/// missing from the dictionary makes this throw a NullReferenceException.
		/// </summary>
		public void OnResultsUpdated()
		{
			// Gather the results for the display
			ResultMetricsSet resultSet = 
				new ResultMetricsSet(m_Rho.Value, m_RmsEvm.Value, m_PeakEvm.Value, 
									m_PeakCdeValue.Value, m_PeakCdeCodeLevel.Value,
									m_PeakCdeCodeIndex.Value, m_PeakCdeCodeIq.Value,
									m_PeakActiveCdeValue.Value, m_PeakActiveCdeCodeLevel.Value,
									m_PeakActiveCdeCodeIndex.Value, m_PeakActiveCdeCodeIq.Value,
									m_MagError.Value, m_PhaseError.Value, m_FreqError.Value,
									m_IqOffset.Value, m_TimeOffset.Value, m_PreambleSignatureResult.Value);

			DoUpdateResults(resultSet);
		}

		/// <summary> 
		/// Delegate for updating the result display.
		/// </summary>
		/// <param name = "results">The set of results to display</param>
		public delegate void UpdateResultsDel( ResultMetricsSet results);
		private static object m_lock = new object();
		/// <summary>
		/// The time offset in the units the parameter delivers, before any conversion for display.
		/// It stays 0 until the first update that passes the pass/fail guard.
		/// </summary>
		private double m_RawTimeOffset = 0;		//	Raw time offset last shown
       
        /// <summary>
        /// If the pass/fail list is null or has fewer than 6 entries, the method returns before
        /// touching the display, so all values keep their previous state. For example, a list of
        /// length 6 updates everything and hides the peak active CDE indicator, while a list of
        /// length 7 also checks index 6.
        /// </summary>
        private void DoUpdateResults(ResultMetricsSet results)
        {
			// Get pass/fail states
			if (m_PassFailListMeasOffset.Value == null || m_PassFailListMeasOffset.Value.Length < 6)
				return;
			// This is a direct indexer and cast, not SafeGet. Base station mode is chosen only
			// when the radio device is WCdmaBS.
			IEnumParameter<RadioDevice> radioDevice = ((IEnumParameter<RadioDevice>)m_Data["Radio Device"]);
			bool basestationAnalyzerMode = radioDevice.Value == RadioDevice.WCdmaBS;
			// The unit and chip rate are read again on every update rather than cached, so a
			// change in either takes effect on the next result.
			IEnumParameter timeOffsetUnitParam = m_Data.SafeGet<IEnumParameter>("Time Offset Unit");
			IFrequencyParameter chipRateRho = m_Data.SafeGet<IFrequencyParameter>("Chip Rate");
			

			m_RhoWcdmaResultMetricsPolar.IsBase = basestationAnalyzerMode;
			m_RhoWcdmaResultMetricsPolar.Rho = results.Rho;
			m_RhoWcdmaResultMetricsPolar.RmsEvm = results.RmsEvm;
			m_RhoWcdmaResultMetricsPolar.PeakEvm = results.PeakEvm;
		
			m_RhoWcdmaResultMetricsPolar.PeakCde = results.PeakCdeValue;
			m_RhoWcdmaResultMetricsPolar.PeakCdeCodeLevel = results.PeakCdeCodeLevel;
			m_RhoWcdmaResultMetricsPolar.PeakCdeCodeIndex = results.PeakCdeCodeIndex;
			m_RhoWcdmaResultMetricsPolar.PeakCdeCodeIq = results.PeakCdeCodeIq;
		
			m_RhoWcdmaResultMetricsPolar.PeakActiveCde = results.PeakActiveCdeValue;
			m_RhoWcdmaResultMetricsPolar.PeakActiveCdeCodeLevel = results.PeakActiveCdeCodeLevel;
			m_RhoWcdmaResultMetricsPolar.PeakActiveCdeCodeIndex = results.PeakActiveCdeCodeIndex;
			m_RhoWcdmaResultMetricsPolar.PeakActiveCdeCodeIq = results.PeakActiveCdeCodeIq;
		
			m_RhoWcdmaResultMetricsPolar.MagError = results.MagError;
			m_RhoWcdmaResultMetricsPolar.PhaseError = results.PhaseError;
			m_RhoWcdmaResultMetricsPolar.FreqError = results.FreqError;

			m_RhoWcdmaResultMetricsPolar.IqOffset = results.IqOffset;
			m_RhoWcdmaResultMetricsPolar.IsTimeUnitSecond = ((TimeOffsetUnit)timeOffsetUnitParam.Value == TimeOffsetUnit.sec);
			// The raw offset is converted with the current chip rate and unit. The flag set just
			// above tells the child whether the number it shows is in seconds.
			m_RhoWcdmaResultMetricsPolar.TimeOffset = DisplayUtilities.UnitControlTimeOffset(results.TimeOffset, chipRateRho.Value, (TimeOffsetUnit)timeOffsetUnitParam.Value, true);
			// Kept so that TimeOffsetUnit_ValueChanged can redo this conversion for a new unit.
			m_RawTimeOffset = results.TimeOffset;
			m_RhoWcdmaResultMetricsPolar.PreambleSignature = results.PreambleSignature;
			// Annotation displayed if Annotation IsEnabled and 
			// at least 1 limit exceeded.
			m_RhoWcdmaResultMetricsPolar.FailIndEvmRms.Visible = ((double)m_PassFailListMeasOffset.Value[0] != 0);
			m_RhoWcdmaResultMetricsPolar.FailIndEvmPeak.Visible = ((double)m_PassFailListMeasOffset.Value[1] != 0);
			m_RhoWcdmaResultMetricsPolar.FailIndRho.Visible = ((double)m_PassFailListMeasOffset.Value[2] != 0);
			m_RhoWcdmaResultMetricsPolar.FailIndPeakCde.Visible = ((double)m_PassFailListMeasOffset.Value[3] != 0);
			m_RhoWcdmaResultMetricsPolar.FailIndFreqError.Visible = ((double)m_PassFailListMeasOffset.Value[4] != 0);
			// The length test comes first and short-circuits, so a 6-entry list hides this
			// indicator instead of reading past the end of the list.
			m_RhoWcdmaResultMetricsPolar.FailIndPeakActiveCde.Visible = m_PassFailListMeasOffset.Value.Length > 6 && ((double)m_PassFailListMeasOffset.Value[6] != 0);

			// Repaints this control and its children so all new values appear together.
			Refresh( );
		}
		#endregion //CCL Measurement Events Handling
		#region CCL Data Object Events Handling
		/// <summary>
		/// Reconverts the raw time offset kept from the last displayed update into the newly
		/// selected unit.
		/// </summary>
		private void TimeOffsetUnit_ValueChanged(object sender, EventArgs e)
		{
			// Uses the same conversion as DoUpdateResults, but applies it to the stored raw
			// offset. Before any update that raw offset is 0, so the display shows zero in the new
			// unit.
			ControlsHelper.SafeBeginInvoke( this, ()=>
			{
				IEnumParameter timeOffsetUnitParam = m_Data.SafeGet<IEnumParameter>("Time Offset Unit");
				IFrequencyParameter chipRateRho = m_Data.SafeGet<IFrequencyParameter>("Chip Rate");

				m_RhoWcdmaResultMetricsPolar.IsTimeUnitSecond = ((TimeOffsetUnit)timeOffsetUnitParam.Value == TimeOffsetUnit.sec);
				m_RhoWcdmaResultMetricsPolar.TimeOffset = DisplayUtilities.UnitControlTimeOffset(m_RawTimeOffset, chipRateRho.Value, (TimeOffsetUnit)timeOffsetUnitParam.Value, true);
			});
		}

		#endregion  // CCL Data Object Events Handling

	}
}
