/*
 * Builds the Measurement Setup soft-key menu for the PvT measurement and keeps its readbacks and
 * key states in step with the measurement's parameters. Both constructors read the needed
 * parameters from the data dictionary, then InitializeSoftPanelInfo creates eleven soft keys
 * across two pages: five before the page break and six after it. When the average type, burst
 * sync, power reference or time reference values change, the handlers queue an update onto the
 * panel's UI thread. That update rewrites the key's readback text. For burst sync it also switches
 * where Region Limits branches to and which keys are enabled. OnActiveContext replays all four
 * handlers whenever the panel becomes active, so a freshly shown panel reflects the current
 * values.
 */
using System;
using System.Resources;
using System.Reflection;
using System.Windows.Forms;

using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.MAC.PvT1xev;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.PvT1xev
{
    /// <summary>
    /// SoftPanelInfo subclass that describes the PvT Meas Setup panel
    /// </summary>
    public class PVT_Meas_MeasSetup_PanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Constructor A
        /// </summary>
        /// <param name="data"></param>
        public PVT_Meas_MeasSetup_PanelInfo(IDataDictionary data)
            : base(data)
        {
            // Without a measurement, every branch panel below receives a null argument and Meas
            // Preset does nothing.
            _theMeas = null;
            // Supplies the labels and readbacks that are not in ResourceCatalog, looked up by key
            // with GetString.
            _res = new ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo", Assembly.GetExecutingAssembly());

            // Must be fetched before the two array lookups below, which index by its value.
            _radioDevice = _dataDictionary.SafeGet<IEnumParameter>("PvT_RadioDevice");
            _AverageType = _dataDictionary.SafeGet<IEnumParameter>("Average Type PvT");
            _SlotType = _dataDictionary.SafeGet<IEnumParameter>("PvT_BurstSync");
            // The radio device enum value, cast to int, selects one element of each array; for
            // example a device value of 1 picks element [1] of both PvT_PowerRefArray and
            // PvT_TimeRefArray.
            _MaskPowerReference = _dataDictionary.SafeGet<IEnumParameterArray>("PvT_PowerRefArray")[(Int32)_radioDevice.Value];
            _TimeReference = _dataDictionary.SafeGet<IEnumParameterArray>("PvT_TimeRefArray")[(Int32)_radioDevice.Value];
            // Runs last because the key setup reads _theMeas, _res and the parameter fields
            // assigned above.
            InitializeSoftPanelInfo(data);
        }

        /// <summary>
        /// Constructor B
        /// </summary>
        /// <param name="data"></param>
        /// <param name="args"></param>
        public PVT_Meas_MeasSetup_PanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            // The caller must pass a MeasurementBase as args[0]; an empty array throws
            // IndexOutOfRangeException, and an object of another type throws InvalidCastException.
            _theMeas = (MeasurementBase) args[0];
            _res = new ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo", Assembly.GetExecutingAssembly());

            _radioDevice = _dataDictionary.SafeGet<IEnumParameter>("PvT_RadioDevice");
            _AverageType = _dataDictionary.SafeGet<IEnumParameter>("Average Type PvT");
            _SlotType = _dataDictionary.SafeGet<IEnumParameter>("PvT_BurstSync");
            _MaskPowerReference = _dataDictionary.SafeGet<IEnumParameterArray>("PvT_PowerRefArray")[(Int32)_radioDevice.Value];
            _TimeReference = _dataDictionary.SafeGet<IEnumParameterArray>("PvT_TimeRefArray")[(Int32)_radioDevice.Value];
            InitializeSoftPanelInfo(data);
        }

        /// <summary>
        /// Configures each soft key's label, bound parameter, help context and page position, then
        /// adds the keys in display order and sets the panel's own title, help and activation
        /// handler.
        /// </summary>
        private void InitializeSoftPanelInfo(IDataDictionary data)
        {
            // Each key is created by the factory before any property is set; the argument passed
            // is the field itself, still null at this point.
            _AverageHoldNumberButton = SoftKeyInfoFactory.CreateInstance<IActiveFunctionSoftKeyInfo>(_AverageHoldNumberButton);
            _AverageModeButton = SoftKeyInfoFactory.CreateInstance<IRotarySoftKeyInfo>(_AverageModeButton);
            _AverageTypeButton = SoftKeyInfoFactory.CreateInstance<IOneOfNBranchSoftKeyInfo>(_AverageTypeButton);
            _SlotTypeButton = SoftKeyInfoFactory.CreateInstance<IOneOfNBranchSoftKeyInfo>(_SlotTypeButton);
            _IdleSlotFilteringButton = SoftKeyInfoFactory.CreateInstance<IRotarySoftKeyInfo>(_IdleSlotFilteringButton);
            _RegionLimitsButton = SoftKeyInfoFactory.CreateInstance<IBranchSoftKeyInfo>(_RegionLimitsButton);
            _MaskPowerReferenceButton = SoftKeyInfoFactory.CreateInstance<IOneOfNBranchSoftKeyInfo>(_MaskPowerReferenceButton);
            _TimeReferenceButton = SoftKeyInfoFactory.CreateInstance<IOneOfNBranchSoftKeyInfo>(_TimeReferenceButton);
            _BurstSearchThresholdButton = SoftKeyInfoFactory.CreateInstance<IActiveFunctionSoftKeyInfo>(_BurstSearchThresholdButton);
            _MeasPresetButton = SoftKeyInfoFactory.CreateInstance<IGreenSoftKeyInfo>(_MeasPresetButton);
            _AdvancedButton = SoftKeyInfoFactory.CreateInstance<IBranchSoftKeyInfo>(_AdvancedButton);

            _AverageHoldNumberButton.Name = ResourceCatalog.SoftpanelResources.AverageHoldNumber;
            _AverageHoldNumberButton.SetMultilineLabels(ResourceCatalog.SoftpanelResources.AverageHoldNumber);
            // A binary entry key: the On/Off half toggles Average State while numeric entry sets
            // Average Number.
            _AverageHoldNumberButton.ButtonStyle = ActiveFunctionStyle.BinaryEntryKey;
            _AverageHoldNumberButton.BinaryLeftText = ResourceCatalog.SoftpanelResources.On;
            _AverageHoldNumberButton.BinaryRightText = ResourceCatalog.SoftpanelResources.Off;
            _AverageHoldNumberButton.BinaryToggle = true;
            _AverageHoldNumberButton.SelectedDataParameter = _dataDictionary.SafeGet<INumericParameter>("Average Number");
            _AverageHoldNumberButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("Average State");
            _AverageHoldNumberButton.HelpContext = 28736;
            _AverageHoldNumberButton.Position = 0;

            _AverageModeButton.Name = ResourceCatalog.SoftpanelResources.AverageMode;
            _AverageModeButton.SetMultilineLabels(ResourceCatalog.SoftpanelResources.AverageMode);
            _AverageModeButton.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("Average Mode");
            // The rotary key cycles the Average Mode parameter between these two values in the
            // order added.
            _AverageModeButton.AddElement(ResourceCatalog.SoftpanelResources.Exp, ExpRepeatParameter.ExpRepeat.Exp);
            _AverageModeButton.AddElement(ResourceCatalog.SoftpanelResources.Repeat, ExpRepeatParameter.ExpRepeat.Repeat);
            _AverageModeButton.HelpContext = 28737;
            _AverageModeButton.Position = 1;

            _AverageTypeButton.Name = ResourceCatalog.SoftpanelResources.AverageType;
            _AverageTypeButton.SetMultilineLabels(ResourceCatalog.SoftpanelResources.AverageType);
            // Pressing the key opens the named panel and hands it _theMeas as args[0], the same
            // convention constructor B expects.
            _AverageTypeButton.BranchContext = new SoftPanelActivationInfo(typeof(PVT_Meas_MeasSetup_AverageType_PanelInfo), new object[] { _theMeas });
            _AverageTypeButton.HelpContext = 28738;
            _AverageTypeButton.Position = 2;

            _SlotTypeButton.Name = _res.GetString("SlotType");
            _SlotTypeButton.SetMultilineLabels(_res.GetString("SlotType"));
            _SlotTypeButton.BranchContext = new SoftPanelActivationInfo(typeof(PVT_Meas_MeasSetup_SlotType_PanelInfo), new object[] { _theMeas });
            _SlotTypeButton.HelpContext = 28739;
            _SlotTypeButton.Position = 3;

            _IdleSlotFilteringButton.Name = _res.GetString("IdleSlotFiltering");
            _IdleSlotFilteringButton.SetMultilineLabels(_res.GetString("IdleSlotFiltering"));
            // Only the user-enable flag is set here; Do_SlotType_ValueChanged later sets Enabled
            // according to the burst sync type.
            _IdleSlotFilteringButton.UserEnabled = true;                                // Enable it
            // The rotary's On and Off elements map to true and false of this boolean parameter.
            _IdleSlotFilteringButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("PvT_IdleSlotFiltering");
            _IdleSlotFilteringButton.AddElement(ResourceCatalog.SoftpanelResources.On, true);
            _IdleSlotFilteringButton.AddElement(ResourceCatalog.SoftpanelResources.Off, false);
            _IdleSlotFilteringButton.HelpContext = 28740;
            _IdleSlotFilteringButton.Position = 4;

            // No BranchContext is set here; Do_SlotType_ValueChanged assigns it once a slot-type
            // update has run, either from a value change or from OnActiveContext.
            _RegionLimitsButton.Name = _res.GetString("RegionLimits");
            _RegionLimitsButton.SetMultilineLabels(_res.GetString("RegionLimits"));
            _RegionLimitsButton.HelpContext = 28741;
            // Position numbering restarts at 0 for the keys added after AddPageBreak.
            _RegionLimitsButton.Position = 0;

            _MaskPowerReferenceButton.Name = _res.GetString("PowerReference");
            _MaskPowerReferenceButton.SetMultilineLabels(_res.GetString("PowerReference"));
            _MaskPowerReferenceButton.BranchContext = new SoftPanelActivationInfo(typeof(PVT_Meas_MeasSetup_MeasSetup_MaskPowerReference_PanelInfo), new object[] { _theMeas });
            _MaskPowerReferenceButton.HelpContext = 28757;
            _MaskPowerReferenceButton.Position = 1;

            _TimeReferenceButton.Name = _res.GetString("TimeReference");
            _TimeReferenceButton.SetMultilineLabels(_res.GetString("TimeReference"));
            _TimeReferenceButton.BranchContext = new SoftPanelActivationInfo(typeof(PVT_Meas_MeasSetup_MeasSetup_TimeReference_PanelInfo), new object[] { _theMeas });
            _TimeReferenceButton.HelpContext = 28758;
            _TimeReferenceButton.Position = 2;

            _BurstSearchThresholdButton.Name = _res.GetString("BurstSearchThreshold");
            // Hides the On/Off half so the key only takes a numeric threshold value.
            _BurstSearchThresholdButton.BinaryVisible = false;
            _BurstSearchThresholdButton.SetMultilineLabels(_res.GetString("BurstSearchThreshold"));
            _BurstSearchThresholdButton.SelectedDataParameter = _dataDictionary.SafeGet<INumericParameter>("PvT_RelAmpThresholdInputBuffer");
            _BurstSearchThresholdButton.HelpContext = 28759;
            _BurstSearchThresholdButton.Position = 3;

            _MeasPresetButton.Name = ResourceCatalog.SoftpanelResources.MeasPreset;
            _MeasPresetButton.SetMultilineLabels(ResourceCatalog.SoftpanelResources.MeasPreset);
            _MeasPresetButton.HelpContext = 28760;
            _MeasPresetButton.Position = 4;
            // The click handler only calls Preset when a measurement was supplied.
            _MeasPresetButton.Click = new EventHandler(On_MeasPresetButton_Clicked);

            _AdvancedButton.Name = ResourceCatalog.SoftpanelResources.Advanced;
            _AdvancedButton.SetMultilineLabels(ResourceCatalog.SoftpanelResources.Advanced);
            _AdvancedButton.BranchContext = new SoftPanelActivationInfo(typeof(PVT_Meas_MeasSetup_MeasSetup_Advanced_PanelInfo), new object[] { _theMeas });
            _AdvancedButton.HelpContext = 28761;
            _AdvancedButton.Position = 5;

            // The order of the Add calls sets the layout: these five keys fill the first page, and
            // AddPageBreak moves the rest onto a second page.
            Add(_AverageHoldNumberButton);
            Add(_AverageModeButton);
            Add(_AverageTypeButton);
            Add(_SlotTypeButton);
            Add(_IdleSlotFilteringButton);

            AddPageBreak();
            Add(_RegionLimitsButton);
            Add(_MaskPowerReferenceButton);
            Add(_TimeReferenceButton);
            Add(_BurstSearchThresholdButton);
            Add(_MeasPresetButton);
            Add(_AdvancedButton);

            Name = ResourceCatalog.SoftpanelResources.MeasSetupTitle;
            Title = ResourceCatalog.SoftpanelResources.MeasSetupTitle;
            HelpContext = 28735;
            // OnActiveContext refreshes readbacks each time the panel is activated; the
            // hold/number key starts as the active function.
            ActiveContext = new EventHandler(OnActiveContext);
            ActiveFunction = _AverageHoldNumberButton;
        }

        /// <summary>
        /// Connects to the event of the parameters
        /// </summary>
        protected override void ConnectEvents()
        {
            // Subscribes to the four enum parameters whose values drive readbacks;
            // DisconnectEvents removes the same four handlers.
            base.ConnectEvents();

            _AverageType.AfterValueChanged += new EventHandler(On_AverageType_ValueChanged);
            _SlotType.AfterValueChanged += new EventHandler(On_SlotType_ValueChanged);
            _MaskPowerReference.AfterValueChanged += new EventHandler(On_MaskPowerReference_ValueChanged);
            _TimeReference.AfterValueChanged += new EventHandler(On_TimeReference_ValueChanged);
        }

        /// <summary>
        /// Disconnects from the events of the parameters.
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            // A newly created delegate still removes the earlier subscription because delegates
            // compare equal when both their target and their method match.
            _AverageType.AfterValueChanged -= new EventHandler(On_AverageType_ValueChanged);
            _SlotType.AfterValueChanged -= new EventHandler(On_SlotType_ValueChanged);
            _MaskPowerReference.AfterValueChanged -= new EventHandler(On_MaskPowerReference_ValueChanged);
            _TimeReference.AfterValueChanged -= new EventHandler(On_TimeReference_ValueChanged);
        }

        private delegate void AverageType_ValueChanged_Delegate();

        private void On_AverageType_ValueChanged(object sender, EventArgs e)
        {
            // The event may arrive off the UI thread, so the update is queued on the parent
            // control's thread, and the value is read when the queued delegate runs rather than
            // when the event fired.
            ControlsHelper.SafeBeginInvoke((Control)ParentControl, new MethodInvoker(delegate
            {
                Do_AverageType_ValueChanged((AverageTypePvT)_AverageType.Value);
            }));
        }

        private void Do_AverageType_ValueChanged(AverageTypePvT val)
        {
            // Maps the average type to its readback label on the Average Type key.
            switch (val)
            {
                // Any value not listed below also falls into this branch and shows the log-power
                // readback.
                case AverageTypePvT.LogPwrAvgVblSupp:
                default:
                    _AverageTypeButton.SetMultilineReadback(ResourceCatalog.SoftpanelResources.LogPwrAvgVideoSupp);
                    break;
                case AverageTypePvT.max:
                    _AverageTypeButton.SetMultilineReadback(ResourceCatalog.SoftpanelResources.Maximum);
                    break;
                case AverageTypePvT.min:
                    _AverageTypeButton.SetMultilineReadback(ResourceCatalog.SoftpanelResources.Minimum);
                    break;
                case AverageTypePvT.PwrAvg:
                    _AverageTypeButton.SetMultilineReadback(ResourceCatalog.SoftpanelResources.PwrAvg);
                    break;
                case AverageTypePvT.VoltAvg:
                    _AverageTypeButton.SetMultilineReadback(ResourceCatalog.SoftpanelResources.VoltAvg);
                    break;
            }
        }

        private delegate void SlotType_ValueChanged_Delegate();

        private void On_SlotType_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke((Control)ParentControl, new MethodInvoker(delegate
            {
                // The parameter value is cast to BurstSyncType inside the queued delegate, so the
                // latest setting is shown.
                Do_SlotType_ValueChanged(((BurstSyncType) _SlotType.Value));
            }));
        }

        /// <summary>
        /// Slot and ActiveSlot are mutually exclusive setups: each one selects its own Region
        /// Limits panel and flips the enable state of four keys.
        /// </summary>
        private void Do_SlotType_ValueChanged(BurstSyncType val)
        {
            switch (val)
            {
                // In Slot mode, idle-slot filtering does not apply, while the mask power
                // reference, time reference and burst threshold keys do.
                case BurstSyncType.Slot:
                    _SlotTypeButton.SetMultilineReadback(_res.GetString("IdleSlot"));
                    _RegionLimitsButton.BranchContext = new SoftPanelActivationInfo(typeof(PVT_Meas_MeasSetup_MeasSetup_RegionLimits_PanelInfo), new object[] { _theMeas });

                    _IdleSlotFilteringButton.Enabled = false;                                // Disable it
                    _MaskPowerReferenceButton.Enabled = true;
                    _TimeReferenceButton.Enabled = true;
                    _BurstSearchThresholdButton.Enabled = true;
                    break;
                // In ActiveSlot mode, the enable states are the reverse of Slot mode, and Region
                // Limits opens the active-region panel instead.
                case BurstSyncType.ActiveSlot:
                    _SlotTypeButton.SetMultilineReadback(_res.GetString("ActiveSlot"));
                    _RegionLimitsButton.BranchContext = new SoftPanelActivationInfo(typeof(PvT1xev_Meas_MeasSetup_MeasSetup_ActiveRegionLimits_PanelInfo), new object[] { _theMeas });

                    _IdleSlotFilteringButton.Enabled = true;                                // Enable it
                    _MaskPowerReferenceButton.Enabled = false;
                    _TimeReferenceButton.Enabled = false;
                    _BurstSearchThresholdButton.Enabled = false;
                    break;
                default:
                    // For any other value, only the debug assertion runs, and the readback, branch
                    // target and enable states keep their previous settings.
                    AssertUtil.DebugAssert(Name, false, "BurstSync out of range", "", null);
                    break;
            }
        }

        private delegate void MaskPowerReference_ValueChanged_Delegate();

        private void On_MaskPowerReference_ValueChanged(object sender, EventArgs e)
        {
            // Ya gotta reset because we want to deal with the individual array input parameter not the whole array
            _MaskPowerReference = _dataDictionary.SafeGet<IEnumParameterArray>("PvT_PowerRefArray")[(Int32)_radioDevice.Value];
            // The element is refetched on the calling thread and its value is read on the UI
            // thread; if the radio device is now 2, for example, the readback follows element [2].
            ControlsHelper.SafeBeginInvoke((Control)ParentControl, new MethodInvoker(delegate
             {
                 Do_MaskPowerReference_ValueChanged(((PvTRegion)_MaskPowerReference.Value));
             }));
        }

        /// <summary>
        /// Maps the reference region to its readback label.
        /// </summary>
        private void Do_MaskPowerReference_ValueChanged(PvTRegion val)
        {
            switch (val)
            {
                // Values outside A to E fall through to the Region A label.
                case PvTRegion.A:
                default:
                    _MaskPowerReferenceButton.SetMultilineReadback(_res.GetString("RegionA"));
                    break;
                case PvTRegion.B:
                    _MaskPowerReferenceButton.SetMultilineReadback(_res.GetString("RegionB"));
                    break;
                case PvTRegion.C:
                    _MaskPowerReferenceButton.SetMultilineReadback(_res.GetString("RegionC"));
                    break;
                case PvTRegion.D:
                    _MaskPowerReferenceButton.SetMultilineReadback(_res.GetString("RegionD"));
                    break;
                case PvTRegion.E:
                    _MaskPowerReferenceButton.SetMultilineReadback(_res.GetString("RegionE"));
                    break;
            }
        }

        private void On_TimeReference_ValueChanged(object sender, EventArgs e)
        {
            // Ya gotta reset because we want to deal with the individual array input parameter not the whole array
            _TimeReference = _dataDictionary.SafeGet<IEnumParameterArray>("PvT_TimeRefArray")[(Int32)_radioDevice.Value];
            // Same pattern as the power reference handler: refetch the element for the current
            // radio device, then queue the readback update.
            ControlsHelper.SafeBeginInvoke((Control)ParentControl, new MethodInvoker(delegate
            {
                Do_TimeReference_ValueChanged((TimeRefType)_TimeReference.Value);
            }));
        }

        private void Do_TimeReference_ValueChanged(TimeRefType val)
        {
            switch (val)
            {
                // Rising also serves as the fallback label for any unlisted value.
                case TimeRefType.Rising:
                default:
                    _TimeReferenceButton.SetMultilineReadback(_res.GetString("BurstRising"));
                    break;
                case TimeRefType.Center:
                    _TimeReferenceButton.SetMultilineReadback(_res.GetString("BurstCenter"));
                    break;
                case TimeRefType.Trigger:
                    // Trigger uses the shared catalog string, while the burst labels come from
                    // _res.
                    _TimeReferenceButton.SetMultilineReadback(ResourceCatalog.SoftpanelResources.Trigger);
                    break;
            }
        }

        /// <summary>
        /// Runs each value-change handler with a null sender so that every readback, the Region
        /// Limits target and the enable states match the current parameters on activation; each
        /// update is queued, not applied synchronously.
        /// </summary>
        private void OnActiveContext(object sender, EventArgs e)
        {
            // Also re-selects the power and time reference elements for the current radio device
            // before their readbacks are queued.
            On_AverageType_ValueChanged(null, EventArgs.Empty);
            On_SlotType_ValueChanged(null, EventArgs.Empty);
            On_MaskPowerReference_ValueChanged(null, EventArgs.Empty);
            On_TimeReference_ValueChanged(null, EventArgs.Empty);
        }

        private void On_MeasPresetButton_Clicked(object sender, EventArgs e)
        {
            // Panels built with constructor A hold no measurement, so this check turns the key
            // into a no-op for them.
            if (_theMeas != null)
                _theMeas.Preset();
        }

        /// <summary>
        /// Member Variables:
        /// </summary>
        private MeasurementBase _theMeas = null;
        /// <summary>
        /// Created in both constructors and used for every label not in ResourceCatalog.
        /// </summary>
        private ResourceManager _res = null;

        /// <summary>
        /// Its value indexes the power and time reference arrays.
        /// </summary>
        private IEnumParameter _radioDevice = null;
        private IEnumParameter _AverageType = null;
        private IEnumParameter _SlotType = null;
        /// <summary>
        /// Holds one element of PvT_PowerRefArray, not the whole array, and is replaced in its
        /// change handler.
        /// </summary>
        private IEnumParameter _MaskPowerReference = null;
        /// <summary>
        /// Holds one element of PvT_TimeRefArray and is replaced in its change handler in the same
        /// way.
        /// </summary>
        private IEnumParameter _TimeReference = null;

        /// <summary>
        /// These key fields hold null until InitializeSoftPanelInfo creates each key through
        /// SoftKeyInfoFactory.
        /// </summary>
        private IActiveFunctionSoftKeyInfo _AverageHoldNumberButton = null;
        private IRotarySoftKeyInfo _AverageModeButton = null;
        private IOneOfNBranchSoftKeyInfo _AverageTypeButton = null;
        private IOneOfNBranchSoftKeyInfo _SlotTypeButton = null;
        private IRotarySoftKeyInfo _IdleSlotFilteringButton = null;
        private IBranchSoftKeyInfo _RegionLimitsButton = null;
        private IOneOfNBranchSoftKeyInfo _MaskPowerReferenceButton = null;
        private IOneOfNBranchSoftKeyInfo _TimeReferenceButton = null;
        private IActiveFunctionSoftKeyInfo _BurstSearchThresholdButton = null;
        private IGreenSoftKeyInfo _MeasPresetButton = null;
        private IBranchSoftKeyInfo _AdvancedButton = null;
    }
}
