/*
 * Adapts the marker soft panels for the real-time analyzer: the marker table key is disabled while
 * a spectrogram, RTSA or PVT result window is active, the marker count key is hidden, and the
 * properties and trace keys branch to RTSA-specific panels. Active-window changes are queued on
 * the parent control before the table key is re-evaluated. The trace key's text splits trace
 * numbers into spectrum traces 1 to 6 and PVT traces above them.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.GPSA;
using Agilent.SA.GpsaTypes;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.SA.Vsa;

using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Rtsa
{
    public class RtsaMarkerPanelInfo : Agilent.SA.GPSA.MarkerPanelInfo
    {
        IStringParameter m_activeWindowName;
        IEnumParameter m_virMeas;

        public RtsaMarkerPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            m_activeWindowName = data.SafeGet<IStringParameter>("ActiveWindowName");
            m_virMeas = data.SafeGet<IEnumParameter>("RtsaVirtualMeas");
            string activeWindowName = m_activeWindowName.Value;

            // Evaluated once here regardless of the virtual measurement state; later changes go
            // through OnActiveWindowChanged.
            m_markerTableState.Enabled = activeWindowName != "SpectrogramResultControl" &&
                activeWindowName != "RtsaResultControl" &&
                activeWindowName != "PvtResultControl";
        }

        protected override void AddKeys()
        {
            base.AddKeys();

            m_markerCount.Visible = false;
            m_properties.BranchContext = new SoftPanelActivationInfo(
            typeof(RtsaMarkerPropertiesPanelInfo),
            new object[] { _dataDictionary, _paramGroup });
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            // Subscribed after the base events and removed before them in DisconnectEvents, so the
            // two sequences mirror each other.
            m_activeWindowName.AfterValueChanged += OnActiveWindow_AfterValueChanged;
        }

        protected override void DisconnectEvents()
        {
            m_activeWindowName.AfterValueChanged -= OnActiveWindow_AfterValueChanged;
            base.DisconnectEvents();
        }

        void OnActiveWindow_AfterValueChanged(object sender, EventArgs e)
        {
            MethodInvoker methodInvoker =
            delegate {
                OnActiveWindowChanged();
            };

            // The work is not done inline in the event; it is queued on the parent control's
            // thread through SafeBeginInvoke.
            ControlsHelper.SafeBeginInvoke((Control)ParentControl, methodInvoker);
        }

        protected virtual void OnActiveWindowChanged()
        {
            // With the virtual measurement off, the table key keeps whatever enabled state it last
            // had.
            if (m_virMeas.Value.Equals(RtsaVirtualMeas.VirtualMeasOff))
                return;

            string activeWindowName = m_activeWindowName.Value;
            m_markerTableState.Enabled = activeWindowName != "SpectrogramResultControl" &&
                activeWindowName != "RtsaResultControl" &&
                activeWindowName != "PvtResultControl";
        }

    }

    public class RtsaMarkerPropertiesPanelInfo : Agilent.SA.GPSA.MarkerPropertiesPanelInfo
    {
        public RtsaMarkerPropertiesPanelInfo(IDataDictionary data, Hashtable theParamGroup)
            : base(data, theParamGroup)
        {
        }
        protected override void AddKeys()
        {
            base.AddKeys();
            m_markerTrace.ButtonStyle = BranchStyle.ChangeSecondLabelStatically;
            this.m_markerTrace.HelpContext = 52022;
            m_markerTrace.BranchContext = new SoftPanelActivationInfo(typeof(RtsaMarkerTracePanelInfo), new object[] { _dataDictionary, _paramGroup });
        }

        protected override void UpdateMarkerTraceText(int theIndex)
        {
            // SelectMarker is 1-based while MarkerTrace is indexed from 0, so marker 1 reads
            // MarkerTrace[0]; other indices leave the key text unchanged.
            int selectedMarker = m_markerParam.SelectMarker.Value - 1;
            if (theIndex == selectedMarker)
            {
                int traceNumber = m_markerParam.MarkerTrace[selectedMarker].Value;
                string auto = m_markerParam.MarkerTraceAuto[theIndex].Value ? "Auto" : "Man";
                // Traces 1 to 6 are spectrum traces and higher numbers are PVT traces renumbered
                // from 1, so trace 8 shows as "PVT Trace2", since the format inserts no space.
                bool isSpectrum = traceNumber <= 6;
                string tracePrefix = isSpectrum ? "Spectrum Trace" : "PVT Trace";
                int showTraceNumber = isSpectrum ? traceNumber: traceNumber-6;
                m_markerTrace.SupplementalText = string.Format("{0}{1}", tracePrefix, showTraceNumber);
                m_markerTrace.SupplementalText2 = string.Format("[{0} Init]", auto);
            }
        }
    }
}
