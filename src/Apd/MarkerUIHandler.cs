/*
 * Keeps the APD graph's markers and the measurement's marker parameters in step in both
 * directions. The constructor points every graph marker at the first trace, caches the marker
 * parameter arrays from the data dictionary, and subscribes to the graph's marker-select and
 * marker-move events, which write the selected marker number and X index back into parameters. The
 * owning view container calls UpdateMarkers on each redraw: it pushes each marker's mode,
 * reference, position, trace and readout text onto the graph, then re-targets the active function
 * at the selected marker. Key handlers in the container call MarkerHKeyPressed,
 * PeakSearchHKeyPressed and TurnOnMarker. The SelectedMarker parameter is 1-based, so every array
 * lookup uses its value minus one.
 */
using System;

using Agilent.SA.Application;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;


using Keysight.SA.Data;
using Xsa.Presentation.DrawEngineBase;


namespace Agilent.SA.Measurements.Apd
{
    using MarkerMode = Agilent.SA.Graph.MarkerMode;
    public class MarkerUIHandler : IDisposable
    {
        ApdMeasurement m_apdMeas;
        IDataDictionary m_data;
        ApdViewContainer m_apdViewContainer;
        ApdGraph m_apdGraph;
        MarkerDataHandler m_markerDataHandler;

        /// <summary>
        /// Per-marker parameter arrays indexed by zero-based marker number. m_markerXArray holds
        /// the plain X value; m_markerXNormalArray holds the amplitude-typed X that Continuous and
        /// RefMrkDelta2Norm markers are edited through.
        /// </summary>
        IDoubleParameterArray m_markerXArray;
        IAmplitudeParameterArray m_markerXNormalArray;
        IDoubleParameterArray m_markerXIndexArray;
        IDoubleParameterArray m_markerYArray;
        IIntParameter m_selectedMarker;
        IEnumParameterArray m_markerTraceArray;
        IIntParameterArray m_relativeToArray;
        IBooleanParameterArray m_markerStateArray;
        IBooleanParameter m_markerCoupling;

        private SAListParameterArray<double> m_traceArray;
        private IAmplitudeUnitParameter m_amptdUnit;

        public MarkerUIHandler(IMeasurement theMeas, ApdViewContainer parentMeasView)
        {
            // Direct cast, so a measurement that is not an ApdMeasurement throws
            // InvalidCastException here rather than failing later.
            m_apdMeas = (ApdMeasurement)theMeas;
            m_data = m_apdMeas.DataDictionary;
            m_apdViewContainer = parentMeasView;
            m_markerDataHandler = m_apdMeas.MarkerDataHandler;
            // Needs the container's result view to exist already; ApdViewContainer calls
            // CreateViews before it constructs this handler.
            m_apdGraph = m_apdViewContainer.ApdResultView.ApdResultControl.ApdGraph;
            m_apdGraph.IsCustomerMarker = true;

            //set every marker to trace 1
            m_apdGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
            // Gives each marker the next marker's 1-based number as its reference and wraps the
            // last one to 1. For example, index 0 (marker 1) refers to 2, index 1 refers to 3, and
            // the last marker refers to marker 1.
            for (int mkNdx = 0; mkNdx < ApdMeasurement.MARKER_NUM; mkNdx++)
            {
                m_apdGraph.Markers[mkNdx].TraceData = m_apdGraph.Traces[0];
                if(mkNdx !=(ApdMeasurement.MARKER_NUM-1))
                    m_apdGraph.Markers[mkNdx].RefNumber = mkNdx+2;
                else
                    m_apdGraph.Markers[mkNdx].RefNumber = 1;

            }

            // Parameters are looked up once by name and kept for the handler's lifetime, so these
            // names must already be registered in the measurement's data dictionary.
            m_markerXArray = m_data.SafeGet<IDoubleParameterArray>("MarkerXValue");
            m_markerXNormalArray = m_data.SafeGet<IAmplitudeParameterArray>(NameStrings.MarkerXNormal);
            m_markerXIndexArray = m_data.SafeGet<IDoubleParameterArray>("MarkerXPosition");
            m_markerYArray = m_data.SafeGet<IDoubleParameterArray>("MarkerYValue");
            m_selectedMarker = m_data.SafeGet<IIntParameter>("SelectedMarker");
            m_markerTraceArray = m_data.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
            m_relativeToArray = m_data.SafeGet<IIntParameterArray>("ReferenceTo");
            m_markerStateArray = m_data.SafeGet<IBooleanParameterArray>("MarkerState");
            m_markerCoupling = m_data.SafeGet<IBooleanParameter>("CoupleMarkers");
            m_traceArray = m_data.SafeGet<SAListParameterArray<double>>("ResultTraceArray");
            m_amptdUnit = m_data.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
            // Subscriptions go through the container's EventConnectionManager, so the container
            // owns them.
            ConnectEvents(m_apdViewContainer.EventConnectionManager);
        }

        private void ConnectEvents(EventConnectionManager eventsManager)
        {
            // Graph-side changes, such as picking or dragging a marker on the display, come back
            // through these two events.
            eventsManager.Add(m_apdGraph, OnSelectMarkerNumChanged, "SelectMarkerNumChanged");
            eventsManager.Add(m_apdGraph, OnSelectMarkerXChanged, "SelectMarkerXChanged");

        }

        /// <summary>
        /// Synchronize the soft panels (like radio buttons and edit-textboxes) to their
        /// underlying data objects.
        /// </summary>
        private void SyncPanelsToDataObjects()
        {
            // The selected marker value and the active function's target are read and swapped
            // under the shared DataObject lock.
            lock (DataObject.SyncRoot)
            {
                // The graph's highlighted marker follows the SelectedMarker parameter.
                m_apdGraph.SelectedMarker = m_selectedMarker.Value;
                // If the current panel contains one of our marker-specific radio button
                // updates.
                if (m_apdViewContainer.ActiveFunction != null)
                {
                    // Continuous and RefMrkDelta2Norm markers are edited through the X normal parameter
                    // and all other marker types through the X value parameter. When the selected object belongs
                    // to either array, it is swapped for the matching entry of the selected
                    // marker.
                    if (m_markerDataHandler.GetMarkerType(m_selectedMarker.Value - 1) == MarkerDepInfos.MarkerType.Continuous || m_markerDataHandler.GetMarkerType(m_selectedMarker.Value - 1) == MarkerDepInfos.MarkerType.RefMrkDelta2Norm)
                    {
                        // The first loop catches an X value entry of any marker and the second an
                        // X normal entry of any marker; both replace it with the selected marker's
                        // X normal entry. Example: selected marker 3 while the active function
                        // holds marker 1's X value gives m_markerXNormalArray[2].
                        foreach (IParameter tempP in m_markerXArray)
                        {
                            if ((m_apdViewContainer.ActiveFunction.SelectedObject != null) &&
                                m_apdViewContainer.ActiveFunction.SelectedObject.Equals(tempP))
                            {
                                m_apdViewContainer.ActiveFunction.SelectedObject = m_markerXNormalArray[m_selectedMarker.Value - 1];
                                break;
                            }
                        }
                        foreach (IParameter tempP in m_markerXNormalArray)
                        {
                            if ((m_apdViewContainer.ActiveFunction.SelectedObject != null) &&
                                m_apdViewContainer.ActiveFunction.SelectedObject.Equals(tempP))
                            {
                                m_apdViewContainer.ActiveFunction.SelectedObject = m_markerXNormalArray[m_selectedMarker.Value - 1];
                                break;
                            }
                        }
                    }
                    else
                    {
                        // Mirror of the branch above: an X normal or X value entry of any marker
                        // becomes the selected marker's X value entry.
                        foreach (IParameter tempP in m_markerXNormalArray)
                        {
                            if ((m_apdViewContainer.ActiveFunction.SelectedObject != null) &&
                                m_apdViewContainer.ActiveFunction.SelectedObject.Equals(tempP))
                            {
                                m_apdViewContainer.ActiveFunction.SelectedObject = m_markerXArray[m_selectedMarker.Value - 1];
                                break;
                            }
                        }
                        foreach (IParameter tempP in m_markerXArray)
                        {
                            if ((m_apdViewContainer.ActiveFunction.SelectedObject != null) &&
                                m_apdViewContainer.ActiveFunction.SelectedObject.Equals(tempP))
                            {
                                m_apdViewContainer.ActiveFunction.SelectedObject = m_markerXArray[m_selectedMarker.Value - 1];
                                break;
                            }
                        }
                    }
                }
                m_apdGraph.Invalidate(false);
            }
        }

        /// <summary>
        /// Opens the marker panel with its help IDs for marker type, reference marker and trace,
        /// then makes sure the selected marker is on.
        /// </summary>
        public void MarkerHKeyPressed()
        {
            m_apdViewContainer.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MarkerPanelInfo),
                                                new int[] { 48021, 48023, 
                                                48024, 48025, 
                                                48030, 48031 },    // Marker type,
                                                new int[] { 48026 }, // _ref marker helpmapID
                                                new int[] {48022, 48022, 
                                                48022, 48022,
                                                48022, 48022,
                                                48022, 48022, 
                                                48022, 48022, 
                                                48022, 48022,
                                                48022},
                                                new int[] {48028, 48028, 
                                                48028, 48028,  
                                                48028, 48028,
                                                48028, 48028, 
                                                48028, 48028, 
                                                48028, 48028,
                                                48028 },
                                                typeof(MarkerTracePanelInfo), true, 48029));
            // Turning the marker on here means the Marker key both opens the panel and shows an
            // active marker.
            TurnOnMarker();
        }

        public void PeakSearchHKeyPressed()
        {
            TurnOnMarker();
            // The marker is switched on first so the search moves a visible marker. PeakSearchMax
            // receives the 1-based marker number, not an index.
            m_markerDataHandler.PeakSearchMax(m_selectedMarker.Value);
        }

        /// <summary>
        /// Points the active function at whichever X parameter matches the selected marker's type,
        /// so the knob and keypad edit that marker.
        /// </summary>
        public void TurnOnMarker()
        {
            if (m_markerDataHandler.GetMarkerType(m_selectedMarker.Value - 1) == MarkerDepInfos.MarkerType.Continuous || m_markerDataHandler.GetMarkerType(m_selectedMarker.Value - 1) == MarkerDepInfos.MarkerType.RefMrkDelta2Norm)
            {
                m_apdViewContainer.ActiveFunction.SelectedObject = m_markerXNormalArray[m_selectedMarker.Value - 1];
            }
            else
            {
                m_apdViewContainer.ActiveFunction.SelectedObject = m_markerXArray[m_selectedMarker.Value - 1];
            }

            // The state is assigned only when the marker is off, so an already-on marker gets no
            // assignment.
            if (!m_markerStateArray[m_selectedMarker.Value - 1].Value)
            {
                m_markerStateArray[m_selectedMarker.Value - 1].Value = true;
            }
        }

        public void UpdateMarkers()
        {
            for (int mn = 0; mn < ApdMeasurement.MARKER_NUM; mn++)
            {
                if (m_markerStateArray[mn].Value)
                {
                    // Only Continuous and RefMrkDelta set a mode here; other marker types keep the
                    // graph marker's current mode.
                    if (m_markerDataHandler.GetMarkerType(mn) == MarkerDepInfos.MarkerType.Continuous)
                    {
                        m_apdGraph.Markers[mn].Mode = MarkerMode.Continuous;
                    }
                    else if (m_markerDataHandler.GetMarkerType(mn) == MarkerDepInfos.MarkerType.RefMrkDelta)
                    {
                        // A delta marker's reference comes from the data handler, replacing the
                        // default reference set in the constructor.
                        m_apdGraph.Markers[mn].RefNumber = m_markerDataHandler.GetMarkerReference(mn);
                        m_apdGraph.Markers[mn].Mode = MarkerMode.Delta;
                    }

                    m_apdGraph.Markers[mn].X = m_markerDataHandler.GetMarkerAbsXPosition(mn);
                    m_apdGraph.Markers[mn].Y = (m_markerDataHandler.GetMarkerAbsYPosition(mn));
                    // The trace enum is 1-based; a value of 2 selects Traces[1].
                    m_apdGraph.Markers[mn].TraceData = m_apdGraph.Traces[(int)m_markerTraceArray[mn].Value - 1];
                }
                else
                {
                    m_apdGraph.Markers[mn].Mode = MarkerMode.Off;
                }
            }
            // When the user is not typing a value, the active function's entry is ended.
            if (!m_apdViewContainer.ActiveFunction.InputInProgress())
            {
                m_apdViewContainer.ActiveFunction.EndInput();
            }

            // Update Marker Status Panel...
            if (m_markerDataHandler.IsAnyMarkerOn)
            {
                // The readout describes only the selected marker, converted to a zero-based index.
                int MarkerRef = m_selectedMarker.Value - 1;
                if(m_markerDataHandler.GetMarkerType(MarkerRef) == MarkerDepInfos.MarkerType.Continuous)
                {
                    m_apdGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
                    // Continuous markers show the X normal parameter's own display name and
                    // formatted value as external text.
                    m_apdGraph.MarkerReadOut.FirstLineText.FormatedString = m_markerXNormalArray[MarkerRef].DisplayName + " " + m_markerXNormalArray[MarkerRef].FormattedValue;
                }
                else
                {
                    // Other marker types let the readout format the plain X value itself, with a
                    // dB unit.
                    m_apdGraph.MarkerReadOut.FirstLineText.Unit = "dB";
                    m_apdGraph.MarkerReadOut.FirstLineText.UseExternalFormat = false;
                    m_apdGraph.MarkerReadOut.FirstLineText.Value = m_markerXArray[MarkerRef].Value;
                }
                m_apdGraph.MarkerReadOut.SecondLineText.FormatedString = StateHelpersBase.DisplayNDecimal(m_markerYArray[MarkerRef].Value, 8);
            }

            // SyncPanelsToDataObjects also invalidates the graph after re-targeting the active
            // function.
            m_apdGraph.Invalidate(false);
            //Sync the soft panels
            SyncPanelsToDataObjects();

            // Update the MarkerAbsX limits
            IDoubleParameterArray tempMarkerAbsXArray = m_data.SafeGet<IDoubleParameterArray>("MarkerAbsX");
            // Bounds each marker's absolute X to the current frequency span. With a start of 1e9
            // and a stop of 2e9, every MarkerAbsX entry gets a MinValue of 1e9 and a MaxValue of
            // 2e9.
            IAmplitudeParameter tempStartFreq = m_data.SafeGet<IAmplitudeParameter>("Start Frequency");
            IAmplitudeParameter tempStopFreq = m_data.SafeGet<IAmplitudeParameter>("Stop Frequency");
            for (int markerNdx = 0; markerNdx < ApdMeasurement.MARKER_NUM; markerNdx++)
            {
                tempMarkerAbsXArray[markerNdx].MinValue = tempStartFreq.Value;
                tempMarkerAbsXArray[markerNdx].MaxValue = tempStopFreq.Value;
            }
        }

        /// <summary>
        /// Detect when DrawEngine has changed marker #, and modify the app's MarkerNum accordingly.
        /// </summary>
        void OnSelectMarkerNumChanged(object sender, EventArgs e)
        {
            // Copies the graph's choice into the parameter. UpdateMarkers then reads it back
            // through SyncPanelsToDataObjects.
            m_selectedMarker.Value = m_apdGraph.SelectedMarker;
        }

        /// <summary>
        /// Detect when DrawEngine has moved the selected marker, and modify the app's marker X position.
        /// </summary>
        void OnSelectMarkerXChanged(object sender, EventArgs e)
        {
            // Writes the dragged marker's sample index, as a double, into MarkerXPosition for the
            // selected marker. For example, selected marker 2 at XIndex 150 sets entry 1 to 150.0.
            m_markerXIndexArray[m_selectedMarker.Value - 1].Value = (double)m_apdGraph.Markers[m_selectedMarker.Value - 1].XIndex;
        }
        /// <summary>
        /// Only suppresses finalization. The event subscriptions were added to the container's
        /// EventConnectionManager.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
}
