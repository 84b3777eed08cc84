/*
 * Builds the Manual soft panel of the SEM power reference menu and provides static helpers that
 * turn the power reference data into softkey readback text. The constructor creates three static
 * active-function keys. It binds each key to its own amplitude reference parameter and enables
 * only the one that matches the MeasType enum at construction time. GetManualReadback and
 * GetPowerRefStrings read the same data dictionary entries and return two-element string arrays:
 * the first element holds an opening bracket and a label, the second a value and a closing
 * bracket. GetLocalStates returns every parameter these helpers read, so a caller can subscribe to
 * the changes that would alter the readback.
 */
namespace Agilent.SA.Measurements.Sem
{
    using System;
    using System.Drawing.Text;
    using Agilent.SA.AppCommon;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Application;
    using Agilent.SA.MAC;
    using Agilent.SA.MAC.Sem;
    using Keysight.SA.Data;
    using Agilent.SA.Utils;


    /// <devdoc>
    /// McSemPowerRefManualPanelInfo defines 3 softkeys - Total Power, PSD and Spectrum peak
    /// </devdoc>
    /// <objective>
    /// Define the Manual panel under Power Reference panel in SEM 
    /// </objective>
    internal class McSemPowerRefManualPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Key for the manual total power reference, bound to the PowerReference amplitude
        /// parameter; the PSD and spectrum keys follow the same pattern with PSDReference and
        /// PeakReference.
        /// </summary>
        private IActiveFunctionSoftKeyInfo _totalPower;
        private IActiveFunctionSoftKeyInfo _psd;
        private IActiveFunctionSoftKeyInfo _spectrum;

        public McSemPowerRefManualPanelInfo(IDataDictionary data)
            : base(data, null)
        {
            // Create a new SoftKeyInfoFactory instance for the activeFunctions
            _totalPower = SoftKeyInfoFactory.CreateInstance<IActiveFunctionSoftKeyInfo>(_totalPower);
            _psd = SoftKeyInfoFactory.CreateInstance<IActiveFunctionSoftKeyInfo>(_psd);
            _spectrum = SoftKeyInfoFactory.CreateInstance<IActiveFunctionSoftKeyInfo>(_spectrum);

            // InitializePanel sets properties on all three keys, so every key has to be created
            // first.
            InitializePanel();
        }


        private void InitializePanel()
        {
            // Configure the buttons
            _totalPower.ButtonStyle = ActiveFunctionStyle.Static;
            // Every key starts disabled so that the MeasType switch below can enable exactly one
            // of them; UserEnabled is still set true on all three.
            _totalPower.Enabled = false;
            _totalPower.HelpContext = 9048; //HELP_ID
            _totalPower.KeyState = SoftKeyStates.Off;
            _totalPower.LabelText1 = "Total Power";
            _totalPower.UserEnabled = true;

            _psd.ButtonStyle = ActiveFunctionStyle.Static;
            _psd.Enabled = false;
            _psd.HelpContext = 9049; //HELP_ID
            _psd.KeyState = SoftKeyStates.Off;
            _psd.LabelText1 = "PSD";
            _psd.UserEnabled = true;

            _spectrum.ButtonStyle = ActiveFunctionStyle.Static;
            _spectrum.Enabled = false;
            _spectrum.HelpContext = 9067; //HELP_ID
            _spectrum.KeyState = SoftKeyStates.Off;
            _spectrum.LabelText1 = "Spectrum Peak";
            _spectrum.UserEnabled = true;

            // Bind the panel keys to data
            _totalPower.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<IAmplitudeParameter>("PowerReference");
            _psd.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<IAmplitudeParameter>("PSDReference");
            _spectrum.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<IAmplitudeParameter>("PeakReference");

            // The MeasType enum value picks the one key to enable. A value outside the three
            // listed cases leaves all three keys disabled. The choice is made only here, when the
            // panel is built.
            switch ((RefType)((IDataObject)_dataDictionary.SafeGet<IEnumParameter>("MeasType")).Value)
            {
                case RefType.TotalPower:
                    _totalPower.Enabled = true;
                    break;
                case RefType.PowerSpectralDentsity:
                    _psd.Enabled = true;
                    break;
                case RefType.SpectrumPeak:
                    _spectrum.Enabled = true;
                    break;
            }

            // Keys are added only after they are configured, bound and enabled or disabled.
            Add(_totalPower);
            Add(_psd);
            Add(_spectrum);

            this.Title = "Manual";
            this.HelpContext = 9045; //HELP_ID MC_SEM_MANUAL
        }

        /// <summary>
        /// Returns the Manual key readback for the current MeasType. For example, TotalPower gives
        /// "[Total Power," and the PowerReference FormattedValue followed by "]". If MeasType
        /// matches none of the three cases, both elements are left null.
        /// </summary>
        public static string[] GetManualReadback(IDataDictionary data)
        {
            string[] readback = new string[2];

            RefType type = (RefType)((IDataObject)data.SafeGet<IEnumParameter>("MeasType")).Value;
            switch (type)
            {
                case RefType.TotalPower:
                    readback[0] = "[Total Power,";
                    var powerref = data.SafeGet<IAmplitudeParameter>("PowerReference");
                    readback[1] = ((IParameter)powerref).FormattedValue + "]";
                    break;
                case RefType.PowerSpectralDentsity:
                    readback[0] = "[PSD,";
                    var psdref = data.SafeGet<IAmplitudeParameter>("PSDReference");
                    readback[1] = ((IParameter)psdref).FormattedValue + "]";
                    break;
                case RefType.SpectrumPeak:
                    readback[0] = "[Spectrum Pk,";
                    var peakref = data.SafeGet<IAmplitudeParameter>("PeakReference");
                    readback[1] = ((IParameter)peakref).FormattedValue + "]";
                    break;
            }

            return readback;
        }

        /// <summary>
        /// Returns the six parameters that GetManualReadback and GetPowerRefStrings read, in a
        /// fixed order. McSemRefChannelPanelInfo hooks UpdatePowerReferenceSoftkey to the
        /// AfterValueChanged event of each one.
        /// </summary>
        public static object[] GetLocalStates(IDataDictionary data)
        {
            return new object[]
            {
                data.SafeGet<IEnumParameter>("MeasType"),
                data.SafeGet<IEnumParameter>("PowerReferenceType"),
                data.SafeGet<IAmplitudeParameter>("PowerReference"),
                data.SafeGet<IAmplitudeParameter>("PSDReference"),
                data.SafeGet<IAmplitudeParameter>("PeakReference"),
                data.SafeGet<IIntParameter>("CarrierIndex")
            };
        }

        /// <summary>
        /// Gets the PowerRefStrings.
        /// </summary>
        public static string[] GetPowerRefStrings(IDataDictionary data)
        {
            string[] readback = new string[2];

            // PowerReferenceType picks the first-level text; only the CarrierIndex and Manual
            // branches read further parameters.
            var _powerRefTypeParameter = data.SafeGet<IEnumParameter>("PowerReferenceType");
            PowerRefTypeStateFactory.PowerRefType powerRefOption = (PowerRefTypeStateFactory.PowerRefType)((IDataObject)_powerRefTypeParameter).Value;
            switch (powerRefOption)
            {
                case PowerRefTypeStateFactory.PowerRefType.LeftAndRightCarriers:
                    readback[0] = "[Left && Right";
                    readback[1] = "Carriers]";
                    break;
                case PowerRefTypeStateFactory.PowerRefType.MaxPowerCarrier:
                    readback[0] = "[Max Power";
                    readback[1] = "Carrier]";
                    break;
                case PowerRefTypeStateFactory.PowerRefType.CarrierIndex:
                    readback[0] = "[Carrier Index,";
                    var ci = data.SafeGet<IIntParameter>("CarrierIndex");
                    readback[1] = ((IParameter)ci).FormattedValue + "]";
                    break;
                // For Manual, the text also depends on MeasType and reads the same reference
                // parameters as GetManualReadback, but with a "Manual" label. An unmatched
                // MeasType here leaves both elements null rather than empty.
                case PowerRefTypeStateFactory.PowerRefType.Manual:
                    RefType measType = (RefType)((IDataObject)data.SafeGet<IEnumParameter>("MeasType")).Value;
                    switch (measType)
                    {
                        case RefType.TotalPower:
                            readback[0] = "[Manual Power,"; 
                            var powerref = data.SafeGet<IAmplitudeParameter>("PowerReference");
                            readback[1] = ((IParameter)powerref).FormattedValue + "]";
                            break;
                        case RefType.PowerSpectralDentsity:
                            readback[0] = "[Manual PSD,";
                            var psdref = data.SafeGet<IAmplitudeParameter>("PSDReference");
                            readback[1] = ((IParameter)psdref).FormattedValue + "]";
                            break;
                        case RefType.SpectrumPeak:
                            readback[0] = "[Manual Spec Pk,";
                            var peakref = data.SafeGet<IAmplitudeParameter>("PeakReference");
                            readback[1] = ((IParameter)peakref).FormattedValue + "]";
                            break;
                    }

                    break;
                case PowerRefTypeStateFactory.PowerRefType.MaxPowerCarrierSideBand:
                    readback[0] = "[Max Power";
                    readback[1] = "Carrier in SB]";
                    break;
                // RF Bandwidth has no value part, so the second element is an empty string.
                case PowerRefTypeStateFactory.PowerRefType.RFBW:
                    readback[0] = "[RF Bandwidth]";
                    readback[1] = String.Empty;
                    break;
                // Any other PowerReferenceType value gives two empty strings.
                default:
                    readback[0] = String.Empty;
                    readback[1] = String.Empty;
                    break;
            }

            return readback;
        }
    }
}
