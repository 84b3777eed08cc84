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
    public class CdpAndCdeViewDownlink : ResultsView 
	{
        private CodeDomainBarResultControl m_cdpGraph;
        private CodeDomainBarResultControl m_cdeGraph;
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
        /// Clas constructor.
        /// </summary>
        public CdpAndCdeViewDownlink()
		{
            InitializeComponent();
        }
        
        /// <summary>
        /// CdpAndCdeView Constructor
        /// </summary>
        /// <param name="theMeas">Pointer to the measurement object</param>
        /// /// <param name="eventConnectionMgr">Connection Manager to update the hooks to Model Data Changed event.</param>
        public CdpAndCdeViewDownlink(IMeasurement theMeas, EventConnectionManager eventConnectionMgr) : base()
        {
            // The connection manager is stored before InitializeComponent so it is already set
            // when the windows are built and later handed to them.
            m_eventConnectionMgr = eventConnectionMgr;
            
            // The windows must exist before AddWindow and InitializeParameters below, since both
            // use the fields that this call assigns.
            InitializeComponent();
           
            //for Resume Last Meas
            AddWindow(m_cdpGraph);
            // Windows are added in the same order as their NextWindowOrder values, graph first (1)
            // and error graph second (2).
            AddWindow(m_cdeGraph);
            CurrentWindow = m_cdpGraph;

           
            //     Create the CdpCdma2kMeasurement objects based on the passed in IMeasurement object
            m_cdpCdma2kMeasurement = (CdpCdma2kMeasurement)theMeas;
            // The cast above throws if theMeas is not a CdpCdma2kMeasurement; if that measurement
            // does not implement IDataContainer, idc is null and the next line throws.
            IDataContainer idc = m_cdpCdma2kMeasurement as IDataContainer;
            m_data = idc.DataDictionary;

			m_cdpGraph.InitializeParameters( DisplayNameStrings.CodeDomainPower2, m_data,m_eventConnectionMgr);
			m_cdeGraph.InitializeParameters( DisplayNameStrings.CodeDomainError, m_data,m_eventConnectionMgr);
            // Only the error graph gets a trace type set here; the power graph keeps whatever
            // default its control starts with.
            m_cdeGraph.SetTraceType(CodeDomainBarResultControl.BarGraphTraceType.CodeDomainError);	
            m_cdpGraph.CodeDomainOvsfGraph.Name = NameStrings.GraphCodeDomainPower;
            m_cdeGraph.CodeDomainOvsfGraph.Name = NameStrings.GraphCodeDomainError;
			// Trace handlers are added before refresh handlers, and UpdateResults raises them in
			// that order, so each window has its new trace data before it is told to refresh.
			TraceUpdateEvent += new EventHandler(m_cdpGraph.OnTraceDataUpdate);
            TraceUpdateEvent += new EventHandler(m_cdeGraph.OnTraceDataUpdate);
            RefreshEvent += new EventHandler(m_cdpGraph.OnRefresh);
            RefreshEvent += new EventHandler(m_cdeGraph.OnRefresh);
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
				// Each removal builds a new delegate; it still detaches because delegates with the
				// same target and method compare equal.
				TraceUpdateEvent -= new EventHandler(m_cdpGraph.OnTraceDataUpdate);
                TraceUpdateEvent -= new EventHandler(m_cdeGraph.OnTraceDataUpdate);
                RefreshEvent -= new EventHandler(m_cdpGraph.OnRefresh);
                RefreshEvent -= new EventHandler(m_cdeGraph.OnRefresh);
			}
            // The base class is disposed last, after the handlers that point at the windows have
            // been removed.
            base.Dispose( disposing );
        }

        /// <summary>
        /// Sets up the controls on the display
        /// </summary>
        void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CdpAndCdeViewDownlink));
            this.m_cdpGraph = new Agilent.SA.Measurements.CodeDomainCdma2k.CodeDomainBarResultControl();
            this.m_cdeGraph = new Agilent.SA.Measurements.CodeDomainCdma2k.CodeDomainBarResultControl();
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
            

            this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
            this._dockingManager.SetDockLabel(this.m_cdpGraph, "CodeDomainBarGraph");
            this._dockingManager.SetDockLabel(this.m_cdeGraph, "CodeDomainBarGraph");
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
            this.m_cdpGraph.Size = new System.Drawing.Size(694, 230);
            this.m_cdpGraph.TabIndex = 0;
            // 
            // m_cdeGraph
            // 
            this.m_cdeGraph.Caption = "";
            this.m_cdeGraph.DesiredSize = new System.Drawing.Size(120, 232);
            this._dockingManager.SetEnableDocking(this.m_cdeGraph, true);
            this.m_cdeGraph.Location = new System.Drawing.Point(1, 21);
            this.m_cdeGraph.Name = "m_cdeGraph";
            this.m_cdeGraph.NextWindowOrder = 2;
            this.m_cdeGraph.ResultName = "CodeDomainBarGraph";
            this.m_cdeGraph.Size = new System.Drawing.Size(694, 226);
            this.m_cdeGraph.TabIndex = 1;
            // 
            // CdpAndCdeViewDownlink
            // 
            this.Name = "CdpAndCdeViewDownlink";
            this.Size = new System.Drawing.Size(696, 504);

            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
        }
        
        /// <summary>
        /// The CDP graph's result control.
        /// </summary>
        public CodeDomainBarResultControl CdpGraph
        {
			get
			{
				return m_cdpGraph;
			}
        }

		/// <summary>
		/// The CDE graph's result control.
		/// </summary>
		public CodeDomainBarResultControl CdeGraph
		{
			get
			{
				return m_cdeGraph;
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
                // Two refreshes are raised, one for trace results and one for scalar results, and
                // each window's OnRefresh runs once per refresh.
                RefreshEvent(this, new RefreshEventArgs("TraceResults"));
                RefreshEvent(this, new RefreshEventArgs("ScalarResults"));
            }
        }

        /// <summary>
        /// Context switched to this measurements.  
        /// Lock resources needed by this measurement.
        /// </summary>
        public void PrepareResources()
        {
            // Both windows lock their resources together; ReleaseResources frees them in the same
            // order.
            this.m_cdpGraph.PrepareResources();
            this.m_cdeGraph.PrepareResources();
        }

        /// <summary>
        /// Context switched away from this measurement.
        /// Release resources needed by others.
        /// </summary>
        public void ReleaseResources()
        {
            this.m_cdpGraph.ReleaseResources();
            this.m_cdeGraph.ReleaseResources();
        }

	}
}
