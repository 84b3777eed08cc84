/*
 * Builds the peak-criteria soft panel with two branch keys: one opens the peak-search-criteria
 * panel and one opens the next-peak-criteria panel. The first key shows a readback of the current
 * PeakSearchCriteria value. That readback is set once during construction and refreshed by an
 * AfterValueChanged handler, which ConnectEvents attaches and DisconnectEvents removes. Choosing
 * an entry in the peak-search-criteria panel writes that same parameter, and that write is how the
 * readback follows the selection.
 */
using System;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.Measurements;

namespace Agilent.SA.Measurements.IFMonitorSpectrum
{
    /// <summary> A panel for the soft panel information of peak criteria</summary>
    /// 
    public class PeakCriteriaPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Kept as a field so the change handler can update its readback after construction.
        /// </summary>
        private IOneOfNBranchSoftKeyInfo m_pkSrchCriteria;
        private IBranchSoftKeyInfo m_nextPkCriteria;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="data">dataDictionary</param>
        public PeakCriteriaPanelInfo(IDataDictionary data)
            : base(data)
        {
            InitializePanel();
        }

        /// <summary>
        /// To initialize the panel and button
        /// </summary>
        private void InitializePanel()
        {
            HelpContext = 47606;

            m_pkSrchCriteria = SoftKeyInfoFactory.CreateInstance(m_pkSrchCriteria);
            m_nextPkCriteria = SoftKeyInfoFactory.CreateInstance(m_nextPkCriteria);

            m_pkSrchCriteria.ButtonStyle = OneOfNBranchStyle.BasicKnob;
            m_pkSrchCriteria.SetMultilineLabels(SoftpanelResources.PeakSearchCriteria);
            // The branch target is given by panel type, not by an existing panel instance.
            m_pkSrchCriteria.BranchContext = new SoftPanelActivationInfo(typeof(PeakSearchCriteriaPanelInfo));
            m_pkSrchCriteria.Position = 0;
            m_pkSrchCriteria.HelpContext = 47607;
            // The readback is set here as well as in the handler because the handler runs only on
            // later changes; any value other than HIGHEST_PEAK shows the same-as-next-peak text.
            if (_dataDictionary.SafeGet<IEnumParameter>("PeakSearchCriteria").Value
                   .Equals(PeakSearchCriteria.HIGHEST_PEAK))
            {
                m_pkSrchCriteria.SetMultilineReadback(SoftpanelResources.HighestPeak);
            }
            else
            {
                m_pkSrchCriteria.SetMultilineReadback(SoftpanelResources.SameAsNextPk);
            }

            m_nextPkCriteria.ButtonStyle = BranchStyle.BasicKnob;
            m_nextPkCriteria.SetMultilineLabels(SoftpanelResources.NextPeakCriteria);
            m_nextPkCriteria.BranchContext = new SoftPanelActivationInfo(typeof(NextPkCriteriaPanelInfo));
            m_nextPkCriteria.Position = 1;
            // Same help context as the next-peak-criteria panel that this key opens.
            m_nextPkCriteria.HelpContext = 47610;

            Add(m_pkSrchCriteria);
            Add(m_nextPkCriteria);
            Name = "PeakCriteriaPanel";
            Title = SoftpanelResources.PeakCriteriaTitle;
        }

        /// <summary>
        /// Connect the events
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            // While the handler is attached, the parameter holds a reference to this panel, so the
            // matching removal in DisconnectEvents is needed.
            _dataDictionary.SafeGet<IEnumParameter>("PeakSearchCriteria").AfterValueChanged += new EventHandler(UpdatePeakSearchCriteriaReadback);
        }

        /// <summary>
        /// Disconnect the events
        /// </summary>
        protected override void DisconnectEvents()
        {
             base.DisconnectEvents();
             // A new delegate for the same method on the same instance compares equal, so this
             // removes the handler added in ConnectEvents.
             _dataDictionary.SafeGet<IEnumParameter>("PeakSearchCriteria").AfterValueChanged -= new EventHandler(UpdatePeakSearchCriteriaReadback);
        }

        /// <summary>
        /// Update the PeakSearchCriteria Readback in the main soft panel
        /// </summary>
        /// <param name="sender">The object send the event</param>
        /// <param name="e">The arguments for this event</param>
        protected void UpdatePeakSearchCriteriaReadback(object sender, EventArgs e)
        {
             IEnumParameter pkSrchParam = _dataDictionary.SafeGet<IEnumParameter>("PeakSearchCriteria");
             // Same two-way choice as in InitializePanel, here made with a cast and == instead of
             // Equals on the boxed value.
             if ((PeakSearchCriteria)pkSrchParam.Value == PeakSearchCriteria.HIGHEST_PEAK)
             {
                m_pkSrchCriteria.SetMultilineReadback(SoftpanelResources.HighestPeak);
             }
             else
             {
                m_pkSrchCriteria.SetMultilineReadback(SoftpanelResources.SameAsNextPk);
             }
        }
    }
}
