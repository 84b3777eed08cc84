/*
 * Adapts the measurement setup softkey panel for RTSA. The constructor hides the average-type and
 * ADC dither keys, sets help ids, and points the IF gain key at the RTSA IF gain panel. A handler
 * hides the average hold and limits keys while a PVT window is active. It runs on each change of
 * the active-window-name parameter and on each panel activation, with the key changes queued to
 * the UI thread.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.GPSA;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;

using Keysight.Ccl.Api;
using Keysight.SA.Data;
using System;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.Rtsa
{
    /// <summary>
    /// This is the MeasSetup panel info widget for RTSA.
    /// </summary>
    public class RtsaMeasSetupPanelInfo : MeasSetupPanelInfo
    {
        private IStringParameter m_activeWindowName;

        /// <summary>
        /// Constructor for MeasSetupPanelInfo
        /// </summary>		
        public RtsaMeasSetupPanelInfo(IDataDictionary data,
                                      IMeasurement theMeas,
                                      MeasurementViewContainer theView
                                      )
            : base(data, theMeas, theView)
        {
            //Initialize the buttons done in parent class.
            m_averageHoldBtn.HelpContext = 52023;
            m_averageTypeBtn.Visible = false;
            m_sweptIFGainBtn.HelpContext = 52024;
            // The IF gain key opens RtsaIfGainPanelInfo, passing the data dictionary and the
            // measurement.
            m_sweptIFGainBtn.BranchContext = new SoftPanelActivationInfo(typeof(RtsaIfGainPanelInfo), new object[] { _dataDictionary, m_meas });
            m_restoreMeasDefaultsBtn.HelpContext = 52028;

            m_activeWindowName = data.SafeGet<IStringParameter>(Parameters.ActiveWindowName);
            m_AdcDitherBtn.Visible = false;

            // Activation reapplies the PVT check, since the parameter subscription reports only
            // later changes.
            ActiveContext += (sender, e) =>
            {
                OnActiveWindow_AfterValueChanged(this, EventArgs.Empty);
            };
        }

        /// <summary>
        /// context hooks
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            m_activeWindowName.AfterValueChanged += OnActiveWindow_AfterValueChanged;
        }

        /// <summary>
        /// Removes the subscription that ConnectEvents adds, keeping the two symmetric.
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            m_activeWindowName.AfterValueChanged -= OnActiveWindow_AfterValueChanged;
        }

        #region Private Functions
        private void OnPvtDisabledClick(object sender, EventArgs e)
        {
            IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
            messageService.PostErrorMsg(ScpiStatusNumber.SettingsConflict,
            ResourceCatalog.files.Common.CommonResources.FeatureNotSupportedInPvtView);
        }
        #endregion

        #region Private Events
        private void OnActiveWindow_AfterValueChanged(object sender, EventArgs e)
        {
            MethodInvoker action = () =>
            {
                bool isPvtWindow = RtsaCommon.IsPvtWindow(_dataDictionary);
                m_averageHoldBtn.Visible = !isPvtWindow;
                m_limitsBtn.Visible = !isPvtWindow;
            };

            // Queued through SafeBeginInvoke on ParentControl so the visibility changes run on its
            // UI thread.
            ControlsHelper.SafeBeginInvoke(ParentControl, action);
        }
        #endregion
    }
}
