/*
 * Builds an uplink soft-key panel where the user picks a user index and sets the include setting
 * of six uplink keys (PUSCH, PUSCH DMRS, PUCCH, PUCCH DMRS, PRACH, SRS) for that user. The
 * constructor resolves the parameter dictionary of the selected component carrier, reads the
 * auto-detect flag, user index and user count from it, and creates the keys. On activation a
 * downlink link type sends the panel back; otherwise UpdatePanel enables the keys and binds each
 * include key to a parameter. A user-index change or a carrier change runs UpdatePanel again, and
 * a carrier change also rebinds every carrier-level parameter first.
 */
using System;
using System.Windows.Forms;
using System.Reflection;

using Agilent.SA.Types;
using Agilent.SA.Utils;

using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.LteAdvEvm
{
    /// <summary>
    /// Soft panel for the uplink include settings of the selected component carrier, rebuilt from
    /// that carrier's dictionary whenever the carrier changes.
    /// </summary>
    class IncludeUsersPanelUplink : SoftPanelInfo
    {
        /// <summary>
        /// Arrow-style key that steps the carrier's uplink user index.
        /// </summary>
        private IActiveFunctionSoftKeyInfo m_userKey;
        /// <summary>
        /// The six rotary include keys are bound in UpdatePanel, not here, to either an
        /// auto-include parameter or one element of a per-user array.
        /// </summary>
        private IRotarySoftKeyInfo m_puschIncludeKey;
        private IRotarySoftKeyInfo m_puschDmrsIncludeKey;
        private IRotarySoftKeyInfo m_pucchIncludeKey;
        private IRotarySoftKeyInfo m_pucchDmrsIncludeKey;
        private IRotarySoftKeyInfo m_prachIncludeKey;
        private IRotarySoftKeyInfo m_srsIncludeKey;
        /// <summary>
        /// Read once per carrier; UpdatePanel reads its value on every call to choose between auto
        /// and manual binding.
        /// </summary>
        private IBooleanParameter m_AutoDetect;
        private IIntParameter m_userIndex;
        private IIntParameter m_userCount;
        /// <summary>
        /// Selected carrier enum from the top-level dictionary; its integer value indexes
        /// LteAdvParamSet.
        /// </summary>
        private IEnumParameter _SelectedCC;
        /// <summary>
        /// Carrier-specific dictionary that every per-carrier lookup in this class reads, replaced
        /// in SelectedCC_ValueChanged.
        /// </summary>
        private IDataDictionary _dataDictionaryCC;

        public IncludeUsersPanelUplink(IDataDictionary data)
            : base(data)
        {
            // The enum value is cast to an int and used as an array index, so a value of 1 picks
            // the second entry of LteAdvParamSet.
            _SelectedCC = _dataDictionary.SafeGet<IEnumParameter>("LteAdvEvmSelectedComponentCarrier");
            _dataDictionaryCC = _dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[(int)_SelectedCC.Value]);
            // These parameters come from the carrier dictionary chosen at construction; later
            // carrier changes fetch them again from the new carrier dictionary.
            m_AutoDetect = _dataDictionaryCC.SafeGet<IBooleanParameter>(DemodLteNameStrings.DemodLTERbAutoDetectEnabled);
            m_userIndex = _dataDictionaryCC.SafeGet<IIntParameter>(DemodLteNameStrings.UplinkUserIndex);
            m_userCount = _dataDictionaryCC.SafeGet<IIntParameter>("DemodLTE_UL_Count");
            
            // The field passed here is still null at this point, so only its static type can
            // matter to the call.
            m_userKey = SoftKeyInfoFactory.CreateInstance(m_userKey);
           m_userKey.ButtonStyle = ActiveFunctionStyle.Arrows;
            // The arrow buttons edit this parameter directly, and UserIndex_ValueChanged refreshes
            // the panel when it changes.
            m_userKey.SelectedDataParameter = m_userIndex;
            m_userKey.UserEnabled = true;
            m_userKey.HelpContext = 929211;
            m_userKey.LabelText1 = Lte.LteResources.User;
            Add(m_userKey);            

            m_puschIncludeKey = SoftKeyInfoFactory.CreateInstance(m_puschIncludeKey);
            m_puschIncludeKey.ButtonStyle = RotaryStyle.Inc;
            // All six include keys share the same include enum element list from
            // ChanProfileSetupPanel.
            m_puschIncludeKey.AddElement(ChanProfileSetupPanel.LteIncludeEnums);
            m_puschIncludeKey.LabelText1 = Lte.LteResources.Pusch;
            m_puschIncludeKey.UserEnabled = true;
            m_puschIncludeKey.HelpContext = 929212;
            Add(m_puschIncludeKey);

            m_puschDmrsIncludeKey = SoftKeyInfoFactory.CreateInstance(m_puschDmrsIncludeKey);
            m_puschDmrsIncludeKey.ButtonStyle = RotaryStyle.Inc;
            m_puschDmrsIncludeKey.AddElement(ChanProfileSetupPanel.LteIncludeEnums);
            m_puschDmrsIncludeKey.LabelText1 = Lte.LteResources.PuschDmrs;
            m_puschDmrsIncludeKey.UserEnabled = true;
            m_puschDmrsIncludeKey.HelpContext = 929213;
            Add(m_puschDmrsIncludeKey);

            m_pucchIncludeKey = SoftKeyInfoFactory.CreateInstance(m_pucchIncludeKey);
            m_pucchIncludeKey.ButtonStyle = RotaryStyle.Inc;
            m_pucchIncludeKey.AddElement(ChanProfileSetupPanel.LteIncludeEnums);
            m_pucchIncludeKey.LabelText1 = Lte.LteResources.Pucch;
            m_pucchIncludeKey.UserEnabled = true;
            m_pucchIncludeKey.HelpContext = 929214;
            Add(m_pucchIncludeKey);

            m_pucchDmrsIncludeKey = SoftKeyInfoFactory.CreateInstance(m_pucchDmrsIncludeKey);
            m_pucchDmrsIncludeKey.ButtonStyle = RotaryStyle.Inc;
            m_pucchDmrsIncludeKey.AddElement(ChanProfileSetupPanel.LteIncludeEnums);
            m_pucchDmrsIncludeKey.LabelText1 = Lte.LteResources.PucchDmrs;
            m_pucchDmrsIncludeKey.UserEnabled = true;
            m_pucchDmrsIncludeKey.HelpContext = 929215;
            Add(m_pucchDmrsIncludeKey);

            m_prachIncludeKey = SoftKeyInfoFactory.CreateInstance(m_prachIncludeKey);
            m_prachIncludeKey.ButtonStyle = RotaryStyle.Inc;
            m_prachIncludeKey.AddElement(ChanProfileSetupPanel.LteIncludeEnums);
            m_prachIncludeKey.LabelText1 = Lte.LteResources.Prach;
            m_prachIncludeKey.UserEnabled = true;
            m_prachIncludeKey.HelpContext = 940799;
            Add(m_prachIncludeKey);

            m_srsIncludeKey = SoftKeyInfoFactory.CreateInstance(m_srsIncludeKey);
            m_srsIncludeKey.ButtonStyle = RotaryStyle.Inc;
            m_srsIncludeKey.AddElement(ChanProfileSetupPanel.LteIncludeEnums);
            m_srsIncludeKey.LabelText1 = Lte.LteResources.Srs;
            m_srsIncludeKey.UserEnabled = true;
            m_srsIncludeKey.HelpContext = 940801;
            Add(m_srsIncludeKey);

            // Runs each time the panel becomes active, so enable state and bindings are refreshed
            // on entry.
            this.ActiveContext = new EventHandler(OnActiveContext);
            this.HelpContext = 929210;
            this.Title = Lte.LteResources.IncludeUsers;
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            // Subscribes to whichever user-index parameter is current; after a carrier change this
            // is the new carrier's parameter.
            m_userIndex.AfterValueChanged += new EventHandler(UserIndex_ValueChanged);
            _SelectedCC.AfterValueChanged += new EventHandler(SelectedCC_ValueChanged);
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            // A freshly created delegate still removes the earlier one, because delegate equality
            // compares the target and the method.
            m_userIndex.AfterValueChanged -= new EventHandler(UserIndex_ValueChanged);
            _SelectedCC.AfterValueChanged -= new EventHandler(SelectedCC_ValueChanged);
        }

        private void OnActiveContext(object sender, EventArgs e)
        {
            // Downlink has no uplink users, so the panel steps back and returns before UpdatePanel
            // runs.
            if ((LteLinkType)(_dataDictionary.SafeGet<IEnumParameter>(DemodLteNameStrings.DemodLTELinkType)).Value == LteLinkType.Downlink)
            {
                Previous();
                return;
            }
 
            UpdatePanel();
            // Focus goes to the user key only when UpdatePanel left it enabled, which happens in
            // manual mode with at least one user.
            if (m_userKey.Enabled)
            {
                ActiveFunction = m_userKey;
            }
        }

        private void UserIndex_ValueChanged(object sender, EventArgs e)
        {
            // Queues UpdatePanel onto the soft panel's UI thread without waiting, because the
            // value-change event may arrive on another thread.
            ControlsHelper.SafeBeginInvoke(SoftPanel, new MethodInvoker(UpdatePanel));
        }

        private void UpdatePanel()
        {
            //Autodetect Enable = true
            if (m_AutoDetect.Value)
            {
                // In auto-detect mode the user key is disabled, and each key's enable state comes
                // from the auto U1 active flags. Each DMRS key follows its data channel's flag.
                m_userKey.Enabled = false;

                m_pucchIncludeKey.Enabled = _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTE_Auto_UL_U1_PUCCH_Active").Value;
                m_pucchDmrsIncludeKey.Enabled = _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTE_Auto_UL_U1_PUCCH_Active").Value;
                m_puschIncludeKey.Enabled = _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTE_Auto_UL_U1_PUSCH_Active").Value;
                m_puschDmrsIncludeKey.Enabled = _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTE_Auto_UL_U1_PUSCH_Active").Value;
                m_srsIncludeKey.Enabled = _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTE_Auto_UL_U1_SRS_Active").Value;
                m_prachIncludeKey.Enabled = _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTE_Auto_UL_U1_PRACH_Active").Value;

                // The include keys are bound to the auto-include parameters instead of per-user
                // array elements, so their values ignore the user index.
                m_puschIncludeKey.SelectedEnumParameter = _dataDictionaryCC.SafeGet<IEnumParameter>("PuschAutoInclude");
                m_puschDmrsIncludeKey.SelectedEnumParameter = _dataDictionaryCC.SafeGet<IEnumParameter>("PuschDmrsAutoInclude");
                m_pucchIncludeKey.SelectedEnumParameter = _dataDictionaryCC.SafeGet<IEnumParameter>("PucchAutoInclude");
                m_pucchDmrsIncludeKey.SelectedEnumParameter = _dataDictionaryCC.SafeGet<IEnumParameter>("PucchDmrsAutoInclude");
                m_prachIncludeKey.SelectedEnumParameter = _dataDictionaryCC.SafeGet<IEnumParameter>("PrachAutoInclude");
                m_srsIncludeKey.SelectedEnumParameter = _dataDictionaryCC.SafeGet<IEnumParameter>("SrsAutoInclude");
            }
            else
            {
                // In manual mode, the per-user arrays are indexed with m_userIndex - 1, so the
                // user index is one-based: index 1 reads element 0.
                IIntParameterArray PuschUserCount = _dataDictionaryCC.SafeGet<IIntParameterArray>(Lte.NameStringLte.GetArrayKey("_PUSCH_Count", false));
                IIntParameterArray PucchUserCount = _dataDictionaryCC.SafeGet<IIntParameterArray>(Lte.NameStringLte.GetArrayKey("_PUCCH_Count", false));
                IBooleanParameterArray PuschActive = _dataDictionaryCC.SafeGet<IBooleanParameterArray>(Lte.NameStringLte.GetArrayKey("_PUSCH_Active", false));
                IBooleanParameterArray PucchActive = _dataDictionaryCC.SafeGet<IBooleanParameterArray>(Lte.NameStringLte.GetArrayKey("_PUCCH_Active", false));
                IBooleanParameterArray SrsActive = _dataDictionaryCC.SafeGet<IBooleanParameterArray>(Lte.NameStringLte.GetArrayKey("_SRS_Active", false));
                IBooleanParameterArray PrachActive = _dataDictionaryCC.SafeGet<IBooleanParameterArray>(Lte.NameStringLte.GetArrayKey("_PRACH_Active", false));
                
                // With zero users, every key is disabled below. The include keys are still bound
                // after this branch.
                if (m_userCount.Value > 0)
                {
                    m_userKey.Enabled = true;
                    // The PUSCH pair is enabled only when this user's PUSCH count is above zero
                    // and its PUSCH active flag is set. For example, a count of 2 with active
                    // false disables both keys.
                    if (PuschUserCount[m_userIndex.Value - 1].Value > 0)
                    {
                        m_puschIncludeKey.Enabled = PuschActive[m_userIndex.Value - 1].Value;
                        m_puschDmrsIncludeKey.Enabled = PuschActive[m_userIndex.Value - 1].Value;
                    }
                    else
                    {
                        m_puschIncludeKey.Enabled = false;
                        m_puschDmrsIncludeKey.Enabled = false;
                    }

                    // The PUCCH keys follow the same rule as PUSCH, using this user's PUCCH count
                    // and active flag.
                    if (PucchUserCount[m_userIndex.Value - 1].Value > 0)
                    {
                        m_pucchIncludeKey.Enabled = PucchActive[m_userIndex.Value - 1].Value;
                        m_pucchDmrsIncludeKey.Enabled = PucchActive[m_userIndex.Value - 1].Value;
                    }
                    else
                    {
                        m_pucchIncludeKey.Enabled = false;
                        m_pucchDmrsIncludeKey.Enabled = false;
                    }

                    // SRS and PRACH have no count array, so only their active flags decide.
                    m_srsIncludeKey.Enabled = SrsActive[m_userIndex.Value - 1].Value;
                    m_prachIncludeKey.Enabled = PrachActive[m_userIndex.Value - 1].Value;
                }
                else
                {
                    m_userKey.Enabled = false;

                    m_pucchIncludeKey.Enabled = false;
                    m_pucchDmrsIncludeKey.Enabled = false;
                    m_puschIncludeKey.Enabled = false;
                    m_puschDmrsIncludeKey.Enabled = false;
                    m_srsIncludeKey.Enabled = false;
                    m_prachIncludeKey.Enabled = false;
                }

                // Binding runs whether or not the keys are enabled, so a disabled key still shows
                // the selected user's current include value.
                m_puschIncludeKey.SelectedEnumParameter = _dataDictionaryCC.SafeGet<IEnumParameterArray>(Lte.NameStringLte.GetArrayKey("_PUSCH_Include", false))[m_userIndex.Value - 1];
                m_puschDmrsIncludeKey.SelectedEnumParameter = _dataDictionaryCC.SafeGet<IEnumParameterArray>(Lte.NameStringLte.GetArrayKey("_PUSCH_IncludeDmrs", false))[m_userIndex.Value - 1];
                m_pucchIncludeKey.SelectedEnumParameter = _dataDictionaryCC.SafeGet<IEnumParameterArray>(Lte.NameStringLte.GetArrayKey("_PUCCH_Include", false))[m_userIndex.Value - 1];
                m_pucchDmrsIncludeKey.SelectedEnumParameter = _dataDictionaryCC.SafeGet<IEnumParameterArray>(Lte.NameStringLte.GetArrayKey("_PUCCH_IncludeDmrs", false))[m_userIndex.Value - 1];
                m_prachIncludeKey.SelectedEnumParameter = _dataDictionaryCC.SafeGet<IEnumParameterArray>(Lte.NameStringLte.GetArrayKey("_PRACH_Include", false))[m_userIndex.Value - 1];
                m_srsIncludeKey.SelectedEnumParameter = _dataDictionaryCC.SafeGet<IEnumParameterArray>(Lte.NameStringLte.GetArrayKey("_SRS_Include", false))[m_userIndex.Value - 1];
            }
        }

        private void SelectedCC_ValueChanged(object sender, EventArgs e)
        {
            // The sender is the selected-carrier enum, and its value picks the carrier's
            // dictionary just as in the constructor.
            int CC_index = (int)((IEnumParameter)sender).Value;
            _dataDictionaryCC = _dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[CC_index]);
            // Unhooks the old carrier's user index before the field is replaced. Otherwise that
            // parameter would keep triggering refreshes, and DisconnectEvents could no longer
            // reach it.
            m_userIndex.AfterValueChanged -= new EventHandler(UserIndex_ValueChanged);
            m_AutoDetect = _dataDictionaryCC.SafeGet<IBooleanParameter>(DemodLteNameStrings.DemodLTERbAutoDetectEnabled);
            m_userIndex = _dataDictionaryCC.SafeGet<IIntParameter>(DemodLteNameStrings.UplinkUserIndex);
            m_userCount = _dataDictionaryCC.SafeGet<IIntParameter>("DemodLTE_UL_Count");
            // Hooking the new parameter here keeps ConnectEvents and DisconnectEvents working on
            // the same object.
            m_userIndex.AfterValueChanged += new EventHandler(UserIndex_ValueChanged);
            // Rebinding makes the arrow buttons step the new carrier's user index rather than the
            // old one.
            m_userKey.SelectedDataParameter = m_userIndex;
            // Refreshes directly rather than through SafeBeginInvoke, because all the fields it
            // reads were replaced just above.
            UpdatePanel();
        }
    }
}
