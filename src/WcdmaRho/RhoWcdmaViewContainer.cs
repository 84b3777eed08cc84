/*
 * Handles front-panel keys, view switching, window sizing and result redraws for the container. A
 * ViewSwitch change is queued onto the control. AddDisplays then creates any missing result
 * controls, and SwitchView builds or reactivates the layout, rewires TraceUpdateEvent and
 * RefreshEvent, and resizes the windows. DrawResults fires those events under the measurement's
 * SyncRoot only when the measurement or the container flag reports pending changes. Handlers for
 * Interpolation, Radio Device, Meas Offset and Pass/Fail update the x step, the code domain
 * layout, the offset lines and the measurement bar.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel.Design;

using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.WcdmaRho;
using Agilent.SA.Measurements.QpskEvm;
using Agilent.SA.Graph.GTC;
using Agilent.SA.Utils;
using Agilent.SA.Types;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;
using Xsa.Data;
using Xsa.Graph.GTC;
using Xsa.Presentation;
using Xsa.Types;

#endregion

namespace Agilent.SA.Measurements.WcdmaRho
{
  partial class RhoWcdmaViewContainer
  {
    #region Methods
    /// <summary>
    /// Marker hardkeys are passed to the MarkerHandler, which the constructor creates and Dispose
    /// sets to null.
    /// </summary>
    protected override void ProcessNextMarkerKey()
    {
      m_markerHandler.MarkerToKey();
    }

    protected override void ProcessMarkerFunctionKey()
    {
      m_markerHandler.MarkerFunctionKey();
    }

    protected override void ProcessMarkerKey()
    {
      m_markerHandler.MarkerHKeyPressed();
    }

    protected override void ProcessPeakSearchKey()
    {
      m_markerHandler.PeakSearchHKeyPressed();
    }

    /// <summary>
    /// Opens the same frequency panel that CreateSoftPanels registers as DefaultPanel.
    /// </summary>
    protected override void ProcessFrequencyKey()
    {
      PanelBase.SetContext(new SoftPanelActivationInfo(typeof(FreqPanelInfo), Measurement, true, false));
    }

    protected override void ProcessMeasSetupKey()
    {
      PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MeasSetupPanelInfo), m_data, Measurement as RhoWcdmaMeasurement, this));
    }

    /// <summary>
    /// After the base class moves focus, the x-scale panel is retargeted for the multi-graph IQ
    /// Error and Slot CDE/EVM views, and other views leave the panel as is. SetStatusForUpdate
    /// forces the next DrawResults to redraw, and WindowChanged is raised only after that flag is
    /// set.
    /// </summary>
    protected override void ProcessNextWindowKey()
    {
      base.ProcessNextWindowKey();
      IEnumParameter measTypeParam = m_data.SafeGet<IEnumParameter>("ViewSwitch");
      switch ((ViewSelect)measTypeParam.Value)
      {
        case ViewSelect.IQError:
          SwitchScaleContext();
          break;
        case ViewSelect.SlotCdeEvmView:
          SwitchScaleContext();
          break;
        case ViewSelect.Polar:
          break;
      }
      SetStatusForUpdate();
      if (WindowChanged != null)
        WindowChanged(this, EventArgs.Empty);
    }

    /// <summary>
    /// Zooming changes window sizes, so the update flag is set to make the next DrawResults redraw
    /// even without new data.
    /// </summary>
    protected override void ProcessZoomKey()
    {
      base.ProcessZoomKey();
      SetStatusForUpdate();
    }

    protected override void ProcessSpanKey()
    {
      SwitchXScaleContext();
    }

    protected override void ProcessAmplitudeKey()
    {
      PanelBase.SetContext(new SoftPanelActivationInfo(typeof(AmplitudeYScalePanels), new object[] { this }));
    }

    protected override void ProcessBWKey()
    {
      PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), SoftpanelResources.BandWidth, (int)CommonContextActions.Bandwidth));
    }

    protected override void ProcessTraceKey()
    {
      PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), SoftpanelResources.TraceDetector, (int)CommonContextActions.Traces));
    }

    protected override void ProcessViewDisplayKey()
    {
      //QpskEvm and measurements built off of QpskEvm have this contexts
      PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RhoViewDisplayPanelInfo), _dataDictionary, this));
    }

    protected override void ProcessTriggerKey()
    {
      PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), _dataDictionary, true, false, true));
    }

    protected override void ProcessSweepKey()
    {
      PanelBase.SetContext(new SoftPanelActivationInfo(typeof(PlainSweepControlPanelInfo), _dataDictionary, "m_isPausing",
                                                       (int)CommonContextActions.Pause, (int)CommonContextActions.Cont));
    }

    /// <summary>
    /// When the active function is the Scramble Code Hex parameter, digits go to hex entry. An
    /// already open HexInputPanelInfo takes the key; otherwise that panel is opened for the
    /// Scramble Code Hex and Scramble Code parameters. If no panel context exists, the key goes
    /// nowhere. Any other active function uses the base handling.
    /// </summary>
    protected override void ProcessNumericKeys(Keys keyData)
    {
      if (ActiveFunction != null && ActiveFunction.SelectedObject != null)
      {
        if (ActiveFunction.SelectedObject.Equals(m_data["Scramble Code Hex"]))
        {
          if (PanelBase.CurrentContextInfo != null)
          {
            HexInputPanelInfo hexInputPanelInfo = PanelBase.CurrentContextInfo as HexInputPanelInfo;
            if (hexInputPanelInfo != null)
            {
              hexInputPanelInfo.NumericKeyHandling(keyData);
            }
            else
            {
              PanelBase.SetContext(new SoftPanelActivationInfo(typeof(HexInputPanelInfo), _dataDictionary, this, "Scramble Code Hex", "Scramble Code", -1, 
                6));
            }
          }
        }
        else
          base.ProcessNumericKeys(keyData);
      }
      else
      {
        base.ProcessNumericKeys(keyData);
      }
    }

    /// <summary>
    /// Up and Down are swallowed while Scramble Code Hex is the active function, so they never
    /// reach base.ProcessKeys for that parameter; all other keys pass through.
    /// </summary>
    public override void ProcessKeys(Keys e)    // e - key data
    {
      // quick fix
      if (e == Keys.Down || e == Keys.Up)
      {
        if (ActiveFunction != null && ActiveFunction.SelectedObject != null)
        {
          if (ActiveFunction.SelectedObject.Equals(m_data["Scramble Code Hex"]))
          {
            return;
          }
        }
      }
      base.ProcessKeys(e);
    }
    #endregion

    #region Nested Delegates
    private delegate void VoidProcessDel();
    #endregion


    /// <summary>
    /// Runs from the constructor after InitializeDataObjects. The bar is added to Controls and
    /// assigned to MeasurementBar before UpdateAssociations and value-change monitoring are set up.
    /// Center Frequency becomes the first active function, and Dispose clears that selection before
    /// disposing the bar.
    /// </summary>
    private void InitializeMBandAF()
    {
      // Setup Measurement bar and its associations.
      m_measBar = new CommonMeasBar(m_ParentMeas, false, true, true);
      // Note that this method now sets the MeasBar and ViewContainer association that used to be
      // set in MeasurementBase.

      Controls.Add(m_measBar);
      MeasurementBar = m_measBar;

      // Update the various associations to registered components.
      UpdateAssociations();

      //monitor value changed events for common measurement bar
      m_measBar.InitializeValueChangedEvents(EventConnectionManager);

      ActiveFunction.SelectedObject = m_data.SafeGet<IParameter>("Center Frequency");
    }

    #region Methods
    /// <summary>
    /// Decides whether to show the x scale dialog, or the Code Span dialog
    /// </summary>
    private void SwitchScaleContext()
    {
      // Replaces only a panel that is already an x-scale panel, so Next Window does not pop up
      // x-scale when another panel is showing.
      if (PanelBase.CurrentContextInfo != null)
      {
        if (PanelBase.CurrentContextInfo is RhoXScalePanelInfo)
        {
          SwitchXScaleContext();
        }
      }
    }

    /// <summary>
    /// Picks the panel from the view name and the focused window. In IQ Error, each graph type gets
    /// its own X scale parameter names; EvmResultControl, for example, uses XScaleDivEvm,
    /// XScaleRefEvm, XScaleRefPosEvm and XScaleAutoEvm. In either code domain view, the bar graph
    /// gets the code span panel bound to the start, stop and expand parameters. Every other window
    /// or view gets a blank X Scale panel.
    /// </summary>
    private void SwitchXScaleContext()
    {
      IResultControl resultControl = CurrentView.CurrentWindow;
      if (CurrentView.ViewName == NameStringsView.IQErrorView)
      {
        if (resultControl is EvmResultControl)
        {
          PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RhoXScalePanelInfo), "XScaleDivEvm", "XScaleRefEvm", "XScaleRefPosEvm", "XScaleAutoEvm"));
        }
        else if (resultControl is MagErrorResultControl)
        {
          PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RhoXScalePanelInfo), "XScaleDivMag", "XScaleRefMag", "XScaleRefPosMag", "XScaleAutoMag"));
        }
        else if (resultControl is PhaseErrorResultControl)
        {
          PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RhoXScalePanelInfo), "XScaleDivPhase", "XScaleRefPhase", "XScaleRefPosPhase", "XScaleAutoPhase"));
        }
        else
        {
          PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), SoftpanelResources.XScale, (int)CommonContextActions.Scale));
        }
      }
      else if (CurrentView.ViewName == NameStringsView.CodeDomainPowerView ||
        CurrentView.ViewName == NameStringsView.CodeDomainPowerUplinkView)
      {
        if (resultControl is CodeDomainBarGraph || resultControl is CodeDomainBarGraphIqPhase)
        {
          PanelBase.SetContext(new SoftPanelActivationInfo(typeof(CodeSpanPanelInfo), _dataDictionary,
            new int[] { (int)CommonContextActions.Scale, (int)Xsa.Types.CommonContextActions.CodeSpanMin, (int)Xsa.Types.CommonContextActions.CodeSpanMax, (int)Xsa.Types.CommonContextActions.CodeSpanExpand },
            "Code Span Start Code Number", "Code Span Stop Code Number", "Code Domain Expand"));
        }
        else
        {
          PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), SoftpanelResources.XScale, (int)CommonContextActions.Scale));
        }
      }
      else
      {
         PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), SoftpanelResources.XScale, (int)CommonContextActions.Scale));
      }

    }



    /// <summary>
    /// Runs from the ViewSwitch change notification; the rebuild is queued through
    /// ControlsHelper.SafeBeginInvoke instead of running inside the notifying call.
    /// </summary>
    private void ViewSwitch_ValueChanged(object sender, EventArgs e)
    {
      MethodInvoker setVisibleDelegate = new MethodInvoker(() =>
      { SetActiveViewContext(); });
      ControlsHelper.SafeBeginInvoke(this, setVisibleDelegate);
    }

    /// <summary>
    /// AddDisplays must run before SwitchView, because SwitchView puts the controls AddDisplays
    /// creates into a new layout.
    /// </summary>
    private void SetActiveViewContext()
    {
      ViewSelect measType = (ViewSelect)m_ViewSwitch.Value;
      AddDisplays(measType);
      SwitchView(measType);
    }

    /// <summary>
    /// Each view's layout is built once, keyed by its NameStringsView name; later selections only
    /// reactivate it, and the marker graph is initialized only at that first build. CDP maps to one
    /// of two layouts depending on IsBase, so switching the radio device adds a second layout
    /// rather than replacing the first.
    /// </summary>
    private void SwitchView(ViewSelect view)
    {
      List<Control> resultList = new List<Control>();
      switch (view)
      {
        case ViewSelect.Polar:     // Polar View layout
          if (!FindLayout(NameStringsView.PolarView))
          {
            resultList.Add(PolarResultMetrics);
            resultList.Add(PolarResultControl);
            AddLayout(NameStringsView.PolarView, LayoutType.ThreeByOne, resultList);
            m_markerHandler.InitializeGraph(ViewSelect.Polar);
          }
          ActiveLayout(NameStringsView.PolarView, 2);
          break;

        case ViewSelect.IQError:     // IQ error layout 
          if (!FindLayout(NameStringsView.IQErrorView))
          {
            resultList.Add(EvmResultControl);
            resultList.Add(MagErrorResultControl);
            resultList.Add(PhaseErrorResultControl);
            AddLayout(NameStringsView.IQErrorView, LayoutType.OneByThreeRightTwo, resultList);
            m_markerHandler.InitializeGraph(ViewSelect.IQError);
          }
          ActiveLayout(NameStringsView.IQErrorView);
          break;

        case ViewSelect.CDP:       // Code Domain Results
          // base or portable type is known so only display the downlinked specific
          // prebuilt result window classes
          // uplink is relies on portable being chosen
          // base station control is thisCodeDomainBarGraph
          if (IsBase())
          {
            if (!FindLayout(NameStringsView.CodeDomainPowerView))
            {
              resultList.Add(CodeDomainBarGraph);
              resultList.Add(ActiveChannelResultControl);
              AddLayout(NameStringsView.CodeDomainPowerView, LayoutType.TwoByOne, resultList);
              m_markerHandler.InitializeGraph(ViewSelect.CDP);
            }
            ActiveLayout(NameStringsView.CodeDomainPowerView);
          }
          else // portable model selected so uplink is displayed
          {
            if (!FindLayout(NameStringsView.CodeDomainPowerUplinkView))
            {
              resultList.Add(CdpBarGraphUplink);
              resultList.Add(ActiveChannelResultControlUplink);
              AddLayout(NameStringsView.CodeDomainPowerUplinkView, LayoutType.TwoByOne, resultList);
              m_markerHandler.InitializeGraph(ViewSelect.CDP);
            }
            ActiveLayout(NameStringsView.CodeDomainPowerUplinkView);
          }
          break;

        case ViewSelect.ResultMetrics:
          if (!FindLayout(NameStringsView.ResultMetricsView))
          {
            resultList.Add(ResultMetricsControl);
            AddLayout(NameStringsView.ResultMetricsView, LayoutType.OneByOne, resultList);
          }
          ActiveLayout(NameStringsView.ResultMetricsView);
          break;

        case ViewSelect.CaptureTime:
          if (!FindLayout(NameStringsView.CaptureTimeSummaryView))
          {
            resultList.Add(SummaryResultControl);
            AddLayout(NameStringsView.CaptureTimeSummaryView, LayoutType.OneByOne, resultList);
          }
          ActiveLayout(NameStringsView.CaptureTimeSummaryView);
          break;

        case ViewSelect.SlotCdeEvmView:     // Slot EVM/CDE

          if (!FindLayout(NameStringsView.SlotCdeEvmView))
          {
            resultList.Add(SlotEvmResultControl);
            resultList.Add(SlotCdeResultControl);
            resultList.Add(SlotFreqResultControl);

            AddLayout(NameStringsView.SlotCdeEvmView, LayoutType.OneByThreeRightTwo, resultList);
            m_markerHandler.InitializeGraph(ViewSelect.SlotCdeEvmView);
          }
          ActiveLayout(NameStringsView.SlotCdeEvmView);
          break;
      }

      // The update flag makes the next DrawResults redraw. The event wiring, which switches on
      // CurrentView.ViewName, is redone only after the layout is activated, and then the windows
      // are resized.
      SetStatusForUpdate();
      ConnectUpdateAndRefreshEventsDependingOnView();
      SetSize();
    }

    /// <summary>
    /// 8 with Interpolation on, 1 with it off; SetXDelta keeps this and X Delta in step.
    /// </summary>
    private int PointsPerChip = 1;

    public event EventHandler XDeltaChanged;

    /// <summary>
    /// Sizes come from the view client area. With 1000 x 600: w1_1 = 260, h1_1 = 300, w2_1 = 348
    /// (from the height) and h2_1 = 200. Polar gives the metrics 260 x 600 and the graph 740 x 600.
    /// IQ Error and Slot CDE/EVM give 260 x 200 twice, and the last window takes the remaining 600
    /// - 400 = 200. Base CDP splits 1000 x 300 and 1000 x 300; uplink gives 1000 x 348 and 1000 x
    /// 252.
    /// </summary>
    protected override void SetSize()
    {
      int width = ViewClientSize.Width;
      int height = ViewClientSize.Height;

      int w1_1 = (int)(width * 0.26);
      int h1_1 = height / 2;
      int w2_1 = (int)(height * 0.58);
      int h2_1 = height / 3;
      // Controls not yet created are skipped, since a view's controls exist only after AddDisplays
      // has run for it.
      switch ((ViewSelect)m_ViewSwitch.Value)
      {
        case ViewSelect.Polar: //Polar 1-up
          if (PolarResultMetrics != null)
          {
            PolarResultMetrics.DesiredSize = new Size(w1_1, height);
          }
          if (PolarResultControl != null)
          {
            PolarResultControl.DesiredSize = new Size(width - w1_1, height);
          }
          break;

        case ViewSelect.IQError:
          if (EvmResultControl != null)
          {
            EvmResultControl.DesiredSize = new Size(w1_1, h2_1);
          }
          if (MagErrorResultControl != null)
          {
            MagErrorResultControl.DesiredSize = new Size(w1_1, h2_1);
          }
          if (PhaseErrorResultControl != null)
          {
            PhaseErrorResultControl.DesiredSize = new Size(w1_1, height - h2_1 * 2);
          }
          break;
        case ViewSelect.CDP:
          if (IsBase())
          {
            if (CodeDomainBarGraph != null)
            {
              CodeDomainBarGraph.DesiredSize = new Size(width, h1_1);
            }
            if (ActiveChannelResultControl != null)
            {
              ActiveChannelResultControl.DesiredSize = new Size(width, height - h1_1);
            }
          }
          else
          {
            if (CdpBarGraphUplink != null)
            {
              CdpBarGraphUplink.DesiredSize = new Size(width, w2_1);
            }
            if (ActiveChannelResultControlUplink != null)
            {
              ActiveChannelResultControlUplink.DesiredSize = new Size(width, height - w2_1);
            }
          }
          break;
        case ViewSelect.ResultMetrics:
          if (ResultMetricsControl != null)
          {
            ResultMetricsControl.DesiredSize = new Size(width, height);
          }
          break;
        case ViewSelect.CaptureTime:
          if (SummaryResultControl != null)
          {
            SummaryResultControl.DesiredSize = new Size(width, height);
          }
          break;
        case ViewSelect.SlotCdeEvmView:
          if (SlotEvmResultControl != null)
          {
            SlotEvmResultControl.DesiredSize = new Size(w1_1, h2_1);
          }
          if (SlotCdeResultControl != null)
          {
            SlotCdeResultControl.DesiredSize = new Size(w1_1, h2_1);
          }
          if (SlotFreqResultControl != null)
          {
            SlotFreqResultControl.DesiredSize = new Size(w1_1, height - h2_1 * 2);
          }
          break;
      }
      SizeLayout();
    }


    #region Event Handlers
    private void Interpolation_ValueChanged(object sender, EventArgs e)
    {
      ControlsHelper.SafeBeginInvoke(this, SetXDelta);
    }

    /// <summary>
    /// Interpolation on sets PointsPerChip to 8 and X Delta to 1/8 = 0.125; off sets both to 1.
    /// XDeltaChanged then carries the new X Delta value.
    /// </summary>
    private void SetXDelta()
    {
      IDoubleParameter xDelta = m_data.SafeGet<IDoubleParameter>("X Delta");
      if (m_data.SafeGet<IBooleanParameter>("Interpolation").Value)
      {
        PointsPerChip = 8;
        xDelta.Value = (double)1 / PointsPerChip;
      }
      else
      {
        PointsPerChip = 1;
        xDelta.Value = 1;
      }
      if (XDeltaChanged != null)
      {
        XDeltaChanged(this, new XDeltaChangedEventArgs(xDelta.Value));
      }
    }
    #endregion

    /// <summary>
    /// Both flags are read before the test, so the container flag is cleared on every call. A
    /// redraw happens when the measurement reports an update or a view, window or zoom change set
    /// the container flag. Holding SyncRoot keeps this from overlapping other code that locks the
    /// same object.
    /// </summary>
    protected override void DrawResults()
    {
      lock (m_ParentMeas.SyncRoot)
      {                           
        bool updated = m_ParentMeas.GetStatusForUpdate();
        bool statusForUpdate = GetStatusForUpdate();
        if (!updated && !statusForUpdate)
          return;

        // new event method when switching the views
        TraceUpdateAndRefreshOnView();
      }
    }

/// <summary>
    /// Method to perform the object refreshs
    /// </summary>
    public void DrawResults_IQErrorView()
    {
        // Updates and redraws the three IQ Error graphs directly, without the events; all three
        // controls must already exist, as none is tested for null.
        this.MagErrorResultControl.OnResultsUpdated();
        this.MagErrorResultControl.OnRefresh(this, new RefreshEventArgs("TraceResults"));
        this.PhaseErrorResultControl.OnResultsUpdated();
        this.PhaseErrorResultControl.OnRefresh(this, new RefreshEventArgs("TraceResults"));
        this.EvmResultControl.OnResultsUpdated();
        this.EvmResultControl.OnRefresh(this, new RefreshEventArgs("TraceResults"));
       
    }

    /// <summary>
    /// Method to perform the object refreshs
    /// </summary>
    public void DrawResults_SlotCdeView()
    {
      // Slot CDE/EVM counterpart of the direct update, with the same need for all three controls
      // to exist.
      this.SlotCdeResultControl.OnResultsUpdated();
      this.SlotCdeResultControl.OnRefresh(this, new RefreshEventArgs("TraceResults"));
      this.SlotEvmResultControl.OnResultsUpdated();
      this.SlotEvmResultControl.OnRefresh(this, new RefreshEventArgs("TraceResults"));
      this.SlotFreqResultControl.OnResultsUpdated();
      this.SlotFreqResultControl.OnRefresh(this, new RefreshEventArgs("TraceResults"));

    }

    public void DrawResults_SummaryView()
    {
        this.SummaryResultControl.OnResultsUpdated();

    }

    public void DrawResults_ResultMetricsView()
    {
        this.ResultMetricsControl.OnResultsUpdated();

    }

    public void DrawResults_CdpViewDownlink()
    {
      this.CodeDomainBarGraph.OnTraceDataUpdate(this, EventArgs.Empty);
      this.CodeDomainBarGraph.OnRefresh(this, new RefreshEventArgs("TraceResults"));

      ActiveChannelResultControl.OnResultsUpdated();
    }

    public void DrawResults_CdpViewUplink()
    {
      this.CdpBarGraphUplink.OnTraceDataUpdate(this, EventArgs.Empty);
      this.CdpBarGraphUplink.OnRefresh(this, new RefreshEventArgs("TraceResults"));
      ActiveChannelResultControlUplink.OnResultsUpdated();
    }

    /// <summary>
    /// The radio device decides between downlink and uplink CDP, so the view is rebuilt only while
    /// CDP is shown; otherwise the next switch to CDP picks the right layout. An open Meas Setup
    /// panel is reopened so it reflects the new device.
    /// </summary>
    private void RadioDevice_ValueChanged(object sender, EventArgs e)
    {
      MethodInvoker setVisibleDelegate = new MethodInvoker(() =>
      {
        if ((ViewSelect)m_ViewSwitch.Value == ViewSelect.CDP)
        {
          AddDisplays(ViewSelect.CDP);
          SwitchView(ViewSelect.CDP);
        }
        // call the SetContext to have the panel with the new context
        if (PanelBase.CurrentContextInfo is MeasSetupPanelInfo)
        {
          PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MeasSetupPanelInfo), m_data, Measurement as RhoWcdmaMeasurement, this));
        }
      });
      ControlsHelper.SafeBeginInvoke(this, setVisibleDelegate);
    }

    /// <summary>
    /// Skipped until the window handle exists, since the update is queued onto the control.
    /// </summary>
    private void measOffset_ValueChanged(object sender, EventArgs e)
    {
      // don't change pos, if handle is not yet realized
      if (IsHandleCreated)
      {
        ControlsHelper.SafeBeginInvoke(this, () => UpdateLine((sender as IIntParameter).Value));
      }
    }

    /// <summary>
    /// Moves the offset line on all three IQ Error graphs once they exist. The offset is scaled by
    /// 2560, as in AddDisplays, so offset 3 gives X = 7680.
    /// </summary>
    private void UpdateLine(int measOffset)
    {
      if (MagErrorResultControl != null && PhaseErrorResultControl != null && EvmResultControl != null)
      {
        int measOffsetVal = measOffset * 2560;
        EvmResultControl.EvmTimeDomainGraph.DrawLine.X = measOffsetVal;
        MagErrorResultControl.EvmTimeDomainGraph.DrawLine.X = measOffsetVal;
        PhaseErrorResultControl.EvmTimeDomainGraph.DrawLine.X = measOffsetVal;
        this.Refresh();
      }
    }

    private void measOffset_ValueChangedForSlotCdeView(object sender, EventArgs e)
    {
      // don't change pos, if handle is not yet realized
      if (IsHandleCreated)
      {
        ControlsHelper.SafeBeginInvoke(this, () => UpdateLine_SlotCdeView((sender as IIntParameter).Value));
      }
    }

    /// <summary>
    /// The slot graphs take the offset unscaled, with a line width of 1, so offset 3 gives X = 3.
    /// </summary>
    private void UpdateLine_SlotCdeView(int measOffset)
    {
      if (SlotEvmResultControl != null && SlotFreqResultControl != null && SlotCdeResultControl != null)
      {
        int measOffsetVal = measOffset;
        SlotEvmResultControl.RhoSlotDomainGraph.DrawLine.X = measOffsetVal;
        SlotFreqResultControl.RhoSlotDomainGraph.DrawLine.X = measOffsetVal;
        SlotCdeResultControl.RhoSlotDomainGraph.DrawLine.X = measOffsetVal;
        this.Refresh();
      }
    }

    private void PassFail_ValueChanged(object sender, EventArgs e)
    {
      ControlsHelper.SafeBeginInvoke(this, UpdatePassFailOnMeasbar);
    }

    /// <summary>
    /// A true Pass/Fail value shows FAIL in bar cell AB and false shows PASS. This runs once at
    /// construction and again on each change.
    /// </summary>
    private void UpdatePassFailOnMeasbar()
    {
      if (m_passFail.Value)
      {
        m_measBar.CellAB = "FAIL";
      }
      else
      {
        m_measBar.CellAB = "PASS";
      }
    }

    #endregion

    /// <summary>
    /// Becoming visible prepares only the code domain controls, while hiding releases resources for
    /// every result control that exists.
    /// </summary>
    protected override void OnVisibleChanged(EventArgs e)
    {
      base.OnVisibleChanged(e);
      if (Visible)
      {
        PrepareResources();
      }
      else
      {
        ReleaseResources();
      }
    }
    private void ReleaseResources()
    {
      if (PolarResultControl != null)
        PolarResultControl.ReleaseResources();
      if (MagErrorResultControl != null)
        MagErrorResultControl.ReleaseResources();
      if (EvmResultControl != null)
        EvmResultControl.ReleaseResources();
      if (PhaseErrorResultControl != null)
        PhaseErrorResultControl.ReleaseResources();
      if (CodeDomainBarGraph != null)
        CodeDomainBarGraph.ReleaseResources();
      if (ActiveChannelResultControl != null)
        ActiveChannelResultControl.ReleaseResources();
      if (CdpBarGraphUplink != null)
        CdpBarGraphUplink.ReleaseResources();
      if (ActiveChannelResultControlUplink != null)
        ActiveChannelResultControlUplink.ReleaseResources();
      if (SlotEvmResultControl != null)
      {
        SlotEvmResultControl.ReleaseResources();
        SlotFreqResultControl.ReleaseResources();
        SlotCdeResultControl.ReleaseResources();
      }
      if (SlotFreqResultControl != null)
        SlotFreqResultControl.ReleaseResources();
      if (SlotCdeResultControl != null)
        SlotCdeResultControl.ReleaseResources();
    }

    private void PrepareResources()
    {
      if (CodeDomainBarGraph != null)
        CodeDomainBarGraph.PrepareResources();
      if (ActiveChannelResultControl != null)
        ActiveChannelResultControl.PrepareResources();
      if (CdpBarGraphUplink != null)
        CdpBarGraphUplink.PrepareResources();
      if (ActiveChannelResultControlUplink != null)
        ActiveChannelResultControlUplink.PrepareResources();
    }
    #region - Utility to show warning when some values were overridden during measurement -
    /// <summary>
    /// The volatile flag is read and cleared by GetStatusForUpdate, so each call here forces at
    /// most one extra DrawResults redraw.
    /// </summary>
    public void SetStatusForUpdate()
    {
      m_statusForUpdate = true;
    }
    public bool GetStatusForUpdate()
    {
      bool temp = m_statusForUpdate;
      m_statusForUpdate = false;
      return temp;
    }

    #endregion
  }
}
