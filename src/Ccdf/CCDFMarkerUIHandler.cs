/*
 * Connects the CCDF graph's twelve markers to the measurement's marker parameters. The constructor
 * reads the parameter arrays from the measurement's data dictionary and subscribes to the graph's
 * marker events. Selections and drags on the graph are written back into the selected-marker and
 * marker-position parameters. UpdateMarkers reads the marker data handler and the parameter
 * arrays, sets each graph marker's mode, position and trace, fills the readout, and then calls
 * SyncPanelsToDataObjects. The selected marker is a one-based number throughout, so each array
 * access subtracts one. Dispose unsubscribes the graph events.
 */
using System;

using Agilent.SA.Graph;
using Agilent.SA.Measurements;
using Agilent.SA.Application;

using Agilent.SA.Application.Controls;

using Keysight.SA.Data;
using Agilent.Vsa.Framework.Properties;
using Agilent.SA.Utils;
using Agilent.SA.Instrument.Shared;
using Agilent.Vsa.Framework;
using Agilent.SA.Measurements.MarkerDepInfos;
using Agilent.SA.InstInterfaces;
using MarkerMode = Agilent.SA.Graph.MarkerMode;

namespace Agilent.SA.Measurements.Ccdf
{
    /// <summary>
    /// Holds the graph, the measurement's data dictionary and its marker data handler for the
    /// lifetime of one view container.
    /// </summary>
    public class CcdfMarkerUIHandler : IDisposable
    {
        /// <summary>
        /// The constructor and UpdateMarkers loop over indices 0 to 11 with this count, and each
        /// marker parameter array is read with the same zero-based index.
        /// </summary>
        protected const int MARKER_NUM = 12;

        // measurement
        private CcdfMeasurement m_ccdfMeasurement;
        private IDataDictionary m_data;

        // graph
        protected CcdfViewContainer m_ccdfViewContainer;
        protected CcdfGraph m_ccdfGraph;

        // handler
        private MarkerDataHandlerBase m_dataHandler;

        // API Parameter
        private IDoubleParameterArray m_markerXArray;
        private IDoubleParameterArray m_markerXIndexArray;
        private IDoubleParameterArray m_markerYArray;
        /// <summary>
        /// One-based marker number, so selection 3 reads index 2 of each parameter array.
        /// </summary>
        private IIntParameter m_selectedMarker;
        private IEnumParameterArray m_markerTypeArray;
        private IEnumParameterArray m_markerTraceArray;
        private IIntParameterArray m_relativeToArray;
        private IBooleanParameterArray m_markerStateArray;
        private IBooleanParameter m_markerCoupling;

        //SyncPanels
        private SAListParameterArray<double> m_traceArray;

        /// <summary>
        /// Set by Dispose(bool) so that a second Dispose call does nothing.
        /// </summary>
        private bool disposed = false;

        #region Initialization

        public CcdfMarkerUIHandler(IMeasurement theMeas, CcdfViewContainer parentMeasView)
        {
            // The cast throws if the measurement passed in is not a CcdfMeasurement.
            m_ccdfMeasurement = (CcdfMeasurement)theMeas;
            m_data = m_ccdfMeasurement.DataDictionary;
            m_ccdfViewContainer = parentMeasView;

            m_dataHandler = m_ccdfMeasurement.MarkerDataHandler;

            // Runs before anything else here touches m_ccdfGraph, because ConnectGraph is what
            // assigns it.
            ConnectGraph();

            m_ccdfGraph.IsCustomerMarker = true;
            m_ccdfGraph.MarkerReadOut.FirstLineText.Unit = "dB";
            m_ccdfGraph.MarkerReadOut.FirstLineText.FormatType = "F2";
            m_ccdfGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;

            // Every marker starts on the first trace and refers to the next marker: index 0
            // (marker 1) refers to 2, index 10 (marker 11) refers to 12, and index 11 (marker 12)
            // wraps around to 1.
            for (int i = 0; i < MARKER_NUM; i++ )
            {
                m_ccdfGraph.Markers[i].TraceData = m_ccdfGraph.Traces[0];
                if (i != 11)
                {
                    m_ccdfGraph.Markers[i].RefNumber = i + 2;
                }
                else
                {
                    m_ccdfGraph.Markers[i].RefNumber = 1;
                }
            }       

            m_markerXArray = m_data.SafeGet<IDoubleParameterArray>("MarkerXValue");
            m_markerXIndexArray = m_data.SafeGet<IDoubleParameterArray>("MarkerXPosition");
            m_markerYArray = m_data.SafeGet<IDoubleParameterArray>("MarkerYValue");
            m_selectedMarker = m_data.SafeGet<IIntParameter>("SelectedMarker");
            m_markerTypeArray = m_data.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
            m_markerTraceArray = m_data.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
            m_relativeToArray = m_data.SafeGet<IIntParameterArray>("ReferenceTo");
            m_markerStateArray = m_data.SafeGet<IBooleanParameterArray>("MarkerState");
            m_markerCoupling = m_data.SafeGet<IBooleanParameter>("CoupleMarkers");


            m_markerCoupling = m_data.SafeGet<IBooleanParameter>("CoupleMarkers");


            //SyncPanels
            m_traceArray = m_data.SafeGet<SAListParameterArray<double>>("ResultTraceArray");

            // Subscribed last, because both graph handlers read m_selectedMarker and
            // m_markerXIndexArray, which are only fetched above.
            ConnectEvents();
        }

        /// <summary>
        /// Virtual, so a derived handler can bind to another graph, but any override must still set
        /// m_ccdfGraph before the constructor continues.
        /// </summary>
        protected virtual void ConnectGraph()
        {
           
            m_ccdfGraph = m_ccdfViewContainer.CcdfGraphResultControl.CcdfGraph;
        }

        #endregion //Initialization

        #region Event Connections

        private void ConnectEvents()
        {
            m_ccdfGraph.SelectMarkerNumChanged += new EventHandler(CcdfGraph_SelectMarkerNumChanged);
            m_ccdfGraph.SelectMarkerXChanged += new EventHandler(CcdfGraph_SelectMarkerXChanged);
        }

        private void DisconnectEvents()
        {
            m_ccdfGraph.SelectMarkerNumChanged -= new EventHandler(CcdfGraph_SelectMarkerNumChanged);
            m_ccdfGraph.SelectMarkerXChanged -= new EventHandler(CcdfGraph_SelectMarkerXChanged);
        }
        #endregion //Event Connections

        #region Dispose

        internal void DisposePanels()
        {
        }

        #endregion //Dispose

        public void MarkerHKeyPressed()
        {
            SoftPanelActivationInfo panelInfo = new SoftPanelActivationInfo
                (
                     typeof(MarkerPanelInfo),
                     new object[]
                     {
                         new int[] { 7534, 7513, 7513, 7513, 7532, 7518 }, // Function Keys
                         new int[] { 7531 },            // Settings
                         new int[] { 7533, 7533, 7533, 7533, 7533, 7533, 7533, 7533, 7533, 7533, 7533, 7533, 7533 }, // Function values
                         new int[] { 7516, 7516, 7516, 7516, 7516, 7516, 7516, 7516, 7516, 7516, 7516, 7516, 7516 }, // "Relative to" settings                     
                         typeof(MarkerTracePanelInfo),
                         true, // Is Combo
                         7517
                     }
                );

            // Switches the soft panel to the marker panel described above, then points the active
            // function at the selected marker's X parameter so that entered values edit that
            // marker.
            m_ccdfViewContainer.PanelBase.SetContext(panelInfo);

            m_ccdfViewContainer.ActiveFunction.SelectedObject = m_markerXArray[m_selectedMarker.Value - 1];

            // Turns the selected marker on if it is off, so opening the marker panel leaves a
            // visible marker to edit.
            if (!m_markerStateArray[m_selectedMarker.Value - 1].Value)
            {
                m_markerStateArray[m_selectedMarker.Value - 1].Value = true;
            }
        }

        #region Graph Event Handling

        private void CcdfGraph_SelectMarkerNumChanged(object sender, EventArgs e)
        {
            // The graph's selection number is copied as is, so the graph and the parameter share
            // the same one-based numbering that SyncPanelsToDataObjects writes back.
            m_selectedMarker.Value = m_ccdfGraph.SelectedMarker;
        }

        private void CcdfGraph_SelectMarkerXChanged(object sender, EventArgs e)
        {
            // A drag on the graph stores the selected marker's point index in the MarkerXPosition
            // parameter, not its X value.
            m_markerXIndexArray[m_selectedMarker.Value - 1].Value = m_ccdfGraph.Markers[m_selectedMarker.Value - 1].XIndex;
        }

        #endregion //graph event handling

        #region Panel Sync Methods

        /// <summary>
        /// Runs under DataObject.SyncRoot so that the selection and the active function are read
        /// and written as one step. The active function is redirected only when it currently points
        /// at one of the marker X parameters, so it follows a change of marker but leaves any other
        /// active function untouched.
        /// </summary>
        private void SyncPanelsToDataObjects()
        {
            lock (DataObject.SyncRoot)
            {
                m_ccdfGraph.SelectedMarker = m_selectedMarker.Value;

                if (m_ccdfViewContainer.ActiveFunction != null)
                {
                    foreach (IParameter markerX in m_markerXArray)
                    {
                        if (m_ccdfViewContainer.ActiveFunction.SelectedObject != null && m_ccdfViewContainer.ActiveFunction.SelectedObject.Equals(markerX))
                        {
                            m_ccdfViewContainer.ActiveFunction.SelectedObject = m_markerXArray[m_selectedMarker.Value - 1];
                            break;
                        }
                    }
                }

                m_ccdfGraph.Invalidate(false);
            }
        }

        #endregion // panel

        /// <summary>
        /// Called after marker data changes; rebuilds every graph marker from the handler, then
        /// updates the readout and the panels.
        /// </summary>
        public void UpdateMarkers()
        {
            //Need to provide the majority of the marker logic here because compared to the spectrum
            // markers are broken up with lots of weird exceptions.
            //      normal, delta, support
            for (int i = 0; i < MARKER_NUM; i++)
            {
                if (m_markerStateArray[i].Value)
                {
                    // Delta and Reference set their own mode; any other type is shown as a
                    // normal marker.
                    if (m_dataHandler.GetMarkerType(i) == Agilent.SA.Measurements.MarkerDepInfos.MarkerType.Delta)
                    {
                        m_ccdfGraph.Markers[i].Mode = MarkerMode.Delta;
                    }
                    else if (m_dataHandler.GetMarkerType(i) == Agilent.SA.Measurements.MarkerDepInfos.MarkerType.Reference)
                    {
                        // A reference marker takes its reference number from the handler, which
                        // replaces the ring set up in the constructor.
                        m_ccdfGraph.Markers[i].RefNumber = m_dataHandler.GetMarkerReference(i);
                        m_ccdfGraph.Markers[i].Mode = MarkerMode.Ref;
                    }
                    else
                    {
                        m_ccdfGraph.Markers[i].Mode = MarkerMode.Normal;
                    }

                    m_ccdfGraph.Markers[i].X = m_dataHandler.GetMarkerAbsXPosition(i);

                    m_ccdfGraph.Markers[i].Y = m_dataHandler.GetMarkerAbsYPosition(i);

                    // The trace enum value is one-based, so a value of 1 selects Traces[0].
                    m_ccdfGraph.Markers[i].TraceData = m_ccdfGraph.Traces[(int)m_markerTraceArray[i].Value - 1];
                }
                else
                {
                    m_ccdfGraph.Markers[i].Mode = MarkerMode.Off;
                }
            }

            if (!m_ccdfViewContainer.ActiveFunction.InputInProgress())
            {
                m_ccdfViewContainer.ActiveFunction.EndInput();
            }

            // The readout shows the selected marker's X in dB with two decimals, as configured in
            // the constructor, and its Y as the parameter's formatted text with a percent sign.
            if (m_dataHandler.IsAnyMarkerOn)
            {
                // Update the first line with current marker's x value.
                int markerIndex = m_selectedMarker.Value - 1;
                m_ccdfGraph.MarkerReadOut.FirstLineText.Value = this.m_markerXArray[markerIndex].Value;

                // Update the second line with current marker's y value.
                m_ccdfGraph.MarkerReadOut.SecondLineText.FormatedString = this.m_markerYArray[markerIndex].FormattedValue + "%";
            }

            m_ccdfGraph.Invalidate(false);


            // Runs after the markers are drawn, so the graph selection and the active function
            // follow the values just applied.
            this.SyncPanelsToDataObjects();

        }

        #region IDisposable Members

        /// <summary>
        /// Cleans up managed and unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            //Dispose of unmanaged resources.
            Dispose(true);
            //Tell CLR that this object doesn't need to be finalized.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Cleans up unmanaged resources and optionally managed.
        /// </summary>
        /// <param name="disposing">Only dispose managed resources if this is true.</param>
        private void Dispose(bool disposing)
        {
            // Only the first call does any work. Events are disconnected only on an explicit
            // Dispose.
            if (!disposed)
            {
                if (disposing)
                {
                    DisconnectEvents();
                    DisposePanels();
                }

                disposed = true;
            }
        }

        #endregion //IDisposable
    }
}
