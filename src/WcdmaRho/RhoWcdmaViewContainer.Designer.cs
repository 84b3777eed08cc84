#region Using directives

using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.ComponentModel.Design;
using System.Collections.ObjectModel;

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
using Xsa.Presentation.Charting;
using Xsa.Presentation.Charting.DrawEngine;

#endregion

namespace Agilent.SA.Measurements.WcdmaRho
{
  [DesignerCategory(@"")]
  public partial class RhoWcdmaViewContainer : MeasurementViewContainer, QpskEvm.IEvmViewContainer
  {
    #region - Public Properties -
    private RhoWcdmaMeasurement m_ParentMeas;

    public RhoWcdmaMeasurement ParentMeas
    {
      get
      {
        return m_ParentMeas;
      }
    }
     
    private IDataDictionary m_data;
    private CommonMeasBar m_measBar;
    private MarkerHandler m_markerHandler;
    private volatile bool m_statusForUpdate; // to show warning message when values override during measurement running
    #endregion

    private IEnumParameter m_ViewSwitch;
    private IBooleanParameter m_passFail;

    // Required designer variable.
    private System.ComponentModel.IContainer components = null;

    private RhoWcdmaPolarResultControl m_PolarResultControl;
    private RhoWcdmaResultMetricsDigest m_PolarResultMetrics;
    private MagErrorResultControl m_MagErrorResultControl;
    private PhaseErrorResultControl m_PhaseErrorResultControl;
    private EvmResultControl m_EvmResultControl;
    private SlotEvmResultControl m_SlotEvmResultControl;
    private SlotFreqResultControl m_SlotFreqResultControl;
    private SlotCdeResultControl m_SlotCdeResultControl;
    private SummaryResultControl m_SummaryResultControl;
    private ResultMetricsControl m_ResultMetricsControl;
    private CodeDomainBarGraph m_CodeDomainBarGraph;
    private ActiveChannelResultControlDL m_ActiveChannelResultControl;
    private CodeDomainBarGraphIqPhase m_CodeDomainBarGraphUplink;
    private ActiveChannelResultControlUL m_ActiveChannelResultControlUplink;
    private QpskEvm.IEvmMeasurement m_ParentMeasPolarView;
    private QpskEvm.IEvmViewContainer m_ParentDisplay;
    private QpskEvm.IEvmMeasurement m_ParentMeasIQErrorView;

    private QpskEvm.IEvmMeasurement m_ParentMeasSlotCdeView;

    [DesignerCategory(@"")]
    public class NameStringsView
    {
      public const string PolarView = "Polar View";
      public const string IQErrorView = "I/Q Error";
      public const string CodeDomainPowerView = "Code Domain Power";
      public const string CodeDomainPowerUplinkView = "Code Domain Power Uplink";
      public const string ResultMetricsView = "Result Metrics";
      public const string CaptureTimeSummaryView = "Capture Time Summary";
      public const string SlotCdeEvmView = "Slot CDE/EVM";
    }
    #region - Constructor -
    public RhoWcdmaViewContainer()
    {
      // Add the "Designed" code.
      InitializeComponent();
    }

    public RhoWcdmaViewContainer(IMeasurement theMeas, IApplicationView parentView)
      : base(theMeas, parentView)
    {
      m_ParentMeas = (RhoWcdmaMeasurement)theMeas;
      m_data = m_ParentMeas.DataDictionary;

      // Add the "Designed" code.
      InitializeComponent();
      InitializeDataObjects();
      InitializeMBandAF();
      CreateSoftPanels();
      m_markerHandler = new MarkerHandler(m_data, this, m_ParentMeas);

      // set splitter layout
      UseSplitterLayout();

      AddDisplays((ViewSelect)m_ViewSwitch.Value);
      SwitchView((ViewSelect)m_ViewSwitch.Value);

      TerminationProvider = new SOAppsTerminationProvider(m_data);

      InitializeDisplayContext();
      IIntParameter intP = (IIntParameter)m_ParentMeas.DataDictionary[@"Meas Offset"];
      EventConnectionManager.Add(intP, measOffset_ValueChanged);
      EventConnectionManager.Add(intP, measOffset_ValueChangedForSlotCdeView);
      m_ParentMeas.ParentApplication.Presetted += new EventHandler(OnPresetted);

    }
    #endregion
    #region - Overrides -
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing )
    {
      if( disposing )
      {
        if (m_markerHandler != null)
        {
          m_markerHandler.UnInitializeEvents();
          m_markerHandler = null;
        }
        if(components != null)
        {
          components.Dispose();
        }
        if (m_measBar != null)
        {
          // make sure the active function won't reference to any parameter before
          // measurement bar gets disposed
          m_measBar.ActiveFunction.SelectedObject = null;
          m_measBar.Dispose();
        }                
      }
      m_ParentMeas.ParentApplication.Presetted -= new EventHandler(OnPresetted);
      base.Dispose( disposing );
    }
    #endregion

    //Reset to next window when 'preset' key is clicked
    public void OnPresetted(object sender, EventArgs e)
    {      
      SelectedWindow = 2;
    }

    #region - Component Designer generated code -
    private void InitializeComponent()
    {
      // 
      // RhoWcdmaViewContainer
      // 
      this.Name = "RhoWcdmaViewContainer";
    }
    #endregion

    #region - Data Object instantiation -
    private void InitializeDataObjects()
    {
      // Switch to determine which views to display
      m_ViewSwitch = m_data.SafeGet<IEnumParameter>("ViewSwitch");
      m_passFail = m_data.SafeGet<IBooleanParameter>("Pass/Fail");
      this.EventConnectionManager.Add(m_ViewSwitch, ViewSwitch_ValueChanged);
      IBooleanParameter interpolation = m_data.SafeGet<IBooleanParameter>("Interpolation");
      this.EventConnectionManager.Add(interpolation, Interpolation_ValueChanged);
      IEnumParameter<RadioDevice> radioDevice = m_data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
      this.EventConnectionManager.Add(radioDevice, RadioDevice_ValueChanged);
      this.EventConnectionManager.Add(m_passFail, PassFail_ValueChanged);
    }
    #endregion
    private void InitializeDisplayContext()
    {
      UpdatePassFailOnMeasbar();
    }
    #region - Register activation contexts with Touch Panel Manager -
    /// <summary>
    /// Activation contexts (SoftPanels) with the touch panel Manager
    /// </summary>
    private void CreateSoftPanels()
    {
      SetSoftPanelAutoControl(true);
      DefaultPanel = new SoftPanelActivationInfo(typeof(FreqPanelInfo), Measurement, true, false);
    }
    #endregion
    #region - Result Displays -
    private void AddDisplays(ViewSelect view)
    {
      ParentDisplay = this;
      m_ViewSwitch = m_data.SafeGet<IEnumParameter>("ViewSwitch");
      switch (view)
      {
        case ViewSelect.Polar:
          if (PolarResultControl == null)
          {
            // Create the EVM Result controls for result data display
            PolarResultControl = new RhoWcdmaPolarResultControl(ParentMeas, m_ParentDisplay);
            PolarResultControl.Name = PolarResultControl.ResultName = "WCDMA Mod Accuracy I/Q Polar View";
            PolarResultControl.PolarGraph.Name = NameStrings.GraphIqMeasuredPolar;
          }
          if (PolarResultMetrics == null)
          {
            // Create the EVM Result controls for result data display
            PolarResultMetrics = new RhoWcdmaResultMetricsDigest(ParentMeas, m_ParentDisplay);
            PolarResultMetrics.Name = PolarResultMetrics.ResultName = "PolarResultMetrics";
          }
          break;
        case ViewSelect.IQError:
          IIntParameter measOffset = (IIntParameter)ParentMeas.DataDictionary[@"Meas Offset"];
          if (EvmResultControl == null)
          {
            // Create the EVM Result controls for result data display
            EvmResultControl = new EvmResultControl();
            EvmResultControl.Name = EvmResultControl.ResultName = "EVM";
            EvmResultControl.ParentDisplay = m_ParentDisplay;
            EvmResultControl.ParentMeas = m_ParentMeas;
            EvmResultControl.InitializeTimeDomainGraph("EVM",YUnitType.Percent);
            EvmResultControl.EvmTimeDomainGraph.DrawLine.Visible = true;
            EvmResultControl.EvmTimeDomainGraph.DrawLine.Width = 2560;
            EvmResultControl.EvmTimeDomainGraph.DrawLine.X = measOffset.Value * 2560; 

          }
          if (MagErrorResultControl == null)
          {
            // Create the EVM Result controls for result data display
            MagErrorResultControl = new MagErrorResultControl();
            MagErrorResultControl.Name = MagErrorResultControl.ResultName = "Mag Error";
            MagErrorResultControl.ParentDisplay = m_ParentDisplay;
            MagErrorResultControl.ParentMeas = m_ParentMeas;
            MagErrorResultControl.InitializeTimeDomainGraph("Mag Error", YUnitType.Percent);
            MagErrorResultControl.EvmTimeDomainGraph.DrawLine.Visible = true;
            MagErrorResultControl.EvmTimeDomainGraph.DrawLine.Width = 2560;
            MagErrorResultControl.EvmTimeDomainGraph.DrawLine.X = measOffset.Value * 2560; 

          }
          if (PhaseErrorResultControl == null)
          {
            // Create the EVM Result controls for result data display
            PhaseErrorResultControl = new PhaseErrorResultControl();
            PhaseErrorResultControl.Name = PhaseErrorResultControl.ResultName = "Phase Error";
            PhaseErrorResultControl.ParentDisplay = m_ParentDisplay;
            PhaseErrorResultControl.ParentMeas = m_ParentMeas;
            PhaseErrorResultControl.InitializeTimeDomainGraph("Phase Error",YUnitType.Degrees);
            PhaseErrorResultControl.EvmTimeDomainGraph.DrawLine.Visible = true;
            PhaseErrorResultControl.EvmTimeDomainGraph.DrawLine.Width = 2560;
            PhaseErrorResultControl.EvmTimeDomainGraph.DrawLine.X = measOffset.Value * 2560; 

            EvmResultControl.EvmTimeDomainGraph.Name = NameStrings.GraphCompostieEvm;
            MagErrorResultControl.EvmTimeDomainGraph.Name = NameStrings.GraphCompositeMagError;
            PhaseErrorResultControl.EvmTimeDomainGraph.Name = NameStrings.GraphCompositePhaseError;
          }
          break;
        case ViewSelect.CDP:
          if (IsBase())
          {
            if (CodeDomainBarGraph == null)
            {
              // dynamically add the control
              // base station control is thisCodeDomainBarGraph
              // instantiate the object here for downlink
              CodeDomainBarGraph = new CodeDomainBarGraph();
              CodeDomainBarGraph.Name = CodeDomainBarGraph.ResultName = "CodeDomainBarGraph";

              CodeDomainBarGraph.InitializeParameters("", ParentMeas.DataDictionary);
              CodeDomainBarGraph.CodeDomainOvsfGraph.Name = NameStrings.GraphCodeDomainPower;
              CodeDomainBarGraph.NextWindowOrder = 1;

            }
            if (ActiveChannelResultControl == null)
            {
              // instantiate the active channel
              ActiveChannelResultControl = new ActiveChannelResultControlDL();
              ActiveChannelResultControl.Name = ActiveChannelResultControl.ResultName = "ActiveChannelResultControl";
              ActiveChannelResultControl.ParentMeas = ParentMeas;
              ActiveChannelResultControl.Initialize();
              ActiveChannelResultControl.NextWindowOrder = 2;
            }
          }
          else
          {
            if (CdpBarGraphUplink == null)
            {
              // dynamically add the control
              // instantiate the object here for uplink
              CdpBarGraphUplink = new CodeDomainBarGraphIqPhase();
              CdpBarGraphUplink.Name = CdpBarGraphUplink.ResultName = "CodeDomainBarGraphIqPhase";
              // designate the source of the parameter name
              CdpBarGraphUplink.InitializeParameters("", ParentMeas.DataDictionary);
              CdpBarGraphUplink.CdpOvsfGraphIPhase.Name = NameStrings.GraphCodeDomainPower;
              CdpBarGraphUplink.CdpOvsfGraphQPhase.Name = NameStrings.GraphCodeDomainPower;
              CdpBarGraphUplink.NextWindowOrder = 1;
            }
            if (ActiveChannelResultControlUplink == null)
            {
              // instantiate the active channel
              ActiveChannelResultControlUplink = new ActiveChannelResultControlUL();
              ActiveChannelResultControlUplink.Name = ActiveChannelResultControlUplink.ResultName = "ActiveChannelResultControlUL";
              ActiveChannelResultControlUplink.ParentMeas = ParentMeas;
              ActiveChannelResultControlUplink.Initialize();
              ActiveChannelResultControlUplink.NextWindowOrder = 2;
            }
          }
          break;
        case ViewSelect.ResultMetrics:
          if (ResultMetricsControl == null)
          {
            ResultMetricsControl = new ResultMetricsControl();
            ResultMetricsControl.Name = ResultMetricsControl.ResultName = "RhoWcdmaResultMetricsAllResultControl";
            ResultMetricsControl.NextWindowOrder = 1;
            ResultMetricsControl.ParentMeas = ParentMeas;
          }
          break;
        case ViewSelect.CaptureTime:
          if (SummaryResultControl == null)
          {
            // Create the Capture Time Summary Result controls for result data display
            SummaryResultControl = new SummaryResultControl();
            SummaryResultControl.Name = SummaryResultControl.ResultName = "SummaryResultControl";
            SummaryResultControl.NextWindowOrder = 1;
            SummaryResultControl.ParentMeas = m_ParentMeas;
          }
          break;
        case ViewSelect.SlotCdeEvmView:
          IIntParameter measOffset1 = (IIntParameter)ParentMeas.DataDictionary[@"Meas Offset"];
          if (SlotEvmResultControl == null)
          {
            // Create the EVM Result controls for result data display
            SlotEvmResultControl = new SlotEvmResultControl();
            SlotEvmResultControl.Name = SlotEvmResultControl.ResultName = "EVM Result Control";
            SlotEvmResultControl.ParentMeas = m_ParentMeas;
            SlotEvmResultControl.ParentDisplay = m_ParentDisplay;
            SlotEvmResultControl.InitializeParameters();
            SlotEvmResultControl.SetEventHandlers();
            SlotEvmResultControl.InitializeTimeDomainGraph("EVM", YUnitType.Percent);
            SlotEvmResultControl.RhoSlotDomainGraph.DrawLine.Visible = true;
            SlotEvmResultControl.RhoSlotDomainGraph.DrawLine.Width = 1;
            SlotEvmResultControl.RhoSlotDomainGraph.DrawLine.X = measOffset1.Value;
            SlotEvmResultControl.RhoSlotDomainGraph.Name = NameStrings.GraphSlotEvm;

            SlotEvmResultControl.NextWindowOrder = 1;
          }
          if (SlotCdeResultControl == null)
          {
            // Create the SlotCDE Result controls for result data display
            SlotCdeResultControl = new SlotCdeResultControl();
            SlotCdeResultControl.Name = SlotCdeResultControl.ResultName = "Slot CDE Result Control";
            SlotCdeResultControl.ParentMeas = m_ParentMeas;
            SlotCdeResultControl.ParentDisplay = m_ParentDisplay;
            SlotCdeResultControl.InitializeParameters();
            SlotCdeResultControl.SetEventHandlers();
            SlotCdeResultControl.InitializeTimeDomainGraph("Peak CDE Graph",YUnitType.dBm);
            SlotCdeResultControl.RhoSlotDomainGraph.DrawLine.Visible = true;
            SlotCdeResultControl.RhoSlotDomainGraph.DrawLine.Width = 1;
            SlotCdeResultControl.RhoSlotDomainGraph.DrawLine.X = measOffset1.Value;
            SlotCdeResultControl.RhoSlotDomainGraph.Name = NameStrings.GraphSlotPeakCde;

            SlotCdeResultControl.NextWindowOrder = 2;
          }
          if (SlotFreqResultControl == null)
          {
            // Create the Slot Freq Error Result controls for result data display
            SlotFreqResultControl = new SlotFreqResultControl();
            SlotFreqResultControl.Name = SlotFreqResultControl.ResultName = "Slot Freq Error Result Control";
            SlotFreqResultControl.ParentMeas = m_ParentMeas;
            SlotFreqResultControl.ParentDisplay = m_ParentDisplay;
            SlotFreqResultControl.InitializeParameters();
            SlotFreqResultControl.SetEventHandlers();
            SlotFreqResultControl.InitializeTimeDomainGraph("Freq Error Graph", YUnitType.Hertz);
            SlotFreqResultControl.RhoSlotDomainGraph.DrawLine.Visible = true;
            SlotFreqResultControl.RhoSlotDomainGraph.DrawLine.Width = 1;
            SlotFreqResultControl.RhoSlotDomainGraph.DrawLine.X = measOffset1.Value;
            SlotFreqResultControl.RhoSlotDomainGraph.Name = NameStrings.GraphSlotFreqError;

            SlotFreqResultControl.NextWindowOrder = 3;
          }
          break;
        default:
          break;
      }
    }


    private void ConnectUpdateAndRefreshEventsDependingOnView()
    {
      // Create the collection of traceUpdate events to add
      Collection<EventHandler> PolarViewTraceUpdateEvents = new Collection<EventHandler>();
      if (PolarResultControl != null && PolarResultMetrics != null)
      {
        PolarViewTraceUpdateEvents.Add(PolarResultControl.OnResultsUpdated);
        PolarViewTraceUpdateEvents.Add(PolarResultMetrics.OnResultsUpdated);
      }

      // Create the collection of refresh events to add
      Collection<EventHandler> PolarViewRefreshEvents = new Collection<EventHandler>();
      if (PolarResultControl != null && PolarResultMetrics != null)
      {
        PolarViewRefreshEvents.Add(PolarResultControl.OnRefresh);
      }
    

      // Create the collection of traceUpdate events to add
      Collection<EventHandler> IQErrorViewTraceUpdateEvents = new Collection<EventHandler>();
      if (MagErrorResultControl != null && PhaseErrorResultControl != null && EvmResultControl != null)
      {
        IQErrorViewTraceUpdateEvents.Add(MagErrorResultControl.OnResultsUpdated);
        IQErrorViewTraceUpdateEvents.Add(PhaseErrorResultControl.OnResultsUpdated);
        IQErrorViewTraceUpdateEvents.Add(EvmResultControl.OnResultsUpdated);
      }

      // Create the collection of refresh events to add
      Collection<EventHandler> IQErrorViewRefreshEvents = new Collection<EventHandler>();
      if (MagErrorResultControl != null && PhaseErrorResultControl != null && EvmResultControl != null)
      {
        IQErrorViewRefreshEvents.Add(MagErrorResultControl.OnRefresh);
        IQErrorViewRefreshEvents.Add(PhaseErrorResultControl.OnRefresh);
        IQErrorViewRefreshEvents.Add(EvmResultControl.OnRefresh);
      }

      // Create the collection of traceUpdate events to add
      Collection<EventHandler> CodeDomainPowerViewTraceUpdateEvents = new Collection<EventHandler>();
      if (CodeDomainBarGraph != null && ActiveChannelResultControl != null)
      {
        CodeDomainPowerViewTraceUpdateEvents.Add(CodeDomainBarGraph.OnTraceDataUpdate);
        CodeDomainPowerViewTraceUpdateEvents.Add(ActiveChannelResultControl.OnResultsUpdated);
      }

      // Create the collection of refresh events to add
      Collection<EventHandler> CodeDomainPowerViewRefreshEvents = new Collection<EventHandler>();
      if (CodeDomainBarGraph != null && ActiveChannelResultControl != null)
      {
        CodeDomainPowerViewRefreshEvents.Add(CodeDomainBarGraph.OnRefresh);
      }

      // Create the collection of traceUpdate events to add
      Collection<EventHandler> CodeDomainPowerViewUplinkTraceUpdateEvents = new Collection<EventHandler>();
      if (CdpBarGraphUplink != null && ActiveChannelResultControlUplink != null)
      {
        CodeDomainPowerViewUplinkTraceUpdateEvents.Add(CdpBarGraphUplink.OnTraceDataUpdate);
        CodeDomainPowerViewUplinkTraceUpdateEvents.Add(ActiveChannelResultControlUplink.OnResultsUpdated);
      }

      // Create the collection of refresh events to add
      Collection<EventHandler> CodeDomainPowerViewUplinkRefreshEvents = new Collection<EventHandler>();
      if (CdpBarGraphUplink != null && ActiveChannelResultControlUplink != null)
      {
        CodeDomainPowerViewUplinkRefreshEvents.Add(CdpBarGraphUplink.OnRefresh);
      }

      // Create the collection of traceUpdate events to add
      Collection<EventHandler> ResultMetricsViewTraceUpdateEvents = new Collection<EventHandler>();
      if (ResultMetricsControl != null)
      {
        ResultMetricsViewTraceUpdateEvents.Add(ResultMetricsControl.OnResultsUpdated);
      }

      // Create the collection of traceUpdate events to add
      Collection<EventHandler> CaptimeTimeSummaryViewTraceUpdateEvents = new Collection<EventHandler>();
      if (SummaryResultControl != null )
      {
        CaptimeTimeSummaryViewTraceUpdateEvents.Add(SummaryResultControl.OnResultsUpdated);
       }

      // Create the collection of traceUpdate events to add
      Collection<EventHandler> SlotCdeEvmViewTraceUpdateEvents = new Collection<EventHandler>();
      if (SlotEvmResultControl != null && SlotFreqResultControl != null && SlotCdeResultControl != null)
      {
        SlotCdeEvmViewTraceUpdateEvents.Add(SlotEvmResultControl.OnResultsUpdated);
        SlotCdeEvmViewTraceUpdateEvents.Add(SlotFreqResultControl.OnResultsUpdated);
        SlotCdeEvmViewTraceUpdateEvents.Add(SlotCdeResultControl.OnResultsUpdated);
      }

      // Create the collection of refresh events to add
      Collection<EventHandler> SlotCdeEvmViewRefreshEvents = new Collection<EventHandler>();
      if (SlotEvmResultControl != null && SlotFreqResultControl != null && SlotCdeResultControl != null)
      {
        SlotCdeEvmViewRefreshEvents.Add(SlotEvmResultControl.OnRefresh);
        SlotCdeEvmViewRefreshEvents.Add(SlotFreqResultControl.OnRefresh);
        SlotCdeEvmViewRefreshEvents.Add(SlotCdeResultControl.OnRefresh);
      }

      // Must first remove all the delegates that are in the the event (for all views)

      // Create the collection for all traceUpdateEvents

      IEnumerable<EventHandler> allTraceUpdateEvents = PolarViewTraceUpdateEvents
                                                       .Concat(IQErrorViewTraceUpdateEvents)
                                                       .Concat(CodeDomainPowerViewTraceUpdateEvents)
                                                       .Concat(CodeDomainPowerViewUplinkTraceUpdateEvents)
                                                       .Concat(ResultMetricsViewTraceUpdateEvents)
                                                       .Concat(CaptimeTimeSummaryViewTraceUpdateEvents)
                                                       .Concat(SlotCdeEvmViewTraceUpdateEvents);


      // Remove each eventhandler delegate for ALL views
      foreach (EventHandler e in allTraceUpdateEvents)
      {
        TraceUpdateEvent -= e;
      }

      // Create the collection for all refreshEvents
      IEnumerable<EventHandler> allRefreshEvents = PolarViewRefreshEvents
                                   .Concat(IQErrorViewRefreshEvents)
                                   .Concat(CodeDomainPowerViewRefreshEvents)
                                   .Concat(CodeDomainPowerViewUplinkRefreshEvents)
                                   .Concat(SlotCdeEvmViewRefreshEvents);


      // Remove each eventhandler delegate for ALL views
      foreach (EventHandler ev in allRefreshEvents)
      {
        RefreshEvent -= ev;
      }


      // Create the event collections for the viewcontainer events for the AFTER switch
      Collection<EventHandler> traceUpdateEvents = null;
      Collection<EventHandler> refreshEvents = null;
      switch (CurrentView.ViewName)
      {
        case NameStringsView.PolarView:
          traceUpdateEvents = PolarViewTraceUpdateEvents;
          refreshEvents = PolarViewRefreshEvents;
          break;

        case NameStringsView.IQErrorView:
          traceUpdateEvents = IQErrorViewTraceUpdateEvents;
          refreshEvents = IQErrorViewRefreshEvents;
          break;

        case NameStringsView.CodeDomainPowerView:
          // get the event handlers per result window type
          traceUpdateEvents = CodeDomainPowerViewTraceUpdateEvents;
          refreshEvents = CodeDomainPowerViewRefreshEvents;
          break;

        case NameStringsView.CodeDomainPowerUplinkView:
          // get the event handlers per result window type
          traceUpdateEvents = CodeDomainPowerViewUplinkTraceUpdateEvents;
          refreshEvents = CodeDomainPowerViewUplinkRefreshEvents;
          break;

        case NameStringsView.ResultMetricsView:
          traceUpdateEvents = ResultMetricsViewTraceUpdateEvents;
          break;

        case NameStringsView.CaptureTimeSummaryView:
          traceUpdateEvents = CaptimeTimeSummaryViewTraceUpdateEvents;
          break;

        case NameStringsView.SlotCdeEvmView:
          traceUpdateEvents = SlotCdeEvmViewTraceUpdateEvents;
          refreshEvents = SlotCdeEvmViewRefreshEvents;
          break;

        default:
          break;
      }

      // Subscribe the traceUpdate events for the AFTER switch view
      foreach (EventHandler ev in traceUpdateEvents)
      {
        // Add the correct window control for each view for the traceUpdates
        TraceUpdateEvent += ev;
      }

      // Subscribe the refresh events
      // Must guard against refresh events being null in case
      if (refreshEvents != null)
      {
        foreach (EventHandler ev in refreshEvents)
        {
          RefreshEvent += ev;
        }
      }
    }
    #endregion

    #region - Event and events to the measurment result windows -
    public event EventHandler TraceUpdateEvent;
    public event EventHandler RefreshEvent;

    public void TraceUpdateAndRefreshOnView()
    {
      // new event method when switching the views
      if (TraceUpdateEvent != null)
      {
        TraceUpdateEvent(this, EventArgs.Empty);
      }

      if (RefreshEvent != null)
        {
          RefreshEvent(this, new RefreshEventArgs("TraceResults"));
          RefreshEvent(this, new RefreshEventArgs("ScalarResults"));
        }
    }
    #endregion
    private bool IsBase()
    {
      IEnumParameter radioDevice = (IEnumParameter)m_data["Radio Device"];
      return radioDevice.Value.Equals(RadioDevice.Base);
    }

    #region - Event Handlers for Next Window-
    // for triggering mess mgmt
    internal event EventHandler WindowChanged;
    #endregion
  }
}
