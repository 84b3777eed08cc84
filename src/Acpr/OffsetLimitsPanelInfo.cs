/*
 * Builds the offset-and-limits softkey panel for the adjacent channel power measurement and keeps
 * its keys pointed at the parameters of the selected offset. The constructor stores the
 * measurement from its arguments, creates the keys in display order, and then registers change
 * handlers. The derived class supplies each data dictionary entry through the abstract properties
 * of the base class. When the radio device, the selected offset or a watched parameter changes,
 * UpdateContext chooses the base-station or mobile-station arrays and binds the element at the
 * selected offset index to each key. A change of measurement method only enables or disables keys.
 */
using System;
using System.Collections;
using System.Diagnostics;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.MAC;
using Agilent.SA.Measurements;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Acpr
{
    /// <summary>
    /// Concrete panel that lays out the keys and maps each abstract array property of the base
    /// class to a fixed data dictionary entry.
    /// </summary>
    internal class OffsetLimitsPanelInfo : OffsetLimitsPanelInfoBase
    {
        public OffsetLimitsPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            // The measurement must be stored before the panel is built, because AddOffsetKey reads
            // its SupportNonContiguous flag and the branch keys pass it to the panels they open.
            ExtractArgs(args);
            try
            {             
                // An exception while building keys or registering handlers is written to the trace
                // and swallowed, so construction still finishes with whatever keys were added
                // before the failure.
                InitializePanel();
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(e.Message);
            }

            // For these two modes the method key is hidden, overriding the Visible = true set
            // earlier in AddMethodKey.
            if (AcpMeas.MeasurementMode == MeasMode.LTEA || AcpMeas.MeasurementMode == MeasMode.WlanMask)
            {
                MethodKey.Visible = false;
            }
        }

        private void ExtractArgs(object[] args)
        {
            // Only the first argument is examined; if it is missing or is not an AcprMeasurement,
            // AcpMeas keeps its earlier value.
            if (args != null && args.Length != 0)
            {
                AcprMeasurement acpMeas = args[0] as AcprMeasurement;
                if (acpMeas != null)
                {
                    AcpMeas = acpMeas;
                }
            }
        }

        private void InitializePanel()
        {
            // Name is set before AddMethodKey runs, because that method passes Name into the
            // method key's activation info.
            Name = "OffsetLimitsPanel";
            Title = SoftpanelResources.OffsetLimitsTitle;
            HelpContext = 7087;

            // Each number passed here becomes the help context of the key being added, and the
            // calls run in the order the keys appear on the panel.
            AddOffsetKey(7028);
            AddOffsetFrequencyKey(7029);
            AddOffsetIntegBwKey(7030);
            AddOffsetBwKey(7088);
            AddLimitBranchKey(7106);
            AddOffsetSideKey(7107);

            AddPageBreak();
            
            // After the page break, the same OffsetKey instance that AddOffsetKey already added is
            // added again, followed by the method key.
            Add(OffsetKey);
                                                                            
            AddMethodKey(7108);

            AddPageBreak();

            AddOffsetFreqDefineKey(7110);

            // Event registration comes last because the handlers write to the key fields, which
            // are assigned only by the Add calls above.
            AddEventInfos();
        }

        /// <summary>
        /// Lets the base create and add the key with Fit style, then attaches a branch to the
        /// offset panel bound to the AcpSelectedOffset entry, and picks labels by the measurement's
        /// SupportNonContiguous flag.
        /// </summary>
        protected override void AddOffsetKey(int helpContext)
        {
            base.AddOffsetKey(helpContext);

            OffsetKey.BranchContext = new SoftPanelActivationInfo(typeof(OffsetPanelInfo), _dataDictionary, 7028, "AcpSelectedOffset");
            OffsetKey.HelpContext = helpContext;
            if (AcpMeas.SupportNonContiguous)
            {
                // A two-line label is used here, while the else branch uses a single-line label
                // and replaces the base Fit style with Fill.
                OffsetKey.LabelText1 = "Select";
                OffsetKey.LabelText2 = "Outer Offset";
            }
            else
            {
                OffsetKey.ButtonStyle = OneOfNBranchStyle.Fill;
                OffsetKey.LabelText1 = "Select Offset";
            }
        }

        /// <summary>
        /// Returned as an untyped object; the update methods use it only when it is an
        /// IEnumParameter, and they cast its Value to int to index the parameter arrays.
        /// </summary>
        protected override object SelectedOffset
        {
            get { return _dataDictionary.SafeGet("AcpSelectedOffset"); }
        }

        /// <summary>
        /// Each override below reads one named entry from the data dictionary. The MS and BS arrays
        /// are indexed by the selected offset in UpdateContextWithBS and UpdateContextWithMS.
        /// </summary>
        protected override IDoubleParameterArray OffsetFilterAlphaArrayMS
        {
            get { return _dataDictionary.SafeGet<IDoubleParameterArray>("AcpOffsetFilterAlphaArrayMS"); }
        }

        protected override IDoubleParameterArray OffsetFilterAlphaArrayBS
        {
            get { return _dataDictionary.SafeGet<IDoubleParameterArray>("AcpOffsetFilterAlphaArrayBS"); }
        }

        protected override IBooleanParameterArray OffsetMethodArrayMS
        {
            get { return _dataDictionary.SafeGet<IBooleanParameterArray>("AcpOffsetMethodArrayMS"); }
        }

        protected override IBooleanParameterArray OffsetMethodArrayBS
        {
            get { return _dataDictionary.SafeGet<IBooleanParameterArray>("AcpOffsetMethodArrayBS"); }
        }

        protected override IEnumParameterArray OffsetSideArrayBS
        {
            get { return _dataDictionary.SafeGet<IEnumParameterArray>("AcpOffsetSideArrayBS"); }
        }

        protected override IFrequencyParameterArray OffsetIntegrationBwArrayBS
        {
            get { return _dataDictionary.SafeGet<IFrequencyParameterArray>("AcpOffsetIntegrationBandwidthArray_BS"); }
        }

        protected override IBooleanParameterArray OffsetFrequencyStateArrayBS
        {
            get { return _dataDictionary.SafeGet<IBooleanParameterArray>("AcpOffsetFrequencyStateArrayBS"); }
        }

        protected override IFrequencyParameterArray OffsetFrequencyArrayBS
        {
            get { return _dataDictionary.SafeGet<IFrequencyParameterArray>("AcpOffsetFrequencyArray_BS"); }
        }

        protected override IEnumParameterArray OffsetSideArrayMS
        {
            get { return _dataDictionary.SafeGet<IEnumParameterArray>("AcpOffsetSideArrayMS"); }
        }

        protected override IFrequencyParameterArray OffsetIntegrationBwArrayMS
        {
            get { return _dataDictionary.SafeGet<IFrequencyParameterArray>("AcpOffsetIntegrationBandwidthArray_MS"); }
        }

        protected override IBooleanParameterArray OffsetFrequencyStateArrayMS
        {
            get { return _dataDictionary.SafeGet<IBooleanParameterArray>("AcpOffsetFrequencyStateArrayMS"); }
        }

        protected override IFrequencyParameterArray OffsetFrequencyArrayMS
        {
            get { return _dataDictionary.SafeGet<IFrequencyParameterArray>("AcpOffsetFrequencyArray_MS"); }
        }

        /// <summary>
        /// Indexed only at slot 0 on the base-station path and slot 1 on the mobile-station path,
        /// never by offset.
        /// </summary>
        protected override IEnumParameterArray OffsetFreqDefine
        {
            get { return _dataDictionary.SafeGet<IEnumParameterArray>("AcpOffsetFreqDefineArray"); }
        }
    }

    /// <summary>
    /// Holds the key fields, builds each key with shared defaults, and rebinds the keys to the
    /// parameter elements of the selected offset; subclasses supply the parameter arrays through
    /// the abstract properties.
    /// </summary>
    public abstract class OffsetLimitsPanelInfoBase : SoftPanelInfo
    {
        /// <summary>
        /// Key fields start null and are assigned by the matching Add method; the update and
        /// gray-out methods assume those methods have already run.
        /// </summary>
        protected IOneOfNBranchSoftKeyInfo OffsetKey;
        protected IActiveFunctionSoftKeyInfo OffsetFrequencyKey;
        protected IActiveFunctionSoftKeyInfo OffsetIntegBwKey;
        protected IBranchSoftKeyInfo OffsetBwKey;
        /// <summary>
        /// Set by the derived class. Its MeasurementMode drives the BS/MS choice in UpdateContext,
        /// and it is handed to the panels opened from the branch keys.
        /// </summary>
        protected AcprMeasurement AcpMeas;
        protected IBranchSoftKeyInfo LimitsBranchKey;
        protected IRotarySoftKeyInfo OffsetSideKey;
        protected IOneOfNBranchSoftKeyInfo OffsetFreqDefineKey;
        protected IOneOfNBranchSoftKeyInfo MethodKey;

        /// <summary>
        /// Each property returns one array per station type, and the elements are looked up by the
        /// integer value of the selected offset.
        /// </summary>
        protected abstract IBooleanParameterArray OffsetMethodArrayBS { get; }
        protected abstract IBooleanParameterArray OffsetMethodArrayMS { get; }
        protected abstract IDoubleParameterArray OffsetFilterAlphaArrayBS { get; }
        protected abstract IDoubleParameterArray OffsetFilterAlphaArrayMS { get; }
        protected abstract IEnumParameterArray OffsetSideArrayBS { get; }
        protected abstract IFrequencyParameterArray OffsetIntegrationBwArrayBS { get; }
        protected abstract IBooleanParameterArray OffsetFrequencyStateArrayBS { get; }
        protected abstract IFrequencyParameterArray OffsetFrequencyArrayBS { get; }
        protected abstract IEnumParameterArray OffsetSideArrayMS { get; }
        protected abstract IFrequencyParameterArray OffsetIntegrationBwArrayMS { get; }
        protected abstract IBooleanParameterArray OffsetFrequencyStateArrayMS { get; }
        protected abstract IFrequencyParameterArray OffsetFrequencyArrayMS { get; }
        protected abstract object SelectedOffset { get; }
        protected abstract IEnumParameterArray OffsetFreqDefine { get; }


        protected OffsetLimitsPanelInfoBase(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
        }

        /// <summary>
        /// Used here only for event registration; UpdateContext reads the same entry again by
        /// itself.
        /// </summary>
        protected IEnumParameter<RadioDevice> DeviceSelection
        {
            get { return _dataDictionary.SafeGet<IEnumParameter<RadioDevice>>("Radio Device"); }
        }

        /// <summary>
        /// Untyped handle to the measurement method entry, used only to register the method-change
        /// handler; UpdateGrayOutKeys reads the entry again as an IEnumParameter.
        /// </summary>
        protected object MeasMethod
        {
            get { return _dataDictionary.SafeGet("AcpMeasurementMethod"); }
        }

        /// <summary>
        /// Each Add method creates its key through the factory, sets the style, the BranchAutoReset
        /// state and a name, and adds the key to the panel. This base version sets no label and no
        /// help context, which the override supplies.
        /// </summary>
        protected virtual void AddOffsetKey(int helpContext)
        {
            OffsetKey = SoftKeyInfoFactory.CreateInstance(OffsetKey);
            OffsetKey.ButtonStyle = OneOfNBranchStyle.Fit;
            OffsetKey.Enabled = true;
            OffsetKey.KeyState = SoftKeyStates.BranchAutoReset;
            OffsetKey.Name = "_offset";
            Add(OffsetKey);
        }

        protected virtual void AddOffsetFrequencyKey(int helpContext)
        {
            OffsetFrequencyKey = SoftKeyInfoFactory.CreateInstance(OffsetFrequencyKey);
            OffsetFrequencyKey.BinaryLeftText = SoftpanelResources.On;
            OffsetFrequencyKey.BinaryRightText = SoftpanelResources.Off;
            // On/Off style with On and Off as the two binary texts; UpdateContext later binds both
            // the frequency value and its on/off state to this single key.
            OffsetFrequencyKey.ButtonStyle = ActiveFunctionStyle.On_Off;
            OffsetFrequencyKey.SetMultilineLabels(SoftpanelResources.OffsetFreq);
            OffsetFrequencyKey.HelpContext = helpContext;
            OffsetFrequencyKey.Enabled = true;
            OffsetFrequencyKey.KeyState = SoftKeyStates.BranchAutoReset;
            OffsetFrequencyKey.Name = "_offsetFrequency";
            Add(OffsetFrequencyKey);
        }

        protected virtual void AddOffsetIntegBwKey(int helpContext)
        {
            OffsetIntegBwKey = SoftKeyInfoFactory.CreateInstance(OffsetIntegBwKey);
            OffsetIntegBwKey.ButtonStyle = ActiveFunctionStyle.Fit;
            OffsetIntegBwKey.SetMultilineLabels(SoftpanelResources.IntegBw);
            OffsetIntegBwKey.HelpContext = helpContext;
            OffsetIntegBwKey.Enabled = true;
            OffsetIntegBwKey.KeyState = SoftKeyStates.BranchAutoReset;
            OffsetIntegBwKey.Name = "_offsetIntegBw";
            Add(OffsetIntegBwKey);
        }

        protected virtual void AddOffsetBwKey(int helpContext)
        {
            OffsetBwKey = SoftKeyInfoFactory.CreateInstance(OffsetBwKey);
            // The offset bandwidth key and the limits key open their own panels and receive the
            // measurement as context.
            OffsetBwKey.BranchContext = new SoftPanelActivationInfo(typeof(OffsetBwPanelInfo), AcpMeas);
            OffsetBwKey.ButtonStyle = BranchStyle.Normal;
            OffsetBwKey.SetMultilineLabels(SoftpanelResources.OffsetBW);
            OffsetBwKey.HelpContext = helpContext;
            OffsetBwKey.Enabled = true;
            OffsetBwKey.KeyState = SoftKeyStates.BranchAutoReset;
            OffsetBwKey.Name = "_offsetBw";
            Add(OffsetBwKey);
        }

        protected virtual void AddLimitBranchKey(int helpContext)
        {
            LimitsBranchKey = SoftKeyInfoFactory.CreateInstance(LimitsBranchKey);
            LimitsBranchKey.BranchContext = new SoftPanelActivationInfo(typeof(OffsetLimitKeyPanelInfo), AcpMeas);
            LimitsBranchKey.ButtonStyle = BranchStyle.Normal;
            LimitsBranchKey.SetMultilineLabels(SoftpanelResources.Limits);
            LimitsBranchKey.HelpContext = helpContext;
            LimitsBranchKey.Enabled = true;
            LimitsBranchKey.KeyState = SoftKeyStates.BranchAutoReset;
            LimitsBranchKey.Name = "_limitsBranchKey";
            Add(LimitsBranchKey);
        }

        protected virtual void AddOffsetFreqDefineKey(int helpContext)
        {
            OffsetFreqDefineKey = SoftKeyInfoFactory.CreateInstance(OffsetFreqDefineKey);
            OffsetFreqDefineKey.BranchContext = new SoftPanelActivationInfo(typeof(OffsetFreqDefinePanelInfo), AcpMeas);
            OffsetFreqDefineKey.ButtonStyle = OneOfNBranchStyle.Fit;
            OffsetFreqDefineKey.SetMultilineLabels(SoftpanelResources.OffsetFreqDefine);
            OffsetFreqDefineKey.HelpContext = helpContext;
            OffsetFreqDefineKey.Enabled = true;
            OffsetFreqDefineKey.KeyState = SoftKeyStates.BranchAutoReset;
            OffsetFreqDefineKey.Name = "_offsetFreqDefine";
            Add(OffsetFreqDefineKey);
        }

        protected virtual void AddMethodKey(int helpContext)
        {
            MethodKey = SoftKeyInfoFactory.CreateInstance(MethodKey);
            // Uses the overridable panel type and passes this panel's Name, so the method panel
            // opens with both the measurement and the name of the panel that opened it.
            MethodKey.BranchContext = new SoftPanelActivationInfo(GetMethodPanelType(), AcpMeas, Name);
            MethodKey.ButtonStyle = OneOfNBranchStyle.Underline;
            MethodKey.SetMultilineLabels(SoftpanelResources.Method);
            MethodKey.Enabled = true;
            MethodKey.HelpContext = helpContext;
            MethodKey.KeyState = SoftKeyStates.BranchAutoReset;
            MethodKey.Name = "_method";
            // The key is made visible and user-enabled here; the derived constructor may hide it
            // afterwards for some modes.
            MethodKey.UserEnabled = true;
            MethodKey.Visible = true;
            Add(MethodKey);
        }

        /// <summary>
        /// Override to open a different method panel from the same key.
        /// </summary>
        protected virtual Type GetMethodPanelType()
        {
            return typeof(MethodPanelInfo);
        }

        protected virtual void AddOffsetSideKey(int helpContext)
        {
            OffsetSideKey = SoftKeyInfoFactory.CreateInstance(OffsetSideKey);
            // Elements are added in Neg, Both, Pos order, each tied to its OffsetSideSelection
            // value; the key is later bound to the side element of the selected offset.
            OffsetSideKey.AddElement(SoftpanelResources.Neg, OffsetSideSelection.Minus);
            OffsetSideKey.AddElement(SoftpanelResources.Both, OffsetSideSelection.Both);
            OffsetSideKey.AddElement(SoftpanelResources.Pos, OffsetSideSelection.Plus);
            OffsetSideKey.ButtonStyle = RotaryStyle.Lift;
            OffsetSideKey.SetMultilineLabels(SoftpanelResources.OffsetSide);
            OffsetSideKey.HelpContext = helpContext;
            OffsetSideKey.Enabled = true;
            OffsetSideKey.KeyState = SoftKeyStates.BranchAutoReset;
            OffsetSideKey.Name = "_offsetSide";
            Add(OffsetSideKey);
        }

        /// <summary>
        /// Binds the keys to the base-station arrays at the selected offset's index. For example,
        /// with offset value 2 the frequency key gets element 2 of both the BS frequency array and
        /// the BS frequency-state array. If the selection is not an IEnumParameter, the method
        /// returns early and the keys keep their previous bindings.
        /// </summary>
        protected virtual void UpdateContextWithBS()
        {
            IEnumParameter offsetSelection = SelectedOffset as IEnumParameter;
            if (offsetSelection == null)
            {
                return;
            }
            OffsetFrequencyKey.SelectedDataParameter = OffsetFrequencyArrayBS[(int) offsetSelection.Value];
            OffsetFrequencyKey.SelectedBooleanParameter = OffsetFrequencyStateArrayBS[(int)offsetSelection.Value];
            OffsetIntegBwKey.SelectedDataParameter = OffsetIntegrationBwArrayBS[(int)offsetSelection.Value];
            OffsetSideKey.SelectedEnumParameter = OffsetSideArrayBS[(int) offsetSelection.Value];
            SetOffsetMethodKeyReadback(offsetSelection, OffsetFilterAlphaArrayBS, OffsetMethodArrayBS);
            // The offset frequency definition uses a fixed slot, 0 for base station, not the
            // offset index.
            IEnumParameter enumParameter = OffsetFreqDefine[0];
            SetOffsetFreqDefineKeyReadbackText(enumParameter);
        }

        /// <summary>
        /// Follows the BS path but reads the MS arrays, and uses slot 1 of the frequency definition
        /// array.
        /// </summary>
        protected virtual void UpdateContextWithMS()
        {
            IEnumParameter offsetSelection = SelectedOffset as IEnumParameter;
            if (offsetSelection == null)
            {
                return;
            }
            OffsetFrequencyKey.SelectedDataParameter = OffsetFrequencyArrayMS[(int)offsetSelection.Value];
            OffsetFrequencyKey.SelectedBooleanParameter = OffsetFrequencyStateArrayMS[(int)offsetSelection.Value];
            OffsetIntegBwKey.SelectedDataParameter = OffsetIntegrationBwArrayMS[(int)offsetSelection.Value];
            OffsetSideKey.SelectedEnumParameter = OffsetSideArrayMS[(int)offsetSelection.Value];
            SetOffsetMethodKeyReadback(offsetSelection, OffsetFilterAlphaArrayMS, OffsetMethodArrayMS);
            IEnumParameter enumParameter = OffsetFreqDefine[1];
            SetOffsetFreqDefineKeyReadbackText(enumParameter);
        }

        /// <summary>
        /// Copies the current value as text, so the readback changes only when this runs again;
        /// this is why AddEventInfos watches both slots.
        /// </summary>
        private void SetOffsetFreqDefineKeyReadbackText(IEnumParameter enumParameter)
        {
            // The cast to Enum throws if the element's value is not an enum.
            OffsetFreqDefineKey.Readback1 = EnumUtils.GetSoftkeyReadback((Enum) enumParameter.Value);
        }

        /// <summary>
        /// Builds the method key's two readback lines from the selected offset's elements. True in
        /// the method array shows "RRC Weighted" with the alpha element from the same index; false
        /// shows "IBW" and clears the second line so that an earlier alpha text does not remain.
        /// </summary>
        private void SetOffsetMethodKeyReadback(IEnumParameter selectedOffset, IDoubleParameterArray offsetFilterAlpha, IBooleanParameterArray offsetMethodArray)
        {
            if (offsetMethodArray[(int)selectedOffset.Value].Value) // RRC Filter
            {
                MethodKey.Readback1 = "RRC Weighted";
                MethodKey.Readback2 = "[Alpha " + offsetFilterAlpha[(int)selectedOffset.Value] + "]";
            }
            else
            {
                MethodKey.Readback1 = "IBW";
                MethodKey.Readback2 = "";
            }
        }

        /// <summary>
        /// Registers the handler on every element, so editing any offset, not only the selected
        /// one, triggers a full update. The cast requires the array to be enumerable and throws
        /// otherwise.
        /// </summary>
        protected void AddEventInfoForArrayParameter(IParameterArray parameterArray, EventHandler eventHandler)
        {
            foreach (object parameter in (IEnumerable)parameterArray)
            {
                AddEventInfo(parameter, eventHandler, "AfterValueChanged", true);
            }
        }

        /// <summary>
        /// Sets the enabled state of the offset frequency, integration bandwidth and offset
        /// bandwidth keys from the current measurement method. If the lookup yields null, the keys
        /// keep their current state.
        /// </summary>
        protected void UpdateGrayOutKeys()
        {
            IEnumParameter measMethod = _dataDictionary.SafeGet<IEnumParameter>("AcpMeasurementMethod");
            if (measMethod != null)
            {
                switch ((AclrEnum.MeasurementMethod)measMethod.Value)
                {
                    // Auto and impulse response enable all three keys, IBW and OBW disable only
                    // the offset bandwidth key, channel power disables all three, and any other
                    // value enables all three.
                    case AclrEnum.MeasurementMethod.Auto:
                    case AclrEnum.MeasurementMethod.ImpluseResponse:
                        OffsetFrequencyKey.Enabled = true;
                        OffsetIntegBwKey.Enabled = true;
                        OffsetBwKey.Enabled = true;
                        break;
                    case AclrEnum.MeasurementMethod.IBW:
                    case AclrEnum.MeasurementMethod.OBW:
                        OffsetFrequencyKey.Enabled = true;
                        OffsetIntegBwKey.Enabled = true;
                        OffsetBwKey.Enabled = false;
                        break;
                    case AclrEnum.MeasurementMethod.ChannelPower:
                        OffsetFrequencyKey.Enabled = false;
                        OffsetIntegBwKey.Enabled = false;
                        OffsetBwKey.Enabled = false;
                        break;
                    default:
                        OffsetFrequencyKey.Enabled = true;
                        OffsetIntegBwKey.Enabled = true;
                        OffsetBwKey.Enabled = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Sets the offset key's selection first, then chooses between the base-station and
        /// mobile-station arrays by measurement mode.
        /// </summary>
        protected void UpdateContext()
        {
            IEnumParameter offsetSelection = SelectedOffset as IEnumParameter;
            if (offsetSelection != null)
            {
                OffsetKey.SelectedEnumParameter = offsetSelection;
            }
            switch (AcpMeas.MeasurementMode)
            {
                // These modes always use the base-station arrays, whatever the radio device.
                case MeasMode.Idle:
                case MeasMode.BluetoothAudio:
                case MeasMode.BluetoothTest:
                case MeasMode.NrFR2Aclr:
                    UpdateContextWithBS();
                    break;
                // For these modes the radio device decides: MS uses the mobile-station arrays, and
                // BS or any other value uses the base-station ones. For example, WCDMATest with
                // device MS binds the MS arrays at the selected index. If the entry is not an
                // IEnumParameter<RadioDevice>, neither update runs.
                case MeasMode.NadcFR2Audio:
                case MeasMode.NadcFR2Video:
                case MeasMode.NarrowPowerScan:
                case MeasMode.PowerScan:
                case MeasMode.PowerScanLTE:
                case MeasMode.PowerScanTDSCDMA:
                case MeasMode.SEM:
                case MeasMode.Txp5G:
                case MeasMode.WCDMARFTest:
                case MeasMode.WCDMATest:
                    IEnumParameter<RadioDevice> radioDevice =
                        _dataDictionary.SafeGet("Radio Device") as IEnumParameter<RadioDevice>;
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
                            default:
                                UpdateContextWithBS();
                                break;
                        }
                    }
                    break;
                // Modes not listed above fall back to the base-station arrays.
                default:
                    UpdateContextWithBS();
                    break;
            }
        }

        #region Event Handlers
        /// <summary>
        /// Device, offset and watched-parameter changes all rerun the full UpdateContext, while a
        /// method change only updates the enabled states.
        /// </summary>
        protected virtual void OnRadioDeviceChanged(object sender, EventArgs e)
        {
            UpdateContext();
        }

        protected virtual void OnOffsetSelectionChanged(object sender, EventArgs e)
        {
            UpdateContext();
        }

        protected virtual void OnMeasurementMethodChanged (object sender, EventArgs e)
        {
            UpdateGrayOutKeys();
        }

        protected virtual void OnParameterChanged(object sender, EventArgs e)
        {
            UpdateContext();
        }
        #endregion

        /// <summary>
        /// Registers after-value-changed handlers on the device, offset and method entries, on each
        /// element of the method and alpha arrays, and on both frequency-definition slots. These
        /// parameters reach the keys only as copied readback text, so they need an explicit
        /// refresh; the frequency, bandwidth and side arrays are bound to the keys directly.
        /// </summary>
        protected virtual void AddEventInfos()
        {
            EventHandler eventHandler = OnParameterChanged;
            AddEventInfo(DeviceSelection, OnRadioDeviceChanged, "AfterValueChanged", true);
            AddEventInfo(SelectedOffset, OnOffsetSelectionChanged, "AfterValueChanged", true);
            AddEventInfo(MeasMethod, OnMeasurementMethodChanged, "AfterValueChanged", true);

            AddEventInfoForArrayParameter(OffsetMethodArrayBS, eventHandler);
            AddEventInfoForArrayParameter(OffsetMethodArrayMS, eventHandler);
            AddEventInfoForArrayParameter(OffsetFilterAlphaArrayBS, eventHandler);
            AddEventInfoForArrayParameter(OffsetFilterAlphaArrayMS, eventHandler);
            IEnumParameterArray offsetFreqDefineArray = OffsetFreqDefine;
            IEnumParameter enumParameter = offsetFreqDefineArray[0];
            AddEventInfo(enumParameter, eventHandler, "AfterValueChanged", true);
            enumParameter = offsetFreqDefineArray[1];
            AddEventInfo(enumParameter, eventHandler, "AfterValueChanged", true);
        }
    }
}
