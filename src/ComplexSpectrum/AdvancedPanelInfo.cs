/*
 * Builds the "Advanced" soft-key panel for the complex spectrum measurement and keeps its
 * readbacks, visibility and enabled states in step with the measurement's parameters. The
 * constructor creates and adds a first page of keys: filter bandwidths, filter type, filter alpha,
 * FFT window and FFT size. It then creates a second page behind a page break: ADC dither, IF gain,
 * IF gain offset, and a mixing-mode key that exists only if the platform database lists more than
 * one mixing mode. Parameter and input-port change events, wired in ConnectEvents and removed in
 * DisconnectEvents, go to small handlers. Those handlers queue an Update method on the soft panel
 * through SafeBeginInvoke, and each Update method re-reads the parameter from the dictionary. The
 * four create/add methods must run in constructor order, because the add methods skip any key
 * field that is still null.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Data;
using Agilent.SA.Dsp.FourierTransform;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.SA.Vsa.CplxSpectrum.UI;
using AppCommon = Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Keysight.SA.UI;

namespace Agilent.SA.Measurements.ComplexSpectrum
{
    /// <summary>
    /// The create and add methods are virtual, so a derived panel can replace or leave out keys;
    /// the null checks in the add methods tolerate a key that an override never creates.
    /// </summary>
    class AdvancedPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Holds the constructor's data argument; only UpdateIFPathSelection reads it, while every
        /// other member uses the inherited _dataDictionary.
        /// </summary>
        private IDataDictionary m_data;

        /// <summary>
        /// Each key field is passed its own current value into SoftKeyInfoFactory.CreateInstance,
        /// and the returned instance is stored back into the field.
        /// </summary>
        protected IActiveFunctionSoftKeyInfo _ChannelFilterBw;
        protected IBranchSoftKeyInfo _FilterType;
        protected IActiveFunctionSoftKeyInfo _DigitalIFBw;
        protected IActiveFunctionSoftKeyInfo _FilterAlpha;
        protected IOneOfNMenuSoftKeyInfo _FFTWindow;
        protected IBranchSoftKeyInfo _FFTSize;
        protected IAutoOneOfNSoftKeyInfo _AdcDither;
        protected IAutoOneOfNSoftKeyInfo _IFGain;
        protected IActiveFunctionSoftKeyInfo _IFGainOffset;
        /// <summary>
        /// Stays null unless CreateKeys2 finds more than one mixing mode, so AddPageBreakAndKeys2
        /// null-checks it before use.
        /// </summary>
        protected IRotarySoftKeyInfo _MixingMode;
        /// <summary>
        /// Starts as a one-element array so the "not null and Length &gt; 1" test fails when no
        /// platform database is available; the constructor may replace it with null.
        /// </summary>
        protected object[] _mixingModesAvailable;

        /// <summary>
        /// Delegates to the main constructor with an empty argument array.
        /// </summary>
        public AdvancedPanelInfo(IDataDictionary data)
            : this(data, new object[0])
        {
        }

        public AdvancedPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            Name = "Advanced";
            Title = SoftpanelResources.AdvancedTitle;
            HelpContext = 10054;

            m_data = data;

            // Either the service or its "PlatformDatabase" entry may be missing; in both cases
            // myPlatformDatabase is null and the default one-element array is kept.
            ISystemDataService instrumentDataService = InstrumentServiceProvider.GetService<ISystemDataService>();
            Hashtable myPlatformDatabase = (instrumentDataService != null) ? instrumentDataService.DataDictionary.SafeGet<Hashtable>("PlatformDatabase") : null;
            _mixingModesAvailable = new object[1]; // set the length i.e., allocate the memory so we can safly test (!== null && >1)
            if (myPlatformDatabase != null)
            {
                // The "as" cast gives null when the key is absent or holds a value that is not an
                // object array; CreateKeys2 treats that null like a single mode and creates no
                // mixing-mode key.
                _mixingModesAvailable = myPlatformDatabase["MixingModesAvailable"] as Object[]; // this uses the existence of the "Mixing Modes Supported" in the database to determien whether this has any relevance
            }

            // Keys must be created before they are added, and the second page's keys must be
            // created before AddPageBreakAndKeys2 decides from their Visible flags whether a page
            // break is needed.
            CreateKeys();
            AddKeys();
            CreateKeys2();
            AddPageBreakAndKeys2();

            // The same four handlers also run on ActiveContext, besides the parameter changes
            // wired in ConnectEvents, so the readbacks are refreshed when that event fires.
            ActiveContext += OnADCDitherChanged;
            ActiveContext += OnIFGainChanged;
            ActiveContext += OnIfFilterShapeChanged;
            ActiveContext += OnIfPathSelection_ValueChanged;

            // These two updates run synchronously here, which gives the filter-type text and the
            // channel-filter keys their starting state; the dither and IF gain readbacks are set
            // only once their handlers fire.
            UpdateIFFilterShape();
            UpdateIFPathSelection();
        }

        protected virtual void CreateKeys()
        {
            _DigitalIFBw = SoftKeyInfoFactory.CreateInstance(_DigitalIFBw);
            _DigitalIFBw.ButtonStyle = AppCommon.ActiveFunctionStyle.Binary;
            _DigitalIFBw.SetMultilineLabels(SoftpanelResources.DigitalIFBw);
            _DigitalIFBw.Position = 0;
            // A binary active-function key pairs a numeric value with an auto/manual boolean;
            // BinaryLeftText and BinaryRightText label the two boolean states.
            _DigitalIFBw.SelectedDataParameter = (IParameter)base._dataDictionary.SafeGet<INumericParameter>("SPEC_Pre-FFT BW");
            _DigitalIFBw.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("SPEC_IFBWAutoMan");
            _DigitalIFBw.BinaryLeftText = SoftpanelResources.Auto;
            _DigitalIFBw.BinaryRightText = SoftpanelResources.Man;
            _DigitalIFBw.HelpContext = 10018;

            _FilterType = SoftKeyInfoFactory.CreateInstance(_FilterType);
            _FilterType.ButtonStyle = AppCommon.BranchStyle.Indirect;
            _FilterType.SetMultilineLabels(SoftpanelResources.FilterType);
            _FilterType.Position = 1;
            // Branches to the pre-FFT filter panel; the indirect text shown on this key is filled
            // by UpdateIFFilterShape from SPEC_IFFilterShape.
            _FilterType.BranchContext = new SoftPanelActivationInfo(typeof(PreFftFilterPanelInfo));
            _FilterType.HelpContext = 10019;

            _ChannelFilterBw = SoftKeyInfoFactory.CreateInstance(_ChannelFilterBw);
            _ChannelFilterBw.ButtonStyle = AppCommon.ActiveFunctionStyle.Binary;
            _ChannelFilterBw.SetMultilineLabels(SoftpanelResources.FilterBandwidth);
            _ChannelFilterBw.Position = 2;

            _ChannelFilterBw.SelectedDataParameter = (IParameter)base._dataDictionary.SafeGet<INumericParameter>("SPEC_ChannelFilterBw");
                                                        
            _ChannelFilterBw.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("SPEC_ChannelFilterBwAuto");

            _ChannelFilterBw.BinaryLeftText = SoftpanelResources.Auto;
            _ChannelFilterBw.BinaryRightText = SoftpanelResources.Man;
           // Only a starting value: UpdateIFPathSelection overwrites Visible for this key and for
           // FilterAlpha at the end of the constructor and again on every path or input-port
           // change.
           _ChannelFilterBw.Visible = IFPathStateHelpers.IsChannelFilterAvailable;
            _ChannelFilterBw.HelpContext = 10072;
            // Channel Filter BW and Filter Alpha share one disabled-click handler, which posts a
            // message explaining why the channel filter cannot be used.
            _ChannelFilterBw.DisabledClick += OnFilterAlphaDisabledClick;

            _FilterAlpha = SoftKeyInfoFactory.CreateInstance(_FilterAlpha);
            _FilterAlpha.ButtonStyle = AppCommon.ActiveFunctionStyle.Direct;
            _FilterAlpha.SetMultilineLabels(SoftpanelResources.FilterAlpha);
            _FilterAlpha.Position = 3;
            _FilterAlpha.SelectedDataParameter = (IParameter)base._dataDictionary.SafeGet<INumericParameter>("FilterAlpha");
            _FilterAlpha.HelpContext = 10071;
            _FilterAlpha.Visible = IFPathStateHelpers.IsChannelFilterAvailable;
            _FilterAlpha.DisabledClick += OnFilterAlphaDisabledClick;

            _FFTWindow = SoftKeyInfoFactory.CreateInstance(_FFTWindow);
            _FFTWindow.ButtonStyle = AppCommon.OneOfNBranchStyle.Indirect;
            _FFTWindow.SetMultilineLabels(SoftpanelResources.FftWindow);
            _FFTWindow.MenuTitle = SoftpanelResources.FftWindowTitle;
            _FFTWindow.Position = 4;
            _FFTWindow.HelpContext = 10019;
            _FFTWindow.Param = _dataDictionary.SafeGet<IParameter>("SPEC_FftWindowType");
            // Each entry maps a FourierTransform.WindowShape value of SPEC_FftWindowType to its
            // menu label, with optional extra label text and a help context; the Blackman-Harris
            // entry uses the longer overload.
            _FFTWindow.Add(FourierTransform.WindowShape.Flattop, SoftpanelResources.Flattop, SoftpanelResources.HighAmptdAcc, 10019);
            _FFTWindow.Add(FourierTransform.WindowShape.Uniform, SoftpanelResources.Uniform, 10019);
            _FFTWindow.Add(FourierTransform.WindowShape.Hann, SoftpanelResources.Hanning, 10019);
            _FFTWindow.Add(FourierTransform.WindowShape.Hamming, SoftpanelResources.Hamming, 10019);
            _FFTWindow.Add(FourierTransform.WindowShape.Gaussian, SoftpanelResources.Gaussian, SoftpanelResources.Alpha35, 10019);
            _FFTWindow.Add(FourierTransform.WindowShape.Blackman, SoftpanelResources.Blackman, 10019);
            _FFTWindow.Add(FourierTransform.WindowShape.BlackmanHarris, SoftpanelResources.BlackmanHarris, null, SoftpanelResources.BlackmanHarris, 10019, null);
            _FFTWindow.Add(FourierTransform.WindowShape.Kb70Db, SoftpanelResources.Kb70db, SoftpanelResources.KaiserBessel, 10019);
            _FFTWindow.Add(FourierTransform.WindowShape.Kb90Db, SoftpanelResources.Kb90dB, SoftpanelResources.KaiserBessel, 10019);
            _FFTWindow.Add(FourierTransform.WindowShape.Kb110Db, SoftpanelResources.Kb110Db, SoftpanelResources.KaiserBessel, 10019);

            // A plain branch key that opens the FFT size panel; it carries no parameter binding or
            // readback of its own.
            _FFTSize = SoftKeyInfoFactory.CreateInstance(_FFTSize);
            _FFTSize.ButtonStyle = AppCommon.BranchStyle.Normal;
            _FFTSize.SetMultilineLabels(SoftpanelResources.FftSize);
            _FFTSize.Position = 5;
            _FFTSize.KeyState = AppCommon.SoftKeyStates.None;
            _FFTSize.HelpContext = 10055;
            _FFTSize.BranchContext = new SoftPanelActivationInfo(typeof(FFTSizePanelInfo));
        }

        protected virtual void AddKeys()
        {
            // Keys are added in this order, which differs from the Position values assigned in
            // CreateKeys: Channel Filter BW is added first but has Position 2.
            if (_ChannelFilterBw != null) 
                this.Add(_ChannelFilterBw); ;

            if (_FilterType != null)
                this.Add(_FilterType);

            if (_FilterAlpha != null)
                this.Add(_FilterAlpha);

            if (_DigitalIFBw != null)
                this.Add(_DigitalIFBw);

            if (_FFTWindow != null)
                this.Add(_FFTWindow);

            if (_FFTSize != null)
                this.Add(_FFTSize);
        }

        protected virtual void CreateKeys2()
        {
            // The dither key binds only the auto flag; its On/Off readback text comes from
            // SPEC_AdcDitherState through UpdateADCDitherChanged.
            _AdcDither = SoftKeyInfoFactory.CreateInstance(_AdcDither);
            _AdcDither.SetMultilineLabels(SoftpanelResources.AdcDither);
            _AdcDither.Position = 0;
            _AdcDither.KeyState = AppCommon.SoftKeyStates.None;
            _AdcDither.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("SPEC_AdcDitherAuto");
            _AdcDither.HelpContext = 10024;
            _AdcDither.BranchContext = new SoftPanelActivationInfo(typeof(AdcDitherPanelInfo));
            // Visibility is set once here and not changed elsewhere in this class.
            _AdcDither.Visible = IFPathStateHelpers.IsAdcDitherAvailable;

            _IFGain = SoftKeyInfoFactory.CreateInstance(_IFGain);
            _IFGain.SetMultilineLabels(SoftpanelResources.IfGain);
            _IFGain.Position = 1;
            _IFGain.KeyState = AppCommon.SoftKeyStates.None;
            _IFGain.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
            _IFGain.BranchContext = new SoftPanelActivationInfo(typeof(IFGainPanelInfo));
            _IFGain.HelpContext = 10026;
            // IF gain availability is read once at construction; this class does not update it
            // later.
            _IFGain.Visible = IoUtils.IFGainIsAvailable;

            _IFGainOffset = SoftKeyInfoFactory.CreateInstance(_IFGainOffset);
            _IFGainOffset.ButtonStyle = AppCommon.ActiveFunctionStyle.Direct;
            _IFGainOffset.SetMultilineLabels(SoftpanelResources.IFGainOffset);
            _IFGainOffset.Position = 2;

    

            _IFGainOffset.SelectedDataParameter = (IParameter)base._dataDictionary.SafeGet<INumericParameter>("IFGainOffset");

            _IFGainOffset.HelpContext = 10077;
            // Needs both IF gain support and a 40 MHz or wideband path; the disabled-click handler
            // posts a narrowband setting-conflict message.
            _IFGainOffset.Visible = IoUtils.IFGainIsAvailable && IFPathStateHelpers.Is40MHzPathOrWBPathAvailable(_dataDictionary);
            _IFGainOffset.DisabledClick += OnIFGainOffsetDisabledClick;

            // For example, a database entry with two modes creates the key with Normal and
            // Alternate choices, while a one-entry array, a missing entry or the default array
            // creates no key.
            if (_mixingModesAvailable != null && _mixingModesAvailable.Length > 1)
            {
                _MixingMode = SoftKeyInfoFactory.CreateInstance(_MixingMode);
                _MixingMode.ButtonStyle = AppCommon.RotaryStyle.Indirect;
                _MixingMode.SetMultilineLabels(SoftpanelResources.MixingMode);
                _MixingMode.Position = 3;                
                _MixingMode.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("LoMixingMode");
                _MixingMode.AddElement(SoftpanelResources.Normal, ImageShiftMixingLockEnum.Normal);
                _MixingMode.AddElement(SoftpanelResources.Alternate, ImageShiftMixingLockEnum.Alternate);
            }
        }

        protected virtual void AddPageBreakAndKeys2()
        {
            // The page break is added only if at least one second-page key is visible; when it is
            // added, every non-null key is added, including the hidden ones. If all are hidden or
            // null, the second page is not added at all.
            if ((_AdcDither != null && _AdcDither.Visible)
                || (_IFGain != null && _IFGain.Visible)
                || (_IFGainOffset != null && _IFGainOffset.Visible)
                || (_MixingMode != null && _MixingMode.Visible))
            {
                AddPageBreak();

                if (_AdcDither != null)
                    this.Add(_AdcDither);

                if (_IFGain != null)
                    this.Add(_IFGain);

                if (_IFGainOffset != null)
                    this.Add(_IFGainOffset);

                if (_MixingMode != null)
                    this.Add(_MixingMode);

            }
        }

        private void OnFilterAlphaDisabledClick(object sender, EventArgs e)
        {
            // Gathers the filter shape and pre-FFT bandwidth parameters so the helper can build
            // the channel-filter error message from the current settings.
            IEnumParameter SPEC_IFFilterShapeParm = _dataDictionary.SafeGet<IEnumParameter>("SPEC_IFFilterShape");

            IFrequencyParameter SPEC_PreFftBwParm = _dataDictionary.SafeGet<IFrequencyParameter>("SPEC_Pre-FFT BW");

            IFPathStateHelpers.PostErrorMsg_ChannelFilterFeature(_dataDictionary, SPEC_IFFilterShapeParm, SPEC_PreFftBwParm);
        }

        private void OnIFGainOffsetDisabledClick(object sender, EventArgs e)
        {
            IFPathStateHelpers.PostErrorMsg_SettingConflict_FeatureNotAvailInNarrowBand();
        }


        /// <summary>
        /// Both the filter-shape and path-selection handlers also listen to IoUtils.InputPort, so
        /// an input change refreshes the filter-type text and the channel-filter visibility
        /// together. Every subscription here is removed in DisconnectEvents.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            var SPEC_AdcDitherState = _dataDictionary.SafeGet<IBooleanParameter>("SPEC_AdcDitherState");
            var SPEC_AdcDitherAuto = _dataDictionary.SafeGet<IBooleanParameter>("SPEC_AdcDitherAuto");
            SPEC_AdcDitherState.AfterValueChanged += OnADCDitherChanged;
            SPEC_AdcDitherAuto.AfterValueChanged += OnADCDitherChanged;

            var SPEC_IFGainState = _dataDictionary.SafeGet<IEnumParameter>("SPEC_IFGainState");
            var SPEC_IFGainAuto = _dataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
            SPEC_IFGainState.AfterValueChanged += OnIFGainChanged;
            SPEC_IFGainAuto.AfterValueChanged += OnIFGainChanged;

            var SPEC_IFFilterShape = _dataDictionary.SafeGet<IEnumParameter>("SPEC_IFFilterShape");
            SPEC_IFFilterShape.AfterValueChanged += OnIfFilterShapeChanged;
            IoUtils.InputPort.AfterValueChanged += OnIfFilterShapeChanged;

            var iFPathSelectionParameter = _dataDictionary.SafeGet<IEnumParameter>("IFPathSelection");
            iFPathSelectionParameter.AfterValueChanged += OnIfPathSelection_ValueChanged;
            IoUtils.InputPort.AfterValueChanged += OnIfPathSelection_ValueChanged;

        }

        protected override void DisconnectEvents()
        {
            // Normally we'd do the "if not null..." afterwards just to be safe. If they're null, it'd be
            // a serious red flag that our event registration/deregistration was screwed up.
            // But it seems like there are cases where this happens. So I'll check instead of giving
            // developers an Argument Exception.
            base.DisconnectEvents();

            // Each handler is removed from the same source it was added to in ConnectEvents, so
            // repeated connect/disconnect cycles leave no duplicate subscriptions.
            var SPEC_AdcDitherState = _dataDictionary.SafeGet<IBooleanParameter>("SPEC_AdcDitherState");
            var SPEC_AdcDitherAuto = _dataDictionary.SafeGet<IBooleanParameter>("SPEC_AdcDitherAuto");

            if (SPEC_AdcDitherState != null)
                SPEC_AdcDitherState.AfterValueChanged -= OnADCDitherChanged;

            if (SPEC_AdcDitherAuto != null)
                SPEC_AdcDitherAuto.AfterValueChanged -= OnADCDitherChanged;

            var SPEC_IFGainState = _dataDictionary.SafeGet<IEnumParameter>("SPEC_IFGainState");
            var SPEC_IFGainAuto = _dataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");

            if (SPEC_IFGainState != null)
                SPEC_IFGainState.AfterValueChanged -= OnIFGainChanged;

            if (SPEC_IFGainAuto != null)
                SPEC_IFGainAuto.AfterValueChanged -= OnIFGainChanged;

            var SPEC_IFFilterShape = _dataDictionary.SafeGet<IEnumParameter>("SPEC_IFFilterShape");
            SPEC_IFFilterShape.AfterValueChanged -= OnIfFilterShapeChanged;
            IoUtils.InputPort.AfterValueChanged -= OnIfFilterShapeChanged;

            var iFPathSelectionParameter = _dataDictionary.SafeGet<IEnumParameter>("IFPathSelection");
            iFPathSelectionParameter.AfterValueChanged -= OnIfPathSelection_ValueChanged;
            IoUtils.InputPort.AfterValueChanged -= OnIfPathSelection_ValueChanged;
        }

        /// <summary>
        /// Ignores sender and args; the queued delegate re-reads the state from the dictionary when
        /// it runs, so changes to the state flag and to the auto flag produce the same update.
        /// </summary>
        private void OnADCDitherChanged(object sender, EventArgs e)
        {
            var updateMethod = new System.Windows.Forms.MethodInvoker(() => UpdateADCDitherChanged());
            ControlsHelper.SafeBeginInvoke(this.SoftPanel, updateMethod);
        }

        /// <summary>
        /// The readback follows SPEC_AdcDitherState only, so it shows On or Off whatever the auto
        /// setting is.
        /// </summary>
        private void UpdateADCDitherChanged()
        {
            var adcDither = _dataDictionary.SafeGet<IBooleanParameter>("SPEC_AdcDitherState");

            if (adcDither.Value)
            {
                _AdcDither.Readback1 = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.On;
            }
            else
            {
                _AdcDither.Readback1 = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Off;
            }
        }

        private void OnIFGainChanged(object sender, EventArgs e)
        {
            var updateMethod = new System.Windows.Forms.MethodInvoker(() => UpdateIFGainChanged());
            ControlsHelper.SafeBeginInvoke(this.SoftPanel, updateMethod);
        }

        private void UpdateIFGainChanged()
        {
            // Reads SPEC_IFGainState, not the IFGainAuto flag, and shows its formatted text as the
            // key's readback.
            var ifGainAuto = _dataDictionary.SafeGet<IEnumParameter>("SPEC_IFGainState");
            _IFGain.Readback1 = ifGainAuto.FormattedValue;
        }

        private void OnIfFilterShapeChanged(object sender, EventArgs e)
        {
            var updateMethod = new System.Windows.Forms.MethodInvoker(() => UpdateIFFilterShape());
            ControlsHelper.SafeBeginInvoke(this.SoftPanel, updateMethod);
        }

        /// <summary>
        /// Runs both directly from the constructor and later through OnIfFilterShapeChanged; it
        /// copies the filter shape's display text onto the Filter Type branch key.
        /// </summary>
        private void UpdateIFFilterShape()
        {
            var ifFilterShape = _dataDictionary.SafeGet<IEnumParameter>("SPEC_IFFilterShape");
            _FilterType.IndirectText = ifFilterShape.FormattedValue;
        }

        private void OnIfPathSelection_ValueChanged(object sender, EventArgs e)
        {
            var updateMethod = new System.Windows.Forms.MethodInvoker(() => UpdateIFPathSelection());
            ControlsHelper.SafeBeginInvoke(this.SoftPanel, updateMethod);
        }

        /// <summary>
        /// If the channel filter is available, both keys are shown and enabled only while the
        /// channel filter is active. For example, if it is available but inactive, the keys are
        /// visible but disabled, and a click reaches OnFilterAlphaDisabledClick. If it is
        /// unavailable, both keys are hidden and their Enabled flags keep their previous values.
        /// </summary>
        private void UpdateIFPathSelection()
        {
            bool isChanFilterBwAvail = FilterUtilities.IsBbiqOrChanFilterAvailInRF(_dataDictionary);

            if (isChanFilterBwAvail)
            {
                _ChannelFilterBw.Visible = true;
                _FilterAlpha.Visible = true;


                // we need to look at the actual PreFftBwParm or the actual validated, set value.
                IFrequencyParameter preFftBw = _dataDictionary.SafeGet<IFrequencyParameter>("SPEC_Pre-FFT BW");
                // Uses m_data, the constructor's dictionary, together with the current pre-FFT
                // bandwidth parameter to decide whether the channel filter is active.
                bool preFftBwIsActive = IFPathStateHelpers.IsChannelFilterActive(m_data, preFftBw);

                _ChannelFilterBw.Enabled = preFftBwIsActive;
                _FilterAlpha.Enabled = preFftBwIsActive;
            }
            else
            {
                _ChannelFilterBw.Visible = false;
                _FilterAlpha.Visible = false;
            }
        }
    }
}
