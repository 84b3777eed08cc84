/*
 * Builds the soft-key panel for an RF burst trigger. It has absolute and relative level keys
 * paired as a one-of-N choice over the level-type enum, plus slope, delay with an on/off toggle,
 * zero span delay compensation and a hidden selectivity key. Acquisitions per trigger and
 * x-axis-relative keys appear only when the data dictionary holds their entries. The constructor
 * creates the keys through AddKeys, then BindParameters attaches parameters to them. Later,
 * level-type changes and panel activation both go through UpdateLevelType, which picks the
 * highlighted level key and, when allowed, the active function.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.ResourceCatalog;

namespace Agilent.SA.Measurements
{
	/// <summary>
	/// BindParameters uses Delay, Slope and ZeroSpanDelayComp without null checks, so an override
	/// of their Add methods must still assign them.
	/// </summary>
	public class TriggerSetupRfBurstPanelInfo : SoftPanelInfo
	{
        protected IRotarySoftKeyInfo Slope;

		protected IActiveFunctionSoftKeyInfo Delay;

		protected IRotarySoftKeyInfo Selectivity;

		protected IActiveOneOfNSelectionSoftKeyInfo AbsLevel;

		protected IActiveOneOfNSelectionSoftKeyInfo RelLevel;

        /// <summary>
        /// Stays null unless the dictionary contains "XAxisRelativeToTriggerUi"; BindParameters
        /// checks for that null before binding.
        /// </summary>
        protected IRotarySoftKeyInfo XAxisRelativeToTrigger { get; set; }

		protected IRotarySoftKeyInfo ZeroSpanDelayComp;

		/// <summary>
		/// Null unless the dictionary has the acquisitions-per-trigger entry; BindParameters uses
		/// that null check to decide whether to track total time.
		/// </summary>
		protected IActiveFunctionSoftKeyInfo _AcqPerTrigger;

		/// <summary>
		/// Read in the constructor before AddKeys because AddZeroSpanDelayComp copies its Enabled
		/// flag into the key.
		/// </summary>
		protected IBooleanParameter m_zeroSpanDelayComp;

		protected ITimeParameter _totalTime;

		private readonly bool _isRfBurstRelValAvialable;
		private readonly bool _delayVisible;
		private readonly bool _relLevelVisible;
		private readonly bool _xAxisRelativeSupported;

		/// <summary>
		/// The shorter constructors default to: relative level unavailable, delay shown and
		/// relative key shown.
		/// </summary>
		public TriggerSetupRfBurstPanelInfo(IDataDictionary data) : this(data, false, true)
		{
		}

		public TriggerSetupRfBurstPanelInfo(IDataDictionary data, bool isRfBurstRelValAvaialable) : this(data, isRfBurstRelValAvaialable, true)
		{
		}

		public TriggerSetupRfBurstPanelInfo(IDataDictionary data, bool isRfBurstRelValAvaialable, bool delayVisible) : this(data, isRfBurstRelValAvaialable, delayVisible, true)
		{
		}

		public TriggerSetupRfBurstPanelInfo(IDataDictionary data, bool isRfBurstRelValAvaialable, bool delayVisible, bool relLevelVisible)
			: base(data, new object[] { data, isRfBurstRelValAvaialable, delayVisible, relLevelVisible })
		{
			_isRfBurstRelValAvialable = isRfBurstRelValAvaialable;
			_delayVisible = delayVisible;
			_relLevelVisible = relLevelVisible;
			_xAxisRelativeSupported = data.Contains("XAxisRelativeToTriggerUi");
			
			// Must be fetched before AddKeys runs, since AddZeroSpanDelayComp reads its Enabled
			// property.
			m_zeroSpanDelayComp = _dataDictionary.SafeGet<IBooleanParameter>("RFBurst Trigger Zero Span Delay Comp");

			AddKeys();

			// Runs after AddKeys because it assigns parameters to keys that AddKeys creates.
			BindParameters();
			
			ActiveContext = (EventHandler)OnActiveContext;

			if (_dataDictionary.Contains("RFBurst Trigger Level Type"))
			{
				AddEventInfo(_dataDictionary["RFBurst Trigger Level Type"], (EventHandler)OnLevelTypeValueChanged, "AfterValueChanged", true);
			}
		}

        private void BindParameters()
        {
            var delayParm = _dataDictionary.SafeGet<ITimeParameter>("RFBurst Trigger Delay");
            
            Delay.SelectedDataParameter = delayParm;

            var delayStateParm = _dataDictionary.SafeGet<IBooleanParameter>("RFBurst Trigger Delay State");
            Delay.SelectedBooleanParameter = delayStateParm;
            // The toggle is seeded from the state parameter's value at construction.
            Delay.BinaryToggle = delayStateParm.Value;

            IEnumParameter parm = _dataDictionary.SafeGet<IEnumParameter>("RFBurst Trigger Slope");
            Slope.SelectedEnumParameter = parm;

            if (XAxisRelativeToTrigger != null)
            {
                IBooleanParameter relativeToTriggerParm = _dataDictionary.SafeGet<IBooleanParameter>("XAxisRelativeToTriggerUi");
                XAxisRelativeToTrigger.SelectedBooleanParameter = relativeToTriggerParm;
            }

			if (_AcqPerTrigger != null)
			{
				_totalTime = _dataDictionary.SafeGet<ITimeParameter>("RFBurstTriggerTotalTime");
				AddEventInfo(_totalTime, (EventHandler)UpdateTotalTime, "AfterValueChanged", true);
				// Called once here so the supplemental text shows the total before the first
				// change event fires.
				UpdateTotalTime(this, null);
			}

			ZeroSpanDelayComp.SelectedBooleanParameter = m_zeroSpanDelayComp;
		}

		protected virtual void AddKeys()
		{
			Title = ResourceCatalog.SoftpanelResources.RFBurstSetupTitle;
			HelpContext = 3390;

			AddAbsLevel();
			AddRelLevel();
			AddSlope();
			AddDelay();
			AddAcqPerTrigger();
			AddXAxisRelative();
			AddZeroSpanDelayComp();
			AddSelectivity();

			// The ButtonData values set on the two keys (Absolute, Relative) tell the list which
			// enum member each key stands for. This must follow AddAbsLevel and AddRelLevel so
			// both keys exist.
			OneOfNInfoList list = new OneOfNInfoList(AbsLevel, RelLevel);
			list.BindParameter = (_dataDictionary["RFBurst Trigger Level Type"] as IEnumParameter);
			OneOfNInfoListCollection.Add(list);
		}

		protected virtual void AddAcqPerTrigger()
		{
			if (_dataDictionary.Contains("RFBurstTriggerAcqPerTrigger"))
			{
                _AcqPerTrigger = SoftKeyInfoFactory.CreateInstance(_AcqPerTrigger);
				_AcqPerTrigger.ButtonStyle = ActiveFunctionStyle.IntegerStyle;
				_AcqPerTrigger.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("RFBurstTriggerAcqPerTrigger");
				_AcqPerTrigger.LabelText1 = ResourceCatalog.SoftpanelResources.AcqPerTrigger;
				Add(_AcqPerTrigger);
			}
		}

		protected virtual void AddAbsLevel()
		{
            AbsLevel = SoftKeyInfoFactory.CreateInstance(AbsLevel);
			AbsLevel.ButtonStyle = ActiveOneOfNSelectionStyle.BoldSwitch;
			AbsLevel.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("RFBurst Trigger Level Abs");
			AbsLevel.SetMultilineLabels(ResourceCatalog.SoftpanelResources.AbsoluteTrigger);
			AbsLevel.ButtonData = RfBurstTriggerLevelType.Absolute;
			AbsLevel.HelpContext = 3391;
			Add(AbsLevel);
		}

		protected virtual void AddRelLevel()
		{
            RelLevel = SoftKeyInfoFactory.CreateInstance(RelLevel);
			RelLevel.ButtonStyle = ActiveOneOfNSelectionStyle.BoldSwitch;
			RelLevel.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("RFBurst Trigger Level Rel");
			RelLevel.ButtonData = RfBurstTriggerLevelType.Relative;
			RelLevel.SetMultilineLabels(ResourceCatalog.SoftpanelResources.RelativeTrigger);
			RelLevel.HelpContext = 4034;
            // Enabled follows the relative-availability flag, while Visible follows its own flag.
            // A click on the disabled key goes to OnRelLevelDisabledClick, which posts an error.
            RelLevel.Enabled = _isRfBurstRelValAvialable;
            RelLevel.Visible = _relLevelVisible;
            RelLevel.UserEnabled = true;
            RelLevel.DisabledClick = OnRelLevelDisabledClick;
            Add(RelLevel);
		}

		protected virtual void AddSlope()
		{
            Slope = SoftKeyInfoFactory.CreateInstance(Slope);
			Slope.ButtonStyle = RotaryStyle.Long;
			Slope.SetMultilineLabels(ResourceCatalog.SoftpanelResources.TriggerSlope);
            Slope.AddElement(ResourceCatalog.SoftpanelResources.Positive, Agilent.SA.Types.Slope.Rising);
            Slope.AddElement(ResourceCatalog.SoftpanelResources.Negative, Agilent.SA.Types.Slope.Falling);
			Slope.HelpContext = 3394;
			Add(Slope);
		}

        protected virtual void AddDelay()
        {
            Delay = SoftKeyInfoFactory.CreateInstance(Delay);
            Delay.ButtonStyle = ActiveFunctionStyle.TimeBinaryToggle;
            Delay.SetMultilineLabels(ResourceCatalog.SoftpanelResources.TriggerDelay);
            Delay.HelpContext = 3395;
            Delay.Click = OnDelayClicked;
            // The one delayVisible flag drives both Enabled and Visible.
            Delay.Enabled = _delayVisible;
            Delay.Visible = _delayVisible;
            Add(Delay);
        }

        protected virtual void AddXAxisRelative()
		{
			if (!_xAxisRelativeSupported)
			{
				return;
			}
			// Built by the shared helper in TriggerSetupGenericPanelInfo. The early return means
			// Visible is true whenever this line runs.
			XAxisRelativeToTrigger = TriggerSetupGenericPanelInfo.BuildAxisRelativeToTrigger();
			XAxisRelativeToTrigger.Visible = _xAxisRelativeSupported;
			Add(XAxisRelativeToTrigger);
		}

		protected virtual void AddSelectivity()
		{
            Selectivity = SoftKeyInfoFactory.CreateInstance(Selectivity);
			Selectivity.ButtonStyle = RotaryStyle.Narrow;
			Selectivity.SetMultilineLabels(ResourceCatalog.SoftpanelResources.FrequencySelectivity);
			Selectivity.AddElement(ResourceCatalog.SoftpanelResources.On, true);
			Selectivity.AddElement(ResourceCatalog.SoftpanelResources.Off, false);
			// Created but hidden and disabled, and BindParameters attaches no parameter to it.
			Selectivity.Visible = false;
			Selectivity.Enabled = false;
			Add(Selectivity);
		}

		protected virtual void AddZeroSpanDelayComp()
		{
            ZeroSpanDelayComp = SoftKeyInfoFactory.CreateInstance(ZeroSpanDelayComp);
            ZeroSpanDelayComp.ButtonStyle = RotaryStyle.Narrow;
			ZeroSpanDelayComp.HelpContext = 4043;
			ZeroSpanDelayComp.SetMultilineLabels(ResourceCatalog.SoftpanelResources.ZeroSpanDelayComp);
			ZeroSpanDelayComp.AddElement(ResourceCatalog.SoftpanelResources.On, true);
			ZeroSpanDelayComp.AddElement(ResourceCatalog.SoftpanelResources.Off, false);
            ZeroSpanDelayComp.UserEnabled = true;
            Add(ZeroSpanDelayComp);

			// Both flags follow the parameter's Enabled state at construction, so a disabled
			// parameter gives a key that is hidden as well as disabled.
			ZeroSpanDelayComp.Enabled = m_zeroSpanDelayComp.Enabled;
			ZeroSpanDelayComp.Visible = m_zeroSpanDelayComp.Enabled;
		}

		/// <summary>
		/// Clicking Delay marks whichever level key matches the current level type as active.
		/// </summary>
		private void OnDelayClicked(object sender, EventArgs e)
		{
			IEnumParameter parm = _dataDictionary["RFBurst Trigger Level Type"] as IEnumParameter;
			RfBurstTriggerLevelType type = (RfBurstTriggerLevelType)parm.Value;
			if (type == RfBurstTriggerLevelType.Relative)
			{
				RelLevel.KeyState = SoftKeyStates.Active;
			}
			else
			{
				AbsLevel.KeyState = SoftKeyStates.Active;
			}
		}

		private void OnLevelTypeValueChanged(object sender, EventArgs e)
		{
			UpdateLevelType(false, e);
		}

		/// <summary>
		/// Relative is chosen only when three things hold: the enum value is Relative, the enum
		/// defines a Relative member, and relative values are available. For example, a value of
		/// Relative with the availability flag false falls to the else branch, so AbsLevel is
		/// highlighted and the absolute parameter is used.
		/// </summary>
		private void UpdateLevelType(bool force, EventArgs e)
		{
			IEnumParameter levelType = _dataDictionary["RFBurst Trigger Level Type"] as IEnumParameter;
			bool relEnumSupported = false;
			if (levelType.GetEnumMemberInfo(RfBurstTriggerLevelType.Relative) != null)
			{
				relEnumSupported = true;
			}
			RfBurstTriggerLevelType value = (RfBurstTriggerLevelType)levelType.Value;
			if (value.Equals(RfBurstTriggerLevelType.Relative) && relEnumSupported && _isRfBurstRelValAvialable)
			{
				IRelativeAmplitudeParameter relLevel = _dataDictionary["RFBurst Trigger Level Rel"] as IRelativeAmplitudeParameter;
				// The key highlight is always updated, but the active function changes only when
				// forced or when ShouldUpdateActiveFunc allows it.
				if (force || ShouldUpdateActiveFunc(e))
				{
					ActiveFunction = RelLevel;
					ActiveFunction.SelectedDataParameter = relLevel;

					// Unhighlight Delay if it was active to avoid confusion 
					if (Delay.KeyState == SoftKeyStates.Active) Delay.KeyState = SoftKeyStates.Enabled;
				}
				RelLevel.KeyState = SoftKeyStates.Active;
				AbsLevel.KeyState = SoftKeyStates.Enabled;
			}
			else
			{
				IAmplitudeParameter absLevel = _dataDictionary["RFBurst Trigger Level Abs"] as IAmplitudeParameter;
				if (force || ShouldUpdateActiveFunc(e))
				{
					ActiveFunction = AbsLevel;
					ActiveFunction.SelectedDataParameter = absLevel;

					// Unhighlight Delay if it was active to avoid confusion 
					if (Delay.KeyState == SoftKeyStates.Active) Delay.KeyState = SoftKeyStates.Enabled;
				}
				RelLevel.KeyState = SoftKeyStates.Enabled;
				AbsLevel.KeyState = SoftKeyStates.Active;
			}
		}

		private void UpdateTotalTime(object sender, EventArgs e)
		{
			// Produces "Total" from the resources, a space, then the total-time parameter's
			// formatted value.
			_AcqPerTrigger.SupplementalText = ResourceCatalog.SoftpanelResources.Total + " " + _totalTime.FormattedValue;
		}

		/// <summary>
		/// Returns false for an ActiveContextEventArgs whose IsPrevious is false. Otherwise it
		/// returns true only when the active function is a level key or none. So a level-type
		/// change while Delay is the active function leaves Delay in place.
		/// </summary>
		private bool ShouldUpdateActiveFunc(EventArgs e)
		{
			ActiveContextEventArgs activeContextEvent = e as ActiveContextEventArgs;
			if ((activeContextEvent != null) && (!activeContextEvent.IsPrevious))
			{
				return false;
			}

			return ActiveFunction == RelLevel
				|| ActiveFunction == AbsLevel
				|| ActiveFunction == null;
		}

		private void OnActiveContext(object sender, EventArgs e)
		{
			// Force stays true for non-context args and for context args with IsPrevious false;
			// then UpdateLevelType always resets the active function. With IsPrevious true, force
			// is false, and ShouldUpdateActiveFunc decides from the current active function.
			bool force = true;
			ActiveContextEventArgs activeArgs = e as ActiveContextEventArgs;
			if ((activeArgs != null) && (activeArgs.IsPrevious))
			{
				force = false;
			}

			UpdateLevelType(force, e);

		}

        private void OnRelLevelDisabledClick(object sender, EventArgs e)
        {
            // Posts a settings-conflict error through the instrument's message service instead of
            // changing any setting.
            var messageService = InstrumentServiceProvider.GetService<IMessageService>();
            messageService.PostErrorMsg(
                Keysight.Ccl.Api.ScpiStatusNumber.SETTINGS_CONFLICT,
                "Relative Trigger needs hardware support for this meas");
        }
    }
}
