/*
 * Implements the internal preamp panel with three mutually exclusive keys: Off, Low band and Full
 * range. The keys, their frequency-limit labels from "PlatformDatabase", and the event
 * subscriptions are set up in InitializePanelInfo rather than in the constructor. Value and
 * enabled changes on the "Internal Preamp" and "Internal Preamp Band" parameters all route to
 * UpdatePanel. UpdatePanel marshals onto the panel's UI thread and recomputes key visibility,
 * enablement and on/off state. The click handlers write the two parameters, turning the preamp on
 * before choosing a band.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.Presentation.ParamPanel;
using Agilent.SA.Application.Presentation.Toolbar;
using Agilent.SA.Application.Presentation.SoftKeys;
using Agilent.SA.Application.Presentation.Dialog;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Tools.ScpiController;
using Agilent.SA.Types;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements
{
  /// <summary>
  /// Class containing the implementation of the Internal Preamp panel.
  /// </summary>
  public sealed class InternalPreAmpPanelInfo : SoftPanelInfo
  {
    private IOneOfNSelectionSoftKeyInfo _Off;
    private IOneOfNSelectionSoftKeyInfo _Low;
    private IOneOfNSelectionSoftKeyInfo _Full;

    /// <summary>
    /// The key fields stay null until InitializePanelInfo runs.
    /// </summary>
    public InternalPreAmpPanelInfo(IDataDictionary dic)
      : base(dic)
    {

    }

    public override void InitializePanelInfo()
    {
      // The base initialization runs before any keys are added to this panel.
      base.InitializePanelInfo();

      _Off = AddOneOfnSelectionKey(ImmediateActionStyle.CommandButton, SoftpanelResources.Off);
      _Off.UserEnabled = true;
      _Off.BranchContext = ReturnToPrevious;
      _Off.Click = OnOff_Click;

      _Low = AddOneOfnSelectionKey(ImmediateActionStyle.ModeButton, SoftpanelResources.LowBand);
      _Low.UserEnabled = true;
      _Low.BranchContext = ReturnToPrevious;
      _Low.Click = OnLow_Click;

      _Full = AddOneOfnSelectionKey(ImmediateActionStyle.ModeButton, SoftpanelResources.FullRange);
      _Full.BranchContext = ReturnToPrevious;
      _Full.UserEnabled = true;
      _Full.Click = OnFull_Click;

      Title = SoftpanelResources.InternalPreampTitle;
      Name = "InternalPreamp";
      HelpContext = 3036;

      _Off.HelpContext = 3038;
      _Low.HelpContext = 3039;
      _Full.HelpContext = 3040;

      // Unlike a parameter-bound group, this list has no BindParameter. Key states are set by hand
      // in UpdatePanel instead.
      OneOfNInfoList oneOfn1 = new OneOfNInfoList(
        new IOneOfNSelectionInfo[] { _Off, _Low, _Full });
      OneOfNInfoListCollection.Add(oneOfn1);

      ISystemApplication application = InstrumentServiceProvider.GetService<ISystemApplication>();
      Hashtable hashTable = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");

      // The (double) cast requires the hashtable entry to be a boxed double. An entry of another
      // numeric type or a missing entry makes the cast throw.
      var highBandLimitParam = new FrequencyParameter() { FormatString = "{0:A4}Hz", Value = (double)hashTable["PreampMaxFreq"] };
      var highBandLimit = (IFrequencyParameter)highBandLimitParam;

      // This is an exact floating-point comparison. Only this model string combined with a limit
      // of exactly 7.5e9 gets the fixed "[7.0 GHz]" label.
      if (application.Model == "N9010A" && highBandLimit.Value == 7.5e9)  // Cq number for N9010 max preamp. freq.
      {
        _Full.SupplementalText = "[7.0 GHz]";
      }
      else
      {
        // In every other case the label is the parameter's formatted value in brackets.
        _Full.SupplementalText = "[" + highBandLimit.ToString() + "]";
      }

      var lowBandLimitParam = new FrequencyParameter { FormatString = "{0:A3}Hz", Value = (double)hashTable["PreampLowBandMaxFreq"] };
      var lowBandLimit = (IFrequencyParameter)lowBandLimitParam;
      _Low.SupplementalText = "[" + lowBandLimit.ToString() + "]";

      var preamp = _dataDictionary.SafeGet<IBooleanParameter>("Internal Preamp");
      AddEventInfo(preamp, new EventHandler(UpdatePanel), "AfterValueChanged", true);
      AddEventInfo(preamp, new EventHandler(UpdatePanel), "EnabledChanged", false);

      var band = _dataDictionary.SafeGet<IEnumParameter>("Internal Preamp Band");
      AddEventInfo(band, new EventHandler(UpdatePanel), "AfterValueChanged", false);
      AddEventInfo(band, new EventHandler(UpdatePanel), "EnabledChanged", false);
    }

    #region panel state changes
    private void UpdatePanel(object sender, EventArgs e)
    {
      // The delegate reads both parameters again when it runs on the UI thread, so it reflects
      // their current values rather than the values at the time the event was raised.
      System.Windows.Forms.MethodInvoker doDelegate = delegate
      {
        var preamp = _dataDictionary.SafeGet<IBooleanParameter>("Internal Preamp");
        var band = _dataDictionary.SafeGet<IEnumParameter>("Internal Preamp Band");
        if (preamp != null)
        {
          // Full-range visibility is recomputed on every update, whatever the enabled state.
          _Full.Visible = PreampBandUtilities.HighbandPreampExists(_dataDictionary);

          if (preamp.Enabled && band.Enabled) // if the parameters are disabled we need to disable soft keys
          {
            _Off.Enabled = true;
            _Low.Enabled = true;
            _Full.Enabled = true;

            // Example: preamp on and band LowBand gives Low On, with Off and Full Off. If the band
            // is neither LowBand nor FullBand, the Low and Full states are left as they were.
            if (preamp.Value)
            {
              _Off.KeyState = SoftKeyStates.Off;
              if (band.Value.Equals(PreampBand.LowBand))
              {
                _Low.KeyState = SoftKeyStates.On;
                _Full.KeyState = SoftKeyStates.Off;
              }
              else if (band.Value.Equals(PreampBand.FullBand))
              {
                _Low.KeyState = SoftKeyStates.Off;
                _Full.KeyState = SoftKeyStates.On;
              }
            }
            else
            {
              _Off.KeyState = SoftKeyStates.On;
              _Low.KeyState = SoftKeyStates.Off;
              _Full.KeyState = SoftKeyStates.Off;
            }
          }
          else
          {
            // Disabled keys keep whatever KeyState they last had.
            _Off.Enabled = false;
            _Low.Enabled = false;
            _Full.Enabled = false;
          }
        }
      };
      // When no SoftPanel exists, the update is dropped rather than queued.
      if (SoftPanel != null)
      {
        Utils.ControlsHelper.SafeBeginInvoke(SoftPanel, doDelegate);
      }
    }

    private void OnOff_Click(object sender, EventArgs e)
    {
      var preamp = _dataDictionary.SafeGet<IBooleanParameter>("Internal Preamp");
      if (preamp != null)
      {
        // Only the preamp is switched off. The band parameter keeps its last value.
        preamp.Value = false;
      }
    }

    private void OnLow_Click(object sender, EventArgs e)
    {
      var preamp = _dataDictionary.SafeGet<IBooleanParameter>("Internal Preamp");
      var band = _dataDictionary.SafeGet<IEnumParameter>("Internal Preamp Band");
      if (preamp != null && band != null)
      {
        // have to set it before setting the band, since event handlers may 
        // set it back off if the band isn't available.
        preamp.Value = true;
        band.Value = PreampBand.LowBand;
      }
    }

    private void OnFull_Click(object sender, EventArgs e)
    {
      var preamp = _dataDictionary.SafeGet<IBooleanParameter>("Internal Preamp");
      var band = _dataDictionary.SafeGet<IEnumParameter>("Internal Preamp Band");
      if (preamp != null && band != null)
      {
        // have to set it before setting the band, since event handlers may 
        // set it back off if the band isn't available.
        preamp.Value = true;
        band.Value = PreampBand.FullBand;
      }
    }
    #endregion
  }
}
