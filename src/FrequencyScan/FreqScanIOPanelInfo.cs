/*
 * Defines the frequency-scan I/O soft panels. The top I/O panel re-points its RF and output-config
 * keys to the scan-specific subpanels. The RF subpanel enables its input-port key only while the
 * scan, FM and remeasure sequences are all stopped. When a user presses a disabled key on either
 * subpanel, an advisory is posted that reads "EMIReceiver.MeasurementRunning" from the EMIReceiver
 * resource manager fetched in each constructor.
 */
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;
using Agilent.SA.Measurements.Controls;
using System;
using Keysight.SA.Data;
using Keysight.SA.InstConfInterfaces;
using Agilent.SA.PlatformDatabase;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.FrequencyScan
{
    /// <summary>
    /// Freqscan I/O soft panel
    /// </summary>
    public class FreqScanIOPanelInfo : IOPanelInfo
    {
        private ISAResourceManager m_resources;
        private ISAResourceManagerFactory factory;
        public FreqScanIOPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            m_resources = factory.GetResourceManager("EMIReceiver");

            // Clears the RF key's branch target and then points it at FreqScanRFIOPanel, replacing
            // any target the base constructor assigned.
            _rf.BranchContext = null;
            _rf.BranchContext = new SoftPanelActivationInfo(typeof(FreqScanRFIOPanel));

            // Output Config is re-pointed in the same way, so it opens FreqScanOutputConfigPanel.
            _outputConfigBtn.BranchContext = null;
            _outputConfigBtn.BranchContext = new SoftPanelActivationInfo(typeof(FreqScanOutputConfigPanel));
        }
    }

    public class FreqScanRFIOPanel : IoRfSetupPanelInfo
    {
        private ISAResourceManager m_resources;
        private ISAResourceManagerFactory factory;
        public FreqScanRFIOPanel(IDataDictionary dd)
            : base(dd)
        {
            factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            m_resources = factory.GetResourceManager("EMIReceiver");
            // Both keys share one handler, which posts the measurement-running advisory when
            // pressed while disabled.
            m_rfCoupling.DisabledClick = OnButton_DisabledClick;
            m_rfInputPortBtn.DisabledClick = OnButton_DisabledClick;
            // The preselector key is forced on and visible only on the Distributed product family;
            // otherwise its base state is left unchanged.
            if (LicenseUtil.InstrumentProductFamily == ProductFamilyEnum.Distributed)
            {
                m_RFPreselectorButton.Enabled = true;
                m_RFPreselectorButton.Visible = true;
            }
            // All three stop flags route to one handler, so a change to any of them re-evaluates
            // the input-port key.
            AddEventInfo(_dataDictionary[NameStrings.IsScanStopped], OnScanSequenceStateChanged, "AfterValueChanged", true);
            AddEventInfo(_dataDictionary[NameStrings.IsFMStopped], OnScanSequenceStateChanged, "AfterValueChanged", true);
            AddEventInfo(_dataDictionary[NameStrings.IsRemeasStopped], OnScanSequenceStateChanged, "AfterValueChanged", true);
        }

        /// <summary>
        /// Needs m_resources from the constructor; if no message service is registered, nothing is
        /// posted.
        /// </summary>
        private void OnButton_DisabledClick(object sender, EventArgs e)
        {
            IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
            if (msgService != null)
            {
                msgService.PostAdvisoryMsg(m_resources.GetMessage("EMIReceiver.MeasurementRunning"));
            }
        }

        /// <summary>
        /// Example: scan stopped true, FM stopped false, remeasure stopped true gives false, so the
        /// input-port key stays disabled until FM also stops.
        /// </summary>
        private void OnScanSequenceStateChanged(object sender, EventArgs e)
        {
            var isScanStopped = _dataDictionary[NameStrings.IsScanStopped] as IBooleanParameter;
            var isFMStopped = _dataDictionary[NameStrings.IsFMStopped] as IBooleanParameter;
            var isRemeasStopped = _dataDictionary[NameStrings.IsRemeasStopped] as IBooleanParameter;

            m_rfInputPortBtn.Enabled = isScanStopped.Value && isFMStopped.Value && isRemeasStopped.Value;
        }

    }

    public class FreqScanOutputConfigPanel : OutputConfigPanelInfo
    {
        private ISAResourceManager m_resources;
        private ISAResourceManagerFactory factory;
        public FreqScanOutputConfigPanel(IDataDictionary dd)
            : base(dd)
        {
            factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            m_resources = factory.GetResourceManager("EMIReceiver");
        }

        /// <summary>
        /// Calls the base first, then attaches the same measurement-running advisory to the
        /// analog-out key's disabled click.
        /// </summary>
        protected override void AddAnalogOutKey()
        {
            base.AddAnalogOutKey();
            m_analogOutBtn.DisabledClick = (sender, e) =>
                {
                    IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
                    if (msgService != null)
                    {
                        msgService.PostAdvisoryMsg(m_resources.GetMessage("EMIReceiver.MeasurementRunning"));
                    }
                };
        }
    }
}
