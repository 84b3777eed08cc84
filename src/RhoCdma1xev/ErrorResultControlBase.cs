/*
 * Shows one error trace as a waveform graph and keeps the graph's X and Y axes in step with a set
 * of scale parameters. The constructor builds and styles the graph, then InitializeEvents ties
 * parameter changes to handlers that queue work on the control's thread with SafeBeginInvoke,
 * recompute an axis range and refresh. Activate runs each handler once so the graph matches
 * current values. OnResultsUpdated copies the trace into a float buffer, may auto-scale Y, and
 * draws it on the first graph trace. The protected parameter fields are read here but never
 * assigned in this class.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Keysight.Ccl.Api.UI;
using Agilent.Common.MemoryManager;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.RhoCdma1xev
{
    [DesignerCategory("")]
    public abstract class ErrorResultControlBase : ResultControl
    {
        protected IDoubleParameter m_yScaleDiv;
        protected IDoubleParameter m_yScaleRef;
        protected IEnumParameter m_yScaleRefPos;
        protected IBooleanParameter m_yScaleAuto;
        /// <summary>
        /// Set to false by UpdataYScale just before it writes the Y division or reference itself.
        /// </summary>
        protected IBooleanParameter m_yScaleAutoChangeable;
        protected IDoubleParameter m_xScaleDiv;
        protected IDoubleParameter m_xScaleRef;
        protected IEnumParameter m_xScaleRefPos;
        protected IBooleanParameter m_xScaleAuto;
        protected IListParameter m_trace;
        /// <summary>
        /// Float copy of m_trace, reallocated only when the trace length changes; ReleaseResources
        /// nulls it and OnResultsUpdated recreates it.
        /// </summary>
        private SpannedArray<float> m_TraceFloat;
        /// <summary>
        /// Looked up by the name "DirtyMarker" in the data dictionary; it drives the visibility of
        /// the graph's dirty marker.
        /// </summary>
        private IBooleanParameter m_dirtyMarkerFlag;
        private IDataDictionary _data;
        private RhoWaveformGraph m_EvmTimeDomainGraph;

        public event System.EventHandler TraceRefreshed;

        public RhoWaveformGraph EvmTimeDomainGraph
        {
            get { return m_EvmTimeDomainGraph; }
            set { m_EvmTimeDomainGraph = value; }
        }

        public ErrorResultControlBase(IDataDictionary data)
            : base(data)
        {
            // Must be stored before InitializeComponent, which builds the graph from _data.
            _data = data;
            // Required for Windows Form Designer support
            InitializeComponent();
            m_dirtyMarkerFlag = _data.SafeGet<IBooleanParameter>("DirtyMarker");
            m_TraceFloat = new SpannedArray<float>(0);
            // Only valid after InitializeComponent, since the graph is created there.
            DefaultGraph = m_EvmTimeDomainGraph;
        }

        /// <summary>
        /// Builds the graph at 840 by 616 filling the control; the last SetChildIndex call moves
        /// _border to index 0, in front of the graph.
        /// </summary>
        private void InitializeComponent()
        {
            EvmTimeDomainGraph = new RhoWaveformGraph(_data);
            SuspendLayout();
            // _border
            _border.Name = "_border";
            _border.Size = new Size(840, 616);
            // m_TimeDomainGraph
            EvmTimeDomainGraph.AllowDrop = true;
            EvmTimeDomainGraph.AnnIsLinesTopAuto = true;
            EvmTimeDomainGraph.AnnotationOn = true;
            EvmTimeDomainGraph.AnnXColor = Color.White;
            EvmTimeDomainGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.AutoPrefix;
            EvmTimeDomainGraph.AnnXTitle = "";
            EvmTimeDomainGraph.AnnXVisible = false;
            EvmTimeDomainGraph.AnnXYIsForeColor = true;
            EvmTimeDomainGraph.AnnYColor = Color.White;
            EvmTimeDomainGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.AutoPrefix;
            EvmTimeDomainGraph.AnnYTitle = "";
            EvmTimeDomainGraph.AnnYVisible = false;
            EvmTimeDomainGraph.BackColor = Color.Black;
            EvmTimeDomainGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.BorderRectangle;
            EvmTimeDomainGraph.DataAsStrings = new[]{""};
            EvmTimeDomainGraph.DataCount = 6;
            EvmTimeDomainGraph.DataXUnit = "";
            EvmTimeDomainGraph.DataYUnit = "";
            EvmTimeDomainGraph.DebugMask = 0;
            EvmTimeDomainGraph.DebugName = "";
            EvmTimeDomainGraph.Dock = DockStyle.Fill;
            EvmTimeDomainGraph.DrawAltColor = Color.Yellow;
            EvmTimeDomainGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.BarDrawSingle;
            EvmTimeDomainGraph.DrawColor = Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            EvmTimeDomainGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.DrawLineAndDot;
            EvmTimeDomainGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.DrawAll;
            EvmTimeDomainGraph.DrawLineWidth = 0;
            EvmTimeDomainGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.DrawPointAndError;
            EvmTimeDomainGraph.DrawShapeSize = 180;
            EvmTimeDomainGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.DrawDiamond;
            EvmTimeDomainGraph.DrawSymColor = Color.Lime;
            EvmTimeDomainGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.DrawSquareState;
            EvmTimeDomainGraph.DrawSymPilotSize = ((float)(15));
            EvmTimeDomainGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.DrawSquareState;
            EvmTimeDomainGraph.DrawSymStateSize = ((float)(15));
            EvmTimeDomainGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.DrawSymbolOnly;
            EvmTimeDomainGraph.GraticuleOn = true;
            EvmTimeDomainGraph.GridBackColor = Color.Black;
            EvmTimeDomainGraph.GridBorderColor = Color.Gray;
            EvmTimeDomainGraph.GridBorderLineWidth = ((float)(2));
            EvmTimeDomainGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.BorderRectangle;
            EvmTimeDomainGraph.GridColor = Color.Gray;
            EvmTimeDomainGraph.GridLineWidth = ((float)(1));
            EvmTimeDomainGraph.GridText = new[]{""};
            EvmTimeDomainGraph.GridVisible = true;
            EvmTimeDomainGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.DrawGridLine;
            EvmTimeDomainGraph.GridXMaxDecades = ((double)(10));
            EvmTimeDomainGraph.GridXTicks = ((short)(10));
            EvmTimeDomainGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.DrawGridLine;
            EvmTimeDomainGraph.GridYTicks = ((short)(10));
            EvmTimeDomainGraph.IsChanged = false;
            EvmTimeDomainGraph.IsCustomerMarker = false;
            EvmTimeDomainGraph.IsRefreshOnChanged = true;
            EvmTimeDomainGraph.Location = new Point(0, 0);
            EvmTimeDomainGraph.MkrColor = Color.Red;
            EvmTimeDomainGraph.MkrIsOnDataPoint = true;
            EvmTimeDomainGraph.MkrsCount = 0;
            EvmTimeDomainGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.MkrPlus;
            EvmTimeDomainGraph.MkrsIsAnnotVisible = true;
            EvmTimeDomainGraph.MkrsIsCustom = true;
            EvmTimeDomainGraph.MkrsIsKeyEnable = true;
            EvmTimeDomainGraph.MkrsIsMouseEnable = true;
            EvmTimeDomainGraph.MkrsLineWidth = ((float)(0));
            EvmTimeDomainGraph.MkrVisible = false;
            EvmTimeDomainGraph.Name = "EvmTimeDomainGraph";
            EvmTimeDomainGraph.NumHDisplayLines = 2;
            EvmTimeDomainGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.CoordAbsolute;
            EvmTimeDomainGraph.SclXDataMax = ((double)(10000000));
            EvmTimeDomainGraph.SclXDataMin = ((double)(1000000));
            EvmTimeDomainGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.AxisLinear;
            EvmTimeDomainGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.CoordAbsolute;
            EvmTimeDomainGraph.SclYMax = ((double)(0));
            EvmTimeDomainGraph.SclYMin = ((double)(-120));
            EvmTimeDomainGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.AxisLinear;
            EvmTimeDomainGraph.SelectedMarker = 1;
            EvmTimeDomainGraph.SelectedTrace = 1;
            EvmTimeDomainGraph.Size = new Size(840, 616);
            EvmTimeDomainGraph.StartTime = 0;
            EvmTimeDomainGraph.StopTime = 0;
            EvmTimeDomainGraph.TabIndex = 1;
            EvmTimeDomainGraph.Text = "m_TimeDomainGraph";
            EvmTimeDomainGraph.Title = "";
            EvmTimeDomainGraph.TitleFont = new Font("Arial", ((float)(10)), FontStyle.Bold);
            EvmTimeDomainGraph.ValueFont = new Font("Arial", ((float)(10)));
            // ErrorResultControlBase
            this.AllowDrop = true;
            BackColor = System.Drawing.Color.Black;
            this.Controls.Add(EvmTimeDomainGraph);
            this.Name = "ErrorResultControlBase";
            this.Size = new System.Drawing.Size(840, 616);
            this.Controls.SetChildIndex(EvmTimeDomainGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            ResumeLayout(false);

        }

        /// <summary>
        /// The Y reference position goes to YScaleAutoChanged so auto scaling reruns before the
        /// range is set; the X reference position only recomputes the range.
        /// </summary>
        protected override void InitializeEvents()
        {
            base.InitializeEvents();
            EventConnectionManager.Add(m_yScaleDiv, YScaleValueChanged);
            EventConnectionManager.Add(m_yScaleRef, YScaleValueChanged);
            EventConnectionManager.Add(m_yScaleRefPos, YScaleAutoChanged);
            EventConnectionManager.Add(m_yScaleAuto, YScaleAutoChanged);
            EventConnectionManager.Add(m_xScaleDiv, XScaleValueChanged);
            EventConnectionManager.Add(m_xScaleRef, XScaleValueChanged);
            EventConnectionManager.Add(m_xScaleRefPos, XScaleValueChanged);
            EventConnectionManager.Add(m_dirtyMarkerFlag, OnDirtyMarkerFlagValueChanged);
        }

        /// <summary>
        /// Removes exactly the parameters added in InitializeEvents.
        /// </summary>
        protected override void UnInitializeEvents()
        {
            base.UnInitializeEvents();
            EventConnectionManager.Remove(m_yScaleDiv);
            EventConnectionManager.Remove(m_yScaleRef);
            EventConnectionManager.Remove(m_yScaleRefPos);
            EventConnectionManager.Remove(m_yScaleAuto);
            EventConnectionManager.Remove(m_xScaleDiv);
            EventConnectionManager.Remove(m_xScaleRef);
            EventConnectionManager.Remove(m_xScaleRefPos);
            EventConnectionManager.Remove(m_dirtyMarkerFlag);
        }

        /// <summary>
        /// Each handler is called with a null sender so the graph picks up current values without
        /// waiting for a change; the work itself is still queued.
        /// </summary>
        protected override void Activate()
        {
            base.Activate();
            YScaleValueChanged(null, System.EventArgs.Empty);
            YScaleAutoChanged(null, System.EventArgs.Empty);
            XScaleValueChanged(null, System.EventArgs.Empty);
            OnDirtyMarkerFlagValueChanged(null, System.EventArgs.Empty);
        }

        /// <summary>
        /// The span is always 10 divisions, and the reference sits (10 - position) divisions above
        /// the bottom. Example: position 0, reference 0, division 10 gives iPos 10 and a range of
        /// -100 to 0; position 10 gives 0 to 100.
        /// </summary>
        private static void AdjustYRange(IEnumParameter yScaleRefPos, IDoubleParameter yScaleRef, IDoubleParameter yScaleDiv, EvmTimeDomainGraph evmGraph)
        {
            int iPos = 10 - (int) yScaleRefPos.Value;
            double dMin = yScaleRef.Value - (iPos * yScaleDiv.Value);
            double dMax = yScaleRef.Value + ((10 - iPos) * yScaleDiv.Value);

            evmGraph.SetUpYRange(dMin, dMax);
            evmGraph.YRef.Value = yScaleRef.Value;
        }

        /// <summary>
        /// The reference sits position divisions from the left edge. Example: position 5, reference
        /// 0, division 1 gives -5 to 5, copied into StartTime and StopTime as well.
        /// </summary>
        private static void AdjustXRange(IEnumParameter xScaleRefPos, IDoubleParameter xScaleRef, IDoubleParameter xScaleDiv, EvmTimeDomainGraph evmGraph)
        {
            var iPos = (int) xScaleRefPos.Value;
            double dStart = xScaleRef.Value - (iPos * xScaleDiv.Value);
            double dStop = xScaleRef.Value + ((10 - iPos) * xScaleDiv.Value);

            evmGraph.SetUpXRange(dStart, dStop);
            evmGraph.StartTime = dStart;
            evmGraph.StopTime = dStop;
        }

        /// <summary>
        /// Runs asynchronously on the control's thread, so the range is read from the parameters
        /// when the queued delegate runs.
        /// </summary>
        private void YScaleValueChanged(object sender, System.EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                AdjustYRange(m_yScaleRefPos, m_yScaleRef, m_yScaleDiv, EvmTimeDomainGraph);
                RefreshGraphs();
            });
        }

        private void XScaleValueChanged(object sender, System.EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                AdjustXRange(m_xScaleRefPos, m_xScaleRef, m_xScaleDiv, EvmTimeDomainGraph);
                RefreshGraphs();
            });
        }

        private void YScaleAutoChanged(object sender, System.EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                // Auto scaling may rewrite the division and reference, so it must run before the
                // range is computed from them.
                UpdataYScale();
                AdjustYRange(m_yScaleRefPos, m_yScaleRef, m_yScaleDiv, EvmTimeDomainGraph);
                RefreshGraphs();
            });
        }

        private void OnDirtyMarkerFlagValueChanged(object sender, System.EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                // Invalidate(false) repaints the graph alone, not its child controls.
                EvmTimeDomainGraph.DirtyMarker.Visible = m_dirtyMarkerFlag.Value;
                EvmTimeDomainGraph.Invalidate(false);
            });
        }

        private void RefreshGraphs()
        {
            // A full refresh followed by a normal one.
            EvmTimeDomainGraph.Refresh(RefreshType.All);
            EvmTimeDomainGraph.Refresh(RefreshType.Normal);
        }

        public virtual void OnResultsUpdated(object sender, System.EventArgs e)
        {
            OnResultsUpdated();
        }

        public virtual void OnResultsUpdated()
        {
            // Fewer than two points leaves the graph untouched.
            int iSize = m_trace.Value.Length;
            if (iSize < 2)
            {
                return;
            }
            // A NaN first value is treated as no result: the trace is hidden rather than drawn.
            if (double.IsNaN((double)m_trace.Value[0]))
            {
                EvmTimeDomainGraph.Traces[0].On = false;
                EvmTimeDomainGraph.Refresh(RefreshType.Normal);
                return;
            }

            if (m_TraceFloat == null || m_TraceFloat.Length != iSize)
            {
                m_TraceFloat = new SpannedArray<float>(iSize);
            }
            for (int i = 0; i < iSize; i++)
            {
                m_TraceFloat[i] = (float) (double) m_trace.Value[i];
            }

            // Runs on the calling thread, before the new data reaches the graph, so the scale
            // follows this trace.
            UpdataYScale();
            EvmTimeDomainGraph.Traces[0].Update(0.0, 1, m_TraceFloat, iSize, iSize);
            EvmTimeDomainGraph.Traces[0].On = true;
            EvmTimeDomainGraph.Refresh(RefreshType.Normal);
        }

        /// <summary>
        /// Does nothing unless auto scale is on. The division changes only when CheckIfAdjustNeeded
        /// reports the range needs it and the new value differs; the reference is then recomputed
        /// from the current division every time. Both writes are skipped when the value is
        /// unchanged.
        /// </summary>
        protected virtual void UpdataYScale()
        {
            if (m_yScaleAuto.Value)
            {
                double range = YAutoScalingUtilities.CalculateRange(m_trace, m_yScaleRefPos);
                if (YAutoScalingUtilities.CheckIfAdjustNeeded(range, m_yScaleDiv))
                {
                    var scaleDiv = YAutoScalingUtilities.CalculateScaleDiv(range);

                    if (m_yScaleDiv.Value != scaleDiv)
                    {
                        m_yScaleAutoChangeable.Value = false;
                        m_yScaleDiv.Value = scaleDiv;
                    }
                }

                var scaleRef = YAutoScalingUtilities.CalculateRefValue(m_yScaleDiv.Value, m_yScaleRefPos);

                if(m_yScaleRef.Value != scaleRef)
                {
                    m_yScaleAutoChangeable.Value = false;
                    m_yScaleRef.Value = scaleRef;
                }
            }
        }

        public void OnRefresh()
        {
            RefreshGraphs();
            // Raised only after both graph refreshes; the null check covers a refresh with no
            // subscribers.
            if (TraceRefreshed != null) TraceRefreshed(this, System.EventArgs.Empty);
        }

        /// <summary>
        /// Locks on the graph object while setting its title, ranges, reference unit and trace
        /// modes. Here the position values are read as named left, centre or right and top, centre
        /// or bottom; a value matching no case leaves that axis at 0 to 0.
        /// </summary>
        public virtual void InitializeTimeDomainGraph(string graphTitle, YUnitType yUnit)
        {
            lock(m_EvmTimeDomainGraph)
            {
                EvmTimeDomainGraph.Text = graphTitle;
                EvmTimeDomainGraph.Title = graphTitle;
                EvmTimeDomainGraph.Name = graphTitle;

                double dXMin = 0, dXMax = 0;
                double dYMin = 0, dYMax = 0;
                var posX = (XRefPosition)m_xScaleRefPos.Value;
                double dRefX = m_xScaleRef.Value;
                double dDivX = m_xScaleDiv.Value;
                switch (posX)
                {
                    case XRefPosition.Left:
                        dXMin = dRefX;
                        dXMax = dRefX + (dDivX * 10);
                        break;
                    // Example: reference 0 and division 1 give an X range of -5 to 5.
                    case XRefPosition.Centre:
                        dXMin = dRefX - (dDivX * 5);
                        dXMax = dRefX + (dDivX * 5);
                        break;
                    case XRefPosition.Right:
                        dXMin = dRefX - (dDivX * 10);
                        dXMax = dRefX;
                        break;
                }

                var posY = (YRefPosition)m_yScaleRefPos.Value;
                double dRefY = m_yScaleRef.Value;
                double dDivY = m_yScaleDiv.Value;
                switch (posY)
                {
                    // Top puts the reference at the maximum: reference 0 and division 10 give -100
                    // to 0.
                    case YRefPosition.Top:
                        dYMin = dRefY - (dDivY * 10);
                        dYMax = dRefY;
                        break;
                    case YRefPosition.Centre:
                        dYMin = dRefY - (dDivY * 5);
                        dYMax = dRefY + (dDivY * 5);
                        break;
                    case YRefPosition.Bottom:
                        dYMin = dRefY;
                        dYMax = dRefY + (dDivY * 10);
                        break;
                }

                EvmTimeDomainGraph.SetUpXRange(dXMin, dXMax);
                EvmTimeDomainGraph.SetUpYRange(dYMin, dYMax);
                EvmTimeDomainGraph.StartTime = dXMin;
                EvmTimeDomainGraph.StopTime = dXMax;

                EvmTimeDomainGraph.YRef.UnitType = yUnit;
                EvmTimeDomainGraph.YRef.Value = dRefY;

                // Trace 0 is drawn over; trace 1 is set to ghost mode but turned off.
                EvmTimeDomainGraph.Traces[0].DrawMode = TraceDrawMode.OverWrite;
                EvmTimeDomainGraph.Traces[1].DrawMode = TraceDrawMode.Ghost;
                EvmTimeDomainGraph.Traces[1].On = false;
            }
        }

        /// <summary>
        /// To release some memory use for analysis and get ready for next run
        /// </summary>
        public virtual void ReleaseResources()
        {
            // OnResultsUpdated checks for null and reallocates, so results can arrive after a
            // release.
            m_TraceFloat = null;
            m_EvmTimeDomainGraph.Traces.ReleaseResources();
        }
    }
}
