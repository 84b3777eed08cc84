using System;
using System.Windows.Forms;

using Keysight.SA.Data;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.Types;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Vsa;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;

using Agilent.SA.Graph;
using Agilent.SA.Application.Layout.Rules;
using Agilent.SA.Measurements.ModularPhase;
using Agilent.SA.Measurements.MarkerDepInfos;
using Agilent.SA.Measurements.MeasDependent;
using Agilent.SA.Measurements;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements.TxPower
{
    using DataObject = Keysight.SA.Data.DataObject;
    using IDataObject = Keysight.SA.Data.IDataObject;
    using MarkerMode = Agilent.SA.Graph.MarkerMode;
    /// <summary>
    /// Handles the marker control in the UI.
    /// </summary>
    class MarkerUIHandler : IDisposable
    {

        /// <summary>
        /// Number of graph markers handled. Indices 0 to 11 correspond to marker numbers 1 to 12,
        /// which is why the SelectedMarker value is used minus one throughout.
        /// </summary>
        private const int MARKER_NUM = 12;
        /// <summary>
        /// Object that contains the data and operations of the Transmit Power Measurement
        /// </summary>
        private TxPowerMeas m_measurement;
        private IDataDictionary m_data;
        private TxPowerViewContainer m_viewContainer;
        private TxPowerGraph m_graph;
        private MarkerDataHandlerBase m_dataHandler;

        private IDoubleParameterArray m_markerXArray;
        private IDoubleParameterArray m_markerXIndexArray;
        private IAmplitudeParameterArray m_markerYArray;
        private IIntParameter m_selectedMarker;
        private IEnumParameterArray m_markerTypeArray;
        private IEnumParameterArray m_markerTraceArray;
        private IIntParameterArray m_relativeToArray;
        private IBooleanParameterArray m_markerStateArray;
        private IBooleanParameter m_markerCoupling;
        private IListParameterArray m_traceArray;


        public MarkerUIHandler(TxPowerMeas theMeas, TxPowerViewContainer parentMeasView)
        {
            m_measurement = theMeas;
            m_data = m_measurement.DataDictionary;
            m_viewContainer = parentMeasView;

            m_dataHandler = m_measurement.MarkerDataHandler;
            m_graph = m_viewContainer.RfEnvelopeGraph;
            m_graph.IsCustomerMarker = true;
            m_graph.MarkerReadOut.SecondLineText.UseExternalFormat = true;

            // Each marker starts on the first trace with a default reference. Marker number n
            // refers to n+1, and the last marker wraps round. For example, index 0 (marker 1)
            // refers to 2, and index 11 (marker 12) refers to 1.
            for (int i = 0; i < MarkerUIHandler.MARKER_NUM; i++)
            {
                m_graph.Markers[i].TraceData = m_graph.Traces[0];
                if (i != 11)
                {
                    m_graph.Markers[i].RefNumber = i + 2;
                }
                else
                {
                    m_graph.Markers[i].RefNumber = 1;
                }
            }

            // These subscriptions are removed in DisconnectEvents during Dispose. Any handler
            // added here must also be removed there.
            m_graph.SelectMarkerNumChanged += Graph_SelectMarkerNumChanged;
            m_graph.SelectMarkerXChanged += Graph_SelectMarkerXChanged;

            m_markerXArray = m_data.SafeGet<IDoubleParameterArray>("MarkerXValue");
            m_markerXIndexArray = m_data.SafeGet<IDoubleParameterArray>("MarkerXPosition");
            m_markerYArray = m_data.SafeGet<IAmplitudeParameterArray>("MarkerYValue");
            m_selectedMarker = m_data.SafeGet<IIntParameter>("SelectedMarker");
            m_markerTypeArray = m_data.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
            m_markerTraceArray = m_data.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
            m_relativeToArray = m_data.SafeGet<IIntParameterArray>("ReferenceTo");
            m_markerStateArray = m_data.SafeGet<IBooleanParameterArray>("MarkerState");
            m_markerCoupling = m_data.SafeGet<IBooleanParameter>("CoupleMarkers");
            m_markerCoupling = m_data.SafeGet<IBooleanParameter>("CoupleMarkers");
            m_traceArray = m_data.SafeGet<IListParameterArray>("ResultTraceArray");
        }

        /// <summary>
        /// Disposes Panels
        /// </summary>
        private void DisposePanels()
        {            
        }

        private void DisconnectEvents()
        {
            if (m_graph != null)
            {
                m_graph.SelectMarkerNumChanged -= Graph_SelectMarkerNumChanged;
                m_graph.SelectMarkerXChanged -= Graph_SelectMarkerXChanged;
            }
        }
         
        /// <summary>
        /// Handles a Marker Hard Key being pressed
        /// </summary>
        public void MarkerHKeyPressed()
        {
            m_viewContainer.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MarkerPanelInfo),
                new object[] {
                new int [6] { 8045, 8025, 8025, 8025, 8031, 8032 },
                new int [1] { 8055 },
                new int [13] {
                     8054, 8054, 8054, 8054, 8054, 8054, 8054,
                     8054, 8054, 8054, 8054, 8054, 8054
                 },
                new int [13] {
                     8029, 8029, 8029, 8029, 8029, 8029, 8029,
                     8029, 8029, 8029, 8029, 8029, 8029
                 },
                typeof(MarkerTracePanelInfo),
                true,
                8030}));

            // SelectedMarker is 1-based: a value of 1 addresses element 0. Pressing the marker key
            // makes the selected marker's X the active function and turns that marker on.
            m_viewContainer.ActiveFunction.SelectedObject = m_markerXArray[m_selectedMarker.Value - 1];

            if (!m_markerStateArray[m_selectedMarker.Value - 1].Value)
            {
                m_markerStateArray[m_selectedMarker.Value - 1].Value = true;
            }
        }

        /// <summary>
        /// Handles the SelectMarkerNumChanged event and sets the Activefunction accordingly
        /// </summary>
        /// <param name="sender">The sender of this event</param>
        /// <param name="e">Empty event arguments</param>
        private void Graph_SelectMarkerNumChanged(object sender, EventArgs e)
        {
            // The graph's selection is written back to the data. The graph and the active function
            // are brought into line later in SyncPanelsToDataObjects.
            m_selectedMarker.Value = m_graph.SelectedMarker;           
        }

        /// <summary>
        /// Handles the SelectMarkerXChanged and updates the marker x index
        /// </summary>
        /// <param name="sender">The sender of this event</param>
        /// <param name="e">Empty event arguments</param>
        private void Graph_SelectMarkerXChanged(object sender, EventArgs e)
        {

            // Handle the case if the X component of the marker was moved with the mouse
            m_markerXIndexArray[m_selectedMarker.Value - 1].Value = m_graph.Markers[m_selectedMarker.Value - 1].XIndex;
        }

        /// <summary>
        /// Sets the panels current data to the corresponding datavalues.
        /// </summary>
        private void SyncPanelsToDataObjects()
        {
            // The lock keeps data values from changing while the active function and the graph
            // selection are matched to them.
            lock (DataObject.SyncRoot)
            {
                // Update the selected object first, if the marker x value is currently active, then show the selected marker's value instead
                ActiveFunctionControl activeFunction = m_viewContainer.ActiveFunction;
                if (activeFunction != null)
                {
                    foreach (IDataObject iDataObj in m_markerXArray)
                    {
                        // Check for null first because in the Stacked display mode, mouse could set ActiveFunction's SelectedObject to a DataObject, such as Display Mode
                        // and then a subsequent update at EndInput will hit this null pointer exception.
                        if (activeFunction.SelectedObject != null && activeFunction.SelectedObject.Equals(iDataObj))
                        {
                            // If any marker's X is the active function, it is moved to the
                            // selected marker's X, so switching markers keeps X editing on the
                            // current marker.
                            activeFunction.SelectedObject = m_markerXArray[m_selectedMarker.Value - 1];
                            break;
                        }
                    }
                }
            
                // Set selected Marker
                m_graph.SelectedMarker = m_selectedMarker.Value;

                //when the we switch the markers with the number keys, we need to make sure the marker x is the one that's active
                foreach (IDoubleParameter markerX in m_markerXArray)
                {
                    if (m_viewContainer.ActiveFunction.SelectedObject != null && m_viewContainer.ActiveFunction.SelectedObject.Equals(markerX))
                    {
                        m_viewContainer.ActiveFunction.SelectedObject = m_markerXArray[m_selectedMarker.Value - 1];
                        break;
                    }
                }

                // Invalidate(false) repaints the graph without invalidating its child controls.
                m_graph.Invalidate(false);
            }
        }

        /// <summary>
        /// Updates the markers
        /// </summary>
        public void UpdateMarkers()
        {
            for (int i = 0; i < MarkerUIHandler.MARKER_NUM; i++)
            {
                // Markers that are off only get Mode Off. Markers that are on take their type,
                // position and trace from the data handler.
                if (m_markerStateArray[i].Value)
                {
                    if (m_dataHandler.GetMarkerType(i) == MarkerType.Normal)
                    {
                        m_graph.Markers[i].Mode = MarkerMode.Normal;
                    }
                    else if (m_dataHandler.GetMarkerType(i) == MarkerType.Relative)
                    {
                        // A relative marker takes its reference from the data handler, overriding
                        // the default set in the constructor.
                        m_graph.Markers[i].RefNumber = m_dataHandler.GetMarkerReference(i);
                        m_graph.Markers[i].Mode = MarkerMode.Delta;                       
                    }

                    //Update marker position
                    m_graph.Markers[i].X = m_dataHandler.GetMarkerAbsXPosition(i);
                    m_graph.Markers[i].Y = m_dataHandler.GetMarkerAbsYPosition(i);

                    // MarkerTraceEnum is 1-based, so a value of 1 selects Traces[0].
                    m_graph.Markers[i].TraceData = m_graph.Traces[(int)m_markerTraceArray[i].Value - 1];
                }
                else
                {
                    m_graph.Markers[i].Mode = MarkerMode.Off;
                }

            }

            // End input here, so the selected marker would not move if a mouse press is in the middle of an input           
            if (!m_viewContainer.ActiveFunction.InputInProgress())
            {
                m_viewContainer.ActiveFunction.EndInput();
            }

            // Update marker readout for currently selected marker.
            if (m_dataHandler.IsAnyMarkerOn)
            {
                // The readout is updated only while at least one marker is on. Otherwise the
                // previous text stays.
                int selectedMarker = m_selectedMarker.Value - 1;
                
                m_graph.MarkerReadOut.FirstLineText.Value = m_markerXArray[selectedMarker].Value;
                m_graph.MarkerReadOut.SecondLineText.FormatedString = MarkerUtilities.ConstructMarkerYReadoutString(m_markerYArray[selectedMarker],
                    m_markerTypeArray[selectedMarker].Value.Equals(MarkerType.Relative));
            }

            m_graph.Invalidate(false);
            
            // This runs after the markers are positioned, so the selection and the active function
            // match the new state.
            SyncPanelsToDataObjects();
        }

        /// <summary>
        /// Handles clicks of the AllOff button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AllMarkerOff_Click(object sender, EventArgs e)
        {
            // Turn off every marker        
            for (int i = MarkerUIHandler.MARKER_NUM - 1; i >= 0; i--)
            {
                // Every marker type is set to Off. The active function is then cleared so that no
                // marker X stays selected.
                m_markerTypeArray[i].Value = MarkerType.Off;
            }
            m_viewContainer.ActiveFunction.SelectedObject = null;
        }

        private void MarkerTypeButton_Click(object sender, EventArgs e)
        {
            OneOfNSelectionButton button = (OneOfNSelectionButton)sender;

            // Assign the new value
            if (button.ButtonData.Equals(MarkerType.Normal))
            {
                m_markerTypeArray[m_selectedMarker.Value - 1].Value = MarkerType.Normal;
                return;
            }

            if (button.ButtonData.Equals(MarkerType.Relative))
            {
                m_markerTypeArray[m_selectedMarker.Value - 1].Value = MarkerType.Relative;
                return;
            }

            if (button.ButtonData.Equals(MarkerType.Off))
            {
                m_markerTypeArray[m_selectedMarker.Value - 1].Value = MarkerType.Off;
                return;
            }
            // Button data other than Normal, Relative or Off throws.
            throw new Exception("TxpMarkerUIHandler.cs: MarkerTypeNum does not exist.");
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The flag makes a repeated Dispose a no-op, so events are not unsubscribed twice.
            if (!_disposed)
            {
                if ( disposing )
                {
                    DisconnectEvents();
                    DisposePanels();
                }

                _disposed = true;
            }
        }

        private bool _disposed;

        #endregion
    }
}
