/*
 * Adds scan-state gating to the Frequency Scan Mark Signals soft panel and links its Mark
 * Duplicates key to FreqScanMarkDuplicatesPanelInfo. The constructor replaces the branch target of
 * that key, passing the signal list table control as the only argument. It then attaches one
 * disabled-click handler to five mark keys and subscribes OnScanSequenceStateChanged to three stop
 * flags. When any flag changes, the handler enables the five keys only if every flag reads true. A
 * press on a disabled key posts the measurement-running advisory.
 */
using System;

using Keysight.SA.Data;
using Agilent.SA.PlatformDatabase;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.FrequencyScan
{
    public class FreqScanSignalListMarkPanelInfo : SignalListMarkSignalsPanelInfo
    {

        /// <summary>
        /// The base constructor runs first, so the fields used below already exist when the branch
        /// target and handlers are set.
        /// </summary>
        public FreqScanSignalListMarkPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            // Mark Duplicates
            m_markDups.BranchContext = new SoftPanelActivationInfo(typeof(FreqScanMarkDuplicatesPanelInfo), new object[] { m_signalListTableControl });
            //Add disable key handling here
            m_markSignal.DisabledClick = new EventHandler(OnButton_DisabledClick);
            // Five keys share the handler; m_selectSignal is left out and is also not gated in
            // OnScanSequenceStateChanged.
            m_markDups.DisabledClick = new EventHandler(OnButton_DisabledClick);
            m_clearMark.DisabledClick = new EventHandler(OnButton_DisabledClick);
            m_markAll.DisabledClick = new EventHandler(OnButton_DisabledClick);
            m_clearAll.DisabledClick = new EventHandler(OnButton_DisabledClick);

            // Data dictionary events
            AddEventInfo(_dataDictionary[NameStrings.IsScanStopped], new EventHandler(OnScanSequenceStateChanged), "AfterValueChanged", true);
            AddEventInfo(_dataDictionary[NameStrings.IsFMStopped], new EventHandler(OnScanSequenceStateChanged), "AfterValueChanged", true);
            // All three flags feed one handler, so a change to any of them re-evaluates the
            // combined state.
            AddEventInfo(_dataDictionary[NameStrings.IsRemeasStopped], new EventHandler(OnScanSequenceStateChanged), "AfterValueChanged", true);
        }

        /// <summary> 
        /// AddHelpMapID is used to add the help ID for each labeled menu key.
        /// This method is required be defined.
        /// </summary>
        protected override void AddHelpMapID()
        {
            // Menu panel help
            HelpContext = 32330;
            // Update signals
            m_selectSignal.HelpContext = 32331;
            // Mark signals
            m_markSignal.HelpContext = 32332;
            //Mark Duplicates
            m_markDups.HelpContext = 33056;
            // Clear mark
            m_clearMark.HelpContext = 32334;
            // Mark all
            m_markAll.HelpContext = 32335;
            // Clear all
            m_clearAll.HelpContext = 32336;
        }

        #region Enabled Key Handlers
        private void OnButton_DisabledClick(object sender, EventArgs e)
        {
            // The resource manager is fetched per press. The advisory is posted only when a
            // message service is registered.
            IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
            ISAResourceManagerFactory factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            ISAResourceManager m_resources = factory.GetResourceManager("EMIReceiver");
            if (messageService != null)
            {
                messageService.PostAdvisoryMsg(m_resources.GetMessage("EMIReceiver.MeasurementRunning"));
            }
        }
        #endregion

        #region Event handlers
        private void OnScanSequenceStateChanged(object sender, EventArgs e)
        {
            IBooleanParameter sweepStateCtrl = _dataDictionary[NameStrings.IsScanStopped] as IBooleanParameter;
            IBooleanParameter FMStateCtrl = _dataDictionary[NameStrings.IsFMStopped] as IBooleanParameter;
            IBooleanParameter REMEASStateCtrl = _dataDictionary[NameStrings.IsRemeasStopped] as IBooleanParameter;

            bool condition1 = sweepStateCtrl.Value;
            bool condition2 = FMStateCtrl.Value;
            bool condition3 = REMEASStateCtrl.Value;
            // isScanStarted is true when at least one flag is false. For example, IsScanStopped
            // false with the other two true still disables every mark key.
            bool isScanStarted = (!condition1 || !condition2 || !condition3);

            // Disabling m_markDups also keeps users from branching into the duplicates panel while
            // a sequence runs.
            m_markSignal.Enabled = !isScanStarted;
            m_markDups.Enabled = !isScanStarted;
            m_clearMark.Enabled = !isScanStarted;
            m_markAll.Enabled = !isScanStarted;
            m_clearAll.Enabled = !isScanStarted;
        }
        #endregion
    }
}
