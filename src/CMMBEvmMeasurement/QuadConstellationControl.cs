using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Graph.OfdmaUtilities;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Agilent.Common.MemoryManager;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.CMMBEvmMeasurement
{
    [DesignerCategory("")]
    public class QuadConstellationControl : ResultControl
    {
        private IContainer components;

        /// <summary>
        /// Number of I/Q pairs last copied from "IqMeas", which is half the length of its
        /// interleaved list.
        /// </summary>
        private int m_traceLength;
        private SpannedArray<float> m_iTrace;
        private SpannedArray<float> m_qTrace;
        /// <summary>
        /// Reference states, interleaved as I0, Q0, I1, Q1 and so on, passed directly to the graph
        /// as its symbol states.
        /// </summary>
        private float[] m_iqRefTrace;
        /// <summary>
        /// Set by OnIqTraceUpdated and read by DrawResults to decide whether trace 0 is shown.
        /// </summary>
        private bool m_IqTraceDisplay;

        private IMeasurement m_ParentMeas;
        private IDataDictionary m_Data;
        private CMMBEvmViewContainer m_ParentDisplay;
        private IResultsView m_ParentView;

        private ConstellationGraph m_PolarGraph;
        private IEnumParameter m_VecConstln;

        /// <summary>
        /// Kept in a field so that ControlInactivate removes the same delegate instance that
        /// ControlActivate added.
        /// </summary>
        private EventHandler m_dirtyMarkerHandler;

        /// <summary>
        /// Upper limit on the number of reference I/Q pairs copied; longer "IqRef" lists are cut to
        /// this many pairs.
        /// </summary>
        private int maxPolarResultLen = 9228;

        public QuadConstellationControl(IMeasurement parent, CMMBEvmViewContainer display, IResultsView view)
        {
            InitializeComponent();

            // Set here rather than in InitializeComponent, because m_PolarGraph is first created
            // inside that call.
            m_PolarGraph.GraphTitleText.Name = "Polar Graph";

            m_ParentMeas = parent;
            m_Data = m_ParentMeas.DataDictionary;
            m_ParentDisplay = display;
            m_ParentView = view;

            m_VecConstln = m_Data.SafeGet<IEnumParameter>("VecAndConstln");

            m_traceLength = 0;
            m_IqTraceDisplay = false;
            // Zero-length arrays are placeholders; the first non-empty trace has a different
            // length and causes a reallocation.
            m_iTrace = new SpannedArray<float>(0);
            m_qTrace = new SpannedArray<float>(0);

            InitializePolarGraph();

            DefaultGraph = (DisplayBase)m_PolarGraph;

            m_dirtyMarkerHandler = new EventHandler(dirtyMarker_ValueChanged);
        }

        /// <summary>
        /// releases resources
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public void ReleaseResources()
        {
            m_iTrace = null;
            m_qTrace = null;
            m_iqRefTrace = new float[0];
            m_PolarGraph.Traces.ReleaseResources();
        }

        /// <summary>
        /// creates a ConstellationGraph to put into the display
        /// </summary>
        private void InitializeComponent()
        {
            m_PolarGraph = new ConstellationGraph();
            SuspendLayout();

            _border.Name = "_border";
            _border.Size = new Size(840, 616);

            m_PolarGraph.AllowDrop = true;
            m_PolarGraph.AnnIsLinesTopAuto = true;
            m_PolarGraph.AnnotationOn = true;
            m_PolarGraph.AnnXColor = Color.White;
            m_PolarGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Real;
            m_PolarGraph.AnnXTitle = "";
            m_PolarGraph.AnnXVisible = false;
            m_PolarGraph.AnnXYIsForeColor = true;
            m_PolarGraph.AnnYColor = Color.White;
            m_PolarGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Real;
            m_PolarGraph.AnnYTitle = "";
            m_PolarGraph.AnnYVisible = false;
            m_PolarGraph.BackColor = Color.Black;
            m_PolarGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.DefaultBorder;
            m_PolarGraph.DataAsStrings = new[] { "" };
            m_PolarGraph.DataCount = 6;
            m_PolarGraph.DataXUnit = "";
            m_PolarGraph.DataYUnit = "";
            m_PolarGraph.DebugMask = 0;
            m_PolarGraph.DebugName = "";
            m_PolarGraph.DirtyFlag = true;
            m_PolarGraph.DirtyMarkerFont = new Font("Arial", 30F);
            m_PolarGraph.DirtyMarkerXAdjust = 10;
            m_PolarGraph.DirtyMarkerYAdjust = 0;
            m_PolarGraph.Dock = DockStyle.Fill;
            m_PolarGraph.DrawAltColor = Color.Red;
            m_PolarGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.Solid;
            m_PolarGraph.DrawColor = Color.FromArgb(255, 255, 0);
            m_PolarGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.ColorMap;
            m_PolarGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.NoLimit;
            m_PolarGraph.DrawLineWidth = 0F;
            m_PolarGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.ExpandMax;
            m_PolarGraph.DrawShapeSize = 180;
            m_PolarGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.Line;
            m_PolarGraph.DrawSymColor = Color.Lime;
            m_PolarGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.Line;
            m_PolarGraph.DrawSymPilotSize = 15F;
            m_PolarGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.Circle;
            m_PolarGraph.DrawSymStateSize = 15F;
            m_PolarGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.Line;
            m_PolarGraph.GraticuleOn = true;
            m_PolarGraph.GridBackColor = Color.Black;
            m_PolarGraph.GridBorderColor = Color.Gray;
            m_PolarGraph.GridBorderLineWidth = 2F;
            m_PolarGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.DefaultBorder;
            m_PolarGraph.GridColor = Color.Gray;
            m_PolarGraph.GridLineWidth = 1F;
            m_PolarGraph.GridText = new[] { "" };
            m_PolarGraph.GridVisible = true;
            m_PolarGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Piano;
            m_PolarGraph.GridXMaxDecades = 10;
            m_PolarGraph.GridXTicks = 2;
            m_PolarGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Piano;
            m_PolarGraph.GridYTicks = 2;
            m_PolarGraph.IsChanged = true;
            m_PolarGraph.IsCustomerMarker = false;
            m_PolarGraph.IsKeyTranslateEnable = false;
            m_PolarGraph.IsLineOn = true;
            m_PolarGraph.IsRefreshOnChanged = true;
            m_PolarGraph.IsSymbolOn = false;
            m_PolarGraph.Location = new Point(0, 0);
            m_PolarGraph.MkrColor = Color.Red;
            m_PolarGraph.MkrIsOnDataPoint = true;
            m_PolarGraph.MkrsCount = 0;
            m_PolarGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.Diamond;
            m_PolarGraph.MkrsIsAnnotVisible = true;
            m_PolarGraph.MkrsIsCustom = true;
            m_PolarGraph.MkrsIsKeyEnable = true;
            m_PolarGraph.MkrsIsMouseEnable = true;
            m_PolarGraph.MkrsLineWidth = 0F;
            m_PolarGraph.MkrVisible = false;
            m_PolarGraph.Name = "m_PolarGraph";
            m_PolarGraph.NumHDisplayLines = 2;
            m_PolarGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.Linear;
            m_PolarGraph.SclXDataMax = 255.75;
            m_PolarGraph.SclXDataMin = 0D;
            m_PolarGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.LinScaleFree;
            m_PolarGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Chart3dLowerXupperY;
            m_PolarGraph.SclYMax = 1.5;
            m_PolarGraph.SclYMin = -1.5;
            m_PolarGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.OptimalScale;
            m_PolarGraph.SelectedMarker = 1;
            m_PolarGraph.SelectedTrace = 1;
            m_PolarGraph.Size = new Size(840, 616);
            m_PolarGraph.TabIndex = 3;
            m_PolarGraph.Title = "";
            m_PolarGraph.TitleFont = new Font("Arial", 10F, FontStyle.Bold);
            m_PolarGraph.ValueFont = new Font("Arial", 10F);
            m_PolarGraph.YCenter = null;

            AllowDrop = true;
            BackColor = Color.Black;
            Controls.Add(m_PolarGraph);
            Name = "I/Q Measured Polar Graph";
            Size = new Size(840, 616);

            Controls.SetChildIndex(m_PolarGraph, 0);
            Controls.SetChildIndex(_border, 0);

            ResumeLayout(false);
        }

        private void InitializePolarGraph()
        {
            m_PolarGraph.TitleOffset = 55;
            // Runs after InitializeComponent and overrides some of its settings. For example, the
            // Y coordinate type becomes ChartIQ in place of Chart3dLowerXupperY.
            m_PolarGraph.SetUpXRange(0, 65535);
            m_PolarGraph.SetUpYRange(-1.5, 1.5);
            m_PolarGraph.CData.PointsPerSymbol = 1;
            m_PolarGraph.CData.XPointsPerSymbol = 1;
            m_PolarGraph.CDraw.SymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.Dot;
            m_PolarGraph.CDraw.SymColor = Color.Blue;
            m_PolarGraph.CDraw.ShapeSize = 1;
            m_PolarGraph.CDraw.SymStateShape = Agilent.SA.Graph.DrawEngine.StateType.Line;
            m_PolarGraph.Graticule.ShowScalePDiv = true;
            m_PolarGraph.GraticuleOn = true;
            m_PolarGraph.CScale.YCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.ChartIQ;
        }

        public void OnIqTraceUpdated()
        {
            // The flag is cleared first, so any early exit or skipped update leaves trace 0 marked
            // as not displayable.
            m_IqTraceDisplay = false;
            SAListParameter<float> iqParam = m_Data.SafeGet<SAListParameter<float>>("IqMeas");

            // An empty list returns at once. A list of 1 or 2 values skips the copy below, so the
            // trace keeps its earlier data.
            if (iqParam.Value.Length == 0)
            {
                return;
            }

            if (iqParam != null && iqParam.Value.Length > 2)
            {
                // If the list has an odd length, the last value is dropped. For example, 7 values
                // give 3 pairs.
                m_traceLength = iqParam.Value.Length / 2;
                if (m_iTrace == null || m_iTrace.Length != m_traceLength)
                {
                    m_iTrace = new SpannedArray<float>(m_traceLength);
                }

                if (m_qTrace == null || m_qTrace.Length != m_traceLength)
                {
                    m_qTrace = new SpannedArray<float>(m_traceLength);
                }

                for (int x = 0; x < m_traceLength; x++)
                {
                    m_iTrace[x] = iqParam.Value[x * 2];
                    m_qTrace[x] = iqParam.Value[x * 2 + 1];
                }

                // The valid-point count is set even when the data is not pushed to the trace in
                // the branch below.
                m_PolarGraph.Traces[0].NumValidPoints = m_traceLength;
                // The trace is pushed only when the logical channel is valid and the measurement
                // is either not Rcc or is frame-synchronized. DrawResults tests the same condition
                // in negated form.
                if ((m_PolarGraph.Traces[0].NumValidPoints > 0)
                   && !m_Data.SafeGet<IBooleanParameter>("InvalidLCH").Value
                   && (!m_Data.SafeGet<IEnumParameter>("EVM Meas Type").Value.Equals(enumEVMMeasType.Rcc)
                   || m_Data.SafeGet<IBooleanParameter>("IsFrameSync").Value))
                {
                    m_PolarGraph.Traces[0].UpdateComplexTrace(0, 1, m_iTrace, m_qTrace, m_traceLength);
                    m_IqTraceDisplay = true;
                }
                else
                {
                    m_IqTraceDisplay = false;
                }
            }
        }

        public void OnIqRefTraceUpdated()
        {
            SAListParameter<float> iqParam = m_Data.SafeGet<SAListParameter<float>>("IqRef");

            // An empty list returns without changing anything, so the graph keeps the symbol
            // states from the previous update.
            if (iqParam.Value.Length == 0)
            {
                return;
            }

            if (iqParam != null && iqParam.Value.Length > 2)
            {
                int traceLength = iqParam.Value.Length / 2;
                // For example, 20000 values give 10000 pairs, which are capped at 9228, so 18456
                // floats are copied.
                int iLen = (traceLength > maxPolarResultLen) ? maxPolarResultLen : traceLength;
                m_iqRefTrace = new float[2 * iLen];

                for (int x = 0; x < 2 * iLen; x++)
                {
                    m_iqRefTrace[x] = Convert.ToSingle(iqParam.Value[x]);
                }
                m_PolarGraph.CDraw.SymStateShape = Agilent.SA.Graph.DrawEngine.StateType.Circle;
                m_PolarGraph.CData.SymStates = m_iqRefTrace;
                m_PolarGraph.CDraw.SymStateSize = 5;
            }
            else
            {
                // Reached when "IqRef" holds 1 or 2 values; the reference markers are then removed
                // from the graph.
                m_PolarGraph.CData.SymStates = null;
            }
        }

        // LINE/DOT CONTROL
        /// <summary>
        /// based on user preference, line and/or symbols are displayed
        /// </summary>
        /// <param name="vecConstln">0=Line and Symbol, 1=Line Only, 2=Symbol Only</param>
        public static void DetermineLineAndDot(ConstellationGraph graph, VecConstlnEnum vecConstln)
        {
            // Any value other than these three cases leaves both flags as they were.
            switch (vecConstln)
            {
                case VecConstlnEnum.Vector_Trace_Line_and_Symbol: graph.IsLineOn = true; graph.IsSymbolOn = true; break;
                case VecConstlnEnum.Vector_Trace_Line: graph.IsLineOn = true; graph.IsSymbolOn = false; break;
                case VecConstlnEnum.Vector_Trace_Symbol: graph.IsLineOn = false; graph.IsSymbolOn = true; break;
            }
        }

        public void DrawResults()
        {
            if (!m_Data.SafeGet<IBooleanParameter>("ScreenAnnotState").Value ||
                !m_Data.SafeGet<IBooleanParameter>("SystemAnnotations").Value)
            {
                m_PolarGraph.GraphTitleText.Visible = false;
            }
            else
            {
                m_PolarGraph.GraphTitleText.Visible = true;
            }
            if (m_Data.SafeGet<IBooleanParameter>("InvalidLCH").Value ||
                (m_Data.SafeGet<IEnumParameter>("EVM Meas Type").Value.Equals(enumEVMMeasType.Rcc)
                 && !m_Data.SafeGet<IBooleanParameter>("IsFrameSync").Value))
            {
                // Hides the trace when the channel is invalid, or when the measurement is Rcc and
                // not frame-synchronized.
                m_PolarGraph.Traces[0].On = false;
            }
            else
            {
                // This flag still holds the result of the previous OnIqTraceUpdated call, because
                // the refresh of the data happens after this line.
                m_PolarGraph.Traces[0].On = m_IqTraceDisplay;
            }
            OnIqTraceUpdated();

            OnIqRefTraceUpdated();

            // Forces symbol-only drawing on every update, replacing any mode chosen earlier
            // through DetermineLineAndDot.
            m_PolarGraph.IsSymbolOn = true;
            m_PolarGraph.IsLineOn = false;

            m_PolarGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.FrontBufferOnly);
        }

        public static Color[] GetColorTable(DisplayBase graph)
        {
            // MidnightBlack and UserTheme use the flat palette. BrightWhite, DeepBlue and any
            // other theme use the 3D palette.
            switch (graph.Themes.CurrentValue)
            {
                case ColorThemes.Type.MidnightBlack:
                case ColorThemes.Type.UserTheme:
                    return OfdmaColorUtilities.BrightColorsFlat;

                case ColorThemes.Type.BrightWhite:
                case ColorThemes.Type.DeepBlue:
                    return OfdmaColorUtilities.BrightColors3D;
            }

            return OfdmaColorUtilities.BrightColors3D;
        }

        #region Properties
        public ConstellationGraph PolarGraph
        {
            get
            {
                return m_PolarGraph;
            }
        }
        #endregion Properties

        #region Controls Events
        public void ControlActivate()
        {
            IBooleanParameter dirtyMarker = m_Data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyMarker.AfterValueChanged += m_dirtyMarkerHandler;
            // Called once right away so the marker matches the parameter's current value before
            // any change event arrives.
            dirtyMarker_ValueChanged(this, EventArgs.Empty);
        }

        public void ControlInactivate()
        {
            IBooleanParameter dirtyMarker = m_Data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyMarker.AfterValueChanged -= m_dirtyMarkerHandler;
            // The I/Q arrays are dropped here; OnIqTraceUpdated reallocates them because it checks
            // for null.
            m_iTrace = null;
            m_qTrace = null;
        }

        private void dirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            // The graph is updated through SafeBeginInvoke rather than directly. The value is read
            // again inside the lambda, so it reflects the parameter at the moment the work runs.
            this.SafeBeginInvoke(() =>
            {
                IBooleanParameter dirtyMarker = m_Data.SafeGet<IBooleanParameter>("DirtyMarker");
                m_PolarGraph.DirtyMarker.Visible = dirtyMarker.Value;
                m_PolarGraph.Invalidate(false);
            });
        }
        #endregion Controls Events
    }
}
