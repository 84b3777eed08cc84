/*
 * Displays one EVM time-domain graph for an error result. The axis ranges come from the X and Y
 * scale parameters, the slot boundary lines come from a measurement offset, and the double-valued
 * trace is copied into a float buffer for drawing. Parameter change handlers are queued onto the
 * control's thread through SafeBeginInvoke, and Activate runs every handler once so the graph
 * matches the current values. The protected parameter fields are read but never assigned in this
 * class, so they must be set before InitializeEvents, Activate or a results update reads them.
 */
namespace Agilent.SA.Measurements.RLRhoCdma1xev
{
    using System;
    using System.ComponentModel;
    using System.Drawing;

    using Keysight.SA.Data;
    using Keysight.SA.Utilities;

    using Agilent.Common.MemoryManager;
    using Agilent.SA.Application.Controls;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Graph;
    using Agilent.SA.Graph.DrawEngine;
    using Agilent.SA.Types;
    using Agilent.SA.Utilities;

    [DesignerCategory("")] // This setting will force intellisense to NOT add a line of code at the top of the form.cs file.
    public abstract class ErrorResultControlBase : ResultControl
    {
        #region Fields
        
        /// <summary>
        /// Chip count of half a slot. UpdateChipLines multiplies a half-slot index by it to place
        /// the slot start and stop lines.
        /// </summary>
        private const int HALF_SLOT_LENGTH = 1024;    
        
        protected IDoubleParameter m_yScaleDiv;
        protected IDoubleParameter m_yScaleRef;
        protected IEnumParameter m_yScaleRefPos;
        protected IBooleanParameter m_yScaleAuto;

        protected IDoubleParameter m_xScaleDiv;
        protected IDoubleParameter m_xScaleRef;
        protected IEnumParameter m_xScaleRefPos;
        protected IBooleanParameter m_xScaleAuto;

        protected IDoubleParameter m_measOffset;

        /// <summary>
        /// Source trace as doubles; OnResultsUpdated reads its length and values and converts them
        /// to floats.
        /// </summary>
        protected IListParameter m_trace;

        /// <summary>
        /// Float copy of the trace handed to the graph, reallocated only when the trace length
        /// changes.
        /// </summary>
        private SpannedArray<float> m_TraceFloat;
        /// <summary>
        /// Drives the visibility of the graph's dirty marker through
        /// OnDirtyMarkerFlag_ValueChanged.
        /// </summary>
        private IBooleanParameter m_dirtyMarkerFlag;
        private IDataDictionary _data;

        public event EventHandler TraceRefreshed;
        #endregion

        private RLRhoEVMGraph m_EvmTimeDomainGraph;

        public RLRhoEVMGraph EvmTimeDomainGraph
        {
            get { return m_EvmTimeDomainGraph; }
            set { m_EvmTimeDomainGraph = value; }
        }

        public ErrorResultControlBase(IDataDictionary data)
            : base(data)
        {

            _data = data;

            // Must run before DefaultGraph is assigned, because it is what creates the graph;
            // otherwise DefaultGraph and LineVisible would see a null graph.
            InitializeComponent();

            m_dirtyMarkerFlag = _data.SafeGet<IBooleanParameter>("DirtyMarker");
            // Zero-length placeholder; the first OnResultsUpdated with data replaces it with a
            // buffer of the right length.
            m_TraceFloat = new SpannedArray<float>(0);


            // The default graph in the base class is the time domain graph.
            DefaultGraph = m_EvmTimeDomainGraph;
            // show measurement period lines
            EvmTimeDomainGraph.LineVisible = true;
        }
        #region Component Designer generated code

        /// <summary>
        /// This method fools the VS editor into letting you edit the base class parent 
        /// and also protects any uses of InitializeComponent()
        /// </summary>
        private void InitializeComponent()
        {
            // base class of this class has a default graph of the time domain graph.
           
           
            EvmTimeDomainGraph = new RLRhoEVMGraph(_data);
            this.SuspendLayout();
            // 
            // Border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(840, 616);
            // 
            // EvmTimeDomainGraph
            // 
            this.EvmTimeDomainGraph.AllowDrop = true;
            this.EvmTimeDomainGraph.AnnIsLinesTopAuto = true;
            this.EvmTimeDomainGraph.AnnotationOn = true;
            this.EvmTimeDomainGraph.AnnXColor = Color.White;
            this.EvmTimeDomainGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Linear;
            this.EvmTimeDomainGraph.AnnXTitle = "";
            this.EvmTimeDomainGraph.AnnXVisible = false;
            this.EvmTimeDomainGraph.AnnXYIsForeColor = true;
            this.EvmTimeDomainGraph.AnnYColor = Color.White;
            this.EvmTimeDomainGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Linear;
            this.EvmTimeDomainGraph.AnnYTitle = "";
            this.EvmTimeDomainGraph.AnnYVisible = false;
            this.EvmTimeDomainGraph.BackColor = Color.Black;
            this.EvmTimeDomainGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.NoBorder;
            this.EvmTimeDomainGraph.DataAsStrings = new string[] {
                ""};
            this.EvmTimeDomainGraph.DataCount = 6;
            this.EvmTimeDomainGraph.DataXUnit = "";
            this.EvmTimeDomainGraph.DataYUnit = "";
            this.EvmTimeDomainGraph.DebugMask = 0;
            this.EvmTimeDomainGraph.DebugName = "";
            this.EvmTimeDomainGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.EvmTimeDomainGraph.DrawAltColor = Color.Yellow;
            this.EvmTimeDomainGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.NoDrawBar;
            this.EvmTimeDomainGraph.DrawColor = Color.FromArgb(255, 255, 0);
            this.EvmTimeDomainGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.GraphDrawTypeBmp;
            this.EvmTimeDomainGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.LimitTypeNoLimitLine;
            this.EvmTimeDomainGraph.DrawLineWidth = 0;
            this.EvmTimeDomainGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.DrawPointNoPoint;
            this.EvmTimeDomainGraph.DrawShapeSize = 180;
            this.EvmTimeDomainGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.DrawShapeLockon;
            this.EvmTimeDomainGraph.DrawSymColor = Color.Lime;
            this.EvmTimeDomainGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.StateCircle;
            this.EvmTimeDomainGraph.DrawSymPilotSize = 15F;
            this.EvmTimeDomainGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.StateCircle;
            this.EvmTimeDomainGraph.DrawSymStateSize = 15F;
            this.EvmTimeDomainGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.DrawNoSymbol;
            this.EvmTimeDomainGraph.GraticuleOn = true;
            this.EvmTimeDomainGraph.GridBackColor = Color.Black;
            this.EvmTimeDomainGraph.GridBorderColor = Color.Gray;
            this.EvmTimeDomainGraph.GridBorderLineWidth = 2F;
            this.EvmTimeDomainGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.NoBorder;
            this.EvmTimeDomainGraph.GridColor = Color.Gray;
            this.EvmTimeDomainGraph.GridLineWidth = 1F;
            this.EvmTimeDomainGraph.GridText = new string[] {
                ""};
            this.EvmTimeDomainGraph.GridVisible = true;
            this.EvmTimeDomainGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.GridDrawTypeDash;
            this.EvmTimeDomainGraph.GridXMaxDecades = 10F;
            this.EvmTimeDomainGraph.GridXTicks = 10;
            this.EvmTimeDomainGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.GridDrawTypeDash;
            this.EvmTimeDomainGraph.GridYTicks = 10;
            this.EvmTimeDomainGraph.IsChanged = false;
            this.EvmTimeDomainGraph.IsCustomerMarker = false;
            this.EvmTimeDomainGraph.IsRefreshOnChanged = true;
            this.EvmTimeDomainGraph.Location = new System.Drawing.Point(0, 0);
            this.EvmTimeDomainGraph.MkrColor = Color.Red;
            this.EvmTimeDomainGraph.MkrIsOnDataPoint = true;
            this.EvmTimeDomainGraph.MkrsCount = 0;
            this.EvmTimeDomainGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.MkrShapeNormal;
            this.EvmTimeDomainGraph.MkrsIsAnnotVisible = true;
            this.EvmTimeDomainGraph.MkrsIsCustom = true;
            this.EvmTimeDomainGraph.MkrsIsKeyEnable = true;
            this.EvmTimeDomainGraph.MkrsIsMouseEnable = true;
            this.EvmTimeDomainGraph.MkrsLineWidth = 0F;
            this.EvmTimeDomainGraph.MkrVisible = false;
            this.EvmTimeDomainGraph.Name = "EvmTimeDomainGraph";
            this.EvmTimeDomainGraph.NumHDisplayLines = 2;
            this.EvmTimeDomainGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.Linear;
            this.EvmTimeDomainGraph.SclXDataMax = 10000000D;
            this.EvmTimeDomainGraph.SclXDataMin = 1000000D;
            this.EvmTimeDomainGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.LinearAxis;
            this.EvmTimeDomainGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Linear;
            this.EvmTimeDomainGraph.SclYMax = 0D;
            this.EvmTimeDomainGraph.SclYMin = -120D;
            this.EvmTimeDomainGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.LinearAxis;
            this.EvmTimeDomainGraph.SelectedMarker = 1;
            this.EvmTimeDomainGraph.SelectedTrace = 1;
            this.EvmTimeDomainGraph.Size = new System.Drawing.Size(840, 616);
            this.EvmTimeDomainGraph.StartTime = 0D;
            this.EvmTimeDomainGraph.StopTime = 0D;
            this.EvmTimeDomainGraph.TabIndex = 1;
            this.EvmTimeDomainGraph.Text = "m_TimeDomainGraph";
            this.EvmTimeDomainGraph.Title = "";
            this.EvmTimeDomainGraph.TitleFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.EvmTimeDomainGraph.ValueFont = new System.Drawing.Font("Arial", 10F);
            // 
            // ResultControlBase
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
        #endregion


        /// <summary>
        /// Wires each scale, offset and dirty-marker parameter to its handler; UnInitializeEvents
        /// removes exactly this set, so the two lists must stay in step.
        /// </summary>
        protected override void InitializeEvents()
        {
            base.InitializeEvents();

            EventConnectionManager.Add(m_yScaleDiv, YScale_ValueChanged);
            EventConnectionManager.Add(m_yScaleRef, YScale_ValueChanged);
            EventConnectionManager.Add(m_yScaleRefPos, YScale_ValueChanged);

            EventConnectionManager.Add(m_xScaleDiv, XScale_ValueChanged);
            EventConnectionManager.Add(m_xScaleRef, XScale_ValueChanged);
            EventConnectionManager.Add(m_xScaleRefPos, XScale_ValueChanged);

            EventConnectionManager.Add(m_measOffset, SlotLines_ValueChanged);
            EventConnectionManager.Add(m_dirtyMarkerFlag, OnDirtyMarkerFlag_ValueChanged);
        }

        protected override void UnInitializeEvents()
        {
            base.UnInitializeEvents();

            EventConnectionManager.Remove(m_yScaleDiv);
            EventConnectionManager.Remove(m_yScaleRef);
            EventConnectionManager.Remove(m_yScaleRefPos);

            EventConnectionManager.Remove(m_xScaleDiv);
            EventConnectionManager.Remove(m_xScaleRef);
            EventConnectionManager.Remove(m_xScaleRefPos);

            EventConnectionManager.Remove(m_measOffset);
            EventConnectionManager.Remove(m_dirtyMarkerFlag);
        }

        protected override void Activate()
        {
            base.Activate();

            // Calls each handler directly with a null sender, so the graph takes on the current
            // parameter values without waiting for a change event.
            YScale_ValueChanged(null, EventArgs.Empty);
            XScale_ValueChanged(null, EventArgs.Empty);
            SlotLines_ValueChanged(null, EventArgs.Empty);
            OnDirtyMarkerFlag_ValueChanged(null, EventArgs.Empty);
        }


        /// <summary>
        /// Recomputes the Y display range around the reference value over ten divisions.
        /// </summary>
        private static void AdjustYRange(IEnumParameter yScaleRefPos, IDoubleParameter yScaleRef, IDoubleParameter yScaleDiv, EvmTimeDomainGraph evmGraph)
        {
            // Calculate the Y display range
            int refPos = 10 - (int)yScaleRefPos.Value;
            double yMin = yScaleRef.Value - (refPos) * yScaleDiv.Value;
            double yMax = yScaleRef.Value + (10 - refPos) * yScaleDiv.Value;

            // Set the Y Range
            evmGraph.SetUpYRange(yMin, yMax);
            evmGraph.YRef.Value = yScaleRef.Value;
        }

        /// <summary>
        /// Same ten-division layout as AdjustYRange, but the enum value is used unflipped as the
        /// number of divisions left of the reference.
        /// </summary>
        private static void AdjustXRange(IEnumParameter xScaleRefPos, IDoubleParameter xScaleRef, IDoubleParameter xScaleDiv, EvmTimeDomainGraph evmGraph)
        {
            // Calculate the X display range
            int refPos = (int)xScaleRefPos.Value;
            // Example: ref 0, div 1 and enum value 5 give -5 to 5.
            double XMin = xScaleRef.Value - (refPos) * xScaleDiv.Value;
            double XMax = xScaleRef.Value + (10 - refPos) * xScaleDiv.Value;

            // Set the X Range
            evmGraph.SetUpXRange(XMin, XMax);
            // StartTime and StopTime are kept equal to the axis range so time-based drawing uses
            // the same span.
            evmGraph.StartTime = XMin;
            evmGraph.StopTime = XMax;
        }
        private void YScale_ValueChanged(object sender, EventArgs e)
        {
            // Parameter events may arrive off the UI thread, so the range change and redraw are
            // queued onto the control's thread.
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                AdjustYRange(m_yScaleRefPos, m_yScaleRef, m_yScaleDiv, EvmTimeDomainGraph);
                RefreshGraphs();
            }
            );
        }

        private void XScale_ValueChanged(object sender, EventArgs e)
        {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                AdjustXRange(m_xScaleRefPos, m_xScaleRef, m_xScaleDiv, EvmTimeDomainGraph);
                RefreshGraphs();
            }
            );
        }

        private void SlotLines_ValueChanged(object sender, EventArgs e)
        {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                // The offset is doubled and truncated to a half-slot index. For example, 1.5
                // becomes 3 and 0.7 becomes 1.
                UpdateChipLines(((int)(m_measOffset.Value * 2)));
            });
        }

        /// <summary>
        /// Places the slot lines on one half slot starting at the given index. Index 3 gives chips
        /// 3072 to 4096.
        /// </summary>
        private void UpdateChipLines(int measOffset)
        {
            EvmTimeDomainGraph.SlotStartChip =measOffset * HALF_SLOT_LENGTH;
            EvmTimeDomainGraph.SlotStopChip = (measOffset + 1) * HALF_SLOT_LENGTH;
            // Redraw the graph middle the lines
            Refresh();
        }

        private void OnDirtyMarkerFlag_ValueChanged(object sender, EventArgs e)
        {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                EvmTimeDomainGraph.DirtyMarker.Visible = m_dirtyMarkerFlag.Value;
                // Redraws only the graph itself, not its child controls, so the marker change
                // shows.
                EvmTimeDomainGraph.Invalidate(false);
            });
        }
        /// <summary>
        /// Primary is refreshed before All so the cached bitmap is invalidated before traces and
        /// gridlines are drawn again.
        /// </summary>
        private void RefreshGraphs()
        {
            // invalidate bitmap
            EvmTimeDomainGraph.Refresh(RefreshType.Primary);
            // draw traces and gridlines.
            EvmTimeDomainGraph.Refresh(RefreshType.All);
        }

        /// <summary>
        /// Event-handler form. It updates the slot lines first, then redraws the trace through the
        /// parameterless overload, which on success updates the lines again.
        /// </summary>
        public virtual void OnResultsUpdated(object sender, EventArgs e)
        {
            // For VXA time domain graphs, the timing lines do not update until Results has changed, which triggers a query for new results.
            // Will redraw when traces update and we get new results.
            UpdateChipLines((int)(m_measOffset.Value * 2));

            // Refresh the trace.
            OnResultsUpdated();
        }

        public virtual void OnResultsUpdated()
        {
            int InputLength = m_trace.Value.Length;
            // See if there is no data to convert. This may happen when a MRTS fails.
            if (InputLength < 2 || Double.IsNaN(m_trace.Value[0]))
            {
                EvmTimeDomainGraph.Traces[0].On = false;
                EvmTimeDomainGraph.Refresh(RefreshType.All);
                return;
            }


            // Fix any changes in output array length
            if ((m_TraceFloat == null) || (m_TraceFloat.Length != InputLength))
            {
                m_TraceFloat = new SpannedArray<float>(InputLength);
            }

            // Convert Doubles to floats
            for (int i = 0; i < InputLength; i++)
            {
                // Narrowing to float can lose precision; out-of-range values become infinities.
                m_TraceFloat[i] = (float)m_trace.Value[i];
            }

            // Traces
            EvmTimeDomainGraph.Traces[0].Update(0.0, 1.0, m_TraceFloat, InputLength, InputLength);
            EvmTimeDomainGraph.Traces[0].On = true;
            EvmTimeDomainGraph.Refresh(RefreshType.All);

            // Run after the trace is drawn so the slot lines sit over fresh data.
            UpdateChipLines((int)(m_measOffset.Value * 2));
        }
        /// <summary>
        /// Invalidate and refresh the graphs
        /// </summary>
        public void OnRefresh()
        {
            RefreshGraphs();
            if (TraceRefreshed != null)
                TraceRefreshed(this, EventArgs.Empty);
        }

        /// <summary>
        /// Sets the title and the initial axes from the scale parameters by named reference
        /// position. Any position value not in a switch leaves that axis at 0 to 0.
        /// </summary>
        public virtual void InitializeTimeDomainGraph(string graphTitle, YUnitType yUnit)
        {
            // Locks on the graph object so other code locking on the same graph cannot change it
            // during setup.
            lock (EvmTimeDomainGraph)
            {
                EvmTimeDomainGraph.Text = graphTitle;
                EvmTimeDomainGraph.Title = graphTitle;
                EvmTimeDomainGraph.Name = graphTitle;

                // Istantiate RefPosition and Range Variables
                double XMin = 0;
                double XMax = 0;
                double YMin = 0;
                double YMax = 0;

                // Calculate Graph Min and Max based on Value and Division for Time Domain Graphs
                XRefPosition xRefPos = (XRefPosition)m_xScaleRefPos.Value;
                double xRef = m_xScaleRef.Value;
                double xDiv = m_xScaleDiv.Value;
                switch (xRefPos)
                {
                    case XRefPosition.XRefLeft:
                        XMin = xRef;
                        XMax = xRef + xDiv * 10;
                        break;
                    // Centre splits the ten divisions evenly. For example, ref 0 and div 10 give
                    // -50 to 50.
                    case XRefPosition.XRefCenter:
                        XMin = xRef - xDiv * 5;
                        XMax = xRef + xDiv * 5;
                        break;
                    case XRefPosition.XRefRight:
                        XMin = xRef - xDiv * 10;
                        XMax = xRef;
                        break;
                }

                // Calculate Graph Min and Max based on Value and Division for Time Domain Graphs
                YRefPosition yRefPos = (YRefPosition)m_yScaleRefPos.Value;
                double yRef = m_yScaleRef.Value;
                double yDiv = m_yScaleDiv.Value;
                switch (yRefPos)
                {
                    case YRefPosition.YRefCenter:
                        YMin = yRef - yDiv * 5;
                        YMax = yRef + yDiv * 5;
                        break;
                    // Bottom puts the reference at the top edge of the range, and Top at the
                    // bottom edge, matching how the arithmetic builds the range.
                    case YRefPosition.YRefBottom:
                        YMin = yRef - yDiv * 10;
                        YMax = yRef;
                        break;
                    case YRefPosition.YRefTop:
                        YMin = yRef;
                        YMax = yRef + yDiv * 10;
                        break;
                }

                // Set up graph back ground and foreground attributes
                EvmTimeDomainGraph.SetUpXRange(XMin, XMax);
                EvmTimeDomainGraph.SetUpYRange(YMin, YMax);

                //  Time Domain Graph only
                EvmTimeDomainGraph.StartTime = XMin;
                EvmTimeDomainGraph.StopTime = XMax;

                EvmTimeDomainGraph.YRef.UnitType = yUnit;
                EvmTimeDomainGraph.YRef.Value = yRef;

                // Trace 0 is drawn in Clear mode; trace 1 uses Update mode but starts hidden.
                EvmTimeDomainGraph.Traces[0].DrawMode = TraceDrawMode.Clear;
                EvmTimeDomainGraph.Traces[1].DrawMode = TraceDrawMode.Update;
                EvmTimeDomainGraph.Traces[1].On = false;
            }
        }

        /// <summary>
        /// Drops the float buffer and the graph's trace resources. A later OnResultsUpdated
        /// reallocates the buffer through its null check.
        /// </summary>
        public virtual void ReleaseResources()
        {
            m_TraceFloat = null;
            EvmTimeDomainGraph.Traces.ReleaseResources();
        }
    }
}
