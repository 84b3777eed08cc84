/*
 * Builds the soft-key edit panels for LTE-Advanced demodulation settings: cross-carrier
 * scheduling, PHICH, PRS, MBSFN and three PMCH panels. Each constructor binds named
 * data-dictionary properties to parameter objects, attaches parameters to on/off, active-function
 * or one-of-N soft keys with help contexts, and sets the panel's help context and title.
 * ShadowProperties lists the property names a panel mirrors, and FocusProperty, where overridden,
 * names the property that gets initial focus. The PRS and MBSFN panels enable their dependent keys
 * from an Active switch, refreshing them when that value changes and when the panel becomes
 * active. The MBSFN and PMCH panels add per-subframe keys only for subframes that
 * IsMbsfnSubframeAvailable accepts under the current duplex mode.
 */
using System;

using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.Presentation;
using Agilent.SA.Measurements.Lte;

namespace Agilent.SA.Measurements.LteAdvEvm
{
    /// <summary>
    /// Cross-carrier scheduling panel: two on/off keys and two numeric keys, none of which enables
    /// or disables another.
    /// </summary>
    internal class CrossCarrierSchedulingPanel : EditMappingBase
    {
        private IBooleanParameter _isCCSchedulingEnabled;
        private IBooleanParameter _isCIFPresent;
        private IIntParameter _schedulingCellId;
        private IIntParameter _pDSCHStartOFDMSymbol;

        public CrossCarrierSchedulingPanel(Agilent.SA.InstInterfaces.IDataDictionary data,
                                           object[] args)
            : base(data, args)
        {
            // The property names passed here are the same strings listed in ShadowProperties, so
            // renaming one means renaming both; the second argument is the display label.
            _isCCSchedulingEnabled = CreateParameter<BooleanParameter>("IsCCSchedulingEnabled", LteResources.CrossCarrierScheduling);
            _isCIFPresent = CreateParameter<BooleanParameter>("IsCIFPresent", LteResources.CIFPresence);
            _schedulingCellId = CreateParameter<IntParameter>("SchedulingCellId", LteResources.SchedulingCellID);
            _pDSCHStartOFDMSymbol = CreateParameter<IntParameter>("PDSCHStartOFDMSymbol", LteResources.PdschStartingOFDMSymbol);

            // The last argument of each Add...SoftKey call is that key's help context; the
            // panel-level HelpContext set below reuses the first key's value.
            AddOnOffSoftKey(LteResources.CrossCarrierScheduling, _isCCSchedulingEnabled, 55036);
            AddOnOffSoftKey(LteResources.CIFPresence, _isCIFPresent, 55037);
            AddActiveFunctionSoftKey(LteResources.CrossCarrierScheduling, _schedulingCellId, 55038);
            AddActiveFunctionSoftKey(LteResources.PdschStartingOFDMSymbol, _pDSCHStartOFDMSymbol, 55039);

            HelpContext = 55036;
            Title = LteResources.CrossCCScheduling_Title;
        }

        /// <summary>
        /// Builds a new array on each read; the entries match the property names given to
        /// CreateParameter in the constructor.
        /// </summary>
        protected override string[] ShadowProperties
        {
            get
            {
                return new string[]
                {
                    "IsCCSchedulingEnabled",
                    "IsCIFPresent",
                    "SchedulingCellId",
                    "PDSCHStartOFDMSymbol",
                };
            }
        }

        /// <summary>
        /// Initial focus goes to the cross-carrier scheduling on/off property, resolved through
        /// GetFocusProperty.
        /// </summary>
        protected override string FocusProperty
        {
            get
            {
                return GetFocusProperty("IsCCSchedulingEnabled");
            }
        }
    }

    /// <summary>
    /// PHICH panel: power boost and its increment, despreading on/off, allocation and duration
    /// menus, and an Mi definition menu that is added only in TDD.
    /// </summary>
    internal class PhichPanel : EditMappingBase
    {
        private IDoubleParameter _phichParam;
        private IDoubleParameter _phichStepParam;
        private IBooleanParameter _despreadParam;
        private IEnumParameter _allocParam;
        private IEnumParameter _durationParam;
        /// <summary>
        /// Stays null unless the duplex mode read in the constructor is TDD.
        /// </summary>
        private IEnumParameter _miDefinitionParam = null;
        /// <summary>
        /// FDD is the fallback when no measurement view container is available.
        /// </summary>
        private LteDuplexMode _duplexMode = LteDuplexMode.FDD;

        public PhichPanel(Agilent.SA.InstInterfaces.IDataDictionary data,
                         object[] args)
            : base(data, args)
        {
            // Duplex mode is read only here, in the constructor, and decides whether the TDD-only
            // key is added.
            if (MeasViewContainer != null)
            {
                _duplexMode = MeasViewContainer.DuplexMode;
            }

            // The "\\n" in source puts a backslash and an n into the string, not a newline
            // character; the same string serves as both the parameter label and the soft-key
            // label, so the two stay identical.
            string phichPowerBoostLabel = LteResources.Phich + "\\n" + LteResources.PowerBoost;

            _phichParam = CreatePowerBoostParameter("PHICHScaleFactor", phichPowerBoostLabel);
            _phichStepParam = CreatePowerBoostParameter("PHICHScaleFactorIncr", LteResources.PhichPowerBoostIncrKeyLabel);
            _despreadParam = CreateParameter<BooleanParameter>("PHICHDespread", LteResources.PhichDespreadKeyLabel);
            _allocParam = CreateEnumParameter("PHICHAlloc", LteResources.AllocationTypeKeyLabel, typeof(LtePhichAlloc));
            _durationParam = CreateEnumParameter("PHICHDuration", LteResources.DurationType, typeof(LtePhichDuration));

            // Labels and help contexts for the allocation menu are paired by position, five of
            // each, so adding an allocation choice means extending both arrays in step.
            string[] _labelAllocData = { LteResources.AutoDetectLabel,
                                         LteResources.PhichAllocType1by6Readback,
                                         LteResources.PhichAllocType1by2Readback,
                                         LteResources.PhichAllocType1Readback,
                                         LteResources.PhichAllocType2Readback,
                                     };
            int[] _allocMenuHelpContexts =
                        {
                            929114,
                            929188,
                            929189,
                            929190,
                            929191,
                        };

            AddActiveFunctionSoftKey(phichPowerBoostLabel, _phichParam, 929183);
            AddActiveFunctionSoftKey(LteResources.PhichPowerBoostIncrKeyLabel, _phichStepParam, 940760);
            AddOnOffSoftKey(LteResources.PhichDespreadKeyLabel, _despreadParam, 930758);

            // _labelAllocData goes in the argument slot that PrsPanel fills with its combined
            // key-label array; the two earlier label slots are left null here.
            AddOneOfNMenuSoftKey(LteResources.AllocationTypeKeyLabel, _allocParam, 929187,
                null, null, _labelAllocData, _allocMenuHelpContexts, false);

            // The duration menu supplies no labels, only three help contexts, one per menu entry
            // by position.
            AddOneOfNMenuSoftKey(LteResources.DurationType, _durationParam, 929192,
                null, null, null, new int[] {
                    929115, 929193, 929194,
            }, false);

            if (_duplexMode == LteDuplexMode.TDD)
            {
                // Created only for TDD, so in FDD neither this parameter nor its key exists.
                _miDefinitionParam = CreateEnumParameter("PHICHMiDefinition", LteResources.MiDefinition, typeof(LtePhichMiDef));

                // The key and both of its menu entries share one help context.
                AddOneOfNMenuSoftKey(LteResources.MiDefinition, _miDefinitionParam, 929199,
                     null, null, null, new int[] {929199, 929199}, false);
            }

            HelpContext = 930813;
            Title = LteResources.DownlinkControl;
        }

        /// <summary>
        /// The list is fixed and includes PHICHMiDefinition whatever the duplex mode.
        /// </summary>
        protected override string[] ShadowProperties
        {
            get
            {
                return new string[]
                {
                    "PHICHScaleFactor",
                    "PHICHScaleFactorIncr",
                    "PHICHDespread",
                    "PHICHAlloc",
                    "PHICHDuration",
                    "PHICHMiDefinition"
                };
            }
        }

        protected override string FocusProperty
        {
            get
            {
                return GetFocusProperty("PHICHScaleFactor");
            }
        }
    }

    /// <summary>
    /// PRS panel: an Active switch plus bandwidth, power boost, configuration index and N_PRS keys
    /// whose enabled state follows that switch.
    /// </summary>
    internal class PrsPanel : EditMappingBase
    {
        private IBooleanParameter _prsActive;
        private IEnumParameter _prsBandwidth;
        private IDoubleParameter _prsPowerBoost;
        private IIntParameter _prsConfigIndex;
        private IEnumParameter _prsNprs;
        /// <summary>
        /// Soft-key handles are kept in fields so UpdateSoftkey can change their Enabled state
        /// after construction.
        /// </summary>
        private IOneOfNMenuSoftKeyInfo _prsBandwidthSoftkey;
        private IActiveFunctionSoftKeyInfo _prsPowerBoostSoftkey;
        private IActiveFunctionSoftKeyInfo _prsConfigIndexSoftkey;
        private IOneOfNMenuSoftKeyInfo _prsNprsSoftkey;

        public PrsPanel(Agilent.SA.InstInterfaces.IDataDictionary data, object[] args)
            : base(data,args)
        {
            string prsPowerBoostLabel = LteResources.Prs + "\\n" + LteResources.PowerBoost;
            string prsConfigIndexLabel = LteResources.Prs + "\\n" + LteResources.ConfigIndex;

            _prsActive = CreateParameter<BooleanParameter>("PRSActive", LteResources.PrsActive);
            _prsBandwidth = CreateEnumParameter("PRSBandwidth", LteResources.PrsBandwidth, typeof(Agilent.SA.Types.LteBWType));
            _prsPowerBoost = CreatePowerBoostParameter("PRSScaleFactor", prsPowerBoostLabel);
            _prsConfigIndex = CreateParameter<IntParameter>("PRSConfigIndex", prsConfigIndexLabel);
            _prsNprs = CreateEnumParameter("PRSNumSF", LteResources.Nprs, typeof(LteNprs));

            AddOnOffSoftKey(LteResources.PrsActive, _prsActive, 940908);

            // First of three parallel six-entry arrays: bandwidth labels, the matching
            // resource-block labels, and a combined "bandwidth RB" key label; entry k of each
            // describes the same choice, e.g. index 0 pairs BW1p4MHz with RB6.
            string[] prsBandwidthLabel = new string[] 
            {
                LteResources.BW1p4MHz,
                LteResources.BW3MHz,
                LteResources.BW5MHz,
                LteResources.BW10MHz,
                LteResources.BW15MHz,
                LteResources.BW20MHz,
            };
            string[] prsBandwidthNrbMenuLabel = new string[] 
            {
                LteResources.RB6,
                LteResources.RB15,
                LteResources.RB25,
                LteResources.RB50,
                LteResources.RB75,
                LteResources.RB100,
            };
            string[] prsBandwidthKeyLabel = new string[] 
            {
                LteResources.BW1p4MHz + " " + LteResources.RB6,
                LteResources.BW3MHz   + " " + LteResources.RB15,
                LteResources.BW5MHz   + " " + LteResources.RB25,
                LteResources.BW10MHz  + " " + LteResources.RB50,
                LteResources.BW15MHz  + " " + LteResources.RB75,
                LteResources.BW20MHz  + " " + LteResources.RB100,
            };
            // Every bandwidth entry shares the bandwidth key's own help context.
            int[] prsBandwidthHelpContext = new int[] 
            {
                940909,
                940909,
                940909,
                940909,
                940909,
                940909,
            };
            // The three label arrays and the help-context array are passed in the same order as
            // the menu entries, so all four must keep six entries in matching order.
            _prsBandwidthSoftkey = AddOneOfNMenuSoftKey(LteResources.Prs + "\\n" + LteResources.Bandwidth, _prsBandwidth, 940909,
                prsBandwidthLabel, prsBandwidthNrbMenuLabel, prsBandwidthKeyLabel, prsBandwidthHelpContext, false);
            _prsBandwidthSoftkey.UserEnabled = true;
            // The menu title joins the two words with a space, where the key label uses the "\\n"
            // separator.
            _prsBandwidthSoftkey.MenuTitle = LteResources.Prs + " " + LteResources.Bandwidth;

            _prsPowerBoostSoftkey = AddActiveFunctionSoftKey(prsPowerBoostLabel, _prsPowerBoost, 940910);
            _prsPowerBoostSoftkey.UserEnabled = true;

            _prsConfigIndexSoftkey = AddActiveFunctionSoftKey(prsConfigIndexLabel, _prsConfigIndex, 940911);
            _prsConfigIndexSoftkey.UserEnabled = true;

            // Four help-context entries, one per N_PRS menu entry by position, all equal to the
            // key's own.
            _prsNprsSoftkey = AddOneOfNMenuSoftKey(LteResources.Nprs, _prsNprs, 940912, null, null, null,
                new int[]
                {
                    940912, 
                    940912, 
                    940912, 
                    940912, 
                }, false);
            _prsNprsSoftkey.UserEnabled = true;

            // Hooks the PRS Active parameter's AfterValueChanged event so toggling it updates the
            // dependent keys straight away.
            AddEventInfo(_prsActive, new EventHandler(OnPrsActive_ValueChanged), "AfterValueChanged", true);

            HelpContext = 940907;
            Title = LteResources.DownlinkControl;
        }

        private void OnPrsActive_ValueChanged(object sender, EventArgs e)
        {
            UpdateSoftkey();
        }

        /// <summary>
        /// Calls the base first, then UpdateSoftkey, so the dependent keys match the current PRS
        /// Active value whenever the panel becomes active, not only when the value changes while it
        /// is shown.
        /// </summary>
        protected override void OnActiveContext(object sender, EventArgs e)
        {
            base.OnActiveContext(sender, e);
            UpdateSoftkey();
        }

        /// <summary>
        /// All four dependent keys copy the Active value: true enables them, false disables them;
        /// the Active on/off key itself is never touched here.
        /// </summary>
        private void UpdateSoftkey()
        {
            _prsBandwidthSoftkey.Enabled = _prsActive.Value;
            _prsPowerBoostSoftkey.Enabled = _prsActive.Value;
            _prsConfigIndexSoftkey.Enabled = _prsActive.Value;
            _prsNprsSoftkey.Enabled = _prsActive.Value;
        }

        protected override string[] ShadowProperties
        {
            get
            {
                return new string[]
                {
                    "PRSActive",
                    "PRSBandwidth",
                    "PRSScaleFactor",
                    "PRSConfigIndex",
                    "PRSNumSF",
                };
            }
        }

        /// <summary>
        /// Initial focus goes to the PRS Active switch.
        /// </summary>
        protected override string FocusProperty
        {
            get
            {
                return GetFocusProperty("PRSActive");
            }
        }
    }

    /// <summary>
    /// MBSFN panel: an Active switch, area ID, non-MBSFN region length and RS power boost keys, and
    /// one on/off key per available subframe, all of which follow the Active switch.
    /// </summary>
    internal class MbsfnPanel : EditMappingBase
    {
        private IBooleanParameter _mbsfnActive;
        private IIntParameter _mbsfnAreaId;
        private IIntParameter _mbsfnRegionLength;
        private IDoubleParameter _mbsfnPowerBoost;
        private IBooleanParameter[] _mbsfnSubframeConfig;
        /// <summary>
        /// Initial Active value copied from the demodulator object passed in args[1]; it stays
        /// false when no such object is supplied, so the dependent keys start disabled.
        /// </summary>
        private bool _mbsfnActiveState;
        private IActiveFunctionSoftKeyInfo _mbsfnAreaIdSoftkey;
        private IActiveFunctionSoftKeyInfo _mbsfnNonMbsfnRegionLengthSoftkey;
        private IActiveFunctionSoftKeyInfo _mbsfnRsPowerBoostSoftkey;
        /// <summary>
        /// Indexed by subframe number; entries stay null for subframe 0 and for any subframe
        /// IsMbsfnSubframeAvailable rejects.
        /// </summary>
        private IRotarySoftKeyInfo[] _mbsfnSubframeSoftkey;
        private LteDuplexMode _duplexMode = LteDuplexMode.FDD;

        public MbsfnPanel(Agilent.SA.InstInterfaces.IDataDictionary data, object[] args)
            : base(data, args)
        {
            if (MeasViewContainer != null)
            {
                _duplexMode = MeasViewContainer.DuplexMode;
            }

            // args[1] is read only when it is a DemodLTE, so the as-cast below cannot yield null.
            if (args != null && args.Length > 1 && args[1] is Agilent.Vsa.LTE.DemodLTE)
            {
                var demod = args[1] as Agilent.Vsa.LTE.DemodLTE;
                _mbsfnActiveState = demod.MBSFNActive;
            }

            string mbsfnRegionLengthLabel = LteResources.NonMbsfn + "\\n" + LteResources.RegionLength;
            string mbsfnRsPowerBoostLabel = LteResources.Mbsfn + "\\n" + LteResources.PowerBoost;

            _mbsfnActive = CreateParameter<BooleanParameter>("MBSFNActive", LteResources.MbsfnActive);
            _mbsfnAreaId = CreateParameter<IntParameter>("MBSFNAreaId", LteResources.MbsfnAreaId);
            _mbsfnRegionLength = CreateParameter<IntParameter>("NonMBSFNRegionLength", mbsfnRegionLengthLabel);
            _mbsfnPowerBoost = CreatePowerBoostParameter("MBSFNRSScaleFactor", mbsfnRsPowerBoostLabel);
            // Ten properties, MBSFNSubframeConfig[0] through MBSFNSubframeConfig[9], one per
            // subframe; all ten parameters are created even though only available subframes get
            // keys.
            _mbsfnSubframeConfig = new BooleanParameter[10];
            for (int i = 0; i < _mbsfnSubframeConfig.Length; i++)
            {
                _mbsfnSubframeConfig[i] = CreateParameter<BooleanParameter>("MBSFNSubframeConfig[" + i.ToString() + "]",
                    LteResources.SubframeSharp + i.ToString());
            }

            AddOnOffSoftKey(LteResources.MbsfnActive, _mbsfnActive, 940914);

            _mbsfnAreaIdSoftkey = AddActiveFunctionSoftKey(LteResources.MbsfnAreaId, _mbsfnAreaId, 940915);
            _mbsfnAreaIdSoftkey.UserEnabled = true;
            // The initial Enabled state comes from the demodulator snapshot; UpdateSoftkey later
            // replaces it with the live parameter value.
            _mbsfnAreaIdSoftkey.Enabled = _mbsfnActiveState;

            _mbsfnNonMbsfnRegionLengthSoftkey = AddActiveFunctionSoftKey(mbsfnRegionLengthLabel, _mbsfnRegionLength, 940916);
            _mbsfnNonMbsfnRegionLengthSoftkey.UserEnabled = true;
            _mbsfnNonMbsfnRegionLengthSoftkey.Enabled = _mbsfnActiveState;

            _mbsfnRsPowerBoostSoftkey = AddActiveFunctionSoftKey(LteResources.MbsfnRs + "\\n" + LteResources.PowerBoost, _mbsfnPowerBoost, 940917);
            _mbsfnRsPowerBoostSoftkey.UserEnabled = true;
            _mbsfnRsPowerBoostSoftkey.Enabled = _mbsfnActiveState;

            // Indexed by subframe number; positions 0 and 5 hold -1, and position 0 is never read
            // because the loop below starts at 1.
            int[] mbsfnSubframeHelpContexts = {
                -1,
                940918, 
                940919, 
                940920, 
                940921, 
                -1,
                940922, 
                940923, 
                940924, 
                940925,
            };
            _mbsfnSubframeSoftkey = new IRotarySoftKeyInfo[_mbsfnSubframeConfig.Length];
            // Subframe 0 never gets a key; for i from 1 to 9 a key is added only when the subframe
            // is available in the stored duplex mode, otherwise that slot stays null.
            for (int i = 1; i < _mbsfnSubframeConfig.Length; i++)
            {
                if (LteAdvEvmMeasurement.IsMbsfnSubframeAvailable(i, _duplexMode))
                {
                    _mbsfnSubframeSoftkey[i] = AddOnOffSoftKey(LteResources.Mbsfn + "\\n" + LteResources.Subframe + " " + i.ToString(),
                        _mbsfnSubframeConfig[i], mbsfnSubframeHelpContexts[i]);
                    _mbsfnSubframeSoftkey[i].UserEnabled = true;
                    _mbsfnSubframeSoftkey[i].Enabled = _mbsfnActiveState;
                }
            }

            // Hooks the MBSFN Active parameter's AfterValueChanged event so the dependent keys
            // follow it while the panel is shown.
            AddEventInfo(_mbsfnActive, new EventHandler(OnMbsfnActive_ValueChanged), "AfterValueChanged", true);
            HelpContext = 940913;
            Title = LteResources.DownlinkControl;
        }

        private void OnMbsfnActive_ValueChanged(object sender, EventArgs e)
        {
            UpdateSoftkey();
        }

        /// <summary>
        /// Calls the base first, then re-syncs every dependent key with the current MBSFN Active
        /// value when the panel becomes active.
        /// </summary>
        protected override void OnActiveContext(object sender, EventArgs e)
        {
            base.OnActiveContext(sender, e);
            UpdateSoftkey();
        }

        private void UpdateSoftkey()
        {
            _mbsfnAreaIdSoftkey.Enabled = _mbsfnActive.Value;
            _mbsfnNonMbsfnRegionLengthSoftkey.Enabled = _mbsfnActive.Value;
            _mbsfnRsPowerBoostSoftkey.Enabled = _mbsfnActive.Value;

            // Repeats the same availability test used in the constructor because unavailable slots
            // are null; with the same stored duplex mode it selects the same subframes, so only
            // existing keys are touched.
            for (int i = 1; i < _mbsfnSubframeSoftkey.Length; i++)
            {
                if (LteAdvEvmMeasurement.IsMbsfnSubframeAvailable(i, _duplexMode))
                {
                    _mbsfnSubframeSoftkey[i].Enabled = _mbsfnActive.Value;
                }
            }
        }

        /// <summary>
        /// Lists the array base name MBSFNSubframeConfig rather than the ten indexed element names.
        /// </summary>
        protected override string[] ShadowProperties
        {
            get
            {
                return new string[]
                {
                    "MBSFNActive",
                    "MBSFNAreaId",
                    "NonMBSFNRegionLength",
                    "MBSFNRSScaleFactor",
                    "MBSFNSubframeConfig",
                };
            }
        }

        protected override string FocusProperty
        {
            get
            {
                // Initial focus goes to the MBSFN Active switch.
                return GetFocusProperty("MBSFNActive");
            }
        }

        /// <summary>
        /// A change notification named MBSFNDummyChange is renamed to MBSFNSubframeConfig before
        /// the base handler sees it, so it arrives under a name this panel shadows; every other
        /// name passes through unchanged.
        /// </summary>
        protected override void OnContextChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "MBSFNDummyChange")
            {
                e = new System.ComponentModel.PropertyChangedEventArgs("MBSFNSubframeConfig");
            }

            base.OnContextChanged(sender, e);
        }
    }

    /// <summary>
    /// PMCH auto panel: a single power-boost key bound to element 0 of PMCHScaleFactorV.
    /// </summary>
    internal class PmchAutoPanel : EditMappingBase
    {
        public PmchAutoPanel(Agilent.SA.InstInterfaces.IDataDictionary data, object[] args)
            : base(data, args)
        {
            string autopmchPowerBoostLabel = LteResources.Auto + " " + LteResources.Pmch + "\\n" + LteResources.PowerBoost;
            // Element 0 is the one PmchScaleFactorPanel creates but gives no key, so the two
            // panels show keys for different elements of the same array property.
            IDoubleParameter _autoPmchPowerBoost = CreatePowerBoostParameter("PMCHScaleFactorV[0]", autopmchPowerBoostLabel);
            AddActiveFunctionSoftKey(autopmchPowerBoostLabel, _autoPmchPowerBoost, 940927);

            HelpContext = 940926;
            Title = LteResources.Pmch;
        }

        protected override string[] ShadowProperties
        {
            get
            {
                // Shadows the single indexed element name, matching the name used in
                // CreateParameter.
                return new string[] {"PMCHScaleFactorV[0]"};
            }
        }

        protected override string FocusProperty
        {
            get
            {
                return GetFocusProperty("PMCHScaleFactorV[0]");
            }
        }
    }

    /// <summary>
    /// PMCH Active panel: one on/off key per available subframe from 1 to 9, each enabled only if
    /// the demodulator marks that subframe as MBSFN.
    /// </summary>
    internal class PmchActivePanel : EditMappingBase
    {
        public PmchActivePanel(Agilent.SA.InstInterfaces.IDataDictionary data, object[] args)
            : base(data, args)
        {
            // FDD is the fallback when no measurement view container is available; the mode
            // chooses which subframes get keys.
            LteDuplexMode duplexMode = LteDuplexMode.FDD;
            if (MeasViewContainer != null)
            {
                duplexMode = MeasViewContainer.DuplexMode;
            }

            // Ten PMCHPresent[i] parameters, one per subframe; index 0 is created but never given
            // a key.
            IBooleanParameter[] _pmchPresent = new BooleanParameter[10];
            for (int i = 0; i < _pmchPresent.Length; i++)
            {
                _pmchPresent[i] = CreateParameter<BooleanParameter>("PMCHPresent[" + i.ToString() + "]",
                    LteResources.SubframeSharp + i.ToString() + " " + LteResources.Active);
            }

            // Stays all false when args[1] is not a DemodLTE, so every subframe key starts
            // disabled.
            var mbsfnAvailable = new bool[_pmchPresent.Length];
            if (args != null && args.Length > 1 && args[1] is Agilent.Vsa.LTE.DemodLTE)
            {
                var demod = args[1] as Agilent.Vsa.LTE.DemodLTE;
                // Copies the demodulator's MBSFN subframe flags only for available subframes; e.g.
                // if MBSFNSubframeConfig[3] is false, the Subframe 3 Active key is shown but
                // disabled.
                for (int i = 1; i < mbsfnAvailable.Length; i++)
                {
                    if (LteAdvEvmMeasurement.IsMbsfnSubframeAvailable(i, duplexMode))
                    {
                        mbsfnAvailable[i] = demod.MBSFNSubframeConfig[i];
                    }
                }
            }

            int[] mbsfnSubframeHelpContexts = {
                -1,
                940929, 
                940930, 
                940931, 
                940932, 
                -1,
                940933, 
                940934, 
                940935, 
                940936,
            };
            // Local array: the key handles are not kept after construction, so this class sets
            // their enabled state only here.
            var mbsfnSoftkey = new IRotarySoftKeyInfo[_pmchPresent.Length];
            for (int i = 1; i < _pmchPresent.Length; i++)
            {
                if (LteAdvEvmMeasurement.IsMbsfnSubframeAvailable(i, duplexMode))
                {
                    mbsfnSoftkey[i] = AddOnOffSoftKey(LteResources.Subframe + " " + i.ToString() + "\\n" + LteResources.Active,
                        _pmchPresent[i], mbsfnSubframeHelpContexts[i]);
                    mbsfnSoftkey[i].UserEnabled = true;
                    mbsfnSoftkey[i].Enabled = mbsfnAvailable[i];
                }
            }

            HelpContext = 940928;
            Title = LteResources.Pmch;
        }

        protected override string[] ShadowProperties
        {
            get
            {
                return new string[] { "PMCHPresent" };
            }
        }

        /// <summary>
        /// Renames MBSFNDummyChange to PMCHPresent, the name this panel shadows, before the base
        /// handler sees it; other names pass through unchanged.
        /// </summary>
        protected override void OnContextChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "MBSFNDummyChange")
            {
                e = new System.ComponentModel.PropertyChangedEventArgs("PMCHPresent");
            }

            base.OnContextChanged(sender, e);
        }
    }

    /// <summary>
    /// PMCH scale factor panel: one power-boost key per available subframe from 1 to 9, each
    /// enabled only when that subframe is both MBSFN and carrying PMCH.
    /// </summary>
    internal class PmchScaleFactorPanel : EditMappingBase
    {
        public PmchScaleFactorPanel(Agilent.SA.InstInterfaces.IDataDictionary data, object[] args)
            : base(data, args)
        {
            LteDuplexMode duplexMode = LteDuplexMode.FDD;
            if (MeasViewContainer != null)
            {
                duplexMode = MeasViewContainer.DuplexMode;
            }

            // Ten PMCHScaleFactorV[i] parameters are created; index 0 gets no key here and is
            // edited by PmchAutoPanel instead.
            IDoubleParameter[] _pmchScaleFactor = new IDoubleParameter[10];
            for (int i = 0; i < _pmchScaleFactor.Length; i++)
            {
                _pmchScaleFactor[i] = CreatePowerBoostParameter("PMCHScaleFactorV[" + i.ToString() + "]", 
                    LteResources.SubframeSharp + i.ToString() + " " + LteResources.PowerBoost);
            }

            // Both flag arrays stay all false without a DemodLTE in args[1], leaving every
            // scale-factor key disabled.
            var mbsfnAvailable = new bool[_pmchScaleFactor.Length];
            var pmchPresent = new bool[_pmchScaleFactor.Length];
            if (args != null && args.Length > 1 && args[1] is Agilent.Vsa.LTE.DemodLTE)
            {
                var demod = args[1] as Agilent.Vsa.LTE.DemodLTE;
                for (int i = 1; i < _pmchScaleFactor.Length; i++)
                {
                    if (LteAdvEvmMeasurement.IsMbsfnSubframeAvailable(i, duplexMode))
                    {
                        mbsfnAvailable[i] = demod.MBSFNSubframeConfig[i];
                        // Read only for available subframes, the same ones that get keys below.
                        pmchPresent[i] = demod.PMCHPresent[i];
                    }
                }
            }

            int[] mbsfnSubframeHelpContexts = {
                -1,
                940938, 
                940939, 
                940940, 
                940941, 
                -1,
                940942, 
                940943, 
                940944, 
                940945,
            };
            // Local array: the handles are not kept, so enabled state is set only during
            // construction.
            var _pmchScaleFactorSoftkey = new IActiveFunctionSoftKeyInfo[_pmchScaleFactor.Length];
            for (int i = 1; i < _pmchScaleFactor.Length; i++)
            {
                if (LteAdvEvmMeasurement.IsMbsfnSubframeAvailable(i, duplexMode))
                {
                    _pmchScaleFactorSoftkey[i] = AddActiveFunctionSoftKey(LteResources.Subframe + " " + i.ToString() + "\\n" + LteResources.PowerBoost,
                        _pmchScaleFactor[i], mbsfnSubframeHelpContexts[i]);
                    _pmchScaleFactorSoftkey[i].UserEnabled = true;
                    // Enabled requires both flags; e.g. a subframe with MBSFNSubframeConfig true
                    // but PMCHPresent false shows a disabled key.
                    _pmchScaleFactorSoftkey[i].Enabled = mbsfnAvailable[i] && pmchPresent[i];
                }
            }

            HelpContext = 940937;
            Title = LteResources.Pmch;
        }

        protected override string[] ShadowProperties
        {
            get
            {
                return new string[] { "PMCHScaleFactorV" };
            }
        }

        /// <summary>
        /// Initial focus is resolved from the array base name PMCHScaleFactorV.
        /// </summary>
        protected override string FocusProperty
        {
            get
            {
                return GetFocusProperty("PMCHScaleFactorV");
            }
        }

        /// <summary>
        /// Renames MBSFNDummyChange to PMCHScaleFactorV, the name this panel shadows, before
        /// passing the event to the base handler.
        /// </summary>
        protected override void OnContextChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "MBSFNDummyChange")
            {
                e = new System.ComponentModel.PropertyChangedEventArgs("PMCHScaleFactorV");
            }

            base.OnContextChanged(sender, e);
        }
    }
}
