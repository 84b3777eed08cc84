using System;
using System.ComponentModel;

using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;

namespace Agilent.SA.Measurements.CodeDomainCdma2k
{
	[DesignerCategoryAttribute("")] 
	public class IqSymbolPolarViewUplink : ResultsView
	{
        #region Fields
        /// <summary>
        /// All four controls are created in InitializeComponent and must exist before anything else
        /// in the class runs.
        /// </summary>
        private IqErrorMetrics m_iqErrorMetrics;
        private SymbolPowerInChipResultControl m_symbolPowerGraph;
        private CodeDomainBarIqPhaseResultControl m_cdpGraphIqPhase;
        private IqSymbolPolarVectorResultControl m_iqPolarGraph;
        private System.ComponentModel.IContainer components;
        private CdpCdma2kMeasurement m_cdpCdma2kMeasurement;
        /// <summary>
        /// Measurement data dictionary shared by every control; stays null when the parameterless
        /// constructor is used.
        /// </summary>
        private IDataDictionary m_data;
        private EventConnectionManager m_eventConnectionMgr;
        /// <summary>
        /// Boolean DirtyMarker parameter driving the error metrics dirty marker.
        /// </summary>
        private IBooleanParameter m_dirtyFlag;
        #endregion Fields

        #region Events
        /// <summary>
        /// Invocation lists hold the four controls' handlers after the measurement constructor;
        /// Dispose takes them off again.
        /// </summary>
        public event EventHandler TraceUpdateEvent;
        public event EventHandler RefreshEvent;
        #endregion Events
        
        /// <summary>
        /// Leaves events unsubscribed and the data dictionary null; only the designer layout
        /// exists.
        /// </summary>
        public IqSymbolPolarViewUplink()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// theMeas is cast to CdpCdma2kMeasurement, so passing another measurement type throws
		/// InvalidCastException.
		/// </summary>
		public IqSymbolPolarViewUplink(IMeasurement theMeas, EventConnectionManager eventConnectionMgr)
		{
            m_eventConnectionMgr = eventConnectionMgr;

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Add measurement specific controls as windows we can cycle through.
		    AddWindow(m_cdpGraphIqPhase);
            AddWindow(m_symbolPowerGraph);
            AddWindow(m_iqPolarGraph);
            AddWindow(m_iqErrorMetrics);

            // The I/Q phase code domain graph is the first window shown, consistent with its
            // NextWindowOrder of 1.
            CurrentWindow = m_cdpGraphIqPhase;

            // Get the parameters we'll use from the measurement
            m_cdpCdma2kMeasurement = (CdpCdma2kMeasurement)theMeas;
 		    IDataContainer dataContainer = m_cdpCdma2kMeasurement;
		    m_data = dataContainer.DataDictionary;
		    
            m_cdpGraphIqPhase.InitializeParameters(DisplayNameStrings.CodeDomainPower3,
                                                    m_data,
                                                    m_eventConnectionMgr);
            
            // The uplink symbol power graph is configured for a mobile station (RadioDevice.MS).
            m_symbolPowerGraph.InitializeParameters(DisplayNameStrings.SymbolPower1,
					                                true,
                                                    RadioDevice.MS,
                                                    m_data,
                                                    m_eventConnectionMgr,
                                                    9,
                                                    10);
            
            m_iqPolarGraph.InitializeParameters(m_data, eventConnectionMgr);
            m_iqErrorMetrics.InitializeParameters(m_data);

            m_cdpGraphIqPhase.CdpOvsfGraphIPhase.Name = NameStrings.GraphCodeDomainPower;
            m_cdpGraphIqPhase.CdpOvsfGraphQPhase.Name = NameStrings.GraphCodeDomainPower;
            m_symbolPowerGraph.SymbPowerGraph.Name = NameStrings.GraphSymbolPower;
            m_iqPolarGraph.IqPolarGraph.Name = NameStrings.GraphIqPolar;

            TraceUpdateEvent += m_cdpGraphIqPhase.OnTraceDataUpdate;
            TraceUpdateEvent += m_iqPolarGraph.OnTraceDataUpdate;
            TraceUpdateEvent += m_symbolPowerGraph.OnTraceDataUpdate;
            TraceUpdateEvent += m_iqErrorMetrics.OnTraceDataUpdate;

            RefreshEvent += m_cdpGraphIqPhase.OnRefresh;
            RefreshEvent += m_iqPolarGraph.OnRefresh;
            RefreshEvent += m_symbolPowerGraph.OnRefresh;
            RefreshEvent += m_iqErrorMetrics.OnRefresh;

            m_dirtyFlag = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            m_eventConnectionMgr.Add(m_dirtyFlag, DirtyFlag_ValueChanged);

            // The polar display settings are applied after the polar control has been given its
            // data.
            InitializePolarGraph();

            // To properly do the size, we need to update the result controls after the measurement has been set.
            m_cdpGraphIqPhase.Resize();
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
        protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
            	
                TraceUpdateEvent -= m_cdpGraphIqPhase.OnTraceDataUpdate;
                TraceUpdateEvent -= m_iqPolarGraph.OnTraceDataUpdate;
                TraceUpdateEvent -= m_symbolPowerGraph.OnTraceDataUpdate;
                TraceUpdateEvent -= m_iqErrorMetrics.OnTraceDataUpdate;

                RefreshEvent -= m_cdpGraphIqPhase.OnRefresh;
                RefreshEvent -= m_iqPolarGraph.OnRefresh;
                RefreshEvent -= m_symbolPowerGraph.OnRefresh;
                RefreshEvent -= m_iqErrorMetrics.OnRefresh;
            }

			base.Dispose(disposing);
        }

		/// <summary>
		/// Configures one point per symbol horizontally and vertically, pixel symbols, the extended
		/// CDMA state shape and a graticule labelled per division.
		/// </summary>
		private void InitializePolarGraph()
		{
			// Intitialize the IqPolar Graph
            m_iqPolarGraph.IqPolarGraph.CData.PointsPerSymbol = 1;
            m_iqPolarGraph.IqPolarGraph.CData.XPointsPerSymbol = 1;
			m_iqPolarGraph.IqPolarGraph.CDraw.SymType = SymbolDrawType.Pixel;
			m_iqPolarGraph.IqPolarGraph.CDraw.SymStateShape = StateType.ExtendedCDMA;
			m_iqPolarGraph.IqPolarGraph.Graticule.ShowScalePDiv = true;
			m_iqPolarGraph.IqPolarGraph.GraticuleOn = true;
		}

		/// <summary>
		/// Creates the controls, reads the saved dock layout from resources and gives each control
		/// a dock label equal to its ResultName, with the docking manager held between BeginInit
		/// and EndInit; window cycling follows NextWindowOrder, not TabIndex.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(IqSymbolPolarViewUplink));
            this.m_iqErrorMetrics = new IqErrorMetrics();
            this.m_iqPolarGraph = new IqSymbolPolarVectorResultControl();
            this.m_symbolPowerGraph = new SymbolPowerInChipResultControl();
            this.m_cdpGraphIqPhase = new CodeDomainBarIqPhaseResultControl();
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
            // 
            // _dockingManager
            // 
            this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
            this._dockingManager.SetDockLabel(this.m_iqErrorMetrics, "IqErrorMetrics");
            this._dockingManager.SetDockLabel(this.m_iqPolarGraph, "IqSymbolPolarVectorGraph");
            this._dockingManager.SetDockLabel(this.m_symbolPowerGraph, "SymbolPowerGraph");
            this._dockingManager.SetDockLabel(this.m_cdpGraphIqPhase, "CodeDomainBarGraphIqPhase");
            // 
            // m_iqErrorMetrics
            // 
            this.m_iqErrorMetrics.Caption = "";
            this.m_iqErrorMetrics.DesiredSize = new System.Drawing.Size(120, 232);
            this._dockingManager.SetEnableDocking(this.m_iqErrorMetrics, true);
            this.m_iqErrorMetrics.Location = new System.Drawing.Point(1, 21);
            this.m_iqErrorMetrics.Name = "m_iqErrorMetrics";
            this.m_iqErrorMetrics.NextWindowOrder = 4;
            this.m_iqErrorMetrics.ResultName = "IqErrorMetrics";
            this.m_iqErrorMetrics.Size = new System.Drawing.Size(426, 258);
            this.m_iqErrorMetrics.TabIndex = 0;
            // 
            // m_iqPolarGraph
            // 
            this.m_iqPolarGraph.Caption = "";
            this.m_iqPolarGraph.DesiredSize = new System.Drawing.Size(120, 232);
            this._dockingManager.SetEnableDocking(this.m_iqPolarGraph, true);
            this.m_iqPolarGraph.Location = new System.Drawing.Point(1, 21);
            this.m_iqPolarGraph.Name = "m_iqPolarGraph";
            this.m_iqPolarGraph.NextWindowOrder = 3;
            this.m_iqPolarGraph.ResultName = "IqSymbolPolarVectorGraph";
            this.m_iqPolarGraph.Size = new System.Drawing.Size(430, 258);
            this.m_iqPolarGraph.TabIndex = 1;
            // 
            // m_symbolPowerGraph
            // 
            this.m_symbolPowerGraph.Caption = "";
            this.m_symbolPowerGraph.DesiredSize = new System.Drawing.Size(120, 232);
            this._dockingManager.SetEnableDocking(this.m_symbolPowerGraph, true);
            this.m_symbolPowerGraph.Location = new System.Drawing.Point(1, 21);
            this.m_symbolPowerGraph.Name = "m_symbolPowerGraph";
            this.m_symbolPowerGraph.NextWindowOrder = 2;
            this.m_symbolPowerGraph.ResultName = "SymbolPowerGraph";
            this.m_symbolPowerGraph.Size = new System.Drawing.Size(426, 262);
            this.m_symbolPowerGraph.TabIndex = 3;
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
            this.m_cdpGraphIqPhase.Size = new System.Drawing.Size(430, 262);
            this.m_cdpGraphIqPhase.TabIndex = 6;
            // 
            // IqSymbolPolarViewUplink
            // 
            this.Name = "IqSymbolPolarViewUplink";
            this.Size = new System.Drawing.Size(864, 568);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();

        }

        #region Properties

        public CodeDomainBarIqPhaseResultControl CdpGraphIqPhase
        {
            get { return m_cdpGraphIqPhase; }
        }

        public SymbolPowerInChipResultControl SymbolPowerGraph
        {
            get { return m_symbolPowerGraph; }
        }

        public IqSymbolPolarVectorResultControl IqPolarGraph
        {
            get { return m_iqPolarGraph; }
        }

        public IqErrorMetrics IqErrorMetrics
        {
            get { return m_iqErrorMetrics; }
        }

        #endregion Properties

        public EventConnectionManager EventConnectionMgr
        {
            get { return m_eventConnectionMgr; }
        }

        /// <summary>
        /// The trace update is raised before both refreshes, and the trace results refresh before
        /// the scalar results refresh; handlers run in subscription order, I/Q phase code domain
        /// graph first and error metrics last.
        /// </summary>
        public void UpdateResults()
        {
            if (TraceUpdateEvent != null)
            {
                TraceUpdateEvent(this, EventArgs.Empty);
            }
           
            if (RefreshEvent != null)
            {
                RefreshEvent(this, new RefreshEventArgs("TraceResults"));
                RefreshEvent(this, new RefreshEventArgs("ScalarResults"));
            }
        }

        #region Parameter Notification

        /// <summary>
        /// Queued onto the view's thread by SafeBeginInvoke; the flag value is read when the
        /// delegate runs, then the metrics control is redrawn.
        /// </summary>
        private void DirtyFlag_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                m_iqErrorMetrics.IqErrMetrics.DirtyMarker.Visible = m_dirtyFlag.Value;
                m_iqErrorMetrics.IqErrMetrics.Invalidate(false);
            });

        }

        #endregion
        #region Resource Management
        /// <summary>
        /// Forwards to the I/Q phase code domain, symbol power and polar graphs in that order.
        /// </summary>
        public void PrepareResources()
        {
            m_cdpGraphIqPhase.PrepareResources();
            m_symbolPowerGraph.PrepareResources();
            m_iqPolarGraph.PrepareResources();
        }
        /// <summary>
        /// Releases in the same order as PrepareResources, over the same three graphs.
        /// </summary>
        public void ReleaseResources()
        {
            m_cdpGraphIqPhase.ReleaseResources();
            m_symbolPowerGraph.ReleaseResources();
            m_iqPolarGraph.ReleaseResources();
        }
        #endregion Resource Management
    }
}
