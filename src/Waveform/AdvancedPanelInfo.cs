/*
 * Builds the Advanced soft-key panel for the waveform measurement. It has ADC dither and IF gain
 * keys that branch to their own panels, an IF gain offset key, and a mixing-mode rotary key that
 * exists only when the platform lists more than one mixing mode. The constructor reads the
 * platform database before CreateKeys, because that data decides whether the mixing key is built;
 * InitializeHelpID and AddKeys then tolerate its absence. Parameter change events and the
 * ActiveContext event drive two handlers that rewrite the ADC dither and IF gain readback text.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.Interfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using System;
using System.Collections;
using System.Resources;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.Waveform
{
    public class AdvancedPanelInfo : SoftPanelInfo
    {
        #region Fields

        protected IAutoOneOfNSoftKeyInfo _AdcDither;
        protected IAutoOneOfNSoftKeyInfo _IFGain;
        protected IActiveFunctionSoftKeyInfo _IFGainOffset;
        protected IRotarySoftKeyInfo _MixingMode;
        /// <summary>
        /// Mixing modes taken from the platform database; a null array or one with a single entry
        /// means no mixing-mode key is created.
        /// </summary>
        protected object[] _mixingModesAvailable;

        #endregion

        #region Ctor

        public AdvancedPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            Name = "Advanced";
            Title = SoftpanelResources.AdvancedTitle;
            HelpContext = 9557;
            var resources = new ResourceManager(typeof(AdvancedPanelInfo));
            var systemDataService = InstrumentServiceProvider.GetService<ISystemDataService>();
            // Without a system data service this stays null, so the one-slot default below is
            // kept.
            var platformDatabase = systemDataService != null ? systemDataService.DataDictionary.SafeGet<Hashtable>("PlatformDatabase") : null;
            // The one-element default keeps the Length > 1 test in CreateKeys false, so no mixing
            // key is made without a platform database. If the database exists, the lookup below
            // replaces it, and a missing or non-array entry becomes null, which also means no key.
            _mixingModesAvailable = new object[1];
            if (platformDatabase != null)
            {
                _mixingModesAvailable = platformDatabase["MixingModesAvailable"] as object[];
            }
            // Keys must exist before help IDs are assigned to them and before they are added to
            // the panel.
            CreateKeys(resources);
            InitializeHelpID();
            AddKeys();
            // Besides the parameter events wired in ConnectEvents, both readback refreshers are
            // also subscribed to ActiveContext.
            ActiveContext += OnADCDitherChanged;
            ActiveContext += OnIFGainChanged;
        }

        #endregion

        #region Create Keys

        /// <summary>
        /// Visibility of the dither, IF gain and offset keys is computed once here from the
        /// hardware helpers and is not re-evaluated elsewhere in this class.
        /// </summary>
        protected virtual void CreateKeys(ResourceManager res)
        {
            _AdcDither = SoftKeyInfoFactory.CreateInstance(_AdcDither);
            _AdcDither.SetMultilineLabels(SoftpanelResources.AdcDither);
            _AdcDither.Position = 0;
            _AdcDither.KeyState = SoftKeyStates.None;
            _AdcDither.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("WAV_AdcDitherAuto"); ;
            // The key shows the auto flag and a readback from OnADCDitherChanged; pressing it
            // opens AdcDitherPanelInfo.
            _AdcDither.BranchContext = new SoftPanelActivationInfo(typeof(AdcDitherPanelInfo));
            _AdcDither.Visible = IFPathStateHelpers.IsAdcDitherAvailable;
            
            _IFGain = SoftKeyInfoFactory.CreateInstance(_AdcDither);
            _IFGain.SetMultilineLabels(SoftpanelResources.IfGain);
            _IFGain.Position = 1;
            _IFGain.KeyState = SoftKeyStates.None;
            _IFGain.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
            _IFGain.Visible = IoUtils.IFGainIsAvailable;
            _IFGain.BranchContext = new SoftPanelActivationInfo(typeof(IFGainPanelInfo));
            
            _IFGainOffset = SoftKeyInfoFactory.CreateInstance(_IFGainOffset);
            _IFGainOffset.ButtonStyle = ActiveFunctionStyle.Default;
            _IFGainOffset.SetMultilineLabels(SoftpanelResources.IFGainOffset);
            _IFGainOffset.Position = 2;
            _IFGainOffset.SelectedDataParameter = _dataDictionary.SafeGet<INumericParameter>("IFGainOffset");
            // The offset key needs IF gain plus a 40 MHz or wideband path; its DisabledClick is
            // handled below by posting a setting-conflict error.
            _IFGainOffset.Visible = IoUtils.IFGainIsAvailable && IFPathStateHelpers.Is40MHzPathOrWBPathAvailable(_dataDictionary);
            
            _IFGainOffset.DisabledClick += OnIFGainOffsetDisabledClick;

            // Example: a platform list with two modes creates the key with Normal and Alternate
            // mapped to ImageShiftMixingLockEnum values; one mode or null leaves _MixingMode null.
            if ( _mixingModesAvailable != null && _mixingModesAvailable.Length > 1 )
            {
                _MixingMode = SoftKeyInfoFactory.CreateInstance(_MixingMode);
                _MixingMode.ButtonStyle = RotaryStyle.Default;
                _MixingMode.SetMultilineLabels(SoftpanelResources.MixingMode);
                _MixingMode.Position = 3;
                _MixingMode.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("LoMixingMode");
                _MixingMode.AddElement(SoftpanelResources.Normal, ImageShiftMixingLockEnum.Off);
                _MixingMode.AddElement(SoftpanelResources.Alternate, ImageShiftMixingLockEnum.AlternateEnabled);            
            }
        }

        protected virtual void InitializeHelpID()
        {
            _AdcDither.HelpContext = 9526;
            _IFGain.HelpContext = 9554;
            _IFGainOffset.HelpContext = 9572;

            // Guarded because CreateKeys can leave _MixingMode null.
            if (_MixingMode != null)
            {
                _MixingMode.HelpContext = -1;
            }
        }

        #endregion

        #region Add Softkeys

        /// <summary>
        /// Each key keeps the Position set in CreateKeys; the null checks let an overriding
        /// CreateKeys leave keys out.
        /// </summary>
        protected virtual void AddKeys()
        {
            if (_AdcDither != null)
                Add(_AdcDither);
            if (_IFGainOffset != null)
                Add(_IFGainOffset);
            if (_IFGain != null)
                Add(_IFGain);
            if ( _MixingMode != null )
                Add( _MixingMode );
        }
        #endregion

        #region Event handlers

        private void OnIFGainOffsetDisabledClick(object sender, EventArgs e)
        {
            IFPathStateHelpers.PostErrorMsg_SettingConflict_FeatureNotAvailInNarrowBand();
        }

        #endregion

        #region SoftpanelInfo implementation

        protected override void ConnectEvents()
        {
            // The value and its auto flag feed the same handler, so toggling auto also refreshes
            // the readback.
            base.ConnectEvents();
            var adcDither = _dataDictionary.SafeGet<IBooleanParameter>("WAV_AdcDither");
            var adcDitherAuto = _dataDictionary.SafeGet<IBooleanParameter>("WAV_AdcDitherAuto");
            var adcDitherAvail = new EventHandler(OnADCDitherChanged);
            adcDither.AfterValueChanged += adcDitherAvail;
            adcDitherAuto.AfterValueChanged += adcDitherAvail;

            var ifGain = _dataDictionary.SafeGet<IEnumParameter>("WAV_IFGain"); ;
            var ifGainAuto = _dataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
            var ifGainAval = new EventHandler(OnIFGainChanged);
            ifGain.AfterValueChanged += ifGainAval;
            ifGainAuto.AfterValueChanged += ifGainAval;
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            var adcDither = _dataDictionary.SafeGet<IBooleanParameter>("WAV_AdcDither");
            var adcDitherAuto = _dataDictionary.SafeGet<IBooleanParameter>("WAV_AdcDitherAuto");
            // A new delegate still removes the one added in ConnectEvents, because delegate
            // removal compares target and method, not instance.
            var adcDitherAvail = new EventHandler(OnADCDitherChanged);
            if (adcDither != null)
                adcDither.AfterValueChanged -= adcDitherAvail;
            if (adcDitherAuto != null)
                adcDitherAuto.AfterValueChanged -= adcDitherAvail;

            var ifGain = _dataDictionary.SafeGet<IEnumParameter>("WAV_IFGain"); ;
            var ifGainAuto = _dataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
            var ifGainAval = new EventHandler(OnIFGainChanged);
            if (ifGain != null)
                ifGain.AfterValueChanged -= ifGainAval;
            if (ifGainAuto != null)
                ifGainAuto.AfterValueChanged -= ifGainAval;
        }

        /// <summary>
        /// Sets the dither readback to On or Off from WAV_AdcDither; the update is posted through
        /// SoftPanel.SafeBeginInvoke rather than run on the raising thread.
        /// </summary>
        private void OnADCDitherChanged(object sender, EventArgs e)
        {
            MethodInvoker inv = () =>
            {
                var adcDither = _dataDictionary.SafeGet<IBooleanParameter>("WAV_AdcDither");
                if (adcDither.Value)
                {
                    _AdcDither.Readback1 = SoftpanelResources.On;
                }
                else
                {
                    _AdcDither.Readback1 = SoftpanelResources.Off;
                }
            };
            SoftPanel.SafeBeginInvoke(inv);
        }

        /// <summary>
        /// Copies the IF gain enum's formatted value into the IF Gain key readback, posted the same
        /// way as the dither update.
        /// </summary>
        private void OnIFGainChanged(object sender, EventArgs e)
        {
            MethodInvoker inv = () =>
            {
                var ifGain = _dataDictionary.SafeGet<IEnumParameter>("WAV_IFGain");
                _IFGain.Readback1 = ifGain.FormattedValue;
            };
            SoftPanel.SafeBeginInvoke(inv);
        }

        #endregion


    }
}
