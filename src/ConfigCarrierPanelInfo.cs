/*
 * Builds the carrier configuration panel: a carrier selector key with a Couple/Man toggle, a
 * Yes/No power-present rotary key and a carrier interval key. Each per-carrier setting lives in a
 * parameter array. The panel rebinds the keys to the array elements of the selected carrier
 * whenever the selected carrier or the carrier count parameter changes. ConnectEvents subscribes
 * to both, binds the carrier key to the selected-carrier parameter and then calls UpdatePanel,
 * which posts its work to the parent control and passes a zero-based index to SetupPanelWithBS.
 * DisconnectEvents removes the handlers and clears every key's binding.
 */
using System;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Plugin.CommonMeasurements;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements
{
	using IDataObject = Keysight.SA.Data.IDataObject;
	using YesNoType = Agilent.SA.Measurements.Acpr.YesNoType;
	internal class ConfigCarrierPanelInfo : SoftPanelInfo
	{
		private IActiveFunctionSoftKeyInfo _carrier;
		private IRotarySoftKeyInfo _carrierPowerPresent;
		private IActiveFunctionSoftKeyInfo _carrierInterval;

		public ConfigCarrierPanelInfo(IDataDictionary dic, object[] args): base(dic, args)
		{
			InitializePanel();
		}

		private void InitializePanel()
		{
			_carrier = SoftKeyInfoFactory.CreateInstance(_carrier);
			_carrierPowerPresent = SoftKeyInfoFactory.CreateInstance(_carrierPowerPresent);
			_carrierInterval = SoftKeyInfoFactory.CreateInstance(_carrierInterval);

			// carrier
			_carrier.BinaryLeftText = SoftpanelResources.Couple;
			_carrier.BinaryRightText = SoftpanelResources.Man;
			_carrier.BinaryVisible = true;
			// PrimaryWithBinary adds the Couple/Man choice to the key; SetupPanelWithBS binds it
			// to the selected carrier's coupling flag.
			_carrier.ButtonStyle = ActiveFunctionStyle.PrimaryWithBinary;
			_carrier.Enabled = true;
			_carrier.HelpContext = (int)GsmScpiHelp.ConfigInputSelectedCarrier;
			_carrier.KeyState = SoftKeyStates.None;
			_carrier.LabelText1 = SoftpanelResources.SelectCarrier;
			_carrier.Name = "_carrier";
			_carrier.Position = 0;
			_carrier.UserEnabled = true;
			_carrier.Visible = true;

			// carrierPowerPresent
			_carrierPowerPresent.SetMultilineLabels(SoftpanelResources.GsmCarrierPwrPresentTitle);
			// The element values are YesNoType members, matched against the per-carrier enum
			// parameter bound in SetupPanelWithBS.
			_carrierPowerPresent.AddElement(EnumUtils.GetGuiName(YesNoType.Yes), YesNoType.Yes);
			_carrierPowerPresent.AddElement(EnumUtils.GetGuiName(YesNoType.No), YesNoType.No);
			_carrierPowerPresent.Enabled = true;
			_carrierPowerPresent.HelpContext = (int)GsmScpiHelp.ConfigInputNumOfCarriersPowerPresence;
			_carrierPowerPresent.KeyState = SoftKeyStates.None;
			_carrierPowerPresent.Name = "_carrierPowerPresent";
			_carrierPowerPresent.Position = 1;
			_carrierPowerPresent.UserEnabled = true;
			_carrierPowerPresent.Visible = true;

			// carrierInterval
			_carrierInterval.ButtonStyle = ActiveFunctionStyle.Primary;
			_carrierInterval.Enabled = true;
			_carrierInterval.HelpContext = (int)GsmScpiHelp.ConfigInputCarrierInterval;
			_carrierInterval.KeyState = SoftKeyStates.None;
			_carrierInterval.LabelText1 = SoftpanelResources.CarrierInterval;
			_carrierInterval.Name = "_carrierInterval";
			_carrierInterval.Position = 2;
			_carrierInterval.SupplementalText = "(" + SoftpanelResources.FreqIntvlToNext + ")";
			_carrierInterval.UserEnabled = true;
			_carrierInterval.Visible = true;

			// then the main panel itself..
			this.Add(_carrier);
			this.Add(_carrierPowerPresent);
			this.Add(_carrierInterval);
			this.Name = "ConfigCarrierPanel";
			this.Title = SoftpanelResources.Carrier;
			this.HelpContext = (int)GsmScpiHelp.ConfigInputCarrierMenu;
		}
		
		protected override void ConnectEvents()
		{
			base.ConnectEvents();
			
			// A missing parameter leaves its handler unattached. The carrier key is bound only
			// when the selected-carrier parameter exists.
			IIntParameter numCarriers = _dataDictionary.SafeGet(MeasurementParameterNames.NumOfCarriers) as IIntParameter;
			if (numCarriers != null)
				((IDataObject)numCarriers).AfterValueChanged += new EventHandler(UpdatePanel);

			IIntParameter selectedCarr = _dataDictionary.SafeGet(GsmInputParameterNames.SelectedCarrier) as IIntParameter;
			if (selectedCarr != null)
			{
				((IDataObject)selectedCarr).AfterValueChanged += new EventHandler(UpdatePanel);
				_carrier.SelectedDataParameter = (IParameter)selectedCarr;
			}

			// The immediate call binds the current carrier's array elements before any value
			// changes.
			UpdatePanel(this, null);
		}

		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();

			IIntParameter numCarriers = _dataDictionary.SafeGet(MeasurementParameterNames.NumOfCarriers) as IIntParameter;
			if (numCarriers != null)
				((IDataObject)numCarriers).AfterValueChanged -= new EventHandler(UpdatePanel);

			IIntParameter selectedCarr = _dataDictionary.SafeGet(GsmInputParameterNames.SelectedCarrier) as IIntParameter;
			if (selectedCarr != null)
			{
				((IDataObject)selectedCarr).AfterValueChanged -= new EventHandler(UpdatePanel);
			}

			// disconnect from the parameter
			_carrier.SelectedDataParameter = null;
			// The power-present and interval keys are bound only in SetupPanelWithBS. They are
			// still cleared here so that no key keeps a parameter after disconnect.
			_carrierPowerPresent.SelectedEnumParameter = null;
			_carrierInterval.SelectedDataParameter = null;
		}
		
		private void UpdatePanel(object sender, EventArgs e)
		{
			MethodInvoker theInvoker = delegate
			{
				IIntParameter selectedCarr = _dataDictionary.SafeGet(GsmInputParameterNames.SelectedCarrier) as IIntParameter;
				if (selectedCarr != null)
				{
					// The selected carrier is one-based: carrier 1 gives index 0 and carrier 3
					// gives index 2.
					int parmIndex = (selectedCarr.Value) - 1;

					// For the first carrier the coupling toggle is forced off and hidden. For any
					// other carrier it is set on and shown, every time UpdatePanel runs.
					if (parmIndex == 0)
					{
						// Turn off BinaryToggle if on, and disable toggle!
						_carrier.BinaryToggle = false;
						_carrier.BinaryVisible = false;
					}
					else
					{
						_carrier.BinaryToggle = true;
						_carrier.BinaryVisible = true;
					}
					SetupPanelWithBS(parmIndex);
				}
			};
			ControlsHelper.SafeBeginInvoke(this.ParentControl, theInvoker);
		}

		private void SetupPanelWithBS(int index)
		{
			// Only allow Power Presence and Interval if NumCarrier is greater than 1
			IIntParameter Key = _dataDictionary.SafeGet(GsmInputParameterNames.NumOfCarriers) as IIntParameter;
			if (Key != null)
			{
				// Exactly one carrier disables the power-present and interval keys. Any other
				// value, zero included, enables them.
				if (Key.Value != 1)
				{
					_carrierPowerPresent.Enabled = true;
					_carrierInterval.Enabled = true;
				}
				else
				{
					_carrierPowerPresent.Enabled = false;
					_carrierInterval.Enabled = false;
				}
			}

			IBooleanParameterArray parmsCarrierCouplingArray = _dataDictionary.SafeGet(GsmInputParameterNames.CarrierCouplingArray) as IBooleanParameterArray;
			if (parmsCarrierCouplingArray != null)
				this._carrier.SelectedBooleanParameter = parmsCarrierCouplingArray[index];

			IEnumParameterArray parmsCarrierPwrPresent = _dataDictionary.SafeGet(GsmInputParameterNames.CarrierPwrPresentArray) as IEnumParameterArray;
			if (parmsCarrierPwrPresent != null)
				this._carrierPowerPresent.SelectedEnumParameter = parmsCarrierPwrPresent[index];

			IFrequencyParameterArray parmsCarrierInterval = _dataDictionary.SafeGet(GsmInputParameterNames.CarrierIntervalArray) as IFrequencyParameterArray;
			if (parmsCarrierInterval != null && Key != null)
			{
				// With 4 carriers, indices 0 to 2 bind their own interval element. Index 3 or
				// higher binds element 3 and disables the key. With 1 carrier, index 0 binds
				// element 0 and the key is disabled.
				if (index >= (Key.Value - 1))
				{
					// the index is at or beyond the last carrier: use the last one and disable the key
					this._carrierInterval.SelectedDataParameter = parmsCarrierInterval[Key.Value - 1];
					this._carrierInterval.Enabled = false;
				}
				else
				{   // ..else, current is ok
					this._carrierInterval.SelectedDataParameter = parmsCarrierInterval[index];
				}
			}
			
			// Makes the carrier key the active function after every rebinding.
			this.ActiveFunction = this._carrier;
		}
	}
}
