/*
 * Builds a softkey panel titled "Meas List" with one radio-style rotary key, "Show All Items". The
 * key's On and Off elements are bound to the ShowAllSummaryItems boolean parameter from the data
 * dictionary. Optional integer arguments set the help contexts of the panel and the key.
 */
using System.Collections.Generic;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements
{
    public class SAMMeasSummaryPanelInfo : SoftPanelInfo
    {
        private IRotarySoftKeyInfo m_showAllItemKey;

        public SAMMeasSummaryPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            // Show all summary items setting
            m_showAllItemKey = SoftKeyInfoFactory.CreateInstance(m_showAllItemKey);
            // The Radio style with elements "On" = true and "Off" = false maps the two choices
            // onto the boolean parameter.
            m_showAllItemKey.ButtonStyle = RotaryStyle.Radio;
            m_showAllItemKey.KeyState = SoftKeyStates.Enabled;
            m_showAllItemKey.LabelText1 = "Show All Items";
            m_showAllItemKey.Name = "m_showAllItemKey";
            m_showAllItemKey.AddElement("On", true);
            m_showAllItemKey.AddElement("Off", false);

            m_showAllItemKey.SelectedBooleanParameter = dic.SafeGet<IBooleanParameter>(SAMParameterNameString.ShowAllSummaryItems);
            
            // args[0] sets the panel's help context, and args[1], if it is an int, sets the key's.
            // For example, {120} gives 120 to both, while {120, 121} gives the panel 120 and the
            // key 121. If args[0] is not an int, neither help context is set.
            if (args != null && args.Length > 0 && args[0] is int)
            {
                int helpContextIdPanelTab = (int) args[0];
                int helpContextIdSoftkeysOnly = helpContextIdPanelTab;

                if (args.Length > 1 && args[1] is int)
                {
                    helpContextIdSoftkeysOnly = (int) args[1];
                }

                HelpContext = helpContextIdPanelTab;
                m_showAllItemKey.HelpContext = helpContextIdSoftkeysOnly;
            }
            // The key is added after its help context is set, and the panel title is then set
            // last.
            Add(m_showAllItemKey);       
            Title = "Meas List";

        }
    }
}
