/*
 * Offers three Auto/Man active-function keys for the total power, PSD and spectrum peak reference
 * amplitudes of the measurement. The constructor first creates and styles the keys. It then binds
 * each key to its amplitude parameter, with all three sharing one ChanPwrRefAuto boolean, and
 * subscribes to MeasType so that only the key matching the current measurement type stays enabled.
 * Two static helpers serve the parent menu's key: one builds its two-line label from MeasType, the
 * auto flag and the matching reference value, and the other lists the parameters whose changes
 * should refresh that label.
 */
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.MAC.Sem;
using System;

namespace Agilent.SA.Measurements.Sem
{
    /// <summary>
    /// SemPowerRef Info class
    /// </summary>
    public class PowerRefPanelInfo : SoftPanelInfo
    {
        #region Field(s)

        private IActiveFunctionSoftKeyInfo _peakRefButton;
        private IActiveFunctionSoftKeyInfo _psdRefButton;
        private IActiveFunctionSoftKeyInfo _tpRefButton;

        #endregion // Field(s)

        #region Constructor, etc...
        
        /// <summary>
        /// Initializes a new instance of the <see cref="PowerRefPanelInfo"/> class.
        /// </summary>
        /// <param name="data">The data.</param>
        public PowerRefPanelInfo(IDataDictionary data)
            : base(data, null)
        {
            // The keys must exist before BindData assigns their parameters, so this order is
            // required.
            InitializeInfos();

            BindData();

        }
        #endregion

        #region Initialize/Bind/Helpers

        /// <summary>
        /// All Initialize info
        /// </summary>
        protected void InitializeInfos()
        {
            //init
            _tpRefButton = SoftKeyInfoFactory.CreateInstance(_tpRefButton);
            _psdRefButton = SoftKeyInfoFactory.CreateInstance(_psdRefButton);
            _peakRefButton = SoftKeyInfoFactory.CreateInstance(_peakRefButton);
            
            //set smallfont actives
            _tpRefButton.BinaryLeftText = SoftpanelResources.Auto;
            _tpRefButton.BinaryRightText = SoftpanelResources.Man;
            _tpRefButton.ButtonStyle = ActiveFunctionStyle.Pass;
            _tpRefButton.SetMultilineLabels(SoftpanelResources.TotalPower);
            // Each key has its own help context; the panel as a whole uses a separate one, set at
            // the end of this method.
            _tpRefButton.HelpContext = 9018;
            _tpRefButton.KeyState = SoftKeyStates.Off;
            _tpRefButton.UserEnabled = true;

            _psdRefButton.BinaryLeftText = SoftpanelResources.Auto;
            _psdRefButton.BinaryRightText = SoftpanelResources.Man;
            _psdRefButton.ButtonStyle = ActiveFunctionStyle.Pass;
            _psdRefButton.SetMultilineLabels(SoftpanelResources.Psd);
            _psdRefButton.HelpContext = 9064;
            _psdRefButton.KeyState = SoftKeyStates.Off;
            _psdRefButton.UserEnabled = true;

            _peakRefButton.BinaryLeftText = SoftpanelResources.Auto;
            _peakRefButton.BinaryRightText = SoftpanelResources.Man;
            _peakRefButton.ButtonStyle = ActiveFunctionStyle.Pass;
            _peakRefButton.SetMultilineLabels(SoftpanelResources.SpectrumPeak);
            _peakRefButton.HelpContext = 9010;
            _peakRefButton.KeyState = SoftKeyStates.Off;
            _peakRefButton.UserEnabled = true;

            //add to panel
            Add(_tpRefButton);
            Add(_psdRefButton);
            Add(_peakRefButton);

            Title = SoftpanelResources.PowerRefTitle;
            // Help context for the panel itself, separate from the per-key contexts above.
            HelpContext = 9040;
        }

        /// <summary>
        /// Binds the data.
        /// </summary>
        protected void BindData()
        {
            // Parameters are looked up by fixed names in the data dictionary; GetPowerRefStrings
            // and GetLocalStates use the same names.
            var powRef = _dataDictionary.SafeGet<IAmplitudeParameter>("PowerReference");
            var psdRef = _dataDictionary.SafeGet<IAmplitudeParameter>("PSDReference");
            var peakRef = _dataDictionary.SafeGet<IAmplitudeParameter>("PeakReference");

            _tpRefButton.SelectedDataParameter = powRef;
            _psdRefButton.SelectedDataParameter = psdRef;
            _peakRefButton.SelectedDataParameter = peakRef;

            // All three keys share the same ChanPwrRefAuto flag, so switching any one of them
            // between Auto and Man switches all three.
            _tpRefButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("ChanPwrRefAuto");
            _psdRefButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("ChanPwrRefAuto");
            _peakRefButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("ChanPwrRefAuto");
            
            //Used on entry to this menu and in the after value changed event of measType
            var typeSel = _dataDictionary.SafeGet<IEnumParameter>("MeasType");
            this.AddEventInfo(typeSel, OnMeasTypeChanged, "AfterValueChanged", true);
        }

        /// <summary>
        /// Enable or disable buttons based on value of measType
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="ea"></param>
        private void OnMeasTypeChanged(object sender, EventArgs ea)
        {
            // All keys are disabled first so that only the one matching MeasType ends up enabled;
            // a MeasType value outside the three cases leaves every key disabled.
            _tpRefButton.Enabled = false;
            _psdRefButton.Enabled = false;
            _peakRefButton.Enabled = false;

            IEnumParameter typeSel = _dataDictionary.SafeGet<IEnumParameter>("MeasType");
            switch ((RefType)(typeSel.Value))
            {
                case RefType.TotalPower:
                    _tpRefButton.Enabled = true;
                    break;

                case RefType.Psd:
                    _psdRefButton.Enabled = true;
                    break;

                case RefType.SpectralPeak:
                    _peakRefButton.Enabled = true;
                    break;
            }

        }
        #endregion // Initialize/Bind/Helpers

        #region GetPowerRef / GetLocalStates
        /// <summary>
        /// Called for softkey label. Gets the string for the label which is based on
        /// what the measType is set to.
        /// Returns an array of 2 strings, one for each line of the label.
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static string[] GetPowerRefStrings(IDataDictionary data)
        {
            // Index 0 holds the first label line, naming the reference type, and index 1 holds the
            // second line with its value; the bracket opens on one line and closes on the other.
            string[] result = new string[2];

            var sel = data.SafeGet<IEnumParameter>("MeasType");

            var autoRef = data.SafeGet<IBooleanParameter>("ChanPwrRefAuto");
            string auto = "";
            // A '# ' prefix marks a manual reference. With ChanPwrRefAuto false, a PSD reference
            // formatted as -10.00 dBm gives the lines "[PSD," and "# -10.00 dBm]"; with it true,
            // the second line is "-10.00 dBm]".
            if (!autoRef.Value)
                auto = "# ";

            // All three references are fetched, but only the one chosen by MeasType is formatted.
            var powRef = data.SafeGet<IAmplitudeParameter>("PowerReference");
            var psdRef = data.SafeGet<IAmplitudeParameter>("PSDReference");
            var peakRef = data.SafeGet<IAmplitudeParameter>("PeakReference");

            switch ((RefType)(sel.Value))
            {
                case RefType.TotalPower:
                // Any MeasType value other than PSD or spectral peak is labelled as total power.
                default:
                    result[0] = "[Total Power,";
                    result[1] = auto + powRef.FormattedValue + "]";
                    break;

                case RefType.Psd:
                    result[0] = "[PSD,";
                    result[1] = auto + psdRef.FormattedValue + "]";
                    break;

                case RefType.SpectralPeak:
                    result[0] = "[Spectrum Peak,";
                    result[1] = auto + peakRef.FormattedValue + "]";
                    break;
            }

            return result;
        }

        /// <summary>
        /// Gets an array of objects representing the local states for the softkey
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static object[] GetLocalStates(IDataDictionary data)
        {
            // The returned parameters are the ones GetPowerRefStrings reads, so a change to any of
            // them calls for a new label.
            IEnumParameter measType = data.SafeGet<IEnumParameter>("MeasType"); //Type Selector
            IAmplitudeParameter powerRef = data.SafeGet<IAmplitudeParameter>("PowerReference");
            IAmplitudeParameter psdRef = data.SafeGet<IAmplitudeParameter>("PSDReference");
            IAmplitudeParameter peakRef = data.SafeGet<IAmplitudeParameter>("PeakReference");
            IBooleanParameter autoPower = data.SafeGet<IBooleanParameter>("ChanPwrRefAuto");

            //Array of the local states to watch
            object[] localStates = new object[] { measType, powerRef, psdRef, peakRef, autoPower };
            // A new array is built on each call, holding MeasType, the three references and the
            // auto flag in that order.
            return localStates;
        }
        #endregion GetPowerRef / GetLocalStates
    }
}
