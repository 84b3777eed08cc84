/*
 * Builds a two-page measurement-setup soft panel for digital video spurious-emission measurement:
 * averaging count and mode, a reference channel-power key, a branch to a range-table panel,
 * measurement type, spur selection, report mode and a preset button. The constructor first
 * extracts activation arguments, then creates every key and configures it from the class's
 * resources. Connecting events binds each key to a named parameter in the data dictionary. A
 * change to the spur count then re-runs UpdateAppearance, which enables the spur key only when
 * that count is non-zero. Disconnecting clears the bindings and removes that handler.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Resources;

using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Keysight.SA.Data;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Layout;
using SA.Licensing;
using Keysight.SA.Data.MeasData;

namespace Agilent.SA.Measurements.SpuriousEmission
{
	/// <summary>
	/// Implements the MeasSetup SoftPanelInfo.
	/// </summary>
	/// <remarks>Uses the converted MeasSetup resx file.</remarks>
	partial class DigitalVideoSpurMeasSetupPanelInfo : SoftPanelInfo
	{
		#region Data

		/// <summary>
		/// Measurement that the preset key resets; when null, the preset click does nothing.
		/// </summary>
		private MeasurementBase _theMeas;
		/// <summary>
		/// Container handed as the sole activation argument to the range-table panel; it is read
		/// once, inside InitializePanel.
		/// </summary>
		private MeasurementViewContainer _viewContainer;

		#endregion

		#region Data

		IActiveFunctionSoftKeyInfo _averageNumber;
		IRotarySoftKeyInfo _averageMode;
		IBranchSoftKeyInfo _rangeTable;
		IRotarySoftKeyInfo _measType;
		IActiveFunctionSoftKeyInfo _spur;
		IRotarySoftKeyInfo _reportMode;
		IGreenSoftKeyInfo _measPreset;
		IActiveFunctionSoftKeyInfo _refChannelPowerForDVBTH;
		#endregion

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="dic">Data Dictionary.</param>
		/// <param name="args">Optional panel activation arguments.</param>
		public DigitalVideoSpurMeasSetupPanelInfo(IDataDictionary dic, object[] args)
			: base(dic, args)
		{
			// Runs before InitializePanel because the range-table branch context captures
			// _viewContainer's value at the moment it is built. Reversing the calls would hand
			// that panel whatever the field held beforehand, which is null for an unset field.
			ExtractArgs(args);
			InitializePanel();
		}

		/// <summary>
		/// Create the softkeys
		/// </summary>
		/// <remarks>
		/// Sets the key properties using a resource class and assigns the Property Page to the 
		/// branch key.
		/// </remarks>
		void InitializePanel()
		{
			// Title, HelpContext and each key's resource-prefixed properties are read through this
			// manager, which is keyed on this class's type.
			ResourceManager resources = new ResourceManager(typeof(DigitalVideoSpurMeasSetupPanelInfo));

			// Each key instance comes from the factory and is assigned back to its field before
			// any property is set; the setters below depend on these fields being filled.
			_averageNumber = SoftKeyInfoFactory.CreateInstance(_averageNumber);
			_averageMode = SoftKeyInfoFactory.CreateInstance(_averageMode);
			_rangeTable = SoftKeyInfoFactory.CreateInstance(_rangeTable);
			_measType = SoftKeyInfoFactory.CreateInstance(_measType);
			_spur = SoftKeyInfoFactory.CreateInstance(_spur);
			_refChannelPowerForDVBTH = SoftKeyInfoFactory.CreateInstance(_refChannelPowerForDVBTH);

			// Resource properties load first, and the explicit settings that follow take effect
			// after them. The On/Off texts give this numeric key a binary half, which
			// ConnectEvents binds to Average State, while the numeric half holds Average Number.
			_averageNumber.SetPropertiesFromResource("AverageNumber_", resources);
			_averageNumber.BinaryLeftText = "On";
			_averageNumber.BinaryRightText = "Off";
			_averageNumber.BinaryVisible = true;
			_averageNumber.ButtonStyle = ActiveFunctionStyle.Numeric;
			_averageNumber.Enabled = true;
			_averageNumber.KeyState = SoftKeyStates.Normal;
			_averageNumber.Name = "_averageNumber";
			_averageNumber.UserEnabled = true;
			_averageNumber.Visible = true;

			_averageMode.SetPropertiesFromResource("AverageMode_", resources);
			// The two rotary entries map labels to enum values; the selected entry follows the
			// Average Mode parameter once ConnectEvents binds it.
			_averageMode.AddElement("Exp", ExpRepeatParameter.ExpRepeat.Exp);
			_averageMode.AddElement("Repeat", ExpRepeatParameter.ExpRepeat.Repeat);
			_averageMode.ButtonStyle = RotaryStyle.Toggle2;
			_averageMode.Enabled = true;
			_averageMode.KeyState = SoftKeyStates.Normal;
			_averageMode.Name = "_averageMode";
			_averageMode.UserEnabled = true;
			_averageMode.Visible = true;

			_rangeTable.SetPropertiesFromResource("RangeTable_", resources);
			// Pressing this key opens RangeTablePanelInfo with _viewContainer as its only
			// argument. The array is built now, so later changes to the field are not seen by the
			// branch.
			_rangeTable.BranchContext = new SoftPanelActivationInfo(typeof(RangeTablePanelInfo), new object[] { _viewContainer });
			_rangeTable.ButtonStyle = BranchStyle.Flat;
			_rangeTable.Enabled = true;
			_rangeTable.KeyState = SoftKeyStates.Normal;
			_rangeTable.Name = "_rangeTable";
			_rangeTable.UserEnabled = true;
			_rangeTable.Visible = true;


			_measType.SetPropertiesFromResource("MeasType_", resources);
			_measType.AddElement("Examine", MeasTypeSelection.Examine);
			_measType.AddElement("Full", MeasTypeSelection.Full);
			_measType.ButtonStyle = RotaryStyle.Toggle2;
			_measType.Enabled = true;
			_measType.KeyState = SoftKeyStates.Normal;
			_measType.Name = "_measType";
			_measType.UserEnabled = true;
			_measType.Visible = true;

			_spur.SetPropertiesFromResource("Spur_", resources);
			_spur.ButtonStyle = ActiveFunctionStyle.Main;
			_spur.Enabled = true;
			_spur.Name = "_spur";
			_spur.UserEnabled = true;
			_spur.Visible = true;

			// The label text is set after the resource load, so it replaces any label the
			// resources supplied.
			_refChannelPowerForDVBTH.SetPropertiesFromResource("RefChannelPowerForDVBTH", resources);
			_refChannelPowerForDVBTH.ButtonStyle = ActiveFunctionStyle.Main;
			_refChannelPowerForDVBTH.LabelText1 = "CH Mean Power";
			_refChannelPowerForDVBTH.Enabled = true;
			_refChannelPowerForDVBTH.KeyState = SoftKeyStates.Normal;
			_refChannelPowerForDVBTH.Name = "_refChannelPowerForDVBTH";
			_refChannelPowerForDVBTH.UserEnabled = true;
			_refChannelPowerForDVBTH.Visible = true;
			// The help id is set directly here rather than from resources.
			_refChannelPowerForDVBTH.HelpContext = 8527; // CH Mean Power for HelpId

			// Add the keys
			Add(_averageNumber);
			// The order of Add calls fixes key positions: six keys fill the first page, and
			// AddPageBreak starts the second.
			Add(_averageMode);
			Add(_refChannelPowerForDVBTH);
			Add(_rangeTable);
			Add(_measType);
			Add(_spur);
			AddPageBreak();

			_reportMode = SoftKeyInfoFactory.CreateInstance(_reportMode);
			_measPreset = SoftKeyInfoFactory.CreateInstance(_measPreset);

			_reportMode.SetPropertiesFromResource("ReportMode_",resources);
			_reportMode.AddElement("All", ReportMode.All);
			_reportMode.AddElement("Limit Test", ReportMode.LimitTest);
			_reportMode.ButtonStyle = RotaryStyle.Toggle2;
			_reportMode.Enabled = true;
			_reportMode.KeyState = SoftKeyStates.Normal;
			_reportMode.Name = "_reportMode";
			_reportMode.UserEnabled = true;
			_reportMode.Visible = true;

			_measPreset.SetPropertiesFromResource("MeasPreset_", resources);
			_measPreset.ButtonStyle = GreenButtonStyle.Flat;
			_measPreset.Click = new EventHandler(OnMeasPresetClick);
			_measPreset.Enabled = true;
			_measPreset.KeyState = SoftKeyStates.Normal;
			_measPreset.LabelText1 = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.MeasPreset;
			_measPreset.Name = "_measPreset";
			_measPreset.UserEnabled = true;
			_measPreset.Visible = true;

			// Blank keys hold positions so that Report Mode lands in the fourth slot and Meas
			// Preset in the sixth slot of the second page.
			AddBlankKey();
			AddBlankKey();
			AddBlankKey();
			Add(_reportMode);
			AddBlankKey();
			Add(_measPreset);

			// PanelInfo global info
			Name = "DigitalVideoSpurMeasSetupPanel";
			Title = resources.GetString("Title");
			// Convert.ToInt32 yields 0 if the resource string is null and throws FormatException
			// if it is not numeric.
			HelpContext = Convert.ToInt32(resources.GetString("HelpContext"));
			// Only the active handler does work: it refreshes the spur key each time the panel
			// gains visible focus.
			ActiveContext = new EventHandler(OnActiveContext);
			InactiveContext = new EventHandler(OnInactiveContext);
		}

		/// <summary>
		/// Connects the data events.
		/// </summary>
		protected override void ConnectEvents()
		{
			base.ConnectEvents();

			// Every lookup uses 'as' with a null check. A parameter that is absent or of another
			// type therefore leaves its key unbound instead of throwing.
			IIntParameter averageCount = _dataDictionary["Average Number"] as IIntParameter;
			if (averageCount != null)
			{
				_averageNumber.SelectedDataParameter = averageCount;
			}

			IBooleanParameter averageState = _dataDictionary["Average State"] as IBooleanParameter;
			if (averageState != null)
			{
				_averageNumber.SelectedBooleanParameter = averageState;
			}

			IEnumParameter averageMode = _dataDictionary["Average Mode"] as IEnumParameter;
			if (averageMode != null)
			{
				_averageMode.SelectedEnumParameter = averageMode;
			}

			IEnumParameter type = _dataDictionary[SpuriousEmissionNameStrings.MeasType] as IEnumParameter;
			if (type != null)
			{
				_measType.SelectedEnumParameter = type;
			}

			IIntParameter spurToMeasure = _dataDictionary[SpuriousEmissionNameStrings.Spur] as IIntParameter;
			if (spurToMeasure != null)
			{
				_spur.SelectedDataParameter = spurToMeasure;
			}

			IEnumParameter mode = _dataDictionary[SpuriousEmissionNameStrings.ReportModeSelection] as IEnumParameter;
			if (mode != null)
			{
				_reportMode.SelectedEnumParameter = mode;
			}

			IAmplitudeParameter channelPower = _dataDictionary[DVBTHSpuriousEmissionNameStrings.CHMeanPowerForDVBTH] as IAmplitudeParameter;
			if (channelPower != null)
			{
				_refChannelPowerForDVBTH.SelectedDataParameter = channelPower;
			}

			// Connect to data objects
			IIntParameter sweepPoints = _dataDictionary[SpuriousEmissionNameStrings.NumberOfSpur] as IIntParameter;
			// This local holds the number-of-spurs parameter. Subscribing keeps the spur key's
			// enabled state current while the panel is connected.
			if (sweepPoints != null)
				sweepPoints.AfterValueChanged += new EventHandler(OnNumberOfSpurChanged);
		}

		/// <summary>
		/// Disconnects the data events.
		/// </summary>
		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();
			// Clearing each binding detaches the keys from the dictionary's parameters once the
			// panel disconnects.
			_averageNumber.SelectedDataParameter = null;
			_averageNumber.SelectedBooleanParameter = null;

			_averageMode.SelectedEnumParameter = null;

			_measType.SelectedEnumParameter = null;

			_spur.SelectedDataParameter = null;

			_reportMode.SelectedEnumParameter = null;

			// Disconnect from data objects
			IIntParameter sweepPoints = _dataDictionary[SpuriousEmissionNameStrings.NumberOfSpur] as IIntParameter;
			// Removal with a fresh delegate works because delegates over the same target and
			// method compare equal, so this undoes the subscription made in ConnectEvents.
			if (sweepPoints != null)
				sweepPoints.AfterValueChanged -= new EventHandler(OnNumberOfSpurChanged);
		}

		#region Handlers
		/// <summary>
		/// Called when the panel receives Visible focus
		/// </summary>
		/// <param name="sender">Object raising the event.</param>
		/// <param name="e">Event arguments.</param>
		private void OnActiveContext(object sender, EventArgs e)
		{
			UpdateAppearance();
		}

		/// <summary>
		/// Called when the panel loses Visible focus
		/// </summary>
		/// <param name="sender">Object raising the event.</param>
		/// <param name="e">Event arguments.</param>
		/// <remarks>
		/// This panel requires no action on inactive.
		/// </remarks>
		void OnInactiveContext(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Called when Number of spur changes
		/// </summary>
		/// <param name="sender">Object raising the event.</param>
		/// <param name="e">Event arguments.</param>
		private void OnNumberOfSpurChanged(object sender, EventArgs e)
		{
			UpdateAppearance(); 
		}

		/// <summary>
		/// Called when meas preset key is clicked
		/// </summary>
		/// <param name="sender">Object raising the event.</param>
		/// <param name="e">Event arguments.</param>
		private void OnMeasPresetClick(object sender, EventArgs e)
		{
			// The guard makes the click a no-op when no measurement is held.
			if (_theMeas != null)
				_theMeas.Preset();
		}
		#endregion

		#region helpers
		/// <summary>
		/// Update appearance of the panels
		/// </summary>		
		private void UpdateAppearance()
		{
			IIntParameter sweepPoints = _dataDictionary[SpuriousEmissionNameStrings.NumberOfSpur] as IIntParameter;
			if (sweepPoints != null)
			{
				// Example: a spur count of 0 disables the spur key, while a count of 3 enables it.
				// If the parameter is missing, the key's enabled state is left as it was.
				if (sweepPoints.Value == 0)
				{
					_spur.Enabled = false;
				}
				else
				{
					_spur.Enabled = true;
				}
			}
		} 
		#endregion
	}
}
