/*
 * Shows three result tables for the same measurement, stacked top, center and bottom, with the
 * user info summary on top, the SIG-B user table in the center and the SIG-B common table at the
 * bottom. Each child control gets the parent measurement and reads its own data from it.
 * Activation, inactivation and drawing are passed to all three children in that order.
 */
using System.ComponentModel;
using System.Windows.Forms;

using Agilent.SA.InstInterfaces;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application;
using Agilent.SA.Graph;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.WlanEvm
{
    /// <summary>
    /// Summary description for AxUserInfoSummaryView.
    /// </summary>

    [DesignerCategory("")]
    public class AxUserInfoSummaryView : TripleHorzResultView
    {
        /// <summary>
        /// Created empty in the constructor and disposed with the view; nothing is added to it
        /// here.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private UserInfoSummaryControl m_UserInfoSummaryControl;
        private SigBCommonInfoControl m_SigBCommonInfoControl;
        private SigBUserInfoControl m_SigBUserInfoControl;
        private IMeasurement m_ParentMeas;
        private IDataDictionary m_data;

        public AxUserInfoSummaryView(IMeasurement parent)
        {
            components = new System.ComponentModel.Container();

            m_ParentMeas = parent;
            // The parent must also implement IDataContainer, or this cast throws
            // InvalidCastException before any child control exists.
            m_data = ((IDataContainer)m_ParentMeas).DataDictionary;

            m_UserInfoSummaryControl = new UserInfoSummaryControl(m_ParentMeas);
            m_SigBUserInfoControl = new SigBUserInfoControl(m_ParentMeas);
            m_SigBCommonInfoControl = new SigBCommonInfoControl(m_ParentMeas);

            // The top slot starts as the current window.
            TopResult = m_UserInfoSummaryControl;
            CenterResult = m_SigBUserInfoControl;
            BottomResult = m_SigBCommonInfoControl;
            CurrentWindow = m_UserInfoSummaryControl;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        protected override void Activate()
        {
            // The base view is activated first, then each child subscribes to its dirty-marker
            // parameter.
            base.Activate();
            m_UserInfoSummaryControl.ControlActivate();
            m_SigBUserInfoControl.ControlActivate();
            m_SigBCommonInfoControl.ControlActivate();
        }

        protected override void InActivate()
        {
            // Each child removes its dirty-marker subscription so that it no longer reacts while
            // hidden.
            base.InActivate();
            m_UserInfoSummaryControl.ControlInactivate();
            m_SigBUserInfoControl.ControlInactivate();
            m_SigBCommonInfoControl.ControlInactivate();
        }

        /// <summary>
        /// Redraws all three tables from the current data, with no check that the view is active.
        /// </summary>
        public void DrawResults()
        {
            m_UserInfoSummaryControl.DrawResults();
            m_SigBUserInfoControl.DrawResults();
            m_SigBCommonInfoControl.DrawResults();
        }
    }
}
