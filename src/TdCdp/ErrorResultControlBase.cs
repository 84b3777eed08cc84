/*
 * Shows one time-domain result trace from a measurement's data dictionary on an
 * IQ-error-versus-symbol graph, and keeps the graph's axes, annotation, graticule and dirty marker
 * in step with dictionary parameters. The constructor builds the graph and reads the display
 * flags. The ParentMeas setter then runs the InitParam, SetEvent and GetTrace delegates so a
 * caller can fill the scale parameters and the trace source. Parameter-change and trace-update
 * events reach handlers that post their work through SafeBeginInvoke. Those handlers recompute
 * axis ranges or convert the trace to floats, then redraw. Dispose undoes each registration that
 * SetEventHandlers makes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Agilent.Common.MemoryManager;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Graph.Markers;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.Markers;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using TdscdmaMeasurement.EVM;
using TdscdmaParameter;

namespace Agilent.SA.Measurements.TdCdp
{
    [System.ComponentModel.DesignerCategory("")]
    public class ErrorResultControlBase : ResultControl
    {
        #region members

        /// <summary>
        /// Run only by the ParentMeas setter, after InitParam and SetEvent, and only when non-null;
        /// the result becomes m_trace.
        /// </summary>
        protected GetTraceDelegate GetTrace;
        /// <summary>
        /// Run by the ParentMeas setter first, before SetEvent and GetTrace, and only when
        /// non-null.
        /// </summary>
        protected InitializeDispParamDel InitParam;
        protected InitializeDispParamDel SetEvent;
        readonly static AdjustRangeDel m_adjustXRange = new AdjustRangeDel(AdjustXRange);
        static AdjustRangeDel m_adjustYRange = new AdjustRangeDel(AdjustYRange);
        private delegate void AdjustRangeDel(IEnumParameter e, IDoubleParameter d1, IDoubleParameter d2, IqErrorVsSymbolGraph g);

        /// <summary>
        /// Delegate for Result trace updates.
        /// </summary>
        private delegate void TraceUpdateDel(Object sender, EventArgs e);

        //	delegate for get trace
        protected delegate SAListParameter<double> GetTraceDelegate();
        //	delegate for initialize param
        protected delegate void InitializeDispParamDel();

        /// <summary>
        /// Assigned directly by the constructor, so the constructor does not run the InitParam,
        /// SetEvent and GetTrace calls; only a later ParentMeas assignment does.
        /// </summary>
        private Agilent.SA.Measurements.TdCdp.ICdpMeasurement m_parentMeas;
        private ICdpViewContainer m_parentDisplay;

        protected IDataDictionary m_data;

        private ITdscdmaCdpResultUpdateView m_view;

        /// <summary>
        /// This class never assigns the eight scale fields or m_trace. They must be set before
        /// InitializeTimeDomainGraph, SetEventHandlers or a trace update reads them.
        /// </summary>
        protected IDoubleParameter m_yScaleDiv;
        protected IDoubleParameter m_yScaleRef;
        protected IEnumParameter m_yScaleRefPos;
        protected IBooleanParameter m_yScaleAuto;
        protected IDoubleParameter m_xScaleDiv;
        protected IDoubleParameter m_xScaleRef;
        protected IEnumParameter m_xScaleRefPos;
        protected IBooleanParameter m_xScaleAuto;
        protected SAListParameter<double> m_trace;

        /// <summary>
        /// Read on each trace update to choose how DetermineLineAndDot draws the trace.
        /// </summary>
        private readonly IEnumParameter m_vecConstln;

        /// <summary>
        /// May be null when the dictionary lacks the entry; both registration and removal check for
        /// that.
        /// </summary>
        private IBooleanParameter m_dirtyMarkerFlag;

        /// <summary>
        /// Float buffer kept between updates and rebuilt only when the trace length changes;
        /// ReleaseResources drops it.
        /// </summary>
        private SpannedArray<float> m_traceArray;

        private IqErrorVsSymbolGraph m_cdpTimeDomainGraph;

        protected IBooleanParameter m_screenAnnoOn;
        protected IBooleanParameter m_traceAnnoOn;
        protected IBooleanParameter m_graticuleOn;

        #endregion

        System.ComponentModel.IContainer components = null;

        #region Initialization

        /// <summary>
        /// Create a new result display.
        /// </summary>
        /// <param name="parent">Parent Measurement.</param>
        /// <param name="display">The result display target.</param>
        /// <param name="view">The view raising trace updates.</param>
        public ErrorResultControlBase(ICdpMeasurement parent,
                                                                 ICdpViewContainer display,
                                                                 ITdscdmaCdpResultUpdateView view)
        {
            // Must run first: it creates m_cdpTimeDomainGraph, which DefaultGraph receives at the
            // end.
            InitializeComponent();
            m_parentMeas = parent;
            m_parentDisplay = display;
            m_view = view;
            // Reads ParentMeas, which returns the m_parentMeas just assigned above, so the
            // assignment order matters.
            m_data = ((IDataContainer)ParentMeas).DataDictionary;
            m_vecConstln = m_data.SafeGet<IEnumParameter>("VecAndConstln");
            m_dirtyMarkerFlag = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            m_screenAnnoOn = m_data.SafeGet<IBooleanParameter>("Cdp Screen Annotation On");
            m_traceAnnoOn = m_data.SafeGet<IBooleanParameter>("Cdp Trace Annotation On");
            m_graticuleOn = m_data.SafeGet<IBooleanParameter>("Cdp Graticule On");

            DefaultGraph = m_cdpTimeDomainGraph;
        }
        protected override void Dispose(bool disposing)
        {
            #region dispose
            // Only the managed-dispose path removes handlers; each removal mirrors a registration
            // in SetEventHandlers.
            if (disposing)
            {
                m_view.TraceUpdateEvent -= OnResultsUpdated;

                m_parentDisplay.EventConnectionManager.Remove(m_yScaleDiv,
                                                                                                                 YScale_ValueChanged, "ValueChanged");
                m_parentDisplay.EventConnectionManager.Remove(m_yScaleRef,
                                                                                                                 YScale_ValueChanged, "ValueChanged");
                m_parentDisplay.EventConnectionManager.Remove(m_yScaleRefPos,
                                                                                                                 YScale_ValueChanged, "ValueChanged");
                m_parentDisplay.EventConnectionManager.Remove(m_xScaleDiv,
                                                                                                                 XScale_ValueChanged, "ValueChanged");
                m_parentDisplay.EventConnectionManager.Remove(m_xScaleRef,
                                                                                                                 XScale_ValueChanged, "ValueChanged");
                m_parentDisplay.EventConnectionManager.Remove(m_xScaleRefPos,
                                                                                                                 XScale_ValueChanged, "ValueChanged");

                // Same null guard as in SetEventHandlers, because the flag may be missing from the
                // dictionary.
                if (m_dirtyMarkerFlag != null)
                {
                    m_parentDisplay.EventConnectionManager.Remove(m_dirtyMarkerFlag,
                                                                                                                 OnDirtyMarkerFlag_ValueChanged, "ValueChanged");
                }

                m_parentDisplay.EventConnectionManager.Remove(m_screenAnnoOn,
                                                                                                    OnScreenAnnoUpdated, "ValueChanged");

                m_parentDisplay.EventConnectionManager.Remove(m_traceAnnoOn,
                                                                                                    OnTraceAnnoUpdated, "ValueChanged");

                m_parentDisplay.EventConnectionManager.Remove(m_graticuleOn,
                                                                                                    OnGraticuleUpdated, "ValueChanged");
                if (components != null)
                {
                    components.Dispose();
                }

            }

            base.Dispose(disposing);
            #endregion
        }
        /// <summary>
        /// Creates the graph and sets its fixed defaults. InitializeTimeDomainGraph,
        /// DetermineLineAndDot and the parameter handlers later overwrite the title, ranges and
        /// symbol style.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_cdpTimeDomainGraph = new Agilent.SA.Graph.IqErrorVsSymbolGraph();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(840, 616);
            // 
            // m_cdpTimeDomainGraph
            // 
            this.m_cdpTimeDomainGraph.AllowDrop = true;
            this.m_cdpTimeDomainGraph.AnnIsLinesTopAuto = true;
            this.m_cdpTimeDomainGraph.AnnotationOn = true;
            this.m_cdpTimeDomainGraph.AnnXColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.White));
            this.m_cdpTimeDomainGraph.AnnXNumberType = ((Xsa.Presentation.DrawEngineBase.NumberType)(Agilent.SA.Graph.DrawEngine.NumberType.Auto));
            this.m_cdpTimeDomainGraph.AnnXTitle = "";
            this.m_cdpTimeDomainGraph.AnnXVisible = false;
            this.m_cdpTimeDomainGraph.AnnXYIsForeColor = true;
            this.m_cdpTimeDomainGraph.AnnYColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.White));
            this.m_cdpTimeDomainGraph.AnnYNumberType = ((Xsa.Presentation.DrawEngineBase.NumberType)(Agilent.SA.Graph.DrawEngine.NumberType.Auto));
            this.m_cdpTimeDomainGraph.AnnYTitle = "";
            this.m_cdpTimeDomainGraph.AnnYVisible = false;
            this.m_cdpTimeDomainGraph.BackColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Black));
            this.m_cdpTimeDomainGraph.BorderStyle = ((Xsa.Presentation.DrawEngineBase.BorderType)(Agilent.SA.Graph.DrawEngine.BorderType.None));
            this.m_cdpTimeDomainGraph.DataAsStrings = new string[] {
        ""};
            this.m_cdpTimeDomainGraph.DataCount = 6;
            this.m_cdpTimeDomainGraph.DataXUnit = "";
            this.m_cdpTimeDomainGraph.DataYUnit = "";
            this.m_cdpTimeDomainGraph.DebugMask = 0;
            this.m_cdpTimeDomainGraph.DebugName = "";
            this.m_cdpTimeDomainGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_cdpTimeDomainGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_cdpTimeDomainGraph.DrawAltColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Red));
            this.m_cdpTimeDomainGraph.DrawBarType = ((Xsa.Presentation.DrawEngineBase.BarDrawType)(Agilent.SA.Graph.DrawEngine.BarDrawType.WhenUnlocked));
            this.m_cdpTimeDomainGraph.DrawColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))))));
            this.m_cdpTimeDomainGraph.DrawGraphType = ((Xsa.Presentation.DrawEngineBase.GraphDrawType)(Agilent.SA.Graph.DrawEngine.GraphDrawType.LineSymbols));
            this.m_cdpTimeDomainGraph.DrawLimit = ((Xsa.Presentation.DrawEngineBase.DrawLimitType)(Agilent.SA.Graph.DrawEngine.DrawLimitType.Never));
            this.m_cdpTimeDomainGraph.DrawLineWidth = 0F;
            this.m_cdpTimeDomainGraph.DrawPointType = ((Xsa.Presentation.DrawEngineBase.PointDrawType)(Agilent.SA.Graph.DrawEngine.PointDrawType.SingleDot));
            this.m_cdpTimeDomainGraph.DrawShapeSize = 180;
            this.m_cdpTimeDomainGraph.DrawShapeType = ((Xsa.Presentation.DrawEngineBase.ShapeDrawType)(Agilent.SA.Graph.DrawEngine.ShapeDrawType.None));
            this.m_cdpTimeDomainGraph.DrawSymColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Lime));
            this.m_cdpTimeDomainGraph.DrawSymPilotShape = ((Xsa.Presentation.DrawEngineBase.StateType)(Agilent.SA.Graph.DrawEngine.StateType.All));
            this.m_cdpTimeDomainGraph.DrawSymPilotSize = 15F;
            this.m_cdpTimeDomainGraph.DrawSymStateShape = ((Xsa.Presentation.DrawEngineBase.StateType)(Agilent.SA.Graph.DrawEngine.StateType.All));
            this.m_cdpTimeDomainGraph.DrawSymStateSize = 15F;
            this.m_cdpTimeDomainGraph.DrawSymType = ((Xsa.Presentation.DrawEngineBase.SymbolDrawType)(Agilent.SA.Graph.DrawEngine.SymbolDrawType.Plus));
            this.m_cdpTimeDomainGraph.GraticuleOn = true;
            this.m_cdpTimeDomainGraph.GridBackColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Black));
            this.m_cdpTimeDomainGraph.GridBorderColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Gray));
            this.m_cdpTimeDomainGraph.GridBorderLineWidth = 2F;
            this.m_cdpTimeDomainGraph.GridBorderStyle = ((Xsa.Presentation.DrawEngineBase.BorderType)(Agilent.SA.Graph.DrawEngine.BorderType.None));
            this.m_cdpTimeDomainGraph.GridColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Gray));
            this.m_cdpTimeDomainGraph.GridLineWidth = 1F;
            this.m_cdpTimeDomainGraph.GridText = new string[] {
        ""};
            this.m_cdpTimeDomainGraph.GridVisible = true;
            this.m_cdpTimeDomainGraph.GridXLineType = ((Xsa.Presentation.DrawEngineBase.GridDrawType)(Agilent.SA.Graph.DrawEngine.GridDrawType.Lines));
            this.m_cdpTimeDomainGraph.GridXMaxDecades = 10;
            this.m_cdpTimeDomainGraph.GridXTicks = 10;
            this.m_cdpTimeDomainGraph.GridYLineType = ((Xsa.Presentation.DrawEngineBase.GridDrawType)(Agilent.SA.Graph.DrawEngine.GridDrawType.Lines));
            this.m_cdpTimeDomainGraph.GridYTicks = 10;
            this.m_cdpTimeDomainGraph.IsChanged = false;
            this.m_cdpTimeDomainGraph.IsCustomerMarker = false;
            this.m_cdpTimeDomainGraph.IsKeyTranslateEnable = false;
            this.m_cdpTimeDomainGraph.IsRefreshOnChanged = true;
            this.m_cdpTimeDomainGraph.Location = new System.Drawing.Point(0, 0);
            this.m_cdpTimeDomainGraph.MkrColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Red));
            this.m_cdpTimeDomainGraph.MkrIsOnDataPoint = true;
            this.m_cdpTimeDomainGraph.MkrsCount = 0;
            this.m_cdpTimeDomainGraph.MkrShape = ((Xsa.Presentation.DrawEngineBase.MkrShapeType)(Agilent.SA.Graph.DrawEngine.MkrShapeType.None));
            this.m_cdpTimeDomainGraph.MkrsIsAnnotVisible = true;
            this.m_cdpTimeDomainGraph.MkrsIsCustom = true;
            this.m_cdpTimeDomainGraph.MkrsIsKeyEnable = true;
            this.m_cdpTimeDomainGraph.MkrsIsMouseEnable = true;
            this.m_cdpTimeDomainGraph.MkrsLineWidth = 0F;
            this.m_cdpTimeDomainGraph.MkrVisible = false;
            this.m_cdpTimeDomainGraph.Name = "m_cdpTimeDomainGraph";
            this.m_cdpTimeDomainGraph.NumHDisplayLines = 2;
            this.m_cdpTimeDomainGraph.SclXCoordinate = ((Xsa.Presentation.DrawEngineBase.XCoordType)(Agilent.SA.Graph.DrawEngine.XCoordType.Linear));
            this.m_cdpTimeDomainGraph.SclXDataMax = 10000000D;
            this.m_cdpTimeDomainGraph.SclXDataMin = 1000000D;
            this.m_cdpTimeDomainGraph.SclXStyle = ((Xsa.Presentation.DrawEngineBase.XAxisType)(Agilent.SA.Graph.DrawEngine.XAxisType.TripleLog));
            this.m_cdpTimeDomainGraph.SclYCoordinate = ((Xsa.Presentation.DrawEngineBase.YCoordType)(Agilent.SA.Graph.DrawEngine.YCoordType.Linear));
            this.m_cdpTimeDomainGraph.SclYMax = 0D;
            this.m_cdpTimeDomainGraph.SclYMin = -120D;
            this.m_cdpTimeDomainGraph.SclYStyle = ((Xsa.Presentation.DrawEngineBase.YAxisType)(Agilent.SA.Graph.DrawEngine.YAxisType.Linear));
            this.m_cdpTimeDomainGraph.SelectedMarker = 1;
            this.m_cdpTimeDomainGraph.SelectedTrace = 1;
            this.m_cdpTimeDomainGraph.Size = new System.Drawing.Size(840, 616);
            this.m_cdpTimeDomainGraph.TabIndex = 1;
            this.m_cdpTimeDomainGraph.Text = "";
            this.m_cdpTimeDomainGraph.Title = "";
            this.m_cdpTimeDomainGraph.TitleFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.m_cdpTimeDomainGraph.ValueFont = new System.Drawing.Font("Arial", 10F);
            this.m_cdpTimeDomainGraph.YCenter = null;
            // 
            // ErrorResultControlBase
            // 
            this.AllowDrop = true;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.m_cdpTimeDomainGraph);
            this.Name = "ErrorResultControlBase";
            this.Size = new System.Drawing.Size(840, 616);
            this.Controls.SetChildIndex(this.m_cdpTimeDomainGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }
        /// <summary>
        /// Every registration here has a matching removal in Dispose; keep the two lists, including
        /// the dirty-marker null check, in step. The scale parameters must already be assigned.
        /// </summary>
        protected virtual void SetEventHandlers()
        {
            m_view.TraceUpdateEvent += OnResultsUpdated;

            m_parentDisplay.EventConnectionManager.Add(m_yScaleDiv,
                                                                                                                 YScale_ValueChanged);
            m_parentDisplay.EventConnectionManager.Add(m_yScaleRef,
                                                                                                                 YScale_ValueChanged);
            m_parentDisplay.EventConnectionManager.Add(m_yScaleRefPos,
                                                                                                                 YScale_ValueChanged);
            m_parentDisplay.EventConnectionManager.Add(m_xScaleDiv,
                                                                                                                 XScale_ValueChanged);
            m_parentDisplay.EventConnectionManager.Add(m_xScaleRef,
                                                                                                                 XScale_ValueChanged);
            m_parentDisplay.EventConnectionManager.Add(m_xScaleRefPos,
                                                                                                                 XScale_ValueChanged);

            if (m_dirtyMarkerFlag != null)
            {
                m_parentDisplay.EventConnectionManager.Add(m_dirtyMarkerFlag,
                                                                           OnDirtyMarkerFlag_ValueChanged);
            }

            m_parentDisplay.EventConnectionManager.Add(m_screenAnnoOn,
                                                                                                    OnScreenAnnoUpdated);

            m_parentDisplay.EventConnectionManager.Add(m_traceAnnoOn,
                                                                                                    OnTraceAnnoUpdated);

            m_parentDisplay.EventConnectionManager.Add(m_graticuleOn,
                                                                                                    OnGraticuleUpdated);
        }
        /// <summary>
        /// Derives both axis ranges from reference value, per-division step and reference position
        /// over ten divisions. It then applies the title, unit, trace modes, symbol style and label
        /// format, holding a lock on the graph while it does so.
        /// </summary>
        public virtual void InitializeTimeDomainGraph(string graphTitle, YUnitType yUnit)
        {
            lock (CdpTimeDomainGraph)
            {
                CdpTimeDomainGraph.Title = graphTitle;
                CdpTimeDomainGraph.Name = graphTitle;

                double x_min = 0.0;
                double x_max = 0.0;
                double y_min = 0.0;
                double y_max = 0.0;

                // Worked example for X: Center with reference 0 and 10 per division gives -50 to
                // 50, and Left gives 0 to 100. A position outside the three cases leaves both
                // bounds at 0.
                XRefPositionIQ xRefPos = (XRefPositionIQ)m_xScaleRefPos.Value;
                double xRefValue = m_xScaleRef.Value;
                double xScaleDiv = m_xScaleDiv.Value;
                switch (xRefPos)
                {
                    case XRefPositionIQ.Left:
                        x_min = xRefValue;
                        x_max = xRefValue + xScaleDiv * 10;
                        break;
                    case XRefPositionIQ.Center:
                        x_min = xRefValue - xScaleDiv * 5;
                        x_max = xRefValue + xScaleDiv * 5;
                        break;
                    case XRefPositionIQ.Right:
                        x_min = xRefValue - xScaleDiv * 10;
                        x_max = xRefValue;
                        break;
                }

                YRefPosition yRefPos = (YRefPosition)m_yScaleRefPos.Value;
                double yRefValue = m_yScaleRef.Value;
                double yScaleDiv = m_yScaleDiv.Value;
                // For Top with reference 0 and 5 per division, y runs from -50 to 0. For Bottom the
                // same values give 0 to 50.
                switch (yRefPos)
                {
                    case YRefPosition.Center:
                        y_min = yRefValue - yScaleDiv * 5;
                        y_max = yRefValue + yScaleDiv * 5;
                        break;
                    case YRefPosition.Top:
                        y_min = yRefValue - yScaleDiv * 10;
                        y_max = yRefValue;
                        break;
                    case YRefPosition.Bottom:
                        y_min = yRefValue;
                        y_max = yRefValue + yScaleDiv * 10;
                        break;
                }



                // Both ranges and the edge labels use the bounds computed above, so the labels
                // match the drawn axis.
                CdpTimeDomainGraph.SetUpXRange(x_min, x_max);
                CdpTimeDomainGraph.SetUpYRange(y_min, y_max);
                CdpTimeDomainGraph.XLeftText.Value = x_min;
                CdpTimeDomainGraph.XRightText.Value = x_max;
                CdpTimeDomainGraph.YRef.UnitType = yUnit;
                // YRef shows the reference value in the caller's unit, not a computed bound.
                CdpTimeDomainGraph.YRef.Value = yRefValue;


                // Only trace 0 receives data, in DoUpdateTrace; trace 1 is switched off here.
                CdpTimeDomainGraph.Traces[0].DrawMode = Agilent.SA.Graph.TraceDrawMode.All;
                CdpTimeDomainGraph.Traces[1].DrawMode = Agilent.SA.Graph.TraceDrawMode.WhenNotWriting;
                CdpTimeDomainGraph.Traces[1].On = false;

                // DetermineLineAndDot resets SymType on every trace update, so only the colour,
                // size and state shape set here persist.
                this.m_cdpTimeDomainGraph.CDraw.SymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.Circle;
                this.m_cdpTimeDomainGraph.CDraw.SymColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Blue));
                this.m_cdpTimeDomainGraph.CDraw.ShapeSize = 1;
                this.m_cdpTimeDomainGraph.CDraw.SymStateShape = Agilent.SA.Graph.DrawEngine.StateType.Square;

                // Gives each Y division's side label one decimal place, for example 2.5 rather
                // than 2.50000.
                CdpTimeDomainGraph.Graticule.XMarginLeft = 40;
                for (int i = 0; i < CdpTimeDomainGraph.Graticule.YDivision; i++)
                {
                    CdpTimeDomainGraph.Graticule.YSideAnnotation[i].FormatType = "F1";
                }

            }
        }

        /// <summary>
        /// Recomputes the Y range from the enum's integer value through AdjustYRange, not through
        /// the named-case switch in InitializeTimeDomainGraph, then redraws.
        /// </summary>
        void YScale_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                AdjustYRange(m_yScaleRefPos, m_yScaleRef, m_yScaleDiv, CdpTimeDomainGraph);
                RefreshGraphs();
            });
        }

        /// <summary>
        /// Recomputes the X range through AdjustXRange, which uses the enum's integer value as the
        /// number of divisions left of the reference, then redraws.
        /// </summary>
        void XScale_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                AdjustXRange(m_xScaleRefPos, m_xScaleRef, m_xScaleDiv, CdpTimeDomainGraph);
                RefreshGraphs();
            });
        }

        /// <summary>
        /// Shows or hides the graph's dirty marker from the flag and repaints; Invalidate(false)
        /// leaves child controls unrepainted.
        /// </summary>
        private void OnDirtyMarkerFlag_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                CdpTimeDomainGraph.DirtyMarker.Visible = (bool)m_dirtyMarkerFlag.Value;

                CdpTimeDomainGraph.Invalidate(false);
            });
        }

        /// <summary>
        /// Handle the result updated event.
        /// </summary>
        public virtual void OnResultsUpdated(Object sender, EventArgs e)
        {
            // Posts the conversion and redraw through SafeBeginInvoke instead of doing them on the
            // thread that raised the event.
            this.SafeBeginInvoke(delegate
            {
                OnResultsUpdated();
            });
        }

        public void OnScreenAnnoUpdated(Object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                CdpTimeDomainGraph.AnnotationOn = m_screenAnnoOn.Value;
            });
        }

        public void OnTraceAnnoUpdated(Object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                // Applies the flag to every trace label, including the switched-off trace 1.
                for (int i = 0; i < CdpTimeDomainGraph.Traces.Count; i++)
                {
                    CdpTimeDomainGraph.Traces[i].Label.Visible = (bool)m_traceAnnoOn.Value;
                }
            });
        }

        public void OnGraticuleUpdated(Object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                CdpTimeDomainGraph.GraticuleOn = m_graticuleOn.Value;
            });
        }

        /// <summary>
        /// Handle the result updated event.
        /// </summary>
        public virtual void OnResultsUpdated()
        {
            // Reallocates only when the buffer is missing or its length differs; for example,
            // repeated 100-point traces reuse one buffer. An empty trace yields a zero-length
            // buffer, which DoUpdateTrace treats as no data.
            if (m_traceArray == null ||
                 m_traceArray.Length != m_trace.Value.Length)
            {
                m_traceArray = new SpannedArray<float>(m_trace.Value.Length);
            }
            for (int i = 0; i < m_trace.Value.Length; i++)
            {
                // Narrows each double sample to float for the graph's buffer, so precision beyond
                // float is lost.
                m_traceArray[i] = (float)(double)m_trace.Value[i];
            }

            DoUpdateTrace(m_traceArray);
        }

        private void DoUpdateTrace(SpannedArray<float> trace)
        {

            // Null or empty input hides trace 0 and skips the redraw, leaving the graph's previous
            // ranges unchanged.
            if (trace != null && trace.Length > 0)
            {
                // The drawing style is set before the data is pushed, so the full refresh that
                // follows uses the current VecAndConstln choice.
                DetermineLineAndDot(CdpTimeDomainGraph, (VecConstlnEnum)m_vecConstln.Value);
                this.CdpTimeDomainGraph.Traces[0].Update(0, 1, trace, trace.Length, trace.Length);
                this.CdpTimeDomainGraph.Traces[0].On = true;
                this.CdpTimeDomainGraph.Refresh(RefreshType.FullAll);
            }
            else
            {
                this.CdpTimeDomainGraph.Traces[0].On = false;
            }
        }
        /// <summary>
        /// Maps the display choice onto the draw engine. Line draws circles with lines, Dot draws
        /// plus signs with lines, and Symbol draws circles only. Any other value leaves the current
        /// style unchanged.
        /// </summary>
        public void DetermineLineAndDot(IqErrorVsSymbolGraph graph, VecConstlnEnum vecConstln)
        {
            switch (vecConstln)
            {
                case VecConstlnEnum.Line:
                    graph.CDraw.IsOnlySymbols = false;
                    graph.CDraw.SymType = SymbolDrawType.Circle;
                    break;
                case VecConstlnEnum.Dot:
                    graph.CDraw.IsOnlySymbols = false;
                    graph.CDraw.SymType = SymbolDrawType.Plus;
                    break;
                case VecConstlnEnum.Symbol:
                    graph.CDraw.IsOnlySymbols = true;
                    graph.CDraw.SymType = SymbolDrawType.Circle;
                    break;
            }

        }
        private static void AdjustYRange(IEnumParameter yScaleRefPos, IDoubleParameter yScaleRef, IDoubleParameter yScaleDiv, IqErrorVsSymbolGraph CdpGraph)
        {
            // refLine is 10 minus the enum's integer value. With value 0, reference 0 and 5 per
            // division, refLine is 10 and the range is -50 to 0. With value 10, the range is 0 to
            // 50.
            int refLine = 10 - (int)yScaleRefPos.Value;

            // When the per-division value is positive, max holds the lower bound and min the
            // upper, and they are passed in that order.
            double max = yScaleRef.Value - refLine * yScaleDiv.Value;
            double min = yScaleRef.Value + (10 - refLine) * yScaleDiv.Value;
            CdpGraph.SetUpYRange(max, min);
            CdpGraph.YRef.Value = yScaleRef.Value;
        }

        private static void AdjustXRange(IEnumParameter xScaleRefPos, IDoubleParameter xScaleRef, IDoubleParameter xScaleDiv, IqErrorVsSymbolGraph CdpGraph)
        {
            // The enum's integer value is the number of divisions left of the reference. With
            // value 5, reference 0 and 10 per division, the range is -50 to 50, and the edge
            // labels get the same bounds.
            int refLine = (int)xScaleRefPos.Value;

            double min = xScaleRef.Value - refLine * xScaleDiv.Value;
            double max = xScaleRef.Value + (10 - refLine) * xScaleDiv.Value;

            CdpGraph.SetUpXRange(min, max);
            CdpGraph.XLeftText.Value = min;
            CdpGraph.XRightText.Value = max;
        }

        /// <summary>
        /// Does a horizontal full refresh before the complete one, so a range change reaches both
        /// the axis and the trace area.
        /// </summary>
        private void RefreshGraphs()
        {
            CdpTimeDomainGraph.Refresh(RefreshType.FullHoriz);
            CdpTimeDomainGraph.Refresh(RefreshType.FullAll);
        }

        /// <summary>
        /// Every graph operation in this class reads the graph through this property, so assigning
        /// it redirects them. The graph already added to Controls and set as DefaultGraph stays
        /// there.
        /// </summary>
        public IqErrorVsSymbolGraph CdpTimeDomainGraph
        {
            get { return m_cdpTimeDomainGraph; }
            set { m_cdpTimeDomainGraph = value; }
        }

        public ICdpMeasurement ParentMeas
        {
            get
            {
                return m_parentMeas;
            }
            // A non-null value reloads m_data and then runs InitParam, SetEvent and GetTrace in
            // that order; a null value is stored and nothing else runs.
            set
            {
                m_parentMeas = value;
                if (m_parentMeas != null)
                {
                    m_data = ((IDataContainer)m_parentMeas).DataDictionary;
                    if (InitParam != null)
                        InitParam();
                    if (SetEvent != null)
                        SetEvent();
                    if (GetTrace != null)
                        m_trace = GetTrace();
                }
            }
        }

        public ICdpViewContainer ParentDisplay
        {
            get
            {
                return m_parentDisplay;
            }
            set
            {
                m_parentDisplay = value;
            }
        }

        #endregion

        #region IDisplay Members

        public virtual void PrepareResources()
        {
        }
        /// <summary>
        /// Dropping the buffer makes the next OnResultsUpdated allocate a new one before
        /// converting.
        /// </summary>
        public virtual void ReleaseResources()
        {
            m_traceArray = null;
            m_cdpTimeDomainGraph.Traces.ReleaseResources();
        }

        #endregion


    }
}
