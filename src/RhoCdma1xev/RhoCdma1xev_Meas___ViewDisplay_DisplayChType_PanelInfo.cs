/*
 * Builds a softkey panel that offers six one-of-N choices for the display channel type enum
 * parameter. Each key carries one enum value as ButtonData, and its click handler writes that
 * value to the parameter fetched in the constructor and then calls Previous. The same six keys are
 * also grouped in a OneOfNInfoList that is bound to that parameter under the same dictionary key.
 * Both constructors fetch the parameter before calling InitializeSoftPanelInfo, which builds the
 * keys and registers the handlers that later read it.
 */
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
	public class RhoCdma1xev_Meas___ViewDisplay_DisplayChType_PanelInfo	: SoftPanelInfo
	{
		// A reference to the resource manager
		private ResourceManager _res=  new ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo", Assembly.GetExecutingAssembly());

		private IOneOfNSelectionSoftKeyInfo _pilotButton;
		private IOneOfNSelectionSoftKeyInfo _mACButton;
		private IOneOfNSelectionSoftKeyInfo _dataButton;
		private IOneOfNSelectionSoftKeyInfo _preambleButton;
		private IOneOfNSelectionSoftKeyInfo _overall1Button;
		private IOneOfNSelectionSoftKeyInfo _overall2Button;

		/// <summary>
		/// Assigned once per instance in the constructor and read by all six click handlers; it is
		/// the value those handlers change.
		/// </summary>
		private IEnumParameter _DiaplayChannelType;

		/// <summary>
		/// RhoCdma1xev_Meas___ViewDisplay_DisplayChType_PanelInfo
		/// </summary>
		/// <param name="data">Data Dictionary</param>
		public RhoCdma1xev_Meas___ViewDisplay_DisplayChType_PanelInfo(IDataDictionary data) : base(data) 
		{
			// This code grabs the softpanel configuration parameter from the data dictionary
			_DiaplayChannelType = _dataDictionary.SafeGet<IEnumParameter>("RhoCdma1xev_Disp_Diaplay Channel Type");
			// The parameter field is assigned just above so that it is already set when the
			// handlers registered inside this call are first invoked.
			this.InitializeSoftPanelInfo( data ); 
			this.HelpContext = 28287;
		}

		/// <summary>
		/// RhoCdma1xev_Meas___ViewDisplay_DisplayChType_PanelInfoConstructor
		/// for dealing with instance specific softpanel
		/// </summary>
		/// <param name="data">Data Dictionary</param>
		/// <param name="args">Args</param>
		public RhoCdma1xev_Meas___ViewDisplay_DisplayChType_PanelInfo(IDataDictionary data, object[] args) : base(data, args) 
		{
			// This code grabs the softpanel configuration parameter from the data dictionary
			_DiaplayChannelType = _dataDictionary.SafeGet<IEnumParameter>("RhoCdma1xev_Disp_Diaplay Channel Type");
			// The args array goes only to the base constructor; this class neither stores nor
			// reads it.
			this.InitializeSoftPanelInfo( data ); 
			this.HelpContext = 28287;
		}

		/// <summary>
		/// Helper method for the constructor
		/// </summary>
		private void InitializeSoftPanelInfo( IDataDictionary data)
		{
			//Create IOneOfNSelectionSoftKeyInfo objects using SoftKeyInfoFactory
_pilotButton = (IOneOfNSelectionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_pilotButton);
// Each key is created through the factory and cast to the one-of-N selection interface, because
// the properties set below belong to that interface.
_mACButton = (IOneOfNSelectionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_mACButton);
_dataButton = (IOneOfNSelectionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_dataButton);
_preambleButton = (IOneOfNSelectionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_preambleButton);
_overall1Button = (IOneOfNSelectionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_overall1Button);
_overall2Button = (IOneOfNSelectionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_overall2Button);

			
			////set parameters's properties
_pilotButton.SetMultilineLabels(_res.GetString("Pilot"));
// ButtonData links this key to one enum member; the click handler below assigns that same member,
// so a change to one must be copied to the other.
_pilotButton.ButtonData = Enum_RhoCdma1xev_Disp_DiaplayChannelType.Pilot;
_pilotButton.Click += new EventHandler(On_PilotButton_Clicked);
// Positions 0 to 5 follow the order in which the keys are added to the panel and to the one-of-N
// list.
_pilotButton.Position = 0;
_pilotButton.HelpContext = 28287;
_mACButton.SetMultilineLabels(_res.GetString("MAC"));
_mACButton.ButtonData = Enum_RhoCdma1xev_Disp_DiaplayChannelType.MAC;
_mACButton.Click += new EventHandler(On_MACButton_Clicked);
_mACButton.Position = 1;
_mACButton.HelpContext = 28287;
// Unlike the other five keys, the Data label comes from the shared ResourceCatalog and not from
// this panel's ResourceManager.
_dataButton.SetMultilineLabels(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.DataTitle);
_dataButton.ButtonData = Enum_RhoCdma1xev_Disp_DiaplayChannelType.Data;
_dataButton.Click += new EventHandler(On_DataButton_Clicked);
_dataButton.Position = 2;
_dataButton.HelpContext = 28287;
_preambleButton.SetMultilineLabels(_res.GetString("Preamble"));
_preambleButton.ButtonData = Enum_RhoCdma1xev_Disp_DiaplayChannelType.Preamble;
_preambleButton.Click += new EventHandler(On_PreambleButton_Clicked);
_preambleButton.Position = 3;
_preambleButton.HelpContext = 28287;
_overall1Button.SetMultilineLabels(_res.GetString("Overall1"));
_overall1Button.ButtonData = Enum_RhoCdma1xev_Disp_DiaplayChannelType.Overall1;
_overall1Button.Click += new EventHandler(On_Overall1Button_Clicked);
_overall1Button.Position = 4;
_overall1Button.HelpContext = 28287;
_overall2Button.SetMultilineLabels(_res.GetString("Overall2"));
_overall2Button.ButtonData = Enum_RhoCdma1xev_Disp_DiaplayChannelType.Overall2;
_overall2Button.Click += new EventHandler(On_Overall2Button_Clicked);
_overall2Button.Position = 5;
_overall2Button.HelpContext = 28287;
//Add Softkeys
this.Add( _pilotButton );
this.Add( _mACButton );
this.Add( _dataButton );
this.Add( _preambleButton );
this.Add( _overall1Button );
this.Add( _overall2Button );


			//Set variables used in base class
			this.Name  = this._res.GetString("DisplayChType");
			// The same resource string supplies both the panel's Name and its Title.
			this.Title = this._res.GetString("DisplayChType");


// Grouping the six keys in one list and adding it to OneOfNInfoListCollection gives the base class
// a set of mutually exclusive choices tied to a single parameter.
OneOfNInfoList oneOfNList = new OneOfNInfoList();
oneOfNList.Add( _pilotButton );
oneOfNList.Add( _mACButton );
oneOfNList.Add( _dataButton );
oneOfNList.Add( _preambleButton );
oneOfNList.Add( _overall1Button );
oneOfNList.Add( _overall2Button );
// Uses the same dictionary key as the constructor, spaces included, but fetches it as IParameter;
// if the key is renamed, both places must change together.
oneOfNList.BindParameter = data.SafeGet<IParameter>("RhoCdma1xev_Disp_Diaplay Channel Type");
OneOfNInfoListCollection.Add( oneOfNList );
			
		}


/// <summary>
/// Each handler follows the same pattern: assign one enum member to the parameter, then call
/// Previous to leave this panel.
/// </summary>
private void On_PilotButton_Clicked(object sender, EventArgs e)
{
	_DiaplayChannelType.Value = Enum_RhoCdma1xev_Disp_DiaplayChannelType.Pilot;
	// Previous is called only after the value has been set, so the new selection is already stored
	// when the panel returns.
	this.Previous(); 
}

private void On_MACButton_Clicked(object sender, EventArgs e)
{
	_DiaplayChannelType.Value = Enum_RhoCdma1xev_Disp_DiaplayChannelType.MAC;
	this.Previous(); 
}

private void On_DataButton_Clicked(object sender, EventArgs e)
{
	_DiaplayChannelType.Value = Enum_RhoCdma1xev_Disp_DiaplayChannelType.Data;
	this.Previous(); 
}

private void On_PreambleButton_Clicked(object sender, EventArgs e)
{
	_DiaplayChannelType.Value = Enum_RhoCdma1xev_Disp_DiaplayChannelType.Preamble;
	this.Previous(); 
}

private void On_Overall1Button_Clicked(object sender, EventArgs e)
{
	_DiaplayChannelType.Value = Enum_RhoCdma1xev_Disp_DiaplayChannelType.Overall1;
	this.Previous(); 
}

private void On_Overall2Button_Clicked(object sender, EventArgs e)
{
	_DiaplayChannelType.Value = Enum_RhoCdma1xev_Disp_DiaplayChannelType.Overall2;
	this.Previous(); 
}

	}
}
