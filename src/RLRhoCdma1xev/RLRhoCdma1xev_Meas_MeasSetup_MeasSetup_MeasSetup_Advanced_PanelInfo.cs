/*
 * Builds the Advanced measurement-setup soft panel for Cdma1xev. The first page holds EVM I/Q
 * offset, active set threshold, chip rate, filter alpha and an IF Gain branch key; the second
 * holds multi-channel estimator, timing estimation and a frequency error tolerance branch key.
 * Most keys bind directly to data-dictionary parameters. Four parameters are also cached and
 * watched to maintain derived display: the IF Gain readback and Auto flag, the tolerance readback
 * text, and whether timing estimation is enabled. Each change handler defers its work to
 * ParentControl through SafeBeginInvoke, and panel activation runs all three handlers to resync
 * with current values.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Resources;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using ResCat = Agilent.SA.Application.ResourceCatalog;

/*
 * Cdma1xev - Advanced
 */
namespace Agilent.SA.Measurements.RLRhoCdma1xev
{
	public class RLRhoCdma1xev_Meas_MeasSetup_MeasSetup_MeasSetup_Advanced_PanelInfo: SoftPanelInfo
	{
		#region Constructors
        /// <summary>
        /// With no args there is no measurement, so the branch contexts built in
        /// InitializeSoftPanelInfo receive null.
        /// </summary>
        public RLRhoCdma1xev_Meas_MeasSetup_MeasSetup_MeasSetup_Advanced_PanelInfo(IDataDictionary data) : base(data)
		{
            // set the local measurement
            _theMeas = null;
            
            _res = new System.Resources.ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo", System.Reflection.Assembly.GetExecutingAssembly());
		    _IFGainAutoMan = _dataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
            _IFGainState = _dataDictionary.SafeGet<IBooleanParameter>("IFGain");
            _FreqErrorTolRange = _dataDictionary.SafeGet<IEnumParameter>("RLRhoCdma1xev_Meas_Freq Error Tol Range"); 
            _multiChEstimator = _dataDictionary.SafeGet<IOnOffParameter>("RLRhoCdma1xev_Meas_Multi Channel Estimator"); 
            InitializeSoftPanelInfo();
            HelpContext = 28647;
		}       
        /// <summary>
        /// args[0] must be a MeasurementBase; an empty array or another type throws here. _theMeas
        /// is set before InitializeSoftPanelInfo because that call captures it in the branch
        /// contexts.
        /// </summary>
        public RLRhoCdma1xev_Meas_MeasSetup_MeasSetup_MeasSetup_Advanced_PanelInfo(IDataDictionary data, params object[] args) : base(data, args)
		{
            // set the local measurement
            _theMeas = (MeasurementBase)args[0];
			
            _res = new System.Resources.ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo",
				System.Reflection.Assembly.GetExecutingAssembly());
            _IFGainAutoMan = _dataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
            _IFGainState = _dataDictionary.SafeGet<IBooleanParameter>("IFGain");
            _FreqErrorTolRange = _dataDictionary.SafeGet<IEnumParameter>("RLRhoCdma1xev_Meas_Freq Error Tol Range"); 
            _multiChEstimator = _dataDictionary.SafeGet<IOnOffParameter>("RLRhoCdma1xev_Meas_Multi Channel Estimator"); 
            InitializeSoftPanelInfo();
            HelpContext = 28647;
		}	//ctor
        /// <summary>
        /// The measurement handed to the sub-panels opened by the IF Gain and frequency error
        /// tolerance keys. It is null when the single-argument constructor is used.
        /// </summary>
        private MeasurementBase _theMeas;
        /// <summary>
        /// Supplies this panel's own label strings, looked up by keys such as EVMResultIQOffset,
        /// ChipRate and Narrow.
        /// </summary>
        private ResourceManager _res = null;
        #endregion

        #region Private CCl-Stuffs
        /// <summary>
        /// These key fields stay null until InitializeSoftPanelInfo creates them through
        /// SoftKeyInfoFactory. The keys whose display changes at run time are IF Gain, timing
        /// estimation and frequency error tolerance.
        /// </summary>
        private IRotarySoftKeyInfo _EVMResultIQOffsetButton = null;
        private IActiveFunctionSoftKeyInfo _ActiveSetThButton = null;
        private IActiveFunctionSoftKeyInfo _ChipRateButton = null;
        private IActiveFunctionSoftKeyInfo _FilterAlphaButton = null;
        private IAutoOneOfNSoftKeyInfo _IFGainButton = null;
        private IRotarySoftKeyInfo _MultiChannelEstimatorButton = null;
        private IRotarySoftKeyInfo _TimingEstimationButton = null;
        private IOneOfNBranchSoftKeyInfo _FreqErrorTolRangeButton = null;
        #endregion

        #region Private Methods
        /// <summary>
        /// Configures every key, then adds five keys, a page break and three more. Positions
        /// restart after the break, which is why the second page again starts at position 0.
        /// </summary>
        private void InitializeSoftPanelInfo()
		{
            // Instantiate each CCL-item
            _EVMResultIQOffsetButton = SoftKeyInfoFactory.CreateInstance(_EVMResultIQOffsetButton);
            _ActiveSetThButton = SoftKeyInfoFactory.CreateInstance(_ActiveSetThButton);
            _ChipRateButton = SoftKeyInfoFactory.CreateInstance(_ChipRateButton);
            _FilterAlphaButton = SoftKeyInfoFactory.CreateInstance(_FilterAlphaButton);
            _IFGainButton = SoftKeyInfoFactory.CreateInstance(_IFGainButton);
            _MultiChannelEstimatorButton = SoftKeyInfoFactory.CreateInstance(_MultiChannelEstimatorButton);
            _TimingEstimationButton = SoftKeyInfoFactory.CreateInstance(_TimingEstimationButton);
            _FreqErrorTolRangeButton = SoftKeyInfoFactory.CreateInstance(_FreqErrorTolRangeButton);
            ((ISoftKeyInfo) _EVMResultIQOffsetButton).SetMultilineLabels((string)_res.GetString("EVMResultIQOffset")); 
            _EVMResultIQOffsetButton.AddElement(ResourceCatalog.SoftpanelResources.Std, (string)_res.GetString("Exclude"));     
            _EVMResultIQOffsetButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("RLRhoCdma1xev_Meas_EVM Result I/Q Offset");
            ((ISoftKeyInfo) _EVMResultIQOffsetButton).HelpContext = (UInt32)(28648);
            ((ISoftKeyInfo) _EVMResultIQOffsetButton).Position = (Int32)(0);
            ((ISoftKeyInfo) _ActiveSetThButton).SetMultilineLabels((string)_res.GetString("ActiveSetTh")); 
            // Active set threshold combines a numeric value with an Auto/Man toggle. The numeric
            // parameter and the boolean state parameter are bound separately below.
            _ActiveSetThButton.ButtonStyle = ActiveFunctionStyle.Composite1Digit;
            _ActiveSetThButton.BinaryLeftText = ResourceCatalog.SoftpanelResources.Auto;
            _ActiveSetThButton.BinaryRightText = ResourceCatalog.SoftpanelResources.Man;
            _ActiveSetThButton.BinaryToggle = true;
            _ActiveSetThButton.SelectedDataParameter = _dataDictionary.SafeGet<INumericParameter>("RLRhoCdma1xev_Meas_Active Set Th");
            _ActiveSetThButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("RLRhoCdma1xev_Meas_Active Set Th State");
            ((ISoftKeyInfo) _ActiveSetThButton).HelpContext = (UInt32)(28649);
            ((ISoftKeyInfo) _ActiveSetThButton).Position = (Int32)(2);
            ((ISoftKeyInfo) _ChipRateButton).SetMultilineLabels((string)_res.GetString("ChipRate")); 
            _ChipRateButton.SelectedDataParameter = _dataDictionary.SafeGet<INumericParameter>("RLRhoCdma1xev_Meas_Chip Rate");
            ((ISoftKeyInfo) _ChipRateButton).HelpContext = (UInt32)(28650);
            ((ISoftKeyInfo) _ChipRateButton).Position = (Int32)(3);
            ((ISoftKeyInfo) _FilterAlphaButton).SetMultilineLabels((string)_res.GetString("FilterAlpha")); 
            _FilterAlphaButton.SelectedDataParameter = _dataDictionary.SafeGet<INumericParameter>("RLRhoCdma1xev_Meas_Filter Alpha");
            ((ISoftKeyInfo) _FilterAlphaButton).HelpContext = (UInt32)(28651);
            ((ISoftKeyInfo) _FilterAlphaButton).Position = (Int32)(4);
            ((ISoftKeyInfo) _IFGainButton).SetMultilineLabels((string)ResourceCatalog.SoftpanelResources.IfGain); 
            // The IF Gain key tracks only IFGainAuto as its boolean. Its readback text is set
            // separately by ChangeIfGain, and clicking it opens the IF Gain panel with the same
            // measurement.
            _IFGainButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
            ((IBranchInfo) _IFGainButton).BranchContext = new SoftPanelActivationInfo(typeof(RLRhoCdma1xev_Meas_MeasSetup_MeasSetup_MeasSetup_Advanced_IFGain_PanelInfo), _theMeas);
            ((ISoftKeyInfo) _IFGainButton).HelpContext = (UInt32)(28686);
            ((ISoftKeyInfo) _IFGainButton).Position = (Int32)(5);
            ((ISoftKeyInfo) _IFGainButton).Visible = IoUtils.IFGainIsAvailable;
            ((ISoftKeyInfo) _MultiChannelEstimatorButton).SetMultilineLabels((string)_res.GetString("MultiChannelEstimator")); 
            // The multi-channel estimator also decides whether the timing estimation key is
            // enabled, in Do_MultiChEstimator_ValueChanged.
            _MultiChannelEstimatorButton.SelectedEnumParameter = _dataDictionary.SafeGet<IOnOffParameter>("RLRhoCdma1xev_Meas_Multi Channel Estimator");
            ((ISoftKeyInfo) _MultiChannelEstimatorButton).HelpContext = (UInt32)(28654);
            ((ISoftKeyInfo) _MultiChannelEstimatorButton).Position = (Int32)(0);
            ((ISoftKeyInfo) _TimingEstimationButton).SetMultilineLabels((string)_res.GetString("TimingEstimation")); 
            _TimingEstimationButton.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("RLRhoCdma1xev_Meas_Timing Estimation");
            ((ISoftKeyInfo) _TimingEstimationButton).HelpContext = (UInt32)(28655);
            ((ISoftKeyInfo)_TimingEstimationButton).Position = (Int32)(1);
            ((ISoftKeyInfo) _FreqErrorTolRangeButton).SetMultilineLabels((string)_res.GetString("FreqErrorTolRange"));
            ((IBranchInfo) _FreqErrorTolRangeButton).BranchContext = new SoftPanelActivationInfo(typeof(RLRhoCdma1xev_Meas_MeasSetup_MeasSetup_MeasSetup_Advanced_Advanced_FreqErrTol_PanelInfo), _theMeas);
            ((ISoftKeyInfo) _FreqErrorTolRangeButton).HelpContext = (UInt32)(28656);
            ((ISoftKeyInfo) _FreqErrorTolRangeButton).Position = (Int32)(2);

            // Add the ccl-items to the Collection
            Add((ISoftKeyInfo) _EVMResultIQOffsetButton);
            Add((ISoftKeyInfo) _ActiveSetThButton);
            Add((ISoftKeyInfo) _ChipRateButton);
            Add((ISoftKeyInfo) _FilterAlphaButton);
            Add((ISoftKeyInfo) _IFGainButton);
            // Splits the panel into two pages; the following keys go on the second page.
            AddPageBreak();
            Add((ISoftKeyInfo) _MultiChannelEstimatorButton);
            Add((ISoftKeyInfo) _TimingEstimationButton);
            Add((ISoftKeyInfo) _FreqErrorTolRangeButton);

            // Configure the Panel
            Name = ResourceCatalog.SoftpanelResources.AdvancedTitle;
            Title = ResourceCatalog.SoftpanelResources.AdvancedTitle;            
            // Registered as the ActiveContext handler, so the derived display is refreshed from
            // current values.
            ActiveContext = new EventHandler(OnActiveContext);            
		}    //InitializeSoftPanelInfo

	    /// <summary>
	    /// These parameters are cached for change tracking. The constructors fetch them before
	    /// InitializeSoftPanelInfo, and ConnectEvents subscribes to them.
	    /// </summary>
	    private IBooleanParameter _IFGainAutoMan;
        private IBooleanParameter _IFGainState;
        private IEnumParameter _FreqErrorTolRange;
        private IOnOffParameter _multiChEstimator;

        /// <summary>
        /// Four subscriptions feed three handlers; both IF gain parameters go to OnIfGainChanged
        /// because the readback depends on both. DisconnectEvents must remove the same set.
        /// </summary>
        protected override void ConnectEvents()
	    {
	        base.ConnectEvents();
            _IFGainAutoMan.AfterValueChanged += OnIfGainChanged;
            _IFGainState.AfterValueChanged += OnIfGainChanged;
            _FreqErrorTolRange.AfterValueChanged += On_FreqErrorTolRange_ValueChanged;
            _multiChEstimator.AfterValueChanged += On_MultiChEstimator_ValueChanged;
	    }
        protected override void DisconnectEvents()
	    {
	        base.DisconnectEvents();
            _IFGainAutoMan.AfterValueChanged -= OnIfGainChanged;
            _IFGainState.AfterValueChanged -= OnIfGainChanged;
            _FreqErrorTolRange.AfterValueChanged -= On_FreqErrorTolRange_ValueChanged;
            _multiChEstimator.AfterValueChanged -= On_MultiChEstimator_ValueChanged;
	    }
        /// <summary>
        /// The lambda reads both parameter values when it runs on ParentControl, so it reflects the
        /// state at that moment rather than at the time of the event.
        /// </summary>
        void OnIfGainChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(ParentControl, ()=> ChangeIfGain(_IFGainAutoMan.Value, _IFGainState.Value));
        }

        /// <summary>
        /// The readback text follows isHighGain and the Auto indicator follows isAuto,
        /// independently of each other. Example: auto true with IFGain false shows the low-gain
        /// text with Auto set.
        /// </summary>
        void ChangeIfGain(bool isAuto, bool isHighGain)
        {
            if (isHighGain)
            {
                _IFGainButton.SetMultilineReadback(ResourceCatalog.SoftpanelResources.HighGain);
            }
            else
            {
                _IFGainButton.SetMultilineReadback(ResourceCatalog.SoftpanelResources.LowGain);
            }

            if (isAuto)
            {
                _IFGainButton.Auto = (bool)(true);
            }
            else
            {
                _IFGainButton.Auto = (bool)(false);
            }
        }
        void On_FreqErrorTolRange_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(ParentControl, ()=> Do_FreqErrorTolRange_ValueChanged());
        }

        /// <summary>
        /// Maps the tolerance enum to readback text. StandardTolerance shows the Narrow string,
        /// Normal shows Normal, and any other value falls through to Wide.
        /// </summary>
        void Do_FreqErrorTolRange_ValueChanged()
        {
            if ((RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_FreqErrorTolRange)_FreqErrorTolRange.Value == RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_FreqErrorTolRange.StandardTolerance)
            {
                _FreqErrorTolRangeButton.SetMultilineReadback(_res.GetString("Narrow"));
            }
            else if ((RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_FreqErrorTolRange)_FreqErrorTolRange.Value == RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_FreqErrorTolRange.Normal)
            {
                _FreqErrorTolRangeButton.SetMultilineReadback(_res.GetString("Normal"));
            }
            else
            {
                _FreqErrorTolRangeButton.SetMultilineReadback(_res.GetString("Wide"));
            }
        }
        
        /// <summary>
        /// Uses the same deferral to ParentControl as the other handlers, passing the method group
        /// directly.
        /// </summary>
        void On_MultiChEstimator_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(ParentControl, Do_MultiChEstimator_ValueChanged);
        }
        /// <summary>
        /// The timing estimation key is enabled only while the multi-channel estimator is Off; any
        /// other value disables it.
        /// </summary>
        void Do_MultiChEstimator_ValueChanged()
        {
            if (_multiChEstimator.Value == OnOffValue.Off)
            {
                _TimingEstimationButton.Enabled = true;
            }
            else
            {
                _TimingEstimationButton.Enabled = false;
            }
        }
		/// <summary>
		/// Runs all three change handlers so the IF Gain readback, tolerance readback and timing
		/// key state match current values. Each is dispatched through SafeBeginInvoke, just like a
		/// normal parameter change.
		/// </summary>
		private void OnActiveContext(object sender, EventArgs e)
		{
            OnIfGainChanged(sender, e);
            On_FreqErrorTolRange_ValueChanged(sender, e);
            On_MultiChEstimator_ValueChanged(sender, e);
        }	//OnActiveContext()

        
#endregion
    }
}
