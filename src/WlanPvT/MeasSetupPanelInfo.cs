/*
 * Builds a two-page measurement setup soft panel. The first page holds averaging, burst time and
 * ramp time keys bound to data dictionary parameters. A page break follows, then the limits,
 * threshold, IF gain and measurement preset keys. ConnectEvents subscribes to average type and IF
 * gain parameter changes. Their handlers queue ChangeAvgType or ChangeIfGain through
 * SafeBeginInvoke to update the average type key's supplemental text and the IF gain key's
 * readback and Auto state. When the panel becomes the active context, SyncPanelToDataObjects runs
 * the same updates directly, so the keys show current values without waiting for a change.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using System;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.WlanPvT
{
	/// <summary>
	/// Keys find their parameters in _dataDictionary by name string, so a parameter renamed
	/// elsewhere needs the matching string changed here and in ConnectEvents, DisconnectEvents,
	/// ChangeAvgType, ChangeIfGain and SyncPanelToDataObjects.
	/// </summary>
	class MeasSetupPanelInfo : SoftPanelInfo
	{
		/// <summary>
		/// Set from constructorArgs[0]. It is passed on to the limits and threshold subpanels and
		/// preset by the preset key.
		/// </summary>
		readonly MeasurementBase m_theMeas;

		/// <summary>
		/// Declare a private variable for each softkey.
		/// </summary>
		private IActiveFunctionSoftKeyInfo m_avgBurst;
		private IRotarySoftKeyInfo m_avgMode;
		private IBranchSoftKeyInfo m_avgType;
		private IActiveFunctionSoftKeyInfo m_burstTime;
		private IActiveFunctionSoftKeyInfo m_rampTimeLength;
		private IBranchSoftKeyInfo m_limits;
		private IBranchSoftKeyInfo m_threshold;
		private IAutoOneOfNSoftKeyInfo m_ifGain;
		private IGreenSoftKeyInfo m_measPreset;
		
		public MeasSetupPanelInfo(IDataDictionary dic,
			object[] constructorArgs)
			: base(dic, constructorArgs)
		{
			// The cast throws if the first argument is some other type, but lets a null argument
			// through, which leaves m_theMeas null.
			m_theMeas = (MeasurementBase)constructorArgs[0];

			InitializePanel1();

			// Keys added before this break form the first page and those added after it form the
			// second, so the two Initialize calls must stay in this order.
			AddPageBreak();

			InitializePanel2();
		}

		private void InitializePanel1()
		{

			// Each field is null until its factory call, so every property set below must come
			// after these calls.
			m_avgBurst = SoftKeyInfoFactory.CreateInstance(m_avgBurst);
			m_avgMode = SoftKeyInfoFactory.CreateInstance(m_avgMode);
			m_avgType = SoftKeyInfoFactory.CreateInstance(m_avgType);
			m_burstTime = SoftKeyInfoFactory.CreateInstance(m_burstTime);
			m_rampTimeLength = SoftKeyInfoFactory.CreateInstance(m_rampTimeLength);
			// This one key shows the average count from "Average Number" and the on/off state from
			// "Average State". BinaryToggle lets it flip the boolean, with On as the left text and
			// Off as the right.
			m_avgBurst.ButtonStyle = ActiveFunctionStyle.Double;
			m_avgBurst.Enabled = true;
			m_avgBurst.HelpContext = 46025;
			m_avgBurst.KeyState = SoftKeyStates.Normal;
			m_avgBurst.Name = "_avgBurst";
			m_avgBurst.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.AvgBurst);
			m_avgBurst.UserEnabled = false;
			m_avgBurst.Visible = true;
			m_avgBurst.SelectedDataParameter = _dataDictionary.SafeGet<INumericParameter>("Average Number");
			m_avgBurst.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("Average State");
			m_avgBurst.BinaryLeftText = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.On;
			m_avgBurst.BinaryRightText = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Off;
			m_avgBurst.BinaryVisible = true;
			m_avgBurst.BinaryToggle = true;

			m_avgMode.ButtonStyle = RotaryStyle.NextAboveBelow;
			m_avgMode.Enabled = true;
			m_avgMode.HelpContext = 46026;
			m_avgMode.KeyState = SoftKeyStates.Normal;
			m_avgMode.Name = "_avgMode";
			m_avgMode.LabelText1 = ResourceCatalog.SoftpanelResources.AverageMode;
			m_avgMode.UserEnabled = false;
			m_avgMode.Visible = true;
			// Each element pairs a label with an enum value, so the key shows the label matching
			// the current "Average Mode" value, exponential or repeat.
			m_avgMode.AddElement(ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Exp), ExpRepeatParameter.ExpRepeat.AVG_EXP);
			m_avgMode.AddElement(ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Repeat), ExpRepeatParameter.ExpRepeat.AVG_RPT);
			m_avgMode.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("Average Mode");

			m_avgType.ButtonStyle = BranchStyle.Vertical;
			m_avgType.HelpContext = 46027;
			m_avgType.Enabled = true;
			m_avgType.KeyState = SoftKeyStates.Normal;
			m_avgType.LabelText1 = ResourceCatalog.SoftpanelResources.AverageType;
			// This starting text matches the LinPwr case of ChangeAvgType. It is replaced whenever
			// the panel becomes active or the average type changes.
			m_avgType.SupplementalText = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.PwrAvg);
			m_avgType.SupplementalText2 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Rms);
			m_avgType.Name = "_avgType";
			m_avgType.UserEnabled = false;
			m_avgType.Visible = true;
			// Branches to the average type subpanel without constructor arguments, unlike the
			// limits and threshold branches.
			m_avgType.BranchContext = new SoftPanelActivationInfo(typeof(AvgTypePanelInfo));

			m_burstTime.ButtonStyle = ActiveFunctionStyle.Border;
			m_burstTime.Enabled = true;
			m_burstTime.HelpContext = 46028;
			m_burstTime.KeyState = SoftKeyStates.Normal;
			m_burstTime.Name = "_burtTime";
			m_burstTime.LabelText1 = "Burst Time";
			m_burstTime.UserEnabled = false;
			m_burstTime.Visible = true;
			m_burstTime.SelectedDataParameter = _dataDictionary.SafeGet<INumericParameter>("PvT_BurstTime");

			m_rampTimeLength.ButtonStyle = ActiveFunctionStyle.SingleBorder;
			m_rampTimeLength.Enabled = true;
			m_rampTimeLength.HelpContext = 46029;
			m_rampTimeLength.KeyState = SoftKeyStates.Normal;
			m_rampTimeLength.Name = "_RampTimeLength";
			m_rampTimeLength.LabelText1 = "Ramp Time";
			m_rampTimeLength.LabelText2 = "Length";
			m_rampTimeLength.UserEnabled = false;
			m_rampTimeLength.Visible = true;
			m_rampTimeLength.SelectedDataParameter = _dataDictionary.SafeGet<INumericParameter>("PvT_RampTimeLength");

			Add(m_avgBurst);
			Add(m_avgMode);
			Add(m_avgType);
			Add(m_burstTime);
			Add(m_rampTimeLength);

			// Leaves an empty slot after the five first-page keys.
			AddBlankKey();

			Title = ResourceCatalog.SoftpanelResources.MeasSetupTitle;
			Name = "MeasSetupPanel";
			// OnActiveContext runs SyncPanelToDataObjects each time the panel becomes the active
			// context.
			ActiveContext += OnActiveContext;
			HelpContext = 46024;
		}

		private void InitializePanel2()
		{
			m_limits = SoftKeyInfoFactory.CreateInstance(m_limits);
			m_threshold = SoftKeyInfoFactory.CreateInstance(m_threshold);
			m_ifGain = SoftKeyInfoFactory.CreateInstance(m_ifGain);
			m_measPreset = SoftKeyInfoFactory.CreateInstance(m_measPreset);
			m_limits.ButtonStyle = BranchStyle.Normal;
			m_limits.Enabled = true;
			m_limits.Enabled = true;
			m_limits.HelpContext = 46030;
			m_limits.KeyState = SoftKeyStates.Normal;
			m_limits.Name = "_limits";
			m_limits.LabelText1 = ResourceCatalog.SoftpanelResources.Limits;
			m_limits.UserEnabled = false;
			m_limits.Visible = true;
			// The subpanel gets m_theMeas as its constructor arguments, the same way this panel
			// got it.
			m_limits.BranchContext = new SoftPanelActivationInfo(typeof(LimitsPanelInfo), new object[] { m_theMeas });

			m_threshold.ButtonStyle = BranchStyle.Normal;
			m_threshold.Enabled = true;
			m_threshold.Enabled = true;
			m_threshold.HelpContext = 46034;
			m_threshold.KeyState = SoftKeyStates.Normal;
			m_threshold.Name = "_threshold";
			m_threshold.LabelText1 = ResourceCatalog.SoftpanelResources.Threshold;
			m_threshold.UserEnabled = false;
			m_threshold.Visible = true;
			m_threshold.BranchContext = new SoftPanelActivationInfo(typeof(ThresholdPanelInfo), new object[] { m_theMeas });

			m_ifGain.Readback1 = ResourceCatalog.SoftpanelResources.LowGainReadback;
			m_ifGain.Enabled = true;
			m_ifGain.HelpContext = 46039;
			m_ifGain.LabelText1 = ResourceCatalog.SoftpanelResources.IfGain;
			m_ifGain.KeyState = SoftKeyStates.Normal;
			m_ifGain.Name = "_ifGain";
			m_ifGain.UserEnabled = false;
			// The key appears only when IoUtils reports IF gain available. ChangeIfGain still
			// updates its readback and Auto state either way.
			m_ifGain.Visible = IoUtils.IFGainIsAvailable;
			m_ifGain.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>
				("IFGainAuto");
			m_ifGain.BranchContext = new SoftPanelActivationInfo( typeof(IfGainPanelInfo));

			m_measPreset.ButtonStyle = GreenButtonStyle.ShortText;
			m_measPreset.HelpContext = 46042;
			m_measPreset.Visible = true;
			m_measPreset.Enabled = true;
			m_measPreset.KeyState = SoftKeyStates.Normal;
			m_measPreset.Name = "_measPreset";
			m_measPreset.LabelText1 = ResourceCatalog.SoftpanelResources.MeasPreset;
			m_measPreset.UserEnabled = false;
			m_measPreset.Visible = true;
			m_measPreset.Click += OnMeasPresetClick;

			Add(m_limits);
			Add(m_threshold);
			// Blank keys space out the second page: limits and threshold, a gap, IF gain, a gap,
			// then preset.
			AddBlankKey();
			Add(m_ifGain);
			AddBlankKey();
			Add(m_measPreset);
		}

		protected override void ConnectEvents()
		{
			// Both IFGainAuto and IFGain feed OnIfGainChanged, because the IF gain key's display
			// depends on both values. DisconnectEvents must remove these same handlers from the
			// same parameters.
			base.ConnectEvents();
			if (_dataDictionary != null)
			{
				IEnumParameter enumDo = (IEnumParameter)_dataDictionary.SafeBind
					("Average Type PvT", typeof(IEnumParameter));
				if (enumDo != null)
				{
					enumDo.AfterValueChanged += OnAvgTypeChanged;
				}
				IBooleanParameter booleanDo = (IBooleanParameter)_dataDictionary.SafeBind
					("IFGainAuto", typeof(IBooleanParameter));
				if (booleanDo != null)
				{
					booleanDo.AfterValueChanged += OnIfGainChanged;
				}
				IBooleanParameter newbooleanDo = (IBooleanParameter)_dataDictionary.SafeBind
					("IFGain", typeof(IBooleanParameter));
				if(newbooleanDo!=null)
				{
					newbooleanDo.AfterValueChanged += OnIfGainChanged;
				}
			}
		}

		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();
			if (_dataDictionary != null)
			{
				IEnumParameter enumDo = (IEnumParameter)_dataDictionary.SafeBind
					("Average Type PvT", typeof(IEnumParameter));
				if (enumDo != null)
				{
					enumDo.AfterValueChanged -= OnAvgTypeChanged;
				}
				IBooleanParameter booleanDo = (IBooleanParameter)_dataDictionary.SafeBind
					("IFGainAuto", typeof(IBooleanParameter));
				if (booleanDo != null)
				{
					booleanDo.AfterValueChanged -= OnIfGainChanged;
				}
				IBooleanParameter newbooleanDo = (IBooleanParameter)_dataDictionary.SafeBind
					("IFGain", typeof(IBooleanParameter));
				if (newbooleanDo != null)
				{
					newbooleanDo.AfterValueChanged -= OnIfGainChanged;
				}
			}
		}

		/// <summary>
		/// Does nothing when m_theMeas is null, which happens when constructorArgs[0] was null.
		/// </summary>
		protected void OnMeasPresetClick(object sender, EventArgs e)
		{
			if (m_theMeas != null)
			{
				m_theMeas.Preset();
			}
		}
		private void OnAvgTypeChanged(object sender, EventArgs e)
		{
			// The event handler does not touch the key. It hands ChangeAvgType to SafeBeginInvoke
			// with ParentControl, so the text change runs through that control.
			ControlsHelper.SafeBeginInvoke(ParentControl, ChangeAvgType);
		}
		/// <summary>
		/// Maps the average type to two supplemental lines. Log gives log-power average and video,
		/// and LinPwr gives power average and RMS. Any other value gives None with an empty second
		/// line.
		/// </summary>
		private void ChangeAvgType()
		{
			IEnumParameter enumDo = (IEnumParameter)_dataDictionary.SafeBind
				("Average Type PvT", typeof(IEnumParameter));
			// Reads Value without a null check, so callers must make sure "Average Type PvT"
			// binds, as SyncPanelToDataObjects does.
			AverageTypePvT avgType = (AverageTypePvT) enumDo.Value;

			if (avgType == AverageTypePvT.Log)
			{
				m_avgType.SupplementalText = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.LogPwrAvg);
				m_avgType.SupplementalText2 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Video);
			}
			else if (avgType == AverageTypePvT.LinPwr)
			{
				m_avgType.SupplementalText = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.PwrAvg);
				m_avgType.SupplementalText2 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Rms);
			}
			else
			{
				m_avgType.SupplementalText = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.None);
				m_avgType.SupplementalText2 = "";
			}
		}

		private void OnIfGainChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(ParentControl, ChangeIfGain);
		}
		/// <summary>
		/// The readback follows IFGain and Auto follows IFGainAuto, each on its own. For example,
		/// IFGain false with IFGainAuto true shows the low-gain readback with Auto set.
		/// </summary>
		private void ChangeIfGain()
		{
			IBooleanParameter isIFGainAuto = (IBooleanParameter)_dataDictionary.SafeBind
				("IFGainAuto", typeof(IBooleanParameter));
			IBooleanParameter isIFGain = (IBooleanParameter)_dataDictionary.SafeBind
				("IFGain", typeof(IBooleanParameter));

			bool valAuto = isIFGainAuto.Value;
			bool val = isIFGain.Value;

			if (val)
			{
				m_ifGain.Readback1 = ResourceCatalog.SoftpanelResources.HighGainReadback;
			}
			else
			{
				m_ifGain.Readback1 = ResourceCatalog.SoftpanelResources.LowGainReadback;
			}

			if (valAuto)
				m_ifGain.Auto = true;
			else
				m_ifGain.Auto = false;
		}

		/// <summary>
		/// ChangeAvgType and ChangeIfGain read bound parameters' Value without null checks, so this
		/// method calls each only after all of its parameters bind. It calls them directly, without
		/// SafeBeginInvoke.
		/// </summary>
		private void SyncPanelToDataObjects()
		{
			if (_dataDictionary != null)
			{
				IEnumParameter enumDo = (IEnumParameter) _dataDictionary.SafeBind
					("Average Type PvT", typeof(IEnumParameter));
				if (enumDo != null)
				{
					ChangeAvgType();
				}
				IBooleanParameter isIFGainAuto = (IBooleanParameter)_dataDictionary.SafeBind
					("IFGainAuto", typeof(IBooleanParameter));
				IBooleanParameter isIFGain = (IBooleanParameter)_dataDictionary.SafeBind
					("IFGain", typeof(IBooleanParameter));
				if (isIFGainAuto != null && isIFGain !=null)
				{
					ChangeIfGain();
				}
			}
		}

		private void OnActiveContext(object sender, EventArgs e)
		{
			SyncPanelToDataObjects();
		}
	}
}
