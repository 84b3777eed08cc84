/*
 * Builds and maintains the amplitude soft-key panel. The constructor lays out the keys once:
 * reference level, then either an RF input power range branch or an attenuation branch depending
 * on IoUtils.RFInputPowerRangingAvailable, then scale, preselector, Y-axis unit, offset, microwave
 * path and preamp keys. ConnectEvents binds those keys to data dictionary parameters, subscribes
 * change handlers and calls most handlers once so the readbacks and grey-out states match the
 * current values. DisconnectEvents removes the same subscriptions through the cached parameter
 * fields, so it depends on ConnectEvents having filled them. Handlers that touch a live soft key
 * queue their update through ControlsHelper.SafeBeginInvoke.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.SA.Measurements;

namespace Agilent.SA.GPSA
{
  
  /// <summary>
  /// Panel description for the amplitude menu; each key is created through SoftKeyInfoFactory and
  /// added in a fixed order, and that order is the order they are added to the panel.
  /// </summary>
  public class AmplitudePanelInfo : SoftPanelInfo
  {
    #region member data   
    /// <summary>
    /// Protected so derived panels can reach the scale and reference level keys; both are bound to
    /// their parameters during construction.
    /// </summary>
    protected IActiveFunctionSoftKeyInfo m_scalePerDivBtn;
    protected IActiveFunctionSoftKeyInfo m_refLevelBtn;

    /// <summary>
    /// Only created when RF input power ranging is unavailable; it stays null otherwise, and
    /// OnTotalAttenValueChanged returns early in that case.
    /// </summary>
    private IBranchSoftKeyInfo m_attenuationBranchBtn;
    /// <summary>
    /// Only created when RF input power ranging is available; OnRfPowerRangeChanged touches it only
    /// inside the same availability check.
    /// </summary>
    private IBranchSoftKeyInfo m_rfPowerRangeBtn;
    private IRotarySoftKeyInfo m_scaleType;
    private IImmediateActionSoftKeyInfo m_preselectorCenterBtn;
    private IActiveFunctionSoftKeyInfo m_preselectorAdjustBtn;
    private IActiveFunctionSoftKeyInfo m_refLevelOffsetBtn;
    private IOneOfNBranchSoftKeyInfo m_yAxisUnitsBtn;
    private IOneOfNBranchSoftKeyInfo m_preampBranchBtn;
    private IOneOfNBranchSoftKeyInfo m_microwavePathControlBtn;

    /// <summary>
    /// Parameters below are cached in ConnectEvents so DisconnectEvents can unsubscribe from the
    /// exact instances it subscribed to.
    /// </summary>
    private IBooleanParameter m_isBandZero;
    private IEnumParameter m_microwavePathCtrl;
    private IIntParameter m_bandlock;
    private IAmplitudeUnitParameter m_yUnits;
    private IRelativeAmplitudeParameter m_totalAttenuation;
    private PreampModeEnumParam m_preampMode;
    /// <summary>
    /// Looked up only while still null, so a later ConnectEvents reuses the instance fetched the
    /// first time.
    /// </summary>
    private IBooleanParameter m_spectrogramOn;
    private IAmplitudeParameter m_rfInputPowerRange;
      #endregion

    #region constructors, destructor

    /// <summary>
    /// Builds every soft key immediately; parameter bindings that need live state are deferred to
    /// ConnectEvents.
    /// </summary>
    public AmplitudePanelInfo(IDataDictionary data) : base(data) 
    {
      InitializeComponent();
    }

    #endregion


    #region Methods
    /// <summary>
    /// Creates the keys and sets their static properties; reference level becomes the active
    /// function. The microwave path key starts hidden and ConnectEvents decides its visibility. The
    /// preamp key is hidden when RF input power ranging is available, or when PreampMaxFreq exists
    /// and is zero.
    /// </summary>
    private void InitializeComponent()
    {
      Title = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.AmplitudeTitle;
      Name = "_amplitude";
      HelpContext = 3001;

      m_refLevelBtn = SoftKeyInfoFactory.CreateInstance(m_refLevelBtn);
      m_refLevelBtn.Name = "_reflevelKey";
      m_refLevelBtn.ButtonStyle = ActiveFunctionStyle.ValueChangesOnActivation;
      m_refLevelBtn.SetMultilineLabels(ResourceCatalog.SoftpanelResources.RefLevel);
      IAmplitudeParameter dataParameter = _dataDictionary["YRefValue"] as IAmplitudeParameter;
      m_refLevelBtn.SelectedDataParameter = dataParameter;
      m_refLevelBtn.HelpContext = 3002;
      Add(m_refLevelBtn);

      if (IoUtils.RFInputPowerRangingAvailable)
      {
        m_rfPowerRangeBtn = SoftKeyInfoFactory.CreateInstance(m_rfPowerRangeBtn);
        m_rfPowerRangeBtn.ButtonStyle = AppCommon.BranchStyle.MultiState;
        m_rfPowerRangeBtn.SetMultilineLabels(ResourceCatalog.SoftpanelResources.Range);
        m_rfPowerRangeBtn.KeyState = SoftKeyStates.Enabled;
        m_rfPowerRangeBtn.Name = "_rfPowerRangeKey";
        m_rfPowerRangeBtn.UserEnabled = false;
        m_rfPowerRangeBtn.BranchContext = new SoftPanelActivationInfo(typeof(RFInputPowerRangePanelInfo), new EventHandler(OnAttenOrRangePanelActivated));
        m_rfPowerRangeBtn.HelpContext = 9580;
        Add(m_rfPowerRangeBtn);
      }
      else
      {
        m_attenuationBranchBtn = SoftKeyInfoFactory.CreateInstance(m_attenuationBranchBtn);
        m_attenuationBranchBtn.Name = "_attenuationKey";
        m_attenuationBranchBtn.ButtonStyle = BranchStyle.IndirectDisplay;
        m_attenuationBranchBtn.SetMultilineLabels(ResourceCatalog.SoftpanelResources.Attenuation);
        m_attenuationBranchBtn.HelpContext = 3003;
        m_attenuationBranchBtn.BranchContext = GetAttenuationPanelInfo();
        Add(m_attenuationBranchBtn);
      }
      
      m_scalePerDivBtn = SoftKeyInfoFactory.CreateInstance(m_scalePerDivBtn);
      m_scalePerDivBtn.Name = "_scaleperdivKey";
      m_scalePerDivBtn.ButtonStyle = ActiveFunctionStyle.ValueChangesOnActivation;
      m_scalePerDivBtn.SetMultilineLabels(ResourceCatalog.SoftpanelResources.ScalePerDiv);
      IRelativeAmplitudeParameter amplitudeParameter = _dataDictionary["YScalePerDiv"] as IRelativeAmplitudeParameter;
      m_scalePerDivBtn.SelectedDataParameter = amplitudeParameter;
      m_scalePerDivBtn.HelpContext = 3015;
      Add(m_scalePerDivBtn);

      m_scaleType = SoftKeyInfoFactory.CreateInstance(m_scaleType);
      m_scaleType.Name = "_scaleTypeKey";
      m_scaleType.ButtonStyle = RotaryStyle.MultiState;
      m_scaleType.SetMultilineLabels(ResourceCatalog.SoftpanelResources.ScaleType);
      m_scaleType.HelpContext = 3016;
      m_scaleType.DisabledClick = new EventHandler(YScaleTypeDisabledClick);

      m_scaleType.AddElement(ResourceCatalog.SoftpanelResources.Logarthmic, ScaleType.Log);
      m_scaleType.AddElement(ResourceCatalog.SoftpanelResources.Linear, ScaleType.Lin);
      Add(m_scaleType);

      m_preselectorCenterBtn = SoftKeyInfoFactory.CreateInstance(m_preselectorCenterBtn);
      m_preselectorCenterBtn.Name = "_preselcentKey";
      m_preselectorCenterBtn.ButtonStyle = ImmediateActionStyle.NewDisplay;
      m_preselectorCenterBtn.SetMultilineLabels(ResourceCatalog.SoftpanelResources.PreselCenter);
      m_preselectorCenterBtn.HelpContext = 3017;
      m_preselectorCenterBtn.DisabledClick = new EventHandler(OnPreselCenterBtnDisabledClick);
      m_preselectorCenterBtn.Click = new EventHandler(OnPreselCenterClick);
        Add(m_preselectorCenterBtn);

      m_preselectorAdjustBtn = SoftKeyInfoFactory.CreateInstance(m_preselectorAdjustBtn);
      m_preselectorAdjustBtn.Name = "_preseladjKey";
      m_preselectorAdjustBtn.ButtonStyle = ActiveFunctionStyle.ValueChangesOnActivation;
      m_preselectorAdjustBtn.SetMultilineLabels(ResourceCatalog.SoftpanelResources.PreselAdjust);
      m_preselectorAdjustBtn.HelpContext = 3020;
      m_preselectorAdjustBtn.DisabledClick = new EventHandler(OnPreselAdjustBtnDisabledClick);
      Add(m_preselectorAdjustBtn);

      // Y-Axis Units
      SoftPanelContainer parent = ParentControl as SoftPanelContainer;
      m_yAxisUnitsBtn = SoftKeyInfoFactory.CreateInstance(m_yAxisUnitsBtn);
      m_yAxisUnitsBtn.Name = "_yaxisunitsKey";
      m_yAxisUnitsBtn.ButtonStyle = OneOfNBranchStyle.ValueChangesOnActivation;
      m_yAxisUnitsBtn.SetMultilineLabels(ResourceCatalog.SoftpanelResources.YAxisUnit);
      m_yAxisUnitsBtn.HelpContext = 3021;
      m_yAxisUnitsBtn.BranchContext = new SoftPanelActivationInfo(typeof(YAxisUnitPanelInfo));
      Add(m_yAxisUnitsBtn);
                 
      // RefLevelOffset
      m_refLevelOffsetBtn = SoftKeyInfoFactory.CreateInstance(m_refLevelOffsetBtn);
      m_refLevelOffsetBtn.Name = "_refleveloffsetKey";
      m_refLevelOffsetBtn.ButtonStyle = ActiveFunctionStyle.ValueChangesOnActivation;
      m_refLevelOffsetBtn.SetMultilineLabels(ResourceCatalog.SoftpanelResources.RefLevelOffset);
      m_refLevelOffsetBtn.HelpContext = 3034;
      Add(m_refLevelOffsetBtn);

      // Microwave Path Control button
      this.m_microwavePathControlBtn = SoftKeyInfoFactory.CreateInstance(m_microwavePathControlBtn);
      m_microwavePathControlBtn.Name = "_microwavePathKey";
      m_microwavePathControlBtn.ButtonStyle = OneOfNBranchStyle.IndirectDisplayValueChangesOnActivation;
      m_microwavePathControlBtn.SetMultilineLabels(ResourceCatalog.SoftpanelResources.MicroWavePathCtrl);
      m_microwavePathControlBtn.Readback1 = ResourceCatalog.SoftpanelResources.Standard;
      m_microwavePathControlBtn.BranchContext = new SoftPanelActivationInfo(typeof(MicrowavePathControlPanelInfo));
      m_microwavePathControlBtn.HelpContext = 4027;
      m_microwavePathControlBtn.Visible = false;
      m_microwavePathControlBtn.UserEnabled = true;
      Add(m_microwavePathControlBtn);

      // Internal Preamp branch button
      m_preampBranchBtn = SoftKeyInfoFactory.CreateInstance(m_preampBranchBtn);
      m_preampBranchBtn.Name = "_preampKey";
      m_preampBranchBtn.ButtonStyle = OneOfNBranchStyle.IndirectDisplay;
      m_preampBranchBtn.SetMultilineLabels(ResourceCatalog.SoftpanelResources.InternalPreamp1);
      m_preampBranchBtn.HelpContext = 3037;
      m_preampBranchBtn.BranchContext = new SoftPanelActivationInfo(typeof(IntPreampPanelInfo));
      m_preampBranchBtn.DisabledClick = new EventHandler(OnPreampBtnDisabledClick);
      m_preampBranchBtn.Visible = !IoUtils.RFInputPowerRangingAvailable;
      Add(m_preampBranchBtn);

      ActiveFunction = m_refLevelBtn;
      // Hide the preamp key when the instrument has no preamp frequency range
      IFrequencyParameter preampMaxFreq = _dataDictionary["PreampMaxFreq"] as IFrequencyParameter;
      if ((preampMaxFreq != null) && (preampMaxFreq.Value == 0))
      {
        m_preampBranchBtn.Visible = false;
      }
    }

    /// <summary>
    /// Virtual hook for the attenuation key's target panel. It is called from the constructor
    /// chain, so an override runs before a derived class's constructor body and cannot rely on
    /// fields that body sets.
    /// </summary>
    protected virtual SoftPanelActivationInfo GetAttenuationPanelInfo()
    {
      return new SoftPanelActivationInfo(typeof(AttenuationPanelInfo));
    }

    /// <summary>
    /// Wires the keys to the data dictionary. Lookups cast with as and then dereference without a
    /// check for IsBandZero, Bandlock and Y Axis Unit, so those entries must exist with the
    /// expected types or a NullReferenceException follows.
    /// </summary>
    protected override void ConnectEvents()
    {
      base.ConnectEvents();

      // Connect scale type parameter
      ScaleTypeEnumParam scaleParameter = _dataDictionary["Y Scale Type"] as ScaleTypeEnumParam;
      m_scaleType.SelectedEnumParameter = scaleParameter;

      // Band-zero changes re-run the preselector grey-out logic, as do microwave path, spectrogram
      // and band lock changes below.
      m_isBandZero = _dataDictionary["IsBandZero"] as IBooleanParameter;
      m_isBandZero.AfterValueChanged += new EventHandler(GreyPreselector);

      // Microwave path control is optional; when absent, m_microwavePathCtrl stays null and the
      // path key is disabled further down.
      if (_dataDictionary.Contains("Microwave Path Control"))
      {
        m_microwavePathCtrl = _dataDictionary["Microwave Path Control"] as IEnumParameter;
        m_microwavePathCtrl.AfterValueChanged += new EventHandler(GreyPreselector);
      }

      if (m_spectrogramOn == null)
      {
          m_spectrogramOn = _dataDictionary["SpectrogramResultState"] as IBooleanParameter;
      }

      if (m_spectrogramOn != null)
      {
          m_spectrogramOn.AfterValueChanged += new EventHandler(GreyPreselector);
      }

      // Connect to BandLock
      m_bandlock = _dataDictionary["Bandlock"] as IIntParameter;
      m_bandlock.AfterValueChanged += new EventHandler(GreyPreselector);

      // Connect to yUnits
      m_yUnits = _dataDictionary["Y Axis Unit"] as IAmplitudeUnitParameter;
      m_yUnits.AfterValueChanged += new EventHandler(OnYAxisUnitChanged);

      m_totalAttenuation = _dataDictionary["TotalAtten"] as IRelativeAmplitudeParameter;
      if (m_totalAttenuation != null)
      {
        m_totalAttenuation.AfterValueChanged += new EventHandler(OnTotalAttenValueChanged);
        // Called once right away so the attenuation key shows the current total attenuation before
        // any change arrives.
        OnTotalAttenValueChanged(this, EventArgs.Empty);
      }

      // Connect to Preamp mode
      m_preampMode = _dataDictionary["Internal Preamp Mode"] as PreampModeEnumParam;
      if (m_preampMode != null)
      {
        m_preampMode.EnabledChanged += new EventHandler(OnPreampEnabledChanged);
        // Each handler is seeded with one direct call after subscribing, so the preamp key's
        // enabled state and readback start out correct.
        OnPreampEnabledChanged(this, EventArgs.Empty);

        m_preampMode.AfterValueChanged += new EventHandler(UpdatePreampReadback);
        UpdatePreampReadback(this, EventArgs.Empty);
      }

      Hashtable platformDatabase = _dataDictionary.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
      // Hashtable returns null for a missing key, and unboxing null to bool throws, so
      // PreselHwExists must be present in the platform database.
      bool bHardwareExists = (bool)platformDatabase["PreselHwExists"];

      // Preselector controls have to be enabled/disabled based on the presence of
      // the preselector hardware
      if (bHardwareExists)
      {
        IFrequencyParameter preselectorAdjust = _dataDictionary["Preselector Adjust"] as IFrequencyParameter;
        // The adjust key only gets its frequency parameter when preselector hardware exists;
        // without hardware both preselector keys are hidden instead.
        m_preselectorAdjustBtn.SelectedDataParameter = preselectorAdjust;
        m_preselectorCenterBtn.DisabledClick = new EventHandler(OnPreselCenterBtnDisabledClick);
        m_preselectorAdjustBtn.DisabledClick = new EventHandler(OnPreselAdjustBtnDisabledClick);
        m_preselectorAdjustBtn.UserEnabled = true;
      }
      else
      {
        m_preselectorAdjustBtn.Visible = false;
        m_preselectorCenterBtn.Visible = false;
      }

      // Set the grayout state of preselector buttons
      HandlePreselGraying(m_isBandZero.Value, m_bandlock.Value);

      // Connect ReferenceLevelOffset
      IRelativeAmplitudeParameter rfxPar = _dataDictionary["ReferenceLevelOffset"] as IRelativeAmplitudeParameter;
      m_refLevelOffsetBtn.SelectedDataParameter = rfxPar;

      // Connect Preamp mode    
      PreampModeEnumParam preampBtn = _dataDictionary["Internal Preamp Mode"] as PreampModeEnumParam;
      // Binds the preamp key to the same Internal Preamp Mode entry looked up above.
      m_preampBranchBtn.SelectedEnumParameter = preampBtn;

      IAmplitudeUnitParameter yUnitBtn = _dataDictionary["Y Axis Unit"] as IAmplitudeUnitParameter;
      m_yAxisUnitsBtn.SelectedEnumParameter = yUnitBtn;
      
      // Called once so the readback shows the current Y-axis unit on connect.
      OnYAxisUnitChanged(this, EventArgs.Empty);

      if (m_microwavePathCtrl != null)
      {
        // The path key is shown when either the LNP or the MPB path is enabled according to
        // MicrowavePathStateUtility; its enabled state mirrors the parameter's Enabled flag.
        m_microwavePathControlBtn.Visible = MicrowavePathStateUtility.GetLnpPathEnabled(_dataDictionary) || MicrowavePathStateUtility.GetMpbPathEnabled(_dataDictionary);
        if (m_microwavePathCtrl.Enabled)
        {
          m_microwavePathControlBtn.Enabled = true;
        }
        else
        {
          m_microwavePathControlBtn.Enabled = false;
        }

        IEnumParameter inputPortParam = _dataDictionary.SafeGet<IEnumParameter>("Input Port");
        // Input port changes can change which microwave paths are allowed, so the path key is
        // re-evaluated on each change.
        inputPortParam.AfterValueChanged += OnInputPortChanged;

        m_microwavePathCtrl.AfterValueChanged += new EventHandler(UpdateMicrowavePathReadback);

        // Both handlers are seeded with a null EventArgs; neither reads its arguments.
        UpdateMicrowavePathReadback(this, null);
        OnInputPortChanged(this, null);
      }
      else
      {
        m_microwavePathControlBtn.Enabled = false;
      }    

      m_rfInputPowerRange = _dataDictionary.SafeGet<IAmplitudeParameter>("RangeInDbm");
      // The null check implies RangeInDbm may be absent; when present, the range key's
      // supplemental text is seeded once here.
      if (m_rfInputPowerRange != null)
      {
        m_rfInputPowerRange.AfterValueChanged += new EventHandler(OnRfPowerRangeChanged);
        OnRfPowerRangeChanged(this, EventArgs.Empty);
      }       
    }

    /// <summary>
    /// Mirrors ConnectEvents. Every unsubscribe is guarded by a null check on its cached field, and
    /// the Input Port handler is removed only when m_microwavePathCtrl is set, matching the
    /// condition under which it was added.
    /// </summary>
    protected override void DisconnectEvents()
    {
      base.DisconnectEvents();

      if (m_isBandZero != null)
      {
        m_isBandZero.AfterValueChanged -= GreyPreselector;
      }

      if (m_microwavePathCtrl != null)
      {
        m_microwavePathCtrl.AfterValueChanged -= GreyPreselector;
        IEnumParameter inputPortParam = _dataDictionary.SafeGet<IEnumParameter>("Input Port");
        inputPortParam.AfterValueChanged -= OnInputPortChanged;
        m_microwavePathCtrl.AfterValueChanged -= UpdateMicrowavePathReadback;
      }
      if (m_spectrogramOn != null)
      {
          m_spectrogramOn.AfterValueChanged -= GreyPreselector;
      }

      if (m_bandlock != null)
      {
          m_bandlock.AfterValueChanged -= GreyPreselector;
      }

      if (m_yUnits != null)
      {
        m_yUnits.AfterValueChanged -= OnYAxisUnitChanged;
      }

      if (m_totalAttenuation != null)
      {
        m_totalAttenuation.AfterValueChanged -= OnTotalAttenValueChanged;
      }

      if (m_preampMode != null)
      {
        m_preampMode.EnabledChanged -= OnPreampEnabledChanged;
        m_preampMode.AfterValueChanged -= UpdatePreampReadback;
      }

      if (m_rfInputPowerRange != null)
      {
        m_rfInputPowerRange.AfterValueChanged -= OnRfPowerRangeChanged;
      }
    }

    /// <summary>
    /// Runs the Preselector Center action's callback with no arguments; nothing happens if the
    /// entry or its delegate is missing.
    /// </summary>
    public void OnPreselCenterClick(object sender, EventArgs e)
    {
      ImmediateAction preselCenter = _dataDictionary["Preselector Center"] as ImmediateAction;
      if (preselCenter != null)
      {
        if (preselCenter.CallbackDelegate != null)
        {
          preselCenter.CallbackDelegate.DynamicInvoke();
        }
      }
    }

    /// <summary>
    /// Explains why the disabled center key cannot be used, checking causes in a fixed priority.
    /// Band 0 gives an advisory, an active spectrogram gives a setting-conflict error, and anything
    /// else is reported as a microwave path or application restriction.
    /// </summary>
    private void OnPreselCenterBtnDisabledClick(object sender, EventArgs e)
    {
      IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
      if (m_isBandZero.Value)
      {
        msgService.PostAdvisoryMsg(ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.PreselectorInBand0));
      }
      else if (m_spectrogramOn != null && m_spectrogramOn.Value)
      {
          msgService.PostErrorMsg(ScpiErrors.Constants.GenericSettingConflict, ResourceCatalog.files.Common.CommonResources.iDPM_Off_Preselector_Centered);
      }
      else
      {
        msgService.PostErrorMsg(ScpiErrors.Constants.GenericSettingConflict, ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.Preselector_Not_Supported_In_Microwave_Path_Or_Applications));
      }
    }

    /// <summary>
    /// Same cause ordering and messages as the center key's handler; keep the two in step when
    /// either changes.
    /// </summary>
    private void OnPreselAdjustBtnDisabledClick(object sender, EventArgs e)
    {
      IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
      if (m_isBandZero.Value)
      {
        msgService.PostAdvisoryMsg(ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.PreselectorInBand0));
      }
      else if (m_spectrogramOn != null && m_spectrogramOn.Value)
      {
          msgService.PostErrorMsg(ScpiErrors.Constants.GenericSettingConflict, ResourceCatalog.files.Common.CommonResources.iDPM_Off_Preselector_Centered);
      }
      else
      {
        msgService.PostErrorMsg(ScpiErrors.Constants.GenericSettingConflict, ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.Preselector_Not_Supported_In_Microwave_Path_Or_Applications));
      }
    }

    /// <summary>
    /// Ignores the sender and re-reads the current band-zero and band-lock values, so one handler
    /// can serve every subscribed parameter.
    /// </summary>
    private void GreyPreselector(object sender, EventArgs e)
    {
      bool band0 = m_isBandZero.Value;
      int bandlock = m_bandlock.Value;

      HandlePreselGraying(band0, bandlock);
    }

    /// <summary>
    /// Enables or disables the preselector buttons based on band 0, band lock,
    /// microwave path and spectrogram state.
    /// </summary>
    private void HandlePreselGraying(bool isBand0, int bandlock)
    {
      // In band 0 the keys are enabled only when bandlock equals 1. Outside band 0 they start
      // enabled. An enabled result is then overridden to disabled by an MPB or Full microwave path
      // (returning early) or by an active spectrogram. For example, band 0 with bandlock 1, the
      // Standard path and spectrogram off leaves both keys enabled; outside band 0 with the MPB
      // path, both end up disabled.
      if (m_isBandZero.Value)
      {
        if (bandlock != 1)
        {
          m_preselectorAdjustBtn.Enabled = false;
          m_preselectorCenterBtn.Enabled = false;
        }
        else
        {
          IFrequencyParameter stopFrequency = _dataDictionary["Stop Frequency"] as IFrequencyParameter;
          m_preselectorAdjustBtn.Enabled = true;
          m_preselectorCenterBtn.Enabled = true;
        }
      }
      else
      {
        m_preselectorAdjustBtn.Enabled = true;
        m_preselectorCenterBtn.Enabled = true;
      }

      if (m_preselectorAdjustBtn.Enabled || m_preselectorCenterBtn.Enabled)
      {
        if ((m_microwavePathCtrl != null) && (m_microwavePathCtrl.Enabled))
        {
          if ((MicrowavePathEnum)m_microwavePathCtrl.Value == MicrowavePathEnum.MPB || (MicrowavePathEnum)m_microwavePathCtrl.Value == MicrowavePathEnum.Full)
          {
            m_preselectorAdjustBtn.Enabled = false;
            m_preselectorCenterBtn.Enabled = false;
            return;
          }
        }

        if ((m_spectrogramOn != null) && (m_spectrogramOn.Value))
        {
            m_preselectorAdjustBtn.Enabled = false;
            m_preselectorCenterBtn.Enabled = false;
        }  
      }
    }

    private void OnTotalAttenValueChanged(object sender, EventArgs e)
    {
      // With RF input power ranging, no attenuation key exists, so there is no indirect text to
      // update.
      if (m_attenuationBranchBtn == null)
      {
        return;
      }

      // update the Attenuation softkey indirect display with the total atten
      MethodInvoker invoker = new MethodInvoker(() =>
      {
          // Builds the bracketed text from the parameter value's string form, so a value printing
          // as 10 gives "[10 dB]". The text is then copied onto the live branch button if one
          // exists.
          string totalAtten = m_totalAttenuation.Value.ToString();
          m_attenuationBranchBtn.IndirectText = "[" + totalAtten + " dB]";
          if (m_attenuationBranchBtn.SoftKey != null)
          {
              AppCommon.BranchButton tempButton = m_attenuationBranchBtn.SoftKey as AppCommon.BranchButton;
              if (tempButton != null)
              {
                  tempButton.IndirectText = m_attenuationBranchBtn.IndirectText;
              }
          }
      });
      ControlsHelper.SafeBeginInvoke(ParentControl, invoker);
    }

    /// <summary>
    /// Change the readback of the y axis unit button 
    /// </summary>
    private void OnYAxisUnitChanged(object sender, EventArgs e)
    {
      // Re-reads the Y Axis Unit entry rather than using m_yUnits, which also lets ConnectEvents
      // seed the readback through a direct call.
      IAmplitudeUnitParameter yUnits = _dataDictionary["Y Axis Unit"] as IAmplitudeUnitParameter;

      string yUnitName = yUnits.Value.ToString();
      // Default readback; any enum name not matched below also ends up showing dBm.
      string buttonText = "dBm";

      if (yUnitName == "DecibelMilliwatt")
         buttonText = "dBm";
      else if (yUnitName == "DecibelMillivolt")
         buttonText = "dBmV";
      else if (yUnitName == "DecibelMilliampere")
         buttonText = "dBmA";
      else if (yUnitName == "Watt")
         buttonText = "W";
      else if (yUnitName == "DecibelPicowatt")
         buttonText = "dBpW";
      else if (yUnitName == "Volt")
         buttonText = "V";
      else if (yUnitName == "Ampere")
         buttonText = "A";
      else if (yUnitName == "DecibelMicrovolt")
         buttonText = "dB\u00B5V";
      else if (yUnitName == "DecibelMicroampere")
         buttonText = "dB\u00B5A";
      else if (yUnitName == "DecibelMicrovoltPerMeter")
         buttonText = "dB\u00B5V/m";
      else if (yUnitName == "DecibelMicroamperePerMeter")
         buttonText = "dB\u00B5A/m";
      else if (yUnitName == "DecibelpicoTesla")
         buttonText = "dBpT";
      else if (yUnitName == "DecibelGauss")
         buttonText = "dBG";

      // set the softkey readback
      m_yAxisUnitsBtn.Readback1 = buttonText;

      // change the button text now
      if (m_yAxisUnitsBtn.SoftKey != null)
      {
        MethodInvoker invoker = new MethodInvoker(() =>
          {
            AppCommon.OneOfNBranchButton tempButton = m_yAxisUnitsBtn.SoftKey as AppCommon.OneOfNBranchButton;
            if (tempButton != null)
            {
              tempButton.Readback1 = m_yAxisUnitsBtn.Readback1;
            }
          });
        // Unlike the other handlers, this update is marshalled through the soft key itself rather
        // than through ParentControl.
        ControlsHelper.SafeBeginInvoke(m_yAxisUnitsBtn.SoftKey, invoker);
      }
    }

    private void OnPreampEnabledChanged(object sender, EventArgs e)
    {
      // The branch key's enabled state mirrors the preamp mode parameter's Enabled flag.
      m_preampBranchBtn.Enabled = m_preampMode.Enabled;
      if (m_preampBranchBtn.SoftKey != null)
      {
          MethodInvoker invoker = new MethodInvoker(() =>
              {
                  // Checks SoftKey again inside the delegate because it may have changed between
                  // queuing and running.
                  if( m_preampBranchBtn != null && m_preampBranchBtn.SoftKey != null)
                      m_preampBranchBtn.SoftKey.Enabled = m_preampBranchBtn.Enabled;
              });
          ControlsHelper.SafeBeginInvoke(ParentControl, invoker);
      }
    }

    private void OnPreampBtnDisabledClick(object sender, EventArgs e)
    {
      IMessageService msgSvc = InstrumentServiceProvider.GetService<IMessageService>();
      IBooleanParameter elecAtten = _dataDictionary["Electrical Atten State"] as IBooleanParameter;

      // Only the electrical attenuator case is reported; a disabled click for any other reason
      // posts nothing.
      if (elecAtten.Value)
      {
        msgSvc.PostAdvisoryMsg(ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.Preamp_Not_Supported_With_Electrical_Atten_On));
      }
    }

    /// <summary>
    /// Post a message when the user clicks the Y-Scale Type button
    /// while it is disabled.
    /// </summary>
    private void YScaleTypeDisabledClick(object sender, EventArgs e)
    {
      // Posts the parameter's own disabled message, and stays silent when the parameter, the
      // message service or the message is missing.
      ScaleTypeEnumParam scaleParameter = _dataDictionary["Y Scale Type"] as ScaleTypeEnumParam;
      if (scaleParameter != null)
      {
        IMessageService msgSvc = InstrumentServiceProvider.GetService<IMessageService>();
        if (msgSvc != null)
        {
          if (scaleParameter.DisabledErrorMessage != null)
          {
            msgSvc.PostAdvisoryMsg(scaleParameter.DisabledErrorMessage);
          }
        }
      }
    }

    private void UpdatePreampReadback(object sender, EventArgs args)
    {
      // Only the Low and Full modes change the readback; any other mode leaves the previous text
      // in place.
      if (m_preampMode.Value == PreampMode.PreampLow)
      {
        m_preampBranchBtn.Readback1 = ResourceCatalog.SoftpanelResources.LowBand;
      }
      else if (m_preampMode.Value == PreampMode.PreampFull)
      {
        m_preampBranchBtn.Readback1 = ResourceCatalog.SoftpanelResources.FullRange;
      }

      if (m_preampBranchBtn.SoftKey != null)
      {
        MethodInvoker invoker = new MethodInvoker(() =>
        {
          AppCommon.OneOfNBranchButton tempButton = m_preampBranchBtn.SoftKey as AppCommon.OneOfNBranchButton;
          if (tempButton != null)
          {
            tempButton.Readback1 = m_preampBranchBtn.Readback1;
          }
        });
        ControlsHelper.SafeBeginInvoke(ParentControl, invoker);
      }
    }

    private void UpdateMicrowavePathReadback(object sender, EventArgs args)
    {
      if (m_microwavePathCtrl != null)
      {
        if (m_microwavePathControlBtn.SoftKey != null)
        {
          // The delegate reads Readback1 and Readback2 when it runs, not when it is queued, so it
          // copies whatever the switch below has set by then.
          MethodInvoker invoker = new MethodInvoker(() =>
          {
            AppCommon.OneOfNBranchButton tempButton = m_microwavePathControlBtn.SoftKey as AppCommon.OneOfNBranchButton;
            if (tempButton != null)
            {
              tempButton.Readback1 = m_microwavePathControlBtn.Readback1;
              tempButton.Readback2 = m_microwavePathControlBtn.Readback2;
            }
          });
          ControlsHelper.SafeBeginInvoke(ParentControl, invoker);
        }

        switch ((MicrowavePathEnum)m_microwavePathCtrl.Value)
        {
          case MicrowavePathEnum.LNPPreselect:
            m_microwavePathControlBtn.SetMultilineReadback(ResourceCatalog.EnumDisplayNames.MwPathLNPLabel);
            break;
          case MicrowavePathEnum.MPB:
            m_microwavePathControlBtn.SetMultilineReadback(ResourceCatalog.EnumDisplayNames.MwPathMPBLabel);
            break;
          case MicrowavePathEnum.Full:
            m_microwavePathControlBtn.SetMultilineReadback(ResourceCatalog.EnumDisplayNames.MwPathFullLabel);
            break;
          case MicrowavePathEnum.Standard:
          // Standard and any unrecognised value share the standard label.
          default:
            m_microwavePathControlBtn.SetMultilineReadback(ResourceCatalog.EnumDisplayNames.MwPathStandardLabel);
            break;
        }
      }
    }

    private void OnInputPortChanged(object sender, EventArgs args)
    {
      if (m_microwavePathCtrl != null)
      {
        // Lets MicrowavePathStateUtility recompute the persistent enabled states for the new input
        // port before the key mirrors the parameter's Enabled flag.
        MicrowavePathStateUtility.SetPersistentEnabledStates(_dataDictionary, m_microwavePathCtrl);
   
        if (m_microwavePathCtrl.Enabled)
        {
          m_microwavePathControlBtn.Enabled = true;
        }
        else
        {
          m_microwavePathControlBtn.Enabled = false;
        }
      }
      else
      {
        m_microwavePathControlBtn.Enabled = false;
      }

      if (m_microwavePathControlBtn.SoftKey != null)
      {
        // Sets the live soft key directly, without queuing through SafeBeginInvoke as the other
        // handlers do.
        m_microwavePathControlBtn.SoftKey.Enabled = m_microwavePathControlBtn.Enabled;
      }
    }

    /// <summary>
    /// Passed in the range key's activation info, so the sender is the activated range panel. The
    /// handler hides both attenuation adjust keys on that panel and, for the concrete
    /// RFInputPowerRangePanelInfo, disables peak-to-average.
    /// </summary>
    private void OnAttenOrRangePanelActivated(object sender, EventArgs ea)
    {
      IRFInputPowerAutoRangingPanelInfo panelInfo = sender as IRFInputPowerAutoRangingPanelInfo;
      if(panelInfo != null)
      {
        panelInfo.AdjustAttenBtn.Visible = false;
        panelInfo.PreAdjustAttenBtn.Visible = false;

        RFInputPowerRangePanelInfo autoRangePanelInfo = panelInfo as RFInputPowerRangePanelInfo;
        if( autoRangePanelInfo != null)
          autoRangePanelInfo.PeakToAverage.Enabled = false;
      }
    }

    /// <summary>
    /// Force RF Power Range panel to refresh itself when the "RangeInDbm" parameter changes
    /// </summary>
    private void OnRfPowerRangeChanged(object sender, EventArgs e)
    {
      MethodInvoker invoker = new MethodInvoker(() =>
      {
        // The availability check guards m_rfPowerRangeBtn, which is null when the attenuation key
        // was built instead.
        if (IoUtils.RFInputPowerRangingAvailable)
        {
          IAmplitudeParameter rangeInDbmParameter = _dataDictionary.SafeGet<IAmplitudeParameter>("RangeInDbm");
          // Math.Round uses banker's rounding by default, and F0 drops the decimals. For example,
          // -10.4 shows as "[-10 dBm]", and -2.5 rounds to -2 and shows as "[-2 dBm]".
          m_rfPowerRangeBtn.SupplementalText = string.Format("[{0} dBm]", string.Format("{0:F0}", Math.Round(rangeInDbmParameter.Value)));  
        }
      });

      ControlsHelper.SafeBeginInvoke(ParentControl, invoker);
    }
    
    #endregion

  }
}
