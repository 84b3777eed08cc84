/*
 * Ties twelve markers, held as measurement parameters, to the graphs of whichever results view is
 * shown, and moves data both ways. Parameter change events push each marker's mode, trace,
 * position and reference onto the graphs, and graph events for marker selection and dragging write
 * back into the parameters. The constructor looks up the parameters and subscribes to their
 * changes and to the measurement's peak-search delegates. InitializeGraph must then run for each
 * results view to collect its graphs and hook their events, and Dispose undoes both. Peak searches
 * read the shared trace array and store a trace index per marker, and UpdateMarkers redraws every
 * active marker and rewrites the readouts. Code-domain traces with I/Q combined off hold two
 * entries per code, so their positions are doubled or halved each time they pass between parameter
 * and graph.
 */
namespace Agilent.SA.Measurements.Cdp1xEvdo
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Drawing;
    using Agilent.SA.AppCommon;
    using Agilent.SA.Application;
    using Agilent.SA.Application.Controls;
    using Agilent.SA.Application.ResourceCatalog;
    using Agilent.SA.Graph;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Measurements;
    using Agilent.SA.Measurements.DemodMeasUtil;
    using Agilent.SA.Measurements.MarkerDepInfos;
    using Agilent.SA.SystemInternal;
    using Agilent.SA.Utils;
    using Agilent.WMTHelperLTE;

    using Keysight.Ccl.Api.UI;
    using Keysight.SA.Data;
    using Xsa.Presentation.DrawEngineBase;
    using MarkerMode = Agilent.SA.Graph.MarkerMode;
    using MarkerTypeNum = Agilent.SA.Measurements.RhoCdma1xev.MarkerTypeNum;
    using SoftpanelResources = Agilent.SA.Application.ResourceCatalog.SoftpanelResources;

    /// <summary>
    /// Marker numbers are 1-based in m_selectedMarker, in the relative-to parameters and in the
    /// fake trace values, and 0-based in the parameter arrays and in each graph's Markers
    /// collection, which is why most lookups subtract one.
    /// </summary>
    public class MarkerHandler
    {
        /// <summary>
        /// The per-marker parameter arrays and each graph's Markers collection are indexed 0 to 11.
        /// The wrap-around in SetRefNumber and OnMarkerPkToPk turns marker 12 back into marker 1.
        /// </summary>
        public const int MARKER_NUM = 12;
        public const int ChipsPerSlot = 2048; // let the slot trace do high sampling per chip
        public const int NUM_OF_CODES_OVSF = 512;
        public const int NUM_OF_CODES_BPSK = 256;
        /// <summary>
        /// UpdateGraphForCodeDomain accepts a graph's data set as new bar values only when it has
        /// at least this many points; a shorter or null set leaves the existing bars in place.
        /// </summary>
        public const int MIN_CODE_SPAN = 16;
        public const int BASE_SYMBOL_RATE_WCDMA_DOWNLINK = 7500;
        public const int BASE_SYMBOL_RATE_WCDMA_UPLINK = 15000;
        public const int NUM_OF_DIVS_X = 10;
        public const int NUM_OF_DIVS_Y = 10;
        public const int TRACE_INDEX_ACTIVE_STATE = 2;

        #region Define Local Variables

        private IDataDictionary m_data;

        private Cdp1xEvdoViewContainer m_cdp1xEvdoViewContainer;
        private Cdp1xEvdoMeasurement m_cdp1xEvdoMeasurement;

        private List<DisplayBase> m_graphCdpIQCombinedOff;
        private List<DisplayBase> m_graphCdeIQCombinedOff;
        /// <summary>
        /// Single code domain bar graphs of views with I/Q combined on. Like the other member
        /// lists, these grow with each InitializeGraph call and are not cleared anywhere in this
        /// class.
        /// </summary>
        private List<DisplayBase> m_graphCdpIQCombinedOn;
        private List<DisplayBase> m_graphCdeIQCombinedOn;
        /// <summary>
        /// Slot power, chip power and IQ polar lists serve both I/Q combined states, so
        /// GetGraphByTrace returns the same list for these traces either way.
        /// </summary>
        private List<DisplayBase> m_graphChipPower;
        private List<DisplayBase> m_graphSlotPower;
        private List<DisplayBase> m_graphIqPolar;

        /// <summary>
        /// CreateImmediateEvents builds these delegates once and keeps them here, so
        /// UnInitializeEvents removes the same instances that InitializeEvents added to the
        /// measurement's events.
        /// </summary>
        private MarkerStateFactory.PeakSearchDelegate m_markerMaxEventHandler = null;
        private MarkerStateFactory.PeakSearchDelegate m_markerMinEventHandler = null;
        private MarkerStateFactory.PeakSearchDelegate m_markerNextLowerEventHandler = null;
        private MarkerStateFactory.PeakSearchDelegate m_markerNextHigherEventHandler = null;
        private MarkerStateFactory.PeakSearchDelegate m_markerNextLeftEventHandler = null;
        private MarkerStateFactory.PeakSearchDelegate m_markerNextRightEventHandler = null;
        private MarkerStateFactory.PeakSearchDelegate m_markerPkToPkEventHandler = null;
        private MarkerStateFactory.MarkerDespreadDelegate m_markerDespreadEventHandler = null;

        private IDoubleParameterArray m_markerXArray;
        /// <summary>
        /// Per-marker X as stored by the handler. UpdateTraceOnGraph doubles it for code-domain
        /// traces with I/Q combined off and multiplies it by ChipsPerSlot for slot power before
        /// placing it on a graph. SetSelectMarkerX and UpdateXPos halve graph X on the way back.
        /// </summary>
        private IDoubleParameterArray m_markerAbsXArray;
        /// <summary>
        /// Per-marker position in the trace array, written by JumpMarkerToPeak. Delta markers read
        /// their Y from the trace at this index rounded, and despread turns it into a channel
        /// configuration.
        /// </summary>
        private IDoubleParameterArray m_markerXIndexArray;
        private IDoubleParameterArray m_markerYArray;
        /// <summary>
        /// Selected marker number, 1-based. It is kept in step with each graph's SelectedMarker and
        /// can change from either side.
        /// </summary>
        private IIntParameter m_selectedMarker;
        private IEnumParameterArray m_markerTypeArray;
        private IEnumParameterArray m_markerTraceArray;
        /// <summary>
        /// Marker trace as a 1-based integer, one more than the MarkerTrace value. Its change
        /// events drive MarkerTrace_ValueChanged, and delta markers subtract one from it to index
        /// m_traceArray.
        /// </summary>
        private IIntParameterArray m_fakeMarkerTraceArray;
        /// <summary>
        /// 1-based number of the marker a delta marker refers to. If either marker's Y is NaN, the
        /// graph works out the delta itself.
        /// </summary>
        private IIntParameterArray m_relativeToArray;
        private IBooleanParameterArray m_markerStateArray;
        private IBooleanParameter m_markerCoupling;
        private IBooleanParameterArray m_continuousPeakSearch;
        /// <summary>
        /// Gate for CodeDomainGraph_TraceRefreshed: trace refreshes trigger no marker redraw while
        /// this is false.
        /// </summary>
        private IBooleanParameter m_isAnyMarkerOn;
        /// <summary>
        /// Result traces indexed by MarkerTrace value. Index 3 is read as one symbol rate per code,
        /// and index 4 is passed to the OVSF peak search as the active-state array.
        /// </summary>
        private SAListParameterArray<double> m_traceArray;
        private IListParameter m_traceSymbolWidth;
        /// <summary>
        /// Per-marker symbol number on the IQ polar trace. UpdatePolarXY turns it into the X and Y
        /// parameters, and the IQ polar graphs place markers from it.
        /// </summary>
        private IDoubleParameterArray m_markerInSymbol;
        private IIntParameter m_codeNumber;
        private IEnumParameter m_iqBranch;
        private IEnumParameter m_measType;
        /// <summary>
        /// Chooses between the combined and split code-domain graph lists, and decides whether
        /// code-domain positions are doubled or halved.
        /// </summary>
        private IBooleanParameter m_iqCombined;
        private IEnumParameter m_codeOrder;

        /// <summary>
        /// Scratch buffers that WcdmaCommonUtil.CopyToArray refills before each peak search,
        /// channel lookup or polar update.
        /// </summary>
        private double[] m_peakSearchTrace;
        private double[] m_symbolWidth;
        private double[] m_activeState;
        private double[] m_symbolRateTrace;
        private double[] m_iqPolerTrace;

        #endregion
        #region Constructors

        /// <summary>
        /// Creates the marker handler of the measurement view
        /// </summary>
        /// <param name="dataContainer">Reference to the measurement parameters</param>
        /// <param name="parentMeasView">Reference to Cdp1xEvdoViewContainer, with parameter change event handlers</param>
        /// <param name="theMeas">Measurement that raises the marker events</param>
        public MarkerHandler(IDataDictionary dataContainer, Cdp1xEvdoViewContainer parentMeasView, Cdp1xEvdoMeasurement theMeas)
        {
            // The graph lists stay empty until InitializeGraph runs, so before then the per-list
            // helpers loop over nothing.
            this.m_data = dataContainer;

            this.m_cdp1xEvdoViewContainer = parentMeasView;
            this.m_cdp1xEvdoMeasurement = theMeas;

            // Each parameter is fetched once and held. Every handler below reads and writes
            // through these same objects, so a change made in one handler raises the matching
            // ValueChanged handler here.
            m_markerXArray = m_data.SafeGet<IDoubleParameterArray>(NameStringMarker.MarkerXPosition);
            m_markerAbsXArray = m_data.SafeGet<IDoubleParameterArray>(NameStringMarker.MarkerAbsXPosition);
            m_markerXIndexArray = m_data.SafeGet<IDoubleParameterArray>(NameStringMarker.MarkerXIndex);
            m_markerYArray = m_data.SafeGet<IDoubleParameterArray>(NameStringMarker.MarkerYPosition);
            m_selectedMarker = m_data.SafeGet<IIntParameter>(NameStringMarker.SelectedMarker);
            m_markerTypeArray = m_data.SafeGet<IEnumParameterArray>(NameStringMarker.MarkerType);
            m_markerTraceArray = m_data.SafeGet<IEnumParameterArray>(NameStringMarker.MarkerTrace);
            m_fakeMarkerTraceArray = m_data.SafeGet<IIntParameterArray>(NameStringMarker.FakeMarkerTrace);
            m_relativeToArray = m_data.SafeGet<IIntParameterArray>(NameStringMarker.MarkerRefTrace);
            m_markerStateArray = m_data.SafeGet<IBooleanParameterArray>(NameStringMarker.MarkerState);
            m_markerCoupling = m_data.SafeGet<IBooleanParameter>(NameStringMarker.MarkerCoupling);
            m_continuousPeakSearch = m_data.SafeGet<IBooleanParameterArray>(NameStringMarker.ContinuousPeakSearch);
            m_isAnyMarkerOn = m_data.SafeGet<IBooleanParameter>(NameStringMarker.IsAnyMarkerOn);
            m_traceArray = m_data.SafeGet<SAListParameterArray<double>>(NameStringResults.TraceArray);
            m_traceSymbolWidth = m_data.SafeGet<IListParameter>(NameStringResults.TraceSymbolWidth);
            m_markerInSymbol = m_data.SafeGet<IDoubleParameterArray>(NameStringMarker.MarkerInSymbol);
            m_codeNumber = m_data.SafeGet<IIntParameter>("WalshCodeNum");
            m_iqBranch = m_data.SafeGet<IEnumParameter>("IQBranch");
            m_measType = m_data.SafeGet<IEnumParameter>("MeasType");
            m_iqCombined = m_data.SafeGet<IBooleanParameter>("IQCombined");
            m_codeOrder = m_data.SafeGet<IEnumParameter>("CodeOrder");

            this.m_graphCdpIQCombinedOff = new List<DisplayBase>();
            this.m_graphCdeIQCombinedOff = new List<DisplayBase>();
            this.m_graphCdpIQCombinedOn = new List<DisplayBase>();
            this.m_graphCdeIQCombinedOn = new List<DisplayBase>();
            this.m_graphChipPower = new List<DisplayBase>();
            this.m_graphSlotPower = new List<DisplayBase>();
            this.m_graphIqPolar = new List<DisplayBase>();

            // The selected marker is a single parameter and gets one subscription; the per-marker
            // arrays are subscribed element by element in the loop below.
            this.m_cdp1xEvdoViewContainer.EventConnectionManager.Add(m_selectedMarker, SelectedMarker_ValueChanged);

            // register events
            this.CreateImmediateEvents();
            // CreateImmediateEvents, just above, must run first because it fills the delegate
            // fields. Adding a null delegate to an event attaches nothing, so reversing the two
            // calls would leave the measurement's marker events unhandled.
            this.InitializeEvents();

            // Each of the twelve markers gets six subscriptions. Each handler works out which
            // marker changed from the sender, either by parsing its Key or by FindIndex.
            for (int i = 0; i < MARKER_NUM; i++)
            {
                this.m_cdp1xEvdoViewContainer.EventConnectionManager.Add(m_markerTypeArray[i], MarkerType_ValueChanged);
                this.m_cdp1xEvdoViewContainer.EventConnectionManager.Add(m_fakeMarkerTraceArray[i], MarkerTrace_ValueChanged);
                this.m_cdp1xEvdoViewContainer.EventConnectionManager.Add(m_relativeToArray[i], MarkerRefTrace_ValueChanged);
                this.m_cdp1xEvdoViewContainer.EventConnectionManager.Add(m_markerAbsXArray[i], MarkerAbsXArray_ValueChanged);
                this.m_cdp1xEvdoViewContainer.EventConnectionManager.Add(m_markerStateArray[i], MarkerStateArray_ValueChanged);
                this.m_cdp1xEvdoViewContainer.EventConnectionManager.Add(m_markerInSymbol[i], MarkerInSymbol_ValueChanged);
            }
            // Ends by pointing the active function at the selected marker's position parameter, or
            // at its symbol parameter for IQ polar.
            this.SoftPanelCreation();
        }
        #endregion
        #region Soft key panel creation

        private void SoftPanelCreation()
        {
            SyncPanelsToDataObjects();
        }
        #endregion

        /// <summary>
        /// Collects the graphs of the given results view and hooks their marker events
        /// </summary>
        internal void InitializeGraph(ResultsView rv)
        {
            // Picks graphs by the concrete view type. Combined-off code-domain views give I/Q
            // pairs, combined-on views give one bar graph each, and quad and channel-bits views
            // also add slot power, chip power or IQ polar graphs. The member lists feed the trace
            // lookups and Dispose, and the local lists decide which selection and drag handlers
            // each graph gets.
            List<DisplayBase> graphs = new List<DisplayBase>();
            List<DisplayBase> m_graphCdpIQCombined = new List<DisplayBase>();
            List<DisplayBase> m_graphCdeIQCombined = new List<DisplayBase>();
            List<DisplayBase> m_graphSlotPowerTemp = new List<DisplayBase>();
            List<DisplayBase> m_graphChipPowerTemp = new List<DisplayBase>();
            List<DisplayBase> m_graphIqPolarTemp = new List<DisplayBase>();
            List<DisplayBase> m_graphCdpIQCombinedNew = new List<DisplayBase>();
            List<DisplayBase> m_graphCdeIQCombinedNew = new List<DisplayBase>();

            // A view that matches none of these types adds no graphs, and the hooks below then run
            // on empty lists.
            if (rv is CdpAndMetricsViewCombinedOff)
            {
                m_graphCdpIQCombinedOff.Add(m_cdp1xEvdoViewContainer.CdpAndMetricsViewCombinedOff.CdpGraphIqPhase.CdpOvsfGraphIPhase);
                m_graphCdpIQCombinedOff.Add(m_cdp1xEvdoViewContainer.CdpAndMetricsViewCombinedOff.CdpGraphIqPhase.CdpOvsfGraphQPhase);
                graphs.AddRange(m_graphCdpIQCombinedOff);
                m_graphCdpIQCombined.AddRange(m_graphCdpIQCombinedOff);
            }
            else if (rv is CdpAndMetricsViewCombinedOn)
            {
                // A combined-on view gives one bar graph for the whole code domain, with no I/Q
                // split.
                this.m_graphCdpIQCombinedOn.Add(m_cdp1xEvdoViewContainer.CdpAndMetricsViewCombinedOn.CdpGraph.CodeDomainOvsfGraph);
                graphs.AddRange(m_graphCdpIQCombinedOn);
                m_graphCdpIQCombinedNew.AddRange(m_graphCdpIQCombinedOn);
            }
            else if (rv is CdpAndCdeIQCombinedOff)
            {
                m_graphCdpIQCombinedOff.Add(m_cdp1xEvdoViewContainer.CdpAndCdeIQCombinedOff.CdpGraphIqPhase.CdpOvsfGraphIPhase);
                m_graphCdpIQCombinedOff.Add(m_cdp1xEvdoViewContainer.CdpAndCdeIQCombinedOff.CdpGraphIqPhase.CdpOvsfGraphQPhase);

                m_graphCdeIQCombinedOff.Add(m_cdp1xEvdoViewContainer.CdpAndCdeIQCombinedOff.CdeGraphIqPhase.CdpOvsfGraphIPhase);
                m_graphCdeIQCombinedOff.Add(m_cdp1xEvdoViewContainer.CdpAndCdeIQCombinedOff.CdeGraphIqPhase.CdpOvsfGraphQPhase);

                graphs.AddRange(m_graphCdpIQCombinedOff);
                graphs.AddRange(m_graphCdeIQCombinedOff);

                m_graphCdpIQCombined.AddRange(m_graphCdpIQCombinedOff);
                m_graphCdeIQCombined.AddRange(m_graphCdeIQCombinedOff);
            }
            else if (rv is CdpAndCdeIQCombinedOn)
            {
                this.m_graphCdpIQCombinedOn.Add(m_cdp1xEvdoViewContainer.CdpAndCdeIQCombinedOn.CdpGraph.CodeDomainOvsfGraph);
                this.m_graphCdeIQCombinedOn.Add(m_cdp1xEvdoViewContainer.CdpAndCdeIQCombinedOn.CdeGraph.CodeDomainOvsfGraph);

                graphs.AddRange(m_graphCdpIQCombinedOn);
                graphs.AddRange(m_graphCdeIQCombinedOn);


                m_graphCdpIQCombinedNew.AddRange(m_graphCdpIQCombinedOn);
                m_graphCdeIQCombinedNew.AddRange(m_graphCdeIQCombinedOn);
            }
            else if (rv is QuadViewIQCombineOff)
            {
                m_graphCdpIQCombinedOff.Add(m_cdp1xEvdoViewContainer.QuadViewIQCombineOff.CdpGraphIqPhase.CdpOvsfGraphIPhase);
                m_graphCdpIQCombinedOff.Add(m_cdp1xEvdoViewContainer.QuadViewIQCombineOff.CdpGraphIqPhase.CdpOvsfGraphQPhase);
                graphs.AddRange(m_graphCdpIQCombinedOff);
                m_graphCdpIQCombined.AddRange(m_graphCdpIQCombinedOff);

                // Quad views add slot power, chip power and IQ polar graphs to the shared lists as
                // well as the code domain plots.
                this.m_graphSlotPower.Add(m_cdp1xEvdoViewContainer.QuadViewIQCombineOff.SlotPowerGraph.SlotPower);
                graphs.AddRange(m_graphSlotPower);
                m_graphSlotPowerTemp.AddRange(m_graphSlotPower);

                this.m_graphChipPower.Add(m_cdp1xEvdoViewContainer.QuadViewIQCombineOff.ChipPowerGraph.ChipPower);
                graphs.AddRange(m_graphChipPower);
                m_graphChipPowerTemp.AddRange(m_graphChipPower);

                this.m_graphIqPolar.Add(m_cdp1xEvdoViewContainer.QuadViewIQCombineOff.IqSymbolPolarVectorGraph.IqPolarGraph);
                graphs.AddRange(m_graphIqPolar);
                m_graphIqPolarTemp.AddRange(m_graphIqPolar);
            }
            else if (rv is QuadViewIQCombineOn)
            {
                this.m_graphSlotPower.Add(m_cdp1xEvdoViewContainer.QuadViewIQCombineOn.SlotPowerGraph.SlotPower);
                graphs.AddRange(m_graphSlotPower);
                m_graphSlotPowerTemp.AddRange(m_graphSlotPower);

                this.m_graphChipPower.Add(m_cdp1xEvdoViewContainer.QuadViewIQCombineOn.ChipPowerGraph.ChipPower);
                graphs.AddRange(m_graphChipPower);
                m_graphChipPowerTemp.AddRange(m_graphChipPower);

                this.m_graphIqPolar.Add(m_cdp1xEvdoViewContainer.QuadViewIQCombineOn.IqSymbolPolarVectorGraph.IqPolarGraph);
                graphs.AddRange(m_graphIqPolar);
                m_graphIqPolarTemp.AddRange(m_graphIqPolar);

                this.m_graphCdpIQCombinedOn.Add(m_cdp1xEvdoViewContainer.QuadViewIQCombineOn.CodeDomainBarGraph.CodeDomainOvsfGraph);
                graphs.AddRange(m_graphCdpIQCombinedOn);
                m_graphCdpIQCombinedNew.AddRange(m_graphCdpIQCombinedOn);
            }
            else if (rv is ChanBitsCombinedOff)
            {
                m_graphCdpIQCombinedOff.Add(m_cdp1xEvdoViewContainer.ChanBitsCombinedOff.CdpGraphIqPhase.CdpOvsfGraphIPhase);
                m_graphCdpIQCombinedOff.Add(m_cdp1xEvdoViewContainer.ChanBitsCombinedOff.CdpGraphIqPhase.CdpOvsfGraphQPhase);
                graphs.AddRange(m_graphCdpIQCombinedOff);
                m_graphCdpIQCombined.AddRange(m_graphCdpIQCombinedOff);

                m_graphSlotPower.Add(m_cdp1xEvdoViewContainer.ChanBitsCombinedOff.SlotPowerGraph.SlotPower);
                graphs.AddRange(m_graphSlotPower);
                m_graphSlotPowerTemp.AddRange(m_graphSlotPower);
            }
            else if (rv is ChanBitsCombinedOn)
            {
                m_graphSlotPower.Add(m_cdp1xEvdoViewContainer.ChanBitsCombinedOn.SlotPowerGraph.SlotPower);
                graphs.AddRange(m_graphSlotPower);
                m_graphSlotPowerTemp.AddRange(m_graphSlotPower);

                m_graphCdpIQCombinedOn.Add(m_cdp1xEvdoViewContainer.ChanBitsCombinedOn.CodeDomainBarGraph.CodeDomainOvsfGraph);
                graphs.AddRange(m_graphCdpIQCombinedOn);
                m_graphCdpIQCombinedNew.AddRange(m_graphCdpIQCombinedOn);
            }
            // Binds every marker of every collected graph to the graph's first trace and sets the
            // default delta reference chain before any handler runs.
            SetRefNumber(graphs);

            this.HookMarkerNumChangedEvent(m_graphCdpIQCombined, CdpGraphIQCombinedOff_SelectMarkerNumChanged);
            this.HookMarkerNumChangedEvent(m_graphCdeIQCombined, CdeGraphIQCombinedOff_SelectMarkerNumChanged);
            this.HookMarkerNumChangedEvent(m_graphSlotPowerTemp, SlotPowerGraph_SelectMarkerNumChanged);
            this.HookMarkerNumChangedEvent(m_graphChipPowerTemp, ChipPowerGraph_SelectMarkerNumChanged);
            this.HookMarkerNumChangedEvent(m_graphIqPolarTemp, ChipPowerGraph_SelectMarkerNumChanged);
            this.HookMarkerNumChangedEvent(m_graphCdpIQCombinedNew, CdpGraphIQCombinedOff_SelectMarkerNumChanged);
            this.HookMarkerNumChangedEvent(m_graphCdeIQCombinedNew, CdeGraphIQCombinedOff_SelectMarkerNumChanged);

            // The IQ polar graphs get no X-changed hook, because their markers are placed from the
            // symbol number rather than from a dragged X.
            this.HookMarkerXChangedEvent(m_graphCdpIQCombined, CodeDomain_SelectMarkerXChanged);
            this.HookMarkerXChangedEvent(m_graphCdeIQCombined, CodeDomain_SelectMarkerXChanged);
            this.HookMarkerXChangedEvent(m_graphChipPowerTemp, CodeDomain_SelectMarkerXChanged);
            this.HookMarkerXChangedEvent(m_graphSlotPowerTemp, CodeDomain_SelectMarkerXChanged);
            this.HookMarkerXChangedEvent(m_graphCdpIQCombinedNew, CodeDomain_SelectMarkerXChanged);
            this.HookMarkerXChangedEvent(m_graphCdeIQCombinedNew, CodeDomain_SelectMarkerXChanged);

            this.HookTraceRefreshEventToGraphs(rv);

            //Initialize MarkerReadOut visibility
            for (int i = 0; i < m_graphCdpIQCombined.Count; i++)
                m_graphCdpIQCombined[i].MarkerReadOut.IsExternalVisibleControl = true;
            // Like the CDP loop just above, this hands control of readout visibility on the
            // combined-off CDE plots to this class. SetMarkerType and UpdateCodeDomain then show
            // the readout only on the even (I) plot of each pair.
            for (int i = 0; i < m_graphCdeIQCombined.Count; i++)
                m_graphCdeIQCombined[i].MarkerReadOut.IsExternalVisibleControl = true;

            //Initialize Marker Mode
            for (int i = 0; i < MARKER_NUM; i++)
            {
                // Starts every marker Off on the combined-off CDP plots. In combined-on views that
                // local list is empty, so this loop changes nothing there.
                SetMarkerType(m_graphCdpIQCombined, MarkerMode.Off, i);
            }
        }

        /// <summary>
        /// Removes subscriptions in three groups: first the measurement delegates and per-marker
        /// parameter connections, then the graph events on the member lists, then the trace refresh
        /// hooks.
        /// </summary>
        public void Dispose()
        {
            UnInitializeEvents();
            this.UnHookMarkerNumChangedEvent(m_graphCdpIQCombinedOff, CdpGraphIQCombinedOff_SelectMarkerNumChanged);
            this.UnHookMarkerNumChangedEvent(m_graphCdeIQCombinedOff, CdeGraphIQCombinedOff_SelectMarkerNumChanged);
            this.UnHookMarkerNumChangedEvent(m_graphSlotPower, SlotPowerGraph_SelectMarkerNumChanged);
            this.UnHookMarkerNumChangedEvent(m_graphChipPower, ChipPowerGraph_SelectMarkerNumChanged);
            this.UnHookMarkerNumChangedEvent(m_graphIqPolar, ChipPowerGraph_SelectMarkerNumChanged);
            this.UnHookMarkerNumChangedEvent(m_graphCdpIQCombinedOn, CdpGraphIQCombinedOff_SelectMarkerNumChanged);
            this.UnHookMarkerNumChangedEvent(m_graphCdeIQCombinedOn, CdeGraphIQCombinedOff_SelectMarkerNumChanged);

            this.UnHookMarkerXChangedEvent(m_graphCdpIQCombinedOff, CodeDomain_SelectMarkerXChanged);
            this.UnHookMarkerXChangedEvent(m_graphCdeIQCombinedOff, CodeDomain_SelectMarkerXChanged);
            this.UnHookMarkerXChangedEvent(m_graphChipPower, CodeDomain_SelectMarkerXChanged);
            this.UnHookMarkerXChangedEvent(m_graphSlotPower, CodeDomain_SelectMarkerXChanged);
            this.UnHookMarkerXChangedEvent(m_graphCdpIQCombinedOn, CodeDomain_SelectMarkerXChanged);
            this.UnHookMarkerXChangedEvent(m_graphCdeIQCombinedOn, CodeDomain_SelectMarkerXChanged);

            this.UnHookTraceRefreshEventToGraphs();
        }

        #region Helper Functions

        /// <summary>
        /// Marker j (0-based) refers to the next marker by its 1-based number: j = 0 gets 2, j = 10
        /// gets 12, and the last marker, j = 11, wraps to 1. OnMarkerPkToPk uses the same pairing.
        /// </summary>
        private void SetRefNumber(List<DisplayBase> graphArray)
        {
            int count = graphArray.Count;

            for (int i = 0; i < count; i++)
            {
                for (int j = 0; j < MARKER_NUM; j++)
                {
                    graphArray[i].Markers[j].TraceData = graphArray[i].Traces[0];
                    // The last marker is the only one whose following number would be 13, so it is
                    // pointed back to marker 1.
                    if (j != MARKER_NUM - 1)
                    {
                        graphArray[i].Markers[j].RefNumber = j + 2;
                    }
                    else
                    {
                        graphArray[i].Markers[j].RefNumber = 1;
                    }
                }
            }
        }

        /// <summary>
        /// Subscribes the same handler on every graph in the list. To remove it, the unhook helper
        /// must be given a list that holds the same graphs.
        /// </summary>
        private void HookMarkerNumChangedEvent(List<DisplayBase> graphArray, EventHandler selectMarkerNumChanged)
        {
            int count = graphArray.Count;
            for (int i = 0; i < count; i++)
            {
                graphArray[i].SelectMarkerNumChanged += selectMarkerNumChanged;
            }
        }

        private void UnHookMarkerNumChangedEvent(List<DisplayBase> graphArray, EventHandler selectMarkerNumChanged)
        {
            int count = graphArray.Count;
            for (int i = 0; i < count; i++)
            {
                graphArray[i].SelectMarkerNumChanged -= selectMarkerNumChanged;
            }
        }

        private void HookMarkerXChangedEvent(List<DisplayBase> graphArray, EventHandler selectMarkerXChanged)
        {
            int count = graphArray.Count;
            for (int i = 0; i < count; i++)
            {
                graphArray[i].SelectMarkerXChanged += selectMarkerXChanged;
            }
        }

        private void UnHookMarkerXChangedEvent(List<DisplayBase> graphArray, EventHandler selectMarkerXChanged)
        {
            int count = graphArray.Count;
            for (int i = 0; i < count; i++)
            {
                graphArray[i].SelectMarkerXChanged -= selectMarkerXChanged;
            }
        }

        /// <summary>
        /// Hooks refresh events on the parent graph objects of the view, not on the inner plots
        /// collected by InitializeGraph. Every hook ends in CodeDomainGraph_TraceRefreshed.
        /// </summary>
        private void HookTraceRefreshEventToGraphs(ResultsView rv)
        {
            // A new delegate for the same method. C# event removal matches delegates by target and
            // method, so the separate delegate created in UnHookTraceRefreshEventToGraphs still
            // removes this one.
            EventHandler traceRefreshed = new EventHandler(CodeDomainGraph_TraceRefreshed);

            if (rv is CdpAndMetricsViewCombinedOff)
            {
                m_cdp1xEvdoViewContainer.CdpAndMetricsViewCombinedOff.CdpGraphIqPhase.TraceRefreshed += traceRefreshed;
            }
            else if (rv is CdpAndMetricsViewCombinedOn)
            {
                m_cdp1xEvdoViewContainer.CdpAndMetricsViewCombinedOn.CdpGraph.TraceRefreshed += traceRefreshed;
            }
            else if (rv is CdpAndCdeIQCombinedOff)
            {
                m_cdp1xEvdoViewContainer.CdpAndCdeIQCombinedOff.CdpGraphIqPhase.TraceRefreshed += traceRefreshed;
            }
            else if (rv is CdpAndCdeIQCombinedOn)
            {
                m_cdp1xEvdoViewContainer.CdpAndCdeIQCombinedOn.CdpGraph.TraceRefreshed += traceRefreshed;
            }
            else if (rv is QuadViewIQCombineOff)
            {
                m_cdp1xEvdoViewContainer.QuadViewIQCombineOff.CdpGraphIqPhase.TraceRefreshed += traceRefreshed;
                m_cdp1xEvdoViewContainer.QuadViewIQCombineOff.SlotPowerGraph.TraceRefreshed += traceRefreshed;
                m_cdp1xEvdoViewContainer.QuadViewIQCombineOff.ChipPowerGraph.TraceRefreshed += traceRefreshed;
                m_cdp1xEvdoViewContainer.QuadViewIQCombineOff.IqSymbolPolarVectorGraph.TraceRefreshed += traceRefreshed;
            }
            else if (rv is QuadViewIQCombineOn)
            {
                m_cdp1xEvdoViewContainer.QuadViewIQCombineOn.CodeDomainBarGraph.TraceRefreshed += traceRefreshed;
                m_cdp1xEvdoViewContainer.QuadViewIQCombineOn.SlotPowerGraph.TraceRefreshed += traceRefreshed;
                m_cdp1xEvdoViewContainer.QuadViewIQCombineOn.ChipPowerGraph.TraceRefreshed += traceRefreshed;
                m_cdp1xEvdoViewContainer.QuadViewIQCombineOn.IqSymbolPolarVectorGraph.TraceRefreshed += traceRefreshed;
            }
            else if (rv is ChanBitsCombinedOff)
            {
                m_cdp1xEvdoViewContainer.ChanBitsCombinedOff.CdpGraphIqPhase.TraceRefreshed += traceRefreshed;
                m_cdp1xEvdoViewContainer.ChanBitsCombinedOff.SlotPowerGraph.TraceRefreshed += traceRefreshed;
            }
            else if (rv is ChanBitsCombinedOn)
            {
                m_cdp1xEvdoViewContainer.ChanBitsCombinedOn.CodeDomainBarGraph.TraceRefreshed += traceRefreshed;
                m_cdp1xEvdoViewContainer.ChanBitsCombinedOn.SlotPowerGraph.TraceRefreshed += traceRefreshed;
            }
        }
        /// <summary>
        /// Finds the views from the container's properties that are not null, rather than from a
        /// view argument, so it acts on whichever views the container holds when it is disposed.
        /// </summary>
        private void UnHookTraceRefreshEventToGraphs()
        {
            EventHandler traceRefreshed = new EventHandler(CodeDomainGraph_TraceRefreshed);

            if (m_cdp1xEvdoViewContainer.CdpAndMetricsViewCombinedOff != null)
            {
                m_cdp1xEvdoViewContainer.CdpAndMetricsViewCombinedOff.CdpGraphIqPhase.TraceRefreshed -= traceRefreshed;
            }
            else if (m_cdp1xEvdoViewContainer.CdpAndMetricsViewCombinedOn != null)
            {
                m_cdp1xEvdoViewContainer.CdpAndMetricsViewCombinedOn.CdpGraph.TraceRefreshed -= traceRefreshed;
            }

            if (m_cdp1xEvdoViewContainer.CdpAndCdeIQCombinedOff != null)
            {
                m_cdp1xEvdoViewContainer.CdpAndCdeIQCombinedOff.CdpGraphIqPhase.TraceRefreshed -= traceRefreshed;
            }
            else if (m_cdp1xEvdoViewContainer.CdpAndCdeIQCombinedOn != null)
            {
                m_cdp1xEvdoViewContainer.CdpAndCdeIQCombinedOn.CdpGraph.TraceRefreshed -= traceRefreshed;
            }
            else if (m_cdp1xEvdoViewContainer.QuadViewIQCombineOff != null)
            {
                m_cdp1xEvdoViewContainer.QuadViewIQCombineOff.CdpGraphIqPhase.TraceRefreshed -= traceRefreshed;
                m_cdp1xEvdoViewContainer.QuadViewIQCombineOff.SlotPowerGraph.TraceRefreshed -= traceRefreshed;
                m_cdp1xEvdoViewContainer.QuadViewIQCombineOff.ChipPowerGraph.TraceRefreshed -= traceRefreshed;
                m_cdp1xEvdoViewContainer.QuadViewIQCombineOff.IqSymbolPolarVectorGraph.TraceRefreshed -= traceRefreshed;
            }
            else if (m_cdp1xEvdoViewContainer.QuadViewIQCombineOn != null)
            {
                m_cdp1xEvdoViewContainer.QuadViewIQCombineOn.CodeDomainBarGraph.TraceRefreshed -= traceRefreshed;
                m_cdp1xEvdoViewContainer.QuadViewIQCombineOn.SlotPowerGraph.TraceRefreshed -= traceRefreshed;
                m_cdp1xEvdoViewContainer.QuadViewIQCombineOn.ChipPowerGraph.TraceRefreshed -= traceRefreshed;
                m_cdp1xEvdoViewContainer.QuadViewIQCombineOn.IqSymbolPolarVectorGraph.TraceRefreshed -= traceRefreshed;
            }
            else if (m_cdp1xEvdoViewContainer.ChanBitsCombinedOff != null)
            {
                m_cdp1xEvdoViewContainer.ChanBitsCombinedOff.CdpGraphIqPhase.TraceRefreshed -= traceRefreshed;
                m_cdp1xEvdoViewContainer.ChanBitsCombinedOff.SlotPowerGraph.TraceRefreshed -= traceRefreshed;
            }
            else if (m_cdp1xEvdoViewContainer.ChanBitsCombinedOn != null)
            {
                m_cdp1xEvdoViewContainer.ChanBitsCombinedOn.CodeDomainBarGraph.TraceRefreshed -= traceRefreshed;
                m_cdp1xEvdoViewContainer.ChanBitsCombinedOn.SlotPowerGraph.TraceRefreshed -= traceRefreshed;
            }
        }

        /// <summary>
        /// Set the selected marker for each graph, need to keep the graph's selectedMarker property up to date
        /// so that other functions will be performed correctly
        /// </summary>
        private void SetSelectedMarker(List<DisplayBase> graphArray, int selectedMarker)
        {
            int count = graphArray.Count;
            for (int i = 0; i < count; i++)
            {
                graphArray[i].SelectedMarker = selectedMarker;
            }
        }

        /// <summary>
        /// Writes the value to graph X as it is, with no doubling or slot scaling, unlike
        /// UpdateTraceOnGraph.
        /// </summary>
        private void SetAbsX(List<DisplayBase> graphArray, double absX, int markerIndex)
        {
            int count = graphArray.Count;
            for (int i = 0; i < count; i++)
            {
                graphArray[i].Markers[markerIndex].X = absX;
            }
        }

        private void SetY(List<DisplayBase> graphArray, double y, int markerIndex)
        {
            int count = graphArray.Count;
            for (int i = 0; i < count; i++)
            {
                graphArray[i].Markers[markerIndex].Y = y;
            }
        }

        /// <summary>
        /// Lets each graph recompute the marker itself. Delta markers use this when their own Y or
        /// their reference's Y is NaN.
        /// </summary>
        private void UpdateGraph(List<DisplayBase> graphArray, int markerIndex)
        {
            int count = graphArray.Count;
            for (int i = 0; i < count; i++)
            {
                graphArray[i].Markers[markerIndex].Update();
            }
        }

        /// <summary>
        /// Sets a graph marker mode on every graph. For code-domain traces with I/Q combined off it
        /// also manages the readout: any mode other than Off shows it on even (I) plots only, and
        /// Off hides it on all plots. The trace tested is the selected marker's, not the changed
        /// marker's; the overload below takes it as an argument.
        /// </summary>
        private void SetMarkerType(List<DisplayBase> graphArray, MarkerMode markerType, int markerIndex)
        {
            int count = graphArray.Count;
            for (int i = 0; i < count; i++)
            {
                graphArray[i].Markers[markerIndex].Mode = markerType;

                MarkerTrace traceSelected = GetTraceSelected();
                if (traceSelected == MarkerTrace.CdpError || traceSelected == MarkerTrace.CdeError)
                {
                    if (!IsIQCombined())
                    {
                        if (markerType != MarkerMode.Off)
                        {
                            if ((i % 2) == 0)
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
        /// Same rules, but with the trace given by the caller. This lets MarkerTrace_ValueChanged
        /// apply them for the trace a marker is leaving, rather than for the selected marker's
        /// current trace.
        /// </summary>
        private void SetMarkerType(List<DisplayBase> graphArray, MarkerMode markerType, int markerIndex, MarkerTrace theTrace)
        {
            int count = graphArray.Count;
            for (int i = 0; i < count; i++)
            {
                graphArray[i].Markers[markerIndex].Mode = markerType;
                if (theTrace == MarkerTrace.CdpError || theTrace == MarkerTrace.CdeError)
                {
                    if (!IsIQCombined())
                    {
                        if (markerType != MarkerMode.Off)
                        {
                            if ((i % 2) == 0)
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
        /// A trace value of 11 selects each graph's second trace, and any other value selects its
        /// first. A graph whose chosen trace has no valid points keeps its current marker trace
        /// data.
        /// </summary>
        private void SetTraces(List<DisplayBase> graphArray, int index, int markerIndex)
        {
            int realIndex = (index == 11) ? 1 : 0;

            int count = graphArray.Count;
            for (int i = 0; i < count; i++)
            {
                if (graphArray[i].Traces[realIndex].NumValidPoints != 0)
                {
                    graphArray[i].Markers[markerIndex].TraceData = graphArray[i].Traces[realIndex];
                }
            }
        }

        private void SetRefNumber(List<DisplayBase> graphArray, int refNumber, int markerIndex)
        {
            int count = graphArray.Count;
            for (int i = 0; i < count; i++)
            {
                graphArray[i].Markers[markerIndex].RefNumber = refNumber;
            }
        }

        /// <summary>
        /// Copies the selected marker's graph X back into its parameter, halving it for code-domain
        /// traces with I/Q combined off: graph X 14 is stored as 7. When the list holds several
        /// graphs, each one writes in turn and the last graph's X is what remains.
        /// </summary>
        private void SetSelectMarkerX(List<DisplayBase> graphArray)
        {
            int count = graphArray.Count;
            bool iqCombinedOff = !IsIQCombined();
            for (int i = 0; i < count; i++)
            {
                if ((((MarkerTrace)m_markerTraceArray[m_selectedMarker.Value - 1].Value == MarkerTrace.CdpError) ||
                    ((MarkerTrace)m_markerTraceArray[m_selectedMarker.Value - 1].Value == MarkerTrace.CdeError)) &&
                    (iqCombinedOff))
                {
                    m_markerAbsXArray[m_selectedMarker.Value - 1].Value = graphArray[i].Markers[m_selectedMarker.Value - 1].X / 2;
                }
                else
                {
                    m_markerAbsXArray[m_selectedMarker.Value - 1].Value = graphArray[i].Markers[m_selectedMarker.Value - 1].X;
                }
            }
        }

        private bool IsIQCombined()
        {
            bool iqCombined = false;
            if (m_iqCombined.Value)
            {
                iqCombined = true;
            }
            else
            {
                iqCombined = false;
            }

            return iqCombined;
        }

        /// <summary>
        /// Maps a symbol rate to a code level, one level per halving of the rate: 614400 is level
        /// 1, 307200 is level 2, and so on down to 9600 at level 7. Any rate not listed falls back
        /// to level 6, the same as 19200.
        /// </summary>
        private int getcodelevelfromsambolrate(int symbolRate)
        {
            int baseCodeLevel;
            if (symbolRate == 614400)
                baseCodeLevel = 1;
            else if (symbolRate == 307200)
                baseCodeLevel = 2;
            else if (symbolRate == 153600)
                baseCodeLevel = 3;
            else if (symbolRate == 76800)
                baseCodeLevel = 4;
            else if (symbolRate == 38400)
                baseCodeLevel = 5;
            else if (symbolRate == 19200)
                baseCodeLevel = 6;
            else if (symbolRate == 9600)
                baseCodeLevel = 7;
            else
                baseCodeLevel = 6;

            return baseCodeLevel;
        }

        /// <summary>
        /// Reverses the lowest baseCodeLevel bits of codeIndex. It collects the binary digits least
        /// significant first and then weighs them from the top. With level 3, index 3 (011) becomes
        /// 6 (110) and index 4 (100) becomes 1 (001). Level 1 returns the index unchanged.
        /// </summary>
        public static int ReverseOrder(int baseCodeLevel, int codeIndex)
        {
            int reversOrderindex = 0;
            int[] baseArray = new int[baseCodeLevel];
            int tmpCodeIdx = codeIndex;
            if (baseCodeLevel == 1)
                reversOrderindex = codeIndex;
            else
            {
                for (int i = 0; i < baseCodeLevel; i++)
                {
                    int nremainder;
                    int nquotient = Math.DivRem(tmpCodeIdx, 2, out nremainder);
                    // Stops once the quotient is 0 or 1 and stores that quotient as the next
                    // higher digit; positions above it stay 0 from array creation. codeIndex must
                    // fit in baseCodeLevel bits, otherwise the write at i + 1 lands past the end
                    // of the array and throws IndexOutOfRangeException.
                    if (nquotient <= 1)
                    {
                        baseArray[i] = nremainder;
                        baseArray[i + 1] = nquotient;
                        break;
                    }
                    else
                    {
                        baseArray[i] = nremainder;
                        tmpCodeIdx = nquotient;
                    }
                }
                for (int i = 0; i < baseCodeLevel; i++)
                {
                    // Digit i weighs 2^(baseCodeLevel - i - 1), so the first digit collected, the
                    // least significant, becomes the most significant.
                    reversOrderindex += baseArray[i] * (int)Math.Pow(2,baseCodeLevel - i - 1);
                }
            }
            return reversOrderindex;
        }

        /// <summary>
        /// Matches a graph to a trace by the adapter's Name. Each graph passed in must be a
        /// GTCDrawEngineAdapter or the cast throws. A name that matches none of the five pairs
        /// returns false, which keeps that marker off the graph.
        /// </summary>
        private bool IsGraphForTrace(DisplayBase graph, MarkerTrace trace)
        {
            bool isSameType = false;

            if (((GTCDrawEngineAdapter)graph).Name == NameStringMarker.GraphCodeDomainPower && trace == MarkerTrace.CdpError)
                isSameType = true;
            if (((GTCDrawEngineAdapter)graph).Name == NameStringMarker.GraphCodeDomainError && trace == MarkerTrace.CdeError)
                isSameType = true;
            if (((GTCDrawEngineAdapter)graph).Name == NameStringMarker.GraphSlotPower && trace == MarkerTrace.SlotPower)
                isSameType = true;
            if (((GTCDrawEngineAdapter)graph).Name == NameStringMarker.GraphChipPower && trace == MarkerTrace.ChipPower)
                isSameType = true;
            if (((GTCDrawEngineAdapter)graph).Name == NameStringMarker.GraphIqPolar && trace == MarkerTrace.IQPolar)
                isSameType = true;
            return isSameType;
        }

        /// <summary>
        /// Picks the graph list for a trace under the current I/Q combined setting. Only the
        /// code-domain power and error traces differ between the two states. An unrecognised trace
        /// gets the IQ polar list.
        /// </summary>
        private List<DisplayBase> GetGraphByTrace(MarkerTrace trace)
        {
            List<DisplayBase> graph;
            if (!IsIQCombined())
            {
                switch (trace)
                {
                    case MarkerTrace.CdpError:
                        graph = m_graphCdpIQCombinedOff;
                        break;
                    case MarkerTrace.CdeError:
                        graph = m_graphCdeIQCombinedOff;
                        break;
                    case MarkerTrace.SlotPower:
                        graph = m_graphSlotPower;
                        break;
                    case MarkerTrace.ChipPower:
                        graph = m_graphChipPower;
                        break;
                    case MarkerTrace.IQPolar:
                        graph = m_graphIqPolar;
                        break;
                    default:
                        graph = m_graphIqPolar;
                        break;
                }
            }
            else
            {
                switch (trace)
                {
                    case MarkerTrace.CdpError:
                        graph = m_graphCdpIQCombinedOn;
                        break;
                    case MarkerTrace.CdeError:
                        graph = m_graphCdeIQCombinedOn;
                        break;
                    case MarkerTrace.SlotPower:
                        graph = m_graphSlotPower;
                        break;
                    case MarkerTrace.ChipPower:
                        graph = m_graphChipPower;
                        break;
                    case MarkerTrace.IQPolar:
                        graph = m_graphIqPolar;
                        break;
                    default:
                        graph = m_graphIqPolar;
                        break;
                }
            }

            return graph;
        }

        /// <summary>
        /// m_selectedMarker is 1-based, so one is subtracted to reach the array slot.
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
            return this.GetGraphByTrace(trace);
        }

        private List<DisplayBase> GetGraphByIndex(int index)
        {
            MarkerTrace trace = (MarkerTrace)m_markerTraceArray[index].Value;
            return this.GetGraphByTrace(trace);
        }

        /// <summary>
        /// Returns the enum value itself as the m_traceArray index for the five known traces, and
        /// the CdpError index for anything else.
        /// </summary>
        private int MarkerTraceToIndex(MarkerTrace markerTrace)
        {
            switch (markerTrace)
            {
                case MarkerTrace.CdpError:
                    return (int)MarkerTrace.CdpError;
                case MarkerTrace.IQPolar:
                    return (int)MarkerTrace.IQPolar;
                case MarkerTrace.SlotPower:
                    return (int)MarkerTrace.SlotPower;
                case MarkerTrace.ChipPower:
                    return (int)MarkerTrace.ChipPower;
                case MarkerTrace.CdeError:
                    return (int)MarkerTrace.CdeError;
                default:
                    return (int)MarkerTrace.CdpError;
            }
        }

        /// <summary>
        /// Runs inside ControlsHelper.SafeBeginInvoke on the view container and does nothing for a
        /// marker whose type is Off. It finds a new trace index for the 1-based markerIndex and
        /// writes it to m_markerXIndexArray; graph positions are set by the drawing code, not here.
        /// Directional searches start from the marker's stored X.
        /// </summary>
        private void JumpMarkerToPeak(int markerIndex, MarkerPeakSearchType type)
        {
            ControlsHelper.SafeBeginInvoke(m_cdp1xEvdoViewContainer, delegate()
            {
                if ((MarkerType)m_markerTypeArray[markerIndex - 1].Value != MarkerType.Off)
                {
                    List<DisplayBase> graphSelected = this.GetGraphSelected();
                    MarkerTrace traceSelected = this.GetTraceSelected();
                    int xValue = 0;

                    bool iQCombinedOff = !this.IsIQCombined();
                    bool isCodeDomain = (((MarkerTrace)m_markerTraceArray[markerIndex - 1].Value == MarkerTrace.CdpError) || ((MarkerTrace)m_markerTraceArray[markerIndex - 1].Value == MarkerTrace.CdeError)) && (iQCombinedOff);
                    if (isCodeDomain)
                    {
                        xValue = (int)(m_markerAbsXArray[markerIndex - 1].Value * 2);
                    }
                    else
                    {
                        xValue = (int)(m_markerAbsXArray[markerIndex - 1].Value);
                    }

                    int index;
                    // The trace searched comes from the selected marker's trace setting, while the
                    // branch below tests markerIndex's own trace.
                    int indexOfTrace = MarkerTraceToIndex(traceSelected);

                    if ((MarkerTrace)m_markerTraceArray[markerIndex - 1].Value == MarkerTrace.CdpError ||
                      (MarkerTrace)m_markerTraceArray[markerIndex - 1].Value == MarkerTrace.CdeError)
                    {
                        WcdmaCommonUtil.CopyToArray(m_traceArray[indexOfTrace].Value, ref m_peakSearchTrace);
                        // The code-domain search also takes the trace at index 4 as the
                        // active-state array and the symbol widths. Both are passed unchanged to
                        // MarkerPeakSearch.FindPeakIndexOvsfDomain together with the I/Q combined
                        // flag.
                        WcdmaCommonUtil.CopyToArray(m_traceArray[4].Value, ref m_activeState);
                        WcdmaCommonUtil.CopyToArray(m_traceSymbolWidth.Value, ref m_symbolWidth);

                        // A single-point trace has only index 0, so the search is skipped.
                        if (m_peakSearchTrace.Length == 1)
                            index = 0;
                        else
                         index = MarkerPeakSearch.FindPeakIndexOvsfDomain(m_peakSearchTrace, type, xValue, m_activeState, m_symbolWidth, this.IsIQCombined());
                    }
                    else
                    {
                        WcdmaCommonUtil.CopyToArray(m_traceArray[indexOfTrace].Value, ref m_peakSearchTrace);
                        if ((MarkerTrace)m_markerTraceArray[markerIndex - 1].Value == MarkerTrace.IQPolar)
                        {
                            // IQ polar markers are placed by symbol number, not by trace index, so
                            // the stored index is simply 0.
                            index = 0;
                        }
                        else
                        {
                            index = MarkerPeakSearch.FindPeakIndex(m_peakSearchTrace, type, xValue);
                        }
                    }

                    // Stores the index, which may be fractional-free only by construction; delta
                    // markers later round it before reading the trace.
                    m_markerXIndexArray[markerIndex - 1].Value = index;
                }
            }
            );
        }

        /// <summary>
        /// Turns a trace index into a symbol rate, a code number and an I/Q branch, using the
        /// symbol rate trace at index 3. An empty trace, or an index outside it, returns -999 for
        /// both rate and code, with branch I. Codes keep trace order under Bit_Chip ordering;
        /// otherwise ReverseOrder bit-reverses them at the level the symbol rate implies.
        /// </summary>
        private void GetChannelConfig(int codeIndex, out int symbolRate, out int codeNumber, out IQBranch iqPhase)
        {
            WcdmaCommonUtil.CopyToArray(m_traceArray[3].Value, ref m_symbolRateTrace);
            if (m_symbolRateTrace.Length == 0 || codeIndex > m_symbolRateTrace.Length - 1 || codeIndex < 0)
            {
                symbolRate = -999;
                codeNumber = -999;
                iqPhase = IQBranch.I;
                return;
            }

            int baseCodeLevel;
            if (IsIQCombined())
            {
                // With I/Q combined on, the rate is read at half the index and the index itself is
                // the code number, always on branch I.
                symbolRate = (int)m_symbolRateTrace[codeIndex / 2];
                baseCodeLevel = getcodelevelfromsambolrate(symbolRate);
                if ((CodeOrder)m_codeOrder.Value == CodeOrder.Bit_Chip)
                    codeNumber = codeIndex;
                else
                    codeNumber = ReverseOrder(baseCodeLevel,codeIndex);
                iqPhase = IQBranch.I;
            }
            else
            {
                // Combined off: index 7 reads rate entry 7, gives code 3 in Bit_Chip order, and,
                // being odd, the Q branch. Index 6 gives code 3 on I.
                symbolRate = (int)m_symbolRateTrace[codeIndex];
                baseCodeLevel = getcodelevelfromsambolrate(symbolRate);
                if ((CodeOrder)m_codeOrder.Value == CodeOrder.Bit_Chip)
                    codeNumber = codeIndex / 2;
                else
                    codeNumber = ReverseOrder(baseCodeLevel, codeIndex / 2);

                if (codeIndex % 2 == 0)
                {
                    iqPhase = IQBranch.I;
                }
                else
                {
                    iqPhase = IQBranch.Q;
                }
            }
        }

        /// <summary>
        /// For a code-domain marker (1-based markerIndex), writes the code under it into the
        /// WalshCodeNum parameter, and with I/Q combined off also into IQBranch. Other traces
        /// change nothing. An index outside the symbol rate trace writes GetChannelConfig's -999 as
        /// the code.
        /// </summary>
        private void InvokePostprocessForMarkerDespread(int markerIndex)
        {
            MarkerTrace traceSelected = (MarkerTrace)m_markerTraceArray[markerIndex - 1].Value;

            if ((traceSelected == MarkerTrace.CdpError) || (traceSelected == MarkerTrace.CdeError))
            {
                int codeIndex = (int)m_markerXIndexArray[markerIndex - 1].Value;
                int symbolRate, codeNumber;
                IQBranch iqPhase;
                GetChannelConfig(codeIndex, out symbolRate, out codeNumber, out iqPhase);

                if (IsIQCombined())
                {
                    m_codeNumber.Value = codeNumber;

                }
                else
                {
                    m_codeNumber.Value = codeNumber;
                    m_iqBranch.Value = iqPhase;
                }
            }
        }
        #endregion

        #region MarkerH key func

        /// <summary>
        /// Opens the marker softkey panel and points the active function at the selected marker.
        /// </summary>
        public void MarkerHKeyPressed()
        {
            m_cdp1xEvdoViewContainer.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(Cdp1xevMarkerPanelInfo), new object[]
                                                                                            {
                                                                                                new int[] 
                                                                                                    {
                                                                                                        28234,
                                                                                                        28235,
                                                                                                        28235,
                                                                                                        28235,
                                                                                                        28243,
                                                                                                        28244
                                                                                                    },
                                                                                                new int[] 
                                                                                                    {
                                                                                                        28240
                                                                                                    },
                                                                                                new int[] 
                                                                                                    {
                                                                                                        28234,
                                                                                                        28234,
                                                                                                        28234,
                                                                                                        28234,
                                                                                                        28234,
                                                                                                        28234,
                                                                                                        28234,
                                                                                                        28234,
                                                                                                        28234,
                                                                                                        28234,
                                                                                                        28234,
                                                                                                        28234,
                                                                                                        28234
                                                                                                    },
                                                                                                new int[] 
                                                                                                    {
                                                                                                        28241,
                                                                                                        28241,
                                                                                                        28241,
                                                                                                        28241,
                                                                                                        28241,
                                                                                                        28241,
                                                                                                        28241,
                                                                                                        28241,
                                                                                                        28241,
                                                                                                        28241,
                                                                                                        28241,
                                                                                                        28241,
                                                                                                        28241
                                                                                                    },
                                                                                                typeof(MarkerTracePanelInfo),
                                                                                                true,
                                                                                                28242
                                                                                            }));

            this.UpdateActiveFunction();

            // Returns as soon as any marker has a type other than Off, so markers already in use
            // are left alone.
            foreach (IEnumParameter typeParam in m_markerTypeArray)
            {
                if ((MarkerType)typeParam.Value != MarkerType.Off)
                {
                    return;
                }
            }

            // No marker is in use, so the selected marker is switched on, which gives the key a
            // visible effect.
            m_markerStateArray[m_selectedMarker.Value - 1].Value = true;
        }

        /// <summary>
        /// Opens the peak search panel and wires its buttons to the handlers below.
        /// </summary>
        public void PeakSearchHKeyPressed()
        {
            m_cdp1xEvdoViewContainer.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(PeakSearchPanelInfo), new object[]
                                                                                               {
                                                                                                    28249,
                                                                                                    28250,
                                                                                                    28251,
                                                                                                    28252,
                                                                                                    28253,
                                                                                                    0,
                                                                                                    28255,
                                                                                                    28256,
                                                                                                    new EventHandler(OnNextLower_Button),
                                                                                                    new EventHandler(OnNextRight_Button),
                                                                                                    new EventHandler(OnNextLeft_Button),
                                                                                                    new EventHandler(OnMarkerDelta_Button),
                                                                                                    null,
                                                                                                    new EventHandler(OnPkToPkSearch_Button),
                                                                                                    new EventHandler(OnMinSearch_Button),
                                                                                                    true
                                                                                                }));

            // A maximum search on the selected marker runs as soon as the panel opens, and it
            // turns the marker Normal first if it was Off.
            OnMarkerMax(m_selectedMarker.Value);
        }
        /// <summary>
        /// Opens the Marker To panel. Its despread button applies the selected marker's code to the
        /// measurement.
        /// </summary>
        public void MarkerToHKeyPressed()
        {
            m_cdp1xEvdoViewContainer.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MarkerToPanelInfo), new object[]
                                                                                               {
                                                                                                    new EventHandler(OnMarkerDespread_Button),
                                                                                                    28246,
                                                                                                    28247
                                                                                               }));
        }
        /// <summary>
        /// Shows the Marker Function panel with no buttons of its own; no marker state changes
        /// here.
        /// </summary>
        internal void MarkerFunctionHKeyPressed()
        {
            m_cdp1xEvdoViewContainer.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), new object[]
                                                                                            {
                                                                                                SoftpanelResources.MarkerFunction,
                                                                                                28245
                                                                                            }));
        }
        #endregion

        #region markers panel button's delegates

        /// <summary>
        /// Panel buttons act on the selected marker and redraw through UpdateMarkers. Unlike the
        /// OnMarker* handlers further down, they do not turn an Off marker on, so on an Off marker
        /// JumpMarkerToPeak finds nothing and only the redraw happens.
        /// </summary>
        private void OnNextLower_Button(object sender, EventArgs e)
        {
            JumpMarkerToPeak(m_selectedMarker.Value, MarkerPeakSearchType.NextLower);
            UpdateMarkers();
        }

        private void OnNextLeft_Button(object sender, EventArgs e)
        {
            JumpMarkerToPeak(m_selectedMarker.Value, MarkerPeakSearchType.NextLeft);
            UpdateMarkers();
        }

        private void OnNextRight_Button(object sender, EventArgs e)
        {
            JumpMarkerToPeak(m_selectedMarker.Value, MarkerPeakSearchType.NextRight);
            UpdateMarkers();
        }

        private void OnMarkerDelta_Button(object sender, EventArgs e)
        {
            // Only sets the parameter; MarkerType_ValueChanged then changes the graph mode.
            m_markerTypeArray[m_selectedMarker.Value - 1].Value = MarkerType.Delta;
        }

        private void OnPkToPkSearch_Button(object sender, EventArgs e)
        {
            // Runs the peak-to-peak pair on the selected marker and the marker after it.
            OnMarkerPkToPk(m_selectedMarker.Value);
        }


        private void OnMinSearch_Button(object sender, EventArgs e)
        {
            JumpMarkerToPeak(m_selectedMarker.Value, MarkerPeakSearchType.Minimum);
            UpdateMarkers();
        }

        private void OnMarkerDespread_Button(object sender, EventArgs e)
        {
            //if currently selected trace is any of the code domain traces, take over the code selected by the marker
            InvokePostprocessForMarkerDespread(m_selectedMarker.Value);
        }

        #endregion
        #region Marker property change event handlers

        #region MixedBase Graph
        /// <summary>
        /// Reads the selection from the first graph of the list for the current I/Q combined state,
        /// so that list must hold at least one graph when the event fires. Setting m_selectedMarker
        /// raises SelectedMarker_ValueChanged, which pushes the number back to the graphs.
        /// </summary>
        private void CdpGraphIQCombinedOff_SelectMarkerNumChanged(object sender, EventArgs e)
        {
            m_selectedMarker.Value = (IsIQCombined() ? m_graphCdpIQCombinedOn : m_graphCdpIQCombinedOff)[0].SelectedMarker;
        }

        private void CdeGraphIQCombinedOff_SelectMarkerNumChanged(object sender, EventArgs e)
        {
            m_selectedMarker.Value = (IsIQCombined() ? m_graphCdeIQCombinedOn : m_graphCdeIQCombinedOff)[0].SelectedMarker;
        }

        /// <summary>
        /// Slot power and chip power each read the first graph of their own shared list.
        /// </summary>
        private void SlotPowerGraph_SelectMarkerNumChanged(object sender, EventArgs e)
        {
            m_selectedMarker.Value = m_graphSlotPower[0].SelectedMarker;
        }

        private void ChipPowerGraph_SelectMarkerNumChanged(object sender, EventArgs e)
        {
            m_selectedMarker.Value = m_graphChipPower[0].SelectedMarker;
        }

        /// <summary>
        /// A drag on any hooked graph is written back through the graphs of the selected marker's
        /// trace, not through the sender.
        /// </summary>
        private void CodeDomain_SelectMarkerXChanged(object sender, EventArgs e)
        {
            List<DisplayBase> graphSelected = this.GetGraphSelected();
            SetSelectMarkerX(graphSelected);
        }
        #endregion

        /// <summary>
        /// Updates function block
        /// </summary>
        private void UpdateActiveFunction()
        {
            // With no active function, nothing changes. IQ polar markers are edited by symbol
            // number, and markers on all other traces by X position.
            if (m_cdp1xEvdoViewContainer.ActiveFunction != null)
            {
                MarkerTrace traceSelected = GetTraceSelected();

                if (traceSelected != MarkerTrace.IQPolar)
                {
                    m_cdp1xEvdoViewContainer.ActiveFunction.SelectedObject = m_markerXArray[m_selectedMarker.Value - 1];
                }
                else
                {
                    m_cdp1xEvdoViewContainer.ActiveFunction.SelectedObject = m_markerInSymbol[m_selectedMarker.Value - 1];
                }
            }
        }

        /// <summary>
        /// Puts one 0-based marker onto a code-domain bar graph, which must be a
        /// CodeDomainOvsfBarGraph; any other graph makes the as-cast null. It refreshes the bar
        /// values from the graph's first data set, binds the marker to the bar trace and places it
        /// at the middle of a bar.
        /// </summary>
        private void UpdateGraphForCodeDomain(DisplayBase graph, int graphIndex, int markerIndex)
        {
            MarkerType markerType = (MarkerType)m_markerTypeArray[markerIndex].Value;
            // GetMarkerMode picks between On and Relative, or DeltaSpot and Delta, using the
            // selected marker's trace rather than this marker's.
            MarkerMode ownMarkerMode = GetMarkerMode(markerType);
            double[] m_cdTrace;

            if (IsIQCombined())
            {
                (graph as CodeDomainOvsfBarGraph).BarGraphTrace.NormalColor = Color.GreenYellow;

                // Bar values are replaced only when the data set has at least MIN_CODE_SPAN
                // points; otherwise the graph keeps its previous bars.
                m_cdTrace = (graph as CodeDomainOvsfBarGraph).CData[0].DataAsSet;
                if (m_cdTrace != null && m_cdTrace.Length >= MIN_CODE_SPAN)
                {
                    (graph as CodeDomainOvsfBarGraph).BarGraphTrace.BarValues = m_cdTrace;
                }

                graph.IsCustomerMarker = true;

                graph.Markers[markerIndex].TraceData = (graph as CodeDomainOvsfBarGraph).BarGraphTrace;
                graph.Markers[markerIndex].Mode = ownMarkerMode;
                // Truncating and adding 0.5 centres the marker on its bar: stored X 5.7 is drawn
                // at 5.5.
                graph.Markers[markerIndex].X = (int)(m_markerAbsXArray[markerIndex].Value) + 0.5;
            }
            else
            {
                // Odd graph positions hold the Q plot, and odd trace indexes hold the Q entry.
                bool tracePartOfMarkerInGraph = (graphIndex % 2 == 0) ? false : true;

                int xIndex = (int)m_markerXIndexArray[markerIndex].Value;
                bool thisMarkerIQ_Q = (xIndex % 2 == 0) ? false : true;

                (graph as CodeDomainOvsfBarGraph).BarGraphTrace.NormalColor = Color.GreenYellow;

                m_cdTrace = (graph as CodeDomainOvsfBarGraph).CData[0].DataAsSet;
                if (m_cdTrace != null && m_cdTrace.Length >= MIN_CODE_SPAN)
                {
                    (graph as CodeDomainOvsfBarGraph).BarGraphTrace.BarValues = m_cdTrace;
                }

                // The marker is shown only on the plot whose parity matches the marker's index,
                // and is set Off on the other plot of the pair.
                MarkerMode mode = (tracePartOfMarkerInGraph == thisMarkerIQ_Q) ? ownMarkerMode : MarkerMode.Off;

                graph.Markers[markerIndex].TraceData = (graph as CodeDomainOvsfBarGraph).BarGraphTrace;
                graph.Markers[markerIndex].Mode = mode;
                graph.Markers[markerIndex].X = xIndex / 2 + 0.5;
            }
        }

        /// <summary>
        /// Builds the readout's X text. Code-domain Normal markers show the channel configuration
        /// decoded from the index. Slot, chip and IQ polar print the number with a unit word, and
        /// other traces print the bare number.
        /// </summary>
        private string GetXValueString(MarkerTrace trace,
                                        MarkerType markerType,
                                        double xIndex)
        {
            string xValueString;

            switch (trace)
            {
                case MarkerTrace.CdpError:
                case MarkerTrace.CdeError:
                    int symbolRate, codeNumber;
                    IQBranch iqPhase;
                    int codeIndex = (int)xIndex;
                    GetChannelConfig(codeIndex, out symbolRate, out codeNumber, out iqPhase);
                    if (markerType == MarkerType.Normal)
                    {
                        xValueString = CalculateUtil.GetChannelConfigString(symbolRate, codeNumber, iqPhase, IsIQCombined());
                    }
                    else
                    {
                        double valueRounded = 0;
                        // Delta markers show half the index rounded with Math.Round's default
                        // round-half-to-even rule, so 7 shows as 4 code and 5 shows as 2 code.
                        valueRounded = System.Math.Round(xIndex / 2);
                        xValueString = valueRounded.ToString() + " code";
                    }
                    break;
                case MarkerTrace.SlotPower:
                    xValueString = xIndex.ToString() + " Slot";
                    break;
                case MarkerTrace.ChipPower:
                    xValueString = xIndex.ToString() + " Chip";
                    break;
                case MarkerTrace.IQPolar:
                    xValueString = xIndex.ToString() + " Symb";
                    break;
                default:
                    xValueString = xIndex.ToString();
                    break;
            }

            return xValueString;
        }


        /// <summary>
        /// For Current results, returns the whole second readout line, not just a unit. The value
        /// is treated as milliwatts, the unit GetYUnitString gives Current, and scaled into nW, µW
        /// or pW with three decimals. 2.5E-4 gives 250.000nW, 0.02 gives 20.000µW and 5E-8 gives
        /// 50.000pW. Values of 1 or more, and NaN, give an empty string.
        /// </summary>
        private string mWGetYUnitString(MarkerTrace trace,
                                      MarkerType markerType,
                                      MeasResultsType measType, double temp_y)
        {
            string yUnitString;

            switch (trace)
            {
                case MarkerTrace.CdpError:
                case MarkerTrace.CdeError:
                    if (measType == MeasResultsType.Power)
                    {
                        if (markerType != MarkerType.Delta)
                        {
                            yUnitString = "dBm";
                        }
                        else
                        {
                            yUnitString = "dB";
                        }
                    }
                    else if (measType == MeasResultsType.Current)
                    {
                        // The range tests use the absolute value, so negative values scale the
                        // same way and keep their sign in the text.
                        if (Math.Abs(temp_y) < 1E-03 && Math.Abs(temp_y) >= 1E-06)
                        {
                            temp_y *= 1E06;
                            yUnitString = temp_y.ToString("F3") + "nW";
                        }
                        else if (Math.Abs(temp_y) < 1.0 && Math.Abs(temp_y) >= 1E-03)
                        {
                            temp_y = temp_y * 1E03;
                            yUnitString = temp_y.ToString("F3") + "µW";
                        }
                        else if (Math.Abs(temp_y) < 1E-06)
                        {
                            temp_y *= 1E09;
                            yUnitString = temp_y.ToString("F3") + "pW";
                        }
                        else
                        {
                            yUnitString = "";
                        }
                    }
                    else if (measType == MeasResultsType.EVM)
                    {
                        yUnitString = "dB";
                    }
                    else
                    {
                        yUnitString = "";
                    }
                    break;
                case MarkerTrace.ChipPower:
                case MarkerTrace.SlotPower:
                    if (markerType != MarkerType.Delta)
                    {
                        yUnitString = "dBm";
                    }
                    else
                    {
                        yUnitString = "dB";
                    }
                    break;
                case MarkerTrace.IQPolar:
                    yUnitString = "";
                    break;
                default:
                    yUnitString = "";
                    break;
            }

            return yUnitString;
        }

        /// <summary>
        /// For TestPoint results, returns the whole line as a mantissa with an exponent suffix:
        /// 4.2E-5 gives 42.000E-6, 0.5 gives 500.000E-3 and 3E-8 gives 30.000E-9. Values of 1 or
        /// more, values below 1E-9, and NaN give an empty string.
        /// </summary>
        private string NullGetYUnitString(MarkerTrace trace,
                                     MarkerType markerType,
                                     MeasResultsType measType, double temp_y)
        {
            string yUnitString;

            switch (trace)
            {
                case MarkerTrace.CdpError:
                case MarkerTrace.CdeError:
                    if (measType == MeasResultsType.Power)
                    {
                        if (markerType != MarkerType.Delta)
                        {
                            yUnitString = "dBm";
                        }
                        else
                        {
                            yUnitString = "dB";
                        }
                    }
                    else if (measType == MeasResultsType.TestPoint)
                    {
                        if (Math.Abs(temp_y) < 1E-03 && Math.Abs(temp_y) >= 1E-06)
                        {
                            temp_y *= 1E06;
                            yUnitString = temp_y.ToString("F3") + "E-6";
                        }
                        else if (Math.Abs(temp_y) < 1.0 && Math.Abs(temp_y) >= 1E-03)
                        {
                            temp_y *= 1E03;
                            yUnitString = temp_y.ToString("F3") + "E-3";
                        }
                        else if (Math.Abs(temp_y) < 1E-06 && Math.Abs(temp_y) >= 1E-09)
                        {
                            temp_y *= 1E09;
                            yUnitString = temp_y.ToString("F3") + "E-9";
                        }
                        else
                        {
                            yUnitString = "";
                        }
                    }
                    else if (measType == MeasResultsType.EVM)
                    {
                        yUnitString = "dB";
                    }
                    else
                    {
                        yUnitString = "";
                    }
                    break;
                case MarkerTrace.ChipPower:
                case MarkerTrace.SlotPower:
                    if (markerType != MarkerType.Delta)
                    {
                        yUnitString = "dBm";
                    }
                    else
                    {
                        yUnitString = "dB";
                    }
                    break;
                case MarkerTrace.IQPolar:
                    yUnitString = "";
                    break;
                default:
                    yUnitString = "";
                    break;
            }

            return yUnitString;
        }

        /// <summary>
        /// Returns only a unit suffix. On code-domain traces, Power gives dBm (dB for delta
        /// markers), Current gives mW and EVM gives dB. Slot and chip power use the same dBm/dB
        /// rule, and IQ polar has no unit.
        /// </summary>
        private string GetYUnitString(MarkerTrace trace,
                                     MarkerType markerType,
                                     MeasResultsType measType)
        {
            string yUnitString;

            switch (trace)
            {
                case MarkerTrace.CdpError:
                case MarkerTrace.CdeError:
                    if (measType == MeasResultsType.Power)
                    {
                        if (markerType != MarkerType.Delta)
                        {
                            yUnitString = "dBm";
                        }
                        else
                        {
                            yUnitString = "dB";
                        }
                    }
                    else if (measType == MeasResultsType.Current)
                    {
                        yUnitString = "mW";
                    }
                    else if (measType == MeasResultsType.EVM)
                    {
                        yUnitString = "dB";
                    }
                    else
                    {
                        yUnitString = "";
                    }
                    break;
                case MarkerTrace.ChipPower:
                case MarkerTrace.SlotPower:
                    if (markerType != MarkerType.Delta)
                    {
                        yUnitString = "dBm";
                    }
                    else
                    {
                        yUnitString = "dB";
                    }
                    break;
                case MarkerTrace.IQPolar:
                    yUnitString = "";
                    break;
                default:
                    yUnitString = "";
                    break;
            }

            return yUnitString;
        }

        /// <summary>
        /// Updates the markers and the readout of the selected marker on the given graphs.
        /// </summary>
        /// <param name="graphArray"></param>
        /// <param name="trace"></param>
        private void UpdateTraceOnGraph(List<DisplayBase> graphArray, MarkerTrace trace)
        {
            // isSelectedOnly true makes the readout show m_selectedMarker, and specificIndex is
            // then ignored.
            this.UpdateTraceOnGraph(graphArray, trace, true, 0);
        }

        /// <summary>
        /// For each graph, places every marker that is on and belongs to the graph's trace, then
        /// writes the readout for a single marker. That marker is the selected one when
        /// isSelectedOnly is true, otherwise the 1-based specificIndex. Each graph is invalidated
        /// after its lock is released.
        /// </summary>
        private void UpdateTraceOnGraph(List<DisplayBase> graphArray, MarkerTrace trace, bool isSelectedOnly, int specificIndex)
        {
            bool iQCombinedOff = !this.IsIQCombined();
            // Slot power markers are stored in slots and drawn in chips: stored X 3 becomes graph
            // X 6144.
            int slotTimes = (trace == MarkerTrace.SlotPower) ? ChipsPerSlot : 1;

            int count = graphArray.Count;
            for (int j = 0; j < count; j++)
            {
                // Graph markers and readouts are written while holding DataObject.SyncRoot, so
                // they are not updated while another holder of that lock is working.
                lock (DataObject.SyncRoot)
                {
                    graphArray[j].IsCustomerMarker = true;

                    // Set Marker Readout custom marker format(dBm, pW,..., etc)
                    graphArray[j].MarkerReadOut.FirstLineText.UseExternalFormat = true;
                    graphArray[j].MarkerReadOut.SecondLineText.UseExternalFormat = true;

                    // Loop all Marker
                    for (int i = 0; i < MARKER_NUM; i++)
                    {
                        MarkerTrace selectedTrace = (MarkerTrace)m_markerTraceArray[i].Value;
                        bool show = m_markerStateArray[i].Value;

                        // When Marker is ON and current graph = this trace's index graph
                        if (show && IsGraphForTrace(graphArray[j], selectedTrace))
                        {
                            if (trace != MarkerTrace.IQPolar)
                            {
                                // Continuous peak search runs a fresh maximum search on every
                                // redraw, before the position is read.
                                if (m_continuousPeakSearch[i].Value)
                                {
                                    this.JumpMarkerToPeak(i + 1, MarkerPeakSearchType.Regular);
                                }

                                // Set X position
                                if ((trace == MarkerTrace.CdpError ||
                                    trace == MarkerTrace.CdeError)
                                    && iQCombinedOff)
                                {
                                    // Doubles code-domain X for the interleaved I/Q layout;
                                    // slotTimes is 1 here, because only SlotPower is scaled by it.
                                    graphArray[j].Markers[i].X = m_markerAbsXArray[i].Value * slotTimes * 2;
                                }
                                else
                                {
                                    graphArray[j].Markers[i].X = m_markerAbsXArray[i].Value * slotTimes;
                                }


                                // Set Y position
                                if (!m_markerTypeArray[i].Value.Equals(MarkerType.Delta))
                                {
                                    graphArray[j].Markers[i].Y = m_markerYArray[i].Value;
                                }
                                else
                                {
                                    // The reference marker number is 1-based, so marker 3 refers
                                    // to slot 2 of the Y array.
                                    int refIndex = m_relativeToArray[i].Value - 1;
                                    if (Double.IsNaN(m_markerYArray[i].Value) || Double.IsNaN(m_markerYArray[refIndex].Value))
                                    {
                                        graphArray[j].Markers[i].Update();
                                    }
                                    else
                                    {
                                        // The fake trace value is 1-based, so value 2 reads
                                        // m_traceArray[1] at the marker's rounded trace index.
                                        graphArray[j].Markers[i].Y = m_traceArray[m_fakeMarkerTraceArray[i].Value - 1].Value[(int)Math.Round(m_markerXIndexArray[i].Value)];
                                    }
                                }

                                //Update the Marker trace
                                if ((selectedTrace == MarkerTrace.CdpError) || (selectedTrace == MarkerTrace.CdeError))
                                {
                                    this.UpdateGraphForCodeDomain(graphArray[j], j, i);
                                }
                            }
                            else
                            {
                                //Update IQPolar Graph
                                int xIndex = (int)m_markerInSymbol[i].Value;

                                // RawData is checked for null before its length is read, so a
                                // null RawData is skipped.
                                int numValidPoints = (graphArray[j].Traces[0].RawData != null) ? graphArray[j].Traces[0].RawData.Length : 0;

                                // Clamps the symbol into the graph's raw points: with 100 points,
                                // symbol -3 uses point 0 and symbol 250 uses point 99. A graph
                                // with no raw points leaves the marker where it was.
                                if (graphArray[j].Traces[0].RawData != null && numValidPoints != 0)
                                {
                                    if (xIndex < 0)
                                    {
                                        xIndex = 0;
                                    }
                                    if (xIndex >= numValidPoints)
                                    {
                                        xIndex = numValidPoints - 1;
                                    }

                                    graphArray[j].Markers[i].Y = graphArray[j].Traces[0].RawData[xIndex].Y;
                                    graphArray[j].Markers[i].X = graphArray[j].Traces[0].RawData[xIndex].X;
                                }
                            }
                        }
                    }

                    // Update MarkerReadout with actual values
                    int showMarkerIndex = isSelectedOnly ? this.m_selectedMarker.Value : specificIndex;
                    // Only one marker's readout is written per graph, even when several markers
                    // are drawn on it. That marker's own trace decides the X doubling, while the
                    // trace argument chooses the format.
                    MarkerType markerType = (MarkerType)m_markerTypeArray[showMarkerIndex - 1].Value;

                    double tempX;
                    bool iqCombinedOff1 = !IsIQCombined();
                    if (((MarkerTrace)m_markerTraceArray[showMarkerIndex - 1].Value == MarkerTrace.CdpError ||
                        (MarkerTrace)m_markerTraceArray[showMarkerIndex - 1].Value == MarkerTrace.CdeError) &&
                      (iqCombinedOff1))
                        tempX = m_markerXArray[showMarkerIndex - 1].Value * 2;
                    else
                        tempX = m_markerXArray[showMarkerIndex - 1].Value;

                    // Nothing is written to the readout while the marker to be shown is off, so
                    // the earlier text stays.
                    if (m_markerStateArray[showMarkerIndex - 1].Value)
                    {
                        if (trace == MarkerTrace.IQPolar)
                        {
                            string markerIndexString = (markerType == MarkerType.Normal) ? "Mkr" : "ΔMkr";

                            int numValidPoints = (graphArray[j].Traces[0].RawData != null) ? graphArray[j].Traces[0].RawData.Length : 0;
                            graphArray[j].MarkerReadOut.ThirdLineText.UseExternalFormat = true;
                            double xIndex = m_markerInSymbol[showMarkerIndex - 1].Value;

                            graphArray[j].MarkerReadOut.FirstLineText.FormatedString = markerIndexString + showMarkerIndex + " " + GetXValueString(
                                trace,
                                markerType,
                                xIndex);

                            // A symbol outside the graph's raw points prints dashes. Inside that
                            // range, the readout uses the X and Y parameters that UpdatePolarXY
                            // fills from the trace array.
                            if (xIndex >= 0.0 && xIndex < numValidPoints)
                            {
                                double x = m_markerXArray[showMarkerIndex - 1].Value;
                                double y = m_markerYArray[showMarkerIndex - 1].Value;

                                graphArray[j].MarkerReadOut.SecondLineText.FormatedString = "X: " + x.ToString("F2");
                                graphArray[j].MarkerReadOut.ThirdLineText.FormatedString = "Y: " + y.ToString("F2");
                            }
                            else
                            {
                                graphArray[j].MarkerReadOut.SecondLineText.FormatedString = "X: ---";
                                graphArray[j].MarkerReadOut.ThirdLineText.FormatedString = "Y: ---";
                            }
                        }
                        else
                        {
                            string markerIndexString = (markerType == MarkerType.Normal) ? "Mkr" : "ΔMkr";

                            graphArray[j].MarkerReadOut.FirstLineText.FormatedString = markerIndexString + showMarkerIndex + " " + GetXValueString(
                                    trace,
                                    markerType,
                                    tempX);
                            graphArray[j].MarkerReadOut.SecondLineText.FormatedString = m_markerYArray[showMarkerIndex - 1].Value.ToString("F2") + GetYUnitString(
                                    trace,
                                    (MarkerType)m_markerTypeArray[showMarkerIndex - 1].Value,
                                    (MeasResultsType)m_measType.Value);
                            // For Current and TestPoint, the line just built is replaced by a
                            // scaled value with its unit or exponent suffix, so the plain F2 value
                            // with its unit remains only for the other result types.
                            if ((MeasResultsType)m_measType.Value == MeasResultsType.Current)
                            {
                                double temp_y;
                                temp_y = m_markerYArray[showMarkerIndex - 1].Value;
                                graphArray[j].MarkerReadOut.SecondLineText.FormatedString = mWGetYUnitString(
                                    trace,
                                    (MarkerType)m_markerTypeArray[showMarkerIndex - 1].Value,
                                    (MeasResultsType)m_measType.Value, temp_y);
                            }
                            else if ((MeasResultsType)m_measType.Value == MeasResultsType.TestPoint)
                            {
                                double temp_y1;
                                temp_y1 = m_markerYArray[showMarkerIndex - 1].Value;
                                graphArray[j].MarkerReadOut.SecondLineText.FormatedString = NullGetYUnitString(
                                    trace,
                                    (MarkerType)m_markerTypeArray[showMarkerIndex - 1].Value,
                                    (MeasResultsType)m_measType.Value, temp_y1);
                            }
                        }
                    }
                }
            ((GTCDrawEngineAdapter)graphArray[j]).Invalidate(false);
            }
        }

        /// <summary>
        /// For each marker that is on, redraws the graph list of its trace with that marker in the
        /// readout. A list used by several markers is drawn once per marker, so its readout ends on
        /// the highest-numbered one.
        /// </summary>
        private void UpdateTraceOnAllGraphs()
        {          
            for (int i = 0; i < MARKER_NUM; i++)
            {
                bool show = GetMarkerStateByIndex(i);
                    
                if (show)
                {
                    MarkerTrace trace = GetTraceByIndex(i);
                    List<DisplayBase> graphArray = GetGraphByIndex(i);
                    UpdateTraceOnGraph(graphArray, trace, false, i + 1);
                }
            }
        }
        // update peak position in y direction for selected marker and marker's readout. 
        // update x position for all markers
        private void UpdateMarkers()
        {
            // IQ polar X and Y are refreshed first, so the readouts written afterwards format
            // current values.
            UpdatePolarXYAll();
            UpdateTraceOnAllGraphs();
            // update peak stuff for selected marker
            MarkerTrace traceSelected = this.GetTraceSelected();
            // The selected marker's graphs are drawn last, so their readout shows the selected
            // marker rather than the last marker from the loop above.
            List<DisplayBase> graphSelected = this.GetGraphSelected();
            this.UpdateTraceOnGraph(graphSelected, traceSelected);
        }

       /// <summary>
       /// Redraws the markers after a trace refresh only when some marker is on, doing the work
       /// through SafeBeginInvoke on the view container.
       /// </summary>
       void CodeDomainGraph_TraceRefreshed(object sender, EventArgs e)
        {
            if(m_isAnyMarkerOn.Value)
                ControlsHelper.SafeBeginInvoke(m_cdp1xEvdoViewContainer, delegate()
                                                                        {
                                                                            UpdateMarkers();
                                                                        });
        }
        /// <summary>
        /// sync the values of properties of panels and DataObjects
        /// </summary>
        private void SyncPanelsToDataObjects()
        {
            UpdateActiveFunction();
        }

        /// <summary>
        /// Acts only with I/Q combined off. It refreshes the marker on each plot of the pairs when
        /// the marker is on, and sets the readout of each even (I) plot to the marker's state. With
        /// combined on it does nothing.
        /// </summary>
        private void UpdateCodeDomain(List<DisplayBase> graphArray, int markerIndex)
        {
            if (!IsIQCombined())
            {
                for (int i = 0; i < graphArray.Count; i++)
                {
                    bool markerState = m_markerStateArray[markerIndex - 1].Value;
                    if (markerState)
                    {
                        this.UpdateGraphForCodeDomain(graphArray[i], i, markerIndex - 1);
                    }
                    // The readout of the Q plot of each pair is not changed here.
                    if ((i % 2) == 0)
                        graphArray[i].MarkerReadOut.Visible = markerState;
                }
            }
        }

        /// <summary>
        /// Pushes the new selected number to the graphs of the selected marker's trace and
        /// refreshes the code-domain plots for it. Only after that does it point the active
        /// function at the marker.
        /// </summary>
        private void SelectedMarker_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(m_cdp1xEvdoViewContainer, delegate()
                                                                           {
            List<DisplayBase> graphArray = this.GetGraphSelected();
            SetSelectedMarker(graphArray, m_selectedMarker.Value);
            MarkerTrace traceSelected = this.GetTraceSelected();
            if (traceSelected == MarkerTrace.CdpError || traceSelected == MarkerTrace.CdeError)
            {
                UpdateCodeDomain(graphArray, m_selectedMarker.Value);
            }
            // last task is to sync the values of properties of panels and DataObjects
            this.SyncPanelsToDataObjects();
                                                                           }
                                                                      );
        }

        // only one marker x position changed
        private void MarkerAbsXArray_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(m_cdp1xEvdoViewContainer, delegate()
                                                                       {
            IDoubleParameter source = (IDoubleParameter)sender;
            // The sender's Key is parsed as the 0-based marker index.
            int index = int.Parse(source.Key);
            List<DisplayBase> graphSelected = this.GetGraphSelected();

            // X is written without the doubling or slot scaling that UpdateTraceOnGraph applies; Y
            // follows the same Normal and delta rules as that method.
            SetAbsX(graphSelected, source.Value, index);
                // if this is delta marker
            if (!m_markerTypeArray[index].Value.Equals(MarkerType.Delta))
            {
                SetY(graphSelected, m_markerYArray[index].Value, index);
            }
            else
            {
                int refIndex = m_relativeToArray[index].Value - 1;
                // If either Y is NaN, the graph computes the delta itself; otherwise Y is read
                // from the marker's own trace at its rounded trace index.
                if (Double.IsNaN(m_markerYArray[index].Value) || Double.IsNaN(m_markerYArray[refIndex].Value))
                {
                    UpdateGraph(graphSelected, index);
                }
                else
                {
                    double value = m_traceArray[m_fakeMarkerTraceArray[index].Value - 1].Value[(int)Math.Round(m_markerXIndexArray[index].Value)];
                    SetY(graphSelected, value, index);

                }
            }
                                                                       }
                                                            );
        }

        private void MarkerStateArray_ValueChanged(object sender, EventArgs e)
        {
            // Only re-points the active function. The marker state is read by the drawing code the
            // next time it runs.
            ControlsHelper.SafeBeginInvoke(m_cdp1xEvdoViewContainer, delegate()
                     {
            // last task is to sync the values of properties of panels and DataObjects
            this.SyncPanelsToDataObjects();
                     });
        }

        // fired when marker type changed
        private void MarkerType_ValueChanged(object sender, EventArgs e)
        {
            // Maps the new type to a graph mode on the graphs of this marker's own trace. Normal
            // gives On for IQ polar and Relative elsewhere, Delta gives DeltaSpot or Delta, Off
            // gives Off, and any other type throws.
            ControlsHelper.SafeBeginInvoke(m_cdp1xEvdoViewContainer, delegate()
                 {
            IEnumParameter source = (IEnumParameter)sender;
            int index = int.Parse(source.Key);
            List<DisplayBase> graphSelected = this.GetGraphByIndex(index);
            MarkerTrace traceSelected = GetTraceByIndex(index);
            if ((MarkerType)source.Value == MarkerType.Normal)
            {
                if (traceSelected == MarkerTrace.IQPolar)
                {
                    SetMarkerType(graphSelected, MarkerMode.On, index);
                }
                else
                {
			        SetMarkerType(graphSelected, MarkerMode.Relative, index);
                }
            }
			else if ((MarkerType)source.Value == MarkerType.Delta)
			{
                if (traceSelected == MarkerTrace.IQPolar)
                {
                    SetMarkerType(graphSelected, MarkerMode.DeltaSpot, index);
                }
                else
                {
			        SetMarkerType(graphSelected, MarkerMode.Delta, index);
                }
			}
            else if ((MarkerType)source.Value == MarkerType.Off)
            {
                SetMarkerType(graphSelected, MarkerMode.Off, index);
            }
            else
            {
                throw new Exception("CDP MarkerHandler: Unsupported Marker Type is specified");
            }
            // When this marker's trace is IQ polar and the selected marker is on, the symbol
            // number becomes the active function and this marker's X and Y are refreshed from the
            // trace.
            if (traceSelected == MarkerTrace.IQPolar && GetMarkerStateSelected())
            {
                m_cdp1xEvdoViewContainer.ActiveFunction.SelectedObject = m_markerInSymbol[index];
                UpdatePolarXY(index);
            }
            // last task is to sync the values of properties of panels and DataObjects
            this.SyncPanelsToDataObjects();
                 });
        }

        /// <summary>
        /// returns the graph marker mode corresponding to the marker type and the selected trace
        /// </summary>
        /// <param name="markerType"></param>
        /// <returns></returns>
        private MarkerMode GetMarkerMode(MarkerType markerType)
        {
            // Uses the same mapping as MarkerType_ValueChanged, but the IQ polar test reads the
            // selected marker's trace; an unknown type returns Off.
            MarkerTrace traceSelected = GetTraceSelected();

            if (markerType == MarkerType.Off)
            {
                return MarkerMode.Off;
            }
            else if (markerType == MarkerType.Normal)
            {
                if (traceSelected == MarkerTrace.IQPolar)
                {
                    return MarkerMode.On;
                }
                else
                {
                    return MarkerMode.Relative;
                }
            }
            else if (markerType == MarkerType.Delta)
            {
                if (traceSelected == MarkerTrace.IQPolar)
                {
                    return MarkerMode.DeltaSpot;
                }
                else
                {
                    return MarkerMode.Delta;
                }
            }
            return MarkerMode.Off;
        }

        /// <summary>
        /// get the first marker for the relevant trace and active. If none returned -1
        /// </summary>
        /// <param name="trace"></param>
        /// <returns></returns>
        private int GetFirstActiveMarkerIndexByTrace(MarkerTrace trace)
        {
            // Returns the 1-based number of the lowest marker that is on and uses the given trace,
            // or -1 when no marker does.
            for (int i = 0; i < MARKER_NUM; i++)
            {
                if ((MarkerTrace)m_markerTraceArray[i].Value == trace && m_markerStateArray[i].Value)
                {
                    return i + 1;
                }
            }
            return -1;
        }

        /// <summary>
        /// After a marker leaves a trace, hands that trace's graphs to the lowest remaining active
        /// marker and rewrites their readout for it. If no marker remains, nothing changes.
        /// </summary>
        private void ResetSelectedMarker(MarkerTrace trace)
        {
            List<DisplayBase> graphSelected = this.GetGraphByTrace(trace);

            int firstMarkerIndex = GetFirstActiveMarkerIndexByTrace(trace);
            if (firstMarkerIndex > 0)
            {
                for (int i = 0; i < graphSelected.Count; i++)
                {
                    graphSelected[i].SelectedMarker = firstMarkerIndex;
                    if ((trace == MarkerTrace.CdpError) || (trace == MarkerTrace.CdeError))
                    {
                        this.UpdateGraphForCodeDomain(graphSelected[i], i, firstMarkerIndex - 1);
                        if (!this.IsIQCombined())
                        {
                            if ((i % 2) == 0)
                            {
                                graphSelected[i].MarkerReadOut.Visible = true;
                            }
                        }

                    }

                    MarkerType markerType = (MarkerType)m_markerTypeArray[firstMarkerIndex - 1].Value;

                    double tempX;
                    bool iqCombinedOff1 = !IsIQCombined();
                    if (((MarkerTrace)m_markerTraceArray[firstMarkerIndex - 1].Value == MarkerTrace.CdpError ||
                        (MarkerTrace)m_markerTraceArray[firstMarkerIndex - 1].Value == MarkerTrace.CdeError) &&
                      (iqCombinedOff1))
                        tempX = m_markerXArray[firstMarkerIndex - 1].Value * 2;
                    else
                        tempX = m_markerXArray[firstMarkerIndex - 1].Value;

                    // The readout prefix is always Mkr here, and its X follows the same doubling
                    // rule as UpdateTraceOnGraph.
                    graphSelected[i].MarkerReadOut.FirstLineText.FormatedString = "Mkr" + firstMarkerIndex + " " + GetXValueString(trace, markerType, tempX);
                    graphSelected[i].MarkerReadOut.SecondLineText.FormatedString = m_markerYArray[firstMarkerIndex - 1].Value.ToString("F2") +
                            GetYUnitString(trace, (MarkerType)m_markerTypeArray[firstMarkerIndex - 1].Value, (MeasResultsType)m_measType.Value);

                }
            }
        }


        /// <summary>
        /// Moves a marker from one trace to another. The order matters: the marker is switched off
        /// on the old graphs, the old graphs get a new selected marker, the new graphs get the
        /// trace data, mode and selection, and finally the position is reset.
        /// </summary>
        private void MarkerTrace_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(m_cdp1xEvdoViewContainer, delegate()
                 {
            // The index comes from the sender's position in the array and is 0-based.
            int index = m_fakeMarkerTraceArray.FindIndex(sender);
            IIntParameter source = (IIntParameter)sender;
            // The fake trace value is the MarkerTrace value plus one, so a previous value of 3
            // names MarkerTrace value 2.
            MarkerTrace lastSelectedTrace = (MarkerTrace)(source.PreviousValue - 1);
            List<DisplayBase> graphSelected = this.GetGraphByTrace(lastSelectedTrace);

            // first turn OFF the markers
            this.SetMarkerType(graphSelected, MarkerMode.Off, index, lastSelectedTrace);

            // for the last selected trace, reset the selected marker
            this.ResetSelectedMarker(lastSelectedTrace);

            // now take care of the GUI
            List<DisplayBase> graphNew = this.GetGraphByIndex(index);
            // Passes the raw fake trace value, so a value of 11 binds the second graph trace.
            this.SetTraces(graphNew, source.Value, index);

            MarkerType markerType = (MarkerType)m_markerTypeArray[index].Value;
            // The mode is taken from the marker's current type, so a marker that was Normal or
            // Delta on the old trace keeps that type on the new one.
            MarkerMode markerMode = this.GetMarkerMode(markerType);
            SetMarkerType(graphNew, markerMode, index);

            //update seletedmarker to graph
            SetSelectedMarker(graphNew, m_selectedMarker.Value);
            //update the readout control
            MarkerTrace ttrace = GetTraceSelected();


            if (ttrace == MarkerTrace.IQPolar)
            {
                if (GetMarkerStateSelected())
                {
                    m_cdp1xEvdoViewContainer.ActiveFunction.SelectedObject = m_markerInSymbol[index];
                    UpdatePolarXY(index);
                }
            }
            else
            {
                // Markers on traces other than IQ polar restart at X 0 on the new trace.
                UpdateXPos(index,0.0);
            }

            // last task is to sync the values of properties of panels and DataObjects
            this.SyncPanelsToDataObjects();
                 });
        }

        /// <summary>
        /// The sender's Key is the 0-based marker index, and the new 1-based reference number goes
        /// to the graphs of the selected marker's trace.
        /// </summary>
        private void MarkerRefTrace_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(m_cdp1xEvdoViewContainer, delegate()
                 {
            IIntParameter source = (IIntParameter)sender;
            int index = int.Parse(source.Key);
            List<DisplayBase> graphSelected = this.GetGraphSelected();

            SetRefNumber(graphSelected, source.Value, index);
            // last task is to sync the values of properties of panels and DataObjects
            this.SyncPanelsToDataObjects();
                 });
        }

        /// <summary>
        /// Stores X, halving it for code-domain traces with I/Q combined off; this is the inverse
        /// of the doubling in UpdateTraceOnGraph.
        /// </summary>
        private void UpdateXPos(int markerIndex, double xPos)
        {
            bool iQCombinedOff = !IsIQCombined();

            if ((((MarkerTrace)m_markerTraceArray[markerIndex].Value == MarkerTrace.CdpError ||
                (MarkerTrace)m_markerTraceArray[markerIndex].Value == MarkerTrace.CdeError)) &&
                (iQCombinedOff))
                m_markerAbsXArray[markerIndex].Value = xPos / 2;
            else
                m_markerAbsXArray[markerIndex].Value = xPos;
        }

        /// <summary>
        /// Refreshes X and Y for every marker assigned to the IQ polar trace, whether or not that
        /// marker is on.
        /// </summary>
        private void UpdatePolarXYAll()
        {
            for (int i = 0; i < MARKER_NUM; i++)
            {
                MarkerTrace traceSelected = (MarkerTrace)m_markerTraceArray[i].Value;
                if (traceSelected == MarkerTrace.IQPolar)
                {
                    UpdatePolarXY(i);
                }
            }
        }

        /// <summary>
        /// The IQ polar trace holds X and Y pairs, so symbol k reads entries 2k and 2k+1. A trace
        /// of 10 values has symbols 0 to 4; symbol 5, or any negative symbol, sets both to NaN.
        /// </summary>
        private void UpdatePolarXY(int markerIndex)
        {
            WcdmaCommonUtil.CopyToArray(m_traceArray[(int)MarkerTrace.IQPolar].Value, ref m_iqPolerTrace);
            int symbIndex = (int)m_markerInSymbol[markerIndex].Value;

            if (symbIndex >= 0 && symbIndex < m_iqPolerTrace.Length / 2)
            {
                m_markerXArray[markerIndex].Value = m_iqPolerTrace[2 * symbIndex];
                m_markerYArray[markerIndex].Value = m_iqPolerTrace[2 * symbIndex + 1];
            }
            else
            {
                m_markerXArray[markerIndex].Value = System.Double.NaN;
                m_markerYArray[markerIndex].Value = System.Double.NaN;
            }
        }

        /// <summary>
        /// Symbol changes matter only for IQ polar markers; on other traces they are ignored.
        /// </summary>
        private void MarkerInSymbol_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(m_cdp1xEvdoViewContainer, delegate()
                 {
            IDoubleParameter source = (IDoubleParameter)sender;
            int index = m_markerInSymbol.FindIndex(sender);
            MarkerTrace traceSelected = (MarkerTrace)m_markerTraceArray[index].Value;
            if (traceSelected == MarkerTrace.IQPolar)
            {
                UpdatePolarXY(index);
            }
                 });
        }
        #endregion

        #region Marker softkeys button handlers
        // event handlers for marker softkeys
        #region peak search

        private void OnMarkerMax(int markerIndex)
        {
            // markerIndex is 1-based. An Off marker is made Normal first, so the search below
            // finds a type other than Off and runs.
            ControlsHelper.SafeBeginInvoke(m_cdp1xEvdoViewContainer, delegate()
                 {
            if ((MarkerType)m_markerTypeArray[markerIndex - 1].Value == MarkerType.Off)
            {
                m_markerTypeArray[markerIndex - 1].Value = MarkerType.Normal;
            }
            this.JumpMarkerToPeak(markerIndex, MarkerPeakSearchType.Regular);
            this.UpdateMarkers();
                 });
        }

        /// <summary>
        /// Same pattern as OnMarkerMax, searching for the next lower peak; the next three handlers
        /// differ only in the search type.
        /// </summary>
        private void OnMarkerNextLower(int markerIndex)
        {
            ControlsHelper.SafeBeginInvoke(m_cdp1xEvdoViewContainer, delegate()
                 {
            if ((MarkerType)m_markerTypeArray[markerIndex - 1].Value == MarkerType.Off)
            {
                m_markerTypeArray[markerIndex - 1].Value = MarkerType.Normal;
            }
            this.JumpMarkerToPeak(markerIndex, MarkerPeakSearchType.NextLower);
            this.UpdateMarkers();
                 });
        }

        private void OnMarkerNextHigher(int markerIndex)
        {
            ControlsHelper.SafeBeginInvoke(m_cdp1xEvdoViewContainer, delegate()
                 {
            if ((MarkerType)m_markerTypeArray[markerIndex - 1].Value == MarkerType.Off)
            {
                m_markerTypeArray[markerIndex - 1].Value = MarkerType.Normal;
            }
            this.JumpMarkerToPeak(markerIndex, MarkerPeakSearchType.NextHigher);
            this.UpdateMarkers();
                 });
        }

        private void OnMarkerNextLeft(int markerIndex)
        {
            ControlsHelper.SafeBeginInvoke(m_cdp1xEvdoViewContainer, delegate()
                 {
            if ((MarkerType)m_markerTypeArray[markerIndex - 1].Value == MarkerType.Off)
            {
                m_markerTypeArray[markerIndex - 1].Value = MarkerType.Normal;
            }
            this.JumpMarkerToPeak(markerIndex, MarkerPeakSearchType.NextLeft);
            this.UpdateMarkers();
                 });
        }

        private void OnMarkerNextRight(int markerIndex)
        {
            ControlsHelper.SafeBeginInvoke(m_cdp1xEvdoViewContainer, delegate()
                 {
            if ((MarkerType)m_markerTypeArray[markerIndex - 1].Value == MarkerType.Off)
            {
                m_markerTypeArray[markerIndex - 1].Value = MarkerType.Normal;
            }
            this.JumpMarkerToPeak(markerIndex, MarkerPeakSearchType.NextRight);
            this.UpdateMarkers();
                 });
        }

        /// <summary>
        /// Makes markerIndex a delta marker at the trace minimum, then moves the following marker
        /// onto the selected marker's trace at its maximum. With the default references from
        /// SetRefNumber, the delta marker is measured against that maximum.
        /// </summary>
        private void OnMarkerPkToPk(int markerIndex)
        {
            ControlsHelper.SafeBeginInvoke(m_cdp1xEvdoViewContainer, delegate()
                 {
            int index2;
            // Marker 12 pairs with marker 1, the same wrap SetRefNumber uses.
            if (markerIndex == MARKER_NUM)
            {
                index2 = 1;
            }
            else
            {
                index2 = markerIndex + 1;
            }

            m_markerTypeArray[markerIndex - 1].Value = MarkerType.Delta;
            this.JumpMarkerToPeak(markerIndex, MarkerPeakSearchType.Minimum);
            MarkerTrace traceSelected = GetTraceSelected();
            // The partner is given the selected marker's trace, so both markers of the pair search
            // the same trace.
            m_markerTraceArray[index2 - 1].Value = traceSelected;
            JumpMarkerToPeak(index2, MarkerPeakSearchType.Regular);
            this.UpdateMarkers();
                 });
        }

        private void OnMarkerMin(int markerIndex)
        {
            ControlsHelper.SafeBeginInvoke(m_cdp1xEvdoViewContainer, delegate()
                 {
            if ((MarkerType)m_markerTypeArray[markerIndex - 1].Value == MarkerType.Off)
            {
                m_markerTypeArray[markerIndex - 1].Value = MarkerType.Normal;
            }
            JumpMarkerToPeak(markerIndex, MarkerPeakSearchType.Minimum);
            UpdateMarkers();
                 });
        }
        #endregion

        /// <summary>
        /// markerIndex is 1-based; traces other than code domain leave the measurement unchanged.
        /// </summary>
        private void OnMarkerDespread(int markerIndex)
        {
            ControlsHelper.SafeBeginInvoke(m_cdp1xEvdoViewContainer, delegate()
                 {
            InvokePostprocessForMarkerDespread(markerIndex);
                 });
        }
        #endregion

        #region Buttons Events Handlers
        /// <summary>
        /// softkey button click event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MarkerTypeButton_Click(object sender, EventArgs e)
        {
            // Maps the button's data to a type for the selected marker; any other data throws.
            OneOfNSelectionButton typeButton = (OneOfNSelectionButton)sender;

            if ((int)typeButton.ButtonData == MarkerTypeNum.Normal)
            {
                m_markerTypeArray[m_selectedMarker.Value - 1].Value = MarkerType.Normal;
            }
            else if ((int)typeButton.ButtonData == MarkerTypeNum.Delta)
            {
                m_markerTypeArray[m_selectedMarker.Value - 1].Value = MarkerType.Delta;
            }
            else if ((int)typeButton.ButtonData == MarkerTypeNum.Off)
            {
                m_markerTypeArray[m_selectedMarker.Value - 1].Value = MarkerType.Off;
            }
            else
            {
                throw new Exception("CdpWcdma MarkerHandler.cs: MarkerTypeNum does not exist.");
            }
        }
        #endregion

        #region Defined Function calls

        /// <summary>
        /// Wraps each handler in the measurement's delegate types and keeps them in fields so they
        /// can be removed later.
        /// </summary>
        private void CreateImmediateEvents()
        {
            m_markerMaxEventHandler = new MarkerStateFactory.PeakSearchDelegate(OnMarkerMax);
            m_markerNextLowerEventHandler = new MarkerStateFactory.PeakSearchDelegate(OnMarkerNextLower);
            m_markerNextHigherEventHandler = new MarkerStateFactory.PeakSearchDelegate(OnMarkerNextHigher);
            m_markerNextLeftEventHandler = new MarkerStateFactory.PeakSearchDelegate(OnMarkerNextLeft);
            m_markerNextRightEventHandler = new MarkerStateFactory.PeakSearchDelegate(OnMarkerNextRight);
            m_markerPkToPkEventHandler = new MarkerStateFactory.PeakSearchDelegate(OnMarkerPkToPk);
            m_markerMinEventHandler = new MarkerStateFactory.PeakSearchDelegate(OnMarkerMin);
            m_markerDespreadEventHandler = new MarkerStateFactory.MarkerDespreadDelegate(OnMarkerDespread);
        }

        /// <summary>
        /// Subscriptions run inside a try block. An exception is published to MessageLogger as an
        /// error, and any subscriptions after the failing one are skipped.
        /// </summary>
        public void InitializeEvents()
        {
            try
            {
                m_cdp1xEvdoMeasurement.OnMarkerMax += m_markerMaxEventHandler;
                m_cdp1xEvdoMeasurement.OnMarkerNextLower += m_markerNextLowerEventHandler;
                m_cdp1xEvdoMeasurement.OnMarkerNextHigher += m_markerNextHigherEventHandler;
                m_cdp1xEvdoMeasurement.OnMarkerNextLeft += m_markerNextLeftEventHandler;
                m_cdp1xEvdoMeasurement.OnMarkerNextRight += m_markerNextRightEventHandler;
                m_cdp1xEvdoMeasurement.OnMarkerPkToPk += m_markerPkToPkEventHandler;
                m_cdp1xEvdoMeasurement.OnMarkerMin += m_markerMinEventHandler;
                m_cdp1xEvdoMeasurement.OnMarkerDespread += m_markerDespreadEventHandler;
            }
            catch (Exception e)
            {
                MessageLogger.Instance.Publish("MarkerHandler.InitializeEvenst", EventLogEntryType.Error, e.Message.ToString());
            }
        }

        /// <summary>
        /// Removes the measurement delegates and the per-marker parameter connections that the
        /// constructor added. An exception is logged and skips whatever removals come after it.
        /// </summary>
        private void UnInitializeEvents()
        {
            try
            {
                m_cdp1xEvdoMeasurement.OnMarkerMax -= m_markerMaxEventHandler;
                m_cdp1xEvdoMeasurement.OnMarkerNextLower -= m_markerNextLowerEventHandler;
                m_cdp1xEvdoMeasurement.OnMarkerNextHigher -= m_markerNextHigherEventHandler;
                m_cdp1xEvdoMeasurement.OnMarkerNextLeft -= m_markerNextLeftEventHandler;
                m_cdp1xEvdoMeasurement.OnMarkerNextRight -= m_markerNextRightEventHandler;
                m_cdp1xEvdoMeasurement.OnMarkerPkToPk -= m_markerPkToPkEventHandler;
                m_cdp1xEvdoMeasurement.OnMarkerMin -= m_markerMinEventHandler;
                m_cdp1xEvdoMeasurement.OnMarkerDespread -= m_markerDespreadEventHandler;

                // Removes the six connections per marker made in the constructor loop.
                for (int i = 0; i < MARKER_NUM; i++)
                {
                    m_cdp1xEvdoViewContainer.EventConnectionManager.Remove(m_markerTypeArray[i]);
                    m_cdp1xEvdoViewContainer.EventConnectionManager.Remove(m_fakeMarkerTraceArray[i]);
                    m_cdp1xEvdoViewContainer.EventConnectionManager.Remove(m_relativeToArray[i]);
                    m_cdp1xEvdoViewContainer.EventConnectionManager.Remove(m_markerAbsXArray[i]);
                    m_cdp1xEvdoViewContainer.EventConnectionManager.Remove(m_markerStateArray[i]);
                    m_cdp1xEvdoViewContainer.EventConnectionManager.Remove(m_markerInSymbol[i]);
                }

            }
            catch (Exception e)
            {
                MessageLogger.Instance.Publish("MarkerHandler.UnInitializeEvents", EventLogEntryType.Error, e.Message.ToString());
            }
        }
        #endregion

        private delegate void EventHandlerWithArgs(object sender, EventArgs e);
        private delegate void JumpMarkerDelegate(int markerIndex, MarkerPeakSearchType type);
        private delegate void MarkerKeyDelegate(int markerIndex);
    }
}
