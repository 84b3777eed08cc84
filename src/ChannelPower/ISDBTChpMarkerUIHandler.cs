/*
 * Keeps the on-screen markers of an ISDB-T channel power measurement in step with the
 * measurement's marker parameters, across one main spectrum graph and two shoulder graphs. The
 * constructor binds every marker slot of the three graphs to their first trace, sets default
 * reference numbers and external readout formatting, then fetches the marker parameter arrays from
 * the data dictionary and subscribes to the graphs' marker events. Data flows both ways: on each
 * trace refresh, UpdateMarker and UpdateMarkerDisplay copy positions and readout text from the
 * marker data handler onto the graph whose trace each marker uses, while user drags and selections
 * on a graph are written back into the shared parameter arrays. The selected-marker parameter is
 * 1-based and every array access subtracts one from it. DisconnectEvents undoes the graph
 * subscriptions made by InitializeEventHandlers.
 */
#pragma warning disable 1591

namespace Agilent.SA.Measurements.ChannelPower
{
    using System;
    using System.Diagnostics;

    using Keysight.SA.Data;
    using Agilent.SA.InstInterfaces;
    using MarkerMode = Agilent.SA.Graph.MarkerMode;
    using MarkerType = Agilent.SA.Measurements.MarkerDepInfos.MarkerType;

    /// <summary>
    /// The ISDBTChpMarkerHandler class maintains all of Channel Power marker objects related to display.
    /// It is responsible for updating marker objects and reflecting marker information via graph.
    /// </summary>
    public class ISDBTChpMarkerUIHandler
    {
        // Variables
        /// <summary>
        /// This variable keeps measurement mode for this measurement.
        /// </summary>
        private MeasMode m_measMode;
        /// <summary>
        /// This variable keeps data dictionary for this measurement.
        /// </summary>
        private IDataDictionary m_data;
        /// <summary>
        /// This variable keeps the view container.
        /// </summary>
        private ISDBTChpViewContainer m_viewContainer;
        /// <summary>
        /// This variable keeps data handler for this handler.
        /// </summary>
        private ISDBTChpMarkerDataHandler m_markerDataHandler;
        /// <summary>
        /// This variable keeps RF spectrum to show the display.
        /// </summary>
        private Agilent.SA.Graph.ChannelPower.ChpGraph m_rfSpectrumGraph;
        /// <summary>
        /// This variable keeps one of the sideband spectrum on which Marker to be displayed.
        /// </summary>
        private Agilent.SA.Graph.ChannelPower.ChpShoulderGraph m_leftShoulderAttenGraph;
        /// <summary>
        /// This variable keeps one of the sideband spectrum on which Marker to be displayed.
        /// </summary>
        private Agilent.SA.Graph.ChannelPower.ChpShoulderGraph m_rightShoulderAttenGraph;
        /// <summary>
        /// This variable keeps data parameter for Marker X value.
        /// </summary>
        private Keysight.SA.Data.IDoubleParameterArray m_markerXDataArray;
        /// <summary>
        /// This variable keeps data parameter for Marker X position.
        /// </summary>
        private Keysight.SA.Data.IDoubleParameterArray m_markerXIndexArray;
        /// <summary>
        /// This variable keeps data parameter for Marker Y value.
        /// </summary>
        private Keysight.SA.Data.IAmplitudeParameterArray m_markerYArray;
        /// <summary>
        /// This variable keeps data parameter for selected marker number.
        /// </summary>
        private Keysight.SA.Data.IIntParameter m_selectedMarker;
        /// <summary>
        /// This variable keeps data parameter for Marker Type.
        /// </summary>
        private Keysight.SA.Data.IEnumParameterArray m_markerTypeArray;
        /// <summary>
        /// This variable keeps data parameter for Marker Trace.
        /// </summary>
        private Keysight.SA.Data.IEnumParameterArray m_markerTraceArray;
        /// <summary>
        /// This variable keeps data parameter for Reference number.
        /// </summary>
        private Keysight.SA.Data.IIntParameterArray m_relativeToArray;
        /// <summary>
        /// This variable keeps data parameter for Marker state.
        /// </summary>
        private Keysight.SA.Data.IBooleanParameterArray m_markerStateArray;
        /// <summary>
        /// This variable keeps data parameter for CoupleMarker state.
        /// </summary>
        private Keysight.SA.Data.IBooleanParameter m_markerCoupling;
        // Constructors

        /// <summary>
        /// Construct marker manager object
        /// </summary>
        /// <param name="measMode">Measurement mode</param>
        /// <param name="data">Data dictionary</param>
        /// <param name="viewContainer">View container</param>
        /// <param name="markerDataHandler">Marker data handler</param>
        public ISDBTChpMarkerUIHandler(MeasMode measMode, IDataDictionary data, ISDBTChpViewContainer viewContainer, ISDBTChpMarkerDataHandler markerDataHandler)
        {
            m_measMode = measMode;
            m_data = data;
            m_viewContainer = viewContainer;
            m_markerDataHandler = markerDataHandler;
            // The three graphs are fetched once and cached; every later method draws on these
            // references rather than asking the view container again.
            m_rfSpectrumGraph = m_viewContainer.GraphControl.ChpSpectrumGraph;
            m_leftShoulderAttenGraph = m_viewContainer.LeftGraphResult.ChpShoulderGraph;
            m_rightShoulderAttenGraph = m_viewContainer.RightGraphResult.ChpShoulderGraph;
            // Each marker slot, counted by MARKER_NUM from the data handler, is bound to trace 0
            // of each graph so that it has trace data before any marker is drawn;
            // UpdateMarkerDisplay rebinds the same trace when it draws.
            for (int i = 0; i < ISDBTChpMarkerDataHandler.MARKER_NUM; i++)
            {
                m_rfSpectrumGraph.Markers[i].TraceData = m_rfSpectrumGraph.Traces[0];
                m_leftShoulderAttenGraph.Markers[i].TraceData = m_leftShoulderAttenGraph.Traces[0];
                m_rightShoulderAttenGraph.Markers[i].TraceData = m_rightShoulderAttenGraph.Traces[0];

                // MarkerNumber is based on 1very specifically
                if (i != ISDBTChpMarkerDataHandler.MARKER_NUM - 1)
                {
                    // Slot i refers by default to marker i + 2, which is the next marker in
                    // 1-based numbering, and the last slot wraps to marker 1: slot 0 (Mkr1) refers
                    // to 2, slot 1 refers to 3, and the last refers to 1, so with more than one
                    // marker none refers to itself. UpdateMarkerDisplay overwrites these with the
                    // data handler's reference whenever it draws a marker.
                    m_rfSpectrumGraph.Markers[i].RefNumber = i + 2;
                    m_leftShoulderAttenGraph.Markers[i].RefNumber = i + 2;
                    m_rightShoulderAttenGraph.Markers[i].RefNumber = i + 2;
                }
                else
                {
                    m_rfSpectrumGraph.Markers[i].RefNumber = 1;
                    m_leftShoulderAttenGraph.Markers[i].RefNumber = 1;
                    m_rightShoulderAttenGraph.Markers[i].RefNumber = 1;
                }

            }
            // The readout lines are switched to external formatting so that the FormatedString
            // text built in UpdateMarkerDisplay is what the graphs show.
            m_rfSpectrumGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            m_rfSpectrumGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
            m_leftShoulderAttenGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            m_leftShoulderAttenGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
            m_rightShoulderAttenGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            m_rightShoulderAttenGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;

            // Order matters: InitializeDataObjects must run before the connection-manager
            // registration below, otherwise m_selectedMarker would still be null there.
            InitializeDataObjects();
            InitializeEventHandlers();
            // Changes to the selected-marker parameter reach SelectedMarker_ValueChanged through
            // the view container's connection manager rather than through a direct +=
            // subscription.
            m_viewContainer.EventConnectionManager.Add(m_selectedMarker, new EventHandler(SelectedMarker_ValueChanged));
            SetHelpMapID();
        }
        /// <summary>
        /// Initialize measurement data objects.
        /// </summary>
        private void InitializeDataObjects()
        {
            // Each parameter is looked up by its dictionary key through SafeGet; every other
            // method uses these fields without null checks, so the keys must name parameters the
            // measurement actually registers.
            m_markerXDataArray = m_data.SafeGet<IDoubleParameterArray>("MarkerXValue");
            m_markerXIndexArray = m_data.SafeGet<IDoubleParameterArray>("MarkerXPosition");
            m_markerYArray = m_data.SafeGet<IAmplitudeParameterArray>("MarkerYValue");
            // SelectedMarker holds a 1-based marker number, while the arrays fetched here are
            // indexed from 0.
            m_selectedMarker = m_data.SafeGet<IIntParameter>("SelectedMarker");
            m_markerTypeArray = m_data.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
            m_markerTraceArray = m_data.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
            m_relativeToArray = m_data.SafeGet<IIntParameterArray>("ReferenceTo");
            m_markerStateArray = m_data.SafeGet<IBooleanParameterArray>("MarkerState");
            m_markerCoupling = m_data.SafeGet<IBooleanParameter>("CoupleMarkers");
        }
        /// <summary>
        /// Intializeve event handler objects.
        /// </summary>
        private void InitializeEventHandlers()
        {
            // The same two handlers serve all three graphs; each casts its sender back to the
            // graph that raised the event, so it acts on whichever graph the user touched.
            m_rfSpectrumGraph.SelectMarkerXChanged += new EventHandler(SelectMarkerXChanged);
            m_rfSpectrumGraph.SelectMarkerNumChanged += new EventHandler(SelectMarkerNumChanged);
            m_leftShoulderAttenGraph.SelectMarkerXChanged += new EventHandler(SelectMarkerXChanged);
            m_leftShoulderAttenGraph.SelectMarkerNumChanged += new EventHandler(SelectMarkerNumChanged);
            m_rightShoulderAttenGraph.SelectMarkerXChanged += new EventHandler(SelectMarkerXChanged);
            m_rightShoulderAttenGraph.SelectMarkerNumChanged += new EventHandler(SelectMarkerNumChanged);
        }

        // Methods
        /// <summary>
        /// This method disconnects event handler objects.
        /// </summary>
        internal void DisconnectEvents()
        {
            // Each graph is checked for null before unsubscribing. Removing a newly built delegate
            // works because delegates compare equal when they name the same method on the same
            // instance, so these lines remove the handlers added in InitializeEventHandlers.
            if (m_rfSpectrumGraph != null)
            {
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
        }
        /// <summary>
        /// Activate marker softkey and set marker fields active
        /// </summary>
        public void MarkerHKeyPressed()
        {
            // Opens the marker soft panel with the marker trace panel type and its fixed
            // activation arguments, passed through unchanged.
            m_viewContainer.PanelBase.SetContext(new Agilent.SA.Application.SoftPanelActivationInfo(typeof(MarkerPanelInfo), new object[] { new int[] { 6080, 6034, 6034, 6034, -1, 6039 }, new int[] { 6059 }, new int[] { 6062, 6062, 6062, 6062, 6062, 6062, 6062, 6062, 6062, 6062, 6062, 6062, 6062 }, new int[] { 6038, 6038, 6038, 6038, 6038, 6038, 6038, 6038, 6038, 6038, 6038, 6038, 6038 }, typeof(ChpMarkerTrace3PanelInfo), false }));

            // Converts the 1-based selected marker to an array index; a selected value of 0 would
            // give -1 and fail on the indexers below.
            int selectedIndex = m_selectedMarker.Value - 1;

            // Only when no marker is on yet does the key choose a trace for the selected marker:
            // in the Shoulder view it is put on the RF spectrum, and in the Spectrum view it goes
            // to the sideband whose window has focus, with the left sideband when neither side
            // window is focused. Any other view selection leaves the trace unchanged.
            if (!m_markerDataHandler.IsAnyMarkerOn)
            {
                switch ((enumViewSelectISDBT)m_data.SafeGet<IEnumParameter>("View Selection").Value)
                {
                    case enumViewSelectISDBT.Shoulder:
                        m_markerTraceArray[selectedIndex].Value = ChpMarkerTrace3.RFSpectrum;
                        break;
                    case enumViewSelectISDBT.Spectrum:
                        switch (m_viewContainer.WindowFocus)
                        {
                            case ISDBTChpViewContainer.WindowTypeEnum.LeftGraphWindow:
                                m_markerTraceArray[selectedIndex].Value = ChpMarkerTrace3.LeftSideBand;
                                break;
                            case ISDBTChpViewContainer.WindowTypeEnum.RightGraphWindow:
                                m_markerTraceArray[selectedIndex].Value = ChpMarkerTrace3.RightSideBand;
                                break;
                            default:
                                m_markerTraceArray[selectedIndex].Value = ChpMarkerTrace3.LeftSideBand;
                                break;
                        }
                        break;
                }
            }

            // i equals selectedIndex. The selected marker is turned on if it was off, and only
            // then is its X array seeded from its trace by the data handler, so a marker that is
            // already on keeps its position.
            int i = m_selectedMarker.Value - 1;

            if (!m_markerStateArray[i].Value)
            {
                m_markerStateArray[m_selectedMarker.Value - 1].Value = true;

                m_markerDataHandler.InitializeXArrayFromMarkerTrace(i);
            }
            // Routes knob and keypad entry to the selected marker's X value parameter.
            m_viewContainer.ActiveFunction.SelectedObject = m_markerXDataArray[i];
        }

        /// <summary>
        /// Activate peak search softkey, search for the peak, and put the marker to the peak
        /// </summary>
        public void PeakSearchHKeyPressed()
        {
            // Shows a blank soft panel titled with the peak-search resource, then applies the same
            // first-marker trace choice as MarkerHKeyPressed.
            m_viewContainer.PanelBase.SetContext(new Agilent.SA.Application.SoftPanelActivationInfo(typeof(Agilent.SA.Application.BlankPanelInfo), new object[] { Agilent.SA.Application.ResourceCatalog.SoftpanelResources.PeakSearch, 6042 }));

            int selectedIndex = m_selectedMarker.Value - 1;

            if (!m_markerDataHandler.IsAnyMarkerOn)
            {
                switch ((enumViewSelectISDBT)m_data.SafeGet<IEnumParameter>("View Selection").Value)
                {
                    case enumViewSelectISDBT.Shoulder:
                        m_markerTraceArray[selectedIndex].Value = ChpMarkerTrace3.RFSpectrum;
                        break;
                    case enumViewSelectISDBT.Spectrum:
                        switch (m_viewContainer.WindowFocus)
                        {
                            case ISDBTChpViewContainer.WindowTypeEnum.LeftGraphWindow:
                                m_markerTraceArray[selectedIndex].Value = ChpMarkerTrace3.LeftSideBand;
                                break;
                            case ISDBTChpViewContainer.WindowTypeEnum.RightGraphWindow:
                                m_markerTraceArray[selectedIndex].Value = ChpMarkerTrace3.RightSideBand;
                                break;
                            default:
                                m_markerTraceArray[selectedIndex].Value = ChpMarkerTrace3.LeftSideBand;
                                break;
                        }
                        break;
                }

            }

            // PeakSearchMax receives the 1-based marker number, unlike the 0-based index used for
            // the trace array above.
            int markerNum = m_selectedMarker.Value;
            m_markerDataHandler.PeakSearchMax(markerNum);
        }

        /// <summary>
        /// This method is an event handler for graph view's TraceRefreshed event.
        /// </summary>        
        /// <param name="sender">The source of the event</param>
        /// <param name="e">A System.EventArgs that contains the event data.</param>
        public void GraphView_TraceRefreshed(object sender, EventArgs e)
        {
            // With at least one marker on, positions and readouts are redrawn; with none on, every
            // slot is switched off on all three graphs.
            if (m_markerDataHandler.IsAnyMarkerOn)
            {
                UpdateMarker();
            }
            else
            {
                for (int i = 0; i < ISDBTChpMarkerDataHandler.MARKER_NUM; i++)
                {
                    ClearMarker(i);
                }
            }

            if (!m_viewContainer.ActiveFunction.InputInProgress())
            {
                m_viewContainer.ActiveFunction.EndInput();
            }

            // Repaints only the plot area and trace markers of each graph, combined as flags,
            // rather than the whole display.
            var refreshType = Agilent.SA.Graph.DrawEngine.RefreshType.PlotDataArea |
                                Agilent.SA.Graph.DrawEngine.RefreshType.TraceMarkers;

            RefreshMarker(refreshType);
        }
        /// <summary>
        /// Refresh marker positions
        /// </summary>
        public void UpdateMarker()
        {
            // Holds DataObject.SyncRoot for the whole pass so marker values read from the data
            // handler and parameter arrays stay consistent with any other code that locks the same
            // root.
            lock (DataObject.SyncRoot)
            {
                int selectedMarker = m_selectedMarker.Value - 1;

                // Unselected markers are drawn first and the selected one last. SetMarkerPointer
                // writes graph.SelectedMarker on every draw, so the last marker drawn on a graph
                // is the one it shows as selected; drawing the selected marker last keeps that in
                // step with m_selectedMarker.
                for (int i = 0; i < ISDBTChpMarkerDataHandler.MARKER_NUM; i++)
                {
                    if (m_markerStateArray[i].Value)
                    {
                        if (i != selectedMarker)
                        {
                            UpdateMarkerDisplay(i);
                        }
                    }
                    else
                    {
                        // Markers that are off are switched off on all three graphs.
                        ClearMarker(i);
                    }
                }
                // The selected marker is first cleared on all three graphs and then drawn only on
                // the graph of its current trace, so after it moves to another trace no old copy
                // stays on the graph it left.
                if (m_markerStateArray[selectedMarker].Value)
                {
                    ClearMarker(selectedMarker);
                    UpdateMarkerDisplay(selectedMarker);
                }

                if (!m_viewContainer.ActiveFunction.InputInProgress())
                {
                    m_viewContainer.ActiveFunction.EndInput();
                }
            }
        }

        /// <summary>
        /// Clear the marker at the given index from all graphs.
        /// </summary>
        private void ClearMarker(int index)
        {
            // Only the display mode changes; position, reference and trace binding stay on the
            // graph marker and are overwritten on the next draw.
            m_rfSpectrumGraph.Markers[index].Mode = MarkerMode.Off;
            m_leftShoulderAttenGraph.Markers[index].Mode = MarkerMode.Off;
            m_rightShoulderAttenGraph.Markers[index].Mode = MarkerMode.Off;
        }


        /// <summary>
        /// Refresh markers on all graphs.
        /// </summary>
        private void RefreshMarker(Agilent.SA.Graph.DrawEngine.RefreshType refreshType)
        {
            // The draw engine's refresh flags are cast to the presentation layer's RefreshType; an
            // enum cast converts by numeric value, so the two enums must share the same flag
            // values.
            m_rfSpectrumGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)refreshType);
            m_leftShoulderAttenGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)refreshType);
            m_rightShoulderAttenGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)refreshType);
        }

        /// <summary>
        /// Update marker display with position and value
        /// </summary>
        private void UpdateMarkerDisplay(int markerNum)
        {
            // markerNum here is a 0-based slot index; markerNumber is the 1-based number shown on
            // screen.
            MarkerType markerType = m_markerDataHandler.GetMarkerType(markerNum);
            ChpMarkerTrace3 trace = (ChpMarkerTrace3)m_markerDataHandler.GetMarkerTrace(markerNum);
            int markerNumber = markerNum + 1;

            // Any type other than Normal gets the delta prefix: a delta marker in slot 2 gets a
            // label starting "ΔMkr3 ".
            string markerNumText = (markerType == MarkerType.Normal) ? "Mkr" + markerNumber.ToString() + " " : "ΔMkr" + markerNumber.ToString() + " ";
            double xData = double.NaN;
            // These start as NaN and are replaced only in the matching trace case below.
            double yData = double.NaN;
            double axPosition = double.NaN;
            double ayPosition = double.NaN;

            // Exactly one graph is updated, chosen by the marker's trace; a trace value outside
            // the three cases draws nothing.
            switch (trace)
            {
                case ChpMarkerTrace3.RFSpectrum:
                    // The reference number is refreshed from the data handler, replacing the
                    // constructor's default, and the marker is rebound to trace 0 before its mode
                    // and position are set.
                    m_rfSpectrumGraph.Markers[markerNum].RefNumber = m_markerDataHandler.GetMarkerReference(markerNum);
                    m_rfSpectrumGraph.Markers[markerNum].TraceData = m_rfSpectrumGraph.Traces[0];
                    SetMarkerPointer(m_rfSpectrumGraph, markerNum, markerType, false);
                    // The pointer is placed at the absolute X position and Y value from the data
                    // handler, while the readout below uses the marker's X data, which for a delta
                    // marker is stored as an offset from its reference (see SelectMarkerXChanged).
                    axPosition = m_markerDataHandler.GetMarkerAbsXPosition(markerNum);
                    ayPosition = m_markerDataHandler.GetMarkerAbsYValue(markerNum);
                    m_rfSpectrumGraph.Markers[markerNum].X = axPosition;
                    m_rfSpectrumGraph.Markers[markerNum].Y = ayPosition;
                    xData = m_markerDataHandler.GetMarkerXData(markerNum);
                    yData = m_markerDataHandler.GetMarkerYList(markerNum);

                    {
                        string FirstLineText;
                        string SecondLineText;
                        // X data is scaled by 1e-6 and printed with three decimals, then "MHz" is
                        // appended: an X of 473142857 yields "Mkr1 473.143MHz". The second readout
                        // line is built by MarkerUtilities from the marker's Y parameter and
                        // whether it is a delta marker.
                        FirstLineText = markerNumText + (xData * 1e-6).ToString("F3");
                        SecondLineText = yData.ToString("F3");
                        m_rfSpectrumGraph.MarkerReadOut.FirstLineText.FormatedString = FirstLineText + "MHz";
                        m_rfSpectrumGraph.MarkerReadOut.SecondLineText.FormatedString = MarkerUtilities.ConstructMarkerYReadoutString(m_markerYArray[markerNum],
                            m_markerDataHandler.GetMarkerType(markerNum).Equals(MarkerType.Delta)
                            );
                    }

                    break;
                // Same steps as the RF spectrum case, applied to the left shoulder graph.
                case ChpMarkerTrace3.LeftSideBand:
                    m_leftShoulderAttenGraph.Markers[markerNum].RefNumber = m_markerDataHandler.GetMarkerReference(markerNum);
                    m_leftShoulderAttenGraph.Markers[markerNum].TraceData = m_leftShoulderAttenGraph.Traces[0];
                    SetMarkerPointer(m_leftShoulderAttenGraph, markerNum, markerType, false);
                    axPosition = m_markerDataHandler.GetMarkerAbsXPosition(markerNum);
                    ayPosition = m_markerDataHandler.GetMarkerAbsYValue(markerNum);
                    m_leftShoulderAttenGraph.Markers[markerNum].X = axPosition;
                    m_leftShoulderAttenGraph.Markers[markerNum].Y = ayPosition;
                    xData = m_markerDataHandler.GetMarkerXData(markerNum);
                    yData = m_markerDataHandler.GetMarkerYList(markerNum);
                    {
                        string FirstLineText;
                        string SecondLineText;
                        FirstLineText = markerNumText + (xData * 1e-6).ToString("F3");
                        SecondLineText = yData.ToString("F3");
                        m_leftShoulderAttenGraph.MarkerReadOut.FirstLineText.FormatedString = FirstLineText + "MHz";
                        m_leftShoulderAttenGraph.MarkerReadOut.SecondLineText.FormatedString = MarkerUtilities.ConstructMarkerYReadoutString(m_markerYArray[markerNum], 
                            m_markerDataHandler.GetMarkerType(markerNum).Equals(MarkerType.Delta)
                            );
                    }

                    break;
                // Same steps again, applied to the right shoulder graph.
                case ChpMarkerTrace3.RightSideBand:
                    m_rightShoulderAttenGraph.Markers[markerNum].RefNumber = m_markerDataHandler.GetMarkerReference(markerNum);
                    m_rightShoulderAttenGraph.Markers[markerNum].TraceData = m_rightShoulderAttenGraph.Traces[0];
                    SetMarkerPointer(m_rightShoulderAttenGraph, markerNum, markerType, false);
                    axPosition = m_markerDataHandler.GetMarkerAbsXPosition(markerNum);
                    ayPosition = m_markerDataHandler.GetMarkerAbsYValue(markerNum);
                    m_rightShoulderAttenGraph.Markers[markerNum].X = axPosition;
                    m_rightShoulderAttenGraph.Markers[markerNum].Y = ayPosition;
                    xData = m_markerDataHandler.GetMarkerXData(markerNum);
                    yData = m_markerDataHandler.GetMarkerYList(markerNum);

                    {
                        string FirstLineText;
                        string SecondLineText;
                        FirstLineText = markerNumText + (xData * 1e-6).ToString("F3");
                        SecondLineText = yData.ToString("F3");
                        m_rightShoulderAttenGraph.MarkerReadOut.FirstLineText.FormatedString = FirstLineText + "MHz";
                        m_rightShoulderAttenGraph.MarkerReadOut.SecondLineText.FormatedString = MarkerUtilities.ConstructMarkerYReadoutString(m_markerYArray[markerNum],
                            m_markerDataHandler.GetMarkerType(markerNum).Equals(MarkerType.Delta)
                            );
                    }

                    break;
            }
        }

        /// <summary>
        /// Set the marker pointer shape on a graph correspondent to a marker type.
        /// </summary>
        private void SetMarkerPointer(Agilent.SA.Graph.DisplayBase graph, int markerNum, MarkerType markerType, bool polar)
        {
            // Maps the marker type to the graph's pointer mode; every caller in this class passes
            // polar as false, so only Normal, Delta or Off are set from here.
            switch (markerType)
            {
                case MarkerType.Normal:
                    if (polar)
                    {
                        graph.Markers[markerNum].Mode = MarkerMode.Polar;
                    }
                    else
                    {
                        graph.Markers[markerNum].Mode = MarkerMode.Normal;
                    }
                    break;
                case MarkerType.Delta:
                    if (polar)
                    {
                        graph.Markers[markerNum].Mode = MarkerMode.DeltaPolar;
                    }
                    else
                    {
                        graph.Markers[markerNum].Mode = MarkerMode.Delta;
                    }
                    break;
                default:
                    graph.Markers[markerNum].Mode = MarkerMode.Off;
                    break;
            }
            // The graph's SelectedMarker is 1-based, hence markerNum + 1.
            graph.SelectedMarker = markerNum + 1;  // we need to know selected marker because this variable isn't done by changed event.
        }

        /// <summary>
        /// On marker selection changed, update corresponding data.
        /// </summary>
        private void SelectMarkerNumChanged(object sender, EventArgs e)
        {
            // The sender is the graph whose selection changed; its 1-based SelectedMarker is
            // copied into the shared parameter, which can also run SelectedMarker_ValueChanged
            // through the constructor's registration, and the active function is pointed at that
            // marker's X value.
            Agilent.SA.Graph.DisplayBase graph = (Agilent.SA.Graph.DisplayBase)sender;
            m_selectedMarker.Value = graph.SelectedMarker;
            int index = graph.SelectedMarker - 1;
            m_viewContainer.ActiveFunction.SelectedObject = m_markerXDataArray[index];
        }
        /// <summary>
        /// On marker position changed, update corresponding data.
        /// </summary>
        private void SelectMarkerXChanged(object sender, EventArgs e)
        {
            // Converts the graph's 1-based selection to an index; markers whose type is Off are
            // ignored.
            Agilent.SA.Graph.DisplayBase graph = (Agilent.SA.Graph.DisplayBase)sender;
            int markerIndex = graph.SelectedMarker - 1;
            if ((MarkerType)m_markerTypeArray[markerIndex].Value != MarkerType.Off)
            {
                double markerX = graph.SelectedMarkerData.X;
                // A normal marker stores the dragged X as is. A delta marker stores its offset
                // from its reference: for a drag to 500e6 with the reference's X data at 480e6,
                // the stored value is 20e6. The reference number from the data handler is 1-based,
                // hence the minus one.
                if ((MarkerType)m_markerTypeArray[markerIndex].Value == MarkerType.Normal)
                {
                    m_markerXDataArray[markerIndex].Value = markerX;
                }
                else
                {
                    int indexOfReferenceMarker = m_markerDataHandler.GetMarkerReference(markerIndex) - 1;
                    m_markerXDataArray[markerIndex].Value = markerX - m_markerXDataArray[indexOfReferenceMarker].Value;
                }
            }

        }
        /// <summary>
        /// On selected marker changed, update measurement data objects.
        /// </summary>
        private void SelectedMarker_ValueChanged(object sender, EventArgs e)
        {
            // Points the active function at the newly selected marker's X value and labels it:
            // slot 2 becomes "Marker 3" when normal or "Marker 3 Δ" when delta, and any other type
            // keeps its current name.
            int index = m_selectedMarker.Value - 1;
            m_viewContainer.ActiveFunction.SelectedObject = m_markerXDataArray[index];
            if (m_markerStateArray[m_selectedMarker.Value - 1].Value)
            {
                if ((MarkerType)m_markerTypeArray[index].Value == MarkerType.Normal)
                {
                    m_markerXDataArray[index].DisplayName = "Marker " + (index + 1).ToString();
                }
                else if ((MarkerType)m_markerTypeArray[index].Value == MarkerType.Delta)
                {
                    m_markerXDataArray[index].DisplayName = "Marker " + (index + 1).ToString() + " Δ";
                }
            }
            else
            {
                // An off marker leaves the active function with no selected object, overriding the
                // assignment made at the top of this handler.
                m_viewContainer.ActiveFunction.SelectedObject = null;
            }
        }
        /// <summary>
        /// Set help id for this handler
        /// </summary>
        private void SetHelpMapID()
        {
        }
    }
}

#pragma warning restore 1591
