/*
 * Builds the two-page Meas Setup soft-key menu for a measurement and keeps its keys in step with
 * the measurement's parameters. The constructor looks up each parameter in the data dictionary,
 * then builds the keys, which bind to those parameters, are shown or hidden by hardware and
 * platform flags, and branch to sub-panels. ConnectEvents subscribes handlers to parameter change
 * events, and DisconnectEvents removes the same set. Each handler rewrites one key's readback,
 * auto flag or supplemental text from the current parameter value. The ActiveContext override
 * calls every handler at once, so all keys are refreshed together.
 */
using System;
using System.Collections;
using System.Text;

using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.UISupport;
using Agilent.SA.AppCommon;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.SA.InstInterfaces;

using Keysight.SA.Data;
using Keysight.Ccl.Api.UI.Scpi;

using Agilent.SA.Measurements;

namespace Agilent.SA.GPSA {
    using SoftpanelResources = Agilent.SA.Application.ResourceCatalog.SoftpanelResources;
    /// <summary>
    /// Soft panel for measurement setup. Derived panels inherit the ActiveContext override set in
    /// the constructor.
    /// </summary>
    public class MeasSetupPanelInfo : SoftPanelInfo {
        #region Member Variables
        // Soft key info objects
        protected IActiveFunctionSoftKeyInfo m_averageHoldBtn;
        /// <summary>
        /// Branch key whose readback shows the current average type and whose Auto flag follows
        /// m_averTypeAuto.
        /// </summary>
        protected IAutoOneOfNSoftKeyInfo m_averageTypeBtn;
        /// <summary>
        /// Readback shows the phase noise optimization chosen by m_phaseNoiseOpt; Auto follows
        /// m_phaseNoiseOptAuto.
        /// </summary>
        IAutoOneOfNSoftKeyInfo m_phaseNoiseOptBtn;
        /// <summary>
        /// Branch key to the ADC dither sub-panel. It is hidden when the platform database reports
        /// stepped buckets available.
        /// </summary>
        protected IAutoOneOfNSoftKeyInfo m_AdcDitherBtn;
        /// <summary>
        /// Active-function key that combines the N dB on/off state with its relative amplitude
        /// value.
        /// </summary>
        IActiveFunctionSoftKeyInfo m_ndbBtn;
        /// <summary>
        /// Branch key to the limits panel, shown only when the dictionary's AmpcorLLAllowed flag is
        /// true.
        /// </summary>
        protected IBranchSoftKeyInfo m_limitsBtn;
        /// <summary>
        /// Restores measurement defaults, but keeps the RTSA virtual measurement on if it was on
        /// before.
        /// </summary>
        protected IGreenSoftKeyInfo m_restoreMeasDefaultsBtn;
        /// <summary>
        /// Shown only when IoUtils.IsLOCanSweep is true. Its label depends on whether the
        /// measurement is named GPSA.
        /// </summary>
        protected IAutoOneOfNSoftKeyInfo m_sweptIFGainBtn;
        /// <summary>
        /// Created for every measurement, but set up and added only for GPSA.
        /// </summary>
        IAutoOneOfNSoftKeyInfo m_fftIFGainBtn;
        /// <summary>
        /// The measurement this panel configures. The restore and noise source code cast it to
        /// GPSAMeasurement.
        /// </summary>
        protected IMeasurement m_meas;
        /// <summary>
        /// Its indirect text shows the demodulation type, as set by OnDemodTypeValueChanged.
        /// </summary>
        IBranchSoftKeyInfo m_analogDemodBtn;
        /// <summary>
        /// Its supplemental text shows "[type, state]" for the noise source, rebuilt by
        /// UpdateNoiseSourceKey.
        /// </summary>
        IBranchSoftKeyInfo m_noiseSource;
        /// <summary>
        /// On/off key for ACP enhanced dynamic range. UserEnabled is false, so users cannot see it,
        /// but it is not disabled.
        /// </summary>
        IRotarySoftKeyInfo m_acpEnhancedDynamicRangeBtn;		

        // SCPI factory objects
    	private SweptIFGainEnumParam m_sweptIFGain;
    	/// <summary>
    	/// Together with m_sweptIFGain, drives the swept IF gain key's Auto display.
    	/// </summary>
    	private IBooleanParameter m_sweptIFGainAuto;
    	/// <summary>
    	/// Holds the FFT IF gain selection. It is bound to m_fftIFGainBtn only for GPSA.
    	/// </summary>
    	private FftIFGainEnumParam m_fftIFGain;
    	/// <summary>
    	/// Its AfterValueChanged event drives m_fftIFGainBtn.Auto.
    	/// </summary>
    	private IBooleanParameter m_fftIFGainAuto;
        /// <summary>
        /// Selected enum parameter of the ADC dither key.
        /// </summary>
        private AdcDitherEnumParam m_adcDitherOn;
        /// <summary>
        /// Mirrored into m_AdcDitherBtn.Auto at build time and on every change.
        /// </summary>
        private IBooleanParameter m_adcDitherAuto;
        /// <summary>
        /// Integer code for phase noise optimization. UpdatePhaseReadback maps 1 and 2 to named
        /// modes and any other value to fast tuning.
        /// </summary>
        IIntParameter m_phaseNoiseOpt;
        /// <summary>
        /// Bound as the phase noise key's boolean parameter. It also drives that key's Auto flag.
        /// </summary>
        IBooleanParameter m_phaseNoiseOptAuto;
        /// <summary>
        /// Value edited through the Average/Hold key.
        /// </summary>
        IIntParameter m_averageNumber;
        /// <summary>
        /// Cast to AverageType to choose the average type readback text.
        /// </summary>
        IEnumParameter m_averageType;
        /// <summary>
        /// Mirrored into m_averageTypeBtn.Auto.
        /// </summary>
        IBooleanParameter m_averTypeAuto;
        /// <summary>
        /// N dB value edited by m_ndbBtn.
        /// </summary>
        IRelativeAmplitudeParameter m_ndbValue;
        /// <summary>
        /// N dB on/off state shown as the On/Off halves of m_ndbBtn.
        /// </summary>
        IBooleanParameter m_ndbState;
        /// <summary>
        /// Cast to DemodType to choose the analog demod key's indirect text.
        /// </summary>
        IEnumParameter m_demodType;
		/// <summary>
		/// Its Enabled flag is set from IoUtils.IsLOCanSweep in the constructor, and the ACP key
		/// copies it.
		/// </summary>
		IBooleanParameter m_acpEnhancedDynamicRange;
	
        /// <summary>
        /// Platform database table. Its PhaseNoiseOptAvail and SteppedBucketsAvailable entries must
        /// hold booleans, or the casts in AddPage1 throw.
        /// </summary>
        Hashtable _pdb;
        /// <summary>
        /// Passed to the limits panel when that panel is opened.
        /// </summary>
        MeasurementViewContainer _measView;
	    #endregion
	
        #region MeasSetupPanelInfo Construction
        /// <summary>
        /// The constructor of MeasSetupPanelInfo class.
        /// </summary>
        public MeasSetupPanelInfo(IDataDictionary data, IMeasurement theMeas, MeasurementViewContainer theView)
            : base (
                  data,
                  data,
                  theMeas,
                  theView
            )
        {
            // Both fields must be set before AddKeys, which reads m_meas.Name and passes _measView
            // to the limits panel.
            m_meas = theMeas;
            _measView = theView;
            
            // Establish SCPI factory objects
            m_phaseNoiseOpt = _dataDictionary["Phase Noise Opt"] as IIntParameter;
            // The "as" casts give null for a missing entry or a wrong type. Such a null then
            // throws when AddKeys or ConnectEvents first uses it.
            m_phaseNoiseOptAuto = _dataDictionary["Phase Noise Opt Auto"] as IBooleanParameter;
            m_adcDitherOn = _dataDictionary["Adc Dither"] as AdcDitherEnumParam;
            m_adcDitherAuto = _dataDictionary["Adc Dither Auto"] as IBooleanParameter;
            m_sweptIFGain = _dataDictionary["Swept IF Gain"] as SweptIFGainEnumParam;
            m_sweptIFGainAuto = _dataDictionary["Swept IF Gain Auto"] as IBooleanParameter;
            m_fftIFGain = _dataDictionary["FftIFGain"] as FftIFGainEnumParam;
            m_fftIFGainAuto = _dataDictionary["FftIFGainAuto"] as IBooleanParameter;

            // The data dictionary must hold each of these keys with the expected type.
            m_averageNumber = _dataDictionary["Average Number"] as IIntParameter;
            m_averageType = _dataDictionary["Average Type"] as IEnumParameter;
            m_averTypeAuto = _dataDictionary["Average Type Auto"] as IBooleanParameter;
            m_ndbValue = _dataDictionary["NdBValue"] as IRelativeAmplitudeParameter;
            m_ndbState = _dataDictionary["NdBState"] as IBooleanParameter;
            m_demodType = _dataDictionary["DemodType"] as IEnumParameter;
			// The Enabled flag must be set before AddKeys, because the ACP key copies Enabled and
			// Visible from this parameter.
			m_acpEnhancedDynamicRange = _dataDictionary.SafeGet<IBooleanParameter>("ACPEnhancedDynamicRange");
			m_acpEnhancedDynamicRange.Enabled = IoUtils.IsLOCanSweep;

            // Read before AddKeys, because AddPage1 indexes this table for key visibility.
            _pdb = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");

            // Runs only after every parameter field is filled, since keys bind to those parameters
            // as they are built.
            AddKeys();

            {
                // Establish overrides for the panels. These will apply to all
                // derived panels as well.
                base.ActiveContext = new EventHandler((object sender, EventArgs e) => {
                    // Make the Measurement Setup key show up as the active key always
                    ActiveContextEventArgs args = e as ActiveContextEventArgs;
                    // A context event that is marked IsPrevious does not make Average/Hold the
                    // active function.
                    if (args != null && !args.IsPrevious)
                        ActiveFunction = m_averageHoldBtn;
                        // These calls refresh every readback, auto flag and the noise source text
                        // from the current parameter values each time the context event fires.
                        UpdateAverTypeReadback(sender, e);
                        UpdateAverTypeAuto(sender, e);
                        OnAdcDitherAutoValueChanged(sender, e);
                        UpdatePhaseReadback(sender, e);
                        OnPhaseNoiseOptAutoValueChanged(sender, e);
                        OnSweptIFGainAutoValueChanged(sender, e);
                        OnFftIFGainAutoValueChanged(sender, e);
                        OnDemodTypeValueChanged(sender, e);
                        UpdateNoiseSourceKey(sender, e);
                });
            }
        }
        #endregion
        
        #region Overrides of SoftPanelInfo
        /// <summary>
        /// This method will connect events for MeasSetupPanelInfo class.
        /// </summary>
        protected override void ConnectEvents()
        {
            // Each handler is tied to the parameter it mirrors. DisconnectEvents must remove
            // exactly this same set.
            m_averageType.AfterValueChanged += new EventHandler(UpdateAverTypeReadback);
            m_averTypeAuto.AfterValueChanged += new EventHandler(UpdateAverTypeAuto);
            m_adcDitherAuto.AfterValueChanged += new EventHandler(OnAdcDitherAutoValueChanged);
            m_phaseNoiseOpt.AfterValueChanged += new EventHandler(UpdatePhaseReadback);
            m_phaseNoiseOptAuto.AfterValueChanged += new EventHandler(OnPhaseNoiseOptAutoValueChanged);
            m_sweptIFGainAuto.AfterValueChanged += new EventHandler(OnSweptIFGainAutoValueChanged);
            m_fftIFGainAuto.AfterValueChanged += new EventHandler(OnFftIFGainAutoValueChanged);
            m_demodType.AfterValueChanged += new EventHandler(OnDemodTypeValueChanged);
            // The noise source parameters are fetched fresh rather than kept in fields. Both their
            // type and state changes rebuild the same key text.
            IEnumParameter lfSrcType = _dataDictionary.SafeGet<IEnumParameter>("NoiseSourceType");
            IOnOffParameter lfSrcState = _dataDictionary.SafeGet<IOnOffParameter>("NoiseSourceState");
            lfSrcType.AfterValueChanged += new EventHandler(UpdateNoiseSourceKey);
            lfSrcState.AfterValueChanged += new EventHandler(UpdateNoiseSourceKey);          
            
            // The base subscriptions run after this panel's handlers are attached.
            base.ConnectEvents();
        }

        /// <summary>
        /// This method will disconnect events for MeasSetupPanelInfo class.
        /// </summary>
        protected override void DisconnectEvents()
        {
            // Removing a new EventHandler works because delegates with the same target and method
            // compare equal. This unhooks the handler added in ConnectEvents.
            m_averageType.AfterValueChanged -= new EventHandler(UpdateAverTypeReadback);
            m_averTypeAuto.AfterValueChanged -= new EventHandler(UpdateAverTypeAuto);
            m_adcDitherAuto.AfterValueChanged -= new EventHandler(OnAdcDitherAutoValueChanged);
            m_phaseNoiseOpt.AfterValueChanged -= new EventHandler(UpdatePhaseReadback);
            m_phaseNoiseOptAuto.AfterValueChanged -= new EventHandler(OnPhaseNoiseOptAutoValueChanged);
            m_sweptIFGainAuto.AfterValueChanged -= new EventHandler(OnSweptIFGainAutoValueChanged);
            m_fftIFGainAuto.AfterValueChanged -= new EventHandler(OnFftIFGainAutoValueChanged);
            m_demodType.AfterValueChanged -= new EventHandler(OnDemodTypeValueChanged);
            // Fetches the same dictionary entries as ConnectEvents, so the handlers are removed
            // from the objects they were added to.
            IEnumParameter lfSrcType = _dataDictionary.SafeGet<IEnumParameter>("NoiseSourceType");
            IOnOffParameter lfSrcState = _dataDictionary.SafeGet<IOnOffParameter>("NoiseSourceState");
            lfSrcType.AfterValueChanged -= new EventHandler(UpdateNoiseSourceKey);
            lfSrcState.AfterValueChanged -= new EventHandler(UpdateNoiseSourceKey);

            // The base unsubscribes after this panel's handlers are removed.
            base.DisconnectEvents();
        }
        #endregion

        #region key creation
        /// <summary>
        /// Sets the title, then builds the page 1 keys, a page break and the page 2 keys. Keys
        /// appear in the order they are added.
        /// </summary>
        void AddKeys()
        {
            Title = SoftpanelResources.MeasSetupTitle;
            
            AddPage1();
            AddPageBreak();
            AddPage2();            
        }
        /// <summary>
        /// Builds the IF gain keys, the GPSA-only analog demod, noise source and ACP keys, and the
        /// restore-defaults key.
        /// </summary>
        private void AddPage2()
        {
            // The factory is passed the current, still unset field and returns a new key instance.
            m_restoreMeasDefaultsBtn = SoftKeyInfoFactory.CreateInstance(m_restoreMeasDefaultsBtn);
            m_sweptIFGainBtn = SoftKeyInfoFactory.CreateInstance(m_sweptIFGainBtn);
            m_fftIFGainBtn = SoftKeyInfoFactory.CreateInstance(m_fftIFGainBtn);
            m_analogDemodBtn = SoftKeyInfoFactory.CreateInstance(m_analogDemodBtn);
            m_noiseSource = SoftKeyInfoFactory.CreateInstance(m_noiseSource);
            m_acpEnhancedDynamicRangeBtn = SoftKeyInfoFactory.CreateInstance(m_acpEnhancedDynamicRangeBtn);
          

            // Setup help
            m_sweptIFGainBtn.HelpContext = (int)HelpReference.SweptIFGainKey;
            m_fftIFGainBtn.HelpContext = (int)HelpReference.IFGainKey;
            m_analogDemodBtn.HelpContext = (int)HelpReference.AnalogDemodKey;
            m_noiseSource.HelpContext = (int)HelpReference.NoiseSource;
            // The ACP key gets help context 0, unlike the other keys, which use HelpReference
            // values.
            m_acpEnhancedDynamicRangeBtn.HelpContext = 0;
            m_restoreMeasDefaultsBtn.HelpContext = (int)HelpReference.GPSARestoreDefaults;


            // sweptIFGain Setup
            m_sweptIFGainBtn.Name = "m_sweptIFGainBtn";
            // GPSA gets the swept-specific label; other measurements get the plain IF gain label.
            if (m_meas.Name == "GPSA")
                m_sweptIFGainBtn.SetMultilineLabels(SoftpanelResources.SweptIfGain);
            else
                m_sweptIFGainBtn.SetMultilineLabels(SoftpanelResources.IfGain);
            // Initial readback text. No handler here updates it later; they only change Auto.
            m_sweptIFGainBtn.Readback1 = SoftpanelResources.LowGain;
            m_sweptIFGainBtn.SelectedEnumParameter = m_sweptIFGain;
            // Seeds Auto from the parameter. OnSweptIFGainAutoValueChanged keeps it current after
            // that.
            m_sweptIFGainBtn.Auto = m_sweptIFGainAuto.Value;

            // Swept setup is now in Setup IF Gain pop-over.
            m_sweptIFGainBtn.BranchContext = new SoftPanelActivationInfo(typeof(SweptIFGainPanelInfo), _dataDictionary, m_meas);

            // sweptIFGain should only be enabled when k2362 is present.
            m_sweptIFGainBtn.Visible = IoUtils.IsLOCanSweep;
            Add(m_sweptIFGainBtn);

            // Only GPSA gets these four keys. Other measurements get one blank key, so the restore
            // key's layout is kept.
            if (m_meas.Name == "GPSA")
            {
                m_fftIFGainBtn.Name = "m_fftIFGainBtn";
                m_fftIFGainBtn.SetMultilineLabels(SoftpanelResources.FftIFGain);

                m_fftIFGainBtn.Readback1 = SoftpanelResources.Autorange;
                m_fftIFGainBtn.SelectedEnumParameter = m_fftIFGain;
                // Initial Auto value. OnFftIFGainAutoValueChanged updates it later.
                m_fftIFGainBtn.Auto = m_fftIFGainAuto.Value;

                // Swept setup is now in Setup IF Gain pop-over.
                m_fftIFGainBtn.BranchContext = new SoftPanelActivationInfo(typeof(FftIFGainPanelInfo));

                // fftIFGain should only be enabled when k2362 is present.
                m_fftIFGainBtn.Visible = IoUtils.IsLOCanSweep;
                Add(m_fftIFGainBtn);

                m_analogDemodBtn.Name = "m_analogDemodBtn";
                m_analogDemodBtn.ButtonStyle = BranchStyle.Blank;
                m_analogDemodBtn.SetMultilineLabels(SoftpanelResources.AnalogDemodTuneListen);
                // Starts as Off. OnDemodTypeValueChanged replaces it once the ActiveContext
                // refresh runs.
                m_analogDemodBtn.IndirectText = SoftpanelResources.Off;
                // ADemodExists must be present and boolean. When it is false, the key is hidden
                // but still added.
                IBooleanParameter analogDemodSupported = _dataDictionary.SafeGet<IBooleanParameter>("ADemodExists");
                if (!analogDemodSupported.Value)
                {
                    m_analogDemodBtn.Visible = false;
                }         
                m_analogDemodBtn.BranchContext = new SoftPanelActivationInfo(typeof(AnalogDemodPanelInfo));
                Add((ISoftKeyInfo)m_analogDemodBtn);

                //Noise Source added
                m_noiseSource.Name = "m_noiseSource";
                m_noiseSource.ButtonStyle = BranchStyle.Plain;
                m_noiseSource.SetMultilineLabels(SoftpanelResources.NoiseSource);
                // The noise source sub-panel receives the dictionary and measurement.
                // UpdateNoiseSourceKey fills its supplemental text.
                m_noiseSource.BranchContext = new SoftPanelActivationInfo(typeof(NoiseSourcePanelInfo), _dataDictionary, m_meas);
                // noisesource should only be enabled when k2362 is present.
                m_noiseSource.Visible = IoUtils.IsLOCanSweep;
                Add(m_noiseSource);
                
                // ACP Enhanced Dynamic Range
                m_acpEnhancedDynamicRangeBtn.Name = "m_acpEnhancedDynamicRange";
                m_acpEnhancedDynamicRangeBtn.ButtonStyle = RotaryStyle.OnOff;
				m_acpEnhancedDynamicRangeBtn.SetMultilineLabels(SoftpanelResources.ACPEnhancedDynamicRange);
                m_acpEnhancedDynamicRangeBtn.SelectedBooleanParameter = m_acpEnhancedDynamicRange;
                // Element order is On, then Off, matching the bound boolean parameter.
                m_acpEnhancedDynamicRangeBtn.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
				m_acpEnhancedDynamicRangeBtn.Enabled = m_acpEnhancedDynamicRange.Enabled;
				// Visibility copies the enabled state, so the key is hidden wherever the LO cannot
				// sweep.
				m_acpEnhancedDynamicRangeBtn.Visible = m_acpEnhancedDynamicRangeBtn.Enabled;
				m_acpEnhancedDynamicRangeBtn.UserEnabled = false; // Hide it from the user without disabling it.
                Add(m_acpEnhancedDynamicRangeBtn);
                
            }
            else
            {
                // Holds the key slot for non-GPSA measurements.
                AddBlankKey();
            }
            
            // restore meas default key
            m_restoreMeasDefaultsBtn.Name = "m_restoreMeasDefaultsBtn";
            m_restoreMeasDefaultsBtn.ButtonStyle = GreenButtonStyle.Plain;
            m_restoreMeasDefaultsBtn.SetMultilineLabels(SoftpanelResources.MeasPreset);		// "Restore Meas|Defaults"
            // Fixed position 5 on the page, set explicitly rather than by add order.
            m_restoreMeasDefaultsBtn.Position = 5;
            m_restoreMeasDefaultsBtn.Click = new EventHandler((object sender, EventArgs e) => { 
                // If RtsaVirtualMeas is absent or not an IEnumParameter, the default RtsaOff is
                // used and nothing is restored.
                var retVal = _dataDictionary["RtsaVirtualMeas"] as IEnumParameter;
                int rtsaVirtualMeas = (int)RtsaVirtualMeas.RtsaOff;
                if (retVal != null)
                    rtsaVirtualMeas = (int)retVal.Value;
                ((GPSAMeasurement)m_meas).MeasPreset(this, EventArgs.Empty); 
                // Only an RTSA On state is written back. Example: On before the preset becomes On
                // again even if the preset turned it Off, while Off before leaves the preset's
                // result.
                if (retVal != null && rtsaVirtualMeas == (int)RtsaVirtualMeas.RtsaOn)
                {
                    retVal.Value = (RtsaVirtualMeas)rtsaVirtualMeas;
                }
            });
            Add(m_restoreMeasDefaultsBtn);
        }
     
        /// <summary>
        /// Builds Average/Hold, Average Type, Limits, N dB, Phase Noise Opt and ADC Dither in that
        /// order.
        /// </summary>
        private void AddPage1()
        {
            m_averageHoldBtn = SoftKeyInfoFactory.CreateInstance(m_averageHoldBtn);
            m_averageTypeBtn = SoftKeyInfoFactory.CreateInstance(m_averageTypeBtn);
            m_phaseNoiseOptBtn = SoftKeyInfoFactory.CreateInstance(m_phaseNoiseOptBtn);
            m_AdcDitherBtn = SoftKeyInfoFactory.CreateInstance(m_AdcDitherBtn);
            m_ndbBtn = SoftKeyInfoFactory.CreateInstance(m_ndbBtn);
            m_limitsBtn = SoftKeyInfoFactory.CreateInstance(m_limitsBtn);
            
            // Sets the help context of the panel itself, not of a key.
            HelpContext = (int)HelpReference.MeasureKey;
            m_averageHoldBtn.HelpContext = (int)HelpReference.AverageKey;
            m_averageTypeBtn.HelpContext = (int)HelpReference.AverageTypeKey;
            m_ndbBtn.HelpContext = (int)HelpReference.NdBKey;
            m_phaseNoiseOptBtn.HelpContext = (int)HelpReference.PhaseNoiseOptBtn;
            m_AdcDitherBtn.HelpContext = (int)HelpReference.AdcDitherKey;
            m_limitsBtn.HelpContext = (int)HelpReference.LimitsKey;

            // AverageHold Setup
            m_averageHoldBtn.Name = "m_averageHoldBtn";
            m_averageHoldBtn.ButtonStyle = ActiveFunctionStyle.MultiLine;
            m_averageHoldBtn.SetMultilineLabels(SoftpanelResources.AverageHoldNumberMultiLine);
            m_averageHoldBtn.SelectedDataParameter = m_averageNumber;
            Add(m_averageHoldBtn);

            
            // Average Type
            m_averageTypeBtn.Name = "m_averageTypeBtn";
            // Seeds Auto and the readback from the current parameter values. The average type
            // handlers keep them current afterward.
            m_averageTypeBtn.Auto = m_averTypeAuto.Value;
            m_averageTypeBtn.SetMultilineLabels(SoftpanelResources.AverageType);
            m_averageTypeBtn.Readback1 = ConvertAverTypeToString((AverageType)m_averageType.Value);
            m_averageTypeBtn.SelectedEnumParameter = m_averageType;
            m_averageTypeBtn.BranchContext = new SoftPanelActivationInfo(typeof(AverageTypePanelInfo));
            Add(m_averageTypeBtn);

            // Limits                                               
            m_limitsBtn.Name = "m_limitsBtn";
            m_limitsBtn.ButtonStyle = default(BranchStyle);
            m_limitsBtn.SetMultilineLabels(SoftpanelResources.Limits);
            // The dictionary value is unboxed directly, so AmpcorLLAllowed must hold a bool.
            m_limitsBtn.Visible = (bool)_dataDictionary.SafeGet("AmpcorLLAllowed");
            // The limits panel gets the measurement view rather than the measurement.
            m_limitsBtn.BranchContext = new SoftPanelActivationInfo(typeof(LimitPanelInfo), _dataDictionary, _measView);
            Add(m_limitsBtn);


            // NdB
            m_ndbBtn.Name = "m_ndbBtn";
            // LeftRightIndirect style shows the boolean state as On/Off beside the data value.
            m_ndbBtn.ButtonStyle = ActiveFunctionStyle.LeftRightIndirect;
            m_ndbBtn.SetMultilineLabels(SoftpanelResources.NDbPoints);
          
            m_ndbBtn.BinaryLeftText = SoftpanelResources.On;
            m_ndbBtn.BinaryRightText = SoftpanelResources.Off;
            m_ndbBtn.SelectedBooleanParameter = m_ndbState;
            m_ndbBtn.SelectedDataParameter = m_ndbValue;
            Add(m_ndbBtn);

            // Phase Noise
            m_phaseNoiseOptBtn.Name = "m_phaseNoiseOptBtn";
            m_phaseNoiseOptBtn.SetMultilineLabels(SoftpanelResources.PhaseNoiseOption);
            m_phaseNoiseOptBtn.Readback1 = SoftpanelResources.FastTuning;
            // Starts in Auto. OnPhaseNoiseOptAutoValueChanged replaces this with the parameter's
            // value.
            m_phaseNoiseOptBtn.Auto = true;
            m_phaseNoiseOptBtn.SelectedBooleanParameter = m_phaseNoiseOptAuto;
            // Visibility comes from the platform database's PhaseNoiseOptAvail entry.
            m_phaseNoiseOptBtn.Visible = (bool)_pdb["PhaseNoiseOptAvail"];
            m_phaseNoiseOptBtn.BranchContext = new SoftPanelActivationInfo(typeof(PhaseNoiseOptPanelInfo));
            Add(m_phaseNoiseOptBtn);
                        
            // ADC Dither
            m_AdcDitherBtn.Name = "m_AdcDitherBtn";
            m_AdcDitherBtn.SetMultilineLabels(SoftpanelResources.AdcDither);
            // Initial readback is On. No handler here changes it.
            m_AdcDitherBtn.Readback1 = SoftpanelResources.On;
            m_AdcDitherBtn.Auto = m_adcDitherAuto.Value;
            m_AdcDitherBtn.SelectedEnumParameter = m_adcDitherOn;
            m_AdcDitherBtn.BranchContext = new SoftPanelActivationInfo(typeof(AdcDitherPanelInfo));
            // On non-BIO platforms, ADC Dither follows the LO
            m_AdcDitherBtn.Visible = !(bool)_pdb["SteppedBucketsAvailable"];
            Add(m_AdcDitherBtn);
        }
        #endregion

        #region Event Handler
        /// <summary>
        /// Handler for average type changes and for the ActiveContext refresh. It rewrites the
        /// key's readback text.
        /// </summary>
        void UpdateAverTypeReadback (object sender, EventArgs args)
        {
            string val = ConvertAverTypeToString((AverageType)m_averageType.Value);
            m_averageTypeBtn.Readback1 = val;
        }       
        
        /// <summary>
        /// ConvertAverTypeToString
        /// </summary>
        /// <param name="averType">AverageType</param>
        /// <returns>string</returns>
        string ConvertAverTypeToString(AverageType averType)
        {
            // Maps each known average type to its resource label.
            switch(averType)
            {
            case AverageType.LogPower:
                return SoftpanelResources.LogPwrVideo;
            case AverageType.Power:
                return SoftpanelResources.PwrRms;
            case AverageType.Voltage:
                return SoftpanelResources.Voltage;
            default:
                // Any value outside the three cases gives this literal text instead of a resource.
                return "invalid aver type";
            }
        }
        /// <summary>
        /// Copies the auto state to the Average Type key.
        /// </summary>
        private void UpdateAverTypeAuto(object sender, EventArgs e)
        {
           m_averageTypeBtn.Auto = m_averTypeAuto.Value;
        }
        /// <summary>
        /// Example: value 1 shows the close-in text, 2 the wide offset text, and 0 or any other
        /// value the fast tuning text.
        /// </summary>
        private void UpdatePhaseReadback(object sender, EventArgs args)
        {
            string readbackText;
            switch (m_phaseNoiseOpt.Value)
            {
                case 1:
                    {
                        readbackText = SoftpanelResources.PhNoiseOpt_CloseIn;
                        break;
                    }
                case 2:
                    {
                        readbackText = SoftpanelResources.PhNoiseOpt_WideOffset;
                        break;
                    }
                default:
                    {
                        readbackText = SoftpanelResources.PhNoiseOpt_FastTuning;
                        break;
                    }
            }
            m_phaseNoiseOptBtn.Readback1 = readbackText;
        }
        /// <summary>
        /// Each handler below copies one auto parameter to the Auto flag of its key.
        /// </summary>
        private void OnPhaseNoiseOptAutoValueChanged(object sender, EventArgs e)
        {
            m_phaseNoiseOptBtn.Auto = m_phaseNoiseOptAuto.Value;
        }
        private void OnAdcDitherAutoValueChanged(object sender, EventArgs e)
        {
            m_AdcDitherBtn.Auto = m_adcDitherAuto.Value;
        }
        private void OnSweptIFGainAutoValueChanged(object sender, EventArgs e)
        {
            m_sweptIFGainBtn.Auto = m_sweptIFGainAuto.Value;
        }
        private void OnFftIFGainAutoValueChanged(object sender, EventArgs e)
        {
            // Touches m_fftIFGainBtn even for non-GPSA measurements, where that key was created
            // but never added.
            m_fftIFGainBtn.Auto = m_fftIFGainAuto.Value;
        }
        /// <summary>
        /// Builds the analog demod key's indirect text from the demod type.
        /// </summary>
        private void OnDemodTypeValueChanged(object sender, EventArgs e)
        {
            string readback = string.Empty;
            switch ((DemodType) m_demodType.Value)
            {
                case DemodType.AM:
                    readback = "AM";
                    break;
                case DemodType.FM:
                    readback = "FM";
                    break;
                case DemodType.FMS:
                    readback = "FM Stereo";
                    break;
                case DemodType.Off:
                    readback = "Off";
                    break;
                case DemodType.PM:
                    readback = "PM";
                    break;
                // An unlisted demod type leaves the text empty.
                default:
                    break;
            }
            m_analogDemodBtn.IndirectText = readback;
        }
        /// <summary>
        /// Refreshes the noise source key text and may change the noise source type.
        /// </summary>
        private void UpdateNoiseSourceKey(object sender, EventArgs e)
        {
            IEnumParameter lfSrcType = _dataDictionary.SafeGet<IEnumParameter>("NoiseSourceType");
            IOnOffParameter lfSrcState = _dataDictionary.SafeGet<IOnOffParameter>("NoiseSourceState");
            // When the measurement engine reports the noise source not connected, the type is
            // forced to ENR before the text is built.
            if (!((GPSAMeasurement)m_meas).Engine.SNSConnectedState)
            {
                lfSrcType.Value = NoiseSourceEnumType.ENR;
            }
            // Text takes the form "[type, state]", built from each parameter's ToString.
            StringBuilder supplementalTextBuilder = new StringBuilder();
            supplementalTextBuilder.Append('[');
            supplementalTextBuilder.Append(lfSrcType.ToString());
            supplementalTextBuilder.Append(", ");
            supplementalTextBuilder.Append(lfSrcState.ToString());
            supplementalTextBuilder.Append(']');
            m_noiseSource.SupplementalText = supplementalTextBuilder.ToString();
        }
        #endregion
    }
}
