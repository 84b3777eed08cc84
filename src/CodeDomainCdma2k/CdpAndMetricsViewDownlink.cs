using System;
using System.Resources;
using System.Drawing;
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.CodeDomainCdma2k
{
	/// <summary>
	/// GUI for Code Domain Power measurement and Distribution Grpahics. 
	/// </summary>
	[System.ComponentModel.DesignerCategory("")]
    public class CdpAndMetricsViewDownlink : ResultsView 
	{
        private CodeDomainBarResultControl m_cdpGraph;
        private CdpMetricsDownlink m_cdpMetricsDownlink;
        
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
       
        /// <summary>
        /// CDP (CDMA2K) measurement
        /// </summary>
        private CdpCdma2kMeasurement m_cdpCdma2kMeasurement;

        /// <summary>
        /// Data dictionary.
        /// </summary>
        private IDataDictionary m_data;

        /// <summary>
        /// Connection manager for the Model Data Changed event.
        /// </summary>
        private EventConnectionManager m_eventConnectionMgr;
		
        /// <summary>
        /// Event handler for trace update events.
        /// </summary>
        public event EventHandler TraceUpdateEvent;
  
        /// <summary>
        /// Event handler for refresh events.
        /// </summary>
        public event EventHandler RefreshEvent;

        /// <summary>
        /// Class constructor.
        /// </summary>
        public CdpAndMetricsViewDownlink()
		{
            InitializeComponent();
        }
        
        /// <summary>
        /// CdpAndMetricsViewDownlink Constructor
        /// </summary>
        /// <param name="theMeas">Pointer to the measurement object</param>
        /// <param name="eventConnectionMgr">Connection Manager to update the hooks to Model Data Changed event.</param>
        public CdpAndMetricsViewDownlink(IMeasurement theMeas,EventConnectionManager eventConnectionMgr) : base()
        {
            // Set before InitializeComponent so the manager is ready when the windows receive it
            // in InitializeParameters.
            m_eventConnectionMgr = eventConnectionMgr;

            // Builds the graph and metrics controls; everything below needs them to exist.
            InitializeComponent();
           
            //for Resume Last Meas
            AddWindow(m_cdpGraph);
            // The metrics window is second, matching its NextWindowOrder of 2; the graph stays the
            // current window.
            AddWindow(m_cdpMetricsDownlink);
            CurrentWindow = m_cdpGraph;

            //     Create the CdpCdma2kMeasurement objects based on the passed in IMeasurement object
            m_cdpCdma2kMeasurement = (CdpCdma2kMeasurement)theMeas;
            // Throws on the cast above if theMeas has another type, or on the next line if the
            // measurement is not an IDataContainer.
            IDataContainer idc = m_cdpCdma2kMeasurement as IDataContainer;
            m_data = idc.DataDictionary;

			m_cdpGraph.InitializeParameters( DisplayNameStrings.CodeDomainPower1, m_data,m_eventConnectionMgr);
			// The graph and the metrics table are given the same display name, so both show
			// results under one power title.
			m_cdpMetricsDownlink.InitializeParameters( DisplayNameStrings.CodeDomainPower1, m_data,m_eventConnectionMgr);
			m_cdpGraph.CodeDomainOvsfGraph.Name = NameStrings.GraphCodeDomainPower;
			// Trace handlers are added before refresh handlers; UpdateResults fires trace updates
			// first.
			TraceUpdateEvent += new EventHandler(m_cdpGraph.OnTraceDataUpdate);
            TraceUpdateEvent += new EventHandler(m_cdpMetricsDownlink.OnTraceDataUpdate);
            RefreshEvent += new EventHandler(m_cdpGraph.OnRefresh);
            RefreshEvent += new EventHandler(m_cdpMetricsDownlink.OnRefresh);

		}
        
        
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">bool</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
				// Removing with new delegates works because delegates with an equal target and
				// method compare equal.
				TraceUpdateEvent -= new EventHandler(m_cdpGraph.OnTraceDataUpdate);
				TraceUpdateEvent -= new EventHandler(m_cdpMetricsDownlink.OnTraceDataUpdate);
				RefreshEvent -= new EventHandler(m_cdpGraph.OnRefresh);
				RefreshEvent -= new EventHandler(m_cdpMetricsDownlink.OnRefresh);
			}
            base.Dispose( disposing );
        }

        /// <summary>
        /// Sets up the controls on the display
        /// </summary>
        void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CdpAndMetricsViewDownlink));
			this.m_cdpGraph = new Agilent.SA.Measurements.CodeDomainCdma2k.CodeDomainBarResultControl();
			this.m_cdpMetricsDownlink = new Agilent.SA.Measurements.CodeDomainCdma2k.CdpMetricsDownlink();
			((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
			
            
			this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
			this._dockingManager.SetDockLabel(this.m_cdpGraph, "CodeDomainBarGraph");
			this._dockingManager.SetDockLabel(this.m_cdpMetricsDownlink, "CdpMetricsDownlink");
			// 
			// m_cdpGraph
			// 
			this.m_cdpGraph.Caption = "";
			this.m_cdpGraph.DesiredSize = new System.Drawing.Size(120, 232);
			this._dockingManager.SetEnableDocking(this.m_cdpGraph, true);
			this.m_cdpGraph.Location = new System.Drawing.Point(1, 21);
			this.m_cdpGraph.Name = "m_cdpGraph";
			this.m_cdpGraph.NextWindowOrder = 1;
			this.m_cdpGraph.ResultName = "CodeDomainBarGraph";
			this.m_cdpGraph.Size = new System.Drawing.Size(774, 302);
			this.m_cdpGraph.TabIndex = 0;
			// 
			// m_cdpMetricsDownlink
			// 
			this.m_cdpMetricsDownlink.Caption = "";
			this.m_cdpMetricsDownlink.DesiredSize = new System.Drawing.Size(120, 232);
			this._dockingManager.SetEnableDocking(this.m_cdpMetricsDownlink, true);
			this.m_cdpMetricsDownlink.Location = new System.Drawing.Point(1, 21);
			this.m_cdpMetricsDownlink.Name = "m_cdpMetricsDownlink";
			this.m_cdpMetricsDownlink.NextWindowOrder = 2;
			this.m_cdpMetricsDownlink.ResultName = "CdpMetricsDownlink";
			this.m_cdpMetricsDownlink.Size = new System.Drawing.Size(774, 146);
			this.m_cdpMetricsDownlink.TabIndex = 1;
			// 
			// CdpAndMetricsViewDownlink
			// 
			this.Name = "CdpAndMetricsViewDownlink";
			this.Size = new System.Drawing.Size(776, 496);

			((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
		}
		
        /// <summary>
        /// The Cdp graph's result control.
        /// </summary>
        public CodeDomainBarResultControl CdpGraph
        {
			get
			{
				return m_cdpGraph;
			}
        }

		/// <summary>
		/// The CDP metrics list.
		/// </summary>
		public CdpMetricsDownlink CdpMetrics
		{
			get
			{
				return m_cdpMetricsDownlink;
			}
        }

        /// <summary>
        /// The ConnectionManager that was passed in to the Constructor of this class.
        /// This allows other classes to provide a connection or disconnect mechanism
        /// to our Model Data Changed Event.  This is useful in measurements that have
        /// multiple views (e.g. spectrum and meas results) so that a single view can manage
        /// updating only the team of windows that it knows about.
        /// </summary>
        public EventConnectionManager EventConnectionMgr
        {
            get
            {
                return m_eventConnectionMgr;
            }
        }
      
        /// <summary>
        /// Update the results
        /// </summary>
        public void UpdateResults()
        {
            // Update traces       
            if (TraceUpdateEvent != null)
                TraceUpdateEvent(this, EventArgs.Empty);

            // Inform result controls
            if (RefreshEvent != null)
            {
                // Both windows get two refreshes in turn, first for trace results and then for
                // scalar results.
                RefreshEvent(this, new RefreshEventArgs("TraceResults"));
                RefreshEvent(this, new RefreshEventArgs("ScalarResults"));
            }
        }

        /// <summary>
        /// Context switched to this measurement.
        /// Lock resources needed by this measurement.
        /// </summary>
        public void PrepareResources()
        {
            // Only the graph locks resources here; the metrics window takes no part in preparing
            // or releasing them.
            this.m_cdpGraph.PrepareResources();
        }

        /// <summary>
        /// Context switched away from this measurement.
        /// Release resources used by this measurement.
        /// </summary>
        public void ReleaseResources()
        {
            this.m_cdpGraph.ReleaseResources();
        }
	}
}
