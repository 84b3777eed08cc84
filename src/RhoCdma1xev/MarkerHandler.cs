using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using Agilent.SA.Application;
using Agilent.SA.Graph;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.SA.SystemInternal;
using Agilent.SA.AppCommon;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.MarkerDepInfos;
using Agilent.SA.Measurements.ModulationCommons;
using Agilent.SA.Measurements.DemodMeasUtil;
using Agilent.SA.Application.ResourceCatalog;

using Agilent.SA.InstInterfaces;
using MarkerMode = Agilent.SA.Graph.MarkerMode;
using DataObject = Keysight.SA.Data.DataObject;
namespace Agilent.SA.Measurements.RhoCdma1xev
{
    /// <summary>
    /// Handles the markers of the RhoCdma1xev measurement views.
    /// </summary>
    public class MarkerHandler
    {
        const int MARKER_NUM = 12;  // Number of markers supported
        /// <summary>
        /// Besides bounding the span, this constant gates bar drawing in UpdateGraphForCodeDomain,
        /// where fewer than 64 bar values leave the bars drawn before in place, and it is the base
        /// offset for several result-list indexes in MarkerTraceToIndex.
        /// </summary>
        const int MIN_CODE_SPAN = 64;   // Minimum code span supported
        
        Agilent.SA.InstInterfaces.IDataDictionary m_data;
        RhoCdma1xevViewContainer m_rhoCdma1xevViewContainer;
        RhoCdma1xevMeasurement m_rhoCdma1xevMeasurement;

        /// <summary>
        /// The combined array holds the single code-domain graph; the separated array holds the
        /// I-phase graph at index 0 and the Q-phase graph at index 1. The even/odd index tests in
        /// SetMarkerType, UpdateGraphForCodeDomain, UpdateCodeDomain and ResetSelectedMarker depend
        /// on that order, so it must not change.
        /// </summary>
        Agilent.SA.Graph.DisplayBase[] m_graphCdpCombined;
        Agilent.SA.Graph.DisplayBase[] m_graphCdpSeperated;

        /// <summary>
        /// Each of these arrays wraps one graph except the polar array, which holds the polar graph
        /// and the measured-I/Q chip polar vector graph; keeping every trace as an array lets the
        /// Set* helpers loop over the graphs of one trace in the same way.
        /// </summary>
        Agilent.SA.Graph.DisplayBase[] m_graphIqPolar;
        Agilent.SA.Graph.DisplayBase[] m_graphMagError;
        Agilent.SA.Graph.DisplayBase[] m_graphPhaseError;
        Agilent.SA.Graph.DisplayBase[] m_graphEvm;
        Agilent.SA.Graph.DisplayBase[] m_graphIQWaveform;
        Agilent.SA.Graph.DisplayBase[] m_graphChipPower;

        /// <summary>
        /// The marker parameter arrays have MARKER_NUM entries indexed from 0, while
        /// m_selectedMarker and the marker numbers passed by the measurement events count from 1,
        /// which is why most lookups subtract 1. For example, selected marker 3 reads entry 2 of
        /// each array.
        /// </summary>
        IDoubleParameterArray m_markerXArray;
        IDoubleParameterArray m_markerAbsXArray;
        IDoubleParameterArray m_markerXIndexArray;
        IDoubleParameterArray m_markerYArray;
        IIntParameter m_selectedMarker;

        IEnumParameterArray m_markerTypeArray;
        IEnumParameterArray m_markerTraceArray;
        /// <summary>
        /// Its values are 1-based trace numbers: MarkerTrace_ValueChanged turns PreviousValue - 1
        /// into the old MarkerTrace, and the delta Y lookups use Value - 1 as the index into
        /// m_traceArray.
        /// </summary>
        IIntParameterArray m_fakeMarkerTraceArray;      // This is not a real parameter but just a 
                                                        // dummary parameter array for loop event handling
        IIntParameterArray m_relativeToArray;
        IBooleanParameterArray m_markerStateArray;
        IBooleanParameter m_markerCoupling;
        IBooleanParameterArray m_continuousPeakSearch;
        /// <summary>
        /// Checked by ModAccuracyGraph_TraceRefreshed so that a refresh with every marker off skips
        /// the whole marker update.
        /// </summary>
        IBooleanParameter m_isAnyMarkerOn;
        /// <summary>
        /// Result lists addressed either by MarkerTraceToIndex during peak search or by a
        /// MarkerTrace value used as a number for the polar I/Q columns and delta references; each
        /// entry's Value is a list of doubles read by position.
        /// </summary>
        SAListParameterArray<double> m_traceArray;
        /// <summary>
        /// Chip position of each marker, used for polar markers: UpdatePolarXY divides it by
        /// m_xDelta to get a point index, and UpdateActiveFunction makes it the edited value when
        /// the selected marker is on the polar trace.
        /// </summary>
        IDoubleParameterArray m_markerInChip;
        IOnOffParameter m_IQCombinedPowerBar;
        IEnumParameter m_codeOrder;
        IEnumParameter m_measType;
        /// <summary>
        /// Divisor that turns a chip position into a trace point index; with 0.25, chip 4 becomes
        /// point 16.
        /// </summary>
        IDoubleParameter m_xDelta;
        /// <summary>
        /// Single-slot lists that are copied into m_activeState, m_symbolWidth and
        /// m_symbolRateTrace right before code-domain peak searches and channel lookups.
        /// </summary>
        SAListParameter<double> m_SingleSlotActiveStates;
        SAListParameter<double> m_SingleSlotSymbolWidth;
        SAListParameter<double> m_SingleSlotSymbolRate;

        /// <summary>
        /// Created once in CreateImmediateEvents and kept in fields so UnInitializeEvents removes
        /// the very delegate instances that InitializeEvents added.
        /// </summary>
        MarkerStateFactory.PeakSearchDelegate m_markerMaxEventHandler;
        MarkerStateFactory.PeakSearchDelegate m_markerMinEventHandler;
        MarkerStateFactory.PeakSearchDelegate m_markerNextLowerEventHandler;
        MarkerStateFactory.PeakSearchDelegate m_markerNextHigherEventHandler;
        MarkerStateFactory.PeakSearchDelegate m_markerNextLeftEventHandler;
        MarkerStateFactory.PeakSearchDelegate m_markerNextRightEventHandler;
        MarkerStateFactory.PeakSearchDelegate m_markerPkToPkEventHandler;

        /// <summary>
        /// Scratch buffers refilled through WcdmaCommonUtil.CopyToArray from the list parameters
        /// each time a search or channel lookup runs.
        /// </summary>
        double[] m_peakSearchTrace;
        double[] m_symbolWidth;
        double[] m_activeState;

        double[] m_symbolRateTrace;

        double[] m_iPolerTrace;
        double[] m_qPolerTrace;

        //
        // Soft Panel creation
        //
        private void SoftPanelCreation()
        {
            SyncPanelsToDataObjects();
        }

        /// <summary>
        /// Constructor of MarkerHandler
        /// </summary>
        /// <param name="dataContainer">Data contariner.</param>
        /// <param name="parentMeasView">Parent RhoCdma1xev measurement view container.</param>
        /// <param name="theMeas">RhoCdma1xev measurement.</param>
        public MarkerHandler(Agilent.SA.InstInterfaces.IDataDictionary dataContainer,
                             RhoCdma1xevViewContainer parentMeasView,
                             RhoCdma1xevMeasurement theMeas)
        {
            // SetMarkerType reads m_IQCombinedPowerBar and the selected marker's trace entry, so
            // all parameters must be fetched before InitializeGraphs and the loop that turns the
            // separated code-domain markers off.
            m_data = dataContainer;
            m_rhoCdma1xevViewContainer = parentMeasView;
            m_rhoCdma1xevMeasurement = theMeas;

            m_markerXArray = m_data.SafeGet<IDoubleParameterArray>("MarkerXValue");
            m_markerAbsXArray = m_data.SafeGet<IDoubleParameterArray>("MarkerAbsX");
            m_markerXIndexArray = m_data.SafeGet<IDoubleParameterArray>("MarkerXPosition");
            m_markerYArray = m_data.SafeGet<IDoubleParameterArray>("MarkerYValue");
            m_selectedMarker = m_data.SafeGet<IIntParameter>("SelectedMarker");

            m_markerTypeArray = m_data.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
            m_markerTraceArray = m_data.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
            m_fakeMarkerTraceArray = m_data.SafeGet<IIntParameterArray>("FakeMarkerTrace");
            m_relativeToArray = m_data.SafeGet<IIntParameterArray>("ReferenceTo");
            m_markerStateArray = m_data.SafeGet<IBooleanParameterArray>("MarkerState");
            m_markerCoupling = m_data.SafeGet<IBooleanParameter>("CoupleMarkers");
            m_isAnyMarkerOn = m_data.SafeGet<IBooleanParameter>("IsAnyMarkerOn");
            m_continuousPeakSearch = m_data.SafeGet<IBooleanParameterArray>("ContinuousPeakSearch");
            m_traceArray = m_data.SafeGet<SAListParameterArray<double>>("MeasReadFetchResults");
            m_markerInChip = m_data.SafeGet<IDoubleParameterArray>("MarkerChip");
            m_IQCombinedPowerBar = m_data.SafeGet<IOnOffParameter>("RhoCdma1xev_Disp_I/Q Combined Power Bar");
            m_codeOrder = m_data.SafeGet<IEnumParameter>("RhoCdma1xev_Disp_Code Order");
            m_measType = m_data.SafeGet<IEnumParameter>("RhoCdma1xev_Meas_Meas Type");

            m_xDelta = m_data.SafeGet<IDoubleParameter>("X Delta");
            
            // These three keys carry a leading and a trailing space as written, and are looked up
            // with exactly that text.
            m_SingleSlotSymbolWidth = m_data.SafeGet<SAListParameter<double>>(" SlotCdpBarWidth_disp ");
            m_SingleSlotActiveStates = m_data.SafeGet<SAListParameter<double>>(" SlotCdpActive_disp ");
            m_SingleSlotSymbolRate = m_data.SafeGet<SAListParameter<double>>(" SlotCdpCodeRate_disp ");            

            // Initialize graphs to avoid drawing problems
            InitializeGraphs();
            // Initialize marker type to Off
            for (int i = 0; i < MARKER_NUM; i++)
                SetMarkerType(m_graphCdpSeperated, MarkerMode.Off, i);
            // Marker Num Change Event
            m_rhoCdma1xevViewContainer.EventConnectionManager.Add(m_selectedMarker, SelectedMarker_ValueChanged);

            // The delegates must exist before InitializeEvents subscribes them: adding a null
            // delegate to an event adds nothing, so swapping these two calls would leave the
            // measurement's peak-search events without handlers.
            CreateImmediateEvents();
            InitializeEvents();

            // Connect Events
            for (int i = 0; i < MARKER_NUM; i++)
            {
                // Each marker's entries get their own connection. Trace changes are followed
                // through the integer FakeMarkerTrace entry rather than MarkerTraceEnum, so
                // MarkerTrace_ValueChanged receives an IIntParameter whose PreviousValue gives the
                // trace the marker left.
                m_rhoCdma1xevViewContainer.EventConnectionManager.Add(m_markerTypeArray[i], MarkerType_ValueChanged);
                m_rhoCdma1xevViewContainer.EventConnectionManager.Add(m_fakeMarkerTraceArray[i], MarkerTrace_ValueChanged);
                m_rhoCdma1xevViewContainer.EventConnectionManager.Add(m_relativeToArray[i], MarkerRefTrace_ValueChanged);
                m_rhoCdma1xevViewContainer.EventConnectionManager.Add(m_markerAbsXArray[i], MarkerAbsXArray_ValueChanged);
                m_rhoCdma1xevViewContainer.EventConnectionManager.Add(m_markerStateArray[i], MarkerStateArray_ValueChanged);
                m_rhoCdma1xevViewContainer.EventConnectionManager.Add(m_markerInChip[i], MarkerInChip_ValueChanged);
            }

            // Runs after every parameter and graph is in place, so the active function can be
            // pointed at the selected marker's X or chip parameter.
            SoftPanelCreation();
        }

        /// <summary>
        /// Initialize measurement graphs.
        /// </summary>
        private void InitializeGraphs()
        {
            m_graphCdpCombined = new Agilent.SA.Graph.DisplayBase[]{m_rhoCdma1xevViewContainer.CdpIqCombinedView.CdpGraph.CodeDomainOvsfGraph};
            m_graphCdpSeperated = new Agilent.SA.Graph.DisplayBase[] { m_rhoCdma1xevViewContainer.CdpIqSeparatedView.CdpGraph.CdpOvsfGraphIPhase,
                              
                                                                       m_rhoCdma1xevViewContainer.CdpIqSeparatedView.CdpGraph.CdpOvsfGraphQPhase };

            m_graphIqPolar = new Agilent.SA.Graph.DisplayBase[]{m_rhoCdma1xevViewContainer.PolarView.PolarGraphControl.DefaultGraph,
                                                                m_rhoCdma1xevViewContainer.IQMeasuredView.IqChipPolarVectorGraph.DefaultGraph          
                                                               };

            m_graphMagError = new Agilent.SA.Graph.DisplayBase[] { m_rhoCdma1xevViewContainer.QuadView.MagErrorGraphControl.DefaultGraph };
            m_graphPhaseError = new Agilent.SA.Graph.DisplayBase[] { m_rhoCdma1xevViewContainer.QuadView.PhaseErrorGraphControl.DefaultGraph };
            m_graphEvm = new Agilent.SA.Graph.DisplayBase[] { m_rhoCdma1xevViewContainer.QuadView.EvmGraphControl.DefaultGraph};
            m_graphIQWaveform = new Agilent.SA.Graph.DisplayBase[] { m_rhoCdma1xevViewContainer.IQMeasuredView.IQWaveformGraph.DefaultGraph };
            m_graphChipPower = new Agilent.SA.Graph.DisplayBase[] { m_rhoCdma1xevViewContainer.IQMeasuredView.ChipPowerGraph.DefaultGraph };

            // Every graph gets the default reference ring and trace binding before any handler can
            // run; MarkerRefTrace_ValueChanged later overrides one marker's reference at a time.
            SetRefNumber(m_graphCdpCombined);
            SetRefNumber(m_graphCdpSeperated);
            SetRefNumber(m_graphMagError);
            SetRefNumber(m_graphPhaseError);
            SetRefNumber(m_graphEvm);
            SetRefNumber(m_graphIqPolar);            
            SetRefNumber(m_graphIQWaveform);
            SetRefNumber(m_graphChipPower);
            HookMarkerNumChangedEvent(m_graphCdpCombined, CdpCombinedGraph_SelectMarkerNumChanged);
            HookMarkerNumChangedEvent(m_graphCdpSeperated, CdpSeparatedGraph_SelectMarkerNumChanged);
            HookMarkerNumChangedEvent(m_graphMagError, MagErrorGraph_SelectMarkerNumChanged);
            HookMarkerNumChangedEvent(m_graphPhaseError, PhaseErrorGraph_SelectMarkerNumChanged);
            HookMarkerNumChangedEvent(m_graphEvm, EvmGraph_SelectMarkerNumChanged);
            HookMarkerNumChangedEvent(m_graphIqPolar, IqPolarGraph_SelectMarkerNumChanged);
            HookMarkerNumChangedEvent(m_graphIQWaveform, IQWFGraph_SelectMarkerNumChanged);
            HookMarkerNumChangedEvent(m_graphChipPower, ChipPowerGraph_SelectMarkerNumChanged);
            // The polar graphs are the only ones not hooked for X changes; their markers are
            // positioned from m_markerInChip in UpdatePolarXY rather than from a dragged X.
            HookMarkerXChangedEvent(m_graphCdpCombined, CodeDomain_SelectMarkerXChanged);
            HookMarkerXChangedEvent(m_graphCdpSeperated, CodeDomain_SelectMarkerXChanged);
            HookMarkerXChangedEvent(m_graphMagError, CodeDomain_SelectMarkerXChanged);
            HookMarkerXChangedEvent(m_graphPhaseError, CodeDomain_SelectMarkerXChanged);
            HookMarkerXChangedEvent(m_graphEvm, CodeDomain_SelectMarkerXChanged);
            HookMarkerXChangedEvent(m_graphIQWaveform, CodeDomain_SelectMarkerXChanged);
            HookMarkerXChangedEvent(m_graphChipPower, CodeDomain_SelectMarkerXChanged);

            // Nine graph controls share one refresh handler, so a refresh on any of them runs a
            // full UpdateMarkers when a marker is on.
            HookTraceRefreshEventToGraphs();

            for (int i = 0; i < m_graphCdpSeperated.Length; i++)
                m_graphCdpSeperated[i].MarkerReadOut.IsExternalVisibleControl = true;
        }
        
        public void Dispose()
        {
            // Measurement handlers go first, then the graph selection and X handlers, then the
            // refresh handlers, each removed with the same delegate and graph pairs that were used
            // when hooking.
            UnInitializeEvents();

            UnHookMarkerNumChangedEvent(m_graphCdpCombined, CdpCombinedGraph_SelectMarkerNumChanged);
            UnHookMarkerNumChangedEvent(m_graphCdpSeperated, CdpSeparatedGraph_SelectMarkerNumChanged);
            UnHookMarkerNumChangedEvent(m_graphMagError, MagErrorGraph_SelectMarkerNumChanged);
            UnHookMarkerNumChangedEvent(m_graphPhaseError, PhaseErrorGraph_SelectMarkerNumChanged);
            UnHookMarkerNumChangedEvent(m_graphEvm, EvmGraph_SelectMarkerNumChanged);
            UnHookMarkerNumChangedEvent(m_graphIqPolar, IqPolarGraph_SelectMarkerNumChanged);
            UnHookMarkerNumChangedEvent(m_graphIQWaveform, IQWFGraph_SelectMarkerNumChanged);
            UnHookMarkerNumChangedEvent(m_graphChipPower, ChipPowerGraph_SelectMarkerNumChanged);
            UnHookMarkerXChangedEvent(m_graphCdpCombined, CodeDomain_SelectMarkerXChanged);
            UnHookMarkerXChangedEvent(m_graphCdpSeperated, CodeDomain_SelectMarkerXChanged);
            UnHookMarkerXChangedEvent(m_graphMagError, CodeDomain_SelectMarkerXChanged);
            UnHookMarkerXChangedEvent(m_graphPhaseError, CodeDomain_SelectMarkerXChanged);
            UnHookMarkerXChangedEvent(m_graphEvm, CodeDomain_SelectMarkerXChanged);
            UnHookMarkerXChangedEvent(m_graphIQWaveform, CodeDomain_SelectMarkerXChanged);
            UnHookMarkerXChangedEvent(m_graphChipPower, CodeDomain_SelectMarkerXChanged);
            UnHookTraceRefreshEventToGraphs();
            DisposePanels();
        }

        private void DisposePanels()
        {
        }

        /// <summary>
        /// Set RefNumber for all markers of a graph.
        /// </summary>
        /// <param name="graphArray">The target graph.</param>
        private void SetRefNumber(Agilent.SA.Graph.DisplayBase[] graphArray)
        {
            // Marker j, numbered j + 1, is bound to trace 0 of each graph and gets the next
            // marker's number as its reference, wrapping at the end: marker 1 refers to 2, marker
            // 11 to 12, and marker 12 back to 1.
            for (int i = 0, size = graphArray.Length; i < size; i++)
            {
                for (int j = 0; j < MARKER_NUM; j++)
                {
                    ((BasicMarker)graphArray[i].Markers[j]).TraceData = graphArray[i].Traces[0];
                    if (j != MARKER_NUM - 1)
                        graphArray[i].Markers[j].RefNumber = j + 2;
                    else
                        graphArray[i].Markers[j].RefNumber = 1;
                }
            }
        }

        /// <summary>
        /// Hook marker number changed event.
        /// </summary>
        /// <param name="graphArray">The target graph.</param>
        /// <param name="SelectMarkerNumChanged">The event handler.</param>
        private void HookMarkerNumChangedEvent(Agilent.SA.Graph.DisplayBase[] graphArray, EventHandler selectMarkerNumChanged)
        {
            for (int i = 0, size = graphArray.Length; i < size; i++)
            {
                graphArray[i].SelectMarkerNumChanged += selectMarkerNumChanged;
            }
        }

        /// <summary>
        /// Unhook marker number changed event.
        /// </summary>
        /// <param name="graphArray">The target graph.</param>
        /// <param name="SelectMarkerNumChanged">The event handler.</param>
        private void UnHookMarkerNumChangedEvent(Agilent.SA.Graph.DisplayBase[] graphArray, EventHandler selectMarkerNumChanged)
        {
            for (int i = 0, size = graphArray.Length; i < size; i++)
            {
                graphArray[i].SelectMarkerNumChanged -= selectMarkerNumChanged;
            }
        }

        /// <summary>
        /// Hook marker X changed event.
        /// </summary>
        /// <param name="graphArray">The target graph.</param>
        /// <param name="selectMarkerXChanged">The event handler.</param>
        private void HookMarkerXChangedEvent(Agilent.SA.Graph.DisplayBase[] graphArray, EventHandler selectMarkerXChanged)
        {
            for (int i = 0, size = graphArray.Length; i < size; i++)
            {
                graphArray[i].SelectMarkerXChanged += selectMarkerXChanged;
            }
        }

        /// <summary>
        /// Unhook marker X changed event.
        /// </summary>
        /// <param name="graphArray">The target graph.</param>
        /// <param name="selectMarkerXChanged">The event handler.</param>
        private void UnHookMarkerXChangedEvent(Agilent.SA.Graph.DisplayBase[] graphArray, EventHandler selectMarkerXChanged)
        {
            for (int i = 0, size = graphArray.Length; i < size; i++)
            {
                graphArray[i].SelectMarkerXChanged -= selectMarkerXChanged;
            }
        }

        /// <summary>
        /// Hook refresh chagned event.
        /// </summary>
        private void HookTraceRefreshEventToGraphs()
        {
            // A fresh delegate is built here and again when unhooking; removal still works because
            // .NET delegates compare equal when they wrap the same method on the same instance.
            EventHandler refreshEvent = new EventHandler(ModAccuracyGraph_TraceRefreshed);
            m_rhoCdma1xevViewContainer.CdpIqCombinedView.CdpGraph.TraceRefreshed += refreshEvent;
            m_rhoCdma1xevViewContainer.CdpIqSeparatedView.CdpGraph.TraceRefreshed += refreshEvent;
            m_rhoCdma1xevViewContainer.PolarView.PolarGraphControl.TraceRefreshed += refreshEvent;
            m_rhoCdma1xevViewContainer.QuadView.MagErrorGraphControl.TraceRefreshed += refreshEvent;
            m_rhoCdma1xevViewContainer.QuadView.PhaseErrorGraphControl.TraceRefreshed += refreshEvent;
            m_rhoCdma1xevViewContainer.QuadView.EvmGraphControl.TraceRefreshed += refreshEvent;
            m_rhoCdma1xevViewContainer.IQMeasuredView.ChipPowerGraph.TraceRefreshed += refreshEvent;
            m_rhoCdma1xevViewContainer.IQMeasuredView.IQWaveformGraph.TraceRefreshed += refreshEvent;
            m_rhoCdma1xevViewContainer.IQMeasuredView.IqChipPolarVectorGraph.TraceRefreshed += refreshEvent;
        }

        /// <summary>
        /// Unhook refresh chagned event.
        /// </summary>
        private void UnHookTraceRefreshEventToGraphs()
        {
            EventHandler refreshEvent = new EventHandler(ModAccuracyGraph_TraceRefreshed);
            m_rhoCdma1xevViewContainer.CdpIqCombinedView.CdpGraph.TraceRefreshed -= refreshEvent;
            m_rhoCdma1xevViewContainer.CdpIqSeparatedView.CdpGraph.TraceRefreshed -= refreshEvent;
            m_rhoCdma1xevViewContainer.PolarView.PolarGraphControl.TraceRefreshed -= refreshEvent;
            m_rhoCdma1xevViewContainer.QuadView.MagErrorGraphControl.TraceRefreshed -= refreshEvent;
            m_rhoCdma1xevViewContainer.QuadView.PhaseErrorGraphControl.TraceRefreshed -= refreshEvent;
            m_rhoCdma1xevViewContainer.QuadView.EvmGraphControl.TraceRefreshed -= refreshEvent;
            m_rhoCdma1xevViewContainer.IQMeasuredView.ChipPowerGraph.TraceRefreshed -= refreshEvent;
            m_rhoCdma1xevViewContainer.IQMeasuredView.IQWaveformGraph.TraceRefreshed -= refreshEvent;
            m_rhoCdma1xevViewContainer.IQMeasuredView.IqChipPolarVectorGraph.TraceRefreshed -= refreshEvent;
        }

        /// <summary>
        /// Set selcted marker.
        /// </summary>
        /// <param name="graphArray">The target graph.</param>
        /// <param name="selectedMarker">selcted marker number.</param>
        private void SetSelectedMarker(Agilent.SA.Graph.DisplayBase[] graphArray, int selectedMarker)
        {
            for (int i = 0, size = graphArray.Length; i < size; i++)
            {
                graphArray[i].SelectedMarker = selectedMarker;
            }
        }

        /// <summary>
        /// Set absolute x position for markers.
        /// </summary>
        /// <param name="graphArray">The target graph.</param>
        /// <param name="absX">absolute x position.</param>
        /// <param name="markerIndex">marker index.</param>
        private void SetAbsX(Agilent.SA.Graph.DisplayBase[] graphArray, double absX, int markerIndex)
        {
            // The value is written unchanged to every graph; unlike UpdateTraceOnGraph, no
            // doubling for the separated code-domain layout happens here.
            for (int i = 0, size = graphArray.Length; i < size; i++)
            {
                graphArray[i].Markers[markerIndex].X = absX;
            }
        }

        /// <summary>
        /// Set relative y position for markers.
        /// </summary>
        /// <param name="graphArray">The target graph.</param>
        /// <param name="y">relative y position.</param>
        /// <param name="markerIndex">marker index.</param>
        private void SetY(Agilent.SA.Graph.DisplayBase[] graphArray, double y, int markerIndex)
        {
            for (int i = 0, size = graphArray.Length; i < size; i++)
            {
                graphArray[i].Markers[markerIndex].Y = y;
            }
        }

        /// <summary>
        /// Update graph.
        /// </summary>
        /// <param name="graphArray">The target graph.</param>
        /// <param name="markerIndex">marker index.</param>
        private void UpdateGraph(Agilent.SA.Graph.DisplayBase[] graphArray, int markerIndex)
        {
            for (int i = 0, size = graphArray.Length; i < size; i++)
            {
                graphArray[i].Markers[markerIndex].Update();
            }
        }

        /// <summary>
        /// Set marker type.
        /// </summary>
        /// <param name="graphArray">The target graph.</param>
        /// <param name="markerType">marker type.</param>
        /// <param name="markerIndex">marker index.</param>
        private void SetMarkerType(Agilent.SA.Graph.DisplayBase[] graphArray, MarkerMode markerType, int markerIndex)
        {
            for (int i = 0, size = graphArray.Length; i < size; i++)
            {
                graphArray[i].Markers[markerIndex].Mode = markerType;
                // The trace tested is the selected marker's, not that of markerIndex, so the
                // readout rule follows whichever marker is selected; the overload below takes the
                // trace from the caller instead.
                MarkerTrace selectedTrace = GetTraceSelected();

                if (selectedTrace == MarkerTrace.CodeDomainPower && !IsCombined())
                {
                    if (markerType != MarkerMode.Off)
                    {
                        if ((i % 2 == 0) ? true : false)
                            graphArray[i].MarkerReadOut.Visible = true;
                    }
                    else  // turn off the readout
                    {
                        graphArray[i].MarkerReadOut.Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Set marker type.
        /// </summary>
        /// <param name="graphArray">The target graph.</param>
        /// <param name="markerType">marker type.</param>
        /// <param name="markerIndex">marker index.</param>
        /// <param name="selectedTrace">the selected trace</param>
        private void SetMarkerType(Agilent.SA.Graph.DisplayBase[] graphArray, MarkerMode markerType, int markerIndex, MarkerTrace selectedTrace)
        {
            // Same rules as the overload above, but with a caller-supplied trace.
            // MarkerTrace_ValueChanged passes the trace a marker is leaving, so the old graphs are
            // switched off under their own layout rule.
            for (int i = 0, size = graphArray.Length; i < size; i++)
            {
                graphArray[i].Markers[markerIndex].Mode = markerType;

                if (selectedTrace == MarkerTrace.CodeDomainPower && !IsCombined())
                {
                    if (markerType != MarkerMode.Off)
                    {
                        if ((i % 2 == 0) ? true : false)
                            graphArray[i].MarkerReadOut.Visible = true;
                    }
                    else  // turn off the readout
                    {
                        graphArray[i].MarkerReadOut.Visible = false;
                    }
                }
            }
        }        

        /// <summary>
        /// Set traces.
        /// </summary>
        /// <param name="graphArray">The target graph.</param>
        /// <param name="markerIndex">marker index.</param>
        private void SetTraces(Agilent.SA.Graph.DisplayBase[] graphArray, int markerIndex)
        {
            // linear scale trace for RhoCdma1xev, thus the index should be 0
            int linIndex = 0;
            // Rebinds the marker to trace 0 only when that trace has points; an empty trace leaves
            // the marker on the TraceData it had, which SetRefNumber set at start-up.
            for (int i = 0, size = graphArray.Length; i < size; i++)
            {                
                if (graphArray[i].Traces[linIndex].NumValidPoints != 0)
                    ((BasicMarker)graphArray[i].Markers[markerIndex]).TraceData = graphArray[i].Traces[linIndex];
            }
        }

        /// <summary>
        /// Set reference marker.
        /// </summary>
        /// <param name="graphArray">The target graph.</param>
        /// <param name="refNumber">refernece marker number.</param>
        /// <param name="markerIndex">marker index.</param>
        private void SetRefNumber(Agilent.SA.Graph.DisplayBase[] graphArray, int refNumber, int markerIndex)
        {
            for (int i = 0, size = graphArray.Length; i < size; i++)
            {                
                graphArray[i].Markers[markerIndex].RefNumber = refNumber;
            }
        }

        /// <summary>
        /// Select marker X changed.
        /// </summary>
        /// <param name="graphArray">The target graph.</param>
        private void SetSelectMarkerX(Agilent.SA.Graph.DisplayBase[] graphArray)
        {
            // Copies the selected marker's graph X back into its absolute-X parameter. With the
            // two separated code-domain graphs both write the same entry, and the value from the
            // last graph is the one kept.
            for (int i = 0, size = graphArray.Length; i < size; i++)
            {
                // In the separated code-domain layout the graph X is halved, so graph X 9 stores
                // 4.5; other traces and the combined layout store X as it is.
                if (((MarkerTrace)m_markerTraceArray[m_selectedMarker.Value - 1].Value == MarkerTrace.CodeDomainPower) && (IsCombined() == false))// only if the selected graph is for CodeDomainPower
                    m_markerAbsXArray[m_selectedMarker.Value - 1].Value = graphArray[i].Markers[m_selectedMarker.Value - 1].X / 2.0;
                else
                    m_markerAbsXArray[m_selectedMarker.Value - 1].Value = graphArray[i].Markers[m_selectedMarker.Value - 1].X;
            }
        }

        /// <summary>
        /// Is Combined method.
        /// </summary>
        private bool IsCombined()
        {
            bool isCombined;
            // True only when the combined power bar parameter is On; any other value counts as the
            // separated layout.
            if (m_IQCombinedPowerBar.Value == OnOffValue.On)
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
        /// Check wether the trace set contains given graph.
        /// </summary>
        /// <param name="graph">Specified graph.</param>
        /// <param name="trace">Specified trace.</param>
        private bool IsGraphForTrace(Agilent.SA.Graph.DisplayBase graph, MarkerTrace trace)
        {
            bool isTheSame = false;
            // Matches a graph to a trace by its Name string. The comparison is exact, so an
            // unlisted name, or a trace without a line here, returns false and UpdateTraceOnGraph
            // skips that marker on that graph.
            if (graph.Name == "GraphIqMeasuredPolar" && trace == MarkerTrace.IqMeasuredPolar)
                isTheSame = true;
            if (graph.Name == "GraphCompostieEvm" && trace == MarkerTrace.CompositeEvm)
                isTheSame = true;
            if (graph.Name == "GraphCompositeMagError" && trace == MarkerTrace.CompositeMagError)
                isTheSame = true;
            if (graph.Name == "GraphCompositePhaseError" && trace == MarkerTrace.CompositePhaseError)
                isTheSame = true;
            if (graph.Name == "GraphCodeDomainPower" && trace == MarkerTrace.CodeDomainPower)
                isTheSame = true;
            if (graph.Name == "GraphIQWaveform" && trace == MarkerTrace.IQWaveform)
                isTheSame = true;
            if (graph.Name == "GraphChipPower" && trace == MarkerTrace.ChipPower)
                isTheSame = true;
            return isTheSame;

        }

        /// <summary>
        /// Get the graph for a specified trace.
        /// </summary>
        /// <param name="trace">Specified trace.</param>
        private Agilent.SA.Graph.DisplayBase[] GetGraphByTrace(MarkerTrace trace)
        {
            Agilent.SA.Graph.DisplayBase[] graphArray;
            // Both branches map the six other traces to the same arrays; the layout only decides
            // which code-domain array comes back, the single combined graph or the I/Q pair.
            if (IsCombined())
            {
                switch (trace)
                {
                    case MarkerTrace.CompositeEvm:
                        graphArray = m_graphEvm;
                        break;
                    case MarkerTrace.CompositeMagError:
                        graphArray = m_graphMagError;
                        break;
                    case MarkerTrace.CompositePhaseError:
                        graphArray = m_graphPhaseError;
                        break;
                    case MarkerTrace.IqMeasuredPolar:
                        graphArray = m_graphIqPolar;
                        break;
                    case MarkerTrace.IQWaveform:
                        graphArray = m_graphIQWaveform;
                        break;
                    case MarkerTrace.ChipPower:
                        graphArray = m_graphChipPower;
                        break;

                    // A trace without a case, other than CodeDomainPower, falls back to the EVM
                    // graph, so the method never returns null.
                    default:
                        if (trace == MarkerTrace.CodeDomainPower)
                        {
                            graphArray = m_graphCdpCombined;
                        }
                        else
                        {
                            graphArray = m_graphEvm;
                        }
                        break;
                }
            }
            else
            {
                switch (trace)
                {
                    case MarkerTrace.CompositeEvm:
                        graphArray = m_graphEvm;
                        break;
                    case MarkerTrace.CompositeMagError:
                        graphArray = m_graphMagError;
                        break;
                    case MarkerTrace.CompositePhaseError:
                        graphArray = m_graphPhaseError;
                        break;
                    case MarkerTrace.IqMeasuredPolar:
                        graphArray = m_graphIqPolar;
                        break;
                    case MarkerTrace.IQWaveform:
                        graphArray = m_graphIQWaveform;
                        break;
                    case MarkerTrace.ChipPower:
                        graphArray = m_graphChipPower;
                        break;

                    default:
                        if (trace == MarkerTrace.CodeDomainPower)
                        {
                            graphArray = m_graphCdpSeperated;
                        }
                        else
                        {
                            graphArray = m_graphEvm;
                        }
                        break;
                }
            }
            
            return graphArray;
        }

        /// <summary>
        /// Get the trace selected.
        /// </summary>
        private MarkerTrace GetTraceSelected()
        {
            // Uses the 1-based selected marker number, so marker 1 reads entry 0.
            MarkerTrace trace = (MarkerTrace)m_markerTraceArray[m_selectedMarker.Value - 1].Value;
            return trace;
        }

        /// <summary>
        /// Get the trace specified by selected marker index.
        /// </summary>
        /// <param name="index">Marker index.</param> 
        private MarkerTrace GetTraceByIndex(int index)
        {
            MarkerTrace trace = (MarkerTrace)m_markerTraceArray[index].Value;
            return trace;
        }

        /// <summary>
        /// Get the state for the selcted marker.
        /// </summary>
        private bool GetMarkerStateSelected()
        {
            bool state = m_markerStateArray[m_selectedMarker.Value - 1].Value;
            return state;
        }

        /// <summary>
        /// Get the state for a specified marker index.
        /// </summary>
        /// <param name="index">Marker index.</param>
        private bool GetMarkerStateByIndex(int index)
        {
            bool state = m_markerStateArray[index].Value;
            return state;
        }

        /// <summary>
        /// Get the graph for the slected marker.
        /// </summary>
        private Agilent.SA.Graph.DisplayBase[] GetGraphSelected()
        {
            MarkerTrace trace = GetTraceSelected();
            Agilent.SA.Graph.DisplayBase[] graphArray = GetGraphByTrace(trace);
            return graphArray;
        }

        /// <summary>
        /// Get the graph for the specified marker index.
        /// </summary>
        /// <param name="index">Marker index.</param>
        private Agilent.SA.Graph.DisplayBase[] GetGraphByIndex(int index)
        {
            MarkerTrace trace = (MarkerTrace)m_markerTraceArray[index].Value;
            Agilent.SA.Graph.DisplayBase[] graphArray = GetGraphByTrace(trace);
            return graphArray;
        }

        /// <summary>
        /// Reset n button collection.
        /// </summary>
        /// <param name="buttonCollection">Button collection.</param>
        private void ResetNButtonCollection(OneOfNButtonCollection buttonCollection)
        {
            // Sets the key state of every button in the collection to None.
            foreach (SoftKey button in buttonCollection)
            {
                button.KeyState = SoftKeyStates.None;
            }
        }

        /// <summary>
        /// Transfer MarkerTrace type to corresponding index of markerTraceArray.
        /// </summary>
        /// <param name="markerTrace">Target MarkerTrace type.</param>
        private int MarkerTraceToIndex(MarkerTrace markerTrace)
        {
            // Returns the index into m_traceArray that JumpMarkerToPeak searches. Several results
            // are offsets from MIN_CODE_SPAN: CodeDomainPower gives 64 + 14 = 78, IQWaveform 65
            // and ChipPower 66.
            switch (markerTrace)
            {
                case MarkerTrace.CompositeEvm:
                    return 62;
                case MarkerTrace.CompositeMagError:
                    return 63;
                case MarkerTrace.CompositePhaseError:
                    return MIN_CODE_SPAN;
                case MarkerTrace.IqMeasuredPolar:
                    return MIN_CODE_SPAN + 10;
                case MarkerTrace.CodeDomainPower:
                    return MIN_CODE_SPAN + 14;
                case MarkerTrace.IQWaveform:
                    return MIN_CODE_SPAN + 1;
                case MarkerTrace.ChipPower:
                    return MIN_CODE_SPAN + 2;
            }

            // Traces without a case use the same index as CompositeEvm.
            return 62;
        }

        private delegate void JumpMarkerDelegate(int markerIndex, MarkerPeakSearchType type);
        /// <summary>
        /// Jump the specified marker(index) to peak.
        /// </summary>
        /// <param name="markerIndex">Marker index.</param>
        /// <param name="type">Peak search type.</param>
        private void JumpMarkerToPeak(int markerIndex, MarkerPeakSearchType type)
        {
            // markerIndex is 1-based. The search runs inside the delegate handed to
            // ControlsHelper.SafeBeginInvoke with the view container, and its only output is the
            // new point index written to the marker's MarkerXPosition entry.
            ControlsHelper.SafeBeginInvoke(m_rhoCdma1xevViewContainer, delegate
            {
                // Markers whose type is Off are left where they are; this is why the OnMarker*
                // handlers turn such a marker to Normal before searching.
                if ((MarkerType)m_markerTypeArray[markerIndex - 1].Value != MarkerType.Off)
                {
                    // The source trace comes from markerIndex, the marker being searched.
                    MarkerTrace trace = GetTraceByIndex(markerIndex - 1);

                    // The local holds the negation of IsCombined(), so it is true in the separated
                    // layout, where a code-domain position is doubled to address the bar data that
                    // holds two entries per code.
                    bool isCombined = !IsCombined();
                    int selectedIndex;
                    if ((MarkerTrace)m_markerTraceArray[markerIndex - 1].Value==MarkerTrace.CodeDomainPower && isCombined)
                    {
                        // Example: absolute X 5 in the separated layout starts the search at index
                        // 10; the cast truncates, so 5.7 gives 11.
                        selectedIndex = (int)(m_markerAbsXArray[markerIndex - 1].Value * 2);
                    }
                    else
                    {
                        selectedIndex = (int)(m_markerAbsXArray[markerIndex - 1].Value);
                    }

                    int peakIndex;
                    int traceIndex = MarkerTraceToIndex(trace);

                    // Copy trace into the peak search array
                    if ((MarkerTrace)m_markerTraceArray[markerIndex - 1].Value == MarkerTrace.CodeDomainPower)
                    {
                        // Code-domain searches also need the slot's active-state and symbol-width
                        // lists; the last argument passes the real combined flag, not the negated
                        // local above.
                        WcdmaCommonUtil.CopyToArray(((ListValue)m_traceArray[traceIndex].Value), ref m_peakSearchTrace);
                        WcdmaCommonUtil.CopyToArray(((ListValue)m_SingleSlotActiveStates.Value), ref  m_activeState);
                        WcdmaCommonUtil.CopyToArray(((ListValue)m_SingleSlotSymbolWidth.Value), ref m_symbolWidth);                                     
                        peakIndex = MarkerPeakSearch.FindPeakIndexOvsfDomain(m_peakSearchTrace, type, selectedIndex, m_activeState, m_symbolWidth, IsCombined());            
                    }
                    else
                    {
                        WcdmaCommonUtil.CopyToArray(((ListValue)m_traceArray[traceIndex].Value), ref m_peakSearchTrace);
                        if ((MarkerTrace)m_markerTraceArray[markerIndex - 1].Value == MarkerTrace.CompositeMagError ||
                            (MarkerTrace)m_markerTraceArray[markerIndex - 1].Value == MarkerTrace.CompositePhaseError)
                        {
                            // Magnitude and phase error traces use the four-argument overload with
                            // false, as the IQ waveform case does; the other remaining traces use
                            // the three-argument form.
                            peakIndex = MarkerPeakSearch.FindPeakIndex(m_peakSearchTrace, type, selectedIndex, false);
                        }
                        else if ((MarkerTrace)m_markerTraceArray[markerIndex - 1].Value == MarkerTrace.IQWaveform)
                        {
                            // IqwaveForm in interleaved I,Q for series I then series Q into n length array, selectedIndex is in chips
                            peakIndex = MarkerPeakSearch.FindPeakIndex(m_peakSearchTrace, type, selectedIndex * 2, false);
                            // Example: chip 10 starts the search at 20, and a peak found at 41
                            // becomes chip 20 after integer division.
                            peakIndex /= 2;  // return back into chips
                        }
                        else if ((MarkerTrace)m_markerTraceArray[markerIndex - 1].Value == MarkerTrace.IqMeasuredPolar)
                        {
                            // Polar markers are not searched; their point index is set to 0.
                            peakIndex = 0;
                        }
                        else
                        {
                            peakIndex = MarkerPeakSearch.FindPeakIndex(m_peakSearchTrace, type, selectedIndex);
                        }
                    }

                    // Update marker X value
                    m_markerXIndexArray[markerIndex - 1].Value = peakIndex;
                }
            });
        }

        /// <summary>
        /// Get channel info.
        /// </summary>
        /// <param name="codeIndex">Code index.</param>
        private void GetChannelConfig(int codeIndex, out int symbolRate, out int codeNumber, out IqBranchType iqPhase)
        {
            // Fills symbolRate, codeNumber and iqPhase for a code-domain bar index. The
            // symbol-rate list is copied first so the lookup reflects the current slot.
            WcdmaCommonUtil.CopyToArray((ListValue)m_SingleSlotSymbolRate.Value, ref m_symbolRateTrace);
            if (m_symbolRateTrace.Length == 0 || double.IsNaN(m_symbolRateTrace[0]) || codeIndex > (m_symbolRateTrace.Length - 1) || codeIndex < 0)
            {
                symbolRate = -999;
                codeNumber = -999;
                iqPhase = IqBranchType.I_PHASE;
            }
            else if (IsCombined())
            {
                // In the combined layout the rate is read at codeIndex / 2, while the code number
                // is codeIndex itself, or its bit reversal at the rate's code level when the
                // display order is not ascending.
                symbolRate = (int)m_symbolRateTrace[codeIndex / 2];
                int baseCodeLevel = SymbolRateToCodeLevel(symbolRate);

                if ((Enum_RhoCdma1xev_Disp_CodeOrder)m_codeOrder.Value == Enum_RhoCdma1xev_Disp_CodeOrder.ASCENDING)  // Ascending order
                {
                    codeNumber = codeIndex;
                }
                else   // Bit reversed order
                {
                    codeNumber = ReverseOrder(baseCodeLevel, codeIndex);
                }
                iqPhase = IqBranchType.I_PHASE;
            }
            else
            {
                // In the separated layout each code takes two indexes: codeIndex 7 reads the rate
                // at entry 7, gives code 3 in ascending order and, being odd, Q phase; codeIndex 6
                // gives code 3 on I.
                symbolRate = (int)m_symbolRateTrace[codeIndex];
                int baseCodeLevel = SymbolRateToCodeLevel(symbolRate);

                if ((Enum_RhoCdma1xev_Disp_CodeOrder)m_codeOrder.Value == Enum_RhoCdma1xev_Disp_CodeOrder.ASCENDING)  // Ascending order
                {
                    codeNumber = codeIndex / 2;
                }
                else   // Bit reversed order
                {
                    codeNumber = ReverseOrder(baseCodeLevel, codeIndex / 2);
                }

                iqPhase = ((codeIndex % 2 == 0) ? IqBranchType.I_PHASE : IqBranchType.Q_PHASE);
            }
        }

        /// <summary>
        /// Reverse the code index.
        /// </summary>
        /// <param name="baseCodeLevel">Code level.</param>
        /// <param name="codeIndex">Original code index.</param>
        private int ReverseOrder(int baseCodeLevel, int codeIndex)
        {
            // Reverses the low baseCodeLevel bits of codeIndex. The first loop stores bits least
            // significant first and stops once the quotient is 0 or 1, storing that quotient as
            // the next bit; the second loop weights bit i by 2 to the power baseCodeLevel - i - 1.
            int codeNumber = 0;
            int[] codeBit = new int[baseCodeLevel];
            int p = codeIndex;
            
            // In this case, base code level must be 1.
            if (baseCodeLevel == 1)
            {
                // The first loop writes codeBit[i + 1], which would fall outside a one-element
                // array, so level 1 returns the index unchanged.
                codeNumber = codeIndex;
                return codeNumber;
            }

            for (int i = 0; i < baseCodeLevel; i++)
            {
                int rem = 0;
                int quo = Math.DivRem(p, 2, out rem);
                if (quo <= 1)
                {
                    codeBit[i] = rem;
                    codeBit[i + 1] = quo;
                    break;
                }
                else
                {
                    codeBit[i] = rem;
                    p = quo;
                }
            }

            // Example with level 4 and index 5: the first loop stores bits 1,0,1,0, and the sum is
            // 8 + 0 + 2 + 0 = 10, which is 0101 reversed to 1010. Index 1 stores 1,0,0,0 and gives
            // 8.
            for (int i = 0; i < baseCodeLevel; i++)
            {
                codeNumber += codeBit[i] * (int)Math.Pow(2, baseCodeLevel - i - 1);
            }

            return codeNumber;
        }

        /// <summary>
        /// Response after MKR softkey is pressed.
        /// </summary>
        public void MarkerHKeyPressed()
        {
            // Opens the marker soft panel with the given panel types and integer arguments, then
            // points the active function at the selected marker's parameter.
            m_rhoCdma1xevViewContainer.PanelBase.SetContext
            (
               new SoftPanelActivationInfo
               (
                    typeof(Rho1xevMarkerPanelInfo),
                    
                    new int[] { 28414, 28416, 28416, 28416, 28425, 28426 },
                    new int[] { 28421 },
                    new int[] { 28422, 28422, 28422, 28422, 28422, 28422, 28422, 28422, 28422, 28422, 28422, 28422, 28422 },
                    new int[] { 28423, 28423, 28423, 28423, 28423, 28423, 28423, 28423, 28423, 28423, 28423, 28423, 28423 },
                    typeof(MarkerTracePanelInfo),
                    true,
                    28424
                )
            );

            UpdateActiveFunction();

            // If any marker's type is not Off the method stops here; only when all twelve are Off
            // is the selected marker's state turned on.
            foreach (IEnumParameter markerType in m_markerTypeArray)
            {
                if ((MarkerType)markerType.Value != MarkerType.Off)
                    return;
            }
            //If all markers are off, set the selcted marker on when the MKR key is pressed.
            m_markerStateArray[m_selectedMarker.Value - 1].Value = true;
        }

        /// <summary>
        /// Respone after PKS softkey is pressed.
        /// </summary>
        public void PeakSearchHKeyPressed()
        {
            // Opens the peak-search panel with handlers for next lower, next right, next left,
            // delta, peak-to-peak and minimum; each of these buttons acts on the selected marker.
            m_rhoCdma1xevViewContainer.PanelBase.SetContext
            (
               new SoftPanelActivationInfo
               (
                    typeof(PeakSearchPanelInfo),
         
                    28429,
                    28431,
                    28432,
                    28433,
                    28434,
                    0,
                    28417,
                    28418,
                    new EventHandler(OnNextLower_Button),
                    new EventHandler(OnNextRight_Button),
                    new EventHandler(OnNextLeft_Button),
                    new EventHandler(OnMarkerDelta_Button),
                    null,
                    new EventHandler(OnPkToPkSearch_Button),
                    new EventHandler(OnMinSearch_Button),
                    true
               )
           );
            //The Peak Search default is relative to Maximum.
            OnMarkerMax(m_selectedMarker.Value);
        }

        /// <summary>
        /// Response after MarkerTo key pressed.
        /// </summary>
        internal void MarkerToKey()
        {
            m_rhoCdma1xevViewContainer.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), SoftpanelResources.MarkerTo, 28428));
        }

        /// <summary>
        /// Response after Marker Function key is pressed 
        /// </summary>
        internal void MarkerFunctionKey()
        {
            m_rhoCdma1xevViewContainer.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), SoftpanelResources.MarkerFunction, 28427));
        }

        /// <summary>
        /// Response after Next Lower key is pressed
        /// </summary>
        private void OnNextLower_Button(object sender, EventArgs e)
        {
            // The Next, NextLeft, NextRight and Minimum buttons search without first turning an
            // Off marker on, so for an Off marker JumpMarkerToPeak does nothing and only the
            // UpdateMarkers redraw takes effect.
            JumpMarkerToPeak(m_selectedMarker.Value, MarkerPeakSearchType.Next);
            UpdateMarkers();
        }

        /// <summary>
        /// Response after Next Left key is pressed
        /// </summary>
        private void OnNextLeft_Button(object sender, EventArgs e)
        {
            JumpMarkerToPeak(m_selectedMarker.Value, MarkerPeakSearchType.NextLeft);
            UpdateMarkers();
        }

        /// <summary>
        /// Response after Next Right key is pressed
        /// </summary>
        private void OnNextRight_Button(object sender, EventArgs e)
        {
            JumpMarkerToPeak(m_selectedMarker.Value, MarkerPeakSearchType.NextRight);
            UpdateMarkers();
        }

        /// <summary>
        /// Response after Delta softkey is pressed
        /// </summary>
        private void OnMarkerDelta_Button(object sender, EventArgs e)
        {
            // Only the type parameter changes here; MarkerType_ValueChanged then applies the delta
            // mode to the graphs.
            m_markerTypeArray[m_selectedMarker.Value - 1].Value = MarkerType.Delta;
        }

        /// <summary>
        /// Response after Delta Pair softkey is pressed
        /// </summary>
        private void OnPkToPkSearch_Button(object sender, EventArgs e)
        {
            OnMarkerPkToPk(m_selectedMarker.Value);
        }

        /// <summary>
        /// Response after Min Search softkey is pressed
        /// </summary>
        private void OnMinSearch_Button(object sender, EventArgs e)
        {
            JumpMarkerToPeak(m_selectedMarker.Value, MarkerPeakSearchType.Minimum);
            UpdateMarkers();
        }


        /// <summary>
        /// ComboCdmaCdpGraph select marker number is changed.
        /// </summary>
        private void CdpCombinedGraph_SelectMarkerNumChanged(object sender, EventArgs e)
        {
            // Each graph handler copies the SelectedMarker of the first graph in its array into
            // the shared parameter, and that change runs SelectedMarker_ValueChanged, which pushes
            // the selection to the graphs of the selected marker's trace.
            m_selectedMarker.Value = m_graphCdpCombined[0].SelectedMarker;
        }

        private void CdpSeparatedGraph_SelectMarkerNumChanged(object sender, EventArgs e)
        {
            Agilent.SA.Graph.DisplayBase graph = sender as Agilent.SA.Graph.DisplayBase ?? m_graphCdpSeperated[0];
            m_selectedMarker.Value = graph.SelectedMarker;
        }

        /// <summary>
        /// MagErrorGraph select marker number is changed.
        /// </summary>
        private void MagErrorGraph_SelectMarkerNumChanged(object sender, EventArgs e)
        {
            m_selectedMarker.Value = m_graphMagError[0].SelectedMarker;
        }

        /// <summary>
        /// PhaseErrorGraph select marker number is changed.
        /// </summary>
        private void PhaseErrorGraph_SelectMarkerNumChanged(object sender, EventArgs e)
        {
            m_selectedMarker.Value = m_graphPhaseError[0].SelectedMarker;
        }        

        /// <summary>
        /// EvmGraph select marker number is changed.
        /// </summary>
        private void EvmGraph_SelectMarkerNumChanged(object sender, EventArgs e)
        {
            m_selectedMarker.Value = m_graphEvm[0].SelectedMarker;
        }

        /// <summary>
        /// CompositeIqPolar select marker number is changed.
        /// </summary>
        private void IqPolarGraph_SelectMarkerNumChanged(object sender, EventArgs e)
        {
            m_selectedMarker.Value = m_graphIqPolar[0].SelectedMarker;
        }

        /// <summary>
        /// IQWaveformGrpah select marker number is changed.
        /// </summary>
        private void IQWFGraph_SelectMarkerNumChanged(object sender, EventArgs e)
        {
            m_selectedMarker.Value = m_graphIQWaveform[0].SelectedMarker;
        }

        /// <summary>
        /// ChipPowerGraph select marker number is changed.
        /// </summary>
        private void ChipPowerGraph_SelectMarkerNumChanged(object sender, EventArgs e)
        {
            m_selectedMarker.Value = m_graphChipPower[0].SelectedMarker;
        }

        /// <summary>
        /// CodeDomain graph select marker number is changed.
        /// </summary>
        private void CodeDomain_SelectMarkerXChanged(object sender, EventArgs e)
        {
            // A drag on any hooked graph is written back for the selected marker, using the graphs
            // of that marker's trace rather than the sender.
            Agilent.SA.Graph.DisplayBase[] graphArray = GetGraphSelected();
            SetSelectMarkerX(graphArray);

        }

        /// <summary>
        /// Update softkey functions connected to a datalique key.
        /// </summary>
        private void UpdateActiveFunction()
        {
            // Nothing happens without an active function. Polar markers edit their chip position;
            // every other trace edits the X value of the selected marker.
            if (m_rhoCdma1xevViewContainer.ActiveFunction != null)
            {
                MarkerTrace trace = GetTraceSelected();
                if (trace != MarkerTrace.IqMeasuredPolar)
                    m_rhoCdma1xevViewContainer.ActiveFunction.SelectedObject = m_markerXArray[m_selectedMarker.Value-1];
                else
                    m_rhoCdma1xevViewContainer.ActiveFunction.SelectedObject = m_markerInChip[m_selectedMarker.Value-1];
            }
        }

        /// <summary>
        /// Update a marker on a graph.
        /// </summary>
        /// <param name="graph">target graph.</param>
        /// <param name="markerIndex">marker index.</param>
        private void UpdateGraphForCodeDomain(Agilent.SA.Graph.DisplayBase graph, int graphIndex, int markerIndex)
        {
            // Redraws one code-domain marker on one graph. The mode comes from GetMarkerMode,
            // which picks the XY variants from the selected marker's trace.
            MarkerType type = (MarkerType)m_markerTypeArray[markerIndex].Value;
            MarkerMode mode = GetMarkerMode(type);

            double[] barTrace;
            if (IsCombined())
            {
                ((CodeDomainOvsfBarGraph)graph).BarGraphTrace.NormalColor = Color.GreenYellow;
                barTrace = ((CodeDomainOvsfBarGraph)graph).CData[0].DataAsSet;
                // Bar values are replaced only when at least MIN_CODE_SPAN values exist; a null or
                // shorter set leaves the bars drawn before.
                if (barTrace != null && barTrace.Length >= MIN_CODE_SPAN)
                {
                    ((CodeDomainOvsfBarGraph)graph).BarGraphTrace.BarValues = barTrace;
                }
                graph.IsCustomerMarker = true;

                ((BasicMarker)graph.Markers[markerIndex]).TraceData = ((CodeDomainOvsfBarGraph)graph).BarGraphTrace;
                graph.Markers[markerIndex].Mode = mode;
                // The marker sits at the centre of its bar: absolute X 5, or 5.9 after truncation,
                // draws at 5.5.
                graph.Markers[markerIndex].X = (int)m_markerAbsXArray[markerIndex].Value + 0.5;  // move the marker in the middle of the bar
            }
            else
            {
                bool graphIsIphase = ((graphIndex % 2 == 0) ? true : false);
                int markerIndexOvsf = (int)m_markerXIndexArray[markerIndex].Value;
                bool markerIsIphase = ((markerIndexOvsf % 2 == 0) ? true : false);

                ((CodeDomainOvsfBarGraph)graph).BarGraphTrace.NormalColor = Color.GreenYellow;
                barTrace = ((CodeDomainOvsfBarGraph)graph).CData[0].DataAsSet;
                if (barTrace != null && barTrace.Length >= MIN_CODE_SPAN)
                {
                    ((CodeDomainOvsfBarGraph)graph).BarGraphTrace.BarValues = barTrace;
                }
                MarkerMode drawMode = (graphIsIphase == markerIsIphase) ? mode : MarkerMode.Off;

                ((BasicMarker)graph.Markers[markerIndex]).TraceData = ((CodeDomainOvsfBarGraph)graph).BarGraphTrace;
                graph.Markers[markerIndex].Mode = drawMode;
                graph.Markers[markerIndex].X = (markerIndexOvsf / 2) + 0.5; // move the marker in the middle of the bar
            }
        }

        /// <summary>
        /// Get X value string.
        /// </summary>
        /// <param name="trace">The trace the marker belong to.</param>
        /// <param name="type">The marker type</param>
        /// <param name="xIndex">Marker index.</param>
        private string GetXValueString(MarkerTrace trace, MarkerType markerType, double xIndex)
        {
            string xString;
            // Chip-based traces print the raw value with " chip". Code-domain Normal markers print
            // the channel label from GetChannelConfig; any other marker type prints half the index
            // as a code count.
            switch (trace)
            {
                case MarkerTrace.CompositeEvm:
                case MarkerTrace.CompositeMagError:
                case MarkerTrace.CompositePhaseError:
                case MarkerTrace.IQWaveform:
                case MarkerTrace.ChipPower:
                case MarkerTrace.IqMeasuredPolar:
                    {
                        xString = xIndex.ToString() + " chip";
                    }
                    break;
                case MarkerTrace.CodeDomainPower:
                    {
                        int codeIndex = (int)xIndex;
                        int symbolRate;
                        int codeNumber;
                        IqBranchType iqPhase;
                        GetChannelConfig(codeIndex, out symbolRate, out codeNumber, out iqPhase);

                        if (markerType == MarkerType.Normal)
                            xString = GetChannelConfigString(symbolRate, codeNumber, iqPhase, IsCombined());
                        else
                        {
                            // Math.Round rounds halves to even: index 5 gives 2.5 and "2 code",
                            // index 7 gives 3.5 and "4 code".
                            double deltaIndex = 0.0;
                            deltaIndex = Math.Round(xIndex / 2);
                            xString = deltaIndex.ToString() + " code";
                        }
                    }
                    break;
                default:
                    {
                        xString = xIndex.ToString();
                    }
                    break;
            }

            return xString;
        }

        /// <summary>
        /// Get symbol rate string.
        /// </summary>
        /// <param name="symbolRate">Symbol rate.</param>
        private static string GetSymbolRateString(int symbolRate)
        {
            string symbolRateString;
            // Only exact matches to 1228800 divided by 2, 4 and so on up to 512 get a label; any
            // other rate, including the -999 fallback, gives an empty string.
            if (symbolRate == 614400)
                symbolRateString = "614.4ksps";
            else if (symbolRate == 307200)
                symbolRateString = "307.2ksps";
            else if (symbolRate == 153600)
                symbolRateString = "153.6ksps";
            else if (symbolRate == 76800)
                symbolRateString = "76.8ksps";
            else if (symbolRate == 38400)
                symbolRateString = "38.4ksps";
            else if (symbolRate == 19200)
                symbolRateString = "19.2ksps";
            else if (symbolRate == 9600)
                symbolRateString = "9.6ksps";
            else if (symbolRate == 4800)
                symbolRateString = "4.8ksps";
            else if (symbolRate == 2400)
                symbolRateString = "2.4ksps";
            else
                symbolRateString = "";

            return symbolRateString;
        }

        /// <summary>
        /// Get code channel string.
        /// </summary>
        /// <param name="codeLevel">Code level.</param>
        /// <param name="codeNumber">Code channel number.</param>
        private static string GetCodeChString(int codeLevel, int codeNumber)
        {
            string chString;
            // Levels below 1 show the W---(---) placeholder; GetChannelConfigString produces 0
            // here when the rate is invalid.
            if (codeLevel < 1)
                chString = "W---(---)";
            else 
                chString = "W" + codeLevel.ToString() + "(" + codeNumber.ToString() + ")";
            return chString;
        }

        /// <summary>
        /// Get IQ phase string.
        /// </summary>
        /// <param name="iqPhase">IQ phase.</param>
        private static string GetIqPhaseString(IqBranchType iqPhase)
        {
            if (iqPhase == IqBranchType.I_PHASE)
                return "I";
            else if (iqPhase == IqBranchType.Q_PHASE)
                return "Q";
            else
                return "IQ";
        }

        /// <summary>
        /// Convert symbol rate into code level
        /// </summary>
        /// <param name="symbolRate">Symbol rate</param>
        public static int SymbolRateToCodeLevel(int symbolRate)
        {
            // Doubles the rate until it reaches the chip rate and returns how many doublings that
            // took. Example: 76800, 153600, 307200, 614400, 1228800 gives 4. A rate at or above
            // the chip rate gives 0, and a rate below 1 gives int.MinValue.
            int chipRate = 1228800;
            if (symbolRate < 1)
                return int.MinValue;
            int SF = 0;
            while (symbolRate < chipRate)
            {
                symbolRate *= 2;
                SF++;
            }
            return SF;
        }

        /// <summary>
        /// Get code domain configuration string.
        /// </summary>
        /// <param name="symbolRate">Symbol rate.</param>
        /// <param name="codeNumber">Code channel number.</param>
        /// <param name="iqPhase">IQ phase.</param>
        private static string GetChannelConfigString(int symbolRate, int codeNumber, IqBranchType iqPhase, bool isBase)
        {
            string channelConfigString;
            // The code level is 2 raised to that count, so 76800 gives 16. For int.MinValue,
            // Math.Pow returns 0, which GetCodeChString prints as the placeholder.
            int codeLevel = (int)Math.Pow(2.0, SymbolRateToCodeLevel(symbolRate));
            string symbolRateString = GetSymbolRateString(symbolRate);
            // Callers pass IsCombined() here: the combined layout prints "W16(3) 76.8ksps", while
            // the separated one adds the branch, as in "W16(3):Q 76.8ksps".
            if (isBase)
            {
                channelConfigString = GetCodeChString(codeLevel, codeNumber) + " " + symbolRateString;
            }
            else
            {
                string iqPhaseString = GetIqPhaseString(iqPhase);
                channelConfigString = GetCodeChString(codeLevel, codeNumber) + ":" + iqPhaseString + " " + symbolRateString;
            }

            return channelConfigString;
        }

        /// <summary>
        /// Get Y value string.
        /// </summary>
        /// <param name="trace">The trace the marker belong to</param>
        private String GetYUnitString(MarkerTrace trace, MarkerType markerType)
        {
            string yString;
            // Unit suffix per trace for the readout. A delta marker shows a difference of two dBm
            // levels, which is in dB, hence the split for ChipPower and logarithmic code-domain
            // power.
            switch (trace)
            {
                case MarkerTrace.CompositeEvm:
                case MarkerTrace.CompositeMagError:
                    yString = "%";
                    break;
                case MarkerTrace.CompositePhaseError:
                    yString = "°";
                    break;
                case MarkerTrace.ChipPower:
                    if(markerType == MarkerType.Delta)
                        yString = "dB";
                    else
                        yString = "dBm";
                    break;
                case MarkerTrace.IQWaveform:
                    yString = "V";
                    break;
                case MarkerTrace.IqMeasuredPolar:
                    yString = "";
                    break;
                default:
                    // Code-domain power takes its unit from the measurement type; a type not
                    // listed falls back to dB.
                    if (trace == MarkerTrace.CodeDomainPower)
                    {
                        if ((Enum_RhoCdma1xev_Meas_MeasType)m_measType.Value == Enum_RhoCdma1xev_Meas_MeasType.LOGARITHM)
                        {
                            if(markerType == MarkerType.Delta)
                                yString = "dB";
                            else
                                yString = "dBm";
                        }
                        else if ((Enum_RhoCdma1xev_Meas_MeasType)m_measType.Value == Enum_RhoCdma1xev_Meas_MeasType.POWER)
                        {
                            yString = "mW";
                        }
                        else if ((Enum_RhoCdma1xev_Meas_MeasType)m_measType.Value == Enum_RhoCdma1xev_Meas_MeasType.RELATIVE)
                        {
                            yString = "";
                        }
                        else if ((Enum_RhoCdma1xev_Meas_MeasType)m_measType.Value == Enum_RhoCdma1xev_Meas_MeasType.RELATIVE_TOTAL_POWER)
                        {
                            yString = "dB";
                        }
                        else
                        {
                            yString = "dB";
                        }
                    }
                    else
                    {
                        yString = "";
                    }
                    break;
            }

            return yString;
        }

        /// <summary>
        /// Get Code Domain Power Y value string.
        /// </summary>
        /// <param name="markerType">The marker type</param>
        /// <param name="y">The y value</param>
        private String GetCodeDomainPowerYUnitString(MarkerType markerType, double powerY)
        {
            string cpIqQCombinedYAxisUnitsPower;
            // Formats a code-domain power value with two decimals and the unit for the current
            // measurement type, following the same choices as GetYUnitString.
            if ((Enum_RhoCdma1xev_Meas_MeasType)m_measType.Value == Enum_RhoCdma1xev_Meas_MeasType.LOGARITHM)
            {
                if(markerType == MarkerType.Delta)
                    cpIqQCombinedYAxisUnitsPower = powerY.ToString("F2") + "dB";
                else
                    cpIqQCombinedYAxisUnitsPower = powerY.ToString("F2") + "dBm";
            }
            else if ((Enum_RhoCdma1xev_Meas_MeasType)m_measType.Value == Enum_RhoCdma1xev_Meas_MeasType.POWER)
            {
                // In the POWER type the value is taken as milliwatts and scaled to a readable
                // prefix: 5e-7 becomes 500.00pW, 5e-4 becomes 500.00nW, 0.5 becomes 500.00µW, and
                // 2 stays 2.00mW.
                if (Math.Abs(powerY) < 1e-6)
                {
                    powerY = powerY * 1e9;
                    cpIqQCombinedYAxisUnitsPower = powerY.ToString("F2") + "pW";
                }
                else if (Math.Abs(powerY) < 1e-3)
                {
                    powerY = powerY * 1e6;
                    cpIqQCombinedYAxisUnitsPower = powerY.ToString("F2") + "nW";
                }
                else if (Math.Abs(powerY) < 1.0)
                {
                    powerY = powerY * 1000.0;
                    cpIqQCombinedYAxisUnitsPower = powerY.ToString("F2") + "µW";
                }
                else
                {
                    cpIqQCombinedYAxisUnitsPower = powerY.ToString("F2") + "mW";
                }                
            }
            else if ((Enum_RhoCdma1xev_Meas_MeasType)m_measType.Value == Enum_RhoCdma1xev_Meas_MeasType.RELATIVE)
            {
                cpIqQCombinedYAxisUnitsPower = powerY.ToString("F2") ?? "";
            }
            else if ((Enum_RhoCdma1xev_Meas_MeasType)m_measType.Value == Enum_RhoCdma1xev_Meas_MeasType.RELATIVE_TOTAL_POWER)
            {
                cpIqQCombinedYAxisUnitsPower = powerY.ToString("F2") + "dB";
            }
            else
            {
                cpIqQCombinedYAxisUnitsPower = powerY.ToString("F2") + "dB";
            }

            return cpIqQCombinedYAxisUnitsPower;
        }

        /// <summary>
        /// Update trace on graph.
        /// </summary>
        /// <param name="graphArray">Target graph.</param>
        /// <param name="trace">Target trace.</param>
        private void UpdateTraceOnGraph(DisplayBase[] graphArray, MarkerTrace trace)
        {
            UpdateTraceOnGraph(graphArray, trace, true, 0);
        }

        /// <summary>
        /// Update trace on graph.
        /// </summary>
        /// <param name="graphArray">Target graph.</param>
        /// <param name="trace">Target trace.</param>
        /// <param name="isSelectedOnly">True if only update marker readout for selected marker, false for all.</param>
        /// <param name="specificIndex">The marker index if isSelectedOnly is false.</param>
        private void UpdateTraceOnGraph(Agilent.SA.Graph.DisplayBase[] graphArray, MarkerTrace trace, bool isSelectedOnly, int specificIndex)
        {
            int rzconst = 1;

            // As in JumpMarkerToPeak, the local is true in the separated layout, where code-domain
            // X positions are doubled.
            bool isCombined = !IsCombined();

            for (int i = 0, size = graphArray.Length; i < size; i++)
            {
                // Marker positioning and readout text for one graph are done while holding
                // DataObject.SyncRoot(), so the parameter reads for that graph happen under one
                // lock.
                lock (DataObject.SyncRoot())
                {
                    graphArray[i].IsCustomerMarker = true;
                    graphArray[i].MarkerReadOut.FirstLineText.UseExternalFormat = true;
                    graphArray[i].MarkerReadOut.SecondLineText.UseExternalFormat = true;
                    // Every marker that is on and belongs to this graph by name is repositioned,
                    // not just the selected one.
                    for (int j = 0; j < MARKER_NUM; j++)
                    {
                        MarkerTrace traceEnum = (MarkerTrace)m_markerTraceArray[j].Value;
                        if ((bool)m_markerStateArray[j].Value && IsGraphForTrace(graphArray[i], traceEnum))
                        {                           
                            if (trace != MarkerTrace.IqMeasuredPolar)
                            {
                                //Update Peak Search only if the marker is On Peak.
                                if ((bool)m_continuousPeakSearch[j].Value)
                                    JumpMarkerToPeak(j + 1, MarkerPeakSearchType.Normal);
                                // Markers with continuous peak search re-run the search before
                                // being placed. In the separated layout absolute X 4.5 is drawn at
                                // 9 on the code-domain graphs.
                                if (trace == MarkerTrace.CodeDomainPower && isCombined)
                                {
                                    graphArray[i].Markers[j].X = m_markerAbsXArray[j].Value * rzconst * 2;
                                }
                                else
                                {
                                    graphArray[i].Markers[j].X = (m_markerAbsXArray[j].Value) * rzconst;
                                }
                                // Delta markers take Y from the result list rather than from the
                                // stored Y, but only when both their own and their reference
                                // marker's Y are numbers; if either is NaN the marker is just told
                                // to update.
                                if (!(m_markerTypeArray[j].Value).Equals(MarkerType.Delta))
                                {
                                    graphArray[i].Markers[j].Y = m_markerYArray[j].Value;
                                }
                                else
                                {
                                    int refNum = m_relativeToArray[j].Value - 1;
                                    if (double.IsNaN(m_markerYArray[j].Value) == true || double.IsNaN(m_markerYArray[refNum].Value) == true)
                                    {
                                        graphArray[i].Markers[j].Update();
                                    }
                                    else
                                    {
                                        // The fake trace number minus 1 selects the result list
                                        // and the rounded point index picks the sample; IQ
                                        // waveform data is interleaved, so point 10 reads entry
                                        // 20.
                                        if (trace == MarkerTrace.IQWaveform)
                                            graphArray[i].Markers[j].Y = m_traceArray[m_fakeMarkerTraceArray[j].Value - 1].Value[(int)Math.Round(m_markerXIndexArray[j].Value) * 2];
                                        else
                                            graphArray[i].Markers[j].Y = m_traceArray[m_fakeMarkerTraceArray[j].Value - 1].Value[(int)Math.Round(m_markerXIndexArray[j].Value)];
                                    }
                                }
                                // Code-domain markers are redrawn last to centre them on their
                                // bars and apply the I/Q parity rule.
                                if (traceEnum == MarkerTrace.CodeDomainPower)
                                {
                                    UpdateGraphForCodeDomain(graphArray[i], i, j);
                                }
                            }
                            else
                            {
                                // Polar markers use their chip position divided by m_xDelta as a
                                // point index; a negative index is clamped to 0, and an index
                                // beyond the raw data leaves the marker where it was.
                                int index = (int)(m_markerInChip[j].Value / m_xDelta.Value);
                                if (graphArray[i].Traces[0].RawData != null &&
                                    graphArray[i].Traces[0].RawData.Length != 0 &&
                                    graphArray[i].Traces[0].RawData.Length > index)
                                {
                                    if (index < 0)
                                        index = 0;
                                    graphArray[i].Markers[j].Y = graphArray[i].Traces[0].RawData[index].Y;
                                    graphArray[i].Markers[j].X = graphArray[i].Traces[0].RawData[index].X;
                                }
                                
                            } 
                        }
                    }

                    // The readout describes one marker per graph: the selected marker by default,
                    // or the 1-based specificIndex when UpdateTraceOnAllGraphs asks for a
                    // particular one.
                    int selectedIndex = isSelectedOnly ? m_selectedMarker.Value : specificIndex;
                    MarkerType selectedMarkerType = (MarkerType)m_markerTypeArray[selectedIndex - 1].Value;
                    double markerX;
                    if ((MarkerTrace)m_markerTraceArray[selectedIndex - 1].Value == MarkerTrace.CodeDomainPower && isCombined)
                    {
                        markerX = (double)m_markerXArray[selectedIndex - 1].Value * rzconst * 2;
                    }
                    else
                    {
                        markerX = (double)m_markerXArray[selectedIndex - 1].Value * rzconst;
                    }

                    if (m_markerStateArray[selectedIndex - 1].Value)
                    {
                        // Polar readouts use three lines: marker number with its chip position,
                        // then the stored X and Y with four decimals, or dashes when the chip
                        // value is outside the raw data length.
                        if (trace == MarkerTrace.IqMeasuredPolar)
                        {
                            string firstLine = (selectedMarkerType == MarkerType.Normal ? "Mkr" : "ΔMkr");

                            int dataLength = graphArray[i].Traces[0].RawData != null ? graphArray[i].Traces[0].RawData.Length : 0;

                            graphArray[i].MarkerReadOut.ThirdLineText.UseExternalFormat = true;

                            //X = I = Traces[74]
                            //Y = Q = Traces[75]
                            double polarIndex = m_markerInChip[selectedIndex - 1].Value;
                            graphArray[i].MarkerReadOut.FirstLineText.FormatedString = firstLine + selectedIndex.ToString() + " " + GetXValueString(trace, selectedMarkerType, polarIndex);

                            if (polarIndex >= 0 && polarIndex < dataLength)
                            {
                                double xValue = m_markerXArray[selectedIndex - 1].Value;
                                double yValue = m_markerYArray[selectedIndex - 1].Value;
                                graphArray[i].MarkerReadOut.SecondLineText.FormatedString = "X: " + xValue.ToString("F4");
                                graphArray[i].MarkerReadOut.ThirdLineText.FormatedString = "Y: " + yValue.ToString("F4");
                            }
                            else
                            {
                                graphArray[i].MarkerReadOut.SecondLineText.FormatedString = "X: ---";
                                graphArray[i].MarkerReadOut.ThirdLineText.FormatedString = "Y: ---";
                            }
                        }
                        else if (trace == MarkerTrace.IQWaveform)
                        {
                            int dataLength = graphArray[i].Traces[0].RawData.Length;

                            int iqWaveFormIndex = (int)m_markerAbsXArray[selectedIndex - 1].Value;
                            if (iqWaveFormIndex >= 0 && iqWaveFormIndex < dataLength)
                            {
                                double iData = graphArray[i].Traces[0].RawData[iqWaveFormIndex].Y;
                                double qData = graphArray[i].Traces[1].RawData[iqWaveFormIndex].Y;
                                string yStr = GetYUnitString(trace, (MarkerType)m_markerTypeArray[selectedIndex - 1].Value);
                                // For a delta marker the reference marker's values are subtracted.
                                // The reference is ReferenceTo minus 1, and its trace enum value
                                // is used directly as the result-list index.
                                if (selectedMarkerType == MarkerType.Delta)
                                {
                                    double rel_i = 0.0;
                                    double rel_q = 0.0;
                                    int refIndex = m_relativeToArray[selectedIndex - 1].Value - 1;
                                    int traceEnum = (int)m_markerTraceArray[refIndex].Value;
                                    int traceIndex = (int)m_markerAbsXArray[refIndex].Value;

                                    if (traceEnum != 65)
                                    {
                                        rel_i = rel_q = m_traceArray[traceEnum].Value[traceIndex];
                                    }
                                    else
                                    {
                                        rel_i = m_traceArray[traceEnum].Value[traceIndex * 2];
                                        rel_q = m_traceArray[traceEnum].Value[traceIndex * 2 + 1];
                                    }

                                    iData -= rel_i;
                                    qData -= rel_q;
                                }
                                string firstLine = (selectedMarkerType == MarkerType.Normal ? "Mkr" : "ΔMkr");
                                graphArray[i].MarkerReadOut.FirstLineText.FormatedString = firstLine + selectedIndex.ToString() + " " + GetXValueString(trace, selectedMarkerType, markerX);
                                graphArray[i].MarkerReadOut.SecondLineText.FormatedString = "I:" + iData.ToString("F4") + yStr + ",Q:" + qData.ToString("F4") + yStr;
                            }
                            else
                            {
                                string firstLine = (selectedMarkerType == MarkerType.Normal ? "Mkr" : "ΔMkr");
                                graphArray[i].MarkerReadOut.FirstLineText.FormatedString = firstLine + selectedIndex.ToString() + " " + GetXValueString(trace, selectedMarkerType, markerX);
                                graphArray[i].MarkerReadOut.SecondLineText.FormatedString = "I:---, Q:---";
                            }
                        }
                        else if (trace == MarkerTrace.CodeDomainPower)
                        {
                            // Code-domain readouts show the channel label or code count from
                            // GetXValueString and a power value formatted by
                            // GetCodeDomainPowerYUnitString.
                            string firstLine = (selectedMarkerType == MarkerType.Normal ? "Mkr" : "ΔMkr");
                            graphArray[i].MarkerReadOut.FirstLineText.FormatedString = firstLine + selectedIndex.ToString() + " " + GetXValueString(trace, selectedMarkerType, markerX);
                            double powerY = m_markerYArray[selectedIndex - 1].Value;
                            graphArray[i].MarkerReadOut.SecondLineText.FormatedString = GetCodeDomainPowerYUnitString((MarkerType)m_markerTypeArray[selectedIndex - 1].Value, powerY);
                        }
                        else
                        {
                            // All other traces use the Y parameter's own formatted value plus the
                            // suffix from GetYUnitString.
                            string firstLine = (selectedMarkerType == MarkerType.Normal ? "Mkr" : "ΔMkr");
                            graphArray[i].MarkerReadOut.FirstLineText.FormatedString = firstLine + selectedIndex.ToString() + " " + GetXValueString(trace, selectedMarkerType, markerX);
                            graphArray[i].MarkerReadOut.SecondLineText.FormatedString = m_markerYArray[selectedIndex - 1].FormattedValue + GetYUnitString(trace, (MarkerType)m_markerTypeArray[selectedIndex - 1].Value);
                        }
                    }
                }

                // Invalidate(false) asks the graph to repaint once its markers and readout have
                // changed.
                graphArray[i].Invalidate(false);
            }
        }

        /// <summary>
        /// Update trace on all the graph 
        /// </summary>
        private void UpdateTraceOnAllGraphs()
        {
            // Each marker that is on updates the graphs of its own trace with itself as the
            // readout marker; where several markers share a graph, the last one processed writes
            // the readout.
            for (int i = 0; i < MARKER_NUM; i++)
            {
                bool makerState = GetMarkerStateByIndex(i);
                if (makerState == true)
                {
                    MarkerTrace trace = GetTraceByIndex(i);
                    Agilent.SA.Graph.DisplayBase[] graphArray = GetGraphByIndex(i);
                    UpdateTraceOnGraph(graphArray, trace, false, i + 1);
                }
            }
        }

        /// <summary>
        /// Update graph and readout with the new data.
        /// </summary>
        private void UpdateMarkers()
        {            
            //Update the polar x and y when the channels are changed
            UpdatePolarXYAll();
            //Update marker readout with the new data
            UpdateTraceOnAllGraphs();
            //Update graph and marker to the new X, Y position
            MarkerTrace trace = GetTraceSelected();
            // UpdatePolarXYAll runs first so the polar X and Y parameters are fresh before any
            // readout is built, and the selected marker's update runs last so its readout is the
            // one left on its graphs after the others were written.
            Agilent.SA.Graph.DisplayBase[] graphArray = GetGraphSelected();
            UpdateTraceOnGraph(graphArray, trace);
        }

        /// <summary>
        /// Refresh event for modulation accuracy graph.
        /// </summary>
        private void ModAccuracyGraph_TraceRefreshed(object sender, EventArgs e)
        {
            // Nothing is done when no marker is on; otherwise the full update is posted to the
            // view container.
            if ((bool)m_isAnyMarkerOn.Value)
            {
                ControlsHelper.SafeBeginInvoke(m_rhoCdma1xevViewContainer, delegate
                     {
                         UpdateMarkers();
                     });
            }
        }

        /// <summary>
        /// Sync softpanel to data objects.
        /// </summary>
        private void SyncPanelsToDataObjects()
        {
            UpdateActiveFunction();
        }

        /// <summary>
        /// Update code domain marker.
        /// </summary>
        /// <param name="graphArray">Graph array.</param>
        /// <param name="markerIndex">Marker index.</param>
        private void UpdateCodeDomain(Agilent.SA.Graph.DisplayBase[] graphArray, int markerIndex)
        {
            if (!IsCombined())
            {
                for (int i = 0, size = graphArray.Length; i < size; i++)
                {
                    bool isStateOn = m_markerStateArray[markerIndex - 1].Value;
                    if (isStateOn == true)
                    {
                        UpdateGraphForCodeDomain(graphArray[i], i, markerIndex - 1);
                    }

                    if ((i % 2 == 0) ? true : false)
                        graphArray[i].MarkerReadOut.Visible = isStateOn;
                }
            }
        }

        /// <summary>
        /// Response after selected marker number is changed
        /// </summary>
        private void SelectedMarker_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(m_rhoCdma1xevViewContainer, delegate
            {
                Agilent.SA.Graph.DisplayBase[] graphArray = GetGraphSelected();
                SetSelectedMarker(graphArray, m_selectedMarker.Value);
                MarkerTrace trace = GetTraceSelected();
                if (trace == MarkerTrace.CodeDomainPower)
                {
                    UpdateCodeDomain(graphArray, m_selectedMarker.Value);
                }

                SyncPanelsToDataObjects();
            });
        }

        /// <summary>
        /// Response after absolute position for a marker is changed.
        /// </summary>
        private void MarkerAbsXArray_ValueChanged(object sender, EventArgs e)
        {
            // The sender's Key is parsed as the 0-based marker index, so keys must be numeric
            // strings, or int.Parse throws. The new X is applied to the graphs of the selected
            // marker's trace.
            ControlsHelper.SafeBeginInvoke(m_rhoCdma1xevViewContainer, delegate
            {
                // get the paramter index
                IDoubleParameter parameter = (IDoubleParameter)sender;
                int index = int.Parse(parameter.Key);
                // Update graph
                Agilent.SA.Graph.DisplayBase[] graphArray = GetGraphSelected();
                SetAbsX(graphArray, parameter.Value, index);
                if (!(m_markerTypeArray[index].Value).Equals(MarkerType.Delta))
                {
                    SetY(graphArray, m_markerYArray[index].Value, index);
                }
                else
                {
                    // Delta markers follow the same NaN rule as UpdateTraceOnGraph, but read the
                    // sample at the rounded index without the IQ waveform doubling.
                    int refNum = m_relativeToArray[index].Value - 1;
                    if (double.IsNaN(m_markerYArray[index].Value) == true || double.IsNaN(m_markerYArray[refNum].Value) == true)
                    {
                        UpdateGraph(graphArray, index);
                    }
                    else
                    {
                        double yData = m_traceArray[m_fakeMarkerTraceArray[index].Value - 1].Value[(int)Math.Round(m_markerXIndexArray[index].Value)];
                        SetY(graphArray, yData, index);
                    }

                }

            });
        }

        /// <summary>
        /// Response after State array is changed
        /// </summary>
        private void MarkerStateArray_ValueChanged(object sender, EventArgs e)
        {
            // A state change only re-syncs the active function; no graph is touched in this
            // handler.
            ControlsHelper.SafeBeginInvoke(m_rhoCdma1xevViewContainer, new MethodInvoker(() =>
            {               
                SyncPanelsToDataObjects();
            }));

        }

        /// <summary>
        /// Response after marker type is changed
        /// </summary>
        private void MarkerType_ValueChanged(object sender, EventArgs e)
        {
            // Maps the new type to a graph mode, using the XY variants on the polar trace; the
            // marker index again comes from the parameter's Key.
            ControlsHelper.SafeBeginInvoke(m_rhoCdma1xevViewContainer, delegate
            {
                IEnumParameter parameter = (IEnumParameter)sender;
                // get the index
                int index = int.Parse(parameter.Key);
                Agilent.SA.Graph.DisplayBase[] graphArray = GetGraphByIndex(index);
                MarkerTrace traceEnum = (MarkerTrace)m_markerTraceArray[index].Value;

                // Update marker
                if ((MarkerType)parameter.Value == MarkerType.Normal)
                {
                    if (traceEnum == MarkerTrace.IqMeasuredPolar)
                    {
                        SetMarkerType(graphArray, MarkerMode.MarkerXY, index);
                    }
                    else
                    {
                        SetMarkerType(graphArray, MarkerMode.Marker, index);
                    }
                }
                else if ((MarkerType)parameter.Value == MarkerType.Delta)
                {
                    if (traceEnum == MarkerTrace.IqMeasuredPolar)
                    {
                        SetMarkerType(graphArray, MarkerMode.DeltaMarkerXY, index);
                    }
                    else
                    {
                        SetMarkerType(graphArray, MarkerMode.DeltaMarker, index);
                    }
                }
                else if ((MarkerType)parameter.Value == MarkerType.Off)
                {
                    SetMarkerType(graphArray, MarkerMode.Off, index);
                }
                else
                {
                    // Any type other than Normal, Delta or Off raises an exception inside the
                    // posted delegate.
                    throw new Exception("CDP MarkerHandler: Unsupported Marker Type is specified");
                }

                // When the changed marker is on the polar trace and the selected marker is on, the
                // active function is pointed at the changed marker's chip position and its X and Y
                // are recomputed.
                if (traceEnum == MarkerTrace.IqMeasuredPolar && GetMarkerStateSelected() == true)
                {
                    m_rhoCdma1xevViewContainer.ActiveFunction.SelectedObject = m_markerInChip[index];
                    //UpdatePolarX of display
                    UpdatePolarXY(index);
                }
                SyncPanelsToDataObjects();
            });
        }

        /// <summary>
        /// Get marker mode for the selected trace and marker type.
        /// </summary>
        /// <param name="markerType">Marker type.</param>
        private Agilent.SA.Graph.MarkerMode GetMarkerMode(MarkerType markerType)
        {
            // The XY variants depend on the selected marker's trace, not on the trace of the
            // marker being drawn; unknown types give Off.
            MarkerTrace trace = GetTraceSelected();
            if (markerType == MarkerType.Off)
            {
                return Agilent.SA.Graph.MarkerMode.Off;
            }
            else if (markerType == MarkerType.Delta)
            {
                if (trace == MarkerTrace.IqMeasuredPolar)
                {
                    return Agilent.SA.Graph.MarkerMode.DeltaMarkerXY;
                }
                else
                {
                    return Agilent.SA.Graph.MarkerMode.DeltaMarker;
                }
            }
            else if (markerType == MarkerType.Normal)
            {
                if (trace == MarkerTrace.IqMeasuredPolar)
                {
                    return Agilent.SA.Graph.MarkerMode.MarkerXY;
                }
                else
                {
                    return Agilent.SA.Graph.MarkerMode.Marker;
                }
            }
            return Agilent.SA.Graph.MarkerMode.Off;
        }

        /// <summary>
        /// Get the first active marker on a trace.
        /// </summary>
        /// <param name="trace">The target trace.</param>
        private int GetFirstActiveMarkerIndexByTrace(MarkerTrace trace)
        {
            // Returns a 1-based marker number, or -1 when no marker that is on uses the trace.
            for (int i = 0; i < MARKER_NUM; i++)
            {
                if (((MarkerTrace)m_markerTraceArray[i].Value == trace) && (m_markerStateArray[i].Value == true))
                    return i + 1;
            }
            return -1;
        }

        /// <summary>
        /// Reset selected marker.
        /// </summary>
        private void ResetSelectedMarker(MarkerTrace trace)
        {
            // After a marker leaves a trace, the graphs of that trace select the first remaining
            // marker that is on and rewrite its readout; if none is left, nothing changes.
            Agilent.SA.Graph.DisplayBase[] graphArray = GetGraphByTrace(trace);
            int index = GetFirstActiveMarkerIndexByTrace(trace);
            if (index > 0)
            {
                for (int i = 0, size = graphArray.Length; i < size; i++)
                {
                    graphArray[i].SelectedMarker = index;
                    if (trace == MarkerTrace.CodeDomainPower)
                    {
                        UpdateGraphForCodeDomain(graphArray[i], i, index - 1);
                        if (!IsCombined())
                        {
                            if ((i % 2 == 0) ? true : false)
                                graphArray[i].MarkerReadOut.Visible = true;
                        }
                    }

                    MarkerType type = (MarkerType)m_markerTypeArray[index - 1].Value;
                    double newXValue;
                    bool isCombined = !IsCombined();

                    // Same doubling as elsewhere: in the separated code-domain layout X value 4
                    // gives 8 before the label is built.
                    if ((MarkerTrace)m_markerTraceArray[index - 1].Value == MarkerTrace.CodeDomainPower && isCombined)
                    {
                        newXValue = (double)m_markerXArray[index - 1].Value * 2;
                    }
                    else
                    {
                        newXValue = (double)m_markerXArray[index - 1].Value;
                    }

                    int newIndex = (int)newXValue;
                    // The first line starts with "Mkr" whatever the marker type is.
                    graphArray[i].MarkerReadOut.FirstLineText.FormatedString = "Mkr" + index.ToString() + " " + GetXValueString(trace, type, newXValue);

                    graphArray[i].MarkerReadOut.SecondLineText.FormatedString = m_markerYArray[index - 1].FormattedValue + GetYUnitString(trace, (MarkerType)m_markerTypeArray[index - 1].Value);
                }
            }

        }

        /// <summary>
        /// Response after marker trace is changed
        /// </summary>
        private void MarkerTrace_ValueChanged(object sender, EventArgs e)
        {
            // The marker is found by the sender's position in the fake trace array. It is first
            // switched off on the graphs of its old trace, which then reselect a marker; after
            // that it is bound to and shown on the new trace's graphs.
            ControlsHelper.SafeBeginInvoke(m_rhoCdma1xevViewContainer, delegate
            {
                int index = m_fakeMarkerTraceArray.FindIndex(sender);
                IIntParameter parameter = (IIntParameter)sender;
                // PreviousValue is a 1-based trace number, so 3 becomes MarkerTrace value 2.
                MarkerTrace oldTrace = (MarkerTrace)(parameter.PreviousValue - 1);

                // Clear previous marker
                Agilent.SA.Graph.DisplayBase[] graphArrayOld = GetGraphByTrace(oldTrace);
                SetMarkerType(graphArrayOld, MarkerMode.Off, index, oldTrace);
                ResetSelectedMarker(oldTrace);

                // Update marker
                Agilent.SA.Graph.DisplayBase[] graphArray = GetGraphByIndex(index);
                SetTraces(graphArray, index);
                MarkerType type = (MarkerType)m_markerTypeArray[index].Value;
                MarkerMode mode = GetMarkerMode(type);
                SetMarkerType(graphArray, mode, index);
                SetSelectedMarker(graphArray, m_selectedMarker.Value);

                MarkerTrace traceEnum = GetTraceSelected();
                if (traceEnum == MarkerTrace.IqMeasuredPolar)
                {
                    if (GetMarkerStateSelected() == true)
                    {
                        m_rhoCdma1xevViewContainer.ActiveFunction.SelectedObject = m_markerInChip[index];
                        //UpdatePolarX of display
                        UpdatePolarXY(index);
                    }
                }
                else
                {
                    // Markers on any trace but polar restart at X 0 on the new trace.
                    UpdateXPos(index, 0.0);
                }

                SyncPanelsToDataObjects();
            });
        }

        /// <summary>
        /// Response after relative reference trace is changed
        /// </summary>
        private void MarkerRefTrace_ValueChanged(object sender, EventArgs e)
        {
            // Sets one marker's reference on the selected marker's graphs; the value is the
            // 1-based number of the reference marker.
            ControlsHelper.SafeBeginInvoke(m_rhoCdma1xevViewContainer, delegate
            {
                IIntParameter parameter = (IIntParameter)sender;
                // get the index
                int index = int.Parse(parameter.Key);
                // Update graph
                Agilent.SA.Graph.DisplayBase[] graphArray = GetGraphSelected();
                SetRefNumber(graphArray, parameter.Value, index);

                SyncPanelsToDataObjects();
            });
        }

        /// <summary>
        /// Update the marker X axis readout as well as the marker graphic.
        /// </summary>
        /// <param name="markerIndex">Marker index.</param>
        /// <param name="xPos">The newly set X position.</param>
        private void UpdateXPos(int markerIndex, double xPos)
        {
            // Stores the X as given, or halved in the separated code-domain layout, since
            // UpdateTraceOnGraph doubles it again when drawing.
            bool isCombined = !IsCombined();
            if ((MarkerTrace)m_markerTraceArray[markerIndex].Value == MarkerTrace.CodeDomainPower && isCombined)
            {
                m_markerAbsXArray[markerIndex].Value = xPos / 2;
            }
            else
            {
                m_markerAbsXArray[markerIndex].Value = xPos;
            }
        }

        // <summary>
        // Update X display for all polar chart marks.
        // </summary>
        private void UpdatePolarXYAll()
        {
            // Recomputes X and Y for every marker on the polar trace, whether that marker is on or
            // not.
            for (int i = 0; i < MARKER_NUM; ++i)
            {
                MarkerTrace traceEnum = (MarkerTrace)m_markerTraceArray[i].Value;
                if (traceEnum == MarkerTrace.IqMeasuredPolar)
                    UpdatePolarXY(i);
            }
        }

        /// <summary>
        /// Update X display for polar chart.
        /// </summary>
        /// <param name="markerNum">Marker number.</param>
        private void UpdatePolarXY(int markerNum)
        {
            WcdmaCommonUtil.CopyToArray(((ListValue)m_traceArray[(int)MarkerTrace.IqMeasuredPolar].Value), ref m_iPolerTrace);
            WcdmaCommonUtil.CopyToArray(((ListValue)m_traceArray[(int)MarkerTrace.IqMeasuredPolar + 1].Value), ref m_qPolerTrace);
            m_graphIqPolar[0].MarkerReadOut.Chip = m_markerInChip[markerNum].Value;
            int xIndex = (int)(m_markerInChip[markerNum].Value / m_xDelta.Value);
            m_graphIqPolar[0].Markers[markerNum].XIndex = xIndex;
            if (xIndex >= 0 && xIndex < m_iPolerTrace.Length)
            {
                m_markerXArray[markerNum].Value = m_iPolerTrace[xIndex];
                m_markerYArray[markerNum].Value = m_qPolerTrace[xIndex];
            }
            else
            {
                m_markerXArray[markerNum].Value = Double.NaN;
                m_markerYArray[markerNum].Value = Double.NaN;
            }
        }

        /// <summary>
        /// Response after PolarXArray is changed
        /// </summary>
        private void MarkerInChip_ValueChanged(object sender, EventArgs e)
        {
            // Only markers on the polar trace react to chip changes; the index is the sender's
            // position in m_markerInChip.
            ControlsHelper.SafeBeginInvoke(m_rhoCdma1xevViewContainer, delegate
            {
                IDoubleParameter changedParameter = (IDoubleParameter)sender;
                int index = m_markerInChip.FindIndex(sender);
                MarkerTrace traceEnum = (MarkerTrace)m_markerTraceArray[index].Value;

                if (traceEnum == MarkerTrace.IqMeasuredPolar)
                {
                    UpdatePolarXY(index);
                }
            });
        }        

        private delegate void MarkerKeyDelegate(int markerIndex);
        /// <summary>
        /// Update markers relevant when Marker Max key is pressed
        /// </summary>
        private void OnMarkerMax(int markerIndex)
        {
            // markerIndex is 1-based. An Off marker is set to Normal first because
            // JumpMarkerToPeak ignores Off markers; the OnMarker handlers below follow the same
            // pattern with their own search type.
            ControlsHelper.SafeBeginInvoke(m_rhoCdma1xevViewContainer, delegate
                {
                    if ((MarkerType)m_markerTypeArray[markerIndex - 1].Value == MarkerType.Off)
                    {
                        m_markerTypeArray[markerIndex - 1].Value = MarkerType.Normal;
                    }
                    JumpMarkerToPeak(markerIndex, MarkerPeakSearchType.Normal);
                    UpdateMarkers();
                });
        }

        /// <summary>
        /// Update markers relevant when Marker Next Lower key is pressed
        /// </summary>
        private void OnMarkerNextLower(int markerIndex)
        {
            ControlsHelper.SafeBeginInvoke(m_rhoCdma1xevViewContainer, delegate
                {
                    if ((MarkerType)m_markerTypeArray[markerIndex - 1].Value == MarkerType.Off)
                    {
                        m_markerTypeArray[markerIndex - 1].Value = MarkerType.Normal;
                    }
                    JumpMarkerToPeak(markerIndex, MarkerPeakSearchType.Next);
                    UpdateMarkers();
                });
        }

        /// <summary>
        /// Update markers relevant when Marker Next Higher key is pressed
        /// </summary>
        private void OnMarkerNextHigher(int markerIndex)
        {
            ControlsHelper.SafeBeginInvoke(m_rhoCdma1xevViewContainer, delegate
                {
                    if ((MarkerType)m_markerTypeArray[markerIndex - 1].Value == MarkerType.Off)
                    {
                        m_markerTypeArray[markerIndex - 1].Value = MarkerType.Normal;
                    }
                    JumpMarkerToPeak(markerIndex, MarkerPeakSearchType.NextHigher);
                    UpdateMarkers();
                });
        }

        /// <summary>
        /// Update markers relevant when Marker Next Left key is pressed
        /// </summary>
        private void OnMarkerNextLeft(int markerIndex)
        {
            ControlsHelper.SafeBeginInvoke(m_rhoCdma1xevViewContainer, delegate
                {
                    if ((MarkerType)m_markerTypeArray[markerIndex - 1].Value == MarkerType.Off)
                    {
                        m_markerTypeArray[markerIndex - 1].Value = MarkerType.Normal;
                    }
                    JumpMarkerToPeak(markerIndex, MarkerPeakSearchType.NextLeft);
                    UpdateMarkers();
                });
        }

        /// <summary>
        /// Update markers relevant when Marker Next Right key is pressed
        /// </summary>
        private void OnMarkerNextRight(int markerIndex)
        {
            ControlsHelper.SafeBeginInvoke(m_rhoCdma1xevViewContainer, delegate
                {
                    if ((MarkerType)m_markerTypeArray[markerIndex - 1].Value == MarkerType.Off)
                    {
                        m_markerTypeArray[markerIndex - 1].Value = MarkerType.Normal;
                    }
                    JumpMarkerToPeak(markerIndex, MarkerPeakSearchType.NextRight);
                    UpdateMarkers();
                });
        }

        /// <summary>
        /// Update markers relevant when Marker Peak-To-Peak key is pressed
        /// </summary>
        private void OnMarkerPkToPk(int markerIndex)
        {
            // Works on two markers: markerIndex becomes a delta marker at the minimum, and the
            // next marker, with 12 wrapping to 1, is moved to the selected marker's trace and
            // searched for the maximum.
            ControlsHelper.SafeBeginInvoke(m_rhoCdma1xevViewContainer, delegate
                {
                    int markerIndexUsed;
                    if (markerIndex == MARKER_NUM)
                        markerIndexUsed = 1;
                    else
                        markerIndexUsed = markerIndex + 1;

                    // First move the old mkr to the minimum in Delta Mode
                    m_markerTypeArray[markerIndex - 1].Value = MarkerType.Delta;
                    JumpMarkerToPeak(markerIndex, MarkerPeakSearchType.Minimum);

                    // Then move the next mkr on the same trace to the peak
                    MarkerTrace theTrace = GetTraceSelected();
                    // The partner takes the selected marker's trace, so both markers of the pair
                    // end up on the same graphs.
                    m_markerTraceArray[markerIndexUsed - 1].Value = theTrace;
                    JumpMarkerToPeak(markerIndexUsed, MarkerPeakSearchType.Normal);
                    UpdateMarkers();
                });
        }

        /// <summary>
        /// Update markers relevant when Marker Min key is pressed
        /// </summary>
        private void OnMarkerMin(int markerIndex)
        {
            ControlsHelper.SafeBeginInvoke(m_rhoCdma1xevViewContainer, delegate
                {
                    if ((MarkerType)m_markerTypeArray[markerIndex - 1].Value == MarkerType.Off)
                    {
                        m_markerTypeArray[markerIndex - 1].Value = MarkerType.Normal;
                    }
                    JumpMarkerToPeak(markerIndex, MarkerPeakSearchType.Minimum);
                    UpdateMarkers();
                });
        }

        /// <summary>
        /// Response after the a softkey in the MarkerType panel got clicked.
        /// </summary>
        private void MarkerTypeButton_Click(object sender, EventArgs e)
        {
            // get the current setting
            OneOfNSelectionButton thisKey = (OneOfNSelectionButton)sender;
            // get the index of the button and turn on the desired line
            if ((int)thisKey.ButtonData == MarkerTypeNum.Normal)
            {
                // The button's ButtonData chooses the type for the selected marker;
                // MarkerType_ValueChanged then updates the graphs.
                m_markerTypeArray[m_selectedMarker.Value - 1].Value = MarkerType.Normal;
            }
            else if ((int)thisKey.ButtonData == MarkerTypeNum.Delta)
            {
                m_markerTypeArray[m_selectedMarker.Value - 1].Value = MarkerType.Delta;
            }
            else if ((int)thisKey.ButtonData == MarkerTypeNum.Off)
            {
                m_markerTypeArray[m_selectedMarker.Value - 1].Value = MarkerType.Off;
            }
            else
            {
                throw new Exception("CdpCdma1xev MarkerHandler.cs: MarkerTypeNum does not exist.");
            }
        }

        private delegate void EventHandlerWithArgs(object sender, EventArgs e);

        #region Event Registration

        /// <summary>
        /// Create the immediate events
        /// </summary>
        private void CreateImmediateEvents()
        {
            // Wraps each OnMarker method once; the same instances are added in InitializeEvents
            // and removed in UnInitializeEvents.
            m_markerMaxEventHandler = new MarkerStateFactory.PeakSearchDelegate(OnMarkerMax);
            m_markerNextLowerEventHandler = new MarkerStateFactory.PeakSearchDelegate(OnMarkerNextLower);
            m_markerNextHigherEventHandler = new MarkerStateFactory.PeakSearchDelegate(OnMarkerNextHigher);
            m_markerNextLeftEventHandler = new MarkerStateFactory.PeakSearchDelegate(OnMarkerNextLeft);
            m_markerNextRightEventHandler = new MarkerStateFactory.PeakSearchDelegate(OnMarkerNextRight);
            m_markerPkToPkEventHandler = new MarkerStateFactory.PeakSearchDelegate(OnMarkerPkToPk);
            m_markerMinEventHandler = new MarkerStateFactory.PeakSearchDelegate(OnMarkerMin);
        }

        private void InitializeEvents()
        {
            // A failure while subscribing is logged through MessageLogger instead of propagating;
            // subscriptions made before the failure stay in place.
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
                MessageLogger.Instance.Publish("MarkerHandler.InitializeEvenst", EventLogEntryType.Error, ex.Message.ToString());
            }
        }


        public void UnInitializeEvents()
        {
            try
            {
                // Removes the stored delegates in the same order they were added; a failure is
                // logged and not thrown.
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
        #endregion
    }
}
