/*
 * Builds the Meas Setup soft-key menu for digital demodulation. It first adds three keys at
 * positions 3 to 5: Demod setup, Preset to Standard and Adaptive Equalizer. Only then does the
 * base class add its own keys. The Demod key is the only one that forwards this panel's
 * constructor arguments to its submenu.
 */
using System.Windows.Forms;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Measurements.VSA;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.UI.VSA.Common;
using Agilent.SA.UI.VSA.Common.ViewDisplay;

namespace Agilent.SA.Measurements.DemodDig
{
  //***********************************************************
  internal class MeasSetupPanel : Agilent.SA.UI.VSA.Common.MeasSetupPanel
  {
    private IBranchSoftKeyInfo _demod;
    private IBranchSoftKeyInfo _presetStd;
    private IBranchSoftKeyInfo _adaptEq;

    public MeasSetupPanel(IDataDictionary data, object[] args)
      : base(data, args)
    {
    }

    #region Initialize panel
    protected override void InitializePanel()
    {
      System.Resources.ResourceManager rm = this.ResourceMgr;

      this.HelpContext = 22215; //"dem_modDigMeasSetup"
 
      //- - - - - - - - - - - - - - - - - - - -
      //Demod (submenu than has the same name) - submenu
      this._demod.ButtonStyle = BranchStyle.Default;
      this._demod.Position = 3;
      // ConstructorArgs holds the object array from the view container, so DemodSetupPanel
      // receives the same container reference.
      this._demod.BranchContext = new SoftPanelActivationInfo(typeof(DemodSetupPanel), (object[])this.ConstructorArgs);
      this.Add(this._demod);

      //- - - - - - - - - - - - - - - - - - - -
      //Preset to Std (submenu than has the same name) - submenu
      this._presetStd.ButtonStyle = BranchStyle.Branch;
      this._presetStd.Position = 4;
      this._presetStd.BranchContext = new SoftPanelActivationInfo(typeof(PresetToStandardPanel));
      this._presetStd.HelpContext = 22256; //"dem_PresetToStd"
      this.Add(this._presetStd);

      //- - - - - - - - - - - - - - - - - - - -
      //Adaptive Equalizer - submenu
      this._adaptEq.ButtonStyle = BranchStyle.Branch;
      this._adaptEq.BranchContext = new SoftPanelActivationInfo(typeof(AdaptiveEqSetupPanel));
      this._adaptEq.Position = 5;
      this.Add(this._adaptEq);

      // The keys above are added before the base keys, and PresetHelpContext is set after the base
      // call, so this value is the one in place once base initialization ends.
      base.InitializePanel();

      this.PresetHelpContext = 22257; //"dem_Preset";
    }
    protected System.Resources.ResourceManager ResourceMgr
    {
      get
      {
        // A new manager is built on each access, with this panel type's full name and assembly as
        // the resource base.
        return new System.Resources.ResourceManager(typeof(MeasSetupPanel));
      }
    }
    #endregion
  }
}
