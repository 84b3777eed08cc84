/*
 * Shows a measurement's results on one PvTFallGraph, which is created by InitializeComponent and
 * filled from the measurement's data dictionary and marker handler. Parameter-change events, wired
 * in BindEvents, queue UI work through ControlsHelper.SafeBeginInvoke that sets axis ranges, IF
 * bandwidth, the dirty-marker flag and trace visibility; Activate calls the same handlers directly
 * to push current values. UpdateResults, called from outside, writes up to five traces only while
 * a valid-burst flag is true: envelope (0), max hold (1), min hold (2), upper (3) and lower (4)
 * limit masks, all sharing one time offset. UpdateMarkers copies twelve markers and the readout
 * from the shared MarkerDataHandler. After Dispose, UpdateResults throws and ReleaseResource does
 * nothing.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using Agilent.SA.Application.Controls.Theme;
using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.Instrument;
using Agilent.SA.InstInterfaces;
using Agilent.SA.PlatformDatabase;
using Agilent.SA.Types;
using Agilent.SA.Graph;
using Agilent.SAPhysics;
using Agilent.SA.GpsaEngine;
using Agilent.SA.GpsaEngine.Classes;
using Agilent.SA.GpsaEngine.DataMembers;
using MarkerMode = Agilent.SA.Graph.MarkerMode;
using System.Drawing;
using Agilent.SA.Utils;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.Controls.ObjectModel;
using Agilent.SA.Measurements;
using MemberType = Agilent.SA.GpsaEngine.DataMembers.MemberType;
using Signal = Agilent.SA.GpsaEngine.Signal.Signal;
using SignalSampleSet = Agilent.SA.GpsaEngine.Signal.SignalSampleSet;


namespace Agilent.SA.Measurements.PvT
{
    [DesignerCategory("")]
    public class PvTFallGraphControl : Agilent.SA.Application.Controls.ResultControl
    {
        #region Private members variable

        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Set only at the end of Dispose; it makes a second Dispose return at once,
        /// ReleaseResource a no-op and UpdateResults throw ObjectDisposedException.
        /// </summary>
        private bool m_isDisposed;

        /// <summary>
        /// Created in InitializeComponent and set to null in Dispose, so every other member relies
        /// on the constructor having run and Dispose not yet having run.
        /// </summary>
        private PvTFallGraph m_PvTFallGraph;

        /// <summary>
        /// Every lookup by string key uses an "as" cast or SafeGet, so a missing key or a value of
        /// another type comes back as null rather than throwing at the lookup.
        /// </summary>
        private IDataDictionary m_data;
        /// <summary>
        /// Taken from the measurement rather than created here, so marker state is shared with it;
        /// UpdateMarkers reads all marker positions, types and references from it.
        /// </summary>
        private MarkerDataHandler m_markerDataHandler;

        #endregion

        /// <summary>
        /// theMeas must implement IDataContainer, or the cast below throws InvalidCastException; it
        /// must also be a PvTMeasurement, or the "as" cast yields null and reading
        /// MarkerDataHandler throws NullReferenceException.
        /// </summary>
        public PvTFallGraphControl(IMeasurement theMeas)
        {
            // Must come first: it creates m_PvTFallGraph, which InitializeGraph, InitializeMarkers
            // and BindEvents all dereference.
            InitializeComponent();

            this.m_data = ((IDataContainer)theMeas).DataDictionary;

            PvTMeasurement measurement = theMeas as PvTMeasurement;
            this.m_markerDataHandler = measurement.MarkerDataHandler;

            this.InitializeGraph();
            this.InitializeMarkers();
            this.BindEvents();
        }

        /// <summary>
        /// Hides the graph's YCenter element and registers the graph as DefaultGraph with the
        /// ResultControl base class.
        /// </summary>
        private void InitializeGraph()
        {
            this.m_PvTFallGraph.YCenter.Visible = false;
            this.DefaultGraph = this.m_PvTFallGraph;
        }

        private void InitializeMarkers()
        {
            // Both arrays are needed; if either is missing the method returns and the markers keep
            // their designer defaults. Each of the first twelve entries of MarkerTypeEnum is used
            // as a trace index, so its values must lie within the graph's trace collection, and
            // both arrays must hold at least twelve entries.
            IEnumParameterArray markerTypeEnum = this.m_data["MarkerTypeEnum"] as IEnumParameterArray;
            if (markerTypeEnum == null)
                return;

            IIntParameterArray refTo = this.m_data["ReferenceTo"] as IIntParameterArray;
            if (refTo == null)
                return;

            for (int i = 0; i < 12; i++)
            {
                this.m_PvTFallGraph.Markers[i].TraceData = this.m_PvTFallGraph.Traces[(int)markerTypeEnum[i].Value];
                this.m_PvTFallGraph.Markers[i].RefNumber = refTo[i].Value;
            }

            // Makes the readout's second line show the string that UpdateMarkers writes into
            // FormatedString instead of a value the graph formats itself.
            this.m_PvTFallGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
        }

        #region Event Handler
        /// <summary>
        /// Each parameter is subscribed only if it exists with the expected type. The three Y
        /// parameters share one handler, as do the three X parameters, because each range is
        /// computed from all three values together. PVT_LimitMaskState and PVT_AllowToShowLimitMask
        /// also share a handler, since mask visibility needs both flags.
        /// </summary>
        private void  BindEvents()
        {
            IBooleanParameter dirtyMarker = this.m_data["DirtyMarker"] as IBooleanParameter;
            if (dirtyMarker != null)
                this.EventConnectionManager.Add(dirtyMarker, OnDirtyMarkerFlag_ValueChanged);

            EventHandler scalingChangedHandler = OnYAxisValueChanged;
            IAmplitudeParameter yValue = this.m_data["PVT_YRefLevel_Fall"] as IAmplitudeParameter;
            if (yValue != null)
                this.EventConnectionManager.Add(yValue, scalingChangedHandler);

            IRelativeAmplitudeParameter yScale = this.m_data["PVT_YScalePerDiv_Fall"] as IRelativeAmplitudeParameter;
            if (yScale != null)
                this.EventConnectionManager.Add(yScale, scalingChangedHandler);

            IEnumParameter yRedPos = this.m_data["PVT_YRefPosition_Fall"] as IEnumParameter;
            if (yRedPos != null)
                this.EventConnectionManager.Add(yRedPos, scalingChangedHandler);

            EventHandler xScalingChangedHandler = OnXAxisValueChanged;
            ITimeParameter xValue = this.m_data["PVT_XRefLevel_Fall"] as ITimeParameter;
            if (xValue != null)
                this.EventConnectionManager.Add(xValue, xScalingChangedHandler);

            ITimeParameter xScale = this.m_data["PVT_XScalePerDiv_Fall"] as ITimeParameter;
            if (xScale != null)
                this.EventConnectionManager.Add(xScale, xScalingChangedHandler);

            IEnumParameter xRedPos = this.m_data["PVT_XRefPosition_Fall"] as IEnumParameter;
            if (xRedPos != null)
                this.EventConnectionManager.Add(xRedPos, xScalingChangedHandler);

            IFrequencyParameter ifBw = this.m_data["PVT_IFBW"] as IFrequencyParameter;
            if (ifBw != null)
                this.EventConnectionManager.Add(ifBw, OnIfBwChanged);

            IBooleanParameter maxHoldState = this.m_data["PVT_MaxHoldState"] as IBooleanParameter;
            if (maxHoldState != null)
                this.EventConnectionManager.Add(maxHoldState, OnMaxHoldStateChanged);

            IBooleanParameter minHoldState = this.m_data["PVT_MinHoldState"] as IBooleanParameter;
            if (minHoldState != null)
                this.EventConnectionManager.Add(minHoldState, OnMinHoldStateChanged);

            IBooleanParameter limitMaskState = this.m_data["PVT_LimitMaskState"] as IBooleanParameter;
            if (limitMaskState != null)
                this.EventConnectionManager.Add(limitMaskState, OnLimitMaskStateChanged);

            IBooleanParameter allowToShowLimitMask = this.m_data["PVT_AllowToShowLimitMask"] as IBooleanParameter;
            if (allowToShowLimitMask != null)
                this.EventConnectionManager.Add(allowToShowLimitMask, OnLimitMaskStateChanged);

            // The theme event is attached to the graph directly rather than through
            // EventConnectionManager, so Dispose detaches it by hand.
            this.m_PvTFallGraph.Themes.ThemeChanged += new EventHandler(this.OnThemeChanged);            
        }
                
        #endregion    

        #region Overriding Methods

        /// <summary>
        /// Detaching with a new delegate instance works because delegate equality compares target
        /// and method. The graph is disposed and set to null before base.Dispose runs, and the flag
        /// is set last.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (m_isDisposed)
                return;

            if (disposing)
            {
                if (components != null)
                    components.Dispose();

                if (this.m_PvTFallGraph != null)
                {
                    this.m_PvTFallGraph.Themes.ThemeChanged -= new EventHandler(this.OnThemeChanged);
                    this.m_PvTFallGraph.Dispose();
                    this.m_PvTFallGraph = null;
                }
            }

            base.Dispose(disposing);

            m_isDisposed = true;
        }

        /// <summary>
        /// Lets the trace data go while the graph itself stays alive; after Dispose it returns
        /// quietly instead of touching the null graph.
        /// </summary>
        public void ReleaseResource()
        {
            if (this.m_isDisposed)
                return;

            this.m_PvTFallGraph.Traces.ReleaseResources();
        }

        #region Designer generated code

        /// <summary> 
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.m_PvTFallGraph = new Agilent.SA.Graph.PvTFallGraph();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(536, 336);
            // 
            // m_PvTFallGraph
            // 
            this.m_PvTFallGraph.AllowDrop = true;
            this.m_PvTFallGraph.AnnIsLinesTopAuto = true;
            this.m_PvTFallGraph.AnnotationOn = true;
            this.m_PvTFallGraph.AnnXColor = System.Drawing.Color.White;
            this.m_PvTFallGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.SINGLE;
            this.m_PvTFallGraph.AnnXTitle = "";
            this.m_PvTFallGraph.AnnXVisible = false;
            this.m_PvTFallGraph.AnnXYIsForeColor = true;
            this.m_PvTFallGraph.AnnYColor = System.Drawing.Color.White;
            this.m_PvTFallGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.SINGLE;
            this.m_PvTFallGraph.AnnYTitle = "";
            this.m_PvTFallGraph.AnnYVisible = false;
            this.m_PvTFallGraph.BackColor = System.Drawing.Color.Black;
            this.m_PvTFallGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.NONE;
            this.m_PvTFallGraph.DataAsStrings = new string[] {
        ""};
            this.m_PvTFallGraph.DataCount = 6;
            this.m_PvTFallGraph.DataXUnit = "";
            this.m_PvTFallGraph.DataYUnit = "";
            this.m_PvTFallGraph.DebugMask = 0U;
            this.m_PvTFallGraph.DebugName = "";
            this.m_PvTFallGraph.DirtyMarkerFont = null;
            this.m_PvTFallGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_PvTFallGraph.DrawAltColor = System.Drawing.Color.Red;
            this.m_PvTFallGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.NORMAL;
            this.m_PvTFallGraph.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_PvTFallGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.LINE;
            this.m_PvTFallGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.NONE;
            this.m_PvTFallGraph.DrawLineWidth = 0F;
            this.m_PvTFallGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.POINT_CIRCLE;
            this.m_PvTFallGraph.DrawShapeSize = 180;
            this.m_PvTFallGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.RECTANGLE;
            this.m_PvTFallGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_PvTFallGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.NONE;
            this.m_PvTFallGraph.DrawSymPilotSize = 15F;
            this.m_PvTFallGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.NONE;
            this.m_PvTFallGraph.DrawSymStateSize = 15F;
            this.m_PvTFallGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.RECTANGLE;
            this.m_PvTFallGraph.GraticuleOn = true;
            this.m_PvTFallGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_PvTFallGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_PvTFallGraph.GridBorderLineWidth = 2F;
            this.m_PvTFallGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.NONE;
            this.m_PvTFallGraph.GridColor = System.Drawing.Color.Gray;
            this.m_PvTFallGraph.GridLineWidth = 1F;
            this.m_PvTFallGraph.GridText = new string[] {
        ""};
            this.m_PvTFallGraph.GridVisible = true;
            this.m_PvTFallGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.SOLID;
            this.m_PvTFallGraph.GridXMaxDecades = 10D;
            this.m_PvTFallGraph.GridXTicks = 10;
            this.m_PvTFallGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.SOLID;
            this.m_PvTFallGraph.GridYTicks = 10;
            this.m_PvTFallGraph.IFBW = 0D;
            this.m_PvTFallGraph.IsChanged = false;
            this.m_PvTFallGraph.IsCustomerMarker = false;
            this.m_PvTFallGraph.IsKeyTranslateEnable = false;
            this.m_PvTFallGraph.IsRefreshOnChanged = true;
            this.m_PvTFallGraph.Location = new System.Drawing.Point(0, 0);
            this.m_PvTFallGraph.MkrColor = System.Drawing.Color.Red;
            this.m_PvTFallGraph.MkrIsOnDataPoint = true;
            this.m_PvTFallGraph.MkrsCount = 0;
            this.m_PvTFallGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.RECTANGLE;
            this.m_PvTFallGraph.MkrsIsAnnotVisible = true;
            this.m_PvTFallGraph.MkrsIsCustom = true;
            this.m_PvTFallGraph.MkrsIsKeyEnable = true;
            this.m_PvTFallGraph.MkrsIsMouseEnable = true;
            this.m_PvTFallGraph.MkrsLineWidth = 0F;
            this.m_PvTFallGraph.MkrVisible = false;
            this.m_PvTFallGraph.Name = "m_PvTFallGraph";
            this.m_PvTFallGraph.NumHDisplayLines = 2;
            this.m_PvTFallGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.LINEAR;
            this.m_PvTFallGraph.SclXDataMax = 10000000D;
            this.m_PvTFallGraph.SclXDataMin = 1000000D;
            this.m_PvTFallGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.ABSOLUTE_EDGES;
            this.m_PvTFallGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.LINEAR;
            this.m_PvTFallGraph.SclYMax = 0D;
            this.m_PvTFallGraph.SclYMin = -120D;
            this.m_PvTFallGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.ABSOLUTE_EDGES;
            this.m_PvTFallGraph.SelectedMarker = 1;
            this.m_PvTFallGraph.SelectedTrace = 1;
            this.m_PvTFallGraph.Size = new System.Drawing.Size(536, 336);
            this.m_PvTFallGraph.TabIndex = 1;
            this.m_PvTFallGraph.Title = "";
            this.m_PvTFallGraph.TitleFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_PvTFallGraph.ValueFont = new System.Drawing.Font("Arial", 14F);
            // 
            // PvTFallGraphControl
            // 
            this.Controls.Add(this.m_PvTFallGraph);
            this.Name = "PvTFallGraphControl";
            this.Size = new System.Drawing.Size(536, 336);
            this.Controls.SetChildIndex(this.m_PvTFallGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }
        #endregion

        #endregion

        /// <summary>
        /// Nothing is redrawn unless PVT_GsmValidBurstFound exists and is true, so the traces keep
        /// their last contents when no valid burst was found.
        /// </summary>
        public void UpdateResults()
        {
            if (this.m_isDisposed)
                throw new ObjectDisposedException("PvTFallGraphControl");

            IBooleanParameter param = this.m_data["PVT_GsmValidBurstFound"] as IBooleanParameter;
            if (param == null)
                return;

            if (!param.Value)
                return;

            // All four steps only push data into traces; the single SELECTIVE refresh afterwards
            // repaints them together.
            this.DrawResultTrace();
            this.DrawMaxHoldTrace();
            this.DrawMinHoldTrace();
            this.DrawLimitLine();

            this.m_PvTFallGraph.Refresh(RefreshType.SELECTIVE); 
        }

        /// <summary>
        /// Writes the envelope into trace 0. It returns without drawing if the sample interval or
        /// burst start point is missing.
        /// </summary>
        private void DrawResultTrace()
        {
            ITimeParameter sampleInterval = this.m_data["PVT_SampleInterval"] as ITimeParameter;
            if (sampleInterval == null)
                return;

            IIntParameter firstBurstStartPoint = this.m_data["PVT_FirstBurstStartPoint"] as IIntParameter;
            if (firstBurstStartPoint == null)
                return;

            // The negated time from sample 0 to the burst start sample; for example a 1e-6 s
            // interval and start point 200 give -0.0002 s. The other three Draw methods compute
            // the same value, so all traces share one time origin.
            double xOffset = -1.0 * (sampleInterval.Value * firstBurstStartPoint.Value);  

            SAListParameter<float> rfEnvelopeTrace = this.m_data.SafeGet<SAListParameter<float>>("PVT_RfEnvelopeTrace");
            // A trace with zero or one points is skipped and the old data stays on trace 0.
            if (rfEnvelopeTrace != null &&  rfEnvelopeTrace.Value.Length > 1)
                this.m_PvTFallGraph.Traces[0].Update(xOffset, sampleInterval.Value, rfEnvelopeTrace.Value, rfEnvelopeTrace.Value.Length, rfEnvelopeTrace.Value.Length);
        }

        /// <summary>
        /// Writes the max-hold data into trace 1 only while PVT_MaxHoldState is true;
        /// OnMaxHoldStateChanged controls whether that trace is shown.
        /// </summary>
        private void DrawMaxHoldTrace()
        {
            IBooleanParameter maxHoldState = this.m_data["PVT_MaxHoldState"] as IBooleanParameter;
            if (maxHoldState == null)
                return;

            if (!maxHoldState.Value)
                return;
            
            ITimeParameter sampleInterval = this.m_data["PVT_SampleInterval"] as ITimeParameter;
            if (sampleInterval == null)
                return;

            IIntParameter firstBurstStartPoint = this.m_data["PVT_FirstBurstStartPoint"] as IIntParameter;
            if (firstBurstStartPoint == null)
                return;

            double xOffset = -1.0 * (sampleInterval.Value * firstBurstStartPoint.Value);

            SAListParameter<float> maxHoldTrace = this.m_data.SafeGet<SAListParameter<float>>("PVT_MaxHoldTrace");
            if (maxHoldTrace != null && maxHoldTrace.Value.Length > 1)
                this.m_PvTFallGraph.Traces[1].Update(xOffset, sampleInterval.Value, maxHoldTrace.Value, maxHoldTrace.Value.Length, maxHoldTrace.Value.Length);
        }

        /// <summary>
        /// Same steps as DrawMaxHoldTrace, but for PVT_MinHoldState and trace 2.
        /// </summary>
        private void DrawMinHoldTrace()
        {
            IBooleanParameter minHoldState = this.m_data["PVT_MinHoldState"] as IBooleanParameter;
            if (minHoldState == null)
                return;

            if (!minHoldState.Value)
                return;

            ITimeParameter sampleInterval = this.m_data["PVT_SampleInterval"] as ITimeParameter;
            if (sampleInterval == null)
                return;

            IIntParameter firstBurstStartPoint = this.m_data["PVT_FirstBurstStartPoint"] as IIntParameter;
            if (firstBurstStartPoint == null)
                return;

            double xOffset = -1.0 * (sampleInterval.Value * firstBurstStartPoint.Value);

            SAListParameter<float> minHoldTrace = this.m_data.SafeGet<SAListParameter<float>>("PVT_MinHoldTrace");
            if (minHoldTrace != null && minHoldTrace.Value.Length > 1)
                this.m_PvTFallGraph.Traces[2].Update(xOffset, sampleInterval.Value, minHoldTrace.Value, minHoldTrace.Value.Length, minHoldTrace.Value.Length);
        }

        /// <summary>
        /// Upper and lower masks go to traces 3 and 4 and are checked separately, so one can be
        /// updated while the other keeps old data. PVT_AllowToShowLimitMask is not read here; it is
        /// used only by OnLimitMaskStateChanged to decide whether the masks are shown.
        /// </summary>
        private void DrawLimitLine()
        {
            IBooleanParameter limitMaskState = this.m_data["PVT_LimitMaskState"] as IBooleanParameter;
            if (limitMaskState == null)
                return;

            if (!limitMaskState.Value)
                return;
            
            ITimeParameter sampleInterval = this.m_data["PVT_SampleInterval"] as ITimeParameter;
            if (sampleInterval == null)
                return;
                         
            IIntParameter firstBurstStartPoint = this.m_data["PVT_FirstBurstStartPoint"] as IIntParameter;
            if (firstBurstStartPoint == null)
                return;

            double xOffset = -1.0 * (sampleInterval.Value * firstBurstStartPoint.Value);

            SAListParameter<float> upperLimitMaskTrace = this.m_data.SafeGet<SAListParameter<float>>("PVT_UpperLimitMaskTrace");
            if (upperLimitMaskTrace != null && upperLimitMaskTrace.Value.Length > 1)
                this.m_PvTFallGraph.Traces[3].Update(xOffset, sampleInterval.Value, upperLimitMaskTrace.Value, upperLimitMaskTrace.Value.Length, upperLimitMaskTrace.Value.Length);

            SAListParameter<float> lowerLimitMaskTrace = this.m_data.SafeGet<SAListParameter<float>>("PVT_LowerLimitMaskTrace");
            if (lowerLimitMaskTrace != null && lowerLimitMaskTrace.Value.Length > 1)
                this.m_PvTFallGraph.Traces[4].Update(xOffset, sampleInterval.Value, lowerLimitMaskTrace.Value, lowerLimitMaskTrace.Value.Length, lowerLimitMaskTrace.Value.Length);
        }

        /// <summary>
        /// Goes through markers 0 to 11. A marker that is off gets MKR_OFF and its position and
        /// trace are not touched. A type outside the three listed cases leaves the previous mode in
        /// place.
        /// </summary>
        public void UpdateMarkers()
        {
            for (int i = 0; i < 12; i++)
            {
                if (!this.m_markerDataHandler.GetMarkerState(i))
                {
                    this.m_PvTFallGraph.Markers[i].Mode = MarkerMode.MKR_OFF;
                    continue;
                }

                switch (this.m_markerDataHandler.GetMarkerType(i))
                {
                    case MarkerDepInfos.MarkerType.NORMAL:
                        this.m_PvTFallGraph.Markers[i].Mode = MarkerMode.MKR_NORMAL;
                        break;
                    case MarkerDepInfos.MarkerType.DELTA:
                        // Only delta markers get their reference updated here; other types keep
                        // the RefNumber set in InitializeMarkers or by an earlier update.
                        this.m_PvTFallGraph.Markers[i].RefNumber = this.m_markerDataHandler.GetMarkerReference(i);
                        this.m_PvTFallGraph.Markers[i].Mode = MarkerMode.MKR_DELTA;
                        break;
                    // There is no continue in this case, so a power marker is switched off yet
                    // still gets its X, Y and trace copied below.
                    case MarkerDepInfos.MarkerType.POWER:
                        // PowerMarker isn't supported for this graph
                        this.m_PvTFallGraph.Markers[i].Mode = MarkerMode.MKR_OFF;
                        break;
                }

                this.m_PvTFallGraph.Markers[i].X = this.m_markerDataHandler.GetMarkerAbsXPosition(i);
                this.m_PvTFallGraph.Markers[i].Y = this.m_markerDataHandler.GetMarkerAbsYPosition(i);
                // GetMarkerTrace's result is used directly as an index into Traces, so it must be
                // 0 to 4 for traces this control fills.
                this.m_PvTFallGraph.Markers[i].TraceData = this.m_PvTFallGraph.Traces[this.m_markerDataHandler.GetMarkerTrace(i)];
            }

            this.m_PvTFallGraph.SelectedMarker = this.m_markerDataHandler.GetSelectedMarker();
            if (this.m_markerDataHandler.IsAnyMarkerOn)
            {
                // The handler's selected marker is 1-based while the marker arrays are 0-based, so
                // selected marker 3 reads index 2.
                int selectedMarker = this.m_markerDataHandler.GetSelectedMarker() - 1;
                // The suffix is appended to the formatted Y value: "dBm" for a normal marker's
                // level and "dB" for a delta marker's difference.
                string yUnit = "";        
                switch (this.m_markerDataHandler.GetMarkerType(selectedMarker))
                {
                    case MarkerDepInfos.MarkerType.NORMAL:
                        yUnit = "dBm"; 
                        break;
                    case MarkerDepInfos.MarkerType.DELTA:
                        yUnit = "dB";
                        break;
                    case MarkerDepInfos.MarkerType.POWER:   // PowerMarker isn't supported for this graph
                        yUnit = "";
                        break;
                }

                // The first readout line takes the raw X double. The second line takes the
                // formatted Y string plus the unit, and it is shown because of UseExternalFormat
                // set in InitializeMarkers.
                IDoubleParameterArray xValue = this.m_data["MarkerXValue"] as IDoubleParameterArray;
                if (xValue != null)
                    this.m_PvTFallGraph.MarkerReadOut.FirstLineText.Value = xValue[selectedMarker].Value;

                IDoubleParameterArray yValue = this.m_data["MarkerYValue"] as IDoubleParameterArray;
                if (yValue != null)
                    this.m_PvTFallGraph.MarkerReadOut.SecondLineText.FormatedString = yValue[selectedMarker].FormattedValue + yUnit;
            }

            // Passing false repaints only the graph's own area, not its child controls.
            this.m_PvTFallGraph.Invalidate(false); 
        }
       
        /// <summary>
        /// Calls every change handler with null arguments so the graph takes the current parameter
        /// values without waiting for a change event; the handlers ignore sender and e.
        /// </summary>
        protected override void Activate()
        {
            this.OnDirtyMarkerFlag_ValueChanged(this, null);
            this.OnYAxisValueChanged(this, null);
            this.OnXAxisValueChanged(this, null);
            this.OnIfBwChanged(this, null);
            this.OnMaxHoldStateChanged(this, null);
            this.OnMinHoldStateChanged(this, null);
            this.OnLimitMaskStateChanged(this, null);
        }

        #region Event Handler function

        #region General Window Events

        /// <summary>
        /// Like every handler below, it queues a delegate through ControlsHelper.SafeBeginInvoke
        /// and reads the parameter inside that delegate, so the value used is the one current when
        /// the delegate runs.
        /// </summary>
        private void OnDirtyMarkerFlag_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                IBooleanParameter param = this.m_data.SafeGet<IBooleanParameter>("DirtyMarker");

                if (param != null)
                {
                    this.m_PvTFallGraph.DirtyMarker.Visible = param.Value;
                    this.m_PvTFallGraph.Invalidate(false);
                }
            });
        }

        /// <summary>
        /// All three parameters are read without null checks, so all must exist. The range spans
        /// ten divisions placed by the reference position. For example, with a 0 dBm reference and
        /// 10 dB per division, TOP gives -100 to 0, CENTER gives -50 to 50 and BOTTOM gives 0 to
        /// 100. Any other position value returns without changing the axis.
        /// </summary>
        private void OnYAxisValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                IAmplitudeParameter yValue = this.m_data.SafeGet<IAmplitudeParameter>("PVT_YRefLevel_Fall");
                IRelativeAmplitudeParameter yScale = this.m_data.SafeGet<IRelativeAmplitudeParameter>("PVT_YScalePerDiv_Fall");
                IEnumParameter yRedPos = this.m_data.SafeGet<IEnumParameter>("PVT_YRefPosition_Fall");

                double yMin, yMax;
                switch ((YRefPosition)yRedPos.Value)
                {
                    case YRefPosition.TOP:
                        {
                            yMax = yValue.Value;
                            yMin = yValue.Value - yScale.Value * 10;

                            break;
                        }
                    case YRefPosition.CENTER:
                        {
                            yMax = yValue.Value + yScale.Value * 5;
                            yMin = yValue.Value - yScale.Value * 5;

                            break;
                        }
                    case YRefPosition.BOTTOM:
                        {
                            yMax = yValue.Value + yScale.Value * 10;
                            yMin = yValue.Value;

                            break;
                        }
                    default:
                        return;
                }

                this.m_PvTFallGraph.SetUpYRange(yMin, yMax);
                // YRef always gets the reference level, whichever reference position is chosen.
                this.m_PvTFallGraph.YRef.Value = yValue.Value;
                this.m_PvTFallGraph.Refresh(RefreshType.LAYOUT);
            });
        }

        /// <summary>
        /// Same scheme as the Y axis, with the time reference placed at the left, center or right
        /// of ten divisions. For example, a 0 s reference and 1e-5 s per division give 0 to 1e-4 s
        /// for LEFT, -5e-5 to 5e-5 s for CENTER and -1e-4 to 0 s for RIGHT. An unknown position
        /// returns without changes, and all three parameters must exist.
        /// </summary>
        private void OnXAxisValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                ITimeParameter xParam = this.m_data.SafeGet<ITimeParameter>("PVT_XRefLevel_Fall");
                ITimeParameter xScale = this.m_data.SafeGet<ITimeParameter>("PVT_XScalePerDiv_Fall");
                IEnumParameter xRedPos = this.m_data.SafeGet<IEnumParameter>("PVT_XRefPosition_Fall");

                double xMin, xMax;
                switch ((XRefPosition)xRedPos.Value)
                {
                    case XRefPosition.LEFT:
                        {
                            xMin = xParam.Value;
                            xMax = xParam.Value + xScale.Value * 10;

                            break;
                        }
                    case XRefPosition.CENTER:
                        {
                            xMin = xParam.Value - xScale.Value * 5;
                            xMax = xParam.Value + xScale.Value * 5;

                            break;
                        }
                    case XRefPosition.RIGHT:
                        {
                            xMin = xParam.Value - xScale.Value * 10;
                            xMax = xParam.Value;

                            break;
                        }
                    default:
                        return;
                }

                this.m_PvTFallGraph.SetUpXRange(xMin, xMax);
                this.m_PvTFallGraph.Refresh(RefreshType.LAYOUT);
            });
        }

        /// <summary>
        /// Copies the IF bandwidth into the graph without requesting a refresh; it stays unchanged
        /// if the parameter is missing.
        /// </summary>
        private void OnIfBwChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                IFrequencyParameter ifBw = this.m_data.SafeGet<IFrequencyParameter>("PVT_IFBW");
                if (ifBw != null)
                    this.m_PvTFallGraph.IFBW = ifBw.Value;
            });
        }
        
        #endregion

        #region Graph Events

        /// <summary>
        /// Controls only whether trace 1 is shown. DrawMaxHoldTrace fills it only while the same
        /// flag is true. A missing parameter leaves visibility as it was.
        /// </summary>
        private void OnMaxHoldStateChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                IBooleanParameter maxHoldState = this.m_data.SafeGet<IBooleanParameter>("PVT_MaxHoldState");
                if (maxHoldState == null)
                    return;

                if (maxHoldState.Value)
                    this.m_PvTFallGraph.Traces[1].On = true;
                else
                    this.m_PvTFallGraph.Traces[1].On = false;
            });
        }

        /// <summary>
        /// Mirrors OnMaxHoldStateChanged for PVT_MinHoldState and trace 2.
        /// </summary>
        private void OnMinHoldStateChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                IBooleanParameter minHoldState = this.m_data.SafeGet<IBooleanParameter>("PVT_MinHoldState");
                if (minHoldState == null)
                    return;

                if (minHoldState.Value)
                    this.m_PvTFallGraph.Traces[2].On = true;
                else
                    this.m_PvTFallGraph.Traces[2].On = false;
            });
        }

        /// <summary>
        /// Both flags are read without null checks and both must be true to show the masks. Traces
        /// 3 and 4 are always shown or hidden together.
        /// </summary>
        private void OnLimitMaskStateChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                IBooleanParameter limitMaskState = this.m_data.SafeGet<IBooleanParameter>("PVT_LimitMaskState");
                IBooleanParameter allowToShowLimitMask = this.m_data.SafeGet<IBooleanParameter>("PVT_AllowToShowLimitMask");

                if (limitMaskState.Value && allowToShowLimitMask.Value)
                {
                    this.m_PvTFallGraph.Traces[3].On = true;
                    this.m_PvTFallGraph.Traces[4].On = true;
                }
                else
                {
                    this.m_PvTFallGraph.Traces[3].On = false;
                    this.m_PvTFallGraph.Traces[4].On = false;
                }
            });
        }

        #endregion

        #region Theme Changed
        /// <summary>
        /// Only trace 4, the lower mask, changes color. ColorWriter sets both its normal and view
        /// colors, OnLine sets only the normal color, and any other theme leaves it unchanged.
        /// </summary>
        private void OnThemeChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                if (this.m_PvTFallGraph.Themes.CurrentValue == ColorThemes.Type.ColorWriter)
                {
                    this.m_PvTFallGraph.Traces[4].NormalColor = Color.FromArgb(0, 255, 0);
                    this.m_PvTFallGraph.Traces[4].ViewColor = Color.DarkGreen;
                }
                else if (this.m_PvTFallGraph.Themes.CurrentValue == ColorThemes.Type.OnLine)
                    this.m_PvTFallGraph.Traces[4].NormalColor = Color.FromArgb(0, 255, 127);
            });
        }
        #endregion
        #endregion

        #region Convert methods
        /// <summary>
        /// Chooses a suffix from the magnitude of the value in seconds. For example, 0.0025 gives
        /// "ms", 3e-5 gives "us", 5e-7 gives "ns", and both 0 and 2 give "s". Negative values are
        /// judged by their absolute value.
        /// </summary>
        private string ConvertTimeUnit(double val)
        {
            double absVal = Math.Abs(val);

            // test for zero because it is an artifact of axis units
            if (absVal == 0.0 || absVal >= 1)
                return "s";
            else if (absVal >= .001)
                return "ms";
            else if (absVal >= .000001)
                return "us";
            else
                return "ns";
        }

        /// <summary>
        /// Uses the same thresholds as ConvertTimeUnit so the number matches that suffix. For
        /// example, 0.0025 becomes 2.5 (ms) and -3e-5 becomes -30 (us); 0 and values of 1 or more
        /// come back unchanged.
        /// </summary>
        private double ConvertTimeValue(double val)
        {
            double absVal = Math.Abs(val);

            // test for zero because it is an artifact of axis units
            if (absVal == 0.0 || absVal >= 1)
                return val;
            else if (absVal >= .001)
                return val / 1.0e-3;
            else if (absVal >= .000001)
                return val / 1.0e-6;
            else
                return val / 1.0e-9;
        }
        #endregion
    }
}
