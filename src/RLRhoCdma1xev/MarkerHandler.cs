/*
 * Keeps the markers of a reverse-link rho measurement in step between parameters in a shared data
 * dictionary and the markers drawn on its graphs. The graphs are the combined or I/Q separated
 * code domain power bar graphs, the IQ polar graph, and the mag error, phase error and EVM graphs.
 * The constructor fetches the marker parameters by key and subscribes to their changes.
 * InitializeGraph must then be called once per results view to register that view's graphs and
 * hook their events. Parameter changes, graph selection changes, trace refreshes and peak search
 * commands pass their work to ControlsHelper.SafeBeginInvoke on the view container. That work maps
 * a marker's trace to a graph list and writes X, Y, mode and readout text to those graphs. Marker
 * numbers in m_selectedMarker and the peak search entry points are 1-based, while the parameter
 * arrays and graph Markers collections are 0-based.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Graph;
using Agilent.SA.Data;
using Agilent.SA.Instrument;
using Agilent.Sa.System;
using Agilent.SA.Measurements.DemodMeasUtil;
using Agilent.SA.Measurements.MarkerDepInfos;
using Agilent.SA.PlatformData;
using Xsa.PresentationCommon.ViewHelper;
using Agilent.SA.Measurements;
using Agilent.SA.SystemInternal;
using Agilent.SA.Utils;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Common;
using MarkerMode = Agilent.SA.Graph.MarkerMode;
using DataObject = Keysight.SA.Data.DataObject;


namespace Agilent.SA.Measurements.RLRhoCdma1xev
{
    /// <summary>
    /// Each instance serves one view container and one measurement. Because the constructor
    /// subscribes to parameter and measurement events, Dispose is needed to remove the measurement
    /// and graph subscriptions it adds later.
    /// </summary>
    public class MarkerHandler
    {
        /// <summary>
        /// Every per-marker loop walks this many entries, so each marker parameter array and each
        /// graph's Markers collection must hold at least 12 items.
        /// </summary>
        private const int MARKER_NUM = 12;
        /// <summary>
        /// Bar data shorter than this is not copied into BarValues, so a code domain graph keeps
        /// showing its previous bars until a long enough buffer arrives.
        /// </summary>
        private const int MIN_CODE_SPAN = 64;
        private delegate void EventHandlerWithArgs(object sender, EventArgs e);
        private delegate void JumpMarkerDelegate(int markerIndex, MarkerPeakSearchType type);
        private delegate void MarkerKeyDelegate(int markerIndex);


        /// <summary>
        /// Source of every parameter fetched in the constructor; all marker state lives in these
        /// shared parameters rather than in this class.
        /// </summary>
        private IDataDictionary m_data;
        /// <summary>
        /// Supplies the result views, their graphs, the soft panel base, the active function and
        /// the EventConnectionManager used for subscriptions.
        /// </summary>
        private RLRhoCdma1xevViewContainer m_rhoCdma1xevViewContainer;
        /// <summary>
        /// Raises the immediate peak search commands that InitializeEvents subscribes to.
        /// </summary>
        private RLRhoCdma1xevMeasurement m_rhoCdma1xevMeasurement;

        /// <summary>
        /// The graph lists stay empty until InitializeGraph sees the matching view, so loops over
        /// an uninitialized list do nothing.
        /// </summary>
        private List<DisplayBase> m_graphCdpCombined;
        private List<DisplayBase> m_graphCdpSeperated;
        private List<DisplayBase> m_graphIqPolar;
        private List<DisplayBase> m_graphHsdpaMagError;
        private List<DisplayBase> m_graphHsdpaPhaseError;
        private List<DisplayBase> m_graphHsdpaEvm;

        // marker parameters
        private IDoubleParameterArray m_markerXArray;
        /// <summary>
        /// Marker X in trace units. For a CDP marker in the separated view it holds half the
        /// graph's bar position, because that view has two bars per code.
        /// </summary>
        private IDoubleParameterArray m_markerAbsXArray;
        private IDoubleParameterArray m_markerXIndexArray;
        private IDoubleParameterArray m_markerYArray;
        private IIntParameter m_selectedMarker;
        private IEnumParameterArray m_markerTypeArray;
        private IEnumParameterArray m_markerTraceArray;
        /// <summary>
        /// Holds the marker trace as a 1-based integer; the code subtracts 1 both to index
        /// m_traceArray and to turn the previous value into a MarkerTrace.
        /// </summary>
        private IIntParameterArray m_fakeMarkerTraceArray;
        /// <summary>
        /// 1-based number of the marker a delta marker refers to; 1 is subtracted before indexing
        /// m_markerYArray.
        /// </summary>
        private IIntParameterArray m_relativeToArray;
        private IBooleanParameterArray m_markerStateArray;
        private IBooleanParameter m_markerCoupling;
        private IBooleanParameterArray m_continuousPeakSearch;
        private IBooleanParameter m_isAnyMarkerOn;
        /// <summary>
        /// Result traces indexed by the integer value of MarkerTrace, as returned by
        /// MarkerTraceToIndex.
        /// </summary>
        private SAListParameterArray<double> m_traceArray;

        // Marker in CDP IQ Polar parameter
        private IDoubleParameterArray m_markerInChip;

        private IOnOffParameter IQCombinedPowerBarGraph; // For CDP graph to specify I/Q combined or separated view
        /// <summary>
        /// With Bit order, code numbers come from the bar index directly; with any other order they
        /// pass through ReverseOrder.
        /// </summary>
        private IEnumParameter m_CodeOrder;
        private IOnOffParameter m_consolidatedMarker;
        

        //For Cdp polar graph
        private IDoubleParameter m_xDelta;

        //Single slot parameters
        private IListParameter m_hsdpSingleSlotActiveState;
        /// <summary>
        /// Per-bar list whose entries GetChannelConfig reads as the symbol width used to divide or
        /// wrap the code index.
        /// </summary>
        private IListParameter m_hsdpSingleSlotSymbolWidth;
        /// <summary>
        /// Per-bar list whose entries GetChannelConfig reads as the symbol rate in symbols per
        /// second.
        /// </summary>
        private IListParameter m_hsdpSingleSlotBitsPerSymbol;

        // delegates of event functions
        private MarkerStateFactory.PeakSearchDelegate m_markerMaxEventHandler;
        /// <summary>
        /// Each peak search delegate is kept in a field so that UnInitializeEvents removes the same
        /// instance that InitializeEvents added.
        /// </summary>
        private MarkerStateFactory.PeakSearchDelegate m_markerMinEventHandler;
        private MarkerStateFactory.PeakSearchDelegate m_markerNextLowerEventHandler;
        private MarkerStateFactory.PeakSearchDelegate m_markerNextHigherEventHandler;
        private MarkerStateFactory.PeakSearchDelegate m_markerNextLeftEventHandler;
        private MarkerStateFactory.PeakSearchDelegate m_markerNextRightEventHandler;
        private MarkerStateFactory.PeakSearchDelegate m_markerPkToPkEventHandler;


        /// <summary>
        /// Reused buffers filled by WcdmaCommonUtil.CopyToArray; several methods share them, so
        /// their content is whatever the most recent copy left there.
        /// </summary>
        private double[] m_peakSearchTrace = null;
        private double[] m_symbolWidth = null;
        private double[] m_hsdpActiveState = null;
        private double[] m_BitsPerSymbol = null;
        /// <summary>
        /// Interleaved polar trace: point k has its X at element 2k and its Y at element 2k+1.
        /// </summary>
        private double[] m_iqPolerTrace;

        /// <summary>
        /// Only points the active function at the selected marker's parameter.
        /// </summary>
        private void SoftPanelCreation()
        {
            SyncPanelsToDataObjects();
        }

        /// <summary>
        /// The order matters. Parameters are fetched first because every subscription below needs
        /// them. CreateImmediateEvents runs before InitializeEvents so that real delegates rather
        /// than null fields are added to the measurement's events.
        /// </summary>
        public MarkerHandler(IDataDictionary dataContainer,
                             RLRhoCdma1xevViewContainer parentMeasView,
                             RLRhoCdma1xevMeasurement theMeas)
        {
            // Only references are kept here; graph lists are created empty below and filled later
            // by InitializeGraph.
            m_data = dataContainer;
            m_rhoCdma1xevViewContainer = parentMeasView;
            m_rhoCdma1xevMeasurement = theMeas;

            // create marker parameter array list
            m_markerXArray = m_data.SafeGet<IDoubleParameterArray>("MarkerXValue");
            // The remaining lookups all use the same data dictionary; a key that does not match
            // leaves the field with whatever SafeGet returns.
            m_markerAbsXArray = m_data.SafeGet<IDoubleParameterArray>("MarkerAbsX");
            m_markerXIndexArray = m_data.SafeGet<IDoubleParameterArray>("MarkerXPosition");
            m_markerYArray = m_data.SafeGet<IDoubleParameterArray>("MarkerYValue");
            m_selectedMarker = m_data.SafeGet<IIntParameter>("SelectedMarker");
            m_markerTypeArray = m_data.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
            m_markerTraceArray = m_data.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
            // The trace change handler is tied to this integer array, not to m_markerTraceArray,
            // so MarkerTrace_ValueChanged receives an IIntParameter with a usable PreviousValue.
            m_fakeMarkerTraceArray = m_data.SafeGet<IIntParameterArray>("FakeMarkerTrace");
            m_relativeToArray = m_data.SafeGet<IIntParameterArray>("ReferenceTo");
            m_markerStateArray = m_data.SafeGet<IBooleanParameterArray>("MarkerState");
            m_markerCoupling = m_data.SafeGet<IBooleanParameter>("CoupleMarkers");
            m_isAnyMarkerOn = m_data.SafeGet<IBooleanParameter>("IsAnyMarkerOn");
            m_continuousPeakSearch = m_data.SafeGet<IBooleanParameterArray>("ContinuousPeakSearch");
            // All peak searches and delta Y lookups read from this array.
            m_traceArray = m_data.SafeGet<SAListParameterArray<double>>("MeasReadFetchResults");

            // Polar markers are positioned by chip value instead of by m_markerAbsXArray.
            m_markerInChip = m_data.SafeGet<IDoubleParameterArray>("MarkerChip");

            IQCombinedPowerBarGraph = m_data.SafeGet<IOnOffParameter>("RhoCdma1xev_Disp_I/Q Combined Power Bar");
            m_CodeOrder = m_data.SafeGet<IEnumParameter>("RhoCdma1xev_Disp_Code Order");
            m_xDelta = m_data.SafeGet<IDoubleParameter>("X Delta");
            m_hsdpSingleSlotSymbolWidth = m_data.SafeGet<IListParameter>("RLRHO_CODE_SYMBOL_WIDTH");
            m_hsdpSingleSlotActiveState = m_data.SafeGet<IListParameter>("RLRHO_CODE_ACTIVE_STATES");
            m_hsdpSingleSlotBitsPerSymbol = m_data.SafeGet<IListParameter>("RLRHO_CODE_SYMBOL_RATE");
            m_consolidatedMarker = m_data.SafeGet<IOnOffParameter>("RhoCdma1xev_Disp Consolidated Marker");
            // Creating all six lists here means GetGraphByTrace never returns null, only possibly
            // an empty list.
            m_graphCdpCombined = new List<DisplayBase>();
            m_graphCdpSeperated = new List<DisplayBase>();
            m_graphIqPolar = new List<DisplayBase>();
            m_graphHsdpaMagError = new List<DisplayBase>();
            m_graphHsdpaPhaseError = new List<DisplayBase>();
            m_graphHsdpaEvm = new List<DisplayBase>();

            // Add selected marker value change event handler
            m_rhoCdma1xevViewContainer.EventConnectionManager.Add(m_selectedMarker, SelectedMarker_ValueChanged);

            // Add immediate command event handlers and initialize immediate command functions
            CreateImmediateEvents();
            // Public and also callable from outside; a second call would add the same delegates to
            // the measurement's events again.
            InitializeEvents();

            // Add Marker Type and Marker Trace value change event handlers
            for (int i = 0; i < MARKER_NUM; i++)
            {
                // Six subscriptions per marker, for each of the 12 markers, all handled through
                // the container's EventConnectionManager.
                m_rhoCdma1xevViewContainer.EventConnectionManager.Add(m_markerTypeArray[i], MarkerType_ValueChanged);
                // The 1-based integer trace parameter drives trace changes; see
                // MarkerTrace_ValueChanged.
                m_rhoCdma1xevViewContainer.EventConnectionManager.Add(m_fakeMarkerTraceArray[i], MarkerTrace_ValueChanged);
                m_rhoCdma1xevViewContainer.EventConnectionManager.Add(m_relativeToArray[i], MarkerRefTrace_ValueChanged);
                m_rhoCdma1xevViewContainer.EventConnectionManager.Add(m_markerAbsXArray[i], MarkerAbsXArray_ValueChanged);
                m_rhoCdma1xevViewContainer.EventConnectionManager.Add(m_markerStateArray[i], MarkerStateArray_ValueChanged);
                m_rhoCdma1xevViewContainer.EventConnectionManager.Add(m_markerInChip[i], MarkerInChip_ValueChanged);
            }

            // Leaves the active function on the selected marker's X parameter, or on its chip
            // parameter when it is a polar marker.
            SoftPanelCreation();
        }

        #region GRAPH INIT AND RELATED MARKER PROCESSING

        /// <summary>
        /// Registers the graphs of one results view and hooks their events. Each call appends to
        /// the lists and adds the handlers again, so calling it twice for the same view type leaves
        /// those graphs listed and hooked twice. Reference numbers and trace bindings are applied
        /// only to the graphs gathered in this call.
        /// </summary>
        internal void InitializeGraph(ResultsView rv)
        {
            // Collects just this call's graphs so that SetRefNumber touches only newly registered
            // graphs.
            List<DisplayBase> markerUpdatingGraphs = new List<DisplayBase>();
            if (rv is CdpAndMetricsIqCombinedView)
            {
                // The combined view uses its selection and X events; its readout visibility is not
                // forced here as it is for the separated view.
                m_graphCdpCombined.Add(m_rhoCdma1xevViewContainer.CdpIqCombinedView.CdpGraph.CodeDomainOvsfGraph as DisplayBase);
                markerUpdatingGraphs.AddRange(m_graphCdpCombined);

                HookMarkerNumChangedEvent(m_graphCdpCombined, CdpCombinedGraph_SelectMarkerNumChanged);
                HookMarkerXChangedEvent(m_graphCdpCombined, CodeDomain_SelectMarkerXChanged);
            }
            else if (rv is CdpAndMetricsView)
            {
                m_graphCdpSeperated.Add(m_rhoCdma1xevViewContainer.CdpIqSeparatedView.CdpGraph.CdpOvsfGraphIPhase as DisplayBase);
                m_graphCdpSeperated.Add(m_rhoCdma1xevViewContainer.CdpIqSeparatedView.CdpGraph.CdpOvsfGraphQPhase as DisplayBase);
                markerUpdatingGraphs.AddRange(m_graphCdpSeperated);

                HookMarkerNumChangedEvent(m_graphCdpSeperated, CdpSeparatedGraph_SelectMarkerNumChanged);
                HookMarkerXChangedEvent(m_graphCdpSeperated, CodeDomain_SelectMarkerXChanged);
                //Show marker readout text in the graph
                for (int j = 0; j < m_graphCdpSeperated.Count; j++)
                {
                    // Readouts on both separated graphs are made externally controllable, so
                    // SetMarkerType and UpdateCodeDomain decide when they show.
                    m_graphCdpSeperated[j].MarkerReadOut.IsExternalVisibleControl = true;
                }

                // Starts all 12 markers in the Off mode on both separated graphs until marker type
                // changes turn them on.
                for (int j = 0; j < MARKER_NUM; j++)
                {
                    SetMarkerType(m_graphCdpSeperated, MarkerMode.Off, j);
                }
            }
            else if (rv is RhoCdma1xevPolarView)
            {
                // The polar graph gets only a selection handler; its marker position is driven by
                // the chip parameters rather than by graph X changes.
                m_graphIqPolar.Add(m_rhoCdma1xevViewContainer.PolarView.PolarGraphControl.DefaultGraph);
                markerUpdatingGraphs.AddRange(m_graphIqPolar);

                // No X changed handler is hooked for the polar graph, so dragging there does not
                // write m_markerAbsXArray.
                HookMarkerNumChangedEvent(m_graphIqPolar, IqPolarGraph_SelectMarkerNumChanged);
            }
            else if (rv is RhoCdma1xevQuadView)
            {
                // All three quad graphs share CodeDomain_SelectMarkerXChanged, which resolves the
                // target graphs from the selected marker's trace, not from the sender.
                m_graphHsdpaMagError.Add(m_rhoCdma1xevViewContainer.QuadView.MagErrorGraphControl.DefaultGraph);
                markerUpdatingGraphs.AddRange(m_graphHsdpaMagError);
                m_graphHsdpaPhaseError.Add(m_rhoCdma1xevViewContainer.QuadView.PhaseErrorGraphControl.DefaultGraph);
                markerUpdatingGraphs.AddRange(m_graphHsdpaPhaseError);
                m_graphHsdpaEvm.Add(m_rhoCdma1xevViewContainer.QuadView.EvmGraphControl.DefaultGraph);
                markerUpdatingGraphs.AddRange(m_graphHsdpaEvm);

                HookMarkerNumChangedEvent(m_graphHsdpaMagError, MagErrorGraph_SelectMarkerNumChanged);
                HookMarkerNumChangedEvent(m_graphHsdpaPhaseError, PhaseErrorGraph_SelectMarkerNumChanged);
                HookMarkerNumChangedEvent(m_graphHsdpaEvm, EvmGraph_SelectMarkerNumChanged);
                HookMarkerXChangedEvent(m_graphHsdpaMagError, CodeDomain_SelectMarkerXChanged);
                HookMarkerXChangedEvent(m_graphHsdpaPhaseError, CodeDomain_SelectMarkerXChanged);
                HookMarkerXChangedEvent(m_graphHsdpaEvm, CodeDomain_SelectMarkerXChanged);

            }

            // Set marker reference number
            SetRefNumber(markerUpdatingGraphs);

            // Subscribe trace refreshing event
            HookTraceRefreshEventToGraphs(rv);
        }

        /// <summary>
        /// Binds every marker to the graph's first trace and chains reference numbers so that each
        /// marker refers to the next one. For marker index j, RefNumber is j + 2, which is the next
        /// 1-based marker number. For example, index 0 (Mkr1) refers to 2 and index 10 (Mkr11)
        /// refers to 12. The last index, 11 (Mkr12), wraps to 1.
        /// </summary>
        private void SetRefNumber(List<DisplayBase> graphArray)
        {
            int size = graphArray.Count;
            for (int i = 0; i < size; i++)
            {
                for (int j = 0; j < MARKER_NUM; j++)
                {
                    (graphArray[i].Markers[j] as BasicMarker).TraceData = graphArray[i].Traces[0];
                    // Only the last marker takes the wrap-around branch.
                    if (j != (MARKER_NUM - 1))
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
        /// Adds the same handler to every graph in the list; an empty list hooks nothing.
        /// </summary>
        private void HookMarkerNumChangedEvent(List<DisplayBase> graphArray, EventHandler selectMarkerNumChanged)
        {
            int size = graphArray.Count;
            for (int i = 0; i < size; i++)
            {
                graphArray[i].SelectMarkerNumChanged += selectMarkerNumChanged;
            }
        }

        /// <summary>
        /// Same pattern as HookMarkerNumChangedEvent, for X position changes of the selected
        /// marker.
        /// </summary>
        private void HookMarkerXChangedEvent(List<DisplayBase> graphArray, EventHandler selectMarkerXChanged)
        {
            int size = graphArray.Count;
            for (int i = 0; i < size; i++)
            {
                graphArray[i].SelectMarkerXChanged += selectMarkerXChanged;
            }
        }

        /// <summary>
        /// Subscribes to the graph control that owns the trace, not to the DisplayBase objects, so
        /// one refresh event can update markers on every graph of that control.
        /// </summary>
        private void HookTraceRefreshEventToGraphs(ResultsView rv)
        {
            EventHandler graphTraceRefreshedHandler = ModAccuracyGraph_TraceRefreshed;
            // The checks are independent ifs rather than else-if, so each matching view type adds
            // its own subscription.
            if (rv is CdpAndMetricsIqCombinedView)
            {
                m_rhoCdma1xevViewContainer.CdpIqCombinedView.CdpGraph.TraceRefreshed += graphTraceRefreshedHandler;
            }
            if (rv is CdpAndMetricsView)
            {
                m_rhoCdma1xevViewContainer.CdpIqSeparatedView.CdpGraph.TraceRefreshed += graphTraceRefreshedHandler;
            }
            if (rv is RhoCdma1xevPolarView)
            {
                m_rhoCdma1xevViewContainer.PolarView.PolarGraphControl.TraceRefreshed += graphTraceRefreshedHandler;
            }
            if (rv is RhoCdma1xevQuadView)
            {
                m_rhoCdma1xevViewContainer.QuadView.MagErrorGraphControl.TraceRefreshed += graphTraceRefreshedHandler;
                m_rhoCdma1xevViewContainer.QuadView.PhaseErrorGraphControl.TraceRefreshed += graphTraceRefreshedHandler;
                m_rhoCdma1xevViewContainer.QuadView.EvmGraphControl.TraceRefreshed += graphTraceRefreshedHandler;
            }
        }

        /// <summary>
        /// Mirrors HookMarkerNumChangedEvent, and must receive the same handler to remove it.
        /// </summary>
        private void UnHookMarkerNumChangedEvent(List<DisplayBase> graphArray, EventHandler selectMarkerNumChanged)
        {
            int size = graphArray.Count;
            for (int i = 0; i < size; i++)
            {
                graphArray[i].SelectMarkerNumChanged -= selectMarkerNumChanged;
            }
        }

        private void UnHookMarkerXChangedEvent(List<DisplayBase> graphArray, EventHandler selectMarkerXChanged)
        {
            int size = graphArray.Count;
            for (int i = 0; i < size; i++)
            {
                graphArray[i].SelectMarkerXChanged -= selectMarkerXChanged;
            }
        }

        /// <summary>
        /// Unhooks from every view the container currently exposes, based on whether the view is
        /// non-null rather than on which views InitializeGraph saw.
        /// </summary>
        private void UnHookTraceRefreshEventToGraphs()
        {
            EventHandler graphTraceRefreshedHandler = ModAccuracyGraph_TraceRefreshed;
            // A view that was never created is skipped, which avoids dereferencing its graph
            // control.
            if (m_rhoCdma1xevViewContainer.CdpIqCombinedView != null)
            {
                m_rhoCdma1xevViewContainer.CdpIqCombinedView.CdpGraph.TraceRefreshed -= graphTraceRefreshedHandler;
            }
            if (m_rhoCdma1xevViewContainer.CdpIqSeparatedView != null)
            {
                m_rhoCdma1xevViewContainer.CdpIqSeparatedView.CdpGraph.TraceRefreshed -= graphTraceRefreshedHandler;
            }
            if (m_rhoCdma1xevViewContainer.PolarView != null)
            {
                m_rhoCdma1xevViewContainer.PolarView.PolarGraphControl.TraceRefreshed -= graphTraceRefreshedHandler;
            }
            if (m_rhoCdma1xevViewContainer.QuadView != null)
            {
                m_rhoCdma1xevViewContainer.QuadView.MagErrorGraphControl.TraceRefreshed -= graphTraceRefreshedHandler;
                m_rhoCdma1xevViewContainer.QuadView.PhaseErrorGraphControl.TraceRefreshed -= graphTraceRefreshedHandler;
                m_rhoCdma1xevViewContainer.QuadView.EvmGraphControl.TraceRefreshed -= graphTraceRefreshedHandler;
            }
        }

        /// <summary>
        /// selectedMarker is a 1-based marker number, passed unchanged to each graph.
        /// </summary>
        private void SetSelectedMarker(List<DisplayBase> graphArray, int selectedMarker)
        {
            int size = graphArray.Count;
            for (int i = 0; i < size; i++)
            {
                graphArray[i].SelectedMarker = selectedMarker;
            }
        }

        /// <summary>
        /// markerIndex is 0-based; the value is written to every graph in the list without any
        /// scaling.
        /// </summary>
        private void SetAbsX(List<DisplayBase> graphArray, double absX, int markerIndex)
        {
            int size = graphArray.Count;
            for (int i = 0; i < size; i++)
            {
                //phase and magnitude error's marker
                graphArray[i].Markers[markerIndex].X = absX;
            }
        }

        /// <summary>
        /// Writes the same Y to marker markerIndex on every graph in the list.
        /// </summary>
        private void SetY(List<DisplayBase> graphArray, double y, int markerIndex)
        {
            int size = graphArray.Count;
            for (int i = 0; i < size; i++)
            {
                graphArray[i].Markers[markerIndex].Y = y;
            }
        }

        /// <summary>
        /// Lets each graph recompute the marker itself; used when a delta marker has no usable Y
        /// value.
        /// </summary>
        private void UpdateGraph(List<DisplayBase> graphArray, int markerIndex)
        {
            int size = graphArray.Count;
            for (int i = 0; i < size; i++)
            {
                graphArray[i].Markers[markerIndex].Update();
            }
        }

        /// <summary>
        /// Sets the mode on every graph and, in the separated code domain case, controls readout
        /// visibility. The visibility test uses the selected marker's trace, not the trace of
        /// marker markerIndex. A non-Off mode shows the readout only on even-indexed (I-phase)
        /// graphs. Off hides it on every graph in the list.
        /// </summary>
        private void SetMarkerType(List<DisplayBase> graphArray, MarkerMode markerType, int markerIndex)
        {
            int size = graphArray.Count;
            for (int i = 0; i < size; i++)
            {
                graphArray[i].Markers[markerIndex].Mode = markerType;
                // Read inside the loop, so each graph tests the same selected marker's trace.
                MarkerTrace currTrace = GetTraceSelected();
                // Readouts are left alone for the combined view and for traces other than code
                // domain.
                if ((currTrace == MarkerTrace.CdpOvsfTrace) && IsCombined() == false)
                {
                    if (markerType != MarkerMode.Off)
                    {
                        // Only the I-phase graph shows the readout, so a single readout serves
                        // both separated graphs.
                        if (i % 2 == 0)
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

        /// <summary>
        /// Same as the overload above, except that the caller supplies the trace.
        /// MarkerTrace_ValueChanged uses it to turn a marker off on the graphs of its previous
        /// trace, whose readout rules no longer match the selected marker's current trace.
        /// </summary>
        private void SetMarkerType(List<DisplayBase> graphArray, MarkerMode markerType, int markerIndex, MarkerTrace theTrace)
        {
            int size = graphArray.Count;
            for (int i = 0; i < size; i++)
            {
                graphArray[i].Markers[markerIndex].Mode = markerType;
                // Code domain readouts change only when the separated view is active, as in the
                // other overload.
                if ((theTrace == MarkerTrace.CdpOvsfTrace))
                {
                    if (IsCombined() == false)
                    {
                        if (markerType != MarkerMode.Off)
                        {
                            if (i % 2 == 0)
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
        /// Rebinds marker markerIndex to each graph's first trace, but only when that trace has
        /// valid points; otherwise the marker keeps its previous trace binding.
        /// </summary>
        private void SetTraces(List<DisplayBase> graphArray, int markerIndex)
        {
            int traceNum = 0;
            int size = graphArray.Count;
            for (int i = 0; i < size; i++)
            {
                // A trace with zero valid points is skipped.
                if (graphArray[i].Traces[traceNum].NumValidPoints != 0)
                {
                    (graphArray[i].Markers[markerIndex] as BasicMarker).TraceData = graphArray[i].Traces[traceNum];
                }

            }
        }

        /// <summary>
        /// refNumber is stored as given, so it is a 1-based marker number, as in the parameterless
        /// overload.
        /// </summary>
        private void SetRefNumber(List<DisplayBase> graphArray, int refNumber, int markerIndex)
        {
            int size = graphArray.Count;
            for (int i = 0; i < size; i++)
            {
                graphArray[i].Markers[markerIndex].RefNumber = refNumber;
            }
        }

        /// <summary>
        /// Copies the selected marker's X from the graph back into m_markerAbsXArray, halving it
        /// for separated code domain graphs. For example, a bar position of 10 on a separated graph
        /// stores 5. Each graph in turn overwrites the value, so the last graph in the list
        /// determines the stored result.
        /// </summary>
        private void SetSelectMarkerX(List<DisplayBase> graphArray)
        {
            int size = graphArray.Count;
           // Read once before the loop because every graph uses the same view mode.
           bool isNotCombined= !IsCombined();
            for (int i = 0; i < size; i++)
            {
                // m_selectedMarker is 1-based, hence the "- 1" on every array index here.
                if (((MarkerTrace)m_markerTraceArray[m_selectedMarker.Value - 1].Value == MarkerTrace.CdpOvsfTrace) && isNotCombined) 
                {
                    // Halving undoes the two-bars-per-code layout of the separated view.
                    m_markerAbsXArray[m_selectedMarker.Value - 1].Value = graphArray[i].Markers[m_selectedMarker.Value - 1].X / 2.0;
                }
                else 
                {
                    m_markerAbsXArray[m_selectedMarker.Value - 1].Value = graphArray[i].Markers[m_selectedMarker.Value - 1].X;
                }
            }
        }

        #endregion

        #region SUPPORTING FUNCTIONS

        /// <summary>
        /// Converts the on/off display parameter into the combined flag used throughout the class;
        /// only On counts as combined.
        /// </summary>
        private bool IsCombined()
        {
            bool isCombined;
            if (IQCombinedPowerBarGraph.Value == OnOffValue.On)
            {
                // false => "Separate", true => "Combined".
                isCombined = true;
            }
            else
            {
                isCombined = false;
            }
            return isCombined;
        }

        /// <summary>
        /// Matches a graph to a trace by the graph's Name. Each of the five traces has one graph
        /// name; any other pair returns false, so markers on other traces are skipped by
        /// UpdateTraceOnGraph.
        /// </summary>
        private bool IsGraphForTrace(DisplayBase graph, MarkerTrace trace)
        {
            bool result = false;
            if (graph.Name == NameStringMarker.GraphIqMeasuredPolar && trace == MarkerTrace.PolrTrace)
            {
                result = true;
            }
            if (graph.Name == NameStringMarker.GraphCompostieEvm && trace == MarkerTrace.EvmTrace)
            {
                result = true;
            }
            if (graph.Name == NameStringMarker.GraphCompositeMagError && trace == MarkerTrace.MagErrTrace)
            {
                result = true;
            }

            if (graph.Name == NameStringMarker.GraphCompositePhaseError && trace == MarkerTrace.PhaseErrTrace)
            {
                result = true;
            }

            if (graph.Name == NameStringMarker.GraphCodeDomainPower && trace == MarkerTrace.CdpOvsfTrace)
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Maps a trace to the list of graphs that show it. Only the code domain trace depends on
        /// the view mode, choosing between the combined and separated lists; the other traces map
        /// the same way in both branches. Any unlisted trace falls back to the EVM graphs.
        /// </summary>
        private List<DisplayBase> GetGraphByTrace(MarkerTrace trace)
        {
            List<DisplayBase> graphArray;

            // View mode is read on every call, so the mapping follows the current display setting
            // rather than the one in force when a marker was placed.
            if (IsCombined())
            {
                switch (trace)
                {
                    case MarkerTrace.CdpOvsfTrace:
                        {
                            graphArray = m_graphCdpCombined;
                            break;
                        }
                    case MarkerTrace.EvmTrace:
                        {
                            graphArray = m_graphHsdpaEvm;
                            break;
                        }
                    case MarkerTrace.MagErrTrace:
                        {
                            graphArray = m_graphHsdpaMagError;
                            break;
                        }
                    case MarkerTrace.PhaseErrTrace:
                        {
                            graphArray = m_graphHsdpaPhaseError;
                            break;
                        }
                    case MarkerTrace.PolrTrace:
                        {
                            graphArray = m_graphIqPolar;
                            break;
                        }
                    // Unknown traces go to the EVM graphs; the result is never null.
                    default:
                        {
                            graphArray = m_graphHsdpaEvm;
                            break;
                        }
                }
            } /*End of Combined Marker Handler*/
            else
            {
                // Separated view: the code domain trace maps to the two-graph I/Q list.
                switch (trace)
                {
                    case MarkerTrace.CdpOvsfTrace:
                        {
                            graphArray = m_graphCdpSeperated;
                            break;
                        }
                    case MarkerTrace.EvmTrace:
                        {
                            graphArray = m_graphHsdpaEvm;
                            break;
                        }
                    case MarkerTrace.MagErrTrace:
                        {
                            graphArray = m_graphHsdpaMagError;
                            break;
                        }
                    case MarkerTrace.PhaseErrTrace:
                        {
                            graphArray = m_graphHsdpaPhaseError;
                            break;
                        }
                    case MarkerTrace.PolrTrace:
                        {
                            graphArray = m_graphIqPolar;
                            break;
                        }
                    default:
                        {
                            graphArray = m_graphHsdpaEvm;
                            break;
                        }
                }
            } /*End of not Combined Marker Handler*/

            // The returned list may be empty if InitializeGraph has not registered that view.
            return graphArray;
        }

        /// <summary>
        /// Converts the 1-based selected marker number to an index before reading its trace.
        /// </summary>
        private MarkerTrace GetTraceSelected()
        {
            MarkerTrace trace = (MarkerTrace)m_markerTraceArray[m_selectedMarker.Value - 1].Value;
            return trace;
        }

        /// <summary>
        /// index is 0-based here, unlike GetTraceSelected.
        /// </summary>
        private MarkerTrace GetTraceByIndex(int index)
        {
            MarkerTrace trace = (MarkerTrace)m_markerTraceArray[index].Value;
            return trace;
        }

        /// <summary>
        /// Reads the state of the selected marker using its 1-based number.
        /// </summary>
        private bool GetMarkerStateSelected()
        {
            bool state = m_markerStateArray[m_selectedMarker.Value - 1].Value;
            return state;
        }

        private bool GetMarkerStateByIndex(int index)
        {
            bool state = m_markerStateArray[index].Value;
            return state;
        }

        /// <summary>
        /// Combines GetTraceSelected and GetGraphByTrace, so the result follows both the selected
        /// marker's trace and the current view mode.
        /// </summary>
        private List<DisplayBase> GetGraphSelected()
        {
            MarkerTrace trace = GetTraceSelected();
            List<DisplayBase> graphArray = GetGraphByTrace(trace);
            return graphArray;
        }

        /// <summary>
        /// index is 0-based; the result depends on that marker's trace and the current view mode.
        /// </summary>
        private List<DisplayBase> GetGraphByIndex(int index)
        {
            MarkerTrace trace = (MarkerTrace)m_markerTraceArray[index].Value;
            List<DisplayBase> graphArray = GetGraphByTrace(trace);
            return graphArray;
        }

        /// <summary>
        /// Sets every soft key in the collection to Off.
        /// </summary>
        private void ResetNButtonCollection(OneOfNButtonCollection buttonCollection)
        {
            // The collection is enumerated as an ArrayList and each element is cast to SoftKey.
            foreach(SoftKey theButton in buttonCollection as ArrayList)
            {
                theButton.KeyState = SoftKeyStates.Off;
            }
        }

        /// <summary>
        /// Each known trace maps to its own enum value, which is the index into m_traceArray; any
        /// other value falls back to the EVM trace index.
        /// </summary>
        private int MarkerTraceToIndex(MarkerTrace markerTrace)
        {
            switch (markerTrace)
            {
                case MarkerTrace.EvmTrace:
                    return (int)MarkerTrace.EvmTrace;
                case MarkerTrace.MagErrTrace:
                    return (int)MarkerTrace.MagErrTrace;
                case MarkerTrace.PhaseErrTrace:
                    return (int)MarkerTrace.PhaseErrTrace;
                case MarkerTrace.PolrTrace:
                    return (int)MarkerTrace.PolrTrace;
                case MarkerTrace.CdpOvsfTrace:
                    return (int)MarkerTrace.CdpOvsfTrace;
                // Unknown traces read the EVM result trace.
                default:
                    return (int)MarkerTrace.EvmTrace;
            }
        }

        /// <summary>
        /// Runs a peak search for 1-based marker markerIndex and stores the found index in
        /// m_markerXIndexArray. The work is done inside a SafeBeginInvoke callback and is skipped
        /// when the marker's type is Off. The starting point comes from the marker's absolute X.
        /// The search method depends on the trace: the OVSF code domain search, a search without
        /// the continuous comb check for mag and phase error, no search at all for polar, and the
        /// default search otherwise.
        /// </summary>
        private void JumpMarkerToPeak(int markerIndex,MarkerPeakSearchType type)
        {
            // All reads of marker and trace state happen inside the callback.
            ControlsHelper.SafeBeginInvoke(m_rhoCdma1xevViewContainer, () =>
                {
                    // Do not do peak search for the marker with disabled trace
                    if ((MarkerType)m_markerTypeArray[markerIndex - 1].Value != MarkerType.Off)
                    {
                        // These lookups use the 0-based form of the 1-based marker number.
                        List<DisplayBase> graphArray = GetGraphByIndex(markerIndex - 1);
                        MarkerTrace trace = GetTraceByIndex(markerIndex - 1);

                        int xPos;
         
                        bool isNotCombined= !IsCombined(); 
                        // Only code domain markers in the separated view need their position
                        // doubled.
                        bool isOvsfMarker= (MarkerTrace)m_markerTraceArray[markerIndex - 1].Value == MarkerTrace.CdpOvsfTrace & isNotCombined;
                        if (isOvsfMarker)
                        {
                            // Converts the stored code position back to a bar position. For
                            // example, an absolute X of 5 starts the search at bar 10.
                            xPos = (int)((double)m_markerAbsXArray[markerIndex - 1].Value * 2.0);
                        }
                        else
                        {
                            xPos = (int)m_markerAbsXArray[markerIndex - 1].Value;
                        }
                        
                        int index;
                        // The same result trace index serves both branches below.
                        var hsdpaIndex = MarkerTraceToIndex(trace);
                        
                        // Code domain search needs the per-bar active states and symbol widths and
                        // the combined flag in addition to the trace data.
                        if ((MarkerTrace)m_markerTraceArray[markerIndex - 1].Value == MarkerTrace.CdpOvsfTrace)
                        {
                            // Call peak search functions for CodeDomain;
                            WcdmaCommonUtil.CopyToArray(m_traceArray[hsdpaIndex].Value, ref m_peakSearchTrace);
                            // Both lists are copied into shared buffers before the search reads
                            // them.
                            WcdmaCommonUtil.CopyToArray(m_hsdpSingleSlotActiveState.Value, ref m_hsdpActiveState);
                            WcdmaCommonUtil.CopyToArray(m_hsdpSingleSlotSymbolWidth.Value, ref m_symbolWidth);
                            // IsCombined is read again here rather than reusing isNotCombined,
                            // with the same result.
                            index = MarkerPeakSearch.FindPeakIndexOvsfDomain(m_peakSearchTrace, type, xPos, m_hsdpActiveState, m_symbolWidth, IsCombined());
                        }
                        else
                        {
                            // Call peak search function for normal trace
                            WcdmaCommonUtil.CopyToArray(m_traceArray[hsdpaIndex].Value, ref m_peakSearchTrace);

                            // Mag error and phase error pass false as the last argument, which the
                            // existing comment describes as skipping the continuous comb check.
                            if ((MarkerTrace)m_markerTraceArray[markerIndex - 1].Value == MarkerTrace.MagErrTrace ||
                                (MarkerTrace)m_markerTraceArray[markerIndex - 1].Value == MarkerTrace.PhaseErrTrace)
                            {
                                // Call Marker Peak Search WITHOUT continuous Comb check.
                                index = MarkerPeakSearch.FindPeakIndex(m_peakSearchTrace, type, xPos,false);
                            }
                            else if ((MarkerTrace)m_markerTraceArray[markerIndex - 1].Value == MarkerTrace.PolrTrace)
                            {
                                // Polar markers are positioned by chip, so no search is run and
                                // the index is 0.
                                index = 0;
                            }
                            else
                            {
                                // EVM and any other non-polar trace use the default search
                                // overload.
                                index = MarkerPeakSearch.FindPeakIndex(m_peakSearchTrace, type, xPos);
                            }//finding peak


                        }// end of clauses for Marker Peak search

                        // Only the index parameter is written; absolute X and the graph markers
                        // are updated later from other parameters.
                        m_markerXIndexArray[markerIndex - 1].Value = index;
                        

                    }
                });
        }

       private void GetChannelConfig(int codeIndex, out int symbolRate, out int codeNumber, out IqBranchType iqPhase)
        {
            WcdmaCommonUtil.CopyToArray(m_hsdpSingleSlotBitsPerSymbol.Value, ref m_BitsPerSymbol);
            // Any of these conditions stops before the rate list is indexed.
            if (m_BitsPerSymbol.Length == 0 || double.IsNaN(m_BitsPerSymbol[0]) || codeIndex > (m_BitsPerSymbol.Length - 1) || codeIndex < 0)
            {
                // -999 flags an unusable result; GetChannelConfigString then shows the placeholder
                // code text and an empty rate.
                symbolRate = -999;
                codeNumber = -999;
                iqPhase = IqBranchType.I_PHASE;
                return;
            }

            // The stored double is truncated to an integer rate.
            symbolRate = (int)m_BitsPerSymbol[codeIndex];
            // The code level is the number of doublings from this rate up to 1228800.
            int baseCodeLevel = SymbolRateToCodeLevel(symbolRate);
            int baseChannelizationNumber = (int)Math.Pow( 2, baseCodeLevel);  //baseCodeLevel 0 ~ 6; baseChannelizationNumber 1~128

            // The combined view has one bar per code, so there is no I/Q split and the branch is
            // always I.
            if (IsCombined() == true)
            {
                // Combined bar graph
                if ((Enum_RhoCdma1xev_Disp_CodeOrder)m_CodeOrder.Value == Enum_RhoCdma1xev_Disp_CodeOrder.Bit)
                {
                    // Wider symbols wrap the bar index into the base channel range. For example,
                    // with 16 base channels, bar 21 becomes code 5.
                    if (Convert.ToInt32(m_hsdpSingleSlotSymbolWidth.Value[codeIndex]) > 1) { codeNumber = codeIndex % baseChannelizationNumber; }
                    else { codeNumber = codeIndex; }
                }
                else
                {
                    // Non-Bit order first divides the bar index by the symbol width, then
                    // bit-reverses it over the code level.
                    codeIndex = codeIndex / (Convert.ToInt32(m_hsdpSingleSlotSymbolWidth.Value[codeIndex]));
                    // See ReverseOrder for a worked example.
                    codeNumber = ReverseOrder(baseCodeLevel, codeIndex);
                }
                iqPhase = IqBranchType.I_PHASE;
            }
            else
            {
                // Separated bar graph
                iqPhase = (IqBranchType)(codeIndex % 2 == 0 ? 0 : 1);   // Determine branch type I or Q

                if ((Enum_RhoCdma1xev_Disp_CodeOrder)m_CodeOrder.Value == Enum_RhoCdma1xev_Disp_CodeOrder.Bit)
                {
                    // Integer division drops the branch bit. For example, bars 6 and 7 both give
                    // code 3.
                    codeNumber = codeIndex / 2;
                    // Wide symbols wrap into the base channel range, as in the combined branch.
                    if (Convert.ToInt32(m_hsdpSingleSlotSymbolWidth.Value[codeIndex]) > 1) { codeNumber = codeNumber % baseChannelizationNumber; }
                }
                else
                {
                    // Halving first removes the I/Q interleave before dividing by the symbol
                    // width.
                    int tempCodeNumber = codeIndex / 2; // two branch
                    tempCodeNumber = tempCodeNumber / (Convert.ToInt32(m_hsdpSingleSlotSymbolWidth.Value[codeIndex]));
                    // Bit-reverses the code position over baseCodeLevel bits.
                    codeNumber = ReverseOrder(baseCodeLevel, tempCodeNumber);
                }//if
            }//if
        }

        /// <summary>
        /// Returns codeIndex with its lowest baseCodeLevel bits reversed. It peels bits by repeated
        /// division by 2, least significant first, and stops once the quotient is 0 or 1, storing
        /// that quotient as the next bit. It then weights element i by 2^(level-1-i). For example,
        /// with level 3, codeIndex 3 (011) stores bits 1 and 1 and gives 4 + 2 = 6 (110); codeIndex
        /// 1 gives 4 (100).
        /// </summary>
        private int ReverseOrder(int baseCodeLevel, int codeIndex)
        {
            int codeNumber = 0;
            // Unused positions stay 0, which stand for the high zero bits of codeIndex.
            int[] tempRemainder = new int[baseCodeLevel];
            int tempQuotient = codeIndex;
            int tempRemainderInDecimal;
            // With one bit, reversal is the identity, so the value is returned unchanged.
            if(baseCodeLevel == 1) {codeNumber = codeIndex;}
            else
            {
                // Level 0 makes both loops empty, so the result is 0.
                for (int i = 0; i < baseCodeLevel; i++)
                {
                    int remainder = 0;
                    // remainder is the current lowest bit and quotient holds the remaining higher
                    // bits.
                    int quotient = Math.DivRem(tempQuotient,2,out remainder);
                    // Once the quotient is 0 or 1 it is the final bit, so it is stored in the next
                    // slot and peeling stops.
                    if(quotient<=1){
                        tempRemainder[i] = remainder;
                        tempRemainder[i+1]=quotient;
                        break;
                    }
                    else
                    {
                        tempRemainder[i] = remainder;
                        tempQuotient= quotient;
                    }
                }

                // Element 0, the least significant input bit, gets the highest weight, which
                // reverses the bit order.
                for (int i = 0; i < baseCodeLevel; i++)
                {
                    // For example, with level 3, element 0 is weighted by 4, element 1 by 2 and
                    // element 2 by 1.
                    tempRemainderInDecimal = (tempRemainder[i] * (int)Math.Pow(2, baseCodeLevel - i - 1));
                    codeNumber = codeNumber + tempRemainderInDecimal;
                }
            }
            return codeNumber;
        }
        #endregion
        #region UPDATE SOFTPANEL INFOS

        /// <summary>
        /// Opens the marker soft panel with a fixed set of resource numbers and the trace sub-panel
        /// type, then syncs the active function. If every marker type is Off, it switches on the
        /// selected marker's state.
        /// </summary>
        public void MarkerHKeyPressed()
        {
            // The integer arrays and the trailing number are passed through to the panel info
            // unchanged.
            m_rhoCdma1xevViewContainer.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RLRho1xevMarkerPanelInfo),
               new object[] {  new int[] { 28726, 28708, 28708, 28708, 28716, 28717 },
                               new int[] { 28713 },
                               new int[] { 28728, 28728, 28728, 28728, 28728, 28728, 28728,
                                           28728, 28728, 28728, 28728, 28728, 28728 },
                               new int[] { 28714, 28714, 28714, 28714, 28714, 28714, 28714,
                                           28714, 28714, 28714, 28714, 28714, 28714 },
                               typeof(MarkerTracePanelInfo),
                               true,
                               28715}));
            // Runs before the check below, so the active function follows the selected marker even
            // when the method returns early.
            UpdateActiveFunction();
            // Any marker whose type is not Off ends the method here, leaving all states unchanged.
            foreach (IEnumParameter theTypeArrayElem in m_markerTypeArray)
            {
                if ((MarkerType)theTypeArrayElem.Value != MarkerType.Off)
                {
                    return;
                }
            }
            // Reached only when all 12 types are Off; note that it sets the state flag, not the
            // type.
            m_markerStateArray[m_selectedMarker.Value - 1].Value = true;
        }
        /// <summary>
        /// Opens the peak search panel with this class's button handlers, then immediately runs a
        /// maximum search on the selected marker.
        /// </summary>
        public void PeakSearchHKeyPressed()
        {
            // Elements are matched by position in the panel info; the null and 0 entries fill
            // slots this measurement does not supply.
            m_rhoCdma1xevViewContainer.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(PeakSearchPanelInfo),
                                     new object[] {
                                                    28719,
                                                    28721,
                                                    28722,
                                                    28723,
                                                    28586,
                                                    0,
                                                    28724,
                                                    28725,
                                                    new EventHandler(OnNextLower_Button),
                                                    new EventHandler(OnNextRight_Button),
                                                    new EventHandler(OnNextLeft_Button),
                                                    new EventHandler(OnMarkerDelta_Button),
                                                    null,
                                                    new EventHandler(OnPkToPkSearch_Button),
                                                    new EventHandler(OnMinSearch_Button),
                                                    true
                                                  }));
            // OnMarkerMax also switches an Off marker to Normal, so pressing the key always places
            // a marker.
            OnMarkerMax(m_selectedMarker.Value);
        }

        /// <summary>
        /// Shows a blank panel titled with the Marker To resource and a fixed resource number.
        /// </summary>
        internal void MarkerToKey()
        {
            m_rhoCdma1xevViewContainer.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo),
                                     new object[] { SoftpanelResources.MarkerTo, 28718 }));
        }

        /// <summary>
        /// Same as MarkerToKey, for the Marker Function title.
        /// </summary>
        internal void MarkerFunctionKey()
        {
            m_rhoCdma1xevViewContainer.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo),
                                     new object[] { SoftpanelResources.MarkerFunction, 28727 }));
        }

        /// <summary>
        /// Maps the pressed button's data to the selected marker's type. Any value other than
        /// Normal, Delta or Off throws.
        /// </summary>
        void MarkerTypeButton_Click(object sender, EventArgs e)
        {
            OneOfNSelectionButton theButton = (OneOfNSelectionButton)sender;
            if ((int)theButton.ButtonData == (int)MarkerTypeNum.Normal)
            {
                m_markerTypeArray[m_selectedMarker.Value - 1].Value = MarkerType.Normal;
            }
            else if ((int)theButton.ButtonData == (int)MarkerTypeNum.Delta)
            {
                m_markerTypeArray[m_selectedMarker.Value - 1].Value = MarkerType.Delta;
            }
            else if ((int)theButton.ButtonData == (int)MarkerTypeNum.Off)
            {
                m_markerTypeArray[m_selectedMarker.Value - 1].Value = MarkerType.Off;
            }
            else
            {
                // Thrown for a button data value that matches none of the three types.
                throw new Exception("CdpCdma1xev MarkerHandler.cs: MarkerTypeNum does not exist.");
            }
        }
        #endregion

        #region UPDATE XYZ PROCESSING
        /// <summary>
        /// Writing m_selectedMarker raises SelectedMarker_ValueChanged, which pushes the selection
        /// back to the graphs.
        /// </summary>
        private void CdpCombinedGraph_SelectMarkerNumChanged(object sender, EventArgs e)
        {
            m_selectedMarker.Value = m_graphCdpCombined[0].SelectedMarker;
        }

        private void CdpSeparatedGraph_SelectMarkerNumChanged(object sender, EventArgs e)
        {
            // The ?? fallback covers a sender that is null or of another type.
            DisplayBase graph = sender as DisplayBase ?? m_graphCdpSeperated[0];
            m_selectedMarker.Value = graph.SelectedMarker;
        }
        
        /// <summary>
        /// Reads the first graph in the list rather than the sender; each of these lists holds one
        /// graph per registered view.
        /// </summary>
        private void MagErrorGraph_SelectMarkerNumChanged(object sender, EventArgs e)
        {
            m_selectedMarker.Value = m_graphHsdpaMagError[0].SelectedMarker;
        }

        private void PhaseErrorGraph_SelectMarkerNumChanged(object sender, EventArgs e)
        {
            m_selectedMarker.Value = m_graphHsdpaPhaseError[0].SelectedMarker;
        }

        private void EvmGraph_SelectMarkerNumChanged(object sender, EventArgs e)
        {
            m_selectedMarker.Value = m_graphHsdpaEvm[0].SelectedMarker;
        }

        private void IqPolarGraph_SelectMarkerNumChanged(object sender, EventArgs e)
        {
            m_selectedMarker.Value = m_graphIqPolar[0].SelectedMarker;
        }

        /// <summary>
        /// Shared by the code domain and quad graphs. The target graphs are found from the selected
        /// marker's trace, not from the sender.
        /// </summary>
        private void CodeDomain_SelectMarkerXChanged(object sender, EventArgs e)
        {
            // The view mode applies through GetGraphByTrace, so separated graphs are halved in
            // SetSelectMarkerX.
            List<DisplayBase> graphArray = GetGraphSelected();
            SetSelectMarkerX(graphArray);
        }

        /// <summary>
        /// Points the active function at the selected marker's editable value: the X parameter for
        /// most traces, the chip parameter for polar. Nothing happens while the container has no
        /// active function.
        /// </summary>
        private void UpdateActiveFunction()
        {
            if (m_rhoCdma1xevViewContainer.ActiveFunction != null)
            {
                MarkerTrace trace = GetTraceSelected();
                // Polar markers are edited in chips, not in trace X units.
                if (trace != MarkerTrace.PolrTrace)
                {
                    m_rhoCdma1xevViewContainer.ActiveFunction.SelectedObject = m_markerXArray[m_selectedMarker.Value - 1];
                }
                else
                {
                    m_rhoCdma1xevViewContainer.ActiveFunction.SelectedObject = m_markerInChip[m_selectedMarker.Value - 1];
                }
            }
        }

        /// <summary>
        /// Redraws one code domain bar graph and places marker markerIndex (0-based) on it. The
        /// mode comes from GetMarkerMode, which looks at the selected marker's trace. In the
        /// combined view the marker sits at the centre of the bar given by absolute X. In the
        /// separated view it appears only on the graph whose branch matches the parity of the found
        /// bar index.
        /// </summary>
        private void UpdateGraphForCodeDomain(DisplayBase graph, int graphIndex, int markerIndex)
        {
            Agilent.SA.Measurements.MarkerDepInfos.MarkerType markerType = (Agilent.SA.Measurements.MarkerDepInfos.MarkerType)m_markerTypeArray[markerIndex].Value;
            // Off types give Off mode regardless of trace.
            MarkerMode outMode = GetMarkerMode(markerType);

                // Both branches refresh the bars the same way before placing the marker.
                if (IsCombined() == true)
                {
                    //Setting bar graph trace to Green
                    (graph as CodeDomainOvsfBarGraph).BarGraphTrace.NormalColor = Color.FromArgb(173, 255, 47);
                    // Reads the first data set of the graph; a null or short buffer leaves the
                    // current bars in place.
                    double[] barBuff = (graph as CodeDomainOvsfBarGraph).CData[0].DataAsSet;
                    // MIN_CODE_SPAN is the lower bound for a buffer to be applied.
                    if (barBuff != null && barBuff.Length >= MIN_CODE_SPAN)
                    {
                        (graph as CodeDomainOvsfBarGraph).BarGraphTrace.BarValues = barBuff;
                    }

                    // Do not move marker on combined bar graph
                    graph.IsCustomerMarker = true;
                    // Must use hard cast to get the SetToGraph feature properly
                    (graph.Markers[markerIndex] as BasicMarker).TraceData = (graph as CodeDomainOvsfBarGraph).BarGraphTrace;
                    graph.Markers[markerIndex].Mode = outMode;
                    // Truncating and adding 0.5 centres the marker on its bar. For example, an
                    // absolute X of 5.7 gives 5.5.
                    graph.Markers[markerIndex].X = (int)m_markerAbsXArray[markerIndex].Value + 0.5;
                }
                else
                {
                    bool isLowerBranch = (graphIndex % 2 == 0) ? true : false;  // I phase
                    int xRec = (int)m_markerXIndexArray[markerIndex].Value;
                    bool isMarkerOnLowerBranch = (xRec % 2 == 0) ? true : false;

                    //Setting bar graph trace to Green
                    (graph as CodeDomainOvsfBarGraph).BarGraphTrace.NormalColor = Color.FromArgb(173, 255, 47);
                    double[] barBuff = (graph as CodeDomainOvsfBarGraph).CData[0].DataAsSet;
                    if (barBuff != null && barBuff.Length >= MIN_CODE_SPAN)
                    {
                        (graph as CodeDomainOvsfBarGraph).BarGraphTrace.BarValues = barBuff;
                    }

                    // The graph of the other branch gets its copy of this marker turned off.
                    MarkerMode modeLower = (isLowerBranch == isMarkerOnLowerBranch) ? outMode : MarkerMode.Off;
                    // Must use hard cast to get the SetToGraph feature properly
                    (graph.Markers[markerIndex] as BasicMarker).TraceData = (graph as CodeDomainOvsfBarGraph).BarGraphTrace;
                    graph.Markers[markerIndex].Mode = modeLower;
                    graph.Markers[markerIndex].X = (xRec / 2 + 0.5);
                }
        }

        /// <summary>
        /// Builds the X part of a readout. Time-domain traces show the value followed by " chip".
        /// Code domain Normal markers show channel text from GetChannelConfig. Other code domain
        /// marker types show half the index rounded, followed by " code". Any other trace shows the
        /// bare number.
        /// </summary>
        private string GetXValueString(MarkerTrace trace, MarkerType markerType, double xIndex)
        {
            string xValue;

            // These four traces share chip units, including polar, whose caller passes the chip
            // value.
            if (trace == MarkerTrace.EvmTrace ||
                trace == MarkerTrace.MagErrTrace ||
                trace == MarkerTrace.PhaseErrTrace ||
                trace == MarkerTrace.PolrTrace)
            {
                xValue = xIndex.ToString() + " chip";
            }
            else if (trace == MarkerTrace.CdpOvsfTrace)
            {
                int symbolRate;
                int codeNumber;
                IqBranchType iqPhase;

                // The fraction is dropped before the index is used to look up the per-bar lists.
                int codeIndex = (int)xIndex;
                GetChannelConfig(codeIndex, out symbolRate, out codeNumber, out iqPhase);

                // Only Normal markers get channel and branch text; delta markers show a code
                // count.
                if (markerType == MarkerType.Normal)
                {
                    xValue = GetChannelConfigString(symbolRate, codeNumber, iqPhase, IsCombined());
                }
                else
                {
                    double markerXValueInCode = 0.0;
                    // Math.Round defaults to rounding halves to even. For example, xIndex 5 gives
                    // 2.5, which is shown as "2 code".
                    markerXValueInCode = System.Math.Round(xIndex / 2);
                    xValue = markerXValueInCode.ToString() + " code";
                }
            }
            else
            {
                xValue = xIndex.ToString();
            }
            return xValue;
        }

        /// <summary>
        /// Maps the nine rates from 614400 down to 2400 to fixed ksps labels; any other rate,
        /// including the -999 flag, gives an empty string.
        /// </summary>
        static string GetSymbolRateString(int symbolRate)
        {
            string symbolRateString;

            if (symbolRate == 614400)
            {
                symbolRateString = "614.4ksps";
            }
            else if (symbolRate == 307200)
            {
                symbolRateString = "307.2ksps";
            }
            else if (symbolRate == 153600)
            {
                symbolRateString = "153.6ksps";
            }
            else if (symbolRate == 76800)
            {
                symbolRateString = "76.8ksps";
            }
            else if (symbolRate == 38400)
            {
                symbolRateString = "38.4ksps";
            }
            else if (symbolRate == 19200)
            {
                symbolRateString = "19.2ksps";
            }
            else if (symbolRate == 9600)
            {
                symbolRateString = "9.6ksps";
            }
            else if (symbolRate == 4800)
            {
                symbolRateString = "4.8ksps";
            }
            else if (symbolRate == 2400)
            {
                symbolRateString = "2.4ksps";
            }
            else
            {
                // An empty label leaves only the code part in the readout.
                symbolRateString = "";
            }
            return symbolRateString;
        }

        /// <summary>
        /// codeLevel here is the spreading factor, 2 raised to the code level, as computed by
        /// GetChannelConfigString. For example, 16 and code 3 give "W16(3)". Values below 1 give
        /// the placeholder text.
        /// </summary>
        static string GetCodeChString(int codeLevel, int codeNumber)
        {
            string codeChString;

            // A rate of -999 leads here, because 2 raised to int.MinValue truncates to 0.
            if (codeLevel < 1)
            {
                codeChString = "W---(---)";
            }
            else
            {
                codeChString = "W" + codeLevel.ToString() + "(" + codeNumber.ToString() + ")";
            }

            return codeChString;
        }

        static string GetIqPhaseString(IqBranchType iqPhase)
        {
            if (iqPhase == IqBranchType.I_PHASE)
            {
                return "I";
            }
            else if (iqPhase == IqBranchType.Q_PHASE)
            {
                return "Q";
            }
            else
            {
                return "IQ";
            }
        }

        /// <summary>
        /// Counts how many doublings bring the rate to at least 1228800. For example, 614400 gives
        /// 1, 76800 gives 4, and 1228800 or more gives 0. A rate that is not a power-of-two
        /// fraction rounds up; 100000 needs 4 doublings. Rates below 1 return int.MinValue.
        /// </summary>
        public static int SymbolRateToCodeLevel(int symbolRate)
        {
            int maxSymbolRate = 1228800;
            int codeLevel;

            // Checking for rates below 1 first keeps the doubling loop from running forever on 0
            // or on negative rates.
            if (symbolRate < 1)
            {
                return int.MinValue;
            }

            codeLevel = 0;
            // Each doubling moves one code level up, toward the maximum rate.
            while (symbolRate < maxSymbolRate)
            {
                symbolRate *= 2;
                codeLevel++;
            }
            return codeLevel;
        }

        /// <summary>
        /// Formats channel text such as "W16(3):Q 76.8ksps" for the separated view. When isBase is
        /// true, the I/Q part and colon are omitted, giving "W16(3) 76.8ksps".
        /// </summary>
        static string GetChannelConfigString(int symbolRate, int codeNumber, IqBranchType iqPhase, bool isBase)
        {
            string strMarkerLocation;

            // Turns the code level into a spreading factor, so level 4 gives 16.
            int codeLevel = (int)Math.Pow(2, SymbolRateToCodeLevel(symbolRate));

            string symbolRateString = GetSymbolRateString(symbolRate);
            // The caller passes IsCombined, so combined bars omit the branch text.
            if (isBase)
            {
                strMarkerLocation = GetCodeChString(codeLevel, codeNumber) + " " + symbolRateString;
            }
            else
            {
                string iqPhaseString = GetIqPhaseString(iqPhase);
                strMarkerLocation = GetCodeChString(codeLevel, codeNumber) + ":" + iqPhaseString + " " + symbolRateString;
            }

            return strMarkerLocation;
        }

        

        /// <summary>
        /// Unit suffix for a readout Y value: dB for code domain, percent for EVM and mag error,
        /// degrees for phase error, and none for polar or any other trace. The marker type argument
        /// does not change the result.
        /// </summary>
        private string GetYUnitString(MarkerTrace trace, MarkerType markerType)
        {
            string yValue;

            if (trace == MarkerTrace.CdpOvsfTrace)
            {
                yValue = "dB";
            }
            else if (trace == MarkerTrace.EvmTrace || trace == MarkerTrace.MagErrTrace)
            {
                yValue = "%";
            }
            else if (trace == MarkerTrace.PhaseErrTrace)
            {
                yValue = "°";
            }
            else if (trace == MarkerTrace.PolrTrace)
            {
                //Trace is in linear format.
                yValue = "";
            }
            else
            {
                yValue = "";
            }

            return yValue;
        }

        /// <summary>
        /// Combines the power of all bars that share a wide symbol into one dB value. Bars spaced
        /// dataStep apart starting at xIndex modulo dataStep are converted from dB to linear power,
        /// summed, and converted back. For example, 128 points with width 4 give step 32; xIndex 37
        /// starts at 5 and sums points 5, 37, 69 and 101. Four values of -20 dB sum to 0.04, or
        /// about -13.98 dB.
        /// </summary>
        private double GetYValueHADMRD(double xIndex, MarkerTrace trace)
        {
            // Reads the code domain result trace through the same index mapping used by peak
            // search.
            int hsdpaIndex = MarkerTraceToIndex(trace);

            WcdmaCommonUtil.CopyToArray(m_traceArray[hsdpaIndex].Value, ref m_peakSearchTrace);                         
       
            // The stored trace length defines both the step and the loop bound.
            int numOfData = m_peakSearchTrace.Length;
            // The symbol width of bar xIndex divides the trace into equal groups.
            int dataStep = numOfData / Convert.ToInt32(m_hsdpSingleSlotSymbolWidth.Value[(int)xIndex]);
            int dataPos = (int)xIndex;
            // Starting at the first member of xIndex's group means every member is included
            // exactly once.
            dataPos = dataPos % dataStep;
            double sum = 0;
            while (dataPos < numOfData)
            {
                // Each dB value becomes linear power before summing; summing dB values directly
                // would be wrong.
                sum = sum + Math.Pow(10, m_peakSearchTrace[dataPos] / 10.0);
                dataPos = dataPos + dataStep;
            }
            // A sum of 0 would give negative infinity dB.
            double hadmrdValue = 10.0 * Math.Log10(sum);
            return hadmrdValue;
        }

        /// <summary>
        /// Updates every marker on these graphs and writes the readout for the selected marker.
        /// </summary>
        void UpdateTraceOnGraph(List<DisplayBase> graphArray, MarkerTrace trace)
        {
            UpdateTraceOnGraph(graphArray, trace, true, 0);  // update selected marker
        }

        /// <summary>
        /// For each graph, under DataObject.SyncRoot, positions every marker that is on and belongs
        /// to that graph, then writes the readout for one marker. That marker is the selected one
        /// when isSelectedOnly is true, or otherwise the 1-based specificIndex. The trace argument,
        /// not each marker's own trace, picks between polar and non-polar handling. A null list
        /// returns at once.
        /// </summary>
        void UpdateTraceOnGraph(List<DisplayBase> graphArray, MarkerTrace trace, bool isSelectedOnly, int specificIndex)
        {
            // A fixed scale factor of 1 applied to marker X.
            int markerFormat = 1;
            bool isNotCombined = !IsCombined();
            // Nothing is done for a null list; an empty list only skips the loop.
            if (graphArray == null)
            {
                return;
            }

            int graphNum = graphArray.Count;
            for (int j = 0; j < graphNum; j++)
            {
                // Held while marker parameters and graph trace data are read, so they are read
                // together as one consistent snapshot.
                lock (DataObject.SyncRoot)
                {
                    // Switches the graph to readout text supplied by this class.
                    graphArray[j].IsCustomerMarker = true;
                    graphArray[j].MarkerReadOut.FirstLineText.UseExternalFormat = true;
                    graphArray[j].MarkerReadOut.SecondLineText.UseExternalFormat = true;
                    // Every marker is checked, but only markers that are on and whose trace
                    // matches this graph's name are positioned.
                    for (int i = 0; i < MARKER_NUM; i++)
                    {
                        MarkerTrace markerTrace = (MarkerTrace)m_markerTraceArray[i].Value;

                        // IsGraphForTrace compares graph names, so markers of another trace are
                        // skipped even when they share the graph list.
                        if (m_markerStateArray[i].Value && IsGraphForTrace(graphArray[j], markerTrace))
                        {
                            // Polar markers are placed from the raw IQ data in the else branch.
                            if (trace != MarkerTrace.PolrTrace)
                            {
                                // With continuous peak search on, a maximum search is requested
                                // for this marker on every update.
                                if (m_continuousPeakSearch[i].Value)
                                {
                                    JumpMarkerToPeak(i + 1,MarkerPeakSearchType.SearchMax);
                                }

                                // Set marker x position
                                if (trace == MarkerTrace.CdpOvsfTrace & isNotCombined)
                                {
                                    // Doubles the stored code position back to a bar position for
                                    // the separated view.
                                    graphArray[j].Markers[i].X = (double)m_markerAbsXArray[i].Value * markerFormat * 2.0; // set marker line to the graph
                                }
                                else
                                {
                                    // All other traces use the stored X unchanged.
                                    graphArray[j].Markers[i].X = (double)m_markerAbsXArray[i].Value * markerFormat;
                                }

                                // Set marker y position
                                if (!m_markerTypeArray[i].Value.Equals(MarkerType.Delta))
                                {
                                    graphArray[j].Markers[i].Y = (double)m_markerYArray[i].Value;
                                }
                                else
                                {
                                    // The reference marker number is 1-based, hence the
                                    // subtraction.
                                    int tempIndex = m_relativeToArray[i].Value - 1;
                                    // If either this marker's Y or its reference marker's Y is
                                    // NaN, the graph computes the marker itself.
                                    if (Double.IsNaN(m_markerYArray[i].Value) || Double.IsNaN(m_markerYArray[tempIndex].Value))
                                    {
                                        graphArray[j].Markers[i].Update();
                                    }
                                    else
                                    {
                                        // Delta markers take Y directly from the result trace at
                                        // the rounded found index. The 1-based trace number
                                        // selects the array; for example, trace number 2 reads
                                        // m_traceArray[1].
                                        double valueY = (double)m_traceArray[m_fakeMarkerTraceArray[i].Value-1].Value[(int)Math.Round(m_markerXIndexArray[i].Value)];
                                        graphArray[j].Markers[i].Y = valueY;
                                    }
                                }

                                // Special processing for code domain graph
                                if (markerTrace == MarkerTrace.CdpOvsfTrace)
                                {
                                    // Code domain graphs also need their bars refreshed and the
                                    // I/Q branch placement applied.
                                    UpdateGraphForCodeDomain(graphArray[j], j, i);
                                }
                            }
                            else
                            {
                                // The chip value is converted to a raw point index by truncating
                                // chip / xDelta. For example, chip 10 with xDelta 0.25 gives point
                                // 40.
                                int tempIndex = (int)(m_markerInChip[i].Value / m_xDelta.Value);
                                int length = graphArray[j].Traces[0].RawData != null ? graphArray[j].Traces[0].RawData.Length : 0;
                                // The point must exist in the raw data; an index past the end
                                // leaves the marker where it was.
                                if (graphArray[j].Traces[0].RawData != null && length != 0 && length > tempIndex)
                                {
                                    // Negative chip values are clamped to the first point.
                                    if (tempIndex < 0)
                                    {
                                        tempIndex = 0;
                                    }
                                    graphArray[j].Markers[i].Y = graphArray[j].Traces[0].RawData[tempIndex].Y;
                                    graphArray[j].Markers[i].X = graphArray[j].Traces[0].RawData[tempIndex].X;
                                }
                            }
                        }
                    }

                    // Update Marker readout display for selected marker
                    int selectedMarker = isSelectedOnly ? m_selectedMarker.Value : specificIndex;
                    // Readout values are always taken from the chosen marker's entries, whatever
                    // graph is being drawn.
                    MarkerType markerType = (MarkerType)m_markerTypeArray[selectedMarker - 1].Value;

                    double absX;
                    // Readouts use the X value parameter, doubled for separated code domain, so
                    // that GetXValueString receives a bar index.
                    if ((MarkerTrace)m_markerTraceArray[selectedMarker - 1].Value == MarkerTrace.CdpOvsfTrace && isNotCombined)
                    {
                        absX = (double)m_markerXArray[selectedMarker - 1].Value * 2.0;
                    }
                    else
                    {
                        absX = (double)m_markerXArray[selectedMarker - 1].Value;
                    }
                    // No readout text is written for a marker that is off; the earlier text stays.
                    if (m_markerStateArray[selectedMarker - 1].Value)
                    {
                        // The polar readout has three lines: marker and chip, then X and Y to four
                        // decimals.
                        if (trace == MarkerTrace.PolrTrace)
                        {
                            string markerIndicator = (markerType == MarkerType.Normal) ? "Mkr" : "ΔMkr";
                            int yLength = graphArray[j].Traces[0].RawData != null ? graphArray[j].Traces[0].RawData.Length : 0;
                            graphArray[j].MarkerReadOut.ThirdLineText.UseExternalFormat = true;
                            double chipAbsMarker = (double)m_markerInChip[selectedMarker - 1].Value;
                            graphArray[j].MarkerReadOut.FirstLineText.FormatedString = markerIndicator + selectedMarker.ToString() + " " + GetXValueString(trace, markerType, chipAbsMarker);
                            // The chip value is compared against the raw point count; outside that
                            // range dashes are shown.
                            if (chipAbsMarker >= 0 && chipAbsMarker < yLength)
                            {
                                double showX = (double)m_markerXArray[selectedMarker - 1].Value;
                                double showY = (double)m_markerYArray[selectedMarker - 1].Value;
                                graphArray[j].MarkerReadOut.SecondLineText.FormatedString = "X: " + showX.ToString("F4");
                                graphArray[j].MarkerReadOut.ThirdLineText.FormatedString = "Y: " + showY.ToString("F4");
                            }
                            else
                            {
                                graphArray[j].MarkerReadOut.SecondLineText.FormatedString = "X: ---";
                                graphArray[j].MarkerReadOut.ThirdLineText.FormatedString = "Y: ---";
                            }
                        }//PolrTrace Marker
                        else if(trace == MarkerTrace.CdpOvsfTrace)
                        {
                            // Code domain readouts show channel text for Normal markers and a code
                            // count for delta markers.
                            string markerIndicator = (markerType == MarkerType.Normal) ? "Mkr" : "ΔMkr";
                            graphArray[j].MarkerReadOut.FirstLineText.FormatedString = markerIndicator + selectedMarker.ToString() + " " + GetXValueString(trace, markerType, absX);
                            
                            // Code domain Normal readouts always use dB.
                            string yUnitString = "dB";

                            // Only Normal markers can show the consolidated value.
                            if ((m_markerTypeArray[selectedMarker - 1].Value).Equals(MarkerType.Normal))
                            {
                                // The summed power of a wide symbol is shown only when the bar
                                // index is inside the width list, its width is above 1, Bit order
                                // is active and consolidated marker display is on.
                                if ((absX > 0) && (absX < m_hsdpSingleSlotSymbolWidth.Value.Length) &&
                                    (Convert.ToInt32(m_hsdpSingleSlotSymbolWidth.Value[(int)absX]) > 1) && ((Enum_RhoCdma1xev_Disp_CodeOrder)m_CodeOrder.Value == Enum_RhoCdma1xev_Disp_CodeOrder.Bit) && (m_consolidatedMarker.Value == OnOffValue.On))
                                {
                                    // Two decimals, followed directly by the unit with no space.
                                    graphArray[j].MarkerReadOut.SecondLineText.FormatedString = GetYValueHADMRD(absX, trace).ToString("F2") + yUnitString;
                                }
                                else
                                {
                                    // Otherwise the readout shows the parameter's own formatted
                                    // value.
                                    graphArray[j].MarkerReadOut.SecondLineText.FormatedString = m_markerYArray[selectedMarker - 1].FormattedValue + yUnitString;
                                }
                            }
                            else
                            {
                                 // Delta markers on code domain take the unit from GetYUnitString,
                                 // which is also dB.
                                 graphArray[j].MarkerReadOut.SecondLineText.FormatedString = m_markerYArray[selectedMarker - 1].FormattedValue + GetYUnitString(trace, (MarkerType)m_markerTypeArray[selectedMarker - 1].Value);
                            }
                        }
                        
                        else
                        {
                            // EVM, mag error and phase error readouts use chip X text and their
                            // own units.
                            string markerIndicator = (markerType == MarkerType.Normal) ? "Mkr" : "ΔMkr";
                            graphArray[j].MarkerReadOut.FirstLineText.FormatedString = markerIndicator + selectedMarker.ToString() + " " + GetXValueString(trace, markerType, absX);
                            graphArray[j].MarkerReadOut.SecondLineText.FormatedString = m_markerYArray[selectedMarker - 1].FormattedValue + GetYUnitString(trace, (MarkerType)m_markerTypeArray[selectedMarker - 1].Value);
                        }
                    }
                }

                // Invalidate is called once per graph, after all markers and readouts are set.
                graphArray[j].Invalidate(false);
            }
        }

        /// <summary>
        /// Redraws the graphs of every marker that is on, each time writing that marker's readout.
        /// When markers share a graph, the last one processed leaves its readout there.
        /// </summary>
        private void UpdateTraceOnAllGraphs()
        {
            for (int i = 0; i < MARKER_NUM; i++)
            {
                bool markerState = GetMarkerStateByIndex(i);

                // Markers that are off cause no redraw here.
                if (markerState)
                {
                    MarkerTrace trace = GetTraceByIndex(i);
                    List<DisplayBase> graphArray = GetGraphByIndex(i);
                    if (graphArray != null)
                    {
                        UpdateTraceOnGraph(graphArray, trace, false, i + 1);
                    }
                }
            }
        }

        /// <summary>
        /// The order matters. Polar X/Y values are refreshed first so the readouts use current
        /// data. All markers are then drawn, and the selected marker goes last so that its readout
        /// replaces any written for other markers on the same graph.
        /// </summary>
        private void UpdateMarkers()
        {
            // Update all markers state firstly
            UpdatePolarXYAll();
            // Each call here can request continuous peak searches for markers that have them
            // enabled.
            UpdateTraceOnAllGraphs();

            // Then update selected marker result
            MarkerTrace trace = GetTraceSelected();
            // The graph list follows the selected marker's trace and the current view mode.
            List<DisplayBase> graphArray = GetGraphSelected();
            // Uses the overload that writes the selected marker's readout.
            UpdateTraceOnGraph(graphArray, trace);
        }

        /// <summary>
        /// Handles trace refreshes from every registered graph control.
        /// </summary>
        private void ModAccuracyGraph_TraceRefreshed(object sender, EventArgs e)
        {
            // When no marker is on, nothing is redrawn.
            if (m_isAnyMarkerOn.Value)
            {
                // The marker update runs inside the SafeBeginInvoke callback on the view
                // container.
                ControlsHelper.SafeBeginInvoke(m_rhoCdma1xevViewContainer, () =>
                {
                    UpdateMarkers();
                });
            }
        }
        /// <summary>
        /// Only the active function is synced; no soft keys are touched here.
        /// </summary>
        private void SyncPanelsToDataObjects()
        {
            UpdateActiveFunction();
        }

        private void UpdateCodeDomain(List<DisplayBase> graphArray, int markerIndex)
        {
            // Update code domain marker lines
            if (this.IsCombined() == false)
            {
                int size = graphArray.Count;
                for (int i = 0; i < size; i++)
                {
                    // A marker that is off is not placed, but its readout visibility is still
                    // updated below.
                    if (m_markerStateArray[markerIndex - 1].Value)
                    {
                        UpdateGraphForCodeDomain(graphArray[i], i, markerIndex - 1);
                    }

                    //Set marker readout visibility based on marker state.
                    if (i % 2 == 0)
                    {
                        graphArray[i].MarkerReadOut.Visible = m_markerStateArray[markerIndex - 1].Value;
                    }
                }
            }
        }
        #endregion

        #region VALUE CHANGED PROCESSING
        /// <summary>
        /// Pushes a new selection to the selected marker's graphs, refreshes code domain placement,
        /// and moves the active function to the new marker.
        /// </summary>
        private void SelectedMarker_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(m_rhoCdma1xevViewContainer, () =>
                                                                       {
                                                                           // The lookup runs after the change, so it uses the
                                                                           // newly selected marker's trace.
                                                                           List<DisplayBase> graphArray = GetGraphSelected();

                                                                           SetSelectedMarker(graphArray,m_selectedMarker.Value);

                                                                           MarkerTrace trace = GetTraceSelected();
                                                                           // Only code domain graphs need the branch-specific
                                                                           // redraw.
                                                                           if (trace == MarkerTrace.CdpOvsfTrace)
                                                                           {
                                                                               UpdateCodeDomain(graphArray, m_selectedMarker.Value);
                                                                           }

                                                                           SyncPanelsToDataObjects();
                                                                       });
        }

        /// <summary>
        /// Moves a marker on the graphs after its absolute X changes. The parameter key is parsed
        /// as the 0-based marker index. The graphs come from the selected marker's trace, not from
        /// the changed marker's trace.
        /// </summary>
        void MarkerAbsXArray_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(m_rhoCdma1xevViewContainer, () =>
                                                                       {
                                                                           // The handler is registered only on
                                                                           // m_markerAbsXArray elements, so the sender is
                                                                           // always a double parameter.
                                                                           IDoubleParameter param = (IDoubleParameter)sender;
                                                                           // Relies on each array element's key being its
                                                                           // 0-based index.
                                                                           int index = Int32.Parse(param.Key);
                                                                           List<DisplayBase> graphArray = GetGraphSelected();
                                                                           // The new value is written without halving or
                                                                           // doubling.
                                                                           SetAbsX(graphArray, param.Value, index);

                                                                           // Non-delta markers take Y straight from the Y
                                                                           // parameter.
                                                                           if (!m_markerTypeArray[index].Value.Equals(MarkerType.Delta))
                                                                           {
                                                                               SetY(
                                                                                   graphArray,
                                                                                   (double) m_markerYArray[index].Value,
                                                                                   index);
                                                                           }
                                                                           else
                                                                           {
                                                                               // Delta markers read Y from the result trace, or let
                                                                               // the graph compute it when either Y is NaN, as in
                                                                               // UpdateTraceOnGraph.
                                                                               int tempIndex = m_relativeToArray[index].Value - 1;
                                                                               if (Double.IsNaN(m_markerYArray[index].Value) || Double.IsNaN(m_markerYArray[tempIndex].Value))
                                                                               {
                                                                                   UpdateGraph(graphArray, index);
                                                                               }
                                                                               else
                                                                               {
                                                                                   // 1-based trace number and rounded found index, the
                                                                                   // same lookup as in UpdateTraceOnGraph.
                                                                                   double valueY = (double)m_traceArray[m_fakeMarkerTraceArray[index].Value - 1].Value[(int)Math.Round(m_markerXIndexArray[index].Value)];
                                                                                   SetY(graphArray, valueY, index);
                                                                               }
                                                                           }
                                                                       });
        }

        /// <summary>
        /// A state change only moves the active function; graphs are redrawn on the next trace
        /// refresh.
        /// </summary>
        void MarkerStateArray_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(m_rhoCdma1xevViewContainer, () =>
                                                                       {
                                                                           SyncPanelsToDataObjects();
                                                                       });
        }

        /// <summary>
        /// Applies a marker type change to that marker's graphs. Polar markers use the IQ modes. An
        /// unknown type throws inside the callback. For polar markers the chip parameter also
        /// becomes the active function and the X/Y values are recomputed, provided the selected
        /// marker is on.
        /// </summary>
        void MarkerType_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(m_rhoCdma1xevViewContainer, () =>
                                                                       {
                                                                           IEnumParameter param = (IEnumParameter)sender;
                                                                            // The key is the 0-based marker index.
                                                                            int index = Int32.Parse(param.Key);
                                                                           // Uses the changed marker's trace, unlike
                                                                           // MarkerAbsXArray_ValueChanged.
                                                                           List<DisplayBase> graphArray = GetGraphByIndex(index);
                                                                           MarkerTrace trace = GetTraceByIndex(index);
                                                                           // The list is never null, but an empty list makes
                                                                           // the mode calls do nothing.
                                                                           if (graphArray != null)
                                                                           {
                                                                               if ((MarkerType)param.Value == MarkerType.Normal)
                                                                               {
                                                                                   // Polar markers need the IQ variant of each mode.
                                                                                   if (trace == MarkerTrace.PolrTrace)
                                                                                   {
                                                                                       SetMarkerType(graphArray, MarkerMode.IqNormal, index);
                                                                                   }
                                                                                   else
                                                                                   {
                                                                                       SetMarkerType(graphArray, MarkerMode.Normal,
                                                                                                     index);
                                                                                   }

                                                                               }
                                                                               else if ((MarkerType)param.Value == MarkerType.Delta)
                                                                               {
                                                                                   if (trace == MarkerTrace.PolrTrace)
                                                                                   {
                                                                                       SetMarkerType(graphArray, MarkerMode.DeltaIq, index);
                                                                                   }
                                                                                   else
                                                                                   {
                                                                                       SetMarkerType(graphArray, MarkerMode.Delta,
                                                                                                     index);
                                                                                   }
                                                                               }
                                                                               else if ((MarkerType)param.Value == MarkerType.Off)
                                                                               {
                                                                                   SetMarkerType(graphArray, MarkerMode.Off, index);
                                                                               }
                                                                               else
                                                                               {
                                                                                   // Thrown for any type value other than Normal, Delta
                                                                                   // or Off.
                                                                                   throw new Exception("CDP MarkerHandler: Unsupported Marker Type is specified");
                                                                               }//end of clauses for MarkerType

                                                                           }//end of null check

                                                                           // The polar extra step runs even when the graph list
                                                                           // is empty.
                                                                           if (trace == MarkerTrace.PolrTrace)
                                                                           {
                                                                               // This check reads the selected marker's state,
                                                                               // while the updates below use the changed marker's
                                                                               // index.
                                                                               if (GetMarkerStateSelected())
                                                                               {
                                                                                   m_rhoCdma1xevViewContainer.ActiveFunction.SelectedObject = m_markerInChip[index];
                                                                                   UpdatePolarXY(index);
                                                                               }
                                                                           }
                                                                           SyncPanelsToDataObjects();
                                                                       });
        }

        /// <summary>
        /// Converts a marker type to a graph mode. Polar traces get the IQ variants; Off and any
        /// unknown type give Off. The trace checked is the selected marker's, so callers handling
        /// another marker get modes based on the selected one.
        /// </summary>
        private MarkerMode GetMarkerMode(MarkerType markerType)
        {
            // Read once per call from the selected marker.
            MarkerTrace trace = GetTraceSelected();
            if (markerType == MarkerType.Off)
            {
                return MarkerMode.Off;
            }
            else if (markerType == MarkerType.Delta)
            {
                if (trace == MarkerTrace.PolrTrace)
                {
                    return MarkerMode.DeltaIq;
                }
                else
                {
                    return MarkerMode.Delta;
                }
            }
            else if (markerType == MarkerType.Normal)
            {
                if (trace == MarkerTrace.PolrTrace)
                {
                    return MarkerMode.IqNormal;
                }
                else
                {
                    return MarkerMode.Normal;
                }
            }
            else
            {
                // Types outside the three known values are drawn as Off.
                return MarkerMode.Off;
            }
        }

        /// <summary>
        /// Returns the 1-based number of the lowest-numbered marker that is on and uses trace, or
        /// -1 if there is none.
        /// </summary>
        private int GetFirstActiveMarkerIndexByTrace(MarkerTrace trace)
        {
            for (int i = 0; i < MARKER_NUM; i++)
            {
                if ((MarkerTrace)m_markerTraceArray[i].Value == trace && m_markerStateArray[i].Value == true)
                {
                    return i + 1;
                }
            }
            // -1 means no marker on that trace is on.
            return -1;
        }

        private void ResetSelectedMarker(MarkerTrace trace)
        {
            List<DisplayBase> graphArray = GetGraphByTrace(trace);
            // A 1-based number, so index - 1 is used for the arrays below.
            int index = GetFirstActiveMarkerIndexByTrace(trace);
            if (index > 0)
            {
                int graphNum = graphArray.Count;
                for (int i = 0; i < graphNum; i++)
                {
                    graphArray[i].SelectedMarker = index;
                    
                    // Code domain graphs need the bar and branch redraw for the newly selected
                    // marker.
                    if (trace == MarkerTrace.CdpOvsfTrace)
                    {
                        UpdateGraphForCodeDomain(graphArray[i], i, index - 1);
                        if (IsCombined() == false)
                        {
                            if (i % 2 == 0)
                            {
                                graphArray[i].MarkerReadOut.Visible = true;
                            }
                        }
                    }
                    // The readout uses this marker's own type and values.
                    MarkerType markerType = (MarkerType)m_markerTypeArray[index - 1].Value;
                    double absX;
                    bool isNotCombined = !IsCombined();
                    // Doubling turns the stored code position into a bar index for the separated
                    // view.
                    if ((MarkerTrace)m_markerTraceArray[index - 1].Value == MarkerTrace.CdpOvsfTrace & isNotCombined)
                    {
                        absX = (double)m_markerXArray[index - 1].Value * 2.0;
                    }
                    else
                    {
                        absX = (double)m_markerXArray[index - 1].Value;
                    }
                    int floorAbsX = (int)(absX);

                    // The prefix is always "Mkr", whatever the marker's type.
                    string markerIndicator = "Mkr" + index.ToString() + " ";
                    // The X text follows the same rules as in UpdateTraceOnGraph.
                    graphArray[i].MarkerReadOut.FirstLineText.FormatedString = markerIndicator + GetXValueString(trace, markerType, absX);

                    graphArray[i].MarkerReadOut.SecondLineText.FormatedString = m_markerYArray[index - 1].FormattedValue + GetYUnitString(trace, (MarkerType)m_markerTypeArray[index - 1].Value);
                }
            }
            else
            {
                // no marker is turned on this trace, then do nothing.
            }
        }

        /// <summary>
        /// Moves a marker from its previous trace to its new one. It turns the marker off on the
        /// old graphs and reselects there, binds and sets the mode on the new graphs, then
        /// repositions it. Polar markers are placed by chip; all others go back to X 0.
        /// </summary>
        void MarkerTrace_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(m_rhoCdma1xevViewContainer, () =>
                                                                       {
                                                                           // FindIndex locates the sender among the integer
                                                                           // trace parameters, giving a 0-based index.
                                                                           int changedMarkerIndex = m_fakeMarkerTraceArray.FindIndex(sender);									
                                                                           IIntParameter param = (IIntParameter)sender;
                                                                           // The integer trace number is 1-based, so 1 is
                                                                           // subtracted to get the previous MarkerTrace value.
                                                                           MarkerTrace pvTrace = (MarkerTrace)(param.PreviousValue - 1);	

                                                                           // reset markers of the previous trace
                                                                           List<DisplayBase> pvGraph = GetGraphByTrace(pvTrace);
                                                                           // Uses the overload that takes the old trace,
                                                                           // because the selected marker's trace may already be
                                                                           // the new one.
                                                                           SetMarkerType(pvGraph, MarkerMode.Off, changedMarkerIndex, pvTrace);
                                                                            
                                                                           // Keeps a marker selected on the old trace's graphs
                                                                           // when another marker is still on there.
                                                                           ResetSelectedMarker(pvTrace);

                                                                           // Resolved from the marker's new trace and the
                                                                           // current view mode.
                                                                           List<DisplayBase> newGraph = GetGraphByIndex(changedMarkerIndex);

                                                                           if (newGraph != null)
                                                                           {
                                                                               // The new graph's first trace is bound only if it
                                                                               // has valid points.
                                                                               SetTraces(newGraph, changedMarkerIndex);
                                                                           }

                                                                           MarkerType markerType = (MarkerType)m_markerTypeArray[changedMarkerIndex].Value;
                                                                           // The mode is based on the selected marker's trace,
                                                                           // as GetMarkerMode always does.
                                                                           MarkerMode outMode = GetMarkerMode(markerType);
                                                                           if (newGraph != null)
                                                                           {
                                                                               // Readout visibility in this overload follows the
                                                                               // selected marker's trace.
                                                                               SetMarkerType(newGraph, outMode, changedMarkerIndex);
                                                                               SetSelectedMarker(newGraph, m_selectedMarker.Value); 

                                                                           }

                                                                           // The polar or non-polar choice below follows the
                                                                           // selected marker's trace.
                                                                           MarkerTrace trace = GetTraceSelected();
                                                                           if (trace == MarkerTrace.PolrTrace)
                                                                           {
                                                                               if (GetMarkerStateSelected())
                                                                               {
                                                                                   m_rhoCdma1xevViewContainer.ActiveFunction.SelectedObject = m_markerInChip[changedMarkerIndex];
                                                                                   UpdatePolarXY(changedMarkerIndex);
                                                                               }
                                                                           }
                                                                           else
                                                                           {
                                                                               // Resets absolute X to 0; the halving in UpdateXPos
                                                                               // leaves 0 unchanged.
                                                                               UpdateXPos(changedMarkerIndex, 0.0);
                                                                           }
                                                                           SyncPanelsToDataObjects();
                                                                       });
        }

        /// <summary>
        /// Stores a new reference marker number on the selected marker's graphs for marker index
        /// key.
        /// </summary>
        void MarkerRefTrace_ValueChanged(object sender, EventArgs e)
        {
             ControlsHelper.SafeBeginInvoke(m_rhoCdma1xevViewContainer, () =>
                                                                       {
                                                                           IIntParameter param = (IIntParameter)sender;
                                                                           // The key gives the 0-based index of the marker
                                                                           // whose reference changed.
                                                                           int index = Int32.Parse(param.Key);
                                                                           List<DisplayBase> graphArray = GetGraphSelected();
                                                                           // The value is the 1-based reference marker number,
                                                                           // passed unchanged.
                                                                           SetRefNumber(graphArray, param.Value, index);
                                                                           SyncPanelsToDataObjects();
                                                                       });
        }

        /// <summary>
        /// Stores a bar position as absolute X, halving it for separated code domain markers, which
        /// is the inverse of the doubling in UpdateTraceOnGraph. For example, 10 stores 5.
        /// </summary>
        private void UpdateXPos(int markerIndex, double xPos)
        {
            bool isNotCombined = !IsCombined();
            // The non-short-circuit & evaluates both sides; the result is the same as with &&.
            if ((MarkerTrace)m_markerTraceArray[markerIndex].Value == MarkerTrace.CdpOvsfTrace & isNotCombined)
            {
                m_markerAbsXArray[markerIndex].Value = xPos / 2.0;
            }
            else
            {
                m_markerAbsXArray[markerIndex].Value = xPos;
            }
        }

        /// <summary>
        /// Recomputes X/Y for every marker on the polar trace, whether or not it is on.
        /// </summary>
        private void UpdatePolarXYAll()
        {
            for (int i = 0; i < MARKER_NUM; i++)
            {
                MarkerTrace trace = (MarkerTrace)m_markerTraceArray[i].Value; 
                // Markers on other traces are skipped.
                if (trace == MarkerTrace.PolrTrace)
                {
                    UpdatePolarXY(i);
                }
            }
        }

        /// <summary>
        /// Reads the IQ point at the marker's chip and stores it as the marker's X and Y values.
        /// The point index is chip / xDelta, truncated, so chip 3 with xDelta 0.5 gives point 6,
        /// read from elements 12 and 13. An index outside the trace gives NaN for both. This
        /// requires the polar graph to be registered, because the first polar graph is written
        /// before the range check.
        /// </summary>
        private void UpdatePolarXY(int markerNum)
        {
                // Copies the polar result trace into the shared buffer first, so the lookup uses
                // current data.
                WcdmaCommonUtil.CopyToArray(m_traceArray[(int)MarkerTrace.PolrTrace].Value, ref m_iqPolerTrace);
                m_graphIqPolar[0].MarkerReadOut.Chip = m_markerInChip[markerNum].Value;
                // Truncation toward zero means small negative chip values still give index 0.
                int xIndex = (int)(m_markerInChip[markerNum].Value / m_xDelta.Value);
                m_graphIqPolar[0].Markers[markerNum].XIndex = xIndex;


                // Each point uses two elements, so the valid range is half the buffer length.
                if (xIndex >= 0 && xIndex < m_iqPolerTrace.Length / 2)
                {
                    m_markerXArray[markerNum].Value = m_iqPolerTrace[2 * xIndex];
                    m_markerYArray[markerNum].Value = m_iqPolerTrace[2 * xIndex + 1];
                }
                else
                {
                    // NaN marks an out-of-range point; the polar readout then shows dashes.
                    m_markerXArray[markerNum].Value = Double.NaN;
                    m_markerYArray[markerNum].Value = Double.NaN;
                }
        }

        /// <summary>
        /// Recomputes polar X/Y when a chip value changes; markers on other traces ignore it.
        /// </summary>
        void MarkerInChip_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(m_rhoCdma1xevViewContainer, () =>
                                                                       {
                                                                           // FindIndex gives the 0-based marker index of the
                                                                           // changed chip parameter.
                                                                           int index = m_markerInChip.FindIndex(sender);
                                                                           MarkerTrace trace = (MarkerTrace)m_markerTraceArray[index].Value;
                                                                           if (trace == MarkerTrace.PolrTrace)
                                                                           {
                                                                               UpdatePolarXY(index);
                                                                           }
                                                                       });
        }
        #endregion

        #region VALUE CHANGED BY TRACE SOFTPANEL

        /// <summary>
        /// Handles the measurement's maximum search command for 1-based markerIndex. An Off marker
        /// is first made Normal, because JumpMarkerToPeak skips Off markers. All markers are then
        /// redrawn.
        /// </summary>
        private void OnMarkerMax(int markerIndex)
        {
            ControlsHelper.SafeBeginInvoke(m_rhoCdma1xevViewContainer,() =>
                                                                       {
                                                                           // The same Off-to-Normal step appears in each of the
                                                                           // following search commands.
                                                                           if ((MarkerType)m_markerTypeArray[markerIndex - 1].Value == MarkerType.Off)
                                                                           {
                                                                               m_markerTypeArray[markerIndex - 1].Value = MarkerType.Normal;
                                                                           }
                                                                           // The search is requested before the redraw in the
                                                                           // same callback.
                                                                           JumpMarkerToPeak(markerIndex,MarkerPeakSearchType.SearchMax);
                                                                           // Redraws every marker and then the selected one, as
                                                                           // UpdateMarkers always does.
                                                                           UpdateMarkers();
                                                                       });
        }

        /// <summary>
        /// Same sequence as OnMarkerMax, searching for the next lower peak.
        /// </summary>
        private void OnMarkerNextLower(int markerIndex)
        {
            ControlsHelper.SafeBeginInvoke(m_rhoCdma1xevViewContainer,() =>
                                                                       {
                                                                           if ((MarkerType)m_markerTypeArray[markerIndex - 1].Value == MarkerType.Off)
                                                                           {
                                                                               m_markerTypeArray[markerIndex - 1].Value = MarkerType.Normal;
                                                                           }
                                                                           JumpMarkerToPeak(markerIndex,MarkerPeakSearchType.SearchNextLower);
                                                                           UpdateMarkers();
                                                                       });
        }

        /// <summary>
        /// Same sequence as OnMarkerMax, searching for the next higher peak.
        /// </summary>
        private void OnMarkerNextHigher(int markerIndex)
        {
            ControlsHelper.SafeBeginInvoke(m_rhoCdma1xevViewContainer,() =>
                                                                       {
                                                                           if ((MarkerType)m_markerTypeArray[markerIndex - 1].Value == MarkerType.Off)
                                                                           {
                                                                               m_markerTypeArray[markerIndex - 1].Value = MarkerType.Normal;
                                                                           }
                                                                           JumpMarkerToPeak(markerIndex,MarkerPeakSearchType.SearchNextHigher);
                                                                           UpdateMarkers();
                                                                       });
        }

        /// <summary>
        /// Same sequence as OnMarkerMax, searching for the next peak to the left.
        /// </summary>
        private void OnMarkerNextLeft(int markerIndex)
        {
            ControlsHelper.SafeBeginInvoke(m_rhoCdma1xevViewContainer,() =>
                                                                       {
                                                                           if ((MarkerType)m_markerTypeArray[markerIndex - 1].Value == MarkerType.Off)
                                                                           {
                                                                               m_markerTypeArray[markerIndex - 1].Value = MarkerType.Normal;
                                                                           }
                                                                           JumpMarkerToPeak(markerIndex,MarkerPeakSearchType.SearchNextLeft);
                                                                           UpdateMarkers();
                                                                       });
        }

        /// <summary>
        /// Same sequence as OnMarkerMax, searching for the next peak to the right.
        /// </summary>
        private void OnMarkerNextRight(int markerIndex)
        {
            ControlsHelper.SafeBeginInvoke(m_rhoCdma1xevViewContainer,() =>
                                                                       {
                                                                           if ((MarkerType)m_markerTypeArray[markerIndex - 1].Value == MarkerType.Off)
                                                                           {
                                                                               m_markerTypeArray[markerIndex - 1].Value = MarkerType.Normal;
                                                                           }
                                                                           JumpMarkerToPeak(markerIndex,MarkerPeakSearchType.SearchNextRight);
                                                                           UpdateMarkers();
                                                                       });
        }

        /// <summary>
        /// Makes marker markerIndex a delta marker at the minimum, then puts the next marker on the
        /// selected marker's trace at the maximum. Numbering wraps, so marker 12 pairs with marker
        /// 1.
        /// </summary>
        private void OnMarkerPkToPk(int markerIndex)
        {
            ControlsHelper.SafeBeginInvoke(m_rhoCdma1xevViewContainer,() =>
                                                                       {
                                                                           int nextMarkerIndex;
                                                                           // Wrap-around from the last marker to marker 1.
                                                                           if (markerIndex == MARKER_NUM)
                                                                           {
                                                                               nextMarkerIndex = 1;
                                                                           }
                                                                           else
                                                                           {
                                                                               nextMarkerIndex = markerIndex + 1;
                                                                           }
                                                                           // Set unconditionally, so this works even on a
                                                                           // marker that was Off.
                                                                           m_markerTypeArray[markerIndex - 1].Value = MarkerType.Delta;
                                                                           // The minimum search runs before the partner marker
                                                                           // is moved.
                                                                           JumpMarkerToPeak(markerIndex,MarkerPeakSearchType.SearchMin);

                                                                           MarkerTrace trace = GetTraceSelected();

                                                                           // Writes the enum trace array, not the integer array
                                                                           // that MarkerTrace_ValueChanged is tied to.
                                                                           m_markerTraceArray[nextMarkerIndex - 1].Value = trace;
                                                                           // The partner marker's type is not changed here, so
                                                                           // if it is Off, JumpMarkerToPeak skips it.
                                                                           JumpMarkerToPeak(nextMarkerIndex,MarkerPeakSearchType.SearchMax);
                                                                           UpdateMarkers();
                                                                       });
        }

        /// <summary>
        /// Same sequence as OnMarkerMax, searching for the minimum.
        /// </summary>
        private void OnMarkerMin(int markerIndex)
        {
            ControlsHelper.SafeBeginInvoke(m_rhoCdma1xevViewContainer,() =>
                                                                       {
                                                                           if ((MarkerType)m_markerTypeArray[markerIndex - 1].Value == MarkerType.Off)
                                                                           {
                                                                               m_markerTypeArray[markerIndex - 1].Value = MarkerType.Normal;
                                                                           }
                                                                           JumpMarkerToPeak(markerIndex,MarkerPeakSearchType.SearchMin);
                                                                           UpdateMarkers();
                                                                       });
        }
        #endregion

        #region SoftPanel Button Callbacks

        /// <summary>
        /// The soft panel buttons act on the selected marker directly and, unlike the OnMarker*
        /// commands, do not switch an Off marker to Normal.
        /// </summary>
        private void OnNextLower_Button(object sender, EventArgs e)
        {
            // The selected marker number is already 1-based, as JumpMarkerToPeak expects.
            JumpMarkerToPeak(m_selectedMarker.Value, MarkerPeakSearchType.SearchNextLower);
            UpdateMarkers();
        }

        /// <summary>
        /// Same pattern as OnNextLower_Button, searching to the left.
        /// </summary>
        private void OnNextLeft_Button(object sender, EventArgs e)
        {
            JumpMarkerToPeak(m_selectedMarker.Value, MarkerPeakSearchType.SearchNextLeft);
            UpdateMarkers();
        }

        /// <summary>
        /// Same pattern as OnNextLower_Button, searching to the right.
        /// </summary>
        private void OnNextRight_Button(object sender, EventArgs e)
        {
            JumpMarkerToPeak(m_selectedMarker.Value, MarkerPeakSearchType.SearchNextRight);
            UpdateMarkers();
        }

        /// <summary>
        /// Only the type changes; MarkerType_ValueChanged then updates the graphs.
        /// </summary>
        private void OnMarkerDelta_Button(object sender, EventArgs e)
        {
            m_markerTypeArray[m_selectedMarker.Value - 1].Value = MarkerType.Delta;
        }

        /// <summary>
        /// Runs the same pairing as the measurement's peak-to-peak command, starting from the
        /// selected marker.
        /// </summary>
        private void OnPkToPkSearch_Button(object sender, EventArgs e)
        {
            OnMarkerPkToPk(m_selectedMarker.Value);
        }

        /// <summary>
        /// Same pattern as the other buttons, searching for the minimum.
        /// </summary>
        private void OnMinSearch_Button(object sender, EventArgs e)
        {
            JumpMarkerToPeak(m_selectedMarker.Value,MarkerPeakSearchType.SearchMin);
            UpdateMarkers();
        }
        #endregion

        #region IMMEDIATE COMMAND INIT

        /// <summary>
        /// Creates each PeakSearchDelegate once from its method group, so subscribing and
        /// unsubscribing use the same instances.
        /// </summary>
        private void CreateImmediateEvents()
        {
            m_markerMaxEventHandler = (OnMarkerMax);
            m_markerNextLowerEventHandler = (OnMarkerNextLower);
            m_markerNextHigherEventHandler = (OnMarkerNextHigher);
            m_markerNextLeftEventHandler = (OnMarkerNextLeft);
            m_markerNextRightEventHandler = (OnMarkerNextRight);
            m_markerPkToPkEventHandler = (OnMarkerPkToPk);
            m_markerMinEventHandler = (OnMarkerMin);
        }

        /// <summary>
        /// Subscribes the stored delegates to the measurement's seven search events. An exception
        /// is logged and not rethrown, so later subscriptions are skipped after a failure.
        /// </summary>
        public void  InitializeEvents()
        {
            // A single try covers all seven subscriptions.
            try
            {
                m_rhoCdma1xevMeasurement.OnMarkerMax += m_markerMaxEventHandler;
                m_rhoCdma1xevMeasurement.OnMarkerNextLower += m_markerNextLowerEventHandler;
                m_rhoCdma1xevMeasurement.OnMarkerNextHigher += m_markerNextHigherEventHandler;
                m_rhoCdma1xevMeasurement.OnMarkerNextLeft += m_markerNextLeftEventHandler;
                m_rhoCdma1xevMeasurement.OnMarkerNextRight += m_markerNextRightEventHandler;
                m_rhoCdma1xevMeasurement.OnMarkerPkToPk += m_markerPkToPkEventHandler;
                m_rhoCdma1xevMeasurement.OnMarkerMin += m_markerMinEventHandler;
            }
            catch (Exception ex)
            {
                // Only the exception message is logged, as an error entry.
                MessageLogger.Instance.Publish("MarkerHandler.InitializeEvenst", EventLogEntryType.Error, ex.Message.ToString());
            }
           

        }

        /// <summary>
        /// Removes the same delegates that InitializeEvents added; failures are logged, not
        /// rethrown.
        /// </summary>
        public void UnInitializeEvents()
        {
            try
            {
                m_rhoCdma1xevMeasurement.OnMarkerMax -= m_markerMaxEventHandler;
                m_rhoCdma1xevMeasurement.OnMarkerNextLower -= m_markerNextLowerEventHandler;
                m_rhoCdma1xevMeasurement.OnMarkerNextHigher -= m_markerNextHigherEventHandler;
                m_rhoCdma1xevMeasurement.OnMarkerNextLeft -= m_markerNextLeftEventHandler;
                m_rhoCdma1xevMeasurement.OnMarkerNextRight -= m_markerNextRightEventHandler;
                m_rhoCdma1xevMeasurement.OnMarkerPkToPk -= m_markerPkToPkEventHandler;
                m_rhoCdma1xevMeasurement.OnMarkerMin -= m_markerMinEventHandler;
            }
            catch (Exception ex)
            {
                MessageLogger.Instance.Publish("MarkerHandler.UnInitializeEvents", EventLogEntryType.Error, ex.Message.ToString());
            }
           
        }

        /// <summary>
        /// Undoes all subscriptions in turn: the measurement commands, graph selection and X
        /// changed handlers, then the trace refresh handlers. Parameter subscriptions made through
        /// EventConnectionManager are not removed here.
        /// </summary>
        public void Dispose()
        {
            // Measurement commands go first so that no new search starts while the graph handlers
            // are being removed.
            UnInitializeEvents();

            // Remove marker num and x changed event
            UnHookMarkerNumChangedEvent(m_graphCdpCombined, CdpCombinedGraph_SelectMarkerNumChanged);
            // Each unhook must use the same handler and list that InitializeGraph used; lists that
            // were never filled unhook nothing.
            UnHookMarkerNumChangedEvent(m_graphCdpSeperated, CdpSeparatedGraph_SelectMarkerNumChanged);
            UnHookMarkerNumChangedEvent(m_graphHsdpaMagError, MagErrorGraph_SelectMarkerNumChanged);
            UnHookMarkerNumChangedEvent(m_graphHsdpaPhaseError, PhaseErrorGraph_SelectMarkerNumChanged);
            UnHookMarkerNumChangedEvent(m_graphHsdpaEvm, EvmGraph_SelectMarkerNumChanged);
            UnHookMarkerNumChangedEvent(m_graphIqPolar, IqPolarGraph_SelectMarkerNumChanged);
            UnHookMarkerXChangedEvent(m_graphCdpCombined, CodeDomain_SelectMarkerXChanged);
            UnHookMarkerXChangedEvent(m_graphCdpSeperated, CodeDomain_SelectMarkerXChanged);
            UnHookMarkerXChangedEvent(m_graphHsdpaMagError, CodeDomain_SelectMarkerXChanged);
            UnHookMarkerXChangedEvent(m_graphHsdpaPhaseError, CodeDomain_SelectMarkerXChanged);
            UnHookMarkerXChangedEvent(m_graphHsdpaEvm, CodeDomain_SelectMarkerXChanged);

            // Unhooks from every view that currently exists in the container.
            UnHookTraceRefreshEventToGraphs();
            DisposePanels();
        }

        private void DisposePanels()
        {
        }

        #endregion

    }
}
