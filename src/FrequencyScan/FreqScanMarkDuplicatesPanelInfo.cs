/*
 * Adds scan-state gating to the Frequency Scan Mark Duplicates soft panel. The constructor gives
 * the three mark keys one shared disabled-click handler. It also subscribes
 * OnScanSequenceStateChanged to the AfterValueChanged event of three stop flags in the data
 * dictionary. When any flag changes, the handler recomputes whether a scan, FM or remeasure
 * sequence is running and enables or disables all three keys together. Pressing a key while it is
 * disabled posts the measurement-running advisory.
 */
using System;

using Keysight.SA.Data;
using Agilent.SA.PlatformDatabase;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.FrequencyScan
{
    public class FreqScanMarkDuplicatesPanelInfo : MarkDuplicatesPanelInfo
    {
        public FreqScanMarkDuplicatesPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            // Disable key handling       
            m_markAll.DisabledClick = new EventHandler(OnButton_DisabledClick);
            m_markUpper.DisabledClick = new EventHandler(OnButton_DisabledClick);
            m_markLower.DisabledClick = new EventHandler(OnButton_DisabledClick);

            // Data dictionary events
            AddEventInfo(_dataDictionary[NameStrings.IsScanStopped], new EventHandler(OnScanSequenceStateChanged), "AfterValueChanged", true);
            // All three flags share one handler, so a change in any one of them re-evaluates the
            // combined state rather than only the flag that fired.
            AddEventInfo(_dataDictionary[NameStrings.IsFMStopped], new EventHandler(OnScanSequenceStateChanged), "AfterValueChanged", true);
            AddEventInfo(_dataDictionary[NameStrings.IsRemeasStopped], new EventHandler(OnScanSequenceStateChanged), "AfterValueChanged", true);
        }

        /// <summary>
        /// AddHelpMapID is used to add the help ID for each labeled menu key.
        /// This method is required be defined.
        /// </summary>
        protected override void AddHelpMapID()
        {
            // This panel-level help ID is the same value FreqScanSignalListMarkPanelInfo gives its
            // Mark Duplicates key, which branches to this panel.
            HelpContext = 33056;
            m_markAll.HelpContext = 33057;
            m_markUpper.HelpContext = 33058;
            m_markLower.HelpContext = 33059;
        }

        #region Button Disabled Handling 
        /// <summary>
        /// Posts an advisory message when a key is pressed while it is disabled.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnButton_DisabledClick(object sender, EventArgs e)
        {
            // The factory and resource manager are fetched on every press. The advisory is posted
            // only when a message service is registered; otherwise the press does nothing.
            IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
            ISAResourceManagerFactory factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            ISAResourceManager m_resources = factory.GetResourceManager("EMIReceiver");
            if (messageService != null)
            {
                messageService.PostAdvisoryMsg(m_resources.GetMessage("EMIReceiver.MeasurementRunning"));
            }
        }

        #endregion

        private void OnScanSequenceStateChanged(object sender, EventArgs e)
        {
            IBooleanParameter sweepStateCtrl = _dataDictionary[NameStrings.IsScanStopped] as IBooleanParameter;
            IBooleanParameter FMStateCtrl = _dataDictionary[NameStrings.IsFMStopped] as IBooleanParameter;
            IBooleanParameter REMEASStateCtrl = _dataDictionary[NameStrings.IsRemeasStopped] as IBooleanParameter;

            bool condition1 = sweepStateCtrl.Value;
            bool condition2 = FMStateCtrl.Value;
            bool condition3 = REMEASStateCtrl.Value;
            // A sequence counts as running if any stop flag is false. For example, IsScanStopped
            // true, IsFMStopped false and IsRemeasStopped true give isScanStarted true, so the
            // keys are disabled.
            bool isScanStarted = (!condition1 || !condition2 || !condition3);
            // The three keys always switch together and are enabled only when all three flags read
            // true.
            m_markAll.Enabled = !isScanStarted;
            m_markUpper.Enabled = !isScanStarted;
            m_markLower.Enabled = !isScanStarted;
        }
    }
}
