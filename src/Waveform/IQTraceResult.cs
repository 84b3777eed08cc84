using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Types;
using YUnitType = Agilent.SA.Types.YUnitType;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.Waveform
{
    [DesignerCategory("")]
    public class IQTraceResult : ResultControl
    {
        public IQWaveformGraph IQWaveformGraph { get { return m_IQWaveformGraph; } }
        private Container components = null;
        private IQWaveformGraph m_IQWaveformGraph;

        /// <summary>
        /// Number of horizontal divisions, passed both to the XAxisTimeDomain constructor and to
        /// each CalcXMinMax call; the Y range calculation uses its own fixed 10 divisions instead.
        /// </summary>
        private const int NUM_XDIV = 10;

        #region Data objects
        /// <summary>
        /// Sample arrays read by DrawResults; they are expected to have equal length, and only
        /// their common length is plotted.
        /// </summary>
        private NativeSingleListParameter m_ITrace;
        private NativeSingleListParameter m_QTrace;

        private IFrequencyParameter m_IFBw;
        private IEnumParameter m_IFFilterType;
        private IIntParameter m_NumOfSamples;
        private ITimeParameter m_SampleInterval;
        private ITimeParameter m_CaptureTime;
        private ITimeParameter m_StartTime;
        private ITimeParameter m_StopTime;

        /// <summary>
        /// m_IsDirty drives the dirty marker's visibility, and m_DirectAdcState turns the Q trace
        /// (Traces[1]) on or off.
        /// </summary>
        private IBooleanParameter m_IsDirty;
        private IBooleanParameter m_DirectAdcState;

        private ITimeParameter m_XRefLevelIQ;
        private ITimeParameter m_XScalePerDivIQ;
        private IEnumParameter m_XRefPositionIQ;

        private IAmplitudeParameter m_YRefLevelIQ;
        private IAmplitudeParameter m_YScalePerDivIQ;
        private IEnumParameter m_YRefPositionIQ;
        #endregion

        /// <summary>
        /// Created in InitializeOthers, so it is null until Initialize has run; CalculateXRange
        /// depends on it.
        /// </summary>
        private XAxisTimeDomain m_XAxisUtil;

        public IQTraceResult()
        {
            InitializeComponent();
            // InitializeComponent must run first, because it creates the graph that becomes the
            // default graph.
            this.DefaultGraph = m_IQWaveformGraph;
        }

        /// <summary>
        /// The order matters: parameter fields must be filled before the event subscriptions and
        /// the X-axis helper use them, or null references would be passed.
        /// </summary>
        public void Initialize(IMeasurement theMeas)
        {
            // theMeas must be a WaveformMeas; otherwise the as-cast gives null and the next line
            // throws NullReferenceException.
            var meas = theMeas as WaveformMeas;
            var data = meas.DataDictionary;

            InitializeDataObject(data);

            InitializeEventConnectionMgr();

            InitializeOthers();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            if (components != null) components.Dispose();
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_IQWaveformGraph = new Agilent.SA.Graph.IQWaveformGraph();
            this.SuspendLayout();
            // 
            // m_IQWaveformGraph
            // 
            this.m_IQWaveformGraph.AllowDrop = true;
            this.m_IQWaveformGraph.AnnIsLinesTopAuto = true;
            this.m_IQWaveformGraph.AnnotationOn = true;
            this.m_IQWaveformGraph.AnnXColor = Xsa.Presentation.BaseColor.Color.White;
            this.m_IQWaveformGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.RealNumber;
            this.m_IQWaveformGraph.AnnXTitle = "";
            this.m_IQWaveformGraph.AnnXVisible = false;
            this.m_IQWaveformGraph.AnnXYIsForeColor = true;
            this.m_IQWaveformGraph.AnnYColor = Xsa.Presentation.BaseColor.Color.White;
            this.m_IQWaveformGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.RealNumber;
            this.m_IQWaveformGraph.AnnYTitle = "";
            this.m_IQWaveformGraph.AnnYVisible = false;
            this.m_IQWaveformGraph.BackColor = Xsa.Presentation.BaseColor.Color.Black;
            this.m_IQWaveformGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.NoBorder;
            this.m_IQWaveformGraph.DataAsStrings = new string[] {
            ""};
            this.m_IQWaveformGraph.DataCount = ((short)(6));
            this.m_IQWaveformGraph.DataXUnit = "";
            this.m_IQWaveformGraph.DataYUnit = "";
            this.m_IQWaveformGraph.DebugMask = 0;
            this.m_IQWaveformGraph.DebugName = "";
            this.m_IQWaveformGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_IQWaveformGraph.DrawAltColor = Xsa.Presentation.BaseColor.Color.Yellow;
            this.m_IQWaveformGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.NoBar;
            this.m_IQWaveformGraph.DrawColor = Xsa.Presentation.BaseColor.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_IQWaveformGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.LineData;
            this.m_IQWaveformGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.LimitFail;
            this.m_IQWaveformGraph.DrawLineWidth = 0F;
            this.m_IQWaveformGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.NoPoint;
            this.m_IQWaveformGraph.DrawShapeSize = ((int)(180));
            this.m_IQWaveformGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.NoShape;
            this.m_IQWaveformGraph.DrawSymColor = Xsa.Presentation.BaseColor.Color.Lime;
            this.m_IQWaveformGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.StateData;
            this.m_IQWaveformGraph.DrawSymPilotSize = 15F;
            this.m_IQWaveformGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.StateData;
            this.m_IQWaveformGraph.DrawSymStateSize = 15F;
            this.m_IQWaveformGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.NoSymbol;
            this.m_IQWaveformGraph.GraticuleOn = true;
            this.m_IQWaveformGraph.GridBackColor = Xsa.Presentation.BaseColor.Color.Black;
            this.m_IQWaveformGraph.GridBorderColor = Xsa.Presentation.BaseColor.Color.Gray;
            this.m_IQWaveformGraph.GridBorderLineWidth = 2F;
            this.m_IQWaveformGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.NoBorder;
            this.m_IQWaveformGraph.GridColor = Xsa.Presentation.BaseColor.Color.Gray;
            this.m_IQWaveformGraph.GridLineWidth = 1F;
            this.m_IQWaveformGraph.GridText = new string[] {
            ""};
            this.m_IQWaveformGraph.GridVisible = true;
            this.m_IQWaveformGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Auto;
            this.m_IQWaveformGraph.GridXMaxDecades = 10;
            this.m_IQWaveformGraph.GridXTicks = ((short)(10));
            this.m_IQWaveformGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Auto;
            this.m_IQWaveformGraph.GridYTicks = ((short)(10));
            this.m_IQWaveformGraph.IsChanged = false;
            this.m_IQWaveformGraph.IsCustomerMarker = false;
            this.m_IQWaveformGraph.IsRefreshOnChanged = true;
            this.m_IQWaveformGraph.Location = new System.Drawing.Point(0, 0);
            this.m_IQWaveformGraph.MkrColor = Xsa.Presentation.BaseColor.Color.Red;
            this.m_IQWaveformGraph.MkrIsOnDataPoint = true;
            this.m_IQWaveformGraph.MkrsCount = 0;
            this.m_IQWaveformGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.NoneShape;
            this.m_IQWaveformGraph.MkrsIsAnnotVisible = true;
            this.m_IQWaveformGraph.MkrsIsCustom = true;
            this.m_IQWaveformGraph.MkrsIsKeyEnable = true;
            this.m_IQWaveformGraph.MkrsIsMouseEnable = true;
            this.m_IQWaveformGraph.MkrsLineWidth = 0F;
            this.m_IQWaveformGraph.MkrVisible = false;
            this.m_IQWaveformGraph.Name = "WAV_IQTraceControl";
            this.m_IQWaveformGraph.NumHDisplayLines = 2;
            this.m_IQWaveformGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.Linear;
            this.m_IQWaveformGraph.SclXDataMax = 1E+07;
            this.m_IQWaveformGraph.SclXDataMin = 1E+06;
            this.m_IQWaveformGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.Auto;
            this.m_IQWaveformGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Linear;
            this.m_IQWaveformGraph.SclYMax = 0;
            this.m_IQWaveformGraph.SclYMin = -120;
            this.m_IQWaveformGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Auto;
            this.m_IQWaveformGraph.SelectedMarker = 1;
            this.m_IQWaveformGraph.SelectedTrace = 1;
            this.m_IQWaveformGraph.Size = new System.Drawing.Size(496, 440);
            this.m_IQWaveformGraph.TabIndex = 0;
            this.m_IQWaveformGraph.Text = "iqWaveformGraph1";
            this.m_IQWaveformGraph.Title = "";
            this.m_IQWaveformGraph.TitleFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.m_IQWaveformGraph.ValueFont = new System.Drawing.Font("Arial", 10F);
            // 
            // IQTraceResult
            // 
            this.Controls.Add(m_IQWaveformGraph);
            this.Name = "WAV_IQTraceControl";
            this.Size = new System.Drawing.Size(496, 440);
            this.ResumeLayout(false);

        }
        #endregion

        private void InitializeDataObject(IDataDictionary data)
        {
            // Each field is fetched by its string key; the start and stop times fetched below are
            // only read once, in InitializeGraph, and are not subscribed to.
            m_ITrace = data.SafeGet<NativeSingleListParameter>("WAV_ITrace");
            m_QTrace = data.SafeGet<NativeSingleListParameter>("WAV_QTrace");

            m_XRefLevelIQ = data.SafeGet<ITimeParameter>("WAV_XRefLevel_IQ");
            m_XScalePerDivIQ = data.SafeGet<ITimeParameter>("WAV_XScalePerDiv_IQ");
            m_XRefPositionIQ = data.SafeGet<IEnumParameter>("WAV_XRefPosition_IQ");
            m_YRefLevelIQ = data.SafeGet<IAmplitudeParameter>("WAV_YRefLevel_IQ");
            m_YScalePerDivIQ = data.SafeGet<IAmplitudeParameter>("WAV_YScalePerDiv_IQ");
            m_YRefPositionIQ = data.SafeGet<IEnumParameter>("WAV_YRefPosition_IQ");

            m_IFBw = data.SafeGet<IFrequencyParameter>("WAV_InfoBw");
            m_IFFilterType = data.SafeGet<IEnumParameter>("WAV_IFFilterShape");
            m_NumOfSamples = data.SafeGet<IIntParameter>("WAV_ActualAcqPoints");
            m_SampleInterval = data.SafeGet<ITimeParameter>("WAV_SampleInterval");
            m_CaptureTime = data.SafeGet<ITimeParameter>("WAV_CaptureTime");
            m_StartTime = data.SafeGet<ITimeParameter>("WAV_StartTime");
            m_StopTime = data.SafeGet<ITimeParameter>("WAV_StopTime");
            m_IsDirty = data.SafeGet<IBooleanParameter>("DirtyMarker");
            m_DirectAdcState = data.SafeGet<IBooleanParameter>("DirectADC");
        }

        private void InitializeEventConnectionMgr()
        {
            // subscribe to events just once
            EventConnectionManager.Add(m_IFBw, OnIFBwValueChanged);
            EventConnectionManager.Add(m_IFFilterType, OnIFFilterType_ValueChanged);
            EventConnectionManager.Add(m_NumOfSamples, OnNumOfSamples_ValueChanged);
            EventConnectionManager.Add(m_SampleInterval, OnSampleInterval_ValueChanged);
            EventConnectionManager.Add(m_CaptureTime, CaptureTime_ValueChanged);
            EventConnectionManager.Add(m_IsDirty, DirtyMarker_ValueChanged);
            EventConnectionManager.Add(m_DirectAdcState, OnAdcDirectState_AfterValueChanged);
            
            // One handler instance is shared by all three X parameters; a change to any of them
            // recomputes the range from all three current values.
            EventHandler xScaleChangedHandler = OnXScaleValueChanged;
            EventConnectionManager.Add(m_XRefLevelIQ, xScaleChangedHandler);
            EventConnectionManager.Add(m_XScalePerDivIQ, xScaleChangedHandler);
            EventConnectionManager.Add(m_XRefPositionIQ, xScaleChangedHandler);

            // The same pattern applies to Y: any of the three Y parameters triggers a full Y range
            // recompute.
            EventHandler yScaleChangedHandler = OnYScaleIQValueChanged;
            EventConnectionManager.Add(m_YRefLevelIQ, yScaleChangedHandler);
            EventConnectionManager.Add(m_YScalePerDivIQ, yScaleChangedHandler);
            EventConnectionManager.Add(m_YRefPositionIQ, yScaleChangedHandler);
        }

        private void InitializeOthers()
        {
            // Maps each XRefPosition enum value to the index passed to XAxisTimeDomain, for
            // example Center maps to 1.
            var xRefEnvMapping = new Dictionary<int, int>
            {
                {(int)XRefPosition.LeftEdge, 0},
                {(int)XRefPosition.Center, 1},
                {(int)XRefPosition.RightEdge, 2}
            };
            m_XAxisUtil = new XAxisTimeDomain(m_XRefLevelIQ, m_XScalePerDivIQ, m_XRefPositionIQ, xRefEnvMapping, NUM_XDIV);
        }
        
        // initialize settings on graph used by native measurement
        protected override void Activate()
        {
            // Runs on every activation, so the graph is reconfigured and re-synced with current
            // parameter values each time.
            InitializeGraph();
        }

        private void InitializeGraph()
        {
            m_IQWaveformGraph.ConfigForWaveform();
            m_IQWaveformGraph.Title = "";
            m_IQWaveformGraph.YCenter.Unit = YUnitType.Volt.ToString();
            m_IQWaveformGraph.YRef.Unit = YUnitType.Volt.ToString();
            m_IQWaveformGraph.YUnitConversion.CurrentUnit = YUnitType.Volt;
            // Sets the initial X range from start and stop times; the X scale handler called below
            // posts a range that replaces it, unless the event manager is not connected.
            m_IQWaveformGraph.SetUpXRange(m_StartTime.Value, m_StopTime.Value);

            // Handlers are called directly to push current values without waiting for change
            // events; sender and e are not used by any handler.
            OnIFFilterType_ValueChanged(this, EventArgs.Empty);
            OnIFBwValueChanged(this, EventArgs.Empty);
            OnNumOfSamples_ValueChanged(this, EventArgs.Empty);
            OnSampleInterval_ValueChanged(this, EventArgs.Empty);
            OnXScaleValueChanged(null, EventArgs.Empty);
            OnYScaleIQValueChanged(null, EventArgs.Empty);
        }

        public void DrawResults()
        {
            // done because sometimes the Real/Imag values are different sizes
            int iLength = m_ITrace.Value.Length;
            int qLength = m_QTrace.Value.Length;
            AssertUtil.DebugAssert("iLength(" + iLength + ") != qLength(" + qLength + ")", iLength == qLength);
            int size = Math.Min(iLength, qLength);
           
            // Fewer than two points cannot form a line, so the method returns without refreshing
            // and the previous display stays.
            if (size < 2) 
                return;  

            // Each trace starts at x = 0 with the sample interval as the step, so point k sits at
            // k times the interval.
            m_IQWaveformGraph.Traces[0].Update(0.0, m_SampleInterval.Value, m_ITrace.Value, size, size);
            
            // With direct ADC on, the Q trace is not updated, which matches the ADC handler
            // turning Traces[1] off.
            if (!m_DirectAdcState.Value) // turn off Q trace for Direct ADC
               m_IQWaveformGraph.Traces[1].Update(0.0, m_SampleInterval.Value, m_QTrace.Value, size, size);
            
            // We must call our refresh method or else this waveform gets lost forever
            m_IQWaveformGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.ScreenOnly);
        }

        // release resources used by all objects
        public void ReleaseResources()
        {
            m_IQWaveformGraph.Traces.ReleaseResources();
        }

        private void CaptureTime_ValueChanged(object sender, EventArgs e)
        {
            // Changes are ignored while the event manager reports no connection.
            if (!EventConnectionManager.IsConnected)
                return;

            // The value is read here and captured, so the posted delegate applies this snapshot
            // even if the parameter changes again before it runs.
            var captureTime = m_CaptureTime.Value;

            MethodInvoker mi = delegate
            {
                // CalculateXRange also sets StopX, so whichever posted delegate runs last decides
                // the stop value.
                m_IQWaveformGraph.StopX = captureTime;
            };

            ControlsHelper.SafeBeginInvoke(this, mi);
        }

        private void OnIFBwValueChanged(object sender, EventArgs e)
        {
            // The formatted value is a display string, not a raw number.
            var ifBw = m_IFBw.FormattedValue;

            MethodInvoker mi = delegate
            {
                m_IQWaveformGraph.IFBWValueText = ifBw;
            };

            ControlsHelper.SafeBeginInvoke(this, mi);
        }

        private void OnIFFilterType_ValueChanged(object sender, EventArgs e)
        {
            // The enum value's name is shown as the filter type text.
            var filterType = m_IFFilterType.Value.ToString();

            MethodInvoker mi = delegate
            {
                m_IQWaveformGraph.IFFilterTypeText = filterType;
            };

            ControlsHelper.SafeBeginInvoke(this, mi);
        }

        private void OnNumOfSamples_ValueChanged(object sender, EventArgs e)
        {
            var numOfSamples = m_NumOfSamples.FormattedValue;

            MethodInvoker mi = delegate
            {
                m_IQWaveformGraph.NumOfSamplesText = numOfSamples;
            };

            ControlsHelper.SafeBeginInvoke(this, mi);
        }

        private void OnSampleInterval_ValueChanged(object sender, EventArgs e)
        {
            var sampleIntervalText = m_SampleInterval.Value;

            MethodInvoker mi = delegate
            {
                m_IQWaveformGraph.TimePerSampleText = sampleIntervalText;
            };

            ControlsHelper.SafeBeginInvoke(this, mi);
        }

        private void DirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            var isDirty = m_IsDirty.Value;

            MethodInvoker mi = delegate
            {
                if (isDirty)
                {
                    m_IQWaveformGraph.DirtyMarker.Visible = true;
                }
                else
                {
                    m_IQWaveformGraph.DirtyMarker.Visible = false;
                }
                // Invalidate forces a repaint so the marker visibility change appears.
                m_IQWaveformGraph.Invalidate();
            };

            ControlsHelper.SafeBeginInvoke(this, mi);
        }

        private void OnAdcDirectState_AfterValueChanged(object sender, EventArgs e)
        {
            var adcDirectState = m_DirectAdcState.Value;

            MethodInvoker mi = delegate
            {
                if (adcDirectState)
                {
                    m_IQWaveformGraph.Traces[1].On = false;
                }
                else
                {
                    m_IQWaveformGraph.Traces[1].On = true;
                }
            };
            ControlsHelper.SafeBeginInvoke(this, mi); 
        }

        private void OnXScaleValueChanged(object sender, EventArgs e)
        {
            if (!EventConnectionManager.IsConnected)
                return;

            double refLevel = m_XRefLevelIQ.Value;
            double scalePerDiv = m_XScalePerDivIQ.Value;
            var xRefPos = (int)m_XRefPositionIQ.Value;

            CalculateXRange(refLevel, scalePerDiv, xRefPos);
        }

        private void OnYScaleIQValueChanged(object sender, EventArgs e)
        {
            double refLevel = m_YRefLevelIQ.Value;
            double scalePerDiv = m_YScalePerDivIQ.Value;
            var yRefPos = (int)m_YRefPositionIQ.Value;

            CalculateYRange(refLevel, scalePerDiv, yRefPos);

            MethodInvoker mi = delegate
            {
                // Posted to the graph rather than to this control, like the range updates, so it
                // follows the marshalling of CalculateYRange.
                m_IQWaveformGraph.YRef.Value = refLevel;
            };

            ControlsHelper.SafeBeginInvoke(m_IQWaveformGraph, mi);
        }

        private void CalculateXRange(double refLevel, double scalePerDiv, int xRefPos)
        {
            MethodInvoker mi = delegate
            {
                // The last argument selects the limit: false gives xMin and true gives xMax. Both
                // are computed inside the delegate, when it runs.
                double xMin = m_XAxisUtil.CalcXMinMax(refLevel, scalePerDiv, xRefPos, NUM_XDIV, false);
                double xMax = m_XAxisUtil.CalcXMinMax(refLevel, scalePerDiv, xRefPos, NUM_XDIV, true);

                // Sets the axis range first, then the start and stop values to the same limits.
                m_IQWaveformGraph.SetUpXRange(xMin, xMax);
                m_IQWaveformGraph.StartX = xMin;
                m_IQWaveformGraph.StopX = xMax;
            };

            ControlsHelper.SafeBeginInvoke(m_IQWaveformGraph, mi);
        }

        private void CalculateYRange(double refLevel, double scalePerDiv, int yRefPos)
        {
            MethodInvoker mi = delegate
            {
                double max, min;
                // For example, with a 1 V reference and 0.2 V per division: Top gives -1 to 1 V,
                // Middle gives 0 to 2 V and Bottom gives 1 to 3 V.
                switch (yRefPos)
                {
                    case (int)YRefPosition.Top:
                        max = refLevel;
                        min = refLevel - (scalePerDiv * 10);
                        break;
                    case (int)YRefPosition.Middle:
                        max = refLevel + (scalePerDiv * 5);
                        min = refLevel - (scalePerDiv * 5);
                        break;
                    case (int)YRefPosition.Bottom:
                        max = refLevel + (scalePerDiv * 10);
                        min = refLevel;
                        break;
                    default:
                        // The exception is raised when the posted delegate runs, so it never
                        // reaches the handler that queued it.
                        throw new Exception("No valid YRefPositionRfEnv exists in Waveform IQTraceResults.cs");
                }
                m_IQWaveformGraph.SetUpYRange(min, max);
            };

            ControlsHelper.SafeBeginInvoke(m_IQWaveformGraph, mi);
        }
    }
}
