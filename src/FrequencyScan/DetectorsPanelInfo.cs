/*
 * Builds the top-level Detectors panel with four keys. A menu writes the selected detector number
 * (1 to 3); the other keys are a dwell-time entry, a branch to the detector-type panel and a
 * branch to the limit-for-delta panel. UpdateContext points the dwell key at the selected
 * detector's element and refreshes the branch keys' supplemental text from the same index. It runs
 * on any change to the selected detector and to every detector's dwell, type or limit. A separate
 * handler enables the two branch keys only while both scan-sequence flags report stopped.
 */
using System;
using Agilent.SA.Application;
using System.Windows.Forms;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
 
namespace Agilent.SA.Measurements.FrequencyScan
{
	public class DetectorsPanelInfo : SoftPanelInfo
	{
        private IOneOfNMenuSoftKeyInfo m_selectDetector;
        private IBranchSoftKeyInfo m_detector;
        private IBranchSoftKeyInfo m_limitForDelta;
        private IActiveFunctionSoftKeyInfo m_dwellTime;
        /// <summary>
        /// Holds the "EMIReceiver" resources; used only to fetch the advisory text posted on a
        /// disabled click.
        /// </summary>
        private ISAResourceManager m_resources;
        private ISAResourceManagerFactory factory;

        public DetectorsPanelInfo(IDataDictionary data) : base(data)
        {
            factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            m_resources = factory.GetResourceManager("EMIReceiver");
            
            Name=		"DetectorsPanelInfo";
            Title =		SoftpanelResources.MeasDetectorsTitle;
            HelpContext=32271;
			
			m_selectDetector = SoftKeyInfoFactory.CreateInstance(m_selectDetector);
            m_selectDetector.SetMultilineLabels(SoftpanelResources.SelectDetector);
			m_selectDetector.ButtonStyle = OneOfNBranchStyle.Default;
			m_selectDetector.MenuTitle = SoftpanelResources.SelectDetectorTitle;
			// Binds the menu to the one-based SelectedDetector parameter, which UpdateContext and
			// DetectorTypePanelInfo both read.
			m_selectDetector.Param = _dataDictionary[NameStrings.SelectedDetector] as IIntParameter;
            m_selectDetector.Add(1, SoftpanelResources.Detector + " 1");
            m_selectDetector.Add(2, SoftpanelResources.Detector + " 2");
            m_selectDetector.Add(3, SoftpanelResources.Detector + " 3");
            m_selectDetector.Position = 0;
			m_selectDetector.HelpContext = 32272;
			
			Add(m_selectDetector);

			m_dwellTime = AddActiveFunctionKey(ActiveFunctionStyle.Single, SoftpanelResources.DwellTime);
            m_dwellTime.KeyState = SoftKeyStates.Enabled;
            m_dwellTime.HelpContext = 32273;
            m_dwellTime.Position = 1;
            // All three non-menu keys share this handler, which posts a "measurement running"
            // advisory.
            m_dwellTime.DisabledClick = OnButton_DisabledClick;

            m_detector = AddBranchKey(
                BranchStyle.Fixed,
                SoftpanelResources.Detector,null,null);
            // Opens DetectorTypePanelInfo, which edits the detector type of the currently selected
            // detector.
            m_detector.BranchContext = new SoftPanelActivationInfo(typeof(DetectorTypePanelInfo));
            m_detector.HelpContext = 32274;
            m_detector.Position = 2;
            m_detector.DisabledClick = OnButton_DisabledClick;

            m_limitForDelta = AddBranchKey(
                BranchStyle.Fixed,
                SoftpanelResources.LimitForDelta, null, null);
            m_limitForDelta.BranchContext = new SoftPanelActivationInfo(typeof(DetectorLimitPanelInfo));
            m_limitForDelta.HelpContext = 32275;
            m_limitForDelta.Position = 3;
            m_limitForDelta.DisabledClick = OnButton_DisabledClick;

			ActiveFunction = m_dwellTime;
            // Runs once here so the keys show the current detector before any change event fires.
            // It must come after the three keys are created, because it writes to each of them.
            UpdateContext(this, null);

            // Add context update
            AddEventInfo(_dataDictionary[NameStrings.SelectedDetector],
                UpdateContext, "AfterValueChanged", true);

            AddEventInfo(_dataDictionary[NameStrings.IsFMStopped],
                OnScanSequenceStateChanged, "AfterValueChanged", true);

            AddEventInfo(_dataDictionary[NameStrings.IsRemeasStopped],
                OnScanSequenceStateChanged, "AfterValueChanged", true);

            ITimeParameterArray detectorDwell = _dataDictionary.SafeGet("MAMDetDwell") as ITimeParameterArray;
            IEnumParameterArray detector = _dataDictionary.SafeGet("MAMDetector") as IEnumParameterArray;
            IIntParameterArray limitForDelta = _dataDictionary.SafeGet("MAM Limit For Delta") as IIntParameterArray;
            // Subscribes to all three detectors, not just the selected one. An edit to any
            // detector's dwell, type or limit therefore still refreshes the panel.
            for (int det=0; det < 3; det++)
            {
                AddEventInfo(detectorDwell[det],
                    UpdateContext, "AfterValueChanged", true);
                AddEventInfo(detector[det],
                    UpdateContext, "AfterValueChanged", true);
                AddEventInfo(limitForDelta[det],
                    UpdateContext, "AfterValueChanged", true);
            }
		}
        
        private void UpdateContext(object sender, EventArgs e)
        {
            IIntParameter selDetector = _dataDictionary[NameStrings.SelectedDetector] as IIntParameter;
            if (selDetector != null)
            {
                // For example, selected detector 3 gives index 2 into each per-detector array.
                int det = (int)selDetector.Value - 1; // zero based
                ITimeParameterArray detectorDwell = _dataDictionary["MAMDetDwell"] as ITimeParameterArray;
                if (detectorDwell != null)
                {
                    // Retargets the dwell key so that entries edit the selected detector's dwell
                    // time.
                    m_dwellTime.SelectedDataParameter = detectorDwell[det];
                }
                IEnumParameterArray detector = _dataDictionary["MAMDetector"] as IEnumParameterArray;
                if (detector != null)
                {
                    m_detector.SupplementalText = detector[det].ToString();
                }
                IIntParameterArray limitForDelta = _dataDictionary["MAM Limit For Delta"] as IIntParameterArray;
                if (limitForDelta != null)
                {
                    // For example, a limit of 5 for the selected detector shows as "Limit 5" under
                    // the key.
                    m_limitForDelta.SupplementalText = "Limit "+limitForDelta[det].ToString();
                }
            }
        }
       
        private void OnButton_DisabledClick(object sender, EventArgs e)
        {
            IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
            if (messageService != null)
            {
                messageService.PostAdvisoryMsg(m_resources.GetMessage("EMIReceiver.MeasurementRunning"));
            }
        }

        private void OnScanSequenceStateChanged(object sender, EventArgs e)
        {
            IBooleanParameter fmStopped = _dataDictionary[NameStrings.IsFMStopped] as IBooleanParameter;
            IBooleanParameter remeasStopped = _dataDictionary[NameStrings.IsRemeasStopped] as IBooleanParameter;

            // Both flags must be true. If FM is stopped but remeasure is not, both branch keys are
            // disabled and their DisabledClick handler posts the advisory instead.
            m_limitForDelta.Enabled = fmStopped.Value && remeasStopped.Value;
            m_detector.Enabled = fmStopped.Value && remeasStopped.Value;
        }
    }
}
