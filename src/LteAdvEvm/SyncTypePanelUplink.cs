/*
 * Builds a soft panel with four mutually exclusive uplink sync-type keys bound to the selected
 * component carrier's ULSyncType parameter, and keeps each key's Enabled state in step with that
 * carrier's auto-detection and per-user channel settings. The constructor resolves the carrier
 * dictionary once, creates and groups the keys, and caches every parameter the enable logic reads.
 * ConnectEvents subscribes one handler to all of those parameters and then runs it once, so the
 * keys are correct before any value changes. DisconnectEvents removes exactly the same
 * subscriptions.
 */
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.Lte;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.LteAdvEvm
{
    /// <summary>
    /// Sync Type soft panel info class.
    /// </summary>
    internal class SyncTypePanelUplink : SoftPanelInfo
    {
        /// <summary>
        /// Data object member variables.
        /// </summary>
        #region Data objects

        private IOneOfNSelectionSoftKeyInfo m_puschDmrs;
        private IOneOfNSelectionSoftKeyInfo m_pucchDmrs;
        private IOneOfNSelectionSoftKeyInfo m_srs;
        private IOneOfNSelectionSoftKeyInfo m_prach;
        /// <summary>
        /// Auto-detection switch plus the four auto flags used when it is on; all come from the
        /// carrier dictionary, not the top-level one.
        /// </summary>
        private IBooleanParameter m_autoDetectionEnabled;
        private IBooleanParameter m_autoPuschActive;
        private IBooleanParameter m_autoPucchActive;
        private IBooleanParameter m_autoSrsActive;
        private IBooleanParameter m_autoPrachActive;
        /// <summary>
        /// Number of users the custom-mode scan walks; the arrays below are indexed by user from
        /// zero.
        /// </summary>
        private IIntParameter m_userCount;
        /// <summary>
        /// Per-user Active flags and Include settings for each channel; only the first qualifying
        /// user's Active flags decide which keys are enabled.
        /// </summary>
        private IBooleanParameterArray m_puschActive;
        private IEnumParameterArray m_puschInclude;
        private IEnumParameterArray m_puschDmrsInclude;
        private IBooleanParameterArray m_pucchActive;
        private IEnumParameterArray m_pucchInclude;
        private IEnumParameterArray m_pucchDmrsInclude;
        private IBooleanParameterArray m_srsActive;
        private IEnumParameterArray m_srsInclude;
        private IBooleanParameterArray m_prachActive;
        private IEnumParameterArray m_prachInclude;

        /// <summary>
        /// Carrier selector read once in the constructor; _dataDictionaryCC is the per-carrier
        /// dictionary it picked, and nothing in this class re-reads the selector afterwards.
        /// </summary>
        private IEnumParameter _SelectedCC;
        private IDataDictionary _dataDictionaryCC;

        #endregion Data objects


        /// <summary>
        /// Constructor for the Sync Type panel
        /// </summary>
        /// <param name="data">DataDictionary object</param>
        public SyncTypePanelUplink(IDataDictionary data) : base(data) 
        {
            _SelectedCC = _dataDictionary.SafeGet<IEnumParameter>("LteAdvEvmSelectedComponentCarrier");
            // The selector's value is used as an index into LteAdvParamSet, so the selector's
            // value must be a valid index into that set. Every parameter below is looked up in
            // this one carrier dictionary.
            _dataDictionaryCC = _dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[(int)_SelectedCC.Value]);
            
            // Each of the four keys is built the same way: created through the factory, labeled,
            // given its LteCevmUlSyncType value as ButtonData, enabled for the user, and set to
            // return to the previous panel after it is pressed.
            m_puschDmrs = SoftKeyInfoFactory.CreateInstance(m_puschDmrs);
            m_puschDmrs.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Normal;
            m_puschDmrs.LabelText1 = LteResources.PuschDmrs;
            m_puschDmrs.ButtonData = LteCevmUlSyncType.Puschdmrs;
            m_puschDmrs.HelpContext = 929138; // CalcCeUpPuschDmrs
            m_puschDmrs.UserEnabled = true;
            m_puschDmrs.BranchContext = ReturnToPrevious;
            Add(m_puschDmrs);

            m_pucchDmrs = SoftKeyInfoFactory.CreateInstance(m_pucchDmrs);
            m_pucchDmrs.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Normal;
            m_pucchDmrs.LabelText1 = LteResources.PucchDmrs;
            m_pucchDmrs.ButtonData = LteCevmUlSyncType.Pucchdmrs;
            m_pucchDmrs.HelpContext = 929139; // CalcCeUpPucDmrsSymbol
            m_pucchDmrs.UserEnabled = true;
            m_pucchDmrs.BranchContext = ReturnToPrevious;
            Add(m_pucchDmrs);

            m_srs = SoftKeyInfoFactory.CreateInstance(m_srs);
            m_srs.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Normal;
            m_srs.LabelText1 = LteResources.Srs;
            m_srs.ButtonData = LteCevmUlSyncType.Srs;
            m_srs.HelpContext = 940758; // SoftKey: Ref > SoftKey2
            m_srs.UserEnabled = true;
            m_srs.BranchContext = ReturnToPrevious;
            Add(m_srs);

            m_prach = SoftKeyInfoFactory.CreateInstance(m_prach);
            m_prach.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Normal;
            m_prach.LabelText1 = LteResources.Prach;
            m_prach.ButtonData = LteCevmUlSyncType.Prach;
            m_prach.HelpContext = 940759; // SoftKey: Ref > SoftKey3
            m_prach.UserEnabled = true;
            m_prach.BranchContext = ReturnToPrevious;
            Add(m_prach);

            // Grouping the four keys in one list bound to ULSyncType makes them a single one-of-N
            // choice, with each key's ButtonData being the value it represents.
            OneOfNInfoList oneInfoList = new OneOfNInfoList();
            oneInfoList.Add(m_puschDmrs);
            oneInfoList.Add(m_pucchDmrs);
            oneInfoList.Add(m_srs);
            oneInfoList.Add(m_prach);
            oneInfoList.BindParameter = _dataDictionaryCC.SafeGet<IEnumParameter>("ULSyncType");
            OneOfNInfoListCollection.Add(oneInfoList);

            Title = LteResources.SyncType;  // "Sync Type"
            HelpContext = 929137;           // "CalcCESyncType"

            // These lookups must stay in the constructor because ConnectEvents and the handler
            // dereference the cached fields without null checks.
            m_autoDetectionEnabled = _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTERbAutoDetectEnabled");
            m_autoPuschActive = _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTE_Auto_UL_U1_PUSCH_Active");
            m_autoPucchActive = _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTE_Auto_UL_U1_PUCCH_Active");
            m_autoSrsActive = _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTE_Auto_UL_U1_SRS_Active");
            m_autoPrachActive = _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTE_Auto_UL_U1_PRACH_Active");
            m_userCount = _dataDictionaryCC.SafeGet<IIntParameter>("DemodLTE_UL_Count");
            // Array parameters are found by the key GetArrayKey builds from each suffix; the same
            // false argument is passed for every array.
            m_puschActive = _dataDictionaryCC.SafeGet<IBooleanParameterArray>(NameStringLte.GetArrayKey("_PUSCH_Active", false));
            m_puschInclude = _dataDictionaryCC.SafeGet<IEnumParameterArray>(NameStringLte.GetArrayKey("_PUSCH_Include", false));
            m_puschDmrsInclude = _dataDictionaryCC.SafeGet<IEnumParameterArray>(NameStringLte.GetArrayKey("_PUSCH_IncludeDmrs", false));
            m_pucchActive = _dataDictionaryCC.SafeGet<IBooleanParameterArray>(NameStringLte.GetArrayKey("_PUCCH_Active", false));
            m_pucchInclude = _dataDictionaryCC.SafeGet<IEnumParameterArray>(NameStringLte.GetArrayKey("_PUCCH_Include", false));
            m_pucchDmrsInclude = _dataDictionaryCC.SafeGet<IEnumParameterArray>(NameStringLte.GetArrayKey("_PUCCH_IncludeDmrs", false));
            m_srsActive = _dataDictionaryCC.SafeGet<IBooleanParameterArray>(NameStringLte.GetArrayKey("_SRS_Active", false));
            m_srsInclude = _dataDictionaryCC.SafeGet<IEnumParameterArray>(NameStringLte.GetArrayKey("_SRS_Include", false));
            m_prachActive = _dataDictionaryCC.SafeGet<IBooleanParameterArray>(NameStringLte.GetArrayKey("_PRACH_Active", false));
            m_prachInclude = _dataDictionaryCC.SafeGet<IEnumParameterArray>(NameStringLte.GetArrayKey("_PRACH_Include", false));
        }

        /// <summary>
        /// Connect the panel's events
        /// </summary>
        protected override void ConnectEvents() 
        {
            // The base class connects its own events first; the handler is then attached to every
            // parameter that can change which keys are enabled.
            base.ConnectEvents();

            // A method-group delegate compares equal to another one made from the same method and
            // target, which is why DisconnectEvents can build a fresh delegate and still remove
            // this one.
            System.EventHandler afterValueChanged = OnParameterValueChanged;

            m_autoDetectionEnabled.AfterValueChanged += afterValueChanged;
            m_autoPuschActive.AfterValueChanged += afterValueChanged;
            m_autoPucchActive.AfterValueChanged += afterValueChanged;
            m_autoSrsActive.AfterValueChanged += afterValueChanged;
            m_autoPrachActive.AfterValueChanged += afterValueChanged;
            m_userCount.AfterValueChanged += afterValueChanged;

            // Subscribes elements 0 to 49 of every array regardless of the current user count, so
            // raising the count later needs no re-subscription within that range.
            for (int i = 0; i < 50; ++i)
            {
                m_puschActive[i].AfterValueChanged += afterValueChanged;
                m_puschInclude[i].AfterValueChanged += afterValueChanged;
                m_puschDmrsInclude[i].AfterValueChanged += afterValueChanged;
                m_pucchActive[i].AfterValueChanged += afterValueChanged;
                m_pucchInclude[i].AfterValueChanged += afterValueChanged;
                m_pucchDmrsInclude[i].AfterValueChanged += afterValueChanged;
                m_srsActive[i].AfterValueChanged += afterValueChanged;
                m_srsInclude[i].AfterValueChanged += afterValueChanged;
                m_prachActive[i].AfterValueChanged += afterValueChanged;
                m_prachInclude[i].AfterValueChanged += afterValueChanged;
            }

            // Runs the handler once right away so the keys reflect current values without waiting
            // for the first change event.
            OnParameterValueChanged(this, System.EventArgs.Empty);
        }

        /// <summary>
        /// Disconnect the panel's events
        /// </summary>
        protected override void DisconnectEvents() 
        {
            base.DisconnectEvents();

            // Must unsubscribe the same parameters and array range that ConnectEvents subscribed,
            // or the handler keeps firing for a panel that is no longer connected.
            System.EventHandler afterValueChanged = OnParameterValueChanged;

            m_autoDetectionEnabled.AfterValueChanged -= afterValueChanged;
            m_autoPuschActive.AfterValueChanged -= afterValueChanged;
            m_autoPucchActive.AfterValueChanged -= afterValueChanged;
            m_autoSrsActive.AfterValueChanged -= afterValueChanged;
            m_autoPrachActive.AfterValueChanged -= afterValueChanged;
            m_userCount.AfterValueChanged -= afterValueChanged;

            for (int i = 0; i < 50; ++i)
            {
                m_puschActive[i].AfterValueChanged -= afterValueChanged;
                m_puschInclude[i].AfterValueChanged -= afterValueChanged;
                m_puschDmrsInclude[i].AfterValueChanged -= afterValueChanged;
                m_pucchActive[i].AfterValueChanged -= afterValueChanged;
                m_pucchInclude[i].AfterValueChanged -= afterValueChanged;
                m_pucchDmrsInclude[i].AfterValueChanged -= afterValueChanged;
                m_srsActive[i].AfterValueChanged -= afterValueChanged;
                m_srsInclude[i].AfterValueChanged -= afterValueChanged;
                m_prachActive[i].AfterValueChanged -= afterValueChanged;
                m_prachInclude[i].AfterValueChanged -= afterValueChanged;
            }
        }

        /// <summary>
        /// For UL sync types we are enabling/disabling softkeys based
        /// on what the component carrier Active and Include parameters are.
        /// </summary>
        /// <param name="sender">Control that sent the event</param>
        /// <param name="e">Parameters for the event</param>
        private void OnParameterValueChanged(object sender, System.EventArgs e) 
        {
            // Auto mode reads only the four auto flags and ignores the user arrays and user count.
            if (m_autoDetectionEnabled.Value)  // UL Enable Mode is "Auto"
            {
                m_puschDmrs.Enabled = m_autoPuschActive.Value;
                m_pucchDmrs.Enabled = m_autoPucchActive.Value;
                m_srs.Enabled = m_autoSrsActive.Value;
                m_prach.Enabled = m_autoPrachActive.Value;
            }
            else  // UL Enable Mode is "Custom"
            {
                // Find the first user that is enabled and configured 
                // to use a channel/signal, note that the Active bool alone
                // doesn't really mean that the specific ULSyncType is utilized
                int firstUsedUser = -1;
                // With a user count of zero or less the loop does not run, firstUsedUser stays at
                // -1, and all four keys end up disabled.
                for (int i = 0; i < m_userCount.Value; ++i)
                {
                    // A user counts as "used" when it has an Active flag set and any of its include
                    // settings is BySyncType; the
                    // Active flags alone are not enough, so this test must not be replaced by an
                    // Active check.
                    if ((m_puschActive[i].Value || m_pucchActive[i].Value || m_srsActive[i].Value || m_prachActive[i].Value) &&
                        ((LteInclude)m_puschInclude[i].Value == LteInclude.BySyncType ||
                        (LteInclude)m_puschDmrsInclude[i].Value == LteInclude.BySyncType ||
                        (LteInclude)m_pucchInclude[i].Value == LteInclude.BySyncType ||
                        (LteInclude)m_pucchDmrsInclude[i].Value == LteInclude.BySyncType ||
                        (LteInclude)m_srsInclude[i].Value == LteInclude.BySyncType ||
                        (LteInclude)m_prachInclude[i].Value == LteInclude.BySyncType))
                    {
                        // Example: count 3, user 0 has PUSCH Active but no Include set to
                        // BySyncType, so it is skipped. User 1 has SRS Active and SRS Include set
                        // to BySyncType, so the scan stops here with 1. The Active flag and the
                        // matching Include need not belong to the same channel.
                        firstUsedUser = i;
                        break;
                    }
                }

                // If no user is on :
                //      disable all Softkeys
                // Else
                //      Enable the softkeys based off of that first user's channel
                if (firstUsedUser == -1)
                { 
                    // No user qualifies, so none of the sync types can be chosen.
                    m_puschDmrs.Enabled = false;
                    m_pucchDmrs.Enabled = false;
                    m_srs.Enabled = false;
                    m_prach.Enabled = false;
                }
                else 
                {
                    // Only the chosen user's Active flags decide which keys are enabled; its
                    // Include settings and all later users play no part. In the example above,
                    // with user 1, only the SRS key would be enabled unless that user's other
                    // Active flags are also set.
                    m_puschDmrs.Enabled =  m_puschActive[firstUsedUser].Value;
                    m_pucchDmrs.Enabled = m_pucchActive[firstUsedUser].Value;
                    m_srs.Enabled = m_srsActive[firstUsedUser].Value;
                    m_prach.Enabled = m_prachActive[firstUsedUser].Value;
                }              
            }
        }
    }
}
