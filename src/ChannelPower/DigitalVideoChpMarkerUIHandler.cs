/*
 * Keeps the four channel-power graphs (RF spectrum, left and right shoulder attenuation, spectrum
 * mask) in step with marker parameters held in the measurement's data dictionary. The constructor
 * binds each graph marker to its graph's first trace, fetches the parameter arrays and subscribes
 * to graph marker events; DisconnectEvents removes the graph subscriptions again. The marker and
 * peak search key handlers give the selected marker a trace based on the current view when no
 * marker is on, then pass positioning to the marker data handler. On each trace refresh,
 * UpdateMarker redraws every enabled marker on its trace's graph, with the selected marker drawn
 * last. Graph events write dragged positions and selection changes back into the shared
 * parameters; the selected-marker parameter is one-based, while the marker arrays are indexed from
 * zero.
 */
namespace Agilent.SA.Measurements.ChannelPower
{
    using MarkerMode = Agilent.SA.Graph.MarkerMode;
    using System;
    using System.Diagnostics;
    using Agilent.SA.Application;
    using Agilent.SA.Application.ResourceCatalog;
    using Agilent.SA.Data;
    using Agilent.SA.Graph;
    using Agilent.SA.Data.Graph;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Shared.Data;
    using Agilent.SA.Types;
    using Agilent.SA.Graph.ChannelPower;
    using Keysight.SA.Data;

    /// <summary>
    ///     This Handler class addresses the UI aspects of the markers.
    ///     For example, selecting markers, moving markers by MKR key, drawing markers, and maintaining marker data.
    /// </summary>
    public class DigitalVideoChpMarkerUIHandler
    {
        /// <summary>
        /// Only stored here; none of the methods below read it.
        /// </summary>
        private MeasMode m_measMode;
        private IDataDictionary m_data;

        /// <summary>
        /// Supplies the four graph controls, the window focus, the softkey panel and the active
        /// function that the handlers below drive.
        /// </summary>
        private DigitalVideoChpViewContainer m_viewContainer;
        /// <summary>
        /// Holds the marker computations: marker state queries, absolute positions, references,
        /// readout values and peak search. This class only draws what it returns and forwards key
        /// actions to it.
        /// </summary>
        private DigitalVideoChpMarkerDataHandler m_markerDataHandler;

        /// <summary>
        /// Each graph has its own marker set, indexed the same as the parameter arrays. Only the
        /// graph matching a marker's assigned trace is drawn for that marker; the other three
        /// graphs get NoMarker.
        /// </summary>
        private ChpGraph m_rfSpectrumGraph;
        private ChpShoulderGraph m_leftShoulderAttenGraph;
        private ChpShoulderGraph m_rightShoulderAttenGraph;
        private ChpGraph m_spectrumMaskGraph;

        /// <summary>
        /// X value of each marker in the dictionary. For a delta marker it holds the offset from
        /// its reference marker, not the absolute position (see SelectMarkerXChanged).
        /// </summary>
        private IDoubleParameterArray m_markerXDataArray;
        private IDoubleParameterArray m_markerXIndexArray;
        private IAmplitudeParameterArray m_markerYArray;
        /// <summary>
        /// One-based marker number. Every use as an array index subtracts one, so a value of 1
        /// addresses element 0 of each array.
        /// </summary>
        private IIntParameter m_selectedMarker;
        private IEnumParameterArray m_markerTypeArray;
        /// <summary>
        /// Says which of the four graphs a marker belongs to; UpdateMarkerDisplay reads it through
        /// the data handler to pick the graph.
        /// </summary>
        private IEnumParameterArray m_markerTraceArray;
        private IIntParameterArray m_relativeToArray;
        /// <summary>
        /// On/off per marker. UpdateMarker clears a marker from all graphs when this is false,
        /// whatever its type.
        /// </summary>
        private IBooleanParameterArray m_markerStateArray;
        private IBooleanParameter m_markerCoupling;

        /// <summary>
        ///     MarkerUIHandler class initializes other members with given objects.
        /// </summary>
        /// <param name="measMode">MeasMode object in which markers are running</param>
        /// <param name="data">data dictionary of MeasMode</param>
        /// <param name="viewContainer">view container</param>
        /// <param name="markerDataHandler">markerDataHandler</param>
        public DigitalVideoChpMarkerUIHandler(MeasMode measMode, IDataDictionary data, DigitalVideoChpViewContainer viewContainer, DigitalVideoChpMarkerDataHandler markerDataHandler)
        {
            // The view container must already hold its graph controls, because the graph fields
            // are read from it right below.
            m_measMode = measMode;
            m_data = data;
            m_viewContainer = viewContainer;
            m_markerDataHandler = markerDataHandler;

            m_rfSpectrumGraph = m_viewContainer.GraphControl.ChpSpectrumGraph;
            m_leftShoulderAttenGraph = m_viewContainer.LeftGraphControl.ChpShoulderGraph;
            m_rightShoulderAttenGraph = m_viewContainer.RightGraphControl.ChpShoulderGraph;
            m_spectrumMaskGraph = m_viewContainer.SpecMaskGraphControl.ChpSpectrumGraph;

            // Connect Graph marker TraceData to data
            for (int i = 0; i < DigitalVideoChpMarkerDataHandler.MARKER_NUM; i++)
            {
                // Every marker on a graph reads from that graph's first trace only;
                // UpdateMarkerDisplay assigns the same trace again before each draw.
                m_rfSpectrumGraph.Markers[i].TraceData = m_rfSpectrumGraph.Traces[0];
                m_leftShoulderAttenGraph.Markers[i].TraceData = m_leftShoulderAttenGraph.Traces[0];
                m_rightShoulderAttenGraph.Markers[i].TraceData = m_rightShoulderAttenGraph.Traces[0];
                m_spectrumMaskGraph.Markers[i].TraceData = m_spectrumMaskGraph.Traces[0];
           
            
                // Assign marker index to graph, required by marker GraphMarker type which accesses values such as X and Y from graph.Trace[marker.RefNumber]
                if (i != DigitalVideoChpMarkerDataHandler.MARKER_NUM - 1)
                {
                    // Starting reference numbers: index i gets i + 2, so index 0 gets 2 and index
                    // 1 gets 3, and 1 is kept for the last marker. UpdateMarkerDisplay later
                    // replaces these with the reference from the data handler.
                    m_rfSpectrumGraph.Markers[i].RefNumber = i + 2; // ref number can't be 0
                    m_leftShoulderAttenGraph.Markers[i].RefNumber = i + 2; // ref number can't be 0
                    m_rightShoulderAttenGraph.Markers[i].RefNumber = i + 2; // ref number can't be 0
                    m_spectrumMaskGraph.Markers[i].RefNumber = i + 2; // ref number can't be 0
                }
                else
                {
                    // reference value is 1 if absolute that is, % is not shown
                    m_rfSpectrumGraph.Markers[i].RefNumber = 1;
                    m_leftShoulderAttenGraph.Markers[i].RefNumber = 1;
                    m_rightShoulderAttenGraph.Markers[i].RefNumber = 1;
                    m_spectrumMaskGraph.Markers[i].RefNumber = 1;
                }
            }

            // Readout text is taken from the FormatedString values that UpdateMarkerDisplay
            // builds, not formatted by the graph itself. The same switch is set on all four
            // graphs.
            m_rfSpectrumGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            m_rfSpectrumGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;

            m_leftShoulderAttenGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            m_leftShoulderAttenGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;

            m_rightShoulderAttenGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            m_rightShoulderAttenGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;

            m_spectrumMaskGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            m_spectrumMaskGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;

            // Must run before the event hookup on the next line, because m_selectedMarker is null
            // until the dictionary lookups are done.
            InitializeDataObjects();

            // install event handlers
            m_viewContainer.EventConnectionManager.Add(m_selectedMarker, SelectedMarker_ValueChanged);
            // Graph events are subscribed after the parameter arrays exist, since both handlers
            // index into them straight away.
            InitializeEventHandlers();
        }

        /// <summary>
        /// Get marker data object from MeasMode external data dictionary.
        /// </summary>
        private void InitializeDataObjects()
        {
            m_markerXDataArray = m_data.SafeGet<IDoubleParameterArray>("MarkerXValue");
            m_markerXIndexArray = m_data.SafeGet<IDoubleParameterArray>("MarkerXPosition");
            m_markerYArray = m_data.SafeGet<IAmplitudeParameterArray>("MarkerYValue");
            m_selectedMarker = m_data.SafeGet<IIntParameter>("SelectedMarker");
            m_markerTypeArray = m_data.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
            m_markerTraceArray = m_data.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
            m_relativeToArray = m_data.SafeGet<IIntParameterArray>("ReferenceTo");
            m_markerStateArray = m_data.SafeGet<IBooleanParameterArray>("MarkerState");
            m_markerCoupling = m_data.SafeGet<IBooleanParameter>("CoupleMarkers");
        }

        /// <summary>
        /// Install event handlers on graph marker selection and marker position events.
        /// </summary>
        private void InitializeEventHandlers()
        {
            // The same two handlers serve all four graphs; each handler reads the sender to tell
            // which graph raised the event.
            m_rfSpectrumGraph.SelectMarkerXChanged += new EventHandler(SelectMarkerXChanged);
            m_rfSpectrumGraph.SelectMarkerNumChanged += new EventHandler(SelectMarkerNumChanged);

            m_leftShoulderAttenGraph.SelectMarkerXChanged += new EventHandler(SelectMarkerXChanged);
            m_leftShoulderAttenGraph.SelectMarkerNumChanged += new EventHandler(SelectMarkerNumChanged);

            m_rightShoulderAttenGraph.SelectMarkerXChanged += new EventHandler(SelectMarkerXChanged);
            m_rightShoulderAttenGraph.SelectMarkerNumChanged += new EventHandler(SelectMarkerNumChanged);

            m_spectrumMaskGraph.SelectMarkerXChanged += new EventHandler(SelectMarkerXChanged);
            m_spectrumMaskGraph.SelectMarkerNumChanged += new EventHandler(SelectMarkerNumChanged);
        }

        /// <summary>
        /// removes members from the event chain so that each DrawEngine can garbage collect
        /// </summary>
        internal void DisconnectEvents()
        {
            // unload events
            if (m_rfSpectrumGraph != null)
            {
                // A new delegate built from the same instance method compares equal to the one
                // added, so this removal detaches the handler. The null checks guard against a
                // graph field that was never set.
                m_rfSpectrumGraph.SelectMarkerXChanged -= new EventHandler(SelectMarkerXChanged);
                m_rfSpectrumGraph.SelectMarkerNumChanged -= new EventHandler(SelectMarkerNumChanged);
            }
            if (m_leftShoulderAttenGraph != null)
            {
                m_leftShoulderAttenGraph.SelectMarkerXChanged -= new EventHandler(SelectMarkerXChanged);
                m_leftShoulderAttenGraph.SelectMarkerNumChanged -= new EventHandler(SelectMarkerNumChanged);
            }
            if (m_rightShoulderAttenGraph != null)
            {
                m_rightShoulderAttenGraph.SelectMarkerXChanged -= new EventHandler(SelectMarkerXChanged);
                m_rightShoulderAttenGraph.SelectMarkerNumChanged -= new EventHandler(SelectMarkerNumChanged);
            }
            if (m_spectrumMaskGraph != null)
            {
                m_spectrumMaskGraph.SelectMarkerXChanged -= new EventHandler(SelectMarkerXChanged);
                m_spectrumMaskGraph.SelectMarkerNumChanged -= new EventHandler(SelectMarkerNumChanged);
            }
        }

        /// <summary>
        /// This method is called when MKR is pressed by soft keys.
        /// </summary>
        public void MarkerHKeyPressed()
        {
            // get the current marker position and active it
            // set the marker panel.
            object[] objects = new object[]{
				new int[] { 6080, 6034, 6034, 6034, -1, 6039 },
				new int[] { 6059 },
				new int[] { 6062, 6062, 6062, 6062, 6062, 6062, 6062, 6062, 6062, 6062, 6062, 6062, 6062 },
                new int[] { 6038, 6038, 6038, 6038, 6038, 6038, 6038, 6038, 6038, 6038, 6038, 6038, 6038 },
				typeof(ChpMarkerTrace4PanelInfo),
				false
			};

            // Switches the softkey panel to the marker menu with the configuration array above;
            // this changes only the UI and not the marker data.
            m_viewContainer.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MarkerPanelInfo), objects));

            // if no marker is active, set marker on 
            int selectedMarkerNum = m_selectedMarker.Value - 1;
            // With every marker off, the selected marker gets a trace that fits the view. In the
            // shoulder view the focused window decides: right window gives the right shoulder
            // trace, any other focus gives the left. A view value outside the three cases leaves
            // the trace unchanged.
            if (!m_markerDataHandler.IsAnyMarkerOn)
            {
                switch ((enumViewSelectDVBTH)m_data.SafeGet<IEnumParameter>("View Selection").Value)
                {
                    case enumViewSelectDVBTH.VIEW_SPECTRUM:
                        m_markerTraceArray[selectedMarkerNum].Value = ChpMarkerTrace4.RFSpectrum;
                        break;
                    case enumViewSelectDVBTH.VIEW_SHOULDER:

                        if (m_viewContainer.WindowFocus == DigitalVideoChpViewContainer.WindowTypeEnum.RightGraphWindow)
                            m_markerTraceArray[selectedMarkerNum].Value = ChpMarkerTrace4.RightSsb;
                        else
                            m_markerTraceArray[selectedMarkerNum].Value = ChpMarkerTrace4.LeftSsb;
                        break;
                    case enumViewSelectDVBTH.VIEW_MASK:
                        m_markerTraceArray[selectedMarkerNum].Value = ChpMarkerTrace4.SpectrumMask;
                        break;

                }
            }

            // The trace is assigned before this point so that, when the marker is switched on
            // here, its X array is initialised from the right trace.
            int index = m_selectedMarker.Value - 1;
            // An already-enabled marker keeps its position; only a marker that was off is placed
            // anew.
            if (m_markerStateArray[index].Value == false) //When we turn on the marker, we reinitialize the marker array to employ automatic marker positioning
            {
                m_markerStateArray[m_selectedMarker.Value - 1].Value = true;
                m_markerDataHandler.InitializeXArrayFromMarkerTrace(index);
            }

            // Binding the active function to the marker's X value lets knob or keypad input move
            // this marker.
            m_viewContainer.ActiveFunction.SelectedObject = m_markerXDataArray[index];
        }

        /// <summary>
        /// This method is called when PeakSearch is pressed by soft keys.
        /// </summary>
        public void PeakSearchHKeyPressed()
        {
            // Shows a blank panel titled for peak search, with a numeric argument passed through
            // unchanged.
            object[] objs = new object[] { 
				SoftpanelResources.PeakSearch,
				6042
			};
            m_viewContainer.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), objs));
            int selectedMarkerNum = m_selectedMarker.Value - 1;
            // Same trace choice as in MarkerHKeyPressed, so a peak search with no marker on still
            // searches a trace that suits the view.
            if (!m_markerDataHandler.IsAnyMarkerOn)
            {
                switch ((enumViewSelectDVBTH)m_data.SafeGet<IEnumParameter>("View Selection").Value)
                {
                    case enumViewSelectDVBTH.VIEW_SPECTRUM:
                        m_markerTraceArray[selectedMarkerNum].Value = ChpMarkerTrace4.RFSpectrum;
                        break;
                    case enumViewSelectDVBTH.VIEW_SHOULDER:

                        if (m_viewContainer.WindowFocus == DigitalVideoChpViewContainer.WindowTypeEnum.RightGraphWindow)
                            m_markerTraceArray[selectedMarkerNum].Value = ChpMarkerTrace4.RightSsb;
                        else
                            m_markerTraceArray[selectedMarkerNum].Value = ChpMarkerTrace4.LeftSsb;
                        break;
                    case enumViewSelectDVBTH.VIEW_MASK:
                        m_markerTraceArray[selectedMarkerNum].Value = ChpMarkerTrace4.SpectrumMask;
                        break;
                }
            }

            // The selected marker value is passed to the data handler's peak search without the
            // minus one used for the array index above.
            int index = m_selectedMarker.Value;
            m_markerDataHandler.PeakSearchMax(index);
        }

        /// <summary>
        /// This method is called when a new trace is generated
        /// </summary>
        public void GraphView_TraceRefreshed(object sender, EventArgs e)
        {
            // When at least one marker is on, UpdateMarker decides marker by marker; otherwise
            // every marker slot is cleared on all four graphs so nothing stale stays drawn.
            if (m_markerDataHandler.IsAnyMarkerOn)
            {
                UpdateMarker();
            }
            else
            {
                for (int i = 0; i < DigitalVideoChpMarkerDataHandler.MARKER_NUM; i++)
                {
                    ClearMarker(i);
                }
            }

            // On axis change by drag, we don't see InputInProgress. EndInput is required to calculate max and min.
            if (!m_viewContainer.ActiveFunction.InputInProgress())
            {
                m_viewContainer.ActiveFunction.EndInput();
            }

            // Only a trace-level refresh is requested on the graphs.
            DrawEngine.RefreshType refreshType = DrawEngine.RefreshType.DisplayTrace;

            // All four graphs are refreshed, including ones not currently shown, so each picks up
            // its marker modes the next time it is displayed.
            RefreshMarker(refreshType);
        }

        /// <summary>
        /// This method is routine for graphical update of markers.
        /// </summary>
        public void UpdateMarker()
        {
            // Takes the shared data lock so marker values read from the data handler cannot change
            // partway through a redraw made by code that uses the same lock.
            lock (DataObject.SyncRoot)
            {
                int selectedMarkerIndex = m_selectedMarker.Value - 1;
                for (int markerNum = 0; markerNum < DigitalVideoChpMarkerDataHandler.MARKER_NUM; markerNum++)
                {
                    if (m_markerStateArray[markerNum].Value)
                    {
                        // The selected marker is skipped in this pass and drawn after the loop.
                        if (markerNum != selectedMarkerIndex) //We render the selected marker after others so that it appears on top. 
                            UpdateMarkerDisplay(markerNum);
                    }
                    else
                    {
                        // Disabled markers are removed from all four graphs, because the assigned
                        // trace could be any one of them.
                        ClearMarker(markerNum);
                    }
                }

                //Render the selected marker last if on.
                if (m_markerStateArray[selectedMarkerIndex].Value) 
                {
                    // Clearing and then redrawing puts the selected marker on top. Because
                    // SetMarkerPointer also sets the graph's SelectedMarker, drawing it last
                    // leaves that graph's selection on this marker.
                    ClearMarker(selectedMarkerIndex); //In order for the selected marker to appear on top, we have to clear it
                    UpdateMarkerDisplay(selectedMarkerIndex);
                }

                // On axis change by drag, we don't see InputInProgress. End Input is required to calculate max and min.
                if (!m_viewContainer.ActiveFunction.InputInProgress())
                {
                    m_viewContainer.ActiveFunction.EndInput();
                }
            }
        }

        /// <summary>
        /// This method is for clearing invisible markers
        /// </summary>
        /// <param name="index">marker index</param>
        private void ClearMarker(int index)
        {
            // Hides marker slot index on every graph at once, whichever graph currently shows it.
            m_rfSpectrumGraph.Markers[index].Mode = MarkerMode.NoMarker;
            m_leftShoulderAttenGraph.Markers[index].Mode = MarkerMode.NoMarker;
            m_rightShoulderAttenGraph.Markers[index].Mode = MarkerMode.NoMarker;
            m_spectrumMaskGraph.Markers[index].Mode = MarkerMode.NoMarker;
        }

        /// <summary>
        /// This method draws markers on all the visible graphs
        /// </summary>
        /// <param name="refreshType">Refresh type.</param>
        private void RefreshMarker(DrawEngine.RefreshType refreshType)
        {
            // The refresh type is cast to the draw engine's own enum, so the two enums must keep
            // matching values.
            m_rfSpectrumGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)refreshType);
            m_leftShoulderAttenGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)refreshType);
            m_rightShoulderAttenGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)refreshType);
            m_spectrumMaskGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)refreshType);
        }


        /// <summary>
        /// This method is routine for graphical update of marker
        /// This method can be invoked after results from signal thread is ready.
        /// </summary>
        /// <param name="markerNum">Marker number starting from 0</param>
        private void UpdateMarkerDisplay(int markerNum)
        {
            // The marker type picks both the readout label, "Mkr" for a normal marker or "ΔMkr"
            // for a delta, and the pointer mode drawn on the graph.
            MarkerDepInfos.MarkerType markerType = m_markerDataHandler.GetMarkerType(markerNum);
            ChpMarkerTrace4 traceType = (ChpMarkerTrace4)m_markerDataHandler.GetMarkerTrace(markerNum);
            // Readouts show marker numbers from 1, so index 0 appears as Mkr1.
            int markerNumDisplay = markerNum + 1;
            String markerSymbol = (markerType == MarkerDepInfos.MarkerType.Mkr) ? "Mkr" + markerNumDisplay.ToString() + " " : "ΔMkr" + markerNumDisplay.ToString() + " ";
            String units = (markerType == MarkerDepInfos.MarkerType.Mkr) ? "dBm" : "dB";

            double x = Double.NaN;
            double y = Double.NaN;
            double xAbs = Double.NaN;
            double yAbs = Double.NaN;
            String xString;
            String yString;

            // Only the graph matching the marker's trace is updated. A trace value outside these
            // four cases draws nothing and leaves the graphs as they were.
            switch (traceType)
            {
                case ChpMarkerTrace4.RFSpectrum:
                    {
                        // The reference comes from the data handler and replaces the starting
                        // value set in the constructor.
                        m_rfSpectrumGraph.Markers[markerNum].RefNumber = m_markerDataHandler.GetMarkerReference(markerNum);
                        m_rfSpectrumGraph.Markers[markerNum].TraceData = m_rfSpectrumGraph.Traces[0];
                        SetMarkerPointer(m_rfSpectrumGraph, markerNum, markerType, false);
                        // The marker's drawn position uses absolute X and Y, so a delta marker
                        // appears at its true place on the trace. The readout below uses the X
                        // data value instead, which for a delta marker is the offset.
                        xAbs = (double)m_markerDataHandler.GetMarkerAbsXPosition(markerNum);
                        yAbs = (double)m_markerDataHandler.GetMarkerAbsYValue(markerNum);
                        m_rfSpectrumGraph.Markers[markerNum].X = xAbs;
                        m_rfSpectrumGraph.Markers[markerNum].Y = yAbs;
                        x = m_markerDataHandler.GetMarkerXData(markerNum);
                        y = m_markerDataHandler.GetMarkerYList(markerNum);
                        // X is scaled from Hz to MHz with three decimals: 474000000 gives
                        // "474.000", so marker 1 reads "Mkr1 474.000MHz".
                        xString = markerSymbol + (x * 0.000001).ToString("F3");
                        yString = y.ToString("F3");
                        m_rfSpectrumGraph.MarkerReadOut.FirstLineText.FormatedString = xString + "MHz";
                        // The Y readout is built from the marker's Y parameter, with delta
                        // formatting when the marker type is Delta.
                        m_rfSpectrumGraph.MarkerReadOut.SecondLineText.FormatedString = MarkerUtilities.ConstructMarkerYReadoutString(m_markerYArray[markerNum], m_markerDataHandler.GetMarkerType(markerNum).Equals(MarkerDepInfos.MarkerType.Delta));

                    } break;
                case ChpMarkerTrace4.LeftSsb:
                    {
                        m_leftShoulderAttenGraph.Markers[markerNum].RefNumber = m_markerDataHandler.GetMarkerReference(markerNum);
                        m_leftShoulderAttenGraph.Markers[markerNum].TraceData = m_leftShoulderAttenGraph.Traces[0];
                        // The left shoulder graph gets the same sequence as the RF spectrum case:
                        // reference, trace, pointer mode, absolute position, then readouts.
                        SetMarkerPointer(m_leftShoulderAttenGraph, markerNum, markerType, false);
                        xAbs = (double)m_markerDataHandler.GetMarkerAbsXPosition(markerNum);
                        yAbs = (double)m_markerDataHandler.GetMarkerAbsYValue(markerNum);
                        m_leftShoulderAttenGraph.Markers[markerNum].X = xAbs;
                        m_leftShoulderAttenGraph.Markers[markerNum].Y = yAbs;
                        x = m_markerDataHandler.GetMarkerXData(markerNum);
                        y = m_markerDataHandler.GetMarkerYList(markerNum);
                        xString = markerSymbol + (x * 0.000001).ToString("F3");
                        yString = y.ToString("F3");
                        m_leftShoulderAttenGraph.MarkerReadOut.FirstLineText.FormatedString = xString + "MHz";
                        m_leftShoulderAttenGraph.MarkerReadOut.SecondLineText.FormatedString = MarkerUtilities.ConstructMarkerYReadoutString(m_markerYArray[markerNum], m_markerDataHandler.GetMarkerType(markerNum).Equals(MarkerDepInfos.MarkerType.Delta));
                    } break;
                case ChpMarkerTrace4.RightSsb:
                    {
                        m_rightShoulderAttenGraph.Markers[markerNum].RefNumber = m_markerDataHandler.GetMarkerReference(markerNum);
                        m_rightShoulderAttenGraph.Markers[markerNum].TraceData = m_rightShoulderAttenGraph.Traces[0];
                        // The right shoulder graph follows the same steps as the other cases.
                        SetMarkerPointer(m_rightShoulderAttenGraph, markerNum, markerType, false);
                        xAbs = (double)m_markerDataHandler.GetMarkerAbsXPosition(markerNum);
                        yAbs = (double)m_markerDataHandler.GetMarkerAbsYValue(markerNum);
                        m_rightShoulderAttenGraph.Markers[markerNum].X = xAbs;
                        m_rightShoulderAttenGraph.Markers[markerNum].Y = yAbs;
                        x = m_markerDataHandler.GetMarkerXData(markerNum);
                        y = m_markerDataHandler.GetMarkerYList(markerNum);
                        xString = markerSymbol + (x * 0.000001).ToString("F3");
                        yString = y.ToString("F3");
                        m_rightShoulderAttenGraph.MarkerReadOut.FirstLineText.FormatedString = xString + "MHz";
                        m_rightShoulderAttenGraph.MarkerReadOut.SecondLineText.FormatedString = MarkerUtilities.ConstructMarkerYReadoutString(m_markerYArray[markerNum], m_markerDataHandler.GetMarkerType(markerNum).Equals(MarkerDepInfos.MarkerType.Delta));
                    } break;
                case ChpMarkerTrace4.SpectrumMask:
                    {
                        m_spectrumMaskGraph.Markers[markerNum].RefNumber = m_markerDataHandler.GetMarkerReference(markerNum);
                        m_spectrumMaskGraph.Markers[markerNum].TraceData = m_spectrumMaskGraph.Traces[0];
                        // The spectrum mask graph follows the same steps as the other cases.
                        SetMarkerPointer(m_spectrumMaskGraph, markerNum, markerType, false);
                        xAbs = (double)m_markerDataHandler.GetMarkerAbsXPosition(markerNum);
                        yAbs = (double)m_markerDataHandler.GetMarkerAbsYValue(markerNum);
                        m_spectrumMaskGraph.Markers[markerNum].X = xAbs;
                        m_spectrumMaskGraph.Markers[markerNum].Y = yAbs;
                        x = m_markerDataHandler.GetMarkerXData(markerNum);
                        y = m_markerDataHandler.GetMarkerYList(markerNum);
                        xString = markerSymbol + (x * 0.000001).ToString("F3");
                        yString = y.ToString("F3");
                        m_spectrumMaskGraph.MarkerReadOut.FirstLineText.FormatedString = xString + "MHz";
                        m_spectrumMaskGraph.MarkerReadOut.SecondLineText.FormatedString = MarkerUtilities.ConstructMarkerYReadoutString(m_markerYArray[markerNum], m_markerDataHandler.GetMarkerType(markerNum).Equals(MarkerDepInfos.MarkerType.Delta));
                    } break;
            }
        }

        /// <summary>
        /// This method sets the marker pointer mode and makes it SelectedMarker.
        /// </summary>
        /// <param name="graph">graph object</param>
        /// <param name="markerNum">Marker number</param>
        /// <param name="markerType">Marker Type</param>
        /// <param name="polar">Whether the marker graphic is given by polar</param>
        private void SetMarkerPointer(DisplayBase graph, int markerNum, MarkerDepInfos.MarkerType markerType, bool polar)
        {
            // Picks the pointer style from the marker type, with a polar variant when polar is
            // true; every call in this class passes false. Any other type, such as Off, hides the
            // marker.
            switch (markerType)
            {
                case MarkerDepInfos.MarkerType.Mkr:
                    if (polar)
                        graph.Markers[markerNum].Mode = MarkerMode.PolarMkr;
                    else
                        graph.Markers[markerNum].Mode = MarkerMode.Mkr;
                    break;
                case MarkerDepInfos.MarkerType.Delta:
                    if (polar)
                        graph.Markers[markerNum].Mode = MarkerMode.PolarDelta;
                    else
                        graph.Markers[markerNum].Mode = MarkerMode.Delta;
                    break;
                default:
                    graph.Markers[markerNum].Mode = MarkerMode.NoMarker;
                    break;
            }
            // Converts the zero-based index to the graph's one-based selection. This selects every
            // marker drawn, so the last one drawn ends up selected.
            graph.SelectedMarker = markerNum + 1;
        }

        /// <summary>
        /// Start editing Marker<N> Marker Points by knob, datpad or keypad.
        /// </summary>
        /// <param name="sender">A graph object</param>
        /// <param name="e">Empty event argument</param>
        private void SelectMarkerNumChanged(object sender, EventArgs e)
        {
            // The sender must be one of the four graphs; the cast fails for any other object.
            DisplayBase graph = (DisplayBase)sender;
            // Writing the parameter also triggers SelectedMarker_ValueChanged through the
            // connection made in the constructor, which updates the active function's display
            // name.
            m_selectedMarker.Value = graph.SelectedMarker;
            int selectedMarkerIndex = graph.SelectedMarker - 1;
            // Binds knob and keypad input to the newly selected marker's X value.
            m_viewContainer.ActiveFunction.SelectedObject = m_markerXDataArray[selectedMarkerIndex];
        }

        /// <summary>
        /// Handle graph marker position changed.
        /// </summary>
        /// <param name="sender">A graph object</param>
        /// <param name="e">Empty event argument</param>
        private void SelectMarkerXChanged(object sender, EventArgs e)
        {
            DisplayBase graph = (DisplayBase)sender;
            int selectedMarkerIndex = graph.SelectedMarker - 1;
            // Drags of an Off marker are ignored, so its stored X stays unchanged.
            if ((MarkerDepInfos.MarkerType)m_markerTypeArray[selectedMarkerIndex].Value != MarkerDepInfos.MarkerType.Off)
            {
                double xData = graph.SelectedMarkerData.X;
                if ((MarkerDepInfos.MarkerType)m_markerTypeArray[selectedMarkerIndex].Value == MarkerDepInfos.MarkerType.Mkr)
                {
                    m_markerXDataArray[selectedMarkerIndex].Value = xData;
                }
                else
                {
                    // A delta marker stores the offset from its reference marker. The one-based
                    // reference becomes an index; for example, a graph X of 1.2e9 with the
                    // reference at 1.0e9 stores 0.2e9.
                    int refMarker = m_markerDataHandler.GetMarkerReference(selectedMarkerIndex) - 1;
                    m_markerXDataArray[selectedMarkerIndex].Value = xData - m_markerXDataArray[refMarker].Value;    
                }          
            }
        }

        /// <summary>
        ///  This method is called when the selected marker is changed.
        /// </summary>
        /// <param name="sender">Graph or data object</param>
        /// <param name="e">Empty event argument</param>
        private void SelectedMarker_ValueChanged(object sender, System.EventArgs e)
        {
            // Runs whenever the selected marker changes, from a graph event or from any other
            // write to the parameter.
            int selectedMarkerIndex = m_selectedMarker.Value - 1;
            //update active function object
            m_viewContainer.ActiveFunction.SelectedObject = m_markerXDataArray[selectedMarkerIndex];
            // Only enabled markers get a display name. A disabled one removes the active
            // function's selection set just above, so there is nothing left to edit.
            if (m_markerStateArray[m_selectedMarker.Value - 1].Value)
            {
                if ((MarkerDepInfos.MarkerType)m_markerTypeArray[selectedMarkerIndex].Value == MarkerDepInfos.MarkerType.Mkr)
                {
                    // The active function shows "Marker 2" for a normal marker at index 1, and
                    // "Marker 2 Δ" for a delta; other types leave the name as it was.
                    m_markerXDataArray[selectedMarkerIndex].DisplayName = "Marker " + (selectedMarkerIndex + 1).ToString();
                }
                else if ((MarkerDepInfos.MarkerType)m_markerTypeArray[selectedMarkerIndex].Value == MarkerDepInfos.MarkerType.Delta)
                {
                    m_markerXDataArray[selectedMarkerIndex].DisplayName = "Marker " + (selectedMarkerIndex + 1).ToString() + " Δ";
                }
            }
            else
            {
                m_viewContainer.ActiveFunction.SelectedObject = null;
            }
        }
    }
}
