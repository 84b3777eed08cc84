/*
 * Builds the Meas Setup soft-key panel for the WCDMA Rho measurement. Each key is bound to a named
 * parameter in the data dictionary, and the radio device setting at construction decides which
 * keys appear. The constructor caches the parameters, calls AddKeys to create and place the keys,
 * then registers AfterValueChanged handlers. Those handlers keep the readback text on the capture
 * interval, sync type, slot format, sync start slot and primary scramble code keys in step with
 * the parameter values. The same handlers run again whenever the panel becomes active. AddKeys
 * runs only from the constructor, so the BTS or MS key set is fixed for the life of a panel
 * instance.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Agilent.SA.LogicalLicenseInterfaces;
using Agilent.SA.Measurements.WcdmaEnums;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.WcdmaRho
{
    /// <summary>
    /// RHO measurmeent meas setup panel
    /// </summary>
    internal class MeasSetupPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Soft keys created in AddKeys. Some are configured for both devices but are added to the
        /// panel only in the BTS or only in the MS branch there.
        /// </summary>
        private IActiveFunctionSoftKeyInfo m_AvgNumberButton;
        private IRotarySoftKeyInfo m_AvgModeButton;
        private IBranchSoftKeyInfo m_Limits;
        private IActiveFunctionSoftKeyInfo m_MeasOffsetButton;
        private IOneOfNBranchSoftKeyInfo m_CaptureIntvlButton;
        private IOneOfNBranchSoftKeyInfo m_SyncTypeButton;
        private IOneOfNBranchSoftKeyInfo m_SymbolBoundaryButton;
        private IActiveFunctionSoftKeyInfo m_ScrambleCodeOffsetButton;
        private IRotarySoftKeyInfo m_ScrambleCodeType;
        private IActiveFunctionSoftKeyInfo m_SyncStartSlotButton;
        private IOneOfNBranchSoftKeyInfo m_PScrambleCodeButton;
        private IOneOfNBranchSoftKeyInfo m_SlotFormat;
        private IRotarySoftKeyInfo m_TransientPeriodButton;
        private IActiveFunctionSoftKeyInfo m_PreambleSigButton;
        private IActiveFunctionSoftKeyInfo m_ScrambleCodeButton;
        private IGreenSoftKeyInfo m_RestoreButton;
        private IBranchSoftKeyInfo m_Advanced;
        /// <summary>
        /// Parameters cached by the constructor. Every one except _radioDevice is fetched with
        /// SafeGet, and the constructor registers a handler on a fetched parameter only when it was
        /// found.
        /// </summary>
        private IEnumParameter<RadioDevice> _radioDevice;
        private IDoubleParameter _captureInterval;
        private IEnumParameter _syncTypeBts;
        private IEnumParameter _syncTypeMs;
        private IEnumParameter _symbolBoundaryBs;
        private IEnumParameter _symbolBoundaryMs;
        private IEnumParameter _slotFormat;
        private IBooleanParameter _syncStartSlotEnabled;
        private IIntParameter _syncStartSlot;
        private IBooleanParameter _primaryScrambleCodeAuto;
        private IIntParameter _primaryScrambleCode;
        private IDoubleParameter _primaryScrambleCodeDetected;
        /// <summary>
        /// Measurement and view passed to the constructor. Branch contexts for Sync Type and the
        /// hex entry panel use them, and the Meas Preset key uses the measurement.
        /// </summary>
        private RhoWcdmaMeasurement _theMeas;
        private MeasurementViewContainer _theView;

        /// <summary>
        /// The parameters, measurement and view must be stored before AddKeys runs. AddKeys reads
        /// _radioDevice, _syncTypeMs and the symbol boundary parameters, and passes
        /// _dataDictionary, _theMeas and _theView into branch panel contexts.
        /// </summary>
        [SuppressMessage("Microsoft.Compatibility", "CA1806", Justification = "IDataObject subclasses cannot be set to unknown/zero values")]
        public MeasSetupPanelInfo(IDataDictionary data, RhoWcdmaMeasurement meas, MeasurementViewContainer view)
            : base(data, data, meas, view)
        {
            // Unlike the other lookups, this is a direct cast on the dictionary indexer. AddKeys
            // reads _radioDevice.Value with no null check, so the Radio Device entry must exist
            // before the panel is built.
            _radioDevice = (IEnumParameter<RadioDevice>)data["Radio Device"];
            _captureInterval = _dataDictionary.SafeGet<IDoubleParameter>("Frame Capture Interval");
            _syncTypeBts = _dataDictionary.SafeGet<IEnumParameter>("Sync Type for BTS");
            _syncTypeMs = _dataDictionary.SafeGet<IEnumParameter>("Sync Type for MS");
            _symbolBoundaryBs = _dataDictionary.SafeGet<IEnumParameter>("Symbol Boundary BTS");
            _symbolBoundaryMs = _dataDictionary.SafeGet<IEnumParameter>("Symbol Boundary MS");
            _slotFormat = _dataDictionary.SafeGet<IEnumParameter>("Slot Format");
            _syncStartSlotEnabled = _dataDictionary.SafeGet<IBooleanParameter>("Sync Start Slot State");
            _syncStartSlot = _dataDictionary.SafeGet<IIntParameter>("Sync Start Slot");
            _primaryScrambleCodeAuto = _dataDictionary.SafeGet<IBooleanParameter>("Primary Scramble Code Auto");
            _primaryScrambleCode = _dataDictionary.SafeGet<IIntParameter>("Primary Scramble Code");
            // The key string is used exactly as written, and it must match the dictionary entry.
            // The same string is passed to PScrambleCodePanelInfo in AddKeys, so both sides refer
            // to the same detected-code parameter.
            _primaryScrambleCodeDetected = _dataDictionary.SafeGet<IDoubleParameter>("Detected Primary Scrmable Code");
            _theMeas = meas;
            _theView = view;

            // Add keys to panel
            AddKeys();

            // The handlers are registered after AddKeys because they write to keys that AddKeys
            // creates, such as m_CaptureIntvlButton and m_SyncTypeButton.
            if (_captureInterval != null)
            {
                AddEventInfo(_captureInterval, OnCaptureIntervalChanged, "AfterValueChanged", true);
            }

            // Capture on data param changes
            if (_syncTypeBts != null)
            {
                AddEventInfo(_syncTypeBts, OnSyncTypeBtsChanged, "AfterValueChanged", true);
            }
            if (_syncTypeMs != null)
            {
                AddEventInfo(_syncTypeMs, OnSyncTypeMsChanged, "AfterValueChanged", true);
            }
            if (_slotFormat != null)
            {
                AddEventInfo(_slotFormat, OnSlotFormatValueChanged, "AfterValueChanged", true);
            }

            if (_syncStartSlotEnabled != null)
            {
                AddEventInfo(_syncStartSlotEnabled, OnSyncStartSlotEnableChanged, "AfterValueChanged", true);
            }

            // Only changes to the manual code trigger a refresh here. The auto flag and the
            // detected code have no handler of their own. Their changes appear on the next
            // activation or the next manual-code change.
            if (_primaryScrambleCode != null)
            {
                AddEventInfo(_primaryScrambleCode, OnPrimaryScrambleCodeChanged, "AfterValueChanged", true);
            }

            // Capture on panel activation
            ActiveContext = delegate (object sender, EventArgs e)
            {
                // On activation, every readback handler runs so that values changed while the
                // panel was hidden are shown. Only the sync type handler for the current device is
                // called, because both handlers write to the shared m_SyncTypeButton.
                OnCaptureIntervalChanged(sender, e);
                // If the Radio Device parameter is absent, neither sync type handler runs and the
                // Sync Type readback keeps its previous text.
                if (_radioDevice != null)
                {
                    if (_radioDevice.Value == RadioDevice.Bts)
                    {
                        OnSyncTypeBtsChanged(sender, e);
                    }
                    else
                    {
                        OnSyncTypeMsChanged(sender, e);
                    }
                }
                OnSlotFormatValueChanged(sender, e);
                OnSyncStartSlotEnableChanged(sender, e);
                OnPrimaryScrambleCodeChanged(sender, e);
            };
        }

        #region private methods
        /// <summary>
        /// AddKeys
        /// </summary>
        private void AddKeys()
        {
            // Key positions follow the order of the Add and AddBlankKey calls. Six common keys are
            // added first, counting one blank, and Sync Type makes seven. Each device branch then
            // adds five keys, which makes twelve. Three blanks and the Spectrum, Advanced and Meas
            // Preset keys bring the panel to eighteen slots for either device.
            Title = "Meas Setup";
            Name = "_measSetup";
            this.HelpContext = 17140;

            // ------------------------------Avg Number:
            m_AvgNumberButton = SoftKeyInfoFactory.CreateInstance(m_AvgNumberButton);
            m_AvgNumberButton.Name = "m_AvgNumberButton";
            m_AvgNumberButton.ButtonStyle = ActiveFunctionStyle.BinaryOffOn;
            m_AvgNumberButton.BinaryLeftText = "On";
            m_AvgNumberButton.BinaryRightText = "Off";
            m_AvgNumberButton.LabelText1 = "Avg Number";
            m_AvgNumberButton.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("Average Number");
            m_AvgNumberButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("Average State");
            // The On/Off toggle is seeded from the current Average State value. This reads the
            // parameter directly, so Average State must exist in the dictionary.
            m_AvgNumberButton.BinaryToggle = _dataDictionary.SafeGet<IBooleanParameter>("Average State").Value;
            m_AvgNumberButton.HelpContext = 17053;
            Add(m_AvgNumberButton);

            // Avg Mode:
            m_AvgModeButton = SoftKeyInfoFactory.CreateInstance(m_AvgModeButton);
            m_AvgModeButton.HelpContext = 17054;
            m_AvgModeButton.Name = "m_AvgModeButton";
            m_AvgModeButton.ButtonStyle = RotaryStyle.TwoItemRotate;
            m_AvgModeButton.LabelText1 = "Avg Mode";
            m_AvgModeButton.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("Average Mode");
            m_AvgModeButton.AddElement("Exp", ExpRepeatParameter.ExpRepeat.Exp);
            m_AvgModeButton.AddElement("Repeat", ExpRepeatParameter.ExpRepeat.Repeat);

            Add(m_AvgModeButton);

            // Frame Capture interval
            m_CaptureIntvlButton = SoftKeyInfoFactory.CreateInstance(m_CaptureIntvlButton);
            m_CaptureIntvlButton.Name = "m_CaptureIntvlButton";
            m_CaptureIntvlButton.ButtonStyle = OneOfNBranchStyle.Button1Line;
            m_CaptureIntvlButton.LabelText1 = "Capture Intvl";
            m_CaptureIntvlButton.HelpContext = 17056;
            // The readback for this branch key is filled in by OnCaptureIntervalChanged, not here.
            m_CaptureIntvlButton.BranchContext = new SoftPanelActivationInfo(typeof(CaptureIntervalPanelInfo));
            Add(m_CaptureIntvlButton);

            // Meas Offset
            m_MeasOffsetButton = SoftKeyInfoFactory.CreateInstance(m_MeasOffsetButton);
            m_MeasOffsetButton.Name = "m_MeasOffsetButton";
            m_MeasOffsetButton.ButtonStyle = ActiveFunctionStyle.Standard;
            m_MeasOffsetButton.LabelText1 = "Meas Offset";
            m_MeasOffsetButton.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("Meas Offset");
            m_MeasOffsetButton.HelpContext = 17057;
            Add(m_MeasOffsetButton);
 
            // ------------------- Limits:
            m_Limits = SoftKeyInfoFactory.CreateInstance(m_Limits);
            m_Limits.Name = "m_Limits";
            m_Limits.ButtonStyle = BranchStyle.Branch;
            m_Limits.LabelText1 = "Limits";
            m_Limits.HelpContext = 17141;
            m_Limits.BranchContext = new SoftPanelActivationInfo(typeof(MeasSetupLimitsPanelInfo));
            Add(m_Limits);

            // This blank fills slot six, so Sync Type lands in slot seven.
            AddBlankKey();

            // ------------------- Sync Type:
            m_SyncTypeButton = SoftKeyInfoFactory.CreateInstance(m_SyncTypeButton);
            m_SyncTypeButton.Name = "m_SyncTypeButton";
            m_SyncTypeButton.ButtonStyle = OneOfNBranchStyle.Button1Line;
            m_SyncTypeButton.LabelText1 = "Sync Type";
            m_SyncTypeButton.Readback1 = ""; // Will be set in caller function OnSyncTypeBtsChanged
            // Unlike the Limits and Capture Intvl branches, the Sync Type panel receives the
            // dictionary and the measurement. Its readback is written by OnSyncTypeBtsChanged or
            // OnSyncTypeMsChanged.
            m_SyncTypeButton.BranchContext = new SoftPanelActivationInfo(typeof(SyncTypePanelInfo), this._dataDictionary, this._theMeas);
            Add(m_SyncTypeButton);

            // ------------------- Slot Format:
            m_SlotFormat = SoftKeyInfoFactory.CreateInstance(m_SlotFormat);
            m_SlotFormat.Name = "m_SlotFormat";
            m_SlotFormat.ButtonStyle = OneOfNBranchStyle.Button1Line;
            m_SlotFormat.LabelText1 = "Slot Format";
            m_SlotFormat.Readback1 = ""; // Will be set in caller function OnSlotFormatValueChanged
            // Slot Format is configured here for both devices, but the MS branch below adds it
            // only when the MS sync type is DPCCH or EDPCCH.
            m_SlotFormat.BranchContext = new SoftPanelActivationInfo(typeof(SlotFormatMsPanelInfo));

            // ------------------- Scramble Code: 
            m_ScrambleCodeButton = SoftKeyInfoFactory.CreateInstance(m_ScrambleCodeButton);
            m_ScrambleCodeButton.Name = "m_ScrambleCodeButton"; 
            m_ScrambleCodeButton.ButtonStyle = ActiveFunctionStyle.Standard; 
            m_ScrambleCodeButton.LabelText1 = "Scramble Code";
            m_ScrambleCodeButton.SelectedDataParameter = _dataDictionary.SafeGet<IStringParameter>("Scramble Code Hex");
            // The hex entry panel edits the same Scramble Code Hex string parameter that this key
            // displays, so the key's value follows the entry made there.
            m_ScrambleCodeButton.BranchContext = new SoftPanelActivationInfo(
                                typeof(HexInputPanelInfo),
                                _dataDictionary,
                                _theView,
                                "Scramble Code Hex",
                                "Scramble Code",
                                17073,
                                6);

            // ------------------- P-Scramble Code: 
            m_PScrambleCodeButton = SoftKeyInfoFactory.CreateInstance(m_PScrambleCodeButton);
            m_PScrambleCodeButton.Name = "m_PScrambleCodeButton";
            m_PScrambleCodeButton.ButtonStyle = OneOfNBranchStyle.Button2Line;
            m_PScrambleCodeButton.LabelText1 = "P-Scramble";
            m_PScrambleCodeButton.LabelText2 = "Code";
            m_PScrambleCodeButton.HelpContext = 17069;
            // The three parameter names must match the ones cached in the constructor. This keeps
            // the readback from OnPrimaryScrambleCodeChanged consistent with what the branch panel
            // edits. OnPScrambleCodePanelCreated is invoked when that panel is created.
            m_PScrambleCodeButton.BranchContext = new SoftPanelActivationInfo(                                                                              typeof(PScrambleCodePanelInfo),
                                                                              new EventHandler(OnPScrambleCodePanelCreated),
                                                                              "Primary Scramble Code",
                                                                              "Primary Scramble Code Auto",
                                                                              "Detected Primary Scrmable Code",
                                                                              WCDMAType.RhoWcdma);
            // The readback stays empty until OnPrimaryScrambleCodeChanged runs, either on a
            // manual-code change or on panel activation.
            m_PScrambleCodeButton.Readback1 = "";
            
            // ------------------- Scramble Code Offset: // Added only for BS
            m_ScrambleCodeOffsetButton = SoftKeyInfoFactory.CreateInstance(m_ScrambleCodeOffsetButton);
            m_ScrambleCodeOffsetButton.Name = "m_ScrambleCodeOffsetButton";
            m_ScrambleCodeOffsetButton.ButtonStyle = ActiveFunctionStyle.Button2Line;
            m_ScrambleCodeOffsetButton.LabelText1 = "Scramble";
            m_ScrambleCodeOffsetButton.LabelText2 = "Code Offset";
            m_ScrambleCodeOffsetButton.HelpContext = 17072;
            m_ScrambleCodeOffsetButton.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("Scramble Code Offset");

            // Sync Start Slot
            m_SyncStartSlotButton = SoftKeyInfoFactory.CreateInstance(m_SyncStartSlotButton);
            m_SyncStartSlotButton.Name = "m_SyncStartSlotButton";
            m_SyncStartSlotButton.ButtonStyle = ActiveFunctionStyle.BinaryOffOn;
            m_SyncStartSlotButton.LabelText1 = "Sync Start Slt";
            m_SyncStartSlotButton.BinaryLeftText = "On";
            m_SyncStartSlotButton.BinaryRightText = "Off";
            m_SyncStartSlotButton.HelpContext = 17088;
            m_SyncStartSlotButton.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("Sync Start Slot");
            m_SyncStartSlotButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("Sync Start Slot State");

            // UserEnabled is set once here. Enabled is switched separately by
            // OnSyncTypeBtsChanged, which turns the key off for STTD Diff sync.
            m_SyncStartSlotButton.UserEnabled = true;

            // Scramble Code Type
            m_ScrambleCodeType = SoftKeyInfoFactory.CreateInstance(m_ScrambleCodeType);
            m_ScrambleCodeType.Name = "m_ScrambleCodeType";
            m_ScrambleCodeType.ButtonStyle = RotaryStyle.FourItemRotate;
            m_ScrambleCodeType.LabelText1 = "Scramble";
            m_ScrambleCodeType.LabelText2 = "Code Type";
            m_ScrambleCodeType.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("Scramble Code Type");
            m_ScrambleCodeType.AddElement("Std", AlternativeScrambleCodeType.STD);
            m_ScrambleCodeType.AddElement("Left", AlternativeScrambleCodeType.ALT1);
            m_ScrambleCodeType.AddElement("Right", AlternativeScrambleCodeType.ALT2);
            m_ScrambleCodeType.HelpContext = 17074;

            // Preamble Signature (MS)
            m_PreambleSigButton = SoftKeyInfoFactory.CreateInstance(m_PreambleSigButton);
            m_PreambleSigButton.Name = "m_PreambleSigButton";
            m_PreambleSigButton.ButtonStyle = ActiveFunctionStyle.Binary2LabelOffOn;
            m_PreambleSigButton.LabelText1 = "Preamble Sig";
            m_PreambleSigButton.BinaryLeftText = "Auto";
            // This key's parameters are bound only in the MS branch, and only in the case where
            // the key is added.
            m_PreambleSigButton.BinaryRightText = "Man";

            // Symbol Boundary
            m_SymbolBoundaryButton = SoftKeyInfoFactory.CreateInstance(m_SymbolBoundaryButton);
            m_SymbolBoundaryButton.Name = "m_SymbolBoundaryButton";
            m_SymbolBoundaryButton.ButtonStyle = OneOfNBranchStyle.Button2Line;
            m_SymbolBoundaryButton.LabelText1 = "Symbol";
            m_SymbolBoundaryButton.LabelText2 = "Boundary";
            m_SymbolBoundaryButton.Readback1 = ""; // Will be set later by setting Sym Boundary panel
            m_SymbolBoundaryButton.HelpContext = 17075;
            
            // Transient period
            m_TransientPeriodButton = SoftKeyInfoFactory.CreateInstance(m_TransientPeriodButton);
            m_TransientPeriodButton.Name = "m_TransientPeriodButton";
            m_TransientPeriodButton.ButtonStyle = RotaryStyle.FourItemRotate2LabelMode;
            m_TransientPeriodButton.LabelText1 = "Transient";
            m_TransientPeriodButton.LabelText2 = "Period";
            m_TransientPeriodButton.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("Transient Period Exclude");
            m_TransientPeriodButton.AddElement("Include", TransientType.INCLUDE);
            m_TransientPeriodButton.AddElement("Exclude", TransientType.EXCLUDE);
            m_TransientPeriodButton.HelpContext = 17089;

            // --------------------- Spectrum Inversion:
            m_SpectrumButton = SoftKeyInfoFactory.CreateInstance(m_SpectrumButton);
            m_SpectrumButton.Name = "m_SpectrumButton";
            m_SpectrumButton.ButtonStyle = RotaryStyle.TwoItemRotate;
            m_SpectrumButton.LabelText1 = "Spectrum";
            m_SpectrumButton.HelpContext = 17090;
            m_SpectrumButton.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("Spectrum Inversion");
            m_SpectrumButton.AddElement("Normal", SpectrumType.INV_SPECTRUM_OFF);
            m_SpectrumButton.AddElement("Invert", SpectrumType.INV_SPECTRUM_ON);

            // ------------------- Advanced:
            m_Advanced = SoftKeyInfoFactory.CreateInstance(m_Advanced);
            m_Advanced.Name = "m_Advanced";
            m_Advanced.ButtonStyle = BranchStyle.Branch;
            m_Advanced.LabelText1 = "Advanced";
            m_Advanced.HelpContext = 17143;
            m_Advanced.BranchContext = new SoftPanelActivationInfo(typeof(AdvancedPanelInfo));

            // ------------------- Restore Defaults:
            m_RestoreButton = SoftKeyInfoFactory.CreateInstance(m_RestoreButton);
            m_RestoreButton.Name = "m_RestoreButton";
            m_RestoreButton.ButtonStyle = GreenButtonStyle.Button1Line;
            m_RestoreButton.LabelText1 = "Meas Preset";
            // The stored measurement is cast to MeasurementBase to reach Preset. Clicking the key
            // resets the measurement's settings through that call.
            m_RestoreButton.Click += delegate (object sender, EventArgs e)
            {
                ((MeasurementBase)_theMeas).Preset();
            };
            m_RestoreButton.HelpContext = 17103;


            // Each branch adds five keys into slots eight to twelve. For example, BTS gives
            // P-Scramble Code, Scramble Code Offset, Scramble Code Type, Symbol Boundary and Sync
            // Start Slot. Symbol Boundary is bound to the BTS or MS enum and opens the matching
            // boundary panel.
            if (_radioDevice.Value == RadioDevice.Bts)
            {
                m_SyncTypeButton.HelpContext = 17065;
                Add(m_PScrambleCodeButton);
                Add(m_ScrambleCodeOffsetButton);
                Add(m_ScrambleCodeType);
                Add(m_SymbolBoundaryButton);
                m_SymbolBoundaryButton.BranchContext = new SoftPanelActivationInfo(typeof(RhoSymbolBoundaryBtsPanelInfo));
                Add(m_SyncStartSlotButton);
                m_SymbolBoundaryButton.SelectedEnumParameter = _symbolBoundaryBs;
            }
            else
            {
                m_SyncTypeButton.HelpContext = 17068;
                m_SlotFormat.HelpContext = 17070;
                m_ScrambleCodeButton.HelpContext = 17073;
                m_SymbolBoundaryButton.HelpContext = 17082;
                m_SyncStartSlotButton.HelpContext = 17088;
                m_PreambleSigButton.HelpContext = 17071;

                // The MS sync type at construction decides between Slot Format and Preamble Sig
                // for slot eight. DPCCH or EDPCCH adds Slot Format, and any other value, such as
                // PRACH preamble, adds Preamble Sig. This cast reads _syncTypeMs directly, so that
                // parameter must exist in MS mode.
                DemodSyncTypeMs syncType = (DemodSyncTypeMs)this._syncTypeMs.Value;
                if (syncType == DemodSyncTypeMs.Dpcch || syncType == DemodSyncTypeMs.Epsch)
                {
                    Add(m_SlotFormat); //Add it to MS
                    // Capture on data param changes
                    IEnumParameter _slotFormat = _dataDictionary.SafeGet<IEnumParameter>("Slot Format");
                    AddEventInfo(_slotFormat, OnSlotFormatValueChanged, "AfterValueChanged", true);
                    m_SlotFormat.Enabled = true;
                    m_SlotFormat.Visible = true;

                    
                    // Preamble Sig is hidden in this case, but it is never added to the panel
                    // here, so Slot Format alone takes slot eight.
                    m_PreambleSigButton.Visible = false;
                }
                else
                {
                    Add(m_PreambleSigButton); //Add it to MS

                    m_PreambleSigButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("Preamble Signature Auto");
                    m_PreambleSigButton.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("Preamble Signature");
                    m_PreambleSigButton.Enabled = true;
                    m_PreambleSigButton.Visible = true;
                    // Slot Format is hidden in the preamble case, so OnSlotFormatValueChanged may
                    // still write its readback while nothing shows it.
                    m_SlotFormat.Visible = false;
                }

                Add(m_ScrambleCodeButton);
                Add(m_SyncStartSlotButton);
                Add(m_SymbolBoundaryButton);
                m_SymbolBoundaryButton.BranchContext = new SoftPanelActivationInfo(typeof(RhoSymbolBoundaryMsPanelInfo));

                Add(m_TransientPeriodButton);
                m_SymbolBoundaryButton.SelectedEnumParameter = _symbolBoundaryMs;
            }

            // These three blanks fill slots thirteen to fifteen, so Spectrum, Advanced and Meas
            // Preset land in slots sixteen to eighteen for both devices.
            AddBlankKey();
            AddBlankKey();
            AddBlankKey();

            Add(m_SpectrumButton);
            Add(m_Advanced);
            Add(m_RestoreButton);
        }


        /// <summary>
        /// Callback method to display the readback of the frame capture interval softkey
        /// </summary>
        private void OnCaptureIntervalChanged(object sender, EventArgs e)
        {
            // The parameter is fetched again from the dictionary rather than taken from the field.
            // A missing entry leaves the readback unchanged.
            IDoubleParameter  _captureInterval = _dataDictionary.SafeGet<IDoubleParameter>("Frame Capture Interval");
            if (_captureInterval != null)
            {
                // The value is mapped to three bands. Below 0.2 shows "1 slot", 0.2 up to but
                // excluding 1 shows "3 slots", and 1 or more shows "1 frame". For example, 0.5
                // fails the first test and passes the second, giving "3 slots".
                double captureInterval = (double)_captureInterval.Value;
                if (captureInterval < 200 / 1000.0)
                {
                    m_CaptureIntvlButton.Readback1 = "1 slot";
                }
                else if (captureInterval >= 200 / 1000.0 && captureInterval < 1d)
                {
                    m_CaptureIntvlButton.Readback1 = "3 slots";
                }
                else if (captureInterval >= 1)
                {
                    m_CaptureIntvlButton.Readback1 = "1 frame";
                }
            }
        }


        /// <summary>
        /// Sync Start Slot is disabled only for the BtsDiff sync type, shown as "STTD Diff", and
        /// enabled for every other value.
        /// </summary>
        private void OnSyncTypeBtsChanged(object sender, EventArgs e)
        {
            DemodSyncTypeBs syncType = (DemodSyncTypeBs)this._syncTypeBts.Value;
            if (syncType == DemodSyncTypeBs.BtsDiff)
                this.m_SyncStartSlotButton.Enabled = false;
            else
                this.m_SyncStartSlotButton.Enabled = true;

            // Single-readback types use Button1Line and set only Readback1. The TSTD types switch
            // to Button1Line2Readback and set both lines. A value that matches no case leaves the
            // style and text as they were.
            switch (syncType)
            {
                case DemodSyncTypeBs.Cpich:
                    m_SyncTypeButton.ButtonStyle = OneOfNBranchStyle.Button1Line;
                    m_SyncTypeButton.Readback1 = "CPICH";
                    break;
                case DemodSyncTypeBs.Psch:
                    m_SyncTypeButton.ButtonStyle = OneOfNBranchStyle.Button1Line;
                    m_SyncTypeButton.Readback1 = "SCH";
                    break;
                case DemodSyncTypeBs.SymbolBased:
                    m_SyncTypeButton.ButtonStyle = OneOfNBranchStyle.Button1Line;
                    m_SyncTypeButton.Readback1 = "Symbol Based";
                    break;
                case DemodSyncTypeBs.BtsDiff:
                    m_SyncTypeButton.ButtonStyle = OneOfNBranchStyle.Button1Line;
                    m_SyncTypeButton.Readback1 = "STTD Diff";
                    break;
                case DemodSyncTypeBs.TstdCpichA1A2:
                    m_SyncTypeButton.ButtonStyle = OneOfNBranchStyle.Button1Line2Readback;
                    m_SyncTypeButton.Readback1 = "Antenna-2";
                    m_SyncTypeButton.Readback2 = "CPICH";
                    break;
                case DemodSyncTypeBs.TstdSchA1:
                    m_SyncTypeButton.ButtonStyle = OneOfNBranchStyle.Button1Line2Readback;
                    m_SyncTypeButton.Readback1 = "Antenna-1";
                    m_SyncTypeButton.Readback2 = "TSTD SCH";
                    break;
                case DemodSyncTypeBs.TstdSchA2:
                    m_SyncTypeButton.ButtonStyle = OneOfNBranchStyle.Button1Line2Readback;
                    m_SyncTypeButton.Readback1 = "Antenna-2";
                    m_SyncTypeButton.Readback2 = "TSTD SCH";
                    break;
            }
        }
        /// <summary>
        /// Unlike the BTS handler, this one changes no key's Enabled state. A value that matches no
        /// case keeps the previous readback.
        /// </summary>
        private void OnSyncTypeMsChanged(object sender, EventArgs e)
        {
            DemodSyncTypeMs syncType = (DemodSyncTypeMs)this._syncTypeMs.Value;
            switch (syncType)
            {
                case DemodSyncTypeMs.Dpcch:
                    m_SyncTypeButton.ButtonStyle = OneOfNBranchStyle.Button1Line;
                    m_SyncTypeButton.Readback1 = "DPCCH";
                    break;
                case DemodSyncTypeMs.Epsch:
                    m_SyncTypeButton.ButtonStyle = OneOfNBranchStyle.Button1Line;
                    m_SyncTypeButton.Readback1 = "EDPCCH";
                    break;
                case DemodSyncTypeMs.PschPrachMsg:
                    m_SyncTypeButton.ButtonStyle = OneOfNBranchStyle.Button1Line2Readback;
                    m_SyncTypeButton.Readback1 = "PRACH";
                    m_SyncTypeButton.Readback2 = "Message";
                    break;
                case DemodSyncTypeMs.PreamblePrach:
                    m_SyncTypeButton.ButtonStyle = OneOfNBranchStyle.Button1Line2Readback;
                    m_SyncTypeButton.Readback1 = "PRACH";
                    m_SyncTypeButton.Readback2 = "Preamble";
                    break;
            }
        }


        private void OnSlotFormatValueChanged(object sender, EventArgs e)
        {
            // Slot Format exists in the layout only for MS, so for any other device the handler
            // returns without touching the key.
            if (this._radioDevice.Value != RadioDevice.Ms)
                return;
            SlotFormatType slotFormatType = (SlotFormatType)this._slotFormat.Value;
            // Each slot format from 0 to 5 shows as "SF" plus its number, and AUTODETECT shows
            // "Auto". Any other value keeps the previous readback.
            switch (slotFormatType)
            {
                case SlotFormatType.AUTODETECT:
                    m_SlotFormat.Readback1 = "Auto";
                    break;
                case SlotFormatType.SLOTFORMAT_0:
                    m_SlotFormat.Readback1 = "SF0";
                    break;
                case SlotFormatType.SLOTFORMAT_1:
                    m_SlotFormat.Readback1 = "SF1";
                    break;
                case SlotFormatType.SLOTFORMAT_2:
                    m_SlotFormat.Readback1 = "SF2";
                    break;
                case SlotFormatType.SLOTFORMAT_3:
                    m_SlotFormat.Readback1 = "SF3";
                    break;
                case SlotFormatType.SLOTFORMAT_4:
                    m_SlotFormat.Readback1 = "SF4";
                    break;
                case SlotFormatType.SLOTFORMAT_5:
                    m_SlotFormat.Readback1 = "SF5";
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Callback method to display readback value for sync slot softkey button chnaged
        /// </summary>
        private void OnSyncStartSlotEnableChanged(object sender, EventArgs e)
        {
            // When the sync start slot is off, the key shows "---" in place of a number.
            if (!this._syncStartSlotEnabled.Value)
            {
                this.m_SyncStartSlotButton.DataText = "---";
            }
            else
            {
                // The parameter is cast to IParameter<int> to read its value as an int. It is
                // formatted with the invariant culture, so slot 3 shows as "3".
                int slot = ((IParameter<int>)this._syncStartSlot).Value;
                this.m_SyncStartSlotButton.DataText = slot.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// OnPrimaryScrambleCodeChanged
        /// </summary>
        private void OnPrimaryScrambleCodeChanged(object sender, EventArgs e)
        {
            // This guards against the key not yet existing. The key is assigned in AddKeys, which
            // runs before the constructor registers this handler.
            if (m_PScrambleCodeButton == null)
            {
                return;
            }

            // In auto mode the detected code, stored as a double, is shown only when it lies from
            // 0 to the manual parameter's MaxValue. For example, 17.0 shows "[Autodetect: 17]",
            // while a negative value shows "[Autodetect: ---]".
            if (_primaryScrambleCodeAuto.Value)
            {
                double detectedScrambleCode = (double)_primaryScrambleCodeDetected.Value;
                if (detectedScrambleCode <= _primaryScrambleCode.MaxValue && detectedScrambleCode >= 0)
                {
                    this.m_PScrambleCodeButton.Readback1 = "[Autodetect: " + ((int)detectedScrambleCode).ToString() + "]";
                }
                else
                {
                    this.m_PScrambleCodeButton.Readback1 = "[Autodetect: ---]";
                }
            }
            else
            {
                // In manual mode the entered code is shown in brackets, so 5 gives "[5]".
                int manualScrambleCode = (int)_primaryScrambleCode.Value;
                this.m_PScrambleCodeButton.Readback1 = "[" + manualScrambleCode.ToString() + "]";
            }
        }

        /// <summary>
        /// Callback function when P-scramblecode keygroup is created.
        /// </summary>
        [
            System.Diagnostics.CodeAnalysis.SuppressMessage(
                "Microsoft.Design",
                "CA1062:Validate arguments of public methods",
                MessageId = "0",
                Justification = "sender is check for null earlier."
            )
        ]
        private void OnPScrambleCodePanelCreated(object sender, EventArgs e)
        {
            // Expects sender to be the PScrambleCodePanelInfo created from the branch context set
            // up in AddKeys. The panel and both of its auto and manual keys get the same help
            // context as the P-Scramble Code key.
            PScrambleCodePanelInfo pscPanelInfo = sender as PScrambleCodePanelInfo;
            pscPanelInfo.HelpContext = 17069;
            pscPanelInfo.KeyPScrambleCodeAuto.HelpContext = 17069;
            pscPanelInfo.KeyPScrambleCodeMan.HelpContext = 17069;
        }

        /// <summary>
        /// Spectrum Inversion key. It is created and bound in AddKeys and is always added in slot
        /// sixteen.
        /// </summary>
        private IRotarySoftKeyInfo m_SpectrumButton;
        #endregion

    }
}
