/*
 * Mirrors measurement settings and TOI results from a shared data dictionary onto a hosted
 * ToiGraph. The constructor looks up each parameter by key and connects a handler to it. Each
 * handler wraps its graph update in a delegate and queues it with ControlsHelper.SafeBeginInvoke,
 * so the graph is changed on the UI thread. Activate calls most handlers directly, so the graph
 * shows the values already in the dictionary. The frequency offset set through FreqOff is kept in
 * a field and subtracted from the tone frequencies before they are plotted.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Agilent.SA.Types;
using Agilent.SA.Graph.DrawEngine;


namespace Agilent.SA.Measurements.Toi
{
    [System.ComponentModel.DesignerCategory("")]
    public class GraphControl : Agilent.SA.Application.Controls.ResultControl
    {
        private IDataDictionary m_data;
        private ToiResults m_toiResults;
        private IFrequencyParameter m_cf;
        private IFrequencyParameter m_span;
        private IFrequencyParameter m_rbw;
        private IFrequencyParameter m_vbw;
        private IAmplitudeParameter m_rl;
        private IRelativeAmplitudeParameter m_scalePDiv;
        private IEnumParameter m_rlPos;
        private ITimeParameter m_sweepTime;
        private IBooleanParameter m_dirty;
        /// <summary>
        /// Last value written through FreqOff, or zero if it was never set;
        /// ToiResults_ResultsComplete subtracts it from every tone frequency.
        /// </summary>
        private double m_freqOffset = 0;
        private IDoubleParameter m_trigLevelLine;
        private IEnumParameter m_trigSource;
        private IBooleanParameter m_graticule;

        private bool m_graphDirty = false;

        public GraphControl(IDataDictionary dictionary)
        {

            InitializeComponent();

            m_data = dictionary;
            // The constructor uses the results object right away to attach its two events, so the
            // "Metrics" entry must already be in the dictionary.
            m_toiResults = m_data.SafeGet<ToiResults>("Metrics");
            m_toiResults.TraceUpdated += new EventHandler(ToiResults_TraceUpdated);
            m_toiResults.ResultsComplete += new EventHandler(ToiResults_ResultsComplete);

            // Center frequency and span both go to CfSpan_ValueChanged, because the X range needs
            // both values.
            m_cf = m_data["Center Frequency UI"] as IFrequencyParameter;
            EventConnectionManager.Add(m_cf, CfSpan_ValueChanged);

            m_rbw = m_data["Resolution Band Width"] as IFrequencyParameter;
            EventConnectionManager.Add(m_rbw, Rbw_ValueChanged);

            m_vbw = m_data["Video Bandwidth"] as IFrequencyParameter;
            EventConnectionManager.Add(m_vbw, Vbw_ValueChanged);

            m_rl = m_data["YRefValue"] as IAmplitudeParameter;
            EventConnectionManager.Add(m_rl, RlScale_ValueChanged);
            // Reference level, reference position and scale per division share one handler,
            // because the Y range is computed from all three.
            m_rlPos = m_data["YReferencePosition"] as IEnumParameter;
            EventConnectionManager.Add(m_rlPos, RlScale_ValueChanged);
            m_scalePDiv = m_data["YScalePerDiv"] as IRelativeAmplitudeParameter;
            EventConnectionManager.Add(m_scalePDiv, RlScale_ValueChanged);

            m_span = m_data["Span"] as IFrequencyParameter;
            EventConnectionManager.Add(m_span, CfSpan_ValueChanged);

            m_sweepTime = m_data["Sweep Time"] as ITimeParameter;
            EventConnectionManager.Add(m_sweepTime, SweepTime_ValueChanged);

            m_dirty = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            EventConnectionManager.Add(m_dirty, DirtyMarkerChanged);

            // Set up a trigger line for video triggering
            m_trigLevelLine = m_data.SafeGet<IDoubleParameter>("Video Trigger Level");
            m_trigSource = m_data.SafeGet<IEnumParameter>("TriggerSource");
            // Level and source share a handler, because the source decides whether the level line
            // is drawn at all.
            EventConnectionManager.Add(m_trigLevelLine, TriggerLevelChanged);
            EventConnectionManager.Add(m_trigSource, TriggerLevelChanged);

            m_graticule = m_data.SafeGet<IBooleanParameter>("GraticuleState");
            EventConnectionManager.Add(m_graticule, GraticuleStateChanged);
        }

        /// <summary>
        /// The handlers ignore their arguments, so passing nulls pushes the current dictionary
        /// values onto the graph. DirtyMarkerChanged and ToiResults_TraceUpdated are not replayed
        /// here.
        /// </summary>
        protected override void Activate()
        {
            base.Activate();
            // Force updates based on dictionary contents

            CfSpan_ValueChanged(null, null);
            RlScale_ValueChanged(null, null);
            Rbw_ValueChanged(null, null);
            SweepTime_ValueChanged(null, null);
            Vbw_ValueChanged(null, null);
            ToiResults_ResultsComplete(null, null);
            TriggerLevelChanged(null, null);
            GraticuleStateChanged(null, null);
        }

        public ToiGraph ToiGraph
        {
            get { return m_toiGraph; }
        }

        private void DirtyMarkerChanged(object sender, EventArgs e)
        {
            MethodInvoker doIt = delegate
            {
                m_toiGraph.DirtyMarker.Visible = m_dirty.Value;
                m_graphDirty = true;
            };
            ControlsHelper.SafeBeginInvoke(m_toiGraph, doIt);
        }

        private void SweepTime_ValueChanged(object sender, EventArgs e)
        {
            MethodInvoker doIt = delegate
            {
                m_toiGraph.SweepTime = m_sweepTime.Value;
            };
            ControlsHelper.SafeBeginInvoke(m_toiGraph, doIt);
        }

        private void Vbw_ValueChanged(object sender, EventArgs e)
        {
            MethodInvoker doIt = delegate
            {
                m_toiGraph.Vbw = m_vbw.Value;
            };
            ControlsHelper.SafeBeginInvoke(m_toiGraph, doIt);
        }

        private void TriggerLevelChanged(object sender, EventArgs e)
        {
            MethodInvoker doIt = delegate
            {
                // If the Trigger Source is Video, display the line. If not, hide it.
                bool isVideoTrigger = (TriggerSource)(int)m_trigSource.Value == TriggerSource.Video;
                if (isVideoTrigger)
                {
                    // The line is drawn at the Video Trigger Level value.
                    m_toiGraph.SetVideoTriggerLevel(m_trigLevelLine.Value);
                }
                else
                {
                    // NaN is the level passed when the trigger source is not video.
                    m_toiGraph.SetVideoTriggerLevel(Double.NaN);
                }
            };
            ControlsHelper.SafeBeginInvoke(m_toiGraph, doIt);
        }

        private void GraticuleStateChanged(object sender, EventArgs e)
        {
            MethodInvoker doIt = delegate
            {
                m_toiGraph.GraticuleOn = m_graticule.Value;
            };
            ControlsHelper.SafeBeginInvoke(m_toiGraph, doIt);
        }

        /// <summary>
        /// Write-only. The offset goes to the graph and is also stored, because the tone positions
        /// in ToiResults_ResultsComplete are shifted by it.
        /// </summary>
        public double FreqOff
        {
            set
            {
                m_toiGraph.FreqOff = value;
                m_freqOffset = value;
            }
        }

        public double RflOff
        {
            set
            {
                m_toiGraph.RflOff = value;
            }
        }

        private void ToiResults_TraceUpdated(object sender, EventArgs e)
        {
            MethodInvoker doIt = delegate
            {
                // Replaces the first of the 18 traces set up in InitializeComponent with the
                // latest X and Y arrays from the results.
                m_toiGraph.Traces[0].Update(m_toiResults.X, m_toiResults.Y);
                m_graphDirty = true;
            };
            ControlsHelper.SafeBeginInvoke(m_toiGraph, doIt);
        }

        private void ToiResults_ResultsComplete(object sender, EventArgs e)
        {
            MethodInvoker doIt = delegate
            {
                // Indexes 0 through 3 are read below, so the tone array needs at least four
                // entries. For example, with an offset of 1e6, a tone at 100e6 is plotted at 99e6.
                ToiResults.ToneData[] tone = m_toiResults.Tone;

                if (m_toiResults.ZeroSpan)  // Zero span
                {
                    // Draw a rectangle on the graph
                    m_toiGraph.Rectangles(tone[0].Frequency - m_freqOffset, tone[0].Amplitude, tone[3].Frequency - m_freqOffset, tone[3].Amplitude);
                }
                else  // Not zero span
                {
                    // Delete any rectangles on the graph
                    m_toiGraph.Rectangles();
                }

                // The four tone peaks are passed as frequency and amplitude pairs, each shifted by
                // the stored offset.
                m_toiGraph.SetPeaks(
                    tone[0].Frequency - m_freqOffset, tone[0].Amplitude,
                    tone[1].Frequency - m_freqOffset, tone[1].Amplitude,
                    tone[2].Frequency - m_freqOffset, tone[2].Amplitude,
                    tone[3].Frequency - m_freqOffset, tone[3].Amplitude);

                m_graphDirty = true;
            };
            ControlsHelper.SafeBeginInvoke(m_toiGraph, doIt);
        }

        private void CfSpan_ValueChanged(object sender, EventArgs e)
        {
            MethodInvoker doIt = delegate()
            {
                // The range is centered on cf and spans the full span. For example, cf 1e9 and
                // span 10e6 give 995e6 to 1005e6. A zero span gives the same value for both ends.
                m_toiGraph.SetUpXRange(m_cf.Value - m_span.Value / 2.0, m_cf.Value + m_span.Value / 2.0);
                m_graphDirty = true;
            };
            // The delegate is queued on the thread that owns this control.
            ControlsHelper.SafeBeginInvoke(this, doIt);
        }

        private void Rbw_ValueChanged(object sender, EventArgs e)
        {
            MethodInvoker doIt = delegate
            {
                m_toiGraph.Rbw = m_rbw.Value;
            };
            ControlsHelper.SafeBeginInvoke(this, doIt);
        }

        private void RlScale_ValueChanged(object sender, EventArgs e)
        {
            MethodInvoker doit = delegate
            {
                double rl = m_rl.Value;
                double scaleDiv = m_scalePDiv.Value;
                YRefPosition yRefPos = (YRefPosition)(int)m_rlPos.Value;

                // Ten divisions are shown in every case. With rl -10 and 10 per division, Top
                // gives -110 to -10, Center gives -60 to 40 and Bottom gives -10 to 90. Any other
                // position leaves the range as it was, but RefLevel below is still updated.
                switch (yRefPos)
                {
                    case YRefPosition.Top:
                        m_toiGraph.SetUpYRange(rl - scaleDiv * 10, rl);
                        break;

                    case YRefPosition.Center:
                        m_toiGraph.SetUpYRange(rl - scaleDiv * 5, rl + scaleDiv * 5);
                        break;

                    case YRefPosition.Bottom:
                        m_toiGraph.SetUpYRange(rl, rl + scaleDiv * 10);
                        break;
                }
                // The graph gets the parameter's formatted text, not the number.
                m_toiGraph.RefLevel = m_rl.FormattedValue;
            };
            ControlsHelper.SafeBeginInvoke(this, doit);
        }


        /// <summary>
        /// Removing the two results handlers stops the results object from calling into this
        /// control after disposal. The removal works because delegates with the same target and
        /// method compare equal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                if (m_toiResults != null)
                {
                    m_toiResults.TraceUpdated -= new EventHandler(ToiResults_TraceUpdated);
                    m_toiResults.ResultsComplete -= new EventHandler(ToiResults_ResultsComplete);
                }
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_toiGraph = new Agilent.SA.Measurements.Toi.ToiGraph();
            this.SuspendLayout();
            // 
            // m_toiGraph
            // 
            this.m_toiGraph.AllowDrop = true;
            this.m_toiGraph.AnnIsLinesTopAuto = false;
            this.m_toiGraph.AnnotationOn = true;
            this.m_toiGraph.AnnXColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.White));
            this.m_toiGraph.AnnXNumberType = ((Xsa.Presentation.DrawEngineBase.NumberType)(Agilent.SA.Graph.DrawEngine.NumberType.Auto));
            this.m_toiGraph.AnnXTitle = "";
            this.m_toiGraph.AnnXVisible = false;
            this.m_toiGraph.AnnXYIsForeColor = true;
            this.m_toiGraph.AnnYColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.White));
            this.m_toiGraph.AnnYNumberType = ((Xsa.Presentation.DrawEngineBase.NumberType)(Agilent.SA.Graph.DrawEngine.NumberType.Auto));
            this.m_toiGraph.AnnYTitle = "";
            this.m_toiGraph.AnnYVisible = false;
            this.m_toiGraph.BackColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Black));
            this.m_toiGraph.BorderStyle = ((Xsa.Presentation.DrawEngineBase.BorderType)(Agilent.SA.Graph.DrawEngine.BorderType.None));
            this.m_toiGraph.DataAsStrings = new string[] {
        ""};
            this.m_toiGraph.DataCount = 18;
            this.m_toiGraph.DataXUnit = "";
            this.m_toiGraph.DataYUnit = "";
            this.m_toiGraph.DebugMask = 0;
            this.m_toiGraph.DebugName = "";
            this.m_toiGraph.DirtyMarkerFont = null;
            this.m_toiGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_toiGraph.DrawAltColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.FromArgb(255, 0, 0)));
            this.m_toiGraph.DrawBarType = ((Xsa.Presentation.DrawEngineBase.BarDrawType)(Agilent.SA.Graph.DrawEngine.BarDrawType.BarNone));
            this.m_toiGraph.DrawColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.FromArgb(255, 255, 0)));
            this.m_toiGraph.DrawGraphType = ((Xsa.Presentation.DrawEngineBase.GraphDrawType)(Agilent.SA.Graph.DrawEngine.GraphDrawType.Trace));
            this.m_toiGraph.DrawLimit = ((Xsa.Presentation.DrawEngineBase.DrawLimitType)(Agilent.SA.Graph.DrawEngine.DrawLimitType.LimitOff));
            this.m_toiGraph.DrawLineWidth = 0F;
            this.m_toiGraph.DrawPointType = ((Xsa.Presentation.DrawEngineBase.PointDrawType)(Agilent.SA.Graph.DrawEngine.PointDrawType.PointLine));
            this.m_toiGraph.DrawShapeSize = 180;
            this.m_toiGraph.DrawShapeType = ((Xsa.Presentation.DrawEngineBase.ShapeDrawType)(Agilent.SA.Graph.DrawEngine.ShapeDrawType.ShapeFill));
            this.m_toiGraph.DrawSymColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Lime));
            this.m_toiGraph.DrawSymPilotShape = ((Xsa.Presentation.DrawEngineBase.StateType)(Agilent.SA.Graph.DrawEngine.StateType.SquareState));
            this.m_toiGraph.DrawSymPilotSize = 15F;
            this.m_toiGraph.DrawSymStateShape = ((Xsa.Presentation.DrawEngineBase.StateType)(Agilent.SA.Graph.DrawEngine.StateType.SquareState));
            this.m_toiGraph.DrawSymStateSize = 15F;
            this.m_toiGraph.DrawSymType = ((Xsa.Presentation.DrawEngineBase.SymbolDrawType)(Agilent.SA.Graph.DrawEngine.SymbolDrawType.SymbolNone));
            this.m_toiGraph.GraticuleOn = true;
            this.m_toiGraph.GridBackColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Black));
            this.m_toiGraph.GridBorderColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Gray));
            this.m_toiGraph.GridBorderLineWidth = 2F;
            this.m_toiGraph.GridBorderStyle = ((Xsa.Presentation.DrawEngineBase.BorderType)(Agilent.SA.Graph.DrawEngine.BorderType.None));
            this.m_toiGraph.GridColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Gray));
            this.m_toiGraph.GridLineWidth = 1F;
            this.m_toiGraph.GridText = new string[] {
        ""};
            this.m_toiGraph.GridVisible = true;
            this.m_toiGraph.GridXLineType = ((Xsa.Presentation.DrawEngineBase.GridDrawType)(Agilent.SA.Graph.DrawEngine.GridDrawType.Dot_line));
            this.m_toiGraph.GridXMaxDecades = 10.0D;
            this.m_toiGraph.GridXTicks = ((short)(10));
            this.m_toiGraph.GridYLineType = ((Xsa.Presentation.DrawEngineBase.GridDrawType)(Agilent.SA.Graph.DrawEngine.GridDrawType.Dot_line));
            this.m_toiGraph.GridYTicks = ((short)(10));
            this.m_toiGraph.IsChanged = false;
            this.m_toiGraph.IsCustomerMarker = false;
            this.m_toiGraph.IsKeyTranslateEnable = false;
            this.m_toiGraph.IsRefreshOnChanged = true;
            this.m_toiGraph.Location = new System.Drawing.Point(0, 0);
            this.m_toiGraph.MkrColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Red));
            this.m_toiGraph.MkrIsOnDataPoint = true;
            this.m_toiGraph.MkrsCount = ((uint)(0u));
            this.m_toiGraph.MkrShape = ((Xsa.Presentation.DrawEngineBase.MkrShapeType)(Agilent.SA.Graph.DrawEngine.MkrShapeType.FlagShapeInverted));
            this.m_toiGraph.MkrsIsCustom = true;
            this.m_toiGraph.MkrVisible = false;
            this.m_toiGraph.Name = "m_toiGraph";
            this.m_toiGraph.NumHDisplayLines = 2;
            this.m_toiGraph.NumOfTraces = ((uint)(18u));
            this.m_toiGraph.SclXCoordinate = ((Xsa.Presentation.DrawEngineBase.XCoordType)(Agilent.SA.Graph.DrawEngine.XCoordType.linear));
            this.m_toiGraph.SclXDataMax = 10000000D;
            this.m_toiGraph.SclXDataMin = 1000000D;
            this.m_toiGraph.SclXStyle = ((Xsa.Presentation.DrawEngineBase.XAxisType)(Agilent.SA.Graph.DrawEngine.XAxisType.AutoXAxis));
            this.m_toiGraph.SclYCoordinate = ((Xsa.Presentation.DrawEngineBase.YCoordType)(Agilent.SA.Graph.DrawEngine.YCoordType.linear));
            this.m_toiGraph.SclYMax = 0;
            this.m_toiGraph.SclYMin = -120;
            this.m_toiGraph.SclYStyle = ((Xsa.Presentation.DrawEngineBase.YAxisType)(Agilent.SA.Graph.DrawEngine.YAxisType.AutoYAxis));
            this.m_toiGraph.SelectedMarker = ((uint)(1u));
            this.m_toiGraph.SelectedTrace = ((uint)(1u));
            this.m_toiGraph.Size = new System.Drawing.Size(150, 150);
            this.m_toiGraph.TabIndex = 1;
            this.m_toiGraph.Title = "";
            this.m_toiGraph.TitleFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.m_toiGraph.ValueFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            // 
            // GraphControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_toiGraph);
            this.Name = "GraphControl";
            this.Controls.SetChildIndex(this.m_toiGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Created in InitializeComponent, which the constructor calls before it connects any
        /// handler, so the handlers can use it.
        /// </summary>
        private ToiGraph m_toiGraph;

        #endregion
    }
}
