using System;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Vsa;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.TdPvT;
using MarkerMode = Agilent.SA.Graph.MarkerMode;

namespace Agilent.SA.Measurements.TdPvT
{
    /// <summary>
    /// Keeps the TD-SCDMA RF envelope graph markers and readout in step with the marker parameters
    /// in the data dictionary.
    /// </summary>
    class MarkerUIHandler
    {
        TdscdmaPvTMeasurement m_measurement;
        IDataDictionary m_data;
        TdscdmaPvTViewContainer m_viewContainer;

        PvTRFEnvelopeGraphTDSCDMA m_graph;
        Measurements.MarkerDataHandlerBase m_dataHandler;

        // Marker Data Arrays
        Keysight.SA.Data.IDoubleParameterArray m_markerXArray;
        /// <summary>
        /// Holds the marker X sample index, stored as a double. It is written from the graph when
        /// the user drags a marker.
        /// </summary>
        Keysight.SA.Data.IDoubleParameterArray m_markerXIndexArray;
        Keysight.SA.Data.IAmplitudeParameterArray m_markerYArray;
        Keysight.SA.Data.IIntParameter m_selectedMarker;
        Keysight.SA.Data.IEnumParameterArray m_markerTypeArray;
        Keysight.SA.Data.IEnumParameterArray m_markerTraceArray;
        Keysight.SA.Data.IBooleanParameterArray m_markerStateArray;

        // Constant
        readonly int MARKER_NUM = PvTMarkerDataHandler.MARKER_NUM;

        public MarkerUIHandler(TdscdmaPvTMeasurement theMeas, TdscdmaPvTViewContainer parentMeasView)
        {
            // Measurement, data dictionary, view container member copy
            m_measurement = theMeas;
            m_data = m_measurement.DataDictionary;
            m_viewContainer = parentMeasView;

            // Get measurement's marker data handler member
            m_dataHandler = m_measurement.MarkerDataHandler;

            // Get pvt graph member
            m_graph = m_viewContainer.RfEnvelopeView.RfEnvelopeGraph;

            // Set customer's marker
            m_graph.IsCustomerMarker = true;

            // Set Y indentifier for bottom line of readout
            m_graph.MarkerReadOut.SecondLineText.UseExternalFormat = true;

            // Handle infomation of 12 markers            
            for (int i = 0; i < MARKER_NUM; i++)
            {
                // Set marker to trace1 by default
                m_graph.Markers[i].TraceData = m_graph.Traces[0];

                // Ref number adjustment by PVT special policy
                if (i != MARKER_NUM - 1)
                    m_graph.Markers[i].RefNumber = i + 2;
                else
                    m_graph.Markers[i].RefNumber = 1;
            }

            // Active marker changes event handler
            m_graph.SelectMarkerNumChanged += new EventHandler(GraphSelectMarkerNumChanged);

            // X position change event handler
            m_graph.SelectMarkerXChanged += new EventHandler(GraphSelectMarkerXChanged);

            // create Data Object
            m_markerXArray = m_data.SafeGet<Keysight.SA.Data.IDoubleParameterArray>("MarkerXValue");
            m_markerXIndexArray = m_data.SafeGet<Keysight.SA.Data.IDoubleParameterArray>("MarkerXPosition");
            m_markerYArray = m_data.SafeGet<Keysight.SA.Data.IAmplitudeParameterArray>("MarkerYValue");
            m_selectedMarker = m_data.SafeGet<Keysight.SA.Data.IIntParameter>("SelectedMarker");
            m_markerTypeArray = m_data.SafeGet<Keysight.SA.Data.IEnumParameterArray>("MarkerTypeEnum");
            m_markerTraceArray = m_data.SafeGet<Keysight.SA.Data.IEnumParameterArray>("MarkerTraceEnum");
            m_markerStateArray = m_data.SafeGet<Keysight.SA.Data.IBooleanParameterArray>("MarkerState");
        }

        internal void DisconnectEvents()
        {
            m_graph.SelectMarkerNumChanged -= new EventHandler(GraphSelectMarkerNumChanged);
            m_graph.SelectMarkerXChanged -= new EventHandler(GraphSelectMarkerXChanged);
        }

        // Active marker has changed because user clicked a new mark on the graph
        private void GraphSelectMarkerNumChanged(object sender, System.EventArgs e)
        {
            m_selectedMarker.Value = m_graph.SelectedMarker;
        }

        private void GraphSelectMarkerXChanged(object sender, System.EventArgs e)
        {
            // The selected marker number is 1-based, so 1 is subtracted to index both the
            // parameter array and the graph markers.
            m_markerXIndexArray[m_selectedMarker.Value - 1].Value = (double)m_graph.Markers[m_selectedMarker.Value - 1].XIndex;            
        }

        // Synchronize UI's parameters (make them equal to DataObject's value)
        private void SyncPanelsToDataObjects()
        {            
            // The lock is taken on the data object sync root, so parameter values cannot change
            // while the graph and active function are being aligned.
            lock (Keysight.SA.Data.DataObject.SyncRoot)
            {
                // Selected Marker
                m_graph.SelectedMarker = m_selectedMarker.Value;
                // Dynamic panel
                foreach (Keysight.SA.Data.IDoubleParameter param in m_markerXArray)
                {
                    // If the active function is editing the X value of any marker, it is moved to
                    // the X value of the selected marker. The loop stops at the first match.
                    if ((m_viewContainer.ActiveFunction.SelectedObject != null) &&
                        (m_viewContainer.ActiveFunction.SelectedObject.Equals(param)))
                    {
                        //Set selected param to the one that's tied to selected marker
                        m_viewContainer.ActiveFunction.SelectedObject = m_markerXArray[m_selectedMarker.Value - 1];
                        break;
                    }
                }

                m_graph.Invalidate(false);   // Force UI redraw
            }
        }

        // General API for Update Marker UIs
        public void UpdateMarkers()
        {
            // Update Markers 
            for (int i = 0; i < MARKER_NUM; i++)
            {
                // Make Position
                if (m_markerStateArray[i].Value == true)
                {
                    // Make marker type
                    if (m_dataHandler.GetMarkerType(i) == MarkerDepInfos.MarkerType.Delta)
                    {
                        m_graph.Markers[i].Mode = MarkerMode.Delta;
                    }
                    else if (m_dataHandler.GetMarkerType(i) == MarkerDepInfos.MarkerType.ReferencedToMarker)
                    {
                        m_graph.Markers[i].RefNumber = m_dataHandler.GetMarkerReference(i);
                        m_graph.Markers[i].Mode = MarkerMode.Reference;
                    }
                    else
                    {
                        m_graph.Markers[i].Mode = MarkerMode.Normal;
                    }
                    
                    // Make position
                    m_graph.Markers[i].X = m_dataHandler.GetMarkerAbsXPosition(i);
                    // Setting X and Y on the graph only moves the marker. Mode is left unchanged
                    // here.
                    m_graph.Markers[i].Y = m_dataHandler.GetMarkerAbsYPosition(i);

                    // Make trace
                    m_graph.Markers[i].TraceData = m_graph.Traces[(int)m_markerTraceArray[i].Value - 1];
                }
                else
                {
                    m_graph.Markers[i].Mode = MarkerMode.Off;
                }
            }

            // Check whether readout panel has update control right or not
            if (!m_viewContainer.ActiveFunction.InputInProgress())
            {
                // Reset update control right
                m_viewContainer.ActiveFunction.EndInput();
            }

            // Make readout panel
            if (m_dataHandler.IsAnyMarkerOn)
            {
                // The selected marker is 1-based. The readout shows the selected marker even when
                // that marker is off, as long as some marker is on.
                var lastActiveMarkerIndex = m_selectedMarker.Value - 1;
                // Make readout panel's values
                var curPosition = m_markerXArray[lastActiveMarkerIndex].Value ;
                m_graph.MarkerReadOut.FirstLineText.Value = curPosition;
                                
                m_graph.MarkerReadOut.SecondLineText.FormatedString =
                    MarkerUtilities.ConstructMarkerYReadoutString(m_markerYArray[lastActiveMarkerIndex],
                    m_markerTypeArray[lastActiveMarkerIndex].Value.Equals(MarkerDepInfos.MarkerType.ReferencedToMarker));
            }

            // Update target graph
            m_graph.Invalidate(false);

            // Synchronize UI's parameters (make them equal to DataObject's value)
            SyncPanelsToDataObjects();
        }
    }
}
