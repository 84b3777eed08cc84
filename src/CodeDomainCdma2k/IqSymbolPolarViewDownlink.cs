/*
 * Builds the downlink results view of the cdma2000 code domain measurement from four docked result
 * controls: a code domain power bar graph, a symbol power graph, an I/Q symbol polar graph and an
 * I/Q error metrics panel. The measurement constructor takes the measurement's data dictionary and
 * event connection manager, hands them to each control, and subscribes every control to this
 * view's two events. UpdateResults raises the trace update first and then two refreshes, one for
 * trace results and one for scalar results. A change of the DirtyMarker parameter is queued onto
 * the view's thread and shows or hides the dirty marker on the error metrics panel.
 */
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
	public class IqSymbolPolarViewDownlink : ResultsView
	{
        #region Fields
        /// <summary>
        /// Created in InitializeComponent; every other member uses these four controls, so they are
        /// valid only after that call.
        /// </summary>
        private IqSymbolPolarVectorResultControl m_iqPolarGraph;
        private IqErrorMetrics m_iqErrorMetrics;
        private CodeDomainBarResultControl m_cdpGraph;
        private SymbolPowerInChipResultControl m_symbolPowerGraph;
        private System.ComponentModel.IContainer components;
        private CdpCdma2kMeasurement m_cdpCdma2kMeasurement;
        /// <summary>
        /// Data dictionary of the measurement, shared by all four controls; set only by the
        /// measurement constructor, so it stays null on an instance built with the parameterless
        /// constructor.
        /// </summary>
        private IDataDictionary m_data;
        private EventConnectionManager m_eventConnectionMgr;
        /// <summary>
        /// DirtyMarker parameter whose value decides whether the error metrics dirty marker is
        /// visible.
        /// </summary>
        private IBooleanParameter m_dirtyFlag;
        #endregion Fields

        #region Events
        /// <summary>
        /// Fan out to the four result controls: subscribed in the measurement constructor,
        /// unsubscribed in Dispose and raised only by UpdateResults.
        /// </summary>
        public event EventHandler TraceUpdateEvent;
        public event EventHandler RefreshEvent;
        #endregion Events

        /// <summary>
        /// Builds the controls and layout but registers no windows, data or handlers, so
        /// UpdateResults raises nothing on such an instance.
        /// </summary>
        public IqSymbolPolarViewDownlink()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// theMeas must be a CdpCdma2kMeasurement; any other type makes the cast below throw
		/// InvalidCastException.
		/// </summary>
		public IqSymbolPolarViewDownlink(IMeasurement theMeas, EventConnectionManager eventConnectionMgr)
		{
            m_eventConnectionMgr = eventConnectionMgr;

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Add measurement specific controls as windows we can cycle through.
            AddWindow(m_cdpGraph);
            AddWindow(m_symbolPowerGraph);
            AddWindow(m_iqPolarGraph);
            AddWindow(m_iqErrorMetrics);

            // The code domain power graph is shown first, matching its NextWindowOrder of 1 set in
            // InitializeComponent.
            CurrentWindow = m_cdpGraph;

            // Get the parameters we'll use from the measurement
            m_cdpCdma2kMeasurement = (CdpCdma2kMeasurement)theMeas;
            IDataContainer dataContainer = m_cdpCdma2kMeasurement;
            m_data = dataContainer.DataDictionary;
            
            m_cdpGraph.InitializeParameters(DisplayNameStrings.CodeDomainPower3,
                                            m_data,
                                            m_eventConnectionMgr);

            // The downlink symbol power graph is configured for a base station (RadioDevice.BTS).
            m_symbolPowerGraph.InitializeParameters(DisplayNameStrings.SymbolPower1,
                                                    true,
                                                    RadioDevice.BTS,
                                                    m_data,
                                                    m_eventConnectionMgr,
                                                    9,
                                                    10);

            m_iqPolarGraph.InitializeParameters(m_data, eventConnectionMgr);
            m_iqErrorMetrics.InitializeParameters(m_data);

            m_cdpGraph.CodeDomainOvsfGraph.Name = NameStrings.GraphCodeDomainPower;
            m_symbolPowerGraph.SymbPowerGraph.Name = NameStrings.GraphSymbolPower;
            m_iqPolarGraph.IqPolarGraph.Name = NameStrings.GraphIqPolar;

            TraceUpdateEvent += m_cdpGraph.OnTraceDataUpdate;
            TraceUpdateEvent += m_iqPolarGraph.OnTraceDataUpdate;
            TraceUpdateEvent += m_symbolPowerGraph.OnTraceDataUpdate;
            TraceUpdateEvent += m_iqErrorMetrics.OnTraceDataUpdate;

            RefreshEvent += m_cdpGraph.OnRefresh;
            RefreshEvent += m_iqPolarGraph.OnRefresh;
            RefreshEvent += m_symbolPowerGraph.OnRefresh;
            RefreshEvent += m_iqErrorMetrics.OnRefresh;

            // The handler is registered through the event connection manager rather than with a
            // direct event subscription.
            m_dirtyFlag = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            m_eventConnectionMgr.Add(m_dirtyFlag, DirtyFlag_ValueChanged);

            // Runs after InitializeParameters, so these display settings are applied to a polar
            // control that already holds its data dictionary.
            InitializePolarGraph();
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
            	
                TraceUpdateEvent -= m_cdpGraph.OnTraceDataUpdate;
                TraceUpdateEvent -= m_iqPolarGraph.OnTraceDataUpdate;
                TraceUpdateEvent -= m_symbolPowerGraph.OnTraceDataUpdate;
                TraceUpdateEvent -= m_iqErrorMetrics.OnTraceDataUpdate;

                RefreshEvent -= m_cdpGraph.OnRefresh;
                RefreshEvent -= m_iqPolarGraph.OnRefresh;
                RefreshEvent -= m_symbolPowerGraph.OnRefresh;
                RefreshEvent -= m_iqErrorMetrics.OnRefresh;
            }

			base.Dispose(disposing);
        }

		/// <summary>
		/// Draws one pixel per symbol on both axes, uses the extended CDMA state shape and turns on
		/// a graticule that shows its scale per division.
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
		/// Creates the four controls, loads the dock layout from the resource stream and labels
		/// each control with the same string as its ResultName, all between BeginInit and EndInit
		/// of the docking manager so it receives the settings as one batch.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(IqSymbolPolarViewDownlink));
            this.m_iqPolarGraph = new IqSymbolPolarVectorResultControl();
            this.m_iqErrorMetrics = new IqErrorMetrics();
            this.m_cdpGraph = new CodeDomainBarResultControl();
            this.m_symbolPowerGraph = new SymbolPowerInChipResultControl();
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
            // 
            // _dockingManager
            // 
            this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
            this._dockingManager.SetDockLabel(this.m_iqPolarGraph, "IqSymbolPolarVectorGraph");
            this._dockingManager.SetDockLabel(this.m_iqErrorMetrics, "IqErrorMetrics");
            this._dockingManager.SetDockLabel(this.m_cdpGraph, "CodeDomainBarGraph");
            this._dockingManager.SetDockLabel(this.m_symbolPowerGraph, "SymbolPowerGraph");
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
            this.m_iqPolarGraph.Size = new System.Drawing.Size(424, 257);
            this.m_iqPolarGraph.TabIndex = 2;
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
            this.m_iqErrorMetrics.Size = new System.Drawing.Size(424, 257);
            this.m_iqErrorMetrics.TabIndex = 3;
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
            this.m_cdpGraph.Size = new System.Drawing.Size(424, 255);
            this.m_cdpGraph.TabIndex = 0;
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
            this.m_symbolPowerGraph.Size = new System.Drawing.Size(424, 255);
            this.m_symbolPowerGraph.TabIndex = 1;
            // 
            // IqSymbolPolarViewDownlink
            // 
            this.Name = "IqSymbolPolarViewDownlink";
            this.Size = new System.Drawing.Size(856, 560);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();

        }

        #region Properties

        public CodeDomainBarResultControl CdpGraph
        {
            get { return m_cdpGraph; }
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
        /// Order matters: the trace update reaches every control before the trace results refresh,
        /// which in turn comes before the scalar results refresh; each event reaches the controls
        /// in subscription order: code domain, polar, symbol power, error metrics.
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

        #region Resource Management
        /// <summary>
        /// Forwards to the code domain, symbol power and polar graphs, in that order.
        /// </summary>
        public void PrepareResources()
        {
            m_cdpGraph.PrepareResources();
            m_symbolPowerGraph.PrepareResources();
            m_iqPolarGraph.PrepareResources();
        }

        public void ReleaseResources()
        {
            m_cdpGraph.ReleaseResources();
            m_symbolPowerGraph.ReleaseResources();
            m_iqPolarGraph.ReleaseResources();
        }
        #endregion Resource Management

        #region Parameter Notification

        /// <summary>
        /// SafeBeginInvoke queues the update onto the view's thread; the flag is read inside the
        /// delegate, so the marker shows the value current when the delegate runs, not when the
        /// change was raised.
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

    }
}
