/*
 * Builds a soft-key panel for editing one offset's settings at a time: start and stop frequency,
 * sweep time and type, side, resolution, measurement and video bandwidth, and the VBW/RBW ratio.
 * It then rebinds those keys to data-dictionary parameters whenever the selection or device
 * changes. A derived panel calls the Add*Key methods to create and add each key, and supplies
 * dictionary keys for two parallel parameter sets: the Bts entries read by UpdateContextWithBS and
 * the Ms entries read by UpdateContextWithMS. UpdateContext chooses a set from the measurement
 * mode of _semMeas, and for some modes from the "Radio Device" parameter. It then points the
 * offset keys at element N of each array, where N is the selected offset's value. AddEventInfos
 * hooks change events that rerun UpdateContext, so the keys it touches and _semMeas must exist
 * before any of those events fire.
 */
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.Measurements;
using Agilent.SA.MAC.Sem;
using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using System;

namespace Agilent.SA.Measurements.Sem
{
    //This is the base class for all Spec Lines Panels
    public abstract class OffsetLimitsPanelInfoBase : SoftPanelInfo
    {
        //SoftKeyInfos that are promoted to members
        protected IOneOfNBranchSoftKeyInfo _offset;
        /// <summary>
        /// The value part shows the selected offset's start frequency, while its On/Off switch is
        /// bound to that offset's element of the OffsetState array, not to a frequency flag.
        /// </summary>
        protected IActiveFunctionSoftKeyInfo _offsetStartFreq;
        protected IActiveFunctionSoftKeyInfo _offsetStopFreq;
        /// <summary>
        /// Its label is swapped between sweep time and FFT text by SetSweepTimeLabel on every
        /// context update, depending on the offset's sweep type.
        /// </summary>
        protected IActiveFunctionSoftKeyInfo _offsetSweepTime;
        /// <summary>
        /// Branches to a SemSweepTypePanelInfo whose activation arguments are rebuilt on each
        /// context update, so the child panel always receives the current offset's sweep type and
        /// auto parameters.
        /// </summary>
        protected IAutoOneOfNSoftKeyInfo _offsetSweepTypeBranch;
        protected IRotarySoftKeyInfo _offsetSide;
        protected IActiveFunctionSoftKeyInfo _offsetResBW;
        /// <summary>
        /// Bound to an integer parameter array, unlike the frequency-valued bandwidth keys around
        /// it.
        /// </summary>
        protected IActiveFunctionSoftKeyInfo _offsetMeasBW;
        protected IActiveFunctionSoftKeyInfo _offsetVbw;
        protected IActiveFunctionSoftKeyInfo _offsetVbwRbwRatio;
        /// <summary>
        /// Created and added by AddLimitsBranchKey but never rebound by UpdateContext, so it does
        /// not follow the offset selection in this class.
        /// </summary>
        protected IBranchSoftKeyInfo _limitsBranchKey;
        /// <summary>
        /// Bound to one element of OffsetFreqDefine per device, not per offset, so every offset
        /// shares the same choice for a given device.
        /// </summary>
        protected IOneOfNBranchSoftKeyInfo _offsetFreqDefine;
        /// <summary>
        /// Read by UpdateContext's mode switch and captured by AddOffsetFreqDefineKey; this class
        /// never assigns it, so a derived panel has to set it before either runs.
        /// </summary>
        protected SemMeasurement _semMeas;


        //abstract scpi for soft keys
        protected abstract string OffsetStateBtsKey
        {
            // Each *BtsKey names a data-dictionary entry of the base-station set read by
            // UpdateContextWithBS. Every entry is an array indexed by the selected offset's value,
            // and each *AutoBtsKey holds the boolean array paired with the value array of the same
            // name.
            get;
        }
        protected abstract string OffsetStartFrequencyBtsKey
        {
            get;
        }
        protected abstract string OffsetStopFrequencyBtsKey
        {
            get;
        }
        protected abstract string OffsetSweepTimeBtsKey
        {
            get;
        }
        protected abstract string OffsetSweepTimeAutoBtsKey
        {
            get;
        }
        /// <summary>
        /// Also read by AddEventInfos, which picks this key or OffsetSweepTypeMsKey by comparing
        /// RadioDeviceIndex with RadioDevice.MS when it hooks sweep type changes.
        /// </summary>
        protected abstract string OffsetSweepTypeBtsKey
        {
            get;
        }
        protected abstract string OffsetSweepTypeAutoBtsKey
        {
            get;
        }
        protected abstract string OffsetSideBtsKey
        {
            get;
        }
        protected abstract string OffsetResolutionBwBtsKey
        {
            get;
        }
        protected abstract string OffsetResolutionBwAutoBtsKey
        {
            get;
        }
        protected abstract string OffsetMeasBwBtsKey
        {
            get;
        }
        protected abstract string OffsetVideoBwBtsKey
        {
            get;
        }
        protected abstract string OffsetVideoBwAutoBtsKey
        {
            get;
        }
        protected abstract string OffsetVbwRbwRatioBtsKey
        {
            get;
        }
        protected abstract string OffsetVbwRbwRatioAutoBtsKey
        {
            get;
        }
        /// <summary>
        /// The Ms entries mirror the Bts ones one for one and must hold arrays of the same element
        /// types, because UpdateContextWithMS retrieves them with the same casts as
        /// UpdateContextWithBS.
        /// </summary>
        protected abstract string OffsetStartFrequencyMsKey
        {
            get;
        }
        protected abstract string OffsetStateMsKey
        {
            get;
        }
        protected abstract string OffsetStopFrequencyMsKey
        {
            get;
        }
        protected abstract string OffsetSweepTimeMsKey
        {
            get;
        }
        protected abstract string OffsetSweepTimeAutoMsKey
        {
            get;
        }
        protected abstract string OffsetSweepTypeMsKey
        {
            get;
        }
        protected abstract string OffsetSweepTypeAutoMsKey
        {
            get;
        }
        protected abstract string OffsetSideMsKey
        {
            get;
        }
        protected abstract string OffsetResolutionBwMsKey
        {
            get;
        }
        protected abstract string OffsetResolutionBwAutoMsKey
        {
            get;
        }
        protected abstract string OffsetMeasBwMsKey
        {
            get;
        }
        protected abstract string OffsetVideoBwMsKey
        {
            get;
        }
        protected abstract string OffsetVideoBwAutoMsKey
        {
            get;
        }
        protected abstract string OffsetVbwRbwRatioMsKey
        {
            get;
        }
        protected abstract string OffsetVbwRbwRatioAutoMsKey
        {
            get;
        }
        /// <summary>
        /// Names the enum parameter whose value is the selected offset and serves as the array
        /// index; it is read through SelectedOffset.
        /// </summary>
        protected abstract string OffsetSelectionKey
        {
            get;
        }
        /// <summary>
        /// Holds one frequency-definition parameter per device, indexed by (int)RadioDevice.BS and
        /// (int)RadioDevice.MS rather than by offset. AddEventInfos checks it for null, but
        /// UpdateContextWithBS and UpdateContextWithMS index it directly.
        /// </summary>
        protected abstract IEnumParameterArray OffsetFreqDefine
        {
            get;
        }

        /// <summary>
        /// Only forwards the dictionary to SoftPanelInfo; no keys are created here, so calling the
        /// Add*Key methods and AddEventInfos is left to the derived class.
        /// </summary>
        protected OffsetLimitsPanelInfoBase(IDataDictionary dic) : base(dic)
        {
        }

        /// <summary>
        /// Same as the other constructor, but also forwards an argument array to SoftPanelInfo.
        /// </summary>
        protected OffsetLimitsPanelInfoBase(IDataDictionary dic, object[] args) : base(dic, args)
        {
        }

        // get soft key parameter
        protected virtual IEnumParameter SelectedOffset
        {
            // Looked up again on every access, so callers see the current dictionary entry.
            // Callers treat a null result as no selection and skip rebinding.
            get
            {
                return _dataDictionary.SafeGet<IEnumParameter>(OffsetSelectionKey);
            }
        }
        /// <summary>
        /// Used only by AddEventInfos: it is a change source that reruns UpdateContext, and its
        /// value chooses which sweep type array gets hooked. UpdateContext itself reads the
        /// separate "Radio Device" enum instead.
        /// </summary>
        protected IIntParameter RadioDeviceIndex
        {
            get
            {
                return _dataDictionary.SafeGet<IIntParameter>("RadioDeviceIndex");
            }
        }

        // add soft keys
        protected virtual void AddOffsetKey(int helpContext)
        {
            // promote member
            _offset = SoftKeyInfoFactory.CreateInstance(_offset) as IOneOfNBranchSoftKeyInfo;

            // Every Add*Key method passes the field's current value to the factory and casts the
            // result with as, so a result of another type leaves the field null and the next
            // property assignment throws. This key gets its SelectedDataParameter only later, in
            // UpdateContext.
            _offset.ButtonStyle = Agilent.SA.AppCommon.OneOfNBranchStyle.OneOfNWithArrows;
            _offset.Enabled = true;
            _offset.KeyState = SoftKeyStates.Collapsed;
            _offset.Name = "_offset";

            // add softkey to the panel
            this.Add(_offset);
        }

        /// <summary>
        /// Left and right switch texts are On and Off; the switch is tied to the offset state array
        /// by the context updates.
        /// </summary>
        protected virtual void AddOffsetStartFreqKey(int helpContext)
        {
            // promote member
            _offsetStartFreq = SoftKeyInfoFactory.CreateInstance(_offsetStartFreq) as IActiveFunctionSoftKeyInfo;

            _offsetStartFreq.BinaryLeftText = SoftpanelResources.On;
            _offsetStartFreq.BinaryRightText = SoftpanelResources.Off;
            _offsetStartFreq.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.ShowValueAndOnOffSwitch;
            _offsetStartFreq.SetMultilineLabels(SoftpanelResources.StartFreq);
            _offsetStartFreq.Enabled = true;
            _offsetStartFreq.HelpContext = helpContext;
            _offsetStartFreq.KeyState = SoftKeyStates.Collapsed;
            _offsetStartFreq.Name = "_offsetStartFreq";

            // add softkey to the panel
            this.Add(_offsetStartFreq);
        }

        protected virtual void AddOffsetStopFreqKey(int helpContext)
        {
            // promote member
            _offsetStopFreq = SoftKeyInfoFactory.CreateInstance(_offsetStopFreq) as IActiveFunctionSoftKeyInfo;

            _offsetStopFreq.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.Default;
            _offsetStopFreq.SetMultilineLabels(SoftpanelResources.StopFreq);
            _offsetStopFreq.Enabled = true;
            _offsetStopFreq.HelpContext = helpContext;
            _offsetStopFreq.KeyState = SoftKeyStates.Collapsed;
            _offsetStopFreq.Name = "_offsetStopFreq";

            // add softkey to the panel
            this.Add(_offsetStopFreq);
        }

        /// <summary>
        /// Auto on the left and Man on the right of the switch, which is bound per offset to the
        /// sweep time auto array.
        /// </summary>
        protected virtual void AddOffsetSweepTimeKey(int helpContext)
        {
            // promote member
            _offsetSweepTime = SoftKeyInfoFactory.CreateInstance(_offsetSweepTime) as IActiveFunctionSoftKeyInfo;

            _offsetSweepTime.BinaryLeftText = SoftpanelResources.Auto;
            _offsetSweepTime.BinaryRightText = SoftpanelResources.Man;
            _offsetSweepTime.ButtonStyle = ActiveFunctionStyle.ShowValueAndSwitch;

            _offsetSweepTime.SetMultilineLabels(SoftpanelResources.SweepTime);
            // Disabled when stepped buckets mode is supported. The check runs only here, and
            // nothing in this class re-enables the key later.
            _offsetSweepTime.Enabled = !InputOutputUtility.IsSteppedBucketsModeSupported(_dataDictionary);  
            _offsetSweepTime.HelpContext = helpContext;
            _offsetSweepTime.KeyState = SoftKeyStates.Collapsed;
            _offsetSweepTime.Name = "_offsetSweepTime";

            // add softkey to the panel
            this.Add(_offsetSweepTime);
        }

        /// <summary>
        /// Visibility and the branch context are not set here; UpdateContextWithBS and
        /// UpdateContextWithMS set both once an offset is known. Readback1 starts as the swept
        /// text.
        /// </summary>
        protected virtual void AddOffsetSweepTypeKey(int helpContext)
        {
            // promote member
            _offsetSweepTypeBranch = SoftKeyInfoFactory.CreateInstance(_offsetSweepTypeBranch) as IAutoOneOfNSoftKeyInfo;
            _offsetSweepTypeBranch.Readback1 = SoftpanelResources.Swept;
            _offsetSweepTypeBranch.SetMultilineLabels(SoftpanelResources.SweepType);
            _offsetSweepTypeBranch.HelpContext = helpContext;
            _offsetSweepTypeBranch.KeyState = SoftKeyStates.Collapsed;
            _offsetSweepTypeBranch.Name = "_offsetSweepTypeBranch";

            // add softkey to the panel
            this.Add(_offsetSweepTypeBranch);
        }

        protected virtual void AddOffsetSideKey(int helpContext)
        {
            // promote member
            _offsetSide = SoftKeyInfoFactory.CreateInstance(_offsetSide) as IRotarySoftKeyInfo;

            // Maps each displayed label to its OffsetSide value; the enum parameter behind the key
            // is attached later, per offset.
            _offsetSide.AddElement(SoftpanelResources.Neg, OffsetSide.Neg);
            _offsetSide.AddElement(SoftpanelResources.Both, OffsetSide.Both);
            _offsetSide.AddElement(SoftpanelResources.Pos, OffsetSide.Pos);
            _offsetSide.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.SixPackRotary;
            _offsetSide.SetMultilineLabels(SoftpanelResources.OffsetSide);
            _offsetSide.Enabled = true;
            _offsetSide.HelpContext = helpContext;
            _offsetSide.KeyState = SoftKeyStates.Collapsed;
            _offsetSide.Name = "_offsetSide";

            // add softkey to the panel
            this.Add(_offsetSide);
        }

        protected virtual void AddOffsetResBWKey(int helpContext)
        {
            // promote member
            _offsetResBW = SoftKeyInfoFactory.CreateInstance(_offsetResBW) as IActiveFunctionSoftKeyInfo;

            _offsetResBW.BinaryLeftText = SoftpanelResources.Auto;
            _offsetResBW.BinaryRightText = SoftpanelResources.Man;
            _offsetResBW.ButtonStyle = ActiveFunctionStyle.ShowValueAndSwitch;
            _offsetResBW.SetMultilineLabels(SoftpanelResources.ResBw);
            _offsetResBW.Enabled = true;
            _offsetResBW.HelpContext = helpContext;
            _offsetResBW.KeyState = SoftKeyStates.Collapsed;
            _offsetResBW.Name = "_offsetResBW";

            // add softkey to the panel
            this.Add(_offsetResBW);
        }

        /// <summary>
        /// Shows an editable value with supplemental text and a fixed data text; it is bound per
        /// offset to an integer array.
        /// </summary>
        protected virtual void AddOffsetMeasBWKey(int helpContext)
        {
            // promote member
            _offsetMeasBW = SoftKeyInfoFactory.CreateInstance(_offsetMeasBW) as IActiveFunctionSoftKeyInfo;

            _offsetMeasBW.ButtonStyle = ActiveFunctionStyle.ShowValueAndEditableValue;
            _offsetMeasBW.SetMultilineLabels(SoftpanelResources.OffsetMeasBW);
            _offsetMeasBW.SetMultilineSupplemental(SoftpanelResources.IntegBWSupp);
            _offsetMeasBW.DataText = SoftpanelResources.exResBW;
            _offsetMeasBW.Enabled = true;
            _offsetMeasBW.HelpContext = helpContext;
            _offsetMeasBW.KeyState = SoftKeyStates.Collapsed;
            _offsetMeasBW.Name = "_offsetMeasBW";


            // add softkey to the panel
            this.Add(_offsetMeasBW);
        }

        protected virtual void AddOffsetVbwKey(int helpContext)
        {
            // promote member
            _offsetVbw = SoftKeyInfoFactory.CreateInstance(_offsetVbw) as IActiveFunctionSoftKeyInfo;

            _offsetVbw.BinaryLeftText = SoftpanelResources.Auto;
            _offsetVbw.BinaryRightText = SoftpanelResources.Man;
            _offsetVbw.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.ShowValueAndSwitch;
            _offsetVbw.SetMultilineLabels(SoftpanelResources.VideoBw);
            _offsetVbw.Enabled = true;
            _offsetVbw.HelpContext = helpContext;
            _offsetVbw.KeyState = SoftKeyStates.Collapsed;
            _offsetVbw.Name = "_offsetVbw";

            // add softkey to the panel
            this.Add(_offsetVbw);
        }
        /// <summary>
        /// Same Auto/Man switch layout as the video bandwidth key, bound per offset to the ratio's
        /// auto array.
        /// </summary>
        protected virtual void AddOffsetVbwRbwRatioKey(int helpContext)
        {
            // promote member
            _offsetVbwRbwRatio = SoftKeyInfoFactory.CreateInstance(_offsetVbwRbwRatio) as IActiveFunctionSoftKeyInfo;

            _offsetVbwRbwRatio.BinaryLeftText = SoftpanelResources.Auto;
            _offsetVbwRbwRatio.BinaryRightText = SoftpanelResources.Man;
            _offsetVbwRbwRatio.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.ShowValueAndSwitch;
            _offsetVbwRbwRatio.SetMultilineLabels(SoftpanelResources.VbwRbwRatio);
            _offsetVbwRbwRatio.Enabled = true;
            _offsetVbwRbwRatio.HelpContext = helpContext;
            _offsetVbwRbwRatio.KeyState = SoftKeyStates.Collapsed;
            _offsetVbwRbwRatio.Name = "_offsetVbwRbwRatio";

            // add softkey to the panel
            this.Add(_offsetVbwRbwRatio);
        }

        /// <summary>
        /// Plain branch key with no branch context assigned here.
        /// </summary>
        protected virtual void AddLimitsBranchKey(int helpContext)
        {
            // promote member
            _limitsBranchKey = SoftKeyInfoFactory.CreateInstance(_limitsBranchKey) as IBranchSoftKeyInfo;

            _limitsBranchKey.ButtonStyle = BranchStyle.Default;
            _limitsBranchKey.SetMultilineLabels(SoftpanelResources.Limits);
            _limitsBranchKey.Enabled = true;
            _limitsBranchKey.HelpContext = helpContext;
            _limitsBranchKey.KeyState = SoftKeyStates.Collapsed;
            _limitsBranchKey.Name = "_limitsBranchKey";

            // add softkey to the panel
            this.Add(_limitsBranchKey);
        }

        protected virtual void AddOffsetFreqDefineKey(int helpContext)
        {
            // promote member
            _offsetFreqDefine = SoftKeyInfoFactory.CreateInstance(_offsetFreqDefine) as IOneOfNBranchSoftKeyInfo;
            // The activation info captures whatever _semMeas holds at this moment, so if _semMeas
            // is still null the child panel receives null; set it before calling this method.
            _offsetFreqDefine.BranchContext = new SoftPanelActivationInfo(typeof(OffsetFreqDefinePanelInfo), new object[]{_semMeas});
            _offsetFreqDefine.ButtonStyle = OneOfNBranchStyle.OneOfNWithArrows;
            _offsetFreqDefine.SetMultilineLabels(SoftpanelResources.OffsetFreqDefine);
            _offsetFreqDefine.Enabled = true;
            _offsetFreqDefine.HelpContext = helpContext;
            _offsetFreqDefine.KeyState = SoftKeyStates.Collapsed;
            _offsetFreqDefine.Name = "_offsetFreqDefine";

            // add softkey to the panel
            this.Add(_offsetFreqDefine);
        }

        #region Event Handlers

        /// <summary>
        /// All four handlers do the same full rebind through UpdateContext; they are separate
        /// delegates because AddEventInfos registers each on a different parameter.
        /// </summary>
        private void OnRadioDeviceIndexChanged( object sender, EventArgs e)
        {
            UpdateContext();
        }

        private void OnOffsetSelectionChanged(object sender, EventArgs e)
        {
            UpdateContext();
        }

        private void OnParameterChanged(object sender, EventArgs e)
        {
            UpdateContext();
        }

        private void OnSweepTypeChanged(object sender, EventArgs e)
        {
            UpdateContext();
        }

        #endregion

        /// <summary>
        /// Rebinds the keys for the current offset and device. Example: in MeasMode.Aclr with
        /// "Radio Device" at RadioDevice.MS, the Ms set is used; if "Radio Device" is absent, only
        /// _offset is rebound and the other keys keep their previous parameters.
        /// </summary>
        private void UpdateContext()
        {
            IEnumParameter selectedOffset = SelectedOffset;
            // Done before the mode switch so the offset key follows the selection even when no
            // device set is chosen below.
            if (selectedOffset != null)
            {
                _offset.SelectedDataParameter = selectedOffset;
            }

            IEnumParameter<RadioDevice> radioDevice = null;            

            // These modes never look at the radio device; MS shows the mobile set and the others
            // the base-station set. A mode added to the enum falls into the default branch and
            // also gets the base-station set unless it is listed below.
            switch (_semMeas.MeasurementMode)
            {
                case MeasMode.MS:
                    UpdateContextWithMS();
                    break;

                case MeasMode.SpecLine:
                case MeasMode.Summary:
                case MeasMode.Alleyway:
                case MeasMode.BS:
                case MeasMode.SAw:
                case MeasMode.Handset:
                    UpdateContextWithBS();
                    break;

                case MeasMode.Emissions:
                case MeasMode.Facility:
                case MeasMode.Aclr:
                case MeasMode.Sem:
                case MeasMode.Receiver:
                case MeasMode.Sacl:
                case MeasMode.WCdma:
                case MeasMode.VBox:
                    // This enum is a different dictionary entry from the RadioDeviceIndex integer
                    // that AddEventInfos listens to.
                    radioDevice = _dataDictionary.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
                    // When the entry is missing, neither set is applied for these modes.
                    if (radioDevice != null)
                    {
                        switch (radioDevice.Value)
                        {
                            case RadioDevice.BS:
                                UpdateContextWithBS();
                                break;
                            case RadioDevice.MS:
                                UpdateContextWithMS();
                                break;
                            // Any device value other than BS or MS falls back to the base-station
                            // set.
                            default:
                                UpdateContextWithBS();
                                break;
                        }
                    }
                    break;

                default:
                    UpdateContextWithBS();
                    break;
            }
        }

        /// <summary>
        /// Binds each offset key to element index of the Bts arrays. Example: with the selected
        /// offset's value at 3, start frequency binds to element 3 of the
        /// OffsetStartFrequencyBtsKey array, its switch to element 3 of the OffsetStateBtsKey
        /// array, and so on down the list. Every array must be present and have at least index + 1
        /// elements, since nothing is checked after the selection.
        /// </summary>
        protected virtual void UpdateContextWithBS()
        {
            IEnumParameter selectedOffset = SelectedOffset;
            // Returning here leaves every key bound to whatever parameters it had before.
            if (selectedOffset == null)
                return;

            _offset.SelectedDataParameter = selectedOffset;
            // The enum value is used directly as the array position, so enum values and array
            // slots must line up.
            int index = (int)selectedOffset.Value;

            // Start frequency
            IFrequencyParameterArray offsetStartFreqArray = _dataDictionary.SafeGet<IFrequencyParameterArray>(OffsetStartFrequencyBtsKey);
            _offsetStartFreq.SelectedDataParameter = offsetStartFreqArray[index];
            IBooleanParameterArray offsetStartFreqStateArray = _dataDictionary.SafeGet<IBooleanParameterArray>(OffsetStateBtsKey);
            // The On/Off switch of the start frequency key carries the offset's state, not a
            // frequency setting.
            _offsetStartFreq.SelectedBooleanParameter = offsetStartFreqStateArray[index];

            // Stop frequency
            IFrequencyParameterArray offsetStopFreqArray = _dataDictionary.SafeGet<IFrequencyParameterArray>(OffsetStopFrequencyBtsKey);
            _offsetStopFreq.SelectedDataParameter = offsetStopFreqArray[index];

            // Sweep time
            ITimeParameterArray offsetSweepTimeArray = _dataDictionary.SafeGet<ITimeParameterArray>(OffsetSweepTimeBtsKey);
            _offsetSweepTime.SelectedDataParameter = offsetSweepTimeArray[index];
            IBooleanParameterArray offsetSweepTimeAutoArray = _dataDictionary.SafeGet<IBooleanParameterArray>(OffsetSweepTimeAutoBtsKey);
            // Pairs the sweep time value with its auto flag at the same index.
            _offsetSweepTime.SelectedBooleanParameter = offsetSweepTimeAutoArray[index];

            // Sweep type
            IEnumParameterArray offsetSweepTypeArray = _dataDictionary.SafeGet<IEnumParameterArray>(OffsetSweepTypeBtsKey);
            // Relabels the sweep time key from this offset's sweep type before the sweep type key
            // itself is rebound.
            SetSweepTimeLabel(offsetSweepTypeArray[index]);
            IBooleanParameterArray offsetSweepTypeAutoArray = _dataDictionary.SafeGet<IBooleanParameterArray>(OffsetSweepTypeAutoBtsKey);
            _offsetSweepTypeBranch.SelectedEnumParameter = offsetSweepTypeArray[index];
            // Rebuilt every time because the activation info holds this offset's parameter
            // objects; a context kept from an earlier selection would open the sweep type panel on
            // the old offset's settings. It also carries the help context set in
            // AddOffsetSweepTypeKey.
            _offsetSweepTypeBranch.BranchContext = new SoftPanelActivationInfo( typeof( SemSweepTypePanelInfo ),
                new object[]{offsetSweepTypeArray[index], offsetSweepTypeAutoArray[index], _offsetSweepTypeBranch.HelpContext});
            _offsetSweepTypeBranch.SelectedBooleanParameter = offsetSweepTypeAutoArray[index];
            // The key is hidden only when both the sweep type and its auto flag are disabled for
            // this offset.
            _offsetSweepTypeBranch.Visible = offsetSweepTypeArray[index].Enabled ||
                                             offsetSweepTypeAutoArray[index].Enabled;

            // Side
            IEnumParameterArray offsetSideArray = _dataDictionary.SafeGet<IEnumParameterArray>(OffsetSideBtsKey);
            _offsetSide.SelectedEnumParameter = offsetSideArray[index];

            // Resolution BW
            IFrequencyParameterArray offsetResBWArray = _dataDictionary.SafeGet<IFrequencyParameterArray>(OffsetResolutionBwBtsKey);
            _offsetResBW.SelectedDataParameter = offsetResBWArray[index];
            IBooleanParameterArray offsetResBWAutoArray = _dataDictionary.SafeGet<IBooleanParameterArray>(OffsetResolutionBwAutoBtsKey);
            _offsetResBW.SelectedBooleanParameter = offsetResBWAutoArray[index];

            // Meas BW
            IIntParameterArray offsetMeasBWArray = _dataDictionary.SafeGet<IIntParameterArray>(OffsetMeasBwBtsKey);
            // Measurement bandwidth is an integer array, so its key receives an integer parameter.
            _offsetMeasBW.SelectedDataParameter = offsetMeasBWArray[index];

            // Video BW
            IFrequencyParameterArray offsetVbwArray = _dataDictionary.SafeGet<IFrequencyParameterArray>(OffsetVideoBwBtsKey);
            _offsetVbw.SelectedDataParameter = offsetVbwArray[index];
            IBooleanParameterArray offsetVbwAutoArray = _dataDictionary.SafeGet<IBooleanParameterArray>(OffsetVideoBwAutoBtsKey);
            _offsetVbw.SelectedBooleanParameter = offsetVbwAutoArray[index];

            // VBW/RBW Ratio
            IDoubleParameterArray offsetVbwRbwRatioArray = _dataDictionary.SafeGet<IDoubleParameterArray>(OffsetVbwRbwRatioBtsKey);
            _offsetVbwRbwRatio.SelectedDataParameter = offsetVbwRbwRatioArray[index];
            IBooleanParameterArray offsetVbwRbwRatioAutoArray = _dataDictionary.SafeGet<IBooleanParameterArray>(OffsetVbwRbwRatioAutoBtsKey);
            _offsetVbwRbwRatio.SelectedBooleanParameter = offsetVbwRbwRatioAutoArray[index];

            //freq Defined as Abs or Rel
            IEnumParameter offsetFreqAbsRelArray = OffsetFreqDefine[(int)RadioDevice.BS];
            // Indexed by device rather than by index, so changing the selected offset does not
            // change which parameter this key edits.
            _offsetFreqDefine.SelectedEnumParameter = offsetFreqAbsRelArray; 
            
        }
        /// <summary>
        /// Same binding as UpdateContextWithBS, but every key reads the Ms entries and the
        /// frequency definition uses the RadioDevice.MS element; a change to one method normally
        /// needs the same change in the other.
        /// </summary>
        protected virtual void UpdateContextWithMS()
        {
            IEnumParameter selectedOffset = SelectedOffset;
            if (selectedOffset == null)
                return;

            _offset.SelectedDataParameter = selectedOffset;
            int index = (int)selectedOffset.Value;

            // Start frequency
            IFrequencyParameterArray offsetStartFreqArray = _dataDictionary.SafeGet<IFrequencyParameterArray>(OffsetStartFrequencyMsKey);
            _offsetStartFreq.SelectedDataParameter = offsetStartFreqArray[index];
            IBooleanParameterArray offsetStartFreqStateArray = _dataDictionary.SafeGet<IBooleanParameterArray>(OffsetStateMsKey);
            _offsetStartFreq.SelectedBooleanParameter = offsetStartFreqStateArray[index];

            // Stop frequency
            IFrequencyParameterArray offsetStopFreqArray = _dataDictionary.SafeGet<IFrequencyParameterArray>(OffsetStopFrequencyMsKey);
            _offsetStopFreq.SelectedDataParameter = offsetStopFreqArray[index];

            // Sweep time
            ITimeParameterArray offsetSweepTimeArray = _dataDictionary.SafeGet<ITimeParameterArray>(OffsetSweepTimeMsKey);
            _offsetSweepTime.SelectedDataParameter = offsetSweepTimeArray[index];
            IBooleanParameterArray offsetSweepTimeAutoArray = _dataDictionary.SafeGet<IBooleanParameterArray>(OffsetSweepTimeAutoMsKey);
            _offsetSweepTime.SelectedBooleanParameter = offsetSweepTimeAutoArray[index];

            // Sweep type
            IEnumParameterArray offsetSweepTypeArray = _dataDictionary.SafeGet<IEnumParameterArray>(OffsetSweepTypeMsKey);
            SetSweepTimeLabel(offsetSweepTypeArray[index]);
            IBooleanParameterArray offsetSweepTypeAutoArray = _dataDictionary.SafeGet<IBooleanParameterArray>(OffsetSweepTypeAutoMsKey);
            _offsetSweepTypeBranch.SelectedEnumParameter = offsetSweepTypeArray[index];
            _offsetSweepTypeBranch.BranchContext = new SoftPanelActivationInfo( typeof( SemSweepTypePanelInfo ),
                new object[]{offsetSweepTypeArray[index], offsetSweepTypeAutoArray[index], _offsetSweepTypeBranch.HelpContext});
            _offsetSweepTypeBranch.SelectedBooleanParameter = offsetSweepTypeAutoArray[index];
            _offsetSweepTypeBranch.Visible = offsetSweepTypeArray[index].Enabled ||
                                             offsetSweepTypeAutoArray[index].Enabled;

            // Side
            IEnumParameterArray offsetSideArray = _dataDictionary.SafeGet<IEnumParameterArray>(OffsetSideMsKey);
            _offsetSide.SelectedEnumParameter = offsetSideArray[index];

            // Resolution BW
            IFrequencyParameterArray offsetResBWArray = _dataDictionary.SafeGet<IFrequencyParameterArray>(OffsetResolutionBwMsKey);
            _offsetResBW.SelectedDataParameter = offsetResBWArray[index];
            IBooleanParameterArray offsetResBWAutoArray = _dataDictionary.SafeGet<IBooleanParameterArray>(OffsetResolutionBwAutoMsKey);
            _offsetResBW.SelectedBooleanParameter = offsetResBWAutoArray[index];

            // Meas BW
            IIntParameterArray offsetMeasBWArray = _dataDictionary.SafeGet<IIntParameterArray>(OffsetMeasBwMsKey);
            _offsetMeasBW.SelectedDataParameter = offsetMeasBWArray[index];

            // Video BW
            IFrequencyParameterArray offsetVbwArray = _dataDictionary.SafeGet<IFrequencyParameterArray>(OffsetVideoBwMsKey);
            _offsetVbw.SelectedDataParameter = offsetVbwArray[index];
            IBooleanParameterArray offsetVbwAutoArray = _dataDictionary.SafeGet<IBooleanParameterArray>(OffsetVideoBwAutoMsKey);
            _offsetVbw.SelectedBooleanParameter = offsetVbwAutoArray[index];

            // VBW/RBW Ratio
            IDoubleParameterArray offsetVbwRbwRatioArray = _dataDictionary.SafeGet<IDoubleParameterArray>(OffsetVbwRbwRatioMsKey);
            _offsetVbwRbwRatio.SelectedDataParameter = offsetVbwRbwRatioArray[index];
            IBooleanParameterArray offsetVbwRbwRatioAutoArray = _dataDictionary.SafeGet<IBooleanParameterArray>(OffsetVbwRbwRatioAutoMsKey);
            _offsetVbwRbwRatio.SelectedBooleanParameter = offsetVbwRbwRatioAutoArray[index];

            //freq Defined as Abs or Rel
            IEnumParameter offsetFreqAbsRelArray = OffsetFreqDefine[(int)RadioDevice.MS];
            _offsetFreqDefine.SelectedEnumParameter = offsetFreqAbsRelArray;            
            
        }

        /// <summary>
        /// Only SemSweepType.Fft gets the FFT label; any other value gets the sweep time label.
        /// _offsetSweepTime must already exist, since this is called from both context updates.
        /// </summary>
        protected void SetSweepTimeLabel(IEnumParameter sweepType)
        {
            // The enum parameter's value is cast to SemSweepType, so the parameter must hold
            // values of that enum.
            if ((SemSweepType)sweepType.Value == SemSweepType.Fft)
            {
                _offsetSweepTime.SetMultilineLabels(SoftpanelResources.SweepFFT);
            }
            else
            {
                _offsetSweepTime.SetMultilineLabels(SoftpanelResources.SweepTime);
            }
        }

        /// <summary>
        /// Registers change events that rerun UpdateContext. When an offset is selected,
        /// RadioDeviceIndex and the matching sweep type array must be in the dictionary, because
        /// both are dereferenced below without a check.
        /// </summary>
        protected virtual void AddEventInfos()
        {
            // device index change (bts versus ms)
            IIntParameter radioDeviceIndex = RadioDeviceIndex;
            // A device switch reruns UpdateContext, which then reads the "Radio Device" enum to
            // choose the set.
            AddEventInfo(radioDeviceIndex, new EventHandler(OnRadioDeviceIndexChanged), "AfterValueChanged", true);
            
            // Selection Change
            IEnumParameter selectedOffset = SelectedOffset;
            AddEventInfo(selectedOffset, new EventHandler(OnOffsetSelectionChanged), "AfterValueChanged", true);

            // Freq defined as (Abs or Rel) changed
            IEnumParameterArray offsetFreqAbsRelArray = OffsetFreqDefine;
            if (offsetFreqAbsRelArray != null)
            {
                EventHandler funcEvtInfo = new EventHandler(OnParameterChanged);
                // Both device elements are hooked whatever the current device is, so changing the
                // Abs/Rel choice for either set triggers a rebind.
                AddEventInfo(offsetFreqAbsRelArray[(int)RadioDevice.BS], funcEvtInfo, "AfterValueChanged", true);
                AddEventInfo(offsetFreqAbsRelArray[(int)RadioDevice.MS], funcEvtInfo, "AfterValueChanged", true);
            }

            // Sweep Type change
            if (selectedOffset != null)
            {
                // The sweep type hook is attached once, to the element for the offset and device
                // current at this call. UpdateContext does not re-register it, so it stays on that
                // element after the selection changes.
                int index = (int)selectedOffset.Value;

                IEnumParameterArray sweepTypeArray;
                
                // Compares the integer index with the MS enum's numeric value; any other value, BS
                // included, hooks the Bts sweep type array.
                if( (int) radioDeviceIndex.Value == (int) RadioDevice.MS)
                    sweepTypeArray = _dataDictionary.SafeGet<IEnumParameterArray>(OffsetSweepTypeMsKey);
                else
                    sweepTypeArray = _dataDictionary.SafeGet<IEnumParameterArray>(OffsetSweepTypeBtsKey);

                AddEventInfo( sweepTypeArray[index], new EventHandler( OnSweepTypeChanged ), "AfterValueChanged", true );
            }
        }
    }
}
