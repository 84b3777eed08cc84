/*
 * Builds the "Manual" power-reference soft panel and provides static helpers that turn reference
 * settings in a data dictionary into two-line readback text. The panel has three active-function
 * keys, bound to the total-power, PSD and spectrum-peak reference amplitudes. All three start
 * disabled, and only the key matching the MeasType value at build time is enabled.
 * GetManualReadback, GetLocalStates and GetPowerRefStrings read the same dictionary entries and
 * are called through the type rather than an instance; MsrSemRefChannelPanelInfo reaches
 * GetLocalStates this way through a static-member wrapper.
 */
using System;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.ApplicationConst;
using Agilent.SA.Common;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Instruments;
using Agilent.SA.MAC.Sem;
using Agilent.SA.Measurements;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Sem
{
    internal class MsrSemPowerRefManualPanelInfo : SoftPanelInfo
    {
        IActiveFunctionSoftKeyInfo _totalPower;
        IActiveFunctionSoftKeyInfo _psd;
        IActiveFunctionSoftKeyInfo _spectrum;

        public MsrSemPowerRefManualPanelInfo(IDataDictionary data) : base(data, null)
        {
            // The panel is built completely in the constructor, so it is ready as soon as it
            // exists.
            InitializePanel();
        }

        private void InitializePanel()
        {
            _totalPower = SoftKeyInfoFactory.CreateInstance(_totalPower);
            _psd = SoftKeyInfoFactory.CreateInstance(_psd);
            _spectrum = SoftKeyInfoFactory.CreateInstance(_spectrum);
            
            this._totalPower.ButtonStyle = ActiveFunctionStyle.Normal;
            // Each key starts disabled; the switch below re-enables only the one that matches the
            // current reference type.
            this._totalPower.Enabled = false;
            this._totalPower.HelpContext = 9048;
            this._totalPower.KeyState = SoftKeyStates.Up;
            this._totalPower.LabelText1 = "Total Power";
            this._totalPower.UserEnabled = true;

            this._psd.ButtonStyle = ActiveFunctionStyle.Normal;
            this._psd.Enabled = false;
            this._psd.HelpContext = 9049;
            this._psd.KeyState = SoftKeyStates.Up;
            this._psd.LabelText1 = "PSD";
            this._psd.UserEnabled = true;

            this._spectrum.ButtonStyle = ActiveFunctionStyle.Normal;
            this._spectrum.Enabled = false;
            this._spectrum.HelpContext = 9067;
            this._spectrum.KeyState = SoftKeyStates.Up;
            this._spectrum.LabelText1 = "Spectrum Peak";
            this._spectrum.UserEnabled = true;

            // Each key edits its own amplitude parameter, so changing the active key never changes
            // the other two reference values.
            this._totalPower.SelectedDataParameter = _dataDictionary.SafeGet<IAmplitudeParameter>("PowerReference");
            this._psd.SelectedDataParameter = _dataDictionary.SafeGet<IAmplitudeParameter>("PSDReference");
            this._spectrum.SelectedDataParameter = _dataDictionary.SafeGet<IAmplitudeParameter>("PeakReference");

            // MeasType is read once, when the panel is built. Any value other than the three cases
            // below leaves all three keys disabled.
            switch((RefType)_dataDictionary.SafeGet<IEnumParameter>("MeasType").Value)
            {
                case RefType.TotalPower:
                    _totalPower.Enabled = true;
                    break;

                case RefType.PSD:
                    _psd.Enabled = true;
                    break;

                case RefType.SpectrumPeak:
                    _spectrum.Enabled = true;
                    break;
            }

            // The order of these adds sets the order of the keys on the panel.
            Add(_totalPower);
            Add(_psd);
            Add(_spectrum);

            Title = "Manual";
            HelpContext = 9045;
        }

        /// <summary>
        /// The function to return manual reference readback text.
        /// </summary>
        /// <param name="data">data dictionary.</param>
        /// <returns>A array which contains two readback texts.</returns>
        public static string[] GetManualReadback(IDataDictionary data)
        {
            // This switch has no default branch, so if MeasType matches none of its cases both
            // slots stay null.
            string[] strings = new string[2];

            // For example, if MeasType is PSD and the PSD reference formats as "X", the result is
            // ["[PSD,", "X]"]. The bracket opens in the first slot and closes in the second.
            RefType paraValue = (RefType)data.SafeGet<IEnumParameter>("MeasType").Value;

            switch (paraValue)
            {
                case RefType.TotalPower:
                    strings[0] = "[Total Power,";
                    IAmplitudeParameter refPower = data.SafeGet<IAmplitudeParameter>("PowerReference");
                    strings[1] = refPower.FormattedValue + "]";
                    break;

                case RefType.PSD:
                    strings[0] = "[PSD,";
                    IAmplitudeParameter refPsd = data.SafeGet<IAmplitudeParameter>("PSDReference");
                    strings[1] = refPsd.FormattedValue + "]";
                    break;

                case RefType.SpectrumPeak:
                    strings[0] = "[Spectrum Pk,";
                    IAmplitudeParameter refSpec = data.SafeGet<IAmplitudeParameter>("PeakReference");
                    strings[1] = refSpec.FormattedValue + "]";
                    break;
            }

            return strings;
        }

        /// <summary>
        /// Version states array structure.
        /// </summary>
        /// <param name="data">data dictionary.</param>
        /// <returns>A object array contains local states.</returns>
        public static object[] GetLocalStates(IDataDictionary data)
        {
            // These entries are the parameters that the manual reference text depends on.
            // MsrSemRefChannelPanelInfo subscribes its power-reference key update to
            // AfterValueChanged on each of these five entries.
            return new object[]
            { 
                data.SafeGet<IEnumParameter>("MeasType"), 
                data.SafeGet<IEnumParameter>("PowerReferenceType"),
                data.SafeGet<IAmplitudeParameter>("PowerReference"),
                data.SafeGet<IAmplitudeParameter>("PSDReference"),
                data.SafeGet<IAmplitudeParameter>("PeakReference")
            };
        }
        
        public static string[] GetPowerRefStrings(IDataDictionary data)
        {
            // Slot 0 holds the first readback line and slot 1 the second. The bracket opened in
            // slot 0 is closed in slot 1, except for RFBandwidth, which fits on one line.
            string[] measStrings = new string[2];

            IEnumParameter enumPara = data.SafeGet<IEnumParameter>("PowerReferenceType");
            PowerRefTypeStateFactory.PowerRefType type = (PowerRefTypeStateFactory.PowerRefType)enumPara.Value;

            switch (type)
            {
                case PowerRefTypeStateFactory.PowerRefType.LeftAndRightCarriers:
                    measStrings[0] = "[Left && Right";
                    measStrings[1] = "Carriers]";
                    break;

                case PowerRefTypeStateFactory.PowerRefType.MaxPowerCarrier:
                    measStrings[0] = "[Max Power";
                    measStrings[1] = "Carrier]";
                    break;

                case PowerRefTypeStateFactory.PowerRefType.CarrierIndex:
                    measStrings[0] = "[Carrier Index,";
                    // Only the CarrierIndex type reads the integer carrier index, and it shows
                    // that value's formatted text.
                    IIntParameter temp = data.SafeGet<IIntParameter>("CarrierIndex");
                    measStrings[1] = temp.FormattedValue + "]";
                    break;

                case PowerRefTypeStateFactory.PowerRefType.Manual:
                    // The Manual type repeats the MeasType choice made in GetManualReadback, but
                    // with "Manual" prefixes. A MeasType outside the three cases leaves both slots
                    // null, unlike the outer default branch.
                    RefType refType = (RefType)data.SafeGet<IEnumParameter>("MeasType").Value;

                    switch (refType)
                    {
                        case RefType.TotalPower:
                            measStrings[0] = "[Manual Power,";
                            IAmplitudeParameter refPower = data.SafeGet<IAmplitudeParameter>("PowerReference");
                            measStrings[1] = refPower.FormattedValue + "]";
                            break;

                        case RefType.PSD:
                            measStrings[0] = "[Manual PSD,";
                            IAmplitudeParameter refPsd = data.SafeGet<IAmplitudeParameter>("PSDReference");
                            measStrings[1] = refPsd.FormattedValue + "]";
                            break;

                        case RefType.SpectrumPeak:
                            measStrings[0] = "[Manual Spec Pk,";
                            IAmplitudeParameter refSpec = data.SafeGet<IAmplitudeParameter>("PeakReference");
                            measStrings[1] = refSpec.FormattedValue + "]";
                            break;
                    }

                    break;

                case PowerRefTypeStateFactory.PowerRefType.MaxPowerSBCarrier:
                    measStrings[0] = "[Max Power";
                    measStrings[1] = "Carrier in SB]";
                    break;

                case PowerRefTypeStateFactory.PowerRefType.RFBandwidth:
                    measStrings[0] = "[RF Bandwidth]";
                    // The second slot is set to an empty string rather than left null, so both
                    // lines can be shown.
                    measStrings[1] = string.Empty;
                    break;

                default:
                    // An unrecognised reference type produces two empty strings, not nulls.
                    measStrings[0] = string.Empty;
                    measStrings[1] = string.Empty;
                    break;
            }
            return measStrings;
        }
    }
}
