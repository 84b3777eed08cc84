/*
 * Builds the soft-key menu panels for a WCDMA Rho measurement's setup: sync type, CPICH timing,
 * symbol boundary, symbol-based sync, slot format, capture interval and limits. Each panel's
 * constructor calls AddKeys. AddKeys creates keys through SoftKeyInfoFactory, labels them, gives
 * them help context numbers and adds them to the panel. Mutually exclusive keys are grouped in a
 * OneOfNInfoList bound to a parameter looked up by name in the data dictionary, and each key
 * carries its value in ButtonData. The sync type panel builds either a BTS or an MS key set,
 * chosen once from the Radio Device value. The capture interval panel writes its double parameter
 * itself and highlights a key from the current value's range.
 */
#pragma warning disable 1591

namespace Agilent.SA.Measurements.WcdmaRho
{
    using System;
    using Agilent.SA.AppCommon;
    using Agilent.SA.Application;
    using Keysight.SA.Data;
    using Agilent.SA.Graph.DrawEngine;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Measurements.WcdmaEnums;
    using Agilent.SA.Measurements.WcdmaSoftPanel;
    using Agilent.SA.Types;

    #region Panel for Sync Type

    /// <summary>
    /// This class creates the soft key panel for Sync Type selection
    /// </summary>
    class SyncTypePanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Keys for both radio devices are declared, but AddKeys assigns only one set depending on
        /// Radio Device, so the other set's fields stay null for the panel's lifetime.
        /// </summary>
        IOneOfNSelectionSoftKeyInfo m_SchButton;
        IOneOfNSelectionSoftKeyInfo m_SttdDiffButton;
        IOneOfNSelectionSoftKeyInfo m_Ant1TstdSchButton;
        IOneOfNSelectionSoftKeyInfo m_Ant2TstdSchButton;
        IOneOfNSelectionBranchSoftKeyInfo m_SymbolBasedButton;
        IOneOfNSelectionBranchSoftKeyInfo m_CpichButton;
        IOneOfNSelectionBranchSoftKeyInfo m_Antenna2CpichButton;
        IOneOfNSelectionSoftKeyInfo m_PrachMessageButton;
        IOneOfNSelectionSoftKeyInfo m_DpcchButton;
        IOneOfNSelectionSoftKeyInfo m_EdpcchButton;
        IOneOfNSelectionSoftKeyInfo m_PrachPreambleButton;
        private IEnumParameter<RadioDevice> _radioDevice;
        IEnumParameter _syncTypeMs;
        IEnumParameter _syncTypeBs;
        RhoWcdmaMeasurement _theMeas;

        /// <summary>
        /// The data dictionary and measurement are also handed to the base as an object array; the
        /// fields below must be assigned before AddKeys runs.
        /// </summary>
        public SyncTypePanelInfo(IDataDictionary data, RhoWcdmaMeasurement meas)
            : base(data, new object[] { data, meas })
        {
            // Fetched with a direct cast rather than SafeGet like the two sync type parameters, so
            // an entry of another type makes this cast throw.
            _radioDevice = (IEnumParameter<RadioDevice>)data["Radio Device"];
            _syncTypeMs = data.SafeGet<IEnumParameter>("Sync Type for MS");
            _syncTypeBs = data.SafeGet<IEnumParameter>("Sync Type for BTS");
            _theMeas = meas;
            // Must come last, because AddKeys reads _radioDevice and binds either _syncTypeBs or
            // _syncTypeMs, which are assigned just above.
            AddKeys();
        }

        /// <summary>
        /// The key set is chosen once, from the Radio Device value at construction; nothing here
        /// rebuilds the panel if that parameter changes later.
        /// </summary>
        private void AddKeys()
        {
            Title = "Sync Type";
            Name = "_syncType";

            // Any Radio Device value other than BTS takes the MS branch.
            if (_radioDevice.Value == RadioDevice.BTS)
            {
                // CPICH is a branch key: selecting it opens a CPichPanelInfo sub-panel instead of
                // returning to the previous panel. The Antenna-2 CPICH key below opens the same
                // panel type.
                m_CpichButton = SoftKeyInfoFactory.CreateInstance(m_CpichButton);
                m_CpichButton.Name = "m_CpichButton";
                m_CpichButton.ButtonStyle = BranchStyle.ThreeLineLabelsAbove;
                m_CpichButton.LabelText1 = "CPICH";
                m_CpichButton.BranchContext = new SoftPanelActivationInfo(typeof(CPichPanelInfo));
                Add(m_CpichButton);

                // Passing null as the second label gives a single-line immediate-action key.
                m_SchButton = AddOneOfN("m_SchButton", "SCH", null);

                // Symbol Based is also a branch key; it opens SymbolBasedPanelInfo, where the
                // symbol rate and code number used for this sync type are edited.
                m_SymbolBasedButton = SoftKeyInfoFactory.CreateInstance(m_SymbolBasedButton);
                m_SymbolBasedButton.Name = "m_SymbolBasedButton";
                m_SymbolBasedButton.ButtonStyle = BranchStyle.Solo;
                m_SymbolBasedButton.LabelText1 = "Symbol Based";
                m_SymbolBasedButton.BranchContext = new SoftPanelActivationInfo(typeof(SymbolBasedPanelInfo));
                Add(m_SymbolBasedButton);

                m_Antenna2CpichButton = SoftKeyInfoFactory.CreateInstance(m_Antenna2CpichButton);
                m_Antenna2CpichButton.Name = "m_Antenna2CpichButton";
                m_Antenna2CpichButton.ButtonStyle = BranchStyle.TwoLine;
                m_Antenna2CpichButton.LabelText1 = "Antenna-2";
                m_Antenna2CpichButton.LabelText2 = "CPICH";
                m_Antenna2CpichButton.BranchContext = new SoftPanelActivationInfo(typeof(CPichPanelInfo));
                Add(m_Antenna2CpichButton);

                m_SttdDiffButton = AddOneOfN("m_SttdDiffButton", "STTD Diff", null);
                m_Ant1TstdSchButton = AddOneOfN("m_Ant1TstdSchButton", "Antenna-1", "TSTD SCH");
                m_Ant2TstdSchButton = AddOneOfN("m_Ant2TstdSchButton", "Antenna-2", "TSTD SCH");

                // Each key carries a distinct DemodSyncTypeBs member as its ButtonData, which is
                // the value the one-of-N list pairs with that key for the bound parameter.
                m_CpichButton.ButtonData = DemodSyncTypeBs.DpchCpich;
                m_SchButton.ButtonData = DemodSyncTypeBs.CommonPcpichSch;
                m_SymbolBasedButton.ButtonData = DemodSyncTypeBs.SymbolBased;
                m_Antenna2CpichButton.ButtonData = DemodSyncTypeBs.DpchAntenna2Cpich;
                m_SttdDiffButton.ButtonData = DemodSyncTypeBs.SttdDiff;
                m_Ant1TstdSchButton.ButtonData = DemodSyncTypeBs.Ant1TstSch;
                m_Ant2TstdSchButton.ButtonData = DemodSyncTypeBs.Ant2TstSch;

                // The panel and all seven BTS keys share one help context number.
                this.HelpContext = 17065;
                m_CpichButton.HelpContext = 17065;
                m_SchButton.HelpContext = 17065;
                m_SttdDiffButton.HelpContext = 17065;
                m_SymbolBasedButton.HelpContext = 17065;
                m_Antenna2CpichButton.HelpContext = 17065;
                m_Ant1TstdSchButton.HelpContext = 17065;
                m_Ant2TstdSchButton.HelpContext = 17065;

                // Branch keys and immediate-action keys are grouped in the same one-of-N list, so
                // all seven act as a single selection bound to _syncTypeBs.
                var list = new OneOfNInfoList(new IOneOfNSelectionInfo[]
                {
                    m_CpichButton, m_SchButton, m_SymbolBasedButton, m_Antenna2CpichButton,
                    m_SttdDiffButton, m_Ant1TstdSchButton, m_Ant2TstdSchButton
                });
                list.BindParameter = _syncTypeBs;
                OneOfNInfoListCollection.Add(list);
            }
            else
            {
                m_DpcchButton = AddOneOfN("m_DpcchButton", "DPCCH", null);
                // Because a second label is given, AddOneOfN switches this key to the TwoOrMore
                // style.
                m_EdpcchButton = AddOneOfN("m_EdpcchButton", "E-DPCCH", "C8(1):I");
                m_PrachMessageButton = AddOneOfN("m_PrachMessageButton", "PRACH", "Message");
                m_PrachPreambleButton = AddOneOfN("m_PrachPreambleButton", "PRACH", "Preamble");

                // The MS keys carry DemodSyncTypeMs members; these are matched against
                // _syncTypeMs, not the BTS parameter.
                m_DpcchButton.ButtonData = DemodSyncTypeMs.Dpcch;
                m_PrachMessageButton.ButtonData = DemodSyncTypeMs.PrachMessage;
                m_EdpcchButton.ButtonData = DemodSyncTypeMs.EDpcch;
                m_PrachPreambleButton.ButtonData = DemodSyncTypeMs.PrachPreamble;

                this.HelpContext = 17068;
                m_DpcchButton.HelpContext = 17068;
                m_EdpcchButton.HelpContext = 17068;
                m_PrachMessageButton.HelpContext = 17068;
                m_PrachPreambleButton.HelpContext = 17068;

                // The list order follows the order in which the four MS keys were added to the
                // panel.
                var list = new OneOfNInfoList(new IOneOfNSelectionInfo[]
                {
                    m_DpcchButton, m_EdpcchButton, m_PrachMessageButton, m_PrachPreambleButton
                });
                list.BindParameter = _syncTypeMs;
                OneOfNInfoListCollection.Add(list);
            }
        }

        /// <summary>
        /// Creates an immediate-action key whose click only returns to the previous panel. The
        /// style starts as One and becomes TwoOrMore when label2 is not null; for example,
        /// ("m_PrachMessageButton", "PRACH", "Message") yields a two-line key.
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo AddOneOfN(string name, string label, string label2 = null)
        {
            IOneOfNSelectionSoftKeyInfo ret = null;
            // The local is null here; only its declared type can steer the factory call to the
            // kind of key to create.
            ret = SoftKeyInfoFactory.CreateInstance(ret);
            ret.Name = name;
            ret.ButtonStyle = ImmediateActionStyle.One;
            ret.LabelText1 = label;

            // The handler sets no parameter; it just steps back to the previous panel.
            ret.Click = (object sender, EventArgs e) =>
            {
                this.Previous();
            };

            this.Add(ret);

            if (label2 != null)
            {
                ret.ButtonStyle = ImmediateActionStyle.TwoOrMore;
                ret.LabelText2 = label2;
            }

            return ret;
        }
    }

    #endregion
    #region CpichTimingEstPanel

    /// <summary>
    /// Reuses the shared CPICH timing estimation panel and only replaces the panel's help context
    /// and that of its PilotAidedTimingEst key.
    /// </summary>
    class CPichPanelInfo : Agilent.SA.Measurements.WcdmaSoftPanel.CpichTimingEstPanelInfo
    {
        public CPichPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary data)
            : base(data)
        {
            this.HelpContext = 17192;
            PilotAidedTimingEst.HelpContext = 17192;
        }
    }
    #endregion
    #region Symbol Boundary Panel for BTS
    /// <summary>
    /// Reuses the shared BTS symbol boundary panel and supplies the help numbers for this
    /// measurement.
    /// </summary>
    class RhoSymbolBoundaryBtsPanelInfo : SymbolBoundayBtsPanelInfo
    {
        public RhoSymbolBoundaryBtsPanelInfo(
            Agilent.SA.InstInterfaces.IDataDictionary data,
            object[] args)
            : base(data, args)
        {
            // Twenty-six help numbers, passed as one array to the base's BindHelpContext in the
            // order listed.
            int[] helpContext = new int[] {17075, 17156, 17157, 17158,
                17159, 17193, 17194, 17160, 17161, 17162, 17163, 17164, 17195, 
                17196, 17165, 17166, 17167, 17168, 17169, 17170, 17171, 17197, 17191, 17201, 17198, 17081};
            BindHelpContext(helpContext);
        }
    }
    #endregion

    #region Panel for Symbol Based selection
    /// <summary>
    /// Two active-function keys that edit the integer sync symbol rate and code number; this panel
    /// is reached through the Symbol Based branch key of the BTS sync type panel.
    /// </summary>
    class SymbolBasedPanelInfo : SoftPanelInfo
    {
        IActiveFunctionSoftKeyInfo m_SymbolRateButton;
        IActiveFunctionSoftKeyInfo m_CodeNumberButton;

        public SymbolBasedPanelInfo(IDataDictionary data)
            : base(data)
        {
            AddKeys();
        }

        private void AddKeys()
        {
            this.Title = "Symbol Based";
            this.Name = "_symbolbased";
            // Each key is bound straight to its parameter through SelectedDataParameter; no click
            // handler is attached.
            this.m_SymbolRateButton = this.AddActiveFunctionKey("_SymbolRateButton", "Symbol Rate", this._dataDictionary.SafeGet<IIntParameter>("Synchronization Symbol Rate"));
            this.m_CodeNumberButton = this.AddActiveFunctionKey("_CodeNumberButton", "Code Number", this._dataDictionary.SafeGet<IIntParameter>("Synchronization Code Number"));
            this.HelpContext = 17066;
            this.m_SymbolRateButton.HelpContext = 17066;
            // The code number key has its own help number; the panel and symbol rate key share
            // one.
            this.m_CodeNumberButton.HelpContext = 17067;
        }

        /// <summary>
        /// Builds a single-line active-function key bound to param and adds it to the panel.
        /// </summary>
        private IActiveFunctionSoftKeyInfo AddActiveFunctionKey(string name, string label, IParameter param)
        {
            IActiveFunctionSoftKeyInfo softkey = null;
            softkey = SoftKeyInfoFactory.CreateInstance(softkey);
            softkey.ButtonStyle = ActiveFunctionStyle.Solo;
            softkey.LabelText1 = label;
            softkey.Name = name;
            softkey.SelectedDataParameter = param;
            this.Add(softkey);
            return softkey;
        }
    }
    #endregion
    #region Slot Format for MS 
    /// <summary>
    /// Seven mutually exclusive keys, Auto and SF0 to SF5, bound to the enum "Slot Format"
    /// parameter; every key returns to the previous panel when clicked.
    /// </summary>
    class SlotFormatMsPanelInfo : SoftPanelInfo
    {
        IOneOfNSelectionSoftKeyInfo m_AutoButton;
        IOneOfNSelectionSoftKeyInfo m_Sf0Button;
        IOneOfNSelectionSoftKeyInfo m_Sf1Button;
        IOneOfNSelectionSoftKeyInfo m_Sf2Button;
        IOneOfNSelectionSoftKeyInfo m_Sf3Button;
        IOneOfNSelectionSoftKeyInfo m_Sf4Button;
        IOneOfNSelectionSoftKeyInfo m_Sf5Button;

        public SlotFormatMsPanelInfo(IDataDictionary data)
            : base(data)
        {
            AddKeys();
        }

        private void AddKeys()
        {
            this.Title = "Slot Format";
            this.Name = "_slotformat";
            this.HelpContext = 17070;

            // Unlike the sync type panel, this AddOneOfN sets ButtonData itself from its third
            // argument.
            m_AutoButton = AddOneOfN("m_AutoButton", "Auto", SlotFormatType.Auto);
            m_Sf0Button = AddOneOfN("m_Sf0Button", "SF0", SlotFormatType.SF0);
            m_Sf1Button = AddOneOfN("m_Sf1Button", "SF1", SlotFormatType.SF1);
            m_Sf2Button = AddOneOfN("m_Sf2Button", "SF2", SlotFormatType.SF2);
            m_Sf3Button = AddOneOfN("m_Sf3Button", "SF3", SlotFormatType.SF3);
            m_Sf4Button = AddOneOfN("m_Sf4Button", "SF4", SlotFormatType.SF4);
            m_Sf5Button = AddOneOfN("m_Sf5Button", "SF5", SlotFormatType.SF5);

            OneOfNInfoList oneOfN = new OneOfNInfoList(new IOneOfNSelectionInfo[] {
                m_AutoButton, 
                m_Sf0Button, 
                m_Sf1Button, 
                m_Sf2Button, 
                m_Sf3Button, 
                m_Sf4Button, 
                m_Sf5Button});

            // Bound after the list is built; the list holds the seven keys in the order they were
            // added.
            oneOfN.BindParameter = _dataDictionary.SafeGet<IEnumParameter>("Slot Format");
                
            OneOfNInfoListCollection.Add(oneOfN);
        }

        /// <summary>
        /// Creates a single-line immediate-action key carrying slotFormatType as its ButtonData;
        /// its click only goes back to the previous panel.
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo AddOneOfN(string name, string label, SlotFormatType slotFormatType)
        {
            IOneOfNSelectionSoftKeyInfo ret = null;
            ret = SoftKeyInfoFactory.CreateInstance(ret);
            ret.Name = name;
            ret.LabelText1 = label;
            ret.ButtonStyle = ImmediateActionStyle.One;

            ret.ButtonData = slotFormatType;

            ret.Click = (object sender, EventArgs e) =>
            {
                this.Previous();
            };

            this.Add(ret);

            return ret;
        }
    }

    #endregion

    #region Symbol Boundary Panel for MS
    /// <summary>
    /// Reuses the shared MS symbol boundary panel; the panel and its AutoKey share one help number,
    /// while CustomKey gets another.
    /// </summary>
    class RhoSymbolBoundaryMsPanelInfo : SymbolBoundayMsPanelInfo
    {
        public RhoSymbolBoundaryMsPanelInfo(
            Agilent.SA.InstInterfaces.IDataDictionary data,
            object[] args)
            : base(data, args)
        {
            this.HelpContext = 17082;

            AutoKey.HelpContext = 17082;
            CustomKey.HelpContext = 17083;
        }
    }
    #endregion

    #region Panel for Capture Interval selection
    /// <summary>
    /// Unlike the other panels, the bound parameter is a double, so this panel maps each key to a
    /// value in OnClick and decides which key is highlighted from value ranges.
    /// </summary>
    class CaptureIntervalPanelInfo : SoftPanelInfo
    {
        IOneOfNSelectionSoftKeyInfo m_ThreeSlotsButton;
        IOneOfNSelectionSoftKeyInfo m_OneSlotButton;
        IOneOfNSelectionSoftKeyInfo m_OneFrameButton;
        IDoubleParameter _captureInterval;

        public CaptureIntervalPanelInfo(IDataDictionary data)
            : base(data)
        {
            // May be null; the event hookup and both handlers check for that.
            _captureInterval = _dataDictionary.SafeGet<IDoubleParameter>("Frame Capture Interval");
            AddKeys();
            if (_captureInterval != null)
            {
                // Refreshes the highlighted key after every change to the value, including changes
                // made elsewhere.
                this.AddEventInfo(_captureInterval, new EventHandler(OnCaptureIntervalChanged), "AfterValueChanged", true);
            }
            // Runs the same refresh from ActiveContext, so the highlight is also recomputed
            // whenever the framework invokes that callback, not only when the value changes.
            this.ActiveContext = (object sender, EventArgs e) =>
            {
                OnCaptureIntervalChanged(sender, e);
            };
        }

        /// <summary>
        /// Method to add capture interval selection keys
        /// </summary>
        private void AddKeys()
        {
            Title = "Capture Intvl";
            Name = "_captureIntvl";

            // The keys are added in the order 1 slot, 3 slots, 1 frame, and the one-of-N list
            // below uses the same order.
            m_OneSlotButton = AddOneOfN("_oneSlot", "1 slot", CaptureIntervalType.OneSlots);
            m_ThreeSlotsButton = AddOneOfN("_threeSlot", "3 slots", CaptureIntervalType.ThreeSlots);
            m_OneFrameButton = AddOneOfN("_oneFrame", "1 frame", CaptureIntervalType.OneFrame);

            HelpContext = 17056;
            m_OneSlotButton.HelpContext = 17056;
            m_ThreeSlotsButton.HelpContext = 17056;
            m_OneFrameButton.HelpContext = 17056;

            OneOfNInfoList oneOfN = new OneOfNInfoList(new IOneOfNSelectionInfo[] {
                m_OneSlotButton, 
                m_ThreeSlotsButton, 
                m_OneFrameButton});

            // The list is bound to the double parameter even though its keys carry
            // CaptureIntervalType values; OnClick writes the matching double itself.
            oneOfN.BindParameter = _captureInterval;
            OneOfNInfoListCollection.Add(oneOfN);
        }

        private IOneOfNSelectionSoftKeyInfo AddOneOfN(string name, string label, CaptureIntervalType intervalType)
        {
            IOneOfNSelectionSoftKeyInfo ret = null;
            ret = SoftKeyInfoFactory.CreateInstance(ret);
            ret.Name = name;
            ret.LabelText1 = label;
            ret.ButtonStyle = ImmediateActionStyle.One;

            ret.ButtonData = intervalType;

            // Here the click goes to OnClick, which writes the parameter before going back.
            ret.Click = (object sender, EventArgs e) =>
            {
                this.OnClick(sender, e);
            };

            this.Add(ret);

            return ret;
        }

        /// <summary>
        /// Reads the enum from the clicked key's ButtonData and writes the matching double. For
        /// example, the "3 slots" key writes 0.2, which OnCaptureIntervalChanged then maps back to
        /// the 3 slots key. With a null parameter nothing is written, but the panel still goes
        /// back.
        /// </summary>
        private void OnClick(object sender, EventArgs e)
        {
            // The cast assumes the sender is a SoftKeyBase whose ButtonData holds a
            // CaptureIntervalType, as every key made by AddOneOfN does.
            SoftKeyBase key = (SoftKeyBase)sender;
            CaptureIntervalType intervalType = (CaptureIntervalType)key.ButtonData;
            if (_captureInterval != null)
            {
                if (intervalType == CaptureIntervalType.OneSlots)
                {
                    _captureInterval.Value = 0.067; // 1 slot
                }
                else if (intervalType == CaptureIntervalType.ThreeSlots)
                {
                    _captureInterval.Value = 0.2; // 3 slots
                }
                else if (intervalType == CaptureIntervalType.OneFrame)
                {
                    _captureInterval.Value = 1.0; // one frame
                }
            }
            Previous();
        }

        private void OnCaptureIntervalChanged(object sender, EventArgs e)
        {
            // All three keys are reset first so that at most one stays Focused after the range
            // checks.
            m_OneSlotButton.KeyState = SoftKeyStates.Normal;
            m_ThreeSlotsButton.KeyState = SoftKeyStates.Normal;
            m_OneFrameButton.KeyState = SoftKeyStates.Normal;
            if (_captureInterval != null)
            {
                double captureInterval = _captureInterval.Value;
                // Values below 0.2 focus 1 slot, from 0.2 up to below 1.0 focus 3 slots, and 1.0
                // or more focus 1 frame. A value set elsewhere, such as 0.5, still focuses the 3
                // slots key, and a NaN value matches no branch and leaves all three Normal.
                if (captureInterval < 0.2)
                {
                    m_OneSlotButton.KeyState = SoftKeyStates.Focused;
                }
                else if (captureInterval >= 0.2 && captureInterval < 1.0)
                {
                    m_ThreeSlotsButton.KeyState = SoftKeyStates.Focused;
                }
                else if (captureInterval >= 1.0)
                {
                    m_OneFrameButton.KeyState = SoftKeyStates.Focused;
                }
            }
        }
    }
    #endregion

    #region Panel for Limits
    /// <summary>
    /// This class creates the soft key panel for RMS EVM, Freq Error and Peak EVM 
    /// limit setting
    /// </summary>
    class MeasSetupLimitsPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Seven active-function keys, each bound directly to one limit or CPICH parameter; none of
        /// them gets a click handler.
        /// </summary>
        IActiveFunctionSoftKeyInfo m_RmsEvmButton;
        IActiveFunctionSoftKeyInfo m_FreqErrorButton;
        IActiveFunctionSoftKeyInfo m_PeakEvmButton;
        IActiveFunctionSoftKeyInfo m_PeakCdeButton;
        IActiveFunctionSoftKeyInfo m_CpichReferenceButton;
        IActiveFunctionSoftKeyInfo m_CpichToleranceButton;
        IActiveFunctionSoftKeyInfo m_RhoButton;

        public MeasSetupLimitsPanelInfo(IDataDictionary data)
            : base(data)
        {
            AddKeys();
        }

        private void AddKeys()
        {
            Title = "Limits";
            Name = "_limits";

            // Giving a key this supplemental text makes AddActiveFunctionKey use the
            // three-or-more-line style.
            string supplemental = "(Composite)";

            m_RmsEvmButton = AddActiveFunctionKey("m_RmsEvmButton", "RMS EVM", null, supplemental);
            m_PeakEvmButton = AddActiveFunctionKey("m_PeakEvmButton", "Peak EVM", null, supplemental);
            m_RhoButton = AddActiveFunctionKey("m_RhoButton", "Rho", null, supplemental);

            m_PeakCdeButton = AddActiveFunctionKey("m_PeakCdeButton", "Peak Code", "Domain Error", null);
            m_FreqErrorButton = AddActiveFunctionKey("m_FreqErrorButton", "Freq Error", null, null);
            m_CpichReferenceButton = AddActiveFunctionKey("m_CpichReferenceButton", "CPICH", "Reference", null);
            m_CpichToleranceButton = AddActiveFunctionKey("m_CpichToleranceButton", "CPICH", "Tolerance", null);

            // The parameters are fetched as different types, double, frequency or relative
            // amplitude, each matching how that limit is stored.
            m_RmsEvmButton.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("RMS EVM Limit");
            m_FreqErrorButton.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameter>("Frequency Error Limit");
            m_PeakEvmButton.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("Peak EVM Limit");
            m_PeakCdeButton.SelectedDataParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("Peak CDE Limit");
            m_CpichReferenceButton.SelectedDataParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("CPICH Reference Power");
            m_CpichToleranceButton.SelectedDataParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("CPICH Tolerance");
            m_RhoButton.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("Rho (Composite) Limit");

            // The panel has its own help number, and each key gets a separate one.
            HelpContext = 17141;

            m_RmsEvmButton.HelpContext = 17058;
            m_PeakEvmButton.HelpContext = 17059;
            m_RhoButton.HelpContext = 17060;
            m_PeakCdeButton.HelpContext = 17061;
            m_FreqErrorButton.HelpContext = 17062;
            m_CpichReferenceButton.HelpContext = 17063;
            m_CpichToleranceButton.HelpContext = 17064;
        }

        /// <summary>
        /// Picks the style by precedence: Solo, then TwoLine if label2 is given, then
        /// ThreeOrMoreLine if supplemental is given, which overrides TwoLine. For example, "Peak
        /// Code"/"Domain Error" becomes TwoLine, and "RMS EVM" with "(Composite)" becomes
        /// ThreeOrMoreLine.
        /// </summary>
        private IActiveFunctionSoftKeyInfo AddActiveFunctionKey(string name, string label1, string label2, string supplemental)
        {
            IActiveFunctionSoftKeyInfo afKey = null;
            afKey = SoftKeyInfoFactory.CreateInstance(afKey);
            afKey.Name = name;
            afKey.ButtonStyle = ActiveFunctionStyle.Solo;
            afKey.LabelText1 = label1;
            if (label2 != null)
            {
                afKey.ButtonStyle = ActiveFunctionStyle.TwoLine;
                afKey.LabelText2 = label2;
            }
            if (supplemental != null)
            {
                afKey.ButtonStyle = ActiveFunctionStyle.ThreeOrMoreLine;
                afKey.SupplementalText = supplemental;
            }
            Add(afKey);

            return afKey;
        }
    }
    #endregion
}
#pragma warning restore 1591
