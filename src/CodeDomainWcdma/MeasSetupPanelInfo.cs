/*
 * Shared base for the code-domain measurement setup soft panels. It declares protected fields for
 * the setup keys, which stay null until some method creates them. The Get*Key helpers create a key
 * through SoftKeyInfoFactory and fill in its name, its style and whichever optional labels are
 * non-null. Each virtual Add method builds one key and adds it to the panel, and most also bind a
 * data-dictionary parameter and set a help context. Subclasses call these methods in their own
 * order and then adjust the keys. The constructor keeps the Capture Intvl key's supplemental text
 * in step with the capture interval parameter.
 */
namespace Agilent.SA.Measurements.CodeDomainWcdma
{
	using System;
	using Agilent.SA.Application;
	using Agilent.SA.AppCommon;
	using Agilent.SA.Application.Controls;
	using Agilent.SA.InstInterfaces;
	using Keysight.SA.Data;
	using Agilent.SA.Utils;

	internal class MeasSetupPanelInfo : SoftPanelInfo
	{
		protected IActiveFunctionSoftKeyInfo m_keySymbolRate;
		protected IActiveFunctionSoftKeyInfo m_keyCodeNumber;
		protected IActiveFunctionSoftKeyInfo m_keyMeasInterval;
		protected IActiveFunctionSoftKeyInfo m_keyMeasOffset;
		protected IRotarySoftKeyInfo m_keyMeasType;
		protected IBranchSoftKeyInfo m_keySyncType;

		protected IOneOfNBranchSoftKeyInfo m_keySymbolBoundary;
		protected IBranchSoftKeyInfo m_keyCaptureInterval;		
		protected IOneOfNBranchSoftKeyInfo m_keyModScheme;
		protected IOneOfNBranchSoftKeyInfo m_keyPScrambleCode;
		protected IActiveFunctionSoftKeyInfo m_keyScrambleCodeOffset;
		protected IRotarySoftKeyInfo m_keyScrableCodeType;
		protected IRotarySoftKeyInfo m_keyIqBranch;
		protected IActiveFunctionSoftKeyInfo m_keyScrambleCode;
		protected IOneOfNBranchSoftKeyInfo m_keySlotFormat;
		protected IOneOfNBranchSoftKeyInfo m_keyUplinkDpchConfig;
		protected IActiveFunctionSoftKeyInfo m_keyPreambleSig;
		protected IBranchSoftKeyInfo m_keySymbolAnalysis;
		protected IGreenSoftKeyInfo m_keyRestoreDefault;
		protected IBranchSoftKeyInfo m_keyAdvanced;
		protected IActiveFunctionSoftKeyInfo m_keySyncStartSlot;
		protected IRotarySoftKeyInfo m_keySpectrum;
		#region protected members
		/// <summary>
		/// Taken from the view container in the constructor; the Meas Preset key presets it, and
		/// the Advanced panel receives it.
		/// </summary>
		protected IMeasurement _measurement;
		protected MeasurementViewContainer _measView;

		/// <summary>
		/// Capture interval value whose changes drive the Capture Intvl key text through
		/// OnCaptureIntervalChanged.
		/// </summary>
		protected IDoubleParameter _captureIntervalScpi;
		#endregion
		#region construct
		public MeasSetupPanelInfo(IDataDictionary data, Agilent.SA.Application.Controls.MeasurementViewContainer measView)
			: base(data,data,measView)
		{
			// _measView must be set before its Measurement is read on the next line; AddMeasPreset
			// and AddAdvanced later rely on _measurement.
			_measView = measView;
			_measurement = _measView.Measurement;

			_captureIntervalScpi = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.CaptureIntervalScpi);
			this.AddEventInfo(_captureIntervalScpi, this.OnCaptureIntervalChanged);

			Title = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.MeasSetup;
			Name = "_measSetup";
			this.HelpContext = 16596;
			// Refreshes the capture interval text on activation, so the key shows the current
			// value even if no change event has fired.
			this.ActiveContext = (sender, e) => 
			{ 
				OnCaptureIntervalChanged(sender, e); 
			};
		}

		private void OnCaptureIntervalChanged(object sender, EventArgs e)
		{
			double scpiValue = _captureIntervalScpi.Value;
			// CalculateUtil maps the raw double onto a CaptureIntervalType, and the switch turns
			// that type into the key label. The default falls back to "1 frame", the same text as
			// Frame1.
			CaptureIntervalType type = CalculateUtil.GetCaptureIntervalType(scpiValue);
			string text;
			switch (type)
			{
			case CaptureIntervalType.OneSlot:
				text = "1 slot";
				break;
			case CaptureIntervalType.ThreeSlot:
				text = "3 slot";
				break;
			case CaptureIntervalType.Frame1:
				text = "1 frame";
				break;
			case CaptureIntervalType.Frame2:
				text = "2 frame";
				break;
			case CaptureIntervalType.Frame3:
				text = "3 frame";
				break;
			case CaptureIntervalType.Frame4:
				text = "4 frame";
				break;
			case CaptureIntervalType.Frame8:
				text = "8 frame";
				break;
			case CaptureIntervalType.Frame16:
				text = "16 frame";
				break;
			default:
				text = "1 frame";
				break;
			}

			// The key exists only after AddCaptureInterval has run, so a change event before that,
			// or in a subclass that never adds the key, only computes the text.
			if (m_keyCaptureInterval != null)
			{
				m_keyCaptureInterval.SupplementalText = text;
			}
		}
		#endregion
		#region help functions
		protected IActiveFunctionSoftKeyInfo GetActiveFunctionKey(string name, ActiveFunctionStyle style,string label, string label2 = null, string lefttext = null, string righttext = null)
		{
			IActiveFunctionSoftKeyInfo info = null;
			// The still-null local is handed to the factory, which returns the new key that
			// replaces it; the other Get*Key helpers follow the same pattern.
			info = SoftKeyInfoFactory.CreateInstance(info);
			info.Name = name;
			info.ButtonStyle = style; 
			info.LabelText1 = label;
			// Optional arguments left null keep whatever the factory set, so only the labels and
			// binary texts that are supplied get written.
			if (label2 != null)
				info.LabelText2 = label2;
			if (lefttext != null)
				info.BinaryLeftText = lefttext;
			if (righttext != null)
				info.BinaryRightText = righttext;
			return info;
		}

		/// <summary>
		/// Same pattern as GetActiveFunctionKey, for branch keys with an optional supplemental text
		/// and a third label line.
		/// </summary>
		protected IBranchSoftKeyInfo GetBranchKey(string name, BranchStyle style, string label, string label2 = null,
			string supp = null, string label3 = null)
		{
			IBranchSoftKeyInfo info = null;
			info = SoftKeyInfoFactory.CreateInstance(info);
			info.ButtonStyle = style;
			info.Name = name;
			info.LabelText1 = label;
			if (label2 != null)
				info.LabelText2 = label2;
			if (supp != null)
				info.SupplementalText = supp;
			if (label3 != null)
				info.LabelText3 = label3;
			return info;
		}

		/// <summary>
		/// Same pattern for one-of-N branch keys; a non-null readback becomes Readback1.
		/// </summary>
		protected IOneOfNBranchSoftKeyInfo GetOneOfNBranchKey(string name, OneOfNBranchStyle style, string label, string label2 = null, string readback = null)
		{
			IOneOfNBranchSoftKeyInfo info = null;
			info = SoftKeyInfoFactory.CreateInstance(info);
			info.Name = name;
			info.ButtonStyle = style;
			info.LabelText1 = label;
			if (label2 != null)
				info.LabelText2 = label2;
			if (readback != null)
				info.Readback1 = readback;
			if (label2 != null)
				info.LabelText2 = label2;
			return info;
		}

		/// <summary>
		/// Rotary keys get their choices later, through AddElement calls made by the caller.
		/// </summary>
		protected IRotarySoftKeyInfo GetRotaryKey(string name,RotaryStyle style,string label,string label2 = null,string supp = null)
		{
			IRotarySoftKeyInfo info = null;
			info = SoftKeyInfoFactory.CreateInstance(info);
			info.Name = name;
			info.ButtonStyle = style;
			info.LabelText1 = label;
			if (label2 != null)
				info.LabelText2 = label2;
			if (supp != null)
				info.SupplementalText = supp;
			return info;
		}
		#endregion

		protected virtual void AddMeasType()
		{
			// Rotary key whose Abs and Rel elements map to MeasResultsType values, with the
			// selection held by the MeasType enum parameter.
			m_keyMeasType = GetRotaryKey("m_keyMeasType", RotaryStyle.Dummy, "Meas Type");
			m_keyMeasType.AddElement("Abs", MeasResultsType.Abs);
			m_keyMeasType.AddElement("Rel", MeasResultsType.Rel);
			m_keyMeasType.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.MeasType);
			Add(m_keyMeasType);
			m_keyMeasType.HelpContext = 16597;
		}

		protected virtual void AddSymbolRate()
		{
			m_keySymbolRate = GetActiveFunctionKey("m_keySymbolRate", ActiveFunctionStyle.Dummy, "Symbol Rate");		
			m_keySymbolRate.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>(NameStrings.SymbolRate);
			Add(m_keySymbolRate);
			m_keySymbolRate.HelpContext = 16598;
		}
		protected virtual void AddCodeNumber()
		{
			m_keyCodeNumber = GetActiveFunctionKey("m_keyCodeNumber", ActiveFunctionStyle.Dummy, "Code Number");
			m_keyCodeNumber.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>(NameStrings.CodeNumber);
			Add(m_keyCodeNumber);
			m_keyCodeNumber.HelpContext = 16599;
		}

		protected virtual void AddMeasInterval()
		{
			m_keyMeasInterval = GetActiveFunctionKey("m_keyMeasInterval", ActiveFunctionStyle.Dummy, "Meas Interval");
			m_keyMeasInterval.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>(NameStrings.MeasInterval);
			Add(m_keyMeasInterval);
			m_keyMeasInterval.HelpContext = 16602;
		}
		protected virtual void AddMeasOffset()
		{
			m_keyMeasOffset = GetActiveFunctionKey("m_keyMeasOffset", ActiveFunctionStyle.Dummy, "Meas Offset");
			m_keyMeasOffset.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>(NameStrings.MeasOffset);
			Add(m_keyMeasOffset);
			m_keyMeasOffset.HelpContext = 16603;
		}
		protected virtual void AddSyncType()
		{
			// Only creates the Binary-style Sync Type key; its branch target and help context are
			// left to the subclass.
			m_keySyncType = GetBranchKey("m_keySyncType", BranchStyle.Binary, "Sync Type");
			Add(m_keySyncType);
		}

		protected virtual void AddUplickDpchConfig()
		{
			m_keyUplinkDpchConfig = GetOneOfNBranchKey("m_keyUplinkDpchConfig", OneOfNBranchStyle.P, "DPCH/E-DPCH", "Config");
			m_keyUplinkDpchConfig.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.ULDpchConfig);
			m_keyUplinkDpchConfig.UserEnabled = true;
			Add(m_keyUplinkDpchConfig);
		}

		protected virtual void AddSymbolBoundary()
		{
			// Created with no parameter, branch or help context; MeasSetupBsPanelInfo assigns
			// those after calling this.
			m_keySymbolBoundary = GetOneOfNBranchKey("m_keySymbolBoundary", OneOfNBranchStyle.P, "Symbol", "Boundary");
			Add(m_keySymbolBoundary);

		}
		protected virtual void AddCaptureInterval()
		{
			m_keyCaptureInterval = GetBranchKey("m_keyCaptureInterval", BranchStyle.Ternary, "Capture Intvl");
			Add(m_keyCaptureInterval);
		}

		protected virtual void AddSymbolAnalysis()
		{
			m_keySymbolAnalysis = GetBranchKey("m_keySymbolAnalysis", BranchStyle.Default, "Symbol", "Analysis");
			Add(m_keySymbolAnalysis);
			m_keySymbolAnalysis.HelpContext = 16674;
		}

		protected virtual void AddSyncStartSlt()
		{
			// Binary key bound to both the slot number and the enable flag, with "On" and "Off" as
			// its two texts. The enable flag's change handler is registered here so the data text
			// follows it.
			m_keySyncStartSlot = GetActiveFunctionKey("m_keySyncStartSlot", ActiveFunctionStyle.Binary, "Sync Start Slt", null, "On", "Off");
			m_keySyncStartSlot.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>(NameStrings.SyncStartSlot);
			var booleanPara = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.SyncStartSlotEnable);
			this.AddEventInfo(booleanPara, this.OnSyncStartSlotEnableChanged);
			m_keySyncStartSlot.SelectedBooleanParameter = booleanPara;
			Add(m_keySyncStartSlot);
			m_keySyncStartSlot.HelpContext = 16634;
		}
		/// <summary>
		/// Requires AddSyncStartSlt to have run, since m_keySyncStartSlot is written without a
		/// check; subclasses also call this on activation.
		/// </summary>
		protected void OnSyncStartSlotEnableChanged(object sender, EventArgs e)
		{
			var syncStartSlotEnable = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.SyncStartSlotEnable);
			// When disabled, the key shows "---"; when enabled, it shows the slot number as text,
			// so 3 gives "3".
			if(!syncStartSlotEnable.Value)
			{
				m_keySyncStartSlot.DataText = "---";
			}
			else
			{
				var value = _dataDictionary.SafeGet<IIntParameter>(NameStrings.SyncStartSlot).Value;
				m_keySyncStartSlot.DataText = value.ToString();
			}
		}
		protected virtual void AddSpectrum()
		{
			m_keySpectrum = GetRotaryKey("m_keySpectrum", RotaryStyle.Dummy, "Spectrum");
			m_keySpectrum.AddElement("Normal", SpectrumType.Normal);
			m_keySpectrum.AddElement("Invert", SpectrumType.Inverted);
			m_keySpectrum.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.Spectrum);
			Add(m_keySpectrum);
			m_keySpectrum.HelpContext = 16635;
		}
		protected virtual void AddMeasPreset()
		{
			m_keyRestoreDefault = SoftKeyInfoFactory.CreateInstance(m_keyRestoreDefault);
			m_keyRestoreDefault.Name = "m_keyRestoreDefault";
			m_keyRestoreDefault.ButtonStyle = GreenButtonStyle.Dummy;
			m_keyRestoreDefault.LabelText1 = "Meas Preset";
			// The click handler presets the measurement captured in the constructor.
			m_keyRestoreDefault.Click = (sender, e) =>
			{
				_measurement.Preset();
			};
			Add(m_keyRestoreDefault);
			m_keyRestoreDefault.HelpContext = 16636;
		}
		protected virtual void AddAdvanced()
		{
			m_keyAdvanced = GetBranchKey("m_keyAdvanced", BranchStyle.Dummy, "Advanced");
			// The Advanced panel is given this panel's data dictionary and measurement as
			// activation arguments.
			m_keyAdvanced.BranchContext = new SoftPanelActivationInfo(typeof(AdvancedPanelInfo), _dataDictionary, _measurement);
			Add(m_keyAdvanced);
			m_keyAdvanced.HelpContext = 16637;
		}
	}
}
