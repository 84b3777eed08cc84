using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Utils;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Physics;
using Agilent.SA.Types;
using Agilent.SA.ServicesProxies;
using Agilent.SA.Platform;
using Agilent.SA.Measurements.CodeDomainCdma2k;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.CodeDomainCdma2k
{
    /// <summary>
    /// Summary description for IqErrorView.
    /// </summary>

    [System.ComponentModel.DesignerCategory("")]
    public class IqErrorView : ResultsView
    {
        #region embedded types

        private delegate void TraceUpdateDel(object sender, EventArgs e);

        #endregion embedded types

        #region private class members

        private CdpCdma2kMeasurement m_cdpCdma2kMeasurement;
        private IDataDictionary m_data;
        private MagErrorVsSymbolResultControl m_magErrorVsSymbolGraph;
        private PhaseErrorVsSymbolResultControl m_phaseErrorVsSymbolGraph;
        private EvmVsSymbolResultControl m_evmVsSymbolGraph;
        private IqErrorMetrics m_iqErrorMetrics;

        private System.ComponentModel.IContainer components = null;
        private IBooleanParameter m_dirtyFlag; // Dirty flag indication.

        // event connection manager to manage events 
        EventConnectionManager m_eventConnectionMgr;

        #endregion private class members

        #region public events

        public event EventHandler TraceUpdateEvent;

        public event EventHandler RefreshEvent;

        #endregion public events

        #region public constructors, destructors

        /// <summary>
        /// Parameterless constructor leaves the measurement, data and event wiring unset; only the
        /// layout is built.
        /// </summary>
        public IqErrorView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// theMeas must be a CdpCdma2kMeasurement, or the cast below throws InvalidCastException.
        /// </summary>
        public IqErrorView(IMeasurement theMeas, EventConnectionManager eventConnectionMgr)
        {
            m_eventConnectionMgr = eventConnectionMgr;

            InitializeComponent();

            // Windows are added in the same order as their NextWindowOrder values, 1 to 4.
            AddWindow(m_magErrorVsSymbolGraph);
            AddWindow(m_phaseErrorVsSymbolGraph);
            AddWindow(m_evmVsSymbolGraph);
            AddWindow(m_iqErrorMetrics);

            // The magnitude error graph is the window that has focus when the view first opens.
            CurrentWindow = m_magErrorVsSymbolGraph;

            // since we're using a windows form we know we can cast it
            m_cdpCdma2kMeasurement = (CdpCdma2kMeasurement)theMeas;

            // This is redundant since DataContainer implements the interface
            // but if it wasn't implemented this way the "as" failure would throw
            // error
            m_data = (m_cdpCdma2kMeasurement as IDataContainer).DataDictionary;

            // 6=MagError, 7=PhaseError, 5=EVM.
            m_magErrorVsSymbolGraph.InitializeParameters(m_data, m_eventConnectionMgr, 6);
            // The third argument selects which result the graph shows: 7 is phase error here.
            m_phaseErrorVsSymbolGraph.InitializeParameters(m_data, m_eventConnectionMgr, 7);
            // 5 selects EVM, per the mapping above.
            m_evmVsSymbolGraph.InitializeParameters(m_data, m_eventConnectionMgr, 5);
            // The metrics table takes only the data dictionary; it has no result index and is not
            // wired to the connection manager.
            m_iqErrorMetrics.InitializeParameters(m_data);
            // SafeGet is used here; the handler below reads this parameter's Value, so the
            // dictionary needs a "DirtyMarker" entry.
            m_dirtyFlag = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            // The handler is registered through the connection manager rather than directly, so
            // the manager owns that subscription's lifetime.
            eventConnectionMgr.Add(m_dirtyFlag, DirtyFlag_ValueChanged);

            // Set the name of the graph. Make sure the name is the same as the original result JCA
            m_magErrorVsSymbolGraph.IqErrorVsSymbolGraph.Name = NameStrings.GraphSymbolMagError;
            // Must stay in step with the name strings other code uses to find this graph.
            m_phaseErrorVsSymbolGraph.IqErrorVsSymbolGraph.Name = NameStrings.GraphSymbolPhaseError; 
            m_evmVsSymbolGraph.IqErrorVsSymbolGraph.Name = NameStrings.GraphSymbolEvm;

            // Subscribing to the event.
            // Connecting the Trace Update Event with the IqErrHandler OnTraceDataUpdate.
            TraceUpdateEvent += new EventHandler(m_magErrorVsSymbolGraph.IqErrorGraphHandler.OnTraceDataUpdate);
            TraceUpdateEvent += new EventHandler(m_phaseErrorVsSymbolGraph.IqErrorGraphHandler.OnTraceDataUpdate);
            TraceUpdateEvent += new EventHandler(m_evmVsSymbolGraph.IqErrorGraphHandler.OnTraceDataUpdate);
            TraceUpdateEvent += new EventHandler(m_iqErrorMetrics.OnTraceDataUpdate);

            // Connect refresh event with the IqErrHandler OnRefresh
            // This is needed to register the GOR object with the data dictionary after results are inited
            // basically from init to stop we don't need this, but it is need after re-init from ModifySettings()
            RefreshEvent += new EventHandler(m_magErrorVsSymbolGraph.IqErrorGraphHandler.OnRefresh);
            RefreshEvent += new EventHandler(m_phaseErrorVsSymbolGraph.IqErrorGraphHandler.OnRefresh);
            RefreshEvent += new EventHandler(m_evmVsSymbolGraph.IqErrorGraphHandler.OnRefresh);
            RefreshEvent += new EventHandler(m_iqErrorMetrics.OnRefresh);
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

                // unsubscribe to the events.
                TraceUpdateEvent -= new EventHandler(m_magErrorVsSymbolGraph.IqErrorGraphHandler.OnTraceDataUpdate);
                TraceUpdateEvent -= new EventHandler(m_phaseErrorVsSymbolGraph.IqErrorGraphHandler.OnTraceDataUpdate);
                TraceUpdateEvent -= new EventHandler(m_evmVsSymbolGraph.IqErrorGraphHandler.OnTraceDataUpdate);
                TraceUpdateEvent -= new EventHandler(m_iqErrorMetrics.OnTraceDataUpdate);

                // Same pairing as the trace subscriptions: each line matches one in the
                // constructor.
                RefreshEvent -= new EventHandler(m_magErrorVsSymbolGraph.IqErrorGraphHandler.OnRefresh);
                RefreshEvent -= new EventHandler(m_phaseErrorVsSymbolGraph.IqErrorGraphHandler.OnRefresh);
                RefreshEvent -= new EventHandler(m_evmVsSymbolGraph.IqErrorGraphHandler.OnRefresh);
                RefreshEvent -= new EventHandler(m_iqErrorMetrics.OnRefresh);
            }

            // Base disposal runs last so the child controls' handlers are still reachable while
            // unsubscribing above.
            base.Dispose(disposing);
        }

        /// <summary>
        /// The dock layout comes from the resource stream; the dock labels must match the names
        /// stored in that layout.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(IqErrorView));
            this.m_magErrorVsSymbolGraph = new MagErrorVsSymbolResultControl();
            this.m_phaseErrorVsSymbolGraph = new PhaseErrorVsSymbolResultControl();
            this.m_evmVsSymbolGraph = new EvmVsSymbolResultControl();
            this.m_iqErrorMetrics = new IqErrorMetrics();
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
            this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
            this._dockingManager.SetDockLabel(this.m_magErrorVsSymbolGraph, "MagErrorVsSymbolGraph");
            this._dockingManager.SetDockLabel(this.m_phaseErrorVsSymbolGraph, "PhaseErrorVsSymbolGraph");
            this._dockingManager.SetDockLabel(this.m_evmVsSymbolGraph, "EvmVsSymbolGraph");
            this._dockingManager.SetDockLabel(this.m_iqErrorMetrics, "IqErrorMetrics");
            // 
            // magErrorVsSymbolGraph
            // 
            this.m_magErrorVsSymbolGraph.Caption = "";
            this.m_magErrorVsSymbolGraph.DesiredSize = new System.Drawing.Size(120, 232);
            this._dockingManager.SetEnableDocking(this.m_magErrorVsSymbolGraph, true);
            this.m_magErrorVsSymbolGraph.Location = new System.Drawing.Point(1, 21);
            this.m_magErrorVsSymbolGraph.Name = "m_magErrorVsSymbolGraph";
            this.m_magErrorVsSymbolGraph.NextWindowOrder = 1;
            this.m_magErrorVsSymbolGraph.ResultName = "MagErrorVsSymbolGraph";
            this.m_magErrorVsSymbolGraph.Size = new System.Drawing.Size(412, 250);
            this.m_magErrorVsSymbolGraph.TabIndex = 0;
            // 
            // phaseErrorVsSymbolGraph
            // 
            this.m_phaseErrorVsSymbolGraph.Caption = "";
            this.m_phaseErrorVsSymbolGraph.DesiredSize = new System.Drawing.Size(120, 232);
            this._dockingManager.SetEnableDocking(this.m_phaseErrorVsSymbolGraph, true);
            this.m_phaseErrorVsSymbolGraph.Location = new System.Drawing.Point(1, 21);
            this.m_phaseErrorVsSymbolGraph.Name = "m_phaseErrorVsSymbolGraph";
            this.m_phaseErrorVsSymbolGraph.NextWindowOrder = 2;
            this.m_phaseErrorVsSymbolGraph.ResultName = "PhaseErrorVsSymbolGraph";
            this.m_phaseErrorVsSymbolGraph.Size = new System.Drawing.Size(412, 250);
            this.m_phaseErrorVsSymbolGraph.TabIndex = 1;
            // 
            // evmVsSymbolGraph
            // 
            this.m_evmVsSymbolGraph.Caption = "";
            this.m_evmVsSymbolGraph.DesiredSize = new System.Drawing.Size(120, 232);
            this._dockingManager.SetEnableDocking(this.m_evmVsSymbolGraph, true);
            this.m_evmVsSymbolGraph.Location = new System.Drawing.Point(1, 21);
            this.m_evmVsSymbolGraph.Name = "m_evmVsSymbolGraph";
            this.m_evmVsSymbolGraph.NextWindowOrder = 3;
            this.m_evmVsSymbolGraph.ResultName = "EvmVsSymbolGraph";
            this.m_evmVsSymbolGraph.Size = new System.Drawing.Size(412, 246);
            this.m_evmVsSymbolGraph.TabIndex = 2;
            // 
            // iqErrorMetrics
            // 
            this.m_iqErrorMetrics.Caption = "";
            this.m_iqErrorMetrics.DesiredSize = new System.Drawing.Size(120, 232);
            this._dockingManager.SetEnableDocking(this.m_iqErrorMetrics, true);
            this.m_iqErrorMetrics.Location = new System.Drawing.Point(1, 21);
            this.m_iqErrorMetrics.Name = "m_iqErrorMetrics";
            this.m_iqErrorMetrics.NextWindowOrder = 4;
            this.m_iqErrorMetrics.ResultName = "IqErrorMetrics";
            this.m_iqErrorMetrics.Size = new System.Drawing.Size(412, 246);
            this.m_iqErrorMetrics.TabIndex = 3;
            // 
            // IqErrorView
            // 
            this.Name = "IqErrorView";
            this.Size = new System.Drawing.Size(832, 544);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();

        }

        #endregion public constructors, destructors

        #region public properties

        public MagErrorVsSymbolResultControl MagErrorVsSymbolGraph
        {
            get { return m_magErrorVsSymbolGraph; }
        }

        public PhaseErrorVsSymbolResultControl PhaseErrorVsSymbolGraph
        {
            get { return m_phaseErrorVsSymbolGraph; }
        }

        public EvmVsSymbolResultControl EvmVsSymbolGraph
        {
            get { return m_evmVsSymbolGraph;}
        }

        public IqErrorMetrics IqErrorMetrics
        {
            get { return m_iqErrorMetrics; }
        }
        /// <summary>
        /// get the event manager
        /// </summary>
        public EventConnectionManager EventConnectionMgr
        {
            get { return m_eventConnectionMgr; }
        }
        #endregion public properties

        #region public methods

        /// <summary>
        /// update the results by emitting TraceUpdateEvent and Refresh event.
        /// </summary>
        public void UpdateResults()
        {
            // emit Trace update Event
            if (TraceUpdateEvent != null)
            {
                // Trace data is pushed to all four displays before the refresh calls, so handlers
                // that re-register on refresh see the new data already delivered.
                TraceUpdateEvent(this, EventArgs.Empty);
            }

            // Emit Refresh Event.
            if (RefreshEvent != null)
            {
                // Each subscriber receives two refresh calls, first for trace results and then for
                // scalar results, so handlers must tolerate being called twice per update.
                RefreshEvent(this, new RefreshEventArgs("TraceResults"));
                RefreshEvent(this, new RefreshEventArgs("ScalarResults"));
            }
        }

        #endregion public methods

        #region private methods

        /// <summary>
        /// Handler for the Trace Data Update event.
        /// </summary>
        /// <param name="sender">source of the event</param>
        /// <param name="e">IqErrEventArgs</param>
        private void OnTraceDataUpdate(object sender, EventArgs e)
        {
            // check for null events e
            if (((CodeDomainMeasEventArgs)e) != null)
            {
                // capture event locally as field event may be set to null concurrently
                EventHandler localUpdate = TraceUpdateEvent;

                // Marshals the update onto the UI thread; the copied delegate list is used so a
                // concurrent unsubscribe cannot null the event between the check and the call.
                ControlsHelper.SafeBeginInvoke(this, delegate()
                {
                    if (localUpdate != null)
                    {
                        localUpdate(this, e);
                    }
                });
            }
        }

        /// <summary>
        /// Refresh event handler.
        /// </summary>
        /// <param name="sender">source object</param>
        /// <param name="e">EventArgs</param>
        private void OnRefresh(object sender, EventArgs e)
        {
            // The cast throws if e is not a RefreshEventArgs, although the value itself is not
            // used afterwards.
            RefreshEventArgs refreshEventArgs = ((RefreshEventArgs)e);
            if (RefreshEvent != null)
            {
                // Re-raises both refresh kinds whatever kind arrived, so a single incoming refresh
                // fans out to trace and scalar results.
                RefreshEvent(this, new RefreshEventArgs("TraceResults"));
                RefreshEvent(this, new RefreshEventArgs("ScalarResults"));
            }
        }

        /// <summary>
        /// IQ Err Dirty flag.
        /// This flag is called once the dirty parameter is called.
        /// </summary>
        /// <param name="sender">source object</param>
        /// <param name="e">EventArgs</param>
        private void DirtyFlag_ValueChanged(object sender, EventArgs e)
        {
            // The dirty parameter can change off the UI thread, so the marker update is posted to
            // the control's thread before touching the metrics display.
            ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                // Show or hide the dirty marker of the metrics display
                Agilent.SA.Graph.MetricsDisplayBase metricsDisplay = (Agilent.SA.Graph.MetricsDisplayBase)m_iqErrorMetrics.IqErrMetrics;
                // The marker follows the parameter value each time it changes: true shows it,
                // false hides it.
                metricsDisplay.DirtyMarker.Visible = m_dirtyFlag.Value;
                // Refresh once.
                m_iqErrorMetrics.IqErrMetrics.Invalidate(false);
            });
        }

        #endregion private methods

        #region IResultHost overrides

        /// <summary>
        /// Mark resources as being used.
        /// </summary>
        public new void PrepareResources()
        {
            // nothing to do here
        }

        /// <summary>
        /// Release the following resources:
        /// 1) recovery save file
        /// </summary>
        public new void ReleaseResources()
        {
            // release temp file for recovery
            m_evmVsSymbolGraph.ReleaseResources();
            // Only the three graphs hold recovery files; the metrics table has nothing to release.
            m_magErrorVsSymbolGraph.ReleaseResources();
            m_phaseErrorVsSymbolGraph.ReleaseResources();
        }

        #endregion IResultHost overrides
    }
}
