/*
 * Builds the "Manual" power-reference panel for multi-standard ACPR and supplies static helpers
 * that turn the current settings into two-line menu readbacks. The panel holds Total Power and PSD
 * entry keys, each tied to one element of a reference array chosen by the "Radio Device"
 * parameter. Only the key that matches "AcpMeasurementType" stays enabled. GetManualReadback and
 * GetPowerRefStrings use the same radio index and arrays, so the readback shows the value the
 * enabled key edits.
 */
using System;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;

using Keysight.SA.Data;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.Acpr
{
    class MsrAcprPowerRefManualPanelInfo : SoftPanelInfo
    {
        private IActiveFunctionSoftKeyInfo _totalPower;
        private IActiveFunctionSoftKeyInfo _psd;

        public MsrAcprPowerRefManualPanelInfo(IDataDictionary data)
            : base(data, null)
        {
            InitializePanel();
        }

        private void InitializePanel()
        {
            _totalPower = SoftKeyInfoFactory.CreateInstance(_totalPower);
            _psd = SoftKeyInfoFactory.CreateInstance(_psd);

            _totalPower.ButtonStyle = ActiveFunctionStyle.Normal;
            _totalPower.Enabled = true;
            _totalPower.HelpContext = 7060;
            _totalPower.KeyState = SoftKeyStates.None;
            _totalPower.LabelText1 = "Total Power";
            _totalPower.UserEnabled = true;

            _psd.ButtonStyle = ActiveFunctionStyle.Normal;
            _psd.Enabled = true;
            _psd.HelpContext = 7061;
            _psd.KeyState = SoftKeyStates.None;
            _psd.LabelText1 = "PSD";
            _psd.UserEnabled = true;

            // The as cast yields null when the key is missing or holds another type. Each array is
            // checked before use, so in that case the matching key gets no SelectedDataParameter.
            var pwrRefArray = _dataDictionary["AcpPowerReferenceArray"] as IAmplitudeParameterArray;
            IEnumParameter<RadioDevice> radio = _dataDictionary.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
            // When "Radio Device" is absent the index falls back to 0. Otherwise the enum value is
            // converted to its integer, e.g. a device with underlying value 1 selects element 1 of
            // both arrays.
            int activeRadio = (int)Convert.ChangeType(radio != null ? radio.Value : 0, typeof(int));
            if (pwrRefArray != null)
            {
                _totalPower.SelectedDataParameter = pwrRefArray[activeRadio];
            }
            var psdArray = _dataDictionary["AcpPsdReferenceArray"] as IDoubleParameterArray;
            if (psdArray != null)
            {
                _psd.SelectedDataParameter = psdArray[activeRadio];
            }

            // Exactly one key ends up enabled. Power disables PSD, and every other measurement
            // type disables Total Power, so a PSD measurement leaves only the PSD key usable.
            var measType = (MeasurementType)_dataDictionary.SafeGet<IEnumParameter>("AcpMeasurementType").Value;
            if (measType == MeasurementType.Power)
            {
                _psd.Enabled = false;
            }
            else
            {
                _totalPower.Enabled = false;
            }

            Add(_totalPower);
            Add(_psd);
            Title = "Manual";
            HelpContext = 7059;
        }

        /// <summary>
        /// Gets the menu readback for manual.
        /// </summary>
        /// <param name="data">The data dictionary.</param>
        /// <returns>a 2-element array containing the readback lines</returns>
        public static string[] GetManualReadback(IDataDictionary data)
        {
            // The first line names the quantity with a trailing comma. The second is the radio's
            // element of the matching array, formatted and followed by "]", e.g. "[Total Power,"
            // then the formatted power with "]".
            string[] readback = new string[2];
            var radioInx = (int)data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device").Value;
            var measChar = (MeasurementType)data.SafeGet<IEnumParameter>("AcpMeasurementType").Value;
            if (measChar == MeasurementType.Power)
            {
                readback[0] = "[Total Power,";
                readback[1] = data.SafeGet<IAmplitudeParameterArray>("AcpPowerReferenceArray")[radioInx].FormattedValue + "]";
            }
            else
            {
                readback[0] = "[PSD,";
                readback[1] = data.SafeGet<IDoubleParameterArray>("AcpPsdReferenceArray")[radioInx].FormattedValue + "]";
            }
            return readback;
        }

        /// <summary>
        /// Get all the local states
        /// </summary>
        public static object[] GetLocalStates(IDataDictionary data)
        {
            // Collects the measurement type and elements 0 and 1 of both reference arrays, five
            // objects in a fixed order, so anything reading the result depends on these positions.
            object[] localStates = new object[5];
            localStates[0] = data.SafeGet<IEnumParameter>("AcpMeasurementType");
            localStates[1] = data.SafeGet<IAmplitudeParameterArray>("AcpPowerReferenceArray")[0];
            localStates[2] = data.SafeGet<IAmplitudeParameterArray>("AcpPowerReferenceArray")[1];
            localStates[3] = data.SafeGet<IDoubleParameterArray>("AcpPsdReferenceArray")[0];
            localStates[4] = data.SafeGet<IDoubleParameterArray>("AcpPsdReferenceArray")[1];
            return localStates;
        }

        /// <summary>
        /// Gets the menu readback for the power reference.
        /// </summary>
        /// <param name="data"></param>
        /// <returns>a 2-element array containing the readback lines</returns>
        public static string[] GetPowerRefStrings(IDataDictionary data)
        {
            string[] readback = new string[2];
            var radioInx = (int)data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device").Value;
            // The power reference type is stored per radio, so the same index picks the type here
            // and, for Index and Manual, the value shown.
            var powerRefTypeParam = data.SafeGet<IEnumParameterArray<PowerRefTypeStateFactory.PowerRefType>>("PowerReferenceType")[radioInx];
            var powerRef = powerRefTypeParam.Value;
            switch (powerRef)
            {
                case PowerRefTypeStateFactory.PowerRefType.LeftAndRight:
                    {
                        readback[0] = "[Left && Right";
                        readback[1] = "Carriers]";
                    }
                    break;
                case PowerRefTypeStateFactory.PowerRefType.MaxCarrier:
                    {
                        readback[0] = "[Max Power";
                        readback[1] = "Carrier]";
                    }
                    break;
                case PowerRefTypeStateFactory.PowerRefType.Index:
                    {
                        readback[0] = "[Carrier Index,";
                        // The Index case shows this radio's carrier index as the second line.
                        readback[1] = data.SafeGet<IIntParameterArray>("CarrierIndex")[radioInx].FormattedValue + "]";
                    }
                    break;
                case PowerRefTypeStateFactory.PowerRefType.Manual:
                    {
                        // Manual repeats the GetManualReadback choice with a "Manual:" prefix,
                        // picking Power or PSD by AcpMeasurementType.
                        var measChar = (MeasurementType)data.SafeGet<IEnumParameter>("AcpMeasurementType").Value;
                        if (measChar == MeasurementType.Power)
                        {
                            readback[0] = "[Manual: Power,";
                            readback[1] = data.SafeGet<IAmplitudeParameterArray>("AcpPowerReferenceArray")[radioInx].FormattedValue + "]";
                        }
                        else
                        {
                            readback[0] = "[Manual: PSD,";
                            readback[1] = data.SafeGet<IDoubleParameterArray>("AcpPsdReferenceArray")[radioInx].FormattedValue + "]";
                        }
                    }
                    break;
                case PowerRefTypeStateFactory.PowerRefType.MaxCarrierInSB:
                    {
                        readback[0] = "[Max Power";
                        readback[1] = "Carrier in SB]";
                    }
                    break;
                case PowerRefTypeStateFactory.PowerRefType.TotalMulticarriers:
                    {
                        readback[0] = "[Total";
                        readback[1] = "Multicarriers]";
                    }
                    break;
                default:
                    {
                        // Any type not listed above yields two empty strings rather than nulls, so
                        // both entries of the returned array are always set.
                        readback[0] = string.Empty;
                        readback[1] = string.Empty;
                    }
                    break;
            }
            return readback;
        }
    }
}
