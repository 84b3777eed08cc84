/*
 * Keeps the marker display of a Bluetooth transmit analysis view in step with marker parameters
 * held in a data dictionary. The constructor reads the marker parameter arrays and binds three
 * graphs (RF envelope, demod waveform and RF spectrum). ConnectEvents then hooks parameter and
 * trace-refresh events. Each trace refresh redraws every marker on the graph named by its trace
 * parameter and fills in the readout for the selected marker. Hardkey handlers open the marker,
 * marker function and peak search soft panels, bind the selected marker to a trace and forward
 * searches to BluetoothMarkerDataHandler. Selection flows both ways: graph selection events write
 * the 1-based SelectedMarker parameter, and SyncPanelsToDataObjects copies it back to all graphs
 * under DataObject.SyncRoot.
 */
using System;

using Agilent.SA.Application;
using Agilent.SA.Dsp;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Spectrum;
using Agilent.SA.Types;

using Keysight.SA.Data;
using MarkerDepInfos = Agilent.SA.Measurements.MarkerDepInfos;

namespace Agilent.SA.Measurements.TransmitAnalysisMeasurement
{
    using MarkerMode = Agilent.SA.Graph.MarkerMode;
    internal class BluetoothMarkerUIHandler
    {
        /// <summary>
        /// Supplies the three graph controls, the soft panel host and the active function widget
        /// used throughout.
        /// </summary>
        private TransmitAnalysisMeasViewContainer m_measView;
        private IDataDictionary m_data;

        /// <summary>
        /// Same object as m_dataHandler, since both are set from the constructor's helper argument,
        /// so calls through either field reach one handler.
        /// </summary>
        private BluetoothMarkerDataHandler m_helper;
        /// <summary>
        /// Indexed by the numeric value of a MarkerTrace. Slot 0 is the RF envelope graph, slot 1
        /// the demod waveform graph and slot 2 the RF spectrum graph. This matches how
        /// MarkerTraceChanged and the selection handlers pair Spectrum, Waveform and SpectrumTrace
        /// with these slots. Reordering the array would draw markers on the wrong graph.
        /// </summary>
        private DisplayBase[] m_Graphs;
        private IDoubleParameterArray m_markerXArray;
        private IDoubleParameterArray m_markerAbsXArray;
        private IDoubleParameterArray m_markerYArray;

        private IEnumParameterArray m_markerTypeArray;
        private IEnumParameterArray m_markerTraceArray;
        private IBooleanParameterArray m_markerStateArray;
        /// <summary>
        /// 1-based marker number. Every array access subtracts one, so selected marker 3 reads
        /// element 2, while the graphs receive the 1-based value unchanged.
        /// </summary>
        private IIntParameter m_SelectedMarker;
        private IIntParameterArray m_relativeToArray;
        private IBooleanParameter m_markerCoupling;

        private IFrequencyParameter m_centerFrequency;
        private IFrequencyParameter m_span;

        // Spectral Marker Information
        private IEnumParameterArray m_markerFctnTypeArray;
        private IListParameter m_traceArray;
        private IDoubleParameterArray m_bandSpanArray;
        private IDoubleParameterArray m_bandLeftArray;
        private IDoubleParameterArray m_bandRightArray;

        /// <summary>
        /// Same graph object as m_Graphs[2], since both come from RfSpectrumControl.Graph.
        /// Width-line and readout settings made through it therefore appear on the graph where
        /// SpectrumTrace markers are drawn.
        /// </summary>
        private SpectralGraph m_spectralGraph;
        private BluetoothMarkerDataHandler m_dataHandler;

        /// <summary>
        /// Read by the marker and peak search hardkey handlers to choose which trace the selected
        /// marker is bound to.
        /// </summary>
        protected IEnumParameter m_ViewSelect;

        // Constructor
        public BluetoothMarkerUIHandler(IDataDictionary dd, TransmitAnalysisMeasViewContainer measView, BluetoothMarkerDataHandler helper)
        {
            m_data = dd;
            m_measView = measView;

            m_helper = helper;
            m_dataHandler = helper;
            m_spectralGraph = m_measView.RfSpectrumControl.Graph;
            // Initialize must run first, because InitializeSoftPanels reads m_SelectedMarker and
            // m_Graphs, which Initialize fills.
            Initialize();
            InitializeSoftPanels();
        }

        // Methods
        private void Initialize()
        {
            //get command parameters out of the data dictionary
            m_markerXArray = m_data.SafeGet<IDoubleParameterArray>("MarkerXValue");

            // Seeds the first 12 marker X values with the current center frequency. The
            // MarkerXValue array must hold at least 12 elements, or the indexer fails.
            for (int i = 0; i < 12; i++)
            {
                m_markerXArray[i].Value = m_data.SafeGet<IFrequencyParameter>("Center Frequency").Value;
            }
            m_markerAbsXArray = m_data.SafeGet<IDoubleParameterArray>("MarkerAbsX");
            
            m_markerYArray = m_data.SafeGet<IDoubleParameterArray>("MarkerYValue");

            m_markerTypeArray = m_data.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
            m_markerTraceArray = m_data.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
            m_markerStateArray = m_data.SafeGet<IBooleanParameterArray>("MarkerState");
            m_SelectedMarker = m_data.SafeGet<IIntParameter>("SelectedMarker");

            m_relativeToArray = m_data.SafeGet<IIntParameterArray>("ReferenceTo");
            m_markerCoupling = m_data.SafeGet<IBooleanParameter>("CoupleMarkers");
            m_centerFrequency = m_data.SafeGet<IFrequencyParameter>("Center Frequency");
            m_span = m_data.SafeGet<IFrequencyParameter>("Span");

            // Spectral Marker objects
            m_markerFctnTypeArray = m_data.SafeGet<IEnumParameterArray>(CBluetoothNames.MarkerFunctionType);

            m_traceArray = m_data.SafeGet<IListParameter>("SpectrumTrace");

            m_bandSpanArray = m_data.SafeGet<IDoubleParameterArray>(CBluetoothNames.MarkerBandSpan);

            m_bandRightArray = m_data.SafeGet<IDoubleParameterArray>(CBluetoothNames.MarkerBandRight);

            m_bandLeftArray = m_data.SafeGet<IDoubleParameterArray>(CBluetoothNames.MarkerBandLeft);
            
            m_Graphs = new DisplayBase[3];
            m_Graphs[1] = m_measView.DemodWaveformControl.Graph;
            m_Graphs[0] = m_measView.RfEnvelopeControl.Graph;
            m_Graphs[2] = m_measView.RfSpectrumControl.Graph;             

            //subscribe to when the graph changes markers
            m_Graphs[1].SelectMarkerNumChanged += new EventHandler(DemodGraph_SelectMarkerNumChanged);
            m_Graphs[0].SelectMarkerNumChanged += new EventHandler(RfEnvelopeGraph_SelectMarkerNumChanged);
            m_Graphs[2].SelectMarkerNumChanged += new EventHandler(RfSpectrumGraph_SelectMarkerNumChanged);

            //ViewSelect
            m_ViewSelect = m_data.SafeGet<IEnumParameter>(SAMParameterNameString.ViewSelect);
        }

        /// <summary>
        /// Pushes the stored selected marker number into all three graphs at startup, holding
        /// DataObject.SyncRoot as the other graph updates in this class do.
        /// </summary>
        private void InitializeSoftPanels()
        {
            lock (DataObject.SyncRoot)
            {
                foreach (DisplayBase g in m_Graphs)
                {
                    m_Graphs[1].SelectedMarker = m_SelectedMarker.Value;
                    m_Graphs[0].SelectedMarker = m_SelectedMarker.Value;
                    m_Graphs[2].SelectedMarker = m_SelectedMarker.Value;
                }
            }
        }

        /// <summary>
        /// Hooks the per-marker trace and state changes plus the view's trace refresh. These three
        /// kinds of subscription are added without a prior removal, so DisconnectEvents should run
        /// before this is called again or each handler would fire twice.
        /// </summary>
        public void ConnectEvents()
        {
            for (int i = 0; i < m_markerTraceArray.Size; i++)
            {
                m_markerTraceArray[i].AfterValueChanged += new EventHandler(MarkerTraceChanged);
            }

            for (int i = 0; i < m_markerStateArray.Size; i++)
            {
                m_markerStateArray[i].AfterValueChanged += new EventHandler(MarkerStateChanged);
            }
            m_measView.TraceRefreshed += new EventHandler(TraceRefreshed);

            // Removing before adding leaves exactly one subscription per graph handler. Initialize
            // already added them, and a delegate built from the same method and target matches the
            // existing one, so the removal drops it and the add restores a single copy.
            m_Graphs[1].SelectMarkerNumChanged -= new EventHandler(DemodGraph_SelectMarkerNumChanged);
            m_Graphs[0].SelectMarkerNumChanged -= new EventHandler(RfEnvelopeGraph_SelectMarkerNumChanged);
            m_Graphs[2].SelectMarkerNumChanged -= new EventHandler(RfSpectrumGraph_SelectMarkerNumChanged);
            m_Graphs[1].SelectMarkerNumChanged += new EventHandler(DemodGraph_SelectMarkerNumChanged);
            m_Graphs[0].SelectMarkerNumChanged += new EventHandler(RfEnvelopeGraph_SelectMarkerNumChanged);
            m_Graphs[2].SelectMarkerNumChanged += new EventHandler(RfSpectrumGraph_SelectMarkerNumChanged);
        }

        /// <summary>
        /// Reverses ConnectEvents. Removing a handler that was never added has no effect and does
        /// not throw, so this can run without a prior connect.
        /// </summary>
        public void DisconnectEvents()
        {
            //dis-connect the events
            int i;
            for (i = 0; i < m_markerTraceArray.Size; i++)
            {
                m_markerTraceArray[i].AfterValueChanged -= new EventHandler(MarkerTraceChanged);
            }
            for (i = 0; i < m_markerStateArray.Size; i++)
            {
                m_markerStateArray[i].AfterValueChanged -= new EventHandler(MarkerStateChanged);
            }
            m_measView.TraceRefreshed -= new EventHandler(TraceRefreshed);

            // The graph selection handlers are added in Initialize and again by ConnectEvents, which
            // restores them after they are removed here.
            m_Graphs[1].SelectMarkerNumChanged -= new EventHandler(DemodGraph_SelectMarkerNumChanged);
            m_Graphs[0].SelectMarkerNumChanged -= new EventHandler(RfEnvelopeGraph_SelectMarkerNumChanged);
            m_Graphs[2].SelectMarkerNumChanged -= new EventHandler(RfSpectrumGraph_SelectMarkerNumChanged);
        }

        /// <summary>
        /// Opens the marker soft panel with SelectTracePanel as its child. It then makes sure at
        /// least one marker is on, binds the selected marker to a trace chosen from the view
        /// selection and re-syncs graph selection.
        /// </summary>
        public void MarkerHKeyPressed()
        {
            //launch the panel
            m_measView.PanelBase.SetContext(

                new SoftPanelActivationInfo(typeof(MarkerPanelInfo), new object[]{
                        new int[] { // button ids for this panel
                              36372,
                              36375,
                              36376,
                              36377,
                              36507,
                              36386
							},
                        new int[] { // special button ids for this panel
                              36386
							},
                        new int[] { // corresponding text labels for this panel
                              36373,
                              36373,
                              36373,
                              36373,
                              36373,
                              36373,
                              36373,
                              36373,
                              36373,
                              36373,
                              36373,
                              36373,
                              36373 },
                        new int[] { // corresponding text suffixes for this panel
                              36381,
                              36381,
                              36381,
                              36381,
                              36381,
                              36381,
                              36381,
                              36381,
                              36381,
                              36381,
                              36381,
                              36381,
                              36381 },
                        typeof(SelectTracePanel),             // ChildPanelType
                        true,	                            // AutoSwitch to Child Panel if clicked
                        36382}));          // ChildPanelParentButtonId


            // Always seems to be one marker on, but if none are active,
            // activate the currently selected one.
            if(!m_helper.IsAnyMarkerOn)
            {
                // The index is SelectedMarker minus one, so a SelectedMarker of 0 would give -1
                // here; the parameter has to stay at 1 or above.
                m_markerStateArray[m_SelectedMarker.Value-1].Value = true;
            }

            //update the marker widget
            m_measView.ActiveFunction.SelectedObject = m_markerXArray[m_SelectedMarker.Value - 1];

            //set the trace that the selected marker is associated with to match the view select.
            if (m_ViewSelect.Value.Equals(ViewSelect.SpectrumMeas))
            {
                // The view-to-trace mapping is SpectrumMeas to Waveform, WaveformMeas to Spectrum,
                // and AllMeas to SpectrumTrace; any other view leaves the trace unchanged. Once
                // ConnectEvents has run, writing the trace parameter raises AfterValueChanged, so
                // MarkerTraceChanged switches the marker off on the other two graphs.
                m_markerTraceArray[m_SelectedMarker.Value - 1].Value = MarkerTrace.Waveform;
             }
            else if (m_ViewSelect.Value.Equals(ViewSelect.WaveformMeas))
            {
                m_markerTraceArray[m_SelectedMarker.Value - 1].Value = MarkerTrace.Spectrum;
            }
            else if (m_ViewSelect.Value.Equals(ViewSelect.AllMeas))
            {
                m_markerTraceArray[m_SelectedMarker.Value - 1].Value = MarkerTrace.SpectrumTrace;
           }

            //Sync
            SyncPanelsToDataObjects();
        }

        /// <summary>
        /// Unlike MarkerHKeyPressed, this leaves the selected marker's trace as it is and passes no
        /// id tables to the panel.
        /// </summary>
        public void MarkerFunctionHKeyPressed()
        {
            //launch Marker Function Panel
            m_measView.PanelBase.SetContext(
                new SoftPanelActivationInfo(typeof(MarkerFunctionPanel)));

            // Always seems to be one marker on, but if none are active,
            // activate the currently selected one.
            if (!m_dataHandler.IsAnyMarkerOn)
            {
                m_markerStateArray[m_SelectedMarker.Value - 1].Value = true;
            }

            //update the marker widget
            m_measView.ActiveFunction.SelectedObject = m_markerXArray[m_SelectedMarker.Value - 1];

            //Sync
            SyncPanelsToDataObjects();
        }

        /// <summary>
        /// Binds the selected marker to a trace from the view selection, then moves that marker to
        /// the maximum through MarkerMax and re-syncs selection. Unlike the other hardkeys, it does
        /// not switch a marker on when none is on.
        /// </summary>
        public void PeakSearchHKeyPressed()
        {
            //launch Peak Search Panel
            int nextLower = 36388;
            int nextRight = 36389;
            int nextLeft = 36390;
            int markerDelta = 36391;
            int pkToPkSearch = 36392;
            int adjacentChannel = 0;
            int all = 36393;
            int off = 36394;
            // Each button handler passed here reads SelectedMarker when it is clicked, not now, so
            // it acts on whichever marker is selected at that moment.
            m_measView.PanelBase.SetContext(
                new SoftPanelActivationInfo(typeof(PeakSearchPanelInfo),
                new object[]{nextLower, nextRight, nextLeft,
                              markerDelta, pkToPkSearch, adjacentChannel, all, off,
                              new EventHandler(OnNextLower_Button),
                              new EventHandler(OnNextRight_Button),
                              new EventHandler(OnNextLeft_Button),
                              new EventHandler(OnMarkerDelta_Button),
                              null,
                              new EventHandler(OnPkToPkSearch_Button),
                              new EventHandler(OnMinSearch_Button),
                              true}));

            //set the trace that the selected marker is associated with to match the view select.
            if (m_ViewSelect.Value.Equals(ViewSelect.SpectrumMeas))
            {
                m_markerTraceArray[m_SelectedMarker.Value - 1].Value = MarkerTrace.Waveform;
            }
            else if (m_ViewSelect.Value.Equals(ViewSelect.WaveformMeas))
            {
                m_markerTraceArray[m_SelectedMarker.Value - 1].Value = MarkerTrace.Spectrum;
            }
            else if (m_ViewSelect.Value.Equals(ViewSelect.AllMeas))
            {
                m_markerTraceArray[m_SelectedMarker.Value - 1].Value = MarkerTrace.SpectrumTrace;
            }

            // MarkerMax takes the 1-based marker number, like every search call on m_dataHandler.
            // The trace assignment above happens before this search runs.
            m_dataHandler.MarkerMax(m_SelectedMarker.Value);
            SyncPanelsToDataObjects();
        }

        /// <summary>
        /// Redraws every marker from the parameter arrays. Markers that are on get their mode, band
        /// width line, position and trace data on the graph their trace selects; markers that are
        /// off are switched off on that graph only. The readouts always describe the selected
        /// marker, whichever marker the loop is on. Called on each TraceRefreshed.
        /// </summary>
        private void DoMarkerRefresh()
        {
            lock (DataObject.SyncRoot)
            {
                int selectedIdx = m_SelectedMarker.Value - 1;

                for (int i = 0; i < m_markerStateArray.Size; i++)
                {
                    // Picks the graph by casting the trace enum to an index, which relies on
                    // m_Graphs being ordered as the MarkerTrace values.
                    DisplayBase g = m_Graphs[(int)m_markerTraceArray[i].Value];

                    //if marker state is "on" then show the marker
                    if (m_markerStateArray[i].Value == true)
                    {
                        // Marker types other than Normal and Delta leave the marker's previous
                        // mode in place.
                        if (m_helper.GetMarkerType(i) == MarkerDepInfos.MarkerType.Normal)
                        {
                            g.Markers[i].Mode = MarkerMode.Absolute;
                        }
                        else if (m_helper.GetMarkerType(i) == MarkerDepInfos.MarkerType.Delta)
                        {
                            g.Markers[i].Mode = MarkerMode.Delta;
                            // Delta markers also take their reference marker number from the
                            // helper.
                            g.Markers[i].RefNumber = m_helper.GetMarkerReference(i);
                        }

                        string sOrigUnit = "";

                        if ((MarkerTrace)(int)m_markerTraceArray[i].Value == MarkerTrace.SpectrumTrace)
                        {
                            //Generate WidthLine for spectral marker
                            MarkerFunctionType FunctionType = m_dataHandler.GetMarkerFunctionType(i);
                            // The width line follows marker i's own function. Off hides it, and
                            // the three band functions show it with the band span as width. Only
                            // ChannelPowerDensity draws wings that do not span the full height.
                            if (FunctionType == MarkerFunctionType.Off)
                            {
                                m_spectralGraph.Markers[i].WidthVisible = false;
                            }
                            else
                            {
                                switch (FunctionType)
                                {
                                    case MarkerFunctionType.ChannelPowerDensity:
                                        m_spectralGraph.Markers[i].WidthVisible = true;
                                        m_spectralGraph.Markers[i].WingFullHeight = false;
                                        m_spectralGraph.Markers[i].Width = m_dataHandler.GetBandSpan(i);
                                        break;

                                    case MarkerFunctionType.Channel:
                                        m_spectralGraph.Markers[i].WidthVisible = true;
                                        m_spectralGraph.Markers[i].WingFullHeight = true;
                                        m_spectralGraph.Markers[i].Width = m_dataHandler.GetBandSpan(i);
                                        break;

                                    case MarkerFunctionType.Occupied:
                                        m_spectralGraph.Markers[i].WidthVisible = true;
                                        m_spectralGraph.Markers[i].WingFullHeight = true;
                                        m_spectralGraph.Markers[i].Width = m_dataHandler.GetBandSpan(i);
                                        break;

                                    default:
                                        // Any other function value throws inside the loop. The
                                        // remaining markers keep their old state and the graphs
                                        // are not invalidated, though the lock statement still
                                        // releases SyncRoot.
                                        throw new Exception(
                                            "Transmit Analysis MarkerHandler: Unsupported Marker Function Type is specified");
                                }
                            }

                            // The readout is chosen from the selected marker's function, not
                            // marker i's, and is rewritten on every pass for a marker bound to
                            // SpectrumTrace. For example, with markers 1 and 2 on and marker 2
                            // selected using Channel, both passes set ChannelPower mode and the
                            // unit "dBm".
                            switch (m_dataHandler.GetMarkerFunctionType(selectedIdx))
                            {
                                case MarkerFunctionType.ChannelPowerDensity:
                                    m_spectralGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
                                    m_spectralGraph.MarkerResults.SelectMarkerText.BFMode = BandFunctionType.ChannelPowerDensity;
                                    sOrigUnit = "dBm/Hz";
                                    break;

                                case MarkerFunctionType.Channel:
                                    m_spectralGraph.MarkerReadOut.SecondLineText.UseExternalFormat = false;
                                    m_spectralGraph.MarkerResults.SelectMarkerText.BFMode = BandFunctionType.ChannelPower;
                                    sOrigUnit = "dBm";
                                    break;

                                case MarkerFunctionType.Occupied:
                                    m_spectralGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
                                    m_spectralGraph.MarkerResults.SelectMarkerText.BFMode = BandFunctionType.OccupiedPowerBandwidth;
                                    sOrigUnit = "dBm/Hz";
                                    break;

                                case MarkerFunctionType.Off:
                                    m_spectralGraph.MarkerReadOut.SecondLineText.UseExternalFormat = false;
                                    m_spectralGraph.MarkerResults.SelectMarkerText.BFMode = BandFunctionType.Off;

                                    // With the function Off, the unit follows the selected
                                    // marker's type: Normal gives "dBm", Delta gives "dB", and any
                                    // other type leaves the unit empty.
                                    if (m_markerTypeArray[selectedIdx].Value.Equals(MarkerDepInfos.MarkerType.Normal))
                                    {
                                        sOrigUnit = "dBm";
                                    }
                                    else if (m_markerTypeArray[selectedIdx].Value.Equals(MarkerDepInfos.MarkerType.Delta))
                                    {   //To show dB at only Y axis (second line in the readout)
                                        sOrigUnit = "dB";
                                    }

                                    break;

                                default:
                                    throw new Exception(
                                        "Transmit Analysis MarkerHandler: Unsupported Marker Function Type is specified");
                            }

                            m_spectralGraph.MarkerReadOut.FirstLineText.Value = m_markerXArray[selectedIdx].Value;

                            // The unit is appended directly to the formatted Y value. If that
                            // value formats as "-12.5" under Channel, the second line reads
                            // "-12.5dBm".
                            m_spectralGraph.MarkerReadOut.SecondLineText.FormatedString = m_markerYArray[m_SelectedMarker.Value - 1].FormattedValue + sOrigUnit;

                        }

                        else if ((MarkerTrace)(int)m_markerTraceArray[i].Value == MarkerTrace.Spectrum)
                        {
                            // A marker bound to Spectrum writes the RF envelope graph's readout,
                            // using the same type-to-unit rule as the Off case above.
                            if (m_markerTypeArray[selectedIdx].Value.Equals(MarkerDepInfos.MarkerType.Normal))
                            {
                                sOrigUnit = "dBm";
                            }
                            else if (m_markerTypeArray[selectedIdx].Value.Equals(MarkerDepInfos.MarkerType.Delta))
                            {
                                //To show dB at only Y axis (second line in the readout)
                                sOrigUnit = "dB";
                            }

                            m_measView.RfEnvelopeControl.Graph.MarkerReadOut.SecondLineText.UseExternalFormat = true;

                            m_measView.RfEnvelopeControl.Graph.MarkerReadOut.FirstLineText.Value = m_markerXArray[selectedIdx].Value;

                            m_measView.RfEnvelopeControl.Graph.MarkerReadOut.SecondLineText.FormatedString = m_markerYArray[m_SelectedMarker.Value - 1].FormattedValue + sOrigUnit;

                        }
                        else
                        {
                            // Any trace value other than SpectrumTrace and Spectrum lands here and
                            // writes the demod waveform graph's readout. Normal and Delta both use
                            // "Hz"; other types get no unit.
                            if (m_markerTypeArray[selectedIdx].Value.Equals(MarkerDepInfos.MarkerType.Normal))
                            {
                                sOrigUnit = "Hz";
                            }
                            else if (m_markerTypeArray[selectedIdx].Value.Equals(MarkerDepInfos.MarkerType.Delta))
                            {
                                sOrigUnit = "Hz";
                            }

                            m_measView.DemodWaveformControl.Graph.MarkerReadOut.SecondLineText.UseExternalFormat = true;

                            m_measView.DemodWaveformControl.Graph.MarkerReadOut.FirstLineText.Value = m_markerXArray[selectedIdx].Value;

                            m_measView.DemodWaveformControl.Graph.MarkerReadOut.SecondLineText.FormatedString = m_markerYArray[m_SelectedMarker.Value - 1].FormattedValue + sOrigUnit;

                        }

                        //update the graph's X & Y positions
                        g.Markers[i].X = m_helper.GetMarkerAbsXPosition(i);
                        // Positions come from the helper's absolute X/Y getters, and the marker is
                        // attached to the first trace of its graph.
                        g.Markers[i].Y = m_helper.GetMarkerAbsYPosition(i);
                        g.Markers[i].TraceData = g.Traces[0];


                    }
                    else
                    {
                        // Only the graph the marker's trace points to is updated here. Copies on
                        // the other graphs are switched off by MarkerTraceChanged and
                        // MarkerStateChanged.
                        g.Markers[i].Mode = MarkerMode.Off;
                    }
                }

                //if any marker is on, turn on marker readouts
                if (m_helper.IsAnyMarkerOn)
                {
                    // Each graph shows its readout only while the selected marker is active on
                    // that graph. When no marker is on, the readouts keep whatever visibility they
                    // last had.
                    for (int i = 0; i < m_Graphs.Length; i++)
                    {
                        if (m_Graphs[i].Markers[selectedIdx].Mode != MarkerMode.Off)
                        {
                            m_Graphs[i].MarkerReadOut.Visible = true;
                        }
                        else
                        {
                            m_Graphs[i].MarkerReadOut.Visible = false;
                        }
                    }
                }
            }

            // Repaint requests go out after the lock is released; SyncPanelsToDataObjects then
            // takes the lock again on its own.
            for (int i = 0; i < m_Graphs.Length; i++)
            {
                m_Graphs[i].Invalidate(false);
            }

            // now select markers in the graphs appropriately
            SyncPanelsToDataObjects();
        }

        /// <summary>
        /// Copies the 1-based selected marker number into all three graphs while holding
        /// DataObject.SyncRoot, as DoMarkerRefresh does.
        /// </summary>
        private void SyncPanelsToDataObjects()
        {
            lock (DataObject.SyncRoot)
            {
                m_Graphs[1].SelectedMarker = m_SelectedMarker.Value;
                m_Graphs[0].SelectedMarker = m_SelectedMarker.Value;
                m_Graphs[2].SelectedMarker = m_SelectedMarker.Value;
            }
        }

        /// <summary>
        /// Runs on every trace update of the view, so marker positions and readouts follow new
        /// data. It is subscribed only between ConnectEvents and DisconnectEvents.
        /// </summary>
        private void TraceRefreshed(object sender, EventArgs e)
        {
            DoMarkerRefresh();
        }

        /// <summary>
        /// The sender is the changed element of the marker trace array, and FindIndex turns it into
        /// the zero-based marker index used for graph marker slots. The new graph only receives the
        /// selection here; the marker itself appears there on the next DoMarkerRefresh. Trace
        /// values outside the three cases change no graph.
        /// </summary>
        private void MarkerTraceChanged(object sender, EventArgs e)
        {
            IEnumParameter newTrace = (IEnumParameter)sender;
            int markerIndex = m_markerTraceArray.FindIndex(newTrace);

            switch ((MarkerTrace)(int)newTrace.Value)
            {
                case MarkerTrace.Waveform:
                    m_Graphs[1].SelectedMarker = m_SelectedMarker.Value;
                    m_Graphs[0].Markers[markerIndex].Mode = MarkerMode.Off;
                    m_Graphs[2].Markers[markerIndex].Mode = MarkerMode.Off;
                    break;

                case MarkerTrace.Spectrum:
                    m_Graphs[0].SelectedMarker = m_SelectedMarker.Value;
                    m_Graphs[1].Markers[markerIndex].Mode = MarkerMode.Off;
                    m_Graphs[2].Markers[markerIndex].Mode = MarkerMode.Off;
                    break;

                case MarkerTrace.SpectrumTrace:
                    m_Graphs[2].SelectedMarker = m_SelectedMarker.Value;
                    m_Graphs[1].Markers[markerIndex].Mode = MarkerMode.Off;
                    m_Graphs[0].Markers[markerIndex].Mode = MarkerMode.Off;
                    break;
            }

            m_measView.ActiveFunction.SelectedObject = m_markerXArray[m_SelectedMarker.Value - 1];
        }

        // This event handler is called when we toggle the marker state (show / hide).

        private void MarkerStateChanged(object sender, EventArgs e)
        {
            // Have to turn off all "marker structures" on all the other traces.
            for (int i = 0; i < m_markerStateArray.Size; i++)
            {
                // Only markers that are now off are touched, on every graph. A marker just
                // switched on stays hidden until DoMarkerRefresh draws it on its trace's graph.
                if (m_markerStateArray[i].Value == false)
                {
                    for (int j = 0; j < m_Graphs.Length; j++)
                    {
                        m_Graphs[j].Markers[i].Mode = MarkerMode.Off;
                    }
                }
            }
        }

        /// <summary>
        /// Reads the selected number from the graph this handler belongs to, found by casting
        /// MarkerTrace.Waveform to the m_Graphs index. It stores that number in SelectedMarker and
        /// moves the active function to that marker.
        /// </summary>
        private void DemodGraph_SelectMarkerNumChanged(object sender, EventArgs e)
        {
            m_SelectedMarker.Value = m_Graphs[(int)MarkerTrace.Waveform].SelectedMarker;
            m_measView.ActiveFunction.SelectedObject = m_markerXArray[m_SelectedMarker.Value - 1];
        }

        private void RfEnvelopeGraph_SelectMarkerNumChanged(object sender, EventArgs e)
        {
            // Same pattern as the demod handler, using MarkerTrace.Spectrum to reach the RF
            // envelope graph in slot 0.
            m_SelectedMarker.Value = m_Graphs[(int)MarkerTrace.Spectrum].SelectedMarker;
            m_measView.ActiveFunction.SelectedObject = m_markerXArray[m_SelectedMarker.Value - 1];
        }

        private void RfSpectrumGraph_SelectMarkerNumChanged(object sender, EventArgs e)
        {
            // Same pattern again, using MarkerTrace.SpectrumTrace to reach the RF spectrum graph
            // in slot 2.
            m_SelectedMarker.Value = m_Graphs[(int)MarkerTrace.SpectrumTrace].SelectedMarker;
            m_measView.ActiveFunction.SelectedObject = m_markerXArray[m_SelectedMarker.Value - 1];
        }

        /// <summary>
        /// Each search button passes the 1-based selected marker number to the data handler. No
        /// redraw is started here.
        /// </summary>
        private void OnNextLower_Button(object sender, EventArgs e)
        {
            m_dataHandler.MarkerNextLower(m_SelectedMarker.Value);
            
        }

        private void OnNextLeft_Button(object sender, EventArgs e)
        {
            m_dataHandler.MarkerNextLeft(m_SelectedMarker.Value);
        }

        private void OnNextRight_Button(object sender, EventArgs e)
        {
             m_dataHandler.MarkerNextRight(m_SelectedMarker.Value);
        }

        /// <summary>
        /// Only the type parameter changes here. DoMarkerRefresh sets the delta mode and reference
        /// number on its next pass.
        /// </summary>
        private void OnMarkerDelta_Button(object sender, EventArgs e)
        {
            m_markerTypeArray[m_SelectedMarker.Value - 1].Value = MarkerDepInfos.MarkerType.Delta;
        }

        private void OnPkToPkSearch_Button(object sender, EventArgs e)
        {
            m_dataHandler.MarkerPkToPk(m_SelectedMarker.Value);
            
        }

        /// <summary>
        /// The minimum search also takes the 1-based number of the currently selected marker.
        /// </summary>
        private void OnMinSearch_Button(object sender, EventArgs e)
        {
            m_dataHandler.MarkerMin(m_SelectedMarker.Value);
        }

    }
}
