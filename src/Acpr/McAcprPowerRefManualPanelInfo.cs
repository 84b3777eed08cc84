/*
 * Builds the manual power-reference soft panel and supplies static helpers that format
 * power-reference readback text from the data dictionary. The panel creates a total-power key and
 * a PSD key. It binds each key to the entry of its reference array chosen by the current radio
 * device, then disables whichever key does not match the ACP measurement type. The static helpers
 * read the same dictionary entries: radio device, measurement type, reference type and the power
 * and PSD reference arrays. Each returns a two-element string array whose first part opens a
 * bracket and whose second part closes it, so the text can fill two readback lines.
 */
using System;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;
using Agilent.SA.Types;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.PowerRefTypeStateFactory;


namespace Agilent.SA.Measurements.Acpr
{
	internal class McAcprPowerRefManualPanelInfo : SoftPanelInfo
	{

	#region Fields

		/// <summary>
		/// Total-power key, bound to the amplitude reference for the active radio device and left
		/// enabled only when the measurement type is total power.
		/// </summary>
		private IActiveFunctionSoftKeyInfo _totalPower;
		private IActiveFunctionSoftKeyInfo _psd;


	#endregion


	#region Constructors

		/// <summary>
		/// No extra arguments are passed to the base, and the whole key layout is built here in the
		/// constructor.
		/// </summary>
		public McAcprPowerRefManualPanelInfo(
			IDataDictionary data)
			: base(data, null)
		{
			InitializePanel();
		}

	#endregion


	#region Methods

		private void InitializePanel()
		{
			_totalPower = SoftKeyInfoFactory.CreateInstance(_totalPower);
			_psd = SoftKeyInfoFactory.CreateInstance(_psd);

			_totalPower.ButtonStyle = ActiveFunctionStyle.Momentary;
			_totalPower.Enabled = true;
			_totalPower.HelpContext = 7060;
			_totalPower.KeyState = SoftKeyStates.Normal;
			_totalPower.LabelText1 = SoftpanelResources.TotalPower;
			_totalPower.UserEnabled = true;

			_psd.ButtonStyle = ActiveFunctionStyle.Momentary;
			_psd.Enabled = true;
			_psd.HelpContext = 7061;
			_psd.KeyState = SoftKeyStates.Normal;
			_psd.LabelText1 = SoftpanelResources.Psd;
			_psd.UserEnabled = true;

			// Radio device selects which entry of each reference array is used; when the parameter
			// is absent the index falls back to 0, the first entry.
			IEnumParameter<RadioDevice> rad = _dataDictionary.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
			int radDev = (rad == null)? 0: (int) rad.Value;
			IAmplitudeParameterArray powerRef = _dataDictionary["AcpPowerReferenceArray"] as IAmplitudeParameterArray;
			if (powerRef != null)
			{
				_totalPower.SelectedDataParameter = powerRef[radDev];
			}
			IDoubleParameterArray psdRef = _dataDictionary["AcpPsdReferenceArray"] as IDoubleParameterArray;
			if (psdRef != null)
			{
				_psd.SelectedDataParameter = psdRef[radDev];
			}

			// Exactly one of the two keys stays enabled: total power disables the PSD key, and any
			// other measurement type disables the total-power key.
			IEnumParameter mType = _dataDictionary.SafeGet("AcpMeasurementType") as IEnumParameter; 
			MeasurementType measType = (MeasurementType) mType.Value; 
			if (measType == MeasurementType.TotalPower ) 
			{
				_psd.Enabled = false;
			}
			else 
			{
				_totalPower.Enabled = false;
			}

			// Keys are added in this order, total power before PSD.
			Add(_totalPower);
			Add(_psd);

			Title = SoftpanelResources.Manual;
			HelpContext = 7059;
		}


		/// <summary>
		/// Chooses total power or PSD from the measurement type and indexes the matching reference
		/// array by the radio device value. With total power selected, element 0 is "[" plus the
		/// total-power label plus "," and element 1 is the formatted value plus "]".
		/// </summary>
		public static string[] GetManualReadback(IDataDictionary data)
		{
			// Returns a string that contains power/PSD + current power/PSD reference value string "[Ref Power,-30.0 dBm]"
			string[] readback = new string[2];
			IEnumParameter<RadioDevice> rad = data.SafeGet <IEnumParameter<RadioDevice>>("Radio Device");
			int radDev = (int)rad.Value;

			IEnumParameter mType = data.SafeGet("AcpMeasurementType") as IEnumParameter; 
			MeasurementType measType = (MeasurementType)mType.Value; 
			if (measType == MeasurementType.TotalPower ) 
			{
				readback[0] = "[" + SoftpanelResources.TotalPower + ",";
				IAmplitudeParameterArray powerRef = data.SafeGet("AcpPowerReferenceArray") as IAmplitudeParameterArray;
				readback[1] = powerRef[radDev].FormattedValue + "]";
			}
			else 
			{
				readback[0] = "[" + SoftpanelResources.Psd + ",";
				IDoubleParameterArray psdRef = data.SafeGet("AcpPsdReferenceArray") as IDoubleParameterArray;
				readback[1] = psdRef[radDev].FormattedValue + "]";
			}
				return readback;
		}

		/// <summary>
		/// Fills five fixed slots: the measurement type, then power references for entries 0 and 1,
		/// then PSD references for entries 0 and 1. Both array entries are read regardless of the
		/// current radio device.
		/// </summary>
		public static object[] GetLocalStates(IDataDictionary data)
		{
			// Returns an array of the local parameters
			object[] states = new object[5];
			IEnumParameter measType = data.SafeGet("AcpMeasurementType") as IEnumParameter;
			states[0] = measType;
			states[1] = (data.SafeGet("AcpPowerReferenceArray") as IAmplitudeParameterArray)[0];
			states[2] = (data.SafeGet("AcpPowerReferenceArray") as IAmplitudeParameterArray)[1];
			states[3] = (data.SafeGet("AcpPsdReferenceArray") as IDoubleParameterArray)[0];
			states[4] = (data.SafeGet("AcpPsdReferenceArray") as IDoubleParameterArray)[1];
			return states;
		}

		/// <summary>
		/// Picks the description by the active device's power reference type, giving each case a
		/// bracket-opening first line and a bracket-closing second line.
		/// </summary>
		public static string[] GetPowerRefStrings(IDataDictionary data)
		{
			// Returns a string that contains power/PSD + reference type + reference value string "[Ref Power,-30.0 dBm]", "[Ref peak carrier, Carrier 1]" or "[Ref peak carrier,Adjacent Carrier]"
			// (box1 description, box2 description)
			string[] readback = new string[2];

			IEnumParameter<RadioDevice> rad = data.SafeGet <IEnumParameter<RadioDevice>>("Radio Device");
			int radDev = (int)rad.Value;

			// The reference type is stored per radio device, so only the active device's entry
			// decides which description is built.
			IEnumParameter<PowerRefType> powerRefType = ( data.SafeGet("PowerReferenceType") as IEnumParameterArray<PowerRefType> )[radDev];
			PowerRefType type = powerRefType.Value;
			switch (type)
			{
				case PowerRefType.CompositeSweptMax:
					// Yields a first line of "[" then the left label, a literal " && ", and the
					// right label; the second line closes the bracket after the carriers text.
					readback[0] = "[" + SoftpanelResources.Left + " && " + SoftpanelResources.Right;
					readback[1] = SoftpanelResources.Carriers + "]";
					break;

				case PowerRefType.PeakCarrier:
					readback[0] = "[" + SoftpanelResources.Max + SoftpanelResources.Power;
					readback[1] = SoftpanelResources.Carrier + "]";
					break;

				case PowerRefType.SelectedCarrier:
					readback[0] = "[" + Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.LteAdvResources.CarrierIndex + ",";
					// The selected carrier's index is also read per radio device and shown in its
					// formatted form.
					IIntParameter carrierIndex = (data.SafeGet("CarrierIndex") as IIntParameterArray)[radDev];
					readback[1] = carrierIndex.FormattedValue + "]";
					break;

				// A manual reference reuses the measurement type choice: total power reads the
				// amplitude array, otherwise the PSD array, both at the radio device index.
				case PowerRefType.ManualState:
					// power/psd, manual value
					IEnumParameter measType = data.SafeGet("AcpMeasurementType") as IEnumParameter;
					MeasurementType measurementType = (MeasurementType)measType.Value;
					if (measurementType == MeasurementType.TotalPower)
					{
						readback[0] = "[" + SoftpanelResources.Manual + " " + SoftpanelResources.Power + ",";
						IAmplitudeParameter powerRef = (data.SafeGet("AcpPowerReferenceArray") as IAmplitudeParameterArray)[radDev];
						readback[1] = powerRef.FormattedValue + "]";
					}
					else
					{
						readback[0] = "[" + SoftpanelResources.Manual + " " + SoftpanelResources.Psd + ",";
						IDoubleParameter psdRef = (data.SafeGet("AcpPsdReferenceArray") as IDoubleParameterArray)[radDev];
						readback[1] = psdRef.FormattedValue + "]";
					}
					break;

				case PowerRefType.KeyedPeakCarrier:
					// keyed peak carrier/Any Carrier
					readback[0] = "[" + SoftpanelResources.Max + SoftpanelResources.Power;
					readback[1] = Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.LteAdvResources.CarrierInSB + "]";
					break;

				case PowerRefType.AggregatedCarriers:
					readback[0] = "[" + Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.LteAdvResources.Aggregated;
					readback[1] = Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.LteAdvResources.Channel + 
					              " " + SoftpanelResources.BW + "]"; 
					break;

				// Any reference type not listed yields two empty strings, so both readback lines
				// end up blank.
				default:
					readback[0] = String.Empty;
					readback[1] = String.Empty;
					break;
			}
			return readback;
		}

	#endregion


	}
}
