/*
 * Builds the advanced demodulation soft-key menu by binding each soft key to a parameter in the
 * shared data dictionary, so that pressing a key edits that parameter. InitializePanel fills the
 * first page with numeric and on/off keys. It then breaks the page and adds the CPM index choice,
 * the FSK deviation reference and the EVM normalization reference. The demod format is read once
 * while the menu is built, and it decides which of the second-page keys start greyed out.
 */
using System;
using System.Resources;
using Agilent.SA.UI.VSA.Common;

using Agilent.SA.Utils;
using Agilent.SA.UI;
using Agilent.SA.APP.UI.Util;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.GpsaTypes;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.VSA;
using Agilent.SA.Types;
using Agilent.SA.Vsa.Data;
using Keysight.SA.Data;



namespace Agilent.SA.Measurements.DemodDig
{
	/// <summary>
	/// Summary description for AdvancedDemodSetupPanel.
	/// </summary>
	internal class AdvancedDemodSetupPanel : VsaPanelBase
	{
		public AdvancedDemodSetupPanel(IDataDictionary data) : base(data)
		{}
		protected override void InitializePanel()
		{
			base.InitializePanel();

			// ResourceMgr returns a new ResourceManager on every read, so one instance is fetched
			// here and reused for all the label lookups below.
			ResourceManager rm = ResourceMgr;
			base.HelpContext = (int)SoftPanelHelpContexts.PA_AdvancedDemodSetuppanel_anchor;

			_adjust.ButtonStyle = ActiveFunctionStyle.Normal;
			// The "as" cast gives null if the entry is not a numeric parameter; every binding in
			// this method uses the same pattern.
			_adjust.SelectedDataParameter = _dataDictionary[NameStringDemod.ClockDelayAdjust] as INumericParameter;
			_adjust.HelpContext = (int)SoftPanelHelpContexts.PA_adjust_anchor;
			this.Add(_adjust);

			_rotate.ButtonStyle = ActiveFunctionStyle.Normal;
			_rotate.SelectedDataParameter = _dataDictionary[NameStringDemod.UserRotate] as INumericParameter;
			_rotate.HelpContext = (int)SoftPanelHelpContexts.PA_rotate_anchor;
			this.Add(_rotate);

			_normalize.ButtonStyle = RotaryStyle.Normal;
			// The rotary key gets two labels from resources, the first for the left position and
			// the second for the right.
			_normalize.AddElement(ResString(rm, "_normalize_LeftLabel"), ResString(rm, "_normalize_RightLabel"));
			_normalize.SelectedBooleanParameter = _dataDictionary[NameStringDemod.Normalize] as IBooleanParameter;
			_normalize.HelpContext = (int)SoftPanelHelpContexts.PA_normalize_anchor;
			this.Add(_normalize);

			_apskR2.ButtonStyle = ActiveFunctionStyle.Normal;
			_apskR2.SelectedDataParameter = _dataDictionary[NameStringDemod.ApskRing2Ratio] as INumericParameter;
			_apskR2.HelpContext = (int)SoftPanelHelpContexts.PA_apskR2_anchor;
			this.Add(_apskR2);

			_apskR3.ButtonStyle = ActiveFunctionStyle.Normal;
			_apskR3.SelectedDataParameter = _dataDictionary[NameStringDemod.ApskRing3Ratio] as INumericParameter;
			_apskR3.HelpContext = (int)SoftPanelHelpContexts.PA_apskR3_anchor;
			this.Add(_apskR3);

			_lowSNR.ButtonStyle = RotaryStyle.Normal;
			_lowSNR.AddElement(ResString(rm, "_lowSNR_LeftLabel"), ResString(rm, "_lowSNR_RightLabel"));
			_lowSNR.SelectedBooleanParameter = _dataDictionary[NameStringDemod.LowSNR] as IBooleanParameter;
			_lowSNR.HelpContext = (int)SoftPanelHelpContexts.PA_lowSNR_anchor;
			this.Add(_lowSNR);

            // Keys added after this break go on the next page of the menu.
            this.AddPageBreak();

            _cpmIndex.ButtonStyle = OneOfNBranchStyle.Normal;
            _cpmIndex.Param = _dataDictionary[NameStringDemod.CpmIndexUI] as IEnumParameter;
            // Grey out HCPM if not selected type
		    var type = _dataDictionary[NameStringDemod.Type] as IEnumParameter;
		    // Example: with format FSK the CPM index key is greyed out, and only HCPM leaves it
		    // enabled. A null type entry leaves both this key and the FSK deviation key enabled.
		    if (type != null && (Format)type.Value != Format.HCPM)
		    {
		        // The key is greyed out but is still added to the menu below.
		        _cpmIndex.UserEnabled = true;
		        _cpmIndex.Enabled = false;
		    }
            // The eight names are CpmIndexUI members listed in menu order, each paired with a
            // resource label through rm. The array size is fixed at 8, so adding a choice means
            // changing both the count and the list.
            this.AddOneOfNMembers(typeof(CpmIndexUI),
                   new string[8] { "Auto",
				"TwelveSixteenthsAndThirteenSixteenths", 
				"SevenSixteenthsAndTenSixteenths",
                "SixSixteenthsAndSevenSixteenths",
                "FiveSixteenthsAndSixSixteenths",
                "FourSixteenthsAndFiveSixteenths",
                "MinimumShiftKeying",
                "HCPM"},
                    _cpmIndex, rm);
            _cpmIndex.HelpContext = (int)SoftPanelHelpContexts.PA_cpmIndex_anchor;
            this.Add(_cpmIndex);


            // One key carries two parameters, the boolean auto flag and the frequency value, with
            // a separate text for each side of the binary label.
            _fskDevRef.ButtonStyle = ActiveFunctionStyle.ChangeParamLabelWithComplexParam;
            _fskDevRef.SelectedBooleanParameter =_dataDictionary.SafeGet<IBooleanParameter>(NameStringDemod.DemodFSKDevRefAuto);
            _fskDevRef.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameter>(NameStringDemod.DemodFSKDevRef);

	        _fskDevRef.LabelText1 = ResString(rm, "_fskDevRef_Label");
            _fskDevRef.BinaryLeftText = ResString(rm, "_fskDevRef_Left_Text");
            _fskDevRef.BinaryRightText = ResString(rm, "_fskDevRef_Right_Text");
            _fskDevRef.HelpContext = (int)SoftPanelHelpContexts.PA_FSKDeviationReference_anchor;
            // Visibility comes from the application's VxaAFPEnabled flag as read at build time,
            // independent of the format check below.
            _fskDevRef.Visible = _dataDictionary.SafeGet<IBooleanParameter>(NameStringApp.VxaAFPEnabled).Value;

            // The key stays enabled for FSK, FSKEDR, FSKFEC, FSKC4FM and HCPM; any other format
            // greys it out.
            if (type != null && (Format)type.Value != Format.FSK &&
                        (Format)type.Value !=   Format.FSKEDR &&
                        (Format)type.Value !=   Format.FSKFEC &&
                        (Format)type.Value !=   Format.FSKC4FM &&
                        (Format)type.Value !=   Format.HCPM)
            {
                _fskDevRef.UserEnabled = true;
                _fskDevRef.Enabled = false;
            }

            Add(_fskDevRef);

			_evmNormRef.ButtonStyle = OneOfNBranchStyle.Normal;
			_evmNormRef.Param = _dataDictionary.SafeGet<IEnumParameter>(NameStringDemod.EvmNormalizeRef);
			// The two choices are NormalizationReference members, labelled through rm.
			this.AddOneOfNMembers(typeof(NormalizationReference),
				new string[2] {"ConstellationMaximum", "ReferenceRms"},
			 _evmNormRef, rm);
			this.Add(_evmNormRef);
		}

		/// <summary>
		/// Labels come from MeasSetupPanel's resource set, which the other panels here also use; a
		/// new manager is built on each read.
		/// </summary>
		protected ResourceManager ResourceMgr { get { return new ResourceManager(typeof(MeasSetupPanel)); } }


	    private IActiveFunctionSoftKeyInfo _adjust;
		private IActiveFunctionSoftKeyInfo _rotate;
		private IRotarySoftKeyInfo _normalize;
		private IActiveFunctionSoftKeyInfo _apskR2;
		private IActiveFunctionSoftKeyInfo _apskR3;
		private IRotarySoftKeyInfo _lowSNR;
        private IOneOfNMenuSoftKeyInfo _cpmIndex;
	    private IActiveFunctionSoftKeyInfo _fskDevRef;
		private IOneOfNMenuSoftKeyInfo _evmNormRef;
	}
}
