/*
 * Defines two TxPower soft panels for bandwidth settings. BwPanelInfo shows a numeric key bound to
 * the "TXP_InfoBw" frequency parameter and makes it the panel's active function. It also shows a
 * branch key that opens IbwControlPanelInfo. That second panel offers the "TXP_IFFilterType" enum
 * as a one-of-N menu of Gaussian and flat-top choices. An after-value-changed handler keeps its
 * key's readback text in step with the parameter. Both panels look up the same filter-type
 * parameter, so either one reflects a single setting.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.MAC.PhysicsEnums;
using Keysight.SA.Data;
using ResourceCatalog = Agilent.SA.Application.ResourceCatalog;

namespace Agilent.SA.Measurements.TxPower
{
    /// <summary>
    /// Represents a user interface panel for TXP measurement 
    /// </summary>
    internal class BwPanelInfo : SoftPanelInfo
    {
        #region Constructor

        /// <summary>
        /// Constructor for BwPanelInfo (requires parameter binding)
        /// </summary>
        public BwPanelInfo(IDataDictionary data) : base(data)
        {
            AddKeys();
            // This is set after AddKeys because m_InfoBW_Btn is null until AddKeys creates it.
            ActiveFunction = m_InfoBW_Btn;

        }//end of constructor

        //
        // Add Keys
        //
        private void AddKeys()
        {
            Title = ResourceCatalog.SoftpanelResources.BandWidthTitle;
            Name = "_bw";
            HelpContext = 8042;

           
             #region add rbw
            m_InfoBW_Btn = SoftKeyInfoFactory.CreateInstance(m_InfoBW_Btn);
            m_InfoBW_Btn.Name = "m_InfoBW_Btn";
            m_InfoBW_Btn.ButtonStyle = ActiveFunctionStyle.Numeric;
            m_InfoBW_Btn.SetMultilineLabels(ResourceCatalog.SoftpanelResources.ResBw);
            // Binds the numeric key to the frequency parameter named "TXP_InfoBw", which is the
            // value this key edits.
            m_InfoBW_Btn.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameter>("TXP_InfoBw");
            m_InfoBW_Btn.HelpContext = 8013;
            Add(m_InfoBW_Btn);

            AddBlankKey();
            AddBlankKey();  //add three blank keys to shift down the Rbw Control button
            AddBlankKey();

            // The branch key shows the filter-type parameter as its selected data, and its branch
            // context names IbwControlPanelInfo as the panel to activate from it.
            m_IBWControl_Btn = SoftKeyInfoFactory.CreateInstance(m_IBWControl_Btn);
            m_IBWControl_Btn.Name = "m_IBWControl_Btn";
            m_IBWControl_Btn.ButtonStyle = OneOfNBranchStyle.NonNumeric;
            m_IBWControl_Btn.SetMultilineLabels(ResourceCatalog.SoftpanelResources.RbwControl);
            m_IBWControl_Btn.HelpContext = 8014;
            m_IBWControl_Btn.SelectedDataParameter = _dataDictionary.SafeGet<IEnumParameter>("TXP_IFFilterType");
            // The panel is identified by type, so IbwControlPanelInfo is constructed through
            // SoftPanelActivationInfo rather than here.
            m_IBWControl_Btn.BranchContext = new SoftPanelActivationInfo(typeof(IbwControlPanelInfo));
            Add(m_IBWControl_Btn);

            #endregion
        } 
        #endregion

        #region Private Field

        private IActiveFunctionSoftKeyInfo m_InfoBW_Btn;
        private IOneOfNBranchSoftKeyInfo m_IBWControl_Btn;
        #endregion

    }//end of BwPanelInfo
}//end of namespace


namespace Agilent.SA.Measurements.TxPower
{
    /// <summary>
    ///   Defines the key and parameter bindings of the RBW Control panel.
    /// </summary>
    internal class IbwControlPanelInfo : SoftPanelInfo
    {
        #region Constructor
        /// <summary>
        /// The keys, the filter-type menu and the change subscription are all set up during
        /// construction.
        /// </summary>
        public IbwControlPanelInfo(IDataDictionary data)
            : base(data)
        {
            AddKeys();
        }
        #endregion

        #region Private Method
        // Add Keys
        private void AddKeys()
        {
            Title = ResourceCatalog.SoftpanelResources.RbwControlTitle;
            Name = "_rbwControl";
            HelpContext = 8014;

            m_FilterType_Btn = SoftKeyInfoFactory.CreateInstance(m_FilterType_Btn);
            m_FilterType_Btn.Name = "m_FilterType_Btn";
            m_FilterType_Btn.ButtonStyle = OneOfNBranchStyle.NonNumeric;
            m_FilterType_Btn.SetMultilineLabels(ResourceCatalog.SoftpanelResources.FilterType);
            m_FilterType_Btn.SelectedDataParameter = _dataDictionary.SafeGet<IEnumParameter>("TXP_IFFilterType");
            // The readback is filled once here from the current value, and OnFilterTypeChnaged
            // refreshes it afterwards. This line dereferences the parameter, so "TXP_IFFilterType"
            // has to be present as an IEnumParameter for construction to succeed.
            m_FilterType_Btn.Readback1 = m_FilterType_Btn.SelectedDataParameter.Value.ToString();
            Add(m_FilterType_Btn);
            // Subscribes OnFilterTypeChnaged to the parameter's AfterValueChanged event so the
            // readback follows later value changes.
            AddEventInfo((object)m_FilterType_Btn.SelectedDataParameter, OnFilterTypeChnaged, "AfterValueChanged", true);


            // The menu lists the two RBWType choices, and Gaussian carries one extra label string
            // besides its name. StateObject points at the same filter-type parameter the key is
            // bound to.
            OneOfNMenuInfo enumParameterMenuInfo = new OneOfNMenuInfo();
            enumParameterMenuInfo.HelpContext = 8014;
            enumParameterMenuInfo.Title = ResourceCatalog.SoftpanelResources.FilterTypeTitle;
            enumParameterMenuInfo.Add(RBWType.Gaussian, ResourceCatalog.SoftpanelResources.Gaussian,
                ResourceCatalog.SoftpanelResources.NormalBraces);
            enumParameterMenuInfo.Add(RBWType.FlatTop, ResourceCatalog.SoftpanelResources.Flattop);
            enumParameterMenuInfo.StateObject = _dataDictionary.SafeGet<IEnumParameter>("TXP_IFFilterType");
            m_FilterType_Btn.OneOfNMenuInfo = enumParameterMenuInfo;
            m_FilterType_Btn.AutoExpandOneOfNMenu = true;
        }//end of AddKeys

        /// <summary>
        /// Defines the respone of the change on the filter type
        /// </summary>
        private void OnFilterTypeChnaged(object sender, EventArgs e)
        {
            // Rewrites the readback from the parameter's current value after each change, using
            // the same ToString text as the initial readback in AddKeys.
            m_FilterType_Btn.Readback1 = m_FilterType_Btn.SelectedDataParameter.Value.ToString();
        }
        #endregion

        #region Private Field
        /// <summary>
        /// Created in AddKeys, whose code and OnFilterTypeChnaged both read its bound parameter.
        /// </summary>
        private IOneOfNBranchSoftKeyInfo m_FilterType_Btn;
        #endregion
    }//end of class IbwControlPanelInfo

}//end of namespace
