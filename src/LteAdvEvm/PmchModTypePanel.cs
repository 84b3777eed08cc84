/*
 * Builds per-subframe PMCH modulation type menus. It creates ten enum parameters, PMCHModType[0]
 * to [9], and removes QAM256 from each when the carrier's DemodLTEHOMEnabled flag is off. Menu
 * keys are added only for subframes 1 to 9 that IsMbsfnSubframeAvailable allows for the duplex
 * mode. A key is enabled only when the demod object marks its subframe both as MBSFN and as
 * carrying PMCH. The shadow list and the focus target depend on whether the duplex mode is FDD,
 * and MBSFNDummyChange notifications are renamed before they reach the base handler.
 */
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using Keysight.SA.Data;
using Keysight.SA;

using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.Lte;
using Agilent.SA.Utils;
using Agilent.TMFramework;

using LibLTE = Agilent.Vsa.LTE;
using SA = Agilent.SA.Types;
using Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements.LteAdvEvm
{
  internal class PmchModTypePanel : EditMappingBase
  {
    /// <summary>
    /// Stays FDD when there is no view container to read the duplex mode from.
    /// </summary>
    private LteDuplexMode _duplexMode = LteDuplexMode.FDD;

    public PmchModTypePanel(IDataDictionary data, object[] args)
      : base(data, args)
    {
      if (MeasViewContainer != null)
      {
        _duplexMode = MeasViewContainer.DuplexMode;
      }

      bool is256qamActive = _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTEHOMEnabled").Value;

      IEnumParameter[] modType = new IEnumParameter[10];
      // A parameter is made for all ten subframes, including 0, so array indices equal subframe
      // numbers even though subframe 0 never gets a key.
      for (int i = 0; i < modType.Length; i++)
      {
        modType[i] = CreateEnumParameter("PMCHModType[" + i + "]", LteResources.SubframeSharp + i + " " + LteResources.ModType,
                                         typeof(LibLTE.LteModFormatType));
        if (!is256qamActive) // Removing 256 QAM from "PMCH Mod" measurement
        {
          // Removing QAM256 here keeps the parameter's choices in line with the three-entry label
          // list built below.
          modType[i].Members.Remove(LibLTE.LteModFormatType.QAM256); 
        }
      }

      bool[] mbsfnSubframeConfig = new bool[modType.Length];
      bool[] pmchPresent = new bool[modType.Length];
      // If args[1] is not a DemodLTE, both flag arrays stay all false, so every key created below
      // is disabled.
      if (args != null && args.Length > 1 && args[1] is LibLTE.DemodLTE)
      {
        LibLTE.DemodLTE demodLte = args[1] as LibLTE.DemodLTE;
        // Starts at 1, so subframe 0 is never read from the demod object.
        for (int sf = 1; sf < modType.Length; sf++)
        {
          if (LteAdvEvmMeasurement.IsMbsfnSubframeAvailable(sf, _duplexMode))
          {
            mbsfnSubframeConfig[sf] = demodLte.MBSFNSubframeConfig[sf];
            pmchPresent[sf] = demodLte.PMCHPresent[sf];
          }
        }
      }

      // The same ten-entry help array is passed to every subframe's menu.
      int[] helpChoices = { -1, 940947, 940948, 940949, 940950, -1, 940951, 940952, 940953, 940954 };

      string[] vals = null;

      if (is256qamActive)
      {
        vals = new[] { LteResources.QPSK, LteResources.QAM16, LteResources.QAM64, LteResources.QAM256 };
      }
      else
      {
        vals = new[] { LteResources.QPSK, LteResources.QAM16, LteResources.QAM64 };
      }

      IOneOfNMenuSoftKeyInfo[] modTypeSoftkey = new IOneOfNMenuSoftKeyInfo[10];
      for (int sf = 1; sf < modType.Length; sf++)
      {
        if (LteAdvEvmMeasurement.IsMbsfnSubframeAvailable(sf, _duplexMode))
        {
          modTypeSoftkey[sf]
            = this.AddOneOfNMenuSoftKey(LteResources.Subframe + " " + sf + "\\n" +
                                  LteResources.ModType,
                                  modType[sf],
                                  -1,
                                  vals,
                                  null,
                                  vals,
                                  helpChoices);
          modTypeSoftkey[sf].MenuTitle = "SF#" + sf + " " + LteResources.ModType;
          modTypeSoftkey[sf].UserEnabled = true;
          // Example: a subframe that is MBSFN but has PMCHPresent false gets a key that is visible
          // but disabled.
          modTypeSoftkey[sf].Enabled = mbsfnSubframeConfig[sf] && pmchPresent[sf];
        }
      }

      HelpContext = 940946;
      Title = LteResources.Pmch;
    }

    protected override string[] ShadowProperties
    {
      get
      {
        string[] props;
        // FDD lists subframes 1 to 3 and 6 to 8; any other duplex mode lists 1 to 9.
        if (_duplexMode == LteDuplexMode.FDD)
        {
          props = new[]
                    {
                      "PMCHModType[1]",
                      "PMCHModType[2]",
                      "PMCHModType[3]",
                      "PMCHModType[6]",
                      "PMCHModType[7]",
                      "PMCHModType[8]",
                    };
        }
        else
        {
          props = new[]
                    {
                      "PMCHModType[1]",
                      "PMCHModType[2]",
                      "PMCHModType[3]",
                      "PMCHModType[4]",
                      "PMCHModType[5]",
                      "PMCHModType[6]",
                      "PMCHModType[7]",
                      "PMCHModType[8]",
                      "PMCHModType[9]"
                    };
        }
        return props;
      }
    }

    protected override string FocusProperty
    {
      get
      {
        if (_duplexMode == LteDuplexMode.FDD)
          return GetFocusProperty("PMCHModType[1]");
        // Outside FDD, focus starts on subframe 3 instead of subframe 1.
        return GetFocusProperty("PMCHModType[3]");
      }
    }

    protected override void OnContextChanged(object sender, PropertyChangedEventArgs e)
    {

      // A MBSFNDummyChange notification is passed on as a PMCHModType change, so the base handler
      // treats it as a change to these parameters.
      if (e.PropertyName == "MBSFNDummyChange")
      {
        e = new PropertyChangedEventArgs("PMCHModType");
      }

      base.OnContextChanged(sender, e);
    }
  }
}
