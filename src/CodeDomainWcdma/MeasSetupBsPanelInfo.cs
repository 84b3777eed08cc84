/*
 * Builds the base-station form of the code-domain measurement setup soft panel on top of
 * MeasSetupPanelInfo. The constructor fetches the symbol rate, sync type, HSPA+ enable and three
 * primary scramble code parameters from the data dictionary and registers a change handler for
 * each. It then calls AddKeys to create the keys and bind most of them to further parameters. The
 * handlers only rewrite key texts or the Mod Scheme enabled state. ActiveContext therefore reruns
 * three of them, plus the base Sync Start Slot handler, so the keys match the current parameter
 * values when the panel becomes active.
 */
namespace Agilent.SA.Measurements.CodeDomainWcdma
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Agilent.SA.Application;
	using Agilent.SA.Application.Controls;
	using Agilent.SA.AppCommon;
	using Agilent.SA.InstInterfaces;
	using Keysight.SA.Data;
	using Agilent.SA.Utils;
	using Agilent.SA.Measurements;
	using Agilent.SA.LogicalLicenseInterfaces;

	internal class MeasSetupBsPanelInfo : MeasSetupPanelInfo
	{
		#region private data
		private IIntParameter _symbolRate;
		private IEnumParameter _syncType;
		private IBooleanParameter _hspaPlusEnable;
		private IBooleanParameter _primaryScrambleCodeAuto;
		private IIntParameter _primaryScrambleCode;
		private IDoubleParameter _primaryScrambleCodeDetected;
		#endregion

		public MeasSetupBsPanelInfo(IDataDictionary data, MeasurementViewContainer measView)
			: base(data, measView)
		{
			_syncType = data.SafeGet<IEnumParameter>(NameStrings.SyncTypeBs);
			_symbolRate = _dataDictionary.SafeGet<IIntParameter>(NameStrings.SymbolRate);
			_hspaPlusEnable = _dataDictionary.SafeGet<IBooleanParameter>("Hspa Plus Enable");
			_primaryScrambleCodeAuto = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.PrimaryScrambleCodeAuto);
			_primaryScrambleCode = _dataDictionary.SafeGet<IIntParameter>(NameStrings.PrimaryScrambleCode);
			_primaryScrambleCodeDetected = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.SresDetectedPscrambleCode);
			// Registration happens before AddKeys, which is what creates the keys these handlers
			// write to.
			this.AddEventInfo(_symbolRate, this.OnSymbolRateChanged);
			this.AddEventInfo(_syncType, this.OnSyncTypeChanged);
			this.AddEventInfo(_hspaPlusEnable, OnHspaPlusEnableChanged);
			
			this.AddEventInfo(_primaryScrambleCode, this.OnPrimaryScrambleCodeChanged);
			// The auto flag, the manual value and the detected value all feed the same readback,
			// so a change to any of the three reruns one handler.
			this.AddEventInfo(_primaryScrambleCodeAuto, this.OnPrimaryScrambleCodeChanged);
			this.AddEventInfo(_primaryScrambleCodeDetected, this.OnPrimaryScrambleCodeChanged);

			AddKeys();
			// Runs on activation; OnSyncTypeChanged is not part of this refresh.
			this.ActiveContext = (sender, e) =>
			{
				OnSyncStartSlotEnableChanged(sender, e);
				OnSymbolRateChanged(sender, e);
				OnHspaPlusEnableChanged(sender, e);
				OnPrimaryScrambleCodeChanged(sender, e);
			};
		}


		private void OnHspaPlusEnableChanged(object sender, EventArgs e)
		{
			// Reads the modulation scheme parameter rather than the HSPA+ flag itself, casts its
			// value to DemodModSchemeType and shows that value's GUI name as the Mod Scheme
			// readback.
			var modType = (DemodModSchemeType)_dataDictionary.SafeGet<IEnumParameter>(NameStrings.ModScheme).Value;
			m_keyModScheme.Readback1 = EnumUtils.GetGuiName(modType);
		}

		private void OnSyncTypeChanged(object sender, EventArgs e)
		{
			// The default label shares the CPICH branch, so a value outside the listed cases shows
			// CPICH. Single-line cases clear SupplementalText2 so that a second line left by an
			// antenna case does not remain.
			switch ((DemodSyncTypeBs)_syncType.Value)
			{
				case DemodSyncTypeBs.CPICH:
				default:
					m_keySyncType.SupplementalText = "CPICH";
					m_keySyncType.SupplementalText2 = "";
					break;
				case DemodSyncTypeBs.SCH:
					m_keySyncType.SupplementalText = "SCH";
					m_keySyncType.SupplementalText2 = "";
					break;
				case DemodSyncTypeBs.SymbolBase:
					m_keySyncType.SupplementalText = "Symbol Based";
					m_keySyncType.SupplementalText2 = "";
					break;
				case DemodSyncTypeBs.Antenna2CPICH:
					m_keySyncType.SupplementalText = "Antenna-2";
					m_keySyncType.SupplementalText2 = "CPICH";
					break;
				case DemodSyncTypeBs.Antenna1TSTDSCH:
					m_keySyncType.SupplementalText = "Antenna-1";
					m_keySyncType.SupplementalText2 = "TSTD SCH";
					break;
				case DemodSyncTypeBs.Antenna2TSTDSCH:
					m_keySyncType.SupplementalText = "Antenna-2";
					m_keySyncType.SupplementalText2 = "TSTD SCH";
					break;
			}
		}

		private void OnSymbolRateChanged(object sender, EventArgs e)
		{
			// Only an exact rate of 240000 enables the Mod Scheme key; for example, 120000
			// disables it.
			if (_symbolRate.Value == 240000)
			{
				m_keyModScheme.Enabled = true;
			}
			else
			{
				m_keyModScheme.Enabled = false;
			}
		}

		private void AddKeys()
		{
			AddMeasType();
			AddSymbolRate();
			AddCodeNumber();

			// Created with no readback; OnHspaPlusEnableChanged fills Readback1, and the branch
			// opens ModSchemeBtsPanelInfo.
			m_keyModScheme = GetOneOfNBranchKey("m_keyModScheme", OneOfNBranchStyle.Dummy, "Mod Scheme");
			m_keyModScheme.UserEnabled = true;
			m_keyModScheme.HelpContext = 16600;
			m_keyModScheme.BranchContext = new SoftPanelActivationInfo(typeof(ModSchemeBtsPanelInfo));
			Add(m_keyModScheme);


			AddMeasInterval();
			AddMeasOffset();

			AddSyncType();
			m_keySyncType.BranchContext = new SoftPanelActivationInfo(typeof(SyncTypeBsPanelInfo));

			m_keyPScrambleCode = SoftKeyInfoFactory.CreateInstance(m_keyPScrambleCode);
			m_keyPScrambleCode.Name = "m_keyPScrambleCode";
			m_keyPScrambleCode.ButtonStyle = OneOfNBranchStyle.P;
			m_keyPScrambleCode.LabelText1 = "P-Scramble";
			m_keyPScrambleCode.LabelText2 = "Code";
			// The branch passes the names of the three scramble code parameters and the BTS type
			// to PScrambleCodePanelInfo, along with OnPScrambleCodePanelCreated so help contexts
			// can be set once that panel exists.
			m_keyPScrambleCode.BranchContext = new SoftPanelActivationInfo(typeof(PScrambleCodePanelInfo), 
				new EventHandler(this.OnPScrambleCodePanelCreated), 
				NameStrings.PrimaryScrambleCode, NameStrings.PrimaryScrambleCodeAuto, NameStrings.SresDetectedPscrambleCode,
				WCDMAType.WCDMA_BTS);
			// Starts empty; it is filled in on activation and when the scramble code parameters change.
			m_keyPScrambleCode.Readback1 = "";
			Add(m_keyPScrambleCode);

			m_keyScrambleCodeOffset = GetActiveFunctionKey("m_keyScrambleCodeOffset", ActiveFunctionStyle.Default, "Scramble Code", "Offset");
			m_keyScrambleCodeOffset.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>(NameStrings.ScrambleCodeOffset);
			Add(m_keyScrambleCodeOffset);

			m_keyScrableCodeType = GetRotaryKey("m_keyScrableCodeType", RotaryStyle.Ternary, "Scramble Code", "Type");
			m_keyScrableCodeType.AddElement("Std", AlternativeScrambleCodeType.Std);
			m_keyScrableCodeType.AddElement("Left", AlternativeScrambleCodeType.Left);
			m_keyScrableCodeType.AddElement("Right", AlternativeScrambleCodeType.Right);
			m_keyScrableCodeType.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.ScrambleCodeType); 
			Add(m_keyScrableCodeType);

			AddSymbolBoundary();
			m_keySymbolBoundary.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("Symbol Boundary BTS");
			m_keySymbolBoundary.HelpContext = 16615;
			// Packed into an object array together with the created-callback for the symbol
			// boundary panel; the trailing 1 is passed as it stands.
			var UseSavedParameter = true;
			m_keySymbolBoundary.BranchContext = new SoftPanelActivationInfo(typeof(SymbolBoundayBtsPanelInfo),
				new object[] { new EventHandler(this.OnSymbolBoundaryBsPanelCreated), UseSavedParameter }, 1);

			AddCaptureInterval();
			m_keyCaptureInterval.HelpContext = 16673;
			m_keyCaptureInterval.BranchContext = new SoftPanelActivationInfo(typeof(CaptureIntervalPanelInfo));

			AddSymbolAnalysis();
			m_keySymbolAnalysis.BranchContext = new SoftPanelActivationInfo(typeof(SymbolAnalysisBsPanelInfo));

			base.AddBlankKey();
			AddSyncStartSlt();
			AddSpectrum();

			AddMeasPreset();

			AddAdvanced();

			// Help contexts are assigned here once all keys exist, since the base Add methods
			// create several of these keys.
			m_keySyncType.HelpContext = 16605;
			m_keyPScrambleCode.HelpContext = 16609;
			m_keyScrambleCodeOffset.HelpContext = 16612;
			m_keyScrableCodeType.HelpContext = 16614;
			m_keySymbolBoundary.HelpContext = 16615;
			m_keyCaptureInterval.HelpContext = 16673;
			m_keySymbolAnalysis.HelpContext = 16674;

			m_keySyncStartSlot.HelpContext = 16634;
			m_keySpectrum.HelpContext = 16635;
			m_keyRestoreDefault.HelpContext = 16636;
			m_keyAdvanced.HelpContext = 16637;
		}

		private void OnSymbolBoundaryBsPanelCreated(object sender, EventArgs e)
		{
			// Help context identifiers are handed to the symbol boundary panel in this order
			// through BindHelpContext.
			var hcs = new List<int>()
		{
			16615,
			16685,
			16656,
			16657,
			16658,
			16703,
			16704,
			16686,
			16659,
			16687,
			16693,
			16694,
			16705,
			16706,
			16688,
			16695,
			16696,
			16689,
			16697,
			16698,
			16699,
			16707,
			16701,
			16701,
			16708,
			16616
		};
			// The as-cast yields null when the sender is some other object, and binding is then
			// skipped.
			var panelInfo = sender as SymbolBoundayBtsPanelInfo;
			if (null != panelInfo)
			{
				panelInfo.BindHelpContext(hcs.ToArray());
			}
		}
		private void OnPScrambleCodePanelCreated(object sender, EventArgs e)
		{
			// Gives the created panel and both its auto and manual keys the same help context as
			// the P-Scramble key.
			var panelInfo = sender as PScrambleCodePanelInfo;
			panelInfo.HelpContext = 16609;
			panelInfo.KeyPScrambleCodeAuto.HelpContext = 16609;
			panelInfo.KeyPScrambleCodeMan.HelpContext = 16609;
		}

		private void OnPrimaryScrambleCodeChanged(object sender, EventArgs e)
		{
			// Returns early when AddKeys has not yet created the key, as happens for a parameter
			// event that arrives before the constructor reaches AddKeys.
			if(null == m_keyPScrambleCode) return;
			// In auto mode the readback shows the detected code; otherwise it shows the manually
			// set code, so 5 gives "[5]".
			if (_primaryScrambleCodeAuto.Value)
			{
				var scpiValue = (double)_primaryScrambleCodeDetected.Value;
				// A detected value within 0 to the manual parameter's MaxValue is truncated to
				// int, so 12.0 gives "[Autodetect: 12]". A negative or too-large value such as -1
				// gives "[Autodetect: ---]".
				if (scpiValue <= _primaryScrambleCode.MaxValue && scpiValue >= 0)
				{
					m_keyPScrambleCode.Readback1 = "[Autodetect: " + ((int)scpiValue) + "]";
				}
				else
				{
					m_keyPScrambleCode.Readback1 = "[Autodetect: ---]";
				}
			}
			else
			{
				int scpiValue = _primaryScrambleCode.Value;
				m_keyPScrambleCode.Readback1 = "[" + scpiValue + "]";
			}
		}
	}

}
