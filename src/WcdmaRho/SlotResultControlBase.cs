/*
 * A base WinForms control that plots per-slot results (a measured trace plus a flat limit line) on
 * a SlotDomainGraph and keeps the Y axis in step with display parameters. Setting ParentMeas (or
 * constructing with a parent) runs SetParameters to fetch parameters from the measurement's data
 * dictionary. It then calls the GetTrace delegate for the trace list, if set, and calls InitParam,
 * if set, before SetEventHandlers subscribes to scale and dirty-marker changes. OnResultsUpdated
 * copies the trace into a reusable buffer, doubles a lone sample, and pushes trace and limit into
 * graph traces 0 and 1. Parameter changes rescale and redraw through SafeBeginInvoke.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.DemodMeasUtil;
using Agilent.SA.Measurements.QpskEvm;
using Agilent.SA.Measurements.WcdmaEnums;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using Xsa.Presentation.DrawEngineBase;

#endregion

namespace Agilent.SA.Measurements.WcdmaRho
{
    /// <summary>
    ///     Base class for Hsupa measurements that display results versus slot.
    /// </summary>
    [DesignerCategory("")]
    public abstract class SlotResultControlBase : ResultControl
    {
        private static object m_lock = new object();
        /// <summary>
        /// Appended to a result's name when its value is at or below the -999 sentinel.
        /// </summary>
        protected const string INVALID_TEXT = " ---";
        /// <summary>
        /// Replaces the slot-number annotation when the first slot number is at or below -999.
        /// </summary>
        protected const string INVALID_TEXT_SLOT_NUM = "Slot #: ---";
        /// <summary>
        /// Supplied by a derived class; the ParentMeas setter calls it to obtain m_trace, which
        /// OnResultsUpdated reads, so it must have run before results arrive.
        /// </summary>
        protected GetTraceDelegate GetTrace;
        /// <summary>
        /// When non-null, called after SetParameters to fill the display parameters; its presence
        /// also decides whether SetEventHandlers runs.
        /// </summary>
        protected InitializeDispParamDel InitParam;
        protected InitializeDispParamDel SetEvent;
        private IContainer components;
        private IEvmMeasurement m_ParentMeas;
        private IEvmViewContainer m_ParentDisplay;
        /// <summary>
        /// The parent measurement's data dictionary, set in SetParameters; derived overrides look
        /// parameters up here.
        /// </summary>
        protected IDataDictionary m_Data;
        /// <summary>
        /// The Y scale parameters are read by AdjustYRange and InitializeTimeDomainGraph and
        /// subscribed in SetEventHandlers, so all must be assigned before either runs.
        /// </summary>
        protected IDoubleParameter m_yScaleDiv;
        protected IDoubleParameter m_yScaleRef;
        protected IEnumParameter m_yScaleRefPos;
        protected IBooleanParameter m_yScaleAuto;
        /// <summary>
        /// Its boolean value becomes the visibility of the graph's dirty marker.
        /// </summary>
        protected IBooleanParameter m_dirtyMarkerFlag;
        /// <summary>
        /// Optional; when null the limit line is drawn at 999.
        /// </summary>
        protected IDoubleParameter m_LimitParameter;
        /// <summary>
        /// Optional; when null the graph's Results annotation is not touched by DoUpdateTrace.
        /// </summary>
        protected IDoubleParameter m_MeasOffsetResult;
        /// <summary>
        /// Looked up in SetParameters and read on every trace update; -999 or below means no valid
        /// slot number.
        /// </summary>
        private IIntParameter m_FirstSlotNumber;
        protected SAListParameter<double> m_trace;
        protected SlotDomainGraph m_SlotDomainGraph;
        /// <summary>
        /// Reused between updates so a new array is not needed each time; ReleaseResources clears
        /// both.
        /// </summary>
        private double[] m_traceArray;
        private double[] m_limitArray;

        private delegate void AdYRangeDel(IEnumParameter yScaleRefPos, IDoubleParameter yScaleRef,
            IDoubleParameter yScaleDiv);

        /// <summary>
        /// Raised after a "TraceResults" refresh has redrawn the graph.
        /// </summary>
        public event EventHandler TraceRefreshed;

        /// <summary>
        ///     Slot base Constructor
        /// </summary>
        public SlotResultControlBase()
        {
            InitializeComponent();
            // The graph only exists after InitializeComponent, so DefaultGraph is assigned
            // afterwards.
            DefaultGraph = m_SlotDomainGraph;
        }

        /// <summary>
        ///     Slot base Constructor with Parent Measure
        /// </summary>
        /// <param name="parent">IEvmMeasurement parent object</param>
        /// <param name="display">EVM view container</param>
        public SlotResultControlBase(IEvmMeasurement parent, IEvmViewContainer display) : this()
        {
            m_ParentMeas = parent;
            m_ParentDisplay = display;

            SetParameters();
            // Order matters: SetParameters must fill m_Data before InitParam reads display
            // parameters, and those must exist before SetEventHandlers subscribes to them.
            // A derived class sets InitParam only in its parameterless constructor, so it is still
            // null here; the derived measurement constructor reads its display parameters and
            // subscribes itself.
            if (InitParam != null)
            {
                InitParam();
                SetEventHandlers();
            }
            DefaultGraph = m_SlotDomainGraph;
        }

        /// <summary>
        ///     Get Parameters
        /// </summary>
        protected virtual void SetParameters()
        {
            // Needs a non-null parent measurement; the ParentMeas setter checks this before
            // calling.
            m_Data = m_ParentMeas.DataDictionary;
            m_FirstSlotNumber = m_Data.SafeGet<IIntParameter>("First Slot Number");
        }

        /// <summary>
        ///     Release managed resources
        /// </summary>
        /// <param name="disposing">flag for managed resources whether disposed or not</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        // ReSharper disable once InconsistentNaming
        private void InitializeComponent()
        {
            m_SlotDomainGraph = new SlotDomainGraph();
            SuspendLayout();
            // 
            // _border
            // 
            _border.Name = "_border";
            _border.Size = new Size(840, 616);
            // 
            // m_SlotDomainGraph
            // 
            m_SlotDomainGraph.AllowDrop = true;
            m_SlotDomainGraph.AnnIsLinesTopAuto = true;
            m_SlotDomainGraph.AnnotationOn = true;
            m_SlotDomainGraph.AnnXColor = Color.White;
            m_SlotDomainGraph.AnnXNumberType = NumberType.std;
            m_SlotDomainGraph.AnnXTitle = "";
            m_SlotDomainGraph.AnnXVisible = false;
            m_SlotDomainGraph.AnnXYIsForeColor = true;
            m_SlotDomainGraph.AnnYColor = Color.White;
            m_SlotDomainGraph.AnnYNumberType = NumberType.std;
            m_SlotDomainGraph.AnnYTitle = "";
            m_SlotDomainGraph.AnnYVisible = false;
            m_SlotDomainGraph.BackColor = Color.Black;
            m_SlotDomainGraph.BorderStyle = BorderType.inner;
            m_SlotDomainGraph.DataAsStrings = new[] {""};
            m_SlotDomainGraph.DataCount = 6;
            m_SlotDomainGraph.DataXUnit = "";
            m_SlotDomainGraph.DataYUnit = "";
            m_SlotDomainGraph.DebugMask = 0;
            m_SlotDomainGraph.DebugName = "";
            m_SlotDomainGraph.Dock = DockStyle.Fill;
            m_SlotDomainGraph.DrawAltColor = Color.Yellow;
            m_SlotDomainGraph.DrawBarType = BarDrawType.off;
            m_SlotDomainGraph.DrawColor = Color.FromArgb(255, 255, 0);
            m_SlotDomainGraph.DrawGraphType = GraphDrawType.line;
            m_SlotDomainGraph.DrawLimit = DrawLimitType.evm;
            m_SlotDomainGraph.DrawLineWidth = 0F;
            m_SlotDomainGraph.DrawPointType = PointDrawType.plus;
            m_SlotDomainGraph.DrawShapeSize = 180;
            m_SlotDomainGraph.DrawShapeType = ShapeDrawType.none;
            m_SlotDomainGraph.DrawSymColor = Color.Lime;
            m_SlotDomainGraph.DrawSymPilotShape = StateType.Square;
            m_SlotDomainGraph.DrawSymPilotSize = 15F;
            m_SlotDomainGraph.DrawSymStateShape = StateType.Square;
            m_SlotDomainGraph.DrawSymStateSize = 15F;
            m_SlotDomainGraph.DrawSymType = SymbolDrawType.box;
            m_SlotDomainGraph.GraticuleOn = true;
            m_SlotDomainGraph.GridBackColor = Color.Black;
            m_SlotDomainGraph.GridBorderColor = Color.Gray;
            m_SlotDomainGraph.GridBorderLineWidth = 2F;
            m_SlotDomainGraph.GridBorderStyle = BorderType.inner;
            m_SlotDomainGraph.GridColor = Color.Gray;
            m_SlotDomainGraph.GridLineWidth = 1F;
            m_SlotDomainGraph.GridText = new[] {""};
            m_SlotDomainGraph.GridVisible = true;
            m_SlotDomainGraph.GridXLineType = GridDrawType.solid;
            m_SlotDomainGraph.GridXMaxDecades = 10D;
            m_SlotDomainGraph.GridXTicks = 15;
            m_SlotDomainGraph.GridYLineType = GridDrawType.solid;
            m_SlotDomainGraph.GridYTicks = 10;
            m_SlotDomainGraph.IsChanged = false;
            m_SlotDomainGraph.IsCustomerMarker = false;
            m_SlotDomainGraph.IsKeyTranslateEnable = false;
            m_SlotDomainGraph.IsRefreshOnChanged = true;
            m_SlotDomainGraph.Location = new Point(0, 0);
            m_SlotDomainGraph.MkrColor = Color.Red;
            m_SlotDomainGraph.MkrIsOnDataPoint = true;
            m_SlotDomainGraph.MkrsCount = 0;
            m_SlotDomainGraph.MkrShape = MkrShapeType.triangle;
            m_SlotDomainGraph.MkrsIsAnnotVisible = true;
            m_SlotDomainGraph.MkrsIsCustom = true;
            m_SlotDomainGraph.MkrsIsKeyEnable = true;
            m_SlotDomainGraph.MkrsIsMouseEnable = true;
            m_SlotDomainGraph.MkrsLineWidth = 0F;
            m_SlotDomainGraph.MkrVisible = false;
            m_SlotDomainGraph.Name = "m_SlotDomainGraph";
            m_SlotDomainGraph.NumHDisplayLines = 2;
            m_SlotDomainGraph.SclXCoordinate = XCoordType.linear;
            m_SlotDomainGraph.SclXDataMax = 10000000D;
            m_SlotDomainGraph.SclXDataMin = 1000000D;
            m_SlotDomainGraph.SclXStyle = XAxisType.manual;
            m_SlotDomainGraph.SclYCoordinate = YCoordType.linear;
            m_SlotDomainGraph.SclYMax = 0D;
            m_SlotDomainGraph.SclYMin = -120D;
            m_SlotDomainGraph.SclYStyle = YAxisType.manual;
            m_SlotDomainGraph.SelectedMarker = 1;
            m_SlotDomainGraph.SelectedTrace = 1;
            m_SlotDomainGraph.Size = new Size(840, 616);
            m_SlotDomainGraph.SlotNumber = 0D;
            m_SlotDomainGraph.TabIndex = 1;
            m_SlotDomainGraph.Text = "m_SlotDomainGraph";
            m_SlotDomainGraph.Title = "";
            m_SlotDomainGraph.TitleFont = new Font("Arial", 10f, FontStyle.Bold);
            m_SlotDomainGraph.ValueFont = new Font("Arial", 10f);
            // SlotResultControlBase
            // 
            AllowDrop = true;
            BackColor = Color.Black;
            Controls.Add(m_SlotDomainGraph);
            Name = "SlotResultControlBase";
            Size = new Size(840, 616);
            Controls.SetChildIndex(m_SlotDomainGraph, 0);
            Controls.SetChildIndex(_border, 0);
            ResumeLayout(false);
        }

        #endregion

        // ReSharper disable once InconsistentNaming
        /// <summary>
        ///     Event Handlers for the slot view when a property changes, update the graph
        /// </summary>
        public virtual void SetEventHandlers()
        {
            //Add eventhandlers for Display parameters (Y offset & Scale)
            EventConnectionManager.Add(m_yScaleDiv, YScale_ValueChanged);
            // All three scale parameters share one handler because any of them changes both ends
            // of the Y range.
            EventConnectionManager.Add(m_yScaleRef, YScale_ValueChanged);
            EventConnectionManager.Add(m_yScaleRefPos, YScale_ValueChanged);
            // The dirty-marker flag gets its own handler that only toggles marker visibility.
            EventConnectionManager.Add(m_dirtyMarkerFlag, DirtyMarker_ValueChanged);
        }

        /// <summary>
        ///     Adjust the Y-Range in the graph.
        /// </summary>
        private void AdjustYRange(IEnumParameter yScaleRefPos, IDoubleParameter yScaleRef, IDoubleParameter yScaleDiv)
        {
            // refPos is the number of divisions below the reference over a ten-division axis.
            // Example: enum value 5, reference 0, 10 per division gives refPos 5, minY -50, maxY
            // 50; value 0 gives -100 to 0.
            int refPos = 10 - (int)yScaleRefPos.Value;
            double minY = yScaleRef.Value - refPos*yScaleDiv.Value;
            double maxY = yScaleRef.Value + (10 - refPos)*yScaleDiv.Value;

            m_SlotDomainGraph.SetUpYRange(minY, maxY);
            // Keeps the reference-level annotation matching the new range.
            m_SlotDomainGraph.YRef.Value = yScaleRef.Value;
        }

        /// <summary>
        ///     Process Event when YRefpos/YScaleRef/YScaleDiv is changed.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event arguement</param>
        private void YScale_ValueChanged(object sender, EventArgs e)
        {
            // The rescale and redraw are posted through SafeBeginInvoke instead of running inside
            // the parameter event's call.
            this.SafeBeginInvoke(delegate
            {
                AdjustYRange(m_yScaleRefPos, m_yScaleRef, m_yScaleDiv);
                RefreshGraphs();
            });
        }

        /// <summary>
        ///     Process Event when dirty marker variable is changed.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event arguement</param>
        private void DirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                m_SlotDomainGraph.DirtyMarker.Visible = m_dirtyMarkerFlag.Value;
                // Invalidate(false) repaints the graph alone, not its child controls.
                m_SlotDomainGraph.Invalidate(false);
            });
        }

        /// <summary>
        ///     Call Update Result with eventargs for the ResultsUpdated event.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event arguement</param>
        public virtual void OnResultsUpdated(object sender, EventArgs e)
        {
            // Adapts the event signature to the parameterless overload so both paths share one
            // update.
            OnResultsUpdated();
        }

        /// <summary>
        ///     Update result to View when trace date is changed.
        /// </summary>
        public virtual void OnResultsUpdated()
        {
            //Update the trace and graph
            double evmLimit = 999;
            // Without a limit parameter the 999 default is used for the limit line.
            if (m_LimitParameter != null)
            {
                evmLimit = m_LimitParameter.Value;
            }

            // Zero or one sample counts as a single point; more are copied as they are.
            bool isSinglePoint = m_trace.Value.Length <= 1;
            if (!isSinglePoint)
            {
                WcdmaCommonUtil.CopyToArray(m_trace.Value, ref m_traceArray);
            }
            else
            {
                // A lone sample is duplicated so the graph has two points to join, e.g. [3.2]
                // becomes [3.2, 3.2].
                WcdmaCommonUtil.AllocateArray(ref m_traceArray, 2);
                for (int index = 0; index < 2; index++)
                {
                    m_traceArray[index] = m_trace.Value[0];
                }
            }
            // The trace is updated first; DoUpdateLimit then sizes the limit line to the same
            // buffer's length.
            DoUpdateTrace(m_traceArray, evmLimit, isSinglePoint);
            DoUpdateLimit(m_traceArray, evmLimit, isSinglePoint);

            m_SlotDomainGraph.Refresh(RefreshType.graph);
        }

        /// <summary>
        ///     Update the trace parameter on the graph
        /// </summary>
        /// <param name="trace">Trace data</param>
        /// <param name="limit">Limit result</param>
        /// <param name="isSinglePoint">Single point flag</param>
        protected virtual void DoUpdateTrace(double[] trace, double limit, bool isSinglePoint)
        {
            // -999 is the invalid sentinel: a value of 3 is shown as slot 3, while -999 shows
            // "Slot #: ---".
            if (m_FirstSlotNumber.Value > -999d)
            {
                m_SlotDomainGraph.SlotNumberText.UseExternalFormat = false;
                m_SlotDomainGraph.SlotNumber = m_FirstSlotNumber.Value;
            }
            else
            {
                m_SlotDomainGraph.SlotNumberText.UseExternalFormat = true;
                m_SlotDomainGraph.SlotNumberText.FormatedString = INVALID_TEXT_SLOT_NUM;
            }

            if (m_MeasOffsetResult != null)
            {
                // The same -999 sentinel as the slot number; an invalid result shows the result
                // name followed by " ---".
                const double nvaule = -999.0f;
                double temp = m_MeasOffsetResult.Value;
                if (temp > nvaule)
                {
                    m_SlotDomainGraph.Results.UseExternalFormat = false;
                    m_SlotDomainGraph.Results.Value = m_MeasOffsetResult.Value;
                }
                else
                {
                    m_SlotDomainGraph.Results.UseExternalFormat = true;
                    m_SlotDomainGraph.Results.FormatedString = m_SlotDomainGraph.Results.Name + INVALID_TEXT;
                }
            }

            if (trace != null)
            {
                if (!isSinglePoint)
                {
                    // Multi-point and single-point traces pass different first two arguments (0.5,
                    // 1 versus 0.25, 0.5); the limit trace uses the same pairs so both lines
                    // align.
                    m_SlotDomainGraph.Traces[0].Update(0.5, 1, trace, trace.Length, trace.Length);
                }
                else
                {
                    m_SlotDomainGraph.Traces[0].Update(0.25, 0.5, trace, trace.Length, trace.Length);
                }
                // Trace 0 carries the measured values; trace 1 is reserved for the limit line.
                m_SlotDomainGraph.Traces[0].On = true;
            }
        }

        /// <summary>
        ///     Update the limit parameter on the graph
        /// </summary>
        /// <param name="trace">Trace result</param>
        /// <param name="limit">Limit result</param>
        /// <param name="isSinglePoint">Single point flag</param>
        protected virtual void DoUpdateLimit(double[] trace, double limit, bool isSinglePoint)
        {
            // The limit buffer is sized to the trace, so 15 slots with limit 17.5 give fifteen
            // entries of 17.5 after padding.
            WcdmaCommonUtil.AllocateArray(ref m_limitArray, trace.Length);

            WcdmaCommonUtil.PadTraceArray(ref m_limitArray, limit);

            if (m_limitArray != null)
            {
                if (!isSinglePoint)
                {
                    m_SlotDomainGraph.Traces[1].Update(0.5, 1, m_limitArray, m_limitArray.Length,
                        m_limitArray.Length);
                }
                else
                {
                    m_SlotDomainGraph.Traces[1].Update(0.25, 0.5, m_limitArray, m_limitArray.Length,
                        m_limitArray.Length);
                }
                m_SlotDomainGraph.Traces[1].On = true;
            }
        }

        /// <summary>
        ///     Control Refresh the associated controls
        /// </summary>
        /// <param name="sender">Object sends the refresh event</param>
        /// <param name="e">Event arguements</param>
        public void OnRefresh(object sender, EventArgs e)
        {
            // The cast expects RefreshEventArgs; any other EventArgs type throws
            // InvalidCastException. Refresh types other than "TraceResults" are ignored.
            var args = (RefreshEventArgs) e;
            switch (args.RefreshType)
            {
                case "TraceResults":
                    RefreshGraphs();
                    // Listeners are told only after the redraw has been requested.
                    if (TraceRefreshed != null)
                    {
                        TraceRefreshed(this, EventArgs.Empty);
                    }
                    break;
            }
        }

        /// <summary>
        ///     Refresh the graph to display results.
        /// </summary>
        private void RefreshGraphs()
        {
            // Two refreshes are issued in order, graphicsOnly first and then the full graph
            // refresh.
            m_SlotDomainGraph.Refresh(RefreshType.graphicsOnly);
            m_SlotDomainGraph.Refresh(RefreshType.graph);
        }

        /// <summary>
        ///     Config the parameters for the graph.
        /// </summary>
        /// <param name="graphTitle">Title of the graph</param>
        /// <param name="yUnit">YUnitType </param>
        public virtual void InitializeTimeDomainGraph(string graphTitle, YUnitType yUnit)
        {
            // Locking on the graph serialises concurrent setup calls on the same control.
            lock (m_SlotDomainGraph)
            {
                // Set titles.
                m_SlotDomainGraph.Text = graphTitle;
                m_SlotDomainGraph.Title = graphTitle;
                m_SlotDomainGraph.Name = graphTitle;

                // Set X axis range.
                double minX = 0;
                // The X axis spans 0 to 15.
                const double maxX = 15;

                // Set Y axis range.
                double minY = 0;
                double maxY = 0;
                // Example: Center with reference -20 and 10 per division gives -70 to 30. An
                // unlisted position leaves both limits at 0.
                var refPos = (YRefPosition) m_yScaleRefPos.Value;
                double refLevel = m_yScaleRef.Value;
                double scaleLevel = m_yScaleDiv.Value;
                switch (refPos)
                {
                    case YRefPosition.Center:
                        minY = refLevel - scaleLevel*5;
                        maxY = refLevel + scaleLevel*5;
                        break;
                    case YRefPosition.Bottom:
                        minY = refLevel - scaleLevel*10;
                        maxY = refLevel;
                        break;
                    case YRefPosition.Top:
                        minY = refLevel;
                        maxY = refLevel + scaleLevel*10;
                        break;
                }

                // Set up the axis style.
                m_SlotDomainGraph.SetUpXRange(minX, maxX);

                // Applies the range chosen from the named reference position, unlike AdjustYRange,
                // which derives it from the enum's numeric value.
                m_SlotDomainGraph.SetUpYRange(minY, maxY);

                // Labels for the reference level.
                m_SlotDomainGraph.YRef.UnitType = yUnit;
                m_SlotDomainGraph.YRef.Value = refLevel;

                // Initialize the trace and marker data on the graphs
                m_SlotDomainGraph.Traces[0].DrawMode = TraceDrawMode.average;
                m_SlotDomainGraph.Traces[1].DrawMode = TraceDrawMode.average;
                // OnePointLine is set on both traces, along with averaged drawing.
                m_SlotDomainGraph.Traces[0].OnePointLine = true;
                m_SlotDomainGraph.Traces[1].OnePointLine = true;
                m_SlotDomainGraph.Traces[0].On = true;
                m_SlotDomainGraph.Traces[1].On = true;
            }
        }

        /// <summary>
        /// IEvmMeasurement
        /// </summary>
        public IEvmMeasurement ParentMeas
        {
            get { return m_ParentMeas; }
            set
            {
                m_ParentMeas = value;
                // Order: parameters first, then the trace, then display parameters and
                // subscriptions, each depending on the one before.
                if (m_ParentMeas != null)
                {
                    SetParameters();
                    if (GetTrace != null)
                    {
                        m_trace = GetTrace();
                    }
                    if (value != null && InitParam != null)
                    {
                        InitParam();
                        SetEventHandlers();
                    }
                }
            }
        }

        /// <summary>
        /// IEvmViewContainer
        /// </summary>
        public IEvmViewContainer ParentDisplay
        {
            get { return m_ParentDisplay; }
            // Only stores the container; nothing is re-read or re-subscribed.
            set { m_ParentDisplay = value; }
        }

        /// <summary>
        /// Rho SlotDomain Graph
        /// </summary>        
        public SlotDomainGraph RhoSlotDomainGraph
        {
            get { return m_SlotDomainGraph; }
        }


        /// <summary>
        ///     PrepareResources
        /// </summary>
        public void PrepareResources()
        {
        }

        /// <summary>
        ///     ReleaseResources.
        /// </summary>
        public void ReleaseResources()
        {
            // The helpers take these buffers by ref, so the next update supplies arrays of the
            // needed length.
            m_traceArray = null;
            m_limitArray = null;
            m_SlotDomainGraph.Traces.ReleaseResources();
        }

        #region Delegates

        /// <summary>
        /// Returns the list parameter whose values become graph trace 0.
        /// </summary>
        protected delegate SAListParameter<double> GetTraceDelegate();

        protected delegate void InitializeDispParamDel();

        private delegate void TraceUpdated(double[] trace, double limit);

        #endregion
    }
}
