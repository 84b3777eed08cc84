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
	/// GUI for Code Domain Power measurement and Distribution Graphics. 
	/// </summary>
	[System.ComponentModel.DesignerCategory("")]
    public class CdpAndCdeViewUplink : ResultsView 
	{
        private CodeDomainBarIqPhaseResultControl m_cdpGraphIqPhase;
        private CodeDomainBarIqPhaseResultControl m_cdeGraphIqPhase;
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
        public CdpAndCdeViewUplink()
		{
            InitializeComponent();
        }
        
        /// <summary>
        /// CdpAndCdeView Constructor
        /// </summary>
        /// <param name="theMeas">Pointer to the measurement object</param>
        /// <param name="eventConnectionMgr">Connection Manager to update the hooks to Model Data Changed event.</param>
        public CdpAndCdeViewUplink(IMeasurement theMeas,EventConnectionManager eventConnectionMgr) : base()
        {
            // Stored first so the manager is available when InitializeComponent builds the windows
            // and InitializeParameters passes it on.
            m_eventConnectionMgr = eventConnectionMgr;

            // Creates the two I/Q phase controls that AddWindow and the setup below depend on.
            InitializeComponent();
           
            //for Resume Last Meas
            AddWindow(m_cdpGraphIqPhase);
            // The order matches NextWindowOrder: the power graph is window 1 and the error graph
            // is window 2.
            AddWindow(m_cdeGraphIqPhase);
            CurrentWindow = m_cdpGraphIqPhase;
       
            //     Create the CdpCdma2kMeasurement objects based on the passed in IMeasurement object
            m_cdpCdma2kMeasurement = (CdpCdma2kMeasurement)theMeas;
            // A failed cast above throws; a measurement that is not an IDataContainer leaves idc
            // null and the next line throws.
            IDataContainer idc = m_cdpCdma2kMeasurement as IDataContainer;
            m_data = idc.DataDictionary;

            m_cdpGraphIqPhase.InitializeParameters(DisplayNameStrings.CodeDomainPower2, m_data,m_eventConnectionMgr);
            m_cdeGraphIqPhase.InitializeParameters(DisplayNameStrings.CodeDomainError, m_data,m_eventConnectionMgr);
            // Only the error control gets an explicit trace type; the power control keeps its
            // default.
            m_cdeGraphIqPhase.SetTraceType(CodeDomainBarIqPhaseResultControl.BarGraphTraceType.CodeDomainError);
            m_cdpGraphIqPhase.CdpOvsfGraphIPhase.Name = NameStrings.GraphCodeDomainPower;
            m_cdpGraphIqPhase.CdpOvsfGraphQPhase.Name = NameStrings.GraphCodeDomainPower;
            m_cdeGraphIqPhase.CdpOvsfGraphIPhase.Name = NameStrings.GraphCodeDomainError;
            m_cdeGraphIqPhase.CdpOvsfGraphQPhase.Name = NameStrings.GraphCodeDomainError;

			// Trace handlers go in before refresh handlers; UpdateResults raises trace updates
			// first so refreshed windows show current data.
			TraceUpdateEvent += new EventHandler(m_cdpGraphIqPhase.OnTraceDataUpdate);
			TraceUpdateEvent += new EventHandler(m_cdeGraphIqPhase.OnTraceDataUpdate);
			RefreshEvent     += new EventHandler(m_cdpGraphIqPhase.OnRefresh);
			RefreshEvent     += new EventHandler(m_cdeGraphIqPhase.OnRefresh);

            // Resize runs last, once names, parameters and handlers are in place on both controls.
            m_cdpGraphIqPhase.Resize();
            m_cdeGraphIqPhase.Resize();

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
				// A freshly built delegate still removes the handler added in the constructor,
				// because delegates with the same target and method compare equal.
				TraceUpdateEvent -= new EventHandler(m_cdpGraphIqPhase.OnTraceDataUpdate);
				TraceUpdateEvent -= new EventHandler(m_cdeGraphIqPhase.OnTraceDataUpdate);
				RefreshEvent -= new EventHandler(m_cdpGraphIqPhase.OnRefresh);
				RefreshEvent -= new EventHandler(m_cdeGraphIqPhase.OnRefresh);
			}
            // The base class is disposed only after the windows have been detached from this
            // view's events.
            base.Dispose( disposing );
        }
        
        /// <summary>
        /// The CDP graph's result control.
        /// </summary>
        public CodeDomainBarIqPhaseResultControl CdpGraphIqPhase
        {
			get
			{
				return m_cdpGraphIqPhase;
			}
        }

		/// <summary>
		/// The CDE graph's result control.
		/// </summary>
		public CodeDomainBarIqPhaseResultControl CdeGraphIqPhase
		{
			get
			{
				return m_cdeGraphIqPhase;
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
        /// Sets up the controls on the display
        /// </summary>
        void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CdpAndCdeViewUplink));
            this.m_cdpGraphIqPhase = new Agilent.SA.Measurements.CodeDomainCdma2k.CodeDomainBarIqPhaseResultControl();
            this.m_cdeGraphIqPhase = new Agilent.SA.Measurements.CodeDomainCdma2k.CodeDomainBarIqPhaseResultControl();
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();

            this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
            this._dockingManager.SetDockLabel(this.m_cdpGraphIqPhase, "CodeDomainBarGraphIqPhase");
            this._dockingManager.SetDockLabel(this.m_cdeGraphIqPhase, "CodeDomainBarGraphIqPhase");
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
            this.m_cdpGraphIqPhase.Size = new System.Drawing.Size(694, 230);
            this.m_cdpGraphIqPhase.TabIndex = 0;
            // 
            // m_cdeGraphIqPhase
            // 
            this.m_cdeGraphIqPhase.Caption = "";
            this.m_cdeGraphIqPhase.DesiredSize = new System.Drawing.Size(120, 232);
            this._dockingManager.SetEnableDocking(this.m_cdeGraphIqPhase, true);
            this.m_cdeGraphIqPhase.Location = new System.Drawing.Point(1, 21);
            this.m_cdeGraphIqPhase.Name = "m_cdeGraphIqPhase";
            this.m_cdeGraphIqPhase.NextWindowOrder = 2;
            this.m_cdeGraphIqPhase.ResultName = "CodeDomainBarGraphIqPhase";
            this.m_cdeGraphIqPhase.Size = new System.Drawing.Size(694, 226);
            this.m_cdeGraphIqPhase.TabIndex = 1;
            // 
            // CdpAndCdeViewUplink
            // 
            this.Name = "CdpAndCdeViewUplink";
            this.Size = new System.Drawing.Size(696, 504);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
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
                // Refresh is raised twice, once for trace results and once for scalar results, so
                // each handler runs twice per update.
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
            // This view holds resources for both windows; ReleaseResources must free both of them
            // too.
            this.m_cdpGraphIqPhase.PrepareResources();
            this.m_cdeGraphIqPhase.PrepareResources();
        }

        /// <summary>
        /// Context switched away from this measurement.
        /// Release resources used by this measurement.
        /// </summary>
        public void ReleaseResources()
        {
            this.m_cdpGraphIqPhase.ReleaseResources();
            this.m_cdeGraphIqPhase.ReleaseResources();
        }

	}
}
