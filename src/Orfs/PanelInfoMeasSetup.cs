/*
 * Builds the two-page Meas Setup softkey panel for the ORFS measurement and keeps its labels in
 * step with the measurement's parameters. The constructor creates the first-page keys, a page
 * break and then the second-page keys. After that it picks help contexts from the Gsm or Edge mode
 * passed in args. ConnectEvents attaches value-changed handlers to parameters in the data
 * dictionary. Each handler queues a label refresh on the parent control through SafeBeginInvoke.
 * OnActiveContext runs the same refresh methods all at once, and SwitchSoftkeyState enables or
 * disables the Mod Avg key from the current measurement type.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.Utils;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;
using Agilent.SA.Serialize;

using Agilent.SA.MAC.Orfs;
using SSoftpanelResources = Agilent.SA.Application.ResourceCatalog.SoftpanelResources;
using OrfsMeasType = Agilent.SA.MAC.Orfs.MeasType;
using OrfsMeasMethod = Agilent.SA.MAC.Orfs.MeasMethod;

namespace Agilent.SA.Measurements.Orfs
{
	/// <summary>
	/// Summary description for PanelInfoMeasSetup.
	/// </summary>
	public class PanelInfoMeasSetup : SoftPanelInfo
	{
		/// <summary>
		/// Dictionary passed to the constructor; MeasType, MeasMethod, offset and IFGain lookups go
		/// through it, while other lookups use the base class's _dataDictionary.
		/// </summary>
		IDataDictionary m_data;
		/// <summary>
		/// Set only from args[0]; it is forwarded to every branch panel so they open in the same
		/// mode.
		/// </summary>
		private MeasMode m_measMode;

		/// <summary>
		/// Cached at construction and read by SwitchMeasMethodSoftkeyLabel without a null check.
		/// </summary>
		private IEnumParameter m_measMethod;
		/// <summary>
		/// Cached at construction and read by both SwitchMeasTypeSoftkeyLabel and
		/// SwitchSoftkeyState.
		/// </summary>
		private IEnumParameter m_measType;

		protected IActiveFunctionSoftKeyInfo m_avgHoldNumButton;
		protected IBranchSoftKeyInfo m_measTypeButton;
		protected IBranchSoftKeyInfo m_modAvgButton;
		protected IBranchSoftKeyInfo m_powerRefCarrButton;
		protected IBranchSoftKeyInfo m_measMethodButton;
		protected IRotarySoftKeyInfo m_nonContiguousRegionButton;
		protected IBranchSoftKeyInfo m_advancedButton;
		protected IGreenSoftKeyInfo m_measPresetButton;

		/// <summary>
		/// args[0] is expected to hold a boxed MeasMode; other entries are not read.
		/// </summary>
		public PanelInfoMeasSetup(IDataDictionary data, object[]args) : base(data, args)
		{
			m_data = data;

			// If args is null or its first element is null, m_measMode keeps the enum's default
			// value, and the help-context switch below changes nothing unless that default is Gsm
			// or Edge.
			if (args != null && args[0]!=null)
				m_measMode = (MeasMode) args[0];

			m_measMethod = DDUtil.NullCheck(m_data, "MeasMethod") as IEnumParameter;
			m_measType = DDUtil.NullCheck(m_data, "MeasType") as IEnumParameter;

			_morePageAuto = true;
			// Keys added before AddPageBreak fill the first page and keys added after it fill the
			// second, so these three calls must stay in this order.
			InitializeMeasSetupPanel1();
			this.AddPageBreak();
			InitializeMeasSetupPanel2();

			// This must run after both initialize methods, because it casts and writes to button
			// fields that those methods assign.
			switch(m_measMode)
			{
				case MeasMode.Gsm:
					// Gsm mode gives the panel and each key a help context number; the Edge branch
					// below sets the same keys with its own numbers.
					HelpContext = 14007;
					((ISoftKeyInfo)m_avgHoldNumButton).HelpContext = 14022;
					((ISoftKeyInfo)m_measTypeButton).HelpContext = 14023;
					((ISoftKeyInfo)m_modAvgButton).HelpContext = 14052;
					((ISoftKeyInfo)m_powerRefCarrButton).HelpContext = 14071;
					((ISoftKeyInfo)m_measMethodButton).HelpContext = 14024;
					((ISoftKeyInfo)m_advancedButton).HelpContext = 14032;
					((ISoftKeyInfo)m_measPresetButton).HelpContext = 14053;
					((ISoftKeyInfo)m_nonContiguousRegionButton).HelpContext = 14079;
					break;

				// Any other mode value matches no case, so the panel and its keys keep whatever
				// HelpContext they already had.
				case MeasMode.Edge:
					HelpContext = 11003;
					((ISoftKeyInfo)m_avgHoldNumButton).HelpContext = 11022;
					((ISoftKeyInfo)m_measTypeButton).HelpContext = 11023;
					((ISoftKeyInfo)m_modAvgButton).HelpContext = 11052;
					((ISoftKeyInfo)m_powerRefCarrButton).HelpContext = 11071;
					((ISoftKeyInfo)m_measMethodButton).HelpContext = 11024;
					((ISoftKeyInfo)m_advancedButton).HelpContext = 11032;
					((ISoftKeyInfo)m_measPresetButton).HelpContext = 11053;
					((ISoftKeyInfo)m_nonContiguousRegionButton).HelpContext = 11080;
					break;
			}


			this.Name = "MeasSetupPanel";
			this.Title = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.MeasSetup);

			// Runs the label and state refresh when the panel becomes the active context.
			this.ActiveContext = new EventHandler(OnActiveContext);

		}

		/// <summary>
		/// Creates, configures and adds the six first-page keys; the Add calls at the end set their
		/// order on the page.
		/// </summary>
		private void InitializeMeasSetupPanel1()
		{
			m_avgHoldNumButton = SoftKeyInfoFactory.CreateInstance(m_avgHoldNumButton);
			m_measTypeButton = SoftKeyInfoFactory.CreateInstance(m_measTypeButton);
			m_modAvgButton = SoftKeyInfoFactory.CreateInstance(m_modAvgButton);
			m_powerRefCarrButton = SoftKeyInfoFactory.CreateInstance(m_powerRefCarrButton);
			m_measMethodButton = SoftKeyInfoFactory.CreateInstance(m_measMethodButton);
			m_nonContiguousRegionButton = SoftKeyInfoFactory.CreateInstance(m_nonContiguousRegionButton);

			// The key shows an On/Off pair next to the number: OrfsAverageState drives the On/Off
			// pair, and OrfsAverageNumber drives the count.
			m_avgHoldNumButton.BinaryVisible = true;
			m_avgHoldNumButton.BinaryLeftText = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.On);
			m_avgHoldNumButton.BinaryRightText = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Off);
			m_avgHoldNumButton.ButtonStyle = ActiveFunctionStyle.BinaryNumeric;
			((ISoftKeyInfo)m_avgHoldNumButton).Enabled = true;
			((ISoftKeyInfo)m_avgHoldNumButton).KeyState = SoftKeyStates.None;
			m_avgHoldNumButton.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.AvgBurst);
			((ISoftKeyInfo)m_avgHoldNumButton).Name = "m_avgHoldNumButton";
			((ISoftKeyInfo)m_avgHoldNumButton).UserEnabled = false;
			((ISoftKeyInfo)m_avgHoldNumButton).Visible = true;
			((ISoftKeyInfo)m_avgHoldNumButton).InAllPages = false;
			m_avgHoldNumButton.SelectedDataParameter = _dataDictionary["OrfsAverageNumber"] as INumericParameter;
			// SafeGet is used for the boolean, while the numeric parameter comes from the indexer
			// with an as-cast; either way a missing or mistyped entry leaves the binding null.
			m_avgHoldNumButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("OrfsAverageState");

			m_measTypeButton.ButtonStyle = BranchStyle.Supplemental;
			((ISoftKeyInfo)m_measTypeButton).KeyState = SoftKeyStates.None;
			m_measTypeButton.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.MeasType);
			((ISoftKeyInfo)m_measTypeButton).Name = "m_measTypeButton";
			((ISoftKeyInfo)m_measTypeButton).SelectedKeyState = false;
			// Placeholder shown until OnActiveContext calls SwitchMeasTypeSoftkeyLabel and writes
			// the real value.
			m_measTypeButton.SupplementalText = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Modulation);
			((ISoftKeyInfo)m_measTypeButton).UserEnabled = false;
			((ISoftKeyInfo)m_measTypeButton).Visible = true;
			((IBranchInfo)m_measTypeButton).BranchContext
				= new SoftPanelActivationInfo(typeof(PanelInfoMeasType), new Object[] {m_measMode}, WindowTypes.Standard);

			m_modAvgButton.ButtonStyle = BranchStyle.TwoLineSupplemental;
			((ISoftKeyInfo)m_modAvgButton).Enabled = true;
			((ISoftKeyInfo)m_modAvgButton).KeyState = SoftKeyStates.None;
			m_modAvgButton.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.ModAvg);
			// The two supplemental lines start as Log-Pwr Avg / Video; SwitchModAvgSoftKeyLabel
			// overwrites them from ModAverageMethod.
			m_modAvgButton.SupplementalText = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.LogPwrAvg);
			m_modAvgButton.SupplementalText2 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Video);
			((ISoftKeyInfo)m_modAvgButton).Name = "m_modAvgButton";
			((ISoftKeyInfo)m_modAvgButton).UserEnabled = false;
			((ISoftKeyInfo)m_modAvgButton).Visible = true;
			((IBranchInfo)m_modAvgButton).BranchContext
				= new SoftPanelActivationInfo(typeof(ModAvgPanelInfo), new Object[] {m_measMode});

			m_powerRefCarrButton.ButtonStyle = BranchStyle.TwoLineIndirect;
			((ISoftKeyInfo)m_powerRefCarrButton).KeyState = SoftKeyStates.None;
			// Labels for this key come straight from the resource catalog rather than through
			// ApplicationResourceHelper.
			m_powerRefCarrButton.LabelText1 = SSoftpanelResources.PowerRef;
			m_powerRefCarrButton.LabelText2 = SSoftpanelResources.Carrier;
			((ISoftKeyInfo)m_powerRefCarrButton).Name = "m_powerRefCarrButton";
			((ISoftKeyInfo)m_powerRefCarrButton).UserEnabled = false;
			((ISoftKeyInfo)m_powerRefCarrButton).Visible = true;
			((IBranchInfo)m_powerRefCarrButton).BranchContext
				= new SoftPanelActivationInfo(typeof(PanelInfoPowerRefCarrier), new Object[] {m_measMode}, WindowTypes.Standard);

			m_measMethodButton.ButtonStyle = BranchStyle.TwoLineSupplemental;
			((ISoftKeyInfo)m_measMethodButton).KeyState = SoftKeyStates.None;
			m_measMethodButton.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.MeasMethod);
			((ISoftKeyInfo)m_measMethodButton).Name = "m_measMethodButton";
			((ISoftKeyInfo)m_measMethodButton).SelectedKeyState = false;
			// Initial text only; SwitchMeasMethodSoftkeyLabel replaces it and adds a bracketed
			// detail line.
			m_measMethodButton.SupplementalText = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.MultiOffset);
			((ISoftKeyInfo)m_measMethodButton).UserEnabled = false;
			((ISoftKeyInfo)m_measMethodButton).Visible = true;
			((IBranchInfo)m_measMethodButton).BranchContext
				= new SoftPanelActivationInfo(typeof(PanelInfoMeasMethod), new Object[] {m_measMode}, WindowTypes.Standard);

			// The rotary key cycles through two elements, Inner and Outer, and is bound to the
			// NonContiguousRegion enum parameter.
			m_nonContiguousRegionButton.AddElement(SSoftpanelResources.Inner, NonContiguousRegion.Inner);
			m_nonContiguousRegionButton.AddElement(SSoftpanelResources.Outer, NonContiguousRegion.Outer);
			m_nonContiguousRegionButton.ButtonStyle = RotaryStyle.TwoLine;
			((ISoftKeyInfo)m_nonContiguousRegionButton).Enabled = true;
			((ISoftKeyInfo)m_nonContiguousRegionButton).KeyState = SoftKeyStates.None;
			m_nonContiguousRegionButton.LabelText1 = SSoftpanelResources.NonContiguous;
			m_nonContiguousRegionButton.LabelText2 = SSoftpanelResources.MeasRegion;
			((ISoftKeyInfo)m_nonContiguousRegionButton).Name = "m_nonContiguousRegionButton";
			// If the entry is missing or is not an IEnumParameter, the binding is null.
			m_nonContiguousRegionButton.SelectedEnumParameter = _dataDictionary["NonContiguousRegion"] as IEnumParameter;
			((ISoftKeyInfo)m_nonContiguousRegionButton).UserEnabled = true;
			((ISoftKeyInfo)m_nonContiguousRegionButton).Visible = true;

			// Add order sets the key positions on the page: average, type, mod avg, power ref,
			// method, region.
			this.Add(m_avgHoldNumButton);
			this.Add(m_measTypeButton);
			this.Add(m_modAvgButton);
			this.Add(m_powerRefCarrButton);
			this.Add(m_measMethodButton);
			this.Add(m_nonContiguousRegionButton);
		}


		/// <summary>
		/// Creates the second-page keys: Advanced opens AdvancedPanelInfo, and Meas Preset runs
		/// OnMeasPresetButtonClicked when clicked.
		/// </summary>
		private void InitializeMeasSetupPanel2()
		{
			m_advancedButton = SoftKeyInfoFactory.CreateInstance(m_advancedButton);
			m_measPresetButton = SoftKeyInfoFactory.CreateInstance(m_measPresetButton);

			m_advancedButton.ButtonStyle = BranchStyle.Normal;
			((ISoftKeyInfo)m_advancedButton).KeyState = SoftKeyStates.None;
			m_advancedButton.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Advanced);
			((ISoftKeyInfo)m_advancedButton).Name = "m_advancedButton";
			((ISoftKeyInfo)m_advancedButton).SelectedKeyState = false;
			((ISoftKeyInfo)m_advancedButton).UserEnabled = false;
			((ISoftKeyInfo)m_advancedButton).Visible = true;
			((IBranchInfo)m_advancedButton).BranchContext
				= new SoftPanelActivationInfo(typeof(AdvancedPanelInfo), new Object[] {m_measMode});

			m_measPresetButton.ButtonStyle = GreenButtonStyle.Normal;
			((ISoftKeyInfo)m_measPresetButton).KeyState = SoftKeyStates.None;
			m_measPresetButton.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.MeasPreset);
			((ISoftKeyInfo)m_measPresetButton).Name = "m_measPresetButton";
			((ISoftKeyInfo)m_measPresetButton).SelectedKeyState = false;
			((ISoftKeyInfo)m_measPresetButton).UserEnabled = false;
			((ISoftKeyInfo)m_measPresetButton).Visible = true;
			((ISoftKeyInfo)m_measPresetButton).Click = new EventHandler(OnMeasPresetButtonClicked);

			// Four blank keys fill the first four slots of the second page, so Advanced and Meas
			// Preset land in the fifth and sixth slots.
			base.AddBlankKey();
			base.AddBlankKey();
			base.AddBlankKey();
			base.AddBlankKey();
			Add(m_advancedButton);
			Add(m_measPresetButton);
		}

		/// <summary>
		/// Updates every label and the Mod Avg enabled state at once, so the panel shows current
		/// values even if they changed while handlers were detached.
		/// </summary>
		private void OnActiveContext(object sender, EventArgs ea)
		{
			SwitchMeasTypeSoftkeyLabel();
			SwitchModAvgSoftKeyLabel();
			SwitchPowerRefCarrSoftKeyLabel();
			SwitchMeasMethodSoftkeyLabel();
			SwitchNonContiguousRegionSoftkeyLabel();
			// Runs after SwitchMeasTypeSoftkeyLabel, but it depends only on m_measType and not on
			// any label.
			SwitchSoftkeyState();
		}

		/// <summary>
		/// Each subscription is guarded by a null check, so a parameter missing from the dictionary
		/// is skipped rather than subscribed.
		/// </summary>
		protected override void ConnectEvents()
		{
			base.ConnectEvents ();

			IEnumParameter measTypeParam = m_data["MeasType"] as IEnumParameter;
			if (measTypeParam != null)
			{
				measTypeParam.AfterValueChanged += this.OnMeasTypeValueChanged;
			}

			IEnumParameter modAvgParam = _dataDictionary["ModAverageMethod"] as IEnumParameter;
			if (modAvgParam != null)
			{
				modAvgParam.AfterValueChanged += this.OnModAvgValueChanged;
			}

			IEnumParameter powRefCarrParam = _dataDictionary.SafeGet<IEnumParameter>("PowRefCarrierType");
			if (powRefCarrParam != null)
			{
				powRefCarrParam.AfterValueChanged += this.OnPowerRefCarrValueChanged;
			}

			IEnumParameter measMethodParam = m_data["MeasMethod"] as IEnumParameter;
			if (measMethodParam != null)
			{
				measMethodParam.AfterValueChanged += this.OnMeasMethodValueChanged;
			}

			// MultiOffsetFreqList, SingleOffsetFreq and WidebandNoise share the Meas Method
			// handler because their values appear in that key's second line.
			IEnumParameter multiOffsetParam = m_data["MultiOffsetFreqList"] as IEnumParameter;
			if (multiOffsetParam != null)
			{
				multiOffsetParam.AfterValueChanged += this.OnMeasMethodValueChanged;
			}

			IFrequencyParameter singleOffsetParam = m_data["SingleOffsetFreq"] as IFrequencyParameter;
			if (singleOffsetParam != null)
			{
				singleOffsetParam.AfterValueChanged += this.OnMeasMethodValueChanged;
			}

			IBooleanParameter widebandNoiseParam = m_data["WidebandNoise"] as IBooleanParameter;
			if (widebandNoiseParam != null)
			{
				widebandNoiseParam.AfterValueChanged += this.OnMeasMethodValueChanged;
			}

			IBooleanParameter ifGainParam = m_data["IFGain"] as IBooleanParameter;
			if (ifGainParam != null)
			{
				ifGainParam.AfterValueChanged += this.OnIfGainStateValueChanged;
			}
		}

		/// <summary>
		/// Mirrors ConnectEvents key by key and handler by handler; a new subscription needs a
		/// matching removal here, or the handler stays attached to the parameter.
		/// </summary>
		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();

			IEnumParameter measTypeParam = m_data["MeasType"] as IEnumParameter;
			if (measTypeParam != null)
			{
				measTypeParam.AfterValueChanged -= this.OnMeasTypeValueChanged;
			}

			IEnumParameter modAvgParam = _dataDictionary["ModAverageMethod"] as IEnumParameter;
			if (modAvgParam != null)
			{
				modAvgParam.AfterValueChanged -= this.OnModAvgValueChanged;
			}

			IEnumParameter powRefCarrParam = _dataDictionary.SafeGet<IEnumParameter>("PowRefCarrierType");
			if (powRefCarrParam != null)
			{
				powRefCarrParam.AfterValueChanged -= this.OnPowerRefCarrValueChanged;
			}

			IEnumParameter measMethodParam = m_data["MeasMethod"] as IEnumParameter;
			if (measMethodParam != null)
			{
				measMethodParam.AfterValueChanged -= this.OnMeasMethodValueChanged;
			}

			IEnumParameter multiOffsetParam = m_data["MultiOffsetFreqList"] as IEnumParameter;
			if (multiOffsetParam != null)
			{
				multiOffsetParam.AfterValueChanged -= this.OnMeasMethodValueChanged;
			}

			IFrequencyParameter singleOffsetParam = m_data["SingleOffsetFreq"] as IFrequencyParameter;
			if (singleOffsetParam != null)
			{
				singleOffsetParam.AfterValueChanged -= this.OnMeasMethodValueChanged;
			}

			IBooleanParameter widebandNoiseParam = m_data["WidebandNoise"] as IBooleanParameter;
			if (widebandNoiseParam != null)
			{
				widebandNoiseParam.AfterValueChanged -= this.OnMeasMethodValueChanged;
			}

			IBooleanParameter ifGainParam = m_data["IFGain"] as IBooleanParameter;
			if (ifGainParam != null)
			{
				ifGainParam.AfterValueChanged -= this.OnIfGainStateValueChanged;
			}
		}

		#region Meas Setup_Meas Type
		/// <summary>
		/// The parameter event may come from another thread, so the update is queued on
		/// ParentControl. Both the label and the Mod Avg enabled state are refreshed, because that
		/// state depends on the measurement type.
		/// </summary>
		private void OnMeasTypeValueChanged(object sender, System.EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(ParentControl,
				new MethodInvoker(() => { SwitchMeasTypeSoftkeyLabel(); SwitchSoftkeyState(); }));
		}

		/// <summary>
		/// Only four types have cases. Any other value leaves both lines as they were. Every case
		/// except FullFrameModFast clears the second line, and that one case shows "Fast" there.
		/// </summary>
		private void SwitchMeasTypeSoftkeyLabel()
		{
			switch ((OrfsMeasType)m_measType.Value)
			{
				case OrfsMeasType.ModAndSwitch:
					m_measTypeButton.SupplementalText = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.ModAndSwitch);
					m_measTypeButton.SupplementalText2 = string.Empty;
					break;
				case OrfsMeasType.Modulation:
					m_measTypeButton.SupplementalText = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Modulation);
					m_measTypeButton.SupplementalText2 = string.Empty;
					break;
				case OrfsMeasType.Switching:
					m_measTypeButton.SupplementalText = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Switching);
					m_measTypeButton.SupplementalText2 = string.Empty;
					break;
				case OrfsMeasType.FullFrameModFast:
					m_measTypeButton.SupplementalText = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.FullFrameMod);
					m_measTypeButton.SupplementalText2 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Fast);
					break;
			}
		}
		#endregion

		#region Mod Avg
		/// <summary>
		/// Only the label is refreshed here; the enabled state depends on measurement type, not on
		/// the averaging method.
		/// </summary>
		private void OnModAvgValueChanged(object sender, System.EventArgs e)
		{
			MethodInvoker invoker = new MethodInvoker(() => { SwitchModAvgSoftKeyLabel(); });
			ControlsHelper.SafeBeginInvoke(ParentControl, invoker);
		}

		/// <summary>
		/// Reads the parameter fresh on each call. If the entry is missing, or the value is neither
		/// PwrAvgRms nor LogPwrAvgVideo, the key keeps its previous text.
		/// </summary>
		private void SwitchModAvgSoftKeyLabel()
		{
			IEnumParameter modAvgParam = _dataDictionary["ModAverageMethod"] as IEnumParameter;
			if (modAvgParam != null)
			{
				switch ((ModAverage)modAvgParam.Value)
				{
					case ModAverage.PwrAvgRms:
						m_modAvgButton.SupplementalText = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.PwrAvg);
						m_modAvgButton.SupplementalText2 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Rms);
						break;
					case ModAverage.LogPwrAvgVideo:
						m_modAvgButton.SupplementalText = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.LogPwrAvg);
						m_modAvgButton.SupplementalText2 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Video);
						break;
				}
			}
		}
		#endregion

		#region Power Ref Carrier
		/// <summary>
		/// Queued to ParentControl like the other handlers so the key is updated from the UI
		/// thread.
		/// </summary>
		private void OnPowerRefCarrValueChanged(object sender, System.EventArgs e)
		{
			MethodInvoker invoker = new MethodInvoker(() => { SwitchPowerRefCarrSoftKeyLabel(); });
			ControlsHelper.SafeBeginInvoke(ParentControl, invoker);
		}

		/// <summary>
		/// Uses SafeGet, so a missing PowRefCarrierType entry leaves the indirect text unchanged;
		/// the two values map to fixed English strings.
		/// </summary>
		private void SwitchPowerRefCarrSoftKeyLabel()
		{
			IEnumParameter powRefCarrParam = _dataDictionary.SafeGet<IEnumParameter>("PowRefCarrierType");
			if (powRefCarrParam != null)
			{
				switch ((PowRefCarrierType)powRefCarrParam.Value)
				{
					case PowRefCarrierType.RefCarrier:
						m_powerRefCarrButton.IndirectText = "Ref Carrier";
						break;
					case PowRefCarrierType.MaxPowerCarrier:
						m_powerRefCarrButton.IndirectText = "Max Power Carrier";
						break;
				}
			}
		}
		#endregion

		#region Meas Method
		/// <summary>
		/// Shared by four parameters, so any change in method, offset list, single offset or
		/// wideband noise rebuilds the whole Meas Method label.
		/// </summary>
		private void OnMeasMethodValueChanged(object sender, System.EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(ParentControl,
				new MethodInvoker(() => { SwitchMeasMethodSoftkeyLabel(); SwitchSoftkeyState(); }));
		}

		/// <summary>
		/// The first line names the method and the second shows its detail in brackets. For
		/// example, Swept with WidebandNoise true gives "[WB Noise: On]", and SingleOffset shows
		/// the offset's formatted value, such as "[" + value + "]". A missing detail parameter
		/// leaves the second line empty.
		/// </summary>
		private void SwitchMeasMethodSoftkeyLabel()
		{
			OrfsMeasMethod measMethod = (OrfsMeasMethod)m_measMethod.Value;
			switch (measMethod)
			{
				case OrfsMeasMethod.MultiOffset:
				{
					m_measMethodButton.SupplementalText = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.MultiOffset);
					IEnumParameter multiOffsetParam = _dataDictionary.SafeGet<IEnumParameter>("MultiOffsetFreqList");
					if (multiOffsetParam != null)
						m_measMethodButton.SupplementalText2 = "[" + multiOffsetParam.FormattedValue + "]";
					else
						m_measMethodButton.SupplementalText2 = string.Empty;
					break;
				}
				case OrfsMeasMethod.SingleOffset:
				{
					m_measMethodButton.SupplementalText = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.SingleOffset);
					IFrequencyParameter singleOffsetParam = _dataDictionary.SafeGet<IFrequencyParameter>("SingleOffsetFreq");
					if (singleOffsetParam != null)
						m_measMethodButton.SupplementalText2 = "[" + singleOffsetParam.FormattedValue + "]";
					else
						m_measMethodButton.SupplementalText2 = string.Empty;
					break;
				}
				case OrfsMeasMethod.Swept:
				{
					m_measMethodButton.SupplementalText = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Swept);
					IBooleanParameter widebandNoiseParam = _dataDictionary.SafeGet<IBooleanParameter>("WidebandNoise");
					if (widebandNoiseParam != null)
					{
						// The cast to IParameter<bool> reads the value as a plain bool.
						if (((IParameter<bool>)widebandNoiseParam).Value)
							m_measMethodButton.SupplementalText2 = "[WB Noise: On]";
						else
							m_measMethodButton.SupplementalText2 = "[WB Noise: Off]";
					}
					else
						m_measMethodButton.SupplementalText2 = string.Empty;
					break;
				}
			}
		}
		#endregion

		/// <summary>
		/// Shows the region key only when the platform database holds an EdgeEvoLicense entry set
		/// to true. A null database or a missing key hides it, and so does a false value.
		/// </summary>
		private void SwitchNonContiguousRegionSoftkeyLabel()
		{
			// Hard cast: the PlatformDatabase entry is expected to be a Hashtable or null.
			Hashtable platformDatabase = (Hashtable)_dataDictionary["PlatformDatabase"];
			bool edgeEvoLicensed = false;
			if (platformDatabase != null && platformDatabase.ContainsKey("EdgeEvoLicense"))
			{
				edgeEvoLicensed = (bool)platformDatabase["EdgeEvoLicense"];
			}

			((ISoftKeyInfo)m_nonContiguousRegionButton).Visible = edgeEvoLicensed;
		}

		/// <summary>
		/// Unlike the other handlers, this one calls its refresh directly instead of queuing it on
		/// ParentControl.
		/// </summary>
		private void OnIfGainStateValueChanged(object sender, System.EventArgs e)
		{
			SwitchIfGainSoftkeyLabel();
		}

		private void SwitchIfGainSoftkeyLabel()
		{
			IBooleanParameter ifGainParam = m_data["IFGain"] as IBooleanParameter;
			if (ifGainParam != null)
			{
				bool ifGainOn = ((IParameter<bool>)ifGainParam).Value;
			}
		}

		/// <summary>
		/// Mod Avg is disabled only when the measurement type is Switching and enabled for every
		/// other type, so ModAndSwitch keeps it enabled.
		/// </summary>
		private void SwitchSoftkeyState()
		{
			((ISoftKeyInfo)m_modAvgButton).Enabled = (OrfsMeasType)m_measType.Value != OrfsMeasType.Switching;
		}

		/// <summary>
		/// Does nothing while AppHelpProvider.State is true. Otherwise it fetches the IStateManager
		/// service and, if one is registered, calls Preset with PresetType.Measurement through its
		/// ISaveRecall interface.
		/// </summary>
		private void OnMeasPresetButtonClicked(object sender, EventArgs e)
		{
			if (!AppHelpProvider.State)
			{
				IStateManager stateManager = InstrumentServiceProvider.GetService<IStateManager>();
				if (stateManager != null)
				{
					((ISaveRecall)stateManager).Preset(PresetType.Measurement);
				}
			}
		}
	}
}
