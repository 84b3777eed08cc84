/*
 * Keeps two marker-capable graphs, the RF envelope graph and the FFT spectrum graph, in step with
 * per-marker parameter arrays fetched by name from a data dictionary. The constructor fetches the
 * parameters, seeds marker X values and hooks graph selection events, and ConnectEvents later adds
 * the parameter and trace-refresh handlers. Each trace refresh runs DoMarkerRefresh, which under
 * DataObject.SyncRoot copies mode, delta reference, band width, position and readout text from the
 * parameters into the graph markers, then redraws. Hardkey methods set the soft panel context,
 * move the selected marker onto the trace that matches the current view, and hand searches to the
 * marker data handler. SelectedMarker holds a 1-based number, so array lookups subtract one, while
 * the data handler's search calls receive the 1-based number itself.
 */
using System;

using Agilent.SA.Application;
using Agilent.SA.Graph;
using Agilent.SA.GpsaTypes;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.MarkerDepInfos;
using Agilent.SA.Spectrum;
using Keysight.SA.Data;
using MarkerFunctionType = Agilent.SA.Measurements.BluetoothEnums.MarkerFunctionType;


namespace Agilent.SA.Measurements.IbemMeasurement
{
    /// <summary>
    /// Bridges marker parameters and graph markers in both directions: parameter changes and trace
    /// refreshes update the graphs, and selection changes on either graph update the SelectedMarker
    /// parameter.
    /// </summary>
    public class IbemMarkerUIHandler
    {

        private IbemMeasViewContainer m_measView;
        IDataDictionary m_data;
        /// <summary>
        /// Set to the same IbemMarkerDataHandler instance as m_dataHandler, so both fields reach
        /// one object and one marker state.
        /// </summary>
        private IbemMarkerDataHandler m_helper;
        private DisplayBase[] m_Graphs;

        /// <summary>
        /// One X value per marker, indexed 0-based. It is also the object handed to ActiveFunction
        /// whenever a marker becomes the one being edited.
        /// </summary>
        private IDoubleParameterArray m_markerXArray;
        private IDoubleParameterArray m_markerAbsXArray;
        private IDoubleParameterArray m_markerYArray;
        private IEnumParameterArray m_markerTypeArray;
        private IEnumParameterArray m_markerTraceArray;
        private IBooleanParameterArray m_markerStateArray;
        /// <summary>
        /// 1-based marker number. Marker 3 reads array slot 2, and the graphs' SelectedMarker takes
        /// the same 1-based number unchanged.
        /// </summary>
        private IIntParameter m_SelectedMarker;
        private IIntParameterArray m_relativeToArray;
        private IBooleanParameter m_markerCoupling;
        private IFrequencyParameter m_centerFrequency;
        private IFrequencyParameter m_span;
        private IEnumParameterArray m_markerFctnTypeArray;
        private IListParameter m_traceArray;
        private IDoubleParameterArray m_bandSpanArray;
        private IDoubleParameterArray m_bandLeftArray;
        private IDoubleParameterArray m_bandRightArray;
        /// <summary>
        /// Refers to the same graph as m_Graphs[1], since both are read from
        /// RfSpectrumControl.Graph. Band-width wings and band-function readout settings are applied
        /// through this field.
        /// </summary>
        private SpectralGraph m_spectralGraph;

        private IbemMarkerDataHandler m_dataHandler;

        protected IEnumParameter m_ViewSelect;

        /// <summary>
        /// Initialize must run before InitializeSoftPanels, because the latter reads m_Graphs and
        /// m_SelectedMarker. Parameter change handlers stay detached until ConnectEvents is called.
        /// </summary>
        public IbemMarkerUIHandler(IDataDictionary dd, IbemMeasViewContainer measView, IbemMarkerDataHandler helper)
        {
            m_data = dd;
            m_measView = measView;
            m_helper = helper;
            m_dataHandler = helper;
            m_spectralGraph = m_measView.RfSpectrumControl.Graph;
            Initialize();
            InitializeSoftPanels();
        }

        private void Initialize()
        {
            // The loop below indexes this array up to MARKER_NUM, so it must hold at least that
            // many entries.
            m_markerXArray = m_data.SafeGet<IDoubleParameterArray>("MarkerXValue");
            for (Int32 i = 0; i < (int)IbemMarkerDataHandler.MARKER_NUM; i++)
            {
                // Every marker X starts at the current center frequency, which places a newly
                // enabled marker mid-span.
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
            m_markerFctnTypeArray = m_data.SafeGet<IEnumParameterArray>(IbemNames.MarkerFunctionType);
            m_traceArray = m_data.SafeGet<IListParameter>("SpectrumTrace");
            m_bandSpanArray = m_data.SafeGet<IDoubleParameterArray>(IbemNames.MarkerBandSpan);
            m_bandRightArray = m_data.SafeGet<IDoubleParameterArray>(IbemNames.MarkerBandRight);
            m_bandLeftArray = m_data.SafeGet<IDoubleParameterArray>(IbemNames.MarkerBandLeft);

            // Slot order matters: 0 is envelope and 1 is spectrum. DoMarkerRefresh and
            // MarkerTraceChanged index this array with the MarkerTrace value cast to int, so those
            // enum values must land on these slots.
            m_Graphs = new DisplayBase[2];
            m_Graphs[0] = m_measView.RfEnvelopeControl.Graph;
            m_Graphs[1] = m_measView.RfSpectrumControl.Graph;

            // These graph subscriptions are made here and renewed in ConnectEvents, and
            // DisconnectEvents removes them. ConnectEvents restores them after a disconnect.
            m_Graphs[0].SelectMarkerNumChanged += RfEnvelopeGraph_SelectMarkerNumChanged;
            m_Graphs[1].SelectMarkerNumChanged += RfSpectrumGraph_SelectMarkerNumChanged;

            // The view selection decides which trace the hardkey handlers move the selected marker
            // onto.
            m_ViewSelect = m_data.SafeGet<IEnumParameter>(SAMParameterNameString.ViewSelect);
        }

        /// <summary>
        /// Copies the 1-based selected marker number to both graphs, so either view opens with the
        /// same marker selected.
        /// </summary>
        private void InitializeSoftPanels()
        {
            lock (DataObject.SyncRoot)
            {
                foreach (DisplayBase g in m_Graphs)
                {
                    m_Graphs[0].SelectedMarker = m_SelectedMarker.Value;
                    m_Graphs[1].SelectedMarker = m_SelectedMarker.Value;
                }
            }
        }

        /// <summary>
        /// One handler is attached to each marker's trace and state parameter, plus the view's
        /// trace refresh and each graph's marker selection. DisconnectEvents removes the same set.
        /// </summary>
        public void ConnectEvents()
        {
            for (int i = 0; i < m_markerTraceArray.Size; ++i)
            {
                m_markerTraceArray[i].AfterValueChanged += new EventHandler(MarkerTraceChanged);
            }

            for (int i = 0; i < m_markerStateArray.Size; ++i)
            {
                m_markerStateArray[i].AfterValueChanged += new EventHandler(MarkerStateChanged);
            }

            m_measView.TraceRefreshed += new EventHandler(TraceRefreshed);

            // Removing before adding leaves exactly one handler on each graph. This holds even
            // though Initialize already subscribed and ConnectEvents may run again after a
            // disconnect.
            m_Graphs[0].SelectMarkerNumChanged -= RfEnvelopeGraph_SelectMarkerNumChanged;
            m_Graphs[0].SelectMarkerNumChanged += RfEnvelopeGraph_SelectMarkerNumChanged;
            m_Graphs[1].SelectMarkerNumChanged -= RfSpectrumGraph_SelectMarkerNumChanged;
            m_Graphs[1].SelectMarkerNumChanged += RfSpectrumGraph_SelectMarkerNumChanged;
        }

        public void DisconnectEvents()
        {
            for (int i = 0; i < m_markerTraceArray.Size; ++i)
            {
                m_markerTraceArray[i].AfterValueChanged -= new EventHandler(MarkerTraceChanged);
            }

            for (int i = 0; i < m_markerStateArray.Size; ++i)
            {
                m_markerStateArray[i].AfterValueChanged -= new EventHandler(MarkerStateChanged);
            }

            m_measView.TraceRefreshed -= new EventHandler(TraceRefreshed);

            // The graph array and its entries are null-checked here, but the parameter arrays and
            // the view are assumed to exist.
            if (m_Graphs != null)
            {
                if (m_Graphs[0] != null)
                {
                    m_Graphs[0].SelectMarkerNumChanged -= new EventHandler(RfEnvelopeGraph_SelectMarkerNumChanged);
                }

                if (m_Graphs[1] != null)
                {
                    m_Graphs[1].SelectMarkerNumChanged -= new EventHandler(RfSpectrumGraph_SelectMarkerNumChanged);
                }
            }

        }

        /// <summary>
        /// Opens the marker soft panel and makes the selected marker editable. The integer arrays
        /// are menu identifiers passed unchanged to SoftPanelActivationInfo.
        /// </summary>
        public void MarkerHKeyPressed()
        {
            #region call marker panel
            m_measView.PanelBase.SetContext(
                new SoftPanelActivationInfo(
                    typeof(MarkerPanelInfo),
                    new int[6] { 42612, 42672, 42615, 42616, 42680, 42622 },
                    new int[1] { 42619 },
                    new int[13] { 42613, 42613, 42613, 42613, 42613, 42613, 42613, 42613, 42613, 42613, 42613, 42613, 42613 },
                    new int[13] { 42620, 42620, 42620, 42620, 42620, 42620, 42620, 42620, 42620, 42620, 42620, 42620, 42620 },
                    typeof(SelectTracePanel),
                    true,
                     42621)); // trace menu content change
            #endregion
            // If every marker is off, the selected marker is switched on. Markers that are already
            // on are left as they are.
            if (!m_helper.IsAnyMarkerOn)
            {
                m_markerStateArray[(int)m_SelectedMarker.Value - 1].Value = true;
            }

            // Puts the selected marker's X value in the active function, so the entry knob and
            // keypad edit its position.
            m_measView.ActiveFunction.SelectedObject = m_markerXArray[m_SelectedMarker.Value - 1];
            // For any view other than these two, the marker keeps its current trace. A changed
            // trace value raises MarkerTraceChanged while events are connected.
            if (((IDataObject)m_ViewSelect).Value.Equals(ViewSelect.Rf_Envelope))
            {
                ((IDataObject)m_markerTraceArray[m_SelectedMarker.Value - 1]).Value = MarkerTrace.Envelope;
            }
            else if (((IDataObject)m_ViewSelect).Value.Equals(ViewSelect.FFT_Spectrum))
            {
                ((IDataObject)m_markerTraceArray[m_SelectedMarker.Value - 1]).Value = MarkerTrace.Spectrum;
            }
            SyncPanelsToDataObjects();
        }

        /// <summary>
        /// The selected marker always goes to the spectrum trace here, whatever the view, because
        /// DoMarkerRefresh applies band widths only to markers on that trace.
        /// </summary>
        public void MarkerFunctionHKeyPressed()
        {
            m_measView.PanelBase.SetContext(
                        new SoftPanelActivationInfo(
                        typeof(MarkerFunctionPanel)));
            if (!m_dataHandler.IsAnyMarkerOn)
            {
                m_markerStateArray[m_SelectedMarker.Value - 1].Value = true;

            }

            m_measView.ActiveFunction.SelectedObject = m_markerXArray[m_SelectedMarker.Value - 1];
            m_markerTraceArray[m_SelectedMarker.Value - 1].Value = MarkerTrace.Spectrum;
            SyncPanelsToDataObjects();
        }
        /// <summary>
        /// Opens the peak search panel, attaches the next-peak, delta, peak-to-peak and minimum
        /// handlers, and then runs a maximum search on the selected marker.
        /// </summary>
        public void PeakSearchHKeyPressed()
        {
            const int toSearchLimitMenu = 42624;
            const int nextLowerMenu = 42625;
            const int nextLeftMenu = 42626;
            const int nextRightMenu = 42627;
            const int peakExcursionMenu = 42628;
            // Passed as the threshold menu identifier alongside the other menu constants.
            const int peakThresholdMenu = 0;

            const int minSearchMenu = 42629;
            const int pktoPkSearchMenu = 42630;

            m_measView.PanelBase.SetContext(
                    new SoftPanelActivationInfo(
                        typeof(PeakSearchPanelInfo),
                        toSearchLimitMenu,
                        nextLowerMenu,
                        nextLeftMenu,
                        nextRightMenu,
                        peakExcursionMenu,
                        peakThresholdMenu,
                        minSearchMenu,
                        pktoPkSearchMenu,
                        new EventHandler(OnNextLower_Button),
                        new EventHandler(OnNextRight_Button),
                        new EventHandler(OnNextLeft_Button),
                        new EventHandler(OnMarkerDelta_Button),
                        null,
                        new EventHandler(OnPkToPkSearch_Button),
                        new EventHandler(OnMinSearch_Button),
                    true));

            // The trace is set to match the view before MarkerMax runs. MarkerMax receives the
            // 1-based marker number.
            if (((IDataObject)m_ViewSelect).Value.Equals(ViewSelect.Rf_Envelope))
            {
                ((IDataObject)m_markerTraceArray[m_SelectedMarker.Value - 1]).Value = MarkerTrace.Envelope;
            }
            else if (((IDataObject)m_ViewSelect).Value.Equals(ViewSelect.FFT_Spectrum))
            {
                ((IDataObject)m_markerTraceArray[m_SelectedMarker.Value - 1]).Value = MarkerTrace.Spectrum;
            }
            m_dataHandler.MarkerMax(m_SelectedMarker.Value);
            SyncPanelsToDataObjects();
        }

        /// <summary>
        /// Pushes the full marker state into both graphs. For each marker it sets the mode, the
        /// delta reference, the band-function wings and the position on the graph its trace names.
        /// It then shows the selected marker's readout on each graph where that marker is drawn.
        /// Graph updates happen inside DataObject.SyncRoot, and the invalidation happens after the
        /// lock is released.
        /// </summary>
        void DoMarkerRefresh()
        {
            lock (DataObject.SyncRoot)
            {
                IDoubleParameterArray xValueArray = m_data.SafeGet<IDoubleParameterArray>("MarkerXValue");

                // Converts the 1-based selection to an array index. For example, SelectedMarker 2
                // becomes 1.
                int selectedMarker = m_SelectedMarker.Value - 1;

                // Loops over every marker slot, on or off. Each marker is drawn only on the graph
                // its trace names.
                for (int i = 0; i < m_markerStateArray.Size; ++i)
                {
                    //m_markerTraceArray[i].Value == MarkerTrace.Envelope: default state: on envelope graph
                    //m_markerTraceArray[i].Value == MarkerTrace.Spectrum: moved to RfSpectrum graph

                    DisplayBase Graph = m_Graphs[(int)m_markerTraceArray[i].Value];
                    if (m_markerStateArray[i].Value)
                    {
                        if (m_helper.GetMarkerType(i) == Agilent.SA.Measurements.MarkerDepInfos.MarkerType.Normal)
                        {
                            Graph.Markers[i].Mode = Agilent.SA.Graph.MarkerMode.Normal;
                        }
                        else if (m_helper.GetMarkerType(i) == Agilent.SA.Measurements.MarkerDepInfos.MarkerType.Delta)
                        {
                            Graph.Markers[i].Mode = Agilent.SA.Graph.MarkerMode.Delta;
                            // A delta marker takes its reference marker number from the helper.
                            Graph.Markers[i].RefNumber = m_helper.GetMarkerReference(i);
                            Graph.Markers[i].Mode = Agilent.SA.Graph.MarkerMode.Delta;
                        }

                        //Band Width Setting 
                        if ((int)((IDataObject)m_markerTraceArray[i]).Value == (int)MarkerTrace.Spectrum)
                        {
                            if (m_dataHandler.GetMarkerFunctionType(i) == MarkerFunctionType.Off)
                            {
                                m_spectralGraph.Markers[i].WidthVisible = false;
                            }
                            else if (m_dataHandler.GetMarkerFunctionType(i) == MarkerFunctionType.NDensity)
                            {
                                m_spectralGraph.Markers[i].WidthVisible = true;
                                m_spectralGraph.Markers[i].WingFullHeight = false;
                                m_spectralGraph.Markers[i].Width = m_dataHandler.GetBandSpan(i);

                            }
                            else if (m_dataHandler.GetMarkerFunctionType(i) == MarkerFunctionType.HigherThanAbsolute)
                            {
                                m_spectralGraph.Markers[i].WidthVisible = true;
                                m_spectralGraph.Markers[i].WingFullHeight = true;

                                m_spectralGraph.Markers[i].Width = m_dataHandler.GetBandSpan(i);
                            }
                            else if (m_dataHandler.GetMarkerFunctionType(i) == MarkerFunctionType.BandPower)
                            {

                                m_spectralGraph.Markers[i].WidthVisible = true;
                                m_spectralGraph.Markers[i].WingFullHeight = true;

                                m_spectralGraph.Markers[i].Width = m_dataHandler.GetBandSpan(i);
                            }
                            else
                            {
                                // Any other function type throws out of the locked block. The lock
                                // is released, the remaining markers are skipped, and the
                                // invalidation below does not run.
                                throw new System.Exception("Transmit Analysis MarkerHandler: Unsupported Marker Function Type is specified");
                            }

                        }
                        //Mkr Readout set

                        string dBmUnit = "";
                        // The readout uses the selected marker's function type, X and Y rather
                        // than marker i. It is therefore rewritten, with the same text, once for
                        // each marker that is on this trace.
                        if ((int)((IDataObject)m_markerTraceArray[i]).Value == (int)MarkerTrace.Spectrum)
                        {
                            // Picks the readout style and unit suffix. Density and band power
                            // append dBm/Hz and higher-than-absolute appends dBm. With the
                            // function off, a normal marker appends dBm and a delta marker appends
                            // dB; any other type leaves the suffix empty.
                            switch (m_dataHandler.GetMarkerFunctionType(selectedMarker))
                            {
                                case MarkerFunctionType.NDensity:
                                    m_spectralGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
                                    m_spectralGraph.MarkerResults.SelectMarkerText.BFMode = Agilent.SA.Spectrum.BandFunctionType.None;

                                    dBmUnit = "dBm/Hz";
                                    break;

                                case MarkerFunctionType.HigherThanAbsolute:
                                    m_spectralGraph.MarkerReadOut.SecondLineText.UseExternalFormat = false;
                                    m_spectralGraph.MarkerResults.SelectMarkerText.BFMode = Agilent.SA.Spectrum.BandFunctionType.High;
                                    dBmUnit = "dBm";

                                    break;
                                case MarkerFunctionType.BandPower:
                                    m_spectralGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
                                    m_spectralGraph.MarkerResults.SelectMarkerText.BFMode = Agilent.SA.Spectrum.BandFunctionType.Integrated;
                                    dBmUnit = "dBm/Hz";
                                    break;
                                case MarkerFunctionType.Off:
                                    m_spectralGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
                                    m_spectralGraph.MarkerResults.SelectMarkerText.BFMode = Agilent.SA.Spectrum.BandFunctionType.Off;
                                    if (((IDataObject)m_markerTypeArray[selectedMarker]).Value.Equals(Agilent.SA.Measurements.MarkerDepInfos.MarkerType.Normal))
                                    {
                                        dBmUnit = "dBm";
                                    }
                                    else if (((IDataObject)m_markerTypeArray[selectedMarker]).Value.Equals(Agilent.SA.Measurements.MarkerDepInfos.MarkerType.Delta))
                                    {
                                        dBmUnit = "dB";
                                    }
                                    break;
                                default:
                                    throw new System.Exception("Transmit Analysis MarkerHandler: Unsupported Marker Function Type is specified");
                            }

                            m_spectralGraph.MarkerReadOut.FirstLineText.Value = m_markerXArray[selectedMarker].Value;
                            // The suffix is appended directly to the formatted Y, so a delta
                            // marker with no function shows its value followed by dB.
                            m_spectralGraph.MarkerReadOut.SecondLineText.FormatedString = m_markerYArray[(int)m_SelectedMarker.Value - 1].FormattedValue + dBmUnit;
                        }
                        else if ((int)((IDataObject)m_markerTraceArray[i]).Value == (int)MarkerTrace.Envelope)
                        {
                            // Envelope markers have no band function, so only the marker type
                            // decides between dBm and dB.
                            if (((IDataObject)m_markerTypeArray[selectedMarker]).Value.Equals(Agilent.SA.Measurements.MarkerDepInfos.MarkerType.Normal))
                            {
                                dBmUnit = "dBm";

                            }
                            else if (((IDataObject)m_markerTypeArray[selectedMarker]).Value.Equals(Agilent.SA.Measurements.MarkerDepInfos.MarkerType.Delta))
                            {
                                dBmUnit = "dB";
                            }
                            m_measView.RfEnvelopeControl.Graph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
                            m_measView.RfEnvelopeControl.Graph.MarkerReadOut.FirstLineText.Value = m_markerXArray[selectedMarker].Value;
                            m_measView.RfEnvelopeControl.Graph.MarkerReadOut.SecondLineText.FormatedString =  m_markerYArray[(int)m_SelectedMarker.Value - 1].FormattedValue + dBmUnit;
                        }

                        // The helper supplies absolute coordinates, and the marker is tied to the
                        // first trace of its graph so it follows that trace's data.
                        Graph.Markers[i].X = m_helper.GetMarkerAbsXPosition(i);
                        Graph.Markers[i].Y = m_helper.GetMarkerAbsYPosition(i);
                        Graph.Markers[i].TraceData = Graph.Traces[0];

                    }
                    else
                    {
                        // Only the copy on the graph this marker's trace names is switched off.
                        // Copies on the other graph are switched off by MarkerTraceChanged and
                        // MarkerStateChanged.
                        Graph.Markers[i].Mode = Agilent.SA.Graph.MarkerMode.Off;

                    }
                }

                // When any marker is on, each graph's readout is shown only if the selected marker
                // is drawn there. For example, a selected marker on the spectrum trace shows the
                // spectrum readout and hides the envelope readout. When no marker is on, readout
                // visibility is left unchanged.
                if (m_helper.IsAnyMarkerOn)
                {
                    for (int i = 0; i < m_Graphs.Length; ++i)
                    {
                        DisplayBase graph;
                        graph = m_Graphs[i];

                        if (m_Graphs[i].Markers[selectedMarker].Mode != Agilent.SA.Graph.MarkerMode.Off)
                        {
                            graph.MarkerReadOut.Visible = true;
                            graph.MarkerReadOut.FirstLineText.Value = m_markerXArray[selectedMarker].Value;
                            graph.MarkerReadOut.SecondLineText.Value = m_markerYArray[(int)m_SelectedMarker.Value - 1].Value;
                        }
                        else
                        {
                            graph.MarkerReadOut.Visible = false;
                        }
                    } 
                }
            }
            // Both graphs are redrawn even if only one changed.
            for (int i = 0; i < m_Graphs.Length; ++i)
            {
                m_Graphs[i].Invalidate(false);
            }
            SyncPanelsToDataObjects();
        }

        /// <summary>
        /// Writes the selection to both graphs under the shared lock, so a marker chosen through
        /// parameters also appears selected on the graph.
        /// </summary>
        private void SyncPanelsToDataObjects()
        {
            lock (DataObject.SyncRoot)
            {
                m_Graphs[0].SelectedMarker = (int)m_SelectedMarker.Value;
                m_Graphs[1].SelectedMarker = (int)m_SelectedMarker.Value;
            }
        }

        /// <summary>
        /// Runs the full marker refresh every time the view reports refreshed trace data.
        /// </summary>
        void TraceRefreshed(object sender, EventArgs e)
        {
                DoMarkerRefresh();
        }

        void MarkerTraceChanged(object sender, EventArgs e)
        {
            // The sender is the single trace parameter that changed. Its position in the trace
            // array gives the marker index.
            IEnumParameter changedArrayMarkerTracePara = (IEnumParameter)sender;

            int markerIndex = m_markerTraceArray.FindIndex(changedArrayMarkerTracePara);

            // Half the trace's X extent past its first X. For example, XFirst 1e9, XDelta 1e3 and
            // Length 1000 give 1.0005e9.
            double midPointX = m_Graphs[(int)changedArrayMarkerTracePara.Value].Traces[0].RawData.XDelta * m_Graphs[(int)changedArrayMarkerTracePara.Value].Traces[0].RawData.Length / 2 + m_Graphs[(int)changedArrayMarkerTracePara.Value].Traces[0].RawData.XFirst;

            int selectedMarker = m_SelectedMarker.Value - 1;
            // The switch moves the marker: its copy on the graph it left is switched off, and the
            // destination graph is given the current 1-based selection. Drawing on the destination
            // waits for the next DoMarkerRefresh.
            switch ((MarkerTrace)changedArrayMarkerTracePara.Value)
            {
                case MarkerTrace.Envelope:
                    m_Graphs[0].SelectedMarker = m_SelectedMarker.Value;
                    m_Graphs[1].Markers[markerIndex].Mode = Agilent.SA.Graph.MarkerMode.Off;

                    break;
                case MarkerTrace.Spectrum:
                    //Band Width Setting 

                    m_Graphs[1].SelectedMarker = m_SelectedMarker.Value;
                    m_Graphs[0].Markers[markerIndex].Mode = Agilent.SA.Graph.MarkerMode.Off;

                    break;

            }

            m_measView.ActiveFunction.SelectedObject = m_markerXArray[m_SelectedMarker.Value - 1];

        }

        /// <summary>
        /// Ignores the sender and rescans every marker, switching off each disabled marker on both
        /// graphs. Markers that were switched on are drawn by the next DoMarkerRefresh.
        /// </summary>
        void MarkerStateChanged(object sender, EventArgs e)
        {
            for (int i = 0; i < m_markerStateArray.Size; ++i)
            {
                if (!(m_markerStateArray[i].Value))
                {
                    for (int j = 0; j < m_Graphs.Length; ++j)
                    {
                        m_Graphs[j].Markers[i].Mode = Agilent.SA.Graph.MarkerMode.Off;
                    }
                }

            }

        }

        /// <summary>
        /// Copies a selection made on the envelope graph into the parameter and points the active
        /// function at that marker's X. This relies on the graph using the same 1-based numbering.
        /// </summary>
        void RfEnvelopeGraph_SelectMarkerNumChanged(object sender, EventArgs e)
        {
            ((IDataObject) m_SelectedMarker).Value = m_Graphs[0].SelectedMarker;
            m_measView.ActiveFunction.SelectedObject = m_markerXArray[m_SelectedMarker.Value - 1];
        }

        /// <summary>
        /// Same as the envelope handler, but takes the selection from the spectrum graph.
        /// </summary>
        void RfSpectrumGraph_SelectMarkerNumChanged(object sender, EventArgs e)
        {
            ((IDataObject)m_SelectedMarker).Value = m_Graphs[1].SelectedMarker;
            m_measView.ActiveFunction.SelectedObject = m_markerXArray[m_SelectedMarker.Value - 1];
        }

        /// <summary>
        /// Each search button passes the 1-based selected marker number to the data handler, which
        /// moves that marker.
        /// </summary>
        private void OnNextLower_Button(Object sender, EventArgs e)
        {
            m_dataHandler.MarkerNextLower(m_SelectedMarker.Value);
        }

        private void OnNextLeft_Button(Object sender, EventArgs e)
        {
            m_dataHandler.MarkerNextLeft(m_SelectedMarker.Value);
        }

        private void OnNextRight_Button(Object sender, EventArgs e)
        {
            m_dataHandler.MarkerNextRight(m_SelectedMarker.Value);
        }

        /// <summary>
        /// Only the marker type changes here. The delta reference is read from the helper when
        /// DoMarkerRefresh next draws the marker.
        /// </summary>
        private void OnMarkerDelta_Button(Object sender, EventArgs e)
        {
            ((IDataObject)m_markerTypeArray[m_SelectedMarker.Value - 1]).Value = MarkerType.Delta;
        }

        private void OnPkToPkSearch_Button(Object sender, EventArgs e)
        {
            m_dataHandler.MarkerPkToPk(m_SelectedMarker.Value);
        }

        private void OnMinSearch_Button(Object sender, EventArgs e)
        {
            m_dataHandler.MarkerMin(m_SelectedMarker.Value);
        }
    }
}
