/*
 * Builds the TV trigger field selection panel opened from the setup panel's field key: three
 * single-button keys for entire frame, field 1 and field 2, grouped as one choice bound to the "TV
 * Trigger Field" enum parameter.
 */
using Agilent.SA.Application;
using Agilent.SA.Utils;
using Agilent.SA.Types;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements
{
	public class TvTriggerFiledPanelInfo : SoftPanelInfo
    {
        protected IOneOfNSelectionSoftKeyInfo m_entireFrame;
        protected IOneOfNSelectionSoftKeyInfo m_FieldOne;
        protected IOneOfNSelectionSoftKeyInfo m_FieldTwo;

        public TvTriggerFiledPanelInfo(IDataDictionary dic)
            : base(dic)
        {
            m_entireFrame = SoftKeyInfoFactory.CreateInstance(m_entireFrame);
            m_entireFrame.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.SingleButton;
            m_entireFrame.LabelText1 = EnumUtils.GetGuiName(TVTriggerField.EntireFrame);
            // ButtonData holds the TVTriggerField value this key stands for in the bound enum
            // parameter.
            m_entireFrame.ButtonData = TVTriggerField.EntireFrame;
            // Each key's branch target is ReturnToPrevious, so a choice leads out of this panel.
            m_entireFrame.BranchContext = ReturnToPrevious;
            m_entireFrame.HelpContext = 3419;
            base.Add(m_entireFrame);

            m_FieldOne = SoftKeyInfoFactory.CreateInstance(m_FieldOne);
            m_FieldOne.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.SingleButton;
            m_FieldOne.LabelText1 = EnumUtils.GetGuiName(TVTriggerField.Field1);
            m_FieldOne.ButtonData = TVTriggerField.Field1;
            m_FieldOne.BranchContext = ReturnToPrevious;
            m_FieldOne.HelpContext = 3420;
            base.Add(m_FieldOne);

            m_FieldTwo = SoftKeyInfoFactory.CreateInstance(m_FieldTwo);
            m_FieldTwo.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.SingleButton;
            m_FieldTwo.LabelText1 = EnumUtils.GetGuiName(TVTriggerField.Field2);
            m_FieldTwo.ButtonData = TVTriggerField.Field2;
            m_FieldTwo.BranchContext = ReturnToPrevious;
            m_FieldTwo.HelpContext = 3421;
            base.Add(m_FieldTwo);

            // The keys are on the panel already; only this list ties them to the field parameter
            // as one choice.
            OneOfNInfoList list = new OneOfNInfoList();
            list.BindParameter = (dic.SafeGet<Keysight.SA.Data.IEnumParameter>("TV Trigger Field"));
            list.Add(m_entireFrame);
            list.Add(m_FieldOne);
            list.Add(m_FieldTwo);
            OneOfNInfoListCollection.Add(list);

            Title = ResourceCatalog.SoftpanelResources.FieldTitle;
            // Same help context as the setup panel's field key, so both lead to the same help
            // entry.
            HelpContext = 3418;
        }
    }
}
