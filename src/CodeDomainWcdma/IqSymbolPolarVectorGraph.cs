using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.Common.MemoryManager;

using Agilent.SA.Data;
using Agilent.SA.MAC;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.SA.Measurements.DemodMeasUtil;

namespace Agilent.SA.Measurements.CodeDomainWcdma
{
	/// <summary>
	/// Summary description for Code Domain Polar Vector Graph.
	/// </summary>
	[DesignerCategory("")]
	public class IqSymbolPolarVectorGraph : Agilent.SA.Application.Controls.ResultControl
	{
		/// <summary>
		/// Built in InitializeComponent, exposed through IqPolarGraph, and set as the control's
		/// DefaultGraph in the constructor.
		/// </summary>
		private ConstellationGraph m_iqPolarGraph;
        private System.ComponentModel.IContainer components;
        private IDataDictionary m_data;
        private Keysight.SA.Data.IBooleanParameter m_dirtyFlag;
        private Keysight.SA.Data.IEnumParameter m_themes;
        private Keysight.SA.Data.IEnumParameter<Agilent.SA.Types.RadioDevice> m_deviceSelection;

        /// <summary>
        /// Divides the largest I/Q magnitude before it is used as the normalizing value. For
        /// example, a largest magnitude of 2.0 gives 2.0 / 1.414 ≈ 1.414.
        /// </summary>
        private readonly double SQRT2 = Math.Pow(2, 0.5);

        private const int X_MARGIN_LEFT = 30;
        private const int X_MARGIN_RIGHT = 30;
        private const int Y_MARGIN_TOP = 50;
        private const int Y_MARGIN_BOTTOM = 30;

        public const int DEFAULT_NUM_OF_SLOTS = 15;
        public const int DEFAULT_NUM_OF_SYMBOLS_PER_SLOT = 10;

        /// <summary>
        /// Passed to the graph in the constructor to shift its dirty marker horizontally.
        /// </summary>
        public const int DIRTY_MARKER_X_ADJUSMENT = -30;

        private SpannedArray<float> m_iSymbolVector;
        private SpannedArray<float> m_qSymbolVector;
        private Keysight.SA.Data.SAListParameterArray<double> m_traceArray;
        private Keysight.SA.Data.IIntParameter m_sresCodeLevel;
        private Keysight.SA.Data.IIntParameter m_sresCodeNumber;
        private Keysight.SA.Data.IEnumParameter m_sresIqPart;
        private Keysight.SA.Data.IIntParameter m_sresMeasInterval;

        /// <summary>
        /// Raised by OnRefresh only after a "TraceResults" refresh has redrawn the graph.
        /// </summary>
        public event EventHandler TraceRefreshed;

        public IqSymbolPolarVectorGraph()
        {
            InitializeComponent();

            // Gives the title a first position at half the control width. UpdateGraphTitle moves
            // it to the graticule on each data update.
            m_iqPolarGraph.GraphTitleText = new SimpleTextDisplay("I/Q Symb Polar Vector", Width / 2, 25, 0, 0);
            ((SimpleTextDisplay)m_iqPolarGraph.TextUnderGraph).Visible = true;
            // Must come after InitializeComponent, which sets IsSymbolOn to false.
            m_iqPolarGraph.IsSymbolOn = true;
            m_iqPolarGraph.DirtyMarkerXAdjust = DIRTY_MARKER_X_ADJUSMENT;

            DefaultGraph = m_iqPolarGraph;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// This should be called soon after the control is created, in order to set up the various properties.
        /// </summary>
        public void InitializeParameters(IDataDictionary data)
        {
            // The event handlers and OnTraceDataUpdate read the fields set here, so this must run
            // before any of them fire.
            m_data = data;

            // The cast through object skips the compile-time conversion check. If the "Radio
            // Device" entry is not this enum parameter type, the cast throws at run time.
            m_deviceSelection = (Keysight.SA.Data.IEnumParameter<Agilent.SA.Types.RadioDevice>)(object)m_data["Radio Device"];
            InitializeResultObjects();
            // Runs after InitializeResultObjects because it hands the dirty-flag and theme
            // parameters fetched there to the event manager.
            ConnectEventsToMgr();
        }

        private void InitializeResultObjects()
        {
            m_traceArray = m_data.SafeGet<Keysight.SA.Data.SAListParameterArray<double>>(NameStrings.TraceArray);
            m_sresCodeLevel = m_data.SafeGet<Keysight.SA.Data.IIntParameter>(NameStrings.SresCodeLevel);
            m_sresCodeNumber = m_data.SafeGet<Keysight.SA.Data.IIntParameter>(NameStrings.SresCodeNumber);
            m_sresIqPart = m_data.SafeGet<Keysight.SA.Data.IEnumParameter>(NameStrings.SresIqPart);
            m_sresMeasInterval = m_data.SafeGet<Keysight.SA.Data.IIntParameter>(NameStrings.SresMeasInterval);
            m_dirtyFlag = m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("DirtyMarker");
            m_themes = m_data.SafeGet<Keysight.SA.Data.IEnumParameter>("Themes");
        }

        private void ConnectEventsToMgr()
        {
            EventConnectionManager.Add(m_dirtyFlag, DirtyFlag_ValueChanged);
            EventConnectionManager.Add(m_themes, Themes_ValueChanged);
        }
        #region Visual Studio Generated Code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_iqPolarGraph = new Agilent.SA.Graph.ConstellationGraph();
            this.SuspendLayout();
            //
            //_border
            //
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(472, 360);
            //
            // m_iqPolarGraph
            //
            this.m_iqPolarGraph.AllowDrop = true;
            this.m_iqPolarGraph.AnnIsLinesTopAuto = true;
            this.m_iqPolarGraph.AnnotationOn = true;
            this.m_iqPolarGraph.AnnXColor = System.Drawing.Color.White;
            this.m_iqPolarGraph.AnnXNumberType = ((Agilent.SA.Graph.DrawEngine.NumberType)((Agilent.SA.Graph.DrawEngine.NumberType)(Agilent.SA.Graph.DrawEngine.NumberType.AUTO)));
            this.m_iqPolarGraph.AnnXTitle = "";
            this.m_iqPolarGraph.AnnXVisible = false;
            this.m_iqPolarGraph.AnnXYIsForeColor = true;
            this.m_iqPolarGraph.AnnYColor = System.Drawing.Color.White;
            this.m_iqPolarGraph.AnnYNumberType = ((Agilent.SA.Graph.DrawEngine.NumberType)((Agilent.SA.Graph.DrawEngine.NumberType)(Agilent.SA.Graph.DrawEngine.NumberType.AUTO)));
            this.m_iqPolarGraph.AnnYTitle = "";
            this.m_iqPolarGraph.AnnYVisible = false;
            this.m_iqPolarGraph.BackColor = System.Drawing.Color.Black;
            this.m_iqPolarGraph.BorderStyle = ((Agilent.SA.Graph.DrawEngine.BorderType)((Agilent.SA.Graph.DrawEngine.BorderType)(Agilent.SA.Graph.DrawEngine.BorderType.NONE)));
            this.m_iqPolarGraph.DataAsStrings = new string[] {
        ""};
            this.m_iqPolarGraph.DataCount = 6;
            this.m_iqPolarGraph.DataXUnit = "";
            this.m_iqPolarGraph.DataYUnit = "";
            this.m_iqPolarGraph.DebugMask = 0;
            this.m_iqPolarGraph.DebugName = "";
            this.m_iqPolarGraph.DirtyFlag = true;
            this.m_iqPolarGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_iqPolarGraph.DrawAltColor = System.Drawing.Color.Yellow;
            this.m_iqPolarGraph.DrawBarType = ((Agilent.SA.Graph.DrawEngine.BarDrawType)((Agilent.SA.Graph.DrawEngine.BarDrawType)(Agilent.SA.Graph.DrawEngine.BarDrawType.DSA_SOLID)));
            this.m_iqPolarGraph.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_iqPolarGraph.DrawGraphType = ((Agilent.SA.Graph.DrawEngine.GraphDrawType)((Agilent.SA.Graph.DrawEngine.GraphDrawType)(Agilent.SA.Graph.DrawEngine.GraphDrawType.XY)));
            this.m_iqPolarGraph.DrawLimit = ((Agilent.SA.Graph.DrawEngine.DrawLimitType)((Agilent.SA.Graph.DrawEngine.DrawLimitType)(Agilent.SA.Graph.DrawEngine.DrawLimitType.CICRLE)));
            this.m_iqPolarGraph.DrawLineWidth = 0F;
            this.m_iqPolarGraph.DrawPointType = ((Agilent.SA.Graph.DrawEngine.PointDrawType)((Agilent.SA.Graph.DrawEngine.PointDrawType)(Agilent.SA.Graph.DrawEngine.PointDrawType.CROSS)));
            this.m_iqPolarGraph.DrawShapeSize = 180;
            this.m_iqPolarGraph.DrawShapeType = ((Agilent.SA.Graph.DrawEngine.ShapeDrawType)((Agilent.SA.Graph.DrawEngine.ShapeDrawType)(Agilent.SA.Graph.DrawEngine.ShapeDrawType.RECTANGLE)));
            this.m_iqPolarGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_iqPolarGraph.DrawSymPilotShape = ((Agilent.SA.Graph.DrawEngine.StateType)((Agilent.SA.Graph.DrawEngine.StateType)(Agilent.SA.Graph.DrawEngine.StateType.CIRCLE)));
            this.m_iqPolarGraph.DrawSymPilotSize = 15F;
            this.m_iqPolarGraph.DrawSymStateShape = ((Agilent.SA.Graph.DrawEngine.StateType)((Agilent.SA.Graph.DrawEngine.StateType)(Agilent.SA.Graph.DrawEngine.StateType.POINT)));
            this.m_iqPolarGraph.DrawSymStateSize = 15F;
            this.m_iqPolarGraph.DrawSymType = ((Agilent.SA.Graph.DrawEngine.SymbolDrawType)((Agilent.SA.Graph.DrawEngine.SymbolDrawType)(Agilent.SA.Graph.DrawEngine.SymbolDrawType.STATE)));
            this.m_iqPolarGraph.GraticuleOn = true;
            this.m_iqPolarGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_iqPolarGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_iqPolarGraph.GridBorderLineWidth = 2F;
            this.m_iqPolarGraph.GridBorderStyle = ((Agilent.SA.Graph.DrawEngine.BorderType)((Agilent.SA.Graph.DrawEngine.BorderType)(Agilent.SA.Graph.DrawEngine.BorderType.NONE)));
            this.m_iqPolarGraph.GridColor = System.Drawing.Color.Gray;
            this.m_iqPolarGraph.GridLineWidth = 1F;
            this.m_iqPolarGraph.GridText = new string[] {
        ""};
            this.m_iqPolarGraph.GridVisible = true;
            this.m_iqPolarGraph.GridXLineType = ((Agilent.SA.Graph.DrawEngine.GridDrawType)((Agilent.SA.Graph.DrawEngine.GridDrawType)(Agilent.SA.Graph.DrawEngine.GridDrawType.HORI_LINE)));
            this.m_iqPolarGraph.GridXMaxDecades = 10;
            this.m_iqPolarGraph.GridXTicks = ((short)(2));
            this.m_iqPolarGraph.GridYLineType = ((Agilent.SA.Graph.DrawEngine.GridDrawType)((Agilent.SA.Graph.DrawEngine.GridDrawType)(Agilent.SA.Graph.DrawEngine.GridDrawType.HORI_LINE)));
            this.m_iqPolarGraph.GridYTicks = ((short)(2));
            this.m_iqPolarGraph.IsChanged = false;
            this.m_iqPolarGraph.IsCustomerMarker = false;
            this.m_iqPolarGraph.IsKeyTranslateEnable = false;
            this.m_iqPolarGraph.IsLineOn = true;
            this.m_iqPolarGraph.IsRefreshOnChanged = true;
            this.m_iqPolarGraph.IsSymbolOn = false;
            this.m_iqPolarGraph.Location = new System.Drawing.Point(0, 0);
            this.m_iqPolarGraph.MkrColor = System.Drawing.Color.Red;
            this.m_iqPolarGraph.MkrIsOnDataPoint = true;
            this.m_iqPolarGraph.MkrsCount = 0;
            this.m_iqPolarGraph.MkrShape = ((Agilent.SA.Graph.DrawEngine.MkrShapeType)((Agilent.SA.Graph.DrawEngine.MkrShapeType)(Agilent.SA.Graph.DrawEngine.MkrShapeType.DIAMOND)));
            this.m_iqPolarGraph.MkrsIsAnnotVisible = true;
            this.m_iqPolarGraph.MkrsIsCustom = true;
            this.m_iqPolarGraph.MkrsIsKeyEnable = true;
            this.m_iqPolarGraph.MkrsIsMouseEnable = true;
            this.m_iqPolarGraph.MkrsLineWidth = 0F;
            this.m_iqPolarGraph.MkrVisible = false;
            this.m_iqPolarGraph.Name = "m_iqPolarGraph";
            this.m_iqPolarGraph.NumHDisplayLines = 2;
            this.m_iqPolarGraph.SclXCoordinate = ((Agilent.SA.Graph.DrawEngine.XCoordType)((Agilent.SA.Graph.DrawEngine.XCoordType)(Agilent.SA.Graph.DrawEngine.XCoordType.LINEAR)));
            this.m_iqPolarGraph.SclXDataMax = 255.75;
            this.m_iqPolarGraph.SclXDataMin = 0;
            this.m_iqPolarGraph.SclXStyle = ((Agilent.SA.Graph.DrawEngine.XAxisType)((Agilent.SA.Graph.DrawEngine.XAxisType)(Agilent.SA.Graph.DrawEngine.XAxisType.CENTERZERO)));
            this.m_iqPolarGraph.SclYCoordinate = ((Agilent.SA.Graph.DrawEngine.YCoordType)((Agilent.SA.Graph.DrawEngine.YCoordType)(Agilent.SA.Graph.DrawEngine.YCoordType.LINEAR)));
            this.m_iqPolarGraph.SclYMax = 1.5;
            this.m_iqPolarGraph.SclYMin = -1.5;
            this.m_iqPolarGraph.SclYStyle = ((Agilent.SA.Graph.DrawEngine.YAxisType)((Agilent.SA.Graph.DrawEngine.YAxisType)(Agilent.SA.Graph.DrawEngine.YAxisType.CENTERZERO)));
            this.m_iqPolarGraph.SelectedMarker = 1;
            this.m_iqPolarGraph.SelectedTrace = 1;
            this.m_iqPolarGraph.Size = new System.Drawing.Size(472, 360);
            this.m_iqPolarGraph.TabIndex = 1;
            this.m_iqPolarGraph.Text = "constellationGraph";
            this.m_iqPolarGraph.Title = "";
            this.m_iqPolarGraph.TitleFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.m_iqPolarGraph.ValueFont = new System.Drawing.Font("Arial", 10F);
            this.m_iqPolarGraph.YCenter = null;
            // 
            // IqSymbolPolarVectorGraph
            // 
            this.Controls.Add(this.m_iqPolarGraph);
            this.Name = "IqSymbolPolarVectorGraph";
            this.Size = new System.Drawing.Size(472, 360);
            this.Controls.SetChildIndex(this.m_iqPolarGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }
        #endregion

        public ConstellationGraph IqPolarGraph
        {
            get { return m_iqPolarGraph; }
        }

        public SpannedArray<float> ISymbolVector
        {
            get { return m_iSymbolVector; }
        }

        public SpannedArray<float> QSymbolVector
        {
            get { return m_qSymbolVector; }
        }

        /// <summary>
        /// True only when the selected radio device is the base station. Every other device takes
        /// the branch-dependent path in NormalizeIqTrace.
        /// </summary>
        private bool IsBase()
        {
            if (m_deviceSelection.Value == RadioDevice.Base)
            {
                return true;
            }
            return false;
        }

        private void NormalizeIqTrace(SpannedArray<float> iTrace, SpannedArray<float> qTrace)
        {
            double max;

            if (IsBase())
            {
                max = WcdmaCommonUtil.GetMaxMagnitude(iTrace, qTrace) / SQRT2;
            }
            else
            {
                if ((WcdmaEnums.DemodIqBranchType)m_sresIqPart.Value == WcdmaEnums.DemodIqBranchType.IOnly)
                {
                    max = WcdmaCommonUtil.GetAbsMaximum(iTrace);
                }
                else if ((WcdmaEnums.DemodIqBranchType)m_sresIqPart.Value == WcdmaEnums.DemodIqBranchType.QOnly)
                {
                    max = WcdmaCommonUtil.GetAbsMaximum(qTrace);
                }
                else
                {
                    max = WcdmaCommonUtil.GetMaxMagnitude(iTrace, qTrace) / SQRT2;
                }
            }
            WcdmaCommonUtil.NormalizeVector((float)max, iTrace, qTrace);
        }

        private void UpdateGraphTitle()
        {
            string title = "I/Q Symb Polar Vector";
            // Rebuilt on every update so the title follows the graticule, sitting 25 pixels above
            // its origin.
            m_iqPolarGraph.GraphTitleText = new SimpleTextDisplay(title, IqPolarGraph.Graticule.Xorig, IqPolarGraph.Graticule.Yorig - 25, 0, 0);
        }

        private void UpdateSymbolSlotInfo(int codeLevel, int codeIndex, int numOfSymbols, int numOfSlots)
        {
            // For example, code level 7, code 3, 150 symbols and 15 slots give "C7(3) : 150 symbs
            // (15 slots)".
            string formattedStr = "C" + codeLevel + "(" + codeIndex + ") : " + numOfSymbols + " symbs (" + numOfSlots + " slots)";

            // The label is anchored at the graticule's left edge, level with its bottom edge.
            this.SetTextDisplayString(m_iqPolarGraph.TextUnderGraph, formattedStr);
            ((SimpleTextDisplay)m_iqPolarGraph.TextUnderGraph).X = m_iqPolarGraph.Graticule.Xorig;
            ((SimpleTextDisplay)m_iqPolarGraph.TextUnderGraph).Y = m_iqPolarGraph.Graticule.Yorig + m_iqPolarGraph.Graticule.Height;
        }

        private void SetTextDisplayString(TextDisplay tx, string text)
        {
            // Makes the display show the prepared string as it is instead of formatting a value.
            tx.UseExternalFormat = true;
            tx.FormatedString = text;
        }

        //This form is essentially an instrument display, let it know when to update itself
        public void OnTraceDataUpdate(object sender, System.EventArgs e)
        {
            // The graph is touched only inside this UI-thread delegate, as in the other handlers.
            this.SafeBeginInvoke(delegate()
                {
                    Keysight.Ccl.Api.UI.ListValue traceTmp = m_traceArray[(int)ArrayTrace.ResultSymbolData].Value;

                    // A full I/Q pair needs at least two values. With null or shorter data the
                    // previous trace and labels stay unchanged.
                    if (traceTmp == null || traceTmp.Length < 2)
                    { return; }

                    int numOfSlots = m_sresMeasInterval.Value;
                    int symbolRate = WcdmaDemodCommon.GetSymbolRate(m_sresCodeLevel.Value);
                    // The symbol count comes from the slot count and the per-slot rate for the
                    // code level. For example, 15 slots at 10 symbols per slot give 150. It feeds
                    // only the label and the zero check below, while the plotted length comes from
                    // the data.
                    int numOfPoints = numOfSlots * WcdmaCommonUtil.GetNumberOfSymbolPerSlot(symbolRate);

                    // A zero count leaves the graph untouched, including the title and label.
                    if (numOfPoints == 0)
                    { 
                        return;
                    }
                    
                    // Update Graph Title
                    UpdateGraphTitle();
                    UpdateSymbolSlotInfo(m_sresCodeLevel.Value, m_sresCodeNumber.Value, numOfPoints, numOfSlots);

                    // The values are interleaved as I, Q pairs. For example, a length of 7 gives 3
                    // pairs, and the trailing unpaired value is ignored.
                    int size = traceTmp.Length / 2;
                    WcdmaCommonUtil.AllocateArray(ref m_iSymbolVector, size);
                    WcdmaCommonUtil.AllocateArray(ref m_qSymbolVector, size);

                    for (int i = 0; i < size; i++)
                    {
                        m_iSymbolVector[i] = Convert.ToSingle(traceTmp[2 * i]);
                        m_qSymbolVector[i] = Convert.ToSingle(traceTmp[2 * i + 1]);
                    }
                    NormalizeIqTrace(m_iSymbolVector, m_qSymbolVector);

                    // Sets the valid point count to the new pair count before the complex trace is
                    // loaded, so older points beyond it are not counted.
                    m_iqPolarGraph.Traces[0].NumValidPoints = size;
                    m_iqPolarGraph.Traces[0].UpdateComplexTrace(0.0, 1.0, m_iSymbolVector, m_qSymbolVector, size);
                    m_iqPolarGraph.Traces[0].On = true;
                }
            );
        }

        private delegate void TraceUpdateDel(object sender, System.EventArgs e);

        public void OnRefresh(object sender, System.EventArgs e)
        {
            // Assumes every sender passes RefreshEventArgs. Any other EventArgs type throws
            // InvalidCastException here.
            RefreshEventArgs ex = (RefreshEventArgs)e;

            switch (ex.RefreshType)
            {
                case "TraceResults":
                    // A trace refresh followed by a full refresh. Subscribers to TraceRefreshed
                    // are notified only after both.
                    m_iqPolarGraph.Refresh(RefreshType.TRACE);
                    m_iqPolarGraph.Refresh(RefreshType.ALL);
                    if (TraceRefreshed != null)
                    {
                        TraceRefreshed.Invoke(this, EventArgs.Empty);
                    }
                    break;
                default:
                    break;
            }
        }

        private void DirtyFlag_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate()
                {
                    // Mirrors the dirty parameter onto the marker. Invalidate(false) repaints the
                    // graph without its child controls.
                    IqPolarGraph.DirtyMarker.Visible = m_dirtyFlag.Value;
                    IqPolarGraph.Invalidate(false);
                }
            );
        }

        private void Themes_ValueChanged(object sender, System.EventArgs e)
        {
            this.SafeBeginInvoke(delegate()
                {
                    // Only the symbol color follows the theme. White on black and black on white
                    // get matching symbol colors, and every other theme gets lime, the same color
                    // InitializeComponent sets.
                    switch ((Themes)m_themes.Value)
                    {
                        case Agilent.SA.Types.Themes.White_on_Black:
                            this.IqPolarGraph.CDraw.SymColor = Color.White;
                            break;
                        case Agilent.SA.Types.Themes.Black_on_White:
                            this.IqPolarGraph.CDraw.SymColor = Color.Black;
                            break;
                        default:
                            // Theme color of "Color" is considered to be default.
                            this.IqPolarGraph.CDraw.SymColor = Color.Lime;
                            break;
                    }
                }
            );
        }

        public void PrepareResources()
        {
        }

        /// <summary>
        /// Called when it is ok to release instrument resources, generally native buffers used
        /// to receive data from HW.
        /// </summary>
        public void ReleaseResources()
        {
            // After this, ISymbolVector and QSymbolVector return null.
            this.m_iSymbolVector = null;
            this.m_qSymbolVector = null;
            m_iqPolarGraph.Traces.ReleaseResources();
        }
	}
}
