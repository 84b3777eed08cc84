/*
 * Builds the sync type soft panel with two mutually exclusive keys, Pilot at position 0 and
 * AuxPilot at position 1, each labelled with text from the Cdma1xev_PanelInfo resource set. Each
 * constructor caches the "RLRhoCdma1xev_Meas_Sync Type" enum parameter in _SyncType. That one
 * object becomes the one-of-N list's bound parameter and is also used by both click handlers,
 * which write their key's enum value and then call Previous.
 */
using System;
using System.Resources;
using System.Reflection;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using SPR = Agilent.SA.Application.ResourceCatalog.SoftpanelResources;
using Agilent.SA.AppCommon;
using ARS = Agilent.SA.Application.ResourceCatalog.ApplicationResources;

namespace Agilent.SA.Measurements.RLRhoCdma1xev
{
	public class RLRhoCdma1xev_Meas_MeasSetup_MeasSetup_SyncType_PanelInfo : SoftPanelInfo
	{
		#region member
		private ResourceManager _res;
		private IOneOfNSelectionSoftKeyInfo _pilotButton;
		private IOneOfNSelectionSoftKeyInfo _auxPilotButton;
		/// <summary>
		/// Shared by the one-of-N binding and both handlers, so all three refer to the same
		/// parameter object.
		/// </summary>
		private IEnumParameter _SyncType;
		#endregion member
	
		public RLRhoCdma1xev_Meas_MeasSetup_MeasSetup_SyncType_PanelInfo(IDataDictionary data) 
            : base(data) 
		{
			_res = new ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo",Assembly.GetExecutingAssembly());
			// Must be set before InitializeSoftPanelInfo, which assigns this field to the list's
			// BindParameter; in the reverse order the list would be bound to null.
			_SyncType = _dataDictionary.SafeGet<IEnumParameter>("RLRhoCdma1xev_Meas_Sync Type");
			InitializeSoftPanelInfo(data);
			HelpContext = 28630;

		}

		public RLRhoCdma1xev_Meas_MeasSetup_MeasSetup_SyncType_PanelInfo(IDataDictionary data, object[] args) 
            : base(data, args) 
		{
			_res = new ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo",Assembly.GetExecutingAssembly());
			_SyncType = _dataDictionary.SafeGet<IEnumParameter>("RLRhoCdma1xev_Meas_Sync Type");
			InitializeSoftPanelInfo(data);
			HelpContext = 28630;
		}


        #region SoftPanelInfo InitializeSoftPanelInfo

        /// <summary>
        /// The data argument is not read here; the bound parameter comes from the cached field.
        /// </summary>
        private void InitializeSoftPanelInfo(IDataDictionary data) 
		{

			//	Create each of the SoftKeyInfo objects.
			_pilotButton = SoftKeyInfoFactory.CreateInstance(_pilotButton);
			_auxPilotButton = SoftKeyInfoFactory.CreateInstance(_auxPilotButton);

			_pilotButton.SetMultilineLabels(_res.GetString("Pilot"));
            _pilotButton.SetMultilineSupplemental(_res.GetString("W160ISupp"));
			// ButtonData matches the value written by this key's handler, keeping the list binding
			// and the click result consistent.
			_pilotButton.ButtonData = RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_SyncType._Pilot; // NOT LOCALIZABLE
			_pilotButton.Click += new EventHandler(On_PilotButton_Clicked);
			_pilotButton.HelpContext = 28630;
			_pilotButton.Position = 0;

			_auxPilotButton.SetMultilineLabels(_res.GetString("AuxPilot"));
            _auxPilotButton.SetMultilineSupplemental(_res.GetString("W3228ISupp"));
			_auxPilotButton.ButtonData = RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_SyncType._AuxPilot; // NOT LOCALIZABLE
			_auxPilotButton.Click += new EventHandler(On_AuxPilotButton_Clicked);
			_auxPilotButton.HelpContext = 28630;
			_auxPilotButton.Position = 1;

			Add(_pilotButton);
            Add(_auxPilotButton);

            Name = _res.GetString("SyncType");
            Title = _res.GetString("SyncType");
            OneOfNInfoList list = new OneOfNInfoList();
            list.Add(_pilotButton);
            list.Add(_auxPilotButton);
            list.BindParameter = _SyncType;
            OneOfNInfoListCollection.Add(list);
        }
		#endregion

		#region EventHandlers
		private void On_PilotButton_Clicked(object sender, EventArgs e) 
		{

			// The parameter is written before Previous runs, in the same order as the other
			// panels' handlers.
			_SyncType.Value = RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_SyncType._Pilot;
            Previous();
		}

		private void On_AuxPilotButton_Clicked(object sender, EventArgs e) 
		{

			_SyncType.Value = RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_SyncType._AuxPilot;
			Previous();
		}
		#endregion
	}
}
