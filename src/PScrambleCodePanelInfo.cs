/*
 * Builds the primary scrambling code softpanel: an Autodetect key and a Manual key grouped as one
 * choice bound to a boolean parameter, with the Manual key editing an integer code parameter.
 * Parameter names and a WCDMAType arrive in the constructor's args array and are looked up in the
 * data dictionary. The Autodetect key shows the detected code in brackets, refreshed when the
 * detected parameter changes. The key is visible only while the enhanced license check passes, and
 * license changes are handed to the UI thread before the key is touched.
 */
using System;
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Agilent.SA.Measurements.DemodMeasUtil;
using Agilent.SA.LogicalLicenseInterfaces;

namespace Agilent.SA.Measurements
{
    public class PScrambleCodePanelInfo : SoftPanelInfo
    {
        #region public constants

        public const string TitleString = "P-Scr Code";
        public const string LabelAuto = "Autodetect";
        public const string LabelMan = "Manual";

        #endregion public constants

        #region private fields

        /// <summary>
        /// Parameters found in the dictionary by the names below; the detected one is looked up
        /// again on each event hookup and change notification.
        /// </summary>
        private IIntParameter _primaryScrambleCode;
        private IBooleanParameter _primaryScrambleCodeAuto;
        private IDoubleParameter _primaryScrambleCodeDetected;
        private IOneOfNSelectionSoftKeyInfo _keyPScrambleCodeAuto;
        private IActiveOneOfNSelectionSoftKeyInfo _keyPScrambleCodeMan;

        private string _namePrimaryScrambleCode;
        private string _namePrimaryScrambleCodeAuto;
        private string _namePrimaryScrambleCodeDetected;
        private WCDMAType _licenseEnhancedType;

        #endregion private fields

        #region constructors

        public PScrambleCodePanelInfo(IDataDictionary dict)
            : this(dict, null)
        { }

        /// <summary>
        /// args[0] is an optional EventHandler fired at the end of construction, args[1] to args[3]
        /// name the code, auto flag and detected parameters, and args[4] is the WCDMAType.
        /// </summary>
        public PScrambleCodePanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            // Name the data parameters that this softpanel edits
            _namePrimaryScrambleCode = (string)args[1];
            _namePrimaryScrambleCodeAuto = (string)args[2];
            _namePrimaryScrambleCodeDetected = (string)args[3];

            _primaryScrambleCode = data[_namePrimaryScrambleCode] as IIntParameter;
            _primaryScrambleCodeAuto = data[_namePrimaryScrambleCodeAuto] as IBooleanParameter;
            _primaryScrambleCodeDetected = data[_namePrimaryScrambleCodeDetected] as IDoubleParameter;
            _licenseEnhancedType = (WCDMAType)args[4];

            // The license type and the code and detected parameters must be assigned before this
            // call, because it checks the license and formats the detected code.
            InitializePanel();

            // Groups the two keys as one choice; the Autodetect key carries true and the Manual
            // key false as ButtonData, the two values of the bound boolean. If the boolean is
            // missing the list is still added, just unbound.
            OneOfNInfoList list = new OneOfNInfoList(
                _keyPScrambleCodeAuto,
                _keyPScrambleCodeMan);
            if (_primaryScrambleCodeAuto != null)
                list.BindParameter = _primaryScrambleCodeAuto;
            OneOfNInfoListCollection.Add(list);

            Name = this.ToString();
            // The Manual key is the active function, so entry goes to the integer code parameter
            // it selects.
            ActiveFunction = _keyPScrambleCodeMan;

            if (args != null && args.Length != 0 && args[0] != null)
            {
                // Anything other than an EventHandler in args[0] is ignored; a handler is called
                // with this panel once it is built.
                EventHandler activeContext = args[0] as EventHandler;
                if (activeContext != null)
                {
                    activeContext(this, EventArgs.Empty);
                }
            }
        }

        #endregion constructors

        #region private methods

        private void InitializePanel()
        {
            // Determine whether the license is autodetect enable
            // (whether the user has the license or not)
            bool autodetectLicenseEnabled = WcdmaCommonUtil.CheckWcdmaEnhancedLicense(_licenseEnhancedType);
            _keyPScrambleCodeAuto = SoftKeyInfoFactory.CreateInstance(_keyPScrambleCodeAuto);
            _keyPScrambleCodeMan = SoftKeyInfoFactory.CreateInstance(_keyPScrambleCodeMan);

            // "Autodetect" key
            _keyPScrambleCodeAuto.ButtonStyle = ImmediateActionStyle.ToggleLabelBracketMeasured;
            _keyPScrambleCodeAuto.KeyState = SoftKeyStates.Normal;
            _keyPScrambleCodeAuto.LabelText1 = LabelAuto;
            _keyPScrambleCodeAuto.Name = _keyPScrambleCodeAuto.ToString();
            _keyPScrambleCodeAuto.SelectedKeyState = false;
            _keyPScrambleCodeAuto.UserEnabled = true;
            // Hidden when the license check fails; UpdateKeyStatusByLicense later rewrites only
            // this flag.
            _keyPScrambleCodeAuto.Visible = autodetectLicenseEnabled;
            _keyPScrambleCodeAuto.ButtonData = true;
            // Fills in the bracketed detected-code text now, so the key shows a value before any
            // change event arrives.
            UpdateAutodetectedScrambleCode();

            // "Manual" key
            _keyPScrambleCodeMan.KeyState = SoftKeyStates.Normal;
            _keyPScrambleCodeMan.LabelText1 = LabelMan;
            _keyPScrambleCodeMan.Name = _keyPScrambleCodeMan.ToString();
            _keyPScrambleCodeMan.SelectedKeyState = false;
            _keyPScrambleCodeMan.UserEnabled = true;
            _keyPScrambleCodeMan.Visible = true;
            _keyPScrambleCodeMan.SelectedDataParameter = _primaryScrambleCode;
            _keyPScrambleCodeMan.ButtonData = false;

            Add(_keyPScrambleCodeAuto);
            Add(_keyPScrambleCodeMan);

            Name = this.ToString();
            Title = TitleString;
        }

        /// <summary>
        /// Looks up the detected parameter again before subscribing, so the handler attaches to
        /// whatever object is registered under that name now.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            _primaryScrambleCodeDetected =
                _dataDictionary[_namePrimaryScrambleCodeDetected] as IDoubleParameter;
            if (_primaryScrambleCodeDetected != null)
                _primaryScrambleCodeDetected.AfterValueChanged +=
                    new EventHandler(OnPrimaryScrambleCodeDetectedChanged);
            
            WcdmaCommonUtil.SubscribeToLicenseHandler(
                new EventHandler(WcdmaLicense_StateChanged));
        }

        /// <summary>
        /// Removes with newly built delegates; .NET delegate equality on the same target and method
        /// lets these match the ones added in ConnectEvents.
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            _primaryScrambleCodeDetected =
                _dataDictionary[_namePrimaryScrambleCodeDetected] as IDoubleParameter;
            if (_primaryScrambleCodeDetected != null)
                _primaryScrambleCodeDetected.AfterValueChanged -=
                    new EventHandler(OnPrimaryScrambleCodeDetectedChanged);

            WcdmaCommonUtil.UnsubscribeFromLicenseHandler(
                new EventHandler(WcdmaLicense_StateChanged));
        }

        /// <summary>
        /// Does nothing if the name no longer resolves to a double parameter; otherwise rewrites
        /// the Autodetect key's text.
        /// </summary>
        private void OnPrimaryScrambleCodeDetectedChanged(object sender, EventArgs e)
        {
            _primaryScrambleCodeDetected =
                _dataDictionary[_namePrimaryScrambleCodeDetected] as IDoubleParameter;
            if (_primaryScrambleCodeDetected != null)
            {
                UpdateAutodetectedScrambleCode();
            }
        }

        // Protect against license being revoked while the software is running.
        private void WcdmaLicense_StateChanged(object sender, EventArgs e)
        {
            // Update the  Enable states of these softkeys in the UI thread as they
            // may be accessing the UI through Enabled states, etc...
            ControlsHelper.SafeBeginInvoke(ParentControl, new MethodInvoker(UpdateKeyStatusByLicense));
        }

        /// <summary>
        /// Updates the visibility of the autodetect key based on the license
        /// </summary>
        private void UpdateKeyStatusByLicense()
        {
            // Runs on the UI thread after each license change, so the key appears or disappears
            // without rebuilding the panel.
            bool autodetectLicenseEnabled = WcdmaCommonUtil.CheckWcdmaEnhancedLicense(_licenseEnhancedType);

            _keyPScrambleCodeAuto.Visible = autodetectLicenseEnabled;
        }

        /// <summary>
        /// Shows the detected value truncated to int when it lies between 0 and the code
        /// parameter's MaxValue inclusive, else a placeholder: 37.8 gives [37], -1 gives [---].
        /// </summary>
        private void UpdateAutodetectedScrambleCode()
        {
            string displaystring;
            if (_primaryScrambleCodeDetected.Value <= _primaryScrambleCode.MaxValue
                && _primaryScrambleCodeDetected.Value >= 0)
            {
                displaystring = ((int)_primaryScrambleCodeDetected.Value).ToString();
            }
            else
            {
                displaystring = "---";
            }

            _keyPScrambleCodeAuto.SupplementalText = "[" + displaystring + "]";
        }

        #endregion private methods

        #region public properties

        public IOneOfNSelectionSoftKeyInfo KeyPScrambleCodeAuto
        {
            get
            {
                return _keyPScrambleCodeAuto;
            }
        }

        public IActiveOneOfNSelectionSoftKeyInfo KeyPScrambleCodeMan
        {
            get
            {
                return _keyPScrambleCodeMan;
            }
        }

        #endregion public properties
    }
}
