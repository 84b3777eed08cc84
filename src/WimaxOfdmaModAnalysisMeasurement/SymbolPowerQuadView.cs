/*
 * Shows symbol power results in four panes. The constructor builds four result controls that share
 * the parent measurement and view container, and places them in the quadrants. The view then
 * forwards activation, deactivation, drawing and resource release to those controls. The burst map
 * control receives the measurement cast to IOfdmaMapChanger, so the measurement passed in must
 * implement that interface. Drawing with refresh set to false redraws only the burst map pane.
 */
namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement
{
	#region using
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Agilent.SA.Application;
    using Agilent.SA.Application.Controls;
    using Agilent.SA.Application.ResourceCatalog;
    using Agilent.SA.Graph;
    using Keysight.SA.Data;
    using Agilent.SA.Graph.OfdmaUtilities;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Measurements.OfdmaUtilities;
    using Agilent.SA.SAFramework.Application.Services;
    using Agilent.SA.Types;
    using Keysight.Ccl.Api.UI;
    using Agilent.SA.Utils;
	#endregion

    #region AnalysisView Class
    /// <summary>
    /// Quad view showing the symbol power results.
    /// </summary>
    [DesignerCategory("")]
    public class SymbolPowerQuadView : Agilent.SA.Application.Controls.QuadResultsView
    {
        #region Components
        /// <summary>
        /// Created by InitializeComponent and disposed in Dispose when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components;  // Required designer variable.
        #endregion

        #region Private Member Variables
        private SubcarrierPowerControl m_SubcarrierPowerControl;
        private SymbolPowerControl m_SymbolPowerControl;
        private IqMeasuredPolarResultControl m_IqMeasuredPolarResultControl;
        private BurstMapViewResultControl m_BurstMapViewResultControl;
        private Agilent.SA.Application.IMeasurement m_ParentMeas;
        private WimaxOfdmaModAnalysisViewContainer m_ParentDisplay;
        #endregion

        #region Enum Type Definition
        /// <summary>
        /// Values are zero-based quadrant indices. WindowFocus maps the base class's one-based
        /// SelectedWindow onto them.
        /// </summary>
        public enum WindowTypeEnum
        {
            PowerVsSubcarr = 0, //Power vs Subcarrier
            PowerVsSymbol = 1,  //Power vs Symbol
            IqConstell = 2,     //I/Q Constellation
            ZoneMap = 3        //Zone Map
        };
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public SymbolPowerQuadView(Agilent.SA.Application.IMeasurement parent, WimaxOfdmaModAnalysisViewContainer display)        
        {
            // The measurement and display are stored before AssignResultControls runs, because
            // every control it builds takes them as constructor arguments.
            InitializeComponent();
            m_ParentMeas = parent;
            m_ParentDisplay = display;            
            AssignResultControls();            
        }
        #endregion

        #region Protected Methods
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

		#region Public Methods
        /// <summary>
        /// Called by the view container when it becomes hidden. The subcarrier power, symbol power
        /// and constellation controls each release their resources.
        /// </summary>
        public void ReleaseResources()
        {
            m_SubcarrierPowerControl.ReleaseResources();
            m_SymbolPowerControl.ReleaseResources();
            m_IqMeasuredPolarResultControl.ReleaseResources();
        }
        /// <summary>
        /// Base activation runs first, then each of the four quadrant controls is activated.
        /// InActivate mirrors this order for deactivation.
        /// </summary>
        protected override void Activate()
        {
            base.Activate();
            m_SubcarrierPowerControl.ControlActivate();
            m_SymbolPowerControl.ControlActivate();
            m_IqMeasuredPolarResultControl.ControlActivate();
            m_BurstMapViewResultControl.ControlActivate();
        }

        protected override void InActivate()
        {
            base.InActivate();
            m_SubcarrierPowerControl.ControlInactivate();
            m_SymbolPowerControl.ControlInactivate();
            m_IqMeasuredPolarResultControl.ControlInactivate();
            m_BurstMapViewResultControl.ControlInactivate();
        }
        #endregion

        #region Public Properties
        public WindowTypeEnum WindowFocus
        {
            get
            {
                // Subtracting one converts the base class's selection to the enum. Example:
                // SelectedWindow 1 gives PowerVsSubcarr, and 4 gives ZoneMap.
                return (WindowTypeEnum)(this.SelectedWindow - 1);
            }
        }
		
        /// <summary>
        /// A full redraw of all four panes.
        /// </summary>
        public void DrawResults()        
		{
            DrawResults(true);
		}
        public void DrawResults(bool refresh)        
		{
            // When refresh is false, the three power and constellation panes keep their last
            // drawing and only the burst map is redrawn.
            if (refresh)
            {
                m_SubcarrierPowerControl.DrawResults();
                m_SymbolPowerControl.DrawResults();
                m_IqMeasuredPolarResultControl.DrawResults();
            }
          
            m_BurstMapViewResultControl.DrawResults();
		}
        /// <summary>
        /// Assigns the controls to the four quadrants
        /// </summary>
        private void AssignResultControls()
        {
            m_SubcarrierPowerControl = new SubcarrierPowerControl(m_ParentMeas, m_ParentDisplay);
            m_SymbolPowerControl = new SymbolPowerControl(m_ParentMeas, m_ParentDisplay);
            m_IqMeasuredPolarResultControl = new IqMeasuredPolarResultControl(m_ParentMeas, m_ParentDisplay, this);
            // The cast throws InvalidCastException if the measurement does not implement
            // IOfdmaMapChanger. This control also gets the measurement's data dictionary.
            m_BurstMapViewResultControl = new BurstMapViewResultControl((IOfdmaMapChanger)m_ParentMeas, m_ParentDisplay, this, m_ParentMeas.DataDictionary);

            this.LeftTopResult = m_SubcarrierPowerControl;
            this.RightTopResult = m_SymbolPowerControl;           
            this.LeftBottomResult = m_IqMeasuredPolarResultControl;          
            this.RightBottomResult = m_BurstMapViewResultControl;

            // Focus starts on the upper-left subcarrier power pane.
            this.CurrentWindow = m_SubcarrierPowerControl;
        }
        public SubcarrierPowerControl SubcarrierPowerControl { get { return m_SubcarrierPowerControl; } }
        public SymbolPowerControl SymbolPowerControl { get { return m_SymbolPowerControl; } }
		#endregion

        #region Private Methods
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion				
    }

    #endregion
}
