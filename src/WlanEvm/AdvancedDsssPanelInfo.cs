/*
 * Builds the Advanced soft-key panel for DSSS demodulation settings and keeps its readbacks in
 * step with the data dictionary. The constructor creates nine keys, binds most of them to named
 * dictionary parameters, and caches three parameters that the handlers read. ConnectEvents and
 * DisconnectEvents attach and detach the same three handlers on parameter AfterValueChanged
 * events, so the two must stay mirrored. The same handlers are also added to ActiveContext, and
 * because each one reads current parameter values rather than event data, the Descramble, IF Gain
 * and phase-noise readbacks show current state whenever they run.
 */
using Agilent.SA.Application;
using Agilent.SA.Measurements;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Utils;
using Agilent.SA.AppCommon;
using Agilent.SA.DigTech.Foundation;
using Agilent.SA.ApplicationControlService;
using Agilent.SA.Data.Predefined;

namespace Agilent.SA.Measurements.WlanEvm
{
    /// <summary>
    /// Soft panel whose keys are the protected fields below; the private fields are parameters read
    /// by the readback handlers.
    /// </summary>
    class AdvancedDsssPanelInfo: SoftPanelInfo
	{
        #region fields

        protected IActiveFunctionSoftKeyInfo m_ChipRateBtn;
        protected IActiveFunctionSoftKeyInfo m_ClockAdjustBtn;
        protected IActiveFunctionSoftKeyInfo m_EqualizerLenBtn;
        protected IBranchSoftKeyInfo m_DescrambleBtn;
        protected IRotarySoftKeyInfo m_TrackPhaseBtn;
        protected IRotarySoftKeyInfo m_IqNormalizeBtn;
        protected IRotarySoftKeyInfo m_SpecInvBtn;
        protected IAutoOneOfNSoftKeyInfo m_IFGainBtn;
        protected IOneOfNBranchSoftKeyInfo m_PhNoiseOptButton;

        /// <summary>
        /// Cached by InitDataObjects. Only m_Descramble is null-tested before use; the other two
        /// are subscribed and read directly.
        /// </summary>
        private IEnumParameter m_Descramble;
        private IIntParameter _phNoiseOpt;
        private IRelativeAmplitudeParameter m_ifGainValue;
        #endregion fields

        #region constructors
        public AdvancedDsssPanelInfo(IDataDictionary dd)
            : base(dd)
        {
            Name = "AdvancedDsssPanelInfo";
            Title = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.AdvancedTitle;
            HelpContext = 46356;
            // Keys must exist before any handler runs, because every handler writes to a key
            // field.
            InitializeSoftkeys();
            InitDataObjects();
            // Added after both init calls, so when these handlers run, the keys and cached
            // parameters they use are already set.
            ActiveContext += OnDescrambleChanged;
            ActiveContext += OnIfGainChanged;
            ActiveContext += UpdatePhaseReadback;

        }
        #endregion constructors


        #region member functions

        //
        // Initialize SoftKeys for this panel. 
        //
        private void InitializeSoftkeys()
        {
            // The field is still null here, so only its declared type can matter to the factory;
            // the same pattern repeats for every key below.
            m_ChipRateBtn = SoftKeyInfoFactory.CreateInstance(m_ChipRateBtn);
            m_ChipRateBtn.ButtonStyle = ActiveFunctionStyle.Drop;
            m_ChipRateBtn.HelpContext = 46370;
            m_ChipRateBtn.LabelText1 = "Chip Rate";
            m_ChipRateBtn.Name = "m_ChipRateBtn";
            m_ChipRateBtn.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>(NameStrings.ChipRate);
            m_ChipRateBtn.Enabled = true;
            m_ChipRateBtn.UserEnabled = true;
            m_ChipRateBtn.Enabled = true;

            m_ClockAdjustBtn = SoftKeyInfoFactory.CreateInstance(m_ClockAdjustBtn);
            m_ClockAdjustBtn.ButtonStyle = ActiveFunctionStyle.Drop;
            m_ClockAdjustBtn.HelpContext = 46371;
            m_ClockAdjustBtn.LabelText1 = "Clock Adjust";
            m_ClockAdjustBtn.Name = "m_ClockAdjustBtn";
            m_ClockAdjustBtn.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>(NameStrings.ClockAdjust);
            m_ClockAdjustBtn.Enabled = true;
            m_ClockAdjustBtn.UserEnabled = true;
            m_ClockAdjustBtn.Visible = true;

            m_EqualizerLenBtn = SoftKeyInfoFactory.CreateInstance(m_EqualizerLenBtn);
            m_EqualizerLenBtn.ButtonStyle = ActiveFunctionStyle.Binary;
            m_EqualizerLenBtn.LabelText1 = "Equalizer";
            m_EqualizerLenBtn.BinaryLeftText = "On";
            m_EqualizerLenBtn.BinaryRightText = "Off";
            // The as casts leave the binding null if the dictionary entry is of another type. The
            // integer parameter holds the filter length and the boolean drives the On/Off half of
            // the binary key.
            m_EqualizerLenBtn.SelectedDataParameter =
                          _dataDictionary[NameStrings.EqFiltLen] as IIntParameter;
            m_EqualizerLenBtn.SelectedBooleanParameter =
                          _dataDictionary[NameStrings.EqFilterState] as IBooleanParameter;
            m_EqualizerLenBtn.HelpContext = 46372;

            m_DescrambleBtn = SoftKeyInfoFactory.CreateInstance(m_DescrambleBtn);
            m_DescrambleBtn.Name = "m_DescrambleBtn";
            m_DescrambleBtn.LabelText1 = "Descramble";
            m_DescrambleBtn.ButtonStyle = BranchStyle.LegacyBranch;
            // Pressing Descramble opens DescramblePanelInfo; its supplemental text is written by
            // OnDescrambleChanged, not here.
            m_DescrambleBtn.BranchContext = new SoftPanelActivationInfo(typeof(DescramblePanelInfo));
            m_DescrambleBtn.ApplyProperties();
            m_DescrambleBtn.HelpContext = 46373;

            m_TrackPhaseBtn = SoftKeyInfoFactory.CreateInstance(m_TrackPhaseBtn);
            m_TrackPhaseBtn.ButtonStyle = RotaryStyle.Vertical;
            m_TrackPhaseBtn.Enabled = true;
            m_TrackPhaseBtn.LabelText1 = "Track Phase";
            // Each rotary element pairs a label with the value it writes to the TrackPhase boolean
            // parameter.
            m_TrackPhaseBtn.AddElement("On", true);
            m_TrackPhaseBtn.AddElement("Off", false);
            m_TrackPhaseBtn.Name = "m_TrackPhaseBtn";
            m_TrackPhaseBtn.SelectedBooleanParameter =
                _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.TrackPhase);
            m_TrackPhaseBtn.UserEnabled = true;
            m_TrackPhaseBtn.Visible = true;
            m_TrackPhaseBtn.HelpContext = 46374;

            m_IqNormalizeBtn = SoftKeyInfoFactory.CreateInstance(m_IqNormalizeBtn);
            m_IqNormalizeBtn.ButtonStyle = RotaryStyle.Vertical;
            m_IqNormalizeBtn.Enabled = true;
            m_IqNormalizeBtn.LabelText1 = "IQ Normalize";
            m_IqNormalizeBtn.AddElement(ResourceCatalog.SoftpanelResources.On, true);
            m_IqNormalizeBtn.AddElement(ResourceCatalog.SoftpanelResources.Off, false);
            m_IqNormalizeBtn.Name = "m_IqNormalizeBtn";
            m_IqNormalizeBtn.SelectedBooleanParameter =
                _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.IQNormalize);
            m_IqNormalizeBtn.UserEnabled = true;
            m_IqNormalizeBtn.Visible = true;
            m_IqNormalizeBtn.HelpContext = 46364;

            m_SpecInvBtn = SoftKeyInfoFactory.CreateInstance(m_SpecInvBtn);
            m_SpecInvBtn.ButtonStyle = RotaryStyle.Inverted;
            m_SpecInvBtn.LabelText1 = "Spectrum";
            // The labels map to SpectrumType values of the MirrorFreq enum parameter.
            m_SpecInvBtn.AddElement("Normal", SpectrumType.Normal);
            m_SpecInvBtn.AddElement("Invert", SpectrumType.Inverted);
            m_SpecInvBtn.Name = "m_SpecInvBtn";
            m_SpecInvBtn.SelectedEnumParameter =
                _dataDictionary.SafeGet<IEnumParameter>(NameStrings.MirrorFreq);
            m_SpecInvBtn.Visible = true;
            m_SpecInvBtn.HelpContext = 46369;

            m_IFGainBtn = SoftKeyInfoFactory.CreateInstance(m_IFGainBtn);
            m_IFGainBtn.LabelText1 = ResourceCatalog.SoftpanelResources.IfGain;
            m_IFGainBtn.Position = 0;
            m_IFGainBtn.KeyState = SoftKeyStates.Normal;
            // The literal "IFGainAuto" is also looked up in ConnectEvents, DisconnectEvents and
            // OnIfGainChanged; all four must match.
            m_IFGainBtn.SelectedBooleanParameter =
                _dataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
            // Availability is read once at construction; the key's visibility is not updated later
            // in this class.
            m_IFGainBtn.Visible = IoUtils.IFGainIsAvailable;
            m_IFGainBtn.BranchContext = new SoftPanelActivationInfo(typeof(IFGainPanelInfo));
            m_IFGainBtn.HelpContext = 46367;

            //add phase noise opt button
            m_PhNoiseOptButton = SoftKeyInfoFactory.CreateInstance(m_PhNoiseOptButton);
            m_PhNoiseOptButton.ButtonStyle = OneOfNBranchStyle.Vertical;
            m_PhNoiseOptButton.HelpContext = 46439;
            m_PhNoiseOptButton.LabelText1 = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.PhaseNoiseOptionTitle;
            m_PhNoiseOptButton.Name = "m_PhNoiseOptButton";
            m_PhNoiseOptButton.BranchContext = new SoftPanelActivationInfo(typeof(PhNoiseOptPanelInfo));
            m_PhNoiseOptButton.UserEnabled = true;
            m_PhNoiseOptButton.Enabled = true;
            // Visibility is fixed at construction, as with the IF Gain key.
            m_PhNoiseOptButton.Visible = LOModeUtilities.PhaseNoiseOptimizationIsAvailable;

            // Keys are added in this order, which differs from creation order: IQ Normalize is
            // added before Track Phase.
            Add(m_ChipRateBtn);
            Add(m_ClockAdjustBtn);
            Add(m_EqualizerLenBtn);
            Add(m_DescrambleBtn);
            Add(m_IqNormalizeBtn);
            Add(m_TrackPhaseBtn);
            Add(m_IFGainBtn);
            Add(m_SpecInvBtn);
            Add(m_PhNoiseOptButton);
        }

        private void InitDataObjects()
        {
            m_Descramble = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.Descramble);
            // This literal must match the one in UpdatePhaseReadback, which looks the parameter up
            // again by name.
            _phNoiseOpt = _dataDictionary.SafeGet<IIntParameter>("Phase Noise Opt");
            m_ifGainValue = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.IfGainValue);
        }

        /// <summary>
        /// Connect Panel to events
        /// </summary>
        protected override void ConnectEvents()
        {
            // Base wiring runs first, then this panel adds its own parameter subscriptions.
            base.ConnectEvents();
            if (m_Descramble != null)
            {
                m_Descramble.AfterValueChanged += OnDescrambleChanged;
            }
            // The IF gain parameters are looked up on each call rather than cached, and each is
            // subscribed only if found.
            IBooleanParameter ifGainAuto = _dataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
            if (ifGainAuto != null)
            {
                ifGainAuto.AfterValueChanged += OnIfGainChanged;
            }

            IEnumParameter ifGainLevel = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.IfGainLevel);
            if (ifGainLevel != null)
            {
                ifGainLevel.AfterValueChanged += OnIfGainChanged;
            }

            _phNoiseOpt.AfterValueChanged += UpdatePhaseReadback;
            
            // A change in the measured gain value also reruns OnIfGainChanged, so the Auto
            // readback tracks the current formatted gain.
            m_ifGainValue.AfterValueChanged += OnIfGainChanged;


        }

        //
        // This method disconnects any code delegates from being fired by events. By calling this
        // method a client of this panel can get rid of any strong references to any data object.
        //
        protected override void DisconnectEvents()
        {
            // Removes exactly the handlers ConnectEvents added, in the same order and with the
            // same lookups; any new subscription above needs a matching removal here.
            base.DisconnectEvents();
            if (m_Descramble != null)
            {
                m_Descramble.AfterValueChanged -= OnDescrambleChanged;
            }
            IBooleanParameter ifGainAuto = _dataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
            if (ifGainAuto != null)
            {
                ifGainAuto.AfterValueChanged -= OnIfGainChanged;
            }
            IEnumParameter ifGainLevel = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.IfGainLevel);
            if (ifGainLevel != null)
            {
                ifGainLevel.AfterValueChanged -= OnIfGainChanged;
            }
            _phNoiseOpt.AfterValueChanged -= UpdatePhaseReadback;
            m_ifGainValue.AfterValueChanged -= OnIfGainChanged;
        }

        /// <summary>
        /// Writes the Descramble key's supplemental text from the current DescrType value; an
        /// unlisted value falls back to "All", and a missing parameter leaves the text unchanged.
        /// </summary>
        protected void OnDescrambleChanged(object sender, System.EventArgs e)
        {
            if (m_Descramble == null)
            {
                return;
            }
            switch ((DescrType)m_Descramble.Value)
            {
                case DescrType.All:
                    m_DescrambleBtn.SupplementalText = "All";
                    break;

                case DescrType.None:
                    m_DescrambleBtn.SupplementalText = "None";
                    break;

                case DescrType.PreambleOnly:
                    m_DescrambleBtn.SupplementalText = "Preamble";
                    break;

                case DescrType.PreambleAndHeader:
                    m_DescrambleBtn.SupplementalText = "Pre. &&Header";
                    break;

                default:
                    m_DescrambleBtn.SupplementalText = "All";
                    break;
            }
        }
       
        private delegate void ifGainDelegate(bool isAuto, bool isHighGain);
        /// <summary>
        /// Needs both the auto flag and the level parameters, and returns without change if either
        /// is missing. The readback follows the level only: Auto shows m_ifGainValue formatted,
        /// HighGain and LowGain show fixed text, and any other level leaves Readback1 as it was.
        /// </summary>
        private void OnIfGainChanged(object sender, System.EventArgs e)
        {
            IBooleanParameter ifGainAuto = _dataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
            IEnumParameter ifGainLevel = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.IfGainLevel);
            if (ifGainAuto == null || ifGainLevel == null)
            {
                return;
            }
            bool isAuto = ifGainAuto.Value;
            // The level is cast and compared up to three times; each branch writes the same
            // Readback1 field.
            if ((IfGainState)ifGainLevel.Value == IfGainState.Auto)
            {
                m_IFGainBtn.Readback1 = m_ifGainValue.FormattedValue;
            }
            else if ((IfGainState)ifGainLevel.Value == IfGainState.HighGain)
            {
                m_IFGainBtn.Readback1 = "High Gain";
            }
            else if ((IfGainState)ifGainLevel.Value == IfGainState.LowGain)
            {
                m_IFGainBtn.Readback1 = "Low Gain";
            }
        }

        /// <summary>
        /// Updates the phase noise optimization readback.
        /// </summary>
        private void UpdatePhaseReadback(object sender, System.EventArgs args)
        {
            // Looks the parameter up again by name instead of using _phNoiseOpt; the value is read
            // directly, so the entry must exist when this runs.
            IIntParameter phaseNoiseOpt = _dataDictionary.SafeGet<IIntParameter>("Phase Noise Opt");
            string readback;
            // Maps the integer option to label text: 2 gives "Wide-offset", 3 gives "Fast Tuning",
            // and 1 or any other value, such as 0 or 5, gives "Close-in".
            switch (phaseNoiseOpt.Value)
            {
                case 1:
                    readback = "Close-in";
                    break;
                case 2:
                    readback = "Wide-offset";
                    break;
                case 3:
                    readback = "Fast Tuning";
                    break;
                default:
                    readback = "Close-in";
                    break;
            }
            m_PhNoiseOptButton.Readback1 = readback;
        }

        #endregion member functions
	}
}
