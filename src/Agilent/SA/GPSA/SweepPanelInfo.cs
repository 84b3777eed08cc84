namespace Agilent.SA.GPSA
{
    using SoftpanelResources = Agilent.SA.Application.ResourceCatalog.SoftpanelResources;
    using Agilent.SA.AppCommon;
    using Agilent.SA.Application;
    using Agilent.SA.Application.Controls;
    using Agilent.SA.Application.ResourceCatalog;
    using Keysight.SA.Data;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Measurements;
    using Agilent.SA.Types;
    using Agilent.SA.Utils;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Text;

    public class SweepPanelInfo : SoftPanelInfo
    {
        #region Fields

        protected IActiveFunctionSoftKeyInfo _sweepTimeSoftkey;
        protected IActiveFunctionSoftKeyInfo _sweepPointsSoftkey;
        private IActiveFunctionSoftKeyInfo _zoomTimeSoftkey;
        private IActiveFunctionSoftKeyInfo _zoomCenterSoftkey;
        protected IBranchSoftKeyInfo _sweepSetupBranchSoftkey;
        protected IBranchSoftKeyInfo _gateSoftkey;
        protected IRotarySoftKeyInfo _ifDitheringBtn;
        protected IRotarySoftKeyInfo _imageProtectionBtn;
        private Hashtable _paramGroup;
        private SweepTimePtsGroup _swpTimePtsParam;
        private SweepTypeGroup _swpTypeParam;
        private SpanGroup _spanGroup;
        private IBooleanParameter _traceZoom;
        private IBooleanParameter _traceZoomWindowActive;
        private IBooleanParameter _escTrackingEnabled;
        private ITimeParameter _zoomTime;
        private ITimeParameter _zoomCenter;
        private IBooleanParameter _ifDitheringState;
        private IBooleanParameter _imageProtectionState;

        #endregion

        #region Constructors

        public SweepPanelInfo(IDataDictionary data, Hashtable theParamGroup, MeasurementViewContainer measView)
            : base(data, data, theParamGroup, measView)
        {
            _paramGroup = theParamGroup;
            _swpTimePtsParam = theParamGroup["SweepTimePtsGroup"] as SweepTimePtsGroup;
            _swpTypeParam = theParamGroup["SweepTypeGroup"] as SweepTypeGroup;
            _spanGroup = theParamGroup["SpanGroup"] as SpanGroup;

            _traceZoom = _dataDictionary.SafeGet<IBooleanParameter>("TraceZoom");
            _traceZoomWindowActive = _dataDictionary.SafeGet<IBooleanParameter>("TraceZoomWindowActive");
            _escTrackingEnabled = _dataDictionary.SafeGet<IBooleanParameter>("SourceTrackingEnabled");

            _zoomTime = _dataDictionary.SafeGet<ITimeParameter>("TraceZoomTime");
            _zoomCenter = _dataDictionary.SafeGet<ITimeParameter>("TraceZoomCenterTime");

            _ifDitheringState = data.SafeGet<IBooleanParameter>("IF Dithering");
            _imageProtectionState = data.SafeGet<IBooleanParameter>("Image Protection");

            AddKeys();

            // Runs every handler once with the activation args so the keys match current state
            // each time the panel becomes active, not only after a change event.
            ActiveContext = (sender, e) =>
            {
                // Order matters: OnSweepTypeChange may re-enable the sweep time key, then
                // SweepTimeEnabledChanged overwrites Enabled from the parameter, so the parameter
                // has the last word on enablement.
                OnSweepTypeChange(sender, e);
                SweepTimeEnabledChanged(sender, e);
                ZerospanTransition(sender, e);
                OnTgCompleteValueChanged(sender, e);
                UpdateGateKey(sender, e);
                OnSweepCapabilityChange(sender, e);
                ActiveContextEventArgs aceEvents = e as ActiveContextEventArgs;
                // Whenever the user pushes the sweep key, set it to the sweep time ActiveFunctionSoftKey.
                if (aceEvents != null && !aceEvents.IsPrevious)
                    ActiveFunction = _sweepTimeSoftkey;
            };
        }

        #endregion

        #region Base class overrides

        // Description copied from base class: SoftPanelInfo
        /// <summary>
        /// inherited from SoftPanelInfo.
        /// </summary>

        protected override void ConnectEvents()
        {
            // Connect to hardware type changes
            if (_swpTypeParam != null)
            {
                _swpTypeParam.SweepTypeHW.AfterValueChanged += this.OnSweepTypeChange;
            }

            // connect to enable and disable of sweep time
            if (_swpTimePtsParam != null)
            {
                _swpTimePtsParam.SweepTime.EnabledChanged += this.SweepTimeEnabledChanged;
            }
            // connect to zerospan transition 

            if (_spanGroup != null)
            {
                _spanGroup.ZeroSpan.AfterValueChanged += ZerospanTransition;
            }

            // connect to trace zoom changes
            if (_traceZoom != null)
            {
                // OnTraceZoomChanged reads _traceZoomWindowActive.Value unconditionally, so it
                // must be non-null whenever _traceZoom is present.
                if (_traceZoomWindowActive != null)
                {
                    _traceZoomWindowActive.AfterValueChanged += OnTraceZoomChanged;
                }
                _traceZoom.AfterValueChanged += OnTraceZoomChanged;
                // Called once at connect so labels and visibility match the current zoom state
                // before any change event arrives.
                OnTraceZoomChanged(this, null);
            }
            else if(_swpTimePtsParam != null)
            {
                // Without trace zoom the points key is bound here instead, since
                // OnTraceZoomChanged is never hooked up.
                _sweepPointsSoftkey.SelectedDataParameter = _swpTimePtsParam.SweepPoints; 
            }
            if (_escTrackingEnabled != null)
            {
                _escTrackingEnabled.AfterValueChanged += OnTgCompleteValueChanged;
            }

            // These lookups are not null-checked; the data dictionary must hold GateState and
            // GateMethod or connecting throws.
            IBooleanParameter gateState = _dataDictionary.SafeGet<IBooleanParameter>("GateState");
            IEnumParameter gateMethod = _dataDictionary.SafeGet<IEnumParameter>("GateMethod");
            gateState.AfterValueChanged += UpdateGateKey;
            gateMethod.AfterValueChanged += UpdateGateKey;

            // Connect to sweep time auto, so we update the visible state
            IBooleanParameter swpTimeAutoParam = _dataDictionary.SafeGet<IBooleanParameter>("Sweep Time Auto");
            swpTimeAutoParam.EnabledChanged += OnSweepCapabilityChange;

            // Base connect runs last, after all handlers here are attached.
            base.ConnectEvents();
        }

        // Description copied from base class: SoftPanelInfo
        /// <summary>
        /// inherited from SoftPanelInfo.
        /// </summary>
        protected override void DisconnectEvents()
        {
            if (_swpTypeParam != null)
            {
                _swpTypeParam.SweepTypeHW.AfterValueChanged -= this.OnSweepTypeChange;
            }
            if (_swpTimePtsParam != null)
            {
                _swpTimePtsParam.SweepTime.EnabledChanged -= this.SweepTimeEnabledChanged;
            }
            // disconnect to zerospan transition 
            if (_spanGroup != null)
            {
                _spanGroup.ZeroSpan.AfterValueChanged -= ZerospanTransition;
            }

            // disconnect from trace zoom changes
            if (_traceZoom != null)
            {
                if (_traceZoomWindowActive != null)
                {
                    _traceZoomWindowActive.AfterValueChanged -= OnTraceZoomChanged;
                }
                _traceZoom.AfterValueChanged -= OnTraceZoomChanged;
            }
            if (_escTrackingEnabled != null)
            {
                _escTrackingEnabled.AfterValueChanged -= OnTgCompleteValueChanged;
            }

            // Looked up again by name rather than cached, so the same instances must still be in
            // the dictionary to detach the handlers added in ConnectEvents.
            IBooleanParameter gateState = _dataDictionary.SafeGet<IBooleanParameter>("GateState");
            IEnumParameter gateMethod = _dataDictionary.SafeGet<IEnumParameter>("GateMethod");
            gateState.AfterValueChanged -= UpdateGateKey;
            gateMethod.AfterValueChanged -= UpdateGateKey;

            // disconnect from sweep time auto, so we update the visible state
            IBooleanParameter swpTimeAutoParam = _dataDictionary.SafeGet<IBooleanParameter>("Sweep Time Auto");
            swpTimeAutoParam.EnabledChanged -= OnSweepCapabilityChange;

            // Mirrors ConnectEvents: every += there needs a matching -= here or the panel stays
            // referenced by the parameters after it closes.
            base.DisconnectEvents();
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Adds the keys.
        /// </summary>
        private void AddKeys()
        {
            // Support flags are read once at build time; the second page of keys exists only if
            // one of them is true.
            bool ditheringSupported = InputOutputUtility.IsIfDitheringSupported(_dataDictionary);
            bool imageProtectionSupported = InputOutputUtility.IsImageProtectionSupported(_dataDictionary);

            Title = SoftpanelResources.SweepControlTitle;

            // Really these shouldn't be declared here in a SoftPanelInfo (they probably should go in a SwpSetup...SoftpanelInfo)
            _sweepTimeSoftkey = SoftKeyInfoFactory.CreateInstance(_sweepTimeSoftkey);
            _sweepPointsSoftkey = SoftKeyInfoFactory.CreateInstance(_sweepPointsSoftkey);
            _sweepSetupBranchSoftkey = SoftKeyInfoFactory.CreateInstance(_sweepSetupBranchSoftkey);
            _gateSoftkey = SoftKeyInfoFactory.CreateInstance(_gateSoftkey);

            HelpContext = (int)HelpKeys.SwpTimePage;        //help for the gpsa sweep control page as a whole
            _sweepTimeSoftkey.HelpContext = (int)HelpKeys.SwpTimeKey;
            _sweepPointsSoftkey.HelpContext = (int)HelpKeys.SweepPoints;
            _sweepSetupBranchSoftkey.HelpContext = (int)HelpKeys.SweepSetupBranch;
            _gateSoftkey.HelpContext = (int)HelpKeys.GateSetup;

            _sweepTimeSoftkey.Name = "m_sweepTimeSoftkey";
            _sweepTimeSoftkey.ButtonStyle = ActiveFunctionStyle.BinaryDependent;
            _sweepTimeSoftkey.SetMultilineLabels(SoftpanelResources.SweepTime);
            _sweepTimeSoftkey.BinaryLeftText = SoftpanelResources.Auto;
            _sweepTimeSoftkey.BinaryRightText = SoftpanelResources.Man;
            // _swpTimePtsParam is dereferenced here without a check, so the SweepTimePtsGroup
            // entry is required even though ConnectEvents tests it for null.
            _sweepTimeSoftkey.SelectedDataParameter = _swpTimePtsParam.SweepTime;
            _sweepTimeSoftkey.SelectedBooleanParameter = _swpTimePtsParam.SweepTimeAuto;
            _sweepTimeSoftkey.Enabled = _swpTimePtsParam.SweepTime.Enabled;
            // A disabled key still reacts to presses through DisabledClick, which posts the reason
            // to the user.
            _sweepTimeSoftkey.DisabledClick = new EventHandler(SweepTimeSoftkeyDisabledClick);
            _sweepTimeSoftkey.Position = 0;
            this.Add(_sweepTimeSoftkey);


            _sweepSetupBranchSoftkey.Name = "m_sweepSetupBranchSoftkey";
            _sweepSetupBranchSoftkey.ButtonStyle = BranchStyle.Normal;
            _sweepSetupBranchSoftkey.SetMultilineLabels(SoftpanelResources.SweepSetup);
            _sweepSetupBranchSoftkey.BranchContext = new SoftPanelActivationInfo(typeof(SweepSetupPanelInfo), _dataDictionary, _paramGroup);
            _sweepSetupBranchSoftkey.DisabledClick = (sender, e)=>
            {
                IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                if (messageService != null)
                    messageService.PostAdvisoryMsg(ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.SweepSetupNotAvailableErrMsg));
            };
            _sweepSetupBranchSoftkey.Position = 1;
            // If sweep time auto is not available, none of the sweep parameters are available, 
            //   so sweep setup is disabled and gray
            Hashtable platformDatabase = (Hashtable)_dataDictionary["PlatformDatabase"];
            // Taken once from the platform database; "SweepSetupAvailable" must be present as a
            // bool or the cast throws.
            _sweepSetupBranchSoftkey.Visible = (bool)(platformDatabase["SweepSetupAvailable"]);
            Add(_sweepSetupBranchSoftkey);


            _zoomTimeSoftkey = SoftKeyInfoFactory.CreateInstance(_zoomTimeSoftkey);
            _zoomTimeSoftkey.ButtonStyle = ActiveFunctionStyle.Normal;
            _zoomTimeSoftkey.SelectedDataParameter = _zoomTime;
            _zoomTimeSoftkey.SetMultilineLabels(SoftpanelResources.ZoomSweepTime2);
            // Requires the TraceZoom parameter here, although ConnectEvents tolerates it being
            // null.
            _zoomTimeSoftkey.Visible = _traceZoom.Value;
            _zoomTimeSoftkey.Position = 2;
            this.Add(_zoomTimeSoftkey);

            _zoomCenterSoftkey = SoftKeyInfoFactory.CreateInstance(_zoomCenterSoftkey);
            _zoomCenterSoftkey.ButtonStyle = ActiveFunctionStyle.Normal;
            _zoomCenterSoftkey.SelectedDataParameter = _zoomCenter;
            _zoomCenterSoftkey.SetMultilineLabels(SoftpanelResources.ZoomCenter);
            _zoomCenterSoftkey.Visible = _traceZoom.Value;
            _zoomCenterSoftkey.Position = 3;
            this.Add(_zoomCenterSoftkey);

            _gateSoftkey.Name = "m_gateSoftkey";
            _gateSoftkey.ButtonStyle = BranchStyle.Threshold;
            _gateSoftkey.SetMultilineLabels(SoftpanelResources.Gate);
            // Unlike the sweep setup handler, this one does not check the message service for
            // null.
            _gateSoftkey.DisabledClick = delegate(object obj, EventArgs e)
            {
                IBooleanParameter gateState = _dataDictionary.SafeGet<IBooleanParameter>("GateState");
                string s = gateState.DisabledErrorMessage;
                IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                messageService.PostAdvisoryMsg(s);
            };
            _gateSoftkey.Position = 5;
            // The same platform flag is passed on to the gate panel so it can follow the sweep
            // setup availability.
            _gateSoftkey.BranchContext = new SoftPanelActivationInfo(typeof(GatePanelInfo), _dataDictionary, false, true, (bool)platformDatabase["SweepSetupAvailable"],null,true);
            this.Add(_gateSoftkey);

            _sweepPointsSoftkey.Name = "m_sweepPointsSoftkey";
            _sweepPointsSoftkey.ButtonStyle = ActiveFunctionStyle.Normal;
            _sweepPointsSoftkey.SetMultilineLabels(SoftpanelResources.Points);
            _sweepPointsSoftkey.DisabledClick = (obj, e) => 
            {
                IIntParameter sweepPoints = _dataDictionary.SafeGet<IIntParameter>("Sweep Points");
                string s = sweepPoints.DisabledErrorMessage;
                IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                messageService.PostAdvisoryMsg(s);
            };
            // order of softkeys in the first page is swp time, swp setup, zoom sweep time, gate, points 
            if (ditheringSupported || imageProtectionSupported)
            {
                AddPageBreak();
                _sweepPointsSoftkey.Position = 0;
            }
            else
            {
                _sweepPointsSoftkey.Position = 6;
            }
            this.Add(_sweepPointsSoftkey);

            // IF Dithering is not replaced by instrument database because
            // BDS don't have IF dithering parameter
            if (ditheringSupported)
            {
                // order of softkeys in the second page is dithering, image protection
                _ifDitheringBtn = SoftKeyInfoFactory.CreateInstance(_ifDitheringBtn);
                _ifDitheringBtn.Name = "m_ifDitheringBtn";
                _ifDitheringBtn.ButtonStyle = RotaryStyle.Normal;
                _ifDitheringBtn.SetMultilineLabels(SoftpanelResources.IfDithering);
                // Help context 0 is used for both second-page keys.
                _ifDitheringBtn.HelpContext = 0;
                _ifDitheringBtn.Position = 1;
                _ifDitheringBtn.SelectedBooleanParameter = _ifDitheringState;
                _ifDitheringBtn.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
                this.Add(_ifDitheringBtn);
            }

            if (imageProtectionSupported)
            {
                _imageProtectionBtn = SoftKeyInfoFactory.CreateInstance(_imageProtectionBtn);
                _imageProtectionBtn.Name = "m_imageProtectionBtn";
                _imageProtectionBtn.ButtonStyle = RotaryStyle.Normal;
                _imageProtectionBtn.SetMultilineLabels(SoftpanelResources.ImageProtection);
                _imageProtectionBtn.HelpContext = 0;
                _imageProtectionBtn.Position = 2;
                _imageProtectionBtn.SelectedBooleanParameter = _imageProtectionState;
                _imageProtectionBtn.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
                this.Add(_imageProtectionBtn);
            }
        }

        /// <summary>
        /// Handler for when the TraceZoom parameter changes. At the present time, we treat
        /// this the same as esc, ie. the zoom time and zoom center keys are visible, etc.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnTraceZoomChanged(object sender, EventArgs e)
        {
            bool zoomTimeCenterVisible = false;

            // Zoom points and the zoom time/center keys apply only when trace zoom is on and its
            // window is active; either false restores the normal points key.
            if (!_traceZoom.Value || !_traceZoomWindowActive.Value)
            {
                _sweepPointsSoftkey.SetMultilineLabels(SoftpanelResources.Points);
                _sweepPointsSoftkey.SelectedDataParameter = _swpTimePtsParam.SweepPoints;
                _sweepPointsSoftkey.HelpContext = (int)HelpKeys.SweepPoints;
            }
            else
            {
                _sweepPointsSoftkey.SetMultilineLabels(SoftpanelResources.ZoomPoints);
                // The points key is rebound to a different parameter, so entries from this key
                // then change zoom points rather than sweep points.
                _sweepPointsSoftkey.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("TraceZoomPoints");
                _sweepPointsSoftkey.HelpContext = (int)HelpKeys.TraceZoomPoints;
                zoomTimeCenterVisible = true;
            }
            // Visibility of both zoom keys always follows the same flag as the points relabel.
            _zoomCenterSoftkey.Visible = zoomTimeCenterVisible;
            _zoomTimeSoftkey.Visible = zoomTimeCenterVisible;
        }

        /// <summary>
        /// Handle click on disabled sweep time softkey displaying the right message
        /// CDMA and EVM require the sweep time to be auto during gate capture.
        /// Trace zoom is also disabled during a gate capture.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SweepTimeSoftkeyDisabledClick(object sender, EventArgs e)
        {
            IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
            if (messageService == null)
            {
                return;
            }

            IBooleanParameter isGateView = _dataDictionary.SafeGet<IBooleanParameter>("GateView");
            // In gate view a fixed message is shown instead of the parameter's own disabled text.
            if (isGateView.Value)
            {
                // Setting sweep time during gate capture is not allowed for CDMA and EVM. The root cause is that the Digitizer measurements (CDMA and EVM)
                // require sweep time auto during gate capture, so it does not make sense to change sweep time.
                // It is a little tricky to make this operation legal because the capture length will be changed when sweep time is set, while gate search 
                // doesn't check the gate length when it captures the data. This may cause incorrect gate length during gate capture. Sweep time entry
                // on the GPSA platform can hit this problem. Also, as per CSPS requirement it does not make sense to change sweep time during gate capture anyway.
                messageService.PostAdvisoryMsg(ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.SweepDisabledDuringGateCapture));
            }
            else
            {
                messageService.PostAdvisoryMsg(_swpTimePtsParam.SweepTime.DisabledErrorMessage);
            }
        }

        #endregion

         #region Event handlers

        //event handler for when hardware type is changed
        private void OnSweepTypeChange(object sender, EventArgs e)
        {
            
            // FFT sweeps have no sweep time to set, so the key and its Auto/Man toggle are hidden
            // from use.
            if (_swpTypeParam.SweepTypeHW.Value == AcquisitionTech.FFT)
            {
                _sweepTimeSoftkey.Enabled = false;
                _sweepTimeSoftkey.BinaryVisible = false;
            }
            else if (!_spanGroup.ZeroSpan.Value)
            {
                _sweepTimeSoftkey.Enabled = true;
                _sweepTimeSoftkey.BinaryVisible = true;
            }
        }

        private void SweepTimeEnabledChanged(object sender, EventArgs e)
        {
            // If the sweep time becomes enabled and the user is on this panel, 
            // make the time the active function.
            if (_swpTimePtsParam.SweepTime.Enabled)
            {
                // The active function only moves when the call comes from panel activation; a
                // plain EnabledChanged event args are not ActiveContextEventArgs, so nothing moves
                // then.
                ActiveContextEventArgs aceEvents = e as ActiveContextEventArgs;
                if (aceEvents != null && !aceEvents.IsPrevious)
                    ActiveFunction = _sweepTimeSoftkey;
            }

            // Enablement always follows the parameter, including after OnSweepTypeChange set it.
            _sweepTimeSoftkey.Enabled = _swpTimePtsParam.SweepTime.Enabled;
        }

        private void ZerospanTransition(object sender, EventArgs e)
        {
            // Zero span disables sweep setup and hides the Auto/Man toggle and the second-page
            // keys; leaving it restores them.
            if (_spanGroup.ZeroSpan.Value.Equals(true))
            {
                _sweepSetupBranchSoftkey.Enabled = false;
                _sweepTimeSoftkey.BinaryVisible = false;
                // The second-page keys are null when their feature is not supported, so they are
                // checked before use.
                if (_ifDitheringBtn!=null)
                {
                    _ifDitheringBtn.Visible = false;
                }
                if (_imageProtectionBtn != null)
                {
                    _imageProtectionBtn.Visible = false;
                }
            }
            else
            {
                // The toggle comes back only for swept (SuperHet) acquisition, matching
                // OnSweepTypeChange which hides it for FFT.
                if (_swpTypeParam.SweepTypeHW.Value == AcquisitionTech.SuperHet)
                {
                    _sweepTimeSoftkey.BinaryVisible = true;
                }
                _sweepSetupBranchSoftkey.Enabled = true;
                if (_ifDitheringBtn!=null)
                {
                    _ifDitheringBtn.Visible = true;
                }
                if (_imageProtectionBtn != null)
                {
                    _imageProtectionBtn.Visible = true;
                }
            }
        }

        /// <summary>
        /// Gating cannot be used while source tracking is on, so the gate key is disabled then.
        /// </summary>
        private void OnTgCompleteValueChanged(object Sender, EventArgs e)
        {
            IBooleanParameter swpTgParam = _dataDictionary.SafeGet<IBooleanParameter>("SourceTrackingEnabled");
            if (swpTgParam.Value)
                _gateSoftkey.Enabled = false;
            else
                _gateSoftkey.Enabled = true;
        }

        private void UpdateGateKey(object sender, EventArgs e)
        {
            IBooleanParameter gateState = _dataDictionary.SafeGet<IBooleanParameter>("GateState");
            IEnumParameter gateMethod = _dataDictionary.SafeGet<IEnumParameter>("GateMethod");


            // Produces text like "[On,<method>]"; the method part is whatever the parameter's
            // ToString returns.
            StringBuilder gateInfo = new StringBuilder();
            gateInfo.Append('[');
            if (gateState.Value)
                gateInfo.Append(SoftpanelResources.On + ",");
            else
                gateInfo.Append(SoftpanelResources.Off + ",");
            gateInfo.Append(gateMethod);
            gateInfo.Append(']');

            _gateSoftkey.SupplementalText = gateInfo.ToString();
        }

        private void OnSweepCapabilityChange(object sender, EventArgs e)
        {
            // Only with stepped buckets does the toggle visibility follow whether Sweep Time Auto
            // is enabled; otherwise it is left as other handlers set it.
            if (IoUtils.IsSteppedBucketsAvailable)
            {
                _sweepTimeSoftkey.BinaryVisible = _swpTimePtsParam.SweepTimeAuto.Enabled;
            }
        }

        #endregion
    }
}
