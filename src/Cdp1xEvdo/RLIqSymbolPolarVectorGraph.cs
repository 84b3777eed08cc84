/*
 * Shows reverse-link I/Q symbols as a constellation on a polar graph. The constructor builds and
 * styles the graph, and InitializeParameters must then fetch the trace array, Walsh code length
 * and number, measurement interval and dirty flag from the shared data dictionary before events
 * are wired or DrawResults runs. DrawResults reads interleaved I/Q pairs from trace slot 8 and
 * splits them into two symbol vectors. It labels the graph with the code and symbol counts and
 * loads the vectors into the first trace. Dirty-flag changes and activation toggle the graph's
 * dirty marker on the control's thread, and OnRefresh passes trace refreshes on to TraceRefreshed
 * listeners.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Agilent.Common.MemoryManager;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.DemodMeasUtil;
using Agilent.SA.Utils;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Cdp1xEvdo
{
    /// <summary>
    /// RL I/Q symbol polar vector graph
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class RLIqSymbolPolarVectorGraph : ResultControl
    {
        private ConstellationGraph m_iqPolarGraph;
        private IBooleanParameter m_dirtyFlag;
        private const int Y_MARGIN_TOP = 50;
        public const int DEFAULT_NUM_OF_SLOTS = 15;
        public const int DEFAULT_NUM_OF_SYMBOLS_PER_SLOT = 10;
        public const int DIRTY_MARKER_X_ADJUSMENT = -30;
        private SpannedArray<float> m_iSymbolVector;
        private SpannedArray<float> m_qSymbolVector;
        private IDataDictionary _data;
        private SAListParameterArray<double> m_traceArray;
        private IIntParameter m_sresCodeLevel;
        private IIntParameter m_sresCodeNumber;
        private IDoubleParameter m_sresMeasInterval;

        public event EventHandler TraceRefreshed;

        public RLIqSymbolPolarVectorGraph(IDataDictionary data)
        {
            _data = data;
            InitializeComponent();
            // The title starts at half the control width; UpdateGraphTitle moves it to the
            // graticule origin each time results are drawn.
            m_iqPolarGraph.GraphTitleText = new SimpleTextDisplay("I/Q Symb Polar Vector", Width / 2, 25, 0, 0);
            ((SimpleTextDisplay)m_iqPolarGraph.TextUnderGraph).Visible = true;
            m_iqPolarGraph.DirtyMarkerXAdjust = DIRTY_MARKER_X_ADJUSMENT;
            DefaultGraph = m_iqPolarGraph;
        }

        /// <summary>
        /// Must run before InitializeEvents and DrawResults, since both dereference these fields;
        /// the quad view calls it right after construction.
        /// </summary>
        public void InitializeParameters()
        {
            m_traceArray = _data.SafeGet<SAListParameterArray<double>>(RLNameStringResults.TraceArray);
            m_sresCodeLevel = _data.SafeGet<IIntParameter>("WalshCodeLength");
            m_sresCodeNumber = _data.SafeGet<IIntParameter>("WalshCodeNum");
            m_sresMeasInterval = _data.SafeGet<IDoubleParameter>("MeasInterval");
            m_dirtyFlag = _data.SafeGet<IBooleanParameter>("DirtyMarker");
        }

        protected override void InitializeEvents()
        {
            base.InitializeEvents();
            // Ties the marker to the flag; m_dirtyFlag must already be set by InitializeParameters
            // or there is nothing to subscribe to.
            EventConnectionManager.Add(m_dirtyFlag, new EventHandler(DirtyFlag_ValueChanged));
        }

        protected override void UnInitializeEvents()
        {
            base.UnInitializeEvents();
            EventConnectionManager.Remove(m_dirtyFlag);
        }

        protected override void Activate()
        {
            base.Activate();
            // Applies the flag's current value at once instead of waiting for the next change
            // event.
            DirtyFlag_ValueChanged(null, EventArgs.Empty);
        }

        protected override void InActivate()
        {
            base.InActivate();
        }

        private void InitializeComponent()
        {
            m_iqPolarGraph = new ConstellationGraph();
            SuspendLayout();
            //
            // _border
            //
            _border.Name = "_border";
            _border.Size = new Size(472, 360);
            //
            // m_iqPolarGraph
            //
            m_iqPolarGraph.AllowDrop = true;
            m_iqPolarGraph.AnnIsLinesTopAuto = true;
            m_iqPolarGraph.AnnotationOn = true;
            m_iqPolarGraph.AnnXColor = Color.White;
            m_iqPolarGraph.AnnXNumberType = NumberType.Auto;
            m_iqPolarGraph.AnnXTitle = "";
            m_iqPolarGraph.AnnXVisible = false;
            m_iqPolarGraph.AnnXYIsForeColor = true;
            m_iqPolarGraph.AnnYColor = Color.White;
            m_iqPolarGraph.AnnYNumberType = NumberType.Auto;
            m_iqPolarGraph.AnnYTitle = "";
            m_iqPolarGraph.AnnYVisible = false;
            m_iqPolarGraph.BackColor = Color.Black;
            m_iqPolarGraph.BorderStyle = BorderType.None;
            m_iqPolarGraph.DataAsStrings = new string[] { "" };
            m_iqPolarGraph.DataCount = 6;
            m_iqPolarGraph.DataXUnit = "";
            m_iqPolarGraph.DataYUnit = "";
            m_iqPolarGraph.DebugMask = 0;
            m_iqPolarGraph.DebugName = "";
            m_iqPolarGraph.DirtyFlag = true;
            m_iqPolarGraph.Dock = DockStyle.Fill;
            m_iqPolarGraph.DrawAltColor = Color.Yellow;
            m_iqPolarGraph.DrawBarType = BarDrawType.Solid;
            m_iqPolarGraph.DrawColor = Color.FromArgb(255, 255, 0);
            m_iqPolarGraph.DrawGraphType = GraphDrawType.Constellation;
            m_iqPolarGraph.DrawLimit = DrawLimitType.None;
            m_iqPolarGraph.DrawLineWidth = 0f;
            m_iqPolarGraph.DrawPointType = PointDrawType.Line;
            m_iqPolarGraph.DrawShapeSize = 180;
            m_iqPolarGraph.DrawShapeType = ShapeDrawType.None;
            m_iqPolarGraph.DrawSymColor = Color.Lime;
            m_iqPolarGraph.DrawSymPilotShape = StateType.None;
            m_iqPolarGraph.DrawSymPilotSize = 15f;
            m_iqPolarGraph.DrawSymStateShape = StateType.Circle;
            m_iqPolarGraph.DrawSymStateSize = 15f;
            m_iqPolarGraph.DrawSymType = SymbolDrawType.Dot;
            m_iqPolarGraph.GraticuleOn = true;
            m_iqPolarGraph.GridBackColor = Color.Black;
            m_iqPolarGraph.GridBorderColor = Color.Gray;
            m_iqPolarGraph.GridBorderLineWidth = 2f;
            m_iqPolarGraph.GridBorderStyle = BorderType.None;
            m_iqPolarGraph.GridColor = Color.Gray;
            m_iqPolarGraph.GridLineWidth = 1f;
            m_iqPolarGraph.GridText = new string[] { "" };
            m_iqPolarGraph.GridVisible = true;
            m_iqPolarGraph.GridXLineType = GridDrawType.Linear;
            m_iqPolarGraph.GridXMaxDecades = 10d;
            m_iqPolarGraph.GridXTicks = 2;
            m_iqPolarGraph.GridYLineType = GridDrawType.Linear;
            m_iqPolarGraph.GridYTicks = 2;
            m_iqPolarGraph.IsChanged = false;
            m_iqPolarGraph.IsCustomerMarker = false;
            m_iqPolarGraph.IsKeyTranslateEnable = false;
            m_iqPolarGraph.IsLineOn = true;
            m_iqPolarGraph.IsRefreshOnChanged = true;
            m_iqPolarGraph.IsSymbolOn = true;
            m_iqPolarGraph.Location = new Point(0, 0);
            m_iqPolarGraph.MkrColor = Color.Red;
            m_iqPolarGraph.MkrIsOnDataPoint = true;
            m_iqPolarGraph.MkrsCount = 0;
            m_iqPolarGraph.MkrShape = MkrShapeType.Diamond;
            m_iqPolarGraph.MkrsIsAnnotVisible = true;
            m_iqPolarGraph.MkrsIsCustom = true;
            m_iqPolarGraph.MkrsIsKeyEnable = true;
            m_iqPolarGraph.MkrsIsMouseEnable = true;
            m_iqPolarGraph.MkrsLineWidth = 0f;
            m_iqPolarGraph.MkrVisible = false;
            m_iqPolarGraph.Name = "m_iqPolarGraph";
            m_iqPolarGraph.NumHDisplayLines = 2;
            m_iqPolarGraph.SclXCoordinate = XCoordType.Index;
            m_iqPolarGraph.SclXDataMax = 255.75;
            m_iqPolarGraph.SclXDataMin = 0d;
            m_iqPolarGraph.SclXStyle = XAxisType.Linear;
            m_iqPolarGraph.SclYCoordinate = YCoordType.Polar;
            m_iqPolarGraph.SclYMax = 1.5;
            m_iqPolarGraph.SclYMin = -1.5;
            m_iqPolarGraph.SclYStyle = YAxisType.Linear;
            m_iqPolarGraph.SelectedMarker = 1;
            m_iqPolarGraph.SelectedTrace = 1;
            m_iqPolarGraph.Size = new Size(472, 360);
            m_iqPolarGraph.TabIndex = 1;
            m_iqPolarGraph.Text = "constellationGraph";
            m_iqPolarGraph.Title = "";
            m_iqPolarGraph.TitleFont = new Font("Arial", 10f, FontStyle.Bold);
            m_iqPolarGraph.ValueFont = new Font("Arial", 10f);
            m_iqPolarGraph.YCenter = null;
            //
            // RLIqSymbolPolarVectorGraph
            //
            Controls.Add(m_iqPolarGraph);
            Name = "IqSymbolPolarVectorGraph";
            Size = new Size(472, 360);
            Controls.SetChildIndex(m_iqPolarGraph, 0);
            Controls.SetChildIndex(_border, 0);
            ResumeLayout(false);
        }

        public ConstellationGraph IqPolarGraph
        {
            get
            {
                return m_iqPolarGraph;
            }
        }

        public SpannedArray<float> ISymbolVector
        {
            get
            {
                return m_iSymbolVector;
            }
        }

        public SpannedArray<float> QSymbolVector
        {
            get
            {
                return m_qSymbolVector;
            }
        }

        private void UpdateGraphTitle()
        {
            string title = "I/Q Symb Polar Vector";
            m_iqPolarGraph.GraphTitleText = new SimpleTextDisplay(title, IqPolarGraph.Graticule.Xorig, IqPolarGraph.Graticule.Yorig - 25, 0, 0);
        }

        private void UpdateSymbolSlotInfo(int codeLevel, int codeIndex, int numOfSymbols, float numOfSlots)
        {
            string info = "W" + codeLevel.ToString() + "(" + codeIndex.ToString() + ") : " + numOfSymbols.ToString() + " symbs (" + numOfSlots.ToString() + " slots)";
            SetTextDisplayString(m_iqPolarGraph.TextUnderGraph, info);
            ((SimpleTextDisplay)m_iqPolarGraph.TextUnderGraph).X = m_iqPolarGraph.Graticule.Xorig;
            ((SimpleTextDisplay)m_iqPolarGraph.TextUnderGraph).Y = m_iqPolarGraph.Graticule.Yorig + m_iqPolarGraph.Graticule.Height;
        }

        private void SetTextDisplayString(TextDisplay tx, string text)
        {
            tx.UseExternalFormat = true;
            tx.FormatedString = text;
        }

        public void DrawResults()
        {
            ListValue traceData = m_traceArray[8].Value;
            // Zero or one values cannot form a pair, so they are treated like missing data and the
            // previous plot stays on screen.
            if (traceData == null || traceData.Length == 1 || traceData.Length == 0)
            {
                return;
            }

            float numOfSlots = (float)m_sresMeasInterval.Value;
            int symbolRate = CalculateUtil.GetSymbolRate(m_sresCodeLevel.Value);
            // Fractional products are truncated; for example, an interval of 1.5 slots with 10
            // symbols per slot gives 15 symbols.
            int numOfSymbols = (int)(numOfSlots * CalculateUtil.GetNumberOfSymbolPerSlot(symbolRate));
            // An interval too short to yield one symbol stops here, before the titles or the trace
            // are touched.
            if (numOfSymbols == 0)
            {
                return;
            }

            UpdateGraphTitle();
            // The label's symbol count comes from the interval, not from the trace length, so the
            // two can differ.
            UpdateSymbolSlotInfo(m_sresCodeLevel.Value, m_sresCodeNumber.Value, numOfSymbols, numOfSlots);

            // An odd trailing value is dropped by integer division; a length of 7 gives 3 points.
            int numOfPoints = traceData.Length / 2;
            // Both vectors are sized for numOfPoints before the loop indexes them, including after
            // ReleaseResources has set them to null.
            WcdmaCommonUtil.AllocateArray(ref m_iSymbolVector, numOfPoints);
            WcdmaCommonUtil.AllocateArray(ref m_qSymbolVector, numOfPoints);
            for (int i = 0; i < numOfPoints; i++)
            {
                m_iSymbolVector[i] = Convert.ToSingle(traceData[2 * i]);
                m_qSymbolVector[i] = Convert.ToSingle(traceData[2 * i + 1]);
            }

            // The x range covers indices 0 to numOfPoints - 1, matching the graph's index
            // x-coordinate setting.
            m_iqPolarGraph.SetUpXRange(0d, numOfPoints - 1);
            m_iqPolarGraph.Traces[0].NumValidPoints = numOfPoints;
            m_iqPolarGraph.Traces[0].UpdateComplexTrace(0d, 1d, m_iSymbolVector, m_qSymbolVector, numOfPoints);
            m_iqPolarGraph.Traces[0].On = true;
            // Passing false repaints the graph without invalidating its child controls.
            m_iqPolarGraph.Invalidate(false);
        }

        public void OnRefresh(object sender, EventArgs e)
        {
            // The cast throws InvalidCastException if the event arguments are not
            // RefreshEventArgs.
            RefreshEventArgs args = (RefreshEventArgs)e;
            string refreshType = args.RefreshType;
            // Other refresh types are ignored.
            if (refreshType == "TraceResults")
            {
                m_iqPolarGraph.Refresh(RefreshType.Trace);
                m_iqPolarGraph.Refresh(RefreshType.All);
                // The event is raised only after both refreshes, so listeners see the redrawn
                // graph.
                if (TraceRefreshed != null)
                {
                    TraceRefreshed(this, EventArgs.Empty);
                }
            }
        }

        private void DirtyFlag_ValueChanged(object sender, EventArgs e)
        {
            // The marker update is posted through SafeBeginInvoke so the graph is changed on the
            // control's thread; Activate also calls this with a null sender.
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
            {
                m_iqPolarGraph.DirtyMarker.Visible = m_dirtyFlag.Value;
                m_iqPolarGraph.Invalidate(false);
            }));
        }

        /// <summary>
        /// Drops the symbol vectors and the trace buffers; the next DrawResults sizes the vectors
        /// again.
        /// </summary>
        public void ReleaseResources()
        {
            m_iSymbolVector = null;
            m_qSymbolVector = null;
            m_iqPolarGraph.Traces.ReleaseResources();
        }
    }
}
