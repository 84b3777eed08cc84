/*
 * Creates three non-zero-power CSI-RS settings: a config index, a subframe config index and a
 * power-boost scale factor. Each gets an active-function key to edit it. Each label is built once
 * and used both as the parameter's display name and as its key label, so the two always read the
 * same. No events are wired; the panel only declares its shadowed properties and its focus
 * property.
 */
using Keysight.SA.Data;

using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.Lte;
using Agilent.SA.Utils;
using Agilent.TMFramework;

namespace Agilent.SA.Measurements.LteAdvEvm
{
  internal class NonZeroPowerCsiRsPanel : EditMappingBase
  {
    private IIntParameter _csiRsConfigIndex;
    private IIntParameter _csiRsSubframeConfigIndex;
    private IDoubleParameter _csiRsPowerBoost;
    private IActiveFunctionSoftKeyInfo _csiRsConfigIndexSoftkey;
    private IActiveFunctionSoftKeyInfo _csiRsSubframeConfigIndexSoftkey;
    private IActiveFunctionSoftKeyInfo _csiRsPowerBoostSoftkey;

    public NonZeroPowerCsiRsPanel(IDataDictionary data, object[] args)
      : base(data, args)
    {
      // "\\n" in C# is a literal backslash followed by n, not a newline character; it is placed
      // between the two label parts.
      string csiRsConfigIndexString = LteResources.CsiRs + "\\n" + LteResources.ConfigIndex;
      string csiRsSubframeConfigIndexString = LteResources.Subframe + "\\n" + LteResources.ConfigIndex;
      string csiRsPowerBoostString = LteResources.CsiRs + "\\n" + LteResources.PowerBoost;

      _csiRsConfigIndex = CreateParameter<IntParameter>("CSIRSNonZeroConfigIndex", csiRsConfigIndexString);
      _csiRsSubframeConfigIndex = CreateParameter<IntParameter>("CSIRSNonZeroSubframeConfig", csiRsSubframeConfigIndexString);
      // Unlike the two int parameters, this one comes from CreatePowerBoostParameter and is a
      // double.
      _csiRsPowerBoost = CreatePowerBoostParameter("CSIRSScaleFactor", csiRsPowerBoostString);

      _csiRsConfigIndexSoftkey = AddActiveFunctionSoftKey(csiRsConfigIndexString, _csiRsConfigIndex, 55008);
      _csiRsConfigIndexSoftkey.UserEnabled = true;

      _csiRsSubframeConfigIndexSoftkey = AddActiveFunctionSoftKey(csiRsSubframeConfigIndexString, _csiRsSubframeConfigIndex, 55009);
      _csiRsSubframeConfigIndexSoftkey.UserEnabled = true;

      _csiRsPowerBoostSoftkey = AddActiveFunctionSoftKey(csiRsPowerBoostString, _csiRsPowerBoost, 55010);
      _csiRsPowerBoostSoftkey.UserEnabled = true;

      this.HelpContext = 55007;
      Title = LteResources.DownlinkControl;
    }

    protected override string[] ShadowProperties
    {
      get
      {
        // These names must match the ones passed to CreateParameter and CreatePowerBoostParameter
        // above.
        return new string[] { "CSIRSNonZeroConfigIndex", "CSIRSNonZeroSubframeConfig", "CSIRSScaleFactor" };
      }
    }

    protected override string FocusProperty
    {
      get
      {
        return GetFocusProperty("CSIRSNonZeroConfigIndex");
      }
    }
  }
}
