/*
 * Builds the two-page measurement-setup softkey panel for a PvT measurement. The keys, and the
 * help context of each key, depend on the measurement's m_MeasMode, which is either pvt or vst.
 * The constructor takes the measurement from its first argument, fills page one, inserts a page
 * break, then fills page two. ConnectEvents subscribes handlers to several data-dictionary
 * parameters. Each handler reads the new value and posts a matching Change method to
 * ParentControl, and that method rewrites key text or enabled state. When the panel becomes the
 * active context, SyncPanelToDataObjects calls the same Change methods directly with current
 * values. Every mode check casts the stored measurement to PvTMeasurement.
 */
using System;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Instrument;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Agilent.SA.Types;
using Agilent.SA.AppCommon;
using Agilent.SA.Graph;



namespace Agilent.SA.Measurements.PvT
{
    /// <summary>
    /// Keeps one softkey-info field per key. Both modes share most keys. Only vst mode creates a
    /// timeslot-length key, and only pvt mode creates an advanced key.
    /// </summary>
    public class MeasSetupPanelInfo : SoftPanelInfo
    {
        #region Construction, Destruction, Initialization
        public MeasSetupPanelInfo(IDataDictionary dic, object[] constructorArgs)
            : base(dic, constructorArgs)
        {
            // This must come before the two initialize calls, because both cast _theMeas to
            // PvTMeasurement to choose help contexts and keys. A null or other measurement type
            // here makes those casts fail.
            _theMeas = (MeasurementBase)constructorArgs[0];

            InitializePanel1();
            // Page one holds the averaging, measurement-time and burst-sync keys. Page two holds
            // the IF gain, limit, mode-specific and preset keys.
            AddPageBreak();
            InitializePanel2();
        }
        #endregion

        #region Protected Members
        //___________________________________________________

        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            // Each parameter is bound by name through SafeBind and checked for null. A parameter
            // that cannot be bound as the requested interface just leaves its handler
            // unsubscribed.
            if (_dataDictionary != null)
            {
                IEnumParameter avgType = DicUtil.SafeBind(_dataDictionary, "Average Type PvT", typeof(IEnumParameter)) as IEnumParameter;
                if (avgType != null)
                    avgType.AfterValueChanged += OnAvgTypeChanged;

                IEnumParameter burstSync = DicUtil.SafeBind(_dataDictionary, "Burst Sync", typeof(IEnumParameter)) as IEnumParameter;
                if (burstSync != null)
                    burstSync.AfterValueChanged += OnBurstSyncChanged;

                IIntParameter measTime = DicUtil.SafeBind(_dataDictionary, "PvT_CaptureNumFrames", typeof(IIntParameter)) as IIntParameter;
                if (measTime != null)
                    measTime.AfterValueChanged += OnMeasTimeChanged;

                // IFGainAuto and IFGain share one handler, because the IF gain readback is built
                // from both values together.
                IBooleanParameter ifGainAuto = DicUtil.SafeBind(_dataDictionary, "IFGainAuto", typeof(IBooleanParameter)) as IBooleanParameter;
                if (ifGainAuto != null)
                    ifGainAuto.AfterValueChanged += OnIfGainChanged;

                IBooleanParameter ifGain = DicUtil.SafeBind(_dataDictionary, "IFGain", typeof(IBooleanParameter)) as IBooleanParameter;
                if (ifGain != null)
                    ifGain.AfterValueChanged += OnIfGainChanged;

                // This subscription is made only in vst mode, which matches InitializePanel2
                // creating _timeslotLength only in vst mode.
                if (((PvTMeasurement)_theMeas).m_MeasMode == MeasMode.vst)
                {
                    IEnumParameter timeslotLength = DicUtil.SafeBind(_dataDictionary, "PvT_TimeSlotLength", typeof(IEnumParameter)) as IEnumParameter;
                    if (timeslotLength != null)
                        timeslotLength.AfterValueChanged += OnTimeslotLengthChanged;
                }

                IEnumParameter burstType = DicUtil.SafeBind(_dataDictionary, "BurstType", typeof(IEnumParameter)) as IEnumParameter;
                if (burstType != null)
                    burstType.AfterValueChanged += OnBurstTypeChanged;
            }
        }

        /// <summary>
        /// Binds the same parameters by the same names and removes the same handlers as
        /// ConnectEvents, including the vst-only one. When a parameter is added to or removed from
        /// one method, the other must change the same way.
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            if (_dataDictionary != null)
            {
                IEnumParameter avgType = DicUtil.SafeBind(_dataDictionary, "Average Type PvT", typeof(IEnumParameter)) as IEnumParameter;
                if (avgType != null)
                    avgType.AfterValueChanged -= OnAvgTypeChanged;

                IEnumParameter burstSync = DicUtil.SafeBind(_dataDictionary, "Burst Sync", typeof(IEnumParameter)) as IEnumParameter;
                if (burstSync != null)
                    burstSync.AfterValueChanged -= OnBurstSyncChanged;

                IIntParameter measTime = DicUtil.SafeBind(_dataDictionary, "PvT_CaptureNumFrames", typeof(IIntParameter)) as IIntParameter;
                if (measTime != null)
                    measTime.AfterValueChanged -= OnMeasTimeChanged;

                IBooleanParameter ifGainAuto = DicUtil.SafeBind(_dataDictionary, "IFGainAuto", typeof(IBooleanParameter)) as IBooleanParameter;
                if (ifGainAuto != null)
                    ifGainAuto.AfterValueChanged -= OnIfGainChanged;

                IBooleanParameter ifGain = DicUtil.SafeBind(_dataDictionary, "IFGain", typeof(IBooleanParameter)) as IBooleanParameter;
                if (ifGain != null)
                    ifGain.AfterValueChanged -= OnIfGainChanged;

                if (((PvTMeasurement)_theMeas).m_MeasMode == MeasMode.vst)
                {
                    IEnumParameter timeslotLength = DicUtil.SafeBind(_dataDictionary, "PvT_TimeSlotLength", typeof(IEnumParameter)) as IEnumParameter;
                    if (timeslotLength != null)
                        timeslotLength.AfterValueChanged -= OnTimeslotLengthChanged;
                }

                IEnumParameter burstType = DicUtil.SafeBind(_dataDictionary, "BurstType", typeof(IEnumParameter)) as IEnumParameter;
                if (burstType != null)
                    burstType.AfterValueChanged -= OnBurstTypeChanged;
            }
        }

        /// <summary>
        /// Installed as the Click handler of _measPreset in InitializePanel2. Presets the
        /// measurement and does nothing when _theMeas is null.
        /// </summary>
        protected void OnMeasPresetClick(object sender, EventArgs e)
        {
            if (_theMeas != null)
                _theMeas.Preset();
        }
        #endregion

        #region Private Members

        //---------------------------------
        // Manage ActiveFunction SoftKeyInfo
        //---------------------------------

        #region Manage Avg Type
        private void OnAvgTypeChanged(object sender, EventArgs e)
        {
            // Rereads the parameter from the dictionary by name rather than using sender. The enum
            // value is copied into a local before posting, so the delegate applies the value seen
            // when the event fired.
            IEnumParameter val = DicUtil.SafeBind(_dataDictionary, "Average Type PvT", typeof(IEnumParameter)) as IEnumParameter;
            AverageTypePvTGsm val1 = (AverageTypePvTGsm)val.Value;

            // The softkey text is changed later, inside the delegate run through SafeBeginInvoke
            // on ParentControl, not inside this event handler.
            ControlsHelper.SafeBeginInvoke((Control)ParentControl, new MethodInvoker(delegate() { ChangeAvgType(val1); }));
        }

        /// <summary>
        /// Fills both supplemental lines of the _avgType key. Log gives the log-power and video
        /// texts, and Lin gives the power-average and RMS texts. Any other value shows None with an
        /// empty second line. SyncPanelToDataObjects also calls this directly.
        /// </summary>
        private void ChangeAvgType(AverageTypePvTGsm val)
        {
            switch (val)
            {
                case AverageTypePvTGsm.Log:
                    _avgType.SupplementalText = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.LogPwrAvg);
                    _avgType.SupplementalText2 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Video);
                    break;
                case AverageTypePvTGsm.Lin:
                    _avgType.SupplementalText = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.PwrAvg);
                    _avgType.SupplementalText2 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Rms);
                    break;
                // Covers every AverageTypePvTGsm value other than Log and Lin.
                default:
                    _avgType.SupplementalText = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.None);
                    _avgType.SupplementalText2 = "";
                    break;
            }
        }
        #endregion

        #region Manage Burst Sync
        private void OnBurstSyncChanged(object sender, EventArgs e)
        {
            IEnumParameter val = DicUtil.SafeBind(_dataDictionary, "Burst Sync", typeof(IEnumParameter)) as IEnumParameter;
            // The value is captured here, so the posted ChangeBurstSync uses it even if the
            // parameter changes again before the delegate runs.
            GsmBurstSyncType val1 = ((GsmBurstSyncType)val.Value);

            ControlsHelper.SafeBeginInvoke((Control)ParentControl, new MethodInvoker(delegate() { ChangeBurstSync(val1); }));
        }

        /// <summary>
        /// Sets the burst-sync label text. In vst mode it also enables the timeslot-length key only
        /// when sync is None; Amptd and every other value disable it. For example, switching from
        /// Amptd to None relabels the key None and re-enables timeslot length.
        /// </summary>
        private void ChangeBurstSync(GsmBurstSyncType val)
        {

            switch (val)
            {
                case GsmBurstSyncType.Amptd:
                    _burstSync.SupplementalText = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.RfAmptd);
                    // The null test matters because SyncPanelToDataObjects can call this method.
                    // The mode test alone already keeps pvt mode, where _timeslotLength is never
                    // created, away from the key.
                    if (((PvTMeasurement)_theMeas).m_MeasMode == MeasMode.vst && _timeslotLength != null)
                        _timeslotLength.Enabled = false;
                    break;
                case GsmBurstSyncType.None:
                    _burstSync.SupplementalText = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.None);
                    if (((PvTMeasurement)_theMeas).m_MeasMode == MeasMode.vst && _timeslotLength != null)
                        _timeslotLength.Enabled = true;
                    break;
                // Every burst-sync value other than Amptd and None is labelled as training
                // sequence.
                default:
                    _burstSync.SupplementalText = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.TrainingSeq);
                    if (((PvTMeasurement)_theMeas).m_MeasMode == MeasMode.vst && _timeslotLength != null)
                        _timeslotLength.Enabled = false;
                    break;
            }
        }
        #endregion

        #region Manage Meas Time
        private void OnMeasTimeChanged(object sender, EventArgs e)
        {
            // Passes the parameter object rather than its value, so ChangeMeasTime reads Value
            // when the delegate runs, not when the event fired.
            IIntParameter measTimeParam = DicUtil.SafeBind(_dataDictionary, "PvT_CaptureNumFrames", typeof(IIntParameter)) as IIntParameter;

            ControlsHelper.SafeBeginInvoke((Control)ParentControl, new MethodInvoker(delegate() { ChangeMeasTime(measTimeParam); }));
        }

        /// <summary>
        /// Sets a singular or plural suffix on the parameter itself, not on the softkey. A value of
        /// 3 gets the Slots text and 1 gets Slot. Because only values above 1 are plural, 0 and
        /// negatives also get the singular text.
        /// </summary>
        private void ChangeMeasTime(IIntParameter param)
        {
            int time = param.Value;

            if (time > 1)
                param.FormattedValueSuffix = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Slots);
            else
                param.FormattedValueSuffix = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Slot);
        }
        #endregion


        //---------------------------------
        // Manage OneOfN SoftKeyInfo
        //---------------------------------
        #region Manage If Gain
        private delegate void ifGainDelegate(bool isAuto, bool isHighGain);
        /// <summary>
        /// Fires on a change to either IF gain parameter and reads the current value of both before
        /// posting the update.
        /// </summary>
        private void OnIfGainChanged(object sender, EventArgs e)
        {
            IBooleanParameter ifGainAuto = DicUtil.SafeBind(_dataDictionary, "IFGainAuto", typeof(IBooleanParameter)) as IBooleanParameter;
            IBooleanParameter ifGain = DicUtil.SafeBind(_dataDictionary, "IFGain", typeof(IBooleanParameter)) as IBooleanParameter;

            bool isAuto = (bool)ifGainAuto.Value;
            bool isHighGain = (bool)ifGain.Value;


            ControlsHelper.SafeBeginInvoke((Control)ParentControl, new MethodInvoker(delegate() { ChangeIfGain(isAuto, isHighGain); }));
        }

        /// <summary>
        /// The readback string is recomputed from the dictionary by IfGainPanelInfo.GetReadback and
        /// replaces the placeholder text set in InitializePanel2.
        /// </summary>
        private void ChangeIfGain(bool isAuto, bool isHighGain)
        {
            _ifGain.Readback1 = IfGainPanelInfo.GetReadback(_dataDictionary);
        }
        #endregion

        #region Manage Timeslot Length
        private delegate void timeslotLengthDelegate(GsmTimeSlotLength val);
        private void OnTimeslotLengthChanged(object sender, EventArgs e)
        {
            IEnumParameter val = DicUtil.SafeBind(_dataDictionary, "PvT_TimeSlotLength", typeof(IEnumParameter)) as IEnumParameter;
            // Captures the enum value before posting, as the other handlers do, so the delegate
            // applies the value seen when the event fired.
            GsmTimeSlotLength val1 = ((GsmTimeSlotLength)val.Value);

            ControlsHelper.SafeBeginInvoke((Control)ParentControl, new MethodInvoker(delegate() { ChangeTimeslotLength(val1); }));
        }

        /// <summary>
        /// Acts only in vst mode. Even shows the even-symbol text, Odd shows the not-even text, and
        /// any other value falls back to the even text. SyncPanelToDataObjects calls this in both
        /// modes, so this check is what keeps pvt mode away from the null _timeslotLength.
        /// </summary>
        private void ChangeTimeslotLength(GsmTimeSlotLength val)
        {
            if (((PvTMeasurement)_theMeas).m_MeasMode == MeasMode.vst)
            {
                switch (val)
                {
                    case GsmTimeSlotLength.Even:
                        _timeslotLength.SupplementalText = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.SymbEven);
                        break;
                    case GsmTimeSlotLength.Odd:
                        _timeslotLength.SupplementalText = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.SymbNotEven);
                        break;
                    default:
                        _timeslotLength.SupplementalText = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.SymbEven);
                        break;
                }
            }
        }
        #endregion

        #region Manage Burst Type
        private delegate void burstTypeDelegate(GsmBurstType val);
        private void OnBurstTypeChanged(object sender, EventArgs e)
        {
            // A change of burst type changes whether burst sync may be used, so this handler posts
            // SetBurstSyncState.
            IEnumParameter val = DicUtil.SafeBind(_dataDictionary, "BurstType", typeof(IEnumParameter)) as IEnumParameter;
            GsmBurstType val1 = ((GsmBurstType)val.Value);

            ControlsHelper.SafeBeginInvoke((Control)ParentControl, new MethodInvoker(delegate() { SetBurstSyncState(val1); }));
        }
        #endregion

        /// <summary>
        /// Disables the burst-sync key when the burst type is TwoReps and enables it for any other
        /// type. This is the same rule InitializePanel1 applies at setup, where a missing BurstType
        /// parameter also disables the key.
        /// </summary>
        private void SetBurstSyncState(GsmBurstType val)
        {
            if (val == GsmBurstType.TwoReps)
                _burstSync.Enabled = false;
            else
                _burstSync.Enabled = true;
        }

        /// <summary>
        /// Brings the key texts and enabled states in line with current parameter values by calling
        /// the Change methods directly, without posting. It covers burst sync, average type, IF
        /// gain and timeslot length, but not measurement time or burst type. Burst sync runs first,
        /// so the timeslot key's enabled state is settled before its text is set.
        /// </summary>
        private void SyncPanelToDataObjects()
        {
            if (_dataDictionary != null)
            {
                IEnumParameter burstSync = DicUtil.SafeBind(_dataDictionary, "Burst Sync", typeof(IEnumParameter)) as IEnumParameter;
                if (burstSync != null)
                {
                    GsmBurstSyncType val = ((GsmBurstSyncType)burstSync.Value);
                    ChangeBurstSync(val);
                }

                IEnumParameter avgType = DicUtil.SafeBind(_dataDictionary, "Average Type PvT", typeof(IEnumParameter)) as IEnumParameter;
                if (avgType != null)
                {
                    AverageTypePvTGsm val = (AverageTypePvTGsm)(avgType.Value);
                    ChangeAvgType(val);
                }

                IBooleanParameter ifGainAuto = DicUtil.SafeBind(_dataDictionary, "IFGainAuto", typeof(IBooleanParameter)) as IBooleanParameter;
                IBooleanParameter ifGain = DicUtil.SafeBind(_dataDictionary, "IFGain", typeof(IBooleanParameter)) as IBooleanParameter;
                // Both parameters must bind, because ChangeIfGain is given both values.
                if (ifGainAuto != null && ifGain != null)
                {
                    bool isAuto = (bool)ifGainAuto.Value;
                    bool isHighGain = (bool)ifGain.Value;
                    ChangeIfGain(isAuto, isHighGain);
                }

                IEnumParameter timeslotLength = DicUtil.SafeBind(_dataDictionary, "PvT_TimeSlotLength", typeof(IEnumParameter)) as IEnumParameter;
                if (timeslotLength != null)
                {
                    GsmTimeSlotLength val = ((GsmTimeSlotLength)timeslotLength.Value);
                    ChangeTimeslotLength(val);
                }
            }
        }

        /// <summary>
        /// Installed as ActiveContext in InitializePanel1, so the panel refreshes from the
        /// dictionary each time it becomes the active context.
        /// </summary>
        void OnActiveContext(object sender, EventArgs e)
        {
            SyncPanelToDataObjects();
        }
        #endregion
        //____________________________________________________________________________________________
        #region Helper functions
        // Create panel elements and add them to the panel

        void InitializePanel1()
        {
            // Each key object is produced by SoftKeyInfoFactory from its field and cast to the
            // interface the later setup code uses. This must happen before any property of the key
            // is set.
            _avgBurst = (IActiveFunctionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_avgBurst);
            _avgMode = (IRotarySoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_avgMode);
            _avgType = (IBranchSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_avgType);

            _measTime = (IActiveFunctionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_measTime);
            _burstSync = (IBranchSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_burstSync);

            // _avgBurst
            _avgBurst.ButtonStyle = ActiveFunctionStyle.NumMulti;
            _avgBurst.Enabled = true;

            // The mode chooses the help context. A mode other than pvt or vst leaves HelpContext
            // as set by the factory; every other mode switch in this class follows the same
            // pattern.
            switch (((PvTMeasurement)_theMeas).m_MeasMode)
            {
                case MeasMode.pvt:
                    _avgBurst.HelpContext = 11521; break;
                case MeasMode.vst:
                    _avgBurst.HelpContext = 15021; break;
            }

            _avgBurst.KeyState = SoftKeyStates.Enabled;
            _avgBurst.Name = "_avgBurst";
            _avgBurst.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.AvgBurst);
            _avgBurst.UserEnabled = false;
            _avgBurst.Visible = true;
            // Binds the key's number to Average Number and its on/off state to Average State. Each
            // as cast gives null if the entry has a different type.
            _avgBurst.SelectedDataParameter = _dataDictionary["Average Number"] as INumericParameter;
            _avgBurst.SelectedBooleanParameter = _dataDictionary["Average State"] as IBooleanParameter;
            _avgBurst.BinaryLeftText = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.On);
            _avgBurst.BinaryRightText = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Off);
            _avgBurst.BinaryVisible = true;
            _avgBurst.BinaryToggle = true;


            // _avgMode
            _avgMode.ButtonStyle = RotaryStyle.OffOn;
            _avgMode.Enabled = true;

            switch (((PvTMeasurement)_theMeas).m_MeasMode)
            {
                case MeasMode.pvt:
                    _avgMode.HelpContext = 11522; break;
                case MeasMode.vst:
                    _avgMode.HelpContext = 15022; break;
            }
            _avgMode.KeyState = SoftKeyStates.Enabled;
            _avgMode.Name = "_avgMode";
            _avgMode.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.AvgMode);
            _avgMode.UserEnabled = false;
            _avgMode.Visible = true;
            // The two rotary choices pair display text with ExpRepeat values. The rotary is then
            // bound to the Average Mode parameter.
            _avgMode.AddElement(ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Exp), ExpRepeatParameter.ExpRepeat.EXP);
            _avgMode.AddElement(ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Repeat), ExpRepeatParameter.ExpRepeat.REPEAT);
            _avgMode.SelectedEnumParameter = _dataDictionary["Average Mode"] as IEnumParameter;


            //_avgType
            _avgType.ButtonStyle = BranchStyle.VideoPower;

            switch (((PvTMeasurement)_theMeas).m_MeasMode)
            {
                case MeasMode.pvt:
                    _avgType.HelpContext = 11523; break;
                case MeasMode.vst:
                    _avgType.HelpContext = 15023; break;
            }
            _avgType.Enabled = true;
            _avgType.KeyState = SoftKeyStates.Enabled;
            _avgType.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.AvgType);
            // This starting text matches the Lin case of ChangeAvgType. SyncPanelToDataObjects
            // replaces it with the real setting when the panel becomes active.
            _avgType.SupplementalText = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.PwrAvg);
            _avgType.SupplementalText2 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Rms);
            _avgType.Name = "_avgType";
            _avgType.UserEnabled = false;
            _avgType.Visible = true;
            // Branches to AvgTypePanelInfo and passes the measurement as the first constructor
            // argument, the same convention this class's constructor relies on.
            _avgType.BranchContext = new SoftPanelActivationInfo(typeof(AvgTypePanelInfo), new object[] { _theMeas });

            //_measTime
            _measTime.ButtonStyle = ActiveFunctionStyle.Numeric;
            _measTime.Enabled = true;

            switch (((PvTMeasurement)_theMeas).m_MeasMode)
            {
                case MeasMode.pvt:
                    _measTime.HelpContext = 11528; break;
                case MeasMode.vst:
                    _measTime.HelpContext = 15028; break;
            }

            _measTime.KeyState = SoftKeyStates.Enabled;
            _measTime.Name = "_measTime";
            _measTime.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.MeasTime);
            _measTime.UserEnabled = false;
            _measTime.Visible = true;
            // Bound to the same PvT_CaptureNumFrames parameter that ChangeMeasTime gives the Slot
            // or Slots suffix.
            _measTime.SelectedDataParameter = _dataDictionary["PvT_CaptureNumFrames"] as IIntParameter;
            _measTime.BinaryVisible = true;
            _measTime.BinaryToggle = true;


            //_burstSync
            _burstSync.ButtonStyle = BranchStyle.BurstSync;

            switch (((PvTMeasurement)_theMeas).m_MeasMode)
            {
                case MeasMode.pvt:
                    _burstSync.HelpContext = 11524; break;
                case MeasMode.vst:
                    _burstSync.HelpContext = 15024; break;
            }

            _burstSync.Enabled = true;
            // Sets the starting enabled state: enabled unless the burst type is TwoReps or
            // BurstType cannot be bound.
            IEnumParameter burstType = DicUtil.SafeBind(_dataDictionary, "BurstType", typeof(IEnumParameter)) as IEnumParameter;
            if (burstType != null)
            {
                GsmBurstType val = (GsmBurstType)burstType.Value;
                if (val == GsmBurstType.TwoReps)
                    _burstSync.Enabled = false;

            }
            else
                _burstSync.Enabled = false;

            _burstSync.KeyState = SoftKeyStates.Enabled;
            _burstSync.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.BurstSync);
            _burstSync.Name = "_burstSync";
            _burstSync.UserEnabled = false;
            _burstSync.Visible = true;
            _burstSync.BranchContext = new SoftPanelActivationInfo(typeof(BurstSyncPanelInfo), new object[] { _theMeas });


            // add the softkeys
            Add(_avgBurst);
            Add(_avgMode);
            Add(_avgType);
            Add(_measTime);
            // Leaves an empty slot between the measurement-time key and the burst-sync key on page
            // one.
            AddBlankKey();
            Add(_burstSync);
            Title = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.MeasSetup);
            Name = "MeasSetupPanel";
            // Makes activation of this panel run OnActiveContext, and through it
            // SyncPanelToDataObjects.
            ActiveContext = OnActiveContext;
            // Sets the help context of the panel itself, separate from the per-key contexts above.
            switch (((PvTMeasurement)_theMeas).m_MeasMode)
            {
                case MeasMode.pvt:
                    HelpContext = 11508; break;
                case MeasMode.vst:
                    HelpContext = 15008; break;
            }
        }


        void InitializePanel2()
        {
            // Creates the page-two key objects before any of their properties are set, following
            // the same factory pattern as page one.
            _ifGain = (IAutoOneOfNSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_ifGain);
            _limitTest = (IRotarySoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_limitTest);
            _limitMask = (IRotarySoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_limitMask);
            // Only one of _timeslotLength and _advanced is created, depending on the mode, and the
            // other stays null. That is why later code tests the mode, or null, before touching
            // either of them.
            if (((PvTMeasurement)_theMeas).m_MeasMode == MeasMode.vst)
                _timeslotLength = (IBranchSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_timeslotLength);
            else if (((PvTMeasurement)_theMeas).m_MeasMode == MeasMode.pvt)
                _advanced = (IBranchSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_advanced);
            _measPreset = (IGreenSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_measPreset);

            // Placeholder readback text, replaced by ChangeIfGain with the result of
            // IfGainPanelInfo.GetReadback.
            _ifGain.Readback1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.LowGain);
            _ifGain.Enabled = true;

            switch (((PvTMeasurement)_theMeas).m_MeasMode)
            {
                case MeasMode.pvt:
                    _ifGain.HelpContext = 11525; break;
                case MeasMode.vst:
                    _ifGain.HelpContext = 15025; break;
            }

            _ifGain.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.IfGain);
            _ifGain.KeyState = SoftKeyStates.Enabled;
            _ifGain.Name = "_ifGain";
            _ifGain.UserEnabled = false;
            // Visibility follows IoUtils.IFGainIsAvailable, read once when the panel is built.
            _ifGain.Visible = IoUtils.IFGainIsAvailable;
            _ifGain.SelectedBooleanParameter = _dataDictionary["IFGainAuto"] as IBooleanParameter;
            // Unlike the other branches, this one passes the InitializeIfGainPanel callback as its
            // argument instead of the measurement. The sub-panel can then receive mode-specific
            // help contexts.
            _ifGain.BranchContext = new SoftPanelActivationInfo(typeof(IfGainPanelInfo), new object[] { new EventHandler(InitializeIfGainPanel) });


            _limitTest.ButtonStyle = RotaryStyle.OffOn;
            _limitTest.Enabled = true;

            switch (((PvTMeasurement)_theMeas).m_MeasMode)
            {
                case MeasMode.pvt:
                    _limitTest.HelpContext = 11529; break;
                case MeasMode.vst:
                    _limitTest.HelpContext = 15029; break;
            }

            _limitTest.KeyState = SoftKeyStates.Enabled;
            _limitTest.Name = "_limitTest";
            _limitTest.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.LimitTest);
            _limitTest.UserEnabled = false;
            _limitTest.Visible = true;
            // The on/off rotary is bound to the PvT_LimitTest boolean parameter.
            _limitTest.AddElement(ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.On), ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Off));
            _limitTest.SelectedBooleanParameter = _dataDictionary["PvT_LimitTest"] as IBooleanParameter;


            _limitMask.ButtonStyle = RotaryStyle.OffOn;
            _limitMask.Enabled = true;

            switch (((PvTMeasurement)_theMeas).m_MeasMode)
            {
                case MeasMode.pvt:
                    _limitMask.HelpContext = 11530; break;
                case MeasMode.vst:
                    _limitMask.HelpContext = 15030; break;
            }

            _limitMask.KeyState = SoftKeyStates.Enabled;
            _limitMask.Name = "_limitMask";
            _limitMask.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.LimitMask);
            _limitMask.UserEnabled = false;
            _limitMask.Visible = true;
            // Std and Custm pair with LimitMaskType.Standard and LimitMaskType.Custom, and the
            // rotary is bound to PvT_LimitMaskType.
            _limitMask.AddElement(ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Std), LimitMaskType.Standard);
            _limitMask.AddElement(ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Custm), LimitMaskType.Custom);
            _limitMask.SelectedEnumParameter = _dataDictionary["PvT_LimitMaskType"] as IEnumParameter;

            if (((PvTMeasurement)_theMeas).m_MeasMode == MeasMode.vst)
            {
                _timeslotLength.ButtonStyle = BranchStyle.TimeslotLength;

                // Only the vst case is present, because this block runs only in vst mode.
                switch (((PvTMeasurement)_theMeas).m_MeasMode)
                {
                    case MeasMode.vst:
                        _timeslotLength.HelpContext = 15031; break;
                }

                _timeslotLength.Enabled = true;
                _timeslotLength.KeyState = SoftKeyStates.Enabled;
                _timeslotLength.Name = "_timeslotLength";
                _timeslotLength.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Timeslot);
                _timeslotLength.LabelText2 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Length);
                _timeslotLength.UserEnabled = false;
                _timeslotLength.Visible = true;
                _timeslotLength.BranchContext = new SoftPanelActivationInfo(typeof(TimeslotPanelInfo), new object[] { _theMeas });
            }

            if (((PvTMeasurement)_theMeas).m_MeasMode == MeasMode.pvt)
            {
                _advanced.ButtonStyle = BranchStyle.Basic;
                _advanced.Enabled = true;
                _advanced.Enabled = true;
                _advanced.HelpContext = 11563;
                _advanced.KeyState = SoftKeyStates.Enabled;
                _advanced.Name = "_advanced";
                // This label is a fixed string, while the other labels come from resources.
                _advanced.LabelText1 = "Advanced";
                _advanced.UserEnabled = false;
                _advanced.Visible = true;
                _advanced.BranchContext = new SoftPanelActivationInfo(typeof(AdvancedPanelInfo), new object[] { _theMeas });
            }

            _measPreset.ButtonStyle = GreenButtonStyle.Normal;
            switch (((PvTMeasurement)_theMeas).m_MeasMode)
            {
                case MeasMode.pvt:
                    _measPreset.HelpContext = 11532; break;
                case MeasMode.vst:
                    _measPreset.HelpContext = 15032; break;
            }
            _measPreset.Visible = true;
            _measPreset.Enabled = true;
            _measPreset.KeyState = SoftKeyStates.Enabled;
            _measPreset.Name = "_measPreset";
            _measPreset.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.MeasPreset);
            _measPreset.UserEnabled = false;
            _measPreset.Visible = true;
            // Pressing the preset key calls OnMeasPresetClick, which presets _theMeas.
            _measPreset.Click = OnMeasPresetClick;
            // add the softkeys
            Add(_ifGain);
            Add(_limitTest);
            Add(_limitMask);

            // vst mode adds the timeslot key and then a blank slot, while pvt mode adds a blank
            // slot and then the advanced key. Either way, the preset key is added after those two
            // slots. In any other mode neither key is added.
            switch (((PvTMeasurement)_theMeas).m_MeasMode)
            {
                case MeasMode.vst:
                    Add(_timeslotLength);
                    AddBlankKey();
                    break;
                case MeasMode.pvt:
                    AddBlankKey();
                    Add(_advanced);
                    break;
            }

            Add(_measPreset);
        }

        /// <summary>
        /// Given to IfGainPanelInfo through BranchContext, and expected to be called with that
        /// panel as sender; any other sender is ignored. It sets mode-specific help contexts on the
        /// panel and its keys, and the high-gain and low-gain keys share one context.
        /// </summary>
        void InitializeIfGainPanel(object sender, EventArgs e)
        {
            IfGainPanelInfo ifGainPanel = sender as IfGainPanelInfo;

            if (ifGainPanel != null)
            {
                switch (((PvTMeasurement)_theMeas).m_MeasMode)
                {
                    case MeasMode.pvt:
                        ifGainPanel.HelpContext = 11525;
                        ifGainPanel.IfGainAuto.HelpContext = 11526;
                        ifGainPanel.HighGain.HelpContext = 11527;
                        ifGainPanel.LowGain.HelpContext = 11527;
                        break;
                    case MeasMode.vst:
                        ifGainPanel.HelpContext = 15025;
                        ifGainPanel.IfGainAuto.HelpContext = 15026;
                        ifGainPanel.HighGain.HelpContext = 15027;
                        ifGainPanel.LowGain.HelpContext = 15027;
                        break;
                }
            }
        }
        #endregion
        #region Members

        /// <summary>
        /// Set from constructorArgs[0]. Every mode test in this class casts it to PvTMeasurement.
        /// </summary>
        MeasurementBase _theMeas;    
        IActiveFunctionSoftKeyInfo _avgBurst;
        IRotarySoftKeyInfo _avgMode;
        IBranchSoftKeyInfo _avgType;
        IActiveFunctionSoftKeyInfo _measTime;
        IBranchSoftKeyInfo _burstSync;
        IAutoOneOfNSoftKeyInfo _ifGain;
        IRotarySoftKeyInfo _limitTest;
        IRotarySoftKeyInfo _limitMask;
        /// <summary>
        /// Created only in vst mode and null in pvt mode.
        /// </summary>
        IBranchSoftKeyInfo _timeslotLength;
        /// <summary>
        /// Created only in pvt mode and null in vst mode.
        /// </summary>
        IBranchSoftKeyInfo _advanced;
        IGreenSoftKeyInfo _measPreset;
        #endregion


    }
}
