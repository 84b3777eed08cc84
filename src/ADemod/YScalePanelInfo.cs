/*
 * Builds the amplitude soft-key panel for the demodulation measurements and keeps its keys bound
 * to the parameters of whichever result window is current. The constructor creates and lays out
 * the keys, binds them to the current window, and assigns help ids, in that order. ConnectEvents
 * subscribes to window changes, total attenuation, range, microwave path and input port changes,
 * and pushes the current values once. DisconnectEvents removes those same subscriptions. Handlers
 * that rewrite key text are marshalled onto the parent control through SafeBeginInvoke. All
 * parameter lookups go through the shared _dataDictionary, and the window number comes from the
 * view container passed in args[0].
 */
using Agilent.Sa.System;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Data;
using Agilent.SA.Instrument.Shared.Utility;

using Agilent.SA.Instr;
using Agilent.SA.IO;
using Agilent.SA.Serialize;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;

using NRResultUI;

using System;
using System.Collections;
using System.Timers;
using System.Reflection;

using System.Linq;
using System.Windows.Threading;
using System.Windows.Media.Animation;
using System.IO;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using System.Windows.Forms;

namespace Agilent.SA.Measurements.ADemod
{
    using YRefPosition = Agilent.SA.Types.YRefPosition;
	/// <summary>
	/// Soft panel whose key set depends on installed hardware and licensing at construction time,
	/// and whose bindings and visibility follow the view container's current window afterwards.
	/// </summary>
	internal class YScalePanelInfo : SoftPanelInfo
	{
		/// <summary>
		/// Key descriptors created by SoftKeyInfoFactory in InitializePanel; each is null until
		/// then, so nothing may touch them before that call.
		/// </summary>
		protected IActiveFunctionSoftKeyInfo _refValue;
		protected IActiveFunctionSoftKeyInfo _scalePerDiv;
		protected IBranchSoftKeyInfo _attenuation;
		protected IBranchSoftKeyInfo _rfPowerRange;
		protected IActiveFunctionSoftKeyInfo _rfPowerRangeForFeGain;
		protected IRotarySoftKeyInfo _yScaleType;
		protected IBranchSoftKeyInfo _internalPreamp;
		protected IRotarySoftKeyInfo _refPosition;
		protected IRotarySoftKeyInfo _yAxisUnit;
		protected IOneOfNBranchSoftKeyInfo _microwavePathControl;

		/// <summary>
		/// Cached in ConnectEvents so that DisconnectEvents unsubscribes from the same parameter
		/// instance it subscribed to.
		/// </summary>
		private IRelativeAmplitudeParameter m_totalAttenuation;

		/// <summary>
		/// Assigned only from a non-null args[0], but BindData reads its CurrentWindow right after,
		/// so callers must pass the view container first.
		/// </summary>
		private ADemodViewContainer m_vc;
		/// <summary>
		/// Stays null when the dictionary has no "Microwave Path Control" entry; in that case the
		/// path key is disabled and no path or input port handlers are attached.
		/// </summary>
		private IEnumParameter m_microwavePathCtrl;

		public YScalePanelInfo(IDataDictionary dic, object[] args)
			: base(dic, args)
		{
			// args[3] is unboxed to int when present, so a non-int fourth argument throws; a value
			// of zero or less leaves HelpContext untouched here.
			if (null != args && 0 != args.Length && null != args[0])
			{
				m_vc = (ADemodViewContainer)args[0];
				if(args.Length > 3)
				{
					int helpContext = (int)args[3]; 
					if (helpContext > 0)
						this.HelpContext = helpContext;
				}		
			}
			// Order matters: BindData and AssignHelpID set properties on keys that InitializePanel
			// creates, and BindData also needs m_vc from above.
			InitializePanel();
			BindData();
			AssignHelpID();
			// Fires when the panel becomes active, refreshing the preamp and microwave path keys
			// through UpdateKeyState2.
			this.ActiveContext = new EventHandler(OnActiveContext);
			Name = "AmplitudePanel";
			Title = SoftpanelResources.AmplitudeTitle;
			this.HelpContext = 27130;
			// The reference value key starts as the active function.
			this.ActiveFunction = _refValue;
		}

		/// <summary>
		/// Creates every key, sets its fixed style, label and visibility, then adds keys in order,
		/// which sets their slots. Page 1: ref value, one range or attenuation key, scale/div,
		/// scale type or a blank, preamp (only on some hardware), ref position. Page 2: y axis unit
		/// or a blank, a blank, microwave path.
		/// </summary>
		private void InitializePanel()
		{
			_refValue = SoftKeyInfoFactory.CreateInstance(_refValue);
			_attenuation = SoftKeyInfoFactory.CreateInstance(_attenuation);
			_rfPowerRange = SoftKeyInfoFactory.CreateInstance(_rfPowerRange);
			_rfPowerRangeForFeGain = SoftKeyInfoFactory.CreateInstance(_rfPowerRangeForFeGain);
			_scalePerDiv = SoftKeyInfoFactory.CreateInstance(_scalePerDiv);
			_yScaleType = SoftKeyInfoFactory.CreateInstance(_yScaleType);
			_internalPreamp = SoftKeyInfoFactory.CreateInstance(_internalPreamp);
			_refPosition = SoftKeyInfoFactory.CreateInstance(_refPosition);
			_yAxisUnit = SoftKeyInfoFactory.CreateInstance(_yAxisUnit);
			_microwavePathControl = SoftKeyInfoFactory.CreateInstance(_microwavePathControl);
			// Set the fixed values (they don't vary with measurement state, so we can set them right away)
			_refValue.ButtonStyle = ActiveFunctionStyle.ActiveNumeric;
			_refValue.SetMultilineLabels(SoftpanelResources.RefValue);
			_refValue.Enabled = true;
			_refValue.KeyState = SoftKeyStates.KEY_OFF;
			_refValue.Name = "_refValue";
			_refValue.UserEnabled = false;
			_refValue.Visible = true;
			_attenuation.ButtonStyle = BranchStyle.BranchWithDirectValue2;
			// ExtMixActive is read once here, so this enable state reflects the input port at
			// construction time only.
			_attenuation.Enabled = !ExtMixActive;
			_attenuation.SetMultilineLabels(SoftpanelResources.Attenuation);
			_attenuation.KeyState = SoftKeyStates.KEY_OFF;
			_attenuation.Name = "_attenuation";
			_attenuation.UserEnabled = false;
			// Shown only when neither FE gain nor RF input power ranging is available.
			_attenuation.Visible = !IoUtils.FeGainAvailable() && !IoUtils.RFInputPowerRangingAvailable;
			// The activation callback lets OnAttenOrRangePanelActivated hide buttons on the child
			// panel when it opens.
			_attenuation.BranchContext = new SoftPanelActivationInfo(typeof(AttenuationPanelInfo), new EventHandler(OnAttenOrRangePanelActivated));
			_attenuation.HelpContext = 3003;
			_rfPowerRange.ButtonStyle = BranchStyle.BranchWithDirectValue;
			_rfPowerRange.SetMultilineLabels(SoftpanelResources.Range);
			_rfPowerRange.Enabled = !ExtMixActive && Agilent.SA.Utils.IoUtils.RFInputPowerRangingAvailable;
			_rfPowerRange.KeyState = SoftKeyStates.KEY_OFF;
			_rfPowerRange.Name = "_rfPowerRange";
			_rfPowerRange.UserEnabled = false;
			_rfPowerRange.Visible = Agilent.SA.Utils.IoUtils.RFInputPowerRangingAvailable;
			_rfPowerRange.BranchContext = new SoftPanelActivationInfo(typeof(RFInputPowerRangePanel), new EventHandler(OnAttenOrRangePanelActivated));
			_rfPowerRangeForFeGain.SetMultilineLabels(SoftpanelResources.Range);
			// Unlike the branch keys, this key edits "RangeInDbm" directly in place instead of
			// opening a sub-panel.
			_rfPowerRangeForFeGain.SelectedDataParameter = _dataDictionary.SafeGet<IAmplitudeParameter>("RangeInDbm");
			_rfPowerRangeForFeGain.UserEnabled = false;
			_rfPowerRangeForFeGain.Enabled = IoUtils.AutoFeGainAvailable();
			_rfPowerRangeForFeGain.Visible = IoUtils.AutoFeGainAvailable();
			_scalePerDiv.ButtonStyle = ActiveFunctionStyle.ActiveNumeric;
			_scalePerDiv.SetMultilineLabels(SoftpanelResources.ScalePerDiv);
			_scalePerDiv.Enabled = true;
			_scalePerDiv.KeyState = SoftKeyStates.KEY_OFF;
			_scalePerDiv.Name = "_scalePerDiv";
			_scalePerDiv.UserEnabled = false;
			_scalePerDiv.Visible = true;
			_yScaleType.Name = "_yScaleType";
			_yScaleType.ButtonStyle = RotaryStyle.RotaryWithReadback;
			_yScaleType.SetMultilineLabels(SoftpanelResources.ScaleType);
			// Clicking while disabled posts the scale type parameter's disabled message via
			// YScaleTypeDisabledClick.
			_yScaleType.DisabledClick = new EventHandler(YScaleTypeDisabledClick);
			// Each element pairs a label with an enum value; the highlighted one follows the enum
			// parameter bound in UpdateDataParamters.
			_yScaleType.AddElement(SoftpanelResources.Logarthmic, ScaleType.Log);
			_yScaleType.AddElement(SoftpanelResources.Linear, ScaleType.Linear);
			_internalPreamp.ButtonStyle = BranchStyle.BranchWithBishKey;
			_internalPreamp.Enabled = !ExtMixActive;
			_internalPreamp.SetMultilineLabels(SoftpanelResources.InternalPreamp1);
			_internalPreamp.KeyState = SoftKeyStates.KEY_OFF;
			_internalPreamp.Name = "_internalPreamp";
			_internalPreamp.UserEnabled = true;
			_internalPreamp.Visible = !IoUtils.FeGainAvailable() && !IoUtils.RFInputPowerRangingAvailable;
			_internalPreamp.BranchContext = new SoftPanelActivationInfo(typeof(InternalPreAmpPanelInfo));
			_internalPreamp.HelpContext = 3036;
			_refPosition.ButtonStyle = RotaryStyle.RotaryWithReadback;
			_refPosition.SetMultilineLabels(SoftpanelResources.ReferencePosition);
			_refPosition.Enabled = true;
			_refPosition.KeyState = SoftKeyStates.KEY_OFF;
			_refPosition.Name = "_refPosition";
			_refPosition.UserEnabled = false;
			_refPosition.Visible = true;
			_refPosition.AddElement(SoftpanelResources.Top, YRefPosition.Top);
			_refPosition.AddElement(SoftpanelResources.Center, YRefPosition.Center);
			_refPosition.AddElement(SoftpanelResources.Bottom, YRefPosition.Bottom);
			_yAxisUnit.Name = "_yAxisUnit";
			_yAxisUnit.ButtonStyle = RotaryStyle.RotaryWithReadback;
			_yAxisUnit.SetMultilineLabels(SoftpanelResources.YAxisUnit);
			_yAxisUnit.AddElement(SoftpanelResources.Radian, enumYAxisUnitPM.Radian);
			_yAxisUnit.AddElement(SoftpanelResources.Degree, enumYAxisUnitPM.Degree);
			_microwavePathControl.ButtonStyle = OneOfNBranchStyle.OneOfNBranch4;
			_microwavePathControl.SetMultilineLabels(SoftpanelResources.MicroWavePathCtrl);
			_microwavePathControl.UserEnabled = true;
			// Initial readback only; UpdateMicrowavePathReadback replaces it once events are
			// connected.
			_microwavePathControl.Readback1 = SoftpanelResources.Standard;
			_microwavePathControl.KeyState = SoftKeyStates.KEY_OFF;
			_microwavePathControl.Name = "_microwavePathControl";
			_microwavePathControl.BranchContext = new SoftPanelActivationInfo(typeof(MicrowavePathControlPanelInfo));
			_microwavePathControl.HelpContext = 4027;

			Add(_refValue);
			// Exactly one key fills the second slot; RF input ranging wins when both it and auto
			// FE gain are available, and attenuation is the fallback.
			if (IoUtils.RFInputPowerRangingAvailable)
			{
				Add(_rfPowerRange);
			}
			else if (IoUtils.AutoFeGainAvailable())
			{
				Add(_rfPowerRangeForFeGain);
			}
			else
			{
				Add(_attenuation);
			}

			Add(_scalePerDiv);
			// Without the license a blank key holds the slot instead of the scale type key.
			if (LicenseUtils.IsOptionAFPLicensed)
			{
				Add(_yScaleType);
			}
			else
			{
				AddBlankKey();
			}

			// Same condition UpdateKeyState2 uses to decide whether the preamp key needs
			// refreshing.
			if (!IoUtils.AutoFeGainAvailable() && !IoUtils.RFInputPowerRangingAvailable)
			{
				Add(_internalPreamp);
			}

			Add(_refPosition);

			
			// PAGE 2
			AddPageBreak();
			// Same license check as page 1, here for the y axis unit key.
			if (LicenseUtils.IsOptionAFPLicensed)
			{
				Add(_yAxisUnit);
			}
			else
			{
				AddBlankKey();
			}
			// The second slot of page 2 is always blank.
			AddBlankKey();
			Add(_microwavePathControl);
		}

		/// <summary>
		/// Run once at construction; WindowChanged repeats the same two steps when the window
		/// changes.
		/// </summary>
		private void BindData()
		{
			UpdateDataParamters();
			UpdateKeyDisplay();
		}

		/// <summary>
		/// Points the ref value, scale/div and ref position keys at parameters whose names end in
		/// the window number. For example, window 3 binds "ReferenceLevel3", "YScalePerDiv3" and
		/// "YReferencePosition3". A window number outside 1 to 6 leaves all bindings as they were.
		/// </summary>
		private void UpdateDataParamters()
		{
			switch (m_vc.CurrentWindow)
			{
				case 1: //ADemodTab.AM                     
					_refValue.SelectedDataParameter = _dataDictionary.SafeGet<INumericParameter>("ReferenceLevel1");
					_scalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<INumericParameter>("YScalePerDiv1");
					_refPosition.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("YReferencePosition1");

					break;
				case 2: //ADemodTab.FM:                     
					// The y axis unit key is bound only when the dictionary is named "PM".
					if (_dataDictionary.Name == "PM")
					{
						_yAxisUnit.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("YAxisUnit");
					}

					_refValue.SelectedDataParameter = _dataDictionary.SafeGet<INumericParameter>("ReferenceLevel2");
					_scalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<INumericParameter>("YScalePerDiv2");
					_refPosition.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("YReferencePosition2");

					break;
				case 3: // ADemodTab.SPECTRUM
					// The scale type key is bound only in this window, which is also the only
					// window where UpdateKeyDisplay shows it.
					_yScaleType.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("AF Spectrum Y Scale Type");

					if (_dataDictionary.Name == "PM")
					{
						_yAxisUnit.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("YAxisUnit");
					}
					_refValue.SelectedDataParameter = _dataDictionary.SafeGet<INumericParameter>("ReferenceLevel3");
					_scalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<INumericParameter>("YScalePerDiv3");
					_refPosition.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("YReferencePosition3");

					break;
				case 4: //ADemodTab.FM_DEVIATION:
					// For any dictionary other than FM, or without the license, the previous
					// bindings stay; UpdateKeyDisplay hides the keys in that case.
					if (_dataDictionary.Name == "FM" && LicenseUtils.IsOptionAFPLicensed)
					{
						_refValue.SelectedDataParameter = _dataDictionary.SafeGet<INumericParameter>("ReferenceLevel4");
						_scalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<INumericParameter>("YScalePerDiv4");
						_refPosition.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("YReferencePosition4");
					}
					break;
				case 5: //ADemodTab.FM_MOD_RATE:
					if (_dataDictionary.Name == "FM" && LicenseUtils.IsOptionAFPLicensed)
					{
						_refValue.SelectedDataParameter = _dataDictionary.SafeGet<INumericParameter>("ReferenceLevel5");
						_scalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<INumericParameter>("YScalePerDiv5");
						_refPosition.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("YReferencePosition5");
					}
					break;
				case 6: //ADemodTab.POWERMETER:
					// For now, lose everything we don't have behavior for.
					_refValue.SelectedDataParameter = null;
					_scalePerDiv.SelectedDataParameter = null;
					_refPosition.SelectedEnumParameter = null;
					break;
			}
		}

		/// <summary>
		/// Chooses help ids by dictionary name; "AM" and any unrecognised name share the default
		/// branch. Ref position, scale type and y axis unit get the same ids in all three branches.
		/// </summary>
		private void AssignHelpID()
		{

			switch (_dataDictionary.Name)
			{
				case "AM":
				default:
					_refValue.HelpContext = 56000;
					_scalePerDiv.HelpContext = 56003;
					_refPosition.HelpContext = 27134;
					_yScaleType.HelpContext = 56006;
					_yAxisUnit.HelpContext = 56007;
					break;
				case "FM":
					_refValue.HelpContext = 56001;
					_scalePerDiv.HelpContext = 56004;
					_refPosition.HelpContext = 27134;
					_yScaleType.HelpContext = 56006;
					_yAxisUnit.HelpContext = 56007;
					break;
				case "PM":
					_refValue.HelpContext = 56002;
					_scalePerDiv.HelpContext = 56005;
					_refPosition.HelpContext = 27134;
					_yScaleType.HelpContext = 56006;
					_yAxisUnit.HelpContext = 56007;
					break;
			}
		}

		/// <summary>
		/// Mirrors UpdateDataParamters: a key is shown in a window only where it received a binding
		/// there. An unknown window number changes no visibility.
		/// </summary>
		private void UpdateKeyDisplay()
		{
			switch (m_vc.CurrentWindow)
			{
				case 1: //ADemodTab.AM                     
					_yScaleType.Visible = false;
					_refValue.Visible = true;
					_scalePerDiv.Visible = true;
					_refPosition.Visible = true;
					_yAxisUnit.Visible = false;
					break;
				case 2: //ADemodTab.FM: 

					_yScaleType.Visible = false;
					_refValue.Visible = true;
					_scalePerDiv.Visible = true;
					_refPosition.Visible = true;

					if (_dataDictionary.Name == "PM")
					{
						_yAxisUnit.Visible = true;
					}
					else
					{
						_yAxisUnit.Visible = false;
					}
					break;
				case 3: // ADemodTab.SPECTRUM

					_yScaleType.Visible = true;
					_refValue.Visible = true;
					_scalePerDiv.Visible = true;
					_refPosition.Visible = true;

					if (_dataDictionary.Name == "PM")
					{
						_yAxisUnit.Visible = true;
					}
					else
					{
						_yAxisUnit.Visible = false;
					}
					break;
				case 4: //ADemodTab.FM_DEVIATION:
					// Unlicensed or non-FM dictionaries hide all five keys in this window rather
					// than show stale bindings.
					if (_dataDictionary.Name == "FM" && LicenseUtils.IsOptionAFPLicensed)
					{
						_yScaleType.Visible = false;
						_refValue.Visible = true;
						_scalePerDiv.Visible = true;
						_refPosition.Visible = true;
						_yAxisUnit.Visible = false;

					}
					else
					{
						_yScaleType.Visible = false;
						_refValue.Visible = false;
						_scalePerDiv.Visible = false;
						_refPosition.Visible = false;
						_yAxisUnit.Visible = false;
					}

					break;
				case 5: //ADemodTab.FM_MOD_RATE:
					if (_dataDictionary.Name == "FM" && LicenseUtils.IsOptionAFPLicensed)
					{
						_yScaleType.Visible = false;
						_refValue.Visible = true;
						_scalePerDiv.Visible = true;
						_refPosition.Visible = true;
						_yAxisUnit.Visible = false;
					}
					else
					{
						_yScaleType.Visible = false;
						_refValue.Visible = false;
						_scalePerDiv.Visible = false;
						_refPosition.Visible = false;
						_yAxisUnit.Visible = false;
					}

					break;
				case 6: //ADemodTab.POWERMETER:
					_yScaleType.Visible = false;
					_refValue.Visible = false;
					_scalePerDiv.Visible = false;
					_refPosition.Visible = false;
					_yAxisUnit.Visible = false;
					break;
			}
		}

		/// <summary>
		/// Does nothing without a dictionary. The preamp key is refreshed only when it was added to
		/// the layout, using the same test as InitializePanel.
		/// </summary>
		protected virtual void UpdateKeyState2()
		{
			if (null == _dataDictionary) return;
			if (!IoUtils.FeGainAvailable() && !IoUtils.RFInputPowerRangingAvailable)
			{
				UpdateInternalPreampKey();
			}

			UpdatedMicrowavePathKey();
		}

		/// <summary>
		/// Sets the preamp key's enabled state, the parameters' disabled messages and the key's
		/// supplemental text from the preamp, band, electronic attenuator and platform
		/// single-attenuator flag.
		/// </summary>
		private void UpdateInternalPreampKey()
		{
			var internalPreamp = _dataDictionary.SafeGet<IBooleanParameter>("Internal Preamp");
			var internalPreampBand = _dataDictionary.SafeGet<IEnumParameter>("Internal Preamp Band");
			var eleAtt = _dataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State");
			// Runs before the null checks below and unboxes the entry, so "PlatformDatabase" must
			// exist and hold a bool under "SingleAttenuator".
			var deviceHasSingleAtt = (bool)_dataDictionary.SafeGet<Hashtable>("PlatformDatabase")["SingleAttenuator"];
			// If any of the three parameters is missing, the key is left exactly as it was.
			if (internalPreamp == null || internalPreampBand == null || eleAtt == null) return;
			var preampIsPresent = IsPreampPresent();
			// Hardware with no single attenuator and no preamp: both parameters are disabled with
			// an option-not-found message, and the key is hidden. Nothing later in this method
			// shows it again.
			if (deviceHasSingleAtt == false && !preampIsPresent)
			{
				internalPreamp.Enabled = false;
				internalPreampBand.Enabled = false;
				internalPreamp.DisabledErrorMessage = ApplicationResourceHelper.GetEnglishMessage(Agilent.SA.Application.ResourceCatalog.files.Common.CommonResources.ERROR_OPTION_NOT_FOUND);
				internalPreampBand.DisabledErrorMessage = ApplicationResourceHelper.GetEnglishMessage(Agilent.SA.Application.ResourceCatalog.files.Common.CommonResources.ERROR_OPTION_NOT_FOUND);
				_internalPreamp.Visible = false;
			}
			else if (deviceHasSingleAtt == false)
			{
				internalPreamp.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(Agilent.SA.Application.ResourceCatalog.files.Common.CommonResources.RF_RATCHETED_ATTENUATOR_NOT_PRESENT);
				internalPreampBand.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(Agilent.SA.Application.ResourceCatalog.files.Common.CommonResources.RF_RATCHETED_ATTENUATOR_NOT_PRESENT);
			}
			// Example: no single attenuator, preamp present, electronic attenuator on, so the key
			// is disabled; the same hardware with it off and no external mixer enables it. On
			// single-attenuator hardware only the external mixer disables it.
			if ((deviceHasSingleAtt == false && (eleAtt.Value || preampIsPresent == false)) || ExtMixActive)
			{
				internalPreamp.Enabled = false;
				_internalPreamp.Enabled = false;
			}
			else
			{
				internalPreamp.Enabled = true;
				_internalPreamp.Enabled = true;
			}

			// Supplemental text is Off when the preamp is off, otherwise Low Band for the low band
			// and Full Range for any other band.
			if (internalPreamp.Value == false)
			{
				_internalPreamp.SetMultilineSupplemental(SoftpanelResources.Off);
				return;
			}
			if (internalPreampBand.Value.Equals(PreampBand.LowBand))
			{
				_internalPreamp.SetMultilineSupplemental(SoftpanelResources.LowBand);
			}
			else
			{
				_internalPreamp.SetMultilineSupplemental(SoftpanelResources.FullRange);
			}

		}

		/// <summary>
		/// True only when "PlatformDatabase" exists, contains "PreampMaxFreq", and that boxed
		/// double is non-zero. A value of 0.0 or a missing entry gives false.
		/// </summary>
		private bool IsPreampPresent()
		{
			bool isPreampPresent = false;
			if (null != _dataDictionary)
			{
				Hashtable PlatformDatabase = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
				if ((null != PlatformDatabase) && PlatformDatabase.Contains("PreampMaxFreq"))
				{
					var preampMaxFreq = (double)PlatformDatabase["PreampMaxFreq"];
					if (0.0 == preampMaxFreq)
					{
						isPreampPresent = false;
					}
					else
					{
						isPreampPresent = true;
					}
				}
			}
			return isPreampPresent;
		}

		/// <summary>
		/// Reapplies the persistent enabled states to the parameter, copies its Enabled onto the
		/// key, then sets the readback. Any value other than LNP, MPB or FP shows the standard
		/// label.
		/// </summary>
		protected void UpdatedMicrowavePathKey()
		{
			if (_microwavePathControl != null)
			{
				// Fetched fresh on each call rather than using m_microwavePathCtrl, so this works
				// even before ConnectEvents has run.
				var enumParam = _dataDictionary.SafeGet<IEnumParameter>("Microwave Path Control");
				if (enumParam == null) return;
				MicrowavePathStateUtility.SetPersistentEnabledStates(_dataDictionary, enumParam);
				if (enumParam.Enabled)
				{
					_microwavePathControl.Enabled = true;
				}
				else
				{
					_microwavePathControl.Enabled = false;
				}
				switch ((MicrowavePathEnum)enumParam.Value)
				{
					case MicrowavePathEnum.LNP:
						_microwavePathControl.SetMultilineReadback(EnumDisplayNames.MwPathLNPLabel);
						break;
					case MicrowavePathEnum.MPB:
						_microwavePathControl.SetMultilineReadback(EnumDisplayNames.MwPathMPBLabel);
						break;
					case MicrowavePathEnum.FP:
						_microwavePathControl.SetMultilineReadback(EnumDisplayNames.MwPathFullLabel);
						break;
					default:
						_microwavePathControl.SetMultilineReadback(EnumDisplayNames.MwPathStandardLabel);
						break;
				}
			}
		}

		// Refreshes the Inst Preamp key so it is disabled while the external mixer is active
		private void OnActiveContext(object sender, EventArgs e)
		{
			// Also refreshes the microwave path key, not only the preamp key.
			this.UpdateKeyState2();
		}

		/// <summary>
		/// Subscribes to parameter events, then calls each handler once so key text reflects the
		/// current values before any change arrives.
		/// </summary>
		protected override void ConnectEvents()
		{
			base.ConnectEvents();
			m_vc.ResultWindowChanged += new EventHandler(WindowChanged);
			// Uses the plain indexer with an "as" cast, so a missing or differently typed entry
			// leaves the field null and skips the subscription.
			m_totalAttenuation = _dataDictionary["TotalAtten"] as IRelativeAmplitudeParameter;
			if (null != m_totalAttenuation)
			{
				m_totalAttenuation.AfterValueChanged += new EventHandler(OnTotalAttenValueChanged);
				OnTotalAttenValueChanged(this, System.EventArgs.Empty);
			}

			IAmplitudeParameter rangeInDbm = _dataDictionary.SafeGet<IAmplitudeParameter>("RangeInDbm");
			if (rangeInDbm != null)
				rangeInDbm.AfterValueChanged += new EventHandler(OnRfPowerRangeChanged);

			if (_dataDictionary.Contains("Microwave Path Control"))
				m_microwavePathCtrl = _dataDictionary["Microwave Path Control"] as IEnumParameter;

			if (m_microwavePathCtrl != null)
			{
				// Shown only when the LNP or MPB path is enabled, according to
				// MicrowavePathStateUtility.
				_microwavePathControl.Visible = (MicrowavePathStateUtility.GetLnpPathEnabled(_dataDictionary) || MicrowavePathStateUtility.GetMpbPathEnabled(_dataDictionary));

				if (m_microwavePathCtrl.Enabled)
				{
					_microwavePathControl.Enabled = true;
				}
				else
				{
					_microwavePathControl.Enabled = false;
				}

				// "Input Port" is subscribed without a null check, so it must exist whenever the
				// microwave path parameter does.
				var inputPort = _dataDictionary.SafeGet<IEnumParameter>("Input Port");
				inputPort.AfterValueChanged += new EventHandler(OnInputPortChanged);

				m_microwavePathCtrl.AfterValueChanged += UpdateMicrowavePathReadback;
				// Initial readback sync, followed by the enabled state sync from the input port
				// handler.
				UpdateMicrowavePathReadback(this, null);

				OnInputPortChanged(this, null);
			}
			else
			{
				_microwavePathControl.Enabled = false;
			}
		}

		/// <summary>
		/// Removes the handlers added in ConnectEvents; a new EventHandler over the same target and
		/// method compares equal, so removal matches the earlier subscription. The base call comes
		/// last, mirroring ConnectEvents, which calls it first.
		/// </summary>
		protected override void DisconnectEvents()
		{
			m_vc.ResultWindowChanged -= new EventHandler(WindowChanged);
			if (null != m_totalAttenuation)
				m_totalAttenuation.AfterValueChanged -= new EventHandler(OnTotalAttenValueChanged);

			IAmplitudeParameter rangeInDbm = _dataDictionary.SafeGet<IAmplitudeParameter>("RangeInDbm");
			if (rangeInDbm != null)
				rangeInDbm.AfterValueChanged -= new EventHandler(OnRfPowerRangeChanged);

			// The input port handler was attached only when the path parameter existed, so removal
			// follows the same condition.
			if (null != m_microwavePathCtrl)
			{
				var inputPort = _dataDictionary.SafeGet<IEnumParameter>("Input Port");
				inputPort.AfterValueChanged -= new EventHandler(OnInputPortChanged);
				m_microwavePathCtrl.AfterValueChanged -= UpdateMicrowavePathReadback;
			}

			base.DisconnectEvents();
		}

		/// <summary>
		/// Parameter events may be raised off the UI thread, so the text update is queued onto
		/// ParentControl. For a value that prints as 10, the text becomes "[10 dB]". The live
		/// button is updated only if it has already been created and is a BranchButton.
		/// </summary>
		private void OnTotalAttenValueChanged(object sender, EventArgs e)
		{
			var invoker = new System.Windows.Forms.MethodInvoker(() =>
			{
				string tAtten = m_totalAttenuation.Value.ToString();
				_attenuation.IndirectText = "[" + tAtten + " dB]";

				if (_attenuation.SoftKey != null)
				{
					Agilent.SA.AppCommon.BranchButton button = _attenuation.SoftKey as Agilent.SA.AppCommon.BranchButton;
					if (button != null)
					{
						button.IndirectText = _attenuation.IndirectText;
					}
				}
			});
			ControlsHelper.SafeBeginInvoke(ParentControl, invoker);
		}

		private void OnRfPowerRangeChanged(object sender, EventArgs e)
		{
			// Marshalled onto the UI thread for the same reason as the attenuation text.
			ControlsHelper.SafeBeginInvoke(ParentControl, new System.Windows.Forms.MethodInvoker(() => UpdateRfPowerRangeKey()));
		}

		/// <summary>
		/// Math.Round uses banker's rounding, so -12.6 gives "[-13 dBm]" and -12.5 gives "[-12
		/// dBm]". "F0" then prints no decimals.
		/// </summary>
		private void UpdateRfPowerRangeKey()
		{
			IAmplitudeParameter rangeInDbm = _dataDictionary.SafeGet<IAmplitudeParameter>("RangeInDbm");
			_rfPowerRange.SupplementalText = string.Format("[{0} dBm]", Math.Round(rangeInDbm.Value).ToString("F0"));
		}

		/// <summary>
		/// Same label mapping as UpdatedMicrowavePathKey, with STD and any unknown value sharing
		/// the standard label.
		/// </summary>
		private void UpdateMicrowavePathReadback(object sender, EventArgs args)
		{
			if (m_microwavePathCtrl != null)
			{
				switch ((MicrowavePathEnum)m_microwavePathCtrl.Value)
				{
					case MicrowavePathEnum.LNP:
						_microwavePathControl.SetMultilineReadback(EnumDisplayNames.MwPathLNPLabel);
						break;
					case MicrowavePathEnum.MPB:
						_microwavePathControl.SetMultilineReadback(EnumDisplayNames.MwPathMPBLabel);
						break;
					case MicrowavePathEnum.FP:
						_microwavePathControl.SetMultilineReadback(EnumDisplayNames.MwPathFullLabel);
						break;
					case MicrowavePathEnum.STD:
					default:
						_microwavePathControl.SetMultilineReadback(EnumDisplayNames.MwPathStandardLabel);
						break;
				}

			}
		}

		/// <summary>
		/// A port change can change which paths are allowed, so persistent enabled states are
		/// reapplied before the parameter's Enabled is copied onto the key.
		/// </summary>
		private void OnInputPortChanged(object sender, EventArgs args)
		{

			if (m_microwavePathCtrl != null)
			{
				MicrowavePathStateUtility.SetPersistentEnabledStates(_dataDictionary, m_microwavePathCtrl);
				if (m_microwavePathCtrl.Enabled)
				{
					_microwavePathControl.Enabled = true;
				}
				else
				{
					_microwavePathControl.Enabled = false;
				}
			}
			else
			{
				_microwavePathControl.Enabled = false;
			}
		}

		/// <summary>
		/// Same rebind-then-show order as BindData; visibility depends on the window just switched
		/// to.
		/// </summary>
		private void WindowChanged(object sender, EventArgs e)
		{
			UpdateDataParamters();
			UpdateKeyDisplay();
		}

		/// <summary>
		/// The sender is the child panel being opened. A range panel hides its adjust buttons when
		/// "IsAutoRangingEquipped" is false. An attenuation panel always hides and disables its max
		/// mixer level button, and follows the same adjust button rule. A missing flag leaves the
		/// adjust buttons as they are.
		/// </summary>
		private void OnAttenOrRangePanelActivated(object sender, EventArgs ea)
		{
			IRFInputPowerAutoRangingPanelInfo ra = sender as IRFInputPowerAutoRangingPanelInfo;
			if (ra != null)
			{
				IBooleanParameter isAutoRangingEquipped = _dataDictionary.SafeGet<IBooleanParameter>("IsAutoRangingEquipped");
				if (isAutoRangingEquipped != null && !isAutoRangingEquipped.Value)
				{
					ra.AdjustAttenBtn.Visible = false;
					ra.PreAdjustAttenBtn.Visible = false;
				}
			}

			AttenuationPanelInfo attenInfo = sender as AttenuationPanelInfo;
			if (null != attenInfo)
			{
				attenInfo.MaxMixerLvlBtn.Visible = false;
				attenInfo.MaxMixerLvlBtn.Enabled = false;

				IBooleanParameter isAutoRangingEquipped = _dataDictionary.SafeGet<IBooleanParameter>("IsAutoRangingEquipped");
				if (isAutoRangingEquipped != null && !isAutoRangingEquipped.Value)
				{
					attenInfo.AdjustAttenBtn.Visible = false;
					attenInfo.PreAdjustAttenBtn.Visible = false;
				}
			}
		}

		/// <summary>
		/// Posts the advisory only when the parameter is a ScaleTypeEnumParam, a message service
		/// exists, and a disabled message is set.
		/// </summary>
		void YScaleTypeDisabledClick(object sender, EventArgs e)
		{

			var yScaleType = _dataDictionary["AF Spectrum Y Scale Type"] as ScaleTypeEnumParam;
			if (yScaleType != null)
			{
				var service = InstrumentServiceProvider.GetService<IMessageService>();
				if (service != null && yScaleType.DisabledErrorMessage != null)
				{
					service.PostAdvisoryMsg(yScaleType.DisabledErrorMessage);
				}
			}
		}

		/// <summary>
		/// Does the external mixer input apply to input port
		/// </summary>
		public bool ExtMixActive
		{

			// True only when the input port is EXT_MIXER and the supported inputs allow an
			// external mixer. Short-circuiting means supportedInputs is read only after the port
			// check passes.
			get
			{
				var supportedInputs = _dataDictionary.SafeGet<SupportedInputParameter>("SupportedInputs");
				var inputPort = _dataDictionary.SafeGet<IEnumParameter>("Input Port");
				return (inputPort != null && (SignalInput)inputPort.Value == SignalInput.EXT_MIXER && supportedInputs.SupportsExtMixer);
			}

		}

	}
}
