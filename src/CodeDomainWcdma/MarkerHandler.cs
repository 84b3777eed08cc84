/*
 * Keeps the markers on the code-domain and symbol graphs of a code-domain measurement in step with
 * the measurement's marker parameters, for both base (downlink) and mobile (uplink) radio devices.
 * The constructor pulls the shared marker parameter arrays from the data dictionary and subscribes
 * to their changes. InitializeGraph then registers each view's graphs in per-trace lists and hooks
 * their selection, marker-X and refresh events. Parameter and refresh events are posted to the
 * view container's UI thread. There they look up the graphs for a marker's trace and push
 * position, Y value, mode, reference marker and readout text into them. Soft-panel key handlers
 * forward peak-search and marker actions to the measurement for the selected marker. Dispose
 * unhooks the graph events.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using DemodMeasUtil = Agilent.SA.Measurements.DemodMeasUtil;
using MarkerDepInfos = Agilent.SA.Measurements.MarkerDepInfos;
using WcdmaEnums = Agilent.SA.Measurements.WcdmaEnums;
using Keysight.Ccl.Api.UI;

namespace Agilent.SA.Measurements.CodeDomainWcdma
{
    using MarkerMode = Agilent.SA.Graph.MarkerMode;
    using DataObject = Keysight.SA.Data.DataObject;
    #region MarkerHandler

    /// <summary>
    /// Owns no graphs itself. It keeps lists of graphs that belong to the view container and writes
    /// marker state into them. The selected marker parameter is one-based, so every array access
    /// through it subtracts one. Handlers that parse a parameter key or call FindIndex get a
    /// zero-based index and use it directly.
    /// </summary>
    public class MarkerHandler : IDisposable
    {
        /// <summary>
        /// Number of markers that every loop in this class walks. Arrays indexed by marker hold at
        /// least this many entries.
        /// </summary>
        public const int MARKER_NUM = 12;
        public const int ChipsPerSlot = 2560;
        public const int NUM_OF_CODES_OVSF = 512;
        public const int NUM_OF_CODES_BPSK = 256;
        /// <summary>
        /// Minimum number of bar values a code-domain trace must carry before
        /// UpdateGraphForCodeDomain copies it into the bar graph. Shorter or null data leaves the
        /// previous bars on screen.
        /// </summary>
        public const int MIN_CODE_SPAN = 64;
        /// <summary>
        /// Base symbol rate that GetChannelConfig passes to GetCodeNumber on the base device. The
        /// uplink constant below plays the same role on the mobile device.
        /// </summary>
        public const int BASE_SYMBOL_RATE_WCDMA_DOWNLINK = 7500;
        public const int BASE_SYMBOL_RATE_WCDMA_UPLINK = 15000;
        public const int NUM_OF_DIVS_X = 10;
        public const int NUM_OF_DIVS_Y = 10;

        public const int TRACE_INDEX_ACTIVE_STATE = 4;
        #region Member Vars

        /// <summary>
        /// Declared variables to reduce overhead when dealing with these parameters.
        /// The variables are defined in ApplicationFramework and initialized based on specified enum here.
        /// </summary>
        readonly CdpWcdmaMeasurement m_cdpWcdmaMeasurement;
        /// <summary>
        /// Source of the graphs and panels. Every handler reaches graphs, the active function and
        /// the UI thread through this container.
        /// </summary>
        readonly CdpWcdmaViewContainer m_cdpWcdmaViewContainer;
        /// <summary>
        /// Dictionary of shared measurement parameters. It is only read, in the constructor, to
        /// fetch the marker arrays below.
        /// </summary>
        IDataDictionary m_data;

        readonly List<DisplayBase> m_graphCdeDownlink;
        readonly List<DisplayBase> m_graphCdeUplink;
        readonly List<DisplayBase> m_graphCdpDownlink;
        readonly List<DisplayBase> m_graphCdpUplink;
        readonly List<DisplayBase> m_graphEvm;
        readonly List<DisplayBase> m_graphIqPolarDownlink;
        readonly List<DisplayBase> m_graphIqPolarUplink;
        readonly List<DisplayBase> m_graphMagError;
        readonly List<DisplayBase> m_graphPhaseError;
        readonly List<DisplayBase> m_graphSymbolPowerDownlink;
        readonly List<DisplayBase> m_graphSymbolPowerUplink;
        readonly IBooleanParameter m_codeDomainComposite;
        readonly IIntParameter m_codeDomainCompositeSymbolRate;
        readonly IBooleanParameterArray m_continuousPeakSearch;
        /// <summary>
        /// One-based marker trace selector per marker. UpdateTraceOnGraph subtracts one to index
        /// the trace array. MarkerTrace_ValueChanged subtracts one from its previous value to get a
        /// MarkerTrace.
        /// </summary>
        readonly IIntParameterArray m_fakeMarkerTraceArray;
        readonly IBooleanParameter m_isAnyMarkerOn;
        /// <summary>
        /// Marker X in code or symbol units before graph scaling. Mobile code-domain traces hold
        /// half the graph X, and symbol-power traces are multiplied by chips per symbol when drawn.
        /// </summary>
        readonly IDoubleParameterArray m_markerAbsXArray;
        /// <summary>
        /// Symbol index of each marker on the IQ polar trace. It replaces the X position as the
        /// knob-controlled value when the marker sits on that trace.
        /// </summary>
        readonly IDoubleParameterArray m_markerInSymbol;
        readonly IBooleanParameterArray m_markerStateArray;
        readonly IEnumParameterArray m_markerTraceArray;
        readonly IEnumParameterArray m_markerTypeArray;
        readonly IDoubleParameterArray m_markerXArray;
        readonly IDoubleParameterArray m_markerXIndexArray;
        readonly IDoubleParameterArray m_markerYArray;
        readonly IEnumParameter m_measType;
        readonly IEnumParameter<RadioDevice> m_radioDevice;
        /// <summary>
        /// One-based reference marker number for each delta marker. Its value minus one indexes the
        /// reference marker's Y.
        /// </summary>
        readonly IIntParameterArray m_relativeToArray;
        readonly IIntParameter m_selectedMarker;
        readonly IIntParameter m_symbolRate;
        readonly SAListParameterArray<double> m_traceArray;

        /// <summary>
        /// Reusable buffer that UpdatePolarXY fills from trace slot 8. It holds interleaved X,Y
        /// pairs, one pair per symbol.
        /// </summary>
        double[] m_iqPolerTrace;
        /// <summary>
        /// Reusable buffer that GetChannelConfig fills from trace slot 3. It holds one symbol rate
        /// per code index.
        /// </summary>
        double[] m_symbolRateTrace;

        bool _disposed;

        #endregion
        #region Constructors

        public MarkerHandler(IDataDictionary dataContainer, CdpWcdmaViewContainer parentMeasView, CdpWcdmaMeasurement theMeas)
        {
            // Every parameter must exist in the dictionary before construction. The handlers below
            // index these arrays without null checks.
            m_data = dataContainer;
            m_cdpWcdmaViewContainer = parentMeasView;
            m_cdpWcdmaMeasurement = theMeas;
            
            m_markerXArray = m_data.SafeGet<IDoubleParameterArray>(NameStrings.MarkerXPosition);
            m_markerAbsXArray = m_data.SafeGet<IDoubleParameterArray>(NameStrings.MarkerAbsXPosition);
            m_markerXIndexArray = m_data.SafeGet<IDoubleParameterArray>(NameStrings.MarkerXIndex);
            m_markerYArray = m_data.SafeGet<IDoubleParameterArray>(NameStrings.MarkerYPosition);
            m_selectedMarker = m_data.SafeGet<IIntParameter>("SelectedMarker");
            m_markerTypeArray = m_data.SafeGet<IEnumParameterArray>(NameStrings.MarkerType);
            m_markerTraceArray = m_data.SafeGet<IEnumParameterArray>(NameStrings.MarkerTrace);
            m_fakeMarkerTraceArray = m_data.SafeGet<IIntParameterArray>(NameStrings.FakeMarkerTrace);
            m_relativeToArray = m_data.SafeGet<IIntParameterArray>(NameStrings.MarkerRefTrace);
            m_markerStateArray = m_data.SafeGet<IBooleanParameterArray>(NameStrings.MarkerState);
            m_continuousPeakSearch = m_data.SafeGet<IBooleanParameterArray>(NameStrings.ContinuousPeakSearch);
            m_isAnyMarkerOn = m_data.SafeGet<IBooleanParameter>(NameStrings.IsAnyMarkerOn);
            m_traceArray = m_data.SafeGet<SAListParameterArray<double>>(NameStrings.TraceArray);
            m_markerInSymbol = m_data.SafeGet<IDoubleParameterArray>(NameStrings.MarkerInSymbol);
            // Fetched through the indexer with a direct cast. IsBase and IsMobile read its value
            // on each call, so later device changes affect which graph lists are used.
            m_radioDevice = (IEnumParameter<RadioDevice>)m_data["Radio Device"];
            m_symbolRate = m_data.SafeGet<IIntParameter>(NameStrings.SymbolRate);
            m_measType = m_data.SafeGet<IEnumParameter>(NameStrings.MeasType);
            m_codeDomainComposite = m_data.SafeGet<IBooleanParameter>(DisplayNameStrings.CodeDomainComposite);
            m_codeDomainCompositeSymbolRate = m_data.SafeGet<IIntParameter>(DisplayNameStrings.CodeDomainCompositeSymbolRate);
            
            m_graphCdpDownlink = new List<DisplayBase>();
            m_graphCdeDownlink = new List<DisplayBase>();
            m_graphSymbolPowerDownlink = new List<DisplayBase>();
            m_graphIqPolarDownlink = new List<DisplayBase>();
            m_graphCdpUplink = new List<DisplayBase>();
            m_graphCdeUplink = new List<DisplayBase>();
            m_graphSymbolPowerUplink = new List<DisplayBase>();
            m_graphIqPolarUplink = new List<DisplayBase>();
            m_graphMagError = new List<DisplayBase>();
            m_graphPhaseError = new List<DisplayBase>();
            m_graphEvm = new List<DisplayBase>();

            // Parameter hooks go through the container's connection manager. DisconnectGraphs only
            // removes graph events and the refresh handlers.
            m_cdpWcdmaViewContainer.EventConnectionManager.Add(m_selectedMarker, SelectedMarker_ValueChanged);
            // Each handler is created once as a delegate and shared by all twelve marker
            // subscriptions in the loop below.
            EventHandler markerTypeValueChanged = MarkerType_ValueChanged;
            EventHandler markerTraceValueChanged = MarkerTrace_ValueChanged;
            EventHandler markerRefTraceValueChanged = MarkerRefTrace_ValueChanged;
            EventHandler markerAbsXArrayValueChanged = MarkerAbsXArray_ValueChanged;
            EventHandler markerStateArrayValueChanged = MarkerStateArray_ValueChanged;
            EventHandler markerInSymbol = MarkerInSymbol_ValueChanged;
            for (int i = 0; i < MARKER_NUM; i++)    // To avoid handling the FakeMarker.
            {
                m_cdpWcdmaViewContainer.EventConnectionManager.Add(m_markerTypeArray[i], markerTypeValueChanged);
                m_cdpWcdmaViewContainer.EventConnectionManager.Add(m_fakeMarkerTraceArray[i], markerTraceValueChanged);
                m_cdpWcdmaViewContainer.EventConnectionManager.Add(m_relativeToArray[i], markerRefTraceValueChanged);
                m_cdpWcdmaViewContainer.EventConnectionManager.Add(m_markerAbsXArray[i], markerAbsXArrayValueChanged);
                m_cdpWcdmaViewContainer.EventConnectionManager.Add(m_markerStateArray[i], markerStateArrayValueChanged);
                m_cdpWcdmaViewContainer.EventConnectionManager.Add(m_markerInSymbol[i], markerInSymbol);                
            }
            // Aligns the active function with the current selected marker once, before any graph
            // exists.
            SyncPanelsToDataObjects();
        }

        #endregion

        #region Initialization Functions

        /// <summary>
        /// Registers the graphs of one view in the per-trace lists, then wires their events. A
        /// graph must be in its list before its handlers fire, because the selection handlers read
        /// element 0 or 1. The IQ error and demod-bits views are handled the same for both devices.
        /// The remaining views branch on the device.
        /// </summary>
        internal void InitializeGraph(ViewSelect view)
        {
            EventHandler traceRefreshed = CodeDomainGraph_TraceRefreshed;
            EventHandler cdpDownlink = CdpGraphDownlink_SelectMarkerNumChanged;
            EventHandler cdeDownlink = CdeGraphDownlink_SelectMarkerNumChanged;
            EventHandler symbolPowerDownlink = SymbolPowerGraphDownlink_SelectMarkerNumChanged;
            EventHandler polarDownlink = IqPolarGraphDownlink_SelectMarkerNumChanged;
            EventHandler selectMarkerX = CodeDomain_SelectMarkerXChanged;
            switch(view)
            {
                // The magnitude, phase and EVM graphs are shared by both devices, so they have a
                // single list each.
                case ViewSelect.IqErrorMag:
                    m_graphMagError.Add(m_cdpWcdmaViewContainer.MagErrorVsSymbolGraph.IqErrorVsSymbolGraph);
                    m_graphPhaseError.Add(m_cdpWcdmaViewContainer.PhaseErrorVsSymbolGraph.IqErrorVsSymbolGraph);
                    m_graphEvm.Add(m_cdpWcdmaViewContainer.EvmVsSymbolGraph.IqErrorVsSymbolGraph);
                    SetRefNumber(m_cdpWcdmaViewContainer.MagErrorVsSymbolGraph.IqErrorVsSymbolGraph);
                    SetRefNumber(m_cdpWcdmaViewContainer.PhaseErrorVsSymbolGraph.IqErrorVsSymbolGraph);
                    SetRefNumber(m_cdpWcdmaViewContainer.EvmVsSymbolGraph.IqErrorVsSymbolGraph);
                    m_cdpWcdmaViewContainer.MagErrorVsSymbolGraph.IqErrorGraphHandler.TraceRefreshed += traceRefreshed;
                    m_cdpWcdmaViewContainer.PhaseErrorVsSymbolGraph.IqErrorGraphHandler.TraceRefreshed += traceRefreshed;
                    m_cdpWcdmaViewContainer.EvmVsSymbolGraph.IqErrorGraphHandler.TraceRefreshed += traceRefreshed;
                    HookMarkerNumChangedEvent(m_cdpWcdmaViewContainer.MagErrorVsSymbolGraph.IqErrorVsSymbolGraph, MagErrorGraph_SelectMarkerNumChanged);
                    HookMarkerNumChangedEvent(m_cdpWcdmaViewContainer.PhaseErrorVsSymbolGraph.IqErrorVsSymbolGraph, PhaseErrorGraph_SelectMarkerNumChanged);
                    HookMarkerNumChangedEvent(m_cdpWcdmaViewContainer.EvmVsSymbolGraph.IqErrorVsSymbolGraph, EvmGraph_SelectMarkerNumChanged);
                    HookMarkerXChangedEvent(m_cdpWcdmaViewContainer.MagErrorVsSymbolGraph.IqErrorVsSymbolGraph, selectMarkerX);
                    HookMarkerXChangedEvent(m_cdpWcdmaViewContainer.PhaseErrorVsSymbolGraph.IqErrorVsSymbolGraph, selectMarkerX);
                    HookMarkerXChangedEvent(m_cdpWcdmaViewContainer.EvmVsSymbolGraph.IqErrorVsSymbolGraph, selectMarkerX);
                    break;
                // The demod-bits symbol-power graph goes into both the downlink and uplink lists.
                // The shared selection handler then finds it whichever device is active.
                case ViewSelect.DemodBits:
                    m_graphSymbolPowerDownlink.Add(m_cdpWcdmaViewContainer.SymbolPowerGraphForDemodBitsLongView.SymbPowerGraph);
                    m_graphSymbolPowerUplink.Add(m_cdpWcdmaViewContainer.SymbolPowerGraphForDemodBitsLongView.SymbPowerGraph);
                    SetRefNumber(m_cdpWcdmaViewContainer.SymbolPowerGraphForDemodBitsLongView.SymbPowerGraph);
                    // This view refreshes through the container's general RefreshEvent, not a
                    // graph TraceRefreshed event.
                    m_cdpWcdmaViewContainer.RefreshEvent += traceRefreshed;
                    HookMarkerNumChangedEvent(m_cdpWcdmaViewContainer.SymbolPowerGraphForDemodBitsLongView.SymbPowerGraph, symbolPowerDownlink);
                    HookMarkerXChangedEvent(m_cdpWcdmaViewContainer.SymbolPowerGraphForDemodBitsLongView.SymbPowerGraph, selectMarkerX);
                    break;
            }
            if (IsBase())
            {
                switch(view)
                {
                    case ViewSelect.Cdp:
                        m_graphCdpDownlink.Add(m_cdpWcdmaViewContainer.CdpGraph.CodeDomainOvsfGraph);
                        SetRefNumber(m_cdpWcdmaViewContainer.CdpGraph.CodeDomainOvsfGraph);
                        m_cdpWcdmaViewContainer.CdpGraph.TraceRefreshed += traceRefreshed;
                        HookMarkerNumChangedEvent(m_cdpWcdmaViewContainer.CdpGraph.CodeDomainOvsfGraph, cdpDownlink);
                        HookMarkerXChangedEvent(m_cdpWcdmaViewContainer.CdpGraph.CodeDomainOvsfGraph, selectMarkerX);
                        break;
                    case ViewSelect.CdpCde:
                        m_graphCdpDownlink.Add(m_cdpWcdmaViewContainer.CdpGraphForCdpCdeViewDownlink.CodeDomainOvsfGraph);
                        m_graphCdeDownlink.Add(m_cdpWcdmaViewContainer.CdeGraph.CodeDomainOvsfGraph);
                        SetRefNumber(m_cdpWcdmaViewContainer.CdpGraphForCdpCdeViewDownlink.CodeDomainOvsfGraph);
                        SetRefNumber(m_cdpWcdmaViewContainer.CdeGraph.CodeDomainOvsfGraph);
                        m_cdpWcdmaViewContainer.CdpGraphForCdpCdeViewDownlink.TraceRefreshed += traceRefreshed;
                        m_cdpWcdmaViewContainer.CdeGraph.TraceRefreshed += traceRefreshed;
                        HookMarkerNumChangedEvent(m_cdpWcdmaViewContainer.CdpGraphForCdpCdeViewDownlink.CodeDomainOvsfGraph, cdpDownlink);
                        HookMarkerNumChangedEvent(m_cdpWcdmaViewContainer.CdeGraph.CodeDomainOvsfGraph, cdeDownlink);
                        HookMarkerXChangedEvent(m_cdpWcdmaViewContainer.CdpGraphForCdpCdeViewDownlink.CodeDomainOvsfGraph, selectMarkerX);
                        HookMarkerXChangedEvent(m_cdpWcdmaViewContainer.CdeGraph.CodeDomainOvsfGraph, selectMarkerX);
                        break;
                    case ViewSelect.IqErrorVector:
                        m_graphCdpDownlink.Add(m_cdpWcdmaViewContainer.CdpGraphForIqSymbolPolarViewDownlink.CodeDomainOvsfGraph);
                        m_graphSymbolPowerDownlink.Add(m_cdpWcdmaViewContainer.SymbolPowerGraph.SymbPowerGraph);
                        m_graphIqPolarDownlink.Add(m_cdpWcdmaViewContainer.IqPolarGraph.IqPolarGraph);
                        SetRefNumber(m_cdpWcdmaViewContainer.CdpGraphForIqSymbolPolarViewDownlink.CodeDomainOvsfGraph);
                        SetRefNumber(m_cdpWcdmaViewContainer.SymbolPowerGraph.SymbPowerGraph);
                        SetRefNumber(m_cdpWcdmaViewContainer.IqPolarGraph.IqPolarGraph);
                        m_cdpWcdmaViewContainer.CdpGraphForIqSymbolPolarViewDownlink.TraceRefreshed += traceRefreshed;
                        m_cdpWcdmaViewContainer.SymbolPowerGraph.TraceRefreshed += traceRefreshed;
                        m_cdpWcdmaViewContainer.IqPolarGraph.TraceRefreshed += traceRefreshed;
                        HookMarkerNumChangedEvent(m_cdpWcdmaViewContainer.CdpGraphForIqSymbolPolarViewDownlink.CodeDomainOvsfGraph, cdpDownlink);
                        HookMarkerNumChangedEvent(m_cdpWcdmaViewContainer.SymbolPowerGraph.SymbPowerGraph, symbolPowerDownlink);
                        HookMarkerNumChangedEvent(m_cdpWcdmaViewContainer.IqPolarGraph.IqPolarGraph, polarDownlink);
                        HookMarkerXChangedEvent(m_cdpWcdmaViewContainer.CdpGraphForIqSymbolPolarViewDownlink.CodeDomainOvsfGraph, selectMarkerX);
                        HookMarkerXChangedEvent(m_cdpWcdmaViewContainer.SymbolPowerGraph.SymbPowerGraph, selectMarkerX);
                        break;
                    case ViewSelect.CdpCdeIqErrorSymbolPower:
                        m_graphCdpDownlink.Add(m_cdpWcdmaViewContainer.CdpGraphDownlink.CodeDomainOvsfGraph);
                        m_graphSymbolPowerDownlink.Add(m_cdpWcdmaViewContainer.SymbolPowerGraphDownlink.SymbPowerGraph);
                        SetRefNumber(m_cdpWcdmaViewContainer.CdpGraphDownlink.CodeDomainOvsfGraph);
                        SetRefNumber(m_cdpWcdmaViewContainer.SymbolPowerGraphDownlink.SymbPowerGraph);
                        m_cdpWcdmaViewContainer.CdpGraphDownlink.TraceRefreshed += traceRefreshed;
                        m_cdpWcdmaViewContainer.SymbolPowerGraphDownlink.TraceRefreshed += traceRefreshed;
                        HookMarkerNumChangedEvent(m_cdpWcdmaViewContainer.CdpGraphDownlink.CodeDomainOvsfGraph, cdpDownlink);
                        HookMarkerNumChangedEvent(m_cdpWcdmaViewContainer.SymbolPowerGraphDownlink.SymbPowerGraph, symbolPowerDownlink);
                        HookMarkerXChangedEvent(m_cdpWcdmaViewContainer.CdpGraphDownlink.CodeDomainOvsfGraph, selectMarkerX);
                        HookMarkerXChangedEvent(m_cdpWcdmaViewContainer.SymbolPowerGraphDownlink.SymbPowerGraph, selectMarkerX);
                        break;
                }
            }
            else    //Mobile
            {
                switch(view)
                {
                    case ViewSelect.Cdp:
                        m_graphCdpUplink.Add(m_cdpWcdmaViewContainer.CdpGraphForCdpMetricViewUplink.CdpOvsfGraphIPhase);
                        m_graphCdpUplink.Add(m_cdpWcdmaViewContainer.CdpGraphForCdpMetricViewUplink.CdpOvsfGraphQPhase);
                        SetRefNumber(m_cdpWcdmaViewContainer.CdpGraphForCdpMetricViewUplink.CdpOvsfGraphIPhase);
                        SetRefNumber(m_cdpWcdmaViewContainer.CdpGraphForCdpMetricViewUplink.CdpOvsfGraphQPhase);
                        m_cdpWcdmaViewContainer.CdpGraphForCdpMetricViewUplink.TraceRefreshed += traceRefreshed;
                        HookMarkerNumChangedEvent(m_cdpWcdmaViewContainer.CdpGraphForCdpMetricViewUplink.CdpOvsfGraphIPhase, CdpGraphUplinkI_SelectMarkerNumChanged);
                        HookMarkerNumChangedEvent(m_cdpWcdmaViewContainer.CdpGraphForCdpMetricViewUplink.CdpOvsfGraphQPhase, CdpGraphUplinkQ_SelectMarkerNumChanged);
                        HookMarkerXChangedEvent(m_cdpWcdmaViewContainer.CdpGraphForCdpMetricViewUplink.CdpOvsfGraphIPhase, selectMarkerX);
                        HookMarkerXChangedEvent(m_cdpWcdmaViewContainer.CdpGraphForCdpMetricViewUplink.CdpOvsfGraphQPhase, selectMarkerX);
                        break;
                    case ViewSelect.CdpCde:
                        m_graphCdpUplink.Add(m_cdpWcdmaViewContainer.CdpGraphForCdpCdeViewUplink.CdpOvsfGraphIPhase);
                        m_graphCdpUplink.Add(m_cdpWcdmaViewContainer.CdpGraphForCdpCdeViewUplink.CdpOvsfGraphQPhase);
                        m_graphCdeUplink.Add(m_cdpWcdmaViewContainer.CdeGraphIqPhase.CdpOvsfGraphIPhase);
                        m_graphCdeUplink.Add(m_cdpWcdmaViewContainer.CdeGraphIqPhase.CdpOvsfGraphQPhase);
                        SetRefNumber(m_cdpWcdmaViewContainer.CdpGraphForCdpCdeViewUplink.CdpOvsfGraphIPhase);
                        SetRefNumber(m_cdpWcdmaViewContainer.CdpGraphForCdpCdeViewUplink.CdpOvsfGraphQPhase);
                        SetRefNumber(m_cdpWcdmaViewContainer.CdeGraphIqPhase.CdpOvsfGraphIPhase);
                        SetRefNumber(m_cdpWcdmaViewContainer.CdeGraphIqPhase.CdpOvsfGraphQPhase);
                        m_cdpWcdmaViewContainer.CdpGraphForCdpCdeViewUplink.TraceRefreshed += traceRefreshed;
                        m_cdpWcdmaViewContainer.CdeGraphIqPhase.TraceRefreshed += traceRefreshed;
                        HookMarkerNumChangedEvent(m_cdpWcdmaViewContainer.CdpGraphForCdpCdeViewUplink.CdpOvsfGraphIPhase, CdpGraphUplinkI_SelectMarkerNumChanged);
                        HookMarkerNumChangedEvent(m_cdpWcdmaViewContainer.CdpGraphForCdpCdeViewUplink.CdpOvsfGraphQPhase, CdpGraphUplinkQ_SelectMarkerNumChanged);
                        HookMarkerNumChangedEvent(m_cdpWcdmaViewContainer.CdeGraphIqPhase.CdpOvsfGraphIPhase, CdeGraphUplinkI_SelectMarkerNumChanged);
                        HookMarkerNumChangedEvent(m_cdpWcdmaViewContainer.CdeGraphIqPhase.CdpOvsfGraphQPhase, CdeGraphUplinkQ_SelectMarkerNumChanged);
                        HookMarkerXChangedEvent(m_cdpWcdmaViewContainer.CdpGraphForCdpCdeViewUplink.CdpOvsfGraphIPhase, selectMarkerX);
                        HookMarkerXChangedEvent(m_cdpWcdmaViewContainer.CdpGraphForCdpCdeViewUplink.CdpOvsfGraphQPhase, selectMarkerX);
                        HookMarkerXChangedEvent(m_cdpWcdmaViewContainer.CdeGraphIqPhase.CdpOvsfGraphIPhase, selectMarkerX);
                        HookMarkerXChangedEvent(m_cdpWcdmaViewContainer.CdeGraphIqPhase.CdpOvsfGraphQPhase, selectMarkerX);
                        break;
                    case ViewSelect.IqErrorVector:
                        m_graphCdpUplink.Add(m_cdpWcdmaViewContainer.CdpGraphForIqSymbolViewUplink.CdpOvsfGraphIPhase);
                        m_graphCdpUplink.Add(m_cdpWcdmaViewContainer.CdpGraphForIqSymbolViewUplink.CdpOvsfGraphQPhase);
                        m_graphSymbolPowerUplink.Add(m_cdpWcdmaViewContainer.SymbolPowerGraph.SymbPowerGraph);
                        m_graphIqPolarUplink.Add(m_cdpWcdmaViewContainer.IqPolarGraph.IqPolarGraph);
                        SetRefNumber(m_cdpWcdmaViewContainer.CdpGraphForIqSymbolViewUplink.CdpOvsfGraphIPhase);
                        SetRefNumber(m_cdpWcdmaViewContainer.CdpGraphForIqSymbolViewUplink.CdpOvsfGraphQPhase);
                        SetRefNumber(m_cdpWcdmaViewContainer.SymbolPowerGraph.SymbPowerGraph);
                        SetRefNumber(m_cdpWcdmaViewContainer.IqPolarGraph.IqPolarGraph);
                        m_cdpWcdmaViewContainer.CdpGraphForIqSymbolViewUplink.TraceRefreshed += traceRefreshed;
                        m_cdpWcdmaViewContainer.SymbolPowerGraph.TraceRefreshed += traceRefreshed;
                        m_cdpWcdmaViewContainer.IqPolarGraph.TraceRefreshed += traceRefreshed;
                        HookMarkerNumChangedEvent(m_cdpWcdmaViewContainer.CdpGraphForIqSymbolViewUplink.CdpOvsfGraphIPhase, CdpGraphUplinkI_SelectMarkerNumChanged);
                        HookMarkerNumChangedEvent(m_cdpWcdmaViewContainer.CdpGraphForIqSymbolViewUplink.CdpOvsfGraphQPhase, CdpGraphUplinkQ_SelectMarkerNumChanged);
                        // Mobile symbol-power and polar graphs reuse the downlink selection
                        // handlers. Those handlers read the list that matches the device.
                        HookMarkerNumChangedEvent(m_cdpWcdmaViewContainer.SymbolPowerGraph.SymbPowerGraph, symbolPowerDownlink);
                        HookMarkerNumChangedEvent(m_cdpWcdmaViewContainer.IqPolarGraph.IqPolarGraph, polarDownlink);
                        HookMarkerXChangedEvent(m_cdpWcdmaViewContainer.CdpGraphForIqSymbolViewUplink.CdpOvsfGraphIPhase, selectMarkerX);
                        HookMarkerXChangedEvent(m_cdpWcdmaViewContainer.CdpGraphForIqSymbolViewUplink.CdpOvsfGraphQPhase, selectMarkerX);
                        HookMarkerXChangedEvent(m_cdpWcdmaViewContainer.SymbolPowerGraph.SymbPowerGraph, selectMarkerX);
                        break;
                    case ViewSelect.CdpCdeIqErrorSymbolPower:
                        m_graphCdpUplink.Add(m_cdpWcdmaViewContainer.CdpGraphIqPhase.CdpOvsfGraphIPhase);
                        m_graphCdpUplink.Add(m_cdpWcdmaViewContainer.CdpGraphIqPhase.CdpOvsfGraphQPhase);
                        m_graphSymbolPowerUplink.Add(m_cdpWcdmaViewContainer.SymbolPowerGraphUplink.SymbPowerGraph);
                        SetRefNumber(m_cdpWcdmaViewContainer.CdpGraphIqPhase.CdpOvsfGraphIPhase);
                        SetRefNumber(m_cdpWcdmaViewContainer.CdpGraphIqPhase.CdpOvsfGraphQPhase);
                        SetRefNumber(m_cdpWcdmaViewContainer.SymbolPowerGraphUplink.SymbPowerGraph);
                        m_cdpWcdmaViewContainer.CdpGraphIqPhase.TraceRefreshed += traceRefreshed;
                        m_cdpWcdmaViewContainer.SymbolPowerGraphUplink.TraceRefreshed += traceRefreshed;
                        HookMarkerNumChangedEvent(m_cdpWcdmaViewContainer.CdpGraphIqPhase.CdpOvsfGraphIPhase, CdpGraphUplinkI_SelectMarkerNumChanged);
                        HookMarkerNumChangedEvent(m_cdpWcdmaViewContainer.CdpGraphIqPhase.CdpOvsfGraphQPhase, CdpGraphUplinkQ_SelectMarkerNumChanged);
                        HookMarkerNumChangedEvent(m_cdpWcdmaViewContainer.SymbolPowerGraphUplink.SymbPowerGraph, symbolPowerDownlink);
                        HookMarkerXChangedEvent(m_cdpWcdmaViewContainer.CdpGraphIqPhase.CdpOvsfGraphIPhase, selectMarkerX);
                        HookMarkerXChangedEvent(m_cdpWcdmaViewContainer.CdpGraphIqPhase.CdpOvsfGraphQPhase, selectMarkerX);
                        HookMarkerXChangedEvent(m_cdpWcdmaViewContainer.SymbolPowerGraphUplink.SymbPowerGraph, selectMarkerX);
                        break;
                }
            }
            //for Multitrace tracking
            foreach(var graph in m_graphCdpUplink)
            {
                // Uplink code-domain readouts are shown or hidden by this handler through
                // MarkerReadOut.Visible rather than by the graph itself. Only the I (even-index)
                // graph's readout is ever made visible.
                graph.MarkerReadOut.IsExternalVisibleControl = true;
            }
            foreach (var graph in m_graphCdeUplink)
            {
                graph.MarkerReadOut.IsExternalVisibleControl = true;
            } 
        }

        #endregion

        #region Public Functions

        /// <summary>
        /// Called when the Marker-H key is pressed.
        /// </summary>
        public void MarkerHKeyPressed()
        {
            // Opens the marker soft panel with fixed resource identifiers for its keys. The
            // trailing arguments select the marker-to-trace panel type and a flag.
            m_cdpWcdmaViewContainer.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(CdpMarkerPanelInfo),
                                                         new object[]
                                                           {
                                                                new int[] { 16679, 16655, 16655, 16655, 16675, 16662 },     // Marker 1 to 6
                                                                new int[] { 16680 },                                        // Marker Type
                                                                new int[] { 16691, 16691, 16691, 16691, 16691, 16691, 16691, 16691, 16691, 16691, 16691, 16691, 16691 },	// Marker Trace
                                                                new int[] { 16660, 16660, 16660, 16660, 16660, 16660, 16660, 16660, 16660, 16660, 16660, 16660, 16660 }, // Marker Ref Trace
                                                                typeof(MarkerTracePanelInfo), true,                                                         // Marker -> Trace point trailing parameters
                                                                16661 }));                                                                                  // Delta markers position
            // Points the active function at the selected marker's X, or at its in-symbol value on
            // the polar trace, whatever it pointed at before.
            UpdateActiveFunctionForMarkerHKey();

            // Returns as soon as any marker has a type other than Off. Only when all twelve are
            // Off does the key switch on the selected marker's state.
            foreach (IEnumParameter markerTypeParameter in m_markerTypeArray)
            {
                if ((MarkerDepInfos.MarkerType)markerTypeParameter.Value != MarkerDepInfos.MarkerType.Off)
                {
                    return;
                }
            }
            m_markerStateArray[m_selectedMarker.Value - 1].Value = true;
        }
        /// <summary>
        /// Called when the Peak Search key is pressed
        /// </summary>
        public void PeakSearchHKeyPressed()
        {
            // Local resource identifiers for the peak-search softkeys. They are passed in order to
            // the panel together with their click handlers; offLabel uses zero.
            const int nextPeakLower     	= 16663;
            const int nextPeakRight     	= 16664;
            const int nextPeakLeft        	= 16665;
            const int peakDelta     		= 16666;
            const int minSearch     		= 16667;
            const int offLabel     			= 0;
            const int pkToPkSearch     		= 16669;
            const int adjCarrierSearch  	= 16670;

            //Master the condition: when user hit Peak Search, the selected marker will search the peak value firstly.
            m_cdpWcdmaMeasurement.MarkerMax(m_selectedMarker.Value);
			// Handler order must match the panel's expected argument order. The null entry leaves
			// one softkey without a handler.
			m_cdpWcdmaViewContainer.PanelBase.SetContext(new SoftPanelActivationInfo(
														typeof(PeakSearchPanelInfo),
														nextPeakLower,
														nextPeakRight,
														nextPeakLeft,
														peakDelta,
														minSearch,
														offLabel,
														pkToPkSearch,
														adjCarrierSearch,
														new EventHandler(OnNextLower_Button),
														new EventHandler(OnNextRight_Button),
														new EventHandler(OnNextLeft_Button),
														new EventHandler(OnMarkerDelta_Button),
														null,
														new EventHandler(OnPkToPkSearch_Button),
														new EventHandler(OnMinSearch_Button),
														true));
        }

        /// <summary>
        /// Called when the Marker->H key is pressed.
        /// </summary>
        public void MarkerToHKeyPressed()
        {
            // The marker-to panel has a single action, which despreads at the selected marker.
            m_cdpWcdmaViewContainer.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(CdpMarkerToPanelInfo), new object[]
                                                 { 
                                                    new EventHandler(OnMarkerDespread_Button)
                                                 }));
        }

        /// <summary>
        /// Called when the Marker Function is pressed.
        /// </summary>
        internal void MarkerFunctionHKeyPressed()
        {
            // Shows the marker-function panel as a blank menu identified by the given resource
            // number.
            m_cdpWcdmaViewContainer.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), new object[]
                                                 {    Agilent.SA.Application.ResourceCatalog.SoftpanelResources.MarkerFunction,
                                                       16681       // Blank menu, no softkeys.
                                                 }));
        }

        #endregion


		#region Private Functions

		#region Events Functions

		#region Peak Search Marker events

		/// <summary>
		/// Each peak-search softkey forwards to the measurement with the one-based selected marker
		/// number. The measurement moves the marker, and the resulting parameter changes come back
		/// through the value-changed handlers.
		/// </summary>
		private void OnNextLower_Button(object sender, EventArgs e)
		{
			m_cdpWcdmaMeasurement.MarkerNextLower(m_selectedMarker.Value);
		}

		private void OnNextLeft_Button(object sender, EventArgs e)
		{
			m_cdpWcdmaMeasurement.MarkerNextLeft(m_selectedMarker.Value);
		}

		private void OnNextRight_Button(object sender, EventArgs e)
		{
			m_cdpWcdmaMeasurement.MarkerNextRight(m_selectedMarker.Value);
		}

		private void OnMarkerDelta_Button(object sender, EventArgs e)
		{
			// Switches the selected marker to delta. MarkerType_ValueChanged then updates the
			// graphs.
			m_markerTypeArray[m_selectedMarker.Value - 1].Value = MarkerDepInfos.MarkerType.Delta;
		}

		private void OnPkToPkSearch_Button(object sender, EventArgs e)
		{
			m_cdpWcdmaMeasurement.MarkerPkToPk(m_selectedMarker.Value);
		}

		private void OnMinSearch_Button(object sender, EventArgs e)
		{
			m_cdpWcdmaMeasurement.MarkerMin(m_selectedMarker.Value);
		}

		#endregion

		#region Marker To Events

		private void OnMarkerDespread_Button(object sender, EventArgs e)
		{
			m_cdpWcdmaMeasurement.MarkerDespread(m_selectedMarker.Value);
		}

		#endregion

		#region SetMarkerNumChanged, SetActiveFunction, and SetRefNumber Functions

		/// <summary>
		/// Graph selection handlers copy the graph's selected marker back into the shared
		/// parameter. That in turn triggers SelectedMarker_ValueChanged to sync the other graphs of
		/// the same trace.
		/// </summary>
		private void CdpGraphDownlink_SelectMarkerNumChanged(object sender, EventArgs e)
		{
			m_selectedMarker.Value = m_graphCdpDownlink[0].SelectedMarker;
		}

		private void CdeGraphDownlink_SelectMarkerNumChanged(object sender, EventArgs e)
		{
			m_selectedMarker.Value = m_graphCdeDownlink[0].SelectedMarker;
		}

		private void CdpGraphUplinkI_SelectMarkerNumChanged(object sender, EventArgs e)
		{
			m_selectedMarker.Value = m_graphCdpUplink[0].SelectedMarker;
		}

		private void CdpGraphUplinkQ_SelectMarkerNumChanged(object sender, EventArgs e)
		{
			// Reads the Q-phase graph at index 1, so the uplink CDP list must hold both phases for
			// this handler to work.
			m_selectedMarker.Value = m_graphCdpUplink[1].SelectedMarker;
		}

		private void CdeGraphUplinkI_SelectMarkerNumChanged(object sender, EventArgs e)
		{
			m_selectedMarker.Value = m_graphCdeUplink[0].SelectedMarker;
		}

		private void CdeGraphUplinkQ_SelectMarkerNumChanged(object sender, EventArgs e)
		{
			m_selectedMarker.Value = m_graphCdeUplink[1].SelectedMarker;
		}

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
			// Shared by downlink and mobile symbol-power graphs. It picks the list for the current
			// device and reads its first graph.
			m_selectedMarker.Value = (IsBase() ? m_graphSymbolPowerDownlink : m_graphSymbolPowerUplink)[0].SelectedMarker;
		}

		private void IqPolarGraphDownlink_SelectMarkerNumChanged(object sender, EventArgs e)
		{
			m_selectedMarker.Value = (IsBase() ? m_graphIqPolarDownlink : m_graphIqPolarUplink)[0].SelectedMarker;
		}

		/// <summary>
		/// Below is the deal with GMM of Code Domain, the purpose is to limit that engg. can only set the 'write'
		/// function for the X axis of Markers on Code Domain graphs. Those Code Domain include CDP, CDE, and SRE. 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CodeDomain_SelectMarkerXChanged(object sender, EventArgs e)
		{
			List<DisplayBase> graphArray = GetGraphSelected();
			SetSelectMarkerX(graphArray);
		}

		#endregion

		#region UpdateMarkerType and UpdateActiveFunction Functions

		/// <summary>
		/// Retargets the active function only when it already points at one of the marker X
		/// parameters, or at one of the in-symbol parameters on the polar trace. It moves to the
		/// selected marker's entry; any other selected object is left alone.
		/// </summary>
		private void UpdateActiveFunction()
		{
			if (m_cdpWcdmaViewContainer.ActiveFunction != null)
			{
                MarkerTrace trace = GetTraceSelected();

                // The polar trace tracks markers by symbol index, so its active function is the
                // in-symbol parameter, not X.
                if (trace != MarkerTrace.IQPolar)
                {
                    foreach (IParameter markerIndex in m_markerXArray)
                    {
                        if ((m_cdpWcdmaViewContainer.ActiveFunction.SelectedObject != null) && m_cdpWcdmaViewContainer.ActiveFunction.SelectedObject.Equals(markerIndex))
                        {
                            m_cdpWcdmaViewContainer.ActiveFunction.SelectedObject = m_markerXArray[m_selectedMarker.Value - 1];
                            return;
                        }
                    }
                }
                else
                {
                    foreach (IParameter markerIndex in m_markerInSymbol)
                    {
                        if ((m_cdpWcdmaViewContainer.ActiveFunction.SelectedObject != null) && m_cdpWcdmaViewContainer.ActiveFunction.SelectedObject.Equals(markerIndex))
                        {
                            m_cdpWcdmaViewContainer.ActiveFunction.SelectedObject = m_markerInSymbol[m_selectedMarker.Value - 1];
                            return;
                        }
                    }
                }
            }
        }

		private void UpdateActiveFunctionForMarkerHKey()
		{
			if (m_cdpWcdmaViewContainer.ActiveFunction != null)
			{
				MarkerTrace trace = GetTraceSelected();
				if (trace != MarkerTrace.IQPolar)
				{
					m_cdpWcdmaViewContainer.ActiveFunction.SelectedObject = m_markerXArray[m_selectedMarker.Value - 1];
				}
				else
				{
					m_cdpWcdmaViewContainer.ActiveFunction.SelectedObject = m_markerInSymbol[m_selectedMarker.Value - 1];
				}
			}
		}

		#endregion

		#region UpdateGraphForCodeDomain and GetXValueString Functions

		/// <summary>
		/// Draws one marker on one OVSF bar graph. It refreshes the bar values from the graph's
		/// current data, binds the marker to the bar trace and sets its mode and X. graphIndex is
		/// the graph's position in its list and matters only for mobile I/Q parity.
		/// </summary>
		private void UpdateGraphForCodeDomain(DisplayBase graph, int graphIndex, int markerIndex)
		{
			MarkerDepInfos.MarkerType markerType = (MarkerDepInfos.MarkerType)m_markerTypeArray[markerIndex].Value;
			MarkerMode mode = GetMarkerMode(markerType);
			if (IsBase())
			{
				((CodeDomainOvsfBarGraph)graph).BarGraphTrace.NormalColor = Color.GreenYellow;
				// Bars are replaced only when at least MIN_CODE_SPAN values are present. A null or
				// short data set keeps the previous bars.
				double[] barValues = graph.CData[0].DataAsSet;
				if ((barValues != null) && (barValues.Length >= MIN_CODE_SPAN))
				{
					((CodeDomainOvsfBarGraph)graph).BarGraphTrace.BarValues = barValues;
				}
				graph.IsCustomerMarker = true;
				graph.Markers[markerIndex].TraceData = ((CodeDomainOvsfBarGraph)graph).BarGraphTrace;
				graph.Markers[markerIndex].Mode = mode;
				// The X is truncated to an integer code and moved by half a bar so the marker sits
				// on the bar's centre. For example, 12.7 becomes 12.5.
				graph.Markers[markerIndex].X = (int)m_markerAbsXArray[markerIndex].Value + 0.5;
			}
			else
			{
				bool showIQMarkerGraphA = (graphIndex % 2 == 0);   // Here we assume the I Phase is A (index = 0) and Q Phase is B (index = 1)
				int markerXIndex = (int)m_markerXIndexArray[markerIndex].Value;
				bool showIQMarkerCor = (markerXIndex % 2 == 0);   // Here we assume the even Cor belongs to I Phase.

				((CodeDomainOvsfBarGraph)graph).BarGraphTrace.NormalColor = Color.GreenYellow;
				double[] barValues = graph.CData[0].DataAsSet;
				if ((barValues != null) && (barValues.Length >= MIN_CODE_SPAN))
				{
					((CodeDomainOvsfBarGraph)graph).BarGraphTrace.BarValues = barValues;
				}

				// The marker is drawn only on the graph whose phase matches the marker's code
				// parity. For example, X index 7 is odd, so the marker is Off on graph 0 (I) and
				// keeps its mode on graph 1 (Q).
				MarkerMode modeUL = showIQMarkerGraphA == showIQMarkerCor ? mode : MarkerMode.Off;
				graph.Markers[markerIndex].TraceData = ((CodeDomainOvsfBarGraph)graph).BarGraphTrace;
				graph.Markers[markerIndex].Mode = modeUL;
				// Unlike the base branch, X is not truncated here before the half-bar offset is
				// added.
				graph.Markers[markerIndex].X = m_markerAbsXArray[markerIndex].Value + 0.5;
			}
		}

		/// <summary>
		/// Builds the X part of a readout line. Normal code-domain markers show the channel
		/// configuration found from the code index. Delta code-domain markers show the raw index
		/// with a code suffix. Symbol traces append a symbol suffix. Anything else prints the
		/// number alone.
		/// </summary>
		private string GetXValueString(MarkerTrace trace, MarkerDepInfos.MarkerType markerType, double xIndex)
		{
			string xValueString;
			switch (trace)
			{
				case MarkerTrace.CDP:
				case MarkerTrace.CDE:
					int symbolRate, codeNumber;
					WcdmaEnums.DemodIqBranchType iqPhase;
					// The index is truncated to an integer before lookup. Out-of-range indices
					// yield the -999 sentinel values from GetChannelConfig.
					GetChannelConfig((int)xIndex, out symbolRate, out codeNumber, out iqPhase);
					if (markerType == MarkerDepInfos.MarkerType.Normal)
					{
						xValueString = DemodMeasUtil.WcdmaCommonUtil.GetChannelConfigString(symbolRate, codeNumber, iqPhase, IsBase());
					}
					else	// String for Differential Markers
					{
						xValueString = xIndex + " code";
					}
					break;
				case MarkerTrace.EvmSymbol:
				case MarkerTrace.MagErrSymbol:
				case MarkerTrace.PhaseErrSymbol:
				case MarkerTrace.IQPolar:
				case MarkerTrace.SymbolPwrI:
				case MarkerTrace.SymbolPwrQ:
					xValueString = xIndex + " symb";
					break;
				default:
					xValueString = xIndex.ToString();
					break;
			}
			return xValueString;
		}

		/// <summary>
		/// Picks the unit printed after the Y value. Absolute powers use dBm, deltas and relative
		/// code power use dB, error traces use percent or degrees, and polar or unknown traces get
		/// no unit.
		/// </summary>
		private string GetYUnitString(MarkerTrace trace, MarkerDepInfos.MarkerType markerType, MeasResultsType measType)
		{
			String displayString;
			switch (trace)
			{
				case MarkerTrace.CDP:
				case MarkerTrace.CDE:
					// Code-domain values are dBm only for the phase result type with a non-delta
					// marker. Any other combination is shown in dB.
					if (measType == MeasResultsType.phase && markerType != MarkerDepInfos.MarkerType.Delta)
					{
						displayString = "dBm";
					}
					else
					{
						displayString = "dB";
					}
					break;
				case MarkerTrace.EvmSymbol:
				case MarkerTrace.MagErrSymbol:
					displayString = "%";
					break;
				case MarkerTrace.PhaseErrSymbol:
					displayString = "°";
					break;
				case MarkerTrace.SymbolPwrI:
				case MarkerTrace.SymbolPwrQ:
					if (markerType != MarkerDepInfos.MarkerType.Delta)
					{
						displayString = "dBm";
					}
					else
					{
						displayString = "dB";
					}
					break;
				case MarkerTrace.IQPolar:
					displayString = "";
					break;
				default:
					displayString = "";
					break;
			}
			return displayString;
		}

		#endregion

		#region UpdateTraceOnGraph and UpdateTraceOnAllGraphs functions

		/// <summary>
		/// Update all graph on all views (dB VS dB and dBm VS dBm for Base; IPhase and QPhase for Mobile)
		/// considering only the selected marker.
		/// </summary>
		/// <param name="graphArray"></param>
		/// <param name="trace"></param>
		private void UpdateTraceOnGraph(List<DisplayBase> graphArray, MarkerTrace trace)
		{
			// Uses the selected marker for the readout. The specific index of 0 is ignored in this
			// case.
			UpdateTraceOnGraph(graphArray, trace, true, 0);
		}

		/// <summary>
		/// Update all graph on all views (dB VS dB and dBm VS dBm for Base; IPhase and QPhase for Mobile)
		/// considering all markers.
		/// </summary>
        /// <param name="graphArray"></param>
        /// <param name="trace"></param>
        /// <param name="isSelectedOnly"></param>
        /// <param name="specificIndex"></param>
		private void UpdateTraceOnGraph(List<DisplayBase> graphArray, MarkerTrace trace, bool isSelectedOnly, int specificIndex)
		{
			// Walks every graph in the list and, under the data lock, refreshes each of the twelve
			// markers that belongs to that graph's trace. It then rewrites the readout for one
			// marker, either the selected one or specificIndex (one-based), and invalidates the
			// graph. Because each call overwrites the readout text, the last call for a graph
			// decides what it shows.
			bool showUL = IsMobile();

			// Symbol-power graphs are drawn in chips, so symbol positions are scaled by chips per
			// symbol. If GetChipsPerSymbol returned 256, an absolute X of 10 would be drawn at
			// 2560. Other traces use a factor of 1.
			int chipsPerSymbol = (trace == MarkerTrace.SymbolPwrI || trace == MarkerTrace.SymbolPwrQ) ?
										DemodMeasUtil.WcdmaCommonUtil.GetChipsPerSymbol(m_symbolRate.Value) : 1;
			int len = graphArray.Count;
			for (int j = 0; j < len; j++)
			{
				// The lock is taken per graph and covers both the marker updates and the readout
				// text, so measurement data cannot change mid-update.
				lock (DataObject.SyncRoot)
				{
					graphArray[j].IsCustomerMarker = true;
					graphArray[j].MarkerReadOut.FirstLineText.UseExternalFormat = true;
					graphArray[j].MarkerReadOut.SecondLineText.UseExternalFormat = true;
					for (int i = 0; i < MARKER_NUM; i++)
					{
						MarkerTrace traceIter = (MarkerTrace)m_markerTraceArray[i].Value;
						MarkerDepInfos.MarkerType markerTypeSelected = (MarkerDepInfos.MarkerType)m_markerTypeArray[i].Value;
						// Mode is set from the marker type even for markers that are switched off.
						// A marker whose trace does not match this graph is left untouched.
						if (IsGraphForTrace(graphArray[j], traceIter)) // Turn off/ on the marker only for specific graph.
						{
							SetMarkerType(graphArray[j], j, markerTypeSelected, i, traceIter);
						}

						if (m_markerStateArray[i].Value && IsGraphForTrace(graphArray[j], traceIter))	// Update marker only when the marker belongs to the current graph.
						{
							if (trace != MarkerTrace.IQPolar)
							{
								// Continuous peak search re-runs a max search for the marker
								// (one-based i + 1) on every refresh before its position is drawn.
								if (m_continuousPeakSearch[i].Value)
								{
									m_cdpWcdmaMeasurement.MarkerMax(i + 1);	// MARKER_NUM + 1 in SEM measurement = CONT PK
								}

								// In micvcal, this part redraw the markers for count that maybe more or less
								// based on the response time from the Traces->DataValid. This part will process
								// automatically by the PXA.								
								if ((trace == MarkerTrace.CDP || trace == MarkerTrace.CDE) && showUL)
								{
									graphArray[j].Markers[i].X = m_markerAbsXArray[i].Value * chipsPerSymbol * 2;
								}
								else
								{
									graphArray[j].Markers[i].X = m_markerAbsXArray[i].Value * chipsPerSymbol;
								}

								if (!m_markerTypeArray[i].Value.Equals(MarkerDepInfos.MarkerType.Delta))	// Normal markers.
								{
									graphArray[j].Markers[i].Y = m_markerYArray[i].Value;
								}
								else		// Delta markers
								{
									// It is imporatant to check the existance of the reference marker Y, which makes parentY valid.
									int markerIndexRef = m_relativeToArray[i].Value - 1;
									// NaN marker for CAL won't be drawed, just update itself.
									// In micvcal, the status of graph objects is not synced till, for some  unknown yet reasons,
									// the count of markers goes inconsistent, then engineers has to restart the CAL with the New Measurements.
									if (double.IsNaN(m_markerYArray[i].Value) || double.IsNaN(m_markerYArray[markerIndexRef].Value))
									{
										graphArray[j].Markers[i].Update();
									}
									else if (m_traceArray[m_fakeMarkerTraceArray[i].Value - 1].Value.Length > (int)Math.Round(m_markerXIndexArray[i].Value))
									{
										// A delta marker's Y is read from the trace its fake trace
										// parameter points at (one-based), at the rounded X index.
										// It is only read when neither this marker nor its
										// reference marker has a NaN Y, and the index is inside the trace.
										graphArray[j].Markers[i].Y = m_traceArray[m_fakeMarkerTraceArray[i].Value - 1].Value[(int)Math.Round(m_markerXIndexArray[i].Value)];
									}
								}

								if (traceIter == MarkerTrace.CDP || traceIter == MarkerTrace.CDE)
								{
									// Code-domain markers are then redrawn through
									// UpdateGraphForCodeDomain. That call overrides the X set
									// above with the half-bar-centred position and applies the I/Q
									// parity rule on mobile.
									UpdateGraphForCodeDomain(graphArray[j], j, i);
								}
							}
							else
							{
								// The polar trace is positioned by symbol index, clamped to the
								// trace's points. With 100 points, 150 becomes 99 and -3 becomes
								// 0. Empty or null trace data leaves the marker where it was.
								int inSymbol = (int)m_markerInSymbol[i].Value;
								if (graphArray[j].Traces[0].RawData != null && graphArray[j].Traces[0].RawData.Length != 0)
								{
									int len1 = graphArray[j].Traces[0].RawData.Length;
									if (inSymbol < 0)
									{
										inSymbol = 0;
									}
									if (inSymbol >= len1)
									{
										inSymbol = len1 - 1;
									}

									graphArray[j].Markers[i].Y = graphArray[j].Traces[0].RawData[inSymbol].Y;
									graphArray[j].Markers[i].X = graphArray[j].Traces[0].RawData[inSymbol].X;
								}
							}
						}
					}
					// Update Readout (visible line of text at the right hand top corner of the graph).
					int markerIndex = isSelectedOnly ? m_selectedMarker.Value : specificIndex;
					MarkerDepInfos.MarkerType markerType = (MarkerDepInfos.MarkerType)m_markerTypeArray[markerIndex - 1].Value;
					double markerXValue;
					// Mobile code-domain readouts show the doubled X so the code index matches the
					// interleaved graph axis used by GetChannelConfig.
					if ((((MarkerTrace)m_markerTraceArray[markerIndex - 1].Value == MarkerTrace.CDP ||
						 (MarkerTrace)m_markerTraceArray[markerIndex - 1].Value == MarkerTrace.CDE)) && showUL)
					{
						markerXValue = m_markerXArray[markerIndex - 1].Value * 2;
					}
					else
					{
						markerXValue = m_markerXArray[markerIndex - 1].Value;
					}

					// Readout text is written only while that marker is on. Otherwise the previous
					// text stays.
					if (m_markerStateArray[markerIndex - 1].Value)	// Update readout only when the marker is visible, not only the knob work.
					{
						if (trace == MarkerTrace.IQPolar)
						{
							int pointNums = (graphArray[j].Traces[0].RawData != null) ? graphArray[j].Traces[0].RawData.Length : 0;
							graphArray[j].MarkerReadOut.ThirdLineText.UseExternalFormat = true;

							double polarInSymbol = m_markerInSymbol[markerIndex - 1].Value;
							graphArray[j].MarkerReadOut.FirstLineText.FormatedString = "Mkr" + markerIndex + " " + GetXValueString(trace, markerType, polarInSymbol);
							// Polar readouts show the marker's X and Y to two decimals only when
							// the symbol index is within the trace's point count. Otherwise both
							// lines show dashes.
							if (polarInSymbol >= 0.0 && polarInSymbol < pointNums)
							{
								double xValue = m_markerXArray[markerIndex - 1].Value;
								double yValue = m_markerYArray[markerIndex - 1].Value;
								graphArray[j].MarkerReadOut.SecondLineText.FormatedString = "X: " + xValue.ToString("F2");
								graphArray[j].MarkerReadOut.ThirdLineText.FormatedString = "Y: " + yValue.ToString("F2");
							}
							else
							{
								graphArray[j].MarkerReadOut.SecondLineText.FormatedString = "X: ---";
								graphArray[j].MarkerReadOut.ThirdLineText.FormatedString = "Y: ---";
							}
						}
						else
						{
							// On the mobile device only the I (even-index) code-domain graph has
							// its readout made visible here; the Q graph's visibility is
							// untouched.
							if (showUL)
							{
								if (trace == MarkerTrace.CDP || trace == MarkerTrace.CDE)
								{
									bool showIQMarkerGraphA = (j % 2 == 0);   // Here we assume the I Phase is A (index = 0) and Q Phase is B (index = 1)
									if (showIQMarkerGraphA)
									{
										graphArray[j].MarkerReadOut.Visible = true;		// readout for UL CDP and CDEare visible here.
									}
								}
							}
							// Any non-Normal type gets the delta prefix, for example "ΔMkr3 12
							// code" for a delta marker 3 on CDP at X 12.
							string readoutPrefix = (markerType == MarkerDepInfos.MarkerType.Normal) ? "Mkr" : "ΔMkr";
							graphArray[j].MarkerReadOut.FirstLineText.FormatedString = readoutPrefix + markerIndex + " " + GetXValueString(trace, markerType, markerXValue);
							graphArray[j].MarkerReadOut.SecondLineText.FormatedString =
								m_markerYArray[markerIndex - 1].Value.ToString("F2")
								+ GetYUnitString(trace, (MarkerDepInfos.MarkerType)m_markerTypeArray[markerIndex - 1].Value, (MeasResultsType)m_measType.Value);
						}
					}
				}
				// Redraw, since the draw range of the graph changed in Code Domain.
				graphArray[j].Invalidate(false);
			}
		}

		/// <summary>
		/// Runs one UpdateTraceOnGraph pass per switched-on marker, on that marker's trace graphs,
		/// with that marker as the readout. Graphs whose markers are all off are skipped.
		/// </summary>
		private void UpdateTraceOnAllGraphs()
		{
			for (int i = 0; i < MARKER_NUM; i++)
			{
				bool isMarkerOn = GetMarkerStateByIndex(i);
				if (isMarkerOn)
				{
					MarkerTrace trace = GetTraceByIndex(i);
					List<DisplayBase> graphArray = GetGraphByIndex(i);
					UpdateTraceOnGraph(graphArray, trace, false, i + 1);
				}
			}
		}

		#endregion
		#region UpdateMarkers()

		/// <summary>
		/// UpdateMarkers
		/// </summary>
		private void UpdateMarkers()
		{
			// Order matters. Polar X and Y are recomputed first so the passes that follow read
			// fresh values. Then all markers are refreshed. The final selected-marker pass runs
			// last, so each graph of the selected trace ends up showing the selected marker's
			// readout.
			UpdatePolarXYAll();
			UpdateTraceOnAllGraphs();
			MarkerTrace traceSelected = GetTraceSelected();
			List<DisplayBase> graphArray = GetGraphSelected();
			UpdateTraceOnGraph(graphArray, traceSelected);
		}	
		
		#endregion

        #region TraceRefreshed Functions
        /// <summary>
        /// Marker work is skipped entirely while no marker is on. Otherwise a full UpdateMarkers is
        /// queued onto the view container's UI thread rather than run on the refreshing thread.
        /// </summary>
        private void CodeDomainGraph_TraceRefreshed(Object sender, EventArgs e)
		{
			if (m_isAnyMarkerOn.Value)
			{
                ControlsHelper.SafeBeginInvoke(m_cdpWcdmaViewContainer, new MethodInvoker(UpdateMarkers));
			}
		}

		#endregion

		#region SyncPanelsToDataObjects
		private void SyncPanelsToDataObjects()
		{
			UpdateActiveFunction();
		}
		#endregion

		#region UpdateCodeDomain
        private void UpdateCodeDomain(List<DisplayBase> graphArray, int markerIndex)
        {
            if (!IsBase())
            {
                int len = graphArray.Count;
                for (int i = 0; i < len; i++)
                {
                    bool isMarkerOn = m_markerStateArray[markerIndex-1].Value;
                    if (isMarkerOn)
                    {
                        UpdateGraphForCodeDomain(graphArray[i], i, markerIndex-1);
                    }
                    bool showIQMarkerGraphA = (i % 2 == 0);   // Here we assume the I Phase is A (index = 0) and Q Phase is B (index = 1)
                    if (showIQMarkerGraphA)
                    {
                        graphArray[i].MarkerReadOut.Visible = isMarkerOn; //Marker Readout
                    }
                }
            }
        }
        #endregion

        #region all Parameter hooked Functions
        /// <summary>
        /// Every parameter handler marshals onto the container's UI thread. This handler pushes the
        /// new selected marker into the graphs of that marker's trace, refreshes uplink code-domain
        /// drawing, then retargets the active function.
        /// </summary>
        private void SelectedMarker_ValueChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(m_cdpWcdmaViewContainer, new MethodInvoker(() =>
			{
				List<DisplayBase> graphArray = GetGraphSelected();
				SetSelectedMarker(graphArray, m_selectedMarker.Value);
				MarkerTrace trace = GetTraceSelected();
				if (trace == MarkerTrace.CDP || trace == MarkerTrace.CDE)
				{
					UpdateCodeDomain(graphArray, m_selectedMarker.Value);
				}
				SyncPanelsToDataObjects();
			}));
		}
		
		/// <summary>
		/// The parameter key parses to the zero-based marker index. The graphs updated are those of
		/// the selected marker's trace. X is scaled as in SetAbsX. Normal markers then take their
		/// stored Y.
		/// </summary>
		private void MarkerAbsXArray_ValueChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(m_cdpWcdmaViewContainer, new MethodInvoker(() =>
			{
				IDoubleParameter markerAbsXArray = (IDoubleParameter)sender;
				int markerIndex = int.Parse(markerAbsXArray.Key);
				List<DisplayBase> graphArray = GetGraphSelected();
				SetAbsX(graphArray, markerAbsXArray.Value, markerIndex);

				if (!m_markerTypeArray[markerIndex].Value.Equals(MarkerDepInfos.MarkerType.Delta))	// Normal markers.
				{
					SetY(graphArray, m_markerYArray[markerIndex].Value, markerIndex);
				}
				else	// Delta markers
				{
					// It is imporatant to check the existance of the reference marker Y, which makes parentY valid.
					int markerIndexRef = m_relativeToArray[markerIndex].Value - 1;
					// NaN marker for CAL won't be drawed, just update itself.
					if (double.IsNaN(m_markerYArray[markerIndex].Value) || double.IsNaN(m_markerYArray[markerIndexRef].Value))
					{
						UpdateGraph(graphArray, markerIndex);
					}
					else	// XIndex are checked for changed SpecAn setting or out of bound in GetTracePointFromMarkerXAxisPosition
					{
						if (m_traceArray[m_fakeMarkerTraceArray[markerIndex].Value - 1].Value.Length > (int)Math.Round(m_markerXIndexArray[markerIndex].Value))
						{
							double traceData = m_traceArray[m_fakeMarkerTraceArray[markerIndex].Value - 1].Value[(int)Math.Round(m_markerXIndexArray[markerIndex].Value)];
							SetY(graphArray, traceData, markerIndex);
						}
					}
				}
			}));
		}
		
		private void MarkerStateArray_ValueChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(m_cdpWcdmaViewContainer, new MethodInvoker(() =>
			{
				SyncPanelsToDataObjects();
			}));
		}
		
		/// <summary>
		/// Maps the changed type to a graph mode on the graphs of that marker's own trace. Delta is
		/// ignored on the polar trace. Any type other than Normal, Delta or Off throws on the UI
		/// thread.
		/// </summary>
		private void MarkerType_ValueChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(m_cdpWcdmaViewContainer, new MethodInvoker(() =>
			{
				IEnumParameter markerType = (IEnumParameter)sender;
				int markerIndex = int.Parse(markerType.Key);
				List<DisplayBase> graphArray = GetGraphByIndex(markerIndex);
				MarkerTrace trace = GetTraceByIndex(markerIndex);
				if ((MarkerDepInfos.MarkerType)markerType.Value == MarkerDepInfos.MarkerType.Normal)
				{
					SetMarkerType(graphArray, MarkerMode.Normal, markerIndex);
				}
				else if ((MarkerDepInfos.MarkerType)markerType.Value == MarkerDepInfos.MarkerType.Delta)
				{
					if (trace != MarkerTrace.IQPolar)	// Delta marker is not supported by polar graph.
					{
						SetMarkerType(graphArray, MarkerMode.Delta, markerIndex);
					}
				}
				else if ((MarkerDepInfos.MarkerType)markerType.Value == MarkerDepInfos.MarkerType.Off)
				{
					SetMarkerType(graphArray, MarkerMode.Off, markerIndex);
				}
				else
				{
					throw new Exception("CDP MarkerHandler: Unsupported Marker Type is specified");
				}

				// On the polar trace a switched-on selected marker moves the active function to
				// this marker's in-symbol value and recomputes its polar X and Y.
				if (trace == MarkerTrace.IQPolar)
				{
					if (GetMarkerStateSelected())
					{
						m_cdpWcdmaViewContainer.ActiveFunction.SelectedObject = m_markerInSymbol[markerIndex];
						UpdatePolarXY(markerIndex);
					}
				}
				SyncPanelsToDataObjects();
			}));
		}

		// Mapping marker type to graph marker mode.
		private MarkerMode GetMarkerMode(MarkerDepInfos.MarkerType markerType)
		{
			// Unknown types fall through to Off, the same as an explicit Off.
			if (markerType == MarkerDepInfos.MarkerType.Off)
			{
				return MarkerMode.Off;
			}
			if (markerType == MarkerDepInfos.MarkerType.Normal)
			{
				return MarkerMode.Normal;
			}
			if (markerType == MarkerDepInfos.MarkerType.Delta)
			{
				return MarkerMode.Delta;
			}
			return MarkerMode.Off;
		}
		
        /// <summary>
        /// Returns the one-based number of the lowest marker that is on and assigned to the trace,
        /// or -1 when none is.
        /// </summary>
        private int GetFirstActiveMarkerIndexByTrace(MarkerTrace trace)
        {
            for (int markerIndex = 0; markerIndex < MARKER_NUM; markerIndex++)
            {
                if (((MarkerTrace)m_markerTraceArray[markerIndex].Value == trace) && m_markerStateArray[markerIndex].Value)
                {
                    return markerIndex + 1;
                }
            }
            return -1;
        }

        /// <summary>
        /// After a marker leaves a trace, selects the lowest remaining active marker on that
        /// trace's graphs and rewrites their readout for it. When no marker remains active there
        /// the graphs are left unchanged. The readout prefix here is always "Mkr", whatever the
        /// marker type.
        /// </summary>
        private void ResetSelectedMarker(MarkerTrace trace)
		{
			List<DisplayBase> graphArray = GetGraphByTrace(trace);
			int firstMarkerIndexActive = GetFirstActiveMarkerIndexByTrace(trace);
			if (firstMarkerIndexActive > 0)
			{
				int len = graphArray.Count;
				for (int i = 0; i < len; i++)
				{
					graphArray[i].SelectedMarker = firstMarkerIndexActive;

                    if (trace == MarkerTrace.CDP || trace == MarkerTrace.CDE)
                    {
                        UpdateGraphForCodeDomain(graphArray[i], i, firstMarkerIndexActive - 1);
                        if (!IsBase())
                        {
                            bool showIQMarkerGraphA = (i % 2 == 0);   // Here we assume the I Phase is A (index = 0) and Q Phase is B (index = 1)
                            if (showIQMarkerGraphA)
                            {
                                graphArray[i].MarkerReadOut.Visible = true;					
                            }
                        }
                    }

					// Refresh the markerinfo
					// could be wrong, since the marker firstMarkerIndexActive is now represent at the new trace.
					MarkerDepInfos.MarkerType markerType = (MarkerDepInfos.MarkerType)m_markerTypeArray[firstMarkerIndexActive - 1].Value;
					bool showUL = IsMobile();
					double markerXValue;
					// Mobile code-domain X is doubled for the readout, matching
					// UpdateTraceOnGraph.
					if ((((MarkerTrace)m_markerTraceArray[firstMarkerIndexActive - 1].Value == MarkerTrace.CDP ||
						 (MarkerTrace)m_markerTraceArray[firstMarkerIndexActive - 1].Value == MarkerTrace.CDE)) && showUL)
					{
						markerXValue = m_markerXArray[firstMarkerIndexActive - 1].Value * 2;
					}
					else
					{
						markerXValue = m_markerXArray[firstMarkerIndexActive - 1].Value;
					}
					graphArray[i].MarkerReadOut.FirstLineText.FormatedString = "Mkr" + firstMarkerIndexActive + " " + GetXValueString(trace, markerType, markerXValue);
					graphArray[i].MarkerReadOut.SecondLineText.FormatedString =
								m_markerYArray[firstMarkerIndexActive - 1].Value.ToString("F2")
								+ GetYUnitString(trace, (MarkerDepInfos.MarkerType)m_markerTypeArray[firstMarkerIndexActive - 1].Value, (MeasResultsType)m_measType.Value);
				}
			}
		}

        /// <summary>
        /// The sender is the one-based fake trace parameter. Its previous value minus one is the
        /// MarkerTrace it left. The old trace's graphs are handled first, because GetGraphByIndex
        /// already returns the new trace's graphs. The marker is turned off there and a new
        /// selection is made, then it is bound and shown on the new graphs.
        /// </summary>
        private void MarkerTrace_ValueChanged(Object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(m_cdpWcdmaViewContainer, new MethodInvoker(() =>
			{
				int markerIndex = m_fakeMarkerTraceArray.FindIndex(sender);
				IIntParameter markerTraceIter = (IIntParameter)sender;
				MarkerTrace traceOld = (MarkerTrace)(markerTraceIter.PreviousValue - 1);
				List<DisplayBase> graphArrayOld = GetGraphByTrace(traceOld);
				SetMarkerType(graphArrayOld, MarkerMode.Off, markerIndex, traceOld);
				ResetSelectedMarker(traceOld);

				List<DisplayBase> graphArray = GetGraphByIndex(markerIndex);
				// Passes the raw one-based trace value. SetTraces uses it only to choose between
				// trace slot 0 and slot 1.
				SetTraces(graphArray, markerTraceIter.Value, markerIndex);
				MarkerDepInfos.MarkerType markerType = (MarkerDepInfos.MarkerType)m_markerTypeArray[markerIndex].Value;
				MarkerMode mode = GetMarkerMode(markerType);
				SetMarkerType(graphArray, mode, markerIndex);
				SetSelectedMarker(graphArray, m_selectedMarker.Value);

				MarkerTrace traceCurrent = GetTraceSelected();
				if (traceCurrent == MarkerTrace.IQPolar)
				{
					if (GetMarkerStateSelected())
					{
						m_cdpWcdmaViewContainer.ActiveFunction.SelectedObject = m_markerInSymbol[markerIndex];
						UpdatePolarXY(markerIndex);
					}
				}
				else
				{
					// For non-polar traces the active function moves to this marker's X and its
					// absolute X is reset to zero.
					m_cdpWcdmaViewContainer.ActiveFunction.SelectedObject = m_markerXArray[markerIndex];
					UpdateXPos(markerIndex, 0);
				}
				SyncPanelsToDataObjects();
			}));
		}
		
		/// <summary>
		/// The reference number goes onto the graphs of the selected marker's trace, at the marker
		/// index parsed from the parameter key.
		/// </summary>
		private void MarkerRefTrace_ValueChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(m_cdpWcdmaViewContainer, new MethodInvoker(() =>
			{
				IIntParameter markerRefTrace = (IIntParameter)sender;
				int markerIndex = int.Parse(markerRefTrace.Key);
				List<DisplayBase> graphArray = GetGraphSelected();
				SetRefNumber(graphArray, markerRefTrace.Value, markerIndex);
				SyncPanelsToDataObjects();
			}));
		}
		
		/// <summary>
		/// For XValueString
		/// </summary>
		/// <param name="markerIndex"></param>
		/// <param name="xPos"></param>
		private void UpdateXPos(int markerIndex, double xPos)
		{
			bool showUL = IsMobile();
			if ((((MarkerTrace)m_markerTraceArray[markerIndex].Value == MarkerTrace.CDP ||
				 (MarkerTrace)m_markerTraceArray[markerIndex].Value == MarkerTrace.CDE)) && showUL)
			{
				m_markerAbsXArray[markerIndex].Value = xPos/2;
			}
			else
			{
				m_markerAbsXArray[markerIndex].Value = xPos;
			}
		}

		/// <summary>
		/// Refreshes polar X and Y for every marker assigned to the polar trace, whether on or off.
		/// </summary>
		private void UpdatePolarXYAll()
		{
			for (int i = 0; i < MARKER_NUM; i++)
			{
				MarkerTrace trace = (MarkerTrace)m_markerTraceArray[i].Value;
				if (trace == MarkerTrace.IQPolar)
				{
					UpdatePolarXY(i);
				}
			}
		}

		/// <summary>
		/// Trace slot 8 holds interleaved X,Y pairs. Symbol n uses elements 2n and 2n+1, so symbol
		/// 3 reads elements 6 and 7. With 200 values only symbols 0 to 99 are valid. Any other
		/// index stores NaN in both X and Y.
		/// </summary>
		private void UpdatePolarXY(int markerIndex)
		{
			DemodMeasUtil.WcdmaCommonUtil.CopyToArray(m_traceArray[8].Value, ref m_iqPolerTrace);
			int inSymbol = (int)m_markerInSymbol[markerIndex].Value;
			if (inSymbol >= 0 && inSymbol < m_iqPolerTrace.Length / 2)
			{
				m_markerXArray[markerIndex].Value = m_iqPolerTrace[2 * inSymbol];
				m_markerYArray[markerIndex].Value = m_iqPolerTrace[2 * inSymbol + 1];
			}
			else
			{
				m_markerXArray[markerIndex].Value = Double.NaN;
				m_markerYArray[markerIndex].Value = Double.NaN;
			}
		}

		/// <summary>
		/// A changed symbol index recomputes polar X and Y only when the marker is on the polar
		/// trace. Other traces ignore the value.
		/// </summary>
		private void MarkerInSymbol_ValueChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(m_cdpWcdmaViewContainer, new MethodInvoker(() =>
			{
				IDoubleParameter markerInSymbol = (IDoubleParameter)sender;
				int markerIndex = m_markerInSymbol.FindIndex(sender);
				MarkerTrace trace = (MarkerTrace)m_markerTraceArray[markerIndex].Value;
				if (trace == MarkerTrace.IQPolar)
				{
					UpdatePolarXY(markerIndex);
				}
			}));
		}

		#endregion

        #region IDisposable

        /// <summary>
        /// Follows the standard dispose pattern. Only the explicit Dispose path unhooks events, and
        /// repeated calls do nothing after the first.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    DisconnectGraphs();
                }
                _disposed = true;
            }
        }

        /// <summary>
        /// Removes the graph handlers from every list, whether or not InitializeGraph filled it.
        /// Removing a handler that was never added has no effect on a .NET event.
        /// </summary>
        private void DisconnectGraphs()
        {
            UnHookMarkerNumChangedEvent(m_graphCdpDownlink, CdpGraphDownlink_SelectMarkerNumChanged);
            UnHookMarkerNumChangedEvent(m_graphCdeDownlink, CdeGraphDownlink_SelectMarkerNumChanged);
            UnHookMarkerNumChangedEvent(m_graphSymbolPowerDownlink, SymbolPowerGraphDownlink_SelectMarkerNumChanged);
            UnHookMarkerNumChangedEvent(m_graphIqPolarDownlink, IqPolarGraphDownlink_SelectMarkerNumChanged);
            UnHookMarkerNumChangedEvent(m_graphCdpUplink, CdpGraphUplinkI_SelectMarkerNumChanged);
            UnHookMarkerNumChangedEvent(m_graphCdpUplink, CdpGraphUplinkQ_SelectMarkerNumChanged);
            UnHookMarkerNumChangedEvent(m_graphCdeUplink, CdeGraphUplinkI_SelectMarkerNumChanged);
            UnHookMarkerNumChangedEvent(m_graphCdeUplink, CdeGraphUplinkQ_SelectMarkerNumChanged);
            // Mobile symbol-power and polar graphs were hooked with the downlink handlers, so the
            // same handlers are removed from the uplink lists.
            UnHookMarkerNumChangedEvent(m_graphSymbolPowerUplink, SymbolPowerGraphDownlink_SelectMarkerNumChanged);
            UnHookMarkerNumChangedEvent(m_graphIqPolarUplink, IqPolarGraphDownlink_SelectMarkerNumChanged);
            UnHookMarkerNumChangedEvent(m_graphMagError, MagErrorGraph_SelectMarkerNumChanged);
            UnHookMarkerNumChangedEvent(m_graphPhaseError, PhaseErrorGraph_SelectMarkerNumChanged);
            UnHookMarkerNumChangedEvent(m_graphEvm, EvmGraph_SelectMarkerNumChanged);
            UnHookMarkerXChangedEvent(m_graphCdpDownlink, CodeDomain_SelectMarkerXChanged);
            UnHookMarkerXChangedEvent(m_graphCdeDownlink, CodeDomain_SelectMarkerXChanged);
            UnHookMarkerXChangedEvent(m_graphSymbolPowerDownlink, CodeDomain_SelectMarkerXChanged);
            UnHookMarkerXChangedEvent(m_graphCdpUplink, CodeDomain_SelectMarkerXChanged);
            UnHookMarkerXChangedEvent(m_graphCdeUplink, CodeDomain_SelectMarkerXChanged);
            UnHookMarkerXChangedEvent(m_graphSymbolPowerUplink, CodeDomain_SelectMarkerXChanged);
            UnHookMarkerXChangedEvent(m_graphMagError, CodeDomain_SelectMarkerXChanged);
            UnHookMarkerXChangedEvent(m_graphPhaseError, CodeDomain_SelectMarkerXChanged);
            UnHookMarkerXChangedEvent(m_graphEvm, CodeDomain_SelectMarkerXChanged);
            // Refresh handlers are removed from every graph the container exposes, skipping null
            // ones, plus its RefreshEvent.
            UnHookTraceRefreshEventToGraphs();
        }
        #endregion
		#endregion
		#endregion

		#region Additional functions cleaned for Micvcal: Generic function that is not directly related to real Algorithms

		#region SetMarkerNumChanged, SetActiveFunction, and SetRefNumber Functions

		#region Hook Markers
        private void HookMarkerNumChangedEvent(DisplayBase graph, EventHandler selectMarkerNumChanged)
		{
			graph.SelectMarkerNumChanged += selectMarkerNumChanged;
		}

        private void UnHookMarkerNumChangedEvent(List<DisplayBase> graphArray, EventHandler selectMarkerNumChanged)
		{
			int len = graphArray.Count;
			for (int i = 0; i < len; i++)
			{
				graphArray[i].SelectMarkerNumChanged -= selectMarkerNumChanged;
			}
		}
		#endregion

		#region Hook Markers X
        private void HookMarkerXChangedEvent(DisplayBase graph, EventHandler selectMarkerXChanged)
		{
			graph.SelectMarkerXChanged += selectMarkerXChanged;
		}

        private void UnHookMarkerXChangedEvent(List<DisplayBase> graphArray, EventHandler selectMarkerXChanged)
		{
			int len = graphArray.Count;
			for (int i = 0; i < len; i++)
			{
				graphArray[i].SelectMarkerXChanged -= selectMarkerXChanged;
			}
		}
		#endregion


		#region UnHook the Refresh Event from the graphs
		private void UnHookTraceRefreshEventToGraphs()
		{
			// A new delegate for the same method and target is equal to the one that was added, so
			// `-=` removes it.
			EventHandler traceRefreshed = CodeDomainGraph_TraceRefreshed;

			if (m_cdpWcdmaViewContainer.CdpGraph != null)
			{
				m_cdpWcdmaViewContainer.CdpGraph.TraceRefreshed -= traceRefreshed;
			}
			if (m_cdpWcdmaViewContainer.CdpGraphForCdpCdeViewDownlink != null)
			{
				m_cdpWcdmaViewContainer.CdpGraphForCdpCdeViewDownlink.TraceRefreshed -= traceRefreshed;
			}
			if (m_cdpWcdmaViewContainer.CdeGraph != null)
			{
				m_cdpWcdmaViewContainer.CdeGraph.TraceRefreshed -= traceRefreshed;
			}
			if (m_cdpWcdmaViewContainer.CdpGraphForIqSymbolPolarViewDownlink != null)
			{
				m_cdpWcdmaViewContainer.CdpGraphForIqSymbolPolarViewDownlink.TraceRefreshed -= traceRefreshed;
			}
			if (m_cdpWcdmaViewContainer.SymbolPowerGraph != null)
			{
				m_cdpWcdmaViewContainer.SymbolPowerGraph.TraceRefreshed -= traceRefreshed;
			}
			if (m_cdpWcdmaViewContainer.IqPolarGraph != null)
			{
				m_cdpWcdmaViewContainer.IqPolarGraph.TraceRefreshed -= traceRefreshed;
			}
			if (m_cdpWcdmaViewContainer.CdpGraphDownlink != null)
			{
				m_cdpWcdmaViewContainer.CdpGraphDownlink.TraceRefreshed -= traceRefreshed;
			}
			if (m_cdpWcdmaViewContainer.SymbolPowerGraphDownlink != null)
			{
				m_cdpWcdmaViewContainer.SymbolPowerGraphDownlink.TraceRefreshed -= traceRefreshed;
			}
			if (m_cdpWcdmaViewContainer.CdpGraphForCdpMetricViewUplink != null)
			{
				m_cdpWcdmaViewContainer.CdpGraphForCdpMetricViewUplink.TraceRefreshed -= traceRefreshed;
			}
			if (m_cdpWcdmaViewContainer.CdpGraphForCdpCdeViewUplink != null)
			{
				m_cdpWcdmaViewContainer.CdpGraphForCdpCdeViewUplink.TraceRefreshed -= traceRefreshed;
			}
			if (m_cdpWcdmaViewContainer.CdeGraphIqPhase != null)
			{
				m_cdpWcdmaViewContainer.CdeGraphIqPhase.TraceRefreshed -= traceRefreshed;
			}
			if (m_cdpWcdmaViewContainer.CdpGraphForIqSymbolViewUplink != null)
			{
				m_cdpWcdmaViewContainer.CdpGraphForIqSymbolViewUplink.TraceRefreshed -= traceRefreshed;
			}
			if (m_cdpWcdmaViewContainer.CdpGraphIqPhase != null)
			{
				m_cdpWcdmaViewContainer.CdpGraphIqPhase.TraceRefreshed -= traceRefreshed;
			}
			if (m_cdpWcdmaViewContainer.SymbolPowerGraphUplink != null)
			{
				m_cdpWcdmaViewContainer.SymbolPowerGraphUplink.TraceRefreshed -= traceRefreshed;
			}
			if (m_cdpWcdmaViewContainer.SymbolPowerGraphForDemodBitsLongView != null)
			{
				m_cdpWcdmaViewContainer.SymbolPowerGraphForDemodBitsLongView.TraceRefreshed -= traceRefreshed;
			}
			m_cdpWcdmaViewContainer.RefreshEvent -= traceRefreshed;
		}
		#endregion


		#region SetSelectedMarker, SetX, SetY, SetAbsWX, SetAbsWY, SetMarkerType
        /// <summary>
        /// Writes the same one-based selected marker into every graph in the list.
        /// </summary>
        private void SetSelectedMarker(List<DisplayBase> graphArray, int selectedMarker)
        {
            int len = graphArray.Count;
            for (int i = 0; i < len; i++)
            {
                graphArray[i].SelectedMarker = selectedMarker;
            }
        }

		/// <summary>
		/// Sets marker markerIndex (zero-based) to absX on every graph, scaled by chips per symbol
		/// for symbol-power traces. Mobile code-domain doubling is not applied here.
		/// </summary>
		private void SetAbsX(List<DisplayBase> graphArray, double absX, int markerIndex)
		{
			MarkerTrace markerTrace = GetTraceByIndex(markerIndex);
			int chipsPerSymbol = (markerTrace == MarkerTrace.SymbolPwrI || markerTrace == MarkerTrace.SymbolPwrQ) ?
									DemodMeasUtil.WcdmaCommonUtil.GetChipsPerSymbol(m_symbolRate.Value) : 1;
			int len = graphArray.Count;
			for (int i = 0; i < len; i++)
			{
				graphArray[i].Markers[markerIndex].X = absX * chipsPerSymbol;
			}
		}

		private void SetY(List<DisplayBase> graphArray, double y, int markerIndex)
		{
			int len = graphArray.Count;
			for (int i = 0; i < len; i++)
			{
				graphArray[i].Markers[markerIndex].Y = y;
			}
		}

        private void UpdateGraph(List<DisplayBase> graphArray, int markerIndex)
        {
            for (int i = 0; i < graphArray.Count; i++)
            {
                graphArray[i].Markers[markerIndex].Update();
            }
        }
		
		private void SetMarkerType(List<DisplayBase> graphArray, MarkerMode markerType, int markerIndex)
		{
			int len = graphArray.Count;
			for (int i = 0; i < len; i++)
			{
				graphArray[i].Markers[markerIndex].Mode = markerType;
				MarkerTrace trace = GetTraceSelected();
				if (trace == MarkerTrace.CDP || trace == MarkerTrace.CDE)
				{
					if (!IsBase())
					{
						if (markerType != MarkerMode.Off)
						{
							bool showIQMarkerGraphA = (i % 2 == 0);   // Here we assume the I Phase is A (index = 0) and Q Phase is B (index = 1)
							if (showIQMarkerGraphA)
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
        /// Same as the overload above, but the readout rule depends on the trace passed in.
        /// MarkerTrace_ValueChanged uses this to switch off a marker on the trace it has just left.
        /// </summary>
        private void SetMarkerType(List<DisplayBase> graphArray, MarkerMode markerType, int markerIndex, MarkerTrace theTrace)
        {
            int len = graphArray.Count;
            for (int i = 0; i < len; i++)
            {
                graphArray[i].Markers[markerIndex].Mode = markerType;
                if (theTrace == MarkerTrace.CDP || theTrace == MarkerTrace.CDE)
                {
                    if (!IsBase())
                    {
                        if (markerType != MarkerMode.Off)
                        {
                            bool showIQMarkerGraphA = (i % 2 == 0);   // Here we assume the I Phase is A (index = 0) and Q Phase is B (index = 1)
                            if (showIQMarkerGraphA)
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

        private void SetMarkerType(DisplayBase graph, int graphIndex, MarkerDepInfos.MarkerType theMarkerType, int markerIndex, MarkerTrace theTrace)
        {
            MarkerMode markerMode = GetMarkerMode(theMarkerType);
            graph.Markers[markerIndex].Mode = markerMode;
            if (theTrace == MarkerTrace.CDP || theTrace == MarkerTrace.CDE)
            {
                if (!IsBase())
                {
                    if (markerMode != MarkerMode.Off)
                    {
                        bool showIQMarkerGraphA = (graphIndex % 2 == 0);   // Here we assume the I Phase is A (index = 0) and Q Phase is B (index = 1)
                        if (showIQMarkerGraphA)
                        {
                            graph.MarkerReadOut.Visible = true;
                        }
                    }
                    else
                    {
                        graph.MarkerReadOut.Visible = false;
                    }
                }
            }
        }
		
        private void SetTraces(List<DisplayBase> graphArray, int index, int markerIndex)
        {
            // A value of 11 binds the marker to trace slot 1, and any other value to slot 0.
            // Graphs whose chosen trace has no valid points keep their previous binding.
            int index1 = (index == 11) ? 1 : 0; 

            int len = graphArray.Count;
            for (int j = 0; j < len; j++)
            {
                if (graphArray[j].Traces[index1].NumValidPoints != 0)
                {
                    graphArray[j].Markers[markerIndex].TraceData = graphArray[j].Traces[index1];
                }
            }
        }

		/// <summary>
		/// Binds every marker to the graph's first trace and chains reference numbers. Marker i+1
		/// refers to marker i+2 and the last marker wraps to 1, so marker 11 refers to 12 and
		/// marker 12 refers to 1.
		/// </summary>
		private void SetRefNumber(DisplayBase graph)
		{
			for (int i = 0; i < MARKER_NUM; i++)
			{
				graph.Markers[i].TraceData = graph.Traces[0];
				if (i != MARKER_NUM - 1)
				{
					graph.Markers[i].RefNumber = i + 2;
				}
				else
				{
					graph.Markers[i].RefNumber = 1;
				}
			}
		}
		
		private void SetRefNumber(List<DisplayBase> graphArray, int refNumber, int markerIndex)
		{
			int len = graphArray.Count;
			for (int i = 0; i < len; i++)
			{
				graphArray[i].Markers[markerIndex].RefNumber = refNumber;
			}
		}

		/// <summary>
		/// Copies the selected marker's graph X back into its absolute-X parameter, halving it on
		/// mobile code-domain traces. With several graphs each iteration overwrites the parameter,
		/// so the last graph in the list decides the stored value.
		/// </summary>
		private void SetSelectMarkerX(List<DisplayBase> graphArray)
		{
            int len = graphArray.Count;
            bool showUL = IsMobile();

            for (int j = 0; j < len; j++)
            {
                if ((((MarkerTrace)m_markerTraceArray[m_selectedMarker.Value - 1].Value == MarkerTrace.CDP ||
                     (MarkerTrace)m_markerTraceArray[m_selectedMarker.Value - 1].Value == MarkerTrace.CDE)) && showUL)
                {
                    m_markerAbsXArray[m_selectedMarker.Value - 1].Value = graphArray[j].Markers[m_selectedMarker.Value - 1].X / 2;
                }
                else
                {
                    m_markerAbsXArray[m_selectedMarker.Value - 1].Value = graphArray[j].Markers[m_selectedMarker.Value - 1].X;
                }
            }
		}
		#endregion


		#region IsBase, IsMobile, IsGraphForTrace, GetGraphByTrace
		private bool IsBase()
		{
			return (m_radioDevice.Value == RadioDevice.Base);
		}

		private bool IsMobile()
		{
			return (m_radioDevice.Value == RadioDevice.Mobile);
		}

		private bool IsGraphForTrace(DisplayBase graph, MarkerTrace trace)
		{
			if (
				((graph.Name == NameStrings.GraphCodeDomainPower) && (trace == MarkerTrace.CDP)) ||
				((graph.Name == NameStrings.GraphCodeDomainError) && (trace == MarkerTrace.CDE)) ||
				((graph.Name == NameStrings.GraphSymbolMagError) && (trace == MarkerTrace.MagErrSymbol)) ||
				((graph.Name == NameStrings.GraphSymbolPhaseError) && (trace == MarkerTrace.PhaseErrSymbol)) ||
				((graph.Name == NameStrings.GraphSymbolEvm) && (trace == MarkerTrace.EvmSymbol)) ||
				((graph.Name == NameStrings.GraphSymbolPower) && (trace == MarkerTrace.SymbolPwrI || trace == MarkerTrace.SymbolPwrQ)) ||
				((graph.Name == NameStrings.GraphIqPolar) && (trace == MarkerTrace.IQPolar))
				)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Maps a trace to its graph list for the current device. Error and EVM traces share lists
		/// across devices, and unknown traces fall back to the EVM list.
		/// </summary>
		private List<DisplayBase> GetGraphByTrace(MarkerTrace trace)
		{
			List<DisplayBase> graphArray;
			if (IsBase())
			{
				switch (trace)
				{
					case MarkerTrace.CDP:
						graphArray = m_graphCdpDownlink;
						break;
					case MarkerTrace.CDE:
						graphArray = m_graphCdeDownlink;
						break;
					case MarkerTrace.SymbolPwrI:
						graphArray = m_graphSymbolPowerDownlink;
						break;
					case MarkerTrace.SymbolPwrQ:
						graphArray = m_graphSymbolPowerDownlink;
						break;
					case MarkerTrace.EvmSymbol:
						graphArray = m_graphEvm;
						break;
					case MarkerTrace.PhaseErrSymbol:
						graphArray = m_graphPhaseError;
						break;
					case MarkerTrace.MagErrSymbol:
						graphArray = m_graphMagError;
						break;
					case MarkerTrace.IQPolar:
						graphArray = m_graphIqPolarDownlink;
						break;
					default:
						graphArray = m_graphEvm;
						break;
				}
			}
			else
			{
				switch (trace)
				{
					case MarkerTrace.CDP:
						graphArray = m_graphCdpUplink;
						break;
					case MarkerTrace.CDE:
						graphArray = m_graphCdeUplink;
						break;
					case MarkerTrace.SymbolPwrI:
						graphArray = m_graphSymbolPowerUplink;
						break;
					case MarkerTrace.SymbolPwrQ:
						graphArray = m_graphSymbolPowerUplink;
						break;
					case MarkerTrace.EvmSymbol:
						graphArray = m_graphEvm;
						break;
					case MarkerTrace.PhaseErrSymbol:
						graphArray = m_graphPhaseError;
						break;
					case MarkerTrace.MagErrSymbol:
						graphArray = m_graphMagError;
						break;
					case MarkerTrace.IQPolar:
						graphArray = m_graphIqPolarUplink;
						break;
					default:
						graphArray = m_graphEvm;
						break;
				}
			}
			return graphArray;
		}
		#endregion
		#endregion

		#region Encapsulate functions to retrieve marker info

		/// <summary>
		/// Reads the selected marker's trace. The selected marker is one-based, so a value of 0 or
		/// more than MARKER_NUM would be out of range.
		/// </summary>
		private MarkerTrace GetTraceSelected()
		{
			return (MarkerTrace)m_markerTraceArray[m_selectedMarker.Value - 1].Value;
		}

		private MarkerTrace GetTraceByIndex(int index)
		{
			return (MarkerTrace)m_markerTraceArray[index].Value;
		}

		private bool GetMarkerStateSelected()
		{
			return m_markerStateArray[m_selectedMarker.Value - 1].Value;
		}

		private bool GetMarkerStateByIndex(int index)
		{
			return m_markerStateArray[index].Value;
		}

		private List<DisplayBase> GetGraphSelected()
		{
			MarkerTrace trace = GetTraceSelected();
			return GetGraphByTrace(trace);
		}

		private List<DisplayBase> GetGraphByIndex(int index)
		{
			MarkerTrace trace = (MarkerTrace)m_markerTraceArray[index].Value;
			return GetGraphByTrace(trace);
		}
		#endregion

		#region GetChannelConfig for Reading out code marker info
		/// <summary>
		/// Converts an OVSF code index into a symbol rate, code number and I/Q branch for the
		/// readout. Indices outside the symbol-rate trace, or an empty trace, give -999 for both
		/// numbers and the Q branch.
		/// </summary>
		private void GetChannelConfig(int codeIndex, out int symbolRate, out int codeNumber, out WcdmaEnums.DemodIqBranchType iqPhase)
		{
			DemodMeasUtil.WcdmaCommonUtil.CopyToArray(m_traceArray[3].Value, ref m_symbolRateTrace);
			if (m_symbolRateTrace.Length == 0 || codeIndex > m_symbolRateTrace.Length - 1 || codeIndex < 0)
			{
				symbolRate = -999;
				codeNumber = -999;
				iqPhase = WcdmaEnums.DemodIqBranchType.QBranch;
				return;
			}
			// Check whether CDEC View is used
			if (m_codeDomainComposite.Value)
			{
				symbolRate = (int)m_symbolRateTrace[codeIndex];
			}
			else
			{
				symbolRate = m_codeDomainCompositeSymbolRate.Value;
			}
			// The readout of code number should adopt the symbol rate of the base station.
			// So to restore the code number, use symbol rate/7500(base symbol rate)
			if (IsBase())
			{
				codeNumber = DemodMeasUtil.WcdmaCommonUtil.GetCodeNumber(codeIndex, symbolRate, BASE_SYMBOL_RATE_WCDMA_DOWNLINK);
				iqPhase = WcdmaEnums.DemodIqBranchType.IQBranch;
			}
			else
			{
				codeNumber = DemodMeasUtil.WcdmaCommonUtil.GetCodeNumber(codeIndex / 2, symbolRate, BASE_SYMBOL_RATE_WCDMA_UPLINK);
				iqPhase = (codeIndex % 2 == 0) ? WcdmaEnums.DemodIqBranchType.IBranch : WcdmaEnums.DemodIqBranchType.QBranch;
			}
		}
		#endregion
		
		#endregion
	}
	#endregion
}
