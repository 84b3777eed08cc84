/*
 * Shows EDGE EVM scalar results as text in an IqErrorMetricsEdgeEvm window, and hosts that window
 * next to three per-symbol error graphs. IqErrorMetrics binds named parameters and results from a
 * data dictionary in InitializeParameters. It then rewrites the window's text on each trace
 * update: timing rows in time or symbol units, and fail indicators gated by the limit-test flag.
 * InitializeParameters must run before any update or unit-change event, because every bound field
 * is null until then. IqErrorView creates the four windows and registers them with its base
 * ResultsView. It stores them in an EdgeEvmViewContainer when one is given, and in its own fields
 * otherwise. It also forwards trace updates to TraceUpdateEvent on the UI thread.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using Agilent.SA.Graph;
using Agilent.SA.Types;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.EdgeEvm
{
    /// <summary>
    /// Result control holding one IqErrorMetricsEdgeEvm window, docked to fill it and set up in
    /// InitializeComponent.
    /// </summary>
    [DesignerCategory("")]
    public class IqErrorMetrics : ResultControl
    {
        #region constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public IqErrorMetrics()
        {
            // Standard Windows designer

            InitializeComponent();

            // Must follow InitializeComponent, because m_iqErrorMetrics is null until the designer
            // code creates it.
            DefaultMetrics = m_iqErrorMetrics;
        }

        /// <summary>
        /// Clean up any resources being used
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on an explicit Dispose, not from a finalizer.
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }

            // The base class is released last, after this control's own components.
            base.Dispose(disposing);
        }

        #endregion

        #region accessors

        /// <summary>
        /// The window
        /// </summary>
        public IqErrorMetricsEdgeEvm IqErrMetrics
        {
            // Returns the same window instance that is handed to the base as DefaultMetrics.
            get { return m_iqErrorMetrics; }
        }

        #endregion

        #region initialization

        /// <summary>
        /// Initializer
        /// </summary>
        /// <param name="data">The result dictionary</param>
        public void InitializeParameters(IDataDictionary data)
        {
            // Remember
            m_data = data;

            // Initialize stuff
            InitializeParameterObjects();
            // Parameters are bound before results, and events are connected last.
            InitializeResultObjects();
            // Must follow InitializeParameterObjects, because the event manager is given the
            // already bound m_timeOffsetUnit.
            ConnectEventsToMgr();
        }

        /// <summary>
        /// Attach to the parameter objects
        /// </summary>
        private void InitializeParameterObjects()
        {
            // Bind
            m_averageMode = (IEnumParameter)m_data.SafeBind("Average Mode", typeof(IEnumParameter));
            // Its value picks time or symbol units in UpdateTimeOffsetResults, and changing it
            // triggers OnTimeOffsetUnit_ValueChanged.
            m_timeOffsetUnit = (IEnumParameter)m_data.SafeBind("TimeOffsetUnit", typeof(IEnumParameter));
            // When true, UpdatePassFailFlags reads the limit trace; when false, it hides every
            // fail indicator.
            m_limitTest = (IBooleanParameter)m_data.SafeBind("LimistTest", typeof(IBooleanParameter));
        }

        /// <summary>
        /// Attach to the results
        /// </summary>        
        private void InitializeResultObjects()
        {
            // Bind

            m_traceArray = m_data.SafeGet<SAListParameterArray<double>>("TraceArray");
            
            // Each result is bound once by dictionary key, and its Value is read fresh on every
            // update rather than cached here.
            m_sresEvm95th = (IDoubleParameter)m_data.SafeBind("SresEvm95th", typeof(IDoubleParameter));
            m_sresEvmRms = (IDoubleParameter)m_data.SafeBind("SresEvmRms", typeof(IDoubleParameter));
            m_sresEvmRmsMax = (IDoubleParameter)m_data.SafeBind("SresEvmRmsMax", typeof(IDoubleParameter));
            m_sresEvmPeak = (IDoubleParameter)m_data.SafeBind("SresEvmPeak", typeof(IDoubleParameter));
            m_sresEvmPeakMax = (IDoubleParameter)m_data.SafeBind("SresEvmPeakMax", typeof(IDoubleParameter));
            m_sresEvmPeakSym = (IDoubleParameter)m_data.SafeBind("SresEvmPeakSym", typeof(IDoubleParameter));
            m_sresMagErr = (IDoubleParameter)m_data.SafeBind("SresMagErr", typeof(IDoubleParameter));
            // The dictionary key here is SresPhaseErrRms, which differs from the field name.
            m_sresPhaseErr = (IDoubleParameter)m_data.SafeBind("SresPhaseErrRms", typeof(IDoubleParameter));
            m_sresFreqErr = (IDoubleParameter)m_data.SafeBind("SresFreqErr", typeof(IDoubleParameter));
            m_sresIqOffset = (IDoubleParameter)m_data.SafeBind("SresIqOffset", typeof(IDoubleParameter));
            m_sresAmpDroop = (IDoubleParameter)m_data.SafeBind("SresAmpDroop", typeof(IDoubleParameter));
            m_sresT0Offset = (IDoubleParameter)m_data.SafeBind("SresT0Offset", typeof(IDoubleParameter));
            m_sresTsc = (IDoubleParameter)m_data.SafeBind("SresTsc", typeof(IDoubleParameter));
            m_sresAMPMOffset = (IDoubleParameter)m_data.SafeBind("SresAMPMOffset", typeof(IDoubleParameter));
            // The Sym variants hold the symbol-unit counterparts shown when the offset unit is not
            // Time.
            m_sresT0OffsetSym = (IDoubleParameter)m_data.SafeBind("SresT0OffsetSym", typeof(IDoubleParameter));
            m_sresAMPMOffsetSym = (IDoubleParameter)m_data.SafeBind("SresAMPMOffsetSym", typeof(IDoubleParameter));
        }
        #region private data
        private delegate void TraceUpdateDel(
            Object sender,
            EventArgs e);
        #endregion

        /// <summary>
        /// Connect events to this object
        /// </summary>
        private void ConnectEventsToMgr()
        {
            // Add to the event connection manager
            EventConnectionManager.Add(
                m_timeOffsetUnit,
                new EventHandler(OnTimeOffsetUnit_ValueChanged));
        }
        #endregion

        #region update handlers
        private void SetUnit()
        {
        }

        /// <summary>
        /// Handle trace data updated event
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event data</param>
        public void OnTraceDataUpdate(
            Object sender,
            EventArgs e)
        {
            // Queues the work onto this control's thread without blocking the caller, so results
            // are read when the delegate runs, not when the event fires.
            ControlsHelper.SafeBeginInvoke(
                this,
                new MethodInvoker(
                    delegate()
                    {
                        // The metrics are passed the standard F2 format, two decimal places.
                        DisplayUtil.SetTextDisplayDoubleValue(m_iqErrorMetrics.ValueEvmRmsAvg, m_sresEvmRms.Value, "F2");
                        DisplayUtil.SetTextDisplayDoubleValue(m_iqErrorMetrics.ValueEvmRmsMax, m_sresEvmRmsMax.Value, "F2");
                        DisplayUtil.SetTextDisplayDoubleValue(m_iqErrorMetrics.ValueEvmPeakAvg, m_sresEvmPeak.Value, "F2");
                        DisplayUtil.SetTextDisplayDoubleValue(m_iqErrorMetrics.ValueEvmPeakMax, m_sresEvmPeakMax.Value, "F2");
                        // The cast to int truncates toward zero before formatting, so for example
                        // 12.7 becomes 12.
                        DisplayUtil.SetTextDisplayString(m_iqErrorMetrics.ValuePeakEvmSymbolLocation, "at symbol " + ((int)m_sresEvmPeakSym.Value).ToString("F2"));
                        DisplayUtil.SetTextDisplayDoubleValue(m_iqErrorMetrics.Value95PercentEvm, m_sresEvm95th.Value, "F2");
                        DisplayUtil.SetTextDisplayDoubleValue(m_iqErrorMetrics.ValueMagError, m_sresMagErr.Value, "F2");
                        DisplayUtil.SetTextDisplayDoubleValue(m_iqErrorMetrics.ValuePhaseError, m_sresPhaseErr.Value, "F2", Double.MinValue);
                        // The frequency error goes through the frequency-specific display helper
                        // instead of the plain double one.
                        DisplayUtil.SetTextDisplayFreqValue(m_iqErrorMetrics.ValueFreqError, m_sresFreqErr.Value, "F2", Double.MinValue);
                        DisplayUtil.SetTextDisplayDoubleValue(m_iqErrorMetrics.ValueIqOriginOffset, m_sresIqOffset.Value, "F2");
                        DisplayUtil.SetTextDisplayDoubleValue(m_iqErrorMetrics.ValueAmplitudeDroop, m_sresAmpDroop.Value, "F2");

                        //Timing-related
                        UpdateTimeOffsetResults();

                        //Limit Test
                        UpdatePassFailFlags();

                        // Update the display
                        m_iqErrorMetrics.Invalidate();
                    }));
        }

        /// <summary>
        /// Shared by the trace update and the unit-change handler, so a unit change re-renders from
        /// the current bound values without new data; both callers run it on the UI thread.
        /// </summary>
        private void UpdateTimeOffsetResults()
        {
            //offset units
            if ((TimeOffsetUnitType)m_timeOffsetUnit.Value == TimeOffsetUnitType.Time)
            {
                //time units
                DisplayUtil.SetTextDisplayTimeValue(m_iqErrorMetrics.ValueT0Offset, m_sresT0Offset.Value, "F3");
                // In time units, both timing offsets use the time display helper with three
                // decimals.
                DisplayUtil.SetTextDisplayTimeValue(m_iqErrorMetrics.ValueAmPmOffset, m_sresAMPMOffset.Value, "F3");
            }
            else
            {
                //to Symbol
                DisplayUtil.SetTextDisplayString(m_iqErrorMetrics.ValueT0Offset, m_sresT0OffsetSym.Value.ToString("F4") + " symb", m_sresT0OffsetSym.Value);
                // In symbol units, the text is built here with four decimals and a " symb" suffix,
                // so 0.25 shows as "0.2500 symb"; the raw value is passed alongside.
                DisplayUtil.SetTextDisplayString(m_iqErrorMetrics.ValueAmPmOffset, m_sresAMPMOffsetSym.Value.ToString("F4") + " symb", m_sresAMPMOffsetSym.Value);
            }
        }

        /// <summary>
        /// Update pass/fail flags
        /// </summary>
        private void UpdatePassFailFlags()
        {
            //Limit Test
            if (m_limitTest.Value)
            {
                //Get the limit results
                ListValue trace = m_traceArray[25].Value;
                // A missing trace or one shorter than seven entries returns early, leaving the
                // fail indicators as the previous update left them.
                if (trace == null || trace.Length < 7)
                    return; //25 = Limits

                //The order of trace:
                //1. Max EVM RMS Limit Ind
                //2. Max Peak EVM Limit Ind
                //3. Max EVM 95% Limit Ind
                //4. Max IQ Origin Offset Limit Ind
                //5. Max Freq Error Limit Ind
                //6. Min OBW Limit Ind
                //7. Min ACLR Limit Ind
                ArrayUtil.CopyToArray(trace, ref m_trace);

                // Each flag counts as a fail only when exactly 1; 0 or any other value hides its
                // indicator. Entries 0 to 4 map in order to RMS EVM, peak EVM, 95th-percentile
                // EVM, IQ origin offset and frequency error.
                if (m_trace[0] == 1)
                    m_iqErrorMetrics.FailIndEvmRms.Visible = true;
                else
                    m_iqErrorMetrics.FailIndEvmRms.Visible = false;
                if (m_trace[1] == 1)
                    m_iqErrorMetrics.FailIndEvmPeak.Visible = true;
                else
                    m_iqErrorMetrics.FailIndEvmPeak.Visible = false;
                if (m_trace[2] == 1)
                    m_iqErrorMetrics.FailIndEvm95Tile.Visible = true;
                else
                    m_iqErrorMetrics.FailIndEvm95Tile.Visible = false;
                if (m_trace[3] == 1)
                    m_iqErrorMetrics.FailIndIqOffset.Visible = true;
                else
                    m_iqErrorMetrics.FailIndIqOffset.Visible = false;
                if (m_trace[4] == 1)
                    m_iqErrorMetrics.FailIndFreqErr.Visible = true;
                else
                    m_iqErrorMetrics.FailIndFreqErr.Visible = false;
            }
            else //Hide fail indicators
            {
                // With the limit test off, all five indicators are hidden whatever the trace
                // holds.
                m_iqErrorMetrics.FailIndEvmRms.Visible = false;
                m_iqErrorMetrics.FailIndEvmPeak.Visible = false;
                m_iqErrorMetrics.FailIndEvm95Tile.Visible = false;
                m_iqErrorMetrics.FailIndIqOffset.Visible = false;
                m_iqErrorMetrics.FailIndFreqErr.Visible = false;
            }
        }

        /// <summary>
        /// Handles refresh events
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event data</param>
        public void OnRefresh(
            object sender,
            EventArgs e)
        {
            // Convert
            RefreshEventArgs args = (RefreshEventArgs)e;

            // Handle by type
            switch (args.RefreshType)
            {
                // Only the ScalarResults refresh type repaints the window; other refresh types
                // fall through with no effect.
                case "ScalarResults":
                    // Update the display
                    m_iqErrorMetrics.Invalidate();
                    break;
            }
        }

        /// <summary>
        /// Handle timing offset unit change events
        /// </summary>
        private void OnTimeOffsetUnit_ValueChanged(
            object sender,
            EventArgs e)
        {
            // Marshall
            ControlsHelper.SafeBeginInvoke(
                this,
                new MethodInvoker(
                    delegate()
                    {
                        // Only the two timing rows are rewritten, because the unit change affects
                        // nothing else in the window.
                        UpdateTimeOffsetResults();

                        // Redraw
                        m_iqErrorMetrics.Invalidate();
                    }));
        }
        #endregion
        #region components

        /// <summary>
        /// Stays null unless something assigns it, in which case Dispose releases it.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_iqErrorMetrics = new IqErrorMetricsEdgeEvm();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(408, 312);
            // 
            // m_iqErrorMetrics
            // 
            this.m_iqErrorMetrics.BackColor = System.Drawing.Color.Black;
            this.m_iqErrorMetrics.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_iqErrorMetrics.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_iqErrorMetrics.Location = new System.Drawing.Point(0, 0);
            this.m_iqErrorMetrics.MetricsAquaColor = System.Drawing.Color.Aqua;
            this.m_iqErrorMetrics.MetricsBackColor = System.Drawing.Color.Black;
            this.m_iqErrorMetrics.MetricsRedColor = System.Drawing.Color.Red;
            this.m_iqErrorMetrics.MetricsTextColor = System.Drawing.Color.White;
            this.m_iqErrorMetrics.MetricsYellowColor = System.Drawing.Color.Yellow;
            this.m_iqErrorMetrics.Name = "m_iqErrorMetrics";
            this.m_iqErrorMetrics.Size = new System.Drawing.Size(408, 312);
            this.m_iqErrorMetrics.TabIndex = 1;
            this.m_iqErrorMetrics.Theme = default(Themes);
            // 
            // IqErrorMetrics
            // 
            this.Controls.Add(this.m_iqErrorMetrics);
            this.Name = "IqErrorMetrics";
            this.Size = new System.Drawing.Size(408, 312);
            this.Controls.SetChildIndex(this.m_iqErrorMetrics, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);
        }
        #endregion

        #region private data

        // The window
        private IqErrorMetricsEdgeEvm m_iqErrorMetrics;

        private IDataDictionary m_data;
        
        /// <summary>
        /// Indexed list of traces; UpdatePassFailFlags reads only the entry at index 25.
        /// </summary>
        private SAListParameterArray<double> m_traceArray;

        /// <summary>
        /// Buffer filled by ArrayUtil.CopyToArray through a ref argument from the limit trace.
        /// </summary>
        private double[] m_trace;
        
        IEnumParameter m_averageMode;
        IEnumParameter m_timeOffsetUnit;
        IBooleanParameter m_limitTest;
        
        IDoubleParameter m_sresEvm95th;
        IDoubleParameter m_sresEvmRms;
        IDoubleParameter m_sresEvmRmsMax;
        IDoubleParameter m_sresEvmPeak;
        IDoubleParameter m_sresEvmPeakMax;
        IDoubleParameter m_sresEvmPeakSym;
        IDoubleParameter m_sresMagErr;
        IDoubleParameter m_sresPhaseErr;
        IDoubleParameter m_sresFreqErr;
        IDoubleParameter m_sresIqOffset;
        IDoubleParameter m_sresAmpDroop;
        IDoubleParameter m_sresT0Offset;
        IDoubleParameter m_sresTsc;
        IDoubleParameter m_sresAMPMOffset;
        IDoubleParameter m_sresT0OffsetSym;
        IDoubleParameter m_sresAMPMOffsetSym;
        #endregion
    }

    #region wrapper
    /// <summary>
    /// Wrapper control for auto-persistence support
    /// </summary>
    [DesignerCategory("")]
    public class IqErrorView : ResultsView
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public IqErrorView()
        {
            // Here _viewContainer is still null, so the graphs are held in this view's own fields.
            InitializeComponent();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="theMeas">The measurement object</param>
        /// <param name="viewContainer">The view container</param>
        public IqErrorView(
            IMeasurement theMeas,
            EdgeEvmViewContainer viewContainer)
        {

            // Must be assigned before InitializeComponent, because the property setters used there
            // send the new windows into the container when it is non-null.
            _viewContainer = viewContainer; 

            // GUI initialization 
            InitializeComponent();
                               
            // Add to the base class
            AddWindow(MagErrorVsSymbolGraph);
            // Windows are registered in the same order as their NextWindowOrder values, 1 to 4.
            AddWindow(PhaseErrorVsSymbolGraph);
            AddWindow(EvmVsSymbolGraph);
            AddWindow(IqErrorMetrics);

            // The magnitude error graph is the window shown first.
            CurrentWindow = MagErrorVsSymbolGraph;

            // Initialize
            m_edgeEvmMeas = (EdgeEvmMeasurement)theMeas;
            // The measurement must be an EdgeEvmMeasurement that also implements IDataContainer;
            // otherwise one of the two casts throws InvalidCastException.
            IDataContainer ipDataContainer = (IDataContainer)m_edgeEvmMeas;
            // Kept as this view's result dictionary.
            m_data = ipDataContainer.DataDictionary;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Same dispose pattern as IqErrorMetrics: owned components are released only on an
            // explicit Dispose, then the base.
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(IqErrorView));
            this.MagErrorVsSymbolGraph = new MagErrorVsSymbolGraph();
            this.PhaseErrorVsSymbolGraph = new PhaseErrorVsSymbolGraph();
            this.EvmVsSymbolGraph = new EvmVsSymbolGraph();
            this.IqErrorMetrics = new IqErrorMetrics();
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();

            // 
            // _dockingManager
            //
            this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
            this._dockingManager.SetDockLabel(this.MagErrorVsSymbolGraph, "MagErrorVsSymbolGraph");
            this._dockingManager.SetDockLabel(this.PhaseErrorVsSymbolGraph, "PhaseErrorVsSymbolGraph");
            this._dockingManager.SetDockLabel(this.EvmVsSymbolGraph, "EvmVsSymbolGraph");
            this._dockingManager.SetDockLabel(this.IqErrorMetrics, "IqErrorMetrics");

            // 
            // MagErrorVsSymbolGraph
            // 
            this.MagErrorVsSymbolGraph.Caption = "";
            this.MagErrorVsSymbolGraph.DesiredSize = new System.Drawing.Size(120, 232);
            this._dockingManager.SetEnableDocking(this.MagErrorVsSymbolGraph, true);
            this.MagErrorVsSymbolGraph.Location = new System.Drawing.Point(1, 21);
            this.MagErrorVsSymbolGraph.Name = "m_magErrorVsSymbolGraph";
            this.MagErrorVsSymbolGraph.NextWindowOrder = 1;
            this.MagErrorVsSymbolGraph.ResultName = "MagErrorVsSymbolGraph";
            this.MagErrorVsSymbolGraph.Size = new System.Drawing.Size(412, 250);
            this.MagErrorVsSymbolGraph.TabIndex = 0;
            // 
            // PhaseErrorVsSymbolGraph
            // 
            this.PhaseErrorVsSymbolGraph.Caption = "";
            this.PhaseErrorVsSymbolGraph.DesiredSize = new System.Drawing.Size(120, 232);
            this._dockingManager.SetEnableDocking(this.PhaseErrorVsSymbolGraph, true);
            this.PhaseErrorVsSymbolGraph.Location = new System.Drawing.Point(1, 21);
            this.PhaseErrorVsSymbolGraph.Name = "m_phaseErrorVsSymbolGraph";
            this.PhaseErrorVsSymbolGraph.NextWindowOrder = 2;
            this.PhaseErrorVsSymbolGraph.ResultName = "PhaseErrorVsSymbolGraph";
            this.PhaseErrorVsSymbolGraph.Size = new System.Drawing.Size(412, 250);
            this.PhaseErrorVsSymbolGraph.TabIndex = 1;
            // 
            // EvmVsSymbolGraph
            //
            this.EvmVsSymbolGraph.Caption = "";
            this.EvmVsSymbolGraph.DesiredSize = new System.Drawing.Size(120, 232);
            this._dockingManager.SetEnableDocking(this.EvmVsSymbolGraph, true);
            this.EvmVsSymbolGraph.Location = new System.Drawing.Point(1, 21);
            this.EvmVsSymbolGraph.Name = "m_evmVsSymbolGraph";
            this.EvmVsSymbolGraph.NextWindowOrder = 3;
            this.EvmVsSymbolGraph.ResultName = "EvmVsSymbolGraph";
            this.EvmVsSymbolGraph.Size = new System.Drawing.Size(412, 246);
            this.EvmVsSymbolGraph.TabIndex = 2;
            // 
            // IqErrorMetrics
            // 
            this.IqErrorMetrics.Caption = "";
            this.IqErrorMetrics.DesiredSize = new System.Drawing.Size(120, 232);
            this._dockingManager.SetEnableDocking(this.IqErrorMetrics, true);
            this.IqErrorMetrics.Location = new System.Drawing.Point(1, 21);
            this.IqErrorMetrics.Name = "m_iqErrorMetrics";
            this.IqErrorMetrics.NextWindowOrder = 4;
            this.IqErrorMetrics.ResultName = "IqErrorMetrics";
            this.IqErrorMetrics.Size = new System.Drawing.Size(412, 246);
            this.IqErrorMetrics.TabIndex = 3;

            // 
            // IqErrorView
            // 
            this.Name = "IqErrorView";
            this.Size = new System.Drawing.Size(832, 544);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();

        }
        #endregion

        #region accessors

        /// <summary>
        /// The event connection manager
        /// </summary>
        public EventConnectionManager EventConnectionMgr
        {
            // Exposes the base class's EventConnectionManager to outside callers.
            get { return EventConnectionManager; }
        }

        /// <summary>
        /// The graph windows live in the view container when _viewContainer is set, so the container
        /// and this view share the same instances; otherwise they are held by this view.
        /// </summary>
        public MagErrorVsSymbolGraph MagErrorVsSymbolGraph
        {
            // With a container, reads and writes go to it, so the container and this view always
            // see the same window instance; without one, the local field is used.
            get { return _viewContainer != null ? _viewContainer.MagErrorVsSymbolGraph : m_magErrorVsSymbolGraph; }
            set { if (_viewContainer != null) _viewContainer.MagErrorVsSymbolGraph = value; else m_magErrorVsSymbolGraph = value; }
        }

        public PhaseErrorVsSymbolGraph PhaseErrorVsSymbolGraph
        {
            // Same routing as MagErrorVsSymbolGraph.
            get { return _viewContainer != null ? _viewContainer.PhaseErrorVsSymbolGraph : m_phaseErrorVsSymbolGraph; }
            set { if (_viewContainer != null) _viewContainer.PhaseErrorVsSymbolGraph = value; else m_phaseErrorVsSymbolGraph = value; }
        }

        public EvmVsSymbolGraph EvmVsSymbolGraph
        {
            // Same routing as MagErrorVsSymbolGraph.
            get { return _viewContainer != null ? _viewContainer.EvmVsSymbolGraph : m_evmVsSymbolGraph; }
            set { if (_viewContainer != null) _viewContainer.EvmVsSymbolGraph = value; else m_evmVsSymbolGraph = value; }
        }

        public IqErrorMetrics IqErrorMetrics
        {
            // Same routing, applied to the metrics window.
            get { return _viewContainer != null ? _viewContainer.IqErrorMetrics : m_iqErrorMetrics; }
            set { if (_viewContainer != null) _viewContainer.IqErrorMetrics = value; else m_iqErrorMetrics = value; }
        }

        #endregion

        #region events

        /// <summary>
        /// Fires on trace update
        /// </summary>
        public event EventHandler TraceUpdateEvent;

        #endregion

        #region private data
        /// <summary>
        /// Handle trace data updated event
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event data</param>
        private void OnTraceDataUpdate(
            Object sender,
            EventArgs e)
        {
            // Marshals to this view's thread before raising TraceUpdateEvent, so subscribers run
            // on the UI thread.
            ControlsHelper.SafeBeginInvoke(
                this,
                new MethodInvoker(
                    delegate()
                    {
                        // Forward the event
                        EventHandler ipEvHandler = TraceUpdateEvent;
                        // The handler is copied to a local first, so an unsubscribe between the
                        // null check and the call cannot cause a null invocation; with no
                        // subscribers, nothing happens.
                        if (ipEvHandler != null)
                            ipEvHandler(this, e);
                    }));
        }
        #endregion
        #region delegates
        private delegate void TraceUpdateDel(
                Object sender,
                EventArgs e);
        #endregion

        #region IPrepareResources Members

        public void PrepareResources()
        {
        }
        #endregion

        #region private data

        // The measurement
        private EdgeEvmMeasurement m_edgeEvmMeas;

        // The result dictionary
        private IDataDictionary m_data;

        private IContainer components = null;

        // The view container
        private EdgeEvmViewContainer _viewContainer;
        /// <summary>
        /// Backing fields used only when _viewContainer is null.
        /// </summary>
        private MagErrorVsSymbolGraph m_magErrorVsSymbolGraph;
        private PhaseErrorVsSymbolGraph m_phaseErrorVsSymbolGraph;
        private EvmVsSymbolGraph m_evmVsSymbolGraph;
        private IqErrorMetrics m_iqErrorMetrics;
        #endregion
    }
    #endregion
}
