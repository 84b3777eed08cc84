/*
 * Hosts the MotoTalk demodulation display and keeps its trace layout in step with presets and
 * measurement switches. The constructor hooks application, preset and soft-panel events, and the
 * handlers share two flags. Presetting sets _presetting, which makes any preset-view request do
 * nothing. Presetted clears that flag and sets _needsInit; if this measurement is current, it then
 * runs the swap handler, which restores the Quad_BLR default layout once. A preset-view action
 * fills the first three traces with a fixed set of results and sets the rest to No Data. Panel
 * creation is also watched, so the Max averaging choice can be hidden.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Measurements.VSA;
using Agilent.SA.Measurements.Iden.SoftPanels;
using Agilent.SA.Measurements.VSA.Display;
using Agilent.SA.Serialize;
using Keysight.SA.Data;
using Agilent.SA.Utils;
using Agilent.SA.SAL.Base;
using Agilent.SA.Instrument.Shared;

namespace Agilent.SA.Measurements.MotoTalk {
  [DesignerCategory("")]
  public class DemodMotoTalkMeasViewContainer : VsaMeasViewContainer
  {
    /// <summary>
    /// These are the trace data names written into the per-trace DataName parameters; NO_DATA is
    /// written into every trace slot a preset view does not use.
    /// </summary>
    private const string ERROR_VECTOR_TIME = "Error Vector Time1";
    private const string SLOT_ERROR_VECTOR_TIME = "Slot Error Vector Time1";
    private const string ERROR_SUMMARY = "Error Summary1";
    private const string SLOT_ERROR_SUMMARY = "Slot Error Summary1";
    private const string MAIN_TIME = "Main Time1";
    private const string NO_DATA = "No Data";

    private System.ComponentModel.Container components;

    /// <summary>
    /// This flag is true only between the Presetting and Presetted events, and while it is set,
    /// both preset-view methods return at once.
    /// </summary>
    private bool _presetting = false;
    /// <summary>
    /// This flag starts true and is set true again after each preset. It is cleared once the
    /// default layout is reset or a preset view is applied, so a later swap does not reset the
    /// layout again.
    /// </summary>
    private bool _needsInit = true;

    #region Constructor and Dispose methods

    public DemodMotoTalkMeasViewContainer(IMeasurement theMeas, IApplicationView parentView)
      : base(theMeas, parentView)
    {
      InitializeComponent();

      // Set the default soft panel context
      DefaultPanel = new SoftPanelActivationInfo(typeof(MeasSetupPanel));

      theMeas.ParentApplication.MeasurementSwappedEvent += new EventHandler(OnMeasurementSwapped);     // Whenever the active measurement is changed

      ((ISaveRecallable)DataDictionary).Presetting += new EventHandler(OnPresetting);
      ((ISaveRecallable)DataDictionary).Presetted += new EventHandler(OnPresetted);

      // The preset-view parameter is an immediate action, and its OnAction passes the chosen view
      // to OnPresetView.
      var presetView = DataDictionary[NameStringDemodMotoTalk.PresetView] as VsaImmediateActionEnum<MotoTalkDemodPresetViewEnum>;
      presetView.OnAction += OnPresetView;

      // Every created panel info reaches PanelBase_PanelInfoCreated, which filters soft keys from
      // one-of-N menus.
      PanelBase.PanelInfoCreated += PanelBase_PanelInfoCreated;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
          components.Dispose();
      }
      base.Dispose(disposing);
    }

    #endregion

    #region Component Designer generated code
    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.SuspendLayout();
      // 
      // DemodMotoTalkMeasViewContainer
      // 
      this.Name = "DemodMotoTalkMeasViewContainer";
      this.Size = new System.Drawing.Size(856, 528);
      this.ResumeLayout(false);
    }

    #endregion

    #region Measurement Bar

    protected override VsaMeasBar CreateMeasurementBar()
    {
      return new IdenMeasBar(EventConnectionManager, true, false, false);
    }
    #endregion

    #region Private members

    // Preset the display for IDEN Standard View
    //
    private void PresetViewStandard()
    {
      var meas = Measurement as VsaMeasurementBase;

      // If a preset is in progress, a view request made during it changes no trace or layout
      // settings.
      if (_presetting)
        return;

      // The trace count bounds both the x-scale loop and the No Data loop, so every trace is
      // touched.
      var numTraces = (int)DataDictionary[NameStringTrace.NumTraces];
      var displayLayout = DataDictionary[NameStringMeas.DisplayLayout] as IEnumParameter;

      var i = 0;

      // Clearing this before any settings change means a later swap into this measurement will not
      // reset the layout on top of this view.
      _needsInit = false;

      // set Xscale for all traces
      for (var traceNum = 1; traceNum <= numTraces; traceNum++)
        XScaleTrace(traceNum, true);

      displayLayout.Value = DisplayLayoutType.Quad_BLR;

      // Setup trace dispositions for this view
      var dataKey = TraceStateFactory.KeyTrc(NameStringTrace.DataName, ++i);
      var traceState = DataDictionary[dataKey] as IStringParameter;
      traceState.Value = ERROR_VECTOR_TIME;

      dataKey = TraceStateFactory.KeyTrc(NameStringTrace.DataName, ++i);
      traceState = DataDictionary[dataKey] as IStringParameter;
      traceState.Value = ERROR_SUMMARY;

      dataKey = TraceStateFactory.KeyTrc(NameStringTrace.DataName, ++i);
      traceState = DataDictionary[dataKey] as IStringParameter;
      traceState.Value = SLOT_ERROR_SUMMARY;


      // no data on the rest
      for (var traceNum = i+1; traceNum <= numTraces; traceNum++)
      {
        dataKey = TraceStateFactory.KeyTrc(NameStringTrace.DataName, traceNum);
        traceState = DataDictionary[dataKey] as IStringParameter;
        traceState.Value = NO_DATA;
      }

      // Set active trace to 1
      var activeTrackNo = DataDictionary[NameStringTraces.ActiveTrace] as IIntParameter;
      activeTrackNo.Value = 1;
    }

    // Preset the display for IDEN Slot View
    //
    private void PresetViewSlot()
    {
      var meas = Measurement as VsaMeasurementBase;

      if (_presetting)
        return;

      var numTraces = (int)DataDictionary[NameStringTrace.NumTraces];
      var displayLayout = DataDictionary[NameStringMeas.DisplayLayout] as IEnumParameter;

      var i = 0;

      _needsInit = false;

      // set Xscale for all traces
      for (var traceNum = 1; traceNum <= numTraces; traceNum++)
        XScaleTrace(traceNum, true);

      displayLayout.Value = DisplayLayoutType.Quad_BLR;

      // Setup trace dispositions for this view
      var dataKey = TraceStateFactory.KeyTrc(NameStringTrace.DataName, ++i);
      var traceState = DataDictionary[dataKey] as IStringParameter;
      // The slot view differs from the standard view only in traces 1 and 2, which show slot error
      // vector time and main time; trace 3 still shows the slot error summary.
      traceState.Value = SLOT_ERROR_VECTOR_TIME;

      dataKey = TraceStateFactory.KeyTrc(NameStringTrace.DataName, ++i);
      traceState = DataDictionary[dataKey] as IStringParameter;
      traceState.Value = MAIN_TIME;

      dataKey = TraceStateFactory.KeyTrc(NameStringTrace.DataName, ++i);
      traceState = DataDictionary[dataKey] as IStringParameter;
      traceState.Value = SLOT_ERROR_SUMMARY;

      // no data on the rest
      for (var traceNum = i+1; traceNum <= numTraces; traceNum++)
      {
        dataKey = TraceStateFactory.KeyTrc(NameStringTrace.DataName, traceNum);
        traceState = DataDictionary[dataKey] as IStringParameter;
        traceState.Value = NO_DATA;
      }

      // Set active trace to 1
      var activeTrackNo = DataDictionary[NameStringTraces.ActiveTrace] as IIntParameter;
      activeTrackNo.Value = 1;
    }
    #endregion

    #region Process key handlers

    protected override void ProcessMeasSetupKey()
    {
      PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MeasSetupPanel)));
    }

    protected override void ProcessViewDisplayKey()
    {
      // The view/display panel is given this container as its argument.
      PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ViewDisplayPanel), new object[] { this }));
    }

    protected override void ProcessTraceKey()
    {
      PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TraceDetectorPanel)));
    }

    #endregion

    #region Toolbar and measurement-specific controls

    enum DisplayRegion {TurnOn, TurnOff}

    #endregion

    #region Immediate action and event handling

    private void OnPresetView(MotoTalkDemodPresetViewEnum viewName)
    {
      // The work goes to ControlsHelper.SafeBeginInvoke with this control. Any view value other
      // than Standard or Slot does nothing.
      ControlsHelper.SafeBeginInvoke(this, () => 
      {
        switch (viewName)
        {
          case MotoTalkDemodPresetViewEnum.Standard:    PresetViewStandard(); break;
          case MotoTalkDemodPresetViewEnum.Slot:        PresetViewSlot(); break;
        }
      });
    }

    private void ResetDefaultLayout()
    {
      var displayLayout = DataDictionary[NameStringMeas.DisplayLayout] as IEnumParameter;
      // DefaultValue is set as well as Value, so a later reset of this parameter to its default
      // also lands on Quad_BLR.
      displayLayout.DefaultValue = DisplayLayoutType.Quad_BLR;
      displayLayout.Value = displayLayout.DefaultValue;
    }

    private void OnMeasurementSwapped(object sender, EventArgs e)
    {
      // The sender is taken to be the application; OnPresetted passes ParentApplication so it can
      // reuse this path.
      var app = sender as ApplicationBase;
      var currMeas = app.CurrentMeasurement as MeasurementBase;

      // The layout is reset only when an init is pending and the newly current measurement is this
      // one.
      if (_needsInit && (currMeas == Measurement))
      {
        ResetDefaultLayout();
        _needsInit = false;
      }
    }
    #endregion

    #region Device State Management

    private void OnPresetting(object sender, EventArgs e)
    {
      _presetting = true;
    }

    private void OnPresetted(object sender, EventArgs e)
    {
      var currMeasurement = Measurement.ParentApplication.CurrentMeasurement;
      _presetting = false;
      _needsInit = true;
      // If this measurement is already current, no swap event follows the preset, so the swap
      // handler is called directly to apply the pending layout reset.
      if (currMeasurement == Measurement)
        OnMeasurementSwapped(currMeasurement.ParentApplication, null);
    }

    void PanelBase_PanelInfoCreated(object sender, PanelInfoCreatedEventArgs ea)
    {
      var info = ea.SoftPanelInfo;
      // The exact-type comparison means only OneOfNMenuPanelInfo itself is filtered, not types
      // derived from it.
      if (info.GetType().Equals(typeof (OneOfNMenuPanelInfo)))
      {
        foreach (var item in info.InfoList)
        {
          if (item is IOneOfNSelectionSoftKeyInfo)
          {
            var onofn = item as IOneOfNSelectionSoftKeyInfo;
            // Only the soft key whose button data is AvgType.Max is hidden; every other entry in
            // the menu is left as it is.
            if (onofn.ButtonData is AvgType && (AvgType)onofn.ButtonData == AvgType.Max)
            {
              // Since this is IDEN, Peak/Max avg type does not make sense over numlimit average type.
              // Remove it instead of disabling, so the label text does not shift.
              //
              ((ISoftKeyInfo)onofn).Visible = false;
            }
          }
        }
      }

    }

	  #endregion
  }
}
