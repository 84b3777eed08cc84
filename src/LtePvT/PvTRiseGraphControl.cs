/*
 * Shows an LTE power-versus-time rise graph for one measurement, drawing from that measurement's
 * data dictionary and marker handler. The constructor builds and configures the graph, looks up
 * the parameters it needs, and subscribes to their change events. Each change handler posts its
 * work to the UI thread, where it reads the parameter again and redraws the axes, the dirty-marker
 * flag, the IF bandwidth, the ramp lines or the 70 us RMS trace. UpdateResults and UpdateMarkers
 * are called from outside to push new traces and marker readouts. A second trace and its extra
 * parameters are used only when the measurement is an LteAdvPvTMeasurement.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using Agilent.SA.Graph;
using MarkerMode = Agilent.SA.Graph.MarkerMode;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Application.Controls;
using Agilent.SA.Utils;

// To avoid conflicts with those common dialogs
using WF = System.Windows.Forms;


using Agilent.SA.Vsa;
using Agilent.SA;
using Agilent.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.GpsaTypes;
using Agilent.SA.Types;
using Agilent.SA.Application;
using Agilent.SA.Application.DataMiningAtlasInterface;
using Agilent.SA.Application.Reporting;
using Agilent.SA.InstInterfaces.DataMiningAtlasInterface;
using Agilent.SA.Measurements;
using Agilent.SA.DataLoggerXML;
using Keysight.SA.Data;
using Graph = Agilent.SA.Graph;


namespace Agilent.SA.Measurements.LtePvT {
    /// <summary>
    /// An empty designer category stops the Windows Forms designer from opening this class in
    /// design view.
    /// </summary>
    [DesignerCategory("")]
    public class PvTRiseGraphControl : ResultControl {
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Set at the end of Dispose. Once set, Dispose does nothing more, ReleaseResource returns
        /// at once, and UpdateResults throws.
        /// </summary>
        private bool m_isDisposed = false;
        /// <summary>
        /// Assigned once in the constructor and cleared to null in Dispose.
        /// </summary>
        private IDataDictionary m_data;
        private MarkerDataHandler m_markerDataHandler;
        /// <summary>
        /// Created in InitializeComponent, so it already exists when InitializeGraph and the
        /// binding methods run.
        /// </summary>
        private PvTRiseGraphTDLTE m_PvTRiseGraphTDDLTE;
        /// <summary>
        /// This field and the next are looked up again on every UpdateRampLine call rather than
        /// cached here.
        /// </summary>
        private ITimeParameter m_RampUpStartTime;
        private ITimeParameter m_RampUpStopTime;
        /// <summary>
        /// Read with the dictionary indexer and subscribed to without a null check, so the
        /// measurement must supply PVT_RampLineState.
        /// </summary>
        private IBooleanParameter m_RampLineState;

        /// <summary>
        /// Constructor for PvTRiseGraphControl.
        /// </summary>
        public PvTRiseGraphControl(IMeasurement theMeas) {
            // Must run first, because InitializeGraph uses the graph object that this call
            // creates.
            InitializeComponent();

            // The measurement must implement IDataContainer or this cast throws. It must also be
            // an LtePvTMeasurement, or _parentMeas is null and the next line throws.
            m_data = ((IDataContainer)theMeas).DataDictionary;
            _parentMeas = theMeas as LtePvTMeasurement;
            m_markerDataHandler = _parentMeas.MarkerDataHandler;
            m_RampLineState = m_data["PVT_RampLineState"] as IBooleanParameter;

            // BindData must come before BindEvents, because BindEvents subscribes to the 70 us
            // trace-state parameter that BindData looks up.
            InitializeGraph();
            BindData();
            BindEvents();
        }

        private void InitializeGraph() {
            m_PvTRiseGraphTDDLTE.YCenter.Visible = false;
            DefaultGraph = m_PvTRiseGraphTDDLTE;

            // The Advanced measurement adds a second trace. The draw order lists trace 1 first,
            // then trace 0.
            if (_parentMeas is LteAdvPvTMeasurement) {
                m_PvTRiseGraphTDDLTE.NumOfTraces = 2;
                int[] Reversely = new int[] { 1, 0 };
                m_PvTRiseGraphTDDLTE.CDraw.Order = Reversely;
            }
        }

        /// <summary>
        /// These three fields are looked up only for LteAdvPvTMeasurement and stay null otherwise.
        /// Update70usRMSTrace checks only the trace field before using the other two.
        /// </summary>
        private SAListParameter<float> _entireRf70usRMStrace;
        private IBooleanParameter _power70usRMSTraceState;
        private  IEnumParameter _linkType;

        private void BindData() {
            if (_parentMeas is LteAdvPvTMeasurement) {
                _linkType = m_data.SafeGet<IEnumParameter>("DemodLTELinkType");
                _entireRf70usRMStrace = m_data.SafeGet<SAListParameter<float>>("PVT_EntireRf70usRMSTrace");
                _power70usRMSTraceState = m_data.SafeGet<IBooleanParameter>("PVT_70usRMSTraceState");
            }
        }

     
        private void BindEvents() {
            // Every optional parameter below is subscribed only when SafeGet returns non-null. The
            // ramp-line and 70 us state subscriptions at the end have no such check.
            IBooleanParameter dirtyMarkerFlag = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            if (dirtyMarkerFlag != null) {
                EventConnectionManager.Add(dirtyMarkerFlag, OnDirtyMarkerFlag_ValueChanged);
            }
            // Y-Axis Range/Scale changed  
            EventHandler yAxisChanged = new EventHandler(OnYAxisValueChanged);

            IAmplitudeParameter pvtYReflevelRise = m_data.SafeGet<IAmplitudeParameter>("PVT_YRefLevel_Rise");
            if (pvtYReflevelRise != null) {
                EventConnectionManager.Add(pvtYReflevelRise, yAxisChanged);
            }
            IRelativeAmplitudeParameter pvtYscaleDivRise = m_data.SafeGet<IRelativeAmplitudeParameter>("PVT_YScalePerDiv_Rise");
            if (pvtYscaleDivRise != null) {
                EventConnectionManager.Add(pvtYscaleDivRise, yAxisChanged);
            }
            IEnumParameter pvtYrefPositionRise = m_data.SafeGet<IEnumParameter>("PVT_YRefPosition_Rise");
            if (pvtYrefPositionRise != null) {
                EventConnectionManager.Add(pvtYrefPositionRise, yAxisChanged);
            }

            // X-Axis Range/Scale changed 
            EventHandler xAxisChanged = new EventHandler(OnXAxisValueChanged);


            ITimeParameter m_pvtXReflevelRise = m_data.SafeGet<ITimeParameter>("PVT_XRefLevel_Rise");
            if (m_pvtXReflevelRise != null) {
                EventConnectionManager.Add(m_pvtXReflevelRise, xAxisChanged);
            }
            ITimeParameter pvtXscaleDivRise = m_data.SafeGet<ITimeParameter>("PVT_XScalePerDiv_Rise");
            if (pvtXscaleDivRise != null) {
                EventConnectionManager.Add(pvtXscaleDivRise, xAxisChanged);
            }

            IEnumParameter pvtXrefPositionRise = m_data.SafeGet<IEnumParameter>("PVT_XRefPosition_Rise");
            if (pvtXrefPositionRise != null) {
                EventConnectionManager.Add(pvtXrefPositionRise, xAxisChanged);
            }

            IFrequencyParameter m_pvt_infoBB = m_data.SafeGet<IFrequencyParameter>("PVT_InfoBw");
            if (m_pvt_infoBB != null) {
                EventConnectionManager.Add(m_pvt_infoBB, OnIfBwChanged);
            }
            EventConnectionManager.Add(m_RampLineState, OnRampLineStateValueChanged);
            if (_parentMeas is LteAdvPvTMeasurement) {
                EventConnectionManager.Add(_power70usRMSTraceState, On70usRMSTraceState_ValueChanged);
            }
        }

    #region IDisposable Support

        protected override void Dispose(bool disposing) {
            // Makes repeated Dispose calls harmless. Only the first call disposes the graph and
            // clears the references.
            if (m_isDisposed) {
                return;
            }

            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }

                // The graph is disposed only on an explicit dispose. The references are cleared on
                // both paths.
                m_PvTRiseGraphTDDLTE.Dispose();
            }
            m_PvTRiseGraphTDDLTE = null;
            m_data = null;
            base.Dispose(disposing);
            m_isDisposed = true;
        }

        /// <summary>
        /// Release resources.
        /// All graph blocks are created/destroyed during the graph initialization/diposition
        /// so they need to be released every time the result control is resizd. Since "dispose()" and "initialization"
        /// are called when MDI window is closed and opened, the resources need to be released manually.
        /// </summary>
        public void ReleaseResource() {
            // After disposal the graph reference is null, so this guard keeps the next line from
            // throwing.
            if (m_isDisposed) {
                return;
            }

            this.m_PvTRiseGraphTDDLTE.Traces.ReleaseResources();
        }

    #endregion

    #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.m_PvTRiseGraphTDDLTE = new Agilent.SA.Graph.PvTRiseGraphTDLTE();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(672, 336);
            // 
            // m_PvTRiseGraph
            // 
            this.m_PvTRiseGraphTDDLTE.AllowDrop = true;
            this.m_PvTRiseGraphTDDLTE.AnnIsLinesTopAuto = true;
            this.m_PvTRiseGraphTDDLTE.AnnotationOn = true;
            this.m_PvTRiseGraphTDDLTE.AnnXColor = System.Drawing.Color.White;
            this.m_PvTRiseGraphTDDLTE.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.General;
            this.m_PvTRiseGraphTDDLTE.AnnXTitle = "";
            this.m_PvTRiseGraphTDDLTE.AnnXVisible = false;
            this.m_PvTRiseGraphTDDLTE.AnnXYIsForeColor = true;
            this.m_PvTRiseGraphTDDLTE.AnnYColor = System.Drawing.Color.White;
            this.m_PvTRiseGraphTDDLTE.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.General;
            this.m_PvTRiseGraphTDDLTE.AnnYTitle = "";
            this.m_PvTRiseGraphTDDLTE.AnnYVisible = false;
            this.m_PvTRiseGraphTDDLTE.BackColor = System.Drawing.Color.Black;
            this.m_PvTRiseGraphTDDLTE.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Raised;
            this.m_PvTRiseGraphTDDLTE.DataAsStrings = new string[] {
            ""};
            this.m_PvTRiseGraphTDDLTE.DataCount = 6;
            this.m_PvTRiseGraphTDDLTE.DataXUnit = "";
            this.m_PvTRiseGraphTDDLTE.DataYUnit = "";
            this.m_PvTRiseGraphTDDLTE.DebugMask = 0;
            this.m_PvTRiseGraphTDDLTE.DebugName = "";
            this.m_PvTRiseGraphTDDLTE.DirtyMarkerFont = null;
            this.m_PvTRiseGraphTDDLTE.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_PvTRiseGraphTDDLTE.DrawAltColor = System.Drawing.Color.Red;
            this.m_PvTRiseGraphTDDLTE.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.Foreground;
            this.m_PvTRiseGraphTDDLTE.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_PvTRiseGraphTDDLTE.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.Trace;
            this.m_PvTRiseGraphTDDLTE.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.None;
            this.m_PvTRiseGraphTDDLTE.DrawLineWidth = 0F;
            this.m_PvTRiseGraphTDDLTE.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.Solid;
            this.m_PvTRiseGraphTDDLTE.DrawShapeSize = 180;
            this.m_PvTRiseGraphTDDLTE.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.Circle;
            this.m_PvTRiseGraphTDDLTE.DrawSymColor = System.Drawing.Color.Lime;
            this.m_PvTRiseGraphTDDLTE.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.NoState;
            this.m_PvTRiseGraphTDDLTE.DrawSymPilotSize = 15F;
            this.m_PvTRiseGraphTDDLTE.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.NoState;
            this.m_PvTRiseGraphTDDLTE.DrawSymStateSize = 15F;
            this.m_PvTRiseGraphTDDLTE.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.DrawNone;
            this.m_PvTRiseGraphTDDLTE.GraticuleOn = true;
            this.m_PvTRiseGraphTDDLTE.GridBackColor = System.Drawing.Color.Black;
            this.m_PvTRiseGraphTDDLTE.GridBorderColor = System.Drawing.Color.Gray;
            this.m_PvTRiseGraphTDDLTE.GridBorderLineWidth = 2F;
            this.m_PvTRiseGraphTDDLTE.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Raised;
            this.m_PvTRiseGraphTDDLTE.GridColor = System.Drawing.Color.Gray;
            this.m_PvTRiseGraphTDDLTE.GridLineWidth = 1F;
            this.m_PvTRiseGraphTDDLTE.GridText = new string[] {
            ""};
            this.m_PvTRiseGraphTDDLTE.GridVisible = true;
            this.m_PvTRiseGraphTDDLTE.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Dot;
            this.m_PvTRiseGraphTDDLTE.GridXMaxDecades = 10D;
            this.m_PvTRiseGraphTDDLTE.GridXTicks = ((short)(10));
            this.m_PvTRiseGraphTDDLTE.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Dot;
            this.m_PvTRiseGraphTDDLTE.GridYTicks = ((short)(10));
            this.m_PvTRiseGraphTDDLTE.IFBW = 0;
            this.m_PvTRiseGraphTDDLTE.IsChanged = false;
            this.m_PvTRiseGraphTDDLTE.IsCustomerMarker = false;
            this.m_PvTRiseGraphTDDLTE.IsKeyTranslateEnable = false;
            this.m_PvTRiseGraphTDDLTE.IsRefreshOnChanged = true;
            this.m_PvTRiseGraphTDDLTE.Location = new System.Drawing.Point(0, 0);
            this.m_PvTRiseGraphTDDLTE.MkrColor = System.Drawing.Color.Red;
            this.m_PvTRiseGraphTDDLTE.MkrIsOnDataPoint = true;
            this.m_PvTRiseGraphTDDLTE.MkrsCount = 0;
            this.m_PvTRiseGraphTDDLTE.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.Triangle;
            this.m_PvTRiseGraphTDDLTE.MkrsIsAnnotVisible = true;
            this.m_PvTRiseGraphTDDLTE.MkrsIsCustom = true;
            this.m_PvTRiseGraphTDDLTE.MkrsIsKeyEnable = true;
            this.m_PvTRiseGraphTDDLTE.MkrsIsMouseEnable = true;
            this.m_PvTRiseGraphTDDLTE.MkrsLineWidth = 0F;
            this.m_PvTRiseGraphTDDLTE.MkrVisible = false;
            this.m_PvTRiseGraphTDDLTE.Name = "m_PvTRiseGraphTDDLTE";
            this.m_PvTRiseGraphTDDLTE.NumHDisplayLines = 2;
            this.m_PvTRiseGraphTDDLTE.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.LinearX;
            this.m_PvTRiseGraphTDDLTE.SclXDataMax = 10000000D;
            this.m_PvTRiseGraphTDDLTE.SclXDataMin = 1000000D;
            this.m_PvTRiseGraphTDDLTE.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.Manual;
            this.m_PvTRiseGraphTDDLTE.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.LinearY;
            this.m_PvTRiseGraphTDDLTE.SclYMax = 0D;
            this.m_PvTRiseGraphTDDLTE.SclYMin = -120D;
            this.m_PvTRiseGraphTDDLTE.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Manual;
            this.m_PvTRiseGraphTDDLTE.SelectedMarker = 1;
            this.m_PvTRiseGraphTDDLTE.SelectedTrace = 1;
            this.m_PvTRiseGraphTDDLTE.Size = new System.Drawing.Size(672, 336);
            this.m_PvTRiseGraphTDDLTE.TabIndex = 1;
            this.m_PvTRiseGraphTDDLTE.Title = "";
            this.m_PvTRiseGraphTDDLTE.TitleFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_PvTRiseGraphTDDLTE.ValueFont = new System.Drawing.Font("Arial", 14F);

            this.Controls.Add(this.m_PvTRiseGraphTDDLTE);
            this.Name = "PvTRiseGraphControl";
            this.Size = new System.Drawing.Size(672, 336);
            this.Controls.SetChildIndex(this.m_PvTRiseGraphTDDLTE, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);
        }
    #endregion

        /// <summary>
        /// Update the graph control with given result data.
        /// </summary>
        public void UpdateResults() {

            // Order matters here. Trace 0 is drawn first, then the optional trace 1, then the ramp
            // lines, which refresh on their own, and finally one more refresh.
            if (m_isDisposed) {
                throw new ObjectDisposedException("PvTRiseGraphControl");
            }
            DrawResultTrace();

            if (_parentMeas is LteAdvPvTMeasurement) {
                Update70usRMSTrace();
            }
            UpdateRampLine(m_RampLineState.Value);
            m_PvTRiseGraphTDDLTE.Refresh(RefreshType.NoBufferDestruction);// update immediately
        }

        private void Update70usRMSTrace() {
        // Unbound for non-Advanced measurements, so there is nothing to draw.
        if (_entireRf70usRMStrace == null) {
            return;
        }

        int n = _entireRf70usRMStrace.Value.Length;
        // With fewer than two samples the trace is left exactly as it was, and its On state is not
        // changed either.
        if (n < 2) {
            return;
        }
        // Spacing comes from PVT_ActualSampleInterval, unlike trace 0, which uses
        // PVT_SampleInterval. Both traces start at -0.0001.
        ITimeParameter m_actualSampleInterval = m_data["PVT_ActualSampleInterval"] as ITimeParameter;
        // Trace 1 is shown only when the 70 us RMS state is on and the link type is uplink. Any
        // other combination hides it without clearing its data.
        if (_power70usRMSTraceState.Value && (LteLinkType)_linkType.Value == LteLinkType.UL) {
            m_PvTRiseGraphTDDLTE.Traces[1].Update(-0.0001, m_actualSampleInterval.Value, _entireRf70usRMStrace.Value, n, n);
            m_PvTRiseGraphTDDLTE.Traces[1].On = true;
        } else {
            m_PvTRiseGraphTDDLTE.Traces[1].On = false;
        }
        }

        private void UpdateRampLine(bool RampLineState) {
            // The start and stop parameters are fetched fresh each call and are not null-checked.
            // Only the sample-interval lookup below can end the method early.
            m_RampUpStartTime = m_data["PVT_RampUpStart"] as ITimeParameter;
            m_RampUpStopTime = m_data["PVT_RampUpStop"] as ITimeParameter;
            ITimeParameter m_actualSampleInterval = m_data["PVT_ActualSampleInterval"] as ITimeParameter;
            if (m_actualSampleInterval == null) {
                return;
            }

            double tempRampUpStartTime = m_RampUpStartTime.Value;
            double tempRampUpStopTime = m_RampUpStopTime.Value;
            if (RampLineState) {
                // A value of -999 means there is no ramp position, so that line is hidden. For
                // example, start = -999 with a valid stop hides the start line but still shows the
                // stop line.
                if (m_RampUpStartTime.Value != -999) {
                    m_PvTRiseGraphTDDLTE.RampUpStartLine.Visible = true;
                    m_PvTRiseGraphTDDLTE.RampUpStartLine.Value = tempRampUpStartTime;
                } else {
                    m_PvTRiseGraphTDDLTE.RampUpStartLine.Visible = false;
                }
                if (m_RampUpStopTime.Value != -999) {
                    m_PvTRiseGraphTDDLTE.RampUpStopLine.Visible = true;
                    m_PvTRiseGraphTDDLTE.RampUpStopLine.Value = (Double)tempRampUpStopTime;
                } else {
                    m_PvTRiseGraphTDDLTE.RampUpStopLine.Visible = false;
                }
            } else {
                // When the ramp-line state is off, both lines are hidden whatever their stored
                // values are.
                m_PvTRiseGraphTDDLTE.RampUpStartLine.Visible = false;
                m_PvTRiseGraphTDDLTE.RampUpStopLine.Visible = false;
            }
            m_PvTRiseGraphTDDLTE.Refresh(RefreshType.NoBufferDestruction);
        }

        private void DrawResultTrace() {
            ITimeParameter m_sampleInterval = m_data["PVT_SampleInterval"] as ITimeParameter;
            // Without a sample interval nothing is drawn, and the previous trace stays on screen.
            if (m_sampleInterval == null) {
                return;
            }

            SAListParameter<float> rfEnvelopeTrace = m_data.SafeGet<SAListParameter<float>>(
                    "PVT_RfEnvelopeTrace");

            // An envelope with zero or one point is ignored, leaving the previous trace in place.
            if (rfEnvelopeTrace != null && rfEnvelopeTrace.Value.Length > 1) {
                m_PvTRiseGraphTDDLTE.Traces[0].Update(-0.0001, m_sampleInterval.Value , rfEnvelopeTrace.Value, rfEnvelopeTrace.Value.Length, rfEnvelopeTrace.Value.Length);
            }
        }

        /// <summary>
        /// Update graph annotations.
        /// </summary>
        public void UpdateMarkers() {
            // Walks marker indices 0 through 11. Markers that are off are only switched off, and
            // their position and trace are left untouched.
            for (int i = 0; i < 12; i++) {
                if (!m_markerDataHandler.GetMarkerState(i)) {
                    m_PvTRiseGraphTDDLTE.Markers[i].Mode = MarkerMode.Off;
                }
                else {
                    switch (m_markerDataHandler.GetMarkerType(i)) {
                        case MarkerDepInfos.MarkerType.Normal:
                            m_PvTRiseGraphTDDLTE.Markers[i].Mode = MarkerMode.Normal;
                            break;
                        // The reference number is set before the mode switches to Delta.
                        case MarkerDepInfos.MarkerType.DeltaDual:
                            m_PvTRiseGraphTDDLTE.Markers[i].RefNumber =
                                            m_markerDataHandler.GetMarkerReference(i);
                            m_PvTRiseGraphTDDLTE.Markers[i].Mode = MarkerMode.Delta;
                            break;
                        // Noise markers are drawn as off, but they still receive the position and
                        // trace assignment below.
                        case MarkerDepInfos.MarkerType.NoiseMarker:
                            m_PvTRiseGraphTDDLTE.Markers[i].Mode = MarkerMode.Off;
                            break;
                    }
                    m_PvTRiseGraphTDDLTE.Markers[i].X = m_markerDataHandler.GetMarkerAbsXPosition(i);
                    m_PvTRiseGraphTDDLTE.Markers[i].Y = m_markerDataHandler.GetMarkerAbsYPosition(i);
                    // The marker's trace type is used directly as an index into Traces. A
                    // noise-density marker is pointed at the data trace, because no separate
                    // density trace exists.
                    int traceWithMkr = (int)(m_markerDataHandler.GetMarkerTrace(i));
                    if (traceWithMkr == (int)MarkerTraceType.NoiseDensity) {
                        traceWithMkr = (int)MarkerTraceType.Data; // density has trace result of measurment
                    }
                    m_PvTRiseGraphTDDLTE.Markers[i].TraceData = m_PvTRiseGraphTDDLTE.Traces[traceWithMkr];
                }
            }
            // The selected marker number is 1-based. For example, selected marker 3 reads index 2
            // from the marker arrays below.
            m_PvTRiseGraphTDDLTE.SelectedMarker = m_markerDataHandler.GetSelectedMarker();
            if (m_markerDataHandler.IsAnyMarkerOn) {
                int topMkrID = m_markerDataHandler.GetSelectedMarker() - 1;
                MarkerTraceType tracetype = (MarkerTraceType)m_markerDataHandler.GetMarkerTrace(topMkrID);
                String units = "";
                // Units follow marker type and trace. A normal marker gets dBm, a delta marker
                // gets dB, either gets dBm/MHz on the noise-density trace, and a noise marker gets
                // an empty string.
                switch (m_markerDataHandler.GetMarkerType(topMkrID)) {
                    case MarkerDepInfos.MarkerType.Normal:
                        if (tracetype == MarkerTraceType.NoiseDensity) {
                            units = "dBm/MHz";
                        }
                        else {
                            units = "dBm";
                        }
                        break;
                    case MarkerDepInfos.MarkerType.DeltaDual:
                        if (tracetype == MarkerTraceType.NoiseDensity) {
                            units = "dBm/MHz";
                        }
                        else {
                            units = "dB";
                        }
                        break;
                    case MarkerDepInfos.MarkerType.NoiseMarker:
                        units = "";
                        break;
                }
                IDoubleParameterArray topXValue = m_data.SafeGet<IDoubleParameterArray>("MarkerXValue");
                if (topXValue != null) {
                    // The X readout takes the raw numeric value and leaves formatting to the
                    // graph.
                    m_PvTRiseGraphTDDLTE.MarkerReadOut.FirstLineText.Value = topXValue[topMkrID].Value;
                }
                IDoubleParameterArray topYValue = m_data.SafeGet<IDoubleParameterArray>("MarkerYValue");
                if (topYValue != null) {
                    // The Y readout uses the parameter's own formatted text with the units
                    // appended directly, with no separator added.
                    m_PvTRiseGraphTDDLTE.MarkerReadOut.SecondLineText.UseExternalFormat = true;
                    m_PvTRiseGraphTDDLTE.MarkerReadOut.SecondLineText.FormatedString = ((IParameter)topYValue[topMkrID]).FormattedValue + units;
                }
            }
            m_PvTRiseGraphTDDLTE.Invalidate(false);
        }

        /// <summary>
        /// Calls four handlers with null arguments so the graph matches the current parameter
        /// values when the control becomes active. The ramp-line and 70 us trace states are not
        /// refreshed here.
        /// </summary>
        protected override void Activate() {
            OnDirtyMarkerFlag_ValueChanged(this, null);
            OnYAxisValueChanged(this, null);
            OnXAxisValueChanged(this, null);
            OnIfBwChanged(this, null);
        }

        private void OnDirtyMarkerFlag_ValueChanged(object sender, EventArgs e) {
            // Posted to the UI thread. The delegate reads the flag from the dictionary rather than
            // from sender or e, which is why Activate can pass nulls.
            ControlsHelper.SafeBeginInvoke(this, delegate {
                IBooleanParameter dirtyMarker = m_data["DirtyMarker"] as IBooleanParameter;
                if (dirtyMarker != null) {
                    m_PvTRiseGraphTDDLTE.DirtyMarker.Visible = dirtyMarker.Value;
                    m_PvTRiseGraphTDDLTE.Invalidate(false);
                }
            });
        }

        private void OnYAxisValueChanged(object sender, EventArgs e) {
            ControlsHelper.SafeBeginInvoke(this, delegate {
                IAmplitudeParameter pvtYReflevelRise = m_data.SafeGet<IAmplitudeParameter>("PVT_YRefLevel_Rise");
                if (pvtYReflevelRise == null) {
                    return;
                }
                IRelativeAmplitudeParameter pvtYscaleDivRise = m_data.SafeGet<IRelativeAmplitudeParameter>("PVT_YScalePerDiv_Rise");
                if (pvtYscaleDivRise == null) {
                    return;
                }
                IEnumParameter pvtYrefPositionRise = m_data.SafeGet<IEnumParameter>("PVT_YRefPosition_Rise");
                if (pvtYrefPositionRise == null) {
                    return;
                }
                double lowerLimit = 0, upperLimit = 0;
                // The range always spans ten divisions. For example, a reference of -10 with 10
                // per division gives Top -110 to -10, Middle -60 to 40, and Bottom -10 to 90. An
                // unrecognized position returns without changing the graph.
                switch ((YRefPosition)pvtYrefPositionRise.Value) {
                    case YRefPosition.Top:
                        upperLimit = pvtYReflevelRise.Value;
                        lowerLimit = pvtYReflevelRise.Value - pvtYscaleDivRise.Value * 10;
                        break;
                    case YRefPosition.Middle:
                        upperLimit = pvtYReflevelRise.Value + pvtYscaleDivRise.Value * 5;
                        lowerLimit = pvtYReflevelRise.Value - pvtYscaleDivRise.Value * 5;
                        break;
                    case YRefPosition.Bottom:
                        upperLimit = pvtYReflevelRise.Value + pvtYscaleDivRise.Value * 10;
                        lowerLimit = pvtYReflevelRise.Value;
                        break;
                    default: return;
                }
                m_PvTRiseGraphTDDLTE.SetUpYRange(lowerLimit, upperLimit);
                // The reference line is set to the reference level whichever position is chosen.
                m_PvTRiseGraphTDDLTE.YRef.Value = pvtYReflevelRise.Value;
                m_PvTRiseGraphTDDLTE.Refresh(RefreshType.FullPaint);
            });

        }

        private void OnXAxisValueChanged(object sender, EventArgs e) {
            ControlsHelper.SafeBeginInvoke(this, delegate {
                ITimeParameter pvtXReflevelRise = m_data.SafeGet<ITimeParameter>("PVT_XRefLevel_Rise");
                if (pvtXReflevelRise == null) {
                    return;
                }
                ITimeParameter pvtXscaleDivRise = m_data.SafeGet<ITimeParameter>("PVT_XScalePerDiv_Rise");
                if (pvtXscaleDivRise == null) {
                    return;
                }
                IEnumParameter pvtXrefPositionRise = m_data.SafeGet<IEnumParameter>("PVT_XRefPosition_Rise");
                if (pvtXrefPositionRise == null) {
                    return;
                }
                double lowerLimit = 0, upperLimit = 0;
                // Ten divisions, as on the Y axis. For example, a reference of 0 with 1e-6 per
                // division gives Left 0 to 1e-5, Middle -5e-6 to 5e-6, and Right -1e-5 to 0. An
                // unrecognized position returns without changing the graph.
                switch ((XRefPosition)pvtXrefPositionRise.Value) {
                    case XRefPosition.Left:
                        lowerLimit = pvtXReflevelRise.Value;
                        upperLimit = pvtXReflevelRise.Value + pvtXscaleDivRise.Value * 10;
                        break;
                    case XRefPosition.Middle:
                        lowerLimit = pvtXReflevelRise.Value - pvtXscaleDivRise.Value * 5;
                        upperLimit = pvtXReflevelRise.Value + pvtXscaleDivRise.Value * 5;
                        break;
                    case XRefPosition.Right:
                        lowerLimit = pvtXReflevelRise.Value - pvtXscaleDivRise.Value * 10;
                        upperLimit = pvtXReflevelRise.Value;
                        break;
                    default: return;
                }
                m_PvTRiseGraphTDDLTE.SetUpXRange(lowerLimit, upperLimit);
                m_PvTRiseGraphTDDLTE.Refresh(RefreshType.FullPaint);
            });
        }

        private void OnIfBwChanged(object sender, EventArgs e) {
            ControlsHelper.SafeBeginInvoke(this, delegate {
                IFrequencyParameter myIfbw = m_data.SafeGet<IFrequencyParameter>("PVT_InfoBw");
                if (myIfbw != null) {
                    // Only the graph's IFBW property is set here. This handler calls no explicit
                    // Refresh.
                    m_PvTRiseGraphTDDLTE.IFBW = (Double)myIfbw.Value;
                }
            });
        }

        private void OnRampLineStateValueChanged(object sender, EventArgs e) {
            ControlsHelper.SafeBeginInvoke(this, delegate {
             // Runs on the UI thread. UpdateRampLine does its own refresh.
             UpdateRampLine(m_RampLineState.Value);
            });
        }

        private void On70usRMSTraceState_ValueChanged(object sender, EventArgs e) {
            ControlsHelper.SafeBeginInvoke(this, delegate {
                // Trace 1 is updated and the graph refreshed without redrawing trace 0 or the ramp
                // lines.
                Update70usRMSTrace();
                m_PvTRiseGraphTDDLTE.Refresh(RefreshType.NoBufferDestruction);
            });
        }

        private string ConvertTimeUnit(Double val) {
            // Chooses the unit by magnitude and ignores the sign. For example, -2.5e-4 gives "us",
            // and both 0 and values of 1 or more give "s".
            val = Math.Abs(val);
            if (val == 0 || val >= 1) return "s";
            else if (val >= 1e-3) return "ms";
            else if (val >= 1e-6) return "us";
            else return "ns";
        }
        private Double ConvertTimeValue(Double val) {
            // Uses the same thresholds as ConvertTimeUnit but keeps the sign. For example, -2.5e-4
            // becomes -250, to be paired with "us".
            Double tmp = Math.Abs(val);
            if (tmp == 0 || tmp >= 1) return val;
            else if (tmp >= 1e-3) return val / 1e-3;
            else if (tmp >= 1e-6) return val / 1e-6;
            else return val / 1e-9;
        }

        /// <summary>
        /// Returns null after Dispose.
        /// </summary>
        public PvTRiseGraphTDLTE PvTRiseGraphTDDLTE {
            get { return m_PvTRiseGraphTDDLTE; }
        }
        /// <summary>
        /// Assigned with an "as" cast in the constructor. Type tests against LteAdvPvTMeasurement
        /// decide whether the second trace and its parameters are used.
        /// </summary>
        private LtePvTMeasurement _parentMeas;
    }
}
