/*
 * Builds a results view that pairs a captured-data trace control with a TdEvm metrics panel, both
 * docked through the base view's docking manager. The default constructor creates the two
 * children, gives them window orders, registers them as windows and makes the trace control
 * current. The two-argument constructor then hands the measurement and display to both children.
 * DrawResults raises TraceUpdateEvent, to which the metrics panel subscribes in its Initialize.
 * Graphs exposes only the trace control's graph.
 */
using System;
using System.Collections;
using System.ComponentModel;

using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Measurements.DemodMeasUtil;
using Agilent.SA.Utils;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.TdEvm;

namespace Agilent.SA.Measurements.TdEvm
{
	/// <summary>
	/// captured time summary
	/// </summary>
	[DesignerCategory("")]
	public class CapTimeSumView : ResultsView, IGraphContainer
	{
		#region Member Data
		private CapDataTraceResultControl m_capDataTraceResultControl;
		private TdEvmResultMetrics3 m_tdEvmResultMetrics3;
		private System.ComponentModel.Container components;
		// parent measurement
		private readonly IEvmMeasurement m_parentMeas = null;
		// parent display
		private readonly IEvmViewContainer m_parentDisplay = null;
		#endregion

		#region Constructor / Destructor
		/// <summary>
		/// constructor
		/// </summary>
		public CapTimeSumView()
		{
			// Must run first: it creates both child controls, so the assignments below would
			// dereference null without it.
			InitializeComponent();
			m_capDataTraceResultControl.NextWindowOrder = 1;
			m_tdEvmResultMetrics3.NextWindowOrder = 2;

			// add the CapDataTraceResultControl
			base.AddWindow(m_capDataTraceResultControl);
			// add the result metrics
			base.AddWindow(m_tdEvmResultMetrics3);
			// The trace control, not the metrics panel, starts as the active window.
			base.CurrentWindow = m_capDataTraceResultControl;
			base.Name = "Captured Time Summary";
		}
		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="parent">handle to the measurement</param>
		/// <param name="display">handle to the parent display</param>
		public CapTimeSumView(IEvmMeasurement parent, IEvmViewContainer display) : this()
		{
			// store the parent obj
			m_parentMeas = parent;
			m_parentDisplay = display;

			// Runs after this(), so both children already exist; the metrics panel hooks
			// TraceUpdateEvent here, so a view built with the default constructor alone never
			// updates its metrics.
			m_capDataTraceResultControl.Initialize(m_parentMeas, m_parentDisplay);
			m_tdEvmResultMetrics3.Initialize(m_parentMeas, m_parentDisplay);
		}

		/// <summary>
		/// dispose
		/// </summary>
		/// <param name="disposing">flag</param>
		protected override void Dispose(bool disposing)
		{
			// On the finalizer path (disposing false) only the base is disposed; child controls
			// are released only on an explicit Dispose.
			if (disposing)
			{
				if (m_capDataTraceResultControl != null) { m_capDataTraceResultControl.Dispose(); }
				if (m_tdEvmResultMetrics3 != null) { m_tdEvmResultMetrics3.Dispose(); }
				if (components != null) { components.Dispose(); }
			}

			base.Dispose(disposing);
		}
		#endregion
		#region Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CapTimeSumView));
            this.m_capDataTraceResultControl = new CapDataTraceResultControl(this);
            this.m_tdEvmResultMetrics3 = new TdEvmResultMetrics3(this);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
            this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
            this._dockingManager.SetDockLabel(this.m_capDataTraceResultControl, "CapDataTraceResultControl");
            this._dockingManager.SetDockLabel(this.m_tdEvmResultMetrics3, "TdEvmResultMetrics3");
            // 
            // m_capDataTraceResultControl
            // 
            this.m_capDataTraceResultControl.Caption = "";
            this.m_capDataTraceResultControl.DefaultMetrics = null;
            this.m_capDataTraceResultControl.DesiredSize = new System.Drawing.Size(120, 232);
            this._dockingManager.SetEnableDocking(this.m_capDataTraceResultControl, true);
            this.m_capDataTraceResultControl.Location = new System.Drawing.Point(1, 21);
            this.m_capDataTraceResultControl.Name = "m_capDataTraceResultControl";
            this.m_capDataTraceResultControl.ResultName = "CapDataTraceResultControl";
            this.m_capDataTraceResultControl.Size = new System.Drawing.Size(742, 343);
            this.m_capDataTraceResultControl.TabIndex = 0;
            // 
            // m_tdEvmResultMetrics3
            // 
            this.m_tdEvmResultMetrics3.BackColor = System.Drawing.Color.Black;
            this.m_tdEvmResultMetrics3.Caption = "";
            this.m_tdEvmResultMetrics3.CausesValidation = false;
            this.m_tdEvmResultMetrics3.DesiredSize = new System.Drawing.Size(120, 232);
            this._dockingManager.SetEnableDocking(this.m_tdEvmResultMetrics3, true);
            this.m_tdEvmResultMetrics3.Location = new System.Drawing.Point(1, 21);
            this.m_tdEvmResultMetrics3.Name = "m_tdEvmResultMetrics3";
            this.m_tdEvmResultMetrics3.ResultName = "TdEvmResultMetrics3";
            this.m_tdEvmResultMetrics3.Size = new System.Drawing.Size(742, 249);
            this.m_tdEvmResultMetrics3.TabIndex = 1;
            // 
            // CapTimeSumView
            // 
            this.Name = "CapTimeSumView";
            this.Size = new System.Drawing.Size(744, 640);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();

		}
		#endregion
		#region Relevant Events Occurring
		/// <summary>
		/// event handler for updating trace data
		/// </summary>
		public event EventHandler TraceUpdateEvent;
		#endregion

		#region Public/Protected/Internal Methods
		/// <summary>
		/// Draw the results
		/// </summary>
		public void DrawResults()
		{
			// With no subscribers nothing happens; subscribers run synchronously on the caller's
			// thread, and the metrics panel defers its work with SafeBeginInvoke.
			if (TraceUpdateEvent != null)
				TraceUpdateEvent(this, EventArgs.Empty);
		}
		#endregion
		#region Stuff required by IGraphContainer
		/// <summary>
		/// All of the graphs that we have on our raw data display.
		/// </summary>
		public ArrayList Graphs
		{
			get
			{
				// A fresh list with exactly one graph is built on every read.
				var mylist = new ArrayList();

				// The graph is renamed on every read so that its name matches the
				// capture-time-summary marker trace.
				m_capDataTraceResultControl.DefaultGraph.Name = MarkerTrace.CaptureTimeSummary.ToString();
				mylist.Add(m_capDataTraceResultControl.DefaultGraph);
				return mylist;
			}
		}
		#endregion

		#region Prepare/Release Resources
		/// <summary>
		/// Prepare the resources for the view
		/// </summary>
		public void PrepareResources()
		{
			// Only the trace control takes part in resource preparation; the metrics panel is left
			// alone.
			m_capDataTraceResultControl.PrepareResources();
		}
		
		/// <summary>
		/// Release the resources for the view
		/// </summary>
		public void ReleaseResources()
		{
			m_capDataTraceResultControl.ReleaseResources();
		}
		#endregion
	}
}
