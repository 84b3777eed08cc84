/*
 * Soft-key panels for the MotoTalk demod measurement: a setup menu, an advanced submenu, a trace
 * data picker and a view/display menu. Most keys are bound by name to parameters in the shared
 * data dictionary, so the key edits that parameter directly. The preset and view keys instead call
 * immediate-action entries held in the same dictionary. The setup menu branches to the advanced
 * panel, and each view button stores its preset enum in ButtonData for one shared click handler.
 * Label strings come from resource managers created on each access from a panel type.
 */
using System;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.Measurements.VSA;
using Agilent.SA.UI.VSA.Common;

namespace Agilent.SA.Measurements.MotoTalk
{
  //***********************************************************
  internal class MeasSetupPanel : Agilent.SA.UI.VSA.Common.MeasSetupPanel
  {
    private IGreenSoftKeyInfo _preset;
    private IActiveFunctionSoftKeyInfo _searchLen;
    private IActiveFunctionSoftKeyInfo _analysisSlot;
    private IRotarySoftKeyInfo _iqNorm;
    private IBranchSoftKeyInfo _advanced;

    public MeasSetupPanel(IDataDictionary data)
      : base(data)
    {
    }

    protected override void InitializePanel()
    {
      // The flag overload runs before any key below is added, so whatever it places comes ahead of
      // them.
      InitializePanel(false);
      System.Resources.ResourceManager rm = this.ResourceMgr;

      this.HelpContext = 25217; //"dem_digMotoTalkMeasSetup"

      //- - - - - - - - - - - - - - - - - - - -
      //N1/N2 start a new subgroup

      // Start a new subgroup
      this.AddBlankKey();

      //N1
      this.AddBlankKey();

      //- - - - - - - - - - - - - - - - - - - -
      //Preset
      //PresetToStd
      this._preset.ButtonStyle = GreenButtonStyle.Default;
      // The click does not change a parameter itself; OnPresetClick looks up the preset action in
      // the dictionary and runs it.
      this._preset.Click += new EventHandler(OnPresetClick);
      this._preset.HelpContext = 25218; //"dem_motoPresetToStd"
      this.Add(_preset);

      //- - - - - - - - - - - - - - - - - - - -
      //Search Length
      //IDataObject for SearchLength=_dataDictionary["dem_motoSearchLen"]
      this._searchLen.ButtonStyle = ActiveFunctionStyle.Default;
      // The as cast yields null rather than throwing when the entry is not an INumericParameter.
      this._searchLen.SelectedDataParameter = _dataDictionary[NameStringDemodMotoTalk.SearchLength] as INumericParameter;
      this._searchLen.HelpContext = 25219; //"dem_motoSearchLen"
      this.Add(_searchLen);
      
      //- - - - - - - - - - - - - - - - - - - -
      //Analysis Slot
      this._analysisSlot.ButtonStyle = ActiveFunctionStyle.Default;
      this._analysisSlot.SelectedDataParameter = _dataDictionary[NameStringDemodMotoTalk.AnalysisSlot] as INumericParameter;
      this._analysisSlot.HelpContext = 25271; //"DemodMotoTalkSetupAnalysisSlot"
      this.Add(_analysisSlot);

      //Avg Mode
      this.AddBlankKey();
      // Averaging keys come from the base class and follow the blank key that separates them from
      // the slot setting.
      this.AddAverageButtons();

      //- - - - - - - - - - - - - - - - - - - -
      //IQ Normalize - IDataObject="IQ Normalize"
      this.AddBlankKey();
      this._iqNorm.ButtonStyle = RotaryStyle.Default;
      // The two labels name the false and true sides of the rotary key, which is bound to the
      // boolean Normalize parameter on the next line.
      this._iqNorm.AddElement(ResString(rm, "_iqNorm_LeftLabel"), ResString(rm, "_iqNorm_RightLabel"));
      this._iqNorm.SelectedBooleanParameter = _dataDictionary[NameStringDemodMotoTalk.Normalize] as IBooleanParameter;
      this._iqNorm.HelpContext = 25226; //"dem_motoTalkNormalize"
      this.Add(_iqNorm);

      //- - - - - - - - - - - - - - - - - - - -
      //Advanced - advanced submenu
      this._advanced.ButtonStyle = BranchStyle.Default;
      this._advanced.BranchContext = new SoftPanelActivationInfo(typeof(AdvancedPanel));
      this._advanced.HelpContext = 25227; //dem_motoTalkAdvanced
      this.Add(_advanced);
    }

    protected System.Resources.ResourceManager ResourceMgr
    {
      get
      {
        // The resource base name is this type's full name, and a new manager is created on every
        // access.
        return new System.Resources.ResourceManager(typeof(MeasSetupPanel));
      }
    }

    private void OnPresetClick(object sender, EventArgs e)
    {
      // The PresetToStd entry is an immediate action rather than a value, and DoCallback runs it.
      VsaImmediateAction data = _dataDictionary[NameStringDemodMotoTalk.PresetToStd] as VsaImmediateAction;
      data.DoCallback();
    }

  }

  //***********************************************************
  internal class AdvancedPanel : VsaPanelBase
  {
    private IActiveFunctionSoftKeyInfo _gaussianBT;
    private IActiveFunctionSoftKeyInfo _symbolRate;
    private IRotarySoftKeyInfo _burstSearch;

    public AdvancedPanel(IDataDictionary data)
      : base(data)
    {
    }

    protected override void InitializePanel()
    {
      // Unlike the setup panel, base initialization runs first, so these keys follow whatever the
      // base adds.
      base.InitializePanel();
      System.Resources.ResourceManager rm = this.ResourceMgr;

      // This is the same help context as the Advanced branch key in the setup menu, so both places
      // open the same topic.
      this.HelpContext = 25227;

      //- - - - - - - - - - - - - - - - - - - -
      //Gaussian BT - IDataObject=_dataDictionary["dem_motoGausBT"]
      this._gaussianBT.ButtonStyle = ActiveFunctionStyle.Default;
      this._gaussianBT.SelectedDataParameter = _dataDictionary[NameStringDemodMotoTalk.GaussianBT] as INumericParameter;
      this._gaussianBT.HelpContext = 25228; //"dem_motoGausBT"
      this.Add(_gaussianBT);

      //- - - - - - - - - - - - - - - - - - - -
      //Symbol Rate - IDataObject=_dataDictionary["meas_symrate"]
      this._symbolRate.ButtonStyle = ActiveFunctionStyle.Default;
      this._symbolRate.SelectedDataParameter = _dataDictionary[NameStringDemodMotoTalk.SymbolRate] as INumericParameter;
      this._symbolRate.HelpContext = 25229; //"dem_motoTalkSymbolRate"
      this.Add(_symbolRate);

      this._burstSearch.ButtonStyle = RotaryStyle.Default;
      this._burstSearch.AddElement(ResString(rm, "_burstSearch_LeftLabel"), ResString(rm, "_burstSearch_RightLabel"));
      this._burstSearch.SelectedBooleanParameter = _dataDictionary[NameStringDemodMotoTalk.BurstSearch] as IBooleanParameter;
      this._burstSearch.HelpContext = 25230; //"dem_motoTalkBurstSearch"
      this.Add(_burstSearch);
    }

    protected System.Resources.ResourceManager ResourceMgr
    {
      get
      {
        // The burst-search labels are looked up in the MeasSetupPanel resource set, so the
        // advanced panel shares strings with the setup menu.
        return new System.Resources.ResourceManager(typeof(MeasSetupPanel));
      }
    }

  }

  //***********************************************************
  internal class TraceDetectorPanel : Agilent.SA.UI.VSA.Common.TraceDetectorPanel
  {
    public TraceDetectorPanel(IDataDictionary data)
      : base(data)
    {
    }

    /// <summary>
    /// Menu order: pre-demod submenu, the two error-vector entries, a blank, the two summary
    /// entries, two blanks, then the ACP, OBW, register and no-data entries supplied by the base
    /// class.
    /// </summary>
    protected override void AddDataNames(IOneOfNMenuSoftKeyInfo data)
    {
      ITraceView trc = ActiveTrc;
      AddDataNamesPreDemod(trc, data);
      AddDataNamesErrorVectorTime(trc, data);

      data.Add(SoftKeyInfo.BlankKeyInfo);

      AddDataNamesErrorSummary(trc, data);

      data.Add(SoftKeyInfo.BlankKeyInfo);
      data.Add(SoftKeyInfo.BlankKeyInfo);

      this.AddDataNamesACP(trc, data);
      this.AddDataNamesOBW(trc, data);
      this.AddDataNamesRegister(trc, data);
      this.AddDataNamesNoData(trc, data);
    }

    private void AddDataNamesPreDemod(ITraceView trc, IOneOfNMenuSoftKeyInfo data)
    {
      System.Resources.ResourceManager rm = this.ResourceMgr;
      // Pre-demod traces go into a submenu created under data; the error-vector and summary names
      // are added to data itself.
      IOneOfNMenuSoftKeyInfo submenu = DataNameSubmenu(data, "_preDemod", rm);
      submenu.HelpContext = 25267; //"dem_motoTalkError_preMeasTime_dataRain"

      string[] names = {
                           "Spectrum1",
                           "Inst Spectrum1",
                           "Search Time1",
                           "Main Time1",
                           "Raw Main Time1"
                         };

      // The help contexts match the names array by position, five for five; a name added to one
      // array needs a context at the same index in the other.
      int[] helpContexts = {
                             25276, //"dem_motoTalkError_spectrum_dataSpectrum
                             25277, //"dem_motoTalkError_insSpectrum_dataInstSpectrum"
                             25278, //"dem_motoTalkError_searchTime_dataMeasTime"
                             25279, //"dem_motoTalkError_mainTime_dataMainTime"
                             25265, //"dem_motoTalkError_rawMainTime_dataRawMainTime"
                           };
      AddNames(names, helpContexts, submenu, rm);    
    }

    private void AddDataNamesErrorVectorTime(ITraceView trc, IOneOfNMenuSoftKeyInfo data)
    {
      System.Resources.ResourceManager rm = this.ResourceMgr;
      string[] names = {
                           "Error Vector Time1",
                           "Slot Error Vector Time1",
                         };

      // These entries pair in order with the two error-vector names above.
      int[] helpContexts = {
                             25269, //"dem_motoTalkError_errorVectorTime_dataErrorVectorTime_Deprecated",
                             25280, //"dem_motoTalkError_slotErrorVectorTime_dataSlotErrorVectorTime"
                           };
      AddNames(names, helpContexts, data, rm);
    }

    private void AddDataNamesErrorSummary(ITraceView trc, IOneOfNMenuSoftKeyInfo data)
    {
      System.Resources.ResourceManager rm = this.ResourceMgr;
      string[] names = {
                           "Error Summary1",
                           "Slot Error Summary1"
                         };

      // These entries pair in order with the two summary names above.
      int[] helpContexts = {
                             25270, //"dem_motoTalkError_tableSummary_dataErrorSummary_Deprecated",
                             25281, //"dem_motoTalkError_slotTableSummary_dataSlotErrorSummary"
                           };
      AddNames(names, helpContexts, data, rm);
    }

    protected System.Resources.ResourceManager ResourceMgr
    {
      get
      {
        // Trace names are looked up in this panel type's own resource set.
        return new System.Resources.ResourceManager(typeof(TraceDetectorPanel));
      }
    }

  }

  internal class ViewDisplayPanel : Agilent.SA.UI.VSA.Common.ViewDisplayPanel
  {
    private IImmediateActionSoftKeyInfo _stdView;
    private IImmediateActionSoftKeyInfo _slotView;

    public ViewDisplayPanel(IDataDictionary data, object[] args) : base(data, args)
    {
    }

    protected override void InitializePanel()
    {
      // Base keys come first, and the two preset-view keys are appended after them.
      base.InitializePanel();
      System.Resources.ResourceManager rm = this.ResourceMgr;

      this.HelpContext = 25213;

      //---------------------------------------
      // Standard View
      _stdView = (IImmediateActionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_stdView);
      this._stdView.Name = "_stdView";
      this._stdView.ButtonStyle = ImmediateActionStyle.HardwareSettingNoArrow;
      // ButtonData carries the preset value that OnPresetViewClick casts back, so the two keys
      // share one handler.
      this._stdView.ButtonData = MotoTalkDemodPresetViewEnum.Std;
      this._stdView.Click += new EventHandler(this.OnPresetViewClick);
      this._stdView.LabelText1 = ResString(rm, "_stdView_LabelText1");
      this._stdView.LabelText2 = ResString(rm, "_stdView_LabelText2");
      this._stdView.HelpContext = 25216; //"dem_motoPresetView"
      this.Add(this._stdView);

      //---------------------------------------
      // Slot View
      _slotView = (IImmediateActionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_slotView);
      this._slotView.Name = "_slotView";
      this._slotView.ButtonStyle = ImmediateActionStyle.HardwareSettingNoArrow;
      this._slotView.ButtonData = MotoTalkDemodPresetViewEnum.Slot;
      // This key uses the same handler as the standard-view key; only its ButtonData differs.
      this._slotView.Click += new EventHandler(this.OnPresetViewClick);
      this._slotView.LabelText1 = ResString(rm, "_slotView_LabelText1");
      this._slotView.LabelText2 = ResString(rm, "_slotView_LabelText2");
      this._slotView.HelpContext = 25282; //"dem_motoPresetViewSlot"
      this.Add(this._slotView);
    }

    private System.Resources.ResourceManager ResourceMgr
    {
      get
      {
        return new System.Resources.ResourceManager(typeof(ViewDisplayPanel));
      }
    }

    private void OnPresetViewClick(object sender, EventArgs e)
    {
      // Set the view
      ImmediateActionButton button = sender as ImmediateActionButton;
      // The entry is a typed immediate action that takes the chosen preset as its argument.
      VsaImmediateActionEnum<MotoTalkDemodPresetViewEnum> data = _dataDictionary[NameStringDemodMotoTalk.PresetView] as VsaImmediateActionEnum<MotoTalkDemodPresetViewEnum>;
      // For example, clicking the slot-view key gives ButtonData Slot, and the action runs with
      // Slot.
      data.DoCallback((MotoTalkDemodPresetViewEnum)button.ButtonData);
    }
  }

}
