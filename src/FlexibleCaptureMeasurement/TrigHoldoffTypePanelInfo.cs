/*
 * Builds the selection panel for the list-sequencer trigger holdoff type. It offers two keys,
 * Below and Above, and each one carries its ListSequencerTrigHoldoffType value in ButtonData. The
 * constructor puts them in a OneOfNInfoList bound to "List Seq Trig Holdoff Type", and a press on
 * either key branches back to the previous panel, which is TriggerHoldoffSoftPanelInfo when the
 * user arrived through its type key.
 */
using System.Resources;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement
{
    class TrigHoldoffTypePanelInfo : SoftPanelInfo
    {
        private IEnumParameter m_trigHoldoffType;
        private ResourceManager m_ResourceManager;
        private IOneOfNSelectionSoftKeyInfo m_trigHoldoffBelow;
        private IOneOfNSelectionSoftKeyInfo m_trigHoldoffAbove;

        public TrigHoldoffTypePanelInfo(IDataDictionary _dataDictionary)
            : base(_dataDictionary)
        {
            m_ResourceManager = new ResourceManager(typeof(FlexCapMeasSetupPanelInfo));
            m_trigHoldoffType = _dataDictionary.SafeGet<IEnumParameter>("List Seq Trig Holdoff Type");

            // InitializeSoftkeys has to run before the list is built, because AddRange takes the
            // key fields and would add nulls otherwise.
            InitializeSoftkeys();
            OneOfNInfoList oneOfNList = new OneOfNInfoList();
            oneOfNList.AddRange(new ISoftKeyInfo[] { m_trigHoldoffBelow, m_trigHoldoffAbove });
            oneOfNList.BindParameter = m_trigHoldoffType;

            // The list works as a group only once it is registered in the panel's
            // OneOfNInfoListCollection; building it without this Add leaves it attached to
            // nothing.
            OneOfNInfoListCollection.Add(oneOfNList);
        }

        private void InitializeSoftkeys()
        {
            m_trigHoldoffBelow = SoftKeyInfoFactory.CreateInstance(m_trigHoldoffBelow);
            m_trigHoldoffBelow.ButtonStyle = ImmediateActionStyle.NonViewableButtons;
            // After a choice is made, ReturnToPrevious sends the user back out of this panel.
            m_trigHoldoffBelow.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_trigHoldoffBelow.LabelText1 = m_ResourceManager.GetString("Below");
            m_trigHoldoffBelow.ButtonData = ListSequencerTrigHoldoffType.Below;
            m_trigHoldoffBelow.KeyState = SoftKeyStates.Normal;
            m_trigHoldoffBelow.HelpContext = -1;
            Add(m_trigHoldoffBelow);

            m_trigHoldoffAbove = SoftKeyInfoFactory.CreateInstance(m_trigHoldoffAbove);
            m_trigHoldoffAbove.ButtonStyle = ImmediateActionStyle.NonViewableButtons;
            m_trigHoldoffAbove.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_trigHoldoffAbove.LabelText1 = m_ResourceManager.GetString("Above");
            m_trigHoldoffAbove.ButtonData = ListSequencerTrigHoldoffType.Above;
            m_trigHoldoffAbove.KeyState = SoftKeyStates.Normal;
            m_trigHoldoffAbove.HelpContext = -1;
            Add(m_trigHoldoffAbove);

            Name = "TrigHoldoffType";
            Title = m_ResourceManager.GetString("TrigHoldoffType");
            HelpContext = -1;
        }
    }
}
