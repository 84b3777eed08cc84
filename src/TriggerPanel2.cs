/*
 * Builds the trigger-source softkey panel: a periodic-timer key, an auto trigger/holdoff branch, a
 * More key, an LXI key, and optional baseband IQ and TV keys, each bound to one trigger-source
 * enum parameter. Construction creates the keys, reads input capabilities from the data
 * dictionary, and then BindParameters maps each TriggerSource value to its key and builds the
 * one-of-N list in display order. While the panel's context is active, changes to the trigger
 * source or the input port are marshalled onto the UI thread, where they refresh the fan-out text,
 * the selection highlight and key visibility. Enabled/Visible watchers report changes made from
 * outside, unless m_internalVisibilityChangeInProcess is set.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

using Agilent.Zaltavia.FDSManaged.Api;
using Agilent.SA.Physics.FDS.UI.Common;

using Agilent.SA.UILib.Csharp;
using Agilent.SA.AppCommon;
using Agilent.SA.UILib;

using Agilent.SA.Types;  
using Agilent.SA.Utils;

using Agilent.SA.Measurements.Misc;

using Agilent.SA.Application;
using FrameworkPresentation;  
using FrameworkPresentation.Application;
using FrameworkPresentation.AppCommon;
using FrameworkPresentation.UILib;
using FrameworkPresentation.UILib.Utils;

using Agilent.SA.Measurements;
using Agilent.SA.Instrument;
using Agilent.SA.VSAEngine;

using Keysight.SA.Data;

using System.Resources;
using Agilent.SA.InstInterfaces;


namespace Agilent.SA.Measurements {
  [System.ComponentModel.DesignerCategory("")]
  public class TriggerPanel2 : SoftPanel {
        #region Class Fields
        // Parameter fields.
        private IDataDictionary m_state;
        private IEnumParameter m_triggerSource;   
        /// <summary>
        /// Maps each TriggerSource value to the key that represents it, several values to one key:
        /// both LXI sources map to m_lxi and all six baseband sources to the BasebandIQ softkey. A
        /// source with no entry looks up as null, which SourceChanged turns into "nothing
        /// selected".
        /// </summary>
        private Hashtable m_enumToKey;

        // Button fields.
        private Agilent.SA.AppCommon.OneOfNSelectionBranchButton m_periodicTimer;
        protected IOneOfNSelectionBranchSoftKeyInfo m_basebandIQ;
        protected IOneOfNSelectionBranchSoftKeyInfo m_tv;
        private Agilent.SA.AppCommon.BranchButton m_autoTriggerHoldoffButton;
        private Agilent.SA.AppCommon.MoreButton m_more;
        private Agilent.SA.AppCommon.OneOfNButtonCollection m_oneOfNList;
        private Agilent.SA.AppCommon.OneOfNSelectionBranchButton m_lxi;

        private bool m_supportHoldoffType;
        /// <summary>
        /// Raised around every Enabled/Visible change this class makes itself, so
        /// OnButton_EnabledChanged and OnButton_VisibleChanged return early instead of reporting
        /// the change as disallowed.
        /// </summary>
        protected bool m_internalVisibilityChangeInProcess = false;
        protected IEnumParameter m_InputPort;

        protected SupportedInputParameter m_supportedInput;
        protected string m_lxiAlarmText;
        protected string m_lxiLanText;

        /// <summary>
        /// Gates the LXI key. CommonInit and BindParameters both set it to false, and while it is
        /// false LxiTriggerInContext and MeasSupportsLxiTrigger return false and the key is left
        /// out of the one-of-N list and hidden.
        /// </summary>
        protected bool m_includeLxi;
        /// <summary>
        /// True only when the inputs support BBIQ and the current input port is Rf.
        /// UpdateBbiqActive recomputes it, and it drives the baseband key's Enabled and Visible.
        /// </summary>
        protected bool m_bbiqActive;
        /// <summary>
        /// True when the measurement's supported inputs include BBIQ. It decides once, at
        /// initialization, whether the baseband key is added to Controls, mapped and listed at all.
        /// </summary>
        protected bool m_bbiqVisible;
        protected string m_bbiqMagText;
        protected string m_bbiqIDemodText;
        protected string m_bbiqQDemodText;
        protected string m_bbiqIInputText;
        protected string m_bbiqQInputText;
        protected string m_bbiqAuxIQMagText;
        protected IBooleanParameter m_EnableTV;
        #endregion

        #region Constructor/Initialization Methods
        public TriggerPanel2() {
            InitializeComponent();
            CommonInit();
        }

        public TriggerPanel2(IDataDictionary data)
            : base(data) {
            // The flag stays raised through binding, so changes made while constructing are not
            // reported as outside changes.
            m_internalVisibilityChangeInProcess = true;
            InitializeComponent();
            CommonInit();
            BindParameters(data);
            DisallowExternalEnabledVisibleChanges();
            m_internalVisibilityChangeInProcess = false;
        }

        public TriggerPanel2(IDataDictionary data, IEnumParameter sourceOverride)
            : this(data, false, sourceOverride) {
        }

        /// <summary>
        /// m_supportHoldoffType must be assigned before InitializeComponent, because that method
        /// captures it in the auto-holdoff branch context. The other constructors leave it at its
        /// default of false.
        /// </summary>
        public TriggerPanel2(IDataDictionary data, bool supportTriggerHoldoffType, IEnumParameter sourceOverride)
            : base(data) {
            m_internalVisibilityChangeInProcess = true;
            m_supportHoldoffType = supportTriggerHoldoffType;
            InitializeComponent();
            CommonInit();
            BindParameters(data,sourceOverride);
            // With a caller-supplied source parameter, the Enabled/Visible watchers are not
            // attached, so outside changes to these keys go unreported.
            if (sourceOverride == null) {
                DisallowExternalEnabledVisibleChanges();
            }
            m_internalVisibilityChangeInProcess = false;
        }
        
        private void CommonInit() {
            // Display names for every fan-out variant are cached here so UpdateFanOutButtons can
            // swap a key's supplemental text without looking them up again.
            m_lxiAlarmText = EnumUtils.GetGuiName(TriggerSource.LxiAlarm, (string)null);
            m_lxiLanText = EnumUtils.GetGuiName(TriggerSource.LxiLan, (string)null);
            m_bbiqMagText = EnumUtils.GetGuiName(TriggerSource.BasebandIQMagnitude, (string)null);
            m_bbiqIDemodText = EnumUtils.GetGuiName(TriggerSource.BasebandIQI_Demod, (string)null);
            m_bbiqQDemodText = EnumUtils.GetGuiName(TriggerSource.BasebandIQQ_Demod, (string)null);
            m_bbiqIInputText = EnumUtils.GetGuiName(TriggerSource.BasebandIQI_Input, (string)null);
            m_bbiqQInputText = EnumUtils.GetGuiName(TriggerSource.BasebandIQQ_Input, (string)null);
            m_bbiqAuxIQMagText = EnumUtils.GetGuiName(TriggerSource.AuxIQMagnitude, (string)null);
            
            // Must run after InitializeComponent and before the DisabledClick hookup below, since
            // it creates m_basebandIQ and m_tv, which later code dereferences.
            InitializePanelInfoFields();

            HelpContext = 3371;
            m_periodicTimer.HelpContext = 3397;
            if (m_autoTriggerHoldoffButton != null){
                m_autoTriggerHoldoffButton.HelpContext = 29989;
            }
            if (m_lxi != null) {
                m_lxi.HelpContext = 3561;
            }
            this.m_periodicTimer.DisabledClick += new System.EventHandler(this.OnPeriodDisabledClick);
            if (this.m_basebandIQ != null) {
                this.m_basebandIQ.DisabledClick += new EventHandler(this.OnBasebandIqDisabledClick);
            }
            // The same handlers serve the current and the previous context, so parameter
            // subscriptions are attached when either becomes active and removed when either goes
            // inactive.
            ActiveContext += this.OnActiveContext;
            ActivePreviousContext += this.OnActiveContext;
            InActiveContext += this.OnInactiveContext;
            InActivePreviousContext += this.OnInactiveContext;

            // The LXI key starts hidden. Only OnInputSignalChanged can show it again, and only
            // when LxiTriggerInContext returns true.
            m_lxi.Visible = false;
            m_includeLxi = false;
                        
        }

        protected virtual void InitializePanelInfoFields() {
            // Without a data dictionary nothing is read and the baseband and TV soft-key infos are
            // never created, so they stay null.
            if (m_data == null) { return; }

            m_supportedInput = m_data["SupportedInputs"] as SupportedInputParameter;
            ISystemDataService sysDataService = InstrumentServiceProvider.GetService<ISystemDataService>();
            m_InputPort = sysDataService["Input Port"] as IEnumParameter;
            // A missing SupportedInputs entry is treated as "no BBIQ support".
            m_bbiqVisible = (m_supportedInput!=null)?m_supportedInput.SupportsBBIQ:false;
            UpdateBbiqActive();
            m_EnableTV = m_data.SafeGet<IBooleanParameter>("TV Trigger Available");

            System.Resources.ResourceManager rm = new System.Resources.ResourceManager(typeof(TriggerPanel2));

            // The factory replaces the field with a new instance, and the resource prefix fills in
            // its text and other localized properties.
            m_basebandIQ = SoftKeyInfoFactory.CreateInstance(m_basebandIQ);
            m_basebandIQ.SetPropertiesFromResource("m_basebandIQ.", rm);

            m_tv = SoftKeyInfoFactory.CreateInstance(m_tv);
            m_tv.SetPropertiesFromResource("m_tv.", rm);

            SuspendLayout();
            // 
            // m_basebandIQ
            //
            m_basebandIQ.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.NarrowWithArrow;
            m_basebandIQ.HelpContext = 29986;
            // Enabled follows the input-port state computed just above by UpdateBbiqActive: for
            // example, BBIQ support with input Rf gives true, and any other port gives false.
            m_basebandIQ.Enabled = m_bbiqActive;
            m_basebandIQ.KeyState = SoftKeyStates.Visible;
            m_basebandIQ.Name = "m_basebandIQ";
            m_basebandIQ.UserEnabled = false;
            // The six baseband sources share this one key. UpdateFanOutButtons later narrows
            // ButtonData and the supplemental text to whichever of them is currently selected.
            m_basebandIQ.ButtonData = new object[] {TriggerSource.BasebandIQMagnitude,
                   TriggerSource.BasebandIQI_Demod,
                   TriggerSource.BasebandIQQ_Demod,
                   TriggerSource.BasebandIQI_Input,
                   TriggerSource.BasebandIQQ_Input,
                   TriggerSource.AuxIQMagnitude };
            m_basebandIQ.SupplementalText = m_bbiqMagText;
            m_basebandIQ.BranchContext = new SoftPanelActivationInfo(typeof(BbiqTriggerPanelInfo));
            m_basebandIQ.Position = (int)Agilent.SA.AppCommon.SoftKeyPosition.Softkey2;
            m_basebandIQ.Visible = false;
            // The soft key is created and added to Controls only when BBIQ is supported. Otherwise
            // the info object exists but has no control on the panel.
            if (m_bbiqVisible) {
                m_basebandIQ.Visible = true;
                Controls.Add(m_basebandIQ.CreateSoftKey());
            }

            // 
            // m_tv
            //
            m_tv.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.Normal;
            m_tv.HelpContext = 3416;
            m_tv.Enabled = m_EnableTV.Value;
            m_tv.KeyState = SoftKeyStates.Visible;
            m_tv.Name = "m_tv";
            m_tv.UserEnabled = false;
            m_tv.ButtonData = TriggerSource.TV;
            m_tv.BranchContext = new SoftPanelActivationInfo(typeof(TvTriggerPanelInfo));
            m_tv.Position = (int)Agilent.SA.AppCommon.SoftKeyPosition.Softkey3;
            m_tv.Visible = false;
            // The TV key appears only when the "TV Trigger Available" parameter is true at
            // initialization. Later changes to that value are not re-read here.
            if (m_EnableTV.Value) {
                m_tv.Visible = true;
                Controls.Add(m_tv.CreateSoftKey());
            }

            ResumeLayout(false);
        }
        #endregion

        #region public methods
        public void BindParameters(IDataDictionary state) {
            BindParameters(state, null);
        }

        /// <summary>
        /// Binds to altTrigSource when one is given, otherwise to the dictionary's "TriggerSource"
        /// entry, or to null if the dictionary has none. The order of steps matters:
        /// m_triggerSource must be set before SetOneOfNListOrder reads its value, and the list is
        /// ordered before it is given the selected parameter and installed as the panel's one-of-N
        /// list.
        /// </summary>
        public void BindParameters(IDataDictionary state, IEnumParameter altTrigSource) {
            m_state = state;

            if (altTrigSource == null) {
                // bind to the default triggersource parameter
                if (state.Contains("TriggerSource")) {
                    m_triggerSource = state.SafeGet<IEnumParameter>("TriggerSource");
                 
                }
                else {
                    m_triggerSource = null;
                }
            }
            else {
                m_triggerSource = altTrigSource;                
            }
                      
            // The LXI key is reset to the LAN variant on every bind. UpdateFanOutButtons switches
            // it to Alarm when that source is current.
            m_lxi.SupplementalText = m_lxiLanText;
            m_lxi.ButtonData = TriggerSource.LxiLan;
            m_includeLxi = false;

            // The map and the one-of-N list are rebuilt on every call, so re-binding to another
            // dictionary drops any earlier entries.
            m_enumToKey = new Hashtable();
            m_enumToKey[TriggerSource.Periodic] = m_periodicTimer;
            m_enumToKey[TriggerSource.LxiAlarm] = m_lxi;
            m_enumToKey[TriggerSource.LxiLan] = m_lxi;

            if (m_basebandIQ != null && m_bbiqVisible) {
                // Maps to the SoftKey created from the info object, so UpdateSelection can compare
                // it by reference with m_basebandIQ.SoftKey.
                m_enumToKey[TriggerSource.BasebandIQMagnitude] = BasebandIQ;
                m_enumToKey[TriggerSource.BasebandIQI_Demod] = BasebandIQ;
                m_enumToKey[TriggerSource.BasebandIQQ_Demod] = BasebandIQ;
                m_enumToKey[TriggerSource.BasebandIQI_Input] = BasebandIQ;
                m_enumToKey[TriggerSource.BasebandIQQ_Input] = BasebandIQ;
                m_enumToKey[TriggerSource.AuxIQMagnitude] = BasebandIQ;
            }
            if (m_tv != null && m_EnableTV.Value) {
                m_enumToKey[TriggerSource.TV] = TV;
            }
            m_oneOfNList = new OneOfNButtonCollection();
            m_oneOfNList.Add(m_periodicTimer);
            if (m_includeLxi) {
                m_oneOfNList.Add(m_lxi);                
            }
            else {
                m_lxi.Visible = false; 
            }
            bool includeBbiq = false;
            if (m_basebandIQ != null && m_bbiqVisible) {
                m_oneOfNList.Add(BasebandIQ);
                includeBbiq = true;
            }
            if (m_tv != null && m_EnableTV.Value) {
                m_oneOfNList.Add(TV);
            }
            // The flags passed here must match what was just added to the list, so the order names
            // only keys that are present.
            SetOneOfNListOrder(m_includeLxi, includeBbiq, m_EnableTV.Value);

            m_oneOfNList.SelectedEnumParameter = m_triggerSource;
            OneOfNButtonList = m_oneOfNList;
            
        }

        /// <summary>
        /// Picks one of eight orders from the three inclusion flags, with Periodic always first.
        /// The LXI and baseband slots use the currently selected variant so the shared key lines up
        /// with the parameter value. For example, current source BasebandIQI_Demod with baseband
        /// and TV included and LXI excluded gives {Periodic, BasebandIQI_Demod, TV}.
        /// </summary>
        private void SetOneOfNListOrder(bool includeLxi, bool includeBbiq, bool includeTv) {
            TriggerSource lxi = TriggerSource.LxiLan;
            TriggerSource bbiq = TriggerSource.BasebandIQMagnitude;
            if (m_triggerSource != null) {
                // Sources not listed, such as Periodic or TV, keep the LxiLan and
                // BasebandIQMagnitude defaults.
                switch ((TriggerSource)m_triggerSource.Value) {
                    case TriggerSource.LxiAlarm:
                        lxi = TriggerSource.LxiAlarm;
                        break;
                    case TriggerSource.BasebandIQI_Demod:
                        bbiq = TriggerSource.BasebandIQI_Demod;
                        break;
                    case TriggerSource.BasebandIQQ_Demod:
                        bbiq = TriggerSource.BasebandIQQ_Demod;
                        break;
                    case TriggerSource.BasebandIQI_Input:
                        bbiq = TriggerSource.BasebandIQI_Input;
                        break;
                    case TriggerSource.BasebandIQQ_Input:
                        bbiq = TriggerSource.BasebandIQQ_Input;
                        break;
                    case TriggerSource.AuxIQMagnitude:
                        bbiq = TriggerSource.AuxIQMagnitude;
                        break;
                }
            }
            if(includeLxi && includeBbiq && includeTv) {
                m_oneOfNList.SetOrder(new ValueType[] {TriggerSource.Periodic, lxi, bbiq, TriggerSource.TV});
            }
            else if(includeLxi && includeBbiq) {
                m_oneOfNList.SetOrder(new ValueType[] {TriggerSource.Periodic, lxi, bbiq});
            }
            else if (includeLxi && includeTv) {
                m_oneOfNList.SetOrder(new ValueType[] {TriggerSource.Periodic, lxi, TriggerSource.TV});
            }
            else if (includeBbiq && includeTv) {
                m_oneOfNList.SetOrder(new ValueType[] {TriggerSource.Periodic, bbiq, TriggerSource.TV});
            }
            else if(includeLxi) {
                m_oneOfNList.SetOrder(new ValueType[] {TriggerSource.Periodic, lxi});
            }
            else if(includeBbiq) {
                m_oneOfNList.SetOrder(new ValueType[] {TriggerSource.Periodic, bbiq});
            }
            else if (includeTv) {
                m_oneOfNList.SetOrder(new ValueType[] {TriggerSource.Periodic, TriggerSource.TV});
            }
            else {
                m_oneOfNList.SetOrder(new ValueType[] {TriggerSource.Periodic});
            }
        }
        #endregion
        
        #region Update Methods

        /// <summary>
        /// Subscribes first and then calls each handler once directly, so the panel reflects the
        /// current source and input port as soon as it becomes active, not only after the next
        /// change.
        /// </summary>
        protected virtual void OnActiveContext(Object sender, System.EventArgs e) {
            if (m_triggerSource != null) {
                m_triggerSource.AfterValueChanged += this.SourceChanged;
            }
            SourceChanged(this, null);
            if (m_InputPort != null) {
                m_InputPort.AfterValueChanged += new EventHandler(OnInputSignalChanged);
            }
            OnInputSignalChanged(this, null);
        }

        protected virtual void OnInactiveContext(Object sender, System.EventArgs e) {
            if (m_triggerSource != null) {
                m_triggerSource.AfterValueChanged -= this.SourceChanged;
            }
            if (m_InputPort != null) {
                // Removal works with a new delegate instance, because delegates with the same
                // target and method compare equal.
                m_InputPort.AfterValueChanged -= new EventHandler(OnInputSignalChanged);
            }
        }

        /// <summary>
        /// Can be raised from any thread. The work is posted to this control's UI thread, and
        /// m_triggerSource is re-checked there because it may have been unbound in the meantime.
        /// </summary>
        protected void SourceChanged(Object sender, System.EventArgs e) {
            MethodInvoker del = delegate() {
                if (m_triggerSource != null) {
                    UpdateFanOutButtons();
                    TriggerSource src = (TriggerSource)m_triggerSource.Value;

                    // Hashtable returns null for an unmapped key. For example, TV when the TV key
                    // is not present yields null, and UpdateSelection then shows every key as
                    // unselected.
                    object key = m_enumToKey[src];
                    UpdateSelection(key, null);
                }
            };
            Control parent = this;
            ControlsHelper.SafeBeginInvoke(parent, del);
        }

        /// <summary>
        /// The baseband and TV keys are handled here by hand, while the others go through
        /// SoftPanelUtilities. A null sender clears the pressed and selected state on both and on
        /// every key in the one-of-N list.
        /// </summary>
        private void UpdateSelection(object sender, EventArgs args) {
            SoftKey selected = sender as SoftKey;
            if (selected == null) {
                m_basebandIQ.KeyState = SoftKeyStates.Visible;
                m_basebandIQ.SelectedKeyState = false;
                m_tv.KeyState = SoftKeyStates.Visible;
                m_tv.SelectedKeyState = false;

                foreach (SoftKey button in m_oneOfNList) {
                    button.KeyState = SoftKeyStates.Visible;
                    button.SelectedKeyState = false;
                }
                return;
            }
            // The selected key is matched by reference against the soft key created from each info
            // object.
            if (selected == m_basebandIQ.SoftKey) {
                m_basebandIQ.KeyState = SoftKeyStates.Down;
                m_basebandIQ.SelectedKeyState = true;
            }
            else {
                m_basebandIQ.KeyState = SoftKeyStates.Visible;
                m_basebandIQ.SelectedKeyState = false;
            }
            if (selected == m_tv.SoftKey) {
                m_tv.KeyState = SoftKeyStates.Down;
                m_tv.SelectedKeyState = true;
            }
            else {
                m_tv.KeyState = SoftKeyStates.Visible;
                m_tv.SelectedKeyState = false;
            }
            SoftPanelUtilities.UpdateSelection(selected, null);
        }

        private void ClearActiveFunction(object sender, EventArgs args) {
            ActiveFunction.SelectedObject = null;
        }

        protected virtual void OnInputSignalChanged(object sender, System.EventArgs e) {
            // Runs on the parent control's UI thread, with the internal-change flag raised so that
            // the Enabled/Visible writes below are not reported as outside changes.
            ControlsHelper.SafeBeginInvoke(ParentControl, delegate() {
                 m_internalVisibilityChangeInProcess = true;
                SignalInput inputPort = (SignalInput)this.m_InputPort.Value;
                TriggerUtils.MeasurementSupportLevel pSupLv = TriggerUtils.MeasurementSupportsTriggerSource(m_state, TriggerSource.Periodic);
                // The periodic key is visible only if the input supports a periodic trigger and
                // the measurement allows it to be shown. It is enabled only if it is also visible
                // and the measurement allows it to be used.
                bool visibleInput = TriggerUtils.InputSupportsTriggerSource((SignalInput)m_InputPort.Value, TriggerSource.Periodic) && TriggerUtils.IsVisibleForMeasurement(pSupLv);
                m_periodicTimer.Enabled = TriggerUtils.IsEnabledForMeasurement(pSupLv) & visibleInput;
                m_periodicTimer.Visible = visibleInput;

                // The same visible/enabled rule is applied to the LXI key, using either LXI
                // variant.
                visibleInput = LxiTriggerInContext(inputPort);
                m_lxi.Enabled = MeasSupportsLxiTrigger() & visibleInput;
                m_lxi.Visible = visibleInput;

                UpdateFanOutButtons();
                 m_internalVisibilityChangeInProcess = false;
            });
        }

        /// <summary>
        /// Returns true if either LXI variant is supported by the input and visible for the
        /// measurement, checking LAN before Alarm. It returns false whenever m_includeLxi is false.
        /// </summary>
        protected virtual bool LxiTriggerInContext(SignalInput inputPort) {
            if (!m_includeLxi) {
                return false; // irregardless of other conditions
            }
            if (TriggerUtils.InputSupportsTriggerSource(inputPort, TriggerSource.LxiLan) && TriggerUtils.IsVisibleForMeasurement(TriggerUtils.MeasurementSupportsTriggerSource(m_state, TriggerSource.LxiLan))) {
                return true;
            }
            if (TriggerUtils.InputSupportsTriggerSource(inputPort, TriggerSource.LxiAlarm) && TriggerUtils.IsVisibleForMeasurement(TriggerUtils.MeasurementSupportsTriggerSource(m_state, TriggerSource.LxiAlarm))) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true if the measurement enables either LXI variant, and false whenever
        /// m_includeLxi is false.
        /// </summary>
        protected virtual bool MeasSupportsLxiTrigger() {
            if (!m_includeLxi) {
                return false; // irregardless of other conditions
            }
            if (TriggerUtils.IsEnabledForMeasurement(TriggerUtils.MeasurementSupportsTriggerSource(m_state, TriggerSource.LxiLan))) {
                return true;
            }
            if (TriggerUtils.IsEnabledForMeasurement(TriggerUtils.MeasurementSupportsTriggerSource(m_state, TriggerSource.LxiAlarm))) {
                return true;
            }
            return false;
        }

        protected virtual void OnPeriodDisabledClick(object sender, System.EventArgs e) {
            // Clicking the disabled periodic key posts an advisory naming the periodic trigger and
            // the current input port.
            PostDisabledDueToInputMsg(TriggerSource.Periodic, (SignalInput)m_InputPort.Value);
        }

        protected virtual void OnBasebandIqDisabledClick(object sender, System.EventArgs e) {
            // Reports the trigger source that is currently selected, not the button's own data,
            // and only while the baseband key is visible and a source is bound.
            if (m_basebandIQ.Visible && m_triggerSource != null) {
                PostDisabledDueToInputMsg((TriggerSource)m_triggerSource.Value, (SignalInput)m_InputPort.Value);
            }
        }

        protected virtual void PostDisabledDueToInputMsg(TriggerSource ts, SignalInput si) {
            IMessageService msg = InstrumentServiceProvider.GetService<IMessageService>();
            msg.PostAdvisoryMsg(TriggerUtils.FormatTriggerNotAvailableWithInputMsg(ts, si));
        }

        /// <summary>
        /// First copies the current LXI or baseband variant into the matching key's ButtonData and
        /// text, so a shared key shows the selected variant. Then it recomputes baseband activity
        /// from the input port, but only for a panel that showed the baseband key at
        /// initialization.
        /// </summary>
        private void UpdateFanOutButtons() {
            // The fan-out text is only updated when a source is bound; the baseband visibility
            // below is refreshed either way.
            if (m_triggerSource != null)
            switch ((TriggerSource)m_triggerSource.Value) {
                case TriggerSource.LxiAlarm:
                    if (m_lxi != null) {
                        m_lxi.ButtonData = TriggerSource.LxiAlarm;
                        m_lxi.SupplementalText = m_lxiAlarmText;
                    }
                    break;
                case TriggerSource.LxiLan:
                    if (m_lxi != null) {
                        m_lxi.ButtonData = TriggerSource.LxiLan;
                        m_lxi.SupplementalText = m_lxiLanText;
                    }
                    break;
                case TriggerSource.BasebandIQMagnitude:
                    if (m_basebandIQ != null) {
                        m_basebandIQ.ButtonData = TriggerSource.BasebandIQMagnitude;
                        m_basebandIQ.SupplementalText = m_bbiqMagText;
                    }
                    break;
                case TriggerSource.BasebandIQI_Demod:
                    if (m_basebandIQ != null) {
                        m_basebandIQ.ButtonData = TriggerSource.BasebandIQI_Demod;
                        m_basebandIQ.SupplementalText = m_bbiqIDemodText;
                    }
                    break;
                case TriggerSource.BasebandIQQ_Demod:
                    if (m_basebandIQ != null) {
                        m_basebandIQ.ButtonData = TriggerSource.BasebandIQQ_Demod;
                        m_basebandIQ.SupplementalText = m_bbiqQDemodText;
                    }
                    break;
                case TriggerSource.BasebandIQI_Input:
                    if (m_basebandIQ != null) {
                        m_basebandIQ.ButtonData = TriggerSource.BasebandIQI_Input;
                        m_basebandIQ.SupplementalText = m_bbiqIInputText;
                    }
                    break;
                case TriggerSource.BasebandIQQ_Input:
                    if (m_basebandIQ != null) {
                        m_basebandIQ.ButtonData = TriggerSource.BasebandIQQ_Input;
                        m_basebandIQ.SupplementalText = m_bbiqQInputText;
                    }
                    break;
                case TriggerSource.AuxIQMagnitude:
                    if (m_basebandIQ != null) {
                        m_basebandIQ.ButtonData = TriggerSource.AuxIQMagnitude;
                        m_basebandIQ.SupplementalText = m_bbiqAuxIQMagText;
                    }
                    break;
            }

            if (m_basebandIQ == null) { return; }
            if (!m_bbiqVisible) { return; }
            UpdateBbiqActive();
            m_basebandIQ.Enabled = m_bbiqActive;
            // Visibility follows activity: switching the input away from Rf both disables and
            // hides the baseband key.
            m_basebandIQ.Visible = m_bbiqActive;
        }
        /// <summary>
        /// Each check falls through to false. BBIQ must be supported by the inputs and the input
        /// port must read Rf for m_bbiqActive to become true.
        /// </summary>
        protected void UpdateBbiqActive() {
            if (m_supportedInput == null) {
                this.m_bbiqActive = false;
                return;
            }
            if (!m_supportedInput.SupportsBBIQ) {
                this.m_bbiqActive = false;
                return;
            }

            SignalInput inPort = (SignalInput)this.m_InputPort.Value;
            if (inPort == SignalInput.Rf) {
                this.m_bbiqActive = true;
                return;
            }
            this.m_bbiqActive = false;
            return;
        }

        /// <summary>
        /// Passed into the auto-holdoff branch context by InitializeComponent. When the sub-panel
        /// opens, it assigns help contexts to the panel and its keys, setting HoldoffType's only
        /// when that key exists.
        /// </summary>
        private void OnAutoHoldoffPanel_Activated(object sender, EventArgs ea) {
            AutoHoldoffPanelInfo panel = sender as AutoHoldoffPanelInfo;
            if (panel != null) {
                panel.HelpContext = 29989;
                panel.AutoTrig.HelpContext = 3436;
                panel.TrigHoldoff.HelpContext = 3437;
                if (panel.HoldoffType != null) {
                    panel.HoldoffType.HelpContext = 29990;
                }
            }
        }
        #endregion

        # region vis properness (must not be tampered with)
        /// <summary>
        /// Watches only the periodic, auto-holdoff and LXI keys. The handlers are created here by
        /// method, so DisconnectEvents can remove them later with equal delegates.
        /// </summary>
        private void DisallowExternalEnabledVisibleChanges()
        {
            EventHandler etest = new EventHandler(this.OnButton_EnabledChanged);
            EventHandler vtest = new EventHandler(this.OnButton_VisibleChanged);

            this.m_periodicTimer.EnabledChanged += etest;
            this.m_periodicTimer.VisibleChanged += vtest;
            this.m_autoTriggerHoldoffButton.EnabledChanged += etest;
            this.m_autoTriggerHoldoffButton.VisibleChanged += vtest;
            this.m_lxi.EnabledChanged += etest;
            this.m_lxi.VisibleChanged += vtest;
        }

        private void OnButton_EnabledChanged(object sender, System.EventArgs e)
        {
            if (m_internalVisibilityChangeInProcess)
            {
                return;
            }
            // Gui doesn't like changes to .Enabled from other replaceables
            TriggerPanel1.ReportDisallowedChange("TriggerPanel2", (sender as Control), "Enabled");            
        }

        private void OnButton_VisibleChanged(object sender, System.EventArgs e)
        {
            if (m_internalVisibilityChangeInProcess)
            {
                return;
            }
            // Gui doesn't like changes to .Visible from other replaceables
            TriggerPanel1.ReportDisallowedChange("TriggerPanel2", (sender as Control), "Visible");  
        }
        #endregion

        #region public properties
        /// <summary>
        /// These accessors expose the designer-created keys. BasebandIQ and TV instead return the
        /// created soft key, or null when their info object was never made.
        /// </summary>
        public MoreButton More { get { return m_more; } }
        public Agilent.SA.AppCommon.OneOfNSelectionBranchButton PeriodicTimer {
            get { return m_periodicTimer; }
        }
        public BranchButton AutoTriggerHoldoffButton {
            get { return m_autoTriggerHoldoffButton; }
        }
        public SoftKey BasebandIQ {
            get { return m_basebandIQ == null ? null : m_basebandIQ.SoftKey; }
        }
        public SoftKey TV {
            get { return m_tv == null ? null : m_tv.SoftKey; }
        }
        public Agilent.SA.AppCommon.OneOfNSelectionBranchButton LxiTrigger {
            get { return m_lxi; }
        }
        #endregion

        #region Disconnect

        private void DisconnectEvents()
        {
            EventHandler etest = new EventHandler(this.OnButton_EnabledChanged);
            EventHandler vtest = new EventHandler(this.OnButton_VisibleChanged);

            this.m_periodicTimer.EnabledChanged -= etest;
            this.m_periodicTimer.VisibleChanged -= vtest;
            this.m_autoTriggerHoldoffButton.EnabledChanged -= etest;
            this.m_autoTriggerHoldoffButton.VisibleChanged -= vtest;
            this.m_lxi.EnabledChanged -= etest;
            this.m_lxi.VisibleChanged -= vtest;
        }
        /// <summary>
        /// Detaches the watchers and disconnects the one-of-N list before the base dispose, so no
        /// handler on this panel is left attached to them once disposing finishes.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
                DisconnectEvents();
                if (m_oneOfNList != null) {
                    m_oneOfNList.Disconnect();
                }
            }
            base.Dispose(disposing);
        }
        #endregion
        #region Component Designer generated code
        /// <summary>
        /// Designer container that Dispose releases. It is never assigned in the code shown.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TriggerPanel2));
            this.m_periodicTimer = new Agilent.SA.AppCommon.OneOfNSelectionBranchButton();
            this.m_autoTriggerHoldoffButton = new Agilent.SA.AppCommon.BranchButton();
            this.m_more = new Agilent.SA.AppCommon.MoreButton();
            this.m_lxi = new Agilent.SA.AppCommon.OneOfNSelectionBranchButton();
            this.SuspendLayout();
            // 
            // m_periodicTimer
            // 
            this.m_periodicTimer.BoolEnabled = false;
            this.m_periodicTimer.BoolValue = false;
            this.m_periodicTimer.BranchContextInfo = null;
            this.m_periodicTimer.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.NarrowNoArrow;
            this.m_periodicTimer.DataEnabled = false;
            this.m_periodicTimer.DataText = "(DataText)";
            this.m_periodicTimer.EnumEnabled = false;
            this.m_periodicTimer.EnumValue = null;
            this.m_periodicTimer.HelpContext = 3397;
            this.m_periodicTimer.Hint = "";
            resources.ApplyResources(this.m_periodicTimer, "m_periodicTimer");
            this.m_periodicTimer.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Visible;
            this.m_periodicTimer.Name = "m_periodicTimer";
            this.m_periodicTimer.SelectedBooleanParameter = null;
            this.m_periodicTimer.SelectedDataParameter = null;
            this.m_periodicTimer.SelectedEnumParameter = null;
            this.m_periodicTimer.SelectedKeyState = false;
            this.m_periodicTimer.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_periodicTimer.UserEnabled = true;
            // 
            // m_autoTriggerHoldoffButton
            // 
            resources.ApplyResources(this.m_autoTriggerHoldoffButton, "m_autoTriggerHoldoffButton");
            this.m_autoTriggerHoldoffButton.BoolEnabled = false;
            this.m_autoTriggerHoldoffButton.BoolValue = false;
            this.m_autoTriggerHoldoffButton.BranchContextInfo = new SoftPanelActivationInfo(typeof(AutoHoldoffPanelInfo), new object[] {
                        this.m_supportHoldoffType,
                        new System.EventHandler(OnAutoHoldoffPanel_Activated)});
            this.m_autoTriggerHoldoffButton.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.NarrowNoArrow;
            this.m_autoTriggerHoldoffButton.DataEnabled = false;
            this.m_autoTriggerHoldoffButton.DataText = "ex) 10 us";
            this.m_autoTriggerHoldoffButton.EnumEnabled = false;
            this.m_autoTriggerHoldoffButton.EnumValue = null;
            this.m_autoTriggerHoldoffButton.HelpContext = 29989;
            this.m_autoTriggerHoldoffButton.Hint = "";
            this.m_autoTriggerHoldoffButton.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Visible;
            this.m_autoTriggerHoldoffButton.Name = "m_autoTriggerHoldoffButton";
            this.m_autoTriggerHoldoffButton.Position = (int)Agilent.SA.AppCommon.SoftKeyPosition.Softkey5;
            this.m_autoTriggerHoldoffButton.SelectedBooleanParameter = null;
            this.m_autoTriggerHoldoffButton.SelectedDataParameter = null;
            this.m_autoTriggerHoldoffButton.SelectedEnumParameter = null;
            this.m_autoTriggerHoldoffButton.SelectedKeyState = false;
            this.m_autoTriggerHoldoffButton.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_autoTriggerHoldoffButton.UserEnabled = false;
            // 
            // m_more
            // 
            this.m_more.BoolEnabled = false;
            this.m_more.BoolValue = false;
            this.m_more.BranchContextInfo = null;
            this.m_more.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.NoArrow;
            this.m_more.DataEnabled = false;
            this.m_more.DataText = "DataText";
            this.m_more.EnumEnabled = false;
            this.m_more.EnumValue = null;
            this.m_more.HelpContext = -1;
            this.m_more.Hint = "";
            resources.ApplyResources(this.m_more, "m_more");
            this.m_more.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Visible;
            this.m_more.Name = "m_more";
            this.m_more.Position = (int)Agilent.SA.AppCommon.SoftKeyPosition.Softkey6;
            this.m_more.SelectedBooleanParameter = null;
            this.m_more.SelectedDataParameter = null;
            this.m_more.SelectedEnumParameter = null;
            this.m_more.SelectedKeyState = false;
            this.m_more.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_more.UserEnabled = false;
            // 
            // m_lxi
            // 
            this.m_lxi.BoolEnabled = false;
            this.m_lxi.BoolValue = false;
            this.m_lxi.BranchContextInfo = null;
            this.m_lxi.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.NarrowWithArrow;
            this.m_lxi.DataEnabled = false;
            this.m_lxi.DataText = "DataText";
            this.m_lxi.EnumEnabled = false;
            this.m_lxi.EnumValue = null;
            this.m_lxi.HelpContext = 3561;
            this.m_lxi.Hint = "";
            resources.ApplyResources(this.m_lxi, "m_lxi");
            this.m_lxi.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Visible;
            this.m_lxi.Name = "m_lxi";
            this.m_lxi.Position = (int)Agilent.SA.AppCommon.SoftKeyPosition.Softkey1;
            this.m_lxi.SelectedBooleanParameter = null;
            this.m_lxi.SelectedDataParameter = null;
            this.m_lxi.SelectedEnumParameter = null;
            this.m_lxi.SelectedKeyState = false;
            this.m_lxi.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_lxi.UserEnabled = false;
            this.m_lxi.UseVisualStyleBackColor = true;
            // 
            // TriggerPanel2
            // 
            this.Controls.Add(this.m_lxi);
            this.Controls.Add(this.m_more);
            this.Controls.Add(this.m_autoTriggerHoldoffButton);
            this.Controls.Add(this.m_periodicTimer);
            this.Name = "TriggerPanel2";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
        }
        #endregion
    }
}
