using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.TdCdp
{
    /// <summary>
    /// Quad view to display code domain results.
    /// </summary>
    [DesignerCategory("")]
    public class CdQuadView : QuadResultsView, IGraphContainer, ITdscdmaCdpResultUpdateView
    {
        #region Variables

        private readonly ICdpMeasurement m_parentMeas;

        private readonly ICdpViewContainer m_parentDisplay;

        private System.ComponentModel.IContainer components = null;

        private CDPGraphResultControl m_cdpGraphResultControl;

        private SymbolPowerResultControlBase m_symbolPowerResultControl;

        private TdCdpPolarResultControl m_cdpPolarResultControl;

        private TdCdpResultMetrics2 m_resultMetricsControl;
        #endregion  //Variables

        #region Events
        /// <summary>
        /// results update event message for each view
        /// </summary>
        public event System.EventHandler TraceUpdateEvent;
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public CdQuadView(ICdpMeasurement parent, ICdpViewContainer display)
        {
            // The parent references are stored before AssignResultControls, because the result
            // controls are built from them.
            m_parentMeas = parent;
            m_parentDisplay = display;
            InitializeComponent();
            AssignResultControls();
            Name = "Code Domain";
        }

        #endregion //Constructor

        #region DisposeMethods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Only three of the four result controls are disposed here; m_resultMetricsControl
                // is not.
                m_cdpGraphResultControl.Dispose();
                m_symbolPowerResultControl.Dispose();
                m_cdpPolarResultControl.Dispose();

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion //DisposeMethods

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        #endregion WindowsFormDesignerGeneratedCode

        #region MethodResultControlAssignment
        /// <summary>
        /// Assigns result controls to the quad result view.
        /// </summary>
        private void AssignResultControls()
        {
            // Each child is initialized with ViewSelect.View4 so it draws in the quad layout and
            // subscribes to this view's update event.
            m_cdpGraphResultControl = new CDPGraphResultControl();
            m_cdpGraphResultControl.Initialize(m_parentMeas, m_parentDisplay, ViewSelect.View4, this);
            m_symbolPowerResultControl = new SymbolPowerResultControlBase();
            m_symbolPowerResultControl.Initialize(m_parentMeas, m_parentDisplay, ViewSelect.View4, this);
            m_cdpPolarResultControl = new TdCdpPolarResultControl(m_parentMeas, m_parentDisplay, this);
            m_resultMetricsControl = new TdCdpResultMetrics2(m_parentMeas, m_parentDisplay, this);
            // The panes are placed as code power top left, symbol power top right, polar bottom
            // left and metrics bottom right.
            LeftTopResult = m_cdpGraphResultControl;
            RightTopResult = m_symbolPowerResultControl;
            LeftBottomResult = m_cdpPolarResultControl;
            RightBottomResult = m_resultMetricsControl;
            CurrentWindow = m_cdpGraphResultControl;
            // Window order runs 1 to 4 in pane reading order, starting at the code power graph
            // that is made current.
            m_cdpGraphResultControl.NextWindowOrder = 1;
            m_symbolPowerResultControl.NextWindowOrder = 2;
            m_cdpPolarResultControl.NextWindowOrder = 3;
            m_resultMetricsControl.NextWindowOrder = 4;
        }

        #endregion //MethodResultControlAssignment

        #region MethodDrawResults
        /// <summary>
        /// Draw Results
        /// </summary>
        public void DrawResults()
        {
            // Copying to a local is not done here, so a handler removed on another thread between
            // the null check and the call could still be invoked.
            if (TraceUpdateEvent != null)
            {
                TraceUpdateEvent(this, EventArgs.Empty);
            }
        }


        #endregion

        #region Properties
        /// <summary>
        /// Gets TdCdp Graph Control
        /// </summary>
        public CDPGraphResultControl CdpResultControl
        {
            get { return m_cdpGraphResultControl; }
        }
        #endregion

        #region IGraphContainer Members
        /// <summary>
        /// Gets Cdp Graph Data for trace downloads
        /// </summary>
        public ArrayList Graphs
        {
            get
            {
                ArrayList arrayList = new ArrayList();
                // Names are set on each read so trace downloads identify the symbol power, code
                // power and polar graphs; list order is symbol power, code power, polar.
                m_symbolPowerResultControl.DefaultGraph.Name = MarkerTrace.SymbolPower.ToString();
                m_cdpGraphResultControl.CodeDomainGraph.Name = MarkerTrace.CodePower.ToString();
                m_cdpPolarResultControl.DefaultGraph.Name = MarkerTrace.Polar.ToString();
                arrayList.Add(m_symbolPowerResultControl.DefaultGraph);
                arrayList.Add(m_cdpGraphResultControl.CodeDomainGraph);
                arrayList.Add(m_cdpPolarResultControl.DefaultGraph);
                return arrayList;
            }
        }

        #endregion

        #region PreparingReleasingResources
        /// <summary>
        /// Gets called by the Firmware when measurements are started and the configuration values are
        /// all set.
        /// Have view draw what it can with the graph result resources it has.
        /// </summary>
        public void PrepareResources()
        {
            // The metrics control takes no part in prepare and release; only the three graph
            // controls hold graph resources.
            m_cdpGraphResultControl.PrepareResources();
            m_symbolPowerResultControl.PrepareResources();
            m_cdpPolarResultControl.PrepareResources();
        }

        /// <summary>
        /// Gets called by the Firmware when measurements are stopped.
        /// This can happen anytime due to user action either through SPECA or GPIB.
        /// Until PrepareResources is called again, the GtcDrawEngine should assume that
        /// <b>no resources exist</b> for the display engine to use.
        /// </summary>
        public void ReleaseResources()
        {
            m_cdpGraphResultControl.ReleaseResources();
            m_symbolPowerResultControl.ReleaseResources();
            m_cdpPolarResultControl.ReleaseResources();
        }

        #endregion //PreparingReleasingResources
    }
}
