/*
 * Keeps the marker drawing on the envelope and spectrum graphs of the ACP view in step with marker
 * parameters held in a data dictionary. The constructor resolves the parameter references and
 * hooks each graph's marker-selection event. ConnectEvents must be called before trace refreshes
 * and per-marker trace or state changes reach this handler, and DisconnectEvents removes those
 * handlers. Each trace refresh redraws every marker under DataObject.SyncRoot: mode, band wings,
 * readout text and position. The hardkey handlers open soft panels and switch on the selected
 * marker when none is on, and peak-search buttons forward the 1-based selected marker number to
 * the marker data handler.
 */
using System;
using Xsa.Presentation.DrawEngineBase;
using Xsa.Threading;
using Keysight.SA.Data;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Measurements.CoreMeasurement;
using Agilent.SA.Measurements.MarkerDepInfos;
using Agilent.SA.Commonutility;
using Agilent.SA.DisplayInfos;
using Agilent.SA.Graph.DisplayInfos;
using Agilent.SA.Measurements.BluetoothDataHandlers;
using Agilent.SA.Measurements.BluetoothEnums;
using Agilent.SA.Spectrum;
using Agilent.SA.Measurements;

namespace Agilent.SA.Measurements.AcpMeasurement
{
    using AcpNames = Agilent.SA.Measurements.AcpMeasurement.Constants.Names;
    using MarkerFunctionType = Agilent.SA.InstInterfaces.MarkerFunctionType;
    /// <summary>
    /// Marker numbers in SelectedMarker and on the graphs are 1-based, while the parameter arrays
    /// are 0-based, so every array access uses SelectedMarker minus one (marker 1 is element 0).
    /// </summary>
    public class AcpMarkerUIHandler
    {
        #region .ctor & Variables
        private AcpMeasViewContainer m_measView;
        private IDataDictionary m_data;
        /// <summary>
        /// Used for marker type, reference and absolute position lookups in DoMarkerRefresh; the
        /// constructor assigns it the same instance as m_dataHandler.
        /// </summary>
        private AcpMarkerDataHandler m_helper;

        // Variables saving references to the data objects.
        private Agilent.SA.Graph.DisplayBase[] m_Graphs;

        private IDoubleParameterArray m_markerXArray;
        private IDoubleParameterArray m_markerAbsXArray;
        private IDoubleParameterArray m_markerYArray;
        private IEnumParameterArray m_markerTypeArray;
        private IEnumParameterArray m_markerTraceArray;
        private IBooleanParameterArray m_markerStateArray;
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

        private SpectralGraph m_spectralGraph;
        /// <summary>
        /// Same object as m_helper; both references are used in this class, so replacing one
        /// without the other would split marker queries across two handlers.
        /// </summary>
        private AcpMarkerDataHandler m_dataHandler;

        /// <summary>
        /// Initialize Constructor for AcpMarkerUIHandler.
        /// </summary>
        public AcpMarkerUIHandler(IDataDictionary dd, AcpMeasViewContainer measView, AcpMarkerDataHandler helper)
        {
            this.m_data = dd;
            this.m_measView = measView;
            this.m_helper = helper;
            this.m_dataHandler = helper;
            // This is the same graph that Initialize stores in m_Graphs[1]; DoMarkerRefresh writes
            // band-function wings and the spectrum readout through this reference.
            m_spectralGraph = m_measView.RfSpectrumControl.Graph;

            // Initialize important data object array references.
            Initialize();
            // Must run after Initialize, because it reads m_Graphs and m_SelectedMarker, which
            // Initialize fills.
            InitializeSoftPanels();
        }

        private void Initialize()
        {
            // Setup important data object array references.
            //Markers
            this.m_markerXArray = m_data.SafeGet<IDoubleParameterArray>("MarkerXValue");
            this.m_markerAbsXArray = m_data.SafeGet<IDoubleParameterArray>("MarkerAbsX");
            this.m_markerYArray = m_data.SafeGet<IDoubleParameterArray>("MarkerYValue");
            this.m_markerTypeArray = m_data.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
            this.m_markerTraceArray = m_data.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
            this.m_markerStateArray = m_data.SafeGet<IBooleanParameterArray>("MarkerState");
            this.m_SelectedMarker = m_data.SafeGet<IIntParameter>("SelectedMarker");
            this.m_relativeToArray = m_data.SafeGet<IIntParameterArray>("ReferenceTo");
            this.m_markerCoupling = m_data.SafeGet<IBooleanParameter>("CoupleMarkers");
            this.m_centerFrequency = m_data.SafeGet<IFrequencyParameter>("Center Frequency");
            this.m_span = m_data.SafeGet<IFrequencyParameter>("Span");
            this.m_markerFctnTypeArray = m_data.SafeGet<IEnumParameterArray>(AcpNames.MarkerFunctionType);
            this.m_traceArray = m_data.SafeGet<IListParameter>("SpectrumTrace");
            this.m_bandSpanArray = m_data.SafeGet<IDoubleParameterArray>(AcpNames.MarkerBandSpan);
            this.m_bandRightArray = m_data.SafeGet<IDoubleParameterArray>(AcpNames.MarkerBandRight);
            this.m_bandLeftArray = m_data.SafeGet<IDoubleParameterArray>(AcpNames.MarkerBandLeft);

            // DoMarkerRefresh and MarkerTraceChanged pick a graph by casting a marker's trace enum
            // to int, so index 0 must stay the envelope graph and index 1 the spectrum graph to
            // match that enum's numeric values.
            this.m_Graphs = new DisplayBase[2];
            this.m_Graphs[0] = this.m_measView.RfEnvelopeControl.Graph;
            this.m_Graphs[1] = this.m_measView.RfSpectrumControl.Graph;
            // These graph subscriptions are made once here and are not removed by
            // DisconnectEvents, so graph marker selection keeps updating SelectedMarker even while
            // the other events are disconnected.
            this.m_Graphs[0].SelectMarkerNumChanged += new EventHandler(RfEnvelopeGraph_SelectMarkerNumChanged);
            this.m_Graphs[1].SelectMarkerNumChanged += new EventHandler(RfSpectrumGraph_SelectMarkerNumChanged);
            
            // Read by PeakSearchHKeyPressed to choose which trace the selected marker is moved to
            // before the peak search.
            this.m_ViewSelect = m_data.SafeGet<IEnumParameter>(SAMParameterNameString.ViewSelect);
        }

        private void InitializeSoftPanels()
        {
            // Both graphs are given the current 1-based selected marker number while holding the
            // shared data lock, so their selection matches the parameter from the start.
            lock (DataObject.SyncRoot)
            {
                foreach (Agilent.SA.Graph.DisplayBase g in this.m_Graphs)
                {
                    m_Graphs[0].SelectedMarker = m_SelectedMarker.Value;
                    m_Graphs[1].SelectedMarker = m_SelectedMarker.Value;
                }
            }
        }

        /// <summary>
        /// Subscribes one handler to every element of the trace and state arrays plus the view's
        /// trace refresh. Calling it twice without DisconnectEvents in between would run each
        /// handler twice per change.
        /// </summary>
        public void ConnectEvents()
        {
            // Do let the data objects notify us for value changes   
            for (int i = 0; i < m_markerTraceArray.Size; i++)
            {
                m_markerTraceArray[i].AfterValueChanged += new EventHandler(MarkerTraceChanged);
            }
            for (int i = 0; i < m_markerStateArray.Size; i++)
            {
                m_markerStateArray[i].AfterValueChanged += new System.EventHandler(MarkerStateChanged);
            }
            m_measView.TraceRefreshed += new EventHandler(TraceRefreshed);
        }

        public void DisconnectEvents()
        {
            // We no longer wish to be updated when parameters change value
            for (int i = 0; i < m_markerTraceArray.Size; i++)
            {
                // Removing with a new delegate works because C# delegates compare equal by target
                // and method, so this detaches the instance subscribed in ConnectEvents.
                m_markerTraceArray[i].AfterValueChanged -= new EventHandler(MarkerTraceChanged);
            }
            for (int i = 0; i < m_markerStateArray.Size; i++)
            {
                m_markerStateArray[i].AfterValueChanged -= new System.EventHandler(MarkerStateChanged);
            }
            m_measView.TraceRefreshed -= new EventHandler(TraceRefreshed);
        }

        /// <summary>
        /// Respond to the H key.
        /// 
        /// Show the marker soft panel.
        /// </summary>
        public void MarkerHKeyPressed()
        {
            // The integer arrays, panel type, flag and final integer are passed through to
            // MarkerPanelInfo in this order as its activation arguments; the panel reads them by
            // position.
            m_measView.PanelBase.SetContext(new SoftPanelActivationInfo(
    typeof(MarkerPanelInfo), new object[] {
    new int[] { 42111, 42113, 42114, 42115, 42178, 42120 },
    new int[] { 42117 },
    new int[] { 42112, 42112, 42112, 42112,
                42112, 42112, 42112, 42112,
                42112, 42112, 42112, 42112,
                42112},
    new int[]  {42118, 42118, 42118, 42118,
                42118, 42118, 42118, 42118,
                42118, 42118, 42118, 42118,
                42118},
    typeof(MarkerTracePanelInfo),
    true,
    42119 }));
             // If no marker is on, the selected marker is switched on so the panel has a visible
             // marker to act on. With events connected this also raises MarkerStateChanged.
             if (!m_dataHandler.IsAnyMarkerOn)
             {
                 m_markerStateArray[m_SelectedMarker.Value - 1].Value = true;
                 
             }

            // Points the active-function readout at the selected marker's X parameter so knob and
            // entry edits move that marker.
            m_measView.ActiveFunction.SelectedObject = m_markerXArray[m_SelectedMarker.Value - 1];
        }

        /// <summary>
        /// Respond to the H key.
        /// 
        /// Activates the Marker Function soft panel
        /// </summary>
        public void MarkerFunctionHKeyPressed()
        {
            // Same pattern as MarkerHKeyPressed but with no activation arguments for the Marker
            // Function panel.
            m_measView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MarkerFunctionPanel)));

            if (!m_dataHandler.IsAnyMarkerOn)
            {
                m_markerStateArray[m_SelectedMarker.Value - 1].Value = true;
            }

            m_measView.ActiveFunction.SelectedObject = m_markerXArray[m_SelectedMarker.Value - 1];
        }

        /// <summary>
        /// Respond to the H key.
        /// 
        /// Activates Peak Search soft panel
        /// </summary>
        public void PeakSearchHKeyPressed()
        {
            //Peak Search Type
            int PSTypeStrID = 42170;

            //Peak Search Right soft key label
            int nextRID = 42123;
            //Peak Search Left soft key label
            int nextLID = 42124;
            //Marker Delta soft key label
            int markerDeltaID = 42125;
            //Return soft key label
            int returnID = 42126;
            //AcpRelMaskState should always be 0 - Marker Delta button disabled in Relative State
            int relMaskState = 0;
            //Peak to Peak soft key label
            int peakPeakID = 42127;
            //Minimum Peak soft key label
            int peakMinimumID = 42128;

            // The activation arguments are positional: the label IDs and mask state first, then
            // the button handlers. The null leaves one handler slot without a callback.
            m_measView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(PeakSearchPanelInfo), new Object[] {
                PSTypeStrID,
                nextRID,
                nextLID,
                markerDeltaID,
                returnID,
                relMaskState,
                peakPeakID,
                peakMinimumID,
                new EventHandler(OnNextLower_Button),
                new EventHandler(OnNextRight_Button),
                new EventHandler(OnNextLeft_Button),
                new EventHandler(OnMarkerDelta_Button),
                null,
                new EventHandler(OnPkToPkSearch_Button),
                new EventHandler(OnMinSearch_Button),
                true}));

            // The selected marker is first moved onto the trace of the current view so the peak
            // search runs on the visible graph; any other view value leaves its trace unchanged.
            if (m_ViewSelect.Value.Equals(ViewSelect.Envelope))
                m_markerTraceArray[m_SelectedMarker.Value - 1].Value = MarkerTrace.Envelope;
            else if (m_ViewSelect.Value.Equals(ViewSelect.Spectrum))
                m_markerTraceArray[m_SelectedMarker.Value - 1].Value = MarkerTrace.Spectrum;

            // Takes the 1-based marker number, not the array index.
            m_dataHandler.MarkerMax(m_SelectedMarker.Value);

            // Pushes the selected marker number back to both graphs after the search.
            SyncPanelsToDataObjects();
        }
        #endregion


        #region Support Functions
        /// <summary>
        /// Perform marker Refresh
        /// </summary>
        private void DoMarkerRefresh()
        {
            // The whole redraw runs under the shared data lock so marker parameters cannot change
            // between reading state, type, function and position.
            lock (DataObject.SyncRoot)
            {
                IDoubleParameterArray pArray = m_data.SafeGet<IDoubleParameterArray>("MarkerXValue");
                // Example: SelectedMarker 3 gives index 2, used below for the readout and for the
                // per-graph readout visibility.
                int selectedMarkerIndex = this.m_SelectedMarker.Value - 1;
                for (int i = 0; i < m_markerStateArray.Size; i++)
                {
                    // Each marker is drawn only on the graph its trace selects; its copy on the
                    // other graph is switched off in MarkerTraceChanged.
                    DisplayBase graph = m_Graphs[(int)m_markerTraceArray[i].Value];
                    if (m_markerStateArray[i].Value)
                    {
                        // Only normal and delta types set a mode here; any other type leaves the
                        // graph marker's previous mode in place.
                        if (m_helper.GetMarkerType(i) == MarkerType.NormalMarker)
                        {
                            graph.Markers[i].Mode = Agilent.SA.Graph.MarkerMode.NormalMarker;
                        }
                        else if (m_helper.GetMarkerType(i) == MarkerType.DeltaMarker)
                        {
                            graph.Markers[i].Mode = Agilent.SA.Graph.MarkerMode.DeltaMarker;
                            // A delta marker's reference number comes from the data handler, so
                            // the graph draws the delta relative to that marker.
                            graph.Markers[i].RefNumber = m_helper.GetMarkerReference(i);
                            graph.Markers[i].Mode = Agilent.SA.Graph.MarkerMode.DeltaMarker;
                        }
                        // Band wings are only drawn on the spectrum graph, through
                        // m_spectralGraph, and only for markers whose trace is Spectrum.
                        if ((MarkerTrace)m_markerTraceArray[i].Value == MarkerTrace.Spectrum)
                        {
                            if (m_dataHandler.GetMarkerFunctionType(i) == MarkerFunctionType.Off)
                            {
                                m_spectralGraph.Markers[i].WidthVisible = false;
                            }
                            else
                            {
                                switch (m_dataHandler.GetMarkerFunctionType(i))
                                {

                                    // Band density and any unlisted function type show wings of
                                    // the band span width that do not reach full height, while
                                    // band power and band peak power below use full-height wings
                                    // of the same width.
                                    case MarkerFunctionType.BandDensity:
                                    default:
                                        m_spectralGraph.Markers[i].WidthVisible = true;
                                        m_spectralGraph.Markers[i].WingFullHeight = false;
                                        m_spectralGraph.Markers[i].Width = m_dataHandler.GetBandSpan(i);
                                        break;
                                    case MarkerFunctionType.BandPower:
                                        m_spectralGraph.Markers[i].WidthVisible = true;
                                        m_spectralGraph.Markers[i].WingFullHeight = true;
                                        m_spectralGraph.Markers[i].Width = m_dataHandler.GetBandSpan(i);
                                        break;
                                    case MarkerFunctionType.BandPeakPower:
                                        m_spectralGraph.Markers[i].WidthVisible = true;
                                        m_spectralGraph.Markers[i].WingFullHeight = true;
                                        m_spectralGraph.Markers[i].Width = m_dataHandler.GetBandSpan(i);
                                        break;
                                }
                            }

                        }

                        // update marker readout for selected marker
                        string s = "";

                        // This readout block runs once for each marker that is on, yet it always
                        // writes the selected marker's function, type and values; only marker i's
                        // trace decides which graph's readout is written.
                        if ((MarkerTrace)m_markerTraceArray[i].Value == MarkerTrace.Spectrum)
                        {
                            // Units follow the selected marker's function: dBm/Hz for band
                            // density, dBm for band power and band peak power, and for no band
                            // function dBm for a normal marker or dB for a delta marker. Example:
                            // selected marker delta with function Off gives its formatted Y plus
                            // "dB".
                            switch (m_dataHandler.GetMarkerFunctionType(selectedMarkerIndex))
                            {
                                case MarkerFunctionType.BandDensity:
                                    m_spectralGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
                                    m_spectralGraph.MarkerResults.SelectMarkerText.BFMode = Agilent.SA.Spectrum.BandFunctionType.BandDensity;
                                    s = "dBm/Hz";
                                    break;
                                case MarkerFunctionType.BandPower:
                                    m_spectralGraph.MarkerReadOut.SecondLineText.UseExternalFormat = false;
                                    m_spectralGraph.MarkerResults.SelectMarkerText.BFMode = Agilent.SA.Spectrum.BandFunctionType.BandPower;
                                    s = "dBm";
                                    break;
                                case MarkerFunctionType.BandPeakPower:
                                    m_spectralGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
                                    m_spectralGraph.MarkerResults.SelectMarkerText.BFMode = Agilent.SA.Spectrum.BandFunctionType.BandPeakPower;
                                    s = "dBm";
                                    break;
                                default:
                                    m_spectralGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
                                    m_spectralGraph.MarkerResults.SelectMarkerText.BFMode = Agilent.SA.Spectrum.BandFunctionType.BandOff;
                                    if (m_markerTypeArray[selectedMarkerIndex].Value.Equals(MarkerType.NormalMarker))
                                    {
                                        s = "dBm";
                                    }
                                    else if (m_markerTypeArray[selectedMarkerIndex].Value.Equals(MarkerType.DeltaMarker))
                                    {
                                        s = "dB";
                                    }
                                    break;
                            }
                            // The first readout line gets the raw X value, and the second line
                            // gets the formatted Y with the unit appended.
                            m_spectralGraph.MarkerReadOut.FirstLineText.Value = m_markerXArray[selectedMarkerIndex].Value;
                            m_spectralGraph.MarkerReadOut.SecondLineText.FormatedString = m_markerYArray[m_SelectedMarker.Value - 1].FormattedValue + s;
                        }
                        else if ((MarkerTrace)m_markerTraceArray[i].Value == MarkerTrace.Envelope)
                        {
                            // The envelope graph has no band functions, so only the marker type
                            // chooses the unit here.
                            if (m_markerTypeArray[selectedMarkerIndex].Value.Equals(MarkerType.NormalMarker))
                            {
                                s = "dBm";
                            }
                            else if (m_markerTypeArray[selectedMarkerIndex].Value.Equals(MarkerType.DeltaMarker))
                            {
                                s = "dB";
                            }
                            // The envelope readout always uses the external formatted string,
                            // unlike spectrum band power, which turns it off.
                            m_measView.RfEnvelopeControl.Graph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
                            m_measView.RfEnvelopeControl.Graph.MarkerReadOut.FirstLineText.Value = m_markerXArray[selectedMarkerIndex].Value;
                            m_measView.RfEnvelopeControl.Graph.MarkerReadOut.SecondLineText.FormatedString = m_markerYArray[m_SelectedMarker.Value - 1].FormattedValue + s;
                        }

                        // Update marker to graph
                        graph.Markers[i].X = m_helper.GetMarkerAbsXPosition(i);
                        graph.Markers[i].Y = m_helper.GetMarkerAbsYPosition(i);
                        
                        // Binds the marker to the graph's first trace, the trace its position
                        // refers to.
                        graph.Markers[i].TraceData = graph.Traces[0];
                       

                    }
                    else
                    {
                        // Turn off the marker
                        graph.Markers[i].Mode = Agilent.SA.Graph.MarkerMode.MarkerOff;
                    }
                 }
                // Readout visibility is only set while at least one marker is on; when all are off
                // the readouts keep their last visibility.
                if (m_helper.IsAnyMarkerOn)
                {
                    for (int j = 0; j < m_Graphs.Length; j++)
                    {
                        // A graph shows its readout only if it draws the selected marker. Here the
                        // second line gets the raw Y value, not the formatted string set above.
                        if ((m_Graphs[j].Markers[selectedMarkerIndex].Mode) != Agilent.SA.Graph.MarkerMode.MarkerOff)
                        {
                            m_Graphs[j].MarkerReadOut.Visible = true;
                            m_Graphs[j].MarkerReadOut.FirstLineText.Value = m_markerXArray[selectedMarkerIndex].Value;
                            m_Graphs[j].MarkerReadOut.SecondLineText.Value = m_markerYArray[m_SelectedMarker.Value - 1].Value;
                        }
                        else
                        {
                            m_Graphs[j].MarkerReadOut.Visible = false;
                        }
                    }
                }
            }

            // Repaint is requested outside the lock, after all marker properties are set.
            for (int i = 0; i < m_Graphs.Length; i++)
            {
                m_Graphs[i].Invalidate(false);
            }

            // Sync soft panels after marker refresh
            SyncPanelsToDataObjects();
        }

        /// <summary>
        /// Synchronize the soft panels with the selected marker.
        /// </summary>
        private void SyncPanelsToDataObjects()
        {
            lock (DataObject.SyncRoot)
            {
                m_Graphs[0].SelectedMarker = m_SelectedMarker.Value;
                m_Graphs[1].SelectedMarker = m_SelectedMarker.Value;
            }
        }

        private void TraceRefreshed(object sender, EventArgs e)
        {
            DoMarkerRefresh();
        }

        private void MarkerTraceChanged(object sender, EventArgs e)
        {
            IEnumParameter p_TraceArray = (IEnumParameter)sender;
            // The sender is the single trace parameter that changed, so its position in the array
            // gives the marker index.
            int index = m_markerTraceArray.FindIndex(p_TraceArray);

            // calculating graph's middle point X value
            DisplayBase graph = m_Graphs[(int)p_TraceArray.Value];
            // Midpoint of the graph's X range: XFirst plus half of XDelta times Length. Example:
            // XFirst 1e9, XDelta 1e6, Length 1000 gives 1e9 + 5e8 = 1.5e9.
            double graphX = (graph.Traces[0].RawData.XDelta * graph.Traces[0].RawData.Length) / 2 + graph.Traces[0].RawData.XFirst;
            int selectedMarker = m_SelectedMarker.Value - 1;
            
            // Moving a marker to one trace switches its copy off on the other graph and gives the
            // target graph the selected marker number. The marker is drawn on its new graph at the
            // next trace refresh.
            switch ((MarkerTrace)p_TraceArray.Value)
            {
                case MarkerTrace.Envelope:
                    m_Graphs[0].SelectedMarker = m_SelectedMarker.Value;
                    m_Graphs[1].Markers[index].Mode = Agilent.SA.Graph.MarkerMode.MarkerOff;
                    break;

                case MarkerTrace.Spectrum:
                    m_Graphs[1].SelectedMarker = m_SelectedMarker.Value;
                    m_Graphs[0].Markers[index].Mode = Agilent.SA.Graph.MarkerMode.MarkerOff;
                    break;
            }

            // Setting the active function display on top left of graph.
            m_measView.ActiveFunction.SelectedObject = m_markerXArray[m_SelectedMarker.Value - 1];
        }

        private void MarkerStateChanged(object sender, EventArgs e)
        {
            // Any state change rescans every marker and switches off, on both graphs, each marker
            // whose state is false. Markers switched on are only drawn at the next
            // DoMarkerRefresh.
            for (int i = 0; i < this.m_markerStateArray.Size; i++)
            {
                if (!(m_markerStateArray[i].Value))
                {
                    for (int j = 0; j < m_Graphs.Length; j++)

                        m_Graphs[j].Markers[i].Mode = Agilent.SA.Graph.MarkerMode.MarkerOff;
                }
            }



        }

        /// <summary>
        /// Called when DisplayBase object of graph's SelectedMarker property is changed.
        /// </summary>        
        private void RfEnvelopeGraph_SelectMarkerNumChanged(object sender, EventArgs e)
        {
            // Copies the graph's 1-based selection into the parameter, so m_markerXArray is
            // indexed with that value minus one.
            this.m_SelectedMarker.Value = m_Graphs[0].SelectedMarker;

            // Setting the active function display on top left of graph.
            m_measView.ActiveFunction.SelectedObject = m_markerXArray[m_SelectedMarker.Value - 1];
        }

        private void RfSpectrumGraph_SelectMarkerNumChanged(object sender, EventArgs e)
        {
            // Same as the envelope handler but reads the selection from the spectrum graph.
            this.m_SelectedMarker.Value = m_Graphs[1].SelectedMarker;

            // Setting the active function display on top left of graph.
            m_measView.ActiveFunction.SelectedObject = m_markerXArray[m_SelectedMarker.Value - 1];
        }
        #endregion

        #region  BasicMarker Peak Search Panel Infos
        private void OnNextLower_Button(object sender, EventArgs e)
        {

            // All peak search actions take the 1-based selected marker number and leave the search
            // itself to the data handler.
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

        private void OnMarkerDelta_Button(object sender, EventArgs e)
        {
            // Only the marker type changes here; DoMarkerRefresh then draws the marker in delta
            // mode with the reference from GetMarkerReference.
            this.m_markerTypeArray[m_SelectedMarker.Value - 1].Value = MarkerType.DeltaMarker;  //Create Delta Marker
        }

        private void OnPkToPkSearch_Button(object sender, EventArgs e)
        {
            m_dataHandler.MarkerPkToPk(m_SelectedMarker.Value);
        }

        private void OnMinSearch_Button(object sender, EventArgs e)
        {
            m_dataHandler.MarkerMin(m_SelectedMarker.Value);
        }
        #endregion

        #region ACP Marker IParameter declarations
            /// <summary>
            /// Assigned in Initialize and used by PeakSearchHKeyPressed to choose the selected
            /// marker's trace.
            /// </summary>
            protected IEnumParameter m_ViewSelect;
        #endregion
    }

}
