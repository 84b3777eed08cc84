/*
 * Adds scan-state gating to the Frequency Scan Delete Signals soft panel. The constructor routes
 * presses of the four delete keys, made while they are disabled, to one handler that posts the
 * measurement-running advisory. It also subscribes OnScanSequenceStateChanged to the
 * AfterValueChanged event of three stop flags. That handler combines the flags into one
 * running/stopped decision and enables or disables the four delete keys together. The
 * select-signal key gets a help ID here but is neither gated nor given a disabled-click handler.
 */
using System;

using Keysight.SA.Data;
using Agilent.SA.PlatformDatabase;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.FrequencyScan
{
    public class FreqScanSignalListDeletePanelInfo : SignalListDeleteSignalsPanelInfo
    {
        public FreqScanSignalListDeletePanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            // SignalListDeletePanelButton Disable Handling
            m_deleteSignal.DisabledClick = new EventHandler(OnButton_DisabledClick);
            m_deleteAll.DisabledClick = new EventHandler(OnButton_DisabledClick);
            m_deleteMarked.DisabledClick = new EventHandler(OnButton_DisabledClick);
            // Only the four delete keys get the advisory handler; m_selectSignal is left with
            // whatever the base panel assigns.
            m_deleteUnmarked.DisabledClick = new EventHandler(OnButton_DisabledClick);

            // Data dictionary events
            AddEventInfo(_dataDictionary[NameStrings.IsScanStopped], new EventHandler(OnScanSequenceStateChanged), "AfterValueChanged", true);
            AddEventInfo(_dataDictionary[NameStrings.IsFMStopped], new EventHandler(OnScanSequenceStateChanged), "AfterValueChanged", true);
            // Each flag is hooked to the same handler, so the key state always reflects all three
            // flags read together, whichever one changed.
            AddEventInfo(_dataDictionary[NameStrings.IsRemeasStopped], new EventHandler(OnScanSequenceStateChanged), "AfterValueChanged", true);
        }

        /// <summary>
        /// AddHelpMapID is used to add the help ID for each labeled menu key.
        /// This method is required be defined.
        /// </summary>
        protected override void AddHelpMapID()
        {
            // Menu panel help
            HelpContext = 32346;
            // Update panel
            m_selectSignal.HelpContext = 32347;
            // Delete signal
            m_deleteSignal.HelpContext = 32348;
            // Delete all
            m_deleteAll.HelpContext = 32349;
            // Delete marked
            m_deleteMarked.HelpContext = 32350;
            // Delete unmarked
            m_deleteUnmarked.HelpContext = 32351;
        }

        #region Button Disabled Handling
        /// <summary>
        /// Posts an advisory message when a key is pressed while it is disabled.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnButton_DisabledClick(object sender, EventArgs e)
        {
            // The resource manager is looked up on each press. Nothing is posted when no message
            // service is registered.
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
            // True when any of the three flags is false. With all three true, isScanStarted is
            // false and every delete key becomes enabled; one false flag disables them all.
            bool isScanStarted = (!condition1 || !condition2 || !condition3);
            // m_selectSignal is not touched, so it stays usable while a sequence runs.
            m_deleteSignal.Enabled = !isScanStarted;
            m_deleteAll.Enabled = !isScanStarted;
            m_deleteMarked.Enabled = !isScanStarted;
            m_deleteUnmarked.Enabled = !isScanStarted;
        }
    }
}
