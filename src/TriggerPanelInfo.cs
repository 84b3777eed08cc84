/*
 * Builds the trigger-source soft panel. The constructor first reads platform capability flags and
 * BBIQ support, then AddKeys creates a key for each source the platform offers, and
 * InitializeOneOfNInfoList groups those keys into one one-of-N list bound to the TriggerSource
 * parameter, with each key's ButtonData holding its TriggerSource value. Most source keys branch
 * to a setup panel described by GetTriggerSetupBranchContext, which packs a title, help context
 * and parameter names for level, slope, delay and delay state. While the panel's events are
 * connected, handlers keep key visibility, enabled state and supplemental text in step with the
 * trigger source, input port, periodic timer sync source and holdoff parameters.
 */
using System.Collections;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.Misc;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements
{
    /// <summary>
    /// Soft panel for selecting the trigger source.
    /// </summary>
    public class TriggerPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Free Run is a plain selection key with no branch because it has no setup panel; the
        /// other source keys each branch to one.
        /// </summary>
        protected IOneOfNSelectionSoftKeyInfo m_freeRun;
        /// <summary>
        /// Source keys stay null when AddKeys skips them for this platform (for example Video when
        /// channel-detection events are available), so the handlers null-check them before use.
        /// </summary>
        protected IOneOfNSelectionBranchSoftKeyInfo m_video;
        protected IOneOfNSelectionBranchSoftKeyInfo m_line;
        protected IOneOfNSelectionBranchSoftKeyInfo m_ext1;
        protected IOneOfNSelectionBranchSoftKeyInfo m_ext2;
        protected IOneOfNSelectionBranchSoftKeyInfo m_rfBurst;
        protected IOneOfNSelectionBranchSoftKeyInfo m_periodicTimer;
        protected IOneOfNSelectionBranchSoftKeyInfo m_protocolEvent;
        protected IOneOfNSelectionBranchSoftKeyInfo m_protocolChDetection;
        protected IOneOfNSelectionBranchSoftKeyInfo m_protocolFrameAligned;
        protected IOneOfNSelectionBranchSoftKeyInfo m_basebandIQ;
        /// <summary>
        /// Auto Holdoff opens its own panel and is not part of the one-of-N trigger-source list.
        /// </summary>
        protected IBranchSoftKeyInfo m_autoHoldoff;
        /// <summary>
        /// Taken from the system data service rather than the measurement dictionary; its value
        /// decides which source keys are visible.
        /// </summary>
        protected IEnumParameter m_inputPort;
        /// <summary>
        /// Set once in the constructor from SupportedInputs and left false when that entry is
        /// missing or of another type.
        /// </summary>
        protected bool m_supportsBbiq;

        /// <summary>
        /// Platform capability flags; the constructor overwrites these defaults from the platform
        /// database before AddKeys reads them to choose between alternative keys.
        /// </summary>
        protected bool TrigAutoHoldoffAvail = true;
        protected bool TrigRefLineAvail = true;
        protected bool PeriodicTimerAvail = true;
        protected bool ProtocolEventAvail = true;
        protected bool ProtocolChanDetEventAvail = true;
        protected bool ProtocolFrameAlignedEventAvail = true;

        /// <summary>
        /// Reads every capability input first, then builds the keys and the one-of-N list; event
        /// wiring happens later in ConnectEvents, not here.
        /// </summary>
        public TriggerPanelInfo(IDataDictionary dic)
            : base(dic)
        {
            var dataService = InstrumentServiceProvider.GetService<ISystemDataService>();
            m_inputPort = (IEnumParameter)dataService["Input Port"];

            // A missing or differently typed SupportedInputs entry leaves BBIQ support off, so no
            // Baseband IQ key is created.
            var supportedInputs = _dataDictionary["SupportedInputs"] as SupportedInputParameter;
            if (supportedInputs != null)
            {
                m_supportsBbiq = supportedInputs.SupportsBBIQ;
            }

            // These flags must be read before AddKeys, which branches on them. The second argument
            // is the value used when an entry is absent, so auto-holdoff and the reference line
            // default to available and the periodic timer and protocol sources to unavailable.
            var pfDb = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            TrigAutoHoldoffAvail = pfDb.SafeGet("Trig Auto-Holdoff Available", true, true);
            TrigRefLineAvail = pfDb.SafeGet<bool>("Trig Reference Line Available", true, true);
            PeriodicTimerAvail = pfDb.SafeGet<bool>("Periodic Timer Available", false, true);
            ProtocolEventAvail = pfDb.SafeGet<bool>("Protocol Event Available", false, true);
            ProtocolChanDetEventAvail = pfDb.SafeGet<bool>("Protocol ChanDetection Event Available", false, true);
            ProtocolFrameAlignedEventAvail = pfDb.SafeGet<bool>("Protocol FrameAligned Event Available", false, true);

            // AddKeys must run before InitializeOneOfNInfoList, because that method reads the key
            // fields AddKeys fills in.
            AddKeys();
            InitializeOneOfNInfoList();

            Title = ResourceCatalog.SoftpanelResources.TriggerTitle;
            HelpContext = 3371;     // H_TRIG
        }

        /// <summary>
        /// Registers the source keys in a single list bound to TriggerSource. Fields for keys that
        /// AddKeys skipped are still null when added here; derived panels that override AddKeys
        /// rely on this method reading whatever fields they set.
        /// </summary>
        protected virtual void InitializeOneOfNInfoList()
        {
            var list = new OneOfNInfoList();

            list.BindParameter = _dataDictionary.SafeGet<IEnumParameter>("TriggerSource");
            list.Add(m_freeRun);
            list.Add(m_video);
            list.Add(m_line);
            list.Add(m_ext1);
            list.Add(m_ext2);
            list.Add(m_rfBurst);
            list.Add(m_periodicTimer);
            list.Add(m_protocolEvent);
            list.Add(m_protocolChDetection);
            list.Add(m_protocolFrameAligned);
            list.Add(m_basebandIQ);

            OneOfNInfoListCollection.Add(list);
        }

        /// <summary>
        /// Lays out the first page as Free Run, Video or Protocol Channel Detection, Line or
        /// Protocol Frame Aligned, External 1, External 2 or Protocol Event, then RF Burst; each
        /// protocol key takes the slot of the key it replaces rather than adding one. Example: with
        /// only ProtocolEventAvail true, the page reads Free Run, Video, Line, External 1, Protocol
        /// Event, RF Burst.
        /// </summary>
        protected virtual void AddKeys()
        {
            AddFreeRunKey();

            if (ProtocolChanDetEventAvail)
            {
                AddProtocolChDetectionKey();
            }
            else
            {
                AddVideoKey();
            }

            if (ProtocolFrameAlignedEventAvail)
            {
                AddProtocolFrameAlignedKey();
            }
            else
            {
                AddLineKey();
            }

            AddExternal1Key();

            if (ProtocolEventAvail)
            {
                AddProtocolEventKey();
            }
            else
            { 
                AddExternal2Key();
            }

            // Passing true makes the RF Burst key branch to the RF-burst-specific setup panel
            // instead of the generic one.
            AddRfBurstKey(true);

            AddPageBreak();

            // A blank key holds this slot when the periodic timer is unavailable, so the keys
            // after it keep their places on the second page.
            if (PeriodicTimerAvail)
            {
                AddPeriodicTimerKey();
            }
            else
            {
                AddBlankKey();
            }

            AddBlankKey();

            // AddBbiqKey adds nothing when BBIQ is unsupported, so no slot is taken there; the
            // Auto Holdoff key sets its own Position.
            AddBbiqKey();
            AddBlankKey();

            AddBlankKey();
            AddAutoHoldoffKey();
        }

        protected virtual void AddFreeRunKey()
        {
            // CreateInstance receives the current field, which is null on first construction, and
            // its result replaces the field.
            m_freeRun = SoftKeyInfoFactory.CreateInstance(m_freeRun);
            m_freeRun.ButtonStyle = ImmediateActionStyle.Single;
            m_freeRun.SetMultilineLabels(TriggerSource.FreeRun.GetGuiName());
            m_freeRun.ButtonData = TriggerSource.FreeRun;
            m_freeRun.HelpContext = 3373;   // H_TRIG_FREERUN
            Add(m_freeRun);
        }

        protected virtual void AddVideoKey()
        {
            m_video = SoftKeyInfoFactory.CreateInstance(m_video);
            m_video.ButtonStyle = BranchStyle.Multi;
            m_video.SetMultilineLabels(TriggerSource.VideoTrigger.GetGuiName());
            m_video.SetMultilineSupplemental("(" + ResourceCatalog.SoftpanelResources.IFEnvelope + ")");
            m_video.ButtonData = TriggerSource.VideoTrigger;
            // delayVisible true keeps the delay and delay-state parameters on the setup panel.
            m_video.BranchContext = GetTriggerSetupBranchContext(TriggerSource.VideoTrigger, true);
            m_video.HelpContext = 3374;     // H_TRIG_VID
            Add(m_video);
        }

        protected virtual void AddLineKey()
        {
            m_line = SoftKeyInfoFactory.CreateInstance(m_line);
            m_line.ButtonStyle = BranchStyle.Single;
            m_line.SetMultilineLabels(TriggerSource.LineTrigger.GetGuiName());
            m_line.ButtonData = TriggerSource.LineTrigger;
            m_line.BranchContext = GetTriggerSetupBranchContext(TriggerSource.LineTrigger, true);
            m_line.HelpContext = 3379;      // H_TRIG_LINE
            Add(m_line);
        }

        protected virtual void AddExternal1Key()
        {
            m_ext1 = SoftKeyInfoFactory.CreateInstance(m_ext1);
            m_ext1.ButtonStyle = BranchStyle.Single;
            m_ext1.SetMultilineLabels(TriggerSource.ExternalTrigger.GetGuiName());
            m_ext1.ButtonData = TriggerSource.ExternalTrigger;
            m_ext1.BranchContext = GetTriggerSetupBranchContext(TriggerSource.ExternalTrigger, true);
            // A click on the key while it is disabled posts the advisory message that the
            // TriggerSource parameter holds for this source.
            m_ext1.DisabledClick = OnExt1DisabledClick;
            m_ext1.HelpContext = 3382;      // H_TRIG_EXT1
            Add(m_ext1);
        }

        protected virtual void AddExternal2Key()
        {
            m_ext2 = SoftKeyInfoFactory.CreateInstance(m_ext2);
            m_ext2.ButtonStyle = BranchStyle.Single;
            m_ext2.SetMultilineLabels(TriggerSource.External2Trigger.GetGuiName());
            m_ext2.ButtonData = TriggerSource.External2Trigger;
            m_ext2.BranchContext = GetTriggerSetupBranchContext(TriggerSource.External2Trigger, true);
            m_ext2.DisabledClick = OnExt2DisabledClick;
            m_ext2.HelpContext = 3386;      // H_TRIG_EXT2
            Add(m_ext2);
        }

        /// <summary>
        /// relLevelSupported matters only here: true selects RfBurstTriggerSetupPanelInfo, false
        /// the generic setup panel.
        /// </summary>
        protected virtual void AddRfBurstKey(bool relLevelSupported)
        {
            m_rfBurst = SoftKeyInfoFactory.CreateInstance(m_rfBurst);
            m_rfBurst.ButtonStyle = BranchStyle.Multi;
            m_rfBurst.SetMultilineLabels(TriggerSource.RFBurst.GetGuiName());
            m_rfBurst.SetMultilineSupplemental("(" + ResourceCatalog.SoftpanelResources.Wideband + ")");
            m_rfBurst.ButtonData = TriggerSource.RFBurst;
            m_rfBurst.BranchContext = GetTriggerSetupBranchContext(TriggerSource.RFBurst, true, relLevelSupported);
            m_rfBurst.HelpContext = 3390;   // H_TRIG_RFBURST
            Add(m_rfBurst);
        }

        protected virtual void AddPeriodicTimerKey()
        {
            m_periodicTimer = SoftKeyInfoFactory.CreateInstance(m_periodicTimer);
            m_periodicTimer.ButtonStyle = BranchStyle.Settings;
            m_periodicTimer.SetMultilineLabels(ResourceCatalog.SoftpanelResources.PeriodicTimer);
            m_periodicTimer.SetMultilineSupplemental("(" + ResourceCatalog.SoftpanelResources.FrameTrigger + ")");
            m_periodicTimer.ButtonData = TriggerSource.PeriodicTimer;
            // GetTriggerSetupBranchContext has no case for PeriodicTimer and would return null, so
            // this key names its own setup panel type.
            m_periodicTimer.BranchContext = new SoftPanelActivationInfo(typeof(FrameTriggerSetupPanelInfo));
            m_periodicTimer.HelpContext = 3397;     // H_TRIG_FRAME
            Add(m_periodicTimer);
        }

        /// <summary>
        /// Creates the key only when BBIQ is supported; otherwise m_basebandIQ stays null and the
        /// handlers skip it.
        /// </summary>
        protected virtual void AddBbiqKey()
        {
            if (m_supportsBbiq)
            {
                m_basebandIQ = SoftKeyInfoFactory.CreateInstance(m_basebandIQ);
                m_basebandIQ.ButtonStyle = BranchStyle.Multi;
                m_basebandIQ.SetMultilineLabels(ResourceCatalog.SoftpanelResources.BasebandIQ);
                // The supplemental line starts at the IQ magnitude source;
                // OnTriggerSource_ValueChanged replaces it and ButtonData when another IQ source
                // becomes current.
                m_basebandIQ.SetMultilineSupplemental(TriggerSource.IQMagTrigger.GetGuiName());
                m_basebandIQ.ButtonData = TriggerSource.IQMagTrigger;
                m_basebandIQ.BranchContext = new SoftPanelActivationInfo(typeof(BbiqTriggerPanelInfo));
                m_basebandIQ.HelpContext = 29986;     // H_TRIG_IQ_MAG_BBIQ
                Add(m_basebandIQ);
            }
        }

        /// <summary>
        /// Takes the Video key's slot when channel-detection events are available; its setup panel
        /// carries only delay parameters.
        /// </summary>
        protected virtual void AddProtocolChDetectionKey()
        {
            m_protocolChDetection = SoftKeyInfoFactory.CreateInstance(m_protocolChDetection);
            m_protocolChDetection.ButtonStyle = BranchStyle.Single;
            m_protocolChDetection.SetMultilineLabels(TriggerSource.ProtocolChDetection.GetGuiName());
            m_protocolChDetection.ButtonData = TriggerSource.ProtocolChDetection;
            m_protocolChDetection.BranchContext = GetTriggerSetupBranchContext(TriggerSource.ProtocolChDetection, true);
            m_protocolChDetection.HelpContext = 4053;     // H_TRIG_PROTOCHDETEVENT
            Add(m_protocolChDetection);
        }

        /// <summary>
        /// Takes the Line key's slot when frame-aligned events are available; its setup panel
        /// carries only delay parameters.
        /// </summary>
        protected virtual void AddProtocolFrameAlignedKey()
        {
            m_protocolFrameAligned = SoftKeyInfoFactory.CreateInstance(m_protocolFrameAligned);
            m_protocolFrameAligned.ButtonStyle = BranchStyle.Single;
            m_protocolFrameAligned.SetMultilineLabels(TriggerSource.ProtocolFrameAligned.GetGuiName());
            m_protocolFrameAligned.ButtonData = TriggerSource.ProtocolFrameAligned;
            m_protocolFrameAligned.BranchContext = GetTriggerSetupBranchContext(TriggerSource.ProtocolFrameAligned, true);
            m_protocolFrameAligned.HelpContext = 4055;     // H_TRIG_PROTOCFAEVENT
            Add(m_protocolFrameAligned);
        }

        /// <summary>
        /// Takes the External 2 key's slot when protocol events are available; its setup panel
        /// carries only delay parameters.
        /// </summary>
        protected virtual void AddProtocolEventKey()
        {
            m_protocolEvent = SoftKeyInfoFactory.CreateInstance(m_protocolEvent);
            m_protocolEvent.ButtonStyle = BranchStyle.Single;
            m_protocolEvent.SetMultilineLabels(TriggerSource.ProtocolEvent.GetGuiName());
            m_protocolEvent.ButtonData = TriggerSource.ProtocolEvent;
            m_protocolEvent.BranchContext = GetTriggerSetupBranchContext(TriggerSource.ProtocolEvent, true);
            m_protocolEvent.HelpContext = 4057;     // H_TRIG_PROTOCEVENT
            Add(m_protocolEvent);
        }

        /// <summary>
        /// Not a source key: it sets no ButtonData and opens the auto-holdoff panel, which receives
        /// true and a callback to OnAutoHoldoffPanelInfo_Created.
        /// </summary>
        protected virtual void AddAutoHoldoffKey()
        {
            m_autoHoldoff = SoftKeyInfoFactory.CreateInstance(m_autoHoldoff);
            m_autoHoldoff.ButtonStyle = BranchStyle.Settings;
            m_autoHoldoff.SetMultilineLabels(ResourceCatalog.SoftpanelResources.AutoHoldoff);
            m_autoHoldoff.BranchContext = new SoftPanelActivationInfo(typeof(AutoHoldoffPanelInfo),
                new object[] { true, new System.EventHandler(OnAutoHoldoffPanelInfo_Created)});
            m_autoHoldoff.Position = 5;
            m_autoHoldoff.HelpContext = 29989;     // H_TRIG_AUTOHOLD
            Add(m_autoHoldoff);
        }

        /// <summary>
        /// Entry point for other panels; it never selects the RF-burst-specific panel because it
        /// passes relLevelSupported as false.
        /// </summary>
        public static SoftPanelActivationInfo GetTriggerSetupBranchContext(TriggerSource triggerSource, bool delayVisible = true)
        {
            return GetTriggerSetupBranchContext(triggerSource, delayVisible, false);
        }

        /// <summary>
        /// Builds a source's setup-panel activation from four parameter names in the order level,
        /// slope, delay, delay state, where null leaves a control out, plus a three-entry fieldIds
        /// array whose -1 entries line up with null level or slope names. Sources without a case,
        /// such as FreeRun, PeriodicTimer and the IQ sources, get null. Example: LineTrigger with
        /// delayVisible false yields names {null, "Line Trigger Slope", null, null} and field ids
        /// {-1, 3380, 3381}.
        /// </summary>
        protected static SoftPanelActivationInfo GetTriggerSetupBranchContext(TriggerSource triggerSource, bool delayVisible, bool relLevelSupported)
        {
            string title = string.Empty;
            int helpContext = -1;
            string[] paramNames = null;
            int[] fieldIds = null;

            switch (triggerSource)
            {
                case TriggerSource.VideoTrigger:
                    title = ResourceCatalog.SoftpanelResources.VideoSetupTitle;
                    helpContext = 3374;     // H_TRIG_VID
                    paramNames = new[]
                    {
                        "Video Trigger Level",
                        "Video Trigger Slope",
                        "Video Trigger Delay",
                        "Video Trigger Delay State"
                    };
                    fieldIds = new[] { 3375, 3377, 3378 };
                    break;

                case TriggerSource.LineTrigger:
                    title = ResourceCatalog.SoftpanelResources.LineSetupTitle;
                    helpContext = 3379;     // H_TRIG_LINE
                    paramNames = new[]
                    {
                        null,
                        "Line Trigger Slope",
                        "Line Trigger Delay",
                        "Line Trigger Delay State"
                    };
                    fieldIds = new[] { -1, 3380, 3381 };
                    break;
                case TriggerSource.ExternalTrigger:
                    title = ResourceCatalog.SoftpanelResources.Ext1SetupTitle;
                    helpContext = 3382;     // H_TRIG_EXT1
                    paramNames = new[]
                    {
                        "External1 Trigger Level",
                        "External1 Trigger Slope",
                        "External1 Trigger Delay",
                        "External1 Trigger Delay State"
                    };
                    fieldIds = new[] { 3383, 3384, 3385 };      // F_TRIG_EXT_PROBE,F_TRIG_EXT_LEVEL,F_TRIG_EXT_SLOPE
                    break;
                case TriggerSource.External2Trigger:
                    title = ResourceCatalog.SoftpanelResources.Ext2SetupTitle;
                    helpContext = 3386;     // H_TRIG_EXT2
                    paramNames = new[]
                    {
                        "External2 Trigger Level",
                        "External2 Trigger Slope",
                        "External2 Trigger Delay",
                        "External2 Trigger Delay State"
                    };
                    fieldIds = new[] { 3387, 3388, 3389 };      // F_TRIG_EXT_PROBE,F_TRIG_EXT_LEVEL,F_TRIG_EXT_SLOPE
                    break;
                case TriggerSource.RFBurst:
                    title = ResourceCatalog.SoftpanelResources.RFBurstSetupTitle;
                    helpContext = 3390; // H_TRIG_RFBURST
                    paramNames = new[]
                    {
                        "RFBurst Trigger Level Abs",
                        "RFBurst Trigger Slope",
                        "RFBurst Trigger Delay",
                        "RFBurst Trigger Delay State"
                    };
                    fieldIds = new[] { 3391, 3394, 3395 };      // F_TRIG_RFBURST_PSTATE,F_TRIG_RFBURST_SLOPE,F_TRIG_RFBURST_REL_LEVEL_STATE
                    break;
                case TriggerSource.ProtocolEvent:
                    title = ResourceCatalog.SoftpanelResources.EventSetupTitle;
                    helpContext = 4057; 
                    paramNames = new[]
                    {
                        null,
                        null,
                        "Protocol Event Delay",
                        "Protocol Event Delay State"
                    };
                    fieldIds = new[] { -1 , -1, 4058 }; 
                    break;
                case TriggerSource.ProtocolChDetection:
                    title = ResourceCatalog.SoftpanelResources.EventSetupTitle;
                    helpContext = 4053;
                    paramNames = new[]
                    {
                        null,
                        null,
                        "Protocol ChanDetection Event Delay",
                        "Protocol ChanDetection Event Delay State"
                    };
                    fieldIds = new[] { -1 , -1, 4054 }; 
                    break;
                case TriggerSource.ProtocolFrameAligned:
                    title = ResourceCatalog.SoftpanelResources.EventSetupTitle;
                    helpContext = 4055;
                    paramNames = new[]
                    {
                        null,
                        null,
                        "Protocol FrameAligned Event Delay",
                        "Protocol FrameAligned Event Delay State"
                    };
                    fieldIds = new[] { -1 , -1, 4056 }; 
                    break;
            }

            // Only sources with a case fill paramNames, so this is the exit for every other
            // source, and the empty title and -1 help context are never used.
            if (paramNames == null)
            {
                return null;
            }

            // Each call builds fresh arrays, so blanking the delay entries here cannot change
            // another key's setup panel.
            if (!delayVisible)
            {
                paramNames[2] = null;
                paramNames[3] = null;
            }
            // Example: RFBurst with relLevelSupported true gets RfBurstTriggerSetupPanelInfo;
            // RFBurst through the public overload, or any other source, gets the generic panel.
            var panelInfoType = (triggerSource == TriggerSource.RFBurst && relLevelSupported)
                ? typeof(RfBurstTriggerSetupPanelInfo)
                : typeof(GenericTriggerSetupPanelInfo);
            // The object array travels with the panel type in the order title, help context,
            // parameter names, field ids.
            return new SoftPanelActivationInfo(panelInfoType, new object[] { title, helpContext, paramNames, fieldIds});
        }

        #region Event Handlers

        /// <summary>
        /// Subscribes to each parameter the keys reflect and calls every handler once right away,
        /// so keys show current values as soon as the panel connects rather than after the next
        /// change. Trigger source and periodic timer sync source are optional in the dictionary;
        /// the input port is subscribed unconditionally.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            var triggerSource = _dataDictionary["TriggerSource"] as IEnumParameter;
            if (triggerSource != null)
            {
                triggerSource.AfterValueChanged += OnTriggerSource_ValueChanged;
                OnTriggerSource_ValueChanged(triggerSource, System.EventArgs.Empty);
            }
            m_inputPort.AfterValueChanged += OnInputPort_ValueChanged;
            OnInputPort_ValueChanged(m_inputPort, System.EventArgs.Empty);

            var periodicTimerSyncSource = _dataDictionary["Periodic Timer Sync Source"] as IEnumParameter;
            if (periodicTimerSyncSource != null)
            {
                periodicTimerSyncSource.AfterValueChanged += OnPeriodicTimerSyncSource_ValueChanged;
                OnPeriodicTimerSyncSource_ValueChanged(periodicTimerSyncSource, System.EventArgs.Empty);
            }

            // The five holdoff parameters share one handler that rebuilds the Auto Holdoff key's
            // text from all of them; names missing from the dictionary are skipped.
            string[] attachParamNames = {"Automatic Trigger Time", "Automatic Trigger Time State", "Trigger Holdoff", "Trigger Holdoff State", "Trigger Holdoff Type"};
            var paramToAttach = new System.EventHandler(OnHoldoffParam_ValueChanged);
            foreach (var paramName in attachParamNames)
            {
                var dataObject = _dataDictionary[paramName] as IDataObject;
                if (dataObject == null)
                {
                    continue;
                }

                dataObject.AfterValueChanged += paramToAttach;
            }

            // Called once after the loop rather than per parameter; a null sender is fine because
            // the handler reads the dictionary, not the sender.
            OnHoldoffParam_ValueChanged(null, System.EventArgs.Empty);
        }

        /// <summary>
        /// Mirrors ConnectEvents so the keys stop reacting to parameter changes once the panel is
        /// disconnected.
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            var triggerSource = _dataDictionary["TriggerSource"] as IEnumParameter;
            if (triggerSource != null)
            {
                triggerSource.AfterValueChanged -= OnTriggerSource_ValueChanged;
            }

            m_inputPort.AfterValueChanged -= OnInputPort_ValueChanged;

            var periodicTimerSyncSource = _dataDictionary["Periodic Timer Sync Source"] as IEnumParameter;
            if (periodicTimerSyncSource != null)
            {
                periodicTimerSyncSource.AfterValueChanged -= OnPeriodicTimerSyncSource_ValueChanged;
            }

            string[] detachParamNames = { "Automatic Trigger Time", "Automatic Trigger Time State", "Trigger Holdoff", "Trigger Holdoff State", "Trigger Holdoff Type" };
            // A new delegate for the same instance method compares equal to the one added in
            // ConnectEvents, so removing it detaches that earlier subscription.
            var paramToDetach = new System.EventHandler(OnHoldoffParam_ValueChanged);
            foreach (var paramName in detachParamNames)
            {
                var dataObject = _dataDictionary[paramName] as IDataObject;
                if (dataObject == null)
                {
                    continue;
                }

                dataObject.AfterValueChanged -= paramToDetach;
            }
        }

        /// <summary>
        /// Runs when the disabled External 1 key is clicked; it posts the disabled message the
        /// TriggerSource parameter holds for ExternalTrigger, and does nothing if the parameter or
        /// member info is missing.
        /// </summary>
        void OnExt1DisabledClick(object sender, System.EventArgs e)
        {
            var triggerSource = _dataDictionary["TriggerSource"] as IEnumParameter;
            if (triggerSource != null)
            {
                var ext1EnumMemberInfo = triggerSource.GetEnumMemberInfo(TriggerSource.ExternalTrigger);
                if (ext1EnumMemberInfo != null)
                {
                    var messageService = InstrumentServiceProvider.GetService<IMessageService>();
                    messageService.PostAdvisoryMsg(ext1EnumMemberInfo.DisabledErrorMessage);
                }
            }
        }

        /// <summary>
        /// Same as OnExt1DisabledClick, but for External2Trigger.
        /// </summary>
        void OnExt2DisabledClick(object sender, System.EventArgs e)
        {
            var triggerSource = _dataDictionary["TriggerSource"] as IEnumParameter;
            if (triggerSource != null)
            {
                var ext2EnumMemberInfo = triggerSource.GetEnumMemberInfo(TriggerSource.External2Trigger);
                if (ext2EnumMemberInfo != null)
                {
                    var messageService = InstrumentServiceProvider.GetService<IMessageService>();
                    messageService.PostAdvisoryMsg(ext2EnumMemberInfo.DisabledErrorMessage);
                }
            }
        }

        /// <summary>
        /// Keeps the Baseband IQ key showing whichever IQ source is current. The range test relies
        /// on the IQ sources lying between IQMagTrigger and IQOutTrigger in enum order; any other
        /// source leaves the key unchanged, so it keeps the last IQ choice. Updating ButtonData
        /// makes the key's one-of-N value match the selected IQ source.
        /// </summary>
        protected virtual void OnTriggerSource_ValueChanged(object sender, System.EventArgs e)
        {
            if (m_supportsBbiq && m_basebandIQ != null)
            {
                var triggerSource = (IEnumParameter)sender;
                // Value is cast through object to reach the TriggerSource enum.
                var triggerSourceEnum = (TriggerSource)(object)triggerSource.Value;
                if (triggerSourceEnum >= TriggerSource.IQMagTrigger
                    && triggerSourceEnum <= TriggerSource.IQOutTrigger)
                {
                    m_basebandIQ.SupplementalText = triggerSource.FormattedValue;
                    m_basebandIQ.ButtonData = (TriggerSource) (object) triggerSource.Value;
                }
            }
        }

        /// <summary>
        /// Recomputes visibility and enabled state for the source keys that depend on input port
        /// and measurement support; Free Run, Auto Holdoff and the protocol keys are not touched
        /// here.
        /// </summary>
        protected virtual void OnInputPort_ValueChanged(object sender, System.EventArgs e)
        {
            var inputPort = (SignalInput)(object)m_inputPort.Value;

            SetTrigSourceKeyState(m_video, TriggerSource.VideoTrigger, _dataDictionary, inputPort);
            SetTrigSourceKeyState(m_line, TriggerSource.LineTrigger, _dataDictionary, inputPort);
            SetTrigSourceKeyState(m_ext1, TriggerSource.ExternalTrigger, _dataDictionary, inputPort);
            SetTrigSourceKeyState(m_ext2, TriggerSource.External2Trigger, _dataDictionary, inputPort);
            SetTrigSourceKeyState(m_rfBurst, TriggerSource.RFBurst, _dataDictionary, inputPort);
            SetTrigSourceKeyState(m_periodicTimer, TriggerSource.PeriodicTimer, _dataDictionary, inputPort);
            if (m_supportsBbiq && m_basebandIQ != null)
            {
                // Example: a BasebandIQ input shows and enables the key; any other input hides and
                // disables it.
                bool enabled = inputPort == SignalInput.BasebandIQ;
                m_basebandIQ.Enabled = enabled;
                m_basebandIQ.Visible = enabled;
            }

            // disable external2 if not available
            if (m_ext2 != null)
            {
                // Runs after SetTrigSourceKeyState so that platform availability can only turn
                // External 2 off, never back on; a missing database entry counts as not installed.
                var pfDb = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
                var extAvailable = pfDb.SafeGet("External2 Trigger Available", false);
                m_ext2.Enabled &= extAvailable;
            }
        }

        /// <summary>
        /// Shared by the input-port handler for each source key; a null key, meaning one that was
        /// never created, is skipped.
        /// </summary>
        protected static void SetTrigSourceKeyState(ISoftKeyInfo key, TriggerSource trigSource, IDataDictionary data, SignalInput input)
        {
            if (key == null)
            {
                return;
            }

            var measSupportLevel = TriggerUtils.MeasurementSupportsTriggerSource(data, trigSource);
            // A key is visible only when both the input and the measurement support the source,
            // and enabled only when it is also visible, so a hidden key is never enabled. Example:
            // if the input supports the source and the measurement level is visible but not
            // enabled, the key shows but is disabled.
            bool visible = TriggerUtils.InputSupportsTriggerSource(input, trigSource) && TriggerUtils.IsVisibleForMeasurement(measSupportLevel);
            key.Enabled = TriggerUtils.IsEnabledForMeasurement(measSupportLevel) && visible;
            key.Visible = visible;
        }

        /// <summary>
        /// Shows the sync source as a second supplemental line on Periodic Timer, as "[Sync: " plus
        /// the formatted value and "]"; skipped when that key was not created.
        /// </summary>
        void OnPeriodicTimerSyncSource_ValueChanged(object sender, System.EventArgs e)
        {
            if (m_periodicTimer == null)
            {
                return;
            }

            var periodicTimerSyncSource = (IEnumParameter)sender;
            m_periodicTimer.SupplementalText2 = "[Sync: " + periodicTimerSyncSource.FormattedValue + "]";
        }

        /// <summary>
        /// Builds the Auto Holdoff key's two supplemental lines as one bracketed phrase: the first
        /// opens with the auto trigger time or Auto Off, the second closes with the holdoff time
        /// and type suffix, or Off. Example: auto state off and holdoff on with type HoldoffBL give
        /// "[Auto Off" and "Hldf " plus the time plus ", BL]".
        /// </summary>
        void OnHoldoffParam_ValueChanged(object sender, System.EventArgs e)
        {
            if (m_autoHoldoff == null)
            {
                return;
            }

            var autoHoldoffState = _dataDictionary.SafeGet<IBooleanParameter>("Automatic Trigger Time State");
            if (autoHoldoffState.Value)
            {
                var autoHoldoffTime = _dataDictionary.SafeGet<ITimeParameter>("Automatic Trigger Time");
                m_autoHoldoff.SupplementalText = "[Auto " + autoHoldoffTime.FormattedValue;
            }
            else
            {
                m_autoHoldoff.SupplementalText = "[Auto Off";
            }

            var holdoffState = _dataDictionary.SafeGet<IBooleanParameter>("Trigger Holdoff State");
            if (holdoffState.Value)
            {
                var holdoffTime = _dataDictionary.SafeGet<ITimeParameter>("Trigger Holdoff");
                var holdoffType = (TriggerHoldoffType)
                    _dataDictionary.SafeGet<IEnumParameter>("Trigger Holdoff Type").Value;
                // Holdoff types other than these three leave the second line as it was.
                switch (holdoffType)
                {
                    case TriggerHoldoffType.HoldoffAL:
                        m_autoHoldoff.SupplementalText2 = "Hldf " + holdoffTime.FormattedValue + ", AL]";
                        break;
                    case TriggerHoldoffType.HoldoffBL:
                        m_autoHoldoff.SupplementalText2 = "Hldf " + holdoffTime.FormattedValue + ", BL]";
                        break;
                    case TriggerHoldoffType.Normal:
                        m_autoHoldoff.SupplementalText2 = "Hldf " + holdoffTime.FormattedValue + "]";
                        break;
                }
            }
            else
            {
                m_autoHoldoff.SupplementalText2 = "Hldf Off]";
            }
        }
 
        /// <summary>
        /// Handed to AutoHoldoffPanelInfo by AddAutoHoldoffKey; it is empty here, and because the
        /// delegate binds this virtual method, a derived panel's override is what runs.
        /// </summary>
        protected virtual void OnAutoHoldoffPanelInfo_Created(object sender,System.EventArgs e)
        {
        }

        #endregion
    }
}
