/*
 * Builds the bandwidth soft panel: an active-function key for the info bandwidth frequency
 * parameter and a branch key that opens a one-of-N menu for the IF filter type. Both parameters
 * are bound from the data dictionary before the keys are built, because the keys take them as
 * SelectedDataParameter. The filter key's readback text is set once while the keys are built. An
 * AfterValueChanged handler refreshes it whenever the filter type parameter changes.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.MAC;
using Agilent.SA.Types;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.WlanPvT
{
    class BwPanelInfo : SoftPanelInfo
    {   
        IActiveFunctionSoftKeyInfo m_InfoBW_Btn;
        IOneOfNBranchSoftKeyInfo m_FilterType_Btn;

        IFrequencyParameter m_InfoBW;
        IEnumParameter m_FilterType;

        public BwPanelInfo(IDataDictionary data)
            : base(data)
        {
            m_InfoBW = DicUtil.SafeBind(data, "PVT_InfoBw", typeof(IFrequencyParameter)) as IFrequencyParameter;
            m_FilterType = DicUtil.SafeBind(data, "PVT_IFFilterType", typeof(IEnumParameter)) as IEnumParameter;
            // AddKeys must run before the next line because it creates m_InfoBW_Btn; the panel
            // then opens with info bandwidth as the active function.
            AddKeys();
            ActiveFunction = m_InfoBW_Btn;
        }

        private void AddKeys()
        {
            base.Title = SoftpanelResources.BandWidth;
            base.Name = "_bwPanel";
            base.HelpContext = 0xB3BA;

            this.m_InfoBW_Btn = SoftKeyInfoFactory.CreateInstance(this.m_InfoBW_Btn);
            this.m_InfoBW_Btn.Name = "m_InfoBW_Btn";
            this.m_InfoBW_Btn.ButtonStyle = ActiveFunctionStyle.Underline_Readback;
            this.m_InfoBW_Btn.LabelText1 = SoftpanelResources.InfoBw;
            this.m_InfoBW_Btn.SelectedDataParameter = m_InfoBW;
            this.m_InfoBW_Btn.HelpContext = 0x9ECF;
            base.Add(this.m_InfoBW_Btn);

            // Three blank keys push the filter type key down, leaving it three slots below the
            // info bandwidth key.
            base.AddBlankKey();
            base.AddBlankKey();
            base.AddBlankKey();

            this.m_FilterType_Btn = SoftKeyInfoFactory.CreateInstance(this.m_FilterType_Btn);
            this.m_FilterType_Btn.HelpContext = 0xB3BC;
            this.m_FilterType_Btn.Name = "m_FilterType_Btn";
            this.m_FilterType_Btn.ButtonStyle = OneOfNBranchStyle.OneOfNMenuText;
            this.m_FilterType_Btn.LabelText1 = SoftpanelResources.FilterType;
            this.m_FilterType_Btn.SelectedDataParameter = m_FilterType;
            this.m_FilterType_Btn.Readback1 = this.m_FilterType_Btn.SelectedDataParameter.Value.ToString();
            base.Add(this.m_FilterType_Btn);

            base.AddEventInfo(m_FilterType, OnFilterTypeChnaged, "AfterValueChanged", true);

            OneOfNMenuInfo onHelfMenu = new OneOfNMenuInfo();
            onHelfMenu.HelpContext = 0xB3BC;
            onHelfMenu.Title = SoftpanelResources.FilterType;
            // Two choices are offered: Gaussian, shown with the extra "(Normal)" text, and
            // Flattop. The menu's StateObject is the same filter type parameter that the key is
            // bound to.
            onHelfMenu.Add(PhysicsEnums.RBWType.RBWGaussianType, SoftpanelResources.Gaussian, "(Normal)");
            onHelfMenu.Add(PhysicsEnums.RBWType.RBWFlattopType, SoftpanelResources.Flattop);

            onHelfMenu.StateObject = _dataDictionary.SafeGet<IEnumParameter>("PVT_IFFilterType");
            this.m_FilterType_Btn.OneOfNMenuInfo = onHelfMenu;
            this.m_FilterType_Btn.AutoExpandOneOfNMenu = true;
        }

        void OnFilterTypeChnaged(object sender, EventArgs e)
        {
            // Keeps the readback equal to the parameter value's string form, the same text AddKeys
            // set when the key was built.
            this.m_FilterType_Btn.Readback1 = this.m_FilterType_Btn.SelectedDataParameter.Value.ToString();
        }
    }
}
