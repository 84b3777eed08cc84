/*
 * Builds a soft panel of six keys: five rotary on/off keys, each tied to its own channel parameter
 * in the data dictionary, and a branch key that opens the Data Chan ST2.3 selection panel. The
 * branch key's readback text tracks the "RLRhoCdma1xev_Meas_Data Chan ST2_3" enum parameter. When
 * that parameter changes, ConnectEvents has hooked AfterValueChanged, so the handler posts a
 * refresh to the UI thread, and Do_DataChanST23_ValueChanged turns the enum into a label. The
 * selection panel writes the same dictionary key, so a choice made there comes back here as a
 * value change. OnActiveContext triggers the same refresh each time the panel becomes active.
 */
using System;
using System.Windows.Forms;
using System.Resources;

using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.RLRhoCdma1xev;
using Agilent.SA.Utils;  //  for safeBeginInvoke
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.RLRhoCdma1xev 
{
	/// <summary>
	/// The PredefActChSUB2PanelInfo for the Pilot Chan soft panel.
	/// </summary>
	public class RLRhoCdma1xev_Meas_PredefActChSUB2_PanelInfo : SoftPanelInfo
	{
		#region Fields

		// Track "this" measurement so I can instaniate the appropriate panel.
		private MeasurementBase _theMeas;

		// Create a resource manager to access strings for English or other languages.
		private ResourceManager _res;

		// Data Chan ST2.3 (Soft Key selection: Data Chan ST2.3)
		private IEnumParameter _DataChanST23;

		// Soft Keys
		private IRotarySoftKeyInfo _PilotChanButton;
		/// <summary>
		/// Rotary keys in OnOff style; each shows and toggles the parameter assigned to
		/// SelectedEnumParameter rather than running a click handler.
		/// </summary>
		private IRotarySoftKeyInfo _DRCChanButton;
		private IRotarySoftKeyInfo _RRIChanButton;
		private IRotarySoftKeyInfo _ACKDSCChanButton;
		private IRotarySoftKeyInfo _AuxPilotChanButton;
		/// <summary>
		/// A branch key: pressing it opens a sub-panel instead of setting a value.
		/// </summary>
		private IOneOfNBranchSoftKeyInfo _DataChanST23Button;

		#endregion

		#region Constructor

		/// <summary>
		/// Creates a new PanelInfo, taking an IDataDictionary as an input.
		/// </summary>
        /// <param name="data">IDataDictionary, containing the data to show in the panel</param>
		public RLRhoCdma1xev_Meas_PredefActChSUB2_PanelInfo(IDataDictionary data) : base(data)
		{
			// With no args there is no measurement, so the sub-panel is branched to with a
			// one-element array holding null.
			_theMeas = null;

			// Generate a resource manager for English strings.
			_res = new System.Resources.ResourceManager( "Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo", System.Reflection.Assembly.GetExecutingAssembly() );		
			
			// Obtain the IEnumParameter for the Meas:Data Chan ST2.3 for this instance
			// of a RLRhoCdma1xev_Meas_PredefActChSUB2.
			_DataChanST23 = 
				_dataDictionary.SafeGet<IEnumParameter>("RLRhoCdma1xev_Meas_Data Chan ST2_3");

			// _res and _DataChanST23 must already be set here, because the initializer reads
			// resource strings and later handlers read the parameter.
			InitializeSoftPanelInfo();

			HelpContext = Agilent.SA.Measurements.RLRhoCdma1xev.HelpContext.RLResults_RP_DataChan_Select;
		}

		/// <summary>
		/// args[0] must be a MeasurementBase; a null or empty array, or another type, throws before
		/// any key is built.
		/// </summary>
		public RLRhoCdma1xev_Meas_PredefActChSUB2_PanelInfo(IDataDictionary data, object[] args) : base(data, args)
		{
			// Set before InitializeSoftPanelInfo, because the branch context copies this reference
			// into its argument array when it is created.
			_theMeas = (MeasurementBase)args[0];

			// Generate a resource manager for English strings.
			_res = new System.Resources.ResourceManager( "Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo", System.Reflection.Assembly.GetExecutingAssembly() );		
			
			// Obtain the IEnumParameter for the Meas:Data Chan ST2.3 for this instance
			// of a RLRhoCdma1xev_Meas_PredefActChSUB2.
			_DataChanST23 = 
				_dataDictionary.SafeGet<IEnumParameter>("RLRhoCdma1xev_Meas_Data Chan ST2_3");

			InitializeSoftPanelInfo();

			HelpContext = Agilent.SA.Measurements.RLRhoCdma1xev.HelpContext.RLResults_RP_DataChan_Select;
		}

		#endregion

		#region InitializeSoftPanelInfo

		private void InitializeSoftPanelInfo() 
		{
			// Create the SoftKeys
			_PilotChanButton = SoftKeyInfoFactory.CreateInstance(_PilotChanButton);
			_DRCChanButton = SoftKeyInfoFactory.CreateInstance(_DRCChanButton);
			_RRIChanButton = SoftKeyInfoFactory.CreateInstance(_RRIChanButton);
			_ACKDSCChanButton = SoftKeyInfoFactory.CreateInstance(_ACKDSCChanButton);
			_AuxPilotChanButton = SoftKeyInfoFactory.CreateInstance(_AuxPilotChanButton);
			_DataChanST23Button = SoftKeyInfoFactory.CreateInstance(_DataChanST23Button);

			_PilotChanButton.SetMultilineLabels(_res.GetString("PilotChan"));
			_PilotChanButton.SetMultilineSupplemental(_res.GetString("W160ISupp"));
			_PilotChanButton.ButtonStyle = RotaryStyle.OnOff;
			// The parameter is fetched as IOnOffParameter and then cast to IEnumParameter; an
			// object lacking that interface throws InvalidCastException, while a null result
			// passes through the cast.
			_PilotChanButton.SelectedEnumParameter = (IEnumParameter)_dataDictionary.SafeGet<IOnOffParameter>("RLRhoCdma1xev_Meas_Pilot/RRI Chan");
			_PilotChanButton.HelpContext = Agilent.SA.Measurements.RLRhoCdma1xev.HelpContext.RLResults_RP_PilotRRI;
			// Positions 0 to 5 fix the key order on the panel, and the Add calls below follow the
			// same order.
			_PilotChanButton.Position = 0;

			_DRCChanButton.SetMultilineLabels(_res.GetString("DRCChan"));
			_DRCChanButton.SetMultilineSupplemental(_res.GetString("W168QSupp"));
			_DRCChanButton.ButtonStyle = RotaryStyle.OnOff;
			_DRCChanButton.SelectedEnumParameter = (IEnumParameter)_dataDictionary.SafeGet<IOnOffParameter>("RLRhoCdma1xev_Meas_DRC Chan");
			_DRCChanButton.HelpContext = Agilent.SA.Measurements.RLRhoCdma1xev.HelpContext.RLResults_RP_DRC;
			_DRCChanButton.Position = 1;          

			_RRIChanButton.SetMultilineLabels(_res.GetString("RRIChan"));
			_RRIChanButton.SetMultilineSupplemental(_res.GetString("W164ISupp"));
			_RRIChanButton.ButtonStyle = RotaryStyle.OnOff;
			_RRIChanButton.SelectedEnumParameter = (IEnumParameter)_dataDictionary.SafeGet<IOnOffParameter>("RLRhoCdma1xev_Meas_RRI Chan");
			_RRIChanButton.HelpContext = Agilent.SA.Measurements.RLRhoCdma1xev.HelpContext.RLResults_RP_RRI;
			_RRIChanButton.Position = 2;  

			_ACKDSCChanButton.SetMultilineLabels(_res.GetString("ACKDSCChan"));
			_ACKDSCChanButton.SetMultilineSupplemental(_res.GetString("W3212ISupp"));
			_ACKDSCChanButton.ButtonStyle = RotaryStyle.OnOff;
			_ACKDSCChanButton.SelectedEnumParameter = (IEnumParameter)_dataDictionary.SafeGet<IOnOffParameter>("RLRhoCdma1xev_Meas_ACK/DSC Chan");
			_ACKDSCChanButton.HelpContext = Agilent.SA.Measurements.RLRhoCdma1xev.HelpContext.RLResults_RP_ACK_DSC;
			_ACKDSCChanButton.Position = 3;

			_AuxPilotChanButton.SetMultilineLabels(_res.GetString("AuxPilotChan"));
			_AuxPilotChanButton.SetMultilineSupplemental(_res.GetString("W3228ISupp"));
			_AuxPilotChanButton.ButtonStyle = RotaryStyle.OnOff;
			_AuxPilotChanButton.SelectedEnumParameter = (IEnumParameter)_dataDictionary.SafeGet<IOnOffParameter>("RLRhoCdma1xev_Meas_Aux-Pilot Chan");
			_AuxPilotChanButton.HelpContext = Agilent.SA.Measurements.RLRhoCdma1xev.HelpContext.RLResults_RP_AuxPilot;
			_AuxPilotChanButton.Position = 4;

			_DataChanST23Button.SetMultilineLabels(_res.GetString("DataChan"));
			// The context holds the sub-panel's type and the argument array passed on to it, so
			// the branch builds that panel on demand.
			_DataChanST23Button.BranchContext = 
				new SoftPanelActivationInfo(typeof(RLRhoCdma1xev_Meas_PredefActChSUB2_DataChanST2_3_PanelInfo), new object[] {_theMeas});
			_DataChanST23Button.HelpContext = Agilent.SA.Measurements.RLRhoCdma1xev.HelpContext.RLResults_RP_DataChan_Select;
			// This key has no label-bound parameter, so its readback is only filled in by
			// Do_DataChanST23_ValueChanged.
			_DataChanST23Button.Position = 5;

			// Add the soft keys to the StartInfo
			Add(_PilotChanButton);
			Add(_DRCChanButton);
			Add(_RRIChanButton);
			Add(_ACKDSCChanButton);
			Add(_AuxPilotChanButton);
			Add(_DataChanST23Button);

			// Give this button a name and title so the basicview
			// and snapshot will know how to format it.
			this.Name = _res.GetString("PredefActChSUB2"); 
			this.Title = _res.GetString("PredefActChSUB2");

			// Runs on every activation, so the readback is correct even if the value changed while
			// this panel was not subscribed.
			ActiveContext = new EventHandler(OnActiveContext);
		}
		#endregion

		
		#region ConnectEvents
		protected override void ConnectEvents()
		{
			base.ConnectEvents();
			// Subscribed here and removed in DisconnectEvents, so readback updates arrive only
			// while the events are connected.
			_DataChanST23.AfterValueChanged += new EventHandler(On_DataChanST23_ValueChanged);
		}
		#endregion

		#region DisconnectEvents
		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();
			// Removing a fresh delegate works because C# delegates compare equal when they have
			// the same target and method.
			_DataChanST23.AfterValueChanged -= new EventHandler(On_DataChanST23_ValueChanged);
		}
		#endregion

		#region ON_ValueChange Event Handlers
		private void On_DataChanST23_ValueChanged( object sender, EventArgs e )
		{
			// The event may arrive off the UI thread, so the update is posted to ParentControl's
			// thread. The value is read inside the lambda, which means it is the value current
			// when the post runs, not when the event fired.
			ControlsHelper.SafeBeginInvoke( (Control)ParentControl,
				new MethodInvoker( () => Do_DataChanST23_ValueChanged(
					(RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_DataChanST23)_DataChanST23.Value ) ) );
		}
		#endregion

		#region Do_ Implementation Methods
		private void Do_DataChanST23_ValueChanged( RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_DataChanST23 val )
		{
			// Maps each enum value to its label string. For example, _Q4Q2 shows the "Q4Q2"
			// resource and _OFF shows the shared Off text.
			switch (val)
			{
				case RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_DataChanST23._OFF:
					_DataChanST23Button.SetMultilineReadback(ResourceCatalog.SoftpanelResources.Off);
					break;
				case RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_DataChanST23._E4E2:
					_DataChanST23Button.SetMultilineReadback(_res.GetString("E4E2"));
					break;
				case RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_DataChanST23._B4:
					_DataChanST23Button.SetMultilineReadback(_res.GetString("B4"));
					break;
				case RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_DataChanST23._Q2:
					_DataChanST23Button.SetMultilineReadback(_res.GetString("Q2"));
					break;
				case RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_DataChanST23._Q4:
					_DataChanST23Button.SetMultilineReadback(_res.GetString("Q4"));
					break;
				case RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_DataChanST23._Q4Q2:
					_DataChanST23Button.SetMultilineReadback(_res.GetString("Q4Q2"));
					break;
				// Any value outside the six listed ones is shown as Off.
				default:
					_DataChanST23Button.SetMultilineReadback(ResourceCatalog.SoftpanelResources.Off);
					break;
			}

		}
		#endregion

		#region ON_ Event Handlers

		private void OnActiveContext(object sender, EventArgs e)
		{
			// Sender and args are ignored by the handler, so null and Empty are enough to force a
			// refresh from the parameter's current value.
			On_DataChanST23_ValueChanged(null, EventArgs.Empty);
		}
		#endregion

	}
}
