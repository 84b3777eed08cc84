/*
 * Builds the GSM Radio soft panel, binding six keys to data-dictionary parameters: radio band,
 * device, BTS type, frequency hopping, carrier and power control level. The constructor calls
 * InitializePanel, then sets the panel's help context and title. Each key is created, given
 * resource properties, and reset by InitializeSofkeyInfo, then gets its parameter binding and
 * choices. The band list depends on the Enhanced C licence at construction time. There are no
 * event handlers, so the bound parameters alone drive what the keys show.
 */
#region Using Directives
using System;
using System.Reflection;
using System.Resources;

using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;

using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.SA.MeasCommon;

#endregion

namespace Agilent.SA.Measurements {
	public class GsmRadioPanelInfo : SoftPanelInfo {
		private IOneOfNMenuSoftKeyInfo _bandButton;	
		private IRotarySoftKeyInfo _deviceButton;
		private IOneOfNMenuSoftKeyInfo _btsTypeButton;
		private IRotarySoftKeyInfo _freqHoppingButton;
		private IRotarySoftKeyInfo _carrierButton;
		private IActiveFunctionSoftKeyInfo _pwrCntrlLvlButton;
		
		/// <summary>
		/// Call the InitializePanel method to create the softpanel.
		/// </summary>
		public GsmRadioPanelInfo(IDataDictionary dic) : base(dic) {
			InitializePanel();
			HelpContext = (int)MeasCommonGsmHelpIds.GsmRadio;
			Title = SoftpanelResources.Radio;
		}

		#region InitializePanel
		/// <summary>
		/// Each key follows the same order: create it, load its resource properties, reset its
		/// state and help id, bind its parameter, fill its choices, and finally add it to the
		/// panel.
		/// </summary>
		void InitializePanel() {
			ResourceManager resourceManager = new ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.GsmRadioPanelInfo", Assembly.GetExecutingAssembly());
			#region Create Soft Keys
			_bandButton = SoftKeyInfoFactory.CreateInstance<IOneOfNMenuSoftKeyInfo>(_bandButton);
			_deviceButton = SoftKeyInfoFactory.CreateInstance<IRotarySoftKeyInfo>(_deviceButton);
			_btsTypeButton = SoftKeyInfoFactory.CreateInstance<IOneOfNMenuSoftKeyInfo>(_btsTypeButton);
			
			_freqHoppingButton = SoftKeyInfoFactory.CreateInstance<IRotarySoftKeyInfo>(_freqHoppingButton);
			_carrierButton = SoftKeyInfoFactory.CreateInstance<IRotarySoftKeyInfo>(_carrierButton);
			_pwrCntrlLvlButton = SoftKeyInfoFactory.CreateInstance<IActiveFunctionSoftKeyInfo>(_pwrCntrlLvlButton);
			#endregion
			//Set the Help Context, Port, UserEnablePort, and EnablePort
			((ISoftKeyInfo)_bandButton).SetPropertiesFromResource("GsmRadioPanelInfo.Band.", resourceManager);
			((ISoftKeyInfo)_deviceButton).SetPropertiesFromResource("GsmRadioPanelInfo.Device.", resourceManager);
			((ISoftKeyInfo)_btsTypeButton).SetPropertiesFromResource("GsmRadioPanelInfo.BtsType.", resourceManager);
			((ISoftKeyInfo)_freqHoppingButton).SetPropertiesFromResource("GsmRadioPanelInfo.FreqHopping.", resourceManager);
			((ISoftKeyInfo)_carrierButton).SetPropertiesFromResource("GsmRadioPanelInfo.Carrier.", resourceManager);
			((ISoftKeyInfo)_pwrCntrlLvlButton).SetPropertiesFromResource("GsmRadioPanelInfo.PwrControlLvl.", resourceManager);

			// These run after SetPropertiesFromResource, so the help ids given here replace any
			// from resources. The band and BTS type menus later read HelpContext back as their
			// entry help id.
			InitializeSofkeyInfo(_bandButton, (int)MeasCommonGsmHelpIds.GsmRadioBand);
			InitializeSofkeyInfo(_deviceButton, (int)MeasCommonGsmHelpIds.GsmRadioDevice);
			InitializeSofkeyInfo(_btsTypeButton, (int)MeasCommonGsmHelpIds.GsmRadioBtsType);
			InitializeSofkeyInfo(_freqHoppingButton, (int)MeasCommonGsmHelpIds.GsmRadioFreqHopping);
			InitializeSofkeyInfo(_carrierButton, (int)MeasCommonGsmHelpIds.GsmRadioCarrier);
			InitializeSofkeyInfo(_pwrCntrlLvlButton, (int)MeasCommonGsmHelpIds.GsmRadioPwrControlLvl);

			
			//Initialize Radio Band softkey
			int helpId = _bandButton.HelpContext;
			// Every band entry shares the band button's help id, read just above after
			// InitializeSofkeyInfo set it to the radio-band id.
			_bandButton.Param = _dataDictionary.SafeGet<IParameter>("RadioBand");
			_bandButton.Add(GsmRadioBand.Band450MHz, helpId);
			_bandButton.Add(GsmRadioBand.Band850MHz, helpId);
			_bandButton.Add(GsmRadioBand.Band900MHz, helpId);
			
			// Enhanced C is listed between 900 MHz and 1800 MHz only when licensed. This check
			// runs once, so a licence change does not alter an existing panel.
			if (GsmCommonUtilities.IsEnhancedCLicensed()) {
				_bandButton.Add(GsmRadioBand.BandEnhancedCMHz, helpId);
			}
			_bandButton.Add(GsmRadioBand.Band1800MHz, helpId);
			_bandButton.Add(GsmRadioBand.Band1900MHz, helpId);
			// The page break splits the menu. Entries after it, from 750 MHz to 1500 MHz, fall on
			// a second page.
			_bandButton.Add(new PageBreakInfo());
			_bandButton.Add(GsmRadioBand.Band750MHz, helpId);
			_bandButton.Add(GsmRadioBand.Band485MHz, helpId);
			_bandButton.Add(GsmRadioBand.Band410MHz, helpId);			
			_bandButton.Add(GsmRadioBand.Band380Mhz, helpId);
			_bandButton.Add(GsmRadioBand.Band1500MHz, helpId);

			//Initialize Radio Device Sofkey
			_deviceButton.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
			// A fixed list with two entries, Mobile and BTS, each mapped to its RadioDevice value
			// through the enum's GUI name.
			_deviceButton.ButtonStyle = RotaryStyle.FixedList;
			_deviceButton.AddElement(EnumUtils.GetGuiName(RadioDevice.Mobile), RadioDevice.Mobile);
			_deviceButton.AddElement(EnumUtils.GetGuiName(RadioDevice.Bts), RadioDevice.Bts);
			_deviceButton.Name = _deviceButton.LabelText1;

			//Initialize BTS Type Softkey
			helpId = _btsTypeButton.HelpContext;			
			// helpId is reassigned above to this button's own id, so the five BTS types share the
			// BTS-type help id rather than the band one.
			_btsTypeButton.Param = _dataDictionary.SafeGet<IParameter>("BTSType");			
			_btsTypeButton.Name = _btsTypeButton.LabelText1;
			_btsTypeButton.Add(GsmBtsType.Micro, helpId);
			_btsTypeButton.Add(GsmBtsType.MacroLow, helpId);
			_btsTypeButton.Add(GsmBtsType.MacroMid, helpId);
			_btsTypeButton.Add(GsmBtsType.MacroHigh, helpId);
			_btsTypeButton.Add(GsmBtsType.MacroSuper, helpId);
			_btsTypeButton.MenuTitle = SoftpanelResources.BtsType;
			
			//Initialize Freq Hopping softkey
			_freqHoppingButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("FreqHoppingOn");
			// Binary style pairs On with true and Off with false on the FreqHoppingOn parameter.
			_freqHoppingButton.ButtonStyle = RotaryStyle.Binary;
			_freqHoppingButton.AddElement(SoftpanelResources.On, true);
			_freqHoppingButton.AddElement(SoftpanelResources.Off, false);
			
			//Initialize Carrier Softkey
			_carrierButton.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("Carrier");
			// The Burst and Continuous labels come from EnumDisplayNames, not from EnumUtils GUI
			// names.
			_carrierButton.ButtonStyle = RotaryStyle.FixedList;
			_carrierButton.AddElement(EnumDisplayNames.GsmBurst, GsmCarrier.Burst);
			_carrierButton.AddElement(EnumDisplayNames.CommonCont, GsmCarrier.Continuous);

			//Initialize Pwr Control LL Softkey
			_pwrCntrlLvlButton.ButtonStyle = ActiveFunctionStyle.Rotary;
			// The key carries two bindings: the integer power control level and an autorange
			// boolean. The binary texts label the autorange and manual sides of that boolean.
			_pwrCntrlLvlButton.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("PwrCtrlLvl");
			_pwrCntrlLvlButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("PwrCtrlLvlStateAutorange");
			_pwrCntrlLvlButton.BinaryLeftText = SoftpanelResources.AutoRangePascalCase;
			_pwrCntrlLvlButton.BinaryRightText = SoftpanelResources.Man;
			#region Add Softkeys
			Add(_bandButton);
			Add(_deviceButton);
			Add(_btsTypeButton);
			Add(_freqHoppingButton);
			Add(_carrierButton);
			Add(_pwrCntrlLvlButton);
			#endregion
		}
		#region InitializeSofkeyInfo
		/// <summary>
		/// Gives each key a white, enabled, user-enabled, visible, unselected state and the given
		/// help id.
		/// </summary>
		void InitializeSofkeyInfo(ISoftKeyInfo info, int helpContext) {
			info.KeyState = SoftKeyStates.White;
			info.HelpContext = helpContext;
			info.UserEnabled = true;
			info.Enabled = true;
			info.Visible = true;
			info.SelectedKeyState = false;
		}
		#endregion
		#endregion
	}
}
