/*
 * Shows a measurement's RF envelope on one graph with six traces: the result at index 0, max hold
 * at 1, min hold at 2, the upper and lower limit masks at 3 and 4, and the burst search threshold
 * at 5. The constructor takes the measurement's parameter dictionary and marker handler, sets up
 * the graph and subscribes handlers to parameters so that trace visibility, annotation text and
 * axis ranges follow parameter changes. Each handler queues its work through SafeBeginInvoke and
 * rereads the dictionary rather than its event arguments, which lets Activate replay them with
 * null arguments. Callers push trace data through UpdateResults and marker state through
 * UpdateMarkers. Axis ranges come from a reference level, a scale per division and a reference
 * position spread over ten divisions.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Agilent.SA.InstInterfaces;
using MarkerMode = Agilent.SA.Graph.MarkerMode;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.MarkerDepInfos;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.PvT1xev
{
    /// <summary>
    /// An empty designer category keeps the class from being opened as a designable component, so
    /// the hand-written InitializeComponent below is the only place the layout is defined.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class PvTRfEnvelopeGraphControl : ResultControl
    {
        /// <summary>
        /// The order of steps matters: InitializeComponent creates the graph that every later step
        /// touches, InitializeGraph sets the trace count that InitializeMarkers indexes into, and
        /// BindEvents runs last so no handler fires against a partly configured graph. theMeas must
        /// implement IDataContainer and must be a PvTMeasurement.
        /// </summary>
        public PvTRfEnvelopeGraphControl(IMeasurement theMeas)
        {
            InitializeComponent();

            // A direct cast, so a measurement that does not expose a data dictionary throws
            // InvalidCastException here.
            IDataContainer data = (IDataContainer)theMeas;

            m_data = data.DataDictionary;
            PvTMeasurement theMeasurement = theMeas as PvTMeasurement;
            // This handler is kept for UpdateMarkers, which reads marker state, type, reference
            // and positions from it rather than from the dictionary.
            m_markerDataHandler = theMeasurement.MarkerDataHandler;
            // External format lets UpdateMarkers set the readout's second line from a ready-made
            // string built by MarkerUtilities instead of a raw number.
            m_RfEnvelopeTraceGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;

            InitializeGraph();

            // The graph is created in InitializeComponent, so it is only handed to the base
            // ResultControl as its default graph after that call has run.
            base.DefaultGraph = m_RfEnvelopeTraceGraph;

            // Markers are bound after InitializeGraph, because each marker's TraceData is looked
            // up by index in the six traces created there.
            InitializeMarkers();

            // Y axis unit conversion is left to the graticule; OnAmplitudeUnitChanged sets the
            // current unit it converts to.
            m_RfEnvelopeTraceGraph.Graticule.AutoYAxisUnitConversion = true;

            // With external format, the Y reference annotation shows the text supplied by
            // OnYAxisChanged and OnAmplitudeUnitChanged from the parameter's FormattedValue.
            m_RfEnvelopeTraceGraph.YRef.UseExternalFormat = true;

            BindEvents();
        }

        #region Other Methods

        /// <summary>
        /// Sets the initial time span so that zero on the X axis is the time reference point, then
        /// creates the six traces and sets their draw order, labels and colours. Example: a
        /// reference time of 10 µs and a capture time of 100 µs give StartX = -10 µs and StopX = 90
        /// µs.
        /// </summary>
        private void InitializeGraph()
        {
            m_RfEnvelopeTraceGraph.Title = "";
            ITimeParameter timeRefTime = m_data.SafeGet<ITimeParameter>(Parameters.PvT_TimeRefTime);
            if (timeRefTime != null)
            {
                // Negating the reference time puts samples taken before the reference point at
                // negative times.
                m_RfEnvelopeTraceGraph.StartX = -1*(timeRefTime.Value);
            }
            ITimeParameter captureTimeParam = m_data.SafeGet<ITimeParameter>("PVT_CaptureTime");
            if (captureTimeParam != null)
            {
                // The stop time is the capture time measured from the same reference, e.g. 100 µs
                // − 10 µs = 90 µs.
                m_RfEnvelopeTraceGraph.StopX = captureTimeParam.Value - timeRefTime.Value;
            }

            m_RfEnvelopeTraceGraph.NumOfTraces = TOTAL_NUM_TRACES;
            // The order array is a permutation of the six trace indices handed to the draw engine:
            // min hold (2), max hold (1), result (0), lower limit (4), upper limit (3), then
            // threshold (5).
            int[] order = { 2, 1, 0, 4, 3, 5 };
            m_RfEnvelopeTraceGraph.CDraw.Order = order;
            // The upper and lower limit traces get identical colours so the two lines read as a
            // single mask.
            m_RfEnvelopeTraceGraph.Traces[3].Label.Name = "Upper Limit";
            m_RfEnvelopeTraceGraph.Traces[3].Label.Visible = true;
            m_RfEnvelopeTraceGraph.Traces[3].NormalColor = System.Drawing.Color.FromArgb(0, 255, 0);
            m_RfEnvelopeTraceGraph.Traces[3].ViewColor = System.Drawing.Color.DarkGreen;

            m_RfEnvelopeTraceGraph.Traces[4].Label.Name = "Lower Limit";
            m_RfEnvelopeTraceGraph.Traces[4].Label.Visible = true;
            m_RfEnvelopeTraceGraph.Traces[4].NormalColor = System.Drawing.Color.FromArgb(0, 255, 0);
            m_RfEnvelopeTraceGraph.Traces[4].ViewColor = System.Drawing.Color.DarkGreen;

            // The threshold trace gets a distinct normal colour and keeps the graph's default view
            // colour.
            m_RfEnvelopeTraceGraph.Traces[5].Label.Name = "Burst Search Threshold";
            m_RfEnvelopeTraceGraph.Traces[5].Label.Visible = true;
            m_RfEnvelopeTraceGraph.Traces[5].NormalColor = System.Drawing.Color.FromArgb(0, 0, 255);
        }

        /// <summary>
        /// Binds each marker to the trace and reference marker given by two parallel dictionary
        /// arrays, indexed from 0 to NUMBER_OF_MARKERS − 1. If either array is missing, every
        /// marker keeps the graph's defaults.
        /// </summary>
        private void InitializeMarkers()
        {
            IEnumParameterArray markerTraceEnumArray = m_data.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
            if (markerTraceEnumArray == null)
                return;

            IIntParameterArray markerReferenceToArray = m_data.SafeGet<IIntParameterArray>("ReferenceTo");
            if (markerReferenceToArray == null)
                return;

            for (int aMarker = 0; aMarker < MarkerConstants.NUMBER_OF_MARKERS; aMarker++)
            {
                // The trace enum value is cast to int and used directly as a trace index, so it
                // has to fall within 0 to 5.
                m_RfEnvelopeTraceGraph.Markers[aMarker].TraceData = m_RfEnvelopeTraceGraph.Traces[(int)markerTraceEnumArray[aMarker].Value];
                // This is only the starting reference; UpdateMarkers sets it again from the marker
                // handler for each delta marker.
                m_RfEnvelopeTraceGraph.Markers[aMarker].RefNumber = markerReferenceToArray[aMarker].Value;
            }
        }

        /// <summary>
        /// Subscribes handlers to the parameters that drive this graph; each lookup is
        /// null-checked, so a parameter missing from the dictionary is simply not subscribed.
        /// Several parameters share one handler, because the handler rereads every value it needs
        /// and recomputes the whole result.
        /// </summary>
        private void BindEvents()
        {
            IFrequencyParameter ifbwParam = m_data.SafeGet<IFrequencyParameter>(Parameters.PVT_IFBW);
            if (ifbwParam != null)
            {
                EventConnectionManager.Add(ifbwParam, new EventHandler(this.OnIFBwValueChanged));
            }

            IEnumParameter ifFilterTypeParam = m_data.SafeGet<IEnumParameter>(Parameters.PVT_IFFilterShape);
            if (ifFilterTypeParam != null)
            {
                EventConnectionManager.Add(ifFilterTypeParam, new EventHandler(this.OnIFFilterType_ValueChanged));
            }

            IIntParameter samplePointsParam = m_data.SafeGet<IIntParameter>(Parameters.PVT_ActualAcqPoints);
            if (samplePointsParam != null)
            {
                EventConnectionManager.Add(samplePointsParam, new EventHandler(this.OnNumOfSamples_ValueChanged));
            }

            ITimeParameter samplePointIntervalParam = m_data.SafeGet<ITimeParameter>(Parameters.PVT_SampleInterval);
            if (samplePointIntervalParam != null)
            {
                EventConnectionManager.Add(samplePointIntervalParam, new EventHandler(this.OnSampleInterval_ValueChanged));
            }

            IBooleanParameter maxHoldState = m_data.SafeGet<IBooleanParameter>(Parameters.PVT_MaxHoldState);
            if (maxHoldState != null)
            {
                EventConnectionManager.Add(maxHoldState, new EventHandler(this.OnMaxHoldState_ValueChanged));
            }

            IBooleanParameter minHoldState = m_data.SafeGet<IBooleanParameter>(Parameters.PVT_MinHoldState);
            if (minHoldState != null)
            {
                EventConnectionManager.Add(minHoldState, new EventHandler(this.OnMinHoldState_ValueChanged));
            }

            // These two delegates are shared by the state and allow-to-show parameters below,
            // because a trace is shown only when both flags are true and a change to either must
            // re-evaluate both.
            EventHandler limitMaskStateEventHandler = new EventHandler(this.OnLimitMaskState_ValueChanged);
            EventHandler thresholdStateEventHandler = new EventHandler(this.OnThresholdState_ValueChanged);

            IBooleanParameter limitMaskState = m_data.SafeGet<IBooleanParameter>(Parameters.PVT_LimitMaskState);
            if (limitMaskState != null)
            {
                EventConnectionManager.Add(limitMaskState, limitMaskStateEventHandler);
            }
            // The limit mask shows only when the mask state and this permission flag are both
            // true, so it feeds the same handler.
            IBooleanParameter limitMaskAllowToShowState = m_data.SafeGet<IBooleanParameter>(Parameters.PVT_AllowToShowLimitMask);
            if (limitMaskAllowToShowState != null)
            {
                EventConnectionManager.Add(limitMaskAllowToShowState, limitMaskStateEventHandler);
            }

            IBooleanParameter burstSearchThresholdLineState = m_data.SafeGet<IBooleanParameter>(Parameters.PVT_BurstSearchThresholdLineState);
            if (burstSearchThresholdLineState != null)
            {
                EventConnectionManager.Add(burstSearchThresholdLineState, thresholdStateEventHandler);
            }
            // Like the limit mask, the threshold line needs both its state and this permission
            // flag, so both go to one handler.
            IBooleanParameter burstSearchThresholdAllowShowState = m_data.SafeGet<IBooleanParameter>(Parameters.PVT_AllowToShowBurstSearchThresholdLine);
            if (burstSearchThresholdAllowShowState != null)
            {
                EventConnectionManager.Add(burstSearchThresholdAllowShowState, thresholdStateEventHandler);
            }

            IBooleanParameter dirtyMarkerFlag = m_data.SafeGet<IBooleanParameter>(CommonParameters.Marker.SpecialNames.DirtyMarker);
            if (dirtyMarkerFlag != null)
            {
                EventConnectionManager.Add(dirtyMarkerFlag, new EventHandler(this.OnDirtyMarkerFlag_ValueChanged));
            }

            // bind X axis related events.
            EventHandler onXAxisChangedEventHandler = new EventHandler(this.OnXAxisChanged);

            // These three parameters set the X axis for the full envelope view; the region
            // parameters further down feed the same OnXAxisChanged, which picks one set from the
            // current view.
            ITimeParameter xRefLevelParam = m_data.SafeGet<ITimeParameter>(Parameters.PVT_XRefLevel_RfEnv);
            if (xRefLevelParam != null)
            {
                EventConnectionManager.Add(xRefLevelParam, onXAxisChangedEventHandler);
            }

            ITimeParameter xScaleParam = m_data.SafeGet<ITimeParameter>(Parameters.PVT_XScalePerDiv_RfEnv);
            if (xScaleParam != null)
            {
                EventConnectionManager.Add(xScaleParam, onXAxisChangedEventHandler);
            }

            IEnumParameter xRefPosParam = m_data.SafeGet<IEnumParameter>(Parameters.PVT_XRefPosition_RfEnv);
            if (xRefPosParam != null)
            {
                EventConnectionManager.Add(xRefPosParam, onXAxisChangedEventHandler);
            }

            // bind Y axis related events.
            EventHandler onYAxisChangedEventHandler = new EventHandler(this.OnYAxisChanged);
            // The full-view Y reference is looked up by the literal key "YRefValue";
            // OnYAxisChanged and OnAmplitudeUnitChanged read the same key, so all three must
            // agree.
            IAmplitudeParameter yRefLevelParam = m_data.SafeGet<IAmplitudeParameter>("YRefValue");
            if (yRefLevelParam != null)
            {
                EventConnectionManager.Add(yRefLevelParam, onYAxisChangedEventHandler);
            }

            IRelativeAmplitudeParameter yScaleParam = m_data.SafeGet<IRelativeAmplitudeParameter>(Parameters.YScalePerDiv);
            if (yScaleParam != null)
            {
                EventConnectionManager.Add(yScaleParam, onYAxisChangedEventHandler);
            }

            IEnumParameter yRefPosParam = m_data.SafeGet<IEnumParameter>(Parameters.YRefPosition);
            if (yRefPosParam != null)
            {
                EventConnectionManager.Add(yRefPosParam, onYAxisChangedEventHandler);
            }

            // bind view change event.
            EventHandler viewSwitchChangedEventHandler = new EventHandler(this.OnViewSwitchChanged);
            // The view switch is obtained through DicUtil.SafeBind, the same call both axis
            // handlers use to decide which parameter set to read.
            IEnumParameter viewSwitch = DicUtil.SafeBind(m_data, Parameters.ViewSwitch, typeof(IEnumParameter)) as IEnumParameter;
            if (viewSwitch != null)
            {
                EventConnectionManager.Add(viewSwitch, viewSwitchChangedEventHandler);
            }

            // A second delegate for the same OnXAxisChanged method; a change to either the
            // full-view or the region parameters runs the handler, which rereads the set that
            // matches the current view.
            EventHandler OnXAxisChangedRegionEventHandler = new EventHandler(this.OnXAxisChanged);

            // Region X parameters used when the view is one of the pre, ramp up, flat, ramp down
            // or post regions.
            ITimeParameter pvtRegionXRefLevelParam = m_data.SafeGet<ITimeParameter>(Parameters.PVT_XRefLevel_RfEnvRegion);
            if(pvtRegionXRefLevelParam != null)
            {
                EventConnectionManager.Add(pvtRegionXRefLevelParam, OnXAxisChangedRegionEventHandler);
            }

            ITimeParameter pvtRegionXScaleParam = m_data.SafeGet<ITimeParameter>(Parameters.PVT_XScalePerDiv_RfEnvRegion);
            if (pvtRegionXScaleParam != null)
            {
                EventConnectionManager.Add(pvtRegionXScaleParam, OnXAxisChangedRegionEventHandler);
            }

            IEnumParameter pvtRegionXRefPosParam = m_data.SafeGet<IEnumParameter>(Parameters.PVT_XRefPosition_RfEnvRegion);
            if (pvtRegionXRefPosParam != null)
            {
                EventConnectionManager.Add(pvtRegionXRefPosParam, OnXAxisChangedRegionEventHandler);
            }

            // The region Y parameters likewise share OnYAxisChanged with the full-view Y
            // parameters.
            EventHandler OnYAxisChangedRegionEventHandler = new EventHandler(this.OnYAxisChanged);

            IAmplitudeParameter pvtRegionRefLevelParam = m_data.SafeGet<IAmplitudeParameter>(Parameters.PVT_YRefLevel_RfEnvRegion);
            if (pvtRegionRefLevelParam != null)
            {
                EventConnectionManager.Add(pvtRegionRefLevelParam, OnYAxisChangedRegionEventHandler);
            }

            IRelativeAmplitudeParameter pvtRegionYScaleParam = m_data.SafeGet<IRelativeAmplitudeParameter>(Parameters.PVT_YScalePerDiv_RfEnvRegion);
            if (pvtRegionYScaleParam != null)
            {
                EventConnectionManager.Add(pvtRegionYScaleParam, OnYAxisChangedRegionEventHandler);
            }

            IEnumParameter pvtRegionYRefPosParam = m_data.SafeGet<IEnumParameter>(Parameters.PVT_YRefPosition_RfEnvRegion);
            if (pvtRegionYRefPosParam != null)
            {
                EventConnectionManager.Add(pvtRegionYRefPosParam, OnYAxisChangedRegionEventHandler);
            }

            //bind Pvt defined Start X EventHandler
            ITimeParameter pvtStartXParam = m_data.SafeGet<ITimeParameter>(Parameters.PvT_TimeRefTime);
            // The time reference sets the time axis origin, so changing it also re-runs the X
            // range calculation.
            if (pvtStartXParam != null)
            {
                EventConnectionManager.Add(pvtStartXParam, onXAxisChangedEventHandler);
            }

            // Read through the indexer with an as-cast, so a value of another type yields null and
            // no subscription is made.
            IAmplitudeUnitParameter yAxisUnitParam = m_data["Y Axis Unit"] as IAmplitudeUnitParameter;
            if (yAxisUnitParam != null)
            {
                EventConnectionManager.Add(yAxisUnitParam, new EventHandler(this.OnAmplitudeUnitChanged));
            }
        }

        /// <summary>
        /// A second call returns at once because of m_isDisposed. Components and the graph are
        /// disposed only when disposing is true, the references are cleared on both paths, and the
        /// flag is set last, after the base class has disposed. Once it is set, UpdateResults
        /// throws and ReleaseResources does nothing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (m_isDisposed)
            {
                return;
            }

            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                // The graph is disposed only on the explicit path, where other managed objects may
                // still be touched.
                m_RfEnvelopeTraceGraph.Dispose();
            }

            // Cleared on both paths so the control stops holding the graph and the dictionary.
            m_RfEnvelopeTraceGraph = null;
            m_data = null;

            base.Dispose(disposing);
            m_isDisposed = true;
        }

        /// <summary>
        /// Lets a caller free the traces' resources while the control itself stays alive. After
        /// Dispose it returns at once, since the graph reference has been cleared by then.
        /// </summary>
        public void ReleaseResources()
        {
            if (m_isDisposed)
            {
                return;
            }
            m_RfEnvelopeTraceGraph.Traces.ReleaseResources();
        }

        // note -- this is originally in designer automatically generated;
        //         Since this is a user-defined control, the code was moved
        private void InitializeComponent()
        {
            this.m_RfEnvelopeTraceGraph = new PvTRFEnvelopeGraph();
            this.SuspendLayout();
            // 
            // m_RfEnvelopeTraceGraph
            // 
            this.m_RfEnvelopeTraceGraph.AllowDrop = true;
            this.m_RfEnvelopeTraceGraph.AnnIsLinesTopAuto = true;
            this.m_RfEnvelopeTraceGraph.AnnotationOn = true;
            this.m_RfEnvelopeTraceGraph.AnnXColor = System.Drawing.Color.White;
            this.m_RfEnvelopeTraceGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Normal;
            this.m_RfEnvelopeTraceGraph.AnnXTitle = "";
            this.m_RfEnvelopeTraceGraph.AnnXVisible = false;
            this.m_RfEnvelopeTraceGraph.AnnXYIsForeColor = true;
            this.m_RfEnvelopeTraceGraph.AnnYColor = System.Drawing.Color.White;
            this.m_RfEnvelopeTraceGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Normal;
            this.m_RfEnvelopeTraceGraph.AnnYTitle = "";
            this.m_RfEnvelopeTraceGraph.AnnYVisible = false;
            this.m_RfEnvelopeTraceGraph.BackColor = System.Drawing.Color.Black;
            this.m_RfEnvelopeTraceGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.None;
            this.m_RfEnvelopeTraceGraph.DataAsStrings = new string[] {
        ""};
            this.m_RfEnvelopeTraceGraph.DataCount = 6;
            this.m_RfEnvelopeTraceGraph.DataXUnit = "";
            this.m_RfEnvelopeTraceGraph.DataYUnit = "";
            this.m_RfEnvelopeTraceGraph.DebugMask = 0;
            this.m_RfEnvelopeTraceGraph.DebugName = "";
            this.m_RfEnvelopeTraceGraph.DirtyFlag = true;
            this.m_RfEnvelopeTraceGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_RfEnvelopeTraceGraph.DrawAltColor = System.Drawing.Color.Red;
            this.m_RfEnvelopeTraceGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.None;
            this.m_RfEnvelopeTraceGraph.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_RfEnvelopeTraceGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.Line;
            this.m_RfEnvelopeTraceGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.None;
            this.m_RfEnvelopeTraceGraph.DrawLineWidth = 0F;
            this.m_RfEnvelopeTraceGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.None;
            this.m_RfEnvelopeTraceGraph.DrawShapeSize = 180;
            this.m_RfEnvelopeTraceGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.None;
            this.m_RfEnvelopeTraceGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_RfEnvelopeTraceGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.None;
            this.m_RfEnvelopeTraceGraph.DrawSymPilotSize = 15F;
            this.m_RfEnvelopeTraceGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.None;
            this.m_RfEnvelopeTraceGraph.DrawSymStateSize = 15F;
            this.m_RfEnvelopeTraceGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.None;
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
            this.m_RfEnvelopeTraceGraph.IFBWText = 0;
            this.m_RfEnvelopeTraceGraph.IsChanged = false;
            this.m_RfEnvelopeTraceGraph.IsCustomerMarker = false;
            this.m_RfEnvelopeTraceGraph.IsKeyTranslateEnable = false;
            this.m_RfEnvelopeTraceGraph.IsRefreshOnChanged = true;
            this.m_RfEnvelopeTraceGraph.Location = new System.Drawing.Point(0, 0);
            this.m_RfEnvelopeTraceGraph.MkrColor = System.Drawing.Color.Red;
            this.m_RfEnvelopeTraceGraph.MkrIsOnDataPoint = true;
            this.m_RfEnvelopeTraceGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.Diamond;
            this.m_RfEnvelopeTraceGraph.MkrsCount = 0;
            this.m_RfEnvelopeTraceGraph.MkrsIsAnnotVisible = true;
            this.m_RfEnvelopeTraceGraph.MkrsIsCustom = true;
            this.m_RfEnvelopeTraceGraph.MkrsIsKeyEnable = true;
            this.m_RfEnvelopeTraceGraph.MkrsIsMouseEnable = true;
            this.m_RfEnvelopeTraceGraph.MkrsLineWidth = 0F;
            this.m_RfEnvelopeTraceGraph.MkrVisible = false;
            this.m_RfEnvelopeTraceGraph.Name = "m_RfEnvelopeTraceGraph";
            this.m_RfEnvelopeTraceGraph.NumHDisplayLines = 2;
            this.m_RfEnvelopeTraceGraph.NumOfSamplesText = 0;
            this.m_RfEnvelopeTraceGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.Linear;
            this.m_RfEnvelopeTraceGraph.SclXDataMax = 0D;
            this.m_RfEnvelopeTraceGraph.SclXDataMin = 0D;
            this.m_RfEnvelopeTraceGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.Normal;
            this.m_RfEnvelopeTraceGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Linear;
            this.m_RfEnvelopeTraceGraph.SclYMax = 0D;
            this.m_RfEnvelopeTraceGraph.SclYMin = -120D;
            this.m_RfEnvelopeTraceGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Normal;
            this.m_RfEnvelopeTraceGraph.SelectedMarker = 1;
            this.m_RfEnvelopeTraceGraph.SelectedTrace = 1;
            this.m_RfEnvelopeTraceGraph.Size = new System.Drawing.Size(528, 300);
            this.m_RfEnvelopeTraceGraph.StartX = 0D;
            this.m_RfEnvelopeTraceGraph.StopX = 0D;
            this.m_RfEnvelopeTraceGraph.TabIndex = 0;
            this.m_RfEnvelopeTraceGraph.Text = "PvTRFEnvelopeGraph";
            this.m_RfEnvelopeTraceGraph.Title = "";
            this.m_RfEnvelopeTraceGraph.TitleFont = new System.Drawing.Font("Arial", 14F);
            this.m_RfEnvelopeTraceGraph.ValueFont = new System.Drawing.Font("Arial", 14F);
            this.m_RfEnvelopeTraceGraph.YRefLevelBottom = 0D;
            this.m_RfEnvelopeTraceGraph.YRefLevelTop = 0D;
            // 
            // PvTRfEnvelopeGraphControl
            // 
            this.Controls.Add(this.m_RfEnvelopeTraceGraph);
            this.Name = "PvTRfEnvelopeGraphControl";
            this.Size = new System.Drawing.Size(528, 300);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Loads the result, max hold, min hold, limit and threshold data into traces 0 to 5, then
        /// repaints once. Each draw step checks its own enable flags and minimum length, so a
        /// skipped trace keeps whatever data it held before.
        /// </summary>
        public void UpdateResults()
        {
            // After Dispose the graph reference is null, so the call is refused with
            // ObjectDisposedException instead.
            if (m_isDisposed)
            {
                throw new System.ObjectDisposedException("PvTMultiSlotGraphControl");
            }

            this.DrawResultTrace();
            this.DrawMaxHoldTrace();
            this.DrawMinHoldTrace();
            this.DrawLimitLine();
            this.DrawThresholdLine();

            // A single refresh after all traces are loaded, using RefreshType.Static, where the
            // parameter handlers use RefreshType.Both.
            m_RfEnvelopeTraceGraph.Refresh(RefreshType.Static);
        }

        /// <summary>
        /// Maps the result samples onto the time axis: the first sample sits at minus the reference
        /// time and each following one is one sample interval later. Example: reference 10 µs,
        /// interval 0.1 µs and 1001 samples run from -10 µs to 90 µs, matching the span set in
        /// InitializeGraph.
        /// </summary>
        private void DrawResultTrace()
        {
            ITimeParameter sampleIntervalParam = m_data.SafeGet<ITimeParameter>(Parameters.PVT_SampleInterval);
            if (sampleIntervalParam == null)
            {
                return;
            }

            double startXPosTime = 0;
            // Uses the same origin as StartX in InitializeGraph, so the samples line up with the
            // axis.
            startXPosTime = -1 * m_data.SafeGet<ITimeParameter>(Parameters.PvT_TimeRefTime).Value;

            SAListParameter<float> pvtRFEnvelopeTrace = m_data.SafeGet<SAListParameter<float>>(Parameters.PVT_RfEnvelopeTrace);
            // An empty or single-sample list is skipped, leaving trace 0 with its previous data.
            if (pvtRFEnvelopeTrace != null && (pvtRFEnvelopeTrace.Value.Length > 1))
            {
                // Passes the start time, the time step per sample, the samples, and the array
                // length for both count arguments.
                m_RfEnvelopeTraceGraph.Traces[0].Update(startXPosTime, sampleIntervalParam.Value, pvtRFEnvelopeTrace.Value,
                                                        pvtRFEnvelopeTrace.Value.Length, pvtRFEnvelopeTrace.Value.Length);
            }
        }

        /// <summary>
        /// Loads the max hold samples into trace 1 with the same time mapping as the result trace,
        /// only while max hold is on. Whether the trace is shown is set separately by
        /// OnMaxHoldState_ValueChanged.
        /// </summary>
        private void DrawMaxHoldTrace()
        {
            IBooleanParameter maxHoldStateParam = m_data.SafeGet<IBooleanParameter>(Parameters.PVT_MaxHoldState);
            if (maxHoldStateParam == null)
            {
                return;
            }

            if (maxHoldStateParam.Value == false)
            {
                return;
            }

            ITimeParameter sampleIntervalParam = m_data.SafeGet<ITimeParameter>(Parameters.PVT_SampleInterval);
            if (sampleIntervalParam == null)
            {
                return;
            }

            double startXPosTime = 0;
            startXPosTime = -1 * m_data.SafeGet<ITimeParameter>(Parameters.PvT_TimeRefTime).Value;

            SAListParameter<float> pvtMaxHoldTrace = m_data.SafeGet<SAListParameter<float>>(Parameters.PVT_MaxHoldTrace);
            // Fewer than two samples leaves trace 1 unchanged.
            if (pvtMaxHoldTrace != null && (pvtMaxHoldTrace.Value.Length > 1))
            {
                m_RfEnvelopeTraceGraph.Traces[1].Update(startXPosTime, sampleIntervalParam.Value, pvtMaxHoldTrace.Value,
                                                        pvtMaxHoldTrace.Value.Length, pvtMaxHoldTrace.Value.Length);
            }
        }

        /// <summary>
        /// Loads the min hold samples into trace 2 with the same time mapping, only while min hold
        /// is on; OnMinHoldState_ValueChanged sets whether it is shown.
        /// </summary>
        private void DrawMinHoldTrace()
        {
            IBooleanParameter minHoldStateParam = m_data.SafeGet<IBooleanParameter>(Parameters.PVT_MinHoldState);
            if (minHoldStateParam == null)
            {
                return;
            }

            if (minHoldStateParam.Value == false)
            {
                return;
            }

            ITimeParameter sampleIntervalParam = m_data.SafeGet<ITimeParameter>(Parameters.PVT_SampleInterval);
            if (sampleIntervalParam == null)
            {
                return;
            }

            double startXPosTime = 0;
            startXPosTime = -1 * m_data.SafeGet<ITimeParameter>(Parameters.PvT_TimeRefTime).Value;

            SAListParameter<float> pvtMinHoldTrace = m_data.SafeGet<SAListParameter<float>>(Parameters.PVT_MinHoldTrace);
            if (pvtMinHoldTrace != null && (pvtMinHoldTrace.Value.Length > 1))
            {
                m_RfEnvelopeTraceGraph.Traces[2].Update(startXPosTime, sampleIntervalParam.Value, pvtMinHoldTrace.Value,
                                                        pvtMinHoldTrace.Value.Length, pvtMinHoldTrace.Value.Length);
            }
        }
        /// <summary>
        /// Loads the upper mask into trace 3 and the lower mask into trace 4 with the same time
        /// mapping. Only the mask state gates the data; the allow-to-show flag affects visibility
        /// alone, through OnLimitMaskState_ValueChanged, so data may be loaded into hidden traces.
        /// </summary>
        private void DrawLimitLine()
        {
            IBooleanParameter limitMaskStateParam = m_data.SafeGet<IBooleanParameter>(Parameters.PVT_LimitMaskState);
            if (!limitMaskStateParam.Value) // do not draw limit mask if it is off
            {
                return;
            }

            ITimeParameter sampleIntervalParam = m_data.SafeGet<ITimeParameter>(Parameters.PVT_SampleInterval);

            double startXPosTime = 0;
            startXPosTime = -1 * m_data.SafeGet<ITimeParameter>(Parameters.PvT_TimeRefTime).Value;

            SAListParameter<float> upperMask = m_data.SafeGet<SAListParameter<float>>(Parameters.PVT_UpperLimitMaskTrace);
            // The two masks are checked separately, so one can update while the other keeps its
            // previous data.
            if (upperMask != null && (upperMask.Value.Length > 1))
            {
                m_RfEnvelopeTraceGraph.Traces[3].Update(startXPosTime, sampleIntervalParam.Value, upperMask.Value,
                                        upperMask.Value.Length, upperMask.Value.Length);
            }

            SAListParameter<float> lowerMask = m_data.SafeGet<SAListParameter<float>>(Parameters.PVT_LowerLimitMaskTrace);
            if (lowerMask != null && (lowerMask.Value.Length > 1))
            {
                m_RfEnvelopeTraceGraph.Traces[4].Update(startXPosTime, sampleIntervalParam.Value, lowerMask.Value,
                        lowerMask.Value.Length, lowerMask.Value.Length);
            }
        }

        /// <summary>
        /// Loads the burst search threshold samples into trace 5 with the same time mapping as the
        /// other traces, only while the threshold line state is on.
        /// </summary>
        private void DrawThresholdLine()
        {
            IBooleanParameter thresholdLineStateParam = m_data.SafeGet<IBooleanParameter>(Parameters.PVT_BurstSearchThresholdLineState);
            if (thresholdLineStateParam == null)
                return;

            if (!thresholdLineStateParam.Value) // do not draw limit threshold line if it is off
            {
                return;
            }

            ITimeParameter sampleIntervalParam = m_data.SafeGet<ITimeParameter>(Parameters.PVT_SampleInterval);
            if(sampleIntervalParam == null)
                return;

            double startXPosTime = 0;
            startXPosTime = -1 * m_data.SafeGet<ITimeParameter>(Parameters.PvT_TimeRefTime).Value;

            SAListParameter<float> thresholdTrace = m_data.SafeGet<SAListParameter<float>>(Parameters.PVT_ThresholdTrace);
            // Fewer than two samples leaves trace 5 with its previous data.
            if (thresholdTrace != null && (thresholdTrace.Value.Length > 1))
            {
                m_RfEnvelopeTraceGraph.Traces[5].Update(startXPosTime, sampleIntervalParam.Value, thresholdTrace.Value,
                                        thresholdTrace.Value.Length, thresholdTrace.Value.Length);
            }
        }

        /// <summary>
        /// Update markers data on main RF Envelope graph only
        /// </summary>
        public void UpdateMarkers()
        {
            // The loop index is 0-based and is passed as-is to the marker handler. A marker that
            // is off is set to Off and keeps its last position; one that is on gets a mode from
            // its type, then its absolute position and trace.
            for (int aMarker = 0; aMarker < MarkerConstants.NUMBER_OF_MARKERS; aMarker++)
            {
                if (!m_markerDataHandler.GetMarkerState(aMarker))
                {
                    // continue skips the position and trace assignment below, so an off marker is
                    // not moved.
                    m_RfEnvelopeTraceGraph.Markers[aMarker].Mode = MarkerMode.Off;
                    continue;
                }

                MarkerType aMarkerType = m_markerDataHandler.GetMarkerType(aMarker);
                // A type not listed here leaves the marker's previous mode in place.
                switch (aMarkerType)
                {
                    case MarkerType.Normal:
                        m_RfEnvelopeTraceGraph.Markers[aMarker].Mode = MarkerMode.ActiveMarker;
                        break;

                    case MarkerType.Delta:
                        {
                            // A delta marker's reference is read from the handler on every call,
                            // overriding the value set in InitializeMarkers.
                            m_RfEnvelopeTraceGraph.Markers[aMarker].RefNumber = (int)m_markerDataHandler.GetMarkerReference(aMarker);
                            m_RfEnvelopeTraceGraph.Markers[aMarker].Mode = MarkerMode.DeltaMarker;
                        }
                        break;

                    // Span markers are hidden on this graph, but they still fall through to get a
                    // position and trace below.
                    case MarkerType.Span:
                        m_RfEnvelopeTraceGraph.Markers[aMarker].Mode = MarkerMode.Off;
                        break;
                }

                m_RfEnvelopeTraceGraph.Markers[aMarker].X = m_markerDataHandler.GetMarkerAbsXPosition(aMarker);
                m_RfEnvelopeTraceGraph.Markers[aMarker].Y = m_markerDataHandler.GetMarkerAbsYPosition(aMarker);
                // The trace number from the handler indexes Traces directly, so it has to be
                // within 0 to 5.
                m_RfEnvelopeTraceGraph.Markers[aMarker].TraceData = m_RfEnvelopeTraceGraph.Traces[m_markerDataHandler.GetMarkerTrace(aMarker)];
            }

            // GetSelectedMarker is 1-based, matching the graph's SelectedMarker, which starts at
            // 1.
            m_RfEnvelopeTraceGraph.SelectedMarker = m_markerDataHandler.GetSelectedMarker();
            if (m_markerDataHandler.IsAnyMarkerOn)
            {
                // Converts to the 0-based index used by the dictionary arrays and the handler;
                // selected marker 1 reads element 0.
                int curSelectedMarkerID = m_markerDataHandler.GetSelectedMarker() - 1; // marker ID start at 1
                IDoubleParameterArray markerXValue = m_data.SafeGet<IDoubleParameterArray>(CommonParameters.Marker.MarkerXValue);
                // The readout's first line takes the X value as a number; the second line is set
                // as text because it uses the external format enabled in the constructor.
                m_RfEnvelopeTraceGraph.MarkerReadOut.FirstLineText.Value = markerXValue[curSelectedMarkerID].Value;
                IAmplitudeParameterArray markerYValue = m_data.SafeGet<IAmplitudeParameterArray>(CommonParameters.Marker.MarkerYValue);
                IAmplitudeParameter currentMarkerYValue = markerYValue[curSelectedMarkerID];
                MarkerType aMarkerType = m_markerDataHandler.GetMarkerType(curSelectedMarkerID);
                // Passes true only for a delta marker, so the readout string is built for a
                // relative value in that case.
                string strMkrYValue = MarkerUtilities.ConstructMarkerYReadoutString(currentMarkerYValue,
                                                                                     (aMarkerType.Equals(MarkerType.Delta)));

                m_RfEnvelopeTraceGraph.MarkerReadOut.SecondLineText.FormatedString = strMkrYValue;
            }
            // Invalidate(false) repaints the graph without invalidating its child controls.
            m_RfEnvelopeTraceGraph.Invalidate(false);
        }

        /// <summary>
        /// Replays the parameter handlers with null arguments so the graph takes on the current
        /// parameter state when the control becomes active. This works because every handler
        /// ignores its arguments and rereads the dictionary, and each one queues its work through
        /// SafeBeginInvoke.
        /// </summary>
        protected override void Activate()
        {
            OnIFBwValueChanged(this, null);
            OnIFFilterType_ValueChanged(this, null);
            OnNumOfSamples_ValueChanged(this, null);
            OnSampleInterval_ValueChanged(this, null);
            OnMaxHoldState_ValueChanged(this, null);
            OnMinHoldState_ValueChanged(this, null);
            OnLimitMaskState_ValueChanged(this, null);
            OnThresholdState_ValueChanged(this, null);
            OnDirtyMarkerFlag_ValueChanged(this, null);
            OnViewSwitchChanged(this, null);
            OnXAxisChanged(this, null);
            OnYAxisChanged(this, null);
        }

       /// <summary>
        /// Handler for the 'IBWChangedEvent' live parameter.
        /// Sets the IF Bandwidth value for graphing.
        /// </summary>
        private void OnIFBwValueChanged(object sender, EventArgs e)
        {
            // The value is read inside the queued delegate, so the value in place when it runs is
            // shown; a missing parameter leaves the annotation unchanged.
            this.SafeBeginInvoke(new MethodInvoker(() =>
            {
                IFrequencyParameter ifbwParam = m_data.SafeGet<IFrequencyParameter>(Parameters.PVT_IFBW);
                if (ifbwParam != null)
                {
                    // Sets the IF bandwidth annotation, then refreshes both parts of the graph.
                    m_RfEnvelopeTraceGraph.IFBWText = ifbwParam.Value;
                    m_RfEnvelopeTraceGraph.Refresh(RefreshType.Both);
                }
            }));
        }

        /// <summary>
        /// Handler for the 'IFFilterTypeChangedEvent' live parameter.
        /// Sets the IF Filter Type value for graphing.
        /// </summary>
        private void OnIFFilterType_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(new MethodInvoker(() =>
            {
                IEnumParameter ifFilterTypeParam = m_data.SafeGet<IEnumParameter>(Parameters.PVT_IFFilterShape);
                if (ifFilterTypeParam != null)
                {
                    // The annotation shows the enum value's ToString text.
                    m_RfEnvelopeTraceGraph.IFFilterTypeText = ifFilterTypeParam.Value.ToString();
                    m_RfEnvelopeTraceGraph.Refresh(RefreshType.Both);
                }
            }));
        }

        /// <summary>
        /// Handler for the changes to the 'NumberOfSamples' parameter.
        /// Sets the graph object's NumOfSamples property, and refreshes the graph.
        /// </summary>
        private void OnNumOfSamples_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(new MethodInvoker(() =>
            {
                IIntParameter samplePointsParam = m_data.SafeGet<IIntParameter>(Parameters.PVT_ActualAcqPoints);
                if (samplePointsParam != null)
                {
                    // The actual number of acquired points is what is shown as the sample count.
                    m_RfEnvelopeTraceGraph.NumOfSamplesText = samplePointsParam.Value;
                    m_RfEnvelopeTraceGraph.Refresh(RefreshType.Both);
                }
            }));
        }

        /// <summary>
        /// Handler for the changes to the sample interval parameter.
        /// Sets the graph object's TimePerSample property, and refreshes the graph.
        /// </summary>
        private void OnSampleInterval_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(new MethodInvoker(() =>
            {
                ITimeParameter samplePointIntervalParam = m_data.SafeGet<ITimeParameter>(Parameters.PVT_SampleInterval);
                if (samplePointIntervalParam != null)
                {
                    // The sample interval is shown as the time per sample; the same value sets the
                    // trace X step in the draw methods.
                    m_RfEnvelopeTraceGraph.TimePerSampleText = samplePointIntervalParam.Value;
                    m_RfEnvelopeTraceGraph.Refresh(RefreshType.Both);
                }
            }));
        }

        /// <summary>
        /// Handler for the changes for the Max Hold button.
        /// </summary>
        private void OnMaxHoldState_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(new MethodInvoker(() =>
            {
                IBooleanParameter maxHoldStateParam = m_data.SafeGet<IBooleanParameter>(Parameters.PVT_MaxHoldState);
                if (maxHoldStateParam != null)
                {
                    // Only visibility changes here; the data is loaded by DrawMaxHoldTrace on the
                    // next UpdateResults.
                    if (maxHoldStateParam.Value)
                    {
                        m_RfEnvelopeTraceGraph.Traces[1].On = true;
                    }
                    else
                    {
                        m_RfEnvelopeTraceGraph.Traces[1].On = false;
                    }
                }
            }));
        }

        /// <summary>
        /// Handler for the changes for the Min Hold button.
        /// </summary>
        private void OnMinHoldState_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(new MethodInvoker(() =>
            {
                IBooleanParameter minHoldStateParam = m_data.SafeGet<IBooleanParameter>(Parameters.PVT_MinHoldState);
                if (minHoldStateParam != null)
                {
                    // Trace 2 visibility follows min hold; DrawMinHoldTrace supplies its data.
                    if (minHoldStateParam.Value)
                    {
                        m_RfEnvelopeTraceGraph.Traces[2].On = true;
                    }
                    else
                    {
                        m_RfEnvelopeTraceGraph.Traces[2].On = false;
                    }
                }
            }));
        }

        /// <summary>
        /// Handler for the changes for the Limit Mask button.
        /// </summary>
        private void OnLimitMaskState_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(new MethodInvoker(() =>
            {
                IBooleanParameter limitMaskStateParam = m_data.SafeGet<IBooleanParameter>(Parameters.PVT_LimitMaskState);
                if(limitMaskStateParam == null)
                    return;

                IBooleanParameter limitMaskAllowToShowState = m_data.SafeGet<IBooleanParameter>(Parameters.PVT_AllowToShowLimitMask);
                if (limitMaskAllowToShowState == null)
                    return;

                // Both limit traces are shown only when the mask state and the allow-to-show flag
                // are both true; state on with permission off hides them. A missing parameter
                // returns early and leaves visibility as it was.
                if (limitMaskStateParam.Value && limitMaskAllowToShowState.Value)
                {
                    m_RfEnvelopeTraceGraph.Traces[3].On = true;
                    m_RfEnvelopeTraceGraph.Traces[4].On = true;
                }
                else
                {
                    m_RfEnvelopeTraceGraph.Traces[3].On = false;
                    m_RfEnvelopeTraceGraph.Traces[4].On = false;
                }
            }));
        }

        /// <summary>
        /// Handler for the changes for the Threshold Line button.
        /// </summary>
        private void OnThresholdState_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(new MethodInvoker(() =>
            {
                IBooleanParameter thresholdLaneStateParam = m_data.SafeGet<IBooleanParameter>(Parameters.PVT_BurstSearchThresholdLineState);
                if (thresholdLaneStateParam == null)
                    return;

                IBooleanParameter thresholdLaneAllowToShowState = m_data.SafeGet<IBooleanParameter>(Parameters.PVT_AllowToShowBurstSearchThresholdLine);
                if (thresholdLaneAllowToShowState == null)
                    return;

                // Trace 5 is shown only when the line state and its allow-to-show flag are both
                // true; a missing parameter leaves visibility unchanged.
                if (thresholdLaneStateParam.Value && thresholdLaneAllowToShowState.Value)
                {
                    m_RfEnvelopeTraceGraph.Traces[5].On = true;
                }
                else
                {
                    m_RfEnvelopeTraceGraph.Traces[5].On = false;
                }
            }));
        }

        /// <summary>
        /// Handler for the changes to the 'DirtyMarker' parameter.
        /// Sets the graph object's DirtyMarker property, and refreshes the graph.
        /// </summary>
        private void OnDirtyMarkerFlag_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(new MethodInvoker(() =>
            {
                IBooleanParameter dirtyMarkerParam = m_data.SafeGet<IBooleanParameter>(CommonParameters.Marker.SpecialNames.DirtyMarker);
                if (dirtyMarkerParam != null)
                {
                    // The dirty marker's visibility follows the flag; Invalidate(false) repaints
                    // without a full Refresh.
                    m_RfEnvelopeTraceGraph.DirtyMarker.Visible = dirtyMarkerParam.Value;
                    m_RfEnvelopeTraceGraph.Invalidate(false);
                }
            }));
        }

        /// <summary>
        /// Handler for the changes to RfEnvelopeView/XrefLevel, RfEnvelopeView/XscalePerDiv, or RfEnvelopeView/XrefPos property.
        /// </summary>
        private void OnXAxisChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(new MethodInvoker(() =>
            {
                // The current view decides which X parameter set applies: the full envelope set
                // for RfEnv, or the shared region set for the five region views.
                IEnumParameter viewSwitch = DicUtil.SafeBind(m_data, Parameters.ViewSwitch, typeof(IEnumParameter)) as IEnumParameter;

                ITimeParameter xRefLevelParam = null;
                ITimeParameter xScalePerDivParam = null;
                IEnumParameter xRefPosParam = null;

                // The view value is cast to ViewSelect; a value outside both case groups leaves
                // all three parameters null.
                switch ((ViewSelect)viewSwitch.Value)
                {
                    case ViewSelect.RfEnv:
                        xRefLevelParam = m_data.SafeGet<ITimeParameter>(Parameters.PVT_XRefLevel_RfEnv);
                        if (xRefLevelParam == null)
                            return;

                        xScalePerDivParam = m_data.SafeGet<ITimeParameter>(Parameters.PVT_XScalePerDiv_RfEnv);
                        if (xScalePerDivParam == null)
                            return;

                        xRefPosParam = m_data.SafeGet<IEnumParameter>(Parameters.PVT_XRefPosition_RfEnv);
                        if (xRefPosParam == null)
                            return;
                        break;
                    case ViewSelect.PreRegion:
                    case ViewSelect.RampUpRegion:
                    case ViewSelect.FlatRegion:
                    case ViewSelect.RampDownRegion:
                    case ViewSelect.PostRegion:
                        xRefLevelParam = m_data.SafeGet<ITimeParameter>(Parameters.PVT_XRefLevel_RfEnvRegion);
                        if (xRefLevelParam == null)
                            return;

                        xScalePerDivParam = m_data.SafeGet<ITimeParameter>(Parameters.PVT_XScalePerDiv_RfEnvRegion);
                        if (xScalePerDivParam == null)
                            return;

                        xRefPosParam = m_data.SafeGet<IEnumParameter>(Parameters.PVT_XRefPosition_RfEnvRegion);
                        if (xRefPosParam == null)
                            return;
                        break;
                }

                // Also catches a view value that matched neither case group, leaving the X range
                // unchanged.
                if (xRefLevelParam == null || xScalePerDivParam == null || xRefPosParam == null)
                {
                    return;
                }
                // The reference position enum is passed as an int and cast to XRefPositionRfEnv in
                // CalculateXRange, which throws for any value other than Left, Center or Right.
                // Example: reference 0, scale 10 µs, Left gives 0 to 100 µs.
                CalculateXRange(xRefLevelParam.Value, xScalePerDivParam.Value, (int)xRefPosParam.Value);

                m_RfEnvelopeTraceGraph.Refresh(RefreshType.Both);
            }));
        }

        /// <summary>
        /// Handler for the changes to the View channel change.
        /// </summary>
        private void OnViewSwitchChanged(object sender, EventArgs e)
        {
            // Both axes depend on the view, so both axis handlers are re-run; each queues its own
            // work again through SafeBeginInvoke.
            this.SafeBeginInvoke(new MethodInvoker(() =>
            {
                OnXAxisChanged(this, null);
                OnYAxisChanged(this, null);
            }));
        }

        /// <summary>
        /// Handler for the changes to RfEnvelopeView/YrefLevel, RfEnvelopeView/YscalePerDiv, and RfEnvelopeView/YrefPos property.
        /// </summary>
        private void OnYAxisChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(new MethodInvoker(() =>
            {
                // The same view selection as OnXAxisChanged, choosing between the full-view Y
                // parameters and the region Y parameters.
                IEnumParameter viewSwitch = DicUtil.SafeBind(m_data, Parameters.ViewSwitch, typeof(IEnumParameter)) as IEnumParameter;

                IAmplitudeParameter yRefLevelParam = null;
                IRelativeAmplitudeParameter yScalePerDivParam = null;
                IEnumParameter yRefPosParam = null;

                switch ((ViewSelect)viewSwitch.Value)
                {
                    case ViewSelect.RfEnv:
                        yRefLevelParam = m_data.SafeGet<IAmplitudeParameter>("YRefValue");
                        if (yRefLevelParam == null)
                            return;

                        yScalePerDivParam = m_data.SafeGet<IRelativeAmplitudeParameter>(Parameters.YScalePerDiv);
                        if (yScalePerDivParam == null)
                            return;

                        yRefPosParam = m_data.SafeGet<IEnumParameter>(Parameters.YRefPosition);
                        if (yRefPosParam == null)
                            return;
                        break;
                    case ViewSelect.PreRegion:
                    case ViewSelect.RampUpRegion:
                    case ViewSelect.FlatRegion:
                    case ViewSelect.RampDownRegion:
                    case ViewSelect.PostRegion:
                        yRefLevelParam = m_data.SafeGet<IAmplitudeParameter>(Parameters.PVT_YRefLevel_RfEnvRegion);
                        if (yRefLevelParam == null)
                            return;

                        yScalePerDivParam = m_data.SafeGet<IRelativeAmplitudeParameter>(Parameters.PVT_YScalePerDiv_RfEnvRegion);
                        if (yScalePerDivParam == null)
                            return;

                        yRefPosParam = m_data.SafeGet<IEnumParameter>(Parameters.PVT_YRefPosition_RfEnvRegion);
                        if (yRefPosParam == null)
                            return;
                        break;
                }

                // Also catches a view value that matched neither case group, leaving the Y range
                // and reference text unchanged.
                if (yRefLevelParam == null || yScalePerDivParam == null || yRefPosParam == null)
                {
                    return;
                }

                // The reference text is set from the parameter's formatted value before the range
                // is computed, since the annotation uses external format.
                m_RfEnvelopeTraceGraph.YRef.FormatedString = yRefLevelParam.FormattedValue;
                // Example: reference 0, scale 10, Top gives a range from -100 up to 0.
                CalculateYRange(yRefLevelParam.Value, yScalePerDivParam.Value, (int)yRefPosParam.Value);

                m_RfEnvelopeTraceGraph.Refresh(RefreshType.Both);
            }));
        }

        /// <summary>
        /// When the Y axis unit changes, converts the parameter's unit to the graph's unit type and
        /// reformats the Y reference text. The reference text is reformatted because its formatted
        /// value depends on the unit.
        /// </summary>
        private void OnAmplitudeUnitChanged(object sender, EventArgs e)
        {
            MethodInvoker methodDelegate = delegate()
            {
                // The key's presence is checked first, so the handler does nothing when the
                // dictionary has no Y axis unit.
                if (m_data.Contains("Y Axis Unit"))
                {
                    IAmplitudeUnitParameter ampUnitParam = m_data.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
                    
                    m_RfEnvelopeTraceGraph.YUnitConversion.CurrentUnit = m_RfEnvelopeTraceGraph.YUnitConversion.ConvertToYUnitType(ampUnitParam.Value);

                    // Always reads the full-view "YRefValue", whichever view is current.
                    IAmplitudeParameter refValue = m_data.SafeGet<IAmplitudeParameter>("YRefValue");
                    m_RfEnvelopeTraceGraph.YRef.FormatedString = refValue.FormattedValue;
                    m_RfEnvelopeTraceGraph.RefreshDisplay(RefreshType.Both);   //refresh call 
                }
            };
            
            this.SafeBeginInvoke(methodDelegate);
        }

        /// <summary>
        /// Spreads ten divisions around the reference: Left puts it at the left edge, Center in the
        /// middle and Right at the right edge. Example: reference 20 µs, scale 5 µs gives 20 to 70
        /// µs for Left, -5 to 45 µs for Center and -30 to 20 µs for Right. Any other position value
        /// throws.
        /// </summary>
        private void CalculateXRange(double refLevel, double scalePerDiv, int xRefPos)
        {
            double endPoint;
            double startingPoint;

            switch ((XRefPositionRfEnv)xRefPos)
            {
                case XRefPositionRfEnv.Left:
                    startingPoint = refLevel;
                    endPoint = refLevel + scalePerDiv * 10;
                    break;
                case XRefPositionRfEnv.Center:
                    startingPoint = refLevel - scalePerDiv * 5;
                    endPoint = refLevel + scalePerDiv * 5;
                    break;
                case XRefPositionRfEnv.Right:
                    startingPoint = refLevel - scalePerDiv * 10;
                    endPoint = refLevel;
                    break;
                default:
                    throw new System.Exception("No valid XRefPositionRfEnv exists in PvTRfEnvelopeGraphControl.cs");
            }

            m_RfEnvelopeTraceGraph.SetUpXRange(startingPoint, endPoint);
        }

        /// <summary>
        /// Spreads ten divisions vertically: Top puts the reference at the top edge, Center in the
        /// middle and Bottom at the bottom edge. startingPoint holds the upper value and endPoint
        /// the lower one. Example: reference 0, scale 10 gives 0 over -100 for Top, 50 over -50 for
        /// Center and 100 over 0 for Bottom. Any other position value throws.
        /// </summary>
        private void CalculateYRange(double refLevel, double scalePerDiv, int yRefPos)
        {
            double endPoint;
            double startingPoint;

            switch ((YRefPositionRfEnv)yRefPos)
            {
                case YRefPositionRfEnv.Top:
                    startingPoint = refLevel;
                    endPoint = refLevel - scalePerDiv * 10;
                    break;
                case YRefPositionRfEnv.Center:
                    startingPoint = refLevel + scalePerDiv * 5;
                    endPoint = refLevel - scalePerDiv * 5;
                    break;
                case YRefPositionRfEnv.Bottom:
                    startingPoint = refLevel + scalePerDiv * 10;
                    endPoint = refLevel;
                    break;
                default:
                    throw new System.Exception("No valid YRefPositionRfEnv exists in PvT PvTRfEnvelopeGraphControl.cs");
            }

            // Passes the lower value first and the upper value second.
            m_RfEnvelopeTraceGraph.SetUpYRange(endPoint, startingPoint);
        }

        #endregion

        #region MemberData

        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Set at the end of Dispose and checked by Dispose, ReleaseResources and UpdateResults.
        /// </summary>
        private bool m_isDisposed = false;

        /// <summary>
        /// The measurement's parameter dictionary, read by every method and handler in this class;
        /// it is set to null in Dispose.
        /// </summary>
        private IDataDictionary m_data;
        /// <summary>
        /// Source of marker state for UpdateMarkers.
        /// </summary>
        private MarkerDataHandler m_markerDataHandler;

        /// <summary>
        /// Created in InitializeComponent, configured by InitializeGraph and InitializeMarkers, and
        /// set to null in Dispose.
        /// </summary>
        PvTRFEnvelopeGraph m_RfEnvelopeTraceGraph;

        /// <summary>
        /// Matches the trace indices 0 to 5 used by the draw methods and the visibility handlers.
        /// </summary>
        private const int TOTAL_NUM_TRACES = 6;

        #endregion
    }
}
