using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Graph.DrawEngine.Custom;
using Agilent.SA.Instrument.Shared.Utils;
using Agilent.SA.PlatformDatabase;
using Agilent.SA.PlatformDatabase.Representations.PropertyEditor;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.SA.FrameworkCore;
using Agilent.Common.MemoryManager;
using Agilent.SA.Measurements;

namespace Agilent.SA.Measurements.DigitalCATVEvmMeasurement
{
	/// <summary>
	/// Base class for Result Control used in Digital CATV EVM measurement
	/// </summary>
	[DesignerCategory("")]
	public abstract class ErrorResultControlBase: ResultControl
	{
		private static readonly object m_lock = new object();

		// This is a object use to get trace result
		protected delegate SAListParameter<float> GetTraceDelegate();


		/// <summary>
		/// Get trace delegate
		/// </summary>
		protected GetTraceDelegate GetTrace;

		/// <summary>
		/// A delegate that a derived class can use to specify a method for initializing its measurement parameters.
		/// </summary>
		protected InitializeDispParamDel InitParam;

		/// <summary>
		/// A delegate that a derived class can use to specify a method for initializing its measurement parameters.
		/// </summary>
		protected delegate void InitializeDispParamDel();

		/// <summary>
		/// A delegate that a derived class can use to specify a method for setting result event handlers.
		/// </summary>
		protected InitializeDispParamDel SetEvent;

		/// <summary>
		/// Designer components.
		/// </summary>
		private IContainer components;

		/// <summary>
		/// Parent Measurement
		/// </summary>
		private DigitalCATVEvmMeasurement m_ParentMeas;
		
		/// <summary>
		/// Parent Display
		/// </summary>
		private DigitalCATVEvmViewContainer m_ParentDisplay;

		/// <summary>
		/// Data dictionary that contains all parameters.
		/// </summary>
		protected IDataDictionary m_data = null;

		#region Parameters

		/// <summary>
		/// The m_yScaleDiv parameter
		/// </summary>
		protected IDoubleParameter m_yScaleDiv = null;

		/// <summary>
		/// The m_yScaleRef parameter
		/// </summary>
		protected IDoubleParameter m_yScaleRef = null;

		/// <summary>
		/// The m_yScaleRefPos parameter
		/// </summary>
		protected IEnumParameter m_yScaleRefPos = null;

		/// <summary>
		/// The m_yScaleAuto parameter
		/// </summary>
		protected IBooleanParameter m_yScaleAuto = null;

		/// <summary>
		/// The m_xScaleDiv parameter
		/// </summary>
		protected IIntParameter m_xScaleDiv = null;

		/// <summary>
		/// The m_xScaleRef parameter
		/// </summary>
		protected IIntParameter m_xScaleRef = null;

		/// <summary>
		/// The m_xScaleRefPos parameter
		/// </summary>
		protected IEnumParameter m_xScaleRefPos = null;

		/// <summary>
		/// The m_xScaleAuto parameter
		/// </summary>
		protected IBooleanParameter m_xScaleAuto = null;

		/// <summary>
		/// The m_PointsPerChip parameter
		/// </summary>
		protected IIntParameter m_PointsPerChip = null;

		/// <summary>
		/// The pointer of the trace
		/// </summary>
		protected SAListParameter<float> m_trace;

		/// <summary>
		/// The m_dirtyMarkerFlag parameter
		/// </summary>
		protected IBooleanParameter m_dirtyMarkerFlag = null;

		#endregion

		/// <summary>
		/// Error Magnitude Graph
		/// </summary>
		private EvmTimeDomainGraph m_EvmTimeDomainGraph;

		/// <summary>
		/// Error Graph
		/// </summary>
		public EvmTimeDomainGraph EvmTimeDomainGraph
		{
			get { return m_EvmTimeDomainGraph; }
			set { m_EvmTimeDomainGraph = value; }
		}

		#region Constructors

		/// <summary>
		/// Default constructor.
		/// </summary>
		public ErrorResultControlBase()
		{
			InitializeComponent();
			// InitializeComponent must run first, because it creates the graph that becomes the
			// default graph.
			DefaultGraph = m_EvmTimeDomainGraph;
		}

		/// <summary>
		/// Used for parameter check during creation time.
		/// </summary>
		/// <param name="parent"></param>
		/// <param name="display"></param>
		public ErrorResultControlBase(DigitalCATVEvmMeasurement parent, DigitalCATVEvmViewContainer display)
		{
			InitializeComponent();
			m_ParentMeas = parent;
			m_ParentDisplay = display;
			m_data = ParentMeas.DataDictionary;
			// The flag is read directly here because this constructor assigns the measurement
			// field without going through the ParentMeas setter. InitParam, SetEvent and GetTrace
			// therefore do not run in this constructor.
			m_dirtyMarkerFlag = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
			DefaultGraph = m_EvmTimeDomainGraph;
		}

		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{

			this.EvmTimeDomainGraph = new EvmTimeDomainGraph();
			this.SuspendLayout();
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
			this.EvmTimeDomainGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Auto;
			this.EvmTimeDomainGraph.AnnXTitle = "";
			this.EvmTimeDomainGraph.AnnXVisible = false;
			this.EvmTimeDomainGraph.AnnXYIsForeColor = true;
			this.EvmTimeDomainGraph.AnnYColor = System.Drawing.Color.White;
			this.EvmTimeDomainGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Auto;
			this.EvmTimeDomainGraph.AnnYTitle = "";
			this.EvmTimeDomainGraph.AnnYVisible = false;
			this.EvmTimeDomainGraph.BackColor = System.Drawing.Color.Black;
			this.EvmTimeDomainGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.outset;
			this.EvmTimeDomainGraph.DataAsStrings = new string[] {
        ""};
			this.EvmTimeDomainGraph.DataCount = 6;
			this.EvmTimeDomainGraph.DataXUnit = "";
			this.EvmTimeDomainGraph.DataYUnit = "";
			this.EvmTimeDomainGraph.DebugMask = 0;
			this.EvmTimeDomainGraph.DebugName = "";
			this.EvmTimeDomainGraph.Dock = System.Windows.Forms.DockStyle.Fill;
			this.EvmTimeDomainGraph.DrawAltColor = System.Drawing.Color.Yellow;
			this.EvmTimeDomainGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.BarNone;
			this.EvmTimeDomainGraph.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
			this.EvmTimeDomainGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.Line;
			this.EvmTimeDomainGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.None;
			this.EvmTimeDomainGraph.DrawLineWidth = 0F;
			this.EvmTimeDomainGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.cross;
			this.EvmTimeDomainGraph.DrawShapeSize = 180;
			this.EvmTimeDomainGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.square;
			this.EvmTimeDomainGraph.DrawSymColor = System.Drawing.Color.Lime;
			this.EvmTimeDomainGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.at;
			this.EvmTimeDomainGraph.DrawSymPilotSize = 15F;
			this.EvmTimeDomainGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.at;
			this.EvmTimeDomainGraph.DrawSymStateSize = 15F;
			this.EvmTimeDomainGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.fequalsf;
			this.EvmTimeDomainGraph.GraticuleOn = true;
			this.EvmTimeDomainGraph.GridBackColor = System.Drawing.Color.Black;
			this.EvmTimeDomainGraph.GridBorderColor = System.Drawing.Color.Gray;
			this.EvmTimeDomainGraph.GridBorderLineWidth = 2F;
			this.EvmTimeDomainGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.outset;
			this.EvmTimeDomainGraph.GridColor = System.Drawing.Color.Gray;
			this.EvmTimeDomainGraph.GridLineWidth = 1F;
			this.EvmTimeDomainGraph.GridText = new string[] {
        ""};
			this.EvmTimeDomainGraph.GridVisible = true;
			this.EvmTimeDomainGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Auto;
			this.EvmTimeDomainGraph.GridXMaxDecades = 10;
			this.EvmTimeDomainGraph.GridXTicks = ((short)(10));
			this.EvmTimeDomainGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Auto;
			this.EvmTimeDomainGraph.GridYTicks = ((short)(10));
			this.EvmTimeDomainGraph.IsChanged = false;
			this.EvmTimeDomainGraph.IsCustomerMarker = false;
			this.EvmTimeDomainGraph.IsRefreshOnChanged = true;
			this.EvmTimeDomainGraph.Location = new System.Drawing.Point(0, 0);
			this.EvmTimeDomainGraph.MkrColor = System.Drawing.Color.Red;
			this.EvmTimeDomainGraph.MkrIsOnDataPoint = true;
			this.EvmTimeDomainGraph.MkrsCount = 0;
			this.EvmTimeDomainGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.Triangle;
			this.EvmTimeDomainGraph.MkrsIsAnnotVisible = true;
			this.EvmTimeDomainGraph.MkrsIsCustom = true;
			this.EvmTimeDomainGraph.MkrsIsKeyEnable = true;
			this.EvmTimeDomainGraph.MkrsIsMouseEnable = true;
			this.EvmTimeDomainGraph.MkrsLineWidth = 0F;
			this.EvmTimeDomainGraph.MkrVisible = false;
			this.EvmTimeDomainGraph.Name = "EvmTimeDomainGraph";
			this.EvmTimeDomainGraph.NumHDisplayLines = 2;
			this.EvmTimeDomainGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.linear;
			this.EvmTimeDomainGraph.SclXDataMax = 10000000;
			this.EvmTimeDomainGraph.SclXDataMin = 1000000;
			this.EvmTimeDomainGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.XBitmap;
			this.EvmTimeDomainGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.linear;
			this.EvmTimeDomainGraph.SclYMax = 0;
			this.EvmTimeDomainGraph.SclYMin = -120;
			this.EvmTimeDomainGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.YBitmap;
			this.EvmTimeDomainGraph.SelectedMarker = 1;
			this.EvmTimeDomainGraph.SelectedTrace = 1;
			this.EvmTimeDomainGraph.Size = new System.Drawing.Size(840, 616);
			this.EvmTimeDomainGraph.StartTime = 0;
			this.EvmTimeDomainGraph.StopTime = 0;
			this.EvmTimeDomainGraph.StopTime = 0;
			this.EvmTimeDomainGraph.StartStopTimeUnit = "symbol";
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

		/// <summary>
		/// Set measurement result event handlers.
		/// </summary>
		protected virtual void SetEventHandlers()
		{
			// Every scale parameter must be non-null here. InitParam is expected to have filled
			// them before this runs.
			EventConnectionManager.Add(m_yScaleDiv, new EventHandler(YScale_ValueChanged));
			EventConnectionManager.Add(m_yScaleRef, new EventHandler(YScale_ValueChanged));
			EventConnectionManager.Add(m_yScaleRefPos, new EventHandler(YScale_ValueChanged));
			EventConnectionManager.Add(m_xScaleDiv, new EventHandler(XScale_ValueChanged));
			EventConnectionManager.Add(m_xScaleRef, new EventHandler(XScale_ValueChanged));
			EventConnectionManager.Add(m_xScaleRefPos, new EventHandler(XScale_ValueChanged));

			// The dirty-marker parameter is optional, since SafeGet may return null when the
			// dictionary lacks it.
			if (m_dirtyMarkerFlag != null)
			{
				EventConnectionManager.Add(m_dirtyMarkerFlag, new EventHandler(OnDirtyMarkerFlag_ValueChanged));
			}
		}

		#region Adjust Scale Event Handlers

		private static void AdjustYRange(IEnumParameter yScaleRefPos, IDoubleParameter yScaleRef, IDoubleParameter yScaleDiv, EvmTimeDomainGraph evmGraph)
		{
			//DB YScale
			int refPos = 10 - (int)yScaleRefPos.Value;
			double yMin = yScaleRef.Value - refPos * yScaleDiv.Value;
			double yMax = yScaleRef.Value + (10 - refPos) * yScaleDiv.Value;

			evmGraph.SetUpYRange(yMin, yMax);
			evmGraph.YRef.Value = (double)yScaleRef.Value;
		}

		private static void AdjustXRange(IEnumParameter xScaleRefPos, IIntParameter xScaleRef, IIntParameter xScaleDiv, EvmTimeDomainGraph evmGraph)
		{
			// X reference position is taken as divisions from the left edge over a ten-division
			// axis. Example: position 5, Ref 100 and Div 20 give a range of 0 to 200.
			int xRefPosition = (int)xScaleRefPos.Value;
			double xMin = xScaleRef.Value - (xRefPosition * xScaleDiv.Value);
			double xMax = xScaleRef.Value + ((10 - xRefPosition) * xScaleDiv.Value);
			
			evmGraph.SetUpXRange(xMin, xMax);
			// StartTime and StopTime must follow the axis range, or the symbol annotation
			// disagrees with the plotted span.
			evmGraph.StartTime = xMin;
			evmGraph.StopTime = xMax;
		}

		/// <summary>
		/// Update the Y axis range after a Y scale parameter changed
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void YScale_ValueChanged(object sender, EventArgs e)
		{
			// Parameter events can arrive off the UI thread, so the graph is only touched through
			// a marshalled call.
			this.SafeBeginInvoke(
				(MethodInvoker)delegate
			{
				AdjustYRange(m_yScaleRefPos, m_yScaleRef, m_yScaleDiv, EvmTimeDomainGraph);
				RefreshGraphs();
			});
		}

		/// <summary>
		/// Update the X axis range after an X scale parameter changed
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void XScale_ValueChanged(object sender, EventArgs e)
		{
			this.SafeBeginInvoke(
				(MethodInvoker)delegate
			{
				AdjustXRange(m_xScaleRefPos, m_xScaleRef, m_xScaleDiv, EvmTimeDomainGraph);
				RefreshGraphs();
			});
		}

		#endregion

		/// <summary>
		/// Sets the value of the dirtyMarker Annotation visibility
		/// </summary>
		private void OnDirtyMarkerFlag_ValueChanged(object sender, EventArgs e)
		{
			// The marker visibility is read inside the UI call, so it takes the flag value at the
			// time the call runs.
			this.SafeBeginInvoke((MethodInvoker) delegate
				{
					EvmTimeDomainGraph.DirtyMarker.Visible = m_dirtyMarkerFlag.Value;
					EvmTimeDomainGraph.Invalidate(false);
				});
		}

		public virtual void OnResultsUpdated(object sender, EventArgs e)
		{
			OnResultsUpdated();
		}

		/// <summary>
		/// Plot all graphs with the measured result
		/// </summary>
		public virtual void OnResultsUpdated()
		{
			//copy trace data to float array
			ListValueUtil.Copy<float, float>(m_trace.Value, ref m_traceArray);
			// Each update draws from m_traceArray, which is reused across updates and reset by
			// ReleaseResources.
			DoUpdateTrace(m_traceArray);
		
			// Y scaling runs after the trace update because auto scale reads the range derived
			// from the new data.
			ScaleY();
			ScaleX();
		}


		/// <summary>
		/// Update error vector magnitude trace
		/// </summary>
		/// <param name="trace"></param>
		private void DoUpdateTrace(SpannedArray<float> trace)
		{
			if (trace != null)
			{
				// Trace 0 is replaced with the whole buffer. A null buffer leaves the previous
				// plot in place.
				EvmTimeDomainGraph.Traces[0].Update(0, 1, trace, trace.Length, trace.Length);
				EvmTimeDomainGraph.Traces[0].On = true;
				EvmTimeDomainGraph.Refresh(RefreshType.Graph); ;
			}
		}

		/// <summary>
		/// RefreshGraphs this diagram.
		/// </summary>
		private void RefreshGraphs()
		{
			// The bitmap is refreshed before the graph, so that the axis drawing takes the new
			// range before the trace is redrawn.
			EvmTimeDomainGraph.Refresh(RefreshType.Bitmap);
			EvmTimeDomainGraph.Refresh(RefreshType.Graph);
		}

		/// <summary>
		/// Scale Y in given graph.
		/// </summary>
		private void ScaleY()
		{
			// In auto mode the graph picks its own Y range, and that range is then written back to
			// the scale parameters.
			if (m_yScaleAuto.Value == true)
			{
				//Set to auto
				EvmTimeDomainGraph.CScale.YStyle = Agilent.SA.Graph.DrawEngine.YAxisType.YBitmapAutoScale;
				// Redraw with the auto-scale style first, so that CScale.YMax and YMin hold the
				// auto-scaled range before they are read.
				EvmTimeDomainGraph.Refresh(RefreshType.Graph);
				EvmTimeDomainGraph.Refresh(RefreshType.Bitmap);

				double yMax = EvmTimeDomainGraph.CScale.YMax;
				double yMin = EvmTimeDomainGraph.CScale.YMin;

				EvmTimeDomainGraph.SetUpYRange(yMin, yMax);

				DBRefPosition yPos = (DBRefPosition)m_yScaleRefPos.Value;
				// Detach the handler before writing the scale back, so that setting Ref and Div
				// here does not raise YScale_ValueChanged and queue a second Y range update over
				// the auto-scaled one.
				m_yScaleRef.AfterValueChanged -= YScale_ValueChanged;
				m_yScaleDiv.AfterValueChanged -= YScale_ValueChanged;

				// Ten divisions span the range. Example: yMin -60 and yMax 0 give Div 6, and with
				// yPos 2 the reference becomes 0 - 6*2 = -12.
				m_yScaleDiv.Value = (yMax - yMin) / 10.0;
				m_yScaleRef.Value = yMax - (m_yScaleDiv.Value * (int)yPos);

				// Reattach so that later changes made by the user update the axis again. If the
				// writes above throw, the handlers stay detached.
				m_yScaleRef.AfterValueChanged += YScale_ValueChanged;
				m_yScaleDiv.AfterValueChanged += YScale_ValueChanged;
			}
			else
			{
				EvmTimeDomainGraph.CScale.YStyle = Agilent.SA.Graph.DrawEngine.YAxisType.YBitmap;
			}
			RefreshGraphs();
		}

		/// <summary>
		/// Scale X in given graph.
		/// </summary>
		private void ScaleX()
		{
		}

		#region Initialization of TimeDomainGraph

		/// <summary>
		/// Initialize the error time domain graph.
		/// </summary>
		/// <param name="graphTitle">The graph title.</param>
		/// <param name="yUnit">The specific unit.</param>
		public virtual void InitializeTimeDomainGraph(string graphTitle, YUnitType yUnit)
		{
			// Locking the graph keeps two initialisations from interleaving the axis setup. It
			// does not block the UI-thread scale handlers, which take no lock.
			lock (EvmTimeDomainGraph)
			{
				EvmTimeDomainGraph.Text = graphTitle;
				EvmTimeDomainGraph.Title = graphTitle;
				EvmTimeDomainGraph.Name = graphTitle;


				// An enum value outside the listed cases leaves that axis range at 0 to 0.
				double xMin = 0, xMax = 0, yMin = 0, yMax = 0;
				//Handle x and y ranges based on the current ref points, div and unit=dB
				var iXPos = (XRefPosition)m_xScaleRefPos.Value;
				double xRef = m_xScaleRef.Value;
				double xDiv = m_xScaleDiv.Value;
				switch (iXPos)
				{
					case XRefPosition.left:
						xMin = xRef;
						xMax = xRef + xDiv * 10;
						break;
					case XRefPosition.center:
						xMin = xRef - (xDiv * 5);
						xMax = xRef + (xDiv * 5);
						break;
					case XRefPosition.right:
						xMin = xRef - (xDiv * 10);
						xMax = xRef;
						break;
				}
				var iYPos = (YRefPosition)m_yScaleRefPos.Value;
				double yRef = m_yScaleRef.Value;
				double yDiv = m_yScaleDiv.Value;
				switch (iYPos)
				{
					case YRefPosition.center:
						yMin = yRef - (yDiv * 5);
						yMax = yRef + (yDiv * 5);
						break;
					case YRefPosition.top:
						yMin = yRef - (yDiv * 10);
						yMax = yRef;
						break;
					case YRefPosition.bottom:
						yMin = yRef;
						yMax = yRef + (yDiv * 10);
						break;
				}

				//Set x axis and y axis range
				EvmTimeDomainGraph.SetUpXRange(xMin, xMax);
				EvmTimeDomainGraph.SetUpYRange(yMin, yMax);

				EvmTimeDomainGraph.StartTime = xMin;
				EvmTimeDomainGraph.StopTime = xMax;

				//Set reference value.
				EvmTimeDomainGraph.YRef.UnitType = yUnit;
				EvmTimeDomainGraph.YRef.Value = yRef;

				//Set trace draw mode.
				EvmTimeDomainGraph.Traces[0].DrawMode = TraceDrawMode.Clear;
				// Trace 1 is set to averaging but stays hidden. Only trace 0 is drawn from
				// results.
				EvmTimeDomainGraph.Traces[1].DrawMode = TraceDrawMode.Average;
				EvmTimeDomainGraph.Traces[1].On = false;

				//Set symbol type draw mode
				EvmTimeDomainGraph.CDraw.SymType = SymbolDrawType.test;
				EvmTimeDomainGraph.CDraw.SymColor = Color.Blue;
				EvmTimeDomainGraph.CDraw.ShapeSize = 50;
			}
		}
		#endregion

		#region Properties

		/// <summary>
		/// Apply Parent Meas setup
		/// </summary>
		public DigitalCATVEvmMeasurement ParentMeas
		{
			get
			{
				return m_ParentMeas;
			}
			set
			{
				m_ParentMeas = value;
				// The order matters: InitParam must fill the parameter fields before SetEvent
				// subscribes to them, and GetTrace supplies the trace that OnResultsUpdated
				// copies. A null measurement leaves the earlier dictionary and parameters
				// untouched.
				if (m_ParentMeas != null)
				{
					m_data = ParentMeas.DataDictionary;
					if (InitParam != null)
					{
						InitParam();
					}
					if (SetEvent != null)
					{
						SetEvent();
					}
					if (GetTrace !=null)
					{
						m_trace = GetTrace();
					}
				}
			}
		}

		/// <summary>
		/// Apply container setup
		/// </summary>
		public DigitalCATVEvmViewContainer ParentDisplay
		{
			get { return m_ParentDisplay; }
			set { m_ParentDisplay = value; }
		}

		public virtual void PrepareResources ()
		{
		}

		public virtual void ReleaseResources()
		{
			// Dropping the buffer makes the next update allocate a new array through the copy.
			m_traceArray = null;
			m_EvmTimeDomainGraph.Traces.ReleaseResources();
		}

		#endregion


		#region fields

		// Delegate for update after thread calling
		private delegate void TraceUpdated(double[] trace);
		private SpannedArray<float> m_traceArray;
		#endregion
	}
}
