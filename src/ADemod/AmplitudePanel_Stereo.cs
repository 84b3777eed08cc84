/*
 * Builds the Amplitude soft-key panel for the FM stereo view. It holds reference value, scale per
 * division and reference position keys, one front-end key (RF power range, range for front-end
 * gain, or attenuation) and possibly an internal preamp key, chosen by the hardware features
 * IoUtils reports. The constructor configures the keys, and WindowChanged rebinds the first three
 * to the selected result window's parameters. ConnectEvents subscribes to window, total
 * attenuation and range changes and refreshes the labels at once; DisconnectEvents removes the
 * same handlers. Label updates from parameter events are queued onto ParentControl through
 * SafeBeginInvoke.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Application.ResourceCatalog.files.Common;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using System;
using System.Collections;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.ADemod
{
    class AmplitudePanel_Stereo : SoftPanelInfo
    {
        protected IActiveFunctionSoftKeyInfo _refValue;
        protected IActiveFunctionSoftKeyInfo _scalePDiv;
        protected IBranchSoftKeyInfo _attenuation;
        protected IRotarySoftKeyInfo _refPosition;
        protected IBranchSoftKeyInfo _internalPreamp;
        protected IBranchSoftKeyInfo _rfPowerRange;
        protected IActiveFunctionSoftKeyInfo _rfPowerRangeForFeGain;
        private IDataDictionary m_data;
        /// <summary>
        /// Taken from the first constructor argument; supplies the current result window and the
        /// ResultWindowChanged event.
        /// </summary>
        private FMStereoViewContainer m_vc;
        /// <summary>
        /// Looked up again in both ConnectEvents and DisconnectEvents, and read by the queued
        /// attenuation label update.
        /// </summary>
        private IRelativeAmplitudeParameter m_totalAttenuation;

        public AmplitudePanel_Stereo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            // args must hold an FMStereoViewContainer at index 0, or this cast or index fails
            // before any key is built.
            m_vc = (FMStereoViewContainer)args[0];
            string mName = m_vc.MeasurementName;
            m_data = data;

            Name = "AmplitudePanel";
            Title = SoftpanelResources.AmplitudeTitle;
            HelpContext = 27130;
            _refValue = SoftKeyInfoFactory.CreateInstance(_refValue);
            _refValue.SetMultilineLabels(SoftpanelResources.RefValue);
            // Starts bound to window 1; WindowChanged later switches it to the current window's
            // reference level.
            _refValue.SelectedDataParameter = m_data.SafeGet<INumericParameter>("ReferenceLevel1");
            _refValue.HelpContext = 27131;
            _refValue.Position = 0;

            _attenuation = SoftKeyInfoFactory.CreateInstance(_attenuation);
            _attenuation.ButtonStyle = BranchStyle.Toggle;
            // ExtMixActive is read once here, so this enabled state reflects the input port at
            // construction only; nothing in this class updates it later.
            _attenuation.Enabled = !ExtMixActive;
            _attenuation.SetMultilineLabels(SoftpanelResources.Attenuation);
            _attenuation.KeyState = SoftKeyStates.Latched;
            _attenuation.Name = "_attenuation";
            _attenuation.UserEnabled = false;

            // Hidden whenever front-end gain or RF input power ranging exists, since those
            // instruments get a range key instead.
            _attenuation.Visible = !Agilent.SA.Utils.IoUtils.FeGainAvailable()
             && !Agilent.SA.Utils.IoUtils.RFInputPowerRangingAvailable;

            // The activation handler lets this panel hide buttons on the attenuation subpanel when
            // it opens.
            _attenuation.BranchContext =
               new SoftPanelActivationInfo(
                    typeof(AttenuationPanelInfo),
                   new object[]{ new EventHandler(this.OnAttenOrRangePanelActivated) });
            _attenuation.HelpContext = 3003;

            _rfPowerRange = SoftKeyInfoFactory.CreateInstance(_rfPowerRange);
            _rfPowerRange.ButtonStyle = BranchStyle.BoldSoftBranch;
            _rfPowerRange.SetMultilineLabels(SoftpanelResources.Range);
            // Enabled only when ranging hardware exists and the external mixer is not the active
            // input; its bracketed dBm text comes from UpdateRfPowerRangeKey.
            _rfPowerRange.Enabled = !ExtMixActive && IoUtils.RFInputPowerRangingAvailable;
            _rfPowerRange.KeyState = SoftKeyStates.Latched;
            _rfPowerRange.Name = "_rfPowerRange";
            _rfPowerRange.UserEnabled = false;
            _rfPowerRange.Visible = IoUtils.RFInputPowerRangingAvailable;
            _rfPowerRange.BranchContext =
                new SoftPanelActivationInfo(
                    typeof(RFInputPowerRangePanel),
                    new object[] { new EventHandler(this.OnAttenOrRangePanelActivated) });

            _rfPowerRangeForFeGain = SoftKeyInfoFactory.CreateInstance(_rfPowerRangeForFeGain);
            _rfPowerRangeForFeGain.SetMultilineLabels(SoftpanelResources.Range);
            // Bound straight to RangeInDbm, so the value shows as an active function; this key is
            // added only with auto front-end gain and no RF power ranging.
            _rfPowerRangeForFeGain.SelectedDataParameter = _dataDictionary.SafeGet<IAmplitudeParameter>("RangeInDbm");
            _rfPowerRangeForFeGain.UserEnabled = false;
            _rfPowerRangeForFeGain.Enabled = IoUtils.AutoFeGainAvailable();
            _rfPowerRangeForFeGain.Visible = IoUtils.AutoFeGainAvailable();

            _scalePDiv = SoftKeyInfoFactory.CreateInstance(_scalePDiv);
            _scalePDiv.SetMultilineLabels(SoftpanelResources.ScalePerDiv);
            _scalePDiv.HelpContext = 27133;
            // Positions 0, 2 and 3 are given to the fixed keys; the front-end key added between
            // them gets no position here.
            _scalePDiv.Position = 2;

            _refPosition = SoftKeyInfoFactory.CreateInstance(_refPosition);
            _refPosition.SetMultilineLabels(SoftpanelResources.ReferencePosition);
            // Starts on window 1's reference position; WindowChanged replaces it through
            // SelectedEnumParameter.
            _refPosition.AddElement(_dataDictionary.SafeGet<IEnumParameter>("YReferencePosition1"));
            _refPosition.HelpContext = 27134;
            _refPosition.Position = 3;
            _refPosition.ButtonStyle = RotaryStyle.Momentary;

            _internalPreamp = SoftKeyInfoFactory.CreateInstance(_internalPreamp);
            _internalPreamp.ButtonStyle = BranchStyle.ActiveFunction;
            _internalPreamp.Enabled = !ExtMixActive;
            _internalPreamp.SetMultilineLabels(SoftpanelResources.InternalPreamp1);
            _internalPreamp.KeyState = SoftKeyStates.Latched;
            _internalPreamp.Name = "_internalPreamp";
            _internalPreamp.UserEnabled = true;

            _internalPreamp.Visible = !Agilent.SA.Utils.IoUtils.FeGainAvailable()
                                      && !Agilent.SA.Utils.IoUtils.RFInputPowerRangingAvailable;

            // Unlike the attenuation and range branches, no activation handler is passed to the
            // preamp subpanel.
            _internalPreamp.BranchContext =
               new SoftPanelActivationInfo(
                    typeof(InternalPreAmpPanelInfo));

            _internalPreamp.HelpContext = 3036;

            // Runs after m_data is set, because WindowChanged reads the View parameter from it; it
            // sets visibility and parameter bindings before the keys are added.
            WindowChanged(this, null); //to set visibility
            this.Add(_refValue);

            // Exactly one front-end key is added, and RF power ranging wins over auto front-end
            // gain: with both present only _rfPowerRange appears.
            if (IoUtils.RFInputPowerRangingAvailable)
            {
                this.Add(_rfPowerRange);
            }
            else if (IoUtils.AutoFeGainAvailable())
            {
                this.Add(_rfPowerRangeForFeGain);
            }
            else
            {
                this.Add(_attenuation);
            }
            this.Add(_scalePDiv);
            this.Add(_refPosition);
            // The preamp key is added only when neither auto front-end gain nor RF power ranging
            // is available.
            if (!IoUtils.AutoFeGainAvailable() && !IoUtils.RFInputPowerRangingAvailable)
            {
                this.Add(_internalPreamp);
            }
            ActiveFunction = _refValue;
            // Invoked each time the panel becomes the active context, to refresh state that may
            // have changed while it was hidden.
            ActiveContext = OnActiveContext;
        }

        private void OnActiveContext(object sender, EventArgs e)
        {
            // Instruments with front-end gain or ranging show range text; the rest refresh the
            // attenuation text, but only after ConnectEvents has found TotalAtten.
            if (IoUtils.FeGainAvailable() || IoUtils.RFInputPowerRangingAvailable)
            {
                UpdateRfPowerRangeKey();
            }
            else if (m_totalAttenuation != null)
            {
                OnTotalAttenValueChanged(sender, e);
            }
            UpdateIntPreampKeyState();
            ActiveContextEventArgs cea = e as ActiveContextEventArgs;
            // Only a fresh activation resets the active function to the reference value; returning
            // to a previous panel, or plain EventArgs, keeps the current one.
            if (cea != null && !cea.IsPrevious)
            {
                ActiveFunction = _refValue;
            }
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            m_vc.ResultWindowChanged += WindowChanged;

            // The 'as' cast leaves the field null if the entry is not a relative amplitude
            // parameter, which skips the subscription.
            m_totalAttenuation = _dataDictionary["TotalAtten"] as IRelativeAmplitudeParameter;
            if (m_totalAttenuation != null)
            {
                m_totalAttenuation.AfterValueChanged += OnTotalAttenValueChanged;
                // Called once directly so the label shows the current value without waiting for
                // the first change.
                OnTotalAttenValueChanged(this, EventArgs.Empty);
            }

            var totalRange = _dataDictionary.SafeGet<IAmplitudeParameter>("RangeInDbm");
            if (totalRange != null)
            {
                totalRange.AfterValueChanged += OnRfPowerRangeChanged;
                // Same immediate refresh for the range text.
                OnRfPowerRangeChanged(this, EventArgs.Empty);
            }
        }

        protected override void DisconnectEvents()
        {
            m_vc.ResultWindowChanged -= WindowChanged;
            // The parameter is fetched again rather than using the cached field;
            // base.DisconnectEvents runs last, mirroring ConnectEvents where base runs first.
            m_totalAttenuation = _dataDictionary["TotalAtten"] as IRelativeAmplitudeParameter;
            if (m_totalAttenuation != null)
            {
                m_totalAttenuation.AfterValueChanged -= OnTotalAttenValueChanged;
            }
            var totalRange = _dataDictionary.SafeGet<IAmplitudeParameter>("RangeInDbm");
            if (totalRange != null)
            {
                totalRange.AfterValueChanged -= OnRfPowerRangeChanged;
            }
            base.DisconnectEvents();
        }

        /// <summary>
        /// Builds the bracketed label, e.g. a value of 10 gives "[10 dB]", and copies it to the
        /// BranchButton when the soft key has already been created, so a visible button updates as
        /// well.
        /// </summary>
        private void OnTotalAttenValueChanged(object sender, EventArgs e)
        {
            MethodInvoker mi = new MethodInvoker(() =>
            {
                string val = m_totalAttenuation.Value.ToString();
                _attenuation.IndirectText = "[" + val + " dB]";
                if (_attenuation.SoftKey != null)
                {
                    var softbutton = _attenuation.SoftKey as BranchButton;
                    if (softbutton != null)
                    {
                        softbutton.IndirectText = _attenuation.IndirectText;
                    }
                }
            });
            // Queued asynchronously, so the label changes after this handler returns, on
            // ParentControl's thread.
            ControlsHelper.SafeBeginInvoke(ParentControl, mi);
        }

        private void OnRfPowerRangeChanged(object sender, EventArgs e)
        {
            // Same queuing as the attenuation handler; the range text is recomputed from the
            // dictionary inside the queued call.
            ControlsHelper.SafeBeginInvoke(ParentControl,
                new MethodInvoker(() =>
                    {
                        UpdateRfPowerRangeKey();
                    }));
        }

        private void UpdateRfPowerRangeKey()
        {
            var range = _dataDictionary.SafeGet<IAmplitudeParameter>("RangeInDbm");
            // Math.Round rounds half to even before F0 formatting: -12.6 gives "[-13 dBm]", 2.5
            // gives "[2 dBm]".
            _rfPowerRange.SupplementalText =
                string.Format("[{0} dBm]", string.Format("{0:F0}", Math.Round(range.Value)));
        }

        private void UpdateIntPreampKeyState()
        {
            // Without a dictionary no parameters can be read, so the preamp key is left as it is.
            if (_dataDictionary == null)
            {
                return;
            }

            // Matches the case where the preamp key was added to the panel.
            if (!IoUtils.FeGainAvailable() && !IoUtils.RFInputPowerRangingAvailable)
            {
                UpdateInternalPreampKey();
            }
        }

        private void UpdateInternalPreampKey()
        {
            IBooleanParameter intPreamp = _dataDictionary.SafeGet<IBooleanParameter>("Internal Preamp");
            IEnumParameter intPreampBand = _dataDictionary.SafeGet<IEnumParameter>("Internal Preamp Band");
            IBooleanParameter intPreampState = _dataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State");
            // SingleAttenuator selects the attenuator model; the dual case gates the preamp on the
            // electrical attenuator and preamp presence.
            bool isSingle = (bool)_dataDictionary.SafeGet<Hashtable>("PlatformDatabase")["SingleAttenuator"];

            // If any of the three parameters is missing, neither enable states nor labels change.
            if (intPreamp == null || intPreampBand == null || intPreampState == null)
            {
                return;
            }

            bool isPreampPresent = IsPreampPresent();

            // Dual attenuator with no preamp fitted: both parameters are disabled with a no-preamp
            // message and the key is hidden.
            if (!isSingle && !isPreampPresent)
            {
                intPreamp.Enabled = false;
                intPreampBand.Enabled = false;
                intPreamp.DisabledErrorMessage = ApplicationResourceHelper.GetEnglishMessage(CommonResources.NoPreampPresent);
                intPreampBand.DisabledErrorMessage = ApplicationResourceHelper.GetEnglishMessage(CommonResources.NoPreampPresent);
                _internalPreamp.Visible = false;
            }
            else if (!isSingle)
            {
                intPreamp.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(CommonResources.InvalidMixerProtAttACoupState);
                intPreampBand.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(CommonResources.InvalidMixerProtAttACoupState);
            }
            // The preamp is disabled under the external mixer, or on a dual attenuator with the
            // electrical attenuator on or no preamp; a single attenuator enables it unless the
            // external mixer is active.
            if ((!isSingle && (intPreampState.Value || !isPreampPresent)) || ExtMixActive)
            {
                intPreamp.Enabled = false;
                _internalPreamp.Enabled = false;
            }
            else
            {
                intPreamp.Enabled = true;
                _internalPreamp.Enabled = true;
            }

            // Supplemental text shows Off when the preamp is off, otherwise Low Band or Full Range
            // from the band parameter.
            if (!intPreamp.Value)
            {
                _internalPreamp.SetMultilineSupplemental(SoftpanelResources.Off);
            }
            else if ((intPreampBand.Value).Equals(PreampBand.LowBand))
            {
                _internalPreamp.SetMultilineSupplemental(SoftpanelResources.LowBand);
            }
            else
            {
                _internalPreamp.SetMultilineSupplemental(SoftpanelResources.FullRange);
            }
        }

        /// <summary>
        /// A preamp counts as present only if PlatformDatabase has a PreampMaxFreq entry that is
        /// non-zero; a missing dictionary, table or key all give false.
        /// </summary>
        private bool IsPreampPresent()
        {
            bool ret = false;
            if (_dataDictionary != null)
            {
                Hashtable platHash = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
                if (platHash != null && platHash.Contains("PreampMaxFreq"))
                {
                    // The entry must be a boxed double for this unboxing cast.
                    double preampMaxFreq = (double)platHash["PreampMaxFreq"];
                    if (preampMaxFreq == 0.0)
                    {
                        ret = false;
                    }
                    else
                    {
                        ret = true;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Spectrogram and Waterfall views hide the three scale keys whatever window is selected.
        /// </summary>
        private void WindowChanged(object sender, EventArgs e)
        {
            if (m_data.SafeGet<IEnumParameter>("View").Value.Equals(ADemodViews_Stereo.Spectrogram)
                || m_data.SafeGet<IEnumParameter>("View").Value.Equals(ADemodViews_Stereo.Waterfall))
            {
                _refValue.Visible = false;
                _scalePDiv.Visible = false;
                _refPosition.Visible = false;
                return;
            }
            int relWdw = m_vc.CurrentWindow;
            // Windows below 4 bind by index, e.g. window 2 uses ReferenceLevel2, YScalePerDiv2 and
            // YReferencePosition2; other windows hide the keys.
            if (relWdw < 4)
            {
                _refValue.SelectedDataParameter = m_data.SafeGet<INumericParameter>("ReferenceLevel" + relWdw.ToString());
                _scalePDiv.SelectedDataParameter = m_data.SafeGet<INumericParameter>("YScalePerDiv" + relWdw.ToString());
                _refPosition.SelectedEnumParameter = m_data.SafeGet<IEnumParameter>("YReferencePosition" + relWdw.ToString());
                _refValue.Visible = true;
                _scalePDiv.Visible = true;
                _refPosition.Visible = true;
                return;
            }
            _refValue.Visible = false;
            _scalePDiv.Visible = false;
            _refPosition.Visible = false;
        }

        /// <summary>
        /// The sender is the subpanel that just opened, either the range panel or the attenuation
        /// panel; each branch matches one type.
        /// </summary>
        private void OnAttenOrRangePanelActivated(object sender, EventArgs ea)
        {
            IRFInputPowerAutoRangingPanelInfo presentRFRangePanel = sender as IRFInputPowerAutoRangingPanelInfo;
            if (presentRFRangePanel != null)
            {
                // Adjust buttons are hidden only when IsAutoRangingEquipped exists and is false; a
                // missing parameter leaves them as they are.
                var e816xPresent = _dataDictionary.SafeGet<IBooleanParameter>("IsAutoRangingEquipped");
                if (e816xPresent != null)
                {
                    if (!e816xPresent.Value)
                    {
                        presentRFRangePanel.AdjustAttenBtn.Visible = false;
                        presentRFRangePanel.PreAdjustAttenBtn.Visible = false;
                    }
                }
            }
            AttenuationPanelInfo presentatt = sender as AttenuationPanelInfo;
            if (presentatt != null)
            {
                // The maximum mixer level button is always hidden and disabled on the attenuation
                // subpanel opened from here.
                presentatt.MaxMixerLvlBtn.Visible = false;
                presentatt.MaxMixerLvlBtn.Enabled = false;
                var e816xPresent = _dataDictionary.SafeGet<IBooleanParameter>("IsAutoRangingEquipped");
                if (e816xPresent != null)
                {
                    if (!e816xPresent.Value)
                    {
                        presentatt.AdjustAttenBtn.Visible = false;
                        presentatt.PreAdjustAttenBtn.Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// True only when the input port is BBIQ and the supported inputs report BBIQ support; a
        /// missing port parameter gives false.
        /// </summary>
        public bool BbiqActive
        {
            get
            {
                bool bbiqActive;
                SupportedInputParameter spInputs = _dataDictionary.SafeGet<SupportedInputParameter>("SupportedInputs");
                IEnumParameter inputParameter = _dataDictionary.SafeGet<IEnumParameter>("Input Port");
                if (inputParameter != null && (SignalInput)inputParameter.Value == SignalInput.BBIQ)
                {
                    bbiqActive = spInputs.SupportsBBIQ;
                }
                else
                {
                    bbiqActive = false;
                }
                return bbiqActive;
            }
        }

        /// <summary>
        /// Same test for the external mixer input; it drives the enabled state of the attenuation,
        /// range and preamp keys.
        /// </summary>
        public bool ExtMixActive
        {
            get
            {
                bool extMixActive;
                SupportedInputParameter spInputs = _dataDictionary.SafeGet<SupportedInputParameter>("SupportedInputs");
                IEnumParameter inputParameter = _dataDictionary.SafeGet<IEnumParameter>("Input Port");
                if (inputParameter != null && (SignalInput)inputParameter.Value == SignalInput.EXTERNAL_MIXER)
                {
                    extMixActive = spInputs.SupportsExtMixer;
                }
                else
                {
                    extMixActive = false;
                }
                return extMixActive;
            }
        }
    }
}
