/*
 * Shows a received amplitude-versus-time trace as a bar graph whose time axis is centred on zero,
 * and builds a table of its ten strongest points. The constructor configures the PeakTableDisplay
 * and looks up shared parameters in the measurement's data dictionary. ControlActivate and
 * ControlInactivate attach and detach the handlers that follow axis-scale and display-line
 * parameters. DrawResults is the redraw entry point: it copies the "AmpvsTime" list into
 * m_traceVec, then scales both axes and fills the peak table from that buffer. Scale and
 * auto-scale handlers write back into the same reference and division parameters they listen to,
 * so they detach themselves around those writes to avoid re-entering.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.TMFramework.FrequencyCompensation.Utility;
using Agilent.SA.Measurements.ModAccuracyMeasurement;
using Keysight.SA.Data;
using System.Collections.Generic;
using Agilent.Common.MemoryManager;
using Agilent.SA.Measurements;
using Agilent.SA.DTMBEvmMeasurement;

namespace Agilent.SA.Measurements.DTMBEvmMeasurement
{
    [System.ComponentModel.DesignerCategory("")]
    public class AmpvsTimeControl : ResultControl
    {
        private System.ComponentModel.IContainer components;

        #region Declarations
        /// <summary>
        /// Time between adjacent trace samples in seconds, 1/7.56e6 or about 132.3 ns; each sample
        /// index i is placed at t0 + i * Resolution.
        /// </summary>
        private const double Resolution = 1.0 / 7.56E+6;
        private const double xDeltaStep = 1.0 / 7.56E+6;
        /// <summary>
        /// Fixed capacity of the peak table; the peak list methods index XList and YList from 0 to
        /// 9, so both arrays must hold at least this many entries.
        /// </summary>
        private const int TotalPeakNum = 10;
        private IMeasurement m_ParentMeas;
        private IDataDictionary m_data;
        private DTMBEvmViewContainer m_ParentDisplay;
        /// <summary>
        /// Local copy of the latest trace, reallocated only when the length changes. It is set to
        /// null on inactivation, and DrawResults, ScaleY and the peak table all check for null
        /// before using it.
        /// </summary>
        private SpannedArray<float> m_traceVec = null;
        /// <summary>
        /// Sample count of the last trace accepted by OnTraceUpdated; ScaleX derives the
        /// auto-scaled time span from it.
        /// </summary>
        private int m_traceLen;
        private EventHandler m_XScale_ChangedHandler;
        private EventHandler m_YScale_ChangedHandler;
        private EventHandler m_XAutoScale_ChangedHandler;
        private EventHandler m_YAutoScale_ChangedHandler;
        private EventHandler m_dirtyMarkerHandler;
        /// <summary>
        /// Stays 0 or 1 and records whether the scale and display-line handlers are attached, so
        /// repeated activations do not subscribe them twice.
        /// </summary>
        private int m_eventCount;

        protected IBooleanParameter m_GraticuleOn;

        // Draw Control
        private PeakTableDisplay m_AmpVsTimeGraph;
        /// <summary>
        /// Per-trace draw settings that DrawResults hands to CDraw on every redraw.
        /// </summary>
        private GraphDrawType[] m_GraphDrawType = { GraphDrawType.gdVBar, GraphDrawType.gdVBar };
        private SymbolDrawType[] m_SymbolDrawType = { SymbolDrawType.sdNone, SymbolDrawType.sdDiamond };
        private float[] m_LineWidth = { 1, 1 };

        private PeakSortEnumParam m_peakSort;
        private ITimeFreqParameterArray m_peakListX;
        private IRelativeAmplitudeParameterArray m_peakListY;
        private IDoubleParameter m_PeakLimit;
        private IBooleanParameter m_PeakLimitState;

        private ParamPeakSearch m_paramPeakSearch;
        #endregion


        /// <summary>
        /// Parent and display must be stored before InitializeParameters runs, because that method
        /// reads m_data and registers with the display's EventConnectionManager.
        /// </summary>
        public AmpvsTimeControl(IMeasurement parent, DTMBEvmViewContainer display)
        {
            // Designer Call
            InitializeComponent();

            m_ParentMeas = parent;
            m_ParentDisplay = display;

            // Every parameter lookup in this control goes through this dictionary, so the parent
            // measurement must also be an IDataContainer or this cast throws.
            m_data = ((IDataContainer)m_ParentMeas).DataDictionary;

            // Setup DrawEngine
            m_AmpVsTimeGraph.XAxisTitle.Text = "Time";
            m_AmpVsTimeGraph.XAxisTitle.Font = new Font("Arial", 12, FontStyle.Bold, GraphicsUnit.Point, 0);
            m_AmpVsTimeGraph.XAxisTitle.Width = 120;
            m_AmpVsTimeGraph.YMin = -100;
            m_AmpVsTimeGraph.YRange = 100;
            // Replaces the designer's value of 18 traces; only Traces[0] is fed with data.
            m_AmpVsTimeGraph.NumOfTraces = 1;
            m_AmpVsTimeGraph.YRef = new YDisplay("Y Ref", 0, 20, 0, 30);
            m_AmpVsTimeGraph.Title = "Amptd";
            for (int i = 0; i < m_AmpVsTimeGraph.Graticule.YDivision; i++)
            {
                m_AmpVsTimeGraph.Graticule.YSideAnnotation[i].FormatType = "F2";
            }

            // Prepare spanned array
            m_traceVec = new SpannedArray<float>(0);

            // The delegates are created once and kept in fields so that the exact same instances
            // can later be removed with -=.
            m_XScale_ChangedHandler = new EventHandler(XScale_Changed);
            m_YScale_ChangedHandler = new EventHandler(YScale_Changed);
            m_XAutoScale_ChangedHandler = new EventHandler(XAutoScale_Changed);
            m_YAutoScale_ChangedHandler = new EventHandler(YAutoScale_Changed);
            m_dirtyMarkerHandler = new EventHandler(dirtyMarker_ValueChanged);

            //Parameters
            InitializeParameters();

            DefaultGraph = m_AmpVsTimeGraph;
            // These peak-list parameters are cached once; UpdatePeakTableView writes the table
            // results straight into m_peakListX and m_peakListY.
            m_peakSort = m_data.SafeGet<PeakSortEnumParam>("PeakSort");
            m_peakListX = m_data.SafeGet<ITimeFreqParameterArray>("PeakListX");
            m_peakListY = m_data.SafeGet<IRelativeAmplitudeParameterArray>("PeakListY");
            m_PeakLimit = m_data.SafeGet<IDoubleParameter>("DisplayLineValue");
            m_PeakLimitState = m_data.SafeGet<IBooleanParameter>("DisplayLineState");
            m_paramPeakSearch = new ParamPeakSearch();
        }

        #region Properties
        /// <summary>
        /// Links the graticule parameter to OnGraticuleUpdated through the parent display's
        /// connection manager rather than through a direct event subscription.
        /// </summary>
        private void InitializeParameters()
        {
            m_GraticuleOn = m_data.SafeGet<IBooleanParameter>("Evm Graticule On");
            m_ParentDisplay.EventConnectionManager.Add(m_GraticuleOn, OnGraticuleUpdated);

        }

        #endregion

        public PeakTableDisplay AmpVsTimeGraph
        {
            get { return m_AmpVsTimeGraph; }
        }

        #region Component Designer generated code
        /// <summary> 
        /// 設計工具支援所必須的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            Agilent.SA.Graph.UnitConversion unitConversion1 = new UnitConversion();
            this.m_AmpVsTimeGraph = new global::Agilent.SA.Measurements.ModAccuracyMeasurement.PeakTableDisplay();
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
            this.m_AmpVsTimeGraph.AnnXColor = System.Drawing.Color.White;
            this.m_AmpVsTimeGraph.AnnXNumberType = global::Agilent.SA.Graph.DrawEngine.NumberType.ntBinary;
            this.m_AmpVsTimeGraph.AnnXTitle = "";
            this.m_AmpVsTimeGraph.AnnXVisible = false;
            this.m_AmpVsTimeGraph.AnnXYIsForeColor = true;
            this.m_AmpVsTimeGraph.AnnYColor = System.Drawing.Color.White;
            this.m_AmpVsTimeGraph.AnnYNumberType = global::Agilent.SA.Graph.DrawEngine.NumberType.ntBinary;
            this.m_AmpVsTimeGraph.AnnYTitle = "";
            this.m_AmpVsTimeGraph.AnnYVisible = false;
            this.m_AmpVsTimeGraph.BackColor = System.Drawing.Color.Black;
            this.m_AmpVsTimeGraph.BorderStyle = global::Agilent.SA.Graph.DrawEngine.BorderType.btLine;
            this.m_AmpVsTimeGraph.DataAsStrings = new string[] {
        ""};
            this.m_AmpVsTimeGraph.DataCount = 18;
            this.m_AmpVsTimeGraph.DataXUnit = "";
            this.m_AmpVsTimeGraph.DataYUnit = "";
            this.m_AmpVsTimeGraph.DebugMask = 0;
            this.m_AmpVsTimeGraph.DebugName = "";
            this.m_AmpVsTimeGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_AmpVsTimeGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_AmpVsTimeGraph.DrawAltColor = System.Drawing.Color.Red;
            this.m_AmpVsTimeGraph.DrawBarType = global::Agilent.SA.Graph.DrawEngine.BarDrawType.bdVertical;
            this.m_AmpVsTimeGraph.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_AmpVsTimeGraph.DrawGraphType = global::Agilent.SA.Graph.DrawEngine.GraphDrawType.gdVBar;
            this.m_AmpVsTimeGraph.DrawLimit = global::Agilent.SA.Graph.DrawEngine.DrawLimitType.dmAll;
            this.m_AmpVsTimeGraph.DrawLineWidth = 0F;
            this.m_AmpVsTimeGraph.DrawPointType = global::Agilent.SA.Graph.DrawEngine.PointDrawType.pdLines;
            this.m_AmpVsTimeGraph.DrawShapeSize = 180;
            this.m_AmpVsTimeGraph.DrawShapeType = global::Agilent.SA.Graph.DrawEngine.ShapeDrawType.sdCircle;
            this.m_AmpVsTimeGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_AmpVsTimeGraph.DrawSymPilotShape = global::Agilent.SA.Graph.DrawEngine.StateType.stNone;
            this.m_AmpVsTimeGraph.DrawSymPilotSize = 15F;
            this.m_AmpVsTimeGraph.DrawSymStateShape = global::Agilent.SA.Graph.DrawEngine.StateType.stNone;
            this.m_AmpVsTimeGraph.DrawSymStateSize = 15F;
            this.m_AmpVsTimeGraph.DrawSymType = global::Agilent.SA.Graph.DrawEngine.SymbolDrawType.sdNone;
            this.m_AmpVsTimeGraph.GraticuleOn = true;
            this.m_AmpVsTimeGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_AmpVsTimeGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_AmpVsTimeGraph.GridBorderLineWidth = 2F;
            this.m_AmpVsTimeGraph.GridBorderStyle = global::Agilent.SA.Graph.DrawEngine.BorderType.btLine;
            this.m_AmpVsTimeGraph.GridColor = System.Drawing.Color.Gray;
            this.m_AmpVsTimeGraph.GridLineWidth = 1F;
            this.m_AmpVsTimeGraph.GridText = new string[] {
        ""};
            this.m_AmpVsTimeGraph.GridVisible = true;
            this.m_AmpVsTimeGraph.GridXLineType = global::Agilent.SA.Graph.DrawEngine.GridDrawType.gdMajorLine;
            this.m_AmpVsTimeGraph.GridXMaxDecades = 10;
            this.m_AmpVsTimeGraph.GridXTicks = ((short)(10));
            this.m_AmpVsTimeGraph.GridYLineType = global::Agilent.SA.Graph.DrawEngine.GridDrawType.gdMajorLine;
            this.m_AmpVsTimeGraph.GridYTicks = ((short)(10));
            this.m_AmpVsTimeGraph.IsChanged = false;
            this.m_AmpVsTimeGraph.IsCustomerMarker = false;
            this.m_AmpVsTimeGraph.IsKeyTranslateEnable = false;
            this.m_AmpVsTimeGraph.IsRefreshOnChanged = true;
            this.m_AmpVsTimeGraph.Location = new System.Drawing.Point(0, 0);
            this.m_AmpVsTimeGraph.MkrColor = System.Drawing.Color.Red;
            this.m_AmpVsTimeGraph.MkrIsOnDataPoint = true;
            this.m_AmpVsTimeGraph.MkrsCount = 0;
            this.m_AmpVsTimeGraph.MkrShape = global::Agilent.SA.Graph.DrawEngine.MkrShapeType.mkDelta;
            this.m_AmpVsTimeGraph.MkrsIsCustom = true;
            this.m_AmpVsTimeGraph.MkrVisible = false;
            this.m_AmpVsTimeGraph.Name = "m_AmpVsTimeGraph";
            this.m_AmpVsTimeGraph.NumHDisplayLines = 2;
            this.m_AmpVsTimeGraph.NumOfTraces = 18;
            this.m_AmpVsTimeGraph.SclXCoordinate = global::Agilent.SA.Graph.DrawEngine.XCoordType.xcLinear;
            this.m_AmpVsTimeGraph.SclXDataMax = 10000000;
            this.m_AmpVsTimeGraph.SclXDataMin = 1000000;
            this.m_AmpVsTimeGraph.SclXStyle = global::Agilent.SA.Graph.DrawEngine.XAxisType.xsOverlapped;
            this.m_AmpVsTimeGraph.SclYCoordinate = global::Agilent.SA.Graph.DrawEngine.YCoordType.ycLinear;
            this.m_AmpVsTimeGraph.SclYMax = 0;
            this.m_AmpVsTimeGraph.SclYMin = -120;
            this.m_AmpVsTimeGraph.SclYStyle = global::Agilent.SA.Graph.DrawEngine.YAxisType.ysOverlapped;
            this.m_AmpVsTimeGraph.SelectedMarker = 1;
            this.m_AmpVsTimeGraph.SelectedTrace = 1;
            this.m_AmpVsTimeGraph.Size = new System.Drawing.Size(376, 256);
            this.m_AmpVsTimeGraph.TabIndex = 2;
            this.m_AmpVsTimeGraph.Title = "";
            this.m_AmpVsTimeGraph.TitleFont = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold);
            this.m_AmpVsTimeGraph.ValueFont = new System.Drawing.Font("Arial", 11F);
            this.m_AmpVsTimeGraph.YCenter = null;
            unitConversion1.CurrentUnit = global::Agilent.SA.Types.YUnitType.dB;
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
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// 清除任何使用中的資源。
        /// </summary>
        /// <param name="disposing">如果應該處置受控資源則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Release static resources.
        /// </summary>
        public void ReleaseResources()
        {
            // Drops the trace buffer so the next OnTraceUpdated allocates a new one, and then
            // releases the graph's trace storage.
            m_traceVec = null;
            m_AmpVsTimeGraph.Traces.ReleaseResources();
        }

        /// <summary>
        /// The dirty-marker handler is attached on every activation and invoked once at once, so
        /// the marker matches the parameter's current value without waiting for a change.
        /// </summary>
        public void ControlActivate()
        {
            IBooleanParameter param = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            param.AfterValueChanged += m_dirtyMarkerHandler;
            dirtyMarker_ValueChanged(this, EventArgs.Empty);

            // The scale handlers are attached only when m_eventCount is 0; this keeps a second
            // ControlActivate call from making each change fire twice.
            if (m_eventCount == 0) //If not registered already
            {
                m_eventCount += 1;

                //register the event
                IDoubleParameter yRefLevel = m_data.SafeGet<IDoubleParameter>("XRefValueErrVsTime");
                IDoubleParameter yScaleDiv = m_data.SafeGet<IDoubleParameter>("XScaleDivErrVsTime");
                IEnumParameter yRefPosition = m_data.SafeGet<IEnumParameter>("XRefPositionErrVsTime");
                IBooleanParameter autoScale = m_data.SafeGet<IBooleanParameter>("XAutoScalingErrVsTime");
                yRefLevel.AfterValueChanged += m_XScale_ChangedHandler;
                yScaleDiv.AfterValueChanged += m_XScale_ChangedHandler;
                yRefPosition.AfterValueChanged += m_XScale_ChangedHandler;
                autoScale.AfterValueChanged += m_XAutoScale_ChangedHandler;

                yRefLevel = m_data.SafeGet<IDoubleParameter>("YRefValueLogAMPVsTime");
                yScaleDiv = m_data.SafeGet<IDoubleParameter>("YScaleDivLogAMPVsTime");
                yRefPosition = m_data.SafeGet<IEnumParameter>("YRefPositionLogAMPVsTime");
                autoScale = m_data.SafeGet<IBooleanParameter>("YAutoScalingLogAMPVsTime");
                yRefLevel.AfterValueChanged += m_YScale_ChangedHandler;
                yScaleDiv.AfterValueChanged += m_YScale_ChangedHandler;
                yRefPosition.AfterValueChanged += m_YScale_ChangedHandler;
                autoScale.AfterValueChanged += m_YAutoScale_ChangedHandler;

                // New delegate instances are used here; ControlInactivate can still remove them
                // because delegates that share a target and method compare equal.
                m_PeakLimit.AfterValueChanged += new EventHandler(DisplayLineValueChanged);
                m_PeakLimitState.AfterValueChanged += new EventHandler(DisplayLineStateChanged);
            }
        }

        public void ControlInactivate()
        {
            IBooleanParameter param = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            param.AfterValueChanged -= m_dirtyMarkerHandler;
            // Clearing the buffer makes DrawResults skip the point count and peak table, and makes
            // auto Y scaling return early, until a new trace arrives.
            m_traceVec = null;

            if (m_eventCount != 0)
            {
                m_eventCount -= 1;

                //Remove
                IDoubleParameter yRefLevel = m_data.SafeGet<IDoubleParameter>("XRefValueErrVsTime");
                IDoubleParameter yScaleDiv = m_data.SafeGet<IDoubleParameter>("XScaleDivErrVsTime");
                IEnumParameter yRefPosition = m_data.SafeGet<IEnumParameter>("XRefPositionErrVsTime");
                IBooleanParameter autoScale = m_data.SafeGet<IBooleanParameter>("XAutoScalingErrVsTime");
                yRefLevel.AfterValueChanged -= m_XScale_ChangedHandler;
                yScaleDiv.AfterValueChanged -= m_XScale_ChangedHandler;
                yRefPosition.AfterValueChanged -= m_XScale_ChangedHandler;
                autoScale.AfterValueChanged -= m_XAutoScale_ChangedHandler;

                yRefLevel = m_data.SafeGet<IDoubleParameter>("YRefValueLogAMPVsTime");
                yScaleDiv = m_data.SafeGet<IDoubleParameter>("YScaleDivLogAMPVsTime");
                yRefPosition = m_data.SafeGet<IEnumParameter>("YRefPositionLogAMPVsTime");
                autoScale = m_data.SafeGet<IBooleanParameter>("YAutoScalingLogAMPVsTime");
                yRefLevel.AfterValueChanged -= m_YScale_ChangedHandler;
                yScaleDiv.AfterValueChanged -= m_YScale_ChangedHandler;
                yRefPosition.AfterValueChanged -= m_YScale_ChangedHandler;
                autoScale.AfterValueChanged -= m_YAutoScale_ChangedHandler;


                m_PeakLimit.AfterValueChanged -= new EventHandler(DisplayLineValueChanged);
                m_PeakLimitState.AfterValueChanged -= new EventHandler(DisplayLineStateChanged);
            }
        }
        #region

        /// <summary>
        /// OnTraceUpdated must run first, because ScaleX uses m_traceLen and both ScaleY and the
        /// peak table depend on m_traceVec.
        /// </summary>
        public void DrawResults()
        {
            OnTraceUpdated();
            m_AmpVsTimeGraph.CDraw.SetGraphType(m_GraphDrawType);
            m_AmpVsTimeGraph.CDraw.ShapeSize = 30;
            m_AmpVsTimeGraph.CDraw.SetSymTypes(m_SymbolDrawType);
            m_AmpVsTimeGraph.CDraw.LineWidth = m_LineWidth;

            //Annotation
            m_AmpVsTimeGraph.CScale.IsAvgCalc = true;
            m_AmpVsTimeGraph.CDraw.AvgColor = m_AmpVsTimeGraph.Themes.NormalAnnotColor;
            m_AmpVsTimeGraph.CDraw.AvgLineWidth = 1.5F;
            m_AmpVsTimeGraph.CData.PointsPerSymbol = 1;
            m_AmpVsTimeGraph.CData.XPointsPerSymbol = 1;

            // Set data count
            if (m_traceVec != null)
                m_AmpVsTimeGraph.Traces[0].NumValidPoints = m_traceVec.Length;

            // Visibility rule
            if (m_data.SafeGet<IEnumParameter>("Mode").Value.Equals(DTMBModeParamStateFactory.enumMode.VMT))
                m_AmpVsTimeGraph.Traces[0].On = true;
            else
                m_AmpVsTimeGraph.Traces[0].On = false;

            // Scaling
            ScaleX();
            ScaleY();

            // Peak Table
            if (m_traceVec != null && m_traceVec.Length != 0 && m_data.SafeGet<IBooleanParameter>("PeakTableOn").Value)
            {
                UpdatePeakTableView();
            }

            m_AmpVsTimeGraph.DrawBarGraphEVM.ArrowMarginPercent = 1;
            m_AmpVsTimeGraph.DrawBarGraphEVM.X = 0;
            m_AmpVsTimeGraph.DrawBarGraphEVM.BarVisible = false;
            m_AmpVsTimeGraph.DrawBarGraphEVM.Visible = false;
            m_AmpVsTimeGraph.DrawBarGraphEVM.ArrowVisible = false;

            // The display line is synced here as well as in its change handlers, so a full redraw
            // always shows the current limit and state.
            m_AmpVsTimeGraph.DisplayLine.Visible = m_PeakLimitState.Value;
            m_AmpVsTimeGraph.DisplayLine.Value = m_PeakLimit.Value;
            m_AmpVsTimeGraph.DisplayLine.Label.FormatedString = m_PeakLimit.FormattedValue;

            m_AmpVsTimeGraph.PkThreshLine.Visible = m_data.SafeGet<IBooleanParameter>("PeakThreshLineState").Value;
            if (!m_AmpVsTimeGraph.PkThreshLine.Visible)
            {
                m_AmpVsTimeGraph.PeakExcDisplay.Visible = false;
            }
            else
            {
                m_AmpVsTimeGraph.PeakExcDisplay.Visible = m_data.SafeGet<IBooleanParameter>("PeakExcursionOn").Value;
                // Called with null arguments to push the current threshold and excursion values
                // into the annotations whenever the threshold line is visible.
                PkThresholdChanged(this, null);
            }

            m_AmpVsTimeGraph.RefreshAnnotation = true;
        }

        /// <summary>
        /// The trace is accepted only when the "AmpvsTime" list exists and has more than one
        /// sample; in every other case the previous buffer and length are kept.
        /// </summary>
        private void OnTraceUpdated()
        {
            SAListParameter<float> sAListParameter = null;
            if ((m_data.Contains("AmpvsTime")))
                sAListParameter = m_data.SafeGet<SAListParameter<float>>("AmpvsTime");

            if (sAListParameter != null && sAListParameter.Value.Length > 1)
            {
                m_traceLen = sAListParameter.Value.Length;

                // Centres the trace on zero time. For example, 2048 samples give t0 = -1024 *
                // Resolution, about -135.45 µs.
                double t0 = -Resolution * m_traceLen / 2;

                if (m_traceVec == null || m_traceVec.Length != m_traceLen)
                {
                    m_traceVec = new SpannedArray<float>(m_traceLen);
                }

                for (int i = 0; i < m_traceLen; i++ )
                {
                    // The samples are copied one by one into the reused buffer, so the graph keeps
                    // referencing the same SpannedArray across updates of equal length.
                    m_traceVec[i] = sAListParameter.Value[i];
                }

                m_AmpVsTimeGraph.Traces[0].Update(t0, Resolution, m_traceVec, m_traceLen, m_traceLen);
                m_AmpVsTimeGraph.CData[0].SegCount = m_traceLen;
            }
        }

        private void DisplayLineStateChanged(object sender, EventArgs e)
        {
            m_AmpVsTimeGraph.DisplayLine.Visible = m_PeakLimitState.Value;
            m_AmpVsTimeGraph.RefreshAnnotation = true;
        }

        private void DisplayLineValueChanged(object sender, EventArgs e)
        {
            m_AmpVsTimeGraph.DisplayLine.Value = m_PeakLimit.Value;
            m_AmpVsTimeGraph.DisplayLine.Label.FormatedString = m_PeakLimit.FormattedValue;
            // The new value is always stored, but a repaint is requested only when the line is
            // visible.
            if (m_AmpVsTimeGraph.DisplayLine.Visible)
                m_AmpVsTimeGraph.RefreshAnnotation = true;
        }

        /// <summary>
        /// Returns early while the threshold line is hidden. Otherwise it updates the line and then
        /// the excursion band, because the band is built on top of the threshold.
        /// </summary>
        private void PkThresholdChanged(object sender, EventArgs e)
        {
            if (!m_AmpVsTimeGraph.PkThreshLine.Visible) return;
            m_AmpVsTimeGraph.PkThreshLine.Value
                = m_data.SafeGet<IRelativeAmplitudeParameter>("PeakThreshold").Value;
            m_AmpVsTimeGraph.PkThreshLine.Label.FormatedString
                = m_data.SafeGet<IRelativeAmplitudeParameter>("PeakThreshold").FormattedValue;
            PkExcursionChanged(sender, e);
            if (m_AmpVsTimeGraph.PkThreshLine.Visible)
                m_AmpVsTimeGraph.RefreshAnnotation = true;
        }

        private void PkExcursionChanged(object sender, EventArgs e)
        {
            if (m_data.SafeGet<IRelativeAmplitudeParameter>("PeakExcursion") == null) return;

            // The excursion band runs from the threshold up to threshold plus excursion. For
            // example, a threshold of -60 and an excursion of 6 give a band from -60 to -54.
            m_AmpVsTimeGraph.PeakExcDisplay.TopY =
                m_data.SafeGet<IRelativeAmplitudeParameter>("PeakThreshold").Value +
                m_data.SafeGet<IRelativeAmplitudeParameter>("PeakExcursion").Value;
            m_AmpVsTimeGraph.PeakExcDisplay.BottomwY =
                m_data.SafeGet<IRelativeAmplitudeParameter>("PeakThreshold").Value;
            m_AmpVsTimeGraph.PeakExcDisplay.Label.FormatedString =
                m_data.SafeGet<IRelativeAmplitudeParameter>("PeakExcursion").FormattedValue;

            if (m_AmpVsTimeGraph.PeakExcDisplay.Visible)
                m_AmpVsTimeGraph.RefreshAnnotation = true;
        }

        public delegate void AdjustScale();

        /// <summary>
        /// When the sender's text contains "s" and X auto-scaling is on, auto-scaling is switched
        /// off. Its own handler is detached during that write so XAutoScale_Changed does not also
        /// run; the range is then redrawn through AdjustXScale.
        /// </summary>
        public void XScale_Changed(object sender, EventArgs e)
        {
            IBooleanParameter xAutoScaling = m_data.SafeGet<IBooleanParameter>("XAutoScalingErrVsTime");
            if (sender.ToString().Contains("s") && xAutoScaling.Value)
            {
                //Unregister and resend
                xAutoScaling.AfterValueChanged -= m_XAutoScale_ChangedHandler;
                xAutoScaling.Value = false;
                xAutoScaling.AfterValueChanged += m_XAutoScale_ChangedHandler;
            }

            // The axis work is deferred through SafeBeginInvoke instead of being run directly in
            // the parameter event.
            this.SafeBeginInvoke(delegate
            {
                AdjustXScale();
            });
        }

        public void XAutoScale_Changed(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                ScaleX();
            });
        }

        /// <summary>
        /// Same as XScale_Changed for the amplitude axis, but here the sender's text is tested for
        /// "dB" before auto-scaling is switched off.
        /// </summary>
        public void YScale_Changed(object sender, EventArgs e)
        {
            IBooleanParameter autoScaling = m_data.SafeGet<IBooleanParameter>("YAutoScalingLogAMPVsTime");
            if (sender.ToString().Contains("dB") && autoScaling.Value)
            {
                //Unregister and resend
                autoScaling.AfterValueChanged -= m_YAutoScale_ChangedHandler;
                autoScaling.Value = false;
                autoScaling.AfterValueChanged += m_YAutoScale_ChangedHandler;
            }

            this.SafeBeginInvoke(delegate
            {
                AdjustYScale();
            });
        }

        public void YAutoScale_Changed(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                ScaleY();
            });
        }

        /// <summary>
        /// With auto-scaling on, the span is taken from the trace length and written back into the
        /// reference and per-division parameters. With it off, the axis follows those parameters
        /// through AdjustXScale.
        /// </summary>
        private void ScaleX()
        {
            IBooleanParameter param = m_data.SafeGet<IBooleanParameter>("XAutoScalingErrVsTime");
            if (param.Value)
            {
                int num_symbols = m_traceLen; ;
                // num_symbols / 2 is integer division, so 2048 samples give left = -1024 *
                // Resolution and right = 1023 * Resolution, which are the first and last sample
                // times.
                double xLeft = -num_symbols / 2 * Resolution;
                double xRight = (num_symbols / 2 - 1) * Resolution;
                m_AmpVsTimeGraph.SetUpXRange(xLeft, xRight);

                //Update edit text
                double val1 = xLeft;
                double val2 = xRight;
                string u1 = "s";
                string u2 = "s";
                // The numbers are converted to a readable unit for the edit boxes only; the axis
                // itself was already set in seconds.
                GetValue_Unit(ref val1, ref u1);
                GetValue_Unit(ref val2, ref u2);
                m_AmpVsTimeGraph.XLeftText.Value = (val1);
                m_AmpVsTimeGraph.XRightText.Value = (val2);
                m_AmpVsTimeGraph.XLeftText.Unit = u1;
                m_AmpVsTimeGraph.XRightText.Unit = u2;

                IDoubleParameter yRefLevel = m_data.SafeGet<IDoubleParameter>("XRefValueErrVsTime");
                IDoubleParameter yScaleDiv = m_data.SafeGet<IDoubleParameter>("XScaleDivErrVsTime");
                IEnumParameter yRefPosition = m_data.SafeGet<IEnumParameter>("XRefPositionErrVsTime");
                int position = (int)yRefPosition.Value;

                //Unregister
                yRefLevel.AfterValueChanged -= m_XScale_ChangedHandler;
                yScaleDiv.AfterValueChanged -= m_XScale_ChangedHandler;

                // The right edge is rounded up to a whole microsecond and the span is split into
                // 10 divisions. For 2048 samples: right ≈ 135.32 µs rounds to 136 µs, left ≈
                // -135.45 µs, so the division ≈ 27.15 µs.
                yScaleDiv.Value = (Math.Ceiling(xRight*1e6)*1e-6 - xLeft) /10;
                // The reference lies at the enum's integer value in divisions to the right of the
                // left edge.
                yRefLevel.Value = xLeft + yScaleDiv.Value * position;

                //Register
                yRefLevel.AfterValueChanged += m_XScale_ChangedHandler;
                yScaleDiv.AfterValueChanged += m_XScale_ChangedHandler;

                m_AmpVsTimeGraph.Refresh(RefreshType.rtDependent);
                m_AmpVsTimeGraph.Refresh(RefreshType.rtAnnotation);
            }
            else
                AdjustXScale();
        }

        /// <summary>
        /// The Y axis is always linear. In auto mode the range is fixed from 5 down to 10 below the
        /// display-line value; the trace samples do not set it.
        /// </summary>
        private void ScaleY()
        {
            IBooleanParameter param = m_data.SafeGet<IBooleanParameter>("YAutoScalingLogAMPVsTime");
            m_AmpVsTimeGraph.CScale.YCoordinate = YCoordType.ycLinear;
            if (param.Value)
            {
                IDoubleParameter yRefLevel = m_data.SafeGet<IDoubleParameter>("YRefValueLogAMPVsTime");
                IDoubleParameter yScaleDiv = m_data.SafeGet<IDoubleParameter>("YScaleDivLogAMPVsTime");
                IEnumParameter yRefPosition = m_data.SafeGet<IEnumParameter>("YRefPositionLogAMPVsTime");
                // Returns before any scaling while no trace is held, so the previous Y range stays
                // in place.
                if (m_traceVec == null)
                {
                    return;
                }

                double high, low;
                int position = (int)yRefPosition.Value;
                high = 5;
                // For example, a display-line value of -30 gives low = -40 and high = 5, so the
                // division is 4.5 and the reference is 5 - 4.5 * position.
                low = m_PeakLimit.Value - 10;
                m_AmpVsTimeGraph.SetUpYRange(low, high);

                // Detached around the write-back, for the same reason as in ScaleX: otherwise
                // YScale_Changed would switch auto-scaling off.
                yRefLevel.AfterValueChanged -= m_YScale_ChangedHandler;
                yScaleDiv.AfterValueChanged -= m_YScale_ChangedHandler;

                yScaleDiv.Value = ((high - low) / 10);
                yRefLevel.Value = high - yScaleDiv.Value * position;

                yRefLevel.AfterValueChanged += m_YScale_ChangedHandler;
                yScaleDiv.AfterValueChanged += m_YScale_ChangedHandler;

                UpdateYrefAnnot();
                m_AmpVsTimeGraph.Refresh(RefreshType.rtDependent);
                m_AmpVsTimeGraph.Refresh(RefreshType.rtAnnotation);
            }
            else
            {
                // With auto-scaling off, the axis style is reset to overlapped and the stored
                // reference, division and position are applied.
                m_AmpVsTimeGraph.CScale.YStyle = YAxisType.ysOverlapped;
                AdjustYScale();
            }
        }

        /// <summary>
        /// Builds the X range from the reference value, the per-division value and the reference
        /// position, always spanning 10 divisions.
        /// </summary>
        private void AdjustXScale()
        {
            IDoubleParameter yRefLevel = m_data.SafeGet<IDoubleParameter>("XRefValueErrVsTime");
            IDoubleParameter yScaleDiv = m_data.SafeGet<IDoubleParameter>("XScaleDivErrVsTime");
            IEnumParameter yRefPosition = m_data.SafeGet<IEnumParameter>("XRefPositionErrVsTime");

            double left = 0, right = 0;
            // For example, with a reference of 0 and 10 µs per division: Left gives 0 to 100 µs,
            // Center gives -50 to 50 µs, and Right gives -100 µs to 0.
            switch ((XRefPosition)yRefPosition.Value)
            {
                case XRefPosition.Left:
                    left = yRefLevel.Value;
                    right = left + 10 * yScaleDiv.Value;
                    break;
                case XRefPosition.Center:
                    left = yRefLevel.Value - 5 * yScaleDiv.Value;
                    right = left + 10 * yScaleDiv.Value;
                    break;
                case XRefPosition.Right:
                    left = yRefLevel.Value - 10 * yScaleDiv.Value;
                    right = yRefLevel.Value;
                    break;
                default: //Should not happen
                    left = -420;
                    right = 420;
                    break;
            }

            m_AmpVsTimeGraph.SetUpXRange(left, right);

            //Update edit text
            double val1 = left;
            double val2 = right;
            string u1 = "s";
            string u2 = "s";
            GetValue_Unit(ref val1, ref u1);
            GetValue_Unit(ref val2, ref u2);
            m_AmpVsTimeGraph.XLeftText.Value = (val1);
            m_AmpVsTimeGraph.XRightText.Value = (val2);
            m_AmpVsTimeGraph.XLeftText.Unit = u1;
            m_AmpVsTimeGraph.XRightText.Unit = u2;

            m_AmpVsTimeGraph.Refresh(RefreshType.rtDependent);
            m_AmpVsTimeGraph.Refresh(RefreshType.rtAnnotation);
        }

        private void AdjustYScale()
        {
            IDoubleParameter yRefLevel = m_data.SafeGet<IDoubleParameter>("YRefValueLogAMPVsTime");
            IDoubleParameter yScaleDiv = m_data.SafeGet<IDoubleParameter>("YScaleDivLogAMPVsTime");
            IEnumParameter yRefPosition = m_data.SafeGet<IEnumParameter>("YRefPositionLogAMPVsTime");

            m_AmpVsTimeGraph.CScale.YCoordinate = YCoordType.ycLinear;
            // The Y range itself comes from the shared GraphScale helper; this method only adds
            // the reference annotation and the refresh calls.
            GraphScale.AdjustYScale(m_AmpVsTimeGraph, yRefLevel.Value, yScaleDiv.Value, (YRefPosition)yRefPosition.Value);
            UpdateYrefAnnot();
            m_AmpVsTimeGraph.Refresh(RefreshType.rtDependent);
            m_AmpVsTimeGraph.Refresh(RefreshType.rtAnnotation);
        }

        /// <summary>
        /// Copies the Y reference value into the graph's reference annotation as a log-ratio
        /// quantity.
        /// </summary>
        private void UpdateYrefAnnot()
        {
            IDoubleParameter yRefLevel = m_data.SafeGet<IDoubleParameter>("YRefValueLogAMPVsTime");
            m_AmpVsTimeGraph.YRef.UnitType = YUnitType.LogRatio;
            m_AmpVsTimeGraph.YRef.Value = yRefLevel.Value;
        }

        /// <summary>
        /// The parameter is read again inside the deferred call, so the value shown is the one
        /// current when the call runs, not when the event fired.
        /// </summary>
        private void dirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate()
            {
                IBooleanParameter param;
                param = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                m_AmpVsTimeGraph.DirtyMarker.Visible = param.Value;
                m_AmpVsTimeGraph.Invalidate(false);
            });
        }
        public void OnGraticuleUpdated(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate()
            {
                m_AmpVsTimeGraph.GraticuleOn = m_GraticuleOn.Value;
            });
        }

        /*
        For the time(s) < 1u, we show ns, i.e the range become 1n ~ 999n.
        For the time(s) < 1m, we show us, i.e the range become 1u ~ 999u.
        For the time(s) >= 1m, we show ms, i.e the range become 1m ~ 999m.*/
        private void GetValue_Unit(ref double val, ref string u)
        {
            // Values of 1 s or more, in either sign, fall through unchanged and keep the caller's
            // unit "s". Zero becomes 0 ns. For example, -135.45e-6 becomes -135.45 with unit "us".
            if (Math.Abs(val) < 1e-3 * 1e-3)
            {
                val = val * 1e9;
                u = "ns";
            }
            else if (Math.Abs(val) < 1e-3)
            {
                val = val * 1e6;
                u = "us";
            }
            else if (Math.Abs(val) < 1)
            {
                val = val * 1e3;
                u = "ms";
            }
        }
        //for peak table
        private void UpdatePeakTableView()
        {
            double excursion, threshold;
            // With excursion on, candidate peaks come from ParamPeakSearch, and threshold MinValue
            // lets every candidate through. Otherwise the ten largest distinct sample values are
            // taken straight from the trace.
            if (m_data.SafeGet<IBooleanParameter>("PeakExcursionOn").Value)
            {
                excursion = m_data.SafeGet<IRelativeAmplitudeParameter>("PeakExcursion").Value;
                if (m_data.SafeGet<IBooleanParameter>("PeakThresholdOn").Value)
                {
                    threshold = m_data.SafeGet<IRelativeAmplitudeParameter>("PeakThreshold").Value;
                }
                else
                {
                    threshold = double.MinValue;
                }
                m_paramPeakSearch.BuildPeakList(m_traceVec, excursion, threshold);
                GenPeakList(m_traceVec, ref  m_peakListX, ref m_peakListY);
            }
            else
            {
                // SortPeakList may write NaN into m_traceVec around the samples it picks, and the
                // buffer is the same one the graph draws.
                SortPeakList(m_traceVec, ref m_peakListX, ref m_peakListY);
                if (m_data.SafeGet<IBooleanParameter>("PeakThresholdOn").Value)
                {
                    PrunePeakList(ref m_peakListX, ref m_peakListY, m_data.SafeGet<IRelativeAmplitudeParameter>("PeakThreshold").Value);
                }
            }
            // The display-line prune runs after the threshold prune, so an entry is kept only if
            // it is at or above every active limit.
            if (m_data.SafeGet<IBooleanParameter>("DisplayLineState").Value)
            {
                PrunePeakList(ref m_peakListX, ref m_peakListY, m_data.SafeGet<IRelativeAmplitudeParameter>("DisplayLineValue").Value);
            }
            if (m_peakSort.Value.Equals(PkSortType.X))
            {
                SortListByAbsX(ref m_peakListX, ref m_peakListY);
            }
            // Entries are copied up to the first NaN time, and the count is set to that index; any
            // entries after the first NaN are not shown.
            int validPeakCount = 0;
            for (int i = 0; i < m_peakListX.Size; i++)
            {
                if (!double.IsNaN(m_peakListX[i].Value))
                {
                    m_AmpVsTimeGraph.PeakAnnot.Peaks[i].X = m_peakListX[i].Value;
                    m_AmpVsTimeGraph.PeakAnnot.Peaks[i].Y = m_peakListY[i].Value;
                    validPeakCount += 1;
                }
                else
                {
                    validPeakCount = i;
                    break;
                }
            }
            m_AmpVsTimeGraph.PeakAnnot.NumPeaks = validPeakCount;
            m_AmpVsTimeGraph.PeakAnnot.State = m_data.SafeGet<IBooleanParameter>("PeakTableOn").Value;
        }

        /// <summary>
        /// A selection pass: each round scans every candidate index and keeps the largest amplitude
        /// strictly below the previous round's pick. This yields up to ten peaks in falling order,
        /// such as -3, -7, -10 from candidates -10, -3, -7.
        /// </summary>
        public void GenPeakList(SpannedArray<float> srcTrace, ref ITimeFreqParameterArray XList, ref IRelativeAmplitudeParameterArray YList)
        {
            // For time domain, we must manually arrange display range
            double t0 = -Resolution * srcTrace.Length / 2;

            // Peak search
            int[] lastIndex = new int[TotalPeakNum];
            double lower = Double.MinValue;
            double upper = Double.MaxValue;
            // Caps the number of rounds at the table size when the search found more than ten
            // peaks.
            int peakCount = (m_paramPeakSearch.PeakLength > TotalPeakNum) ? TotalPeakNum : m_paramPeakSearch.PeakLength;
            for (int i = 0; i < peakCount; ++i)
            {
                for (int j = 0; j < m_paramPeakSearch.PeakLength; ++j)
                {
                    int find = m_paramPeakSearch.Peaks[j];
                    //If it bigger than lower and less than upper
                    if (!float.IsNaN(srcTrace[find]) && srcTrace[find] > lower && srcTrace[find] < upper)
                    {
                        // Remember highest and second highest
                        YList[i].Value = srcTrace[find];
                        lastIndex[i] = find;
                        lower = YList[i].Value;
                    }
                }

                // Upper is set as the last one
                XList[i].Value = t0 + lastIndex[i] * Resolution;;
                // The amplitude just picked becomes the ceiling for the next round, which is what
                // makes the output descend.
                upper = YList[i].Value;
                // Reset lower
                lower = Double.MinValue;
            }

            //Dump the rest in peak list
            for (int i = peakCount; i < TotalPeakNum; ++i)
            {
                YList[i].Value = double.NaN;
                XList[i].Value = double.NaN;
            }
        }

        /// <summary>
        /// Picks the ten largest distinct sample values from the whole trace in falling order,
        /// giving each its time t0 + index * Resolution. The values are not required to be local
        /// maxima.
        /// </summary>
        public void SortPeakList(SpannedArray<float> srcTrace, ref ITimeFreqParameterArray XList, ref IRelativeAmplitudeParameterArray YList)
        {
            // For time domain, we must manually arrange display range
            double t0 = -Resolution * srcTrace.Length / 2;

            int excursion = 0;
            int[] lastIndex = new int[TotalPeakNum];
            double previous;
            double upper = Double.MaxValue; //default to the max value of double
            for (int i = 0; i < TotalPeakNum; ++i)
            {
                // Each round starts from sample 0's value and scans from index 1. If no later
                // sample is larger, the entry keeps sample 0's value and index 0 from the array's
                // default.
                YList[i].Value = srcTrace[0]; //set the boundary to the first peak power of the array
                if (i == 0)
                    previous = Double.MaxValue;
                else
                    previous = YList[i - 1].Value;
                for (int j = 1; j < srcTrace.Length; ++j) //Consider from start+1 to the end of the array
                {
                    // The sample must be above the current best and strictly below the previous
                    // round's pick, so equal amplitudes appear only once; NaN samples are skipped.
                    if (!float.IsNaN(srcTrace[j])
                        && YList[i].Value < srcTrace[j]
                        && srcTrace[j] < previous
                        && srcTrace[j] < upper)
                    {
                        // Remember highest and second highest
                        YList[i].Value = srcTrace[j];
                        lastIndex[i] = j;
                    }
                }
                XList[i].Value = t0 + lastIndex[i] * Resolution;

                int currentPos;
                // Zero out the already detect peaks to avoid dupilcation
                for (int j = 1; j <= excursion; j++)
                {
                    currentPos = lastIndex[i];
                    if ((currentPos + j) < srcTrace.Length)
                        srcTrace[currentPos + j] = float.NaN;

                    if ((currentPos - j) >= 0)
                        srcTrace[currentPos - j] = float.NaN;
                }
            }
        }

        /// <summary>
        /// An exchange sort: each pass compares slot i with every later slot and swaps in place,
        /// leaving the smallest absolute time at i. Entries end up ordered by distance from the
        /// trace centre, with Y swapped in step with X.
        /// </summary>
        public void SortListByAbsX(ref ITimeFreqParameterArray XList, ref IRelativeAmplitudeParameterArray YList)
        {
            //////////////////
            //List Bubble Sort

            double temp;
            for (int i = 0; i < XList.Size - 1; i++)
            {

                for (int j = i; j < XList.Size; j++)
                {
                    if (Math.Abs(XList[i].Value) > Math.Abs(XList[j].Value))
                    {
                        //swap x
                        temp = XList[i].Value;
                        XList[i].Value = XList[j].Value;
                        XList[j].Value = temp;
                        //swap Y
                        temp = YList[i].Value;
                        YList[i].Value = YList[j].Value;
                        YList[j].Value = temp;
                    }
                }
            }
        }

        /// <summary>
        /// Sets both time and amplitude to NaN for entries below the limit. NaN amplitudes compare
        /// false and are left as they are.
        /// </summary>
        public void PrunePeakList(ref ITimeFreqParameterArray XList, ref IRelativeAmplitudeParameterArray YList, double displayLine)
        {
            for (int i = 0; i < TotalPeakNum; i++)
            {
                if (YList[i].Value < displayLine)
                {
                    YList[i].Value = double.NaN;
                    XList[i].Value = double.NaN;
                }
            }
        }
        #endregion
    }
}
