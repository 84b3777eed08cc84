/*
 * Shows a WLAN power-versus-time falling-edge result by wrapping a PvTFallGraphWlan graph and
 * feeding it values read by name from the measurement's data dictionary. The constructor caches
 * the dictionary and the measurement's marker handler. It then binds the 12 markers to traces and
 * subscribes handlers for axis, bandwidth, hold and ramp-line parameters. Each handler queues its
 * work through SafeBeginInvoke and re-reads its parameters when the work runs, so event arguments
 * are ignored. UpdateResults and UpdateMarkers are the public entry points that load trace data,
 * ramp lines and marker readout. After Dispose, UpdateResults throws and ReleaseResource does
 * nothing.
 */
#region Using Directives
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Agilent.SA.Application.Controls;
using Keysight.SA.Data;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.MarkerDepInfos;
using Agilent.SA.Measurements.WlanPvT.UserInterface;
using Agilent.SA.Utils;
using Xsa.Presentation.DrawEngineBase;
using Agilent.SA.Application;
using NumberType = Agilent.SA.Graph.DrawEngine.NumberType;
using BorderType = Agilent.SA.Graph.DrawEngine.BorderType;
using BarDrawType = Agilent.SA.Graph.DrawEngine.BarDrawType;
using GraphDrawType = Agilent.SA.Graph.DrawEngine.GraphDrawType;
using DrawLimitType = Agilent.SA.Graph.DrawEngine.DrawLimitType;
using PointDrawType = Agilent.SA.Graph.DrawEngine.PointDrawType;
using ShapeDrawType = Agilent.SA.Graph.DrawEngine.ShapeDrawType;
using StateType = Agilent.SA.Graph.DrawEngine.StateType;
using SymbolDrawType = Agilent.SA.Graph.DrawEngine.SymbolDrawType;
using GridDrawType = Agilent.SA.Graph.DrawEngine.GridDrawType;
using MkrShapeType = Agilent.SA.Graph.DrawEngine.MkrShapeType;
using XCoordType = Agilent.SA.Graph.DrawEngine.XCoordType;
using XAxisType = Agilent.SA.Graph.DrawEngine.XAxisType;
using YCoordType = Agilent.SA.Graph.DrawEngine.YCoordType;
using YAxisType = Agilent.SA.Graph.DrawEngine.YAxisType;
using RefreshType = Agilent.SA.Graph.DrawEngine.RefreshType;
using MarkerMode = Agilent.SA.Graph.MarkerMode;
#endregion Using Directives

namespace Agilent.SA.Measurements.WlanPvT
{
	[System.ComponentModel.DesignerCategory("")]
	public class PvTFallGraphControl : ResultControl
    {
		#region Member Variables
		/// <summary>
		/// Disposed in Dispose when non-null; InitializeComponent never assigns it, so it stays
		/// null in the code shown.
		/// </summary>
		private System.ComponentModel.Container components = null;
		
		/// <summary>
		/// Set at the very end of Dispose. It makes a second Dispose return at once, makes
		/// UpdateResults throw ObjectDisposedException, and turns ReleaseResource into a no-op.
		/// </summary>
		private bool m_isDisposed;

		/// <summary>
		/// Every parameter is looked up in this dictionary by string key. Missing keys are mostly
		/// tolerated by returning early. It is set to null in Dispose.
		/// </summary>
		private IDataDictionary m_data;

	    /// <summary>
	    /// Source of per-marker on/off state, type, reference, position, trace index and the
	    /// selected marker used by UpdateMarkers.
	    /// </summary>
	    private MarkerDataHandler m_markerDataHandler;

        /// <summary>
        /// Created in InitializeComponent and docked to fill this control. This control disposes
        /// it, so it must not be shared with another owner.
        /// </summary>
        private PvTFallGraphWlan m_PvTFallGraphWlan;

		// local references
        private ITimeParameter m_RampDownStartTime;
        private ITimeParameter m_RampDownStopTime;
	    /// <summary>
	    /// Looked up once in the constructor. Unlike the other parameters, it is read directly by
	    /// UpdateRampLine and registered in BindEvents without a null check.
	    /// </summary>
	    private IBooleanParameter m_RampLineState;

        #endregion Member Variables

        #region Constructor and Destructor
        /// <summary>
        /// Order matters here. InitializeComponent creates the graph that InitializeGraph and
        /// InitializeMarkers modify. BindEvents runs last, so no handler can touch a graph that is
        /// not yet configured.
        /// </summary>
        public PvTFallGraphControl(IMeasurement theMeas)
        {
            InitializeComponent();
			
            // acquire and cache the measurement's data dictionary
            IDataContainer measCtrl = theMeas;

            m_data = measCtrl.DataDictionary;

            // The marker handler is only available on the concrete WLAN measurement, so the
            // interface is cast down to reach it.
            var wlanMeas = theMeas as WlanPvTMeasurement;

            m_markerDataHandler = wlanMeas.MarkerDataHandler;
            
            m_RampLineState = m_data["PVT_RampLineState"] as IBooleanParameter;

		    InitializeGraph();
			
            InitializeMarkers();

			BindEvents();
        }
		#endregion Constructor and Destructor

        #region Graph initialization

        /// <summary>
        /// Hides the centre Y line and registers the graph as the base ResultControl's default
        /// graph.
        /// </summary>
        private void InitializeGraph()
		{
            m_PvTFallGraphWlan.YCenter.Visible = false;

            this.DefaultGraph = m_PvTFallGraphWlan;
		}
		
		/// <summary>
		/// Points each of the 12 markers at a trace, using its MarkerTypeEnum value as the trace
		/// index, and copies its reference marker number. For example, a value of 2 attaches the
		/// marker to trace 2, which DrawMinHoldTrace fills. If either array is missing, all of this
		/// is skipped, including the readout format flag.
		/// </summary>
		private void InitializeMarkers()
		{
            // initialize marker 'TraceData' to result traces
            IEnumParameterArray markerTypes = m_data["MarkerTypeEnum"] as IEnumParameterArray;
            if (markerTypes == null)
            {
                return;
            }
            
            IIntParameterArray refNumbers = m_data["ReferenceTo"] as IIntParameterArray;
            if (refNumbers == null)
            {
                return;
            }

            // Assumes both parameter arrays hold at least 12 entries, matching the 12 markers also
            // used in UpdateMarkers.
            for (int m = 0; m < 12; m++)
            {
                m_PvTFallGraphWlan.Markers[m].TraceData = m_PvTFallGraphWlan.Traces[(int)markerTypes[m].Value];
                m_PvTFallGraphWlan.Markers[m].RefNumber = refNumbers[m].Value;
            }
            // The second readout line is driven by the preformatted string that UpdateMarkers
            // builds from the Y value plus a unit, not by the graph's own formatting.
            m_PvTFallGraphWlan.MarkerReadOut.SecondLineText.UseExternalFormat = true;
		}
		#endregion Graph initialization

        #region Event binding
        /// <summary>
        /// Every optional parameter is subscribed only if it exists. The three Y-axis parameters
        /// share one handler, and so do the three X-axis ones, because each handler re-reads all
        /// three and recomputes the whole range.
        /// </summary>
        private void BindEvents()
		{
			// Listen for parameter changes
            
            
            // Marker change on data update.
            var dirtyMarker = this.m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            if (dirtyMarker != null)
            {
                this.EventConnectionManager.Add(dirtyMarker, OnDirtyMarkerFlag_ValueChanged);
            }
            
            // A single delegate instance is reused for all three Y registrations.
            EventHandler yAxisChanged = OnYAxisValueChanged;
            var yRefLevel = this.m_data.SafeGet<IAmplitudeParameter>("PVT_YRefLevel_Fall");
            if (yRefLevel != null)
            {
                this.EventConnectionManager.Add(yRefLevel, yAxisChanged);
            }
            var relativeAmplitudeParameter = this.m_data.SafeGet<IRelativeAmplitudeParameter>("PVT_YScalePerDiv_Fall");
            if (relativeAmplitudeParameter != null)
            {
                this.EventConnectionManager.Add(relativeAmplitudeParameter, yAxisChanged);
            }
            var yRefPosition = this.m_data.SafeGet<IEnumParameter>("PVT_YRefPosition_Fall");
            if (yRefPosition != null)
            {
                this.EventConnectionManager.Add(yRefPosition, yAxisChanged);
            }
            
            // X axis
            EventHandler xAxisChanged = OnXAxisValueChanged;
            var xRefLevel = this.m_data.SafeGet<ITimeParameter>("PVT_XRefLevel_Fall");
            if (xRefLevel != null)
            {
                this.EventConnectionManager.Add(xRefLevel, xAxisChanged);
            }
            var xScalePerDiv = this.m_data.SafeGet<ITimeParameter>("PVT_XScalePerDiv_Fall");
            if (xScalePerDiv != null)
            {
                this.EventConnectionManager.Add(xScalePerDiv, xAxisChanged);
            }
            var xRefPosition = this.m_data.SafeGet<IEnumParameter>("PVT_XRefPosition_Fall");
            if (xRefPosition != null)
            {
                this.EventConnectionManager.Add(xRefPosition, xAxisChanged);
            }

            var frequencyParameter = this.m_data.SafeGet<IFrequencyParameter>("PVT_InfoBwResult");
            if (frequencyParameter != null)
            {
                this.EventConnectionManager.Add(frequencyParameter, OnIfBwChanged);
            }
            var maxHoldState = this.m_data.SafeGet<IBooleanParameter>("PVT_MaxHoldState");
            if (maxHoldState != null)
            {
                this.EventConnectionManager.Add(maxHoldState, OnMaxHoldStateChanged);
            }
            var minHoldState = this.m_data.SafeGet<IBooleanParameter>("PVT_MinHoldState");
            if (minHoldState != null)
            {
                this.EventConnectionManager.Add(minHoldState, OnMinHoldStateChanged);
            }
            
            // Registered unconditionally, relying on the constructor having found the ramp-line
            // state parameter.
            this.EventConnectionManager.Add(m_RampLineState, OnRampLineStateValueChanged);
        }

		#endregion event binding

		#region Cleanup

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
        {
			// Makes repeated Dispose calls harmless; the flag is only set after base.Dispose has
			// run.
			if (m_isDisposed)
				return;

            // Managed children, including the owned graph, are disposed only on the disposing
            // path. The field clearing below runs on both paths.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                
                // Dispose the graph.  Yes, the composition of this class is incomplete.
                // Very bad.  The graph should be introduced into this by an external
                // factory.  Fine, we will dispose it until that is fixed.
                m_PvTFallGraphWlan.Dispose();
            }
            // Clearing these references means any later use of the graph or dictionary fails
            // immediately instead of working on a disposed graph.
            m_PvTFallGraphWlan = null;
            m_data = null;
            base.Dispose(disposing);
            m_isDisposed = true;
		}
		
		/// <summary>
		/// Frees the graph's trace resources while leaving the control usable. It does nothing once
		/// the control is disposed.
		/// </summary>
		public void ReleaseResource()
		{
		    if(m_isDisposed)
				return;

		    m_PvTFallGraphWlan.Traces.ReleaseResources();
		}
		#endregion Cleanup

        #region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent()
        {
            this.m_PvTFallGraphWlan = new PvTFallGraphWlan();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(536, 336);
            // 
            // m_PvTFallGraph
            // 
            this.m_PvTFallGraphWlan.AllowDrop = true;
            this.m_PvTFallGraphWlan.AnnIsLinesTopAuto = true;
            this.m_PvTFallGraphWlan.AnnotationOn = true;
            this.m_PvTFallGraphWlan.AnnXColor = System.Drawing.Color.White;
            this.m_PvTFallGraphWlan.AnnXNumberType = NumberType.Auto;
            this.m_PvTFallGraphWlan.AnnXTitle = "";
            this.m_PvTFallGraphWlan.AnnXVisible = false;
            this.m_PvTFallGraphWlan.AnnXYIsForeColor = true;
            this.m_PvTFallGraphWlan.AnnYColor = System.Drawing.Color.White;
            this.m_PvTFallGraphWlan.AnnYNumberType = NumberType.Auto;
            this.m_PvTFallGraphWlan.AnnYTitle = "";
            this.m_PvTFallGraphWlan.AnnYVisible = false;
            this.m_PvTFallGraphWlan.BackColor = System.Drawing.Color.Black;
            this.m_PvTFallGraphWlan.BorderStyle = BorderType.Off;
            this.m_PvTFallGraphWlan.DataAsStrings = new string[] {
        ""};
            this.m_PvTFallGraphWlan.DataCount = 6;
            this.m_PvTFallGraphWlan.DataXUnit = "";
            this.m_PvTFallGraphWlan.DataYUnit = "";
            this.m_PvTFallGraphWlan.DebugMask = 0;
            this.m_PvTFallGraphWlan.DebugName = "";
            this.m_PvTFallGraphWlan.DirtyMarkerFont = null;
            this.m_PvTFallGraphWlan.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_PvTFallGraphWlan.DrawAltColor = System.Drawing.Color.Red;
            this.m_PvTFallGraphWlan.DrawBarType = BarDrawType.Rectangle;
            this.m_PvTFallGraphWlan.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_PvTFallGraphWlan.DrawGraphType = GraphDrawType.Line;
            this.m_PvTFallGraphWlan.DrawLimit = DrawLimitType.Off;
            this.m_PvTFallGraphWlan.DrawLineWidth = 0F;
            this.m_PvTFallGraphWlan.DrawPointType = PointDrawType.Circle;
            this.m_PvTFallGraphWlan.DrawShapeSize = 180;
            this.m_PvTFallGraphWlan.DrawShapeType = ShapeDrawType.Circle;
            this.m_PvTFallGraphWlan.DrawSymColor = System.Drawing.Color.Lime;
            this.m_PvTFallGraphWlan.DrawSymPilotShape = StateType.Circle;
            this.m_PvTFallGraphWlan.DrawSymPilotSize = 15F;
            this.m_PvTFallGraphWlan.DrawSymStateShape = StateType.Circle;
            this.m_PvTFallGraphWlan.DrawSymStateSize = 15F;
            this.m_PvTFallGraphWlan.DrawSymType = SymbolDrawType.State;
            this.m_PvTFallGraphWlan.GraticuleOn = true;
            this.m_PvTFallGraphWlan.GridBackColor = System.Drawing.Color.Black;
            this.m_PvTFallGraphWlan.GridBorderColor = System.Drawing.Color.Gray;
            this.m_PvTFallGraphWlan.GridBorderLineWidth = 2F;
            this.m_PvTFallGraphWlan.GridBorderStyle = BorderType.Off;
            this.m_PvTFallGraphWlan.GridColor = System.Drawing.Color.Gray;
            this.m_PvTFallGraphWlan.GridLineWidth = 1F;
            this.m_PvTFallGraphWlan.GridText = new string[] {
        ""};
            this.m_PvTFallGraphWlan.GridVisible = true;
            this.m_PvTFallGraphWlan.GridXLineType = GridDrawType.DotteLine;
            this.m_PvTFallGraphWlan.GridXMaxDecades = 10D;
            this.m_PvTFallGraphWlan.GridXTicks = ((short)(10));
            this.m_PvTFallGraphWlan.GridYLineType = GridDrawType.DotteLine;
            this.m_PvTFallGraphWlan.GridYTicks = ((short)(10));
            this.m_PvTFallGraphWlan.IFBW = 0D;
            this.m_PvTFallGraphWlan.IsChanged = false;
            this.m_PvTFallGraphWlan.IsCustomerMarker = false;
            this.m_PvTFallGraphWlan.IsKeyTranslateEnable = false;
            this.m_PvTFallGraphWlan.IsRefreshOnChanged = true;
            this.m_PvTFallGraphWlan.Location = new System.Drawing.Point(0, 0);
            this.m_PvTFallGraphWlan.MkrColor = System.Drawing.Color.Red;
            this.m_PvTFallGraphWlan.MkrIsOnDataPoint = true;
            this.m_PvTFallGraphWlan.MkrsCount = 0;
            this.m_PvTFallGraphWlan.MkrShape = MkrShapeType.Diamond;
            this.m_PvTFallGraphWlan.MkrsIsAnnotVisible = true;
            this.m_PvTFallGraphWlan.MkrsIsCustom = true;
            this.m_PvTFallGraphWlan.MkrsIsKeyEnable = true;
            this.m_PvTFallGraphWlan.MkrsIsMouseEnable = true;
            this.m_PvTFallGraphWlan.MkrsLineWidth = 0F;
            this.m_PvTFallGraphWlan.MkrVisible = false;
            this.m_PvTFallGraphWlan.Name = "m_PvTFallGraph";
            this.m_PvTFallGraphWlan.NumHDisplayLines = 2;
            this.m_PvTFallGraphWlan.SclXCoordinate = XCoordType.Linear;
            this.m_PvTFallGraphWlan.SclXDataMax = 10000000D;
            this.m_PvTFallGraphWlan.SclXDataMin = 1000000D;
            this.m_PvTFallGraphWlan.SclXStyle = XAxisType.Normal;
            this.m_PvTFallGraphWlan.SclYCoordinate = YCoordType.DBm;
            this.m_PvTFallGraphWlan.SclYMax = 0D;
            this.m_PvTFallGraphWlan.SclYMin = -120D;
            this.m_PvTFallGraphWlan.SclYStyle = YAxisType.Normal;
            this.m_PvTFallGraphWlan.SelectedMarker = 1;
            this.m_PvTFallGraphWlan.SelectedTrace = 1;
            this.m_PvTFallGraphWlan.Size = new System.Drawing.Size(536, 336);
            this.m_PvTFallGraphWlan.TabIndex = 1;
            this.m_PvTFallGraphWlan.Title = "";
            this.m_PvTFallGraphWlan.TitleFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_PvTFallGraphWlan.ValueFont = new System.Drawing.Font("Arial", 14F);
            // 
            // PvTFallGraphControl
            // 
            this.Controls.Add(this.m_PvTFallGraphWlan);
            this.Name = "PvTFallGraphControl";
            this.Size = new System.Drawing.Size(536, 336);
            this.Controls.SetChildIndex(this.m_PvTFallGraphWlan, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);
        }
		#endregion Component Designer generated code
		
		#region ResultControl override methods
		
		private delegate void UpdateScalarBoolDel(bool val);
	    
	    /// <summary>
	    /// Loads the envelope, max-hold and min-hold traces, then the ramp lines, then forces a
	    /// full redraw. UpdateRampLine also redraws on its own, so the graph is redrawn twice per
	    /// call.
	    /// </summary>
	    public void UpdateResults()
		{
	        if (m_isDisposed)
	        {
	            throw new ObjectDisposedException("PvTFallGraphControl");
	        }
			
            DrawResultTrace();
            DrawMaxHoldTrace();
            DrawMinHoldTrace();
	        UpdateRampLine();
            
            // Redraw the graph
            m_PvTFallGraphWlan.Refresh(RefreshType.GraphReDraw);
		}

	    /// <summary>
	    /// Shows or hides the ramp-down start and stop lines. It returns without change when the
	    /// sample-interval parameter is absent, even though that value is not otherwise used here.
	    /// </summary>
	    private void UpdateRampLine()
	    {
	        this.m_RampDownStartTime = this.m_data.SafeGet<ITimeParameter>("PVT_RampDownStart");
	        this.m_RampDownStopTime = this.m_data.SafeGet<ITimeParameter>("PVT_RampDownStop");

            ITimeParameter deltaLoc = this.m_data.SafeGet<ITimeParameter>("PVT_ActualSampleInterval");
            if (deltaLoc == null)
            {
                return;
            }

            // Both times are read before the state check; they are only applied when the ramp-line
            // state is on.
            double iniPos = this.m_RampDownStartTime.Value;
            double endtPos = this.m_RampDownStopTime.Value;

            // When the ramp-line state is off, both lines are hidden whatever the times hold.
            if (this.m_RampLineState.Value)
            {
                // A time of exactly -999 hides its own line only. For example, a start of 2e-6
                // with a stop of -999 shows the start line at 2e-6 and hides the stop line.
                if (this.m_RampDownStartTime.Value != -999)
                {
                    m_PvTFallGraphWlan.RampDownStartLine.Visible = true;
                    m_PvTFallGraphWlan.RampDownStartLine.Value = iniPos;
                }
                else
                {
                    m_PvTFallGraphWlan.RampDownStartLine.Visible = false;
                }

                if (this.m_RampDownStopTime.Value != -999)
                {
                    m_PvTFallGraphWlan.RampDownStopLine.Visible = true;
                    m_PvTFallGraphWlan.RampDownStopLine.Value = endtPos;
                }
                else
                {
                    m_PvTFallGraphWlan.RampDownStopLine.Visible = false;
                }
            }
            else
            {
                m_PvTFallGraphWlan.RampDownStartLine.Visible = false;
                m_PvTFallGraphWlan.RampDownStopLine.Visible = false;
            }
            // Redraws here as well, because this method also runs on its own from the ramp-line
            // state handler.
            m_PvTFallGraphWlan.Refresh(RefreshType.GraphReDraw);
        }

        /// <summary>
        /// Writes the RF envelope into trace 0. It passes 0 and the sample interval as the first
        /// two arguments, then the sample array and its length twice. Nothing is drawn without a
        /// sample interval.
        /// </summary>
        private void DrawResultTrace()
		{
            ITimeParameter deltaLoc = this.m_data.SafeGet<ITimeParameter>("PVT_ActualSampleInterval");
            if (deltaLoc == null)
            {
                return;
            }
			
            SAListParameter<float> resultTrace = this.m_data.SafeGet<SAListParameter<float>>("PVT_RfEnvelopeTrace");
            // Empty or single-sample arrays are skipped, so trace 0 keeps whatever data it had
            // before.
            if (resultTrace != null && resultTrace.Value.Length > 1)
            {
                m_PvTFallGraphWlan.Traces[0].Update(0, deltaLoc.Value, resultTrace.Value, resultTrace.Value.Length, resultTrace.Value.Length);
            }
        }
        
		/// <summary>
		/// Loads trace 1 only when the max-hold state exists and is true. Trace 1 is the same trace
		/// that OnMaxHoldStateChanged switches on and off.
		/// </summary>
		private void DrawMaxHoldTrace()
        {
            var holdState = this.m_data.SafeGet<IBooleanParameter>("PVT_MaxHoldState");
            if (holdState == null)
            {
                return;
            }
		    if (!holdState.Value)
            {
		        return;
            }

            var deltaLoc = this.m_data.SafeGet<ITimeParameter>("PVT_ActualSampleInterval");
            if (deltaLoc == null)
            {
                return;
            }
		    
            var resultTrace = this.m_data.SafeGet<SAListParameter<float>>("PVT_MaxHoldTrace");
            if (resultTrace != null && resultTrace.Value.Length > 1)
            {
                m_PvTFallGraphWlan.Traces[1].Update(0, deltaLoc.Value, resultTrace.Value, resultTrace.Value.Length, resultTrace.Value.Length);
            }
        }
        
		/// <summary>
		/// Same as the max-hold path but for trace 2, which OnMinHoldStateChanged toggles.
		/// </summary>
		private void DrawMinHoldTrace()
        {
            var holdState = this.m_data.SafeGet<IBooleanParameter>("PVT_MinHoldState");
            if (holdState == null)
            {
                return;
            }

		    if (!holdState.Value)
            {
		        return;
            }
            
            var deltaLoc = this.m_data.SafeGet<ITimeParameter>("PVT_ActualSampleInterval");
            if (deltaLoc == null)
            {
                return;
            }
		    
            var resultTrace = this.m_data.SafeGet<SAListParameter<float>>("PVT_MinHoldTrace");
            if (resultTrace != null && resultTrace.Value.Length > 1)
            {
                m_PvTFallGraphWlan.Traces[2].Update(0, deltaLoc.Value, resultTrace.Value, resultTrace.Value.Length, resultTrace.Value.Length);
            }
        }
        
		/// <summary>
		/// Syncs all 12 graph markers from the marker handler, then updates the selected marker and
		/// the readout, and invalidates the graph without a full refresh.
		/// </summary>
		public void UpdateMarkers()
        {
            // 1. Update Marker X, Y position and Display Mode
            // 2. Draw new/old marker as necessary
            for (int i = 0; i < 12; i++)
            {
                if (!m_markerDataHandler.GetMarkerState(i))
                {
                    m_PvTFallGraphWlan.Markers[i].Mode = MarkerMode.Off;
                }
                else
                {
                    switch (m_markerDataHandler.GetMarkerType(i))
                    {
                        case MarkerType.Normal:
                            m_PvTFallGraphWlan.Markers[i].Mode = MarkerMode.Normal;
                            break;
                        case MarkerType.Delta:
                            // The reference is re-read on every update, so a changed reference
                            // marker is picked up here and not only at startup.
                            m_PvTFallGraphWlan.Markers[i].RefNumber = m_markerDataHandler.GetMarkerReference(i);
                            m_PvTFallGraphWlan.Markers[i].Mode = MarkerMode.Delta;
                            break;
                        // Fixed markers get Off mode, yet their X, Y and trace below are still
                        // updated like any other marker that is on.
                        case MarkerType.Fixed:
                            m_PvTFallGraphWlan.Markers[i].Mode = MarkerMode.Off;
                            break;
                    }
                    
                    m_PvTFallGraphWlan.Markers[i].X = m_markerDataHandler.GetMarkerAbsXPosition(i);
                    m_PvTFallGraphWlan.Markers[i].Y = m_markerDataHandler.GetMarkerAbsYPosition(i);
                    // This trace index from the handler replaces the initial binding that
                    // InitializeMarkers made from MarkerTypeEnum.
                    m_PvTFallGraphWlan.Markers[i].TraceData = m_PvTFallGraphWlan.Traces[m_markerDataHandler.GetMarkerTrace(i)];
                }
            }

            // The handler's selected marker is numbered from 1, while the parameter arrays below
            // are indexed from 0. Selected marker 1 therefore reads index 0.
            m_PvTFallGraphWlan.SelectedMarker = m_markerDataHandler.GetSelectedMarker();

            // update Display Marker Readout if needed
            if (m_markerDataHandler.IsAnyMarkerOn)
            {
                int index = m_markerDataHandler.GetSelectedMarker() - 1;

                string offsetString = "";
                // Unit suffix for the second readout line: Normal gives dBm, Delta gives dB, Fixed
                // gives none. The suffix is appended directly, with no space.
                switch (m_markerDataHandler.GetMarkerType(index))
                {
                    case MarkerType.Normal:
                        offsetString = "dBm";
                        break;
                    case MarkerType.Delta:
                        offsetString = "dB";
                        break;
                    case MarkerType.Fixed:
                        offsetString = "";
                        break;
                }

                // The first readout line takes the raw X value. The second takes the Y value's
                // formatted text plus the suffix; each is skipped if its array is missing.
                IDoubleParameterArray markerPos = m_data["MarkerXValue"] as IDoubleParameterArray;
                if (markerPos != null)
                {
                    m_PvTFallGraphWlan.MarkerReadOut.FirstLineText.Value = markerPos[index].Value;
                }

                IDoubleParameterArray markerXValue = m_data["MarkerYValue"] as IDoubleParameterArray;
                if (markerXValue != null)
                {
                    m_PvTFallGraphWlan.MarkerReadOut.SecondLineText.FormatedString = markerXValue[index].FormattedValue + offsetString;
                }
            }

            // Redraw the graph
            m_PvTFallGraphWlan.Invalidate(false);
        }

		#endregion ResultControl override methods

        /// <summary>
        /// Runs each parameter handler once with null event args, so the graph picks up current
        /// axis, bandwidth, hold and dirty-marker values without waiting for a change. Ramp lines
        /// are not refreshed here; they follow UpdateResults or a ramp-line state change.
        /// </summary>
        protected override void Activate()
        {
            this.OnDirtyMarkerFlag_ValueChanged(this, null);
            this.OnYAxisValueChanged(this, null);
            this.OnXAxisValueChanged(this, null);
            this.OnIfBwChanged(this, null);
            this.OnMaxHoldStateChanged(this, null);
            this.OnMinHoldStateChanged(this, null);
        }

        #region Event hanlders

        /// <summary>
        /// Shows or hides the dirty-marker indicator. The value is read inside the queued delegate,
        /// so the value current when the work runs is the one used.
        /// </summary>
        private void OnDirtyMarkerFlag_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate 
                {
                    var dirtyMarker = this.m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                    if(dirtyMarker != null)
                    {
                        this.PvTFallGraphWlan.DirtyMarker.Visible = dirtyMarker.Value;
                        this.PvTFallGraphWlan.Invalidate(false);
                    }
                });
        }
        
        /// <summary>
        /// Rebuilds the Y range from reference level, dB per division and reference position. If
        /// any of the three is missing, or the position is not recognised, the range stays as it
        /// was.
        /// </summary>
        private void OnYAxisValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate 
                            {
                                var refLevel = m_data.SafeGet<IAmplitudeParameter>("PVT_YRefLevel_Fall");
                                if (refLevel == null)
                                {
                                    return;
                                }

                                IRelativeAmplitudeParameter scaleDiv = m_data.SafeGet<IRelativeAmplitudeParameter>("PVT_YScalePerDiv_Fall");
                                if (scaleDiv == null)
                                {
                                    return;
                                }
                                
                                IEnumParameter refPosition = m_data.SafeGet<IEnumParameter>("PVT_YRefPosition_Fall");
                                if (refPosition == null)
                                {
                                    return;
                                }

                                double minY, maxY;
                                switch ((YRefPosition)refPosition.Value)
                                {
                                    // Ten vertical divisions are assumed (GridYTicks is 10).
                                    // Top places the reference at the top edge: ref 0 dBm, 10
                                    // dB/div gives -100 to 0 dBm.
                                    case YRefPosition.Top:
                                        {
                                            maxY = refLevel.Value;
                                            minY = refLevel.Value - (scaleDiv.Value * 10.0);
                                            break;
                                        }

                                    // The reference sits mid-screen with five divisions each side.
                                    // For example, ref -20 dBm at 10 dB/div gives -70 to 30 dBm.
                                    case YRefPosition.Center:
                                        {
                                            maxY = refLevel.Value + (scaleDiv.Value * 5.0);
                                            minY = refLevel.Value - (scaleDiv.Value * 5.0);
                                            break;
                                        }

                                    // The reference is the bottom edge. For example, ref -100 dBm
                                    // at 10 dB/div gives -100 to 0 dBm.
                                    case YRefPosition.Bottom:
                                        {
                                            maxY = refLevel.Value + (scaleDiv.Value * 10.0);
                                            minY = refLevel.Value;
                                            break;
                                        }

                                    default:
                                        return;
                                }

                                // The reference line is moved to the reference level, and only the
                                // scale is redrawn, not the traces.
                                this.m_PvTFallGraphWlan.SetUpYRange(minY, maxY);
                                this.m_PvTFallGraphWlan.YRef.Value = refLevel.Value;
                                this.m_PvTFallGraphWlan.Refresh(RefreshType.ScaleReDraw);
                            });
        }
        
        /// <summary>
        /// Rebuilds the X time range the same way as the Y axis, assuming ten horizontal divisions.
        /// Any missing parameter or unknown position leaves the range unchanged.
        /// </summary>
        private void OnXAxisValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
                            {
                                var xref = m_data.SafeGet<ITimeParameter>("PVT_XRefLevel_Fall");
                                if (xref == null)
                                {
                                    return;
                                }

                                var xperDiv = m_data.SafeGet<ITimeParameter>("PVT_XScalePerDiv_Fall");
                                if (xperDiv == null)
                                {
                                    return;
                                }

                                var refPosition = m_data.SafeGet<IEnumParameter>("PVT_XRefPosition_Fall");
                                if (refPosition == null)
                                {
                                    return;
                                }

                                double minX, maxX;
                                switch ((XRefPosition)refPosition.Value)
                                {
                                    // The reference is the left edge. For example, ref 0 s at 1
                                    // µs/div gives 0 to 10 µs.
                                    case XRefPosition.Left:
                                        {
                                            minX = xref.Value;
                                            maxX = xref.Value + (xperDiv.Value * 10.0);
                                            break;
                                        }

                                    // For example, ref 5 µs at 1 µs/div gives 0 to 10 µs.
                                    case XRefPosition.Center:
                                        {
                                            minX = xref.Value - (xperDiv.Value * 5.0);
                                            maxX = xref.Value + (xperDiv.Value * 5.0);
                                            break;
                                        }

                                    // For example, ref 10 µs at 1 µs/div gives 0 to 10 µs.
                                    case XRefPosition.Right:
                                        {
                                            minX = xref.Value - (xperDiv.Value * 10.0);
                                            maxX = xref.Value;
                                            break;
                                        }

                                    default:
                                        return;
                                }

                                // Unlike the Y axis, no reference line is positioned; only the
                                // range is set and the scale redrawn.
                                this.m_PvTFallGraphWlan.SetUpXRange(minX, maxX);
                                this.m_PvTFallGraphWlan.Refresh(RefreshType.ScaleReDraw);

                            });   
        }
        
        /// <summary>
        /// Copies the reported bandwidth result into the graph's IFBW property; no redraw is
        /// requested here.
        /// </summary>
        private void OnIfBwChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
                                    {
                                        var resBw = this.m_data.SafeGet<IFrequencyParameter>("PVT_InfoBwResult");
                                        if (resBw == null)
                                        {
                                            return;
                                        }

                                        this.m_PvTFallGraphWlan.IFBW = resBw.Value;

                                    });
        }

        /// <summary>
        /// Only shows or hides trace 1. Its data is loaded by DrawMaxHoldTrace on the next
        /// UpdateResults, and only while the state is on.
        /// </summary>
        private void OnMaxHoldStateChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
                                    {
                                        var holdState = this.m_data.SafeGet<IBooleanParameter>("PVT_MaxHoldState");
                                        if (holdState == null)
                                        {
                                            return;
                                        }

                                        this.m_PvTFallGraphWlan.Traces[1].On = holdState.Value;
                                    });
        }

        /// <summary>
        /// Only shows or hides trace 2; DrawMinHoldTrace supplies its data.
        /// </summary>
        private void OnMinHoldStateChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
                                 {
                                     var holdState = this.m_data.SafeGet<IBooleanParameter>("PVT_MinHoldState");
                                     if (holdState == null)
                                     {
                                         return;
                                     }

                                     this.m_PvTFallGraphWlan.Traces[2].On = holdState.Value;
                                 });
        }

        /// <summary>
        /// Queues UpdateRampLine itself, which re-reads the ramp times and state and redraws.
        /// </summary>
        private void OnRampLineStateValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(UpdateRampLine);
        }
        
        #endregion

        #region Private Methods

        /// <summary>
        /// Exposes the owned graph; the dirty-marker handler reaches the graph through this
        /// property.
        /// </summary>
        public PvTFallGraphWlan PvTFallGraphWlan
        {
            get { return this.m_PvTFallGraphWlan; }
        }

        /// <summary>
        /// Picks a time unit from the magnitude, ignoring sign. Zero and anything at least 1 give
        /// s, then ms and us, and below 1e-6 gives ns. For example, 2.5e-4 gives us. The thresholds
        /// match ConvertTimeValue, so the two can be paired.
        /// </summary>
        private string ConvertTimeUnit(double val)
        {
            val = Math.Abs(val);
            if (val == 0.0 || val >= 1.0)
            {
                return "s";
            }
            else if (val >= 1e-3)
            {
                return "ms";
            }
            else if (val >= 1e-6)
            {
                return "us";
            }
            else
            {
                return "ns";
            }
        }

        /// <summary>
        /// Scales the value into the unit ConvertTimeUnit would choose, keeping its sign. For
        /// example, -2.5e-4 becomes -250 for us, and 5e-10 becomes 0.5 for ns.
        /// </summary>
        private double ConvertTimeValue(double val)
        {
            double valabs = Math.Abs(val);
            if (valabs == 0.0 || valabs >= 1.0)
            {
                return val;
            }
            if (valabs >= 1e-3)
            {
                return val / 1e-3;
            }
            if (valabs >= 1e-6)
            {
                return val / 1e-6;
            }
            return val / 1e-9;
        }

		#endregion Private Methods
	}
}
