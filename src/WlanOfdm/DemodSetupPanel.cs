/*
 * Configures the WLAN OFDM demodulation setup panel with three keys: an automatic-modulation
 * yes/no rotary key, a modulation-format one-of-N menu and a guard-interval numeric key. Each key
 * is bound to its data dictionary entry in InitializePanel, after the base panel has initialized.
 */
using System.Resources;

using Keysight.SA.Data;

using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.UI.VSA.Common;
using Agilent.SA.UI.VSA;

#pragma warning disable 1591

namespace Agilent.SA.Measurements.WlanOfdm
{
	internal class DemodSetupPanel: VsaPanelBase
	{
        IRotarySoftKeyInfo _autoMod;
        IOneOfNMenuSoftKeyInfo _modFmt;
        IActiveFunctionSoftKeyInfo _guardInt;

		public DemodSetupPanel(IDataDictionary data)
			:base(data)
		{
		}

        protected override void InitializePanel()
        {
            // Base initialization runs first, before any key here is configured.
            base.InitializePanel();

            // get resource manager
            ResourceManager resMgr = ResourceMgr;

            HelpContext = 27680;

            _autoMod.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.YesNo;
            _autoMod.AddElement(ResString(resMgr, "_autoMod_LeftLabel"),
                                ResString(resMgr, "_autoMod_RightLabel"));
            // The "as" cast yields null if the entry is not a boolean parameter.
            _autoMod.SelectedBooleanParameter = _dataDictionary[NameStringWlanOfdm.DataModAuto] as IBooleanParameter;
            _autoMod.HelpContext = 27681;
            Add(_autoMod);

            _modFmt.ButtonStyle = Agilent.SA.AppCommon.OneOfNBranchStyle.Normal;
            _modFmt.MenuTitle = ResString(resMgr, "_modFmt_MenuTitle");
            // The menu key passes itself as the activation argument of the generic one-of-N menu
            // panel.
            _modFmt.BranchContext = new SoftPanelActivationInfo(typeof(OneOfNMenuPanelInfo), _modFmt);
            _modFmt.Param = _dataDictionary[NameStringWlanOfdm.DataModFormat] as IEnumParameter;

            // The name and help-context arrays line up by index, so "QAM16" goes with 27685.
            AddOneOfNMembers(typeof(OfdmSubCarrierFormat),
                new string[] { "BPSK", "QPSK", "QAM16", "QAM64" },
                new int[] { 27683, 27684, 27685, 27686 }, 
                _modFmt, resMgr);
            
            _modFmt.HelpContext = 27682;
            Add(_modFmt);

            _guardInt.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.Normal;
            _guardInt.SelectedDataParameter = _dataDictionary[NameStringWlanOfdm.GuardInterval] as INumericParameter;
            _guardInt.HelpContext = 27687;
            Add(_guardInt);
        }

        /// <summary>
        /// Builds a new ResourceManager on every access, reading resources keyed to this
        /// namespace's MeasSetupPanel type.
        /// </summary>
        protected ResourceManager ResourceMgr { get { return new ResourceManager(typeof(MeasSetupPanel)); } }
	}
}
