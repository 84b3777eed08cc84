/*
 * Builds two soft-key edit panels for uplink channel settings, one for the PRACH group and one for
 * the SRS group. Each constructor reads the duplex mode from the view container when one exists
 * and creates parameters by string key. It then adds a soft key for each parameter with a help id
 * and passes the Active boolean to SetCoupling with the other parameters. When the mode is not
 * FDD, extra parameters and keys are added. The ShadowProperties overrides branch on the stored
 * `_duplexMode` to list the same keys the constructor created, so the two places must be kept in
 * step.
 */
using Agilent.SA.Lte;
using Agilent.SA.Measurements.Lte;

using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Presentation;
using Agilent.SA.AppCommon;
using Agilent.SA;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.Presentation.Common;
using Agilent.SA.EngPlatform;

using Agilent.Vsa.LTE;


// ---PATTERN--- measurement-namespace
namespace Agilent.SA.Measurements.LteAdvEvm
{
    using LteDuplexMode = Agilent.SA.Measurements.Lte.LteDuplexMode;
    #region UlPrachChannelPanel

    // ---PATTERN--- EditMappingBase
    class UlPrachChannelPanel : EditMappingBase
    {      
        /// <summary>
        /// Starts as FDD and stays FDD when there is no view container. It is set once in the
        /// constructor and read again by ShadowProperties, so the property list follows the same
        /// layout as the keys built.
        /// </summary>
        LteDuplexMode _duplexMode = LteDuplexMode.FDD;
   
// ---PATTERN--- EditMappingBaseCtor
        public UlPrachChannelPanel(IDataDictionary data, object[] args)
            : base(data, args) 
        {
            // Without a container, the panel builds the FDD layout, which has no SyncResource
            // parameter.
            if (MeasViewContainer != null)
            {
                _duplexMode = MeasViewContainer.DuplexMode;
            }

            // The Active flag is the first argument to SetCoupling further down; every other
            // parameter of this panel is passed to it as the coupled set.
            BooleanParameter ActiveParam = CreateParameter<BooleanParameter>("Active", LteResources.PrachActive);

            // Each string key here, such as "NRaPrb", must appear in ShadowProperties and, for
            // NRaPrb, in FocusProperty as well.
            IIntParameter NRaPrbParam = CreateIntParameter("NRaPrb", LteResources.NRaPrbKeyLabel);
            IIntParameter ConfigIndexParam = CreateIntParameter("ConfigIndex", 
                LteResources.ConfigurationIndexKeyLabel);
            IIntParameter LRSIndexParam = CreateIntParameter("LRSIndex", LteResources.LrsIndexKeyLabel);
            IEnumParameter CyclicShiftSetParam = CreateEnumParameter("CyclicShiftSet", 
                LteResources.CyclicShiftSetKeyLabel,
                typeof(LtePrachCyclicShiftSetType));
            IIntParameter NCsConfigParam = CreateIntParameter("NCsConfig", LteResources.NCsConfigKeyLabel);
            IIntParameter PreambleIDParam = CreateIntParameter("PreambleID", LteResources.PreambleIndex);
            IRelativeAmplitudeParameter PowerBoostParam = CreatePowerBoostParameter("PowerBoost",
                LteResources.Power);

            // This is the help id given to the whole panel, not to a single key.
            int prachSubGroupHelpCid = 929216;
            // This is the base help id; each key below adds a fixed offset, for example PreambleID
            // gets 940826 + 6 = 940832 and SyncResource gets 940826 + 8 = 940834.
            int prachActiveHelpCid = 940826;

            AddOnOffSoftKey(LteResources.PrachActive, ActiveParam, prachActiveHelpCid);
            AddActiveFunctionSoftKey(LteResources.NRaPrbKeyLabel, NRaPrbParam, prachActiveHelpCid + 1);
            AddActiveFunctionSoftKey(LteResources.ConfigurationIndexKeyLabel, ConfigIndexParam, prachActiveHelpCid + 2);
            AddActiveFunctionSoftKey(LteResources.LrsIndexKeyLabel, LRSIndexParam, prachActiveHelpCid + 3);
            // This two-entry help id array uses base + 4 = 940830 in both slots and is passed
            // along with the one-of-N menu key.
            int[] cyclicHelpIdArray = new int[] { prachActiveHelpCid + 4, prachActiveHelpCid + 4 };
            AddOneOfNMenuSoftKey(LteResources.CyclicShiftSetKeyLabel, CyclicShiftSetParam, prachActiveHelpCid + 4, cyclicHelpIdArray);
            AddActiveFunctionSoftKey(LteResources.NCsConfigKeyLabel, NCsConfigParam, prachActiveHelpCid + 5);
            AddActiveFunctionSoftKey(LteResources.PreambleIndex, PreambleIDParam, prachActiveHelpCid + 6);            
            AddActiveFunctionSoftKey(LteResources.Power, PowerBoostParam, prachActiveHelpCid + 7);

            // FDD couples seven parameters to Active. Any other mode also creates SyncResource and
            // couples eight.
            if (_duplexMode == LteDuplexMode.FDD)
            {
                SetCoupling(ActiveParam, new IParameter[] {
                    NRaPrbParam,
                    ConfigIndexParam,                
                    LRSIndexParam,
                    CyclicShiftSetParam,
                    NCsConfigParam,
                    PreambleIDParam,
                    PowerBoostParam
                });
            }
            else
            {
                // SyncResource is created and given a key only outside FDD; its key name appears
                // only in the TDD list of ShadowProperties.
                IIntParameter SyncResourceParam = CreateIntParameter("SyncResource", 
                                                LteResources.SyncResourceKeyLabel);
                AddActiveFunctionSoftKey(LteResources.SyncResourceKeyLabel, SyncResourceParam, prachActiveHelpCid + 8);

                SetCoupling(ActiveParam, new IParameter[] {
                    NRaPrbParam,
                    ConfigIndexParam,                
                    LRSIndexParam,
                    CyclicShiftSetParam,
                    NCsConfigParam,
                    PreambleIDParam,
                    PowerBoostParam,
                    SyncResourceParam
                });
            }

            // The panel-level help and the title are assigned after all the keys are added.
            HelpContext = prachSubGroupHelpCid;
            Title = LteResources.PrachParams;
        }

        #region EditMappingBase Members

        /// <summary>
        /// Returns a fresh array of parameter key names on every call. The branch tests "not TDD",
        /// while the constructor tests "is FDD".
        /// </summary>
        protected override string[] ShadowProperties
        {
            get
            {     
                if (_duplexMode != LteDuplexMode.TDD)
                {
                    return new string[] {
                            "Active",
                            "NRaPrb",
                            "ConfigIndex",
                            "LRSIndex",                        
                            "CyclicShiftSet",
                            "NCsConfig",
                            "PreambleID",
                            "PowerBoost"
                        };
                }
                else
                {
                    return new string[] {
                            "Active",
                            "NRaPrb",
                            "ConfigIndex",
                            "LRSIndex",                        
                            "CyclicShiftSet",
                            "NCsConfig",
                            "PreambleID",
                            "PowerBoost",
                            "SyncResource"
                        };
                }

            }
        }
        /// <summary>
        /// Passes "NRaPrb" to the base GetFocusProperty helper, so NRaPrb is the property the panel
        /// focuses.
        /// </summary>
        protected override string FocusProperty
        {
            get { return GetFocusProperty("NRaPrb"); }
        }    


        #endregion   
    }
    #endregion
    #region UlSrsChannelPanel

    // ---PATTERN--- EditMappingBase
    class UlSrsChannelPanel : EditMappingBase
    {
        /// <summary>
        /// Works the same way as in the PRACH panel: it defaults to FDD and is read by both the
        /// constructor and ShadowProperties.
        /// </summary>
        LteDuplexMode _duplexMode = LteDuplexMode.FDD;

        // ---PATTERN--- EditMappingBaseCtor
        public UlSrsChannelPanel(IDataDictionary data, object[] args)
            : base(data, args) 
        {
            if (MeasViewContainer != null)
            {
                _duplexMode = MeasViewContainer.DuplexMode;
            }
            // Active is later handed to SetCoupling together with all the other SRS parameters.
            BooleanParameter ActiveParam = CreateParameter<BooleanParameter>("Active", LteResources.SrsActive);

            IIntParameter CyclicShiftParam = CreateIntParameter("CyclicShift", LteResources.CyclicShift );
            IIntParameter BWConfigParam = CreateIntParameter("BWConfig", LteResources.BwConfig );
            IIntParameter BWParam = CreateIntParameter("BW", LteResources.Bw );
            IIntParameter SubCarrierOffsetParam = CreateIntParameter("SubCarrierOffset", 
                                            LteResources.SubcarrierOffsetKeyLabel);
            IIntParameter HoppingBWParam = CreateIntParameter("HoppingBW", LteResources.HoppingBw );
            IIntParameter NRrcParam = CreateIntParameter("NRrc",
                                            LteResources.FreqDomainPositionKeyLabel);
            IIntParameter SubframeConfigParam = CreateIntParameter("SubframeConfig", 
                                            LteResources.SubframeConfigKeyLabel);
            IRelativeAmplitudeParameter PowerBoostParam = CreatePowerBoostParameter("PowerBoost",
                                            LteResources.Power);
            IIntParameter ConfigIndexParam = CreateIntParameter("ConfigIndex", 
                                            LteResources.ConfigurationIndexKeyLabel);
            IIntParameter SyncSlotParam = CreateIntParameter("SyncSlot", LteResources.SyncSlot);
            // The AutoSync boolean is not given a key of its own; it is paired with SyncSlot in
            // the auto/manual key added below.
            BooleanParameter AutoSyncParam = CreateParameter<BooleanParameter>("AutoSync", LteResources.SyncSlot);
   
            int  subGroupHelpCid = 929216;
            // This is the base help id for the SRS keys. The offsets do not follow the order in
            // which keys are added; SubframeConfig is added second but gets base + 7 = 940842.
            int  srsActiveHelpCid = 940835;

            AddOnOffSoftKey(LteResources.SrsActive, ActiveParam, srsActiveHelpCid);
            AddActiveFunctionSoftKey(LteResources.SubframeConfigKeyLabel, SubframeConfigParam, srsActiveHelpCid + 7);
            AddActiveFunctionSoftKey(LteResources.CyclicShift, CyclicShiftParam, srsActiveHelpCid + 1);
            AddActiveFunctionSoftKey(LteResources.BwConfig, BWConfigParam, srsActiveHelpCid + 2);
            AddActiveFunctionSoftKey(LteResources.Bw, BWParam, srsActiveHelpCid + 3);
            AddActiveFunctionSoftKey(LteResources.SubcarrierOffsetKeyLabel, SubCarrierOffsetParam, srsActiveHelpCid + 4);
            AddActiveFunctionSoftKey(LteResources.HoppingBw, HoppingBWParam, srsActiveHelpCid + 5);
            AddActiveFunctionSoftKey(LteResources.FreqDomainPositionKeyLabel, NRrcParam, srsActiveHelpCid + 6);
            AddActiveFunctionSoftKey(LteResources.Power, PowerBoostParam, srsActiveHelpCid + 8);
            AddActiveFunctionSoftKey(LteResources.ConfigurationIndexKeyLabel, ConfigIndexParam, srsActiveHelpCid + 9);
            // This one key carries both the SyncSlot value and its AutoSync flag, with help id
            // 940835 + 11 = 940846.
            AddActiveFunctionAutoManSoftKey(LteResources.SyncSlot, SyncSlotParam, AutoSyncParam, srsActiveHelpCid + 11);

            if (_duplexMode == LteDuplexMode.FDD)
            {
                SetCoupling(ActiveParam, new IParameter[] {
                    CyclicShiftParam,
                    BWConfigParam,
                    BWParam,
                    SubCarrierOffsetParam,
                    HoppingBWParam,
                    NRrcParam,
                    SubframeConfigParam,
                    PowerBoostParam,
                    ConfigIndexParam,
                    SyncSlotParam,
                    AutoSyncParam
                });
            }
            else
            {
                // The MaxUpPTS enum exists only outside FDD and gets a rotary key that is built by
                // hand instead of through an Add helper.
                IEnumParameter MaxUpPTSParam = CreateEnumParameter("MaxUpPTS", LteResources.MaxUpPTS,
                                            typeof(LteSRSMaxUpPTSEnable));
                IRotarySoftKeyInfo maxUpPtsKey = null;
                // The null-typed variable is passed to the factory, and the instance it returns
                // replaces it before any property is set.
                maxUpPtsKey = SoftKeyInfoFactory.CreateInstance(maxUpPtsKey);
                maxUpPtsKey.LabelText1 = LteResources.MaxUpPTS;
                maxUpPtsKey.ButtonStyle = RotaryStyle.AnyToAll;
                maxUpPtsKey.HelpContext = srsActiveHelpCid + 10;
                // These two elements map the On and Off labels to the two enum values of MaxUpPTS.
                maxUpPtsKey.AddElement(LteResources.On, LteSRSMaxUpPTSEnable.MaxUpPTSOn);
                maxUpPtsKey.AddElement(LteResources.Off, LteSRSMaxUpPTSEnable.MaxUpPTSOff);
                // This binds the rotary key to MaxUpPTSParam; the key is then registered with Add.
                maxUpPtsKey.SelectedEnumParameter = MaxUpPTSParam;
                Add(maxUpPtsKey);

                IIntParameter NraS1Param = CreateIntParameter("NraS1", LteResources.NraS1);
                // NraS1 and NraS6 use fixed help ids rather than offsets from the SRS base.
                AddActiveFunctionSoftKey(LteResources.NraS1, NraS1Param, 929096);

                IIntParameter NraS6Param = CreateIntParameter("NraS6", LteResources.NraS6);
                AddActiveFunctionSoftKey(LteResources.NraS6, NraS6Param, 929099);

                // Outside FDD, fourteen parameters are coupled to Active, the eleven from FDD plus
                // MaxUpPTS, NraS1 and NraS6.
                SetCoupling(ActiveParam, new IParameter[] {
                    CyclicShiftParam,
                    BWConfigParam,
                    BWParam,
                    SubCarrierOffsetParam,
                    HoppingBWParam,
                    NRrcParam,
                    SubframeConfigParam,
                    PowerBoostParam,
                    ConfigIndexParam,
                    SyncSlotParam,
                    AutoSyncParam,
                    MaxUpPTSParam,
                    NraS1Param,
                    NraS6Param
                });
            }

            HelpContext = subGroupHelpCid;
            Title = LteResources.SrsParams;
        }

        # region EditMappingBase Members

        /// <summary>
        /// This lists twelve keys for FDD and fifteen otherwise, matching the parameters the
        /// constructor created for each mode.
        /// </summary>
        protected override string[] ShadowProperties 
        {
            get
            {      
                if (_duplexMode == LteDuplexMode.FDD)
                {
                    return new string[] {
                        "Active",
                        "CyclicShift",
                        "BWConfig",
                        "BW",
                        "SubCarrierOffset",
                        "HoppingBW",
                        "NRrc",
                        "SubframeConfig",
                        "PowerBoost",
                        "ConfigIndex",
                        "SyncSlot",
                        "AutoSync"
                    };
                }
                else
                {
                    return new string[] {
                        "Active",
                        "CyclicShift",
                        "BWConfig",
                        "BW",
                        "SubCarrierOffset",
                        "HoppingBW",
                        "NRrc",
                        "SubframeConfig",
                        "PowerBoost",
                        "ConfigIndex",
                        "SyncSlot",
                        "AutoSync",
                        "MaxUpPTS",
                        "NraS1",
                        "NraS6"
                    };
                }
            }
        }

        /// <summary>
        /// Passes "CyclicShift" to the base GetFocusProperty helper, so CyclicShift is the property
        /// the panel focuses.
        /// </summary>
        protected override string FocusProperty
        {
            get { return GetFocusProperty("CyclicShift"); }
        }

        #endregion
    }
    #endregion

}//namespace
