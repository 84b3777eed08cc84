/*
 * Builds the Advanced soft-key panel for the power-versus-time measurement and keeps its keys in
 * step with parameters held in the data dictionary. The constructor stores the measurement and
 * calls InitializePanel, which creates and configures the keys and adds the custom-mask key only
 * in GsmPowerTime mode. ConnectEvents subscribes to AfterValueChanged on several named parameters,
 * and DisconnectEvents removes the same handlers under the same conditions. Each handler reads the
 * new value and queues a matching Change method onto the parent control's thread through
 * ControlsHelper.SafeBeginInvoke. When the panel's active context is raised,
 * SyncPanelToDataObjects passes the current parameter values through those same Change methods, so
 * key labels and enabled states reflect the dictionary.
 */
using System;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Data.Format;
using Agilent.SA.Data.MathUtils;
using Agilent.SA.Data;
using Agilent.SA.DisplayElements;
using Agilent.SA.InstInterfaces.Formats;
using Agilent.SA.InstInterfaces;
using Agilent.SA.PlatformDatabase;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.SA.Graph.DrawEngine;
using Keysight.NativeMemory.Arrays;
using Keysight.PhysicalType;
using Keysight.SA.Data;
using Agilent.Vsa.OOP;

namespace Agilent.SA.Measurements.PvT
{
    /// <summary>
    /// Soft panel holding seven key slots whose labels and enabled states follow PvT parameters in
    /// the data dictionary.
    /// </summary>
    public class AdvancedPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Measurement passed as the first constructor argument. Every mode check casts it to
        /// PvTMeasurement and reads m_MeasMode, so it must be a PvTMeasurement.
        /// </summary>
        private MeasurementBase _theMeas;
        private IBranchSoftKeyInfo _refPwrType;
        private IActiveFunctionSoftKeyInfo _refPwr;
        private IBranchSoftKeyInfo _timeslotLength;
        /// <summary>
        /// Created and configured only when the mode is GsmPowerTime, and null otherwise. Every
        /// place that touches it, directly or through a subscribed handler, repeats that same mode
        /// check.
        /// </summary>
        private IBranchSoftKeyInfo _applyCustomMask;
        /// <summary>
        /// Reference offset key. Its Enabled state follows the PvT_MaskRefPowerAuto flag through
        /// ChangeRefPwrAuto.
        /// </summary>
        private IActiveFunctionSoftKeyInfo _refOffset;
        public AdvancedPanelInfo(IDataDictionary dic, object[] args) : base(dic, args)
        {
            // Must be assigned before InitializePanel runs, because key setup branches on the
            // measurement's mode. An empty args array or a first element that is not a
            // MeasurementBase throws here.
            _theMeas = (MeasurementBase)args[0];
            InitializePanel();
        }

        /// <summary>
        /// Reads the current values of the reference power type, timeslot length, custom mask (GSM
        /// only), burst sync and average reference power calculation mode parameters. Each value
        /// goes to its Change method on the calling thread. A parameter that SafeBind does not
        /// return as an IEnumParameter is skipped. Each value is cast straight to its enum type;
        /// for example, a burst sync value of BurstTimeSlot ends with the timeslot key enabled.
        /// </summary>
        private void SyncPanelToDataObjects()
        {
            if (_dataDictionary != null)
            {
                //We need to make sure the Active functions are synced up.
                IEnumParameter refPwr = DicUtil.SafeBind(_dataDictionary, "PvT_MaskRefPowerType", typeof(IEnumParameter)) as IEnumParameter;
                if (refPwr != null)
                {
                    GsmMaskRefPowerType val = (GsmMaskRefPowerType)refPwr.Value;
                    ChangeRefPwrType(val);
                }

                IEnumParameter timeslotPwr = DicUtil.SafeBind(_dataDictionary, "PvT_TimeSlotLength", typeof(IEnumParameter)) as IEnumParameter;
                if (timeslotPwr != null)
                {
                    GsmTimeSlotLength val = (GsmTimeSlotLength)timeslotPwr.Value;
                    ChangeTimeslotLength(val);
                }

                // Same mode condition as in InitializePanel, so ChangeApplyCustomMask is only
                // reached when _applyCustomMask exists.
                if (((PvTMeasurement)_theMeas).m_MeasMode == MeasMode.GsmPowerTime)
                {
                    IEnumParameter customMask = DicUtil.SafeBind(_dataDictionary, "PvT_ApplyCustomMask", typeof(IEnumParameter)) as IEnumParameter;
                    if (customMask != null)
                    {
                        GsmPvtCustomMaskType val = (GsmPvtCustomMaskType)customMask.Value;
                        ChangeApplyCustomMask(val);
                    }
                }

                IEnumParameter burstSync = DicUtil.SafeBind(_dataDictionary, "Burst Sync", typeof(IEnumParameter)) as IEnumParameter;
                if (burstSync != null)
                {
                    GsmBurstSyncType val = (GsmBurstSyncType)burstSync.Value;
                    ChangeBurstSync(val);
                }


                // The value is read and passed on, but ChangeGsmPvtAvgType leaves every key
                // unchanged.
                IEnumParameter avgPwr = DicUtil.SafeBind(_dataDictionary, "GsmPvtAvgRefPowerCalcMode", typeof(IEnumParameter)) as IEnumParameter;
                if (avgPwr != null)
                {
                    GsmPvtAvgRefPowerCalcMode val = (GsmPvtAvgRefPowerCalcMode)avgPwr.Value;
                    ChangeGsmPvtAvgType(val);
                }
            }
        }

        /// <summary>
        /// Assigned to ActiveContext at the end of InitializePanel. It refreshes key texts and
        /// enabled states from the dictionary through SyncPanelToDataObjects.
        /// </summary>
        private void OnActiveContext(object sender, EventArgs e)
        {
            SyncPanelToDataObjects();
        }

        private void InitializePanel()
        {
            // Each factory call receives the still-null field and returns the key object, which is
            // cast to its interface. All keys are created before any property below is set.
            _refPwrType = (IBranchSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_refPwrType);
            _refPwr = (IActiveFunctionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_refPwr);
            _timeslotLength = (IBranchSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_timeslotLength);
            _refOffset = (IActiveFunctionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_refOffset);
            if (((PvTMeasurement)_theMeas).m_MeasMode == MeasMode.GsmPowerTime)
            {
                //only on GSM do we have an apply custom mask
                _applyCustomMask = (IBranchSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_applyCustomMask);
            }

            //Ref Power Type
            _refPwrType.ButtonStyle = BranchStyle.ActiveFunction;   //2 Lines
            _refPwrType.Enabled = true;
            _refPwrType.HelpContext = 11564;
            _refPwrType.KeyState = SoftKeyStates.Off;
            _refPwrType.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.RefPwrType);
            _refPwrType.Name = "_refPwrType";
            _refPwrType.UserEnabled = false;
            _refPwrType.Visible = true;
            // Selecting this key branches to RefPwrTypePanelInfo, built with the same measurement.
            // The supplemental text shown on this key comes from PvT_MaskRefPowerType through
            // ChangeRefPwrType.
            _refPwrType.BranchContext = new SoftPanelActivationInfo(typeof(RefPwrTypePanelInfo), _theMeas);

            _refPwr.ButtonStyle = ActiveFunctionStyle.NumericAuto; //2 Lines
            _refPwr.Enabled = true;
            _refPwr.HelpContext = 11565;
            _refPwr.KeyState = SoftKeyStates.Off;
            _refPwr.Name = "_refPwr";
            _refPwr.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.RefPower);
            _refPwr.UserEnabled = false;
            _refPwr.Visible = true;
            // The numeric value and the auto flag are bound to two separate parameters. Each as
            // cast yields null if the entry does not implement the expected interface.
            _refPwr.SelectedDataParameter = _dataDictionary["PvT_MaskRefPower"] as INumericParameter;
            _refPwr.SelectedBooleanParameter = _dataDictionary["PvT_MaskRefPowerAuto"] as IBooleanParameter;
            // The binary toggle shows Auto on the left and Man on the right, next to the numeric
            // value.
            _refPwr.BinaryLeftText = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Auto);
            _refPwr.BinaryRightText = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Man);
            _refPwr.BinaryVisible = true;
            _refPwr.BinaryToggle = true;


            //Timeslot length / useful Length
            _timeslotLength.ButtonStyle = BranchStyle.BinaryCenter;   //2 Lines
            // Help context depends on mode. Any mode other than EdgePowerTime or GsmPowerTime
            // leaves HelpContext as the factory set it.
            switch (((PvTMeasurement)_theMeas).m_MeasMode)
            {
                case MeasMode.EdgePowerTime :
                    _timeslotLength.HelpContext = 15031;
                    break;
                case MeasMode.GsmPowerTime :
                    _timeslotLength.HelpContext = 11531;
                    break;
            }
            _timeslotLength.Enabled = true;
            _timeslotLength.KeyState = SoftKeyStates.Off;
            _timeslotLength.Name = "_timeslotLength";
            _timeslotLength.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Timeslot);
            _timeslotLength.LabelText2 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Length);
            _timeslotLength.UserEnabled = false;
            _timeslotLength.Visible = true;
            // Enabled here, but ChangeBurstSync later disables it for every burst sync type except
            // BurstTimeSlot.
            _timeslotLength.BranchContext = new SoftPanelActivationInfo(typeof(TimeslotPanelInfo), _theMeas);


            //Apply Custom Mask (GSM only)
            if (((PvTMeasurement)_theMeas).m_MeasMode == MeasMode.GsmPowerTime)
            {
                _applyCustomMask.ButtonStyle = BranchStyle.BinaryCenter;   //2 Lines
                _applyCustomMask.HelpContext = 0;
                _applyCustomMask.Enabled = true;
                _applyCustomMask.KeyState = SoftKeyStates.Off;
                _applyCustomMask.Name = "_applyCustomMask";
                _applyCustomMask.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.ApplyCustom);
                _applyCustomMask.LabelText2 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Mask);
                _applyCustomMask.UserEnabled = false;
                _applyCustomMask.Visible = true;
                // Branches to CustomMaskPanelInfo, built with the same measurement. The key's
                // supplemental text is the GUI short name set by ChangeApplyCustomMask.
                _applyCustomMask.BranchContext = new SoftPanelActivationInfo(typeof(CustomMaskPanelInfo), _theMeas);
            }

            //Power Offset
            _refOffset.ButtonStyle = ActiveFunctionStyle.NumericEdit; //2 Lines
            // Plain numeric edit bound to PvT_MaskRefOffset. The Enabled value set here is
            // replaced by ChangeRefPwrAuto once the auto flag changes.
            _refOffset.Enabled = true;
            _refOffset.HelpContext = 11566;
            _refOffset.KeyState = SoftKeyStates.Off;
            _refOffset.Name = "_refOffset";
            _refOffset.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.RefPwrOffset);
            _refOffset.UserEnabled = false;
            _refOffset.Visible = true;
            _refOffset.SelectedDataParameter = _dataDictionary["PvT_MaskRefOffset"] as INumericParameter;


            // Keys are added in slot order: reference power type, reference power, offset,
            // timeslot length, then the custom-mask key or a blank, then two blanks. Both modes
            // therefore fill seven slots, and later keys keep their positions.
            Add(_refPwrType);
            Add(_refPwr);
            Add(_refOffset);
            Add(_timeslotLength);
            if (((PvTMeasurement)_theMeas).m_MeasMode == MeasMode.GsmPowerTime)
            {
                Add(_applyCustomMask);
            }
            else
            {
                AddBlankKey();
            }
            AddBlankKey();
            AddBlankKey();
            
            Title = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Advanced);
            Name = "AdvancedPanel";
            HelpContext = 11563;
            // Hooks activation to OnActiveContext so SyncPanelToDataObjects runs when the panel
            // becomes the active context.
            ActiveContext = new EventHandler(OnActiveContext);
        } //InitializePanel

        /// <summary>
        /// Subscribes to AfterValueChanged on the dictionary parameters whose values drive key text
        /// or state, after the base subscriptions are made. A parameter that does not bind is
        /// simply not watched, and its handler never runs.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            if (_dataDictionary != null)
            {
                //First hook up to the objects
                IBooleanParameter refOffsetEnable = DicUtil.SafeBind(_dataDictionary, "PvT_MaskRefPowerAuto", typeof(IBooleanParameter)) as IBooleanParameter;
                if (refOffsetEnable != null)
                {
                    refOffsetEnable.AfterValueChanged += OnRefPwrAutoChanged;
                }

                IEnumParameter refOffsetType = DicUtil.SafeBind(_dataDictionary, "PvT_MaskRefPowerType", typeof(IEnumParameter)) as IEnumParameter;
                if (refOffsetType != null)
                {
                    refOffsetType.AfterValueChanged += OnRefPwrTypeChanged;
                }

                IEnumParameter timeslotLength = DicUtil.SafeBind(_dataDictionary, "PvT_TimeSlotLength", typeof(IEnumParameter)) as IEnumParameter;
                if (timeslotLength != null)
                {
                    timeslotLength.AfterValueChanged += OnTimeslotLengthChanged;
                }

                // The custom-mask handler is attached only in GsmPowerTime mode, which is the mode
                // in which _applyCustomMask is created.
                if (((PvTMeasurement)_theMeas).m_MeasMode == MeasMode.GsmPowerTime)
                {
                    IEnumParameter customMask = DicUtil.SafeBind(_dataDictionary, "PvT_ApplyCustomMask", typeof(IEnumParameter)) as IEnumParameter;
                    if (customMask != null)
                    {
                        customMask.AfterValueChanged += OnApplyCustomMaskChanged;
                    }
                }

                IEnumParameter burstSync = DicUtil.SafeBind(_dataDictionary, "Burst Sync", typeof(IEnumParameter)) as IEnumParameter;
                if (burstSync != null)
                {
                    burstSync.AfterValueChanged += OnBurstSyncChanged;
                }

            }
        } //ConnectEvents

        /// <summary>
        /// Mirrors ConnectEvents with the same names, types and mode condition, so each handler
        /// added there is removed here.
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            if (_dataDictionary != null)
            {
                IBooleanParameter refOffsetEnable = DicUtil.SafeBind(_dataDictionary, "PvT_MaskRefPowerAuto", typeof(IBooleanParameter)) as IBooleanParameter;
                if (refOffsetEnable != null)
                {
                    refOffsetEnable.AfterValueChanged -= OnRefPwrAutoChanged;
                }

                IEnumParameter refOffsetType = DicUtil.SafeBind(_dataDictionary, "PvT_MaskRefPowerType", typeof(IEnumParameter)) as IEnumParameter;
                if (refOffsetType != null)
                {
                    refOffsetType.AfterValueChanged -= OnRefPwrTypeChanged;
                }

                IEnumParameter timeslotLength = DicUtil.SafeBind(_dataDictionary, "PvT_TimeSlotLength", typeof(IEnumParameter)) as IEnumParameter;
                if (timeslotLength != null)
                {
                    timeslotLength.AfterValueChanged -= OnTimeslotLengthChanged;
                }

                if (((PvTMeasurement)_theMeas).m_MeasMode == MeasMode.GsmPowerTime)
                {
                    IEnumParameter customMask = DicUtil.SafeBind(_dataDictionary, "PvT_ApplyCustomMask", typeof(IEnumParameter)) as IEnumParameter;
                    if (customMask != null)
                    {
                        customMask.AfterValueChanged -= OnApplyCustomMaskChanged;
                    }
                }

                IEnumParameter burstSync = DicUtil.SafeBind(_dataDictionary, "Burst Sync", typeof(IEnumParameter)) as IEnumParameter;
                if (burstSync != null)
                {
                    burstSync.AfterValueChanged -= OnBurstSyncChanged;
                }

            }
        } //DisconnectEvents

        #region Panel Keypress Handling
        delegate void eventDelegate();
        private void OnClick(object sender, EventArgs e)
        {
            Previous();
        }

        #endregion

        #region Ref Power Auto
        delegate void refPwrAutoDelegate(bool val);
        /// <summary>
        /// Reads the flag on the thread raising the event and captures it in val. The queued update
        /// therefore uses the value from the time of the event instead of reading it again. The
        /// update itself runs on ParentControl's thread. This handler is only attached after a
        /// successful bind, so refAuto is expected to be non-null here.
        /// </summary>
        private void OnRefPwrAutoChanged(object sender, EventArgs e)
        {
            IBooleanParameter refAuto = DicUtil.SafeBind(_dataDictionary, "PvT_MaskRefPowerAuto", typeof(IBooleanParameter)) as IBooleanParameter;
            bool val = refAuto.Value;

            ControlsHelper.SafeBeginInvoke(ParentControl, (MethodInvoker) delegate ()
            {
                ChangeRefPwrAuto(val);
            });

        }

        /// <summary>
        /// True enables the offset key and false disables it. For example, switching reference
        /// power to Man greys out Ref Pwr Offset.
        /// </summary>
        private void ChangeRefPwrAuto(bool val)
        {
            if (val)
            {
                _refOffset.Enabled = true;  //auto so refOffset is enabled
            }
            else
            {
                _refOffset.Enabled = false; //manual so refOffset is disabled
            }
        }
        #endregion

        #region RefPwr Type
        delegate void refPwrTypeDelegate(GsmMaskRefPowerType val);
        /// <summary>
        /// Same pattern as OnRefPwrAutoChanged: the value is read here and the label update is
        /// queued onto ParentControl's thread.
        /// </summary>
        private void OnRefPwrTypeChanged(object sender, EventArgs e)
        {
            IEnumParameter refPwr = DicUtil.SafeBind(_dataDictionary, "PvT_MaskRefPowerType", typeof(IEnumParameter)) as IEnumParameter;
            GsmMaskRefPowerType val = (GsmMaskRefPowerType)refPwr.Value;

            ControlsHelper.SafeBeginInvoke(ParentControl, (MethodInvoker) delegate ()
            {
                ChangeRefPwrType(val);
            });

        }

        /// <summary>
        /// Maps each of the four listed types to its label. Any other value leaves the previous
        /// supplemental text in place.
        /// </summary>
        private void ChangeRefPwrType(GsmMaskRefPowerType val)
        {
            switch (val)
            {
                case GsmMaskRefPowerType.Midamble:
                    _refPwrType.SupplementalText = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Midamble);
                    break;

                case GsmMaskRefPowerType.UsefulPart:
                    _refPwrType.SupplementalText = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.UsefulPart);
                    break;

                case GsmMaskRefPowerType.Estimated:
                    _refPwrType.SupplementalText = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Estimated);
                    break;
                case GsmMaskRefPowerType.Tailbits:
                    _refPwrType.SupplementalText = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Tailbits);
                    break;
                default:
                    break;
            }
        }
        #endregion

        #region TimeslotLength
        delegate void timeslotLengthDelegate(GsmTimeSlotLength val);
        /// <summary>
        /// Same capture-then-queue pattern, for the timeslot length parameter.
        /// </summary>
        private void OnTimeslotLengthChanged(object sender, EventArgs e)
        {
            IEnumParameter slotLen = DicUtil.SafeBind(_dataDictionary, "PvT_TimeSlotLength", typeof(IEnumParameter)) as IEnumParameter;
            GsmTimeSlotLength val = (GsmTimeSlotLength)slotLen.Value;

            ControlsHelper.SafeBeginInvoke(ParentControl, (MethodInvoker) delegate ()
            {
                ChangeTimeslotLength(val);
            });

        }

        /// <summary>
        /// Only UnevenSymbols shows the not-even label. Every other value shows the even label.
        /// </summary>
        private void ChangeTimeslotLength(GsmTimeSlotLength val)
        {
            switch (val)
            {
                case GsmTimeSlotLength.UnevenSymbols:
                    _timeslotLength.SupplementalText = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.SymbNotEven);
                    break;
                default:
                    _timeslotLength.SupplementalText = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.SymbEven);
                    break;
            }
        }

        #endregion

        #region Apply Custom Mask
        /// <summary>
        /// Only attached in GsmPowerTime mode, so the queued ChangeApplyCustomMask always finds
        /// _applyCustomMask created.
        /// </summary>
        private void OnApplyCustomMaskChanged(object sender, EventArgs e)
        {
            IEnumParameter applyCustomMask = DicUtil.SafeBind(_dataDictionary, "PvT_ApplyCustomMask", typeof(IEnumParameter)) as IEnumParameter;
            GsmPvtCustomMaskType val = (GsmPvtCustomMaskType)applyCustomMask.Value;

            ControlsHelper.SafeBeginInvoke(ParentControl, (MethodInvoker) delegate ()
            {
                ChangeApplyCustomMask(val);
            });

        }

        /// <summary>
        /// Uses the enum value's GUI short name as the supplemental text, with null as the second
        /// argument.
        /// </summary>
        private void ChangeApplyCustomMask(GsmPvtCustomMaskType val)
        {
            _applyCustomMask.SupplementalText = EnumUtils.GetGuiShortName(val, null);
        }
        #endregion

        #region Burst Sync
        /// <summary>
        /// Same capture-then-queue pattern. The local named andMode holds the Burst Sync parameter.
        /// </summary>
        private void OnBurstSyncChanged(object sender, EventArgs e)
        {
            IEnumParameter andMode = DicUtil.SafeBind(_dataDictionary, "Burst Sync", typeof(IEnumParameter)) as IEnumParameter;
            GsmBurstSyncType val = (GsmBurstSyncType)andMode.Value;

            ControlsHelper.SafeBeginInvoke(ParentControl, (MethodInvoker) delegate ()
            {
                ChangeBurstSync(val);
            });
        }

        /// <summary>
        /// Only BurstTimeSlot enables the timeslot length key; BurstMidamble and any other sync
        /// type disable it. For example, switching Burst Sync from BurstTimeSlot to BurstMidamble
        /// greys out the key that InitializePanel enabled.
        /// </summary>
        private void ChangeBurstSync(GsmBurstSyncType val)
        {
            switch (val)
            {
                case GsmBurstSyncType.BurstMidamble:
                    {
                        //8952 TimeSlotLength supported on PVT only.
                        if (_timeslotLength != null)
                            _timeslotLength.Enabled = false;
                        break;
                    }
                
                case GsmBurstSyncType.BurstTimeSlot:
                    {
                        //8952 TimeSlotLength supported on PVT only.
                        if (_timeslotLength != null)
                            _timeslotLength.Enabled = true;
                        break;
                    }
                default:
                    {
                        //8952 TimeSlotLength supported on PVT only.
                        if (_timeslotLength != null)
                            _timeslotLength.Enabled = false;
                        break;
                    }
            }
        }
        #endregion

        #region GsmPvtAvgType

        /// <summary>
        /// Only SyncPanelToDataObjects calls this, and ConnectEvents attaches no handler for this
        /// parameter.
        /// </summary>
        private void ChangeGsmPvtAvgType(GsmPvtAvgRefPowerCalcMode val)
        {
            //We do nothing and let this get thrown away.
        }
        #endregion

    }
}
