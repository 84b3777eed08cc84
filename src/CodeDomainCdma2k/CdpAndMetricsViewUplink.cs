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
    public class CdpAndMetricsViewUplink : ResultsView 
	{
        private CodeDomainBarIqPhaseResultControl m_cdpGraphIqPhase;
        private CdpMetricsUplink m_cdpMetricsUplink;
        
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
       
        /// <summary>
        /// CDP (CDMA2K) measurement.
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
        public CdpAndMetricsViewUplink()
		{
            InitializeComponent();
        }
        
        /// <summary>
        /// CdpAndMetricsViewUplink Constructor
        /// </summary>
        /// <param name="theMeas">Pointer to the measurement object</param>
        /// <param name="eventConnectionMgr">Connection Manager to update the hooks to Model Data Changed event.</param>
        public CdpAndMetricsViewUplink(IMeasurement theMeas, EventConnectionManager eventConnectionMgr) : base()
        {
            // Stored before the controls are built so InitializeParameters can pass it to both
            // windows.
            m_eventConnectionMgr = eventConnectionMgr;
            
            InitializeComponent();
           
            //for Resume Last Meas
            AddWindow(m_cdpGraphIqPhase);
            // Added second to match NextWindowOrder 2, even though InitializeComponent sets up the
            // metrics control first.
            AddWindow(m_cdpMetricsUplink);
            CurrentWindow = m_cdpGraphIqPhase;


            //     Create the CdpCdma2kMeasurement objects based on the passed in IMeasurement object
            m_cdpCdma2kMeasurement = (CdpCdma2kMeasurement)theMeas;
            // The cast above throws for any other measurement type; a measurement that is not an
            // IDataContainer leaves idc null and fails on the next line.
            IDataContainer idc = m_cdpCdma2kMeasurement as IDataContainer;
            m_data = idc.DataDictionary;

            m_cdpGraphIqPhase.InitializeParameters(DisplayNameStrings.CodeDomainPower1, m_data, m_eventConnectionMgr);
            m_cdpMetricsUplink.InitializeParameters(DisplayNameStrings.CodeDomainPower1, m_data, m_eventConnectionMgr);
            m_cdpGraphIqPhase.CdpOvsfGraphIPhase.Name = NameStrings.GraphCodeDomainPower;
            m_cdpGraphIqPhase.CdpOvsfGraphQPhase.Name = NameStrings.GraphCodeDomainPower;
			// Trace handlers are added ahead of refresh handlers, matching the order in which
			// UpdateResults raises them.
			TraceUpdateEvent +=  new EventHandler(m_cdpGraphIqPhase.OnTraceDataUpdate);
            TraceUpdateEvent += new EventHandler(m_cdpMetricsUplink.OnTraceDataUpdate);
			RefreshEvent    +=  new EventHandler(m_cdpGraphIqPhase.OnRefresh);
            RefreshEvent += new EventHandler(m_cdpMetricsUplink.OnRefresh);
            // Only the graph is resized; the metrics window has no matching call.
            m_cdpGraphIqPhase.Resize();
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
				// Each removal builds a new but equal delegate, which is enough to detach the
				// handler added in the constructor.
				TraceUpdateEvent -= new EventHandler(m_cdpGraphIqPhase.OnTraceDataUpdate);
                TraceUpdateEvent -= new EventHandler(m_cdpMetricsUplink.OnTraceDataUpdate);
                RefreshEvent -= new EventHandler(m_cdpGraphIqPhase.OnRefresh);
                RefreshEvent -= new EventHandler(m_cdpMetricsUplink.OnRefresh);
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Sets up the controls on the display
        /// </summary>
             
		void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CdpAndMetricsViewUplink));
            this.m_cdpMetricsUplink = new Agilent.SA.Measurements.CodeDomainCdma2k.CdpMetricsUplink();
            this.m_cdpGraphIqPhase = new Agilent.SA.Measurements.CodeDomainCdma2k.CodeDomainBarIqPhaseResultControl();
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
            
            this._dockingManager.AutoHideTabFont = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World);
            this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
            this._dockingManager.DockTabFont = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World);
            this._dockingManager.SetDockLabel(this.m_cdpMetricsUplink, "CdpMetricsUplink");
            this._dockingManager.SetDockLabel(this.m_cdpGraphIqPhase, "CodeDomainBarGraphIqPhase");
            // 
            // m_cdpMetricsUplink
            // 
            this.m_cdpMetricsUplink.Caption = "";
            this.m_cdpMetricsUplink.DesiredSize = new System.Drawing.Size(120, 232);
            this._dockingManager.SetEnableDocking(this.m_cdpMetricsUplink, true);
            this.m_cdpMetricsUplink.Location = new System.Drawing.Point(1, 21);
            this.m_cdpMetricsUplink.Name = "m_cdpMetricsUplink";
            this.m_cdpMetricsUplink.NextWindowOrder = 2;
            this.m_cdpMetricsUplink.ResultName = "CdpMetricsUplink";
            this.m_cdpMetricsUplink.Size = new System.Drawing.Size(662, 172);
            this.m_cdpMetricsUplink.TabIndex = 1;
            // 
            // m_cdpGraphIqPhase
            // 
            this.m_cdpGraphIqPhase.Caption = "";
            this.m_cdpGraphIqPhase.DesiredSize = new System.Drawing.Size(120, 232);
            this._dockingManager.SetEnableDocking(this.m_cdpGraphIqPhase, true);
            this.m_cdpGraphIqPhase.Location = new System.Drawing.Point(1, 21);
            this.m_cdpGraphIqPhase.Name = "m_cdpGraphIqPhase";
            this.m_cdpGraphIqPhase.NextWindowOrder = 1;
            this.m_cdpGraphIqPhase.ResultName = "CodeDomainBarGraphIqPhase";
            this.m_cdpGraphIqPhase.Size = new System.Drawing.Size(662, 388);
            this.m_cdpGraphIqPhase.TabIndex = 1;
            // 
            // CdpAndMetricsViewUplink
            // 
            this.Name = "CdpAndMetricsViewUplink";
            this.Size = new System.Drawing.Size(664, 608);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
        }

        /// <summary>
        /// The Cdp graph's result control.
        /// </summary>
        public CodeDomainBarIqPhaseResultControl CdpGraphIqPhase
        {
			get
			{
				return m_cdpGraphIqPhase;
			}
        }
		/// <summary>
		/// The CDP metrics list.
		/// </summary>
		public CdpMetricsUplink CdpMetrics
		{
			get
			{
				return m_cdpMetricsUplink;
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
                // Each handler runs twice per update, once for trace results and once for scalar
                // results.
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
            // Only the graph holds resources; the metrics window is not prepared or released.
            this.m_cdpGraphIqPhase.PrepareResources();
        }

        /// <summary>
        /// Context switched away from this measurement.
        /// Release resources used by this measurement.
        /// </summary>
        public void ReleaseResources()
        {
            this.m_cdpGraphIqPhase.ReleaseResources();
        }
	}
}
