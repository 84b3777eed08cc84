/*
 * Shows demodulated DTMB I/Q points as a constellation on one ConstellationGraph hosted in a
 * result control. DrawResults drives each update. It sets title visibility from two annotation
 * flags, then calls OnIqTraceUpdated, which reads the interleaved I/Q list from the measurement's
 * data dictionary and splits it by carrier into an SI group and a UI group. It then calls
 * OnIqRefTraceUpdated to load reference symbol states, hands colors and segment data to the graph
 * and repaints. Buffers are kept as fields and rebuilt whenever they are null or the wrong length,
 * so ReleaseResources and ControlInactivate can drop them between updates.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Data;
using Keysight.SA.Data;
using Agilent.SA.Types;
using Agilent.SA.Types.Utilities;
using System.Drawing.Text;
using System.Reflection;
using Agilent.SA.Data.UI;
using Agilent.SA.Utils;
using Agilent.Common.MemoryManager;
using KeysightUid.Measurements.DTMBEvm;
using SASEMSPluginInterface;

namespace Agilent.SA.Measurements.DTMBEvmMeasurement
{
    /// <summary>
    /// Summary description for IqPolarGraphResult.
    /// </summary>
    /// 
    [DesignerCategory("")]
    public class IqPolarGraphResult : ResultControl
    {
        private System.ComponentModel.IContainer components;
        // Constants
        private const int SHORTARRAY_MAX = 42493;

        /// <summary>
        /// Carriers below this index count as SI in PN mode; with 3780 carriers per symbol that
        /// leaves 3744 UI carriers per symbol.
        /// </summary>
        private const int SI_NUM = 36;
        /// <summary>
        /// Carriers per symbol in the ResIqMeas list: it is the symbol stride when indexing that
        /// list and the full carrier span in PN mode.
        /// </summary>
        private const int SI_UI_NUM = 3780;


        // Variables
        private int m_traceLength;
        private IDoubleParameter m_RmsEvm;
        private Agilent.Common.MemoryManager.SpannedArray<float> m_iTrace;
        private Agilent.Common.MemoryManager.SpannedArray<float> m_qTrace;
        /// <summary>
        /// Reference constellation states copied from ConstelRef and given to the graph as
        /// CData.SymStates.
        /// </summary>
        private float[] m_iqRefTrace;
        /// <summary>
        /// Whether trace 0 has data to show; DrawResults copies it into Traces[0].On.
        /// </summary>
        private bool m_IqTraceDisplay;
        

        // SI, UI traces
        private Agilent.Common.MemoryManager.SpannedArray<float> m_iSI;
        private Agilent.Common.MemoryManager.SpannedArray<float> m_qSI;
        /// <summary>
        /// UI counterparts of the SI buffers. All four are sized to m_traceLength, so either group
        /// could hold every point of one update.
        /// </summary>
        private Agilent.Common.MemoryManager.SpannedArray<float> m_iUI;
        private Agilent.Common.MemoryManager.SpannedArray<float> m_qUI;

        private IMeasurement m_ParentMeas;
        private IDataDictionary m_data;

        // Container for form containing this control.
        private DTMBEvmViewContainer m_ParentDisplay;
        // Container for measurement view containing this control.
        private IResultsView m_ParentView;

        // Iq Polar Graph
        private ConstellationGraph m_PolarGraph;

        /// <summary>
        /// One segment value per plotted point, parallel to m_iTrace and m_qTrace; passed to the
        /// graph as CData.Segs.
        /// </summary>
        private short[] m_SymbolColorData;    // buffer for symbol color data

        /// <summary>
        /// Kept in a field so ControlActivate and ControlInactivate add and remove the same handler
        /// instance.
        /// </summary>
        private EventHandler m_dirtyMarkerHandler;

        /// <summary>
        /// Initialize a new instance of the IqPolarGraphResult class.
        /// </summary>
        public IqPolarGraphResult(IMeasurement parent, DTMBEvmViewContainer display, IResultsView view)
        {
            // Must run first, because it creates m_PolarGraph, which the following lines use.
            InitializeComponent();

            m_PolarGraph.GraphTitleText.Name = "I/Q Measured Polar Graph";

            m_ParentMeas = parent;
            m_data = m_ParentMeas.DataDictionary;
            m_ParentDisplay = display;
            m_ParentView = view;
            m_traceLength = 0;
            m_IqTraceDisplay = false;

            this.m_RmsEvm = m_data.SafeGet<IDoubleParameter>(@"dtmbEVM");

            // Zero-length buffers keep the fields non-null until the first OnIqTraceUpdated sizes
            // them.
            m_iTrace = new Agilent.Common.MemoryManager.SpannedArray<float>(0);
            m_qTrace = new Agilent.Common.MemoryManager.SpannedArray<float>(0);
            m_iSI = new Agilent.Common.MemoryManager.SpannedArray<float>(0);
            m_qSI = new Agilent.Common.MemoryManager.SpannedArray<float>(0);
            m_iUI = new Agilent.Common.MemoryManager.SpannedArray<float>(0);
            m_qUI = new Agilent.Common.MemoryManager.SpannedArray<float>(0);

            InitializePolarGraph();
            DefaultGraph = m_PolarGraph;

            // Created here but attached to DirtyMarker only in ControlActivate.
            m_dirtyMarkerHandler = new EventHandler(dirtyMarker_ValueChanged);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Release resources when infra needs memory for Reset
        /// For each array and every display set the reference to NULL
        /// OnPaint is not called after this
        /// Release Resouce will be called again before Reinitialize for potential InstConfig change
        /// </summary>
        public void ReleaseResources()
        {
            // OnIqTraceUpdated reallocates any buffer it finds null, so the next draw rebuilds
            // these; m_SymbolColorData is kept as is.
            m_iTrace = null;
            m_qTrace = null;
            m_iSI = null;
            m_qSI = null;
            m_iUI = null;
            m_qUI = null;
            // Set to an empty array rather than null.
            m_iqRefTrace = new float[0];
            m_PolarGraph.Traces.ReleaseResources();
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        /// 
        private void InitializeComponent()
        {
            this.m_PolarGraph = new Agilent.SA.Graph.ConstellationGraph();
            this.SuspendLayout();
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(840, 616);
            this.m_PolarGraph.AllowDrop = true;
            this.m_PolarGraph.AnnIsLinesTopAuto = true;
            this.m_PolarGraph.AnnotationOn = true;
            this.m_PolarGraph.AnnXColor = System.Drawing.Color.White;
            this.m_PolarGraph.AnnXNumberType =
                Agilent.SA.Graph.DrawEngine.NumberType.DOUBLE;
            this.m_PolarGraph.AnnXTitle = "";
            this.m_PolarGraph.AnnXVisible = false;
            this.m_PolarGraph.AnnXYIsForeColor = true;
            this.m_PolarGraph.AnnYColor = System.Drawing.Color.White;
            this.m_PolarGraph.AnnYNumberType =
                Agilent.SA.Graph.DrawEngine.NumberType.DOUBLE;
            this.m_PolarGraph.AnnYTitle = "";
            this.m_PolarGraph.AnnYVisible = false;
            this.m_PolarGraph.BackColor = System.Drawing.Color.Black;
            this.m_PolarGraph.BorderStyle =
                Agilent.SA.Graph.DrawEngine.BorderType.THIN;
            this.m_PolarGraph.DataAsStrings = new string[] {
        ""};
            this.m_PolarGraph.DataCount = 6;
            this.m_PolarGraph.DataXUnit = "";
            this.m_PolarGraph.DataYUnit = "";
            this.m_PolarGraph.DebugMask = 0;
            this.m_PolarGraph.DebugName = "";
            this.m_PolarGraph.DirtyFlag = true;
            this.m_PolarGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_PolarGraph.DirtyMarkerXAdjust = 10;
            this.m_PolarGraph.DirtyMarkerYAdjust = 0;
            this.m_PolarGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_PolarGraph.DrawAltColor = System.Drawing.Color.Red;
            this.m_PolarGraph.DrawBarType =
                Agilent.SA.Graph.DrawEngine.BarDrawType.NORMAL;
            this.m_PolarGraph.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_PolarGraph.DrawGraphType =
                Agilent.SA.Graph.DrawEngine.GraphDrawType.STEM;
            this.m_PolarGraph.DrawLimit =
                Agilent.SA.Graph.DrawEngine.DrawLimitType.DRAW_2D;
            this.m_PolarGraph.DrawLineWidth = 0F;
            this.m_PolarGraph.DrawPointType =
                Agilent.SA.Graph.DrawEngine.PointDrawType.LINE;
            this.m_PolarGraph.DrawShapeSize = 180;
            this.m_PolarGraph.DrawShapeType =
                Agilent.SA.Graph.DrawEngine.ShapeDrawType.RECTANGLE;
            this.m_PolarGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_PolarGraph.DrawSymPilotShape =
                Agilent.SA.Graph.DrawEngine.StateType.CROSS;
            this.m_PolarGraph.DrawSymPilotSize = 15F;
            this.m_PolarGraph.DrawSymStateShape =
                Agilent.SA.Graph.DrawEngine.StateType.DIAROMB;
            this.m_PolarGraph.DrawSymStateSize = 15F;
            this.m_PolarGraph.DrawSymType =
                Agilent.SA.Graph.DrawEngine.SymbolDrawType.DRAW_POINT;
            this.m_PolarGraph.GraticuleOn = true;
            this.m_PolarGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_PolarGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_PolarGraph.GridBorderLineWidth = 2F;
            this.m_PolarGraph.GridBorderStyle =
                Agilent.SA.Graph.DrawEngine.BorderType.THIN;
            this.m_PolarGraph.GridColor = System.Drawing.Color.Gray;
            this.m_PolarGraph.GridLineWidth = 1F;
            this.m_PolarGraph.GridText = new string[] {
        ""};
            this.m_PolarGraph.GridVisible = true;
            this.m_PolarGraph.GridXLineType =
                Agilent.SA.Graph.DrawEngine.GridDrawType.DASHED;
            this.m_PolarGraph.GridXMaxDecades = 10;
            this.m_PolarGraph.GridXTicks = ((short)(2));
            this.m_PolarGraph.GridYLineType =
                Agilent.SA.Graph.DrawEngine.GridDrawType.DASHED;
            this.m_PolarGraph.GridYTicks = ((short)(2));
            this.m_PolarGraph.IsChanged = true;
            this.m_PolarGraph.IsCustomerMarker = false;
            this.m_PolarGraph.IsKeyTranslateEnable = false;
            this.m_PolarGraph.IsLineOn = true;
            this.m_PolarGraph.IsRefreshOnChanged = true;
            this.m_PolarGraph.IsSymbolOn = false;
            this.m_PolarGraph.Location = new System.Drawing.Point(0, 0);
            this.m_PolarGraph.MkrColor = System.Drawing.Color.Red;
            this.m_PolarGraph.MkrIsOnDataPoint = true;
            this.m_PolarGraph.MkrsCount = 0;
            this.m_PolarGraph.MkrShape =
                Agilent.SA.Graph.DrawEngine.MkrShapeType.CROSSHAIR;
            this.m_PolarGraph.MkrsIsAnnotVisible = true;
            this.m_PolarGraph.MkrsIsCustom = true;
            this.m_PolarGraph.MkrsIsKeyEnable = true;
            this.m_PolarGraph.MkrsIsMouseEnable = true;
            this.m_PolarGraph.MkrsLineWidth = 0F;
            this.m_PolarGraph.MkrVisible = false;
            this.m_PolarGraph.Name = "m_PolarGraph";
            this.m_PolarGraph.NumHDisplayLines = 2;
            this.m_PolarGraph.SclXCoordinate =
                Agilent.SA.Graph.DrawEngine.XCoordType.LOG10;
            this.m_PolarGraph.SclXDataMax = 255.75;
            this.m_PolarGraph.SclXDataMin = 0;
            this.m_PolarGraph.SclXStyle =
                Agilent.SA.Graph.DrawEngine.XAxisType.AUTO;
            this.m_PolarGraph.SclYCoordinate =
                Agilent.SA.Graph.DrawEngine.YCoordType.CHI;
            this.m_PolarGraph.SclYMax = 1.5;
            this.m_PolarGraph.SclYMin = -1.5;
            this.m_PolarGraph.SclYStyle =
                Agilent.SA.Graph.DrawEngine.YAxisType.AUTO;
            this.m_PolarGraph.SelectedMarker = 1;
            this.m_PolarGraph.SelectedTrace = 1;
            this.m_PolarGraph.Size = new System.Drawing.Size(840, 616);
            this.m_PolarGraph.TabIndex = 3;
            this.m_PolarGraph.Title = "";
            this.m_PolarGraph.TitleFont = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this.m_PolarGraph.ValueFont = new System.Drawing.Font("Arial", 12F);
            this.m_PolarGraph.YCenter = null;
            this.AllowDrop = true;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.m_PolarGraph);
            this.Name = "IqMeasuredPolarResultControl";
            this.Size = new System.Drawing.Size(840, 616);
            this.Controls.SetChildIndex(this.m_PolarGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }
        #endregion
        
        /// <summary>
        /// Applies the constellation settings not made in InitializeComponent: one point per
        /// symbol, small rectangle symbols, scale-per-division labels and a circular Y coordinate.
        /// </summary>
        private void InitializePolarGraph()
        {
            // Polar Graph format
            m_PolarGraph.Traces[0].Label.Name = "I/Q Polar";

            // Initial x axis range
            m_PolarGraph.SetUpXRange(0, 65535);

            // Initial y axis range
            m_PolarGraph.SetUpYRange(-1.5, 1.5);

            // Constellation
            m_PolarGraph.CData.PointsPerSymbol = 1;
            m_PolarGraph.CData.XPointsPerSymbol = 1;

            // set default symbol draw type
            m_PolarGraph.CDraw.SymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.DRAW_RECT;

            //Color Theme -- black background
            m_PolarGraph.CDraw.SymColor = System.Drawing.Color.Blue;
            m_PolarGraph.CDraw.ShapeSize = 1;
            m_PolarGraph.CDraw.SymStateShape = Agilent.SA.Graph.DrawEngine.StateType.DEFAULT;

            m_PolarGraph.Graticule.ShowScalePDiv = true;

            // Need to set the scale last since some of needs to use the graticule
            m_PolarGraph.GraticuleOn = true;
            // Set after GraticuleOn, as the comment above requires, because the scale setup uses
            // the graticule.
            m_PolarGraph.CScale.YCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.CIRCLE;
        }

        /// <summary> 
        /// When I Q trace being updated, I Q graph needs to be updated.
        /// </summary>
        public void OnIqTraceUpdated()
        {
            // Cleared first so that an early return leaves trace 0 hidden on the next DrawResults.
            m_IqTraceDisplay = false;

            SAListParameter<float> iqTrace = m_data.SafeGet<SAListParameter<float>>(@"ResIqMeas");
            // An empty list leaves the previous buffers and m_traceLength as they were.
            if (iqTrace.Value.Length == 0)
                return;

            // At least three values are needed; shorter lists are ignored like empty ones.
            if ((iqTrace != null) && (iqTrace.Value.Length > 2))
            {
                int numDemodSymbol = m_data.SafeGet<IIntParameter>(@"NumDemodSymbols").Value;
                int siCnt = 0;
                int uiCnt = 0;

                int startCarrNum;
                int stopCarrNum;
                // In PN mode the whole 3780-carrier range is plotted; in other modes the
                // StartCarrNum..StopCarrNum range from the dictionary is used.
                if ((int)m_data.SafeGet<IEnumParameter>(@"Mode").Value == (int)DTMBModeParamStateFactory.enumMode.PN)
                {
                    startCarrNum = 0;
                    stopCarrNum = SI_UI_NUM - 1;
                }
                else
                {
                    startCarrNum = m_data.SafeGet<IIntParameter>(@"StartCarrNum").Value;
                    stopCarrNum = m_data.SafeGet<IIntParameter>(@"StopCarrNum").Value;
                }

                // Point count for the chosen carrier range over all symbols. For example, PN mode
                // with 10 symbols gives 3780 * 10 = 37800.
                m_traceLength = (stopCarrNum - startCarrNum + 1) * numDemodSymbol;

                if (m_iSI == null || m_iSI.Length != m_traceLength)
                {
                    m_iSI = new Agilent.Common.MemoryManager.SpannedArray<float>(m_traceLength);
                }
                if (m_qSI == null || m_qSI.Length != m_traceLength)
                {
                    m_qSI = new Agilent.Common.MemoryManager.SpannedArray<float>(m_traceLength);
                }
                if (m_iUI == null || m_iUI.Length != m_traceLength)
                {
                    m_iUI = new Agilent.Common.MemoryManager.SpannedArray<float>(m_traceLength);
                }
                if (m_qUI == null || m_qUI.Length != m_traceLength)
                {
                    m_qUI = new Agilent.Common.MemoryManager.SpannedArray<float>(m_traceLength);
                }

                // get the si and ui trace
                //
                for (int symbol = 0; symbol < numDemodSymbol; symbol++)
                {
                    for (int carr = startCarrNum; carr <= stopCarrNum; carr++)
                    {
                        if ((symbol * SI_UI_NUM + carr) * 2 + 1 < iqTrace.Value.Length)
                        {
                            if (((DTMBModeParamStateFactory.enumMode)m_data.SafeGet<IEnumParameter>(@"Mode").Value).Equals(DTMBModeParamStateFactory.enumMode.PN))
                            {
                                // In PN mode, carriers 0..35 go to SI and the rest go to UI; with
                                // 10 symbols that gives 360 SI points and 37440 UI points.
                                if (carr < SI_NUM)
                                {
                                    m_iSI[siCnt] = iqTrace.Value[(symbol * SI_UI_NUM + carr) * 2];
                                    m_qSI[siCnt] = iqTrace.Value[(symbol * SI_UI_NUM + carr) * 2 + 1];
                                    siCnt++;
                                }
                                else
                                {
                                    m_iUI[uiCnt] = iqTrace.Value[(symbol * SI_UI_NUM + carr) * 2];
                                    m_qUI[uiCnt] = iqTrace.Value[(symbol * SI_UI_NUM + carr) * 2 + 1];
                                    uiCnt++;
                                }
                            }
                            else
                            {
                                // In other modes, carriers below 18 or at 3762 and above (the
                                // first and last 18 of the 3780) go to SI, and the rest of the
                                // selected range goes to UI.
                                if (carr < 18 || carr >= 3762)
                                {
                                    m_iSI[siCnt] = iqTrace.Value[(symbol * SI_UI_NUM + carr) * 2];
                                    m_qSI[siCnt] = iqTrace.Value[(symbol * SI_UI_NUM + carr) * 2 + 1];
                                    siCnt++;
                                }
                                else
                                {
                                    m_iUI[uiCnt] = iqTrace.Value[(symbol * SI_UI_NUM + carr) * 2];
                                    m_qUI[uiCnt] = iqTrace.Value[(symbol * SI_UI_NUM + carr) * 2 + 1];
                                    uiCnt++;
                                }
                            }
                        }
                    }
                }

                // The plotted point count is capped at 42493. For example, PN mode with 12 symbols
                // gives 45360 points, so only the first 42493 are drawn: SI points first, with the
                // UI tail cut off.
                if (m_traceLength > SHORTARRAY_MAX)
                {
                    m_traceLength = SHORTARRAY_MAX;
                    uiCnt = m_traceLength - siCnt;
                }
                if (m_iTrace == null || m_iTrace.Length != m_traceLength)
                {
                    m_iTrace = new SpannedArray<float>(m_traceLength);
                }
                if (m_qTrace == null || m_qTrace.Length != m_traceLength)
                {
                    m_qTrace = new SpannedArray<float>(m_traceLength);
                }
                if (m_SymbolColorData == null || m_SymbolColorData.Length != m_traceLength)
                {
                    m_SymbolColorData = new short[m_traceLength];
                }

                // Combine SI, UI data, and generate data's color info
                //
                //SI, first half data
                for (int i = 0; i < siCnt; i++)
                {
                    // SI points fill the front of the combined trace with segment value 81.
                    m_iTrace[i] = m_iSI[i];
                    m_qTrace[i] = m_qSI[i];
                    m_SymbolColorData[i] = 81;
                }

                //UI, second half data
                for (int i = siCnt; i < m_traceLength; i++)
                {
                    // UI points fill the rest up to m_traceLength with segment value 60, reading
                    // m_iUI from index 0.
                    m_iTrace[i] = m_iUI[i - siCnt];
                    m_qTrace[i] = m_qUI[i - siCnt];
                    m_SymbolColorData[i] = 60;
                }

                m_PolarGraph.Traces[0].NumValidPoints = m_traceLength;
                if (m_PolarGraph.Traces[0].NumValidPoints > 0)
                {
                    // Copies m_traceLength I/Q pairs into trace 0. With zero points this call is
                    // skipped and the trace is marked hidden.
                    m_PolarGraph.Traces[0].UpdateComplexTrace(0, 1, m_iTrace, m_qTrace, m_traceLength);
                    m_IqTraceDisplay = true;
                }
                else
                {
                    m_IqTraceDisplay = false;
                }
            }
        }

        // Determine how to display the polar graph
        public static void DetermineLineAndDot(ConstellationGraph graph, VecConstlnEnum vecConstln)
        {
            
            // Sets only the line and symbol flags; any other enum value leaves the graph
            // unchanged. Because it is static, callers can apply it to any ConstellationGraph.
            switch (vecConstln)
            {
                case VecConstlnEnum.LINE_AND_DOT:
                    graph.IsLineOn = true;
                    graph.IsSymbolOn = true;
                    break;
                case VecConstlnEnum.LINE:
                    graph.IsLineOn = true;
                    graph.IsSymbolOn = false;
                    break;
                case VecConstlnEnum.DOT:
                    graph.IsLineOn = false;
                    graph.IsSymbolOn = true;
                    break;
                default:
                    break;
            }
        }

        public void OnIqRefTraceUpdated()
        {
            // As with ResIqMeas, a list of fewer than three values leaves the current reference
            // states unchanged.
            SAListParameter<float> qamLTERef = m_data.SafeGet<SAListParameter<float>>(@"ConstelRef");
            if (qamLTERef.Value.Length == 0)
                return;

            if ((qamLTERef != null) && (qamLTERef.Value.Length > 2))
            {
                // A new array is built on each call, so the graph receives a fresh SymStates array
                // on every update.
                m_iqRefTrace = new float[qamLTERef.Value.Length];

                for (int i = 0; i < qamLTERef.Value.Length; i++)
                {
                    m_iqRefTrace[i] = Convert.ToSingle(qamLTERef.Value[i]);
                }

                // Switches state markers to the reference shape at size 5, replacing the DEFAULT
                // shape set in InitializePolarGraph.
                m_PolarGraph.CDraw.SymStateShape = Agilent.SA.Graph.DrawEngine.StateType.REF_MOD;
                m_PolarGraph.CData.SymStates = m_iqRefTrace;
                m_PolarGraph.CDraw.SymStateSize = 5;
            }
        }

        /// <summary>
        /// Draws the data arrays provided to this class using the most 
        /// recent ConstellationData.  
        /// </summary>
        public void DrawResults()
        {
            // Show or hide the title graph depending on the settings.
            if (m_data.SafeGet<IBooleanParameter>(@"ScreenAnnotState").Value
                && m_data.SafeGet<IBooleanParameter>(@"SystemAnnotations").Value)
            {
                // The title is shown only when ScreenAnnotState and SystemAnnotations are both
                // true.
                m_PolarGraph.GraphTitleText.Visible = true;
            }
            else
            {
                m_PolarGraph.GraphTitleText.Visible = false;
            }

            // Set data for I Q polar graph
            OnIqTraceUpdated();

            // Set data for reference I Q polar graph
            OnIqRefTraceUpdated();
            
            // Polar Graph
            m_PolarGraph.IsSymbolOn = true;
            // The color table follows the graph's current theme and is set before the segment
            // values below.
            m_PolarGraph.CDraw.SetSegColors(GetColorTable(m_PolarGraph));

            // Segs is replaced only when a color buffer exists, so a draw before any data keeps
            // the graph's previous segments.
            if (m_SymbolColorData != null && m_SymbolColorData.Length != 0)
            {
                m_PolarGraph.CData.Segs = m_SymbolColorData;
            }

            // Uses m_traceLength from the last update that had data, which may be the capped
            // value.
            m_PolarGraph.CData[0].SegCount = m_traceLength;
            // Hides trace 0 when OnIqTraceUpdated found no data this time.
            m_PolarGraph.Traces[0].On = m_IqTraceDisplay;

            // Force a paint on the polar graph
            m_PolarGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.STANDARD_DRAW);
        }

        /// <summary>
        /// Helper method to get correct color table
        /// </summary>
        /// <param name="graph">graph that the colors will be applied to</param>
        /// <returns>The color table to use</returns>
        public static Color[] GetColorTable(DisplayBase graph)
        {
            // White and BlackandWhite themes get the flat bright colors; Black, Blue and any other
            // theme get the 3D set.
            switch (graph.Themes.CurrentValue)
            {
                case ColorThemes.Type.White:
                case ColorThemes.Type.BlackandWhite:
                    return Agilent.SA.Graph.OfdmaUtilities.OfdmaColorUtilities.BrightColorsFlat;
                case ColorThemes.Type.Black:
                case ColorThemes.Type.Blue:
                default:
                    return Agilent.SA.Graph.OfdmaUtilities.OfdmaColorUtilities.BrightColors3D;
            }
        }

        /// <summary>
        /// Returns the Iq polar graph.
        /// </summary>
        public ConstellationGraph PolarGraph
        {
            get { return m_PolarGraph; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        /// <summary>
        /// Subscribes to DirtyMarker changes and applies the current value once right away, so the
        /// marker is correct before any change arrives.
        /// </summary>
        public void ControlActivate()
        {
            IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyMarker.AfterValueChanged += m_dirtyMarkerHandler;
            dirtyMarker_ValueChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Unsubscribes the handler and drops the combined I/Q buffers; the next OnIqTraceUpdated
        /// reallocates them.
        /// </summary>
        public void ControlInactivate()
        {
            IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyMarker.AfterValueChanged -= m_dirtyMarkerHandler;
            m_iTrace = null;
            m_qTrace = null;
        }

        private void dirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            // The work is queued through ControlsHelper.SafeBeginInvoke on this control instead of
            // running in the event callback. The value is read inside the delegate, so it reflects
            // the parameter when the delegate runs.
            ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate
            {
                IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                m_PolarGraph.DirtyMarker.Visible = dirtyMarker.Value;
                // Invalidate(false) repaints the graph itself but not its child controls.
                m_PolarGraph.Invalidate(false);
            });
        }
    }
}
