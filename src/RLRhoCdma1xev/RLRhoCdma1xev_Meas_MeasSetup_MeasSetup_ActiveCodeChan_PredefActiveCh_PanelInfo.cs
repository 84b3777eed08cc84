/*
 * Builds the predefined active-channel soft panel: four rotary on/off keys for the Pilot/RRI, DRC,
 * ACK and Data channels at positions 0 to 3. Each key is tied to its on/off parameter through
 * SelectedEnumParameter, so there are no click handlers and no one-of-N list, and the channels
 * toggle independently of one another. Apart from the base call the two constructors are
 * identical, and neither reads the args array.
 */
using System.Resources;
using System.Reflection;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using ARS = Agilent.SA.Application.ResourceCatalog.ApplicationResources;
using SPR = Agilent.SA.Application.ResourceCatalog.SoftpanelResources;
using Agilent.SA.Vsa;

namespace Agilent.SA.Measurements.RLRhoCdma1xev
{
    public class RLRhoCdma1xev_Meas_MeasSetup_MeasSetup_ActiveCodeChan_PredefActiveCh_PanelInfo : SoftPanelInfo
    {
		#region member
		/// <summary>
		/// Source of the labels, supplemental text, name and title; each constructor sets it before
		/// InitializeSoftPanelInfo, which reads from it.
		/// </summary>
		private ResourceManager _res;
		private IRotarySoftKeyInfo _PilotRRIChanButton;
		private IRotarySoftKeyInfo _DRCChanButton;
		private IRotarySoftKeyInfo _ACKChanButton;
		private IRotarySoftKeyInfo _DataChanButton;
		#endregion member
	
		public RLRhoCdma1xev_Meas_MeasSetup_MeasSetup_ActiveCodeChan_PredefActiveCh_PanelInfo(IDataDictionary data) : base(data) 
		{
			_res = new ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo",Assembly.GetExecutingAssembly());
			InitializeSoftPanelInfo();
			HelpContext = 28635;
		}

		/// <summary>
		/// The args array, which carries the measurement when this panel is opened from the
		/// parent's branch key, reaches only the base constructor.
		/// </summary>
		public RLRhoCdma1xev_Meas_MeasSetup_MeasSetup_ActiveCodeChan_PredefActiveCh_PanelInfo(IDataDictionary data, object[] args) : base(data, args) 
		{
			_res = new ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo",Assembly.GetExecutingAssembly());
			InitializeSoftPanelInfo();
			HelpContext = 28635;
		}


        #region SoftPanelInfo InitializeSoftPanelInfo(...)

        private void InitializeSoftPanelInfo() 
		{

			_PilotRRIChanButton = SoftKeyInfoFactory.CreateInstance(_PilotRRIChanButton);
			_DRCChanButton = SoftKeyInfoFactory.CreateInstance(_DRCChanButton);
			_ACKChanButton = SoftKeyInfoFactory.CreateInstance(_ACKChanButton);
			_DataChanButton = SoftKeyInfoFactory.CreateInstance(_DataChanButton);

			_PilotRRIChanButton.SetMultilineLabels(_res.GetString("PilotRRIChan"));
			_PilotRRIChanButton.SetMultilineSupplemental(_res.GetString("W160ISupp"));
			// The OnOff style and the parameter binding are set together for every key; there is
			// no separate event wiring.
			_PilotRRIChanButton.ButtonStyle = RotaryStyle.OnOff;
			// The parameter is fetched as IOnOffParameter and cast explicitly to IEnumParameter.
			// The cast throws InvalidCastException if the returned object does not also implement
			// IEnumParameter.
			_PilotRRIChanButton.SelectedEnumParameter = (IEnumParameter) _dataDictionary.SafeGet<IOnOffParameter>("RLRhoCdma1xev_Meas_Pilot/RRI Chan"); // NOT LOCALIZABLE
			// Each channel key has its own help context, 28636 to 28639, while the panel itself
			// uses 28635.
			_PilotRRIChanButton.HelpContext = 28636;
			_PilotRRIChanButton.Position = 0;

			_DRCChanButton.SetMultilineLabels(_res.GetString("DRCChan"));
			_DRCChanButton.SetMultilineSupplemental(_res.GetString("W168QSupp"));
			_DRCChanButton.ButtonStyle = RotaryStyle.OnOff;
			_DRCChanButton.SelectedEnumParameter = (IEnumParameter) _dataDictionary.SafeGet<IOnOffParameter>("RLRhoCdma1xev_Meas_DRC Chan"); // NOT LOCALIZABLE
			_DRCChanButton.HelpContext = 28637;
			_DRCChanButton.Position = 1;

			_ACKChanButton.SetMultilineLabels(_res.GetString("ACKChan"));
			_ACKChanButton.SetMultilineSupplemental(_res.GetString("W84ISupp"));
			_ACKChanButton.ButtonStyle = RotaryStyle.OnOff;
			_ACKChanButton.SelectedEnumParameter = (IEnumParameter) _dataDictionary.SafeGet<IOnOffParameter>("RLRhoCdma1xev_Meas_ACK Chan"); // NOT LOCALIZABLE
			_ACKChanButton.HelpContext = 28638;
			_ACKChanButton.Position = 2;

			_DataChanButton.SetMultilineLabels(_res.GetString("DataChan"));
			_DataChanButton.SetMultilineSupplemental(_res.GetString("W42QSupp"));
			_DataChanButton.ButtonStyle = RotaryStyle.OnOff;
			_DataChanButton.SelectedEnumParameter = (IEnumParameter) _dataDictionary.SafeGet<IOnOffParameter>("RLRhoCdma1xev_Meas_Data Chan"); // NOT LOCALIZABLE
			_DataChanButton.HelpContext = 28639;
			_DataChanButton.Position = 3;

			Add(_PilotRRIChanButton);
			Add(_DRCChanButton);
			Add(_ACKChanButton);
			Add(_DataChanButton);

			//	Must do the following three things:
			//	1) Set the Panel name.
			//	2) Set the Panel title.
			//	5) Add OneOfNInfoLists if necessary.
			Name = _res.GetString("PredefActiveCh");
			Title = _res.GetString("PredefActiveCh");
		}

		#endregion SoftPanelInfo InitializeSoftPanelInfo(...)
	}
}
