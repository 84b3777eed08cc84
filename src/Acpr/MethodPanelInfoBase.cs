/*
 * Runs a soft panel that chooses between integration-bandwidth and RRC-weighted measurement for
 * the selected offset or the selected carrier of an ACP measurement. The constructor takes the
 * measurement and a panel-type string from its args. InitializePanelInfo then subscribes to
 * data-dictionary parameters, and which ones depends on that string. Each change is queued through
 * ParentControl to UpdatePanel. UpdatePanel picks base-station or mobile arrays from the
 * measurement mode and the radio device, binds the selection list to one element and refreshes the
 * alpha text. The handlers use both soft keys, so CreateIntegBwKey and CreateRrcWeightKey must run
 * before any event fires.
 */
using System;
using System.Windows.Forms;

using Agilent.SA.GpsaTypes;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.Application;

using Agilent.SA.MAC;
using Agilent.SA.ResultsMath.MathFramework;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Agilent.SA.Measurements;

namespace Agilent.SA.Measurements.Acpr
{
    /// <summary>
    /// Derived classes supply the per-offset BS and MS parameter arrays, the selected-offset
    /// parameter and the RRC filter panel type through the abstract members below.
    /// </summary>
    abstract class MethodPanelInfoBase : SoftPanelInfo
    {
        /// <summary>
        /// Taken from args[0] and stays null if args is null or empty or holds no AcprMeasurement.
        /// UpdatePanel reads MeasurementMode through it.
        /// </summary>
        protected AcprMeasurement _theMeas;
        /// <summary>
        /// Exposed through Selections and never assigned in this class. The setup methods rebind
        /// its BindParameter to the array element currently being edited.
        /// </summary>
        protected OneOfNInfoList _selections;
        /// <summary>
        /// Only "OffsetLimitsPanel" and "ConfigCarrierPanel" change behaviour. With any other
        /// value, including null, no events are wired, UpdatePanel does nothing and
        /// SetNameTitleAndHelp leaves Name, Title and HelpContext untouched.
        /// </summary>
        protected string _type;

        /// <summary>
        /// Per-offset alpha values. Each element is subscribed on the offset panel, and the value
        /// at the selected offset is shown in the RRC key text.
        /// </summary>
        protected abstract IDoubleParameterArray OffsetFilterAlphaArrayMS { get; }

        protected abstract IDoubleParameterArray OffsetFilterAlphaArrayBS { get; }

        /// <summary>
        /// Its Value, cast to int, is the zero-based index into every offset array below.
        /// </summary>
        protected abstract IEnumParameter SelectedOffset { get; }

        protected abstract IEnumParameterArray OffsetMethodArrayBS_Ui { get; }

        /// <summary>
        /// Per-offset flag where true means RRC filtered. It decides which of the two keys is lit.
        /// The matching _Ui enum array is what the selection list binds to.
        /// </summary>
        protected abstract IBooleanParameterArray OffsetMethodArrayBS { get; }

        protected abstract IEnumParameterArray OffsetMethodArrayMS_Ui { get; }

        protected abstract IBooleanParameterArray OffsetMethodArrayMS { get; }

        /// <summary>
        /// Panel type that the RRC key opens. It is activated with the measurement and _type as
        /// arguments.
        /// </summary>
        protected abstract Type GetRrcFilterPanelType();


        protected MethodPanelInfoBase(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            // An early return leaves both fields null, so neither panel type matches later.
            if (args == null || args.Length == 0) return;
            _theMeas = args[0] as AcprMeasurement;
            // The "as" cast gives null for a non-string argument, which disables all type-specific
            // behaviour.
            _type = args[1] as string;
        }

        /// <summary>
        /// One-based carrier number; UpdatePanel subtracts 1 before indexing. Virtual so a derived
        /// panel can read it from another dictionary key.
        /// </summary>
        protected virtual IIntParameter SelectedCarrier
        {
            get { return _dataDictionary.SafeGet<IIntParameter>("AcpSelectedCarrier"); }
        }

        /// <summary>
        /// Outside the LTE and OFDMA50 modes, this chooses between the BTS and MS arrays.
        /// </summary>
        IEnumParameter<RadioDevice> DeviceSelection
        {
            get { return _dataDictionary.SafeGet<IEnumParameter<RadioDevice>>("Radio Device"); }
        }

        protected IEnumParameter MeasMethod
        {
            get { return _dataDictionary.SafeGet<IEnumParameter>("AcpMeasurementMethod"); }
        }

        /// <summary>
        /// Carrier arrays are indexed with the carrier number minus one. Their elements are not
        /// subscribed, so an alpha edit does not by itself refresh the carrier text.
        /// </summary>
        protected IDoubleParameterArray CarrierFilterAlphaBS
        {
            get { return _dataDictionary.SafeGet<IDoubleParameterArray>("AcpCarrierFilterAlphaArray_BS"); }
        }

        protected IEnumParameterArray CarrierMethodArrayBS
        {
            get { return _dataDictionary.SafeGet<IEnumParameterArray>("AcpCarrierMethodArray_BS"); }
        }

        protected IDoubleParameterArray CarrierFilterAlphaMS
        {
            get { return _dataDictionary.SafeGet<IDoubleParameterArray>("AcpCarrierFilterAlphaArray_MS"); }
        }

        protected IEnumParameterArray CarrierMethodArrayMS
        {
            get { return _dataDictionary.SafeGet<IEnumParameterArray>("AcpCarrierMethodArray_MS"); }
        }


        protected AcprMeasurement TheMeas
        {
            get { return _theMeas; }
        }

        /// <summary>
        /// IntegBwKey and RrcWeightKey act as a two-key radio pair at positions 0 and 1, and both
        /// are built by the Create methods below.
        /// </summary>
        protected IOneOfNSelectionSoftKeyInfo IntegBwKey { get; set; }

        protected IOneOfNSelectionBranchSoftKeyInfo RrcWeightKey { get; set; }

        protected OneOfNInfoList Selections
        {
            get { return _selections; }
        }

        /// <summary>
        /// Base initialisation runs first, then the parameter events are wired.
        /// </summary>
        public override void InitializePanelInfo()
        {
            base.InitializePanelInfo();
            AddEventInfos();
        }

        /// <summary>
        /// The offset panel listens to method, device, selected offset and every alpha element of
        /// both arrays. The carrier panel listens only to method, device and selected carrier.
        /// </summary>
        void AddEventInfos()
        {
            if (IsOffsetLimitsPanel())
            {
                AddEventInfo(MeasMethod, new EventHandler(OnMeasMethodChanged), "AfterValueChanged", true);
                AddEventInfo(DeviceSelection, new EventHandler(UpdatePanel), "AfterValueChanged", true);
                AddEventInfo(SelectedOffset, new EventHandler(UpdatePanel), "AfterValueChanged", true);
                // Each alpha element is subscribed separately, so editing any offset's alpha
                // refreshes the text shown for the selected offset.
                foreach (IDoubleParameter filter in OffsetFilterAlphaArrayBS)
                    AddEventInfo(filter, new EventHandler(UpdatePanel), "AfterValueChanged", true);
                foreach (IDoubleParameter filter in OffsetFilterAlphaArrayMS)
                    AddEventInfo(filter, new EventHandler(UpdatePanel), "AfterValueChanged", true);
            }
            else if (IsConfigCarrierPanel())
            {
                AddEventInfo(MeasMethod, new EventHandler(OnMeasMethodChanged), "AfterValueChanged", true);
                AddEventInfo(DeviceSelection, new EventHandler(UpdatePanel), "AfterValueChanged", true);
                AddEventInfo(SelectedCarrier, new EventHandler(UpdatePanel), "AfterValueChanged", true);
            }
        }

        /// <summary>
        /// Exact, case-sensitive string comparison.
        /// </summary>
        bool IsConfigCarrierPanel()
        {
            return _type == "ConfigCarrierPanel";
        }

        bool IsOffsetLimitsPanel()
        {
            return _type == "OffsetLimitsPanel";
        }

        /// <summary>
        /// Both panel types share one title and differ in name and help context.
        /// </summary>
        protected void SetNameTitleAndHelp(int helpContextForOffsetLimitPanel, int helpContextForCarrierMethodPanel)
        {
            if (IsOffsetLimitsPanel())
            {
                Name = "OffsetMethodPanel";
                Title = ResourceCatalog.SoftpanelResources.MethodTitle;
                HelpContext = helpContextForOffsetLimitPanel;
            }
            else if (IsConfigCarrierPanel())
            {
                Name = "CarrierMethodPanel";
                Title = ResourceCatalog.SoftpanelResources.MethodTitle;
                HelpContext = helpContextForCarrierMethodPanel;
            }
        }

        /// <summary>
        /// Builds the RRC key as a branch into the RRC filter panel and passes _type along. It
        /// starts unlit with a generic alpha text until UpdatePanel writes the actual value.
        /// </summary>
        protected void CreateRrcWeightKey(int helpContext)
        {
            RrcWeightKey = SoftKeyInfoFactory.CreateInstance(RrcWeightKey);
            RrcWeightKey.BranchContext = new SoftPanelActivationInfo(GetRrcFilterPanelType(), new object[] { TheMeas, _type });
            RrcWeightKey.ButtonData = OffsetMethod.RrcWeighted;
            RrcWeightKey.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.Physical | Agilent.SA.AppCommon.BranchStyle.Front;
            RrcWeightKey.Enabled = true;
            RrcWeightKey.HelpContext = helpContext;
            RrcWeightKey.IndirectText = ResourceCatalog.SoftpanelResources.AlphaIndirect;
            RrcWeightKey.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Unlighted;
            RrcWeightKey.SetMultilineLabels(ResourceCatalog.SoftpanelResources.RrcWeighted);
            RrcWeightKey.Name = "_rrcWeight";
            RrcWeightKey.Position = 1;
            RrcWeightKey.UserEnabled = true;
            RrcWeightKey.Visible = true;
            RrcWeightKey.Click += new EventHandler(RRCWeightBtn_Click);

            Add(RrcWeightKey);
        }

        /// <summary>
        /// Unlike the RRC key, this key uses an immediate-action style with ReturnToPrevious as its
        /// branch context instead of opening another panel.
        /// </summary>
        protected void CreateIntegBwKey(int helpContext)
        {
            IntegBwKey = SoftKeyInfoFactory.CreateInstance(IntegBwKey);
            IntegBwKey.ButtonData = OffsetMethod.IntegrationBw;
            IntegBwKey.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Physical;
            IntegBwKey.BranchContext = ReturnToPrevious;
            IntegBwKey.Enabled = true;
            IntegBwKey.HelpContext = helpContext;
            IntegBwKey.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Unlighted;
            IntegBwKey.SetMultilineLabels(ResourceCatalog.SoftpanelResources.IntegBw);
            IntegBwKey.Name = "_integBw";
            IntegBwKey.Position = 0;
            IntegBwKey.UserEnabled = true;
            IntegBwKey.Visible = true;
            IntegBwKey.Click += new EventHandler(IntegBWBtn_Click);

            Add(IntegBwKey);
        }

        /// <summary>
        /// Click handlers only swap which key of the pair is shown checked.
        /// </summary>
        private void IntegBWBtn_Click(object sender, EventArgs e)
        {
            IntegBwKey.KeyState = Agilent.SA.AppCommon.SoftKeyStates.RadioChecked;
            RrcWeightKey.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Unlighted;
        }

        private void RRCWeightBtn_Click(object sender, EventArgs e)
        {
            IntegBwKey.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Unlighted;
            RrcWeightKey.KeyState = Agilent.SA.AppCommon.SoftKeyStates.RadioChecked;
        }

        /// <summary>
        /// Event entry point; the work is queued through ParentControl, so the keys change after
        /// this handler returns.
        /// </summary>
        void OnMeasMethodChanged(object sender, EventArgs e)
        {
            ParentControl.SafeBeginInvoke(new MethodInvoker(OnMeasMethodChanged));
        }

        /// <summary>
        /// Four methods enable both keys and the all-carriers max-hold method disables both. Any
        /// other method value leaves Enabled unchanged.
        /// </summary>
        void OnMeasMethodChanged()
        {
            if (MeasMethod != null)
            {
                switch ((AclrEnum.MeasurementMethod)MeasMethod.Value)
                {
                    case AclrEnum.MeasurementMethod.Average:
                    case AclrEnum.MeasurementMethod.MaxHoldBaseband:
                    case AclrEnum.MeasurementMethod.MaxHoldTotalLog:
                    case AclrEnum.MeasurementMethod.MaxHoldTotalPower:
                        IntegBwKey.Enabled = true;
                        RrcWeightKey.Enabled = true;
                        break;
                    case AclrEnum.MeasurementMethod.MaxHoldBaseband_AllCarriers:
                        IntegBwKey.Enabled = false;
                        RrcWeightKey.Enabled = false;
                        break;
                }
            }
        }

        void UpdatePanel(object sender, EventArgs e)
        {
            // The lambda picks the parameterless overload, which matches MethodInvoker.
            ParentControl.SafeBeginInvoke(new MethodInvoker(() => UpdatePanel()));
        }

        /// <summary>
        /// LTE variants and OFDMA50 always use BS arrays whatever the device. Every other mode,
        /// W_CDMA included, chooses by device, and a null device or one other than BTS or MS leaves
        /// the panel unchanged.
        /// </summary>
        void UpdatePanel()
        {
            if (IsOffsetLimitsPanel())
            {
                var selectedOffset = SelectedOffset;
                var device = DeviceSelection;
                if (selectedOffset != null)
                {
                    switch (TheMeas.MeasurementMode)
                    {
                        case MeasMode.LTE:
                        case MeasMode.LTE_FDD:
                        case MeasMode.LTE_ACLR_FDD:
                        case MeasMode.LTE_TDD:
                        case MeasMode.LTE_ACLR_TDD:
                        case MeasMode.LTE_2Tx:
                        case MeasMode.LTE_ACLR_2Tx:
                        case MeasMode.LTE_2Tx_FDD:
                        case MeasMode.LTE_2Tx_TDD:
                        case MeasMode.OFDMA50:
                            SetupPanelWithBSForOffset((int)selectedOffset.Value);
                            break;

                        case MeasMode.W_CDMA:
                        default:
                            if (device != null)
                            {
                                switch ((RadioDevice)device.Value)
                                {
                                    case RadioDevice.BTS:
                                        SetupPanelWithBSForOffset((int)selectedOffset.Value);
                                        break;
                                    case RadioDevice.MS:
                                        SetupPanelWithMSForOffset((int)selectedOffset.Value);
                                        break;
                                }
                            }
                            break;
                    }
                }
            }
            else if (IsConfigCarrierPanel())
            {
                var modeRadioIndexEx = SelectedCarrier;
                if (modeRadioIndexEx != null)
                {
                    // Converts the one-based carrier to an array index: carrier 1 gives index 0,
                    // carrier 3 gives index 2.
                    int index = modeRadioIndexEx.Value - 1;
                    switch (TheMeas.MeasurementMode)
                    {
                        case MeasMode.LTE:
                        case MeasMode.LTE_FDD:
                        case MeasMode.LTE_ACLR_FDD:
                        case MeasMode.LTE_TDD:
                        case MeasMode.LTE_ACLR_TDD:
                        case MeasMode.LTE_2Tx:
                        case MeasMode.LTE_ACLR_2Tx:
                        case MeasMode.LTE_2Tx_FDD:
                        case MeasMode.LTE_2Tx_TDD:
                        case MeasMode.OFDMA50:
                            SetupPanelWithBSForCarrier(index);
                            break;

                        case MeasMode.W_CDMA:
                        default:
                            IEnumParameter device = DeviceSelection;
                            if (device != null)
                            {
                                switch ((RadioDevice)device.Value)
                                {
                                    case RadioDevice.BTS:
                                        SetupPanelWithBSForCarrier(index);
                                        break;
                                    case RadioDevice.MS:
                                        SetupPanelWithMSForCarrier(index);
                                        break;
                                }
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Carrier setups rebind the list and text but, unlike the offset setups, leave the key lit
        /// states alone.
        /// </summary>
        void SetupPanelWithBSForCarrier(int index)
        {
            Selections.BindParameter = (IParameter)CarrierMethodArrayBS[index];
            // The text is built as "[", the alpha label, a space, the element's ToString() and
            // "]".
            RrcWeightKey.IndirectText = "[" + ResourceCatalog.SoftpanelResources.Alpha + " " + CarrierFilterAlphaBS[index].ToString() + "]";
        }

        void SetupPanelWithMSForCarrier(int index)
        {
            Selections.BindParameter = (IParameter)CarrierMethodArrayMS[index];
            RrcWeightKey.IndirectText = "[" + ResourceCatalog.SoftpanelResources.Alpha + " " + CarrierFilterAlphaMS[index].ToString() + "]";
        }

        /// <summary>
        /// Lights the key matching the stored boolean, then binds the list to the UI enum element
        /// for the same offset.
        /// </summary>
        void SetupPanelWithBSForOffset(int index)
        {
            if (OffsetMethodArrayBS[index].Value == true)  // RRC Filtered
            {
                IntegBwKey.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Unlighted;
                RrcWeightKey.KeyState = Agilent.SA.AppCommon.SoftKeyStates.RadioChecked;
            }
            else
            {
                IntegBwKey.KeyState = Agilent.SA.AppCommon.SoftKeyStates.RadioChecked;
                RrcWeightKey.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Unlighted;
            }
            Selections.BindParameter = (IParameter)OffsetMethodArrayBS_Ui[index];
            RrcWeightKey.IndirectText = "[" + ResourceCatalog.SoftpanelResources.Alpha + " " + OffsetFilterAlphaArrayBS[index].ToString() + "]";
        }

        /// <summary>
        /// Same as the BS version, but reads the MS arrays.
        /// </summary>
        void SetupPanelWithMSForOffset(int index)
        {
            if (OffsetMethodArrayMS[index].Value == true)  // RRC Filtered
            {
                IntegBwKey.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Unlighted;
                RrcWeightKey.KeyState = Agilent.SA.AppCommon.SoftKeyStates.RadioChecked;
            }
            else
            {
                IntegBwKey.KeyState = Agilent.SA.AppCommon.SoftKeyStates.RadioChecked;
                RrcWeightKey.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Unlighted;
            }
            Selections.BindParameter = (IParameter)OffsetMethodArrayMS_Ui[index];
            RrcWeightKey.IndirectText = "[" + ResourceCatalog.SoftpanelResources.Alpha + " " + OffsetFilterAlphaArrayMS[index].ToString() + "]";
        }
    }
}
