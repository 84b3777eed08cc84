/*
 * Displays an amplitude trace read from the measurement's data dictionary on a PeakTableDisplay,
 * against time or, after multiplying by SpeedOfLight, against distance. DrawResults is the main
 * path: it reads the trace length from Mode, copies the ChanelAmpResponse samples into m_traceVec,
 * sets trace visibility, rescales both axes, rebuilds the peak annotations when the peak table is
 * on, and updates the display-line, threshold, bar-graph and MER annotations. ControlActivate and
 * ControlInactivate add and remove the dirty-marker, scale and display-line handlers, with
 * m_eventCount keeping the scale subscriptions to a single set. Scale handlers are deferred
 * through ControlsHelper.SafeBeginInvoke; auto-scale paths write back reference and per-division
 * parameters with their handlers detached, while manual edits switch auto-scaling off. Peak lists
 * of TotalPeakNum entries are filled by GenPeakList or SortPeakList, trimmed with NaN by
 * PrunePeakList and optionally reordered by absolute X.
 */
using System;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Serialize;
using Agilent.SA.Data;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.ModAccuracyMeasurement;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.Common.MemoryManager;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.CMMBEvmMeasurement
{
	using IDataObject = Keysight.SA.Data.IDataObject;
	/// <summary>
	///  Summary description for AmpvsTimeControl.
	/// </summary>
	[System.ComponentModel.DesignerCategory("")]
	public class AmpvsTimeControl : ResultControl
	{
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Divided by the sample spacing in SortPeakList to get how many neighbouring samples on
		/// each side of a chosen peak are excluded; the int cast truncates, so a spacing larger
		/// than this value gives zero.
		/// </summary>
		private const double Resolution = 1.3312034078807242e-07;
		/// <summary>
		/// Also the number of slots of the peak X and Y lists that GenPeakList, SortPeakList and
		/// PrunePeakList write, indexes 0 to 9.
		/// </summary>
		private const int TotalPeakNum = 10; //number of peak display in peak table
		/// <summary>
		/// Turns seconds into metres for the distance labels and scale parameters; the graph's own
		/// x range and peak X positions stay in seconds, so distance values are divided by it again
		/// before reaching the graph.
		/// </summary>
		private const double SpeedOfLight = 3e8;

		
		private IMeasurement m_ParentMeas = null;
		private IDataDictionary m_data = null;
		private CMMBEvmViewContainer m_ParentDisplay = null;
		/// <summary>
		/// Working copy of the channel amplitude samples, reallocated only when the length changes.
		/// Set to null by ControlInactivate and ReleaseResources, which makes ScaleY return early
		/// and skips the peak table until OnTraceUpdated refills it. SortPeakList writes NaN into
		/// it around each peak it picks.
		/// </summary>
		private Agilent.Common.MemoryManager.SpannedArray<float> m_traceVec = null;
		/// <summary>
		/// Number of samples drawn, taken from the integer value of the Mode enum parameter in
		/// DrawResults; OnTraceUpdated and the graph segment count depend on it.
		/// </summary>
		private int m_traceLength = 0;



		/// <summary>
		/// Delegates built once in the constructor and kept so the same instances are added in
		/// ControlActivate and removed in ControlInactivate and around programmatic parameter
		/// writes.
		/// </summary>
		private EventHandler m_XScale_ChangedHandler;
		private EventHandler m_YScale_ChangedHandler;
		private EventHandler m_XAutoScale_ChangedHandler;
		private EventHandler m_YAutoScale_ChangedHandler;
		private EventHandler m_ScaleTypeValueChanged;

		private PeakTableDisplay m_AmpVsTimeGraph;
		/// <summary>
		/// Subscription guard: ControlActivate subscribes the scale and display-line handlers only
		/// when it is 0 and raises it to 1, ControlInactivate unsubscribes only when it is non-zero
		/// and lowers it, so repeated activations do not stack handlers.
		/// </summary>
		private int m_eventCount = 0;
		private EventHandler m_dirtyMarkerHandler;

		public delegate void AdjustScale();
		protected IBooleanParameter m_GraticuleOn;
        /// <summary>
        /// Per-trace drawing settings handed to CDraw on every DrawResults call; each array has two
        /// entries.
        /// </summary>
        GraphDrawType[] m_GraphDrawType = { GraphDrawType.LINE, GraphDrawType.LINE };
		SymbolDrawType[] m_SymbolDrawType = { SymbolDrawType.DIAMOND, (SymbolDrawType)5 };
		float[] m_LineWidth = { 1.0f, 1.0f };

		// Peak table related fields
		private PeakSortEnumParam m_peakSort;
		/// <summary>
		/// Peak result arrays from the data dictionary, rewritten in place by the peak methods; a
		/// NaN entry marks an unused or pruned slot. X is in seconds or metres depending on
		/// XScaleTypeForCirView.
		/// </summary>
		private ITimeFreqParameterArray m_peakListX;
		private IRelativeAmplitudeParameterArray m_peakListY;

		/// <summary>
		/// Display line level: drawn as a horizontal line, used to prune peaks when
		/// DisplayLineState is on, and 10 below it is the lower limit of the auto Y scale.
		/// </summary>
		private IDoubleParameter m_PeakLimit = null;
		private IBooleanParameter m_PeakLimitState = null;

		/// <summary>
		/// Holds the candidate indexes (Peaks, PeakLength) found by BuildPeakList; GenPeakList
		/// reads them right after UpdatePeakTableView fills them, and the same instance is reused
		/// for every search.
		/// </summary>
		private ParamPeakSearch m_paramPeakSearch;

		/// <summary>
		/// Order matters: InitializeComponent must run first because the graph it creates is
		/// configured here, overriding designer values such as NumOfTraces and Title, and m_data
		/// must be assigned before InitializeParameters and the peak-parameter lookups.
		/// </summary>
		public AmpvsTimeControl(IMeasurement parent, CMMBEvmViewContainer display)
		{
            
			InitializeComponent();
			m_ParentMeas = parent;
			m_ParentDisplay = display;
			m_data = m_ParentMeas.DataDictionary;
			m_AmpVsTimeGraph.XAxisTitle.Text = "Time";
			m_AmpVsTimeGraph.XAxisTitle.Font = new System.Drawing.Font("Arial", 12, System.Drawing.FontStyle.Bold,
				System.Drawing.GraphicsUnit.Point, 0);
			m_AmpVsTimeGraph.XAxisTitle.Width = 120;
			m_AmpVsTimeGraph.YMin = -100.0; //dB
			m_AmpVsTimeGraph.YRange = 100.0; //dB 
			m_AmpVsTimeGraph.NumOfTraces = 1;
			m_AmpVsTimeGraph.YRef = new YDisplay("Y Ref", 0, 20, 0, 30);
			m_AmpVsTimeGraph.Title = "Amptd";
			// Gives each Y-side graticule label two decimals, over the YDivision count the
			// graticule reports.
			for (int ii = 0; ii < m_AmpVsTimeGraph.Graticule.YDivision; ii++)
			{
				m_AmpVsTimeGraph.Graticule.YSideAnnotation[ii].FormatType = "F2";
			}

			// Starts with an empty buffer rather than null; OnTraceUpdated replaces it once a
			// trace of m_traceLength samples arrives.
			m_traceVec = new Agilent.Common.MemoryManager.SpannedArray<float>(0);

			m_XScale_ChangedHandler = new EventHandler(XScale_Changed);
			m_YScale_ChangedHandler = new EventHandler(YScale_Changed);
			m_XAutoScale_ChangedHandler = new EventHandler(XAutoScale_Changed);
			m_YAutoScale_ChangedHandler = new EventHandler(YAutoScale_Changed);
			m_ScaleTypeValueChanged = new EventHandler(XScaleType_Changed);
			m_dirtyMarkerHandler = new EventHandler(dirtyMarker_ValueChanged);

			// Needs m_data and m_ParentDisplay set above, since it reads a parameter from the
			// dictionary and registers through the parent's EventConnectionManager.
			InitializeParameters();
			((ISaveRecallable)m_data).Presetted += new EventHandler(m_data_Presetted);


			DefaultGraph = m_AmpVsTimeGraph;

			// Looked up once and cached; ControlActivate subscribes to the two display-line
			// parameters, and DrawResults and the peak methods read all five fields.
			m_peakSort = m_data.SafeGet<PeakSortEnumParam>(@"PeakSort");
			m_peakListX = m_data.SafeGet<ITimeFreqParameterArray>(@"PeakListX");
			m_peakListY = m_data.SafeGet<IRelativeAmplitudeParameterArray>(@"PeakListY");
			m_PeakLimit = m_data.SafeGet<IDoubleParameter>(@"DisplayLineValue");
			m_PeakLimitState = m_data.SafeGet<IBooleanParameter>(@"DisplayLineState");

			m_paramPeakSearch = new ParamPeakSearch();
		}      
		
		/// <summary>
		/// Registers the graticule handler through the parent's EventConnectionManager, so unlike
		/// the scale handlers it is not removed by ControlInactivate.
		/// </summary>
		private void InitializeParameters()
		{
			
			m_GraticuleOn = m_data.SafeGet<IBooleanParameter>("Evm Graticule On");

			m_ParentDisplay.EventConnectionManager.Add(m_GraticuleOn, new EventHandler(OnGraticuleUpdated));
		}

		public PeakTableDisplay AmpVsTimeGraph
		{
			get
			{
				return m_AmpVsTimeGraph;
			}
		}

		/// <summary>
		/// Creates and lays out the graph; the constructor runs after this and overrides several
		/// values set here, such as NumOfTraces, Title and the x-axis title.
		/// </summary>
		private void InitializeComponent()
		{
			Agilent.SA.Graph.UnitConversion unitConversion1 = new Agilent.SA.Graph.UnitConversion();
			this.m_AmpVsTimeGraph = new Agilent.SA.Measurements.ModAccuracyMeasurement.PeakTableDisplay();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Size = new System.Drawing.Size(376, 256);
            // 
            // m_AmpVsTimeGraph
            // 
            this.m_AmpVsTimeGraph.AllowDrop = true;
            this.m_AmpVsTimeGraph.AnnIsLinesTopAuto = true;
            this.m_AmpVsTimeGraph.AnnotationOn = true;
            this.m_AmpVsTimeGraph.AnnXColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.White));
            this.m_AmpVsTimeGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.RESULT;
            this.m_AmpVsTimeGraph.AnnXTitle = "";
            this.m_AmpVsTimeGraph.AnnXVisible = false;
            this.m_AmpVsTimeGraph.AnnXYIsForeColor = true;
            this.m_AmpVsTimeGraph.AnnYColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.White));
            this.m_AmpVsTimeGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.RESULT;
            this.m_AmpVsTimeGraph.AnnYTitle = "";
            this.m_AmpVsTimeGraph.AnnYVisible = false;
            this.m_AmpVsTimeGraph.BackColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Black));
            this.m_AmpVsTimeGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.NONE;
            this.m_AmpVsTimeGraph.DataAsStrings = new string[] {
        ""};
            this.m_AmpVsTimeGraph.DataCount = 18;
            this.m_AmpVsTimeGraph.DataXUnit = "";
            this.m_AmpVsTimeGraph.DataYUnit = "";
            this.m_AmpVsTimeGraph.DebugMask = 0;
            this.m_AmpVsTimeGraph.DebugName = "";
            this.m_AmpVsTimeGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_AmpVsTimeGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_AmpVsTimeGraph.DrawAltColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Red));
            this.m_AmpVsTimeGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.SQUARE;
            this.m_AmpVsTimeGraph.DrawColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))))));
            this.m_AmpVsTimeGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.LINE;
            this.m_AmpVsTimeGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.UPPER;
            this.m_AmpVsTimeGraph.DrawLineWidth = 0F;
            this.m_AmpVsTimeGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.SINGLE;
            this.m_AmpVsTimeGraph.DrawShapeSize = 180;
            this.m_AmpVsTimeGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.LINE;
            this.m_AmpVsTimeGraph.DrawSymColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Lime));
            this.m_AmpVsTimeGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.NOSTATE;
            this.m_AmpVsTimeGraph.DrawSymPilotSize = 15F;
            this.m_AmpVsTimeGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.NOSTATE;
            this.m_AmpVsTimeGraph.DrawSymStateSize = 15F;
            this.m_AmpVsTimeGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.LOCUS;
            this.m_AmpVsTimeGraph.GraticuleOn = true;
            this.m_AmpVsTimeGraph.GridBackColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Black));
            this.m_AmpVsTimeGraph.GridBorderColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Gray));
            this.m_AmpVsTimeGraph.GridBorderLineWidth = 2F;
            this.m_AmpVsTimeGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.NONE;
            this.m_AmpVsTimeGraph.GridColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Gray));
            this.m_AmpVsTimeGraph.GridLineWidth = 1F;
            this.m_AmpVsTimeGraph.GridText = new string[] {
        ""};
            this.m_AmpVsTimeGraph.GridVisible = true;
            this.m_AmpVsTimeGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.SOLID_RECT;
            this.m_AmpVsTimeGraph.GridXMaxDecades = 10;
            this.m_AmpVsTimeGraph.GridXTicks = ((short)(10));
            this.m_AmpVsTimeGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.SOLID_RECT;
            this.m_AmpVsTimeGraph.GridYTicks = ((short)(10));
            this.m_AmpVsTimeGraph.IsChanged = false;
            this.m_AmpVsTimeGraph.IsCustomerMarker = false;
            this.m_AmpVsTimeGraph.IsKeyTranslateEnable = false;
            this.m_AmpVsTimeGraph.IsRefreshOnChanged = true;
            this.m_AmpVsTimeGraph.Location = new System.Drawing.Point(0, 0);
            this.m_AmpVsTimeGraph.MkrColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Red));
            this.m_AmpVsTimeGraph.MkrIsOnDataPoint = true;
            this.m_AmpVsTimeGraph.MkrsCount = 0;
            this.m_AmpVsTimeGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.DIAMOND;
            this.m_AmpVsTimeGraph.MkrsIsCustom = true;
            this.m_AmpVsTimeGraph.MkrVisible = false;
            this.m_AmpVsTimeGraph.Name = "m_AmpVsTimeGraph";
            this.m_AmpVsTimeGraph.NumHDisplayLines = 2;
            this.m_AmpVsTimeGraph.NumOfTraces = 18;
            this.m_AmpVsTimeGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.LIN;
            this.m_AmpVsTimeGraph.SclXDataMax = 10000000;
            this.m_AmpVsTimeGraph.SclXDataMin = 1000000;
            this.m_AmpVsTimeGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.MANUAL;
            this.m_AmpVsTimeGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.LOG;
            this.m_AmpVsTimeGraph.SclYMax = 0;
            this.m_AmpVsTimeGraph.SclYMin = -120;
            this.m_AmpVsTimeGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.MANUAL;
            this.m_AmpVsTimeGraph.SelectedMarker = 1;
            this.m_AmpVsTimeGraph.SelectedTrace = 1;
            this.m_AmpVsTimeGraph.Size = new System.Drawing.Size(376, 256);
            this.m_AmpVsTimeGraph.TabIndex = 2;
            this.m_AmpVsTimeGraph.Title = "";
            this.m_AmpVsTimeGraph.TitleFont = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.m_AmpVsTimeGraph.ValueFont = new System.Drawing.Font("Arial", 12F);
            this.m_AmpVsTimeGraph.YCenter = null;
            unitConversion1.CurrentUnit = YUnitType.RelPercent100;
            this.m_AmpVsTimeGraph.YUnitConversion = unitConversion1;
            // 
            // AmpvsTimeControl
            // 
            this.BackColor = System.Drawing.SystemColors.ControlText;
            this.Controls.Add(this.m_AmpVsTimeGraph);
            this.Name = "AmpvsTimeControl";
            this.Size = new System.Drawing.Size(376, 256);
            this.Controls.SetChildIndex(this._border, 0);
            this.Controls.SetChildIndex(this.m_AmpVsTimeGraph, 0);
            this.ResumeLayout(false);}

		#region Class Overrides
		/// <summary>
		/// Removes the Presetted subscription added in the constructor before disposing child
		/// components; the parameter change handlers are removed by ControlInactivate, not here.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if (m_data != null)
					((ISaveRecallable)m_data).Presetted -= new EventHandler(m_data_Presetted);
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

#region ISaveRecallable Methods

		/// <summary>
		/// After a preset, tells the peak table view whether X values are in the time domain, using
		/// the same test as XScaleType_Changed but without redrawing.
		/// </summary>
		private void m_data_Presetted(object sender, EventArgs e)
		{
			
			if (((IDataObject)m_data.SafeGet<IEnumParameter>("XScaleTypeForCirView")).Value.Equals(XScaleTypeForCIR.Time))
			{
				m_ParentDisplay.PeakTableView.IsFreqDomain = false;
			}
			else
			{
				m_ParentDisplay.PeakTableView.IsFreqDomain = true;
			}
		}

#endregion

		/// <summary>
		/// Allows the background memory to be released for other measurements.
		/// </summary>
		public void ReleaseResources()
		{
			//In garbage collect the SpannedArrays will be released.
			m_traceVec = null;

			// Also asks the graph's traces to release theirs; the next DrawResults reallocates
			// m_traceVec through OnTraceUpdated.
			m_AmpVsTimeGraph.Traces.ReleaseResources();
		}

		/// <summary>
		/// The dirty-marker handler is added on every call, while the scale and display-line
		/// handlers are added once per activate/inactivate pair through m_eventCount.
		/// </summary>
		public void ControlActivate()
		{
			IBooleanParameter dirtyMarker =
				m_data.SafeGet<IBooleanParameter>("DirtyMarker");
			dirtyMarker.AfterValueChanged+= m_dirtyMarkerHandler;
			// Applies the current DirtyMarker value at once instead of waiting for its next
			// change.
			dirtyMarker_ValueChanged(this, EventArgs.Empty);
			

			if (m_eventCount == 0)
			{
				m_eventCount++;
				
				IDoubleParameter xRefValueAmpVsTime;
				IDoubleParameter xScaleDivAmpVsTime;
				IEnumParameter xRefPositionAmpVsTime;
				IBooleanParameter xAutoScalingAmpVsTime;

				xRefValueAmpVsTime = m_data.SafeGet<IDoubleParameter>("XRefValueAmpVsTime");
				xScaleDivAmpVsTime = m_data.SafeGet<IDoubleParameter>("XScaleDivAmpVsTime");
				xRefPositionAmpVsTime = m_data.SafeGet<IEnumParameter>("XRefPositionAmpVsTime");
				xAutoScalingAmpVsTime = m_data.SafeGet<IBooleanParameter>("XAutoScalingAmpVsTime");

				// A change to the time reference value, per-division value or reference position
				// goes to XScale_Changed; the auto-scaling flag has its own handler so that
				// switching it triggers a rescale.
				xRefValueAmpVsTime.AfterValueChanged += m_XScale_ChangedHandler;
				xScaleDivAmpVsTime.AfterValueChanged += m_XScale_ChangedHandler;
				xRefPositionAmpVsTime.AfterValueChanged += m_XScale_ChangedHandler;
				xAutoScalingAmpVsTime.AfterValueChanged += m_XAutoScale_ChangedHandler;

				IDoubleParameter xRefValueAmpVsDistance;
				IDoubleParameter xScaleDivAmpVsDistance;
				xRefValueAmpVsDistance = m_data.SafeGet<IDoubleParameter>("XRefValueAmpVsDistance");
				xScaleDivAmpVsDistance = m_data.SafeGet<IDoubleParameter>("XScaleDivAmpVsDistance");
				// Distance parameters share the same handler because AdjustXScale picks time or
				// distance parameters from XScaleTypeForCirView when it runs.
				xRefValueAmpVsDistance.AfterValueChanged += m_XScale_ChangedHandler;
				xScaleDivAmpVsDistance.AfterValueChanged += m_XScale_ChangedHandler;

				IEnumParameter xScaleAmpVsDistance;
				xScaleAmpVsDistance = m_data.SafeGet<IEnumParameter>("XScaleTypeForCirView");
				// Switching between time and distance needs a full redraw, not only a rescale,
				// because the axis title, scale labels and peak X values all change.
				xScaleAmpVsDistance.AfterValueChanged += this.m_ScaleTypeValueChanged;

				IDoubleParameter yRefValueLogAMPVsTime;
				IDoubleParameter yScaleDivLogAMPVsTime;
				IEnumParameter yRefPositionLogAMPVsTime;
				IBooleanParameter yAutoScalingLogAMPVsTime;

				yRefValueLogAMPVsTime = m_data.SafeGet<IDoubleParameter>("YRefValueLogAMPVsTime");
				yScaleDivLogAMPVsTime = m_data.SafeGet<IDoubleParameter>("YScaleDivLogAMPVsTime");
				yRefPositionLogAMPVsTime = m_data.SafeGet<IEnumParameter>("YRefPositionLogAMPVsTime");
				yAutoScalingLogAMPVsTime = m_data.SafeGet<IBooleanParameter>("YAutoScalingLogAMPVsTime");

				yRefValueLogAMPVsTime.AfterValueChanged += m_YScale_ChangedHandler;
				yScaleDivLogAMPVsTime.AfterValueChanged += m_YScale_ChangedHandler;
				yRefPositionLogAMPVsTime.AfterValueChanged += m_YScale_ChangedHandler;
				yAutoScalingLogAMPVsTime.AfterValueChanged += m_YAutoScale_ChangedHandler;

				// Method-group subscriptions; ControlInactivate removes them with equal delegates
				// for the same instance and method.
				m_PeakLimit.AfterValueChanged += this.DisplayLineValueChanged;
				m_PeakLimitState.AfterValueChanged += this.DisplayLineStateChanged;
			}
		}

		/// <summary>
		/// Must remove exactly the handlers ControlActivate added, or the parameters keep calling
		/// into this control.
		/// </summary>
		public void ControlInactivate()
		{
			IBooleanParameter dirtyMarker =
				m_data.SafeGet<IBooleanParameter>("DirtyMarker");
			dirtyMarker.AfterValueChanged -= m_dirtyMarkerHandler;
			

			//Throw away the trace buffers so memory can be released.
			m_traceVec = null;

			// Skipped when ControlActivate has not subscribed, so an unmatched call does not try
			// to remove absent handlers.
			if (m_eventCount != 0) 
			{
				m_eventCount--;
				IDoubleParameter xRefValueAmpVsTime;
				IDoubleParameter xScaleDivAmpVsTime;
				IEnumParameter xRefPositionAmpVsTime;
				IBooleanParameter xAutoScalingAmpVsTime;

				xRefValueAmpVsTime = m_data.SafeGet<IDoubleParameter>("XRefValueAmpVsTime");
				xScaleDivAmpVsTime = m_data.SafeGet<IDoubleParameter>("XScaleDivAmpVsTime");
				xRefPositionAmpVsTime = m_data.SafeGet<IEnumParameter>("XRefPositionAmpVsTime");
				xAutoScalingAmpVsTime = m_data.SafeGet<IBooleanParameter>("XAutoScalingAmpVsTime");

				xRefValueAmpVsTime.AfterValueChanged -= m_XScale_ChangedHandler;
				xScaleDivAmpVsTime.AfterValueChanged -= m_XScale_ChangedHandler;
				xRefPositionAmpVsTime.AfterValueChanged -= m_XScale_ChangedHandler;
				xAutoScalingAmpVsTime.AfterValueChanged -= m_XAutoScale_ChangedHandler;

				IDoubleParameter xRefValueAmpVsDistance;
				IDoubleParameter xScaleDivAmpVsDistance;
				xRefValueAmpVsDistance = m_data.SafeGet<IDoubleParameter>("XRefValueAmpVsDistance");
				xScaleDivAmpVsDistance = m_data.SafeGet<IDoubleParameter>("XScaleDivAmpVsDistance");
				xRefValueAmpVsDistance.AfterValueChanged -= m_XScale_ChangedHandler;
				xScaleDivAmpVsDistance.AfterValueChanged -= m_XScale_ChangedHandler;

				IEnumParameter xScaleAmpVsDistance;
				xScaleAmpVsDistance = m_data.SafeGet<IEnumParameter>("XScaleTypeForCirView");
				xScaleAmpVsDistance.AfterValueChanged -= this.m_ScaleTypeValueChanged;

				IDoubleParameter yRefValueLogAMPVsTime;
				IDoubleParameter yScaleDivLogAMPVsTime;
				IEnumParameter yRefPositionLogAMPVsTime;
				IBooleanParameter yAutoScalingLogAMPVsTime;

				yRefValueLogAMPVsTime = m_data.SafeGet<IDoubleParameter>("YRefValueLogAMPVsTime");
				yScaleDivLogAMPVsTime = m_data.SafeGet<IDoubleParameter>("YScaleDivLogAMPVsTime");
				yRefPositionLogAMPVsTime = m_data.SafeGet<IEnumParameter>("YRefPositionLogAMPVsTime");
				yAutoScalingLogAMPVsTime = m_data.SafeGet<IBooleanParameter>("YAutoScalingLogAMPVsTime");

				yRefValueLogAMPVsTime.AfterValueChanged -= m_YScale_ChangedHandler;
				yScaleDivLogAMPVsTime.AfterValueChanged -= m_YScale_ChangedHandler;
				yRefPositionLogAMPVsTime.AfterValueChanged -= m_YScale_ChangedHandler;
				yAutoScalingLogAMPVsTime.AfterValueChanged -= m_YAutoScale_ChangedHandler;

				m_PeakLimit.AfterValueChanged -= this.DisplayLineValueChanged;
				m_PeakLimitState.AfterValueChanged -= this.DisplayLineStateChanged;
				
			}
		}

		/// <summary>
		/// Full refresh, run after new results and on time/distance switches; XScaleType_Changed
		/// invokes it through SafeBeginInvoke.
		/// </summary>
		public void DrawResults()
		{
			if (((IDataObject)m_data.SafeGet<IEnumParameter>("XScaleTypeForCirView")).Value.Equals(XScaleTypeForCIR.Time))
			{
				m_AmpVsTimeGraph.XAxisTitle.Text = "Time";
			}
			else
			{
				m_AmpVsTimeGraph.XAxisTitle.Text = "Distance";
			}
			// The Mode enum's integer value is used directly as the sample count; ScaleX and the
			// peak methods repeat the same cast, so their lengths agree.
			m_traceLength = (int)((IDataObject)m_data.SafeGet<IEnumParameter>("Mode")).Value;
			// Has to come after m_traceLength is set, because it only copies when the response
			// holds at least that many samples.
			OnTraceUpdated();
			m_AmpVsTimeGraph.CData[0].SegCount = m_traceLength;
			m_AmpVsTimeGraph.CDraw.SetGraphType(m_GraphDrawType);
			m_AmpVsTimeGraph.CDraw.ShapeSize = 30;
			m_AmpVsTimeGraph.CDraw.SetSymTypes(m_SymbolDrawType);
			m_AmpVsTimeGraph.CDraw.LineWidth = m_LineWidth;
			m_AmpVsTimeGraph.CScale.IsAvgCalc = true;
			m_AmpVsTimeGraph.CDraw.AvgColor = m_AmpVsTimeGraph.Themes.NormalAnnotColor;
			m_AmpVsTimeGraph.CDraw.AvgLineWidth = 1.5f;
			m_AmpVsTimeGraph.CData.PointsPerSymbol = 1;
			m_AmpVsTimeGraph.CData.XPointsPerSymbol = 1;


			// m_traceVec is non-null here unless ReleaseResources or ControlInactivate cleared it
			// and OnTraceUpdated could not refill it.
			if (m_traceVec != null)
			{
				m_AmpVsTimeGraph.Traces[ 0 ].NumValidPoints = m_traceLength;
			}

		    // && binds tighter than ||, so the trace is hidden when InvalidLCH is set, or when the
		    // measurement type is Default and IsFrameSync is false; otherwise it is shown.
		    if (((IParameter<bool>)m_data.SafeGet<IBooleanParameter>("InvalidLCH")).Value
		        || ((IDataObject) m_data.SafeGet<IEnumParameter>("EVM Meas Type")).Value.Equals(enumEVMMeasType.Default)
		        && !((IParameter<bool>) m_data.SafeGet<IBooleanParameter>("IsFrameSync")).Value)
			{
				m_AmpVsTimeGraph.Traces[0].On = false;
			}
			else
			{
				m_AmpVsTimeGraph.Traces[0].On = true;
			}

			// Both scales are recomputed on every draw; in auto mode this also rewrites the
			// reference and per-division parameters.
			ScaleX();
			ScaleY();

            // The peak table is rebuilt only for a valid, non-empty trace with PeakTableOn set;
            // otherwise the previous peak annotations stay as they were.
            if ((!((IParameter<bool>)m_data.SafeGet<IBooleanParameter>("InvalidLCH")).Value)
                && m_traceVec != null
                && (m_traceVec.Length != 0)
                && ((IParameter<bool>)m_data.SafeGet<IBooleanParameter>("PeakTableOn")).Value)			
			{
				UpdatePeakTableView();
			}

			m_AmpVsTimeGraph.DrawBarGraphEVM.ArrowMarginPercent = 1;
			m_AmpVsTimeGraph.DrawBarGraphEVM.X = 0;

			// Bar and bar-graph visibility both follow the same Bar Graph On parameter.
			m_AmpVsTimeGraph.DrawBarGraphEVM.BarVisible = ((IParameter<bool>)m_data.SafeGet<IBooleanParameter>("Bar Graph On")).Value;
			m_AmpVsTimeGraph.DrawBarGraphEVM.Visible = ((IParameter<bool>)m_data.SafeGet<IBooleanParameter>("Bar Graph On")).Value;
			m_AmpVsTimeGraph.DrawBarGraphEVM.ArrowVisible = false;
			m_AmpVsTimeGraph.DrawBarGraphEVM.BarLeftText = "-CP";
			m_AmpVsTimeGraph.DrawBarGraphEVM.BarRightText = "CP";

			m_AmpVsTimeGraph.DrawBarGraphEVM.DispBW = 1.024E-4;

			// Repeats what the display-line handlers do, so a redraw picks up values that changed
			// while the control was inactive.
			m_AmpVsTimeGraph.DisplayLine.Visible = ((IParameter<bool>)m_PeakLimitState).Value;
			m_AmpVsTimeGraph.DisplayLine.Value = ((IParameter<double>)m_PeakLimit).Value;

			m_AmpVsTimeGraph.DisplayLine.Label.FormatedString =
				m_PeakLimit.FormattedValue;

			m_AmpVsTimeGraph.PkThreshLine.Visible = ((IParameter<bool>)m_data.SafeGet<IBooleanParameter>("PeakThreshLineState")).Value;
			// The excursion band is shown only together with the threshold line; with the line
			// visible, PkThresholdChanged copies the current threshold and excursion values into
			// the annotations.
			if (!m_AmpVsTimeGraph.PkThreshLine.Visible)
				m_AmpVsTimeGraph.PeakExcDisplay.Visible = false;
			else
			{
				m_AmpVsTimeGraph.PeakExcDisplay.Visible = ((IParameter<bool>)m_data.SafeGet<IBooleanParameter>("PeakExcursionOn")).Value;
				PkThresholdChanged(this, null);
			}
			m_AmpVsTimeGraph.RefreshAnnotation = true;

		    // MER annotations are hidden if either screen or system annotations are off.
		    if (!((IParameter<bool>)m_data.SafeGet<IBooleanParameter>("ScreenAnnotState")).Value ||
		        !((IParameter<bool>) m_data.SafeGet<IBooleanParameter>("SystemAnnotations")).Value)
		    {
		        m_AmpVsTimeGraph.MerLabel.Visible = false;
		        m_AmpVsTimeGraph.MerValue.Visible = false;
		        m_AmpVsTimeGraph.MerUnit.Visible = false;
		    }
		    else
		    {
		        m_AmpVsTimeGraph.MerLabel.Visible = true;
		        m_AmpVsTimeGraph.MerValue.Visible = true;
		        m_AmpVsTimeGraph.MerUnit.Visible = true;
		    }
		    // The parameter is only checked for presence; the text comes from
		    // Utilities.GetFormattedValue with the MER key.
		    IDoubleParameter mer = m_data.SafeGet<IDoubleParameter>("MER");
		    if (mer != null)
		    {
		        m_AmpVsTimeGraph.MerValue.Text = string.Format("{0:S}",
		            Utilities.GetFormattedValue(m_data, "MER"));
		    }
		    else
		    {
		        m_AmpVsTimeGraph.MerValue.Text = "---";
		    }
		}

		/// <summary>
		/// Copies the first m_traceLength samples of ChanelAmpResponse into m_traceVec and hands
		/// them to trace 0. If the entry is missing or shorter than m_traceLength, nothing is
		/// copied and the graph keeps its previous data.
		/// </summary>
		private void OnTraceUpdated()
		{
			SAListParameter<float> channelTrace = null;
			if (m_data.Contains("ChanelAmpResponse"))
			{
				channelTrace = m_data.SafeGet<SAListParameter<float>>("ChanelAmpResponse");
			}

			if (channelTrace != null && channelTrace.Value.Length >= m_traceLength)
			{
				// Samples are evenly spaced across 0.0004096 and centred on zero: with 1024
				// samples dxValue is 4e-7 and xOffset is -2.048e-4, so the last sample lands at
				// 2.044e-4.
				double dxValue = 0.0004096 / m_traceLength;
				double xOffset = -dxValue*m_traceLength/2;

				// Reuses the buffer when the length is unchanged, avoiding a new allocation on
				// every draw.
				if (m_traceVec == null || m_traceVec.Length != m_traceLength)
				{
					m_traceVec = new Agilent.Common.MemoryManager.SpannedArray<float>(m_traceLength);
				}
				
				for (int i = 0; i < m_traceLength; i++)
					m_traceVec[i] = channelTrace.Value[i];

				//Provide the curve data for the graph
				m_AmpVsTimeGraph.Traces[ 0 ].Update(
					xOffset, dxValue, m_traceVec, m_traceLength, m_traceLength);
			}

		}

		//Peak table related methods
		private void DisplayLineStateChanged(object sender, System.EventArgs e)
		{
			// Only toggles the line; its value and label are kept current by
			// DisplayLineValueChanged and DrawResults.
			m_AmpVsTimeGraph.DisplayLine.Visible = ((IParameter<bool>) m_PeakLimitState).Value;
			m_AmpVsTimeGraph.RefreshAnnotation = true;
		}

		/// <summary>
		/// Changes the y position of the display line based on the new value of Display Line
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DisplayLineValueChanged(object sender, System.EventArgs e)
		{
			m_AmpVsTimeGraph.DisplayLine.Value = ((IParameter<double>) m_PeakLimit).Value;
			m_AmpVsTimeGraph.DisplayLine.Label.FormatedString =
				m_PeakLimit.FormattedValue;

			//If the display line is on then refresh it.
			if (m_AmpVsTimeGraph.DisplayLine.Visible)
				m_AmpVsTimeGraph.RefreshAnnotation = true;
		}

		/// <summary>
		/// Called from DrawResults after PkThreshLine.Visible has been set, and returns early when
		/// the line is hidden. PeakThreshold is read twice, once for the value and once for its
		/// formatted label.
		/// </summary>
		private void PkThresholdChanged(object sender, System.EventArgs e)
		{
			if (!m_AmpVsTimeGraph.PkThreshLine.Visible)
				return;
			m_AmpVsTimeGraph.PkThreshLine.Value = m_data.SafeGet<IRelativeAmplitudeParameter>("PeakThreshold").Value;
			m_AmpVsTimeGraph.PkThreshLine.Label.FormatedString =
				m_data.SafeGet<IRelativeAmplitudeParameter>("PeakThreshold").FormattedValue;
			// The excursion band is anchored on the threshold, so it is refreshed whenever the
			// threshold is.
			PkExcursionChanged(sender, e);
			//If the threshold line is on then refresh it.
			if (m_AmpVsTimeGraph.PkThreshLine.Visible)
				m_AmpVsTimeGraph.RefreshAnnotation = true;
		}

		/// <summary>
		/// The band spans from the threshold to threshold plus excursion: with a threshold of -40
		/// and an excursion of 6 it covers -40 to -34 and is labelled with the excursion's
		/// formatted value.
		/// </summary>
		private void PkExcursionChanged(object sender, System.EventArgs e)
		{
			if (m_data.SafeGet<IRelativeAmplitudeParameter>("PeakExcursion") == null)
				return;
			m_AmpVsTimeGraph.PeakExcDisplay.TopY = ((IParameter<double>)m_data.SafeGet<IRelativeAmplitudeParameter>("PeakThreshold")).Value +
				((IParameter<double>)m_data.SafeGet<IRelativeAmplitudeParameter>("PeakExcursion")).Value;
			m_AmpVsTimeGraph.PeakExcDisplay.BottomwY = ((IParameter<double>)m_data.SafeGet<IRelativeAmplitudeParameter>("PeakThreshold")).Value;
			m_AmpVsTimeGraph.PeakExcDisplay.Label.FormatedString =
				((IParameter<double>)m_data.SafeGet<IRelativeAmplitudeParameter>("PeakExcursion")).FormattedValue;

			//If the excursion display is on then refresh it.
			if (m_AmpVsTimeGraph.PeakExcDisplay.Visible)
				m_AmpVsTimeGraph.RefreshAnnotation = true;
		}

		#region Scale handling methods
		/// <summary>
		/// Updates the peak table view's domain flag and redraws everything, since axis title,
		/// scale and peak X values all depend on the time/distance choice.
		/// </summary>
		public void XScaleType_Changed(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(this, delegate
				{
					
					if (((IDataObject)m_data.SafeGet<IEnumParameter>("XScaleTypeForCirView")).Value.Equals(XScaleTypeForCIR.Time))
					{
						m_ParentDisplay.PeakTableView.IsFreqDomain = false;
					}
					else
					{
						m_ParentDisplay.PeakTableView.IsFreqDomain = true;
					}
					//Update the scale when Time/Distance scale switches
					DrawResults();
				});
		}

		/// <summary>
		/// Handles edits to the reference value, per-division value or reference position in either
		/// time or distance mode.
		/// </summary>
		public void XScale_Changed(object sender, EventArgs e)
		{
			IBooleanParameter xAutoScalingAmpVsTime;
			xAutoScalingAmpVsTime = m_data.SafeGet<IBooleanParameter>("XAutoScalingAmpVsTime");

			// The test is made on the sender's string form: when it contains an s or an m, the
			// change is treated as a manual edit of the X scale.
			if (sender.ToString().Contains("s") || sender.ToString().Contains("m")) 
			{	

				//turn off Auto Scaling since the X Scale has been updated by user
				if (xAutoScalingAmpVsTime.Value)
				{
					// The auto-scaling handler is detached while the flag is cleared so clearing
					// it does not post a second AdjustXScale; it is reattached straight after.
					xAutoScalingAmpVsTime.AfterValueChanged -= this.m_XAutoScale_ChangedHandler;
					xAutoScalingAmpVsTime.Value=false;
					xAutoScalingAmpVsTime.AfterValueChanged+= this.m_XAutoScale_ChangedHandler;
				}
			}		
			
			// Rescales from the stored reference and per-division values through SafeBeginInvoke.
			ControlsHelper.SafeBeginInvoke(this, delegate
				{
					AdjustXScale();
				});
		}

		// When auto-scaling is reenabled update the scales.
		public void XAutoScale_Changed(object sender, EventArgs e)
		{
			// Uses the stored reference and per-division values; the auto-computed X range is
			// written by ScaleX, which DrawResults calls.
			ControlsHelper.SafeBeginInvoke(this, delegate
				{
					AdjustXScale();
				});
		}

		public void YScale_Changed(object sender, EventArgs e)
		{
			IBooleanParameter yAutoScalingLogAMPVsTime;
			yAutoScalingLogAMPVsTime = m_data.SafeGet<IBooleanParameter>("YAutoScalingLogAMPVsTime");

			// An edit is treated as manual when the sender's string form contains dB; the same
			// detach, set and reattach step as in XScale_Changed clears auto-scaling without
			// entering YAutoScale_Changed.
			if (sender.ToString().Contains("dB"))
			{
				if( yAutoScalingLogAMPVsTime.Value )
				{
					//turn off Auto Scaling since the Y Scale has been updated by user
					yAutoScalingLogAMPVsTime.AfterValueChanged -= this.m_YAutoScale_ChangedHandler;
					yAutoScalingLogAMPVsTime.Value=false;
					yAutoScalingLogAMPVsTime.AfterValueChanged+= this.m_YAutoScale_ChangedHandler;
				}
			}


			ControlsHelper.SafeBeginInvoke(this, delegate
				{
					AdjustYScale();
				});
		}

		// When auto-scaling is reenabled update the scales.
		public void YAutoScale_Changed(object sender, EventArgs e)
		{
		    // Goes through ScaleY, which recomputes the auto range when the flag is on and
		    // otherwise falls back to AdjustYScale.
		    ControlsHelper.SafeBeginInvoke(this, delegate
		    {
		                ScaleY();
		    });

		}


		/// <summary>
		/// In auto mode computes the full trace span and writes it back as reference and
		/// per-division values; in manual mode defers to AdjustXScale. The graph's x range is in
		/// seconds in both modes.
		/// </summary>
		private void ScaleX()
		{
			IBooleanParameter xAutoScalingAmpVsTime;
			xAutoScalingAmpVsTime = m_data.SafeGet<IBooleanParameter>("XAutoScalingAmpVsTime");
			if( xAutoScalingAmpVsTime.Value )
			{
				IDoubleParameter xRefValueAmpVsTime;
				IDoubleParameter xScaleDivAmpVsTime;
				IEnumParameter xRefPositionAmpVsTime;

				xRefPositionAmpVsTime = m_data.SafeGet<IEnumParameter>("XRefPositionAmpVsTime");

				if (((IDataObject)m_data.SafeGet<IEnumParameter>("XScaleTypeForCirView")).Value.Equals(XScaleTypeForCIR.Time))
				{
					xRefValueAmpVsTime = m_data.SafeGet<IDoubleParameter>("XRefValueAmpVsTime");
					xScaleDivAmpVsTime = m_data.SafeGet<IDoubleParameter>("XScaleDivAmpVsTime");

					// Integer division by 2 is used for both ends, so the range is not symmetric:
					// it ends one sample short of the positive half.
					int traceLength = (int)((IDataObject)m_data.SafeGet<IEnumParameter>("Mode")).Value;

					// Example with 1024 samples: dxValue 4e-7, xOffset -2.048e-4, xScaleMax
					// 2.044e-4, so labels read -204.8 us and 204.4 us and each of the ten
					// divisions is 4.092e-5.
					double dxValue = 0.0004096 / traceLength;
					double xOffset = -traceLength / 2 * dxValue;
					double xScaleMax = ((traceLength / 2) - 1) * dxValue;
					m_AmpVsTimeGraph.SetUpXRange(xOffset, xScaleMax);

					double UnitVal1 = xOffset;
					double UnitVal2 = xScaleMax;
					string unit1 = "s";
					string unit2 = "s";


					GetValue_Unit(ref UnitVal1, ref unit1);
					GetValue_Unit(ref UnitVal2, ref unit2);


					m_AmpVsTimeGraph.XLeftText.Value = UnitVal1;
					m_AmpVsTimeGraph.XRightText.Value = UnitVal2;
					m_AmpVsTimeGraph.XLeftText.Unit = unit1;
					m_AmpVsTimeGraph.XRightText.Unit = unit2;


					// The enum is read through its integer value, which is used below as a
					// division count from the left edge.
					int referencePosition = (int)(XRefPositionAmpVsTime)xRefPositionAmpVsTime.Value;

					// Handlers are detached for these writes so they do not reach XScale_Changed,
					// which could switch auto-scaling off again.
					xRefValueAmpVsTime.AfterValueChanged -= this.m_XScale_ChangedHandler;
					xScaleDivAmpVsTime.AfterValueChanged -= this.m_XScale_ChangedHandler;
					xScaleDivAmpVsTime.Value = (xScaleMax - xOffset) / 10.0;
					// Position value 5 puts the reference at sample traceLength/2, which is time
					// zero; other values put it that many divisions right of the left edge, e.g. 2
					// gives -2.048e-4 + 2 * 4.092e-5 = -1.2296e-4 for 1024 samples.
					if (referencePosition == 5)
					{
						xRefValueAmpVsTime.Value = (xOffset + (traceLength / 2)*dxValue);
					}
					else
					{
						xRefValueAmpVsTime.Value = xOffset + xScaleDivAmpVsTime.Value * referencePosition;
					}
					xRefValueAmpVsTime.AfterValueChanged += this.m_XScale_ChangedHandler;
					xScaleDivAmpVsTime.AfterValueChanged += this.m_XScale_ChangedHandler;


				}

				else
				{
					IDoubleParameter xRefValueAmpVsDistance;
					IDoubleParameter xScaleDivAmpVsDistance;

					xRefValueAmpVsDistance = m_data.SafeGet<IDoubleParameter>("XRefValueAmpVsDistance");
					xScaleDivAmpVsDistance = m_data.SafeGet<IDoubleParameter>("XScaleDivAmpVsDistance");

					int traceLength = (int)((IDataObject)m_data.SafeGet<IEnumParameter>("Mode")).Value;
					double dxValue = 0.0004096 / traceLength;
					double xOffset = -traceLength / 2 * dxValue;
					double xScaleMax = ((traceLength / 2) - 1) * dxValue;

					// Same span as the time branch, converted to metres only for the labels: with
					// 1024 samples the ends are -61440 m and 61320 m, shown as -61.44 km and 61.32
					// km.
					double UnitVal1 = xOffset*SpeedOfLight;
					double UnitVal2 = xScaleMax*SpeedOfLight;
					string unit1 = "m";
					string unit2 = "m";


					GetDistanceValue_Unit(ref UnitVal1, ref unit1);
					GetDistanceValue_Unit(ref UnitVal2, ref unit2);

					m_AmpVsTimeGraph.SetUpXRange(xOffset, xScaleMax);
					m_AmpVsTimeGraph.XLeftText.Value = UnitVal1;
					m_AmpVsTimeGraph.XRightText.Value = UnitVal2;

					m_AmpVsTimeGraph.XLeftText.Unit = unit1;
					m_AmpVsTimeGraph.XRightText.Unit = unit2;

					int referencePosition = (int)(XRefPositionAmpVsTime)xRefPositionAmpVsTime.Value;

					xRefValueAmpVsDistance.AfterValueChanged -= this.m_XScale_ChangedHandler;
					xScaleDivAmpVsDistance.AfterValueChanged -= this.m_XScale_ChangedHandler;
					// The per-division value is in metres; with 1024 samples it is 4.092e-4 * 3e8
					// / 10 = 12276 m.
					xScaleDivAmpVsDistance.Value = (xScaleMax - xOffset) * SpeedOfLight / 10.0;
					if (referencePosition == 5)
					{
						// The centre case again lands on zero distance; other positions count
						// divisions of the metre value from the left edge.
						xRefValueAmpVsDistance.Value = (xOffset * SpeedOfLight + (traceLength / 2)*dxValue* SpeedOfLight);
					}
					else
					{
						xRefValueAmpVsDistance.Value = xOffset*SpeedOfLight + xScaleDivAmpVsDistance.Value * referencePosition;
					}
					xRefValueAmpVsDistance.AfterValueChanged += this.m_XScale_ChangedHandler;
					xScaleDivAmpVsDistance.AfterValueChanged += this.m_XScale_ChangedHandler;

				}

				// Both refresh levels are requested after the range changes, as in AdjustXScale
				// and AdjustYScale.
				m_AmpVsTimeGraph.Refresh(RefreshType.HIGH);
				m_AmpVsTimeGraph.Refresh(RefreshType.LOW);
			}
			else
			{
				AdjustXScale();
			}
		}

		/// <summary>
		/// Forces a log Y axis, then in auto mode sets the range from the display line and writes
		/// back the Y reference and per-division values; in manual mode sets a manual Y style and
		/// defers to AdjustYScale.
		/// </summary>
		private void ScaleY()
		{
			IBooleanParameter yAutoScalingLogAMPVsTime = m_data.SafeGet<IBooleanParameter>("YAutoScalingLogAMPVsTime");

			m_AmpVsTimeGraph.CScale.YCoordinate = YCoordType.LOG;			
		
			if (yAutoScalingLogAMPVsTime.Value)
			{
			    IDoubleParameter yRefValueLogAMPVsTime = m_data.SafeGet<IDoubleParameter>("YRefValueLogAMPVsTime");
                IDoubleParameter yScaleDivLogAMPVsTime = m_data.SafeGet<IDoubleParameter>("YScaleDivLogAMPVsTime");
                IEnumParameter yRefPositionLogAMPVsTime = m_data.SafeGet<IEnumParameter>("YRefPositionLogAMPVsTime");

			    // With no trace buffer the auto range is left unchanged and no refresh is made.
			    if (m_traceVec == null)
			    {
			        return;
			    }

					double maxVal;
					double minVal;
					
						int position = (int)(YRefPosition)yRefPositionLogAMPVsTime.Value;

					// The auto range ignores the trace values: top is fixed at 5 and bottom is 10
					// below the display line. With a display line of -30 the range is -40 to 5,
					// each division 4.5, and a reference position of 2 gives a reference of 5 - 9
					// = -4.
					maxVal = 5.0;
					minVal = ((IParameter<double>) m_PeakLimit).Value - 10.0;
					m_AmpVsTimeGraph.SetUpYRange(minVal, maxVal);

					// Detached during the write-back so these writes do not call YScale_Changed.
					yRefValueLogAMPVsTime.AfterValueChanged -= this.m_YScale_ChangedHandler;
					yScaleDivLogAMPVsTime.AfterValueChanged -= this.m_YScale_ChangedHandler;
					yScaleDivLogAMPVsTime.Value = (maxVal - minVal) / 10.0;
					yRefValueLogAMPVsTime.Value = (maxVal -
												   yScaleDivLogAMPVsTime.Value * position);
					yRefValueLogAMPVsTime.AfterValueChanged += this.m_YScale_ChangedHandler;
					yScaleDivLogAMPVsTime.AfterValueChanged += this.m_YScale_ChangedHandler;

					UpdateYrefAnnot();

				
				m_AmpVsTimeGraph.Refresh(RefreshType.HIGH);
				m_AmpVsTimeGraph.Refresh(RefreshType.LOW);
			}
			else
			{
				// Manual style is set before AdjustYScale applies the stored reference and
				// per-division values.
				m_AmpVsTimeGraph.CScale.YStyle = YAxisType.MANUAL;
				AdjustYScale();
			}
		}

		/// <summary>
		/// Builds the x range from the stored reference value, per-division value and reference
		/// position, with ten divisions making up the width.
		/// </summary>
		private void AdjustXScale()
		{
			IDoubleParameter xRefValueAmpVsTime;
			IDoubleParameter xScaleDivAmpVsTime;
			IEnumParameter xRefPositionAmpVsTime;

			xRefPositionAmpVsTime = m_data.SafeGet<IEnumParameter>("XRefPositionAmpVsTime");
			if (((IDataObject)m_data.SafeGet<IEnumParameter>("XScaleTypeForCirView")).Value.Equals(XScaleTypeForCIR.Time))
			{
				
				xRefValueAmpVsTime = m_data.SafeGet<IDoubleParameter>("XRefValueAmpVsTime");
				xScaleDivAmpVsTime = m_data.SafeGet<IDoubleParameter>("XScaleDivAmpVsTime");
				

				double xMinVal, xMaxVal;
				XRefPosition referencePosition = (XRefPosition)xRefPositionAmpVsTime.Value;

				// Example with a reference of 0 and 2e-5 per division: Left gives 0 to 2e-4,
				// Center -1e-4 to 1e-4, Right -2e-4 to 0.
				switch (referencePosition)
				{
					case XRefPosition.Left:
						xMinVal = xRefValueAmpVsTime.Value;
						xMaxVal = xMinVal + xScaleDivAmpVsTime.Value * 10.0;
						break;
					case XRefPosition.Center:
						xMinVal = xRefValueAmpVsTime.Value - xScaleDivAmpVsTime.Value * 5.0;
						xMaxVal = xMinVal + xScaleDivAmpVsTime.Value * 10.0;
						break;
					case XRefPosition.Right:
						xMinVal = xRefValueAmpVsTime.Value - xScaleDivAmpVsTime.Value * 10.0;
						xMaxVal = xRefValueAmpVsTime.Value;
						break;
					default:
						// Any other position falls back to a fixed range of -420 to 420, used as
						// seconds here and as metres in the distance branch.
						xMinVal = -420.0;
						xMaxVal = 420.0;
						break;
				}
				m_AmpVsTimeGraph.SetUpXRange(xMinVal, xMaxVal);

				double UnitVal1 = xMinVal;
				double UnitVal2 = xMaxVal;
				string unit1 = "s";
				string unit2 = "s";


				GetValue_Unit(ref UnitVal1, ref unit1);
				GetValue_Unit(ref UnitVal2, ref unit2);
				m_AmpVsTimeGraph.XLeftText.Value = UnitVal1;
				m_AmpVsTimeGraph.XRightText.Value = UnitVal2;
				m_AmpVsTimeGraph.XLeftText.Unit = unit1;
				m_AmpVsTimeGraph.XRightText.Unit = unit2;

			}

			else
			{
				// The locals keep their time-mode names but hold the distance parameters here, so
				// values are in metres.
				xRefValueAmpVsTime = m_data.SafeGet<IDoubleParameter>("XRefValueAmpVsDistance");
				xScaleDivAmpVsTime = m_data.SafeGet<IDoubleParameter>("XScaleDivAmpVsDistance");

				double xMinVal, xMaxVal;
				XRefPosition referencePosition = (XRefPosition)xRefPositionAmpVsTime.Value;

				switch (referencePosition)
				{
					case XRefPosition.Left:
						xMinVal = xRefValueAmpVsTime.Value;
						xMaxVal = xMinVal + xScaleDivAmpVsTime.Value * 10.0;
						break;
					case XRefPosition.Center:
						xMinVal = xRefValueAmpVsTime.Value - xScaleDivAmpVsTime.Value * 5.0;
						xMaxVal = xMinVal + xScaleDivAmpVsTime.Value * 10.0;
						break;
					case XRefPosition.Right:
						xMinVal = xRefValueAmpVsTime.Value - xScaleDivAmpVsTime.Value * 10.0;
						xMaxVal = xRefValueAmpVsTime.Value;
						break;
					default:
						xMinVal = -420.0;
						xMaxVal = 420.0;
						break;
				}
				// The graph axis stays in seconds, so the metre range is divided by SpeedOfLight;
				// e.g. -61440 to 61440 m becomes -2.048e-4 to 2.048e-4 s.
				m_AmpVsTimeGraph.SetUpXRange(xMinVal / SpeedOfLight, xMaxVal / SpeedOfLight);

				double UnitVal1 = xMinVal;
				double UnitVal2 = xMaxVal;
				string unit1 = "m";
				string unit2 = "m";


				GetDistanceValue_Unit(ref UnitVal1, ref unit1);
				GetDistanceValue_Unit(ref UnitVal2, ref unit2);
				m_AmpVsTimeGraph.XLeftText.Value = UnitVal1;
				m_AmpVsTimeGraph.XRightText.Value = UnitVal2;
				m_AmpVsTimeGraph.XLeftText.Unit = unit1;
				m_AmpVsTimeGraph.XRightText.Unit = unit2;

			}



			m_AmpVsTimeGraph.Refresh(RefreshType.HIGH);
            m_AmpVsTimeGraph.Refresh(RefreshType.LOW);
		}

		/// <summary>
		/// Applies the stored Y reference, per-division value and reference position through
		/// GraphScale.AdjustYScale on a log axis, then updates the reference annotation.
		/// </summary>
		private void AdjustYScale()
		{

			IDoubleParameter yRefValueLogAMPVsTime = m_data.SafeGet<IDoubleParameter>("YRefValueLogAMPVsTime");
            IDoubleParameter yScaleDivLogAMPVsTime = m_data.SafeGet<IDoubleParameter>("YScaleDivLogAMPVsTime");
            IEnumParameter yRefPositionLogAMPVsTime = m_data.SafeGet<IEnumParameter>("YRefPositionLogAMPVsTime");


            m_AmpVsTimeGraph.CScale.YCoordinate = YCoordType.LOG;					

					GraphScale.AdjustYScale(m_AmpVsTimeGraph, yRefValueLogAMPVsTime.Value,
				                            yScaleDivLogAMPVsTime.Value, (YRefPosition)yRefPositionLogAMPVsTime.Value);

				UpdateYrefAnnot();

			

			m_AmpVsTimeGraph.Refresh(RefreshType.HIGH);
            m_AmpVsTimeGraph.Refresh(RefreshType.LOW);
		}

		/// <summary>
		/// Shows the Y reference parameter's value in the graph's reference annotation with Percent
		/// as its unit type.
		/// </summary>
		private void UpdateYrefAnnot()
		{
			IDoubleParameter yRefValueLogAMPVsTime;
			yRefValueLogAMPVsTime = m_data.SafeGet<IDoubleParameter>("YRefValueLogAMPVsTime");
			m_AmpVsTimeGraph.YRef.UnitType = YUnitType.Percent;
			m_AmpVsTimeGraph.YRef.Value = yRefValueLogAMPVsTime.Value;
		}
		#endregion


		/// <summary>
		/// Shows or hides the dirty marker of the graph according to the DirtyMarker parameter.
		/// </summary>
		void dirtyMarker_ValueChanged(object sender, EventArgs e)
		{
			// The parameter is read inside the deferred delegate, so the marker shows the value
			// current when the delegate runs.
			ControlsHelper.SafeBeginInvoke(this, delegate
				{
					IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
					m_AmpVsTimeGraph.DirtyMarker.Visible = dirtyMarker.Value;
					m_AmpVsTimeGraph.Invalidate(false);
				});
		}

		/// <summary>
		/// Reads m_GraticuleOn when the deferred delegate runs rather than from the event
		/// arguments.
		/// </summary>
		public void OnGraticuleUpdated(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(this, delegate
				{
					m_AmpVsTimeGraph.GraticuleOn = m_GraticuleOn.Value;
				});
		}

		/// <summary>
		/// Rescales a value in seconds by magnitude: under about 1e-6 to ns, under 1e-3 to us,
		/// under 1 to ms. Values of 1 or more, and NaN, keep their value and the unit the caller
		/// passed, so callers preset it to s. Example: -2.048e-4 becomes -204.8 with us.
		/// </summary>
		private void GetValue_Unit(ref double val, ref string u)
		{
			if (Math.Abs(val) < 1.0000000000000002E-06)
			{
				val = val*1e9;
				u = ("ns");
			}
			else if (Math.Abs(val) < 1E-3)
			{
				val = val*1e6;
				u = ("us");
			}

			else if (Math.Abs(val) < 1.0)
			{
				val = val*1e3;
				u = ("ms");
			}
		}

		/// <summary>
		/// Switches metres to km at a magnitude of 1000 or more; smaller values stay in metres. NaN
		/// fails both tests and keeps the caller's value and unit. Example: 61320 becomes 61.32 km,
		/// 420 stays 420 m.
		/// </summary>
		private void GetDistanceValue_Unit(ref double val, ref string u)//distance display
		{
			if (Math.Abs(val) >= 1000)
			{
				val = val/1000;
				u = ("km");
			}
			else if (Math.Abs(val) < 1000)
			{
				val = val*1;
				u = ("m");
			}

			
		}
		//Peak Table related
		private void UpdatePeakTableView()
		{
			// Two ways to build the list: with peak excursion on, ParamPeakSearch finds candidates
			// and GenPeakList orders up to ten of them; otherwise SortPeakList takes the ten
			// highest samples directly and the threshold, if on, prunes them afterwards.
			if (((IParameter<bool>)m_data.SafeGet<IBooleanParameter>("PeakExcursionOn")).Value)
			{
				double peakExcursion = ((IParameter<double>)m_data.SafeGet<IRelativeAmplitudeParameter>("PeakExcursion")).Value;
				double peakThresh;

				//enable peak thresh
				if (((IParameter<bool>)m_data.SafeGet<IBooleanParameter>("PeakThresholdOn")).Value)
				{
					peakThresh = ((IParameter<double>)m_data.SafeGet<IRelativeAmplitudeParameter>("PeakThreshold")).Value;
				}
				else
				{
					// disable peak thresh
					peakThresh = double.MinValue;
				}
				// With the threshold off, double.MinValue is passed so no candidate is below it.
				m_paramPeakSearch.BuildPeakList(m_traceVec, peakExcursion, peakThresh);
				GenPeakList(m_traceVec, ref m_peakListX, ref m_peakListY);

			}
			else
			{
				// SortPeakList writes NaN into m_traceVec around each chosen peak.
				SortPeakList(m_traceVec, ref m_peakListX, ref m_peakListY);
				if (((IParameter<bool>)m_data.SafeGet<IBooleanParameter>("PeakThresholdOn")).Value)
				{
					PrunePeakList(ref m_peakListX, ref m_peakListY, ((IParameter<double>)m_data.SafeGet<IRelativeAmplitudeParameter>("PeakThreshold")).Value);
				}
			}

			// Pruning by the display line runs after either path, on top of any threshold pruning.
			if (((IParameter<bool>)m_data.SafeGet<IBooleanParameter>("DisplayLineState")).Value)
			{
				PrunePeakList(ref m_peakListX, ref m_peakListY, ((IParameter<double>)m_data.SafeGet<IRelativeAmplitudeParameter>("DisplayLineValue")).Value);
			}

			// Lists come out ordered by amplitude, highest first; a Time sort reorders them by
			// distance of X from zero.
			if (((EnumParameter<PkSortType>)m_peakSort).Value.Equals(PkSortType.Time))
			{
				SortListByAbsX(ref m_peakListX, ref m_peakListY);
			}

			// Copies entries into the graph's peak annotations until the first NaN X, so only the
			// leading run of valid entries is shown and numPeaks is their count.
			int numPeaks = 0;
			for (int cnt = 0; cnt < m_peakListX.Size; cnt++)
			{
				if (!double.IsNaN(((IParameter<double>)m_peakListX[cnt]).Value))
				{
					if (((IDataObject)m_data.SafeGet<IEnumParameter>("XScaleTypeForCirView")).Value.Equals(XScaleTypeForCIR.Time))
					{
						m_AmpVsTimeGraph.PeakAnnot.Peaks[cnt].X = ((IParameter<double>)m_peakListX[cnt]).Value;
					}
					else
					{
						// Distance X values are divided back into seconds because the graph axis
						// is in seconds.
						m_AmpVsTimeGraph.PeakAnnot.Peaks[cnt].X = ((IParameter<double>)m_peakListX[cnt]).Value/SpeedOfLight;
					}
					m_AmpVsTimeGraph.PeakAnnot.Peaks[cnt].Y = ((IParameter<double>)m_peakListY[cnt]).Value;
					numPeaks++;
				}
				else
				{
					numPeaks = cnt;
					break;
				}
			}
			m_AmpVsTimeGraph.PeakAnnot.NumPeaks = numPeaks;
			m_AmpVsTimeGraph.PeakAnnot.State = ((IParameter<bool>)m_data.SafeGet<IBooleanParameter>("PeakTableOn")).Value;
		}

		/// <summary>
		/// Orders the candidate indexes from m_paramPeakSearch by amplitude, highest first, keeping
		/// up to TotalPeakNum and setting the rest to NaN. Each outer pass scans all candidates for
		/// the largest value below the previous pick; candidates with values -3, -10 and -7 come
		/// out as -3, -7, -10.
		/// </summary>
		public void GenPeakList(Agilent.Common.MemoryManager.SpannedArray<float> srcTrace, 
			ref ITimeFreqParameterArray XList, ref IRelativeAmplitudeParameterArray YList)
		{
			int traceLength = (int)((IDataObject)m_data.SafeGet<IEnumParameter>("Mode")).Value;
			double dxValue = 0.0004096 / traceLength;
			double xOffset = -dxValue * srcTrace.Length / 2;
			int[] tempIndex = new int[TotalPeakNum];

			double prevMax = double.MinValue;
			double prevMin = double.MaxValue;

			// realIndex is the smaller of the candidate count and TotalPeakNum; e.g. 14 candidates
			// fill all ten slots, while 4 fill four and leave six as NaN.
			int realIndex = (m_paramPeakSearch.PeakLength > TotalPeakNum) ? TotalPeakNum : m_paramPeakSearch.PeakLength;

			for (int i = 0; i < realIndex; i++)
			{
				for (int j = 0; j < m_paramPeakSearch.PeakLength; j++)
				{
					int ind = m_paramPeakSearch.Peaks[j];
					if (!Single.IsNaN(srcTrace[ind]) && srcTrace[ind] > prevMax && srcTrace[ind] < prevMin)
					{
						((IParameter<double>)YList[i]).Value = srcTrace[ind];
						tempIndex[i] = ind;
						prevMax = ((IParameter<double>)YList[i]).Value;
					}
				}
				
				// X comes from the chosen sample index: time is xOffset + index * dxValue,
				// distance is the same times SpeedOfLight.
				if (((IDataObject)m_data.SafeGet<IEnumParameter>("XScaleTypeForCirView")).Value.Equals(XScaleTypeForCIR.Time))
				{
					((IParameter<double>)XList[i]).Value = xOffset + tempIndex[i]*dxValue;
				}
				else
				{
					((IParameter<double>)XList[i]).Value = xOffset*SpeedOfLight + tempIndex[i]*dxValue*SpeedOfLight;
				}
				// The next pass must pick a value strictly below this one, and prevMax is reset so
				// its scan starts fresh.
				prevMin = ((IParameter<double>)YList[i]).Value;
				prevMax = double.MinValue;
			}

			// mark the rest invalid
			for (int i = realIndex; i < TotalPeakNum; i++)
			{
				((IParameter<double>)YList[i]).Value = double.NaN;
				((IParameter<double>)XList[i]).Value = double.NaN;
			}

		}

		/// <summary>
		/// Fills the lists with the TotalPeakNum largest samples of the trace, at least interval
		/// points apart. X is seconds in Time mode and metres otherwise.
		/// </summary>
		public void SortPeakList(Agilent.Common.MemoryManager.SpannedArray<float> srcTrace, ref ITimeFreqParameterArray XList, 
			ref IRelativeAmplitudeParameterArray YList)
		{
			int traceLength = (int)((IDataObject)m_data.SafeGet<IEnumParameter>("Mode")).Value;
			double dxValue = 0.0004096 / traceLength;
			double xOffset = -dxValue * srcTrace.Length / 2;

			// Number of samples excluded on each side after a pick, truncated: with 4096 samples
			// dxValue is 1e-7 and interval is 1, while with 1024 samples it is 0 and no neighbours
			// are excluded.
			int interval = (int)(Resolution / dxValue);
			int[] tempIndex = new int[TotalPeakNum];
			double prevMin;
			double prevMax = double.MaxValue;

			// Each pass starts from srcTrace[0] and keeps the largest later non-NaN sample below
			// the previous pick; if none qualifies, tempIndex for that pass stays 0.
			for (int i = 0; i < TotalPeakNum; i++)
			{
				((IParameter<double>)YList[i]).Value = (double)srcTrace[0];
				if (i == 0)
					prevMin = double.MaxValue;
				else
					prevMin = ((IParameter<double>)YList[i - 1]).Value;

				for (int j = 1; j < srcTrace.Length; j++)
				{
					if (!Single.IsNaN(srcTrace[j]) && ((IParameter<double>)YList[i]).Value < srcTrace[j]
						&& srcTrace[j] < prevMin && srcTrace[j] < prevMax)
					{
						((IParameter<double>)YList[i]).Value = srcTrace[j];
						tempIndex[i] = j;
					}
				}
				
				if (((IDataObject)m_data.SafeGet<IEnumParameter>("XScaleTypeForCirView")).Value.Equals(XScaleTypeForCIR.Time))
				{
					((IParameter<double>)XList[i]).Value = xOffset + tempIndex[i] * dxValue;
				}
				else
				{
					((IParameter<double>)XList[i]).Value = (xOffset + tempIndex[i] * dxValue) * SpeedOfLight;
				}

				// mark invalid for neighbor points
				for (int k = 1; k <= interval; k++)
				{
					// Overwrites the neighbours of the pick with NaN in the caller's buffer,
					// bounded by the trace ends, so later passes skip them.
					int temp = tempIndex[i];
					if (temp + k < srcTrace.Length)
						srcTrace[temp + k] = float.NaN;
					if (temp - k >= 0)
						srcTrace[temp - k] = float.NaN;
				}
			}
		}

		/// <summary>
		/// Exchange sort in place by absolute X, smallest first, swapping the matching Y so pairs
		/// stay together. Comparisons with NaN are false, so NaN entries are never moved.
		/// </summary>
		public void SortListByAbsX(ref ITimeFreqParameterArray XList, 
			ref IRelativeAmplitudeParameterArray YList)
		{
			double tempX;
			double tempY;
			for (int i = 0; i < XList.Size - 1; i++)
			{
				for (int j = i; j < XList.Size; j++)
				{
					if (Math.Abs(((IParameter<double>)XList[i]).Value) > Math.Abs(((IParameter<double>)XList[j]).Value))
					{
						tempX = ((IParameter<double>)XList[i]).Value;
						((IParameter<double>)XList[i]).Value = ((IParameter<double>)XList[j]).Value;
						((IParameter<double>)XList[j]).Value = tempX;

						tempY = ((IParameter<double>)YList[i]).Value;
						((IParameter<double>)YList[i]).Value = ((IParameter<double>)YList[j]).Value;
						((IParameter<double>)YList[j]).Value = tempY;
					}
				}
			}
		}

		/// <summary>
		/// Sets both X and Y to NaN for any of the first TotalPeakNum entries whose amplitude is
		/// below displayLine; entries already NaN stay NaN because the comparison is false. With a
		/// line of -40, a peak at -45 is cleared and one at -40 is kept.
		/// </summary>
		public void PrunePeakList(ref ITimeFreqParameterArray XList, ref IRelativeAmplitudeParameterArray YList, double displayLine)
		{
			for (int i = 0; i < TotalPeakNum; i++)
			{
				if (((IParameter<double>)YList[i]).Value < displayLine)
				{
					((IParameter<double>)YList[i]).Value = double.NaN;
					((IParameter<double>)XList[i]).Value = double.NaN;
				}
			}
		}

	}

}
