/*
 * Plots a symbol-power trace, stretched to chip resolution, on one SymbolPowerGraph, together with
 * a chip-power trace that can be switched on or off. InitializeParameters looks up the scale,
 * device, composite and dirty-marker parameters by name in the data dictionary, and
 * InitializeEvents attaches handlers to those fields, so the fields stay null until
 * InitializeParameters has run. The parameter handlers run their work on the UI thread through
 * SafeBeginInvoke, recompute the axis ranges and redraw. DrawResults reads entries 9 and 10 of the
 * trace array, auto-adjusts the scale parameters, repeats each symbol value across its chips,
 * updates both traces and repaints. Activate calls every handler once so the display matches the
 * current parameter values.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Agilent.SA.ApplicationFramework;

using Agilent.SA.Utils;
using Agilent.SA.Graph;
using RefreshType = Agilent.SA.Graph.DrawEngine.RefreshType;
using Keysight.Ccl.Api.UI;
using Agilent.Common.MemoryManager;

using NameStrD = Agilent.SA.Measurements.Cdp1xEvdo.RLNameStringDisplay;
using NameStrR = Agilent.SA.Measurements.Cdp1xEvdo.RLNameStringResults;
using Agilent.SA.Instrument.Shared.Utils;

namespace Agilent.SA.Measurements.Cdp1xEvdo
{
    [System.ComponentModel.DesignerCategory("")]
    public class RLSymbolPowerInChipGraph : Agilent.SA.Application.Controls.ResultControl
    {
        private SymbolPowerGraph m_symbolPowerGraph;
        /// <summary>
        /// Position of the symbol-power trace in m_symbolPowerGraph.Traces; the chip-power trace
        /// sits at INDEX_CHIP.
        /// </summary>
        private const int INDEX_SYM = 0;
        private const int INDEX_CHIP = 1;
		/// <summary>
		/// Both axes span ten divisions, so every range below is ref plus or minus a number of
		/// divisions times the scale div.
		/// </summary>
		private const double NUM_OF_DIVS = 10.0;
        /// <summary>
        /// Converts slot-based offsets and intervals into chip positions on the X axis.
        /// </summary>
        private const int NUM_OF_CHIPS_PER_SLOT =2048;
        /// <summary>
        /// Its value sets whether the graph's DirtyMarker is visible.
        /// </summary>
        private Keysight.SA.Data.IBooleanParameter m_dirtyFlag;
		/// <summary>
		/// Taken from traceIndex2; only SetAutoXScale and AdjustXRefValue read this entry, while
		/// DrawResults always reads entries 9 and 10.
		/// </summary>
		private int m_traceIndex;
        /// <summary>
        /// When false, IsDeviceTypeOn returns true whatever radio device is selected.
        /// </summary>
        private bool m_isDeviceSensitive;

        private Keysight.SA.Data.IEnumParameter<Agilent.SA.Types.RadioDevice> m_deviceSelectionMode;
        private Agilent.SA.Types.RadioDevice m_deviceType;

        // YScale
        private Keysight.SA.Data.IBooleanParameter m_YScaleAutoChangeable;
        /// <summary>
        /// The Y and X scale parameters are looked up with the name argument appended, so each
        /// instance of this control binds its own set.
        /// </summary>
        private Keysight.SA.Data.IDoubleParameter m_yScaleDiv;
        private Keysight.SA.Data.IDoubleParameter m_yScaleRef;
        private Keysight.SA.Data.IEnumParameter m_yScaleRefPos;
        private Keysight.SA.Data.IBooleanParameter m_yScaleAuto;

        // XScale
        private Keysight.SA.Data.IBooleanParameter m_XScaleAutoChangeable;
        private Keysight.SA.Data.IDoubleParameter m_xScaleDiv;
        private Keysight.SA.Data.IDoubleParameter m_xScaleRef;
        private Keysight.SA.Data.IEnumParameter m_xScaleRefPos;
        private Keysight.SA.Data.IBooleanParameter m_xScaleAuto;


        /// <summary>
        /// When true, the chip trace is shown and Y autoscaling uses trace 10 instead of trace 9.
        /// </summary>
        private Keysight.SA.Data.IBooleanParameter m_ChipPowerComposite;

		/// <summary>
		/// Holds a copy of trace 10 and is kept between draws to be reused.
		/// </summary>
		private SpannedArray<float> m_chipPowerTrace;
        /// <summary>
        /// Holds one value per chip: each symbol's power repeated code-level times, so it lines up
        /// with the chip trace on the same X axis.
        /// </summary>
        private SpannedArray<float> m_symbolPowerTraceInChip;

        private Agilent.SA.InstInterfaces.IDataDictionary _data;
        private Keysight.SA.Data.SAListParameterArray<double> m_traceArray;
        /// <summary>
        /// Walsh code length, used as the number of chips in each symbol for both axis conversion
        /// and trace expansion.
        /// </summary>
        private Keysight.SA.Data.IIntParameter m_sresCodeLevel;
        private Keysight.SA.Data.IIntParameter m_sresCodeNumber;
        private Keysight.SA.Data.IDoubleParameter m_sresMeasOffset;
        private Keysight.SA.Data.IDoubleParameter m_sresMeasInterval;

        /// <summary>
        /// Raised after a "TraceResults" refresh has been redrawn in OnRefresh.
        /// </summary>
        public event EventHandler TraceRefreshed;
        /// <summary>
        /// Stores the data dictionary before InitializeComponent builds the graph, then makes that
        /// graph the default graph of the base control.
        /// </summary>
        public RLSymbolPowerInChipGraph(Agilent.SA.InstInterfaces.IDataDictionary data)
        {
            _data = data;
            this.InitializeComponent();
            DefaultGraph = m_symbolPowerGraph;
        }

        /// <summary>
        /// Must run before InitializeEvents or Activate, because the handlers and scale methods
        /// read every field it sets.
        /// </summary>
        public void InitializeParameters(string name, bool isDeviceSensitive, Agilent.SA.Types.RadioDevice deviceType, int traceIndex1, int traceIndex2)
        {
            m_traceIndex = traceIndex2;
            m_isDeviceSensitive = isDeviceSensitive;
            m_deviceSelectionMode = _data.SafeGet<Keysight.SA.Data.IEnumParameter<Agilent.SA.Types.RadioDevice>>("Radio Device");
            m_deviceType = deviceType;

            m_YScaleAutoChangeable = _data.SafeGet<Keysight.SA.Data.IBooleanParameter>(NameStrD.YScaleAutoChangeable + name);
            m_yScaleDiv = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>(NameStrD.YScaleDiv + name);
            m_yScaleRef = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>(NameStrD.YScaleRef + name);
            m_yScaleRefPos = _data.SafeGet<Keysight.SA.Data.IEnumParameter>(NameStrD.YScaleRefPos + name);
            m_yScaleAuto = _data.SafeGet<Keysight.SA.Data.IBooleanParameter>(NameStrD.YScaleAuto + name);

            m_XScaleAutoChangeable = _data.SafeGet<Keysight.SA.Data.IBooleanParameter>(NameStrD.XScaleAutoChangeable + name);
            m_xScaleDiv = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>(NameStrD.XScaleDiv + name);
            m_xScaleRef = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>(NameStrD.XScaleRef + name);
            m_xScaleRefPos = _data.SafeGet<Keysight.SA.Data.IEnumParameter>(NameStrD.XScaleRefPos + name);
            m_xScaleAuto = _data.SafeGet<Keysight.SA.Data.IBooleanParameter>(NameStrD.XScaleAuto + name);

            // Looked up without the name suffix, so all instances share this one composite
            // parameter.
            m_ChipPowerComposite = _data.SafeGet<Keysight.SA.Data.IBooleanParameter>(NameStrD.ChipPowerComposite);

            m_dirtyFlag = _data.SafeGet<Keysight.SA.Data.IBooleanParameter>("DirtyMarker");

            this.InitializeResultObjects();

            // Both slot lines start at X 0 with a full slot width of 2048 chips; UpdateSlotLines
            // moves and resizes them on each DrawResults.
            this.m_symbolPowerGraph.SlotLineOffset.Visible = true;
            this.m_symbolPowerGraph.SlotLineOffset.Width = NUM_OF_CHIPS_PER_SLOT;
            this.m_symbolPowerGraph.SlotLineOffset.X = 0;
            this.m_symbolPowerGraph.SlotLineInterval.Visible = true;
            this.m_symbolPowerGraph.SlotLineInterval.Width = NUM_OF_CHIPS_PER_SLOT;
            this.m_symbolPowerGraph.SlotLineInterval.X = 0;

        }

        /// <summary>
        /// Binds the result values DrawResults needs: the trace list, the Walsh code level and
        /// number, and the measurement offset and interval.
        /// </summary>
        private void InitializeResultObjects()
        {
            m_traceArray = _data.SafeGet<Keysight.SA.Data.SAListParameterArray<Double>>(NameStrR.TraceArray);
            m_sresCodeLevel= _data.SafeGet<Keysight.SA.Data.IIntParameter>("WalshCodeLength");
            m_sresCodeNumber = _data.SafeGet<Keysight.SA.Data.IIntParameter>("WalshCodeNum");
            m_sresMeasInterval = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>("MeasInterval");
            m_sresMeasOffset= _data.SafeGet<Keysight.SA.Data.IDoubleParameter>("MeasOffset");
        }

        /// <summary>
        /// Binds each parameter to its handler; RefPos changes for Y go to the auto handler, and X
        /// RefPos goes to a handler that also recomputes the reference.
        /// </summary>
        protected override void InitializeEvents()
        {
            base.InitializeEvents();
            EventConnectionManager.Add(this.m_yScaleDiv, this.YScaleRangeValueChanged);
            EventConnectionManager.Add(this.m_yScaleRef, this.YScaleRangeValueChanged);
            EventConnectionManager.Add(this.m_yScaleRefPos, this.YScaleAutoValueChanged);
            EventConnectionManager.Add(this.m_yScaleAuto, this.YScaleAutoValueChanged);
            EventConnectionManager.Add(this.m_xScaleDiv, this.XScaleRangeValueChanged);
            EventConnectionManager.Add(this.m_xScaleRef, this.XScaleRangeValueChanged);
            EventConnectionManager.Add(this.m_xScaleRefPos, this.XScaleRefPostionValueChanged);
            EventConnectionManager.Add(this.m_xScaleAuto, this.XScaleAutoValueChanged);
            EventConnectionManager.Add(m_dirtyFlag, DirtyFlagValueChanged);
            EventConnectionManager.Add(this.m_ChipPowerComposite, this.ChipPowerCompositeValueChanged);
        }

        /// <summary>
        /// Detaches each parameter that InitializeEvents attached.
        /// </summary>
        protected override void UnInitializeEvents()
        {
            base.UnInitializeEvents();
            EventConnectionManager.Remove(this.m_yScaleDiv);
            EventConnectionManager.Remove(this.m_yScaleRef);
            EventConnectionManager.Remove(this.m_yScaleRefPos);
            EventConnectionManager.Remove(this.m_yScaleAuto);
            EventConnectionManager.Remove(this.m_xScaleDiv);
            EventConnectionManager.Remove(this.m_xScaleRef);
            EventConnectionManager.Remove(this.m_xScaleRefPos);
            EventConnectionManager.Remove(this.m_xScaleAuto);
            EventConnectionManager.Remove(m_dirtyFlag);
            EventConnectionManager.Remove(this.m_ChipPowerComposite);

        }

        /// <summary>
        /// Calls every handler with a null sender so the graph state matches the current parameter
        /// values when the control becomes active.
        /// </summary>
        protected override void Activate()
        {
            base.Activate();
            YScaleRangeValueChanged(null, EventArgs.Empty);
            YScaleAutoValueChanged(null, EventArgs.Empty);
            XScaleRangeValueChanged(null, EventArgs.Empty);
            XScaleRefPostionValueChanged(null, EventArgs.Empty);
            XScaleAutoValueChanged(null, EventArgs.Empty);
            DirtyFlagValueChanged(null, EventArgs.Empty);
            this.ChipPowerCompositeValueChanged(null, EventArgs.Empty);
        }

        protected override void InActivate()
        {
            base.InActivate();
        }

        /// <summary>
        /// Designer-style setup: default Y range -120 to 0, X range 1e6 to 1e7, and the axis text
        /// hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_symbolPowerGraph = new Agilent.SA.Graph.SymbolPowerGraph();
            this.SuspendLayout();
            //
            // _border
            //
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(456, 320);
            // 
            // m_symbolPowerGraph
            // 
            this.m_symbolPowerGraph.AllowDrop = true;
            this.m_symbolPowerGraph.AnnIsLinesTopAuto = true;
            this.m_symbolPowerGraph.AnnotationOn = true;
            this.m_symbolPowerGraph.AnnXColor = System.Drawing.Color.White;
            this.m_symbolPowerGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.AUTO;
            this.m_symbolPowerGraph.AnnXTitle = "";
            this.m_symbolPowerGraph.AnnXVisible = false;
            this.m_symbolPowerGraph.AnnXYIsForeColor = true;
            this.m_symbolPowerGraph.AnnYColor = System.Drawing.Color.White;
            this.m_symbolPowerGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.AUTO;
            this.m_symbolPowerGraph.AnnYTitle = "";
            this.m_symbolPowerGraph.AnnYVisible = false;
            this.m_symbolPowerGraph.BackColor = System.Drawing.Color.Black;
            this.m_symbolPowerGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.NONE;
            this.m_symbolPowerGraph.DataAsStrings = new string[] {
        ""};
            this.m_symbolPowerGraph.DataCount = 6;
            this.m_symbolPowerGraph.DataXUnit = "";
            this.m_symbolPowerGraph.DataYUnit = "";
            this.m_symbolPowerGraph.DebugMask = 0;
            this.m_symbolPowerGraph.DebugName = "";
            this.m_symbolPowerGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_symbolPowerGraph.DrawAltColor = System.Drawing.Color.Yellow;
            this.m_symbolPowerGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.UP;
            this.m_symbolPowerGraph.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_symbolPowerGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.LINE;
            this.m_symbolPowerGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.NONE;
            this.m_symbolPowerGraph.DrawLineWidth = 0F;
            this.m_symbolPowerGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.DOT;
            this.m_symbolPowerGraph.DrawShapeSize = 180;
            this.m_symbolPowerGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.SQUARE;
            this.m_symbolPowerGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_symbolPowerGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.SQUARE;
            this.m_symbolPowerGraph.DrawSymPilotSize = 15F;
            this.m_symbolPowerGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.SQUARE;
            this.m_symbolPowerGraph.DrawSymStateSize = 15F;
            this.m_symbolPowerGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.SYM_STATE;
            this.m_symbolPowerGraph.GraticuleOn = true;
            this.m_symbolPowerGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_symbolPowerGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_symbolPowerGraph.GridBorderLineWidth = 2F;
            this.m_symbolPowerGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.NONE;
            this.m_symbolPowerGraph.GridColor = System.Drawing.Color.Gray;
            this.m_symbolPowerGraph.GridLineWidth = 1F;
            this.m_symbolPowerGraph.GridText = new string[] {
        ""};
            this.m_symbolPowerGraph.GridVisible = true;
            this.m_symbolPowerGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.BOTH;
            this.m_symbolPowerGraph.GridXMaxDecades = 10D;
            this.m_symbolPowerGraph.GridXTicks = ((short)(10));
            this.m_symbolPowerGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.BOTH;
            this.m_symbolPowerGraph.GridYTicks = ((short)(10));
            this.m_symbolPowerGraph.IsChanged = false;
            this.m_symbolPowerGraph.IsCustomerMarker = false;
            this.m_symbolPowerGraph.IsKeyTranslateEnable = false;
            this.m_symbolPowerGraph.IsRefreshOnChanged = true;
            this.m_symbolPowerGraph.Location = new System.Drawing.Point(0, 0);
            this.m_symbolPowerGraph.MkrColor = System.Drawing.Color.Red;
            this.m_symbolPowerGraph.MkrIsOnDataPoint = true;
            this.m_symbolPowerGraph.MkrsCount = 0;
            this.m_symbolPowerGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.Triangle;
            this.m_symbolPowerGraph.MkrsIsAnnotVisible = true;
            this.m_symbolPowerGraph.MkrsIsCustom = true;
            this.m_symbolPowerGraph.MkrsIsKeyEnable = true;
            this.m_symbolPowerGraph.MkrsIsMouseEnable = true;
            this.m_symbolPowerGraph.MkrsLineWidth = 0F;
            this.m_symbolPowerGraph.MkrVisible = false;
            this.m_symbolPowerGraph.Name = "m_symbolPowerGraph";
            this.m_symbolPowerGraph.NumHDisplayLines = 2;
            this.m_symbolPowerGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.LINEAR;
            this.m_symbolPowerGraph.SclXDataMax = 10000000D;
            this.m_symbolPowerGraph.SclXDataMin = 1000000D;
            this.m_symbolPowerGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.NORMAL;
            this.m_symbolPowerGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.LINEAR;
            this.m_symbolPowerGraph.SclYMax = 0D;
            this.m_symbolPowerGraph.SclYMin = -120D;
            this.m_symbolPowerGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.NORMAL;
            this.m_symbolPowerGraph.SelectedMarker = 1;
            this.m_symbolPowerGraph.SelectedTrace = 1;
            this.m_symbolPowerGraph.Size = new System.Drawing.Size(456, 320);
            this.m_symbolPowerGraph.TabIndex = 1;
            this.m_symbolPowerGraph.Text = "symbolPowerGraph1";
            this.m_symbolPowerGraph.Title = "";
            this.m_symbolPowerGraph.TitleFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.m_symbolPowerGraph.ValueFont = new System.Drawing.Font("Arial", 10F);
            // 
            // SymbolPowerGraph
            // 
            Controls.Add(this.m_symbolPowerGraph);
            this.Name = "SymbolPowerGraph";
            this.Size = new System.Drawing.Size(456, 320);
            Controls.SetChildIndex(this.m_symbolPowerGraph, 0);
            Controls.SetChildIndex(_border, 0);
            this.ResumeLayout(false);
        }

        public SymbolPowerGraph SymbPowerGraph
        {
            get
            {
                return this.m_symbolPowerGraph;
            }
        }
        /// <summary>
        /// True when the selected radio device is this control's device, or when the control does
        /// not depend on the device.
        /// </summary>
        private bool IsDeviceTypeOn()
        {
            return ((m_deviceSelectionMode.Value == m_deviceType) || (m_isDeviceSensitive == false));
        }
        /// <summary>
        /// Places the ten-division window by reference position. Example: ref -10, div 10; Top
        /// gives -110 to -10, Center gives -60 to 40, and any other position gives -10 to 90.
        /// </summary>
        private void SetAutoYScale()
        {
            double yRef = m_yScaleRef.Value;
            double ydiv = m_yScaleDiv.Value;
            double yMax;
            double yMin;
            if ((YRefPosition)m_yScaleRefPos.Value == YRefPosition.Top)
            {
                yMax = yRef;
                yMin = yRef - ydiv * NUM_OF_DIVS;
            }
            else if ((YRefPosition)m_yScaleRefPos.Value == YRefPosition.Center)
            {
                yMax = yRef + ydiv * NUM_OF_DIVS / 2;
                yMin = yRef - ydiv * NUM_OF_DIVS / 2;
            }
            else
            {
                yMax = yRef + ydiv * NUM_OF_DIVS;
                yMin = yRef;
            }
            m_symbolPowerGraph.SetUpYRange(yMin, yMax);
            m_symbolPowerGraph.YRef.Value = yRef;
            m_symbolPowerGraph.YRef.UnitType = Agilent.SA.Types.YUnitType.DOT;
        }
        /// <summary>
        /// Treats the RefPos integer v as putting the reference v divisions below the top. Example:
        /// v 0, ref -10, div 10 gives posOffset 10, so the range is -110 to -10; v 10 gives -10 to
        /// 90.
        /// </summary>
        private void SetManualYScale()
        {
            int posOffset = 10 - (int)m_yScaleRefPos.Value;
            double yMin = m_yScaleRef.Value - posOffset * m_yScaleDiv.Value;
            double yMax = m_yScaleRef.Value + (NUM_OF_DIVS - posOffset) * m_yScaleDiv.Value;
            m_symbolPowerGraph.SetUpYRange(yMin, yMax);
            m_symbolPowerGraph.YRef.Value = m_yScaleRef.Value;

        }
        /// <summary>
        /// The X range is in chips, from 0 to the length of trace m_traceIndex, but the labels show
        /// symbols. Example: 4096 chips at code level 16 gives a right label of 256.
        /// </summary>
        private void SetAutoXScale()
        {
            ListValue ampTrace = m_traceArray[m_traceIndex].Value;
            if (ampTrace == null)
            {
                return;
            }

            double xMin = 0;
            double xMax = ampTrace.Length;
            int numOfPelsPerSymb = m_sresCodeLevel.Value;

            m_symbolPowerGraph.SetUpXRange(xMin, xMax);
            m_symbolPowerGraph.XLeftText.Value = xMin;
            m_symbolPowerGraph.XRightText.Value = xMax / numOfPelsPerSymb;
        }

        /// <summary>
        /// The reference and div are in symbols, with the reference RefPos divisions from the left;
        /// the result is scaled to chips and widened to whole chips. Example: ref 0, div 10, pos 0,
        /// level 16 gives labels 0 to 100 and an X range of 0 to 1600.
        /// </summary>
        private void SetManualXScale()
        {
            int posOffset = (int)m_xScaleRefPos.Value;
            int numOfPelsPerSymb = m_sresCodeLevel.Value;
            double refMin = m_xScaleRef.Value - posOffset * m_xScaleDiv.Value;
            double refMax = m_xScaleRef.Value + (NUM_OF_DIVS - posOffset) * m_xScaleDiv.Value;
            double xMin = refMin * numOfPelsPerSymb;
            double xMax = refMax * numOfPelsPerSymb;
            xMin = Math.Floor(xMin);
            xMax = Math.Ceiling(xMax);
            m_symbolPowerGraph.SetUpXRange(xMin, xMax);
            m_symbolPowerGraph.XLeftText.Value = refMin;
            m_symbolPowerGraph.XRightText.Value = refMax;
        }
        /// <summary>
        /// The offset is given in slots and converted to a chip index minus one. Example: 0.5 slot
        /// gives X 1023, and an interval of 1 slot gives width 2048. The offset line has a fixed
        /// width of 1024; Refresh repaints the whole control.
        /// </summary>
        private void UpdateSlotLines(double measOffset, double measInterval)
        {
            int xOffset = (int)((measOffset == 0) ? 0 : ((measOffset * NUM_OF_CHIPS_PER_SLOT) - 1));
            int xInterval = xOffset;
            m_symbolPowerGraph.SlotLineOffset.X = xOffset;
            m_symbolPowerGraph.SlotLineOffset.Width = 1024;
            m_symbolPowerGraph.SlotLineInterval.X = xInterval;
            m_symbolPowerGraph.SlotLineInterval.Width = ( measInterval * NUM_OF_CHIPS_PER_SLOT);
            Refresh();
        }
        /// <summary>
        /// Example: level 16, index 3 gives "Symb Power:W16(3)".
        /// </summary>
        private void UpdateGraphTitle(int codeLevel, int codeIndex)
        {
            string graphTitle = "Symb Power:W" + codeLevel + "(" + codeIndex + ")";
            m_symbolPowerGraph.Title = graphTitle;
        }
        
        private delegate void RefreshGraphsDel();
        /// <summary>
        /// Runs on the graph's UI thread: the memory buffer is redrawn first, then copied to the
        /// window.
        /// </summary>
        private void RefreshGraphs()
        {
            ControlsHelper.SafeBeginInvoke(m_symbolPowerGraph, delegate
            {
                m_symbolPowerGraph.Refresh(RefreshType.GRAPHICS_MEM);
                m_symbolPowerGraph.Refresh(RefreshType.GRAPHICS_WINDOW);
            });
        }
        
        /// <summary>
        /// Expects trace 9 to hold symbol powers and trace 10 chip powers. UpdateXyScale runs
        /// first, so the div and reference parameters are settled before the ranges are computed
        /// from them below.
        /// </summary>
        public void DrawResults()
        {
            UpdateXyScale();
            UpdateGraphTitle(m_sresCodeLevel.Value, m_sresCodeNumber.Value);
            ListValue symbPower = m_traceArray[9].Value;
            ListValue chipPower = m_traceArray[10].Value;
            // An empty or null symbol trace leaves the previous plot unchanged.
            if (symbPower == null || symbPower.Length == 0)
            {
                return;
            }
            int symOffset = symbPower.Length;
            int chipOffset = chipPower.Length;
            int numOfChipsPerSym = m_sresCodeLevel.Value;
            // Returns unless trace 10 holds at least the chips of every symbol. Example: 128
            // symbols at level 16 need at least 2048 chips, which keeps the index chipIndex+j
            // below chipOffset.
            if ((chipOffset < numOfChipsPerSym) || chipOffset < (symOffset*numOfChipsPerSym))
            {
                return;
            }
            Agilent.SA.Instrument.Shared.Utils.ListValueUtil.Copy(chipPower, ref m_chipPowerTrace);

            if (m_symbolPowerTraceInChip == null)
            {
                m_symbolPowerTraceInChip = new SpannedArray<float>(chipOffset);
            }
            // The expanded trace is sized to the chip trace so both traces have the same length on
            // the shared X axis.
            m_symbolPowerTraceInChip.Resize(chipOffset);
            // Symbol i fills chips i*level through i*level+level-1. Example: at level 16, symbol 2
            // fills chips 32 to 47.
            for (int i = 0; i < symOffset; i++)
            {
                int chipIndex = numOfChipsPerSym * i;
                for (int j = 0; j < numOfChipsPerSym; j++)
                {
                    m_symbolPowerTraceInChip[chipIndex+j] = Convert.ToSingle(symbPower[i]);
                }
            }

            if (m_yScaleAuto.Value)
            {
                // Adjust the Y-Range to the data
                SetAutoYScale();
            }
            else
            {
                // Adjust the VSA scale
                SetManualYScale();
            }

            // Adjust the X-Range
            if (m_xScaleAuto.Value)
            {
                SetAutoXScale();
            }
            else
            {
                SetManualXScale();
            }
            // Slot lines move with each result's measurement offset and interval.
            UpdateSlotLines(m_sresMeasOffset.Value, m_sresMeasInterval.Value);

            // Trace 1 gets the raw chip power and trace 0 the expanded symbol power, and both are
            // redrawn on the graph.
            m_symbolPowerGraph.Traces[INDEX_CHIP].Update(0, 1, m_chipPowerTrace, m_chipPowerTrace.Length, m_chipPowerTrace.Length);
            m_symbolPowerGraph.Traces[INDEX_SYM].Update(0, 1, m_symbolPowerTraceInChip, m_symbolPowerTraceInChip.Length, m_symbolPowerTraceInChip.Length);

            m_symbolPowerGraph.Refresh(RefreshType.GRAPHICS_MEM);
            m_symbolPowerGraph.Refresh(RefreshType.GRAPHICS_WINDOW);

        }
        
        /// <summary>
        /// Auto Y: the range of the chosen trace gives a new div, clamped to the div parameter's
        /// limits; the reference is recomputed after a div change, and again if the data falls
        /// outside the window. YScaleAutoChangeable is set false before each computed write.
        /// </summary>
        private void UpdateXyScale()
        {

            if (m_yScaleAuto.Value)
            {
                double scaleMin;
                double scaleMax;
                double yMinNew;
                if (m_ChipPowerComposite.Value)
                {
                    yMinNew = YAutoScalingUtilities.CalculateRange((ListValue)m_traceArray[10].Value, m_yScaleRefPos, out scaleMin, out scaleMax);
                }
                else
                {
                    yMinNew = YAutoScalingUtilities.CalculateRange((ListValue)m_traceArray[9].Value, m_yScaleRefPos, out scaleMin, out scaleMax);
                }

                if (YAutoScalingUtilities.CheckIfDivAdjustNeeded(yMinNew, m_yScaleDiv.Value))
                {
                    double scaleDivNew = YAutoScalingUtilities.CalculateScaleDiv(yMinNew);

                    // calculate the scale div and adjust if it's out of range
                    if (scaleDivNew < m_yScaleDiv.MinValue)
                    {
                        scaleDivNew = m_yScaleDiv.MinValue;
                    }
                    else if (scaleDivNew > m_yScaleDiv.MaxValue)
                    {
                        scaleDivNew = m_yScaleDiv.MaxValue;
                    }

                    if (m_yScaleDiv.Value != scaleDivNew)
                    {
                        m_YScaleAutoChangeable.Value = false;

                        m_yScaleDiv.Value = scaleDivNew;

                        AdjustYRefValue();
                    }
                }
   
                // Checked against the div value in force after any change above.
                if (YAutoScalingUtilities.CheckIfRefAdjustNeeded(scaleMin, scaleMax, m_yScaleDiv.Value, m_yScaleRef.Value, (YRefPosition)m_yScaleRefPos.Value))
                {
                    AdjustYRefValue();
                }

            }
            
            // Auto X divides the symbol count of trace 9 into ten. Example: 256 symbols give a div
            // of 25.6; when that value changes, the reference is recomputed.
            if (m_xScaleAuto.Value)
            {
				int offset = ((ListValue)m_traceArray[9].Value).Length;
				
                double xMin = 0;
                double xMax = offset;
				double xDiv = (xMax - xMin) / NUM_OF_DIVS;

                if (m_xScaleDiv.Value != xDiv)
				{
                    m_XScaleAutoChangeable.Value = false;
                    m_xScaleDiv.Value = xDiv;
                    AdjustXRefValue();
				}
            }
        }

        /// <summary>
        /// Casts e straight to RefreshEventArgs, so any other type throws. When the device check
        /// passes, only a "TraceResults" refresh redraws the graph and raises TraceRefreshed; other
        /// types are ignored.
        /// </summary>
        public void OnRefresh(object sender, EventArgs e)
        {
            RefreshEventArgs rea = (RefreshEventArgs)e;
            if (!IsDeviceTypeOn())
            {
                return;
            }
            if (rea != null)
            {
                ControlsHelper.SafeBeginInvoke(this, delegate
                {
                    switch (rea.RefreshType)
                    {
                        case "TraceResults":
                            m_symbolPowerGraph.Refresh(RefreshType.GRAPHICS_MEM);
                            m_symbolPowerGraph.Refresh(RefreshType.GRAPHICS_WINDOW);
                            if (TraceRefreshed != null)
                                TraceRefreshed(this, EventArgs.Empty);
                            break;
                        default:
                            break;
                    }
                });
            }
        }
        private delegate void TraceUpdateDel(object sender, EventArgs e);
		private delegate void ValueChangedDel(object sender, EventArgs e);
		/// <summary>
		/// In auto mode only a redraw happens here; auto ranges are recomputed in DrawResults and
		/// YScaleAutoValueChanged.
		/// </summary>
		private void YScaleRangeValueChanged(object sender, EventArgs e)
        {
            if (IsDeviceTypeOn() == false)
            {
                return;
            }
            ControlsHelper.SafeBeginInvoke(this, delegate
            {

                if (m_yScaleAuto.Value == false)
                {
                    SetManualYScale();
                }

                RefreshGraphs();
            });
        }

        /// <summary>
        /// The device check comes after the scale is recomputed, so the ranges follow the
        /// parameters even when the device is off, and only the redraw is skipped.
        /// </summary>
        private void YScaleAutoValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {

                if (m_yScaleAuto.Value)
                {
                    AdjustYRefValue();
                    SetAutoYScale();
                }
                else
                {
                    SetManualYScale();
                }

                if (IsDeviceTypeOn() == false)
                {
                    return;
                }
                RefreshGraphs();
            });
        }
        /// <summary>
        /// The reference comes from the same trace Y autoscaling uses, is clamped to the
        /// parameter's limits, and is written only when it differs from the current value.
        /// </summary>
        private void AdjustYRefValue()
        {
            double refVal;
            if (m_ChipPowerComposite.Value)
            {
               refVal = YAutoScalingUtilities.CalculateRefValue(m_yScaleDiv.Value, m_yScaleRefPos, (ListValue)m_traceArray[10].Value);
            }
            else
            {
                refVal = YAutoScalingUtilities.CalculateRefValue(m_yScaleDiv.Value, m_yScaleRefPos, (ListValue)m_traceArray[9].Value);
            }
				
			// calculate the scale ref and adjust if it's out of range
            if (refVal < m_yScaleRef.MinValue)
			{
                refVal = m_yScaleRef.MinValue;
			}
			else if (refVal > m_yScaleRef.MaxValue)
			{
                refVal = m_yScaleRef.MaxValue;
			}
				
            if (m_yScaleRef.Value != refVal)
			{
                m_YScaleAutoChangeable.Value = false;
                m_yScaleRef.Value = refVal;
			}
        }

        /// <summary>
        /// Uses the length of trace m_traceIndex. Example: 4096 gives Left 0, Middle 2048, Right
        /// 4095; any other position gives 0. Writes only when the value changes.
        /// </summary>
        private void AdjustXRefValue()
        {
            ListValue ampTrace = m_traceArray[m_traceIndex].Value;
            if (ampTrace == null)
            {
                return;
            }

            int offset = ampTrace.Length;
            double xVal = 0;

            if ((XRefPosition)m_xScaleRefPos.Value == XRefPosition.Left)
            {
                xVal = 0;
            }
            else if ((XRefPosition)m_xScaleRefPos.Value == XRefPosition.Middle)
            {
                xVal = offset / 2.0;
            }
            else if ((XRefPosition)m_xScaleRefPos.Value == XRefPosition.Right)
            {
                xVal = (offset - 1);
            }

            if (m_xScaleRef.Value != xVal)
            {
                m_XScaleAutoChangeable.Value = false;
                m_xScaleRef.Value = xVal;
            }
        }

        /// <summary>
        /// Redraws the range first; in auto mode the reference is then moved to match the new
        /// position.
        /// </summary>
        private void XScaleRefPostionValueChanged(object sender, EventArgs e)
        {
            XScaleRangeValueChanged(sender, e);
            if (m_xScaleAuto.Value)
            {
                AdjustXRefValue();
            }
        }

        private void XScaleRangeValueChanged(object sender, EventArgs e)
        {
            if (!IsDeviceTypeOn())
            {
                return;
            }
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                if (m_xScaleAuto.Value == false)
                {
                    SetManualXScale();
                }
                RefreshGraphs();
            });
        }
        /// <summary>
        /// Turning auto off does not apply a manual range here; that happens on the next range
        /// change or in DrawResults.
        /// </summary>
        private void XScaleAutoValueChanged(object sender, EventArgs e)
        {
            if (!IsDeviceTypeOn())
            {
                return;
            }
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                if (m_xScaleAuto.Value)
                {
                    SetAutoXScale();
                }

                RefreshGraphs();
            });
        }
        /// <summary>
        /// Shows or hides the chip trace; autoscaling and AdjustYRefValue also read this flag to
        /// pick their source trace.
        /// </summary>
        public void ChipPowerCompositeValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                m_symbolPowerGraph.Traces[INDEX_CHIP].On = m_ChipPowerComposite.Value;

                RefreshGraphs();
            });
        }
        /// <summary>
        /// Invalidate(false) repaints the graph without invalidating its child controls.
        /// </summary>
        private void DirtyFlagValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                m_symbolPowerGraph.DirtyMarker.Visible = m_dirtyFlag.Value;
                m_symbolPowerGraph.Invalidate(false);
            });
        }

        /// <summary>
        /// Drops both trace arrays; the next DrawResults creates m_symbolPowerTraceInChip again
        /// when it finds it null.
        /// </summary>
        public void ReleaseResources()
        {
            m_symbolPowerTraceInChip = null;
            m_chipPowerTrace = null;
            this.m_symbolPowerGraph.Traces.ReleaseResources();
        }
    }
}
