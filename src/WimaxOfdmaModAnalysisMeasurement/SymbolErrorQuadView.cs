/*
 * Builds and runs a four-pane result view for the WiMAX OFDMA modulation analysis measurement,
 * with subcarrier error, symbol error, IQ polar and burst map result controls. The constructor
 * stores the parent measurement and display, then creates the controls from them and places them
 * in the quad layout. Activation, deactivation and redraw requests are forwarded from the base
 * view to the child controls.
 */
using Agilent.SA.Application.Controls;
using System.ComponentModel;

using Keysight.SCPI;
using Agilent.SA.Vsa.SCPI;

using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement.TraceDataProviders;
using Agilent.SA.Measurements;

namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    /// <summary>
    /// Summary description for SymbolErrorQuadView.
    /// </summary>
	[DesignerCategory("")]
	public class SymbolErrorQuadView : QuadResultsView
    {
		#region UI Variables
        private System.ComponentModel.IContainer components;
		#endregion

        /// <summary>
        /// Zero-based window indexes reported by WindowFocus, in the same order as the panes
        /// assigned in AssignResultControls: top-left, top-right, bottom-left, bottom-right.
        /// </summary>
        public enum WindowTypeEnum
        {
            ErrVsSubcarr = 0,
            ErrVsSymbol,
            IqConstell,
            ZoneMap
        }

        /// <summary>
        /// Constructor for SymbolErrorQuadView
        /// </summary>
        public SymbolErrorQuadView(Application.IMeasurement parent, WimaxOfdmaModAnalysisViewContainer display)
            : base()
        {
            InitializeComponent();

            // These must be set before AssignResultControls runs, because every child control is
            // constructed from them.
            m_ParentMeas = parent;
            m_ParentDisplay = display;

            AssignResultControls();
        }
	
        /// <summary>
        /// Overloaded dispose!
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Child containers are disposed only on an explicit dispose, not from a finalizer
            // path.
            if(disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public void ReleaseResources()
        {
            // Only these three controls are released here.
            m_SubcarrierEvmControl.ReleaseResources();
            m_SymbolEvmControl.ReleaseResources();
            m_IqMeasuredPolarResultControl.ReleaseResources();
        }
                        
        /// <summary>
        /// Receive ControlResume notification (override)
        /// </summary>
        protected override void Activate()
        {
            base.Activate();

            // The base view is activated first, then each pane in layout order.
            m_SubcarrierEvmControl.ControlActivate();
            m_SymbolEvmControl.ControlActivate();
            m_IqMeasuredPolarResultControl.ControlActivate();
            m_BurstMapViewResultControl.ControlActivate();
        }

        /// <summary>
        /// Receive ControlPause notification (override)
        /// </summary>
        protected override void InActivate()
        {
            base.InActivate();

            m_SubcarrierEvmControl.ControlInactivate();
            m_SymbolEvmControl.ControlInactivate();
            m_IqMeasuredPolarResultControl.ControlInactivate();
            m_BurstMapViewResultControl.ControlInactivate();
        }

        public void DrawResults()
        {
            DrawResults(true);
        }

        public void DrawResults(bool refresh)
        {
            // With refresh false only the burst map is redrawn, and the three error and IQ panes
            // keep their current drawing; DrawResults() passes true, so all four redraw.
            if (refresh)
            {
                m_SubcarrierEvmControl.DrawResults();
                m_SymbolEvmControl.DrawResults();
                m_IqMeasuredPolarResultControl.DrawResults();
            }
            m_BurstMapViewResultControl.DrawResults();
        }

        private void AssignResultControls()
        {
            m_SubcarrierEvmControl = new SubcarrierEvmControl(m_ParentMeas, m_ParentDisplay);
            m_SymbolEvmControl = new SymbolEvmControl(m_ParentMeas, m_ParentDisplay);
            m_IqMeasuredPolarResultControl = new IqMeasuredPolarResultControl(m_ParentMeas, m_ParentDisplay, this);
            // The parent measurement must also implement IOfdmaMapChanger and IDataContainer, or
            // these casts throw InvalidCastException; the burst map also gets this view and the
            // measurement's data dictionary.
            m_BurstMapViewResultControl = new BurstMapViewResultControl((IOfdmaMapChanger)m_ParentMeas, m_ParentDisplay, this, ((IDataContainer)m_ParentMeas).DataDictionary);

            LeftTopResult = m_SubcarrierEvmControl;
            RightTopResult = m_SymbolEvmControl;
            LeftBottomResult = m_IqMeasuredPolarResultControl;
            RightBottomResult = m_BurstMapViewResultControl;
            // Focus starts on the top-left subcarrier error pane.
            CurrentWindow = m_SubcarrierEvmControl;
        }

        #region Web Server methods
        /// <summary>
        /// Web Server - Current Window
        /// </summary>
        public WindowTypeEnum WindowFocus
        {
            // SelectedWindow is treated as one-based, so for example SelectedWindow 3 gives 3 - 1
            // = 2, which is IqConstell (bottom-left).
            get { return (WindowTypeEnum)(SelectedWindow - 1); }
        }
        #endregion

        public SubcarrierEvmControl SubcarrierEvmControl
        {
            get { return m_SubcarrierEvmControl; }
        }

        public SymbolEvmControl SymbolEvmControl
        {
            get { return m_SymbolEvmControl; }
        }

        #region UI Methods
        #region Component Designer generated code 
        private SubcarrierEvmControl m_SubcarrierEvmControl;
        private SymbolEvmControl m_SymbolEvmControl;
        private IqMeasuredPolarResultControl m_IqMeasuredPolarResultControl;
        
        private BurstMapViewResultControl m_BurstMapViewResultControl;
        
		private Application.IMeasurement m_ParentMeas;
        private WimaxOfdmaModAnalysisViewContainer m_ParentDisplay;
        
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();

        }
        #endregion
        #endregion


    }
}
