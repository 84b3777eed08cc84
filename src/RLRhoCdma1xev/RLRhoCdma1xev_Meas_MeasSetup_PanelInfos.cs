/*
 * Defines two soft-key panels for the RLRhoCdma1xev measurement setup. The first offers three
 * mutually exclusive keys for the averaging-slot choice. It binds them as a one-of-N group to an
 * enum parameter taken from the data dictionary, and each click writes its enum value and returns
 * to the previous panel. The second builds twelve active-function keys, split into two pages of
 * six, each bound to a numeric limit parameter looked up by name. In both classes the constructors
 * load the shared resource set before InitializeSoftPanelInfo runs, because initialization reads
 * every label from it.
 */
using System;
using System.Reflection;
using System.Resources;

using Keysight.SA.Data;

using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.Measurements.RLRhoCdma1xev;

namespace Agilent.SA.Measurements.RLRhoCdma1xev
{

	/// <summary>
	/// SoftPanel for Meas Setup: 
	/// </summary>
	public class RLRhoCdma1xev_Meas_MeasSetup_AvgSlots_PanelInfo : SoftPanelInfo
	{
		/// <summary>
		/// Must be assigned before InitializeSoftPanelInfo runs, since every key label and the
		/// panel name come from this resource set.
		/// </summary>
		private ResourceManager _res;

		private IOneOfNSelectionSoftKeyInfo _stHalfSlot1Button;
		private IOneOfNSelectionSoftKeyInfo _ndHalfSlot2Button;
		private IOneOfNSelectionSoftKeyInfo _FullslotButton;

		/// <summary>
		/// Shared by the one-of-N binding and all three click handlers, so the highlighted key and
		/// the written value refer to the same parameter.
		/// </summary>
		private IEnumParameter _AvgSlots;

		#region Constructor(s)

		/// <summary>
		/// Loads resources and fetches the parameter before building the keys, because
		/// InitializeSoftPanelInfo binds _AvgSlots to the group. The panel help context is set
		/// last.
		/// </summary>
		public RLRhoCdma1xev_Meas_MeasSetup_AvgSlots_PanelInfo(Agilent.SA.InstInterfaces.IDataDictionary data)
			: base(data)
		{
			_res = new ResourceManager
				("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo",
				Assembly.GetExecutingAssembly());

			// Get parametr
			_AvgSlots =
				_dataDictionary.SafeGet<IEnumParameter>
				("RLRhoCdma1xev_Meas_Avg Slots");

			InitializeSoftPanelInfo(data);
			this.HelpContext = 28601;
		}

		/// <summary>
		/// Repeats the first constructor's sequence but forwards args to the base class, so any
		/// change to the setup steps must be made in both constructors.
		/// </summary>
		public RLRhoCdma1xev_Meas_MeasSetup_AvgSlots_PanelInfo(
			Agilent.SA.InstInterfaces.IDataDictionary data,
			object[] args)
			: base(data, args)
		{
			_res = new ResourceManager
				("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo",
				Assembly.GetExecutingAssembly());

			// Get parametr
			_AvgSlots =
				_dataDictionary.SafeGet<IEnumParameter>
               ("RLRhoCdma1xev_Meas_Avg Slots");

			InitializeSoftPanelInfo(data);
			this.HelpContext = 28601;
		}

		/// <summary>
		/// The key fields are still null at this point. Each is passed to
		/// SoftKeyInfoFactory.CreateInstance and overwritten with the returned key before any
		/// property is set.
		/// </summary>
		private void InitializeSoftPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary data)
		{
			_stHalfSlot1Button = SoftKeyInfoFactory.CreateInstance(_stHalfSlot1Button);
			_ndHalfSlot2Button = SoftKeyInfoFactory.CreateInstance(_ndHalfSlot2Button);
			_FullslotButton = SoftKeyInfoFactory.CreateInstance(_FullslotButton);
			
			//   "MeasSetup", EnumPettern  "First halfslot"
			this._stHalfSlot1Button.SetMultilineLabels(_res.GetString("FirstHalfSlot"));
			// ButtonData carries the same enum value that On_StHalfSlot1Button_Clicked writes, so
			// the key's data and its handler agree.
			this._stHalfSlot1Button.ButtonData = RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots.FirstHalfSlot;
			this._stHalfSlot1Button.Click += new EventHandler(On_StHalfSlot1Button_Clicked);
			this._stHalfSlot1Button.HelpContext = 28601;
			// Positions 0, 1 and 2 fix the on-screen order as first half slot, second half slot,
			// then full slot.
			this._stHalfSlot1Button.Position = 0;

			//   "MeasSetup", EnumPettern  "Second halfslot"
			this._ndHalfSlot2Button.SetMultilineLabels(_res.GetString("SecondHalfSlot"));
			// Matches the value written by On_NdHalfSlot2Button_Clicked.
			this._ndHalfSlot2Button.ButtonData = RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots.SecondHalfSlot;
			this._ndHalfSlot2Button.Click += new EventHandler(On_NdHalfSlot2Button_Clicked);
			this._ndHalfSlot2Button.HelpContext = 28601;
			this._ndHalfSlot2Button.Position = 1;

			//   "MeasSetup", EnumPettern  "Full slot"
			this._FullslotButton.SetMultilineLabels(_res.GetString("FullSlot"));
			// Matches the value written by On_FullslotButton_Clicked.
			this._FullslotButton.ButtonData = RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots.Fullslot;
			this._FullslotButton.Click += new EventHandler(On_FullslotButton_Clicked);
			this._FullslotButton.HelpContext = 28601;
			this._FullslotButton.Position = 2;

			// Adding the keys to the panel places them on screen. Adding them to the
			// OneOfNInfoList below also groups them as one choice.
			this.Add(_stHalfSlot1Button);
			this.Add(_ndHalfSlot2Button);
			this.Add(_FullslotButton);

			this.Name = _res.GetString("AvgSlots");
			this.Title = _res.GetString("AvgSlots");

			// Oneofn
			OneOfNInfoList oneOfNInfoList = new OneOfNInfoList();
			oneOfNInfoList.Add(_stHalfSlot1Button);
			oneOfNInfoList.Add(_ndHalfSlot2Button);
			oneOfNInfoList.Add(_FullslotButton);
			// Binding the group to _AvgSlots ties its selection to that parameter. The group only
			// takes effect once it is added to OneOfNInfoListCollection.
			oneOfNInfoList.BindParameter = _AvgSlots;

			this.OneOfNInfoListCollection.Add(oneOfNInfoList);
		}

		#endregion

		#region Event handlers
		
		/// <summary>
		/// Writes the enum value before calling Previous, so the parameter has already changed when
		/// the menu leaves this panel.
		/// </summary>
		private void On_StHalfSlot1Button_Clicked(object sender, EventArgs e)
		{
			_AvgSlots.Value = RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots.FirstHalfSlot;  //First halfslot

			this.Previous();
		}

		/// <summary>
		/// Same pattern as the first handler, using the second-half-slot value.
		/// </summary>
		private void On_NdHalfSlot2Button_Clicked(object sender, EventArgs e)
		{
			_AvgSlots.Value = RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots.SecondHalfSlot;  //Second halfslot

			this.Previous();
		}

		/// <summary>
		/// Same pattern, using the full-slot value.
		/// </summary>
		private void On_FullslotButton_Clicked(object sender, EventArgs e)
		{
			_AvgSlots.Value = RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots.Fullslot;  //Full slot

			this.Previous();
		}
		#endregion

	}

	/// <summary>
	/// SoftPanel for Meas Setup Limits
	/// </summary>
	public class RLRhoCdma1xev_Meas_MeasSetup_Limits_PanelInfo : SoftPanelInfo
	{
		/// <summary>
		/// Loaded in both constructors before InitializeSoftPanelInfo, which reads every label from
		/// it.
		/// </summary>
		private ResourceManager _res;

		/// <summary>
		/// Twelve keys in total. The first six fill page one and the last six follow the page
		/// break.
		/// </summary>
		private IActiveFunctionSoftKeyInfo _RMSEVMST01Button;
		private IActiveFunctionSoftKeyInfo _PeakEvmST01Button;
		private IActiveFunctionSoftKeyInfo _RhoST01Button;
		private IActiveFunctionSoftKeyInfo _PeakCDEST01Button;
		private IActiveFunctionSoftKeyInfo _FreqErrorST01Button;
		private IActiveFunctionSoftKeyInfo _PilotOffsetST01Button;
		private IActiveFunctionSoftKeyInfo _InactiveCDPST01Button;
		private IActiveFunctionSoftKeyInfo _RRIPltPwrToleranceST01Button;
		private IActiveFunctionSoftKeyInfo _ActiveCDPToleranceST01Button;
		private IActiveFunctionSoftKeyInfo _DRCChanGainST01Button;
		private IActiveFunctionSoftKeyInfo _ACKChanGainST01Button;
		private IActiveFunctionSoftKeyInfo _DataChanGainST01Button;

		#region Constructor & dispose
		/// <summary>
		/// 1st constructor
		/// </summary>
		/// <param name="data"></param>
		public RLRhoCdma1xev_Meas_MeasSetup_Limits_PanelInfo(Agilent.SA.InstInterfaces.IDataDictionary data)
			: base(data)
		{
			// Unlike the averaging panel, no parameter is fetched here, because each key looks up
			// its own parameter inside InitializeSoftPanelInfo.
			_res = new ResourceManager
				("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo",
				Assembly.GetExecutingAssembly());

			InitializeSoftPanelInfo();	
			// Panel-level help context. Each key also sets its own help context.
			this.HelpContext = 28602;
		}

		/// <summary>
		/// 2nd constructor
		/// </summary>
		/// <param name="data"></param>
		/// <param name="args"></param>
		public RLRhoCdma1xev_Meas_MeasSetup_Limits_PanelInfo
			(
			Agilent.SA.InstInterfaces.IDataDictionary data,
			object[] args
			)
			: base(data, args)
		{
			_res = new ResourceManager
				("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo",
				Assembly.GetExecutingAssembly());

			InitializeSoftPanelInfo();
			this.HelpContext = 28602;
		}
		#endregion

		#region Private Functions
		/// <summary>
		/// Creates all twelve keys first, then configures each one. It adds them in display order
		/// with a page break after the sixth, and finally names the panel.
		/// </summary>
		private void InitializeSoftPanelInfo()
		{
			_RMSEVMST01Button = SoftKeyInfoFactory.CreateInstance(_RMSEVMST01Button);
			_PeakEvmST01Button = SoftKeyInfoFactory.CreateInstance(_PeakEvmST01Button);
			_RhoST01Button = SoftKeyInfoFactory.CreateInstance(_RhoST01Button);
			_PeakCDEST01Button = SoftKeyInfoFactory.CreateInstance(_PeakCDEST01Button);
			_FreqErrorST01Button = SoftKeyInfoFactory.CreateInstance(_FreqErrorST01Button);
			_PilotOffsetST01Button = SoftKeyInfoFactory.CreateInstance(_PilotOffsetST01Button);
			_InactiveCDPST01Button = SoftKeyInfoFactory.CreateInstance(_InactiveCDPST01Button);
			_RRIPltPwrToleranceST01Button = SoftKeyInfoFactory.CreateInstance(_RRIPltPwrToleranceST01Button);
			_ActiveCDPToleranceST01Button = SoftKeyInfoFactory.CreateInstance(_ActiveCDPToleranceST01Button);
			_DRCChanGainST01Button = SoftKeyInfoFactory.CreateInstance(_DRCChanGainST01Button);
			_ACKChanGainST01Button = SoftKeyInfoFactory.CreateInstance(_ACKChanGainST01Button);
			_DataChanGainST01Button = SoftKeyInfoFactory.CreateInstance(_DataChanGainST01Button);
			
			this._RMSEVMST01Button.SetMultilineLabels(_res.GetString("RMSEVM"));
			this._RMSEVMST01Button.SetMultilineSupplemental(_res.GetString("CompositeSupp"));
			// Only the first three keys (RMS EVM, Peak EVM and Rho) get the OnOffValue style and
			// the composite supplemental label. The other nine keep the factory defaults.
			this._RMSEVMST01Button.ButtonStyle = ActiveFunctionStyle.OnOffValue;
			// The lookup string must match the data dictionary entry exactly, including spaces and
			// the ST0_1 suffix, for the key to drive the right limit.
			this._RMSEVMST01Button.SelectedDataParameter = _dataDictionary.SafeGet<INumericParameter>("RLRhoCdma1xev_Meas_RMS EVM ST0_1");
			this._RMSEVMST01Button.HelpContext = 28603;
			this._RMSEVMST01Button.Position = 0;

			this._PeakEvmST01Button.SetMultilineLabels(_res.GetString("PeakEVM"));
			this._PeakEvmST01Button.SetMultilineSupplemental(_res.GetString("CompositeSupp"));
			this._PeakEvmST01Button.ButtonStyle = ActiveFunctionStyle.OnOffValue;
			this._PeakEvmST01Button.SelectedDataParameter = _dataDictionary.SafeGet<INumericParameter>("RLRhoCdma1xev_Meas_Peak Evm ST0_1");
			this._PeakEvmST01Button.HelpContext = 28605;
			this._PeakEvmST01Button.Position = 1;

			this._RhoST01Button.SetMultilineLabels(_res.GetString("Rho"));
			this._RhoST01Button.SetMultilineSupplemental(_res.GetString("CompositeSupp"));
			this._RhoST01Button.ButtonStyle = ActiveFunctionStyle.OnOffValue;
			this._RhoST01Button.SelectedDataParameter = _dataDictionary.SafeGet<INumericParameter>("RLRhoCdma1xev_Meas_Rho ST0_1");
			this._RhoST01Button.HelpContext = 28607;
			this._RhoST01Button.Position = 2;

			this._PeakCDEST01Button.SetMultilineLabels(_res.GetString("PeakCDE"));
			// From here on, keys set only a label, a parameter, a help context and a position.
			this._PeakCDEST01Button.SelectedDataParameter = _dataDictionary.SafeGet<INumericParameter>("RLRhoCdma1xev_Meas_Peak CDE ST0_1");
			this._PeakCDEST01Button.HelpContext = 28609;
			this._PeakCDEST01Button.Position = 3;

			this._FreqErrorST01Button.SetMultilineLabels(_res.GetString("FreqError"));
			this._FreqErrorST01Button.SelectedDataParameter = _dataDictionary.SafeGet<INumericParameter>("RLRhoCdma1xev_Meas_Freq Error ST0_1");
			this._FreqErrorST01Button.HelpContext = 28611;
			this._FreqErrorST01Button.Position = 4;

			this._PilotOffsetST01Button.SetMultilineLabels(_res.GetString("PilotOffset"));
			this._PilotOffsetST01Button.SelectedDataParameter = _dataDictionary.SafeGet<INumericParameter>("RLRhoCdma1xev_Meas_Pilot Offset ST0_1");
			this._PilotOffsetST01Button.HelpContext = 28613;
			this._PilotOffsetST01Button.Position = 5;

			//Page 2
			this._InactiveCDPST01Button.SetMultilineLabels(_res.GetString("InactiveCDP"));
			// Positions restart at 0 because this key and the five after it sit on the second
			// page, after the page break.
			this._InactiveCDPST01Button.SelectedDataParameter = _dataDictionary.SafeGet<INumericParameter>("RLRhoCdma1xev_Meas_Inactive CDP ST0_1");
			this._InactiveCDPST01Button.HelpContext = 28615;
			this._InactiveCDPST01Button.Position = 0;

			this._RRIPltPwrToleranceST01Button.SetMultilineLabels(_res.GetString("RRIPltPwrTolerance"));
			// This key name contains a slash as part of the dictionary key. It is matched
			// literally.
			this._RRIPltPwrToleranceST01Button.SelectedDataParameter = _dataDictionary.SafeGet<INumericParameter>("RLRhoCdma1xev_Meas_RRI/Plt Pwr Tolerance ST0_1");
			this._RRIPltPwrToleranceST01Button.HelpContext = 28617;
			this._RRIPltPwrToleranceST01Button.Position = 1;

			this._ActiveCDPToleranceST01Button.SetMultilineLabels(_res.GetString("ActiveCDPTolerance"));
			this._ActiveCDPToleranceST01Button.SelectedDataParameter = _dataDictionary.SafeGet<INumericParameter>("RLRhoCdma1xev_Meas_Active CDP Tolerance ST0_1");
			this._ActiveCDPToleranceST01Button.HelpContext = 28618;
			this._ActiveCDPToleranceST01Button.Position = 2;


			this._DRCChanGainST01Button.SetMultilineLabels(_res.GetString("DRCChanGain"));
			this._DRCChanGainST01Button.SelectedDataParameter = _dataDictionary.SafeGet<INumericParameter>("RLRhoCdma1xev_Meas_DRC Chan Gain ST0_1");
			this._DRCChanGainST01Button.HelpContext = 28620;
			this._DRCChanGainST01Button.Position = 3;


			this._ACKChanGainST01Button.SetMultilineLabels(_res.GetString("ACKChanGain"));
			this._ACKChanGainST01Button.SelectedDataParameter = _dataDictionary.SafeGet<INumericParameter>("RLRhoCdma1xev_Meas_ACK Chan Gain ST0_1");
			this._ACKChanGainST01Button.HelpContext = 28623;
			this._ACKChanGainST01Button.Position = 4;


			this._DataChanGainST01Button.SetMultilineLabels(_res.GetString("DataChanGain"));
			this._DataChanGainST01Button.SelectedDataParameter = _dataDictionary.SafeGet<INumericParameter>("RLRhoCdma1xev_Meas_Data Chan Gain ST0_1");
			this._DataChanGainST01Button.HelpContext = 28626;
			this._DataChanGainST01Button.Position = 5;


			// The order of Add calls determines which page a key lands on. The six added before
			// AddPageBreak form page one.
			this.Add(_RMSEVMST01Button);
			this.Add(_PeakEvmST01Button);
			this.Add(_RhoST01Button);
			this.Add(_PeakCDEST01Button);
			this.Add(_FreqErrorST01Button);
			this.Add(_PilotOffsetST01Button);

			// Keys added after this call start a new page, which is why their Position values
			// restart at 0.
			this.AddPageBreak();
			this.Add(_InactiveCDPST01Button);
			this.Add(_RRIPltPwrToleranceST01Button);
			this.Add(_ActiveCDPToleranceST01Button);
			this.Add(_DRCChanGainST01Button);
			this.Add(_ACKChanGainST01Button);
			this.Add(_DataChanGainST01Button);

			// The name and title come from SoftpanelResources.Limits rather than _res, unlike the
			// averaging panel.
			this.Name = SoftpanelResources.Limits;
			this.Title = SoftpanelResources.Limits;
		}
		#endregion
	}

}
