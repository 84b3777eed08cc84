/*
 * Builds the attenuation soft-key panel: mechanical attenuation, electrical attenuator on/off and
 * value, adjust-for-minimum-clip, a pre-adjust branch, the mechanical step size and max mixer
 * level. InitializePanel reads the "PlatformDatabase" hashtable to shape the keys for single- or
 * dual-attenuator hardware, then SetHelpID numbers them. Optional constructor arguments supply a
 * creation callback and an auto-ranging flag, and the flag can only disable the two auto-adjust
 * keys. ConnectEvents subscribes to three parameters and runs each handler once so the keys match
 * current state. Handlers that touch key state push the work onto the UI thread through
 * ControlsHelper.SafeBeginInvoke.
 */
using Keysight.SA.Data;
using Agilent.SA.Instrument.Shared.Physics;
using System;
using System.Collections;
using System.Windows.Forms;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Menus;
using Agilent.SA.Application;
using Agilent.SA.Utils;
using Agilent.SA.AppCommon;
using Agilent.SA.Types;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Application.ResourceCatalog.files.Common;
using Agilent.SA.Instrument.Shared;
using Agilent.SAPhysics;

namespace Agilent.SA.Measurements
{
    /// <summary>
    /// This is the panel info for the attenuation softkey
    /// </summary>
    public class AttenuationPanelInfo : SoftPanelInfo, IRFInputPowerAutoRangingPanelInfo
    {
        /// <summary>
        /// Key objects created by SoftKeyInfoFactory in InitializePanel; the public properties at
        /// the end of the class expose them.
        /// </summary>
        IActiveFunctionSoftKeyInfo _mechAtten;
        IRotarySoftKeyInfo _elecAttenState;
        IActiveFunctionSoftKeyInfo _elecAtten;
        IImmediateActionSoftKeyInfo _adjustAtten;
        IOneOfNBranchSoftKeyInfo _preAdjustAtten;
        IRotarySoftKeyInfo _mechAttenStep;
        IActiveFunctionSoftKeyInfo _maxMixerLvl;

        /// <summary>
        /// Raised through the delegate that InitializePanel passes to the pre-adjust branch panel.
        /// </summary>
        public EventHandler PreAdjustAttenPanelCreated;

        /// <summary>
        /// Defaults to true. The constructor's second argument or the IsAutoRangingEnabled setter
        /// can change it, and OnElecAttenEnabledChanged reads it.
        /// </summary>
        bool _isAutoRangingEnabled = true;

        public AttenuationPanelInfo(IDataDictionary dic)
            : this(dic, null)
        {
        }

        public AttenuationPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            // InitializePanel must run first, because SetHelpID and the code below dereference the
            // keys it creates.
            InitializePanel();
            SetHelpID();

            if (args != null && args.Length > 0 && args[0] != null)
            {
                // The first argument, if it is an EventHandler, is invoked once with this panel
                // after the keys exist, so the caller can adjust them. A non-EventHandler value is
                // ignored.
                EventHandler handler = args[0] as EventHandler;
                if (handler != null)
                    handler(this, EventArgs.Empty);
            }

            if (args != null && args.Length > 1 && args[1] != null && args[1] is bool)
            {
                _isAutoRangingEnabled = (bool)args[1];
            }

            // Using &= means the flag can only turn these keys off. For example, if
            // _preAdjustAtten was enabled and the flag is false, it becomes disabled. If the flag
            // is true, the state InitializePanel chose is kept.
            _adjustAtten.Enabled &= _isAutoRangingEnabled;
            _preAdjustAtten.Enabled &= _isAutoRangingEnabled;

            // This hides the key even in the single-attenuator case, where InitializePanel made it
            // visible.
            if (InputOutputUtility.IsSingleLimitedAttenuator(dic))
                _preAdjustAtten.Visible = false;
        }

        protected override void ConnectEvents()
        {
            // Each subscription is matched by an unsubscription in DisconnectEvents against the
            // same three parameters.
            IRelativeAmplitudeParameter elecAttenParam
                = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("Electrical Atten");
            elecAttenParam.EnabledChanged += OnElecAttenEnabledChanged;
            IEnumParameter preAttenMethod = _dataDictionary.SafeGet<IEnumParameter>("Pre-Adjust Atten");
            preAttenMethod.AfterValueChanged += this.preAdjustAtten_ValueChanged;
            IEnumParameter mechAttenStepEnum = _dataDictionary.SafeGet<IEnumParameter>("MechanicalAttenStepEnum");
            mechAttenStepEnum.AfterValueChanged += this.OnCommMechAttenStepValueChanged;
            // The handlers are called once by hand so that key state reflects the current
            // parameter values without waiting for the first change event.
            OnElecAttenEnabledChanged(this, EventArgs.Empty);
            this.preAdjustAtten_ValueChanged(this, EventArgs.Empty);
            this.OnCommMechAttenStepValueChanged(this, EventArgs.Empty);
        }

        protected override void DisconnectEvents()
        {
            IRelativeAmplitudeParameter elecAttenParam
                = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("Electrical Atten");
            elecAttenParam.EnabledChanged -= OnElecAttenEnabledChanged;
            IEnumParameter preAttenMethod = _dataDictionary.SafeGet<IEnumParameter>("Pre-Adjust Atten");
            preAttenMethod.AfterValueChanged -= this.preAdjustAtten_ValueChanged;
            IEnumParameter mechAttenStepEnum = _dataDictionary.SafeGet<IEnumParameter>("MechanicalAttenStepEnum");
            mechAttenStepEnum.AfterValueChanged -= this.OnCommMechAttenStepValueChanged;
        }

        private void preAdjustAtten_ValueChanged(object sender, EventArgs e)
        {
            // In single-attenuator mode the branch key has no bound enum parameter
            // (InitializePanel sets it to null), so its readback is written here.
            // AdjustPreRFInputAtten shows Off, and any other method shows On. In dual-attenuator
            // mode nothing is done.
            System.Collections.Hashtable platformDB = _dataDictionary.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
            bool singleAtten = (bool)platformDB["SingleAttenuator"];
            IEnumParameter preAttenMethod = _dataDictionary.SafeGet<IEnumParameter>("Pre-Adjust Atten");
            if (singleAtten)
            {
                if (preAttenMethod.Value.Equals(PreAdjustAttenMethod.AdjustPreRFInputAtten))
                    _preAdjustAtten.Readback1 = SoftpanelResources.Off;
                else
                    _preAdjustAtten.Readback1 = SoftpanelResources.On;
            }
        }

        /// <summary>
        /// Disable or enalbe the elec atten button according to the elec-atten enalbe parameter.
        /// </summary>
        private void OnElecAttenEnabledChanged(object sender, EventArgs e)
        {
            // The parameter and the platform flag are read inside the delegate, so the values used
            // are those current when the UI thread runs it, not when the event fired.
            MethodInvoker onAttenEnabledChange = (() =>
                {
                    IRelativeAmplitudeParameter elecAttenParam
                        = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("Electrical Atten");
                    System.Collections.Hashtable platformDB = _dataDictionary.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
                    bool singleAtten = (bool)platformDB["SingleAttenuator"];
                    _elecAtten.Enabled = elecAttenParam.Enabled;

                    // The pre-adjust key follows the electrical attenuator's enabled state only on
                    // dual-attenuator hardware with auto-ranging on. When auto-ranging is off, the
                    // key stays as the constructor's &= left it.
                    if (singleAtten == false
                        && _isAutoRangingEnabled == true)
                    {
                        _preAdjustAtten.Enabled = elecAttenParam.Enabled;
                    }
                });
            ControlsHelper.SafeBeginInvoke(SoftPanel, onAttenEnabledChange);
        }

        private void OnEnableElecAttenBtnDisabledClick(object sender, EventArgs e)
        {
            IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
            IFrequencyParameter centerFreqParam = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
            Hashtable platformDB = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            // A center frequency above the platform's electrical-attenuator limit picks the
            // frequency-specific advisory. For example, a limit of 3.6e9 with center 5e9 takes the
            // first branch, while center 1e9 takes the second.
            double elecAttenMaxFreq = (double)platformDB["ElectricalAttenMaxFreq"];
            if (centerFreqParam.Value > elecAttenMaxFreq)
            {
                msgService.PostAdvisoryMsg(ApplicationResourceHelper.GetMessage(CommonResources.ElecAttenuatorDisabledAtFreq));
            }
            else
            {
                msgService.PostAdvisoryMsg(ApplicationResourceHelper.GetMessage(CommonResources.ElecAttenuatorDisabled));
            }
        }

        private void OnElecAttenBtnDisabledClick(object sender, EventArgs e)
        {
            IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
            msgService.PostAdvisoryMsg(ApplicationResourceHelper.GetMessage(CommonResources.Attenuator));
        }

        /// <summary>
        /// Virtual so a derived panel can replace what the adjust key does when clicked.
        /// </summary>
        protected virtual void AdjustAtten_Clicked(object sender, System.EventArgs e)
        {
            AttenuationUtils.AdjustAttenForMinClip();
        }

        private void OnCommMechAttenStepValueChanged(object sender, EventArgs e)
        {
            // This only acts on single-limited-attenuator hardware and only while the step key is
            // visible; InitializePanel hides it when the step-size parameter is disabled.
            if (InputOutputUtility.IsSingleLimitedAttenuator(_dataDictionary)
                && _mechAttenStep.Visible)
            {
                // When "TenDbStepOnly" is true, the step key is disabled; otherwise it is enabled.
                bool singleLimitedAttenuatorOnly = _dataDictionary.SafeGet<IBooleanParameter>("TenDbStepOnly").Value;
                if (singleLimitedAttenuatorOnly)
                    _mechAttenStep.Enabled = false;
                else
                    _mechAttenStep.Enabled = true;

                // The enabled state is copied to the rendered soft key on the UI thread, and only
                // if that key has been created.
                MethodInvoker onKeyDisabled = (() =>
                {
                    if (_mechAttenStep.SoftKey != null)
                    {
                        _mechAttenStep.SoftKey.Enabled = _mechAttenStep.Enabled;
                    }
                });
                ControlsHelper.SafeBeginInvoke(ParentControl, onKeyDisabled);
            }
        }

        protected virtual void InitializePanel()
        {
            // Each key must be created before it is configured or added below.
            _elecAtten = SoftKeyInfoFactory.CreateInstance(_elecAtten);
            _mechAttenStep = SoftKeyInfoFactory.CreateInstance(_mechAttenStep);
            _elecAttenState = SoftKeyInfoFactory.CreateInstance(_elecAttenState);
            _adjustAtten = SoftKeyInfoFactory.CreateInstance(_adjustAtten);
            _preAdjustAtten = SoftKeyInfoFactory.CreateInstance(_preAdjustAtten);
            _maxMixerLvl = SoftKeyInfoFactory.CreateInstance(_maxMixerLvl);
            _mechAtten = SoftKeyInfoFactory.CreateInstance(_mechAtten);

            // Both platform flags are cast straight to bool. "SingleAttenuator" decides which
            // labels and keys appear; "Electrical Atten" decides whether the electrical keys are
            // visible on dual-attenuator hardware.
            System.Collections.Hashtable platformDB = _dataDictionary.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
            bool singleAtten = (bool)platformDB["SingleAttenuator"];
            bool elecAttenAvai = (bool)platformDB["Electrical Atten"];

            _mechAtten.ButtonStyle = ActiveFunctionStyle.DoNotCloseMenu;
            _mechAtten.Name = "m_mechAttenBtn";
            _mechAtten.SelectedDataParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten");
            _mechAtten.BinaryVisible = false;
            if (singleAtten)
                _mechAtten.SetMultilineLabels(SoftpanelResources.SingleAttenuation);
            else
                _mechAtten.SetMultilineLabels(SoftpanelResources.MechanicalAttenuation);

            IBooleanParameter elecAttenState = _dataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State");
            _elecAttenState.ButtonStyle = RotaryStyle.DoNotCloseMenu;
            _elecAttenState.SetMultilineLabels(SoftpanelResources.EnableElecAtten);
            _elecAttenState.Name = "m_enableElecAttenBtn";
            _elecAttenState.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
            _elecAttenState.SelectedBooleanParameter = elecAttenState;
            _elecAttenState.DisabledClick = this.OnEnableElecAttenBtnDisabledClick;
            _elecAttenState.UserEnabled = true;
            // On single-attenuator hardware the electrical on/off key is hidden and disabled.
            // Otherwise it is visible only if the platform has an electrical attenuator, and its
            // enabled state follows the parameter.
            if (singleAtten)
            {
                _elecAttenState.Visible = false;
                _elecAttenState.Enabled = false;
            }
            else
            {
                _elecAttenState.Visible = elecAttenAvai;
                _elecAttenState.Enabled = elecAttenState.Enabled;
            }

            IRelativeAmplitudeParameter elecAtten = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("Electrical Atten");
            _elecAtten.SetMultilineLabels(SoftpanelResources.ElectricalAttenuation);
            _elecAtten.Name = "m_elecAttenBtn";
            _elecAtten.SelectedDataParameter = elecAtten;
            _elecAtten.DisabledClick = this.OnElecAttenBtnDisabledClick;
            _elecAtten.UserEnabled = true;
            // The same single- or dual-attenuator rule as the on/off key, with enabled state taken
            // from the "Electrical Atten" parameter; OnElecAttenEnabledChanged keeps it current
            // later.
            if (singleAtten)
            {
                _elecAtten.Visible = false;
                _elecAtten.Enabled = false;
            }
            else
            {
                _elecAtten.Visible = elecAttenAvai;
                _elecAtten.Enabled = elecAtten.Enabled;
            }

            _adjustAtten.ButtonStyle = ImmediateActionStyle.CloseSoftMenu;
            _adjustAtten.SetMultilineLabels(SoftpanelResources.AdjustAttenuationForMinClip);
            _adjustAtten.Name = "_adjustAtten";
            _adjustAtten.Click = AdjustAtten_Clicked;
            _adjustAtten.UserEnabled = true;

            IEnumParameter preAtten = _dataDictionary.SafeGet<IEnumParameter>("Pre-Adjust Atten");
            _preAdjustAtten.ButtonStyle = OneOfNBranchStyle.CloseSoftMenu;
            _preAdjustAtten.SetMultilineLabels(SoftpanelResources.PreAdjustForMinClip);
            _preAdjustAtten.Name = "_preAdjustAtten";
            // The lambda reads PreAdjustAttenPanelCreated when it is invoked, not here, so
            // handlers attached after construction are still raised. It is passed as the first
            // argument to the PreAdjustAttenPanelInfo that the branch opens.
            _preAdjustAtten.BranchContext = new SoftPanelActivationInfo(typeof(PreAdjustAttenPanelInfo), new object[] { new EventHandler((s, e) =>
                {
                    EventHandler handler = PreAdjustAttenPanelCreated;
                    if (handler != null)
                        handler(s, e);
                }) });
            _preAdjustAtten.UserEnabled = true;
            // On single-attenuator hardware the branch is always shown and enabled with no bound
            // enum, and preAdjustAtten_ValueChanged supplies its readback. On dual-attenuator
            // hardware it tracks the electrical attenuator and binds "Pre-Adjust Atten".
            if (singleAtten)
            {
                _preAdjustAtten.Enabled = true;
                _preAdjustAtten.Visible = true;
                _preAdjustAtten.SelectedEnumParameter = null;
            }
            else
            {
                _preAdjustAtten.Enabled = elecAtten.Enabled;
                _preAdjustAtten.Visible = elecAttenAvai;
                _preAdjustAtten.SelectedEnumParameter = preAtten;
            }

            _mechAttenStep.KeyState = SoftKeyStates.Normal;
            _mechAttenStep.SetMultilineLabels(SoftpanelResources.MechanicalAttenunationStep);
            _mechAttenStep.Name = "m_mechAttenStepBtn";
            _mechAttenStep.UserEnabled = true;
            IRelativeAmplitudeParameter mechStepParam = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten Step Size");
            // The step key is hidden only when the step-size parameter exists and is disabled. A
            // missing parameter takes the else branch and gets the 2 dB and 10 dB choices bound to
            // "MechanicalAttenStepEnum".
            if (mechStepParam != null && mechStepParam.Enabled == false)
            {
                _mechAttenStep.Visible = false;
            }
            else
            {
                _mechAttenStep.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("MechanicalAttenStepEnum");
                _mechAttenStep.AddElement("2 dB", MechAttenStep.Two);
                _mechAttenStep.AddElement("10 dB", MechAttenStep.Ten);
                if (singleAtten)
                    _mechAttenStep.SetMultilineLabels(SoftpanelResources.SingleAttenuationStep);
                else
                    _mechAttenStep.SetMultilineLabels(SoftpanelResources.MechanicalAttenunationStep);
            }

            _maxMixerLvl.SetMultilineLabels(SoftpanelResources.MaxMixerLevel);
            _maxMixerLvl.Name = "m_maxMixerLvlBtn";
            _maxMixerLvl.SelectedDataParameter = _dataDictionary.SafeGet<IAmplitudeParameter>("Max Mixer Level");

            //add sitched into a softpanel
            Add(_mechAtten);
            Add(_elecAttenState);
            Add(_elecAtten);
            Add(_adjustAtten);
            Add(_preAdjustAtten);
            Add(_mechAttenStep);
            Add(_maxMixerLvl);

            Name = "Attenuation";
            Title = SoftpanelResources.AttenuationTitle;
            // The mechanical attenuation key is the panel's active function.
            ActiveFunction = _mechAtten;
        }

        /// <summary>
        /// Virtual so a derived panel can assign its own help contexts. It runs right after
        /// InitializePanel in the constructor.
        /// </summary>
        protected virtual void SetHelpID()
        {
            HelpContext = 3003;
            _mechAtten.HelpContext = 3004;
            _elecAttenState.HelpContext = 3005;
            _elecAtten.HelpContext = 3006;
            _adjustAtten.HelpContext = 3007;
            _preAdjustAtten.HelpContext = 3008;
            _mechAttenStep.HelpContext = 3013;
            _maxMixerLvl.HelpContext = 3014;
        }

		/// <summary>
		/// Write-only. Setting it does not re-evaluate any key; the new value is only used the next
		/// time OnElecAttenEnabledChanged runs.
		/// </summary>
		public bool IsAutoRangingEnabled 
		{
			set
			{
				_isAutoRangingEnabled = value;
			}
		}

        /// <summary>
        /// These read-only properties hand out the key objects, so callers (for example, the
        /// constructor's callback) can change their state after creation.
        /// </summary>
        public IActiveFunctionSoftKeyInfo MechAttenBtn
        {
            get
            {
                return _mechAtten;
            }
        }
        public IRotarySoftKeyInfo EnableElecAttenBtn
        {
            get
            {
                return _elecAttenState;
            }
        }
        public IActiveFunctionSoftKeyInfo ElecAttenBtn
        {
            get
            {
                return _elecAtten;
            }
        }
        public IImmediateActionSoftKeyInfo AdjustAttenBtn
        {
            get
            {
                return _adjustAtten;
            }
        }
        public IOneOfNBranchSoftKeyInfo PreAdjustAttenBtn
        {
            get
            {
                return _preAdjustAtten;
            }
        }
        public IRotarySoftKeyInfo MechAttenStepBtn
        {
            get
            {
                return _mechAttenStep;
            }
        }
        public IActiveFunctionSoftKeyInfo MaxMixerLvlBtn
        {
            get
            {
                return _maxMixerLvl;
            }
        }
    }
}
