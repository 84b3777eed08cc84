/*
 * Keeps up to twelve measurement markers in step between the shared data dictionary and the polar
 * and I/Q error graph controls. The constructor fetches the marker parameters by name and
 * subscribes to their change events and to the measurement's peak-search events. InitializeGraph
 * must then be called for each results view so the graph lists are filled and the graph-side
 * events are hooked. Most handlers post their work to the view container through
 * ControlsHelper.SafeBeginInvoke, read or write the parameter arrays, pick the graph list from the
 * marker's trace, and redraw the readouts through UpdateMarkers. The data arrays are indexed from
 * zero, while the selected marker and the marker numbers passed to peak searches count from one.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Agilent.SA.InstInterfaces;
using System.Diagnostics;
using Agilent.SA.Graph;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.Utils;
using Agilent.SA.SystemInternal;
using Agilent.SA.Measurements.DemodMeasUtil;
using Agilent.SA.Measurements.MarkerDepInfos;
using Agilent.SA.Measurements.CodeDomainCdma2k;
using Keysight.SA.Data;
using Agilent.SA.Types;
using Agilent.SA.Application.Controls;
using Keysight.Ccl.Api.UI;
using MarkerMode = Agilent.SA.Graph.MarkerMode;

namespace Agilent.SA.Measurements.Cdma2kRho
{    
    /// <summary>
    /// Holds references to graph controls reached through the view container, plus the marker
    /// parameters. The measurement events are the only subscriptions this class removes itself,
    /// through UnInitializeEvents.
    /// </summary>
    public class MarkerHandler
    {
        #region internal properties
        private delegate void EventHandlerWithArgs(object sender, EventArgs e);
        private delegate void JumpMarkerDelegate(int markerIndex, Agilent.SA.Measurements.MarkerPeakSearchType type);
        private delegate void MarkerKeyDelegate(int markerIndex);
        #endregion

        #region private properties
        /// <summary>
        /// Size of every marker parameter array used here, and the number of graph markers each
        /// graph must expose. Marker numbers run 1..12 and array indices run 0..11.
        /// </summary>
        private const int MARKER_NUM = 12;
        private const int MIN_CODE_SPAN = 64;
        private IDataDictionary m_data;
        private RhoCdma2kViewContainer m_rhoCdma2kViewContainer;
        private RhoCdma2kMeasurement m_rhoCdma2kMeasurement;

        /// <summary>
        /// Filled only by InitializeGraph. Until then the lists are empty and loops over them do
        /// nothing. Code that reads element [0] (the SelectMarkerNumChanged handlers and
        /// UpdatePolarXY) needs the matching view to have been initialized first.
        /// </summary>
        private List<DisplayBase> m_graphIqPolar;
        private List<DisplayBase> m_graphMagError;
        private List<DisplayBase> m_graphPhaseError;
        private List<DisplayBase> m_graphEvm;

        // Marker data objects.
        private Keysight.SA.Data.IDoubleParameterArray m_markerXArray;
        /// <summary>
        /// Absolute X per marker. UpdateTraceOnGraph doubles it for mobile code-domain power or RC1
        /// mobile before setting the graph X, and UpdateXPos and SetSelectMarkerX halve it in the
        /// reverse direction.
        /// </summary>
        private Keysight.SA.Data.IDoubleParameterArray m_markerAbsXArray;
        /// <summary>
        /// Trace point index per marker, written by JumpMarkerToPeak. It is rounded to read
        /// delta-marker Y from the result traces.
        /// </summary>
        private Keysight.SA.Data.IDoubleParameterArray m_markerXIndexArray;
        private Keysight.SA.Data.IDoubleParameterArray m_markerYArray;
        /// <summary>
        /// One-based number of the selected marker; every use subtracts 1 before indexing the
        /// arrays.
        /// </summary>
        private Keysight.SA.Data.IIntParameter m_selectedMarker;
        private Keysight.SA.Data.IEnumParameterArray m_markerTypeArray;
        private Keysight.SA.Data.IEnumParameterArray m_markerTraceArray;
        /// <summary>
        /// Integer trace choice per marker. MarkerTrace_ValueChanged listens to this array, not the
        /// enum array. Its value minus 1 indexes m_traceArray for delta Y and is cast to the
        /// previous MarkerTrace.
        /// </summary>
        private Keysight.SA.Data.IIntParameterArray m_fakeMarkerTraceArray;
        /// <summary>
        /// One-based number of the marker each marker refers to. Minus 1, it indexes the Y array
        /// for the NaN check on delta markers.
        /// </summary>
        private Keysight.SA.Data.IIntParameterArray m_relativeToArray;
        private Keysight.SA.Data.IBooleanParameterArray m_markerStateArray;
        private Keysight.SA.Data.IBooleanParameter m_markerCoupling;
        private Keysight.SA.Data.IBooleanParameterArray m_continuousPeakSearch;
        /// <summary>
        /// Gates ModAccuracyGraph_TraceRefreshed, so no marker update is queued while this flag is
        /// false.
        /// </summary>
        private Keysight.SA.Data.IBooleanParameter m_isAnyMarkerOn;

        /// <summary>
        /// Measurement result list; each entry's Value is a float array. Entries are picked by
        /// MarkerTraceToIndex for peak search, by (int)MarkerTrace.IqTrace for the polar data, and
        /// by the fake trace value minus 1 for delta Y.
        /// </summary>
        private SAListParameterArray<Single> m_traceArray;      //to get trace
        /// <summary>
        /// Chip position per marker, used instead of X for markers on the IQ trace.
        /// </summary>
        private Keysight.SA.Data.IDoubleParameterArray m_markerInChip;
        private Keysight.SA.Data.IEnumParameter<RadioDevice> m_radioDevice;
        private Keysight.SA.Data.IEnumParameter m_rc1Rc2;
        /// <summary>
        /// Added to the chip before indexing IQ data, both in the graph's raw data and in the
        /// copied IQ buffer.
        /// </summary>
        private Keysight.SA.Data.IIntParameter m_chipOffset;
        private Keysight.SA.Data.IIntParameter m_chipInterval;
        private Keysight.SA.Data.IDoubleParameter m_xDelta;

        // Immediate events
        private MarkerStateFactory.PeakSearchDelegate m_markerMaxEventHandler;
        /// <summary>
        /// Kept in fields so UnInitializeEvents removes the same delegate instances that
        /// InitializeEvents added.
        /// </summary>
        private MarkerStateFactory.PeakSearchDelegate m_markerMinEventHandler;
        private MarkerStateFactory.PeakSearchDelegate m_markerNextLowerEventHandler;
        private MarkerStateFactory.PeakSearchDelegate m_markerNextHigherEventHandler;
        private MarkerStateFactory.PeakSearchDelegate m_markerNextLeftEventHandler;
        private MarkerStateFactory.PeakSearchDelegate m_markerNextRightEventHandler;
        private MarkerStateFactory.PeakSearchDelegate m_markerPkToPkEventHandler;

        // For memory reuse.
        private double[] m_peakSearchTrace;
        private double[] m_iqPolerTrace;

        #endregion

        #region constructor
        /// <summary>
        /// Order matters here. The data objects are fetched before any subscription uses them.
        /// CreateImmediateEvents must run before InitializeEvents, otherwise null delegates would
        /// be added and the measurement events would reach nothing.
        /// </summary>
        public MarkerHandler(IDataDictionary dataContainer, RhoCdma2kViewContainer parentMeasView, RhoCdma2kMeasurement theMeas)
        {
            m_data = dataContainer;
            m_rhoCdma2kViewContainer = parentMeasView;
            m_rhoCdma2kMeasurement = theMeas;

            // Marker data objects.
            m_markerXArray = m_data.SafeGet<Keysight.SA.Data.IDoubleParameterArray>("MarkerXPosition");
            m_markerAbsXArray = m_data.SafeGet<Keysight.SA.Data.IDoubleParameterArray>(NameStrings.MarkerAbsXPosition);
            m_markerXIndexArray = m_data.SafeGet<Keysight.SA.Data.IDoubleParameterArray>("MarkerXValue");
            m_markerYArray = m_data.SafeGet<Keysight.SA.Data.IDoubleParameterArray>("MarkerYValue");
            m_selectedMarker = m_data.SafeGet<Keysight.SA.Data.IIntParameter>("SelectedMarker");
            m_markerTypeArray = m_data.SafeGet<Keysight.SA.Data.IEnumParameterArray>("MarkerTypeEnum");
            m_markerTraceArray = m_data.SafeGet<Keysight.SA.Data.IEnumParameterArray>("MarkerTraceEnum");
            m_fakeMarkerTraceArray = m_data.SafeGet<Keysight.SA.Data.IIntParameterArray>(NameStrings.FakeMarkerTrace);
            m_relativeToArray = m_data.SafeGet<Keysight.SA.Data.IIntParameterArray>("ReferenceTo");
            m_markerStateArray = m_data.SafeGet<Keysight.SA.Data.IBooleanParameterArray>("MarkerState");
            m_markerCoupling = m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("CoupleMarkers");
            m_isAnyMarkerOn = m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>(NameStrings.IsAnyMarkerOn);

            m_continuousPeakSearch = m_data.SafeGet<Keysight.SA.Data.IBooleanParameterArray>("ContinuousPeakSearch");
            m_traceArray = m_data.SafeGet<Keysight.SA.Data.SAListParameterArray<Single>>("MEAS/READ/FETC Results"); //to get trace
            m_markerInChip = m_data.SafeGet<Keysight.SA.Data.IDoubleParameterArray>("MarkerChip");
            m_radioDevice = m_data.SafeGet<Keysight.SA.Data.IEnumParameter<RadioDevice>>("Radio Device");
            m_rc1Rc2 = m_data.SafeGet<Keysight.SA.Data.IEnumParameter>("Radio Config");
            m_chipOffset = m_data.SafeGet<Keysight.SA.Data.IIntParameter>("ChipOffset");
            m_chipInterval = m_data.SafeGet<Keysight.SA.Data.IIntParameter>("IqChips");
            m_xDelta = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("X Delta");

            // Graph
            m_graphIqPolar = new List<DisplayBase>();
            m_graphMagError = new List<DisplayBase>();
            m_graphPhaseError = new List<DisplayBase>();
            m_graphEvm = new List<DisplayBase>();

            // Selected Marker
            m_rhoCdma2kViewContainer.EventConnectionManager.Add(m_selectedMarker, SelectedMarker_ValueChanged);

            CreateImmediateEvents();
            InitializeEvents();

            // Each of the twelve markers gets six per-element subscriptions. The handlers recover
            // which element fired from the sender's Key or from its position in the array.
            for (int i = 0; i < MARKER_NUM; i++)
            {
                m_rhoCdma2kViewContainer.EventConnectionManager.Add(m_markerTypeArray[i], MarkerType_ValueChanged);
                m_rhoCdma2kViewContainer.EventConnectionManager.Add(m_fakeMarkerTraceArray[i], MarkerTrace_ValueChanged);
                m_rhoCdma2kViewContainer.EventConnectionManager.Add(m_relativeToArray[i], MarkerRefTrace_ValueChanged);
                m_rhoCdma2kViewContainer.EventConnectionManager.Add(m_markerAbsXArray[i], MarkerAbsXArray_ValueChanged);
                m_rhoCdma2kViewContainer.EventConnectionManager.Add(m_markerStateArray[i], MarkerStateArray_ValueChanged);
                m_rhoCdma2kViewContainer.EventConnectionManager.Add(m_markerInChip[i], MarkerInChip_ValueChanged);
            }
        }
        #endregion

        #region internal method

        /// <summary>
        /// Called once per results view. A polar view fills the polar list, an IQ error view fills
        /// the three error lists, and any other view type adds nothing. Each call appends, so
        /// calling twice for the same view puts the same control in a list twice and hooks its
        /// events twice.
        /// </summary>
        internal void InitializeGraph(ResultsView rv)
        {
            EventHandler modAccuracyGraph_TraceRefreshed = ModAccuracyGraph_TraceRefreshed;
            if (rv is RhoCdma2kPolarView)
            {
                m_graphIqPolar.Add(m_rhoCdma2kViewContainer.ViewPolar.PolarResultControl.PolarGraph);
                SetRefNumber(m_graphIqPolar);
                HookMarkerNumChangedEvent(m_graphIqPolar, IqPolarGraph_SelectMarkerNumChanged);
                m_rhoCdma2kViewContainer.ViewPolar.PolarResultControl.TraceRefreshed += modAccuracyGraph_TraceRefreshed;
            }
            if (rv is IQErrorView)
            {
                m_graphMagError.Add(m_rhoCdma2kViewContainer.ViewIqError.MagErrorResultControl.EvmTimeDomainGraph);
                m_graphPhaseError.Add(m_rhoCdma2kViewContainer.ViewIqError.PhaseErrorResultControl.EvmTimeDomainGraph);
                m_graphEvm.Add(m_rhoCdma2kViewContainer.ViewIqError.EvmResultControl.EvmTimeDomainGraph);
                SetRefNumber(m_graphMagError);
                SetRefNumber(m_graphPhaseError);
                SetRefNumber(m_graphEvm);
                HookMarkerNumChangedEvent(m_graphMagError, MagErrorGraph_SelectMarkerNumChanged);
                HookMarkerNumChangedEvent(m_graphPhaseError, PhaseErrorGraph_SelectMarkerNumChanged);
                HookMarkerNumChangedEvent(m_graphEvm, EvmGraph_SelectMarkerNumChanged);

                // Only the error graphs report X drags back into the data; polar graph markers are
                // placed by chip instead.
                EventHandler selectMarkerXChanged = SelectMarkerXChanged;
                HookMarkerXChangedEvent(m_graphMagError, selectMarkerXChanged);
                HookMarkerXChangedEvent(m_graphPhaseError, selectMarkerXChanged);
                HookMarkerXChangedEvent(m_graphEvm, selectMarkerXChanged);

                m_rhoCdma2kViewContainer.ViewIqError.MagErrorResultControl.TraceRefreshed += modAccuracyGraph_TraceRefreshed;
                m_rhoCdma2kViewContainer.ViewIqError.PhaseErrorResultControl.TraceRefreshed += modAccuracyGraph_TraceRefreshed;
                m_rhoCdma2kViewContainer.ViewIqError.EvmResultControl.TraceRefreshed += modAccuracyGraph_TraceRefreshed;
            }
        }

        /// <summary>
        /// Points every marker at the graph's first trace and chains the reference numbers. Index i
        /// refers to marker i+2, and the last index wraps to 1: index 0 gives 2, index 10 gives 12,
        /// index 11 gives 1.
        /// </summary>
        private void SetRefNumber(List<DisplayBase> graphArray)
        {
            int numOfGraph = graphArray.Count;
            for (int j = 0; j < numOfGraph; j++)
            {
                for (int i = 0; i < MARKER_NUM; i++)
                {
                    ((BasicMarker)graphArray[j].Markers[i]).TraceData = graphArray[j].Traces[0];
                    if (i != (MARKER_NUM - 1))
                    {
                        graphArray[j].Markers[i].RefNumber = i + 2;
                    }
                    else
                    {
                        graphArray[j].Markers[i].RefNumber = 1;
                    }
                }
            }
        }

        /// <summary>
        /// Attaches the same handler to every graph in the list.
        /// </summary>
        private void HookMarkerNumChangedEvent(List<DisplayBase> graphArray, EventHandler selectMarkerNumChanged)
        {
            int numOfGraph = graphArray.Count;
            for (int i = 0; i < numOfGraph; i++)
            {
                graphArray[i].SelectMarkerNumChanged += selectMarkerNumChanged;
            }
        }

        private void HookMarkerXChangedEvent(List<DisplayBase> graphArray, EventHandler selectMarkerXChanged)
        {
            int numOfGraph = graphArray.Count;
            for (int i = 0; i < numOfGraph; i++)
            {
                graphArray[i].SelectMarkerXChanged += selectMarkerXChanged;
            }
        }

        /// <summary>
        /// Subscribes all four result controls at once, reaching both the polar and the IQ error
        /// views directly. InitializeGraph does the same per view, so using both would subscribe a
        /// control twice.
        /// </summary>
        private void HookTraceRefreshEventToGraphs()
        {
            EventHandler modAccuracyGraph_TraceRefreshed = ModAccuracyGraph_TraceRefreshed;
            m_rhoCdma2kViewContainer.ViewPolar.PolarResultControl.TraceRefreshed += modAccuracyGraph_TraceRefreshed;
            m_rhoCdma2kViewContainer.ViewIqError.MagErrorResultControl.TraceRefreshed += modAccuracyGraph_TraceRefreshed;
            m_rhoCdma2kViewContainer.ViewIqError.PhaseErrorResultControl.TraceRefreshed += modAccuracyGraph_TraceRefreshed;
            m_rhoCdma2kViewContainer.ViewIqError.EvmResultControl.TraceRefreshed += modAccuracyGraph_TraceRefreshed;
        }

        /// <summary>
        /// Passes the one-based marker number to each graph unchanged, cast to uint.
        /// </summary>
        private void SetSelectedMarker(List<DisplayBase> graphArray, int selectedMarker)
        {
            int numOfGraph = graphArray.Count;
            for (int j = 0; j < numOfGraph; j++)
            {
                graphArray[j].SelectedMarker = (uint)selectedMarker;
            }
        }

        /// <summary>
        /// markerIndex here is zero-based, matching the data arrays.
        /// </summary>
        private void SetAbsX(List<DisplayBase> graphArray, double absX, int markerIndex)
        {
            int numOfGraph = graphArray.Count;
            for (int j = 0; j < numOfGraph; j++)
            {
                graphArray[j].Markers[markerIndex].X = absX;
            }
        }

        private void SetY(List<DisplayBase> graphArray, double y, int markerIndex)
        {
            int numOfGraph = graphArray.Count;
            for (int j = 0; j < numOfGraph; j++)
            {
                graphArray[j].Markers[markerIndex].Y = y;
            }
        }

        /// <summary>
        /// Makes each graph's marker recompute itself. Used for delta markers whose Y cannot be
        /// taken from a trace because a Y is NaN.
        /// </summary>
        private void UpdateGraph(List<DisplayBase> graphArray, int markerIndex)
        {
            int numOfGraph = graphArray.Count;
            for (int j = 0; j < numOfGraph; j++)
            {
                graphArray[j].Markers[markerIndex].Update();
            }
        }

        /// <summary>
        /// Changes only the graph markers' display mode, not the data parameters.
        /// </summary>
        private void SetMarkerType(List<DisplayBase> graphArray, MarkerMode markerType, int markerIndex)
        {
            int numOfGraph = graphArray.Count;
            for (int j = 0; j < numOfGraph; j++)
            {
                graphArray[j].Markers[markerIndex].Mode = markerType;
                MarkerTrace trace= GetTraceSelected();
            }
        }

        /// <summary>
        /// Overload used when turning a marker off on the graphs of its previous trace.
        /// </summary>
        private void SetMarkerType(List<DisplayBase> graphArray, MarkerMode markerType, int markerIndex, MarkerTrace theTrace)
        {
            int numOfGraph = graphArray.Count;
            for (int j = 0; j < numOfGraph; j++)
            {
                graphArray[j].Markers[markerIndex].Mode = markerType;
            }
        }

        /// <summary>
        /// Chooses the graph trace a marker follows: trace 1 when the value equals the
        /// FreqErrorTrace number, otherwise trace 0. If the chosen trace has no valid points, the
        /// marker keeps its current trace.
        /// </summary>
        private void SetTraces(List<DisplayBase> graphArray, int index, int markerIndex)
        {
            int traceIndex = index != (int)MarkerTrace.FreqErrorTrace ? 0 : 1;
            int numOfGraph = graphArray.Count;
            for (int j = 0; j < numOfGraph; j++)
            {
                if( graphArray[j].Traces[traceIndex].NumValidPoints!=0)
                {
                    ((BasicMarker)graphArray[j].Markers[markerIndex]).TraceData = graphArray[j].Traces[traceIndex];
                }
            }
        }

        /// <summary>
        /// Sets one marker's reference number on each graph, overriding the default chain set by
        /// the other SetRefNumber.
        /// </summary>
        private void SetRefNumber(List<DisplayBase> graphArray, int refNumber, int markerIndex)
        {
            int numOfGraph = graphArray.Count;
            for (int j = 0; j < numOfGraph; j++)
            {
                graphArray[j].Markers[markerIndex].RefNumber = refNumber;
            }
        }

        /// <summary>
        /// Copies the selected marker's graph X back into the absolute X parameter. For RC1 mobile
        /// the graph X is twice the stored value, so it is halved: graph X 30 stores 15. With
        /// several graphs in the list, each writes the same parameter and the last graph wins.
        /// </summary>
        private void SetSelectMarkerX(List<DisplayBase> graphArray)
        {
            int numOfGraph = graphArray.Count;
            bool isMobile = IsMobile();
            for (int j = 0; j < numOfGraph; j++)
            {
                if ((RadioConfig)m_rc1Rc2.Value == RadioConfig.RC1 && (RadioDevice)m_radioDevice.Value == RadioDevice.Mobile)
                {
                    m_markerAbsXArray[m_selectedMarker.Value - 1].Value = graphArray[j].Markers[m_selectedMarker.Value - 1].X / 2;
                }
                else
                {
                    m_markerAbsXArray[m_selectedMarker.Value - 1].Value = graphArray[j].Markers[m_selectedMarker.Value - 1].X;
                }
            }
        }

        /// <summary>
        /// Takes a one-based marker number and an array, unlike the other graph setters here, which
        /// take a zero-based index and a List.
        /// </summary>
        private void SetXIndex(DisplayBase[] graphArray, int xIndex, int markerIndex)
        {
            for (int j = 0; j < graphArray.Length; j++)
            {
                graphArray[j].Markers[markerIndex - 1].XIndex = xIndex;
            }
        }

        private bool IsBase()
        {
            bool isBase;
            if ((RadioDevice)m_radioDevice.Value == RadioDevice.Base)
            {
                isBase = true;
            }
            else
            {
                isBase = false;
            }
            return isBase;
        }

        /// <summary>
        /// IsBase and IsMobile are each a plain equality test on the radio device. They are
        /// complements only if the device has no other values.
        /// </summary>
        private bool IsMobile()
        {
            bool isMobile = false;
            if ((RadioDevice)m_radioDevice.Value == RadioDevice.Mobile)
            {
                isMobile = true;
            }
            return isMobile;
        }

        /// <summary>
        /// Matches by the graph's Name string. A marker is drawn on a graph only when that name
        /// pairs with the marker's trace, and any unpaired trace gives false.
        /// </summary>
        private bool IsGraphForTrace(DisplayBase graph, MarkerTrace trace)
        {
            bool ret = false;
            if (graph.Name == NameStrings.GraphIqMeasuredPolar && trace == MarkerTrace.IqTrace)
                ret = true;
            if (graph.Name == NameStrings.GraphCompostieEvm && trace == MarkerTrace.EvmTrace)
                ret = true;
            if (graph.Name == NameStrings.GraphCompositeMagError && trace == MarkerTrace.MagErrorTrace)
                ret = true;
            if (graph.Name == NameStrings.GraphCompositePhaseError && trace == MarkerTrace.PhaseErrorTrace)
                ret = true;
            if (graph.Name == NameStrings.GraphCodeDomainPower && trace == MarkerTrace.CDPowerTrace)
                ret = true;
            if (graph.Name == NameStrings.GraphSlotEvm && trace == MarkerTrace.EvmVsSlotTrace)
                ret = true;
            if (graph.Name == NameStrings.GraphSlotPeakCde && trace == MarkerTrace.PeakCDEvsSlotTrace)
                ret = true;
            if (graph.Name == NameStrings.GraphSlotFreqError && trace == MarkerTrace.FreqErrorTrace)
                ret = true;

            return ret;
        }

        /// <summary>
        /// Only four lists exist, so code-domain power and the per-slot traces fall to the default
        /// EVM list. IsGraphForTrace then keeps such markers off the EVM graph, because its name
        /// does not match their trace.
        /// </summary>
        private List<DisplayBase> GetGraphByTrace(MarkerTrace trace)
        {
            List<DisplayBase> xList;
            if (IsBase())
            {
                switch (trace)
                {
                    case MarkerTrace.EvmTrace:
                        xList = m_graphEvm;
                        break;
                    case MarkerTrace.MagErrorTrace:
                        xList = m_graphMagError;
                        break;
                    case MarkerTrace.PhaseErrorTrace:
                        xList = m_graphPhaseError;
                        break;
                    case MarkerTrace.IqTrace:
                        xList = m_graphIqPolar;
                        break;
                    default:
                        xList = m_graphEvm;
                        break;
                }
            }
            else
            {
                switch (trace)
                {
                    case MarkerTrace.EvmTrace:
                        xList = m_graphEvm;
                        break;
                    case MarkerTrace.MagErrorTrace:
                        xList = m_graphMagError;
                        break;
                    case MarkerTrace.PhaseErrorTrace:
                        xList = m_graphPhaseError;
                        break;
                    case MarkerTrace.IqTrace:
                        xList = m_graphIqPolar;
                        break;
                    default:
                        xList = m_graphEvm;
                        break;
                }
            }
            return xList;
        }

        /// <summary>
        /// Reads the enum trace of the selected marker, shifting the one-based selection to a
        /// zero-based index.
        /// </summary>
        private MarkerTrace GetTraceSelected()
        {
            MarkerTrace trace = (MarkerTrace)m_markerTraceArray[m_selectedMarker.Value - 1].Value;
            return trace;
        }

        private MarkerTrace GetTraceByIndex(int index)
        {
            MarkerTrace trace = (MarkerTrace)m_markerTraceArray[index].Value;
            return trace;
        }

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
        /// The graph list follows the selected marker's trace, not any particular view.
        /// </summary>
        private List<DisplayBase> GetGraphSelected()
        {
            MarkerTrace trace = GetTraceSelected();
            List<DisplayBase> graphArray = GetGraphByTrace(trace);
            return graphArray;
        }

        /// <summary>
        /// Takes a zero-based index, unlike the one-based markerIndex of JumpMarkerToPeak.
        /// </summary>
        private List<DisplayBase> GetGraphByIndex(int index)
        {
            MarkerTrace trace = (MarkerTrace)m_markerTraceArray[index].Value;
            List<DisplayBase> graphArray = GetGraphByTrace(trace);
            return graphArray;
        }

        /// <summary>
        /// Returns every soft key in the collection to the Normal state.
        /// </summary>
        private void ResetNButtonCollection(OneOfNButtonCollection buttonCollection)
        {
            foreach (SoftKey softKey in buttonCollection)
            {
                softKey.KeyState = SoftKeyStates.Normal;
            }
        }

        /// <summary>
        /// Maps a trace to its entry in the measurement result list used for peak search. Unknown
        /// traces use entry 2, the same as EVM. Example: MagErrorTrace reads m_traceArray[3].
        /// </summary>
        private int MarkerTraceToIndex(MarkerTrace markerTrace)
        {
            switch (markerTrace)
            {
                case MarkerTrace.EvmTrace:
                    return 2;
                case MarkerTrace.MagErrorTrace:
                    return 3;
                case MarkerTrace.PhaseErrorTrace:
                    return 4;
                case MarkerTrace.IqTrace:
                    return 5;
                case MarkerTrace.CDPowerTrace:
                    return 8;
                case MarkerTrace.EvmVsSlotTrace:
                    return 9;
                case MarkerTrace.PeakCDEvsSlotTrace:
                    return 10;
                case MarkerTrace.FreqErrorTrace:
                    return 11;
                default:
                    return 2;
            }
        }

        /// <summary>
        /// markerIndex is one-based. The work is posted to the view container and does nothing for
        /// a marker whose type is Off, which is why the OnMarker handlers switch an Off marker to
        /// Normal first. The result goes only to the X index parameter; drawing is left to
        /// UpdateMarkers.
        /// </summary>
        private void JumpMarkerToPeak(int markerIndex, Agilent.SA.Measurements.MarkerPeakSearchType type)
        {
            ControlsHelper.SafeBeginInvoke(m_rhoCdma2kViewContainer,
              delegate
              {
                  if ((MarkerType)m_markerTypeArray[markerIndex - 1].Value != MarkerType.Off)
                  {
                      // The trace, startIndex and the search kind all come from markerIndex.
                      List<DisplayBase> graphArray = GetGraphByIndex(markerIndex - 1);
                      MarkerTrace trace = GetTraceByIndex(markerIndex - 1);
                      int startIndex;
                      bool isMobile = IsMobile();
                      bool isMobileCodePower = (MarkerTrace)m_markerTraceArray[markerIndex - 1].Value == MarkerTrace.CDPowerTrace & isMobile;
                      // For mobile code-domain power the stored X is half the trace index, so it
                      // is doubled: X 7.5 starts the search at index 15.
                      if (isMobileCodePower)
                      {
                          startIndex = (int)(m_markerAbsXArray[markerIndex - 1].Value * 2);
                      }
                      else
                      {
                          // The cast truncates, so X 4.9 starts the search at index 4.
                          startIndex = (int)m_markerAbsXArray[markerIndex - 1].Value;
                      }

                      int peakIndex;
                      int traceIndex = MarkerTraceToIndex(trace);
                      // The float result is converted into the reused double buffer, sized to the
                      // result's length, before searching.
                      Cdma2kCommonUtil.AllocateArray(ref m_peakSearchTrace, m_traceArray[traceIndex].Value.Length);
                      Cdma2kCommonUtil.CopyToArrayNoAllocate(m_traceArray[traceIndex].Value, m_peakSearchTrace);

                      MarkerTrace markerTrace = (MarkerTrace)m_markerTraceArray[markerIndex - 1].Value;
                      // The error traces pass false as the extra FindPeakIndex argument; the other
                      // non-IQ traces use its default.
                      if (markerTrace == MarkerTrace.MagErrorTrace || markerTrace == MarkerTrace.PhaseErrorTrace || markerTrace == MarkerTrace.FreqErrorTrace)
                      {
                          peakIndex = MarkerPeakSearch.FindPeakIndex(m_peakSearchTrace, type, startIndex, false);
                      }
                      else if (markerTrace == MarkerTrace.IqTrace)
                      {
                          // The IQ trace gets no peak search; its index is set to 0.
                          peakIndex = 0;
                      }
                      else
                      {
                          peakIndex = MarkerPeakSearch.FindPeakIndex(m_peakSearchTrace, type, startIndex);
                      }
                      m_markerXIndexArray[markerIndex - 1].Value = peakIndex;
                  }
              });
        }

        /// <summary>
        /// Shows the marker soft panel, whose integer arrays are resource identifiers passed to the
        /// panel. It then points the active function at the selected marker and turns that marker
        /// on only when every marker type is Off.
        /// </summary>
        public void MarkerHKeyPressed()
        {
            // Loading Marker panels
            m_rhoCdma2kViewContainer.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MarkerPanelInfo),
               new object[] { 
                            new int[] { 26354, 26354, 26354, 26354, 26401, 26402 },
                            // RefTo
                            new int[] { 26398 },
                            // trace
                            new int[] { 26355, 26355, 26355, 26355, 26355, 26355, 26355,
                                        26355, 26355, 26355, 26355, 26355, 26355 
                            },
                            // Chip/Slot
                            new int[] { 26399, 26399, 26399, 26399, 26399, 26399, 26399,
                                        26399, 26399, 26399, 26399, 26399, 26399 
                            },
                            typeof(MarkerTracePanelInfo), true,
                            26400
                        }));
                    


            // Make the Marker panel active.
            UpdateActiveFunction();

            // If no marker is on, then turn on the current marker.
            foreach (IEnumParameter type in m_markerTypeArray)
            {
                // Returns at the first marker whose type is not Off, leaving all states unchanged.
                if ((MarkerType)type.Value != MarkerType.Off)
                {
                    return;
                }
            }

            // Turning the state on raises MarkerStateArray_ValueChanged, which re-syncs the active
            // function.
            m_markerStateArray[m_selectedMarker.Value - 1].Value = true;
        }

        /// <summary>
        /// Opens the peak search panel with the button handlers listed below. It then runs a
        /// maximum search on the selected marker, which also turns that marker Normal if it was
        /// Off.
        /// </summary>
        public void PeakSearchHKeyPressed()
        {
            int peakSearchTitle = 26403;
            int maxSearch = 26404;
            int minSearch = 26405;
            int pkToPkSearch = 26406;
            int moreOptions = 26407;
            int back = 0;
            int markerOff = 26408;
            int allMarkersOff = 26409;
            m_rhoCdma2kViewContainer.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(PeakSearchPanelInfo), new object[] {
                        peakSearchTitle,
                        maxSearch,
                        minSearch,
                        pkToPkSearch,
                        moreOptions,
                        back,
                        
                        markerOff,
                        allMarkersOff,
                             
                        new EventHandler(OnNextLower_Button),
                        new EventHandler(OnNextRight_Button),
                        new EventHandler(OnNextLeft_Button),
                        new EventHandler(OnMarkerDelta_Button),
                        null,
                        new EventHandler(OnPkToPkSearch_Button),
                        new EventHandler(OnMinSearch_Button),
                        true
                    }));

            
            // Jump to the peak.
            OnMarkerMax(m_selectedMarker.Value);
        }

        /// <summary>
        /// Shows a blank panel titled with the Marker To resource.
        /// </summary>
        internal void MarkerToKey()
        {
            m_rhoCdma2kViewContainer.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo),
                new Object[]{SoftpanelResources.MarkerTo,
                                     -1
                         }));
        }

        /// <summary>
        /// Shows a blank panel titled with the Marker Function resource.
        /// </summary>
        internal void MarkerFunctionKey()
        {
            m_rhoCdma2kViewContainer.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo),
                new Object[]{SoftpanelResources.MarkerFunction,
                                                -1} ));
        }

        /// <summary>
        /// These search buttons act on the selected marker and then redraw. Unlike the OnMarker
        /// methods, they do not switch an Off marker on, so JumpMarkerToPeak skips such a marker.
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

        /// <summary>
        /// Only writes the parameter; MarkerType_ValueChanged then applies Delta mode to the
        /// graphs.
        /// </summary>
        private void OnMarkerDelta_Button(object sender, EventArgs e)
        {
            m_markerTypeArray[m_selectedMarker.Value - 1].Value = MarkerType.Delta;
        }

        /// <summary>
        /// Uses the same two-marker routine as the measurement's peak-to-peak event.
        /// </summary>
        private void OnPkToPkSearch_Button(object sender, EventArgs e)
        {
            OnMarkerPkToPk(m_selectedMarker.Value);
        }

        private void OnMinSearch_Button(object sender, EventArgs e)
        {
            JumpMarkerToPeak(m_selectedMarker.Value, MarkerPeakSearchType.MinimumPeak);
            UpdateMarkers();
        }
        #endregion

        #region private data change event handler

        //To update selectedMarker when curor move on the graph and remember the last movement
        private void MagErrorGraph_SelectMarkerNumChanged(object sender, EventArgs e)
        {
            // Each graph handler copies the first graph's selection back into the parameter. That
            // fires SelectedMarker_ValueChanged, which pushes the number to the graphs of the
            // marker's trace.
            m_selectedMarker.Value = (int)m_graphMagError[0].SelectedMarker;
        }
        private void PhaseErrorGraph_SelectMarkerNumChanged(object sender, EventArgs e)
        {
            m_selectedMarker.Value = (int)m_graphPhaseError[0].SelectedMarker;
        }
        private void EvmGraph_SelectMarkerNumChanged(object sender, EventArgs e)
        {
            m_selectedMarker.Value = (int)m_graphEvm[0].SelectedMarker;
        }
        private void IqPolarGraph_SelectMarkerNumChanged(object sender, EventArgs e)
        {
            m_selectedMarker.Value = (int)m_graphIqPolar[0].SelectedMarker;
        }

        /// <summary>
        /// Raised by an error graph when its selected marker moves; writes the new position back to
        /// the absolute X parameter.
        /// </summary>
        private void SelectMarkerXChanged(object sender, EventArgs e)
        {
            List<DisplayBase> graphArray = GetGraphSelected();
            SetSelectMarkerX(graphArray);
        }
        #endregion 

        #region util methods
        /// <summary>
        /// Does nothing when there is no active function. IQ markers are edited by chip, and
        /// markers on every other trace by X position.
        /// </summary>
        private void UpdateActiveFunction()
        {
            if (m_rhoCdma2kViewContainer.ActiveFunction != null)
            {
                MarkerTrace trace = GetTraceSelected();
                if (trace != MarkerTrace.IqTrace)
                {
                    m_rhoCdma2kViewContainer.ActiveFunction.SelectedObject = m_markerXArray[m_selectedMarker.Value - 1];
                }
                else
                {
                    m_rhoCdma2kViewContainer.ActiveFunction.SelectedObject = m_markerInChip[m_selectedMarker.Value - 1];
                }
            }
        }

        /// <summary>
        /// Appends a unit chosen by trace; markerType is not used. Example: 12 on EvmTrace gives
        /// "12 chip", 3 on FreqErrorTrace gives "3 slot", and CDPowerTrace gets no unit.
        /// </summary>
        private string GetXValueString(MarkerTrace trace, MarkerType markerType, double xIndex)
        {
            String xReadout;
            switch (trace)
            {
                
                case MarkerTrace.EvmVsSlotTrace:
                case MarkerTrace.PeakCDEvsSlotTrace:
                case MarkerTrace.FreqErrorTrace:
                    xReadout = xIndex.ToString()+" slot";
                    break;
                case MarkerTrace.EvmTrace:
                case MarkerTrace.MagErrorTrace:
                case MarkerTrace.PhaseErrorTrace:
                case MarkerTrace.IqTrace:
                    xReadout = xIndex.ToString()+" chip";
                    break;
                default:
                    xReadout = xIndex.ToString();
                    break;
            }
            return xReadout;
        }

        /// <summary>
        /// For code-domain power, a delta marker reads in dB and a normal one reads in dBm only on
        /// the forward link. The callers in this class pass RevLink, so they always get dB there.
        /// IQ and unknown traces get an empty unit.
        /// </summary>
        private string GetYUnitString(MarkerTrace trace, MarkerType markerType, MeasResultsType measType)
        {
            String yReadout;
            switch (trace)
            {

                case MarkerTrace.CDPowerTrace:
                    if (markerType == MarkerType.Delta)
                    {
                        yReadout = "dB";
                    }
                    else if (measType == MeasResultsType.FwdLink)
                    {
                        yReadout = "dBm";
                    }
                    else
                    {
                        yReadout = "dB";
                    }
                    break;
                case MarkerTrace.EvmTrace:
                case MarkerTrace.MagErrorTrace:
                case MarkerTrace.EvmVsSlotTrace:
                    yReadout = "%";
                    break;
                case MarkerTrace.PhaseErrorTrace:
                    yReadout = "°";
                    break;
                case MarkerTrace.PeakCDEvsSlotTrace:
                    yReadout = "dB";
                    break;
                case MarkerTrace.FreqErrorTrace:
                    yReadout = "Hz";
                    break;
                case MarkerTrace.IqTrace:
                    yReadout= "";
                    break;
                default:
                    yReadout = "";
                    break;
            }
            return yReadout;
        }

        /// <summary>
        /// Short form: places every matching marker and writes the selected marker's readout.
        /// </summary>
        private void UpdateTraceOnGraph(List<DisplayBase> graphArray, MarkerTrace trace)
        {
            UpdateTraceOnGraph(graphArray, trace, true, 0);
        }

        /// <summary>
        /// For each graph, under the data-object lock, places every marker that is on and whose
        /// trace belongs to that graph. It then writes the readout for one marker: the selected
        /// one, or the one-based specificIndex when isSelectedOnly is false. Placement branches on
        /// the trace argument, not on each marker's own trace, but IsGraphForTrace limits which
        /// markers get placed.
        /// </summary>
        private void UpdateTraceOnGraph(List<DisplayBase> graphArray, MarkerTrace trace, bool isSelectedOnly, int specificIndex)
        {
            // Scale factor fixed at 1, applied to every X placement below.
            int xUnit = 1;
            bool isMobile = IsMobile();
            for (int j = 0; j < graphArray.Count; j++)
            {
                // Held while reading the data parameters and writing the graph markers and
                // readouts; Invalidate runs after the lock is released.
                lock (Keysight.SA.Data.DataObject.SyncRoot)
                {
                    // Switches the graph to externally formatted readout text, which this method
                    // fills in below.
                    graphArray[j].IsCustomerMarker = true;
                    graphArray[j].MarkerReadOut.FirstLineText.UseExternalFormat = true;
                    graphArray[j].MarkerReadOut.SecondLineText.UseExternalFormat = true;
                    // Adjust markers.
                    for (int k = 0; k < MARKER_NUM; k++)
                    {
                        MarkerTrace markerTrace = (MarkerTrace)m_markerTraceArray[k].Value;
                        {
                            // Update Marker for each Graph.
                            if (m_markerStateArray[k].Value)
                            {
                                if (IsGraphForTrace(graphArray[j], markerTrace))
                                {
                                    if (trace != MarkerTrace.IqTrace)
                                    {
                                         // With continuous peak search, a fresh peak search is
                                         // queued for this one-based marker number on every
                                         // redraw.
                                         if (m_continuousPeakSearch[k].Value)
                                        {
                                            JumpMarkerToPeak(k + 1, MarkerPeakSearchType.Peak);
                                        }
                                         // Mobile code-domain power and RC1 mobile store X at half
                                         // the graph scale, so it is doubled: stored 10 is drawn
                                         // at 20.
                                         if (trace == MarkerTrace.CDPowerTrace & isMobile)
                                         {
                                             graphArray[j].Markers[k].X = (m_markerAbsXArray[k].Value* xUnit * 2);
                                         }
                                         else if ((RadioConfig)m_rc1Rc2.Value == RadioConfig.RC1 && (RadioDevice)m_radioDevice.Value == RadioDevice.Mobile)
                                         {
                                             graphArray[j].Markers[k].X = (m_markerAbsXArray[k].Value * xUnit * 2);
                                         }
                                         else 
                                         {
                                             graphArray[j].Markers[k].X = (m_markerAbsXArray[k].Value * xUnit);
                                         }

                                        // Normal markers take their stored Y; delta markers
                                        // recompute it.
                                        if (!m_markerTypeArray[k].Value.Equals(MarkerType.Delta))
                                        {
                                            graphArray[j].Markers[k].Y = m_markerYArray[k].Value;
                                        }
                                        else
                                        {
                                            int markerIndexToTraceFrom = m_relativeToArray[k].Value - 1;
                                            // If this marker or its reference marker has no Y, the
                                            // graph marker updates itself instead of using a trace
                                            // value.
                                            if (double.IsNaN(m_markerYArray[k].Value) || double.IsNaN(m_markerYArray[markerIndexToTraceFrom].Value))
                                            {
                                                graphArray[j].Markers[k].Update();
                                            }
                                            else
                                            {
                                                // Reads the point at the rounded X index from the
                                                // result trace picked by the fake trace value minus
                                                // 1. For example, fake trace 3 and X index 41.6 read
                                                // m_traceArray[2].Value[42].
                                                graphArray[j].Markers[k].Y = m_traceArray[m_fakeMarkerTraceArray[k].Value - 1].Value[(int)Math.Round(m_markerXIndexArray[k].Value)];
                                            }
                                        }
                                    }
                                    else
                                    {
                                        int chip;
                                        if ((RadioConfig)m_rc1Rc2.Value == RadioConfig.RC1 && (RadioDevice)m_radioDevice.Value == RadioDevice.Mobile)
                                        {
                                            // RC1 mobile doubles the chip, so chip 5 becomes raw
                                            // point 10 before the offset is added.
                                            chip = (int)(m_markerInChip[k].Value * 2);
                                        }
                                        else
                                        {
                                            chip = (int)m_markerInChip[k].Value;
                                        }

                                        int bufSize = graphArray[j].Traces[0].RawData != null ? graphArray[j].Traces[0].RawData.Length : 0;
                                        // Nothing moves when raw data is missing or is not longer
                                        // than chip + offset. A negative chip is clamped to 0 only
                                        // after this check.
                                        if(graphArray[j].Traces[0].RawData!=null && bufSize != 0 && bufSize > chip + m_chipOffset.Value)
                                        {
                                            if (chip < 0)
                                            {
                                                chip = 0;
                                            }
                                            graphArray[j].Markers[k].Y = graphArray[j].Traces[0].RawData[chip + m_chipOffset.Value].Y;
                                            graphArray[j].Markers[k].X = graphArray[j].Traces[0].RawData[chip + m_chipOffset.Value].X;
                                        }
                                       
                                    }
                                }
                            }
                        }
                    }
                    // Update Marker ReadOut according to marker type/trace.
                    int index = isSelectedOnly ? m_selectedMarker.Value : specificIndex;
                    // index is one-based here, hence the -1 on every array read.
                    MarkerType markerTyp = (MarkerType)m_markerTypeArray[index - 1].Value;
                    double markerXVal;
                    // The readout X is doubled only for mobile code-domain power; both other
                    // branches use the stored value as is.
                    if ((MarkerTrace)m_markerTraceArray[index - 1].Value == MarkerTrace.CDPowerTrace & isMobile)
                    {
                        markerXVal = (m_markerXArray[index - 1].Value * xUnit * 2);
                    }
                    else if ((RadioConfig)m_rc1Rc2.Value == RadioConfig.RC1 && (RadioDevice)m_radioDevice.Value == RadioDevice.Mobile)
                    {
                        markerXVal = (m_markerXArray[index - 1].Value * xUnit );
                    }
                    else
                    {
                        markerXVal = (m_markerXArray[index - 1].Value * xUnit);
                    }
                    // Readout text is written only when this marker is on; otherwise the previous
                    // text stays.
                    if (m_markerStateArray[index - 1].Value)
                    {
                        if (trace == MarkerTrace.IqTrace)
                        {
                            // As in the placement code, missing raw data counts as length 0.
                            int bufSize = graphArray[j].Traces[0].RawData != null ? graphArray[j].Traces[0].RawData.Length : 0;
                            
                            graphArray[j].MarkerReadOut.ThirdLineText.UseExternalFormat = true;
                            double chip =m_markerInChip[index-1].Value;
                            graphArray[j].MarkerReadOut.FirstLineText.FormatedString = "Mkr" + index.ToString() + " " +GetXValueString(trace, markerTyp, chip);

                            if (chip >= 0 && chip < bufSize)
                            {
                                double iVal = m_markerXArray[index - 1].Value;
                                double qVal = m_markerYArray[index - 1].Value;
                                graphArray[j].MarkerReadOut.SecondLineText.FormatedString = "X: " + iVal.ToString("F4");
                                graphArray[j].MarkerReadOut.ThirdLineText.FormatedString = "Y: " + qVal.ToString("F4");
                            }
                            else
                            {
                                graphArray[j].MarkerReadOut.SecondLineText.FormatedString = "X: ---";
                                graphArray[j].MarkerReadOut.ThirdLineText.FormatedString = "Y: ---";
                            }
                        }
                        else
                        {
                            // Any type other than Normal gets the delta prefix, for example "ΔMkr2
                            // 5 chip".
                            string marker = markerTyp == MarkerType.Normal ? "Mkr" : "ΔMkr";
                            graphArray[j].MarkerReadOut.FirstLineText.FormatedString = marker + index.ToString() + " " + GetXValueString(trace, markerTyp, markerXVal);
                            graphArray[j].MarkerReadOut.SecondLineText.FormatedString = (m_markerYArray[index - 1].FormattedValue) + GetYUnitString(trace, (MarkerType)m_markerTypeArray[index - 1].Value, MeasResultsType.RevLink);
                        }
                    }
                } // End of lock.
                // Requests a repaint of the graph after the lock is released.
                graphArray[j].Invalidate(false);
            }
        }

        /// <summary>
        /// Redraws once for each marker that is on, each time writing that marker's own readout.
        /// When several markers that are on share a graph, the readout left there is from the
        /// highest-numbered one.
        /// </summary>
        private void UpdateTraceOnAllGraphs()
        {
            for (int i = 0; i < MARKER_NUM; i++)
            {
                bool isMarkerOn = GetMarkerStateByIndex(i);
                if (isMarkerOn == true)
                {
                    MarkerTrace trace = GetTraceByIndex(i);
                    List<DisplayBase> graphArray = GetGraphByIndex(i);
                    UpdateTraceOnGraph(graphArray, trace, false, i + 1);
                }
            }
        }

        /// <summary>
        /// Update all four graphs.
        /// </summary>
        private void UpdateMarkers()
        {
            // IQ positions are refreshed first so the readouts below use current I/Q values. The
            // final call writes the selected marker's readout over whatever the per-marker pass
            // left on its graphs.
            UpdatePolarXYAll();
            UpdateTraceOnAllGraphs();
            MarkerTrace trace = GetTraceSelected();
            List<DisplayBase> graphArray = GetGraphSelected();
            UpdateTraceOnGraph(graphArray, trace);
        }

        /// <summary>
        /// The redraw is posted to the view container rather than run here, and is skipped while
        /// the any-marker flag is false.
        /// </summary>
        private void ModAccuracyGraph_TraceRefreshed(object sender, EventArgs e)
        {
            if (m_isAnyMarkerOn.Value)
            {
              ControlsHelper.SafeBeginInvoke(m_rhoCdma2kViewContainer, delegate { UpdateMarkers(); });
            }
        }

        /// <summary>
        /// Every change handler calls this after updating the graphs; it only refreshes the active
        /// function.
        /// </summary>
        private void SyncPanelsToDataObjects()
        {
            UpdateActiveFunction();
        }

        #endregion

        #region value change event handler
        /// <summary>
        /// Pushes the new selection to the graphs of the selected marker's trace and retargets the
        /// active function.
        /// </summary>
        private void SelectedMarker_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(m_rhoCdma2kViewContainer,
              delegate
              {
                  List<DisplayBase> graphArray = GetGraphSelected();
                  SetSelectedMarker(graphArray, m_selectedMarker.Value);
                  MarkerTrace trace = GetTraceSelected();
                 
                  SyncPanelsToDataObjects();
              });
        }

        /// <summary>
        /// Array (12) of doubles for marker absolute position.
        /// </summary>
        private void MarkerAbsXArray_ValueChanged(object sender, EventArgs e)
        {
            // The sender's Key is parsed as the zero-based marker index. X and Y are applied to
            // the graphs chosen from the selected marker's trace.
            ControlsHelper.SafeBeginInvoke(m_rhoCdma2kViewContainer,
              delegate
              {
                  IDoubleParameter xArray = (IDoubleParameter)sender;
                  int markerIndex = int.Parse(xArray.Key);

                  List<DisplayBase> graphArray = GetGraphSelected();

                  SetAbsX(graphArray, xArray.Value, markerIndex);
                  if (!m_markerTypeArray[markerIndex].Value.Equals(MarkerType.Delta))
                  {
                      SetY(graphArray, m_markerYArray[markerIndex].Value, markerIndex);
                  }
                  else
                  {
                      int markerIndexToTraceFrom = m_relativeToArray[markerIndex].Value - 1;

                      // Same delta rule as UpdateTraceOnGraph: a NaN Y on either marker defers to
                      // the graph's own Update, and otherwise Y is read from the result trace at
                      // the rounded X index.
                      if (double.IsNaN(m_markerYArray[markerIndex].Value) || double.IsNaN(m_markerYArray[markerIndexToTraceFrom].Value))
                      {
                          UpdateGraph(graphArray, markerIndex);
                      }
                      else
                      {
                          double newY=m_traceArray[m_fakeMarkerTraceArray[markerIndex].Value - 1].Value[(int)Math.Round(m_markerXIndexArray[markerIndex].Value)];
                          SetY(graphArray, newY, markerIndex);
                      }                          
                  }
              });
        }

        private void MarkerStateArray_ValueChanged(object sender, EventArgs e)
        {
            // A state change only retargets the active function; marker drawing follows on the
            // next UpdateMarkers.
            ControlsHelper.SafeBeginInvoke(m_rhoCdma2kViewContainer,
              delegate
              {
                
                  SyncPanelsToDataObjects();
              });
            
            
        }

        /// <summary>
        /// Array (12) of MarkerType enums.
        /// </summary>
        private void MarkerType_ValueChanged(object sender, EventArgs e)
        {
            // The Key gives the zero-based index, and the mode goes to the graphs of this marker's
            // own trace.
            ControlsHelper.SafeBeginInvoke(m_rhoCdma2kViewContainer,
              delegate
              {
                  IEnumParameter typeArray = (IEnumParameter)sender;
                  int index = int.Parse(typeArray.Key);

                  List<DisplayBase> graphArray = GetGraphByIndex(index);
                  MarkerTrace trace = GetTraceByIndex(index);

                  if ((MarkerType)typeArray.Value == MarkerType.Normal)
                  {
                      SetMarkerType(graphArray, MarkerMode.Normal, index);
                  }
                  else if ((MarkerType)typeArray.Value == MarkerType.Delta)
                  {
                      // Note: Delta is not supported for IQ Trace.
                      if (trace != MarkerTrace.IqTrace)
                      {
                          // Delta on the IQ trace leaves the graph mode as it was.
                          SetMarkerType(graphArray, MarkerMode.Delta, index);
                      }
                  }
                  else if ((MarkerType)typeArray.Value == MarkerType.Off)
                  {
                      SetMarkerType(graphArray, MarkerMode.Off, index);
                  }
                  else
                  {
                      // Any type value other than Normal, Delta or Off throws.
                      throw new Exception("CDP MarkerHandler: Unsupported Marker Type is specified");
                  }

                  if (trace == MarkerTrace.IqTrace)
                  {
                      // The check uses the selected marker's state, while the chip object and the
                      // polar update use this marker's index.
                      if (GetMarkerStateSelected())
                      {
                          m_rhoCdma2kViewContainer.ActiveFunction.SelectedObject = m_markerInChip[index];
                          UpdatePolarXY(index);
                      }
                  }

                  SyncPanelsToDataObjects();
              });
        }

        /// <summary>
        /// Unknown types map to Off rather than throwing, unlike MarkerType_ValueChanged.
        /// </summary>
        private MarkerMode GetMarkerMode(MarkerType markerType)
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
            return MarkerMode.Off;
        }

        /// <summary>
        /// Returns a one-based marker number, or -1 when no marker on that trace is on. For
        /// example, with markers 2 and 5 on EVM and only 5 on, EvmTrace gives 5.
        /// </summary>
        private int GetFirstActiveMarkerIndexByTrace(MarkerTrace trace)
        {
            for (int i = 0; i < MARKER_NUM; i++)
            {
                if ((MarkerTrace)m_markerTraceArray[i].Value == trace)
                {
                    if (m_markerStateArray[i].Value)
                    {
                        return i + 1;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// After a marker leaves a trace, the graphs of that trace select the lowest-numbered
        /// marker still on there and rewrite its readout. If none is left, nothing changes.
        /// </summary>
        private void ResetSelectedMarker(MarkerTrace trace)
        {
            List<DisplayBase> graphArray = GetGraphByTrace(trace);
            int index = GetFirstActiveMarkerIndexByTrace(trace);
            if (index > 0)
            {
                for (int j = 0; j < graphArray.Count; j++)
                {
                    graphArray[j].SelectedMarker = (uint)index;
                    MarkerType markerType = (MarkerType)m_markerTypeArray[index - 1].Value;
                    double markerXVal;
                    bool isMobile = IsMobile();
                    // X is doubled for mobile code-domain power and for RC1 mobile, so stored 6
                    // reads 12.
                    if ((MarkerTrace)m_markerTraceArray[index - 1].Value == MarkerTrace.CDPowerTrace & isMobile)
                    {
                        markerXVal = (m_markerXArray[index - 1].Value * 2);
                    }
                    else if ((RadioConfig)m_rc1Rc2.Value == RadioConfig.RC1 && (RadioDevice)m_radioDevice.Value == RadioDevice.Mobile)
                    {
                        markerXVal = (m_markerXArray[index - 1].Value * 2);
                    }
                    else
                    {
                        markerXVal = (m_markerXArray[index - 1].Value);
                    }


                    int posIndex = (int)(markerXVal);
                    // Always uses the Mkr prefix, even for a delta marker.
                    graphArray[j].MarkerReadOut.FirstLineText.FormatedString = "Mkr" + index.ToString() + " " + GetXValueString(trace, markerType, markerXVal);
                    graphArray[j].MarkerReadOut.SecondLineText.FormatedString = (m_markerYArray[index - 1].FormattedValue) + GetYUnitString(trace, (MarkerType)m_markerTypeArray[index - 1].Value, MeasResultsType.RevLink);
                }
            }
        }

        /// <summary>
        /// Array (12) of TraceType enums.
        /// </summary>
        private void MarkerTrace_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(m_rhoCdma2kViewContainer,
              delegate
              {
                  // The index is the sender's zero-based position in the fake trace array.
                  int index = m_fakeMarkerTraceArray.FindIndex(sender);

                  IIntParameter intParam = (IIntParameter)sender;

                  // The previous value minus 1 is taken as the old MarkerTrace, so previous value
                  // 4 gives (MarkerTrace)3.
                  MarkerTrace oldTrace = (MarkerTrace)(intParam.PreviousValue-1);

                  List<DisplayBase> oldGraphArray = GetGraphByTrace(oldTrace);

                  // The marker is turned off on the old graphs first, and then those graphs pick
                  // another marker that is on.
                  SetMarkerType(oldGraphArray, MarkerMode.Off, index, oldTrace);

                  ResetSelectedMarker(oldTrace);

                  // The new graphs are looked up from the enum trace array, not from the changed
                  // integer.
                  List<DisplayBase> graphArray = GetGraphByIndex(index);

                  // Update Traces. Not refreshed until UpdateMarkers() is called.
                  SetTraces(graphArray, intParam.Value, index);

                  MarkerType markerType = (MarkerType)m_markerTypeArray[index].Value;
                  MarkerMode mode = GetMarkerMode(markerType);
                  // Set Marker types.
                  SetMarkerType(graphArray, mode, index);

                  SetSelectedMarker(graphArray, m_selectedMarker.Value); // Needed to update the ReadOuts.

                  // Updates ReadOuts.
                  MarkerTrace traceinput = GetTraceSelected();

                  if (traceinput == MarkerTrace.IqTrace)
                  {
                      if (GetMarkerStateSelected())
                      {
                          m_rhoCdma2kViewContainer.ActiveFunction.SelectedObject = m_markerInChip[index];
                          UpdatePolarXY(index);
                      }
                  }
                  else
                  {
                      // Non-IQ markers restart at X 0 on the new trace. UpdateXPos halves it in
                      // the mobile cases, which still gives 0.
                      UpdateXPos(index, 0.0);
                  }
                  SyncPanelsToDataObjects();
              });

        }

        private void MarkerRefTrace_ValueChanged(object sender, EventArgs e)
        {
            // The Key parses to the zero-based index, and the reference number goes to the graphs
            // of the selected marker's trace.
            ControlsHelper.SafeBeginInvoke(m_rhoCdma2kViewContainer,
              delegate
              {
                  IIntParameter refTrace = (IIntParameter)sender;
                  int markerIndex = int.Parse(refTrace.Key);

                  List<DisplayBase> graphArray = GetGraphSelected();
                  SetRefNumber(graphArray, refTrace.Value, markerIndex);
                  SyncPanelsToDataObjects();
              });
        }

        /// <summary>
        /// Stores a graph-scale X as absolute X, halving it for mobile code-domain power and RC1
        /// mobile, so 40 stores 20. This is the inverse of the doubling in UpdateTraceOnGraph.
        /// </summary>
        private void UpdateXPos(int markerIndex, double xPos)
        {
            bool isMobile = IsMobile();
            if ((MarkerTrace)m_markerTraceArray[markerIndex].Value == MarkerTrace.CDPowerTrace & isMobile)
            {
                m_markerAbsXArray[markerIndex].Value = xPos / 2;
            }
            else if ((RadioConfig)m_rc1Rc2.Value == RadioConfig.RC1 && (RadioDevice)m_radioDevice.Value == RadioDevice.Mobile)
            {
                m_markerAbsXArray[markerIndex].Value = xPos / 2;
            }
            else
            {
                m_markerAbsXArray[markerIndex].Value = xPos;
            }
        }

        /// <summary>
        /// Recomputes I/Q values for every marker on the IQ trace, whether it is on or off.
        /// </summary>
        private void UpdatePolarXYAll()
        {
            for (int i = 0; i < MARKER_NUM; i++)
            {
                MarkerTrace trace = (MarkerTrace)m_markerTraceArray[i].Value;
                if (trace == MarkerTrace.IqTrace)
                {
                    UpdatePolarXY(i);
                }
            }
        }

        /// <summary>
        /// markerNum is zero-based. Copies the IQ result, then reads the I/Q pair at the marker's
        /// chip plus offset into the X and Y parameters, or NaN when that point is outside the
        /// buffer. Needs the polar graph list to have an entry.
        /// </summary>
        private void UpdatePolarXY(int markerNum)
        {
            Cdma2kCommonUtil.AllocateArray(ref m_iqPolerTrace, m_traceArray[(int)MarkerTrace.IqTrace].Value.Length);
            Cdma2kCommonUtil.CopyToArrayNoAllocate(m_traceArray[(int)MarkerTrace.IqTrace].Value, m_iqPolerTrace);

            m_graphIqPolar[0].MarkerReadOut.Chip = m_markerInChip[markerNum].Value;
            double chip = m_markerInChip[markerNum].Value;
            if ((RadioConfig)m_rc1Rc2.Value == RadioConfig.RC1 && (RadioDevice)m_radioDevice.Value == RadioDevice.Mobile)
            {
                // IQ trace is processed in chip unit. (The trace returned from measurement is also in chip unit.)
                m_graphIqPolar[0].Markers[markerNum].XIndex = (int)(chip * 2);
                // RC1 mobile uses two points per chip. Chip 3 with offset 1 reads point 8, which
                // is buffer elements 16 and 17, and the point must be below Length / 2.
                if (chip >= 0 && (int)(2*(chip + m_chipOffset.Value)) < (m_iqPolerTrace.Length / 2))
                {
                    m_markerXArray[markerNum].Value = m_iqPolerTrace[2 * (int)(2*(chip + m_chipOffset.Value))];
                    m_markerYArray[markerNum].Value = m_iqPolerTrace[2 * (int)(2*(chip + m_chipOffset.Value)) + 1];
                }
                else
                {
                    m_markerXArray[markerNum].Value = double.NaN;
                    m_markerYArray[markerNum].Value = double.NaN;
                }

            }
            else
            {
                // IQ trace is processed in chip unit. (The trace returned from measurement is also in chip unit.)
                m_graphIqPolar[0].Markers[markerNum].XIndex = (int)chip;
                // The bound check includes the chip offset, so the point read exists.
                if (chip >= 0 && ((int)chip + m_chipOffset.Value) < (m_iqPolerTrace.Length / 2))
                {
                    // Example: chip 3 with offset 1 reads point 4, which is buffer elements 8 and
                    // 9.
                    m_markerXArray[markerNum].Value = m_iqPolerTrace[2 * ((int)chip + m_chipOffset.Value)];
                    m_markerYArray[markerNum].Value = m_iqPolerTrace[2 * ((int)chip + m_chipOffset.Value) + 1];
                }
                else
                {
                    m_markerXArray[markerNum].Value = double.NaN;
                    m_markerYArray[markerNum].Value = double.NaN;
                }
            }
        }

        private void MarkerInChip_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(m_rhoCdma2kViewContainer,
              delegate
              {
                  IDoubleParameter xchip = (IDoubleParameter)sender;

                  // Only markers on the IQ trace react to a chip change; the others keep their
                  // X-based position.
                  int markerIndex = m_markerInChip.FindIndex(sender);
                  MarkerTrace trace = (MarkerTrace)m_markerTraceArray[markerIndex].Value;

                  if (trace == MarkerTrace.IqTrace)
                  {
                      UpdatePolarXY(markerIndex);
                  }
              });
        }
        #endregion

        #region marker key methods
        /// <summary>
        /// Subscribed to the measurement's max event and also called by the Peak Search key. An Off
        /// marker is made Normal so JumpMarkerToPeak does not skip it.
        /// </summary>
        private void OnMarkerMax(int markerIndex)
        {
            ControlsHelper.SafeBeginInvoke(m_rhoCdma2kViewContainer,
              delegate
              {
                  if ((MarkerType)m_markerTypeArray[markerIndex - 1].Value == MarkerType.Off)
                  {
                      m_markerTypeArray[markerIndex - 1].Value = MarkerType.Normal;
                  }
                  // Perform Peak search.
                  JumpMarkerToPeak(markerIndex, MarkerPeakSearchType.Peak);
                  // Update Markers.
                  UpdateMarkers();
              });
        }

        /// <summary>
        /// Same pattern as OnMarkerMax, using a next-lower search.
        /// </summary>
        private void OnMarkerNextLower(int markerIndex)
        {
            ControlsHelper.SafeBeginInvoke(m_rhoCdma2kViewContainer,
              delegate
              {
                  if ((MarkerType)m_markerTypeArray[markerIndex - 1].Value == MarkerType.Off)
                  {
                      m_markerTypeArray[markerIndex - 1].Value = MarkerType.Normal;
                  }
                  // Perform Peak search.
                  JumpMarkerToPeak(markerIndex, MarkerPeakSearchType.NextLower);
                  // Update Markers.
                  UpdateMarkers();
              });

        }

        /// <summary>
        /// Same pattern as OnMarkerMax, using a next-higher search.
        /// </summary>
        private void OnMarkerNextHigher(int markerIndex)
        {
            ControlsHelper.SafeBeginInvoke(m_rhoCdma2kViewContainer,
              delegate
              {
                  if ((MarkerType)m_markerTypeArray[markerIndex - 1].Value == MarkerType.Off)
                  {
                      m_markerTypeArray[markerIndex - 1].Value = MarkerType.Normal;
                  }
                  // Perform Peak search.
                  JumpMarkerToPeak(markerIndex, MarkerPeakSearchType.NextHigher);
                  // Update Markers.
                  UpdateMarkers();
              });
        }

        /// <summary>
        /// Same pattern as OnMarkerMax, using a next-left search.
        /// </summary>
        private void OnMarkerNextLeft(int markerIndex)
        {
            ControlsHelper.SafeBeginInvoke(m_rhoCdma2kViewContainer,
              delegate
              {
                  if ((MarkerType)m_markerTypeArray[markerIndex - 1].Value == MarkerType.Off)
                  {
                      m_markerTypeArray[markerIndex - 1].Value = MarkerType.Normal;
                  }
                  // Perform Peak search.
                  JumpMarkerToPeak(markerIndex, MarkerPeakSearchType.NextLeft);
                  // Update Markers.
                  UpdateMarkers();
              });

        }

        /// <summary>
        /// Same pattern as OnMarkerMax, using a next-right search.
        /// </summary>
        private void OnMarkerNextRight(int markerIndex)
        {
            ControlsHelper.SafeBeginInvoke(m_rhoCdma2kViewContainer,
              delegate
              {
                  if ((MarkerType)m_markerTypeArray[markerIndex - 1].Value == MarkerType.Off)
                  {
                      m_markerTypeArray[markerIndex - 1].Value = MarkerType.Normal;
                  }
                  // Perform Peak search.
                  JumpMarkerToPeak(markerIndex, MarkerPeakSearchType.NextRight);
                  // Update Markers.
                  UpdateMarkers();
              });
        }

        /// <summary>
        /// Pairs markerIndex with the next marker number. markerIndex becomes a delta marker at the
        /// minimum. The next marker is moved to the selected marker's trace, turned Normal if it
        /// was Off, and sent to the peak.
        /// </summary>
        private void OnMarkerPkToPk(int markerIndex)
        {
            ControlsHelper.SafeBeginInvoke(m_rhoCdma2kViewContainer,
              delegate
              {
                  int nextMarker;

                  // Wraps around: marker 12 pairs with 1, and marker 5 pairs with 6.
                  if (markerIndex == MARKER_NUM)
                  {
                      nextMarker = 1;
                  }
                  else
                  {
                      nextMarker = (markerIndex + 1);
                  }

                  // Make the marker the marker delta.
                  m_markerTypeArray[markerIndex - 1].Value = MarkerType.Delta;

                  // Perform Min search.
                  JumpMarkerToPeak(markerIndex, MarkerPeakSearchType.MinimumPeak);

                  // Make the other marker the max, showing pk2pk value.
                  MarkerTrace trace = GetTraceSelected();

                  // Make the other marker the same trace.
                  m_markerTraceArray[nextMarker - 1].Value = trace;
                  if ((MarkerType)m_markerTypeArray[nextMarker - 1].Value == MarkerType.Off)
                  {
                      m_markerTypeArray[nextMarker - 1].Value = MarkerType.Normal;
                  }
                  JumpMarkerToPeak(nextMarker, MarkerPeakSearchType.Peak);

                  // Update Markers.
                  UpdateMarkers();
              });
        }

        /// <summary>
        /// Same pattern as OnMarkerMax, using a minimum search.
        /// </summary>
        private void OnMarkerMin(int markerIndex)
        {
            ControlsHelper.SafeBeginInvoke(m_rhoCdma2kViewContainer,
              delegate
              {
                  if ((MarkerType)m_markerTypeArray[markerIndex - 1].Value == MarkerType.Off)
                  {
                      m_markerTypeArray[markerIndex - 1].Value = MarkerType.Normal;
                  }
                  // Perform Min search.
                  JumpMarkerToPeak(markerIndex, MarkerPeakSearchType.MinimumPeak);
                  // Update Markers.
                  UpdateMarkers();
              });
        }

        /// <summary>
        /// Sets every type to Off, which raises MarkerType_ValueChanged for each marker.
        /// </summary>
        private void AllMarkerOff_Click(object sender, EventArgs e)
        {
            foreach (IEnumParameter markerType in m_markerTypeArray)
            {
                markerType.Value = MarkerType.Off;
            }
        }

        #endregion

        #region event immediate
        /// <summary>
        /// Create immediate events.
        /// </summary>
        private void CreateImmediateEvents()
        {
            // Method groups are turned into delegate instances once, so the same instances can be
            // both added and removed.
            m_markerMaxEventHandler = OnMarkerMax;
            m_markerNextLowerEventHandler = OnMarkerNextLower;
            m_markerNextHigherEventHandler = OnMarkerNextHigher;
            m_markerNextLeftEventHandler = OnMarkerNextLeft;
            m_markerNextRightEventHandler = OnMarkerNextRight;
            m_markerPkToPkEventHandler = OnMarkerPkToPk;
            m_markerMinEventHandler = OnMarkerMin;
        }

        /// <summary>
        /// Initialize immediate events.
        /// </summary>
        public void InitializeEvents()
        {
            // Errors while subscribing are logged, not thrown. Each successful call adds one more
            // subscription per event, so calls pair with UnInitializeEvents.
            try
            {
                m_rhoCdma2kMeasurement.OnMarkerMax += m_markerMaxEventHandler;
                m_rhoCdma2kMeasurement.OnMarkerNextLower += m_markerNextLowerEventHandler;
                m_rhoCdma2kMeasurement.OnMarkerNextHigher += m_markerNextHigherEventHandler;
                m_rhoCdma2kMeasurement.OnMarkerNextLeft += m_markerNextLeftEventHandler;
                m_rhoCdma2kMeasurement.OnMarkerNextRight += m_markerNextRightEventHandler;
                m_rhoCdma2kMeasurement.OnMarkerPkToPk += m_markerPkToPkEventHandler;
                m_rhoCdma2kMeasurement.OnMarkerMin += m_markerMinEventHandler;
            }
            catch (Exception e)
            {
                MessageLogger.Instance.Publish("MarkerHandler.InitializeEvenst", EventLogEntryType.Error, e.Message.ToString());
            }
        }
        public void UnInitializeEvents()
        {
            // Removes the delegates held in the fields; errors are logged the same way.
            try
            {
                m_rhoCdma2kMeasurement.OnMarkerMax -= m_markerMaxEventHandler;
                m_rhoCdma2kMeasurement.OnMarkerNextLower -= m_markerNextLowerEventHandler;
                m_rhoCdma2kMeasurement.OnMarkerNextHigher -= m_markerNextHigherEventHandler;
                m_rhoCdma2kMeasurement.OnMarkerNextLeft -= m_markerNextLeftEventHandler;
                m_rhoCdma2kMeasurement.OnMarkerNextRight -= m_markerNextRightEventHandler;
                m_rhoCdma2kMeasurement.OnMarkerPkToPk -= m_markerPkToPkEventHandler;
                m_rhoCdma2kMeasurement.OnMarkerMin -= m_markerMinEventHandler;
            }
            catch (Exception e)
            {
                MessageLogger.Instance.Publish("MarkerHandler.UnInitializeEvents", EventLogEntryType.Error, e.Message.ToString());
            }
        }
        #endregion
    }
}
