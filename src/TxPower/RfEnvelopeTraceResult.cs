/*
 * Shows the transmit power measurement's RF envelope as a time-domain graph, with optional
 * max-hold and min-hold traces, a threshold line and a burst bar. After construction, Initialize
 * must be called with the owning measurement. It looks up the needed parameters in that
 * measurement's data dictionary and then hooks change handlers to them. The handlers run their
 * work through SafeBeginInvoke and either update a graph label or trace, or cache a value such as
 * sweep time or burst start and stop in a field. UpdateResults later reads those cached fields to
 * place the burst bar, and Activate replays the handlers so the graph matches current settings.
 */
using Agilent.SA.Graph;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.TxPower
{
	using InstInterfaces;
	using System;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Drawing;
	using System.Windows.Forms;
	using Agilent.SA.Graph.DrawEngine;
	using Agilent.SA.Application;
	using Agilent.SA.Utils;
	using Agilent.SA.BaseControls;
	using Agilent.SA.Serialize;
	using Agilent.SA.Types;
	using DrawEngineBase;
	using Agilent.SA.Application.Controls;

    /// <summary>
    /// Result control showing the RF envelope trace of the transmit power measurement.
    /// </summary>
    [DesignerCategory("")]
    public class RfEnvelopeTraceResult : ResultControl
	{

		#region Private Member Variables

		private System.ComponentModel.Container components;

		/// <summary>
		/// Set only by Initialize and null before it; Dispose uses it to detach the preset handler.
		/// </summary>
		Measurements.TxPower.TxPowerMeas m_parentMeas;

		//=======================================
		// Graph Control Members
		//=======================================
		public TxPowerGraph m_RfEnvelopeTraceGraph;

		//=======================================
		// Data Object Members
		//=======================================
		private IDataDictionary m_data;

		// RF Envelope Trace relates
		private SAListParameter<float> m_RfEnvelopeTrace;
		/// <summary>
		/// Drawn into graph trace 1, but only while m_MaxHoldState is true; the min-hold list below
		/// goes to trace 2 the same way.
		/// </summary>
		private SAListParameter<float> m_MaxHoldTrace;
		private SAListParameter<float> m_MinHoldTrace;
		private HorizDisplayLine m_ThresholdLvlLine;

		private IFrequencyParameter m_IFBw;
		private IEnumParameter m_IFFilterType;
		private IIntParameter m_NumOfSamples;
		private ITimeParameter m_SweepTime;
		private ITimeParameter m_StartTime; 
		private ITimeParameter m_StopTime;
		private ITimeParameter m_SampleInterval;
		/// <summary>
		/// Its value is copied into m_measuredBurstWidthTime by BurstWidth_ValueChanged.
		/// </summary>
		private ITimeParameter m_BurstWidthUI;
		private ITimeParameter m_MeasuredBurstStartTime;
		private ITimeParameter m_MeasuredBurstStopTime;
		private IAmplitudeParameter m_BurstPwr;
		private IBooleanParameter m_MaxHoldState;
		private IBooleanParameter m_MinHoldState;
		private IBooleanParameter m_BarGraphState;

		// Dirty boolean
		private IBooleanParameter m_IsDirty;

		//Measurement Method
		private IEnumParameter m_MeasMethod;

		//Absolute Amplitude Threshold
		private IAmplitudeParameter m_AbsAmpThreshold;

		// Y Axis Unit
		private IAmplitudeUnitParameter m_YAxisUnit;
		private IImpedanceParameter m_Impedance;
		/// <summary>
		/// True when the measurement method is AbsolutePowerThreshold. It starts true, so until the
		/// method changes, the bar in non-Abs modes spans the whole sweep.
		/// </summary>
		private bool m_IsAbvThshldLvl = true;
		/// <summary>
		/// Sweep time cached by SweepTime_ValueChanged; UpdateResults uses it as bar width and
		/// doubles it as the bar centre reference.
		/// </summary>
		private double m_sweepTime;

		/// <summary>
		/// Burst start and stop cached by their change handlers; UpdateResults centres the bar
		/// between them.
		/// </summary>
		private double m_measuredBurstStartTime;
		private double m_measuredBurstStopTime;
		private double m_measuredBurstWidthTime;

		/// <summary>
		/// Last X range from CalculateXRange.
		/// </summary>
		private double m_xMin;
		private double m_xMax; 

		// Range
		private ITimeParameter m_XRefLevelRfEnv;
		private ITimeParameter m_XScalePerDivRfEnv;
		private IEnumParameter m_XRefPositionRfEnv;
		private IAmplitudeParameter m_YRefLevelRfEnv;
		private IRelativeAmplitudeParameter m_YScalePerDivRfEnv;
		private IEnumParameter m_YRefPositionRfEnv;
	    /// <summary>
	    /// Looked up only in Normal mode and only if the key exists, so it can stay null; its
	    /// handler is registered only when it is set.
	    /// </summary>
	    private IRelativeAmplitudeParameter m_refLevelOffset;
		//=======================================
		// Other
		//=======================================
		private MeasMode m_measMode;

		#endregion

		/// <summary>
		/// Builds the graph and makes it the default display, but reads no data; Initialize must
		/// run before Activate or UpdateResults.
		/// </summary>
		public RfEnvelopeTraceResult(MeasMode measMode)
		{
            m_measMode = measMode;

            // Required for Win Form Designer support
            InitializeComponent();

            // Remove annotation from graph
			m_RfEnvelopeTraceGraph.Text = "";

			// Enable Y axis for relative measurement
			m_RfEnvelopeTraceGraph.YRef.UseExternalFormat = true;

			// Pairs with YUnitConversion.CurrentUnit, which InitializeEventConnectionMgr and
			// OnYAxisUnitChanged set from the Y axis unit parameter.
			m_RfEnvelopeTraceGraph.Graticule.AutoYAxisUnitConversion = true;
			// By default, show this graph in the result display
			DefaultGraph = m_RfEnvelopeTraceGraph as Agilent.SA.Graph.DisplayBase;
            
		}

		/// <summary>
		/// Defaults to Normal mode, which also fetches the Y axis unit and reference level offset.
		/// </summary>
		public RfEnvelopeTraceResult()
			: this(MeasMode.Normal)
		{
		}


		/// <summary>
		/// Parameters must be fetched before handlers are registered, because registration passes
		/// those parameter objects; a measurement that is not a TxPowerMeas fails at the cast.
		/// </summary>
		public void Initialize(IMeasurement theMeas)
		{
			m_parentMeas = (Measurements.TxPower.TxPowerMeas)theMeas;

			InitializeDataObject();

			InitializeEventConnectionMgr();
		}

		#region Deconstructor
		/// <summary>
		/// The Presetted handler is attached directly rather than through EventConnectionManager,
		/// so it is detached here by hand; the null check covers a control that was never
		/// initialized.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
			    if (m_parentMeas != null)
			    {
			        m_parentMeas.DataDictionary.Presetted -= OnParentMeas_MeasPresetted;
			    }
			    if (components != null)
			    {
			        components.Dispose();
			    }  
			}
			base.Dispose( disposing );
		}
		#endregion

		#region InitializeComponent()

		/// <summary>
		/// Keep NumHDisplayLines at 2 or more, because InitializeDataObject casts HDisplayLines[1]
		/// into the threshold line.
		/// </summary>
		private void InitializeComponent()
		{
            this.m_RfEnvelopeTraceGraph = new Agilent.SA.Graph.TxPowerGraph();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(528, 300);
            // 
            // m_RfEnvelopeTraceGraph
            // 
            this.m_RfEnvelopeTraceGraph.AllowDrop = true;
            this.m_RfEnvelopeTraceGraph.AnnIsLinesTopAuto = true;
            this.m_RfEnvelopeTraceGraph.AnnotationOn = true;
            this.m_RfEnvelopeTraceGraph.AnnXColor = System.Drawing.Color.White;
            this.m_RfEnvelopeTraceGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Factor;
            this.m_RfEnvelopeTraceGraph.AnnXTitle = "";
            this.m_RfEnvelopeTraceGraph.AnnXVisible = false;
            this.m_RfEnvelopeTraceGraph.AnnXYIsForeColor = true;
            this.m_RfEnvelopeTraceGraph.AnnYColor = System.Drawing.Color.White;
            this.m_RfEnvelopeTraceGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Factor;
            this.m_RfEnvelopeTraceGraph.AnnYTitle = "";
            this.m_RfEnvelopeTraceGraph.AnnYVisible = false;
            this.m_RfEnvelopeTraceGraph.BackColor = System.Drawing.Color.Black;
            this.m_RfEnvelopeTraceGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.None;
            this.m_RfEnvelopeTraceGraph.BurstMiddleX = 0D;
            this.m_RfEnvelopeTraceGraph.BurstPower = 0D;
            this.m_RfEnvelopeTraceGraph.BurstWidth = 0D;
            this.m_RfEnvelopeTraceGraph.DataAsStrings = new string[] {
        ""};
            this.m_RfEnvelopeTraceGraph.DataCount = 6;
            this.m_RfEnvelopeTraceGraph.DataXUnit = "";
            this.m_RfEnvelopeTraceGraph.DataYUnit = "";
            this.m_RfEnvelopeTraceGraph.DebugMask = 0;
            this.m_RfEnvelopeTraceGraph.DebugName = "";
            this.m_RfEnvelopeTraceGraph.DirtyFlag = true;
            this.m_RfEnvelopeTraceGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_RfEnvelopeTraceGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_RfEnvelopeTraceGraph.DrawAltColor = System.Drawing.Color.Red;
            this.m_RfEnvelopeTraceGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.None;
            this.m_RfEnvelopeTraceGraph.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_RfEnvelopeTraceGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.DrawLine;
            this.m_RfEnvelopeTraceGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.None;
            this.m_RfEnvelopeTraceGraph.DrawLineWidth = 0F;
            this.m_RfEnvelopeTraceGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.None;
            this.m_RfEnvelopeTraceGraph.DrawShapeSize = 180;
            this.m_RfEnvelopeTraceGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.Triangle;
            this.m_RfEnvelopeTraceGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_RfEnvelopeTraceGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.Circle;
            this.m_RfEnvelopeTraceGraph.DrawSymPilotSize = 15F;
            this.m_RfEnvelopeTraceGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.Circle;
            this.m_RfEnvelopeTraceGraph.DrawSymStateSize = 15F;
            this.m_RfEnvelopeTraceGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.All;
            this.m_RfEnvelopeTraceGraph.GraticuleOn = true;
            this.m_RfEnvelopeTraceGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_RfEnvelopeTraceGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_RfEnvelopeTraceGraph.GridBorderLineWidth = 2F;
            this.m_RfEnvelopeTraceGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.None;
            this.m_RfEnvelopeTraceGraph.GridColor = System.Drawing.Color.Gray;
            this.m_RfEnvelopeTraceGraph.GridLineWidth = 1F;
            this.m_RfEnvelopeTraceGraph.GridText = new string[] {
        ""};
            this.m_RfEnvelopeTraceGraph.GridVisible = true;
            this.m_RfEnvelopeTraceGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Solid;
            this.m_RfEnvelopeTraceGraph.GridXMaxDecades = 10D;
            this.m_RfEnvelopeTraceGraph.GridXTicks = ((short)(10));
            this.m_RfEnvelopeTraceGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Solid;
            this.m_RfEnvelopeTraceGraph.GridYTicks = ((short)(10));
            this.m_RfEnvelopeTraceGraph.IFBWText = 0D;
            this.m_RfEnvelopeTraceGraph.IsChanged = true;
            this.m_RfEnvelopeTraceGraph.IsCustomerMarker = false;
            this.m_RfEnvelopeTraceGraph.IsKeyTranslateEnable = false;
            this.m_RfEnvelopeTraceGraph.IsRefreshOnChanged = true;
            this.m_RfEnvelopeTraceGraph.Location = new System.Drawing.Point(0, 0);
            this.m_RfEnvelopeTraceGraph.MkrColor = System.Drawing.Color.Red;
            this.m_RfEnvelopeTraceGraph.MkrIsOnDataPoint = true;
            this.m_RfEnvelopeTraceGraph.MkrsCount = 0;
            this.m_RfEnvelopeTraceGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.Triangle;
            this.m_RfEnvelopeTraceGraph.MkrsIsAnnotVisible = true;
            this.m_RfEnvelopeTraceGraph.MkrsIsCustom = true;
            this.m_RfEnvelopeTraceGraph.MkrsIsKeyEnable = true;
            this.m_RfEnvelopeTraceGraph.MkrsIsMouseEnable = true;
            this.m_RfEnvelopeTraceGraph.MkrsLineWidth = 0F;
            this.m_RfEnvelopeTraceGraph.MkrVisible = false;
            this.m_RfEnvelopeTraceGraph.Name = "m_RfEnvelopeTraceGraph";
            this.m_RfEnvelopeTraceGraph.NumHDisplayLines = 2;
            this.m_RfEnvelopeTraceGraph.NumOfSampleText = 0D;
            this.m_RfEnvelopeTraceGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.Linear;
            this.m_RfEnvelopeTraceGraph.SclXDataMax = 0D;
            this.m_RfEnvelopeTraceGraph.SclXDataMin = 0D;
            this.m_RfEnvelopeTraceGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.CenterReference;
            this.m_RfEnvelopeTraceGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Linear;
            this.m_RfEnvelopeTraceGraph.SclYMax = 0D;
            this.m_RfEnvelopeTraceGraph.SclYMin = -120D;
            this.m_RfEnvelopeTraceGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.CenterReference;
            this.m_RfEnvelopeTraceGraph.SelectedMarker = 1;
            this.m_RfEnvelopeTraceGraph.SelectedTrace = 1;
            this.m_RfEnvelopeTraceGraph.Size = new System.Drawing.Size(832, 440);
            this.m_RfEnvelopeTraceGraph.StartTime = 0D;
            this.m_RfEnvelopeTraceGraph.StopTime = 0D;
            this.m_RfEnvelopeTraceGraph.SweepTimeText = 0D;
            this.m_RfEnvelopeTraceGraph.TabIndex = 0;
            this.m_RfEnvelopeTraceGraph.Text = "iqTxPowerGraph1";
            this.m_RfEnvelopeTraceGraph.Title = "";
            this.m_RfEnvelopeTraceGraph.TitleFont = new System.Drawing.Font("Arial", 14F);
            this.m_RfEnvelopeTraceGraph.ValueFont = new System.Drawing.Font("Arial", 14F);
            this.m_RfEnvelopeTraceGraph.YRefLevelBottom = 0D;
            this.m_RfEnvelopeTraceGraph.YRefLevelTop = 0D;
            // 
            // RfEnvelopeTraceResult
            // 
            this.Controls.Add(this.m_RfEnvelopeTraceGraph);
            this.Name = "RfEnvelopeTraceResult";
            this.Size = new System.Drawing.Size(832, 440);
            this.Controls.SetChildIndex(this.m_RfEnvelopeTraceGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

		}

		#endregion

		#region Initializations

		/// <summary>
		/// Resolves each parameter from the parent's data dictionary by key; the reference level
		/// offset and Y axis unit are fetched only in Normal mode.
		/// </summary>
		private void InitializeDataObject()
		{
			m_data = ((IDataContainer)m_parentMeas).DataDictionary;

			m_RfEnvelopeTrace = m_data.SafeGet<SAListParameter<float>>(TxPowerMsmtController.c_RfEnvelopeTrace);
			m_MaxHoldTrace = m_data.SafeGet<SAListParameter<float>>(TxPowerMsmtController.c_MaxHoldTrace);
			m_MinHoldTrace = m_data.SafeGet<SAListParameter<float>>(TxPowerMsmtController.c_MinHoldTrace);

			// The cast assumes index 1 holds a HorizDisplayLine.
			m_ThresholdLvlLine = (HorizDisplayLine)m_RfEnvelopeTraceGraph.HDisplayLines[1];
            // Initializes the absolute threshold to display initially on the graph to the preset -30dBm, otherwise a default of 0dBm is initally displayed on graph
            m_ThresholdLvlLine.Visible = true;
		    m_ThresholdLvlLine.Value = -30;

			// Range
			m_XRefLevelRfEnv = m_data.SafeGet<ITimeParameter>(TxPowerMsmtController.c_XRefLevelRfEnv);
			m_XScalePerDivRfEnv = m_data.SafeGet<ITimeParameter>(TxPowerMsmtController.c_XScalePerDivRfEnv);
			m_XRefPositionRfEnv = m_data.SafeGet<IEnumParameter>(TxPowerMsmtController.c_XRefPositionRfEnv);
            
            
			// The Y range uses the shared dictionary keys rather than the TxPower-specific ones
			// used for the X range.
			m_YRefLevelRfEnv = m_data.SafeGet<IAmplitudeParameter>(DataDictionaryKeys.c_YRefValue);
			m_YScalePerDivRfEnv = m_data.SafeGet<IRelativeAmplitudeParameter>(DataDictionaryKeys.c_YScalePerDiv);
			m_YRefPositionRfEnv = m_data.SafeGet<IEnumParameter>(DataDictionaryKeys.c_YRefPosition);

		    // In Abs mode this field stays null, so no offset handler is registered.
		    if(m_measMode == MeasMode.Normal)
		    {
                //relative graph offset
                m_refLevelOffset = m_data.SafeGetIfExists<IRelativeAmplitudeParameter>(DataDictionaryKeys.c_RefLevelOffset);
            }
			m_IFBw = m_data.SafeGet<IFrequencyParameter>(TxPowerMsmtController.c_InfoBw);
			m_IFFilterType = m_data.SafeGet<IEnumParameter>(TxPowerMsmtController.c_IFFilterType);
			m_NumOfSamples = m_data.SafeGet<IIntParameter>(TxPowerMsmtController.c_ActualAcqPoints);
			m_SweepTime = m_data.SafeGet<ITimeParameter>(TxPowerMsmtController.c_SweepTime);
			// These feed the graph's StartTime and StopTime in InitializeGraph, and
			// CalculateXRange later overwrites those graph values.
			m_StartTime = m_data.SafeGet<ITimeParameter>(MsmtContext.c_StartFreq);
            m_StopTime = m_data.SafeGet<ITimeParameter>(MsmtContext.c_StopFreq);
			m_SampleInterval = m_data.SafeGet<ITimeParameter>(TxPowerMsmtController.c_SampleInterval);	

			m_BurstWidthUI = m_data.SafeGet<ITimeParameter>(TxPowerMsmtController.c_BurstWidth);
			m_MeasuredBurstStartTime = m_data.SafeGet<ITimeParameter>(TxPowerMsmtController.c_BurstStartTime);
			m_MeasuredBurstStopTime = m_data.SafeGet<ITimeParameter>(TxPowerMsmtController.c_BurstStopTime);
			m_BurstPwr = m_data.SafeGet<IAmplitudeParameter>(TxPowerMsmtController.c_OutputPwr);

			m_MaxHoldState = m_data.SafeGet<IBooleanParameter>(TxPowerMsmtController.c_MaxHoldState);
			m_MinHoldState = m_data.SafeGet<IBooleanParameter>(TxPowerMsmtController.c_MinHoldState);
			m_BarGraphState = m_data.SafeGet<IBooleanParameter>(TxPowerMsmtController.c_BarGraphState);

			m_IsDirty = m_data.SafeGet<IBooleanParameter>(DataDictionaryKeys.c_DirtyMarker);

			m_MeasMethod = m_data.SafeGet<IEnumParameter>(TxPowerMsmtController.c_MeasMethod);
			m_AbsAmpThreshold = m_data.SafeGet<IAmplitudeParameter>(TxPowerMsmtController.c_AbsAmpThreshold);

			// Left null in Abs mode, which also skips the unit handlers in
			// InitializeEventConnectionMgr.
			if(m_measMode == MeasMode.Normal)
			{
				m_YAxisUnit = m_data.SafeGet<IAmplitudeUnitParameter>(DataDictionaryKeys.c_YAxisUnit);
			}

			m_Impedance = m_data.SafeGet<IImpedanceParameter>(PrefKeys.c_Impedance);
 		}


		/// <summary>
		/// Attaches the preset handler and registers one handler per parameter, so each later value
		/// change updates the graph.
		/// </summary>
		private void InitializeEventConnectionMgr()
		{
		    m_parentMeas.DataDictionary.Presetted += OnParentMeas_MeasPresetted;
            
            EventConnectionManager.Add(m_IFBw, OnIFBwValueChanged);
			EventConnectionManager.Add(m_NumOfSamples, OnNumOfSamples_ValueChanged);
			EventConnectionManager.Add(m_SweepTime, SweepTime_ValueChanged);
			EventConnectionManager.Add(m_BurstWidthUI, BurstWidth_ValueChanged);
			EventConnectionManager.Add(m_MeasuredBurstStartTime, BurstStartTime_ValueChanged);
			EventConnectionManager.Add(m_MeasuredBurstStopTime, BurstStopTime_ValueChanged);
			EventConnectionManager.Add(m_BarGraphState, BarGraphState_ValueChanged);
			EventConnectionManager.Add(m_MeasMethod, MeasMethod_ValueChanged);
			EventConnectionManager.Add(m_IsDirty, DirtyMarker_ValueChanged);
			EventConnectionManager.Add(m_MaxHoldState, MaxHoldState_ValueChanged);
			EventConnectionManager.Add(m_MinHoldState, MinHoldState_ValueChanged);

			// All three X parameters share one handler because the range is derived from all three
			// together.
			EventConnectionManager.Add(m_XRefLevelRfEnv, OnXRefLevelValueChanged);
			EventConnectionManager.Add(m_XScalePerDivRfEnv, OnXRefLevelValueChanged);
			EventConnectionManager.Add(m_XRefPositionRfEnv, OnXRefLevelValueChanged);

			EventConnectionManager.Add(m_YRefLevelRfEnv, OnYScaleValueChanged);
			EventConnectionManager.Add(m_YScalePerDivRfEnv, OnYScaleValueChanged);
			EventConnectionManager.Add(m_YRefPositionRfEnv, OnYScaleValueChanged);

            if (m_refLevelOffset != null)
                EventConnectionManager.Add(m_refLevelOffset, OnYRefOffsetChanged);

			// Both unit handlers need the unit parameter. The current unit is set here at once, so
			// the first draw uses it without waiting for a change.
			if (m_YAxisUnit != null && m_Impedance != null)
			{
				EventConnectionManager.Add(m_YAxisUnit, OnYAxisUnitChanged);
				EventConnectionManager.Add(m_Impedance, OnYAxisUnitChanged);

			    m_RfEnvelopeTraceGraph.YUnitConversion.CurrentUnit = m_RfEnvelopeTraceGraph.YUnitConversion.ConvertToYUnitType(m_YAxisUnit.Value);
			}
		}

		/// <summary>
		/// Replays the change handlers with null event arguments, so labels, ranges and cached
		/// times match current parameter values.
		/// </summary>
		private void InitializeGraph()
		{
			m_RfEnvelopeTraceGraph.Title = "";

			// start and stop frequency
			m_RfEnvelopeTraceGraph.StartTime = m_StartTime.Value;

			m_RfEnvelopeTraceGraph.StopTime = m_StopTime.Value;


			OnIFBwValueChanged(this, null);
			OnNumOfSamples_ValueChanged(this, null);
			SweepTime_ValueChanged(this, null);

			// Hidden here; in Abs mode the BarGraphState replay below sets visibility again from
			// the parameter.
			m_RfEnvelopeTraceGraph.BarGraph.Visible = false;

			OnXRefLevelValueChanged(this, null);
			OnYScaleValueChanged(this, null);

			// Only Abs mode replays the burst start and stop handlers here; in other modes those
			// cached times change only when the parameters fire.
			if (m_measMode == MeasMode.Abs)
			{
				m_RfEnvelopeTraceGraph.IFBWLabel.Visible = false;

				BurstStartTime_ValueChanged(this, null);
				BurstStopTime_ValueChanged(this, null);
				BarGraphState_ValueChanged(this, null);
			}
		}

		#endregion

		#region ResultControl functions

		/// <summary>
		/// Redraws from current settings each time the result is shown.
		/// </summary>
		protected override void Activate()
		{
			base.Activate();

			// draw graph based on persistence values of graph
			InitializeGraph();
		}

		#endregion

		#region ResultControl Functions

		/// <summary>
		/// Updates the results critical path
		/// </summary>
		public void UpdateResults()
		{
            
            // A trace with fewer than two points leaves the previous drawing untouched, including
            // holds, threshold and bar.
            int countData = m_RfEnvelopeTrace.Value.Length;
            
			//error checking - must have a 2 data point trace.
            if (countData < 2)
				return;
            
            m_RfEnvelopeTraceGraph.AutoDecimationOn = true;

			// The trace starts at x = 0 with the sample interval as the spacing. For example, 1000
			// points at 1 µs span 0 to 999 µs, and the hold traces use the same spacing.
			m_RfEnvelopeTraceGraph.Traces[0].Update<float>(0, m_SampleInterval.Value, m_RfEnvelopeTrace.Value, countData, countData);

            // Updates the Threshold Marker Line
            m_ThresholdLvlLine.Value = m_AbsAmpThreshold.Value;

			// MaxHold
			if (m_MaxHoldState.Value)
			{
				int rfEnvelopeMaxDataSize = m_MaxHoldTrace.Value.Length;
				m_RfEnvelopeTraceGraph.Traces[1].Update<float>(0, m_SampleInterval.Value, m_MaxHoldTrace.Value, rfEnvelopeMaxDataSize, rfEnvelopeMaxDataSize);
			}

			// MinHold
			if (m_MinHoldState.Value)
			{
				int rfEnvelopeMinDataSize = m_MinHoldTrace.Value.Length;
				m_RfEnvelopeTraceGraph.Traces[2].Update<float>(0, m_SampleInterval.Value, m_MinHoldTrace.Value, rfEnvelopeMinDataSize, rfEnvelopeMinDataSize);
			}

			// The bar power always comes from the output power parameter; only its placement
			// depends on mode and method.
			if (m_BarGraphState.Value)
			{
				m_RfEnvelopeTraceGraph.BarGraph.BarVisible = true;
				m_RfEnvelopeTraceGraph.BarGraph.BurstPower = m_BurstPwr.Value;

				// This reads the parent measurement's mode, not the m_measMode given to this
				// control.
				if (m_parentMeas.m_MeasMode == MeasMode.Abs)
				{
					switch (m_MeasMethod.Value)
					{
						// The bar covers the whole sweep. For example, a 10 ms sweep gives middle
						// 5 ms and width 10 ms.
						case (int)MeasMethod.Sweeptime:
							m_RfEnvelopeTraceGraph.BarGraph.BurstMiddleX = m_sweepTime / 2;
							m_RfEnvelopeTraceGraph.BarGraph.BurstWidth = m_sweepTime ;
							break;
						// The width comes from the burst width parameter, centred between the
						// measured start and stop. For example, start 2 ms, stop 6 ms and width 3
						// ms give middle 4 ms and width 3 ms.
						case (int)MeasMethod.UserTimingDuration:
							m_RfEnvelopeTraceGraph.BarGraph.BurstWidth = m_measuredBurstWidthTime;
							m_RfEnvelopeTraceGraph.BarGraph.BurstMiddleX = (m_measuredBurstStartTime + m_measuredBurstStopTime) / 2;
							break;
						// The width is the measured span. For example, start 2 ms and stop 6 ms
						// give width 4 ms and middle 4 ms.
						default:
							m_RfEnvelopeTraceGraph.BarGraph.BurstWidth = m_measuredBurstStopTime - m_measuredBurstStartTime;
							m_RfEnvelopeTraceGraph.BarGraph.BurstMiddleX = (m_measuredBurstStartTime + m_measuredBurstStopTime) / 2;
							break;
					}	// end switch
				}	// end if m_measMode

				else
				{
					// The flag is set by MeasMethod_ValueChanged: the threshold method spans the
					// sweep, and any other method uses the burst width and measured times.
					if(m_IsAbvThshldLvl)
					{
						m_RfEnvelopeTraceGraph.BarGraph.BurstMiddleX = m_sweepTime / 2;
						m_RfEnvelopeTraceGraph.BarGraph.BurstWidth = m_sweepTime ;
					}

					else
					{
						m_RfEnvelopeTraceGraph.BarGraph.BurstWidth = m_measuredBurstWidthTime;
						m_RfEnvelopeTraceGraph.BarGraph.BurstMiddleX = (m_measuredBurstStartTime + m_measuredBurstStopTime) / 2;
					}
				}
			}

			// Finally refresh the display
			m_RfEnvelopeTraceGraph.Refresh(RefreshType.ForeBackGround);
		}

		#endregion

		#region IResults interface functions
		
		/// <summary>
		/// Releases the cached trace data held by the graph.
		/// </summary>
	    public void ReleaseResources()
	    {
            // Clear out all cached trace data for all traces.
            m_RfEnvelopeTraceGraph.Traces.ReleaseResources();
	    }

        #endregion

		#region Graph Support functions

		private delegate void DrawTraceDel(double[] trace);
		private delegate void UpdateParentMeasDel();
		private delegate void UpdateScalarBoolDel(bool val);
		private delegate void UpdateScalarDoubleDel(double val);
		private delegate void UpdateScalarDouble2Del(double val, double val2);
		private delegate void UpdateScalarDouble2Int1Del(double val, double val2, int val3);
		private delegate void UpdateScalarMeasMethodDel(MeasMethod val);
		private delegate void UpdateScalarStringDel(string val);

		/// <summary>
		/// Updates only the label text, so a foreground refresh suffices.
		/// </summary>
		private void OnIFBwValueChanged(object sender, System.EventArgs e)
		{
			this.SafeBeginInvoke(
				delegate()
				{
					m_RfEnvelopeTraceGraph.IFBWText = m_IFBw.Value;
					m_RfEnvelopeTraceGraph.Refresh(RefreshType.FrontGround);
				});
		}

		private void OnNumOfSamples_ValueChanged(object sender, System.EventArgs e)
		{
			this.SafeBeginInvoke(
				delegate()
				{
					m_RfEnvelopeTraceGraph.NumOfSampleText = m_NumOfSamples.Value;
					m_RfEnvelopeTraceGraph.Refresh(RefreshType.FrontGround);
				});			 
		}

		/// <summary>
		/// Besides the label, it caches the sweep time that UpdateResults uses for bar placement.
		/// </summary>
		private void SweepTime_ValueChanged(object sender, System.EventArgs e)
		{
			this.SafeBeginInvoke(
				delegate()
				{
					m_sweepTime = m_SweepTime.Value;
					m_RfEnvelopeTraceGraph.SweepTimeText = m_SweepTime.Value;
					m_RfEnvelopeTraceGraph.Refresh(RefreshType.FrontGround);
				});
		}

		/// <summary>
		/// Only caches the value, with no redraw; the bar picks it up on the next UpdateResults.
		/// The start and stop handlers below behave the same way.
		/// </summary>
		private void BurstWidth_ValueChanged(object sender, System.EventArgs e)
		{
			this.SafeBeginInvoke(
				delegate()
				{
					m_measuredBurstWidthTime = m_BurstWidthUI.Value;
				});
		}

		private void BurstStartTime_ValueChanged(object sender, System.EventArgs e)
		{
			this.SafeBeginInvoke(
				delegate()
				{
					m_measuredBurstStartTime = m_MeasuredBurstStartTime.Value;
				});
		}

		private void BurstStopTime_ValueChanged(object sender, System.EventArgs e)
		{
			this.SafeBeginInvoke(
				delegate()
				{
					m_measuredBurstStopTime = m_MeasuredBurstStopTime.Value;
				});
		}

		private void BurstPwr_ValueChanged(object sender, System.EventArgs e)
		{
			this.SafeBeginInvoke(
				delegate()
				{
					m_RfEnvelopeTraceGraph.BurstPower = m_BurstPwr.Value;
					m_RfEnvelopeTraceGraph.Refresh(RefreshType.FrontGround);
				});
		}
		
		/// <summary>
		/// When the bar is turned off, its pixel area and burst geometry are zeroed before hiding.
		/// When it is turned on, UpdateResults fills the geometry again on the next result.
		/// </summary>
		private void BarGraphState_ValueChanged(object sender, System.EventArgs e)
		{
			this.SafeBeginInvoke(
				delegate()
				{
					bool b = m_BarGraphState.Value;

					// Added to resolve the scale conversion issue.
					if (!b)
					{
						m_RfEnvelopeTraceGraph.BarGraph.DrawAreaLeft_Pix = 0;
						m_RfEnvelopeTraceGraph.BarGraph.DrawAreaRight_Pix = 0;
						m_RfEnvelopeTraceGraph.BarGraph.BurstMiddleX = 0;
						m_RfEnvelopeTraceGraph.BarGraph.BurstWidth = 0;
					}
					m_RfEnvelopeTraceGraph.BarGraph.Visible = b;
					m_RfEnvelopeTraceGraph.BarGraph.BarVisible =  b;
					m_RfEnvelopeTraceGraph.Refresh(RefreshType.FrontGround);			
				});
		}

		/// <summary>
		/// Toggles trace 1 only; its data is refilled by UpdateResults while the state stays on.
		/// The min-hold handler does the same for trace 2.
		/// </summary>
		private void MaxHoldState_ValueChanged(object sender, System.EventArgs e)
		{
			this.SafeBeginInvoke(
				delegate()
				{
					if (m_MaxHoldState.Value)
					{
                        m_RfEnvelopeTraceGraph.Traces[1].On = true;
					}       
					else
					{
                        m_RfEnvelopeTraceGraph.Traces[1].On = false;
					}
				});
		}
		
		private void MinHoldState_ValueChanged(object sender, System.EventArgs e)
		{
			this.SafeBeginInvoke(
				delegate()
				{
					if (m_MinHoldState.Value)
					{
                        m_RfEnvelopeTraceGraph.Traces[2].On = true;
					}       
					else
					{
                        m_RfEnvelopeTraceGraph.Traces[2].On = false;
					}
				});
		}
		
		/// <summary>
		/// Only sets the flag; it affects bar placement only when the parent measurement is not in
		/// Abs mode.
		/// </summary>
		private void MeasMethod_ValueChanged(object sender, System.EventArgs e)
		{
			this.SafeBeginInvoke(
				delegate()
				{					
					if(m_MeasMethod.Value == (int)MeasMethod.AbsolutePowerThreshold)
					{
						m_IsAbvThshldLvl = true;
					}

					else
					{
						m_IsAbvThshldLvl = false;
					}
				});
		}

		/// <summary>
		/// The graph's dirty marker mirrors the boolean parameter.
		/// </summary>
		private void DirtyMarker_ValueChanged(object sender, System.EventArgs e)
		{
			this.SafeBeginInvoke(
				delegate()
				{
					if (m_IsDirty.Value)
					{
						m_RfEnvelopeTraceGraph.DirtyMarker.Visible = true;
					}
					else
					{
						m_RfEnvelopeTraceGraph.DirtyMarker.Visible = false;
					}
				});
		}

		// range
		private void OnXRefLevelValueChanged(object sender, System.EventArgs e)
		{
			this.SafeBeginInvoke(
				delegate()
				{
					// Reads all three X parameters at run time, so any one change recomputes the
					// full range.
					CalculateXRange(m_XRefLevelRfEnv.Value, m_XScalePerDivRfEnv.Value, m_XRefPositionRfEnv.Value);
					m_RfEnvelopeTraceGraph.Refresh(RefreshType.FrontGround);
				});
		}

		private void OnXScalePerDivValueChanged(object sender, System.EventArgs e)
		{
			this.SafeBeginInvoke(
				delegate()
				{
					CalculateXRange(m_XRefLevelRfEnv.Value, m_XScalePerDivRfEnv.Value, m_XRefPositionRfEnv.Value);
					m_RfEnvelopeTraceGraph.Refresh(RefreshType.FrontGround);
				});
		}

		/// <summary>
		/// The reference label text is set before the range, so label and axis come from the same
		/// reference level.
		/// </summary>
		private void OnYScaleValueChanged(object sender, System.EventArgs e)
		{
			this.SafeBeginInvoke(
				delegate()
				{

					m_RfEnvelopeTraceGraph.YRef.FormatedString = m_YRefLevelRfEnv.FormattedValue;

					CalculateYRange(m_YRefLevelRfEnv.Value, m_YScalePerDivRfEnv.Value, m_YRefPositionRfEnv.Value);
					m_RfEnvelopeTraceGraph.Refresh(RefreshType.FrontGround);
				});
		}

        /// <summary>
        /// A missing offset parameter results in an offset of 0.
        /// </summary>
        private void OnYRefOffsetChanged(object sender, EventArgs e)
        {
            var mi = new MethodInvoker(
                    () =>
                        {
                            double refOffset = 0;

                            if (m_refLevelOffset!=null)
                                refOffset = m_refLevelOffset.Value;

                            m_RfEnvelopeTraceGraph.RefOffset = refOffset;
                        });
            this.SafeBeginInvoke(mi);
        }

		/// <summary>
		/// Re-reads the unit and reference level from the dictionary instead of the cached fields,
		/// and does nothing when the unit key is absent. The Y reference label is reformatted after
		/// the unit change.
		/// </summary>
		private void OnYAxisUnitChanged(object sender, System.EventArgs e)
		{
			var mi = new MethodInvoker(
					() =>
					{
						if (m_data.Contains(DataDictionaryKeys.c_YAxisUnit))
						{
							IAmplitudeUnitParameter yAxisUnit = m_data.SafeGet<IAmplitudeUnitParameter>(DataDictionaryKeys.c_YAxisUnit);
							m_RfEnvelopeTraceGraph.YUnitConversion.CurrentUnit = m_RfEnvelopeTraceGraph.YUnitConversion.ConvertToYUnitType(yAxisUnit.Value);
						
							IAmplitudeParameter yRefLevel = m_data.SafeGet<IAmplitudeParameter>(DataDictionaryKeys.c_YRefValue);
							m_RfEnvelopeTraceGraph.YRef.FormatedString = yRefLevel.FormattedValue;

							m_RfEnvelopeTraceGraph.RefreshDisplay(Agilent.SA.Graph.DrawEngine.RefreshType.FrontGround);
						}
					});

			this.SafeBeginInvoke(mi);
		}

		#endregion

		#region Other functions

        /// <summary>
        /// Spans ten divisions placed by the reference position. For example, reference 0 and 1
        /// ms/div give 0 to 10 ms at Left, −5 to 5 ms at Center, and −10 to 0 ms at Right. Any
        /// other position throws.
        /// </summary>
        private void CalculateXRange(double refLevel, double scalePerDiv, int xRefPos)
		{
			double xMin, xMax;
			switch (xRefPos)
			{
				case (int)XRefPositionChoices.Left:
					xMin = refLevel;
					xMax = refLevel + scalePerDiv * 10.0;		
					break;
				case (int)XRefPositionChoices.Center:
					xMin = refLevel - (scalePerDiv * 5.0);
					xMax = refLevel + (scalePerDiv * 5.0); 
					break;
				case (int)XRefPositionChoices.Right:
					xMin = refLevel - (scalePerDiv * 10.0);
					xMax = refLevel; 
					break;
				default:
					throw new Exception("No valid XRefPositionRfEnv exists in Waveform RfEnvelopeTraceResults.cs");
			}

			m_xMin = xMin;
			m_xMax = xMax;
			m_RfEnvelopeTraceGraph.SetUpXRange(xMin, xMax);
		    // Overwrites the start and stop values that InitializeGraph took from the start and
		    // stop parameters.
		    m_RfEnvelopeTraceGraph.StartTime = xMin;
		    m_RfEnvelopeTraceGraph.StopTime = xMax;
		}

        /// <summary>
        /// Spans ten divisions around the reference level. For example, 0 dBm and 10 dB/div give
        /// −100 to 0 at Top, −50 to 50 at Center, and 0 to 100 at Bottom. Any other position
        /// throws.
        /// </summary>
        private void CalculateYRange(double refLevel, double scalePerDiv, int yRefPos)
        {
            double yMin, yMax;
            switch (yRefPos)
            {
                case (int)YRefPositionChoices.Top:
                    yMax = refLevel;
                    yMin = refLevel - scalePerDiv * 10.0;
                    break;
                case (int)YRefPositionChoices.Center:
                    yMax = refLevel + scalePerDiv * 5.0;
                    yMin = refLevel - scalePerDiv * 5.0;
                    break;
                case (int)YRefPositionChoices.Bottom:
                    yMax = refLevel + scalePerDiv * 10.0;
                    yMin = refLevel;
                    break;
                default:
                    throw new Exception("No valid YRefPositionRfEnv exists in TxPower RfEnvelopeTraceResults.cs");
            }

            m_RfEnvelopeTraceGraph.SetUpYRange(yMin, yMax);
        }

	    #endregion

        /// <summary>
        /// On preset, all three traces are emptied with zero points and both foreground and
        /// background are redrawn.
        /// </summary>
        private void OnParentMeas_MeasPresetted(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(
                delegate()
                {
                    m_RfEnvelopeTraceGraph.Traces[0].Update<double>(0, m_SampleInterval.Value, null, 0, 0);
                    m_RfEnvelopeTraceGraph.Traces[1].Update<double>(0, m_SampleInterval.Value, null, 0, 0);
                    m_RfEnvelopeTraceGraph.Traces[2].Update<double>(0, m_SampleInterval.Value, null, 0, 0);
                    m_RfEnvelopeTraceGraph.RefreshDisplay(Agilent.SA.Graph.DrawEngine.RefreshType.ForeBackGround);
                });
        }

    } // end class
}
