/*
 * Hosts a graph that plots a burst's rise-side power against time. It pulls every value from the
 * measurement's data dictionary by key. The constructor builds the graph, then sets up its axis,
 * its markers and its parameter subscriptions. Parameter-change events and Activate feed handlers
 * that re-read the dictionary on a deferred call and adjust axis ranges, trace visibility, the IF
 * bandwidth setting and the dirty-marker indicator. Callers push new data through UpdateResults
 * and UpdateMarkers. Trace slots are fixed: 0 holds the envelope, 1 max hold, 2 min hold, 3 the
 * upper mask and 4 the lower mask.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.GpsaTypes;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.MarkerDepInfos;
using Agilent.SA.Utils;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using System;
using System.ComponentModel;
using System.Drawing;
using MarkerMode = Agilent.SA.Graph.MarkerMode;

namespace Agilent.SA.Measurements.PvT
{
    [DesignerCategory("")]
    public class PvTRiseGraphControl : ResultControl
    {
        /// <summary>
        /// Disposed in Dispose only when it is non-null.
        /// </summary>
        private Container components = null;
        /// <summary>
        /// Once set, Dispose does nothing, ReleaseResource does nothing and UpdateResults throws
        /// ObjectDisposedException.
        /// </summary>
        private bool m_isDisposed = false;        
        /// <summary>
        /// Parameters are looked up by key at each use rather than cached, so every handler sees
        /// the value current at the moment it runs.
        /// </summary>
        private IDataDictionary m_data;        
        /// <summary>
        /// Supplies the state, type, reference, position and trace for each of the 12 markers read
        /// by UpdateMarkers.
        /// </summary>
        private MarkerDataHandler m_markerDataHandler;        
        /// <summary>
        /// Created in InitializeComponent and set to null during disposal, so anything touching it
        /// after Dispose would dereference null.
        /// </summary>
        private PvTRiseGraph m_PvTRiseGraph;
        /// <summary>
        /// The measurement must implement both IDataContainer and PvTMeasurement, because each `as`
        /// cast result is dereferenced immediately.
        /// </summary>
        public PvTRiseGraphControl(IMeasurement theMeas)
        {
            // Must run first: it creates m_PvTRiseGraph, which every later setup step
            // dereferences.
            this.InitializeComponent();

            IDataContainer dataContainer = theMeas as IDataContainer;
            this.m_data = dataContainer.DataDictionary;

            PvTMeasurement pvtMeasurement = theMeas as PvTMeasurement;
            this.m_markerDataHandler = pvtMeasurement.MarkerDataHandler;

            this.InitializeGraph();
            this.InitializeMarkers();
            this.BindEvents();
        }
        private void InitializeGraph()
        {
            // Registering the graph as DefaultGraph hands it to the base ResultControl.
            this.m_PvTRiseGraph.YCenter.Visible = false;
            this.DefaultGraph = this.m_PvTRiseGraph;
        }
        private void InitializeMarkers()
        {
            // Each element's enum value is cast to a trace index. If either array is missing, no
            // marker gets a trace or reference and the readout lines stay visible.
            IEnumParameterArray iEnumParameterArray = this.m_data["MarkerTypeEnum"] as IEnumParameterArray;
            if (iEnumParameterArray == null)
                return;
            IIntParameterArray iIntParameterArray = this.m_data["ReferenceTo"] as IIntParameterArray;
            if (iIntParameterArray == null)
                return;
            // Assumes both arrays hold at least 12 entries. For example, if element 3 of
            // MarkerTypeEnum has value 2, marker 3 is attached to Traces[2].
            for (int index = 0; index < 12; ++index)
            {
                this.m_PvTRiseGraph.Markers[index].TraceData = this.m_PvTRiseGraph.Traces[(int)iEnumParameterArray[index].Value];
                this.m_PvTRiseGraph.Markers[index].RefNumber = iIntParameterArray[index].Value;
            }
            this.m_PvTRiseGraph.MarkerReadOut.FirstLineText.Visible = false;
            this.m_PvTRiseGraph.MarkerReadOut.SecondLineText.Visible = false; 
        } 
        /// <summary>
        /// Each parameter is optional, and a missing or mistyped key simply leaves its handler
        /// unbound. The three Y parameters share one handler, so any change recomputes the whole Y
        /// range. The X parameters work the same way. Both limit-mask flags route to one handler
        /// because trace visibility depends on both.
        /// </summary>
        private void BindEvents()
        {
            IBooleanParameter iDirtyMarkerFlag = this.m_data["DirtyMarker"] as IBooleanParameter;
            if (iDirtyMarkerFlag != null)
                this.EventConnectionManager.Add(iDirtyMarkerFlag, new EventHandler(this.OnDirtyMarkerFlag_ValueChanged));
            EventHandler yAxisValueChangedHandler = new EventHandler(this.OnYAxisValueChanged);
            IAmplitudeParameter iYRefLevelRise = this.m_data["PVT_YRefLevel_Rise"] as IAmplitudeParameter;
            if (iYRefLevelRise != null)
                this.EventConnectionManager.Add(iYRefLevelRise, yAxisValueChangedHandler);
            IRelativeAmplitudeParameter iYScalePerDivRise = this.m_data["PVT_YScalePerDiv_Rise"] as IRelativeAmplitudeParameter;
            if (iYScalePerDivRise != null)
                this.EventConnectionManager.Add(iYScalePerDivRise, yAxisValueChangedHandler);
            IEnumParameter iYRefPositionRise = this.m_data["PVT_YRefPosition_Rise"] as IEnumParameter;
            if (iYRefPositionRise != null)
                this.EventConnectionManager.Add(iYRefPositionRise, yAxisValueChangedHandler);
            EventHandler xAxisValueChangedHandler = new EventHandler(this.OnXAxisValueChanged);
            ITimeParameter iXRefLevelRise = this.m_data["PVT_XRefLevel_Rise"] as ITimeParameter;
            if (iXRefLevelRise != null)
                this.EventConnectionManager.Add(iXRefLevelRise, xAxisValueChangedHandler);
            ITimeParameter iXScalePerDivRise = this.m_data["PVT_XScalePerDiv_Rise"] as ITimeParameter;
            if (iXScalePerDivRise != null)
                this.EventConnectionManager.Add(iXScalePerDivRise, xAxisValueChangedHandler);
            IEnumParameter iXRefPositionRise = this.m_data["PVT_XRefPosition_Rise"] as IEnumParameter;
            if (iXRefPositionRise != null)
                this.EventConnectionManager.Add(iXRefPositionRise, xAxisValueChangedHandler);
            IFrequencyParameter iFrequencyBw = this.m_data["PVT_IFBW"] as IFrequencyParameter;
            if (iFrequencyBw != null)
                this.EventConnectionManager.Add(iFrequencyBw, new EventHandler(this.OnIfBwChanged));
            IBooleanParameter iMaxHoldState = this.m_data["PVT_MaxHoldState"] as IBooleanParameter;
            if (iMaxHoldState != null)
                this.EventConnectionManager.Add(iMaxHoldState, new EventHandler(this.OnMaxHoldStateChanged));
            IBooleanParameter iMinHoldState = this.m_data["PVT_MinHoldState"] as IBooleanParameter;
            if (iMinHoldState != null)
                this.EventConnectionManager.Add(iMinHoldState, new EventHandler(this.OnMinHoldStateChanged));
            IBooleanParameter iLimitMaskState = this.m_data["PVT_LimitMaskState"] as IBooleanParameter;
            if (iLimitMaskState != null)
                this.EventConnectionManager.Add(iLimitMaskState, new EventHandler(this.OnLimitMaskStateChanged));
            IBooleanParameter iAllowShowLimitMask = this.m_data["PVT_AllowToShowLimitMask"] as IBooleanParameter;
            if (iAllowShowLimitMask != null)
                this.EventConnectionManager.Add(iAllowShowLimitMask, new EventHandler(this.OnLimitMaskStateChanged));
            // Subscribed directly rather than through EventConnectionManager, so Dispose removes
            // it explicitly.
            this.m_PvTRiseGraph.Themes.ThemeChanged += new EventHandler(this.OnThemeChanged);
        } 
        /// <summary>
        /// Runs at most once, guarded by m_isDisposed. The graph and the container are released
        /// only on an explicit dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (this.m_isDisposed == false)
            {
                if (disposing)
                {
                    if (this.components != null)
                        this.components.Dispose();
                    if (this.m_PvTRiseGraph != null)
                    {
                        // Removing a freshly built delegate works because delegate equality
                        // compares the target object and the method, not the instance.
                        this.m_PvTRiseGraph.Themes.ThemeChanged -= new EventHandler(this.OnThemeChanged); 
                        this.m_PvTRiseGraph.Dispose();
                        this.m_PvTRiseGraph = (PvTRiseGraph)null;
                    }
                }
                // The base class is disposed on both the disposing and the finalizer path. The
                // flag is set afterwards, so a repeated call returns immediately.
                base.Dispose(disposing);
                this.m_isDisposed = true;
            }
        }

        /// <summary>
        /// Frees trace resources without disposing the control. The guard matters because the graph
        /// reference is null after disposal.
        /// </summary>
        public void ReleaseResource()
        {
            if (m_isDisposed == false)
            {
                this.m_PvTRiseGraph.Traces.ReleaseResources();
            }
        }
        /// <summary>
        /// Designer-style setup that creates the graph, sizes it to match the control at 672 by 336
        /// and docks it to fill. Both SetChildIndex calls use index 0, so _border, moved last, ends
        /// up in front of the graph in the z-order.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_PvTRiseGraph = new PvTRiseGraph();
            SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(672, 336);
            // 
            // m_PvTRiseGraph
            // 
            this.m_PvTRiseGraph.AllowDrop = true;
            this.m_PvTRiseGraph.AnnIsLinesTopAuto = true;
            this.m_PvTRiseGraph.AnnotationOn = true;
            this.m_PvTRiseGraph.AnnXColor = System.Drawing.Color.White;
            this.m_PvTRiseGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Float;
            this.m_PvTRiseGraph.AnnXTitle = "";
            this.m_PvTRiseGraph.AnnXVisible = false;
            this.m_PvTRiseGraph.AnnXYIsForeColor = true;
            this.m_PvTRiseGraph.AnnYColor = System.Drawing.Color.White;
            this.m_PvTRiseGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Float;
            this.m_PvTRiseGraph.AnnYTitle = "";
            this.m_PvTRiseGraph.AnnYVisible = false;
            this.m_PvTRiseGraph.BackColor = System.Drawing.Color.Black;
            this.m_PvTRiseGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.None;
            this.m_PvTRiseGraph.DataAsStrings = new string[] {
        ""};
            this.m_PvTRiseGraph.DataCount = 6;
            this.m_PvTRiseGraph.DataXUnit = "";
            this.m_PvTRiseGraph.DataYUnit = "";
            this.m_PvTRiseGraph.DebugMask = 0;
            this.m_PvTRiseGraph.DebugName = "";
            this.m_PvTRiseGraph.DirtyMarkerFont = null;
            this.m_PvTRiseGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_PvTRiseGraph.DrawAltColor = System.Drawing.Color.Red;
            this.m_PvTRiseGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.Normal;
            this.m_PvTRiseGraph.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_PvTRiseGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.Line;
            this.m_PvTRiseGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.None;
            this.m_PvTRiseGraph.DrawLineWidth = 0F;
            this.m_PvTRiseGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.Normal;
            this.m_PvTRiseGraph.DrawShapeSize = 180;
            this.m_PvTRiseGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.Normal;
            this.m_PvTRiseGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_PvTRiseGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.Unknown;
            this.m_PvTRiseGraph.DrawSymPilotSize = 15F;
            this.m_PvTRiseGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.Unknown;
            this.m_PvTRiseGraph.DrawSymStateSize = 15F;
            this.m_PvTRiseGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.Normal;
            this.m_PvTRiseGraph.GraticuleOn = true;
            this.m_PvTRiseGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_PvTRiseGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_PvTRiseGraph.GridBorderLineWidth = 2F;
            this.m_PvTRiseGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.None;
            this.m_PvTRiseGraph.GridColor = System.Drawing.Color.Gray;
            this.m_PvTRiseGraph.GridLineWidth = 1F;
            this.m_PvTRiseGraph.GridText = new string[] {
        ""};
            this.m_PvTRiseGraph.GridVisible = true;
            this.m_PvTRiseGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Large;
            this.m_PvTRiseGraph.GridXMaxDecades = 10D;
            this.m_PvTRiseGraph.GridXTicks = ((short)(10));
            this.m_PvTRiseGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Large;
            this.m_PvTRiseGraph.GridYTicks = ((short)(10));
            this.m_PvTRiseGraph.IFBW = 0D;
            this.m_PvTRiseGraph.IsChanged = false;
            this.m_PvTRiseGraph.IsCustomerMarker = false;
            this.m_PvTRiseGraph.IsKeyTranslateEnable = false;
            this.m_PvTRiseGraph.IsRefreshOnChanged = true;
            this.m_PvTRiseGraph.Location = new System.Drawing.Point(0, 0);
            this.m_PvTRiseGraph.MkrColor = System.Drawing.Color.Red;
            this.m_PvTRiseGraph.MkrIsOnDataPoint = true;
            this.m_PvTRiseGraph.MkrsCount = 0;
            this.m_PvTRiseGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.Cross;
            this.m_PvTRiseGraph.MkrsIsAnnotVisible = true;
            this.m_PvTRiseGraph.MkrsIsCustom = true;
            this.m_PvTRiseGraph.MkrsIsKeyEnable = true;
            this.m_PvTRiseGraph.MkrsIsMouseEnable = true;
            this.m_PvTRiseGraph.MkrsLineWidth = 0F;
            this.m_PvTRiseGraph.MkrVisible = false;
            this.m_PvTRiseGraph.Name = "m_PvTRiseGraph";
            this.m_PvTRiseGraph.NumHDisplayLines = 2;
            this.m_PvTRiseGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.Linear;
            this.m_PvTRiseGraph.SclXDataMax = 1E+07D;
            this.m_PvTRiseGraph.SclXDataMin = 1E+06D;
            this.m_PvTRiseGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.Outside;
            this.m_PvTRiseGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Linear;
            this.m_PvTRiseGraph.SclYMax = 0D;
            this.m_PvTRiseGraph.SclYMin = -120D;
            this.m_PvTRiseGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Outside;
            this.m_PvTRiseGraph.SelectedMarker = 1;
            this.m_PvTRiseGraph.SelectedTrace = 1;
            this.m_PvTRiseGraph.Size = new System.Drawing.Size(672, 336);
            this.m_PvTRiseGraph.TabIndex = 1;
            this.m_PvTRiseGraph.Title = "";
            this.m_PvTRiseGraph.TitleFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_PvTRiseGraph.ValueFont = new System.Drawing.Font("Arial", 14F);
            // 
            // PvTRiseGraphControl
            // 
            Controls.Add(this.m_PvTRiseGraph);
            Name = "PvTRiseGraphControl";
            Size = new System.Drawing.Size(672, 336);
            Controls.SetChildIndex(this.m_PvTRiseGraph, 0);
            Controls.SetChildIndex(this._border, 0);
            ResumeLayout(false);
        }

        /// <summary>
        /// Throws once disposed. Otherwise it draws only when a valid burst is flagged, so a frame
        /// with no valid burst leaves the previously drawn traces on screen.
        /// </summary>
        public void UpdateResults()
        {
            if (this.m_isDisposed)
                throw new ObjectDisposedException(nameof(PvTRiseGraphControl));   

            IBooleanParameter validBurstFound = this.m_data["PVT_GsmValidBurstFound"] as IBooleanParameter;
            if (validBurstFound == null)
                return;

            if (!validBurstFound.Value)
                return;

            // Every trace is loaded first and the graph is refreshed once at the end, rather than
            // once per trace.
            this.DrawResultTrace(); 

            this.DrawMaxHoldTrace();
            this.DrawMinHoldTrace();
            this.DrawLimitLine();
            this.m_PvTRiseGraph.Refresh(RefreshType.csRefreshAll);
        }

        /// <summary>
        /// Loads the envelope into trace 0. Any missing parameter silently skips the update.
        /// </summary>
        private void DrawResultTrace()
        {
            ITimeParameter sampleInterval = this.m_data["PVT_SampleInterval"] as ITimeParameter;
            if (sampleInterval == null)
                return;

            IIntParameter firstBurstStartPoint = this.m_data["PVT_FirstBurstStartPoint"] as IIntParameter;
            if (firstBurstStartPoint == null)
                return;

            // Shifts the time origin back by firstBurstStartPoint samples, so that sample lands at
            // zero if samples are spaced by sampleInterval from xData. For example, an interval of
            // 1e-6 s and a start point of 50 give xData = -50e-6 s, and sample 50 then sits at
            // -50e-6 + 50 × 1e-6 = 0.
            double xData = -1.0 * (sampleInterval.Value * firstBurstStartPoint.Value);

            SAListParameter<float> saRfEnvelopeTrace = this.m_data.SafeGet<SAListParameter<float>>("PVT_RfEnvelopeTrace");
            // Arrays with zero or one point are ignored and the trace keeps its earlier contents.
            if (saRfEnvelopeTrace != null && saRfEnvelopeTrace.Value.Length > 1)
            {
                this.m_PvTRiseGraph.Traces[0].Update(xData, sampleInterval.Value, saRfEnvelopeTrace.Value, saRfEnvelopeTrace.Value.Length, saRfEnvelopeTrace.Value.Length);
            }
        }

        /// <summary>
        /// Fills trace 1 only while max hold is on, using the same origin shift as the envelope so
        /// the traces line up in time.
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

            double xData = -1.0 * (sampleInterval.Value * firstBurstStartPoint.Value);

            SAListParameter<float> saMaxHoldTrace = this.m_data.SafeGet<SAListParameter<float>>("PVT_MaxHoldTrace"); 
            if (saMaxHoldTrace != null && saMaxHoldTrace.Value.Length > 1)
            {
                this.m_PvTRiseGraph.Traces[1].Update(xData, sampleInterval.Value, saMaxHoldTrace.Value, saMaxHoldTrace.Value.Length, saMaxHoldTrace.Value.Length);
            }
        }
 

        /// <summary>
        /// Mirrors DrawMaxHoldTrace for trace 2, gated by the min-hold flag.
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

            double xData = -1.0 * (sampleInterval.Value * firstBurstStartPoint.Value);

            SAListParameter<float> saMinHoldTrace = this.m_data.SafeGet<SAListParameter<float>>("PVT_MinHoldTrace"); 
            if (saMinHoldTrace != null && saMinHoldTrace.Value.Length > 1)
            {
                this.m_PvTRiseGraph.Traces[2].Update(xData, sampleInterval.Value, saMinHoldTrace.Value, saMinHoldTrace.Value.Length, saMinHoldTrace.Value.Length);
            }
        }

        /// <summary>
        /// Loads the upper mask into trace 3 and the lower mask into trace 4, each independently,
        /// so one can update while the other is absent. Loading depends only on PVT_LimitMaskState;
        /// whether the traces are shown is decided in OnLimitMaskStateChanged.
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

            double xData = -1.0 * (sampleInterval.Value * firstBurstStartPoint.Value);

            SAListParameter<float> saUpperLimitMaskTrace = this.m_data.SafeGet<SAListParameter<float>>("PVT_UpperLimitMaskTrace"); 
            if (saUpperLimitMaskTrace != null && saUpperLimitMaskTrace.Value.Length > 1)
            {
                this.m_PvTRiseGraph.Traces[3].Update(xData, sampleInterval.Value, saUpperLimitMaskTrace.Value, saUpperLimitMaskTrace.Value.Length, saUpperLimitMaskTrace.Value.Length);
            }

            SAListParameter<float> saLowerLimitMaskTrace = this.m_data.SafeGet<SAListParameter<float>>("PVT_LowerLimitMaskTrace");
            if (saLowerLimitMaskTrace != null && saLowerLimitMaskTrace.Value.Length > 1)
            {
                this.m_PvTRiseGraph.Traces[4].Update(xData, sampleInterval.Value, saLowerLimitMaskTrace.Value, saLowerLimitMaskTrace.Value.Length, saLowerLimitMaskTrace.Value.Length);
            }
        }

        /// <summary>
        /// Rebuilds all 12 graph markers from the marker handler, then sets the selected marker and
        /// repaints.
        /// </summary>
        public void UpdateMarkers()
        {
            for (int markerNumber = 0; markerNumber < 12; ++markerNumber)
            {
                bool markerButton = this.m_markerDataHandler.GetMarkerState(markerNumber);
                if (!markerButton)
                {
                    this.m_PvTRiseGraph.Markers[markerNumber].Mode = Agilent.SA.Graph.MarkerMode.Off;
                }
                else
                {

                    // Function markers are drawn Off, yet they still receive position and trace
                    // below. A type not listed in the switch keeps its previous mode.
                    switch (this.m_markerDataHandler.GetMarkerType(markerNumber))
                    {
                        case MarkerType.Normal:
                            this.m_PvTRiseGraph.Markers[markerNumber].Mode = MarkerMode.Normal;
                            break;
                        case MarkerType.Delta:
                            // The reference is assigned before the mode switches to Delta, so the
                            // delta is measured against the current reference marker.
                            this.m_PvTRiseGraph.Markers[markerNumber].RefNumber = this.m_markerDataHandler.GetMarkerReference(markerNumber);
                            this.m_PvTRiseGraph.Markers[markerNumber].Mode = MarkerMode.Delta;
                            break;
                        case MarkerType.Function:
                            this.m_PvTRiseGraph.Markers[markerNumber].Mode = MarkerMode.Off;  
                            break;
                    }

                    this.m_PvTRiseGraph.Markers[markerNumber].X = this.m_markerDataHandler.GetMarkerAbsXPosition(markerNumber);
                    this.m_PvTRiseGraph.Markers[markerNumber].Y = this.m_markerDataHandler.GetMarkerAbsYPosition(markerNumber);

                    // The handler's trace number is used directly as an index into Traces, so it
                    // must fall within the graph's trace range.
                    this.m_PvTRiseGraph.Markers[markerNumber].TraceData = this.m_PvTRiseGraph.Traces[this.m_markerDataHandler.GetMarkerTrace(markerNumber)];
                }
            }
            this.m_PvTRiseGraph.SelectedMarker = this.m_markerDataHandler.GetSelectedMarker();
            this.m_PvTRiseGraph.Invalidate(false);
        }
        /// <summary>
        /// Events fire only on change, so activation replays each handler with null args to sync
        /// the graph with the current parameter values. The theme handler is not replayed here.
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
        private void OnDirtyMarkerFlag_ValueChanged(object sender, EventArgs e)
        { 
            // Work is deferred through SafeBeginInvoke, so the dictionary is read when the
            // delegate runs, not when the event was raised.
            this.SafeBeginInvoke(() =>
            { 
                // The type pattern also rejects null, so a missing flag leaves the indicator
                // untouched.
                if (this.m_data.SafeGet<IBooleanParameter>("DirtyMarker") is IBooleanParameter iDirtyMarkerFlag)
                {
                    this.m_PvTRiseGraph.DirtyMarker.Visible = iDirtyMarkerFlag.Value;
                    this.m_PvTRiseGraph.Invalidate(false);  
                }
            });
        }
        /// <summary>
        /// Turns the reference level, the scale per division and the reference position into a
        /// ten-division Y range.
        /// </summary>
        private void OnYAxisValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(() =>
            {
                IAmplitudeParameter pYRefLevel = this.m_data.SafeGet<IAmplitudeParameter>("PVT_YRefLevel_Rise"); 
                IRelativeAmplitudeParameter pYScalePerDiv = this.m_data.SafeGet<IRelativeAmplitudeParameter>("PVT_YScalePerDiv_Rise");
                IEnumParameter pYRefPosition = this.m_data["PVT_YRefPosition_Rise"] as IEnumParameter; 
                if (pYRefPosition == null)
                    return;

                double yMin, yMax;

                // With a reference of -10 and 10 per division: Top gives -110 to -10, Centre gives
                // -60 to 40 and Bottom gives -10 to 90. An unlisted position returns without
                // changing the range.
                switch ((YRefPosition)pYRefPosition.Value)
                {
                    case YRefPosition.Top:

                        yMax = pYRefLevel.Value;
                        yMin = pYRefLevel.Value - pYScalePerDiv.Value * 10.0;
                        break;
                    case YRefPosition.Centre:

                        yMax = pYRefLevel.Value + pYScalePerDiv.Value * 5.0;
                        yMin = pYRefLevel.Value - pYScalePerDiv.Value * 5.0;
                        break;
                    case YRefPosition.Bottom:

                        yMax = pYRefLevel.Value + pYScalePerDiv.Value * 10.0;
                        yMin = pYRefLevel.Value;
                        break;
                    default:
                        return;
                }

                this.m_PvTRiseGraph.SetUpYRange(yMin, yMax);
                // YRef tracks the reference level itself, not the range edges.
                this.m_PvTRiseGraph.YRef.Value = pYRefLevel.Value;
                this.m_PvTRiseGraph.Refresh(RefreshType.csRefreshData);
            });
        }
        /// <summary>
        /// Builds a ten-division time span from the reference time, the scale and the position, the
        /// same way the Y axis does.
        /// </summary>
        private void OnXAxisValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(() =>
            {
                ITimeParameter pXRefLevel = this.m_data.SafeGet<ITimeParameter>("PVT_XRefLevel_Rise");
                ITimeParameter pXScalePerDiv = this.m_data.SafeGet<ITimeParameter>("PVT_XScalePerDiv_Rise");
                IEnumParameter pXRefPosition = this.m_data.SafeGet<IEnumParameter>("PVT_XRefPosition_Rise"); 

                double xMin, xMax;

                // With a reference of 0 s and 100 µs per division: Left gives 0 to 1 ms, Center
                // gives -500 µs to 500 µs and Right gives -1 ms to 0. An unlisted position leaves
                // the range unchanged.
                switch ((XRefPosition)pXRefPosition.Value)
                {
                    case XRefPosition.Left:

                        xMin = pXRefLevel.Value;
                        xMax = pXRefLevel.Value + pXScalePerDiv.Value * 10.0;
                        break;
                    case XRefPosition.Center:

                        xMin = pXRefLevel.Value - pXScalePerDiv.Value * 5.0;
                        xMax = pXRefLevel.Value + pXScalePerDiv.Value * 5.0;
                        break;
                    case XRefPosition.Right:

                        xMin = pXRefLevel.Value - pXScalePerDiv.Value * 10.0;
                        xMax = pXRefLevel.Value;
                        break;
                    default:
                        return;
                }
                
                this.m_PvTRiseGraph.SetUpXRange(xMin, xMax);
                this.m_PvTRiseGraph.Refresh(RefreshType.csRefreshData);  
            });
        }

        /// <summary>
        /// Copies the IF bandwidth value onto the graph's IFBW property and triggers no refresh.
        /// </summary>
        private void OnIfBwChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(() =>
            {
                IFrequencyParameter iFrequencyBw = this.m_data["PVT_IFBW"] as IFrequencyParameter;
                if (iFrequencyBw != null)
                    this.m_PvTRiseGraph.IFBW = iFrequencyBw.Value;
            });
        } 
        /// <summary>
        /// Only toggles trace 1 visibility. The data itself arrives through DrawMaxHoldTrace during
        /// UpdateResults.
        /// </summary>
        private void OnMaxHoldStateChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(() =>
            {
                IBooleanParameter maxHoldState = this.m_data.SafeGet<IBooleanParameter>("PVT_MaxHoldState");
                if (maxHoldState != null)
                {
                    if (maxHoldState.Value)
                        this.m_PvTRiseGraph.Traces[1].On = true;
                    else
                        this.m_PvTRiseGraph.Traces[1].On = false;
                }
            });
        }
        /// <summary>
        /// Same as the max-hold handler, applied to trace 2.
        /// </summary>
        private void OnMinHoldStateChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(() =>
            {
                IBooleanParameter minHoldState = this.m_data.SafeGet<IBooleanParameter>("PVT_MinHoldState");
                if (minHoldState != null)
                {
                    if (minHoldState.Value)
                        this.m_PvTRiseGraph.Traces[2].On = true;
                    else
                        this.m_PvTRiseGraph.Traces[2].On = false;
                }
            });
        }
        /// <summary>
        /// Both flags must be true to show the masks. Upper and lower are always shown or hidden
        /// together, so a cleared allow flag hides mask data that DrawLimitLine may still load.
        /// </summary>
        private void OnLimitMaskStateChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(() =>
            {
                IBooleanParameter limitMaskState = this.m_data.SafeGet<IBooleanParameter>("PVT_LimitMaskState");
                IBooleanParameter allowShowLimitMask =this.m_data.SafeGet<IBooleanParameter>("PVT_AllowToShowLimitMask");
                if (limitMaskState.Value && allowShowLimitMask.Value)
                {
                    this.m_PvTRiseGraph.Traces[3].On = true;
                    this.m_PvTRiseGraph.Traces[4].On = true;
                }
                else
                {
                    this.m_PvTRiseGraph.Traces[3].On = false;
                    this.m_PvTRiseGraph.Traces[4].On = false;
                }
            });
        }
        /// <summary>
        /// Recolours only the lower-mask trace 4. The Black theme sets both its normal and view
        /// colours, White sets only the normal colour, and any other theme leaves the colours
        /// unchanged.
        /// </summary>
        private void OnThemeChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(() =>
            {
                if (this.m_PvTRiseGraph.Themes.CurrentValue == Agilent.SA.Graph.ColorThemes.Type.Black)
                {
                    this.m_PvTRiseGraph.Traces[4].NormalColor = Color.FromArgb(0, 255, 0);
                    this.m_PvTRiseGraph.Traces[4].ViewColor = Color.DarkGreen;
                }
                else if (this.m_PvTRiseGraph.Themes.CurrentValue == Agilent.SA.Graph.ColorThemes.Type.White)//for light theme
                {
                    this.m_PvTRiseGraph.Traces[4].NormalColor = Color.FromArgb(0, 255, 127);
                }
            });
        }
        /// <summary>
        /// Chooses a display unit by magnitude, ignoring sign. For example, 0.0025 gives ms, -3e-5
        /// gives us and 2.5e-7 gives ns.
        /// </summary>
        private string ConvertTimeUnit(double val)
        {
            val = Math.Abs(val);
            // Zero is treated as seconds; without this check it would fall below every threshold
            // and come out as ns.
            if (val == 0 || val >= 1)
                return "s";

            if (val >= 0.001)
                return "ms";

            if (val >= 0.000001)
                return "us";

            return "ns";
        }
        /// <summary>
        /// Scales a value to match the unit ConvertTimeUnit picks, so the thresholds in the two
        /// methods must stay identical. The sign is kept: 0.0025 gives 2.5, -3e-5 gives -30 and
        /// 2.5e-7 gives 250.
        /// </summary>
        private double ConvertTimeValue(double val)
        {
            double tmp = Math.Abs(val);
            if (tmp == 0 || tmp >= 1)
                return val;

            if (tmp >= 0.001)
                return val / 0.001;

            if (tmp >= 0.000001)
                return val / 0.000001;

            return val / 0.000000001;
        }
    }
}
