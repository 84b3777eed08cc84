/*
 * Builds the "Mod Scheme" soft-key panel, which offers Auto, QPSK, 16QAM and 64QAM as a single
 * one-of-N choice. The constructor first reads the modulation-scheme enum parameter from the data
 * dictionary. It then creates and labels the four keys, and groups them into a list bound to that
 * parameter, so each key stands for its ButtonData value. An optional callback passed in args[0]
 * is invoked last, once the keys and their binding exist. Read-only properties expose the four
 * keys to other code.
 */
using System;

using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Platform;
using Agilent.SA.Measurement;
using Agilent.SA.Graph;
using Agilent.SA.Instrument;
using Agilent.SA.Measurements.WcdmaSoftPanel;

using Keysight.SA.Data;

namespace Agilent.SA.Measurements.CodeDomainWcdma {
    public class ModSchemeBtsPanelInfo : SoftPanelInfo {

        private IEnumParameter _modScheme;
        private IOneOfNSelectionSoftKeyInfo _keyModSchemeAuto;
        private IOneOfNSelectionSoftKeyInfo _keyModSchemeQpsk;
        private IOneOfNSelectionSoftKeyInfo _keyModScheme16Qam;
        private IOneOfNSelectionSoftKeyInfo _keyModScheme64Qam;

        /// <summary>
        /// Passes null args, so no callback is invoked.
        /// </summary>
        public ModSchemeBtsPanelInfo(IDataDictionary dict)
            : this(dict, null) {
        }

        public ModSchemeBtsPanelInfo(IDataDictionary data, object[] args)
            : base(data, args) {

            // The `as` cast yields null when the entry is not an IEnumParameter, and the binding
            // further down is then skipped.
            _modScheme = data[NameStrings.ModScheme] as IEnumParameter;
            // Must run before the key list is built, because the four key fields stay null until
            // the factory creates them here.
            InitializePanel();

            // Set the ModScheme button states.
            OneOfNInfoList infoList = new OneOfNInfoList(_keyModSchemeAuto,
                _keyModSchemeQpsk, _keyModScheme16Qam, _keyModScheme64Qam);
            // With no parameter, the group is still registered but left unbound.
            if (_modScheme != null) {
                infoList.BindParameter = _modScheme;
            }
            OneOfNInfoListCollection.Add(infoList);
            Name = this.ToString();
            // The first argument, if given, is a call back
            if ((args != null) && (args.Length > 0) && (null != args[0])) {
                // An args[0] that is not an EventHandler is ignored without error; a valid
                // callback receives this fully built panel and EventArgs.Empty.
                EventHandler callback = args[0] as EventHandler;
                if (null != callback) {
                    callback(this, EventArgs.Empty);
                }
            }
        }

        private void InitializePanel() {
            HelpContext = 16600;
            // Each field is still null when it is passed to the factory; the instance the factory
            // returns replaces it.
            _keyModSchemeAuto = SoftKeyInfoFactory.CreateInstance(_keyModSchemeAuto);
            _keyModSchemeQpsk = SoftKeyInfoFactory.CreateInstance(_keyModSchemeQpsk);
            _keyModScheme16Qam = SoftKeyInfoFactory.CreateInstance(_keyModScheme16Qam);
            _keyModScheme64Qam = SoftKeyInfoFactory.CreateInstance(_keyModScheme64Qam);

            _keyModSchemeAuto.KeyState = SoftKeyStates.Normal;
            _keyModSchemeAuto.LabelText1 = "Auto";
            _keyModSchemeAuto.Name = _keyModSchemeAuto.ToString();
            _keyModSchemeAuto.UserEnabled = false;
            _keyModSchemeAuto.Visible = true;
            // Pressing the key returns to the previous panel instead of staying on this one.
            _keyModSchemeAuto.BranchContext = SoftPanelInfo.ReturnToPrevious;

            _keyModSchemeQpsk.KeyState = SoftKeyStates.Normal;
            _keyModSchemeQpsk.LabelText1 = "QPSK";
            _keyModSchemeQpsk.Name = _keyModSchemeQpsk.ToString();
            _keyModSchemeQpsk.SelectedKeyState = false;
            _keyModSchemeQpsk.UserEnabled = false;
            _keyModSchemeQpsk.Visible = true;
            _keyModSchemeQpsk.BranchContext = SoftPanelInfo.ReturnToPrevious;

            _keyModScheme64Qam.KeyState = SoftKeyStates.Normal;
            _keyModScheme64Qam.LabelText1 = "64QAM";
            _keyModScheme64Qam.Name = _keyModScheme16Qam.ToString();
            _keyModScheme64Qam.SelectedKeyState = false;
            _keyModScheme64Qam.UserEnabled = false;
            _keyModScheme64Qam.Visible = true;
            _keyModScheme64Qam.BranchContext = SoftPanelInfo.ReturnToPrevious;

            _keyModScheme16Qam.KeyState = SoftKeyStates.Normal;
            _keyModScheme16Qam.LabelText1 = "16QAM";
            _keyModScheme16Qam.Name = _keyModScheme16Qam.ToString();
            _keyModScheme16Qam.SelectedKeyState = false;
            _keyModScheme16Qam.UserEnabled = false;
            _keyModScheme16Qam.Visible = true;
            _keyModScheme16Qam.BranchContext = SoftPanelInfo.ReturnToPrevious;

            // These values pair each key with a member of DemodModSchemeType, which is what the
            // bound one-of-N group uses for that key.
            _keyModSchemeAuto.ButtonData = DemodModSchemeType.Auto;
            _keyModSchemeQpsk.ButtonData = DemodModSchemeType.Qpsk;
            _keyModScheme16Qam.ButtonData = DemodModSchemeType.Qam16;
            _keyModScheme64Qam.ButtonData = DemodModSchemeType.Qam64;

            // Add order sets on-screen position: Auto first, then an empty slot, then QPSK, 16QAM
            // and 64QAM.
            Add(_keyModSchemeAuto);
            AddBlankKey();
            Add(_keyModSchemeQpsk);
            Add(_keyModScheme16Qam);
            Add(_keyModScheme64Qam);
            Name = this.ToString();
            Title = "Mod Scheme";
        }

        #region Public Properties

        public IOneOfNSelectionSoftKeyInfo KeyModSchemeAuto {
            get {
                return _keyModSchemeAuto;
            }
        }

        public IOneOfNSelectionSoftKeyInfo KeyModSchemeQpsk {
            get {
                return _keyModSchemeQpsk;
            }
        }

        public IOneOfNSelectionSoftKeyInfo KeyModScheme16Qam {
            get {
                return _keyModScheme16Qam;
            }
        }

        public IOneOfNSelectionSoftKeyInfo KeyModScheme64Qam {
            get {
                return _keyModScheme64Qam;
            }
        }

        #endregion
    }
}
