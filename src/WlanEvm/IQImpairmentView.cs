using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.WlanEvm
{
    [DesignerCategory("")]
    public class IQImpairmentView : TripleHorzResultView
    {
        private IContainer components;
        /// <summary>
        /// WindowTypeEnum enumerated type provides the numbers for each window
        /// </summary>
        public enum WindowTypeEnum
        {
            /// <summary>
            /// First window on the splitter control
            /// </summary>
            GainImb,
            /// <summary>
            /// Second window on the splitter control
            /// </summary>
            QuadSkew,
            /// <summary>
            /// Third window on the splitter control
            /// </summary>
            CarrEVM
        }

        private GainImbalanceVsCarrResult m_gainImbResult;
        private QuadSkewVsCarrResult m_quadSkewResult;
        private EVMVsCarrGraphResults m_evmResult;
        private IMeasurement m_ParentMeas;

        /// <summary>
        /// Sets up  the splitter control
        /// </summary>
        /// <param name="parent">The measurement instance</param>
        public IQImpairmentView(IMeasurement parent)
        {
            // A Designer method
            InitializeComponent();
            // Assign the parent measurement object to the current measurement
            m_ParentMeas = parent;
            // Assign the result displays
            AssignResultControls();
            // Initialize the run time parameters
            m_evmResult.InitializeParameters(NameStrings.EvmCarrView2);
        }

        /// <summary>
        /// Only the empty components container is created here. The panes are built in
        /// AssignResultControls instead.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Do things when the measurement result are active
        /// </summary>
        protected override void Activate()
        {
            // The base view is activated first, and then each pane is activated in top to bottom
            // order.
            base.Activate();
            m_gainImbResult.ControlActivate();
            m_quadSkewResult.ControlActivate();
            m_evmResult.ControlActivate();
        }

        /// <summary>
        /// Do things when there are no active result
        /// </summary>
        protected override void InActivate()
        {
            // Inactivation mirrors Activate: the base view goes first and then each pane in the
            // same order. Any pane added to Activate also needs adding here.
            base.InActivate();
            m_gainImbResult.ControlInactivate();
            m_quadSkewResult.ControlInactivate();
            m_evmResult.ControlInactivate();
        }
        /// <summary>
        /// Creates an instance for each 3 windows
        /// </summary>
        private void AssignResultControls()
        {
            // All three results share the parent measurement passed to the constructor. That field
            // has to be set before this method is called.
            m_gainImbResult = new GainImbalanceVsCarrResult(m_ParentMeas);
            m_quadSkewResult = new QuadSkewVsCarrResult(m_ParentMeas);
            m_evmResult = new EVMVsCarrGraphResults(m_ParentMeas);

            // The pane order Top, Center, Bottom follows the order of WindowTypeEnum, and
            // WindowFocus depends on that order.
            TopResult = m_gainImbResult;
            CenterResult = m_quadSkewResult;
            BottomResult = m_evmResult;

            // Default result window is set to first window

            CurrentWindow = m_gainImbResult;
        } //end AssignResultControls

        #region ===PROPERTIES===

        /// <summary>
        /// Returns the window that is choosen
        /// </summary>
        public WindowTypeEnum WindowFocus
        {
            // SelectedWindow is taken to be one-based, so subtracting one maps it onto
            // WindowTypeEnum. For example, SelectedWindow 1 gives GainImb and 3 gives CarrEVM. A
            // value outside 1 to 3 casts to an undefined enum value without an exception.
            get { return (WindowTypeEnum)(SelectedWindow - 1); }
        }

        /// <summary>
        /// Returns the GainImbRatio Graph object.
        /// </summary>
        public GainImbalanceVsCarrResult GainImbalanceGraph
        { get { return m_gainImbResult; } }

        /// <summary>
        /// Returns the QuadSkew Graph object.
        /// </summary>
        public QuadSkewVsCarrResult QuadSkewGraph
        { get { return m_quadSkewResult; } }

        /// <summary>
        /// Returns the EVMVsCarrGraphResults object.
        /// </summary>
        public EVMVsCarrGraphResults EvmGraph{ get { return m_evmResult; } }
        #endregion

        #region === Public Methods === 

        /// <summary>
        /// Redraw the graph.
        /// </summary>
        public void DrawResults()
        {
            // Refresh graphs by default.  Client should call DrawResults(bool) directly
            DrawResults(true);
        }

        /// <summary>
        /// Redraw the graph with the optional mode to refresh live data
        /// </summary>
        public void DrawResults(bool refresh)
        {
            // When refresh is false nothing is redrawn, so the call has no effect.
            if (refresh)
            {
                m_gainImbResult.DrawResults();
                m_quadSkewResult.DrawResults();
                m_evmResult.DrawResults();
            }
        } //end DrawResults

        #endregion
    }
}
