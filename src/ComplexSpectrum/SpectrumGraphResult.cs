/*
 * Displays a complex-spectrum measurement on one spectral graph, with up to two traces: the live
 * spectrum and, when averaging is on, the averaged spectrum. Initialize must run first. It takes
 * the measurement's trace holders, looks up named parameters in the measurement's data dictionary,
 * and subscribes change handlers to them. Activate then sets the graph's fixed display state and
 * pushes the current X and Y ranges. Most handlers read parameter values where the event is raised
 * and queue a closure on the graph through ControlsHelper.SafeBeginInvoke. DrawResults copies the
 * trace holders' data into the graph's traces and refreshes the plotted data.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Utils;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Spectrum;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Types;
using Keysight.NativeMemory.Arrays;
using Keysight.SA.Data;
using Agilent.SA.Application.Controls;

namespace Agilent.SA.Measurements.ComplexSpectrum
{
    [DesignerCategory("")]
    public class SpectrumGraphResult : ResultControl
    {
        #region Private Local Variables
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Filled by Initialize from the measurement. Holder 0 feeds graph trace 0 (the spectrum)
        /// and holder 1 feeds trace 1 (the average). DrawResults and its catch block index both
        /// entries, so the array needs at least two holders.
        /// </summary>
        private SpecDeltaTraceHolder[] m_ResultTraceHolders;
        private SpectralGraph m_SpectrumGraph;

        /// <summary>
        /// DrawResults reads only the lengths of this list and the next one, to decide whether to
        /// draw at all; the plotted points come from the trace holders.
        /// </summary>
        private NativeSingleListParameter m_FftData_MagSqrLog;
        private NativeSingleListParameter m_AvgSpectrumTrace;

        private IDoubleParameter m_StartFreq;
        /// <summary>
        /// Cached copy that OnStartFreq_ValueChanged writes from inside a closure queued on the
        /// graph control.
        /// </summary>
        private double m_startFreq;

        private IDoubleParameter m_DeltaFreq;
        /// <summary>
        /// Cached copy that OnDeltaFreq_ValueChanged writes the same way.
        /// </summary>
        private double m_deltaFreq;

        private IFrequencyParameter m_centerFrequency;
        private IFrequencyParameter m_span;
        private ITimeParameter m_captureTime;
        private IRelativeAmplitudeParameter m_TotalAtten;
        private IBooleanParameter m_averageState;
        private IBooleanParameter m_SpectrumTraceOnOff;
        private IDoubleParameter m_trigLevelLine;
        private IEnumParameter m_trigSource;

        private IAmplitudeParameter m_pkThreshold;
        private IBooleanParameter m_pkThresholdState;
        private IBooleanParameter m_pkThresholdLineState;
        private IRelativeAmplitudeParameter m_pkExcursion;
        private IBooleanParameter m_pkExcursionState;
        private IBooleanParameter m_pkExcursionAF;

        /// <summary>
        /// Its value decides whether the graph's dirty marker is shown; see
        /// DirtyMarker_ValueChanged.
        /// </summary>
        private IBooleanParameter m_IsDirty;

        private IAmplitudeParameter m_YRefLevel;
        private IRelativeAmplitudeParameter m_YScalePerDiv;
        private IEnumParameter m_YRefPos;

        private IAmplitudeParameter m_DbFs;
        private IBooleanParameter m_DbFsState;
        #endregion

        #region Public Properties
        /// <summary>
        /// The same graph instance is also assigned as DefaultGraph in the constructor.
        /// </summary>
        public SpectralGraph SpectrumGraph
        {
            get { return m_SpectrumGraph; }
        }
        #endregion

        #region Constructor
        public SpectrumGraphResult()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Must come after InitializeComponent, which is where m_SpectrumGraph is created;
            // before that the field is null.
            m_SpectrumGraph.DirtyMarker.TextColor = Color.Yellow;
            this.DefaultGraph = m_SpectrumGraph;
        }

        /// <summary>
        /// Call before the control is activated. The cast uses 'as', so a measurement that is not a
        /// ComplexSpectrumMeas gives null and the next line throws NullReferenceException. Data
        /// objects are fetched before events are wired because InitializeEventConnectionMgr
        /// registers the very fields InitializeDataObject fills.
        /// </summary>
        public void Initialize(IMeasurement theMeas)
        {
            ComplexSpectrumMeas meas = theMeas as ComplexSpectrumMeas;
            IDataDictionary d = meas.DataDictionary;
            m_ResultTraceHolders = meas.ResultTraceHolders;
            this.InitializeDataObject(d);
            this.InitializeEventConnectionMgr();
        }
        #endregion

        #region Basic Control Lifetime Methods
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only on an explicit Dispose; the finalizer path
            // passes straight to the base class.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_SpectrumGraph = new Agilent.SA.Spectrum.SpectralGraph();
            this.SuspendLayout();
            // 
            // m_SpectrumGraph
            // 
            this.m_SpectrumGraph.AllowDrop = true;
            this.m_SpectrumGraph.AnnIsLinesTopAuto = true;
            this.m_SpectrumGraph.AnnotationOn = true;
            this.m_SpectrumGraph.AnnXColor = Xsa.Presentation.BaseColor.Color.White;
            this.m_SpectrumGraph.AnnXNumberType = Xsa.Presentation.DrawEngineBase.NumberType.HORZ;
            this.m_SpectrumGraph.AnnXTitle = "";
            this.m_SpectrumGraph.AnnXVisible = false;
            this.m_SpectrumGraph.AnnXYIsForeColor = true;
            this.m_SpectrumGraph.AnnYColor = Xsa.Presentation.BaseColor.Color.White;
            this.m_SpectrumGraph.AnnYNumberType = Xsa.Presentation.DrawEngineBase.NumberType.HORZ;
            this.m_SpectrumGraph.AnnYTitle = "";
            this.m_SpectrumGraph.AnnYVisible = false;
            this.m_SpectrumGraph.Attenuation = 0D;
            this.m_SpectrumGraph.BackColor = Xsa.Presentation.BaseColor.Color.Black;
            this.m_SpectrumGraph.BorderStyle = Xsa.Presentation.DrawEngineBase.BorderType.NONE;
            this.m_SpectrumGraph.DataAsStrings = new string[] {
        ""};
            this.m_SpectrumGraph.DataCount = 6;
            this.m_SpectrumGraph.DataXUnit = "";
            this.m_SpectrumGraph.DataYUnit = "";
            this.m_SpectrumGraph.DebugMask = 0;
            this.m_SpectrumGraph.DebugName = "";
            this.m_SpectrumGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_SpectrumGraph.DrawAltColor = Xsa.Presentation.BaseColor.Color.Yellow;
            this.m_SpectrumGraph.DrawBarType = Xsa.Presentation.DrawEngineBase.BarDrawType.NORMAL;
            this.m_SpectrumGraph.DrawColor = Xsa.Presentation.BaseColor.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_SpectrumGraph.DrawGraphType = Xsa.Presentation.DrawEngineBase.GraphDrawType.CONNECT;
            this.m_SpectrumGraph.DrawLimit = Xsa.Presentation.DrawEngineBase.DrawLimitType.MIN;
            this.m_SpectrumGraph.DrawLineWidth = 0F;
            this.m_SpectrumGraph.DrawPointType = Xsa.Presentation.DrawEngineBase.PointDrawType.FILL;
            this.m_SpectrumGraph.DrawShapeSize = 180;
            this.m_SpectrumGraph.DrawShapeType = Xsa.Presentation.DrawEngineBase.ShapeDrawType.DIAMOND;
            this.m_SpectrumGraph.DrawSymColor = Xsa.Presentation.BaseColor.Color.Lime;
            this.m_SpectrumGraph.DrawSymPilotShape = Xsa.Presentation.DrawEngineBase.StateType.DIAMOND;
            this.m_SpectrumGraph.DrawSymPilotSize = 15F;
            this.m_SpectrumGraph.DrawSymStateShape = Xsa.Presentation.DrawEngineBase.StateType.DIAMOND;
            this.m_SpectrumGraph.DrawSymStateSize = 15F;
            this.m_SpectrumGraph.DrawSymType = Xsa.Presentation.DrawEngineBase.SymbolDrawType.CONST;
            this.m_SpectrumGraph.GraticuleOn = true;
            this.m_SpectrumGraph.GridBackColor = Xsa.Presentation.BaseColor.Color.Black;
            this.m_SpectrumGraph.GridBorderColor = Xsa.Presentation.BaseColor.Color.Gray;
            this.m_SpectrumGraph.GridBorderLineWidth = 2F;
            this.m_SpectrumGraph.GridBorderStyle = Xsa.Presentation.DrawEngineBase.BorderType.NONE;
            this.m_SpectrumGraph.GridColor = Xsa.Presentation.BaseColor.Color.Gray;
            this.m_SpectrumGraph.GridLineWidth = 1F;
            this.m_SpectrumGraph.GridText = new string[] {
        ""};
            this.m_SpectrumGraph.GridVisible = true;
            this.m_SpectrumGraph.GridXLineType = Xsa.Presentation.DrawEngineBase.GridDrawType.NORMAL;
            this.m_SpectrumGraph.GridXMaxDecades = 10D;
            this.m_SpectrumGraph.GridXTicks = ((short)(10));
            this.m_SpectrumGraph.GridYLineType = Xsa.Presentation.DrawEngineBase.GridDrawType.NORMAL;
            this.m_SpectrumGraph.GridYTicks = ((short)(10));
            this.m_SpectrumGraph.IsChanged = false;
            this.m_SpectrumGraph.IsCustomerMarker = false;
            this.m_SpectrumGraph.IsRefreshOnChanged = true;
            this.m_SpectrumGraph.Location = new System.Drawing.Point(0, 0);
            this.m_SpectrumGraph.MkrColor = Xsa.Presentation.BaseColor.Color.Red;
            this.m_SpectrumGraph.MkrIsOnDataPoint = true;
            this.m_SpectrumGraph.MkrsCount = 0;
            this.m_SpectrumGraph.MkrShape = Xsa.Presentation.DrawEngineBase.MkrShapeType.XDOWN;
            this.m_SpectrumGraph.MkrsIsAnnotVisible = true;
            this.m_SpectrumGraph.MkrsIsCustom = true;
            this.m_SpectrumGraph.MkrsIsKeyEnable = true;
            this.m_SpectrumGraph.MkrsIsMouseEnable = true;
            this.m_SpectrumGraph.MkrsLineWidth = 0F;
            this.m_SpectrumGraph.MkrVisible = false;
            this.m_SpectrumGraph.Name = "m_SpectrumGraph";
            this.m_SpectrumGraph.NumHDisplayLines = 2;
            this.m_SpectrumGraph.NumPoints = 0;
            this.m_SpectrumGraph.Rbw = 0D;
            this.m_SpectrumGraph.SclXCoordinate = Xsa.Presentation.DrawEngineBase.XCoordType.LINEAR;
            this.m_SpectrumGraph.SclXDataMax = 10000000D;
            this.m_SpectrumGraph.SclXDataMin = 1000000D;
            this.m_SpectrumGraph.SclXStyle = Xsa.Presentation.DrawEngineBase.XAxisType.NONE;
            this.m_SpectrumGraph.SclYCoordinate = Xsa.Presentation.DrawEngineBase.YCoordType.LOG;
            this.m_SpectrumGraph.SclYMax = 0D;
            this.m_SpectrumGraph.SclYMin = -120D;
            this.m_SpectrumGraph.SclYStyle = Xsa.Presentation.DrawEngineBase.YAxisType.NONE;
            this.m_SpectrumGraph.SelectedMarker = 1;
            this.m_SpectrumGraph.SelectedTrace = 1;
            this.m_SpectrumGraph.Size = new System.Drawing.Size(528, 488);
            this.m_SpectrumGraph.StartFreq = 0D;
            this.m_SpectrumGraph.StopFreq = 0D;
            this.m_SpectrumGraph.SweepTime = 0D;
            this.m_SpectrumGraph.TabIndex = 0;
            this.m_SpectrumGraph.Text = "spectralGraph1";
            this.m_SpectrumGraph.Title = "";
            this.m_SpectrumGraph.TitleFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.m_SpectrumGraph.ValueFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.m_SpectrumGraph.Vbw = 0D;
            this.m_SpectrumGraph.XScale = Agilent.SA.Graph.ScaleType.LOGARITHMIC;
            this.m_SpectrumGraph.YScale = Agilent.SA.Graph.ScaleType.LINEAR;
            // 
            // SpectrumGraphResult
            // 
            this.Controls.Add(this.m_SpectrumGraph);
            this.Name = "SpectrumGraphResult";
            this.Size = new System.Drawing.Size(528, 488);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Each field is bound by its exact dictionary key, so a key here must match the name the
        /// measurement registered. The event wiring and every handler depend on these fields.
        /// </summary>
        private void InitializeDataObject(IDataDictionary data)
        {
            m_FftData_MagSqrLog = data.SafeGet<NativeSingleListParameter>("SPEC_SpectrumTrace");
            m_AvgSpectrumTrace = data.SafeGet<NativeSingleListParameter>("SPEC_AvgSpectrumTrace");

            m_StartFreq = data.SafeGet<IDoubleParameter>("SPEC_StartFreq");
            m_DeltaFreq = data.SafeGet<IDoubleParameter>("SPEC_Used_DeltaFreq");
            m_centerFrequency = data.SafeGet<IFrequencyParameter>("Center Frequency");
            m_span = data.SafeGet<IFrequencyParameter>("SPEC_Used_Span");
            m_captureTime = data.SafeGet<ITimeParameter>("SPEC_Used_SweepTime");
            m_TotalAtten = data.SafeGet<IRelativeAmplitudeParameter>("TotalAtten");
            m_averageState = data.SafeGet<IBooleanParameter>("Average State");
            m_IsDirty = data.SafeGet<IBooleanParameter>("DirtyMarker");
            m_SpectrumTraceOnOff = data.SafeGet<IBooleanParameter>("SPEC_SpectrumTraceOnOff");
            m_trigLevelLine = data.SafeGet<IDoubleParameter>("Video Trigger Level");
            m_trigSource = data.SafeGet<IEnumParameter>("TriggerSource");
            m_pkThreshold = data.SafeGet<IAmplitudeParameter>("PeakThreshold");
            m_pkThresholdState = data.SafeGet<IBooleanParameter>("PeakThresholdOn");
            m_pkThresholdLineState = data.SafeGet<IBooleanParameter>("PeakThreshLineState");
            m_pkExcursion = data.SafeGet<IRelativeAmplitudeParameter>("PeakExcursion");
            m_pkExcursionState = data.SafeGet<IBooleanParameter>("PeakExcursionOn");
            m_pkExcursionAF = data.SafeGet<IBooleanParameter>("PkExcursionAF");
            m_YRefLevel = data.SafeGet<IAmplitudeParameter>("YRefValue");
            m_YScalePerDiv = data.SafeGet<IRelativeAmplitudeParameter>("YScalePerDiv");
            m_YRefPos = data.SafeGet<IEnumParameter>("YRefPosition");
            m_DbFs = data.SafeGet<IAmplitudeParameter>("dBFs");
            m_DbFsState = data.SafeGet<IBooleanParameter>("dBFsState");
        }
        #endregion;

        #region Activate - To be done when the control is activated or make visible
        /// <summary>
        /// The graph's static setup runs first. InitializeOthers then queues the X and Y range
        /// updates, which run after the direct settings made in InitializeGraph.
        /// </summary>
        protected override void Activate()
        {
            this.InitializeGraph();
            this.InitializeOthers();
        }

        private void InitializeGraph()
        {
            m_SpectrumGraph.Title = "";

            // Bandwidth and sweep-time annotations are hidden because the graph's own Rbw, Vbw and
            // SweepTime are left at the designer's zero values.
            m_SpectrumGraph.Annotation.XAxis.Vbw.Visible = false;
            m_SpectrumGraph.Annotation.XAxis.Rbw.Visible = false;
            m_SpectrumGraph.Annotation.XAxis.SweepTime.Visible = false;

            m_SpectrumGraph.SelectedTrace = 2;
            // Traces[0] and Traces[1] are the two slots that DrawResults and
            // OnAvgState_ValueChanged use.
            m_SpectrumGraph.Traces[0].DrawMode = TraceDrawMode.WriteMode;
            m_SpectrumGraph.Traces[1].DrawMode = TraceDrawMode.WriteMode;

            m_SpectrumGraph.YCenter.Visible = false;
            m_SpectrumGraph.RefOffset.Visible = false;
            m_SpectrumGraph.Annotation.XAxis.FreqOffset.Visible = false;

            // Set the X range
            m_SpectrumGraph.StartFreq = m_centerFrequency.Value - m_span.Value / 2;
            // Example: a center of 1 GHz with a 20 MHz span gives start 990 MHz and stop 1010 MHz,
            // the same formula SetSpectrumXRange uses.
            m_SpectrumGraph.StopFreq = m_centerFrequency.Value + m_span.Value / 2;

            //Set Y Range
            m_SpectrumGraph.YRef.Value = m_YRefLevel.Value;
        }

        /// <summary>
        /// Center frequency and span share one handler because both feed the single X range.
        /// Reference level, scale per division and reference position share one handler instance
        /// because the Y range is derived from all three together.
        /// </summary>
        private void InitializeEventConnectionMgr()
        {
            this.EventConnectionManager.Add(m_span, this.OnCenterFrequency_Span_ValueChanged);
            this.EventConnectionManager.Add(m_centerFrequency, this.OnCenterFrequency_Span_ValueChanged);
            this.EventConnectionManager.Add(m_DeltaFreq, this.OnDeltaFreq_ValueChanged);
            this.EventConnectionManager.Add(m_StartFreq, this.OnStartFreq_ValueChanged);
            this.EventConnectionManager.Add(m_TotalAtten, this.OnAtten_ValueChanged);
            this.EventConnectionManager.Add(m_averageState, this.OnAvgState_ValueChanged);
            this.EventConnectionManager.Add(m_trigSource, this.OnTrigSource_AfterValueChanged);
            this.EventConnectionManager.Add(m_trigLevelLine, this.OnTrigLevelLine_AfterValueChanged);
            this.EventConnectionManager.Add(m_IsDirty, this.DirtyMarker_ValueChanged);
            this.EventConnectionManager.Add(m_pkThreshold, this.UpdatePkThresholdValue);
            this.EventConnectionManager.Add(m_pkExcursion, this.UpdatePkExcursionValue);
            this.EventConnectionManager.Add(m_pkThresholdLineState, this.OnPkThresholdLineState_AfterValueChanged);
            this.EventConnectionManager.Add(m_pkExcursionState, this.OnPkExcStateChanged);
            this.EventConnectionManager.Add(m_pkExcursionAF, this.OnPkExcAF_AfterValueChanged);
            EventHandler yScaleHandler = new EventHandler(this.OnYScale_ValueChanged);
            this.EventConnectionManager.Add(m_YRefLevel, yScaleHandler);
            this.EventConnectionManager.Add(m_YScalePerDiv, yScaleHandler);
            this.EventConnectionManager.Add(m_YRefPos, yScaleHandler);
        }

        /// <summary>
        /// Subscriptions fire only on later changes, so the X- and Y-range handlers are called once
        /// here with the current values. Attenuation, averaging, trigger, dirty-marker and peak
        /// handlers are not primed here and wait for their first change event.
        /// </summary>
        private void InitializeOthers()
        {
            this.OnCenterFrequency_Span_ValueChanged(this, EventArgs.Empty);
            this.OnYScale_ValueChanged(this, EventArgs.Empty);
        }

        #endregion

        #region DrawResults
        /// <summary>
        /// When averaging is on, both update lengths are clipped to the shorter one. Example: a
        /// 1001-point spectrum and an 801-point average both become 801. Only the spectrum length
        /// is tested later, so fewer than two points leaves the graph as it was.
        /// </summary>
        public void DrawResults()
        {
            // display any empty graph if the trace is not long enough. 
            int spectrumUpdateLength = m_FftData_MagSqrLog.Value.Length;
            int avgUpdateLength = m_AvgSpectrumTrace.Value.Length;
            if (m_averageState.Value == true)
            {
                if (spectrumUpdateLength != avgUpdateLength)
                {
                    if (spectrumUpdateLength < avgUpdateLength)
                        avgUpdateLength = spectrumUpdateLength;
                    else
                        spectrumUpdateLength = avgUpdateLength;
                }
            }

            // The dBFs display is updated before the length check, so it follows its parameters
            // even when no trace is drawn.
            m_SpectrumGraph.DbFsVisible = m_DbFsState.Value;
            m_SpectrumGraph.DbFs = m_DbFs.Value;

            if (spectrumUpdateLength < 2) return;

            try
            {
                // Two or more points are needed for the spacing Span/(NumberOfPoints-1). Example:
                // a 10 MHz span over 1001 points gives 10 kHz per point. This return, like the one
                // below it, also skips the final Refresh.
                if (m_ResultTraceHolders[0].NumberOfPoints < 2) return;
                // With the spectrum trace switched off, trace 0 is only hidden and its data is
                // left unchanged.
                if (m_SpectrumTraceOnOff.Value)
                {
                    if (m_SpectrumGraph.Traces[0].On == false)
                        m_SpectrumGraph.Traces[0].On = true;

                    m_SpectrumGraph.Traces[0].Update(
                        m_ResultTraceHolders[0].StartFrequency, m_ResultTraceHolders[0].Span / (m_ResultTraceHolders[0].NumberOfPoints - 1),
                        m_ResultTraceHolders[0].ResultTrace, m_ResultTraceHolders[0].NumberOfPoints, m_ResultTraceHolders[0].ValidNumberOfPoints);
                }
                else
                    m_SpectrumGraph.Traces[0].On = false;

                // When averaging is off, trace 1 is not touched here; its On state is set by
                // OnAvgState_ValueChanged.
                if (m_averageState.Value == true)
                {
                    if (m_ResultTraceHolders[1].NumberOfPoints < 2) return;
                    m_SpectrumGraph.Traces[1].Update(
                        m_ResultTraceHolders[1].StartFrequency, m_ResultTraceHolders[1].Span / (m_ResultTraceHolders[1].NumberOfPoints - 1),
                        m_ResultTraceHolders[1].ResultTrace, m_ResultTraceHolders[1].NumberOfPoints, m_ResultTraceHolders[1].ValidNumberOfPoints);
                }

                // Only a data refresh is needed here; axis and scale changes are refreshed by
                // OnYScale_ValueChanged.
                m_SpectrumGraph.Refresh(RefreshType.Data);
            }
            catch
            {
                // Any failure in the block is rethrown as a new exception whose message lists, for
                // each holder, the trace array length, NumberOfPoints and ValidNumberOfPoints in
                // that order.
                string trace1Info = this.m_ResultTraceHolders[0].ResultTrace.Length.ToString() + " - " +
                    this.m_ResultTraceHolders[0].NumberOfPoints.ToString() + " - " +
                    this.m_ResultTraceHolders[0].ValidNumberOfPoints.ToString();
                string trace2Info = this.m_ResultTraceHolders[1].ResultTrace.Length.ToString() + " - " +
                    this.m_ResultTraceHolders[1].NumberOfPoints.ToString() + " - " +
                    this.m_ResultTraceHolders[1].ValidNumberOfPoints.ToString();
                throw new Exception("SpectrumGraphResults   [TraceLength - NumberOfPoints - ValidNumberOfPoints]" + " +++ SpectrumTrace +++ " + trace1Info + " +++ AvgSpectrumTrace +++ " + trace2Info);
            }

        }
        #endregion

        #region Release Resources
        /// <summary>
        /// Releases resources held by the graph's trace collection; the trace holders themselves
        /// are not touched.
        /// </summary>
        public void ReleaseResources()
        {
            m_SpectrumGraph.Traces.ReleaseResources();
        }
        #endregion

        #region Event Handler Methods
        /// <summary>
        /// Center and span are read when the event is raised and captured as locals, so the queued
        /// closure uses that snapshot even if the parameters change before it runs.
        /// </summary>
        private void OnCenterFrequency_Span_ValueChanged(object sender, EventArgs e)
        {
            double frequency = m_centerFrequency.Value;
            double span = m_span.Value;

            MethodInvoker invoker = new MethodInvoker(() => { this.SetSpectrumXRange(frequency, span); });

            ControlsHelper.SafeBeginInvoke(m_SpectrumGraph, invoker);
        }

        /// <summary>
        /// Only caches the value; no graph property is changed.
        /// </summary>
        private void OnDeltaFreq_ValueChanged(object sender, EventArgs e)
        {
            double deltaFreq = m_DeltaFreq.Value;

            MethodInvoker invoker = new MethodInvoker(() => { m_deltaFreq = deltaFreq; });

            ControlsHelper.SafeBeginInvoke(m_SpectrumGraph, invoker);
        }

        private void OnStartFreq_ValueChanged(object sender, EventArgs e)
        {
            double startFreq = m_StartFreq.Value;

            MethodInvoker invoker = new MethodInvoker(() => { m_startFreq = startFreq; });

            ControlsHelper.SafeBeginInvoke(m_SpectrumGraph, invoker);
        }

        private void UpdateStartFreq(double val)
        {
            m_startFreq = val;
        }

        /// <summary>
        /// Forwards the total attenuation to the graph's Attenuation property, on the graph
        /// control.
        /// </summary>
        private void OnAtten_ValueChanged(object sender, EventArgs e)
        {
            double totalAtten = m_TotalAtten.Value;

            MethodInvoker invoker = new MethodInvoker(() => { m_SpectrumGraph.Attenuation = totalAtten; });

            ControlsHelper.SafeBeginInvoke(m_SpectrumGraph, invoker);
        }

        /// <summary>
        /// Trace 1 is shown exactly while averaging is on; DrawResults supplies its data.
        /// </summary>
        private void OnAvgState_ValueChanged(object sender, EventArgs e)
        {
            bool avgState = m_averageState.Value;

            MethodInvoker invoker = new MethodInvoker(() =>
            {
                if (avgState)
                    m_SpectrumGraph.Traces[1].On = true;
                else
                    m_SpectrumGraph.Traces[1].On = false;
            });

            ControlsHelper.SafeBeginInvoke(m_SpectrumGraph, invoker);
        }

        /// <summary>
        /// The trigger level line is visible only when the named feature is licensed and the
        /// trigger source is Line; in every other case it is hidden. Invalidate forces a repaint,
        /// since no data refresh happens here.
        /// </summary>
        private void OnTrigSource_AfterValueChanged(object sender, EventArgs e)
        {
            bool lineVisible = false;
            if (LicenseUtil.IsFeatureLicensed("LicenseIQAEnhancementsXA10"))
            {
                TriggerSource trigSourceValue = (TriggerSource)m_trigSource.Value;
                if (trigSourceValue == TriggerSource.Line) lineVisible = true;
            }

            MethodInvoker invoker = new MethodInvoker(() =>
            {
                m_SpectrumGraph.TrigLevelLine.Visible = lineVisible;
                m_SpectrumGraph.Invalidate();
            });

            ControlsHelper.SafeBeginInvoke(m_SpectrumGraph, invoker);
        }

        /// <summary>
        /// Moves the trigger level line to the new level and repaints; visibility is governed
        /// separately by OnTrigSource_AfterValueChanged.
        /// </summary>
        private void OnTrigLevelLine_AfterValueChanged(object sender, EventArgs e)
        {
            double trigLevel = m_trigLevelLine.Value;

            MethodInvoker invoker = new MethodInvoker(() =>
            {
                m_SpectrumGraph.TrigLevelLine.Value = trigLevel;
                m_SpectrumGraph.Invalidate();
            });

            ControlsHelper.SafeBeginInvoke(m_SpectrumGraph, invoker);
        }

        /// <summary>
        /// Invalidate repaints the graph so that a change in marker visibility shows without
        /// waiting for new data.
        /// </summary>
        private void DirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            bool isDirty = m_IsDirty.Value;

            MethodInvoker invoker = new MethodInvoker(() =>
            {
                if (isDirty)
                    m_SpectrumGraph.DirtyMarker.Visible = true;
                else
                    m_SpectrumGraph.DirtyMarker.Visible = false;

                m_SpectrumGraph.Invalidate();
            });

            ControlsHelper.SafeBeginInvoke(m_SpectrumGraph, invoker);
        }

        /// <summary>
        /// Acts only while both the peak threshold and its line are on; otherwise nothing changes.
        /// The excursion values are queued on the graph, but the band's visibility is set directly
        /// on the calling thread. This method is also called from inside the closure in
        /// OnPkThresholdLineState_AfterValueChanged.
        /// </summary>
        private void OnPkExcAF_AfterValueChanged(object sender, EventArgs e)
        {
            if (m_pkThresholdState.Value && m_pkThresholdLineState.Value)
            {
                this.UpdatePkExcursionValue(this, EventArgs.Empty);
                m_SpectrumGraph.PeakExcDisplay.Visible = true;
            }
        }

        /// <summary>
        /// Turning the line on queues a threshold update, which in turn queues an excursion update.
        /// The line is then shown, and if excursion is on the excursion path runs too. Turning it
        /// off hides both the line and the excursion band.
        /// </summary>
        private void OnPkThresholdLineState_AfterValueChanged(object sender, EventArgs e)
        {
            bool pkThresholdLineState = m_pkThresholdLineState.Value;
            bool pkExcursionState = m_pkExcursionState.Value;

            MethodInvoker invoker = new MethodInvoker(() =>
            {
                if (pkThresholdLineState)
                {
                    this.UpdatePkThresholdValue(this, EventArgs.Empty);
                    m_SpectrumGraph.PkThreshLine.Visible = true;
                    if (pkExcursionState)
                        this.OnPkExcAF_AfterValueChanged(this, EventArgs.Empty);
                }
                else
                {
                    m_SpectrumGraph.PkThreshLine.Visible = false;
                    m_SpectrumGraph.PeakExcDisplay.Visible = false;
                }
            });

            ControlsHelper.SafeBeginInvoke(m_SpectrumGraph, invoker);

        }

        /// <summary>
        /// Only the off transition does anything here. The band becomes visible again through
        /// OnPkExcAF_AfterValueChanged or the threshold-line handler.
        /// </summary>
        private void OnPkExcStateChanged(object sender, EventArgs e)
        {
            bool pkExcState = m_pkExcursionState.Value;

            MethodInvoker invoker = new MethodInvoker(() =>
            {
                if (!pkExcState)
                    m_SpectrumGraph.PeakExcDisplay.Visible = false;
            });

            ControlsHelper.SafeBeginInvoke(m_SpectrumGraph, invoker);
        }

        /// <summary>
        /// Unlike most handlers, this one reads the parameter values inside the closure, that is,
        /// when the closure runs rather than when the event fires. It chains an excursion update so
        /// the band's bottom edge follows the new threshold.
        /// </summary>
        private void UpdatePkThresholdValue(object sender, EventArgs e)
        {
            MethodInvoker invoker = new MethodInvoker(() =>
            {
                m_SpectrumGraph.PkThreshLine.Value = m_pkThreshold.Value;
                m_SpectrumGraph.PkThreshLine.Label.FormatedString = m_pkThreshold.FormattedValue;
                this.UpdatePkExcursionValue(this, EventArgs.Empty);
            });

            ControlsHelper.SafeBeginInvoke(m_SpectrumGraph, invoker);
        }

        /// <summary>
        /// The band spans from the threshold up to threshold plus excursion. Example: a threshold
        /// of -60 dBm and an excursion of 6 dB give a bottom of -60 and a top of -54.
        /// </summary>
        private void UpdatePkExcursionValue(object sender, EventArgs e)
        {
            MethodInvoker invoker = new MethodInvoker(() =>
            {
                m_SpectrumGraph.PeakExcDisplay.TopY = m_pkThreshold.Value + m_pkExcursion.Value;
                m_SpectrumGraph.PeakExcDisplay.BottomwY = m_pkThreshold.Value;
                m_SpectrumGraph.PeakExcDisplay.Label.FormatedString = m_pkExcursion.FormattedValue;
            });

            ControlsHelper.SafeBeginInvoke(m_SpectrumGraph, invoker);
        }

        /// <summary>
        /// The enum value is cast to Int32 to match the 0, 1 and 2 cases of
        /// CalculateSpectrumYRange. A full refresh is requested because the axes change, not just
        /// the data.
        /// </summary>
        private void OnYScale_ValueChanged(object sender, EventArgs e)
        {
            double yRefLev = m_YRefLevel.Value;
            double yScalePerDiv = m_YScalePerDiv.Value;
            Int32 yRefPos = (Int32)m_YRefPos.Value;

            MethodInvoker invoker = new MethodInvoker(() =>
            {
                m_SpectrumGraph.YRef.Value = yRefLev;
                this.CalculateSpectrumYRange(yRefLev, yScalePerDiv, yRefPos);

                m_SpectrumGraph.Refresh(RefreshType.All);
            });

            ControlsHelper.SafeBeginInvoke(m_SpectrumGraph, invoker);
        }

        /// <summary>
        /// Start and stop are packed into one two-element array and assigned together through
        /// StartStopFreq.
        /// </summary>
        private void SetSpectrumXRange(double centerFreq, double span)
        {
            double[] theArray = new double[2];

            theArray[0] = centerFreq - span / 2;
            theArray[1] = centerFreq + span / 2;

            m_SpectrumGraph.StartStopFreq = theArray;
        }

        /// <summary>
        /// The screen has ten vertical divisions. Example with a reference of -10 and 10 per
        /// division: TOP gives -10 down to -110, CENTER gives 40 down to -60, and BOTTOM gives 90
        /// down to -10. Any other position throws. SetUpYRange takes the bottom first and then the
        /// top.
        /// </summary>
        private void CalculateSpectrumYRange(double refLevel, double scalePerDiv, int yRefPos)
        {
            double top;
            double bottom;

            switch (yRefPos)
            {
                case 0: // TOP
                    top = refLevel;
                    bottom = refLevel - scalePerDiv * 10;
                    break;
                case 1: // CENTER
                    top = refLevel + scalePerDiv * 5;
                    bottom = refLevel - scalePerDiv * 5;
                    break;
                case 2: // BOTTOM
                    top = refLevel + scalePerDiv * 10;
                    bottom = refLevel;
                    break;
                default:
                    throw new Exception("No valid YRefPositionRfEnv exists in Waveform RfEnvelopeTraceResults.cs");
            }


            m_SpectrumGraph.SetUpYRange(bottom, top);
        }

        #endregion
    }
}
