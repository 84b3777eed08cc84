/*
 * Builds the bandwidth panel: a resolution bandwidth key with Auto and Man states, plus an
 * optional filter-bandwidth menu. Constructor arguments supply the RBW label and whether the
 * filter menu exists. ConnectEvents subscribes to the EMC standard and, when the menu exists, to
 * the filter bandwidth value; DisconnectEvents removes the same subscriptions. While any EMC
 * standard is selected, the RBW key changes numeric style and the filter menu is disabled, and a
 * click on the disabled menu posts an EMIReceiver advisory.
 */
namespace Agilent.SA.Measurements
{
    using Agilent.SA.Application;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Application.ResourceCatalog;
    using Agilent.SA.Application.ResourceCatalog.files;
    using Agilent.SA.Types;
    using Agilent.SA.GPSA;
    using Agilent.SA.Application.ResourceCatalog.files.Sa;
    using AppCommon = Agilent.SA.AppCommon;

    using Keysight.SA.Data;

    /// <summary>
    /// This class is used for bandwidth panel
    /// </summary>
    public class BWPanelInfo : SoftPanelInfo
    {
        private IActiveFunctionSoftKeyInfo m_rbw;
        private IOneOfNMenuSoftKeyInfo m_filterBW;
        /// <summary>
        /// EMIReceiver resource manager, used here only for the filter menu's disabled-click
        /// message.
        /// </summary>
        private ISAResourceManager m_resources;
        private ISAResourceManagerFactory factory;
        /// <summary>
        /// Label for the RBW key from argument 0; null when that argument is missing.
        /// </summary>
        string _rbwLabel;
        /// <summary>
        /// From argument 1; false when missing. Then m_filterBW stays null, and later code either
        /// checks it for null or runs only when this flag is true.
        /// </summary>
        bool _supportFilterBW;

        public BWPanelInfo( IDataDictionary data, object[] args )
            : base( data, args )
        {
            System.Resources.ResourceManager resourceManager = new System.Resources.ResourceManager( typeof( BWPanelInfo ) );
            factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            m_resources = factory.GetResourceManager( "EMIReceiver" );
            this.Title = SoftpanelResources.BW;
            this.HelpContext = 32049;
            // Must run before the RBW key is built, because the key label and the filter-menu
            // decision come from the arguments.
            ExtractArgs();

            // RBW
            m_rbw = this.AddActiveFunctionKey( AppCommon.ActiveFunctionStyle.NumericEntryWUnitsRes, _rbwLabel );
            // Value comes from the RBW frequency parameter and the Auto/Man state from RbwMode; an
            // entry of another type gives null through the as cast.
            m_rbw.SelectedDataParameter = data["Resolution Band Width"] as IFrequencyParameter;
            m_rbw.SelectedBooleanParameter = data["RbwMode"] as IBooleanParameter;
            m_rbw.KeyState = AppCommon.SoftKeyStates.Enabled;
            m_rbw.HelpContext = 32050;
            m_rbw.BinaryLeftText = SoftpanelResources.Auto;
            m_rbw.BinaryRightText = SoftpanelResources.Man;
            m_rbw.Position = 0;

            // BW Filter
            if ( _supportFilterBW )
            {
                m_filterBW = SoftKeyInfoFactory.CreateInstance<IOneOfNMenuSoftKeyInfo>( m_filterBW );
                m_filterBW.SetMultilineLabels( SoftpanelResources.FilterBandwidth );
                m_filterBW.ButtonStyle = AppCommon.OneOfNBranchStyle.Normal;
                m_filterBW.MenuTitle = SoftpanelResources.FilterBandwidthTitle;
                m_filterBW.Param = _dataDictionary["Resolution Bandwidth Filter Bandwidth"] as IParameter;
                // Each entry pairs an RbwFilterBw value with its label; all four share help ID
                // 32078, the same as the menu.
                m_filterBW.Add( RbwFilterBw.ThreeDbDown, SoftpanelResources.ThreeDB, (string)null, SoftpanelResources.ThreeDB, 32078);
                m_filterBW.Add( RbwFilterBw.SixDbDown, SoftpanelResources.SixDB, (string)null, SoftpanelResources.SixDB, 32078);
                m_filterBW.Add( RbwFilterBw.CispR_Noise, SoftpanelResources.Noise, (string)null, SoftpanelResources.Noise, 32078);
                m_filterBW.Add( RbwFilterBw.CispR_Impulse, SoftpanelResources.Impulse, (string)null, SoftpanelResources.Impulse, 32078);
                m_filterBW.Position = 4;
                m_filterBW.DisabledClick = OnFilterBW_DisabledClick;
                m_filterBW.HelpContext = 32078;
                this.Add( m_filterBW );
            }

            // For ABRS mode, if the hotkey is clicked, the ABRS mode is turned off. So the RBW fw softkey is active.
            // This avoid turning off the ABRS mode unexpectedly.
            ActiveFunction = m_rbw;
        }

        /// <summary>
        /// Argument 0 must be a string and argument 1 a boxed bool when present and non-null; a
        /// missing or null argument leaves the default.
        /// </summary>
        private void ExtractArgs()
        {
            if ( ConstructorArgs != null )
            {
                if ( ConstructorArgs.Length > 0 && ConstructorArgs[0] != null )
                {
                    this._rbwLabel = (string)ConstructorArgs[0];
                }

                if ( ConstructorArgs.Length > 1 && ConstructorArgs[1] != null )
                {
                    this._supportFilterBW = (bool)ConstructorArgs[1];
                }

            }
        }

        /// <summary>
        /// Calling the EMC standard handler once after subscribing sets the RBW style and filter
        /// enabling for the current standard at once, instead of waiting for the next change.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            ( (IDataObject)(_dataDictionary.SafeGet<IEnumParameter>( Names.EmcStandard ) ) ).AfterValueChanged += OnEMCStandard_ValueChanged;
            if ( _supportFilterBW )
            {
                ( (IDataObject)( _dataDictionary.SafeGet<IEnumParameter>( "Resolution Bandwidth Filter Bandwidth" ) ) ).AfterValueChanged += OnFilterBW_ValueChanged;
            }

            OnEMCStandard_ValueChanged( this, null );
        }

        /// <summary>
        /// Mirrors ConnectEvents with the same parameters and the same _supportFilterBW condition,
        /// so each handler added there is removed.
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            ( (IDataObject)( _dataDictionary.SafeGet<IEnumParameter>( Names.EmcStandard ) ) ).AfterValueChanged -= OnEMCStandard_ValueChanged;
            if ( _supportFilterBW )
            {
                ( (IDataObject)( _dataDictionary.SafeGet<IEnumParameter>( "Resolution Bandwidth Filter Bandwidth" ) ) ).AfterValueChanged -= OnFilterBW_ValueChanged;
            }
        }

        /// <summary>
        /// Handle the 'DisabledClick' event type for all disabled soft keys.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnFilterBW_DisabledClick( object sender, System.EventArgs e )
        {
            // The advisory is posted only when a message service is available.
            IMessageService ms = InstrumentServiceProvider.GetService<IMessageService>();
            if ( ms != null )
            {
                ms.PostAdvisoryMsg( m_resources.GetMessage( "EMIReceiver.FunctionUnavailableforEMCStd" ) );
            }
        }

        /// <summary>
        /// Maps the filter enum to its readback text; a value outside the four listed cases leaves
        /// the previous readback in place.
        /// </summary>
        private void OnFilterBW_ValueChanged( object sender, System.EventArgs e )
        {
            IEnumParameter ep = _dataDictionary.SafeGet<IEnumParameter>( "Resolution Bandwidth Filter Bandwidth" );
            switch ( (RbwFilterBw)( ep.Value ) )
            {
                case RbwFilterBw.ThreeDbDown:
                    m_filterBW.SetMultilineReadback( SoftpanelResources.ThreeDB );
                    break;
                case RbwFilterBw.SixDbDown:
                    m_filterBW.SetMultilineReadback( SoftpanelResources.SixDB );
                    break;
                case RbwFilterBw.CispR_Noise:
                    m_filterBW.SetMultilineReadback( SoftpanelResources.Noise );
                    break;
                case RbwFilterBw.CispR_Impulse:
                    m_filterBW.SetMultilineReadback( SoftpanelResources.Impulse );
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Any standard other than None switches RBW to the resolution-style numeric entry and
        /// disables the filter menu. None restores plain numeric entry and enables the menu. The
        /// null checks cover panels built without the filter menu.
        /// </summary>
        private void OnEMCStandard_ValueChanged( object sender, System.EventArgs e )
        {
            Types.EmcStandard standardMode = (Types.EmcStandard)_dataDictionary.SafeGet<IEnumParameter>( Names.EmcStandard ).Value;
            if ( standardMode != Types.EmcStandard.None )
            {
                this.m_rbw.ButtonStyle = AppCommon.ActiveFunctionStyle.NumericEntryWUnitsRes;
                if ( m_filterBW != null )
                {
                    this.m_filterBW.Enabled = false;
                }
            }
            else
            {
                this.m_rbw.ButtonStyle = AppCommon.ActiveFunctionStyle.NumericEntryWUnits;
                if ( m_filterBW != null )
                {
                    this.m_filterBW.Enabled = true;
                }
            }
        }
    }
}
