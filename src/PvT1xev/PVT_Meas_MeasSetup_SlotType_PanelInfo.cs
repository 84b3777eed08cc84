/*
 * Shows a two-key one-of-N menu that sets the "PvT_BurstSync" enum parameter to IdleSlot or
 * ActiveSlot. Both keys are grouped in a OneOfNInfoList bound to that parameter. Clicking a key
 * writes its value and returns to the previous menu. When the parameter changes, or the panel
 * becomes active, the key states are refreshed on the parent control so the key matching the
 * current value shows as selected.
 */
using System;
using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;

using Keysight.SA.Data;

using Agilent.SA.InstInterfaces;
using Agilent.SA.Vsa.LTE.UI.PropertyEditor;
using Agilent.SA.Vsa.LTE.UI.ObjectModel;

using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Utils;
using Agilent.SA.MAC.PvT1xev;

namespace Agilent.SA.Measurements.PvT1xev
{
	public class PVT_Meas_MeasSetup_SlotType_PanelInfo : SoftPanelInfo
	{
		private delegate void SlotType_ValueChanged_Delegate();

		/// <summary>
		/// Slot Type: Idle Slot, Active Slot
		/// </summary>
		private IEnumParameter _SlotType;

		private IOneOfNSelectionSoftKeyInfo _IdleSlotPilotMACButton;
		private IOneOfNSelectionSoftKeyInfo _ActiveSlotPltMACDataButton;

		private MeasurementBase _theMeas = null;

		private ResourceManager _res;

		// The data dictionary will be supplied by the Soft panel factory
		public PVT_Meas_MeasSetup_SlotType_PanelInfo(IDataDictionary data)
			: base(data)
		{
			// Names, labels and supplemental texts are looked up by key in this resource set, from
			// the executing assembly.
			_res = new ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo", System.Reflection.Assembly.GetExecutingAssembly());
			_SlotType = _dataDictionary.SafeGet<IEnumParameter>("PvT_BurstSync");
			InitializeSoftPanelInfo(data);
		}

		public PVT_Meas_MeasSetup_SlotType_PanelInfo(IDataDictionary data, object[] args)
			: base(data, args)
		{
			// The cast throws InvalidCastException if args[0] is not a MeasurementBase.
			_theMeas = (MeasurementBase)args[0];
			_res = new ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo", System.Reflection.Assembly.GetExecutingAssembly());
			_SlotType = _dataDictionary.SafeGet<IEnumParameter>("PvT_BurstSync");
			InitializeSoftPanelInfo(data);
		}

		private void InitializeSoftPanelInfo(IDataDictionary data)
		{
			_IdleSlotPilotMACButton = SoftKeyInfoFactory.CreateInstance(_IdleSlotPilotMACButton);
			_ActiveSlotPltMACDataButton = SoftKeyInfoFactory.CreateInstance(_ActiveSlotPltMACDataButton);

			//
			// Init
			//

			_IdleSlotPilotMACButton.Name = _res.GetString("IdleSlot");
			_IdleSlotPilotMACButton.SetMultilineLabels(_res.GetString("IdleSlot"));
			_IdleSlotPilotMACButton.SetMultilineSupplemental(_res.GetString("PilotMACSupp"));
			// ButtonData ties this key to the BurstSyncType value it stands for within the
			// one-of-N group.
			_IdleSlotPilotMACButton.ButtonData = BurstSyncType.IdleSlot;
			// A click goes to a handler that writes the parameter directly and then leaves the
			// menu.
			_IdleSlotPilotMACButton.Click = On_IdleSlotPilotMACButton_Clicked;
			_IdleSlotPilotMACButton.HelpContext = 28739;
			_IdleSlotPilotMACButton.Position = 0;

			_ActiveSlotPltMACDataButton.Name = _res.GetString("ActiveSlot");
			_ActiveSlotPltMACDataButton.SetMultilineLabels(_res.GetString("ActiveSlot"));
			_ActiveSlotPltMACDataButton.SetMultilineSupplemental(_res.GetString("PltMACDataSupp"));
			_ActiveSlotPltMACDataButton.ButtonData = BurstSyncType.ActiveSlot;
			_ActiveSlotPltMACDataButton.Click = On_ActiveSlotPltMACDataButton_Clicked;
			_ActiveSlotPltMACDataButton.HelpContext = 28739;
			_ActiveSlotPltMACDataButton.Position = 1;

			Add(_IdleSlotPilotMACButton);
			Add(_ActiveSlotPltMACDataButton);

			Name = _res.GetString("SlotType");
			Title = _res.GetString("SlotType");
			HelpContext = 28739;
			ActiveContext = OnActiveContext;

			/// Create a One of N selectioninfo union group
			OneOfNInfoList Container = new OneOfNInfoList();
			Container.Add(_IdleSlotPilotMACButton);
			Container.Add(_ActiveSlotPltMACDataButton);

			/// Bind
			Container.BindParameter = data["PvT_BurstSync"] as IParameter;

			OneOfNInfoListCollection.Add(Container);
		}

		#region Connect / Disconnect Events
		protected override void ConnectEvents()
		{
			base.ConnectEvents();
			// The subscription lasts only from ConnectEvents to DisconnectEvents. Changes made
			// outside that span are not shown until OnActiveContext refreshes the keys.
			_SlotType.AfterValueChanged += On_SlotType_ValueChanged;
		}

		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();
			_SlotType.AfterValueChanged -= On_SlotType_ValueChanged;
		}

		void On_SlotType_ValueChanged(object sender, EventArgs e)
		{
			// The key update is queued through SafeBeginInvoke on ParentControl.
			ControlsHelper.SafeBeginInvoke(ParentControl,
				delegate
				{
					Update_SlotType_Collection_SoftKeys((BurstSyncType)_SlotType.Value);
				});
		}
		#endregion

		private void OnActiveContext(object sender, EventArgs e)
		{
			// Runs the same refresh when the panel becomes active, so the highlighted key matches
			// the parameter even if it changed while unsubscribed.
			On_SlotType_ValueChanged(null, EventArgs.Empty);
		}

		/// <summary>
		/// Both keys are reset to Enabled before one is marked Selected, which clears the earlier
		/// selection. The choice is read from _SlotType.Value, and a value that is neither IdleSlot
		/// nor ActiveSlot leaves both keys Enabled.
		/// </summary>
		private void Update_SlotType_Collection_SoftKeys(BurstSyncType val)
		{
			_IdleSlotPilotMACButton.KeyState = SoftKeyStates.Enabled;
			_ActiveSlotPltMACDataButton.KeyState = SoftKeyStates.Enabled;

			if (((BurstSyncType)_SlotType.Value) == BurstSyncType.IdleSlot)
			{
				_IdleSlotPilotMACButton.KeyState = SoftKeyStates.Selected;
			}

			if (((BurstSyncType)_SlotType.Value) == BurstSyncType.ActiveSlot)
			{
				_ActiveSlotPltMACDataButton.KeyState = SoftKeyStates.Selected;
			}
		}

		#region Softkey event handlers
		private void On_IdleSlotPilotMACButton_Clicked(object sender, EventArgs e)
		{
			_SlotType.Value = BurstSyncType.IdleSlot;
			// Previous() leaves this menu after the value is set; the AfterValueChanged handler
			// still updates the key states.
			Previous();
		}
		private void On_ActiveSlotPltMACDataButton_Clicked(object sender, EventArgs e)
		{
			_SlotType.Value = BurstSyncType.ActiveSlot;
			Previous();
		}
		#endregion
	}
}
