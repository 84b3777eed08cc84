/*
 * Builds the filter-type selection menu for the discrete PAvT setup. It holds five mutually
 * exclusive soft keys in one one-of-N group bound to the "Basic Discrete PAvT Filter Type" enum
 * parameter. The four fixed filter keys return to the previous menu after a press, while Common
 * opens a further panel of common filter settings. The constructor must create the keys before it
 * builds the group, because the group stores the key references as they are at that moment.
 */
using System;
using System.Resources;
using System.Runtime.CompilerServices;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement
{
    internal class BasicDiscretePAvTFilterTypePanelInfo : SoftPanelInfo
    {
        private ResourceManager m_ResourceManager;

        protected IOneOfNSelectionSoftKeyInfo m_Wide;

        protected IOneOfNSelectionSoftKeyInfo m_Narrow;

        protected IOneOfNSelectionSoftKeyInfo m_VNarrow;

        protected IOneOfNSelectionSoftKeyInfo m_ENarrow;

        protected IOneOfNSelectionBranchSoftKeyInfo m_Common;

        public BasicDiscretePAvTFilterTypePanelInfo(IDataDictionary _dataDictionary) : base(_dataDictionary)
        {
            // Strings such as the panel title are looked up in the resources of
            // FlexCapBasicMeasSetupPanelInfo, not of this class.
            this.m_ResourceManager = new ResourceManager(typeof(FlexCapBasicMeasSetupPanelInfo));
            this.InitializeSoftkeys();
            OneOfNInfoList oneOfNInfoList = new OneOfNInfoList();
            // This runs after InitializeSoftkeys; run any earlier, every field here would still be
            // null and the group would hold nulls.
            oneOfNInfoList.AddRange(new ISoftKeyInfo[] { this.m_Wide, this.m_Narrow, this.m_VNarrow, this.m_ENarrow, this.m_Common });
            // If the dictionary entry is not an IEnumParameter, the as cast yields null and the
            // group is left with a null BindParameter.
            oneOfNInfoList.BindParameter = (_dataDictionary["Basic Discrete PAvT Filter Type"] as IEnumParameter);
            base.OneOfNInfoListCollection.Add(oneOfNInfoList);
        }

        private void InitializeSoftkeys()
        {
            // Wide
            this.m_Wide = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(this.m_Wide);
            this.m_Wide.ButtonStyle = ImmediateActionStyle.StandardButton;
            this.m_Wide.BranchContext = ReturnToPrevious;
            this.m_Wide.LabelText1 = "Wide";
            this.m_Wide.ButtonData = ListSequencerDiscretePAvTFilterType.Wide;
            this.m_Wide.KeyState = SoftKeyStates.Normal;
            this.m_Wide.HelpContext = 35281;
            base.Add(this.m_Wide);
            // Narrow
            this.m_Narrow = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(this.m_Narrow);
            this.m_Narrow.ButtonStyle = ImmediateActionStyle.StandardButton;
            this.m_Narrow.BranchContext = ReturnToPrevious;
            this.m_Narrow.LabelText1 = "Narrow";
            this.m_Narrow.ButtonData = ListSequencerDiscretePAvTFilterType.Narrow;
            this.m_Narrow.KeyState = SoftKeyStates.Normal;
            this.m_Narrow.HelpContext = 35282;
            base.Add(this.m_Narrow);
            // Very Narrow
            this.m_VNarrow = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(this.m_VNarrow);
            // This key uses the compressed style, where Wide and Narrow use the standard one; its
            // single-line label is the longest in the group.
            this.m_VNarrow.ButtonStyle = ImmediateActionStyle.CompressedButton;
            this.m_VNarrow.BranchContext = ReturnToPrevious;
            this.m_VNarrow.LabelText1 = "Very Narrow";
            this.m_VNarrow.ButtonData = ListSequencerDiscretePAvTFilterType.VeryNarrow;
            this.m_VNarrow.KeyState = SoftKeyStates.Normal;
            this.m_VNarrow.HelpContext = 35283;
            base.Add(this.m_VNarrow);
            // Extremely Narrow
            this.m_ENarrow = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(this.m_ENarrow);
            // The two-label style splits the text over LabelText1 and LabelText2, so the key shows
            // "Extremely" and "Narrow" as its two parts.
            this.m_ENarrow.ButtonStyle = ImmediateActionStyle.TwoLabelButton;
            this.m_ENarrow.BranchContext = ReturnToPrevious;
            this.m_ENarrow.LabelText1 = "Extremely";
            this.m_ENarrow.LabelText2 = "Narrow";
            this.m_ENarrow.ButtonData = ListSequencerDiscretePAvTFilterType.ExtremelyNarrow;
            this.m_ENarrow.KeyState = SoftKeyStates.Normal;
            this.m_ENarrow.HelpContext = 35284;
            base.Add(this.m_ENarrow);
            // Common
            this.m_Common = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionBranchSoftKeyInfo>(this.m_Common);
            this.m_Common.ButtonStyle = BranchStyle.BranchButton;
            // The other four keys return to the previous menu, but Common branches into
            // BasicDiscretePAvTCommonFilterSettingSoftPanelInfo. It still stays in the one-of-N
            // group with its own ButtonData value.
            this.m_Common.BranchContext = new SoftPanelActivationInfo(typeof(BasicDiscretePAvTCommonFilterSettingSoftPanelInfo));
            this.m_Common.LabelText1 = "Common";
            this.m_Common.KeyState = SoftKeyStates.Normal;
            this.m_Common.ButtonData = ListSequencerDiscretePAvTFilterType.Common;
            this.m_Common.HelpContext = 37045;
            base.Add(this.m_Common);

            this.Name = "FilterType";
            // The title comes from resources, while the key labels above are literal text.
            this.Title = this.m_ResourceManager.GetString("FilterType");
            this.HelpContext = 35280;
        }
    }
}
