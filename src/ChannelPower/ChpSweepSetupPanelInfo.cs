/*
 * Builds the sweep setup soft panel for the channel power measurement, with a single rotary key
 * that selects the auto sweep time rule, Normal or Accurate. The key's enablement follows the
 * measurement sweep type. It is refreshed on sweep-type value changes and each time the panel
 * activates. An optional activation handler in args[0] is invoked once the key exists.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.GPSA.Rules;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Types;
using System;

namespace Agilent.SA.Measurements.ChannelPower
{
    public class ChpSweepSetupPanelInfo : SoftPanelInfo
    {
        private IRotarySoftKeyInfo m_SweepTimeRulesButton;
        private IEnumParameter m_sweepTypeUI;

        public ChpSweepSetupPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            m_sweepTypeUI = data.SafeGet<IEnumParameter>("MeasSweepTypeUI");
            // The handler dereferences m_SweepTimeRulesButton, which exists only after AddKeys
            // runs on the next line.
            AddEventInfo(m_sweepTypeUI, OnSweepTypeValueChanged, nameof(IEnumParameter.AfterValueChanged), true);

            AddKeys();

            if (args != null)
            {
                // args[0] is cast directly, so a non-null args needs at least one element, and
                // that element must be an EventHandler or null.
                EventHandler spActivatedHandler = (EventHandler)args[0];
                if (spActivatedHandler != null)
                    spActivatedHandler(this, EventArgs.Empty);
            }


            // Reapplies the enablement rule on each activation, not only when the sweep type
            // changes.
            ActiveContext = delegate (object sender, EventArgs e)
            {
                OnSweepTypeValueChanged(sender, e);
            };
        }

        private void AddKeys()
        {
            Title = SoftpanelResources.SweepSetupTitle;
            Name = "_sweepSetup";

            m_SweepTimeRulesButton = SoftKeyInfoFactory.CreateInstance(m_SweepTimeRulesButton);
            m_SweepTimeRulesButton.Name = "m_SweepTimeRulesButton";
            m_SweepTimeRulesButton.ButtonStyle = RotaryStyle.Custom;
            m_SweepTimeRulesButton.SetMultilineLabels(SoftpanelResources.AutoSweepTimeRules);

            // Each element pairs a label with the SweepTimeRule value it stands for in the bound
            // Auto Sweep Time Rules parameter.
            m_SweepTimeRulesButton.AddElement(SoftpanelResources.Norm, SweepTimeRule.Normal);
            m_SweepTimeRulesButton.AddElement(SoftpanelResources.Accy, SweepTimeRule.Accurate);
            m_SweepTimeRulesButton.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("Auto Sweep Time Rules");

            m_SweepTimeRulesButton.UserEnabled = true;
            Add(m_SweepTimeRulesButton);
        }
        private void OnSweepTypeValueChanged(object sender, EventArgs e)
        {
            // In FFT sweep, FftManualSweepTimeEnabled decides the enablement; for any other sweep
            // type the key is enabled.
            if ((AcquisitionTech)this.m_sweepTypeUI.Value == AcquisitionTech.Fft)
            {
                this.m_SweepTimeRulesButton.Enabled = Agilent.SA.GPSA.Rules.SweepTimeRule.FftManualSweepTimeEnabled();
            }
            else
            {
                this.m_SweepTimeRulesButton.Enabled = true;

            }
        }

        #region Public API
        /// <summary>
        /// SweepTimeRules SoftKey
        /// </summary>
        public IRotarySoftKeyInfo SweepTimeRules
        {
            get
            {
                return m_SweepTimeRulesButton;
            }
        }
        #endregion
    }
}
