/*
 * Builds the Limit Exception soft panel with two keys. An On/Off rotary key is bound to the
 * boolean "MultiCarrierLimitException", and a fanout key's one-of-N menu selects
 * "TestLimitExceptionType". Optional args supply help contexts for the panel and both keys. The
 * Adaptive choice is offered only under a Premium GSM license, and the rule key is hidden when
 * Custom is its only choice. Both keys are added before the panel's name and title are set.
 */
using System;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Agilent.SA.LogicalLicenseInterfaces;
using Agilent.SA.MAC.Orfs;
using Agilent.SA.Measurements;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Orfs
{
    public class LimitExceptionPanelInfo : SoftPanelInfo
    {
        private IRotarySoftKeyInfo m_exceptionState;         //to enable exceptions based on limits
        private IOneOfNFanoutSoftKeyInfo m_exceptionRule;    //rule exception type list

        /// <summary>
        /// Passing null args skips the help-context block, so the panel and both keys keep their
        /// default help contexts.
        /// </summary>
        public LimitExceptionPanelInfo(IDataDictionary dict)
            : this(dict, null)
        {
        }

        public LimitExceptionPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            InitializePanel(args);
        }

        private void InitializePanel(object[] args)
        {
            m_exceptionState = SoftKeyInfoFactory.CreateInstance(m_exceptionState);
            m_exceptionRule = SoftKeyInfoFactory.CreateInstance(m_exceptionRule);

            // Context object may include HelpContext
            if (args != null && args.Length >= 3)
            {
                // Elements 0, 1 and 2 must be boxed Int32 values for the panel, the state key and
                // the rule key, in that order. Any other type throws on unboxing, and with fewer
                // than three elements none of the three is set.
                HelpContext = (Int32)args[0];
                m_exceptionState.HelpContext = (Int32)args[1];
                m_exceptionRule.HelpContext = (Int32)args[2];
            }

            //Exception Rule ON/OFF
            m_exceptionState.ButtonStyle = RotaryStyle.Custom;
            m_exceptionState.Enabled = true;
            m_exceptionState.KeyState = SoftKeyStates.Normal;
            m_exceptionState.LabelText1 = SoftpanelResources.Exception;
            m_exceptionState.LabelText2 = SoftpanelResources.State;
            m_exceptionState.Name = "m_exceptionState";
            // On maps to true and Off to false in the bound boolean parameter.
            m_exceptionState.AddElement(ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.On), true);
            m_exceptionState.AddElement(ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Off), false);
            m_exceptionState.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("MultiCarrierLimitException");

            //Exception Rules
            m_exceptionRule.ButtonStyle = OneOfNBranchStyle.Fanout;
            m_exceptionRule.Enabled = true;
            m_exceptionRule.KeyState = SoftKeyStates.Normal;
            m_exceptionRule.LabelText1 = SoftpanelResources.Exception;
            m_exceptionRule.LabelText2 = SoftpanelResources.Rule;
            m_exceptionRule.Name = "m_exceptionRule";
            // The same TestLimitExceptionType parameter is bound to this key here and set as the
            // menu's StateObject below.
            m_exceptionRule.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<IEnumParameter>("TestLimitExceptionType");

            //Set oneOfNMenuInfo
            OneOfNMenuInfo oneOfNMenu = new OneOfNMenuInfo();

            //Set context values
            oneOfNMenu.HelpContext = m_exceptionRule.HelpContext;

            // The menu's help context, copied from the rule key just above, reflects args[2] only
            // because the args block runs earlier.
            oneOfNMenu.Title = SoftpanelResources.ExceptionRule;

            //set OneOfN state (ON/OFF)
            oneOfNMenu.StateObject = (IParameter)_dataDictionary.SafeGet<IEnumParameter>("TestLimitExceptionType");

            //Only add Adaptive if licensed
            if (GsmCommonUtilities.IsLicensed(GSMType.Premium))
            {
                // Adaptive is given help context 0, whereas the Custom entry below gets the rule
                // key's help context.
                oneOfNMenu.Add(TestLimitExceptionType.Adaptive, SoftpanelResources.Adaptive, null, null, 0, null);
            }
            oneOfNMenu.Add(TestLimitExceptionType.CustomProfile, SoftpanelResources.Custom, null, null, m_exceptionRule.HelpContext, null);

            //Always add the OneOfNMenuInfo
            m_exceptionRule.OneOfNMenuInfo = oneOfNMenu;  //set it
            // Keys.Count is 1 when the license check fails and only CustomProfile was added, so
            // the key is hidden and does not auto-expand. With Adaptive and CustomProfile (count
            // 2), the key is shown and expands its menu.
            if (oneOfNMenu.Keys.Count == 1)
            {
                m_exceptionRule.AutoExpandOneOfNMenu = false;
                m_exceptionRule.Visible = false;
            }
            else
            {
                m_exceptionRule.AutoExpandOneOfNMenu = true;
                m_exceptionRule.Visible = true;
            }

            Add(m_exceptionState);
            Add(m_exceptionRule);
            Name = "LimitExceptionPanelInfo";
            Title = SoftpanelResources.LimitException;
        }
    }
}
