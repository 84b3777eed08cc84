/*
 * Builds a pass/fail soft panel of four one-of-N keys that set the fail condition for the
 * currently selected ACP offset. The constructor stores the measurement from the arguments and
 * then builds and adds the keys. When events connect, the panel subscribes to the "Radio Device"
 * and "AcpSelectedOffset" parameters and rebinds immediately. Each rebind chooses the base station
 * or mobile station fail-condition array from the measurement mode and the radio device. It then
 * binds a fresh one-of-N list to the selected offset's element of that array.
 */
using System;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.Measurements;
using Agilent.SA.MAC;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.Acpr
{    
    /// <summary>
    /// Offset pass/fail soft panel
    /// </summary>
    internal class OffsetFailPanelInfo : SoftPanelInfo 
    {
        private IOneOfNSelectionSoftKeyInfo _absolute;
        private IOneOfNSelectionSoftKeyInfo _relative;
        private IOneOfNSelectionSoftKeyInfo _and;
        private IOneOfNSelectionSoftKeyInfo _or;
        /// <summary>
        /// Assigned only from the first constructor argument, and only when it is an
        /// AcprMeasurement; UpdateContext reads its MeasurementMode to choose between the BS and MS
        /// arrays.
        /// </summary>
        private AcprMeasurement _acpMeas;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dic">IInstrumentDatadictionary</param>
        /// <param name="args">optional arguments</param>
        public OffsetFailPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            // ExtractArgs runs first so the measurement reference exists before any later
            // UpdateContext call; InitializePanel itself only builds keys and never reads it.
            ExtractArgs(args);
            InitializePanel();
        }

        /// <summary>
        /// Extract arguments
        /// </summary>
        /// <param name="args">optional arguments</param>
        private void ExtractArgs(object[] args)
        {
            // A null or empty argument array, or a first element of another type, leaves _acpMeas
            // unassigned.
            if (args != null && args.Length > 0)
            {
                AcprMeasurement meas = args[0] as AcprMeasurement;

                if (meas != null)
                {
                    _acpMeas = meas;
                }
            }            
        }

        private void InitializePanel()
        {
            // Each key is created here, before any of its properties are set below.
            _absolute = SoftKeyInfoFactory.CreateInstance(_absolute);
            _relative = SoftKeyInfoFactory.CreateInstance(_relative);
            _and = SoftKeyInfoFactory.CreateInstance(_and);
            _or = SoftKeyInfoFactory.CreateInstance(_or);            

            // absolute
            _absolute.BranchContext = ReturnToPrevious;
            // The four keys carry distinct FailCondition values in ButtonData (Absolute, Relative,
            // Both, Either); the bound list built in UpdateContextWithBS or UpdateContextWithMS
            // chooses among these.
            _absolute.ButtonData = FailCondition.Absolute;
            _absolute.ButtonStyle = ImmediateActionStyle.Blue;
            _absolute.SetMultilineLabels(SoftpanelResources.Absolute);
            _absolute.Enabled = true;
            _absolute.KeyState = SoftKeyStates.None;
            _absolute.Name = "_absolute";
            _absolute.HelpContext = 7036;

            // relative
            _relative.BranchContext = ReturnToPrevious;
            _relative.ButtonData = FailCondition.Relative;
            _relative.ButtonStyle = ImmediateActionStyle.Blue;
            _relative.SetMultilineLabels(SoftpanelResources.Relative);
            _relative.Enabled = true;                        
            _relative.KeyState = SoftKeyStates.None;
            _relative.Name = "_relative";
            _relative.HelpContext = 7036;

            // &
            _and.BranchContext = ReturnToPrevious;
            // Both pairs with the supplemental text FailIfBothFail, while Either below pairs with
            // FailIfEitherFails.
            _and.ButtonData = FailCondition.Both;
            _and.ButtonStyle = ImmediateActionStyle.Magenta;
            _and.SetMultilineLabels(SoftpanelResources.AbsAndRel);            
            _and.SetMultilineSupplemental(SoftpanelResources.FailIfBothFail);
            _and.Enabled = true;
            _and.KeyState = SoftKeyStates.None;
            _and.Name = "_and";
            _and.HelpContext = 7036;

            // |
            _or.BranchContext = ReturnToPrevious;
            _or.ButtonData = FailCondition.Either;
            _or.ButtonStyle = ImmediateActionStyle.Magenta;                 
            _or.SetMultilineLabels(SoftpanelResources.AbsOrRel);
            _or.SetMultilineSupplemental(SoftpanelResources.FailIfEitherFails);
            _or.Enabled = true;            
            _or.KeyState = SoftKeyStates.None;
            _or.Name = "_or";
            _or.HelpContext = 7036;

            // The keys are added in the same order as the arrays given to each OneOfNInfoList.
            Add(_absolute);
            Add(_relative);
            Add(_and);
            Add(_or);		    

            Name = "OffsetFailPanel";
            Title = SoftpanelResources.FailMaskTitle;
            HelpContext = 7036;
        }

        /// <summary>
        /// The base connection runs first, then the two subscriptions are added; the final
        /// UpdateContext call binds the list to the current offset before any change event arrives.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            IEnumParameter<RadioDevice> selectedBS = _dataDictionary.SafeGet("Radio Device") as IEnumParameter<RadioDevice>;
            if (selectedBS != null)
            {
                selectedBS.AfterValueChanged += OnParameterChanged;
            }

            IEnumParameter selectedOffset = _dataDictionary.SafeGet("AcpSelectedOffset") as IEnumParameter;
            if (selectedOffset != null)
            {
                selectedOffset.AfterValueChanged += OnParameterChanged;
            }

            UpdateContext();
        }

        /// <summary>
        /// Removes exactly the handlers that ConnectEvents added, so the panel stops rebinding
        /// while disconnected; unlike ConnectEvents, it does not refresh the binding.
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            IEnumParameter<RadioDevice> selectedBS = _dataDictionary.SafeGet("Radio Device") as IEnumParameter<RadioDevice>;
            if (selectedBS != null)
            {
                selectedBS.AfterValueChanged -= OnParameterChanged;
            }

            IEnumParameter selectedOffset = _dataDictionary.SafeGet("AcpSelectedOffset") as IEnumParameter;
            if (selectedOffset != null)
            {
                selectedOffset.AfterValueChanged -= OnParameterChanged;
            }
        }

        private void OnParameterChanged(object sender, EventArgs e)
        {
            UpdateContext();
        }

        private void UpdateContext()
        {
            // The mode decides which array is bound: BS-only modes always use BS, and mixed modes
            // defer to the radio device.
            MeasMode mode = _acpMeas.MeasurementMode;

            switch (mode)
            {
                #region BS(both 3GPP and non-3GPP)
                case MeasMode.StandardBS:
                case MeasMode.Nb_StandardBS:
                case MeasMode.Wb_StandardBS:
                case MeasMode.LTEDnlkBs:
                    UpdateContextWithBS();
                    break;

                #endregion BS(both 3GPP and non-3GPP)

                #region mixed: can be either BS or MS

                case MeasMode.StandardMs:
                case MeasMode.StandardRedCap:
                case MeasMode.WCDMABandClassSTD:
                case MeasMode.Nb_StandardMs:
                case MeasMode.Nb_StandardRedCap:
                case MeasMode.Wb_StandardMs:
                case MeasMode.Wb_StandardRedCap:
                case MeasMode.LTEUplkHailuoMs:
                case MeasMode.LTEUplkUdskyMs:
                case MeasMode.LTEUplkZhuoyueMs:
                    // If "Radio Device" is missing or is not an IEnumParameter<RadioDevice>, no
                    // rebind happens and the previously added list stays in place.
                    IEnumParameter<RadioDevice> radioDevice = _dataDictionary.SafeGet("Radio Device") as IEnumParameter<RadioDevice>;
                    if (radioDevice != null)
                    {
                        switch (radioDevice.Value)
                        {
                            case RadioDevice.BTS:
                                UpdateContextWithBS();
                                break;
                            case RadioDevice.MS:
                                UpdateContextWithMS();
                                break;
                            // Any radio device value other than BTS or MS falls back to the BS
                            // array.
                            default:
                                UpdateContextWithBS();
                                break;
                        }
                    }
                    break;

                #endregion mixed: can be either BS or MS

                // Every mode not listed above uses the BS array.
                default:
                    UpdateContextWithBS();
                    break;
            }

        }

        private void UpdateContextWithBS()
        {
            // A new list is built on every call, wrapping the same four keys, so no binding
            // carries over from the previous offset.
            OneOfNInfoList list = new OneOfNInfoList(new IOneOfNSelectionInfo[] { _absolute, _relative, _and, _or});

            IEnumParameter selectedOffset = _dataDictionary.SafeGet("AcpSelectedOffset") as IEnumParameter;
            IEnumParameterArray failConditionBS = _dataDictionary.SafeGet("AcpOffsetFailConditionArrayBS") as IEnumParameterArray;

            // The list is bound only when both lookups succeed; for example, a selected offset
            // value of 2 binds element 2 of the BS array. If either lookup fails, the list is
            // still added, but unbound.
            if (selectedOffset != null && failConditionBS != null)
            {
                list.BindParameter = failConditionBS[(int)selectedOffset.Value];
            }

            // remove default presentation soft panel oneofn info lists
            OneOfNInfoListCollection.Clear();

            // Clearing first leaves exactly one list in the collection, the one built by this
            // call.
            OneOfNInfoListCollection.Add(list);
        }

        /// <summary>
        /// Matches UpdateContextWithBS except that it reads "AcpOffsetFailConditionArrayMS", so the
        /// same four keys edit the mobile station entry for the offset.
        /// </summary>
        private void UpdateContextWithMS()
        {
            OneOfNInfoList list = new OneOfNInfoList(new IOneOfNSelectionInfo[] { _absolute, _relative, _and, _or });

            IEnumParameter selectedOffset = _dataDictionary.SafeGet("AcpSelectedOffset") as IEnumParameter;
            IEnumParameterArray failConditionMS = _dataDictionary.SafeGet("AcpOffsetFailConditionArrayMS") as IEnumParameterArray;

            if (selectedOffset != null && failConditionMS != null)
            {
                list.BindParameter = failConditionMS[(int)selectedOffset.Value];
            }

            // remove default presentation soft panel oneofn info lists
            OneOfNInfoListCollection.Clear();

            OneOfNInfoListCollection.Add(list);
        }
    }
}
