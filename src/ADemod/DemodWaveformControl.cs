/*
 * Shows a demodulation waveform on a ChpGraph hosted in a ResultControl. The constructor builds
 * the graph, fetches the trace lists its demod type needs from the data dictionary, binds markers
 * and sets trace modes, then calls CreateAdapter. CreateAdapter subscribes handlers to the
 * frequency, sweep time, reference level, scale, reference position, average and dirty-marker
 * parameters and runs most of them once so the graph matches the current values; Activate reruns
 * the same four. Some handlers write graph properties on the caller's thread, while others hand
 * work to ControlsHelper.SafeBeginInvoke. The public SpanChanged flag is set true by the frequency
 * and sweep-time paths, and nothing here clears it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.ADemod
{
    using YRefPosition = Agilent.SA.Types.YRefPosition;
    /// <summary>
    /// Control to display Demodulation Waveform measurement
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public partial class DemodWaveformControl : ResultControl
    {
        /// <summary>
        /// Created in InitializeComponent and exposed through ADemodGraph, which every other member
        /// uses to reach it.
        /// </summary>
        private ChpGraph m_aDemodGraph;

        private IDataDictionary m_data;
        private DemodType m_demodType;

        private IFrequencyParameter m_cf;
        private IFrequencyParameter m_span;
        private ITimeParameter m_sweepTime;

        private IParameter m_rl;
        private IParameter m_scalePDiv;
        private IEnumParameter m_rlPos;
        private IEnumParameter m_yAxisUnit;

        private IBooleanParameter m_averageHold;
        private IBooleanParameter m_dirtyMarker;

        /// <summary>
        /// Filled in the constructor: the Demod* lists for every demod type, the *InDeg lists only
        /// for PM, and the mono, stereo, L and R lists only for Stereo, so for other types those
        /// stay null.
        /// </summary>
        private SAListParameter<double> m_demodTraceX;
        private SAListParameter<float> m_demodTraceY;
        private SAListParameter<float> m_demodMaxTraceY;
        private SAListParameter<float> m_demodMinTraceY;
        private SAListParameter<float> m_demodAvgTraceY;
        private SAListParameter<float> m_demodTraceYInDeg;
        private SAListParameter<float> m_demodMaxTraceYInDeg;
        private SAListParameter<float> m_demodMinTraceYInDeg;
        private SAListParameter<float> m_demodAvgTraceYInDeg;
        private SAListParameter<float> m_monoDemodTraceY;
        private SAListParameter<float> m_monoDemodMaxTraceY;
        private SAListParameter<float> m_monoDemodMinTraceY;
        private SAListParameter<float> m_monoDemodAvgTraceY;
        private SAListParameter<float> m_stereoDemodTraceY;
        private SAListParameter<float> m_stereoDemodMaxTraceY;
        private SAListParameter<float> m_stereoDemodMinTraceY;
        private SAListParameter<float> m_stereoDemodAvgTraceY;
        private SAListParameter<float> m_lDemodTraceY;
        private SAListParameter<float> m_lDemodMaxTraceY;
        private SAListParameter<float> m_lDemodMinTraceY;
        private SAListParameter<float> m_lDemodAvgTraceY;
        private SAListParameter<float> m_rDemodTraceY;
        private SAListParameter<float> m_rDemodMaxTraceY;
        private SAListParameter<float> m_rDemodMinTraceY;
        private SAListParameter<float> m_rDemodAvgTraceY;

        /// <summary>
        /// Public flag set true by Freq_ValueChanged and SweepTime_Update; nothing in this class
        /// sets it back to false.
        /// </summary>
        public bool SpanChanged = false;

        private System.ComponentModel.Container components;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">data dictionary</param>
        /// <param name="demodType">demodulation type</param>
        public DemodWaveformControl(IDataDictionary data,DemodType demodType)
        {
            // Must run first because it creates m_aDemodGraph, which the next lines and every
            // handler dereference.
            InitializeComponent();
            m_aDemodGraph.BandwidthLines.Visible = false;
            DefaultGraph = m_aDemodGraph;

            #region Init Value
            m_data = data;
            m_demodType = demodType;

            m_demodTraceX = m_data.SafeGet<SAListParameter<double>>("DemodTraceX");
            m_demodTraceY = m_data.SafeGet<SAListParameter<float>>("DemodTraceY");
            m_demodMaxTraceY = m_data.SafeGet<SAListParameter<float>>("DemodMaxTraceY");
            m_demodMinTraceY = m_data.SafeGet<SAListParameter<float>>("DemodMinTraceY");
            m_demodAvgTraceY = m_data.SafeGet<SAListParameter<float>>("DemodAvgTraceY");

            // Degree-unit lists are fetched only for phase demodulation.
            if(m_demodType == DemodType.Pm)
            {
                m_demodTraceYInDeg = m_data.SafeGet<SAListParameter<float>>("DemodTraceYInDeg");
                m_demodMaxTraceYInDeg = m_data.SafeGet<SAListParameter<float>>("DemodMaxTraceYInDeg");
                m_demodMinTraceYInDeg = m_data.SafeGet<SAListParameter<float>>("DemodMinTraceYInDeg");
                m_demodAvgTraceYInDeg = m_data.SafeGet<SAListParameter<float>>("DemodAvgTraceYInDeg");
            }

            if(m_demodType == DemodType.Stereo)
            {
                m_monoDemodTraceY = m_data.SafeGet<SAListParameter<float>>("MonoDemodTraceY");
                m_monoDemodMaxTraceY = m_data.SafeGet<SAListParameter<float>>("MonoDemodMaxTraceY");
                m_monoDemodMinTraceY = m_data.SafeGet<SAListParameter<float>>("MonoDemodMinTraceY");
                m_monoDemodAvgTraceY = m_data.SafeGet<SAListParameter<float>>("MonoDemodAvgTraceY");

                m_stereoDemodTraceY = m_data.SafeGet<SAListParameter<float>>("StereoDemodTraceY");
                m_stereoDemodMaxTraceY = m_data.SafeGet<SAListParameter<float>>("StereoDemodMaxTraceY");
                m_stereoDemodMinTraceY = m_data.SafeGet<SAListParameter<float>>("StereoDemodMinTraceY");
                m_stereoDemodAvgTraceY = m_data.SafeGet<SAListParameter<float>>("StereoDemodAvgTraceY");

                m_lDemodTraceY = m_data.SafeGet<SAListParameter<float>>("LDemodTraceY");
                m_lDemodMaxTraceY = m_data.SafeGet<SAListParameter<float>>("LDemodMaxTraceY");
                m_lDemodMinTraceY = m_data.SafeGet<SAListParameter<float>>("LDemodMinTraceY");
                m_lDemodAvgTraceY = m_data.SafeGet<SAListParameter<float>>("LDemodAvgTraceY");

                m_rDemodTraceY = m_data.SafeGet<SAListParameter<float>>("RDemodTraceY");
                m_rDemodMaxTraceY = m_data.SafeGet<SAListParameter<float>>("RDemodMaxTraceY");
                m_rDemodMinTraceY = m_data.SafeGet<SAListParameter<float>>("RDemodMinTraceY");
                m_rDemodAvgTraceY = m_data.SafeGet<SAListParameter<float>>("RDemodAvgTraceY");
            }

            
            // Each of the 12 markers reads trace 0; markers 0 through 10 get reference numbers 2
            // through 12 (i = 0 gives 2, i = 10 gives 12) and marker 11 gets 1.
            for (int i = 0; i < 12; i++)//The reference marker in the off-screen actually marker2
            {
                ADemodGraph.Markers[i].TraceData = ADemodGraph.Traces[0];
                if (i != 11)
                    ADemodGraph.Markers[i].RefNumber = i + 2;
                else
                    ADemodGraph.Markers[i].RefNumber = 1;
            }

            // The readout lines use externally supplied formatting, the second line tagged in Hz.
            ADemodGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            ADemodGraph.MarkerReadOut.SecondLineText.Unit = "Hz";
            ADemodGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;


            // Cuts the trace count down from the 18 set in InitializeComponent, and puts all four
            // remaining traces in write-and-hold mode.
            ADemodGraph.NumOfTraces = 4;	// trace1-current, trace2-average, trace3-max, trace4-min
            for (int i = 0; i < 4; i++)
            	ADemodGraph.Traces[i].DrawMode = TraceDrawMode.WriteAndHold;

            
            // Hides the RBW and VBW annotations and keeps only the first X annotation.
            ADemodGraph.Annotation.XAxis.Rbw.Visible = false;
            ADemodGraph.Annotation.XAxis.Vbw.Visible = false;
            ADemodGraph.Annotation.XAxis.X1.Visible = true;
            ADemodGraph.Annotation.XAxis.X2.Visible = false;


            #endregion

            // Runs last, after the graph is set up, because it immediately calls the handlers that
            // write into the graph.
            CreateAdapter();
        }

        #region Function Interface
        /// <summary>
        /// Resynchronises the graph with the parameters each time the control is activated; the
        /// dirty-marker handler is not part of this set.
        /// </summary>
        protected override void Activate()
        {
            base.Activate();
            Freq_ValueChanged(null,null);
            SweepTime_ValueChanged(null, null);
            RlScale_ValueChanged(null, null);
            AverageHold_ValueChanged(null, null);
        }
        #endregion

        #region Function Helper
        /// <summary>
        /// Connect all EventHandle 
        /// </summary>
        void CreateAdapter()
        {

            #region GATHER UP PARAMETERS
            //DirtyMarkerEnable
            m_dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            // Each parameter is subscribed only when its lookup returns non-null.
            if (m_dirtyMarker != null)
            {
                EventConnectionManager.Add(m_dirtyMarker, new EventHandler(m_dirtyMarker_ValueChanged));
            }

            m_cf = m_data.SafeGet<IFrequencyParameter>("Center Frequency");
            if (m_cf != null)
            {
                // Center frequency and span share Freq_ValueChanged.
                EventConnectionManager.Add(m_cf, new EventHandler(Freq_ValueChanged));
            }

            m_span = m_data.SafeGet<IFrequencyParameter>("Span");
            if (m_span != null)
            {
                EventConnectionManager.Add(m_span, new EventHandler(Freq_ValueChanged));
            }

            m_sweepTime = m_data.SafeGet<ITimeParameter>("Sweep Time");
            if (m_sweepTime != null)
            {
                EventConnectionManager.Add(m_sweepTime, new EventHandler(SweepTime_ValueChanged));
            }

            // Reference level, scale per division and reference position all feed
            // RlScale_ValueChanged, because the Y range depends on all three together.
            m_rl = m_data.SafeGet<IParameter>("ReferenceLevel2");
            if (m_rl != null)
            {
                EventConnectionManager.Add(m_rl, new EventHandler(RlScale_ValueChanged));
            }

            m_scalePDiv = m_data.SafeGet<IParameter>("YScalePerDiv2");
            if (m_scalePDiv != null)
            {
                EventConnectionManager.Add(m_scalePDiv, new EventHandler(RlScale_ValueChanged));
            }

            m_rlPos = m_data.SafeGet<IEnumParameter>("YReferencePosition2");
            if (m_rlPos != null)
            {
                EventConnectionManager.Add(m_rlPos, new EventHandler(RlScale_ValueChanged));
            }

            // Fetched only for PM; it is read only in the PM branches of RlScale_ValueChanged and
            // gets no change handler of its own.
            if (m_demodType == DemodType.Pm)
            {
                m_yAxisUnit = m_data.SafeGet<IEnumParameter>("YAxisUnit");
            }

            m_averageHold = m_data.SafeGet<IBooleanParameter>("Average State");
            if (m_averageHold != null)
            {
                EventConnectionManager.Add(m_averageHold, new EventHandler(AverageHold_ValueChanged));
            }
            #endregion

            // External format on every Y-side label lets RlScale_ValueChanged supply the label
            // strings itself.
            for (int i = 0; i < ADemodGraph.Graticule.YDivision; i++)
            {
                ADemodGraph.Graticule.YSideAnnotation[i].UseExternalFormat = true;
            }

            ADemodGraph.YRef.UseExternalFormat = true;
            ADemodGraph.Graticule.ShowScalePDivWhenLin = true;

            // Chooses the per-division unit suffix: AM gets " %", FM and Stereo get " Hz", and any
            // other type, PM included, gets " Rad".
            if (m_demodType == DemodType.AM)
            {
                ADemodGraph.Graticule.CustomPDivUnit = " %";
            }
            else if (m_demodType == DemodType.Fm || m_demodType == DemodType.Stereo)
            {
                ADemodGraph.Graticule.CustomPDivUnit = " Hz";
            }
            else
            {
                ADemodGraph.Graticule.CustomPDivUnit = " Rad";
            }

            // The handlers ignore sender and e, so passing null is enough to push the current
            // values into the graph.
            Freq_ValueChanged(null, null);
            SweepTime_ValueChanged(null, null);
            RlScale_ValueChanged(null, null);

            AverageHold_ValueChanged(null, null);
        }

        #endregion

        #region Event Handle

        private void m_dirtyMarker_ValueChanged(object sender, EventArgs e)
        {

            // Runs on the graph's thread, refreshing and then copying the dirty-marker state into
            // the graph's DirtyFlag.
            ControlsHelper.SafeBeginInvoke(ADemodGraph, new MethodInvoker(() =>
                {

                    ADemodGraph.Refresh();
                    ADemodGraph.DirtyFlag = m_dirtyMarker.Value;
                }));

        }

        /// <summary>
        /// Writes the center frequency into both start and stop, e.g. cf = 100e6 gives {100e6,
        /// 100e6}; it runs on the caller's thread, not through SafeBeginInvoke.
        /// </summary>
        private void Freq_ValueChanged(object sender, EventArgs e)
        {
            double cf = m_cf.Value;
            double span = m_span.Value;

            ADemodGraph.StartStopFreq = new double[2] { cf, cf };

            SpanChanged = true;
        }

        /// <summary>
        /// Hands the update to the control's thread instead of touching the graph directly.
        /// </summary>
        void SweepTime_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                ControlsHelper.SafeBeginInvoke(this,
                    new MethodInvoker(() =>
                    {
                        SweepTime_Update();
                    }));
            }
            catch (InvalidOperationException)
            {
                // This happens when calling Measurement.Abort()
                // We can ignore this exception because at this point the
                // measurement results are no longer needed.
            }
        }

        /// <summary>
        /// Sets the X axis to run from 0 to the sweep time, e.g. a 0.01 s sweep gives X data and
        /// axis limits of 0 to 0.01.
        /// </summary>
        private void SweepTime_Update()
        {
            SpanChanged = true;

            ADemodGraph.SweepTime = m_sweepTime.Value;

            ADemodGraph.SclXDataMax = ADemodGraph.SweepTime;

            // For peak y/div setting.
            ADemodGraph.CScale.XAxisMin = 0.0;
            ADemodGraph.CScale.XDataMin = 0.0;
            ADemodGraph.CScale.XAxisMax = ADemodGraph.SweepTime;
            ADemodGraph.CScale.XDataMax = ADemodGraph.SweepTime;


            // Resets start/stop to {0, 0}; this and Freq_ValueChanged both write StartStopFreq, so
            // whichever runs last decides the value.
            ADemodGraph.StartStopFreq = new double[] { 0, 0 };
        }

        private void RlScale_ValueChanged(object sender, EventArgs e)
        {
            double rl = (double)m_rl.Value;
            double Rl_scale = (double)m_scalePDiv.Value;

            // Rounds the scale per division by demod type, e.g. 2.3456 becomes 2.3 for AM, 2 for
            // FM or Stereo, and 2.35 for PM; any other type keeps the raw value.
            switch (m_demodType)
            {
                case DemodType.AM:
                    Rl_scale = Math.Round(Rl_scale, 1);
                    break;
                case DemodType.Fm:
                case DemodType.Stereo:
                    Rl_scale = Math.Round(Rl_scale, 0);
                    break;
                case DemodType.Pm:
                    Rl_scale = Math.Round(Rl_scale, 2);
                    break;
            }

            YRefPosition pos = (YRefPosition)m_rlPos.Value;

            // For PM the formatter is also told whether the Y unit is degrees, which needs
            // m_yAxisUnit.
            if (m_demodType == DemodType.Pm)
            {
                ADemodGraph.YRef.FormatedString = ChpGraph.DisplayString(m_demodType,
                    false, (enumYAxisUnitPM)m_yAxisUnit.Value == enumYAxisUnitPM.enumYAxisUnitDeg, rl, 3);
            }
            else
            {
                ADemodGraph.YRef.FormatedString = ChpGraph.DisplayString(m_demodType, rl, 3);
            }

            // The range spans ten divisions; for rl = 0 and scale 10, center gives -50 to 50, top
            // gives -100 to 0, and bottom gives 0 to 100. Any other position leaves the range
            // unchanged.
            switch (pos)
            {
                case YRefPosition.YrefCenter:
                    ADemodGraph.SetUpYRange(rl - Rl_scale * 5, rl + Rl_scale * 5);
                    break;

                case YRefPosition.YrefTop:
                    // Top puts the reference level on the highest gridline and spans ten
                    // divisions downward. Bottom, below, does the reverse.
                    ADemodGraph.SetUpYRange(rl - Rl_scale * 10, rl);
                    break;

                case YRefPosition.YrefBottom:
                    ADemodGraph.SetUpYRange(rl, rl + Rl_scale * 10);
                    break;
            }

            // AM shows the parameter's own formatted, unrounded value with "/div", while FM,
            // Stereo and PM format the rounded scale and append "/dv".
            switch (m_demodType)
            {
                case DemodType.AM:
                    ADemodGraph.Graticule.CustomScalePDivString = m_scalePDiv.FormattedValue + "/div";
                    break;
                case DemodType.Fm:
                    ADemodGraph.Graticule.CustomScalePDivString = ChpGraph.DisplayString(DemodType.Fm, Rl_scale, 3) + "/dv";
                    break;
                case DemodType.Stereo:
                    ADemodGraph.Graticule.CustomScalePDivString = ChpGraph.DisplayString(DemodType.Stereo, Rl_scale, 3) + "/dv";
                    break;
                case DemodType.Pm:
                    ADemodGraph.Graticule.CustomScalePDivString = ChpGraph.DisplayString(DemodType.Pm,
                    false, (enumYAxisUnitPM)m_yAxisUnit.Value == enumYAxisUnitPM.enumYAxisUnitDeg, Rl_scale, 3) + "/dv";
                    break;
            }

            // Must come after SetUpYRange so that GetYAnnotVal reads gridline values from the new
            // range; for PM each label also follows the degree setting.
            if (m_demodType == DemodType.Pm)
            {
                for (int i = 0; i < ADemodGraph.Graticule.YDivision; i++)
                {
                    double value = ADemodGraph.Coordinate.GetYAnnotVal(i);
                    ADemodGraph.Graticule.YSideAnnotation[i].FormatedString = ChpGraph.DisplayString(m_demodType,
                        false, (enumYAxisUnitPM)m_yAxisUnit.Value == enumYAxisUnitPM.enumYAxisUnitDeg, value, 3);
                }
            }
            else
            {
                for (int i = 0; i < ADemodGraph.Graticule.YDivision; i++)
                {
                    double value = ADemodGraph.Coordinate.GetYAnnotVal(i);
                    ADemodGraph.Graticule.YSideAnnotation[i].FormatedString = ChpGraph.DisplayString(m_demodType, value, 3);
                }
            }

            // The redraw is queued on the graph's thread with LimitNotAffected, after the range
            // and label strings above have been set on the caller's thread.
            ControlsHelper.SafeBeginInvoke(ADemodGraph, new MethodInvoker(() =>
            {
                ADemodGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.LimitNotAffected);
            }));
        }

        /// <summary>
        /// Traces 1 to 3 (average, max and min, per the constructor's note) are on only while
        /// averaging is on; trace 0 is left alone. A full refresh follows.
        /// </summary>
        private void AverageHold_ValueChanged(object sender, EventArgs e)
        {
            if (!m_averageHold.Value)
            {
                ADemodGraph.Traces[1].On = false;
                ADemodGraph.Traces[2].On = false;
                ADemodGraph.Traces[3].On = false;
            }
            else
            {
                ADemodGraph.Traces[1].On = true;
                ADemodGraph.Traces[2].On = true;
                ADemodGraph.Traces[3].On = true;
            }

            ControlsHelper.SafeBeginInvoke(ADemodGraph, new MethodInvoker(() =>
            {
                ADemodGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.Full);
            }));
        }
        #endregion

        #region Dispose and Init
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the component container only on explicit disposal, then lets the base class
            // release its own resources.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets the designer defaults; the constructor and handlers later override several of them,
        /// including NumOfTraces, SweepTime, SclXDataMax and the start/stop frequencies.
        /// </summary>
        private void InitializeComponent()
        {
            Agilent.SA.Graph.UnitConversion unitConversion = new Agilent.SA.Graph.UnitConversion();
            this.m_aDemodGraph = new ChpGraph();
            this.SuspendLayout();
            // 
            // border
            // 
            this._border.Size = new System.Drawing.Size(800, 500);
            // 
            // m_aDemodGraph
            // 
            this.m_aDemodGraph.AllowDrop = true;
            this.m_aDemodGraph.AnnIsLinesTopAuto = true;
            this.m_aDemodGraph.AnnotationOn = true;
            this.m_aDemodGraph.AnnXColor = System.Drawing.Color.White;
            this.m_aDemodGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Numeric;
            this.m_aDemodGraph.AnnXTitle = "";
            this.m_aDemodGraph.AnnXVisible = false;
            this.m_aDemodGraph.AnnXYIsForeColor = true;
            this.m_aDemodGraph.AnnYColor = System.Drawing.Color.White;
            this.m_aDemodGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Numeric;
            this.m_aDemodGraph.AnnYTitle = "";
            this.m_aDemodGraph.AnnYVisible = false;
            this.m_aDemodGraph.Attenuation = 0;
            this.m_aDemodGraph.BackColor = System.Drawing.Color.Black;
            this.m_aDemodGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Raised;
            this.m_aDemodGraph.DataAsStrings = new string[] {
                    ""};
            this.m_aDemodGraph.DataCount = 18;
            this.m_aDemodGraph.DataXUnit = "";
            this.m_aDemodGraph.DataYUnit = "";
            this.m_aDemodGraph.DebugMask = 0;
            this.m_aDemodGraph.DebugName = "";
            this.m_aDemodGraph.DirtyMarkerFont = new Font("Arial", 30F);
            this.m_aDemodGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_aDemodGraph.DrawAltColor = System.Drawing.Color.Red;
            this.m_aDemodGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.Single;
            this.m_aDemodGraph.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_aDemodGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.WriteHold;
            this.m_aDemodGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.Normal;
            this.m_aDemodGraph.DrawLineWidth = 0F;
            this.m_aDemodGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.Block;
            this.m_aDemodGraph.DrawShapeSize = 180;
            this.m_aDemodGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.Circle;
            this.m_aDemodGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_aDemodGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.None;
            this.m_aDemodGraph.DrawSymPilotSize = 15F;
            this.m_aDemodGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.None;
            this.m_aDemodGraph.DrawSymStateSize = 15F;
            this.m_aDemodGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.Symbol;
            this.m_aDemodGraph.GraticuleOn = true;
            this.m_aDemodGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_aDemodGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_aDemodGraph.GridBorderLineWidth = 2F;
            this.m_aDemodGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Raised;
            this.m_aDemodGraph.GridColor = System.Drawing.Color.Gray;
            this.m_aDemodGraph.GridLineWidth = 1F;
            this.m_aDemodGraph.GridText = new string[] {
                    ""};
            this.m_aDemodGraph.GridVisible = true;
            this.m_aDemodGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Dash;
            this.m_aDemodGraph.GridXMaxDecades = 10D;
            this.m_aDemodGraph.GridXTicks = ((short)(10));
            this.m_aDemodGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Dash;
            this.m_aDemodGraph.GridYTicks = ((short)(10));
            this.m_aDemodGraph.IsChanged = false;
            this.m_aDemodGraph.IsCustomerMarker = true;
            this.m_aDemodGraph.IsKeyTranslateEnable = false;
            this.m_aDemodGraph.IsRefreshOnChanged = true;
            this.m_aDemodGraph.Location = new System.Drawing.Point(0, 0);
            this.m_aDemodGraph.MkrColor = System.Drawing.Color.Red;
            this.m_aDemodGraph.MkrIsOnDataPoint = true;
            this.m_aDemodGraph.MkrsCount = 0;
            this.m_aDemodGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.Project;
            this.m_aDemodGraph.MkrsIsAnnotVisible = true;
            this.m_aDemodGraph.MkrsIsCustom = true;
            this.m_aDemodGraph.MkrsIsKeyEnable = true;
            this.m_aDemodGraph.MkrsIsMouseEnable = true;
            this.m_aDemodGraph.MkrsLineWidth = 0F;
            this.m_aDemodGraph.MkrVisible = false;
            this.m_aDemodGraph.Name = "m_aDemodGraph";
            this.m_aDemodGraph.NumHDisplayLines = 2;
            this.m_aDemodGraph.NumOfTraces = 18;
            this.m_aDemodGraph.NumPoints = 0;
            this.m_aDemodGraph.Rbw = 0;
            this.m_aDemodGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.Linear;
            this.m_aDemodGraph.SclXDataMax = 10000000;
            this.m_aDemodGraph.SclXDataMin = 1000000;
            this.m_aDemodGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.Max;
            this.m_aDemodGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Linear;
            this.m_aDemodGraph.SclYMax = 0;
            this.m_aDemodGraph.SclYMin = -120;
            this.m_aDemodGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Statistics;
            this.m_aDemodGraph.SelectedMarker = 1;
            this.m_aDemodGraph.SelectedTrace = 1;
            this.m_aDemodGraph.Size = new System.Drawing.Size(800, 500);
            this.m_aDemodGraph.StartFreq = 0;
            this.m_aDemodGraph.StopFreq = 0;
            this.m_aDemodGraph.SweepTime = 0;
            this.m_aDemodGraph.TabIndex = 0;
            this.m_aDemodGraph.Title = "Demod Waveform";
            this.m_aDemodGraph.TitleFont = new Font("Arial", 10F, FontStyle.Bold);
            this.m_aDemodGraph.ValueFont = new Font("Arial", 10F, FontStyle.Bold);
            this.m_aDemodGraph.Vbw = 0;
            this.m_aDemodGraph.ViewSize = 4;
            this.m_aDemodGraph.XScale = Agilent.SA.Graph.ScaleType.Log;
            this.m_aDemodGraph.YScale = Agilent.SA.Graph.ScaleType.Log;
            unitConversion.CurrentUnit = Agilent.SA.Types.YUnitType.Log;
            this.m_aDemodGraph.YUnitConversion = unitConversion;
            
            // 
            // DemodWaveformControl
            // 
            this.Controls.Add(this.m_aDemodGraph);
            this.Name = "DemodWaveformControl";
            this.Size = new System.Drawing.Size(800, 500);
            this.Controls.SetChildIndex(this.m_aDemodGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Graph that contains the demodulation waveform data.
        /// </summary>
        public ChpGraph ADemodGraph
        {
            // Returns the same instance that InitializeComponent created, with no copy.
            get { return m_aDemodGraph; }
        }

        #endregion
    }
}
