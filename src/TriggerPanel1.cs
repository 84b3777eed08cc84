/*
 * Drives a soft-key panel that picks a trigger source from a row of one-of-N buttons bound to an
 * enum parameter, and mirrors that parameter's value back onto the buttons. The constructor wires
 * the click handlers and the guards on Enabled/Visible changes, binds the parameters, and then
 * subscribes to context events. Becoming the active context subscribes to changes of the trigger
 * source and of the input port and refreshes at once; becoming inactive removes those
 * subscriptions. Input changes recompute which source buttons are enabled and visible, with
 * m_internalVisibilityChangeInProcess raised so that the guard handlers pass only other callers'
 * changes on to ReportDisallowedChange. Clicks on disabled source buttons post advisory messages
 * explaining why the source is unavailable.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using Keysight.SA.Data;
using Agilent.SA.Measurements.Misc;
using Agilent.SA.AppCommon;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application.ResourceCatalog.files;
using Agilent.SA.Application.ResourceCatalog.files.Common;

namespace Agilent.SA.Measurements
{
    /// <summary>
    /// Description for TriggerPanel.
    /// </summary>
    [DesignerCategory("")]
    public partial class TriggerPanel1 : SoftPanel
    {
        /// <summary>
        /// Constructor for TriggerPanel
        /// </summary>
        /// <param name="data">measurement data dictionary</param>
        public TriggerPanel1(IDataDictionary data)
            : this(data, null) { }
        
        /// <summary>
        /// A non-null sourceOverride switches the panel into gate mode: it becomes the bound
        /// parameter instead of the "TriggerSource" entry, Free Run and Video leave the selection
        /// list, and the Enabled/Visible guards and input-port tracking are skipped.
        /// </summary>
        public TriggerPanel1(IDataDictionary data, IEnumParameter sourceOverride)
            : base(data)
        {
            // Raised for the whole constructor so the m_external2.Visible assignment near the end
            // is not passed on by the guard handlers that may already be attached by then.
            m_internalVisibilityChangeInProcess = true;
            // Required for Win Form Designer support
            InitializeComponent();

            //Clear ActiveFunction on button click
            EventHandler fkeyButtonClick = new EventHandler(this.ClearActiveFunction);
            // Every source button except m_more shares one handler instance, so a click on any of
            // them clears the active function before the selection takes effect.
            m_freeRun.Click += fkeyButtonClick;
            m_video.Click += fkeyButtonClick;
            m_line.Click += fkeyButtonClick;
            m_external1.Click += fkeyButtonClick;
            m_external2.Click += fkeyButtonClick;
            m_rfBurst.Click += fkeyButtonClick;

            //Gate source requires different visibility for buttons... ignore them.
            if (sourceOverride == null)
            {
                // Attached only in normal mode; Dispose detaches them unconditionally, which is
                // harmless because removing a handler that was never added leaves an event
                // unchanged.
                DisallowExternalEnabledVisibleChanges();
            }

            // This is a virtual call made from the constructor, so a derived override runs before
            // the derived constructor body has run.
            InitInputPort();

            // DisabledClick handlers stay attached whichever mode is chosen; each one posts a
            // message saying why its source cannot be chosen.
            m_external1.DisabledClick += new EventHandler(OnExt1DisabledClick);

            m_external2.DisabledClick += new EventHandler(OnExt2DisabledClick);

            m_line.DisabledClick += new EventHandler(OnLineDisabledClick);
            m_rfBurst.DisabledClick += new EventHandler(OnRfBurstDisabledClick);
            m_video.DisabledClick += new EventHandler(OnVideoDisabledClick);
            //sets the context help ID
            SetHelpID();

            // This must come before the platform database lookup below, because that lookup reads
            // m_state, which BindParameters assigns.
            BindParameters(data, sourceOverride);

            // The current and previous context events share one pair of handlers, so both kinds of
            // activation subscribe and refresh in the same way.
            ActiveContext += new EventHandler(OnActiveContext);
            ActivePreviousContext += new EventHandler(OnActiveContext);
            InActiveContext += new EventHandler(OnInactiveContext);
            InActivePreviousContext += new EventHandler(OnInactiveContext);

            // The entry must exist and hold a bool, because the unboxing cast throws on null or on
            // any other type.
            Hashtable platformDatabase = m_state.SafeGet<Hashtable>("PlatformDatabase");
            bool external2TriggerAvailable = (bool)platformDatabase["External2 Trigger Available"];
            if (external2TriggerAvailable)
            {
                m_external2.Visible = true;
            }
            else
            {
                m_external2.Visible = false;
            }
            // From here on, Enabled/Visible changes that do not come from this panel reach the
            // guard handlers.
            m_internalVisibilityChangeInProcess = false;
        }
        /// <summary>
        /// Reads "Input Port" from the system data service; if the entry is missing or is not an
        /// enum parameter, m_InputPort stays null, and the input-based refresh does nothing.
        /// </summary>
        protected virtual void InitInputPort()
        {
            ISystemDataService svc = InstrumentServiceProvider.GetService<ISystemDataService>();
            m_InputPort = svc["Input Port"] as IEnumParameter;
        }

        /// <summary>
        /// Sets the context help IDs for the panel
        /// </summary>
        private void SetHelpID()
        {
            // Each source button gets its own help ID here, which replaces the -1 set in
            // InitializeComponent; m_more keeps -1.
            this.HelpContext = (int)HLP.TriggerPanelPhysics;
            m_freeRun.HelpContext = (int)HLP.TriggerBranch_FreeRun;
            m_video.HelpContext = (int)HLP.TriggerBranch_Video;
            m_line.HelpContext = (int)HLP.TriggerBranch_Line;
            m_external1.HelpContext = (int)HLP.TriggerBranch_TestTriggerBNC;
            m_external2.HelpContext = (int)HLP.TriggerBranch_Trig2InBNC;
            m_rfBurst.HelpContext = (int)HLP.TriggerBranch_RFBurst;
        }


        /// <summary>
        /// Data binding accessor for the measurement data type
        /// </summary>
        /// <param name="state">measurement data dictionary</param>
        public void BindParameters(IDataDictionary state)
        {
            // Binds in normal mode by passing no gate source.
            BindParameters(state, null);
        }
        /// <summary>
        /// Can be called again after construction: it rebuilds the enum-to-button map and the
        /// button collection each time and assigns them to the base panel.
        /// </summary>
        public void BindParameters(IDataDictionary state, IEnumParameter gateSource)
        {
            // bind to the underlying data
            m_state = state;
            // Covers a call made before the constructor's InitInputPort, or after that call found
            // no port.
            if (m_InputPort == null)
            {
                InitInputPort();
            }
            m_gateSource = gateSource;
            // A null gateSource means normal mode, so the panel binds to the measurement's own
            // TriggerSource parameter.
            if (gateSource == null)
            {
                m_triggerSource = state.SafeGet<IEnumParameter>("TriggerSource");
           }
            else // gate windowed spectrogram requires different behavior 
            {
               m_triggerSource = gateSource;
            }
                        
            // set up a map from TriggerSource to SoftKeyButton and vice versa
            m_enumToKey = new Hashtable();

            // The map keeps all six entries even in gate mode, so SourceChanged can still find a
            // button for FreeRun or Video in either mode.
            m_enumToKey[TriggerSource.FreeRun] = m_freeRun;
            m_enumToKey[TriggerSource.Video] = m_video;
            m_enumToKey[TriggerSource.Line] = m_line;
            m_enumToKey[TriggerSource.BNC1] = m_external1;
            m_enumToKey[TriggerSource.BNC2] = m_external2;
            m_enumToKey[TriggerSource.RFBurst] = m_rfBurst;


            // bind it with the parameter
            m_oneOfNList = new OneOfNButtonCollection();
            // In gate mode Free Run and Video are left out, so they take no part in the one-of-N
            // selection.
            if (gateSource == null) // normal branching gate source requires different behavior
            {
                m_oneOfNList.Add(m_freeRun);
                m_oneOfNList.Add(m_video);
            }
            m_oneOfNList.Add(m_line);
            m_oneOfNList.Add(m_external1);
            m_oneOfNList.Add(m_external2);
            m_oneOfNList.Add(m_rfBurst);
            // The collection ties the chosen buttons to the parameter, so pressing a button sets
            // the enum value.
            m_oneOfNList.SelectedEnumParameter = m_triggerSource;

            // if we don't specify an order then it will order the keys based on their enum
            // values
            if (gateSource == null) // normal trigger source
            {
                // Lists the display order explicitly instead of letting it follow the enum values;
                // each list names exactly the sources added to the collection above.
                m_oneOfNList.SetOrder(new ValueType[]
                {
                    TriggerSource.FreeRun,
                    TriggerSource.Video,
                    TriggerSource.Line,
                    TriggerSource.BNC1,
                    TriggerSource.BNC2,
                    TriggerSource.RFBurst
                });
            }
            else //gate source requires different behavior
            {
                // The gate order starts at Line, to match the four buttons added to the collection
                // in gate mode.
                m_oneOfNList.SetOrder(new ValueType[]
                {                    
                    TriggerSource.Line,
                    TriggerSource.BNC1,
                    TriggerSource.BNC2,
                    TriggerSource.RFBurst
                });
            }
            // Hands the collection to the base panel; this is the last step, so the panel receives
            // a list that is fully built and ordered.
            OneOfNButtonList = m_oneOfNList;
        }


        /// <summary>
        /// Subscribes first and then calls SourceChanged directly, so the buttons show the current
        /// value even if it changed while the panel was inactive.
        /// </summary>
        protected virtual void OnActiveContext(object sender, EventArgs e)
        {
            if (m_triggerSource != null)
               m_triggerSource.AfterValueChanged += new EventHandler(SourceChanged);
            SourceChanged(this, null);

            // external supported is based on the current input (not all measurements)
            if (m_gateSource == null)
            {
                // Input tracking is used only in normal mode; in gate mode the buttons keep the
                // Enabled/Visible values they were given by InitializeComponent.
                if (m_InputPort != null)
                {
                    m_InputPort.AfterValueChanged += OnInputSignalChanged;
                }
                // Initially refresh the input configurations
                OnInputSignalChanged(this, null);
            }
        }

        /// <summary>
        /// Removing a new delegate works because delegates compare equal when their target and
        /// method match, so this undoes the += in OnActiveContext.
        /// </summary>
        protected virtual void OnInactiveContext(object sender, EventArgs e)
        {
            if (m_triggerSource != null)
               m_triggerSource.AfterValueChanged -= new EventHandler(SourceChanged);

            // external supported is based on the current input (not all measurements)
            if (m_gateSource == null)
            {
                if (m_InputPort != null)
                {
                    m_InputPort.AfterValueChanged -= OnInputSignalChanged;
                }
            }
        }

        /// <summary>
        /// Update the selected trigger source key
        /// </summary>
        /// <param name="sender">required</param>
        /// <param name="e">required</param>
        protected void SourceChanged(object sender, EventArgs e)
        {
            // make sure we hit the dispatcher thread
            MethodInvoker m = new MethodInvoker(delegate
                {
                    // Runs on the control's thread later, so the parameter is read when the
                    // delegate runs, not when the event fired.
                    if (m_triggerSource != null)
                    {
                        // The cast assumes the parameter holds a TriggerSource; the boxed value
                        // then serves as a Hashtable key, and equal enum values find the same
                        // entry.
                        TriggerSource value = (TriggerSource)m_triggerSource.Value;
                        object button = m_enumToKey[value];
                        // Hashtable returns null for a key it does not hold, so a value outside
                        // the six mapped sources turns every key in the collection off instead of
                        // selecting one.
                        if (button == null)
                        {
                            // invalid enum value
                            foreach (SoftKey key in m_oneOfNList)
                            {
                                key.KeyState = SoftKeyStates.KeyFlyoutOff;
                            }
                        }
                        else
                        {
                            SoftPanelUtilities.UpdateSelection(button);
                        }
                    }
                });

            // The value-changed event may fire off the UI thread, so the update is posted to the
            // control's thread instead of touching the buttons directly.
            ControlsHelper.SafeBeginInvoke(this, m);
        }



        /// <summary>
        /// Update TriggerPanel enabled and visible properties based on current input and TSor changes
        /// </summary>
        /// <param name="sender">required</param>
        /// <param name="e">required</param>
        protected virtual void OnInputSignalChanged(object sender, EventArgs e)
        {
            // The platform flag is read on the calling thread before marshalling, and the delegate
            // captures it.
            Hashtable platformDatabase = m_state.SafeGet<Hashtable>("PlatformDatabase");
            bool trig2OutAvail = (bool)platformDatabase["External2 Trigger Available"];
            // The work is posted through ParentControl, not through this panel.
            ControlsHelper.SafeBeginInvoke(ParentControl, new MethodInvoker(delegate
            {                
                // Raised before any button changes, so the guard handlers ignore the
                // Enabled/Visible changes that follow.
                m_internalVisibilityChangeInProcess = true;

                if (m_InputPort == null)
                {
                    return;
                }
                // re-evaluate external 1 status
                TriggerUtils.MeasurementSupportLevel external1Supported = TriggerUtils.MeasurementSupportsTriggerSource(m_state, TriggerSource.BNC1);
                // Each source follows one rule: it is visible only when both the current input and
                // the measurement's support level allow it, and enabled only when it is visible
                // and the measurement also enables it. For example, an input that supports BNC1
                // with a support level that is not visible gives a button that is both hidden and
                // disabled.
                bool inputSupportsExternal1 = TriggerUtils.InputSupportsTriggerSource(
                    (SignalInput)m_InputPort.Value, TriggerSource.BNC1) && TriggerUtils.IsVisibleForMeasurement(external1Supported);
                m_external1.Enabled =
                    TriggerUtils.IsEnabledForMeasurement(external1Supported) && inputSupportsExternal1;
                m_external1.Visible = inputSupportsExternal1;

                // re-evaluate external 2 status
                TriggerUtils.MeasurementSupportLevel external2Supported = TriggerUtils.MeasurementSupportsTriggerSource(m_state, TriggerSource.BNC2);
                bool inputSupportsExternal2 = TriggerUtils.InputSupportsTriggerSource(
                    (SignalInput)m_InputPort.Value, TriggerSource.BNC2) && TriggerUtils.IsVisibleForMeasurement(external2Supported);
                m_external2.Enabled =
                    TriggerUtils.IsEnabledForMeasurement(external2Supported) && inputSupportsExternal2;
                // External 2 also needs the platform's "External2 Trigger Available" flag to be
                // shown, the same check the constructor makes.
                m_external2.Visible = inputSupportsExternal2 && trig2OutAvail;

                // re-evaluate Line status
                TriggerUtils.MeasurementSupportLevel lineSupported = TriggerUtils.MeasurementSupportsTriggerSource(m_state, TriggerSource.Line);
                bool inputSupportsLine = TriggerUtils.InputSupportsTriggerSource(
                    (SignalInput)m_InputPort.Value, TriggerSource.Line) && TriggerUtils.IsVisibleForMeasurement(lineSupported);
                m_line.Enabled =
                    TriggerUtils.IsEnabledForMeasurement(lineSupported) && inputSupportsLine;
                m_line.Visible = inputSupportsLine;

                // re-evaluate RfBurst status
                TriggerUtils.MeasurementSupportLevel rfBurstSupported = TriggerUtils.MeasurementSupportsTriggerSource(m_state, TriggerSource.RFBurst);
                bool inputSupportsRfBurst = TriggerUtils.InputSupportsTriggerSource(
                    (SignalInput)m_InputPort.Value, TriggerSource.RFBurst) && TriggerUtils.IsVisibleForMeasurement(rfBurstSupported);
                m_rfBurst.Enabled =
                    TriggerUtils.IsEnabledForMeasurement(rfBurstSupported) && inputSupportsRfBurst;
                m_rfBurst.Visible = inputSupportsRfBurst;

                // re-evaluate trig status
                TriggerUtils.MeasurementSupportLevel trigSupported = TriggerUtils.MeasurementSupportsTriggerSource(m_state, TriggerSource.Video);
                bool inputSupportsTrig = TriggerUtils.InputSupportsTriggerSource(
                    (SignalInput)m_InputPort.Value, TriggerSource.Video) && TriggerUtils.IsVisibleForMeasurement(trigSupported);
                // The Video button goes through the same support checks as the other sources.
                m_video.Enabled =
                    TriggerUtils.IsEnabledForMeasurement(trigSupported) && inputSupportsTrig;
                m_video.Visible = inputSupportsTrig;

                // Lowered only after all five buttons are updated, so the guard handlers again
                // pass on changes made from elsewhere.
                m_internalVisibilityChangeInProcess = false;
            }));
        }

        /// <summary>
        /// If the state holds "SourceTrackingEnabled", a specific message is posted only when
        /// tracking is on and the source trigger type is TstInBaseband; if the state has no such
        /// parameter, the input-based message is posted. The same structure is used for External 2
        /// below.
        /// </summary>
        protected virtual void OnExt1DisabledClick(object sender, EventArgs e)
        {
            //This is a special case. When source tracking and source trigger are enabled and
            // Ext1 trigger are OFF, there is no input information for the trigger panel.
            // So we need to throw the specific Ext1 error message.
            IBooleanParameter p = m_state["SourceTrackingEnabled"] as IBooleanParameter;
            // The "as" cast gives null when the entry is absent or is not a boolean parameter,
            // which selects the input-based message branch.
            if (p != null)
            {
                ExternalSourceTrigger cur_source_type = (ExternalSourceTrigger)(m_state["SourceTriggerType"] as IEnumParameter).Value;
                if (p.Value && cur_source_type == ExternalSourceTrigger.TstInBaseband)
                {
                    EnumMemberInfo enumMemberInfo = m_triggerSource.GetEnumMemberInfo(TriggerSource.BNC1);
                   IMessageService svc = InstrumentServiceProvider.GetService<IMessageService>();
                   svc.PostAdvisoryMsg(enumMemberInfo.DisabledErrorMessage);
                    return;
                }
            }
            else
            {
                // The input-based message depends on the port's current value, so m_InputPort must
                // be non-null here.
                PostDisabledDueToInputMsg(TriggerSource.BNC1, (SignalInput)m_InputPort.Value);
            }
        }

        protected virtual void OnExt2DisabledClick(object sender, EventArgs e)
        {
            //This is a special case. When source tracking and source trigger are enabled and
            // Ext2 trigger are OFF, there is no input information for the trigger panel.
            // So we need to throw the specific Ext2 error message.
            IBooleanParameter p = m_state["SourceTrackingEnabled"] as IBooleanParameter;
            if (p != null)
            {
                ExternalSourceTrigger cur_source_type = (ExternalSourceTrigger)(m_state["SourceTriggerType"] as IEnumParameter).Value;
                if (p.Value && cur_source_type == ExternalSourceTrigger.TstInBaseband)
                {
                    EnumMemberInfo enumMemberInfo = m_triggerSource.GetEnumMemberInfo(TriggerSource.BNC2);
                     IMessageService svc = InstrumentServiceProvider.GetService<IMessageService>();
                   svc.PostAdvisoryMsg(enumMemberInfo.DisabledErrorMessage);
                    return;
                }
            }
            else
            {
                PostDisabledDueToInputMsg(TriggerSource.BNC2, (SignalInput)m_InputPort.Value);
            }
        }

        protected virtual void OnLineDisabledClick(object sender, EventArgs e)
        {

            PostDisabledDueToInputMsg(TriggerSource.Line, (SignalInput)m_InputPort.Value);
        }

        protected virtual void OnRfBurstDisabledClick(object sender, EventArgs e)
        {

            PostDisabledDueToInputMsg(TriggerSource.RFBurst, (SignalInput)m_InputPort.Value);
        }

        /// <summary>
        /// Posts the fixed FreeRunTriggerErrorMsg resource, whatever the current input.
        /// </summary>
        protected virtual void OnVideoDisabledClick(object sender, EventArgs e)
        {
            IMessageService svc = InstrumentServiceProvider.GetService<IMessageService>();
            svc.PostAdvisoryMsg(CommonResources.FreeRunTriggerErrorMsg);            
        }

        /// <summary>
        /// Builds the message from the trigger source and the input together and posts it as an
        /// advisory.
        /// </summary>
        protected virtual void PostDisabledDueToInputMsg(TriggerSource ts, SignalInput si)
        {
            IMessageService svc = InstrumentServiceProvider.GetService<IMessageService>();
            svc.PostAdvisoryMsg(TriggerUtils.FormatTriggerNotAvailableWithInputMsg(ts, si));
        }

        /// <summary>
        /// Cleanup happens only on explicit disposal; base.Dispose runs last so the buttons still
        /// exist while handlers are detached.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (null != components)
                {
                    components.Dispose();
                }
                // Matches DisallowExternalEnabledVisibleChanges; new delegates to the same method
                // compare equal, so these removals take effect.
                DisconnectExternalEnabledVisibleChanges();
                // Releases the collection's link to the bound parameter created in BindParameters.
                m_oneOfNList.Disconnect();
            }
            base.Dispose(disposing);
        }

        #region Run Time Protection
        // External setting of Enabled and Visible properties of the
        // trigger source buttons is disallowed.

        private void DisallowExternalEnabledVisibleChanges()
        {
            // One shared delegate pair serves all six source buttons; m_more gets no guard.
            EventHandler enabledChanged = new EventHandler(OnButton_EnabledChanged);
            EventHandler visibleChanged = new EventHandler(OnButton_VisibleChanged);
            m_freeRun.EnabledChanged += enabledChanged;
            m_freeRun.VisibleChanged += visibleChanged;
            m_video.EnabledChanged += enabledChanged;
            m_video.VisibleChanged += visibleChanged;
            m_line.EnabledChanged += enabledChanged;
            m_line.VisibleChanged += visibleChanged;
            m_external1.EnabledChanged += enabledChanged;
            m_external1.VisibleChanged += visibleChanged;
            m_external2.EnabledChanged += enabledChanged;
            m_external2.VisibleChanged += visibleChanged;
            m_rfBurst.EnabledChanged += enabledChanged;
            m_rfBurst.VisibleChanged += visibleChanged;
        }

        /// <summary>
        /// Mirrors the attach list one for one, so each subscription added at construction is
        /// removed.
        /// </summary>
        private void DisconnectExternalEnabledVisibleChanges()
        {
            EventHandler enabledChanged = new EventHandler(OnButton_EnabledChanged);
            EventHandler visibleChanged = new EventHandler(OnButton_VisibleChanged);
            m_freeRun.EnabledChanged -= enabledChanged;
            m_freeRun.VisibleChanged -= visibleChanged;
            m_video.EnabledChanged -= enabledChanged;
            m_video.VisibleChanged -= visibleChanged;
            m_line.EnabledChanged -= enabledChanged;
            m_line.VisibleChanged -= visibleChanged;
            m_external1.EnabledChanged -= enabledChanged;
            m_external1.VisibleChanged -= visibleChanged;
            m_external2.EnabledChanged -= enabledChanged;
            m_external2.VisibleChanged -= visibleChanged;
            m_rfBurst.EnabledChanged -= enabledChanged;
            m_rfBurst.VisibleChanged -= visibleChanged;
        }

        /// <summary>
        /// Changes made while the panel's flag is raised count as the panel's own and pass
        /// silently; any other change goes on to ReportDisallowedChange with the button and
        /// property name.
        /// </summary>
        private void OnButton_EnabledChanged(object sender, EventArgs e)
        {
            if (this.m_internalVisibilityChangeInProcess)
                return;

            ReportDisallowedChange("TriggerPanel1", sender as Control, "Enabled");
        }

        private void OnButton_VisibleChanged(object sender, EventArgs e)
        {
            if (this.m_internalVisibilityChangeInProcess)
                return;

            ReportDisallowedChange("TriggerPanel1", sender as Control, "Visible");
        }

        /// <summary>
        /// The message text names the button (or "?" when sender is not a Control) and points to
        /// TriggerUtils.SetMeasurementSupportsTriggerSource.
        /// </summary>
        public static void ReportDisallowedChange(
            string ownerClass, Control button, string changedProperty)
        {
            StringBuilder message = new StringBuilder();
            message.AppendFormat("{0}.{1}.{2} should only be set within {0}.",
                ownerClass, button != null ? button.Name : "?", changedProperty);
            message.AppendLine();
            message.AppendLine("Use TriggerUtils.SetMeasurementSupportsTriggerSource() in the measurement instead.");

            // Skips two frames and captures file and line details, so the walk starts at the code
            // that triggered the change event.
            System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace(2, true);
            int sourceFrameCount = 0;
            foreach (System.Diagnostics.StackFrame frame in stackTrace.GetFrames())
            {
                System.Reflection.MethodBase method = frame.GetMethod();
                // Visible changes are accepted when they come from a SoftPanelContainer frame, or
                // when the first frame with source info has not yet been passed and the caller's
                // type is named IACMainForm.
                if (changedProperty == "Visible")
                {
                    if (method.DeclaringType == typeof(SoftPanelContainer))
                        return;
                    if (sourceFrameCount == 0 && method.DeclaringType.Name == "IACMainForm")
                        return;
                }

                string fileName = frame.GetFileName();
                // Only frames with a file name count, so the walk stops once more than two of them
                // have been seen.
                if (!string.IsNullOrEmpty(fileName))
                    sourceFrameCount++;
                if (sourceFrameCount > 2)
                    break;
            }
        }

        #endregion //Run Time Protection

        /// <summary>
        /// These properties and the *Btn ones further down give outside code the same button
        /// instances.
        /// </summary>
        public MoreButton More
        {
            get
            {
                return m_more;
            }
        }

        public OneOfNSelectionButton FreeRun
        {
            get
            {
                return m_freeRun;
            }
        }

        public OneOfNSelectionBranchButton Video
        {
            get
            {
                return m_video;
            }
        }

        public OneOfNSelectionBranchButton Line
        {
            get
            {
                return m_line;
            }
        }

        public OneOfNSelectionBranchButton External1
        {
            get
            {
                return m_external1;
            }
        }

        public OneOfNSelectionBranchButton External2
        {
            get
            {
                return m_external2;
            }
        }

        public OneOfNSelectionBranchButton RfBurst
        {
            get
            {
                return m_rfBurst;
            }
        }

        //Clear the ActiveFunction on button click:
        //This allows the Trigger Panel to be used from both:
        // 1. An A1.1 graph/PhysCont context setting the ActiveFunction, AND
        // 2. The panel on the ADSG panel where the some buttons (e.g. Line Trigger) do not set an ActiveFunction
        private void ClearActiveFunction(object sender, EventArgs args)
        {
            // Nulls the active function's selected object for each source-button click; the
            // earlier comment explains why.
            this.ActiveFunction.SelectedObject = null;
        }

#pragma warning disable 1591
        /// <summary>
        /// These second-name accessors return the same fields as the properties above, so both sets
        /// of names refer to the same buttons.
        /// </summary>
        public MoreButton MoreBtn { get { return m_more; } }
        public OneOfNSelectionButton FreeRunBtn { get { return m_freeRun; } }
        public OneOfNSelectionBranchButton VideoBtn { get { return m_video; } }
        public OneOfNSelectionBranchButton LineBtn { get { return m_line; } }
        public OneOfNSelectionBranchButton External1Btn { get { return m_external1; } }
        public OneOfNSelectionBranchButton External2Btn { get { return m_external2; } }
        public OneOfNSelectionBranchButton RfBurstBtn { get { return m_rfBurst; } }
#pragma warning restore 1591
    }
}
