/*
 * A Windows Forms result control that plots an RF envelope trace from a waveform measurement's
 * data dictionary on one IQWaveformOrgGraph. The constructor builds the graph. Initialize must
 * then be called with a WaveformMeas, which looks up the parameters, subscribes the change
 * handlers and builds the X-axis helper, in that order. Activate pushes the current parameter
 * values onto the graph, and DrawResults copies the trace samples into the first graph trace. The
 * change handlers read parameter values and apply graph updates through SafeBeginInvoke. The X and
 * Y scale handlers derive the visible axis range from reference level, scale per division and
 * reference position over NUM_XDIV divisions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Dsp;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Layout.Shared;
using Agilent.SA.Licensing;
using Agilent.SA.Measurements;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.Commands;
using Keysight.SA.Data;

#pragma warning disable 1591
namespace Agilent.SA.Measurements.Waveform
{
    [DesignerCategory("")]
    public class RfEnvelopeTraceResult : ResultControl
    {
        #region Private Fields
        private System.ComponentModel.Container components;
        private IDataDictionary m_data;
        /// <summary>
        /// Used as the X and Y grid tick count and as the division count in both range
        /// calculations, so the grid lines match the computed ranges.
        /// </summary>
        private const int NUM_XDIV = 10;

        private IQWaveformOrgGraph m_RfEnvelopeTraceGraph;

        /// <summary>
        /// DrawResults reads the length of this list's Value to decide whether to plot.
        /// </summary>
        private NativeSingleListParameter m_RfEnvelopeTrace;
        private IFrequencyParameter m_IFBw;
        private IEnumParameter m_IFFilterType;
        private IIntParameter m_NumOfSamples;
        private ITimeParameter m_UsedCaptureTime;
        private ITimeParameter m_StartTime;
        private ITimeParameter m_StopTime;
        private ITimeParameter m_SampleInterval;
        private IDoubleParameter m_trigLevelLine;
        private IEnumParameter m_trigSource;

        /// <summary>
        /// Drives the visibility of the graph's dirty marker through DirtyMarker_ValueChanged.
        /// </summary>
        private IBooleanParameter m_IsDirty;

        #region Graph Setting Fields
        /// <summary>
        /// The three X settings feed both XAxisTimeDomain and OnXScaleValueChanged, and the three Y
        /// settings feed CalculateYRange.
        /// </summary>
        private ITimeParameter m_XRefLevelRfEnv;
        private ITimeParameter m_XScalePerDivRfEnv;
        private IEnumParameter m_XRefPositionRfEnv;
        private IAmplitudeParameter m_YRefLevelRfEnv;
        private IRelativeAmplitudeParameter m_YScalePerDivRfEnv;
        private IEnumParameter m_YRefPositionRfEnv;

        /// <summary>
        /// Stays null until Initialize runs InitializeOthers, and CalculateXRange depends on it.
        /// </summary>
        private Agilent.SA.Measurements.XAxisTimeDomain m_XAxisUtil;
        #endregion Graph Setting Fields

        #endregion Private Fields

        #region Public Properties

        public IQWaveformOrgGraph RfEnvelopeTraceGraph
        {
            get { return m_RfEnvelopeTraceGraph; }
        }
        #endregion Public Properties

        /// <summary>
        /// Initializes a new instance of the <see cref="RfEnvelopeTraceResult"/> class.
        /// </summary>
        public RfEnvelopeTraceResult()
        {
            InitializeComponent();

            // This must follow InitializeComponent, because that call creates the graph; before it
            // the field is null.
            this.DefaultGraph = m_RfEnvelopeTraceGraph;

        }

        /// <summary>
        /// theMeas must be a WaveformMeas, since the as-cast result is dereferenced right away. The
        /// order of calls matters: parameters must be looked up before handlers are attached to
        /// them and before the X helper is built from them.
        /// </summary>
        public void Initialize(IMeasurement theMeas)
        {
            WaveformMeas waveMeas = theMeas as WaveformMeas;
            this.m_data = waveMeas.DataDictionary;
            InitializeDataObject();
            InitializeEventConnectionMgr();
            InitializeOthers();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be
        /// disposed; otherwise, false.</param>
        ///
        protected override void Dispose(bool disposing)
        {
            // Owned components are disposed only on an explicit Dispose call. The base class is
            // always called.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Private Methods

        /// <summary>
        /// Creates the graph and sets its display defaults between SuspendLayout and ResumeLayout,
        /// then docks it to fill this control. The X and Y grid ticks both use NUM_XDIV.
        /// </summary>
        private void InitializeComponent()
        {

            // 
            // SAView
            //
            this.m_RfEnvelopeTraceGraph = new Agilent.SA.Graph.IQWaveformOrgGraph();
            this.SuspendLayout();
            // 
            // SAViewGraph
            // 
            this.m_RfEnvelopeTraceGraph.AllowDrop = true;
            this.m_RfEnvelopeTraceGraph.AnnIsLinesTopAuto = true;
            this.m_RfEnvelopeTraceGraph.AnnotationOn = true;
            this.m_RfEnvelopeTraceGraph.AnnXColor = System.Drawing.Color.White;
            this.m_RfEnvelopeTraceGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Floating;
            this.m_RfEnvelopeTraceGraph.AnnXTitle = "";
            this.m_RfEnvelopeTraceGraph.AnnXVisible = false;
            this.m_RfEnvelopeTraceGraph.AnnXYIsForeColor = true;
            this.m_RfEnvelopeTraceGraph.AnnYColor = System.Drawing.Color.White;
            this.m_RfEnvelopeTraceGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Floating;
            this.m_RfEnvelopeTraceGraph.AnnYTitle = "";
            this.m_RfEnvelopeTraceGraph.AnnYVisible = false;
            this.m_RfEnvelopeTraceGraph.BackColor = System.Drawing.Color.Black;
            this.m_RfEnvelopeTraceGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Line;
            this.m_RfEnvelopeTraceGraph.DataAsStrings = new string[] {
        ""};
            this.m_RfEnvelopeTraceGraph.DataCount = 6;
            this.m_RfEnvelopeTraceGraph.DataXUnit = "";
            this.m_RfEnvelopeTraceGraph.DataYUnit = "";
            this.m_RfEnvelopeTraceGraph.DebugMask = 0;
            this.m_RfEnvelopeTraceGraph.DebugName = "";
            this.m_RfEnvelopeTraceGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_RfEnvelopeTraceGraph.DrawAltColor = System.Drawing.Color.Yellow;
            this.m_RfEnvelopeTraceGraph.DrawBarType = BarDrawType.Solid;
            this.m_RfEnvelopeTraceGraph.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_RfEnvelopeTraceGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.ColoredDots;
            this.m_RfEnvelopeTraceGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.Mask;
            this.m_RfEnvelopeTraceGraph.DrawLineWidth = 0F;
            this.m_RfEnvelopeTraceGraph.DrawPointType = PointDrawType.Vector;
            this.m_RfEnvelopeTraceGraph.DrawShapeSize = 180;
            this.m_RfEnvelopeTraceGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.Solid;
            this.m_RfEnvelopeTraceGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_RfEnvelopeTraceGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.Circle;
            this.m_RfEnvelopeTraceGraph.DrawSymPilotSize = 15F;
            this.m_RfEnvelopeTraceGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.Circle;
            this.m_RfEnvelopeTraceGraph.DrawSymStateSize = 15F;
            this.m_RfEnvelopeTraceGraph.DrawSymType = SymbolDrawType.Dot;
            this.m_RfEnvelopeTraceGraph.GraticuleOn = true;
            this.m_RfEnvelopeTraceGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_RfEnvelopeTraceGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_RfEnvelopeTraceGraph.GridBorderLineWidth = 2F;
            this.m_RfEnvelopeTraceGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Line;
            this.m_RfEnvelopeTraceGraph.GridColor = System.Drawing.Color.Gray;
            this.m_RfEnvelopeTraceGraph.GridLineWidth = 1F;
            this.m_RfEnvelopeTraceGraph.GridText = new string[] {
        ""};
            this.m_RfEnvelopeTraceGraph.GridVisible = true;
            this.m_RfEnvelopeTraceGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Dotted;
            this.m_RfEnvelopeTraceGraph.GridXMaxDecades = 10;
            this.m_RfEnvelopeTraceGraph.GridXTicks = NUM_XDIV;
            this.m_RfEnvelopeTraceGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Dotted;
            this.m_RfEnvelopeTraceGraph.GridYTicks = NUM_XDIV;
            this.m_RfEnvelopeTraceGraph.IsChanged = false;
            this.m_RfEnvelopeTraceGraph.IsCustomerMarker = false;
            this.m_RfEnvelopeTraceGraph.IsRefreshOnChanged = true;
            this.m_RfEnvelopeTraceGraph.Location = new System.Drawing.Point(0, 0);
            this.m_RfEnvelopeTraceGraph.MkrColor = System.Drawing.Color.Red;
            this.m_RfEnvelopeTraceGraph.MkrIsOnDataPoint = true;
            this.m_RfEnvelopeTraceGraph.MkrsCount = 0;
            this.m_RfEnvelopeTraceGraph.MkrShape = MkrShapeType.DiamondNotch;
            this.m_RfEnvelopeTraceGraph.MkrsIsAnnotVisible = true;
            this.m_RfEnvelopeTraceGraph.MkrsIsCustom = true;
            this.m_RfEnvelopeTraceGraph.MkrsIsKeyEnable = true;
            this.m_RfEnvelopeTraceGraph.MkrsIsMouseEnable = true;
            this.m_RfEnvelopeTraceGraph.MkrsLineWidth = 0F;
            this.m_RfEnvelopeTraceGraph.MkrVisible = false;
            this.m_RfEnvelopeTraceGraph.Name = "WAV_RfEnvelopeGraph";
            this.m_RfEnvelopeTraceGraph.NumHDisplayLines = 2;
            this.m_RfEnvelopeTraceGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.Linear;
            this.m_RfEnvelopeTraceGraph.SclXDataMax = 10000000;
            this.m_RfEnvelopeTraceGraph.SclXDataMin = 1000000;
            this.m_RfEnvelopeTraceGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.Auto;
            this.m_RfEnvelopeTraceGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Linear;
            this.m_RfEnvelopeTraceGraph.SclYMax = 0D;
            this.m_RfEnvelopeTraceGraph.SclYMin = -120D;
            this.m_RfEnvelopeTraceGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.NoRef;
            this.m_RfEnvelopeTraceGraph.SelectedMarker = 1;
            this.m_RfEnvelopeTraceGraph.SelectedTrace = 1;
            this.m_RfEnvelopeTraceGraph.Size = new System.Drawing.Size(496, 440);
            this.m_RfEnvelopeTraceGraph.TabIndex = 0;
            this.m_RfEnvelopeTraceGraph.Text = "iqWaveformGraph1";
            this.m_RfEnvelopeTraceGraph.Title = "";
            this.m_RfEnvelopeTraceGraph.TitleFont = new System.Drawing.Font("Arial", 14F, FontStyle.Regular);
            this.m_RfEnvelopeTraceGraph.ValueFont = new System.Drawing.Font("Arial", 14F);
            //
            // this SaView
            //
            this.Controls.Add(m_RfEnvelopeTraceGraph);
            this.Name = "WAV_RfEnvelopeControl";
            this.Size = new System.Drawing.Size(496, 440);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Initializes DataDictionary References for this Display
        /// </summary>
        private void InitializeDataObject()
        {
            // Each key must name a parameter of the matching type in the measurement's dictionary,
            // because every later handler reads these fields directly.
            m_RfEnvelopeTrace = m_data.SafeGet<NativeSingleListParameter>("WAV_RfEnvelopeTrace");
            m_XRefLevelRfEnv = m_data.SafeGet<ITimeParameter>("WAV_XRefLevel_RfEnv");
            m_XScalePerDivRfEnv = m_data.SafeGet<ITimeParameter>("WAV_XScalePerDiv_RfEnv");
            m_XRefPositionRfEnv = m_data.SafeGet<IEnumParameter>("WAV_XRefPosition_RfEnv");
            m_YRefLevelRfEnv = m_data.SafeGet<IAmplitudeParameter>("WAV_YRefLevel_RfEnv");
            m_YScalePerDivRfEnv = m_data.SafeGet<IRelativeAmplitudeParameter>("WAV_YScalePerDiv_RfEnv");
            m_YRefPositionRfEnv = m_data.SafeGet<IEnumParameter>("WAV_YRefPosition_RfEnv");

            // The graph's IF bandwidth annotation comes from this key, and the filter shape and
            // acquired point count follow.
            m_IFBw = m_data.SafeGet<IFrequencyParameter>("WAV_InfoBw");
            m_IFFilterType = m_data.SafeGet<IEnumParameter>("WAV_IFFilterShape");
            m_NumOfSamples = m_data.SafeGet<IIntParameter>("WAV_ActualAcqPoints");

            m_SampleInterval = m_data.SafeGet<ITimeParameter>("WAV_SampleInterval");
            m_UsedCaptureTime = m_data.SafeGet<ITimeParameter>("WAV_CaptureTime");
            m_StartTime = m_data.SafeGet<ITimeParameter>("WAV_StartTime");
            m_StopTime = m_data.SafeGet<ITimeParameter>("WAV_StopTime");

            m_IsDirty = m_data.SafeGet<IBooleanParameter>("DirtyMarker");

            // This value positions the horizontal trigger line on the graph.
            m_trigLevelLine = m_data.SafeGet<IDoubleParameter>("Video Trigger Level");

            m_trigSource = m_data.SafeGet<IEnumParameter>("TriggerSource");
        }

        private void InitializeEventConnectionMgr()
        {
            // Each handler reacts only to its own parameter. Those that touch the graph route the
            // write through SafeBeginInvoke.
            EventConnectionManager.Add(m_IFBw, OnIFBwValueChanged);
            EventConnectionManager.Add(m_IFFilterType, OnIFFilterType_ValueChanged);
            EventConnectionManager.Add(m_NumOfSamples, OnNumOfSamples_ValueChanged);
            EventConnectionManager.Add(m_SampleInterval, OnSampleInterval_ValueChanged);
            // A capture time change sets only StopX, and the X scale calculation is not run for
            // it.
            EventConnectionManager.Add(m_UsedCaptureTime, CaptureTime_ValueChanged);

            EventConnectionManager.Add(m_trigSource, OnTrigSource_AfterValueChanged);
            EventConnectionManager.Add(m_trigLevelLine, OnTrigLevelLine_AfterValueChanged);
            EventConnectionManager.Add(m_IsDirty, DirtyMarker_ValueChanged);

            // One delegate is shared by all three X settings, so a change to any of them
            // recomputes the whole range from all three current values.
            EventHandler xScaleChangedHandler = this.OnXScaleValueChanged;
            EventConnectionManager.Add(m_XRefLevelRfEnv, xScaleChangedHandler);
            EventConnectionManager.Add(m_XScalePerDivRfEnv, xScaleChangedHandler);
            EventConnectionManager.Add(m_XRefPositionRfEnv, xScaleChangedHandler);

            // The same shared-handler approach applies to the Y axis.
            EventHandler yScaleChangedHandler = this.OnYScaleValueChanged;
            EventConnectionManager.Add(m_YRefLevelRfEnv, yScaleChangedHandler);
            EventConnectionManager.Add(m_YScalePerDivRfEnv, yScaleChangedHandler);
            EventConnectionManager.Add(m_YRefPositionRfEnv, yScaleChangedHandler);
        }

        private void InitializeOthers()
        {
            // Translates the AxisEdgePositionLong values stored in the X reference position
            // parameter into XAxisUtil.XRefPosition values that the helper understands.
            Dictionary<int, int> xRefPositionMap = new Dictionary<int, int>
            {
                  { (int)AxisEdgePositionLong.Left, (int)(XAxisUtil.XRefPosition.Left) }
                , { (int)AxisEdgePositionLong.Center, (int)(XAxisUtil.XRefPosition.Center) }
                , { (int)AxisEdgePositionLong.Right, (int)(XAxisUtil.XRefPosition.Right) }
            };
            m_XAxisUtil = new XAxisTimeDomain(m_XRefLevelRfEnv, m_XScalePerDivRfEnv,
                m_XRefPositionRfEnv, xRefPositionMap, NUM_XDIV);
        }
 
        /// <summary>
        /// Relies on Initialize having already run, because InitializeGraph reads the looked-up
        /// parameters.
        /// </summary>
        protected override void Activate()
        {
            InitializeGraph();
        }

        private void InitializeGraph()
        {
            m_RfEnvelopeTraceGraph.Title = "";

            // OnXScaleValueChanged, called below, also sets StartX and StopX from the scale
            // settings.
            m_RfEnvelopeTraceGraph.StartX = m_StartTime.Value;
            m_RfEnvelopeTraceGraph.StopX = m_StopTime.Value;

            m_RfEnvelopeTraceGraph.IFBWText = m_IFBw.Value;
            m_RfEnvelopeTraceGraph.IFFilterTypeText = m_IFFilterType.Value.ToString();
            m_RfEnvelopeTraceGraph.NumOfSamplesText = m_NumOfSamples.FormattedValue;

            // The handlers are called directly with empty arguments so the current scale and
            // trigger level are applied without waiting for a change event.
            OnXScaleValueChanged(this, EventArgs.Empty);
            OnYScaleValueChanged(this, EventArgs.Empty);
            OnTrigLevelLine_AfterValueChanged(this, EventArgs.Empty);
        }
        public void DrawResults()
        {
            // Auto decimation is switched on before every update.
            m_RfEnvelopeTraceGraph.AutoDecimationOn = true;

            int numOfPoints = m_RfEnvelopeTrace.Value.Length;
            // A trace with 0 or 1 points returns early without touching the graph, so the
            // previously drawn trace stays visible.
            if (numOfPoints < 2)
            {
                return;
            }
            // Passes 0 and the sample interval together with the samples, and the point count is
            // given for both count arguments.
            m_RfEnvelopeTraceGraph.Traces[0].Update(0, m_SampleInterval.Value, m_RfEnvelopeTrace.Value,
               numOfPoints, numOfPoints);

            // A ReCalc refresh makes the graph recompute from the new trace data rather than just
            // repaint.
            m_RfEnvelopeTraceGraph.Refresh((RefreshType)Agilent.SA.Graph.DrawEngine.RefreshType.ReCalc);
        }

        public void ReleaseResources()
        {
            m_RfEnvelopeTraceGraph.Traces.ReleaseResources();
        }

        private void OnIFBwValueChanged(object sender, EventArgs e)
        {
            // The parameter is read inside the delegate, so the value applied is whatever it holds
            // when the delegate runs.
            MethodInvoker mi = delegate()
            {
                double ifbw = m_IFBw.Value;
                this.m_RfEnvelopeTraceGraph.IFBWText = ifbw;
            };
            this.SafeBeginInvoke(mi);
        }

        private void OnIFFilterType_ValueChanged(object sender, EventArgs e)
        {
            MethodInvoker mi = delegate()
            {
                string ifFilterTypeString = m_IFFilterType.Value.ToString();
                this.m_RfEnvelopeTraceGraph.IFFilterTypeText = ifFilterTypeString;
            };
            this.SafeBeginInvoke(mi);
        }

        private void OnNumOfSamples_ValueChanged(object sender, EventArgs e)
        {
            MethodInvoker mi = delegate()
            {
                string numOfSamplesString = m_NumOfSamples.FormattedValue;
                this.m_RfEnvelopeTraceGraph.NumOfSamplesText = numOfSamplesString;
            };
            this.SafeBeginInvoke(mi);
        }

        private void OnSampleInterval_ValueChanged(object sender, EventArgs e)
        {
            MethodInvoker mi = delegate()
            {
                double sampleInterval = m_SampleInterval.Value;
                this.m_RfEnvelopeTraceGraph.SampleIntervalText = sampleInterval;
            };
            this.SafeBeginInvoke(mi);
        }
        private void CaptureTime_ValueChanged(object sender, EventArgs e)
        {
            MethodInvoker mi = delegate()
            {
                // The capture time becomes the X stop value directly.
                double stopTime = m_UsedCaptureTime.Value;
                this.m_RfEnvelopeTraceGraph.StopX = stopTime;
            };
            this.SafeBeginInvoke(mi);
        }

        private void DirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            // The value is read before queuing and captured, so the delegate applies the state at
            // the time of the event.
            bool isDirty = m_IsDirty.Value;
            MethodInvoker mi = delegate()
            {
                if (isDirty)
                {
                    this.m_RfEnvelopeTraceGraph.DirtyMarker.Visible = true;
                }
                else
                {
                    this.m_RfEnvelopeTraceGraph.DirtyMarker.Visible = false;
                }

                // Invalidate forces a repaint so the marker visibility change shows at once.
                this.m_RfEnvelopeTraceGraph.Invalidate();
            };
            this.SafeBeginInvoke(mi);
        }

        #region Grid Setting
        /// <summary>
        /// Handler for XScale changes.
        /// this function will occur when any changes to any elements included in the following:
        ///     1. Xrefposition
        ///     2. Reference level
        ///     3. Scale per div
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnXScaleValueChanged(object sender, EventArgs e)
        {
            // All three settings are reread here, whichever one fired. The enum is cast to int for
            // the helper's position map.
            double refLevel = m_XRefLevelRfEnv.Value;
            double scalePerDiv = m_XScalePerDivRfEnv.Value;
            int xRefPos = (int)m_XRefPositionRfEnv.Value;

            CalculateXRange(refLevel, scalePerDiv, xRefPos);
        }

        /// <summary>
        /// Handler for YScale changes.
        /// this function will occur when any changes to any elements included in the following:
        ///     1. Yrefposition
        ///     2. Reference level
        ///     3. Scale per div
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnYScaleValueChanged(object sender, EventArgs e)
        {
            double refLevel = m_YRefLevelRfEnv.Value;
            double scalePerDiv = m_YScalePerDivRfEnv.Value;
            int yRefPos = (int)m_YRefPositionRfEnv.Value;

            // Updates the range first. The Y center is then set to the reference level regardless
            // of reference position, with no range recalculation.
            CalculateYRange(refLevel, scalePerDiv, yRefPos);
            // refresh yCenter vlaue (no range calc)
            MethodInvoker mi = delegate()
            {
                m_RfEnvelopeTraceGraph.YCenter.Value = refLevel;
            };
            this.SafeBeginInvoke(mi);
        }
        #endregion Grid Setting
        #region Trigger Line
        private void OnTrigSource_AfterValueChanged(object sender, EventArgs e)
        {
            bool lineVisible = false;
            // The trigger line is shown only when the feature is licensed and the trigger source
            // is Video. In every other case it is hidden.
            if (LicenseUtil.IsFeatureLicensed("LicenseIQAEnhancementsXA10"))
            {
                TriggerSource trigSource = (TriggerSource)m_trigSource.Value;
                if (trigSource == TriggerSource.Video)
                {
                    lineVisible = true;
                }
            }

            MethodInvoker mi = delegate()
            {
                m_RfEnvelopeTraceGraph.TrigLevelLine.Visible = lineVisible;
                m_RfEnvelopeTraceGraph.Invalidate();
            };
            // The update is invoked on the graph control itself rather than on this container.
            this.m_RfEnvelopeTraceGraph.SafeBeginInvoke(mi);
        }

        private void OnTrigLevelLine_AfterValueChanged(object sender, EventArgs e)
        {
            // The level is captured before queuing, so the line shows the value at the time of the
            // event.
            double trigLevel = m_trigLevelLine.Value;
            MethodInvoker mi = delegate()
            {
                m_RfEnvelopeTraceGraph.TrigLevelLine.Value = trigLevel;
                m_RfEnvelopeTraceGraph.Invalidate();
            };
            this.m_RfEnvelopeTraceGraph.SafeBeginInvoke(mi);
        }
        #endregion Trigger Line

        /// <summary>
        /// This function will recalculate the xRange, refresh the RangeAnnotationTop
        /// considering the refLevel, scalePerDev and xRefPos.
        /// </summary>
        /// <param name="refLevel"></param>
        /// <param name="scalePerDiv"></param>
        /// <param name="xRefPos"></param>
        private void CalculateXRange(double refLevel, double scalePerDiv, int xRefPos)
        {
            MethodInvoker mi = delegate()
            {
                // The same helper call gives both ends of the range, and the trailing true selects
                // the stop edge. For example, a Left reference puts the reference level at the
                // start.
                double start = m_XAxisUtil.CalcXMinMax(refLevel, scalePerDiv, xRefPos, NUM_XDIV);
                double stop = m_XAxisUtil.CalcXMinMax(refLevel, scalePerDiv, xRefPos, NUM_XDIV, true);

                // The range is set up first, then StartX and StopX are updated to the same pair.
                this.m_RfEnvelopeTraceGraph.SetUpXRange(start, stop);
                this.m_RfEnvelopeTraceGraph.StartX = start;
                this.m_RfEnvelopeTraceGraph.StopX = stop;
            };
            this.m_RfEnvelopeTraceGraph.SafeBeginInvoke(mi);
        }

        /// <summary>
        /// This function will recalculate the yRange, refresh the RangeAnnotationTop
        /// considering the refLevel, scalePerDev and yRefPos.
        /// </summary>
        /// <param name="refLevel"></param>
        /// <param name="scalePerDiv"></param>
        /// <param name="yRefPos"></param>
        private void CalculateYRange(double refLevel, double scalePerDiv, int yRefPos)
        {
            MethodInvoker mi = delegate()
            {
                double start;
                double stop;
                // With a reference level of 0 and 10 per division: Top gives start 0 and stop
                // -100. Center gives 50 and -50, because NUM_XDIV / 2 is integer 5. Bottom gives
                // 100 and 0.
                switch ((AxisEdgePositionNorm)yRefPos)
                {
                    case AxisEdgePositionNorm.Top:
                        start = refLevel;
                        stop = refLevel - scalePerDiv * NUM_XDIV;
                        break;
                    case AxisEdgePositionNorm.Center:
                        start = refLevel + scalePerDiv * (NUM_XDIV / 2);
                        stop = refLevel - scalePerDiv * (NUM_XDIV / 2);
                        break;
                    case AxisEdgePositionNorm.Bottom:
                        start = refLevel + scalePerDiv * NUM_XDIV;
                        stop = refLevel;
                        break;
                    default:    // should never hit this.
                        // Any other position throws from inside the queued delegate, not from the
                        // calling handler.
                        throw new Exception("No valid YRefPositionRfEnv exists in Waveform RfEnvelopeTraceResults.cs");
                }

                // The lower value is passed first, then the upper one, so stop precedes start in
                // this call.
                this.m_RfEnvelopeTraceGraph.SetUpYRange(stop, start);
            };
            this.m_RfEnvelopeTraceGraph.SafeBeginInvoke(mi);
        }
        #endregion Private Methods
    }
}
#pragma warning restore 1591
