/*
 * Plots a time-domain RF envelope trace from a measurement's data dictionary and keeps the graph's
 * axes in step with that dictionary's parameters. The data constructor reads the axis parameters
 * first, then sets the X span to sample interval times sample count, then subscribes handlers to
 * parameter changes. Each handler runs its work through SafeBeginInvoke and rewrites the graph's X
 * or Y range, labels or dirty-marker visibility. UpdateResults loads the latest samples into the
 * single trace and repaints. InitializeDataObject must run before InitializeGraph and BindEvents,
 * because both read the axis fields it fills.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.UIFramework;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.UIFramework;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.CombinedWlan
{
    [DesignerCategory("")]
    public class CWlanRfEnvelopGraphControl : ResultControl
    {
        private Container components = null;
        private IDataDictionary m_data;
        private Graph.IQEnvelopePCalGraph m_RfEnvelopeTraceGraph;
        private Keysight.SA.Data.IIntParameter m_numOfSamples;
        private Keysight.SA.Data.ITimeParameter m_sampleInterval;
        private Keysight.SA.Data.SAListParameter<float> m_rfEnvelopeTrace;
        private Keysight.SA.Data.IBooleanParameterArray m_BarStateArray;
        private Keysight.SA.Data.ITimeParameterArray m_BarXStartArray;
        private Keysight.SA.Data.ITimeParameter m_BarWidth;
        private Keysight.SA.Data.ITimeParameter m_XRefLevelRfEnv;
        private Keysight.SA.Data.ITimeParameter m_XScalePerDivRfEnv;
        private Keysight.SA.Data.IEnumParameter m_XRefPositionRfEnv;
        private double m_xMin;
        /// <summary>
        /// Last X bounds computed by CalculateXRange, kept together with the graph's own start and
        /// stop.
        /// </summary>
        private double m_xMax;
        private Keysight.SA.Data.IAmplitudeParameter m_YRefLevelRfEnv;
        private Keysight.SA.Data.IRelativeAmplitudeParameter m_YScalePerDivRfEnv;
        private Keysight.SA.Data.IEnumParameter m_YRefPositionRfEnv;

        /// <summary>
        /// CalculateYRange compares these values with the integer value of the Y reference-position
        /// parameter. That parameter must therefore give exactly 0, 5 or 10, or the range
        /// calculation throws.
        /// </summary>
        private enum YReferencePosition
        {
            Top = 0,
            Center = 5,
            Bottom = 10
        }

        #region Constructors and Initialization

        /// <summary>
        /// Builds only the designer layout. m_data and the parameter fields stay null, so the
        /// data-driven members need the other constructor.
        /// </summary>
        public CWlanRfEnvelopGraphControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Order matters: the layout creates the graph, the axis fields are read, the graph uses
        /// them, and BindEvents subscribes to fields that are already assigned.
        /// </summary>
        public CWlanRfEnvelopGraphControl(IDataDictionary data)
        {
            m_data = data;
            this.InitializeComponent();
            this.InitializeDataObject();
            this.InitializeGraph();
            // The configured envelope graph becomes the control's default graph once its ranges
            // are set.
            this.DefaultGraph = ((Agilent.SA.Graph.DisplayBase)(this.m_RfEnvelopeTraceGraph));
            this.BindEvents();
        }

        #endregion

        private void InitializeGraph()
        {
            ((Agilent.SA.Graph.DisplayBase)(this.m_RfEnvelopeTraceGraph)).Title = "";
            // The "Actual" sample count and interval set the time span of the trace. The interval
            // also serves as the point spacing in DrawResultTrace.
            this.m_numOfSamples = ((Keysight.SA.Data.IIntParameter)(this.m_data.SafeGet("ActualNumOfSamples")));
            this.m_sampleInterval = ((Keysight.SA.Data.ITimeParameter)(this.m_data.SafeGet("ActualSampleInterval")));
            this.m_rfEnvelopeTrace = this.m_data.SafeGet<Keysight.SA.Data.SAListParameter<float>>("RfEnvelopeTrace");

            this.m_RfEnvelopeTraceGraph.StartX = 0;
            // Example: 1e-6 s per sample times 1000 samples gives a stop of 1e-3 s. Unlike the
            // change handlers, this step does not replace a zero or negative product.
            double defaultStopX = this.m_sampleInterval.Value * this.m_numOfSamples.Value;
            this.m_RfEnvelopeTraceGraph.StopX = defaultStopX;
            this.m_RfEnvelopeTraceGraph.SetUpXRange(0, defaultStopX);

            this.m_RfEnvelopeTraceGraph.NumOfTraces = 1;

            // Runs both scale handlers once, so the graph takes its range from the current
            // reference level, scale per division and reference position. Their result replaces
            // the 0..defaultStopX span set above.
            this.OnXScaleValueChanged(null, EventArgs.Empty);
            this.OnYScaleValueChanged(null, EventArgs.Empty);
        }

        private void BindEvents()
        {
            // "SampleInterval" is read as a frequency parameter, separate from the
            // "ActualSampleInterval" time parameter. Its only use here is to set the graph's IFBW
            // text.
            Keysight.SA.Data.IFrequencyParameter sampleInterval = (Keysight.SA.Data.IFrequencyParameter)this.m_data.SafeGet("SampleInterval");
            EventConnectionManager.Add(sampleInterval, OnIFBwValueChanged);
          
            EventConnectionManager.Add(this.m_numOfSamples, OnNumOfSamples_ValueChanged);
            EventConnectionManager.Add(this.m_sampleInterval, OnSampleInterval_ValueChanged);
            // All three X axis parameters share one handler, so a change to any of them recomputes
            // the whole X range from the current values of all three.
            EventConnectionManager.Add(this.m_XRefLevelRfEnv, OnXScaleValueChanged);
            EventConnectionManager.Add(this.m_XScalePerDivRfEnv, OnXScaleValueChanged);
            EventConnectionManager.Add(this.m_XRefPositionRfEnv, OnXScaleValueChanged);
            // The Y axis parameters work the same way through a shared handler.
            EventConnectionManager.Add(this.m_YRefLevelRfEnv, OnYScaleValueChanged);
            EventConnectionManager.Add(this.m_YScalePerDivRfEnv, OnYScaleValueChanged);
            EventConnectionManager.Add(this.m_YRefPositionRfEnv, OnYScaleValueChanged);

            // The dirty-marker flag controls whether the graph shows its dirty marker.
            Keysight.SA.Data.IBooleanParameter dirtyMarker = (Keysight.SA.Data.IBooleanParameter)this.m_data.SafeGet("DirtyMarker");
            EventConnectionManager.Add(dirtyMarker, OnDirtyMarkerFlag_ValueChanged);
        }

        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        override protected void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose, not during
            // finalization.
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
        /// Releases the resources held by the graph traces.
        /// </summary>
        public void ReleaseResources()
        {
            // Frees the graph traces' resources separately from Dispose, so the owner must call
            // this explicitly.
            this.m_RfEnvelopeTraceGraph.Traces.ReleaseResources();
        }

        #endregion Dispose
        private void InitializeDataObject()
        {
            // These parameters are read through the indexer rather than SafeGet, and the casts
            // expect exactly these parameter types.
            this.m_XRefLevelRfEnv = ((Keysight.SA.Data.ITimeParameter)(this.m_data["XRefLevel_RfEnv"]));
            this.m_XScalePerDivRfEnv = ((Keysight.SA.Data.ITimeParameter)(this.m_data["XScalePerDiv_RfEnv"]));
            this.m_XRefPositionRfEnv = ((Keysight.SA.Data.IEnumParameter)(this.m_data["XRefPosition_RfEnv"]));

            this.m_YRefLevelRfEnv = ((Keysight.SA.Data.IAmplitudeParameter)(this.m_data["YRefLevel_RfEnv"]));
            this.m_YScalePerDivRfEnv = ((Keysight.SA.Data.IRelativeAmplitudeParameter)(this.m_data["YScalePerDiv_RfEnv"]));
            this.m_YRefPositionRfEnv = ((Keysight.SA.Data.IEnumParameter)(this.m_data["YRefPosition_RfEnv"]));

            // The bar state, start and width parameters are stored here but not read by the other
            // methods in this class.
            this.m_BarStateArray = this.m_data.SafeGet<Keysight.SA.Data.IBooleanParameterArray>("BarStateArray");
            this.m_BarXStartArray = this.m_data.SafeGet<Keysight.SA.Data.ITimeParameterArray>("BarXStartArray");
            this.m_BarWidth = this.m_data.SafeGet<Keysight.SA.Data.ITimeParameter>("BarWidth");
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_RfEnvelopeTraceGraph = new Graph.IQEnvelopePCalGraph();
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
            this.m_RfEnvelopeTraceGraph.AnnXColor = Xsa.Presentation.BaseColor.Color.White;
            this.m_RfEnvelopeTraceGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Normal;
            this.m_RfEnvelopeTraceGraph.AnnXTitle = "";
            this.m_RfEnvelopeTraceGraph.AnnXVisible = false;
            this.m_RfEnvelopeTraceGraph.AnnXYIsForeColor = true;
            this.m_RfEnvelopeTraceGraph.AnnYColor = Xsa.Presentation.BaseColor.Color.White;
            this.m_RfEnvelopeTraceGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Normal;
            this.m_RfEnvelopeTraceGraph.AnnYTitle = "";
            this.m_RfEnvelopeTraceGraph.AnnYVisible = false;
            this.m_RfEnvelopeTraceGraph.BackColor = Xsa.Presentation.BaseColor.Color.Black;
            this.m_RfEnvelopeTraceGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Line;
            this.m_RfEnvelopeTraceGraph.DataAsStrings = new string[] {
        ""};
            this.m_RfEnvelopeTraceGraph.DataCount = ((short)(6));
            this.m_RfEnvelopeTraceGraph.DataXUnit = "";
            this.m_RfEnvelopeTraceGraph.DataYUnit = "";
            this.m_RfEnvelopeTraceGraph.DebugMask = 0;
            this.m_RfEnvelopeTraceGraph.DebugName = "";
            this.m_RfEnvelopeTraceGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_RfEnvelopeTraceGraph.DrawAltColor = Xsa.Presentation.BaseColor.Color.Yellow;
            this.m_RfEnvelopeTraceGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.Line;
            this.m_RfEnvelopeTraceGraph.DrawColor = Xsa.Presentation.BaseColor.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_RfEnvelopeTraceGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.Bar;
            this.m_RfEnvelopeTraceGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.No;
            this.m_RfEnvelopeTraceGraph.DrawLineWidth = 0F;
            this.m_RfEnvelopeTraceGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.Dot;
            this.m_RfEnvelopeTraceGraph.DrawShapeSize = ((short)(180));
            this.m_RfEnvelopeTraceGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.Circle;
            this.m_RfEnvelopeTraceGraph.DrawSymColor = Xsa.Presentation.BaseColor.Color.Lime;
            this.m_RfEnvelopeTraceGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.Off;
            this.m_RfEnvelopeTraceGraph.DrawSymPilotSize = 15F;
            this.m_RfEnvelopeTraceGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.Off;
            this.m_RfEnvelopeTraceGraph.DrawSymStateSize = 15F;
            this.m_RfEnvelopeTraceGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.Off;
            this.m_RfEnvelopeTraceGraph.GraticuleOn = true;
            this.m_RfEnvelopeTraceGraph.GridBackColor = Xsa.Presentation.BaseColor.Color.Black;
            this.m_RfEnvelopeTraceGraph.GridBorderColor = Xsa.Presentation.BaseColor.Color.Gray;
            this.m_RfEnvelopeTraceGraph.GridBorderLineWidth = 2F;
            this.m_RfEnvelopeTraceGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Line;
            this.m_RfEnvelopeTraceGraph.GridColor = Xsa.Presentation.BaseColor.Color.Gray;
            this.m_RfEnvelopeTraceGraph.GridLineWidth = 1F;
            this.m_RfEnvelopeTraceGraph.GridText = new string[] {
        ""};
            this.m_RfEnvelopeTraceGraph.GridVisible = true;
            this.m_RfEnvelopeTraceGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Linear;
            this.m_RfEnvelopeTraceGraph.GridXMaxDecades = 10;
            this.m_RfEnvelopeTraceGraph.GridXTicks = ((short)(10));
            this.m_RfEnvelopeTraceGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Linear;
            this.m_RfEnvelopeTraceGraph.GridYTicks = ((short)(10));
            this.m_RfEnvelopeTraceGraph.IsChanged = false;

            this.m_RfEnvelopeTraceGraph.IsCustomerMarker = false;
            this.m_RfEnvelopeTraceGraph.IsRefreshOnChanged = true;
            this.m_RfEnvelopeTraceGraph.Location = new System.Drawing.Point(0, 0);
            this.m_RfEnvelopeTraceGraph.MkrColor = Xsa.Presentation.BaseColor.Color.Red;
            this.m_RfEnvelopeTraceGraph.MkrIsOnDataPoint = true;
            this.m_RfEnvelopeTraceGraph.MkrsCount = 0;
            this.m_RfEnvelopeTraceGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.Line;
            this.m_RfEnvelopeTraceGraph.MkrsIsAnnotVisible = true;
            this.m_RfEnvelopeTraceGraph.MkrsIsCustom = true;
            this.m_RfEnvelopeTraceGraph.MkrsIsKeyEnable = true;
            this.m_RfEnvelopeTraceGraph.MkrsIsMouseEnable = true;
            this.m_RfEnvelopeTraceGraph.MkrsLineWidth = 0F;
            this.m_RfEnvelopeTraceGraph.MkrVisible = false;
            this.m_RfEnvelopeTraceGraph.Name = "RfEnvelopeTrace";
            this.m_RfEnvelopeTraceGraph.NumHDisplayLines = ((short)(2));
            this.m_RfEnvelopeTraceGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.Linear;
            this.m_RfEnvelopeTraceGraph.SclXDataMax = 10000000D;
            this.m_RfEnvelopeTraceGraph.SclXDataMin = 1000000D;
            this.m_RfEnvelopeTraceGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.Decade;
            this.m_RfEnvelopeTraceGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Linear;
            this.m_RfEnvelopeTraceGraph.SclYMax = 0D;
            this.m_RfEnvelopeTraceGraph.SclYMin = -120D;
            this.m_RfEnvelopeTraceGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Value;
            this.m_RfEnvelopeTraceGraph.SelectedMarker = ((short)(1));
            this.m_RfEnvelopeTraceGraph.SelectedTrace = ((short)(1));
            this.m_RfEnvelopeTraceGraph.Size = new System.Drawing.Size(496, 440);
            this.m_RfEnvelopeTraceGraph.TabIndex = 0;
            this.m_RfEnvelopeTraceGraph.Text = "iqWaveformGraph1";
            this.m_RfEnvelopeTraceGraph.Title = "";
            this.m_RfEnvelopeTraceGraph.TitleFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.m_RfEnvelopeTraceGraph.ValueFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            // 
            // RfEnvelopeGraphControl
            // 
            this.Controls.Add(this.m_RfEnvelopeTraceGraph);
            this.Name = "RfEnvelopeGraphControl";
            this.Size = new System.Drawing.Size(496, 288);
            this.Controls.SetChildIndex(this.m_RfEnvelopeTraceGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// This method updates any views in the control's WinForm interface.
        /// UpdateResults is called when a measurement has been completed,
        /// for example when a single measurement has completed.
        /// </summary>
        public void UpdateResults()
        {
            // The trace data is loaded first and the graph is repainted after. Invalidate(false)
            // repaints the graph without also invalidating its child controls.
            DrawResultTrace();
            m_RfEnvelopeTraceGraph.Invalidate(false);
        }

        // Updating the trace data
        private void DrawResultTrace()
        {
            double xStart = 0;
            // The trace is updated only when it holds more than one sample. With zero or one
            // sample, the graph keeps its previous trace data and on state.
            if (this.m_rfEnvelopeTrace.Value.Length > 1)
            {
                // Points start at x = 0 and are spaced by the sample interval, so sample i sits at
                // i times the interval. Example: with 1e-6 s, the third sample is drawn at 2e-6 s.
                m_RfEnvelopeTraceGraph.Traces[0].Update(xStart,
                                                        this.m_sampleInterval.Value, this.m_rfEnvelopeTrace.Value,
                                                        this.m_rfEnvelopeTrace.Value.Length,
                                                        this.m_rfEnvelopeTrace.Value.Length);
                m_RfEnvelopeTraceGraph.Traces[0].On = true;
            }
        }

        #region private delegates
        private delegate void UpdateScalarStringDel(string val);
        private delegate void UpdateScalarDoubleDel(double val);
        private delegate void UpdateScalarDouble2Del(double val, double val2);
        private delegate void UpdateScalarDouble2Int1Del(double val, double val2, int val3);
        private delegate void UpdateScalerBoolDel(bool val);
        private delegate void DrawTraceDel(double[] trace);

        #endregion

        #region event handler

        /*
         * Force the Graph to be update when this control is activated on graph
         * Add all the data model handler here.
         * Please make sure these event handlers don't subscribe to any data model which is not 
         * in the snapshot.For example, TestbenchMode.
         *
         * Add the handler to eventConnectionManager and don't needs to unregister
         * All the EventHandlers for datamodel changes go here
         */
        protected override void Activate()
        {
            // On activation, the label, span and dirty-marker handlers run again so the graph
            // matches the parameters' current values. The handlers ignore their sender and
            // EventArgs, so null is acceptable here.
            this.OnIFBwValueChanged(this, null);
            this.OnNumOfSamples_ValueChanged(this, null);
            this.OnSampleInterval_ValueChanged(this, null);
            this.OnDirtyMarkerFlag_ValueChanged(this, EventArgs.Empty);
        }

        private void OnIFBwValueChanged(object sender, EventArgs e)
        {
            // The parameter is read inside the delegate, so the label shows the value at the time
            // the delegate runs, not at the time of the event.
            this.SafeBeginInvoke(new MethodInvoker(delegate()
            {
                Keysight.SA.Data.IFrequencyParameter sampleInterval = this.m_data.SafeGet<Keysight.SA.Data.IFrequencyParameter>("SampleInterval");

                // The IFBW label is given the value of the "SampleInterval" parameter.
                m_RfEnvelopeTraceGraph.IFBWText = sampleInterval.Value;

                m_RfEnvelopeTraceGraph.Refresh(RefreshType.Force);
            }));
        }

        private void OnNumOfSamples_ValueChanged(Object sender, EventArgs e)
        {
            this.SafeBeginInvoke(new MethodInvoker(delegate()
            {
                double adjustedNumOfSamples = (double)this.m_numOfSamples.Value;
                // The sample count is shown as plain text and also drives the X span below.
                this.m_RfEnvelopeTraceGraph.NumOfSamplesText = adjustedNumOfSamples.ToString();

                double updateDefaultStopX = this.m_sampleInterval.Value * adjustedNumOfSamples;
                // A zero or negative span (for example, zero samples) becomes 1, which keeps the X
                // range from having no width.
                if (updateDefaultStopX <= 0) { updateDefaultStopX = 1; }
                this.m_RfEnvelopeTraceGraph.StopX = updateDefaultStopX;
                this.m_RfEnvelopeTraceGraph.SetUpXRange(0, updateDefaultStopX);

                m_RfEnvelopeTraceGraph.Refresh(RefreshType.Force);
            }));
        }

        private void OnSampleInterval_ValueChanged(Object sender, EventArgs e)
        {
            this.SafeBeginInvoke(new MethodInvoker(delegate()
            {
                double sampleInterval = this.m_sampleInterval.Value;

                // The per-sample time label is set from the actual sample interval.
                this.m_RfEnvelopeTraceGraph.TimePerSampleText = (double)sampleInterval;

                // Get the num of samples 
                double updateDefaultStopX = sampleInterval * this.m_numOfSamples.Value;
                // The same guard as in the sample-count handler: a non-positive span becomes 1.
                if (updateDefaultStopX <= 0) { updateDefaultStopX = 1; }
                this.m_RfEnvelopeTraceGraph.StopX = updateDefaultStopX;
                this.m_RfEnvelopeTraceGraph.SetUpXRange(0, updateDefaultStopX);

                // Refresh(RefreshType.Force) is requested after every span change, so the new
                // range is redrawn immediately.
                m_RfEnvelopeTraceGraph.Refresh(RefreshType.Force);
            }));
        }

        /// <summary>
        /// handler for DirtyMarkerFlag value changed
        /// </summary>
        private void OnDirtyMarkerFlag_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(new MethodInvoker(delegate()
            {
                // The parameter is looked up on each run with 'as'. If it is missing or has a
                // different type, the marker visibility is left unchanged.
                Keysight.SA.Data.IBooleanParameter dirtyMarkerFlag = this.m_data["DirtyMarker"] as Keysight.SA.Data.IBooleanParameter;

                if (dirtyMarkerFlag != null)
                {
                    this.m_RfEnvelopeTraceGraph.DirtyMarker.Visible = dirtyMarkerFlag.Value;
                    this.m_RfEnvelopeTraceGraph.Invalidate(false);
                }
            }));
        }

        /// <summary>
        /// Handler  for whenever x axis value changes
        /// </summary>
        private void OnXScaleValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(new MethodInvoker(delegate()
            {
                // The enum value is cast to int so CalculateXRange can match it against
                // ReferencePosition.
                UpdateXScale(this.m_XRefLevelRfEnv.Value, this.m_XScalePerDivRfEnv.Value, (int)this.m_XRefPositionRfEnv.Value);
            }));
        }

        /// <summary>
        /// update x axis
        /// </summary>
        /// <param name="refLevel"></param>
        /// <param name="scalePerDiv"></param>
        /// <param name="xRefPos"></param>
        private void UpdateXScale(double refLevel, double scalePerDiv, int xRefPos)
        {          
            CalculateXRange(refLevel, scalePerDiv, xRefPos);
        }

        /// <summary>
        /// Handler  for whenever y axis value changes
        /// </summary>
        private void OnYScaleValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(new MethodInvoker(delegate()
            {
                UpdateYScale(this.m_YRefLevelRfEnv.Value, this.m_YScalePerDivRfEnv.Value, (int)this.m_YRefPositionRfEnv.Value);
            }));
        }

        /// <summary>
        /// update y axis
        /// </summary>
        /// <param name="refLevel"></param>
        /// <param name="scalePerDiv"></param>
        /// <param name="yRefPos"></param>
        private void UpdateYScale(double refLevel, double scalePerDiv, int yRefPos)
        {
            // The graph's Y centre is set to the reference level whichever reference position is
            // chosen.
            this.m_RfEnvelopeTraceGraph.YCenter.Value = refLevel;
            CalculateYRange(refLevel, scalePerDiv, yRefPos);
        }

        private void CalculateXRange(double refLevel, double scalePerDiv, int xRefPos)
        {
            double xMin;
            double xMax;

            // Note: One range value is for one horiz div
            switch (xRefPos)
            {
                case ((int)Keysight.SA.Data.ReferencePosition.Left):
                    xMin = refLevel;
                    // Left example: reference 0 with 1e-6 s per division gives 0 to 1e-5 s.
                    xMax = refLevel + (scalePerDiv * 10.00);
                    break;
                case ((int)Keysight.SA.Data.ReferencePosition.Center):
                    // Center example: reference 5e-6 s with 1e-6 s per division gives 0 to 1e-5 s.
                    xMin = refLevel - (scalePerDiv * 5.00);
                    xMax = refLevel + (scalePerDiv * 5.00);
                    break;
                case ((int)Keysight.SA.Data.ReferencePosition.Right):
                    // Right example: reference 1e-5 s with 1e-6 s per division gives 0 to 1e-5 s.
                    xMin = refLevel - (scalePerDiv * 10.00);
                    xMax = refLevel;
                    break;
                default:
                    // Any value other than Left, Center or Right throws, so the graph keeps its
                    // earlier range.
                    throw new Exception("No valid XRefPositionRfEnv exists in CWlanRfEnvelopeGraphControl.cs");
            }

            this.m_xMin = xMin;
            this.m_xMax = xMax;
            // The axis range and the trace start and stop are set together, so the drawn window
            // and the axis labels match.
            this.m_RfEnvelopeTraceGraph.SetUpXRange(xMin, xMax);
            this.m_RfEnvelopeTraceGraph.StartX = xMin;
            this.m_RfEnvelopeTraceGraph.StopX = xMax;
        }

        private void CalculateYRange(double refLevel, double scalePerDiv, int yRefPos)
        {
            double yMax;
            double yMin;

            // Note: One range value is for one horiz div
            switch (yRefPos)
            {
                case ((int)YReferencePosition.Top):
                    // Top example: reference 0 with 10 per division gives -100 to 0.
                    yMax = refLevel;
                    yMin = refLevel - (scalePerDiv * 10.00);
                    break;
                case ((int)YReferencePosition.Center):
                    // Center example: reference -50 with 10 per division gives -100 to 0.
                    yMax = refLevel + (scalePerDiv * 5.00);
                    yMin = refLevel - (scalePerDiv * 5.00);
                    break;
                case ((int)YReferencePosition.Bottom):
                    // Bottom example: reference -100 with 10 per division gives -100 to 0.
                    yMax = refLevel + (scalePerDiv * 10.00);
                    yMin = refLevel;
                    break;
                default:
                    throw new Exception("No valid YRefPositionRfEnv exists in Waveform RfEnvelopeTraceResults.cs");
            }

            // Unlike the X path, only the axis range is updated here; no trace start or stop
            // values are involved.
            this.m_RfEnvelopeTraceGraph.SetUpYRange(yMin, yMax);
        }

        #endregion
    }


}
