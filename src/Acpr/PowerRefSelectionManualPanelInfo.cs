/*
 * Builds the manual power-reference softpanel and supplies static helpers that other code uses for
 * readback, print and change tracking. The constructor binds two active-function keys to the
 * elements of the "AcpPowerReferenceArray" and "AcpPsdReferenceArray" arrays picked by the "Radio
 * Device" value, then enables only the key that matches the measurement type. The static methods
 * read the same arrays by the same device index and either format them as bracketed two-line text
 * or return the parameters for change tracking.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Common;
using System;

namespace Agilent.SA.Measurements.Acpr {
    /// <summary>
    /// ACP Manual Power Ref softpanel info class.
    /// </summary>
    internal class PowerRefSelectionManualPanelInfo : SoftPanelInfo {
        private IActiveFunctionSoftKeyInfo _totalPower;
        private IActiveFunctionSoftKeyInfo _psd;
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data"></param>
        public PowerRefSelectionManualPanelInfo(IDataDictionary data)
            : base(data, (object[])null) {
                InitializePanel();                
             }

        private void InitializePanel() {
            _totalPower = SoftKeyInfoFactory.CreateInstance(_totalPower);
            _psd = SoftKeyInfoFactory.CreateInstance(_psd);

            _totalPower.ButtonStyle = ActiveFunctionStyle.StackedText;
            _totalPower.Enabled = true;
            _totalPower.HelpContext = 7141;
            _totalPower.KeyState = SoftKeyStates.Normal;
            _totalPower.LabelText1 = SoftpanelResources.TotalPower;
            _totalPower.UserEnabled = true;

            _psd.ButtonStyle = ActiveFunctionStyle.StackedText;
            _psd.Enabled = true;
            _psd.HelpContext = 7141;
            _psd.KeyState = SoftKeyStates.Normal;
            _psd.LabelText1 = SoftpanelResources.Psd;
            _psd.UserEnabled = true;

            IEnumParameter<RadioDevice> selDevice = _dataDictionary.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
            // The device enum value, cast to int, is the index into both reference arrays. If
            // "Radio Device" is missing, index 0 is used so the keys can still be bound.
            int selectedDeviceIndex = selDevice == null ? 0 : (int)selDevice.Value;

            // The `as` cast gives null when the entry is not an amplitude array, and the null
            // check then leaves the key without a bound parameter.
            IAmplitudeParameterArray totalPower = _dataDictionary["AcpPowerReferenceArray"] as IAmplitudeParameterArray;
            if (totalPower != null) {
                _totalPower.SelectedDataParameter = totalPower[selectedDeviceIndex] as IParameter;
            }

            IDoubleParameterArray psd = _dataDictionary["AcpPsdReferenceArray"] as IDoubleParameterArray;
            if (psd != null) {
                _psd.SelectedDataParameter = psd[selectedDeviceIndex] as IParameter;
            }


            // Only one key stays editable. The Power measurement type disables PSD, and any other
            // type disables Total Power. Both keys are still added to the panel. Unlike the device
            // lookup, the measurement-type parameter has no null fallback.
            MeasurementType measType = (MeasurementType)_dataDictionary.SafeGet<IEnumParameter>("AcpMeasurementType").Value;
            if (measType == MeasurementType.Power) _psd.Enabled = false;
            else _totalPower.Enabled = false;

            Add(_totalPower);
            Add(_psd);

            Title = SoftpanelResources.Manual;
            HelpContext = 7141;
            
        }

        /// <summary>
        /// Returns the current manual setting for use by the Power Ref Type softkey readback.
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static string[] GetManualReadback(IDataDictionary data) {
            // The two entries form one bracketed readback. For example, a Power measurement gives
            // "[" + TotalPower label + "," on the first line and the formatted value + "]" on the
            // second. The device index is read without the null fallback that InitializePanel
            // uses.
            string[] retVal = new string[2]; // 2 readback lines.
            int selectedDeviceIndex = (int)data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device").Value;
            MeasurementType measType = (MeasurementType)data.SafeGet<IEnumParameter>("AcpMeasurementType").Value;
            if (measType == MeasurementType.Power) {
                retVal[0] = "[" + SoftpanelResources.TotalPower + ",";
                var param = data.SafeGet<IAmplitudeParameterArray>("AcpPowerReferenceArray")[selectedDeviceIndex];
                retVal[1] = param.FormattedValue + "]";
            }
            else {
                retVal[0] = "[" + SoftpanelResources.Psd + ",";
                var param = data.SafeGet<IDoubleParameterArray>("AcpPsdReferenceArray")[selectedDeviceIndex];
                retVal[1] = param.FormattedValue + "]";
            }
            return retVal;
        }

        /// <summary>
        /// Returns an array of objects used for tracking measurement changes related to Power Ref.
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static object[] GetLocalStates(IDataDictionary data) {
            // Holds the measurement type and then elements 0 and 1 of each reference array, using
            // fixed indexes rather than the selected device. This lets a change for either device
            // be noticed. Both arrays must have at least two elements.
            object[] retVal = new object[5];
            retVal[0] = data.SafeGet<IEnumParameter>("AcpMeasurementType");
            retVal[1] = data.SafeGet<IAmplitudeParameterArray>("AcpPowerReferenceArray")[0];
            retVal[2] = data.SafeGet<IAmplitudeParameterArray>("AcpPowerReferenceArray")[1];
            retVal[3] = data.SafeGet<IDoubleParameterArray>("AcpPsdReferenceArray")[0];
            retVal[4] = data.SafeGet<IDoubleParameterArray>("AcpPsdReferenceArray")[1];
            return retVal;
        }

        /// <summary>
        /// Returns the current Power Ref settings as strings for print
        /// </summary>
        /// <param name="data"> </param>
        /// <returns></returns>
        public static string[] GetPowerRefStrings(IDataDictionary data) {
            string[] retVal = new string[2]; // 2 readback lines.
            int selectedDeviceIndex = (int)data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device").Value;
            // Reads the power reference type for the selected device, using the same device index
            // that selects the value arrays below.
            IEnumParameter<PowerRefTypeStateFactory.PowerRefType> powerRefType = data.SafeGet<IEnumParameterArray<PowerRefTypeStateFactory.PowerRefType>>("PowerReferenceType")[selectedDeviceIndex];
            // A type value outside the three handled cases leaves both entries null.
            switch (powerRefType.Value) {
                case PowerRefTypeStateFactory.PowerRefType.Carrier:
                    retVal[0] = "[Ref Carrier,";
                    var carr = data.SafeGet<IIntParameterArray>("AcpReferenceCarrierArray")[selectedDeviceIndex];
                    retVal[1] = carr.FormattedValue + "]";
                    break;
                case PowerRefTypeStateFactory.PowerRefType.Manual:
                    // The manual case follows the measurement type, as GetManualReadback does, but
                    // adds the "Manual" label to the first line.
                    MeasurementType measType = (MeasurementType)data.SafeGet<IEnumParameter>("AcpMeasurementType").Value;
                    if (measType == MeasurementType.Power) {
                        retVal[0] = "["+ SoftpanelResources.Manual + " " + SoftpanelResources.Power + ",";
                        var param = data.SafeGet<IAmplitudeParameterArray>("AcpPowerReferenceArray")[selectedDeviceIndex];
                        retVal[1] = param.FormattedValue + "]";
                    }
                    else {
                        retVal[0] = "[" + SoftpanelResources.Manual + " "+ SoftpanelResources.Psd + ",";
                        var param = data.SafeGet<IDoubleParameterArray>("AcpPsdReferenceArray")[selectedDeviceIndex];
                        retVal[1] = param.FormattedValue + "]";
                    }
                    break;
                case PowerRefTypeStateFactory.PowerRefType.Multicarriers:
                    // Multicarriers reads no parameter, so both lines are fixed text.
                    retVal[0] = "[Total";
                    retVal[1] = "Multicarriers]";
                    break;
            }      
            return retVal;
        }

    }
}
