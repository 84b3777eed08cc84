/*
 * Builds the RhoCdma1xev measurement setup soft panel, which holds fourteen keys over three pages
 * split by AddPageBreak after the fifth and the eleventh key. Entry and rotary keys bind directly
 * to data dictionary parameters such as Average Number, Average Mode and the RhoCdma1xev_Meas_
 * values, while branch keys open sub-panels and pass on the measurement taken from the
 * constructor's args. Changes to the Meas Type and MacPosition parameters are queued through
 * ParentControl.SafeBeginInvoke to switch methods, which set the readback text of the matching
 * branch key, and activation repeats both updates. The Meas Preset key calls Preset on the stored
 * measurement.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.RhoCdma1xev
{

    public class RhoCdma1xev_Meas_MeasSetup_PanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// With this constructor _theMeas keeps its null initializer, so every
        /// SoftPanelActivationInfo built below receives null as its measurement.
        /// </summary>
        public RhoCdma1xev_Meas_MeasSetup_PanelInfo(Agilent.SA.InstInterfaces.IDataDictionary data)
            : base(data)
        {
            // Both enum parameters are fetched before InitializeSoftPanelInfo and before
            // ConnectEvents subscribes to them; the key strings contain spaces and must match the
            // dictionary names exactly.
            _measType = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("RhoCdma1xev_Meas_Meas Type");
            _macPosition = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("RhoCdma1xev_Meas_MacPosition");
            InitializeSoftPanelInfo(data);
            HelpContext = 28300;
        }

        public RhoCdma1xev_Meas_MeasSetup_PanelInfo(Agilent.SA.InstInterfaces.IDataDictionary data, object[] args)
            : base(data, args)
        {
            // A non-null args[0] of a type other than MeasurementBase makes this cast throw, and
            // so does an empty array. The measurement is stored before InitializeSoftPanelInfo
            // because each branch key captures _theMeas when its activation info is created.
            _theMeas = (MeasurementBase)args[0];
            _measType = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("RhoCdma1xev_Meas_Meas Type");
            _macPosition = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("RhoCdma1xev_Meas_MacPosition");
            InitializeSoftPanelInfo(data);
            HelpContext = 28300;
        }

        #region Soft Panel Implementation

        /// <summary>
        /// Position values restart on each page, for example 0 to 5 on the second page; the Add and
        /// AddPageBreak sequence at the end decides which page holds each key.
        /// </summary>
        private void InitializeSoftPanelInfo(IDataDictionary data)
        {
            // Create and initialize
            _avgHoldNumButton = SoftKeyInfoFactory.CreateInstance(_avgHoldNumButton);
            _avgModeButton = SoftKeyInfoFactory.CreateInstance(_avgModeButton);
            _measSlotTypeButton = SoftKeyInfoFactory.CreateInstance(_measSlotTypeButton);
            _captureIntervalButton = SoftKeyInfoFactory.CreateInstance(_captureIntervalButton);
            _measOffsetButton = SoftKeyInfoFactory.CreateInstance(_measOffsetButton);
            _pnOffsetButton = SoftKeyInfoFactory.CreateInstance(_pnOffsetButton);
            _syncStartSlotButton = SoftKeyInfoFactory.CreateInstance(_syncStartSlotButton);
            _measTypeButton = SoftKeyInfoFactory.CreateInstance(_measTypeButton);
            _dataChannelAttributesButton = SoftKeyInfoFactory.CreateInstance(_dataChannelAttributesButton);
            _MACPos = SoftKeyInfoFactory.CreateInstance(_MACPos);
            _limitsButton = SoftKeyInfoFactory.CreateInstance(_limitsButton);
            _spectrumButton = SoftKeyInfoFactory.CreateInstance(_spectrumButton);
            _advancedButton = SoftKeyInfoFactory.CreateInstance(_advancedButton);
            _measPresetButton = SoftKeyInfoFactory.CreateInstance(_measPresetButton);

            // Initialize Averaging group on the first page of softkeys
            _avgHoldNumButton.SetMultilineLabels(ResourceCatalog.SoftpanelResources.AverageHoldNumber);
            // BinaryOrEntry pairs the numeric Average Number with the boolean Average State on a
            // single key, with On and Off as the two binary labels.
            _avgHoldNumButton.ButtonStyle = ActiveFunctionStyle.BinaryOrEntry;
            _avgHoldNumButton.BinaryLeftText = ResourceCatalog.SoftpanelResources.On;
            _avgHoldNumButton.BinaryRightText = ResourceCatalog.SoftpanelResources.Off;
            _avgHoldNumButton.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.INumericParameter>("Average Number");
            _avgHoldNumButton.SelectedBooleanParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("Average State");
            _avgHoldNumButton.Position = 0;
            _avgHoldNumButton.HelpContext = 28301;

            _avgModeButton.SetMultilineLabels(ResourceCatalog.SoftpanelResources.AvgMode);
            // Each element pairs a label with an ExpRepeat value, and the selection is stored in
            // the Average Mode enum parameter.
            _avgModeButton.AddElement(ResourceCatalog.SoftpanelResources.Exp, ExpRepeatParameter.ExpRepeat.Exp);
            _avgModeButton.AddElement(ResourceCatalog.SoftpanelResources.Repeat, ExpRepeatParameter.ExpRepeat.Repeat);
            _avgModeButton.SelectedEnumParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("Average Mode");
            _avgModeButton.Position = 1;
            _avgModeButton.HelpContext = 28302;

            // Labels read through _res are looked up by key in the Cdma1xev_PanelInfo resources;
            // all other labels come from ResourceCatalog.
            _measSlotTypeButton.SetMultilineLabels(_res.GetString("MeasSlotType"));
            _measSlotTypeButton.SelectedEnumParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("RhoCdma1xev_Meas_Meas Slot Type");
            _measSlotTypeButton.Position = 2;
            _measSlotTypeButton.HelpContext = 28303;

            _captureIntervalButton.SetMultilineLabels(_res.GetString("CaptureInterval"));
            _captureIntervalButton.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.INumericParameter>("RhoCdma1xev_Meas_Capture Interval");
            _captureIntervalButton.Position = 4;
            _captureIntervalButton.HelpContext = 28304;

            // Initialize Signal Setup group on the first page of softkeys
            _measOffsetButton.SetMultilineLabels(ResourceCatalog.SoftpanelResources.MeasOffset);
            _measOffsetButton.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.INumericParameter>("RhoCdma1xev_Meas_Meas Offset");
            _measOffsetButton.Position = 5;
            _measOffsetButton.HelpContext = 28305;

            _pnOffsetButton.SetMultilineLabels(_res.GetString("PNOffset"));
            _pnOffsetButton.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.INumericParameter>("RhoCdma1xev_Meas_PN Offset");
            _pnOffsetButton.Position = 0;
            _pnOffsetButton.HelpContext = 28306;

            _syncStartSlotButton.SetMultilineLabels(_res.GetString("SyncStartSlot"));
            _syncStartSlotButton.ButtonStyle = ActiveFunctionStyle.BinaryOrEntry;
            _syncStartSlotButton.BinaryLeftText = ResourceCatalog.SoftpanelResources.On;
            _syncStartSlotButton.BinaryRightText = ResourceCatalog.SoftpanelResources.Off;
            // Unlike the averaging key, this key also sets BinaryToggle; its number and its on/off
            // state live in two separate parameters, Sync Start Slot and Sync Start Slot State.
            _syncStartSlotButton.BinaryToggle = true;
            _syncStartSlotButton.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.INumericParameter>("RhoCdma1xev_Meas_Sync Start Slot");
            _syncStartSlotButton.SelectedBooleanParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("RhoCdma1xev_Meas_Sync Start Slot State");
            _syncStartSlotButton.Position = 1;
            _syncStartSlotButton.HelpContext = 28307;

            // Initialize Configuration group on the second page of softkeys
            _measTypeButton.SetMultilineLabels(ResourceCatalog.SoftpanelResources.MeasType);
            // Each branch key names its sub-panel type in a SoftPanelActivationInfo and passes
            // _theMeas, so the measurement must already be set at this point.
            _measTypeButton.BranchContext = new SoftPanelActivationInfo(typeof(RhoCdma1xev_Meas_MeasSetup_MeasSetup_MeasType_PanelInfo), _theMeas);
            _measTypeButton.Position = 2;
            _measTypeButton.HelpContext = 28308;

            _dataChannelAttributesButton.SetMultilineLabels(_res.GetString("DataChannelAttributes"));
            _dataChannelAttributesButton.BranchContext = new SoftPanelActivationInfo(typeof(RhoCdma1xev_Meas_MeasSetup_MeasSetup_DataChAttr_PanelInfo), _theMeas);
            _dataChannelAttributesButton.Position = 3;
            _dataChannelAttributesButton.HelpContext = 28329;

            _MACPos.SetMultilineLabels(_res.GetString("MacPosition"));
            // The MAC position sub-panel receives only its type and no measurement.
            _MACPos.BranchContext = new SoftPanelActivationInfo(typeof(RhoCdma1xev_Meas_MeasSetup_MeasSetup_MACPosition_PanelInfo));
            _MACPos.Position = 4;
            _MACPos.HelpContext = 28312;

            _limitsButton.SetMultilineLabels(ResourceCatalog.SoftpanelResources.Limits);
            _limitsButton.BranchContext = new SoftPanelActivationInfo(typeof(RhoCdma1xev_Meas_MeasSetup_MeasSetup_Limits_PanelInfo), _theMeas);
            _limitsButton.Position = 5;
            _limitsButton.HelpContext = 28313;

            // Initialize More group on third page of softkeys
            _spectrumButton.SetMultilineLabels(ResourceCatalog.SoftpanelResources.Spectrum);
            // Spectrum is a rotary key bound to an enum parameter, and no elements are added to it
            // here.
            _spectrumButton.SelectedEnumParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("RhoCdma1xev_Meas_Spectrum");
            _spectrumButton.Position = 3;
            _spectrumButton.HelpContext = 28330;

            _advancedButton.SetMultilineLabels(ResourceCatalog.SoftpanelResources.Advanced);
            _advancedButton.BranchContext = new SoftPanelActivationInfo(typeof(RhoCdma1xev_Meas_MeasSetup_MeasSetup_MeasSetup_Advanced_PanelInfo), _theMeas);
            _advancedButton.Position = 4;
            _advancedButton.HelpContext = 28331;

            _measPresetButton.SetMultilineLabels(ResourceCatalog.SoftpanelResources.MeasPreset);
            // Meas Preset is bound to no parameter; its only effect is the click handler.
            _measPresetButton.Click = On_MeasPresetButton_Clicked;
            _measPresetButton.Position = 5;
            _measPresetButton.HelpContext = 28344;

            // Add softkeys to the panel
            Add(_avgHoldNumButton);
            Add(_avgModeButton);
            Add(_measSlotTypeButton);
            Add(_captureIntervalButton);
            Add(_measOffsetButton);
            AddPageBreak();
            Add(_pnOffsetButton);
            Add(_syncStartSlotButton);
            Add(_measTypeButton);
            Add(_dataChannelAttributesButton);
            Add(_MACPos);
            Add(_limitsButton);
            AddPageBreak();
            Add(_spectrumButton);
            Add(_advancedButton);
            Add(_measPresetButton);

            Name = ResourceCatalog.SoftpanelResources.MeasSetupTitle;
            Title = ResourceCatalog.SoftpanelResources.MeasSetupTitle;
            ActiveContext = OnActiveContext;
            // Pressing the measurement key goes to first page of softkeys
            ActiveFunction = _avgHoldNumButton;
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            // Only Meas Type and MacPosition are watched, because only their branch keys carry
            // readback text set by this class; DisconnectEvents removes exactly these two
            // handlers.
            _measType.AfterValueChanged += On_MeasType_ValueChanged;
            _macPosition.AfterValueChanged += OnMACPosValueChanged;
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            _measType.AfterValueChanged -= On_MeasType_ValueChanged;
            _macPosition.AfterValueChanged -= OnMACPosValueChanged;
        }

        private void On_MeasType_ValueChanged(object sender, System.EventArgs e)
        {
            // The value is read and cast inside the queued lambda, so the readback uses the
            // parameter's value at the moment ParentControl runs the lambda, not at the moment the
            // event fired.
            ParentControl.SafeBeginInvoke(()=>Do_MeasType_ValueChanged((Enum_RhoCdma1xev_Meas_MeasType) _measType.Value));
        }

        private void Do_MeasType_ValueChanged(Enum_RhoCdma1xev_Meas_MeasType val)
        {
            // Each Meas Type maps to one resource string for Readback1, and AbsoluteLinear shares
            // its label with any unlisted value. Example: RelativeLinear shows the
            // "RelativeLinear" string.
            switch (val)
            {
                case Enum_RhoCdma1xev_Meas_MeasType.RelativeLog:
                    _measTypeButton.Readback1 = _res.GetString("RelativeLog");
                    break;
                case Enum_RhoCdma1xev_Meas_MeasType.RelativeLinear:
                    _measTypeButton.Readback1 = _res.GetString("RelativeLinear");
                    break;
                case Enum_RhoCdma1xev_Meas_MeasType.AbsoluteLog:
                    _measTypeButton.Readback1 = _res.GetString("AbsoluteLog");
                    break;
                case Enum_RhoCdma1xev_Meas_MeasType.AbsoluteLinear:
                default:
                    _measTypeButton.Readback1 = _res.GetString("AbsoluteLinear");
                    break;
            }
        }

        private void OnMACPosValueChanged(object sender, System.EventArgs e)
        {
            ParentControl.SafeBeginInvoke(() => ChangeMACPosValue((Enum_RhoCdma1xev_Meas_MacPosition)_macPosition.Value));
        }

        private void ChangeMACPosValue(Enum_RhoCdma1xev_Meas_MacPosition val)
        {
            // HalfSlot1 and HalfSlot2 each get their own text, while FullSlot and any other value
            // show the "FullSlot" text.
            switch (val)
            {
                case Enum_RhoCdma1xev_Meas_MacPosition.HalfSlot1:
                    _MACPos.Readback1 = _res.GetString("HalfSlot1");
                    break;
                case Enum_RhoCdma1xev_Meas_MacPosition.HalfSlot2:
                    _MACPos.Readback1 = _res.GetString("HalfSlot2");
                    break;
                case Enum_RhoCdma1xev_Meas_MacPosition.FullSlot:
                default:
                    _MACPos.Readback1 = _res.GetString("FullSlot");
                    break;
            }
        }

        private void OnActiveContext(object sender, System.EventArgs e)
        {
            // Neither handler reads its arguments, so null is fine here; this refreshes both
            // readbacks on every activation, including values that changed while events were
            // disconnected.
            On_MeasType_ValueChanged(null, System.EventArgs.Empty);
            OnMACPosValueChanged(null, System.EventArgs.Empty);
        }

        private void On_MeasPresetButton_Clicked(object sender, System.EventArgs e)
        {
            // Meas Preset acts only on the measurement passed in args; a panel made with the
            // data-only constructor has none, and the key does nothing.
            if (_theMeas != null)
                _theMeas.Preset();
        }
        #endregion

        #region Private Data & Methods

        /// <summary>
        /// This stays null unless the args constructor sets it, and it is read by the branch keys
        /// and by Meas Preset.
        /// </summary>
        private MeasurementBase _theMeas = null;
        /// <summary>
        /// As a field initializer, this runs before any constructor body, so
        /// InitializeSoftPanelInfo can already look up strings through it.
        /// </summary>
        private System.Resources.ResourceManager _res = new System.Resources.ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo", System.Reflection.Assembly.GetExecutingAssembly());

        private IActiveFunctionSoftKeyInfo _avgHoldNumButton;
        private IRotarySoftKeyInfo _avgModeButton;
        private IRotarySoftKeyInfo _measSlotTypeButton;
        private IActiveFunctionSoftKeyInfo _captureIntervalButton;
        private IActiveFunctionSoftKeyInfo _measOffsetButton;
        private IActiveFunctionSoftKeyInfo _pnOffsetButton;
        private IActiveFunctionSoftKeyInfo _syncStartSlotButton;

        /// <summary>
        /// Of the branch keys, only the two IOneOfNBranchSoftKeyInfo keys get Readback1 text,
        /// through the switch methods above.
        /// </summary>
        private IOneOfNBranchSoftKeyInfo _measTypeButton;
        private IBranchSoftKeyInfo _dataChannelAttributesButton;
        private IOneOfNBranchSoftKeyInfo _MACPos;
        private IBranchSoftKeyInfo _limitsButton;
        private IRotarySoftKeyInfo _spectrumButton;
        private IBranchSoftKeyInfo _advancedButton;
        private IGreenSoftKeyInfo _measPresetButton;

        /// <summary>
        /// These are kept as fields so that DisconnectEvents unsubscribes from the same objects
        /// that ConnectEvents subscribed to.
        /// </summary>
        private Keysight.SA.Data.IEnumParameter _measType;
        private Keysight.SA.Data.IEnumParameter _macPosition;

        #endregion
    }
}
