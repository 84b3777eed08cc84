/*
 * Builds the Mode Setup soft-key panel. A base panel holds keys for noise reduction, restoring
 * mode defaults and global settings, and a subclass adds Radio and Demod keys. The constructor
 * creates and configures the keys through InitializeComponent, then applies flags taken from its
 * parameters or from args. ConnectEvents and DisconnectEvents attach and detach one handler on a
 * noise correction parameter. That handler refreshes the noise reduction key's indirect text and,
 * when corrections are on outside factory accounts, may ask the user to run a noise floor
 * alignment.
 */
using System;
using System.Windows.Forms;

using Agilent.SA.App;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.ResourceCatalog.files.Common;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Agilent.SA.Measurements;
using FrameworkPresentation;
using Agilent.SA.Application.ResourceCatalog;

#pragma warning disable 0612, 0618

namespace Agilent.SA.Application
{
    using SoftpanelResources = Agilent.SA.Application.ResourceCatalog.SoftpanelResources;
    public class ModeSetupPanelBaseInfo:SoftPanelInfo
    {        
        private IBranchSoftKeyInfo              _NoiseReductionKey;
        private IAlertGreenSoftKeyInfo          _RestoreModeDefaultsKey;
        private IBranchSoftKeyInfo              _GlobalSettings;

        /// <summary>
        /// Assigned only when ConnectEvents finds "NoiseCorrections" in the dictionary;
        /// DisconnectEvents relies on its null state to know whether a handler was attached.
        /// </summary>
        private EventHandler                    _NoiseCorrectionChangedHandler = null;

        private bool m_useGlobalSettings = true;
        private bool m_useNFE = true;

        /// <summary>
        /// Picks the parameter that drives the handler: the enum "NoiseCorrectionsGui" when true,
        /// otherwise the on/off "NoiseCorrections".
        /// </summary>
        private bool m_useNfeGui;

        public ModeSetupPanelBaseInfo(IDataDictionary dic, object[] args) : this(dic, args, false, true, false)
        {
        }

        public ModeSetupPanelBaseInfo(IDataDictionary dic, object[] args, bool useGlobalSettings) : this(dic, args, useGlobalSettings, true, false)
        {
        }

        public ModeSetupPanelBaseInfo(IDataDictionary dic, object[] args, bool useGlobalSettings, bool useNFE, bool useNfeGui = false)  : base(dic, args)
        {
            m_useGlobalSettings = useGlobalSettings;
            m_useNFE = useNFE;
            m_useNfeGui = useNfeGui;
            // InitializeComponent runs with the flags from the constructor parameters. Bool
            // entries in args 1 to 3 replace those flags only afterwards, so the key visibility
            // below and later ConnectEvents calls see the replaced values.
            InitializeComponent();

            if (args != null)
            {
                if (args.Length > 0)
                {
                    // A handler in args[0] is invoked once, with this panel as sender, after all
                    // keys exist.
                    EventHandler handler = args[0] as EventHandler;
                    if (handler != null)
                        handler(this, EventArgs.Empty);
                }

                if (args.Length > 1 && args[1] is bool)
                    m_useGlobalSettings = (bool)args[1];

                if (args.Length > 2 && args[2] is bool)
                    m_useNFE = (bool)args[2];

                if (args.Length > 3 && args[3] is bool)
                    m_useNfeGui = (bool)args[3];
            }

            ((ISoftKeyInfo)_GlobalSettings).Enabled = m_useGlobalSettings;
            ((ISoftKeyInfo)_GlobalSettings).Visible = m_useGlobalSettings;
            ((ISoftKeyInfo)_NoiseReductionKey).Visible = m_useNFE;
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            if (_dataDictionary.Contains("NoiseCorrections"))
            {
                this._NoiseCorrectionChangedHandler = new EventHandler(this.NoiseCorrection_ValueChanged);

                // The subscribed parameter is chosen by m_useNfeGui, and DisconnectEvents makes
                // the same choice, so both calls must see the same flag value.
                if (m_useNfeGui)
                {
                    IEnumParameter iep = _dataDictionary.SafeGet<IEnumParameter>("NoiseCorrectionsGui");
                    iep.AfterValueChanged += this._NoiseCorrectionChangedHandler;
                }
                else
                {
                    IOnOffParameter ionoff = _dataDictionary.SafeGet<IOnOffParameter>("NoiseCorrections");
                    ionoff.AfterValueChanged += this._NoiseCorrectionChangedHandler;
                }
            }
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            if(this._NoiseCorrectionChangedHandler != null)
            {
                if (m_useNfeGui)
                {
                    IEnumParameter iep = _dataDictionary.SafeGet<IEnumParameter>("NoiseCorrectionsGui");
                    iep.AfterValueChanged -= this._NoiseCorrectionChangedHandler;
                }
                else
                {
                    IOnOffParameter ionoff = _dataDictionary.SafeGet<IOnOffParameter>("NoiseCorrections");
                    ionoff.AfterValueChanged -= this._NoiseCorrectionChangedHandler;
                }
            }
        }

        /// <summary>
        /// The indirect text shows whichever parameter m_useNfeGui selects, but the alignment check
        /// always reads the on/off "NoiseCorrections" value.
        /// </summary>
        private void NoiseCorrection_ValueChanged(object sender, EventArgs e)
        {
            IParameter valueParameter;
            IOnOffParameter ionoff = _dataDictionary.SafeGet<IOnOffParameter>("NoiseCorrections");
            if (m_useNfeGui)
            {
                valueParameter = _dataDictionary.SafeGet<IEnumParameter>("NoiseCorrectionsGui");
            }
            else
            {
                valueParameter = ionoff;
            }

            _NoiseReductionKey.IndirectText = "[NFE:" + valueParameter.FormattedValue + "]";

            if (((IParameter<OnOffValue>)ionoff).Value == OnOffValue.On && !AccountUtils.IsFactory)
                CheckIfNoiseFloorAlignmentIsNeeded();
        }

        /// <summary>
        /// Shows a dialog only when the service reports the noise floor alignment as expired and
        /// the last postponement is more than 7 days old; for example, a postponement made 3 days
        /// ago keeps the dialog hidden. OK starts a characterization, and Postpone stores the
        /// current time to restart the 7-day wait. Any other result changes nothing, so the dialog
        /// can appear again on the next trigger.
        /// </summary>
        private static void CheckIfNoiseFloorAlignmentIsNeeded()
        {
            IAlignmentService alignmentService = InstrumentServiceProvider.GetService<IAlignmentService>();
            bool PostponeTimeExpired = (System.DateTime.Now.Subtract(alignmentService.NoiseFloorPostponedTime).TotalDays > 7.00);

            if (alignmentService.CheckNoiseFloorAlignExpired() & PostponeTimeExpired)
            {
                ISAResourceManagerFactory rmfactory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
                ISAResourceManager baseinstRsrcMgr = rmfactory.GetResourceManager("BaseInstrument");
                var msg = new MessageBoxOkCancelPostpone(baseinstRsrcMgr.GetMessage("SystemApp.Alignments_NoiseFloor_Title"), baseinstRsrcMgr.GetMessage("SystemApp.Alignments_NoiseFloor_Auto"));
                msg.ShowDialog();

                if (msg.Result == MessageBoxOkCancelPostpone.ButtonResult.OK)
                {
                    alignmentService.CharacterizeNoiseFloorAlignment(false);
                }
                else if (msg.Result == MessageBoxOkCancelPostpone.ButtonResult.Postpone)
                    alignmentService.NoiseFloorPostponedTime = System.DateTime.Now; 
            }
        }

        /// <summary>
        /// Accessor for Restore Mode Defaults soft key
        /// </summary>
        public virtual IAlertGreenSoftKeyInfo RestoreModeDefaultsKey
        {
            get { return _RestoreModeDefaultsKey; }
        }

        /// <summary>
        /// Accessor for Global Settings soft key
        /// </summary>
        public IBranchSoftKeyInfo GlobalSettingsKey
        {
            get { return _GlobalSettings; }
        }

        /// <summary>
        /// Creates all three keys even when the noise reduction key is not added, because the
        /// constructor later sets its Visible flag in every case. The noise reduction key goes at
        /// position 4, global settings at 5 and restore defaults at 6.
        /// </summary>
        protected virtual void InitializeComponent()
        {
            _NoiseReductionKey = SoftKeyInfoFactory.CreateInstance(_NoiseReductionKey);
            _RestoreModeDefaultsKey = SoftKeyInfoFactory.CreateInstance(_RestoreModeDefaultsKey);
            _GlobalSettings = SoftKeyInfoFactory.CreateInstance(_GlobalSettings);
             
            if (_dataDictionary.Contains("NoiseCorrections") &&
                LicenseUtil.IsAnyFeatureLicensed(new string[] { "NoiseFloorExtension", "PhaseNoiseCompensation" }))
            {
                _NoiseReductionKey.ButtonStyle = BranchStyle.Layer3Branch;
                _NoiseReductionKey.HelpContext = 4032;
                _NoiseReductionKey.SetMultilineLabels(SoftpanelResources.NoiseReduction);
                _NoiseReductionKey.Position = 4;
                _NoiseReductionKey.BranchContext = new SoftPanelActivationInfo(typeof(NoiseReducPanelInfo));

                NoiseCorrection_ValueChanged(this, EventArgs.Empty);
                this.Add(_NoiseReductionKey);
            }

            _RestoreModeDefaultsKey.ButtonStyle = GreenButtonStyle.RestoreModeDefaults;
            _RestoreModeDefaultsKey.HelpContext = 2307;
            _RestoreModeDefaultsKey.SetMultilineLabels(SoftpanelResources.RestoreModeDefaults);
            _RestoreModeDefaultsKey.MsgBoxButtons = MessageBoxButtons.OKCancel;
            _RestoreModeDefaultsKey.MsgBoxIcon = MessageBoxIcon.Warning;
            _RestoreModeDefaultsKey.MsgBoxCaption = ApplicationResourceHelper.GetMessage(Agilent.SA.Application.ResourceCatalog.files.Common.CommonResources.Warning_caption); 
            _RestoreModeDefaultsKey.MsgBoxMessage = ApplicationResourceHelper.GetMessage(Agilent.SA.Application.ResourceCatalog.files.Common.CommonResources.RestoreModeDefaults_message);
            _RestoreModeDefaultsKey.Name = "RestoreModeDefaults";
            _RestoreModeDefaultsKey.Position = 6;
            _RestoreModeDefaultsKey.UserEnabled = false;
            _RestoreModeDefaultsKey.Click = new EventHandler(OnRestoreModeDefaults_Clicked);

            _GlobalSettings.ButtonStyle = BranchStyle.Layer1Branch;
            _GlobalSettings.HelpContext = 4003;
            _GlobalSettings.SetMultilineLabels(SoftpanelResources.GlobalSettings);
            _GlobalSettings.SetMultilineSupplemental(SoftpanelResources.GlobalSettingsAllModes);
            _GlobalSettings.Position = 5;
            _GlobalSettings.Name = "Global Settings";
            _GlobalSettings.BranchContext = new SoftPanelActivationInfo(typeof(GlobalSettingsSoftPanelInfo));

            this.Add(_RestoreModeDefaultsKey);
            this.Add(_GlobalSettings);
            this.Name = "Mode Setup";
            this.Title = SoftpanelResources.ModeSetupTitle;
        }
        
        #region Event Handlers

        /// <summary>
        /// Does nothing when no IStateManager service is available; otherwise requests a preset of
        /// type Mode.
        /// </summary>
        private void OnRestoreModeDefaults_Clicked(object sender, EventArgs e)
        {
            IStateManager sm = InstrumentServiceProvider.GetService<IStateManager>();
            if (sm != null)
                sm.Preset(PresetType.Mode);
        }

        #endregion
    }

    public class ModeSetupPanelInfo : ModeSetupPanelBaseInfo
    {
        private IBranchSoftKeyInfo _RadioKey;
        private IBranchSoftKeyInfo _DemodKey;
      
        /// <summary>
        /// Defaults to a hidden global settings key and a visible noise reduction key.
        /// </summary>
        public ModeSetupPanelInfo(IDataDictionary dic, object[] args) : this(dic, args, false, true )
        {
        }

        /// <summary>
        /// Passes false for the NFE GUI flag, so this panel listens to the on/off parameter unless
        /// args[3] holds true.
        /// </summary>
        public ModeSetupPanelInfo(IDataDictionary dic, object[] args, bool useGlobalSettings, bool useNFE)
            : base(dic, args, useGlobalSettings, useNFE, false)
        {
        }

        public virtual IBranchSoftKeyInfo RadioKey
        {
            get { return _RadioKey; }
        }

        public virtual IBranchSoftKeyInfo DemodKey
        {
            get { return _DemodKey; }
        }

        /// <summary>
        /// The base keys are created and added first; Radio and Demod then go at positions 0 and 1
        /// with UserEnabled off.
        /// </summary>
        protected override void InitializeComponent()
        {
            base.InitializeComponent();
            _RadioKey = SoftKeyInfoFactory.CreateInstance(_RadioKey);
            _DemodKey = SoftKeyInfoFactory.CreateInstance(_DemodKey);
           
            _RadioKey.SetMultilineLabels(SoftpanelResources.Radio);
            _RadioKey.Name = "Radio";
            _RadioKey.Position = 0;
            _RadioKey.UserEnabled = false;

            _DemodKey.SetMultilineLabels(SoftpanelResources.Demod);
            _DemodKey.Name = "Demod";
            _DemodKey.Position = 1;
            _DemodKey.UserEnabled = false;

            this.Add(_RadioKey);
            this.Add(_DemodKey);
        }
    }
}
