/*
 * Builds the "Range" soft panel of RF input range keys, each bound to a named parameter in the
 * data dictionary: range, a one-shot adjust-for-min-clip command, a branch to the pre-adjust
 * panel, peak-to-average ratio and mixer level offset. The constructor creates the keys and sets
 * their help IDs, then reads two optional arguments: an event handler that it calls once with the
 * new panel, and a bool that can switch off both attenuation-adjust keys. ConnectEvents subscribes
 * to "Pre-Adjust Atten" so the pre-adjust key's On/Off readback follows it, and DisconnectEvents
 * removes that subscription. Derived panels can change how keys are built through the virtual
 * methods.
 */
using System;
using System.Collections;

using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.Data;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Keysight.SA.GpsaTypes;
using AppResources=Agilent.SA.Application.ResourceCatalog.AppErrorResources;

namespace Agilent.SA.Measurements
{
    /// <summary>
    /// Soft panel for the RF input power range settings.
    /// </summary>
    public class RFInputPowerRangePanelInfo : SoftPanelInfo, IRFInputPowerAutoRangingPanelInfo
    {
	    private IActiveFunctionSoftKeyInfo _rfInputPowerRange = null;
	    private IImmediateActionSoftKeyInfo _adjustAtten = null;
        private IOneOfNBranchSoftKeyInfo _preAdjustAtten = null;
        private IActiveFunctionSoftKeyInfo _mixerLevelOffset = null;
        protected IActiveFunctionSoftKeyInfo _peakToAverage = null;
        /// <summary>
        /// Starts as true, so the adjust keys keep the enabled state they were built with unless
        /// args[1] is a bool false.
        /// </summary>
        private bool _isAutoRangingEnabled = true;
        #region Constructors

        public RFInputPowerRangePanelInfo(IDataDictionary dic)
            :
            this(dic, null)
        {
        }

        public RFInputPowerRangePanelInfo(
            IDataDictionary dic,
            object[] args)
            : base(dic, args)
        {
            // InitializePanel has to run first: SetHelpID and the Enabled lines below use the keys
            // it creates.
            InitializePanel();
            SetHelpID();
            if (args != null && args.Length > 0 && args[0] != null)
            {
                // Any args[0] that is not an EventHandler is ignored; if it is one, it runs
                // synchronously here with this panel as sender, after the keys exist but before
                // the auto-ranging flag is applied.
                EventHandler meas = args[0] as EventHandler;
                if (meas != null)
                {
                    meas(this, EventArgs.Empty);
                }
            }
            // Only a boxed bool is accepted; a value of any other type leaves the default true in
            // place.
            if (args != null && args.Length > 1 && args[1] != null && args[1] is bool)
            {
                _isAutoRangingEnabled = (bool)args[1];
            }
            // The flag can only turn these keys off, never on: with args {null, false} both become
            // disabled, while with true each keeps whatever Enabled value it already had.
            _adjustAtten.Enabled = _adjustAtten.Enabled && _isAutoRangingEnabled;
            _preAdjustAtten.Enabled = _preAdjustAtten.Enabled && _isAutoRangingEnabled;          
        }

        #endregion //Constructors

        protected override void ConnectEvents()
        {
            IEnumParameter preAdjAtten = _dataDictionary.SafeGet<IEnumParameter>(
                "Pre-Adjust Atten");

            // The handler is called right after subscribing so the readback is correct on first
            // display, not only after the next change.
            preAdjAtten.AfterValueChanged += new EventHandler(preAdjustAtten_ValueChanged);
            preAdjustAtten_ValueChanged(this, EventArgs.Empty);
        }

        protected override void DisconnectEvents()
        {
            IEnumParameter preAdjAtten = _dataDictionary.SafeGet<IEnumParameter>(
                "Pre-Adjust Atten");

            // A new delegate for the same target and method compares equal, so this removes the
            // handler added in ConnectEvents.
            preAdjAtten.AfterValueChanged -= new EventHandler(preAdjustAtten_ValueChanged);
        }

        private void preAdjustAtten_ValueChanged(object sender, EventArgs e)
        {
            IEnumParameter preAdjAtten = _dataDictionary.SafeGet<IEnumParameter>(
                "Pre-Adjust Atten");

            //Show whether pre-adjust atten is on in the readback
            if (preAdjAtten.Value.Equals(PreAdjustAttenMethod.Off))
            {
                _preAdjustAtten.Readback1 = SoftpanelResources.Off;
            }
            else
            {
                _preAdjustAtten.Readback1 = SoftpanelResources.On;
            }
        }


        protected virtual void AdjustAtten_Clicked(object sender, EventArgs e)
        {
            // Works on the current measurement of the current application; if the container
            // service is missing or that application is not an IApplication, the click does
            // nothing.
            IApplicationContainer iContainer = InstrumentServiceProvider.GetService<IApplicationContainer>();
            if (iContainer != null)
            {
                IApplication vsa = iContainer.CurrentApplication as IApplication;
                if(vsa != null)
                {
                    AttenParamFactory.DoAdjustAttenForMinClip(vsa.CurrentMeasurement);
                }
            }
        }

        /// <summary>
        /// Creates and initializes the peak to average softkey, so that derived classes can override it.
        /// </summary>
        protected virtual void CreateAndInitPeakToAvg()
        {
            // The key is always user-enabled, but starts disabled and is enabled only under the
            // platform check below.
            _peakToAverage = SoftKeyInfoFactory.CreateInstance(_peakToAverage);
            _peakToAverage.SetMultilineLabels(SoftpanelResources.PeakToAverageRatio);
            _peakToAverage.Name = "_peakToAverage";
            _peakToAverage.Position = 5;
            _peakToAverage.SelectedDataParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("Peak To Mean Ratio For Standard");
            _peakToAverage.UserEnabled = true;
            _peakToAverage.Enabled = false;
            Hashtable platformDBTable = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            // Contains is checked before the unboxing cast, so a platform database without this
            // entry leaves the key disabled instead of failing on a missing value.
            if (platformDBTable.Contains("SupportPeakToMeanRatioSet") &&
                (bool)platformDBTable["SupportPeakToMeanRatioSet"] &&
                (!InputOutputUtility.IsSteppedBucketsModeSupported(_dataDictionary))) //No support for Burst-ACPR measurements with Stepped Buckets
            {
                _peakToAverage.Enabled = true;
            }
        }

        protected virtual void InitializePanel()
        {
            _rfInputPowerRange = SoftKeyInfoFactory.CreateInstance(_rfInputPowerRange);
            _adjustAtten = SoftKeyInfoFactory.CreateInstance(_adjustAtten);
            _preAdjustAtten = SoftKeyInfoFactory.CreateInstance(_preAdjustAtten);
            _mixerLevelOffset = SoftKeyInfoFactory.CreateInstance(_mixerLevelOffset);

            Hashtable platformDBTable = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");

            //
            // Range softkey
            //
            _rfInputPowerRange.SetMultilineLabels(SoftpanelResources.Range);
            _rfInputPowerRange.SelectedDataParameter = _dataDictionary.SafeGet<IAmplitudeParameter>("RangeInDbm");
            _rfInputPowerRange.Name = "_rfInputPowerRange";

            //
            // Adjust Atten softkey
            //
            _adjustAtten.ButtonStyle = ImmediateActionStyle.Command;
            _adjustAtten.SetMultilineLabels(SoftpanelResources.AdjustRangeForMinClip);
            _adjustAtten.Name = "_adjustAtten";
            // The keys take positions 3 to 6 in the order adjust, pre-adjust, peak-to-average and
            // mixer offset; the range key gets no explicit position.
            _adjustAtten.Position = 3;
            _adjustAtten.Click =
                new EventHandler(AdjustAtten_Clicked);
            _adjustAtten.UserEnabled = true;
            //
            // Pre-Adjust Atten
            //
            IEnumParameter preAdjAtten = _dataDictionary.SafeGet<IEnumParameter>(
                "Pre-Adjust Atten");

            _preAdjustAtten.ButtonStyle = OneOfNBranchStyle.Menu;
            _preAdjustAtten.SetMultilineLabels(
                SoftpanelResources.PreAdjustForMinClip);
            _preAdjustAtten.Name = "_preAdjustAtten";
            _preAdjustAtten.Position = 4;
            // Pressing this key opens PreAdjustAttenPanelInfo instead of selecting a value here;
            // with no enum parameter attached, the key's On/Off readback comes only from
            // preAdjustAtten_ValueChanged.
            _preAdjustAtten.BranchContext = new SoftPanelActivationInfo(typeof(PreAdjustAttenPanelInfo));
            _preAdjustAtten.UserEnabled = true;
            _preAdjustAtten.SelectedEnumParameter = null;

            //
            // Range Peak to Average softkey
            //
            CreateAndInitPeakToAvg();

            //
            // Mixer Level Offset softkey
            //
            _mixerLevelOffset.SetMultilineLabels(SoftpanelResources.MixerLvlOffset);
            _mixerLevelOffset.Position = 6;
            _mixerLevelOffset.SelectedDataParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("Mixer Level Offset");
            _mixerLevelOffset.Name = "_mixerLevelOffset";

            Add(_rfInputPowerRange);
            Add(_adjustAtten);
            Add(_preAdjustAtten);
            // The peak-to-average key is added only when it exists, so an override of
            // CreateAndInitPeakToAvg that leaves the field null drops it from the panel.
            if (_peakToAverage != null)
            {
                Add(_peakToAverage);
            }
            Add(_mixerLevelOffset);

            Name = "Range";
            Title = SoftpanelResources.RangeTitle;

            // The range key is the active function when the panel opens.
            ActiveFunction = _rfInputPowerRange;
        }

        protected virtual void SetHelpID()
        {
            _adjustAtten.HelpContext = 3007;
            _preAdjustAtten.HelpContext = 3008;
            _rfInputPowerRange.HelpContext = 4048;
            _peakToAverage.HelpContext = 4049;
            _mixerLevelOffset.HelpContext = 4050;
        }

        #region Properties

        /// <summary>
        /// Set-only; a value stored after construction does not recompute the Enabled states set in
        /// the constructor.
        /// </summary>
        public bool IsAutoRangingEnabled {set { _isAutoRangingEnabled = value; } }

        public IActiveFunctionSoftKeyInfo RfInputPowerRange
        {
            get
            {
                return _rfInputPowerRange;
            }
        }

        public IImmediateActionSoftKeyInfo AdjustAttenBtn
        {
            get
            {
                return _adjustAtten;
            }
        }

        public IOneOfNBranchSoftKeyInfo PreAdjustAttenBtn
        {
            get
            {
                return _preAdjustAtten;
            }
        }

        //we should allow this to return null if the key does not exist.
        public IActiveFunctionSoftKeyInfo PeakToAverage
        {
            get
            {
                return _peakToAverage;
            }
        }

        public IActiveFunctionSoftKeyInfo MixerLevelOffset
        {
            get
            {
                return _mixerLevelOffset;
            }
        }
        #endregion

    }
}
