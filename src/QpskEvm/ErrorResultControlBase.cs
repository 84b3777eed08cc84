/*
 * Shows one time-domain error trace on an EvmTimeDomainGraph and keeps the graph's axes in step
 * with scale parameters taken from the parent measurement's data dictionary. A subclass supplies
 * the InitParam, SetEvent and GetTrace delegates, and assigning ParentMeas runs them in that order
 * to load the scale parameters, hook events and fetch the trace parameter. Scale changes recompute
 * an axis range and refresh the graph inside delegates passed to ControlsHelper.SafeBeginInvoke.
 * OnResultsUpdated copies the trace values into a reused buffer and draws them on the first graph
 * trace. InitializeTimeDomainGraph reads the scale parameters, so they must be loaded before it is
 * called.
 */
namespace Agilent.SA.Measurements.QpskEvm
{
    using XRefPosition = Agilent.SA.Measurements.WcdmaEnums.XRefPosition;
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Windows.Threading;
	using Agilent.Common.Types;
	using Agilent.SA.Application;
	using Agilent.SA.Application.Controls;
	using Keysight.SA.Data;
	using Agilent.SA.Graph;
	using Agilent.SA.InstInterfaces;
	using Agilent.SA.Instrument;
	using Agilent.SA.Instrument.Shared.Utils;
	using Agilent.SA.Measurements.PxiQpskEnums;
	using Agilent.SA.Measurements.WcdmaController;
	using Agilent.SA.Measurements.WcdmaEnums;
	using YRefPosition = Agilent.SA.Measurements.WcdmaEnums.YRefPosition;
	using Agilent.SA.Measurements.WcdmaModel;
	using Agilent.SA.Measurements.WcdmaModel.Metadata;
	using Agilent.SA.Presentation.Controls;
	using Agilent.SA.Types;
	using Agilent.SA.Utils;
	using Agilent.SA.Vsa.LTE.ObjectModel;
	using Agilent.SA.WcdmaPresCommon;
	using Agilent.SA.Vsa;
	using Agilent.Common.MemoryManager;

	[DesignerCategory("")]
	public abstract class ErrorResultControlBase : ResultControl
	{
		#region Class Members

		#region Class
		/// <summary>
		/// Called last by the ParentMeas setter to fill m_trace, which OnResultsUpdated reads
		/// without a null check; the constructor taking a measurement sets the field directly and
		/// never calls it.
		/// </summary>
		protected Func<SAListParameter<Double>> GetTrace ;
		/// <summary>
		/// Called first when ParentMeas is set to a non-null value, after m_data has been
		/// refreshed. The scale parameter fields are never assigned in this class, yet
		/// InitializeTimeDomainGraph and SetEventHandlers read them.
		/// </summary>
		protected Action InitParam;
		/// <summary>
		/// Called between InitParam and GetTrace by the ParentMeas setter, so it runs after the
		/// parameters are loaded; a null delegate is skipped.
		/// </summary>
		protected Action SetEvent;
		#endregion

		#region Private
		private System.ComponentModel.IContainer components;
		private IEvmMeasurement m_ParentMeas;
		private IEvmViewContainer m_ParentDisplay;
		#endregion

		#region Protected
		protected IDataDictionary m_data;

		protected IDoubleParameter m_yScaleDiv;
		protected IDoubleParameter m_yScaleRef;
		protected IEnumParameter m_yScaleRefPos;
		protected IBooleanParameter m_yScaleAuto;

		protected IDoubleParameter m_xScaleDiv;
		protected IDoubleParameter m_xScaleRef;
		protected IEnumParameter m_xScaleRefPos;
		protected IBooleanParameter m_xScaleAuto;

		protected SAListParameter<Double> m_trace;

		/// <summary>
		/// SetEventHandlers subscribes to this flag only when it is non-null, while the scale
		/// parameters are subscribed without a check.
		/// </summary>
		protected IBooleanParameter m_dirtyMarkerFlag;
		#endregion

		#region Public
		private EvmTimeDomainGraph m_EvmTimeDomainGraph;

		public EvmTimeDomainGraph EvmTimeDomainGraph
		{
			get {return m_EvmTimeDomainGraph;}
			set {m_EvmTimeDomainGraph = value;}
		}
		#endregion
		#endregion

		#region Constructors
		public ErrorResultControlBase()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
			// InitializeComponent has already created the graph through the property, so
			// DefaultGraph receives that instance rather than null.
			this.DefaultGraph = m_EvmTimeDomainGraph;
		}

		public ErrorResultControlBase(IEvmMeasurement parent, IEvmViewContainer display)
		{
			InitializeComponent();
			m_ParentMeas = parent;
			m_ParentDisplay = display;

			// The measurement must implement IDataContainer or the cast throws. The field is set
			// directly here, not through ParentMeas, so none of the subclass delegates run.
			m_data = ((IDataContainer)ParentMeas).DataDictionary;
			m_dirtyMarkerFlag = m_data.SafeGet<IBooleanParameter> ("DirtyMarker");

            this.DefaultGraph = m_EvmTimeDomainGraph;
        }
		#endregion

		#region Public Methods
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}

				// The graph is nulled after disposal, so a later ReleaseResources call skips it
				// through its null check.
				if(m_EvmTimeDomainGraph != null)
				{
					m_EvmTimeDomainGraph.Dispose();
					m_EvmTimeDomainGraph = null;
				}
				
				m_ParentDisplay = null;
			}
			base.Dispose( disposing );
		}
		
		public virtual void OnResultsUpdated(object sender, EventArgs e)
		{
			OnResultsUpdated();
		}

        public virtual void OnResultsUpdated()
        {
            // The buffer is passed by reference so Copy can replace it. After ReleaseResources it
            // goes in as null.
            m_trace.Value.Copy(ref m_traceArray);
            DoUpdateTrace(m_traceArray);
        }

	    void DoUpdateTrace(SpannedArray<Single> trace)
	    {
            // A null buffer leaves the graph untouched. Otherwise the whole buffer goes into trace
            // 0, its length passed for both counts, and then the trace is switched on and the
            // graph is force-redrawn.
            if (trace != null)
            {
                m_EvmTimeDomainGraph.Traces[0].Update(0, 1, trace, trace.Length, trace.Length);
                m_EvmTimeDomainGraph.Traces[0].On = true;
                m_EvmTimeDomainGraph.Refresh(RefreshType.RefreshType_Forced);
            }
        }

        private void RefreshGraphs()
        {
            EvmTimeDomainGraph.Refresh(RefreshType.RefreshType_Traces);
            EvmTimeDomainGraph.Refresh(RefreshType.RefreshType_Forced);
        }

        
        private static object m_lock = new object();

        public virtual void InitializeTimeDomainGraph(string graphTitle, YUnitType yUnit)
        {
            // Locks the graph instance itself, so two calls on the same control cannot set up the
            // graph at the same time.
            lock (this.EvmTimeDomainGraph)
            {
                this.EvmTimeDomainGraph.Text = graphTitle;
                this.EvmTimeDomainGraph.Title = graphTitle;
                this.EvmTimeDomainGraph.Name = graphTitle;

                double xMin = 0.0;
                double xMax = 0.0;
                double yMin = 0.0;
                double yMax = 0.0;

                XRefPosition xRefPos = (XRefPosition)m_xScaleRefPos.Value;
                double xRef = m_xScaleRef.Value;
                double xScaleDiv = m_xScaleDiv.Value;
                // A full axis always spans ten divisions. For example, Left with ref 0 and 10 per
                // division gives 0..100, and Center with ref 50 gives 0..100. A value matching no
                // case leaves both limits at 0.
                switch (xRefPos)
                {
                    case XRefPosition.Left:
                        xMin = xRef;
                        xMax = xRef + xScaleDiv * 10.0;
                        break;
                    case XRefPosition.Center:
                        xMin = xRef - xScaleDiv * 5.0;
                        xMax = xRef + xScaleDiv * 5.0;
                        break;
                    case XRefPosition.Right:
                        xMin = xRef - xScaleDiv * 10.0;
                        xMax = xRef;
                        break;
                }

                YRefPosition yRefPos = (YRefPosition)m_yScaleRefPos.Value;
                double yRef = m_yScaleRef.Value;
                double yScaleDiv = m_yScaleDiv.Value;

                // For example, ref 0 with 10 per division gives -100..0 for Bottom and 0..100 for
                // Top. An unmatched value leaves the range 0..0.
                switch (yRefPos)
                {
                    case YRefPosition.Bottom:
                        yMin = yRef - yScaleDiv * 10.0;
                        yMax = yRef;
                        break;
                    case YRefPosition.Center:
                        yMin = yRef - yScaleDiv * 5.0;
                        yMax = yRef + yScaleDiv * 5.0;
                        break;
                    case YRefPosition.Top:
                        yMin = yRef;
                        yMax = yRef + yScaleDiv * 10.0;
                        break;
                }
                // StartTime and StopTime mirror the X range, as AdjustXRange also does on later
                // scale changes.
                this.EvmTimeDomainGraph.SetUpXRange(xMin, xMax);
                this.EvmTimeDomainGraph.SetUpYRange(yMin, yMax);
                this.EvmTimeDomainGraph.StartTime = xMin;
                this.EvmTimeDomainGraph.StopTime = xMax;

                this.EvmTimeDomainGraph.YRef.UnitType = yUnit;
                this.EvmTimeDomainGraph.YRef.Value = yRef;

                //the first vector trace uses VectorTraceDrawMode_DrawLinesandPoints
                this.EvmTimeDomainGraph.Traces[0].DrawMode = TraceDrawMode.VectorTraceDrawMode_DrawLinesandPoints;
                //hide the dirty trace
                this.EvmTimeDomainGraph.Traces[1].DrawMode = TraceDrawMode.SpectrumTraceDrawMode_PointSpectrum;
                this.EvmTimeDomainGraph.Traces[1].On = false;

                //draw Time Points to a circle
                this.EvmTimeDomainGraph.CDraw.SymType = DrawEngine.SymbolDrawType.SymbolDrawType_DrawCircle;
                this.EvmTimeDomainGraph.CDraw.SymColor = System.Drawing.Color.Blue;
                this.EvmTimeDomainGraph.CDraw.ShapeSize = 50;

            }
        }

        /// <summary>
        /// An empty hook that subclasses may override; the base class allocates nothing here.
        /// </summary>
        public virtual void PrepareResources()
		{
            
		}

        public virtual void ReleaseResources()
        {
            // Dropping the buffer means the next OnResultsUpdated passes a null reference to Copy.
            m_traceArray = null;
            if (this.EvmTimeDomainGraph != null)
            {
                this.EvmTimeDomainGraph.Traces.ReleaseResources();
            }
        }

	#endregion

		#region Properties
		public IEvmMeasurement ParentMeas
		{
			get
			{
				return m_ParentMeas;
			}
			set
			{
				m_ParentMeas = value;

    			// Assigning null only stores it. m_data and m_trace keep the previous
    			// measurement's values, and no delegate runs.
    			if (m_ParentMeas != null)
    			{
     				m_data = ((IDataContainer)m_ParentMeas).DataDictionary;
                    if (InitParam != null)
                    {
                        InitParam();
                    }

                    if (SetEvent != null)
                    {
                        SetEvent();
                    }
                    if (GetTrace != null)
                    {
                        m_trace = GetTrace();
                    }

    			}
			}
		}

		public IEvmViewContainer ParentDisplay
		{
			get
			{
				return m_ParentDisplay;
			}
			set
			{
				m_ParentDisplay = value;
			}
  		
		}
		#endregion

		#region Non-customerFacing Methods
		#region UI things
		#region Initialization
		private void InitializeComponent()
		{
            this.EvmTimeDomainGraph = new EvmTimeDomainGraph();
            this.SuspendLayout();
            // 
            // this._border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(840, 616);
            // 
            // m_EvmTimeDomainGraph
            // 
            this.EvmTimeDomainGraph.AllowDrop = true;
            this.EvmTimeDomainGraph.AnnIsLinesTopAuto = true;
            this.EvmTimeDomainGraph.AnnotationOn = true;
            this.EvmTimeDomainGraph.AnnXColor = System.Drawing.Color.White;
            this.EvmTimeDomainGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.NumberType_Float;
            this.EvmTimeDomainGraph.AnnXTitle = "";
            this.EvmTimeDomainGraph.AnnXVisible = false;
            this.EvmTimeDomainGraph.AnnXYIsForeColor = true;
            this.EvmTimeDomainGraph.AnnYColor = System.Drawing.Color.White;
            this.EvmTimeDomainGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.NumberType_Float;
            this.EvmTimeDomainGraph.AnnYTitle = "";
            this.EvmTimeDomainGraph.AnnYVisible = false;
            this.EvmTimeDomainGraph.BackColor = System.Drawing.Color.Black;
            this.EvmTimeDomainGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.BorderType_NoBorder;
            this.EvmTimeDomainGraph.DataAsStrings = new string[] {
        ""};
            this.EvmTimeDomainGraph.DataCount = 6;
            this.EvmTimeDomainGraph.DataXUnit = "";
            this.EvmTimeDomainGraph.DataYUnit = "";
            this.EvmTimeDomainGraph.DebugMask = 0;
            this.EvmTimeDomainGraph.DebugName = "";
            this.EvmTimeDomainGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.EvmTimeDomainGraph.DrawAltColor = System.Drawing.Color.Yellow;
            this.EvmTimeDomainGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.BarDrawType_NoDrawBar;
            this.EvmTimeDomainGraph.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.EvmTimeDomainGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.GraphDrawType_DrawDots;
            this.EvmTimeDomainGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.DrawLimitType_NoDrawLimit;
            this.EvmTimeDomainGraph.DrawLineWidth = 0;
            this.EvmTimeDomainGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.PointDrawType_DrawDot;
            this.EvmTimeDomainGraph.DrawShapeSize = 180;
            this.EvmTimeDomainGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.ShapeDrawType_FilledCircle;
            this.EvmTimeDomainGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.EvmTimeDomainGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.StateType_FilledCircle;
            this.EvmTimeDomainGraph.DrawSymPilotSize = 15F;
            this.EvmTimeDomainGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.StateType_FilledCircle;
            this.EvmTimeDomainGraph.DrawSymStateSize = 15F;
            this.EvmTimeDomainGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.SymbolDrawType_FilledCircle;
            this.EvmTimeDomainGraph.GraticuleOn = true;
            this.EvmTimeDomainGraph.GridBackColor = System.Drawing.Color.Black;
            this.EvmTimeDomainGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.EvmTimeDomainGraph.GridBorderLineWidth = 2F;
            this.EvmTimeDomainGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.BorderType_NoBorder;
            this.EvmTimeDomainGraph.GridColor = System.Drawing.Color.Gray;
            this.EvmTimeDomainGraph.GridLineWidth = 1F;
            this.EvmTimeDomainGraph.GridText = new string[] {
        ""};
            this.EvmTimeDomainGraph.GridVisible = true;
            this.EvmTimeDomainGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.GridDrawType_Solid;
            this.EvmTimeDomainGraph.GridXMaxDecades = 10D;
            this.EvmTimeDomainGraph.GridXTicks = ((short)(10));
            this.EvmTimeDomainGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.GridDrawType_Solid;
            this.EvmTimeDomainGraph.GridYTicks = ((short)(10));
            this.EvmTimeDomainGraph.IsChanged = false;
            this.EvmTimeDomainGraph.IsCustomerMarker = false;
            this.EvmTimeDomainGraph.IsRefreshOnChanged = true;
            this.EvmTimeDomainGraph.Location = new System.Drawing.Point(0, 0);
            this.EvmTimeDomainGraph.MkrColor = System.Drawing.Color.Red;
            this.EvmTimeDomainGraph.MkrIsOnDataPoint = true;
            this.EvmTimeDomainGraph.MkrsCount = 0;
            this.EvmTimeDomainGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.MkrShapeType_Triangle;
            this.EvmTimeDomainGraph.MkrsIsAnnotVisible = true;
            this.EvmTimeDomainGraph.MkrsIsCustom = true;
            this.EvmTimeDomainGraph.MkrsIsKeyEnable = true;
            this.EvmTimeDomainGraph.MkrsIsMouseEnable = true;
            this.EvmTimeDomainGraph.MkrsLineWidth = 0F;
            this.EvmTimeDomainGraph.MkrVisible = false;
            this.EvmTimeDomainGraph.Name = "EvmTimeDomainGraph";
            this.EvmTimeDomainGraph.NumHDisplayLines = 2;
            this.EvmTimeDomainGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.XCoordType_Linear;
            this.EvmTimeDomainGraph.SclXDataMax = 10000000D;
            this.EvmTimeDomainGraph.SclXDataMin = 1000000D;
            this.EvmTimeDomainGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.XAxisType_Rectangular;
            this.EvmTimeDomainGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.YCoordType_Linear;
            this.EvmTimeDomainGraph.SclYMax = 0D;
            this.EvmTimeDomainGraph.SclYMin = -120D;
            this.EvmTimeDomainGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.YAxisType_InnerLinear;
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
		#endregion
		#endregion

		#region GraphSetup

        private static System.Action<IEnumParameter, IDoubleParameter, IDoubleParameter, EvmTimeDomainGraph>
            adjustXRange = AdjustXRange,
            adjustYRange = AdjustYRange;

        protected virtual void SetEventHandlers()
        {
     		// Each axis has one handler shared by its three parameters, so a change to any of them
     		// recomputes that whole axis range.
     		EventHandler yRangeHandler = new EventHandler(YScale_ValueChanged);
            EventConnectionManager.Add(m_yScaleDiv, yRangeHandler);
            EventConnectionManager.Add(m_yScaleRef, yRangeHandler);
            EventConnectionManager.Add(m_yScaleRefPos, yRangeHandler);

            EventHandler xRangeHandler = new EventHandler(XScale_ValueChanged);
            EventConnectionManager.Add(m_xScaleDiv, xRangeHandler);
            EventConnectionManager.Add(m_xScaleRef, xRangeHandler);
            EventConnectionManager.Add(m_xScaleRefPos, xRangeHandler);

            if (null != m_dirtyMarkerFlag)
            {
                EventConnectionManager.Add(m_dirtyMarkerFlag, OnDirtyMarkerFlag_ValueChanged);
            }
        }

		private static void AdjustYRange( IEnumParameter yScaleRefPos,
		                                  IDoubleParameter yScaleRef,
		                                  IDoubleParameter yScaleDiv,
			                              EvmTimeDomainGraph evmGraph )
		{
			// The range always spans 10 divisions, with factor divisions below the reference. For
			// example, if the position casts to 5, ref 0 and 10 per division give factor 5 and a
			// range of -50..50; a position casting to 10 gives factor 0 and ref..ref+100.
			int factor = 10 - (int) yScaleRefPos.Value;
			double yMin = yScaleRef.Value - factor*yScaleDiv.Value;
        	double yMax = yScaleRef.Value + (10 - factor)*yScaleDiv.Value;
			evmGraph.SetUpYRange(yMin,yMax);
			evmGraph.YRef.Value = yScaleRef.Value;
		}

		private static void AdjustXRange( IEnumParameter xScaleRefPos,
		                                  IDoubleParameter xScaleRef,
		                                  IDoubleParameter xScaleDiv,
		                                  EvmTimeDomainGraph evmGraph )
		{
		    // get reference Position
		    int factor = (int)xScaleRefPos.Value;
		    // Here the position's integer value is the number of divisions left of the reference.
		    // For example, 0 with ref 2 and 1 per division gives 2..12, and 10 gives -8..2.
		    double xMin = xScaleRef.Value - factor*xScaleDiv.Value;
        	double xMax = xScaleRef.Value + (10 - factor)*xScaleDiv.Value;
        	evmGraph.SetUpXRange(xMin,xMax);
		    evmGraph.StartTime = xMin;
    		evmGraph.StopTime = xMax;
		}

		protected virtual void YScale_ValueChanged(object sender, EventArgs e)
		{
			// set Y range
		    ControlsHelper.SafeBeginInvoke( this, 
                    () => {   AdjustYRange( m_yScaleRefPos, m_yScaleRef, m_yScaleDiv, EvmTimeDomainGraph );
			            	RefreshGraphs();
				            }
			                    );
		}

        protected virtual void XScale_ValueChanged( object sender, EventArgs e)
		{
			// set X range
		    ControlsHelper.SafeBeginInvoke( this, 
                        () => {   AdjustXRange(m_xScaleRefPos, m_xScaleRef, m_xScaleDiv, EvmTimeDomainGraph);
                                RefreshGraphs();
                        } );
		}

        private void OnDirtyMarkerFlag_ValueChanged(object sender, EventArgs e) 
		{
            // Invalidate(false) repaints only the graph and not its child controls, which is
            // enough to show or hide the dirty marker.
            ControlsHelper.SafeBeginInvoke(this,
                () =>
                {
                    EvmTimeDomainGraph.DirtyMarker.Visible = m_dirtyMarkerFlag.Value;
                    EvmTimeDomainGraph.Invalidate(false);
                }     
            );
        }
        #endregion

		#region Trace Things

		/// <summary>
		/// Reused between updates through Copy's ref parameter, and released by ReleaseResources.
		/// </summary>
		SpannedArray<Single> m_traceArray;
		#endregion

		#endregion
        
    }
}
