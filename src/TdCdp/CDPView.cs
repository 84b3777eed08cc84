using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Application.SpecFramework;
using Agilent.SA.Data;
using Agilent.SA.DataInterfaces;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Resources.TdCdp;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.TdCdp
{
	/// <summary>
	/// Control that display cdp view
	/// </summary>
	[System.ComponentModel.DesignerCategory("")]
	public class CDPView : ResultsView, IGraphContainer, ITdscdmaCdpResultUpdateView
    {
		#region Fields

		private readonly ICdpMeasurement m_parentMeas;
		private readonly ICdpViewContainer m_parentDisplay;

		private CDPGraphResultControl m_cdpGraphResultControl;
		private TdCdpResultMetrics5 m_tdCdpResultMetrics5;
		private System.ComponentModel.Container components = null;
		#endregion

        #region Events
        /// <summary>
        /// results update event message for each view
        /// </summary>
        public event System.EventHandler TraceUpdateEvent;
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor used by designer
        /// </summary>
        public CDPView() : base ()
		{
			InitializeComponent();
			// Window order sets the order focus moves between the graph and the metrics windows.
			m_cdpGraphResultControl.NextWindowOrder = (int)ViewOrder.Graph;
			m_tdCdpResultMetrics5.NextWindowOrder = (int)ViewOrder.Metrics;			
			AddWindow(m_cdpGraphResultControl);
			AddWindow(m_tdCdpResultMetrics5);
			// The graph window starts as the current window.
			CurrentWindow = m_cdpGraphResultControl;
			Name = "CDP View";
		}


		/// <summary>
		/// Constructor
		/// </summary>
		public CDPView(ICdpMeasurement parent, ICdpViewContainer display) : this()
		{

			// Parameters and events subscription capability
			m_parentMeas = parent;
			m_parentDisplay = display;
		
			// ViewSelect.View1 selects the single-graph layout for the code domain graph.
			m_cdpGraphResultControl.Initialize(m_parentMeas, m_parentDisplay, ViewSelect.View1, this);
			m_tdCdpResultMetrics5.Initialize(m_parentMeas, m_parentDisplay, this);
		}

		#endregion

		#region IDispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{

			if (disposing)
			{
			
				// The metrics control is disposed first, and its Dispose removes its own event
				// subscriptions.
				m_tdCdpResultMetrics5.Dispose();
				m_cdpGraphResultControl.Dispose();

				if (components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CDPView));
            this.m_cdpGraphResultControl = new Agilent.SA.Measurements.TdCdp.CDPGraphResultControl();
            this.m_tdCdpResultMetrics5 = new Agilent.SA.Measurements.TdCdp.TdCdpResultMetrics5();
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
            // 
            // _dockingManager
            // 
            this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
            this._dockingManager.SetDockLabel(this.m_cdpGraphResultControl, "CDPGraphResultControl");
            this._dockingManager.SetDockLabel(this.m_tdCdpResultMetrics5, "TdCdpResultMetrics5");
            // 
            // m_cdpGraphResultControl
            // 
            this.m_cdpGraphResultControl.BackColor = System.Drawing.Color.Black;
            this.m_cdpGraphResultControl.Caption = "PLACEHOLDER";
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
            this.m_tdCdpResultMetrics5.BackColor = System.Drawing.Color.Black;
            this.m_tdCdpResultMetrics5.Caption = "PLACEHOLDER";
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

        #region Properties

        /// <summary>
        /// Code Domain Graph Data for trace downloads
        /// </summary>
        public ArrayList Graphs
        {
            get
            {
                ArrayList arrayList = new ArrayList();
                // The graph is renamed on every read so trace downloads always find it under the
                // code power trace name.
                m_cdpGraphResultControl.CodeDomainGraph.Name = MarkerTrace.CodePower.ToString();
                arrayList.Add(m_cdpGraphResultControl.CodeDomainGraph);
                return arrayList;
            }
        }

        /// <summary>
        /// Gets TdCdp Result Metrics
        /// </summary>
        public TdCdpResultMetrics5 ResultMetrics
        {
            get { return m_tdCdpResultMetrics5; }
            
        }

        /// <summary>
        /// Gets TdCdp Graph Control
        /// </summary>
        public CDPGraphResultControl CdpResultControl
        {
            get { return m_cdpGraphResultControl; }
            
        }
        
        #endregion

        #region Methods

        /// <summary>
		/// Gets called by the legacy/management system when measurements are started and the
		/// configuration values are all set.
		/// Have view draw what it can with the graph result resources it has.
		/// </summary>
		public void PrepareResources()
		{
			m_cdpGraphResultControl.PrepareResources();
		}

		/// <summary>
		/// Gets called by the legacy/management system when measurements are stopped.
		/// This can happen anytime due to user action either through speca or lan.
		/// Until PrepareResources is called again, the GtcDrawEngine should assume that
		/// <b>no resources exist</b> for the display engine to use.
		/// </summary>
		public void ReleaseResources()
		{
			m_cdpGraphResultControl.ReleaseResources();
		}

        /// <summary>
        /// Draw Results
        /// </summary>
        public void DrawResults()
        {
            // Each subscribed result control refreshes itself when this event fires; with no
            // subscribers nothing happens.
            if (TraceUpdateEvent != null)
            {
                TraceUpdateEvent(this, EventArgs.Empty);
            }
        }

        #endregion        

    }
}
