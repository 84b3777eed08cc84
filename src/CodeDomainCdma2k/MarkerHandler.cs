/*
 * Keeps the twelve markers of the code-domain displays in step between their data-dictionary
 * parameters and the graph objects of whichever results views exist. The constructor fetches the
 * marker, trace and channel parameters by name and subscribes to their change events and to the
 * measurement's peak-search events. InitializeGraph then registers a view's graphs in per-trace
 * lists for base (downlink) or mobile (uplink) radios, and Dispose detaches everything again.
 * Parameter changes, search keys and trace refreshes are posted to the view container's thread,
 * where they pick the graph list for a marker's trace, convert between stored X and graph X, run
 * peak searches over copies of the measurement traces, and rewrite marker positions and readout
 * text. The despread action turns a code-domain marker position into a code length, code number
 * and I/Q branch that are written back to the channel parameters.
 */
namespace Agilent.SA.Measurements.CodeDomainCdma2k
{
    using SoftpanelResources = Agilent.SA.Application.ResourceCatalog.SoftpanelResources;
  #region USING DIRECTIVES
  using System;
  using Keysight.SA.Data;
  using System.Collections.Generic;
  using System.Windows.Forms;
  using System.Diagnostics;

  using Agilent.SA.Measurements;
  using Agilent.SA.Measurements.DemodMeasUtil;

  using Agilent.SA.Types;   
  using Agilent.SA.Instrument;
  using Agilent.SA.InstInterfaces;
  using Agilent.SA.Application.Controls;
  using Agilent.SA.SystemInternal;
  using Agilent.SA.Utils;
  using Agilent.SA.DataLib;

  using Agilent.SA.AppCommon;
  using Agilent.SA.Application;
  using Agilent.SA.Application.ResourceCatalog;
  using Agilent.SA.Graph;
  using MarkerMode = Agilent.SA.Graph.MarkerMode;

  using Agilent.SA.GpsaEngine;
  using Agilent.SA.Dsp;
  using System.Drawing;

  #endregion

  /// <summary>
  /// Marker numbers shown to the user and stored in m_selectedMarker and the reference parameters
  /// run from 1 to MARKER_NUM, while parameter arrays and graph Markers are indexed from 0. Each
  /// method below therefore either takes a 1-based markerIndex and subtracts one, or takes a
  /// 0-based index directly; check which before calling. Handlers that touch graphs post their work
  /// through ControlsHelper.SafeBeginInvoke on the view container.
  /// </summary>
  public class MarkerHandler : IDisposable
  {
    #region  PUBLIC DATA & DELEGATES

    /// <summary>
    /// Size of every per-marker parameter array and of the part of each graph's Markers collection
    /// used here; the marker loops and the wrap-around in SetRefNumber and OnMarkerPkToPk depend on
    /// it. MarkerTraceToIndex and GetTraceIndexByFakeMarkerTrace also reuse it as the trace-array
    /// position of the code error trace.
    /// </summary>
    public const int MARKER_NUM = 12;
    public const int ChipsPerSlot = 2560;

    // number of code for symbol rate = 512 : OVSF
    public const int NUM_OF_CODES_OVSF = 512;

    // number of code for symbol rate = 256 : BPSK
    public const int NUM_OF_CODES_BPSK = 256;

    // minimum number of code span from customer
    public const int MIN_CODE_SPAN = 64;

    public const int NUM_OF_DIVS_X = 10;
    public const int NUM_OF_DIVS_Y = 10;

    /// <summary>
    /// Position in m_traceArray of the per-code active-state trace; JumpMarkerToPeak copies it for
    /// the code-domain searches, where an entry greater than zero marks a code the left and right
    /// searches may stop on.
    /// </summary>
    public const int TRACE_INDEX_ACTIVE_STATE = 4;

    #endregion

    #region  PRIVATE DATA

    /// <summary>
    /// Data dictionary the constructor reads every parameter from by name; no other method reads
    /// it.
    /// </summary>
    private IDataDictionary m_data;

    // parent container
    private CdpCdma2kViewContainer m_cdpCdma2kViewContainer;
    /// <summary>
    /// Source of the peak-search and despread events; InitializeEvents and UnInitializeEvents
    /// subscribe and remove the delegate fields below, and DisconnectEvents skips the removal when
    /// this is null.
    /// </summary>
    private CdpCdma2kMeasurement m_cdpCdma2kMeasurement;

    // graph : downlink
    private List<DisplayBase> m_graphCdpDownlink;
    private List<DisplayBase> m_graphCdeDownlink;
    private List<DisplayBase> m_graphSymbolPowerDownlink;
    private List<DisplayBase> m_graphIqPolarDownlink;

    // graph : uplink
    private List<DisplayBase> m_graphCdpUplink;
    private List<DisplayBase> m_graphCdeUplink;
    private List<DisplayBase> m_graphSymbolPowerUplink;
    private List<DisplayBase> m_graphIqPolarUplink;

    // graph : Error
    private List<DisplayBase> m_graphMagError;
    /// <summary>
    /// The error-vs-symbol lists are returned by GetGraphByTrace for both base and mobile radios,
    /// unlike the separate downlink and uplink lists above.
    /// </summary>
    private List<DisplayBase> m_graphPhaseError;
    private List<DisplayBase> m_graphEvm;

    // marker.
    private MarkerStateFactory.PeakSearchDelegate m_markerMaxEventHandler;
    /// <summary>
    /// The delegates are created once and kept in fields so that the exact instances subscribed by
    /// InitializeEvents can be removed again by UnInitializeEvents and DisconnectEvents.
    /// </summary>
    private MarkerStateFactory.PeakSearchDelegate m_markerMinEventHandler;
    private MarkerStateFactory.PeakSearchDelegate m_markerNextLowerEventHandler;
    private MarkerStateFactory.PeakSearchDelegate m_markerNextHigherEventHandler;
    private MarkerStateFactory.PeakSearchDelegate m_markerNextLeftEventHandler;
    private MarkerStateFactory.PeakSearchDelegate m_markerNextRightEventHandler;
    private MarkerStateFactory.PeakSearchDelegate m_markerPkToPkEventHandler;
    private MarkerStateFactory.MarkerDespreadDelegate m_markerDespreadEventHandler;

    // marker's parameters
    private IDoubleParameterArray m_markerXArray;
    private IDoubleParameterArray m_markerAbsXArray;
    /// <summary>
    /// Trace index chosen by the last peak search; InvokePostprocessForMarkerDespread reads it as
    /// the code index, and delta markers read their Y from the fake trace at this index, rounded.
    /// </summary>
    private IDoubleParameterArray m_markerXIndexArray;
    /// <summary>
    /// For IQ polar markers UpdatePolarXY overwrites this and m_markerXArray, writing NaN for both
    /// when the symbol lies outside the trace.
    /// </summary>
    private IDoubleParameterArray m_markerYArray;

    /// <summary>
    /// Selected marker number, 1 to MARKER_NUM; every read subtracts one before indexing a
    /// parameter array.
    /// </summary>
    private IIntParameter         m_selectedMarker;
    private IEnumParameterArray   m_markerTypeArray;
    private IEnumParameterArray   m_markerTraceArray;
    /// <summary>
    /// Per-marker trace choice as an integer; delta markers read m_traceArray at this value minus
    /// one, and MarkerTrace_ValueChanged turns its previous value minus one into the MarkerTrace
    /// that was shown before.
    /// </summary>
    private IIntParameterArray    m_fakeMarkerTraceArray;
    /// <summary>
    /// Per-marker reference marker number, 1-based; readers subtract one to find the reference
    /// marker's trace and Y.
    /// </summary>
    private IIntParameterArray    m_relativeToArray;
    private IBooleanParameterArray   m_markerStateArray;
    private IBooleanParameter     m_markerCoupling;
    /// <summary>
    /// When a marker's entry is true, UpdateTraceOnGraph starts a Max search for it each time it
    /// redraws that marker.
    /// </summary>
    private IBooleanParameterArray   m_continuousPeakSearch;
    /// <summary>
    /// Checked by CodeDomainGraph_TraceRefreshed so that trace refreshes do no marker work while
    /// every marker is off.
    /// </summary>
    private IBooleanParameter     m_isAnyMarkerOn;

    /// <summary>
    /// Measurement traces by position: 3 holds the symbol rate per code, TRACE_INDEX_ACTIVE_STATE
    /// the active state, 8 the IQ polar points as x,y pairs, and MarkerTraceToIndex gives the rest.
    /// The float values are copied into the double buffers below before use.
    /// </summary>
    private SAListParameterArray<float> m_traceArray;
    /// <summary>
    /// Symbol width per code index; a width above one marks an aggregated entry, which
    /// GetChannelConfig, GetYValueHADMRD and the readout code treat differently.
    /// </summary>
    private SAListParameter<float>      m_traceSymbolWidth;
    /// <summary>
    /// Symbol index of each IQ polar marker, used instead of m_markerXArray to position markers on
    /// that trace.
    /// </summary>
    private IDoubleParameterArray       m_markerInSymbol;
    private IEnumParameter<RadioDevice> m_radioDevice;
    private IEnumParameter              m_viewSwitch;

    // current channel
    private IIntParameter           m_codeNumber;
    private IIntParameter           m_codeLevel;
    private IIntParameter           m_baseCodeLength;
    private IEnumParameter          m_codeOrder;
    private IEnumParameter          m_iqBranch;
    private IIntParameter           m_measInterval;
    private IEnumParameter          m_measType;
    private IBooleanParameter       m_chipPowerComposite;

    private IIntParameter           m_codeLength;
    /// <summary>
    /// When true and the code order is HADM, UpdateTraceOnGraph shows the summed power from
    /// GetYValueHADMRD instead of the stored Y for aggregated codes.
    /// </summary>
    private IBooleanParameter       m_consolidatedMarker;

    //Variables used to remove frequent memory allocation
    private double[] m_peakSearchTrace;
    /// <summary>
    /// m_peakSearchTrace is shared by JumpMarkerToPeak and GetYValueHADMRD, so its contents are
    /// only meaningful right after the copy each of them makes.
    /// </summary>
    private double[] m_symbolWidth;
    private double[] m_activeState;
    private double[] m_symbolRateTrace;
    private double[] m_iqPolerTrace;
    #endregion

    /// <summary>
    /// Makes a second Dispose call return without disconnecting again.
    /// </summary>
    private bool _disposed = false;

    
    
    #region  CONSTRUCTOR/DISPOSE

    /// <summary>
    /// Wires this handler to its parameters before any graph exists: parameters are fetched by
    /// name, every graph list is created empty, and change handlers are registered with the
    /// container's EventConnectionManager so they run whenever a marker setting changes. Graph work
    /// only becomes possible once InitializeGraph has filled the lists for a view.
    /// </summary>
    public MarkerHandler(IDataDictionary dataContainer,
                        CdpCdma2kViewContainer parentMeasView,
                        CdpCdma2kMeasurement theMeas )
    {
      // parent container
      m_data = dataContainer;
      m_cdpCdma2kViewContainer = parentMeasView;
      m_cdpCdma2kMeasurement = theMeas;

      // variable for parameter
      m_markerXArray          = m_data.SafeGet<IDoubleParameterArray>("MarkerXPosition");
      // The absolute X array is kept apart from the MarkerXPosition array: the absolute one drives
      // graph placement, while the other is what the active function edits and what readouts
      // print.
      m_markerAbsXArray       = m_data.SafeGet<IDoubleParameterArray>(NameStrings.MarkerAbsXPosition);

      m_markerXIndexArray     = m_data.SafeGet<IDoubleParameterArray>("MarkerXValue");
      m_markerYArray          = m_data.SafeGet<IDoubleParameterArray>("MarkerYValue");
      m_selectedMarker        = m_data.SafeGet<IIntParameter>("SelectedMarker");
      m_markerTypeArray       = m_data.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
      m_markerTraceArray      = m_data.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
      m_fakeMarkerTraceArray  = m_data.SafeGet<IIntParameterArray>(NameStrings.FakeMarkerTrace);
      m_relativeToArray       = m_data.SafeGet<IIntParameterArray>("ReferenceTo");
      m_markerStateArray      = m_data.SafeGet<IBooleanParameterArray>("MarkerState");
      m_markerCoupling        = m_data.SafeGet<IBooleanParameter>("CoupleMarkers");
      m_continuousPeakSearch  = m_data.SafeGet<IBooleanParameterArray>(NameStrings.ContinuousPeakSearch);
      m_isAnyMarkerOn         = m_data.SafeGet<IBooleanParameter>(NameStrings.IsAnyMarkerOn);

      m_traceArray            = m_data.SafeGet<SAListParameterArray<float>>(NameStrings.TraceArray);
      m_traceSymbolWidth      = m_data.SafeGet<SAListParameter<float>>(NameStrings.TraceSymbolWidth);
      m_markerInSymbol        = m_data.SafeGet<IDoubleParameterArray>(NameStrings.MarkerInSymbol);
      m_consolidatedMarker    = m_data.SafeGet<IBooleanParameter>(DisplayNameStrings.ConsolidatedMarker);

      // The radio device decides, through IsBase and IsMobile, whether the downlink or the uplink
      // graph lists are used and whether code X values are doubled.
      m_radioDevice           = m_data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
      m_viewSwitch            = m_data.SafeGet<IEnumParameter>(NameStrings.ViewSwitch);

      // variable for channel parameter(using for low granularity display)
      m_codeNumber            = m_data.SafeGet<IIntParameter>(NameStrings.CodeNumber);
      m_codeLevel             = m_data.SafeGet<IIntParameter>(NameStrings.CodeLength);
      m_baseCodeLength        = m_data.SafeGet<IIntParameter>(NameStrings.SresBaseCodeLength);
      m_codeOrder             = m_data.SafeGet<IEnumParameter>(DisplayNameStrings.CodeOrder);
      m_iqBranch              = m_data.SafeGet<IEnumParameter>(NameStrings.IqBranch);

      // variable used for calculating code number to code order
      m_codeNumber            = m_data.SafeGet<IIntParameter>(NameStrings.CodeNumber);
      m_codeLength            = m_data.SafeGet<IIntParameter>(NameStrings.CodeLength);

      // variable used for determining whether chip power must be displayed on composite or not
      m_measInterval          = m_data.SafeGet<IIntParameter>(NameStrings.MeasInterval);
      m_measType              = m_data.SafeGet<IEnumParameter>(NameStrings.MeasType);
      // The measurement type feeds GetYUnitString, which shows dBm for chip power results on code
      // traces.
      m_chipPowerComposite    = m_data.SafeGet<IBooleanParameter>(DisplayNameStrings.ChipPowerComposite);
      
      // initialize graph 
      m_graphCdpDownlink      = new List<DisplayBase>();
      m_graphCdeDownlink      = new List<DisplayBase>();
      m_graphSymbolPowerDownlink = new List<DisplayBase>();
      m_graphIqPolarDownlink  = new List<DisplayBase>();

      m_graphCdpUplink        = new List<DisplayBase>();
      m_graphCdeUplink        = new List<DisplayBase>();
      m_graphSymbolPowerUplink = new List<DisplayBase>();
      m_graphIqPolarUplink    = new List<DisplayBase>();

      m_graphMagError         = new List<DisplayBase>();
      m_graphPhaseError       = new List<DisplayBase>();
      m_graphEvm              = new List<DisplayBase>();

      // add EventHandler to dictionary.
      m_cdpCdma2kViewContainer.EventConnectionManager.Add(m_selectedMarker, new EventHandler(SelectedMarker_ValueChanged));
      // A radio change re-applies the selected marker to the graph list the new radio maps to.
      m_cdpCdma2kViewContainer.EventConnectionManager.Add(m_radioDevice, new EventHandler(RadioDevice_ValueChanged));

      // create event handler
      CreateImmediateEvents();
      // InitializeEvents subscribes the delegate fields that CreateImmediateEvents has just
      // filled; called the other way round, the fields would still be null when subscribed.
      InitializeEvents();

      // add EventHandler to dictionary.
      for (int i = 0; i < MarkerHandler.MARKER_NUM; i++)
      {
        // One handler set per marker; each handler receives the changed parameter as sender and
        // recovers the 0-based marker index from its Key or by looking it up in the array.
        m_cdpCdma2kViewContainer.EventConnectionManager.Add(m_markerTypeArray[i], new EventHandler(MarkerType_ValueChanged));
        m_cdpCdma2kViewContainer.EventConnectionManager.Add(m_fakeMarkerTraceArray[i], new EventHandler(MarkerTrace_ValueChanged));
        m_cdpCdma2kViewContainer.EventConnectionManager.Add(m_relativeToArray[i], new EventHandler(MarkerRefTrace_ValueChanged));
        m_cdpCdma2kViewContainer.EventConnectionManager.Add(m_markerAbsXArray[i], new EventHandler(MarkerAbsXArray_ValueChanged));
        m_cdpCdma2kViewContainer.EventConnectionManager.Add(m_markerStateArray[i], new EventHandler(MarkerStateArray_ValueChanged));
        m_cdpCdma2kViewContainer.EventConnectionManager.Add(m_markerInSymbol[i], new EventHandler(MarkerInSymbol_ValueChanged));
      }
    }
    #endregion

    #region  METHOD

    // 
    // Method to initialize internal display object
    // (you must call this method after ViewMeasIqErrorVsSymbol class is completly instantiated.
    //
    internal void InitializeGraph(ResultsView rv)
    {
      // make list of downlink graphs that have Code Domain graph
      List<DisplayBase> codeDomainGraph = new List<DisplayBase>();

      // event handler to pass to graph
      EventHandler cdpGraphDownlinkSelectMarkerNumChanged
        = new EventHandler(CdpGraphDownlink_SelectMarkerNumChanged);
      // InitializeGraph must run after the view rv is fully built, since it reads that view's
      // graphs from the container. For the one view type rv matches, it appends the graphs to the
      // per-trace lists, ties each marker to its graph's first trace with SetRefNumber, and hooks
      // selection, X-change and trace-refresh handlers; a repeated call for the same view appends
      // and hooks again. The handler objects made here are fresh, but delegates compare equal by
      // method and target, so DisconnectEvents can remove them with new instances.
      EventHandler cdeGraphDownlinkSelectMarkerNumChangedHandler
        = new EventHandler(CdeGraphDownlink_SelectMarkerNumChanged);
      EventHandler symbolPowerGraphDownlinkSelectMarkerNumChanged
        = new EventHandler(SymbolPowerGraphDownlink_SelectMarkerNumChanged);
      EventHandler iqPolarGraphDownlinkSelectMarkerNumChanged
        = new EventHandler(IqPolarGraphDownlink_SelectMarkerNumChanged);
      EventHandler codeDomainSelectMarkerXChanged 
        = new EventHandler(CodeDomain_SelectMarkerXChanged);
      EventHandler codeDomainGraphTraceRefreshed
        = new EventHandler(CodeDomainGraph_TraceRefreshed);

      // check which panel is calling
      if (rv is CdpAndMetricsViewDownlink)
      {
        // Only downlink CDP graphs go into codeDomainGraph, which the loop after this chain uses
        // to switch every marker off at start.
        m_graphCdpDownlink.Add(m_cdpCdma2kViewContainer.ViewCdpAndMetricsDownlink.CdpGraph.CodeDomainOvsfGraph);
        codeDomainGraph.Add(m_cdpCdma2kViewContainer.ViewCdpAndMetricsDownlink.CdpGraph.CodeDomainOvsfGraph);

        SetRefNumber(m_cdpCdma2kViewContainer.ViewCdpAndMetricsDownlink.CdpGraph.CodeDomainOvsfGraph);
        HookMarkerNumChangedEvent(m_cdpCdma2kViewContainer.ViewCdpAndMetricsDownlink.CdpGraph.CodeDomainOvsfGraph, cdpGraphDownlinkSelectMarkerNumChanged);
        HookMarkerXChangedEvent(m_cdpCdma2kViewContainer.ViewCdpAndMetricsDownlink.CdpGraph.CodeDomainOvsfGraph, codeDomainSelectMarkerXChanged);

        // Refresh events from every registered panel go to one handler, which redraws all markers.
        m_cdpCdma2kViewContainer.ViewCdpAndMetricsDownlink.CdpGraph.TraceRefreshed += codeDomainGraphTraceRefreshed;
      }
      else if (rv is CdpAndCdeViewDownlink)
      {
        m_graphCdpDownlink.Add(m_cdpCdma2kViewContainer.ViewCdpAndCdeDownlink.CdpGraph.CodeDomainOvsfGraph);
        codeDomainGraph.Add(m_cdpCdma2kViewContainer.ViewCdpAndCdeDownlink.CdpGraph.CodeDomainOvsfGraph);

        m_graphCdeDownlink.Add(m_cdpCdma2kViewContainer.ViewCdpAndCdeDownlink.CdeGraph.CodeDomainOvsfGraph);

        SetRefNumber(m_cdpCdma2kViewContainer.ViewCdpAndCdeDownlink.CdpGraph.CodeDomainOvsfGraph);
        SetRefNumber(m_cdpCdma2kViewContainer.ViewCdpAndCdeDownlink.CdeGraph.CodeDomainOvsfGraph);

        HookMarkerNumChangedEvent(m_cdpCdma2kViewContainer.ViewCdpAndCdeDownlink.CdpGraph.CodeDomainOvsfGraph, cdpGraphDownlinkSelectMarkerNumChanged);
        HookMarkerNumChangedEvent(m_cdpCdma2kViewContainer.ViewCdpAndCdeDownlink.CdeGraph.CodeDomainOvsfGraph, cdeGraphDownlinkSelectMarkerNumChangedHandler);
        HookMarkerXChangedEvent(m_cdpCdma2kViewContainer.ViewCdpAndCdeDownlink.CdpGraph.CodeDomainOvsfGraph, codeDomainSelectMarkerXChanged);
        HookMarkerXChangedEvent(m_cdpCdma2kViewContainer.ViewCdpAndCdeDownlink.CdeGraph.CodeDomainOvsfGraph, codeDomainSelectMarkerXChanged);

        m_cdpCdma2kViewContainer.ViewCdpAndCdeDownlink.CdpGraph.TraceRefreshed += codeDomainGraphTraceRefreshed;
        m_cdpCdma2kViewContainer.ViewCdpAndCdeDownlink.CdeGraph.TraceRefreshed += codeDomainGraphTraceRefreshed;
      }
      else if (rv is IqSymbolPolarViewDownlink)
      {
        m_graphCdpDownlink.Add(m_cdpCdma2kViewContainer.ViewIqSymbolPolarDownlink.CdpGraph.CodeDomainOvsfGraph);
        codeDomainGraph.Add(m_cdpCdma2kViewContainer.ViewIqSymbolPolarDownlink.CdpGraph.CodeDomainOvsfGraph);

        m_graphSymbolPowerDownlink.Add(m_cdpCdma2kViewContainer.ViewIqSymbolPolarDownlink.SymbolPowerGraph.SymbPowerGraph);
        m_graphIqPolarDownlink.Add(m_cdpCdma2kViewContainer.ViewIqSymbolPolarDownlink.IqPolarGraph.IqPolarGraph);

        SetRefNumber(m_cdpCdma2kViewContainer.ViewIqSymbolPolarDownlink.CdpGraph.CodeDomainOvsfGraph);
        SetRefNumber(m_cdpCdma2kViewContainer.ViewIqSymbolPolarDownlink.SymbolPowerGraph.SymbPowerGraph);
        SetRefNumber(m_cdpCdma2kViewContainer.ViewIqSymbolPolarDownlink.IqPolarGraph.IqPolarGraph);

        HookMarkerNumChangedEvent(m_cdpCdma2kViewContainer.ViewIqSymbolPolarDownlink.CdpGraph.CodeDomainOvsfGraph, cdpGraphDownlinkSelectMarkerNumChanged);
        HookMarkerNumChangedEvent(m_cdpCdma2kViewContainer.ViewIqSymbolPolarDownlink.SymbolPowerGraph.SymbPowerGraph, symbolPowerGraphDownlinkSelectMarkerNumChanged);
        HookMarkerNumChangedEvent(m_cdpCdma2kViewContainer.ViewIqSymbolPolarDownlink.IqPolarGraph.IqPolarGraph, iqPolarGraphDownlinkSelectMarkerNumChanged);
        HookMarkerXChangedEvent(m_cdpCdma2kViewContainer.ViewIqSymbolPolarDownlink.CdpGraph.CodeDomainOvsfGraph, codeDomainSelectMarkerXChanged);
        HookMarkerXChangedEvent(m_cdpCdma2kViewContainer.ViewIqSymbolPolarDownlink.SymbolPowerGraph.SymbPowerGraph, codeDomainSelectMarkerXChanged);

        m_cdpCdma2kViewContainer.ViewIqSymbolPolarDownlink.CdpGraph.TraceRefreshed += codeDomainGraphTraceRefreshed;
        m_cdpCdma2kViewContainer.ViewIqSymbolPolarDownlink.SymbolPowerGraph.TraceRefreshed += codeDomainGraphTraceRefreshed;
        m_cdpCdma2kViewContainer.ViewIqSymbolPolarDownlink.IqPolarGraph.TraceRefreshed += codeDomainGraphTraceRefreshed;

      }
      else if (rv is DemodBitsViewDownlink)
      {
        // demod bits for downlink
        m_graphCdpDownlink.Add(m_cdpCdma2kViewContainer.ViewDemodBitsDownlink.CdpGraph.CodeDomainOvsfGraph);
        codeDomainGraph.Add(m_cdpCdma2kViewContainer.ViewDemodBitsDownlink.CdpGraph.CodeDomainOvsfGraph);

        m_graphSymbolPowerDownlink.Add(m_cdpCdma2kViewContainer.ViewDemodBitsDownlink.SymbolPowerGraph.SymbPowerGraph);

        SetRefNumber(m_cdpCdma2kViewContainer.ViewDemodBitsDownlink.CdpGraph.CodeDomainOvsfGraph);
        SetRefNumber(m_cdpCdma2kViewContainer.ViewDemodBitsDownlink.SymbolPowerGraph.SymbPowerGraph);

        HookMarkerNumChangedEvent(m_cdpCdma2kViewContainer.ViewDemodBitsDownlink.CdpGraph.CodeDomainOvsfGraph, cdpGraphDownlinkSelectMarkerNumChanged);
        HookMarkerNumChangedEvent(m_cdpCdma2kViewContainer.ViewDemodBitsDownlink.SymbolPowerGraph.SymbPowerGraph, symbolPowerGraphDownlinkSelectMarkerNumChanged);

        HookMarkerXChangedEvent(m_cdpCdma2kViewContainer.ViewDemodBitsDownlink.CdpGraph.CodeDomainOvsfGraph, codeDomainSelectMarkerXChanged);
        HookMarkerXChangedEvent(m_cdpCdma2kViewContainer.ViewDemodBitsDownlink.SymbolPowerGraph.SymbPowerGraph, codeDomainSelectMarkerXChanged);

        m_cdpCdma2kViewContainer.ViewDemodBitsDownlink.CdpGraph.TraceRefreshed += codeDomainGraphTraceRefreshed;
        m_cdpCdma2kViewContainer.ViewDemodBitsDownlink.SymbolPowerGraph.TraceRefreshed += codeDomainGraphTraceRefreshed;
      }
      else if (rv is CdpAndMetricsViewUplink)
      {
        m_graphCdpUplink.Add(m_cdpCdma2kViewContainer.ViewCdpAndMetricsUplink.CdpGraphIqPhase.CdpOvsfGraphIPhase);
        m_graphCdpUplink.Add(m_cdpCdma2kViewContainer.ViewCdpAndMetricsUplink.CdpGraphIqPhase.CdpOvsfGraphQPhase);

        SetRefNumber(m_cdpCdma2kViewContainer.ViewCdpAndMetricsUplink.CdpGraphIqPhase.CdpOvsfGraphIPhase);
        SetRefNumber(m_cdpCdma2kViewContainer.ViewCdpAndMetricsUplink.CdpGraphIqPhase.CdpOvsfGraphQPhase);

        HookMarkerNumChangedEvent(m_cdpCdma2kViewContainer.ViewCdpAndMetricsUplink.CdpGraphIqPhase.CdpOvsfGraphIPhase, cdpGraphDownlinkSelectMarkerNumChanged);
        HookMarkerNumChangedEvent(m_cdpCdma2kViewContainer.ViewCdpAndMetricsUplink.CdpGraphIqPhase.CdpOvsfGraphQPhase, cdpGraphDownlinkSelectMarkerNumChanged);

        HookMarkerXChangedEvent(m_cdpCdma2kViewContainer.ViewCdpAndMetricsUplink.CdpGraphIqPhase.CdpOvsfGraphIPhase, codeDomainSelectMarkerXChanged);
        HookMarkerXChangedEvent(m_cdpCdma2kViewContainer.ViewCdpAndMetricsUplink.CdpGraphIqPhase.CdpOvsfGraphQPhase, codeDomainSelectMarkerXChanged);

        m_cdpCdma2kViewContainer.ViewCdpAndMetricsUplink.CdpGraphIqPhase.TraceRefreshed += codeDomainGraphTraceRefreshed;
      }
      else if (rv is CdpAndCdeViewUplink)
      {
        //uplink
        m_graphCdpUplink.Add(m_cdpCdma2kViewContainer.ViewCdpAndCdeUplink.CdpGraphIqPhase.CdpOvsfGraphIPhase);
        m_graphCdpUplink.Add(m_cdpCdma2kViewContainer.ViewCdpAndCdeUplink.CdpGraphIqPhase.CdpOvsfGraphQPhase);

        m_graphCdeUplink.Add(m_cdpCdma2kViewContainer.ViewCdpAndCdeUplink.CdeGraphIqPhase.CdpOvsfGraphIPhase);
        m_graphCdeUplink.Add(m_cdpCdma2kViewContainer.ViewCdpAndCdeUplink.CdeGraphIqPhase.CdpOvsfGraphQPhase);

        SetRefNumber(m_cdpCdma2kViewContainer.ViewCdpAndCdeUplink.CdpGraphIqPhase.CdpOvsfGraphIPhase);
        SetRefNumber(m_cdpCdma2kViewContainer.ViewCdpAndCdeUplink.CdpGraphIqPhase.CdpOvsfGraphQPhase);
        SetRefNumber(m_cdpCdma2kViewContainer.ViewCdpAndCdeUplink.CdeGraphIqPhase.CdpOvsfGraphIPhase);
        SetRefNumber(m_cdpCdma2kViewContainer.ViewCdpAndCdeUplink.CdeGraphIqPhase.CdpOvsfGraphQPhase);

        HookMarkerNumChangedEvent(m_cdpCdma2kViewContainer.ViewCdpAndCdeUplink.CdpGraphIqPhase.CdpOvsfGraphIPhase, cdpGraphDownlinkSelectMarkerNumChanged);
        HookMarkerNumChangedEvent(m_cdpCdma2kViewContainer.ViewCdpAndCdeUplink.CdpGraphIqPhase.CdpOvsfGraphQPhase, cdpGraphDownlinkSelectMarkerNumChanged);
        HookMarkerNumChangedEvent(m_cdpCdma2kViewContainer.ViewCdpAndCdeUplink.CdeGraphIqPhase.CdpOvsfGraphIPhase, cdeGraphDownlinkSelectMarkerNumChangedHandler);
        HookMarkerNumChangedEvent(m_cdpCdma2kViewContainer.ViewCdpAndCdeUplink.CdeGraphIqPhase.CdpOvsfGraphQPhase, cdeGraphDownlinkSelectMarkerNumChangedHandler);

        HookMarkerXChangedEvent(m_cdpCdma2kViewContainer.ViewCdpAndCdeUplink.CdpGraphIqPhase.CdpOvsfGraphIPhase, codeDomainSelectMarkerXChanged);
        HookMarkerXChangedEvent(m_cdpCdma2kViewContainer.ViewCdpAndCdeUplink.CdpGraphIqPhase.CdpOvsfGraphQPhase, codeDomainSelectMarkerXChanged);
        HookMarkerXChangedEvent(m_cdpCdma2kViewContainer.ViewCdpAndCdeUplink.CdeGraphIqPhase.CdpOvsfGraphIPhase, codeDomainSelectMarkerXChanged);
        HookMarkerXChangedEvent(m_cdpCdma2kViewContainer.ViewCdpAndCdeUplink.CdeGraphIqPhase.CdpOvsfGraphQPhase, codeDomainSelectMarkerXChanged);

        m_cdpCdma2kViewContainer.ViewCdpAndCdeUplink.CdpGraphIqPhase.TraceRefreshed += codeDomainGraphTraceRefreshed;
        m_cdpCdma2kViewContainer.ViewCdpAndCdeUplink.CdeGraphIqPhase.TraceRefreshed += codeDomainGraphTraceRefreshed;

      }
      else if (rv is IqSymbolPolarViewUplink)
      {
        // uplink
        m_graphCdpUplink.Add(m_cdpCdma2kViewContainer.ViewIqSymbolPolarUplink.CdpGraphIqPhase.CdpOvsfGraphIPhase);
        m_graphCdpUplink.Add(m_cdpCdma2kViewContainer.ViewIqSymbolPolarUplink.CdpGraphIqPhase.CdpOvsfGraphQPhase);

        m_graphSymbolPowerUplink.Add(m_cdpCdma2kViewContainer.ViewIqSymbolPolarUplink.SymbolPowerGraph.SymbPowerGraph);
        m_graphIqPolarUplink.Add(m_cdpCdma2kViewContainer.ViewIqSymbolPolarUplink.IqPolarGraph.IqPolarGraph);

        SetRefNumber(m_cdpCdma2kViewContainer.ViewIqSymbolPolarUplink.CdpGraphIqPhase.CdpOvsfGraphIPhase);
        SetRefNumber(m_cdpCdma2kViewContainer.ViewIqSymbolPolarUplink.CdpGraphIqPhase.CdpOvsfGraphQPhase);
        SetRefNumber(m_cdpCdma2kViewContainer.ViewIqSymbolPolarUplink.SymbolPowerGraph.SymbPowerGraph);
        SetRefNumber(m_cdpCdma2kViewContainer.ViewIqSymbolPolarUplink.IqPolarGraph.IqPolarGraph);

        HookMarkerNumChangedEvent(m_cdpCdma2kViewContainer.ViewIqSymbolPolarUplink.CdpGraphIqPhase.CdpOvsfGraphIPhase, cdpGraphDownlinkSelectMarkerNumChanged);
        HookMarkerNumChangedEvent(m_cdpCdma2kViewContainer.ViewIqSymbolPolarUplink.CdpGraphIqPhase.CdpOvsfGraphQPhase, cdpGraphDownlinkSelectMarkerNumChanged);
        HookMarkerNumChangedEvent(m_cdpCdma2kViewContainer.ViewIqSymbolPolarUplink.SymbolPowerGraph.SymbPowerGraph, symbolPowerGraphDownlinkSelectMarkerNumChanged);
        HookMarkerNumChangedEvent(m_cdpCdma2kViewContainer.ViewIqSymbolPolarUplink.IqPolarGraph.IqPolarGraph, iqPolarGraphDownlinkSelectMarkerNumChanged);

        HookMarkerXChangedEvent(m_cdpCdma2kViewContainer.ViewIqSymbolPolarUplink.CdpGraphIqPhase.CdpOvsfGraphIPhase, codeDomainSelectMarkerXChanged);
        HookMarkerXChangedEvent(m_cdpCdma2kViewContainer.ViewIqSymbolPolarUplink.CdpGraphIqPhase.CdpOvsfGraphQPhase, codeDomainSelectMarkerXChanged);
        HookMarkerXChangedEvent(m_cdpCdma2kViewContainer.ViewIqSymbolPolarUplink.SymbolPowerGraph.SymbPowerGraph, codeDomainSelectMarkerXChanged);

        m_cdpCdma2kViewContainer.ViewIqSymbolPolarUplink.CdpGraphIqPhase.TraceRefreshed += codeDomainGraphTraceRefreshed;
        m_cdpCdma2kViewContainer.ViewIqSymbolPolarUplink.SymbolPowerGraph.TraceRefreshed += codeDomainGraphTraceRefreshed;
        m_cdpCdma2kViewContainer.ViewIqSymbolPolarUplink.IqPolarGraph.TraceRefreshed += codeDomainGraphTraceRefreshed;
      }
      else if (rv is DemodBitsViewUplink)
      {
        // demod bits for uplink
        m_graphCdpUplink.Add(m_cdpCdma2kViewContainer.ViewDemodBitsUplink.CdpGraphIqPhase.CdpOvsfGraphIPhase);
        m_graphCdpUplink.Add(m_cdpCdma2kViewContainer.ViewDemodBitsUplink.CdpGraphIqPhase.CdpOvsfGraphQPhase);
        
        m_graphSymbolPowerUplink.Add(m_cdpCdma2kViewContainer.ViewDemodBitsUplink.SymbolPowerGraph.SymbPowerGraph);

        SetRefNumber(m_cdpCdma2kViewContainer.ViewDemodBitsUplink.CdpGraphIqPhase.CdpOvsfGraphIPhase);
        SetRefNumber(m_cdpCdma2kViewContainer.ViewDemodBitsUplink.CdpGraphIqPhase.CdpOvsfGraphQPhase);
        SetRefNumber(m_cdpCdma2kViewContainer.ViewDemodBitsUplink.SymbolPowerGraph.SymbPowerGraph);

        HookMarkerNumChangedEvent(m_cdpCdma2kViewContainer.ViewDemodBitsUplink.CdpGraphIqPhase.CdpOvsfGraphIPhase, cdpGraphDownlinkSelectMarkerNumChanged);
        HookMarkerNumChangedEvent(m_cdpCdma2kViewContainer.ViewDemodBitsUplink.CdpGraphIqPhase.CdpOvsfGraphQPhase, cdpGraphDownlinkSelectMarkerNumChanged);
        HookMarkerNumChangedEvent(m_cdpCdma2kViewContainer.ViewDemodBitsUplink.SymbolPowerGraph.SymbPowerGraph, symbolPowerGraphDownlinkSelectMarkerNumChanged);

        HookMarkerXChangedEvent(m_cdpCdma2kViewContainer.ViewDemodBitsUplink.CdpGraphIqPhase.CdpOvsfGraphIPhase, codeDomainSelectMarkerXChanged);
        HookMarkerXChangedEvent(m_cdpCdma2kViewContainer.ViewDemodBitsUplink.CdpGraphIqPhase.CdpOvsfGraphQPhase, codeDomainSelectMarkerXChanged);
        HookMarkerXChangedEvent(m_cdpCdma2kViewContainer.ViewDemodBitsUplink.SymbolPowerGraph.SymbPowerGraph, codeDomainSelectMarkerXChanged);

        m_cdpCdma2kViewContainer.ViewDemodBitsUplink.CdpGraphIqPhase.TraceRefreshed += codeDomainGraphTraceRefreshed;
        m_cdpCdma2kViewContainer.ViewDemodBitsUplink.SymbolPowerGraph.TraceRefreshed += codeDomainGraphTraceRefreshed;
      }
      // Error
      else if (rv is IqErrorView)
      {
        // Error graphs get their own selection handlers but share CodeDomain_SelectMarkerXChanged,
        // and their refresh event comes from each graph's IqErrorGraphHandler rather than from a
        // panel.
        m_graphMagError.Add(m_cdpCdma2kViewContainer.ViewIqError.MagErrorVsSymbolGraph.IqErrorVsSymbolGraph);
        m_graphPhaseError.Add(m_cdpCdma2kViewContainer.ViewIqError.PhaseErrorVsSymbolGraph.IqErrorVsSymbolGraph);
        m_graphEvm.Add(m_cdpCdma2kViewContainer.ViewIqError.EvmVsSymbolGraph.IqErrorVsSymbolGraph);

        SetRefNumber(m_cdpCdma2kViewContainer.ViewIqError.MagErrorVsSymbolGraph.IqErrorVsSymbolGraph);
        SetRefNumber(m_cdpCdma2kViewContainer.ViewIqError.PhaseErrorVsSymbolGraph.IqErrorVsSymbolGraph);
        SetRefNumber(m_cdpCdma2kViewContainer.ViewIqError.EvmVsSymbolGraph.IqErrorVsSymbolGraph);

        HookMarkerNumChangedEvent(m_cdpCdma2kViewContainer.ViewIqError.MagErrorVsSymbolGraph.IqErrorVsSymbolGraph, MagErrorGraph_SelectMarkerNumChanged);
        HookMarkerNumChangedEvent(m_cdpCdma2kViewContainer.ViewIqError.PhaseErrorVsSymbolGraph.IqErrorVsSymbolGraph, PhaseErrorGraph_SelectMarkerNumChanged);
        HookMarkerNumChangedEvent(m_cdpCdma2kViewContainer.ViewIqError.EvmVsSymbolGraph.IqErrorVsSymbolGraph, EvmGraph_SelectMarkerNumChanged);

        HookMarkerXChangedEvent(m_cdpCdma2kViewContainer.ViewIqError.MagErrorVsSymbolGraph.IqErrorVsSymbolGraph, codeDomainSelectMarkerXChanged);
        HookMarkerXChangedEvent(m_cdpCdma2kViewContainer.ViewIqError.PhaseErrorVsSymbolGraph.IqErrorVsSymbolGraph, codeDomainSelectMarkerXChanged);
        HookMarkerXChangedEvent(m_cdpCdma2kViewContainer.ViewIqError.EvmVsSymbolGraph.IqErrorVsSymbolGraph, codeDomainSelectMarkerXChanged);

        m_cdpCdma2kViewContainer.ViewIqError.MagErrorVsSymbolGraph.IqErrorGraphHandler.TraceRefreshed += codeDomainGraphTraceRefreshed;
        m_cdpCdma2kViewContainer.ViewIqError.PhaseErrorVsSymbolGraph.IqErrorGraphHandler.TraceRefreshed += codeDomainGraphTraceRefreshed;
        m_cdpCdma2kViewContainer.ViewIqError.EvmVsSymbolGraph.IqErrorGraphHandler.TraceRefreshed += codeDomainGraphTraceRefreshed;
      }

      // set initial marker type
      for(int i=0; i<MARKER_NUM; i++)
        this.SetMarkerType(codeDomainGraph, MarkerMode.Off, i);

      // default is code like others
      for (int i = 0; i < m_graphCdpUplink.Count; i++)
        m_graphCdpUplink[i].MarkerReadOut.IsExternalVisibleControl = true;

      // Like the CDP uplink graphs just before, the CDE uplink graphs are flagged with
      // IsExternalVisibleControl; the visibility itself is then set by SetMarkerType,
      // UpdateCodeDomain, ResetSelectedMarker and UpdateTraceOnGraph, which switch the readout on
      // only for the even-position (I) graph of each pair.
      for (int i = 0; i < m_graphCdeUplink.Count; i++)
        m_graphCdeUplink[i].MarkerReadOut.IsExternalVisibleControl = true;
    }
    #endregion

    #region  PRIVATE METHODS

    // a specifical way to set RefNumber
    private void SetRefNumber(DisplayBase graph)
    {
      // Ties every marker of the graph to its first trace and chains the references: marker j
      // (0-based) refers to marker number j+2, so marker 1 refers to 2, marker 11 to 12, and the
      // last marker wraps to 1. The graph must have at least MARKER_NUM markers, each a
      // BasicMarker.
      for (int j = 0; j < MARKER_NUM; j++)
      {
        ((BasicMarker)graph.Markers[j]).TraceData = graph.Traces[0];

        if(j !=(MARKER_NUM-1))
          graph.Markers[j].RefNumber = j + 2; // HADM-RD scale #3
        else
          graph.Markers[j].RefNumber = 1;
      }
    }

    // because display and contrainer are different, when display is closed, marker set to containder is not discarded...
    // you must manually unregister it here
    private void DisconnectEvents()
    {
      // DisconnectEvents removes the same measurement subscriptions as UnInitializeEvents, then
      // unhooks every graph event added by InitializeGraph; removal works with newly built
      // EventHandler objects because delegates compare equal by target and method. It is reached
      // only from Dispose(true).
      if (null != m_cdpCdma2kMeasurement)
      {
        m_cdpCdma2kMeasurement.OnMarkerMax -= m_markerMaxEventHandler;
        m_cdpCdma2kMeasurement.OnMarkerNextLower -= m_markerNextLowerEventHandler;
        m_cdpCdma2kMeasurement.OnMarkerNextHigher -= m_markerNextHigherEventHandler;
        m_cdpCdma2kMeasurement.OnMarkerNextLeft -= m_markerNextLeftEventHandler;
        m_cdpCdma2kMeasurement.OnMarkerNextRight -= m_markerNextRightEventHandler;
        m_cdpCdma2kMeasurement.OnMarkerPkToPk -= m_markerPkToPkEventHandler;
        m_cdpCdma2kMeasurement.OnMarkerMin -= m_markerMinEventHandler;
        m_cdpCdma2kMeasurement.OnMarkerDespread -= m_markerDespreadEventHandler;
      }

      // marker handller in order to correspond to normal marker like others..
      UnHookMarkerNumChangedEvent(m_graphCdpDownlink, new EventHandler(CdpGraphDownlink_SelectMarkerNumChanged));
      UnHookMarkerNumChangedEvent(m_graphCdeDownlink, new EventHandler(CdeGraphDownlink_SelectMarkerNumChanged));
      UnHookMarkerNumChangedEvent(m_graphSymbolPowerDownlink, new EventHandler(SymbolPowerGraphDownlink_SelectMarkerNumChanged));
      UnHookMarkerNumChangedEvent(m_graphIqPolarDownlink, new EventHandler(IqPolarGraphDownlink_SelectMarkerNumChanged));

      // Uplink lists are unhooked with the downlink-named handlers because InitializeGraph hooked
      // those same handlers on them.
      UnHookMarkerNumChangedEvent(m_graphCdpUplink, new EventHandler(CdpGraphDownlink_SelectMarkerNumChanged));
      UnHookMarkerNumChangedEvent(m_graphCdeUplink, new EventHandler(CdeGraphDownlink_SelectMarkerNumChanged));
      UnHookMarkerNumChangedEvent(m_graphSymbolPowerUplink, new EventHandler(SymbolPowerGraphDownlink_SelectMarkerNumChanged));
      UnHookMarkerNumChangedEvent(m_graphIqPolarUplink, new EventHandler(IqPolarGraphDownlink_SelectMarkerNumChanged));

      UnHookMarkerNumChangedEvent(m_graphMagError, new EventHandler(MagErrorGraph_SelectMarkerNumChanged));
      UnHookMarkerNumChangedEvent(m_graphPhaseError, new EventHandler(PhaseErrorGraph_SelectMarkerNumChanged));
      UnHookMarkerNumChangedEvent(m_graphEvm, new EventHandler(EvmGraph_SelectMarkerNumChanged));

      // The IQ polar lists are not in this group because InitializeGraph never hooks the X-change
      // handler on IQ polar graphs.
      UnHookMarkerXChangedEvent(this.m_graphCdpDownlink, new EventHandler(CodeDomain_SelectMarkerXChanged));
      UnHookMarkerXChangedEvent(this.m_graphCdeDownlink, new EventHandler(CodeDomain_SelectMarkerXChanged));
      UnHookMarkerXChangedEvent(this.m_graphSymbolPowerDownlink, new EventHandler(CodeDomain_SelectMarkerXChanged));
      UnHookMarkerXChangedEvent(this.m_graphCdpUplink, new EventHandler(CodeDomain_SelectMarkerXChanged));
      UnHookMarkerXChangedEvent(this.m_graphCdeUplink, new EventHandler(CodeDomain_SelectMarkerXChanged));
      UnHookMarkerXChangedEvent(this.m_graphSymbolPowerUplink, new EventHandler(CodeDomain_SelectMarkerXChanged));
      UnHookMarkerXChangedEvent(this.m_graphMagError, new EventHandler(CodeDomain_SelectMarkerXChanged));
      UnHookMarkerXChangedEvent(this.m_graphPhaseError, new EventHandler(CodeDomain_SelectMarkerXChanged));
      UnHookMarkerXChangedEvent(this.m_graphEvm, new EventHandler(CodeDomain_SelectMarkerXChanged));

      // unhook TraceRefresh
      UnHookTraceRefreshEventToGraphs();
    }

    // Method to hook SelectMarkerNumChanged function.
    private void HookMarkerNumChangedEvent(DisplayBase graph, EventHandler selectMarkerNumChanged)
    {
      graph.SelectMarkerNumChanged += selectMarkerNumChanged;
    }

    private void UnHookMarkerNumChangedEvent(List<DisplayBase> graphArray, EventHandler selectMarkerNumChanged)
    {
      int length = graphArray.Count;
      for (int i = 0; i < length; i++)
        graphArray[i].SelectMarkerNumChanged -= selectMarkerNumChanged;
    }

    // Method to hook SelectMarkerXChanged function
    private void HookMarkerXChangedEvent(DisplayBase graph, EventHandler selectMarkerXChanged)
    {
      graph.SelectMarkerXChanged += selectMarkerXChanged;
    }

    private void UnHookMarkerXChangedEvent(List<DisplayBase> graphArray, EventHandler selectMarkerXChanged)
    {
      int length = graphArray.Count;
      for (int i = 0; i < length; i++)
        graphArray[i].SelectMarkerXChanged -= selectMarkerXChanged;
    }

    // Method to unhook TraceRefreshed function
    private void UnHookTraceRefreshEventToGraphs()
    {
      // Each view property is checked for null before its graphs are touched; the handler object
      // is rebuilt here and still matches the one added in InitializeGraph by delegate equality.
      EventHandler codeDomainGraphTraceRefreshed = new EventHandler(CodeDomainGraph_TraceRefreshed);
        
      //
      // downlink
      //

      // lower panel : code domain power
      if (null != m_cdpCdma2kViewContainer.ViewCdpAndMetricsDownlink)
        m_cdpCdma2kViewContainer.ViewCdpAndMetricsDownlink.CdpGraph.TraceRefreshed -= codeDomainGraphTraceRefreshed;

      // lower panel : code domain error
      if (null != m_cdpCdma2kViewContainer.ViewCdpAndCdeDownlink)
      {
        m_cdpCdma2kViewContainer.ViewCdpAndCdeDownlink.CdpGraph.TraceRefreshed -= codeDomainGraphTraceRefreshed;
        m_cdpCdma2kViewContainer.ViewCdpAndCdeDownlink.CdeGraph.TraceRefreshed -= codeDomainGraphTraceRefreshed;
      }

      // lower panel : I/Q polar
      if (null != m_cdpCdma2kViewContainer.ViewIqSymbolPolarDownlink)
      {
        m_cdpCdma2kViewContainer.ViewIqSymbolPolarDownlink.CdpGraph.TraceRefreshed -= codeDomainGraphTraceRefreshed;
        m_cdpCdma2kViewContainer.ViewIqSymbolPolarDownlink.SymbolPowerGraph.TraceRefreshed -= codeDomainGraphTraceRefreshed;
        m_cdpCdma2kViewContainer.ViewIqSymbolPolarDownlink.IqPolarGraph.TraceRefreshed -= codeDomainGraphTraceRefreshed;
      }

      // low panel : demod bits
      if (null != m_cdpCdma2kViewContainer.ViewDemodBitsDownlink)
      {
        m_cdpCdma2kViewContainer.ViewDemodBitsDownlink.CdpGraph.TraceRefreshed -= codeDomainGraphTraceRefreshed;
        m_cdpCdma2kViewContainer.ViewDemodBitsDownlink.SymbolPowerGraph.TraceRefreshed -= codeDomainGraphTraceRefreshed;
      }

      //
      // uplink
      //
      // lower panel
      if (null != m_cdpCdma2kViewContainer.ViewCdpAndMetricsUplink)
        m_cdpCdma2kViewContainer.ViewCdpAndMetricsUplink.CdpGraphIqPhase.TraceRefreshed -= codeDomainGraphTraceRefreshed;

      if (null != m_cdpCdma2kViewContainer.ViewCdpAndCdeUplink)
      {
        m_cdpCdma2kViewContainer.ViewCdpAndCdeUplink.CdpGraphIqPhase.TraceRefreshed -= codeDomainGraphTraceRefreshed;
        m_cdpCdma2kViewContainer.ViewCdpAndCdeUplink.CdeGraphIqPhase.TraceRefreshed -= codeDomainGraphTraceRefreshed;
      }

      if (null != m_cdpCdma2kViewContainer.ViewIqSymbolPolarUplink)
      {
        m_cdpCdma2kViewContainer.ViewIqSymbolPolarUplink.CdpGraphIqPhase.TraceRefreshed -= codeDomainGraphTraceRefreshed;
        m_cdpCdma2kViewContainer.ViewIqSymbolPolarUplink.SymbolPowerGraph.TraceRefreshed -= codeDomainGraphTraceRefreshed;
        m_cdpCdma2kViewContainer.ViewIqSymbolPolarUplink.IqPolarGraph.TraceRefreshed -= codeDomainGraphTraceRefreshed;
      }

      if (null != m_cdpCdma2kViewContainer.ViewDemodBitsUplink)
      {
        m_cdpCdma2kViewContainer.ViewDemodBitsUplink.CdpGraphIqPhase.TraceRefreshed -= codeDomainGraphTraceRefreshed;
        m_cdpCdma2kViewContainer.ViewDemodBitsUplink.SymbolPowerGraph.TraceRefreshed -= codeDomainGraphTraceRefreshed;
      }

      // Error
      if (null != m_cdpCdma2kViewContainer.ViewIqError)
      {
        m_cdpCdma2kViewContainer.ViewIqError.MagErrorVsSymbolGraph.IqErrorGraphHandler.TraceRefreshed -= codeDomainGraphTraceRefreshed;
        m_cdpCdma2kViewContainer.ViewIqError.PhaseErrorVsSymbolGraph.IqErrorGraphHandler.TraceRefreshed -= codeDomainGraphTraceRefreshed;
        m_cdpCdma2kViewContainer.ViewIqError.EvmVsSymbolGraph.IqErrorGraphHandler.TraceRefreshed -= codeDomainGraphTraceRefreshed;
      }
    }

    // Method to set seletced marker
    private void SetSelectedMarker(List<DisplayBase> graphArray, int selectedMarker)
    {
      // Sets the 1-based selected marker number on every graph in the list; an empty list does
      // nothing.
      int count = graphArray.Count;
      for (int i = 0; i < count; i++)
      {
        graphArray[i].SelectedMarker = selectedMarker;
      }
    }

    // Method to set X posoition in absolute X value
    private void SetAbsX(DisplayBase[] graphArray, double absX, int markerIndex)
    {
      // Array form: writes absX straight into graph X for one 0-based marker on every graph, with
      // none of the mobile or symbol scaling that UpdateTraceOnGraph applies.
      int count = graphArray.Length;
      for (int i = 0; i < count; i++)
      {
        graphArray[i].Markers[markerIndex].X = absX;
      }
    }

    // Method to set one marker's y value like results y value(maintain this as much as possible!).
    private void SetY(List<DisplayBase> graphArray, double y, int markerIndex)
    {
      // Writes the same Y to one 0-based marker on every graph; MarkerAbsXArray_ValueChanged uses
      // it for both stored and fake-trace Y values.
      int count = graphArray.Count;
      for (int i = 0; i < count; i++)
      {
        graphArray[i].Markers[markerIndex].Y = y;
      }
    }

    // Method to update according to marker type
    private void UpdateGraph(List<DisplayBase> graphArray, int markerIndex)
    {
      // Asks each graph's marker to recompute itself; used for delta markers whose own or
      // reference Y is NaN, where no explicit Y can be written.
      int count = graphArray.Count;
      for (int i = 0; i < count; i++)
      {
        graphArray[i].Markers[markerIndex].Update();
      }
    }

    // Method to set Marker tracedata and label in graph
    private void SetMarkerType(List<DisplayBase> graphArray, MarkerMode markerType, int markerIndex)
    {
      // Sets the mode of one 0-based marker on every graph in the list. The readout rule tests the
      // selected marker's trace, not markerIndex's, and acts only on non-base radios with code
      // traces: any mode but Off shows the readout on even-position (I) graphs and leaves odd ones
      // untouched, while Off hides it on every graph.
      int count = graphArray.Count;
      for (int i = 0; i < count; i++)
      {
        graphArray[i].Markers[markerIndex].Mode = markerType;

        // Since in 2k composite, chip power is displayed in symbol trace, this is necessary.
        MarkerTrace trace = GetTraceSelected();

        if (MarkerTrace.CodePower == trace ||
            MarkerTrace.CodeError == trace)
        {
          if (!IsBase())
          {
            if (!MarkerMode.Off.Equals(markerType))
            {
              if (0 == i % 2)
                graphArray[i].MarkerReadOut.Visible = true;
            }
            else
            {
              graphArray[i].MarkerReadOut.Visible = false;
            }
          }

        }
      }
    }

    /// <summary>
    /// Array variant of the method above that takes the trace to test from the caller instead of
    /// the selected marker, with the same even/odd readout rule for non-base code traces.
    /// </summary>
    private void SetMarkerType(DisplayBase[] graphArray, MarkerMode markerType, int markerIndex, MarkerTrace theTrace)
    {
      int count = graphArray.Length;
      for (int i = 0; i < count; i++)
      {
        graphArray[i].Markers[markerIndex].Mode = markerType;

        // Since in 2k composite, chip power is displayed in symbol trace, this is necessary.
        if (MarkerTrace.CodePower == theTrace ||
            MarkerTrace.CodeError == theTrace)
        {
          if (!IsBase())
          {
            if (!MarkerMode.Off.Equals(markerType))
            {
              if (0 == i % 2)
                graphArray[i].MarkerReadOut.Visible = true;
            }
            else
            {
              graphArray[i].MarkerReadOut.Visible = false;
            }
          }
        }
      }
    }

    // Method to set Marker trace and label in graph
    private void SetTraces(List<DisplayBase> graphArray, int index, int markerIndex)
    {
      // Picks the trace a marker follows: the value MARKER_NUM - 1 (11) selects the graph's second
      // trace and any other value its first. A graph whose chosen trace has no valid points keeps
      // its previous trace data.
      int traceIndex = (index == (MARKER_NUM - 1)) ? 1 : 0; // 1:code error,0:others
      int count = graphArray.Count;
      for (int i = 0; i < count; i++)
      {
        if (graphArray[i].Traces[traceIndex].NumValidPoints != 0)
          ((BasicMarker)graphArray[i].Markers[markerIndex]).TraceData = graphArray[i].Traces[traceIndex];
      }
    }

    // Method to set reference trace number
    private void SetRefNumber(List<DisplayBase> graphArray, int refNumber, int markerIndex)
    {
      // Writes a reference marker number to one 0-based marker on every graph.
      int count = graphArray.Count;
      for (int i = 0; i < count; i++)
      {
        graphArray[i].Markers[markerIndex].RefNumber = refNumber;
      }
    }

    // Method to set X value for y array updating
    // This value is the final result X value in units of changed x
    // In cdp, it is set in graph as X only, not multiplied by 64 for slot indepedance
    private void SetSelectMarkerX(List<DisplayBase> graphArray)
    {
      // Reads the selected marker's X from the first graph of the list and stores it back as the
      // trace-unit X in m_markerAbsXArray. Mobile code traces halve it (graph X 26 gives 13),
      // symbol power traces divide by the code level (graph X 48 with code level 16 gives 3), and
      // everything else is stored unchanged. This is the inverse of the scaling in
      // UpdateTraceOnGraph; the list must hold at least one graph.
      int count = graphArray.Count;
      int graphIdx = 0;

      // Put symbol number into M X value also because marker might be partially off 
      // screen in zoom mode.
      Boolean isMobile = IsMobile();
      if ((MarkerTrace.CodePower == m_markerTraceArray[m_selectedMarker.Value - 1].Value ||
          MarkerTrace.CodeError == m_markerTraceArray[m_selectedMarker.Value - 1].Value) && (isMobile))
      {     
        m_markerAbsXArray[m_selectedMarker.Value - 1].Value = graphArray[graphIdx].Markers[m_selectedMarker.Value - 1].X / 2;
        return;
      }

      if ((MarkerTrace.SymbolPower == m_markerTraceArray[m_selectedMarker.Value - 1].Value) || (MarkerTrace.SymbolPowerAverage == m_markerTraceArray[m_selectedMarker.Value - 1].Value))
      {
        m_markerAbsXArray[m_selectedMarker.Value - 1].Value = graphArray[graphIdx].Markers[m_selectedMarker.Value - 1].X / m_codeLevel.Value;
        return;
      }

      m_markerAbsXArray[m_selectedMarker.Value - 1].Value = graphArray[graphIdx].Markers[m_selectedMarker.Value - 1].X;
    }

    /// <summary>
    /// markerIndex here is 1-based; the graph marker at markerIndex - 1 receives the x index on
    /// each graph.
    /// </summary>
    private void SetXIndex(DisplayBase[] graphArray, int xIndex, int markerIndex)
    {
      int count = graphArray.Length;
      for (int i = 0; i < count; i++)
      {
        graphArray[i].Markers[markerIndex - 1].XIndex = xIndex;
      }
    }

    // Method to return current radio Type
    private bool IsBase()
    {
      // True only for RadioDevice.Base. IsMobile below is not simply its negation: any other
      // device value makes both return false, in which case GetGraphByTrace still uses the uplink
      // lists but no code X is doubled.
      bool isBase;

      if (m_radioDevice.Value == RadioDevice.Base)
        isBase = true;
      else
        isBase = false;

      return isBase;
    }

    private bool IsMobile()
    {
      bool isMobile = false;

      if (RadioDevice.Mobile == m_radioDevice.Value)
        isMobile = true;

      return isMobile;
    }

    // Method to determine whether the graph is for an indicated trace.
    private bool IsGraphForTrace(DisplayBase graph, MarkerTrace trace)
    {
      // Matches the graph's Name against a trace: each graph name accepts one trace, except the
      // symbol power graph, which accepts both SymbolPower and SymbolPowerAverage.
      // UpdateTraceOnGraph uses this to decide which markers a graph displays.
      bool isGraphForTrace = false;

      if (NameStrings.GraphCodeDomainPower == graph.Name && MarkerTrace.CodePower == trace)
      {
        isGraphForTrace = true;
      }
      if (NameStrings.GraphCodeDomainError == graph.Name && MarkerTrace.CodeError == trace)
      {
        isGraphForTrace = true;
      }
      if (NameStrings.GraphSymbolMagError == graph.Name && MarkerTrace.MagnitudeError == trace)
      {
        isGraphForTrace = true;
      }
      if (NameStrings.GraphSymbolPhaseError == graph.Name && MarkerTrace.PhaseError == trace)
      {
        isGraphForTrace = true;
      }
      if (NameStrings.GraphSymbolEvm == graph.Name && MarkerTrace.Evm == trace)
      {
        isGraphForTrace = true;
      }

      if (NameStrings.GraphSymbolPower == graph.Name)
      {
        if (MarkerTrace.SymbolPower == trace ||
            MarkerTrace.SymbolPowerAverage == trace)
        {
          isGraphForTrace = true;
        }
      }

      if (NameStrings.GraphIqPolar == graph.Name && MarkerTrace.IqPolar == trace)
      {
        isGraphForTrace = true;
      }

      return isGraphForTrace;
    }

    // Method to return a list of graph of a display in MarkerHandler according to the trace indicated
    private List<DisplayBase> GetGraphByTrace(MarkerTrace trace)
    {
      // Base radios get the downlink lists and every other radio the uplink ones; both symbol
      // power traces share one list, the three error traces map to the shared error lists, and an
      // unknown trace falls back to the EVM list.
      List<DisplayBase> graphArray;

      if(IsBase())
      {
        switch (trace)
        {
          case MarkerTrace.CodePower:
            graphArray = m_graphCdpDownlink;
          break;
          case MarkerTrace.CodeError:
            graphArray = m_graphCdeDownlink;
          break;
          case MarkerTrace.SymbolPower:
            graphArray = m_graphSymbolPowerDownlink;
          break;
          case MarkerTrace.SymbolPowerAverage:
            graphArray = m_graphSymbolPowerDownlink;
          break;
          case MarkerTrace.Evm:
            graphArray = m_graphEvm;
            break;
          case MarkerTrace.PhaseError:
            graphArray = m_graphPhaseError;
            break;
          case MarkerTrace.MagnitudeError:
            graphArray = m_graphMagError;
            break;
          case MarkerTrace.IqPolar:
            graphArray = m_graphIqPolarDownlink;
          break;
          default:
            graphArray = m_graphEvm;                      // To avoid a warning when deploying from console
          break;
        }
      }
      else
      {
        switch (trace)
        {
          case MarkerTrace.CodePower:
            graphArray = m_graphCdpUplink;
            break;
          case MarkerTrace.CodeError:
            graphArray = m_graphCdeUplink;
            break;
          case MarkerTrace.SymbolPower:
            graphArray = m_graphSymbolPowerUplink;
            break;
          case MarkerTrace.SymbolPowerAverage:
            graphArray = m_graphSymbolPowerUplink;
            break;
          case MarkerTrace.Evm:
            graphArray = m_graphEvm;
            break;
          case MarkerTrace.PhaseError:
            graphArray = m_graphPhaseError;
            break;
          case MarkerTrace.MagnitudeError:
            graphArray = m_graphMagError;
            break;
          case MarkerTrace.IqPolar:
            graphArray = m_graphIqPolarUplink;
            break;
          default:
            graphArray = m_graphEvm;                      // To avoid a warning when deploying from console
            break;
        }
      }
      return graphArray;
    }


    // Method to return current selected trace value of marker
    private MarkerTrace GetTraceSelected()
    {
      // m_selectedMarker is 1-based, hence the subtraction; the stored enum value is cast directly
      // to MarkerTrace.
      MarkerTrace trace = (MarkerTrace)m_markerTraceArray[m_selectedMarker.Value - 1].Value;

      return trace;
    }

    // Method to return current trace type
    private MarkerTrace GetTraceByIndex(int index)
    {
      // index is 0-based here.
      MarkerTrace trace = (MarkerTrace)m_markerTraceArray[index].Value;

      return trace;
    }

    /// <summary>
    /// Whether the selected marker is on, using the same 1-based adjustment as GetTraceSelected.
    /// </summary>
    private bool GetMarkerStateSelected()
    {
      bool markerState = m_markerStateArray[m_selectedMarker.Value - 1].Value;

      return markerState;
    }

    private bool GetMarkerStateByIndex(int index)
    {
      bool markerState = m_markerStateArray[index].Value;

      return markerState;
    }

    // Method to return a list of graph of a display in MarkerHandler
    private List<DisplayBase> GetGraphSelected()
    {
      // get curretn trace
      MarkerTrace trace = GetTraceSelected();

      // get curretn candidate graphes
      List<DisplayBase> graphArray = GetGraphByTrace(trace);

      // The list depends on both the selected marker's trace and the current radio, so it can
      // differ between calls when either parameter changes.
      return graphArray;
    }

    /// <summary>
    /// index is 0-based; the same lookup as GetGraphSelected for an arbitrary marker.
    /// </summary>
    private List<DisplayBase> GetGraphByIndex(int index)
    {
      // get curretn trace
      MarkerTrace trace = (MarkerTrace)m_markerTraceArray[index].Value;

      // get curretn candidate graphes
      List<DisplayBase> graphArray = GetGraphByTrace(trace);

      return graphArray;
    }
    /// <summary>
    /// Puts every soft key of the collection into the Up state.
    /// </summary>
    private void ResetNButtonCollection(OneOfNButtonCollection buttonCollection)
    {
      foreach (SoftKey sk in buttonCollection)
      {
        sk.KeyState = SoftKeyStates.Up;
      }
    }

    /// <summary>
    /// Maps an integer trace choice to a position in m_traceArray: 3 to 2, 6 to 5, 7 to 6, 8 to 7,
    /// 9 to 8, 10 to 9, 11 to 10 and 13 to MARKER_NUM; any other value gives 2.
    /// </summary>
    private int GetTraceIndexByFakeMarkerTrace(int fakeMarkerTrace)
    {
      switch (fakeMarkerTrace)
      {
        case 3: return 2;
        case 6: return 5;
        case 7: return 6;
        case 8: return 7;
        case 10: return 9;
        case 11: return 10;
        case 13: return MARKER_NUM;
        case 9: return 8;
        default: return 2;
      }
    }
    // Common conversion method between marker trace and trace type
    private int MarkerTraceToIndex(MarkerTrace markerTrace)
    {
      // Position in m_traceArray holding each trace's data: CodePower 2, Evm 5, MagnitudeError 6,
      // PhaseError 7, IqPolar 8, SymbolPower 9, SymbolPowerAverage 10, CodeError MARKER_NUM;
      // unknown traces fall back to 2. Positions 3 and 4 hold the symbol rate and active-state
      // traces read elsewhere.
      switch (markerTrace)
      {
        case MarkerTrace.CodePower: return 2;
        case MarkerTrace.Evm: return 5;
        case MarkerTrace.MagnitudeError: return 6;
        case MarkerTrace.PhaseError: return 7;
        case MarkerTrace.IqPolar: return 8;
        case MarkerTrace.SymbolPower: return 9;
        case MarkerTrace.SymbolPowerAverage: return 10;
        case MarkerTrace.CodeError: return MARKER_NUM;

        // To avoid a warning when deploying from console
        default: return 2;
      }
    }

    // Method for stand alone refactory only,because x-index is not asined to graph
    private int GetMarkerXIndexFromGraphs(DisplayBase[] graphArray, int markerIndex)
    {
      // markerIndex is 1-based; only the first graph is read, so the array needs at least one
      // element.
      int xIndex = graphArray[0].Markers[markerIndex - 1].XIndex;
      return xIndex;
    }

    #region Method for peak search
    // Method to actually search best value in array for marker
    // Note that 'type' is short version comparing to CdmaOneView typeof(MarkerEnums.PeakSearchType), but content is same.
    public static int FindPeakIndexOvsfDomainHADMRD(double[] input, MarkerPeakSearchType type, int currentIndex, double[] activeState, double[] symbolWidth, bool isBase)
    {
      // Left/right step search for HADM code order: starting next to currentIndex, it returns the
      // nearest index whose activeState entry is above zero, or currentIndex when none exists.
      // Example: currentIndex 5 with activeState positive only at 2 and 9 gives 2 for Left and 9
      // for Right. input sets only the upper bound of the right scan, so activeState must be at
      // least as long as input.
      int peakIndex = currentIndex;

      // A missing or empty trace returns 0 regardless of currentIndex.
      if (null == input || input.Length == 0)
      {
        return 0;
      }

      int workingTemp = currentIndex;

      //HADM-RD: For Base (479 scales) and Mobile(64 scales) case
      switch (type)
      {
        case MarkerPeakSearchType.Left:

          // At index 0, or with a negative index, there is nothing to the left, so the marker
          // stays.
          if (workingTemp > 0)
          {
            for (int i = workingTemp - 1; i >= 0; i--)
            {
              if (activeState[i] > 0.0)
              {
                peakIndex = i;
                break;
              }
            }
          }
          else
          {
            peakIndex = currentIndex;
          }

          break;

        case MarkerPeakSearchType.Right:

          // The right scan stops at input.Length - 1; with a negative currentIndex the marker
          // stays.
          if (workingTemp >= 0)
          {
            for (int i = workingTemp + 1; i < input.Length; i++)
            {
              if (activeState[i] > 0.0)
              {
                peakIndex = i;
                break;
              }
            }
          }
          else
          {
            peakIndex = currentIndex;
          }
          break;
        // Any search type other than Left or Right throws; JumpMarkerToPeak only calls this method
        // for those two.
        default:
            throw new Exception("type argument must be MAX or MIN");
      }
      return peakIndex;
    }

    // Method to jump marker to other peak
    private void JumpMarkerToPeak(int markerIndex, MarkerPeakSearchType type)
    {   
      // Posts the search to the container's thread; markerIndex is 1-based and markers of type
      // SearchRange are skipped. The trace copied for the search comes from the selected marker's
      // trace, while the branch tests below use markerIndex's own trace. The result is a trace
      // index written to m_markerXIndexArray, not a graph X.
      ControlsHelper.SafeBeginInvoke(m_cdpCdma2kViewContainer, new MethodInvoker(delegate()
      {
        if (MarkerDepInfos.MarkerType.SearchRange != (MarkerDepInfos.MarkerType)m_markerTypeArray[markerIndex - 1].Value)
        {
          // get current candidate graphes
          List<DisplayBase> graphArray = GetGraphSelected();

          // get current trace.
          MarkerTrace currentTrace = GetTraceSelected();

          int xPosition;
          // we don't multiply x value which come from graph API(symbol aligned scale) to divide slot length at displays using slot aligned scale
          Boolean isMobile = IsMobile();

          if ((MarkerTrace.CodePower == m_markerTraceArray[markerIndex - 1].Value ||
          MarkerTrace.CodeError == m_markerTraceArray[markerIndex - 1].Value) && isMobile)
            xPosition = (int)(m_markerAbsXArray[markerIndex - 1].Value * 2);
          else
            xPosition = (int)(m_markerAbsXArray[markerIndex - 1].Value);

          // get current x value(because data Array is float type from measurement)
          int traceIndex;

          // Position in m_traceArray of the trace to search, for example 2 for code power.
          int indexOfCurrentTrace = MarkerTraceToIndex(currentTrace);

          // New peak search method for Cdma2k            
          if ((MarkerTrace.CodePower == m_markerTraceArray[markerIndex - 1].Value) ||
            (MarkerTrace.CodeError == m_markerTraceArray[markerIndex - 1].Value))
          {
            // Cdma utility method use temporary variable to lower memory consumption for CIQ
            // the size of m_traceArray for code should have NUM_OF_CODES_OVSF.
            // If not user will face CIQ crush issue.
            Cdma2kCommonUtil.AllocateArray(ref m_peakSearchTrace, m_traceArray[indexOfCurrentTrace].Value.Length);
            Cdma2kCommonUtil.CopyToArrayNoAllocate(m_traceArray[indexOfCurrentTrace].Value, m_peakSearchTrace);

            // Code searches also need the active-state trace and the symbol widths, each copied
            // into its own buffer.
            Cdma2kCommonUtil.AllocateArray(ref m_activeState, m_traceArray[TRACE_INDEX_ACTIVE_STATE].Value.Length);
            Cdma2kCommonUtil.CopyToArrayNoAllocate(m_traceArray[TRACE_INDEX_ACTIVE_STATE].Value, m_activeState);
            
            Cdma2kCommonUtil.AllocateArray(ref m_symbolWidth, m_traceSymbolWidth.Value.Length);
            Cdma2kCommonUtil.CopyToArrayNoAllocate(m_traceSymbolWidth.Value, m_symbolWidth);

            // Call HADM-RD specific search routine.                         
            if (m_codeOrder.Value == CodeOrderType.HADM &&
               (type == MarkerPeakSearchType.Left || type == MarkerPeakSearchType.Right))
            {
              // HADM code order with Left or Right uses the step search above; every other
              // combination goes to the shared FindPeakIndexOvsfDomain.
              traceIndex = FindPeakIndexOvsfDomainHADMRD(m_peakSearchTrace, type, xPosition, m_activeState, m_symbolWidth, IsBase());
            }
            else
            {
              traceIndex = MarkerDepInfos.MarkerPeakSearch.FindPeakIndexOvsfDomain(m_peakSearchTrace, type, xPosition, m_activeState, m_symbolWidth, IsBase());
            }
          }
          else
          {
            // Non-code traces copy only the trace itself; no active-state or width data is passed
            // to their searches.
            Cdma2kCommonUtil.AllocateArray(ref m_peakSearchTrace, m_traceArray[indexOfCurrentTrace].Value.Length);
            Cdma2kCommonUtil.CopyToArrayNoAllocate(m_traceArray[indexOfCurrentTrace].Value, m_peakSearchTrace);

            // use peak search power && phase enum type,if not! Code Error is too special trace to correspond to simple striped algorithm.
            if (MarkerTrace.MagnitudeError == m_markerTraceArray[markerIndex - 1].Value ||
                MarkerTrace.PhaseError == m_markerTraceArray[markerIndex - 1].Value)       
            {
              // Magnitude and phase error searches pass false as the extra argument to
              // FindPeakIndex, while other non-code traces use its default form.
              traceIndex = MarkerDepInfos.MarkerPeakSearch.FindPeakIndex(m_peakSearchTrace, type, xPosition, false);
            }
            else if (MarkerTrace.IqPolar == m_markerTraceArray[markerIndex - 1].Value)
              // We don't want peak search for IQ Polar, so stay where you are - that's where you want to be!
              traceIndex = 0;                                                       
            else
              traceIndex = MarkerDepInfos.MarkerPeakSearch.FindPeakIndex(m_peakSearchTrace, type, xPosition);
          }
          // Only the index is stored; the marker's X parameters are not changed here.
          m_markerXIndexArray[markerIndex - 1].Value = traceIndex;
        }
      }));

    }

    // Method to return channel config using codeIndex
    private void GetChannelConfig(int codeIndex, out int symbolRate, out int codeNumber, out DemodIqBranchType iqPhase)
    {
      // Remove repeated allocation/deallocation of array.
      Cdma2kCommonUtil.AllocateArray(ref m_symbolRateTrace, m_traceArray[3].Value.Length);
      // GetChannelConfig turns a code-domain trace index into symbol rate, code number and I/Q
      // branch. The symbol rate comes from trace 3 at that index and sets the code level through
      // CalculateUtil.GetCodeLevel; how the code number follows depends on radio and code order,
      // as traced below.
      Cdma2kCommonUtil.CopyToArrayNoAllocate(m_traceArray[3].Value, m_symbolRateTrace);
     
      // Safeguard in case of invalid length for Symbol width(base station zoomed case only) and 
      // channel bit rate (zero),return as invalid symbolRate and codeNumber.
      // Also index of code should be greater than 0.
      if ((0 == m_traceSymbolWidth.Value.Length) || (codeIndex > (m_traceSymbolWidth.Value.Length - 1)) ||
      (0 == m_symbolRateTrace.Length) || (codeIndex > (m_symbolRateTrace.Length - 1)) || (codeIndex < 0))
      {
        symbolRate = -999;
        codeNumber = -999;
        iqPhase = DemodIqBranchType.Q;
        return;
      }
      
      symbolRate = (int)m_symbolRateTrace[codeIndex];
      int codeLevel = CalculateUtil.GetCodeLevel(symbolRate);

      if (IsBase())
      {
        if (CodeOrderType.HADM == m_codeOrder.Value)
        {
          if (Convert.ToInt32(m_traceSymbolWidth.Value[codeIndex]) > 1)  // in HADM-RD, only 511 scale reflects symbol aggregation
          {
            // HADM base, aggregated entry: the index wraps at the code level, so index 70 with
            // code level 64 gives code 6; a width of one uses the index as it is.
            codeNumber = codeIndex % codeLevel;
          }
          else
          {
            codeNumber = codeIndex;
          }
        }
        else
        {
          // Other base code orders first divide by the symbol width at that index (index 40 with
          // width 4 gives 10), then pass log2 of the code level as the bit count to
          // CalculateUtil.ReverseOrder.
          codeIndex = codeIndex / Convert.ToInt32(m_traceSymbolWidth.Value[codeIndex]);   // HADM-RD: not related to slot aggregation
          codeNumber = CalculateUtil.ReverseOrder((int)Math.Log(codeLevel, 2), codeIndex);
        }

        // Base radios report ComplexOnly as the branch, whatever the index.
        iqPhase = DemodIqBranchType.ComplexOnly;
      }
      else
      {
        iqPhase = (codeIndex % 2 == 0) ? DemodIqBranchType.I : DemodIqBranchType.Q;

        if (CodeOrderType.HADM == m_codeOrder.Value) // True HPM
        {
          // HADM mobile: halving removes the I/Q interleave (index 13 gives code 6); aggregated
          // entries then wrap at the code level.
          codeNumber = codeIndex / 2;
          // HADM-RD: For Walsh order, This is TRUE  HPM because HADM-RD doest alter Q code order
          // We use modulation here for 64 scale..
          if (Convert.ToInt32(m_traceSymbolWidth.Value[codeIndex]) > 1) //If trace resolution is 64 (HADM-RD), then we want to disply code number from 0~63 repetitive
          {
            codeNumber = codeNumber % codeLevel;
          }
        }
        else  // HADM-RD: Hierarchical order - Q follows I because we have modified code order
        {
          // Other mobile orders halve, divide by the symbol width at the original index, then
          // reverse with log2 of the code level as bit count; index 40 with width 2 becomes 20 and
          // then 10 before reversal.
          int workingIndex = codeIndex / 2; // remove IQ effect
          workingIndex = workingIndex / Convert.ToInt32(m_traceSymbolWidth.Value[codeIndex]);   // HADM-RD
          codeNumber = CalculateUtil.ReverseOrder((int)Math.Log(codeLevel, 2), workingIndex);
        }
      }
    }

    // Method to invoke despread action
    private void InvokePostprocessForMarkerDespread(int markerIndex)
    {
      // get current trace
      MarkerTrace trace = (MarkerTrace)m_markerTraceArray[markerIndex - 1].Value;

      // in case of code or symbol, because x is slot or symbol number.
      if (MarkerTrace.CodePower == trace ||
          MarkerTrace.CodeError == trace)
      {
        // calculte code number using x postion for calculate code number
        int xPosition = (int)m_markerXIndexArray[markerIndex - 1].Value;

        // InvokePostprocessForMarkerDespread (markerIndex 1-based) acts only on code power and
        // code error markers: the index found by the last peak search becomes a channel through
        // GetChannelConfig, and its code length and number are written to the channel parameters.
        // Mobile radios also get the I/Q branch written; base radios leave it unchanged.
        int symbolRate, codeNumber;
        int xIndex = xPosition;
        DemodIqBranchType iqPhase;

        GetChannelConfig(xIndex, out symbolRate, out codeNumber, out iqPhase);

        // Because we might change the IQ plloariyt after demod, this you need to notify..
        if (IsBase())
        {
          m_codeLength.Value = CalculateUtil.GetCodeLevel(symbolRate);
          m_codeNumber.Value = codeNumber;
        }
        else
        {
          m_codeLength.Value = CalculateUtil.GetCodeLevel(symbolRate);
          m_codeNumber.Value = codeNumber;
          m_iqBranch.Value = iqPhase;
        }
      }
    }
    #endregion

    #endregion

    #region EVENT

    /// <summary>
    /// Opens the marker soft panel with fixed resource ids and points the active function at the
    /// selected marker's position. The selected marker is then turned on only when every marker's
    /// type is SearchRange; if any marker has another type the loop returns and marker states stay
    /// as they are.
    /// </summary>
    public void MarkerHKeyPressed()
    { 
      m_cdpCdma2kViewContainer.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(CdpMarkerPanelInfo),
                                                                                new int[] { 26262, 26263, 26263, 26263, 26271, 26272 }, // title
                                                                                new int[] { 26268 }, // soft key index which focus set prior to specified count
                                                                                new int[] { 26265, 26265, 26265, 26265, 26265, 26265, 26265, 26265, 26265, 26265, 26265, 26265, 26265 }, // Marker number for button id
                                                                                new int[] { 26269, 26269, 26269, 26269, 26269, 26269, 26269, 26269, 26269, 26269, 26269, 26269, 26269 }, // Command Id for marker # button
                                                                                typeof(MarkerTracePanelInfo),
                                                                                true)); // use pageup/page down

      this.UpdateActiveFunction();

      foreach (IEnumParameter markerType in m_markerTypeArray)
      {
        if ((MarkerDepInfos.MarkerType)markerType.Value != MarkerDepInfos.MarkerType.SearchRange)
          return;
      }
      m_markerStateArray[m_selectedMarker.Value - 1].Value = true;      
    }
    /// <summary>
    /// Opens the peak search panel with this class's button handlers in the order the activation
    /// info expects, then immediately runs a Max search on the selected marker.
    /// </summary>
    public void PeakSearchHKeyPressed()
    { 
      // buttons allowed for this panel.
      int title = 26273;
      int continuousPeakButtonIndex = 26274;
      int settingsButtonIndex = 26275;
      int nextButtonIndex = 26276;
      int showSearchLimitsIndex = 26277;
      int focusButtonIndex = 0;
      int peakListButtonIndex = 26279;
      int peakTableButtonIndex = 26280;

      //HADM-RD Modified the contents to display Search For option not HPM/WALSH for Scale slection
      m_cdpCdma2kViewContainer.PanelBase.SetContext(new SoftPanelActivationInfo
      (
        typeof(PeakSearchPanelInfo),
        title, continuousPeakButtonIndex, settingsButtonIndex,
        nextButtonIndex, showSearchLimitsIndex, focusButtonIndex, peakListButtonIndex, peakTableButtonIndex
        , new EventHandler(this.OnNextLower_Button), new EventHandler(this.OnNextRight_Button), new EventHandler(this.OnNextLeft_Button)
        , new EventHandler(this.OnMarkerDelta_Button), null, new EventHandler(this.OnPkToPkSearch_Button), new EventHandler(this.OnMinSearch_Button)
        , true
      ));

      this.OnMarkerMax(m_selectedMarker.Value);
    }
    /// <summary>
    /// Opens the marker-to panel, whose despread button runs InvokePostprocessForMarkerDespread for
    /// the selected marker.
    /// </summary>
    public void MarkerToHKeyPressed()
    { 
      // buttons allowed for this panel.
      // NOTE! Softkey index of despread should be as same as MetricsLite!!!!
      m_cdpCdma2kViewContainer.PanelBase.SetContext(new SoftPanelActivationInfo
      (
        typeof(CdpMarkerToPanelInfo),
         new EventHandler(this.OnMarkerDespread_Button)
      ));
    }
    /// <summary>
    /// Shows a blank panel titled with the marker function resource.
    /// </summary>
    internal void MarkerFunctionHKeyPressed()
    {
      m_cdpCdma2kViewContainer.PanelBase.SetContext(new SoftPanelActivationInfo
        (
        typeof(BlankPanelInfo),
        SoftpanelResources.MarkerFunction,
        26283
        ));
    }

    // Delegate
    private delegate void EventHandlerWithArgs(object sender, EventArgs e);
    private delegate void JumpMarkerDelegate(int markerIndex, MarkerPeakSearchType type);
    private delegate void MarkerKeyDelegate(int markerIndex);

    // Event at peak search menu
    private void OnNextLower_Button(object sender, EventArgs e)
    {
      // Searches from the selected marker's position and then redraws all marker readouts; the
      // other direction buttons below follow the same pattern.
      this.JumpMarkerToPeak(m_selectedMarker.Value, MarkerPeakSearchType.NextLower);
      this.UpdateMarkers();
    }

    private void OnNextHigher_Button(object sender, EventArgs e)
    {
      this.JumpMarkerToPeak(m_selectedMarker.Value, MarkerPeakSearchType.NextHigher);
      this.UpdateMarkers();
    }
    private void OnNextLeft_Button(object sender, EventArgs e)
    {
      this.JumpMarkerToPeak(m_selectedMarker.Value, MarkerPeakSearchType.Left);
      this.UpdateMarkers();
    }
    private void OnNextRight_Button(object sender, EventArgs e)
    {
      this.JumpMarkerToPeak(m_selectedMarker.Value, MarkerPeakSearchType.Right);
      this.UpdateMarkers();
    }
    /// <summary>
    /// Only the type parameter is changed; MarkerType_ValueChanged then sets the graphs' marker
    /// mode.
    /// </summary>
    private void OnMarkerDelta_Button(object sender, EventArgs e)
    {
      ((Keysight.SA.Data.IDataObject)m_markerTypeArray[m_selectedMarker.Value - 1]).Value = MarkerDepInfos.MarkerType.DeltaFromFixed;
    }

    /// <summary>
    /// Runs the same paired Min/Max search that the measurement's peak-to-peak event triggers.
    /// </summary>
    private void OnPkToPkSearch_Button(object sender, EventArgs e)
    {
      OnMarkerPkToPk(m_selectedMarker.Value);
    }

    private void OnMinSearch_Button(object sender, EventArgs e)
    {
      this.JumpMarkerToPeak(m_selectedMarker.Value, MarkerPeakSearchType.Min);
      this.UpdateMarkers();
    }

    private void OnMarkerDespread_Button(object sender, EventArgs e)
    {
      this.InvokePostprocessForMarkerDespread(m_selectedMarker.Value);
    }
    #region  CDP Event In Peak Search Panel

    // An instance of the selected marker index in cdp graph is changed by encoder
    private void CdpGraphDownlink_SelectMarkerNumChanged(object sender, EventArgs e)
    {
      // Copies a selection made on a graph back into the shared parameter, reading the first graph
      // of the list the current radio maps to, so that list must hold a graph when the event
      // fires. SelectedMarker_ValueChanged is registered on that parameter and pushes the number
      // on to the graphs.
      m_selectedMarker.Value = (IsBase() ? m_graphCdpDownlink : m_graphCdpUplink)[0].SelectedMarker;
    }

    private void CdeGraphDownlink_SelectMarkerNumChanged(object sender, EventArgs e)
    {
      m_selectedMarker.Value = (IsBase() ? m_graphCdeDownlink : m_graphCdeUplink)[0].SelectedMarker;
    }

    /// <summary>
    /// The error graphs have one list each, shared by both radios, so no radio test is needed.
    /// </summary>
    private void MagErrorGraph_SelectMarkerNumChanged(object sender, EventArgs e)
    {
      m_selectedMarker.Value = m_graphMagError[0].SelectedMarker;
    }

    private void PhaseErrorGraph_SelectMarkerNumChanged(object sender, EventArgs e)
    {
      m_selectedMarker.Value = m_graphPhaseError[0].SelectedMarker;
    }

    private void EvmGraph_SelectMarkerNumChanged(object sender, EventArgs e)
    {
      m_selectedMarker.Value = m_graphEvm[0].SelectedMarker;
    }

    private void SymbolPowerGraphDownlink_SelectMarkerNumChanged(object sender, EventArgs e)
    {
      m_selectedMarker.Value = (IsBase() ? m_graphSymbolPowerDownlink : m_graphSymbolPowerUplink)[0].SelectedMarker;
    }

    private void IqPolarGraphDownlink_SelectMarkerNumChanged(object sender, EventArgs e)
    {
      m_selectedMarker.Value = (IsBase() ? m_graphIqPolarDownlink : m_graphIqPolarUplink)[0].SelectedMarker;
    }

    // Setup encoder to use
    private void CodeDomain_SelectMarkerXChanged(object sender, EventArgs e)
    {
      // get candidate graphes that use code domain
      List<DisplayBase> graphArray = this.GetGraphSelected();

      // this method will convert Marker class X(SlotNumber) to UI settings Class X value and update
      this.SetSelectMarkerX(graphArray);
    }

    // Method to update active function
    // not near end for Menu change if all of marker type are not search range, initial function is delta
    private void UpdateActiveFunction()
    {
      // The active function edits the marker's X parameter, except for IQ polar markers, whose
      // position is edited as a symbol index. Nothing happens while the container has no active
      // function.
      if (null != m_cdpCdma2kViewContainer.ActiveFunction)
      {
        MarkerTrace trace = (MarkerTrace)this.GetTraceSelected();

        if (trace != MarkerTrace.IqPolar)
          m_cdpCdma2kViewContainer.ActiveFunction.SelectedObject = m_markerXArray[m_selectedMarker.Value - 1];
        else
          m_cdpCdma2kViewContainer.ActiveFunction.SelectedObject = m_markerInSymbol[m_selectedMarker.Value - 1];
      }
    }

    // Method to update graph for code domain
    // the maximum number of code is different with radio type,
    // because the maximum index of x is different, marker is slided at the end of access
    // try to consider this case
    private void UpdateGraphForCodeDomain(DisplayBase graph, int graphIndex, int markerIndex)
    {
      // get marker type
      MarkerDepInfos.MarkerType markerType = (MarkerDepInfos.MarkerType)this.m_markerTypeArray[markerIndex].Value;

      // get marker mode that is equal to marker type and browse accessora
      MarkerMode markerMode = GetMarkerMode(markerType);

      // UpdateGraphForCodeDomain (markerIndex 0-based) refreshes one code-domain bar graph: it
      // reloads the bar values from the graph's first data set when that set has at least
      // MIN_CODE_SPAN entries, attaches the marker to the bar trace, sets the mode from the marker
      // type and places X at the stored trace X plus 0.5, the middle of the bar (X 13 becomes
      // 13.5).
      double[] codePowerTrace;

      if (IsBase())
      {
        // re-calculate code power (data ptr may be null by controller listner HSND)
        ((CodeDomainOvsfBarGraph)graph).BarGraphTrace.NormalColor = Color.GreenYellow;
        codePowerTrace = ((CodeDomainOvsfBarGraph)graph).CData[0].DataAsSet;

        if (null != codePowerTrace && (codePowerTrace.Length >= MIN_CODE_SPAN))
        {
          ((CodeDomainOvsfBarGraph)graph).BarGraphTrace.BarValues = codePowerTrace;
        }

        graph.IsCustomerMarker = true;
        ((BasicMarker)graph.Markers[markerIndex]).TraceData = ((CodeDomainOvsfBarGraph)graph).BarGraphTrace;
        graph.Markers[markerIndex].Mode = markerMode;

        graph.Markers[markerIndex].X = (int)m_markerAbsXArray[markerIndex].Value + 0.5; // display API is set to position of code line, not one between code.. 
      }
      else
      {
        // we don't change X of marker, only y is changed by y trace
        bool isWalshMarker = (0 == graphIndex % 2);
        // On uplink the stored X index decides which graph of the I/Q pair shows the marker: an
        // even index (I) keeps the mode on even-position graphs and turns it Off on odd ones,
        // while an odd index such as 13 does the opposite.
        int xPosition = (int)m_markerXIndexArray[markerIndex].Value;

        bool isWalshMarkerPosition = (0 == xPosition % 2);

        // re-calculate code power (data ptr may be null by controller listner HSND)
        ((CodeDomainOvsfBarGraph)graph).BarGraphTrace.NormalColor = Color.GreenYellow;
        codePowerTrace = ((CodeDomainOvsfBarGraph)graph).CData[0].DataAsSet;
        if (null != codePowerTrace && (codePowerTrace.Length >= MIN_CODE_SPAN))
        {
          ((CodeDomainOvsfBarGraph)graph).BarGraphTrace.BarValues = codePowerTrace;
        }

        // Uplink Case:
        MarkerMode currentMarkerMode = (isWalshMarker == isWalshMarkerPosition) ? markerMode : MarkerMode.Off;
        ((BasicMarker)graph.Markers[markerIndex]).TraceData = ((CodeDomainOvsfBarGraph)graph).BarGraphTrace;
        graph.Markers[markerIndex].Mode = currentMarkerMode;

        graph.Markers[markerIndex].X = (int)m_markerAbsXArray[markerIndex].Value + 0.5; // display API is set to position of code line, not one between code.. 
      }
    }
    /// <summary>
    /// Builds the X part of the readout. Code traces show the channel description from
    /// GetChannelConfig for normal markers; delta markers show the raw index with the unit code
    /// when the reference marker is also on a code trace and --- otherwise. Symbol traces show
    /// symb, symbol power average converts to chips, and IQ polar deltas need an IQ polar
    /// reference. markerIndex is 0-based, the stored reference number 1-based.
    /// </summary>
    private string GetXValueString(MarkerTrace trace, MarkerDepInfos.MarkerType markerType, double xIndex, int markerIndex)
    {
      string xValue;

      switch (trace)
      {
        case MarkerTrace.CodePower:
        case MarkerTrace.CodeError:
          {
            int symbolRate, codeNumber;

            int tmpxIndex = (int)xIndex;
            DemodIqBranchType iqPhase;

            GetChannelConfig(tmpxIndex, out symbolRate, out codeNumber, out iqPhase);

            // if delta, this should be indepedant
            if (markerType == MarkerDepInfos.MarkerType.Normal)
            {
              xValue = CalculateUtil.GetChannelConfigString(symbolRate, codeNumber, iqPhase, IsBase());
            }
            else
            {
              // get relaitveTo marker index
              int refTraceIndex = this.m_relativeToArray[markerIndex].Value - 1;
              MarkerTrace refTrace = (MarkerTrace)m_markerTraceArray[refTraceIndex].Value;

              // if it is not converted from code to slot or symbol, we can't calcualte delta value!!
              if ((refTrace == MarkerTrace.CodePower || refTrace == MarkerTrace.CodeError))
              {
                xValue = xIndex.ToString() + " code"; // HADM-RD: to remove '+' sign
              }
              else
              {
                xValue = "---";
              }
            }
            break;
          }
        case MarkerTrace.Evm:
        case MarkerTrace.MagnitudeError:
        case MarkerTrace.PhaseError:
        case MarkerTrace.SymbolPower:
          {
            if (markerType == MarkerDepInfos.MarkerType.Normal)
            {
              xValue = xIndex.ToString() + " symb";
            }
            else
            {
              // get relaitveTo marker index
              int refTraceIndex = this.m_relativeToArray[markerIndex].Value - 1;
              MarkerTrace refTrace = (MarkerTrace)(this.m_markerTraceArray[refTraceIndex].Value);

              // if it is not converted from code to slot or symbol, we can't calcualte delta value!!
              if ((refTrace == MarkerTrace.CodePower || refTrace == MarkerTrace.CodeError ||
                  refTrace == MarkerTrace.IqPolar))
              {
                xValue = "---";
              }
              else
              {
                xValue = xIndex.ToString() + " symb";
              }
            }
            break;
          }
        case MarkerTrace.SymbolPowerAverage:
          {
            // convert to chip value because x value is symbol rate.
            double xValueInDouble = Math.Round(xIndex * m_codeLength.Value);

            // The chip value is the symbol index times the code length, rounded: 2.5 symbols at
            // code length 32 shows 80 chip.
            if (markerType == MarkerDepInfos.MarkerType.Normal)
            {
              xValue = xValueInDouble.ToString() + " chip";
            }
            else
            {
              // get relaitveTo marker index
              int refTraceIndex = this.m_relativeToArray[markerIndex].Value - 1;
              MarkerTrace refTrace = (MarkerTrace)m_markerTraceArray[refTraceIndex].Value;

              // if it is not converted from code to slot or symbol, we can't calcualte delta value!!
              if ((refTrace == MarkerTrace.CodePower || refTrace == MarkerTrace.CodeError ||
                  refTrace == MarkerTrace.IqPolar))
              {
                xValue = "---";
              }
              else
              {
                xValue = xValueInDouble.ToString() + " chip";
              }
            }
            break;
          }

        case MarkerTrace.IqPolar:
          {
            if (markerType == MarkerDepInfos.MarkerType.Normal)
            {
              xValue = xIndex.ToString() + " symb";
            }
            else
            {
              // get relaitveTo marker index
              int refTraceIndex = this.m_relativeToArray[markerIndex].Value - 1;
              MarkerTrace refTrace = (MarkerTrace)m_markerTraceArray[refTraceIndex].Value;

              // if it is not converted from code to slot or symbol, we can't calcualte delta value!!
              if (refTrace != MarkerTrace.IqPolar)
              {
                xValue = "---";
              }
              else
              {
                xValue = xIndex.ToString() + " symb";
              }
            }
            break;
          }
        
        default:
           xValue = xIndex.ToString();
           break;
      }
      return xValue;
    }

    /// <summary>
    /// Y unit of a readout: code traces show dBm only for chip power results on a non-delta marker
    /// and dB otherwise; symbol power shows dBm unless the marker is a delta; EVM and magnitude
    /// error use %, phase error degrees, and IQ polar or unknown traces no unit.
    /// </summary>
    public string GetYUnitString(MarkerTrace trace, MarkerDepInfos.MarkerType markerType, MeasResultsType measType)
    {
      string YUnit;

      switch (trace)
      {
        case MarkerTrace.CodePower:
        case MarkerTrace.CodeError:
          if ((measType == MeasResultsType.ChipPower) && (markerType != MarkerDepInfos.MarkerType.DeltaFromFixed))
          {
            YUnit = "dBm";
          }
          else
          {
            YUnit = "dB";
          }
          break;
        case MarkerTrace.Evm:
        case MarkerTrace.MagnitudeError:
          YUnit = "%";
          break;
        case MarkerTrace.PhaseError:
          YUnit = "°";
          break;
        case MarkerTrace.SymbolPower:
        case MarkerTrace.SymbolPowerAverage:
          if (markerType != MarkerDepInfos.MarkerType.DeltaFromFixed)
          {
            YUnit = "dBm";
          }
          else
          {
            YUnit = "dB";
          }
          break;
        case MarkerTrace.IqPolar:
          // HADM-RD: For Polar trace, we don't have a unit for y value, so make it a null string
          YUnit = "";
          break;
        default:
          YUnit = "";
          break;
      }
      return YUnit;
    }

    // Method to convert yvalue for delta value in case of HADM-RD scale
    // independant y value per symbol should be calculated and added for summation, finally converted to log value again
    // HADM- RD for HPSK
    private double GetYValueHADMRD(int markerIndex, double xIndex, MarkerTrace trace, string YUnit)
    {
      // GetYValueHADMRD sums the power of every aggregated copy of a code for the consolidated
      // HADM readout. Trace length divided by the symbol width at xIndex gives the stride;
      // starting at xIndex modulo that stride, each dB value is converted to linear, added, and
      // the sum converted back to dB. Example: 512 entries with width 8 give stride 64, xIndex 70
      // starts at 6 and visits 6, 70 up to 454; eight values of -20 dB sum to 0.08, about -10.97
      // dB. The width at xIndex must be non-zero.
      double yValue;

      int indexOfCurrentTrace = MarkerTraceToIndex(trace);

      // Cdma utility method use temporary variable to lower memory consumption for CIQ
      // the size of m_traceArray for code should have NUM_OF_CODES_OVSF.
      // If not user will face CIQ crush issue.
      Cdma2kCommonUtil.AllocateArray(ref m_peakSearchTrace, m_traceArray[indexOfCurrentTrace].Value.Length);
      Cdma2kCommonUtil.CopyToArrayNoAllocate(m_traceArray[indexOfCurrentTrace].Value, m_peakSearchTrace);

      long totalNumberTraceData = m_peakSearchTrace.Length;
      long numberOfSlots = totalNumberTraceData / Convert.ToInt32(m_traceSymbolWidth.Value[(int)xIndex]);  // Fix Symbol average display for HADM RD
      long xIndexMod = (int)xIndex % numberOfSlots;
      double pwrSum = 0.0;

      while (xIndexMod < totalNumberTraceData)
      {
        pwrSum += Math.Pow(10, (m_peakSearchTrace[xIndexMod]) / 10);
        xIndexMod = xIndexMod + numberOfSlots;
      }
      yValue = 10 * Math.Log10(pwrSum);

      return yValue;
    }

    // Method to update graph with specified trace type in a data console.
    private void UpdateTraceOnGraph(List<DisplayBase> graphArray, MarkerTrace trace)
    {
      // Selected-only form: the readout is built for m_selectedMarker.
      this.UpdateTraceOnGraph(graphArray, trace, true, 0);
    }

    // Method to update graph with specified trace type in a data console.
    private void UpdateTraceOnGraph(List<DisplayBase> graphArray, MarkerTrace trace, bool isSelectedOnly, int specificIndex)
    {
      // UpdateTraceOnGraph redraws each graph of the list under DataObject.SyncRoot: for every
      // marker that is on and belongs to the graph's trace it sets mode, runs the optional
      // continuous Max search, and writes X and Y; it then writes the readout marker's two text
      // lines and invalidates the graph. isSelectedOnly takes the readout marker from
      // m_selectedMarker; otherwise the first graph's own selection is used.
      int count = graphArray.Count;

      bool isMobile = IsMobile();
      int firstGraphNumber;

      int symbolWidth = (int)m_codeLevel.Value;

      // Symbol power graph X is the stored symbol X times the code level, so X 3 at code level 16
      // lands at 48; every other trace uses a factor of 1.
      if (MarkerTrace.SymbolPower == trace ||         // for case of Symbol Rate > 1024
          MarkerTrace.SymbolPowerAverage == trace)   // for case of Symbol Rate > 1024
      {
        // this is dependant on CODE broker.
        firstGraphNumber = symbolWidth;
      }
      else
      {
        firstGraphNumber = 1;
      }

      for (int i = 0; i < count; i++)
      {
        // The lock is taken per graph, around all marker and readout writes for that graph.
        lock (Keysight.SA.Data.DataObject.SyncRoot)
        {
          graphArray[i].IsCustomerMarker = true;/* allow us customer define marker's vlaue.. */

          graphArray[i].MarkerReadOut.FirstLineText.UseExternalFormat = true;
          graphArray[i].MarkerReadOut.SecondLineText.UseExternalFormat = true;

          for (int markerIndex = 0; markerIndex < MARKER_NUM; markerIndex++)
          {
            MarkerTrace halfOfTrace = (MarkerTrace)m_markerTraceArray[markerIndex].Value;
            Boolean isMarkerStateOn = (Boolean)m_markerStateArray[markerIndex].Value;

            // Only markers that are on and whose trace matches this graph by name are touched; the
            // trace argument still decides the IQ polar branch below.
            if (isMarkerStateOn && this.IsGraphForTrace(graphArray[i], halfOfTrace))
            {
              // Code-domain modes are left to UpdateGraphForCodeDomain further down, which applies
              // the I/Q pair rule; symbol power and IQ polar graphs get their mode directly here.
              if (MarkerTrace.SymbolPower == halfOfTrace ||
                  MarkerTrace.SymbolPowerAverage == halfOfTrace ||
                  MarkerTrace.IqPolar == halfOfTrace)
              {
                MarkerMode markerMode = GetMarkerMode((MarkerDepInfos.MarkerType)m_markerTypeArray[markerIndex].Value);
                graphArray[i].Markers[markerIndex].Mode = markerMode;
              }

              if (trace != MarkerTrace.IqPolar)
              {
                // Continuous peak search re-runs Max for this marker, passed 1-based, on each
                // redraw.
                if ((Boolean)m_continuousPeakSearch[markerIndex].Value)
                {
                  this.JumpMarkerToPeak(markerIndex + 1, MarkerPeakSearchType.Max);
                }

                // In case of mobile only, data will be retained in M-X, bit when it came here, convert it to symbol domain.
                //(code value poitng out first behileven-numbered symbol will be displayed in markers state..)
                if ((MarkerTrace.CodePower == trace || MarkerTrace.CodeError == trace) && isMobile)
                {
                  // set its marker and update display
                  graphArray[i].Markers[markerIndex].X = (double)m_markerAbsXArray[markerIndex].Value * firstGraphNumber * 2;
                }
                else
                {
                  // set its marker and update display
                  graphArray[i].Markers[markerIndex].X = (double)m_markerAbsXArray[markerIndex].Value * firstGraphNumber;
                }

                // Normal markers take the stored Y. Delta markers recompute: when their own or
                // their reference marker's Y is NaN the graph marker updates itself, otherwise Y
                // is read from the fake trace at the rounded search index.
                if (!((MarkerDepInfos.MarkerType)m_markerTypeArray[markerIndex].Value).Equals(MarkerDepInfos.MarkerType.DeltaFromFixed))
                {
                  graphArray[i].Markers[markerIndex].Y = (double)m_markerYArray[markerIndex].Value;
                }
                else
                {
                  int refTrace = this.m_relativeToArray[markerIndex].Value - 1;
                  if ((double.IsNaN(m_markerYArray[markerIndex].Value)) ||
                      (double.IsNaN(m_markerYArray[refTrace].Value)))
                  {
                    graphArray[i].Markers[markerIndex].Update();
                  }
                  else
                  {
                    int fakeMarkerTrace = m_fakeMarkerTraceArray[markerIndex].Value;
                    // The fake trace value is 1-based, so value 3 reads m_traceArray[2], the code
                    // power data in MarkerTraceToIndex's layout.
                    graphArray[i].Markers[markerIndex].Y = m_traceArray[fakeMarkerTrace - 1].Value[(int)Math.Round(m_markerXIndexArray[markerIndex].Value)];
                  }
                }

                if (halfOfTrace == MarkerTrace.CodePower || halfOfTrace == MarkerTrace.CodeError)
                {
                  UpdateGraphForCodeDomain(graphArray[i], i, markerIndex);
                }
              }
              else
              {
                // IQ polar: the symbol index is clamped into the raw data, so -3 becomes 0 and 250
                // on a 200-point trace becomes 199, and the marker takes that point's X and Y.
                // With no raw data the marker is left where it was.
                int xI = (int)m_markerInSymbol[markerIndex].Value;
                int xSize = (null != graphArray[i].Traces[0].RawData) ? graphArray[i].Traces[0].RawData.Length : 0;
                if ((null != graphArray[i].Traces[0].RawData) && (xSize != 0))    // IQ
                {
                  if (xI < 0)
                  {
                    xI = 0;
                  }
                  if (xI >= xSize)
                  {
                    xI = xSize - 1;
                  }
                  graphArray[i].Markers[markerIndex].Y = graphArray[i].Traces[0].RawData[xI].Y;
                  graphArray[i].Markers[markerIndex].X = graphArray[i].Traces[0].RawData[xI].X;
                }
              }
            }
          }

          // m_selectedMarker.Value is 1~12 and array index is 0~11, should subtract 1
          int selectedMarker = isSelectedOnly ? (int)m_selectedMarker.Value : graphArray[0].SelectedMarker;
          MarkerDepInfos.MarkerType selectedMarkerType = (MarkerDepInfos.MarkerType)m_markerTypeArray[selectedMarker - 1].Value;
          double xPosition;

          // we don't multiply x value which come from graph API(symbol aligned scale) to divide slot length at displays using slot aligned scale
          if ((MarkerTrace.CodePower == m_markerTraceArray[selectedMarker - 1].Value ||
              MarkerTrace.CodeError == m_markerTraceArray[selectedMarker - 1].Value) && isMobile)
          {
            // For mobile code traces the readout's X is doubled into the interleaved index before
            // GetXValueString resolves the channel.
            xPosition = m_markerXArray[selectedMarker - 1].Value * 2;
          }
          else
            xPosition = m_markerXArray[selectedMarker - 1].Value;

          // Readout lines are written only while the readout marker is on; for IQ polar the second
          // line shows X and Y only when the symbol index lies inside the raw data.
          if (m_markerStateArray[selectedMarker - 1].Value == true)
          {
            // add marker Readout in case mobile (because default is Off) 
            if ((MarkerTrace.IqPolar == trace))
            {
              // RawData is read here with the same null check used above.
              int xSize = (null != graphArray[i].Traces[0].RawData) ? graphArray[i].Traces[0].RawData.Length : 0;
              graphArray[i].MarkerReadOut.ThirdLineText.UseExternalFormat = true;
              double xI = (double)m_markerInSymbol[selectedMarker - 1].Value;

              graphArray[i].MarkerReadOut.FirstLineText.FormatedString =
                  "Mkr" + selectedMarker + " " +
                  this.GetXValueString(trace, selectedMarkerType, xI, selectedMarker - 1);
              if ((xI >= 0) && (xI < xSize))
              {
                double xValue = m_markerXArray[selectedMarker - 1].Value;
                double yValue = m_markerYArray[selectedMarker - 1].Value;
                graphArray[i].MarkerReadOut.SecondLineText.FormatedString = "X: " + xValue.ToString("F2") + " Y: " + yValue.ToString("F2");
              }
              else
              {
                graphArray[i].MarkerReadOut.SecondLineText.FormatedString = "X: --- Y: ---";  
              }
            }
            else
            {
              // On mobile code traces only even-position (I) graphs get their readout switched on
              // here.
              if (isMobile)
              {
                if (MarkerTrace.CodePower == trace || MarkerTrace.CodeError == trace)
                {
                  if (0 == i % 2)
                    graphArray[i].MarkerReadOut.Visible = true;
                }
              }
              string firstLineStringx = (selectedMarkerType.Equals(MarkerDepInfos.MarkerType.Normal)) ? "Mkr" : "ΔMkr";
              
              string YUnit = GetYUnitString(trace, (MarkerDepInfos.MarkerType)m_markerTypeArray[selectedMarker - 1].Value, (MeasResultsType)m_measType.Value);

              graphArray[i].MarkerReadOut.FirstLineText.FormatedString =
                    firstLineStringx.ToString() + selectedMarker + " " +
                    this.GetXValueString(trace, selectedMarkerType, xPosition, selectedMarker - 1);

              if (((MarkerDepInfos.MarkerType)m_markerTypeArray[selectedMarker - 1].Value).Equals(MarkerDepInfos.MarkerType.Normal))
              {
                // The consolidated sum replaces the stored Y only when the position is above 0 and
                // inside the symbol-width trace, its width is above 1, the code order is HADM and
                // the consolidated-marker setting is on; position 0 always shows the stored Y.
                if (xPosition > 0 && xPosition < m_traceSymbolWidth.Value.Length &&
                    (Convert.ToInt32(m_traceSymbolWidth.Value[(int)xPosition])) > 1 &&         // HADM-RD consolidated display
                    (CodeOrderType)m_codeOrder.Value == CodeOrderType.HADM && m_consolidatedMarker.Value)    // HADM-RD: Add support for delta x different symbol number
                {
                  graphArray[i].MarkerReadOut.SecondLineText.FormatedString =
                    GetYValueHADMRD(selectedMarker - 1, xPosition, trace, YUnit).ToString("F2") + YUnit;
                }
                else
                {
                  graphArray[i].MarkerReadOut.SecondLineText.FormatedString =
                    m_markerYArray[selectedMarker - 1].Value.ToString("F2") + YUnit;
                }
              }
              else // Mobile is always delta marker type
              {
                // Delta readout: the value is shown only when the reference marker's trace has the
                // same Y unit, so a dB delta against a % trace reads --- dB.
                int refTraceIndex = this.m_relativeToArray[selectedMarker - 1].Value - 1;
                MarkerTrace refTrace = (MarkerTrace)m_markerTraceArray[refTraceIndex].Value;
                string refYUnit = GetYUnitString(refTrace, selectedMarkerType, (MeasResultsType)m_measType.Value);

                if (refYUnit == YUnit)
                {
                  graphArray[i].MarkerReadOut.SecondLineText.FormatedString =
                    m_markerYArray[selectedMarker - 1].Value.ToString("F2") + YUnit;
                }
                else
                {
                  graphArray[i].MarkerReadOut.SecondLineText.FormatedString ="--- " + YUnit;
                }
              }
            }
          }
        }
        // Invalidate runs once per graph, after the lock for that graph is released.
        graphArray[i].Invalidate(false);
      }
    }
    // Method to update graph with specified trace type in a data console.
    private void UpdateTraceOnAllGraphs()
    {
      // Redraws, for each marker that is on, the graph list of that marker's trace; a list shared
      // by several active markers is redrawn once per such marker, and its readout follows each
      // graph's own selected marker.
      for (int i = 0; i < MARKER_NUM; i++)
      {
        bool isMarkerStateOn = this.GetMarkerStateByIndex(i);

        if (isMarkerStateOn)
        {
          MarkerTrace trace = GetTraceByIndex(i);
          // get current candidate graphes
          List<DisplayBase> graphArray = GetGraphByIndex(i);
          this.UpdateTraceOnGraph(graphArray, trace, false, i + 1);
        }
      }
    }

    // Method to update marker
    // UpdateMarkers can be invoked on the worker thread because TraceRefreshed may be fired on the worker thread.
    private void UpdateMarkers()
    {
      // unfortunatly, both cdp for downlink and uplink methods are same by maybe X index definition
      this.UpdatePolarXYAll();

      // get current candidate graphes
      List<DisplayBase> graphListForTrace = GetGraphSelected();

      // get current trace.
      MarkerTrace trace = GetTraceSelected();

      // if trace is DownlinkEvm, you must update code domain graph, too
      // because they merged and DualMarkerReadout can not support merged marker
      // JS View, Zoom
      this.UpdateTraceOnAllGraphs();
      // UpdateMarkers first refreshes IQ polar X/Y values so readouts built afterwards read
      // current numbers, then redraws every list with an active marker, and finally redraws the
      // selected marker's list with its readout built for m_selectedMarker, which therefore wins
      // where lists overlap.
      this.UpdateTraceOnGraph(graphListForTrace, trace);
    }

    // Method to update marker when data is refreshed
    private void CodeDomainGraph_TraceRefreshed(object sender, EventArgs e)
    {
      // update the marker when marker is on.
      if (m_isAnyMarkerOn.Value)
      {
        // Refreshes are ignored while every marker is off; otherwise UpdateMarkers is posted to
        // the container's thread.
        ControlsHelper.SafeBeginInvoke(m_cdpCdma2kViewContainer, new MethodInvoker(delegate()
        {
          this.UpdateMarkers();
        }));
      }
    }

    /// <summary>
    /// Panel synchronisation consists of re-pointing the active function.
    /// </summary>
    private void SyncPanelsToDataObjects()
    {
      this.UpdateActiveFunction();
    }

    // Set Markertype if particular marker index is sent 
    private void UpdateCodeDomain(List<DisplayBase> graphArray, int markerIndex)
    {
      // UpdateCodeDomain (markerIndex 1-based) acts only on non-base radios: each graph of the
      // pair is refreshed when the marker is on, and the even-position (I) graph's readout
      // visibility follows the marker state.
      if (!IsBase())
      {
        // get downlink code domain graphs
        int count = graphArray.Count;
        for (int i = 0; i < count; i++)
        {
          // MarkerState enable
          bool isMarkerStateOn = m_markerStateArray[markerIndex - 1].Value;

          if (isMarkerStateOn)
          {
            this.UpdateGraphForCodeDomain(graphArray[i], i, markerIndex - 1);
          }

          if (0 == i % 2)
            graphArray[i].MarkerReadOut.Visible = isMarkerStateOn;
        }
      }
    }
    #endregion
    #endregion

    #region SETTING DATA OBJECT

   #region Global Settings

    // Event to select marker index
    private void SelectedMarker_ValueChanged(object sender, EventArgs e)
    {
      // Pushes the new selection to the graphs of its trace and, for code traces, refreshes the
      // I/Q pair so the marker appears on the matching graph.
      ControlsHelper.SafeBeginInvoke(m_cdpCdma2kViewContainer, new MethodInvoker(delegate()
      {
        List<DisplayBase> graphArray = GetGraphSelected();

        // m_selectedMarker.Value is 1~12 and array index is 0~11
        this.SetSelectedMarker(graphArray, m_selectedMarker.Value);

        // force refersh of code domain gridline changes...
        MarkerTrace trace = GetTraceSelected();
        if ((trace == MarkerTrace.CodePower) || (trace == MarkerTrace.CodeError))
        {
          this.UpdateCodeDomain(graphArray, m_selectedMarker.Value);
        }
        this.SyncPanelsToDataObjects();
      }));
    }

    /// <summary>
    /// After a radio change GetGraphSelected returns the other family of lists, which receives the
    /// current selection here.
    /// </summary>
    private void RadioDevice_ValueChanged(object sender, EventArgs e)
    {
      ControlsHelper.SafeBeginInvoke(m_cdpCdma2kViewContainer, new MethodInvoker(delegate()
      {

        List<DisplayBase> graphArray = GetGraphSelected();

        // m_selectedMarker.Value is 1~12 and array index is 0~11
        this.SetSelectedMarker(graphArray, m_selectedMarker.Value);
      }));
    }
    #endregion

    // Event for marker
    private void MarkerAbsXArray_ValueChanged(object sender, EventArgs e)
    {
      // The sender's Key is parsed as the 0-based marker index. A position change only updates Y
      // here: normal markers copy the stored Y to the selected graphs, and delta markers follow
      // the same NaN rule as UpdateTraceOnGraph; X is placed when UpdateTraceOnGraph next runs.
      ControlsHelper.SafeBeginInvoke(m_cdpCdma2kViewContainer, new MethodInvoker(delegate()
      {
        IDoubleParameter doubleData = (IDoubleParameter)sender;
        int index = Int32.Parse(doubleData.Key);

        // get current candidate graphes
        List<DisplayBase> graphArray = GetGraphSelected();

        if (!((MarkerDepInfos.MarkerType)m_markerTypeArray[index].Value).Equals(MarkerDepInfos.MarkerType.DeltaFromFixed))
        {
          this.SetY(graphArray, m_markerYArray[index].Value, index);
          return;
        }
        int refTrace = this.m_relativeToArray[index].Value - 1;
        if ((double.IsNaN(m_markerYArray[index].Value)) ||
            (double.IsNaN(m_markerYArray[refTrace].Value)))
        {
          this.UpdateGraph(graphArray, index);
        }
        else
        {
          // Same fake-trace read as in UpdateTraceOnGraph; the rounded search index must lie
          // inside that trace.
          double fakeY = m_traceArray[m_fakeMarkerTraceArray[index].Value - 1].Value[(int)Math.Round(m_markerXIndexArray[index].Value)];
          this.SetY(graphArray, fakeY, index);
        }
      }));
    }

    // Event for marker state
    private void MarkerStateArray_ValueChanged(object sender, EventArgs e)
    {
      // Turning a marker on or off only re-points the active function; the graphs pick up the
      // state when UpdateTraceOnGraph next runs.
      ControlsHelper.SafeBeginInvoke(m_cdpCdma2kViewContainer, new MethodInvoker(delegate()
      {
        SyncPanelsToDataObjects();
      }));
    }

    // Event for marker
    private void MarkerType_ValueChanged(object sender, EventArgs e)
    {
      // Maps the new marker type onto the graphs of the marker's trace: Normal and DeltaFromFixed
      // set the matching mode, except that IQ polar markers keep their mode when set to delta;
      // SearchRange switches the marker Off; any other type throws.
      ControlsHelper.SafeBeginInvoke(m_cdpCdma2kViewContainer, new MethodInvoker(delegate()
      {
        IEnumParameter enumData = (IEnumParameter)sender;
        int index = Int32.Parse(enumData.Key);

        List<DisplayBase> graphArray = GetGraphByIndex(index);
        MarkerTrace trace = GetTraceByIndex(index);

        if ((MarkerDepInfos.MarkerType)enumData.Value == MarkerDepInfos.MarkerType.Normal)
        {
          this.SetMarkerType(graphArray, MarkerMode.Normal, index);
        }
        else if ((MarkerDepInfos.MarkerType)enumData.Value == MarkerDepInfos.MarkerType.DeltaFromFixed)
        {
          if (trace != MarkerTrace.IqPolar)
            this.SetMarkerType(graphArray, MarkerMode.Delta, index);
        }
        else if ((MarkerDepInfos.MarkerType)enumData.Value == MarkerDepInfos.MarkerType.SearchRange)
        {
          // Since IQ polar follows symbol syncronize, we can't use other peak search than off..
          if (MarkerTrace.CodePower == trace)
          {
            // SearchRange switches the marker off on both radio lists of the trace, so it stays
            // off whichever radio is chosen later.
            SetMarkerType(m_graphCdpDownlink, MarkerMode.Off, index);
            SetMarkerType(m_graphCdpUplink, MarkerMode.Off, index);
          }
          else if (MarkerTrace.CodeError == trace)
          {
            SetMarkerType(m_graphCdeDownlink, MarkerMode.Off, index);
            SetMarkerType(m_graphCdeUplink, MarkerMode.Off, index);
          }
          else if (MarkerTrace.SymbolPower == trace ||
                   MarkerTrace.SymbolPowerAverage == trace)
          {
            SetMarkerType(m_graphSymbolPowerDownlink, MarkerMode.Off, index);
            SetMarkerType(m_graphSymbolPowerUplink, MarkerMode.Off, index);
          }
          else if (MarkerTrace.IqPolar == trace)
          {
            SetMarkerType(m_graphIqPolarDownlink, MarkerMode.Off, index);
            SetMarkerType(m_graphIqPolarUplink, MarkerMode.Off, index);
          }
          else
            SetMarkerType(graphArray, MarkerMode.Off, index);
        }
        else
        {
          throw new Exception("CDP MarkerHandler: Unsupported Marker Type is specified");
        }

        // Update panel for I/Q because activefunction is updated only when method of updatexposition is called
        if (trace == MarkerTrace.IqPolar)
        {
          // For IQ polar, when the selected marker is on, the active function moves to this
          // marker's symbol index and its X/Y are recomputed.
          if (GetMarkerStateSelected())
          {
            this.m_cdpCdma2kViewContainer.ActiveFunction.SelectedObject = m_markerInSymbol[index];
            UpdatePolarXY(index);
          }
        }

        SyncPanelsToDataObjects();
      }));
    }

    /// <summary>
    /// SearchRange and any unknown type both map to Off.
    /// </summary>
    private MarkerMode GetMarkerMode(MarkerDepInfos.MarkerType markerType)
    {
      MarkerMode markerMode;
      if (markerType == MarkerDepInfos.MarkerType.Normal)
      {
        markerMode = MarkerMode.Normal;
      }
      else if (markerType == MarkerDepInfos.MarkerType.DeltaFromFixed)
      {
        markerMode = MarkerMode.Delta;
      }
      else if (markerType == MarkerDepInfos.MarkerType.SearchRange)
      {
        markerMode = MarkerMode.Off;
      }
      else
      {
        markerMode = MarkerMode.Off;
      }

      return markerMode;
    }

    /// <summary>
    /// Returns the first 1-based marker number that is on and uses the trace, or -1 when none does.
    /// </summary>
    private int GetFirstActiveMarkerIndexByTrace(MarkerTrace trace)
    {
      for (int i = 0; i < MarkerHandler.MARKER_NUM; ++i)
      {
        if ((MarkerTrace)(m_markerTraceArray[i].Value) == trace && m_markerStateArray[i].Value == true)
          return (i + 1);

      }
      return -1;
    }


    /// <summary>
    /// After a marker leaves a trace, selects the first marker still on that trace on its graphs
    /// and rewrites their readout from stored values; when no marker remains, the graphs keep their
    /// previous selection and text.
    /// </summary>
    private void ResetSelectedMarker(MarkerTrace trace)
    {
      List<DisplayBase> graphArray = GetGraphByTrace(trace);
      int firstActiveMarkerIndex = GetFirstActiveMarkerIndexByTrace(trace);
      if (firstActiveMarkerIndex > 0)
      {
        int count = graphArray.Count;

        for (int i = 0; i < count; i++)
        {
          graphArray[i].SelectedMarker = firstActiveMarkerIndex;

          // HADM-RD : update marker with values only relavent to the current state 
          // (applies only to code related markers)
          if ((trace == MarkerTrace.CodePower) || (trace == MarkerTrace.CodeError))
          {
            UpdateGraphForCodeDomain(graphArray[i], i, firstActiveMarkerIndex - 1);
            if (!IsBase())
            {
              if (0 == i % 2)
                graphArray[i].MarkerReadOut.Visible = true;
            }
          }

          MarkerDepInfos.MarkerType markerType;
          markerType = (MarkerDepInfos.MarkerType)m_markerTypeArray[firstActiveMarkerIndex - 1].Value;

          double xPosition;
          // we don't multiply x value which come from graph API(symbol aligned scale) to divide slot length at displays using slot aligned scale
          Boolean isMobile = IsMobile();
          if ((MarkerTrace.CodePower == m_markerTraceArray[firstActiveMarkerIndex - 1].Value ||
          MarkerTrace.CodeError == m_markerTraceArray[firstActiveMarkerIndex - 1].Value) && isMobile)
            xPosition = m_markerXArray[firstActiveMarkerIndex - 1].Value * 2;
          else
            xPosition = m_markerXArray[firstActiveMarkerIndex - 1].Value;

          int xValue = (int)xPosition;

          graphArray[i].MarkerReadOut.FirstLineText.FormatedString =
            "Mkr" + firstActiveMarkerIndex + " " + GetXValueString(trace, markerType, xPosition, firstActiveMarkerIndex - 1);

          graphArray[i].MarkerReadOut.SecondLineText.FormatedString =
            m_markerYArray[firstActiveMarkerIndex - 1].FormattedValue + GetYUnitString(trace, (MarkerDepInfos.MarkerType)m_markerTypeArray[firstActiveMarkerIndex - 1].Value, (MeasResultsType)m_measType.Value);
        }
      }
    }

    // Method to set marker type of the graphs
    private void SetGraphMarkerType(List<DisplayBase> graphArray, MarkerMode markerType, int markerIndex, MarkerTrace theTrace)
    {
      // Trace families with both downlink and uplink lists are changed on both, whatever the
      // radio; error traces use the list passed in.
      if (theTrace == MarkerTrace.CodePower)
      {
        SetMarkerType(m_graphCdpDownlink, markerType, markerIndex);
        SetMarkerType(m_graphCdpUplink, markerType, markerIndex);
      }
      else if (theTrace == MarkerTrace.CodeError)
      {
        SetMarkerType(m_graphCdeDownlink, markerType, markerIndex);
        SetMarkerType(m_graphCdeUplink, markerType, markerIndex);
      }
      else if (theTrace == MarkerTrace.SymbolPower ||
        theTrace == MarkerTrace.SymbolPowerAverage)
      {

        SetMarkerType(m_graphSymbolPowerDownlink, markerType, markerIndex);
        SetMarkerType(m_graphSymbolPowerUplink, markerType, markerIndex);
      }
      else if (theTrace == MarkerTrace.IqPolar)
      {
        SetMarkerType(m_graphIqPolarDownlink, markerType, markerIndex);
        SetMarkerType(m_graphIqPolarUplink, markerType, markerIndex);
      }
      else
      {
        SetMarkerType(graphArray, markerType, markerIndex);
      }
    }

    // Event for marker
    private void MarkerTrace_ValueChanged(object sender, EventArgs e)
    {
      // Handles a marker moving to another trace. The old trace's graphs switch the marker Off and
      // hand their selection to another active marker first; the new trace's graphs then take the
      // marker with the mode of its type. Finally the stored X is reset to 0 through UpdateXPos,
      // unless the selected marker's trace is IQ polar, in which case X/Y are re-read from the
      // symbol index.
      ControlsHelper.SafeBeginInvoke(m_cdpCdma2kViewContainer, new MethodInvoker(delegate()
      {
        // get index of param marker
        int index = m_fakeMarkerTraceArray.FindIndex(sender);

        IIntParameter enumData = (IIntParameter)sender;
        // The integer parameter counts from 1 and the enum from 0, so the previous value minus one
        // is the trace shown before the change.
        MarkerTrace oldTrace = (MarkerTrace)((enumData.PreviousValue) - 1);//enum value from 0
        //reset searching..

        List<DisplayBase> oldGraphArray = GetGraphByTrace(oldTrace);
        // Both radio lists of the old trace are cleared so the marker leaves every graph that
        // could show it.
        SetGraphMarkerType(oldGraphArray, MarkerMode.Off, index, oldTrace);//!!!!!!!!!!!!special need
        //Since Marker Selected for graph was same before, peak list is not parked by updating peak list
        ResetSelectedMarker(oldTrace);

        List<DisplayBase> graphArray = GetGraphByIndex(index);

        // enumData.Value is the new trace choice; SetTraces maps the value 11 to the graphs'
        // second trace.
        SetTraces(graphArray, enumData.Value, index);
        MarkerDepInfos.MarkerType markerType = (MarkerDepInfos.MarkerType)m_markerTypeArray[index].Value;
        MarkerMode markerMode = GetMarkerMode(markerType);
        SetMarkerType(graphArray, markerMode, index);

        // Re-applying the selection lets the new graphs show the selected marker's readout.
        this.SetSelectedMarker(graphArray, m_selectedMarker.Value);

        MarkerTrace trace = GetTraceSelected();

        // Update panel for I/Q because activefunction is updated only when method of updatexposition is called
        if (trace == MarkerTrace.IqPolar)
        {
          if (GetMarkerStateSelected())
          {
            this.m_cdpCdma2kViewContainer.ActiveFunction.SelectedObject = m_markerInSymbol[index];
            UpdatePolarXY(index);
          }
        }
        else
        {
          // symbol/chip power is treated to base on virtical symbol index is possible. no bounding on specific traceframe
          if (trace == MarkerTrace.SymbolPower ||
            trace == MarkerTrace.SymbolPowerAverage)
          {
            ((INumericParameter)m_markerXArray[m_selectedMarker.Value - 1]).FormattedValueSuffix = "symbols";
          }
          else
          {
            ((INumericParameter)m_markerXArray[m_selectedMarker.Value - 1]).FormattedValueSuffix = "";
          }

          // Puts the marker at X 0 on its new trace.
          this.UpdateXPos(index, 0);
        }

        this.SyncPanelsToDataObjects();
      }));
    }

    // Event for marker position. this accepts Marker graph-integral X value.!
    private void MarkerRefTrace_ValueChanged(object sender, EventArgs e)
    {
      // Writes the new reference number into the graphs of the selected marker's trace.
      ControlsHelper.SafeBeginInvoke(m_cdpCdma2kViewContainer, new MethodInvoker(delegate()
      {
        IIntParameter enumData = (IIntParameter)sender;
        int index = Int32.Parse(enumData.Key);

        // get current candidate graphes
        List<DisplayBase> graphArray = GetGraphSelected();

        this.SetRefNumber(graphArray, enumData.Value, index);
        this.SyncPanelsToDataObjects();
      }));
    }

    /// <summary>
    /// markerIndex is 0-based; graph X 26 on a mobile code trace stores 13, the inverse of the
    /// doubling in UpdateTraceOnGraph.
    /// </summary>
    private void UpdateXPos(int markerIndex, double xPos)
    {
      Boolean isMobile = IsMobile();
      if ((MarkerTrace.CodePower == m_markerTraceArray[markerIndex].Value ||
        MarkerTrace.CodeError == m_markerTraceArray[markerIndex].Value) && isMobile)
      {
        m_markerAbsXArray[markerIndex].Value = (xPos / 2);
      }
      else
      {
        m_markerAbsXArray[markerIndex].Value = xPos;
      }
    }

    /// <summary>
    /// Refreshes the X/Y values of every IQ polar marker, whether on or off.
    /// </summary>
    private void UpdatePolarXYAll()
    {
      for (int i = 0; i < MarkerHandler.MARKER_NUM; ++i)
      {
        MarkerTrace trace = (MarkerTrace)m_markerTraceArray[i].Value;
        if (trace == MarkerTrace.IqPolar)
        {
          UpdatePolarXY(i);
        }
      }

    }

    /// <summary>
    /// The IQ polar trace holds x,y pairs, so symbol k reads entries 2k and 2k+1; a 200-entry trace
    /// has 100 symbols, and symbol 100 or a negative symbol yields NaN for both values.
    /// </summary>
    private void UpdatePolarXY(int markerIndex)
    {
      Cdma2kCommonUtil.AllocateArray(ref m_iqPolerTrace, m_traceArray[8].Value.Length);
      Cdma2kCommonUtil.CopyToArrayNoAllocate(m_traceArray[8].Value, m_iqPolerTrace);

      int xI = (int)m_markerInSymbol[markerIndex].Value;

      if ((xI >= 0) && (xI < m_iqPolerTrace.Length / 2))
      {
        m_markerXArray[markerIndex].Value = m_iqPolerTrace[2 * xI];
        m_markerYArray[markerIndex].Value = m_iqPolerTrace[2 * xI + 1];
      }
      else
      {
        m_markerXArray[markerIndex].Value = double.NaN;
        m_markerYArray[markerIndex].Value = double.NaN;
      }
    }

    /// <summary>
    /// Only IQ polar markers react to a symbol index change.
    /// </summary>
    private void MarkerInSymbol_ValueChanged(object sender, EventArgs e)
    {
      ControlsHelper.SafeBeginInvoke(m_cdpCdma2kViewContainer, new MethodInvoker(delegate()
      {
        IDoubleParameter doubleData = (IDoubleParameter)sender;
        int index = m_markerInSymbol.FindIndex(sender);

        // get current trace
        MarkerTrace trace = (MarkerTrace)m_markerTraceArray[index].Value;

        // if this is not for the code domain power(that is symmetoriy for code order & iq phase), update.
        if (MarkerTrace.IqPolar == trace)
        {
          UpdatePolarXY(index);
        }
      }));
    }
    #endregion

    #region EVENT

    // Method to jump marker to other peak
    private void OnMarkerMax(int markerIndex)
    {
      // Every search entry point turns a SearchRange marker into Normal first, because
      // JumpMarkerToPeak skips SearchRange markers; markerIndex is 1-based.
      ControlsHelper.SafeBeginInvoke(m_cdpCdma2kViewContainer, new MethodInvoker(delegate()
      {
        if (MarkerDepInfos.MarkerType.SearchRange == (MarkerDepInfos.MarkerType)m_markerTypeArray[markerIndex - 1].Value)
        {
          // Changing the type parameter fires MarkerType_ValueChanged, which sets the graphs' mode
          // to Normal.
          m_markerTypeArray[markerIndex - 1].Value = MarkerDepInfos.MarkerType.Normal;
        }

        // actual code
        this.JumpMarkerToPeak(markerIndex, MarkerPeakSearchType.Max);
        this.UpdateMarkers();
      }));
    }

    private void OnMarkerNextLower(int markerIndex)
    {
      ControlsHelper.SafeBeginInvoke(m_cdpCdma2kViewContainer, new MethodInvoker(delegate()
      {
        if (MarkerDepInfos.MarkerType.SearchRange == (MarkerDepInfos.MarkerType)m_markerTypeArray[markerIndex - 1].Value)
        {
          m_markerTypeArray[markerIndex - 1].Value = MarkerDepInfos.MarkerType.Normal;
        }

        // actual code
        this.JumpMarkerToPeak(markerIndex, MarkerPeakSearchType.NextLower);
        this.UpdateMarkers();
      }));
    }

    private void OnMarkerNextHigher(int markerIndex)
    {
      ControlsHelper.SafeBeginInvoke(m_cdpCdma2kViewContainer, new MethodInvoker(delegate()
      {
        if (MarkerDepInfos.MarkerType.SearchRange == (MarkerDepInfos.MarkerType)m_markerTypeArray[markerIndex - 1].Value)
        {
          m_markerTypeArray[markerIndex - 1].Value = MarkerDepInfos.MarkerType.Normal;
        }

        // actual code                                              
        this.JumpMarkerToPeak(markerIndex, MarkerPeakSearchType.NextHigher);
        this.UpdateMarkers();
      }));
    }

    private void OnMarkerNextLeft(int markerIndex)
    {
      ControlsHelper.SafeBeginInvoke(m_cdpCdma2kViewContainer, new MethodInvoker(delegate()
      {
        if (MarkerDepInfos.MarkerType.SearchRange == (MarkerDepInfos.MarkerType)m_markerTypeArray[markerIndex - 1].Value)
        {
          m_markerTypeArray[markerIndex - 1].Value = MarkerDepInfos.MarkerType.Normal;
        }

        // actual code
        this.JumpMarkerToPeak(markerIndex, MarkerPeakSearchType.Left);
        this.UpdateMarkers();
      }));
    }

    private void OnMarkerNextRight(int markerIndex)
    {
      ControlsHelper.SafeBeginInvoke(m_cdpCdma2kViewContainer, new MethodInvoker(delegate()
      {
        if (MarkerDepInfos.MarkerType.SearchRange == (MarkerDepInfos.MarkerType)m_markerTypeArray[markerIndex - 1].Value)
        {
          m_markerTypeArray[markerIndex - 1].Value = MarkerDepInfos.MarkerType.Normal;
        }

        // actual code
        this.JumpMarkerToPeak(markerIndex, MarkerPeakSearchType.Right);
        this.UpdateMarkers();
      }));
    }

    /// <summary>
    /// Peak-to-peak uses the next marker number as partner, wrapping 12 to 1, so marker 3 pairs
    /// with 4. The chosen marker becomes a delta and searches Min; the partner is moved onto the
    /// selected marker's trace and searches Max.
    /// </summary>
    private void OnMarkerPkToPk(int markerIndex)
    {
      ControlsHelper.SafeBeginInvoke(m_cdpCdma2kViewContainer, new MethodInvoker(delegate()
      {
        int delatMarkerIndex;

        if (MarkerHandler.MARKER_NUM == markerIndex)
        {
          delatMarkerIndex = 1;
        }
        else
        {
          delatMarkerIndex = (markerIndex + 1);
        }
        // The chosen marker becomes a delta before its Min search.
        m_markerTypeArray[markerIndex - 1].Value = MarkerDepInfos.MarkerType.DeltaFromFixed;

        this.JumpMarkerToPeak(markerIndex, MarkerPeakSearchType.Min);

        MarkerTrace trace = this.GetTraceSelected();
        m_markerTraceArray[delatMarkerIndex - 1].Value = trace;
        this.JumpMarkerToPeak(delatMarkerIndex, MarkerPeakSearchType.Max);
        this.UpdateMarkers();
      }));
    }

    private void OnMarkerMin(int markerIndex)
    {
      ControlsHelper.SafeBeginInvoke(m_cdpCdma2kViewContainer, new MethodInvoker(delegate()
      {
        if (MarkerDepInfos.MarkerType.SearchRange == (MarkerDepInfos.MarkerType)m_markerTypeArray[markerIndex - 1].Value)
        {
          m_markerTypeArray[markerIndex - 1].Value = MarkerDepInfos.MarkerType.Normal;
        }

        // actual code
        this.JumpMarkerToPeak(markerIndex, MarkerPeakSearchType.Min);
        this.UpdateMarkers();
      }));
    }

    private void OnMarkerDespread(int markerIndex)
    {
      ControlsHelper.SafeBeginInvoke(m_cdpCdma2kViewContainer, new MethodInvoker(delegate()
      {
        this.InvokePostprocessForMarkerDespread(markerIndex);
      }));
    }

    // Event handler creator, you need this to pass to measurement
    private void CreateImmediateEvents()
    {
      // Wraps each handler in the delegate type the measurement's events expect; this must run
      // before InitializeEvents.
      m_markerMaxEventHandler = new MarkerStateFactory.PeakSearchDelegate(this.OnMarkerMax);
      m_markerNextLowerEventHandler = new MarkerStateFactory.PeakSearchDelegate(this.OnMarkerNextLower);
      m_markerNextHigherEventHandler = new MarkerStateFactory.PeakSearchDelegate(this.OnMarkerNextHigher);
      m_markerNextLeftEventHandler = new MarkerStateFactory.PeakSearchDelegate(this.OnMarkerNextLeft);
      m_markerNextRightEventHandler = new MarkerStateFactory.PeakSearchDelegate(this.OnMarkerNextRight);
      m_markerPkToPkEventHandler = new MarkerStateFactory.PeakSearchDelegate(this.OnMarkerPkToPk);
      m_markerMinEventHandler = new MarkerStateFactory.PeakSearchDelegate(this.OnMarkerMin);
      m_markerDespreadEventHandler = new MarkerStateFactory.MarkerDespreadDelegate(this.OnMarkerDespread);
    }

    /// <summary>
    /// Subscribes the stored delegates; an exception is logged and not rethrown, so subscriptions
    /// made before it stay in place.
    /// </summary>
    public void InitializeEvents()
    {
      try
      {
        m_cdpCdma2kMeasurement.OnMarkerMax += m_markerMaxEventHandler;
        m_cdpCdma2kMeasurement.OnMarkerNextLower += m_markerNextLowerEventHandler;
        m_cdpCdma2kMeasurement.OnMarkerNextHigher += m_markerNextHigherEventHandler;
        m_cdpCdma2kMeasurement.OnMarkerNextLeft += m_markerNextLeftEventHandler;
        m_cdpCdma2kMeasurement.OnMarkerNextRight += m_markerNextRightEventHandler;
        m_cdpCdma2kMeasurement.OnMarkerPkToPk += m_markerPkToPkEventHandler;
        m_cdpCdma2kMeasurement.OnMarkerMin += m_markerMinEventHandler;
        m_cdpCdma2kMeasurement.OnMarkerDespread += m_markerDespreadEventHandler;
      }
      catch (Exception ex)
      {
        MessageLogger.Instance.Publish("MarkerHandler.InitializeEvenst", EventLogEntryType.Error, ex.Message.ToString());
      }
    }

    /// <summary>
    /// Removes the same delegate instances; an exception is only logged.
    /// </summary>
    public void UnInitializeEvents()
    {
      try
      {
        m_cdpCdma2kMeasurement.OnMarkerMax -= m_markerMaxEventHandler;
        m_cdpCdma2kMeasurement.OnMarkerNextLower -= m_markerNextLowerEventHandler;
        m_cdpCdma2kMeasurement.OnMarkerNextHigher -= m_markerNextHigherEventHandler;
        m_cdpCdma2kMeasurement.OnMarkerNextLeft -= m_markerNextLeftEventHandler;
        m_cdpCdma2kMeasurement.OnMarkerNextRight -= m_markerNextRightEventHandler;
        m_cdpCdma2kMeasurement.OnMarkerPkToPk -= m_markerPkToPkEventHandler;
        m_cdpCdma2kMeasurement.OnMarkerMin -= m_markerMinEventHandler;
        m_cdpCdma2kMeasurement.OnMarkerDespread -= m_markerDespreadEventHandler;
      }
      catch (Exception ex)
      {
        MessageLogger.Instance.Publish("MarkerHandler.UnInitializeEvents", EventLogEntryType.Error, ex.Message.ToString());
      }
    }
    #endregion

    #region  DISPOSE

    // method to dispose this
    public void Dispose()
    {
      // Disposing detaches the measurement and graph events through DisconnectEvents.
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    // method to dispose this
    private void Dispose(bool disposing)
    {
      // The _disposed flag makes repeated calls return at once; with disposing false only the flag
      // is set.
      if (_disposed)
        return;

      if (disposing)
      {
        DisconnectEvents();
      }

      _disposed = true;
    }
    #endregion
  }
}
