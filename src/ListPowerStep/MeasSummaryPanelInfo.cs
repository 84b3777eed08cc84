/*
 * Builds the summary view menu, whose only key toggles whether all summary items are shown.
 */
using Agilent.SA.Application;
using Agilent.SA.Measurements.VsaResources;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.ListPowerStep
{
	internal class MeasSummaryPanelInfo : SoftPanelInfo
    {
        private IRotarySoftKeyInfo m_showAllItemKey;

        public MeasSummaryPanelInfo(IDataDictionary dic)
            : base(dic)
        {
            this.m_showAllItemKey = SoftKeyInfoFactory.CreateInstance<IRotarySoftKeyInfo>(this.m_showAllItemKey);
            this.m_showAllItemKey.ButtonStyle = RotaryStyle.Default;
            this.m_showAllItemKey.KeyState = SoftKeyStates.Normal;
            this.m_showAllItemKey.LabelText1 = "Show All Items";
            this.m_showAllItemKey.Name = "m_showAllItemKey";
            // The two elements map On to true and Off to false. The key works on the
            // ShowAllSummaryItems boolean parameter, taken from the dictionary passed to the
            // constructor.
            this.m_showAllItemKey.AddElement("On", true);
            this.m_showAllItemKey.AddElement("Off", false);
            m_showAllItemKey.SelectedBooleanParameter = dic.SafeGet<IBooleanParameter>(SAMParameterNameString.ShowAllSummaryItems);
            
            this.Add(this.m_showAllItemKey);

        }
    }
}
