/*
 * Shows the rising-edge part of a WLAN power-versus-time measurement in a graph, taking everything
 * it draws from the measurement's data dictionary. The constructor builds the inner graph, links
 * its twelve markers to traces, and subscribes to the axis, bandwidth, hold-state, dirty-marker
 * and ramp-line parameters. Each change then reruns the matching handler, which reads the current
 * value again and applies it through ControlsHelper.SafeBeginInvoke. Activate replays most of
 * those handlers so a newly shown control matches the stored settings. The owner calls
 * UpdateResults to redraw the traces and ramp lines, and UpdateMarkers to copy marker state from
 * the marker data handler.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;

using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using System.Windows.Forms;
using MarkerMode = Agilent.SA.Graph.MarkerMode;


namespace Agilent.SA.Measurements.WlanPvT
{
    [DesignerCategory("")]
    public class PvTRiseGraphControl : ResultControl
    {
        private Container components = null; // Required by the VS.Net designer

        /// <summary>
        /// Set once Dispose has finished. After that, ReleaseResource does nothing, a second
        /// Dispose returns at once, and UpdateResults throws.
        /// </summary>
        private bool m_isDisposed;
        /// <summary>
        /// The measurement's data dictionary. Every handler looks parameters up here by name at
        /// call time rather than keeping them, so each handler sees the newest value. It is set to
        /// null by Dispose.
        /// </summary>
        private IDataDictionary m_data;
        /// <summary>
        /// Taken from the measurement in the constructor. UpdateMarkers uses it as the only source
        /// of marker state, type, reference, position, trace and selection.
        /// </summary>
        private MarkerDataHandler m_markerDataHandler;
        /// <summary>
        /// Created by InitializeComponent and disposed in Dispose. It is also exposed through the
        /// PvTRiseGraphWlan property.
        /// </summary>
        private PvTRiseGraphWlan m_PvTRiseGraphWlan;
        /// <summary>
        /// These two are overwritten by each UpdateRampLine call with a fresh dictionary lookup, so
        /// they only hold whatever the last call found.
        /// </summary>
        private ITimeParameter m_RampUpStartTime;
        private ITimeParameter m_RampUpStopTime;
        /// <summary>
        /// Looked up once in the constructor. BindEvents subscribes to it and UpdateRampLine reads
        /// it on every call.
        /// </summary>
        private IBooleanParameter m_RampLineState;

        /// <summary>
        /// PvT Graph Control Constructor
        /// </summary>
        /// <param name="theMeas"></param>
        public PvTRiseGraphControl(IMeasurement theMeas)
        {
            // Must run first, because it creates m_PvTRiseGraphWlan, which every later step in the
            // constructor uses.
            InitializeComponent();

            m_data = theMeas.DataDictionary;

            // The marker data handler is only available on the concrete WlanPvTMeasurement type,
            // so the measurement is used as that type here.
            WlanPvTMeasurement meas = theMeas as WlanPvTMeasurement;
            m_markerDataHandler = meas.MarkerDataHandler;

            // Fetched before BindEvents, which registers a handler on this parameter directly.
            m_RampLineState = m_data["PVT_RampLineState"] as IBooleanParameter;

            InitializeGraph();
            InitializeMarkers();
            BindEvents();
        }

        private void InitializeGraph()
        {
            // Hides the graph's Y centre element. The Y reference line itself is still positioned
            // by OnYAxisValueChanged.
            m_PvTRiseGraphWlan.YCenter.Visible = false;

            // We need to set the DefaultGraph
            DefaultGraph = m_PvTRiseGraphWlan;
        }

        private void InitializeMarkers()
        {
            //Initialize Markers
            IEnumParameterArray pMarkerType = m_data["MarkerTypeEnum"] as IEnumParameterArray;
            // If either marker parameter array is missing, the method returns before any marker is
            // linked to a trace. The two readout text lines are then also left as they were.
            if (pMarkerType == null)
            {
                return;
            }
            IIntParameterArray pMarkerRefs = m_data["ReferenceTo"] as IIntParameterArray;
            if (pMarkerRefs == null)
            {
                return;
            }
            // Markers 0 to 11 are linked in order. Each marker's type value is used directly as an
            // index into Traces, and its reference number comes from the matching entry of
            // ReferenceTo.
            for (int i = 0; i < 12; ++i)
            {
                m_PvTRiseGraphWlan.Markers[i].TraceData =
                    m_PvTRiseGraphWlan.Traces[(int) pMarkerType[i].Value];
                m_PvTRiseGraphWlan.Markers[i].RefNumber = pMarkerRefs[i].Value;
            }
            m_PvTRiseGraphWlan.MarkerReadOut.FirstLineText.Visible = false;
            m_PvTRiseGraphWlan.MarkerReadOut.SecondLineText.Visible = false;
        }

        /// <summary>
        /// Every dictionary parameter here is optional: a handler is added only when the lookup
        /// finds the parameter, so a missing name just leaves that feature static.
        /// </summary>
        private void BindEvents()
        {
            // Bind state events.
            // DirtyMarkerFlag
            IBooleanParameter pDirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            if (pDirtyMarker != null)
            {
                EventConnectionManager.Add(pDirtyMarker, OnDirtyMarkerFlag_ValueChanged);
            }
            // PVT Rise y-axis
            EventHandler pH = new EventHandler(OnYAxisValueChanged);
            IAmplitudeParameter pYRefLevel_Rise = m_data.SafeGet<IAmplitudeParameter>("PVT_YRefLevel_Rise");
            if (pYRefLevel_Rise != null)
            {
                EventConnectionManager.Add(pYRefLevel_Rise, pH);
            }
            IRelativeAmplitudeParameter pYScalePerDiv_Rise = m_data.SafeGet<IRelativeAmplitudeParameter>("PVT_YScalePerDiv_Rise");
            if (pYScalePerDiv_Rise != null)
            {
                EventConnectionManager.Add(pYScalePerDiv_Rise, pH);
            }

            IEnumParameter pYRefPosition_Rise = m_data.SafeGet<IEnumParameter>("PVT_YRefPosition_Rise");
            if (pYRefPosition_Rise != null)
            {
                EventConnectionManager.Add(pYRefPosition_Rise, pH);
            }

            // PVT Rise x-axis
            EventHandler pH1 = new EventHandler(OnXAxisValueChanged);
            ITimeParameter pXRefLevel_Rise = m_data.SafeGet<ITimeParameter>("PVT_XRefLevel_Rise");
            if (pXRefLevel_Rise != null)
            {
                EventConnectionManager.Add(pXRefLevel_Rise, pH1);
            }
            ITimeParameter pXScalePerDiv_Rise = m_data.SafeGet<ITimeParameter>("PVT_XScalePerDiv_Rise");
            if (pXScalePerDiv_Rise != null)
            {
                EventConnectionManager.Add(pXScalePerDiv_Rise, pH1);
            }

            IEnumParameter pXRefPosition_Rise = m_data.SafeGet<IEnumParameter>("PVT_XRefPosition_Rise");
            if (pXRefPosition_Rise != null)
            {
                EventConnectionManager.Add(pXRefPosition_Rise, pH1);
            }

            // bw and max/min hold
            // dependencies for traces - need update trace if bw, max/min hold changes
            IFrequencyParameter pBw = m_data.SafeGet<IFrequencyParameter>("PVT_InfoBwResult");
            if (pBw != null)
            {
                EventConnectionManager.Add(pBw, OnIfBwChanged);
            }

            IBooleanParameter pMaxState = m_data.SafeGet<IBooleanParameter>("PVT_MaxHoldState");
            if (pMaxState != null)
            {
                EventConnectionManager.Add(pMaxState, OnMaxHoldStateChanged);
            }

            IBooleanParameter pMinState = m_data.SafeGet<IBooleanParameter>("PVT_MinHoldState");
            if (pMinState != null)
            {
                EventConnectionManager.Add(pMinState, OnMinHoldStateChanged);
            }

            // This one is registered without a null check, unlike the others, and uses the field
            // fetched in the constructor.
            EventConnectionManager.Add(m_RampLineState, OnRampLineStateValueChanged);
        }

        protected override void Dispose(bool disposing)
        {
            // Makes repeated Dispose calls harmless; the flag is only set after the base class has
            // run.
            if (m_isDisposed)
                return;
            // Managed children are disposed only on the explicit path. The references are cleared
            // on both paths.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                m_PvTRiseGraphWlan.Dispose();
            }
            m_PvTRiseGraphWlan = null;
            m_data = null;

            base.Dispose(disposing);
            m_isDisposed = true;
        }

        /// <summary>
        /// Frees trace resources while the control stays usable. It does nothing once the control
        /// has been disposed.
        /// </summary>
        public void ReleaseResource()
        {
            if (m_isDisposed)
                return;

            m_PvTRiseGraphWlan.Traces.ReleaseResources();
        }


        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_PvTRiseGraphWlan = new Agilent.SA.Graph.PvTRiseGraphWlan();
            this.SuspendLayout();
    
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(672, 336);
            this.m_PvTRiseGraphWlan.AllowDrop = true;
            this.m_PvTRiseGraphWlan.AnnIsLinesTopAuto = true;
            this.m_PvTRiseGraphWlan.AnnotationOn = true;
            this.m_PvTRiseGraphWlan.AnnXColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.White));
            this.m_PvTRiseGraphWlan.AnnXNumberType = ((Agilent.SA.Graph.DrawEngine.NumberType)(0));
            this.m_PvTRiseGraphWlan.AnnXTitle = "";
            this.m_PvTRiseGraphWlan.AnnXVisible = false;
            this.m_PvTRiseGraphWlan.AnnXYIsForeColor = true;
            this.m_PvTRiseGraphWlan.AnnYColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.White));
            this.m_PvTRiseGraphWlan.AnnYNumberType = ((Agilent.SA.Graph.DrawEngine.NumberType)(0));
            this.m_PvTRiseGraphWlan.AnnYTitle = "";
            this.m_PvTRiseGraphWlan.AnnYVisible = false;
            this.m_PvTRiseGraphWlan.BackColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Black));
            this.m_PvTRiseGraphWlan.BorderStyle = ((Agilent.SA.Graph.DrawEngine.BorderType)(0));
            this.m_PvTRiseGraphWlan.DataAsStrings = new string[] {
        ""};
            this.m_PvTRiseGraphWlan.DataCount = 6;
            this.m_PvTRiseGraphWlan.DataXUnit = "";
            this.m_PvTRiseGraphWlan.DataYUnit = "";
            this.m_PvTRiseGraphWlan.DebugMask = 0;
            this.m_PvTRiseGraphWlan.DebugName = "";
            this.m_PvTRiseGraphWlan.DirtyMarkerFont = null;
            this.m_PvTRiseGraphWlan.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_PvTRiseGraphWlan.DrawAltColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Red));
            this.m_PvTRiseGraphWlan.DrawBarType = ((Agilent.SA.Graph.DrawEngine.BarDrawType)(0));
            this.m_PvTRiseGraphWlan.DrawColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))))));
            this.m_PvTRiseGraphWlan.DrawGraphType = ((Agilent.SA.Graph.DrawEngine.GraphDrawType)(2));
            this.m_PvTRiseGraphWlan.DrawLimit = ((Agilent.SA.Graph.DrawEngine.DrawLimitType)(0));
            this.m_PvTRiseGraphWlan.DrawLineWidth = 0F;
            this.m_PvTRiseGraphWlan.DrawPointType = ((Agilent.SA.Graph.DrawEngine.PointDrawType)(0));
            this.m_PvTRiseGraphWlan.DrawShapeSize = 180;
            this.m_PvTRiseGraphWlan.DrawShapeType = ((Agilent.SA.Graph.DrawEngine.ShapeDrawType)(0));
            this.m_PvTRiseGraphWlan.DrawSymColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Lime));
            this.m_PvTRiseGraphWlan.DrawSymPilotShape = ((Agilent.SA.Graph.DrawEngine.StateType)(0));
            this.m_PvTRiseGraphWlan.DrawSymPilotSize = 15F;
            this.m_PvTRiseGraphWlan.DrawSymStateShape = ((Agilent.SA.Graph.DrawEngine.StateType)(0));
            this.m_PvTRiseGraphWlan.DrawSymStateSize = 15F;
            this.m_PvTRiseGraphWlan.DrawSymType = ((Agilent.SA.Graph.DrawEngine.SymbolDrawType)(0));
            this.m_PvTRiseGraphWlan.GraticuleOn = true;
            this.m_PvTRiseGraphWlan.GridBackColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Black));
            this.m_PvTRiseGraphWlan.GridBorderColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Gray));
            this.m_PvTRiseGraphWlan.GridBorderLineWidth = 2F;
            this.m_PvTRiseGraphWlan.GridBorderStyle = ((Agilent.SA.Graph.DrawEngine.BorderType)(0));
            this.m_PvTRiseGraphWlan.GridColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Gray));
            this.m_PvTRiseGraphWlan.GridLineWidth = 1F;
            this.m_PvTRiseGraphWlan.GridText = new string[] {
        ""};
            this.m_PvTRiseGraphWlan.GridVisible = true;
            this.m_PvTRiseGraphWlan.GridXLineType = ((Agilent.SA.Graph.DrawEngine.GridDrawType)(1));
            this.m_PvTRiseGraphWlan.GridXMaxDecades = 10;
            this.m_PvTRiseGraphWlan.GridXTicks = ((short)(10));
            this.m_PvTRiseGraphWlan.GridYLineType = ((Agilent.SA.Graph.DrawEngine.GridDrawType)(1));
            this.m_PvTRiseGraphWlan.GridYTicks = ((short)(10));
            this.m_PvTRiseGraphWlan.IFBW = 0;
            this.m_PvTRiseGraphWlan.IsChanged = false;
            this.m_PvTRiseGraphWlan.IsCustomerMarker = false;
            this.m_PvTRiseGraphWlan.IsKeyTranslateEnable = false;
            this.m_PvTRiseGraphWlan.IsRefreshOnChanged = true;
            this.m_PvTRiseGraphWlan.Location = new System.Drawing.Point(0, 0);
            this.m_PvTRiseGraphWlan.MkrColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Red));
            this.m_PvTRiseGraphWlan.MkrIsOnDataPoint = true;
            this.m_PvTRiseGraphWlan.MkrsCount = 0;
            this.m_PvTRiseGraphWlan.MkrShape = ((Agilent.SA.Graph.DrawEngine.MkrShapeType)(0));
            this.m_PvTRiseGraphWlan.MkrsIsAnnotVisible = true;
            this.m_PvTRiseGraphWlan.MkrsIsCustom = true;
            this.m_PvTRiseGraphWlan.MkrsIsKeyEnable = true;
            this.m_PvTRiseGraphWlan.MkrsIsMouseEnable = true;
            this.m_PvTRiseGraphWlan.MkrsLineWidth = 0F;
            this.m_PvTRiseGraphWlan.MkrVisible = false;
            this.m_PvTRiseGraphWlan.Name = "m_PvTRiseGraphWlan";
            this.m_PvTRiseGraphWlan.NumHDisplayLines = 2;
            this.m_PvTRiseGraphWlan.SclXCoordinate = ((Agilent.SA.Graph.DrawEngine.XCoordType)(0));
            this.m_PvTRiseGraphWlan.SclXDataMax = 1E+07;
            this.m_PvTRiseGraphWlan.SclXDataMin = 1E+06;
            this.m_PvTRiseGraphWlan.SclXStyle = ((Agilent.SA.Graph.DrawEngine.XAxisType)(0));
            this.m_PvTRiseGraphWlan.SclYCoordinate = ((Agilent.SA.Graph.DrawEngine.YCoordType)(0));
            this.m_PvTRiseGraphWlan.SclYMax = 0D;
            this.m_PvTRiseGraphWlan.SclYMin = -120D;
            this.m_PvTRiseGraphWlan.SclYStyle = ((Agilent.SA.Graph.DrawEngine.YAxisType)(0));
            this.m_PvTRiseGraphWlan.SelectedMarker = 1;
            this.m_PvTRiseGraphWlan.SelectedTrace = 1;
            this.m_PvTRiseGraphWlan.Size = new System.Drawing.Size(672, 336);
            this.m_PvTRiseGraphWlan.TabIndex = 1;
            this.m_PvTRiseGraphWlan.Title = "";
            this.m_PvTRiseGraphWlan.TitleFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_PvTRiseGraphWlan.ValueFont = new System.Drawing.Font("Arial", 14F);
            this.Controls.Add(this.m_PvTRiseGraphWlan);
            this.Name = "PvTRiseGraphControl";
            this.Size = new System.Drawing.Size(672, 336);
            this.Controls.SetChildIndex(this.m_PvTRiseGraphWlan, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Update the graph control
        /// </summary>
        public void UpdateResults()
        {
            // Refuses to draw after Dispose, because m_PvTRiseGraphWlan is null by then.
            if (m_isDisposed)
            {
                throw new ObjectDisposedException("PvTRiseGraphControl");
            }
            // Traces 0, 1 and 2 receive the envelope, max-hold and min-hold data. Each Draw method
            // returns early if its inputs are missing, so a partial dictionary still draws what it
            // can.
            DrawResultTrace();
            DrawMaxHoldTrace();
            DrawMinHoldTrace();

            //Draw those ramp lines.
            UpdateRampLine();
            // A background refresh so the newly loaded trace data is painted.
            m_PvTRiseGraphWlan.Refresh(RefreshType.BackGround);
        }

        private delegate void UpdateScalarBoolDel(bool val);

        /// <summary>
        /// Shows or hides the ramp-up start and stop lines from the current dictionary values. It
        /// runs from UpdateResults and, through OnRampLineStateValueChanged, whenever the ramp line
        /// state parameter changes.
        /// </summary>
        private void UpdateRampLine()
        {
            m_RampUpStartTime = m_data.SafeGet<ITimeParameter>("PVT_RampUpStart");
            m_RampUpStopTime = m_data.SafeGet<ITimeParameter>("PVT_RampUpStop");
            ITimeParameter pSampleRate = m_data.SafeGet<ITimeParameter>("PVT_ActualSampleInterval");
            // With no sample interval parameter the method returns at once. Both ramp lines then
            // keep their previous visibility and position.
            if (pSampleRate == null)
            {
                return;
            }

            //For RampLine 
            double dStartTime = m_RampUpStartTime.Value;
            double dStopTime = m_RampUpStopTime.Value;

            // When the ramp line state is off, both lines are hidden whatever their times. When it
            // is on, each line is shown only when its own time differs from -999.
            if (m_RampLineState.Value)
            {
                if (m_RampUpStartTime.Value != -999d)
                {
                    // For example, a start time of 2e-6 shows the start line at that X value,
                    // while a stop time of exactly -999 hides only the stop line.
                    m_PvTRiseGraphWlan.RampUpStartLine.Visible = true;
                    m_PvTRiseGraphWlan.RampUpStartLine.Value = dStartTime;
                }
                else
                {
                    m_PvTRiseGraphWlan.RampUpStartLine.Visible = false;
                }

                if (m_RampUpStopTime.Value != -999d)
                {
                    m_PvTRiseGraphWlan.RampUpStopLine.Visible = true;
                    m_PvTRiseGraphWlan.RampUpStopLine.Value = dStopTime;
                }
                else
                {
                    m_PvTRiseGraphWlan.RampUpStopLine.Visible = false;
                }
            }
            else
            {
                m_PvTRiseGraphWlan.RampUpStartLine.Visible = false;
                m_PvTRiseGraphWlan.RampUpStopLine.Visible = false;
            }
            // Refreshes here as well, because this method also runs on its own from the ramp line
            // state event, not only from UpdateResults.
            m_PvTRiseGraphWlan.Refresh(RefreshType.BackGround);
        }

        /// <summary>
        /// Loads the RF envelope into trace 0, passing 0 and the sample interval value along with
        /// the samples and their count. The count is given twice.
        /// </summary>
        private void DrawResultTrace()
        {
            ITimeParameter pSampleRate = m_data.SafeGet<ITimeParameter>("PVT_ActualSampleInterval");
            if (pSampleRate == null)
            {
                return;
            }
            SAListParameter<float> pRfEnvelope = m_data.SafeGet<SAListParameter<float>>("PVT_RfEnvelopeTrace");
            if (pRfEnvelope != null)
            {
                // An envelope with zero or one sample is skipped, so trace 0 keeps whatever data
                // it held before.
                if (pRfEnvelope.Value.Length > 1)
                {
                    m_PvTRiseGraphWlan.Traces[0].Update(
                        0,
                        pSampleRate.Value,
                        pRfEnvelope.Value,
                        pRfEnvelope.Value.Length,
                        pRfEnvelope.Value.Length);
                }
            }
        }

        /// <summary>
        /// Loads max-hold data into trace 1, but only while max hold is on. Turning the trace's
        /// visibility on or off is handled separately by OnMaxHoldStateChanged.
        /// </summary>
        private void DrawMaxHoldTrace()
        {
            IBooleanParameter pMaxHoldState = m_data.SafeGet<IBooleanParameter>("PVT_MaxHoldState");
            if (pMaxHoldState == null)
            {
                return;
            }
            if (!pMaxHoldState.Value)
            {
                return;
            }
            ITimeParameter pSampleRate = m_data.SafeGet<ITimeParameter>("PVT_ActualSampleInterval");
            if (pSampleRate == null)
            {
                return;
            }
            SAListParameter<float> pMaxHold = m_data.SafeGet<SAListParameter<float>>("PVT_MaxHoldTrace");
            if (pMaxHold != null)
            {
                // As with the envelope, one sample or none leaves the trace's previous data in
                // place.
                if (pMaxHold.Value.Length > 1)
                {
                    m_PvTRiseGraphWlan.Traces[1].Update(
                        0,
                        pSampleRate.Value,
                        pMaxHold.Value,
                        pMaxHold.Value.Length,
                        pMaxHold.Value.Length);
                }
            }
        }
        /// <summary>
        /// Mirrors DrawMaxHoldTrace for min hold, writing into trace 2 only while PVT_MinHoldState
        /// is true.
        /// </summary>
        private void DrawMinHoldTrace()
        {
            IBooleanParameter pMinHoldState = m_data.SafeGet<IBooleanParameter>("PVT_MinHoldState");
            if (pMinHoldState == null)
            {
                return;
            }
            if  (!pMinHoldState.Value)
            {
                return;
            }
            ITimeParameter pSampleRate = m_data.SafeGet<ITimeParameter>("PVT_ActualSampleInterval");
            if (pSampleRate == null)
            {
                return;
            }
            SAListParameter<float> pMinHold = m_data.SafeGet<SAListParameter<float>>("PVT_MinHoldTrace");
            if (pMinHold != null)
            {
                if (pMinHold.Value.Length > 1)
                {
                    m_PvTRiseGraphWlan.Traces[2].Update(
                        0,
                        pSampleRate.Value,
                        pMinHold.Value,
                        pMinHold.Value.Length,
                        pMinHold.Value.Length);
                }
            }
        }
        /// <summary>
        /// Update the markers
        /// </summary>
        public void UpdateMarkers()
        {
            // Covers markers 0 to 11, the same range InitializeMarkers links. A marker switched
            // off by the handler is set to Off and keeps its old position and trace.
            for (int i = 0; i < 12; ++i)
            {
                if (!m_markerDataHandler.GetMarkerState(i))
                {
                    m_PvTRiseGraphWlan.Markers[i].Mode = MarkerMode.Off;
                }
                else
                {
                    // A type value that matches none of the three cases leaves the marker's
                    // previous mode unchanged. Position and trace are still updated below.
                    switch (m_markerDataHandler.GetMarkerType(i))
                    {
                        case MarkerDepInfos.MarkerType.Normal:
                        {
                            m_PvTRiseGraphWlan.Markers[i].Mode = MarkerMode.Normal;
                            break;
                        }
                        case MarkerDepInfos.MarkerType.Delta:
                        {
                            // The reference is assigned before the mode becomes Delta, so the
                            // delta is taken against the current reference marker.
                            m_PvTRiseGraphWlan.Markers[i].RefNumber =
                                m_markerDataHandler.GetMarkerReference(i);
                            m_PvTRiseGraphWlan.Markers[i].Mode = MarkerMode.Delta;
                            break;
                        }
                        case MarkerDepInfos.MarkerType.Off:
                        {
                            m_PvTRiseGraphWlan.Markers[i].Mode = MarkerMode.Off;
                            break;
                        }
                    }
                    // Runs for every marker the handler reports as on, including one whose type is
                    // Off, so its stored X, Y and trace always follow the handler.
                    m_PvTRiseGraphWlan.Markers[i].X =
                        m_markerDataHandler.GetMarkerAbsXPosition(i);
                    m_PvTRiseGraphWlan.Markers[i].Y =
                        m_markerDataHandler.GetMarkerAbsYPosition(i);
                    m_PvTRiseGraphWlan.Markers[i].TraceData =
                        m_PvTRiseGraphWlan.Traces[m_markerDataHandler.
                        GetMarkerTrace(i)];
                }
            }
            // Selection is copied after all marker modes are set. Invalidate(false) then repaints
            // the graph without invalidating child controls.
            m_PvTRiseGraphWlan.SelectedMarker = m_markerDataHandler.GetSelectedMarker();

            m_PvTRiseGraphWlan.Invalidate(false);
        }

        /// <summary>
        /// Replays the stored-state handlers, passing this control as the sender and no event args.
        /// Every handler ignores both and reads the dictionary itself. Ramp lines are not replayed
        /// here; they follow from UpdateResults or their own event.
        /// </summary>
        protected override void Activate()
        {
            // fire all the events that affect things we are binded to
            OnDirtyMarkerFlag_ValueChanged(this, null);
            OnYAxisValueChanged(this, null);
            OnXAxisValueChanged(this, null);
            OnIfBwChanged(this, null);
            OnMaxHoldStateChanged(this, null);
            OnMinHoldStateChanged(this, null);

        }

        private void OnDirtyMarkerFlag_ValueChanged(object sender, EventArgs e)
        {
            // All handlers route their work through ControlsHelper.SafeBeginInvoke with this
            // control, so they can be raised by parameter events as well as called directly.
            ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate
            {
                IBooleanParameter pDirtyMarkerFlag = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                if (pDirtyMarkerFlag != null)
                {
                    // The marker is shown exactly when the DirtyMarker parameter is true.
                    m_PvTRiseGraphWlan.DirtyMarker.Visible = pDirtyMarkerFlag.Value;
                    //this is due to the graph control not setting invalidate on dirty markers, if the DirtyMarker property has been set, needs updating
                    m_PvTRiseGraphWlan.Invalidate(false);
                }
            });
        }

        private void OnYAxisValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate
            {
                // Any missing axis parameter aborts the update, leaving the previous Y range on
                // the graph.
                IAmplitudeParameter pYRefLevel_Rise = m_data.SafeGet<IAmplitudeParameter>("PVT_YRefLevel_Rise");
                if (pYRefLevel_Rise == null)
                {
                    return;
                }
                IRelativeAmplitudeParameter pYScalePerDiv_Rise = m_data.SafeGet<IRelativeAmplitudeParameter>("PVT_YScalePerDiv_Rise");
                if (pYScalePerDiv_Rise == null)
                {
                    return;
                }
                IEnumParameter pYRefPosition_Rise = m_data.SafeGet<IEnumParameter>("PVT_YRefPosition_Rise");
                if (pYRefPosition_Rise == null)
                {
                    return;
                }
                double dYMin;
                double dYMax; 
                switch ((YRefPosition) pYRefPosition_Rise.Value)
                {
                    // Reference at the top: the range runs ten divisions down from it. With
                    // level -10 and 10 per division the range is -110 to -10.
                    case YRefPosition.Top:
                        dYMax = pYRefLevel_Rise.Value;
                        dYMin = (pYRefLevel_Rise.Value - pYScalePerDiv_Rise.Value * 10);
                        break;
                    // The reference sits mid-range with five divisions on each side. With level
                    // -10 and 10 per division, the range is -60 to 40.
                    case YRefPosition.Center:
                        dYMax = pYRefLevel_Rise.Value + pYScalePerDiv_Rise.Value * 5;
                        dYMin = pYRefLevel_Rise.Value - pYScalePerDiv_Rise.Value * 5;
                        break;
                    // Reference at the bottom: the range runs ten divisions up from the reference
                    // value, so the reference becomes the minimum. With level -10 and 10 per
                    // division the range is -10 to 90.
                    case YRefPosition.Bottom:
                        dYMax = pYRefLevel_Rise.Value + pYScalePerDiv_Rise.Value * 10;
                        dYMin = pYRefLevel_Rise.Value;
                        break;
                    // A reference position outside the three handled values leaves the range and
                    // reference line untouched.
                    default:
                        return;
                }
 
                // The range is set before the reference line value, and only then is the
                // foreground repainted.
                m_PvTRiseGraphWlan.SetUpYRange(dYMin, dYMax);
                m_PvTRiseGraphWlan.YRef.Value = pYRefLevel_Rise.Value;
                m_PvTRiseGraphWlan.Refresh(RefreshType.ForeGround);
            });
        }

        private void OnXAxisValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate
            {
                // As on the Y axis, a missing reference, scale or position parameter leaves the
                // current X range in place.
                ITimeParameter pXRefLevel_rise = m_data.SafeGet<ITimeParameter>("PVT_XRefLevel_Rise");
                if (pXRefLevel_rise == null)
                {
                    return;
                }
                ITimeParameter pXScalePerDiv_Rise = m_data.SafeGet<ITimeParameter>("PVT_XScalePerDiv_Rise");
                if (pXScalePerDiv_Rise == null)
                {
                    return;
                }
                IEnumParameter pXRefPosition_Rise = m_data.SafeGet<IEnumParameter>("PVT_XRefPosition_Rise");
                if (pXRefPosition_Rise == null)
                {
                    return;
                }
                double dXMin;
                double dXMax;
                switch ((XRefPosition)pXRefPosition_Rise.Value)
                {
                    // The reference becomes the left edge with ten divisions to its right. With
                    // reference 1e-5 and 1e-6 per division, the range is 1e-5 to 2e-5.
                    case XRefPosition.Left:
                        dXMin = (pXRefLevel_rise.Value);
                        dXMax = (pXRefLevel_rise.Value + pXScalePerDiv_Rise.Value * 10);
                        break;
                    // Five divisions on each side. With reference 1e-5 and 1e-6 per division, the
                    // range is 5e-6 to 1.5e-5.
                    case XRefPosition.Center:
                        dXMin = pXRefLevel_rise.Value - pXScalePerDiv_Rise.Value * 5;
                        dXMax = pXRefLevel_rise.Value + pXScalePerDiv_Rise.Value * 5;
                        break;
                    // The reference becomes the right edge. With reference 1e-5 and 1e-6 per
                    // division, the range is 0 to 1e-5.
                    case XRefPosition.Right:
                        dXMin = pXRefLevel_rise.Value - pXScalePerDiv_Rise.Value * 10;
                        dXMax = pXRefLevel_rise.Value;
                        break;
                    // Unknown positions return without touching the X range.
                    default:
                        return;
                }

                m_PvTRiseGraphWlan.SetUpXRange(dXMin, dXMax);
                m_PvTRiseGraphWlan.Refresh(RefreshType.ForeGround);
            });
        }

        private void OnIfBwChanged(object sender, EventArgs e)
        {
            // Copies the bandwidth into the graph's IFBW property. This handler does not request a
            // refresh itself.
            ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate
            {
                // set graph IFBW
                IFrequencyParameter pBw = m_data.SafeGet<IFrequencyParameter>("PVT_InfoBwResult");
                if (pBw != null)
                    m_PvTRiseGraphWlan.IFBW = pBw.Value;
            });
        }
        private void OnMaxHoldStateChanged(object sender, EventArgs e)
        {
            // Only switches trace 1 on or off to match the max-hold state. Its data is loaded by
            // DrawMaxHoldTrace during UpdateResults.
            ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate
            {
                IBooleanParameter pMaxState = m_data.SafeGet<IBooleanParameter>("PVT_MaxHoldState");
                if (pMaxState != null)
                {
                    if (pMaxState.Value)
                    {
                        m_PvTRiseGraphWlan.Traces[1].On = true;
                    }
                    else
                    {
                        m_PvTRiseGraphWlan.Traces[1].On = false;
                    }
                }
            });
        }
        private void OnMinHoldStateChanged(object sender, EventArgs e)
        {
            // Same as the max-hold handler, but for trace 2 and the min-hold state.
            ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate
            {
                IBooleanParameter pMinState = m_data.SafeGet<IBooleanParameter>("PVT_MinHoldState");
                if (pMinState != null)
                {
                    if (pMinState.Value)
                    {
                        m_PvTRiseGraphWlan.Traces[2].On = true;
                    }
                    else
                    {
                        m_PvTRiseGraphWlan.Traces[2].On = false;
                    }
                }
            });
        }
        /// <summary>
        /// Exposes the inner graph to callers. It returns null after Dispose.
        /// </summary>
        public PvTRiseGraphWlan PvTRiseGraphWlan
        {
            get
            {
                return m_PvTRiseGraphWlan;
            }
        }

        private void OnRampLineStateValueChanged(object sender, EventArgs e)
        {
            // Marshals UpdateRampLine through ControlsHelper.SafeBeginInvoke, which reads the new
            // state from the ramp line state field when it runs.
            ControlsHelper.SafeBeginInvoke( this, new MethodInvoker(UpdateRampLine));
        }
    }
}
