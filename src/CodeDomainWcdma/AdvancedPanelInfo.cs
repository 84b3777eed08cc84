/*
 * Builds the WCDMA code domain "Advanced" soft key panel and keeps its keys in step with
 * measurement parameters held in the shared data dictionary. The constructor looks up the
 * parameters and registers AfterValueChanged handlers for threshold auto, radio device,
 * multi-channel estimator and IF gain auto. It then creates every key in AddKeys. Each handler
 * only updates one key's text or enabled state. ActiveContext runs all four handlers together, so
 * the panel is refreshed from current values whenever it is activated, not only when a value
 * changes.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.DemodMeasUtil;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using System;
using System.Collections;

namespace Agilent.SA.Measurements.CodeDomainWcdma
{
	/// <summary>
	/// Several keys branch to other panels (IF gain, symbol EVM compensation, equalizer mode); the
	/// rest bind directly to a parameter and edit it in place.
	/// </summary>
	internal class AdvancedPanelInfo : SoftPanelInfo
	{
		private IActiveFunctionSoftKeyInfo m_keyFilterAlpha;

		private IActiveFunctionSoftKeyInfo m_keyChipRate;

		private IAutoOneOfNSoftKeyInfo m_keyIfGain;

		private IActiveFunctionSoftKeyInfo m_keyActiveSetThreshold;

		private IRotarySoftKeyInfo m_keyRrcFilter;

		private IActiveFunctionSoftKeyInfo m_keyPichCodeNumber;

		private IBranchSoftKeyInfo m_keySymbolEvmCompensation;

		private IActiveFunctionSoftKeyInfo m_keyMichCodeNumber;

		private IRotarySoftKeyInfo m_keyMultiChannelEstimator;

		private IRotarySoftKeyInfo m_keyTimingEstimation;

		private IRotarySoftKeyInfo m_keyFreqErrTolRange;

		private IRotarySoftKeyInfo m_keySchSuppress;

		private IActiveFunctionSoftKeyInfo m_keySymbolRate;

		private IActiveFunctionSoftKeyInfo m_keyCodeNumber;

		private IOneOfNBranchSoftKeyInfo m_keyEqualizerMode;

		/// <summary>
		/// Manual active set threshold value, shown on the Active Thresh key only while auto is
		/// off.
		/// </summary>
		private IRelativeAmplitudeParameter _activethreshold;

		/// <summary>
		/// When true, the threshold is automatic and the key text shows "---" instead of a value.
		/// </summary>
		private IBooleanParameter _activeThresholdAuto;

		/// <summary>
		/// Selects which keys are enabled; only the Bs value enables the base station related keys.
		/// </summary>
		private IEnumParameter<RadioDevice> _radioDevice;

		/// <summary>
		/// Gates the Timing Estimation key.
		/// </summary>
		private IBooleanParameter _multiChannelEstimator;

		private IMeasurement _measurement;

		public AdvancedPanelInfo(IDataDictionary data, IMeasurement meas)
			: base(data, data, meas)
		{
			_measurement = meas;
			_activethreshold = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.ActiveSetThreshold);
			_activeThresholdAuto = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.ActiveSetThresholdAuto);
			// Fetched by indexer with a direct cast rather than SafeGet, so the entry must exist
			// and be of this enum type.
			_radioDevice = (IEnumParameter<RadioDevice>)_dataDictionary["Radio Device"];
			_multiChannelEstimator = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.MultiChannelEstimator);
			AddEventInfo(_activeThresholdAuto, OnActiveThresholdAutoChanged, "AfterValueChanged", true);
			AddEventInfo(_radioDevice, OnRadioDeviceChanged, "AfterValueChanged", true);
			AddEventInfo(_multiChannelEstimator, OnMultiChannelEstimatorChanged, "AfterValueChanged", true);
			// Keys must exist before ActiveContext runs, because every handler writes to a key
			// field.
			AddKeys();
			ActiveContext = delegate(object sender, EventArgs e)
			{
				OnRadioDeviceChanged(sender, e);
				OnActiveThresholdAutoChanged(sender, e);
				OnIfGainChanged(sender, e);
				OnMultiChannelEstimatorChanged(sender, e);
			};
		}

		/// <summary>
		/// Reads the threshold from the dictionary at call time. For example, with auto off and a
		/// threshold of 3 dB, the key shows that parameter's formatted text; switching auto on
		/// replaces it with "---".
		/// </summary>
		private void OnActiveThresholdAutoChanged(object sender, EventArgs e)
		{
			if (_activeThresholdAuto.Value)
			{
				m_keyActiveSetThreshold.DataText = "---";
				return;
			}
			m_keyActiveSetThreshold.DataText = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.ActiveSetThreshold).FormattedValue;
		}

		private void OnIfGainChanged(object sender, EventArgs e)
		{
			// The readback text comes from the shared IF gain panel helper, so this key and the IF
			// gain sub-panel show the same summary.
			m_keyIfGain.Readback1 = IfGainPanelInfo.GetReadback(_dataDictionary);
		}

		private void OnRadioDeviceChanged(object sender, EventArgs e)
		{
			SetRadioDeviceContext();
		}

		private void OnMultiChannelEstimatorChanged(object sender, EventArgs e)
		{
			// Timing estimation is enabled only while the multi-channel estimator is on.
			if (!_multiChannelEstimator.Value)
			{
				m_keyTimingEstimation.Enabled = false;
			}
			else
			{
				m_keyTimingEstimation.Enabled = true;
			}
		}

		private void AddKeys()
		{
			base.Title = "Advanced";
			// Left/right texts "Auto" and "Man" are tied to the auto boolean, and the data
			// parameter supplies the value that is edited when manual.
			m_keyActiveSetThreshold = AddActiveFunctionKey("m_keyActiveSetThreshold", ActiveFunctionStyle.SupplementalTextWithDataText, "Active Thresh", null, "Auto", "Man");
			m_keyActiveSetThreshold.SelectedBooleanParameter = _activeThresholdAuto;
			m_keyActiveSetThreshold.SelectedDataParameter = _activethreshold;
			m_keyRrcFilter = AddRotaryKey("m_keyRrcFilter", RotaryStyle.MultiLineText, "RRC Filter");
			IBooleanParameter dataSource = _dataDictionary.SafeGet<IBooleanParameter>("RRC Filter");
			// The two elements map to the true and false states of the bound boolean.
			m_keyRrcFilter.AddElement("On", "Off");
			m_keyRrcFilter.SelectedBooleanParameter = dataSource;
			m_keyFilterAlpha = AddActiveFunctionKey("m_keyFilterAlpha", ActiveFunctionStyle.BiLineText, "Filter Alpha");
			m_keyFilterAlpha.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("Filter Alpha");
			m_keyChipRate = AddActiveFunctionKey("m_keyChipRate", ActiveFunctionStyle.BiLineText, "Chip Rate");
			m_keyChipRate.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.ChipRate);
			// Leaves an empty key between Chip Rate and IF Gain.
			AddBlankKey();
			m_keyIfGain = SoftKeyInfoFactory.CreateInstance<IAutoOneOfNSoftKeyInfo>(m_keyIfGain);
			m_keyIfGain.LabelText1 = "IF Gain";
			m_keyIfGain.Readback1 = "";
			// Pressing IF Gain opens the code-domain IF gain panel, which sets its own help
			// contexts.
			m_keyIfGain.BranchContext = new SoftPanelActivationInfo(typeof(CdpIfGainPanelInfo));
			IBooleanParameter booleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
			m_keyIfGain.SelectedBooleanParameter = booleanParameter;
			// Hidden when the instrument reports no IF gain support.
			m_keyIfGain.Visible = IoUtils.IFGainIsAvailable;
			// Registered here rather than in the constructor because the IF gain auto parameter is
			// only looked up in this method.
			AddEventInfo(booleanParameter, OnIfGainChanged, "AfterValueChanged", true);
			Add(m_keyIfGain);
			m_keyMultiChannelEstimator = AddRotaryKey("m_keyMultiChannelEstimator", RotaryStyle.BinaryWithTwoLines, "Multi Channel", "Estimator");
			m_keyMultiChannelEstimator.AddElement("On", "Off");
			m_keyMultiChannelEstimator.SelectedBooleanParameter = _multiChannelEstimator;
			m_keyTimingEstimation = AddRotaryKey("m_keyTimingEstimation", RotaryStyle.BinaryWithTwoLines, "Timing", "Estimation");
			// Each element label maps to a TimingEstimationType value, so the key shows whichever
			// value the enum parameter currently holds.
			m_keyTimingEstimation.AddElement("Ch-by-Ch", TimingEstimationType.ChByCh);
			m_keyTimingEstimation.AddElement("Global", TimingEstimationType.Global);
			m_keyTimingEstimation.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.TimingEstimation);
			m_keyTimingEstimation.UserEnabled = true;
			m_keyFreqErrTolRange = AddRotaryKey("m_keyFreqErrTolRange", RotaryStyle.BinaryWithTwoLines, "Freq Err", "Tol Range");
			m_keyFreqErrTolRange.AddElement("Normal", FrequencyToleranceRangeType.Normal);
			m_keyFreqErrTolRange.AddElement("Wide", FrequencyToleranceRangeType.Wide);
			m_keyFreqErrTolRange.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.FrequencyErrorToleranceRange);
			m_keyFreqErrTolRange.UserEnabled = true;
			// Built by hand rather than through a helper because it is a branch key that opens the
			// symbol EVM compensation panel rather than editing a value.
			m_keySymbolEvmCompensation = SoftKeyInfoFactory.CreateInstance<IBranchSoftKeyInfo>(m_keySymbolEvmCompensation);
			m_keySymbolEvmCompensation.Name = "m_keySymbolEvmCompensation";
			m_keySymbolEvmCompensation.ButtonStyle = BranchStyle.BinaryWithTwoLines;
			m_keySymbolEvmCompensation.LabelText1 = "Symbol EVM";
			m_keySymbolEvmCompensation.LabelText2 = "Compensation";
			m_keySymbolEvmCompensation.BranchContext = new SoftPanelActivationInfo(typeof(SymbolEvmCompPanelInfo));
			Add(m_keySymbolEvmCompensation);
			m_keyPichCodeNumber = AddActiveFunctionKey("m_keyPichCodeNumber", ActiveFunctionStyle.BiLineText, "PICH Code Num");
			m_keyPichCodeNumber.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>(NameStrings.PichCodeNumber);
			m_keyPichCodeNumber.UserEnabled = true;
			// BinaryWithDataText pairs an On/Off enable boolean with the code number, so the
			// number is one setting and the enable another.
			m_keyMichCodeNumber = AddActiveFunctionKey("m_keyMichCodeNumber", ActiveFunctionStyle.BinaryWithDataText, "MICH Code Num", null, "On", "Off");
			m_keyMichCodeNumber.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>(NameStrings.MichCodeNumber);
			m_keyMichCodeNumber.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.MichCodeNumberEnable);
			m_keyMichCodeNumber.UserEnabled = true;
			m_keySchSuppress = AddRotaryKey("m_keySchSuppress", RotaryStyle.BinaryWithTwoLines, "SCH Suppress", "(Subtract Power)");
			m_keySchSuppress.AddElement("On", "Off");
			m_keySchSuppress.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.SchSuppression);
			m_keySchSuppress.UserEnabled = true;
			m_keySymbolRate = AddActiveFunctionKey("m_keySymbolRate", ActiveFunctionStyle.BiLineTextWithTopBar, "S-CCPCH", "Symbol Rate");
			m_keySymbolRate.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("S-CCPCH Sync Symbol Rate");
			m_keyCodeNumber = AddActiveFunctionKey("m_keyCodeNumber", ActiveFunctionStyle.BiLineTextWithTopBar, "S-CCPCH", "Code Number");
			m_keyCodeNumber.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("S-CCPCH Sync Code Number");
			m_keyEqualizerMode = SoftKeyInfoFactory.CreateInstance<IOneOfNBranchSoftKeyInfo>(m_keyEqualizerMode);
			// Labels come from the resource catalog instead of literal strings.
			m_keyEqualizerMode.SetMultilineLabels(Application.ResourceCatalog.SoftpanelResources.MEQ);
			IEnumParameter selectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("MEqualizer Mode");
			m_keyEqualizerMode.SelectedEnumParameter = selectedEnumParameter;
			m_keyEqualizerMode.HelpContext = 16715;
			// The equalizer sub-panel receives the same help context as this key.
			m_keyEqualizerMode.BranchContext = new SoftPanelActivationInfo(typeof(MEqualizerModePanelInfo), m_keyEqualizerMode.HelpContext);
			// Shown only when the platform database hash table reports equalizer capability.
			m_keyEqualizerMode.Visible = WcdmaCommonUtil.IsMEQCapabilityAvailable(_dataDictionary.SafeGet<Hashtable>("PlatformDatabase"));
			Add(m_keyEqualizerMode);
			// Help contexts are assigned after all keys exist; the panel and each key get their
			// own number.
			base.HelpContext = 16637;
			m_keyActiveSetThreshold.HelpContext = 16638;
			m_keyRrcFilter.HelpContext = 16677;
			m_keyFilterAlpha.HelpContext = 16639;
			m_keyChipRate.HelpContext = 16640;
			m_keyIfGain.HelpContext = 16641;
			m_keyMultiChannelEstimator.HelpContext = 16644;
			m_keyTimingEstimation.HelpContext = 16645;
			m_keyFreqErrTolRange.HelpContext = 16646;
			m_keySymbolEvmCompensation.HelpContext = 16647;
			m_keyPichCodeNumber.HelpContext = 16650;
			m_keyMichCodeNumber.HelpContext = 16676;
			m_keySchSuppress.HelpContext = 16651;
			m_keySymbolRate.HelpContext = 16709;
			m_keyCodeNumber.HelpContext = 16710;
		}

		/// <summary>
		/// Creates a rotary key with the given style and labels, adds it to the panel and returns
		/// it so the caller can add elements and bind a parameter; the second label is left unset
		/// when null.
		/// </summary>
		private IRotarySoftKeyInfo AddRotaryKey(string name, RotaryStyle style, string label, string label2 = null)
		{
			IRotarySoftKeyInfo rotarySoftKeyInfo = null;
			rotarySoftKeyInfo = SoftKeyInfoFactory.CreateInstance(rotarySoftKeyInfo);
			rotarySoftKeyInfo.ButtonStyle = style;
			rotarySoftKeyInfo.LabelText1 = label;
			if (label2 != null)
			{
				rotarySoftKeyInfo.LabelText2 = label2;
			}
			Add(rotarySoftKeyInfo);
			return rotarySoftKeyInfo;
		}

		/// <summary>
		/// Creates, names and adds an active function key. Binary texts are set only when both left
		/// and right are given: Active Thresh passes "Auto"/"Man" and MICH passes "On"/"Off", while
		/// the other keys pass neither and keep plain labels.
		/// </summary>
		private IActiveFunctionSoftKeyInfo AddActiveFunctionKey(string name, ActiveFunctionStyle style, string label, string label2 = null, string left = null, string right = null)
		{
			IActiveFunctionSoftKeyInfo activeFunctionSoftKeyInfo = null;
			activeFunctionSoftKeyInfo = SoftKeyInfoFactory.CreateInstance(activeFunctionSoftKeyInfo);
			activeFunctionSoftKeyInfo.ButtonStyle = style;
			activeFunctionSoftKeyInfo.Name = name;
			activeFunctionSoftKeyInfo.LabelText1 = label;
			if (label2 != null)
			{
				activeFunctionSoftKeyInfo.LabelText2 = label2;
			}
			if (right != null && left != null)
			{
				activeFunctionSoftKeyInfo.BinaryLeftText = left;
				activeFunctionSoftKeyInfo.BinaryRightText = right;
			}
			Add(activeFunctionSoftKeyInfo);
			return activeFunctionSoftKeyInfo;
		}

		/// <summary>
		/// Bs enables PICH, MICH and SCH suppress and disables frequency error tolerance range;
		/// every other radio device does the opposite. The two groups are never enabled together.
		/// </summary>
		private void SetRadioDeviceContext()
		{
			if (_radioDevice.Value == RadioDevice.Bs)
			{
				m_keyPichCodeNumber.Enabled = true;
				m_keyMichCodeNumber.Enabled = true;
				m_keyFreqErrTolRange.Enabled = false;
				m_keySchSuppress.Enabled = true;
			}
			else
			{
				m_keyPichCodeNumber.Enabled = false;
				m_keyMichCodeNumber.Enabled = false;
				m_keyFreqErrTolRange.Enabled = true;
				m_keySchSuppress.Enabled = false;
			}
		}
	}
}
