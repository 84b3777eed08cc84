/*
 * Builds the basic transmit power setup menu: two on/off limit keys and a branch key into the
 * radio-standard "None" submenu. Each limit key pairs a numeric limit parameter with a boolean
 * state parameter from the data dictionary, so the limit value and its on/off state are separate
 * entries. The branch key forwards this panel's ConstructorArgs as the activation arguments of
 * BasicTxPowerNoneSoftPanelInfo.
 */
using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using System.Resources;

namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement
{
    internal class BasicTransmitPowerSoftPanelInfo : SoftPanelInfo
    {
        private ResourceManager m_ResourceManager;

        private IActiveFunctionSoftKeyInfo m_UpperLimitSoftKey;

        private IActiveFunctionSoftKeyInfo m_LowerLimitSoftKey;

        private IBranchSoftKeyInfo m_AdvancedForNone;

        public BasicTransmitPowerSoftPanelInfo(IDataDictionary dd) : base(dd)
        {
            this.m_ResourceManager = new ResourceManager(typeof(FlexCapBasicMeasSetupPanelInfo));
            // The keys are created before Name and Title are set; InitializeSoftkeys depends only
            // on the resource manager assigned just above.
            this.InitializeSoftkeys();
            base.Name = "BasicTransmitPowerSoftPanel";
            base.Title = this.m_ResourceManager.GetString("BasicTxPower");
            base.HelpContext = 35151;
        }

        private void InitializeSoftkeys()
        {
            base.HelpContext = 35151;
            this.m_UpperLimitSoftKey = SoftKeyInfoFactory.CreateInstance<IActiveFunctionSoftKeyInfo>(this.m_UpperLimitSoftKey);
            this.m_UpperLimitSoftKey.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.OnOffButton;
            this.m_UpperLimitSoftKey.BinaryLeftText = this.m_ResourceManager.GetString("On");
            this.m_UpperLimitSoftKey.BinaryRightText = this.m_ResourceManager.GetString("Off");
            this.m_UpperLimitSoftKey.LabelText1 = this.m_ResourceManager.GetString("UpperLimit");
            this.m_UpperLimitSoftKey.SelectedDataParameter = this._dataDictionary.SafeGet<IParameter>("Basic TxPower Upper Limit");
            // The upper limit value and its enabled state are two separate dictionary entries; the
            // key's On/Off text comes from resources.
            this.m_UpperLimitSoftKey.SelectedBooleanParameter = this._dataDictionary.SafeGet<IBooleanParameter>("Basic TxPower Upper Limit State");
            this.m_UpperLimitSoftKey.Position = 0;
            this.m_UpperLimitSoftKey.HelpContext = 35187;
            base.Add(this.m_UpperLimitSoftKey);
            this.m_LowerLimitSoftKey = SoftKeyInfoFactory.CreateInstance<IActiveFunctionSoftKeyInfo>(this.m_LowerLimitSoftKey);
            this.m_LowerLimitSoftKey.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.OnOffButton;
            this.m_LowerLimitSoftKey.BinaryLeftText = this.m_ResourceManager.GetString("On");
            this.m_LowerLimitSoftKey.BinaryRightText = this.m_ResourceManager.GetString("Off");
            this.m_LowerLimitSoftKey.LabelText1 = this.m_ResourceManager.GetString("LowerLimit");
            this.m_LowerLimitSoftKey.SelectedDataParameter = this._dataDictionary.SafeGet<IParameter>("Basic TxPower Lower Limit");
            // The lower limit uses the same value-and-state pairing, placed at position 1.
            this.m_LowerLimitSoftKey.SelectedBooleanParameter = this._dataDictionary.SafeGet<IBooleanParameter>("Basic TxPower Lower Limit State");
            this.m_LowerLimitSoftKey.Position = 1;
            this.m_LowerLimitSoftKey.HelpContext = 35188;
            base.Add(this.m_LowerLimitSoftKey);
            this.m_AdvancedForNone = SoftKeyInfoFactory.CreateInstance<IBranchSoftKeyInfo>(this.m_AdvancedForNone);
            this.m_AdvancedForNone.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.StandardButton;
            this.m_AdvancedForNone.LabelText1 = this.m_ResourceManager.GetString("RadioStd");
            // The label combines the RadioStd and None resource strings on its two label lines.
            this.m_AdvancedForNone.LabelText2 = this.m_ResourceManager.GetString("None");
            ((IBranchInfo)this.m_AdvancedForNone).BranchContext = new SoftPanelActivationInfo(typeof(BasicTxPowerNoneSoftPanelInfo), base.ConstructorArgs);
            this.m_AdvancedForNone.Position = 2;
            this.m_AdvancedForNone.HelpContext = 35153;
            base.Add(this.m_AdvancedForNone);
        }
    }
}
