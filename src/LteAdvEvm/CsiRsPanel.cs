/*
 * Builds the CSI-RS downlink control panel that ReleaseTabPanel opens from its Release 10 tab. It
 * has an on/off key for CSI-RS, a menu for the number of antenna ports, and a branch key to
 * NonZeroPowerCsiRsPanel. The ports menu and the branch are enabled only while CSI-RS is active.
 * Their state is refreshed on each change of the active flag and on each activation. Positions 0
 * and 1 of args must hold the view container and the demod object, which are passed on to the
 * branch panel.
 */
using System;

using Keysight.SA.Data;

using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.Lte;
using Agilent.SA.Utils;
using Agilent.TMFramework;

using LibLTE = Agilent.Vsa.LTE;

namespace Agilent.SA.Measurements.LteAdvEvm
{
  internal class CsiRsPanel : EditMappingBase
  {
    private IBooleanParameter _csiRsActive;
    private IEnumParameter _csiRsAntennaPortNumber;
    private IOneOfNMenuSoftKeyInfo _csiRsAntennaSoftkey;
    private IBranchSoftKeyInfo _nonZeroPowerCsiRs;

    public CsiRsPanel(IDataDictionary data, object[] args)
      : base(data, args)
    {
      // Both casts throw if args does not hold these types at positions 0 and 1.
      LteAdvEvmViewContainer viewContainer = (LteAdvEvmViewContainer)args[0];
      LibLTE._DemodLTE demodLTE = (LibLTE._DemodLTE)args[1];

      _csiRsActive = CreateParameter<BooleanParameter>("CSIRSActive",LteResources.CsiRsActive);
      _csiRsAntennaPortNumber = CreateEnumParameter("CSIRSNumPorts", LteResources.NumberOfAntennaPorts, typeof(LibLTE.LteCSIRSNumPorts));

      AddOnOffSoftKey(LteResources.CsiRsActive, _csiRsActive, 55005);
      string[] antennaPortChoice = new[] { LteResources.Port1, LteResources.Port2, LteResources.Port4, LteResources.Port8 };
      // Each of the four port choices uses help context 55006.
      _csiRsAntennaSoftkey = AddOneOfNMenuSoftKey(LteResources.NumberOfAntennaPorts, _csiRsAntennaPortNumber,
        55006, antennaPortChoice, null, antennaPortChoice,
        new int[] { 55006, 55006, 55006, 55006, 0, 0 });

      _csiRsAntennaSoftkey.UserEnabled = true;
      _csiRsAntennaSoftkey.MenuTitle = LteResources.NumberOfAntennaPortsTitle;

      // Add Non Zero Power Csi-Rs Soft Key
      _nonZeroPowerCsiRs = SoftKeyInfoFactory.CreateInstance(_nonZeroPowerCsiRs);
      _nonZeroPowerCsiRs.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.Average;
      _nonZeroPowerCsiRs.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
      _nonZeroPowerCsiRs.SetMultilineLabels(LteResources.NonZeroPowerCsiRs);
      _nonZeroPowerCsiRs.Name = LteResources.NonZeroCsi;
      _nonZeroPowerCsiRs.HelpContext = 55007;
      // The third element is the same property name that NonZeroPowerCsiRsPanel returns as its
      // FocusProperty.
      _nonZeroPowerCsiRs.BranchContext = new SoftPanelActivationInfo(typeof(NonZeroPowerCsiRsPanel), 
        new object[] { viewContainer, demodLTE, "CSIRSNonZeroConfigIndex" });
      _nonZeroPowerCsiRs.Visible = true;
      Add(_nonZeroPowerCsiRs);

      // Registers OnCsiRsActive_ValueChanged on the parameter's AfterValueChanged event, so
      // turning CSI-RS on or off re-enables or disables the dependent keys.
      this.AddEventInfo(_csiRsActive, OnCsiRsActive_ValueChanged,
                         "AfterValueChanged", true);

      this.HelpContext = 55004;
      Title = LteResources.DownlinkControl;
    }

    private void OnCsiRsActive_ValueChanged(object sender, EventArgs e)
    {
      UpdateSoftkey();
    }

    protected override void OnActiveContext(object sender, EventArgs e)
    {
      base.OnActiveContext(sender, e);
      // Runs on each activation, so a value changed while the panel was hidden is shown correctly.
      UpdateSoftkey();
    }

    private void UpdateSoftkey()
    {
      _csiRsAntennaSoftkey.Enabled = _csiRsActive.Value;
      _nonZeroPowerCsiRs.Enabled = _csiRsActive.Value;
    }

    protected override string[] ShadowProperties
    {
      get
      {
        // These names must match the ones passed to CreateParameter and CreateEnumParameter in the
        // constructor.
        return new string[] { "CSIRSActive", "CSIRSNumPorts"  };
      }
    }

    protected override string FocusProperty
    {
      get
      {
        return GetFocusProperty("CSIRSActive");
      }
    }
  }
}
