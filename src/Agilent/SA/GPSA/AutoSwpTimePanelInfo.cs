using System;
using System.Collections;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;

namespace Agilent.SA.GPSA
{
  /// <summary>
  /// Auto/1#/2#/3# rallout
  /// </summary>
  internal class AutoSwpTimePanelInfo : SoftPanelInfo
  {
    #region Variables
    IAutoSoftKeyInfo _auto = null;
    IOneOfNSelectionSoftKeyInfo _normal = null;
    IOneOfNSelectionSoftKeyInfo _accuracy = null;
    IOneOfNSelectionSoftKeyInfo _stimulus = null;

    SweepTimePtsGroup _swpTimePtsParam;
    #endregion

    public AutoSwpTimePanelInfo(IDataDictionary data, Hashtable theParamGroup)
      : base(data, data, theParamGroup)
    {
      _swpTimePtsParam = theParamGroup["SweepTimePtsGroup"] as SweepTimePtsGroup;

      AddKeys();

      // Sets the Auto indicator when the panel is activated, so it reflects SweepTimeAutoRuleAuto
      // even without a change event.
      ActiveContext = SweepTimeRuleAutoChanged;
    }

    protected override void ConnectEvents()
    {
      if (_swpTimePtsParam != null)
      {
        _swpTimePtsParam.SweepTimeAutoRuleAuto.AfterValueChanged += SweepTimeRuleAutoChanged;
      }
      base.ConnectEvents();
    }

    protected override void DisconnectEvents()
    {
      if (_swpTimePtsParam != null)
      {
        _swpTimePtsParam.SweepTimeAutoRuleAuto.AfterValueChanged -= SweepTimeRuleAutoChanged;
      }
      base.DisconnectEvents();
    }

    private void AddKeys()
    {
      ///////////////////////////////////////////////////////////////////////////
      // Panel Title: The Panel Title set to contain the panel key labels that 
      //              in a logically related group for ease of operation.
      Title = SoftpanelResources.SweepTimeRulesTitle;

      ///////////////////////////////////////////////////////////////////////////
      // Soft Key Info
      _auto = SoftKeyInfoFactory.CreateInstance(_auto);
      _normal = SoftKeyInfoFactory.CreateInstance(_normal);
      _accuracy = SoftKeyInfoFactory.CreateInstance(_accuracy);
      _stimulus = SoftKeyInfoFactory.CreateInstance(_stimulus);
      HelpContext = 3276;
      _auto.HelpContext = 3277;
      _normal.HelpContext = 3278;
      _accuracy.HelpContext = 3279;
      _stimulus.HelpContext = 3280;

      ///////////////////////////////////////////////////////////////////////////
      // Auto Key, Turns on rule-based sweeptime calculations if it is turned off.
      //If already on, then goes back to the previous panel, the same behavior as the other auto keys.
      //Bind the sweeptime to the widget via the manager.
      _auto.Name = "m_auto";
      _normal.Name = "m_normal";
      _accuracy.Name = "m_accuracy";
      _stimulus.Name = "m_stimulus";
      _auto.ButtonStyle = ImmediateActionStyle.SingleTouch;
      _normal.ButtonStyle = ImmediateActionStyle.SingleTouch;
      _accuracy.ButtonStyle = ImmediateActionStyle.SingleTouch;
      // Stimulus Response uses the supplemental style so that it can also show the abbreviated
      // label set below.
      _stimulus.ButtonStyle = ImmediateActionStyle.SingleTouchSupplemental;
      _auto.SetMultilineLabels(SoftpanelResources.Auto);
      _auto.Click = (a, c) => 
      { 
        // Turning auto on leaves the chosen rule unchanged and then returns to the previous panel.
        _swpTimePtsParam.SweepTimeAutoRuleAuto.Value = true;
        Previous(); 
      };
      Add(_auto);

      ///////////////////////////////////////////////////////////////////////////
      // Normal Key, Sets sweeptime automation to normal sweep time
      // Bind the sweeptime to the widget via the manager.
      // Normal key, sets SweepTime/SweepTimePts parameters to Normal settings
      _normal.SetMultilineLabels(SoftpanelResources.SANormal);
      // ButtonData holds the rule value that the one-of-N list writes to SweepTimeAutoRule when
      // this key is selected.
      _normal.ButtonData = SwpTimeAutoRule.Normal;
      _normal.Click = (a, c) => { Previous(); };
      // The advisory message is looked up per enum member, so disabling Normal alone shows its own
      // reason.
      _normal.DisabledClick = (a, c) => { var msgService = InstrumentServiceProvider.GetService<IMessageService>(); if (msgService != null) msgService.PostAdvisoryMsg(_swpTimePtsParam.SweepTimeAutoRule.GetEnumMemberInfo(SwpTimeAutoRule.Normal).DisabledErrorMessage); };
      Add(_normal);

      ///////////////////////////////////////////////////////////////////////////
      // SAAccuracy Key, Sets sweeptime automation to be always accurate
      // Bind the sweeptime to the widget via the manager.
      // SA Accuracy key, sets SweepTime/SweepTimePts parameters to selfcalibrated settings
      _accuracy.SetMultilineLabels(SoftpanelResources.SAAccuracy);
      _accuracy.ButtonData = SwpTimeAutoRule.SAAccuracy;
      _accuracy.Click = (a, c) => { Previous(); };
      _accuracy.DisabledClick = (a, c) => { var msgService = InstrumentServiceProvider.GetService<IMessageService>(); if (msgService != null) msgService.PostAdvisoryMsg(_swpTimePtsParam.SweepTimeAutoRule.GetEnumMemberInfo(SwpTimeAutoRule.SAAccuracy).DisabledErrorMessage); };
      Add(_accuracy);

      ///////////////////////////////////////////////////////////////////////////
      // StimulusResponse Key, Sets sweeptime automation to be as fast as possible
      // Bind the sweeptime to the widget via the manager.
      // StimulusResponse key, sets SweepTime/SweepTimePts parameters to normal settings.
      _stimulus.SetMultilineLabels(SoftpanelResources.StimulusResponse);
      _stimulus.SetMultilineSupplemental(SoftpanelResources.StimulusResponseAbbrev);
      _stimulus.ButtonData = SwpTimeAutoRule.StimulusResponse;
      // Unlike Normal and SA Accuracy, this key has no DisabledClick handler, so nothing is posted
      // when it is pressed while disabled.
      _stimulus.Click = (a, c) => { Previous(); };
      Add(_stimulus);

      // The three rule keys share one binding, so exactly one of them shows as selected, matching
      // SweepTimeAutoRule.
      OneOfNInfoList ooNlistSwpRule = new OneOfNInfoList(_normal, _accuracy, _stimulus);
      ooNlistSwpRule.BindParameter = _swpTimePtsParam.SweepTimeAutoRule;
      OneOfNInfoListCollection.Add(ooNlistSwpRule);
    }

    private void SweepTimeRuleAutoChanged(object sender, EventArgs e)
    {
      _auto.Auto = _swpTimePtsParam.SweepTimeAutoRuleAuto.Value;
    }
  }
}
