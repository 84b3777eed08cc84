/*
 * Displays one measurement trace as a time-domain error graph inside a result control, keeping the
 * graph's axes, draw style and annotation in step with measurement parameters. The constructor
 * builds the graph and reads display-option parameters from the measurement's data dictionary.
 * Assigning ParentMeas then runs the InitParam, SetEvent and GetTrace delegates that a subclass
 * supplies to bind the scale parameters, subscribe handlers and choose the trace source. Parameter
 * and view events go through ControlsHelper.SafeBeginInvoke and then rescale, restyle or redraw
 * the graph; result updates copy the trace into a reusable float buffer before drawing it. Dispose
 * undoes the subscriptions that SetEventHandlers makes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using SysDraw = System.Drawing;
using System.Diagnostics;

using Agilent.Common;
using Agilent.Common.AppGlob;
using Agilent.Common.MemoryManager;
using Agilent.Common.NumberMngLib;
using Agilent.Common.Utilities;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.UI;
using Agilent.SA.Data.Primitives;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Graph;
using Agilent.SA.Utils;
using Agilent.SA.Types;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace Agilent.SA.Measurements.TdEvm
{
    [System.ComponentModel.DesignerCategory("")]
    public abstract class ErrorResultControlBase : ResultControl
    {
        /// <summary>
        /// Supplied by the subclass; the ParentMeas setter calls it and stores the result in
        /// m_trace, which OnResultsUpdated reads.
        /// </summary>
        protected GetTraceDelegate GetTrace;
        /// <summary>
        /// Called first when ParentMeas is set, before SetEvent, so the scale parameters it assigns
        /// are ready when the event hookup dereferences them.
        /// </summary>
        protected InitializeDispParamDel InitParam;
        /// <summary>
        /// Called after InitParam when ParentMeas is set; SetEventHandlers matches this delegate's
        /// signature and needs the scale parameters already assigned.
        /// </summary>
        protected InitializeDispParamDel SetEvent;

        /// <summary>
        /// Static delegates wrapping the two range calculators with the AdjustRangeDel signature.
        /// </summary>
        private static AdjustRangeDel adjustXRange = new AdjustRangeDel(AdjustXRange);
        private static AdjustRangeDel adjustYRange = new AdjustRangeDel(AdjustYRange);

        private IEvmMeasurement m_parentMeas;
        private IEvmViewContainer m_parentDisplay;
        private TdEvmQuadView m_parentView;
        /// <summary>
        /// Re-read from the measurement whenever a non-null ParentMeas is assigned, so it follows
        /// the current parent.
        /// </summary>
        protected IDataDictionary m_data;

        /// <summary>
        /// This class never assigns the scale parameters, yet InitializeTimeDomainGraph and the
        /// range handlers read their values directly, so they must be set before those run.
        /// </summary>
        protected IDoubleParameter m_yScaleDiv;
        protected IDoubleParameter m_yScaleRef;
        protected IEnumParameter m_yScaleRefPos;
        protected IBooleanParameter m_yScaleAuto;
        protected IDoubleParameter m_xScaleDiv;
        protected IDoubleParameter m_xScaleRef;
        protected IEnumParameter m_xScaleRefPos;
        protected IBooleanParameter m_xScaleAuto;

        /// <summary>
        /// Source values for the plotted trace, obtained through GetTrace; OnResultsUpdated
        /// converts them to floats.
        /// </summary>
        protected SAListParameter<double> m_trace;

        private IEnumParameter m_vecConstln;
        /// <summary>
        /// The only parameter checked for null before its handler is added or removed.
        /// </summary>
        private IBooleanParameter m_dirtyMarkerFlag;
        /// <summary>
        /// Float copy of m_trace, reused across updates while the length stays the same;
        /// ReleaseResources clears it.
        /// </summary>
        private SpannedArray<float> m_traceArray;
        private EvmTimeDomainGraph m_evmTimeDomainGraph;

        private System.ComponentModel.IContainer components;

        private IBooleanParameter m_screenAnnoOn;
        private IBooleanParameter m_traceAnnoOn;
        private IBooleanParameter m_graticuleOn;

        //Thread-safe
        public ErrorResultControlBase(IEvmMeasurement parent, IEvmViewContainer display, TdEvmQuadView view)
            : base()
        {
            // Creates the graph and assigns it through the EvmTimeDomainGraph property, so
            // m_evmTimeDomainGraph is set before DefaultGraph is assigned below.
            InitializeComponent();

            m_parentMeas = parent;
            m_parentDisplay = display;
            m_parentView = view;
            // The field is assigned above rather than the ParentMeas setter, so InitParam,
            // SetEvent and GetTrace do not run during construction; ParentMeas here just returns
            // parent.
            m_data = ParentMeas.DataDictionary;
            // Display-option parameters looked up by name; their ValueChanged handlers are
            // attached in SetEventHandlers.
            m_vecConstln = m_data.SafeGet<IEnumParameter>("VecAndConstln");
            m_dirtyMarkerFlag = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            m_screenAnnoOn = m_data.SafeGet<IBooleanParameter>("Cdp Screen Annotation On");
            m_traceAnnoOn = m_data.SafeGet<IBooleanParameter>("Cdp Trace Annotation On");
            m_graticuleOn = m_data.SafeGet<IBooleanParameter>("Cdp Graticule On");

            // Set as the default graph.
            DefaultGraph = m_evmTimeDomainGraph;
        }

        //Thread-safe
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Each removal mirrors an Add in SetEventHandlers with the same handler, so the
                // view and the measurement's parameters stop calling into the disposed control.
                m_parentView.TraceUpdateEvent -= OnResultsUpdated;
                if (m_parentDisplay != null)
                {
                    m_parentDisplay.EventConnectionManager.Remove(m_yScaleDiv, YScale_ValueChanged, "ValueChanged");
                    m_parentDisplay.EventConnectionManager.Remove(m_yScaleRef, YScale_ValueChanged, "ValueChanged");
                    m_parentDisplay.EventConnectionManager.Remove(m_yScaleRefPos, YScale_ValueChanged, "ValueChanged");
                    m_parentDisplay.EventConnectionManager.Remove(m_xScaleDiv, XScale_ValueChanged, "ValueChanged");
                    m_parentDisplay.EventConnectionManager.Remove(m_xScaleRef, XScale_ValueChanged, "ValueChanged");
                    m_parentDisplay.EventConnectionManager.Remove(m_xScaleRefPos, XScale_ValueChanged, "ValueChanged");
                    // Same null guard as in SetEventHandlers, since this flag was only subscribed
                    // when present.
                    if (m_dirtyMarkerFlag != null)
                    {
                        m_parentDisplay.EventConnectionManager.Remove(m_dirtyMarkerFlag, OnDirtyMarkerFlag_ValueChanged, "ValueChanged");
                    }
                    m_parentDisplay.EventConnectionManager.Remove(m_screenAnnoOn, OnScreenAnnoUpdated, "ValueChanged");
                    m_parentDisplay.EventConnectionManager.Remove(m_traceAnnoOn, OnTraceAnnoUpdated, "ValueChanged");
                    m_parentDisplay.EventConnectionManager.Remove(m_graticuleOn, OnGraticuleUpdated, "ValueChanged");
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the graph docked to fill the 840 by 616 control, with default axes of linear X
        /// and log Y from -120 to 0; InitializeTimeDomainGraph later resets both ranges from the
        /// scale parameters.
        /// </summary>
        private void InitializeComponent()
        {
            EvmTimeDomainGraph = new EvmTimeDomainGraph();
            SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(840, 616);
            // 
            // EvmTimeDomainGraph
            // 
            this.EvmTimeDomainGraph.AllowDrop = true;
            this.EvmTimeDomainGraph.AnnIsLinesTopAuto = true;
            this.EvmTimeDomainGraph.AnnotationOn = true;
            this.EvmTimeDomainGraph.AnnXColor = System.Drawing.Color.White;
            this.EvmTimeDomainGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.TRACE_VALUE;
            this.EvmTimeDomainGraph.AnnXTitle = "";
            this.EvmTimeDomainGraph.AnnXVisible = false;
            this.EvmTimeDomainGraph.AnnXYIsForeColor = true;
            this.EvmTimeDomainGraph.AnnYColor = System.Drawing.Color.White;
            this.EvmTimeDomainGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.TRACE_VALUE;
            this.EvmTimeDomainGraph.AnnYTitle = "";
            this.EvmTimeDomainGraph.AnnYVisible = false;
            this.EvmTimeDomainGraph.BackColor = System.Drawing.Color.Black;
            this.EvmTimeDomainGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.VIRTUAL;
            this.EvmTimeDomainGraph.DataAsStrings = new string[] {
        ""};
            this.EvmTimeDomainGraph.DataCount = ((short)(6));
            this.EvmTimeDomainGraph.DataXUnit = "";
            this.EvmTimeDomainGraph.DataYUnit = "";
            this.EvmTimeDomainGraph.DebugMask = ((int)(0));
            this.EvmTimeDomainGraph.DebugName = "";
            this.EvmTimeDomainGraph.Dock = DockStyle.Fill;
            this.EvmTimeDomainGraph.DrawAltColor = System.Drawing.Color.Yellow;
            this.EvmTimeDomainGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.ZERO;
            this.EvmTimeDomainGraph.DrawColor = System.Drawing.Color.FromArgb(255, 255, 0);
            this.EvmTimeDomainGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.POINT_JOIN;
            this.EvmTimeDomainGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.NONE;
            this.EvmTimeDomainGraph.DrawLineWidth = 0F;
            this.EvmTimeDomainGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.NORMAL;
            this.EvmTimeDomainGraph.DrawShapeSize = ((short)(180));
            this.EvmTimeDomainGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.DIAMOND;
            this.EvmTimeDomainGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.EvmTimeDomainGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.SQUARE;
            this.EvmTimeDomainGraph.DrawSymPilotSize = 15F;
            this.EvmTimeDomainGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.SQUARE;
            this.EvmTimeDomainGraph.DrawSymStateSize = 15F;
            this.EvmTimeDomainGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.DOT;
            this.EvmTimeDomainGraph.GraticuleOn = true;
            this.EvmTimeDomainGraph.GridBackColor = System.Drawing.Color.Black;
            this.EvmTimeDomainGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.EvmTimeDomainGraph.GridBorderLineWidth = 2F;
            this.EvmTimeDomainGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.VIRTUAL;
            this.EvmTimeDomainGraph.GridColor = System.Drawing.Color.Gray;
            this.EvmTimeDomainGraph.GridLineWidth = 1F;
            this.EvmTimeDomainGraph.GridText = new string[] {
        ""};
            this.EvmTimeDomainGraph.GridVisible = true;
            this.EvmTimeDomainGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.DASH;
            this.EvmTimeDomainGraph.GridXMaxDecades = 10D;
            this.EvmTimeDomainGraph.GridXTicks = ((short)(10));
            this.EvmTimeDomainGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.DASH;
            this.EvmTimeDomainGraph.GridYTicks = ((short)(10));
            this.EvmTimeDomainGraph.IsChanged = false;
            this.EvmTimeDomainGraph.IsCustomerMarker = false;
            this.EvmTimeDomainGraph.IsRefreshOnChanged = true;
            this.EvmTimeDomainGraph.Location = new System.Drawing.Point(0, 0);
            this.EvmTimeDomainGraph.MkrColor = System.Drawing.Color.Red;
            this.EvmTimeDomainGraph.MkrIsOnDataPoint = true;
            this.EvmTimeDomainGraph.MkrsCount = 0;
            this.EvmTimeDomainGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.NORMAL;
            this.EvmTimeDomainGraph.MkrsIsAnnotVisible = true;
            this.EvmTimeDomainGraph.MkrsIsCustom = true;
            this.EvmTimeDomainGraph.MkrsIsKeyEnable = true;
            this.EvmTimeDomainGraph.MkrsIsMouseEnable = true;
            this.EvmTimeDomainGraph.MkrsLineWidth = 0F;
            this.EvmTimeDomainGraph.MkrVisible = false;
            this.EvmTimeDomainGraph.Name = "EvmTimeDomainGraph";
            this.EvmTimeDomainGraph.NumHDisplayLines = 2;
            this.EvmTimeDomainGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.LINEAR;
            this.EvmTimeDomainGraph.SclXDataMax = 1E+07D;
            this.EvmTimeDomainGraph.SclXDataMin = 1000000D;
            this.EvmTimeDomainGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.COARSE;
            this.EvmTimeDomainGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.LOG;
            this.EvmTimeDomainGraph.SclYMax = 0D;
            this.EvmTimeDomainGraph.SclYMin = -120D;
            this.EvmTimeDomainGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.COARSE;
            this.EvmTimeDomainGraph.SelectedMarker = 1;
            this.EvmTimeDomainGraph.SelectedTrace = 1;
            this.EvmTimeDomainGraph.Size = new System.Drawing.Size(840, 616);
            this.EvmTimeDomainGraph.StartTime = 0D;
            this.EvmTimeDomainGraph.StopTime = 0D;
            this.EvmTimeDomainGraph.TabIndex = 1;
            this.EvmTimeDomainGraph.Text = "";
            this.EvmTimeDomainGraph.Title = "";
            this.EvmTimeDomainGraph.TitleFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.EvmTimeDomainGraph.ValueFont = new System.Drawing.Font("Arial", 10F);
            // 
            // ErrorResultControlBase
            // 
            this.AllowDrop = true;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.EvmTimeDomainGraph);
            this.Name = "ErrorResultControlBase";
            this.Size = new System.Drawing.Size(840, 616);
            this.Controls.SetChildIndex(this.EvmTimeDomainGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }

        #region Intialize Related Functions

        //Thread-safe
        protected virtual void SetEventHandlers()
        {
            // Subscribes to the view's event directly and registers parameter handlers through the
            // display's EventConnectionManager. Every registration here has a matching removal in
            // Dispose, so additions and removals must be kept paired.
            m_parentView.TraceUpdateEvent += OnResultsUpdated;

            m_parentDisplay.EventConnectionManager.Add(m_yScaleDiv, YScale_ValueChanged);
            m_parentDisplay.EventConnectionManager.Add(m_yScaleRef, YScale_ValueChanged);
            m_parentDisplay.EventConnectionManager.Add(m_yScaleRefPos, YScale_ValueChanged);
            m_parentDisplay.EventConnectionManager.Add(m_xScaleDiv, XScale_ValueChanged);
            m_parentDisplay.EventConnectionManager.Add(m_xScaleRef, XScale_ValueChanged);
            m_parentDisplay.EventConnectionManager.Add(m_xScaleRefPos, XScale_ValueChanged);
            if (m_dirtyMarkerFlag != null)
            {
                m_parentDisplay.EventConnectionManager.Add(m_dirtyMarkerFlag, OnDirtyMarkerFlag_ValueChanged);
            }
            m_parentDisplay.EventConnectionManager.Add(m_screenAnnoOn, OnScreenAnnoUpdated);
            m_parentDisplay.EventConnectionManager.Add(m_traceAnnoOn, OnTraceAnnoUpdated);
            m_parentDisplay.EventConnectionManager.Add(m_graticuleOn, OnGraticuleUpdated);
        }

        /// <summary>
        /// Shape shared by AdjustXRange and AdjustYRange: the reference-position enum, the
        /// reference value, the per-division value and the target graph.
        /// </summary>
        private delegate void AdjustRangeDel(IEnumParameter e, IDoubleParameter d1, IDoubleParameter d2, EvmTimeDomainGraph g);

        // Defines a delegate that gets a measurement-specific SAList.
        protected delegate SAListParameter<double> GetTraceDelegate();

        // Defines a delegate that setups up default values.
        protected delegate void InitializeDispParamDel();

        private delegate void TraceUpdateDel(object sender, EventArgs e);

        //Thread-safe
        public virtual void InitializeTimeDomainGraph(string graphTitle,YUnitType yUnit)
        {
            // Serializes this setup against other code that locks the same graph object.
            lock (EvmTimeDomainGraph) // Being UI graphing thread-safe
            {
                // Title must be set first before other code statements
                EvmTimeDomainGraph.Title = graphTitle;
                EvmTimeDomainGraph.Name = graphTitle;

                double xMin = 0.0;
                double xMax = 0.0;
                double yMin = 0.0;
                double yMax = 0.0;

                // The reference sits at the left edge, centre or right edge of a ten-division
                // axis. For example, CENTER with xRef 0 and xDiv 2 gives -10 to 10, and LEFT gives
                // 0 to 20. A value matching none of the cases leaves the range at 0 to 0.
                XRefPositionIQ xRefType = (XRefPositionIQ)m_xScaleRefPos.Value;
                double xRef = m_xScaleRef.Value;
                double xDiv = m_xScaleDiv.Value;

                switch (xRefType)
                {
                    case XRefPositionIQ.LEFT:
                        xMin = xRef;
                        xMax = xRef + xDiv * 10;
                        break;

                    case XRefPositionIQ.CENTER:
                        xMin = xRef - xDiv * 5;
                        xMax = xRef + xDiv * 5;
                        break;

                    case XRefPositionIQ.RIGHT:
                        xMin = xRef - xDiv * 10;
                        xMax = xRef;
                        break;
                }

                // Y uses the same ten-division layout, with TOP putting the reference at the
                // maximum. For example, TOP with yRef 0 and yDiv 10 gives -100 to 0, and BOTTOM
                // gives 0 to 100.
                YRefPosition yRefType = (YRefPosition)m_yScaleRefPos.Value;
                double yRef = m_yScaleRef.Value;
                double yDiv = m_yScaleDiv.Value;

                switch (yRefType)
                {
                    case YRefPosition.TOP:
                        yMin = yRef - yDiv * 10;
                        yMax = yRef;
                        break;

                    case YRefPosition.CENTER:
                        yMin = yRef - yDiv * 5;
                        yMax = yRef + yDiv * 5;
                        break;

                    case YRefPosition.BOTTOM:
                        yMin = yRef;
                        yMax = yRef + yDiv * 10;
                        break;
                }
                EvmTimeDomainGraph.SetUpXRange(xMin, xMax);
                EvmTimeDomainGraph.SetUpYRange(yMin, yMax);
                // The X range is also stored as the graph's start and stop time, as AdjustXRange
                // does on later rescales.
                EvmTimeDomainGraph.StartTime = xMin;
                EvmTimeDomainGraph.StopTime = xMax;
                EvmTimeDomainGraph.YRef.UnitType = yUnit;
                EvmTimeDomainGraph.YRef.Value = yRef;
                // Only the first trace is drawn: DoUpdateTrace fills it and turns it on, while the
                // second is blanked and kept off.
                EvmTimeDomainGraph.Traces[0].DrawMode = TraceDrawMode.VIEW;
                EvmTimeDomainGraph.Traces[1].DrawMode = TraceDrawMode.BLANK;
                EvmTimeDomainGraph.Traces[1].On = false;
                m_evmTimeDomainGraph.CDraw.SymType = SymbolDrawType.X;
                m_evmTimeDomainGraph.CDraw.SymColor = SysDraw.Color.Blue;
                m_evmTimeDomainGraph.CDraw.ShapeSize = 1;
                m_evmTimeDomainGraph.CDraw.SymStateShape = StateType.SPHERE;

                m_evmTimeDomainGraph.Graticule.XMarginLeft = 40;
                // The Y side labels of every Y division use the "F1" format, one decimal place.
                for (int i = 0; i < m_evmTimeDomainGraph.Graticule.YDivision; i++)
                {
                    m_evmTimeDomainGraph.Graticule.YSideAnnotation[i].FormatType = "F1";
                }
            }
        }

        //Thread-safe
        private void YScale_ValueChanged(object sender, EventArgs e)
        {
            // Handlers pass their graph work to ControlsHelper.SafeBeginInvoke on this control
            // instead of running it inline on the raising thread. Any Y scale parameter change
            // recomputes the whole Y range from all three values, then redraws grid and trace.
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                AdjustYRange(m_yScaleRefPos, m_yScaleRef, m_yScaleDiv, EvmTimeDomainGraph);
                RefreshGraphs();
            });
        }

        //Thread-safe
        private void XScale_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                // Works like the Y handler, except that AdjustXRange also moves the graph's start
                // and stop time.
                AdjustXRange(m_xScaleRefPos, m_xScaleRef, m_xScaleDiv, EvmTimeDomainGraph);
                RefreshGraphs();
            });
        }

        //Thread-safe
        private void OnDirtyMarkerFlag_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                // Shows or hides the graph's dirty marker to match the flag, then requests a
                // repaint.
                EvmTimeDomainGraph.DirtyMarker.Visible = m_dirtyMarkerFlag.Value;
                EvmTimeDomainGraph.Invalidate();
            });
        }

        #endregion

        //Thread-safe
        public virtual void OnResultsUpdated(object sender, EventArgs e)
        {
            // The event overload only defers to the parameterless OnResultsUpdated, which
            // subclasses can override.
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                OnResultsUpdated();
            });
        }

        //Thread-safe
        public void OnScreenAnnoUpdated(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                EvmTimeDomainGraph.AnnotationOn = m_screenAnnoOn.Value;
            });
        }

        //Thread-safe
        public void OnTraceAnnoUpdated(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                // Applies the trace-annotation setting to every trace label, including the blanked
                // second trace.
                for (int t = 0; t < EvmTimeDomainGraph.Traces.Count; t++)
                {
                    EvmTimeDomainGraph.Traces[t].Label.Visible = m_traceAnnoOn.Value;
                }
            });
        }

        //Thread-safe
        public void OnGraticuleUpdated(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
                {
                    EvmTimeDomainGraph.GraticuleOn = m_graticuleOn.Value;
                });
        }

        //Thread-safe
        public virtual void OnResultsUpdated()
        {
            // Reallocates only when the buffer is missing or the trace length has changed. For
            // example, repeated 1000-point results reuse one buffer, and a switch to 500 points
            // allocates a new one. m_trace must already be set by GetTrace, since its Value is
            // read without a null check.
            if (m_traceArray == null || m_traceArray.Length != m_trace.Value.Length)
            {
                m_traceArray = new SpannedArray<float>(m_trace.Value.Length);
            }

            for (int i = 0; i < m_trace.Value.Length; i++)
            {
                // Each double is narrowed to float to fill the graph's float buffer.
                m_traceArray[i] = (float)m_trace.Value[i];
            }

            DoUpdateTrace(m_traceArray);
        }

        //Thread-safe
        private void DoUpdateTrace(SpannedArray<float> trace)
        {
            // A null or empty trace turns the first trace off instead of drawing zero points.
            if (trace != null && trace.Length > 0)
            {
                // The draw style is applied before the data update so the trace-only refresh below
                // uses the current line or dot choice.
                DetermineLineAndDot(EvmTimeDomainGraph, (VecConstlnEnum)m_vecConstln.Value);
                EvmTimeDomainGraph.Traces[0].Update(0.0f, 1.0f, trace, trace.Length, trace.Length);
                EvmTimeDomainGraph.Traces[0].On = true;
                EvmTimeDomainGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.TRACE_ONLY);
            }
            else
            {
                EvmTimeDomainGraph.Traces[0].On = false;
            }
        }
        //Thread-safe
        public void DetermineLineAndDot(EvmTimeDomainGraph graph, VecConstlnEnum vecConstln)
        {
            // Line joins the points; Dot and Symbol both draw symbols only and differ in symbol
            // type. Any other value leaves the previous style in place.
            switch (vecConstln)
            {
                case VecConstlnEnum.Line:
                    // State lines on, symbols off
                    graph.CDraw.IsOnlySymbols = false;
                    graph.CDraw.SymType = SymbolDrawType.LINE;
                    break;
                case VecConstlnEnum.Dot:
                    // State symbols on, lines off
                    graph.CDraw.IsOnlySymbols = true;
                    graph.CDraw.SymType = SymbolDrawType.DOT;
                    break;
                case VecConstlnEnum.Symbol:
                    // Only symbols on
                    graph.CDraw.IsOnlySymbols = true;
                    graph.CDraw.SymType = SymbolDrawType.LINE;
                    break;
                default:
                    break;
            }
        }

        //Thread-safe
        private static void AdjustYRange(IEnumParameter yScaleRefPos, IDoubleParameter yScaleRef,IDoubleParameter yScaleDiv, EvmTimeDomainGraph evmGraph)
        {
            int n;

            // The raw enum integer v counts the divisions above the reference, so n = 10 - v
            // divisions lie below it. For example, v 0 with ref 0 and div 10 gives n 10 and a
            // range of -100 to 0; v 10 puts the reference at the bottom.
            n = 10 - (int)yScaleRefPos.Value;
            double minValue = yScaleRef.Value - n * yScaleDiv.Value;
            double maxValue = yScaleRef.Value + (10 - n) * yScaleDiv.Value;
            evmGraph.SetUpYRange(minValue, maxValue);
            evmGraph.YRef.Value = (double)yScaleRef.Value;
        }

        //Thread-safe
        private static void AdjustXRange(IEnumParameter xScaleRefPos, IDoubleParameter xScaleRef, IDoubleParameter xScaleDiv, EvmTimeDomainGraph evmGraph)
        {
            int n;
            // Here the integer v counts the divisions left of the reference. For example, v 0 with
            // ref 0 and div 1 gives 0 to 10, and v 5 gives -5 to 5.
            n = (int)xScaleRefPos.Value;
            double minValue = xScaleRef.Value - n * xScaleDiv.Value;
            double maxValue = xScaleRef.Value + (10 - n) * xScaleDiv.Value;

            evmGraph.SetUpXRange(minValue, maxValue);
            evmGraph.StartTime = minValue;
            evmGraph.StopTime = maxValue;
        }

        //Thread-safe
        private void RefreshGraphs()
        {
            // After a rescale, a grid-and-trace refresh runs first, followed by a trace-only
            // refresh.
            EvmTimeDomainGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.GRID_AND_TRACE);
            EvmTimeDomainGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.TRACE_ONLY);
        }



        public IEvmMeasurement ParentMeas
        {
            get { return m_parentMeas; }
            set
            {
                // A non-null measurement rebinds m_data and runs InitParam, SetEvent and GetTrace
                // in that order. Null only clears the reference and leaves m_data, m_trace and the
                // subscriptions as they were.
                m_parentMeas = value;
                if (m_parentMeas != null)
                {
                    m_data = m_parentMeas.DataDictionary;

                    if (InitParam != null)
                    {
                        InitParam.Invoke();
                    }

                    if (SetEvent != null)
                    {
                        SetEvent.Invoke();
                    }

                    if (GetTrace != null)
                    {
                        m_trace = GetTrace.Invoke();
                    }
                }
            }
        }

        public IEvmViewContainer ParentDisplay
        {
            get { return m_parentDisplay; }
            set { m_parentDisplay = value; }
        }

        public EvmTimeDomainGraph EvmTimeDomainGraph
        {
            get { return m_evmTimeDomainGraph; }
            set { m_evmTimeDomainGraph = value; }
        }

        /// <summary>
        /// Empty by default; subclasses can override it.
        /// </summary>
        public virtual void PrepareResources()
        {
        }

        public virtual void ReleaseResources()
        {
            // Dropping the buffer makes the next OnResultsUpdated allocate a fresh one through its
            // null check.
            m_traceArray = null;
            m_evmTimeDomainGraph.Traces.ReleaseResources();
        }
    }
}
