/*
 * Shows a monitor-spectrum measurement's traces on a spectral graph and keeps the graph's axes,
 * annotations and trace labels in step with parameters from the measurement's data dictionary. The
 * constructor looks up each parameter by name and subscribes a handler to it. It then fills in the
 * frequency span, Y range and labels once. Each change handler defers its graph work through
 * ControlsHelper.SafeBeginInvoke. The bandwidth and sweep handlers read the stored parameters
 * rather than their arguments, which is why Activate can replay them with null arguments. Trace
 * data arrives separately: UpdateView passes three per-trace callbacks to
 * MonitorSpectrumTraceUpdateUtil and then refreshes the whole graph.
 */
namespace Agilent.SA.Measurements.MonitorSpectrum
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Keysight.SA.Data;

    using Agilent.SA.Spectrum;
    using Agilent.SA.Application.Controls;
    using Agilent.SA.Graph;
    using Agilent.SA.Graph.DrawEngine;
    using Agilent.SA.Types;
    using Agilent.SA.Utils;
    using Agilent.SA.Application.ResourceCatalog;
    using Agilent.SA.GPSA.Rules;

    [DesignerCategory("")]
    public class SpectrumResultControl : ResultControl
    {
        /// <summary>
        /// Number of traces whose detector, update and visible parameters are subscribed in the
        /// constructor; the span buffer array and the label loops are sized by
        /// MonitorSpecMeasurement.TRACE_NUM instead.
        /// </summary>
        private const int TRACE_NUM = 3;

        private SpectralGraph m_spectralGraph;
        private MonitorSpecMeasurement m_monitorSpecMeas;
        private Agilent.SA.InstInterfaces.IDataDictionary m_data;

        /// <summary>
        /// One slot per trace, sized by MonitorSpecMeasurement.TRACE_NUM; ReleaseResources sets
        /// every slot back to null.
        /// </summary>
        private Agilent.Common.MemoryManager.SpannedArray<float>[] m_traceSpanned;
        /// <summary>
        /// Per-trace float lists from the dictionary's "ResultTraceArray" entry; UpdateTrace and
        /// UpdateTraceWithOnePoint index it by trace number and pass its current value to the
        /// graph.
        /// </summary>
        private Keysight.SA.Data.SAListParameterArray<float> m_traceArray = null;
        /// <summary>
        /// Its value is mirrored onto the graph's DirtyMarker visibility.
        /// </summary>
        private IBooleanParameter m_dirtyFlag;
        
        /// <summary>
        /// Read together by SetStartAndStopFreq, so a change to either one recomputes both ends of
        /// the X axis.
        /// </summary>
        private IFrequencyParameter m_centerFrequency, m_span;

        // VBW
        private IFrequencyParameter m_videoBw;
        private IBooleanParameter m_videoBwAuto;

        // RBW
        private IFrequencyParameter m_resBw;
        private IBooleanParameter m_resBwAuto;

        // SWEEPTIME
        private ITimeParameter m_sweepTime;
        private IBooleanParameter m_sweepTimeAuto;
        // MEAS SWEEP TYPE
        private IEnumParameter m_sweepTypeUI;

        // YRef
        private IAmplitudeParameter m_yReference;
        private IRelativeAmplitudeParameter m_yScalePerDiv;
        private IEnumParameter m_yRefPosition;

        /// <summary>
        /// Indexed by trace number: the update flag drives label refresh and the trace's ViewMode,
        /// and the visible flag drives the trace's On state.
        /// </summary>
        private IBooleanParameterArray m_traceUpdateArray, m_traceVisibleArray;

        private IIntParameterArray m_numValidBucketArray;

        private IBooleanParameter m_autoScaling;
        /// <summary>
        /// Copied into the graph's SelectedTrace whenever it changes.
        /// </summary>
        private IIntParameter m_selectedTrace;

        private System.ComponentModel.Container components;

        /// <summary>
        /// Every parameter lookup must come before the calls at the end, because
        /// SetStartAndStopFreq, SetYAxis and SetDetectorNameToTraceLabel dereference these fields;
        /// moving those calls up would hit null fields.
        /// </summary>
        public SpectrumResultControl(MonitorSpecMeasurement meas)
            : base(meas.DataDictionary)
        {
            InitializeComponent();
            #region Minor clean up

            // Hides the reference offset, frequency offset and Y center annotations, which nothing
            // in this class drives.
            this.m_spectralGraph.RefOffset.Visible = false;
            this.m_spectralGraph.Annotation.XAxis.FreqOffset.Visible = false;
            this.m_spectralGraph.YCenter.Visible = false;
            #endregion
            
            this.m_spectralGraph.DirtyMarker.TextColor = Color.Yellow;
            // Registers this graph as the base control's default graph.
            base.DefaultGraph = m_spectralGraph;
            this.m_monitorSpecMeas = meas;
            this.m_data = meas.DataDictionary;
            this.m_traceSpanned = new Agilent.Common.MemoryManager.SpannedArray<float>[MonitorSpecMeasurement.TRACE_NUM];

            // Event configuration
            #region Define real time change event
            this.m_centerFrequency = this.m_data["Center Frequency"] as IFrequencyParameter;
            EventConnectionManager.Add(m_centerFrequency, m_centerFrequency_ValueChanged);
            this.m_span = this.m_data["Span"] as IFrequencyParameter;
            EventConnectionManager.Add(m_span, m_span_ValueChanged);
            
            // Connect the m_videoBW to the annotation in the SpectralGraph class so that
            // it gets updated properly
            m_videoBw = this.m_data["Video Bandwidth"] as IFrequencyParameter;
            EventConnectionManager.Add(m_videoBw, VideoBw_ValueChanged);
            this.m_videoBwAuto = this.m_data["Video Bandwidth Auto"] as IBooleanParameter;
            EventConnectionManager.Add(m_videoBwAuto, VideoBwAuto_ValueChanged);
            
            // Connect parameters to the resolution bandwidth of the spectral graph
            this.m_resBw = this.m_data["Resolution Band Width"] as IFrequencyParameter;
            EventConnectionManager.Add(m_resBw, ResBw_ValueChanged);
            this.m_resBwAuto = this.m_data["Resolution Bandwidth Auto"] as IBooleanParameter;
            EventConnectionManager.Add(m_resBwAuto, ResBwAuto_ValueChanged);
            
            // Connect parameters to the sweep time of the spectral graph
            this.m_sweepTime = this.m_data["Sweep Time"] as ITimeParameter;
            EventConnectionManager.Add(m_sweepTime, SweepTime_ValueChanged);
            this.m_sweepTimeAuto = this.m_data["Sweep Time Auto"] as IBooleanParameter;
            EventConnectionManager.Add(m_sweepTimeAuto, SweepTimeAuto_SweepType_ValueChanged);
            this.m_sweepTypeUI = this.m_data["MeasSweepTypeUI"] as IEnumParameter;
            EventConnectionManager.Add(m_sweepTypeUI, SweepTimeAuto_SweepType_ValueChanged);

            // A detector change rewrites the trace labels; DetectorArray is fetched from the
            // dictionary on each access.
            for (int i = 0; i < TRACE_NUM; i++)
            {
                EventConnectionManager.Add(this.DetectorArray[i], DetectorArray_ValueChanged);
            }
            // Connect the reference parameters to the event handler
            this.m_yReference = this.m_data["YRefValue"] as IAmplitudeParameter;
            EventConnectionManager.Add(this.m_yReference, YAxisRelatedData_ValueChanged);
            this.m_yScalePerDiv = this.m_data["YScalePerDiv"] as IRelativeAmplitudeParameter;
            EventConnectionManager.Add(this.m_yScalePerDiv, YAxisRelatedData_ValueChanged);
            this.m_yRefPosition = this.m_data["YRefPosition"] as IEnumParameter;
            EventConnectionManager.Add(this.m_yRefPosition, YAxisRelatedData_ValueChanged);
            this.m_dirtyFlag = this.m_data["DirtyMarker"] as IBooleanParameter;
            EventConnectionManager.Add(m_dirtyFlag, m_dirtyFlag_ValueChanged);
            
            this.m_autoScaling = this.m_data[NameStrings.AutoScale] as IBooleanParameter;
            this.m_selectedTrace = (IIntParameter)this.m_data.NullCheck(NameStrings.SelectedTrace);
            EventConnectionManager.Add(m_selectedTrace, m_selectedTrace_ValueChanged);

            this.m_traceArray = (SAListParameterArray<float>)this.m_data.SafeGet<SAListParameterArray<float>>("ResultTraceArray");
            this.m_numValidBucketArray = this.m_data[NameStrings.NumValidBucket] as IIntParameterArray;
            this.m_traceUpdateArray = this.m_data[NameStrings.TraceUpdateArray] as IBooleanParameterArray;
            this.m_traceVisibleArray = this.m_data[NameStrings.TraceVisibleArray] as IBooleanParameterArray;
            // All update flags share one handler, and all visible flags share another; the
            // handlers recover the trace index from the parameter's Key.
            for (int i = 0; i < TRACE_NUM; i++)
            {
                EventConnectionManager.Add(m_traceUpdateArray[i], OnTraceUpdateChanged);
                EventConnectionManager.Add(m_traceVisibleArray[i], OnTraceVisibleChanged);
            }
            #endregion

            // Initialize all fields
            SetStartAndStopFreq();
            SetYAxis();
            this.m_spectralGraph.DirtyMarker.Visible = true;
            for (int i = 0; i < MonitorSpecMeasurement.TRACE_NUM; i++)
            {
                this.m_spectralGraph.Traces[i].Label.Visible = true;
            }

            // Labels are written only for traces whose update flag is already set.
            SetDetectorNameToTraceLabel();

            #region Dim the traces - system convention
            // Each color channel is halved with integer division; for example, yellow (255,255,0)
            // becomes (127,127,0).
            this.m_spectralGraph.Traces[0].ViewColor = Color.FromArgb(Color.Yellow.R / 2, Color.Yellow.G / 2, Color.Yellow.B / 2);
            this.m_spectralGraph.Traces[1].ViewColor = Color.FromArgb(Color.Cyan.R / 2, Color.Cyan.G / 2, Color.Cyan.B / 2);
            this.m_spectralGraph.Traces[2].ViewColor = Color.FromArgb(Color.Magenta.R / 2, Color.Magenta.G / 2, Color.Magenta.B / 2);
            #endregion
        }

        /// <summary>
        /// Disposes the designer container only on an explicit Dispose, not from a finalizer path.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Replays the bandwidth and sweep-time handlers with null arguments so their annotations
        /// match the current parameter values; this works because those handlers ignore sender and
        /// args. The frequency, Y axis and label handlers are not replayed here.
        /// </summary>
        protected override void Activate()
        {
            base.Activate();
            this.VideoBw_ValueChanged(this, null);
            this.VideoBwAuto_ValueChanged(this, null);
            this.ResBw_ValueChanged(this, null);
            this.ResBwAuto_ValueChanged(this, null);
            this.SweepTime_ValueChanged(this, null);
            this.SweepTimeAuto_SweepType_ValueChanged(this, null);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_spectralGraph = new global::Agilent.SA.Spectrum.SpectralGraph();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(497, 443);
            // 
            // m_spectralGraph
            // 
            this.m_spectralGraph.AllowDrop = true;
            this.m_spectralGraph.AnnIsLinesTopAuto = true;
            this.m_spectralGraph.AnnotationOn = true;
            this.m_spectralGraph.AnnXColor = System.Drawing.Color.White;
            this.m_spectralGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Custom;
            this.m_spectralGraph.AnnXTitle = "";
            this.m_spectralGraph.AnnXVisible = false;
            this.m_spectralGraph.AnnXYIsForeColor = true;
            this.m_spectralGraph.AnnYColor = System.Drawing.Color.White;
            this.m_spectralGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Custom;
            this.m_spectralGraph.AnnYTitle = "";
            this.m_spectralGraph.AnnYVisible = false;
            this.m_spectralGraph.Attenuation = 0;
            this.m_spectralGraph.BackColor = System.Drawing.Color.Black;
            this.m_spectralGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Line;
            this.m_spectralGraph.DataAsStrings = new string[] {
        ""};
            this.m_spectralGraph.DataCount = 6;
            this.m_spectralGraph.DataXUnit = "";
            this.m_spectralGraph.DataYUnit = "";
            this.m_spectralGraph.DebugMask = 0;
            this.m_spectralGraph.DebugName = "";
            this.m_spectralGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_spectralGraph.DrawAltColor = System.Drawing.Color.Yellow;
            this.m_spectralGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.Original;
            this.m_spectralGraph.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_spectralGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.Mask;
            this.m_spectralGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.None;
            this.m_spectralGraph.DrawLineWidth = 0F;
            this.m_spectralGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.None;
            this.m_spectralGraph.DrawShapeSize = 180;
            this.m_spectralGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.Bracket;
            this.m_spectralGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_spectralGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.Box;
            this.m_spectralGraph.DrawSymPilotSize = 15F;
            this.m_spectralGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.Box;
            this.m_spectralGraph.DrawSymStateSize = 15F;
            this.m_spectralGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.State;
            this.m_spectralGraph.GraticuleOn = true;
            this.m_spectralGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_spectralGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_spectralGraph.GridBorderLineWidth = 2F;
            this.m_spectralGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Line;
            this.m_spectralGraph.GridColor = System.Drawing.Color.Gray;
            this.m_spectralGraph.GridLineWidth = 1F;
            this.m_spectralGraph.GridText = new string[] {
        ""};
            this.m_spectralGraph.GridVisible = true;
            this.m_spectralGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Dot;
            this.m_spectralGraph.GridXMaxDecades = 10;
            this.m_spectralGraph.GridXTicks = ((short)(10));
            this.m_spectralGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Dot;
            this.m_spectralGraph.GridYTicks = ((short)(10));
            this.m_spectralGraph.IsChanged = false;
            this.m_spectralGraph.IsCustomerMarker = true;
            this.m_spectralGraph.IsKeyTranslateEnable = false;
            this.m_spectralGraph.IsRefreshOnChanged = true;
            this.m_spectralGraph.Location = new System.Drawing.Point(0, 0);
            this.m_spectralGraph.MkrColor = System.Drawing.Color.Red;
            this.m_spectralGraph.MkrIsOnDataPoint = true;
            this.m_spectralGraph.MkrsCount = 0;
            this.m_spectralGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.Triangle;
            this.m_spectralGraph.MkrsIsAnnotVisible = true;
            this.m_spectralGraph.MkrsIsCustom = true;
            this.m_spectralGraph.MkrsIsKeyEnable = true;
            this.m_spectralGraph.MkrsIsMouseEnable = true;
            this.m_spectralGraph.MkrsLineWidth = 0F;
            this.m_spectralGraph.MkrVisible = false;
            this.m_spectralGraph.Name = "m_spectralGraph";
            this.m_spectralGraph.NumHDisplayLines = 2;
            this.m_spectralGraph.NumPoints = 0;
            this.m_spectralGraph.Rbw = 0;
            this.m_spectralGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.Linear;
            this.m_spectralGraph.SclXDataMax = 10000000;
            this.m_spectralGraph.SclXDataMin = 1000000;
            this.m_spectralGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.Scale;
            this.m_spectralGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Linear;
            this.m_spectralGraph.SclYMax = 0D;
            this.m_spectralGraph.SclYMin = -120D;
            this.m_spectralGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Scale;
            this.m_spectralGraph.SelectedMarker = 1;
            this.m_spectralGraph.SelectedTrace = 1;
            this.m_spectralGraph.Size = new System.Drawing.Size(497, 443);
            this.m_spectralGraph.StartFreq = 0;
            this.m_spectralGraph.StopFreq = 0;
            this.m_spectralGraph.SweepTime = 0;
            this.m_spectralGraph.TabIndex = 1;
            this.m_spectralGraph.Text = "";
            this.m_spectralGraph.Title = "";
            this.m_spectralGraph.TitleFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.m_spectralGraph.Vbw = 0;
            this.m_spectralGraph.ValueFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.m_spectralGraph.XScale = Agilent.SA.Graph.ScaleType.Logarithmic;
            this.m_spectralGraph.YScale = Agilent.SA.Graph.ScaleType.Linear;
            // 
            // SpectrumResultControl
            // 
            this.Controls.Add(this.m_spectralGraph);
            this.Name = "SpectrumResultControl";
            this.Size = new System.Drawing.Size(497, 443);
            this.Controls.SetChildIndex(this.m_spectralGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }
        #endregion

        public SpectralGraph SpectralGraph
        {
            get { return this.m_spectralGraph; }
        }

        /// <summary>
        /// Drops the references to the spanned trace buffers and releases the graph's own trace
        /// resources.
        /// </summary>
        public void ReleaseResources()
        {
            for (int i = 0; i < m_traceSpanned.Length; i++)
            {
                this.m_traceSpanned[i] = null;
            }

            this.m_spectralGraph.Traces.ReleaseResources();            
        }

        /// <summary>
        /// This property is set-only: it forwards to the base, then applies the same visibility to
        /// every trace label on the graph, using Traces.Count rather than TRACE_NUM.
        /// </summary>
        public override bool TraceAnnotationVisible {
            set {
                base.TraceAnnotationVisible = value;
                for (int i = 0; i < this.m_spectralGraph.Traces.Count; i++)
                {
                    this.m_spectralGraph.Traces[i].Label.Visible = value;
                }
            }
        }
        
        /// <summary>
        /// The sender must be an IBooleanParameter whose Key parses as the trace index; for
        /// example, Key "1" targets Traces[1]. A non-numeric key makes int.Parse throw inside the
        /// deferred call.
        /// </summary>
        private void OnTraceUpdateChanged(object sender, EventArgs args)
        {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)(() =>
            {
                IBooleanParameter p = (IBooleanParameter)sender;
                int index = int.Parse(p.Key);
                if (p.Value)
                {
                    this.SetDetectorNameToTraceLabel();
                }

                // ViewMode is set to the inverse of the update flag, so turning updates off puts
                // the trace into view mode.
                this.m_spectralGraph.Traces[index].ViewMode = !p.Value;

                this.m_spectralGraph.Refresh(RefreshType.Total);
            }));
        }
        /// <summary>
        /// Uses the same Key-to-index convention as OnTraceUpdateChanged, but only the trace's On
        /// state changes.
        /// </summary>
        private void OnTraceVisibleChanged(object sender, EventArgs args)
        {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)(() =>
            {
                IBooleanParameter p = (IBooleanParameter)sender;
                int index = int.Parse(p.Key);
                this.m_spectralGraph.Traces[index].On = p.Value;

                this.m_spectralGraph.Refresh(RefreshType.Total);
            }));
        }

        /// <summary>
        /// Center and span changes both recompute the full start/stop pair and the X annotation
        /// format.
        /// </summary>
        private void m_centerFrequency_ValueChanged(object sender, System.EventArgs e)
        {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(SetStartAndStopFreq));
        }

        private void m_span_ValueChanged(object sender, System.EventArgs e)
        {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(SetStartAndStopFreq));
        }

        private void VideoBw_ValueChanged(object sender, System.EventArgs e)
        {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate()
            {
                // Copies only the value; the VBW or #VBW label comes from
                // VideoBwAuto_ValueChanged.
                this.m_spectralGraph.Vbw = this.m_videoBw.Value;
            }));
        }

        private void VideoBwAuto_ValueChanged(object sender, EventArgs e)
        {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate()
            {
                // A '#' prefix marks a manually set VBW; the refresh erases the background so the
                // renamed annotation is fully repainted.
                if (this.m_videoBwAuto.Value)
                {
                    this.m_spectralGraph.Annotation.XAxis.Vbw.Name = "VBW";
                }
                else
                {
                    this.m_spectralGraph.Annotation.XAxis.Vbw.Name = "#VBW";
                }

                this.m_spectralGraph.Refresh(RefreshType.TotalWithErasingBackground);
            }));
        }

   
        private void ResBw_ValueChanged(object sender, System.EventArgs e)
        {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate()
            {
                this.m_spectralGraph.Rbw = this.m_resBw.Value;
            }));
        }

        private void ResBwAuto_ValueChanged(object sender, System.EventArgs e)
        {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate()
            {
                // Follows the same auto/manual '#' convention as VBW, but uses the localized ResBw
                // label.
                if (this.m_resBwAuto.Value)
                {
                    this.m_spectralGraph.Annotation.XAxis.Rbw.Name = SoftpanelResources.ResBw;
                }
                else
                {
                    this.m_spectralGraph.Annotation.XAxis.Rbw.Name = "#" + SoftpanelResources.ResBw;
                }

                this.m_spectralGraph.Refresh(RefreshType.TotalWithErasingBackground);
            }));
        }

        private void SweepTime_ValueChanged(object sender, System.EventArgs e)
        {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate()
            {
                // In FFT sweep mode the graph's sweep time is left untouched unless SweepTimeRule
                // allows a manual FFT sweep time; for any other sweep type the value is always
                // copied.
                if ((AcquisitionTech)this.m_sweepTypeUI.Value != AcquisitionTech.FFT || SweepTimeRule.FftManualSweepTimeEnabled())
                {
                    this.m_spectralGraph.SweepTime = this.m_sweepTime.Value;
                }
            }));
        }

        /// <summary>
        /// Subscribed to both the sweep-time-auto and sweep-type parameters, because the annotation
        /// depends on both of them.
        /// </summary>
        private void SweepTimeAuto_SweepType_ValueChanged(object sender, EventArgs e)
        {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate()
            {
                // There are three outcomes. FFT with manual time allowed shows "Sweep FFT" or
                // "#Sweep FFT" with the value. FFT without manual time uses external format with
                // an empty formatted string. Other sweep types show "Sweep" or "#Sweep". In each
                // case '#' means auto is off.
                if ((AcquisitionTech)this.m_sweepTypeUI.Value == AcquisitionTech.FFT)
                {
                    if (SweepTimeRule.FftManualSweepTimeEnabled())
                    {
                        if (this.m_sweepTimeAuto.Value)
                        {
                            UpdateSweepTimeAnnotation(false, "Sweep FFT", this.m_sweepTime.Value, "");
                        }
                        else
                        {
                            UpdateSweepTimeAnnotation(false, "#Sweep FFT", this.m_sweepTime.Value, "");
                        }
                    }
                    else
                    {
                        UpdateSweepTimeAnnotation(true, "Sweep FFT", double.NaN, "");
                    }
                }
                else
                {
                    if (this.m_sweepTimeAuto.Value)
                    {
                        UpdateSweepTimeAnnotation(false, "Sweep", this.m_sweepTime.Value, "");
                    }
                    else
                    {
                        UpdateSweepTimeAnnotation(false, "#Sweep", this.m_sweepTime.Value, "");
                    }
                }
                this.m_spectralGraph.Refresh(RefreshType.TotalWithErasingBackground);
            }));
        }

        /// <summary>
        /// useExtFormat selects which input is used: the formatted string when true, otherwise the
        /// numeric sweepTime. The other argument is ignored, which is why callers pass NaN or an
        /// empty string for it.
        /// </summary>
        private void UpdateSweepTimeAnnotation(bool useExtFormat, string name, double sweepTime, string sweepTimeString)
        {
            this.m_spectralGraph.Annotation.XAxis.SweepTime.UseExternalFormat = useExtFormat;
            this.m_spectralGraph.Annotation.XAxis.SweepTime.Name = name;
            if (useExtFormat)
            {
                this.m_spectralGraph.Annotation.XAxis.SweepTime.FormatedString = sweepTimeString;
            }
            else
            {
                this.m_spectralGraph.Annotation.XAxis.SweepTime.Value = sweepTime;
            }
        }

        private void YAxisRelatedData_ValueChanged(object sender, EventArgs e)
        {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(SetYAxis));
        }

        private void m_dirtyFlag_ValueChanged(object sender, EventArgs e)
        {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate()
            {
                // Invalidate(false) queues a repaint of the graph without its child controls,
                // rather than forcing a full Refresh.
                this.m_spectralGraph.DirtyMarker.Visible = this.m_dirtyFlag.Value;
                this.m_spectralGraph.Invalidate(false);
            }));
        }

        private void DetectorArray_ValueChanged(object sender, EventArgs e)
        {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(SetDetectorNameToTraceLabel));
        }

        private void m_selectedTrace_ValueChanged(object sender, EventArgs e)
        {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate()
            {
                this.m_spectralGraph.SelectedTrace = this.m_selectedTrace.Value;
            });
        }

        /// <summary>
        /// Start and stop sit half a span on either side of the center; for example, center 1 GHz
        /// with span 10 MHz gives 995 MHz to 1005 MHz.
        /// </summary>
        private void SetStartAndStopFreq()
        {
            double[] startStopFreq = new double[2];
            startStopFreq[0] = this.m_centerFrequency.Value - this.m_span.Value / 2;
            startStopFreq[1] = this.m_centerFrequency.Value + this.m_span.Value / 2;
            this.m_spectralGraph.StartStopFreq = startStopFreq;

            //Set Annotation
            int precision = (int)System.Math.Log10(this.m_span.Value / 200);
            if (precision < 1)
            {
                precision = 1;
            }
            string format = string.Empty;
            double abs = System.Math.Abs(this.m_centerFrequency.Value);
            // A center magnitude below 1 uses "F0". Otherwise the G digit count is the center's
            // integer digit count minus precision plus one, at least 1. For a 1 GHz center, log =
            // 9 + 1 = 10 and gFormat = 10 - 4 + 1 = 7, giving "G7".
            if (abs < 1)
            {
                format = "F0";
            }
            else
            {
                int log = (int)System.Math.Log10(abs) + 1;
                int gFormat = System.Math.Max(1, log - precision + 1);
                
                format = "G" + gFormat;
            }
            this.m_spectralGraph.Annotation.XAxis.X1.FormatType = format;
        }

        /// <summary>
        /// The Y range always spans ten divisions placed by the reference position. With reference
        /// -10 and 10 per division, Top gives -110 to -10, Center gives -60 to 40, and Bottom gives
        /// -10 to 90.
        /// </summary>
        private void SetYAxis()
        {
            this.m_spectralGraph.YRef.Value = this.m_yReference.Value;
            double yMin = 0.0;
            double yMax = 0.0;
            // A position outside the three cases leaves both bounds at 0.
            switch ((YRefPosition)this.m_yRefPosition.Value)
            {
                case YRefPosition.Top:
                    {
                        yMin = this.m_yReference.Value - this.m_yScalePerDiv.Value * 10;
                        yMax = this.m_yReference.Value;
                        break;
                    }
                case YRefPosition.Center:
                    {
                        yMin = this.m_yReference.Value - this.m_yScalePerDiv.Value * 5;
                        yMax = this.m_yReference.Value + this.m_yScalePerDiv.Value * 5;
                        break;
                    }
                case YRefPosition.Bottom:
                    {
                        yMin = this.m_yReference.Value;
                        yMax = this.m_yReference.Value + this.m_yScalePerDiv.Value * 10;
                        break;
                    }
            }
            this.m_spectralGraph.SetUpYRange(yMin, yMax);
        }

        /// <summary>
        /// Passes the visibility, one-point and full-trace callbacks, together with the
        /// measurement's trace holders, to MonitorSpectrumTraceUpdateUtil, then performs a single
        /// total refresh.
        /// </summary>
        public void UpdateView()
        {
            MonitorSpectrumTraceUpdateUtil.UpdateResult(this.UpdateTraceVisibility, this.UpdateTraceWithOnePoint, this.UpdateTrace, this.m_monitorSpecMeas.ResultTraceHolders, this.DataDictionary);
            this.m_spectralGraph.Refresh(RefreshType.Total);
        }

        private void UpdateTraceVisibility(int i, bool visibility)
        {
            this.m_spectralGraph.Traces[i].On = visibility;
        }

        private void UpdateTrace(int i)
        {
            Keysight.SA.Data.SAListValue<float> traceListValue = m_traceArray[i].Value;
            // Skips the trace when the holder expects more points than the list holds, so Update
            // is never given a count beyond the data. The X step is span/(points-1); for example,
            // span 1000 over 1001 points gives a step of 1, starting at StartFrequency.
            if (m_monitorSpecMeas.ResultTraceHolders[i].NumberOfPoints > traceListValue.Length) return;

            this.m_spectralGraph.Traces[i].Update(this.m_monitorSpecMeas.ResultTraceHolders[i].StartFrequency,
                this.m_monitorSpecMeas.ResultTraceHolders[i].Span / (this.m_monitorSpecMeas.ResultTraceHolders[i].NumberOfPoints - 1),
                traceListValue,
                this.m_monitorSpecMeas.ResultTraceHolders[i].NumberOfPoints,
                this.m_monitorSpecMeas.ResultTraceHolders[i].NumberOfPoints);
        }

        private void UpdateTraceWithOnePoint(int i)
        {
            Keysight.SA.Data.SAListValue<float> traceListValue = m_traceArray[i].Value;
            // Checks bounds against the valid point count instead. The trace is anchored at the
            // span's center (start + span/2) with the whole span as its step, and the valid count
            // is passed separately from the total count.
            if (m_monitorSpecMeas.ResultTraceHolders[i].ValidNumberOfPoints > traceListValue.Length) return;

            this.m_spectralGraph.Traces[i].Update(this.m_monitorSpecMeas.ResultTraceHolders[i].StartFrequency + this.m_monitorSpecMeas.ResultTraceHolders[i].Span / 2,
                this.m_monitorSpecMeas.ResultTraceHolders[i].Span,
                traceListValue,
                this.m_monitorSpecMeas.ResultTraceHolders[i].NumberOfPoints,
                this.m_monitorSpecMeas.ResultTraceHolders[i].ValidNumberOfPoints);
        }

        /// <summary>
        /// Traces whose update flag is off keep whatever label they had before.
        /// </summary>
        private void SetDetectorNameToTraceLabel()
        {
            for (int i = 0; i < MonitorSpecMeasurement.TRACE_NUM; i++)
            {
                if (m_traceUpdateArray[i].Value)
                {
                    string label = GetDetectorName((Detector)this.DetectorArray[i].Value);
                    this.SpectralGraph.Traces[i].Label.Name = label;
                }
            }
        }

        private string GetDetectorName(Detector detector)
        {
            string result;

            switch (detector)
            {
                case Detector.Average:
                    result = "Average";
                    break;
                case Detector.NegativePeak:
                    result = "Negative Peak";
                    break;
                case Detector.Normal:
                    result = "Normal";
                    break;
                case Detector.Peak:
                    result = "Peak";
                    break;
                case Detector.Sample:
                    result = "Sample";
                    break;
                default:
                    // Detector values outside the five named cases fall back to the enum member's
                    // name.
                    result = detector.ToString();
                    break;
            }
            return result;
        }

        /// <summary>
        /// Looked up in the dictionary on every access rather than cached in a field.
        /// </summary>
        private IEnumParameterArray DetectorArray
        {
            get
            {
                return this.DataDictionary.SafeGet<IEnumParameterArray>(NameStrings.DetectorArray);
            }
        }
    }
}
