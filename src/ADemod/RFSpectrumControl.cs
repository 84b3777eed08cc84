/*
 * Shows an RF spectrum on one graph and keeps the graph's frequency span, resolution bandwidth,
 * channel bandwidth and Y range in step with measurement parameters looked up by name in a data
 * dictionary. The constructor builds and styles the graph, attaches twelve markers to its first
 * trace and then calls CreateAdapter. CreateAdapter subscribes a change handler to each parameter
 * it finds and runs every handler once so the graph starts from current values. Activate runs the
 * same handlers again. A separate boolean parameter turns the graph's dirty-marker flag on and off
 * and repaints it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using System.ComponentModel;
using Agilent.SA.Graph;
using Agilent.SA.Utils;
using Agilent.SA.Vsa;
using Agilent.SA.Vsa.Shapes;
using Agilent.SA.Vsa.UI;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.ADemod
{
    using YRefPosition = Agilent.SA.Types.YRefPosition;
    [DesignerCategory("")]
    public partial class RFSpectrumControl : ResultControl
    {
        /// <summary>
        /// The only graph in this control: created in InitializeComponent, registered with the base
        /// class as DefaultGraph, and exposed read-only through ADemodGraph.
        /// </summary>
        private Agilent.SA.Measurements.ADemod.ChpGraph m_aDemodGraph;

        /// <summary>
        /// Dictionary that every parameter below is fetched from by name; it is stored before
        /// CreateAdapter runs, which reads from it.
        /// </summary>
        IDataDictionary m_data = null;
        IFrequencyParameter m_cf = null;
        IFrequencyParameter m_span = null;
        IFrequencyParameter m_rbw = null;
        IFrequencyParameter m_channelBw = null;
        IAmplitudeParameter m_rl = null;
        IRelativeAmplitudeParameter m_scalePDiv = null;
        IEnumParameter m_rlPos = null;
        IBooleanParameter m_dirtyMarker = null;

        SAListParameter<double> m_rfSpectrumX = null;
        SAListParameter<float> m_rfSpectrumY = null;

        /// <summary>
        /// Set to true every time Freq_ValueChanged recomputes the frequency range; nothing in this
        /// class sets it back to false.
        /// </summary>
        public bool SpanChanged = false;

        private System.ComponentModel.Container components = null;

        public RFSpectrumControl(IDataDictionary data)
        {
            InitializeComponent();
            DefaultGraph = m_aDemodGraph;
            m_data = data;

            m_rfSpectrumX = m_data.SafeGet<SAListParameter<double>>("RFSpectrumX");
            m_rfSpectrumY = m_data.SafeGet<SAListParameter<float>>("RFSpectrumY");

            // Every marker reads trace 0. Markers 0 to 10 get reference numbers 2 to 12 and the
            // last marker gets 1, so Markers[0] shows as 2 and Markers[11] shows as 1.
            for (int i = 0; i < 12; i++)
            {
                m_aDemodGraph.Markers[i].TraceData = m_aDemodGraph.Traces[0];
                if (i != 12 - 1)
                    m_aDemodGraph.Markers[i].RefNumber = i + 2; //RefNumber is one-based
                else
                    m_aDemodGraph.Markers[i].RefNumber = 1; //RefNumber is one-based
            }

            // Both readout lines use external formatting, and only the second line gets a fixed
            // unit, dBm, which matches the Y unit conversion set in InitializeComponent.
            m_aDemodGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            m_aDemodGraph.MarkerReadOut.SecondLineText.Unit = "dBm";
            m_aDemodGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
            
            m_aDemodGraph.Annotation.XAxis.X1.FormatType = "G8";
            // Replaces the 18 traces set in InitializeComponent with a single trace, the one every
            // marker was attached to above.
            m_aDemodGraph.NumOfTraces = 1;
            m_aDemodGraph.Traces[0].DrawMode = TraceDrawMode.TriangleListAxisAligned;

            // Runs after the graph setup because its initial handler calls write frequencies,
            // bandwidths and the Y range into the graph.
            CreateAdapter();
        }

        protected override void Activate()
        {
            base.Activate();

            // Re-applies the current parameter values on activation, so the graph does not depend
            // on change events received earlier.
            Freq_ValueChanged(null, null);
            Rbw_ValueChanged(null, null);
            ChannelBw_ValueChanged(null, null);
            RlScale_ValueChanged(null, null);
        }

        /// <summary>
        /// Each parameter whose lookup returns non-null gets its handler registered through
        /// EventConnectionManager. A parameter that is not found is not subscribed. Reference
        /// level, scale per division and reference position share one handler because any of them
        /// changes the Y range.
        /// </summary>
        private void CreateAdapter()
        {
            // Subscribe to events
            m_dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            if (m_dirtyMarker != null)
            {
                EventConnectionManager.Add(m_dirtyMarker, new EventHandler(m_dirtyMarker_ValueChanged));
            }

            m_cf = m_data.SafeGet<IFrequencyParameter>("Center Frequency");
            if (m_cf != null)
            {
                EventConnectionManager.Add(m_cf, new EventHandler(Freq_ValueChanged));
            }

            m_span = m_data.SafeGet<IFrequencyParameter>("Span");
            if (m_span != null)
            {
                EventConnectionManager.Add(m_span, new EventHandler(Freq_ValueChanged));
            }

            m_rbw = m_data.SafeGet<IFrequencyParameter>("Resolution Band Width");
            if (m_rbw != null)
            {
                EventConnectionManager.Add(m_rbw, new EventHandler(Rbw_ValueChanged));
            }

            m_channelBw = m_data.SafeGet<IFrequencyParameter>("ChannelBW");
            if (m_channelBw != null)
            {
                EventConnectionManager.Add(m_channelBw, new EventHandler(ChannelBw_ValueChanged));
            }

            m_rl = m_data.SafeGet<IAmplitudeParameter>("ReferenceLevel1");
            if (m_rl != null)
            {
                EventConnectionManager.Add(m_rl, new EventHandler(RlScale_ValueChanged));
            }

            m_scalePDiv = m_data.SafeGet<IRelativeAmplitudeParameter>("YScalePerDiv1");
            if (m_scalePDiv != null)
            {
                EventConnectionManager.Add(m_scalePDiv, new EventHandler(RlScale_ValueChanged));
            }

            m_rlPos = m_data.SafeGet<IEnumParameter>("YReferencePosition1");
            if (m_rlPos != null)
            {
                EventConnectionManager.Add(m_rlPos, new EventHandler(RlScale_ValueChanged));
            }

            // Initially
            Freq_ValueChanged(null, null);
            Rbw_ValueChanged(null, null);
            ChannelBw_ValueChanged(null, null);
            RlScale_ValueChanged(null, null);
        }

        /// <summary>
        /// The flag copy and repaint run through the graph's SafeBeginInvoke, so the dirty-marker
        /// state shows as soon as that queued call runs.
        /// </summary>
        private void m_dirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            m_aDemodGraph.SafeBeginInvoke(delegate
            {
                m_aDemodGraph.DirtyFlag = m_dirtyMarker.Value;
                m_aDemodGraph.Refresh();
            });
        }

        private void ChannelBw_ValueChanged(object sender, EventArgs e)
        {
             // Copies the channel bandwidth straight into the graph's LineBW with no conversion.
             m_aDemodGraph.LineBW = m_channelBw.Value;
        }

        /// <summary>
        /// Start and stop are centered on the center frequency; a 1 GHz center with a 10 MHz span
        /// gives 995 MHz to 1005 MHz.
        /// </summary>
        private void Freq_ValueChanged(object sender, EventArgs e)
        {
            double cf = m_cf.Value;
            double span = m_span.Value;

            m_aDemodGraph.StartStopFreq = new[] { cf - span / 2, cf + span / 2 };
            this.SpanChanged = true;
        }

        private void Rbw_ValueChanged(object sender, EventArgs e)
        {
            m_aDemodGraph.Rbw = m_rbw.Value;
        }

        private void RlScale_ValueChanged(object sender, EventArgs e)
        {
            // All three values are read on every call, so a change to any one of them rebuilds the
            // whole Y range.
            double rlValue = m_rl.Value;
            double scaleValue = m_scalePDiv.Value;
            Agilent.SA.Types.YRefPosition yRefPos = (YRefPosition)m_rlPos.Value;

            // The reference value is written to YRef before the switch, so it is set even when the
            // position matches none of the cases.
            m_aDemodGraph.YRef.Value = rlValue;
            // The Y range spans ten divisions. With a -10 dBm reference and 10 dB per division,
            // top gives -110 to -10, bottom gives -10 to 90 and center gives -60 to 40. Any other
            // position leaves the range unchanged.
            switch (yRefPos)
            {
                case YRefPosition.TopRef:
                    m_aDemodGraph.SetUpYRange(rlValue - scaleValue * 10, rlValue);
                    break;
                case YRefPosition.BottomRef:
                    m_aDemodGraph.SetUpYRange(rlValue, rlValue + scaleValue * 10);
                    break;
                case YRefPosition.CenterRef:
                    m_aDemodGraph.SetUpYRange(rlValue - scaleValue * 5,
                                              rlValue + scaleValue * 5);
                    break;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_aDemodGraph = new ChpGraph();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Size = new System.Drawing.Size(800, 500);
            // 
            // m_aDemodGraph
            // 
            this.m_aDemodGraph.AllowDrop = true;
            this.m_aDemodGraph.AnnIsLinesTopAuto = true;
            this.m_aDemodGraph.AnnotationOn = true;
            this.m_aDemodGraph.AnnXColor = System.Drawing.Color.White;
            this.m_aDemodGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.NumMinusOneToOne;
            this.m_aDemodGraph.AnnXTitle = "";
            this.m_aDemodGraph.AnnXVisible = false;
            this.m_aDemodGraph.AnnXYIsForeColor = true;
            this.m_aDemodGraph.AnnYColor = System.Drawing.Color.White;
            this.m_aDemodGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.NumMinusOneToOne;
            this.m_aDemodGraph.AnnYTitle = "";
            this.m_aDemodGraph.AnnYVisible = false;
            this.m_aDemodGraph.Attenuation = 0;
            this.m_aDemodGraph.BackColor = System.Drawing.Color.Black;
            this.m_aDemodGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.NoBorder;
            this.m_aDemodGraph.DataAsStrings = new string[] {
        ""};
            this.m_aDemodGraph.DataCount = 18;
            this.m_aDemodGraph.DataXUnit = "";
            this.m_aDemodGraph.DataYUnit = "";
            this.m_aDemodGraph.DebugMask = 0;
            this.m_aDemodGraph.DebugName = "";
            this.m_aDemodGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_aDemodGraph.Dock = DockStyle.Fill;
            this.m_aDemodGraph.DrawAltColor = System.Drawing.Color.Red;
            this.m_aDemodGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.HorizontalBar;
            this.m_aDemodGraph.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_aDemodGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.Overlapped;
            this.m_aDemodGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.Normal;
            this.m_aDemodGraph.DrawLineWidth = 0F;
            this.m_aDemodGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.Dot;
            this.m_aDemodGraph.DrawShapeSize = 180;
            this.m_aDemodGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.Diamond;
            this.m_aDemodGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_aDemodGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.Empty;
            this.m_aDemodGraph.DrawSymPilotSize = 15F;
            this.m_aDemodGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.Empty;
            this.m_aDemodGraph.DrawSymStateSize = 15F;
            this.m_aDemodGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.Dots;
            this.m_aDemodGraph.GraticuleOn = true;
            this.m_aDemodGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_aDemodGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_aDemodGraph.GridBorderLineWidth = 2F;
            this.m_aDemodGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.NoBorder;
            this.m_aDemodGraph.GridColor = System.Drawing.Color.Gray;
            this.m_aDemodGraph.GridLineWidth = 1F;
            this.m_aDemodGraph.GridText = new string[] {
        ""};
            this.m_aDemodGraph.GridVisible = true;
            this.m_aDemodGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.LinearLine;
            this.m_aDemodGraph.GridXMaxDecades = 10;
            this.m_aDemodGraph.GridXTicks = ((short)(10));
            this.m_aDemodGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.LinearLine;
            this.m_aDemodGraph.GridYTicks = ((short)(10));
            this.m_aDemodGraph.IsChanged = false;
            this.m_aDemodGraph.IsCustomerMarker = true;
            this.m_aDemodGraph.IsKeyTranslateEnable = false;
            this.m_aDemodGraph.IsRefreshOnChanged = true;
            this.m_aDemodGraph.Location = new System.Drawing.Point(0, 0);
            this.m_aDemodGraph.MkrColor = System.Drawing.Color.Red;
            this.m_aDemodGraph.MkrIsOnDataPoint = true;
            this.m_aDemodGraph.MkrsCount = 0;
            this.m_aDemodGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.NoShape;
            this.m_aDemodGraph.MkrsIsAnnotVisible = true;
            this.m_aDemodGraph.MkrsIsCustom = true;
            this.m_aDemodGraph.MkrsIsKeyEnable = true;
            this.m_aDemodGraph.MkrsIsMouseEnable = true;
            this.m_aDemodGraph.MkrsLineWidth = 0F;
            this.m_aDemodGraph.MkrVisible = false;
            this.m_aDemodGraph.Name = "m_rfSpectrumGraph";
            this.m_aDemodGraph.NumHDisplayLines = 2;
            this.m_aDemodGraph.NumOfTraces = 18;
            this.m_aDemodGraph.NumPoints = 0;
            this.m_aDemodGraph.Rbw = 0;
            this.m_aDemodGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.LinearXAxis;
            this.m_aDemodGraph.SclXDataMax = 10000000;
            this.m_aDemodGraph.SclXDataMin = 1000000;
            this.m_aDemodGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.Normal;
            this.m_aDemodGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.LinearYAxis;
            this.m_aDemodGraph.SclYMax = 0;
            this.m_aDemodGraph.SclYMin = -120;
            this.m_aDemodGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Normal;
            this.m_aDemodGraph.SelectedMarker = 1;
            this.m_aDemodGraph.SelectedTrace = 1;
            this.m_aDemodGraph.Size = new System.Drawing.Size(800, 500);
            this.m_aDemodGraph.StartFreq = 0D;
            this.m_aDemodGraph.StopFreq = 0D;
            this.m_aDemodGraph.SweepTime = 0D;
            this.m_aDemodGraph.TabIndex = 0;
            this.m_aDemodGraph.Title = "RF Spectrum";
            this.m_aDemodGraph.Vbw = 0D;
            this.m_aDemodGraph.XScale = Agilent.SA.Graph.ScaleType.LinearXAxis;
            this.m_aDemodGraph.YScale = Agilent.SA.Graph.ScaleType.LinearYAxis;
            UnitConversion unitConversion2 = new UnitConversion();
            unitConversion2.CurrentUnit = YUnitType.dBm;
            this.m_aDemodGraph.YUnitConversion = unitConversion2;
            // 
            // m_aDemodGraph - Text Display
            // 
            this.m_aDemodGraph.Annotation.XAxis.Rbw.Name = "RF Res BW";
            this.m_aDemodGraph.Annotation.XAxis.Vbw.Visible = false;
            this.m_aDemodGraph.Annotation.XAxis.SweepTime.Visible = false;

            this.m_aDemodGraph.Title = "RF Spectrum";
            this.m_aDemodGraph.ViewSize = 4;
            // 
            // RFSpectrumControl
            // 
            this.Controls.Add(this.m_aDemodGraph);
            this.Name = "RFSpectrumControl";
            this.Size = new System.Drawing.Size(800, 500);
            this.Controls.SetChildIndex(this.m_aDemodGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Gives callers direct access to the graph, for example to markers or trace data, without
        /// going through this control.
        /// </summary>
        public ChpGraph ADemodGraph
        {
            get { return m_aDemodGraph; }
        }
    }
}
