/*
 * Builds a three-pane result view from one parent measurement and view container: a zone list on
 * the left, a burst map on the right and a data burst list at the bottom. The constructor stores
 * the parent before calling AssignResultControls, because all three controls are created from
 * those stored references. DrawResults and the Activate/InActivate overrides pass each call on to
 * the three controls, and the base class is always called first.
 */
using System.ComponentModel;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Common.Customization;
using Agilent.SA.Data;
using Agilent.SA.Types;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using UI = Keysight.Ccl.Api.UI;

namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    [DesignerCategory("")]
    public class ZoneBurstMapView : DualVertHorzResultView
    {
        #region Members and Constructor


        private IContainer components;

        private IMeasurement        m_ParentMeas;
        private WimaxOfdmaModAnalysisViewContainer m_ParentDisplay;

        private DataBurstListControl    m_DataBurstListControl;
        private ZoneListControl         m_ZoneListControl; 
        private BurstMapViewResultControl   m_BurstMapViewResultControl;
        
        #endregion

        #region Public Methods and Properties

        public DataBurstListControl DataBurstListControl
        {
            get { return m_DataBurstListControl; }
        }
        public ZoneListControl ZoneListControl
        {
            get { return m_ZoneListControl; }
        }
        public BurstMapViewResultControl BurstMapViewResultControl
        {
            get { return m_BurstMapViewResultControl; }
        }
        #endregion
        public ZoneBurstMapView(IMeasurement parent, WimaxOfdmaModAnalysisViewContainer display)
        {
            this.InitializeComponent();

            m_ParentMeas    = parent;
            m_ParentDisplay = display;
            AssignResultControls();
        }
        private void AssignResultControls()
        {
            m_DataBurstListControl  = new DataBurstListControl(m_ParentMeas, m_ParentDisplay, this);
            m_ZoneListControl       = new ZoneListControl( m_ParentMeas, m_ParentDisplay, this);
            // The parent measurement must implement IOfdmaMapChanger, or this cast throws
            // InvalidCastException while the view is being built; the parent's DataDictionary is
            // also passed in.
            m_BurstMapViewResultControl = new BurstMapViewResultControl((IOfdmaMapChanger)m_ParentMeas, m_ParentDisplay, this, m_ParentMeas.DataDictionary);
            this.LeftResult     = m_ZoneListControl;
            this.RightResult    = m_BurstMapViewResultControl;
            this.BottomResult   = m_DataBurstListControl;

            // The zone list starts as the current window, no matter which of the other panes is
            // drawn.
            this.CurrentWindow = m_ZoneListControl;
        }
        public void DrawResults()
        {
            DrawResults(true);
        }
        /// <summary>
        /// With refresh false only the burst map redraws and the two lists keep their last
        /// contents; the parameterless overload always passes true.
        /// </summary>
        public void DrawResults(bool refresh)
        {
            if (refresh)
            {
                m_DataBurstListControl.DrawResults();
                m_ZoneListControl.DrawResults();
            }
            m_BurstMapViewResultControl.DrawResults();
        }

        #region Activate/Inactivate functions
        /// <summary>
        /// Each child control subscribes to its events here and drops them again in InActivate.
        /// </summary>
        protected override void Activate()
        {
            base.Activate();
            m_DataBurstListControl.ControlActivate();
            m_ZoneListControl.ControlActivate();
            m_BurstMapViewResultControl.ControlActivate();
        }

        protected override void InActivate()
        {
            base.InActivate();
            m_DataBurstListControl.ControlInactivate();
            m_ZoneListControl.ControlInactivate();
            m_BurstMapViewResultControl.ControlInactivate();
        }
        #endregion

        #region Windows Form Designer generated code
        protected override void Dispose( bool disposing )
        {
            if (disposing)
                if(components != null)
                    components.Dispose();
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Release control resources
        /// </summary>
        public void ReleaseResources()
        {
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
