/*
 * Builds the capture setup soft panel with keys for burst count, burst type, capture offset and a
 * branch to the burst sequence panel, added in that order. Initialize creates and styles the keys;
 * BindData then links three of them to data dictionary parameters. BindData needs the keys
 * Initialize creates, so the two calls must stay in this order.
 */
using System;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;
using Agilent.SA.Utils;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.CombinedFixWimax
{
  public class CaptureSetupPanelInfo : SoftPanelInfo
  {
    IActiveFunctionSoftKeyInfo m_burstNoBtn;
    IActiveFunctionSoftKeyInfo m_captureOffsetBtn;
    IRotarySoftKeyInfo m_burstTypeBtn;
    IBranchSoftKeyInfo m_burstSeqBtn;

    public CaptureSetupPanelInfo(IDataDictionary data)
      : base(data)
    {
      Initialize();
      BindData();
    }

    /// <summary>
    /// BurstCount and CaptureOffset go through SafeGet and a cast. BurstType uses the indexer with
    /// as, so an entry that is not an IEnumParameter leaves the rotary key with a null enum
    /// parameter.
    /// </summary>
    void BindData()
    {
      m_burstNoBtn.SelectedDataParameter = (IParameter)(IIntParameter)_dataDictionary.SafeGet("BurstCount");
      m_burstTypeBtn.SelectedEnumParameter = _dataDictionary["BurstType"] as IEnumParameter;
      m_captureOffsetBtn.SelectedDataParameter = (IParameter)(ITimeParameter)_dataDictionary.SafeGet("CaptureOffset");
    }

    void Initialize()
    {
      m_burstNoBtn = SoftKeyInfoFactory.CreateInstance(m_burstNoBtn);
      m_captureOffsetBtn = SoftKeyInfoFactory.CreateInstance(m_captureOffsetBtn);
      m_burstTypeBtn = SoftKeyInfoFactory.CreateInstance(m_burstTypeBtn);
      m_burstSeqBtn = SoftKeyInfoFactory.CreateInstance(m_burstSeqBtn);

#region Burst No. Btn
      m_burstNoBtn.ButtonStyle = ActiveFunctionStyle.ActiveFunctionWithState;
      m_burstNoBtn.KeyState = SoftKeyStates.Off;
      m_burstNoBtn.LabelText1 = "Burst No.";
      m_burstNoBtn.Name = "m_burstNoBtn";
      m_burstNoBtn.HelpContext = -1;
#endregion

#region Burst Type Btn
      // The rotary key lists Static then Dynamic; BindData later attaches the BurstType enum to
      // it.
      m_burstTypeBtn.ButtonStyle = RotaryStyle.Rotary;
      m_burstTypeBtn.LabelText1 = "Burst Type";
      m_burstTypeBtn.Name = "m_burstTypeBtn";
      m_burstTypeBtn.UserEnabled = false;
      m_burstTypeBtn.AddElement("Static", "Dynamic");
#endregion

#region capture Offset btn
      m_captureOffsetBtn.ButtonStyle = ActiveFunctionStyle.ActiveFunctionWithState;
      m_captureOffsetBtn.KeyState = SoftKeyStates.Off;
      m_captureOffsetBtn.LabelText1 = "Capture Offset";
      m_captureOffsetBtn.Name = "m_captureOffsetBtn";
      m_captureOffsetBtn.HelpContext = -1;
#endregion

#region Burst Seq Btn
      // Pressing this key opens BurstSeqPanelInfo. That panel's burst index selects which
      // per-burst frequency, attenuation and interval it shows.
      m_burstSeqBtn.ButtonStyle = BranchStyle.Branchable;
      m_burstSeqBtn.HelpContext = -1; 
      m_burstSeqBtn.Name = "m_BebopBtn";
      m_burstSeqBtn.LabelText1 = "Burst Seq";
      m_burstSeqBtn.UserEnabled = false;
      m_burstSeqBtn.BranchContext = (new SoftPanelActivationInfo(typeof(BurstSeqPanelInfo)));
#endregion

      Add(m_burstNoBtn);
      Add(m_burstTypeBtn);
      Add(m_captureOffsetBtn);
      Add(m_burstSeqBtn);

      Name = "CaptureSetupPanelInfo";
      Title = "Capture Setup";
      HelpContext = -1;
    }
  }
}
