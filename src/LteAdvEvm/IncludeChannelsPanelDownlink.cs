/*
 * Builds the downlink panel of rotary soft keys that choose whether each channel or signal is
 * included. Each key is bound to an enum parameter fetched by name from _dataDictionaryCC, and the
 * base class adds one more key for non-allocated resources. Keys for PRS, MBSFN RS, PMCH and
 * CSI-RS are enabled only while their boolean activity flag is true. Changes to the PRS and MBSFN
 * flags queue UpdatePanel to reapply that rule. UpdatePanelContextParams binds every key again to
 * the dictionary's current parameters, then calls UpdatePanel so the enabled states match the new
 * bindings.
 */
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.Types;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.Lte;
using Agilent.SA.Utils;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.LteAdvEvm
{
	internal class IncludeChannelsPanelDownlink : ChanProfileSetupPanel
	{
		/// <summary>
		/// Each key is kept in a field so that UpdatePanelContextParams can point it at a new
		/// parameter; UpdatePanel also needs the four optional keys.
		/// </summary>
		private IRotarySoftKeyInfo _PSSInclude;
		private IRotarySoftKeyInfo _SSSInclude;
		private IRotarySoftKeyInfo _PBCHInclude;
		private IRotarySoftKeyInfo _PCFICHInclude;
		private IRotarySoftKeyInfo _PHICHInclude;
		private IRotarySoftKeyInfo _RSInclude;
		private IRotarySoftKeyInfo _PDCCHInclude;
		private IRotarySoftKeyInfo _PRSInclude;
		private IRotarySoftKeyInfo _MBSFNRSInclude;
		private IRotarySoftKeyInfo _PMCHInclude;
		private IRotarySoftKeyInfo _CSIRSInclude;
		/// <summary>
		/// Created by the base-class helper, not by the pattern in the constructor, but it is
		/// rebound to "NonAllocInclude" in the same way as the other keys.
		/// </summary>
		private IRotarySoftKeyInfo _nonAllocIncludeSoftKey;

		/// <summary>
		/// Activity flags fetched once in the constructor; their Value decides whether the matching
		/// optional key is enabled.
		/// </summary>
		private IBooleanParameter _prsActive;
		private IBooleanParameter _mbsfnActive;
		private IBooleanParameter _csiRsActive;

		public IncludeChannelsPanelDownlink(IDataDictionary data, object[] args)
		:
			base(data, args, LteLinkType.Downlink)
		{
			_prsActive = _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTEPRSActive");
			_mbsfnActive = _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTEMBSFNActive");
			_csiRsActive = _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTECSIRSActive");


			// The field is still null when it is passed to the factory, and the result is assigned
			// back to it. Every key below follows the same pattern: create, configure, bind, Add.
			_PSSInclude = SoftKeyInfoFactory.CreateInstance(_PSSInclude);
			_PSSInclude.ButtonStyle = RotaryStyle.NoText;
			// Gives the key the shared LteIncludeEnums choices from the base class, so all keys
			// offer the same options.
			_PSSInclude.AddElement(LteIncludeEnums);
			// Binds the key to its parameter by dictionary name; UpdatePanelContextParams must use
			// the same name to bind the key again later.
			_PSSInclude.SelectedEnumParameter = _dataDictionaryCC.SafeGet<IEnumParameter>("PSSInclude");
			_PSSInclude.HelpContext = 929140;
			_PSSInclude.LabelText1 = LteResources.Pss;
			// Keys are registered in the order of these Add calls, one after another.
			Add(_PSSInclude);

			_SSSInclude = SoftKeyInfoFactory.CreateInstance(_SSSInclude);
			_SSSInclude.ButtonStyle = RotaryStyle.NoText;
			_SSSInclude.AddElement(LteIncludeEnums);
			_SSSInclude.SelectedEnumParameter = _dataDictionaryCC.SafeGet<IEnumParameter>("SSSInclude");
			_SSSInclude.HelpContext = 929153;
			_SSSInclude.LabelText1 = LteResources.Sss;
			Add(_SSSInclude);

			_PBCHInclude = SoftKeyInfoFactory.CreateInstance(_PBCHInclude);
			_PBCHInclude.ButtonStyle = RotaryStyle.NoText;
			_PBCHInclude.AddElement(LteIncludeEnums);
			_PBCHInclude.SelectedEnumParameter = _dataDictionaryCC.SafeGet<IEnumParameter>("PBCHInclude");
			_PBCHInclude.HelpContext = 929154;
			_PBCHInclude.LabelText1 = LteResources.Pbch;
			Add(_PBCHInclude);

			_PCFICHInclude = SoftKeyInfoFactory.CreateInstance(_PCFICHInclude);
			_PCFICHInclude.ButtonStyle = RotaryStyle.NoText;
			_PCFICHInclude.AddElement(LteIncludeEnums);
			_PCFICHInclude.SelectedEnumParameter = _dataDictionaryCC.SafeGet<IEnumParameter>("PCFICHInclude");
			_PCFICHInclude.HelpContext = 929155;
			_PCFICHInclude.LabelText1 = LteResources.Pcfich;
			Add(_PCFICHInclude);

			_PHICHInclude = SoftKeyInfoFactory.CreateInstance(_PHICHInclude);
			_PHICHInclude.ButtonStyle = RotaryStyle.NoText;
			_PHICHInclude.AddElement(LteIncludeEnums);
			_PHICHInclude.SelectedEnumParameter = _dataDictionaryCC.SafeGet<IEnumParameter>("PHICHInclude");
			_PHICHInclude.HelpContext = 929156;
			_PHICHInclude.LabelText1 = LteResources.Phich;
			Add(_PHICHInclude);

			_RSInclude = SoftKeyInfoFactory.CreateInstance(_RSInclude);
			_RSInclude.ButtonStyle = RotaryStyle.NoText;
			_RSInclude.AddElement(LteIncludeEnums);
			_RSInclude.SelectedEnumParameter = _dataDictionaryCC.SafeGet<IEnumParameter>("RSInclude");
			_RSInclude.HelpContext = 929159;
			_RSInclude.LabelText1 = LteResources.Crs;
			Add(_RSInclude);

			_PDCCHInclude = SoftKeyInfoFactory.CreateInstance(_PDCCHInclude);
			_PDCCHInclude.ButtonStyle = RotaryStyle.NoText;
			_PDCCHInclude.AddElement(LteIncludeEnums);
			_PDCCHInclude.SelectedEnumParameter = _dataDictionaryCC.SafeGet<IEnumParameter>("PDCCHInclude");
			_PDCCHInclude.HelpContext = 929160;
			_PDCCHInclude.LabelText1 = LteResources.Pdcch;
			Add(_PDCCHInclude);

			_PRSInclude = SoftKeyInfoFactory.CreateInstance(_PRSInclude);
			_PRSInclude.ButtonStyle = RotaryStyle.NoText;
			_PRSInclude.AddElement(LteIncludeEnums);
			_PRSInclude.SelectedEnumParameter = _dataDictionaryCC.SafeGet<IEnumParameter>("PRSInclude");
			_PRSInclude.HelpContext = 940904;
			_PRSInclude.LabelText1 = LteResources.Prs;
			// The enabled state is set from the flag's value at construction, so the key is
			// correct before any flag-change event arrives.
			_PRSInclude.Enabled = _prsActive.Value;
			_PRSInclude.UserEnabled = true; // this allows the user to toggle it
			Add(_PRSInclude);

			_MBSFNRSInclude = SoftKeyInfoFactory.CreateInstance(_MBSFNRSInclude);
			_MBSFNRSInclude.ButtonStyle = RotaryStyle.NoText;
			_MBSFNRSInclude.AddElement(LteIncludeEnums);
			_MBSFNRSInclude.SelectedEnumParameter = _dataDictionaryCC.SafeGet<IEnumParameter>("MBSFNRSInclude");
			_MBSFNRSInclude.HelpContext = 940905;
			_MBSFNRSInclude.LabelText1 = LteResources.MbsfnRs;
			// The MBSFN RS key and the PMCH key both follow _mbsfnActive, so one flag change
			// enables or disables both.
			_MBSFNRSInclude.Enabled = _mbsfnActive.Value;
			_MBSFNRSInclude.UserEnabled = true; // this allows the user to toggle it
			Add(_MBSFNRSInclude);

			_PMCHInclude = SoftKeyInfoFactory.CreateInstance(_PMCHInclude);
			_PMCHInclude.ButtonStyle = RotaryStyle.NoText;
			_PMCHInclude.AddElement(LteIncludeEnums);
			_PMCHInclude.SelectedEnumParameter = _dataDictionaryCC.SafeGet<IEnumParameter>("PMCHInclude");
			_PMCHInclude.HelpContext = 940906;
			_PMCHInclude.LabelText1 = LteResources.Pmch;
			_PMCHInclude.Enabled = _mbsfnActive.Value;
			_PMCHInclude.UserEnabled = true; // this allows the user to toggle it
			Add(_PMCHInclude);

			_CSIRSInclude = SoftKeyInfoFactory.CreateInstance(_CSIRSInclude);
			_CSIRSInclude.ButtonStyle = RotaryStyle.NoText;
			_CSIRSInclude.AddElement(LteIncludeEnums);
			_CSIRSInclude.SelectedEnumParameter = _dataDictionaryCC.SafeGet<IEnumParameter>("CsiRsInclude");
			_CSIRSInclude.HelpContext = 55003;
			_CSIRSInclude.LabelText1 = LteResources.CsiRs;
			// Follows _csiRsActive, which UpdatePanel reads again whenever it runs.
			_CSIRSInclude.Enabled = _csiRsActive.Value;
			_CSIRSInclude.UserEnabled = true; // this allows the user to toggle it
			Add(_CSIRSInclude);

			// The help-context argument is handed to the base helper, which builds the key; the
			// returned key is kept for rebinding.
			_nonAllocIncludeSoftKey = AddNonAllocIncludeSoftKey(929184);

			// Attaches ActiveState_ValueChanged to each flag's "AfterValueChanged" event, which is
			// named as a string.
			AddEventInfo(_prsActive, ActiveState_ValueChanged, "AfterValueChanged", true);
			AddEventInfo(_mbsfnActive, ActiveState_ValueChanged, "AfterValueChanged", true);
			HelpContext = 940967;
			Title = LteResources.IncludeChannels;
		}

		/// <summary>
		/// Does not change any key on the thread that raised the event; it posts UpdatePanel
		/// through ControlsHelper.SafeBeginInvoke against SoftPanel.
		/// </summary>
		private void ActiveState_ValueChanged(object sender, System.EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(SoftPanel, UpdatePanel);
		}

		/// <summary>
		/// Recomputes Enabled for the four optional keys from the flags' current values; the other
		/// keys stay enabled.
		/// </summary>
		protected override void UpdatePanel()
		{
			_PRSInclude.Enabled = _prsActive.Value;
			_MBSFNRSInclude.Enabled = _mbsfnActive.Value;
			_PMCHInclude.Enabled = _mbsfnActive.Value;
			_CSIRSInclude.Enabled = _csiRsActive.Value;
		}

		/// <summary>
		/// All twelve keys are rebound by the same names used at construction. A name that differs
		/// from the constructor's would leave the key showing a different parameter after the
		/// rebind.
		/// </summary>
		protected override void UpdatePanelContextParams()
		{
			_PSSInclude.SelectedEnumParameter = _dataDictionaryCC.SafeGet<IEnumParameter>("PSSInclude");
			_SSSInclude.SelectedEnumParameter = _dataDictionaryCC.SafeGet<IEnumParameter>("SSSInclude");
			_PBCHInclude.SelectedEnumParameter = _dataDictionaryCC.SafeGet<IEnumParameter>("PBCHInclude");
			_PCFICHInclude.SelectedEnumParameter = _dataDictionaryCC.SafeGet<IEnumParameter>("PCFICHInclude");
			_PHICHInclude.SelectedEnumParameter = _dataDictionaryCC.SafeGet<IEnumParameter>("PHICHInclude");
			_RSInclude.SelectedEnumParameter = _dataDictionaryCC.SafeGet<IEnumParameter>("RSInclude");
			_PDCCHInclude.SelectedEnumParameter = _dataDictionaryCC.SafeGet<IEnumParameter>("PDCCHInclude");
			_PRSInclude.SelectedEnumParameter = _dataDictionaryCC.SafeGet<IEnumParameter>("PRSInclude");
			_MBSFNRSInclude.SelectedEnumParameter = _dataDictionaryCC.SafeGet<IEnumParameter>("MBSFNRSInclude");
			_PMCHInclude.SelectedEnumParameter = _dataDictionaryCC.SafeGet<IEnumParameter>("PMCHInclude");
			_CSIRSInclude.SelectedEnumParameter = _dataDictionaryCC.SafeGet<IEnumParameter>("CsiRsInclude");
			_nonAllocIncludeSoftKey.SelectedEnumParameter = _dataDictionaryCC.SafeGet<IEnumParameter>("NonAllocInclude");

			// Runs after the rebinding so the enabled states are applied to the newly bound keys.
			UpdatePanel();
		}
	}
}
