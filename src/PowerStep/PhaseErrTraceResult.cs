/*
 * Shows a PowerStep measurement's phase-error traces in a single graph control and keeps the
 * graph's axes and annotations in step with the measurement's parameters. After construction,
 * Initialize must be called. It reads the parameters from the parent measurement's data
 * dictionary, subscribes to their changes, and then seeds the graph from their current values.
 * Each change handler queues its work onto the control's thread, recomputes an axis range or an
 * annotation, and queues a graph refresh. UpdateResults copies trace arrays 2, 3 and 4 into float
 * buffers and draws them as graph traces 0, 1 and 2, and ReleaseResources drops those buffers
 * again.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Windows.Media;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.Diagnostics;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Instrument.Shared.Utils;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.PowerStep
{
	/// <summary>
	/// Result control that hosts one phase-error graph, which the constructor also registers as the
	/// default graph.
	/// </summary>
	[System.ComponentModel.DesignerCategory("")]
	public class PhaseErrTraceResult : ResultControl
	{

		#region delegates
		// Marshal to main thread
		private delegate void UpdateScalarDoubleAndBoolDel(double val1, bool val2);
		private delegate void UpdateScalarDouble2Int1Del(double val, double val2, int val3);
		private delegate void UpdateScalarDoubleDel(double val);
		private delegate void RefreshGraphDel(RefreshType type);
		private delegate void UpdateScalarStringDel(string val);
		#endregion

		//*************************************************************************
		//* Data members: 
		//*************************************************************************
		#region private/protected data members

		// Designer variable
		private System.ComponentModel.Container components = null;

		// Link to our Data Dictionary
		private IDataDictionary m_data;

		// Link to our parent Measurement
		private PowerStepMeas m_parentMeas;

		// I've created these just so I dont have to type hte cast on every line below
		internal PconPhaseErrorGraph m_phaseErrorTraceGraph;
		#endregion

		//*************************************************************************
		//* Methods: 
		//*************************************************************************
		#region constructor
		internal PhaseErrTraceResult()
		{
			// InitializeComponent creates m_phaseErrorTraceGraph, so it must run before the graph
			// is assigned to DefaultGraph; otherwise DefaultGraph would be set to null.
			InitializeComponent();
			DefaultGraph = m_phaseErrorTraceGraph;
		}
		#endregion

		#region public methods

		/// <summary>
		/// Must be called once before any results or parameter changes arrive. If theMeas is not a
		/// PowerStepMeas, m_parentMeas stays null and InitializeDataObject fails when it reads the
		/// data dictionary.
		/// </summary>
		internal void Initialize(IMeasurement theMeas)
		{
			m_parentMeas = theMeas as PowerStepMeas;
			// The order matters: the event hookups and the graph seeding both read the parameter
			// fields that InitializeDataObject fills.
			InitializeDataObject();
			InitializeValueChangedEvents();
			InitializeGraph();
		}
		#endregion
		#region main dispose

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region component designer generated code

		/// <summary>
		/// These are the graph's designer defaults. The ±360 Y scale and the X data limits are
		/// placeholders that InitializeGraph replaces through the reference-value calculations.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_phaseErrorTraceGraph = new Agilent.SA.Graph.PconPhaseErrorGraph();
			this.SuspendLayout();
			// 
			// _border
			// 
			this._border.Name = "_border";
			this._border.Size = new System.Drawing.Size(760, 400);
			// 
			// m_phaseErrorTraceGraph
			// 
			this.m_phaseErrorTraceGraph.AllowDrop = true;
			this.m_phaseErrorTraceGraph.AnnIsLinesTopAuto = true;
			this.m_phaseErrorTraceGraph.AnnotationOn = true;
			this.m_phaseErrorTraceGraph.AnnXColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.White));
			this.m_phaseErrorTraceGraph.AnnXNumberType = ((Xsa.Presentation.DrawEngineBase.NumberType)(Agilent.SA.Graph.DrawEngine.NumberType.ENG));
			this.m_phaseErrorTraceGraph.AnnXTitle = "";
			this.m_phaseErrorTraceGraph.AnnXVisible = false;
			this.m_phaseErrorTraceGraph.AnnXYIsForeColor = true;
			this.m_phaseErrorTraceGraph.AnnYColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.White));
			this.m_phaseErrorTraceGraph.AnnYNumberType = ((Xsa.Presentation.DrawEngineBase.NumberType)(Agilent.SA.Graph.DrawEngine.NumberType.ENG));
			this.m_phaseErrorTraceGraph.AnnYTitle = "";
			this.m_phaseErrorTraceGraph.AnnYVisible = false;
			this.m_phaseErrorTraceGraph.BackColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Black));
			this.m_phaseErrorTraceGraph.BorderStyle = ((Xsa.Presentation.DrawEngineBase.BorderType)(Agilent.SA.Graph.DrawEngine.BorderType.RAISED));
			this.m_phaseErrorTraceGraph.DataAsStrings = new string[] {
		""};
			this.m_phaseErrorTraceGraph.DataCount = 6;
			this.m_phaseErrorTraceGraph.DataXUnit = "";
			this.m_phaseErrorTraceGraph.DataYUnit = "";
			this.m_phaseErrorTraceGraph.DebugMask = 0;
			this.m_phaseErrorTraceGraph.DebugName = "";
			this.m_phaseErrorTraceGraph.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_phaseErrorTraceGraph.DrawAltColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Red));
			this.m_phaseErrorTraceGraph.DrawBarType = ((Xsa.Presentation.DrawEngineBase.BarDrawType)(Agilent.SA.Graph.DrawEngine.BarDrawType.FILLED));
			this.m_phaseErrorTraceGraph.DrawColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))))));
			this.m_phaseErrorTraceGraph.DrawGraphType = ((Xsa.Presentation.DrawEngineBase.GraphDrawType)(Agilent.SA.Graph.DrawEngine.GraphDrawType.LINE));
			this.m_phaseErrorTraceGraph.DrawLimit = ((Xsa.Presentation.DrawEngineBase.DrawLimitType)(Agilent.SA.Graph.DrawEngine.DrawLimitType.NONE));
			this.m_phaseErrorTraceGraph.DrawLineWidth = 0F;
			this.m_phaseErrorTraceGraph.DrawPointType = ((Xsa.Presentation.DrawEngineBase.PointDrawType)(Agilent.SA.Graph.DrawEngine.PointDrawType.IGNORE));
			this.m_phaseErrorTraceGraph.DrawShapeSize = ((int)(180));
			this.m_phaseErrorTraceGraph.DrawShapeType = ((Xsa.Presentation.DrawEngineBase.ShapeDrawType)(Agilent.SA.Graph.DrawEngine.ShapeDrawType.NONE));
			this.m_phaseErrorTraceGraph.DrawSymColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Lime));
			this.m_phaseErrorTraceGraph.DrawSymPilotShape = ((Xsa.Presentation.DrawEngineBase.StateType)(Agilent.SA.Graph.DrawEngine.StateType.CIRCLE));
			this.m_phaseErrorTraceGraph.DrawSymPilotSize = 15F;
			this.m_phaseErrorTraceGraph.DrawSymStateShape = ((Xsa.Presentation.DrawEngineBase.StateType)(Agilent.SA.Graph.DrawEngine.StateType.CIRCLE));
			this.m_phaseErrorTraceGraph.DrawSymStateSize = 15F;
			this.m_phaseErrorTraceGraph.DrawSymType = ((Xsa.Presentation.DrawEngineBase.SymbolDrawType)(Agilent.SA.Graph.DrawEngine.SymbolDrawType.NONE));
			this.m_phaseErrorTraceGraph.GraticuleOn = true;
			this.m_phaseErrorTraceGraph.GridBackColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Black));
			this.m_phaseErrorTraceGraph.GridBorderColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Gray));
			this.m_phaseErrorTraceGraph.GridBorderLineWidth = 2F;
			this.m_phaseErrorTraceGraph.GridBorderStyle = ((Xsa.Presentation.DrawEngineBase.BorderType)(Agilent.SA.Graph.DrawEngine.BorderType.RAISED));
			this.m_phaseErrorTraceGraph.GridColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Gray));
			this.m_phaseErrorTraceGraph.GridLineWidth = 1F;
			this.m_phaseErrorTraceGraph.GridText = new string[] {
		""};
			this.m_phaseErrorTraceGraph.GridVisible = true;
			this.m_phaseErrorTraceGraph.GridXLineType = ((Xsa.Presentation.DrawEngineBase.GridDrawType)(Agilent.SA.Graph.DrawEngine.GridDrawType.LINEAR));
			this.m_phaseErrorTraceGraph.GridXMaxDecades = 10D;
			this.m_phaseErrorTraceGraph.GridXTicks = ((short)(10));
			this.m_phaseErrorTraceGraph.GridYLineType = ((Xsa.Presentation.DrawEngineBase.GridDrawType)(Agilent.SA.Graph.DrawEngine.GridDrawType.LINEAR));
			this.m_phaseErrorTraceGraph.GridYTicks = ((short)(10));
			this.m_phaseErrorTraceGraph.IFBWText = 0D;
			this.m_phaseErrorTraceGraph.IFFilterTypeText = "Gaussian";
			this.m_phaseErrorTraceGraph.IsChanged = false;
			this.m_phaseErrorTraceGraph.IsCustomerMarker = false;
			this.m_phaseErrorTraceGraph.IsKeyTranslateEnable = false;
			this.m_phaseErrorTraceGraph.IsRefreshOnChanged = true;
			this.m_phaseErrorTraceGraph.Location = new System.Drawing.Point(0, 0);
			this.m_phaseErrorTraceGraph.MkrColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Red));
			this.m_phaseErrorTraceGraph.MkrIsOnDataPoint = true;
			this.m_phaseErrorTraceGraph.MkrsCount = ((uint)(0u));
			this.m_phaseErrorTraceGraph.MkrShape = ((Xsa.Presentation.DrawEngineBase.MkrShapeType)(Agilent.SA.Graph.DrawEngine.MkrShapeType.TRIANGLE));
			this.m_phaseErrorTraceGraph.MkrsIsAnnotVisible = true;
			this.m_phaseErrorTraceGraph.MkrsIsCustom = true;
			this.m_phaseErrorTraceGraph.MkrsIsKeyEnable = true;
			this.m_phaseErrorTraceGraph.MkrsIsMouseEnable = true;
			this.m_phaseErrorTraceGraph.MkrsLineWidth = 0F;
			this.m_phaseErrorTraceGraph.MkrVisible = false;
			this.m_phaseErrorTraceGraph.Name = "m_phaseErrorTraceGraph";
			this.m_phaseErrorTraceGraph.NumHDisplayLines = 2;
			this.m_phaseErrorTraceGraph.NumOfSamplesText = 0D;
			this.m_phaseErrorTraceGraph.SclXCoordinate = ((Xsa.Presentation.DrawEngineBase.XCoordType)(Agilent.SA.Graph.DrawEngine.XCoordType.STANDARD));
			this.m_phaseErrorTraceGraph.SclXDataMax = 10000000D;
			this.m_phaseErrorTraceGraph.SclXDataMin = 1000000D;
			this.m_phaseErrorTraceGraph.SclXStyle = ((Xsa.Presentation.DrawEngineBase.XAxisType)(Agilent.SA.Graph.DrawEngine.XAxisType.LINEAR));
			this.m_phaseErrorTraceGraph.SclYCoordinate = ((Xsa.Presentation.DrawEngineBase.YCoordType)(Agilent.SA.Graph.DrawEngine.YCoordType.STANDARD));
			this.m_phaseErrorTraceGraph.SclYMax = 360D;
			this.m_phaseErrorTraceGraph.SclYMin = -360D;
			this.m_phaseErrorTraceGraph.SclYStyle = ((Xsa.Presentation.DrawEngineBase.YAxisType)(Agilent.SA.Graph.DrawEngine.YAxisType.LINEAR));
			this.m_phaseErrorTraceGraph.SelectedMarker = 1;
			this.m_phaseErrorTraceGraph.SelectedTrace = 2;
			this.m_phaseErrorTraceGraph.Size = new System.Drawing.Size(760, 400);
			this.m_phaseErrorTraceGraph.StartX = 0D;
			this.m_phaseErrorTraceGraph.StopX = 0D;
			this.m_phaseErrorTraceGraph.TabIndex = 0;
			this.m_phaseErrorTraceGraph.Text = "Phase Error";
			this.m_phaseErrorTraceGraph.TimePerSampleText = 0D;
			this.m_phaseErrorTraceGraph.Title = "";
			this.m_phaseErrorTraceGraph.TitleFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_phaseErrorTraceGraph.ValueFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			// 
			// PhaseErrTraceResult
			// 
			this.Controls.Add(this.m_phaseErrorTraceGraph);
			this.Name = "PhaseErrTraceResult";
			this.Size = new System.Drawing.Size(760, 400);
			this.Controls.SetChildIndex(this.m_phaseErrorTraceGraph, 0);
			this.Controls.SetChildIndex(this._border, 0);
			this.ResumeLayout(false);

		}
		#endregion

		#region InitializeDataObject

		/// <summary>
		/// Caches every parameter this control reads, looked up by name in the parent measurement's
		/// data dictionary.
		/// </summary>
		private void InitializeDataObject()
		{
			IDataContainer dataContainer = m_parentMeas;
			m_data = dataContainer.DataDictionary;

			// UpdateResults reads elements 2, 3 and 4 of this array as the chip phase, the average
			// chip phase and the phase discontinuity traces.
			m_traceArray = m_data.SafeGet<SAListParameterArray<double>>(NameStringTrace.TraceArray);
			m_xRefValue = m_data.SafeGet<ITimeParameter>(NameStringDisplay.XRefValue_PhaseErr);
			m_xScalePerDiv = m_data.SafeGet<ITimeParameter>(NameStringDisplay.XScalePerDiv_PhaseErr);
			m_xRefPos = m_data.SafeGet<IEnumParameter>(NameStringDisplay.XRefPosition_PhaseErr);
			m_yRefValue = m_data.SafeGet<IDoubleParameter>(NameStringDisplay.YRefValue_PhaseErr);
			m_yScalePerDiv = m_data.SafeGet<IDoubleParameter>(NameStringDisplay.YScalePerDiv_PhaseErr);
			m_yRefPos = m_data.SafeGet<IEnumParameter>(NameStringDisplay.YRefPosition_PhaseErr);

			m_chipPhaseTraceState = m_data.SafeGet<IBooleanParameter>("Chip Phase Trace State");

			m_ifBw = m_data.SafeGet<IFrequencyParameter>("Info BW");
			m_ifFilterShape = m_data.SafeGet<IEnumParameter>("Filter Type");
			m_numOfSamples = m_data.SafeGet<IIntParameter>(NameStringDataAcq.AcqPoints);
			m_chipRate = m_data.SafeGet<IFrequencyParameter>("Chip Rate");
			m_rrcFilterAlpha = m_data.SafeGet<IDoubleParameter>("Filter Alpha");
			m_rrcFilterState = m_data.SafeGet<IBooleanParameter>("RRC Filter State");
			m_UsedCaptureTime = m_data.SafeGet<ITimeParameter>(NameStringTimeFreq.CaptureTime);
			m_sampleInterval = m_data.SafeGet<ITimeParameter>(NameStringTimeFreq.SampleInterval);
			m_startTime = m_data.SafeGet<ITimeParameter>(NameStringTimeFreq.StartTime);
			m_stopTime = m_data.SafeGet<ITimeParameter>(NameStringTimeFreq.StopTime);
		}
		#endregion

		#region InitializeValueChangedEvents

		/// <summary>
		/// Filter alpha and RRC filter state share one handler because both feed the same single
		/// annotation string.
		/// </summary>
		private void InitializeValueChangedEvents()
		{
			EventConnectionManager.Add(m_ifBw, OnIfBw_ValueChanged);
			EventConnectionManager.Add(m_ifFilterShape, OnIfFilterShape_ValueChanged);
			EventConnectionManager.Add(m_numOfSamples, OnNumOfSamples_ValueChanged);
			EventConnectionManager.Add(m_UsedCaptureTime, OnSweepTime_ValueChanged);
			EventConnectionManager.Add(m_sampleInterval, OnSampleInterval_ValueChanged);
			EventConnectionManager.Add(m_chipRate, OnChipRate_ValueChanged);
			EventConnectionManager.Add(m_rrcFilterAlpha, OnRRCFilter_ValueChanged);
			EventConnectionManager.Add(m_rrcFilterState, OnRRCFilter_ValueChanged);

			EventConnectionManager.Add(m_xRefValue, OnXRefValue_ValueChanged);
			EventConnectionManager.Add(m_xScalePerDiv, OnXScalePerDiv_ValueChanged);
			EventConnectionManager.Add(m_xRefPos, OnXRefPos_ValueChanged);
			EventConnectionManager.Add(m_yRefValue, OnYRefValue_ValueChanged);
			EventConnectionManager.Add(m_yScalePerDiv, OnYScalePerDiv_ValueChanged);
			EventConnectionManager.Add(m_yRefPos, OnYRefPos_ValueChanged);
		}
		#endregion

		#region InitializeGraph

		/// <summary>
		/// Seeds the graph from the current parameter values, since the change events only fire on
		/// later changes.
		/// </summary>
		private void InitializeGraph()
		{
			// "Start Time"
			m_phaseErrorTraceGraph.StartX = m_startTime.Value;
			// "Stop Time"
			m_phaseErrorTraceGraph.StopX = m_stopTime.Value;

			// "IF BW" 
			m_phaseErrorTraceGraph.IFBWText = m_ifBw.Value;
			// "If Filter Shape" 
			m_phaseErrorTraceGraph.IFFilterTypeText = m_ifFilterShape.Value.ToString();
			// "No. of Samples"
			m_phaseErrorTraceGraph.NumOfSamplesText = (double)m_numOfSamples.Value;

			//set annotations that we allow user to enable/disable
			m_phaseErrorTraceGraph.IFBWTextProp.Visible = false;
			// Only the chip rate and RRC filter annotations start visible; the others are filled
			// in but hidden.
			m_phaseErrorTraceGraph.IFFilterTypeTextProp.Visible = false;
			m_phaseErrorTraceGraph.NumOfSamplesTextProp.Visible = false;
			m_phaseErrorTraceGraph.TimePerSampleTextProp.Visible = false;
			m_phaseErrorTraceGraph.ChipRateTextProp.Visible = true;
			m_phaseErrorTraceGraph.RRCFilterTextProp.Visible = true;

			// The X call overwrites the StartX and StopX just set from start and stop time,
			// because CalculateXRange writes its computed range into them. The enum values are
			// cast to int to match the 0/1/2 cases of the range switches.
			UpdateXRefValue(m_xRefValue.Value, m_xScalePerDiv.Value, (int)m_xRefPos.Value);
			UpdateYRefValue(m_yRefValue.Value, m_yScalePerDiv.Value, (int)m_yRefPos.Value);

			InitAnnotationValueForParameters();

		}

		private void InitAnnotationValueForParameters()
		{
			// "Chip Rate"
			UpdateChipRate(m_chipRate.Value);
			// "RRC Filter"
			UpdateRRCFilter(m_rrcFilterAlpha.Value, m_rrcFilterState.Value);
		}
		#endregion

		//*************************************************************************
		//* UpdateResults
		//*************************************************************************
		#region UpdateResults
		internal void UpdateResults()
		{
			//Copying the data here to avoid unnecessary copy operations
			ListValueUtil.Copy<double, float>(m_traceArray[2].Value, ref m_phaseTrace);

			// If the copy leaves the buffer null, this trace is left as it was.
			if (m_phaseTrace != null)
			{
				// Graph trace 0 gets array element 2, trace 1 gets element 3, and trace 2 gets
				// element 4.
				m_phaseErrorTraceGraph.Traces[0].Label.Name = "Chip Phase";
				m_phaseErrorTraceGraph.Traces[0].Label.Visible = true;
				// Only the chip phase trace's visibility follows a parameter; the other two are
				// switched on whenever they have data.
				if (m_chipPhaseTraceState.Value)
				{
					m_phaseErrorTraceGraph.Traces[0].On = true;
				}
				else
				{
					m_phaseErrorTraceGraph.Traces[0].On = false;
				}
				// X positions come from the start time plus one sample interval per point, so
				// point k is drawn at start + k × interval. The buffer length is passed as both
				// count arguments.
				m_phaseErrorTraceGraph.Traces[0].Update(m_startTime.Value, m_sampleInterval.Value,
						m_phaseTrace, m_phaseTrace.Length, m_phaseTrace.Length);
			}

			// Copying the data here to avoid unnecessary copy operations
			ListValueUtil.Copy<double, float>(m_traceArray[3].Value, ref m_phaseBestFitTrace);
			if (m_phaseBestFitTrace != null)
			{

				m_phaseErrorTraceGraph.Traces[1].Label.Name = "Average Chip Phase";
				m_phaseErrorTraceGraph.Traces[1].Label.Visible = true;
				m_phaseErrorTraceGraph.Traces[1].On = true;
				m_phaseErrorTraceGraph.Traces[1].Update(m_startTime.Value, m_sampleInterval.Value,
						m_phaseBestFitTrace, m_phaseBestFitTrace.Length, m_phaseBestFitTrace.Length);
			}

			// Copying the data here to avoid unnecessary copy operations
			ListValueUtil.Copy<double, float>(m_traceArray[4].Value, ref m_phaseDisconTrace);
			if (m_phaseDisconTrace != null)
			{
				m_phaseErrorTraceGraph.Traces[2].Label.Name = "Phase Discontinuity";
				m_phaseErrorTraceGraph.Traces[2].Label.Visible = true;
				m_phaseErrorTraceGraph.Traces[2].On = true;
				m_phaseErrorTraceGraph.Traces[2].Update(m_startTime.Value, m_sampleInterval.Value,
						m_phaseDisconTrace, m_phaseDisconTrace.Length, m_phaseDisconTrace.Length);
			}

			// One trace-data refresh follows all three updates instead of one per trace.
			RefreshGraph(RefreshType.TraceData);

		}
		#endregion

		//*************************************************************************
		//* Paramater ValueChanged event handler methods: 
		//*************************************************************************
		#region OnChipRate_ValueChanged
		private void OnChipRate_ValueChanged(object sender, EventArgs e)
		{
			// Parameter events may come in on another thread. The update is queued onto this
			// control's thread, and the value is read when the queued delegate runs, so it is the
			// latest one.
			ControlsHelper.SafeBeginInvoke(this, delegate
			 {
				 UpdateChipRate(this.m_chipRate.Value);
			 });
		}

		private void UpdateChipRate(double val)
		{
			m_phaseErrorTraceGraph.ChipRateText = val;
			RefreshGraph(RefreshType.Annotation);
		}
		#endregion

		#region OnRRCFilter_ValueChanged
		private void OnRRCFilter_ValueChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(this, delegate
			 {
				 UpdateRRCFilter(this.m_rrcFilterAlpha.Value, this.m_rrcFilterState.Value);
			 });
		}

		private void UpdateRRCFilter(double alpha, bool state)
		{
			string stateText = state ? "On" : "Off";
			// For example, alpha 0.22 with the state on gives "RRC On (alpha 0.22)". The number is
			// formatted with the current culture.
			m_phaseErrorTraceGraph.RRCFilterText = "RRC " + stateText + " (alpha " + alpha.ToString() + ")";
			RefreshGraph(RefreshType.Annotation);
		}
		#endregion

		#region OnIfBw_ValueChanged
		private void OnIfBw_ValueChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(this, delegate
			 {
				 UpdateIFBw(this.m_ifBw.Value);
			 });
		}

		private void UpdateIFBw(double val)
		{
			m_phaseErrorTraceGraph.IFBWText = val;
			RefreshGraph(RefreshType.Annotation);
		}
		#endregion

		#region OnIfFilterShape_ValueChanged
		private void OnIfFilterShape_ValueChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(this, delegate
			 {
				 UpdateIFFilterType(m_ifFilterShape.Value.ToString());
			 });
		}

		private void UpdateIFFilterType(string val)
		{
			m_phaseErrorTraceGraph.IFFilterTypeText = val;
			RefreshGraph(RefreshType.Annotation);
		}
		#endregion

		#region OnNumOfSamples_ValueChanged
		private void OnNumOfSamples_ValueChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(this, delegate
			 {
				 // The int sample count widens to double for the annotation.
				 UpdateNumOfSamples(this.m_numOfSamples.Value);
			 });
		}

		private void UpdateNumOfSamples(double val)
		{
			m_phaseErrorTraceGraph.NumOfSamplesText = val;
			RefreshGraph(RefreshType.Annotation);
		}
		#endregion

		#region OnSampleInterval_ValueChanged
		private void OnSampleInterval_ValueChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(this, delegate
			 {
				 UpdateSampleInterval(m_sampleInterval.Value);
			 });
		}

		private void UpdateSampleInterval(double val)
		{
			m_phaseErrorTraceGraph.TimePerSampleText = val;
			RefreshGraph(RefreshType.Annotation);
		}
		#endregion

		#region OnSweepTime_ValueChanged
		private void OnSweepTime_ValueChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(this, delegate
			 {
				 UpdateSweepTime(this.m_UsedCaptureTime.Value);
			 });
		}

		private void UpdateSweepTime(double val)
		{
			// Capture time sets StopX directly. CalculateXRange also writes StopX, so whichever
			// runs last sets the annotation.
			m_phaseErrorTraceGraph.StopX = val;
			RefreshGraph(RefreshType.Annotation);
		}
		#endregion

		#region OnXRefValue_ValueChanged
		private void OnXRefValue_ValueChanged(object sender, EventArgs e)
		{
			// The reference position is read on the event thread before queuing, while the
			// reference value and scale are read later on the UI thread when the delegate runs.
			int currXRefPos = (int)m_xRefPos.Value;
			ControlsHelper.SafeBeginInvoke(this, delegate
			 {
				 UpdateXRefValue(this.m_xRefValue.Value, this.m_xScalePerDiv.Value, currXRefPos);
			 });
		}

		private void UpdateXRefValue(double refValue, double scalePerDiv, int refPos)
		{
			// Recomputes the whole X range from all three inputs, so a change to any one of them
			// goes through the same calculation.
			CalculateXRange(refValue, scalePerDiv, refPos);
			RefreshGraph(RefreshType.Annotation);
		}
		#endregion

		#region OnXScalePerDiv_ValueChanged
		private void OnXScalePerDiv_ValueChanged(object sender, EventArgs e)
		{
			int currXRefPos = (int)m_xRefPos.Value;
			ControlsHelper.SafeBeginInvoke(this, delegate
			 {
				 UpdateXScalePerDiv(this.m_xRefValue.Value, this.m_xScalePerDiv.Value, currXRefPos);
			 });
		}
		/// <summary>
		/// Does the same as UpdateXRefValue; it is kept separate per handler.
		/// </summary>
		private void UpdateXScalePerDiv(double refValue, double scalePerDiv, int refPos)
		{
			CalculateXRange(refValue, scalePerDiv, refPos);
			RefreshGraph(RefreshType.Annotation);
		}
		#endregion

		#region OnXRefPos_ValueChanged
		private void OnXRefPos_ValueChanged(object sender, EventArgs e)
		{
			int currXRefPos = (int)m_xRefPos.Value;
			ControlsHelper.SafeBeginInvoke(this, delegate
			 {
				 UpdateXRefPosition(this.m_xRefValue.Value, this.m_xScalePerDiv.Value, currXRefPos);
			 });
		}

		/// <summary>
		/// Does the same range recalculation for a change in reference position.
		/// </summary>
		private void UpdateXRefPosition(double refValue, double scalePerDiv, int refPos)
		{
			CalculateXRange(refValue, scalePerDiv, refPos);
			RefreshGraph(RefreshType.Annotation);
		}
		#endregion

		#region OnYRefValue_ValueChanged
		private void OnYRefValue_ValueChanged(object sender, EventArgs e)
		{
			int currYRefPos = (int)m_yRefPos.Value;
			ControlsHelper.SafeBeginInvoke(this, delegate
			 {
				 UpdateYRefValue(this.m_yRefValue.Value, this.m_yScalePerDiv.Value, currYRefPos);
			 });
		}

		/// <summary>
		/// Also used by InitializeGraph to set the first Y range.
		/// </summary>
		private void UpdateYRefValue(double refValue, double scalePerDiv, int yRefPos)
		{
			CalculateYRange(refValue, scalePerDiv, yRefPos);
			RefreshGraph(RefreshType.Annotation);
		}
		#endregion

		#region OnYScalePerDiv_ValueChanged
		private void OnYScalePerDiv_ValueChanged(object sender, EventArgs e)
		{
			int currYRefPos = (int)m_yRefPos.Value;
			ControlsHelper.SafeBeginInvoke(this, delegate
			 {
				 UpdateYScalePerDiv(this.m_yRefValue.Value, this.m_yScalePerDiv.Value, currYRefPos);
			 });
		}

		/// <summary>
		/// Does the same as UpdateYRefValue, for a scale-per-division change.
		/// </summary>
		private void UpdateYScalePerDiv(double refValue, double scalePerDiv, int yRefPos)
		{
			CalculateYRange(refValue, scalePerDiv, yRefPos);
			RefreshGraph(RefreshType.Annotation);
		}
		#endregion

		#region OnYRefPos_ValueChanged
		private void OnYRefPos_ValueChanged(object sender, EventArgs e)
		{
			int currYRefPos = (int)m_yRefPos.Value;
			ControlsHelper.SafeBeginInvoke(this, delegate
			 {
				 UpdateYRefPosition(this.m_yRefValue.Value, this.m_yScalePerDiv.Value, currYRefPos);
			 });
		}

		/// <summary>
		/// Does the same, for a change in Y reference position.
		/// </summary>
		private void UpdateYRefPosition(double refValue, double scalePerDiv, int yRefPos)
		{
			CalculateYRange(refValue, scalePerDiv, yRefPos);
			RefreshGraph(RefreshType.Annotation);
		}
		#endregion

		#region Calculate X,Y Range
		/// <summary>
		/// Calculates the XMin, XMax and sets it to DisplayDataBase DisplayControl.
		/// </summary>
		/// <param name="refValue"></param>
		/// <param name="scalePerDiv"></param>
		/// <param name="refPos"></param>
		private void CalculateXRange(double refValue, double scalePerDiv, int refPos)
		{
			double xMin;
			double xMax;
			// The grid spans ten divisions, and the reference sits at the left edge, the center or
			// the right edge. For example, refValue 0 with scalePerDiv 0.001 at Center gives xMin
			// -0.005 and xMax 0.005; at Left it gives 0 to 0.01.
			switch (refPos)
			{
				case 0:    //XRefPostion "Left"
					xMin = refValue;
					xMax = refValue + (scalePerDiv * (double)10);
					break;
				case 1:    //XRefPostion "Center"
					xMin = refValue - (scalePerDiv * (double)5);
					xMax = refValue + (scalePerDiv * (double)5);
					break;
				case 2:    //XRefPostion "Right"
					xMin = refValue - (scalePerDiv * (double)10);
					xMax = refValue;
					break;
				default:
					// Any position other than 0, 1 or 2 throws. When called from a change handler,
					// this happens inside the delegate queued on the UI thread.
					throw new Exception("No valid XRefPos exists in PowerStep PhaseErrTraceResults.cs");
			}

			// The range is applied to the drawing scale and then copied into StartX and StopX, so
			// the start and stop annotations show the visible span.
			m_phaseErrorTraceGraph.SetUpXRange(xMin, xMax);

			//To update annotations
			m_phaseErrorTraceGraph.StartX = xMin;
			m_phaseErrorTraceGraph.StopX = xMax;
			// This queues an annotation refresh of its own, and each X caller queues another one
			// after it returns.
			RefreshGraph(RefreshType.Annotation);
		}

		/// <summary>
		/// Calculates the YMin, YMax and sets it to DisplayDataBase DisplayControl.
		/// </summary>
		/// <param name="refValue"></param>
		/// <param name="scalePerDiv"></param>
		/// <param name="yRefPos"></param>
		private void CalculateYRange(double refValue, double scalePerDiv, int yRefPos)
		{
			double yMin;
			double yMax;
			// The reference sits at the top, center or bottom of ten divisions. For example,
			// refValue 10 with scalePerDiv 2 at Top gives yMax 10 and yMin -10; at Bottom it gives
			// 10 to 30.
			switch (yRefPos)
			{
				case 0:    //YRefPostion "Top"
					yMax = refValue;
					yMin = refValue - (scalePerDiv * (double)10);
					break;
				case 1:    //YRefPostion "Center"
					yMax = refValue + (scalePerDiv * (double)5);
					yMin = refValue - (scalePerDiv * (double)5);
					break;
				case 2:    //YRefPostion "Bottom"
					yMax = refValue + (scalePerDiv * (double)10);
					yMin = refValue;
					break;
				default:
					throw new Exception("No valid YRefPos exists in PowerStep PhaseErrelopeTraceResults.cs");
			}

			// Unlike the X range, no start or stop annotation is written here; only the range and
			// the Y reference dial change.
			m_phaseErrorTraceGraph.SetUpYRange(yMin, yMax);
			// update the yref dial
			m_phaseErrorTraceGraph.YRef.Value = refValue;
		}
		#endregion

		/// <summary>
		/// Can be called from any thread, because the refresh is queued on the graph control
		/// itself. The RefreshType value is cast across to the draw engine's enum by its underlying
		/// value.
		/// </summary>
		private void RefreshGraph(RefreshType type)
		{
			ControlsHelper.SafeBeginInvoke(m_phaseErrorTraceGraph, delegate
			 {
				 m_phaseErrorTraceGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)type);
			 });
		}


		#region recipe management stuff
		//***************************
		//* Recipe management methods
		//***************************

		/// <summary>
		/// this is called before the measurement is ran incase there is anything we need to
		/// prepare to avoid an async error
		/// <para>If you implement this, you must also implemnt ReleaseResources()</para>
		/// </summary>
		public void PrepareResources()
		{
		}

		/// <summary>
		/// this is called when the measurement status goes to idle if there is anything you
		/// dont want to keep around.  
		/// <para>If you implement this, you must also implemnt PrepareResources()</para>
		/// </summary>
		public void ReleaseResources()
		{

			// we don't need to keep our data around
			//our data is somewhere else, so don't rely solely on these reference to 
			//keep the data alive
			m_phaseTrace = null;
			// Clearing these references lets the trace buffers be collected while the measurement
			// is idle. The trace array still holds the source data.
			m_phaseBestFitTrace = null;
			m_phaseDisconTrace = null;

			// Also releases the graph traces' own copies of the drawn data.
			m_phaseErrorTraceGraph.Traces.ReleaseResources();
		}
		#endregion

		/// <summary>
		/// This is the measurement's trace parameter array. The three float buffers below are
		/// passed by ref to ListValueUtil.Copy on each UpdateResults call.
		/// </summary>
		private SAListParameterArray<double> m_traceArray;
		private Common.MemoryManager.SpannedArray<float> m_phaseTrace;
		private Common.MemoryManager.SpannedArray<float> m_phaseBestFitTrace;
		private Common.MemoryManager.SpannedArray<float> m_phaseDisconTrace;

		/// <summary>
		/// Switches graph trace 0 on or off when results are drawn.
		/// </summary>
		IBooleanParameter m_chipPhaseTraceState;

		IFrequencyParameter m_ifBw; //"IF BW" 
		IEnumParameter m_ifFilterShape; //"If Filter Shape" 
		IIntParameter m_numOfSamples; //"No. of Samples"
		
		/// <summary>
		/// Changes to this value move StopX, not the X range.
		/// </summary>
		ITimeParameter m_UsedCaptureTime; //"Used Capture Time"
		ITimeParameter m_startTime; //"Start Time"
		ITimeParameter m_stopTime; //"Stop Time"
		ITimeParameter m_sampleInterval; //"Sample Interval"
		IFrequencyParameter m_chipRate; //"Chip Rate"
		IDoubleParameter m_rrcFilterAlpha; //"Filter Alpha"
		IBooleanParameter m_rrcFilterState; //"RRC Filter State"

		//Graph Properties
		ITimeParameter m_xRefValue;
		/// <summary>
		/// The X scale is in time units, like the X reference value; the Y reference and scale are
		/// plain doubles.
		/// </summary>
		ITimeParameter m_xScalePerDiv;
		/// <summary>
		/// Read as 0, 1 or 2 (left, center, right) by CalculateXRange.
		/// </summary>
		IEnumParameter m_xRefPos;
		IDoubleParameter m_yRefValue;
		IDoubleParameter m_yScalePerDiv;
		/// <summary>
		/// Read as 0, 1 or 2 (top, center, bottom) by CalculateYRange.
		/// </summary>
		IEnumParameter m_yRefPos;
		
	}
}
