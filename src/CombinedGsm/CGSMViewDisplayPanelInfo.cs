/*
 * Extends the shared view display panel with three cGSM views: Power vs Time, a zero span marker
 * measurement and RF Envelope. InitializePanel lets the base build its keys and sets ViewSelect
 * values on three of them. It then creates the three new keys and adds them after a page break.
 * The constructor puts the new keys into the first one-of-N list alongside the base view keys;
 * each key's ButtonData is its ViewSelect value.
 */
using System;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.CombinedGsm
{
  /// <summary>
  /// The panel info of view display panel
  /// </summary>
  public class CgsmViewDisplayPanelInfo : SAMViewDisplayPanelInfo
  {
    private IOneOfNSelectionSoftKeyInfo m_ZeroSpan;
    private IOneOfNSelectionBranchSoftKeyInfo m_RFEnvelope;
    private IOneOfNSelectionBranchSoftKeyInfo m_PvT;

    /// <summary>
    /// Initializes a new instance of the <see cref="CgsmViewDisplayPanelInfo"/> class.
    /// </summary>
    /// <param name="dic">Specifies a dic.</param>
    /// <param name="args">Specifies a args.</param>
    public CgsmViewDisplayPanelInfo(IDataDictionary dic, object[] args)
        : base(dic, args)
    {
      // Nothing in the constructor creates m_PvT, m_ZeroSpan or m_RFEnvelope, so InitializePanel
      // must already have set them when this runs. Index 0 needs the base to have built at least
      // one list.
      OneOfNInfoList groupOneOf = OneOfNInfoListCollection[0];

      groupOneOf.Add(m_PvT);
      groupOneOf.Add(m_ZeroSpan);
      groupOneOf.Add(m_RFEnvelope);

      HelpContext = 30402;
    }

    /// <summary>
    /// Initandles the initialize panel.
    /// </summary>
    protected override void InitializePanel()
    {
      base.InitializePanel();
      m_ZeroSpan = SoftKeyInfoFactory.CreateInstance(m_ZeroSpan);
      m_RFEnvelope = SoftKeyInfoFactory.CreateInstance(m_RFEnvelope);
      m_PvT = SoftKeyInfoFactory.CreateInstance(m_PvT);

      // These keys belong to the base panel. Setting ButtonData here ties them to
      // ViewSelect.Summary, Spectrum and SpecAlert.
      m_Summary.ButtonData = ViewSelect.Summary;
      m_Parameter.ButtonData = ViewSelect.Spectrum;
      agl.ButtonData = ViewSelect.SpecAlert;

      #region PowerVsTime
      // Power vs Time and RF Envelope are branch keys inside the one-of-N group. Pressing them
      // opens PvTViewSettingPanelInfo or RFEnvViewSettingPanelInfo for their index settings.
      m_PvT.ButtonStyle = BranchStyle.Branchable;
      m_PvT.KeyState = SoftKeyStates.Off;
      m_PvT.ButtonData = ViewSelect.PowerVsTime;
      m_PvT.LabelText1 = "Power vs Time";
      m_PvT.Name = "m_PvT";
      m_PvT.BranchContext = new SoftPanelActivationInfo(typeof(PvTViewSettingPanelInfo));
      #endregion

      #region Zero Span
      // Unlike the two branch keys, the zero span key acts at once and opens no settings panel.
      m_ZeroSpan.ButtonStyle = ImmediateActionStyle.ImmediateActionWithState;
      m_ZeroSpan.KeyState = SoftKeyStates.Off;
      m_ZeroSpan.ButtonData = ViewSelect.ZeroSpan;
      m_ZeroSpan.LabelText1 = "Marker Meas";
      m_ZeroSpan.SupplementalText = "(Zero Span)";
      m_ZeroSpan.Name = "m_ZeroSpan";
      m_ZeroSpan.HelpContext = 30402;
      #endregion

      #region RF Envelope
      m_RFEnvelope.ButtonStyle = BranchStyle.Branchable;
      m_RFEnvelope.KeyState = SoftKeyStates.Off;
      m_RFEnvelope.ButtonData = ViewSelect.RFEnvelope;
      m_RFEnvelope.LabelText1 = "RF Envelope";
      m_RFEnvelope.Name = "m_RFEnvelope";
      m_RFEnvelope.BranchContext = new SoftPanelActivationInfo(typeof(RFEnvViewSettingPanelInfo));
      #endregion

      // The page break places the three cGSM keys on a page after the keys the base added.
      AddPageBreak();
      Add(m_PvT);
      Add(m_ZeroSpan);
      Add(m_RFEnvelope);
    }
  }

}
