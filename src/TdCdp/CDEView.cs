/*
 * Hosts the CDE result window as two docked controls, a code-domain graph and a metrics display.
 * The parameterless constructor builds both and registers them, graph first; the two-argument
 * constructor chains to it and then hands the measurement and display container to each control.
 * DrawResults raises TraceUpdateEvent, Graphs exposes the graph under a trace name, and resource
 * preparation and release go to the graph control only.
 */
using System;
using System.Collections;
using System.ComponentModel;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;

namespace Agilent.SA.Measurements.TdCdp {
	/// <summary>
	/// This is the main view for the CDE measurement.
	/// </summary>
	[DesignerCategory("")] // this marks the class to prevent it from being loaded into the Win Form designer
	public class CDEView : ResultsView, IGraphContainer, ITdscdmaCdpResultUpdateView
	{
		#region Members
		private readonly ICdpMeasurement m_parentMeas;
        private readonly ICdpViewContainer m_parentDisplay;
        private CDPGraphResultControl m_cdpGraphResultControl;
		private TdCdpResultMetrics5 m_tdCdpResultMetrics5;
		private System.ComponentModel.Container components;
		#endregion

		#region Construction
		public CDEView() {
			InitializeComponent();

			//controls are docked in 1,then 2. This way the result window is filled first
			//with the graph, then with the metrics display.
			m_cdpGraphResultControl.NextWindowOrder = 1;
			m_tdCdpResultMetrics5.NextWindowOrder = 2;

			AddWindow(m_cdpGraphResultControl);
			AddWindow(m_tdCdpResultMetrics5);

			// This runs after InitializeComponent, so the graph starts as the current window and
			// the Name set next replaces the one assigned there.
			CurrentWindow = m_cdpGraphResultControl;
			Name = "CDE View"; //for help file link-up
		}

		public CDEView (ICdpMeasurement parent, ICdpViewContainer display) : this() {
			m_parentMeas = parent;
			m_parentDisplay = display;
			// Initialize needs the parent measurement and display, which only this constructor
			// supplies; a view made with the parameterless constructor leaves both controls
			// uninitialized.
			m_cdpGraphResultControl.Initialize(m_parentMeas, m_parentDisplay, ViewSelect.CdmResultGraph, this);

			m_tdCdpResultMetrics5.Initialize(m_parentMeas, m_parentDisplay, this);
		}
		#endregion

		#region Clean up
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			// The two child controls are disposed explicitly only when disposing is true; the base
			// class is disposed in either case.
			if( disposing ) {
				m_cdpGraphResultControl.Dispose();
				m_tdCdpResultMetrics5.Dispose();
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CDPView));
            this.m_cdpGraphResultControl = new CDPGraphResultControl();
            this.m_tdCdpResultMetrics5 = new TdCdpResultMetrics5();
			((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
			// 
			// _dockingManager
			// 
			this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
			// 
			// m_cdpGraphResultControl
			// 
			this._dockingManager.SetDockLabel(this.m_cdpGraphResultControl, "CDPGraphResultControl");
			this.m_cdpGraphResultControl.BackColor = System.Drawing.Color.Black;
			this.m_cdpGraphResultControl.Caption = "";
			this.m_cdpGraphResultControl.DefaultMetrics = null;
			this.m_cdpGraphResultControl.DesiredSize = new System.Drawing.Size(120, 232);
			this._dockingManager.SetEnableDocking(this.m_cdpGraphResultControl, true);
			this.m_cdpGraphResultControl.Location = new System.Drawing.Point(0, 0);
			this.m_cdpGraphResultControl.Name = "m_cdpGraphResultControl";
			this.m_cdpGraphResultControl.ResultName = "CDPGraphResultControl";
			this.m_cdpGraphResultControl.Size = new System.Drawing.Size(808, 312);
			this.m_cdpGraphResultControl.TabIndex = 0;
			// 
			// m_tdCdpResultMetrics5
			// 
			this._dockingManager.SetDockLabel(this.m_tdCdpResultMetrics5, "TdCdpResultMetrics5");
			this.m_tdCdpResultMetrics5.BackColor = System.Drawing.Color.Black;
			this.m_tdCdpResultMetrics5.Caption = "";
			this.m_tdCdpResultMetrics5.CausesValidation = false;
			this.m_tdCdpResultMetrics5.DesiredSize = new System.Drawing.Size(120, 232);
			this._dockingManager.SetEnableDocking(this.m_tdCdpResultMetrics5, true);
			this.m_tdCdpResultMetrics5.Location = new System.Drawing.Point(0, 0);
			this.m_tdCdpResultMetrics5.Name = "m_tdCdpResultMetrics5";
			this.m_tdCdpResultMetrics5.ResultName = "TdCdpResultMetrics5";
			this.m_tdCdpResultMetrics5.Size = new System.Drawing.Size(808, 328);
			this.m_tdCdpResultMetrics5.TabIndex = 0;
			// 
			// CDPView
			// 
			this.Name = "CDPView";
			this.Size = new System.Drawing.Size(808, 568);
			((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
		}
		#endregion

		#region IGraphContainerMembers
		public event System.EventHandler TraceUpdateEvent;

		/// <summary>
		/// This method prompts a call to draw the traces and the display.
		/// </summary>
		public void DrawResults() {
			// The event is null when no handler is attached, so the check avoids invoking a null
			// delegate.
			if (TraceUpdateEvent != null) {
				TraceUpdateEvent(this, System.EventArgs.Empty);
			}
		}
		#endregion

		public TdCdpResultMetrics5 ResultMetrics {
			get {
				return m_tdCdpResultMetrics5;
			}
		}

		public CDPGraphResultControl CdeResultControl {
			get {
				return m_cdpGraphResultControl;
			}
		}

		#region IGraphContainer Members

		public ArrayList Graphs {
			get {
                ArrayList list = new ArrayList();

                // A new one-element list is built on each access, and the graph is renamed to the
                // RawTrace1 marker-trace name every time before it is added.
                m_cdpGraphResultControl.CodeDomainGraph.Name = MarkerTrace.RawTrace1.ToString();
				list.Add(m_cdpGraphResultControl.CodeDomainGraph);

				return list;
			}
		}

		#endregion



		public void PrepareResources()
		{
			m_cdpGraphResultControl.PrepareResources();
		}

		public void ReleaseResources()
		{
			m_cdpGraphResultControl.ReleaseResources();
		}
	}
}
