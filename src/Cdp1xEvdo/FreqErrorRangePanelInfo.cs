/*
 * Builds a soft-key panel for choosing the frequency error tolerance. It has three one-of-N keys,
 * Narrow, Normal and Wide, each tagged with its RLFreqTolerance value as ButtonData. The keys are
 * grouped in a OneOfNInfoList bound to the "FreqErrTolerance" parameter, so the highlighted key
 * follows that parameter's value. Clicking a key writes its value into the same parameter, cached
 * at construction, and then calls Previous() to leave the panel.
 */
using System;
using System.Resources;
using System.Reflection;

using Agilent.SA.MeasPresentationCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;

namespace Agilent.SA.Measurements.Cdp1xEvdo
{
    /// <summary>
    /// This panel contains the soft keys that do not have branches off of them
    /// </summary>
    public class FreqErrorRangePanelInfo : SoftPanelInfo
    {
        #region Member Variables
        #region FreqErrorRange SoftKeys
        protected IOneOfNSelectionSoftKeyInfo m_Narrow;
        protected IOneOfNSelectionSoftKeyInfo m_Normal;
        protected IOneOfNSelectionSoftKeyInfo m_Wide;
        #endregion

        /// <summary>
        /// Fetched once in the constructor and written by all three click handlers, so it must be
        /// resolved before any key can be clicked.
        /// </summary>
        private IEnumParameter m_FreqErrorRange;
        private ResourceManager _res;
        #endregion

        public FreqErrorRangePanelInfo(IDataDictionary dict)
            : base(dict)
        {
            // The panel's Name and Title strings are read from this resource base name in the
            // executing assembly.
            _res = new ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo", Assembly.GetExecutingAssembly());

            m_FreqErrorRange = _dataDictionary.SafeGet<IEnumParameter>("FreqErrTolerance");
            Name = _res.GetString("FreqErrTol");
            Title = _res.GetString("FreqErrTol");
            HelpContext = -1;

            m_Narrow = SoftKeyInfoFactory.CreateInstance(m_Narrow);
            m_Narrow.SetMultilineLabels(SoftpanelResources.Narrow);
            // ButtonData links this key to its enum value inside the one-of group bound below.
            m_Narrow.ButtonData = RLFreqTolerance.Narrow;
            m_Narrow.Click = new EventHandler(Narrow_Clicked);
            m_Narrow.HelpContext = 28474;
            // Positions 0, 1 and 2 lay the keys out as Narrow, Normal, Wide.
            m_Narrow.Position = 0;
            Add(m_Narrow);

            m_Normal = SoftKeyInfoFactory.CreateInstance(m_Normal);
            m_Normal.SetMultilineLabels(SoftpanelResources.Normal);
            m_Normal.HelpContext = 28474;
            m_Normal.ButtonData = RLFreqTolerance.Normal;
            // The Normal key is wired to MAC_Clicked, the handler that sets
            // RLFreqTolerance.Normal.
            m_Normal.Click = new EventHandler(MAC_Clicked);
            m_Normal.Position = 1;
            Add(m_Normal);

            m_Wide = SoftKeyInfoFactory.CreateInstance(m_Wide);
            m_Wide.SetMultilineLabels(SoftpanelResources.Wide);
            m_Wide.ButtonData = RLFreqTolerance.Wide;
            m_Wide.Click = new EventHandler(Wide_Clicked);
            m_Wide.HelpContext = 28474;
            m_Wide.Position = 2;
            Add(m_Wide);

            // The tolerance keys form a one-of group bound to the frequency error tolerance parameter,
            // so the key matching the current value is highlighted.
            OneOfNInfoList list = new OneOfNInfoList();
            list.Add(m_Narrow);
            list.Add(m_Normal);
            list.Add(m_Wide);
            list.BindParameter = dict.SafeGet<IParameter>("FreqErrTolerance");
            OneOfNInfoListCollection.Add(list);
        }

        #region Event Handlers
        /// <summary>
        /// The value is set before Previous() is called, so the change is made while this panel is
        /// still the active one.
        /// </summary>
        private void MAC_Clicked(object sender, EventArgs e)
        {
            m_FreqErrorRange.Value = RLFreqTolerance.Normal;
            Previous();
        }

        private void Narrow_Clicked(object sender, EventArgs e)
        {
            m_FreqErrorRange.Value = RLFreqTolerance.Narrow;
            Previous();
        }

        private void Wide_Clicked(object sender, EventArgs e)
        {
            m_FreqErrorRange.Value = RLFreqTolerance.Wide;
            Previous();
        }
        #endregion
    }
}
