/*
 * Shows the cdma2000 Rho error trace on one time-domain graph and keeps its X and Y axes in step
 * with the measurement's scale parameters. InitializeComponent builds the graph, and both
 * constructors make it the default graph. The two-argument constructor also reads the
 * measurement's data dictionary and its DirtyMarker flag. The protected scale and trace fields are
 * not assigned here; once they are, InitializeTimeDomainGraph sets the first axes, and
 * SetEventHandlers routes later changes to handlers that recompute one axis and redraw.
 * OnResultsUpdated copies the current trace list into the graph's first trace.
 */
namespace Agilent.SA.Measurements.Cdma2kRho
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Drawing;
	using Agilent.SA.Graph;
	using Agilent.SA.Graph.DrawEngine;
	using Agilent.SA.InstInterfaces;
	using Agilent.SA.Types;
	using Keysight.SA.Data;
	using Agilent.SA.Application;
	using Agilent.SA.Application.Controls;
	using Agilent.SA.Graph.Cdma2000;
	using Agilent.SA.Utils;

	#region Class Definition
	[DesignerCategory("")]  // Fix the problem of "Error Creating..." of Designer.
    public abstract class ErrorResultControlBase : ResultControl
    {
        /// <summary>
        /// InitializeComponent never fills this, so Dispose only acts on it if something else
        /// assigns it.
        /// </summary>
        private System.ComponentModel.IContainer components=null;

		/// <summary>
		/// Set only by the two-argument constructor; the parameterless one leaves these fields and
		/// m_data null.
		/// </summary>
		private IMeasurement m_ParentMeas = null;
        private RhoCdma2kViewContainer m_ParentDisplay = null;
        protected IDataDictionary m_data=null;

        // Scale Parameters
        protected IDoubleParameter m_yScaleDiv=null;
        /// <summary>
        /// Each axis is described by a size per division, a reference value and a reference
        /// position. None of these fields is assigned in this class, so they must be set before
        /// SetEventHandlers or InitializeTimeDomainGraph runs.
        /// </summary>
        protected IDoubleParameter m_yScaleRef=null;
        protected IEnumParameter m_yScaleRefPos=null;
        protected IBooleanParameter m_yScaleAuto=null;
        protected IDoubleParameter m_xScaleDiv=null;
        protected IDoubleParameter m_xScaleRef=null;
        protected IEnumParameter m_xScaleRefPos=null;
        protected IBooleanParameter m_xScaleAuto=null;

		/// <summary>
		/// Read by OnResultsUpdated, which dereferences it without a null check.
		/// </summary>
		protected SAListParameter<float> m_trace=null;

		/// <summary>
		/// Drives the visibility of the graph's dirty marker; it stays null with the parameterless
		/// constructor.
		/// </summary>
		protected IBooleanParameter m_dirtyMarkerFlag=null;

        private Agilent.SA.Graph.EvmTimeDomainGraph m_EvmTimeDomainGraph;

        public EvmTimeDomainGraph EvmTimeDomainGraph
        {
            get { return m_EvmTimeDomainGraph; }
            set { m_EvmTimeDomainGraph = value; }
        }

        public ErrorResultControlBase()
        {
            InitializeComponent();
			// Must follow InitializeComponent, which is what creates the graph; set any earlier,
			// DefaultGraph would get null.
			DefaultGraph = m_EvmTimeDomainGraph;
        }

        public ErrorResultControlBase(IMeasurement parent, RhoCdma2kViewContainer display)
        {
            InitializeComponent();
            m_ParentMeas = parent;
            m_ParentDisplay = display;

            m_data = m_ParentMeas.DataDictionary;
            m_dirtyMarkerFlag = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
			DefaultGraph = m_EvmTimeDomainGraph;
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
        /// Builds the graph with fixed defaults (black background, bar drawing, 10 ticks per axis,
        /// Y from -120 to 0) and docks it to fill the 840x616 control. The final SetChildIndex
        /// calls leave _border at index 0, the front of the z-order, above the graph.
        /// </summary>
        private void InitializeComponent()
        {
            EvmTimeDomainGraph = new Agilent.SA.Graph.EvmTimeDomainGraph();
            SuspendLayout();
            // 
            // _border
            // 
            _border.Name = "_border";
            _border.Size = new System.Drawing.Size(840, 616);
            // 
            // m_EvmTimeDomainGraph
            // 
            EvmTimeDomainGraph.AllowDrop = true;
            EvmTimeDomainGraph.AnnIsLinesTopAuto = true;
            EvmTimeDomainGraph.AnnotationOn = true;
            EvmTimeDomainGraph.AnnXColor = System.Drawing.Color.White;
            EvmTimeDomainGraph.AnnXNumberType = NumberType.Normal;
            EvmTimeDomainGraph.AnnXTitle = "";
            EvmTimeDomainGraph.AnnXVisible = false;
            EvmTimeDomainGraph.AnnXYIsForeColor = true;
            EvmTimeDomainGraph.AnnYColor = System.Drawing.Color.White;
            EvmTimeDomainGraph.AnnYNumberType = NumberType.Normal;
            EvmTimeDomainGraph.AnnYTitle = "";
            EvmTimeDomainGraph.AnnYVisible = false;
            EvmTimeDomainGraph.BackColor = System.Drawing.Color.Black;
            EvmTimeDomainGraph.BorderStyle = BorderType.None;
            EvmTimeDomainGraph.DataAsStrings = new string[] {
        ""};
            EvmTimeDomainGraph.DataCount = 6;
            EvmTimeDomainGraph.DataXUnit = "";
            EvmTimeDomainGraph.DataYUnit = "";
            EvmTimeDomainGraph.DebugMask = 0;
            EvmTimeDomainGraph.DebugName = "";
            EvmTimeDomainGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            EvmTimeDomainGraph.DrawAltColor = System.Drawing.Color.Yellow;
            EvmTimeDomainGraph.DrawBarType = BarDrawType.None;
            EvmTimeDomainGraph.DrawColor = System.Drawing.Color.FromArgb(255, 255, 0);
            EvmTimeDomainGraph.DrawGraphType = GraphDrawType.Bar;
            EvmTimeDomainGraph.DrawLimit = DrawLimitType.None;
            EvmTimeDomainGraph.DrawLineWidth = 0F;
            EvmTimeDomainGraph.DrawPointType = PointDrawType.Normal;
            EvmTimeDomainGraph.DrawShapeSize = ((short)(180));
            EvmTimeDomainGraph.DrawShapeType = ShapeDrawType.None;
            EvmTimeDomainGraph.DrawSymColor = System.Drawing.Color.Lime;
            EvmTimeDomainGraph.DrawSymPilotShape = StateType.None;
            EvmTimeDomainGraph.DrawSymPilotSize = 15F;
            EvmTimeDomainGraph.DrawSymStateShape = StateType.None;
            EvmTimeDomainGraph.DrawSymStateSize = 15F;
            EvmTimeDomainGraph.DrawSymType = SymbolDrawType.SymbolNone;
            EvmTimeDomainGraph.GraticuleOn = true;
            EvmTimeDomainGraph.GridBackColor = System.Drawing.Color.Black;
            EvmTimeDomainGraph.GridBorderColor = System.Drawing.Color.Gray;
            EvmTimeDomainGraph.GridBorderLineWidth = 2F;
            EvmTimeDomainGraph.GridBorderStyle = BorderType.None;
            EvmTimeDomainGraph.GridColor = System.Drawing.Color.Gray;
            EvmTimeDomainGraph.GridLineWidth = 1F;
            EvmTimeDomainGraph.GridText = new string[] {
        ""};
            EvmTimeDomainGraph.GridVisible = true;
            EvmTimeDomainGraph.GridXLineType = GridDrawType.Solid;
            EvmTimeDomainGraph.GridXMaxDecades = 10;
            EvmTimeDomainGraph.GridXTicks = ((short)(10));
            EvmTimeDomainGraph.GridYLineType = GridDrawType.Solid;
            EvmTimeDomainGraph.GridYTicks = ((short)(10));
            EvmTimeDomainGraph.IsChanged = false;
            EvmTimeDomainGraph.IsCustomerMarker = false;
            EvmTimeDomainGraph.IsRefreshOnChanged = true;
            EvmTimeDomainGraph.Location = new Point(0, 0);
            EvmTimeDomainGraph.MkrColor = System.Drawing.Color.Red;
            EvmTimeDomainGraph.MkrIsOnDataPoint = true;
            EvmTimeDomainGraph.MkrsCount = 0;
            EvmTimeDomainGraph.MkrShape = MkrShapeType.Diamond;
            EvmTimeDomainGraph.MkrsIsAnnotVisible = true;
            EvmTimeDomainGraph.MkrsIsCustom = true;
            EvmTimeDomainGraph.MkrsIsKeyEnable = true;
            EvmTimeDomainGraph.MkrsIsMouseEnable = true;
            EvmTimeDomainGraph.MkrsLineWidth = 0F;
            EvmTimeDomainGraph.MkrVisible = false;
            EvmTimeDomainGraph.Name = "EvmTimeDomainGraph";
            EvmTimeDomainGraph.NumHDisplayLines = 2;
            EvmTimeDomainGraph.SclXCoordinate = XCoordType.Absolute;
            EvmTimeDomainGraph.SclXDataMax = 10000000D;
            EvmTimeDomainGraph.SclXDataMin = 1000000D;
            EvmTimeDomainGraph.SclXStyle = XAxisType.Linear;
            EvmTimeDomainGraph.SclYCoordinate = YCoordType.Absolute;
            EvmTimeDomainGraph.SclYMax = 0;
            EvmTimeDomainGraph.SclYMin = -120;
            EvmTimeDomainGraph.SclYStyle = YAxisType.Linear;
            EvmTimeDomainGraph.SelectedMarker = 1;
            EvmTimeDomainGraph.SelectedTrace = 1;
            EvmTimeDomainGraph.Size = new System.Drawing.Size(840, 616);
            this.EvmTimeDomainGraph.StartTime = 0;
            this.EvmTimeDomainGraph.StopTime = 0;
            EvmTimeDomainGraph.TabIndex = 1;
            EvmTimeDomainGraph.Text = "m_TimeDomainGraph";
            EvmTimeDomainGraph.Title = "";
            EvmTimeDomainGraph.TitleFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            EvmTimeDomainGraph.ValueFont = new System.Drawing.Font("Arial", 10F);
            // 
            // ErrorResultControlBase
            // 
            this.AllowDrop = true;
            this.BackColor = System.Drawing.Color.Black;
            Controls.Add(EvmTimeDomainGraph);
            Name = "ErrorResultControlBase";
            Size = new System.Drawing.Size(840, 616);
            Controls.SetChildIndex(this.EvmTimeDomainGraph, 0);
            Controls.SetChildIndex(this._border, 0);
            ResumeLayout(false);

        }

		#region Event Connection
		/// <summary>
		/// Y parameters feed YScale_ValueChanged and X parameters feed XScale_ValueChanged; the
		/// Auto flags are not wired. The dirty marker is added only when present, because the
		/// parameterless constructor never looks it up.
		/// </summary>
		protected virtual void SetEventHandlers()
		{
			base.EventConnectionManager.Add(m_yScaleDiv, new EventHandler(this.YScale_ValueChanged));
			base.EventConnectionManager.Add(m_yScaleRef, new EventHandler(this.YScale_ValueChanged));
			base.EventConnectionManager.Add(m_yScaleRefPos, new EventHandler(this.YScale_ValueChanged));
			base.EventConnectionManager.Add(m_xScaleDiv, new EventHandler(this.XScale_ValueChanged));
			base.EventConnectionManager.Add(m_xScaleRef, new EventHandler(this.XScale_ValueChanged));
			base.EventConnectionManager.Add(m_xScaleRefPos, new EventHandler(this.XScale_ValueChanged));

			if (m_dirtyMarkerFlag != null)
			{
				base.EventConnectionManager.Add(
					m_dirtyMarkerFlag, 
					new EventHandler(this.OnDirtyMarkerFlag_ValueChanged));
			}
		}
		#endregion

		#region Private Update Fuctions
        private delegate void AdjustXRangeDel(
            DataDictionary data, IEnumParameter e, IDoubleParameter d1, IDoubleParameter d2, EvmTimeDomainGraph g);

        private delegate void AdjustYRangeDel(
            IEnumParameter e, IDoubleParameter d1, IDoubleParameter d2, EvmTimeDomainGraph g);

        private static object m_lock = new object();
        private static AdjustXRangeDel adjustXRange = new AdjustXRangeDel(AdjustXRange);

        private static AdjustYRangeDel adjustYRange = new AdjustYRangeDel(AdjustYRange);

        private static void AdjustYRange(
            IEnumParameter yScaleRefPos, 
            IDoubleParameter yScaleRef, 
            IDoubleParameter yScaleDiv, 
            EvmTimeDomainGraph evmGraph)
        {
            // The grid spans 10 divisions and ypos counts divisions below the reference. For
            // example, a position value of 0 with ref 0 and 5 per division gives ypos 10 and an
            // axis from -50 to 0, while a value of 10 gives 0 to 50.
            int ypos = 10 - (int)yScaleRefPos.Value;
            double yStart = yScaleRef.Value - ((double)ypos) * yScaleDiv.Value;
            double yEnd = yScaleRef.Value + ((double)(10 - ypos)) * yScaleDiv.Value;

            evmGraph.SetUpYRange(yStart, yEnd);
            evmGraph.YRef.Value = yScaleRef.Value;
        }

		private static void AdjustXRange(
            IDataDictionary m_data, 
            IEnumParameter xScaleRefPos, 
            IDoubleParameter xScaleRef, 
            IDoubleParameter xScaleDiv, 
            EvmTimeDomainGraph evmGraph)
		{
            // Here the position value counts divisions left of the reference directly, without the
            // 10 - n flip used for Y: value 0, ref 0 and 10 per division give 0 to 100.
            int xpos = (int)xScaleRefPos.Value;
            double xStart = xScaleRef.Value - ((double)xpos) * xScaleDiv.Value;
            double xEnd = xScaleRef.Value + ((double)(10 - xpos)) * xScaleDiv.Value;
			// For IS-95 reverse the plotted axis range is doubled (0 to 200 in that example),
			// while StartTime and StopTime keep the undoubled 0 to 100.
			bool is95Reverse = RhoCommon.IsIs95Reverse(m_data);
			if (is95Reverse == true)
			{
				evmGraph.SetUpXRange(2 * xStart, 2 * xEnd);
			}
			else
			{
                evmGraph.SetUpXRange(xStart, xEnd);
			}

            evmGraph.StartTime = xStart;
            evmGraph.StopTime = xEnd;
		}

        private delegate void TraceUpdated(double[] trace);
        #endregion

        #region Changed Event Handlers
        /// <summary>
        /// Hands the range update and redraw to ControlsHelper.SafeBeginInvoke on this control
        /// instead of running them on the thread that raised the change.
        /// </summary>
        protected virtual void YScale_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
                {
                    AdjustYRange(m_yScaleRefPos, m_yScaleRef, m_yScaleDiv, EvmTimeDomainGraph);
                    RefreshGraphs();
                });
        }

        /// <summary>
        /// Same pattern as the Y handler; AdjustXRange also needs m_data to test for IS-95 reverse.
        /// </summary>
        protected virtual void XScale_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
                {
                    AdjustXRange(m_data, m_xScaleRefPos, m_xScaleRef, m_xScaleDiv, EvmTimeDomainGraph);
                    RefreshGraphs();
                });
        }

		/// <summary>
		/// Only the marker's visibility changes, so the graph is invalidated without its children
		/// and without a data refresh.
		/// </summary>
		private void OnDirtyMarkerFlag_ValueChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(this, delegate
			{
				this.EvmTimeDomainGraph.DirtyMarker.Visible = m_dirtyMarkerFlag.Value;
				this.EvmTimeDomainGraph.Invalidate(false);
			});
		}
        #endregion

        #region Graph Result Updates

        /// <summary>
        /// Event-handler form that ignores sender and arguments and delegates to the parameterless
        /// overload.
        /// </summary>
        public virtual void OnResultsUpdated(object sender, EventArgs e)
        {
            OnResultsUpdated();
        }

        public virtual void OnResultsUpdated()
        {
            // The value is read on every call, so the graph shows whatever list the parameter
            // holds at that moment.
            DoUpdateTrace(m_trace.Value);
        }

        private void DoUpdateTrace(SAListValue<float> trace)
        {
            // A null value leaves the previous trace, its On state and the graph unchanged.
            if (trace != null)
            {
                // Writes the whole list into the first graph trace, passing its length for both
                // count arguments, then switches that trace on and refreshes only the data.
                EvmTimeDomainGraph.Traces[0].Update(0, 1, trace, trace.Length, trace.Length);

                EvmTimeDomainGraph.Traces[0].On = true;
                EvmTimeDomainGraph.Refresh(RefreshType.Data);
            }
        }

        /// <summary>
        /// Used after an axis change: refreshes the drawing first, then the data.
        /// </summary>
        private void RefreshGraphs()
        {
            EvmTimeDomainGraph.Refresh(RefreshType.Draw);
            EvmTimeDomainGraph.Refresh(RefreshType.Data);
        }
        #endregion

        #region Graph Initializers
		/// <summary>
		/// Derives both axes from the named reference positions rather than from the raw counts
		/// used by AdjustXRange and AdjustYRange, and holds a lock on the graph object while
		/// changing it.
		/// </summary>
		public virtual void InitializeTimeDomainGraph(string graphTitle, YUnitType yUnit)
		{
            lock (EvmTimeDomainGraph)
            {
                EvmTimeDomainGraph.Text = graphTitle;
                EvmTimeDomainGraph.Title = graphTitle;
                EvmTimeDomainGraph.Name = graphTitle;

                // Set up X
                #region change X per scale
                double xStartPosition = 0, xEndPosition = 0;
                XRefPosition xPositon = (XRefPosition)m_xScaleRefPos.Value;
                double xv = m_xScaleRef.Value;
                double xdiv = m_xScaleDiv.Value;
                // Each case spans 10 divisions: Left starts at the reference, Right ends at it,
                // and Center straddles it, so ref 0 with 1 per division gives -5 to 5 for Center.
                // Any other value leaves both ends at 0.
                switch (xPositon)
                {
                    case XRefPosition.Left:
                        xStartPosition = xv;
                        xEndPosition = xv + xdiv * 10;
                        break;
                    case XRefPosition.Center:
                        xStartPosition = xv - xdiv * 5;
                        xEndPosition = xv + xdiv * 5;
                        break;
                    case XRefPosition.Right:
                        xStartPosition = xv - xdiv * 10;
                        xEndPosition = xv;
                        break;
                    default:
                        break;
                }
                #endregion
                // Set up Y
                #region change Y per scale
                double yStartPosition = 0;
                double yEndPosition = 0;
                YRefPosition yPositon = (YRefPosition)m_yScaleRefPos.Value;
                double yRef = m_yScaleRef.Value;
                double yDiv = m_yScaleDiv.Value;
                // Bottom ends the range at the reference and Top starts it there: ref 0 with 10
                // per division gives -100 to 0 and 0 to 100, and Center gives -50 to 50. Other
                // values leave 0 to 0.
                switch (yPositon)
                {
                    case YRefPosition.Bottom:
                        yStartPosition = yRef - yDiv * 10;
                        yEndPosition = yRef;
                        break;
                    case YRefPosition.Center:
                        yStartPosition = yRef - yDiv * 5;
                        yEndPosition = yRef + yDiv * 5;
                        break;
                    case YRefPosition.Top:
                        yStartPosition = yRef;
                        yEndPosition = yRef + yDiv * 10;
                        break;

                    default:
                        break;
                }
                #endregion

				// As in AdjustXRange, IS-95 reverse doubles the plotted X range while StartTime
				// and StopTime keep the computed values.
				bool is95Reverse = RhoCommon.IsIs95Reverse(m_data);
				if (is95Reverse == true)
				{
					EvmTimeDomainGraph.SetUpXRange(2 * xStartPosition, 2 * xEndPosition );
				}
				else
				{
					EvmTimeDomainGraph.SetUpXRange(xStartPosition, xEndPosition);
				}

                EvmTimeDomainGraph.SetUpYRange(yStartPosition, yEndPosition);

                EvmTimeDomainGraph.StartTime = xStartPosition;
                EvmTimeDomainGraph.StopTime = xEndPosition;

                EvmTimeDomainGraph.TimeFormat = "F1";

                EvmTimeDomainGraph.YRef.UnitType = yUnit;
                EvmTimeDomainGraph.YRef.Value = yRef;

                // Only trace 0 is shown normally; trace 1 is put in variance mode but switched
                // off. CDraw draws blue filled squares of size 50.
                EvmTimeDomainGraph.Traces[0].DrawMode = TraceDrawMode.Normal;
                EvmTimeDomainGraph.Traces[1].DrawMode = TraceDrawMode.Variance;
                EvmTimeDomainGraph.Traces[1].On = false;
                EvmTimeDomainGraph.CDraw.SymType = SymbolDrawType.SymbolFilledSquare;
                EvmTimeDomainGraph.CDraw.SymColor = System.Drawing.Color.Blue;
                EvmTimeDomainGraph.CDraw.ShapeSize = 50;
            }
        }

        /// <summary>
        /// Empty hook that derived controls may override.
        /// </summary>
        public virtual void PrepareResources()
        {
        }

        public virtual void ReleaseResources()
        {
            // Frees the graph traces' resources; the graph control itself is not disposed here.
            m_EvmTimeDomainGraph.Traces.ReleaseResources();
        }
        #endregion


    }
	#endregion Class Definition
}
