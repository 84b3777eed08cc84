/*
 * Keeps the markers drawn on the WCDMA rho result graphs in step with a set of shared per-marker
 * parameters (position, type, trace, on/off state, reference marker and chip) fetched from the
 * data dictionary. The constructor attaches one handler per parameter kind to every marker slot.
 * InitializeGraph later registers each view's graphs into per-trace lists and hooks graph events
 * back into this class. Parameter changes are posted to the view container and pushed into the
 * graphs chosen by the marker's trace, and graph-side selection and X changes are written back
 * into the parameters. On each trace refresh, while any marker is on, UpdateMarkers recomputes
 * every marker's position, value and readout text.
 */
namespace Agilent.SA.Measurements.WcdmaRho
{
    using MarkerMode = Agilent.SA.Graph.MarkerMode;
    using DataObject = Keysight.SA.Data.DataObject;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using Agilent.SA.Application;
    using Agilent.SA.Application.ResourceCatalog;
    using Agilent.SA.Data;
    using Keysight.SA.Data;
    using Agilent.SA.Graph;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Measurements.DemodMeasUtil;
    using Agilent.SA.Measurements.MarkerDepInfos;
    using Agilent.SA.Measurements.WcdmaEnums;
    using Agilent.SA.Types;
    using Agilent.SA.Utils;
    using Keysight.Ccl.Api.UI;
    using Xsa.Presentation.DrawEngineBase;

    /// <summary>
    /// Holds lists of graphs supplied by the view container, grouped by the trace they show, so a
    /// marker's trace alone decides which graphs a change must reach. The uplink code-domain list
    /// holds two graphs, I-phase then Q-phase. Marker numbers are 1-based in the selected-marker
    /// parameter and in readouts, and 0-based when used as array indexes.
    /// </summary>
    public class MarkerHandler
    {
        /// <summary>
        /// Smallest bar data set UpdateGraphForCodeDomain accepts; shorter or null data leaves the
        /// bar graph's previous bar values in place.
        /// </summary>
        private const int MIN_CODE_SPAN = 64;
        /// <summary>
        /// Base symbol rates passed to WcdmaCommonUtil.GetCodeNumber by GetChannelConfig: the
        /// downlink one when the radio device is Bts, the uplink one otherwise.
        /// </summary>
        private const int BASE_SYMBOL_RATE_WCDMA_DOWNLINK = 7500;
        private const int BASE_SYMBOL_RATE_WCDMA_UPLINK = 15000;

        /// <summary>
        /// Supplies the graphs, soft panel, active function and event connection manager used
        /// throughout.
        /// </summary>
        private readonly RhoWcdmaViewContainer _rhoWcdmaViewContainer;
        /// <summary>
        /// Runs the marker searches (max, min, next lower, left, right, peak-to-peak), each called
        /// with a 1-based marker number.
        /// </summary>
        private readonly RhoWcdmaMeasurement _rhoWcdmaMeasurement;
        /// <summary>
        /// Per-trace graph lists, created empty in the constructor and filled only by
        /// InitializeGraph; they are never reassigned, so the null checks in the helpers do not
        /// fire for lists returned by GetGraphByTrace.
        /// </summary>
        private List<DisplayBase> _graphCdpDownlink;
        private List<DisplayBase> _graphCdpUplink;
        private List<DisplayBase> _graphIqPolar;
        private List<DisplayBase> _graphMagError;
        private List<DisplayBase> _graphPhaseError;
        private List<DisplayBase> _graphEvm;
        private List<DisplayBase> _graphSlotEvm;
        private List<DisplayBase> _graphSlotPeakCde;
        private List<DisplayBase> _graphSlotFreqError;

        /// <summary>
        /// Per-marker parameter arrays with one slot per marker up to SCPIStrings.MAX_MARKER_NUM,
        /// indexed from 0. _selectedMarker holds a 1-based marker number, so every access through
        /// it subtracts 1.
        /// </summary>
        private IDoubleParameterArray _markerXArray;
        /// <summary>
        /// Marker X as written into the graphs. For mobile code-domain power the graph X is twice
        /// this value, and values read back from the graph are halved before they are stored here.
        /// </summary>
        private IDoubleParameterArray _markerAbsXArray;
        private IDoubleParameterArray _markerXIndexArray;
        private IDoubleParameterArray _markerYArray;
        private IIntParameter _selectedMarker;
        private IEnumParameterArray _markerTypeArray;
        private IEnumParameterArray _markerTraceArray;
        /// <summary>
        /// Per-marker trace selection. Its value minus 1 indexes _traceArray, and its previous
        /// value minus 1 is cast to MarkerTrace when the marker changes trace.
        /// </summary>
        private IIntParameterArray _fakeMarkerTraceArray;
        /// <summary>
        /// 1-based reference marker number for each delta marker; minus 1 it indexes _markerYArray
        /// for the NaN test.
        /// </summary>
        private IIntParameterArray _relativeToArray;
        private IBooleanParameterArray _markerStateArray;
        /// <summary>
        /// When set for a marker, every refresh in UpdateTraceOnGraph re-runs that marker's max
        /// search before positioning it.
        /// </summary>
        private IBooleanParameterArray _continuousPeakSearch;
        /// <summary>
        /// Gates all refresh-driven updates in ModAccuracyGraph_TraceRefreshed.
        /// </summary>
        private IBooleanParameter _isAnyMarkerOn;
        /// <summary>
        /// Trace data arrays. Entry 5 is read by UpdatePolarXY as interleaved X,Y pairs, and
        /// entries chosen by _fakeMarkerTraceArray supply delta marker Y values.
        /// </summary>
        private IListParameterArray _traceArray;
        private IDoubleParameterArray _markerInChip;
        /// <summary>
        /// Bts selects the downlink paths through IsBase. Only Mobile enables the ×2 code-domain
        /// scaling through IsMobile. Any other value takes the uplink paths without that scaling.
        /// </summary>
        private IEnumParameter<RadioDevice> _radioDevice;
        /// <summary>
        /// Divisor that turns a chip position into a polar pair index in UpdatePolarXY.
        /// </summary>
        private IDoubleParameter _xDelta;
        /// <summary>
        /// Symbol rates per raw code-domain trace index, copied into _symbolRateTrace by
        /// GetChannelConfig.
        /// </summary>
        private SAListParameter<double> _SingleSlotSymbolRate;

        /// <summary>
        /// Reusable buffers, refilled by WcdmaCommonUtil.CopyToArray before each read.
        /// </summary>
        private double[] _symbolRateTrace;
        private double[] _iqPolerTrace;

        /// <summary>
        /// Called once at the end of the constructor, after all parameter subscriptions are
        /// registered.
        /// </summary>
        private void SoftPanelCreation()
        {
            AddHelpContext();
            AddMoreBranchContext();
        }

        private void AddHelpContext()
        {
        }

        private void AddMoreBranchContext()
        {
        }

        /// <summary>
        /// Must run before InitializeGraph: it resolves every shared parameter and creates the
        /// empty graph lists that InitializeGraph fills. One delegate per handler kind is created
        /// and reused for all marker slots, so each handler recovers the marker from the sender,
        /// through its Key or its position in the array, rather than from the delegate.
        /// </summary>
        public MarkerHandler(IDataDictionary dataContainer, RhoWcdmaViewContainer parentMeasView, RhoWcdmaMeasurement theMeas)
        {
            var sharedData = dataContainer;

            this._rhoWcdmaViewContainer = parentMeasView;
            this._rhoWcdmaMeasurement = theMeas;
            this._markerXArray = sharedData.SafeGet<IDoubleParameterArray>(NameStrings.MarkerXPosition);
            this._markerAbsXArray = sharedData.SafeGet<IDoubleParameterArray>(NameStrings.MarkerAbsXPosition);
            this._markerXIndexArray = sharedData.SafeGet<IDoubleParameterArray>(NameStrings.MarkerXValue);
            this._markerYArray = sharedData.SafeGet<IDoubleParameterArray>(NameStrings.MarkerYValue);
            this._selectedMarker = sharedData.SafeGet<IIntParameter>(NameStrings.SelectedMarker);
            this._markerTypeArray = sharedData.SafeGet<IEnumParameterArray>(NameStrings.MarkerTypeArray);
            this._markerTraceArray = sharedData.SafeGet<IEnumParameterArray>(NameStrings.MarkerTraceArray);
            this._fakeMarkerTraceArray = sharedData.SafeGet<IIntParameterArray>(NameStrings.FakeMarkerTrace);
            this._relativeToArray = sharedData.SafeGet<IIntParameterArray>(NameStrings.RelativeToArray);
            this._markerStateArray = sharedData.SafeGet<IBooleanParameterArray>(NameStrings.MarkerStateArray);
            this._isAnyMarkerOn = sharedData.SafeGet<IBooleanParameter>(NameStrings.IsAnyMarkerOn);
            this._continuousPeakSearch = sharedData.SafeGet<IBooleanParameterArray>(NameStrings.ContinuousPeakSearch);
            this._traceArray = sharedData.SafeGet<IListParameterArray>(NameStrings.TraceArray);
            this._markerInChip = sharedData.SafeGet<IDoubleParameterArray>(NameStrings.MarkerInChip);
            // Fetched through the indexer with a direct cast instead of SafeGet, so an entry of
            // another type throws InvalidCastException here, during construction.
            this._radioDevice = (IEnumParameter<RadioDevice>)sharedData[NameStrings.RadioDevice];
            this._xDelta = sharedData.SafeGet<IDoubleParameter>(NameStrings.XDelta);
            this._SingleSlotSymbolRate = sharedData.SafeGet<SAListParameter<double>>(NameStrings.SingleSlotSymbolRate);

            this._graphCdpDownlink = new List<DisplayBase>();
            this._graphCdpUplink = new List<DisplayBase>();
            this._graphIqPolar = new List<DisplayBase>();
            this._graphMagError = new List<DisplayBase>();
            this._graphPhaseError = new List<DisplayBase>();
            this._graphEvm = new List<DisplayBase>();
            this._graphSlotEvm = new List<DisplayBase>();
            this._graphSlotPeakCde = new List<DisplayBase>();
            this._graphSlotFreqError = new List<DisplayBase>();

            // The selected-marker parameter is tracked once; the per-marker parameters below are
            // tracked for every slot.
            _rhoWcdmaViewContainer.EventConnectionManager.Add(_selectedMarker, new EventHandler(SelectedMarker_ValueChanged));

            EventHandler markerTypeChanged = new EventHandler(MarkerType_ValueChanged);
            EventHandler markerTraceChanged = new EventHandler(MarkerTrace_ValueChanged);
            EventHandler markerRefTraceChanged = new EventHandler(MarkerRefTrace_ValueChanged);
            EventHandler markerAbsXArrayChanged = new EventHandler(MarkerAbsXArray_ValueChanged);
            EventHandler markerStateArrayChanged = new EventHandler(MarkerStateArray_ValueChanged);
            EventHandler markerInChipChanged = new EventHandler(MarkerInChip_ValueChanged);

            // Every slot from 0 to MAX_MARKER_NUM - 1 gets the same six handlers, registered
            // through the view container's EventConnectionManager rather than by direct
            // subscription.
            for (int i = 0; i < SCPIStrings.MAX_MARKER_NUM; i++)
            {
                _rhoWcdmaViewContainer.EventConnectionManager.Add(_markerTypeArray[i], markerTypeChanged);
                _rhoWcdmaViewContainer.EventConnectionManager.Add(_fakeMarkerTraceArray[i], markerTraceChanged);
                _rhoWcdmaViewContainer.EventConnectionManager.Add(_relativeToArray[i], markerRefTraceChanged);
                _rhoWcdmaViewContainer.EventConnectionManager.Add(_markerAbsXArray[i], markerAbsXArrayChanged);
                _rhoWcdmaViewContainer.EventConnectionManager.Add(_markerStateArray[i], markerStateArrayChanged);
                _rhoWcdmaViewContainer.EventConnectionManager.Add(_markerInChip[i], markerInChipChanged);
            }

            this.SoftPanelCreation();
        }

        /// <summary>
        /// Registers one view's graphs and wires their events, so it must be called after the view
        /// container has created that view's controls. The CDP branch depends on the radio device
        /// at the time of the call. Each call appends graphs and adds subscriptions, so repeating
        /// it for the same view duplicates both. Every branch subscribes
        /// ModAccuracyGraph_TraceRefreshed, which drives all marker redraws.
        /// </summary>
        internal void InitializeGraph(ViewSelect view)
        {
            switch (view)
            {
                case ViewSelect.IQ:
                    // The IQ view hooks no X-changed handler, so polar marker positions come only
                    // from the chip parameter.
                    this._graphIqPolar.Add(this._rhoWcdmaViewContainer.PolarResultControl.PolarGraph);
                    this.SetRefNumber(this._rhoWcdmaViewContainer.PolarResultControl.PolarGraph);

                    this.HookMarkerNumChangedEvent(_rhoWcdmaViewContainer.PolarResultControl.PolarGraph, new EventHandler(IqPolarGraph_SelectMarkerNumChanged));

                    this._rhoWcdmaViewContainer.PolarResultControl.TraceRefreshed += new EventHandler(ModAccuracyGraph_TraceRefreshed);
                    break;

                case ViewSelect.CDP:
                    if (this.IsBase())
                    {
                        this._graphCdpDownlink.Add(this._rhoWcdmaViewContainer.CodeDomainBarGraph.CodeDomainOvsfGraph);
                        this.SetRefNumber(this._rhoWcdmaViewContainer.CodeDomainBarGraph.CodeDomainOvsfGraph);

                        this.HookMarkerNumChangedEvent(_rhoWcdmaViewContainer.CodeDomainBarGraph.CodeDomainOvsfGraph, new EventHandler(CdpGraphDownlink_SelectMarkerNumChanged));
                        this.HookMarkerXChangedEvent(_rhoWcdmaViewContainer.CodeDomainBarGraph.CodeDomainOvsfGraph, new EventHandler(CodeDomain_SelectMarkerXChanged));

                        this._rhoWcdmaViewContainer.CodeDomainBarGraph.TraceRefreshed += new EventHandler(ModAccuracyGraph_TraceRefreshed);
                    }
                    else
                    {
                        this._graphCdpUplink.Add(this._rhoWcdmaViewContainer.CdpBarGraphUplink.CdpOvsfGraphIPhase);
                        this._graphCdpUplink.Add(this._rhoWcdmaViewContainer.CdpBarGraphUplink.CdpOvsfGraphQPhase);
                        this.SetRefNumber(this._rhoWcdmaViewContainer.CdpBarGraphUplink.CdpOvsfGraphIPhase);
                        this.SetRefNumber(this._rhoWcdmaViewContainer.CdpBarGraphUplink.CdpOvsfGraphQPhase);

                        this.HookMarkerNumChangedEvent(_rhoWcdmaViewContainer.CdpBarGraphUplink.CdpOvsfGraphIPhase, new EventHandler(CdpGraphUplinkI_SelectMarkerNumChanged));
                        this.HookMarkerNumChangedEvent(_rhoWcdmaViewContainer.CdpBarGraphUplink.CdpOvsfGraphQPhase, new EventHandler(CdpGraphUplinkQ_SelectMarkerNumChanged));
                        this.HookMarkerXChangedEvent(_rhoWcdmaViewContainer.CdpBarGraphUplink.CdpOvsfGraphIPhase, new EventHandler(CodeDomain_SelectMarkerXChanged));
                        this.HookMarkerXChangedEvent(_rhoWcdmaViewContainer.CdpBarGraphUplink.CdpOvsfGraphQPhase, new EventHandler(CodeDomain_SelectMarkerXChanged));

                        // Readout visibility for the uplink graphs is controlled by this class in
                        // SetMarkerType, UpdateCodeDomain and ResetSelectedMarker, which only ever
                        // show the I-phase graph's readout.
                        for (int i = 0; i < this._graphCdpUplink.Count; i++)
                        {
                            this._graphCdpUplink[i].MarkerReadOut.IsExternalVisibleControl = true;
                        }

                        this._rhoWcdmaViewContainer.CdpBarGraphUplink.TraceRefreshed += new EventHandler(ModAccuracyGraph_TraceRefreshed);
                    }

                    break;

                case ViewSelect.MagError:
                    // The magnitude-error, phase-error and EVM time-domain graphs all belong to
                    // the MagError view and are registered together, each in its own list.
                    this._graphMagError.Add(this._rhoWcdmaViewContainer.MagErrorResultControl.EvmTimeDomainGraph);
                    this._graphPhaseError.Add(this._rhoWcdmaViewContainer.PhaseErrorResultControl.EvmTimeDomainGraph);
                    this._graphEvm.Add(this._rhoWcdmaViewContainer.EvmResultControl.EvmTimeDomainGraph);
                    this.SetRefNumber(this._rhoWcdmaViewContainer.MagErrorResultControl.EvmTimeDomainGraph);
                    this.SetRefNumber(this._rhoWcdmaViewContainer.PhaseErrorResultControl.EvmTimeDomainGraph);
                    this.SetRefNumber(this._rhoWcdmaViewContainer.EvmResultControl.EvmTimeDomainGraph);

                    this.HookMarkerNumChangedEvent(_rhoWcdmaViewContainer.MagErrorResultControl.EvmTimeDomainGraph, new EventHandler(MagErrorGraph_SelectMarkerNumChanged));
                    this.HookMarkerNumChangedEvent(_rhoWcdmaViewContainer.PhaseErrorResultControl.EvmTimeDomainGraph, new EventHandler(PhaseErrorGraph_SelectMarkerNumChanged));
                    this.HookMarkerNumChangedEvent(_rhoWcdmaViewContainer.EvmResultControl.EvmTimeDomainGraph, new EventHandler(EvmGraph_SelectMarkerNumChanged));
                    this.HookMarkerXChangedEvent(_rhoWcdmaViewContainer.MagErrorResultControl.EvmTimeDomainGraph, new EventHandler(CodeDomain_SelectMarkerXChanged));
                    this.HookMarkerXChangedEvent(_rhoWcdmaViewContainer.PhaseErrorResultControl.EvmTimeDomainGraph, new EventHandler(CodeDomain_SelectMarkerXChanged));
                    this.HookMarkerXChangedEvent(_rhoWcdmaViewContainer.EvmResultControl.EvmTimeDomainGraph, new EventHandler(CodeDomain_SelectMarkerXChanged));

                    this._rhoWcdmaViewContainer.MagErrorResultControl.TraceRefreshed += new EventHandler(ModAccuracyGraph_TraceRefreshed);
                    this._rhoWcdmaViewContainer.PhaseErrorResultControl.TraceRefreshed += new EventHandler(ModAccuracyGraph_TraceRefreshed);
                    this._rhoWcdmaViewContainer.EvmResultControl.TraceRefreshed += new EventHandler(ModAccuracyGraph_TraceRefreshed);
                    break;

                case ViewSelect.DetailedBelow:
                    // The three slot graphs share one view and use the same X-changed handler as
                    // the code-domain and time-domain graphs.
                    this._graphSlotEvm.Add(this._rhoWcdmaViewContainer.SlotEvmResultControl.RhoSlotDomainGraph);
                    this._graphSlotPeakCde.Add(this._rhoWcdmaViewContainer.SlotCdeResultControl.RhoSlotDomainGraph);
                    this._graphSlotFreqError.Add(this._rhoWcdmaViewContainer.SlotFreqResultControl.RhoSlotDomainGraph);
                    this.SetRefNumber(this._rhoWcdmaViewContainer.SlotEvmResultControl.RhoSlotDomainGraph);
                    this.SetRefNumber(this._rhoWcdmaViewContainer.SlotCdeResultControl.RhoSlotDomainGraph);
                    this.SetRefNumber(this._rhoWcdmaViewContainer.SlotFreqResultControl.RhoSlotDomainGraph);

                    this.HookMarkerNumChangedEvent(_rhoWcdmaViewContainer.SlotEvmResultControl.RhoSlotDomainGraph, new EventHandler(SlotEvmGraph_SelectMarkerNumChanged));
                    this.HookMarkerNumChangedEvent(_rhoWcdmaViewContainer.SlotFreqResultControl.RhoSlotDomainGraph, new EventHandler(SlotFreqErrorGraph_SelectMarkerNumChanged));
                    this.HookMarkerNumChangedEvent(_rhoWcdmaViewContainer.SlotCdeResultControl.RhoSlotDomainGraph, new EventHandler(SlotPeakCdeGraph_SelectMarkerNumChanged));
                    this.HookMarkerXChangedEvent(_rhoWcdmaViewContainer.SlotEvmResultControl.RhoSlotDomainGraph, new EventHandler(CodeDomain_SelectMarkerXChanged));
                    this.HookMarkerXChangedEvent(_rhoWcdmaViewContainer.SlotFreqResultControl.RhoSlotDomainGraph, new EventHandler(CodeDomain_SelectMarkerXChanged));
                    this.HookMarkerXChangedEvent(_rhoWcdmaViewContainer.SlotCdeResultControl.RhoSlotDomainGraph, new EventHandler(CodeDomain_SelectMarkerXChanged));

                    this._rhoWcdmaViewContainer.SlotEvmResultControl.TraceRefreshed += new EventHandler(ModAccuracyGraph_TraceRefreshed);
                    this._rhoWcdmaViewContainer.SlotCdeResultControl.TraceRefreshed += new EventHandler(ModAccuracyGraph_TraceRefreshed);
                    this._rhoWcdmaViewContainer.SlotFreqResultControl.TraceRefreshed += new EventHandler(ModAccuracyGraph_TraceRefreshed);
                    break;
            }
        }

        /// <summary>
        /// Binds every marker to the graph's first trace and sets up default delta references in a
        /// chain: marker n (1-based) refers to n+1, and the last marker wraps to 1. Example with 12
        /// markers: index 0 gets RefNumber 2, index 10 gets 12, and index 11 gets 1.
        /// </summary>
        private void SetRefNumber(DisplayBase graph)
        {
            for (int i = 0; i < SCPIStrings.MAX_MARKER_NUM; i++)
            {
                graph.Markers[i].TraceData = graph.Traces[0];

                if (i != SCPIStrings.MAX_MARKER_NUM - 1)
                {
                    graph.Markers[i].RefNumber = i + 2;
                }
                else
                {
                    graph.Markers[i].RefNumber = 1;
                }
            }
        }

        /// <summary>
        /// Sets one marker's reference number on every graph in the list. refNumber is the 1-based
        /// marker number taken straight from the relative-to parameter; markerIndex is 0-based.
        /// </summary>
        private void SetRefNumber(List<DisplayBase> graphArray, int refNumber, int markerIndex)
        {
            int indexLength = graphArray.Count;
            for (int i = 0; i < indexLength; i++)
            {
                graphArray[i].Markers[markerIndex].RefNumber = refNumber;
            }
        }

        private void HookMarkerNumChangedEvent(DisplayBase graph, EventHandler selectMarkerNumChanged)
        {
            graph.SelectMarkerNumChanged += selectMarkerNumChanged;
        }

        /// <summary>
        /// Removal works with a freshly created delegate because C# delegate equality compares
        /// target and method, so it matches the instance added in InitializeGraph. Removing a
        /// handler that was never added does nothing.
        /// </summary>
        private void UnHookMarkerNumChangedEvent(List<DisplayBase> graphArray, EventHandler selectMarkerNumChanged)
        {
            if (graphArray == null)
            {
                return;
            }

            int graphCount = graphArray.Count;
            for (int i = 0; i < graphCount; i++)
            {
                graphArray[i].SelectMarkerNumChanged -= selectMarkerNumChanged;
            }
        }

        private void HookMarkerXChangedEvent(DisplayBase graph, EventHandler selectMarkerXChanged)
        {
            graph.SelectMarkerXChanged += selectMarkerXChanged;
        }

        private void UnHookMarkerXChangedEvent(List<DisplayBase> graphArray, EventHandler selectMarkerXChanged)
        {
            if (graphArray == null)
            {
                return;
            }

            int graphCount = graphArray.Count;
            for (int i = 0; i < graphCount; i++)
            {
                graphArray[i].SelectMarkerXChanged -= selectMarkerXChanged;
            }
        }

        /// <summary>
        /// Null checks let this run whichever result controls exist. Removing the handler from a
        /// control that never had it is harmless.
        /// </summary>
        private void UnHookTraceRefreshEventToGraphs()
        {
            // One new delegate serves all controls, because removal matches by target and method.
            var eventHandler = new EventHandler(this.ModAccuracyGraph_TraceRefreshed);

            if (this._rhoWcdmaViewContainer.CodeDomainBarGraph != null)
            {
                this._rhoWcdmaViewContainer.CodeDomainBarGraph.TraceRefreshed -= eventHandler;
            }

            if (this._rhoWcdmaViewContainer.CdpBarGraphUplink != null)
            {
                this._rhoWcdmaViewContainer.CdpBarGraphUplink.TraceRefreshed -= eventHandler;
            }

            if (this._rhoWcdmaViewContainer.PolarResultControl != null)
            {
                this._rhoWcdmaViewContainer.PolarResultControl.TraceRefreshed -= eventHandler;
            }

            if (this._rhoWcdmaViewContainer.MagErrorResultControl != null)
            {
                this._rhoWcdmaViewContainer.MagErrorResultControl.TraceRefreshed -= eventHandler;
            }

            if (this._rhoWcdmaViewContainer.PhaseErrorResultControl != null)
            {
                this._rhoWcdmaViewContainer.PhaseErrorResultControl.TraceRefreshed -= eventHandler;
            }

            if (this._rhoWcdmaViewContainer.EvmResultControl != null)
            {
                this._rhoWcdmaViewContainer.EvmResultControl.TraceRefreshed -= eventHandler;
            }

            if (this._rhoWcdmaViewContainer.SlotEvmResultControl != null)
            {
                this._rhoWcdmaViewContainer.SlotEvmResultControl.TraceRefreshed -= eventHandler;
            }

            if (this._rhoWcdmaViewContainer.SlotCdeResultControl != null)
            {
                this._rhoWcdmaViewContainer.SlotCdeResultControl.TraceRefreshed -= eventHandler;
            }

            if (this._rhoWcdmaViewContainer.SlotFreqResultControl != null)
            {
                this._rhoWcdmaViewContainer.SlotFreqResultControl.TraceRefreshed -= eventHandler;
            }
        }

        private void SetSelectedMarker(List<DisplayBase> graphArray, int selectedMarker)
        {
            if (graphArray == null)
            {
                return;
            }

            int graphCount = graphArray.Count;
            for (int i = 0; i < graphCount; i++)
            {
                graphArray[i].SelectedMarker = selectedMarker;
            }
        }

        private void SetAbsX(List<DisplayBase> graphArray, double absX, int markerIndex)
        {
            if (graphArray == null)
            {
                return;
            }

            int graphCount = graphArray.Count;
            for (int i = 0; i < graphCount; i++)
            {
                graphArray[i].Markers[markerIndex].X = absX;
            }
        }

        private void SetY(List<DisplayBase> graphArray, double y, int markerIndex)
        {
            if (graphArray == null)
            {
                return;
            }

            int graphCount = graphArray.Count;
            for (int i = 0; i < graphCount; i++)
            {
                graphArray[i].Markers[markerIndex].Y = y;
            }
        }

        /// <summary>
        /// Asks each graph's marker to refresh itself. Used when a delta marker or its reference
        /// has a NaN Y, so no explicit Y can be supplied.
        /// </summary>
        private void UpdateGraph(List<DisplayBase> graphArray, int markerIndex)
        {
            if (graphArray == null)
            {
                return;
            }

            int graphCount = graphArray.Count;
            for (int i = 0; i < graphCount; i++)
            {
                graphArray[i].Markers[markerIndex].Update();
            }
        }

        /// <summary>
        /// Sets the mode on every graph. For uplink code-domain power it also handles readout
        /// visibility: turning a marker on shows only the even-index (I-phase) readouts, and
        /// turning it off hides all of them. The trace tested is the selected marker's, re-read on
        /// each iteration, not the trace of markerIndex.
        /// </summary>
        private void SetMarkerType(List<DisplayBase> graphArray, MarkerMode markerType, int markerIndex)
        {
            if (graphArray == null)
            {
                return;
            }

            int graphCount = graphArray.Count;
            for (int i = 0; i < graphCount; i++)
            {
                graphArray[i].Markers[markerIndex].Mode = markerType;
                MarkerTrace trace = this.GetTraceSelected();
                if (trace == MarkerTrace.CodeDomainPower && (!this.IsBase()))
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

        /// <summary>
        /// Same as the overload above, but tests the trace passed in. MarkerTrace_ValueChanged uses
        /// it with the marker's previous trace, so the visibility rule follows the old trace rather
        /// than the selected marker's.
        /// </summary>
        private void SetMarkerType(List<DisplayBase> graphArray, MarkerMode markerType, int markerIndex, MarkerTrace theTrace)
        {
            if (graphArray == null)
            {
                return;
            }

            int graphCount = graphArray.Count;
            for (int i = 0; i < graphCount; i++)
            {
                graphArray[i].Markers[markerIndex].Mode = markerType;

                if (theTrace == MarkerTrace.CodeDomainPower && (!this.IsBase()))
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

        /// <summary>
        /// Single-graph form used inside UpdateTraceOnGraph. graphIndex is the graph's position in
        /// its list, and its parity stands for I (even) or Q (odd) on the uplink code-domain
        /// graphs.
        /// </summary>
        private void SetMarkerType(DisplayBase graph, int graphIndex, MarkerType theMarkerType, int markerIndex, MarkerTrace theTrace)
        {
            var markerType = this.GetMarkerMode(theMarkerType);

            graph.Markers[markerIndex].Mode = markerType;

            if (theTrace == MarkerTrace.CodeDomainPower && (!this.IsBase()))
            {
                if (markerType != MarkerMode.Off)
                {
                    if (graphIndex % 2 == 0)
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

        /// <summary>
        /// Rebinds the marker to the graph's second trace when index is 11 and to the first trace
        /// otherwise. A trace with no valid points is skipped, so that graph's marker keeps its
        /// previous binding.
        /// </summary>
        private void SetTraces(List<DisplayBase> graphArray, int index, int markerIndex)
        {
            if (graphArray == null)
            {
                return;
            }

            int dataIndex = index == 11 ? 1 : 0;
            int graphCount = graphArray.Count;
            for (int i = 0; i < graphCount; i++)
            {
                if (graphArray[i].Traces[dataIndex].NumValidPoints != 0)  
                {
                    graphArray[i].Markers[markerIndex].TraceData = graphArray[i].Traces[dataIndex];
                }
            }
        }

        /// <summary>
        /// Copies the selected marker's graph X back into its abs X parameter, halving it for
        /// mobile code-domain power to undo the ×2 applied in UpdateTraceOnGraph. Every graph in
        /// the list writes the same slot, so with two uplink graphs the value from the last one
        /// remains.
        /// </summary>
        private void SetSelectMarkerX(List<DisplayBase> graphArray)
        {
            if (graphArray == null)
            {
                return;
            }

            int graphCount = graphArray.Count;

            bool isMobile = this.IsMobile();
            for (int i = 0; i < graphCount; i++)
            {
                if (((MarkerTrace)this._markerTraceArray[this._selectedMarker.Value - 1].Value == MarkerTrace.CodeDomainPower) && (isMobile))
                {
                    this._markerAbsXArray[this._selectedMarker.Value - 1].Value = graphArray[i].Markers[this._selectedMarker.Value - 1].X / 2;
                }
                else
                {
                    this._markerAbsXArray[this._selectedMarker.Value - 1].Value = graphArray[i].Markers[this._selectedMarker.Value - 1].X;            
                }
            }
        }

        /// <summary>
        /// True only for Bts. Every other radio device, including values other than Mobile, takes
        /// the uplink branches throughout.
        /// </summary>
        private bool IsBase()
        {
            bool theValue;

            if (this._radioDevice.Value == RadioDevice.Bts)
            {
                theValue = true;
            }
            else
            {
                theValue = false;
            }

            return theValue;
        }

        /// <summary>
        /// Narrower than !IsBase(): only Mobile triggers the ×2 code-domain scaling and its
        /// reverse.
        /// </summary>
        private bool IsMobile()
        {
            bool isMobile = false;
            if (this._radioDevice.Value == RadioDevice.Mobile)
            {
                isMobile = true;
            }

            return isMobile;
        }

        /// <summary>
        /// Matches by graph Name, so a marker affects a graph only when its trace corresponds to
        /// that graph's kind. UpdateTraceOnGraph relies on this to skip markers that belong to
        /// other traces. A trace not listed here matches no graph.
        /// </summary>
        private bool IsGraphForTrace(DisplayBase graph, MarkerTrace trace)
        {
            bool isGraph = false;

            if (graph.Name == NameStrings.GraphIqMeasuredPolar && trace == MarkerTrace.RawPolarScatter)
            {
                isGraph = true;
            }

            if (graph.Name == NameStrings.GraphCompostieEvm && trace == MarkerTrace.EvmTimeDomain)
            {
                isGraph = true;
            }

            if (graph.Name == NameStrings.GraphCompositeMagError && trace == MarkerTrace.MagTimeDomain)
            {
                isGraph = true;
            }

            if (graph.Name == NameStrings.GraphCompositePhaseError && trace == MarkerTrace.PhaseTimeDomain)
            {
                isGraph = true;
            }

            if (graph.Name == NameStrings.GraphCodeDomainPower && trace == MarkerTrace.CodeDomainPower)
            {
                isGraph = true;
            }

            if (graph.Name == NameStrings.GraphSlotEvm && trace == MarkerTrace.SlotEvm)
            {
                isGraph = true;
            }

            if (graph.Name == NameStrings.GraphSlotPeakCde && trace == MarkerTrace.SlotCde)
            {
                isGraph = true;
            }

            if (graph.Name == NameStrings.GraphSlotFreqError && trace == MarkerTrace.SlotFerr)
            {
                isGraph = true;
            }

            return isGraph;
        }

        /// <summary>
        /// Both radio branches return the same lists except for code-domain power, which picks the
        /// downlink or uplink CDP list. Unrecognised traces fall back to the EVM list. The result
        /// is never null, because every list is created in the constructor.
        /// </summary>
        private List<DisplayBase> GetGraphByTrace(MarkerTrace trace)
        {
            List<DisplayBase> theGraphs;

            if (this.IsBase())
            {
                switch (trace)
                {
                    case MarkerTrace.CodeDomainPower:
                        theGraphs = this._graphCdpDownlink;
                        break;

                    case MarkerTrace.EvmTimeDomain:
                        theGraphs = this._graphEvm;
                        break;

                    case MarkerTrace.MagTimeDomain:
                        theGraphs = this._graphMagError;
                        break;

                    case MarkerTrace.PhaseTimeDomain:
                        theGraphs = this._graphPhaseError;
                        break;

                    case MarkerTrace.RawPolarScatter:
                        theGraphs = this._graphIqPolar;
                        break;

                    case MarkerTrace.SlotEvm:
                       theGraphs = this._graphSlotEvm;
                       break;

                    case MarkerTrace.SlotCde:
                       theGraphs = this._graphSlotPeakCde;
                       break;

                    case MarkerTrace.SlotFerr:
                        theGraphs = this._graphSlotFreqError;
                        break;

                    default:
                        theGraphs = this._graphEvm;
                        break;
                }
            }
            else
            {
                switch (trace)
                {
                    case MarkerTrace.CodeDomainPower:
                        theGraphs = this._graphCdpUplink;
                        break;

                    case MarkerTrace.EvmTimeDomain:
                        theGraphs = this._graphEvm;
                        break;

                    case MarkerTrace.MagTimeDomain:
                        theGraphs = this._graphMagError;
                        break;

                    case MarkerTrace.PhaseTimeDomain:
                        theGraphs = this._graphPhaseError;
                        break;

                    case MarkerTrace.RawPolarScatter:
                        theGraphs = this._graphIqPolar;
                        break;

                    case MarkerTrace.SlotEvm:
                        theGraphs = this._graphSlotEvm;
                        break;

                    case MarkerTrace.SlotCde:
                        theGraphs = this._graphSlotPeakCde;
                        break;

                    case MarkerTrace.SlotFerr:
                        theGraphs = this._graphSlotFreqError;
                        break;

                    default:
                        theGraphs = this._graphEvm;
                        break;
                }
            }

            return theGraphs;
        }

        /// <summary>
        /// Reads the selected marker's trace. This assumes _selectedMarker holds 1..MAX_MARKER_NUM,
        /// since a value of 0 would give index -1.
        /// </summary>
        private MarkerTrace GetTraceSelected()
        {
            var trace = (MarkerTrace)this._markerTraceArray[this._selectedMarker.Value - 1].Value;
            return trace;
        }

        /// <summary>
        /// index is 0-based here, unlike the selected-marker value.
        /// </summary>
        private MarkerTrace GetTraceByIndex(int index)
        {
            var trace = (MarkerTrace)this._markerTraceArray[index].Value;
            return trace;
        }

        private bool GetMarkerStateSelected()
        {
            bool isMarkerOn = this._markerStateArray[this._selectedMarker.Value - 1].Value;
            return isMarkerOn;
        }

        private bool GetMarkerStateByIndex(int index)
        {
            bool isMarkerOn = this._markerStateArray[index].Value;
            return isMarkerOn;
        }

        private List<DisplayBase> GetGraphSelected()
        {
            MarkerTrace traceSelected = this.GetTraceSelected();
            List<DisplayBase> graphArray = this.GetGraphByTrace(traceSelected);
            return graphArray;
        }

        private List<DisplayBase> GetGraphByIndex(int index)
        {
            var traceSelected = (MarkerTrace)this._markerTraceArray[index].Value;
            List<DisplayBase> graphArray = this.GetGraphByTrace(traceSelected);
            return graphArray;
        }

        private void GetChannelConfig(int codeIndex, out int symbolRate, out int codeNumber, out DemodIqBranchType iqPhase)
        {
            WcdmaCommonUtil.CopyToArray((ListValue)this._SingleSlotSymbolRate.Value, ref this._symbolRateTrace);

            if (this._symbolRateTrace.Length == 0 ||
                codeIndex > this._symbolRateTrace.Length - 1 ||
                codeIndex < 0)
            {
                symbolRate = -999;
                codeNumber = -999;
                iqPhase = DemodIqBranchType.Q;
                return;
            }

            if (this.IsBase())
            {
                symbolRate = (int)this._symbolRateTrace[codeIndex];
                codeNumber = WcdmaCommonUtil.GetCodeNumber(codeIndex, symbolRate, BASE_SYMBOL_RATE_WCDMA_DOWNLINK);
                iqPhase = DemodIqBranchType.QPSK;
            }
            else
            {
                symbolRate = (int)this._symbolRateTrace[codeIndex];
                codeNumber = WcdmaCommonUtil.GetCodeNumber(codeIndex / 2, symbolRate, BASE_SYMBOL_RATE_WCDMA_UPLINK);
                iqPhase = (codeIndex % 2 == 0) ? DemodIqBranchType.I : DemodIqBranchType.Q;
            }
        }

        /// <summary>
        /// Opens the marker soft panel, then points the active function at the selected marker's X
        /// or chip parameter. If every marker type is Off, it also switches on the selected
        /// marker's state. If any marker type is not Off, states are left unchanged.
        /// </summary>
        public void MarkerHKeyPressed()
        {
            _rhoWcdmaViewContainer.PanelBase.SetContext(
                new SoftPanelActivationInfo(
                    typeof(MarkerPanelInfo),
                    new object[] 
                        { 
                            new int[] { 17105, 17120, 17120, 17120, 17112, 17113 },
                            new int[] { 17150 },
                            new int[] { 17151, 17151, 17151, 17151, 17151, 17151, 17151, 17151, 17151, 17151, 17151, 17151, 17151 },
                            new int[] { 17110, 17110, 17110, 17110, 17110, 17110, 17110, 17110, 17110, 17110, 17110, 17110, 17110 },
                            typeof(MarkerTracePanelInfo),
                            true
                        }));

            this.UpdateActiveFunctionForMarkerHKey();

            // Returns at the first marker whose type is not Off, skipping the state change below.
            foreach (IEnumParameter markerType in this._markerTypeArray)
            {
                if ((MarkerType)markerType.Value != MarkerType.Off)
                {
                    return;
                }
            }

            this._markerStateArray[this._selectedMarker.Value - 1].Value = true;
        }

        /// <summary>
        /// The max search on the selected marker runs before the panel opens, so pressing the key
        /// alone moves the marker. The handlers passed, in order, are next lower, next right, next
        /// left, delta, null, peak-to-peak and min.
        /// </summary>
        public void PeakSearchHKeyPressed()
        {
            this._rhoWcdmaMeasurement.MarkerMax(this._selectedMarker.Value);

            _rhoWcdmaViewContainer.PanelBase.SetContext(
                new SoftPanelActivationInfo(
                    typeof(PeakSearchPanelInfo),
                    new object[]
                        {
                            17115,
                            17116,
                            17119,
                            17118,
                            17146,
                            0,
                            17121,
                            17122,
                            new EventHandler(this.OnNextLower_Button),
                            new EventHandler(this.OnNextRight_Button),
                            new EventHandler(this.OnNextLeft_Button),
                            new EventHandler(this.OnMarkerDelta_Button),
                            null,
                            new EventHandler(this.OnPkToPkSearch_Button),
                            new EventHandler(this.OnMinSearch_Button),
                            true 
                        }));
        }

        /// <summary>
        /// Shows a blank panel titled with the marker-to resource, with no handlers attached;
        /// MarkerFunctionKey does the same with the marker-function title.
        /// </summary>
        internal void MarkerToKey()
        {
            _rhoWcdmaViewContainer.PanelBase.SetContext(
                new SoftPanelActivationInfo(
                    typeof(BlankPanelInfo),
                    new object[]
                        {
                           SoftpanelResources.MarkerTo, 
                           17153
                        }));
        }

        internal void MarkerFunctionKey()
        {
            _rhoWcdmaViewContainer.PanelBase.SetContext(
                new SoftPanelActivationInfo(
                    typeof(BlankPanelInfo),
                    new object[]
                        {
                            SoftpanelResources.MarkerFunction,
                            17154 
                        }));
        }

        /// <summary>
        /// Each search button forwards the 1-based selected marker number to the measurement, which
        /// performs the search.
        /// </summary>
        private void OnNextLower_Button(object sender, EventArgs e)
        {
            this._rhoWcdmaMeasurement.MarkerNextLower(this._selectedMarker.Value);
        }

        private void OnNextLeft_Button(object sender, EventArgs e)
        {
            this._rhoWcdmaMeasurement.MarkerNextLeft(this._selectedMarker.Value);
        }

        private void OnNextRight_Button(object sender, EventArgs e)
        {
            this._rhoWcdmaMeasurement.MarkerNextRight(this._selectedMarker.Value);
        }

        private void OnMarkerDelta_Button(object sender, EventArgs e)
        {
            // Changes the type parameter rather than the graphs; the graphs follow through
            // MarkerType_ValueChanged.
            this._markerTypeArray[this._selectedMarker.Value - 1].Value = MarkerType.Delta;
        }

        private void OnPkToPkSearch_Button(object sender, EventArgs e)
        {
            this._rhoWcdmaMeasurement.MarkerPkToPk(this._selectedMarker.Value);
        }

        private void OnMinSearch_Button(object sender, EventArgs e)
        {
            this._rhoWcdmaMeasurement.MarkerMin(this._selectedMarker.Value);
        }

        /// <summary>
        /// Graph-side selection handlers copy a graph's selected marker into the shared parameter,
        /// which then raises SelectedMarker_ValueChanged and pushes the selection to the graphs of
        /// that marker's trace. Each handler reads a fixed list position; the uplink Q handler
        /// reads index 1 because the Q graph is added second.
        /// </summary>
        private void CdpGraphDownlink_SelectMarkerNumChanged(object sender, EventArgs e)
        {
            this._selectedMarker.Value = this._graphCdpDownlink[0].SelectedMarker;
        }

        private void CdpGraphUplinkI_SelectMarkerNumChanged(object sender, EventArgs e)
        {
            this._selectedMarker.Value = this._graphCdpUplink[0].SelectedMarker;
        }

        private void CdpGraphUplinkQ_SelectMarkerNumChanged(object sender, EventArgs e)
        {
            this._selectedMarker.Value = this._graphCdpUplink[1].SelectedMarker;
        }

        private void MagErrorGraph_SelectMarkerNumChanged(object sender, EventArgs e)
        {
            this._selectedMarker.Value = this._graphMagError[0].SelectedMarker;
        }

        private void PhaseErrorGraph_SelectMarkerNumChanged(object sender, EventArgs e)
        {
            this._selectedMarker.Value = this._graphPhaseError[0].SelectedMarker;
        }

        private void EvmGraph_SelectMarkerNumChanged(object sender, EventArgs e)
        {
            this._selectedMarker.Value = this._graphEvm[0].SelectedMarker;
        }

        private void IqPolarGraph_SelectMarkerNumChanged(object sender, EventArgs e)
        {
            this._selectedMarker.Value = this._graphIqPolar[0].SelectedMarker;
        }

        private void SlotEvmGraph_SelectMarkerNumChanged(object sender, EventArgs e)
        {
            this._selectedMarker.Value = this._graphSlotEvm[0].SelectedMarker;
        }

        private void SlotFreqErrorGraph_SelectMarkerNumChanged(object sender, EventArgs e)
        {
            this._selectedMarker.Value = this._graphSlotFreqError[0].SelectedMarker;
        }

        private void SlotPeakCdeGraph_SelectMarkerNumChanged(object sender, EventArgs e)
        {
            this._selectedMarker.Value = this._graphSlotPeakCde[0].SelectedMarker;
        }

        /// <summary>
        /// Shared by every non-polar graph. It writes the selected marker's X back to the
        /// parameter, taken from the graphs of that marker's trace whichever graph raised the
        /// event.
        /// </summary>
        private void CodeDomain_SelectMarkerXChanged(object sender, EventArgs e)
        {
            var graphArray = this.GetGraphSelected();
            this.SetSelectMarkerX(graphArray);
        }

        /// <summary>
        /// Retargets the active function only when it currently holds one of the markers' X
        /// parameters (or chip parameters for the polar trace), moving it to the selected marker's.
        /// Focus on any other parameter is left alone. The selected marker's trace decides which
        /// array is searched.
        /// </summary>
        private void UpdateActiveFunction()
        {
            if (this._rhoWcdmaViewContainer.ActiveFunction != null)
            {
                var trace = this.GetTraceSelected();

                if (trace != MarkerTrace.RawPolarScatter)
                {
                    foreach (IParameter parameter in this._markerXArray)
                    {
                        if ((this._rhoWcdmaViewContainer.ActiveFunction.SelectedObject != null)
                            && (this._rhoWcdmaViewContainer.ActiveFunction.SelectedObject.Equals(parameter)))
                        {
                            this._rhoWcdmaViewContainer.ActiveFunction.SelectedObject = this._markerXArray[this._selectedMarker.Value - 1];
                            break;
                        }
                    }
                }
                else
                {
                    foreach (IParameter parameter in this._markerInChip)
                    {
                        if ((this._rhoWcdmaViewContainer.ActiveFunction.SelectedObject != null)
                            && (this._rhoWcdmaViewContainer.ActiveFunction.SelectedObject.Equals(parameter)))
                        {
                            this._rhoWcdmaViewContainer.ActiveFunction.SelectedObject = this._markerInChip[this._selectedMarker.Value - 1];
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unlike UpdateActiveFunction, sets the selected marker's X or chip parameter as the
        /// active function unconditionally.
        /// </summary>
        private void UpdateActiveFunctionForMarkerHKey()
        {
            if (this._rhoWcdmaViewContainer.ActiveFunction != null)
            {
                var trace = this.GetTraceSelected();

                if (trace != MarkerTrace.RawPolarScatter)
                {
                    this._rhoWcdmaViewContainer.ActiveFunction.SelectedObject = this._markerXArray[this._selectedMarker.Value - 1];
                }
                else
                {
                    this._rhoWcdmaViewContainer.ActiveFunction.SelectedObject = this._markerInChip[this._selectedMarker.Value - 1];
                }
            }
        }

        /// <summary>
        /// Places one marker on a code-domain bar graph. Both branches refresh the bar values from
        /// the graph's first data set only when it holds at least MIN_CODE_SPAN entries, bind the
        /// marker to the bar trace, and put X half a unit past an integer position.
        /// </summary>
        private void UpdateGraphForCodeDomain(DisplayBase graph, int graphIndex, int markerIndex)
        {
            var markerType = (MarkerType)this._markerTypeArray[markerIndex].Value;
            var convertedType = this.GetMarkerMode(markerType);

            // Downlink: X is the abs X parameter plus 0.5; for example, 10 becomes 10.5. The mode
            // always follows the marker type.
            if (this.IsBase())
            {
                ((CodeDomainOvsfBarGraph)graph).BarGraphTrace.NormalColor = Color.GreenYellow;
                double[] tmpDataSet = ((CodeDomainOvsfBarGraph)graph).CData[0].DataAsSet;                
                if ((tmpDataSet != null) && (tmpDataSet.Length >= MIN_CODE_SPAN))
                {
                    ((CodeDomainOvsfBarGraph)graph).BarGraphTrace.BarValues = tmpDataSet;
                }
                graph.Markers[markerIndex].TraceData = ((CodeDomainOvsfBarGraph)graph).BarGraphTrace;

                graph.Markers[markerIndex].Mode = convertedType;
                graph.Markers[markerIndex].X = this._markerAbsXArray[markerIndex].Value + 0.5;
            }
            else
            {
                bool isIphase = (graphIndex % 2 != 0) ? false : true;
                var codeNumber = (int)this._markerXIndexArray[markerIndex].Value;
                bool renderInIphase = (codeNumber % 2 != 0) ? false : true;

                ((CodeDomainOvsfBarGraph)graph).BarGraphTrace.NormalColor = Color.GreenYellow;
                double[] tmpDataSet = ((CodeDomainOvsfBarGraph)graph).CData[0].DataAsSet;
                if ((tmpDataSet != null) && (tmpDataSet.Length >= MIN_CODE_SPAN))
                {
                    ((CodeDomainOvsfBarGraph)graph).BarGraphTrace.BarValues = tmpDataSet;
                }

                var convertedTypeTmp = (isIphase == renderInIphase) ? convertedType : MarkerMode.Off;

                graph.Markers[markerIndex].TraceData = ((CodeDomainOvsfBarGraph)graph).BarGraphTrace;

                graph.Markers[markerIndex].Mode = convertedTypeTmp;
                graph.Markers[markerIndex].X = (int)codeNumber / 2 + 0.5;
            }
        }

        /// <summary>
        /// Builds the X part of a readout. For code-domain power, xIndex is treated as a raw trace
        /// index: normal markers show the channel configuration text from GetChannelConfig, and
        /// delta markers show the number with a " code" suffix. Time-domain and polar traces append
        /// " chip", slot traces append " slot", and anything else shows the bare number.
        /// </summary>
        private string GetXValueString(MarkerTrace trace, MarkerType markerType, double xIndex)
        {
            string xValue;

            switch (trace)
            {   
                case MarkerTrace.CodeDomainPower:
                    int symbolRate;
                    int codeNumber;
                    DemodIqBranchType iqPhase;
                    int codeIndex = (int)xIndex;  // using xIndex for trace raw data index
                    GetChannelConfig(codeIndex, out symbolRate, out codeNumber, out iqPhase);

                    if (markerType == MarkerType.Normal)
                    {
                        xValue = WcdmaCommonUtil.GetChannelConfigString(symbolRate, codeNumber, iqPhase, IsBase());
                    }
                    else
                    {
                        xValue = xIndex.ToString() + " code";
                    }

                    break;
                case MarkerTrace.EvmTimeDomain:
                case MarkerTrace.MagTimeDomain:
                case MarkerTrace.PhaseTimeDomain:
                case MarkerTrace.RawPolarScatter:
                    xValue = xIndex.ToString() + " chip";
                    break;
                case MarkerTrace.SlotEvm:
                case MarkerTrace.SlotCde:
                case MarkerTrace.SlotFerr:
                    xValue = xIndex.ToString() + " slot";
                    break;
                default:
                    xValue = xIndex.ToString();
                    break;
            }

            return xValue;
        }

        /// <summary>
        /// Returns the unit suffix for the Y readout. Code-domain power gives dBm only for absolute
        /// results on a non-delta marker, otherwise dB. Every caller in this class passes
        /// RelOrSpecLimit, so code-domain readouts here show dB. Polar and unknown traces get no
        /// unit.
        /// </summary>
        private string GetYUnitString(MarkerTrace trace, MarkerType markerType, MeasResultsType measType)
        {
            string yUnitStr;

            switch (trace)
            {
                case MarkerTrace.CodeDomainPower:
                    if ((measType == MeasResultsType.Abs) && (markerType != MarkerType.Delta))
                    {
                        yUnitStr = "dBm";
                    }
                    else
                    {
                        yUnitStr = "dB";
                    }

                    break;
                case MarkerTrace.EvmTimeDomain:
                case MarkerTrace.MagTimeDomain:
                case MarkerTrace.SlotEvm:
                    yUnitStr = "%";
                    break;
                case MarkerTrace.PhaseTimeDomain:
                    yUnitStr = "°";
                    break;
                case MarkerTrace.SlotFerr:
                    yUnitStr = "Hz";
                    break;
                case MarkerTrace.SlotCde:
                    yUnitStr = "dB";
                    break;
                case MarkerTrace.RawPolarScatter:
                    yUnitStr = "";
                    break;
                default:
                    yUnitStr = "";
                    break;
            }

            return yUnitStr;
        }

        /// <summary>
        /// Shortcut that writes the selected marker's readout.
        /// </summary>
        private void UpdateTraceOnGraph(List<DisplayBase> graphArray, MarkerTrace trace)
        {
            if (graphArray == null)
            {
                return;
            }

            this.UpdateTraceOnGraph(graphArray, trace, true, 0);
        }

        /// <summary>
        /// Redraws all markers on each graph in the list, then writes one marker's readout: the
        /// selected marker when isSelectedOnly is set, otherwise specificIndex, which is 1-based.
        /// The per-graph marker and trace work runs under DataObject.SyncRoot, and Invalidate is
        /// called after the lock is released.
        /// </summary>
        private void UpdateTraceOnGraph(List<DisplayBase> graphArray, MarkerTrace trace, bool isSelectedOnly, int specificIndex)
        {
            // Fixed at 1, so abs X parameters reach the graphs unscaled apart from the mobile ×2.
            var codeScale = 1;
            
            int graphCount = graphArray.Count;

            bool isMobile = this.IsMobile();

            for (int i = 0; i < graphCount; i++)
            {
                lock (DataObject.SyncRoot)
                {
                    graphArray[i].IsCustomerMarker = true;
                    graphArray[i].MarkerReadOut.FirstLineText.UseExternalFormat = true;
                    graphArray[i].MarkerReadOut.SecondLineText.UseExternalFormat = true;

                    for (int j = 0; j < SCPIStrings.MAX_MARKER_NUM; j++)
                    {
                        var tmpTrace = (MarkerTrace)this._markerTraceArray[j].Value;
                        var tmpMarkerType = (MarkerType)this._markerTypeArray[j].Value;

                        // The mode is applied to every marker whose trace matches this graph, on
                        // or off, so type changes reach the graph on every refresh.
                        if (this.IsGraphForTrace(graphArray[i], tmpTrace))
                        {
                            this.SetMarkerType(graphArray[i], i, tmpMarkerType, j, tmpTrace);
                        }

                        // Position and value are refreshed only for markers that are on and belong
                        // to this graph.
                        if (this._markerStateArray[j].Value && this.IsGraphForTrace(graphArray[i], tmpTrace))
                        {
                            // Branches on the trace this call was made for, not on the marker's
                            // own tmpTrace.
                            if (trace != MarkerTrace.RawPolarScatter)
                            {
                                if (this._continuousPeakSearch[j].Value)
                                {
                                    this._rhoWcdmaMeasurement.MarkerMax(j + 1);
                                }

                                // Mobile code-domain graph X is twice the parameter;
                                // SetSelectMarkerX and UpdateXPos halve it back.
                                if ((trace == MarkerTrace.CodeDomainPower) && (isMobile))
                                {
                                    graphArray[i].Markers[j].X = (this._markerAbsXArray[j].Value * codeScale) * 2;
                                }
                                else
                                {
                                    graphArray[i].Markers[j].X = this._markerAbsXArray[j].Value * codeScale;
                                }

                                // Normal markers take Y from the parameter. Delta markers call
                                // Update when their own Y or the reference marker's Y is NaN;
                                // otherwise Y is read from the marker's trace data at the rounded
                                // X index, and an index past the end leaves Y unchanged. Example:
                                // an X index of 4.6 rounds to 5, so Y is element 5 if the trace
                                // holds at least 6 values.
                                if (!this._markerTypeArray[j].Value.Equals(MarkerType.Delta))
                                {
                                    graphArray[i].Markers[j].Y = this._markerYArray[j].Value;
                                }
                                else
                                {
                                    // The reference marker's 0-based slot, used only for the NaN
                                    // test.
                                    int relativeToTrace = this._relativeToArray[j].Value - 1;
                                    if (double.IsNaN(this._markerYArray[j].Value) || double.IsNaN(this._markerYArray[relativeToTrace].Value))
                                    {
                                        graphArray[i].Markers[j].Update();                                        
                                    }
                                    else if (this._traceArray[this._fakeMarkerTraceArray[j].Value - 1].Value.Length >
                                                (int)Math.Round(this._markerXIndexArray[j].Value))
                                    {
                                        graphArray[i].Markers[j].Y = (double)this._traceArray[this._fakeMarkerTraceArray[j].Value - 1].Value[(int)Math.Round(this._markerXIndexArray[j].Value)];  
                                    }
                                }

                                // Code-domain markers are then repositioned by
                                // UpdateGraphForCodeDomain, which replaces the X set above with
                                // its bar-based position.
                                if (tmpTrace == MarkerTrace.CodeDomainPower)
                                {
                                    this.UpdateGraphForCodeDomain(graphArray[i], i, j);
                                }
                            }
                            else
                            {
                                // Polar markers are placed on a raw data point by chip number. A
                                // negative chip is clamped to 0, and a chip at or beyond the data
                                // size leaves the marker where it was.
                                var markerInChip = (int)this._markerInChip[j].Value;

                                int graphDataSize = graphArray[i].Traces[0].RawData != null ? graphArray[i].Traces[0].RawData.Length : 0;
                                if ((graphArray[i].Traces[0].RawData != null)
                                    && (graphDataSize != 0)
                                    && (graphDataSize > markerInChip))
                                {
                                    if (markerInChip < 0)
                                    {
                                        markerInChip = 0;
                                    }

                                    graphArray[i].Markers[j].Y = graphArray[i].Traces[0].RawData[markerInChip].Y;
                                    graphArray[i].Markers[j].X = graphArray[i].Traces[0].RawData[markerInChip].X;
                                }
                            }
                        }
                    }

                    // Chooses the marker whose readout is written: the selected marker on a normal
                    // refresh, or the 1-based specificIndex from UpdateTraceOnAllGraphs.
                    int markerIndex = isSelectedOnly == true ?
                         this._selectedMarker.Value : specificIndex;
                    var tmpMarkerType2 = (MarkerType)this._markerTypeArray[markerIndex - 1].Value;
                    double tmpAbsX;
                    // tmpAbsX is passed to GetXValueString. For mobile code domain it is doubled,
                    // so it carries the same scale the graph uses.
                    if ((MarkerTrace)this._markerTraceArray[markerIndex - 1].Value == MarkerTrace.CodeDomainPower && isMobile)
                    {
                        tmpAbsX = this._markerXArray[markerIndex - 1].Value * 2;
                    }
                    else
                    {
                        tmpAbsX = this._markerXArray[markerIndex - 1].Value;
                    }

                    // Nothing is written when that marker is off, so the previous readout text
                    // stays.
                    if (this._markerStateArray[markerIndex - 1].Value)
                    {
                        // The polar readout has three lines: the marker number with its chip, then
                        // X and Y to four decimals, or "---" for both when the chip lies outside
                        // the graph data.
                        if (trace == MarkerTrace.RawPolarScatter)
                        {
                            int graphDataSize = graphArray[i].Traces[0].RawData != null ? graphArray[i].Traces[0].RawData.Length : 0;
                            graphArray[i].MarkerReadOut.ThirdLineText.UseExternalFormat = true;

                            double markerInChip = this._markerInChip[markerIndex - 1].Value;
                            graphArray[i].MarkerReadOut.FirstLineText.FormatedString = "Mkr" + markerIndex.ToString() + " " + this.GetXValueString(trace, tmpMarkerType2, markerInChip);

                            if (markerInChip >= 0 && markerInChip < graphDataSize)
                            {
                                double xPos = this._markerXArray[markerIndex - 1].Value;
                                double yPos = this._markerYArray[markerIndex - 1].Value;

                                graphArray[i].MarkerReadOut.SecondLineText.FormatedString = "X: " + xPos.ToString("F4");
                                graphArray[i].MarkerReadOut.ThirdLineText.FormatedString = "Y: " + yPos.ToString("F4");
                            }
                            else
                            {
                                graphArray[i].MarkerReadOut.SecondLineText.FormatedString = "X: ---";
                                graphArray[i].MarkerReadOut.ThirdLineText.FormatedString = "Y: ---";
                            }
                        }
                        else
                        {
                            // For other traces, the first line shows "Mkr" for a normal marker and
                            // "ΔMkr" for any other type, followed by the X text. The second line
                            // shows the formatted Y parameter with its unit.
                            string tempMarkerText = (tmpMarkerType2 == MarkerType.Normal) ? "Mkr" : "ΔMkr";
                            graphArray[i].MarkerReadOut.FirstLineText.FormatedString = tempMarkerText + markerIndex.ToString() + " " + this.GetXValueString(trace, tmpMarkerType2, tmpAbsX);
                            graphArray[i].MarkerReadOut.SecondLineText.FormatedString = this._markerYArray[markerIndex - 1].FormattedValue + this.GetYUnitString(trace, (MarkerType)this._markerTypeArray[markerIndex - 1].Value, MeasResultsType.RelOrSpecLimit);
                        }
                    }                    
                }
                // The repaint is requested once per graph, after the lock is released.
                graphArray[i].Invalidate(false);
            }
        }

        /// <summary>
        /// Writes each active marker's readout on the graphs of its own trace, passing a 1-based
        /// marker number. Where several markers share a graph, the highest-numbered active one is
        /// shown until UpdateMarkers writes the selected marker afterwards.
        /// </summary>
        private void UpdateTraceOnAllGraphs()
        {
            for (int i = 0; i < SCPIStrings.MAX_MARKER_NUM; i++)
            {
                bool isOn = this.GetMarkerStateByIndex(i);
                if (isOn)
                {
                    MarkerTrace trace = this.GetTraceByIndex(i);
                    List<DisplayBase> graphArray = this.GetGraphByIndex(i);
                    this.UpdateTraceOnGraph(graphArray, trace, false, i + 1);
                }
            }
        }

        /// <summary>
        /// The order matters. Polar X/Y parameters are recomputed from the current trace first, so
        /// the readouts written next use fresh values. The selected marker is written last, so its
        /// readout is the one left on its graphs.
        /// </summary>
        private void UpdateMarkers()
        {
            this.UpdatePolarXYAll();

            this.UpdateTraceOnAllGraphs();

            MarkerTrace trace = this.GetTraceSelected();
            List<DisplayBase> graphArray = this.GetGraphSelected();
            this.UpdateTraceOnGraph(graphArray, trace);
        }

        /// <summary>
        /// Subscribed to every result control's refresh and skipped entirely when no marker is on.
        /// The update is posted through ControlsHelper.SafeBeginInvoke on the view container
        /// instead of running on the thread that raised the event.
        /// </summary>
        private void ModAccuracyGraph_TraceRefreshed(object sender, EventArgs e)
        {
            if (this._isAnyMarkerOn.Value)
            {
                ControlsHelper.SafeBeginInvoke(
                    this._rhoWcdmaViewContainer,
                    delegate() 
                    {
                        this.UpdateMarkers();
                    }
                );
            }
        }

        /// <summary>
        /// Only retargets the active function; every parameter handler calls it last.
        /// </summary>
        private void SyncPanelsToDataObjects()
        {
             this.UpdateActiveFunction();
        }

        private void UpdateCodeDomain(List<DisplayBase> graphArray, int markerIndex)
        {
            if (graphArray == null)
            {
                return;
            }

            if (!this.IsBase())
            {
                int graphCount = graphArray.Count;
                for (int i = 0; i < graphCount; i++)
                {
                    bool isMarkerOn = this._markerStateArray[markerIndex - 1].Value;
                    if (isMarkerOn)
                    {
                        this.UpdateGraphForCodeDomain(graphArray[i], i, markerIndex - 1);
                    }

                    if (i % 2 == 0)
                    {
                        graphArray[i].MarkerReadOut.Visible = isMarkerOn;
                    }
                }
            }
        }

        /// <summary>
        /// Pushes the new selection into the graphs of the selected marker's trace and, for
        /// code-domain power, repositions the marker. Like every parameter handler, it runs posted
        /// to the view container.
        /// </summary>
        private void SelectedMarker_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(
                _rhoWcdmaViewContainer,
                delegate()
                {
                    List<DisplayBase> graphArray = this.GetGraphSelected();
                    this.SetSelectedMarker(graphArray, this._selectedMarker.Value);
                    MarkerTrace trace = this.GetTraceSelected();
                    if (trace == MarkerTrace.CodeDomainPower)
                    {
                        this.UpdateCodeDomain(graphArray, this._selectedMarker.Value);
                    }
                    this.SyncPanelsToDataObjects();
                }
            );
        }
        
        /// <summary>
        /// The sender's Key is parsed as the 0-based marker slot. X goes to the graphs of the
        /// selected marker's trace. Y follows the same rules as in UpdateTraceOnGraph: a normal
        /// marker takes its Y parameter, and a delta marker refreshes itself when either Y is NaN,
        /// otherwise it reads the trace value at the rounded X index if that index is within the
        /// trace.
        /// </summary>
        private void MarkerAbsXArray_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(
                _rhoWcdmaViewContainer,
                delegate()
                {
                    var parameter = (IDoubleParameter)sender;

                    var markerIndex = int.Parse(parameter.Key);
                    
                    var graphArray = this.GetGraphSelected();
                    this.SetAbsX(graphArray, parameter.Value, markerIndex);
                    
                    if (!(this._markerTypeArray[markerIndex].Value.Equals(MarkerType.Delta)))
                    {
                        this.SetY(graphArray, this._markerYArray[markerIndex].Value, markerIndex);
                    }
                    else
                    {
                        var relativeToTrace = this._relativeToArray[markerIndex].Value - 1;
                        if (double.IsNaN(this._markerYArray[markerIndex].Value) || double.IsNaN(this._markerYArray[relativeToTrace].Value))
                        {
                            this.UpdateGraph(graphArray, markerIndex);                            
                        }
                        else
                        {
                            if (this._traceArray[this._fakeMarkerTraceArray[markerIndex].Value - 1].Value.Length >
                                        (int)Math.Round(this._markerXIndexArray[markerIndex].Value))
                            {
                                double tempY = (double)this._traceArray[this._fakeMarkerTraceArray[markerIndex].Value - 1].Value[(int)Math.Round(this._markerXIndexArray[markerIndex].Value)];     
                                this.SetY(graphArray, tempY, markerIndex);
                            }
                        }
                    }
                }
            );
        }

        /// <summary>
        /// Only switching a marker off is handled. The marker's mode is set Off on the graphs of
        /// its own trace, and uplink readouts are hidden when the selected marker's trace is
        /// code-domain power. Switching a marker on changes nothing here; the next refresh in
        /// UpdateTraceOnGraph applies the mode from the marker type.
        /// </summary>
        private void MarkerStateArray_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(
                _rhoWcdmaViewContainer,
                delegate()
                {
                    var parameter = (IBooleanParameter)sender;

                    var markerIndex = int.Parse(parameter.Key);
                    var graphArray = this.GetGraphByIndex(markerIndex);

                    if (!parameter.Value && graphArray != null)
                    {
                        int graphCount = graphArray.Count;
                        for (int i = 0; i < graphCount; i++)
                        {
                            graphArray[i].Markers[markerIndex].Mode = MarkerMode.Off;
                            MarkerTrace trace = this.GetTraceSelected();
                            if (trace == MarkerTrace.CodeDomainPower && (!this.IsBase()))
                            {
                                graphArray[i].MarkerReadOut.Visible = false;
                            }
                        }
                    }

                    this.SyncPanelsToDataObjects();
                }
            );
        }

        /// <summary>
        /// Applies the new type to the graphs of the marker's trace. Delta is ignored for the polar
        /// trace, which keeps the graph's current mode. Any value other than Normal, Delta or Off
        /// throws inside the posted delegate. For the polar trace, when the selected marker is on,
        /// focus moves to this marker's chip parameter and its X/Y are recomputed.
        /// </summary>
        private void MarkerType_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(
                _rhoWcdmaViewContainer,
                delegate()
                {
                    var parameter = (IEnumParameter)sender;

                    var markerIndex = int.Parse(parameter.Key);
                    var graphArray = this.GetGraphByIndex(markerIndex);
                    var trace = this.GetTraceByIndex(markerIndex);

                    if ((MarkerType)parameter.Value == MarkerType.Normal)
                    {
                        this.SetMarkerType(graphArray, MarkerMode.Normal, markerIndex);
                    }
                    else if ((MarkerType)parameter.Value == MarkerType.Delta)
                    {
                        if (trace != MarkerTrace.RawPolarScatter)
                        {
                            this.SetMarkerType(graphArray, MarkerMode.Delta, markerIndex);
                        }
                    }
                    else if ((MarkerType)parameter.Value == MarkerType.Off)
                    {
                        this.SetMarkerType(graphArray, MarkerMode.Off, markerIndex);
                   }
                    else
                    {
                        throw new Exception("CDP MarkerHandler: Unsupported Marker Type is specified");
                    }

                    if (trace == MarkerTrace.RawPolarScatter)
                    {
                        if (this.GetMarkerStateSelected())
                        {
                            this._rhoWcdmaViewContainer.ActiveFunction.SelectedObject = this._markerInChip[markerIndex];
                            this.UpdatePolarXY(markerIndex);
                        }
                    }

                    this.SyncPanelsToDataObjects();
                }
            );
        }

        /// <summary>
        /// Values other than Off, Normal and Delta fall back to Off.
        /// </summary>
        private MarkerMode GetMarkerMode(MarkerType markerType)
        {
            if (markerType == MarkerType.Off)
            {
                return MarkerMode.Off;
            }

            if (markerType == MarkerType.Normal)
            {
                return MarkerMode.Normal;
            }

            if (markerType == MarkerType.Delta)
            {
                return MarkerMode.Delta;
            }

            return MarkerMode.Off;
        }

        /// <summary>
        /// Returns the 1-based number of the lowest marker that is on and uses the given trace, or
        /// -1 if none does.
        /// </summary>
        private int GetFirstActiveMarkerIndexByTrace(MarkerTrace trace)
        {
            // index starts from 1 to 12
            for (int i = 0; i < SCPIStrings.MAX_MARKER_NUM; i++)
            {
                if ((MarkerTrace)this._markerTraceArray[i].Value == trace &&
                    this._markerStateArray[i].Value == true)
                {
                    return i + 1;
                }
            }

            return -1;
        }

        /// <summary>
        /// After a marker leaves a trace, moves the selection on that trace's graphs to the first
        /// remaining active marker and rewrites their readouts. With no active marker left, the
        /// graphs are not touched. The first readout line always says "Mkr", even for a delta
        /// marker.
        /// </summary>
        private void ResetSelectedMarker(MarkerTrace trace)
        {
            List<DisplayBase> graphArray = this.GetGraphByTrace(trace);
            if (graphArray == null)
            {
                return;
            }

            int markerIndex = this.GetFirstActiveMarkerIndexByTrace(trace);
            if (markerIndex > 0)
            {
                int graphCount = graphArray.Count;
                for (int i = 0; i < graphCount; i++)
                {
                    graphArray[i].SelectedMarker = markerIndex;

                    if (trace == MarkerTrace.CodeDomainPower)
                    {
                        this.UpdateGraphForCodeDomain(graphArray[i], i, markerIndex - 1);

                        if (!this.IsBase())
                        {
                            if (i % 2 == 0)
                            {
                                graphArray[i].MarkerReadOut.Visible = true;
                            }
                        }
                    }

                    var tmpMarkerType = (MarkerType)this._markerTypeArray[markerIndex - 1].Value;

                    bool isMobile = this.IsMobile();
                    double tmpAbsX;
                    if ((MarkerTrace)this._markerTraceArray[markerIndex - 1].Value == MarkerTrace.CodeDomainPower && isMobile)
                    {
                        tmpAbsX = this._markerXArray[markerIndex - 1].Value * 2;
                    }
                    else
                    {
                        tmpAbsX = this._markerXArray[markerIndex - 1].Value;
                    }

                    graphArray[i].MarkerReadOut.FirstLineText.FormatedString = "Mkr" + markerIndex.ToString() + " " + this.GetXValueString(trace, tmpMarkerType, tmpAbsX);
                    graphArray[i].MarkerReadOut.SecondLineText.FormatedString = this._markerYArray[markerIndex - 1].FormattedValue + this.GetYUnitString(trace, (MarkerType)this._markerTypeArray[markerIndex - 1].Value, MeasResultsType.RelOrSpecLimit);
                }
            }
        }

        /// <summary>
        /// Runs when a marker moves to another trace; PreviousValue - 1 is cast to get the old
        /// trace. The steps run in order: turn the marker off on the old graphs, reselect there,
        /// bind the marker to the new graphs' trace data, apply its mode, select on the new graphs,
        /// then focus its chip parameter (polar) or X parameter. A non-polar move resets the abs X
        /// parameter to 0.
        /// </summary>
        private void MarkerTrace_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(
                _rhoWcdmaViewContainer,
                delegate()
                {
                    // The slot is found by position in the array, because this handler is shared
                    // by all markers.
                    var index = _fakeMarkerTraceArray.FindIndex(sender);

                    var parameter = (IIntParameter)sender;

                    MarkerTrace trace = (MarkerTrace)(parameter.PreviousValue - 1);
                    List<DisplayBase> graphArray = this.GetGraphByTrace(trace);
                    this.SetMarkerType(graphArray, MarkerMode.Off, index, trace);
                    // reset selected marker
                    this.ResetSelectedMarker(trace);

                    List<DisplayBase> newGraphArray = this.GetGraphByIndex(index);
                    // parameter.Value goes to SetTraces as the selector whose comparison with 11
                    // picks the graph's second trace.
                    this.SetTraces(newGraphArray, parameter.Value, index);

                    var markerType = (MarkerType)this._markerTypeArray[index].Value;
                    var mode = this.GetMarkerMode(markerType);
                    this.SetMarkerType(newGraphArray, mode, index);

                    this.SetSelectedMarker(newGraphArray, this._selectedMarker.Value);
                    MarkerTrace selTrace = this.GetTraceSelected();
                    // Branches on the selected marker's trace, while the focus and position
                    // updates use this marker's slot.
                    if (selTrace == MarkerTrace.RawPolarScatter)
                    {
                        if (this.GetMarkerStateSelected())
                        {
                            this._rhoWcdmaViewContainer.ActiveFunction.SelectedObject = this._markerInChip[index];
                            this.UpdatePolarXY(index);
                        }
                    }
                    else
                    {
                        this._rhoWcdmaViewContainer.ActiveFunction.SelectedObject = this._markerXArray[index];
                        this.UpdateXPos(index, 0);
                    }

                    this.SyncPanelsToDataObjects();
                }
            );
        }

        /// <summary>
        /// Applies the new reference marker number for this marker on the graphs of the selected
        /// marker's trace.
        /// </summary>
        private void MarkerRefTrace_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(
                _rhoWcdmaViewContainer,
                delegate()
                {
                    var parameter = (IIntParameter)sender;

                    var markerIndex = int.Parse(parameter.Key);

                    var graphArray = this.GetGraphSelected();

                    this.SetRefNumber(graphArray, parameter.Value, markerIndex);

                    this.SyncPanelsToDataObjects();
                }
            );
        }

        /// <summary>
        /// Stores an X given in graph units into the abs X parameter: halved for mobile code-domain
        /// power (12 becomes 6) and unchanged otherwise. An X of 0 stays 0 either way.
        /// </summary>
        private void UpdateXPos(int markerIndex, double xPos)
        {
            var isMobile = this.IsMobile();
            if ((MarkerTrace)this._markerTraceArray[markerIndex].Value == MarkerTrace.CodeDomainPower && isMobile)
            {
                this._markerAbsXArray[markerIndex].Value = xPos / 2;
            }
            else
            {
                this._markerAbsXArray[markerIndex].Value = xPos;
            }
        }

        /// <summary>
        /// Recomputes X/Y for every marker on the polar trace, whether or not it is on.
        /// </summary>
        private void UpdatePolarXYAll()
        {
            for (int index = 0; index < SCPIStrings.MAX_MARKER_NUM; index++)
            {
                var trace = (MarkerTrace)this._markerTraceArray[index].Value;
                if (trace == MarkerTrace.RawPolarScatter)
                {
                    this.UpdatePolarXY(index);
                }
            }
        }

        /// <summary>
        /// Turns a marker's chip position into polar X and Y. Trace 5 is copied as interleaved X,Y
        /// pairs, and the chip divided by _xDelta and truncated gives the pair index. Example: chip
        /// 10 with _xDelta 0.5 gives index 20, so X is element 40 and Y element 41 when the buffer
        /// holds at least 42 values; out of range writes NaN to both. It always targets the first
        /// polar graph, so InitializeGraph for the IQ view must have run.
        /// </summary>
        private void UpdatePolarXY(int markerNum)
        {
            WcdmaCommonUtil.CopyToArray(this._traceArray[5].Value, ref this._iqPolerTrace);

            this._graphIqPolar[0].MarkerReadOut.Chip = this._markerInChip[markerNum].Value;

            var index = (int)(this._markerInChip[markerNum].Value / this._xDelta.Value);
            this._graphIqPolar[0].Markers[markerNum].XIndex = index;
            if (index >= 0 && index < this._iqPolerTrace.Length / 2)
            {
                this._markerXArray[markerNum].Value = this._iqPolerTrace[2 * index];
                this._markerYArray[markerNum].Value = this._iqPolerTrace[2 * index + 1];
            }
            else
            {
                this._markerXArray[markerNum].Value = Double.NaN;
                this._markerYArray[markerNum].Value = Double.NaN;
            }
        }

        /// <summary>
        /// Only markers on the polar trace react to a chip change; other traces ignore it.
        /// </summary>
        private void MarkerInChip_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(
                _rhoWcdmaViewContainer,
                delegate()
                {
                    var markerIndex = this._markerInChip.FindIndex(sender);

                    var trace = (MarkerTrace)this._markerTraceArray[markerIndex].Value;
                    
                    if (trace == MarkerTrace.RawPolarScatter)
                    {
                        this.UpdatePolarXY(markerIndex);
                    }
                }
            );
        }

        /// <summary>
        /// Reverses the graph-side subscriptions made in InitializeGraph and the refresh
        /// subscriptions on the result controls. Lists for views that were never initialized are
        /// empty, so their loops do nothing. Both uplink handlers are removed from both uplink
        /// graphs, which is harmless for the graph that never had one.
        /// </summary>
        public void UnInitializeEvents()
        {
            this.UnHookMarkerNumChangedEvent(this._graphCdpDownlink, new EventHandler(this.CdpGraphDownlink_SelectMarkerNumChanged));
            this.UnHookMarkerNumChangedEvent(this._graphCdpUplink, new EventHandler(this.CdpGraphUplinkI_SelectMarkerNumChanged));
            this.UnHookMarkerNumChangedEvent(this._graphCdpUplink, new EventHandler(this.CdpGraphUplinkQ_SelectMarkerNumChanged));
            this.UnHookMarkerNumChangedEvent(this._graphMagError, new EventHandler(this.MagErrorGraph_SelectMarkerNumChanged));
            this.UnHookMarkerNumChangedEvent(this._graphPhaseError, new EventHandler(this.PhaseErrorGraph_SelectMarkerNumChanged));
            this.UnHookMarkerNumChangedEvent(this._graphEvm, new EventHandler(this.EvmGraph_SelectMarkerNumChanged));
            this.UnHookMarkerNumChangedEvent(this._graphIqPolar, new EventHandler(this.IqPolarGraph_SelectMarkerNumChanged));
            this.UnHookMarkerNumChangedEvent(this._graphSlotEvm, new EventHandler(this.SlotEvmGraph_SelectMarkerNumChanged));
            this.UnHookMarkerNumChangedEvent(this._graphSlotFreqError, new EventHandler(this.SlotFreqErrorGraph_SelectMarkerNumChanged));
            this.UnHookMarkerNumChangedEvent(this._graphSlotPeakCde, new EventHandler(this.SlotPeakCdeGraph_SelectMarkerNumChanged));
            this.UnHookMarkerXChangedEvent(this._graphCdpDownlink, new EventHandler(this.CodeDomain_SelectMarkerXChanged));
            this.UnHookMarkerXChangedEvent(this._graphCdpUplink, new EventHandler(this.CodeDomain_SelectMarkerXChanged));
            this.UnHookMarkerXChangedEvent(this._graphMagError, new EventHandler(this.CodeDomain_SelectMarkerXChanged));
            this.UnHookMarkerXChangedEvent(this._graphPhaseError, new EventHandler(this.CodeDomain_SelectMarkerXChanged));
            this.UnHookMarkerXChangedEvent(this._graphEvm, new EventHandler(this.CodeDomain_SelectMarkerXChanged));
            this.UnHookMarkerXChangedEvent(this._graphSlotEvm, new EventHandler(this.CodeDomain_SelectMarkerXChanged));
            this.UnHookMarkerXChangedEvent(this._graphSlotFreqError, new EventHandler(this.CodeDomain_SelectMarkerXChanged));
            this.UnHookMarkerXChangedEvent(this._graphSlotPeakCde, new EventHandler(this.CodeDomain_SelectMarkerXChanged));
            this.UnHookTraceRefreshEventToGraphs();
        }
    }
}
