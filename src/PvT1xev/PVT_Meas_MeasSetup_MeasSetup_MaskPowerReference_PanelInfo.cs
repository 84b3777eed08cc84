/*
 * Builds the Mask Power Reference soft panel, with five one-of-N keys, one per PvT region, of
 * which one is shown pressed. The power reference is an enum array with one element per radio
 * device, so every read indexes it with the current PvT_RadioDevice value. A click writes its
 * region into that element and then calls Previous(). A change event or panel activation re-reads
 * the element and presses the matching key. The five keys are also grouped in a one-of-N list
 * bound to the whole array parameter.
 */
using System;
using System.Resources;
using System.Reflection;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Utils;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.MAC.PvT1xev;

namespace Agilent.SA.Measurements.PvT1xev
{
	/// <summary>
	/// Summary description for PVT_Meas_MeasSetup_MeasSetup_MaskPowerReference_PanelInfo.
	/// </summary>
	public class PVT_Meas_MeasSetup_MeasSetup_MaskPowerReference_PanelInfo : SoftPanelInfo
	{
		/// <summary>
		/// Set only by the two-argument constructor; the single-argument constructor leaves it
		/// null.
		/// </summary>
		private MeasurementBase _theMeas;
		private ResourceManager _res;
		private IOneOfNSelectionSoftKeyInfo _RegionAButton;
		private IOneOfNSelectionSoftKeyInfo _RegionBButton;
		private IOneOfNSelectionSoftKeyInfo _RegionCButton;
		private IOneOfNSelectionSoftKeyInfo _RegionDButton;
		private IOneOfNSelectionSoftKeyInfo _RegionEButton;
		/// <summary>
		/// Current radio device; its integer value selects the element of PvT_PowerRefArray.
		/// </summary>
		private IEnumParameter _radioDevice;
		/// <summary>
		/// Element fetched for the radio device at the last fetch. Handlers re-fetch it before use
		/// because the device may have changed since then.
		/// </summary>
		private IEnumParameter _MaskPowerReference;


		public PVT_Meas_MeasSetup_MeasSetup_MaskPowerReference_PanelInfo(IDataDictionary data)
			: base(data)
		{
			_theMeas = null;
			_res = new ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo", Assembly.GetExecutingAssembly());
			_radioDevice = _dataDictionary.SafeGet<IEnumParameter>("PvT_RadioDevice");
			// Example: a radio device value whose integer is 2 selects element [2] of the power
			// reference array.
			_MaskPowerReference = _dataDictionary.SafeGet<IEnumParameterArray>("PvT_PowerRefArray")[(int)_radioDevice.Value];
			InitializeSoftPanelInfo(data);
		}

		public PVT_Meas_MeasSetup_MeasSetup_MaskPowerReference_PanelInfo(IDataDictionary data, object[] args)
			: base(data, args)
		{
			// args[0] must exist and be a MeasurementBase; otherwise the index or the cast throws
			// before any key is built.
			_theMeas = (MeasurementBase)args[0];
			_res = new ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo", Assembly.GetExecutingAssembly());
			_radioDevice = _dataDictionary.SafeGet<IEnumParameter>("PvT_RadioDevice");
			_MaskPowerReference = _dataDictionary.SafeGet<IEnumParameterArray>("PvT_PowerRefArray")[(int)_radioDevice.Value];
			InitializeSoftPanelInfo(data);
		}

		private void InitializeSoftPanelInfo(IDataDictionary data)
		{
			_RegionAButton = SoftKeyInfoFactory.CreateInstance(_RegionAButton);
			_RegionBButton = SoftKeyInfoFactory.CreateInstance(_RegionBButton);
			_RegionCButton = SoftKeyInfoFactory.CreateInstance(_RegionCButton);
			_RegionDButton = SoftKeyInfoFactory.CreateInstance(_RegionDButton);
			_RegionEButton = SoftKeyInfoFactory.CreateInstance(_RegionEButton);

			// initialize the _RegionAButton object(SoftKeyInfoBase.cs)
			_RegionAButton.Name = _res.GetString("RegionA");
			_RegionAButton.SetMultilineLabels(_res.GetString("RegionA"));
			// ButtonData ties each key to its region value.
			_RegionAButton.ButtonData = PvTRegion.RegionA;
			_RegionAButton.Click = new EventHandler(On_RegionAButton_Clicked);
			_RegionAButton.HelpContext = 0x7055; //tag-keysight-help-id: PVT_MEAS_SETUP_REFERENCE
			// Positions run from 0 to 4 in region order.
			_RegionAButton.Position = 0;

			// initialize the _RegionBButton object(SoftKeyInfoBase.cs)
			_RegionBButton.Name = _res.GetString("RegionB");
			_RegionBButton.SetMultilineLabels(_res.GetString("RegionB"));
			_RegionBButton.ButtonData = PvTRegion.RegionB;

			_RegionBButton.Click = new EventHandler(On_RegionBButton_Clicked);
			_RegionBButton.HelpContext = 0x7055; //tag-keysight-help-id: PVT_MEAS_SETUP_REFERENCE
			_RegionBButton.Position = 1;

			// initialize the _RegionCButton object(SoftKeyInfoBase.cs)
			_RegionCButton.Name = _res.GetString("RegionC");
			_RegionCButton.SetMultilineLabels(_res.GetString("RegionC"));
			_RegionCButton.ButtonData = PvTRegion.RegionC;

			_RegionCButton.Click = new EventHandler(On_RegionCButton_Clicked);
			_RegionCButton.HelpContext = 0x7055; //tag-keysight-help-id: PVT_MEAS_SETUP_REFERENCE
			_RegionCButton.Position = 2;

			// initialize the _RegionDButton object(SoftKeyInfoBase.cs)
			_RegionDButton.Name = _res.GetString("RegionD");
			_RegionDButton.SetMultilineLabels(_res.GetString("RegionD"));
			_RegionDButton.ButtonData = PvTRegion.RegionD;

			_RegionDButton.Click = new EventHandler(On_RegionDButton_Clicked);
			_RegionDButton.HelpContext = 0x7055; //tag-keysight-help-id: PVT_MEAS_SETUP_REFERENCE
			_RegionDButton.Position = 3;

			// initialize the _RegionEButton object(SoftKeyInfoBase.cs)
			_RegionEButton.Name = _res.GetString("RegionE");
			_RegionEButton.SetMultilineLabels(_res.GetString("RegionE"));
			_RegionEButton.ButtonData = PvTRegion.RegionE;

			_RegionEButton.Click = new EventHandler(On_RegionEButton_Clicked);
			_RegionEButton.HelpContext = 0x7055; //tag-keysight-help-id: PVT_MEAS_SETUP_REFERENCE
			_RegionEButton.Position = 4;

			this.Add(_RegionAButton);
			this.Add(_RegionBButton);
			this.Add(_RegionCButton);
			this.Add(_RegionDButton);
			this.Add(_RegionEButton);

			this.Name = SoftpanelResources.PowerRefTitle; //tag-agiste: SoftPanelInfo.Name 
			this.Title = SoftpanelResources.PowerRefTitle;
			this.HelpContext = 0x7055; //tag-keysight-help-id: PVT_MEAS_SETUP_REFERENCE
			this.ActiveContext = new EventHandler(OnActiveContext);

			// must bind RadioRefGainList to the SoftKey
			OneOfNInfoList myRadioRefGainList = new OneOfNInfoList();
			myRadioRefGainList.Add(_RegionAButton);
			myRadioRefGainList.Add(_RegionBButton);
			myRadioRefGainList.Add(_RegionCButton);
			myRadioRefGainList.Add(_RegionDButton);
			myRadioRefGainList.Add(_RegionEButton);
			// The as cast yields null rather than throwing if the entry is not an IParameter.
			myRadioRefGainList.BindParameter = data["PvT_PowerRefArray"] as IParameter;
			this.OneOfNInfoListCollection.Add(myRadioRefGainList);
		}

		protected override void ConnectEvents()
		{
			base.ConnectEvents();
			// Subscribes to the element fetched most recently, which belongs to the radio device
			// that was current at that time.
			_MaskPowerReference.AfterValueChanged += new EventHandler(On_MaskPowerReference_ValueChanged);
		}

		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();
			_MaskPowerReference.AfterValueChanged -= new EventHandler(On_MaskPowerReference_ValueChanged);
		}

		private void On_MaskPowerReference_ValueChanged(object sender, EventArgs e)
		{
			// Re-fetching first makes the pressed key reflect the current radio device rather than
			// the element fetched earlier.
			_MaskPowerReference = _dataDictionary.SafeGet<IEnumParameterArray>("PvT_PowerRefArray")[(int)_radioDevice.Value];
			ControlsHelper.SafeBeginInvoke((Control)this.ParentControl, new MethodInvoker(delegate
			{
				Update_MaskPowerReference_Collection_SoftKeys((PvTRegion)_MaskPowerReference.Value);
			}));
		}

		private void OnActiveContext(object sender, EventArgs e)
		{
			_MaskPowerReference = _dataDictionary.SafeGet<IEnumParameterArray>("PvT_PowerRefArray")[(int)_radioDevice.Value];
			// Unlike the change handler, activation updates the keys directly instead of queuing
			// the update through the parent control.
			Update_MaskPowerReference_Collection_SoftKeys((PvTRegion)_MaskPowerReference.Value);
		}

		private void Update_MaskPowerReference_Collection_SoftKeys(PvTRegion val)
		{
			// Every key is reset to Normal first, so only the one chosen below stays Down.
			_RegionAButton.KeyState = SoftKeyStates.Normal;
			_RegionBButton.KeyState = SoftKeyStates.Normal;
			_RegionCButton.KeyState = SoftKeyStates.Normal;
			_RegionDButton.KeyState = SoftKeyStates.Normal;
			_RegionEButton.KeyState = SoftKeyStates.Normal;
			// Example: RegionC presses only the C key. RegionA, and any value outside the five
			// regions, presses the A key.
			switch (val)
			{
				case PvTRegion.RegionB: _RegionBButton.KeyState = SoftKeyStates.Down; break;
				case PvTRegion.RegionC: _RegionCButton.KeyState = SoftKeyStates.Down; break;
				case PvTRegion.RegionD: _RegionDButton.KeyState = SoftKeyStates.Down; break;
				case PvTRegion.RegionE: _RegionEButton.KeyState = SoftKeyStates.Down; break;
				case PvTRegion.RegionA:
				default: _RegionAButton.KeyState = SoftKeyStates.Down; break;
			}
		}

		private void On_RegionAButton_Clicked(object sender, EventArgs e)
		{
			// The write goes to the element for the current radio device; the other four click
			// handlers follow the same pattern.
			_MaskPowerReference = _dataDictionary.SafeGet<IEnumParameterArray>("PvT_PowerRefArray")[(int)_radioDevice.Value];
			_MaskPowerReference.Value = PvTRegion.RegionA;
			// Previous() is called only after the new value has been written.
			Previous();
		}

		private void On_RegionBButton_Clicked(object sender, EventArgs e)
		{
			_MaskPowerReference = _dataDictionary.SafeGet<IEnumParameterArray>("PvT_PowerRefArray")[(int)_radioDevice.Value];
			_MaskPowerReference.Value = PvTRegion.RegionB;
			Previous();
		}

		private void On_RegionCButton_Clicked(object sender, EventArgs e)
		{
			_MaskPowerReference = _dataDictionary.SafeGet<IEnumParameterArray>("PvT_PowerRefArray")[(int)_radioDevice.Value];
			_MaskPowerReference.Value = PvTRegion.RegionC;
			Previous();
		}

		private void On_RegionDButton_Clicked(object sender, EventArgs e)
		{
			_MaskPowerReference = _dataDictionary.SafeGet<IEnumParameterArray>("PvT_PowerRefArray")[(int)_radioDevice.Value];
			_MaskPowerReference.Value = PvTRegion.RegionD;
			Previous();
		}

		private void On_RegionEButton_Clicked(object sender, EventArgs e)
		{
			_MaskPowerReference = _dataDictionary.SafeGet<IEnumParameterArray>("PvT_PowerRefArray")[(int)_radioDevice.Value];
			_MaskPowerReference.Value = PvTRegion.RegionE;
			Previous();
		}
	}
}
