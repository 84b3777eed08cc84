/*
 * Adds scan-state gating to the Frequency Scan signal list Navigate panel. The constructor
 * attaches one disabled-click handler to the page, scroll and signal-to-marker keys. It then
 * subscribes OnScanSequenceStateChanged to the AfterValueChanged event of three stop flags. That
 * handler enables the five keys only when every flag reads true, and disables them together
 * otherwise. Pressing a disabled key posts the measurement-running advisory.
 */
using System;

using Keysight.SA.Data;
using Agilent.SA.PlatformDatabase;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.FrequencyScan
{
    public class FreqScanSignalListScrollPanelInfo : SignalListScrollPanelInfo
    {
        /// <summary>
        /// The base constructor runs first and creates the key fields assigned below.
        /// </summary>
        public FreqScanSignalListScrollPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            //set the disabled click
            m_pageUp.DisabledClick = new EventHandler(OnButton_DisabledClick);
            m_pageDown.DisabledClick = new EventHandler(OnButton_DisabledClick);
            m_scrollLeft.DisabledClick = new EventHandler(OnButton_DisabledClick);
            m_scrollRight.DisabledClick = new EventHandler(OnButton_DisabledClick);
            // Each of the five keys uses the same handler, so every disabled press shows the same
            // advisory.
            m_signalToMeters.DisabledClick = new EventHandler(OnButton_DisabledClick);

            // Data dictionary events
            AddEventInfo(_dataDictionary[NameStrings.IsScanStopped], new EventHandler(OnScanSequenceStateChanged), "AfterValueChanged", true);
            AddEventInfo(_dataDictionary[NameStrings.IsFMStopped], new EventHandler(OnScanSequenceStateChanged), "AfterValueChanged", true);
            // One handler for all three flags keeps the key state consistent with the three flags
            // read together, whichever flag changed.
            AddEventInfo(_dataDictionary[NameStrings.IsRemeasStopped], new EventHandler(OnScanSequenceStateChanged), "AfterValueChanged", true);
        }

        /// <summary>
        /// AddHelpMapID is used to add the help ID for each labeled menu key.
        /// This method is required be defined.
        /// </summary>
        protected override void AddHelpMapID()
        {
            // Menu panel help
            HelpContext = 33018;
            // Tune to next signal
            m_pageUp.HelpContext = 33019;
            // Tune to previous signal
            m_pageDown.HelpContext = 33020;
            // Scroll left
            m_scrollLeft.HelpContext = 33021;
            // Scroll right
            m_scrollRight.HelpContext = 33022;
            // Put Signal at Marker
            m_signalToMeters.HelpContext = 33000;
        }

        /// <summary>
        /// Put the disabled click handling here.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnButton_DisabledClick(object sender, EventArgs e)
        {
            // Services are resolved on every press. When no message service is registered, nothing
            // is posted.
            IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
            ISAResourceManagerFactory factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            ISAResourceManager m_resources = factory.GetResourceManager("EMIReceiver");
            if (messageService != null)
            {
                messageService.PostAdvisoryMsg(m_resources.GetMessage("EMIReceiver.MeasurementRunning"));
            }
        }

        private void OnScanSequenceStateChanged(object sender, EventArgs e)
        {
            IBooleanParameter sweepStateCtrl = _dataDictionary[NameStrings.IsScanStopped] as IBooleanParameter;
            IBooleanParameter FMStateCtrl = _dataDictionary[NameStrings.IsFMStopped] as IBooleanParameter;
            IBooleanParameter REMEASStateCtrl = _dataDictionary[NameStrings.IsRemeasStopped] as IBooleanParameter;

            bool condition1 = sweepStateCtrl.Value;
            bool condition2 = FMStateCtrl.Value;
            bool condition3 = REMEASStateCtrl.Value;
            // True if any flag is false. For example, all three true gives false, so every
            // navigation key is enabled; IsFMStopped false alone disables them all.
            bool isScanStarted = (!condition1 || !condition2 || !condition3);
            // The five keys always change Enabled together.
            m_pageUp.Enabled = !isScanStarted;
            m_pageDown.Enabled = !isScanStarted;
            m_scrollLeft.Enabled = !isScanStarted;
            m_scrollRight.Enabled = !isScanStarted;
            m_signalToMeters.Enabled = !isScanStarted;
        }
    }

}
