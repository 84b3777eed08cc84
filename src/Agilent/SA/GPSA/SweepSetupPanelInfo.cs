/*
 * Builds the sweep setup panel from four branch keys, which open the sweep time rules, sweep type,
 * sweep type rules and FFT width panels. Each key passes the same data dictionary and parameter
 * table on to the panel it opens. The constructor pulls the sweep time, sweep type and span groups
 * from that table, creates the keys, then sets ActiveContext to a lambda that runs every state
 * handler once, so the keys match the parameters when the panel becomes active. ConnectEvents
 * subscribes the same handlers to the parameters' AfterValueChanged events and DisconnectEvents
 * removes each one, so later changes keep the keys in step.
 */
using System;
using System.Collections;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;

namespace Agilent.SA.GPSA
{
  internal class SweepSetupPanelInfo : SoftPanelInfo
  {
    #region Variables
    IAutoOneOfNSoftKeyInfo _autoSweepTimeRulesBtn = null;
    IAutoOneOfNSoftKeyInfo _sweepTypeBranchBtn = null;
    IAutoOneOfNSoftKeyInfo _sweepTypeRulesBtn = null;
    IAutoOneOfNSoftKeyInfo _fftWidth = null;

    /// <summary>
    /// The full parameter table is kept so each branch key can hand it to the panel it opens.
    /// </summary>
    Hashtable _paramGroup;
    SweepTimePtsGroup _swpTimePtsParam;
    SweepTypeGroup _swpTypeParam;
    SpanGroup _spanGroup;

    /// <summary>
    /// Platform data, read for the PrefilterAvail flag and passed to FftWidthPanelInfo the first
    /// time its static labels are needed.
    /// </summary>
    Hashtable _platform;
    #endregion

    public SweepSetupPanelInfo(IDataDictionary data, Hashtable theParamGroup)
      : base(data, data, theParamGroup)
    {
      _paramGroup = theParamGroup;
      _swpTimePtsParam = theParamGroup["SweepTimePtsGroup"] as SweepTimePtsGroup;
      _swpTypeParam = theParamGroup["SweepTypeGroup"] as SweepTypeGroup;
      _spanGroup = theParamGroup["SpanGroup"] as SpanGroup;
      _platform = theParamGroup.SafeGet<Hashtable>("PlatformDatabase");

      AddKeys();

      // Order matters for the sweep time rules key: SweepTypeChanged and ZerospanTransition both
      // set its Enabled flag, and ZerospanTransition runs later. So in zero span the key ends
      // disabled even when the hardware is not SIGAN.
      ActiveContext = (sender, e) => 
      {
        OnSweepTimeAutoRuleAutoValueChanged(sender, e);
        OnSweepTypeModeValueChanged(sender, e);
        OnSweepTypeRuleAutoValueChanged(sender, e);
        SweepTypeChanged(sender, e);
        ZerospanTransition(sender, e);
        FftWidthChanged(sender, e);
      };    
    }

    protected override void ConnectEvents()
    {
      if (_swpTimePtsParam != null)
      {
        _swpTimePtsParam.SweepTimeAutoRuleAuto.AfterValueChanged += OnSweepTimeAutoRuleAutoValueChanged;
      }
      if (_spanGroup != null)
      {
        _spanGroup.ZeroSpan.AfterValueChanged += ZerospanTransition;
      }    
      if (_swpTypeParam != null)
      {
        _swpTypeParam.SweepTypeHW.AfterValueChanged += SweepTypeChanged;
        // SweepTypeMode drives two handlers: the enable state of the sweep time rules key, and the
        // Auto indicator of the sweep type key.
        _swpTypeParam.SweepTypeMode.AfterValueChanged += SweepTypeChanged;
        _swpTypeParam.SweepTypeMode.AfterValueChanged += OnSweepTypeModeValueChanged;
        _swpTypeParam.SweepTypeRuleAuto.AfterValueChanged += OnSweepTypeRuleAutoValueChanged; 
        _swpTypeParam.FftWidth.AfterValueChanged += FftWidthChanged;
        // Both FFT width and FFTs per span refresh the same readback, which is computed from
        // FftWidth alone.
        _swpTypeParam.FftsPerSpan.AfterValueChanged += FftWidthChanged;
      }
      base.ConnectEvents();
    }

    protected override void DisconnectEvents()
    {
      if (_swpTimePtsParam != null)
      {
        _swpTimePtsParam.SweepTimeAutoRuleAuto.AfterValueChanged -= OnSweepTimeAutoRuleAutoValueChanged;
      }
      if (_spanGroup != null)
      {
        _spanGroup.ZeroSpan.AfterValueChanged -= ZerospanTransition;
      }
      if (_swpTypeParam != null)
      {
        _swpTypeParam.SweepTypeHW.AfterValueChanged -= SweepTypeChanged;
        _swpTypeParam.SweepTypeMode.AfterValueChanged -= SweepTypeChanged;
        _swpTypeParam.SweepTypeMode.AfterValueChanged -= OnSweepTypeModeValueChanged;
        _swpTypeParam.SweepTypeRuleAuto.AfterValueChanged -= OnSweepTypeRuleAutoValueChanged;
        _swpTypeParam.FftWidth.AfterValueChanged -= FftWidthChanged;
        _swpTypeParam.FftsPerSpan.AfterValueChanged -= FftWidthChanged;
      }
      base.DisconnectEvents();
    }

    private void OnSweepTimeAutoRuleAutoValueChanged(object sender, EventArgs e)
    {
      _autoSweepTimeRulesBtn.Auto = _swpTimePtsParam.SweepTimeAutoRuleAuto.Value;
    }

    void OnSweepTypeModeValueChanged(object sender, EventArgs e)
    {
      _sweepTypeBranchBtn.Auto = _swpTypeParam.SweepTypeMode.Value;
    }

    private void OnSweepTypeRuleAutoValueChanged(object sender, EventArgs e)
    {
      _sweepTypeRulesBtn.Auto = _swpTypeParam.SweepTypeRuleAuto.Value;
    }

    private void AddKeys()
    {
      ///////////////////////////////////////////////////////////////////////////
      // Panel Title: The Panel Title set to contain the panel key labels that 
      //              in a logically related group for ease of operation.
      Title = SoftpanelResources.SweepSetupTitle;

      ///////////////////////////////////////////////////////////////////////////
      // Soft Key Info
      _autoSweepTimeRulesBtn = SoftKeyInfoFactory.CreateInstance(_autoSweepTimeRulesBtn);
      _sweepTypeBranchBtn = SoftKeyInfoFactory.CreateInstance(_sweepTypeBranchBtn);
      _sweepTypeRulesBtn = SoftKeyInfoFactory.CreateInstance(_sweepTypeRulesBtn);
      _fftWidth = SoftKeyInfoFactory.CreateInstance(_fftWidth);
      HelpContext = 3275;
      _autoSweepTimeRulesBtn.HelpContext = 3276;
      _sweepTypeBranchBtn.HelpContext = 3281;
      _sweepTypeRulesBtn.HelpContext = 3285;
      _fftWidth.HelpContext = 3289;

      ///////////////////////////////////////////////////////////////////////////
      // Auto Sweep Time Rule Key
      _autoSweepTimeRulesBtn.Name = "m_autoSweepTimeRulesBtn";
      _autoSweepTimeRulesBtn.SetMultilineLabels(SoftpanelResources.SweepTimeRules);

      _autoSweepTimeRulesBtn.Readback1 = "Normal";

      // The child panel is built from the same data dictionary and parameter table, so its Auto
      // and rule keys act on this same SweepTimePtsGroup.
      _autoSweepTimeRulesBtn.BranchContext = new SoftPanelActivationInfo(typeof(AutoSwpTimePanelInfo), _dataDictionary, _paramGroup);
      _autoSweepTimeRulesBtn.SelectedEnumParameter = _swpTimePtsParam.SweepTimeAutoRule;
      // Posts the parameter's disabled message when the key is pressed while disabled, and does
      // nothing if no message service is registered.
      _autoSweepTimeRulesBtn.DisabledClick = (a, c) => { var msgService = InstrumentServiceProvider.GetService<IMessageService>(); if (msgService != null) msgService.PostAdvisoryMsg(_swpTimePtsParam.SweepTimeAutoRule.DisabledErrorMessage); };
      Add(_autoSweepTimeRulesBtn);

      ///////////////////////////////////////////////////////////////////////////
      // Branch Key to Go to Sweep Type Selection Panel
      _sweepTypeBranchBtn.Name = "m_sweepTypeBranchBtn";
      _sweepTypeBranchBtn.SetMultilineLabels(SoftpanelResources.SweepType);
      _sweepTypeBranchBtn.Readback1 = SoftpanelResources.Swept;
      //SweepTypeUIF#Swept||1#FFT||3
      _sweepTypeBranchBtn.BranchContext = new SoftPanelActivationInfo(typeof(SweepTypePanelInfo), _dataDictionary, _paramGroup);
      _sweepTypeBranchBtn.SelectedEnumParameter = _swpTypeParam.SweepTypeUI;
      Add(_sweepTypeBranchBtn);

      ///////////////////////////////////////////////////////////////////////////
      // Branch Key to Go to Sweep Type Rules Selection Panel
      _sweepTypeRulesBtn.Name = "m_sweepTypeRulesBtn";
      _sweepTypeRulesBtn.SetMultilineLabels(SoftpanelResources.SweepTypeRules);
      _sweepTypeRulesBtn.Readback1 = SoftpanelResources.DynamicRange;
      _sweepTypeRulesBtn.BranchContext = new SoftPanelActivationInfo(typeof(AutoSwpTypePanelInfo), _dataDictionary, _paramGroup);
      _sweepTypeRulesBtn.SelectedEnumParameter = _swpTypeParam.SweepTypeRule;
      Add(_sweepTypeRulesBtn);

      ///////////////////////////////////////////////////////////////////////////
      // Branch Key to Go to FFT Width Max / FFT Width Low Scan PanelInfo
      _fftWidth.Name = "m_fftWidth";
      _fftWidth.SetMultilineLabels(SoftpanelResources.FFTWidth);
      // This is only the starting readback; FftWidthChanged replaces it when the panel activates
      // and on each width change.
      _fftWidth.Readback1 = "<411.9 kHz";
      _fftWidth.BranchContext = new SoftPanelActivationInfo(typeof(FftWidthPanelInfo), _dataDictionary, _paramGroup);
      _fftWidth.SelectedBooleanParameter = _swpTypeParam.FftWidthAuto;
      Add(_fftWidth);
    }

    public void SweepTypeChanged(object sender, EventArgs e)
    {
      AcquisitionTech newTech = _swpTypeParam.SweepTypeHW.Value;
      // Only SIGAN disables the sweep time rules key; every other acquisition technique enables
      // it.
      if (newTech == AcquisitionTech.SIGAN)
      {
         _autoSweepTimeRulesBtn.Enabled = false;
      }
      else //SWEPTHW
      {
        _autoSweepTimeRulesBtn.Enabled = true;
      }
    }

    void ZerospanTransition(object sender, EventArgs e)
    {
      // Zero span disables all four keys. Leaving zero span enables them again, which overrides a
      // SIGAN disable from SweepTypeChanged until that handler runs again.
      bool SweepTimeRulesBtnVal = !_spanGroup.ZeroSpan.Value;
      _autoSweepTimeRulesBtn.Enabled = SweepTimeRulesBtnVal;
      _sweepTypeRulesBtn.Enabled = SweepTimeRulesBtnVal;
      _sweepTypeBranchBtn.Enabled = SweepTimeRulesBtnVal;
      _fftWidth.Enabled = SweepTimeRulesBtnVal;
    }

    void FftWidthChanged(object sender, EventArgs e)
    {
      double value = _swpTypeParam.FftWidth.Value;
      string s;
      // Widths above 40 MHz take platform-dependent labels from FftWidthPanelInfo, whose static
      // elements are built from _platform the first time MaxLabel is found null. A width up to
      // IntermedBw gets IntermedLabel, and anything wider gets MaxLabel.
      if (value > 4.0e7)
      {
        if (FftWidthPanelInfo.MaxLabel == null)
          FftWidthPanelInfo.InitStaticElements(_platform);

        if (value <= FftWidthPanelInfo.IntermedBw)
          s = FftWidthPanelInfo.IntermedLabel;
        else
          s = FftWidthPanelInfo.MaxLabel;
      }
      else if (value == 4.0e7)
        s = "≤40 MHz";
      else if (value >= 2.5e7)
        s = "≤25 MHz";
      else if (value >= 1e7)
        s = "≤10 MHz";
      else if (value >= 7.99e6)
        s = "≤7.99 MHz";
      else if (value >= 4.119e5)
        s = "<411.9 kHz";
      else if (value >= 1.674e5)
        s = "<167.4 kHz";
      else if (value >= 2.881e4)
        s = "<28.81 kHz";
      else
        s = "<4.01 kHz";
      // On every call the key is shown or hidden from the PrefilterAvail flag, whatever the width.
      _fftWidth.Visible = (bool)_platform["PrefilterAvail"];
      _fftWidth.Readback1 = s;
    }
  }
}
