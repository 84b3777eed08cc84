/*
 * Adds scan-state gating to the Frequency Scan Sort Signals soft panel. The constructor takes only
 * the data dictionary, unlike the other signal list panels. It routes presses of six sort keys,
 * made while they are disabled, to one advisory handler. It also subscribes
 * OnScanSequenceStateChanged to three stop flags. When any flag changes, the handler enables the
 * six keys only if all three flags read true, so sorting is blocked while any scan, FM or
 * remeasure sequence runs.
 */
using System;

using Keysight.SA.Data;
using Agilent.SA.PlatformDatabase;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.FrequencyScan
{
    public class FreqScanSignalListSortPanelInfo : SignalListSortSignalsPanelInfo
    {
        /// <summary>
        /// No argument array is accepted. FreqScanSignalListPanelInfo's branch to this panel
        /// supplies no arguments to match.
        /// </summary>
        public FreqScanSignalListSortPanelInfo(IDataDictionary data)
            : base(data)
        {
            // SignalListSortPanel Disabled Handling
            m_byFreq.DisabledClick = new EventHandler(OnButton_DisabledClick);
            m_byDetAmptd.DisabledClick = new EventHandler(OnButton_DisabledClick);
            m_byDetDelta.DisabledClick = new EventHandler(OnButton_DisabledClick);
            m_byTime.DisabledClick = new EventHandler(OnButton_DisabledClick);
            m_sortOrder.DisabledClick = new EventHandler(OnButton_DisabledClick);
            // All six sort keys share the same handler and the same advisory text.
            m_autoSort.DisabledClick = new EventHandler(OnButton_DisabledClick);

            // Data dictionary events
            AddEventInfo(_dataDictionary[NameStrings.IsScanStopped], new EventHandler(OnScanSequenceStateChanged), "AfterValueChanged", true);
            AddEventInfo(_dataDictionary[NameStrings.IsFMStopped], new EventHandler(OnScanSequenceStateChanged), "AfterValueChanged", true);
            // The three flags feed one handler, so the combined state is recomputed whichever flag
            // changes.
            AddEventInfo(_dataDictionary[NameStrings.IsRemeasStopped], new EventHandler(OnScanSequenceStateChanged), "AfterValueChanged", true);
        }

        /// <summary>
        /// AddHelpMapID is used to add the help ID for each labeled menu key.
        /// This method is required be defined.
        /// </summary>
        protected override void AddHelpMapID()
        {
            // Menu panel help
            HelpContext = 32337;
            // By Frequency
            m_byFreq.HelpContext = 32338;
            // By Detector Amptd
            m_byDetAmptd.HelpContext = 32339;
            // By Detector Delta
            m_byDetDelta.HelpContext = 32341;
            // By Time
            m_byTime.HelpContext = 32343;
            // Sort order
            m_sortOrder.HelpContext = 32344;
            // Auto sort
            m_autoSort.HelpContext = 32345;
        }

        #region Button Disabled Handling
        /// <summary>
        /// Disable all key handling
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnButton_DisabledClick(object sender, EventArgs e)
        {
            // The factory and resource manager are fetched on every press. The advisory is posted
            // only if a message service is registered.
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
            // isScanStarted is true when at least one stop flag is false. For example,
            // IsScanStopped false with the others true disables all six keys.
            bool isScanStarted = (!condition1 || !condition2 || !condition3);
            // All six keys, including sort order and auto sort, share one Enabled value.
            m_byFreq.Enabled = !isScanStarted;
            m_byDetAmptd.Enabled = !isScanStarted;
            m_byDetDelta.Enabled = !isScanStarted;
            m_byTime.Enabled = !isScanStarted;
            m_sortOrder.Enabled = !isScanStarted;
            m_autoSort.Enabled = !isScanStarted;
        }
    }
}
