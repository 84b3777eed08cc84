/*
 * Builds the channel power Meas Setup soft panel and keeps its key readbacks in step with
 * measurement parameters in the shared data dictionary. The constructor creates and styles the
 * keys, binds them to parameters, adds them to the panel in display order, and then seeds every
 * readback by calling the change handlers once. ConnectEvents and DisconnectEvents subscribe and
 * unsubscribe those same handlers on the same dictionary entries, so both lists must be kept in
 * step. Branch keys open sub-panels through activation info, and the preset key acts on the
 * measurement found among the constructor arguments.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Agilent.SA.Types;
using Agilent.SA.Measurements;


namespace Agilent.SA.Measurements.ChannelPower
{
    public class MeasSetupPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Binary-style key whose value is the average count and whose On/Off half is the average
        /// state; both are bound in BindData.
        /// </summary>
        protected IActiveFunctionSoftKeyInfo AverageNumberButton { get; set; }

        protected IRotarySoftKeyInfo AverageModeButton { get; set; }

        protected IActiveFunctionSoftKeyInfo IntegBWButton { get; set; }

        protected IAutoOneOfNSoftKeyInfo PhaseNoiseOptionButton { get; set; }

        protected IAutoOneOfNSoftKeyInfo IfGainButton { get; set; }

        /// <summary>
        /// Branch key whose readback shows either the integration bandwidth label or the RRC
        /// weighting title with its alpha value.
        /// </summary>
        protected IOneOfNBranchSoftKeyInfo MethodButton { get; set; }

        protected IOneOfNBranchSoftKeyInfo LimitsButton { get; set; }

        protected IGreenSoftKeyInfo MeasPresetButton { get; set; }

        protected IOneOfNBranchSoftKeyInfo PsdUnitButton { get; set; }



        /// <summary>
        /// Measurement taken from the constructor arguments and used only by OnMeasPreset; it stays
        /// null if no argument implements IMeasurement.
        /// </summary>
        protected IMeasurement ParentMeas { get; set; }
        
        
        /// <summary>
        /// The args array may mix kinds of objects: EventHandler entries are invoked with this
        /// panel, and IMeasurement entries supply ParentMeas.
        /// </summary>
        public MeasSetupPanelInfo(IDataDictionary data, Object[] args)
            : base(data, args)
        {
            AssertUtil.DebugAssert("MeasSetupPanelInfo", args != null && args.Length > 0);

            // Keys must exist before BindData assigns parameters and branch contexts to them, and
            // before AddSoftkeys places them, so this order is required.
            InitializeSoftKeyInfos();
            BindData();

            AddSoftkeys();

            // Conditionally display this softkey
            PhaseNoiseOptionButton.Visible = Measurements.LOModeUtilities.PhaseNoiseOptimizationIsAvailable;
            PhaseNoiseOptionButton.Enabled = true;

            ParentMeas = null;
            // Handlers run in array order, before ParentMeas is final, so a handler cannot rely on
            // ParentMeas. If several measurements are passed, the last one is kept.
            foreach (Object o in args)
            {
                EventHandler handler = o as EventHandler;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }

                IMeasurement _meas  = o as IMeasurement;
                if (_meas != null)
                {
                    ParentMeas = _meas;
                }
                

            }
            // These calls replace the placeholder readbacks set in InitializeSoftKeyInfos with
            // text built from the current parameter values, since no change event has fired yet.
            UpdateIfGainSoftkey(this, EventArgs.Empty);
            UpdatePhaseNoiseOptKey(this, EventArgs.Empty);
            UpdatePsdUnitSoftkey(this, EventArgs.Empty);
            OnRRCFilterAlphaValueChanged(this, EventArgs.Empty);
            OnRRCFilterOnOffValueChanged(this, EventArgs.Empty);
            OnPowerLimitStateValueChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Each handler attached here must be detached in DisconnectEvents using the same key name
        /// and parameter type. Otherwise the panel stays subscribed to parameters that outlive it.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            // These lookups are not null-checked before subscribing, unlike the lookups in the
            // handlers themselves.
            IBooleanParameter mIfGainAutoParameter = _dataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
            IBooleanParameter mIfGainParameter = _dataDictionary.SafeGet<IBooleanParameter>("IFGain");
            IEnumParameter psdUnitParameter = _dataDictionary.SafeGet<IEnumParameter>("PSD Unit");
            IIntParameter phaseNoiseOptParameter = _dataDictionary.SafeGet<IIntParameter>("Phase Noise Opt");
            IDoubleParameter alphaParameter = _dataDictionary.SafeGet<IDoubleParameter>("RRC Filter Alpha");
            IBooleanParameter rrcFilterParameter = _dataDictionary.SafeGet<IBooleanParameter>("RRC Filter State");
            IBooleanParameter mPowerLimitStateParameter = _dataDictionary.SafeGet<IBooleanParameter>("Power Limit State");
            IBooleanParameter mPsdLimitStateParameter = _dataDictionary.SafeGet<IBooleanParameter>("PSD Limit State");

            // Both IF gain parameters feed one handler, because the key shows the auto flag and
            // the high/low readback together.
            mIfGainAutoParameter.AfterValueChanged += UpdateIfGainSoftkey;
            mIfGainParameter.AfterValueChanged += UpdateIfGainSoftkey;

            psdUnitParameter.AfterValueChanged += UpdatePsdUnitSoftkey;
            phaseNoiseOptParameter.AfterValueChanged += UpdatePhaseNoiseOptKey;
            alphaParameter.AfterValueChanged += OnRRCFilterAlphaValueChanged;
            rrcFilterParameter.AfterValueChanged += OnRRCFilterOnOffValueChanged;
            // Both limit states share one handler, since the Limits readback combines the two into
            // a single string.
            mPowerLimitStateParameter.AfterValueChanged += OnPowerLimitStateValueChanged;
            mPsdLimitStateParameter.AfterValueChanged += OnPowerLimitStateValueChanged;
        }

        /// <summary>
        /// Mirror of ConnectEvents; the key names and handler list here must match it exactly.
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            IBooleanParameter mIfGainAutoParameter = _dataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
            IBooleanParameter mIfGainParameter = _dataDictionary.SafeGet<IBooleanParameter>("IFGain");
            IEnumParameter psdUnitParameter = _dataDictionary.SafeGet<IEnumParameter>("PSD Unit");
            IIntParameter phaseNoiseOptParameter = _dataDictionary.SafeGet<IIntParameter>("Phase Noise Opt");
            IDoubleParameter alphaParameter = _dataDictionary.SafeGet<IDoubleParameter>("RRC Filter Alpha");
            IBooleanParameter rrcFilterParameter = _dataDictionary.SafeGet<IBooleanParameter>("RRC Filter State");
            IBooleanParameter mPowerLimitStateParameter = _dataDictionary.SafeGet<IBooleanParameter>("Power Limit State");
            IBooleanParameter mPsdLimitStateParameter = _dataDictionary.SafeGet<IBooleanParameter>("PSD Limit State");

            mIfGainAutoParameter.AfterValueChanged -= UpdateIfGainSoftkey;
            mIfGainParameter.AfterValueChanged -= UpdateIfGainSoftkey;

            psdUnitParameter.AfterValueChanged -= UpdatePsdUnitSoftkey;
            phaseNoiseOptParameter.AfterValueChanged -= UpdatePhaseNoiseOptKey;
            alphaParameter.AfterValueChanged -= OnRRCFilterAlphaValueChanged;
            rrcFilterParameter.AfterValueChanged -= OnRRCFilterOnOffValueChanged;
            mPowerLimitStateParameter.AfterValueChanged -= OnPowerLimitStateValueChanged;
            mPsdLimitStateParameter.AfterValueChanged -= OnPowerLimitStateValueChanged;
        }


        /// <summary>
        /// Runs after InitializeSoftKeyInfos. Parameter bindings set here overwrite the null
        /// defaults assigned there, for example IntegBWButton.SelectedDataParameter.
        /// </summary>
        protected virtual void BindData()
        {
            AverageNumberButton.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("Average Number");
            AverageNumberButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("Average State");

            AverageModeButton.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("Average Mode");
            // Each AddElement call pairs a display label with the enum value it selects. The
            // rotary key steps through them in the order added: Exp, then Repeat.
            AverageModeButton.AddElement(SoftpanelResources.Exp,
                ExpRepeatParameter.ExpRepeat.Exp);

            AverageModeButton.AddElement(SoftpanelResources.Repeat,
                ExpRepeatParameter.ExpRepeat.Repeat);

            IntegBWButton.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameter>("Integ BW");

            PhaseNoiseOptionButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("Phase Noise Opt Auto");

            // The IF gain sub-panel gets an activation callback so its help contexts can be set
            // when it opens; see OnIfGainPanel_Activated.
            IfGainButton.BranchContext =
                new Agilent.SA.Application.SoftPanelActivationInfo(typeof(Agilent.SA.Measurements.IfGainPanelInfo), 
                    new EventHandler(OnIfGainPanel_Activated));
            MethodButton.BranchContext = new SoftPanelActivationInfo(typeof(MethodPanelInfo));
            LimitsButton.BranchContext = new SoftPanelActivationInfo(typeof(LimitPanelInfo));
            MeasPresetButton.Click = new EventHandler(OnMeasPreset);
            PsdUnitButton.BranchContext = new SoftPanelActivationInfo(typeof(PsdUnitPanelInfo));
        }

        /// <summary>
        /// Callback for the meas preset button 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void OnMeasPreset(Object sender, EventArgs e)
        {
            // In debug builds this flags a panel built without a measurement argument. In release
            // builds the null check below makes the preset do nothing.
            AssertUtil.DebugAssert("CHP MeasSetupPanelInfo", ParentMeas != null);
            if (ParentMeas != null)
            {
                ParentMeas.Preset();
            }
        }
        
        
        /// <summary>
        /// Each property is passed to the factory and the result is cast to its interface. If the
        /// factory returns an object that does not implement that interface, the cast throws
        /// InvalidCastException.
        /// </summary>
        protected virtual void InitializeSoftKeyInfos()
        {
            AverageNumberButton = (IActiveFunctionSoftKeyInfo) SoftKeyInfoFactory.CreateInstance(AverageNumberButton);
            AverageModeButton = (IRotarySoftKeyInfo) SoftKeyInfoFactory.CreateInstance(AverageModeButton);
            IntegBWButton = (IActiveFunctionSoftKeyInfo) SoftKeyInfoFactory.CreateInstance(IntegBWButton);
            PhaseNoiseOptionButton = (IAutoOneOfNSoftKeyInfo) SoftKeyInfoFactory.CreateInstance(PhaseNoiseOptionButton);


            // The On/Off text labels the binary half of the key, which BindData ties to the
            // Average State parameter.
            AverageNumberButton.BinaryLeftText = SoftpanelResources.On;
            AverageNumberButton.BinaryRightText = SoftpanelResources.Off;
            AverageNumberButton.ButtonStyle = ActiveFunctionStyle.Binary;
            AverageNumberButton.HelpContext = (int)HelpIndex.AverageModeAverageState;
            AverageNumberButton.KeyState = SoftKeyStates.Default;
            AverageNumberButton.SetMultilineLabels(SoftpanelResources.AverageHoldNumber);
            AverageNumberButton.Name = "AverageNumberButton";
            AverageNumberButton.SelectedKeyState = false;
            AverageNumberButton.UserEnabled = false;

            AverageModeButton.HelpContext = (int)HelpIndex.AverageModeButton;
            AverageModeButton.KeyState = SoftKeyStates.Default;
            AverageModeButton.SetMultilineLabels(SoftpanelResources.AverageMode);
            AverageModeButton.Name = "AverageModeButton";
            AverageModeButton.SelectedKeyState = false;
            AverageModeButton.SetMultilineSupplemental("10");
            AverageModeButton.UserEnabled = false;

            IntegBWButton.HelpContext = (int)HelpIndex.IntegBwButton;
            IntegBWButton.KeyState = SoftKeyStates.Default;
            IntegBWButton.SetMultilineLabels(SoftpanelResources.IntegBw);
            IntegBWButton.Name = "IntegBWButton";                      
            // Cleared here and assigned the Integ BW frequency parameter in BindData, which runs
            // afterwards.
            IntegBWButton.SelectedDataParameter = null;
            IntegBWButton.SelectedKeyState = false;
            IntegBWButton.SetMultilineSupplemental(SoftpanelResources.Supplemental);
            IntegBWButton.UserEnabled = false;

            // The phase noise key branches to its own sub-panel, with the listed help indices and
            // numeric context passed to the activation info.
            PhaseNoiseOptionButton.BranchContext = new SoftPanelActivationInfo(typeof(Agilent.SA.Measurements.PhNoiseOptPanelInfo),
                (int)HelpIndex.PhaseNoiseOptionMainMenu,
                6077,
                (int)HelpIndex.PhaseNoiseOptionCloseInOptimization,
                (int)HelpIndex.PhaseNoiseOptionCloseInOptimization,
                (int)HelpIndex.PhaseNoiseOptionCloseInOptimization
                );
            PhaseNoiseOptionButton.HelpContext = (int)HelpIndex.PhaseNoiseOptionMainMenu;
            PhaseNoiseOptionButton.Name = "PhaseNoiseOptionButton";
            PhaseNoiseOptionButton.SetMultilineLabels(SoftpanelResources.PhaseNoiseOption);


            // These five keys are created after the first four have been configured; nothing below
            // reads the earlier keys, so the grouping is not order-sensitive.
            IfGainButton = (IAutoOneOfNSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(IfGainButton);
            MethodButton = (IOneOfNBranchSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(MethodButton);
            LimitsButton = (IOneOfNBranchSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(LimitsButton);
            MeasPresetButton = (IGreenSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(MeasPresetButton);
            PsdUnitButton = (IOneOfNBranchSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(PsdUnitButton);

            IfGainButton.HelpContext = (int)HelpIndex.IFGainMain;
            IfGainButton.KeyState = SoftKeyStates.Default;
            IfGainButton.SetMultilineLabels(SoftpanelResources.IfGain);
            IfGainButton.Name = ("m_IfGainButton");
            IfGainButton.SelectedKeyState = false;
            IfGainButton.UserEnabled = false;
            // Shown only when IF gain is available, unlike the phase noise key, whose visibility
            // is set in the constructor.
            IfGainButton.Visible = Utils.IoUtils.IFGainIsAvailable;
            MethodButton.ButtonStyle = OneOfNBranchStyle.Pulsed;
            MethodButton.HelpContext = (int)HelpIndex.None;
            MethodButton.KeyState = SoftKeyStates.Default;
            MethodButton.SetMultilineLabels(SoftpanelResources.Method);
            MethodButton.Name = "MethodButton";
            // Initial readback matching the RRC-off state; OnRRCFilterOnOffValueChanged replaces
            // it at the end of construction.
            MethodButton.SetMultilineReadback(SoftpanelResources.IntegBw);
            MethodButton.SetMultilineSupplemental("");
            MethodButton.SelectedKeyState = false;
            MethodButton.UserEnabled = false;

            LimitsButton.ButtonStyle = OneOfNBranchStyle.OneOfN;
            LimitsButton.HelpContext = (int)HelpIndex.None;
            LimitsButton.KeyState = SoftKeyStates.Default;
            LimitsButton.SetMultilineLabels(SoftpanelResources.Limits);
            LimitsButton.Name = "LimitsButton";
            // Placeholder for the all-off limits state; OnPowerLimitStateValueChanged overwrites
            // it during construction.
            LimitsButton.SetMultilineReadback(SoftpanelResources.PwrOffPSDOff); 
            LimitsButton.SetMultilineSupplemental("");
            LimitsButton.SelectedKeyState = false;
            LimitsButton.UserEnabled = false;

            MeasPresetButton.HelpContext = (int)HelpIndex.ChannelPowerMeasPresetSoftkey;
            MeasPresetButton.KeyState = SoftKeyStates.Default;
            MeasPresetButton.SetMultilineLabels(SoftpanelResources.MeasPreset);
            MeasPresetButton.Name = ("m_MeasPresetButton");
            MeasPresetButton.SelectedKeyState = false;
            MeasPresetButton.UserEnabled = false;

            PsdUnitButton.HelpContext = (int)HelpIndex.PsdUnitMenu;
            PsdUnitButton.KeyState = SoftKeyStates.Default;
            PsdUnitButton.SetMultilineLabels(SoftpanelResources.PsdUnit);
            PsdUnitButton.Name = ("m_PsdUnitButton");
            // Default shown before UpdatePsdUnitSoftkey reads the actual unit.
            PsdUnitButton.Readback1 = SoftpanelResources.DbmPerHz;
            PsdUnitButton.SelectedKeyState = false;
            PsdUnitButton.UserEnabled = false;

            Name = "MeasSetupPanel";
            Title = SoftpanelResources.MeasSetupTitle;
            HelpContext = (int)HelpIndex.MeasSetupMenu;
        }
        
        /// <summary>
        /// The order of Add and AddBlankKey sets key positions. Counting blanks, Phase Noise Opt
        /// lands in slot 6, Limits in slot 9 and Meas Preset in slot 12. Inserting or removing a
        /// call shifts every key after it.
        /// </summary>
        protected virtual void AddSoftkeys()
        {
            base.Add(AverageNumberButton);
            base.Add(AverageModeButton);
            base.Add(IntegBWButton);            
            base.AddBlankKey();
            base.AddBlankKey();  
            base.Add(PhaseNoiseOptionButton);
            base.Add(IfGainButton);
            base.Add(MethodButton);
            base.Add(LimitsButton);
            base.AddBlankKey();
            base.Add(PsdUnitButton);
            base.Add(MeasPresetButton);
        }

        /// <summary>
        /// Callback to set the help context on the IF gain sub-panel.
        /// Used when declaring the IF gain branch context in BindData.
        /// </summary>
        /// <param name="sender"> The information object of the IfGain sub-panel. </param>
        /// <param name="ea"></param>
        protected void OnIfGainPanel_Activated(Object sender, EventArgs ea)
        {
            // Only an IfGainPanelInfo sender is updated; any other sender is ignored.
            IfGainPanelInfo panel = sender as IfGainPanelInfo;
            if (panel != null)
            {
                panel.HelpContext = (int)HelpIndex.IFGainMain;
                panel.IfGainAuto.HelpContext = (int)HelpIndex.IFGainAuto;
                panel.HighGain.HelpContext = (int)HelpIndex.IFGainManual;
                panel.LowGain.HelpContext = (int)HelpIndex.IFGainManual;
            }
        }
        /// <summary>
        /// Sets the auto flag from IFGainAuto and the readback from IFGain: true shows High Gain
        /// and false shows Low Gain, whatever the auto state.
        /// </summary>
        private void UpdateIfGainSoftkey(object sender, EventArgs e)
        {
            IBooleanParameter mIfGainAutoParameter = _dataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
            IBooleanParameter mIfGainParameter = _dataDictionary.SafeGet<IBooleanParameter>("IFGain");

            IfGainButton.Auto = mIfGainAutoParameter.Value;
            if (mIfGainParameter.Value)
                IfGainButton.Readback1 = SoftpanelResources.HighGain;
            else
                IfGainButton.Readback1 = SoftpanelResources.LowGain;
        }

        /// <summary>
        /// The enum value is compared with Equals against DbmPerMHz. Any other value, including
        /// units added later, shows dBm/Hz.
        /// </summary>
        private void UpdatePsdUnitSoftkey(object sender, EventArgs e)
        {
            IEnumParameter psdUnit = _dataDictionary.SafeGet<IEnumParameter>("PSD Unit");
            if (psdUnit.Value.Equals(PowerSpectralDensityUnit.DbmPerMHz))
            {
                PsdUnitButton.Readback1 = SoftpanelResources.DbmPerMHz;
            }
            else
            {
                PsdUnitButton.Readback1 = SoftpanelResources.DbmPerHz;
            }
        }

        /// <summary>
        /// Only the three listed LO mode values change the readback. Any other value, such as a
        /// combination of mask bits, leaves the previous text in place.
        /// </summary>
        private void UpdatePhaseNoiseOptKey(object sender, EventArgs e)
        {
            IIntParameter phaseNoiseOptParameter = _dataDictionary.SafeGet<IIntParameter>("Phase Noise Opt");
            if (phaseNoiseOptParameter != null)
            {
                switch (phaseNoiseOptParameter.Value)
                {
                    case (int)LOModeMask.CloseIn:
                        PhaseNoiseOptionButton.Readback1 = SoftpanelResources.CloseIn;
                        break;
                    case (int)LOModeMask.WideOffset:
                        PhaseNoiseOptionButton.Readback1 = SoftpanelResources.WideOffset;
                        break;
                    case (int)LOModeMask.FastTuning:
                        PhaseNoiseOptionButton.Readback1 = SoftpanelResources.FastTuning;
                        break;
                }
            }
        }


        /// <summary>
        /// Writes the alpha into the second readback, for example "[Alpha 0.22]" for a value of
        /// 0.22. The number is formatted with ToString in the current culture.
        /// </summary>
        private void OnRRCFilterAlphaValueChanged(object sender, EventArgs e)
        {
            IDoubleParameter alphaParameter = _dataDictionary.SafeGet<IDoubleParameter>("RRC Filter Alpha");
            if (alphaParameter != null)
            {
                // Checked because the handler is invoked from the constructor and by events, and
                // the key may not exist yet.
                if (MethodButton != null)
                    MethodButton.Readback2 = "[Alpha "
                         + alphaParameter.Value.ToString()
                         + "]";
            }
        }

        /// <summary>
        /// Rebuilds the Method readback when the RRC state changes. Both parameters must resolve,
        /// or nothing is updated.
        /// </summary>
        private void OnRRCFilterOnOffValueChanged(object sender, EventArgs e)
        {
            IBooleanParameter rrcFilterParameter = _dataDictionary.SafeGet<IBooleanParameter>("RRC Filter State");
            IDoubleParameter alphaParameter = _dataDictionary.SafeGet<IDoubleParameter>("RRC Filter Alpha");
            if (rrcFilterParameter != null && alphaParameter != null)
            {
                if (MethodButton != null)
                {
                    // With RRC on, the readback becomes the weighted title, a line break and the
                    // localized alpha, for example "[Alpha 0.22]" when the alpha is 0.22.
                    if (rrcFilterParameter.Value)
                    {
                        MethodButton.SetMultilineReadback(SoftpanelResources.RrcWeightedTitle + Environment.NewLine
                        + "["
                        + SoftpanelResources.Alpha
                        + " "
                        + alphaParameter.Value.ToString()
                        + "]");
                    }
                    else
                    {
                        // With RRC off, the readback reverts to the integration bandwidth label,
                        // replacing the RRC title and alpha text.
                        MethodButton.SetMultilineReadback(SoftpanelResources.IntegBw + Environment.NewLine ?? "");
                    }
                }

            }
        }

        /// <summary>
        /// Maps the two limit states onto one of four fixed strings. Each pair of values matches
        /// exactly one branch; for example, power on with PSD off gives "[Pwr:On,PSD:Off]".
        /// </summary>
        private void OnPowerLimitStateValueChanged(object sender, EventArgs e)
        {
            IBooleanParameter mPowerLimitStateParameter = _dataDictionary.SafeGet<IBooleanParameter>("Power Limit State");
            IBooleanParameter mPsdLimitStateParameter = _dataDictionary.SafeGet<IBooleanParameter>("PSD Limit State");
            if (mPowerLimitStateParameter != null
                && mPsdLimitStateParameter != null)
            {
                if (LimitsButton != null)
                {
                    if (mPowerLimitStateParameter.Value && mPsdLimitStateParameter.Value)
                    {
                        LimitsButton.Readback1 = "[Pwr:On,PSD:On]";
                    }
                    else if (mPowerLimitStateParameter.Value && !mPsdLimitStateParameter.Value)
                    {
                        LimitsButton.Readback1 = "[Pwr:On,PSD:Off]";
                    }
                    // This is a separate if rather than an else-if, but its condition excludes the
                    // two cases above, so at most one assignment runs.
                    if (!mPowerLimitStateParameter.Value && mPsdLimitStateParameter.Value)
                    {
                        LimitsButton.Readback1 = "[Pwr:Off,PSD:On]";
                    }
                    if (!mPowerLimitStateParameter.Value && !mPsdLimitStateParameter.Value)
                    {
                        LimitsButton.Readback1 = "[Pwr:Off,PSD:Off]";
                    }
                }
            }
        }
    }
}
