/*
 * Base for the soft panel that shows and edits one Sem offset's limits. It covers absolute start
 * and stop, relative start and stop, each stop's Auto/Man flag, and the fail mask. Derived classes
 * supply the data dictionary keys for the BTS and MS variants and the offset panel help id, and
 * they build the keys through the Add methods. When events connect, and whenever the radio device
 * or the offset selection changes, UpdateContext chooses the BTS or MS key set and points each key
 * at the array element for the selected offset. Disconnecting detaches the limit keys again.
 */
using System;

using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.FrameworkCore;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.Sem;
using Keysight.SA.Data;
using Agilent.SA.Types;

namespace Agilent.SA.MeasPresentation.Sem.SoftPanelInfos
{
    using SoftpanelResources = Agilent.SA.Application.ResourceCatalog.SoftpanelResources;
    public abstract class OffsetLimitsKeyPanelInfoBase : SoftPanelInfo
    {
        #region Field members
        /// <summary>
        /// Branch key that opens the offset picker and shows the selected offset through its bound
        /// enum parameter.
        /// </summary>
        protected IOneOfNBranchSoftKeyInfo _offset;
        protected IActiveFunctionSoftKeyInfo _absLimitStart;
        protected IActiveFunctionSoftKeyInfo _absLimitStop;
        protected IActiveFunctionSoftKeyInfo _relLimitStart;
        protected IActiveFunctionSoftKeyInfo _relLimitStop;
        protected IOneOfNBranchSoftKeyInfo _fail;
        /// <summary>
        /// Read by AddFailKey and UpdateContext but never assigned in this class; a derived class
        /// must set it before those run.
        /// </summary>
        protected SemMeasurement _semMeas;

        /// <summary>
        /// Each Bts key names a per-offset parameter array in the data dictionary, read by
        /// UpdateContextWithBS.
        /// </summary>
        protected abstract string OffsetLimitFailMaskBtsKey { get; }
        protected abstract string OffsetLimitRelStopAutoBtsKey { get; }
        protected abstract string OffsetLimitRelStopBtsKey { get; }
        protected abstract string OffsetLimitRelStartBtsKey { get; }
        protected abstract string OffsetLimitAbsStopAutoBtsKey { get; }
        protected abstract string OffsetLimitAbsStopBtsKey { get; }
        protected abstract string OffsetLimitAbsStartBtsKey { get; }
        /// <summary>
        /// Names the enum parameter whose value is the selected offset, used as the index into
        /// every array.
        /// </summary>
        protected abstract string OffsetSelectionKey { get; }
        
        /// <summary>
        /// MS counterparts of the Bts keys, read by UpdateContextWithMS.
        /// </summary>
        protected abstract string OffsetLimitAbsStartMSKey { get; }
        protected abstract string OffsetLimitAbsStopMSKey { get; }
        protected abstract string OffsetLimitAbsStopAutoMSKey { get; }
        protected abstract string OffsetLimitRelStartMSKey { get; }
        protected abstract string OffsetLimitRelStopMSKey { get; }
        protected abstract string OffsetLimitRelStopAutoMSKey { get; }
        protected abstract string OffsetLimitFailMaskMSKey { get; }
        #endregion Field members

        public OffsetLimitsKeyPanelInfoBase(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
        }

        /// <summary>
        /// Same lookup as ConnectEvents uses, by the literal name "Radio Device".
        /// </summary>
        protected IEnumParameter<RadioDevice> DeviceSelection
        {
            get
            {
                return _dataDictionary.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
            }
        }

        /// <summary>
        /// Every Add method creates its key through SoftKeyInfoFactory, starts it enabled but
        /// invisible, and adds it to this panel; UpdateContext binds the data parameters later.
        /// </summary>
        protected virtual void AddOffsetKey(int helpContext)
        {
            //Offset
            _offset = SoftKeyInfoFactory.CreateInstance(_offset);
            // Pressing the key opens OffsetPanelInfo with the dictionary, the derived class's help
            // id and the offset selection key as arguments.
            _offset.BranchContext = new SoftPanelActivationInfo(typeof(OffsetPanelInfo),
                _dataDictionary,
                OffsetPanelHelpId(),
                OffsetSelectionKey);
            _offset.ButtonStyle = OneOfNBranchStyle.SoftKeyLabel;
            _offset.SetMultilineLabels(SoftpanelResources.SelectOffset);
            _offset.HelpContext = helpContext;
            _offset.Enabled = true;
            _offset.KeyState = SoftKeyStates.Invisible;
            _offset.Name = "_offset";
            Add(_offset);
        }

        protected virtual void AddAbsLimitStartKey(int helpContext)
        {
            _absLimitStart = SoftKeyInfoFactory.CreateInstance(_absLimitStart);
            // The start keys use a read-only style, while the stop keys add an Auto/Man binary
            // selector tied to an auto boolean parameter.
            _absLimitStart.ButtonStyle = ActiveFunctionStyle.BlueTextReadonly;
            _absLimitStart.SetMultilineLabels(SoftpanelResources.AbsStart);
            _absLimitStart.HelpContext = helpContext;
            _absLimitStart.Enabled = true;
            _absLimitStart.KeyState = SoftKeyStates.Invisible;
            _absLimitStart.Name = "_absLimitStart";
            Add(_absLimitStart);
        }

        protected void AddAbsLimitStopKey(int helpContext)
        {
            _absLimitStop = SoftKeyInfoFactory.CreateInstance(_absLimitStop);
            _absLimitStop.ButtonStyle = ActiveFunctionStyle.BinarySoftSelectBlue;
            _absLimitStop.SetMultilineLabels(SoftpanelResources.AbsStop);
            _absLimitStop.HelpContext = helpContext;
            // The left half reads Auto and the right half Man; UpdateContext binds the boolean
            // from the matching auto array.
            _absLimitStop.BinaryLeftText = SoftpanelResources.Auto;
            _absLimitStop.BinaryRightText = SoftpanelResources.Man;
            _absLimitStop.Enabled = true;
            _absLimitStop.KeyState = SoftKeyStates.Invisible;
            _absLimitStop.Name = "_absLimitStop";
            Add(_absLimitStop);
        }

        protected virtual void AddRelLimitStartKey(int helpContext)
        {
            _relLimitStart = SoftKeyInfoFactory.CreateInstance(_relLimitStart);
            _relLimitStart.ButtonStyle = ActiveFunctionStyle.BlueTextReadonly;
            _relLimitStart.SetMultilineLabels(SoftpanelResources.RelStart);
            _relLimitStart.HelpContext = helpContext;
            _relLimitStart.Enabled = true;
            _relLimitStart.KeyState = SoftKeyStates.Invisible;
            _relLimitStart.Name = "_relLimitStart";
            Add(_relLimitStart);
        }

        protected virtual void AddRelLimitStopKey(int helpContext)
        {
            _relLimitStop = SoftKeyInfoFactory.CreateInstance(_relLimitStop);
            _relLimitStop.ButtonStyle = ActiveFunctionStyle.BinarySoftSelectBlue;
            _relLimitStop.SetMultilineLabels(SoftpanelResources.RelStop);
            _relLimitStop.HelpContext = helpContext;
            _relLimitStop.BinaryLeftText = SoftpanelResources.Auto;
            _relLimitStop.BinaryRightText = SoftpanelResources.Man;
            _relLimitStop.Enabled = true;
            _relLimitStop.KeyState = SoftKeyStates.Invisible;
            _relLimitStop.Name = "_relLimitStop";
            Add(_relLimitStop);
        }

        protected virtual void AddFailKey(int helpContext)
        {
            _fail = SoftKeyInfoFactory.CreateInstance(_fail);
            // The fail mask panel receives the measurement itself, so _semMeas must be set before
            // this runs.
            _fail.BranchContext = new SoftPanelActivationInfo(typeof(OffsetFailPanelInfo),
                _semMeas);
            _fail.ButtonStyle = OneOfNBranchStyle.SoftKeyLabel;
            _fail.SetMultilineLabels(SoftpanelResources.FailMask);
            _fail.HelpContext = helpContext;
            _fail.Enabled = true;
            _fail.KeyState = SoftKeyStates.Invisible;
            _fail.Name = "_fail";
            Add(_fail);
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            // Both subscriptions route to OnParameterChanged, so a device or offset change rebinds
            // every key to the new array element.
            var deviceSelection = _dataDictionary.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
            deviceSelection.AfterValueChanged += OnParameterChanged;
            var offsetSelection = _dataDictionary.SafeGet<IEnumParameter>(OffsetSelectionKey);
            offsetSelection.AfterValueChanged += OnParameterChanged;

            // Binds the keys for the current state immediately rather than waiting for a change
            // event.
            UpdateContext();
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            var deviceSelection = _dataDictionary.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
            deviceSelection.AfterValueChanged -= OnParameterChanged;
            
            var offsetSelection = _dataDictionary.SafeGet<IEnumParameter>(OffsetSelectionKey);
            offsetSelection.AfterValueChanged -= OnParameterChanged;

            // Detaches the four limit keys from their data parameters.
            _absLimitStart.SelectedDataParameter = null;
            _absLimitStop.SelectedDataParameter = null;
            _relLimitStart.SelectedDataParameter = null;
            _relLimitStop.SelectedDataParameter = null;
        }


        /// <summary>
        /// Virtual so that derived panels can add their own handling for device or offset changes;
        /// the base only rebinds.
        /// </summary>
        protected virtual void OnParameterChanged(object sender, EventArgs e)
        {
            UpdateContext();
        }

        private void UpdateContext()
        {
            IEnumParameter offsetSelection = _dataDictionary.SafeGet(OffsetSelectionKey) as IEnumParameter;
            if (offsetSelection != null)
            {
                // The offset key is bound here, before the mode switch, so it follows the
                // selection in every mode.
                _offset.SelectedEnumParameter = offsetSelection;
            }
            IEnumParameter<RadioDevice> deviceSelection = null;

            // Tdscdma through Cdma1XEvDo always bind the BTS arrays, as does any mode not listed.
            // For the Lte through Nr5G group, the Radio Device value decides: MS binds the MS
            // arrays, and BTS or any other value binds the BTS arrays. If that group finds no
            // Radio Device parameter, neither method runs and the keys keep their previous
            // bindings.
            switch (_semMeas.MeasurementMode)
            {
                case MeasMode.Tdscdma:
                case MeasMode.Gsm:
                case MeasMode.Wcdma:
                case MeasMode.CdmaIs95:
                case MeasMode.CdmaIs2000:
                case MeasMode.Evdo:
                case MeasMode.Cdma1XEvDo:
                    UpdateContextWithBS();
                    break;
                case MeasMode.Lte:
                case MeasMode.TdLte:
                case MeasMode.Tetra:
                case MeasMode.TetraDmo:
                case MeasMode.Ktv:
                case MeasMode.FdLteIdle:
                case MeasMode.TdLteIdle:
                case MeasMode.Nr5G:
                    deviceSelection = _dataDictionary.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
                    if (deviceSelection != null)
                    {
                        switch (deviceSelection.Value)
                        {
                            case RadioDevice.BTS:
                                UpdateContextWithBS();
                                break;
                            case RadioDevice.MS:
                                UpdateContextWithMS();
                                break;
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

        protected virtual void UpdateContextWithBS()
        {
            IEnumParameter offsetSelection = _dataDictionary.SafeGet<IEnumParameter>(OffsetSelectionKey);
            // Without an offset selection there is no index, so every key keeps its current
            // binding.
            if (offsetSelection == null)
            {
                return;
            }
            //Offset using particular abs limit start .. etc
            IAmplitudeParameterArray absLimitStartSelection = _dataDictionary.SafeGet<IAmplitudeParameterArray>(OffsetLimitAbsStartBtsKey);
            // The enum value is cast to int and used as the array index: an offset selection whose
            // value is 2 binds element 2 of each of the seven arrays. The enum's integer values
            // must therefore fall within each array's length.
            _absLimitStart.SelectedDataParameter = absLimitStartSelection[(int)offsetSelection.Value];

            IAmplitudeParameterArray absLimitStopSelection = _dataDictionary.SafeGet<IAmplitudeParameterArray>(OffsetLimitAbsStopBtsKey);
            _absLimitStop.SelectedDataParameter = absLimitStopSelection[(int)offsetSelection.Value];

            IBooleanParameterArray absLimitStopAutoSelection = _dataDictionary.SafeGet<IBooleanParameterArray>(OffsetLimitAbsStopAutoBtsKey);
            // The stop key carries two bindings: the amplitude above and the auto flag here.
            _absLimitStop.SelectedBooleanParameter = absLimitStopAutoSelection[(int)offsetSelection.Value];

            IRelativeAmplitudeParameterArray relLimitStartSelection = _dataDictionary.SafeGet<IRelativeAmplitudeParameterArray>(OffsetLimitRelStartBtsKey);
            _relLimitStart.SelectedDataParameter = relLimitStartSelection[(int)offsetSelection.Value];

            IRelativeAmplitudeParameterArray relLimitStopSelection = _dataDictionary.SafeGet<IRelativeAmplitudeParameterArray>(OffsetLimitRelStopBtsKey);
            _relLimitStop.SelectedDataParameter = relLimitStopSelection[(int)offsetSelection.Value];

            IBooleanParameterArray relLimitStopAutoSelection = _dataDictionary.SafeGet<IBooleanParameterArray>(OffsetLimitRelStopAutoBtsKey);
            _relLimitStop.SelectedBooleanParameter = relLimitStopAutoSelection[(int)offsetSelection.Value];

            IEnumParameterArray failMaskSelection = _dataDictionary.SafeGet<IEnumParameterArray>(OffsetLimitFailMaskBtsKey);
            // The fail key binds through SelectedEnumParameter, the same way the offset key does.
            _fail.SelectedEnumParameter = failMaskSelection[(int)offsetSelection.Value];
        }

        /// <summary>
        /// Same steps as UpdateContextWithBS, reading the MS keys instead.
        /// </summary>
        protected virtual void UpdateContextWithMS()
        {
            IEnumParameter offsetSelection = _dataDictionary.SafeGet<IEnumParameter>(OffsetSelectionKey);
            if (offsetSelection == null)
            {
                return;
            }
            //Offset using particular abs limit start .. etc
            IAmplitudeParameterArray absLimitStartSelection = _dataDictionary.SafeGet<IAmplitudeParameterArray>(OffsetLimitAbsStartMSKey);
            _absLimitStart.SelectedDataParameter = absLimitStartSelection[(int)offsetSelection.Value];

            IAmplitudeParameterArray absLimitStopSelection = _dataDictionary.SafeGet<IAmplitudeParameterArray>(OffsetLimitAbsStopMSKey);
            _absLimitStop.SelectedDataParameter = absLimitStopSelection[(int)offsetSelection.Value];

            IBooleanParameterArray absLimitStopAutoSelection = _dataDictionary.SafeGet<IBooleanParameterArray>(OffsetLimitAbsStopAutoMSKey);
            _absLimitStop.SelectedBooleanParameter = absLimitStopAutoSelection[(int)offsetSelection.Value];

            IRelativeAmplitudeParameterArray relLimitStartSelection = _dataDictionary.SafeGet<IRelativeAmplitudeParameterArray>(OffsetLimitRelStartMSKey);
            _relLimitStart.SelectedDataParameter = relLimitStartSelection[(int)offsetSelection.Value];

            IRelativeAmplitudeParameterArray relLimitStopSelection = _dataDictionary.SafeGet<IRelativeAmplitudeParameterArray>(OffsetLimitRelStopMSKey);
            _relLimitStop.SelectedDataParameter = relLimitStopSelection[(int)offsetSelection.Value];

            IBooleanParameterArray relLimitStopAutoSelection = _dataDictionary.SafeGet<IBooleanParameterArray>(OffsetLimitRelStopAutoMSKey);
            _relLimitStop.SelectedBooleanParameter = relLimitStopAutoSelection[(int)offsetSelection.Value];

            IEnumParameterArray failMaskSelection = _dataDictionary.SafeGet<IEnumParameterArray>(OffsetLimitFailMaskMSKey);
            _fail.SelectedEnumParameter = failMaskSelection[(int)offsetSelection.Value];
        }

        /// <summary>
        /// Help id passed to OffsetPanelInfo when the offset key is pressed; it is read when
        /// AddOffsetKey runs.
        /// </summary>
        protected abstract int OffsetPanelHelpId();
    }
}
