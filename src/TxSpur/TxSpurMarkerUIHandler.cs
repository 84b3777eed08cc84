/*
 * Connects the spectrum graph of the TxSpur view to the twelve marker parameters in the data
 * dictionary. The constructor ties every graph marker to the first trace, hooks the graph's
 * marker-selection and marker-move events and the view's trace-refresh event, and looks up the
 * marker arrays. DisconnectEvents removes the same three handlers. Edits made on the graph reach
 * the data through the marker data handler. Each trace refresh flows back the other way, copying
 * marker mode, position and trace into the graph and updating the readout. The selected-marker
 * parameter is 1-based, so every array lookup subtracts one.
 */
using Agilent.SA.App.DrawEngineWrapper;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Spectrum;
using Keysight.SA.Data;
using System;
using System.Collections;
namespace Agilent.SA.Measurements.TxSpur
{
    ///<summary>
    ///</summary>
    public class TxSpurMarkerUIHandler
    {
        /// <summary>
        /// Number of markers handled; the loops index graph markers and parameter arrays from 0 to
        /// MARKER_NUM - 1, so both must hold at least this many entries.
        /// </summary>
        public static readonly int MARKER_NUM = 12;

        IDataDictionary m_data = null;
        TxSpurViewContainer m_viewContainer = null;
        SpectralGraph m_spectralGraph = null;

        IFrequencyParameterArray m_markerXArray = null;
        IDoubleParameterArray m_markerXIndexArray = null;
        IDoubleParameterArray m_markerYArray = null;
        IIntParameter m_selectedMarker = null;
        IEnumParameterArray m_markerTypeArray = null;
        IEnumParameterArray m_markerTraceArray = null;
        IIntParameterArray m_relativeToArray = null;
        IBooleanParameterArray m_markerStateArray = null;
        IBooleanParameter m_markerCoupling = null;
        IListParameterArray m_traceArray = null;
        TxSpurMarkerDataHandler m_dataHandler = null;
        MeasFormat _measFormat;
        ///<summary>
        ///</summary>
        public TxSpurMarkerUIHandler(IDataDictionary dataContainer, TxSpurViewContainer parentMeasView, MarkerDataHandlerBase helper, MeasFormat format)
        {
            _measFormat = format;
            m_data = dataContainer;
            m_viewContainer = parentMeasView;
            m_spectralGraph = m_viewContainer.SpectrumResultControl.SpectralGraph;
            // The helper must be a TxSpurMarkerDataHandler, otherwise this cast throws
            // InvalidCastException before any event is hooked.
            m_dataHandler = (TxSpurMarkerDataHandler)helper;
            for (int i = 0; i < MARKER_NUM; i++)
            {
                m_spectralGraph.Markers[i].TraceData = m_spectralGraph.Traces[0] as Agilent.SA.Graph.TraceData;
                // The default references form a ring: index i refers to marker number i + 2, so
                // marker 1 refers to 2 and marker 11 to 12, while the last marker (index 11) wraps
                // to marker 1.
                if (i != MARKER_NUM - 1)
                {
                    m_spectralGraph.Markers[i].RefNumber = i + 2;
                }
                else m_spectralGraph.Markers[i].RefNumber = 1;
            }
            m_spectralGraph.IsCustomerMarker = true;
            // These subscriptions keep this object reachable from the graph and the view until
            // DisconnectEvents removes them.
            m_spectralGraph.SelectMarkerNumChanged += SpectralGraph_SelectMarkerNumChanged;
            m_spectralGraph.SelectMarkerXChanged += SpectralGraph_SelectMarkerXChanged;
            m_viewContainer.TraceRefreshed += SpectrumGraphView_TraceRefreshed;
            m_markerXArray = m_data.SafeGet<IFrequencyParameterArray>("MarkerXValue");
            m_markerXIndexArray = m_data.SafeGet<IDoubleParameterArray>("MarkerXPosition");
            m_markerYArray = m_data.SafeGet<IDoubleParameterArray>("MarkerYValue");
            m_selectedMarker = m_data.SafeGet<IIntParameter>("SelectedMarker");
            m_markerTypeArray = m_data.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
            m_markerTraceArray = m_data.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
            m_relativeToArray = m_data.SafeGet<IIntParameterArray>("ReferenceTo");
            m_markerStateArray = m_data.SafeGet<IBooleanParameterArray>("MarkerState");
            m_markerCoupling = m_data.SafeGet<IBooleanParameter>("CoupleMarkers");
            m_traceArray = m_data.SafeGet<IListParameterArray>("ResultTraceArray");
        }

         /// <summary>
         /// Removes exactly the three handlers added in the constructor; a second call does
         /// nothing, since removing a handler that is not attached is a no-op.
         /// </summary>
         internal void DisconnectEvents()
        {
            m_spectralGraph.SelectMarkerNumChanged -= SpectralGraph_SelectMarkerNumChanged;
            m_spectralGraph.SelectMarkerXChanged -= SpectralGraph_SelectMarkerXChanged;
            m_viewContainer.TraceRefreshed -= SpectrumGraphView_TraceRefreshed;
        }

        
        /// <summary>
        /// Opens the marker panel with help-context ID arrays and SelectTracePanelInfo as its trace
        /// subpanel; the GSM and non-GSM branches differ only in the ID numbers they pass. It then
        /// makes sure a marker is on and points the active function at the selected marker's X
        /// value.
        /// </summary>
        public void MarkerHKeyPressed()
        {
            if (_measFormat == MeasFormat.gsm)
            {
                m_viewContainer.PanelBase.SetContext(new SoftPanelActivationInfo(
                typeof(MarkerPanelInfo),
                new object[] {
                new int[] { 15533, 15519, 15519, 15519, 15526, 15527 },
                new int[] { 15523 },
                new int[] { 15530, 15530, 15530, 15530, 15530, 15530, 15530, 15530, 15530, 15530, 15530, 15530, 15530 },
                new int[] { 15524, 15524, 15524, 15524, 15524, 15524, 15524, 15524, 15524, 15524, 15524, 15524, 15524 },
                typeof(SelectTracePanelInfo),
                true,
                15525}
                ));
            }
            else
            {
                m_viewContainer.PanelBase.SetContext(new SoftPanelActivationInfo(
                typeof(MarkerPanelInfo),
                new object[] {
                    new int[] { 12029, 12019, 12019, 12019, 12026, 12027 },
                    new int[] { 12023 },
                    new int[] { 12031, 12031, 12031, 12031, 12031, 12031, 12031, 12031, 12031, 12031, 12031, 12031, 12031 },
                    new int[] { 12024, 12024, 12024, 12024, 12024, 12024, 12024, 12024, 12024, 12024, 12024, 12024, 12024 },
                    typeof(SelectTracePanelInfo),
                    true,
                    12025 }
                    ));            
            }

            // If every marker is off, only the selected marker is switched on, so the active
            // function set below edits a marker that is on; markers already on are left alone.
            if (!m_dataHandler.IsAnyMarkerOn)
            {
                m_markerStateArray[m_selectedMarker.Value - 1].Value = true;
            }
            m_viewContainer.ActiveFunction.SelectedObject = m_markerXArray[m_selectedMarker.Value - 1] as IParameter;
        }

        /// <summary>
        /// Passes the 1-based marker number unchanged; unlike the array lookups in this class,
        /// nothing is subtracted.
        /// </summary>
        public void PeakSearchHKeyPressed()
        {
            m_dataHandler.MaxSearch(m_selectedMarker.Value);
        }
       
        private void SpectralGraph_SelectMarkerNumChanged(Object sender, EventArgs e)
        {
            // Copies the graph's selection into the shared parameter, which the next trace refresh
            // reads back through SyncPanelsToDataObjects.
            m_selectedMarker.Value = m_spectralGraph.SelectedMarker;
        }
        private void SpectralGraph_SelectMarkerXChanged(Object sender, EventArgs e)
        {
            Agilent.SA.Graph.DisplayBase display = (Agilent.SA.Graph.DisplayBase)sender;
            // The graph numbers markers from 1 and the data handler indexes from 0, so moving
            // marker 3 sets the X of index 2.
            int selMarker = display.SelectedMarker - 1;
            m_dataHandler.SetMarkerAbsXPosition(selMarker, display.SelectedMarkerData.X);
        }

        // This method syncs the graph markers with the marker data
        private void SpectrumGraphView_TraceRefreshed(Object sender, EventArgs e)
        {
        // All marker parameters are read under DataObject.SyncRoot, so one refresh sees a
        // consistent set of values.
        lock (DataObject.SyncRoot)
        {
                for (int i = 0; i < MARKER_NUM; i++)
                {
                    if (m_markerStateArray[i].Value) // plot trace
                    {
                        if (m_dataHandler.GetMarkerType(i) == MarkerDepInfos.MarkerType.Normal)
                        {
                            m_spectralGraph.Markers[i].Mode = Agilent.SA.Graph.MarkerMode.Normal;
                        }
                        else if (m_dataHandler.GetMarkerType(i) == MarkerDepInfos.MarkerType.Reference)
                        {
                            // A reference marker takes its reference number from the data handler,
                            // which replaces the default ring set in the constructor.
                            m_spectralGraph.Markers[i].RefNumber = m_dataHandler.GetMarkerReference(i);
                            m_spectralGraph.Markers[i].Mode = Agilent.SA.Graph.MarkerMode.Reference;
                        }
                        m_spectralGraph.Markers[i].X = m_dataHandler.GetMarkerAbsXPosition(i);
                        m_spectralGraph.Markers[i].Y = m_dataHandler.GetMarkerAbsYPosition(i);
                        // The marker's trace enum value is cast to an int and used as an index
                        // into the graph's traces, so an enum value of 1 selects Traces[1].
                        m_spectralGraph.Markers[i].TraceData = m_spectralGraph.Traces[(int)m_markerTraceArray[i].Value] as Agilent.SA.Graph.TraceData;
                    }
                    else
                    {
                        m_spectralGraph.Markers[i].Mode = Agilent.SA.Graph.MarkerMode.Off;
                    }
                }

                // EndInput is skipped while the user is typing, so a refresh does not replace a
                // half-entered value.
                if(!m_viewContainer.ActiveFunction.InputInProgress())
                {
                    m_viewContainer.ActiveFunction.EndInput(); //This updates the panel readout to match the actual object value.
                }

                // The readout is rewritten only when some marker is on; otherwise the previous
                // readout text stays as it is.
                if (m_dataHandler.IsAnyMarkerOn) 
                { 
                    int selMarker = m_selectedMarker.Value - 1;
                    m_spectralGraph.MarkerReadOut.FirstLineText.Value = m_markerXArray[selMarker].Value;
                    // For a reference marker the second line uses the parameter's own formatted
                    // text plus a dB suffix (a FormattedValue of -3.20 shows as -3.20dB); other
                    // types pass the raw value to the readout's own formatting.
                    if (m_dataHandler.GetMarkerType(selMarker) == MarkerDepInfos.MarkerType.Reference)
                    {
                        m_spectralGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
                        m_spectralGraph.MarkerReadOut.SecondLineText.FormatedString = m_markerYArray[selMarker].FormattedValue + "dB";
                    }
                    else
                    {
                        m_spectralGraph.MarkerReadOut.SecondLineText.UseExternalFormat = false;
                        m_spectralGraph.MarkerReadOut.SecondLineText.Value = m_markerYArray[selMarker].Value;
                    }
                    
                    m_viewContainer.TextResultControl.DrawMarkerResults();
                }
            }
            // The repaint and panel sync run after the lock is released; SyncPanelsToDataObjects
            // takes the same lock again on its own.
            m_spectralGraph.Invalidate(false);
            SyncPanelsToDataObjects();
        }
        // Focus the graph selection and Marker panel selection to the current Marker
        private void SyncPanelsToDataObjects()
        {
        lock (DataObject.SyncRoot)
        {
            // The active function is moved only when it already shows some marker's X value. For
            // example, if it edits marker 2's X and marker 5 is selected, it switches to marker
            // 5's X, while an unrelated parameter stays selected.
            Agilent.SA.AppCommon.ActiveFunctionControl activeFunction = m_viewContainer.ActiveFunction;
            if (activeFunction != null)
            {
                foreach (IParameter param in (m_markerXArray as IEnumerable))
                {
                    if (activeFunction.SelectedObject != null && (activeFunction.SelectedObject.Equals(param)))
                    {
                        activeFunction.SelectedObject = m_markerXArray[m_selectedMarker.Value - 1] as IParameter;
                        break;
                    }
                }
            }
            // The graph's selected marker is set from the parameter even when the active function
            // was left unchanged.
            m_spectralGraph.SelectedMarker = m_selectedMarker.Value;
        }
        }
        
        private void MarkerTypeButton_Click(Object sender, EventArgs e)
        {
            Agilent.SA.AppCommon.OneOfNSelectionButton button = (Agilent.SA.AppCommon.OneOfNSelectionButton)sender;
            if ((MarkerTypes)button.ButtonData == MarkerTypes.normal)
            {
                (m_markerTypeArray[m_selectedMarker.Value - 1] as IDataObject).Value = MarkerDepInfos.MarkerType.Normal;
            }
            else if ((MarkerTypes)button.ButtonData == MarkerTypes.reference)
            {
                (m_markerTypeArray[m_selectedMarker.Value - 1] as IDataObject).Value = MarkerDepInfos.MarkerType.Reference;
            }
            else if ((MarkerTypes)button.ButtonData == MarkerTypes.noise)
            {
                (m_markerTypeArray[m_selectedMarker.Value - 1] as IDataObject).Value = MarkerDepInfos.MarkerType.Noise;
            }
            else throw new Exception("TxSpur MarkerHandler.cs: MarkerTypeNum does not exist.");
        }
    }
}
