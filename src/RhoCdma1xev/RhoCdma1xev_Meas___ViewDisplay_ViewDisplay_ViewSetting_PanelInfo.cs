using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Resources;
using System.Reflection;
using Agilent.SA.Utils;


namespace Agilent.SA.Measurements.RhoCdma1xev
{
/// <summary>
/// This is the PanelInfo class which creates the menu items in softkeys
/// and their associated data (such as the parameter to be controlled) when it get activated
/// </summary>
	public class RhoCdma1xev_Meas___ViewDisplay_ViewDisplay_ViewSetting_PanelInfo	: SoftPanelInfo
	{
		// A reference to measurement object
		private MeasurementBase _theMeas;

		// A reference to the resource manager
		private ResourceManager _res=  new ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo", Assembly.GetExecutingAssembly());

		/// <summary>
		/// Watched so the Code Order key's readback follows the current value.
		/// </summary>
		private IEnumParameter _CodeOrder;

		private IOneOfNBranchSoftKeyInfo _CodeOrderButton;
		/// <summary>
		/// Rotary key bound to the on/off I/Q combined power bar parameter.
		/// </summary>
		private IRotarySoftKeyInfo _IQCombinedPowerBarButton;

		/// <summary>
		/// RhoCdma1xev_Meas___ViewDisplay_ViewDisplay_ViewSetting_PanelInfo
		/// </summary>
		/// <param name="data">Data Dictionary</param>
		public RhoCdma1xev_Meas___ViewDisplay_ViewDisplay_ViewSetting_PanelInfo(IDataDictionary data) : base(data) 
		{
			// With this constructor, the Code Order branch below passes a null measurement to its
			// submenu.
			_theMeas = null;
			// This code grabs the softpanel configuration parameter from the data dictionary
			_CodeOrder = _dataDictionary.SafeGet<IEnumParameter>("RhoCdma1xev_Disp_Code Order");
			this.InitializeSoftPanelInfo( data ); 
		}

		/// <summary>
		/// RhoCdma1xev_Meas___ViewDisplay_ViewDisplay_ViewSetting_PanelInfoConstructor
		/// for dealing with instance specific softpanel
		/// </summary>
		/// <param name="data">Data Dictionary</param>
		/// <param name="args">Args</param>
		public RhoCdma1xev_Meas___ViewDisplay_ViewDisplay_ViewSetting_PanelInfo(IDataDictionary data, object[] args) : base(data, args) 
		{
			// The first arg is the reference to the measurement
			_theMeas = (MeasurementBase)args[0];
			// This code grabs the softpanel configuration parameter from the data dictionary
			_CodeOrder = _dataDictionary.SafeGet<IEnumParameter>("RhoCdma1xev_Disp_Code Order");
			this.InitializeSoftPanelInfo( data ); 
		}

		/// <summary>
		/// Helper method for the constructor
		/// </summary>
		private void InitializeSoftPanelInfo( IDataDictionary data)
		{
			//Create softkey objects using SoftKeyInfoFactory
_CodeOrderButton = (IOneOfNBranchSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_CodeOrderButton);
_IQCombinedPowerBarButton = (IRotarySoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_IQCombinedPowerBarButton);

			
			////set parameters's properties
_CodeOrderButton.SetMultilineLabels(_res.GetString("CodeOrder"));
// The measurement reference is captured when the key is built, so _theMeas must be set before
// InitializeSoftPanelInfo runs.
_CodeOrderButton.BranchContext = new Agilent.SA.Application.SoftPanelActivationInfo(typeof(RhoCdma1xev_Meas___ViewDisplay_ViewDisplay_ViewSetting_CodeOrder_PanelInfo), new object[]{_theMeas});
_CodeOrderButton.Position = 0;
_CodeOrderButton.HelpContext = 28290;
_IQCombinedPowerBarButton.SetMultilineLabels(_res.GetString("IQCombinedPowerBar"));
//Get selected enum
this._IQCombinedPowerBarButton.SelectedEnumParameter = (IEnumParameter)_dataDictionary.SafeGet<IOnOffParameter>("RhoCdma1xev_Disp_I/Q Combined Power Bar");
// Positions 1 and 2 stay empty on this panel, so the power bar key sits in the fourth slot.
_IQCombinedPowerBarButton.Position = 3;
_IQCombinedPowerBarButton.HelpContext = 28291;
//Add Softkeys
this.Add( _CodeOrderButton );
this.Add( _IQCombinedPowerBarButton );


			//Set variables used in base class
			this.Name  = this._res.GetString("ViewSetting");
			this.Title = this._res.GetString("ViewSetting");
			// On activation, the readback is refreshed from the current parameter value.
			this.ActiveContext = new EventHandler(OnActiveContext);
			
		}


        /// <summary>
        /// The subscription is held only while the base class has events connected;
        /// DisconnectEvents removes the same handler.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            // Subscribe to Code Order changes
            _CodeOrder.AfterValueChanged += new EventHandler(On_CodeOrder_ValueChanged);
        }

        /// <summary>
        /// Disconnects the events connected in ConnectEvents
        /// </summary>
        protected override void DisconnectEvents()
        {
            // Removing with a new delegate works because delegate equality compares target and
            // method.
            base.DisconnectEvents();
            // Unsubscribe from Code Order changes
            _CodeOrder.AfterValueChanged -= new EventHandler(On_CodeOrder_ValueChanged);
        }

/// <summary>
/// May be raised off the UI thread, so the work is marshalled to the parent control.
/// </summary>
private void On_CodeOrder_ValueChanged(object sender, EventArgs e)
{
	ControlsHelper.SafeBeginInvoke((Control)this.ParentControl, new MethodInvoker(delegate()
	{
		// Value is read when the invoke runs, not when the event fired, so the newest value wins.
		// The cast goes through object to unbox into the enum.
		Do_CodeOrder_ValueChanged((Enum_RhoCdma1xev_Disp_CodeOrder)(object)_CodeOrder.Value);
	}));
}

private void Do_CodeOrder_ValueChanged(Enum_RhoCdma1xev_Disp_CodeOrder val)
{
	switch(val)
	{
	case 	Enum_RhoCdma1xev_Disp_CodeOrder.HadamardCode :
	{
		this._CodeOrderButton.SetMultilineReadback(_res.GetString("Hadamard"));
		break;

	}
	// Any value other than Hadamard, including one added later, shows the bit-reverse label.
	default :
	{
		this._CodeOrderButton.SetMultilineReadback(_res.GetString("BitReverse"));
		break;

	}

	}
	return;

} // end of function


		/// <summary>
		/// Set Softkey state
		/// </summary>
		private void OnActiveContext(object sender, EventArgs e)
		{
			
			// Called directly with null sender, because changes made while the panel was inactive
			// raised no readback update.
			this.On_CodeOrder_ValueChanged( null, EventArgs.Empty );
		
		
		}

	}
}
