/*
 * Builds the radio setup soft panel with a key for the active radio standard and band and a rotary
 * key choosing the device as BTS or MS. The standard key shows the standard's GUI name in brackets
 * as its first supplemental text and the band's as its second. It carries
 * FlexCapRadioStandardPanelInfo as its branch context. The device key is disabled while the
 * standard is FM or PM. Changes to the band or the standard, while events are connected, rebuild
 * both texts and recompute the device key's enabled state.
 */
using System;
using System.Resources;
using System.Windows.Forms;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.Frameworks.SoftFrame;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement
{
  internal class FlexCapRadioSetupPanelInfo : SoftPanelInfo
  {
    private ResourceManager m_ResourceManager;
    /// <summary>
    /// Read by name with as-casts. Their Value is cast to ListSequencer enums for display and
    /// checks, and m_device is bound to the rotary.
    /// </summary>
    private IEnumParameter m_device;
    private IEnumParameter m_radioStandard;
    private IEnumParameter m_Band;

    private IRotarySoftKeyInfo m_deviceBtn;
    private IBranchSoftKeyInfo m_radioStandardBtn;

    public FlexCapRadioSetupPanelInfo(IDataDictionary dict)
      : base(dict)
    {
      m_ResourceManager = new ResourceManager(typeof(FlexCapRadioSetupPanelInfo));
      m_device = _dataDictionary["List Seq Active Device"] as IEnumParameter;
      m_radioStandard = _dataDictionary["List Seq Active Radio Standard"] as IEnumParameter;
      m_Band = _dataDictionary["List Seq Acq Active Band"] as IEnumParameter;

      InitialiseComponent();
    }

    public void InitialiseComponent()
    {
      Title = m_ResourceManager.GetString("RadioSetup");

      // Radio Standard
      m_radioStandardBtn = SoftKeyInfoFactory.CreateInstance(m_radioStandardBtn);
      m_radioStandardBtn.ButtonStyle = BranchStyle.SimpleInButtonNoBranch;
      m_radioStandardBtn.LabelText1 = m_ResourceManager.GetString("RadioStandard");
      // The bracketed format must match UpdateRadioStandardBand, which rewrites both texts after a
      // change.
      m_radioStandardBtn.SupplementalText = "[" +
                                   EnumUtils.GetGuiName((ListSequencerRadioStandard)m_radioStandard.Value, null) + "]";
      m_radioStandardBtn.SupplementalText2 = GetRadioStandardSupplementalText();
      m_radioStandardBtn.BranchContext = new SoftPanelActivationInfo(typeof(FlexCapRadioStandardPanelInfo));
      m_radioStandardBtn.Position = 0;
      m_radioStandardBtn.HelpContext = 35033;
      Add(m_radioStandardBtn);

      m_deviceBtn = SoftKeyInfoFactory.CreateInstance(m_deviceBtn);
      m_deviceBtn.ButtonStyle = RotaryStyle.RotaryInButton;
      m_deviceBtn.LabelText1 = m_ResourceManager.GetString("Device");
      // Each element pairs a resource label with a RadioDevice value, and the rotary selects
      // between them through the bound device parameter.
      m_deviceBtn.AddElement(m_ResourceManager.GetString("BTS"), RadioDevice.BTS);
      m_deviceBtn.AddElement(m_ResourceManager.GetString("MS"), RadioDevice.MS);
      m_deviceBtn.SelectedEnumParameter = m_device;
      m_deviceBtn.Position = 1;
      m_deviceBtn.UserEnabled = true;
      m_deviceBtn.HelpContext = 35106;
      Add(m_deviceBtn);

      HelpContext = 35032;

      // This only disables the key. Re-enabling after a change from FM or PM to another standard
      // happens in UpdateRadioStandardBand.
      if ((ListSequencerRadioStandard)m_radioStandard.Value == ListSequencerRadioStandard.FM ||
          (ListSequencerRadioStandard)m_radioStandard.Value == ListSequencerRadioStandard.PM)
      {
        m_deviceBtn.Enabled = false;
      }

    }

    /// <summary>
    /// Formats the band parameter as its GUI name in brackets for the second supplemental text.
    /// </summary>
    private string GetRadioStandardSupplementalText()
    {
      return "[" +
         EnumUtils.GetGuiName((ListSequencerRadioBand)m_Band.Value, null) + "]";
    }

    /// <summary>
    /// The band and the standard raise the same handler, since either change alters the key texts.
    /// DisconnectEvents removes the same pair.
    /// </summary>
    protected override void ConnectEvents()
    {
      base.ConnectEvents();
      m_Band.AfterValueChanged += UpdateRadioStandardBand;
      m_radioStandard.AfterValueChanged += UpdateRadioStandardBand;
    }

    protected override void DisconnectEvents()
    {
      base.DisconnectEvents();
      m_Band.AfterValueChanged -= UpdateRadioStandardBand;
      m_radioStandard.AfterValueChanged -= UpdateRadioStandardBand;
    }

    /// <summary>
    /// Rebuilds both texts and sets the device key's enabled state in both directions. For example,
    /// standard FM gives Enabled false, and a later change to any other standard gives true.
    /// </summary>
    private void UpdateRadioStandardBand(object sender, EventArgs e)
    {
      m_radioStandardBtn.SupplementalText = "[" +
                                            EnumUtils.GetGuiName((ListSequencerRadioStandard)m_radioStandard.Value, null) + "]";
      m_radioStandardBtn.SupplementalText2 = GetRadioStandardSupplementalText();

      if ((ListSequencerRadioStandard)m_radioStandard.Value == ListSequencerRadioStandard.FM ||
          (ListSequencerRadioStandard)m_radioStandard.Value == ListSequencerRadioStandard.PM)
      {
        m_deviceBtn.Enabled = false;
      }
      else
      {
        m_deviceBtn.Enabled = true;
      }

    }
  }
}
