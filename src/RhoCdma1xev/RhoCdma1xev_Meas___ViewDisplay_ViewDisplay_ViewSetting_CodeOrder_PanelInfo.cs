using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using System;
using System.Collections.Generic;
using System.Data;
using System.Resources;
using System.Reflection;


namespace Agilent.SA.Measurements.RhoCdma1xev
{
/// <summary>
/// This is the PanelInfo class which creates the menu items in softkeys
/// and their associated data (such as the parameter to be controlled) when it get activated
/// </summary>
	public class RhoCdma1xev_Meas___ViewDisplay_ViewDisplay_ViewSetting_CodeOrder_PanelInfo	: SoftPanelInfo
	{
		// A reference to measurement object
		private MeasurementBase _theMeas;

		// A reference to the resource manager
		private ResourceManager _res=  new ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo", Assembly.GetExecutingAssembly());

		/// <summary>
		/// Code-order parameter that the click handlers write. It is fetched before
		/// InitializeSoftPanelInfo runs.
		/// </summary>
		private IEnumParameter _CodeOrder;

		/// <summary>
		/// The two keys form one one-of-N group, so only one of them shows as selected.
		/// </summary>
		private IOneOfNSelectionSoftKeyInfo _hadamardButton;
		private IOneOfNSelectionSoftKeyInfo _bitReverseButton;

		/// <summary>
		/// RhoCdma1xev_Meas___ViewDisplay_ViewDisplay_ViewSetting_CodeOrder_PanelInfo
		/// </summary>
		/// <param name="data">Data Dictionary</param>
		public RhoCdma1xev_Meas___ViewDisplay_ViewDisplay_ViewSetting_CodeOrder_PanelInfo(IDataDictionary data) : base(data) 
		{
			// Without a measurement argument the panel still works, because nothing in this class
			// reads _theMeas.
			_theMeas = null;
			// This code grabs the softpanel configuration parameter from the data dictionary
			_CodeOrder = _dataDictionary.SafeGet<IEnumParameter>("RhoCdma1xev_Disp_Code Order");
			// Must run after _CodeOrder is assigned, because the click handlers it wires write to
			// that field.
			this.InitializeSoftPanelInfo( data ); 
			// The panel and both keys share help context 28290.
			this.HelpContext = 28290;
		}

		/// <summary>
		/// RhoCdma1xev_Meas___ViewDisplay_ViewDisplay_ViewSetting_CodeOrder_PanelInfoConstructor
		/// for dealing with instance specific softpanel
		/// </summary>
		/// <param name="data">Data Dictionary</param>
		/// <param name="args">Args</param>
		public RhoCdma1xev_Meas___ViewDisplay_ViewDisplay_ViewSetting_CodeOrder_PanelInfo(IDataDictionary data, object[] args) : base(data, args) 
		{
			// The first arg is the reference to the measurement
			_theMeas = (MeasurementBase)args[0];
			// This code grabs the softpanel configuration parameter from the data dictionary
			_CodeOrder = _dataDictionary.SafeGet<IEnumParameter>("RhoCdma1xev_Disp_Code Order");
			this.InitializeSoftPanelInfo( data ); 
			this.HelpContext = 28290;
		}

		/// <summary>
		/// Helper method for the constructor
		/// </summary>
		private void InitializeSoftPanelInfo( IDataDictionary data)
		{
			//Create IOneOfNSelectionSoftKeyInfo objects using SoftKeyInfoFactory
_hadamardButton = (IOneOfNSelectionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_hadamardButton);
// CreateInstance takes the still-null field only to pick the key type; the returned instance
// replaces it.
_bitReverseButton = (IOneOfNSelectionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_bitReverseButton);

			
			////set parameters's properties
_hadamardButton.SetMultilineLabels(_res.GetString("Hadamard"));
_hadamardButton.ButtonData = Enum_RhoCdma1xev_Disp_CodeOrder.HadamardCode;
_hadamardButton.Click += new EventHandler(On_HadamardButton_Clicked);
// Hadamard sits at position 0 and bit-reverse at position 1, matching the order they are added
// below.
_hadamardButton.Position = 0;
_hadamardButton.HelpContext = 28290;
_bitReverseButton.SetMultilineLabels(_res.GetString("BitReverse"));
_bitReverseButton.ButtonData = Enum_RhoCdma1xev_Disp_CodeOrder.BitReverseOrder;
_bitReverseButton.Click += new EventHandler(On_BitReverseButton_Clicked);
_bitReverseButton.Position = 1;
_bitReverseButton.HelpContext = 28290;
//Add Softkeys
this.Add( _hadamardButton );
this.Add( _bitReverseButton );


			//Set variables used in base class
			this.Name  = this._res.GetString("CodeOrder");
			this.Title = this._res.GetString("CodeOrder");


OneOfNInfoList oneOfNList = new OneOfNInfoList();
oneOfNList.Add( _hadamardButton );
oneOfNList.Add( _bitReverseButton );
// Binding the group to the same parameter the handlers write keeps the selection mark in step with
// the value, including changes made elsewhere.
oneOfNList.BindParameter = data.SafeGet<IParameter>("RhoCdma1xev_Disp_Code Order");
OneOfNInfoListCollection.Add( oneOfNList );
			
		}


/// <summary>
/// Sets the parameter to Hadamard order and returns to the previous panel.
/// </summary>
private void On_HadamardButton_Clicked(object sender, EventArgs e)
{
	_CodeOrder.Value = Enum_RhoCdma1xev_Disp_CodeOrder.HadamardCode;
	// Going back right after the choice makes this a pick-one submenu.
	this.Previous(); 
}

private void On_BitReverseButton_Clicked(object sender, EventArgs e)
{
	_CodeOrder.Value = Enum_RhoCdma1xev_Disp_CodeOrder.BitReverseOrder;
	this.Previous(); 
}

	}
}
