/*
 * Defines the sync-type soft panels and the panels they branch to. SyncTypeBsPanelInfo binds six
 * keys to the sync-type parameter as one selection. The two CPICH keys open
 * CdpCpichTimingEstPanelInfo, Symbol Based opens SymbolBasedPanelInfo to edit the symbol rate and
 * code number, and the SCH and TSTD keys go back to the previous panel. The two TSTD SCH keys are
 * enabled only while the capture interval is 3.0 or less; this is checked on value changes and
 * whenever ActiveContext runs. SymbolEvmCompPanelInfo holds On/Off keys for frequency and phase
 * compensation, and UnitsSymbolPerSecPanelInfo ends pending numeric input with a unit term.
 */
using System;

using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Platform;
using Agilent.SA.Measurement;
using Agilent.SA.Measurement.Utilities;
using Agilent.SA.Graph;
using Agilent.SA.Instrument;
using Agilent.SA.Measurements.WcdmaSoftPanel;

using InstConf = Keysight.SA.Instrument.InstConfiguration;
using MeasCore = Keysight.SA.Measurement;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.CodeDomainWcdma {
    internal class SyncTypeBsPanelInfo : SoftPanelInfo {

        IOneOfNSelectionSoftKeyInfo m_keySch;
        IOneOfNSelectionBranchSoftKeyInfo m_keySymbolBased;
        IOneOfNSelectionSoftKeyInfo m_keyAntennal1TstdSch;
        IOneOfNSelectionSoftKeyInfo m_keyAntennal2TstdSch;

        IOneOfNSelectionBranchSoftKeyInfo m_keyCpich;
        IOneOfNSelectionBranchSoftKeyInfo m_keyAntenna2Cpich;

        IEnumParameter _syncType;
        IDoubleParameter _captureIntervalScpi;

        public SyncTypeBsPanelInfo(IDataDictionary data)
            : base(data) {
            _syncType = data.SafeGet<IEnumParameter>(NameStrings.SyncTypeBs);
            _captureIntervalScpi = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.CaptureIntervalScpi);
            // Hooks the TSTD SCH enable rule to the capture interval parameter's AfterValueChanged
            // event.
            AddEventInfo(_captureIntervalScpi, OnCaptureIntervalScpiChanged, "AfterValueChanged", true /*fireAtStartup*/ );
            AddKeys();
            // Runs the same rule again whenever the base class invokes ActiveContext, so the key
            // state is rebuilt from the current value rather than relying only on change events.
            ActiveContext = delegate(object sender, EventArgs e) {
                OnCaptureIntervalScpiChanged(sender, e);
            };
        }

        void OnCaptureIntervalScpiChanged(object sender, EventArgs e) {
            // Inclusive bound: a value of 3.0 enables both TSTD SCH keys, while 3.5 disables both.
            if (_captureIntervalScpi.Value <= 3.0) {
                m_keyAntennal1TstdSch.Enabled = true;
                m_keyAntennal2TstdSch.Enabled = true;
            } else {
                m_keyAntennal1TstdSch.Enabled = false;
                m_keyAntennal2TstdSch.Enabled = false;
            }
        }

        private void AddKeys() {
            Title = "Sync Type";
            Name = "_syncType";
            
            // A branch key: choosing CPICH also opens the CPICH timing-estimate panel.
            m_keyCpich = SoftKeyInfoFactory.CreateInstance(m_keyCpich);
            m_keyCpich.Name = "m_keyCpich";
            m_keyCpich.ButtonStyle = BranchStyle.Normal;
            m_keyCpich.LabelText1 = "CPICH";
            m_keyCpich.BranchContext = new SoftPanelActivationInfo(typeof(CdpCpichTimingEstPanelInfo));
            m_keyCpich.ButtonData = DemodSyncTypeBs.Cpich;
            Add(m_keyCpich);

            m_keySch = SoftKeyInfoFactory.CreateInstance(m_keySch);
            m_keySch.Name = "m_keySch";
            m_keySch.ButtonStyle = ImmediateActionStyle.Normal;
            m_keySch.LabelText1 = "SCH";
            m_keySch.ButtonData = DemodSyncTypeBs.Sch;
            // After this immediate-action key is clicked, the panel returns to the previous one.
            m_keySch.Click += delegate(object sender, EventArgs e) {
                Previous();
            };
            Add(m_keySch);

            // Choosing Symbol Based opens SymbolBasedPanelInfo, where its symbol rate and code
            // number are set.
            m_keySymbolBased = SoftKeyInfoFactory.CreateInstance(m_keySymbolBased);
            m_keySymbolBased.Name = "m_keySymbolBased";
            m_keySymbolBased.ButtonStyle = BranchStyle.Normal;
            m_keySymbolBased.LabelText1 = "Symbol Based";
            m_keySymbolBased.ButtonData = DemodSyncTypeBs.SymbolBased;
            m_keySymbolBased.BranchContext = new SoftPanelActivationInfo(typeof(SymbolBasedPanelInfo));
            Add(m_keySymbolBased);

            // Shares the timing-estimate sub-panel with the CPICH key but carries its own
            // ButtonData.
            m_keyAntenna2Cpich = SoftKeyInfoFactory.CreateInstance(m_keyAntenna2Cpich);
            m_keyAntenna2Cpich.Name = "m_keyAntenna2Cpich";
            m_keyAntenna2Cpich.ButtonStyle = BranchStyle.MultiText;
            m_keyAntenna2Cpich.LabelText1 = "Antenna-2";
            m_keyAntenna2Cpich.LabelText2 = "CPICH";
            m_keyAntenna2Cpich.ButtonData = DemodSyncTypeBs.Antenna2Cpich;
            m_keyAntenna2Cpich.BranchContext = new SoftPanelActivationInfo(typeof(CdpCpichTimingEstPanelInfo));
            Add(m_keyAntenna2Cpich);

            // The empty slot places the two TSTD SCH keys after a gap, apart from the first four
            // keys.
            AddBlankKey();
            
            m_keyAntennal1TstdSch = SoftKeyInfoFactory.CreateInstance(m_keyAntennal1TstdSch);
            m_keyAntennal1TstdSch.Name = "m_keyAntennal1TstdSch";
            m_keyAntennal1TstdSch.ButtonStyle = ImmediateActionStyle.MultiText;
            m_keyAntennal1TstdSch.LabelText1 = "Antenna-1";
            m_keyAntennal1TstdSch.LabelText2 = "TSTD SCH";
            m_keyAntennal1TstdSch.ButtonData = DemodSyncTypeBs.TstdSchAntenna1;
            m_keyAntennal1TstdSch.Click += delegate(object sender, EventArgs e) {
                Previous();
            };
            Add(m_keyAntennal1TstdSch);

            m_keyAntennal2TstdSch = SoftKeyInfoFactory.CreateInstance(m_keyAntennal2TstdSch);
            m_keyAntennal2TstdSch.Name = "m_keyAntennal2TstdSch";
            m_keyAntennal2TstdSch.ButtonStyle = ImmediateActionStyle.MultiText;
            m_keyAntennal2TstdSch.LabelText1 = "Antenna-2";
            m_keyAntennal2TstdSch.LabelText2 = "TSTD SCH";
            m_keyAntennal2TstdSch.ButtonData = DemodSyncTypeBs.TstdSchAntenna2;
            m_keyAntennal2TstdSch.Click += delegate(object sender, EventArgs e) {
                Previous();
            };
            Add(m_keyAntennal2TstdSch);

            // Groups all six keys as one selection bound to the sync-type parameter; each key
            // stands for its ButtonData value.
            OneOfNInfoList infoList = new OneOfNInfoList(m_keyCpich, m_keySch, m_keySymbolBased
                , m_keyAntenna2Cpich, m_keyAntennal1TstdSch, m_keyAntennal2TstdSch);
            infoList.BindParameter = _syncType;             
            OneOfNInfoListCollection.Add(infoList);

            HelpContext = 16605;
            m_keyCpich.HelpContext = 16605;
            m_keySch.HelpContext = 16605;
            m_keySymbolBased.HelpContext = 16605;
            m_keyAntenna2Cpich.HelpContext = 16605;
            m_keyAntennal1TstdSch.HelpContext = 16605;
            m_keyAntennal2TstdSch.HelpContext = 16605;
        }
    }

    /// <summary>
    /// Reuses the shared CPICH timing-estimate panel and only changes the help context of the panel
    /// and of its PilotAidedTimingEst key.
    /// </summary>
    internal class CdpCpichTimingEstPanelInfo : WcdmaSoftPanel.CpichTimingEstPanelInfo {

        public CdpCpichTimingEstPanelInfo(IDataDictionary data)
            : base(data) {
            HelpContext = 16702;
            PilotAidedTimingEst.HelpContext = 16702;
        }
    }

    // menu SyncType --- key SymbolBased ---- <SymbolRate> & <CodeNumber>
    internal class SymbolBasedPanelInfo : SoftPanelInfo {
        IActiveFunctionSoftKeyInfo m_keySymbolRate;
        IActiveFunctionSoftKeyInfo m_keyCodeNumber;

        public SymbolBasedPanelInfo(IDataDictionary data)
            : base(data) {
            AddKeys();
        }

        /// <summary>
        /// Each key edits the integer parameter assigned to it through SelectedDataParameter.
        /// </summary>
        private void AddKeys() {
            Title = "Symbol Based";
            Name = "_symbolbased";

            m_keySymbolRate = AddActiveFunctionKey("m_keySymbolRate", ActiveFunctionStyle.Normal, "Symbol Rate");
            m_keySymbolRate.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>(NameStrings.SyncSymbolRate);

            m_keyCodeNumber = AddActiveFunctionKey("m_keyCodeNumber", ActiveFunctionStyle.Normal, "Code Number");
            m_keyCodeNumber.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>(NameStrings.SyncCodeNumber);

            HelpContext = 16605;
            m_keySymbolRate.HelpContext = 16607;
            m_keyCodeNumber.HelpContext = 16608;
        }

        /// <summary>
        /// Creates an active-function key, names, styles and labels it, and adds it to the panel in
        /// call order. The optional texts are set only when they are non-null. The key is returned
        /// so the caller can bind its data parameter.
        /// </summary>
        protected IActiveFunctionSoftKeyInfo AddActiveFunctionKey(string name, ActiveFunctionStyle style,
                    string label, string label2 = null, string lefttext = null, string righttext = null) {
            IActiveFunctionSoftKeyInfo key = null;
            key = SoftKeyInfoFactory.CreateInstance(key);
            key.Name = name;
            key.ButtonStyle = style;
            key.LabelText1 = label;
            if (label2 != null)
                key.LabelText2 = label2;
            if (lefttext != null)
                key.BinaryLeftText = lefttext;
            if (righttext != null)
                key.BinaryRightText = righttext;
            Add(key);
            return key;
        }
    }

    internal class SymbolEvmCompPanelInfo : SoftPanelInfo {
        IRotarySoftKeyInfo m_keyFreqCompensation;
        IRotarySoftKeyInfo m_keyPhaseCompensation;

        public SymbolEvmCompPanelInfo(IDataDictionary data)
            : base(data) {
            AddKeys();
        }

        private void AddKeys() {
            Title = "Symbol EVM Comp";
            Name = "symbolevmcomp";
            HelpContext = 16647;

            string label = "Compensation";
            // Both boolean parameters are fetched first so that the helper can bind each one to
            // its key.
            IBooleanParameter freqcompparam = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.FrequencyCompensation);
            IBooleanParameter phasecompparam = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.PhaseCompensation);

            m_keyFreqCompensation = AddRotaryKeyOnOff("m_keyFreqCompensation", RotaryStyle.MultiTextWithOverrideLabels, "Frequency", label, freqcompparam);
            m_keyPhaseCompensation = AddRotaryKeyOnOff("m_keyPhaseCompensation", RotaryStyle.MultiTextWithOverrideLabels, "Phase", label, phasecompparam);

            m_keyFreqCompensation.HelpContext = 16648;
            m_keyPhaseCompensation.HelpContext = 16649;
        }

        /// <summary>
        /// Builds a two-state rotary key whose elements are "On" then "Off", binds it to the given
        /// boolean parameter, and adds it to the panel.
        /// </summary>
        private IRotarySoftKeyInfo AddRotaryKeyOnOff(string name, RotaryStyle style, string label, string label2 = null, IBooleanParameter param = null) {
            IRotarySoftKeyInfo key = null;
            key = SoftKeyInfoFactory.CreateInstance(key);
            key.Name = name;
            key.ButtonStyle = style;
            key.LabelText1 = label;
            if (label2 != null)
                key.LabelText2 = label2;

            key.AddElement("On", "Off");
            key.SelectedBooleanParameter = param;

            Add(key);
            return key;
        }
    }

    internal class UnitsSymbolPerSecPanelInfo : SoftPanelInfo {
        IImmediateActionSoftKeyInfo m_keyKSps;
        IImmediateActionSoftKeyInfo m_keySps;

        public UnitsSymbolPerSecPanelInfo(IDataDictionary data)
            : base(data) {
            AddKeys();
        }

        private void AddKeys() {
            Title = "Units";
            Name = "_units";

            // The ksps key ends input with the term "k", and the sps key with an empty term, so
            // one typed number is read in either unit.
            m_keyKSps = AddImmidateKey("m_keyKSps", "ksps");
            m_keyKSps.Click += delegate(object sender, EventArgs e) {
                ProcessClick("k");
                Previous();
            };

            m_keySps = AddImmidateKey("m_keySps", "sps");
            m_keySps.Click += delegate(object sender, EventArgs e) {
                ProcessClick("");
                Previous();
            };
        }

        /// <summary>
        /// Does nothing unless the parent control is a SoftPanelContainer. Otherwise it passes the
        /// term to the active function, ends input, and navigates back.
        /// </summary>
        private void ProcessClick(string term) {
            SoftPanelContainer spc = ParentControl as SoftPanelContainer;
            if (spc != null) {
                spc.ActiveFunction.TerminateInput(term);
                spc.ActiveFunction.EndInput();
                Previous();
            }
        }

        /// <summary>
        /// Creates a normal immediate-action key with one label line and adds it to the panel in
        /// call order.
        /// </summary>
        private IImmediateActionSoftKeyInfo AddImmidateKey(string name, string label) {
            IImmediateActionSoftKeyInfo key = null;
            key = SoftKeyInfoFactory.CreateInstance(key);
            key.Name = name;
            key.ButtonStyle = ImmediateActionStyle.Normal;
            key.LabelText1 = label;
            Add(key);
            return key;
        }
    }
}
