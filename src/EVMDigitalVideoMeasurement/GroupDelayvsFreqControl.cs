/*
 * Shows the group delay of each subcarrier as a single trace on a graph, with the peak-to-peak
 * value shown above the plot, using values read from the parent measurement's data dictionary. The
 * constructor and InitializeComponent set up the graph and subscribe to the graticule switch.
 * ControlActivate subscribes to the dirty-marker flag and to the X and Y scale parameters, and
 * ControlInactivate removes those subscriptions again. DrawResults fetches the trace, derives the
 * plotted length from the FFT size, loads the points and then runs ScaleX and ScaleY.
 * Parameter-change handlers queue their graph work on the control's thread through
 * ControlsHelper.SafeBeginInvoke. Auto-scaling writes scale parameters back with its own handlers
 * detached, so those writes do not switch auto-scaling off.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Keysight.SA.Data;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.BaseGraphics;
using Agilent.SA.Utils;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Types;


namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement
{
    /// <summary>
    /// Display for the group delay versus subcarrier result. 
    /// </summary>
    [DesignerCategory("")]
    public class GroupDelayvsFreqControl : ResultControl
    {
        // Used for component menus
        private System.ComponentModel.IContainer components;

        private IMeasurement m_ParentMeas;
        private IDataDictionary m_data;
        /// <summary>
        /// Owner whose EventConnectionManager holds the graticule subscription made in
        /// InitializeParameters.
        /// </summary>
        private EVMDigitalVideoViewContainer m_ParentDisplay;
        /// <summary>
        /// Group delay values per subcarrier. DrawResults fills this field, and ReleaseResources
        /// and ControlInactivate set it to null. While it is null, ScaleY returns early and no
        /// points are loaded.
        /// </summary>
        private SAListParameter<float> m_GDTrace;
        /// <summary>
        /// Number of subcarriers plotted, set by DrawResults from the FFT size. It is used as the
        /// segment count, the valid-point count and the copy length.
        /// </summary>
        private int m_traceLength;

        /// <summary>
        /// The scale handlers are kept in fields so the same delegate instances are added in
        /// ControlActivate and removed in ControlInactivate and in the auto-scale methods.
        /// </summary>
        private EventHandler m_XScale_ChangedHandler = null;
        private EventHandler m_YScale_ChangedHandler = null;
        private EventHandler m_XAutoScale_ChangedHandler = null;
        private EventHandler m_YAutoScale_ChangedHandler = null;
        private DigitalVideoIqErrorVsSymbolGraph m_GDVsCarrierGraph;
        /// <summary>
        /// Counts whether the scale-parameter subscriptions are attached. When ControlActivate and
        /// ControlInactivate are called in pairs it only takes the values 0 and 1, which keeps the
        /// handlers from being attached twice.
        /// </summary>
        private int m_eventCount = 0;
        private EventHandler m_dirtyMarkerHandler;
        protected IBooleanParameter m_GraticuleOn;

        /// <summary>
        /// The draw-type, symbol and line-width arrays each have two entries, and DrawResults
        /// passes them to the graph's CDraw on every draw.
        /// </summary>
        private GraphDrawType[] m_GraphDrawType = new GraphDrawType[]
        { GraphDrawType.Trace, GraphDrawType.Trace };

        private SymbolDrawType[] m_SymbolDrawType = new SymbolDrawType[]
        { SymbolDrawType.Circle, SymbolDrawType.Square };

        private float[] m_LineWidth = new float[] { 1, 1.5f };

        /// <summary>
        ///  Constructor 
        /// </summary>
        /// <param name="parent">Parent measurement</param>
        /// <param name="display">Display</param>
        public GroupDelayvsFreqControl(IMeasurement parent, EVMDigitalVideoViewContainer display)
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            this.m_ParentMeas = parent;
            this.m_ParentDisplay = display;

            this.m_data = this.m_ParentMeas.DataDictionary;

            // These settings override the designer defaults from InitializeComponent, for example
            // NumOfTraces 18 becomes 1.
            this.m_GDVsCarrierGraph.XAxisTitle.Text = "Subcarrier";
            this.m_GDVsCarrierGraph.XAxisTitle.Font = new Font("Arial", 12, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.m_GDVsCarrierGraph.XAxisTitle.Width = 120;
            this.m_GDVsCarrierGraph.YMin = 0.0d;
            this.m_GDVsCarrierGraph.YRange = 5.0d;
            this.m_GDVsCarrierGraph.NumOfTraces = 1;
            // YRef shows the Y reference value. UpdateYrefAnnot fills it with the current linear Y
            // reference in ns.
            this.m_GDVsCarrierGraph.YRef = new YDisplay("Y Ref", 0, 20, 0, 0x1e);
            this.m_GDVsCarrierGraph.Title = "Group Delay";
            // Formats each Y side annotation with "F0", so the division labels show whole numbers.
            for (int i = 0; i < m_GDVsCarrierGraph.Graticule.YDivision; ++i)
            {
                this.m_GDVsCarrierGraph.Graticule.YSideAnnotation[i].FormatType = "F0";
            }

            m_XScale_ChangedHandler = new EventHandler(XScale_Changed);
            m_YScale_ChangedHandler = new EventHandler(YScale_Changed);
            m_XAutoScale_ChangedHandler = new EventHandler(XAutoScale_Changed);
            m_YAutoScale_ChangedHandler = new EventHandler(YAutoScale_Changed);
            m_dirtyMarkerHandler = new EventHandler(dirtyMarker_ValueChanged);

            // Must run after m_ParentDisplay and m_data are assigned, because it reads both.
            InitializeParameters();

            // The Mer label, value and unit fields are placed side by side at fixed pixel
            // positions. DrawResults uses them to show the peak-to-peak group delay.
            m_GDVsCarrierGraph.MerLabel.Location = new Point(361, 20);
            m_GDVsCarrierGraph.MerValue.Location = new Point(403, 18);
            m_GDVsCarrierGraph.MerUnit.Location = new Point(456, 22);
            m_GDVsCarrierGraph.MerLabel.Visible = true;
            m_GDVsCarrierGraph.MerValue.Visible = true;
            m_GDVsCarrierGraph.MerUnit.Visible = true;


            // Registers the configured graph as the control's default graph once all the settings
            // above have been applied.
            base.DefaultGraph = this.m_GDVsCarrierGraph;
        }

        private void InitializeParameters()
        {
            //for Graticule State
            m_GraticuleOn = m_data.SafeGet<IBooleanParameter>("Evm Graticule On");
            // The parent display's connection manager links the graticule parameter to
            // OnGraticuleUpdated for the whole life of the control, not just while it is active.
            m_ParentDisplay.EventConnectionManager.Add(m_GraticuleOn, OnGraticuleUpdated);
        }

        // drawing result exposed for test purposes
        /// <summary>
        /// GDVsCarrierGraph Property
        /// </summary>
        public DigitalVideoIqErrorVsSymbolGraph GDVsCarrierGraph
        {
            get
            {
                return this.m_GDVsCarrierGraph;
            }
        }

        /// <summary>
        /// Initialize all graphical components of window
        /// </summary>
        private void InitializeComponent()
        {
            UnitConversion gDVsCarrierGraph_YUnitConversion = new UnitConversion();
            this.m_GDVsCarrierGraph = new DigitalVideoIqErrorVsSymbolGraph();
            this.SuspendLayout();
            this._border.Size = new System.Drawing.Size(376, 256);

            // 
            // gDVsCarrierGraph (IqErrorVsSymbolGraph)
            // 
            this.m_GDVsCarrierGraph.AllowDrop = true;
            this.m_GDVsCarrierGraph.AnnIsLinesTopAuto = true;
            this.m_GDVsCarrierGraph.AnnotationOn = true;
            this.m_GDVsCarrierGraph.AnnXColor = System.Drawing.Color.White;
            this.m_GDVsCarrierGraph.AnnXNumberType = NumberType.Normal;
            this.m_GDVsCarrierGraph.AnnXTitle = "";
            this.m_GDVsCarrierGraph.AnnXVisible = false;
            this.m_GDVsCarrierGraph.AnnXYIsForeColor = true;
            this.m_GDVsCarrierGraph.AnnYColor = System.Drawing.Color.White;
            this.m_GDVsCarrierGraph.AnnYNumberType = NumberType.Normal;
            this.m_GDVsCarrierGraph.AnnYTitle = "";
            this.m_GDVsCarrierGraph.AnnYVisible = false;
            this.m_GDVsCarrierGraph.BackColor = Color.Black;
            this.m_GDVsCarrierGraph.BorderStyle = BorderType.NormalBox;
            this.m_GDVsCarrierGraph.DataAsStrings = new string[] {
        ""};
            this.m_GDVsCarrierGraph.DataCount = 18;
            this.m_GDVsCarrierGraph.DataXUnit = "";
            this.m_GDVsCarrierGraph.DataYUnit = "";
            this.m_GDVsCarrierGraph.DebugMask = 0;
            this.m_GDVsCarrierGraph.DebugName = "";
            this.m_GDVsCarrierGraph.DirtyMarkerFont = new Font("Arial", 30F);
            this.m_GDVsCarrierGraph.Dock = DockStyle.Fill;
            this.m_GDVsCarrierGraph.DrawAltColor = System.Drawing.Color.Red;
            this.m_GDVsCarrierGraph.DrawBarType = BarDrawType.None;
            this.m_GDVsCarrierGraph.DrawColor = Color.FromArgb(255, 255, 0);
            this.m_GDVsCarrierGraph.DrawGraphType = GraphDrawType.Trace;
            this.m_GDVsCarrierGraph.DrawLimit = DrawLimitType.None;
            this.m_GDVsCarrierGraph.DrawLineWidth = 0;
            this.m_GDVsCarrierGraph.DrawPointType = PointDrawType.None;
            this.m_GDVsCarrierGraph.DrawShapeSize = 180;
            this.m_GDVsCarrierGraph.DrawShapeType = ShapeDrawType.None;
            this.m_GDVsCarrierGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_GDVsCarrierGraph.DrawSymPilotShape = StateType.None;
            this.m_GDVsCarrierGraph.DrawSymPilotSize = 15F;
            this.m_GDVsCarrierGraph.DrawSymStateShape = StateType.None;
            this.m_GDVsCarrierGraph.DrawSymStateSize = 15F;
            this.m_GDVsCarrierGraph.DrawSymType = SymbolDrawType.None;
            this.m_GDVsCarrierGraph.GraticuleOn = true;
            this.m_GDVsCarrierGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_GDVsCarrierGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_GDVsCarrierGraph.GridBorderLineWidth = 2F;
            this.m_GDVsCarrierGraph.GridBorderStyle = BorderType.NormalBox;
            this.m_GDVsCarrierGraph.GridColor = System.Drawing.Color.Gray;
            this.m_GDVsCarrierGraph.GridLineWidth = 1F;
            this.m_GDVsCarrierGraph.GridText = new string[] {
        ""};
            this.m_GDVsCarrierGraph.GridVisible = true;
            this.m_GDVsCarrierGraph.GridXLineType = GridDrawType.Line;
            this.m_GDVsCarrierGraph.GridXMaxDecades = 10;
            this.m_GDVsCarrierGraph.GridXTicks = 10;
            this.m_GDVsCarrierGraph.GridYLineType = GridDrawType.Line;
            this.m_GDVsCarrierGraph.GridYTicks = 10;
            this.m_GDVsCarrierGraph.IsChanged = false;
            this.m_GDVsCarrierGraph.IsCustomerMarker = false;
            this.m_GDVsCarrierGraph.IsKeyTranslateEnable = false;
            this.m_GDVsCarrierGraph.IsRefreshOnChanged = true;
            this.m_GDVsCarrierGraph.Location = new Point(0, 0);
            this.m_GDVsCarrierGraph.MkrColor = System.Drawing.Color.Red;
            this.m_GDVsCarrierGraph.MkrIsOnDataPoint = true;
            this.m_GDVsCarrierGraph.MkrsCount = 0;
            this.m_GDVsCarrierGraph.MkrShape = MkrShapeType.T1;
            this.m_GDVsCarrierGraph.MkrsIsCustom = true;
            this.m_GDVsCarrierGraph.MkrVisible = false;
            this.m_GDVsCarrierGraph.Name = "m_GDVsCarrierGraph";
            this.m_GDVsCarrierGraph.NumHDisplayLines = 2;
            this.m_GDVsCarrierGraph.NumOfTraces = 18;
            this.m_GDVsCarrierGraph.SclXCoordinate = XCoordType.Unit;
            this.m_GDVsCarrierGraph.SclXDataMax = 10000000.0D;
            this.m_GDVsCarrierGraph.SclXDataMin = 1000000.0D;
            this.m_GDVsCarrierGraph.SclXStyle = XAxisType.Linear;
            this.m_GDVsCarrierGraph.SclYCoordinate = YCoordType.Unit;
            this.m_GDVsCarrierGraph.SclYMax = 0.0D;
            this.m_GDVsCarrierGraph.SclYMin = -120.0D;
            this.m_GDVsCarrierGraph.SclYStyle = YAxisType.Linear;
            this.m_GDVsCarrierGraph.SelectedMarker = 1;
            this.m_GDVsCarrierGraph.SelectedTrace = 1;
            this.m_GDVsCarrierGraph.Size = new System.Drawing.Size(376, 256);
            this.m_GDVsCarrierGraph.TabIndex = 2;
            this.m_GDVsCarrierGraph.Title = "";
            this.m_GDVsCarrierGraph.TitleFont = new Font("Arial", 11F, FontStyle.Bold);
            this.m_GDVsCarrierGraph.ValueFont = new Font("Arial", 11F);
            this.m_GDVsCarrierGraph.YCenter = null;
            gDVsCarrierGraph_YUnitConversion.CurrentUnit = YUnitType.Nanoseconds;
            this.m_GDVsCarrierGraph.YUnitConversion = gDVsCarrierGraph_YUnitConversion;
            this.Controls.Add(this.m_GDVsCarrierGraph);
            this.Name = "GroupDelayvsFreqControl";
            this.Size = new System.Drawing.Size(376, 256);
            this.Controls.SetChildIndex(this._border, 0);
            this.Controls.SetChildIndex(this.m_GDVsCarrierGraph, 0);

            this.ResumeLayout(false);
        }

        /// <summary>
        /// releases unmanaged resources and disposes of components.
        /// </summary>
        /// <param name="disposing">if true, disposes managed and unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only when called from Dispose() and the container
            // exists, then lets the base class release its own resources.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Clear trace references prior to trace arrays being changed
        /// </summary>
        public void ReleaseResources()
        {
            // Drops the local trace reference and has the graph release its trace storage. The
            // next DrawResults fetches "GDvsCarrier" again.
            this.m_GDTrace = null;
            this.m_GDVsCarrierGraph.Traces.ReleaseResources();
        }

        /// <summary>
        /// Set and adjust graph values
        /// </summary>
        public void ControlActivate()
        {
            // Whenever dirty marker value changes update graph. 
            IBooleanParameter dirtyMarker = this.m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            // The dirty-marker handler is attached on every call, and it sits outside the
            // m_eventCount guard.
            dirtyMarker.AfterValueChanged += this.m_dirtyMarkerHandler;
            // Runs the handler once right away, so the marker's visibility matches the current
            // flag without waiting for a change.
            dirtyMarker_ValueChanged(this, EventArgs.Empty);

            // Attaches the eight scale subscriptions only when none are attached. The counter goes
            // up here and down in ControlInactivate.
            if (this.m_eventCount == 0)
            {
                this.m_eventCount++;
                IDoubleParameter XRefValue = this.m_data.SafeGet<IDoubleParameter>("XRefValueGDVsSubcarr");
                IDoubleParameter XScaleDiv = this.m_data.SafeGet<IDoubleParameter>("XScaleDivGDVsSubcarr");
                IEnumParameter XRefPosition = this.m_data.SafeGet<IEnumParameter>("XRefPositionGDVsSubcarr");
                IBooleanParameter XAutoScale = this.m_data.SafeGet<IBooleanParameter>("XAutoScalingGDVsSubcarr");

                XRefValue.AfterValueChanged += this.m_XScale_ChangedHandler;
                XScaleDiv.AfterValueChanged += this.m_XScale_ChangedHandler;
                XRefPosition.AfterValueChanged += this.m_XScale_ChangedHandler;
                XAutoScale.AfterValueChanged += this.m_XAutoScale_ChangedHandler;
                IDoubleParameter YRefValue = this.m_data.SafeGet<IDoubleParameter>("YRefValueLinGDVsSubcarr");
                IDoubleParameter YScaleDiv = this.m_data.SafeGet<IDoubleParameter>("YScaleDivLinGDVsSubcarr");
                IEnumParameter YRefPosition = this.m_data.SafeGet<IEnumParameter>("YRefPositionLinGDVsSubcarr");
                IBooleanParameter YAutoScale = this.m_data.SafeGet<IBooleanParameter>("YAutoScalingLinGDVsSubcarr");

                YRefValue.AfterValueChanged += this.m_YScale_ChangedHandler;
                YScaleDiv.AfterValueChanged += this.m_YScale_ChangedHandler;
                YRefPosition.AfterValueChanged += this.m_YScale_ChangedHandler;
                YAutoScale.AfterValueChanged += this.m_YAutoScale_ChangedHandler;

            }
        }

        /// <summary>
        /// Remove display related event handlers and last reference to 
        /// the trace data so it can accept changes to the traces
        /// </summary>
        public void ControlInactivate()
        {
            IBooleanParameter dirtyMarker = this.m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyMarker.AfterValueChanged -= this.m_dirtyMarkerHandler;

            // Clearing the trace here means a later ScaleY does nothing until DrawResults fetches
            // the trace again.
            this.m_GDTrace = null;
            // Detaches only if ControlActivate attached the handlers, which keeps the counter from
            // going below zero.
            if (this.m_eventCount != 0)
            {
                this.m_eventCount--;
                IDoubleParameter XRefValue = this.m_data.SafeGet<IDoubleParameter>("XRefValueGDVsSubcarr");
                IDoubleParameter XScaleDiv = this.m_data.SafeGet<IDoubleParameter>("XScaleDivGDVsSubcarr");
                IEnumParameter XRefPosition = this.m_data.SafeGet<IEnumParameter>("XRefPositionGDVsSubcarr");
                IBooleanParameter XAutoScale = this.m_data.SafeGet<IBooleanParameter>("XAutoScalingGDVsSubcarr");

                XRefValue.AfterValueChanged -= this.m_XScale_ChangedHandler;
                XScaleDiv.AfterValueChanged -= this.m_XScale_ChangedHandler;
                XRefPosition.AfterValueChanged -= this.m_XScale_ChangedHandler;
                XAutoScale.AfterValueChanged -= this.m_XAutoScale_ChangedHandler;
                IDoubleParameter YRefValue = this.m_data.SafeGet<IDoubleParameter>("YRefValueLinGDVsSubcarr");
                IDoubleParameter YScaleDiv = this.m_data.SafeGet<IDoubleParameter>("YScaleDivLinGDVsSubcarr");
                IEnumParameter YRefPosition = this.m_data.SafeGet<IEnumParameter>("YRefPositionLinGDVsSubcarr");
                IBooleanParameter YAutoScale = this.m_data.SafeGet<IBooleanParameter>("YAutoScalingLinGDVsSubcarr");

                YRefValue.AfterValueChanged -= this.m_YScale_ChangedHandler;
                YScaleDiv.AfterValueChanged -= this.m_YScale_ChangedHandler;
                YRefPosition.AfterValueChanged -= this.m_YScale_ChangedHandler;
                YAutoScale.AfterValueChanged -= this.m_YAutoScale_ChangedHandler;
            }
        }

        /// <summary>
        /// Prepare graph using user current settings.
        /// </summary>
        public void DrawResults()
        {
            // When "GDvsCarrier" is missing, m_GDTrace keeps its previous value, which may be null
            // after ReleaseResources or ControlInactivate.
            if (m_data.Contains("GDvsCarrier"))
            {
                this.m_GDTrace = m_data.SafeGet<SAListParameter<float>>("GDvsCarrier");
            }

            int fftSize = (int)(int)this.m_data.SafeGet<IEnumParameter>("FFT Size").Value;
            // Plots 213/256 of the FFT size as subcarriers, with the multiplication done before
            // the integer division. For example, an FFT size of 2048 gives 2048*213 = 436224, and
            // 436224/256 = 1704 points. A size of 1024 gives 852.
            this.m_traceLength = fftSize * 213 / 256;

            // Copies the trace into the graph before the scale methods run, so Y auto-scaling
            // works on the current data.
            OnTraceUpdated();

            this.m_GDVsCarrierGraph.MerLabel.Text = "Pk-Pk: ";
            // Shows the "PkToPkGroupDelayVsFreq" value with two decimals in the Mer value field,
            // after the "Pk-Pk: " label and before the " ns" unit.
            this.m_GDVsCarrierGraph.MerValue.Text = (m_data.SafeGet<IDoubleParameter>("PkToPkGroupDelayVsFreq").Value).ToString("F2");
            this.m_GDVsCarrierGraph.MerUnit.Text = " ns";

            // Sets the segment count of the first data channel to the plotted length, the same
            // length that OnTraceUpdated copies.
            this.m_GDVsCarrierGraph.CData[0].SegCount = this.m_traceLength;

            this.m_GDVsCarrierGraph.CDraw.SetGraphType(this.m_GraphDrawType);
            this.m_GDVsCarrierGraph.CDraw.ShapeSize = 30;
            this.m_GDVsCarrierGraph.CDraw.SetSymTypes(this.m_SymbolDrawType);
            this.m_GDVsCarrierGraph.CDraw.LineWidth = m_LineWidth;

            // Turns on average calculation. The average line is drawn 1.5 wide in the theme's
            // normal annotation color.
            this.m_GDVsCarrierGraph.CScale.IsAvgCalc = true;
            this.m_GDVsCarrierGraph.CDraw.AvgColor = m_GDVsCarrierGraph.Themes.NormalAnnotColor;
            this.m_GDVsCarrierGraph.CDraw.AvgLineWidth = 1.5f;

            // Set point typ = 1
            this.m_GDVsCarrierGraph.CData.PointsPerSymbol = 1;

            // Set point-to-point symbol = 1
            this.m_GDVsCarrierGraph.CData.XPointsPerSymbol = 1;

            // Update IData with trace length
            if (this.m_GDTrace != null)
            {
                // The valid-point count is set only when a trace exists. Otherwise the graph keeps
                // whatever count it had before.
                this.m_GDVsCarrierGraph.Traces[0].NumValidPoints = this.m_traceLength;
            }

            // Show Trace
            this.m_GDVsCarrierGraph.Traces[0].On = true;

            // X is scaled before Y. Both read the auto-scaling flags, so each axis goes either
            // through the auto path or through the manual Adjust path.
            ScaleX();
            ScaleY();

        }

        /// <summary>
        /// Process trace and update graph
        /// </summary>
        private void OnTraceUpdated()
        {
            // Copies only when the trace holds at least m_traceLength values. A shorter or missing
            // trace leaves the graph's existing data unchanged.
            if (this.m_GDTrace != null && this.m_GDTrace.Value.Length >= this.m_traceLength)
            {
                int offset = 0;
                // Writes the first m_traceLength values into trace 0, starting at offset 0.
                this.m_GDVsCarrierGraph.Traces[0].Update(offset, 1, this.m_GDTrace.Value, this.m_traceLength, this.m_traceLength);
            }
        }


        /// <summary>
        /// X Scale has changed
        /// </summary>
        /// <param name="sender">Object sending the XScale Changed notice</param>
        /// <param name="e">EventArgs e</param>
        public void XScale_Changed(object sender, EventArgs e)
        {
            // Only a sender whose string form contains "subcarr" (case-sensitive) switches X
            // auto-scaling off, and only while it is on. Any other sender just re-applies the
            // manual scale.
            if (sender.ToString().Contains("subcarr") && m_data.SafeGet<IBooleanParameter>("XAutoScalingGDVsSubcarr").Value == true)
            {
                //if change occurs in either of the values the autoscaling should shut down.
                m_data.SafeGet<IBooleanParameter>("XAutoScalingGDVsSubcarr").AfterValueChanged -= m_XAutoScale_ChangedHandler;
                // The auto-scale handler is detached around this write, so setting the flag to
                // false does not also queue ScaleX.
                m_data.SafeGet<IBooleanParameter>("XAutoScalingGDVsSubcarr").Value = false;
                m_data.SafeGet<IBooleanParameter>("XAutoScalingGDVsSubcarr").AfterValueChanged += m_XAutoScale_ChangedHandler;
            }

            // Queues AdjustXScale through ControlsHelper.SafeBeginInvoke on the control instead of
            // calling it directly, so the graph is changed through the control's message loop.
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(AdjustXScale));
        }

        /// <summary>
        /// X auto scale has changed
        /// </summary>
        /// <param name="sender">Object sending the AutoScale Changed notice</param>
        /// <param name="e">EventArgs e</param>
        public void XAutoScale_Changed(object sender, EventArgs e)
        {
            // Queues ScaleX on the control. ScaleX then either auto-fits X or applies the manual
            // parameters, depending on the flag's new value.
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(ScaleX));
        }

        /// <summary>
        /// Y Scale has changed
        /// </summary>
        /// <param name="sender">Object sending the YScale Changed notice</param>
        /// <param name="e">EventArgs e</param>
        public void YScale_Changed(object sender, EventArgs e)
        {
            // Same pattern as XScale_Changed: a sender whose string form contains "ns" turns Y
            // auto-scaling off without queuing ScaleY, and the manual Y scale is then applied.
            if (sender.ToString().Contains("ns") && m_data.SafeGet<IBooleanParameter>("YAutoScalingLinGDVsSubcarr").Value == true)
            {
                //if change occurs in either of the values the autoscaling should shut down.
                m_data.SafeGet<IBooleanParameter>("YAutoScalingLinGDVsSubcarr").AfterValueChanged -= m_YAutoScale_ChangedHandler;
                m_data.SafeGet<IBooleanParameter>("YAutoScalingLinGDVsSubcarr").Value = false;
                m_data.SafeGet<IBooleanParameter>("YAutoScalingLinGDVsSubcarr").AfterValueChanged += m_YAutoScale_ChangedHandler;
            }
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(AdjustYScale));
        }

        /// <summary>
        /// Y auto scale has changed
        /// </summary>
        /// <param name="sender">Object sending the AutoScale Changed notice</param>
        /// <param name="e">EventArgs e</param>
        public void YAutoScale_Changed(object sender, EventArgs e)
        {
            // Queues ScaleY, which auto-fits Y to the trace or applies the manual Y parameters.
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(ScaleY));
        }




        /// <summary>
        /// With auto-scaling on, fits X to the full subcarrier range and writes the fitted scale
        /// back into the X parameters. With it off, applies the stored X parameters through
        /// AdjustXScale.
        /// </summary>
        private void ScaleX()
        {
            IBooleanParameter XAutoScale = this.m_data.SafeGet<IBooleanParameter>("XAutoScalingGDVsSubcarr");

            if (XAutoScale.Value == true)
            {
                int fftSize = (int)(int)this.m_data.SafeGet<IEnumParameter>("FFT Size").Value;
                // Repeats DrawResults' length calculation, so auto X scale stays correct even
                // before DrawResults has run.
                int traceLength = fftSize * 213 / 256;

                double minValue = 0;
                // The last subcarrier index is the length minus one. For an FFT size of 2048 the
                // axis runs from 0 to 1703.
                double maxValue = traceLength - 1;

                // Set min and max X-axis values
                this.m_GDVsCarrierGraph.SetUpXRange(minValue, maxValue);

                this.m_GDVsCarrierGraph.XLeftText.Value = minValue;
                this.m_GDVsCarrierGraph.XRightText.Value = maxValue;

                // Update the parameter values
                IDoubleParameter XRefValue = this.m_data.SafeGet<IDoubleParameter>("XRefValueGDVsSubcarr");
                IDoubleParameter XScaleDiv = this.m_data.SafeGet<IDoubleParameter>("XScaleDivGDVsSubcarr");
                IEnumParameter XRefPosition = this.m_data.SafeGet<IEnumParameter>("XRefPositionGDVsSubcarr");

                // The reference position is used as a division count from the left edge.
                int refPos = (int)XRefPosition.Value;

                // The change handlers are detached while the scale is written back. Otherwise
                // these writes would run XScale_Changed, which can switch auto-scaling off.
                XRefValue.AfterValueChanged -= this.m_XScale_ChangedHandler;
                XScaleDiv.AfterValueChanged -= this.m_XScale_ChangedHandler;

                // Ten horizontal divisions. For a range of 0 to 1703, each division is 170.3, and
                // with a reference position of 5 the reference value becomes 0 + 170.3*5 = 851.5.
                XScaleDiv.Value = (maxValue - minValue) / 10.0;
                XRefValue.Value = minValue + (XScaleDiv.Value * refPos);

                XRefValue.AfterValueChanged += this.m_XScale_ChangedHandler;
                XScaleDiv.AfterValueChanged += this.m_XScale_ChangedHandler;

                // Both the drawing and the annotation are refreshed, so the axis labels match the
                // new range.
                this.m_GDVsCarrierGraph.Refresh(RefreshType.Drawings);
                this.m_GDVsCarrierGraph.Refresh(RefreshType.RefreshAnnotation);
            }
            else
            {
                AdjustXScale();
            }
        }

        /// <summary>
        /// Update Graph Parameters and Trace Data.  Auto scale the live/ref traces as specified by
        /// YRefLevel and number of vertical divisions.
        /// </summary>
        private void ScaleY()
        {
            IBooleanParameter YAutoScale = this.m_data.SafeGet<IBooleanParameter>("YAutoScalingLinGDVsSubcarr");

            // The coordinate type is reset to Unit on every call, in both the auto and the manual
            // branch.
            this.m_GDVsCarrierGraph.CScale.YCoordinate = YCoordType.Unit;

            if (YAutoScale.Value == true)
            {
                // Get the parameter values
                IDoubleParameter YRefValue = this.m_data.SafeGet<IDoubleParameter>("YRefValueLinGDVsSubcarr");
                IDoubleParameter YScaleDiv = this.m_data.SafeGet<IDoubleParameter>("YScaleDivLinGDVsSubcarr");
                IEnumParameter YRefPosition = this.m_data.SafeGet<IEnumParameter>("YRefPositionLinGDVsSubcarr");

                // Without a trace there is nothing to fit, so the method returns after looking up
                // the parameters. It changes no values and does not refresh.
                if (m_GDTrace == null)
                    return;

                double dMaxY;
                double dMinY;

                int refPos = (int)YRefPosition.Value;

                // Starts from the current manual window of ten divisions around the reference. For
                // example, a reference of 0, 0.5 per division and a reference position of 0 give a
                // max of 0 and a min of 0 - 0.5*10 = -5. GraphScale.CalcYMaxMin then receives both
                // bounds by reference together with the trace.
                dMaxY = YRefValue.Value + (YScaleDiv.Value * refPos);
                dMinY = YRefValue.Value - (YScaleDiv.Value * (10 - refPos));

                // Calculate the min and max Y values
                GraphScale.CalcYMaxMin(m_GDTrace, ref dMaxY, ref dMinY, 2);

                // Detached during the write-back for the same reason as in ScaleX, so the
                // parameter updates do not turn Y auto-scaling off.
                YRefValue.AfterValueChanged -= this.m_YScale_ChangedHandler;
                YScaleDiv.AfterValueChanged -= this.m_YScale_ChangedHandler;

                // Update the parameter values
                YScaleDiv.Value = (dMaxY - dMinY) / 10.0;
                // Rebuilds the reference from the fitted bounds. For example, a max of 8 and a min
                // of -2 give 1 per division, and with a reference position of 2 the reference
                // becomes 8 - 1*2 = 6.
                YRefValue.Value = dMaxY - (YScaleDiv.Value * refPos);

                YRefValue.AfterValueChanged += this.m_YScale_ChangedHandler;
                YScaleDiv.AfterValueChanged += this.m_YScale_ChangedHandler;

                // Set the graph parameters
                this.m_GDVsCarrierGraph.SetUpYRange(dMinY, dMaxY);

                // Called after YRefValue is written, so the readout shows the fitted reference.
                UpdateYrefAnnot();

                this.m_GDVsCarrierGraph.Refresh(RefreshType.Drawings);
                this.m_GDVsCarrierGraph.Refresh(RefreshType.RefreshAnnotation);
            }
            else
            {
                //When ScaleY is called while Y-Axis is not in "Linear" mode
                this.m_GDVsCarrierGraph.CScale.YStyle = YAxisType.Linear;
                // Sets the Y axis style to Linear before applying the manual Y reference, scale
                // and position.
                AdjustYScale();
            }
        }

        private delegate void AdjustScale();

        /// <summary>
        /// Call this function if auto scaling needs to be turned off
        /// </summary>
        private void AdjustXScale()
        {
            IDoubleParameter XRefValue = this.m_data.SafeGet<IDoubleParameter>("XRefValueGDVsSubcarr");
            IDoubleParameter XScaleDiv = this.m_data.SafeGet<IDoubleParameter>("XScaleDivGDVsSubcarr");
            IEnumParameter xRefPosition = this.m_data.SafeGet<IEnumParameter>("XRefPositionGDVsSubcarr");


            // Uses the stored reference value, scale per division and reference position without
            // change. The position enum is cast to the graph's XRefPosition type.
            GraphScale.AdjustXScale(m_GDVsCarrierGraph, XRefValue.Value, XScaleDiv.Value, (XRefPosition)xRefPosition.Value);

            this.m_GDVsCarrierGraph.Refresh(RefreshType.Drawings);
            this.m_GDVsCarrierGraph.Refresh(RefreshType.RefreshAnnotation);
        }

        /// <summary>
        /// Call this function if auto scaling needs to be turned off
        /// </summary>
        private void AdjustYScale()
        {
            IDoubleParameter YRefValue = this.m_data.SafeGet<IDoubleParameter>("YRefValueLinGDVsSubcarr");
            IDoubleParameter YScaleDiv = this.m_data.SafeGet<IDoubleParameter>("YScaleDivLinGDVsSubcarr");
            IEnumParameter yRefPosition = this.m_data.SafeGet<IEnumParameter>("YRefPositionLinGDVsSubcarr");

            this.m_GDVsCarrierGraph.CScale.YCoordinate = YCoordType.Unit;
            // Sets the coordinate type first, then applies the manual Y values in the same way as
            // the X axis.
            GraphScale.AdjustYScale(m_GDVsCarrierGraph, YRefValue.Value, YScaleDiv.Value, (YRefPosition)yRefPosition.Value);

            // Updates the readout from the same YRefValue that was just applied, so the annotation
            // and the axis agree.
            UpdateYrefAnnot();

            this.m_GDVsCarrierGraph.Refresh(RefreshType.Drawings);
            this.m_GDVsCarrierGraph.Refresh(RefreshType.RefreshAnnotation);
        }

        /// <summary>
        /// Updates the Y graph reference.
        /// </summary>
        private void UpdateYrefAnnot()
        {
            IDoubleParameter YRefValue = this.m_data.SafeGet<IDoubleParameter>("YRefValueLinGDVsSubcarr");
            // The unit is fixed at "ns" to match the nanosecond Y unit conversion set in
            // InitializeComponent.
            this.m_GDVsCarrierGraph.YRef.Unit = "ns";
            this.m_GDVsCarrierGraph.YRef.Value = YRefValue.Value;
        }

        /// <summary>
        /// When dirtymarker value changes the graph follows them
        /// </summary>
        /// <param name="sender">Object sending the value change notice</param>
        /// <param name="e">EventArgs e</param>
        private void dirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            // The flag is read inside the queued action, so the marker follows the parameter's
            // value when the action runs, not when the event was raised.
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
            {
                IBooleanParameter dirtyMarker = this.m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                this.m_GDVsCarrierGraph.DirtyMarker.Visible = dirtyMarker.Value;
                // Invalidate(false) repaints only the graph itself, not its child controls.
                m_GDVsCarrierGraph.Invalidate(false);
            }));
        }

        /// <summary>
        /// Toggle grat on/off
        /// </summary>
        /// <param name="sender">Object sending the graticule update notice</param>
        /// <param name="e">EventArgs e</param>
        public void OnGraticuleUpdated(object sender, EventArgs e)
        {
            // Copies the graticule flag onto the graph when the queued action runs on the control.
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
            {
                this.m_GDVsCarrierGraph.GraticuleOn = this.m_GraticuleOn.Value;
            }));
        }



    }
}
