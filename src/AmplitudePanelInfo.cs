/*
 * Builds the two-page Amplitude soft panel. Page one holds reference level, attenuation, scale and
 * preselector keys; page two holds Y-axis unit, reference level offset, internal preamp and
 * per-MHz keys. The constructor reads three optional boolean arguments that decide whether the
 * reference level, scale and offset keys exist, and reads the platform database for preselector
 * hardware. InitializePanelInfo builds both pages in order, then assigns help IDs and subscribes
 * to data changes, which both dereference keys the page builders made. Readback text and
 * preselector enabling are refreshed from data dictionary values when those values change and when
 * the panel's context activates.
 */
namespace Agilent.SA.Measurements
{
    using System.Collections;
    using Agilent.SA.Types;
    using Agilent.SA.LicenseHandlerInterfaces;
    using Agilent.SA.AppCommon;
    using Agilent.SA.Application;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Application.ResourceCatalog;
    using Agilent.SA.Application.ResourceCatalog.files.Common;
    using Agilent.SA.Utils;
    using Keysight.SA.Data;
    using Keysight.Ccl.Api;
    using System;
    /// <summary>
    /// This class is used to make panel info for softpanel here
    /// </summary>
    public class AmplitudePanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// License handler obtained in the constructor and used here to read the model number.
        /// </summary>
        protected ILicenseHandler m_handler;
        protected string m_modelNumber;
        /// <summary>
        /// Platform settings table from the data dictionary; the constructor unboxes its
        /// PreselHwExists entry as a bool, so that entry must be present and boolean.
        /// </summary>
        protected Hashtable m_platformDB;
        /// <summary>
        /// When false, ConfigEvent hides both preselector keys.
        /// </summary>
        protected bool m_preselHwExists;

        /// <summary>
        /// Stays null when reference level support is turned off; InitializePanel1 makes it the
        /// active function only when it was created.
        /// </summary>
        protected IActiveFunctionSoftKeyInfo m_refLevel;
        protected IActiveFunctionSoftKeyInfo m_attenuation;
        protected IActiveFunctionSoftKeyInfo m_scalePerDiv;
        protected IImmediateActionSoftKeyInfo m_preselCenter;
        protected IActiveFunctionSoftKeyInfo m_preselAdjust;
        protected IBranchSoftKeyInfo m_yAxisUnit;
        protected IActiveFunctionSoftKeyInfo m_refLevelOffset;

        /// <summary>
        /// Always created, even when hidden, so AddHelpMapID and the preamp readback can use it.
        /// </summary>
        protected IBranchSoftKeyInfo m_internalPreamp;

        /// <summary>
        /// Three-stop rotary bound to the PerMHzState boolean parameter.
        /// </summary>
        protected IRotarySoftKeyInfo _perMHz;

        /// <summary>
        /// Band-zero flag shared by the graying logic and both preselector disabled-click handlers;
        /// it is assigned in ConfigEvent, so those handlers depend on ConfigEvent having run.
        /// </summary>
        private IBooleanParameter _isBandZero;

        // fill in the value first
        protected bool m_supportRefLevel { get; set; }
        protected bool m_supportScalePerDiv { get; set; }
        protected bool m_supportRefLevelOffset { get; set; }

        /// <summary>
        /// The three support flags are set to true before ExtractArgs runs, so a missing or null
        /// argument keeps its key; for example args {false, null} drop the reference level key but
        /// keep scale per division and offset.
        /// </summary>
        public AmplitudePanelInfo( IDataDictionary data, object[] args ) : base( data, args )
        {
            m_supportRefLevel = true;
            m_supportScalePerDiv = true;
            m_supportRefLevelOffset = true;

            ExtractArgs();

            m_handler = LicenseHandlerHelper.GetLicenseHandler();
            m_modelNumber = m_handler.GetModelNumber();

            m_platformDB = _dataDictionary.SafeGet<Hashtable>( "PlatformDatabase" );
            // Unboxing a missing entry or a non-bool value throws here, so the platform database
            // must carry a boolean PreselHwExists.
            m_preselHwExists = (bool)m_platformDB["PreselHwExists"];
        }

        /// <summary>
        /// Each argument is read only if present and non-null, and must then be a boxed bool or the
        /// cast throws: index 0 controls reference level, 1 scale per division, 2 reference level
        /// offset. Further arguments are ignored.
        /// </summary>
        protected virtual void ExtractArgs()
        {
            if ( ConstructorArgs != null )
            {
                if ( ConstructorArgs.Length > 0 && ConstructorArgs[0] != null )
                {
                    m_supportRefLevel = (bool)ConstructorArgs[0];
                }

                if ( ConstructorArgs.Length > 1 && ConstructorArgs[1] != null )
                {
                    m_supportScalePerDiv = (bool)ConstructorArgs[1];
                }

                if ( ConstructorArgs.Length > 2 && ConstructorArgs[2] != null )
                {
                    m_supportRefLevelOffset = (bool)ConstructorArgs[2];
                }
            }
        }

        /// <summary>
        /// Order matters: the page break separates the two pages, and AddHelpMapID and ConfigEvent
        /// use keys created by both page builders.
        /// </summary>
        public override void InitializePanelInfo()
        {
            InitializePanel1();

            // Page break between panels.
            AddPageBreak();
            InitializePanel2();
            AddHelpMapID();

            ConfigEvent();
        }

        /// <summary>
        /// Uses positions 0, 1, 2, 4 and 5; position 3 stays empty, and 0 and 2 are empty when
        /// their optional keys are turned off.
        /// </summary>
        protected virtual void InitializePanel1()
        {
            Title = SoftpanelResources.Amplitude;

            if ( m_supportRefLevel )
            {
                m_refLevel = AddActiveFunctionKey( ActiveFunctionStyle.NumericEntryWUnits, SoftpanelResources.RefLevel );
                m_refLevel.SelectedDataParameter = _dataDictionary.SafeGet<IAmplitudeParameter>( "ReferenceLevel" );
                m_refLevel.KeyState = SoftKeyStates.Enabled;
                m_refLevel.Position = 0;

            }

            // The attenuation key is always created and bound to Mechanical Atten; AddHelpMapID
            // relies on it existing.
            m_attenuation = AddActiveFunctionKey( ActiveFunctionStyle.NumericEntryWUnits, SoftpanelResources.Attenuation );
            m_attenuation.SelectedDataParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>( "Mechanical Atten" );
            m_attenuation.Position = 1;

            if ( m_supportScalePerDiv )
            {
                m_scalePerDiv = AddActiveFunctionKey( ActiveFunctionStyle.NumericEntryWUnits, SoftpanelResources.ScalePerDiv );
                m_scalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>( "YScalePerDiv" );
                m_scalePerDiv.Position = 2;
            }

            // Label: Change Pre-Select Center to MW Music Selector for MXA, EXA MW.
            if ( LicenseUtil.InstrumentProductFamily == ProductFamilyEnum.MW )
                m_preselCenter = AddImmediateActionKey( ImmediateActionStyle.Menu, SoftpanelResources.MWPreselCenter );
            else
                m_preselCenter = AddImmediateActionKey( ImmediateActionStyle.Simple, SoftpanelResources.PreselCenter );
            // Both the MW menu variant and the simple variant share these handlers: a click runs
            // the Preselector Center callback, and a click while disabled posts an explanatory
            // message.
            m_preselCenter.DisabledClick = PreselCenterBtnDisabledClick;
            m_preselCenter.Click += new EventHandler( PreselCenterButtonClick );
            m_preselCenter.Position = 4;

            m_preselAdjust = SoftKeyInfoFactory.CreateInstance<IActiveFunctionSoftKeyInfo>( m_preselAdjust );
            // Label: Change Pre-Select Adjust to MW Music Tuning for MXA, EXA MW.
            if ( LicenseUtil.InstrumentProductFamily == ProductFamilyEnum.MW )
                m_preselAdjust = AddActiveFunctionKey( ActiveFunctionStyle.NumericMenu, SoftpanelResources.MWPreselAdjust);
            else
                m_preselAdjust = AddActiveFunctionKey( ActiveFunctionStyle.NumericEntryWUnits, SoftpanelResources.PreselAdjust);
            // The same disabled-click handling applies to the MW numeric-menu variant and the
            // numeric-entry variant; both bind to the Preselector Adjust frequency.
            m_preselAdjust.DisabledClick = PreselAdjustBtnDisabledClick;
            m_preselAdjust.UserEnabled = true;
            m_preselAdjust.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameter>( "Preselector Adjust" );
            m_preselAdjust.Position = 5;

            // Without a reference level key, no active function is set by this method.
            if ( m_refLevel != null )
            {
                ActiveFunction = m_refLevel;
            }

            // Each time this panel's context activates, the Y-axis unit and internal preamp
            // readbacks are refreshed.
            ActiveContext = OnActiveContext;
        }

        protected virtual void InitializePanel2()
        {
            Title = SoftpanelResources.Amplitude;

            m_yAxisUnit =
                AddBranchKey(BranchStyle.SupplementalBranch, SoftpanelResources.YAxisUnit, null, null);
            // Activating this key opens YAxisUnitPanelInfo, with two integer arrays passed to its
            // activation info.
            m_yAxisUnit.BranchContext = new SoftPanelActivationInfo( typeof( YAxisUnitPanelInfo ),  
                                                                     new int[] {3021, 3022, 3023, 3024, 3025, 3026, 3027, 3028, 3029, 4044, 4004}, // EMI non-log
                                                                     new int[] {4004, 3030, 3031, 4045, 3032, 3033, 4046} );          // EMI Log
            m_yAxisUnit.Position = 0;

            if ( m_supportRefLevelOffset )
            {
                m_refLevelOffset = AddActiveFunctionKey( ActiveFunctionStyle.NumericEntryWUnits, SoftpanelResources.RefLevelOffset );
                m_refLevelOffset.SelectedDataParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>( "ReferenceLevelOffset" );
                m_refLevelOffset.KeyState = SoftKeyStates.Enabled;
                m_refLevelOffset.Position = 1;
            }

            // Reads the platform database again from the dictionary; PreampMaxFreq must be a boxed
            // double or the unboxing throws.
            Hashtable platformDB = _dataDictionary.SafeGet<Hashtable>( "PlatformDatabase" );
            double PreampMaxFreq = (double)platformDB["PreampMaxFreq"];
                m_internalPreamp =
                    AddBranchKey(BranchStyle.ValueBranch, SoftpanelResources.InternalPreamp, null, null);
                m_internalPreamp.BranchContext = new SoftPanelActivationInfo( typeof( InternalPreAmpPanelInfo ) );
                m_internalPreamp.Position = 3;
                // Hidden only when PreampMaxFreq is exactly zero: 0.0 hides the key, and any other
                // value, however small, shows it.
                m_internalPreamp.Visible = !(PreampMaxFreq == 0);

            _perMHz = AddRotaryKey( RotaryStyle.ThreeStop, SoftpanelResources.PerMHz );
            _perMHz.AddElement( SoftpanelResources.On, true );
            _perMHz.AddElement( SoftpanelResources.Off, false );
            _perMHz.KeyState = SoftKeyStates.Enabled;

            _perMHz.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>( "PerMHzState" );
            // Its disabled click posts the PreselNotUsed advisory.
            _perMHz.DisabledClick = PerMHzBtnDisabledClick;
            _perMHz.Position = 5;
        }

        /// <summary>
        /// Expects attenuation, both preselector keys, the Y-axis and preamp keys and _perMHz to
        /// exist; the page builders always create these. The optional reference level, scale and
        /// offset keys get no help ID here.
        /// </summary>
        protected virtual void AddHelpMapID()
        {
            m_attenuation.HelpContext = 32001;
            m_preselCenter.HelpContext = 3017;
            m_preselAdjust.HelpContext = 3020;
            m_yAxisUnit.HelpContext = 32001;
            m_internalPreamp.HelpContext = 3036;

            _perMHz.HelpContext = 32003;
        }

        /// <summary>
        /// Both Internal Preamp and Internal Preamp Band drive the same handler because the preamp
        /// readback text depends on both values.
        /// </summary>
        protected virtual void ConfigEvent()
        {
            AddEventInfo( _dataDictionary["Internal Preamp"],
                          InternalPreamp_ValueChanged );

            AddEventInfo( _dataDictionary["Internal Preamp Band"],
                          InternalPreamp_ValueChanged );

            AddEventInfo( _dataDictionary["Y Axis Unit"],
                          OnYAxisUnitChanged );

            // _isBandZero is assigned here, before the explicit HandlePreselGraying call below and
            // before either disabled-click handler can read it.
            _isBandZero = _dataDictionary.SafeGet<IBooleanParameter>( "IsBandZero" );
            AddEventInfo( _isBandZero, GreyPreselector, "ValueChanged", true );

            // in the case of MXA and EXA, these are the same as the reference level and rf atten
            if ( !m_preselHwExists )
            {
                // Hidden keys still have their enabled state set by HandlePreselGraying.
                m_preselCenter.Visible = false;
                m_preselAdjust.Visible = false;
            }

            //during power on, dataobj will not call value changed handler when init value equal to default value
            //so explicitly call ui update here
            HandlePreselGraying();
        }

        /// <summary>
        /// Looks up the Preselector Center action on each click and invokes its callback with no
        /// arguments; if the entry or its callback is null, the click does nothing.
        /// </summary>
        protected virtual void PreselCenterButtonClick( object sender, EventArgs e )
        {
            ImmediateAction PreselCenter = _dataDictionary.SafeGet<ImmediateAction>( "Preselector Center" ) as ImmediateAction;
            if ( PreselCenter != null && PreselCenter.CallbackDelegate != null )
            {
                PreselCenter.CallbackDelegate.DynamicInvoke();
            }
        }

        /// <summary>
        /// Event Handler for when RF Input Center Preselector button is clicked while it is disabled.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PreselCenterBtnDisabledClick( object sender, EventArgs e )
        {
            IMessageService ms = InstrumentServiceProvider.GetService<IMessageService>();
            // A true band-zero flag posts an advisory about preselector frequencies; otherwise a
            // settings-conflict error with the generic preselector message is posted.
            if ( _isBandZero.Value )
            {
                // Explain reason (B0: Center Preselector and Adjust Preselector are only available when Triple Band Ref = Auto or 3Fc)
                ms.PostAdvisoryMsg( ApplicationResourceHelper.GetMessage( CommonResources.PreselFreqs ) );
            }
            else
            {
                // Generic disabled key error, currently in blue colour
                ms.PostErrorMsg( ScpiStatusNumber.SettingsConflict, ApplicationResourceHelper.GetMessage( CommonResources.PreselGeneric ) );
            }
        }

        /// <summary>
        /// Event Handler for when RF Input Preselector Adjust rotary button is clicked while it is disabled.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PreselAdjustBtnDisabledClick( object sender, EventArgs e )
        {
            IMessageService ms = InstrumentServiceProvider.GetService<IMessageService>();
            // Same message choice as the center key's disabled-click handler, keyed on the same
            // band-zero flag.
            if ( _isBandZero.Value )
            {
                // Explain reason (B0: Center Preselector and Adjust Preselector are only available when Triple Band Ref = Auto or 3Fc)
                ms.PostAdvisoryMsg( ApplicationResourceHelper.GetMessage( CommonResources.PreselFreqs ) );
            }
            else
            {
                // Generic disabled key error, currently in blue colour
                ms.PostErrorMsg( ScpiStatusNumber.SettingsConflict, ApplicationResourceHelper.GetMessage( CommonResources.PreselGeneric ) );
            }
        }

        /// <summary>
        /// Event Handler for when RF Input Per MHz rotary button is clicked while it is disabled.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PerMHzBtnDisabledClick( object sender, EventArgs e )
        {
            IMessageService ms = InstrumentServiceProvider.GetService<IMessageService>();
            ms.PostAdvisoryMsg( ApplicationResourceHelper.GetMessage( CommonResources.PreselNotUsed ) );

        }

        /// <summary>
        /// Runs on each IsBandZero value change to re-apply preselector enabling.
        /// </summary>
        private void GreyPreselector( object sender, EventArgs e )
        {
            HandlePreselGraying();
        }

        /// <summary>
        /// Context activation updates both readbacks, since their values may have changed while the
        /// panel was not active.
        /// </summary>
        private void OnActiveContext( object sender, EventArgs e )
        {
            UpdateYAxixUnitReadback();
            UpdateInternalPreampReadback();
        }

        private void InternalPreamp_ValueChanged( object sender, EventArgs e )
        {
            UpdateInternalPreampReadback();
        }

        private void OnYAxisUnitChanged( object sender, EventArgs e )
        {
            UpdateYAxixUnitReadback();
        }

        /// <summary>
        /// The supplemental text is the enum parameter's ToString result.
        /// </summary>
        private void UpdateYAxixUnitReadback()
        {
            var yAxisUnity = _dataDictionary.SafeGet<IEnumParameter>( "Y Axis Unit" );
            m_yAxisUnit.SupplementalText = yAxisUnity.ToString();
        }

        /// <summary>
        /// Shows Off whenever the preamp is off, whatever the band. When it is on, the band
        /// decides: LowBand when it equals PreampBand.LowBand, otherwise FullRange. For example,
        /// preamp on with band LowBand shows LowBand.
        /// </summary>
        protected virtual void UpdateInternalPreampReadback()
        {
            if ( !_dataDictionary.SafeGet<IBooleanParameter>( "Internal Preamp" ).Value )
            {
                m_internalPreamp.SetMultilineSupplemental( SoftpanelResources.Off );
            }
            else if ( _dataDictionary.SafeGet<IEnumParameter>( "Internal Preamp Band" ).Value.Equals( PreampBand.LowBand ) )
            {
                m_internalPreamp.SetMultilineSupplemental( SoftpanelResources.LowBand );
            }
            else
            {
                // FullRange
                m_internalPreamp.SetMultilineSupplemental( SoftpanelResources.FullRange );
            }
        }

        /// <summary>
        /// Both preselector keys are disabled when the band-zero flag is true and enabled when it
        /// is false; the keys always share one state.
        /// </summary>
        private void HandlePreselGraying()
        {
            var isBandZero = _isBandZero.Value;
            if ( isBandZero )
            {
                m_preselCenter.Enabled = false;
                m_preselAdjust.Enabled = false;
            }
            else
            {
                m_preselCenter.Enabled = true;
                m_preselAdjust.Enabled = true;
            }
        }


    }
}
