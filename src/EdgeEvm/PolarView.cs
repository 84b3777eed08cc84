/*
 * Lays out a PolarMetrics control on the left and a PolarGraph on the right, keeping both in a
 * shared EdgeEvmViewContainer instead of in fields of its own. Its TraceUpdateEvent and
 * RefreshEvent pass updates on to handlers such as the OnTraceDataUpdate and OnRefresh methods of
 * the graph and metrics. A trace update is raised again inside SafeBeginInvoke, and a refresh is
 * sent out as two refreshes, "TraceResults" then "ScalarResults", so each child acts on the one it
 * handles. Dispose removes the graph and metrics handlers from both events.
 */
namespace Agilent.SA.Measurements.EdgeEvm
{
    #region usings
    using System.Windows.Forms;
    using Agilent.SA.Application;
    using Agilent.SA.Application.Controls;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Types;
    #endregion usings
   
    #region PolarView
    /// <summary>
    /// The ResultsView for the Measurement.
    /// </summary>
    [System.ComponentModel.DesignerCategoryAttribute("")]
    public class PolarView : DualVerticalResultsView
    {

        #region Private Data
        /// <summary>
        /// Holds the graph and metrics instances; the PolarGraph and PolarMetrics properties read
        /// and write through it, so it must be set before either property is used.
        /// </summary>
        private EdgeEvmViewContainer _viewContainer;
        private System.ComponentModel.IContainer components;

        #region Private Layout Data
        private EdgeEvmMeasurement m_parentMeas = null;
        private IDataDictionary m_data = null;

        #endregion Private Layout Data
        #endregion Private Data

        #region Events
        /// <summary>
        /// Handlers receive this view as sender and the original event args.
        /// </summary>
        public event System.EventHandler TraceUpdateEvent;
        /// <summary>
        /// Raised twice per OnRefresh, each time with new args.
        /// </summary>
        public event System.EventHandler RefreshEvent;
        #endregion Events

        #region Delegates
        private delegate void TraceUpdateDel(object sender, System.EventArgs e);
        #endregion Delegates

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public PolarView() : base()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Constructor.
        /// </summary>
        public PolarView(IMeasurement theMeas, EdgeEvmViewContainer viewContainer):base()
        {
            // Assigned before AssignResultControls because that method's property setters write
            // into the container; the other way round would throw NullReferenceException.
            _viewContainer = viewContainer;
            InitializeComponent();
            AssignResultControls();
            // The cast throws InvalidCastException if the measurement is not an
            // EdgeEvmMeasurement; the data dictionary is then read through IDataContainer.
            m_parentMeas = (EdgeEvmMeasurement)theMeas;
            m_data = ((IDataContainer)m_parentMeas).DataDictionary;
        }

        #endregion

        #region Destructors and Initializers

        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {   
                // Guarded because the PolarGraph and PolarMetrics getters dereference
                // _viewContainer, which the parameterless constructor leaves null.
                if (_viewContainer != null)
                {
                    // Removal matches on target and method, so a new delegate for the same
                    // instance and method removes an earlier subscription, and does nothing if
                    // there was none.
                    TraceUpdateEvent -= new System.EventHandler(PolarGraph.OnTraceDataUpdate);
                    TraceUpdateEvent -= new System.EventHandler(PolarMetrics.OnTraceDataUpdate);
                    RefreshEvent -= new System.EventHandler(PolarGraph.OnRefresh);
                    RefreshEvent -= new System.EventHandler(PolarMetrics.OnRefresh);
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        private void AssignResultControls()
        {
            // New instances replace whatever the container held before.
            PolarGraph = new PolarGraph();
            PolarMetrics = new PolarMetrics();

            // Metrics go on the left and the graph on the right, with the graph as CurrentWindow.
            LeftResult = PolarMetrics;
            RightResult = PolarGraph;

            CurrentWindow = PolarGraph;
        }
        #endregion Dispose


        /// <summary>
        /// Access to the event connection manager for this class.
        /// </summary>
        public EventConnectionManager EventConnectionMgr
        {
            // Exposes the EventConnectionManager from the base class so code outside this view can
            // register handlers with it.
            get { return EventConnectionManager; }
        }

        #endregion Destructors and Initializers

        #region Get Properties

        public PolarGraph PolarGraph
        {
            get { return _viewContainer.PolarGraph; }
            set { _viewContainer.PolarGraph = value; }
        }

        public PolarMetrics PolarMetrics
        {
            get { return _viewContainer.PolarMetrics; }
            set { _viewContainer.PolarMetrics = value; }
        }

        #endregion Get Properties

        #region Event Handlers

        ///<summary>
        /// When the trace data is updated, update the area drawn on the screen.
        ///</summary>
        private void OnTraceDataUpdate(object sender, System.EventArgs e)
        {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, delegate
            {
                // Force the entire result window to update itself
                if (TraceUpdateEvent != null)
                {
                    TraceUpdateEvent(this, e);
                }
            });
        }


        ///<summary>
        ///Handle the refresh event
        ///</summary>
        private void OnRefresh(object sender, System.EventArgs e)
        {
            // The cast throws InvalidCastException if the args are not RefreshEventArgs.
            RefreshEventArgs eventArgs = (RefreshEventArgs)e;
            if (RefreshEvent != null)
            {
                // Trace results are refreshed before scalar results, each with its own args.
                RefreshEvent(this, new RefreshEventArgs("TraceResults"));
                RefreshEvent(this, new RefreshEventArgs("ScalarResults"));
            }
        }
        #endregion Event Handlers

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion
    }

    #endregion PolarView
}
