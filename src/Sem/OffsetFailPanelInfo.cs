/*
 * Builds a soft panel of four keys (absolute, relative, and, or) that set a fail-mask value, and
 * binds it to the entry of a per-offset fail-mask parameter array. The constructor first reads the
 * SEM measurement from its arguments, then creates and adds the keys. ConnectEvents listens to the
 * "Radio Device" and "OffsetSelection" parameters and rebinds once at once, and DisconnectEvents
 * removes those handlers. Each rebind chooses the BTS or MS array from the measurement mode and
 * the device, builds a fresh selection list over the same four keys, and makes it the panel's only
 * selection list.
 */
using System;
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.MAC.Sem;
using Agilent.SA.Measurements;
using Agilent.SA.AppCommon;
using Agilent.SA.Types;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.Sem
{
    public class OffsetFailPanelInfo : SoftPanelInfo
    {
        #region Protected member variables

        /// <summary>
        /// The four keys are grouped into one selection list per rebind, so choosing a key applies
        /// its FailMask value to whichever array entry the list is bound to at that moment.
        /// </summary>
        protected IOneOfNSelectionSoftKeyInfo _and;
        protected IOneOfNSelectionSoftKeyInfo _or;
        protected IOneOfNSelectionSoftKeyInfo _absolute;
        protected IOneOfNSelectionSoftKeyInfo _relative;

        /// <summary>
        /// Assigned only when the first constructor argument is a SemMeasurement, otherwise it
        /// stays null; UpdateContext reads its MeasurementMode on every rebind.
        /// </summary>
        protected SemMeasurement _semMeas;
        #endregion

        #region Construction

        /// <summary>
        /// The measurement is taken from args before the keys are built, but no parameter is bound
        /// here; binding waits for ConnectEvents.
        /// </summary>
        public OffsetFailPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            ExtractArgs(args);
            InitializePanel();
        }
        private void ExtractArgs(object[] args)
        {
            // A null or empty array, or a first element of another type, leaves _semMeas
            // unchanged, and any further elements are ignored.
            if ((args != null) && (args.Length > 0))
            {
                SemMeasurement meas = args[0] as SemMeasurement;
                if (meas != null)
                {
                    _semMeas = meas;
                }
            }
        }
        private void InitializePanel()
        {
            #region And Key

            // The factory result is cast to the selection-key interface, and ButtonData holds the
            // FailMask value this key stands for within the selection list.
            _and = SoftKeyInfoFactory.CreateInstance(_and) as IOneOfNSelectionSoftKeyInfo;

            _and.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _and.ButtonData = FailMask.And;
            // And and Or use the multiline radio style with a supplemental line that states the
            // combined rule, while Absolute and Relative below use the OnOff style with a label
            // only.
            _and.ButtonStyle = ImmediateActionStyle.MultilineRadio;
          
            _and.SetMultilineLabels(SoftpanelResources.AbsAndRel);
            _and.SetMultilineSupplemental(SoftpanelResources.FailIfBothFail);
            _and.HelpContext = 9033;
            _and.Enabled = true;
            _and.KeyState = SoftKeyStates.Normal;
            _and.Name = "_and";                

            #endregion And Key

            #region Or Key

            _or = SoftKeyInfoFactory.CreateInstance(_or) as IOneOfNSelectionSoftKeyInfo;

            _or.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _or.ButtonData = FailMask.Or;
            _or.ButtonStyle = ImmediateActionStyle.MultilineRadio;    

            _or.SetMultilineLabels(SoftpanelResources.AbsOrRel);
            _or.SetMultilineSupplemental(SoftpanelResources.FailIfEitherFails);
            _or.HelpContext = 9033;
            _or.Enabled = true;
            _or.KeyState = SoftKeyStates.Normal;
            _or.Name = "_or";

            #endregion Or Key            

            #region Absolute Key

            _absolute = SoftKeyInfoFactory.CreateInstance(_absolute) as IOneOfNSelectionSoftKeyInfo;

            _absolute.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _absolute.ButtonData = FailMask.Absolute;
            _absolute.ButtonStyle = ImmediateActionStyle.OnOff;    

            _absolute.SetMultilineLabels(SoftpanelResources.Absolute);
            _absolute.HelpContext = 9033;
            _absolute.Enabled = true;
            _absolute.KeyState = SoftKeyStates.Normal;
            _absolute.Name = "_absolute";

            #endregion Absolute Key

            #region Relative Key

            _relative = SoftKeyInfoFactory.CreateInstance(_relative) as IOneOfNSelectionSoftKeyInfo;

            _relative.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _relative.ButtonData = FailMask.Relative;
            _relative.ButtonStyle = ImmediateActionStyle.OnOff;    

            _relative.SetMultilineLabels(SoftpanelResources.Relative);
            _relative.HelpContext = 9033;
            _relative.Enabled = true;
            _relative.KeyState = SoftKeyStates.Normal;        
            _relative.Name = "_relative";

            #endregion Relative Key

            #region finalize panel

            // Keys are added as absolute, relative, and, or, the same order in which
            // UpdateContextWithBS and UpdateContextWithMS build each selection list.
            Add(_absolute);
            Add(_relative);
            Add(_and);
            Add(_or);

            Name = "OffsetFailPanel";
            Title = SoftpanelResources.FailMaskTitle;
            HelpContext = 9033;

            #endregion finalize panel
        }
        /// <summary>
        /// The same handler serves both parameters, since a change to either the device or the
        /// chosen offset alters which array entry the panel should edit; the final UpdateContext
        /// call binds the panel before any change arrives.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            IEnumParameter<RadioDevice> deviceSelection = _dataDictionary.SafeGet<IEnumParameter<RadioDevice>>(
                                                                "Radio Device");
            if (deviceSelection != null)
            {
                deviceSelection.AfterValueChanged += new EventHandler(OnParameterChanged);
            }

            IEnumParameter offsetSelection = _dataDictionary.SafeGet("OffsetSelection") as IEnumParameter;
            if (offsetSelection != null)
            {
                offsetSelection.AfterValueChanged += new EventHandler(OnParameterChanged);
            }

            UpdateContext();
        }

        /// <summary>
        /// Removing a newly created EventHandler works because delegates compare equal by target
        /// and method, so it detaches the handler added in ConnectEvents.
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            IEnumParameter<RadioDevice> deviceSelection = _dataDictionary.SafeGet<IEnumParameter<RadioDevice>>(
                                                                "Radio Device");
            if (deviceSelection != null)
            {
                deviceSelection.AfterValueChanged -= new EventHandler(OnParameterChanged);
            }

            IEnumParameter selOffset = _dataDictionary.SafeGet("OffsetSelection") as IEnumParameter;
            if (selOffset != null)
            {
                selOffset.AfterValueChanged -= new EventHandler(OnParameterChanged);
            }
        }
        #endregion Construction

        #region Event Handlers

        protected virtual void OnParameterChanged(object sender, EventArgs e)
        {
            UpdateContext();
        }

        /// <summary>
        /// The first group of modes always uses the BTS array, and any mode not listed also falls
        /// to the BTS array. The second group follows the radio device: MS selects the MS array,
        /// while BTS or any other value selects BTS. For example, BurstSpectrumChPowerVsDelayTime
        /// with device MS binds OffsetLimitFailMaskMS.
        /// </summary>
        protected virtual void UpdateContext()
        {     
            IEnumParameter<RadioDevice> deviceSelection = _dataDictionary.SafeGet<IEnumParameter<RadioDevice>>(
                                                                "Radio Device");

            switch (_semMeas.MeasurementMode)
            {
                case MeasMode.BurstSpectrum:
                case MeasMode.BurstSpectrumMultiCarrier:
                case MeasMode.BurstSpectrumVsFrequency:
                case MeasMode.BurstSpectrumVsTime:
                case MeasMode.BurstSpectrumTxStabilityLess250k:
                case MeasMode.Burst:
                case MeasMode.TxStabilityCaps:
                    UpdateContextWithBS();
                    break;
                case MeasMode.BurstSpectrumMulticarrierWorldWideTest:
                case MeasMode.BurstSpectrumMulticarrierWorldWideTestMarkingIMD:
                case MeasMode.BurstSpectrumMulticarrierWorldWideTestMarkingSpectralEmission:
                case MeasMode.BurstSpectrumMulticarrierWorldWideTestMarkingTotal:
                case MeasMode.BurstSpectrumTxStabilityGreaterEqualTo250k:
                case MeasMode.BurstSpectrumChPowerVsDelayFreq:
                case MeasMode.BurstSpectrumChPowerVsDelayTime:
                case MeasMode.BurstSpectrumChPowerVsDelayTimeFreq:
                    // If "Radio Device" is not found in these modes, neither update method runs,
                    // and the collection keeps the list from the previous rebind.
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
        /// <summary>
        /// A new list object is built on every call. It is bound to the BTS array entry indexed by
        /// the OffsetSelection value cast to int, so a selection value of 2 binds failmaskArray[2].
        /// </summary>
        protected virtual void UpdateContextWithBS()
        {            
            OneOfNInfoList softPanel = new OneOfNInfoList(new IOneOfNSelectionInfo[] { _absolute, _relative, _and, _or });

            IEnumParameter offsetSelection = _dataDictionary.SafeGet("OffsetSelection") as IEnumParameter;
            IEnumParameterArray failmaskArray = _dataDictionary.SafeGet("OffsetLimitFailMaskBTS") as IEnumParameterArray;

            // If either parameter is missing, the list is still installed but has no bound
            // parameter.
            if ((offsetSelection != null) && (failmaskArray != null))
            {
                softPanel.BindParameter = (IParameter)failmaskArray[(int)offsetSelection.Value];
            }
            
            // this is a bit ugly... shallow copy won't clean content from previous oneofn soft panel
            this.OneOfNInfoListCollection.Clear();
            // Clearing first leaves exactly one selection list in the collection, the one bound to
            // the current offset and device.
            this.OneOfNInfoListCollection.Add(softPanel);
        }
        /// <summary>
        /// Mirrors UpdateContextWithBS but reads OffsetLimitFailMaskMS, using the same offset-index
        /// rule.
        /// </summary>
        protected virtual void UpdateContextWithMS()
        {
            OneOfNInfoList softPanel = new OneOfNInfoList(new IOneOfNSelectionInfo[] { _absolute, _relative, _and, _or });

            IEnumParameter offsetSelection = _dataDictionary.SafeGet("OffsetSelection") as IEnumParameter;
            IEnumParameterArray failmaskArray = _dataDictionary.SafeGet("OffsetLimitFailMaskMS") as IEnumParameterArray;

            if ((offsetSelection != null) && (failmaskArray != null))
            {             
                softPanel.BindParameter = (IParameter)failmaskArray[(int)offsetSelection.Value];
            }

            // this is a bit ugly... shallow copy won't clean content from previous oneofn soft panel
            this.OneOfNInfoListCollection.Clear();
            this.OneOfNInfoListCollection.Add(softPanel);
        }
        #endregion Event Handlers
    }
}
