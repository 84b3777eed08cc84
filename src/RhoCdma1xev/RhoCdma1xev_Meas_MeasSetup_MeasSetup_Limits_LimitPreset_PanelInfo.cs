/*
 * Builds a soft panel of four one-of-N keys that choose a limit preset (active or idle, severe or
 * normal) and, on a click, write a whole set of limit values into the measurement's parameters
 * before returning to the previous panel. The four keys are grouped in a OneOfNInfoList bound to
 * the limits-preset parameter, and each key carries its enum value as ButtonData. Each click
 * handler runs the same steps: it marks every key available, runs PresetLimits and calls Previous.
 * PresetLimits reads the preset back from the bound parameter and the physical layer subtype from
 * the data dictionary. Most limits are fixed. Pilot and data rho depend on the preset, and the
 * maximum inactive MAC power depends on the subtype.
 */
using System;
using System.Resources;
using System.Reflection;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.Application.CDMA1XEVDO;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Graph;

namespace Agilent.SA.Measurements.RhoCdma1xev
{
	public class RhoCdma1xev_Meas_MeasSetup_MeasSetup_Limits_LimitPreset_PanelInfo : SoftPanelInfo
	{
		/// <summary>
		/// The resource table that supplies the key labels and the panel name.
		/// </summary>
		private ResourceManager _res;
		private IOneOfNSelectionSoftKeyInfo _activeSevereButton;
		private IOneOfNSelectionSoftKeyInfo _activeNormalButton;
		private IOneOfNSelectionSoftKeyInfo _idleSevereButton;
		private IOneOfNSelectionSoftKeyInfo _idleNormalButton;

		public RhoCdma1xev_Meas_MeasSetup_MeasSetup_Limits_LimitPreset_PanelInfo(IDataDictionary data)
				:base(data)
		{
			
			string resPath = "Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo";
			Assembly assy = Assembly.GetExecutingAssembly();
			_res = new ResourceManager(resPath, assy);
	

			InitializeSoftPanelInfo(data);
			this.HelpContext = 28314;


		}

		/// <summary>
		/// The args go only to the base constructor; this class keeps no measurement reference.
		/// </summary>
		public RhoCdma1xev_Meas_MeasSetup_MeasSetup_Limits_LimitPreset_PanelInfo(IDataDictionary data, object[] args)
				:base(data, args)
		{
			
			string resPath = "Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo";
			Assembly assy = Assembly.GetExecutingAssembly();
			_res = new ResourceManager(resPath, assy);
			
			InitializeSoftPanelInfo(data);
			this.HelpContext = 28314;

		}

		private void InitializeSoftPanelInfo(IDataDictionary data)
		{
			
			// Each field is still null here, so only its static type reaches the factory call.
			_activeSevereButton = SoftKeyInfoFactory.CreateInstance(_activeSevereButton);
			_activeNormalButton = SoftKeyInfoFactory.CreateInstance(_activeNormalButton);
			_idleSevereButton = SoftKeyInfoFactory.CreateInstance(_idleSevereButton);
			_idleNormalButton = SoftKeyInfoFactory.CreateInstance(_idleNormalButton);

			_activeSevereButton.SetMultilineLabels(_res.GetString("ActiveSevere"));
			// ButtonData ties this key to its preset value, which the one-of-N list uses when it
			// is bound to the preset parameter.
			_activeSevereButton.ButtonData = Enum_RhoCdma1xev_Meas_LimitsPreset.ActiveSevere;
			_activeSevereButton.Click = new EventHandler(On_ActiveSevereButton_Clicked);
			_activeSevereButton.Position = 0;
			// The panel and all four keys share one help context.
			_activeSevereButton.HelpContext = 28314;
			
			_activeNormalButton.SetMultilineLabels(_res.GetString("ActiveNormal"));
			_activeNormalButton.ButtonData = Enum_RhoCdma1xev_Meas_LimitsPreset.ActiveNormal;
			_activeNormalButton.Click = new EventHandler(On_ActiveNormalButton_Clicked);
			_activeNormalButton.Position = 1;
			_activeNormalButton.HelpContext = 28314;

			_idleSevereButton.SetMultilineLabels(_res.GetString("IdleSevere"));
			_idleSevereButton.ButtonData = Enum_RhoCdma1xev_Meas_LimitsPreset.IdleSevere;
			_idleSevereButton.Click = new EventHandler(On_IdleSevereButton_Clicked);
			_idleSevereButton.Position = 2;
			_idleSevereButton.HelpContext = 28314;

			_idleNormalButton.SetMultilineLabels(_res.GetString("IdleNormal"));
			_idleNormalButton.ButtonData = Enum_RhoCdma1xev_Meas_LimitsPreset.IdleNormal;
			_idleNormalButton.Click = new EventHandler(On_IdleNormalButton_Clicked);
			_idleNormalButton.Position = 3;
			_idleNormalButton.HelpContext = 28314;

			
			this.Add(_activeSevereButton);
			this.Add(_activeNormalButton);
			this.Add(_idleSevereButton);
			this.Add(_idleNormalButton);
			
			this.Name = _res.GetString("LimitPreset");
			this.Title = _res.GetString("LimitPreset");

			this.ActiveContext = new EventHandler(OnActiveContext);
					
			// Grouping the four keys under one bound parameter makes them a single one-of-N choice
			// instead of four independent keys.
			OneOfNInfoList t_LimitPreset_Collection =  new OneOfNInfoList();
			t_LimitPreset_Collection.Add(_activeSevereButton);
			t_LimitPreset_Collection.Add(_activeNormalButton);
			t_LimitPreset_Collection.Add(_idleSevereButton);
			t_LimitPreset_Collection.Add(_idleNormalButton);
			t_LimitPreset_Collection.BindParameter = data.SafeGet<IParameter>("RhoCdma1xev_Meas_Limits Preset");
			this.OneOfNInfoListCollection.Add(t_LimitPreset_Collection);
			
		}

		private void OnActiveContext(object sender, EventArgs e)
		{
			// Runs on every activation, so no key stays in a state other than Available.
			Update_LimitPreset_Collection_SoftKeys();
		}

		private void Update_LimitPreset_Collection_SoftKeys()
		{
			// All four keys are set to Available unconditionally; nothing on this panel ever
			// disables a key.
			this._activeSevereButton.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Available;
			this._activeNormalButton.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Available;
			this._idleSevereButton.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Available;
			this._idleNormalButton.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Available;
		}

		private void On_ActiveSevereButton_Clicked(object sender, System.EventArgs e)
		{
			// The limits are written before Previous leaves the panel, and PresetLimits reads the
			// preset from the bound parameter, so it relies on the click having already updated
			// that parameter.
			Update_LimitPreset_Collection_SoftKeys();
			PresetLimits();
			this.Previous();
		}

		private void On_ActiveNormalButton_Clicked(object sender, System.EventArgs e)
		{
			Update_LimitPreset_Collection_SoftKeys();
			PresetLimits();
			this.Previous();
		}

		private void On_IdleSevereButton_Clicked(object sender, System.EventArgs e)
		{
			Update_LimitPreset_Collection_SoftKeys();
			PresetLimits();
			this.Previous();
		}

		private void On_IdleNormalButton_Clicked(object sender, System.EventArgs e)
		{
			Update_LimitPreset_Collection_SoftKeys();
			PresetLimits();
			this.Previous();
		}

		/// <summary>
		/// Looks up every parameter by name on each call. It writes the fixed limits first, then
		/// the subtype-dependent one, and then the preset-dependent pilot and data rho.
		/// </summary>
		private void PresetLimits()
		{
			IEnumParameter _cdma1xPhysicalLayerSubType = _dataDictionary.SafeGet<IEnumParameter>("CDMA1XEVDO_Mode_Physical Layer SubType");
			IEnumParameter _limitPreset = _dataDictionary.SafeGet<IEnumParameter>("RhoCdma1xev_Meas_Limits Preset");
			IDoubleParameter _rcPilot = _dataDictionary.SafeGet<IDoubleParameter>("RhoCdma1xev_Meas_Rho Pilot");
			IDoubleParameter _rcMac = _dataDictionary.SafeGet<IDoubleParameter>("RhoCdma1xev_Meas_Rho MAC");
			IDoubleParameter _rcData = _dataDictionary.SafeGet<IDoubleParameter>("RhoCdma1xev_Meas_Rho Data");
			IDoubleParameter _freqErr = _dataDictionary.SafeGet<IDoubleParameter>("RhoCdma1xev_Meas_Freq Error");
			ITimeParameter _timingOffset = _dataDictionary.SafeGet<ITimeParameter>("RhoCdma1xev_Meas_Pilot Offset");
			IDoubleParameter _maxMACInactivePwr = _dataDictionary.SafeGet<IDoubleParameter>("RhoCdma1xev_Meas_Max MAC Inactive Pwr");
			IDoubleParameter _maxDataInactivePwr = _dataDictionary.SafeGet<IDoubleParameter>("RhoCdma1xev_Meas_Max Data Inactive Pwr");
			// This key has two spaces between "Data" and "Active"; lookups match the string
			// exactly.
			IDoubleParameter _minDataActivePwr = _dataDictionary.SafeGet<IDoubleParameter>("RhoCdma1xev_Meas_Min Data  Active Pwr");
			IDoubleParameter _rcOverall = _dataDictionary.SafeGet<IDoubleParameter>("RhoCdma1xev_Meas_Rho Overall");
			IDoubleParameter _rcPreamble = _dataDictionary.SafeGet<IDoubleParameter>("RhoCdma1xev_Meas_Rho Preamble");
			IDoubleParameter _rmsEvm = _dataDictionary.SafeGet<IDoubleParameter>("RhoCdma1xev_Meas_RMS EVM");
			IDoubleParameter _peakEvm = _dataDictionary.SafeGet<IDoubleParameter>("RhoCdma1xev_Meas_Peak EVM");
			ITimeParameter _timing = _dataDictionary.SafeGet<ITimeParameter>("RhoCdma1xev_Meas_Timing");
			IDoubleParameter _phase = _dataDictionary.SafeGet<IDoubleParameter>("RhoCdma1xev_Meas_Phase");


			// These three values and the block after the subtype switch are the same for every
			// preset.
			_rcMac.Value = 0.912;
			_freqErr.Value = 0.05;
			_timingOffset.Value = 0.00001;
			
			// A Rev_0 subtype gives a limit of -27; any other subtype gives -29.5.
			switch ((Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType)_cdma1xPhysicalLayerSubType.Value)
			{
				case Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType.Rev_0:
					_maxMACInactivePwr.Value = -27;
					break;

				default:
					_maxMACInactivePwr.Value = -29.5;
					break;
			}

			_maxDataInactivePwr.Value = -14.56;
			_minDataActivePwr.Value = -29.5;
			_rcOverall.Value = 0.9;
			_rcPreamble.Value = 0.9;
			// EVM limits are written as plain numbers, 50 for RMS and 200 for peak.
			_rmsEvm.Value =50;
			_peakEvm.Value = 200;
			_timing.Value = 0.00000005;			
			_phase.Value = 0.05;

			// For example, IdleSevere gives pilot 0.954 and data 0.985. Any value outside the four
			// cases leaves pilot and data rho as they were, since there is no default branch.
			switch ((Enum_RhoCdma1xev_Meas_LimitsPreset)_limitPreset.Value)
			{
				case Enum_RhoCdma1xev_Meas_LimitsPreset.ActiveNormal:
					_rcPilot.Value = 0.97;
					_rcData.Value = 0.97;
					break;

				case Enum_RhoCdma1xev_Meas_LimitsPreset.ActiveSevere:
					_rcPilot.Value = 0.97;
					_rcData.Value = 0.985;
					break;

				case Enum_RhoCdma1xev_Meas_LimitsPreset.IdleNormal:
					_rcPilot.Value = 0.954;
					_rcData.Value = 0.97;
					break;

				case Enum_RhoCdma1xev_Meas_LimitsPreset.IdleSevere:
					_rcPilot.Value = 0.954;
					_rcData.Value = 0.985;
					break;

			}
		}
	}
}
