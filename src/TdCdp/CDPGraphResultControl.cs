/*
 * Draws a 16-code bar graph of code-domain power or code-domain error, depending on the view
 * chosen at Initialize. Initialize binds view-specific scale parameters and result vectors from
 * the measurement's data dictionary, and subscribes to trace updates and to the annotation,
 * graticule and dirty-marker flags. Each handler passes its work to SafeBeginInvoke. On a trace
 * update the control builds bar widths and colour indices, sets the Y and X scales, converts the
 * values to heights above the graph floor, hands them to the graph and raises TraceRefreshed.
 * Dispose reads m_parentDisplay without a check, so it expects Initialize to have run.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using System.ComponentModel;

using Agilent.SA.Graph;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Agilent.SA.Types;
using Agilent.SA.Application.Controls;
using Agilent.SA.Measurements.DemodMeasUtil;
using Xsa.Presentation.DrawEngineBase;

namespace Agilent.SA.Measurements.TdCdp
{
    [DesignerCategory("")]
    public partial class CDPGraphResultControl : ResultControl
    {
        /// <summary>
        /// Vertical divisions used for full-scale height: with 5 units per division the plotted
        /// span is 10 * 5 = 50.
        /// </summary>
        private static readonly int NUM_OF_DIVS = 10;
        /// <summary>
        /// Code level of the graph: 1 &lt;&lt; 4 gives the 16 codes read per update, and the same
        /// value is passed to the graph as BarBase.
        /// </summary>
        private static readonly int MAX_CODE_LEVEL = 4;

        /// <summary>
        /// The length of this array also sets NumOfTraces, so adding a colour adds a trace slot.
        /// </summary>
        readonly Color[] m_drawColors = { Color.GreenYellow, Color.Cyan, Color.LightSalmon, Color.Beige };
        readonly Color[] m_altColors = { Color.Red, Color.Violet };
        readonly int[] m_drawOrder = { 1, 0 };
        readonly Color[] m_barColors = { Color.Yellow, Color.Red };
        /// <summary>
        /// Single graph type handed to the draw engine in InitializeGraph; it replaces the
        /// TPlotOnly type set by the designer code.
        /// </summary>
        readonly Agilent.SA.Graph.DrawEngine.GraphDrawType[] m_graphType = { Agilent.SA.Graph.DrawEngine.GraphDrawType.TCdpBar };

        /// <summary>
        /// Only child graph; every scale, data and annotation setting below goes to it, partly
        /// through the GTCDrawEngineAdapter cast.
        /// </summary>
        private CodeDomainOvsfBarGraph m_codeDomainOvsfBarGraph;
        private readonly System.ComponentModel.Container m_components = null;

        //references assigned during initialization
        private ICdpMeasurement m_parentMeas;
        /// <summary>
        /// Data dictionary of the parent measurement; all parameters and result vectors are looked
        /// up here by string key.
        /// </summary>
        private IDataDictionary m_data;
        private ICdpViewContainer m_parentDisplay;
        private ITdscdmaCdpResultUpdateView m_view;

        //local variables
        private short[] m_bars;         //for saving Bar values
        /// <summary>
        /// Colour index per code; in composite mode it is the code's active flag, otherwise zero.
        /// </summary>
        private int[] m_barToColors;    //for saving colors for each CHS

        /// <summary>
        /// Per-code heights above the graph floor in Y-scale units, produced by TraceToDrawdata and
        /// kept between updates.
        /// </summary>
        private double[] m_drawData;    //for drawing Cdp or Cde value.

        //results output
        private SAListParameter<double> m_displayCdpVector;
        private SAListParameter<double> m_displayCdActiveFlagVector;
        private SAListParameter<double> m_displayCdpBarWidthVector;

        //parameters from front panel
        private IIntParameter m_scrambleCode;
        private IEnumParameter m_timeSlot;

        //CDP or CDE parameters
        private IRelativeAmplitudeParameter m_yScaleDiv;
        private IDoubleParameter m_yScaleRef;
        private IEnumParameter m_yScaleRefPos;
        private IIntParameter m_xScaleDiv;
        private IIntParameter m_xScaleRef;
        private IEnumParameter m_xScaleRefPos;

        //composite selection
        private IBooleanParameter m_composite;

        //CDE Normalize setting
        private IBooleanParameter m_normalize;

        //Dirty Marker
        private IBooleanParameter m_dirtyMarkerFlag;

        //screen anno
        private IBooleanParameter m_screenAnnoOn;

        //graticule update
        private IBooleanParameter m_graticuleOn;

        /// <summary>
        /// Raised after new data reaches the graph, with the graph itself as sender.
        /// </summary>
        public event EventHandler TraceRefreshed;

        private delegate void TraceUpdateDel(object sender, EventArgs e);

        public CDPGraphResultControl()
        {
            InitializeComponent();

            // One X division, set before the graph becomes the default graph of the result
            // control.
            m_codeDomainOvsfBarGraph.Graticule.XDivision = 1;
            DefaultGraph = m_codeDomainOvsfBarGraph;          
        }

        //Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            // Unhooks in reverse what InitializeParameters hooked up, so that parameter changes no
            // longer reach a disposed control.
            if (disposing)
            {
                if (m_view != null)
                {
                    // A new delegate over the same instance and method compares equal to the one
                    // added, so this removal matches the subscription.
                    m_view.TraceUpdateEvent-=new EventHandler(OnResultsUpdated);
                }

                // Removal is by parameter, handler and the "ValueChanged" event name, matching the
                // Add calls made in InitializeParameters.
                m_parentDisplay.EventConnectionManager.Remove(m_screenAnnoOn, OnScreenAnnoUpdated, "ValueChanged");
                m_parentDisplay.EventConnectionManager.Remove(m_graticuleOn, OnGraticuleUpdated, "ValueChanged");
                m_parentDisplay.EventConnectionManager.Remove(m_dirtyMarkerFlag, OnDirtyMarkerFlagValueChanged, "ValueChanged");

                if (m_components != null)
                {
                    m_components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The order matters: m_data, m_parentDisplay and m_view must be set before
        /// InitializeParameters, which reads the dictionary and subscribes through the display and
        /// view. InitializeGraph sets the title again for the CDP and error views, so its text is
        /// the one that remains.
        /// </summary>
        public void Initialize(ICdpMeasurement parent, ICdpViewContainer display, ViewSelect viewSelect, ITdscdmaCdpResultUpdateView view)
        {
            // pointers
            m_parentMeas = parent;
            m_data = m_parentMeas.DataDictionary;
            m_parentDisplay = display;
            m_view = view;

            //graph title
            if (viewSelect == ViewSelect.CDP) 
                m_codeDomainOvsfBarGraph.Title = "Code Domain Power";
            else if(viewSelect == ViewSelect.CDPErrorVec) 
                m_codeDomainOvsfBarGraph.Title = "Code Domain Error";

            InitializeGraph(viewSelect);
            InitializeParameters(viewSelect);
            InitializeResults(viewSelect);
        }

        /// <summary>
        /// Configures the draw engine with one data set, four trace colours, two alternate colours,
        /// bar-only drawing with yellow and red bars, and a 40-pixel left margin for the Y labels.
        /// </summary>
        private void InitializeGraph(ViewSelect viewSelect)
        {
            ((GTCDrawEngineAdapter)m_codeDomainOvsfBarGraph).CData.Count = 1;
            ((GTCDrawEngineAdapter)m_codeDomainOvsfBarGraph).CData[0].IsXScaled = false;
            ((GTCDrawEngineAdapter)m_codeDomainOvsfBarGraph).CDraw.SetColor(this.m_drawColors);
            ((GTCDrawEngineAdapter)m_codeDomainOvsfBarGraph).CDraw.SetAltColors(this.m_altColors);
            ((GTCDrawEngineAdapter)m_codeDomainOvsfBarGraph).CDraw.Order = this.m_drawOrder;
            m_codeDomainOvsfBarGraph.NumOfTraces = this.m_drawColors.Length;
            ((GTCDrawEngineAdapter)m_codeDomainOvsfBarGraph).CDraw.SetGraphType(m_graphType);
            ((GTCDrawEngineAdapter)m_codeDomainOvsfBarGraph).CDraw.BarType = BarDrawType.BarOnly;
            ((GTCDrawEngineAdapter)m_codeDomainOvsfBarGraph).CDraw.SetBarColors(m_barColors);
            m_codeDomainOvsfBarGraph.InitializeGraph(CodeDomainOvsfBarGraph.IqPhaseGraphType.OneBarOnly);
            m_codeDomainOvsfBarGraph.Graticule.XMarginLeft = 40;
            // Each Y side label shows one decimal place; the loop covers Graticule.YDivision
            // labels, which is a graticule value and not NUM_OF_DIVS.
            for (int ii = 0; ii < m_codeDomainOvsfBarGraph.Graticule.YDivision; ii++)
            {
                m_codeDomainOvsfBarGraph.Graticule.YSideAnnotation[ii].FormatType = "F1";
            }

            // The three power views share one title. Any other view keeps the title set earlier.
            switch (viewSelect)
            {
                case ViewSelect.CDP:
                case ViewSelect.CTSP:
                case ViewSelect.CDPPras:
                    m_codeDomainOvsfBarGraph.Title = "Code Domain Power Graph";
                    ((GTCDrawEngineAdapter)m_codeDomainOvsfBarGraph).Name = "Code Domain Power Graph";
                    break;
                case ViewSelect.CDPErrorVec:
                    m_codeDomainOvsfBarGraph.Title = "Code Domain Error Graph";
                    ((GTCDrawEngineAdapter)m_codeDomainOvsfBarGraph).Name = "Code Domain Error Graph";
                    break;

            }
        }

        /// <summary>
        /// Picks one of four keyed sets of scale parameters (suffix Cdp, Cde, Cdp2 or Cdp3)
        /// according to the view. For any other view the six scale fields stay unset, while the
        /// scramble code, time slot and flag parameters are bound in every case.
        /// </summary>
        private void InitializeParameters(ViewSelect viewSelect)
        {
            if (viewSelect == ViewSelect.CDP)
            {
                m_yScaleDiv = m_data.SafeGet<IRelativeAmplitudeParameter>("YScaleDivCdp");
                m_yScaleRef = m_data.SafeGet<IDoubleParameter>("YScaleRefCdp");
                m_yScaleRefPos = m_data.SafeGet<IEnumParameter>("YScaleRefPosCdp");
                m_xScaleDiv = m_data.SafeGet<IIntParameter>("XScaleDivCdp");
                m_xScaleRef = m_data.SafeGet<IIntParameter>("XScaleRefCdp");
                m_xScaleRefPos = m_data.SafeGet<IEnumParameter>("XScaleRefPosCdp");
            }
            else if (viewSelect == ViewSelect.CDPErrorVec)
            {
                m_yScaleDiv = m_data.SafeGet<IRelativeAmplitudeParameter>("YScaleDivCde");
                m_yScaleRef = m_data.SafeGet<IDoubleParameter>("YScaleRefCde");
                m_yScaleRefPos = m_data.SafeGet<IEnumParameter>("YScaleRefPosCde");
                m_xScaleDiv = m_data.SafeGet<IIntParameter>("XScaleDivCde");
                m_xScaleRef = m_data.SafeGet<IIntParameter>("XScaleRefCde");
                m_xScaleRefPos = m_data.SafeGet<IEnumParameter>("XScaleRefPosCde");
            }
            else if (viewSelect == ViewSelect.CTSP)
            {
                m_yScaleDiv = m_data.SafeGet<IRelativeAmplitudeParameter>("YScaleDivCdp2");
                m_yScaleRef = m_data.SafeGet<IDoubleParameter>("YScaleRefCdp2");
                m_yScaleRefPos = m_data.SafeGet<IEnumParameter>("YScaleRefPosCdp2");
                m_xScaleDiv = m_data.SafeGet<IIntParameter>("XScaleDivCdp2");
                m_xScaleRef = m_data.SafeGet<IIntParameter>("XScaleRefCdp2");
                m_xScaleRefPos = m_data.SafeGet<IEnumParameter>("XScaleRefPosCdp2");
            }
            else if (viewSelect == ViewSelect.CDPPras)
            {
                m_yScaleDiv = m_data.SafeGet<IRelativeAmplitudeParameter>("YScaleDivCdp3");
                m_yScaleRef = m_data.SafeGet<IDoubleParameter>("YScaleRefCdp3");
                m_yScaleRefPos = m_data.SafeGet<IEnumParameter>("YScaleRefPosCdp3");
                m_xScaleDiv = m_data.SafeGet<IIntParameter>("XScaleDivCdp3");
                m_xScaleRef = m_data.SafeGet<IIntParameter>("XScaleRefCdp3");
                m_xScaleRefPos = m_data.SafeGet<IEnumParameter>("XScaleRefPosCdp3");
            }

            // Used only for the slot and scramble-code annotations written after each update.
            m_scrambleCode = m_data.SafeGet<IIntParameter>("Scramble Code");
            m_timeSlot = m_data.SafeGet<IEnumParameter>("Analysis TimeSlot");

            m_composite = m_data.SafeGet<IBooleanParameter>("Composite");
            m_normalize = m_data.SafeGet<IBooleanParameter>("Normalize");
            m_dirtyMarkerFlag = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            // The dirty-marker flag is hooked before the annotation and graticule flags. Dispose
            // removes all three.
            m_parentDisplay.EventConnectionManager.Add(m_dirtyMarkerFlag, OnDirtyMarkerFlagValueChanged);

            m_screenAnnoOn = m_data.SafeGet<IBooleanParameter>("Cdp Screen Annotation On");
            m_graticuleOn = m_data.SafeGet<IBooleanParameter>("Cdp Graticule On");
            m_parentDisplay.EventConnectionManager.Add(m_screenAnnoOn, OnScreenAnnoUpdated);
            m_parentDisplay.EventConnectionManager.Add(m_graticuleOn, OnGraticuleUpdated);

            // Trace updates from the view drive OnResultsUpdated; without this subscription the
            // graph would never get data.
            m_view.TraceUpdateEvent+=new EventHandler(OnResultsUpdated);
            
        }

        /// <summary>
        /// All three power views read the same CDP vector and the error view reads the CDE vector.
        /// The active-flag and bar-width vectors are shared by every view.
        /// </summary>
        private void InitializeResults(ViewSelect viewSelect)
        {
            if (viewSelect == ViewSelect.CDP ||
                viewSelect == ViewSelect.CTSP   ||
                viewSelect == ViewSelect.CDPPras )
            {
                m_displayCdpVector = m_data.SafeGet<SAListParameter<double>>("Display CDP Vector");
            }
            else if (viewSelect == ViewSelect.CDPErrorVec)
            {
                m_displayCdpVector = m_data.SafeGet<SAListParameter<double>>("Display CDE Vector");
            }
            m_displayCdActiveFlagVector = m_data.SafeGet<SAListParameter<double>>("Display CD Active Flag Vector");
            m_displayCdpBarWidthVector = m_data.SafeGet<SAListParameter<double>>("Display CDP Bar Width Vector");
        }

        #region Component Designer generated code

        //Required method for Designer support - do not modify
        //the contents of this method with the code editor.

        private void InitializeComponent()
        {
            this.m_codeDomainOvsfBarGraph = new Agilent.SA.Graph.CodeDomainOvsfBarGraph();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(728, 312);
            // 
            // m_codeDomainOvsfBarGraph
            // 
            this.m_codeDomainOvsfBarGraph.AllowDrop = true;
            this.m_codeDomainOvsfBarGraph.AnnIsLinesTopAuto = true;
            this.m_codeDomainOvsfBarGraph.AnnotationOn = true;
            this.m_codeDomainOvsfBarGraph.AnnXColor = System.Drawing.Color.White;
            this.m_codeDomainOvsfBarGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Float;
            this.m_codeDomainOvsfBarGraph.AnnXTitle = "";
            this.m_codeDomainOvsfBarGraph.AnnXVisible = false;
            this.m_codeDomainOvsfBarGraph.AnnXYIsForeColor = true;
            this.m_codeDomainOvsfBarGraph.AnnYColor = System.Drawing.Color.White;
            this.m_codeDomainOvsfBarGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Float;
            this.m_codeDomainOvsfBarGraph.AnnYTitle = "";
            this.m_codeDomainOvsfBarGraph.AnnYVisible = false;
            this.m_codeDomainOvsfBarGraph.BackColor = System.Drawing.Color.Black;
            this.m_codeDomainOvsfBarGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Line;
            this.m_codeDomainOvsfBarGraph.DataAsStrings = new string[] {
        ""};
            this.m_codeDomainOvsfBarGraph.DataCount = 6;
            this.m_codeDomainOvsfBarGraph.DataXUnit = "";
            this.m_codeDomainOvsfBarGraph.DataYUnit = "";
            this.m_codeDomainOvsfBarGraph.DebugMask = 0;
            this.m_codeDomainOvsfBarGraph.DebugName = "";
            this.m_codeDomainOvsfBarGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_codeDomainOvsfBarGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_codeDomainOvsfBarGraph.DrawAltColor = System.Drawing.Color.Red;
            this.m_codeDomainOvsfBarGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.BarOnly;
            this.m_codeDomainOvsfBarGraph.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_codeDomainOvsfBarGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.TPlotOnly;
            this.m_codeDomainOvsfBarGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.LimitOnLimit;
            this.m_codeDomainOvsfBarGraph.DrawLineWidth = 0F;
            this.m_codeDomainOvsfBarGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.Points;
            this.m_codeDomainOvsfBarGraph.DrawShapeSize = 180;
            this.m_codeDomainOvsfBarGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.Shapes;
            this.m_codeDomainOvsfBarGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_codeDomainOvsfBarGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.Unknown;
            this.m_codeDomainOvsfBarGraph.DrawSymPilotSize = 15F;
            this.m_codeDomainOvsfBarGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.Unknown;
            this.m_codeDomainOvsfBarGraph.DrawSymStateSize = 15F;
            this.m_codeDomainOvsfBarGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.Traffic;
            this.m_codeDomainOvsfBarGraph.GraticuleOn = true;
            this.m_codeDomainOvsfBarGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_codeDomainOvsfBarGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_codeDomainOvsfBarGraph.GridBorderLineWidth = 2F;
            this.m_codeDomainOvsfBarGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Line;
            this.m_codeDomainOvsfBarGraph.GridColor = System.Drawing.Color.Gray;
            this.m_codeDomainOvsfBarGraph.GridLineWidth = 1F;
            this.m_codeDomainOvsfBarGraph.GridText = new string[] {
        ""};
            this.m_codeDomainOvsfBarGraph.GridVisible = true;
            this.m_codeDomainOvsfBarGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Line;
            this.m_codeDomainOvsfBarGraph.GridXMaxDecades = 10D;
            this.m_codeDomainOvsfBarGraph.GridXTicks = ((short)(10));
            this.m_codeDomainOvsfBarGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Line;
            this.m_codeDomainOvsfBarGraph.GridYTicks = ((short)(10));
            this.m_codeDomainOvsfBarGraph.IsChanged = false;
            this.m_codeDomainOvsfBarGraph.IsCustomerMarker = false;
            this.m_codeDomainOvsfBarGraph.IsKeyTranslateEnable = false;
            this.m_codeDomainOvsfBarGraph.IsRefreshOnChanged = true;
            this.m_codeDomainOvsfBarGraph.Location = new System.Drawing.Point(0, 0);
            this.m_codeDomainOvsfBarGraph.MkrColor = System.Drawing.Color.Red;
            this.m_codeDomainOvsfBarGraph.MkrIsOnDataPoint = true;
            this.m_codeDomainOvsfBarGraph.MkrsCount = 0;
            this.m_codeDomainOvsfBarGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.Arrow;
            this.m_codeDomainOvsfBarGraph.MkrsIsAnnotVisible = true;
            this.m_codeDomainOvsfBarGraph.MkrsIsCustom = true;
            this.m_codeDomainOvsfBarGraph.MkrsIsKeyEnable = true;
            this.m_codeDomainOvsfBarGraph.MkrsIsMouseEnable = true;
            this.m_codeDomainOvsfBarGraph.MkrsLineWidth = 0F;
            this.m_codeDomainOvsfBarGraph.MkrVisible = false;
            this.m_codeDomainOvsfBarGraph.Name = "m_codeDomainOvsfBarGraph";
            this.m_codeDomainOvsfBarGraph.NumHDisplayLines = 2;
            this.m_codeDomainOvsfBarGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.Normal;
            this.m_codeDomainOvsfBarGraph.SclXDataMax = 10000000D;
            this.m_codeDomainOvsfBarGraph.SclXDataMin = 1000000D;
            this.m_codeDomainOvsfBarGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.Linear;
            this.m_codeDomainOvsfBarGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Normal;
            this.m_codeDomainOvsfBarGraph.SclYMax = 0D;
            this.m_codeDomainOvsfBarGraph.SclYMin = -120D;
            this.m_codeDomainOvsfBarGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Linear;
            this.m_codeDomainOvsfBarGraph.SelectedMarker = 1;
            this.m_codeDomainOvsfBarGraph.SelectedTrace = 1;
            this.m_codeDomainOvsfBarGraph.Size = new System.Drawing.Size(728, 312);
            this.m_codeDomainOvsfBarGraph.TabIndex = 1;
            this.m_codeDomainOvsfBarGraph.Text = "";
            this.m_codeDomainOvsfBarGraph.Title = "Code Domain Power";
            this.m_codeDomainOvsfBarGraph.TitleFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.m_codeDomainOvsfBarGraph.ValueFont = new System.Drawing.Font("Arial", 10F);
            this.m_codeDomainOvsfBarGraph.YCenter = null;
            // 
            // CDPGraphResultControl
            // 
            this.AllowDrop = true;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.m_codeDomainOvsfBarGraph);
            this.Name = "CDPGraphResultControl";
            this.Size = new System.Drawing.Size(728, 312);
            this.Controls.SetChildIndex(this.m_codeDomainOvsfBarGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Event entry point: wraps the parameterless overload in a MethodInvoker passed to
        /// SafeBeginInvoke, the same pattern used by the three flag handlers below.
        /// </summary>
        public void OnResultsUpdated(object sender, EventArgs e)
        {
            this.SafeBeginInvoke((MethodInvoker)(() =>
            {
                OnResultsUpdated();

            }));
        }

        private void OnDirtyMarkerFlagValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke((MethodInvoker)(() =>
            {
	            // Copies the boolean flag to the marker's visibility. Invalidate(false) repaints
	            // the graph without invalidating child controls.
	            m_codeDomainOvsfBarGraph.DirtyMarker.Visible = m_dirtyMarkerFlag.Value;
                this.m_codeDomainOvsfBarGraph.Invalidate(false);
            }));
        }

        public void OnScreenAnnoUpdated(object sender, EventArgs e)
        {
            this.SafeBeginInvoke((MethodInvoker)(() =>
            {
                m_codeDomainOvsfBarGraph.AnnotationOn = m_screenAnnoOn.Value;

            }));
        }

        public void OnGraticuleUpdated(object sender, EventArgs e)
        {
            this.SafeBeginInvoke((MethodInvoker)(() =>
            {
                m_codeDomainOvsfBarGraph.GraticuleOn = m_graticuleOn.Value;
            }));
        }

        /// <summary>
        /// Builds one frame from the first 16 entries of each result vector. The Y and X scales are
        /// recomputed from the current parameters on every update, so scale changes take effect at
        /// the next trace update.
        /// </summary>
        public void OnResultsUpdated()
        {
            bool isComposite = m_composite.Value;

            int numCodes = 1 << MAX_CODE_LEVEL;

            // Result vectors that were never bound, for example for an unhandled view, end the
            // update without touching the graph.
            if (m_displayCdActiveFlagVector == null ||
                m_displayCdpBarWidthVector == null ||
                m_displayCdpVector == null)
            {
                return;
            }
            ListValue cdActiveFlags = m_displayCdActiveFlagVector.Value;
            ListValue cdpBarWidths = m_displayCdpBarWidthVector.Value;
            ListValue cdpListValue = m_displayCdpVector.Value;

            // Each list must hold at least 16 entries. Longer lists are read only up to index 15;
            // a null or short list leaves the previous frame on screen.
            if (cdActiveFlags == null ||
                cdpBarWidths == null ||
                cdpListValue == null ||
                cdActiveFlags.Length < numCodes ||
                cdpBarWidths.Length < numCodes ||
                cdpListValue.Length < numCodes)
            {
                return;
            }

            WcdmaCommonUtil.AllocateArray(ref m_bars, numCodes);
            WcdmaCommonUtil.AllocateArray(ref m_barToColors, numCodes);
            for (int kk = 0; kk < numCodes; kk++)
            {
                //Calc Bar value;
                m_bars[kk] = (short)WcdmaCommonUtil.CalcBarValue(MAX_CODE_LEVEL, Convert.ToInt32(cdpBarWidths[kk]));

                //Color
                m_barToColors[kk] = isComposite ? Convert.ToInt32(cdActiveFlags[kk]) : 0;
            }

            //set up input data
            ((GTCDrawEngineAdapter)m_codeDomainOvsfBarGraph).CData.Bars = m_bars;
            ((GTCDrawEngineAdapter)m_codeDomainOvsfBarGraph).CData.BarBase = (short)MAX_CODE_LEVEL;
            ((GTCDrawEngineAdapter)m_codeDomainOvsfBarGraph).CData.BarToColors = m_barToColors;

            // The scales are set before the data conversion, and both read the same
            // reference-position, reference and per-division parameters, so axis and bars stay
            // consistent.
            SetupYScale();
            SetupXScale();

            // Converts the trace into heights measured from the graph floor, matching CScale YMin
            // 0 and YMax NUM_OF_DIVS * per-division.
            TraceToDrawdata(cdpListValue, ref m_drawData, NUM_OF_DIVS,
                            m_yScaleDiv.Value, m_yScaleRef.Value);

            ((GTCDrawEngineAdapter)m_codeDomainOvsfBarGraph).CData[0].DataSet(m_drawData,false,false,m_drawData.Length,0);


            // Subscribers see the graph only after its data has been replaced.
            if (TraceRefreshed != null)
            {
                TraceRefreshed.Invoke(m_codeDomainOvsfBarGraph, EventArgs.Empty);
            }

            this.m_codeDomainOvsfBarGraph.SlotNumberText.UseExternalFormat = true;
            // The annotation shows the time-slot enum value as text, and the scramble code is
            // prefixed with a label.
            this.m_codeDomainOvsfBarGraph.SlotNumberText.FormatedString = this.m_timeSlot.Value.ToString();

            this.m_codeDomainOvsfBarGraph.ScrambleCodePri.UseExternalFormat = true;
            this.m_codeDomainOvsfBarGraph.ScrambleCodePri.FormatedString = "Scramble Code " + m_scrambleCode.Value.ToString();

            this.m_codeDomainOvsfBarGraph.ScrambleCodeOfs.UseExternalFormat = true;
            // The offset annotation is cleared on every update.
            this.m_codeDomainOvsfBarGraph.ScrambleCodeOfs.FormatedString = "";

            m_codeDomainOvsfBarGraph.Invalidate(false);
        }

        /// <summary>
        /// Fills drawData with 16 heights. A null or short list yields 16 negative-infinity entries
        /// instead; OnResultsUpdated already returns on short lists, so on that path the fallback
        /// does not run.
        /// </summary>
        private void TraceToDrawdata(ListValue traceListValue, ref double[] drawData, int numOfDivs, double yDiv, double yRef)
        {
            int dataLen = 1 << MAX_CODE_LEVEL;

            if (traceListValue == null || traceListValue.Length < dataLen)
            {
                WcdmaCommonUtil.AllocateArray(ref drawData, dataLen);
                for (int ii = 0; ii < dataLen; ii++)
                {
                    drawData[ii] = Double.NegativeInfinity;
                }
                return;
            }

            WcdmaCommonUtil.AllocateArray(ref drawData, dataLen);
            //convert to draw data you can scale the graph with
            for (int ii = 0; ii < dataLen; ii++)
            {
                drawData[ii] = GetYValue(yDiv, yRef, numOfDivs, Convert.ToDouble(traceListValue[ii]));
            }
        }

        /// <summary>
        /// Returns the height above the graph floor. The first term is full scale (yDiv *
        /// numOfDivs) and the second is the clipped distance from the screen top, which is yRef,
        /// yRef + half scale or yRef + full scale for Top, Center and Bottom. Example, Top: yDiv
        /// 10, yRef 0, value -30 gives 100 - ClipAsPositive(30), which is 70 when 30 comes back
        /// unchanged.
        /// </summary>
        private double GetYValue(double yDiv, double yRef, int numOfDivs, double yValue)
        {
            double drawData1;

            switch ((Agilent.SA.Types.YRefPosition)m_yScaleRefPos.Value)
            {
                case Agilent.SA.Types.YRefPosition.Top:
                // Any unrecognised reference position is treated as Top, the same fallback used by
                // SetupYScale and SetupYDivScale.
                default:
                    drawData1 = (yDiv * numOfDivs) - WcdmaCommonUtil.ClipAsPositive(yRef - yValue);
                    break;
                case Agilent.SA.Types.YRefPosition.Center:
                    drawData1 = (yDiv * numOfDivs) - WcdmaCommonUtil.ClipAsPositive(yRef + yDiv * numOfDivs / 2.0 - yValue);
                    break;
                case Agilent.SA.Types.YRefPosition.Bottom:
                    drawData1 = (yDiv * numOfDivs) - WcdmaCommonUtil.ClipAsPositive((yRef + yDiv * numOfDivs) - yValue);
                    break;
            }

            return drawData1;
        }

        /// <summary>
        /// Sets the displayed Y range so that yRefSetting becomes the screen-top value and
        /// yMinSetting lies ten divisions below it. Example, Center: reference -20 and 5 per
        /// division give top -20 + 25 = 5 and bottom -45. The draw scale itself stays 0 to 50, in
        /// the height units produced by GetYValue.
        /// </summary>
        private void SetupYScale()
        {
            double yRefSetting = m_yScaleRef.Value;
            // These first values are overwritten by every case of the switch, including the
            // default.
            double yMinSetting = yRefSetting - NUM_OF_DIVS * m_yScaleDiv.Value;

            bool isNormalize = m_normalize.Value;

            switch ((Agilent.SA.Types.YRefPosition)m_yScaleRefPos.Value)
            {
                case Agilent.SA.Types.YRefPosition.Top:
                default :
                    yRefSetting = m_yScaleRef.Value;
                    yMinSetting = yRefSetting - NUM_OF_DIVS * m_yScaleDiv.Value;
                    break;
                case Agilent.SA.Types.YRefPosition.Center:
                    yRefSetting = m_yScaleRef.Value + NUM_OF_DIVS * m_yScaleDiv.Value / 2.0;
                    yMinSetting = yRefSetting - NUM_OF_DIVS * m_yScaleDiv.Value ;
                    break;
                case Agilent.SA.Types.YRefPosition.Bottom:
                    yRefSetting = m_yScaleRef.Value + NUM_OF_DIVS * m_yScaleDiv.Value;
                    yMinSetting = yRefSetting - NUM_OF_DIVS * m_yScaleDiv.Value ;
                    break;
            }

            m_codeDomainOvsfBarGraph.SetUpYRange(yMinSetting,yRefSetting);

            //setup ajmax
            m_codeDomainOvsfBarGraph.CScale.YMax = NUM_OF_DIVS * m_yScaleDiv.Value;
            m_codeDomainOvsfBarGraph.CScale.YMin = 0;
            m_codeDomainOvsfBarGraph.CScale.YStyle = YAxisType.Linear;

            m_codeDomainOvsfBarGraph.YRef.Value = m_yScaleRef.Value;
            // Normalize only changes the unit shown on the reference readout (dB ratio instead of
            // power); the plotted numbers are not changed here.
            if (isNormalize)
                m_codeDomainOvsfBarGraph.YRef.UnitType = Agilent.SA.Types.YUnitType.PowerRatiosDb;
            else
                m_codeDomainOvsfBarGraph.YRef.UnitType = Agilent.SA.Types.YUnitType.Power;

            
            SetupYDivScale();
        }

        /// <summary>
        /// Computes the first visible code from the reference and its position. Example, Center:
        /// reference 8 and 16 codes per screen give xRef 8 - 8 = 0 and xMaxValue 15, so SetUpXRange
        /// gets (0, 16). Integer division means an odd width such as 5 moves the start back by 2.
        /// </summary>
        private void SetupXScale()
        {
            double xMinValue = 0.0;
            double xDelta = 1.0;

            int xRef;

            switch ((Agilent.SA.Types.XRefPositionIQ)m_xScaleRefPos.Value)
            {
                case Agilent.SA.Types.XRefPositionIQ.Left:
                default:
                    xRef = m_xScaleRef.Value;
                    break;
                case Agilent.SA.Types.XRefPositionIQ.Center:
                    xRef = m_xScaleRef.Value - m_xScaleDiv.Value / 2;
                    break;
                case Agilent.SA.Types.XRefPositionIQ.Right:
                    xRef = m_xScaleRef.Value - m_xScaleDiv.Value;
                    break;
            }

            // The last visible code is inclusive, which is why the range passed below ends at
            // xMaxValue + 1.
            int xMaxValue = xRef + m_xScaleDiv.Value - 1;

            m_codeDomainOvsfBarGraph.SetUpXRange(xRef, xMaxValue+1);


            m_codeDomainOvsfBarGraph.CScale.XStyle = XAxisType.Linear;
            m_codeDomainOvsfBarGraph.CScale.LimitData = ScaleLimitType.OnlyMaxLimitOn;

            m_codeDomainOvsfBarGraph.CScale.XDataMax = xMaxValue;
            m_codeDomainOvsfBarGraph.CScale.XDataMin = xRef;

            // Data point i sits at X = i, so code index and X position match whatever window xRef
            // selects.
            m_codeDomainOvsfBarGraph.CData[0].XFirst = xMinValue;
            m_codeDomainOvsfBarGraph.CData[0].XDelta = xDelta;

            // The X edge and centre texts are hidden on every update.
            m_codeDomainOvsfBarGraph.XLeftText.Visible = false;
            m_codeDomainOvsfBarGraph.XRightText.Visible = false;
            m_codeDomainOvsfBarGraph.XCenterText.Visible = false;
        }

        /// <summary>
        /// Labels the Y graticule from the screen-top value down in steps of one division, using
        /// the same top value as SetupYScale. Example, Top: reference 0, 10 per division and
        /// YDivision 10 give 11 labels: 0, -10, and so on down to -100.
        /// </summary>
        private void SetupYDivScale()
        {
            double yRefSetting = m_yScaleRef.Value;
            double yDivSetting = m_yScaleDiv.Value;

            double startSetting = yRefSetting;

            switch ((Agilent.SA.Types.YRefPosition)m_yScaleRefPos.Value)
            {
                case Agilent.SA.Types.YRefPosition.Top:
                default:
                    startSetting = yRefSetting ;
                    break;
                case Agilent.SA.Types.YRefPosition.Center:
                    startSetting = yRefSetting + NUM_OF_DIVS * yDivSetting / 2.0;
                    break;
                case Agilent.SA.Types.YRefPosition.Bottom:
                    startSetting = yRefSetting + NUM_OF_DIVS * yDivSetting;
                    break;
            }

            m_codeDomainOvsfBarGraph.Graticule.AnnotUnit = "";
            // One label per grid line, so the array holds YDivision + 1 entries.
            double[] annots = new double[m_codeDomainOvsfBarGraph.Graticule.YDivision + 1];

            for (int ii = 0; ii < annots.Length; ii++)
            {
                annots[ii] = startSetting - yDivSetting * ii;
            }

            m_codeDomainOvsfBarGraph.Graticule.YAnnotValues = annots;
        }

        /// <summary>
        /// Gives callers the graph instance itself, not a copy.
        /// </summary>
        public CodeDomainOvsfBarGraph CodeDomainGraph
        {
            get { return m_codeDomainOvsfBarGraph; }
        }

        public void PrepareResources()
        {
        }

        /// <summary>
        /// Drops the per-update buffers and the graph's trace resources; the next OnResultsUpdated
        /// passes the cleared fields to AllocateArray again.
        /// </summary>
        public void ReleaseResources()
        {
            m_bars = null;
            m_barToColors = null;
            m_drawData = null;
            m_codeDomainOvsfBarGraph.Traces.ReleaseResources();
        }
    }
}
