/*
 * Builds the limits soft panel for ACP offsets. It has a key that branches to an offset picker,
 * keys for absolute, carrier-relative and PSD-relative limits, and a fail-condition key with a
 * four-entry menu. The abstract base does all construction and binding, but it reads every data
 * dictionary key name and help id through members that the derived class supplies.
 * OffsetLimitKeyPanelInfo fills these with the ACP names for base station (BS) and mobile station
 * (MS). After InitializePanelInfo, a change to "Radio Device" or to the selected offset calls
 * UpdateContext, which picks the BS or MS arrays and binds each limit key to the element at the
 * selected offset.
 */
using System;
using System.Drawing;

using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.SA.Types.Design;

namespace Agilent.SA.Measurements.Acpr
{
    internal class OffsetLimitKeyPanelInfo : OffsetLimitKeyPanelInfoBase
    {
        #region Constructor, Initialization

        /// <summary>
        /// The key names are set here, after the base constructor has finished. They are therefore
        /// not available during the base constructor, but they are set by the time
        /// InitializePanelInfo reads them.
        /// </summary>
        public OffsetLimitKeyPanelInfo(IDataDictionary dic, object[] args) : base(dic, args)
        {
            OffsetCarRelLimArrayBs = "AcpOffsetCarrierRelativeLimitArrayBS";      
            OffsetFailConditionArrayBs = "AcpOffsetFailConditionArrayBS";         
            OffsetAbsLimitArrayBs = "AcpOffsetAbsoluteLimitArrayBS";               
            OffsetPsdRelLimArrayBs = "AcpOffsetPsdRelativeLimitArrayBS";          
         
            OffsetCarRelLimArrayMs = "AcpOffsetCarrierRelativeLimitArrayMS";        
            OffsetFailConditionArrayMs = "AcpOffsetFailConditionArrayMS";       
            OffsetAbsLimitArrayMs = "AcpOffsetAbsoluteLimitArrayMS";             
            OffsetPsdRelLimArrayMs = "AcpOffsetPsdRelativeLimitArrayMS";    

            // Name of the enum parameter whose value is the current offset. Its integer value
            // indexes every limit array.
            SelectedOffset = "AcpSelectedOffset";
        }

        /// <summary>
        /// Help id passed to the offset picker opened from the _offset key.
        /// </summary>
        protected override int OffsetPanelHelpId()
        {
            return (int)AcpHelp.Limits;
        }

        /// <summary>
        /// Called from InitializePanelInfo after the keys exist. The _fail help id set here is
        /// copied into the fail-condition menu and into each of its entries.
        /// </summary>
        protected override void AddHelpContexts()
        {
            this._offset.HelpContext = (int)AcpHelp.Limits;
            this._absLimit.HelpContext = (int)AcpHelp.AbsoluteLimits;
            this._fail.HelpContext = (int)AcpHelp.FailCondition;
            this._relLimitCar.HelpContext = (int)AcpHelp.CarrRelLimit;
            this._relLimitPSD.HelpContext = (int)AcpHelp.PsdRelLimit;
            HelpContext = (int)AcpHelp.LimitsSoftPanel;
        }

        #endregion //Constructor, Initialization
     
    }

	internal abstract class OffsetLimitKeyPanelInfoBase : SoftPanelInfo
	{
        #region Member variables

        /// <summary>
        /// The five keys are null until InitializePanelInfo creates them through
        /// SoftKeyInfoFactory. UpdateContextOfOffsetParameters then points the limit keys at array
        /// elements.
        /// </summary>
        protected IOneOfNBranchSoftKeyInfo	_offset;
        protected IActiveFunctionSoftKeyInfo	_absLimit;
        protected IOneOfNBranchSoftKeyInfo  _fail;
        protected IActiveFunctionSoftKeyInfo	_relLimitCar;
        protected IActiveFunctionSoftKeyInfo	_relLimitPSD;

	    /// <summary>
	    /// Measurement whose MeasurementMode chooses between the BS and MS arrays in UpdateContext.
	    /// It must be supplied as the first constructor argument before any parameter change is
	    /// handled.
	    /// </summary>
	    private AcprMeasurement _acpMeas;

	    protected abstract int OffsetPanelHelpId();

        protected abstract void AddHelpContexts();

        #endregion //Member variables

        #region Constructor, Initialization

        protected OffsetLimitKeyPanelInfoBase(IDataDictionary dic, object[] args) : base(dic, args)
		{
            ExtraceArgs(args);
		}

        /// <summary>
        /// Data dictionary key names read by the base class. A subclass must set them before
        /// InitializePanelInfo, and each limit array needs an element for every value the
        /// selected-offset parameter can take.
        /// </summary>
        protected string SelectedOffset { get; set; }

        protected string OffsetPsdRelLimArrayBs { get; set; }

        protected string OffsetAbsLimitArrayBs { get; set; }

        protected string OffsetFailConditionArrayBs { get; set; }

        protected string OffsetCarRelLimArrayBs { get; set; }

        protected string OffsetPsdRelLimArrayMs { get; set; }

        protected string OffsetCarRelLimArrayMs { get; set; }

        protected string OffsetFailConditionArrayMs { get; set; }

        protected string OffsetAbsLimitArrayMs { get; set; }
	    /// <summary>
	    /// Keeps the measurement only when the first argument is an AcprMeasurement; otherwise
	    /// _acpMeas keeps its current value.
	    /// </summary>
	    protected void ExtraceArgs(object[] args)
	    {
            if (args != null && args.Length > 0)
            {
                var meas = args[0] as AcprMeasurement;
                if (meas != null)
                    _acpMeas = meas;
            }
	    }

        public override void InitializePanelInfo()
        {
            base.InitializePanelInfo();

            _offset = SoftKeyInfoFactory.CreateInstance(_offset);
            _absLimit = SoftKeyInfoFactory.CreateInstance(_absLimit);
            _relLimitCar = SoftKeyInfoFactory.CreateInstance(_relLimitCar);
            _relLimitPSD = SoftKeyInfoFactory.CreateInstance(_relLimitPSD);
            _fail = SoftKeyInfoFactory.CreateInstance(_fail);

            // Runs after the keys are created, because it writes their HelpContext. It also runs
            // before the fail menu is built, because the menu copies _fail.HelpContext.
            AddHelpContexts();

            // Selecting this key opens OffsetPanelInfo with the dictionary, the subclass's help id
            // and the selected-offset key name, so that panel edits the same parameter this panel
            // listens to.
            _offset.BranchContext = new SoftPanelActivationInfo(typeof(OffsetPanelInfo), new object[]{_dataDictionary, OffsetPanelHelpId(), SelectedOffset});
            _offset.ButtonStyle = OneOfNBranchStyle.Static;
            _offset.SetMultilineLabels(ResourceCatalog.SoftpanelResources.SelectOffset);
            _offset.Enabled = true;
            _offset.KeyState = SoftKeyStates.Normal;
            _offset.Name = "_offset";


            _absLimit.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.Static;
            _absLimit.SetMultilineLabels(ResourceCatalog.SoftpanelResources.AbsLimit);
            _absLimit.Enabled = true;
            _absLimit.KeyState = SoftKeyStates.Normal;
            _absLimit.Name = "_absLimit";

            _relLimitCar.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.Static;
            _relLimitCar.SetMultilineLabels(ResourceCatalog.SoftpanelResources.RelLimitCar);
            _relLimitCar.Enabled = true;
            _relLimitCar.KeyState = SoftKeyStates.Normal;
            _relLimitCar.Name = "_relLimitCar";

            _relLimitPSD.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.Static;
            _relLimitPSD.SetMultilineLabels(ResourceCatalog.SoftpanelResources.RelLimitPsd);
            _relLimitPSD.Enabled = true;
            _relLimitPSD.KeyState = SoftKeyStates.Normal;
            _relLimitPSD.Name = "_relLimitPSD";

            // The menu lists four FailCondition values. The two combined entries carry an extra
            // label describing when the offset fails.
            OneOfNMenuInfo failConditionMenu = new OneOfNMenuInfo();
            failConditionMenu.HelpContext = _fail.HelpContext;
            failConditionMenu.Title = ResourceCatalog.SoftpanelResources.FailMaskTitle;
            failConditionMenu.Add(FailCondition.Absolute, ResourceCatalog.SoftpanelResources.Absolute, null, null, _fail.HelpContext, (Image)null);
            failConditionMenu.Add(FailCondition.Relative, ResourceCatalog.SoftpanelResources.Relative, null, null, _fail.HelpContext, (Image)null);
            failConditionMenu.Add(FailCondition.AbsAndRel, ResourceCatalog.SoftpanelResources.AbsAndRel, ResourceCatalog.SoftpanelResources.FailIfBothFail, null, _fail.HelpContext, (Image)null);
            failConditionMenu.Add(FailCondition.AbsOrRel, ResourceCatalog.SoftpanelResources.AbsOrRel, ResourceCatalog.SoftpanelResources.FailIfEitherFails, null, _fail.HelpContext, (Image)null);


            _fail.OneOfNMenuInfo = failConditionMenu;
            _fail.AutoExpandOneOfNMenu = true;
            _fail.ButtonStyle = OneOfNBranchStyle.Static;
            _fail.SetMultilineLabels(ResourceCatalog.SoftpanelResources.FailMask);
            _fail.Enabled = true;
            _fail.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            _fail.Name = "_fail";


            Add(_offset);
            Add(_absLimit);
            Add(_relLimitCar);
            Add(_relLimitPSD);
            Add(_fail);

            Title = ResourceCatalog.SoftpanelResources.LimitsTitle;
            Name = "Limits";

            // AddEventInfo registers OnParameterChanged on each parameter's AfterValueChanged
            // event, so a device switch or a new offset selection rebinds every key.
            IEnumParameter<RadioDevice> radioDevice = _dataDictionary.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
            IEnumParameter curOffset = _dataDictionary.SafeGet<IEnumParameter>(this.SelectedOffset);
            AddEventInfo(radioDevice, this.OnParameterChanged, "AfterValueChanged", true);
            AddEventInfo(curOffset, this.OnParameterChanged, "AfterValueChanged", true);
        }

        void OnParameterChanged(object sender, EventArgs e)
        {
            UpdateContext();
        }

        void UpdateContext()
        {
            // Points the _offset key at the selected-offset parameter so it shows the current
            // choice.
            var offsetFreq = _dataDictionary.SafeGet(this.SelectedOffset) as IEnumParameter;
            if (offsetFreq != null)
                _offset.SelectedEnumParameter = offsetFreq;

            // Requires a measurement from the constructor arguments, just as UpdatePanel-style
            // bindings do elsewhere.
            var measMode = _acpMeas.MeasurementMode;
            switch (measMode)
            {
                // Spe modes always use the BS arrays.
                case MeasMode.SpeAcp:
                case MeasMode.SpeMask:
                case MeasMode.SpeCcdf:
                case MeasMode.SpeObw:
                    UpdateContextOfOffsetParameters(this.OffsetAbsLimitArrayBs, this.OffsetFailConditionArrayBs, this.OffsetCarRelLimArrayBs, this.OffsetPsdRelLimArrayBs);
                    break;
                case MeasMode.WAcp:
                case MeasMode.WMask:
                case MeasMode.MsrAcp:
                case MeasMode.MsrMask:
                case MeasMode.MsrCcdf:
                case MeasMode.MsrObw:
                case MeasMode.LteAcp:
                case MeasMode.LteMask:
                case MeasMode.D5GNRACLRMs:
                case MeasMode.D5GNRObwMs:
                    // For these modes the device decides: MS uses the MS arrays, while BTS and any
                    // other value use BS. If the parameter is missing, no limit key is rebound and
                    // each key keeps its previous element.
                    var radioDevice = _dataDictionary.SafeGet("Radio Device") as IEnumParameter<RadioDevice>;
                    if (radioDevice != null)
                    {
                        switch (radioDevice.Value)
                        {
                            case RadioDevice.BTS:
                                UpdateContextOfOffsetParameters(this.OffsetAbsLimitArrayBs, this.OffsetFailConditionArrayBs, this.OffsetCarRelLimArrayBs, this.OffsetPsdRelLimArrayBs);
                                break;
                            case RadioDevice.MS:
                                UpdateContextOfOffsetParameters(this.OffsetAbsLimitArrayMs, this.OffsetFailConditionArrayMs, this.OffsetCarRelLimArrayMs, this.OffsetPsdRelLimArrayMs);
                                break;
                            default:
                                UpdateContextOfOffsetParameters(this.OffsetAbsLimitArrayBs, this.OffsetFailConditionArrayBs, this.OffsetCarRelLimArrayBs, this.OffsetPsdRelLimArrayBs);
                                break;
                        }
                    }
                    break;
                // Any mode not listed above falls back to the BS arrays.
                default:
                    UpdateContextOfOffsetParameters(this.OffsetAbsLimitArrayBs, this.OffsetFailConditionArrayBs, this.OffsetCarRelLimArrayBs, this.OffsetPsdRelLimArrayBs);
                    break;
            }

        }

        /// <summary>
        /// Binds each limit key to one element of its array, picked by the selected offset's value.
        /// For example, with an offset whose enum value converts to 2 and the MS key names,
        /// _absLimit edits element 2 of AcpOffsetAbsoluteLimitArrayMS. Returns without change if
        /// the selected-offset parameter is missing.
        /// </summary>
        private void UpdateContextOfOffsetParameters(string offsetAbsLimitArrayKeyName, string offsetFailConditionArrayKeyName, string offsetCarRelLimArrayKeyName, string offsetPsdRelLimArrayKeyName)
        {
            var selectedOffset = _dataDictionary.SafeGet(this.SelectedOffset) as IEnumParameter;
            if (selectedOffset == null)
                return;
            _absLimit.SelectedDataParameter = _dataDictionary.SafeGet<IAmplitudeParameterArray>(offsetAbsLimitArrayKeyName)[(int)selectedOffset.Value];

            _fail.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameterArray>(offsetFailConditionArrayKeyName)[(int)selectedOffset.Value];
            // The menu's StateObject is set to the same element, so the menu works on the
            // condition that the key is bound to.
            _fail.OneOfNMenuInfo.StateObject = _fail.SelectedEnumParameter;
            _relLimitCar.SelectedDataParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameterArray>(offsetCarRelLimArrayKeyName)[(int)selectedOffset.Value];
            _relLimitPSD.SelectedDataParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameterArray>(offsetPsdRelLimArrayKeyName)[(int)selectedOffset.Value];

        }
        #endregion //Constructor, Initialization
     
	}
}
