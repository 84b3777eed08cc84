/*
 * Extends the inherited trace/detector panel so its normalize key opens NormalizePanelInfo and
 * mirrors the "NormalizeState" boolean parameter. The key's enabled state copies the parameter's,
 * and its supplemental text shows [On] or [Off]. Handlers are attached in ConnectEvents and
 * removed in DisconnectEvents. ActiveContext runs both updates once, so the key matches the
 * parameter whenever that hook runs.
 */
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.ModAccuracyMeasurement;
using System;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.ISDBTEvmMeasurement
{
    public class TraceDetectorPanelInfo : VideoTraceDetectorPanelInfo
    {
        private IDataDictionary m_data;

        private IBooleanParameter m_normalizeStatePara;

        public TraceDetectorPanelInfo(IDataDictionary data, object[] args) : base(data, args)
        {
            m_data = data;
            m_normalizeStatePara = m_data.SafeGet<IBooleanParameter>("NormalizeState");
            // The constructor args are passed on to NormalizePanelInfo unchanged.
            m_normalizeBtn.BranchContext = new SoftPanelActivationInfo(typeof(NormalizePanelInfo), args);
            m_normalizeBtn.HelpContext = 40433;

            ActiveContext = (EventHandler)((object sender, EventArgs e) =>
            {
                NormalizeEnabledChanged(sender, e);
                NormalizeStateChange(sender, e);
            });
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            m_normalizeStatePara.EnabledChanged += NormalizeEnabledChanged;
            m_normalizeStatePara.AfterValueChanged += NormalizeStateChange;
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            // Removes exactly the two handlers that ConnectEvents added, so repeated connect and
            // disconnect cycles do not stack handlers.
            m_normalizeStatePara.EnabledChanged -= NormalizeEnabledChanged;
            m_normalizeStatePara.AfterValueChanged -= NormalizeStateChange;
        }

        private void NormalizeEnabledChanged(Object sender, EventArgs e)
        {
            m_normalizeBtn.Enabled = m_normalizeStatePara.Enabled;
        }

        private void NormalizeStateChange(Object sender, EventArgs e)
        {
            m_normalizeBtn.SetMultilineSupplemental(m_normalizeStatePara.Value ?
                "[" + Application.ResourceCatalog.SoftpanelResources.On + "]" :
                "[" + Application.ResourceCatalog.SoftpanelResources.Off + "]");
        }
    }
}
