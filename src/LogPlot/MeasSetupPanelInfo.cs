/*
 * Extends the phase noise measurement setup panel with log plot keys: averaging, measurement type,
 * smoothing, decade and spur tables, a branch to the cancellation panel, preset and a branch to
 * the advanced panel. AddKeys first lets the base class add its keys. It then re-adds the
 * averaging keys and binds them to this measurement's parameters and help contexts. The spurious
 * table key appears only when option CFP is licensed and the dictionary holds a spur table
 * parameter. An event hook keeps the measurement type menu's enabled state in step with its
 * parameter.
 */
using System ;
using Agilent.SA.Application ;
using Agilent.SA.Measurements ;
using Agilent.SA.Application.ResourceCatalog ;
using Agilent.SA.AppCommon ;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.PhaseNoiseUtils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.LogPlot {
  internal class MeasSetupPanelInfo : PnMeasSetupPanelInfo
  {
    private IActiveFunctionSoftKeyInfo _smoothing;
    private IRotarySoftKeyInfo _decadeTable;
    private IRotarySoftKeyInfo _spurTable;
    private IBranchSoftKeyInfo _cancellation;
    
    public MeasSetupPanelInfo(IDataDictionary data, IMeasurement theMeas) : base (data,theMeas){
    }

    protected override void AddKeys(){
      base.AddKeys();
      HelpContext = 19000;

      // Need to override PN AvgNumber help context
      AddAvgNumber();
      _avgNumber.HelpContext = 19063;
      // One key is bound to two parameters: the average count it edits and the averaging on/off
      // state.
      _avgNumber.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("Average Number");
      _avgNumber.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("Average State");

      // Need to override PN AvgMode help context
      AddAvgMode(); 
      _avgMode.HelpContext = 19002;
      _avgMode.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("Average Mode");

      AddMeasType();

      AddBlankKey();

      _smoothing = AddActiveFunctionKey(ActiveFunctionStyle.Normal, SoftpanelResources.Smoothing);
      _smoothing.HelpContext = 19004;
      _smoothing.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>(NameStrings.Smoothing);

      AddBlankKey();

      _decadeTable = AddRotaryKey(RotaryStyle.Normal, SoftpanelResources.DecadeTable);
      _decadeTable.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
      _decadeTable.HelpContext = 19006;
      _decadeTable.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.DecadeTable);

      if (PhaseNoiseLicenseUtils.IsOptionCFPLicensed)
      {
          // Contains is checked before SafeGet. A dictionary without the spur table parameter
          // therefore gets no key at all, rather than a key bound to nothing.
          if (_dataDictionary.Contains(NameStrings.SpurTable))
          {
              _spurTable = AddRotaryKey(RotaryStyle.Normal, SoftpanelResources.SpuriousTable);
              _spurTable.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
              _spurTable.HelpContext = 19089;
              _spurTable.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.SpurTable);
          }
      }

      _cancellation = AddBranchKey(BranchStyle.Normal, SoftpanelResources.Cancellation, null, null);
      // Pressing this key opens the panel built by CancellationPanelInfo.
      _cancellation.BranchContext = new SoftPanelActivationInfo(typeof(CancellationPanelInfo));

      AddBlankKey();
      AddBlankKey();

      AddMeasPreset();
      _measPreset.HelpContext = 19013;
      // Preset runs only when a measurement was supplied, and the cast requires that measurement
      // to be a LogPlotMeasurement.
      _measPreset.Click = (sender, e) =>{
        if (_theMeas != null){
          ((LogPlotMeasurement)_theMeas).Preset();
        }
      };

      AddAdvanced();
      _advanced.HelpContext = 19010;
      _advanced.BranchContext = new SoftPanelActivationInfo(typeof(AdvancedPanelInfo));


      //attach special event processing
      IEnumParameter measType = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.MeasType);
      // Whenever the measurement type parameter's Enabled flag changes, the handler copies it onto
      // the menu.
      AddEventInfo(measType,
                   (sender, args) => { _measTypeMenu.Enabled = measType.Enabled; },
                   "EnabledChanged", true);
    }


    /// <summary>
    /// Adds the phase noise and DANL floor entries to the menu created by the base class. It then
    /// applies properties, binds the measurement type parameter and adds the menu to the panel, in
    /// that order.
    /// </summary>
    protected override void AddMeasType(){
      base.AddMeasType();
	  _measTypeMenu.HelpContext = 19003;
      _measTypeMenu.Add(MeasType.PhaseNoise, SoftpanelResources.PhaseNoise, 19003);
      _measTypeMenu.Add(MeasType.DANLFloor, SoftpanelResources.DanlFloor, 19003);
      _measTypeMenu.UserEnabled = true;
      _measTypeMenu.ApplyProperties();
      _measTypeMenu.Param = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.MeasType);
      Add(_measTypeMenu);
    }
  }
}
