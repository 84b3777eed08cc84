/*
 * Shows an RF envelope trace from an analog demodulation measurement on a single waveform graph,
 * with axes and readouts driven by parameters in the measurement's data dictionary. After
 * construction, Initialize must be called: it looks up those parameters, subscribes handlers to
 * their change events, then configures the graph. Axis parameter changes recompute the X and Y
 * ranges and annotations, and trigger or dirty-marker changes update the graph through
 * ControlsHelper.SafeBeginInvoke. DrawResults copies the current samples into trace 0 and
 * refreshes the graph. Center frequency and sweep time changes only set the public SpanChanged
 * flag to true.
 */
namespace Agilent.SA.Measurements.ADemod
{
	using System;
using System.Windows.Forms;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;

	/// <summary>
	/// ADemodRfEnvelope is a derived class of the ResultControl class.  It is used
	/// to display RF Envelope data.
	/// </summary>
	/// 
	public class RFEnvelopControl : ResultControl
	{
		#region Static

		#endregion

		#region Members

		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Assigned in Initialize, and every parameter lookup goes through it, so Initialize must
		/// run before any handler or DrawResults.
		/// </summary>
		private IDataDictionary m_data = null;

		private IQWaveformOrgGraph m_RfEnvelopeTraceGraph;

		private SAListParameter<Single> m_rfEnvelopeTrace;
		private IFrequencyParameter m_IFBw;
		private IIntParameter m_numOfSamples;
		private ITimeParameter m_startTime;
		private ITimeParameter m_sampleInterval;

		private ITimeParameter m_sweepTime;
		private IFrequencyParameter m_centerFreq;
		private IEnumParameter m_trigSource;
		private ITimeParameter m_trigDelay;
		private IBooleanParameter m_trigDelayState;

		private IBooleanParameter m_isDirty;

		// X-axis Data Objects
		private ITimeParameter m_xRefLevelRfEnv = null;
		private ITimeParameter m_xScalePerDivRfEnv = null;
		private IEnumParameter m_xRefPositionRfEnv = null;

		// Y-axis Data Objects
		private IAmplitudeParameter m_yRefLevelRfEnv = null;
		private IRelativeAmplitudeParameter m_yScalePerDivRfEnv = null;
		private IEnumParameter m_yRefPositionRfEnv = null;

		/// <summary>
		/// Set to true by the center frequency and sweep time handlers, and so on every Activate,
		/// which calls both.
		/// </summary>
		public bool SpanChanged = false;

		public IQWaveformOrgGraph RfEnvelopeTraceGraph
		{
			get
			{
				return m_RfEnvelopeTraceGraph;
			}
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// ADemodRfEnvelope constructor.
		/// </summary>
		public RFEnvelopControl()
		{
			// Creates the graph, so it must run before DefaultGraph is assigned, or DefaultGraph
			// would be null.
			InitializeComponent();

			// Needed for copying/pasting the graph data
			DefaultGraph = m_RfEnvelopeTraceGraph;
		}

		public void Initialize(Agilent.SA.Application.IMeasurement theMeas)
		{
			ADemodMeasurement meas = theMeas as ADemodMeasurement;
			// The 'as' cast gives null for any other measurement type, and reading DataDictionary
			// then throws.
			m_data = meas.DataDictionary;

			// Order matters: the subscriptions and graph setup read the parameter fields that
			// InitializeDataObject fills.
			InitializeDataObject();
			InitializeEventConnectionMgr();
			InitializeGraph();
		}
		#endregion

		#region VSA Interface

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// 
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Children

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			// Component Initialization
			this.m_RfEnvelopeTraceGraph = new Agilent.SA.Graph.IQWaveformOrgGraph();
			this.SuspendLayout();
			// 
			// m_rfEnvelopeTraceGraph
			// 
			this.m_RfEnvelopeTraceGraph.AllowDrop = true;
			this.m_RfEnvelopeTraceGraph.AnnIsLinesTopAuto = true;
			this.m_RfEnvelopeTraceGraph.AnnotationOn = true;
			this.m_RfEnvelopeTraceGraph.AnnXColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.White));
			this.m_RfEnvelopeTraceGraph.AnnXNumberType = ((Xsa.Presentation.DrawEngineBase.NumberType)(Agilent.SA.Graph.DrawEngine.NumberType.eTrace));
			this.m_RfEnvelopeTraceGraph.AnnXTitle = "";
			this.m_RfEnvelopeTraceGraph.AnnXVisible = false;
			this.m_RfEnvelopeTraceGraph.AnnXYIsForeColor = true;
			this.m_RfEnvelopeTraceGraph.AnnYColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.White));
			this.m_RfEnvelopeTraceGraph.AnnYNumberType = ((Xsa.Presentation.DrawEngineBase.NumberType)(Agilent.SA.Graph.DrawEngine.NumberType.eTrace));
			this.m_RfEnvelopeTraceGraph.AnnYTitle = "";
			this.m_RfEnvelopeTraceGraph.AnnYVisible = false;
			this.m_RfEnvelopeTraceGraph.BackColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Black));
			this.m_RfEnvelopeTraceGraph.BorderStyle = ((Xsa.Presentation.DrawEngineBase.BorderType)(Agilent.SA.Graph.DrawEngine.BorderType.eRectangle));
			this.m_RfEnvelopeTraceGraph.DataAsStrings = new string[] {
        ""};
			this.m_RfEnvelopeTraceGraph.DataCount = ((System.Int16)(6));
			this.m_RfEnvelopeTraceGraph.DataXUnit = "";
			this.m_RfEnvelopeTraceGraph.DataYUnit = "";
			this.m_RfEnvelopeTraceGraph.DebugMask = ((System.Int16)(0));
			this.m_RfEnvelopeTraceGraph.DebugName = "";
			this.m_RfEnvelopeTraceGraph.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_RfEnvelopeTraceGraph.DrawAltColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Yellow));
			this.m_RfEnvelopeTraceGraph.DrawBarType = ((Xsa.Presentation.DrawEngineBase.BarDrawType)(Agilent.SA.Graph.DrawEngine.BarDrawType.eDownBar));
			this.m_RfEnvelopeTraceGraph.DrawColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))))));
			this.m_RfEnvelopeTraceGraph.DrawGraphType = ((Xsa.Presentation.DrawEngineBase.GraphDrawType)(Agilent.SA.Graph.DrawEngine.GraphDrawType.eLine));
			this.m_RfEnvelopeTraceGraph.DrawLimit = ((Xsa.Presentation.DrawEngineBase.DrawLimitType)(Agilent.SA.Graph.DrawEngine.DrawLimitType.eDownLimit));
			this.m_RfEnvelopeTraceGraph.DrawLineWidth = 0F;
			this.m_RfEnvelopeTraceGraph.DrawPointType = ((Xsa.Presentation.DrawEngineBase.PointDrawType)(Agilent.SA.Graph.DrawEngine.PointDrawType.ePoint));
			this.m_RfEnvelopeTraceGraph.DrawShapeSize = ((System.Int16)(180));
			this.m_RfEnvelopeTraceGraph.DrawShapeType = ((Xsa.Presentation.DrawEngineBase.ShapeDrawType)(Agilent.SA.Graph.DrawEngine.ShapeDrawType.eCross));
			this.m_RfEnvelopeTraceGraph.DrawSymColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Lime));
			this.m_RfEnvelopeTraceGraph.DrawSymPilotShape = ((Xsa.Presentation.DrawEngineBase.StateType)(Agilent.SA.Graph.DrawEngine.StateType.eDot));
			this.m_RfEnvelopeTraceGraph.DrawSymPilotSize = ((float)(15));
			this.m_RfEnvelopeTraceGraph.DrawSymStateShape = ((Xsa.Presentation.DrawEngineBase.StateType)(Agilent.SA.Graph.DrawEngine.StateType.eDot));
			this.m_RfEnvelopeTraceGraph.DrawSymStateSize = ((float)(15));
			this.m_RfEnvelopeTraceGraph.DrawSymType = ((Xsa.Presentation.DrawEngineBase.SymbolDrawType)(Agilent.SA.Graph.DrawEngine.SymbolDrawType.eSymbol));
			this.m_RfEnvelopeTraceGraph.GraticuleOn = true;
			this.m_RfEnvelopeTraceGraph.GridBackColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Black));
			this.m_RfEnvelopeTraceGraph.GridBorderColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Gray));
			this.m_RfEnvelopeTraceGraph.GridBorderLineWidth = ((float)(2));
			this.m_RfEnvelopeTraceGraph.GridBorderStyle = ((Xsa.Presentation.DrawEngineBase.BorderType)(Agilent.SA.Graph.DrawEngine.BorderType.eRectangle));
			this.m_RfEnvelopeTraceGraph.GridColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Gray));
			this.m_RfEnvelopeTraceGraph.GridLineWidth = ((float)(1));
			this.m_RfEnvelopeTraceGraph.GridText = new string[] {
        ""};
			this.m_RfEnvelopeTraceGraph.GridVisible = true;
			this.m_RfEnvelopeTraceGraph.GridXLineType = ((Xsa.Presentation.DrawEngineBase.GridDrawType)(Agilent.SA.Graph.DrawEngine.GridDrawType.eDot));
			this.m_RfEnvelopeTraceGraph.GridXMaxDecades = ((double)(10));
			this.m_RfEnvelopeTraceGraph.GridXTicks = ((System.Int16)(10));
			this.m_RfEnvelopeTraceGraph.GridYLineType = ((Xsa.Presentation.DrawEngineBase.GridDrawType)(Agilent.SA.Graph.DrawEngine.GridDrawType.eDot));
			this.m_RfEnvelopeTraceGraph.GridYTicks = ((System.Int16)(10));
			this.m_RfEnvelopeTraceGraph.IsChanged = false;
			this.m_RfEnvelopeTraceGraph.IsCustomerMarker = true;
			this.m_RfEnvelopeTraceGraph.IsRefreshOnChanged = true;
			this.m_RfEnvelopeTraceGraph.Location = new System.Drawing.Point(0, 0);
			this.m_RfEnvelopeTraceGraph.MkrColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Red));
			this.m_RfEnvelopeTraceGraph.MkrIsOnDataPoint = true;
			this.m_RfEnvelopeTraceGraph.MkrsCount = ((System.Int16)(0));
			this.m_RfEnvelopeTraceGraph.MkrShape = ((Xsa.Presentation.DrawEngineBase.MkrShapeType)(Agilent.SA.Graph.DrawEngine.MkrShapeType.eTriangle));
			this.m_RfEnvelopeTraceGraph.MkrsIsAnnotVisible = true;
			this.m_RfEnvelopeTraceGraph.MkrsIsCustom = true;
			this.m_RfEnvelopeTraceGraph.MkrsIsKeyEnable = true;
			this.m_RfEnvelopeTraceGraph.MkrsIsMouseEnable = false;
			this.m_RfEnvelopeTraceGraph.MkrsLineWidth = ((float)(0));
			this.m_RfEnvelopeTraceGraph.MkrVisible = false;
			this.m_RfEnvelopeTraceGraph.Name = "RfEnvelopControl";
			this.m_RfEnvelopeTraceGraph.NumHDisplayLines = 2;
			this.m_RfEnvelopeTraceGraph.SclXCoordinate = ((Xsa.Presentation.DrawEngineBase.XCoordType)(Agilent.SA.Graph.DrawEngine.XCoordType.eMHz));
			this.m_RfEnvelopeTraceGraph.SclXDataMax = ((double)(10000000));
			this.m_RfEnvelopeTraceGraph.SclXDataMin = ((double)(1000000));
			this.m_RfEnvelopeTraceGraph.SclXStyle = ((Xsa.Presentation.DrawEngineBase.XAxisType)(Agilent.SA.Graph.DrawEngine.XAxisType.eLinear));
			this.m_RfEnvelopeTraceGraph.SclYCoordinate = ((Xsa.Presentation.DrawEngineBase.YCoordType)(Agilent.SA.Graph.DrawEngine.YCoordType.eLinear));
			this.m_RfEnvelopeTraceGraph.SclYMax = ((double)(0));
			this.m_RfEnvelopeTraceGraph.SclYMin = ((double)(-120));
			this.m_RfEnvelopeTraceGraph.SclYStyle = ((Xsa.Presentation.DrawEngineBase.YAxisType)(Agilent.SA.Graph.DrawEngine.YAxisType.eLinear));
			this.m_RfEnvelopeTraceGraph.SelectedMarker = 1;
			this.m_RfEnvelopeTraceGraph.SelectedTrace = 1;
			this.m_RfEnvelopeTraceGraph.Size = new System.Drawing.Size(496, 440);
			this.m_RfEnvelopeTraceGraph.TabIndex = 0;
			this.m_RfEnvelopeTraceGraph.Text = "iqWaveformGraph1";
			this.m_RfEnvelopeTraceGraph.Title = "RF Envelop";
			this.m_RfEnvelopeTraceGraph.TitleFont = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.m_RfEnvelopeTraceGraph.ValueFont = new System.Drawing.Font("Arial", 12F);
			// 
			// Add the graph to the control's collection
			// 
			this.Controls.Add(this.m_RfEnvelopeTraceGraph);
			// 
			// Main display
			// 
			this.Name = "RfEnvelopControl";
			this.Size = new System.Drawing.Size(496, 440);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Replays the span and axis handlers with a null sender, so the graph matches the current
		/// parameter values whenever the control is activated. Trigger and dirty-marker state are
		/// not replayed.
		/// </summary>
		protected override void Activate()
		{
			base.Activate();
			CenterFreqValueChanged(null, EventArgs.Empty);
			SweepTimeValueChanged(null, EventArgs.Empty);
			OnXScaleValueChanged(null, EventArgs.Empty);
			OnYScaleValueChanged(null, EventArgs.Empty);
		}

		private void InitializeDataObject()
		{
			// Lookup keys must match the dictionary's names exactly, including the spaces in the
			// trigger, center frequency and sweep time keys.
			m_rfEnvelopeTrace = m_data.SafeGet<SAListParameter<float>>("RfEnvelopeTrace");
			// X-axis Data Objects
			m_xRefLevelRfEnv = m_data.SafeGet<ITimeParameter>("XReferenceLevel4");
			m_xScalePerDivRfEnv = m_data.SafeGet<ITimeParameter>("XScalePerDiv4");
			m_xRefPositionRfEnv = m_data.SafeGet<IEnumParameter>("XReferencePosition4");

			// Y-axis Data Objects
			m_yRefLevelRfEnv = m_data.SafeGet<IAmplitudeParameter>("ReferenceLevel4");
			m_yScalePerDivRfEnv = m_data.SafeGet<IRelativeAmplitudeParameter>("YScalePerDiv4");
			m_yRefPositionRfEnv = m_data.SafeGet<IEnumParameter>("YReferencePosition4");
			m_IFBw = m_data.SafeGet<IFrequencyParameter>("ActualInfoBandwidth");
			m_numOfSamples = m_data.SafeGet<IIntParameter>("PostDemodActualNumberOfSamples");
			m_sampleInterval = m_data.SafeGet<ITimeParameter>("PostDemodActualSampleInterval");
			m_startTime = m_data.SafeGet<ITimeParameter>("ActualStartTime");
			m_isDirty = m_data.SafeGet<IBooleanParameter>("DirtyMarker");

			m_trigSource = m_data.SafeGet<IEnumParameter>("TriggerSource");

			m_trigDelay = m_data.SafeGet<ITimeParameter>("Trigger Delay");
			m_trigDelayState = m_data.SafeGet<IBooleanParameter>("Trigger Delay State");

			m_centerFreq = m_data.SafeGet<IFrequencyParameter>("Center Frequency");
			m_sweepTime = m_data.SafeGet<ITimeParameter>("Sweep Time");
		}

		private void InitializeEventConnectionMgr()
		{
			// All three X-axis parameters share one handler, so a change to any one of them
			// recomputes the whole X range from all three.
			EventConnectionManager.Add(m_isDirty, DirtyMarker_ValueChanged);

			EventHandler handler = this.OnXScaleValueChanged;
			EventConnectionManager.Add(m_xRefLevelRfEnv, handler);
			EventConnectionManager.Add(m_xScalePerDivRfEnv, handler);
			EventConnectionManager.Add(m_xRefPositionRfEnv, handler);

			EventHandler handler1 = this.OnYScaleValueChanged;
			EventConnectionManager.Add(m_yRefLevelRfEnv, handler1);
			EventConnectionManager.Add(m_yScalePerDivRfEnv, handler1);
			EventConnectionManager.Add(m_yRefPositionRfEnv, handler1);

			EventConnectionManager.Add(m_centerFreq, CenterFreqValueChanged);
			EventConnectionManager.Add(m_sweepTime, SweepTimeValueChanged);
			// The trigger source, delay and delay state share one handler because the displayed
			// start time depends on all three.
			EventConnectionManager.Add(m_trigSource, TriggerValueChanged);
			EventConnectionManager.Add(m_trigDelay, TriggerValueChanged);
			EventConnectionManager.Add(m_trigDelayState, TriggerValueChanged);
		}

		private void InitializeGraph()
		{
			m_RfEnvelopeTraceGraph.Title = "RF Envelope";

			// Y side labels use externally formatted text, which OnYScaleValueChanged writes with
			// dBm units.
			for (int i = 0; i < m_RfEnvelopeTraceGraph.Graticule.YDivision; i++)
			{
				m_RfEnvelopeTraceGraph.Graticule.YSideAnnotation[i].UseExternalFormat = true;
			}
			m_RfEnvelopeTraceGraph.YCenter.UseExternalFormat = true;

			m_RfEnvelopeTraceGraph.IFBWName = "Info BW";
			m_RfEnvelopeTraceGraph.IFBWText = m_IFBw.Value;
			m_RfEnvelopeTraceGraph.IFFilterTypeText = string.Empty;
			m_RfEnvelopeTraceGraph.NumOfSamplesText = string.Empty;

			// Attaches markers 0 through 11 to trace 0. Markers 0 to 10 get reference numbers i +
			// 2 (2 to 12), and marker 11 wraps to 1.
			for (int i = 0; i < 12; ++i)
			{
				m_RfEnvelopeTraceGraph.Markers[i].TraceData = m_RfEnvelopeTraceGraph.Traces[0];
				if (i != 11)
				{
					m_RfEnvelopeTraceGraph.Markers[i].RefNumber = i + 2;
				}
				else
				{
					m_RfEnvelopeTraceGraph.Markers[i].RefNumber = 1;
				}
			}
			m_RfEnvelopeTraceGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;

			// dBm matches the units used for the Y-axis annotations.
			m_RfEnvelopeTraceGraph.MarkerReadOut.SecondLineText.Unit = "dBm";
			m_RfEnvelopeTraceGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
			m_RfEnvelopeTraceGraph.YRef.UnitType = m_RfEnvelopeTraceGraph.YUnitConversion.CurrentUnit;

		}
		/// <summary>
		/// The method takes the value from the data dictionary and sets it as the result
		/// control.
		/// </summary>
		/// 
		public void DrawResults()
		{
			// The text readouts are updated before the length check, so they change even when the
			// trace is too short to draw.
			m_RfEnvelopeTraceGraph.IFBWText = m_IFBw.Value;
			m_RfEnvelopeTraceGraph.NumOfSamplesText = m_numOfSamples.FormattedValue;
			m_RfEnvelopeTraceGraph.SampleIntervalText = m_sampleInterval.Value;

			int traceLength = m_rfEnvelopeTrace.Value.Length;
			// With 0 or 1 sample the trace is not updated and the previous drawing stays.
			if (traceLength < 2)
			{
				return;
			}

			// Put the results into the trace.
			m_RfEnvelopeTraceGraph.Traces[0].Update(m_startTime.Value, m_sampleInterval.Value, m_rfEnvelopeTrace.Value, traceLength, traceLength);
			// Refreshes the plot and then the summary and marker readouts, so the marker values
			// reflect the new trace.
			m_RfEnvelopeTraceGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)(Agilent.SA.Graph.DrawEngine.RefreshType.eGraph));
			m_RfEnvelopeTraceGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)(Agilent.SA.Graph.DrawEngine.RefreshType.eSummaryReadout));
			m_RfEnvelopeTraceGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)(Agilent.SA.Graph.DrawEngine.RefreshType.eMarkerReadout));
		}

		public void ReleaseResources()
		{
			m_RfEnvelopeTraceGraph.Traces.ReleaseResources();
		}

		/// <summary>
		/// This changes the marker to normal/delta/fixed-reference mode.
		/// </summary>
		/// 
		public void MarkerDisplay(int i, Agilent.SA.Types.MarkerMode mode, int trace, int reference, int selected)
		{
			// The caller's index is zero-based, and the graph's is one higher: selected 0 gives
			// SelectedMarker 1. It is set before the mode check, so turning a marker off also
			// changes the selection.
			m_RfEnvelopeTraceGraph.SelectedMarker = (selected + 1);

			// Off hides the marker and returns before any trace is attached.
			if (mode == Agilent.SA.Types.MarkerMode.MarkerModeOff)
			{
				m_RfEnvelopeTraceGraph.Markers[i].Mode = Agilent.SA.Graph.MarkerMode.ModeOff;
				m_RfEnvelopeTraceGraph.Markers[i].Visible = false;
				return;
			}

			m_RfEnvelopeTraceGraph.Markers[i].TraceData = m_RfEnvelopeTraceGraph.Traces[trace];
			m_RfEnvelopeTraceGraph.Markers[i].Visible = true;

			//Mode = 0 is Off
			//Mode = 1 is Normal
			//Mode = 2 is Fixed Reference
			//Mode = 3 is Delta Marker
			if (mode == Agilent.SA.Types.MarkerMode.MarkerModeDelta)
			{
				m_RfEnvelopeTraceGraph.Markers[i].Mode = Agilent.SA.Graph.MarkerMode.ModeDelta;
			}
			else if (mode == Agilent.SA.Types.MarkerMode.MarkerModeNormal)
			{
				m_RfEnvelopeTraceGraph.Markers[i].Mode = Agilent.SA.Graph.MarkerMode.ModeNormal;
			}
			else // Reference is on
			{
				// Every mode other than Off, Delta and Normal lands here. This is the only branch
				// that uses the reference argument.
				m_RfEnvelopeTraceGraph.Markers[i].RefNumber = reference;
				m_RfEnvelopeTraceGraph.Markers[i].Mode = Agilent.SA.Graph.MarkerMode.ModeFixed;
			}
		}
		#region Local Methods

		private void TriggerValueChanged(object sender, EventArgs e)
		{
			MethodInvoker displayTriggerInfo = delegate()
			{
				// The delay applies only when the delay state is on and the source is not
				// Immediate. Otherwise the start time and X reference return to 0.
				if (!m_trigDelayState.Value || ((TriggerSource)m_trigSource.Value) == TriggerSource.Immediate)
				{
					m_startTime.Value = 0;
					m_xRefLevelRfEnv.Value = 0;
					m_RfEnvelopeTraceGraph.IFFilterTypeText = "";
				}
				else
				{
					// Zeroing first and then adding the delay leaves the X reference equal to the
					// delay. For example, a 2 ms delay gives a start time of 2 ms and an X
					// reference of 2 ms. The X reference is subscribed to OnXScaleValueChanged, so
					// writing it feeds the X range update when it raises its change event.
					m_xRefLevelRfEnv.Value = 0;
					m_startTime.Value = m_trigDelay.Value;
					m_xRefLevelRfEnv.Value += m_trigDelay.Value;
					m_RfEnvelopeTraceGraph.IFFilterTypeText = "Trig Delay: " + m_trigDelay.FormattedValue;
				}
			};

			// The parameter writes and the label update run queued on the control's UI thread, not
			// on the thread that raised the event.
			ControlsHelper.SafeBeginInvoke(this, displayTriggerInfo);
		}

		private void DirtyMarker_ValueChanged(object sender, EventArgs e)
		{
			// Captured on the raising thread, so the queued delegate shows the value as it was
			// when the event fired.
			bool isDirty = m_isDirty.Value;
			MethodInvoker uiFun = delegate()
			{
				if (isDirty == true)
					m_RfEnvelopeTraceGraph.DirtyMarker.Visible = true;
				else
					m_RfEnvelopeTraceGraph.DirtyMarker.Visible = false;
				m_RfEnvelopeTraceGraph.Invalidate();
			};

			ControlsHelper.SafeBeginInvoke(this, uiFun);
		}

		#region Handle Events

		private void OnXScaleValueChanged(object sender, EventArgs e)
		{
			// The range is computed on the raising thread. Only the marker readout refresh is
			// queued to the graph's thread.
			double refLevel = m_xRefLevelRfEnv.Value;
			double scalePerDiv = m_xScalePerDivRfEnv.Value;
			int xRefPos = (int)m_xRefPositionRfEnv.Value;

			CalculateXRange(refLevel, scalePerDiv, xRefPos);

			ControlsHelper.SafeBeginInvoke(m_RfEnvelopeTraceGraph, delegate
			{
				m_RfEnvelopeTraceGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)(Agilent.SA.Graph.DrawEngine.RefreshType.eMarkerReadout));
			});
		}

		private void OnYScaleValueChanged(object sender, EventArgs e)
		{
			double refLevel = m_yRefLevelRfEnv.Value;
			double scalePerDiv = m_yScalePerDivRfEnv.Value;
			int pos = (int)m_yRefPositionRfEnv.Value;

			// The center label is the reference level with 3 digits and a dBm suffix.
			m_RfEnvelopeTraceGraph.YCenter.FormatedString = String.Format("{0}{1}", ChpGraph.DisplayString(refLevel, 3), "dBm");

			// Must run before the loop below, because GetYAnnotVal reads the range this call sets.
			CalculateYRange(refLevel, scalePerDiv, pos);

			// Update Y axis gradicule
			m_RfEnvelopeTraceGraph.Graticule.CustomScalePDivString = String.Format("{0}{1}", ChpGraph.DisplayString(scalePerDiv, 3), "dB/div");
			for (int i = 0; i < m_RfEnvelopeTraceGraph.Graticule.YDivision; i++)
			{
				double amplitude = m_RfEnvelopeTraceGraph.Coordinate.GetYAnnotVal(i);
				m_RfEnvelopeTraceGraph.Graticule.YSideAnnotation[i].FormatedString = String.Format("{0}{1}", ChpGraph.DisplayString(amplitude, 3), "dBm");
			}

			ControlsHelper.SafeBeginInvoke(m_RfEnvelopeTraceGraph, delegate
			{
				m_RfEnvelopeTraceGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)(Agilent.SA.Graph.DrawEngine.RefreshType.eMarkerReadout));
			});
		}

		private void CenterFreqValueChanged(object sender, EventArgs e)
		{
			// Only raises the flag; no range or trace is recomputed here.
			SpanChanged = true;
		}

		private void SweepTimeValueChanged(object sender, EventArgs e)
		{
			SpanChanged = true;
		}
		#endregion

		/// <summary>
		/// Spans 10 divisions around the reference, placed by position: 0 left, 1 center, 2 right.
		/// With a reference of 0 and 1 ms/div, center gives -5 ms to 5 ms, and left gives 0 to 10
		/// ms. Any other position throws.
		/// </summary>
		private void CalculateXRange(double refLevel, double scalePerDiv, int xRefPos)
		{
			double start;
			double stop;
			// Set up X-Range
			switch (xRefPos)
			{
				// Left
				case 0:
					start = refLevel;
					stop = refLevel + (scalePerDiv * 10);
					break;
				// Center
				case 1:
					start = refLevel - (scalePerDiv * 5);
					stop = refLevel + (scalePerDiv * 5);
					break;
				// Right
				case 2:
					start = refLevel - (scalePerDiv * 10);
					stop = refLevel;
					break;
				default:
					// There is no other value
					throw new Exception("No valid XRefPositionRfEnv exists in Analog Demod RfEnvelopeControl.cs");
			}

			// Both the graph's range setup and its StartX and StopX receive the same bounds.
			m_RfEnvelopeTraceGraph.SetUpXRange(start, stop);

			m_RfEnvelopeTraceGraph.StartX = start;
			m_RfEnvelopeTraceGraph.StopX = stop;
		}

		/// <summary>
		/// Position is the reference's place in divisions from the top: 0, 5 or 10. With a
		/// reference of -10 dBm and 10 dB/div, position 0 gives -10 at the top down to -110, and
		/// position 10 gives 90 down to -10. Any other value throws.
		/// </summary>
		private void CalculateYRange(double refLevel, double scalePerDiv, int yRefPos)
		{
			double start;
			double stop;
			// Set up Y-Range
			switch (yRefPos)
			{
				// 0%
				case 0:
					start = refLevel;
					stop = refLevel - (scalePerDiv * 10);
					break;
				// 50% 
				case 5:
					start = refLevel + (scalePerDiv * 5);
					stop = refLevel - (scalePerDiv * 5);
					break;
				// 100% 
				case 10:
					start = refLevel + (scalePerDiv * 10);
					stop = refLevel;
					break;
				default:
					throw new Exception("No valid YRefPositionRfEnv exists Analog Demod RfEnvelopeControl.cs");
			}
			// The lower bound (stop) is passed first and the upper bound (start) second.
			m_RfEnvelopeTraceGraph.SetUpYRange(stop, start);
		}
		#endregion
	}
}
