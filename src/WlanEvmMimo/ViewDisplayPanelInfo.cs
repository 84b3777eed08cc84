/*
 * Builds the View/Display soft-key menu for the MIMO WLAN EVM measurement and keeps it in step
 * with measurement parameters. The constructor creates and lays out twelve view keys, groups them
 * as a one-of-N set whose button data are ViewSelect values, binds that set to the view-select
 * parameter, and hooks both refresh handlers to panel activation. ConnectEvents subscribes those
 * handlers to parameter changes and runs them once; DisconnectEvents removes the same
 * subscriptions. One handler sets which keys are enabled and lit from the FFT SEM flag, MIMO type
 * and selected view; the other enables the User Info key from the radio standard.
 */
using System;
using System.Collections;

using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.AppCommon;
using Agilent.SA.AppResources;
using Agilent.SA.InstInterfaces;
using Agilent.SA.LogicalLicenseInterfaces;
using Agilent.SA.Measurements.WlanEvm;
using Agilent.SA.Measurements.WLANMeasUtil;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.WlanEvmMimo
{
    using Utilities = Agilent.SA.Measurements.WlanEvm.Utilities;
    public class ViewDisplayPanelInfo : Agilent.SA.Application.ViewDisplayPanelInfo
    {
        
        #region Constructor

        public ViewDisplayPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            // These two parameters must be fetched before InitializeComponent, which reads
            // _mimoType.Value and _fftSemEnabled.Value to set the initial Enabled state of the
            // channel matrix and SEM keys; moving these lines later would dereference null.
            _fftSemEnabled = dic.SafeGet<IBooleanParameter>(Agilent.SA.Measurements.WlanEvm.NameStrings.EnableFftSem);
			_mimoType = dic.SafeGet<IEnumParameter>(NameStrings.MimoType);
			InitializeComponent();
            // Runs after InitializeComponent because the handlers below read _viewSelected and
            // m_RadioStd, which are only assigned here.
            InitDataObjects();

            // Both handlers also run when the panel becomes the active context, so key states are
            // refreshed even if parameters changed while it was not connected.
            ActiveContext += OnRadioStdChanged;
            ActiveContext += OnViewStreamChannelChanged;

            // Grouping the keys makes them a one-of-N set; the order here follows the layout order
            // used in InitializeComponent.
            OneOfNInfoList lstOneOfNInfoList = new OneOfNInfoList();

            lstOneOfNInfoList.Add(_iqPolarBtn);
            lstOneOfNInfoList.Add(_freqRespAllBtn);
            lstOneOfNInfoList.Add(_evmVsCarrierAllBtn);
            lstOneOfNInfoList.Add(_evmVsSymbolAllBtn);
            
            lstOneOfNInfoList.Add(_chMatrixBtn);
            lstOneOfNInfoList.Add(_stSummaryBtn);
            lstOneOfNInfoList.Add(_chSummaryBtn);
            lstOneOfNInfoList.Add(_burstInfoBtn);
            
            lstOneOfNInfoList.Add(_eqImplAllBtn);
            lstOneOfNInfoList.Add(_semSpectrumBtn);
            lstOneOfNInfoList.Add(_flatnessBtn);
            lstOneOfNInfoList.Add(_userInfoBtn);

            // Each key carries the ViewSelect value it stands for, so the bound parameter and key
            // are matched through these values rather than through key position.
            _iqPolarBtn.ButtonData = ViewSelect.IQPolar;
            _freqRespAllBtn.ButtonData = ViewSelect.FreqResponseAll;
            _evmVsCarrierAllBtn.ButtonData = ViewSelect.EvmVsCarrierAll;
            _evmVsSymbolAllBtn.ButtonData = ViewSelect.EvmVsSymbolsAll;

            _chMatrixBtn.ButtonData = ViewSelect.ChannelMatrix;
            _chSummaryBtn.ButtonData = ViewSelect.ChannelSummary;
            _stSummaryBtn.ButtonData = ViewSelect.StreamSummary;
            _burstInfoBtn.ButtonData = ViewSelect.BurstInfo;

            _eqImplAllBtn.ButtonData = ViewSelect.EqualizerImpulseAndResponseAll;
            _semSpectrumBtn.ButtonData = ViewSelect.SpectralEmissionMask;
            _flatnessBtn.ButtonData = ViewSelect.SpectralFlatnessAll;
            _userInfoBtn.ButtonData = ViewSelect.UserInfoSummary;

            // The group is bound to the same view-select parameter that InitDataObjects stores in
            // _viewSelected, which the change handler later reads to decide which key is lit.
            lstOneOfNInfoList.BindParameter = _dataDictionary.SafeGet<IEnumParameter>(Agilent.SA.Measurements.WlanEvm.NameStrings.ViewSelect);
            
            if(args[0] != null)
            {
                // The as cast leaves the field null when the argument is some other container
                // type.
                _viewContainer = args[0] as WLANEvmMimoViewContainer;
            }

            OneOfNInfoListCollection.Add(lstOneOfNInfoList);
        }
        #endregion

        #region "Generated Code"
        private IOneOfNSelectionBranchSoftKeyInfo _iqPolarBtn;
        private IOneOfNSelectionSoftKeyInfo _freqRespAllBtn;
        private IOneOfNSelectionSoftKeyInfo _evmVsCarrierAllBtn;
        private IOneOfNSelectionBranchSoftKeyInfo _evmVsSymbolAllBtn;
        private IOneOfNSelectionSoftKeyInfo _chMatrixBtn;
        private IOneOfNSelectionSoftKeyInfo _chSummaryBtn;
        private IOneOfNSelectionSoftKeyInfo _stSummaryBtn;
        private IOneOfNSelectionSoftKeyInfo _burstInfoBtn;
        private IOneOfNSelectionSoftKeyInfo _eqImplAllBtn;
        private IOneOfNSelectionSoftKeyInfo _semSpectrumBtn;
        private IOneOfNSelectionSoftKeyInfo _flatnessBtn;
        private IOneOfNSelectionSoftKeyInfo _userInfoBtn;

        private MeasurementViewContainer _viewContainer = null;

        /// <summary>
        /// Creates every key through the factory, sets labels, styles and help contexts, and adds
        /// them in two pages split by AddPageBreak. The User Info key is added only with the
        /// 802.11ax license, and its visibility also requires the WLAN11axLicense entry of the
        /// platform database.
        /// </summary>
        private void InitializeComponent()
        {
            // soft keys
            _iqPolarBtn = SoftKeyInfoFactory.CreateInstance(_iqPolarBtn);
            _freqRespAllBtn = SoftKeyInfoFactory.CreateInstance(_freqRespAllBtn);
            _evmVsCarrierAllBtn = SoftKeyInfoFactory.CreateInstance(_evmVsCarrierAllBtn);
            _evmVsSymbolAllBtn = SoftKeyInfoFactory.CreateInstance(_evmVsSymbolAllBtn);
            _chMatrixBtn = SoftKeyInfoFactory.CreateInstance(_chMatrixBtn);
            _chSummaryBtn = SoftKeyInfoFactory.CreateInstance(_chSummaryBtn);
            _stSummaryBtn = SoftKeyInfoFactory.CreateInstance(_stSummaryBtn);
            _burstInfoBtn = SoftKeyInfoFactory.CreateInstance(_burstInfoBtn);
            _eqImplAllBtn = SoftKeyInfoFactory.CreateInstance(_eqImplAllBtn);
            _semSpectrumBtn = SoftKeyInfoFactory.CreateInstance(_semSpectrumBtn);
            _flatnessBtn = SoftKeyInfoFactory.CreateInstance(_flatnessBtn);
            _userInfoBtn = SoftKeyInfoFactory.CreateInstance(_userInfoBtn);

            // 
            // _iqPolarBtn
            // 
            _iqPolarBtn.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.FourLines;
            _iqPolarBtn.HelpContext = 58060;
            _iqPolarBtn.LabelText1 = "Stream";
            _iqPolarBtn.LabelText2 = "I/Q Polar";
            _iqPolarBtn.Name = "_iqPolarBtn";
            _iqPolarBtn.BranchContext = new Agilent.SA.Application.SoftPanelActivationInfo(typeof(ViewSettingIQPolarPanelInfo));
            // 
            // _freqRespBtn
            // 
            _freqRespAllBtn.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.ThreeLines;
            _freqRespAllBtn.HelpContext = 0xb551; //46417
            _freqRespAllBtn.LabelText1 = "Frequency";
            _freqRespAllBtn.LabelText2 = "Response";
            _freqRespAllBtn.Name = "_freqRespBtn";
            // 
            // _evmVsCarrierAll
            // 
            _evmVsCarrierAllBtn.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.ThreeLines;
            _evmVsCarrierAllBtn.HelpContext = 46417;
            _evmVsCarrierAllBtn.LabelText1 = "Stream EVM Vs";
            _evmVsCarrierAllBtn.LabelText2 = "Carrier";
            _evmVsCarrierAllBtn.Name = "_evmVsCarrierAllBtn";
            // 
            // _evmVsSymbolAll
            // 
            _evmVsSymbolAllBtn.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.FourLines;
            _evmVsSymbolAllBtn.HelpContext = 46417;
            _evmVsSymbolAllBtn.LabelText1 = "EVM Vs";
            _evmVsSymbolAllBtn.LabelText2 = "Symbol";
            _evmVsSymbolAllBtn.Name = "_evmVsSymbolAllBtn";
            _evmVsSymbolAllBtn.BranchContext = new Agilent.SA.Application.SoftPanelActivationInfo(typeof(ViewSettingEvsPanelInfo));
            // 
            // _chMatrixBtn
            // 
            _chMatrixBtn.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.ThreeLines;
            _chMatrixBtn.HelpContext = 46417;
            _chMatrixBtn.LabelText1 = "Channel";
            _chMatrixBtn.LabelText2 = "Matrix";
            _chMatrixBtn.Name = "_chMatrixBtn";
            if ((WlanMimoType)_mimoType.Value == WlanMimoType.DualChannelLegacy)
            {
                _chMatrixBtn.Enabled = false;
            }
            else
            {
                _chMatrixBtn.Enabled = true;
            }
            // 
            // _chSummaryBtn
            // 
            _chSummaryBtn.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.FourLines;
            _chSummaryBtn.HelpContext = -1;
            _chSummaryBtn.LabelText1 = "Channel";
            _chSummaryBtn.LabelText2 = "Results";
            _chSummaryBtn.LabelText3 = "Summary";
            _chSummaryBtn.Name = "_chSummaryBtn";
            // 
            // _stSummaryBtn
            // 
            _stSummaryBtn.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.FourLines;
            _stSummaryBtn.HelpContext = -1;
            _stSummaryBtn.LabelText1 = "Stream";
            _stSummaryBtn.LabelText2 = "Results";
            _stSummaryBtn.LabelText3 = "Summary";
            _stSummaryBtn.Name = "_stSummaryBtn";
            // 
            // _burstInfoBtn
            // 
            _burstInfoBtn.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.ThreeLines;
            _burstInfoBtn.HelpContext = -1;
            _burstInfoBtn.LabelText1 = "Burst Info &";
            _burstInfoBtn.LabelText2 = "HT-Sig Info";
            _burstInfoBtn.Name = "_burstInfoBtn";
            // 
            // _eqImplAllBtn
            // 
            _eqImplAllBtn.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.FourLines;
            _eqImplAllBtn.HelpContext = 0xb551; //46417
            _eqImplAllBtn.LabelText1 = "Equalizer";
            _eqImplAllBtn.LabelText2 = "Impulse";
            _eqImplAllBtn.LabelText3 = "Response";
            _eqImplAllBtn.Name = "_eqImplAllBtn";
            // 
            // _semSpectrumBtn
            // 
            _semSpectrumBtn.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.TwoLines;
            _semSpectrumBtn.HelpContext = -1;
            _semSpectrumBtn.LabelText1 = "SEM Summary";
            _semSpectrumBtn.Enabled = _fftSemEnabled.Value;
            // 
            // _flatnessBtn
            // 
            _flatnessBtn.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.ThreeLines;
            _flatnessBtn.HelpContext = -1;
            _flatnessBtn.LabelText1 = "Spectral";
            _flatnessBtn.LabelText2 = "Flatness";
            _flatnessBtn.Enabled = true;
            // 
            // _userInfoBtn
            // 
            _userInfoBtn.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.ThreeLines;
            _userInfoBtn.HelpContext = -1;
            _userInfoBtn.LabelText1 = "User Info";
            _userInfoBtn.LabelText2 = "Summary";
            _userInfoBtn.Name = "_userInfoBtn";
            
            Add(_iqPolarBtn);
            Add(_freqRespAllBtn);
            Add(_evmVsCarrierAllBtn);
            Add(_evmVsSymbolAllBtn);
            
            Add(_chMatrixBtn);
            
            AddPageBreak();
            
            Add(_stSummaryBtn);
            Add(_chSummaryBtn);
            Add(_burstInfoBtn);
            
            Add(_eqImplAllBtn);
            Add(_semSpectrumBtn);
            Add(_flatnessBtn);
            
            if (WLANMeasUtilities.CheckWLANLicense(WLANType.Std80211axRx1))
            {
                Add(_userInfoBtn);
            }
            
            // Show the User Info key only when the platform supports 802.11ax and the license is present
            Hashtable platformDatabase = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            bool isRev25 = (bool)platformDatabase["WLAN11axLicense"];
            _userInfoBtn.Visible = isRev25 && WLANMeasUtil.WLANMeasUtilities.CheckWLANLicense(WLANType.Std80211axRx1);

            HelpContext = -1;
            Title = "View/Display";

            _display.InAllPages = true;
        }

        private void InitDataObjects()
        {
            _viewSelected = _dataDictionary.SafeGet<EnumParameter>(Agilent.SA.Measurements.WlanEvm.NameStrings.ViewSelect);
            m_RadioStd = _dataDictionary.SafeGet<EnumParameter>("WLANRadioStd");
        }

        /// <summary>
        /// Subscribes the handlers and then calls both with null arguments so the keys match
        /// current parameter values at once, without waiting for a change event.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            if (m_RadioStd != null)
            {
                // The radio standard parameter is optional in the dictionary, so it is only
                // subscribed when present; the other three are assumed to exist.
                m_RadioStd.AfterValueChanged += OnRadioStdChanged;
            }

            _viewSelected.AfterValueChanged += OnViewStreamChannelChanged;
            _fftSemEnabled.AfterValueChanged += OnViewStreamChannelChanged;
            _mimoType.AfterValueChanged += OnViewStreamChannelChanged;

            OnRadioStdChanged(null, null);
            OnViewStreamChannelChanged(null, null);            
        }

        /// <summary>
        /// Must remove exactly the subscriptions made in ConnectEvents, or handlers would keep
        /// firing on a disconnected panel.
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            if (m_RadioStd != null)
            {
                m_RadioStd.AfterValueChanged -= OnRadioStdChanged;
            }

            _viewSelected.AfterValueChanged -= OnViewStreamChannelChanged;
            _fftSemEnabled.AfterValueChanged -= OnViewStreamChannelChanged;
            _mimoType.AfterValueChanged -= OnViewStreamChannelChanged;

        }

        /// <summary>
        /// Reacts to changes in the selected view, the FFT SEM flag and the MIMO type, and
        /// recomputes enablement and which single key shows as on.
        /// </summary>
        protected void OnViewStreamChannelChanged(object sender, EventArgs e)
        {
            if (_fftSemEnabled.Value)
            {
                _semSpectrumBtn.Enabled = true;
            }
            else
            {
                _semSpectrumBtn.Enabled = false;
                // A disabled SEM key cannot remain the active view, so the view is restored to the
                // parameter's previous value. For example, if SEM is turned off while showing SEM
                // after Frequency Response, the view returns to FreqResponseAll and the switch
                // below lights that key. Only SpectralEmissionMask is checked here, not its
                // zoom-in variant.
                if ((ViewSelect)_viewSelected.Value == ViewSelect.SpectralEmissionMask)
                {
                    _viewSelected.Value = _viewSelected.PreviousValue;
                }
            }

            // Same rule as at construction: channel matrix is unavailable for the dual-channel
            // legacy MIMO type.
            if ((WlanMimoType)_mimoType.Value == WlanMimoType.DualChannelLegacy)
            {
                _chMatrixBtn.Enabled = false;
            }
            else
            {
                _chMatrixBtn.Enabled = true;
            }

            // All keys are cleared first so that at most one is left on after the switch; a view
            // value with no case leaves every key off.
            _iqPolarBtn.KeyState = SoftKeyStates.Off;
            _freqRespAllBtn.KeyState = SoftKeyStates.Off;
            _evmVsCarrierAllBtn.KeyState = SoftKeyStates.Off;
            _evmVsSymbolAllBtn.KeyState = SoftKeyStates.Off;
            _chMatrixBtn.KeyState = SoftKeyStates.Off;
            _chSummaryBtn.KeyState = SoftKeyStates.Off;
            _stSummaryBtn.KeyState = SoftKeyStates.Off;
            _burstInfoBtn.KeyState = SoftKeyStates.Off;
            _eqImplAllBtn.KeyState = SoftKeyStates.Off;
            _semSpectrumBtn.KeyState = SoftKeyStates.Off;
            _flatnessBtn.KeyState = SoftKeyStates.Off;
            _userInfoBtn.KeyState = SoftKeyStates.Off;

            switch ((ViewSelect)_viewSelected.Value)
            {
                case ViewSelect.IQPolar:
                    _iqPolarBtn.KeyState = SoftKeyStates.On;
                    break;
                case ViewSelect.FreqResponseAll:
                    _freqRespAllBtn.KeyState = SoftKeyStates.On;
                    break;
                case ViewSelect.EvmVsCarrierAll:
                    _evmVsCarrierAllBtn.KeyState = SoftKeyStates.On;
                    break;
                case ViewSelect.EvmVsSymbolsAll:
                    _evmVsSymbolAllBtn.KeyState = SoftKeyStates.On;
                    break;
                case ViewSelect.ChannelMatrix:
                    _chMatrixBtn.KeyState = SoftKeyStates.On;
                    break;
                case ViewSelect.ChannelSummary:
                    _chSummaryBtn.KeyState = SoftKeyStates.On;
                    break;
                case ViewSelect.StreamSummary:
                    _stSummaryBtn.KeyState = SoftKeyStates.On;
                    break;
                case ViewSelect.BurstInfo:
                    _burstInfoBtn.KeyState = SoftKeyStates.On;
                    break;
                case ViewSelect.EqualizerImpulseAndResponseAll:
                    _eqImplAllBtn.KeyState = SoftKeyStates.On;
                    break;
                // Several views share one key: both SEM views light the SEM key, and all three
                // flatness views (all, left edge, right edge) light the flatness key.
                case ViewSelect.SpectralEmissionMask:
                case ViewSelect.SpectralEmissionMaskZoomIn:
                    _semSpectrumBtn.KeyState = SoftKeyStates.On;
                    break;
                case ViewSelect.SpectralFlatnessAll:
                case ViewSelect.SpectralFlatnessLeftEdge:
                case ViewSelect.SpectralFlatnessRightEdge:
                    _flatnessBtn.KeyState = SoftKeyStates.On;
                    break;
                case ViewSelect.UserInfoSummary:
                    _userInfoBtn.KeyState = SoftKeyStates.On;
                    break;
            }
        }

        /// <summary>
        /// Enables the User Info key only for the five 802.11ah standards and the five 20 MHz
        /// 802.11ax standards listed; any other standard disables it. This controls Enabled only,
        /// while visibility is fixed in InitializeComponent.
        /// </summary>
        protected void OnRadioStdChanged(object sender, EventArgs e)
        {
            // Without a radio standard parameter the key keeps whatever Enabled state it already
            // has.
            if (m_RadioStd == null)
            {
                return;
            }

            if (((WLANRadioStandard)m_RadioStd.Value == WLANRadioStandard.WLANRadioStandard80211ahTx1Rx1) ||
                ((WLANRadioStandard)m_RadioStd.Value == WLANRadioStandard.WLANRadioStandard80211ahTx1Rx2) ||
                ((WLANRadioStandard)m_RadioStd.Value == WLANRadioStandard.WLANRadioStandard80211ahTx2Rx2) ||
                ((WLANRadioStandard)m_RadioStd.Value == WLANRadioStandard.WLANRadioStandard80211ahTx2Rx3) ||
                ((WLANRadioStandard)m_RadioStd.Value == WLANRadioStandard.WLANRadioStandard80211ahTx3Rx3) ||

                ((WLANRadioStandard)m_RadioStd.Value == WLANRadioStandard.WLANRadioStandard80211axTx1Rx1_20MHz) ||
                ((WLANRadioStandard)m_RadioStd.Value == WLANRadioStandard.WLANRadioStandard80211axTx1Rx2_20MHz) ||
                ((WLANRadioStandard)m_RadioStd.Value == WLANRadioStandard.WLANRadioStandard80211axTx2Rx2_20MHz) ||
                ((WLANRadioStandard)m_RadioStd.Value == WLANRadioStandard.WLANRadioStandard80211axTx2Rx3_20MHz) ||
                ((WLANRadioStandard)m_RadioStd.Value == WLANRadioStandard.WLANRadioStandard80211axTx3Rx3_20MHz))
            {
                _userInfoBtn.Enabled = true;
            }
            else
            {
                _userInfoBtn.Enabled = false;
            }
        }

        /// <summary>
        /// Read in the constructor and in OnViewStreamChannelChanged; both also trigger that
        /// handler when their values change.
        /// </summary>
        private IBooleanParameter _fftSemEnabled;
        private IEnumParameter _mimoType;
        #endregion
    
        #region Private Members
        /// <summary>
        /// Holds the view-select parameter, whose value picks which key is shown as on and may be
        /// reset when SEM is disabled.
        /// </summary>
        private IEnumParameter _viewSelected;
        /// <summary>
        /// May be null when the dictionary has no WLANRadioStd entry; every use checks for that.
        /// </summary>
        private IEnumParameter m_RadioStd;
        #endregion
    }
}
