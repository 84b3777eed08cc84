/*
 * Builds a two-key panel of On/Off rotary keys for the selected limit. One key sets whether X is
 * relative to center frequency, and the other whether Y is relative to reference level. The limit
 * number is read once in the constructor, and both keys bind to that limit's elements of the
 * boolean arrays. The bindings therefore follow whichever limit was selected when the panel was
 * built.
 */
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements
{
    public class LimitFixedRelativePanelInfo : SoftPanelInfo
    {
        private IIntParameter m_selectedLimit;

        protected IRotarySoftKeyInfo m_relativeToCF;
        protected IRotarySoftKeyInfo m_relativeToRL;

        public LimitFixedRelativePanelInfo(IDataDictionary data) : base(data)
        {
            m_selectedLimit = _dataDictionary.SafeGet<IIntParameter>("SelectedLimit");

            InitializePanel();
            // Runs after InitializePanel because it sets help contexts on the keys that method
            // creates.
            AddHelpMapID();
        }

        private void InitializePanel()
        {
            m_relativeToCF = AddRotaryKey(
                RotaryStyle.OnOff,
                SoftpanelResources.XRelativeToCenterFreq);
            // SelectedLimit counts from 1 while the arrays count from 0, so limit 1 binds element
            // 0 and limit 6 binds element 5.
            m_relativeToCF.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameterArray>("LimitRelToCF")[(int)m_selectedLimit.Value - 1];
            m_relativeToCF.AddElement(SoftpanelResources.On, true);
            m_relativeToCF.AddElement(SoftpanelResources.Off, false);
            m_relativeToCF.Position = 0;

            m_relativeToRL = AddRotaryKey(
                RotaryStyle.OnOff,
                SoftpanelResources.YRelativeToRefLevel);
            m_relativeToRL.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameterArray>("LimitRelToRL")[(int)m_selectedLimit.Value - 1];
            m_relativeToRL.AddElement(SoftpanelResources.On, true);
            m_relativeToRL.AddElement(SoftpanelResources.Off, false);
            m_relativeToRL.Position = 1;

            Name = "LimitFixedRelativePanelInfo";
            Title = SoftpanelResources.FixedRelative;
        }

        private void AddHelpMapID()
        {
            HelpContext = 47567;
            m_relativeToCF.HelpContext = 47568;
            m_relativeToRL.HelpContext = 47569;
        }
    }
}
