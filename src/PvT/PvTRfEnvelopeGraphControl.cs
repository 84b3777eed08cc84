/*
 * Shows a measurement's RF envelope as a time-domain graph with five traces: result, max hold, min
 * hold, upper limit and lower limit. The trace data, axis settings and marker state all come from
 * the measurement's data dictionary and its marker handler. The constructor builds and configures
 * the graph, binds its markers to traces, and then subscribes change handlers to dictionary
 * parameters. Each handler queues its work through ControlsHelper.SafeBeginInvoke and rereads the
 * dictionary instead of using the event arguments. Callers push new trace arrays with
 * UpdateResults and marker positions with UpdateMarkers, and Activate replays every handler. In
 * the two multi-slot modes, drawing waits for a valid-burst flag, and every trace is shifted in
 * time so that the first burst start sample sits at zero.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Agilent.SA.Measurements.PvT.Properties;
using Agilent.SA.Measurements;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Data;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Vsa.GSM.UI.ObjectModel;
using Agilent.SA.Graph;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Xsa.Presentation.DrawEngineBase;
using MarkerMode = Agilent.SA.Graph.MarkerMode;

namespace Agilent.SA.Measurements.PvT
{
    /// <summary>
    /// Result control showing the RF envelope trace graph.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class PvTRfEnvelopeGraphControl : Agilent.SA.Application.Controls.ResultControl
    {
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Set at the end of Dispose. After that, a second Dispose does nothing, ReleaseResources
        /// returns quietly and UpdateResults throws ObjectDisposedException.
        /// </summary>
        private bool m_isDisposed = false;
        /// <summary>
        /// The measurement's parameter dictionary, looked up by string key on every draw and in
        /// every handler, so each read sees the current value.
        /// </summary>
        private IDataDictionary m_data = null;

        /// <summary>
        /// Copied once in the constructor. The multi-slot checks in BindEvents, UpdateResults,
        /// Activate and the Draw methods all read this copy, so a later mode change on the
        /// measurement is not seen by an existing control.
        /// </summary>
        private MeasMode m_MeasMode = MeasMode.PvTModR99;

        /// <summary>
        /// Taken from the measurement. UpdateMarkers reads each marker's state, type, reference,
        /// trace and position from it for indices 0 to 11.
        /// </summary>
        private MarkerDataHandler m_markerDataHandler;

        private const int TOTAL_NUM_TRACES = 5;  // 1 Result, 1 MaxHold, 1 MinHold, 1 Upper LimitLine, 1 Lower LimitLine

        /// <summary>
        /// Created in InitializeComponent and set to null in Dispose. Trace indices used throughout
        /// are 0 result, 1 max hold, 2 min hold, 3 upper limit and 4 lower limit, matching the
        /// Update calls in the Draw methods.
        /// </summary>
        private PvTRFEnvelopeGraph m_RfEnvelopeTraceGraph;

        /// <summary>
        /// The two casts with as are not null-checked. A measurement that is not both an
        /// IDataContainer and a PvTMeasurement therefore fails here with NullReferenceException.
        /// </summary>
        public PvTRfEnvelopeGraphControl(Agilent.SA.Application.IMeasurement theMeas)
        {
            // Must run first because it creates m_RfEnvelopeTraceGraph, which every later step
            // dereferences.
            InitializeComponent();
            IDataContainer theIDataContainer = theMeas as IDataContainer;
            m_data = theIDataContainer.DataDictionary;

            var pvtMeasurement = theMeas as PvTMeasurement;
            m_MeasMode = pvtMeasurement.m_MeasMode;

            m_markerDataHandler = pvtMeasurement.MarkerDataHandler;

            InitializeGraph();
            this.DefaultGraph = m_RfEnvelopeTraceGraph;

            // Runs after InitializeGraph has set NumOfTraces, because each marker's TraceData is
            // looked up by index in Traces.
            InitializeMarkers();

            // Subscribing last means any handler that runs finds the traces, markers and default
            // graph already set up.
            BindEvents();
        }

        /// <summary>
        /// If the start or stop parameter is missing, StartX or StopX keeps the zero value that
        /// InitializeComponent set.
        /// </summary>
        private void InitializeGraph()
        {
            this.m_RfEnvelopeTraceGraph.Title = "";

            //start and stop time
            var StartTimeParam = m_data["PVT_StartTime"] as ITimeParameter;
            if (StartTimeParam != null)
                this.m_RfEnvelopeTraceGraph.StartX = StartTimeParam.Value;

            var StopTimeParam = m_data["PVT_StopTime"] as ITimeParameter;
            if (StopTimeParam != null)
                this.m_RfEnvelopeTraceGraph.StopX = StopTimeParam.Value;

            // Five traces are needed because the Draw methods and the limit labels below address
            // indices 0 through 4.
            this.m_RfEnvelopeTraceGraph.NumOfTraces = TOTAL_NUM_TRACES;

            int[] DrawOrderArray = { 2,      //result trace
                                     1,      //maxhold trace
                                     0,      //minhold trace
                                     4,      //lower limit trace
                                     3,      //upper limit trace
                                   }; 
            this.m_RfEnvelopeTraceGraph.CDraw.Order = DrawOrderArray;

            //Set the up limit trace and down limit trace
            this.m_RfEnvelopeTraceGraph.Traces[3].Label.Name = "Upper Limit";
            // Both limit traces get the same normal and view colors here. OnThemeChanged later
            // changes only the lower limit's colors.
            this.m_RfEnvelopeTraceGraph.Traces[3].Label.Visible = true;
            this.m_RfEnvelopeTraceGraph.Traces[3].NormalColor = Color.FromArgb(0, 255, 0);
            this.m_RfEnvelopeTraceGraph.Traces[3].ViewColor = Color.DarkGreen;
            this.m_RfEnvelopeTraceGraph.Traces[4].Label.Name = "Lower Limit";
            this.m_RfEnvelopeTraceGraph.Traces[4].Label.Visible = true;
            this.m_RfEnvelopeTraceGraph.Traces[4].NormalColor = Color.FromArgb(0, 255, 0);
            this.m_RfEnvelopeTraceGraph.Traces[4].ViewColor = Color.DarkGreen;
        }

        /// <summary>
        /// Gives each of the 12 markers a starting trace and a reference marker from the dictionary
        /// arrays. If either array is missing, the markers keep their defaults. The enum value is
        /// cast straight to a trace index, so it must lie in 0 to 4, and both arrays must hold at
        /// least 12 entries.
        /// </summary>
        private void InitializeMarkers()
        {
            var markerTraceEnumParam = m_data["MarkerTraceEnum"] as IEnumParameterArray;
            if (markerTraceEnumParam == null) return;

            var ReferenceToParam = m_data["ReferenceTo"] as IIntParameterArray;
            if (ReferenceToParam == null) return;

            // The count 12 is fixed here and in UpdateMarkers, so the graph's Markers collection
            // must hold at least 12 entries.
            for (int mkrIndex = 0; mkrIndex < 12; mkrIndex++)
            {
                this.m_RfEnvelopeTraceGraph.Markers[mkrIndex].TraceData = m_RfEnvelopeTraceGraph.Traces[(int)markerTraceEnumParam[mkrIndex].Value];
                this.m_RfEnvelopeTraceGraph.Markers[mkrIndex].RefNumber = (int)ReferenceToParam[mkrIndex].Value;
            }
        }

        /// <summary>
        /// Each subscription is made only if the key exists with the expected interface, so a
        /// missing key leaves that setting without live updates. The handlers reread the dictionary
        /// themselves, which lets one handler instance serve several parameters.
        /// </summary>
        private void BindEvents()
        {
            //IFBw
            var pvtIFBWParam = m_data["PVT_IFBW"] as IFrequencyParameter;
            if (pvtIFBWParam != null)
                this.EventConnectionManager.Add(pvtIFBWParam, OnIFBwValueChanged);

            //IFFilterType
            var ifFilterShapeParam = m_data["PVT_IFFilterShape"] as IEnumParameter;
            if (ifFilterShapeParam != null)
                this.EventConnectionManager.Add(ifFilterShapeParam,OnIFFilterType_ValueChanged);

            //NumOfSamples
            var numOfSampleParam = m_data["PVT_ActualAcqPoints"] as IIntParameter;
            if (numOfSampleParam != null)
                this.EventConnectionManager.Add(numOfSampleParam, OnNumOfSamples_ValueChanged);

            //SampleInterval
            var sampleIntervalParam = m_data["PVT_SampleInterval"] as ITimeParameter;
            if (sampleIntervalParam != null)
                this.EventConnectionManager.Add(sampleIntervalParam, OnSampleInterval_ValueChanged);

            //MaxHoldState
            var maxHoldState = m_data["PVT_MaxHoldState"] as IBooleanParameter;
            if (maxHoldState != null)
                this.EventConnectionManager.Add(maxHoldState, OnMaxHoldState_ValueChanged);

            //MinHoldState
            var minHoldState = m_data["PVT_MinHoldState"] as IBooleanParameter;
            if (minHoldState != null)
                this.EventConnectionManager.Add(minHoldState, OnMinHoldState_ValueChanged);

            // Limit visibility depends on both PVT_LimitMaskState and PVT_AllowToShowLimitMask, so
            // one handler instance is attached to both and recomputes from their two current
            // values.
            var onLimitMaskState = new EventHandler(OnLimitMaskState_ValueChanged);
            var limitMaskState = m_data["PVT_LimitMaskState"] as IBooleanParameter;
            if (limitMaskState != null)
                this.EventConnectionManager.Add(limitMaskState, onLimitMaskState);
            var allowToShowLimitMask = m_data["PVT_AllowToShowLimitMask"] as IBooleanParameter;
            if (allowToShowLimitMask != null)
                this.EventConnectionManager.Add(allowToShowLimitMask, onLimitMaskState);

            //DirtyMarkerFlag
            var dirtyMarkerFlagParam = m_data["DirtyMarker"] as IBooleanParameter;
            if (dirtyMarkerFlagParam != null)
                this.EventConnectionManager.Add(dirtyMarkerFlagParam, OnDirtyMarkerFlag_ValueChanged);

            // The three X-axis parameters share one handler because CalculateXRange needs
            // reference level, scale and reference position together. A change to any one of them
            // recomputes the whole range.
            var onXAxisChanged = new EventHandler(OnXAxisChanged);

            var xAxisRefLevel = m_data["PVT_XRefLevel_RfEnv"] as ITimeParameter;
            if (xAxisRefLevel != null)
                this.EventConnectionManager.Add(xAxisRefLevel, onXAxisChanged);

            var xAxisScale = m_data["PVT_XScalePerDiv_RfEnv"] as ITimeParameter;
            if (xAxisScale != null)
                this.EventConnectionManager.Add(xAxisScale, onXAxisChanged);

            var xRefPos = m_data["PVT_XRefPosition_RfEnv"] as IEnumParameter;
            if (xRefPos != null)
                this.EventConnectionManager.Add(xRefPos, onXAxisChanged);

            // Same pattern as the X axis: reference level, scale and position feed one
            // CalculateYRange call, so any of the three triggers a full recompute.
            var onYAxisChanged = new EventHandler(OnYAxisChanged);

            var yAxisRefLevel = m_data["PVT_YRefLevel_RfEnv"] as IAmplitudeParameter;
            if (yAxisRefLevel != null)
                this.EventConnectionManager.Add(yAxisRefLevel, onYAxisChanged);

            var yAxisScale = m_data["YScalePerDiv"] as IRelativeAmplitudeParameter;
            if (yAxisScale != null)
                this.EventConnectionManager.Add(yAxisScale, onYAxisChanged);

            var yRefPos = m_data["PVT_YRefPosition_RfEnv"] as IEnumParameter;
            if (yRefPos != null)
                this.EventConnectionManager.Add(yRefPos, onYAxisChanged);

          
            // When dragging the dashed vertical line for setting burst frame on Time Domain Result graph, Rf Envelope graph should
            // show the highlight Burst Frame also
            switch (m_MeasMode)
            {
                // Only the two multi-slot modes subscribe to PVT_FirstBurstStartPoint and to theme
                // changes. Other modes get neither, so OnThemeChanged never runs for them.
                case MeasMode.PvTMultiSlotTxRampUpDn:
                case MeasMode.PvTMultiSlotRfEnvelope:
                    var firstBurstStartPoint = m_data["PVT_FirstBurstStartPoint"] as IIntParameter;
                    if (firstBurstStartPoint != null)
                        this.EventConnectionManager.Add(firstBurstStartPoint, onXAxisChanged);

                    ((DisplayBase)m_RfEnvelopeTraceGraph).Themes.ThemeChanged += OnThemeChanged;
                    break;

            }

        }

        /// <summary>
        /// release resource
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose( bool disposing )
        {
            // Repeated Dispose calls return here at once.
            if(m_isDisposed)
                return;

            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }

                // OnThemeChanged is detached before the graph is disposed so a theme event cannot
                // reach a disposed graph. The -= is harmless in modes that never subscribed.
                if (m_RfEnvelopeTraceGraph != null)
                {
                    ((DisplayBase)m_RfEnvelopeTraceGraph).Themes.ThemeChanged -= OnThemeChanged;
                    m_RfEnvelopeTraceGraph.Dispose();
                    // ReleaseResources and UpdateResults check m_isDisposed before touching the
                    // graph, which is now null.
                    m_RfEnvelopeTraceGraph = null;
                }
            }
            base.Dispose( disposing );
            // The flag is set after base.Dispose, so it becomes true only once every release step
            // has run. If base.Dispose throws, a later call tries again.
            m_isDisposed = true;
        }

        /// <summary>
        /// Releases the resources held by the graph traces.
        /// </summary>
        public void ReleaseResources()
        {
            // Returns quietly after disposal instead of throwing, unlike UpdateResults.
            if (m_isDisposed)
                return;
            
            this.m_RfEnvelopeTraceGraph.Traces.ReleaseResources();
        }
        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_RfEnvelopeTraceGraph = new PvTRFEnvelopeGraph();
            this.SuspendLayout();
			// 
			// PvTRFEnvelopeGraph
			// 
			this.m_RfEnvelopeTraceGraph.AllowDrop = true;
			this.m_RfEnvelopeTraceGraph.AnnIsLinesTopAuto = true;
			this.m_RfEnvelopeTraceGraph.AnnotationOn = true;
			this.m_RfEnvelopeTraceGraph.AnnXColor = (Xsa.Presentation.BaseColor.Color)System.Drawing.Color.White;
			this.m_RfEnvelopeTraceGraph.AnnXNumberType = (Xsa.Presentation.DrawEngineBase.NumberType)Agilent.SA.Graph.DrawEngine.NumberType.Float;
			this.m_RfEnvelopeTraceGraph.AnnXTitle = "";
			this.m_RfEnvelopeTraceGraph.AnnXVisible = false;
			this.m_RfEnvelopeTraceGraph.AnnXYIsForeColor = true;
			this.m_RfEnvelopeTraceGraph.AnnYColor = (Xsa.Presentation.BaseColor.Color)System.Drawing.Color.White;
			this.m_RfEnvelopeTraceGraph.AnnYNumberType = (Xsa.Presentation.DrawEngineBase.NumberType)Agilent.SA.Graph.DrawEngine.NumberType.Float;
			this.m_RfEnvelopeTraceGraph.AnnYTitle = "";
			this.m_RfEnvelopeTraceGraph.AnnYVisible = false;
			this.m_RfEnvelopeTraceGraph.BackColor = (Xsa.Presentation.BaseColor.Color)System.Drawing.Color.Black;
			this.m_RfEnvelopeTraceGraph.BorderStyle = (Xsa.Presentation.DrawEngineBase.BorderType)Agilent.SA.Graph.DrawEngine.BorderType.None;
			this.m_RfEnvelopeTraceGraph.DataAsStrings = new string[] {
        ""};
			this.m_RfEnvelopeTraceGraph.DataCount = 6;
			this.m_RfEnvelopeTraceGraph.DataXUnit = "";
			this.m_RfEnvelopeTraceGraph.DataYUnit = "";
			this.m_RfEnvelopeTraceGraph.DebugMask = 0;
			this.m_RfEnvelopeTraceGraph.DebugName = "";
			this.m_RfEnvelopeTraceGraph.DirtyFlag = true;
			this.m_RfEnvelopeTraceGraph.Dock = DockStyle.Fill;
			this.m_RfEnvelopeTraceGraph.DrawAltColor = (Xsa.Presentation.BaseColor.Color)System.Drawing.Color.Red;
			this.m_RfEnvelopeTraceGraph.DrawBarType = (Xsa.Presentation.DrawEngineBase.BarDrawType)Agilent.SA.Graph.DrawEngine.BarDrawType.Filled;
			this.m_RfEnvelopeTraceGraph.DrawColor = (Xsa.Presentation.BaseColor.Color)System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
			this.m_RfEnvelopeTraceGraph.DrawGraphType = (Xsa.Presentation.DrawEngineBase.GraphDrawType)Agilent.SA.Graph.DrawEngine.GraphDrawType.Dynamic;
			this.m_RfEnvelopeTraceGraph.DrawLimit = (Xsa.Presentation.DrawEngineBase.DrawLimitType)Agilent.SA.Graph.DrawEngine.DrawLimitType.None;
			this.m_RfEnvelopeTraceGraph.DrawLineWidth = 0F;
			this.m_RfEnvelopeTraceGraph.DrawPointType = (Xsa.Presentation.DrawEngineBase.PointDrawType)Agilent.SA.Graph.DrawEngine.PointDrawType.NonConnect;
			this.m_RfEnvelopeTraceGraph.DrawShapeSize = 180;
			this.m_RfEnvelopeTraceGraph.DrawShapeType = (Xsa.Presentation.DrawEngineBase.ShapeDrawType)Agilent.SA.Graph.DrawEngine.ShapeDrawType.NonFill;
			this.m_RfEnvelopeTraceGraph.DrawSymColor = (Xsa.Presentation.BaseColor.Color)System.Drawing.Color.Lime;
			this.m_RfEnvelopeTraceGraph.DrawSymPilotShape = (Xsa.Presentation.DrawEngineBase.StateType)Agilent.SA.Graph.DrawEngine.StateType.Normal;
			this.m_RfEnvelopeTraceGraph.DrawSymPilotSize = 15F;
			this.m_RfEnvelopeTraceGraph.DrawSymStateShape = (Xsa.Presentation.DrawEngineBase.StateType)Agilent.SA.Graph.DrawEngine.StateType.Normal;
			this.m_RfEnvelopeTraceGraph.DrawSymStateSize = 15F;
			this.m_RfEnvelopeTraceGraph.DrawSymType = (Xsa.Presentation.DrawEngineBase.SymbolDrawType)Agilent.SA.Graph.DrawEngine.SymbolDrawType.None;
			this.m_RfEnvelopeTraceGraph.GraticuleOn = true;
			this.m_RfEnvelopeTraceGraph.GridBackColor = (Xsa.Presentation.BaseColor.Color)System.Drawing.Color.Black;
			this.m_RfEnvelopeTraceGraph.GridBorderColor = (Xsa.Presentation.BaseColor.Color)System.Drawing.Color.Gray;
			this.m_RfEnvelopeTraceGraph.GridBorderLineWidth = 2F;
			this.m_RfEnvelopeTraceGraph.GridBorderStyle = (Xsa.Presentation.DrawEngineBase.BorderType)Agilent.SA.Graph.DrawEngine.BorderType.None;
			this.m_RfEnvelopeTraceGraph.GridColor = (Xsa.Presentation.BaseColor.Color)System.Drawing.Color.Gray;
			this.m_RfEnvelopeTraceGraph.GridLineWidth = 1F;
			this.m_RfEnvelopeTraceGraph.GridText = new string[] {
        ""};
			this.m_RfEnvelopeTraceGraph.GridVisible = true;
			this.m_RfEnvelopeTraceGraph.GridXLineType = (Xsa.Presentation.DrawEngineBase.GridDrawType)Agilent.SA.Graph.DrawEngine.GridDrawType.LinearLine;
			this.m_RfEnvelopeTraceGraph.GridXMaxDecades = 10;
			this.m_RfEnvelopeTraceGraph.GridXTicks = ((short)(10));
			this.m_RfEnvelopeTraceGraph.GridYLineType = (Xsa.Presentation.DrawEngineBase.GridDrawType)Agilent.SA.Graph.DrawEngine.GridDrawType.LinearLine;
			this.m_RfEnvelopeTraceGraph.GridYTicks = ((short)(10));
			this.m_RfEnvelopeTraceGraph.IFBWText = 0;
			this.m_RfEnvelopeTraceGraph.IsChanged = false;
			this.m_RfEnvelopeTraceGraph.IsCustomerMarker = false;
			this.m_RfEnvelopeTraceGraph.IsKeyTranslateEnable = false;
			this.m_RfEnvelopeTraceGraph.IsRefreshOnChanged = true;
            this.m_RfEnvelopeTraceGraph.Location = new System.Drawing.Point(0, 0);
			this.m_RfEnvelopeTraceGraph.MkrColor = (Xsa.Presentation.BaseColor.Color)System.Drawing.Color.Red;
			this.m_RfEnvelopeTraceGraph.MkrIsOnDataPoint = true;
			this.m_RfEnvelopeTraceGraph.MkrsCount = 0;
			this.m_RfEnvelopeTraceGraph.MkrShape = (Xsa.Presentation.DrawEngineBase.MkrShapeType)Agilent.SA.Graph.DrawEngine.MkrShapeType.Cross;
			this.m_RfEnvelopeTraceGraph.MkrsIsAnnotVisible = true;
			this.m_RfEnvelopeTraceGraph.MkrsIsCustom = true;
			this.m_RfEnvelopeTraceGraph.MkrsIsKeyEnable = true;
			this.m_RfEnvelopeTraceGraph.MkrsIsMouseEnable = true;
			this.m_RfEnvelopeTraceGraph.MkrsLineWidth = 0F;
			this.m_RfEnvelopeTraceGraph.MkrVisible = false;
			this.m_RfEnvelopeTraceGraph.Name = "m_RfEnvelopeTraceGraph";
			this.m_RfEnvelopeTraceGraph.NumHDisplayLines = 2;
			this.m_RfEnvelopeTraceGraph.NumOfSamplesText = 0;
			this.m_RfEnvelopeTraceGraph.SclXCoordinate = (Xsa.Presentation.DrawEngineBase.XCoordType)Agilent.SA.Graph.DrawEngine.XCoordType.Linear;
			this.m_RfEnvelopeTraceGraph.SclXDataMax = 0;
			this.m_RfEnvelopeTraceGraph.SclXDataMin = 0;
			this.m_RfEnvelopeTraceGraph.SclXStyle = (Xsa.Presentation.DrawEngineBase.XAxisType)Agilent.SA.Graph.DrawEngine.XAxisType.Log;
			this.m_RfEnvelopeTraceGraph.SclYCoordinate = (Xsa.Presentation.DrawEngineBase.YCoordType)Agilent.SA.Graph.DrawEngine.YCoordType.Dbm;
			this.m_RfEnvelopeTraceGraph.SclYMax = 0D;
			this.m_RfEnvelopeTraceGraph.SclYMin = -120D;
			this.m_RfEnvelopeTraceGraph.SclYStyle = (Xsa.Presentation.DrawEngineBase.YAxisType)Agilent.SA.Graph.DrawEngine.YAxisType.Linear;
			this.m_RfEnvelopeTraceGraph.SelectedMarker = 1;
			this.m_RfEnvelopeTraceGraph.SelectedTrace = 1;
			this.m_RfEnvelopeTraceGraph.Size = new System.Drawing.Size(528, 300);
			this.m_RfEnvelopeTraceGraph.StartX = 0;
			this.m_RfEnvelopeTraceGraph.StopX = 0;
			this.m_RfEnvelopeTraceGraph.TabIndex = 0;
			this.m_RfEnvelopeTraceGraph.Text = "PvTRFEnvelopeGraph";
			this.m_RfEnvelopeTraceGraph.Title = "";
			this.m_RfEnvelopeTraceGraph.TitleFont = new System.Drawing.Font("Arial", 14F);
			this.m_RfEnvelopeTraceGraph.ValueFont = new System.Drawing.Font("Arial", 14F);
			this.m_RfEnvelopeTraceGraph.YRefLevelBottom = 0;
			this.m_RfEnvelopeTraceGraph.YRefLevelTop = 0;

            this.Controls.Add(this.m_RfEnvelopeTraceGraph);

            this.Name = "PvTRfEnvelopeGraphControl";
            this.Size = new System.Drawing.Size(528, 300);
			this.ResumeLayout(false);
		}
        #endregion

        /// <summary>
        /// Draws the result, hold and limit traces with the latest data.
        /// </summary>
        public void UpdateResults()
        {
            if (m_isDisposed)
                throw new ObjectDisposedException("PvTMultiSlotGraphControl");

            //In GSM repeat mode, driver will return invalid data if no valid burst is found
            if (m_MeasMode == MeasMode.PvTMultiSlotTxRampUpDn || m_MeasMode == MeasMode.PvTMultiSlotRfEnvelope)
            {
                // In the multi-slot modes, a missing or false PVT_GsmValidBurstFound skips the
                // whole redraw, including Refresh. The graph then keeps showing the last data
                // drawn.
                var gsmValidBurstFound = m_data["PVT_GsmValidBurstFound"] as IBooleanParameter;
                if (gsmValidBurstFound == null) return;
                if (gsmValidBurstFound.Value == false) return;
            }

            // The four draw steps are independent. Each rereads PVT_SampleInterval and returns on
            // its own if its state or data is missing, so one absent trace does not stop the
            // others. Refresh runs once after all four.
            DrawResultTrace();
            DrawMaxHoldTrace();
            DrawMinHoldTrace();
 
            DrawLimitLine();

            this.m_RfEnvelopeTraceGraph.Refresh();
        }

        /// <summary>
        /// Puts the result array on Traces[0], spacing points one sample interval apart. In the
        /// multi-slot modes the start time becomes minus the sample interval times the first burst
        /// start index, so that sample lands at t = 0. For example, a 1e-6 s interval with a start
        /// point of 200 gives tStart = -2e-4 s, and sample 200 is drawn at 0.
        /// </summary>
        private void DrawResultTrace()
        {
            var timePerSamplePVT = m_data["PVT_SampleInterval"] as ITimeParameter;
            if (timePerSamplePVT == null) return;

            double tStart = 0.0;
            if (m_MeasMode == MeasMode.PvTMultiSlotTxRampUpDn || m_MeasMode == MeasMode.PvTMultiSlotRfEnvelope)
            {
                IIntParameter FirstBurstStartPoint = m_data["PVT_FirstBurstStartPoint"] as IIntParameter;
                if (FirstBurstStartPoint == null) return;

                tStart = -1 * timePerSamplePVT.Value * FirstBurstStartPoint.Value;
            }

            var resultTraceData = m_data.SafeGet<SAListParameter<float>>("PVT_RfEnvelopeTrace");
            // Arrays with fewer than two points are not drawn, so the trace keeps its previous
            // data instead of being cleared.
            if ((resultTraceData != null) && (resultTraceData.Value.Length > 1))
                this.m_RfEnvelopeTraceGraph.Traces[0].Update(tStart, timePerSamplePVT.Value, resultTraceData.Value, resultTraceData.Value.Length, resultTraceData.Value.Length);
        }

        /// <summary>
        /// Pushes data to Traces[1] only while max hold is on. Turning max hold off does not clear
        /// the trace here; OnMaxHoldState_ValueChanged hides it instead. The time offset is
        /// computed exactly as in DrawResultTrace.
        /// </summary>
        private void DrawMaxHoldTrace()
        {
            var MaxHoldStatePVT = m_data["PVT_MaxHoldState"] as IBooleanParameter;
            if (MaxHoldStatePVT == null) return;

            if (!MaxHoldStatePVT.Value) return;

            //get sampleInterval from driver
            var sampleInterval = m_data["PVT_SampleInterval"] as ITimeParameter;
            if (sampleInterval == null) return;

            double tStart = 0.0;
            if (m_MeasMode == MeasMode.PvTMultiSlotTxRampUpDn || m_MeasMode == MeasMode.PvTMultiSlotRfEnvelope)
            {
                IIntParameter FirstBurstStartPoint = m_data["PVT_FirstBurstStartPoint"] as IIntParameter;
                if (FirstBurstStartPoint == null) return;

                tStart = -1 * sampleInterval.Value * FirstBurstStartPoint.Value;
            }

            var MaxHoldTraceData = m_data.SafeGet<SAListParameter<float>>("PVT_MaxHoldTrace");
            if ((MaxHoldTraceData != null) && (MaxHoldTraceData.Value.Length > 1))
                this.m_RfEnvelopeTraceGraph.Traces[1].Update(tStart, sampleInterval.Value, MaxHoldTraceData.Value, (MaxHoldTraceData.Value).Length, (MaxHoldTraceData.Value).Length);
        }

        /// <summary>
        /// Mirrors DrawMaxHoldTrace for Traces[2]. It is gated by PVT_MinHoldState, and visibility
        /// is handled by OnMinHoldState_ValueChanged.
        /// </summary>
        private void DrawMinHoldTrace()
        {
            var MinHoldStatePVT = m_data["PVT_MinHoldState"] as IBooleanParameter;
            if (MinHoldStatePVT == null) return;

            if (!MinHoldStatePVT.Value) return;

            //get sampleInterval from driver
            var sampleInterval = m_data["PVT_SampleInterval"] as ITimeParameter;
            if (sampleInterval == null) return;
 
            double tStart = 0.0;
            if (m_MeasMode == MeasMode.PvTMultiSlotTxRampUpDn || m_MeasMode == MeasMode.PvTMultiSlotRfEnvelope)
            {
                IIntParameter FirstBurstStartPoint = m_data["PVT_FirstBurstStartPoint"] as IIntParameter;
                if (FirstBurstStartPoint == null) return;

                tStart = -1 * sampleInterval.Value * FirstBurstStartPoint.Value;
            }

            var MinHoldTraceData = m_data.SafeGet<SAListParameter<float>>("PVT_MinHoldTrace");
            if ((MinHoldTraceData != null) && (MinHoldTraceData.Value.Length > 1))
                this.m_RfEnvelopeTraceGraph.Traces[2].Update(tStart, sampleInterval.Value, MinHoldTraceData.Value, (MinHoldTraceData.Value).Length, (MinHoldTraceData.Value).Length);
        }

        /// <summary>
        /// Gated only by PVT_LimitMaskState. PVT_AllowToShowLimitMask is not read here and affects
        /// only visibility in OnLimitMaskState_ValueChanged. Both limits share one time offset, and
        /// each is skipped on its own when it has fewer than two points.
        /// </summary>
        private void DrawLimitLine()
        {
            var LimitMaskStatePVT = m_data["PVT_LimitMaskState"] as IBooleanParameter;
            if (LimitMaskStatePVT == null) return;

            if (!LimitMaskStatePVT.Value) return;

            //get sampleInterval from driver
            var sampleInterval = m_data["PVT_SampleInterval"] as ITimeParameter;
            if (sampleInterval == null) return;

            double tStart = 0.0;
            if (m_MeasMode == MeasMode.PvTMultiSlotTxRampUpDn || m_MeasMode == MeasMode.PvTMultiSlotRfEnvelope)
            {
                IIntParameter FirstBurstStartPoint = m_data["PVT_FirstBurstStartPoint"] as IIntParameter;
                if (FirstBurstStartPoint == null) return;

                tStart = -1 * sampleInterval.Value * FirstBurstStartPoint.Value;
            }

            var LimitLineUpperData = m_data.SafeGet<SAListParameter<float>>("PVT_UpperLimitMaskTrace");
            if ((LimitLineUpperData != null) && (LimitLineUpperData.Value.Length > 1))
                this.m_RfEnvelopeTraceGraph.Traces[3].Update(tStart, sampleInterval.Value, LimitLineUpperData.Value, (LimitLineUpperData.Value).Length, (LimitLineUpperData.Value).Length);

            var LimitLineLowerData = m_data.SafeGet<SAListParameter<float>>("PVT_LowerLimitMaskTrace");
            if ((LimitLineLowerData != null) && (LimitLineLowerData.Value.Length > 1))
                this.m_RfEnvelopeTraceGraph.Traces[4].Update(tStart, sampleInterval.Value, LimitLineLowerData.Value, (LimitLineLowerData.Value).Length, (LimitLineLowerData.Value).Length);
        }
 
        //
        // update marker positions.  
        //
        public void UpdateMarkers()
        {
            // update marker position
            for (int i = 0; i < 12; i++)
            {
                // A marker whose state is off is forced to Off and skips the rest of the loop
                // body, so its X, Y and trace keep their last values.
                if (!m_markerDataHandler.GetMarkerState(i))
                {
                    m_RfEnvelopeTraceGraph.Markers[i].Mode = MarkerMode.Off;
                    continue;
                }

                // A delta marker also takes its reference marker number from the handler before
                // its mode is set. A marker whose state is on but whose type is Off still gets its
                // X, Y and trace updated below.
                switch (m_markerDataHandler.GetMarkerType(i))
                {
                    case MarkerDepInfos.MarkerType.Normal:
                        m_RfEnvelopeTraceGraph.Markers[i].Mode = MarkerMode.Normal;
                        break;

                    case MarkerDepInfos.MarkerType.Delta:
                        m_RfEnvelopeTraceGraph.Markers[i].RefNumber = m_markerDataHandler.GetMarkerReference(i);
                        m_RfEnvelopeTraceGraph.Markers[i].Mode = MarkerMode.Delta;
                        break;

                    case MarkerDepInfos.MarkerType.Off:
                        m_RfEnvelopeTraceGraph.Markers[i].Mode = MarkerMode.Off;
                        break;
                }

                m_RfEnvelopeTraceGraph.Markers[i].X = m_markerDataHandler.GetMarkerAbsXPosition(i);
                m_RfEnvelopeTraceGraph.Markers[i].Y = m_markerDataHandler.GetMarkerAbsYPosition(i);
                // GetMarkerTrace is used directly as an index into Traces, so it must return a
                // value from 0 to 4.
                m_RfEnvelopeTraceGraph.Markers[i].TraceData = m_RfEnvelopeTraceGraph.Traces[m_markerDataHandler.GetMarkerTrace(i)];
            }

            // update selected marker
            m_RfEnvelopeTraceGraph.SelectedMarker = m_markerDataHandler.GetSelectedMarker();

            if (m_markerDataHandler.IsAnyMarkerOn)
            {
                // GetSelectedMarker is 1-based while the marker arrays are 0-based. Selected
                // marker 1 therefore reads index 0 of MarkerXValue and MarkerYValue.
                int selectedMarkerIndex = m_markerDataHandler.GetSelectedMarker() - 1;
                string ampUnit = "";
                // A normal marker reads an absolute level and is shown in dBm. A delta marker
                // reads a difference from its reference and is shown in dB.
                switch (m_markerDataHandler.GetMarkerType(selectedMarkerIndex))
                {
                    case Agilent.SA.Measurements.MarkerDepInfos.MarkerType.Normal:
                        ampUnit = "dBm";
                        break;
                    case MarkerDepInfos.MarkerType.Delta:
                        ampUnit = "dB";
                        break;
                    case MarkerDepInfos.MarkerType.Off:
                        ampUnit = "";
                        break;
                }
                var MarkerXValue = m_data["MarkerXValue"] as IDoubleParameterArray;
                if (MarkerXValue != null)
                {
                    // The X readout takes the raw number. The Y readout below takes the
                    // dictionary's formatted string with the unit appended, so a formatted
                    // "-12.34" on a normal marker shows as "-12.34dBm".
                    this.m_RfEnvelopeTraceGraph.MarkerReadOut.FirstLineText.Value = (MarkerXValue[selectedMarkerIndex].Value);
                }
                var MarkerYValue = m_data["MarkerYValue"] as IDoubleParameterArray;
                if (MarkerYValue != null)
                {
                    this.m_RfEnvelopeTraceGraph.MarkerReadOut.SecondLineText.FormatedString = MarkerYValue[selectedMarkerIndex].FormattedValue + ampUnit;
                }
            }
            // Invalidate(false) repaints only the graph control, not its children. This is enough
            // for marker changes and skips the data refresh that UpdateResults performs.
            m_RfEnvelopeTraceGraph.Invalidate(false);
        }

        /// <summary>
        /// Replays every change handler with this as sender and null arguments, so the graph
        /// reflects current parameter values on activation whether or not change events fired
        /// earlier. In the multi-slot modes it does nothing until a valid burst is flagged.
        /// </summary>
        protected override void Activate()
        {
            //In GSM repeat mode, driver will return invalid data if no valid burst is found
            if (m_MeasMode == MeasMode.PvTMultiSlotTxRampUpDn || m_MeasMode == MeasMode.PvTMultiSlotRfEnvelope)
            {
                var gsmValidBurstFound = m_data["PVT_GsmValidBurstFound"] as IBooleanParameter;
                if (gsmValidBurstFound == null) return;
                if (gsmValidBurstFound.Value == false) return;
            }

            OnIFBwValueChanged(this, null);
            OnIFFilterType_ValueChanged(this, null);
            OnNumOfSamples_ValueChanged(this, null);
            OnSampleInterval_ValueChanged(this, null);
            OnMaxHoldState_ValueChanged(this, null);
            OnMinHoldState_ValueChanged(this, null);
            OnLimitMaskState_ValueChanged(this, null);
            OnDirtyMarkerFlag_ValueChanged(this, null);
            OnXAxisChanged(this, null);
            OnYAxisChanged(this, null);
        }

        /// <summary>
        /// Like the other handlers, it ignores sender and arguments and rereads the parameter
        /// inside the queued delegate. This lets it serve both real events and the direct calls
        /// from Activate. It updates only the IF bandwidth annotation, then does a data-changed
        /// refresh.
        /// </summary>
        private void OnIFBwValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                var IFBwValue = m_data.SafeGet<IFrequencyParameter>("PVT_IFBW");
                if (IFBwValue != null)
                {
                    m_RfEnvelopeTraceGraph.IFBWText = IFBwValue.Value;
                    this.m_RfEnvelopeTraceGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)Agilent.SA.Graph.DrawEngine.RefreshType.OnDataChanged);
                }
            });
        }

        /// <summary>
        /// Shows the enum value's ToString() as the filter type annotation, skipping the update
        /// when the parameter is missing.
        /// </summary>
        private void OnIFFilterType_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                var IFFilterTypeValue = m_data["PVT_IFFilterShape"] as IEnumParameter;
                if (IFFilterTypeValue != null)
                {
                    m_RfEnvelopeTraceGraph.IFFilterTypeText = IFFilterTypeValue.Value.ToString();
                    this.m_RfEnvelopeTraceGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)Agilent.SA.Graph.DrawEngine.RefreshType.OnDataChanged);
                }
            });
        }
 
        /// <summary>
        /// Copies the actual acquisition point count into the sample count annotation.
        /// </summary>
        private void OnNumOfSamples_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                var numOfSampleParam = m_data.SafeGet<IIntParameter>("PVT_ActualAcqPoints");
                if (numOfSampleParam != null)
                {
                    this.m_RfEnvelopeTraceGraph.NumOfSamplesText = numOfSampleParam.Value;
                    this.m_RfEnvelopeTraceGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)Agilent.SA.Graph.DrawEngine.RefreshType.OnDataChanged);
                }
            });
        }

        /// <summary>
        /// Copies the sample interval into the time-per-sample annotation. The Draw methods read
        /// the same parameter again for trace spacing.
        /// </summary>
        private void OnSampleInterval_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                var sampleIntervalParam = m_data.SafeGet<ITimeParameter>("PVT_SampleInterval");
                if (sampleIntervalParam != null)
                {
                    this.m_RfEnvelopeTraceGraph.TimePerSampleText = sampleIntervalParam.Value;
                    this.m_RfEnvelopeTraceGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)Agilent.SA.Graph.DrawEngine.RefreshType.OnDataChanged);
                }
            });
        }

        /// <summary>
        /// Only toggles visibility of Traces[1]. New data reaches that trace through
        /// DrawMaxHoldTrace on the next UpdateResults.
        /// </summary>
        private void OnMaxHoldState_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                var maxHoldState = m_data.SafeGet<IBooleanParameter>("PVT_MaxHoldState");
                if (maxHoldState != null)
                {
                    if (maxHoldState.Value)
                    {
                        this.m_RfEnvelopeTraceGraph.Traces[1].On = true;
                    }
                    else
                    {
                        this.m_RfEnvelopeTraceGraph.Traces[1].On = false;
                    }
                }
            });
        }

        /// <summary>
        /// Only toggles visibility of Traces[2]. New data reaches that trace through
        /// DrawMinHoldTrace on the next UpdateResults.
        /// </summary>
        private void OnMinHoldState_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                var minHoldState = m_data.SafeGet<IBooleanParameter>("PVT_MinHoldState");
                if (minHoldState != null)
                {
                    if (minHoldState.Value)
                    {
                        this.m_RfEnvelopeTraceGraph.Traces[2].On = true;
                    }
                    else
                    {
                        this.m_RfEnvelopeTraceGraph.Traces[2].On = false;
                    }
                }
            });
        }

        /// <summary>
        /// Both limit traces are shown only when the limit mask is on and showing it is allowed;
        /// otherwise both are hidden together. If PVT_AllowToShowLimitMask is missing, the handler
        /// returns and visibility stays unchanged.
        /// </summary>
        private void OnLimitMaskState_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                var limitMaskState = m_data.SafeGet<IBooleanParameter>("PVT_LimitMaskState");
                IBooleanParameter allowToShowLimitMask = m_data["PVT_AllowToShowLimitMask"] as IBooleanParameter;
                if (allowToShowLimitMask == null) return;
                if (limitMaskState.Value && allowToShowLimitMask.Value)
                {
                    this.m_RfEnvelopeTraceGraph.Traces[3].On = true;
                    this.m_RfEnvelopeTraceGraph.Traces[4].On = true;
                }
                else
                {
                    this.m_RfEnvelopeTraceGraph.Traces[3].On = false;
                    this.m_RfEnvelopeTraceGraph.Traces[4].On = false;
                }
            });
        }

        /// <summary>
        /// Shows or hides the dirty-marker indicator to match the flag, then repaints without a
        /// data refresh.
        /// </summary>
        private void OnDirtyMarkerFlag_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                var dirtyMarkerFlag = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                if (dirtyMarkerFlag != null)
                {
                    this.m_RfEnvelopeTraceGraph.DirtyMarker.Visible = dirtyMarkerFlag.Value;
                    this.m_RfEnvelopeTraceGraph.Invalidate(false);
                }
            });
        }

        //refresh graph related to x-axis
        private void OnXAxisChanged(object sender, EventArgs e)
        {

            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                var xAxisRefLevel = m_data.SafeGet<ITimeParameter>("PVT_XRefLevel_RfEnv");
                var xAxisScale = m_data.SafeGet<ITimeParameter>("PVT_XScalePerDiv_RfEnv");
                var xRefPos = m_data.SafeGet<IEnumParameter>("PVT_XRefPosition_RfEnv");
                // The reference position enum is passed as an int. It must be 0, 1 or 2, or
                // CalculateXRange throws.
                CalculateXRange(xAxisRefLevel.Value, xAxisScale.Value, (int)xRefPos.Value);      
                this.m_RfEnvelopeTraceGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)Agilent.SA.Graph.DrawEngine.RefreshType.OnDataChanged);
            });
        }

        //refresh graph related to y-axis
        private void OnYAxisChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                var yAxisRefLevel = m_data.SafeGet<IAmplitudeParameter>("PVT_YRefLevel_RfEnv");
                var yAxisScale = m_data.SafeGet<IRelativeAmplitudeParameter>("YScalePerDiv");
                var yRefPos = m_data.SafeGet<IEnumParameter>("PVT_YRefPosition_RfEnv");
                // YRef receives the raw reference level before the visible range is computed from
                // it.
                this.m_RfEnvelopeTraceGraph.YRef.Value = yAxisRefLevel.Value;
                CalculateYRange(yAxisRefLevel.Value, yAxisScale.Value, (int)yRefPos.Value);
                this.m_RfEnvelopeTraceGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)Agilent.SA.Graph.DrawEngine.RefreshType.OnDataChanged);
            });
        }

        /// <summary>
        /// Runs only in the multi-slot modes, where BindEvents subscribes it. The white theme
        /// restores the lower limit's colors from InitializeGraph, the traditional theme changes
        /// only its normal color, and other themes leave it alone.
        /// </summary>
        private void OnThemeChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                if (this.m_RfEnvelopeTraceGraph.Themes.CurrentValue == ColorThemes.Type.White)
                {
                    this.m_RfEnvelopeTraceGraph.Traces[4].NormalColor = Color.FromArgb(0, 255, 0);
                    this.m_RfEnvelopeTraceGraph.Traces[4].ViewColor = Color.DarkGreen;
                }
                else if (this.m_RfEnvelopeTraceGraph.Themes.CurrentValue == ColorThemes.Type.Traditional)
                {
                    this.m_RfEnvelopeTraceGraph.Traces[4].NormalColor = Color.FromArgb(0, 255, 127);
                }
            });
        }

        //calculate x-axis range according to reflevel, perdiv, refposition
        private void CalculateXRange(double refLevel, double scalePerDiv, int xRefPos)
        {
            // The axis spans ten divisions, and the position chooses where refLevel sits: 0 at the
            // left edge, 1 at the center, 2 at the right edge. For example, refLevel 0 with 1e-4 s
            // per division gives -5e-4 s to 5e-4 s at position 1, and -1e-3 s to 0 at position 2.
            double tmpLeft;
            double tmpRight;

            switch (xRefPos)
            {
                case 0:
                    tmpLeft = refLevel;
                    tmpRight = refLevel + scalePerDiv * 10;
                    break;
                case 1:
                    tmpLeft = refLevel - scalePerDiv * 5;
                    tmpRight = refLevel + scalePerDiv * 5;
                    break;
                case 2:
                    tmpLeft = refLevel - scalePerDiv * 10;
                    tmpRight = refLevel;
                    break;
                default:
                    // A position outside 0 to 2 raises an exception instead of falling back to a
                    // default range.
                    throw new Exception("No valid XRefPositionRfEnv exists in PvTRfEnvelopeGraphControl.cs");
            }

            this.m_RfEnvelopeTraceGraph.SetUpXRange(tmpLeft, tmpRight);
        }

        //calculate y-axis range according to reflevel, perdiv, refposition
        private void CalculateYRange(double refLevel, double scalePerDiv, int yRefPos)
        {
            // Also ten divisions, but position 0 puts refLevel at the top, 1 at the center and 2
            // at the bottom. For example, refLevel -10 dBm with 10 dB per division at position 0
            // gives top -10 and bottom -110.
            double top = 0.0;
            double bottom = 0.0;

            switch (yRefPos)
            {
                case 0:
                    top = refLevel;
                    bottom = refLevel - scalePerDiv * 10;
                    break;
                case 1:
                    top = refLevel + scalePerDiv * 5;
                    bottom = refLevel - scalePerDiv * 5;
                    break;
                case 2:
                    top = refLevel + scalePerDiv * 10;
                    bottom = refLevel;
                    break;
                default:
                    throw new Exception("No valid YRefPositionRfEnv exists in PvT PvTRfEnvelopeGraphControl.cs");
            }

            // SetUpYRange takes bottom first, the reverse of the top/bottom order computed above.
            this.m_RfEnvelopeTraceGraph.SetUpYRange(bottom, top);
        }

        private string ConvertTimeUnit(double val)
        {
            val = Math.Abs(val);
            if (val == 0 || val >= 1)
                return "s";
            else if (val >= 0.001)
                return "ms";
            else if (val >= 0.000001)
                return "us";
            else
                return "ns";
        }

        private double ConvertTimeValue(double val)
        {
            double temp = Math.Abs(val);
            if (temp == 0 || temp >= 1)
                return val;
            else if (temp >= 0.001)
                return val / 0.001;
            else if (temp >= 0.000001)
                return val / 0.000001;
            else
                return val / 0.000000001;
        }
    }
}
