/*
 * Extends the video normalize panel for this measurement: it binds the inherited keys to the
 * "NormalizeState", "RefTraceDisplay", "NormalizeRefLevel" and "NormalizeRefPosition" parameters,
 * and makes the store-reference key call DoCopyTrace on the measurement passed as args[1]. The
 * normalize state key's enabled flag mirrors the parameter's Enabled, refreshed when the
 * ActiveContext callback runs and, between ConnectEvents and DisconnectEvents, on each
 * EnabledChanged event.
 */
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using System;
using System.Resources;
using Agilent.SA.Measurements.ModAccuracyMeasurement;

namespace Agilent.SA.Measurements.T2EVMMeasurement
{
    public class NormalizePanelInfo : VideoNormalizePanelInfo
    {
        private T2EVMMeasurement m_meas = null;
        public NormalizePanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            // The measurement is optional; when args[1] is absent or not a T2EVMMeasurement,
            // m_meas stays null.
            if (args != null && args.Length > 1)
            {
                try
                {
                    T2EVMMeasurement meas = args[1] as T2EVMMeasurement;
                    if (meas != null)
                    {
                        m_meas = meas;
                    }
                }
                catch (Exception)
                {
                }
            }

            // Re-reads the enabled state whenever the context is activated, so a change made while
            // the handler was disconnected still shows.
            base.ActiveContext = (sender, e) =>
            {
                NormalizeEnabledChanged(sender, e);
            };
        }



        protected override void BindParameters()
        {
            base.BindParameters();

            IBooleanParameter normalizeStatePara = m_data.SafeGet<IBooleanParameter>("NormalizeState");
            this.m_normState.SelectedBooleanParameter = normalizeStatePara;
            // Pressing the key while it is disabled posts the parameter's own disabled message as
            // an advisory.
            this.m_normState.DisabledClick = (sender, e) => { PostMessage(normalizeStatePara.DisabledErrorMessage); };
            this.m_storeRef.Click += this.StoreRefClick;
            this.m_showRefTrace.SelectedBooleanParameter = m_data.SafeGet<IBooleanParameter>("RefTraceDisplay");
            m_normRLvl.SelectedDataParameter = this.m_data.SafeGet<IRelativeAmplitudeParameter>("NormalizeRefLevel");
            m_refPos.SelectedDataParameter = this.m_data.SafeGet<IIntParameter>("NormalizeRefPosition");

        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            // The parameter is fetched by name here and in DisconnectEvents so the same handler is
            // attached and later removed.
            IBooleanParameter normalizeStatePara = m_data.SafeGet<IBooleanParameter>("NormalizeState");
            normalizeStatePara.EnabledChanged += this.NormalizeEnabledChanged;
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            IBooleanParameter normalizeStatePara = m_data.SafeGet<IBooleanParameter>("NormalizeState");
            normalizeStatePara.EnabledChanged -= this.NormalizeEnabledChanged;
        }

        private void NormalizeEnabledChanged(object sender, EventArgs e)
        {
            IBooleanParameter normalizeStatePara = m_data.SafeGet<IBooleanParameter>("NormalizeState");
            this.m_normState.Enabled = normalizeStatePara.Enabled;
        }

        private void StoreRefClick(object sender, EventArgs e)
        {
            m_meas.DoCopyTrace();
        }

        private void PostMessage(string msg)
        {
            IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
            // With no message service registered the message is dropped.
            if (msgService != null)
            {
                msgService.PostAdvisoryMsg(msg);
            }
        }
    }
}
