/*
 * Builds the frequency soft panel for this analyzer view: center, start, stop, step, offset,
 * X-axis scale, plus either an AutoTune key or a zoom/zone center key depending on the current
 * view type. Construction arguments set the optional keys and a view container, CreateKeys builds
 * the keys, BindData ties them to data-dictionary parameters, and ConnectEvents subscribes to view
 * type, zero span, source tracking and X-axis scale changes. Those handlers funnel into
 * DoButtonSwitch, which swaps the AutoTune and zoom keys, picks the active function and
 * republishes the panel's activation info to the view container. Center/span versus start/stop
 * choice is shared through the CenterSpanMode parameter.
 */
namespace Agilent.SA.GPSA
{
    using SoftpanelResources = Agilent.SA.Application.ResourceCatalog.SoftpanelResources;
    using System;
    using System.Windows.Forms;
    using Agilent.SA.Application;
    using Agilent.SA.Application.Controls;
    using Agilent.SA.Application.ResourceCatalog;
    using Agilent.SA.AppCommon;
    using Agilent.SA.GPSA.Types;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Measurements;
    using Agilent.SA.Types;
    using Agilent.SA.Utils;
    using Keysight.SA.Data;
    using IDataDictionary = Agilent.SA.InstInterfaces.IDataDictionary;

    /// <summary>
    /// Soft panel information for frequency panel, created for persona option1dj
    /// </summary>
    public class SaFreqPanelInfo : FreqPanelInfo
    {
        #region Private fields

        /// <summary>
        /// Shares softkey position 0 with _zoomZoneCenter; AddKeys and DoButtonSwitch keep only one
        /// of the two shown at a time.
        /// </summary>
        private IImmediateActionSoftKeyInfo _autoTune;
        private IActiveFunctionSoftKeyInfo _zoomZoneCenter;
        private IActiveFunctionSoftKeyInfo _startFrequency;
        private IActiveFunctionSoftKeyInfo _stopFrequency;
        private IRotarySoftKeyInfo _scaleType;
        /// <summary>
        /// Supplies the AutoTune action run by OnAutoTuneClick; it comes from args[0] and is null
        /// when that entry is missing or of another type.
        /// </summary>
        private FrequencyGroup _freqGroup;
        /// <summary>
        /// True when the user last worked in center/span terms, false after start or stop was
        /// pressed; OnActiveContext reads it to restore the matching active key.
        /// </summary>
        private IBooleanParameter _centerSpanMode;
        /// <summary>
        /// Source tracking state; when true, AutoTune is disabled.
        /// </summary>
        private IBooleanParameter _rfOnComplete;
        /// <summary>
        /// Holds the view type that decides between the AutoTune and zoom/zone center keys; when it
        /// is null, AddKeys adds nothing and DoButtonSwitch returns at once.
        /// </summary>
        private IEnumParameter _viewType;
        private IEnumParameter _xAxisScale;
        /// <summary>
        /// Receives a fresh DefaultPanel from RefreshPanel after each button switch; when null,
        /// RefreshPanel does nothing.
        /// </summary>
        private MeasurementViewContainer _measView;
        private IBooleanParameter _zeroSpan;
        /// <summary>
        /// Defaults to true and is replaced by args[1] when given; it caps AutoTune visibility even
        /// after DoButtonSwitch re-enables the key.
        /// </summary>
        private bool _AutoTuneVisible = true;
        /// <summary>
        /// Defaults to true and is replaced by args[3] when present; when false, the scale type key
        /// is never added.
        /// </summary>
        private bool _XScaleTypeVisible = true;

        #endregion Private fields

        /// <summary>
        /// Initializes a new instance of the <see cref="SaFreqPanelInfo"/> class.
        /// </summary>
        /// <param name="data">The IDataDictionary interface of SA instrument implementation.</param>
        /// <param name="args">The custom softkey argumets</param>
        public SaFreqPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            // Queues a first DoButtonSwitch so the keys match the current view type; this only
            // happens if SoftPanel is already non-null, since the handler skips the call
            // otherwise.
            this.OnViewType_AfterValueChanged(this, EventArgs.Empty);
        }

        #region protected methods

        /// <summary>
        /// Extract the arguments passed in to the Frequency Panel
        /// </summary>
        /// <param name="args">
        /// Arguments from xml
        /// </param>
        protected override void ExtractArgs(object[] args)
        {
            // The argument order matches the array RefreshPanel builds: frequency group, AutoTune
            // visibility, view container, X-scale visibility. Missing trailing entries leave the
            // field defaults in place.
            if (args != null)
            {
                if ((args.Length > 0) && (args[0] != null))
                {
                    // The as-casts leave the group and view container null for values of another
                    // type; the two bool entries are unboxed directly.
                    this._freqGroup = args[0] as FrequencyGroup;
                }

                if ((args.Length > 1) && (args[1] != null))
                {
                    this._AutoTuneVisible = (bool)args[1];
                }

                if ((args.Length > 2) && (args[2] != null))
                {
                    this._measView = args[2] as MeasurementViewContainer;
                }

                if (args.Length > 3)
                {
                    this._XScaleTypeVisible = (bool)args[3];
                }
            }
        }

        /// <summary>
        /// Create keys for this panel
        /// </summary>
        protected override void CreateKeys()
        {
            // Support these control keys
            this._supportCenterFrequencyStep = true;
            // AddFreqKeys reads both flags to decide whether the step and offset keys are added.
            this._supportFrequencyOffset = true;

            // ---------------------------------------------------------------------
            // Create Softkeys
            // ---------------------------------------------------------------------

            base.CreateKeys();
            // Uses _AutoTuneVisible, so any args[1] value must already be extracted when this runs
            // for it to take effect here.
            this.HelpContext = 3057;

            // AutoTune Key
            this._autoTune = SoftKeyInfoFactory.CreateInstance(this._autoTune);
            this._autoTune.Name = "autotunekey";
            this._autoTune.ButtonStyle = ImmediateActionStyle.Default;
            this._autoTune.SetMultilineLabels(SoftpanelResources.AutoTune);
            this._autoTune.Position = 0;
            this._autoTune.Visible = this._AutoTuneVisible;
            this._autoTune.HelpContext = 3058;
            this._autoTune.Click += new EventHandler(this.OnAutoTuneClick);
            this._autoTune.DisabledClick += new EventHandler(this.OnAutoTuneDisabledClick);

            // Zoom Zone Center Key
            this._zoomZoneCenter = SoftKeyInfoFactory.CreateInstance(this._zoomZoneCenter);
            this._zoomZoneCenter.Name = "_zoomZoneCenter";
            this._zoomZoneCenter.ButtonStyle = ActiveFunctionStyle.Default;
            // Same position as AutoTune; it starts hidden and is shown only by DoButtonSwitch in
            // the two burst power view types.
            this._zoomZoneCenter.Position = 0;
            this._zoomZoneCenter.SetMultilineLabels(SoftpanelResources.ZoomCenter);
            this._zoomZoneCenter.UserEnabled = true;
            this._zoomZoneCenter.Visible = false;
            // A disabled zoom key still reports presses here, so the user sees why it cannot be
            // used, for example in zero span.
            this._zoomZoneCenter.DisabledClick += new EventHandler(this.OnZoomZoneCenterDisabledClick);

            // Center Frequency Key
            this.CenterFrequencyKey.Click += new EventHandler(this.OnCenterFreqClick);

            // Start Frequency Key
            this._startFrequency = SoftKeyInfoFactory.CreateInstance(this._startFrequency);
            this._startFrequency.Name = "centerfreqkey";
            this._startFrequency.ButtonStyle = ActiveFunctionStyle.Default;
            this._startFrequency.SetMultilineLabels(SoftpanelResources.StartFreq);
            this._startFrequency.Position = 2;
            this._startFrequency.HelpContext = 3060;
            this._startFrequency.Click += new EventHandler(this.OnStartStopFreqClick);

            // Stop Frequency Key
            this._stopFrequency = SoftKeyInfoFactory.CreateInstance(this._stopFrequency);
            this._stopFrequency.Name = "stopfrequency";
            this._stopFrequency.ButtonStyle = ActiveFunctionStyle.Default;
            this._stopFrequency.SetMultilineLabels(SoftpanelResources.StopFreq);
            this._stopFrequency.Position = 3;
            this._stopFrequency.HelpContext = 3061;
            this._stopFrequency.Click += new EventHandler(this.OnStartStopFreqClick);

            // Scale Type Key
            this._scaleType = SoftKeyInfoFactory.CreateInstance(this._scaleType);
            // Its choices and bound parameter are set in BindData, and only when the X Axis Scale
            // parameter exists.
            this._scaleType.ButtonStyle = RotaryStyle.RotaryWithCaption;
            this._scaleType.Enabled = true;
            this._scaleType.HelpContext = 3890;
            this._scaleType.KeyState = SoftKeyStates.NormalState;
            this._scaleType.LabelText1 = SoftpanelResources.ScaleType;
            this._scaleType.Position = 6;
            this._scaleType.Visible = true;
        }

        /// <summary>
        /// This applies the options for the current mode to determine what
        /// combination of controls should show for the current mode.
        /// </summary>
        protected override void AddKeys()
        {
            // Without a view type no keys are added at all, not even the frequency keys.
            if (this._viewType != null)
            {
                var viewType = (GpsaViewType)this._viewType.Value;

                this.AddFreqKeys();

                // In the two burst power views the zoom/zone center key replaces AutoTune and
                // becomes the active function; in any other view AutoTune is added only if allowed
                // by args[1].
                if ((viewType == GpsaViewType.BHPowVsAmplt) || (viewType == GpsaViewType.BHPowVsFreq))
                {
                    this.Add(this._zoomZoneCenter);
                    this.ActiveFunction = this._zoomZoneCenter;
                }
                else
                {
                    if (this._AutoTuneVisible)
                    {
                        this.Add(this._autoTune);
                    }
                }
            }
        }

        /// <summary>
        /// Adds the keys common to every view, with step, offset and scale type depending on their
        /// flags.
        /// </summary>
        protected void AddFreqKeys()
        {
            this.Add(this.CenterFrequencyKey);
            this.Add(this._startFrequency);
            this.Add(this._stopFrequency);
            if (this._supportCenterFrequencyStep)
            {
                this.Add(this.CenterFrequencyStepKey);
            }
            if (this._supportFrequencyOffset)
            {
                this.Add(this.FrequencyOffsetKey);
            }
            if (this._XScaleTypeVisible)
            {
                this.Add(this._scaleType);
            }
        }

        /// <summary>
        /// Bind the softkeys to the data dictionary items.
        /// </summary>
        protected override void BindData()
        {
            this.CenterFrequencyKey.SelectedDataParameter = this._dataDictionary["Center Frequency UI"] as IFrequencyParameter;
            this._startFrequency.SelectedDataParameter = this._dataDictionary["Start Frequency UI"] as IFrequencyParameter;
            this._stopFrequency.SelectedDataParameter = this._dataDictionary["Stop Frequency UI"] as IFrequencyParameter;

            this.CenterFrequencyStepKey.SelectedDataParameter = this._dataDictionary["Center Frequency Step"] as IFrequencyParameter;
            this.CenterFrequencyStepKey.SelectedBooleanParameter = this._dataDictionary["Center Frequency Step State"] as IBooleanParameter;

            this.FrequencyOffsetKey.SelectedDataParameter = this._dataDictionary["Frequency Offset"] as IFrequencyParameter;

            // This is only here for RF calibration to enable/disable AutoTune
            this._rfOnComplete = this._dataDictionary["SourceTrackingEnabled"] as IBooleanParameter;

            this._centerSpanMode = this._dataDictionary["CenterSpanMode"] as IBooleanParameter;
            this._viewType = this._dataDictionary["ViewType"] as IEnumParameter;
            this._zeroSpan = (IBooleanParameter)this._dataDictionary["ZeroSpanBoolean"];

            // ConnectEvents and DisconnectEvents hook the scale key's SelectedEnumParameter, which
            // is this same parameter once set below, so both check this field first.
            this._xAxisScale = this._dataDictionary["X Axis Scale"] as IEnumParameter;
            if (this._xAxisScale != null)
            {
                this._scaleType.AddElement(SoftpanelResources.Logarthmic, XAxisScale.Log);
                this._scaleType.AddElement(SoftpanelResources.Linear, XAxisScale.Linear);
                this._scaleType.SelectedEnumParameter = this._xAxisScale;
            }
        }

        /// <summary>
        /// Connects to data object's events. Member is typically used to be called after Persona initialization is completed.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            // Calling the handler right after subscribing brings AutoTune's enabled state in line
            // with the current source state instead of waiting for the first change.
            if (this._rfOnComplete != null)
            {
                this._rfOnComplete.AfterValueChanged += new EventHandler(this.OnSourceStateChange);

                // Turn autotune off if source turned on.
                this.OnSourceStateChange(this, EventArgs.Empty);
            }

            if (this._viewType != null)
            {
                // A zero-span change goes through the same handler because DoButtonSwitch enables
                // the zoom key only when zero span is off.
                this._viewType.AfterValueChanged += new EventHandler(this.OnViewType_AfterValueChanged);

                if (this._zeroSpan != null)
                {
                    this._zeroSpan.AfterValueChanged += new EventHandler(this.OnViewType_AfterValueChanged);
                }
            }

            if (this._xAxisScale != null)
            {
                this._scaleType.SelectedEnumParameter.AfterValueChanged += new EventHandler(this.OnXScaleAfterValueChanged);
            }
        }

        /// <summary>
        /// Disconnects events from data object.
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            if (this._rfOnComplete != null)
            {
                // Removing a newly built delegate works because delegates compare equal by target
                // and method.
                this._rfOnComplete.AfterValueChanged -= new EventHandler(this.OnSourceStateChange);
            }

            if (this._viewType != null)
            {
                this._viewType.AfterValueChanged -= new EventHandler(this.OnViewType_AfterValueChanged);
                if (this._zeroSpan != null)
                {
                    this._zeroSpan.AfterValueChanged -= new EventHandler(this.OnViewType_AfterValueChanged);
                }
            }

            if (this._xAxisScale != null)
            {
                this._scaleType.SelectedEnumParameter.AfterValueChanged -= new EventHandler(this.OnXScaleAfterValueChanged);
            }
        }

        /// <summary>
        /// Function to handle the active event.
        /// </summary>
        /// <param name="sender">this</param>
        /// <param name="e">The active context event args</param>
        protected override void OnActiveContext(object sender, EventArgs e)
        {
            var context = e as ActiveContextEventArgs;
            // Only when the panel becomes current does it pick an active key; arguments of another
            // type, or the previous context, take the else branch.
            if ((context != null) && !context.IsPrevious)
            {
                if (this._centerSpanMode != null)
                {
                    // Restores center when center/span mode is on and start otherwise;
                    // DoButtonSwitch(true) then overrides this with the zoom key in the burst
                    // views.
                    if (this._centerSpanMode.Value)
                    {
                        this.ActiveFunction = this.CenterFrequencyKey;
                    }
                    else
                    {
                        this.ActiveFunction = this._startFrequency;
                    }
                }

                this.DoButtonSwitch(true);
            }
            else
            {
                // Still refreshes key visibility for the view type but leaves the active function
                // unchanged.
                this.DoButtonSwitch(false);
            }
        }

        private void OnCenterFreqClick(object sender, EventArgs e)
        {
            if (this._centerSpanMode != null)
            {
                this._centerSpanMode.Value = true;
            }
        }

        private void OnStartStopFreqClick(object sender, EventArgs e)
        {
            if (this._centerSpanMode != null)
            {
                this._centerSpanMode.Value = false;
            }
        }

        /// <summary>
        /// Updates the key description first, then marshals the same Enabled value to the on-screen
        /// softkey through SafeBeginInvoke, which is skipped when no softkey control exists yet.
        /// </summary>
        private void OnSourceStateChange(object sender, EventArgs e)
        {
            if (this._rfOnComplete != null)
            {
                if (this._rfOnComplete.Value)
                {
                    this._autoTune.Enabled = false;
                }
                else
                {
                    this._autoTune.Enabled = true;
                }
            }

            if (this._autoTune.SoftKey != null)
            {
                MethodInvoker del = () =>
                    {
                        this._autoTune.SoftKey.Enabled = this._autoTune.Enabled;
                    };
                this._autoTune.SoftKey.SafeBeginInvoke(del);
            }
        }

        /// <summary>
        /// Runs the frequency group's AutoTune callback with no arguments via DynamicInvoke; with
        /// no group nothing happens.
        /// </summary>
        private void OnAutoTuneClick(object sender, EventArgs e)
        {
            if (this._freqGroup != null)
            {
                ImmediateAction action = this._freqGroup.AutoTune;
                action.CallbackDelegate.DynamicInvoke();
            }
        }

        /// <summary>
        /// Posts the AutoTune action's own disabled message as an advisory when a message service
        /// is available.
        /// </summary>
        private void OnAutoTuneDisabledClick(object sender, EventArgs e)
        {
            IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
            if (msgService != null)
            {
                msgService.PostAdvisoryMsg(this._freqGroup.AutoTune.DisabledErrorMessage);
            }
        }

        /// <summary>
        /// The message always comes from the TraceZoomCF parameter, whichever of the two zoom
        /// parameters the key is bound to.
        /// </summary>
        private void OnZoomZoneCenterDisabledClick(object sender, EventArgs e)
        {
            IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
            if (msgService != null)
            {
                msgService.PostAdvisoryMsg(this._dataDictionary.SafeGet<IFrequencyParameter>("TraceZoomCF").DisabledErrorMessage);
            }
        }

        /// <summary>
        /// Subscribed to view type and zero span changes and also called from the constructor; the
        /// switch is queued on the soft panel's thread and dropped when there is no soft panel.
        /// </summary>
        private void OnViewType_AfterValueChanged(object sender, EventArgs e)
        {
            // Called to switch between zoom zone center and another freq panel mode's center frequency
            MethodInvoker del = () =>
            {
                this.DoButtonSwitch(true);
            };

            if (this.SoftPanel != null)
            { this.SoftPanel.SafeBeginInvoke(del); }
        }

        /// <summary>
        /// Example: view BHPowVsFreq with zero span on gives the Zone Center label bound to
        /// ZoneCenter, help 3268, AutoTune hidden, and a visible but disabled zoom key; switching
        /// to any other view hides the zoom key and restores AutoTune.
        /// </summary>
        private void DoButtonSwitch(bool switchActiveFunction)
        {
            if (this._viewType == null)
            {
                return;
            }

            // Swap the active controls to match the mode
            var viewType = (GpsaViewType)this._viewType.Value;
            if ((viewType == GpsaViewType.BHPowVsAmplt) || (viewType == GpsaViewType.BHPowVsFreq))
            {
                // configure and show the zoom zone center button.
                if (viewType == GpsaViewType.BHPowVsAmplt)
                {
                    this._zoomZoneCenter.SetMultilineLabels(SoftpanelResources.ZoomCenter);
                    this._zoomZoneCenter.SelectedDataParameter = this._dataDictionary.SafeGet<IFrequencyParameter>("TraceZoomCF");
                    this._zoomZoneCenter.HelpContext = 2670;
                }
                else if (viewType == GpsaViewType.BHPowVsFreq)
                {
                    this._zoomZoneCenter.SetMultilineLabels(SoftpanelResources.ZoneCenter);
                    this._zoomZoneCenter.SelectedDataParameter = this._dataDictionary.SafeGet<IFrequencyParameter>("ZoneCenter");
                    this._zoomZoneCenter.HelpContext = 3268;
                }

                // AutoTune is both hidden and disabled so it cannot be triggered while the zoom
                // key holds its position.
                this._autoTune.Visible = this._autoTune.Enabled = false;

                this._zoomZoneCenter.Visible = true;
                this._zoomZoneCenter.Enabled = !this._zeroSpan.Value;

                if (switchActiveFunction)
                {
                    this.ActiveFunction = this._zoomZoneCenter;
                }
            }
            else
            {
                // AutoTune is enabled first, then the source check below may disable it again when
                // source tracking is on; visibility still follows args[1].
                this._zoomZoneCenter.Visible = this._zoomZoneCenter.Enabled = false;

                this._autoTune.Enabled = true;
                this._autoTune.Visible = this._AutoTuneVisible;

                if (this._rfOnComplete != null)
                {
                    this.OnSourceStateChange(this, EventArgs.Empty);
                }
            }

            // Runs on both branches so the view container always gets activation info built from
            // the current fields.
            this.RefreshPanel();
        }

        private void RefreshPanel()
        {
            if (this._measView == null)
            {
                return;
            }

            // The array order must match what ExtractArgs reads back: group, AutoTune visibility,
            // view container, X-scale visibility.
            this._measView.DefaultPanel = new SoftPanelActivationInfo(typeof(SaFreqPanelInfo), new object[] { this._freqGroup, this._AutoTuneVisible, this._measView, this._XScaleTypeVisible });
        }

        #endregion protected methods

        #region Public methods and properties
        /// <summary>
        /// Gets AutoTune Softkey.
        /// </summary>
        public IImmediateActionSoftKeyInfo AutoTune
        {
            get { return this._autoTune; }
        }
        #endregion

        /// <summary>
        /// Re-reads X Axis Scale by name; for Log, a center or stop active key moves to start, and
        /// for any other value, a start or stop active key moves to center. Other active keys are
        /// left unchanged.
        /// </summary>
        private void OnXScaleAfterValueChanged(object sender, EventArgs e)
        {
            if (this._dataDictionary.SafeGet<IEnumParameter>("X Axis Scale").Value.Equals(XAxisScale.Log))
            {
                if (this.ActiveFunction == this.CenterFrequencyKey || this.ActiveFunction == this._stopFrequency)
                {
                    this.ActiveFunction = this._startFrequency;
                }
            }
            else
            {
                if (this.ActiveFunction == this._startFrequency || this.ActiveFunction == this._stopFrequency)
                {
                    this.ActiveFunction = this.CenterFrequencyKey;
                }
            }
        }
    }
}
