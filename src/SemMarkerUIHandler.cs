/*
 * Connects the SEM graph's twelve markers to the marker parameters in the measurement data
 * dictionary, in both directions. Graph events for choosing or moving a marker write
 * SelectedMarker and MarkerXPosition back to the data. SpectrumGraphView_TraceRefreshed reads
 * marker type, reference and absolute position from the data handler, and trace and state from the
 * parameters, and pushes them onto the graph. It then updates the readout and re-points the active
 * function. Marker numbers in the data are one-based while the graph and parameter arrays are
 * zero-based, so most lookups subtract one. The graph events stay subscribed from construction
 * until DisconnectEvents is called.
 */
namespace Agilent.SA.Measurements
{
    using System;
    using Agilent.SA.Application;
    using Agilent.SA.Application.Controls;
    using Agilent.SA.AppCommon;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Utils;
    using Agilent.SA.MAC;
    using Agilent.SA.MAC.Vsa;
    using Agilent.SA.MAC.Vsa.Constants;
    using Keysight.SA.Data;
    using Agilent.SA.Graph;
    using Agilent.SA.Spectrum;
    using Agilent.SA.Measurements.Sem;
    using MarkerMode = Agilent.SA.Graph.MarkerMode;
    using Agilent.SA.Enums;
    using Xsa.Presentation.DrawEngineBase;


    /// <devdoc>
    /// This is not really a UIHandler, but a MarkerUIHandler.  It acts as a go-between
    /// for the SemMeasurementViewContainer and the MarkerDataHandler.
    /// </devdoc>
    public class SemMarkerUIHandler
    {
        /// <summary>
        /// Number of markers handled; every loop here covers indexes 0 to MARKER_NUM - 1 and needs
        /// the graph and parameter arrays to hold at least that many entries.
        /// </summary>
        public static readonly int MARKER_NUM = 12;
        #region privatemembers
        protected IDataDictionary m_data;
        private SemMeasurementViewContainer m_semViewContainer;
        private SemGraph m_spectralGraph;
        private IFrequencyParameterArray m_markerXArray;
        /// <summary>
        /// MarkerXPosition elements, written with the graph marker's XIndex whenever the graph
        /// reports that the selected marker's X changed.
        /// </summary>
        private IDoubleParameterArray m_markerXIndexArray;
        private IDoubleParameterArray m_markerYArray;
        private IIntParameter m_selectedMarker;
        private IEnumParameterArray m_markerTypeArray;
        private IEnumParameterArray m_markerTraceArray;
        private IIntParameterArray m_relativeToArray;
        private IBooleanParameterArray m_markerStateArray;
        private IBooleanParameter m_markerCoupling;
        private IFrequencyParameter m_centerFrequency;
        private IFrequencyParameter m_span;
        /// <summary>
        /// Cast from the MarkerDataHandlerBase passed to the constructor; supplies marker type,
        /// delta reference and absolute X and Y for each refresh.
        /// </summary>
        private MarkerDataHandlerSpectrum m_dataHandler;
        #endregion 

        /// <summary>
        /// SemMarkerUIHandler's constructor
        /// </summary>
        /// <param name="dataContainer">Data dictionary of the measurement</param>
        /// <param name="parentMeasView">SemMeasurementViewContainer object</param>
        /// <param name="handler">MarkerDataHandler of the measurement</param>
        public SemMarkerUIHandler(IDataDictionary dataContainer, SemMeasurementViewContainer parentMeasView, MarkerDataHandlerBase handler)
        {
            m_data = dataContainer;
            m_semViewContainer = parentMeasView;
            m_spectralGraph = m_semViewContainer.GraphControl;
            m_dataHandler = (MarkerDataHandlerSpectrum)handler;
            // Each marker starts on the first trace with a default reference to the next marker
            // number, wrapping at the end. Index 0 (marker 1) refers to 2, index 10 (marker 11)
            // refers to 12, and index 11 (marker 12) refers to 1.
            for (int i = 0; i < MARKER_NUM; i++)
            {
                m_spectralGraph.Markers[i].TraceData = m_spectralGraph.Traces[0];
                if (i != (MARKER_NUM - 1))
                    m_spectralGraph.Markers[i].RefNumber = i + 2;
                else
                    m_spectralGraph.Markers[i].RefNumber = 1;
            }
            // The second readout line uses an external format because
            // SpectrumGraphView_TraceRefreshed fills it with the Y parameter's FormattedValue.
            m_spectralGraph.IsCustomerMarker = true;
            m_spectralGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;

            // map to data objects
            m_markerXArray = m_data.SafeGet<IFrequencyParameterArray>("MarkerXValue");
            m_markerXIndexArray = m_data.SafeGet<IDoubleParameterArray>("MarkerXPosition");
            m_markerYArray = m_data.SafeGet<IDoubleParameterArray>("MarkerYValue");
            m_selectedMarker = m_data.SafeGet<IIntParameter>("SelectedMarker");
            m_markerTypeArray = m_data.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
            m_markerTraceArray = m_data.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
            m_relativeToArray = m_data.SafeGet<IIntParameterArray>("ReferenceTo");
            m_markerStateArray = m_data.SafeGet<IBooleanParameterArray>("MarkerState");
            m_markerCoupling = m_data.SafeGet<IBooleanParameter>("CoupleMarkers");
            // Read through the virtual CenterFrequency property so a subclass can supply a
            // parameter other than ViewCenterFreq.
            m_centerFrequency = CenterFrequency;
            m_span = m_data.SafeGet<IFrequencyParameter>("ViewSpan");

            // Events are connected last, once every field the handlers use has been assigned.
            ConnectEvents();

        }

        /// <summary>
        /// Subscribes the Graph's SelectMarkerNumChanged and SelectMarkerXChanged events.
        /// </summary>
        private void ConnectEvents()
        {
            m_spectralGraph.SelectMarkerNumChanged += new EventHandler(SpectralGraph_SelectMarkerNumChanged);
            m_spectralGraph.SelectMarkerXChanged += new EventHandler(SpectralGraph_SelectMarkerXChanged);
        }

        /// <summary>
        /// Unsubscribes the Graph's SelectMarkerNumChanged and SelectMarkerXChanged events.
        /// </summary>
        internal void DisconnectEvents()
        {
            // Removing a freshly created delegate works because C# delegates are equal when they
            // share target and method, so this undoes ConnectEvents.
            m_spectralGraph.SelectMarkerNumChanged -= new EventHandler(SpectralGraph_SelectMarkerNumChanged);
            m_spectralGraph.SelectMarkerXChanged -= new EventHandler(SpectralGraph_SelectMarkerXChanged);
        }

        /// <summary>
        /// Gets the view center frequency parameter.
        /// </summary>
        protected virtual IFrequencyParameter CenterFrequency
        {
            get
            {
                return (m_data.SafeGet<IFrequencyParameter>("ViewCenterFreq"));
            }
        }
        #region Marker Events Handling

        /// <summary>
        /// Called when the HardKey for Markers is pressed.  The handler activates the markers soft panel and sets the
        /// selectedmarker object.
        /// </summary>
        public void MarkerHKeyPressed()
        {
            // Switches the soft panels to MarkerPanelInfo with these help context arrays before
            // the selected marker is turned on.
            m_semViewContainer.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MarkerPanelInfo),
                            new object[]
                            {
                                new int[] { 9071, 9046, -1, 9046, 9050, 9051 },
                                new int[] { -1 },
                                new int[] { 9038, 9038, 9038, 9038, 9038, 9038, 9038, 9038, 9038, 9038, 9038, 9038, 9038 },
                                null
                            }));
            // SelectedMarker is one-based, so marker 3 is at index 2. That marker is switched on
            // if it was off, and its X parameter becomes the active function's target.
            if (!((IBooleanParameter)m_markerStateArray[(m_selectedMarker.Value - 1)]).Value)
                ((IBooleanParameter)m_markerStateArray[(m_selectedMarker.Value - 1)]).Value = true;
            m_semViewContainer.ActiveFunction.SelectedObject = m_markerXArray[m_selectedMarker.Value - 1];
        }

        /// <summary>
        /// Changes the selected Marker in data dictionary when the user selects a different marker on the graph.
        /// </summary>
        /// <param name="sender">SpectralGraph object</param>
        /// <param name="e"></param>
        private void SpectralGraph_SelectMarkerNumChanged(Object sender, EventArgs e)
        {
            // The graph's marker number is copied without adjustment, so the data keeps the same
            // one-based numbering.
            m_selectedMarker.Value = m_spectralGraph.SelectedMarker;
        }

        /// <summary>
        /// Updates the marker position in the data dictionary when the user changes the selected Marker's position in
        /// the graph control.
        /// </summary>
        /// <param name="sender">SpectralGraph object</param>
        /// <param name="e"></param>
        private void SpectralGraph_SelectMarkerXChanged(Object sender, EventArgs e)
        {
            DisplayBase spectrumGraph = (DisplayBase)sender;
            // The graph reports a one-based marker number. The zero-based index selects both the
            // graph marker and the MarkerXPosition element, and the integer XIndex is stored as a
            // double.
            int index = spectrumGraph.SelectedMarker - 1;
            m_markerXIndexArray[index].Value = (double)spectrumGraph.Markers[index].XIndex;
  
        }

        /// <summary>
        /// Updates the markers on the graph control whenever the source data changes.
        /// </summary>
        public void SpectrumGraphView_TraceRefreshed()
        {
            // Marker parameters and data handler values are read under DataObject.SyncRoot, so one
            // refresh works from a consistent set of values.
            lock (DataObject.SyncRoot)
            {

                for (int i = 0; i < MARKER_NUM; i++)
                {
                    if (m_markerStateArray[i].Value)
                    {
                        // Only Normal and Delta set a mode; for any other type the marker keeps
                        // its previous mode but still gets a new position and trace. Delta markers
                        // take their reference from the data handler, replacing the default set in
                        // the constructor.
                        if (m_dataHandler.GetMarkerType(i) == MarkerDepInfos.MarkerType.Normal)
                            m_spectralGraph.Markers[i].Mode = MarkerMode.Normal;
                        else if (m_dataHandler.GetMarkerType(i) == MarkerDepInfos.MarkerType.Delta)
                        {
                            m_spectralGraph.Markers[i].RefNumber = m_dataHandler.GetMarkerReference(i);
                            m_spectralGraph.Markers[i].Mode = MarkerMode.Delta;
                        }

                        // Need to check meas Mode.
                        var measMode = m_data.SafeGet<IEnumParameter>("MeasMode");
                        // In LowPassAutoScale mode the drawn X is shifted by the "Frequency
                        // Offset" parameter, so an absolute 1.5e9 with an offset of 1.0e9 is drawn
                        // at 0.5e9. Y is not shifted in either branch.
                        if ((MeasMode)((IDataObject)measMode).Value == MeasMode.LowPassAutoScale)
                        {
                            var freqOffset = m_data.SafeGet<IFrequencyParameter>("Frequency Offset");
                            m_spectralGraph.Markers[i].X = m_dataHandler.GetMarkerAbsXPosition(i) - freqOffset.Value;
                            m_spectralGraph.Markers[i].Y = m_dataHandler.GetMarkerAbsYPosition(i);

                        }
                        else
                        {
                            m_spectralGraph.Markers[i].X = m_dataHandler.GetMarkerAbsXPosition(i);
                            m_spectralGraph.Markers[i].Y = m_dataHandler.GetMarkerAbsYPosition(i);
                        }

                        // MarkerTraceEnum values are one-based trace numbers, so a value of 2 puts
                        // the marker on Traces[1].
                        m_spectralGraph.Markers[i].TraceData = m_spectralGraph.Traces[(int)((IDataObject)m_markerTraceArray[i]).Value - 1];
                    }
                    else
                        m_spectralGraph.Markers[i].Mode = MarkerMode.Off;
                }

                // EndInput is called only when no entry is in progress, so a trace refresh does
                // not end an entry the user is still typing.
                if (!m_semViewContainer.ActiveFunction.InputInProgress())
                    m_semViewContainer.ActiveFunction.EndInput();

                // The readout shows the selected marker's X value and formatted Y only while at
                // least one marker is on; otherwise the readout text is left as it was.
                if (m_dataHandler.IsAnyMarkerOn)
                {
                    int selectedMarkerIndex = m_selectedMarker.Value - 1;

                    m_spectralGraph.MarkerReadOut.FirstLineText.Value = m_markerXArray[selectedMarkerIndex].Value;
                    m_spectralGraph.MarkerReadOut.SecondLineText.FormatedString = m_markerYArray[selectedMarkerIndex].FormattedValue;
                }
            }
            ((GTCDrawEngineAdapter)m_spectralGraph).Invalidate(false);
            //Sync our softpanels to the data objects
            SyncPanelsToDataObjects();
        }

        #endregion

        #region Coupling and Markers Periodic Delegate

        /// <summary>
        /// Called at the end of each trace refresh; it takes the SyncRoot lock again after the
        /// refresh has released it.
        /// </summary>
        private void SyncPanelsToDataObjects()
        {
            lock (DataObject.SyncRoot)
            {
                //Change the selectedobject to one of our marker objects, since the selectedobject
                //might have switched to another datafunction object
                ActiveFunctionControl ctrl = m_semViewContainer.ActiveFunction;
                if (ctrl != null)
                {
                    // If the active function targets any marker's X parameter, it is moved to the
                    // selected marker's X parameter. A target that is not a marker parameter, or
                    // no target at all, is left alone. The loop stops at the first match.
                    foreach (IFrequencyParameter m in m_markerXArray)
                    {
                        if (ctrl.SelectedObject != null && ctrl.SelectedObject.Equals(m))
                        {
                            ctrl.SelectedObject = m_markerXArray[m_selectedMarker.Value - 1];
                            break;
                        }
                    }
                }

                //Update our GraphControl with the latest observed SelectedMarker
                m_spectralGraph.SelectedMarker = m_selectedMarker.Value;
            }
        }

        #endregion

    }
}
