/*
 * Builds the Meas Setup soft-key panel for the WLAN EVM measurement and keeps its layout in step
 * with the selected radio standard and subcarrier setting. The constructor takes the view
 * container from the launcher arguments, looks up the radio standard and subcarrier parameters,
 * then creates the keys, placing some of them according to the standard selected at that moment.
 * OnRadioStdChanged later changes which filter or 11ax key is present, which keys are visible or
 * enabled, and which Advanced and Limits sub-panels the branch keys open. OnSubCarrierChanged
 * rewrites the Subcarrier key's supplemental text. Both handlers run on ActiveContext and, between
 * ConnectEvents and DisconnectEvents, on parameter AfterValueChanged. The immediate keys start
 * auto leveling, EVM optimization or a factory preset through services from
 * InstrumentServiceProvider.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Data;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;
using Agilent.SA.Serialize;
using Agilent.SA.Measurements;
using Agilent.SA.Types;
using Keysight.SA.Data;
using Keysight.SA.InstConfInterfaces;

namespace Agilent.SA.Measurements.WlanEvm
{
	/// <summary>
	/// "Meas Setup" soft panel for the WLAN (802.11) VSA Measurement.
	/// </summary>
    internal class MeasSetupPanelInfo : SoftPanelInfo
    {
        private IActiveFunctionSoftKeyInfo m_avgHoldNumBtn;
        private IRotarySoftKeyInfo m_avgModeBtn;
        private IBranchSoftKeyInfo m_measTimeBranchBtn;
        private IBranchSoftKeyInfo m_subCarrierBtn;
        private IBranchSoftKeyInfo m_filterBranchBtn;
        private IBranchSoftKeyInfo m_limitBranchBtn;
        private IBranchSoftKeyInfo m_advancedBranchBtn;
        private IGreenSoftKeyInfo m_flexCapMeasPreset;
        private IImmediateActionSoftKeyInfo m_autoLeveling;
        /// <summary>
        /// Created and configured in InitializeSoftkeys, but only added to the panel when the IF
        /// gain offset or product family check passes and the data dictionary is not named "EVMM";
        /// OnRadioStdChanged still sets its Visible and Enabled flags either way.
        /// </summary>
        private IImmediateActionSoftKeyInfo m_bestEVM;
        private IRotarySoftKeyInfo m_carrIQBtn;
        /// <summary>
        /// Never added at construction unless the current standard is one of the five HE
        /// bandwidths; OnRadioStdChanged removes it on every call and inserts it again only for
        /// 11ax standards.
        /// </summary>
        private IBranchSoftKeyInfo m_11axSpecificSetupBranchBtn;
        /// <summary>
        /// Looked up once in InitDataObjects; its value decides key placement in InitializeSoftkeys
        /// and the whole layout in OnRadioStdChanged.
        /// </summary>
        private IEnumParameter m_radioStd;
        private IEnumParameter m_subCarrierSel;
        private IIntParameter m_subCarrierNum;
        /// <summary>
        /// Taken from the first launcher argument and passed on to the Subcarrier and Advanced OFDM
        /// sub-panels, so it stays null if the panel was built without arguments.
        /// </summary>
        private WlanEvmViewContainer m_viewContainer;
        /// <summary>
        /// Read from the data dictionary entry "PlatformDatabase"; InitializeSoftkeys reads its
        /// "RFInputPowerRangingExists" entry to decide if Auto Leveling is shown.
        /// </summary>
        private readonly Hashtable _platformDatabase;

        public MeasSetupPanelInfo(IDataDictionary dd, object[] args) : base(dd, args)
        {
            // Must run before InitializeSoftkeys, which hands m_viewContainer to the Subcarrier
            // and Advanced branch contexts.
            this.ExtractArgs(args); // Required for Launcher instrument
            this._platformDatabase = dd["PlatformDatabase"] as Hashtable;

            // Set the properties of the soft panel, these properties
            // relate to this instance of the class name : MeasSetupPanelInfo
            this.Name = "MeasSetupPanelInfo";
            this.Title = SoftpanelResources.MeasSetup;
            this.HelpContext = 46340;

            // Must run before InitializeSoftkeys, because key placement there reads
            // m_radioStd.Value and would fail on a null parameter.
            InitDataObjects();

            InitializeSoftkeys();

            // Hooking both handlers to ActiveContext means the layout and the Subcarrier label are
            // rebuilt from the current parameter values whenever that event is raised, not only
            // when a parameter changes.
            this.ActiveContext += new EventHandler(OnRadioStdChanged);
            this.ActiveContext += new EventHandler(OnSubCarrierChanged); //  This handles both m_subCarrierSel and m_subCarrierNum
        }

        // Extract the args sent per MeasLauncher Class
        private void ExtractArgs(object[] args)
        {
            // A null or empty argument array leaves m_viewContainer null, and a first argument of
            // another type also yields null through the as cast.
            if (args != null && args.Length >= 1)
            {
                m_viewContainer = args[0] as WlanEvmViewContainer;
            }
        }

        /// <summary>
        /// Called by the constructor to initialize the soft keys in the soft panel.
        /// </summary>
        private void InitializeSoftkeys()
        {
            ///Average button
            m_avgHoldNumBtn = SoftKeyInfoFactory.CreateInstance(m_avgHoldNumBtn);
            m_avgHoldNumBtn.ButtonStyle = ActiveFunctionStyle.HOLD_ON_OFF;
            m_avgHoldNumBtn.LabelText1 = "Avg/Burst Num";
            m_avgHoldNumBtn.BinaryLeftText = "On";
            m_avgHoldNumBtn.BinaryRightText = "Off";
            // The key edits the average count and its on/off hold state as two separate parameters
            // from the data dictionary.
            m_avgHoldNumBtn.SelectedDataParameter = _dataDictionary["Average Number"] as IIntParameter;
            m_avgHoldNumBtn.SelectedBooleanParameter = _dataDictionary["Average State"] as IBooleanParameter;
            m_avgHoldNumBtn.Position = 0;
            m_avgHoldNumBtn.HelpContext = 46341;
            this.Add(m_avgHoldNumBtn);

            ///Average mode button
            m_avgModeBtn = SoftKeyInfoFactory.CreateInstance(m_avgModeBtn);
            m_avgModeBtn.ButtonStyle = RotaryStyle.LABEL;
            m_avgModeBtn.LabelText1 = "Avg Mode";
            m_avgModeBtn.AddElement("Exp", ExpRepeatParameter.ExpRepeat.EXPONENTIAL);
            m_avgModeBtn.AddElement("Repeat", ExpRepeatParameter.ExpRepeat.REPEAT);
            m_avgModeBtn.SelectedEnumParameter = _dataDictionary["Average Mode"] as IEnumParameter;
            m_avgModeBtn.Position = 1;
            m_avgModeBtn.HelpContext = 46342;
            this.Add(m_avgModeBtn);

            ///Meas Time branch button
            m_measTimeBranchBtn = SoftKeyInfoFactory.CreateInstance(m_measTimeBranchBtn);
            m_measTimeBranchBtn.ButtonStyle = BranchStyle.SIMPLE;
            m_measTimeBranchBtn.LabelText1 = "Meas Time";
            m_measTimeBranchBtn.Name = "m_MeasTimeBranchBtn";
            m_measTimeBranchBtn.Position = 2;
            m_measTimeBranchBtn.BranchContext = new SoftPanelActivationInfo(typeof(MeasTimePanelInfo));
            m_measTimeBranchBtn.HelpContext = 46343;
            this.Add(m_measTimeBranchBtn);

            ///Subcarrier button
            m_subCarrierBtn = SoftKeyInfoFactory.CreateInstance(m_subCarrierBtn);
            m_subCarrierBtn.Name = "SubCarrierBtn";
            m_subCarrierBtn.ButtonStyle = BranchStyle.DATA;
            m_subCarrierBtn.LabelText1 = "Subcarrier";
            m_subCarrierBtn.Position = 3;
            // The view container is captured now, so the sub-panel receives whatever ExtractArgs
            // found at construction time.
            m_subCarrierBtn.BranchContext = new SoftPanelActivationInfo(typeof(SubCarrierPanelInfo), new object[] { m_viewContainer });
            m_subCarrierBtn.ApplyProperties();

            m_subCarrierBtn.HelpContext = 46350;
            m_subCarrierBtn.UserEnabled = true;
            m_subCarrierBtn.Enabled = true;
            m_subCarrierBtn.Visible = true;
            this.Add(m_subCarrierBtn);

            //Add AutuLeveling control button
            m_autoLeveling = SoftKeyInfoFactory.CreateInstance(m_autoLeveling);
            m_autoLeveling.ButtonStyle = ImmediateActionStyle.IMMEDIATE;
            m_autoLeveling.LabelText1 = "Auto Leveling";
            m_autoLeveling.Click += new EventHandler(AutoLevelingClicked);
            m_autoLeveling.UserEnabled = true;
            m_autoLeveling.Position = 4;
            this.Add(m_autoLeveling);

            m_bestEVM = SoftKeyInfoFactory.CreateInstance(m_bestEVM);
            m_bestEVM.ButtonStyle = ImmediateActionStyle.IMMEDIATE;
            m_bestEVM.LabelText1 = "Optimize EVM";
            m_bestEVM.Click += new EventHandler(BestEVMClicked);
            m_bestEVM.UserEnabled = true;
            m_bestEVM.Position = 5;
            m_bestEVM.HelpContext = 46449;

            // The configuration service is queried once here; a product family of nrExX lets
            // Optimize EVM be added even when no IF gain offset is available.
            ProductFamilyEnum productFamily = InstrumentServiceProvider.GetService<IxSAConfiguration>().CurrentFamilyConfig.ProductFamily;

            if ((IFPathStateHelpers.IsIFGainOffsetAvailable == true)
                || (productFamily == ProductFamilyEnum.nrExX))
            {
                // Even when the hardware condition passes, a data dictionary named "EVMM" keeps
                // the Optimize EVM key out of the panel.
                if (_dataDictionary.Name != "EVMM")
                {
                    this.Add(m_bestEVM);
                }
            }

            // Keys added after this call belong to the second page of the panel.
            this.AddPageBreak();

            //CarrIQ control btn
            m_carrIQBtn = SoftKeyInfoFactory.CreateInstance(m_carrIQBtn);
            m_carrIQBtn.ButtonStyle = RotaryStyle.ON_OFF;
            m_carrIQBtn.LabelText1 = "Subcarrier I/Q";
            m_carrIQBtn.LabelText2 = "Estimation";
            m_carrIQBtn.AddElement("On", true);
            m_carrIQBtn.AddElement("Off", false);
            m_carrIQBtn.Name = "m_carrIQ";
            // The Subcarrier I/Q Estimation key binds to a Boolean parameter, with "On" mapped to
            // true and "Off" to false.
            m_carrIQBtn.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.CarrIQEstimation);
            m_carrIQBtn.Enabled = true;
            m_carrIQBtn.UserEnabled = false;
            m_carrIQBtn.Visible = true;
            m_carrIQBtn.HelpContext = 46453;
            this.Add(m_carrIQBtn);

            // branch button for 11ax and above Measurement specific settings
            m_11axSpecificSetupBranchBtn = SoftKeyInfoFactory.CreateInstance(m_11axSpecificSetupBranchBtn);
            m_11axSpecificSetupBranchBtn.ButtonStyle = BranchStyle.CAPABILITY;
            m_11axSpecificSetupBranchBtn.LabelText1 = "11ax Specific";
            m_11axSpecificSetupBranchBtn.LabelText2 = "Setup";
            m_11axSpecificSetupBranchBtn.Name = "m_11axSpecificSetupBranchBtn";
            // Only created here; whether the key is placed on the panel depends on the radio
            // standard check just below.
            m_11axSpecificSetupBranchBtn.BranchContext = new SoftPanelActivationInfo(typeof(HESpecificSeupPanelInfo));
            m_11axSpecificSetupBranchBtn.HelpContext = 46343;

            //Filter button
            m_filterBranchBtn = SoftKeyInfoFactory.CreateInstance(m_filterBranchBtn);
            m_filterBranchBtn.ButtonStyle = BranchStyle.SIMPLE;
            m_filterBranchBtn.LabelText1 = "Filter";
            m_filterBranchBtn.Name = "m_FilterBranchBtn";
            m_filterBranchBtn.BranchContext = new SoftPanelActivationInfo(typeof(FilterPanelInfo));
            m_filterBranchBtn.HelpContext = 46352;
            m_filterBranchBtn.UserEnabled = true;
            m_filterBranchBtn.Visible = false;
            // The filter key is added hidden; the radio standard check below and OnRadioStdChanged
            // decide where it sits and whether it shows.
            this.Add(m_filterBranchBtn);
            // For DSSS the filter key takes position 1, for any of the five HE bandwidths the 11ax
            // key takes position 1, and for every other standard neither is placed there at
            // construction.
            if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.DSSS1ChipHalfBPSK)
            {
                // add the new control for DSSS case before "Limits"
                m_filterBranchBtn.Position = 1;
                this.Add(m_filterBranchBtn);
            }
            else if (((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.A11ax_HE20MHz)
                || ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.A11ax_HE160MHz)
                || ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.A11ax_HE40MHz)
                || ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.A11ax_HE80MHz)
                || ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.A11ax_HE80p80MHz))
                
            {
                // add the new control for 11ax case before "Limits"
                m_11axSpecificSetupBranchBtn.Position = 1;
                this.Add(m_11axSpecificSetupBranchBtn);
            }


            //Limit button
            m_limitBranchBtn = SoftKeyInfoFactory.CreateInstance(m_limitBranchBtn);
            m_limitBranchBtn.ButtonStyle = BranchStyle.SIMPLE;
            m_limitBranchBtn.LabelText1 = "Limits";
            m_limitBranchBtn.Name = "m_LimitBranchBtn";
            m_limitBranchBtn.Position = 2;
            // This initial Limits target is the 802.11a panel; OnRadioStdChanged points it at a
            // standard-specific panel once it runs.
            m_limitBranchBtn.BranchContext = new SoftPanelActivationInfo(typeof(Limits802_11aPanelInfo));
            m_limitBranchBtn.HelpContext = 46375;
            this.Add(m_limitBranchBtn);

            //Advanced button
            m_advancedBranchBtn = SoftKeyInfoFactory.CreateInstance(m_advancedBranchBtn);
            m_advancedBranchBtn.ButtonStyle = BranchStyle.SIMPLE;
            m_advancedBranchBtn.LabelText1 = "Advanced";
            m_advancedBranchBtn.Name = "m_AdvancedBranchBtn";
            m_advancedBranchBtn.Position = 3;
            // The OFDM variant of the Advanced panel is the default; OnRadioStdChanged switches it
            // to the DSSS panel for the DSSS standard.
            m_advancedBranchBtn.BranchContext = new SoftPanelActivationInfo(typeof(AdvancedOfdmPanelInfo), new object[] { m_viewContainer });
            m_advancedBranchBtn.HelpContext = 46356;
            this.Add(m_advancedBranchBtn);

            //MeasPreset button
            m_flexCapMeasPreset = SoftKeyInfoFactory.CreateInstance(m_flexCapMeasPreset);
            m_flexCapMeasPreset.ButtonStyle = GreenButtonStyle.Simple;
            m_flexCapMeasPreset.LabelText1 = "MeasPreset";
            m_flexCapMeasPreset.Position = 5;
            m_flexCapMeasPreset.Click += new EventHandler(OnPresetClicked);
            m_flexCapMeasPreset.HelpContext = 46398;            
            this.Add(m_flexCapMeasPreset);

            // The platform entry must exist and hold a bool, since unboxing null or another type
            // throws here during construction.
            m_autoLeveling.Visible = (bool)_platformDatabase["RFInputPowerRangingExists"];
        }

        private void AutoLevelingClicked(object sender, EventArgs e)
        {
            IApplicationContainer appContainer = InstrumentServiceProvider.GetService<IApplicationContainer>();
            if (null != appContainer)
            {
                IApplication app = appContainer.CurrentApplication as IApplication;
                if (null != app)
                {
                    // Both flags are set to true before the attenuation adjustment call, so they
                    // already hold true when that call runs.
                    IBooleanParameter paramIsAutoLevelingRequired = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.IsAutoLevelingRequired);
                    paramIsAutoLevelingRequired.Value = true;
                    IBooleanParameter paramIsDialogBoxPopUpDuringLeveling = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.IsDialogBoxPopUpDuringLeveling);
                    paramIsDialogBoxPopUpDuringLeveling.Value = true;

                    // Acts on whatever measurement the current application reports; if the
                    // container or application is missing, the click does nothing.
                    AttenParamFactory.DoAdjustAttenForMinClip(app.CurrentMeasurement);
                }
            }
        }

        /// <summary>
        /// Casts the current measurement to WlanEvmMeasurement, so a current measurement of another
        /// type throws InvalidCastException instead of being skipped.
        /// </summary>
        private void BestEVMClicked(object sender, EventArgs e)
        {
            IApplicationContainer appContainer = InstrumentServiceProvider.GetService<IApplicationContainer>();
            if (null != appContainer)
            {
                IApplication app = appContainer.CurrentApplication as IApplication;
                if (null != app)
                {
                    ((WlanEvmMeasurement)app.CurrentMeasurement).DoAutoBestEVM();
                }
            }
        }

        private void InitDataObjects()
        {
            // The radio standard is looked up by a literal key, while the subcarrier parameters
            // use NameStrings constants.
            m_radioStd = _dataDictionary.SafeGet<IEnumParameter>("WLANRadioStd");
            m_subCarrierSel = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.SubCarrierSel);
            m_subCarrierNum = _dataDictionary.SafeGet<IIntParameter>(NameStrings.SubCarrierNum);
        }

        /// <summary>
		/// Current Application.
		/// </summary>
        protected IApplication Application
        {
            // Resolves the container service on each read and does not check it for null before
            // use.
            get
            {
                IApplicationContainer container = InstrumentServiceProvider.GetService<IApplicationContainer>();
                return container.CurrentApplication as IApplication;
            }
        }

        /// <summary>
		/// Current Measurement.
		/// </summary>
        protected MeasurementBase Measurement
        {
            get
            {
                // The Application getter is evaluated twice here, each time resolving the
                // container service again; a current measurement that is not a MeasurementBase
                // yields null.
                if (Application != null)
                    return Application.CurrentMeasurement as MeasurementBase;
                return null;
            }
        }

        /// <summary>
        /// Connect to data dic events that we will respond to.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            // Each subscription is guarded, so a parameter missing from the data dictionary is
            // simply not watched.
            if (m_radioStd != null)
            {
                // AfterValueChanged lets the layout follow radio standard changes made while the
                // panel is connected.
                m_radioStd.AfterValueChanged += new EventHandler(OnRadioStdChanged);
            }

            if (m_subCarrierSel != null)
            {
                // Subcarrier selection and subcarrier number both feed the same label, so they
                // share one handler.
                m_subCarrierSel.AfterValueChanged += new EventHandler(OnSubCarrierChanged);
            }

            if (m_subCarrierNum != null)
            {
                m_subCarrierNum.AfterValueChanged += new EventHandler(OnSubCarrierChanged);
            }
        }

        /// <summary>
        /// Disconnect from any events that we may have connected to.
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            if (m_radioStd != null)
            {
                // Removing a newly built delegate works because C# delegate equality compares
                // target and method, so it matches the one added in ConnectEvents.
                m_radioStd.AfterValueChanged -= new EventHandler(OnRadioStdChanged);
            }
            if (m_subCarrierSel != null)
            {
                m_subCarrierSel.AfterValueChanged -= new EventHandler(OnSubCarrierChanged);
            }
            if (m_subCarrierNum != null)
            {
                m_subCarrierNum.AfterValueChanged -= new EventHandler(OnSubCarrierChanged);
            }
        }

        /// <summary>
        /// Respond to clicking of the Preset button.
        /// </summary>
        /// <param name="sender">The object raising the event.</param>
        /// <param name="e">The EventArgs describing the event.</param>
        protected void OnPresetClicked(object sender, EventArgs e)
        {
            // While AppHelpProvider.State is true the click does nothing; otherwise a factory
            // preset is requested, and a missing state manager also makes it a no-op.
            if (!AppHelpProvider.State)
            {
                IStateManager strmgr = InstrumentServiceProvider.GetService<IStateManager>();
                if (strmgr != null)
                {
                    strmgr.Preset(PresetType.Factory);
                }
            }
        }

        /// <summary>
        /// Respond to changes in the radio standard.
        /// </summary>
        /// <param name="sender">The object raising the event.</param>
        /// <param name="e">The EventArgs describing the event.</param>
        protected void OnRadioStdChanged(object sender, EventArgs e)
        {
            // m_radioStd is used without a null check here, unlike in ConnectEvents, so it must
            // have been found in the data dictionary.
            WLANRadioStandard radioSelect = (WLANRadioStandard)m_radioStd.Value;
            // Removing the 11ax key first keeps repeated calls from adding it twice; only the 11ax
            // branch below puts it back.
            this.Remove(m_11axSpecificSetupBranchBtn);

            if (radioSelect.Equals(WLANRadioStandard.DSSS1ChipHalfBPSK))
            {
                m_subCarrierBtn.Visible = false;
                // An 11ax standard takes the filter key out of the panel, so it is put back here.
                this.Remove(m_filterBranchBtn);
                m_filterBranchBtn.Position = 1;
                this.Add(m_filterBranchBtn);
                m_filterBranchBtn.Visible = true;
                m_bestEVM.Visible = false;
                m_carrIQBtn.Visible = false;
                // The DSSS Advanced panel is built without the view container, while the OFDM
                // variant receives it.
                m_advancedBranchBtn.BranchContext = new SoftPanelActivationInfo(typeof(AdvancedDsssPanelInfo));
                m_limitBranchBtn.BranchContext = new SoftPanelActivationInfo(typeof(Limits802_11bPanelInfo));
            }
            else
            {
                // 11a/g OFDM and 11af standards hide the Subcarrier I/Q Estimation key; every
                // other non-DSSS standard shows it.
                if (Utilities.Is11ag_OFDM(m_radioStd) || Utilities.Is11af(m_radioStd))
                {
                    m_carrIQBtn.Visible = false;
                }
                else
                {
                    m_carrIQBtn.Visible = true;
                }

                m_subCarrierBtn.Visible = true;
                m_filterBranchBtn.Visible = false;
                m_bestEVM.Visible = true;
                m_advancedBranchBtn.BranchContext = new SoftPanelActivationInfo(typeof(AdvancedOfdmPanelInfo), new object[] { m_viewContainer });

                // A standard that matches none of these branches leaves the Limits key pointing at
                // whatever sub-panel it was last given.
                if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.OFDM11aRC
                    || (WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.OFDM11agRC)
                {
                    m_limitBranchBtn.BranchContext = new SoftPanelActivationInfo(typeof(Limits802_11aPanelInfo));
                }
                else if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.DMG1_SCPHY
                    || (WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.DMG2_OFDM)
                {
                    // The three Boolean arguments are flags whose meaning is defined by
                    // LimitsOfdmPanelInfo; they differ between DMG, 11n, 11ac/11af and 11ah
                    // standards.
                    m_limitBranchBtn.BranchContext = new SoftPanelActivationInfo(typeof(LimitsOfdmPanelInfo), new object[] { false, false, true });
                }
                else if (Utilities.Is11n(m_radioStd))
                {
                    m_limitBranchBtn.BranchContext = new SoftPanelActivationInfo(typeof(LimitsOfdmPanelInfo), new object[] { false, false, false });
                }
                else if (Utilities.Is11ac(m_radioStd) 
                    || Utilities.Is11af(m_radioStd))
                {
                    m_limitBranchBtn.BranchContext = new SoftPanelActivationInfo(typeof(LimitsOfdmPanelInfo), new object[] { true, false, false });
                }
                else if (Utilities.Is11ax(m_radioStd))
                {
                    m_limitBranchBtn.BranchContext = new SoftPanelActivationInfo(typeof(Limits802_11axPanelInfo));
                }
                else if (Utilities.Is11ah(m_radioStd))
                {
                    m_limitBranchBtn.BranchContext = new SoftPanelActivationInfo(typeof(LimitsOfdmPanelInfo), new object[] { true, true, false });
                }

                if(Utilities.Is11ax(m_radioStd))
                {
                    // For 11ax the filter key is taken out and the 11ax key inserted at index 2,
                    // so switching from 11ax to DSSS relies on the DSSS branch re-adding the
                    // filter key.
                    this.Remove(m_filterBranchBtn);
                    // insert into position 2
                    this.Insert(2, m_11axSpecificSetupBranchBtn);
                }
            }

            // Auto Leveling and Optimize EVM share one rule: both are disabled for OFDM11gBurst
            // and for the 80+80 MHz HE standard, and enabled for every other standard.
            m_autoLeveling.Enabled = (WLANRadioStandard)m_radioStd.Value != WLANRadioStandard.OFDM11gBurst
                && (WLANRadioStandard)m_radioStd.Value != WLANRadioStandard.A11ax_HE80p80MHz;
            m_bestEVM.Enabled = (WLANRadioStandard)m_radioStd.Value != WLANRadioStandard.OFDM11gBurst
                && (WLANRadioStandard)m_radioStd.Value != WLANRadioStandard.A11ax_HE80p80MHz;
        }

        /// <summary>
        /// Respond to changes in the subcarrier selection or number.
        /// </summary>
        /// <param name="sender">The object raising the event.</param>
        /// <param name="e">The EventArgs describing the event.</param>
        protected void OnSubCarrierChanged(object sender, EventArgs e)
        {
            // Like OnRadioStdChanged, this reads the parameters without null checks, so both
            // subcarrier parameters must exist.
            SubCarrier subCarrierSel = (SubCarrier)m_subCarrierSel.Value;
            if (subCarrierSel == SubCarrier.All)
            {
                m_subCarrierBtn.SupplementalText = "All";
            }
            else if (subCarrierSel == SubCarrier.Pilot)
            {
                m_subCarrierBtn.SupplementalText = "Pilot";
            }
            else
            {
                // Any selection other than All or Pilot shows the number, for example a subcarrier
                // number of 5 gives the text "Subcarrier 5".
                m_subCarrierBtn.SupplementalText = "Subcarrier " + m_subCarrierNum.Value.ToString();
            }
        }

    }   // end of class MeasSetupPanelInfo

}   // end of namespace Agilent.SA.Measurements.WlanEvm
