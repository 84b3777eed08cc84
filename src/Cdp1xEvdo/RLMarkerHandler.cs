/*
 * Drives the twelve markers of a reverse-link code-domain display, keeping the marker parameters
 * in the data dictionary and the markers drawn on the result graphs in step. The constructor looks
 * up every marker parameter and subscribes to its changes. InitializeGraph then sorts the graphs
 * of the current results view into per-trace lists, split by whether I/Q combined is on, and
 * Dispose undoes both sets of subscriptions. Parameter-change handlers, trace refreshes and the
 * measurement's peak-search events run their work through ControlsHelper.SafeBeginInvoke; that
 * work picks graphs from each marker's trace, searches m_traceArray for peaks and rewrites marker
 * positions and readout text. Marker numbers are one-based in the selected-marker parameter and
 * the peak-search entry points, but zero-based in the per-marker parameter arrays.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Hashtable=System.Collections.IDictionary;
using ArrayList=System.Collections.IList;
using Keysight.Ccl.Api.UI;
using System.Drawing;
using Xsa.Presentation.DrawEngineBase;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.DemodMeasUtil;
using Agilent.SA.Measurements.MarkerDepInfos;
using Agilent.SA.SystemInternal;
using Agilent.SA.Utils;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Graph;
using Agilent.SAPhysics.WcdmaUtil;
using Agilent.Ccl.Core;
using Agilent.SA.Application.Adapters;
using MarkerMode = Agilent.SA.Graph.MarkerMode;
using DataObject = Keysight.SA.Data.DataObject;
using MarkerTypeNum = Agilent.SA.Measurements.RhoCdma1xev.MarkerTypeNum;

namespace Agilent.SA.Measurements.Cdp1xEvdo
{
// marker handling
public class RLMarkerHandler
{
// Constants
    public const int MARKER_NUM = 12;

    public const Int32 ChipsPerSlot = 2048;

    public const Int32 NUM_OF_CODES_OVSF = 512;
    public const Int32 NUM_OF_CODES_BPSK = 256;
    /// <summary>
    /// Smallest number of bar values a code-domain graph's data set must have before
    /// UpdateGraphForCodeDomain copies it into the bar trace. A null or shorter data set leaves the
    /// bars already on the trace untouched.
    /// </summary>
    public const Int32 MIN_CODE_SPAN = 64;

    public const Int32 BASE_SYMBOL_RATE_WCDMA_DOWNLINK = 7500;
    public const Int32 BASE_SYMBOL_RATE_WCDMA_UPLINK = 15000;
    public const Int32 NUM_OF_DIVS_X = 10;
    public const Int32 NUM_OF_DIVS_Y = 10;
	/// <summary>
	/// Slot of m_traceArray that JumpMarkerToPeak copies into m_activeState for the OVSF-domain
	/// peak search. GetChannelConfig reads the same slot through the literal 4.
	/// </summary>
	public const int TRACE_INDEX_ACTIVE_STATE = 4;

    // Data members
    IDataDictionary m_data;
    /// <summary>
    /// The view container owns the graphs, the event connection manager, the soft panel context and
    /// the active function. Every deferred step in this class is posted to it through
    /// ControlsHelper.SafeBeginInvoke.
    /// </summary>
    CdpRL1xEvdoViewContainer m_CdpRL1xEvdoViewContainer;
    CdpRL1xEvdoMeasurement m_CdpRL1xEvdoMeasurement;


    // Graph Structures for Downlink
    List<DisplayBase> m_graphCdpDownlink;
    /// <summary>
    /// The "Downlink" lists hold graphs used while I/Q combined is on, and the "Uplink" lists hold
    /// those used while it is off. GetGraphByTrace picks between the two sets with IsCombined, so
    /// which set a marker drives follows the combined setting at the time of the call.
    /// </summary>
    List<DisplayBase> m_graphCdeDownlink;
    List<DisplayBase> m_graphSymbolPowerDownlink;
    List<DisplayBase> m_graphIqPolarDownlink;

    // Graph Structures for Uplink
    List<DisplayBase> m_graphCdpUplink;
    /// <summary>
    /// In the uplink CDP and CDE lists each view contributes two graphs, the I-phase graph first
    /// and the Q-phase graph second. Several readout and marker-visibility checks rely on that
    /// even/odd position.
    /// </summary>
    List<DisplayBase> m_graphCdeUplink;
    List<DisplayBase> m_graphSymbolPowerUplink;
    List<DisplayBase> m_graphIqPolarUplink;

    // Graph Structures for RL Quality Mode
    List<DisplayBase> m_graphMagError;
    /// <summary>
    /// The magnitude-error, phase-error and EVM lists are returned by GetGraphByTrace in both
    /// combined states. The EVM list is also the fallback for any unmatched trace.
    /// </summary>
    List<DisplayBase> m_graphPhaseError;
    List<DisplayBase> m_graphEvm;

    // Immediate Event Handler
    RLMarkerStateFactory.PeakSearchDelegate m_markerMaxEventHandler;
    /// <summary>
    /// These delegates are created once in CreateImmediateEvents and kept, so UnInitializeEvents
    /// removes exactly the instances that InitializeEvents added to the measurement's events.
    /// </summary>
    RLMarkerStateFactory.PeakSearchDelegate m_markerMinEventHandler;
    RLMarkerStateFactory.PeakSearchDelegate m_markerNextLowerEventHandler;
    RLMarkerStateFactory.PeakSearchDelegate m_markerNextHigherEventHandler;
    RLMarkerStateFactory.PeakSearchDelegate m_markerNextLeftEventHandler;
    RLMarkerStateFactory.PeakSearchDelegate m_markerNextRightEventHandler;
    RLMarkerStateFactory.PeakSearchDelegate m_markerPkToPkEventHandler;
    RLMarkerStateFactory.MarkerDespreadDelegate m_markerDespreadEventHandler;

    // Marker Param
    private IDoubleParameterArray m_markerXArray = null;
    /// <summary>
    /// Absolute X per marker (zero-based slot). Graphs derive their marker X from it: times the
    /// Walsh code length for some traces, and times a further 2 on code-domain traces with I/Q
    /// combined off. Its change handler pushes the new value onto the graphs.
    /// </summary>
    private IDoubleParameterArray m_markerAbsXArray = null;
    /// <summary>
    /// Position index inside the marker's trace. JumpMarkerToPeak writes it. The delta-marker Y
    /// lookup, the despread post-processing and the uncombined code-domain placement read it.
    /// </summary>
    private IDoubleParameterArray m_markerXIndexArray = null;
    private IDoubleParameterArray m_markerYArray = null;
    private IIntParameter m_selectedMarker = null;
    private IEnumParameterArray m_markerTypeArray = null;
    private IEnumParameterArray m_markerTraceArray = null;
    /// <summary>
    /// Integer trace selector per marker. Its value minus one is cast to RLMarkerTrace in
    /// MarkerTrace_ValueChanged and is used as the m_traceArray slot for delta-marker Y values. Its
    /// change handler, not one on m_markerTraceArray, performs the trace reassignment.
    /// </summary>
    private IIntParameterArray m_fakeMarkerTraceArray = null;
    /// <summary>
    /// One-based number of the marker a delta marker is measured against. Code subtracts one before
    /// indexing the per-marker arrays.
    /// </summary>
    private IIntParameterArray m_relativeToArray = null;
    private IBooleanParameterArray m_markerStateArray = null;
    private IBooleanParameter m_markerCoupling = null;
    /// <summary>
    /// Per-marker flag; when set, UpdateTraceOnGraph re-runs a NoPromotion peak search for that
    /// marker on every graph pass.
    /// </summary>
    private IBooleanParameterArray m_continuousPeakSearch = null;
    /// <summary>
    /// Gate for CodeDomainGraph_TraceRefreshed: trace refreshes trigger no marker work while this
    /// is false.
    /// </summary>
    private IBooleanParameter m_isAnyMarkerOn = null;

    // Trace
    private SAListParameterArray<double> m_traceArray = null;
    /// <summary>
    /// Per-code symbol widths, indexed by the same code position as the code-domain traces. Several
    /// calculations convert an element to int and divide by it, so the list must cover the index
    /// being used.
    /// </summary>
    private IListParameter m_traceSymbolWidth = null;
    /// <summary>
    /// Symbol number per marker, used in place of an X position for IQ polar markers. UpdatePolarXY
    /// turns it into X/Y values, and the active function edits it when the selected marker is on
    /// the polar trace.
    /// </summary>
    private IDoubleParameterArray m_markerInSymbol = null;

    // Parameters for Code Domain Table
    private IIntParameter m_walshCodeLength = null;
    private IIntParameter m_codeNumber = null;
    private IEnumParameter m_iqBranch = null;
    private IEnumParameter m_measType = null;

    // Parameters for State
    private IBooleanParameter m_consolidatedMarker = null;
    private IEnumParameter m_codeOrder = null;
    private IBooleanParameter m_IQCombined = null;

    // Data Holder
    private double[] m_peakSearchTrace = null;
    /// <summary>
    /// Scratch buffers passed by ref to WcdmaCommonUtil.CopyToArray. m_activeState and
    /// m_peakSearchTrace are refilled by more than one method, so their contents reflect whichever
    /// call copied into them last.
    /// </summary>
    private double[] m_symbolWidth = null;
    private double[] m_activeState = null;
    private double[] m_symbolRateTrace = null;
    private double[] m_iqPolerTrace = null;

    #region Delegates
    // Delegates
    delegate void EventHandlerWithArgs(object sender, EventArgs e);

    delegate void JumpMarkerDelegate(int markerIndex, MarkerPeakSearchType type);

    delegate void MarkerKeyDelegate(int markerIndex);

    #endregion

    /// <summary>
    /// Only brings the active function in line with the selected marker. The constructor calls it
    /// as its final step.
    /// </summary>
    private void SoftPanelCreation()
    {
        SyncPanelsToDataObjects();
    }

    /// <summary>
    /// The field lookups must come before the subscriptions below, because the subscriptions index
    /// into the looked-up parameter arrays. The graph lists are left empty here and are filled
    /// later by InitializeGraph.
    /// </summary>
    public RLMarkerHandler(IDataDictionary dataContainer, CdpRL1xEvdoViewContainer parentMeasView, CdpRL1xEvdoMeasurement theMeas)
    {
        m_data = dataContainer;
        m_CdpRL1xEvdoViewContainer = parentMeasView;
        m_CdpRL1xEvdoMeasurement = theMeas;
            
        m_markerXArray = m_data.SafeGet<IDoubleParameterArray>(RLNameStringMarker.MarkerXPosition);
        m_markerAbsXArray = m_data.SafeGet<IDoubleParameterArray>(RLNameStringMarker.MarkerAbsXPosition);
        m_markerXIndexArray = m_data.SafeGet<IDoubleParameterArray>(RLNameStringMarker.MarkerXIndex);       
        m_markerYArray = m_data.SafeGet<IDoubleParameterArray>(RLNameStringMarker.MarkerYPosition);       
        m_selectedMarker = m_data.SafeGet<IIntParameter>(RLNameStringMarker.SelectedMarker);       
        m_markerTypeArray = m_data.SafeGet<IEnumParameterArray>(RLNameStringMarker.MarkerType);       
        m_markerTraceArray = m_data.SafeGet<IEnumParameterArray>(RLNameStringMarker.MarkerTrace);       
        m_fakeMarkerTraceArray = m_data.SafeGet<IIntParameterArray>(RLNameStringMarker.FakeMarkerTrace);       
        m_relativeToArray = m_data.SafeGet<IIntParameterArray>(RLNameStringMarker.MarkerRefTrace);       
        m_markerStateArray = m_data.SafeGet<IBooleanParameterArray>(RLNameStringMarker.MarkerState);       
        m_markerCoupling = m_data.SafeGet<IBooleanParameter>(RLNameStringMarker.MarkerCoupling);            
        m_continuousPeakSearch = m_data.SafeGet<IBooleanParameterArray>(RLNameStringMarker.ContinuousPeakSearch);
        m_isAnyMarkerOn = m_data.SafeGet<IBooleanParameter>(RLNameStringMarker.IsAnyMarkerOn);

        m_traceArray = m_data.SafeGet<SAListParameterArray<double>>(RLNameStringResults.TraceArray);
        m_traceSymbolWidth = m_data.SafeGet<IListParameter>(RLNameStringResults.TraceSymbolWidth);
        m_markerInSymbol = m_data.SafeGet<IDoubleParameterArray>(RLNameStringMarker.MarkerInSymbol); 
        // Combined state is read from the data dictionary on every IsCombined call, not cached, so
        // changing this parameter immediately redirects which graph lists every later operation
        // uses.
        m_IQCombined = m_data.SafeGet<IBooleanParameter>("IQCombined");

        m_walshCodeLength = m_data.SafeGet<IIntParameter>("WalshCodeLength");
        m_codeNumber = m_data.SafeGet<IIntParameter>("WalshCodeNum");
        m_iqBranch = m_data.SafeGet<IEnumParameter>("IQBranch");
        m_measType = m_data.SafeGet<IEnumParameter>("MeasType");

        m_consolidatedMarker = m_data.SafeGet<IBooleanParameter>(RLNameStringDisplay.ConsolidatedMarker); 
        m_codeOrder = m_data.SafeGet<IEnumParameter>("CodeOrder");

        // Initilize Graph Collection Structures
        m_graphCdpDownlink = new List<DisplayBase>();
        m_graphCdeDownlink = new List<DisplayBase>();
        m_graphSymbolPowerDownlink = new List<DisplayBase>();
        m_graphIqPolarDownlink = new List<DisplayBase>();

        m_graphCdpUplink = new List<DisplayBase>(); 
        m_graphCdeUplink = new List<DisplayBase>(); 
        m_graphSymbolPowerUplink = new List<DisplayBase>();
        m_graphIqPolarUplink = new List<DisplayBase>();

        // Initilize Graph Collection Structures
        m_graphMagError = new List<DisplayBase>();
        m_graphPhaseError = new List<DisplayBase>();
        m_graphEvm = new List<DisplayBase>();

        // The selected-marker subscription is registered through the container's
        // EventConnectionManager. UnInitializeEvents removes it through the same manager.
        m_CdpRL1xEvdoViewContainer.EventConnectionManager.Add(m_selectedMarker, new EventHandler(SelectedMarker_ValueChanged));

        // CreateImmediateEvents has to run first: InitializeEvents adds the delegate fields it
        // fills to the measurement's events, and adding a null delegate to an event changes
        // nothing. Reversed, peak-search commands from the measurement would reach no handler and
        // raise no error.
        CreateImmediateEvents();
        InitializeEvents();

        // Six parameters per marker are watched for each of the twelve slots. Each handler
        // recovers the slot from the sender, either by parsing its Key or by FindIndex on its
        // array, so one handler instance serves all twelve markers.
        for (int i = 0; i < MARKER_NUM; i++)
        {
            m_CdpRL1xEvdoViewContainer.EventConnectionManager.Add(m_markerTypeArray[i], new EventHandler(MarkerType_ValueChanged));
            m_CdpRL1xEvdoViewContainer.EventConnectionManager.Add(m_fakeMarkerTraceArray[i], new EventHandler(MarkerTrace_ValueChanged));
            m_CdpRL1xEvdoViewContainer.EventConnectionManager.Add(m_relativeToArray[i], new EventHandler(MarkerRefTrace_ValueChanged));
            m_CdpRL1xEvdoViewContainer.EventConnectionManager.Add(m_markerAbsXArray[i], new EventHandler(MarkerAbsXArray_ValueChanged));
            m_CdpRL1xEvdoViewContainer.EventConnectionManager.Add(m_markerStateArray[i], new EventHandler(MarkerStateArray_ValueChanged));
            m_CdpRL1xEvdoViewContainer.EventConnectionManager.Add(m_markerInSymbol[i], new EventHandler(MarkerInSymbol_ValueChanged));
        }
            
        SoftPanelCreation();
    }

    #region Initializations

    /// <summary>
    /// Initializes event handlers
    /// </summary>
    internal void InitializeGraph(ResultsView rv)
    {
        // All graphs for reference number
        List<DisplayBase> graphForRefNumber = new List<DisplayBase>();

        // Downlink
        List<DisplayBase> graphCombinedCdp = new List<DisplayBase>();
        List<DisplayBase> graphCombinedCde = new List<DisplayBase>();
        List<DisplayBase> graphCombinedSymbolPower = new List<DisplayBase>();
        List<DisplayBase> graphCombinedIqPolar = new List<DisplayBase>();

        // Uplink
        List<DisplayBase> graphNotCombinedCdp = new List<DisplayBase>();
        List<DisplayBase> graphNotCombinedCde = new List<DisplayBase>();
        List<DisplayBase> graphNotCombinedSymbolPower = new List<DisplayBase>();
        List<DisplayBase> graphNotCombinedIqPolar = new List<DisplayBase>();

        // RL Quality
        List<DisplayBase> graphCombinedMagError = new List<DisplayBase>();
        List<DisplayBase> graphCombinedPhaseError = new List<DisplayBase>();
        List<DisplayBase> graphCombinedEvm = new List<DisplayBase>();

        // Exactly one branch runs, chosen by the runtime type of rv. Each branch appends the
        // view's graphs to the member lists, which later lookups use. It also copies them into the
        // local lists, which decide which select-marker handler each graph receives and which
        // graphs get reference numbers and X-change hooks.
        if (rv is RLCdpAndMetricsViewCombinedOn)
        {
            m_graphCdpDownlink.Add(m_CdpRL1xEvdoViewContainer.RLCdpAndMetricsViewCombinedOn.CdpGraph.CodeDomainOvsfGraph);

            graphCombinedCdp.AddRange(m_graphCdpDownlink);

            // add graph for reference number
            graphForRefNumber.AddRange(m_graphCdpDownlink);
        }
        else if (rv is RLCdpAndCdeIQCombinedOn)
        {
            m_graphCdpDownlink.Add(m_CdpRL1xEvdoViewContainer.RLCdpAndCdeIQCombinedOn.CdpGraph.CodeDomainOvsfGraph);

            graphCombinedCdp.AddRange(m_graphCdpDownlink);
            graphForRefNumber.AddRange(m_graphCdpDownlink);

            m_graphCdeDownlink.Add(m_CdpRL1xEvdoViewContainer.RLCdpAndCdeIQCombinedOn.CdeGraph.CodeDomainOvsfGraph);

            graphCombinedCde.AddRange(m_graphCdeDownlink);
            graphForRefNumber.AddRange(m_graphCdeDownlink);
        }
        else if (rv is RLQuadViewIQCombineOn)
        {
            m_graphCdpDownlink.Add(m_CdpRL1xEvdoViewContainer.RLQuadViewIQCombineOn.RLCDPBarGraphIQCombined.CodeDomainOvsfGraph);

            graphCombinedCdp.AddRange(m_graphCdpDownlink);
            graphForRefNumber.AddRange(m_graphCdpDownlink);

            m_graphSymbolPowerDownlink.Add(m_CdpRL1xEvdoViewContainer.RLQuadViewIQCombineOn.RLSymbolPowerInChipGraph.SymbPowerGraph);

            graphCombinedSymbolPower.AddRange(m_graphSymbolPowerDownlink);
            graphForRefNumber.AddRange(m_graphSymbolPowerDownlink);

            m_graphIqPolarDownlink.Add(m_CdpRL1xEvdoViewContainer.RLQuadViewIQCombineOn.IqSymbolPolarVectorGraph.IqPolarGraph);

            graphCombinedIqPolar.AddRange(m_graphIqPolarDownlink);
            graphForRefNumber.AddRange(m_graphIqPolarDownlink);
        }
        else if (rv is RLChanBitsCombinedOn)
        {
            m_graphCdpDownlink.Add(m_CdpRL1xEvdoViewContainer.RLChanBitsCombinedOn.RLCDPBarGraphIQCombined.CodeDomainOvsfGraph);

            graphCombinedCdp.AddRange(m_graphCdpDownlink);
            graphForRefNumber.AddRange(m_graphCdpDownlink);

            m_graphSymbolPowerDownlink.Add(m_CdpRL1xEvdoViewContainer.RLChanBitsCombinedOn.RLSymbolPowerInChipGraph.SymbPowerGraph);

            graphCombinedSymbolPower.AddRange(m_graphSymbolPowerDownlink);
            graphForRefNumber.AddRange(m_graphSymbolPowerDownlink);
        }
        else if (rv is RLCdpAndMetricsViewCombinedOff)
        {
            m_graphCdpUplink.Add(m_CdpRL1xEvdoViewContainer.RLCdpAndMetricsViewCombinedOff.CdpGraphIqPhase.CdpOvsfGraphIPhase);
            m_graphCdpUplink.Add(m_CdpRL1xEvdoViewContainer.RLCdpAndMetricsViewCombinedOff.CdpGraphIqPhase.CdpOvsfGraphQPhase);

            graphNotCombinedCdp.AddRange(m_graphCdpUplink);

            // add graph for reference number
            graphForRefNumber.AddRange(m_graphCdpUplink);
        }
        else if (rv is RLCdpAndCdeIQCombinedOff)
        {
            m_graphCdpUplink.Add(m_CdpRL1xEvdoViewContainer.RLCdpAndCdeIQCombinedOff.CdpGraphIqPhase.CdpOvsfGraphIPhase);
            m_graphCdpUplink.Add(m_CdpRL1xEvdoViewContainer.RLCdpAndCdeIQCombinedOff.CdpGraphIqPhase.CdpOvsfGraphQPhase);

            graphNotCombinedCdp.AddRange(m_graphCdpUplink);
            graphForRefNumber.AddRange(m_graphCdpUplink);

            m_graphCdeUplink.Add(m_CdpRL1xEvdoViewContainer.RLCdpAndCdeIQCombinedOff.CdeGraphIqPhase.CdpOvsfGraphIPhase);
            m_graphCdeUplink.Add(m_CdpRL1xEvdoViewContainer.RLCdpAndCdeIQCombinedOff.CdeGraphIqPhase.CdpOvsfGraphQPhase);

            graphNotCombinedCde.AddRange(m_graphCdeUplink);
            graphForRefNumber.AddRange(m_graphCdeUplink);
        }
        else if (rv is RLQuadViewIQCombineOff)
        {
            m_graphCdpUplink.Add(m_CdpRL1xEvdoViewContainer.RLQuadViewIQCombineOff.CdpGraphIqPhase.CdpOvsfGraphIPhase);
            m_graphCdpUplink.Add(m_CdpRL1xEvdoViewContainer.RLQuadViewIQCombineOff.CdpGraphIqPhase.CdpOvsfGraphQPhase);

            graphNotCombinedCdp.AddRange(m_graphCdpUplink);
            graphForRefNumber.AddRange(m_graphCdpUplink);

            m_graphSymbolPowerUplink.Add(m_CdpRL1xEvdoViewContainer.RLQuadViewIQCombineOff.RLSymbolPowerInChipGraph.SymbPowerGraph);

            graphNotCombinedSymbolPower.AddRange(m_graphSymbolPowerUplink);
            graphForRefNumber.AddRange(m_graphSymbolPowerUplink);

            m_graphIqPolarUplink.Add(m_CdpRL1xEvdoViewContainer.RLQuadViewIQCombineOff.RLIqSymbolPolarVectorGraph.IqPolarGraph);

            graphNotCombinedIqPolar.AddRange(m_graphIqPolarUplink);
            graphForRefNumber.AddRange(m_graphIqPolarUplink);
        }
        else if (rv is RLChanBitsCombinedOff)
        {
            m_graphCdpUplink.Add(m_CdpRL1xEvdoViewContainer.RLChanBitsCombinedOff.CdpGraphIqPhase.CdpOvsfGraphIPhase);
            m_graphCdpUplink.Add(m_CdpRL1xEvdoViewContainer.RLChanBitsCombinedOff.CdpGraphIqPhase.CdpOvsfGraphQPhase);

            graphNotCombinedCdp.AddRange(m_graphCdpUplink);
            graphForRefNumber.AddRange(m_graphCdpUplink);

            m_graphSymbolPowerUplink.Add(m_CdpRL1xEvdoViewContainer.RLChanBitsCombinedOff.RLSymbolPowerInChipGraph.SymbPowerGraph);

            graphNotCombinedSymbolPower.AddRange(m_graphSymbolPowerUplink);
            graphForRefNumber.AddRange(m_graphSymbolPowerUplink);
        }
        else if (rv is IqErrorView)
        {
            // The IQ error view feeds the magnitude-error, phase-error and EVM lists.
            // GetGraphByTrace uses these same lists whichever combined state is active.
            m_graphMagError.Add(m_CdpRL1xEvdoViewContainer.IqErrorView.MagErrorVsSymbolGraph.IqErrorVsSymbolGraph);
            graphForRefNumber.AddRange(m_graphMagError);
            graphCombinedMagError.AddRange(m_graphMagError);

            m_graphPhaseError.Add(m_CdpRL1xEvdoViewContainer.IqErrorView.PhaseErrorVsSymbolGraph.IqErrorVsSymbolGraph);
            graphForRefNumber.AddRange(m_graphPhaseError);
            graphCombinedPhaseError.AddRange(m_graphPhaseError);

            m_graphEvm.Add(m_CdpRL1xEvdoViewContainer.IqErrorView.EvmVsSymbolGraph.IqErrorVsSymbolGraph);
            graphForRefNumber.AddRange(m_graphEvm);
            graphCombinedEvm.AddRange(m_graphEvm);
        }

        // give marker number for each graph
        SetRefNumber(graphForRefNumber);

        // for Downlink
        HookMarkerNumChangedEvent(graphCombinedCdp, CdpGraphDownlink_SelectMarkerNumChanged);
        HookMarkerNumChangedEvent(graphCombinedCde, CdeGraphDownlink_SelectMarkerNumChanged);
        HookMarkerNumChangedEvent(graphCombinedSymbolPower, SymbolPowerGraphDownlink_SelectMarkerNumChanged);
        HookMarkerNumChangedEvent(graphCombinedIqPolar, IqPolarGraphDownlink_SelectMarkerNumChanged);

        // for Uplink
        HookMarkerNumChangedEvent(graphNotCombinedCdp, CdpGraphDownlink_SelectMarkerNumChanged);
        // Uplink graphs are hooked to the same handlers as the downlink ones. Each handler decides
        // at call time, via IsCombined, whether to read graph 0 of the downlink or the uplink
        // list.
        HookMarkerNumChangedEvent(graphNotCombinedCde, CdeGraphDownlink_SelectMarkerNumChanged);
        HookMarkerNumChangedEvent(graphNotCombinedSymbolPower, SymbolPowerGraphDownlink_SelectMarkerNumChanged);
        HookMarkerNumChangedEvent(graphNotCombinedIqPolar, IqPolarGraphDownlink_SelectMarkerNumChanged);

        // for RL Quality
        HookMarkerNumChangedEvent(graphCombinedMagError, MagErrorGraph_SelectMarkerNumChanged);
        HookMarkerNumChangedEvent(graphCombinedPhaseError, PhaseErrorGraph_SelectMarkerNumChanged);
        HookMarkerNumChangedEvent(graphCombinedEvm, EvmGraph_SelectMarkerNumChanged);

        // Every graph collected for this view raises CodeDomain_SelectMarkerXChanged. The handler
        // copies the selected marker's graph X back into its absolute-X parameter.
        HookMarkerXChangedEvent(graphForRefNumber, CodeDomain_SelectMarkerXChanged);

        // Trace-refresh hooks are attached for every view the container currently holds a non-null
        // reference to, not only the view passed in as rv.
        HookTraceRefreshEventToGraphs();

        // Only the uplink CDP and CDE graphs get IsExternalVisibleControl. Their readout
        // visibility is then driven by this class, through the parity checks in SetMarkerType,
        // UpdateCodeDomain and ResetSelectedMarker.
        for (int i = 0; i < graphNotCombinedCdp.Count; i++)
        {
            m_graphCdpUplink[i].MarkerReadOut.IsExternalVisibleControl = true;
        }
        for (int i = 0; i < graphNotCombinedCde.Count; i++)
        {
            m_graphCdeUplink[i].MarkerReadOut.IsExternalVisibleControl = true;
        }

        // All twelve markers start Off on the combined CDP graphs. For other lists the loop does
        // nothing, because graphCombinedCdp is empty unless a combined-on CDP view was passed.
        for (int i = 0; i < MARKER_NUM; i++)
        {
            SetMarkerType(graphCombinedCdp, MarkerMode.Off, i);
        }
    }

    /// <summary>
    /// Uninitializes event handlers
    /// </summary>
    public void Dispose()
    {
        // Measurement and parameter subscriptions are dropped first, then the graph events added
        // in InitializeGraph. Each unhook walks the member lists, so it only reaches graphs that
        // InitializeGraph stored.
        UnInitializeEvents();

        // for Downlink
        UnHookMarkerNumChangedEvent(m_graphCdpDownlink, CdpGraphDownlink_SelectMarkerNumChanged);
        UnHookMarkerNumChangedEvent(m_graphCdeDownlink, CdeGraphDownlink_SelectMarkerNumChanged);
        UnHookMarkerNumChangedEvent(m_graphSymbolPowerDownlink, SymbolPowerGraphDownlink_SelectMarkerNumChanged);
        UnHookMarkerNumChangedEvent(m_graphIqPolarDownlink, IqPolarGraphDownlink_SelectMarkerNumChanged);

        // for Uplink
        UnHookMarkerNumChangedEvent(m_graphCdpUplink, CdpGraphDownlink_SelectMarkerNumChanged);
        UnHookMarkerNumChangedEvent(m_graphCdeUplink, CdeGraphDownlink_SelectMarkerNumChanged);
        UnHookMarkerNumChangedEvent(m_graphSymbolPowerUplink, SymbolPowerGraphDownlink_SelectMarkerNumChanged);
        UnHookMarkerNumChangedEvent(m_graphIqPolarUplink, IqPolarGraphDownlink_SelectMarkerNumChanged);

        // for RL Quality
        UnHookMarkerNumChangedEvent(m_graphMagError, MagErrorGraph_SelectMarkerNumChanged);
        UnHookMarkerNumChangedEvent(m_graphPhaseError, PhaseErrorGraph_SelectMarkerNumChanged);
        UnHookMarkerNumChangedEvent(m_graphEvm, EvmGraph_SelectMarkerNumChanged);

        // X-change handlers are removed list by list from the member lists. InitializeGraph
        // attached them through the combined graphForRefNumber list, which was built from these
        // same lists.
        UnHookMarkerXChangedEvent(m_graphCdpDownlink, CodeDomain_SelectMarkerXChanged);
        UnHookMarkerXChangedEvent(m_graphCdeDownlink, CodeDomain_SelectMarkerXChanged);
        UnHookMarkerXChangedEvent(m_graphSymbolPowerDownlink, CodeDomain_SelectMarkerXChanged);
        UnHookMarkerXChangedEvent(m_graphCdpUplink, CodeDomain_SelectMarkerXChanged);
        UnHookMarkerXChangedEvent(m_graphCdeUplink, CodeDomain_SelectMarkerXChanged);
        UnHookMarkerXChangedEvent(m_graphSymbolPowerUplink, CodeDomain_SelectMarkerXChanged);
        UnHookMarkerXChangedEvent(m_graphMagError, CodeDomain_SelectMarkerXChanged);
        UnHookMarkerXChangedEvent(m_graphPhaseError, CodeDomain_SelectMarkerXChanged);
        UnHookMarkerXChangedEvent(m_graphEvm, CodeDomain_SelectMarkerXChanged);

        UnHookTraceRefreshEventToGraphs();
    }
    #endregion

    #region Hook
    // Hook/Unhook

    // set ref number to marker    
    private void SetRefNumber(List<DisplayBase> graphArray)
    {
        int numGraph = graphArray.Count;

        for (int i = 0; i < numGraph; i++)
        {
            for (int markerIndex = 0; markerIndex < MARKER_NUM; markerIndex++)
            {
                // need to set trace to avoid -140 y value of first marker
                ((BasicMarker)graphArray[i].Markers[markerIndex]).TraceData = graphArray[i].Traces[0];
                // Slots 0 to 10 get reference numbers 2 to 12 and slot 11 gets 1. For example,
                // slot 4 is labelled 6 and slot 11 is labelled 1 on every graph passed in.
                if (markerIndex != 11)
                {
                    graphArray[i].Markers[markerIndex].RefNumber = markerIndex + 2;
                }
                else
                {
                    graphArray[i].Markers[markerIndex].RefNumber = 1;
                }
            }
        }
    }

    /// <summary>
    /// Attaches one handler to every graph in the list. An empty list, as for a graph type the
    /// current view lacks, attaches nothing.
    /// </summary>
    private void HookMarkerNumChangedEvent(List<DisplayBase> graphArray, EventHandler selectMarkerNumChanged)
    {
        int numGraph = graphArray.Count;

        for (int i = 0; i < numGraph; i++)
        {
            graphArray[i].SelectMarkerNumChanged += selectMarkerNumChanged;
        }
    }

    private void UnHookMarkerNumChangedEvent(List<DisplayBase> graphArray, EventHandler selectMarkerNumChanged)
    {
        int numGraph = graphArray.Count;

        for (int i = 0; i < numGraph; i++)
        {
            graphArray[i].SelectMarkerNumChanged -= selectMarkerNumChanged;
        }
    }

    private void HookMarkerXChangedEvent(List<DisplayBase> graphArray, EventHandler selectMarkerXChanged)
    {
        int numGraph = graphArray.Count;

        for (int i = 0; i < numGraph; i++)
        {
            graphArray[i].SelectMarkerXChanged += selectMarkerXChanged;
        }
    }

    private void UnHookMarkerXChangedEvent(List<DisplayBase> graphArray, EventHandler selectMarkerXChanged)
    {
        int numGraph = graphArray.Count;

        for (int i = 0; i < numGraph; i++)
        {
            graphArray[i].SelectMarkerXChanged -= selectMarkerXChanged;
        }
    }

    private void HookTraceRefreshEventToGraphs()
    {
        // A new delegate instance is built here and in the unhook method. Delegate equality
        // compares target and method, so the -= calls remove what the += calls added even though
        // the instances differ.
        EventHandler traceRefreshedEvent = new EventHandler(CodeDomainGraph_TraceRefreshed);

        // Each view is checked for null separately, so a container holding only some views hooks
        // just those. The IQ error graphs raise the event from their IqErrorGraphHandler, not from
        // the graph object itself.
        if (m_CdpRL1xEvdoViewContainer.RLCdpAndMetricsViewCombinedOn != null)
        {
            m_CdpRL1xEvdoViewContainer.RLCdpAndMetricsViewCombinedOn.CdpGraph.TraceRefreshed += traceRefreshedEvent;
        }

        if (m_CdpRL1xEvdoViewContainer.RLCdpAndCdeIQCombinedOn != null)
        {
            m_CdpRL1xEvdoViewContainer.RLCdpAndCdeIQCombinedOn.CdpGraph.TraceRefreshed += traceRefreshedEvent;
            m_CdpRL1xEvdoViewContainer.RLCdpAndCdeIQCombinedOn.CdeGraph.TraceRefreshed += traceRefreshedEvent;
        }

        if (m_CdpRL1xEvdoViewContainer.RLQuadViewIQCombineOn != null)
        {
            m_CdpRL1xEvdoViewContainer.RLQuadViewIQCombineOn.RLCDPBarGraphIQCombined.TraceRefreshed += traceRefreshedEvent;
            m_CdpRL1xEvdoViewContainer.RLQuadViewIQCombineOn.RLSymbolPowerInChipGraph.TraceRefreshed += traceRefreshedEvent;
			m_CdpRL1xEvdoViewContainer.RLQuadViewIQCombineOn.IqSymbolPolarVectorGraph.TraceRefreshed += traceRefreshedEvent;
        }

        if (m_CdpRL1xEvdoViewContainer.RLChanBitsCombinedOn != null)
        {
            m_CdpRL1xEvdoViewContainer.RLChanBitsCombinedOn.RLCDPBarGraphIQCombined.TraceRefreshed += traceRefreshedEvent;
            m_CdpRL1xEvdoViewContainer.RLChanBitsCombinedOn.RLSymbolPowerInChipGraph.TraceRefreshed += traceRefreshedEvent;
        }

        if (m_CdpRL1xEvdoViewContainer.RLCdpAndMetricsViewCombinedOff != null)
        {
            m_CdpRL1xEvdoViewContainer.RLCdpAndMetricsViewCombinedOff.CdpGraphIqPhase.TraceRefreshed += traceRefreshedEvent;
        }

        if (m_CdpRL1xEvdoViewContainer.RLCdpAndCdeIQCombinedOff != null)
        {
            m_CdpRL1xEvdoViewContainer.RLCdpAndCdeIQCombinedOff.CdpGraphIqPhase.TraceRefreshed += traceRefreshedEvent;
            m_CdpRL1xEvdoViewContainer.RLCdpAndCdeIQCombinedOff.CdeGraphIqPhase.TraceRefreshed += traceRefreshedEvent;
        }

        if (m_CdpRL1xEvdoViewContainer.RLQuadViewIQCombineOff != null)
        {
            m_CdpRL1xEvdoViewContainer.RLQuadViewIQCombineOff.CdpGraphIqPhase.TraceRefreshed += traceRefreshedEvent;
            m_CdpRL1xEvdoViewContainer.RLQuadViewIQCombineOff.RLSymbolPowerInChipGraph.TraceRefreshed += traceRefreshedEvent;
			m_CdpRL1xEvdoViewContainer.RLQuadViewIQCombineOff.RLIqSymbolPolarVectorGraph.TraceRefreshed += traceRefreshedEvent;
        }

        if (m_CdpRL1xEvdoViewContainer.RLChanBitsCombinedOff != null)
        {
            m_CdpRL1xEvdoViewContainer.RLChanBitsCombinedOff.CdpGraphIqPhase.TraceRefreshed += traceRefreshedEvent;
            m_CdpRL1xEvdoViewContainer.RLChanBitsCombinedOff.RLSymbolPowerInChipGraph.TraceRefreshed += traceRefreshedEvent;
        }

        if (m_CdpRL1xEvdoViewContainer.IqErrorView != null)
        {
            m_CdpRL1xEvdoViewContainer.IqErrorView.MagErrorVsSymbolGraph.IqErrorGraphHandler.TraceRefreshed += traceRefreshedEvent;
            m_CdpRL1xEvdoViewContainer.IqErrorView.PhaseErrorVsSymbolGraph.IqErrorGraphHandler.TraceRefreshed += traceRefreshedEvent;
            m_CdpRL1xEvdoViewContainer.IqErrorView.EvmVsSymbolGraph.IqErrorGraphHandler.TraceRefreshed += traceRefreshedEvent;
        }
    }

    private void UnHookTraceRefreshEventToGraphs()
    {
        // Mirrors HookTraceRefreshEventToGraphs view for view. Removing a handler that was never
        // added is harmless for a C# event.
        EventHandler traceRefreshedEvent = new EventHandler(CodeDomainGraph_TraceRefreshed);

        if (m_CdpRL1xEvdoViewContainer.RLCdpAndMetricsViewCombinedOn != null)
        {
            m_CdpRL1xEvdoViewContainer.RLCdpAndMetricsViewCombinedOn.CdpGraph.TraceRefreshed -= traceRefreshedEvent;
        }

        if (m_CdpRL1xEvdoViewContainer.RLCdpAndCdeIQCombinedOn != null)
        {
            m_CdpRL1xEvdoViewContainer.RLCdpAndCdeIQCombinedOn.CdpGraph.TraceRefreshed -= traceRefreshedEvent;
            m_CdpRL1xEvdoViewContainer.RLCdpAndCdeIQCombinedOn.CdeGraph.TraceRefreshed -= traceRefreshedEvent;
        }

        if (m_CdpRL1xEvdoViewContainer.RLQuadViewIQCombineOn != null)
        {
            m_CdpRL1xEvdoViewContainer.RLQuadViewIQCombineOn.RLCDPBarGraphIQCombined.TraceRefreshed -= traceRefreshedEvent;
            m_CdpRL1xEvdoViewContainer.RLQuadViewIQCombineOn.RLSymbolPowerInChipGraph.TraceRefreshed -= traceRefreshedEvent;
			m_CdpRL1xEvdoViewContainer.RLQuadViewIQCombineOn.IqSymbolPolarVectorGraph.TraceRefreshed -= traceRefreshedEvent;
        }

        if (m_CdpRL1xEvdoViewContainer.RLChanBitsCombinedOn != null)
        {
            m_CdpRL1xEvdoViewContainer.RLChanBitsCombinedOn.RLCDPBarGraphIQCombined.TraceRefreshed -= traceRefreshedEvent;
            m_CdpRL1xEvdoViewContainer.RLChanBitsCombinedOn.RLSymbolPowerInChipGraph.TraceRefreshed -= traceRefreshedEvent;
        }

        if (m_CdpRL1xEvdoViewContainer.RLCdpAndMetricsViewCombinedOff != null)
        {
            m_CdpRL1xEvdoViewContainer.RLCdpAndMetricsViewCombinedOff.CdpGraphIqPhase.TraceRefreshed -= traceRefreshedEvent;
        }

        if (m_CdpRL1xEvdoViewContainer.RLCdpAndCdeIQCombinedOff != null)
        {
            m_CdpRL1xEvdoViewContainer.RLCdpAndCdeIQCombinedOff.CdpGraphIqPhase.TraceRefreshed -= traceRefreshedEvent;
            m_CdpRL1xEvdoViewContainer.RLCdpAndCdeIQCombinedOff.CdeGraphIqPhase.TraceRefreshed -= traceRefreshedEvent;
        }

        if (m_CdpRL1xEvdoViewContainer.RLQuadViewIQCombineOff != null)
        {
            m_CdpRL1xEvdoViewContainer.RLQuadViewIQCombineOff.CdpGraphIqPhase.TraceRefreshed -= traceRefreshedEvent;
            m_CdpRL1xEvdoViewContainer.RLQuadViewIQCombineOff.RLSymbolPowerInChipGraph.TraceRefreshed -= traceRefreshedEvent;
			m_CdpRL1xEvdoViewContainer.RLQuadViewIQCombineOff.RLIqSymbolPolarVectorGraph.TraceRefreshed -= traceRefreshedEvent;
        }

        if (m_CdpRL1xEvdoViewContainer.RLChanBitsCombinedOff != null)
        {
            m_CdpRL1xEvdoViewContainer.RLChanBitsCombinedOff.CdpGraphIqPhase.TraceRefreshed -= traceRefreshedEvent;
            m_CdpRL1xEvdoViewContainer.RLChanBitsCombinedOff.RLSymbolPowerInChipGraph.TraceRefreshed -= traceRefreshedEvent;
        }

        if (m_CdpRL1xEvdoViewContainer.IqErrorView != null)
        {
            m_CdpRL1xEvdoViewContainer.IqErrorView.MagErrorVsSymbolGraph.IqErrorGraphHandler.TraceRefreshed -= traceRefreshedEvent;
            m_CdpRL1xEvdoViewContainer.IqErrorView.PhaseErrorVsSymbolGraph.IqErrorGraphHandler.TraceRefreshed -= traceRefreshedEvent;
            m_CdpRL1xEvdoViewContainer.IqErrorView.EvmVsSymbolGraph.IqErrorGraphHandler.TraceRefreshed -= traceRefreshedEvent;
        }
    }
    #endregion

    #region Graph Methods

    /// <summary>
    /// Writes the one-based selected-marker number into every graph of the list.
    /// </summary>
    void SetSelectedMarker(List<DisplayBase> graphArray, int selectedMarker)
    {
        int numGraph = graphArray.Count;

        for (int i = 0; i < numGraph; i++)
        {
            graphArray[i].SelectedMarker = selectedMarker;
        }
    }

    /// <summary>
    /// Only Trace3GppPower markers scale by the Walsh code length; every other trace uses a factor
    /// of 1. For example, abs X 3 with code length 4 puts the marker at X 12 on a 3GPP-power trace,
    /// and at X 3 otherwise.
    /// </summary>
    void SetAbsX(List<DisplayBase> graphArray, double absX, int markerIndex)
    {
        RLMarkerTrace trace = GetTraceByIndex(markerIndex);

        int codeLength;

        if (trace != RLMarkerTrace.Trace3GppPower)
        {
            codeLength = 1;
        }
        else
        {
            codeLength = (int)m_walshCodeLength.Value;
        }

        int numGraph = graphArray.Count;

        for (int i = 0; i < numGraph; i++)
        {
            graphArray[i].Markers[markerIndex].X = absX * codeLength;
        }
    }

    /// <summary>
    /// Writes the same Y to the given marker slot on each graph of the list.
    /// </summary>
    void SetY(List<DisplayBase> graphArray, double y, int markerIndex)
    {
        int numGraph = graphArray.Count;

        for (int i = 0; i < numGraph; i++)
        {
            graphArray[i].Markers[markerIndex].Y = y;
        }
    }

    /// <summary>
    /// Lets each graph recompute the marker itself. MarkerAbsXArray_ValueChanged uses it for delta
    /// markers when a Y value is NaN.
    /// </summary>
    void UpdateGraph(List<DisplayBase> graphArray, int markerIndex)
    {
        int numGraph = graphArray.Count;

        for (int i = 0; i < numGraph; i++)
        {
            graphArray[i].Markers[markerIndex].Update();
        }
    }

    void SetMarkerType(List<DisplayBase> graphArray, MarkerMode markerType, int markerIndex)
    {
        int numGraph = graphArray.Count;

        for (int i = 0; i < numGraph; i++)
        {
            graphArray[i].Markers[markerIndex].Mode = markerType;

            RLMarkerTrace trace = GetTraceSelected();

            if (trace == RLMarkerTrace.GraphCodeDomainPower || trace == RLMarkerTrace.GraphCodeDomainError) // Code Domain Power :2 , Code Domain Error :13 need to set Grobal Readout
            {
                if (IsNotCombined())
                {
                    if (markerType != MarkerMode.Off)
                    {
                        bool isLeftReadout = i % 2 == 0 /*Even*/ ? true : false;
                        if (isLeftReadout)
                        {
                            graphArray[i].MarkerReadOut.Visible = true;
                        }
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
    /// Same as the overload above, but the readout decision uses the trace passed in.
    /// MarkerTrace_ValueChanged needs this to switch a marker off on the graphs of the trace it is
    /// leaving.
    /// </summary>
    void SetMarkerType(List<DisplayBase> graphArray, MarkerMode markerType, int markerIndex, RLMarkerTrace theTrace)
    {
        int numGraph = graphArray.Count;

        for (int i = 0; i < numGraph; i++)
        {
            graphArray[i].Markers[markerIndex].Mode = markerType;

            if (theTrace == RLMarkerTrace.GraphCodeDomainPower || theTrace == RLMarkerTrace.GraphCodeDomainError) // Code Domain Power :2 , Code Domain Error :13 need to set Grobal Readout
            {
                if (IsNotCombined())
                {
                    if (markerType != MarkerMode.Off)
                    {
                        bool isLeftReadout = i % 2 == 0 /*Even*/? true : false;
                        if (isLeftReadout)
                        {
                            graphArray[i].MarkerReadOut.Visible = true;
                        }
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
    /// A selector value of 11 binds the marker to Traces[1] and any other value to Traces[0].
    /// Graphs whose chosen trace has no valid points are skipped and keep their previous TraceData.
    /// </summary>
    void SetTraces(List<DisplayBase> graphArray, int index, int markerIndex)
    {
        int traceIndex = index == 11 ? 1 : 0;

        int numGraph = graphArray.Count;

        for (int i = 0; i < numGraph; i++)
        {
            if (graphArray[i].Traces[traceIndex].NumValidPoints == 0)
            {
                continue;
            }

            ((BasicMarker)graphArray[i].Markers[markerIndex]).TraceData = graphArray[i].Traces[traceIndex];
        }
    }

    /// <summary>
    /// Writes the given reference number to one marker slot on every graph in the list.
    /// </summary>
    void SetRefNumber(List<DisplayBase> graphArray, int refNumber, int markerIndex)
    {
        int numGraph = graphArray.Count;

        for (int i = 0; i < numGraph; i++)
        {
            graphArray[i].Markers[markerIndex].RefNumber = refNumber;
        }
    }

    /// <summary>
    /// Each graph in the list overwrites the same absolute-X parameter, so the last graph's marker
    /// X is what remains. With combined off on CDP or CDE, a graph X of 10 is stored as abs X 5,
    /// matching the doubling applied when drawing.
    /// </summary>
    void SetSelectMarkerX(List<DisplayBase> graphArray)
    {
        int numGraph = graphArray.Count;

        bool isNotCombined = IsNotCombined();

        for (int graphIndex = 0; graphIndex < numGraph; graphIndex++)
        {
            if ((((RLMarkerTrace)m_markerTraceArray[(int)m_selectedMarker.Value - 1].Value == RLMarkerTrace.GraphCodeDomainPower || (RLMarkerTrace)m_markerTraceArray[(int)m_selectedMarker.Value - 1].Value == RLMarkerTrace.GraphCodeDomainError) && isNotCombined))
            {
                // need to set AbsX instead of graphArray[0].Markers[markerIndex - 1].X to divide by 2
                m_markerAbsXArray[(int)m_selectedMarker.Value - 1].Value = graphArray[graphIndex].Markers[(int)m_selectedMarker.Value - 1].X / 2;
            }
            else
            {
                // need to set AbsX instead of graphArray[0].Markers[markerIndex - 1].X
                m_markerAbsXArray[(int)m_selectedMarker.Value - 1].Value = graphArray[graphIndex].Markers[(int)m_selectedMarker.Value - 1].X;
            }
        }
    }
    #endregion

    #region AccessParameter
    /// <summary>
    /// Reads the IQCombined parameter fresh on each call.
    /// </summary>
    bool IsCombined()
    {
        bool isCombined;
        if (m_IQCombined.Value)
        {
            isCombined = true;
        }
        else
        {
            isCombined = false;
        }

        return isCombined;
    }

    /// <summary>
    /// Logical negation of IsCombined, also read fresh on each call.
    /// </summary>
    bool IsNotCombined()
    {
        bool isNotCombined = false;
        if (!m_IQCombined.Value)
        {
            isNotCombined = true;
        }
        return isNotCombined;
    }
    #endregion

    #region IsGraphMethods

    /// <summary>
    /// Matches by the graph's Name against the marker trace. The symbol-power graph accepts both
    /// Trace3GppPower and TraceAveragePwrInChip; any other combination returns false.
    /// </summary>
    bool IsGraphForTrace(DisplayBase graph, RLMarkerTrace trace)
    {
        bool isGraphForTrace = false;

        if (graph.Name == RLNameStringDisplay.GraphCodeDomainPower && trace == RLMarkerTrace.GraphCodeDomainPower)
        {
            isGraphForTrace = true;
        }
        if (graph.Name == RLNameStringDisplay.GraphCodeDomainError && trace == RLMarkerTrace.GraphCodeDomainError)
        {
            isGraphForTrace = true;
        }
        if (graph.Name == RLNameStringDisplay.GraphSymbolMagError && trace == RLMarkerTrace.GraphSymbMagErr)
        {
            isGraphForTrace = true;
        }
        if (graph.Name == RLNameStringDisplay.GraphSymbolPhaseError && trace == RLMarkerTrace.GraphSymbPhaseErr)
        {
            isGraphForTrace = true;
        }
        if (graph.Name == RLNameStringDisplay.GraphSymbolEvm && trace == RLMarkerTrace.GraphSymbolEvm)
        {
            isGraphForTrace = true;
        }
        if (graph.Name == RLNameStringDisplay.GraphSymbolPower)
        {
            if (trace == RLMarkerTrace.Trace3GppPower || trace == RLMarkerTrace.TraceAveragePwrInChip)
            {
                isGraphForTrace = true;
            }
        }
        if (graph.Name == RLNameStringDisplay.GraphIqPolar && trace == RLMarkerTrace.GraphIqPolar)
        {
            isGraphForTrace = true;
        }

        return isGraphForTrace;
    }

    /// <summary>
    /// Maps a trace to its graph list for the current combined state. Only CDP, CDE, symbol/chip
    /// power and IQ polar differ between the two states; the error lists are shared.
    /// </summary>
    List<DisplayBase> GetGraphByTrace(RLMarkerTrace trace)
    {
        List<DisplayBase> graph;

        if (IsCombined()) // Combined on
        {
            switch (trace)
            {
                case RLMarkerTrace.GraphCodeDomainPower:
                    {
                        graph = m_graphCdpDownlink;
                    }
                    break;
                case RLMarkerTrace.GraphCodeDomainError:
                    {
                        graph = m_graphCdeDownlink;
                    }
                    break;
                case RLMarkerTrace.Trace3GppPower:
                    {
                        graph = m_graphSymbolPowerDownlink;
                    }
                    break;
                case RLMarkerTrace.TraceAveragePwrInChip:
                    {
                        graph = m_graphSymbolPowerDownlink;
                    }
                    break;
                case RLMarkerTrace.GraphSymbolEvm:
                    {
                        graph = m_graphEvm;
                    }
                    break;
                case RLMarkerTrace.GraphSymbPhaseErr:
                    {
                        graph = m_graphPhaseError;
                    }
                    break;
                case RLMarkerTrace.GraphSymbMagErr:
                    {
                        graph = m_graphMagError;
                    }
                    break;
                case RLMarkerTrace.GraphIqPolar:
                    {
                        graph = m_graphIqPolarDownlink;
                    }
                    break;
                // Any trace without a case falls back to the EVM list, so the method never returns
                // null.
                default:
                    {
                        graph = m_graphEvm;
                    }
                    break;
            }
        }
        else // Combined off
        {
            switch (trace)
            {
                case RLMarkerTrace.GraphCodeDomainPower:
                    {
                        graph = m_graphCdpUplink;
                    }
                    break;
                case RLMarkerTrace.GraphCodeDomainError:
                    {
                        graph = m_graphCdeUplink;
                    }
                    break;
                case RLMarkerTrace.Trace3GppPower:
                    {
                        graph = m_graphSymbolPowerUplink;
                    }
                    break;
                case RLMarkerTrace.TraceAveragePwrInChip:
                    {
                        graph = m_graphSymbolPowerUplink;
                    }
                    break;
                case RLMarkerTrace.GraphSymbolEvm:
                    {
                        graph = m_graphEvm;
                    }
                    break;
                case RLMarkerTrace.GraphSymbPhaseErr:
                    {
                        graph = m_graphPhaseError;
                    }
                    break;
                case RLMarkerTrace.GraphSymbMagErr:
                    {
                        graph = m_graphMagError;
                    }
                    break;
                case RLMarkerTrace.GraphIqPolar:
                    {
                        graph = m_graphIqPolarUplink;
                    }
                    break;
                default:
                    {
                        graph = m_graphEvm;
                    }
                    break;
            }
        }

        return graph;
    }
    #endregion


    #region GetParameterMethods
    /// <summary>
    /// m_selectedMarker is one-based, hence the minus one; the selected marker must lie in 1 to 12
    /// for the array lookup to address a real slot.
    /// </summary>
    RLMarkerTrace GetTraceSelected()
    {
        RLMarkerTrace traceSelected = (RLMarkerTrace)m_markerTraceArray[(int)m_selectedMarker.Value - 1].Value;
        return traceSelected;
    }

    /// <summary>
    /// Zero-based counterpart of GetTraceSelected.
    /// </summary>
    RLMarkerTrace GetTraceByIndex(int index)
    {
        RLMarkerTrace traceSelected = (RLMarkerTrace)m_markerTraceArray[index].Value;

        return traceSelected;
    }

    /// <summary>
    /// State of the one-based selected marker.
    /// </summary>
    bool GetMarkerStateSelected()
    {
        bool isStateON = (bool)m_markerStateArray[(int)m_selectedMarker.Value - 1].Value;

        return isStateON;
    }

    /// <summary>
    /// Zero-based counterpart of GetMarkerStateSelected.
    /// </summary>
    bool GetMarkerStateByIndex(int index)
    {
        bool isStateON = (bool)m_markerStateArray[index].Value;

        return isStateON;
    }

    /// <summary>
    /// Graph list for the selected marker's trace, resolved through GetGraphByTrace and therefore
    /// dependent on the combined state.
    /// </summary>
    List<DisplayBase> GetGraphSelected()
    {
        RLMarkerTrace selectedTrace = GetTraceSelected();
        List<DisplayBase> selectedGraph = GetGraphByTrace(selectedTrace);

        return selectedGraph;
    }

    /// <summary>
    /// Graph list for the trace of a zero-based marker slot.
    /// </summary>
    List<DisplayBase> GetGraphByIndex(int index)
    {
        RLMarkerTrace trace = (RLMarkerTrace)m_markerTraceArray[index].Value;
        List<DisplayBase> graph = GetGraphByTrace(trace);

        return graph;
    }
    #endregion

    /// <summary>
    /// Sets every soft key in the collection back to Enabled.
    /// </summary>
    private void ResetNButtonCollection(OneOfNButtonCollection buttonCollection)
    {
        foreach (SoftKey sk in buttonCollection)
            sk.KeyState = SoftKeyStates.Enabled;
    }

    /// <summary>
    /// Returns the trace's own enum value, which callers use as the slot in m_traceArray. Any trace
    /// without a case maps to the CDP slot.
    /// </summary>
    int MarkerTraceToIndex(RLMarkerTrace markerTrace)
    {
        switch (markerTrace)
        {
            case RLMarkerTrace.GraphCodeDomainPower: // Code Domain Power Marker
                return (Int32)RLMarkerTrace.GraphCodeDomainPower;
            case RLMarkerTrace.GraphSymbolEvm: // EVM Marker
                return (Int32)RLMarkerTrace.GraphSymbolEvm;
            case RLMarkerTrace.GraphSymbMagErr: // MAG Error Marker
                return (Int32)RLMarkerTrace.GraphSymbMagErr;
            case RLMarkerTrace.GraphSymbPhaseErr: // Phase Error Marker
                return (Int32)RLMarkerTrace.GraphSymbPhaseErr;
            case RLMarkerTrace.GraphIqPolar: // IQ Polar Marker
                return (Int32)RLMarkerTrace.GraphIqPolar;
            case RLMarkerTrace.Trace3GppPower: // Symbol Power Marker
                return (Int32)RLMarkerTrace.Trace3GppPower;
            case RLMarkerTrace.TraceAveragePwrInChip: // Chip Power  Marker
                return (Int32)RLMarkerTrace.TraceAveragePwrInChip;
            case RLMarkerTrace.GraphCodeDomainError: // CDE Marker
                return (Int32)RLMarkerTrace.GraphCodeDomainError;
            default:
                return (Int32)RLMarkerTrace.GraphCodeDomainPower;
        }
    }



    #region Jump

    // Delegate to jump marker to peak
    void JumpMarkerToPeak(Int32 markerIndex, MarkerPeakSearchType type)
    {
        // The whole search runs as a delegate posted through ControlsHelper.SafeBeginInvoke. Its
        // only output is the new X index written to m_markerXIndexArray for the one-based
        // markerIndex.
        ControlsHelper.SafeBeginInvoke(m_CdpRL1xEvdoViewContainer,
            delegate() 
            {
                // A marker whose type is Off is left where it is.
                if ((MarkerType)m_markerTypeArray[markerIndex - 1].Value != MarkerType.Off)
                {
                    List<DisplayBase> activeGraph = GetGraphSelected();
                    RLMarkerTrace trace = GetTraceSelected();

                    Int32 xPosFromAbsX;

                    bool isNotCombined = IsNotCombined();

                    // The search starts from the marker's current absolute X. For CDP or CDE with
                    // combined off it is doubled to address the interleaved I/Q positions: abs X
                    // 5.4 becomes start index 10.
                    if (((RLMarkerTrace)m_markerTraceArray[markerIndex - 1].Value == RLMarkerTrace.GraphCodeDomainPower || (RLMarkerTrace)m_markerTraceArray[markerIndex - 1].Value == RLMarkerTrace.GraphCodeDomainError) && isNotCombined)
                    {
                        xPosFromAbsX = (int)((double)m_markerAbsXArray[markerIndex - 1].Value * 2);
                    }
                    else
                    {
                        xPosFromAbsX = (int)(m_markerAbsXArray[markerIndex - 1].Value);
                    }

                    Int32 peakPosition;
                    // The trace slot searched comes from the selected marker's trace, while the
                    // branch below is chosen by markerIndex's own trace.
                    Int32 xTrace = (Int32)MarkerTraceToIndex(trace);

                    if ((RLMarkerTrace)m_markerTraceArray[markerIndex - 1].Value == RLMarkerTrace.GraphCodeDomainPower || (RLMarkerTrace)m_markerTraceArray[markerIndex - 1].Value == RLMarkerTrace.GraphCodeDomainError)
                    {
                        // Code-domain searches also need the active-state trace and the symbol
                        // widths, so the OVSF search can take channel layout into account.
                        WcdmaCommonUtil.CopyToArray(m_traceArray[xTrace].Value, ref m_peakSearchTrace);
                        WcdmaCommonUtil.CopyToArray(m_traceArray[TRACE_INDEX_ACTIVE_STATE].Value, ref m_activeState);
                        WcdmaCommonUtil.CopyToArray(m_traceSymbolWidth.Value, ref m_symbolWidth);

                        // A one-point trace yields index 0 without calling the search routine.
                        if (m_peakSearchTrace.Length == 1)
                        {
                            peakPosition = 0;
                        }
                        else
                        {
                            // The combined flag is passed along so the OVSF search can treat the
                            // trace as combined or as interleaved I/Q.
                            peakPosition = MarkerPeakSearch.FindPeakIndexOvsfDomain(
                                m_peakSearchTrace,
                                type,
                                xPosFromAbsX,
                                m_activeState,
                                m_symbolWidth,
                                IsCombined());
                        }
                    }
                    else
                    {
                        WcdmaCommonUtil.CopyToArray(m_traceArray[xTrace].Value, ref m_peakSearchTrace);

                        // Magnitude and phase error use the four-argument FindPeakIndex overload
                        // with false. EVM and the power traces use the three-argument overload
                        // below.
                        if ((RLMarkerTrace)m_markerTraceArray[markerIndex - 1].Value == RLMarkerTrace.GraphSymbMagErr || (RLMarkerTrace)m_markerTraceArray[markerIndex - 1].Value == RLMarkerTrace.GraphSymbPhaseErr)
                        {
                            peakPosition = MarkerPeakSearch.FindPeakIndex(
                            m_peakSearchTrace,
                            type,
                            xPosFromAbsX,
                            false);
                        }
                        else if ((RLMarkerTrace)m_markerTraceArray[markerIndex - 1].Value == RLMarkerTrace.GraphIqPolar)
                        {
                            // IQ polar markers are positioned by symbol number through
                            // UpdatePolarXY, so the peak search simply returns 0 for them.
                            peakPosition = 0;
                        }
                        else
                        {
                            peakPosition = MarkerPeakSearch.FindPeakIndex(
                            m_peakSearchTrace,
                            type,
                            xPosFromAbsX);
                        }
                    }

                    // Only the index parameter is written here. Absolute X and the graphs change
                    // when later updates read it.
                    m_markerXIndexArray[markerIndex - 1].Value = peakPosition;
                }
            });
    }

    #endregion

    #region GetChannelConfig

    // ActiveConfigTrace
    // ivalue 0 : SymbolRate
    // index 1 : CodeNumeber
    // index 2 : I/Q 
    void GetChannelConfig(int codeIndex, out int symbolRate, out int codeNumber, out RLIQBranch iqPhase)
    {
        // Slot 3 of m_traceArray is read as the per-code symbol rate and slot 4 as the active
        // state, following the index notes above the method.
        WcdmaCommonUtil.CopyToArray(m_traceArray[3].Value, ref m_symbolRateTrace);
        WcdmaCommonUtil.CopyToArray(m_traceArray[4].Value, ref m_activeState);

        // Empty symbol-rate data, an index outside either trace, a negative index, or a single 0
        // active-state value all produce the -999 code values and a Q branch. Callers then format
        // or store those values as they are.
        if (m_symbolRateTrace.Length == 0 || 
            codeIndex > m_symbolRateTrace.Length - 1 || 
            codeIndex > m_activeState.Length - 1 ||
            codeIndex < 0 || 
            (m_activeState.Length == 1 && m_activeState[0] == 0)) // CDP measurements includes symbol rate trace, so it is used to check data availability.
        {
            symbolRate = -999;
            codeNumber = -999;
            iqPhase = RLIQBranch.Q; // Default is Q
            return;
        }

        symbolRate = (int)m_symbolRateTrace[codeIndex];

        // The symbol rate at the position is converted to a code length, which bounds the code
        // number computed below.
        int codeLength = CalculateUtil.GetCodeLevel(symbolRate);

        // Combined example with Hadamard order: codeIndex 10, symbol width 2 and code length 8
        // give code number 10 % 8 = 2. With width 1, the index itself is the code number.
        if (IsCombined()) // Combined is on
        {
            if ((CodeOrder)m_codeOrder.Value == CodeOrder.Hadamard)
            {
                if (Convert.ToInt32(m_traceSymbolWidth.Value[codeIndex]) > 1)
                {
                    codeNumber = codeIndex % codeLength;
                }
                else
                {
                    codeNumber = codeIndex;
                }
            }
            else
            {
                // For the other code order, the index is first divided by its symbol width, then
                // handed to CalculateUtil.ReverseOrder with log2 of the code length as its bit
                // count; for example, code length 16 gives 4.
                codeIndex = codeIndex / Convert.ToInt32(m_traceSymbolWidth.Value[codeIndex]);
                codeNumber = CalculateUtil.ReverseOrder((int)Math.Log(codeLength, 2), codeIndex);
            }

            iqPhase = RLIQBranch.Combined;
        }
        else
        {
            // With combined off, positions come in I/Q pairs: an even index pairs with the next
            // entry and an odd index with the previous one, so 6 and 7 both examine active states
            // 6 and 7.
            int tmpFirstState, tmpSecondState;

            if (codeIndex % 2 == 0)
            {
                tmpFirstState = (int)m_activeState[codeIndex];
                tmpSecondState = (int)m_activeState[codeIndex + 1];
            }
            else
            {
                tmpFirstState = (int)m_activeState[codeIndex - 1];
                tmpSecondState = (int)m_activeState[codeIndex];
            }

            // Parity picks the branch (even is I, odd is Q), and is overridden to Combined when
            // both members of the pair are active.
            iqPhase = codeIndex % 2 == 0 ? RLIQBranch.I : RLIQBranch.Q;

            if (tmpFirstState == 1 && tmpSecondState == 1)
            {
                iqPhase = RLIQBranch.Combined;
            }

            // Hadamard example: codeIndex 7 gives code number 7 / 2 = 3. When the symbol width
            // there is above 1, it is reduced modulo the code length, so code length 2 gives 1.
            if ((CodeOrder)m_codeOrder.Value == CodeOrder.Hadamard)
            {
                codeNumber = codeIndex / 2;
                if (Convert.ToInt32(m_traceSymbolWidth.Value[codeIndex]) > 1)
                {
                    codeNumber = codeNumber % codeLength;
                }
            }
            else
            {
                // For the other order, the halved index is divided by the symbol width before the
                // ReverseOrder mapping, mirroring the combined branch.
                int tmpCodeNumber = codeIndex / 2;
                tmpCodeNumber = tmpCodeNumber / Convert.ToInt32(m_traceSymbolWidth.Value[codeIndex]);
                codeNumber = CalculateUtil.ReverseOrder((int)Math.Log(codeLength, 2), tmpCodeNumber);
            }
        }
    }

    /// <summary>
    /// Same computation as GetChannelConfig, used for readout text. In the combined-off branch it
    /// keeps the even/odd I/Q assignment and does not switch to Combined when both pair members are
    /// active.
    /// </summary>
    void GetChannelConfigforString(int codeIndex, out int symbolRate, out int codeNumber, out RLIQBranch iqPhase)
    {
        WcdmaCommonUtil.CopyToArray(m_traceArray[3].Value, ref m_symbolRateTrace);
        WcdmaCommonUtil.CopyToArray(m_traceArray[4].Value, ref m_activeState);

        if (m_symbolRateTrace.Length == 0 ||
            codeIndex > m_symbolRateTrace.Length - 1 ||
            codeIndex > m_activeState.Length - 1 ||
            codeIndex < 0 ||
            (m_activeState.Length == 1 && m_activeState[0] == 0)) // CDP measurements includes symbol rate trace, so it is used to check data availability.
        {
            symbolRate = -999;
            codeNumber = -999;
            iqPhase = RLIQBranch.Q; // Default is Q
            return;
        }

        symbolRate = (int)m_symbolRateTrace[codeIndex];

        int codeLength = CalculateUtil.GetCodeLevel(symbolRate);

        if (IsCombined()) // Combined is on
        {
            if ((CodeOrder)m_codeOrder.Value == CodeOrder.Hadamard)
            {
                if (Convert.ToInt32(m_traceSymbolWidth.Value[codeIndex]) > 1)
                {
                    codeNumber = codeIndex % codeLength;
                }
                else
                {
                    codeNumber = codeIndex;
                }
            }
            else
            {
                codeIndex = codeIndex / Convert.ToInt32(m_traceSymbolWidth.Value[codeIndex]);
                codeNumber = CalculateUtil.ReverseOrder((int)Math.Log(codeLength, 2), codeIndex);
            }

            iqPhase = RLIQBranch.Combined;
        }
        else
        {			
			int tmpFirstState, tmpSecondState;

			if (codeIndex % 2 == 0)
			{
				tmpFirstState = (int)m_activeState[codeIndex];
				tmpSecondState = (int)m_activeState[codeIndex + 1];
			}
			else
			{
				tmpFirstState = (int)m_activeState[codeIndex - 1];
				tmpSecondState = (int)m_activeState[codeIndex];
			}
			
			iqPhase = codeIndex % 2 == 0 ? RLIQBranch.I : RLIQBranch.Q;

            if ((CodeOrder)m_codeOrder.Value == CodeOrder.Hadamard)
            {
                codeNumber = codeIndex / 2;
                if (Convert.ToInt32(m_traceSymbolWidth.Value[codeIndex]) > 1)
                {
                    codeNumber = codeNumber % codeLength;
                }
            }
            else
            {
                int tmpCodeNumber = codeIndex / 2;
                tmpCodeNumber = tmpCodeNumber / Convert.ToInt32(m_traceSymbolWidth.Value[codeIndex]);
                codeNumber = CalculateUtil.ReverseOrder((int)Math.Log(codeLength, 2), tmpCodeNumber);
            }
        }
    }
    #endregion


    #region Post-Process Function

    /// <summary>
    /// Turns the marker's code position into Walsh code length, code number and, with combined off,
    /// the I/Q branch parameters. Only CDP and CDE markers are processed; the method returns at
    /// once for any other trace.
    /// </summary>
    void InvokePostprocessForMarkerDespread(Int32 markerIndex)
    {
        // We need to check whether there is valid data in code-domain.
        // In this sample code, it is checked only with the same condition as code-domain update.

        RLMarkerTrace traceIndex = (RLMarkerTrace)m_markerTraceArray[markerIndex - 1].Value;

        if (traceIndex != RLMarkerTrace.GraphCodeDomainPower && traceIndex != RLMarkerTrace.GraphCodeDomainError)
        {
            return;
        }

        // The position comes from the index written by JumpMarkerToPeak, not from the absolute X,
        // so it reflects the last peak search or index update.
        Int32 posIndex = (Int32)m_markerXIndexArray[markerIndex - 1].Value;
        Int32 codeSymbolRate;
        Int32 codeNumberIndex;
        RLIQBranch iqPhase;
        GetChannelConfig(posIndex, out codeSymbolRate, out codeNumberIndex, out iqPhase);

        // In both states, code length 4 forces code number 2 and length 2 forces code number 1,
        // whatever GetChannelConfig computed. Any other length takes the computed number,
        // including the -999 returned for unavailable data.
        if (IsCombined()) // Combined = On
        {
            m_walshCodeLength.Value = CalculateUtil.GetCodeLevel(codeSymbolRate); //2^(6-codeSymbolRate)

            if (m_walshCodeLength.Value == 4)
            {
                m_codeNumber.Value = 2;
            }
            else if (m_walshCodeLength.Value == 2)
            {
                m_codeNumber.Value = 1;
            }
            else
            {
                m_codeNumber.Value = codeNumberIndex;
            }
        }
        else
        { // Combined = Off
            m_walshCodeLength.Value = CalculateUtil.GetCodeLevel(codeSymbolRate); //2^(6-codeSymbolRate)

            if (m_walshCodeLength.Value == 4)
            {
                m_codeNumber.Value = 2;
            }
            else if (m_walshCodeLength.Value == 2)
            {
                m_codeNumber.Value = 1;
            }
            else
            {
                m_codeNumber.Value = codeNumberIndex;
            }

            // Only the combined-off path writes the I/Q branch parameter; with combined on the
            // branch parameter keeps its previous value.
            m_iqBranch.Value = iqPhase;
        }
    }
    #endregion

    #region GetMarkerInfo

    /// <summary>
    /// Returns NaN when the trace has a single point or its first value is exactly 0. Otherwise it
    /// sums, in linear power, every entry congruent to the position modulo (trace length / symbol
    /// width) and converts the total back to dB.
    /// </summary>
    private double GetYValueHADMRD(double xIndex, RLMarkerTrace trace)
    {
        Int32 xTrace = MarkerTraceToIndex(trace);

        WcdmaCommonUtil.CopyToArray(m_traceArray[xTrace].Value, ref m_peakSearchTrace);
        int traceLength = m_peakSearchTrace.Length;

        if (m_peakSearchTrace.Length == 1 || m_peakSearchTrace[0] == 0)
        {
            return double.NaN;
        }

        // Example: a 64-point trace with symbol width 4 at position 21 gives a step of 16. The
        // loop then adds entries 5, 21, 37 and 53; four entries of -10 dB each sum to 0.4, which
        // is about -3.98 dB.
        int caseiAttenuationFactor = traceLength / Convert.ToInt32(m_traceSymbolWidth.Value[(int)xIndex]);
        int caseIndex = (int)xIndex % caseiAttenuationFactor;
        double condPower = 0.0;

        while (caseIndex < traceLength)
        {
            condPower += Math.Pow(10, m_peakSearchTrace[caseIndex] / 10);
            caseIndex += caseiAttenuationFactor;
        }
        double condenseTo1SF_CodePower = 10.0 * Math.Log10(condPower);
        return condenseTo1SF_CodePower;
    }

    #endregion

    #region Softkey-Action

    /// <summary>
    /// Opens the marker panel with fixed default selections. It then turns on the selected marker's
    /// state, but only when every marker type is still Off.
    /// </summary>
    public void MarkerHKeyPressed()
    {
        m_CdpRL1xEvdoViewContainer.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RLCdp1xevMarkerPanelInfo)
                                                         , new int[]{
                                                        (int)SoftkeyResource1xevm.Normal,
                                                        (int)SoftkeyResource1xevm.Delta,
                                                        (int)SoftkeyResource1xevm.Delta,
                                                        (int)SoftkeyResource1xevm.Delta,
                                                        (int)SoftkeyResource1xevm.Max_Mkrs,
                                                        (int)SoftkeyResource1xevm.Signal
                                                         }, new int[]{ //off default selection
                                                             (int)SoftkeyResource1xevm.Off
                                                         }, new int[]{ // normal default selection
                                                             (int)SoftkeyResource1xevm.Normal,
                                                             (int)SoftkeyResource1xevm.Normal,
                                                             (int)SoftkeyResource1xevm.Normal,
                                                             (int)SoftkeyResource1xevm.Normal,
                                                             (int)SoftkeyResource1xevm.Normal,
                                                             (int)SoftkeyResource1xevm.Normal,
                                                             (int)SoftkeyResource1xevm.Normal,
                                                             (int)SoftkeyResource1xevm.Normal,
                                                             (int)SoftkeyResource1xevm.Normal,
                                                             (int)SoftkeyResource1xevm.Normal,
                                                             (int)SoftkeyResource1xevm.Normal,
                                                             (int)SoftkeyResource1xevm.Normal,
                                                             (int)SoftkeyResource1xevm.Normal
                        }, new int[]{//trace default selection
                            (int)MarkerTraceResource1xev.CodeDomainPower,
                            (int)MarkerTraceResource1xev.CodeDomainPower,
                            (int)MarkerTraceResource1xev.CodeDomainPower,
                            (int)MarkerTraceResource1xev.CodeDomainPower,
                            (int)MarkerTraceResource1xev.CodeDomainPower,
                            (int)MarkerTraceResource1xev.CodeDomainPower,
                            (int)MarkerTraceResource1xev.CodeDomainPower,
                            (int)MarkerTraceResource1xev.CodeDomainPower,
                            (int)MarkerTraceResource1xev.CodeDomainPower,
                            (int)MarkerTraceResource1xev.CodeDomainPower,
                            (int)MarkerTraceResource1xev.CodeDomainPower,
                            (int)MarkerTraceResource1xev.CodeDomainPower,
                            (int)MarkerTraceResource1xev.CodeDomainPower
                        }, typeof(RLMarkerTracePanelInfo), true, (int)SoftkeyResource1xevm.Function));

        // The active function is pointed at the selected marker's X, or at its symbol number on
        // the polar trace, before the early return below can skip the rest.
        UpdateActiveFunction();

        // Any marker whose type is not Off ends the method here, leaving all marker states as they
        // are.
        foreach (IEnumParameter param in m_markerTypeArray)
        {
            if ((MarkerType)param.Value != MarkerType.Off)
            {
                return;
            }
        }

        // set first marker State active
        m_markerStateArray[(int)m_selectedMarker.Value - 1].Value = true;
    }

    /// <summary>
    /// Besides showing the peak-search panel, pressing the key immediately runs a maximum search
    /// for the selected marker. That search promotes an Off marker to Normal.
    /// </summary>
    public void PeakSearchHKeyPressed()
    {
        m_CdpRL1xEvdoViewContainer.PanelBase.SetContext(
                                    new SoftPanelActivationInfo(
                                        typeof(PeakSearchPanelInfo),
                                        (int)SoftkeyResource1xevm.Max,
                                        (int)SoftkeyResource1xevm.NextLower,
                                        (int)SoftkeyResource1xevm.NextLeft,
                                        (int)SoftkeyResource1xevm.NextRight,
                                        (int)SoftkeyResources.MarkerDelta,
                                        0,
                                        (int)SoftkeyResource1xevm.MinimumSearch,
                                        (int)SoftkeyResource1xevm.PkToPkSearch,
                                        new EventHandler(OnNextLower_Button),
                                        new EventHandler(OnNextRight_Button),
                                        new EventHandler(OnNextLeft_Button),
                                        new EventHandler(OnMarkerDelta_Button),
                                        null,
                                        new EventHandler(OnPkToPkSearch_Button),
                                        new EventHandler(OnMinSearch_Button),
                                        true));
        
        // execute peak search when this softkey is pressed
        OnMarkerMax((int)m_selectedMarker.Value);
    }

    /// <summary>
    /// Shows the "marker to" panel, whose despread key runs InvokePostprocessForMarkerDespread for
    /// the selected marker.
    /// </summary>
    public void MarkerToHKeyPressed()
    {
        m_CdpRL1xEvdoViewContainer.PanelBase.SetContext(
                            new SoftPanelActivationInfo(
                                typeof(MarkerToPanelInfo),
                                new EventHandler(OnMarkerDespread_Button),
                                (int)SoftkeyResource1xevm.Despread,
                                (int)SoftkeyResource1xevm.MarkerTo));
    }

    /// <summary>
    /// Shows a blank panel titled with the marker-function resources; no handlers are attached.
    /// </summary>
    internal void MarkerFunctionHKeyPressed()
    {
        m_CdpRL1xEvdoViewContainer.PanelBase.SetContext(
                            new SoftPanelActivationInfo(
                                typeof(BlankPanelInfo),
                                SoftpanelResources.MarkerFunction,
                                (int)SoftkeyResource1xevm.MarkerFunction
                                ));
    }
    #endregion

    #region Softkey-Event-Handler

    /// <summary>
    /// Runs a NextPeakLeft search on the selected marker without promoting an Off marker, so an Off
    /// marker stays put. UpdateMarkers runs afterwards, before the posted search has necessarily
    /// completed.
    /// </summary>
    private void OnNextLower_Button(object sender, EventArgs e)
    {
        JumpMarkerToPeak((int)m_selectedMarker.Value, MarkerPeakSearchType.NextPeakLeft);
        UpdateMarkers();
    }
    
    /// <summary>
    /// Left-peak search on the selected marker, followed by a marker refresh.
    /// </summary>
    private void OnNextLeft_Button(object sender, EventArgs e)
    {
        JumpMarkerToPeak((int)m_selectedMarker.Value, MarkerPeakSearchType.LeftPeak);
        UpdateMarkers();
    }

    /// <summary>
    /// Right-peak search on the selected marker, followed by a marker refresh.
    /// </summary>
    private void OnNextRight_Button(object sender, EventArgs e)
    {
        JumpMarkerToPeak((int)m_selectedMarker.Value, MarkerPeakSearchType.RightPeak);
        UpdateMarkers();
    }

    /// <summary>
    /// Only changes the type parameter; MarkerType_ValueChanged then updates the graphs.
    /// </summary>
    private void OnMarkerDelta_Button(object sender, EventArgs e)
    {
        m_markerTypeArray[(int)m_selectedMarker.Value - 1].Value = MarkerType.Delta;
    }
    
    /// <summary>
    /// Delegates to OnMarkerPkToPk, which sets this marker to Delta and moves the following marker
    /// as well.
    /// </summary>
    private void OnPkToPkSearch_Button(object sender, EventArgs e)
    {
        // should do peak-pk-search
        OnMarkerPkToPk((int)m_selectedMarker.Value);
    }
    
    /// <summary>
    /// Minimum search on the selected marker, followed by a marker refresh.
    /// </summary>
    private void OnMinSearch_Button(object sender, EventArgs e)
    {
        JumpMarkerToPeak((int)m_selectedMarker.Value, MarkerPeakSearchType.MinimumSearch);
        UpdateMarkers();
    }
    
    /// <summary>
    /// Runs the despread post-processing directly, not through SafeBeginInvoke as OnMarkerDespread
    /// does.
    /// </summary>
    private void OnMarkerDespread_Button(object sender, EventArgs e)
    {
        InvokePostprocessForMarkerDespread((int)m_selectedMarker.Value);
    }
#endregion

    #region Event Handlers

    // called when m_selectedMarker is changed from external
    void CdpGraphDownlink_SelectMarkerNumChanged(object sender, EventArgs e)
    {
        // Each code-domain handler reads from the first graph of its own list: the downlink list
        // when combined and the uplink list otherwise.
        m_selectedMarker.Value = (IsCombined() ? m_graphCdpDownlink : m_graphCdpUplink)[0].SelectedMarker;
    }

    /// <summary>
    /// Same pattern as the CDP handler: it copies the selected marker of graph 0 of the CDE list
    /// for the current combined state into the shared parameter, which in turn fires
    /// SelectedMarker_ValueChanged.
    /// </summary>
    void CdeGraphDownlink_SelectMarkerNumChanged(object sender, EventArgs e)
    {
        m_selectedMarker.Value = (IsCombined() ? m_graphCdeDownlink : m_graphCdeUplink)[0].SelectedMarker;
    }

    /// <summary>
    /// The error graphs have a single list each, so no combined check is needed.
    /// </summary>
    void MagErrorGraph_SelectMarkerNumChanged(object sender, EventArgs e)
    {
        m_selectedMarker.Value = m_graphMagError[0].SelectedMarker;
    }

    void PhaseErrorGraph_SelectMarkerNumChanged(object sender, EventArgs e)
    {
        m_selectedMarker.Value = m_graphPhaseError[0].SelectedMarker;
    }

    void EvmGraph_SelectMarkerNumChanged(object sender, EventArgs e)
    {
        m_selectedMarker.Value = m_graphEvm[0].SelectedMarker;
    }

    void SymbolPowerGraphDownlink_SelectMarkerNumChanged(object sender, EventArgs e)
    {
        m_selectedMarker.Value = (IsCombined() ? m_graphSymbolPowerDownlink : m_graphSymbolPowerUplink)[0].SelectedMarker;
    }

    void IqPolarGraphDownlink_SelectMarkerNumChanged(object sender, EventArgs e)
    {
        m_selectedMarker.Value = (IsCombined() ? m_graphIqPolarDownlink : m_graphIqPolarUplink)[0].SelectedMarker;
    }

    /// <summary>
    /// Every hooked graph routes here, but the graphs written back from belong to the selected
    /// marker's trace, not necessarily the graph that raised the event.
    /// </summary>
    void CodeDomain_SelectMarkerXChanged(object sender, EventArgs e)
    {
        List<DisplayBase> graphSelected = GetGraphSelected();
        SetSelectMarkerX(graphSelected);
    }

    /// <summary>
    /// The active function edits the marker's X parameter on most traces, and the symbol-number
    /// parameter on the IQ polar trace. Nothing happens while the container has no active function.
    /// </summary>
    void UpdateActiveFunction()
    {
        if (m_CdpRL1xEvdoViewContainer.ActiveFunction != null)
        {
            RLMarkerTrace traceIndex = GetTraceSelected();

            if (traceIndex != RLMarkerTrace.GraphIqPolar)
            {
                m_CdpRL1xEvdoViewContainer.ActiveFunction.SelectedObject = m_markerXArray[(int)m_selectedMarker.Value - 1];
            }
            else
            {
                m_CdpRL1xEvdoViewContainer.ActiveFunction.SelectedObject = m_markerInSymbol[(int)m_selectedMarker.Value - 1];
            }
        }
    }

    /// <summary>
    /// Reapplies the bar data, bar colour, trace binding, mode and X of one marker slot on a
    /// code-domain bar graph. Bars are replaced only when the graph's data set has at least
    /// MIN_CODE_SPAN values.
    /// </summary>
    void UpdateGraphForCodeDomain(DisplayBase graph, int graphIndex, int markerIndex)
    {
        MarkerType markerType = (MarkerType)m_markerTypeArray[markerIndex].Value;

        MarkerMode markerMode = GetMarkerMode(markerType);

        // Combined example: abs X 5.7 truncates to 5 and the marker is drawn at 5.5, the centre of
        // bar 5.
        if (IsCombined()) // combined is on
        {
            ((CodeDomainOvsfBarGraph)graph).BarGraphTrace.NormalColor = Color.GreenYellow;
            double[] barGraphValue = ((CodeDomainOvsfBarGraph)graph).CData[0].DataAsSet;
            if ((barGraphValue != null) && barGraphValue.Length >= RLMarkerHandler.MIN_CODE_SPAN)
            {
                ((CodeDomainOvsfBarGraph)graph).BarGraphTrace.BarValues = barGraphValue;
            }
            graph.IsCustomerMarker = true;
            ((BasicMarker)graph.Markers[markerIndex]).TraceData = ((CodeDomainOvsfBarGraph)graph).BarGraphTrace;
            graph.Markers[markerIndex].Mode = markerMode;
            graph.Markers[markerIndex].X = (int)((double)m_markerAbsXArray[markerIndex].Value) + 0.5;
        }
        else // combined is off
        {
            bool isRightGraph = graphIndex % 2 == 0 ? true : false;

            int selectMarkerXIndex = (int)((double)m_markerXIndexArray[markerIndex].Value);
            bool isLeftMarkerPosition = selectMarkerXIndex % 2 == 0 ? true : false; // even = Left(I phase), odd = Right(Q phase)

            ((CodeDomainOvsfBarGraph)graph).BarGraphTrace.NormalColor = Color.GreenYellow;
            double[] barGraphValue = ((CodeDomainOvsfBarGraph)graph).CData[0].DataAsSet;
            if ((barGraphValue != null) && barGraphValue.Length >= RLMarkerHandler.MIN_CODE_SPAN)
            {
                ((CodeDomainOvsfBarGraph)graph).BarGraphTrace.BarValues = barGraphValue;
            }
            ((BasicMarker)graph.Markers[markerIndex]).TraceData = ((CodeDomainOvsfBarGraph)graph).BarGraphTrace;

            // check wheather this graph has marker or not.
            if (isRightGraph == isLeftMarkerPosition)
            {
                graph.Markers[markerIndex].Mode = markerMode;
            }
            else
            {
                graph.Markers[markerIndex].Mode = MarkerMode.Off;
            }

            // Integer halving maps the interleaved index to a bar on its own phase graph: index 7
            // becomes 3 + 0.5 = 3.5.
            graph.Markers[markerIndex].X = selectMarkerXIndex / 2 + 0.5;
        }
    }

    #endregion

    #region GetString
    /// <summary>
    /// Code-domain Normal markers show the channel-configuration text; Delta markers show the raw
    /// position with " code". Symbol-based traces append " symb", chip power appends " chip", and
    /// other traces show the bare number.
    /// </summary>
    private string GetXValueString(RLMarkerTrace trace, MarkerType markerType, double xIndex)
    {
        string markerValueString;

        switch (trace)
        {
            case RLMarkerTrace.GraphCodeDomainPower:
            case RLMarkerTrace.GraphCodeDomainError:
                //Code Domain
                {
                    Int32 codeSymbolRate;
                    Int32 codeNumberIndex;
                    RLIQBranch iqPhase;
                    Int32 posIndex = (Int32)xIndex;
                    GetChannelConfigforString(posIndex, out codeSymbolRate, out codeNumberIndex, out iqPhase);

                    if (markerType == MarkerType.Normal) // only Normal marker shows PhysChn Config
                    {
                        markerValueString = CalculateUtil.RLGetChannelConfigString(codeSymbolRate, codeNumberIndex, iqPhase, IsCombined());
                    }
                    else // Delta Marker shows XValue
                    {
                        markerValueString = xIndex.ToString() + " code";
                    }
                }
                break;
            case RLMarkerTrace.GraphSymbolEvm:
            case RLMarkerTrace.GraphSymbMagErr:
            case RLMarkerTrace.GraphSymbPhaseErr:
            case RLMarkerTrace.GraphIqPolar:
            case RLMarkerTrace.Trace3GppPower:
                // EVM, Mag Error, Phase Error, Symbol Power, IQ Polar
                markerValueString = xIndex.ToString() + " symb"; // xIndex (double) is symbol number
                break;
            case RLMarkerTrace.TraceAveragePwrInChip:
                // Chip Power
                markerValueString = xIndex.ToString() + " chip"; // xIndex (double) is chip number
                break;
            default:
                markerValueString = xIndex.ToString();
                break;
        }

        return markerValueString;
    }

    /// <summary>
    /// CDP and CDE traces give dBm only when the measurement type is Cdp and the marker is not
    /// Delta, otherwise dB. EVM and magnitude error give %, phase error gives °, power traces give
    /// dB for Delta and dBm otherwise, and IQ polar and anything else give no unit.
    /// </summary>
    private string GetYUnitString(RLMarkerTrace trace, MarkerType markerType, RLMeasType measType)
    {
        string yUnitString;

        switch (trace)
        {
            case RLMarkerTrace.GraphCodeDomainPower: // Code Domain Power
            case RLMarkerTrace.GraphCodeDomainError: // CDE
                {
                    if (measType == RLMeasType.Cdp && markerType != MarkerType.Delta)
                    {
                        yUnitString = "dBm";
                    }
                    else
                    {
                        yUnitString = "dB"; // Delta Marker or CDE
                    }
                }
                break;
            case RLMarkerTrace.GraphSymbolEvm: // EVm
            case RLMarkerTrace.GraphSymbMagErr: // MagErr
                yUnitString = "%";
                break;
            case RLMarkerTrace.GraphSymbPhaseErr: // Phase Err
                yUnitString = "°";
                break;
            case RLMarkerTrace.Trace3GppPower: // Symbol Power 
			case RLMarkerTrace.TraceAveragePwrInChip: // Chip Power
                if (markerType != MarkerType.Delta)
            	{
                    yUnitString = "dBm";
                }
                else
                {
                    yUnitString = "dB"; // Delta Marker
                }
                break;
            case RLMarkerTrace.GraphIqPolar: // IQ Polar
                yUnitString = "";
                break;
            default:
                yUnitString = "";
                break;
        }

        return yUnitString;
    }

    /// <summary>
    /// Short form that writes the readout of the selected marker.
    /// </summary>
    private void UpdateTraceOnGraph(List<DisplayBase> graphArray, RLMarkerTrace trace)
    {
        UpdateTraceOnGraph(graphArray, trace, true, 0);
    }

    /// <summary>
    /// For each graph it places every active marker whose trace belongs to that graph, then writes
    /// the readout for one marker. That marker is the selected one when isSelectedOnly is true,
    /// otherwise the one-based specificIndex.
    /// </summary>
    private void UpdateTraceOnGraph(List<DisplayBase> graphArray, RLMarkerTrace trace, bool isSelectedOnly, Int32 specificIndex)
    {
        int numGraph = graphArray.Count;

        for (int graphIndex = 0; graphIndex < numGraph; graphIndex++)
        {
            // Marker placement and readout text are built under DataObject.SyncRoot so the trace
            // and parameter values read belong to one data state. The repaint request after the
            // block happens outside the lock.
            lock (DataObject.SyncRoot)
            {
                // Get Parameter special for RL
                bool isNotCombined = IsNotCombined();
                int codeLengthForXPos;

                // Error traces and 3GPP power place markers at abs X directly. CDP, CDE and chip
                // power multiply by the current Walsh code length.
                if (trace == RLMarkerTrace.GraphSymbolEvm || trace == RLMarkerTrace.GraphSymbMagErr || trace == RLMarkerTrace.GraphSymbPhaseErr || trace == RLMarkerTrace.Trace3GppPower)
                {
                    codeLengthForXPos = 1; 
                }
                else
                {
                    codeLengthForXPos = (Int32)m_walshCodeLength.Value;
                }

                graphArray[graphIndex].IsCustomerMarker = true; // true

                graphArray[graphIndex].MarkerReadOut.FirstLineText.UseExternalFormat = true;
                graphArray[graphIndex].MarkerReadOut.SecondLineText.UseExternalFormat = true;

                for (int i = 0; i < MARKER_NUM; i++)
                {
                    RLMarkerTrace markerTrace = (RLMarkerTrace)m_markerTraceArray[i].Value;

                    // A marker is drawn here only when its state is on and IsGraphForTrace matches
                    // its own trace to this graph's name.
                    if (m_markerStateArray[i].Value && IsGraphForTrace(graphArray[graphIndex], markerTrace))
                    {
                        if (trace != RLMarkerTrace.GraphIqPolar)
                        {
                            // The continuous search is posted, not run inline, so positions
                            // written below come from the absolute X held before that search
                            // finishes.
                            if (m_continuousPeakSearch[i].Value)
                            {
                                JumpMarkerToPeak(i + 1, MarkerPeakSearchType.NoPromotion);
                            }
                            // absX --> X
                            if ((trace == RLMarkerTrace.GraphCodeDomainPower || trace == RLMarkerTrace.GraphCodeDomainError) && isNotCombined)
                            {
								// Example: abs X 5 with code length 1 becomes graph X 10 on an
								// uncombined CDP graph, and X 5 when combined or on other traces.
								graphArray[graphIndex].Markers[i].X = m_markerAbsXArray[i].Value * codeLengthForXPos * 2;
                            }
                            else
                            {
                                graphArray[graphIndex].Markers[i].X = m_markerAbsXArray[i].Value * codeLengthForXPos;
                            }

                            // A delta marker whose own or reference Y is NaN lets the graph
                            // compute its Y. Otherwise Y is read straight from m_traceArray at the
                            // marker's selector minus one and its rounded X index; for example,
                            // selector 3 and index 12.6 read slot 2, element 13.
                            if (m_markerTypeArray[i].Value.Equals(MarkerType.Delta))
                            {
                                Int32 relTrace = m_relativeToArray[i].Value - 1;

                                if (double.IsNaN(m_markerYArray[i].Value) || double.IsNaN(m_markerYArray[relTrace].Value))
                                {
                                    graphArray[graphIndex].Markers[i].Update();
                                }
                                else
                                {
                                    graphArray[graphIndex].Markers[i].Y = (double)m_traceArray[m_fakeMarkerTraceArray[i].Value - 1].Value[(int)Math.Round(m_markerXIndexArray[i].Value)];
                                }
                            }
                            else
                            {
                                graphArray[graphIndex].Markers[i].Y = m_markerYArray[i].Value;
                            }

                            // Code Domain Power and IQ Polar needs special handling after update the marker values
                            if (trace == RLMarkerTrace.GraphCodeDomainPower || trace == RLMarkerTrace.GraphCodeDomainError)
                            {
                                UpdateGraphForCodeDomain(graphArray[graphIndex], graphIndex, i);
                            }
                        }
                        else
                        {
                            // Have to care date error
                            Int32 symbolNum = (Int32)m_markerInSymbol[i].Value;
                            // A null RawData is treated as a length of 0.
                            Int32 dataLength = graphArray[graphIndex].Traces[0].RawData != null ? graphArray[graphIndex].Traces[0].RawData.Length : 0;
                            // A polar marker's symbol number is clamped into the trace's raw data
                            // range, so symbol -3 uses point 0 and symbol 500 on 100 points uses
                            // point 99. Nothing is moved when the raw data is null or empty.
                            if ((graphArray[graphIndex].Traces[0].RawData != null) && (dataLength != 0))
                            {
                                if (symbolNum < 0)
                                {
                                    symbolNum = 0;
                                }
                                if (symbolNum >= dataLength)
                                {
                                    symbolNum = dataLength - 1;
                                }
                                graphArray[graphIndex].Markers[i].Y = graphArray[graphIndex].Traces[0].RawData[symbolNum].Y;
                                graphArray[graphIndex].Markers[i].X = graphArray[graphIndex].Traces[0].RawData[symbolNum].X;
                            }
                        }
                    }
                }

                // mIndex is one-based. UpdateTraceOnAllGraphs passes i + 1 through specificIndex,
                // so each active marker writes its own readout during that pass.
                Int32 mIndex = isSelectedOnly ? (int)m_selectedMarker.Value : specificIndex;
                MarkerType markerType = (MarkerType)m_markerTypeArray[mIndex - 1].Value;

                Double tmpXPos;

                // Uncombined CDP/CDE readouts use twice the stored X, matching the interleaved
                // position used for channel lookup and display.
                if ((((RLMarkerTrace)m_markerTraceArray[mIndex - 1].Value == RLMarkerTrace.GraphCodeDomainPower || (RLMarkerTrace)m_markerTraceArray[mIndex - 1].Value == RLMarkerTrace.GraphCodeDomainError) && isNotCombined))
                {
                    tmpXPos = (double)m_markerXArray[mIndex - 1].Value * 2;
                }
                else
                {
                    tmpXPos = (double)m_markerXArray[mIndex - 1].Value;
                }

                if (m_markerStateArray[mIndex - 1].Value)
                {
                    // The polar readout uses three lines: the symbol, then X and Y to two
                    // decimals. Outside the symbol range of the graph's raw data, X and Y show
                    // dashes.
                    if (trace == RLMarkerTrace.GraphIqPolar)
                    {

                        // Have to care date error
                        Int32 dataLength = graphArray[graphIndex].Traces[0].RawData != null ? graphArray[graphIndex].Traces[0].RawData.Length : 0;
                        graphArray[graphIndex].MarkerReadOut.ThirdLineText.UseExternalFormat = true;

                        double markerSymbol = (double)m_markerInSymbol[mIndex - 1].Value;
                        graphArray[graphIndex].MarkerReadOut.FirstLineText.FormatedString = "Mkr" + mIndex.ToString() + " " + GetXValueString(trace, markerType, markerSymbol);

                        if (markerSymbol >= 0 && markerSymbol < dataLength)
                        {
                            double x = (double)m_markerXArray[mIndex - 1].Value;
                            double y = (double)m_markerYArray[mIndex - 1].Value;
                            graphArray[graphIndex].MarkerReadOut.SecondLineText.FormatedString = "X: " + x.ToString("F2");
                            graphArray[graphIndex].MarkerReadOut.ThirdLineText.FormatedString = "Y: " + y.ToString("F2");
                        }
                        else
                        {
                            graphArray[graphIndex].MarkerReadOut.SecondLineText.FormatedString = "X: ---";
                            graphArray[graphIndex].MarkerReadOut.ThirdLineText.FormatedString = "Y: ---";
                        }
                    }
                    else
                    {
                        // Here, with combined off on CDP or CDE, the readout of the odd-indexed
                        // graph is made visible. Other graphs keep their current visibility.
                        if (isNotCombined)
                        {
                            if (trace == RLMarkerTrace.GraphCodeDomainPower || trace == RLMarkerTrace.GraphCodeDomainError) // Code Domain Power :2 , Code Domain Error :13
                            {
                                bool isLeftReadout = graphIndex % 2 == 0 /*Even*/ ? false : true;
                                if (isLeftReadout)
                                {
                                    graphArray[graphIndex].MarkerReadOut.Visible = true;
                                }
                            }
                        }

                        // First
                        string marker = markerType == MarkerType.Normal ? "Mkr" : "ΔMkr";
                        string yUnitString = GetYUnitString(trace, (MarkerType)m_markerTypeArray[mIndex - 1].Value, (RLMeasType)m_measType.Value);
                        graphArray[graphIndex].MarkerReadOut.FirstLineText.FormatedString = marker + mIndex.ToString() + " " + GetXValueString(trace, markerType, tmpXPos);

                        // Second
                        if (((MarkerType)m_markerTypeArray[mIndex - 1].Value).Equals(MarkerType.Normal))
                        {
                            // The consolidated power from GetYValueHADMRD replaces the marker's
                            // own Y only when the position is above 0 and inside the symbol-width
                            // list, the width there is above 1, Hadamard order is active and the
                            // consolidated-marker setting is on.
                            if (tmpXPos > 0 && tmpXPos < m_traceSymbolWidth.Value.Length && Convert.ToInt32(m_traceSymbolWidth.Value[(int)tmpXPos]) > 1 && (CodeOrder)m_codeOrder.Value == CodeOrder.Hadamard
                                && m_consolidatedMarker.Value)
                            {
                                graphArray[graphIndex].MarkerReadOut.SecondLineText.FormatedString = GetYValueHADMRD(tmpXPos, trace).ToString("F2") + yUnitString;
                            }
                            else
                            {
                                graphArray[graphIndex].MarkerReadOut.SecondLineText.FormatedString = ((double)m_markerYArray[mIndex - 1].Value).ToString("F2") + yUnitString;
                            }
                        }
                        else
                        {
                            // A delta marker shows its Y only when its trace and its reference
                            // marker's trace produce the same unit string. Otherwise the value is
                            // replaced by dashes with this marker's unit.
                            Int32 relTrace = m_relativeToArray[mIndex - 1].Value - 1;
                            string traceUnitStr = GetYUnitString((RLMarkerTrace)m_markerTraceArray[relTrace].Value, markerType, (RLMeasType)m_measType.Value);

                            // compare Delta marker's absolute Y value
                            if (traceUnitStr == yUnitString)
                            {
                                graphArray[graphIndex].MarkerReadOut.SecondLineText.FormatedString = ((double)m_markerYArray[mIndex - 1].Value).ToString("F2") + yUnitString;
                            }
                            else
                            {
                                graphArray[graphIndex].MarkerReadOut.SecondLineText.FormatedString = "--- " + yUnitString;
                            }
                        }
                    }
                }
            }
            
            // The repaint request is made for each graph whether or not any marker on it changed.
            graphArray[graphIndex].Invalidate(false);
        }
    }

    /// <summary>
    /// Refreshes every active marker on its own trace's graphs, with each call writing that
    /// marker's readout. Because readout text is overwritten per call, the marker refreshed last on
    /// a shared graph leaves its text there.
    /// </summary>
    private void UpdateTraceOnAllGraphs()
    {
        for (int i = 0; i < MARKER_NUM; i++)
        {
            bool isActiveMarker = (bool)GetMarkerStateByIndex(i);

            if (isActiveMarker)
            {
                RLMarkerTrace trace = GetTraceByIndex(i);

                List<DisplayBase> graph = GetGraphByIndex(i);
                
                UpdateTraceOnGraph(graph, trace, false, i + 1);
            }
        }
    }

    /// <summary>
    /// Polar X/Y values are refreshed first so the graph pass reads current values. The final
    /// selected-only pass makes the selected marker's readout the one left visible, provided that
    /// marker is on.
    /// </summary>
    private void UpdateMarkers()
    {
    UpdatePolarXYAll();
        UpdateTraceOnAllGraphs();
        RLMarkerTrace traceSelected = GetTraceSelected();
        List<DisplayBase> graphSelected = GetGraphSelected();
        UpdateTraceOnGraph(graphSelected, traceSelected);
    }

    #endregion

    // called when trace is refreshed
    void CodeDomainGraph_TraceRefreshed(object sender, EventArgs e)
    {
        // Refreshes are ignored while no marker is on. Otherwise the full marker update is posted
        // to the view container.
        if (m_isAnyMarkerOn.Value)
        {
            ControlsHelper.SafeBeginInvoke(m_CdpRL1xEvdoViewContainer,
                delegate()
                {
                    UpdateMarkers();
                });
        }
    }

    #region SyncUI
    /// <summary>
    /// Only the active function is synchronised; no soft keys are touched here.
    /// </summary>
    void SyncPanelsToDataObjects()
    {
        UpdateActiveFunction();
    }
    #endregion

    /// <summary>
    /// Only with combined off: the marker is redrawn on each I/Q graph when its state is on. The
    /// even-indexed graph's readout visibility then follows that state, on or off.
    /// </summary>
    private void UpdateCodeDomain(List<DisplayBase> graphArray, Int32 markerIndex)
    {
        if (!IsCombined()) // combined off
        {
            // need to update code domain when marker is on, because it has special handling
            for (int graphIndex = 0; graphIndex < graphArray.Count; graphIndex++)
            {
                bool isMarkerOn = m_markerStateArray[markerIndex - 1].Value;
                if (isMarkerOn)
                {
                    UpdateGraphForCodeDomain(graphArray[graphIndex], graphIndex, markerIndex - 1);
                }

                // need to show and unshow global readout
                bool isLeftReadout = graphIndex % 2 == 0 /*Even*/ ? true : false;
                if (isLeftReadout)
                {
                    graphArray[graphIndex].MarkerReadOut.Visible = isMarkerOn;
                }
            }
        }
    }

    /// <summary>
    /// Runs deferred: the selected number is pushed to the selected trace's graphs. CDP/CDE graphs
    /// get the uncombined I/Q redraw, and the active function is retargeted.
    /// </summary>
    private void SelectedMarker_ValueChanged(object sender, EventArgs e)
    {
        ControlsHelper.SafeBeginInvoke(m_CdpRL1xEvdoViewContainer,
            delegate()
            {
                List<DisplayBase> graphArray = GetGraphSelected();
                SetSelectedMarker(graphArray, (int)m_selectedMarker.Value);

                // need to update code domain when marker is referenced by others
                RLMarkerTrace traceNameOfChangedMarker = GetTraceSelected();
                if (traceNameOfChangedMarker == RLMarkerTrace.GraphCodeDomainPower || traceNameOfChangedMarker == RLMarkerTrace.GraphCodeDomainError)
                {
                    UpdateCodeDomain(graphArray, (Int32)m_selectedMarker.Value);
                }

                SyncPanelsToDataObjects();
            });
    }

    /// <summary>
    /// The parameter Key is parsed as the zero-based marker slot. The new value is applied to the
    /// graphs of the selected marker's trace, which differ from the changed marker's own graphs
    /// when the two markers sit on different traces.
    /// </summary>
    private void MarkerAbsXArray_ValueChanged(object sender, EventArgs e)
    {
        ControlsHelper.SafeBeginInvoke(m_CdpRL1xEvdoViewContainer,
            delegate()
            {
                IDoubleParameter param = (IDoubleParameter)sender;
                int xIndex = int.Parse(param.Key);
				
				List<DisplayBase> graphArray = GetGraphSelected();
				SetAbsX(graphArray, (double)param.Value, xIndex);
								
				MarkerType markerType = (MarkerType)m_markerTypeArray[xIndex].Value;
                if (!(markerType.Equals(MarkerType.Delta)))
                {
                    SetY(graphArray, (double)m_markerYArray[xIndex].Value, xIndex);
                }
                else
                {
                    // for delta marker

                    Int32 relTraceIndex = m_relativeToArray[xIndex].Value - 1;
                    
                    // The delta handling matches UpdateTraceOnGraph. With a NaN on either side the
                    // graphs recompute the marker; otherwise Y comes from m_traceArray at the
                    // selector minus one and the rounded X index.
                    if (double.IsNaN(m_markerYArray[xIndex].Value) || double.IsNaN(m_markerYArray[relTraceIndex].Value))
                    {
                        UpdateGraph(graphArray, xIndex);
                    }
                    else
                    {
                        double yValue = (double)m_traceArray[m_fakeMarkerTraceArray[xIndex].Value - 1].Value[(int)Math.Round(m_markerXIndexArray[xIndex].Value)];
                        
                        SetY(graphArray, yValue, xIndex);
                    }
                }
            });
    }

    /// <summary>
    /// A state change only retargets the active function; graphs are redrawn by the next marker
    /// update.
    /// </summary>
    private void MarkerStateArray_ValueChanged(object sender, EventArgs e)
    {
        ControlsHelper.SafeBeginInvoke(m_CdpRL1xEvdoViewContainer,
            delegate()
            {
                SyncPanelsToDataObjects();
            });
    }

    /// <summary>
    /// The parameter Key gives the zero-based slot. The new type is mapped to a mode on that
    /// marker's own trace graphs. A Delta request on the IQ polar trace is ignored, so the graph
    /// keeps its previous mode.
    /// </summary>
    private void MarkerType_ValueChanged(object sender, EventArgs e)
    {
        ControlsHelper.SafeBeginInvoke(m_CdpRL1xEvdoViewContainer,
            delegate()
            {
                IEnumParameter param = (IEnumParameter)sender;
                int markerIndex = int.Parse(param.Key);
                List<DisplayBase> graphSelected = GetGraphByIndex(markerIndex);
                RLMarkerTrace trace = GetTraceByIndex(markerIndex);

                if ((MarkerType)param.Value == MarkerType.Normal)
                {
                    SetMarkerType(graphSelected, MarkerMode.Normal, markerIndex);
                }
                else if ((MarkerType)param.Value == MarkerType.Delta)
                {
                    // IQ Polar has no Delta marker
                    if (trace != RLMarkerTrace.GraphIqPolar)
                    {
                        SetMarkerType(graphSelected, MarkerMode.Delta, markerIndex);
                    }
                }
                else if ((MarkerType)param.Value == MarkerType.Off)
                {
                    SetMarkerType(graphSelected, MarkerMode.Off, markerIndex);
                }
                else
                {
                    // Any type other than Normal, Delta or Off raises an exception inside the
                    // deferred delegate.
                    throw new Exception("CDP MarkerHandler: Unsupported Marker Type is specified");
                }


                // When the changed marker is on the polar trace and the selected marker is on, the
                // active function is pointed at the changed marker's symbol number and its X/Y
                // values are recomputed.
                if (trace == RLMarkerTrace.GraphIqPolar)
                {
                    if (GetMarkerStateSelected())
                    {
                        m_CdpRL1xEvdoViewContainer.ActiveFunction.SelectedObject = m_markerInSymbol[markerIndex];
                        UpdatePolarXY(markerIndex);
                    }
                }               

                SyncPanelsToDataObjects();
            });
    }

    /// <summary>
    /// Maps the parameter's marker type to the graph's marker mode; any unknown type maps to Off.
    /// </summary>
    MarkerMode GetMarkerMode(MarkerType markerType)
    {
        if (markerType == MarkerType.Off)
        {
            return MarkerMode.Off;
        }
        else if (markerType == MarkerType.Normal)
        {
            return MarkerMode.Normal;
        }
        else if (markerType == MarkerType.Delta)
        {
            return MarkerMode.Delta;
        }
        else
        {
            return MarkerMode.Off;
        }
    }

    /// <summary>
    /// Scans slots in order and returns the one-based number of the first marker that is on and
    /// uses the trace, or -1 if none does. Markers 3 and 7 on the trace give 3.
    /// </summary>
    private Int32 GetFirstActiveMarkerIndexByTrace(RLMarkerTrace trace)
    {
        for (int i = 0; i < MARKER_NUM; i++)
        {
            if (((RLMarkerTrace)m_markerTraceArray[i].Value == trace) && (m_markerStateArray[i].Value))
            {
                return i + 1;
            }
        }

        return -1;
    }

    // if previous marker trace for off or delta marker, find correspond graphs and initialize its attributes
    private void ResetSelectedMarker(RLMarkerTrace trace)
    {
        // find corrsponds graphs using trace
        List<DisplayBase> graphArray = GetGraphByTrace(trace);

        // find activate marker corresponds with the trace
        Int32 index = GetFirstActiveMarkerIndexByTrace(trace);

        // When no active marker is left on the trace, its graphs keep their current selection and
        // readout. Otherwise that first marker becomes selected on them, and its readout is
        // rewritten as a plain "Mkr" line.
        if (index > 0)
        {
            int numGraph = graphArray.Count;
            // (index - 1) is the first activated marker.
            for (int i = 0; i < numGraph; i++)
            {
                graphArray[i].SelectedMarker = index;

                if (trace == RLMarkerTrace.GraphCodeDomainPower || trace == RLMarkerTrace.GraphCodeDomainError) // Code Domain Power :2 , Code Domain Error :13
                {
                    UpdateGraphForCodeDomain(graphArray[i], i, (index - 1));

                    if (!IsCombined())
                    {
                        bool isLeftReadout = i % 2 == 0 /*Even*/ ? true : false;
                        if (isLeftReadout)
                        {
                            graphArray[i].MarkerReadOut.Visible = true;
                        }
                    }
                }

                MarkerType markerType = (MarkerType)m_markerTypeArray[index - 1].Value;

                Double tmpXPos;
                bool isNotCombined = IsNotCombined();

                if ((((RLMarkerTrace)m_markerTraceArray[index - 1].Value == RLMarkerTrace.GraphCodeDomainPower 
                    || (RLMarkerTrace)m_markerTraceArray[index - 1].Value == RLMarkerTrace.GraphCodeDomainError) && isNotCombined))
                {
                    tmpXPos = (double)m_markerXArray[index - 1].Value * 2;
                }
                else
                {
                    tmpXPos = (double)m_markerXArray[index - 1].Value;
                }

                // The readout uses the "Mkr" prefix even for delta markers, and the unit comes
                // from GetYUnitString for the trace and that marker's type.
                graphArray[i].MarkerReadOut.FirstLineText.FormatedString = "Mkr" + index.ToString() + " " + GetXValueString(trace, markerType, tmpXPos);
                graphArray[i].MarkerReadOut.SecondLineText.FormatedString = ((double)m_markerYArray[index - 1].Value).ToString("F2") + GetYUnitString(trace, (MarkerType)m_markerTypeArray[index - 1].Value, (RLMeasType)m_measType.Value);
            }
        }
    }


    /// <summary>
    /// FindIndex on the selector array gives the zero-based slot. The steps then run in order:
    /// switch the marker off on its old trace's graphs, hand selection there to another active
    /// marker, bind and show it on the new trace's graphs, and finally reposition it.
    /// </summary>
    private void MarkerTrace_ValueChanged(object sender, EventArgs e)
    {
        ControlsHelper.SafeBeginInvoke(m_CdpRL1xEvdoViewContainer,
            delegate()
            {
                int markerIndex = ((IParameterArray)m_fakeMarkerTraceArray).FindIndex(sender);

                IIntParameter param = (IIntParameter)sender;
                // The selector stores the enum value plus one, so its previous value minus one is
                // the trace the marker leaves.
                RLMarkerTrace previousTrace = (RLMarkerTrace)(param.PreviousValue - 1);

                //reset previous selected Marker
                List<DisplayBase> prevGraphArray = GetGraphByTrace(previousTrace);
                SetMarkerType(prevGraphArray, MarkerMode.Off, markerIndex, previousTrace);
                ResetSelectedMarker(previousTrace);

                // set current setting to new trace
                List<DisplayBase> graphArray = GetGraphByIndex(markerIndex);
                // The new selector value goes to SetTraces, where a value of 11 binds the marker
                // to the second graph trace.
                SetTraces(graphArray, ((IIntParameter)sender).Value, markerIndex);

                MarkerType markerType = (MarkerType)m_markerTypeArray[markerIndex].Value;
                MarkerMode markerMode = GetMarkerMode(markerType);
                SetMarkerType(graphArray, markerMode, markerIndex);

                SetSelectedMarker(graphArray, (int)m_selectedMarker.Value);

                RLMarkerTrace tmpTrace = GetTraceSelected();

                if (tmpTrace == RLMarkerTrace.GraphIqPolar)
				{
					if (GetMarkerStateSelected())
					{
						m_CdpRL1xEvdoViewContainer.ActiveFunction.SelectedObject = m_markerInSymbol[markerIndex];
						UpdatePolarXY(markerIndex);
					}
				}
                else
                {
                    // Outside the polar trace, the changed marker's absolute X is reset to 0,
                    // which triggers MarkerAbsXArray_ValueChanged.
                    UpdateXPos(markerIndex, 0);
                }

                SyncPanelsToDataObjects();
            });
    }

    /// <summary>
    /// The Key is parsed as the zero-based slot. The new reference number is written only to the
    /// graphs of the selected marker's trace.
    /// </summary>
    private void MarkerRefTrace_ValueChanged(object sender, EventArgs e)
    {
        ControlsHelper.SafeBeginInvoke(m_CdpRL1xEvdoViewContainer,
            delegate()
            {
                IIntParameter param = (IIntParameter)sender;

                int markerIndex = int.Parse(param.Key);

                List<DisplayBase> graphSelectedArray = GetGraphSelected();

                SetRefNumber(graphSelectedArray, param.Value, markerIndex);

                SyncPanelsToDataObjects();
            });
    }

    /// <summary>
    /// Stores a graph-space position as absolute X, halving it for CDP/CDE with combined off: xPos
    /// 10 is stored as 5. An xPos of 0 stores 0 in every case.
    /// </summary>
    void UpdateXPos(int markerIndex, double xPos)
    {
        bool isNotCombined = IsNotCombined();

        if (((RLMarkerTrace)m_markerTraceArray[markerIndex].Value == RLMarkerTrace.GraphCodeDomainPower
            || (RLMarkerTrace)m_markerTraceArray[markerIndex].Value == RLMarkerTrace.GraphCodeDomainError)
            && isNotCombined)
        {
            // need to set AbsX instead of xPos to divide by 2
            m_markerAbsXArray[markerIndex].Value = xPos / 2;
        }
        else
        {
            // need to set AbsX instead of xPos
            m_markerAbsXArray[markerIndex].Value = xPos;
        }
    }

    /// <summary>
    /// Recomputes X/Y for every marker on the IQ polar trace, whatever its state.
    /// </summary>
    void UpdatePolarXYAll()
    {
        for (int markerIndex = 0; markerIndex < MARKER_NUM; markerIndex++)
        {
            RLMarkerTrace trace = (RLMarkerTrace)m_markerTraceArray[markerIndex].Value;

            if (trace == RLMarkerTrace.GraphIqPolar)
            {
                UpdatePolarXY(markerIndex);
            }
        }
    }

	/// <summary>
	/// Slot 8 of m_traceArray is read as interleaved X,Y pairs: symbol 3 takes X from entry 6 and Y
	/// from entry 7. A 100-entry trace accepts symbols 0 to 49, and any other symbol sets both
	/// values to NaN.
	/// </summary>
	void UpdatePolarXY(int markerIndex)
	{
		WcdmaCommonUtil.CopyToArray(m_traceArray[8].Value, ref m_iqPolerTrace);
        Int32 symbolNum = (Int32)m_markerInSymbol[markerIndex].Value;

        if (symbolNum >= 0 && symbolNum < m_iqPolerTrace.Length / 2)
        {
			m_markerXArray[markerIndex].Value = m_iqPolerTrace[2 * symbolNum];
            m_markerYArray[markerIndex].Value = m_iqPolerTrace[2 * symbolNum + 1];
		}
        else
        {
			m_markerXArray[markerIndex].Value = double.NaN;
            m_markerYArray[markerIndex].Value = double.NaN;
		}
	}

    /// <summary>
    /// Only IQ polar markers react to a symbol-number change; for other traces the change has no
    /// effect here.
    /// </summary>
    private void MarkerInSymbol_ValueChanged(object sender, EventArgs e)
    {
        ControlsHelper.SafeBeginInvoke(m_CdpRL1xEvdoViewContainer,
            delegate()
            {
                int markerIndex = ((IParameterArray)m_markerInSymbol).FindIndex(sender);

                RLMarkerTrace trace = (RLMarkerTrace)m_markerTraceArray[markerIndex].Value;

                if (trace == RLMarkerTrace.GraphIqPolar)
                {
                    UpdatePolarXY(markerIndex);
                }
            });
    }

    #region Immediate Events
    /// <summary>
    /// An Off marker is promoted to Normal before the maximum search. The type change fires its own
    /// handler, and a full marker update follows the posted search.
    /// </summary>
    private void OnMarkerMax(Int32 markerIndex)
    {
        ControlsHelper.SafeBeginInvoke(m_CdpRL1xEvdoViewContainer,
            delegate()
            {
                if ((MarkerType)m_markerTypeArray[markerIndex - 1].Value == MarkerType.Off)
                {
                    m_markerTypeArray[markerIndex - 1].Value = MarkerType.Normal;
                }

                JumpMarkerToPeak(markerIndex, MarkerPeakSearchType.NoPromotion);

                UpdateMarkers();
            });
    }

    /// <summary>
    /// The "next lower" entry point searches with NextPeakLeft. Like the other entry points, it
    /// promotes an Off marker to Normal first.
    /// </summary>
    private void OnMarkerNextLower(Int32 markerIndex)
    {
        ControlsHelper.SafeBeginInvoke(m_CdpRL1xEvdoViewContainer,
            delegate()
            {
                if ((MarkerType)m_markerTypeArray[markerIndex - 1].Value == MarkerType.Off)
                {
                    m_markerTypeArray[markerIndex - 1].Value = MarkerType.Normal;
                }

                JumpMarkerToPeak(markerIndex, MarkerPeakSearchType.NextPeakLeft);

                UpdateMarkers();
            });
    }

    /// <summary>
    /// The "next higher" entry point searches with NextPeakRight after the same Off-to-Normal
    /// promotion.
    /// </summary>
    private void OnMarkerNextHigher(Int32 markerIndex)
    {
        ControlsHelper.SafeBeginInvoke(m_CdpRL1xEvdoViewContainer,
            delegate()
            {
                if ((MarkerType)m_markerTypeArray[markerIndex - 1].Value == MarkerType.Off)
                {
                    m_markerTypeArray[markerIndex - 1].Value = MarkerType.Normal;
                }

                JumpMarkerToPeak(markerIndex, MarkerPeakSearchType.NextPeakRight);

                UpdateMarkers();
            });
    }

    private void OnMarkerNextLeft(Int32 markerIndex)
    {
        ControlsHelper.SafeBeginInvoke(m_CdpRL1xEvdoViewContainer,
            delegate()
            {
                if ((MarkerType)m_markerTypeArray[markerIndex - 1].Value == MarkerType.Off)
                {
                    m_markerTypeArray[markerIndex - 1].Value = MarkerType.Normal;
                }

                JumpMarkerToPeak(markerIndex, MarkerPeakSearchType.LeftPeak);

                UpdateMarkers();
            });
    }

    private void OnMarkerNextRight(Int32 markerIndex)
    {
        ControlsHelper.SafeBeginInvoke(m_CdpRL1xEvdoViewContainer,
            delegate()
            {
                if ((MarkerType)m_markerTypeArray[markerIndex - 1].Value == MarkerType.Off)
                {
                    m_markerTypeArray[markerIndex - 1].Value = MarkerType.Normal;
                }

                JumpMarkerToPeak(markerIndex, MarkerPeakSearchType.RightPeak);

                UpdateMarkers();
            });
    }

    /// <summary>
    /// The end marker is the following one, wrapping from 12 to 1. This marker becomes Delta and
    /// runs a minimum search; the end marker takes the selected marker's trace and runs a
    /// NoPromotion search.
    /// </summary>
    private void OnMarkerPkToPk(Int32 markerIndex)
    {
        ControlsHelper.SafeBeginInvoke(m_CdpRL1xEvdoViewContainer,
            delegate()
            {
                Int32 endMarker;
                if (markerIndex == MARKER_NUM)
                {
                    endMarker = 1;
                }
                else
                {
                    endMarker = markerIndex + 1;
                }

                // marker peak -> end marker
                m_markerTypeArray[markerIndex - 1].Value = MarkerType.Delta;
                JumpMarkerToPeak(markerIndex, MarkerPeakSearchType.MinimumSearch);

                // start marker -> end marker
                RLMarkerTrace trace = GetTraceSelected();
                // Writing the trace parameter directly does not promote the end marker from Off,
                // so its search does nothing unless that marker is already on.
                m_markerTraceArray[endMarker - 1].Value = trace;
                JumpMarkerToPeak(endMarker, MarkerPeakSearchType.NoPromotion);

                UpdateMarkers();
            });
    }

    /// <summary>
    /// Minimum search after the same Off-to-Normal promotion as the other entry points.
    /// </summary>
    private void OnMarkerMin(Int32 markerIndex)
    {
        ControlsHelper.SafeBeginInvoke(m_CdpRL1xEvdoViewContainer,
            delegate()
            {
                if ((MarkerType)m_markerTypeArray[markerIndex - 1].Value == MarkerType.Off)
                {
                    m_markerTypeArray[markerIndex - 1].Value = MarkerType.Normal;
                }

                JumpMarkerToPeak(markerIndex, MarkerPeakSearchType.MinimumSearch);

                UpdateMarkers();
            });
    }

    /// <summary>
    /// Posted counterpart of OnMarkerDespread_Button, reached through the measurement's despread
    /// event.
    /// </summary>
    void OnMarkerDespread(Int32 markerIndex)
    {
        ControlsHelper.SafeBeginInvoke(m_CdpRL1xEvdoViewContainer,
            delegate()
            {
                InvokePostprocessForMarkerDespread(markerIndex);
            });
    }
    #endregion



    #region SoftkeyEvents
    /// <summary>
    /// Maps the button's data to the selected marker's type; MarkerType_ValueChanged then updates
    /// the graphs. Any other button data raises an exception.
    /// </summary>
    private void MarkerTypeButton_Click(Object sender, EventArgs e)
    {
        var btn = (OneOfNSelectionButton)sender;

        if ((int)btn.ButtonData == (int)MarkerTypeNum.Normal)
        {
            m_markerTypeArray[(int)m_selectedMarker.Value - 1].Value = MarkerType.Normal;
        }
        else if ((int)btn.ButtonData == (int)MarkerTypeNum.Delta)
        {
            m_markerTypeArray[(int)m_selectedMarker.Value - 1].Value = MarkerType.Delta;
        }
        else if ((int)btn.ButtonData == (int)MarkerTypeNum.Off)
        {
            m_markerTypeArray[(int)m_selectedMarker.Value - 1].Value = MarkerType.Off;
        }
        else
        {
            throw new Exception("CdpWcdma MarkerHandler.cs: MarkerTypeNum does not exist.");
        }
    }
    #endregion


    #region
    /// <summary>
    /// Builds the measurement-facing delegates once, so the same instances can be added in
    /// InitializeEvents and removed in UnInitializeEvents.
    /// </summary>
    void CreateImmediateEvents()
    {
        m_markerMaxEventHandler = new RLMarkerStateFactory.PeakSearchDelegate(OnMarkerMax);
        m_markerNextLowerEventHandler = new RLMarkerStateFactory.PeakSearchDelegate(OnMarkerNextLower);
        m_markerNextHigherEventHandler = new RLMarkerStateFactory.PeakSearchDelegate(OnMarkerNextHigher);
        m_markerNextLeftEventHandler = new RLMarkerStateFactory.PeakSearchDelegate(OnMarkerNextLeft);
        m_markerNextRightEventHandler = new RLMarkerStateFactory.PeakSearchDelegate(OnMarkerNextRight);
        m_markerPkToPkEventHandler = new RLMarkerStateFactory.PeakSearchDelegate(OnMarkerPkToPk);
        m_markerMinEventHandler = new RLMarkerStateFactory.PeakSearchDelegate(OnMarkerMin);
        m_markerDespreadEventHandler = new RLMarkerStateFactory.MarkerDespreadDelegate(OnMarkerDespread);
    }


    /// <summary>
    /// Connects the measurement's peak-search and despread events to the stored delegates. A
    /// failure is logged and the remaining subscriptions in the block are skipped.
    /// </summary>
    void InitializeEvents()
    {
        try
        {
            m_CdpRL1xEvdoMeasurement.OnMarkerMax += m_markerMaxEventHandler;
            m_CdpRL1xEvdoMeasurement.OnMarkerNextLower += m_markerNextLowerEventHandler;
            m_CdpRL1xEvdoMeasurement.OnMarkerNextHigher += m_markerNextHigherEventHandler;
            m_CdpRL1xEvdoMeasurement.OnMarkerNextLeft += m_markerNextLeftEventHandler;
            m_CdpRL1xEvdoMeasurement.OnMarkerNextRight += m_markerNextRightEventHandler;
            m_CdpRL1xEvdoMeasurement.OnMarkerPkToPk += m_markerPkToPkEventHandler;
            m_CdpRL1xEvdoMeasurement.OnMarkerMin += m_markerMinEventHandler;
            m_CdpRL1xEvdoMeasurement.OnMarkerDespread += m_markerDespreadEventHandler;
        }
        catch (Exception e1)
        {
            MessageLogger.Instance.Publish("MarkerHandler.InitializeEvenst", EventLogEntryType.Error, e1.Message.ToString());
        }
    }

    /// <summary>
    /// Removes the measurement subscriptions, then the parameter subscriptions registered in the
    /// constructor. An exception logs the error and stops the rest of the removals.
    /// </summary>
    void UnInitializeEvents()
    {
        try
        {
            // unregester the event handler
            m_CdpRL1xEvdoMeasurement.OnMarkerMax -= m_markerMaxEventHandler;
            m_CdpRL1xEvdoMeasurement.OnMarkerNextLower -= m_markerNextLowerEventHandler;
            m_CdpRL1xEvdoMeasurement.OnMarkerNextHigher -= m_markerNextHigherEventHandler;
            m_CdpRL1xEvdoMeasurement.OnMarkerNextLeft -= m_markerNextLeftEventHandler;
            m_CdpRL1xEvdoMeasurement.OnMarkerNextRight -= m_markerNextRightEventHandler;
            m_CdpRL1xEvdoMeasurement.OnMarkerPkToPk -= m_markerPkToPkEventHandler;
            m_CdpRL1xEvdoMeasurement.OnMarkerMin -= m_markerMinEventHandler;
            m_CdpRL1xEvdoMeasurement.OnMarkerDespread -= m_markerDespreadEventHandler;

            // Parameter handlers are dropped through the same EventConnectionManager that
            // registered them, one parameter at a time.
            m_CdpRL1xEvdoViewContainer.EventConnectionManager.Remove(m_selectedMarker);

            for (int i = 0; i < MARKER_NUM; i++)
            {
                m_CdpRL1xEvdoViewContainer.EventConnectionManager.Remove(m_markerTypeArray[i]);
                m_CdpRL1xEvdoViewContainer.EventConnectionManager.Remove(m_fakeMarkerTraceArray[i]);
                m_CdpRL1xEvdoViewContainer.EventConnectionManager.Remove(m_relativeToArray[i]);
                m_CdpRL1xEvdoViewContainer.EventConnectionManager.Remove(m_markerAbsXArray[i]);
                m_CdpRL1xEvdoViewContainer.EventConnectionManager.Remove(m_markerStateArray[i]);
                m_CdpRL1xEvdoViewContainer.EventConnectionManager.Remove(m_markerInSymbol[i]);
            }
        }
        catch (Exception e1)
        {
            MessageLogger.Instance.Publish("MarkerHandler.UnInitializeEvents", EventLogEntryType.Error, e1.Message.ToString());
        }
    }
    #endregion
}
}
