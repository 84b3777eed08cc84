/*
 * Builds the sweep control soft panel for the frequency scan: a Single/Cont scan key,
 * Pause/Resume, Start/Stop, Clear List and Start, and single and continuous meter keys. Key labels
 * and enabled states follow boolean and enum parameters in the data dictionary through
 * AfterValueChanged subscriptions. Clicks write trigger flags and invoke the PauseResume and
 * AbortRestart ImmediateAction callbacks taken from the same dictionary. The Pause/Resume and
 * Start/Stop handlers choose their action by reading the key's current label, so the state
 * handlers that write those labels also decide what the next click does. A 100 ms timer, created
 * the first time it is needed, keeps the clear-and-start key blinking, and DisconnectEvents tears
 * it down.
 */
using System;
using System.Collections.Generic;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.FrequencyScan
{
    public class SweepControlPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Taken from args[1] in the constructor, so callers must pass the view container in that
        /// slot.
        /// </summary>
        private FreqScanViewContainer m_freqScanVC;
        /// <summary>
        /// Taken from args[0]; the single meter handler uses it to mark the meter dirty and start
        /// the measurement.
        /// </summary>
        private FreqScanMeasurement m_freqScanMeas;
        /// <summary>
        /// Becomes true when clear-and-start is pressed while SeqTriggerByClearListStart is already
        /// set, and false when a press starts a new sequence; SelectKey only re-asserts blinking
        /// while it is true.
        /// </summary>
        private bool clickSecondTime = false;
        /// <summary>
        /// Shown in an OK/Cancel warning by OnClearAndStart_Click, and only when the signal list
        /// holds at least one signal.
        /// </summary>
        private string message = "This will delete all data from the signal list before starting the selected sequence. \n\nAre you sure you want to do this?\n\nPlease press Enter or OK to proceed. Press ESC or Cancel to abort.";

        //key
        protected IImmediateActionSoftKeyInfo m_pauseResume;
        /// <summary>
        /// Its label "Start" or "Stop" is both the display and the state that OnAbortRestart_Click
        /// reads to decide between starting and aborting.
        /// </summary>
        protected IImmediateActionSoftKeyInfo m_startStop;
        protected IImmediateActionSoftKeyInfo m_clearAndStart;
        /// <summary>
        /// Bound to the ScanCont boolean; the Single element maps to false and Cont to true.
        /// </summary>
        protected IRotarySoftKeyInfo m_scanContSing;
        protected IImmediateActionSoftKeyInfo m_singleMeters;
        protected IImmediateActionSoftKeyInfo m_contMeters;

        /// <summary>
        /// Resolved for "EMIReceiver" and used only to fetch the advisory message texts posted by
        /// the disabled-click handlers.
        /// </summary>
        private ISAResourceManager m_resources;
        private ISAResourceManagerFactory factory;

        /// <summary>
        /// Stays null until OnIsMeasStoppedChanged sees a running measurement with
        /// SeqTriggerByStart false; after that the same instance is reused.
        /// </summary>
        private System.Timers.Timer timer;

        public SweepControlPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            // The resource manager is fetched before the keys are built, so that m_resources is
            // set before any disabled-click handler can use it.
            factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            m_resources = factory.GetResourceManager("EMIReceiver");

            this.Name = "SweepControlPanelInfo";
            this.Title = SoftpanelResources.SweepControlTitle;
            this.HelpContext = 32368;

            // Direct casts: an args array with the wrong types or fewer than two entries throws
            // here, before any key is created.
            m_freqScanMeas = (FreqScanMeasurement)args[0];
            m_freqScanVC = (FreqScanViewContainer)args[1];

            InitializePanel();
            // Casts args[1] again, which gives the same object as m_freqScanVC, and makes the
            // Center Frequency UI parameter the active function's selected object when the panel
            // opens.
            FreqScanViewContainer freqScanVC = (FreqScanViewContainer)args[1];
            IFrequencyParameter centerFrequencyUIParameter = data.SafeGet<IFrequencyParameter>("Center Frequency UI");
            freqScanVC.ActiveFunction.SelectedObject = centerFrequencyUIParameter;
        }

        /// <summary>
        /// This function initializes all the keys, creates the tool bars that are present and also adds a couple of
        /// event handlers for parameters that are listed below.
        /// </summary>
        private void InitializePanel()
        {
            //the rotary sweeping type of keys(Single and Cont)
            m_scanContSing = this.AddRotaryKey(RotaryStyle.ThreeState, SoftpanelResources.FrequencyScan);
            // The panel assigns positions 0, 1, 2, 3, 5 and 6, leaving position 4 without a key.
            m_scanContSing.Position = 0;
            m_scanContSing.HelpContext = 32369;
            m_scanContSing.AddElement(SoftpanelResources.Single, false);
            m_scanContSing.AddElement(SoftpanelResources.Cont, true);
            m_scanContSing.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.ScanCont);

            //the pause/resume key
            m_pauseResume = AddImmediateActionKey(ImmediateActionStyle.ToolBar, SoftpanelResources.Pause);
            m_pauseResume.HelpContext = 32370;
            m_pauseResume.Position = 1;
            // OnPauseResume_Click compares LabelText1 with the literal "Pause", and
            // OnIsPausedChanged is what writes that literal.
            m_pauseResume.Click = new EventHandler(OnPauseResume_Click);

            //the Abort/Restart key
            m_startStop = this.AddImmediateActionKey(ImmediateActionStyle.ToolBar, SoftpanelResources.Start);
            m_startStop.HelpContext = 32372;
            m_startStop.Position = 2;
            m_startStop.Click = new EventHandler(OnAbortRestart_Click);

            //the Restart key
            m_clearAndStart = this.AddImmediateActionKey(ImmediateActionStyle.Normal, SoftpanelResources.ClearListAndStart);
            m_clearAndStart.HelpContext = 32374;
            m_clearAndStart.Position = 3;
            m_clearAndStart.Click = new EventHandler(OnClearAndStart_Click);
            // When the key is disabled, a press posts an advisory. The text depends on whether the
            // ManualRemeasure sequence or a running measurement caused the disable.
            m_clearAndStart.DisabledClick = new EventHandler(OnRemeas_DisabledClick);

            //the single meter key
            m_singleMeters = this.AddImmediateActionKey(ImmediateActionStyle.Normal, SoftpanelResources.SingleMeters);
            m_singleMeters.HelpContext = 32375;
            m_singleMeters.Position = 5;
            m_singleMeters.Click = new EventHandler(OnSingleMeters_Click);
            // Both meter keys share this handler because OnIsMeasStoppedChanged disables them
            // together whenever any measurement is running.
            m_singleMeters.DisabledClick = new EventHandler(OnMeasRunning_DisabledClick);

            //the continous meter key
            m_contMeters = this.AddImmediateActionKey(ImmediateActionStyle.Normal, SoftpanelResources.ContinuousMeters);
            m_contMeters.HelpContext = 33031;
            m_contMeters.Position = 6;
            m_contMeters.Click = new EventHandler(OnContinuousMeters_Click);
            m_contMeters.DisabledClick = new EventHandler(OnMeasRunning_DisabledClick);

            //the event handlers
            AddEventInfo(_dataDictionary[NameStrings.IsScanPaused], this.OnIsPausedChanged, "AfterValueChanged", true);
            AddEventInfo(_dataDictionary[NameStrings.IsFMPaused], this.OnIsPausedChanged, "AfterValueChanged", true);
            AddEventInfo(_dataDictionary[NameStrings.IsScanStopped], this.OnIsMeasStoppedChanged, "AfterValueChanged", true);
            AddEventInfo(_dataDictionary[NameStrings.IsSearchStopped], this.OnIsMeasStoppedChanged, "AfterValueChanged", true);
            AddEventInfo(_dataDictionary[NameStrings.IsFMStopped], this.OnIsMeasStoppedChanged, "AfterValueChanged", true);
            AddEventInfo(_dataDictionary[NameStrings.IsRemeasStopped], this.OnIsMeasStoppedChanged, "AfterValueChanged", true);
            AddEventInfo(_dataDictionary[NameStrings.ScanSequence], this.OnScanSequenceChanged, "AfterValueChanged", true);
            // When DisplayEnable changes, the key states are recomputed if it turns true, or the
            // blink timer is halted if it turns false.
            AddEventInfo(_dataDictionary["DisplayEnable"], this.OnDisplayEnableChanged, "AfterValueChanged", true);

        }

        /// <summary>
        /// This function disconnects all the events that were connected to the softkeys and the measurements.
        /// This kind of disconnect in required because we run a timer event also.
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            // The timer may never have been created, for example when every run was started from
            // the Start key.
            if (timer != null)
            {
                // SelectKey is detached before the timer is stopped and disposed, so that the
                // handler no longer receives elapsed events from this timer.
                timer.Elapsed -= SelectKey;
                timer.Stop();
                timer.Dispose();
            }
        }

        private void OnDisplayEnableChanged(object sender, EventArgs e)
        {
            IBooleanParameter seqTriggerBeforeStart = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.SeqTriggerByStart);
            IBooleanParameter commonManualFlag = _dataDictionary.SafeGet<IBooleanParameter>("DisplayEnable");

            // With the display enabled again, OnIsMeasStoppedChanged is called directly with null
            // event args to rebuild every key state from the current flags; it never reads its
            // arguments.
            if (commonManualFlag.Value == true)
            {
                this.OnIsMeasStoppedChanged(this, null);
            }
            else
            {
                if (timer != null)
                {
                    timer.Stop();
                }
            }
        }

        private void OnRemeas_DisabledClick(object sender, EventArgs e)
        {
            IMessageService service = InstrumentServiceProvider.GetService<IMessageService>();
            IEnumParameter scanSeq = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.ScanSequence);
            if (service != null)
            {
                // In ManualRemeasure the key is disabled by the sequence itself, so the advisory
                // says clear-and-start is unavailable rather than that a measurement is running.
                if ((ScanSequence)scanSeq.Value == ScanSequence.ManualRemeasure)
                {
                    service.PostAdvisoryMsg(m_resources.GetMessage("EMIReceiver.ClearListStartUnavailable"));
                }
                else
                {
                    service.PostAdvisoryMsg(m_resources.GetMessage("EMIReceiver.MeasurementRunning"));
                }
            }
        }

        private void OnMeasRunning_DisabledClick(object sender, EventArgs e)
        {
            IMessageService service = InstrumentServiceProvider.GetService<IMessageService>();
            if (service != null)
            {
                service.PostAdvisoryMsg(m_resources.GetMessage("EMIReceiver.MeasurementRunning"));
            }
        }

        private void OnScanSequenceChanged(object sender, EventArgs e)
        {
            IBooleanParameter seqTriggerBeforeStart = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.SeqTriggerByStart);
            IEnumParameter scanSeq = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.ScanSequence);
            IBooleanParameter scanStopped = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.IsScanStopped);
            IBooleanParameter searchStopped = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.IsSearchStopped);
            IBooleanParameter FMStopped = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.IsFMStopped);
            IBooleanParameter remeasStopped = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.IsRemeasStopped);

            // ManualRemeasure always disables clear-and-start and returns before the stopped flags
            // are checked.
            if ((ScanSequence)scanSeq.Value == ScanSequence.ManualRemeasure)
            {
                m_clearAndStart.Enabled = false;
                return;
            }
            // Only when all four measurements are stopped is the key re-enabled. While one is
            // running and SeqTriggerByStart is false, only its key state returns to Normal and
            // Enabled is left unchanged.
            if (scanStopped.Value && searchStopped.Value && FMStopped.Value && remeasStopped.Value)
            {
                m_clearAndStart.Enabled = true;
                m_clearAndStart.KeyState = SoftKeyStates.Normal;
            }
            else
            {
                if (!seqTriggerBeforeStart.Value)
                {
                    m_clearAndStart.KeyState = SoftKeyStates.Normal;
                }
            }
        }

        /// <summary>
        /// Sets the states of the start/stop, clear and start and meter keys
        /// from the stopped flags of the measurements.
        /// </summary>
        private void OnIsMeasStoppedChanged(object sender, EventArgs e)
        {
            IBooleanParameter seqTriggerBeforeStart = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.SeqTriggerByStart);
            IEnumParameter scanSeq = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.ScanSequence);
            IBooleanParameter scanStopped = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.IsScanStopped);
            IBooleanParameter searchStopped = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.IsSearchStopped);
            IBooleanParameter FMStopped = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.IsFMStopped);
            IBooleanParameter remeasStopped = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.IsRemeasStopped);

            // The search flag is part of this test, so the Start/Stop label reads "Stop"
            // while a search is still running.
            if (scanStopped.Value && searchStopped.Value && FMStopped.Value && remeasStopped.Value)
            {
                // Example: the scan has stopped but the search is still running, so searchStopped
                // is false, the test fails, and the else branch labels the key "Stop".
                m_startStop.ButtonStyle = ImmediateActionStyle.ToolBar;
                m_startStop.LabelText1 = "Start";

                // Even with everything stopped, the key stays disabled under the ManualRemeasure
                // sequence.
                m_clearAndStart.Enabled = ((ScanSequence)scanSeq.Value == ScanSequence.ManualRemeasure) ? false : true;
                m_clearAndStart.KeyState = SoftKeyStates.Normal;

                // The blink timer is stopped once everything has stopped, so SelectKey no longer
                // switches the key back to blinking.
                if (timer != null)
                {
                    timer.Stop();
                }

                m_clearAndStart.UserEnabled = true;
            }
            else
            {
                m_startStop.ButtonStyle = ImmediateActionStyle.ToolBar;
                m_startStop.LabelText1 = "Stop";

                // SeqTriggerByStart is set when the Start key begins a run, and in that case
                // clear-and-start is disabled. Otherwise the run came from clear-and-start, so
                // that key blinks and the timer is started.
                if (seqTriggerBeforeStart.Value)
                {
                    m_clearAndStart.Enabled = false;
                }
                else
                {
                    m_clearAndStart.KeyState = SoftKeyStates.BlinkingInTrough;

                    if (timer == null)
                    {
                        // The interval is 100 ms and the handler is attached only once, when the
                        // timer is created, so repeated runs do not add duplicate subscriptions.
                        timer = new System.Timers.Timer(100);
                        timer.Elapsed += SelectKey;
                    }
                    timer.Start();
                }
            }

            // The meter keys use the same all-stopped condition as Start/Stop: a single running
            // measurement disables both of them.
            if (FMStopped.Value && searchStopped.Value && remeasStopped.Value && scanStopped.Value)
            {
                this.m_singleMeters.Enabled = true;
                this.m_contMeters.Enabled = true;
            }
            else
            {
                this.m_singleMeters.Enabled = false;
                this.m_contMeters.Enabled = false;
            }
        }

        /// <summary>
        /// No SynchronizingObject is set on the timer, so this runs on a thread-pool thread every
        /// 100 ms. It only re-asserts BlinkingInTrough after a second clear-and-start press.
        /// </summary>
        private void SelectKey(object sender, EventArgs e)
        {
            if (clickSecondTime)
            {
                this.m_clearAndStart.KeyState = SoftKeyStates.BlinkingInTrough;
            }
        }
        /// <summary>
        /// This function updates the caption of the pause/resume button
        /// from the paused state of the measurement
        /// </summary>

        private void OnIsPausedChanged(object sender, EventArgs e)
        {
            IBooleanParameter scanPaused = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.IsScanPaused);
            IBooleanParameter FMPaused = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.IsFMPaused);
            // If either the scan or the FM measurement is paused, the key offers "Resume"; only
            // when both are running does it read "Pause".
            if (scanPaused.Value || FMPaused.Value)
            {
                this.m_pauseResume.ButtonStyle = ImmediateActionStyle.ToolBar;
                this.m_pauseResume.LabelText1 = "Resume";
            }
            else
            {
                m_pauseResume.ButtonStyle = ImmediateActionStyle.ToolBar;
                m_pauseResume.LabelText1 = "Pause";
            }
        }

        private void OnPauseResume_Click(object sender, EventArgs e)
        {
            IBooleanParameter isPauseTriggered = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.IsPauseTriggered);
            bool newValue;
            // A "Pause" label means the measurement is running, so true is sent and
            // IsPauseTriggered is set. Any other label sends false to resume and leaves
            // IsPauseTriggered untouched.
            if (this.m_pauseResume.LabelText1 == "Pause")
            {
                newValue = true;
                isPauseTriggered.Value = true;
            }
            else
            {
                newValue = false;
            }
            ImmediateAction pauseResume = _dataDictionary.SafeGet<ImmediateAction>(NameStrings.PauseResume);
            if (pauseResume != null && pauseResume.CallbackDelegate != null)
            {
                // DynamicInvoke passes one bool, so the registered callback must take exactly one
                // bool parameter or the call throws at run time.
                pauseResume.CallbackDelegate.DynamicInvoke(new object[] { newValue });
            }
        }

        /// <summary>
        /// This function gets called when the clear and start key is pressed.
        /// It can be very intriguing, it uses a variable clickSecondTime for this
        /// </summary>
        private void OnClearAndStart_Click(object sender, EventArgs e)
        {
            IBooleanParameter seqTriggerBeforeClearListStart = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.SeqTriggerByClearListStart);
            // A set flag means a clear-and-start sequence is already under way. The repeat press
            // then only records clickSecondTime for SelectKey and never restarts the measurement
            // or clears the list.
            if (seqTriggerBeforeClearListStart.Value == true)
            {
                clickSecondTime = true;
                return;
            }
            clickSecondTime = false;

            // The flag is set before the dialog appears and is reset on Cancel, so an aborted
            // confirmation does not leave a sequence marked as started.
            seqTriggerBeforeClearListStart.Value = true;
            IIntParameter numOfSignals = _dataDictionary.SafeGet<IIntParameter>("Signal List Number Of Signal");
            // With zero signals there is nothing to delete, so no dialog appears and the restart
            // is invoked directly.
            if (numOfSignals.Value > 0)
            {
                DialogResult res = System.Windows.Forms.MessageBox.Show(message, SoftpanelResources.ClearListAndStartCaption, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);

                if (res == DialogResult.OK)
                {
                    ImmediateAction abortRestart = _dataDictionary.SafeGet<ImmediateAction>(NameStrings.AbortRestart);
                    if (abortRestart != null && abortRestart.CallbackDelegate != null)
                    {
                        // Clear-and-start passes true in the second position, where the Start/Stop
                        // key passes it in the fourth and puts its own start-or-abort value in the
                        // first.
                        abortRestart.CallbackDelegate.DynamicInvoke(new object[] { false, true, false, false });
                    }
                }
                else
                {
                    // Cancel clears the trigger flag and returns without invoking AbortRestart, so
                    // the signal list and the running state stay as they were.
                    seqTriggerBeforeClearListStart.Value = false;
                    return;
                }
            }
            else
            {
                ImmediateAction abortRestart = _dataDictionary.SafeGet<ImmediateAction>(NameStrings.AbortRestart);
                if (abortRestart != null && abortRestart.CallbackDelegate != null)
                {
                    abortRestart.CallbackDelegate.DynamicInvoke(new object[] { false, true, false, false });
                }
            }
        }

        /// <summary>
        /// This function gets called when we click on the abort restart 
        /// key. It stops a running measurement or starts a stopped one.
        /// </summary>
        private void OnAbortRestart_Click(object sender, EventArgs e)
        {
            IBooleanParameter seqTriggerBeforeClearListStart = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.SeqTriggerByClearListStart);
            IBooleanParameter seqTriggerBeforeStart = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.SeqTriggerByStart);

            bool newValue;
            // "Stop" means something is running, so true is sent to abort and both sequence
            // trigger flags are cleared. Any other label sends false to start and sets
            // SeqTriggerByStart, which OnIsMeasStoppedChanged reads to disable clear-and-start.
            if (m_startStop.LabelText1 == "Stop")
            {
                newValue = true;
                seqTriggerBeforeClearListStart.Value = false;
                seqTriggerBeforeStart.Value = false;
            }
            else
            {
                newValue = false;
                seqTriggerBeforeStart.Value = true;
            }
            ImmediateAction abortRestart = _dataDictionary.SafeGet<ImmediateAction>(NameStrings.AbortRestart);
            if (abortRestart != null && abortRestart.CallbackDelegate != null)
            {
                abortRestart.CallbackDelegate.DynamicInvoke(new object[] { newValue, false, false, true });
            }
        }

        /// <summary>
        /// This functions starts the single meter
        /// </summary>
        private void OnSingleMeters_Click(object sender, EventArgs e)
        {
            IBooleanParameter continuousMode = _dataDictionary.SafeGet<IBooleanParameter>("Continuous Mode");
            IBooleanParameter barGraphContProperty = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.BargraphCont);
            IBooleanParameter detectorBarOn = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.DetecteorBarOn);
            IBooleanParameter detectorBarVisible = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.DetecteorBarVisible);
            IIntParameter averageNumberProperty = _dataDictionary.SafeGet<IIntParameter>("Average Number");

            // While the continuous bar graph is on, the first press only switches it off and
            // returns; a second press is needed to take the single reading.
            if (barGraphContProperty.Value)
            {
                barGraphContProperty.Value = false;
                return;
            }
            // A single reading is taken only when the detector bar is both on and visible. At that
            // point BargraphCont is false, so Continuous Mode is set to false and averaging is
            // forced to one.
            if (detectorBarOn.Value && detectorBarVisible.Value)
            {
                m_freqScanMeas.TurnOnMeterDirtyMarker();
                continuousMode.Value = barGraphContProperty.Value;
                averageNumberProperty.Value = 1;
                m_freqScanMeas.SignalInitiateMeas();
            }
        }

        /// <summary>
        /// This function starts the continuos meter
        /// </summary>
        private void OnContinuousMeters_Click(object sender, EventArgs e)
        {
            IBooleanParameter barGraphContProperty = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.BargraphCont);
            // This handler only sets the flag; OnSingleMeters_Click is what clears it again.
            barGraphContProperty.Value = true;
        }
    }
}
