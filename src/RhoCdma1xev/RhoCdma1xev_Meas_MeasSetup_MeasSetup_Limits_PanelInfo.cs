/*
 * Builds the three-page Limits soft-key menu for the Rho measurement. It has one branch key that
 * opens the limit-preset panel and fourteen active-function keys, each bound to one numeric
 * parameter from the data dictionary. Both constructors create the resource manager and then call
 * InitializeSoftPanelInfo. That method creates every key through SoftKeyInfoFactory and sets its
 * label, parameter, position and help context. It then adds the keys in order, with page breaks
 * after the sixth and eleventh keys. The measurement passed in args is kept only so it can be
 * forwarded to the limit-preset panel.
 */
using System.Text;
using System.Resources;

using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.Data;
using Agilent.SA.GpsaTypes;
using Agilent.SA.InstInterfaces;


using System.Reflection;
 
namespace Agilent.SA.Measurements.RhoCdma1xev
{
	/// <summary>
	/// RhoCdma1xev_Meas_MeasSetup_MeasSetup_Limits_PanelInfo
	/// </summary>
	/// <CreatedDate>
	///		9/22/2010 1:06:10 PM
	/// </CreatedDate>
	/// <ModifiedDate>
	///		10/18/2012
	/// </ModifiedDate>
	public class RhoCdma1xev_Meas_MeasSetup_MeasSetup_Limits_PanelInfo: SoftPanelInfo
	{
		/// <summary>
		/// Measurement received as args[0]. It stays null when the one-argument constructor is
		/// used, and it is read only when the limit-preset branch context is built.
		/// </summary>
		private Agilent.SA.Application.MeasurementBase _theMeas;

        // For localization
        private System.Resources.ResourceManager _res;

        /// <summary>
        /// Unlike the fields below, this is a branch key: it activates another panel instead of
        /// editing a value.
        /// </summary>
        private IBranchSoftKeyInfo _limitsPresetButton;
        private IActiveFunctionSoftKeyInfo _rhoPilotButton;
        private IActiveFunctionSoftKeyInfo _rhoMACButton;
        private IActiveFunctionSoftKeyInfo _rhoDataButton;
        private IActiveFunctionSoftKeyInfo _freqErrorButton;
        private IActiveFunctionSoftKeyInfo _pilotOffsetButton;
        private IActiveFunctionSoftKeyInfo _maxMACInactivePwrButton;
        private IActiveFunctionSoftKeyInfo _maxDataActivePwrButton;
        private IActiveFunctionSoftKeyInfo _minDataActivePwrButton;
        private IActiveFunctionSoftKeyInfo _rhoOverallButton;
        private IActiveFunctionSoftKeyInfo _rhoPreambleButton;

        /// <summary>
        /// The two EVM keys are later given the composite style and a supplemental label; the
        /// timing and phase keys stay plain.
        /// </summary>
        private IActiveFunctionSoftKeyInfo _rMSEVMButton;
        private IActiveFunctionSoftKeyInfo _peakEVMButton;
        private IActiveFunctionSoftKeyInfo _timingButton;
        private IActiveFunctionSoftKeyInfo _phaseButton;

        /// <summary>
        /// Used when no arguments are given. _theMeas is set to null, so the limit-preset panel's
        /// argument array will hold a null measurement.
        /// </summary>
        public RhoCdma1xev_Meas_MeasSetup_MeasSetup_Limits_PanelInfo(IDataDictionary data): base(data)
		{
            _theMeas = null;

            // Must exist before InitializeSoftPanelInfo runs, since every key label is read
            // through it; ResourceManager.GetString returns null for a name that is not in the
            // resource set.
            _res = new System.Resources.ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo", Assembly.GetExecutingAssembly());
            InitializeSoftPanelInfo(data);
            HelpContext = 28313;
		}

        /// <summary>
        /// args[0] must be a MeasurementBase. An empty array throws IndexOutOfRangeException, and
        /// any other type throws InvalidCastException, before any key is built.
        /// </summary>
        public RhoCdma1xev_Meas_MeasSetup_MeasSetup_Limits_PanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            // Assigned before InitializeSoftPanelInfo because the limit-preset branch context
            // captures this value when it is created.
            _theMeas = (Agilent.SA.Application.MeasurementBase)args[0];

            //this is for standard localization flow
            _res = new System.Resources.ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo", Assembly.GetExecutingAssembly());
            InitializeSoftPanelInfo(data);
            HelpContext = 28313;  //Adding the Branch Info for the Context sensitive help
        }

        /// <summary>
        /// Initialize SoftPanelInfo for the limits menu
        /// </summary>
        private void InitializeSoftPanelInfo(IDataDictionary data)
		{
			// Each field is still null here and is passed to the factory as it is. The returned
			// key is cast to the field's interface, so an instance of another kind throws
			// InvalidCastException.
			_limitsPresetButton = (IBranchSoftKeyInfo) SoftKeyInfoFactory.CreateInstance(_limitsPresetButton);
			_rhoPilotButton = (IActiveFunctionSoftKeyInfo) SoftKeyInfoFactory.CreateInstance(_rhoPilotButton);
			_rhoMACButton = (IActiveFunctionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_rhoMACButton);
            _rhoDataButton = (IActiveFunctionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_rhoDataButton);
            _freqErrorButton = (IActiveFunctionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_freqErrorButton);
            _pilotOffsetButton = (IActiveFunctionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_pilotOffsetButton);
            _maxMACInactivePwrButton = (IActiveFunctionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_maxMACInactivePwrButton);
            _maxDataActivePwrButton = (IActiveFunctionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_maxDataActivePwrButton);
            _minDataActivePwrButton = (IActiveFunctionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_minDataActivePwrButton);
            _rhoOverallButton = (IActiveFunctionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_rhoOverallButton);
            _rhoPreambleButton = (IActiveFunctionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_rhoPreambleButton);
            _rMSEVMButton = (IActiveFunctionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_rMSEVMButton);
            _peakEVMButton = (IActiveFunctionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_peakEVMButton);
            _timingButton = (IActiveFunctionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_timingButton);
            _phaseButton = (IActiveFunctionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_phaseButton);

            _limitsPresetButton.SetMultilineLabels(_res.GetString("LimitsPreset"));
            // The activation info names the limit-preset panel type and the argument array to hand
            // it. That array carries this panel's measurement, which is null after the
            // one-argument constructor.
            _limitsPresetButton.BranchContext = new SoftPanelActivationInfo(typeof(RhoCdma1xev_Meas_MeasSetup_MeasSetup_Limits_LimitPreset_PanelInfo), new object[] { _theMeas });            
            _limitsPresetButton.Position = 0;
            _limitsPresetButton.HelpContext = 28314;

            _rhoPilotButton.SetMultilineLabels(_res.GetString("RhoPilot"));
            // Each active-function key edits whichever parameter is set here. The parameter is
            // fetched by its dictionary key as INumericParameter and stored as IParameter.
            _rhoPilotButton.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<INumericParameter>("RhoCdma1xev_Meas_Rho Pilot");            
            _rhoPilotButton.Position = 1;
            _rhoPilotButton.HelpContext = 28315;  

            _rhoMACButton.SetMultilineLabels(_res.GetString("RhoMAC"));
            _rhoMACButton.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<INumericParameter>("RhoCdma1xev_Meas_Rho MAC");
            _rhoMACButton.Position = 2;
            _rhoMACButton.HelpContext = 28316;

            _rhoDataButton.SetMultilineLabels(_res.GetString("RhoData"));
            _rhoDataButton.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<INumericParameter>("RhoCdma1xev_Meas_Rho Data");
            _rhoDataButton.Position = 3;
            _rhoDataButton.HelpContext = 28317;

            _freqErrorButton.SetMultilineLabels(_res.GetString("FreqError"));
            _freqErrorButton.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<INumericParameter>("RhoCdma1xev_Meas_Freq Error");
            _freqErrorButton.Position = 4;
            _freqErrorButton.HelpContext = 28318;

            _pilotOffsetButton.SetMultilineLabels(_res.GetString("PilotOffset"));
            _pilotOffsetButton.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<INumericParameter>("RhoCdma1xev_Meas_Pilot Offset");
            _pilotOffsetButton.Position = 5;
            _pilotOffsetButton.HelpContext = 28319;

            _maxMACInactivePwrButton.SetMultilineLabels(_res.GetString("MaxMACInactivePwr"));
            _maxMACInactivePwrButton.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<INumericParameter>("RhoCdma1xev_Meas_Max MAC Inactive Pwr");
            // Position restarts at 0 because this key comes after the first AddPageBreak;
            // positions run 0–5, 0–4 and 0–3 across the three pages.
            _maxMACInactivePwrButton.Position = 0;
            _maxMACInactivePwrButton.HelpContext = 28320;

            _maxDataActivePwrButton.SetMultilineLabels(_res.GetString("MaxDataActivePwr"));
            _maxDataActivePwrButton.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<INumericParameter>("RhoCdma1xev_Meas_Max Data Inactive Pwr");
            _maxDataActivePwrButton.Position = 1;
            _maxDataActivePwrButton.HelpContext = 28321;

            _minDataActivePwrButton.SetMultilineLabels(_res.GetString("MinDataActivePwr"));
            _minDataActivePwrButton.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<INumericParameter>("RhoCdma1xev_Meas_Min Data  Active Pwr");
            _minDataActivePwrButton.Position = 2;
            _minDataActivePwrButton.HelpContext = 28322;

            _rhoOverallButton.SetMultilineLabels(_res.GetString("RhoOverall"));
            _rhoOverallButton.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<INumericParameter>("RhoCdma1xev_Meas_Rho Overall");
            _rhoOverallButton.Position = 3;
            _rhoOverallButton.HelpContext = 28323;

            _rhoPreambleButton.SetMultilineLabels(_res.GetString("RhoPreamble"));
            _rhoPreambleButton.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<INumericParameter>("RhoCdma1xev_Meas_Rho Preamble");
            _rhoPreambleButton.Position = 4;
            _rhoPreambleButton.HelpContext = 28324;

            // Only the two EVM keys get the Composite style together with the shared CompositeSupp
            // supplemental text.
            _rMSEVMButton.SetMultilineLabels(_res.GetString("RMSEVM"));
            _rMSEVMButton.SetMultilineSupplemental(_res.GetString("CompositeSupp"));
            _rMSEVMButton.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.Composite;
            _rMSEVMButton.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<INumericParameter>("RhoCdma1xev_Meas_RMS EVM");
            _rMSEVMButton.Position = 0;
            _rMSEVMButton.HelpContext = 28325;

            _peakEVMButton.SetMultilineLabels(_res.GetString("PeakEVM"));
            _peakEVMButton.SetMultilineSupplemental(_res.GetString("CompositeSupp"));
            _peakEVMButton.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.Composite;
            _peakEVMButton.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<INumericParameter>("RhoCdma1xev_Meas_Peak EVM");
            _peakEVMButton.Position = 1;
            _peakEVMButton.HelpContext = 28326;

            _timingButton.SetMultilineLabels(_res.GetString("Timing"));
            _timingButton.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<INumericParameter>("RhoCdma1xev_Meas_Timing");
            _timingButton.Position = 2;
            _timingButton.HelpContext = 28327;

            _phaseButton.SetMultilineLabels(_res.GetString("Phase"));
            _phaseButton.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<INumericParameter>("RhoCdma1xev_Meas_Phase");
            _phaseButton.Position = 3;
            _phaseButton.HelpContext = 28328;                                    

            // The Add order, together with the two AddPageBreak calls, splits the keys into pages
            // of six, five and four. Each key's Position matches its slot on its page.
            Add(_limitsPresetButton);
            Add(_rhoPilotButton);
            Add(_rhoMACButton);            
            Add(_rhoDataButton);
            Add(_freqErrorButton);
            Add(_pilotOffsetButton);
            AddPageBreak();
            Add(_maxMACInactivePwrButton);
            Add(_maxDataActivePwrButton);
            Add(_minDataActivePwrButton);
            Add(_rhoOverallButton);
            Add(_rhoPreambleButton);
            AddPageBreak();
            Add(_rMSEVMButton);
            Add(_peakEVMButton);
            Add(_timingButton);
            Add(_phaseButton);

            // Name and Title both come from a shared catalog string, not from _res.
            Name = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.LimitsTitle;	
			Title = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.LimitsTitle;	
		}
	}
}
