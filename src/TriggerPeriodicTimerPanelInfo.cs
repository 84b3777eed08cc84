/*
 * Builds the periodic timer trigger setup soft panel. The panel holds keys for period, offset,
 * reset offset, sync source, trigger delay, an optional x-axis-relative toggle, sync holdoff and
 * acquisitions per trigger. The constructor records availability flags first, then AddKeys creates
 * the key objects, then BindData attaches data dictionary parameters to them. The sync source
 * key's readback text is rebuilt from the "Periodic Timer Sync Source" enum each time the panel
 * activates and whenever that parameter changes. The acquisitions-per-trigger key's supplemental
 * text follows the total time parameter. The reset offset action folds the current offset into a
 * saved offset and then zeroes the current one.
 */
namespace Agilent.SA.Measurements
{
    using System;
    using Agilent.SA.Application;
    using Agilent.SA.AppCommon;
    using Agilent.SA.Application.ResourceCatalog;
    using Keysight.SA.Data;
    using Agilent.SA.Types;

    /// <summary>
    /// Every Add*Key method and BindData is protected virtual, so a subclass can replace one key's
    /// construction or binding while keeping the constructor's add-then-bind order.
    /// </summary>
    public class TriggerPeriodicTimerPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Each key field stays null until its Add method runs; the optional keys (holdoff, acq per
        /// trigger, x-axis relative) can stay null for the panel's lifetime.
        /// </summary>
        protected IActiveFunctionSoftKeyInfo _period;
        protected IActiveFunctionSoftKeyInfo _offset;
        protected IImmediateActionSoftKeyInfo _resetOffsetDisplay;
        protected IOneOfNBranchSoftKeyInfo _syncSource;
        protected IActiveFunctionSoftKeyInfo _triggerDelay;
        protected IActiveFunctionSoftKeyInfo _syncHoldOff;
        protected IActiveFunctionSoftKeyInfo _acqPerTrigger;
        /// <summary>
        /// Left null when the data dictionary has no "XAxisRelativeToTriggerUi" entry; BindData
        /// tests it for null before binding.
        /// </summary>
        protected IRotarySoftKeyInfo XAxisRelativeToTrigger { get; set; }

        /// <summary>
        /// Drives both Enabled and Visible of the trigger delay key, so when false the key is
        /// hidden as well as disabled.
        /// </summary>
        private bool _triggerDelayAvailable;
        /// <summary>
        /// Together with the "GPSA" name check, decides whether the sync holdoff key is created at
        /// all.
        /// </summary>
        private readonly bool _syncHoldoffAvailable;
        /// <summary>
        /// Read once here; AddXAxisRelative depends on it, so it has to be set before AddKeys runs.
        /// </summary>
        private readonly bool _xAxisRelativeSupported;
        /// <summary>
        /// Assigned only when the acquisitions-per-trigger key exists; UpdateTotalTime reads it and
        /// is only wired up in that case.
        /// </summary>
        private ITimeParameter _totalTime;

        /// <summary>
        /// Convenience form: trigger delay available, sync holdoff not available.
        /// </summary>
        public TriggerPeriodicTimerPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary data)
            : this(data, true, false)
        {
        }

        public TriggerPeriodicTimerPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary data, bool triggerDelayAvailable, bool syncHoldoffAvailable)
            : base(data, data, triggerDelayAvailable, syncHoldoffAvailable)
        {
            _triggerDelayAvailable = triggerDelayAvailable;
            _syncHoldoffAvailable = syncHoldoffAvailable;
            _xAxisRelativeSupported = data.Contains("XAxisRelativeToTriggerUi");

            // AddKeys must come before BindData, because BindData writes parameters onto the key
            // objects AddKeys creates; in the other order it would dereference null key fields.
            AddKeys();
            BindData();

            this.HelpContext = 3397;

            // The readback is refreshed on every activation, including a return from the sync
            // source sub-panel where the value may just have been changed.
            this.ActiveContext += (sender, e) =>
            {
                UpdateSyncSource();

                // when activating the trigger setup panel (not returning from below), default to period MUI
                ActiveContextEventArgs aec = e as ActiveContextEventArgs;
                if (aec != null && !aec.IsPrevious)
                    this.ActiveFunction = _period;
            };

            // Also refreshes the readback when the sync source parameter changes while this panel
            // is showing, not only on activation.
            this.AddEventInfo(_dataDictionary["Periodic Timer Sync Source"],
                           new EventHandler(OnPeriodicTimerSyncSourceValueChanged),
                           "AfterValueChanged");
        }

        /// <summary>
        /// Keys are added in the order of these calls; the optional ones return without adding
        /// anything when their condition fails.
        /// </summary>
        protected virtual void AddKeys()
        {
            this.Title = ResourceCatalog.SoftpanelResources.TimerSetupTitle;
            
            AddPeriodKey();
            AddOffsetKey();
            AddResetOffsetDisplayKey();
            AddSyncSourceKey();
            AddTriggerDelayKey();
            AddXAxisRelative();

            AddSyncHoldoffKey();
            AddAcqPerTrigger();
        }

        protected virtual void AddAcqPerTrigger()
        {
            // Without this parameter the key is never created, and BindData then skips the
            // total-time wiring because _acqPerTrigger is null.
            if (_dataDictionary.Contains("PeriodicTimerTriggerAcqPerTrigger"))
            {
                _acqPerTrigger = SoftKeyInfoFactory.CreateInstance(_acqPerTrigger);
                // DisplayOnly: the key shows the count and its supplemental total-time text.
                _acqPerTrigger.ButtonStyle = ActiveFunctionStyle.DisplayOnly;
                _acqPerTrigger.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("PeriodicTimerTriggerAcqPerTrigger");
                _acqPerTrigger.LabelText1 = ResourceCatalog.SoftpanelResources.AcqPerTrigger;
                Add(_acqPerTrigger);
            }
        }

        protected virtual void AddPeriodKey()
        {
            _period = SoftKeyInfoFactory.CreateInstance(_period);
            _period.Name = "_period";
            _period.ButtonStyle = ActiveFunctionStyle.FullScaleTopScaleBottom;
            _period.SetMultilineLabels(ResourceCatalog.SoftpanelResources.Period);
            _period.HelpContext = 3398;
            Add(_period);
        }

        protected virtual void AddOffsetKey()
        {
            _offset = SoftKeyInfoFactory.CreateInstance(_offset);
            _offset.ButtonStyle = ActiveFunctionStyle.FullScaleTopScaleBottom;
            _offset.SetMultilineLabels(ResourceCatalog.SoftpanelResources.Offset);
            _offset.HelpContext = 3399;
            Add(_offset);
        }

        protected virtual void AddResetOffsetDisplayKey()
        {
            _resetOffsetDisplay = SoftKeyInfoFactory.CreateInstance(_resetOffsetDisplay);
            _resetOffsetDisplay.ButtonStyle = ImmediateActionStyle.ActionRight;
            _resetOffsetDisplay.SetMultilineLabels(ResourceCatalog.SoftpanelResources.ResetOffsetDisplay);
            _resetOffsetDisplay.HelpContext = 3400;
            _resetOffsetDisplay.Visible = true;
            _resetOffsetDisplay.Enabled = true;
            _resetOffsetDisplay.Click += OnResetOffsetDisplayClick;
            Add(_resetOffsetDisplay);
        }

        protected virtual void AddSyncSourceKey()
        {
            _syncSource = SoftKeyInfoFactory.CreateInstance(_syncSource);
            _syncSource.ButtonStyle = OneOfNBranchStyle.BranchNoRightAngle;
            _syncSource.SetMultilineLabels(ResourceCatalog.SoftpanelResources.SyncSource);
            _syncSource.BranchContext = new SoftPanelActivationInfo(typeof(TriggerPeriodicTimerSyncSourcePanelInfo));
            // Placeholder readback until UpdateSyncSource replaces it with the parameter's actual
            // value on activation.
            _syncSource.Readback1 = SoftpanelResources.Off;
            _syncSource.HelpContext = 3402;
            this.Add(_syncSource);
        }

        protected virtual void AddTriggerDelayKey()
        {
            _triggerDelay = SoftKeyInfoFactory.CreateInstance(_triggerDelay);
            _triggerDelay.ButtonStyle = ActiveFunctionStyle.OnOffLeft;
            _triggerDelay.SetMultilineLabels(ResourceCatalog.SoftpanelResources.TriggerDelay);
            // Enabled and Visible both follow the constructor flag.
            _triggerDelay.Enabled = _triggerDelayAvailable;
            _triggerDelay.Visible = _triggerDelayAvailable;
            _triggerDelay.HelpContext = 3401;

            this.Add(_triggerDelay);
        }

        protected virtual void AddXAxisRelative()
        {
            // Returning here leaves XAxisRelativeToTrigger null, which BindData checks.
            if (!_xAxisRelativeSupported)
                return;

            XAxisRelativeToTrigger  = TriggerSetupGenericPanelInfo.BuildAxisRelativeToTrigger();
            
            // Always true at this point, since the unsupported case returned above.
            XAxisRelativeToTrigger.Visible = _xAxisRelativeSupported;
            this.Add(XAxisRelativeToTrigger);
        }

        protected virtual void AddSyncHoldoffKey()
        {
            // Skipped for a data dictionary named "GPSA" or when holdoff is unavailable;
            // _syncHoldOff then stays null.
            if(_dataDictionary.Name == "GPSA" || !_syncHoldoffAvailable)
            {
                return;
            }
            _syncHoldOff = SoftKeyInfoFactory.CreateInstance(_syncHoldOff);
            _syncHoldOff.ButtonStyle = ActiveFunctionStyle.OnOffLeft;
            _syncHoldOff.SetMultilineLabels(ResourceCatalog.SoftpanelResources.SyncHoldoff);
            _syncHoldOff.HelpContext = 3518;

            // The "as" casts mean an entry of another type leaves the key without that parameter,
            // rather than throwing.
            var time = _dataDictionary["GateFrameSyncHoldoff"] as ITimeParameter;
            if (time != null) _syncHoldOff.SelectedDataParameter = time;

            var state = _dataDictionary["GateFrameSyncHoldoffState"] as IBooleanParameter;
            if (state != null) _syncHoldOff.SelectedBooleanParameter = state;

            this.Add(_syncHoldOff);
        }

        protected virtual void BindData()
        {
            // Each Contains guard leaves its key unbound when the parameter is absent, instead of
            // binding a missing entry.
            if (_dataDictionary.Contains("Periodic Timer Period"))
            {
                _period.SelectedDataParameter = _dataDictionary.SafeGet<ITimeParameter>("Periodic Timer Period");
            }
            if (_dataDictionary.Contains("Periodic Timer Offset MUI"))
            {
                _offset.SelectedDataParameter = _dataDictionary.SafeGet<ITimeParameter>("Periodic Timer Offset MUI");
            }
            if (_dataDictionary.Contains("Periodic Timer Trigger Delay"))
            {
                _triggerDelay.SelectedDataParameter = _dataDictionary.SafeGet<ITimeParameter>("Periodic Timer Trigger Delay");
            }
            if (_dataDictionary.Contains("Periodic Timer Trigger Delay State"))
            {
                _triggerDelay.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("Periodic Timer Trigger Delay State");
            }
            // Non-null only when AddXAxisRelative got past its support check.
            if (XAxisRelativeToTrigger != null)
            {
                IBooleanParameter edgeRel = _dataDictionary.SafeGet<IBooleanParameter>("XAxisRelativeToTriggerUi");
                XAxisRelativeToTrigger.SelectedBooleanParameter = edgeRel;
            }
                

            // acq per trigger and total time
            if (_acqPerTrigger != null)
            {
                // The handler is subscribed and also called once here, so the "Total" text appears
                // straight away rather than after the first change; UpdateTotalTime ignores its
                // arguments, so passing null EventArgs is fine.
                _totalTime = _dataDictionary.SafeGet<ITimeParameter>("PeriodicTimerTriggerTotalTime");
                this.AddEventInfo(_totalTime, new EventHandler(UpdateTotalTime), "AfterValueChanged");
                UpdateTotalTime(this, null);
            }
        }

        /// <summary>
        /// Folds the displayed offset into the saved offset, then zeroes the displayed one.
        /// Example: MUI 2 ms and Save 5 ms become Save 7 ms and MUI 0. Doing the add before the
        /// zeroing is what keeps the 2 ms.
        /// </summary>
        private void OnResetOffsetDisplayClick(object sender, EventArgs e)
        {
            // Fetch the important parameters
            var offsetParam = _dataDictionary.SafeGet<ITimeParameter>("Periodic Timer Offset MUI");
            var offsetSaveParam = _dataDictionary.SafeGet<ITimeParameter>("Periodic Timer Offset MUI Save");

            // First incorporate the old Offset MUI value into the Offset MUI Save
            // Then reset the Offset MUI to zero
            // This will be the cleanest way to avoid the "new offset value superceeds old" issue
            offsetSaveParam.Value += offsetParam.Value;
            offsetParam.Value = 0;
        }

        private void UpdateSyncSource()
        {
            // Reads the enum parameter through IDataObject.Value and casts it to
            // PeriodTrigSyncSource; a value with no case below leaves Readback1 as it was.
            switch ( (PeriodTrigSyncSource)((IDataObject)_dataDictionary.SafeGet<IEnumParameter>("Periodic Timer Sync Source")).Value )
            {
                case PeriodTrigSyncSource.Off:
                    _syncSource.Readback1 = SoftpanelResources.Off;
                    break;
                case PeriodTrigSyncSource.External1:
                    _syncSource.Readback1 = SoftpanelResources.External1;
                    break;
                case PeriodTrigSyncSource.External2:
                    _syncSource.Readback1 = SoftpanelResources.External2;
                    break;
                case PeriodTrigSyncSource.External3:
                    _syncSource.Readback1 = SoftpanelResources.External3;
                    break;
                case PeriodTrigSyncSource.External4:
                    _syncSource.Readback1 = SoftpanelResources.External4;
                    break;
                case PeriodTrigSyncSource.RFBurst:
                    _syncSource.Readback1 = SoftpanelResources.RFBurst;
                    break;
                case PeriodTrigSyncSource.PXI:
                    _syncSource.Readback1 = SoftpanelResources.Pxi;
                    break;
            }
        }

        /// <summary>
        /// Handler for the sync source parameter's AfterValueChanged event, subscribed in the
        /// constructor.
        /// </summary>
        private void OnPeriodicTimerSyncSourceValueChanged(object sender, EventArgs e)
        {
            this.UpdateSyncSource();
        }

        /// <summary>
        /// Produces the "Total" resource, a space, and the parameter's FormattedValue; it is only
        /// reached when _totalTime and _acqPerTrigger were set in BindData.
        /// </summary>
        void UpdateTotalTime(object sender, EventArgs e)
        {
            _acqPerTrigger.SupplementalText = SoftpanelResources.Total + " " + _totalTime.FormattedValue;
        }
    }
}
