/*
 * Builds the Advanced panel for spectral flatness: a Symbol Timing Adjust key, Sync Training Seq
 * and Spectrum rotary keys, an IF Gain key that branches to IFGainPanelInfo, and a Phase Noise
 * Optimization key that branches to its own panel. The constructor creates the keys, assigns help
 * IDs and registers them, in that order. It then runs the radio-standard handler once so Sync
 * Training starts with the right enabled state. ConnectEvents and DisconnectEvents attach and
 * detach matching parameter handlers, so the IF gain readback, phase noise readback and Sync
 * Training state follow their parameters. Activation also refreshes both readbacks.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.MeasurementsCommon;
using Agilent.SA.Types;
using Keysight.SA.Data;
using System;
using System.Resources;
using System.Windows.Controls;
using Agilent.SA.Utils;
using System.Windows.Forms;
using Agilent.SA.Common;
using static Agilent.SA.Measurements.WLAN.VsaWlanMeasurementInfo;

namespace Agilent.SA.Measurements.SpectralFlatness
{
    /// <summary>
    /// SpectralFlatnessAdvanced PanelInfo object
    /// Add method for initializing the SpectralFlatness soft keys and help context
    /// Add CreateKeys and AddKeys method for better support on registering soft keys
    /// for the applicaiton, so that you can override there methods easily to make 
    /// change.
    /// </summary>
    internal class SpectralFlatnessAdvancedPanelInfo : SoftPanelInfo
    {
        #region Member variables
        /// <summary>
        /// It is for key VSA_UI_8919_Symbol_Timing_Adjust_2011090702254 
        /// for handling the event
        /// </summary>
        protected IActiveFunctionSoftKeyInfo _SymbolTimingAdjust;

        /// <summary>
        /// It is for key VSA_UI_8921_Sync_Training_Sequence_201110261020131659_2011102710203583 
        /// for handling the event
        /// </summary>
        protected IRotarySoftKeyInfo _SyncTraining;

        /// <summary>
        /// It is for key VSA_UI_8928_Spectrum_20131120074830700_2013112008125010 
        /// for handling the event
        /// </summary>
        protected IRotarySoftKeyInfo _Spectrum;

        /// <summary>
        /// Shows IF gain as a readback plus an auto indicator, and branches to IFGainPanelInfo for
        /// the actual choice. ChangeIfGain keeps its text and Auto flag current.
        /// </summary>
        protected IAutoOneOfNSoftKeyInfo m_IFGainBtn;
        protected IOneOfNBranchSoftKeyInfo m_PhNoiseOptButton;
        /// <summary>
        /// Held only to attach and detach UpdatePhaseReadback. The readback method itself looks the
        /// parameter up again by name.
        /// </summary>
        private IIntParameter _phNoiseOpt;
        private IEnumParameter m_radioStd;
        /// <summary>
        /// Kept in a field so the constructor can call the handler directly and the connect and
        /// disconnect methods add and remove the same delegate.
        /// </summary>
        private EventHandler m_radioStdChanged;
        #endregion

        #region Constructors

        /// <summary> SpectralFlatnessAdvancedPanelInfo.
        /// 
        /// SpectralFlatnessAdvancedPanelInfo.
        /// 
        /// </summary>
        /// <param name="data"> Idata.
        /// 
        /// </param>
        public SpectralFlatnessAdvancedPanelInfo(IDataDictionary data, object[] args) :
            base(data, args)
        {
            this.Name = "Advanced";
            this.Title = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Advanced);
            this.HelpContext = _helpIdOtherOffset + 20;
            ResourceManager res = new ResourceManager(typeof(SpectralFlatnessAdvancedPanelInfo));
            m_radioStd = data.SafeGet<IEnumParameter>("WLANRadioStd");
            m_radioStdChanged = this.OnRadioStdChanged;
            _phNoiseOpt = _dataDictionary.SafeGet<IIntParameter>("Phase Noise Opt");
            // CreateKeys must come before InitializeHelpID and AddKeys, because both dereference
            // the key fields. InitializeHelpID does so without null checks.
            this.CreateKeys(res);
            this.InitializeHelpID();
            this.AddKeys();
            // Applies the current radio standard once, with null event args, so Sync Training has
            // the right enabled state before any change event arrives.
            this.m_radioStdChanged.Invoke(this, null);
            // Each activation refreshes the IF gain readback and Auto flag, and the phase noise
            // readback, from the current parameter values.
            ActiveContext += OnIfGainChanged;
            ActiveContext += UpdatePhaseReadback;
        }
        #endregion


        #region Public Methods
        #endregion

        #region Protected Methods

        /// <summary>
        /// CreateKeys method is provided for creating or initializing the SpectralFlatness 
        /// soft keys.  In this method, each Softkey should be created one by one.
        /// SymbolTimingAdjustVal parameter is found form IDataDictionary 
        /// and assigned to SymbolTimingAdjust Key.
        /// 
        /// </summary>
        /// <param name="resMgr"> A resource manager for getting the text of button label.</param>
        /// 
        protected void CreateKeys(ResourceManager resMgr)
        {
            // 8919_Symbol_Timing_Adjust_2011090702254
            _SymbolTimingAdjust = SoftKeyInfoFactory.CreateInstance<IActiveFunctionSoftKeyInfo>(_SymbolTimingAdjust);
            _SymbolTimingAdjust.ButtonStyle = ActiveFunctionStyle.ActiveFunction;
            _SymbolTimingAdjust.Enabled = true;
            _SymbolTimingAdjust.LabelText1 = "Symbol Timing";
            _SymbolTimingAdjust.LabelText2 = "Adjust";
            _SymbolTimingAdjust.Name = "SymbolTimingAdjust";
            // The key edits the TimeAdj double parameter directly.
            _SymbolTimingAdjust.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.TimeAdj);

            // 8921_Sync_Training_Sequence
            _SyncTraining = SoftKeyInfoFactory.CreateInstance<IRotarySoftKeyInfo>(_SyncTraining);
            _SyncTraining.ButtonStyle = RotaryStyle.RotaryStyle2;
            _SyncTraining.Enabled = true;
            _SyncTraining.LabelText1 = "Sync";
            _SyncTraining.LabelText2 = "Training Seq";
            _SyncTraining.Name = "Synchronize trainning";
            // Bound to the sync sequence enum. The two elements below map the Short and Long
            // labels to SyncTraininType values. OnRadioStdChanged later enables or disables this
            // key.
            _SyncTraining.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.SycnSequence);
            _SyncTraining.AddElement("Short", SyncTraininType.Short);
            _SyncTraining.AddElement("Long", SyncTraininType.Long);
            _SyncTraining.UserEnabled = true;

            _Spectrum = SoftKeyInfoFactory.CreateInstance<IRotarySoftKeyInfo>(_Spectrum);
            _Spectrum.ButtonStyle = RotaryStyle.Rotary;
            _Spectrum.Enabled = true;
            _Spectrum.LabelText1 = "Spectrum";
            _Spectrum.Name = "Spectrum";
            // The Normal and Invert labels select the MirrorSpectrum values of the bound enum.
            _Spectrum.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.MirrorSpectrum);
            _Spectrum.AddElement("Normal", MirrorSpectrum.Normal);
            _Spectrum.AddElement("Invert", MirrorSpectrum.Invert);

            m_IFGainBtn = SoftKeyInfoFactory.CreateInstance<IAutoOneOfNSoftKeyInfo>(m_IFGainBtn);
            m_IFGainBtn.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.IfGain);
            m_IFGainBtn.KeyState = SoftKeyStates.Normal;
            // Only the key's auto state is bound here, to IFGainAuto. The High/Low readback is
            // written by ChangeIfGain.
            m_IFGainBtn.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
            // Hidden unless IoUtils.IFGainIsAvailable is true. OnIfGainChanged still updates its
            // readback while it is hidden.
            m_IFGainBtn.Visible = IoUtils.IFGainIsAvailable;
            // Pressing it opens IFGainPanelInfo, whose keys set IFGainAuto (and the IFGain list)
            // and then return to the previous panel.
            m_IFGainBtn.BranchContext = new SoftPanelActivationInfo(typeof(IFGainPanelInfo));

            m_PhNoiseOptButton = SoftKeyInfoFactory.CreateInstance<IOneOfNBranchSoftKeyInfo>(m_PhNoiseOptButton);
            m_PhNoiseOptButton.ButtonStyle = OneOfNBranchStyle.Normal;
            m_PhNoiseOptButton.HelpContext = _helpIdOtherOffset + 49;
            m_PhNoiseOptButton.LabelText1 = SoftpanelResources.PhNoiseOptTitle;
            m_PhNoiseOptButton.Name = "m_PhNoiseOptButton";
            // The same help ID, 49 above the base offset, is passed for all five help arguments of
            // the branch target.
            m_PhNoiseOptButton.BranchContext = new SoftPanelActivationInfo(typeof(PhNoiseOptPanelInfo)
                                                                       , _helpIdOtherOffset + 49,
                                                                       _helpIdOtherOffset + 49,
                                                                       _helpIdOtherOffset + 49,
                                                                       _helpIdOtherOffset + 49,
                                                                       _helpIdOtherOffset + 49);
            m_PhNoiseOptButton.UserEnabled = true;
            m_PhNoiseOptButton.Enabled = true;
            // Shown only when LOModeUtilities reports phase noise optimization as available.
            m_PhNoiseOptButton.Visible = LOModeUtilities.PhaseNoiseOptimizationIsAvailable;
        }

        protected void InitializeHelpID()
        {
            // IF Gain uses offset +21, the same value IFGainPanelInfo assigns to its own panel
            // help.
            m_IFGainBtn.HelpContext = _helpIdOtherOffset + 21;
            _SymbolTimingAdjust.HelpContext = _helpIdOtherOffset + 24;
            _SyncTraining.HelpContext = _helpIdOtherOffset + 25;
            _Spectrum.HelpContext = _helpIdOtherOffset + 26;
        }

        /// <summary>
        /// AddKeys method is provided for registering the keys to the PanelInfo 
        /// object.  
        /// </summary>
        protected void AddKeys()
        {
            // The order of the Add calls sets the key order: IF Gain, Symbol Timing, Sync
            // Training, a blank slot, Phase Noise Opt, then Spectrum.
            if (m_IFGainBtn != null)
                this.Add(m_IFGainBtn);
            if (_SymbolTimingAdjust != null)
                this.Add(_SymbolTimingAdjust);
            if (_SyncTraining != null)
                this.Add(_SyncTraining);
            this.AddBlankKey();
            this.Add(m_PhNoiseOptButton);
            if (_Spectrum != null)
                this.Add(_Spectrum);
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            // A radio standard change re-runs OnRadioStdChanged to enable or disable Sync
            // Training.
            m_radioStd.AfterValueChanged += this.m_radioStdChanged;
            IBooleanParameter ifGainAutoPara = _dataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
            // IFGainAuto and IFGain both feed OnIfGainChanged, which rereads both, so a change to
            // either refreshes the whole IF gain display. If SafeGet returns null for either
            // parameter, that subscription is skipped.
            if (ifGainAutoPara != null)
                ifGainAutoPara.AfterValueChanged += this.OnIfGainChanged;
            IBooleanParameter ifGainPara = _dataDictionary.SafeGet<IBooleanParameter>("IFGain");
            if (ifGainPara != null)
                ifGainPara.AfterValueChanged += this.OnIfGainChanged;
            // Pressing Sync Training while it is disabled posts an advisory message.
            _SyncTraining.DisabledClick += this.SyncTrainingDisabledClick;
            _phNoiseOpt.AfterValueChanged += UpdatePhaseReadback;
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            // Mirrors ConnectEvents handler for handler, with the same null checks.
            m_radioStd.AfterValueChanged -= this.m_radioStdChanged;
            IBooleanParameter ifGainAutoPara = _dataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
            if (ifGainAutoPara != null)
                ifGainAutoPara.AfterValueChanged -= this.OnIfGainChanged;
            IBooleanParameter ifGainPara = _dataDictionary.SafeGet<IBooleanParameter>("IFGain");
            if (ifGainPara != null)
                ifGainPara.AfterValueChanged -= this.OnIfGainChanged;
            _SyncTraining.DisabledClick -= SyncTrainingDisabledClick;
            _phNoiseOpt.AfterValueChanged -= UpdatePhaseReadback;
        }

        void SyncTrainingDisabledClick(object sender, EventArgs args)
        {
            IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
            // If no message service is available, the press produces no message.
            if (msgService != null)
                msgService.PostAdvisoryMsg("Sync Training Sequence is not available for current Radio Setting");
        }

        #endregion

        #region Private Methods

        private void OnRadioStdChanged(object sender, EventArgs args)
        {
            // Sync Training is enabled for 802.11p, g, a, ac and ah, and disabled for any other
            // standard value.
            if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.IEEE802_11p ||
                (WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.IEEE802_11g ||
                (WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.IEEE802_11a ||
                (WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.IEEE802_11ac ||
                (WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.IEEE802_11ah)
            {
                _SyncTraining.Enabled = true;
            }
            else
            {
                _SyncTraining.Enabled = false;
            }
        }

        void OnIfGainChanged(object sender, EventArgs e)
        {
            IBooleanParameter ifGainAutoPara = _dataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
            IBooleanParameter ifGainPara = _dataDictionary.SafeGet<IBooleanParameter>("IFGain");
            // Both values are read on every call, whichever parameter fired, so the readback and
            // Auto flag are updated together.
            bool isAuto = ifGainAutoPara.Value;
            bool isHighGain = ifGainPara.Value;
            ChangeIfGain(isAuto, isHighGain);
        }

        private delegate void ifGainDelegate(bool isAuto, bool isHighGain);

        private void ChangeIfGain(bool isAuto, bool isHighGain)
        {
            // The readback reflects only the gain level: true gives "High Gain" and false gives
            // "Low Gain", even while auto is on. The auto state is shown separately through Auto.
            if (isHighGain)
            {
                m_IFGainBtn.Readback1 = "High Gain";
            }
            else
            {
                m_IFGainBtn.Readback1 = "Low Gain";
            }
            if (isAuto)
            {
                m_IFGainBtn.Auto = true;
            }
            else
            {
                m_IFGainBtn.Auto = false;
            }
        }
        
        /// <summary>
        /// Update phase noise optimization readback
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void UpdatePhaseReadback(object sender, EventArgs args)
        {
            string phaseReadback = string.Empty;
            IIntParameter phaseNoiseOptPara = _dataDictionary.SafeGet<IIntParameter>("Phase Noise Opt");
            // Maps the integer setting to its readback: 1 is close-in, 2 is wide offset and 3 is
            // fast tuning. Any other value, such as 0, falls to the default and also shows
            // close-in.
            switch (phaseNoiseOptPara.Value)
            {
                case 1:
                default:
                    phaseReadback = SoftpanelResources.PhNoiseOpt_CloseIn;
                    break;
                case 2:
                    phaseReadback = SoftpanelResources.PhNoiseOpt_WideOffset;
                    break;
                case 3:
                    phaseReadback = SoftpanelResources.PhNoiseOpt_FastTuning;
                    break;
            }
            m_PhNoiseOptButton.Readback1 = phaseReadback;
        }
        #endregion
    }
}
