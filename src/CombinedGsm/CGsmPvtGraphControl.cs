/*
 * Plots a power-versus-time envelope with its upper and lower limit masks for one selected
 * frequency and burst, taken from a shared data dictionary. The constructor that takes the
 * dictionary builds the graph, looks up the view parameters and eight per-frequency trace arrays,
 * sets the first time axis, and then subscribes handlers to parameter changes. Each handler queues
 * its work with SafeBeginInvoke and recomputes the x-axis span, the y reference or the dirty
 * marker from the shared parameter fields. UpdateResults copies the selected traces into the
 * graph, and Activate replays most handlers so the display matches the current values.
 */
using Keysight.SA.Data;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Graph;
using Keysight.Ccl.Api.UI;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.CombinedGsm
{
    [DesignerCategory("")]
    public class CGsmPvtGraphControl : Agilent.SA.Application.Controls.ResultControl
    {
        private System.ComponentModel.Container components;
        IDataDictionary m_data;
        PvTRFEnvelopeGraph m_RfEnvelopeTraceGraph;
        /// <summary>
        /// Sizes both the graph's trace list and its draw-order array; DrawResultTrace fills only
        /// traces 0, 3 and 4.
        /// </summary>
        private const int TOTAL_NUM_TRACES = 5;

        private IIntParameter m_ViewFreqIndex;
        private IIntParameter m_ViewBurstIndex;
        private ITimeParameter m_sampleInterval;
        private IIntParameter m_ViewPvTNumOfSamples;
        private IIntParameter m_ViewPvTOffset;
        private IAmplitudeParameter m_ViewCurrentMaxPwr;
        /// <summary>
        /// Indexed first by zero-based frequency index (0 to 7), then by burst index; each
        /// element's Value is the float sample array for that burst.
        /// </summary>
        private SAListParameterArray<float>[] m_PvTResultTrace;
        private SAListParameterArray<float>[] m_UpperLimitMaskTrace;
        private SAListParameterArray<float>[] m_LowerLimitMaskTrace;


        /// <summary>
        /// Parameterless constructor: only the graph is created, so m_data and every parameter
        /// field stay null and no events are bound.
        /// </summary>
        public CGsmPvtGraphControl()
            : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The order matters: InitializeComponent must create the graph before InitializeGraph
        /// configures it, and InitializeGraph must fill the parameter fields before BindEvents
        /// subscribes to them.
        /// </summary>
        public CGsmPvtGraphControl(IDataDictionary data)
        {
            InitializeComponent();
            this.m_data = data;

            InitializeGraph();
            this.DefaultGraph = m_RfEnvelopeTraceGraph;

            BindEvents();
        }

        private void InitializeGraph()
        {
            m_RfEnvelopeTraceGraph.Title = "";

            m_ViewFreqIndex = (IIntParameter)m_data.SafeGet("ViewFreqIndex");
            m_ViewBurstIndex = (IIntParameter)m_data.SafeGet("ViewBurstIndex");
            m_sampleInterval = (ITimeParameter)m_data.SafeGet("ActualSampleInterval");
            m_ViewPvTNumOfSamples = (IIntParameter)m_data.SafeGet("ViewPvTNumOfSamples");
            m_ViewPvTOffset = (IIntParameter)m_data.SafeGet("ViewPvTOffset");
            m_ViewCurrentMaxPwr = (IAmplitudeParameter)m_data.SafeGet("ViewCurrentMaxPwr");

            // One slot per frequency index; because DrawResultTrace indexes with ViewFreqIndex -
            // 1, that view value must be between 1 and 8.
            m_PvTResultTrace = new SAListParameterArray<float>[8];
            m_UpperLimitMaskTrace = new SAListParameterArray<float>[8];
            m_LowerLimitMaskTrace = new SAListParameterArray<float>[8];

            for (int FreqIndex = 0; FreqIndex < 8; FreqIndex++)
            {
                string index = FreqIndex.ToString();
                m_PvTResultTrace[FreqIndex] = m_data.SafeGet<SAListParameterArray<float>>("PvTResultTrace_" + index);
                m_UpperLimitMaskTrace[FreqIndex] = m_data.SafeGet<SAListParameterArray<float>>("UpperLimitMaskTrace_" + index);
                m_LowerLimitMaskTrace[FreqIndex] = m_data.SafeGet<SAListParameterArray<float>>("LowerLimitMaskTrace_" + index);
            }

            // Example: an offset of 10 samples at 1e-6 s gives StartX 1e-5 s, and 500 samples give
            // xMax 5e-4 s. Here StopX is the sweep length alone; the change handlers later set it
            // to StartX plus the sweep length.
            m_RfEnvelopeTraceGraph.StartX = m_ViewPvTOffset.Value * m_sampleInterval.Value;
            double xMax = m_sampleInterval.Value * m_ViewPvTNumOfSamples.Value;
            m_RfEnvelopeTraceGraph.StopX = xMax;
            m_RfEnvelopeTraceGraph.XMin = 0;
            m_RfEnvelopeTraceGraph.XRange = xMax;
            m_RfEnvelopeTraceGraph.NumOfTraces = TOTAL_NUM_TRACES;

            int[] Order = new int[TOTAL_NUM_TRACES] { 2, 1, 0, 3, 4 };
            m_RfEnvelopeTraceGraph.CDraw.Order = Order;

            // Traces 2 and 3 start off, but trace 3 is switched back on below as the upper limit,
            // next to trace 4 as the lower limit.
            m_RfEnvelopeTraceGraph.Traces[2].On = false;
            m_RfEnvelopeTraceGraph.Traces[3].On = false;

            m_RfEnvelopeTraceGraph.Traces[3].Label.Name = "Upper Limit";
            m_RfEnvelopeTraceGraph.Traces[3].Label.Visible = true;
            m_RfEnvelopeTraceGraph.Traces[3].NormalColor = Color.FromArgb(0, 255, 0);
            m_RfEnvelopeTraceGraph.Traces[3].ViewColor = Color.DarkGreen;
            m_RfEnvelopeTraceGraph.Traces[3].On = true;

            m_RfEnvelopeTraceGraph.Traces[4].Label.Name = "Lower Limit";
            m_RfEnvelopeTraceGraph.Traces[4].Label.Visible = true;
            m_RfEnvelopeTraceGraph.Traces[4].NormalColor = Color.FromArgb(0, 255, 0);//Green
            m_RfEnvelopeTraceGraph.Traces[4].ViewColor = Color.DarkGreen;
            m_RfEnvelopeTraceGraph.Traces[4].On = true;
        }

        private void BindEvents()
        {

            // The "SampleInterval" entry is read as a frequency parameter and shown as IF
            // bandwidth text; it is a different entry from "ActualSampleInterval", which drives
            // the time axis.
            IFrequencyParameter IFBw = (IFrequencyParameter)m_data.SafeGet("SampleInterval");
            this.EventConnectionManager.Add(IFBw, OnIFBwValueChanged);

            this.EventConnectionManager.Add(m_sampleInterval, OnSampleInterval_ValueChanged);
            this.EventConnectionManager.Add(m_ViewPvTNumOfSamples, OnNumOfSamples_ValueChanged);
            this.EventConnectionManager.Add(m_ViewPvTOffset, OnStartOffset_ValueChanged);
            this.EventConnectionManager.Add(m_ViewCurrentMaxPwr, OnMaxPwr_ValueChanged);

            // The dirty-marker handler reads "DirtyMarker" again from the dictionary rather than
            // using this local.
            IBooleanParameter dirty = (IBooleanParameter)m_data.SafeGet("DirtyMarker");
            EventConnectionManager.Add(dirty, OnDirtyMarkerFlag_ValueChanged);

        }



        ///// <summary>
        ///// Clean up any resources being used.
        ///// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Releases the trace resources separately from Dispose; nothing in this class calls it.
        /// </summary>
        public void ReleaseResources()
        {
            this.m_RfEnvelopeTraceGraph.Traces.ReleaseResources();
        }
        #region Windows Generated Code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_RfEnvelopeTraceGraph = new Agilent.SA.Graph.PvTRFEnvelopeGraph();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(496, 288);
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
            this.m_RfEnvelopeTraceGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Etched;
            this.m_RfEnvelopeTraceGraph.DataAsStrings = new string[] {
        ""};
            this.m_RfEnvelopeTraceGraph.DataCount = 6;
            this.m_RfEnvelopeTraceGraph.DataXUnit = "";
            this.m_RfEnvelopeTraceGraph.DataYUnit = "";
            this.m_RfEnvelopeTraceGraph.DebugMask = 0;
            this.m_RfEnvelopeTraceGraph.DebugName = "";
            this.m_RfEnvelopeTraceGraph.DirtyFlag = true;
            this.m_RfEnvelopeTraceGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_RfEnvelopeTraceGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_RfEnvelopeTraceGraph.DrawAltColor = System.Drawing.Color.Red;
            this.m_RfEnvelopeTraceGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.Normal;
            this.m_RfEnvelopeTraceGraph.DrawColor = System.Drawing.Color.FromArgb(255, 255, 0);
            this.m_RfEnvelopeTraceGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.ConnectingLine;
            this.m_RfEnvelopeTraceGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.DrawNone;
            this.m_RfEnvelopeTraceGraph.DrawLineWidth = 0F;
            this.m_RfEnvelopeTraceGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.Normal;
            this.m_RfEnvelopeTraceGraph.DrawShapeSize = 180;
            this.m_RfEnvelopeTraceGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.Normal;
            this.m_RfEnvelopeTraceGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_RfEnvelopeTraceGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.Normal;
            this.m_RfEnvelopeTraceGraph.DrawSymPilotSize = 15F;
            this.m_RfEnvelopeTraceGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.Normal;
            this.m_RfEnvelopeTraceGraph.DrawSymStateSize = 15F;
            this.m_RfEnvelopeTraceGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.Normal;
            this.m_RfEnvelopeTraceGraph.GraticuleOn = true;
            this.m_RfEnvelopeTraceGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_RfEnvelopeTraceGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_RfEnvelopeTraceGraph.GridBorderLineWidth = 2F;
            this.m_RfEnvelopeTraceGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Etched;
            this.m_RfEnvelopeTraceGraph.GridColor = System.Drawing.Color.Gray;
            this.m_RfEnvelopeTraceGraph.GridLineWidth = 1F;
            this.m_RfEnvelopeTraceGraph.GridText = new string[] {
        ""};
            this.m_RfEnvelopeTraceGraph.GridVisible = true;
            this.m_RfEnvelopeTraceGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Semi;
            this.m_RfEnvelopeTraceGraph.GridXMaxDecades = 10;

            this.m_RfEnvelopeTraceGraph.GridXTicks = ((short)(10));
            this.m_RfEnvelopeTraceGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Semi;
            this.m_RfEnvelopeTraceGraph.GridYTicks = ((short)(10));
            this.m_RfEnvelopeTraceGraph.IFBWText = 0;
            this.m_RfEnvelopeTraceGraph.IFFilterTypeText = "---";
            this.m_RfEnvelopeTraceGraph.IsChanged = false;
            this.m_RfEnvelopeTraceGraph.IsCustomerMarker = false;
            this.m_RfEnvelopeTraceGraph.IsKeyTranslateEnable = false;
            this.m_RfEnvelopeTraceGraph.IsRefreshOnChanged = true;
            this.m_RfEnvelopeTraceGraph.Location = new System.Drawing.Point(0, 0);
            this.m_RfEnvelopeTraceGraph.MkrColor = System.Drawing.Color.Red;
            this.m_RfEnvelopeTraceGraph.MkrIsOnDataPoint = true;
            this.m_RfEnvelopeTraceGraph.MkrsCount = 0;
            this.m_RfEnvelopeTraceGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.Diamond;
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
            this.m_RfEnvelopeTraceGraph.SclXDataMax = 10000000;
            this.m_RfEnvelopeTraceGraph.SclXDataMin = 1000000;
            this.m_RfEnvelopeTraceGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.Normal;
            this.m_RfEnvelopeTraceGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Linear;
            this.m_RfEnvelopeTraceGraph.SclYMax = 0;
            this.m_RfEnvelopeTraceGraph.SclYMin = -120;
            this.m_RfEnvelopeTraceGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Normal;
            this.m_RfEnvelopeTraceGraph.SelectedMarker = 1;
            this.m_RfEnvelopeTraceGraph.SelectedTrace = 1;
            this.m_RfEnvelopeTraceGraph.Size = new System.Drawing.Size(496, 288);
            this.m_RfEnvelopeTraceGraph.StartX = 0;
            this.m_RfEnvelopeTraceGraph.StopX = 0;
            this.m_RfEnvelopeTraceGraph.TabIndex = 0;
            this.m_RfEnvelopeTraceGraph.Text = "PvTRFEnvelopeGraph";
            this.m_RfEnvelopeTraceGraph.TimePerSampleText = 0;
            this.m_RfEnvelopeTraceGraph.Title = "";
            this.m_RfEnvelopeTraceGraph.TitleFont = new System.Drawing.Font("Arial", 14F);
            this.m_RfEnvelopeTraceGraph.ValueFont = new System.Drawing.Font("Arial", 14F);
            this.m_RfEnvelopeTraceGraph.YRefLevelBottom = ((double)(0));
            this.m_RfEnvelopeTraceGraph.YRefLevelTop = ((double)(0));
            // 
            // CGsmPvtGraphControl
            // 
            this.Controls.Add(this.m_RfEnvelopeTraceGraph);
            this.Name = "CGsmPvtGraphControl";
            this.Size = new System.Drawing.Size(496, 288);
            this.Controls.SetChildIndex(this.m_RfEnvelopeTraceGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Fills the traces first, then invalidates only the graph itself (false excludes its child
        /// controls) so it repaints with the new data.
        /// </summary>
        public void UpdateResults()
        {
            DrawResultTrace();
            m_RfEnvelopeTraceGraph.Invalidate(false);
        }

        private void DrawResultTrace()
        {
            double startX = 0;
            // The view indices are one-based; a value of 0 would give -1 and an out-of-range
            // index.
            int freqIndex = m_ViewFreqIndex.Value - 1;
            int burstIndex = m_ViewBurstIndex.Value - 1;
            int numOfPoints = m_PvTResultTrace[freqIndex][burstIndex].Value.Length;
            // A trace with zero or one point is skipped, so its earlier data and On state stay as
            // they were.
            if (numOfPoints > 1)
            {
                // Points start at x = 0 and are spaced by the sample interval, whatever StartX is;
                // the point count is passed twice.
                m_RfEnvelopeTraceGraph.Traces[0].Update(startX, m_sampleInterval.Value, m_PvTResultTrace[freqIndex][burstIndex].Value, numOfPoints, numOfPoints);
                m_RfEnvelopeTraceGraph.Traces[0].On = true;
            }
            numOfPoints = m_UpperLimitMaskTrace[freqIndex][burstIndex].Value.Length;
            if (numOfPoints > 1)
            {
                m_RfEnvelopeTraceGraph.Traces[3].Update(startX, m_sampleInterval.Value, m_UpperLimitMaskTrace[freqIndex][burstIndex].Value, numOfPoints, numOfPoints);
                m_RfEnvelopeTraceGraph.Traces[3].On = true;
            }
            numOfPoints = m_LowerLimitMaskTrace[freqIndex][burstIndex].Value.Length;
            if (numOfPoints > 1)
            {
                m_RfEnvelopeTraceGraph.Traces[4].Update(startX, m_sampleInterval.Value, m_LowerLimitMaskTrace[freqIndex][burstIndex].Value, numOfPoints, numOfPoints);
                m_RfEnvelopeTraceGraph.Traces[4].On = true;
            }
        }

        /// <summary>
        /// Replays the handlers with empty arguments so the graph picks up the current values;
        /// OnMaxPwr_ValueChanged is not replayed, so the y range changes only when the max power
        /// does.
        /// </summary>
        protected override void Activate()
        {
            OnIFBwValueChanged(this, null);
            OnNumOfSamples_ValueChanged(this, null);
            OnSampleInterval_ValueChanged(this, null);
            OnStartOffset_ValueChanged(this, null);
            OnDirtyMarkerFlag_ValueChanged(this, EventArgs.Empty);
        }

        private void OnIFBwValueChanged(object sender, EventArgs e)
        {
            // The work is queued with BeginInvoke-style dispatch, so graph properties are set on
            // the control's thread rather than on whichever thread raised the event.
            this.SafeBeginInvoke(delegate
            {
                IFrequencyParameter IFBw = m_data.SafeGet<IFrequencyParameter>("SampleInterval");
                m_RfEnvelopeTraceGraph.IFBWText = IFBw.Value;
                m_RfEnvelopeTraceGraph.Refresh(DrawEngine.RefreshType.Data);
            });
        }
        private void OnNumOfSamples_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                // Example: interval 2e-6 s, offset 50 and 1000 samples give startX 1e-4 s,
                // sweepTime 2e-3 s, StopX 2.1e-3 s and XRange 2e-3 s; StartX itself is not set
                // here.
                double sampleInterval = m_sampleInterval.Value;
                double startX = m_ViewPvTOffset.Value * sampleInterval;
                int numOfSamples = m_ViewPvTNumOfSamples.Value;
                double sweepTime = numOfSamples * sampleInterval;
                double xMax = startX + sweepTime;
                m_RfEnvelopeTraceGraph.StopX = xMax;
                m_RfEnvelopeTraceGraph.XMin = 0;
                m_RfEnvelopeTraceGraph.XRange = sweepTime;

                m_RfEnvelopeTraceGraph.NumOfSamplesText = numOfSamples;
                m_RfEnvelopeTraceGraph.Refresh(DrawEngine.RefreshType.Data);
            });
        }

        private void OnSampleInterval_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                // The only handler that sets StartX, StopX and XRange together, and it also
                // updates the time-per-sample text.
                double sampleInterval = m_sampleInterval.Value;
                m_RfEnvelopeTraceGraph.TimePerSampleText = sampleInterval;
                double startX = m_ViewPvTOffset.Value * sampleInterval;
                m_RfEnvelopeTraceGraph.StartX = startX;
                int numOfSamples = m_ViewPvTNumOfSamples.Value;
                double sweepTime = numOfSamples * sampleInterval;
                double xMax = startX + sweepTime;
                m_RfEnvelopeTraceGraph.StopX = xMax;
                m_RfEnvelopeTraceGraph.XMin = 0;
                m_RfEnvelopeTraceGraph.XRange = sweepTime;
                m_RfEnvelopeTraceGraph.Refresh(DrawEngine.RefreshType.Data);
            });
        }

        /// <summary>
        /// Moving the offset shifts both ends of the axis; XRange is left alone because the sweep
        /// length does not depend on the offset.
        /// </summary>
        private void OnStartOffset_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                double sampleInterval = m_sampleInterval.Value;
                double startX = m_ViewPvTOffset.Value * sampleInterval;
                m_RfEnvelopeTraceGraph.StartX = startX;
                int numOfSamples = m_ViewPvTNumOfSamples.Value;
                double sweepTime = numOfSamples * sampleInterval;
                double xMax = startX + sweepTime;
                m_RfEnvelopeTraceGraph.StopX = xMax;
                m_RfEnvelopeTraceGraph.Refresh(DrawEngine.RefreshType.Data);
            });
        }

        private void OnMaxPwr_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                // Values at or below -990 leave the y axis unchanged.
                if (m_ViewCurrentMaxPwr.Value > -990.0)
                {
                    // Example: -23.4 / 10 = -2.34, the ceiling is -2, and times 10 gives -20, so
                    // the range below becomes -120 to -20.
                    double yRef = Math.Ceiling(m_ViewCurrentMaxPwr.Value / 10) * 10; // Always round up to multiple of 10
                    m_RfEnvelopeTraceGraph.YRef.Value = yRef;
                    m_RfEnvelopeTraceGraph.SetUpYRange(yRef - 100, yRef);
                }
            });

        }

        private void OnDirtyMarkerFlag_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                // The indexer result is cast with as, so if the entry is not a boolean parameter
                // the marker and the display are left untouched.
                IBooleanParameter dirty = m_data["DirtyMarker"] as IBooleanParameter;
                if (dirty != null)
                {
                    m_RfEnvelopeTraceGraph.DirtyMarker.Visible = dirty.Value;
                    m_RfEnvelopeTraceGraph.Invalidate(false);
                }
            });
        }
    }
}
