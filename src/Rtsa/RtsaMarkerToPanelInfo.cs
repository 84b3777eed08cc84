/*
 * Adapts the marker-to softkey panel for RTSA so that the keys which copy marker values into
 * frequency settings are hidden while a PVT window is active. One handler does this check, queuing
 * its work to the UI thread. It runs after each change of the active-window-name parameter and on
 * each activation of the panel. ConnectEvents and DisconnectEvents add and remove the parameter
 * subscription as a pair.
 */
using System;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.GPSA;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Keysight.Ccl.Api;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.Rtsa
{
    /// <summary>
    /// This is the MarkerTo panel info widget for RTSA.
    /// </summary>
    public class RtsaMarkerToPanelInfo : Agilent.SA.GPSA.MarkerToPanelInfo
    {
        /// <summary>
        /// Active-window-name parameter from the data dictionary; its changes trigger the PVT
        /// visibility check.
        /// </summary>
        private IStringParameter m_activeWindowName;
        /// <summary>
        /// Constructor for RtsaMarkerToPanelInfo
        /// </summary>
        public RtsaMarkerToPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary data, object[] args)
            : base(data, args)
        {
            m_activeWindowName = data.SafeGet<IStringParameter>(Parameters.ActiveWindowName);

            // Activation reruns the check, because the parameter subscription reports only later
            // changes and the window may have changed while the panel was inactive.
            ActiveContext += (sender, e) =>
            {
                OnActiveWindow_AfterValueChanged(this, EventArgs.Empty);
            };
        }

        #region Protected Functions/Events
        /// <summary>
        /// override base class ConnectEvents
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            m_activeWindowName.AfterValueChanged += OnActiveWindow_AfterValueChanged;
        }

        /// <summary>
        /// override base class DisconnectEvents
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            m_activeWindowName.AfterValueChanged -= OnActiveWindow_AfterValueChanged;
        }

        #endregion
        #region Private Functions
        private void OnPvtDisabledClick(object sender, EventArgs e)
        {
            IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
            messageService.PostErrorMsg(ScpiStatusNumber.SettingsConflict,
            ResourceCatalog.files.Common.CommonResources.FeatureNotSupportedInPvtView);
        }
        #endregion
        #region Private Events
        /// <summary>
        /// Queues the key updates onto ParentControl's UI thread through SafeBeginInvoke, so they
        /// run later rather than inside the caller's call.
        /// </summary>
        private void OnActiveWindow_AfterValueChanged(object sender, EventArgs e)
        {
            MethodInvoker action = () =>
            {
                bool isPvtWindow = RtsaCommon.IsPvtWindow(_dataDictionary);
                m_markerToCFBtn.Visible = !isPvtWindow;
                m_markerToCFStepBtn.Visible = !isPvtWindow;
                m_markerToStartBtn.Visible = !isPvtWindow;
                m_markerToStopBtn.Visible = !isPvtWindow;
                m_markerDeltaToCFBtn.Visible = !isPvtWindow;
                m_markerDeltaToSpanBtn.Visible = !isPvtWindow;
                MoreSkeyInfo.Visible = !isPvtWindow;
                // With the More key hidden, a panel sitting on page 2 is moved forward instead of
                // being left there.
                if (isPvtWindow && CurrentPage == 2)
                {
                    NextPage(); // skip More submenu
                }
            };

            ControlsHelper.SafeBeginInvoke(ParentControl, action);
        }

        #endregion
    }
}
