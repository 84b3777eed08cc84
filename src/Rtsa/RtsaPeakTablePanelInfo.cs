/*
 * Adapts the peak table softkey panel for RTSA by deciding from the active window and view type
 * whether the peak-table-on key is enabled. The same rule runs at construction. Once ConnectEvents
 * has subscribed, it also runs after each change of the active-window-name parameter, queued to
 * the UI thread. Those later runs skip the rule while the virtual measurement is Spectrum.
 */
using System;
using Keysight.SA.Data;

using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.GPSA;
using Agilent.SA.GpsaTypes;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;

using Keysight.Ccl.Api;
using EnumUtils = Agilent.SA.Utils.EnumUtils;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.Rtsa
{
    /// <summary>
    /// This is the specialized PeakTable panel info widget.
    /// </summary>
    public class RtsaPeakTablePanelInfo : PeakTablePanelInfo
    {
        private IStringParameter m_activeWindowName;
        private IEnumParameter m_virMeas;
        private IEnumParameter m_viewType;
        /// <summary>
        /// Constructor for the PeakTablePanelInfo
        /// </summary>
        public RtsaPeakTablePanelInfo(IDataDictionary data)
            : base(data)
        {
            m_activeWindowName = data.SafeGet<IStringParameter>(Parameters.ActiveWindowName);
            m_virMeas = data.SafeGet<IEnumParameter>(Parameters.RtsaVirtualMeas);
            m_viewType = data.SafeGet<IEnumParameter>(Parameters.ViewType);
            string activeWindowName = m_activeWindowName.Value;
            GpsaViewType viewType = (GpsaViewType)m_viewType.Value;
            // Spectrogram, PVT and RTSA result windows disable the key; any other window enables
            // it unless the view is Summary or ShowRtsaResult. For example, any other window in
            // Summary view gives false.
            if (activeWindowName == Window.SpectrogramResultControl || activeWindowName == Window.PvtResultControl || activeWindowName == Window.RtsaResultControl)
                _peakTableOn.Enabled = false;
            else
                _peakTableOn.Enabled = (viewType != GpsaViewType.Summary && viewType != GpsaViewType.ShowRtsaResult); 
        }
        #region Protected Functions/Events

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            m_activeWindowName.AfterValueChanged += OnActiveWindow_AfterValueChanged;
        }

        protected override void DisconnectEvents()
        {
            // Unsubscribes before calling the base, the reverse of the order in ConnectEvents.
            m_activeWindowName.AfterValueChanged -= OnActiveWindow_AfterValueChanged;
            base.DisconnectEvents();
        }
        private void OnActiveWindow_AfterValueChanged(object sender, EventArgs e)
        {
            MethodInvoker action = () =>
                       {
                           OnActiveWindowChanged();
                       };

            ControlsHelper.SafeBeginInvoke(ParentControl, action);
        }
        /// <summary>
        /// Protected virtual so a subclass can replace the rule; it runs on the UI thread when
        /// reached through the handler above.
        /// </summary>
        protected virtual void OnActiveWindowChanged()
        {
            // In the Spectrum virtual measurement the key keeps whatever enabled state it last
            // had.
            if (m_virMeas.Value.Equals(RtsaVirtualMeas.VirMeasSpectrum))
            {
                return;
            }
            string activeWindowName = m_activeWindowName.Value;
            GpsaViewType viewType = (GpsaViewType)m_viewType.Value;
            if (activeWindowName == Window.SpectrogramResultControl || activeWindowName == Window.PvtResultControl || activeWindowName == Window.RtsaResultControl)
                _peakTableOn.Enabled = false;
            else
                _peakTableOn.Enabled = (viewType != GpsaViewType.Summary && viewType != GpsaViewType.ShowRtsaResult);
        }
        #endregion
    }
}
