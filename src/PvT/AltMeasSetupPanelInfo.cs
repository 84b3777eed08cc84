/*
 * Builds the PvT measurement setup softkey panel. It binds data dictionary parameters for
 * averaging, capture length, burst sync and width, and power and time reference, then creates keys
 * that either edit those parameters directly or branch to sub-panels. Value-change handlers turn
 * enum values into readback text on the branch keys, and ActiveContext reruns them when the panel
 * becomes active. The reference parameters come from arrays indexed by the radio device, so a
 * device change runs DoUpdateBoundData to rebind them, move their handlers and refresh the
 * readbacks.
 */
using System;
using System.Resources;

using Agilent.TMFramework.MeasPresentation;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;
using Agilent.SA.Attributes;
using Agilent.SA.PlatformDatabase;
using Agilent.SA.GpsaEngine;
using Agilent.SA.GpsaTypes;
using Agilent.SA.Utils;



namespace Agilent.SA.Measurements.PvT
{
    /// <summary>
    /// Keys are held as fields so the change handlers can update their readbacks after
    /// construction.
    /// </summary>
    internal class AltMeasSetupPanelInfo : SoftPanelInfo
    {
        #region Data members
        private IActiveFunctionSoftKeyInfo m_AvgHold_Num_Btn;
        private IRotarySoftKeyInfo m_AvgMode_Btn;
        private IOneOfNBranchSoftKeyInfo m_AvgType_Btn;
        private IActiveFunctionSoftKeyInfo m_CaptureNumFrames_Btn;
        private IOneOfNBranchSoftKeyInfo m_BurstSync_Btn;
        private IActiveFunctionSoftKeyInfo m_BurstWidth_Btn;
        private IBranchSoftKeyInfo m_RegionLimits_Btn;
        private IOneOfNBranchSoftKeyInfo m_PowerRef_Btn;
        private IOneOfNBranchSoftKeyInfo m_TimeRef_Btn;
        private IGreenSoftKeyInfo m_MeasPreset_Btn;
        private IBranchSoftKeyInfo m_Advanced_Btn;

        /// <summary>
        /// The as casts in InitParams leave a field null when the bound object is not of the
        /// requested interface; AddKeys checks each one before attaching it to its key.
        /// </summary>
        private IBooleanParameter m_AvgOnOff;
        private IIntParameter m_AvgNum;
        private IExpRepeatParameter m_AvgMode;
        private IEnumParameter m_AvgType;
        private IIntParameter m_CaptureNumFrames;
        private IEnumParameter m_BurstSync;
        private IIntParameter m_BurstWidthInSymbol;
        /// <summary>
        /// Decides which element of the reference arrays is used; each change of its value runs
        /// DoUpdateBoundData.
        /// </summary>
        private IEnumParameter<RadioDevice> m_RadioDevice;

        /// <summary>
        /// Taken from the per-device arrays by BindRefParams and replaced on every radio device
        /// change, so their handlers must be detached before replacement and attached to the new
        /// objects afterwards.
        /// </summary>
        private IEnumParameter m_PowerRef;
        private IEnumParameter m_TimeRef;

        /// <summary>
        /// Passed on to the average type and burst sync sub-panels, and used to read the
        /// measurement mode and to run the preset.
        /// </summary>
        private PvTMeasurement _theMeas;
        #endregion

        public AltMeasSetupPanelInfo(IDataDictionary data, PvTMeasurement meas) :
            base(data, data, meas)
        {
            _theMeas = meas;
            //
            // Required for initialization
            // Initialize soft keys
            //
            InitParams();
            // InitParams must run before AddKeys, because AddKeys attaches the bound parameters to
            // the keys and skips any that are still null.
            AddKeys();
            // Runs every readback handler when the panel becomes active so the branch keys show
            // the current parameter values.
            ActiveContext = delegate
            {
                OnPowerRefValueChanged(this, EventArgs.Empty);
                OnTimeRefValueChanged(this, EventArgs.Empty);
                OnBurstSyncValueChanged(this, EventArgs.Empty);
                OnAvgTypeValueChanged(this, EventArgs.Empty);
            };
        }


        /// <summary>
        /// The radio device subscription and the reference handlers hooked on a device change are
        /// detached here. The handlers registered through AddEventInfo are left to the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Unhooks the radio device handler first, then the reference handlers from
                // whichever array elements are bound at this moment.
                BindParams(false);
                HookRefParams(false);
            }
            base.Dispose(disposing);
        }


        void BindParams(bool bind)
        {
            // Delegates built from the same method on the same instance compare equal, so the -=
            // in the unbind branch removes the handler added by the bind branch.
            EventHandler valueChanged = DoUpdateBoundData;
            if (bind)
            {
                // radio device
                m_RadioDevice = DicUtil.SafeBind(_dataDictionary, "Radio Device", typeof(IEnumParameter<RadioDevice>)) as IEnumParameter<RadioDevice>;
                // No null check here, and BindRefParams reads m_RadioDevice.Value right after, so
                // this binding must succeed for initialization to complete.
                m_RadioDevice.AfterValueChanged += valueChanged;
            }
            else
            {
                // Unbinding tolerates a field that was never bound, which lets Dispose call this
                // unconditionally.
                if (m_RadioDevice != null)
                {
                    m_RadioDevice.AfterValueChanged -= valueChanged;
                }
            }
        }

        void InitParams()
        {
            ///////////////////  Measurement setup commonly used  /////////////////////////////

            // Average to hold on/off
            m_AvgOnOff = DicUtil.SafeBind(_dataDictionary, "Average State", typeof(IBooleanParameter)) as IBooleanParameter;
            // average n
            m_AvgNum = DicUtil.SafeBind(_dataDictionary, "Average Number", typeof(IIntParameter)) as IIntParameter;
            // average mode, exp/repeat
            m_AvgMode = DicUtil.SafeBind(_dataDictionary, "Average Mode", typeof(IExpRepeatParameter)) as IExpRepeatParameter;

            // average type
            m_AvgType = DicUtil.SafeBind(_dataDictionary, "Average Type PvT", typeof(IEnumParameter)) as IEnumParameter;

            // Capture num frames
            m_CaptureNumFrames = DicUtil.SafeBind(_dataDictionary, "PvT_CaptureNumFrames", typeof(IIntParameter)) as IIntParameter;

            // Burst Sync
            m_BurstSync = DicUtil.SafeBind(_dataDictionary, "PvT_BurstSync", typeof(IEnumParameter)) as IEnumParameter;

            // Burst Width in Symbol
            m_BurstWidthInSymbol = DicUtil.SafeBind(_dataDictionary, "PvT_BurstWidthInSymbol", typeof(IIntParameter)) as IIntParameter;
            /////////////////////////////////////////////////////////////////////////////

            // radio device
            BindParams(true);

            // Must follow BindParams(true), because the reference parameters are chosen by
            // m_RadioDevice.Value.
            BindRefParams();

            // These handlers are registered through AddEventInfo, which leaves their removal to
            // the base class; after a device change the reference handlers are attached to the new
            // elements through HookRefParams instead.
            if (null != m_AvgType)
            {
                AddEventInfo(m_AvgType, OnAvgTypeValueChanged, "AfterValueChanged", true);
            }
            if (null != m_BurstSync)
            {
                AddEventInfo(m_BurstSync, OnBurstSyncValueChanged, "AfterValueChanged", true);
            }
            if (null != m_PowerRef)
            {
                AddEventInfo(m_PowerRef, OnPowerRefValueChanged, "AfterValueChanged", true);
            }
            if (null != m_TimeRef)
            {
                AddEventInfo(m_TimeRef, OnTimeRefValueChanged, "AfterValueChanged", true);
            }
        }

        void AddKeys()
        {
            Title = "Meas Setup";
            HelpContext = (int)HelpTopics.meapvt_MeasSetup;

            // Avg/hold num
            m_AvgHold_Num_Btn = SoftKeyInfoFactory.CreateInstance(m_AvgHold_Num_Btn);
            m_AvgHold_Num_Btn.Name = "m_AvgHold_Num_Btn";
            m_AvgHold_Num_Btn.ButtonStyle = ActiveFunctionStyle.AF_AVG_HOLD_NUM;
            m_AvgHold_Num_Btn.LabelText1 = "Avg/Hold Num";
            m_AvgHold_Num_Btn.BinaryLeftText = "On";
            m_AvgHold_Num_Btn.BinaryRightText = "Off";
            m_AvgHold_Num_Btn.HelpContext = (int)HelpTopics.mea_Average_Hold_Num;
            // The key combines an on/off switch from m_AvgOnOff with the count from m_AvgNum;
            // either part is left unset when its parameter failed to bind.
            if (m_AvgOnOff != null)
            {
                m_AvgHold_Num_Btn.SelectedBooleanParameter = m_AvgOnOff;
            }
            if (m_AvgNum != null)
            {
                m_AvgHold_Num_Btn.SelectedDataParameter = m_AvgNum;
            }
            Add(m_AvgHold_Num_Btn);

            // Avg Mode
            m_AvgMode_Btn = SoftKeyInfoFactory.CreateInstance(m_AvgMode_Btn);
            m_AvgMode_Btn.Name = "m_AvgModebtn";
            m_AvgMode_Btn.ButtonStyle = RotaryStyle.RND_Normal;
            m_AvgMode_Btn.LabelText1 = "Avg Mode";
            m_AvgMode_Btn.HelpContext = (int)HelpTopics.mea_Average_Mode;
            // The two elements map directly to the exponential and repeat values of the ExpRepeat
            // parameter bound below.
            m_AvgMode_Btn.AddElement("Exp", ExpRepeatParameter.ExpRepeat.Exponential);
            m_AvgMode_Btn.AddElement("Repeat", ExpRepeatParameter.ExpRepeat.Repeat);
            if (m_AvgMode != null)
            {
                m_AvgMode_Btn.SelectedEnumParameter = m_AvgMode;
            }
            Add(m_AvgMode_Btn);

            // Avg Type
            m_AvgType_Btn = SoftKeyInfoFactory.CreateInstance(m_AvgType_Btn);
            m_AvgType_Btn.Name = "m_AvgType_Btn";
            m_AvgType_Btn.ButtonStyle = OneOfNBranchStyle.OB_VALUE;
            m_AvgType_Btn.LabelText1 = "Avg Type";
            // Readbacks start empty and are filled by OnAvgTypeValueChanged when the panel becomes
            // active or the type changes.
            m_AvgType_Btn.Readback1 = "";
            m_AvgType_Btn.Readback2 = "";
            m_AvgType_Btn.HelpContext = (int)HelpTopics.mea_Average_Type;
            // The measurement is passed as activation argument; AvgTypePanelInfo reads it from
            // args[0] to pick help topics by measurement mode.
            m_AvgType_Btn.BranchContext = new SoftPanelActivationInfo(typeof(AltAvgTypePanelInfo), _theMeas);
            Add(m_AvgType_Btn);

            // Capture num frames
            m_CaptureNumFrames_Btn = SoftKeyInfoFactory.CreateInstance(m_CaptureNumFrames_Btn);
            m_CaptureNumFrames_Btn.Name = "m_CaptureNumFrames_Btn";
            m_CaptureNumFrames_Btn.ButtonStyle = ActiveFunctionStyle.AF_NORMAL;
            m_CaptureNumFrames_Btn.LabelText1 = "Capture Length";
            m_CaptureNumFrames_Btn.HelpContext = (int)HelpTopics.meapvt_CaptureLength;
            if (m_CaptureNumFrames != null)
            {
                m_CaptureNumFrames_Btn.SelectedDataParameter = m_CaptureNumFrames;
            }
            Add(m_CaptureNumFrames_Btn);

            // Burst sync
            m_BurstSync_Btn = SoftKeyInfoFactory.CreateInstance(m_BurstSync_Btn);
            m_BurstSync_Btn.Name = "m_BurstSync_Btn";
            m_BurstSync_Btn.ButtonStyle = OneOfNBranchStyle.OB_NORMAL;
            m_BurstSync_Btn.LabelText1 = "Burst Sync";
            m_BurstSync_Btn.Readback1 = "";
            m_BurstSync_Btn.HelpContext = (int)HelpTopics.mea_Burst_Sync;
            // The measurement is passed along as the activation argument for the burst sync
            // sub-panel as well.
            m_BurstSync_Btn.BranchContext = new SoftPanelActivationInfo(typeof(AltBurstSyncPanelInfo), _theMeas);
            Add(m_BurstSync_Btn);

            // Burst width
            m_BurstWidth_Btn = SoftKeyInfoFactory.CreateInstance(m_BurstWidth_Btn);
            m_BurstWidth_Btn.Name = "m_BurstWidth_Btn";
            m_BurstWidth_Btn.ButtonStyle = ActiveFunctionStyle.AF_NORMAL;
            m_BurstWidth_Btn.LabelText1 = "Burst Width";
            m_BurstWidth_Btn.HelpContext = (int)HelpTopics.meapvt_BurstWidth;
            if (m_BurstWidthInSymbol != null)
            {
                m_BurstWidth_Btn.SelectedDataParameter = m_BurstWidthInSymbol;
            }
            // Burst width is hidden only in continuous mode; when _theMeas is null the key stays
            // visible.
            if (_theMeas != null && _theMeas.m_MeasMode == MeasMode.Continuous)
            {
                m_BurstWidth_Btn.Visible = false;
            }
            Add(m_BurstWidth_Btn);

            // Region/Limts
            m_RegionLimits_Btn = SoftKeyInfoFactory.CreateInstance(m_RegionLimits_Btn);
            m_RegionLimits_Btn.Name = "m_RegionLimits_Btn";
            m_RegionLimits_Btn.ButtonStyle = BranchStyle.SK_NORMAL;
            m_RegionLimits_Btn.LabelText1 = "Region/Limits";
            // Region limits, power reference, time reference and advanced sub-panels are opened
            // without extra activation arguments.
            m_RegionLimits_Btn.BranchContext = new SoftPanelActivationInfo(typeof(RegionLimitsPanelInfo));
            m_RegionLimits_Btn.HelpContext = (int)HelpTopics.mea_Region_Limit;
            Add(m_RegionLimits_Btn);


            // Power reference
            m_PowerRef_Btn = SoftKeyInfoFactory.CreateInstance(m_PowerRef_Btn);
            m_PowerRef_Btn.Name = "m_PowerRef_Btn";
            m_PowerRef_Btn.ButtonStyle = OneOfNBranchStyle.OB_LONG_VALUE;
            m_PowerRef_Btn.LabelText1 = "Power";
            m_PowerRef_Btn.LabelText2 = "Reference";
            m_PowerRef_Btn.Readback1 = "";
            m_PowerRef_Btn.HelpContext = (int)HelpTopics.mea_Power_Ref;
            m_PowerRef_Btn.BranchContext = new SoftPanelActivationInfo(typeof(PowerRefPanelInfo));
            Add(m_PowerRef_Btn);

            // Time reference
            m_TimeRef_Btn = SoftKeyInfoFactory.CreateInstance(m_TimeRef_Btn);
            m_TimeRef_Btn.Name = "m_TimeRef_Btn";
            m_TimeRef_Btn.ButtonStyle = OneOfNBranchStyle.OB_LONG_VALUE;
            m_TimeRef_Btn.LabelText1 = "Time";
            m_TimeRef_Btn.LabelText2 = "Reference";
            // Shows Burst Rising until OnTimeRefValueChanged replaces it with text for the bound
            // value.
            m_TimeRef_Btn.Readback1 = "Burst Rising";
            m_TimeRef_Btn.HelpContext = (int)HelpTopics.mea_Time_Ref;
            m_TimeRef_Btn.BranchContext = new SoftPanelActivationInfo(typeof(TimeRefPanelInfo));
            Add(m_TimeRef_Btn);

            // blank key
            AddBlankKey();

            // Meas preset
            m_MeasPreset_Btn = SoftKeyInfoFactory.CreateInstance(m_MeasPreset_Btn);
            m_MeasPreset_Btn.Name = "m_MeasPreset_Btn";
            m_MeasPreset_Btn.ButtonStyle = GreenButtonStyle.Normal;
            m_MeasPreset_Btn.LabelText1 = "Meas Preset";
            m_MeasPreset_Btn.HelpContext = (int)HelpTopics.meapvt_MeasPreset;
            // Runs the measurement's preset directly; no sub-panel is opened.
            m_MeasPreset_Btn.Click = delegate
            {
                this._theMeas.Preset();
            };
            Add(m_MeasPreset_Btn);

            // Advanced
            m_Advanced_Btn = SoftKeyInfoFactory.CreateInstance(m_Advanced_Btn);
            m_Advanced_Btn.Name = "m_Advanced_Btn";
            m_Advanced_Btn.ButtonStyle = BranchStyle.SK_NORMAL;
            m_Advanced_Btn.LabelText1 = "Advanced";
            m_Advanced_Btn.BranchContext = new SoftPanelActivationInfo(typeof(AltAdvancedPanelInfo));
            m_Advanced_Btn.HelpContext = (int)HelpTopics.mea_Advanced;
            Add(m_Advanced_Btn);
        }

        void OnAvgTypeValueChanged(object sender, EventArgs e)
        {
            // Both readbacks are replaced on each call, so the two lines always come from the same
            // case.
            string readback1 = "";
            string readback2 = "";
            AverageTypePvT type = (AverageTypePvT)m_AvgType.Value;
            switch (type)
            {
                case AverageTypePvT.LogVideo:
                    readback1 = "Log-Pwr Avg";
                    readback2 = "(Video)";
                    break;
                case AverageTypePvT.PwrRms:
                    readback1 = "Pwr Avg";
                    readback2 = "(RMS)";
                    break;
                // Any value other than LogVideo is shown as RMS power averaging, e.g. an unlisted
                // value still reads "Pwr Avg" over "(RMS)", the same as PwrRms.
                default:
                    readback1 = "Pwr Avg";
                    readback2 = "(RMS)";
                    break;
            }
            m_AvgType_Btn.Readback1 = readback1;
            m_AvgType_Btn.Readback2 = readback2;
        }

        void OnBurstSyncValueChanged(object sender, EventArgs e)
        {
            // Values not listed below leave the readback empty, so the key shows a blank value
            // rather than stale text.
            string readback = "";

            MAC.PvT.BurstSyncType burstSyncType = (MAC.PvT.BurstSyncType)m_BurstSync.Value;
            switch (burstSyncType)
            {
                case MAC.PvT.BurstSyncType.RFBurstAmplitude:
                    readback = "RF Amptd";
                    break;
                case MAC.PvT.BurstSyncType.None:
                    readback = "None";
                    break;
            }
            m_BurstSync_Btn.Readback1 = readback;
        }

        void OnPowerRefValueChanged(object sender, EventArgs e)
        {
            string readback = "";
            // Only regions A through L have text; any other value clears the readback.
            PvTRegion currentRegion = (PvTRegion)m_PowerRef.Value;
            switch (currentRegion)
            {
                case PvTRegion.RegionA: readback = "Region A"; break;
                case PvTRegion.RegionB: readback = "Region B"; break;
                case PvTRegion.RegionC: readback = "Region C"; break;
                case PvTRegion.RegionD: readback = "Region D"; break;
                case PvTRegion.RegionE: readback = "Region E"; break;
                case PvTRegion.RegionF: readback = "Region F"; break;
                case PvTRegion.RegionG: readback = "Region G"; break;
                case PvTRegion.RegionH: readback = "Region H"; break;
                case PvTRegion.RegionI: readback = "Region I"; break;
                case PvTRegion.RegionJ: readback = "Region J"; break;
                case PvTRegion.RegionK: readback = "Region K"; break;
                case PvTRegion.RegionL: readback = "Region L"; break;
            }
            m_PowerRef_Btn.Readback1 = readback;
        }
        void OnTimeRefValueChanged(object sender, EventArgs e)
        {
            // A time reference other than the three listed leaves the readback empty, replacing
            // the initial Burst Rising text.
            string readback = "";
            MAC.PvT.TimeRefType timeRefType = (MAC.PvT.TimeRefType)m_TimeRef.Value;
            switch (timeRefType)
            {
                case MAC.PvT.TimeRefType.BurstRising:
                    readback = "Burst Rising";
                    break;
                case MAC.PvT.TimeRefType.BurstCenter:
                    readback = "Burst Center";
                    break;
                case MAC.PvT.TimeRefType.Trigger:
                    readback = "Trigger";
                    break;
            }
            m_TimeRef_Btn.Readback1 = readback;
        }
        /// <summary>
        /// Handles a radio device change, and the order matters: the device parameter is rebound
        /// first so BindRefParams indexes with the new value; the reference handlers are unhooked
        /// while the fields still hold the old elements, since after BindRefParams those could no
        /// longer be reached; then the new elements are hooked and both readbacks refreshed.
        /// Passing null EventArgs works because the handlers never read it.
        /// </summary>
        void DoUpdateBoundData(object sender, EventArgs e)
        {
            // Runs inside m_RadioDevice's own AfterValueChanged handler; unbinding and rebinding
            // replace that subscription with one on the freshly bound parameter.
            BindParams(false);
            BindParams(true);
            HookRefParams(false);
            BindRefParams();
            HookRefParams(true);
            OnPowerRefValueChanged(this, null);
            OnTimeRefValueChanged(this, null);
        }

        private void BindRefParams()
        {
            // Each array holds one reference parameter per radio device, indexed by the integer
            // value of m_RadioDevice; for example a device value that converts to 2 selects
            // element 2 of both arrays.
            IEnumParameterArray powerRefArray = DicUtil.SafeBind(_dataDictionary, "PvT_PowerRefArray", typeof(IEnumParameterArray)) as IEnumParameterArray;
            m_PowerRef = powerRefArray[(int)m_RadioDevice.Value];
            IEnumParameterArray timeRefArray = DicUtil.SafeBind(_dataDictionary, "PvT_TimeRefArray", typeof(IEnumParameterArray)) as IEnumParameterArray;
            m_TimeRef = timeRefArray[(int)m_RadioDevice.Value];
        }

        /// <summary>
        /// Attaches or detaches the two readback handlers on the currently bound reference
        /// elements; null elements are skipped.
        /// </summary>
        private void HookRefParams(bool hook)
        {
            if (m_PowerRef != null)
            {
                if (hook) m_PowerRef.AfterValueChanged += OnPowerRefValueChanged;
                else m_PowerRef.AfterValueChanged -= OnPowerRefValueChanged;
            }
            if (m_TimeRef != null)
            {
                if (hook) m_TimeRef.AfterValueChanged += OnTimeRefValueChanged;
                else m_TimeRef.AfterValueChanged -= OnTimeRefValueChanged;
            }
        }
    }
}
