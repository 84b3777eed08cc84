/*
 * Builds a soft panel with two branch keys, one opening PeakSearchCriteriaPanelInfo and one
 * opening NextPkCriteriaPanelInfo. It keeps the first key's supplemental readback in step with the
 * "PeakSearchCriteria" enum in the data dictionary. The constructor registers
 * UpdatePeakSearchCriteriaReadback for that parameter's AfterValueChanged event, and the handler
 * writes one of two fixed texts.
 */
using System;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;


namespace Agilent.SA.Measurements.FrequencyScan
{
    /// <summary>
    /// the PeakCriteria SoftPanel. 
    /// </summary>
    /// 
    public class PeakCriteriaPanelInfo : SoftPanelInfo
    {
        //soft keys
        protected IBranchSoftKeyInfo m_pkSearchCriteria;
        protected IBranchSoftKeyInfo m_nextPeakCriteria;
          
        /// <summary>
        /// PeakCriteriaPanelInfo constructor. Provides access to the Peak Criteria panel.
        /// </summary>
        /// <param name="data">the data dictionary</param>
        /// 
        public PeakCriteriaPanelInfo(IDataDictionary data) : base(data)
        {
            Name            = "PeakCriteriaPanel";
            Title           = SoftpanelResources.PeakCriteriaTitle;
            HelpContext     = 32359;

            m_pkSearchCriteria = AddBranchKey(BranchStyle.TwoLinesOff, SoftpanelResources.PeakSearchCriteria, null, null);
            m_pkSearchCriteria.BranchContext = new SoftPanelActivationInfo(typeof(Agilent.SA.Measurements.FrequencyScan.PeakSearchCriteriaPanelInfo));
            m_pkSearchCriteria.HelpContext = 32360;
            m_pkSearchCriteria.KeyState = SoftKeyStates.Normal;
            m_pkSearchCriteria.Position = 0;

            m_nextPeakCriteria = AddBranchKey(BranchStyle.TwoLinesOn, SoftpanelResources.NextPeakCriteria, null, null);
            m_nextPeakCriteria.BranchContext = new SoftPanelActivationInfo(typeof(Agilent.SA.Measurements.FrequencyScan.NextPkCriteriaPanelInfo));
            m_nextPeakCriteria.HelpContext = 32363;
            m_nextPeakCriteria.KeyState = SoftKeyStates.Normal;
            // The next peak criteria key is created user-disabled, and nothing in this class sets
            // UserEnabled back to true.
            m_nextPeakCriteria.UserEnabled = false;
            m_nextPeakCriteria.Position = 1;

            // Registers the readback refresh against the same dictionary entry the child criteria
            // panel binds its one-of-N keys to, so a choice made there shows up on this key.
            AddEventInfo(_dataDictionary["PeakSearchCriteria"], new EventHandler(UpdatePeakSearchCriteriaReadback), "AfterValueChanged", true);
        }

        //shows the peak search criteria selection
        protected void UpdatePeakSearchCriteriaReadback(object sender, EventArgs e)
        {
            IEnumParameter p = _dataDictionary.SafeGet<IEnumParameter>("PeakSearchCriteria");
            // Only Highest gives "Highest Peak"; every other enum value, SameAsNextPeak included,
            // falls to the else branch.
            if (((PeakSearchCriteria)p.Value) == PeakSearchCriteria.Highest)
            {
                m_pkSearchCriteria.SupplementalText = "Highest Peak";
            }
            else
            {
                m_pkSearchCriteria.SupplementalText = "Same as Next Pk";
            }
        }
    }
}
