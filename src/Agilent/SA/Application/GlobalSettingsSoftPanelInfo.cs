using System;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.Data;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Application
{
    /// <summary>
    /// Summary description for GlobalSettingsSoftPanelInfo.
    /// </summary>
    public class GlobalSettingsSoftPanelInfo : SoftPanelInfo
    {
        protected IRotarySoftKeyInfo _useGlobalCF;
        protected IRotarySoftKeyInfo _useGlobalEMCStandard;
        protected IRotarySoftKeyInfo _useGlobalExtendBandLimit;
        protected IBranchSoftKeyInfo _remote;
        protected IGreenSoftKeyInfo _restoreDefaults;
        protected ApplicationView _appView;
        protected bool showGlobalEMCStandard;
        protected bool showRemoteConfig;
        protected int _GlobStdHelpID = 32043;

        #region Constructor, Destructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">the data dictionary reference</param>
        public GlobalSettingsSoftPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            // args[0] must be a bool when present, otherwise the cast throws.
            if (args != null && args.Length != 0)
            {
                showGlobalEMCStandard = (bool)args[0];
            }
            // Exactly two arguments means args[1] is taken as the ApplicationView; any other count
            // leaves the remote key out.
            if (args != null && args.Length == 2)
            {
                // Add the remote key if an ApplicationView is passed in.
                showRemoteConfig = true;
            }
            // Initialize reads showGlobalEMCStandard and showRemoteConfig, so both must be set
            // first; the remote key exists only after it.
            Initialize();
            if (showRemoteConfig)
            {
                // With remote config on, the panel shows only the Remote Analyzer Config key; the
                // three global toggles and Restore Defaults are hidden.
                _appView = (ApplicationView)args[1];
                _remote.BranchContext = new SoftPanelActivationInfo(typeof(RemoteConfigPanelInfo), new object[] { _appView });
                _useGlobalCF.Visible = false;
                _useGlobalEMCStandard.Visible = false;
                _useGlobalExtendBandLimit.Visible = false;
                _restoreDefaults.Visible = false;

               
            }
        }
        /// <summary>
        /// This overload shows neither the EMC standard key nor the remote key.
        /// </summary>
        public GlobalSettingsSoftPanelInfo(IDataDictionary data)
            : base(data, null)
        {
            Initialize();
        }

        private void Initialize()
        {
            this.Title = SoftpanelResources.GlobalSettingsTitle;

            // Set the help context for the panel.
            this.HelpContext = 4003;

            _useGlobalCF = SoftKeyInfoFactory.CreateInstance(_useGlobalCF);
            _useGlobalCF.ButtonStyle = RotaryStyle.WindowsCheckbox;
            _useGlobalCF.SetMultilineLabels(SoftpanelResources.GlobalCenterFreq);
            _useGlobalCF.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
            _useGlobalCF.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("UseGlobalCF");

            // Set the help context for the soft key.
            _useGlobalCF.HelpContext = 4009;

            // Set the soft key position.  If multiple keys are added during
            // construction, this is not necessary.  However, it doesn't hurt to call it.
            _useGlobalCF.Position = 0;

            this.Add(_useGlobalCF);

            _useGlobalEMCStandard = SoftKeyInfoFactory.CreateInstance(_useGlobalEMCStandard);
            _useGlobalEMCStandard.ButtonStyle = RotaryStyle.WindowsCheckbox;
            _useGlobalEMCStandard.SetMultilineLabels(SoftpanelResources.GlobalEMCStd);
            _useGlobalEMCStandard.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
            _useGlobalEMCStandard.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("UseGlobalEMCStd");

            // Set the help context for the soft key.
            _useGlobalEMCStandard.HelpContext = _GlobStdHelpID;

            // Set the soft key position.  If multiple keys are added during
            // construction, this is not necessary.  However, it doesn't hurt to call it.
            _useGlobalEMCStandard.Visible = showGlobalEMCStandard;
            _useGlobalEMCStandard.Position = 1;

            this.Add(_useGlobalEMCStandard);

            bool hardwareSupportsBandLimitExtension = false;
            // Indexer with "as" rather than SafeGet, so a missing or mistyped parameter is read as
            // unsupported and the key stays hidden.
            IBooleanParameter globalBandLimitExtensionSupported = _dataDictionary["GlobalBandLimitExtensionSupported"] as IBooleanParameter;
            if (globalBandLimitExtensionSupported != null)
            {
                hardwareSupportsBandLimitExtension = globalBandLimitExtensionSupported.Value;
            }

            _useGlobalExtendBandLimit = SoftKeyInfoFactory.CreateInstance(_useGlobalExtendBandLimit);
            _useGlobalExtendBandLimit.ButtonStyle = RotaryStyle.WindowsCheckbox;
            _useGlobalExtendBandLimit.SetMultilineLabels(SoftpanelResources.GlobalExtendBandLimit);
            _useGlobalExtendBandLimit.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
            _useGlobalExtendBandLimit.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("UseGlobalExtendBandLimit");

            // Set the help context for the soft key.
            _useGlobalExtendBandLimit.HelpContext = 44343;

			// HW support for band limit extension is dependent on the instrument license so it isn't
			// set at constructor time.  Actual 
			// code that binds to the hardware aware parameters will have to hide/show this.  
            _useGlobalExtendBandLimit.Visible = hardwareSupportsBandLimitExtension;
            _useGlobalExtendBandLimit.Position = 2;

            this.Add(_useGlobalExtendBandLimit);

            if (showRemoteConfig)
            {
                _remote = (IBranchSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_remote);
                _remote.Name = "_remote";

                _remote.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.WindowsButton;
                _remote.LabelText1 = "Remote";
                _remote.LabelText2 = "Analyzer";
                _remote.LabelText3 = "Config";

                // Same position as the band limit key; that key is hidden whenever the remote key
                // exists, so they do not show together.
                _remote.Position = 2;
                _remote.HelpContext = 3625;

                this.Add(_remote);
            }
            // Created in every case, so ConnectEvents can always attach the Click handler even
            // when the key is hidden.
            _restoreDefaults = SoftKeyInfoFactory.CreateInstance(_restoreDefaults);
            _restoreDefaults.ButtonStyle = GreenButtonStyle.SteppedAction;
            _restoreDefaults.SetMultilineLabels(SoftpanelResources.RestoreDefaults);

            // Set the help context for the soft key.
            _restoreDefaults.HelpContext = 4010;

            // Set the soft key position.  If multiple keys are added during
            // construction, this is not necessary.  However, it doesn't hurt to call it.
            // Last key is 6
            _restoreDefaults.Position = 6;

            this.Add(_restoreDefaults);
        }
        #endregion
        #region EventConnections
        /// <summary>
        /// Connect all the events.
        /// </summary>
        protected override void ConnectEvents()
        {
            _restoreDefaults.Click += new EventHandler(RestoreDefaults);
            base.ConnectEvents();
        }

        /// <summary>
        /// Disconnect all the events.
        /// </summary>
        protected override void DisconnectEvents()
        {
            _restoreDefaults.Click -= new EventHandler(RestoreDefaults);
            base.DisconnectEvents();
        }
        #endregion
        #region EventHandlers
        /// <summary>
        /// This method resets the value of the parameters to default states.
        /// </summary>
        /// <param name="sender">Restore Defaults key.</param>
        /// <param name="e">Event arguments.</param>
        private void RestoreDefaults(object sender, EventArgs e)
        {
            // All three global options default to off, whether or not their keys are visible.
            _dataDictionary.SafeGet<IBooleanParameter>("UseGlobalCF").Value = false;
            _dataDictionary.SafeGet<IBooleanParameter>("UseGlobalEMCStd").Value = false;
            _dataDictionary.SafeGet<IBooleanParameter>("UseGlobalExtendBandLimit").Value = false;
        }
        #endregion
    }
}
