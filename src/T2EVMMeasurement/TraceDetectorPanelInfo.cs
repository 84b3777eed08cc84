/*
 * Extends the video trace/detector panel so its normalize key opens NormalizePanelInfo and
 * reflects the "NormalizeState" parameter: the key is enabled only while the parameter is, and its
 * supplemental label shows the On or Off resource text in brackets according to the parameter's
 * value. Both are refreshed when the ActiveContext callback runs and on parameter events between
 * ConnectEvents and DisconnectEvents.
 */
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using System;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Measurements.ModAccuracyMeasurement;

namespace Agilent.SA.Measurements.T2EVMMeasurement
{
    /// <summary>
    /// Panel info for the trace/detector panel
    /// </summary>
    public class TraceDetectorPanelInfo : VideoTraceDetectorPanelInfo
    {
        private IDataDictionary m_data;
        private IBooleanParameter m_normalizeStatePara;

        public TraceDetectorPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
		{
            m_data = data;
            // Looked up once and kept, so the handlers attached in ConnectEvents are removed from
            // the same object.
            m_normalizeStatePara = m_data.SafeGet<IBooleanParameter>("NormalizeState");
            // Forwards this panel's own args, so NormalizePanelInfo finds the measurement at
            // args[1].
            this.m_normalizeBtn.BranchContext = new SoftPanelActivationInfo(typeof(NormalizePanelInfo), args);
            this.m_normalizeBtn.HelpContext = 41558;

            base.ActiveContext = (sender ,e) =>
            {
                NormalizeEnabledChanged(sender, e);
                NormalizeStateChange(sender, e);
            };
        }

        #region implemenent abstract methods

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            this.m_normalizeStatePara.EnabledChanged += NormalizeEnabledChanged;
            this.m_normalizeStatePara.AfterValueChanged += NormalizeStateChange;
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            this.m_normalizeStatePara.EnabledChanged -= NormalizeEnabledChanged;
            this.m_normalizeStatePara.AfterValueChanged -= NormalizeStateChange;
        }

        #endregion
        #region private methods

        private void NormalizeEnabledChanged(object sender, EventArgs e)
        {
            this.m_normalizeBtn.Enabled = this.m_normalizeStatePara.Enabled;
        }

        private void NormalizeStateChange(object sender, EventArgs e)
        {
            // A true value yields the On resource text wrapped in square brackets; false yields
            // the Off text.
            this.m_normalizeBtn.SetMultilineSupplemental(
                this.m_normalizeStatePara.Value ?
                "[" + SoftpanelResources.On + "]" : "[" + SoftpanelResources.Off + "]");
        }
        #endregion
    }
}
