/*
 * Builds the RF Envelope view settings panel with a single key bound to ViewFreqIndex.
 * PvTViewSettingPanelInfo binds the same entry, and unlike that panel this one has no burst index
 * key. InitializePanel creates, styles and adds the key; the constructor then sets the help
 * context.
 */
using System;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.CombinedGsm
{
  public class RFEnvViewSettingPanelInfo : SoftPanelInfo
  {
    private IActiveFunctionSoftKeyInfo m_FreqIndex;

    /// <summary>
    /// Initializes a new instance of the <see cref="RFEnvViewSettingPanelInfo"/> class.
    /// </summary>
    /// <param name="dic">Specifies a dic.</param>
    public RFEnvViewSettingPanelInfo(IDataDictionary dic)
        : base(dic)
    {
      InitializePanel();

      HelpContext = 30402;
    }

    void InitializePanel()
    {
      m_FreqIndex = SoftKeyInfoFactory.CreateInstance(m_FreqIndex);

      #region Freq Index
      m_FreqIndex.ButtonStyle = ActiveFunctionStyle.ActiveFunctionWithState;
      m_FreqIndex.KeyState = SoftKeyStates.Off;
      m_FreqIndex.LabelText1 = "Frequency Index";
      m_FreqIndex.Name = "m_FreqIndex";
      m_FreqIndex.HelpContext = 30402;
      m_FreqIndex.SelectedDataParameter = (IParameter)(IIntParameter)_dataDictionary.SafeGet("ViewFreqIndex");
      #endregion

      Add(m_FreqIndex);
      Name = "RFEnvViewSettingPanelInfo";
      Title = "RF Envelope";
    }
  }
}
