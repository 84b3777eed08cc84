/*
 * Builds the Active Code Chan soft panel: three mutually exclusive keys (Auto, Combination,
 * Predefined) and one branch key that opens a channel sub-panel. Both constructors create the
 * resource manager and then run InitializeSoftPanelInfo. That method creates the keys, labels
 * them, adds them to the panel and groups the three selection keys in a one-of-N list bound to the
 * "RLRhoCdma1xev_Meas_Active Code Chan" parameter. Each selection key's click handler writes its
 * own enum value to that same parameter and then calls Previous. The branch target is picked once,
 * during initialization, from the physical layer subtype parameter.
 */
using System;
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
    public class RLRhoCdma1xev_Meas_MeasSetup_MeasSetup_ActiveCodeChan_PanelInfo : SoftPanelInfo
    {
		#region member
		/// <summary>
		/// Measurement taken from the first constructor argument and forwarded to the branch
		/// sub-panel; it stays null when the single-argument constructor is used.
		/// </summary>
		private MeasurementBase _theMeas;
		private ResourceManager _res;
		private IOneOfNSelectionSoftKeyInfo _autoButton;
		private IOneOfNSelectionSoftKeyInfo _combinationButton;
		private IOneOfNSelectionSoftKeyInfo _predefinedButton;
		private IBranchSoftKeyInfo _PredefinedActiveChanButton;
		#endregion member
	
		public RLRhoCdma1xev_Meas_MeasSetup_MeasSetup_ActiveCodeChan_PanelInfo(IDataDictionary data) : base(data) 
		{
			// With no args array there is no measurement, so the branch key built below hands a
			// null argument to its sub-panel.
			_theMeas = null;
			// Must be created before InitializeSoftPanelInfo, because every label except Auto,
			// which comes from SPR, is read from this resource set.
			_res = new ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo",Assembly.GetExecutingAssembly());
			InitializeSoftPanelInfo(data);
			HelpContext = 28634;
		}

		/// <summary>
		/// Only args[0] is read; an empty array throws IndexOutOfRangeException, and an element
		/// that is not a MeasurementBase makes the cast throw InvalidCastException.
		/// </summary>
		public RLRhoCdma1xev_Meas_MeasSetup_MeasSetup_ActiveCodeChan_PanelInfo(IDataDictionary data, object[] args) : base(data, args) 
		{
			//	Get the measurement. If this method is called to create the measurement's SoftPanelInfo
			//	then the measurement will have been passed in as an argument for future use.
			_theMeas = (MeasurementBase) args[0];
			_res = new ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo",Assembly.GetExecutingAssembly());
			InitializeSoftPanelInfo(data);
			HelpContext = 28634;
		}


        #region SoftPanelInfo InitializeSoftPanelInfo(...)

        private void InitializeSoftPanelInfo(IDataDictionary data) 
		{

			//	Create each of the SoftKeyInfo objects.
			_autoButton = SoftKeyInfoFactory.CreateInstance(_autoButton);
			_combinationButton = SoftKeyInfoFactory.CreateInstance(_combinationButton);
			_predefinedButton = SoftKeyInfoFactory.CreateInstance(_predefinedButton);
			_PredefinedActiveChanButton = SoftKeyInfoFactory.CreateInstance(_PredefinedActiveChanButton);

			_autoButton.SetMultilineLabels(SPR.Auto);
			// ButtonData holds the enum value this key stands for, and it matches the value the
			// key's click handler writes.
			_autoButton.ButtonData = RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_ActiveCodeChan._Auto; // NOT LOCALIZABLE
			_autoButton.Click += new EventHandler(On_AutoButton_Clicked);
			_autoButton.HelpContext = 28634;
			_autoButton.Position = 0;

			_combinationButton.SetMultilineLabels(_res.GetString("Combination"));
			_combinationButton.SetMultilineSupplemental(_res.GetString("PredefAutoSupp"));
			_combinationButton.ButtonData = RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_ActiveCodeChan._Combination; // NOT LOCALIZABLE
			_combinationButton.Click += new EventHandler(On_CombinationButton_Clicked);
			_combinationButton.HelpContext = 28634;
			_combinationButton.Position = 1;

			_predefinedButton.SetMultilineLabels(_res.GetString("Predefined"));
			_predefinedButton.ButtonData = RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_ActiveCodeChan._Predefined; // NOT LOCALIZABLE
			_predefinedButton.Click += new EventHandler(On_PredefinedButton_Clicked);
			_predefinedButton.HelpContext = 28634;
			_predefinedButton.Position = 2;

			_PredefinedActiveChanButton.SetMultilineLabels(_res.GetString("PredefinedActiveChan"));
			// The subtype is cast to int and read only here. A value of 0 opens the PredefActiveCh
			// panel, while 1 or higher (for example 2) opens PredefActChSUB2. A later change of
			// subtype does not re-pick the target for this instance.
			if((int)_dataDictionary.SafeGet<IEnumParameter>("CDMA1XEVDO_Mode_Physical Layer SubType").Value < 1)
				_PredefinedActiveChanButton.BranchContext = new SoftPanelActivationInfo(typeof (RLRhoCdma1xev_Meas_MeasSetup_MeasSetup_ActiveCodeChan_PredefActiveCh_PanelInfo), new object [] {_theMeas});
			else
				_PredefinedActiveChanButton.BranchContext = new SoftPanelActivationInfo(typeof (RLRhoCdma1xev_Meas_PredefActChSUB2_PanelInfo), new object [] {_theMeas});
			// Uses help context 28635, the same one the PredefActiveCh panel sets for itself,
			// rather than the 28634 shared by the rest of this panel.
			_PredefinedActiveChanButton.HelpContext = 28635;
			// Position 5 leaves positions 3 and 4 empty between the selection keys and this branch
			// key.
			_PredefinedActiveChanButton.Position = 5;

			Add(_autoButton);
			Add(_combinationButton);
			Add(_predefinedButton);
			Add(_PredefinedActiveChanButton);

			//	Must do the following three things:
			//	1) Set the Panel name.
			//	2) Set the Panel title.
			//	5) Add OneOfNInfoLists if necessary.
			Name = _res.GetString("ActiveCodeChan");
			Title = _res.GetString("ActiveCodeChan");
			// Only the three selection keys go in the one-of-N list, so the branch key is not part
			// of the exclusive group.
			OneOfNInfoList list = new OneOfNInfoList();
			list.Add(_autoButton);
			list.Add(_combinationButton);
			list.Add(_predefinedButton);
			list.BindParameter = data.SafeGet<IParameter>("RLRhoCdma1xev_Meas_Active Code Chan"); // NOT LOCALIZABLE
			OneOfNInfoListCollection.Add(list);
		}

		#endregion SoftPanelInfo InitializeSoftPanelInfo(...)

		#region EventHandlers
 
		/// <summary>
		/// Each handler looks the parameter up by key on every click instead of caching it, sets
		/// its enum value, then calls Previous.
		/// </summary>
		private void On_AutoButton_Clicked(object sender, EventArgs e) 
		{
			// NOT LOCALIZABLE
			IEnumParameter parameter = _dataDictionary.SafeGet<IEnumParameter>("RLRhoCdma1xev_Meas_Active Code Chan");
			
			parameter.Value = RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_ActiveCodeChan._Auto;
			Previous();
		}

		private void On_CombinationButton_Clicked(object sender, EventArgs e) 
		{
			// NOT LOCALIZABLE
			IEnumParameter parameter = _dataDictionary.SafeGet<IEnumParameter>("RLRhoCdma1xev_Meas_Active Code Chan");
			
			parameter.Value = RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_ActiveCodeChan._Combination;
			Previous();
		}

		private void On_PredefinedButton_Clicked(object sender, EventArgs e) 
		{
			// NOT LOCALIZABLE
			IEnumParameter parameter = _dataDictionary.SafeGet<IEnumParameter>("RLRhoCdma1xev_Meas_Active Code Chan");
			
			parameter.Value = RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_ActiveCodeChan._Predefined;
			Previous();
		}

		#endregion EventHandlers

	}
}
