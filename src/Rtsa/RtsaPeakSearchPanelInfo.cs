/*
 * Adapts the peak search softkey panel for RTSA: its peak table key opens RtsaPeakTablePanelInfo,
 * and the marker-to-CF key is hidden while a PVT window is active. The visibility check runs on
 * each panel activation and, once ConnectEvents has subscribed, on every change of the
 * active-window-name parameter. The check's work is queued to the UI thread.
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
    /// This is the PeakSearch panel info widget for RTSA.
    /// </summary>
    public class RtsaPeakSearchPanelInfo : Agilent.SA.GPSA.PeakSearchPanelInfo
    {
        private IStringParameter m_activeWindowName;

        /// <summary>
        /// Constructor for RtsaPeakSearchPanelInfo
        /// </summary>
        public RtsaPeakSearchPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary data, object[] args) : base(data, args)
        {
            m_activeWindowName = data.SafeGet<IStringParameter>(Parameters.ActiveWindowName);

            // Need to set the peak table's BranchContext to the RtsaPeakTable panel info.
            _peakTableBtn.BranchContext = new SoftPanelActivationInfo(typeof(RtsaPeakTablePanelInfo));

            // Activation reapplies the check, because the window may have changed while the panel
            // was not subscribed.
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
        /// <summary>
        /// Posts a settings-conflict error saying the feature is not supported in the PVT view.
        /// </summary>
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
                _markerToCFBtn.Visible = !isPvtWindow;

                bool isHistogram = RtsaCommon.IsHistogramView(_dataDictionary);
            };

            // Runs the visibility update on ParentControl's UI thread via SafeBeginInvoke.
            ControlsHelper.SafeBeginInvoke(ParentControl, action);
        }

        /// <summary>
        /// Attaches a disabled-click handler to the marker-to-CF key only when a PVT window is
        /// active at call time; each call made in that state adds one more handler.
        /// </summary>
        private void MarkerToCF_DisabledClick()
        {
            if (RtsaCommon.IsPvtWindow(_dataDictionary))
            {
                _markerToCFBtn.DisabledClick += (sender, e) =>
                {
                    OnPvtDisabledClick(sender, e);
                };
            }
        }
        #endregion
    }
}
