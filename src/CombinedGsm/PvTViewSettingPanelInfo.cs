/*
 * Builds the Power vs Time view settings panel with two active-function keys, bound to the
 * ViewFreqIndex and ViewBurstIndex dictionary parameters. The constructor builds and adds the keys
 * through InitializePanel, then sets the panel help context.
 */
using System;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.CombinedGsm
{
  public class PvTViewSettingPanelInfo : SoftPanelInfo
  {
    private IActiveFunctionSoftKeyInfo m_FreqIndex;
    private IActiveFunctionSoftKeyInfo m_BurstIndex;

    /// <summary>
    /// Initializes a new instance of the <see cref="PvTViewSettingPanelInfo"/> class.
    /// </summary>
    /// <param name="dic">Specifies a dic.</param>
    public PvTViewSettingPanelInfo(IDataDictionary dic)
        : base(dic)
    {
      InitializePanel();

      HelpContext = 30402;
    }

    /// <summary>
    /// The keys are created before any property is set, because the fields start null.
    /// RFEnvViewSettingPanelInfo binds the same ViewFreqIndex entry, so both panels edit one shared
    /// value. Keys are added frequency first, then burst.
    /// </summary>
    void InitializePanel()
    {
      m_FreqIndex = SoftKeyInfoFactory.CreateInstance(m_FreqIndex);
      m_BurstIndex = SoftKeyInfoFactory.CreateInstance(m_BurstIndex);
      
      #region Freq Index
      m_FreqIndex.ButtonStyle = ActiveFunctionStyle.ActiveFunctionWithState;
      m_FreqIndex.KeyState = SoftKeyStates.Off;
      m_FreqIndex.LabelText1 = "Frequency Index";
      m_FreqIndex.Name = "m_FreqIndex";
      m_FreqIndex.HelpContext = 30402;
      m_FreqIndex.SelectedDataParameter = (IParameter)(IIntParameter)_dataDictionary.SafeGet("ViewFreqIndex");
      #endregion

      #region Burst Index
      m_BurstIndex.ButtonStyle = ActiveFunctionStyle.ActiveFunctionWithState;
      m_BurstIndex.KeyState = SoftKeyStates.Off;
      m_BurstIndex.LabelText1 = "Burst Index";
      m_BurstIndex.Name = "m_BurstIndex";
      m_BurstIndex.HelpContext = 30402;
      m_BurstIndex.SelectedDataParameter = (IParameter)(IIntParameter)_dataDictionary.SafeGet("ViewBurstIndex");
      #endregion

      Add(m_FreqIndex);
      Add(m_BurstIndex);
      Name = "PvTViewSettingPanelInfo";
      Title = "Power vs Time";
    }
  }
}
