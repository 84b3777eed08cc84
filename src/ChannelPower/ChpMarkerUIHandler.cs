/*
 * Keeps the twelve markers of a channel power spectrum graph in step with the measurement's marker
 * data objects, in both directions. The constructor points each graph marker at the first trace
 * with a default reference number. It then caches the marker parameter arrays from the
 * measurement's data dictionary and subscribes to the graph's marker number and X events. Edits
 * made on the graph flow into the data objects through those handlers. On each trace refresh the
 * data object state is pushed back into the graph markers and readout, then the selection is
 * synced and the graph repainted.
 */
using System;
using System.Windows.Forms;
using Agilent.SA.Graph;
using Agilent.SA.Graph.ChannelPower;
using Agilent.SA.PowerMetersReadBack;
using Agilent.SA.Measurements.ChannelPower;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Spectrum;
using Agilent.SA.Measurements;
using Keysight.SA.Data;
using Keysight.SA.Data.Runtime;
using Agilent.SA.Instrument.Shared;

using Agilent.Configuration;
using DataObject = Keysight.SA.Data.DataObject;
using MarkerMode = Agilent.SA.Graph.MarkerMode;

namespace Agilent.SA.Measurements.ChannelPower
{
    public class ChpMarkerUIHandler
    {
        #region Type and Const Declaratoins

        #endregion


        #region Private Data

        private SoftPanelContainer m_SoftPanelContainer;
        private ChpMeasurementBase m_parentMeas;
        private ChpViewContainer m_parentViewContainer;
        private ChpGraph m_theGraph;
        private IDataDictionary m_data;
        
        /// <summary>
        /// Taken from the measurement's MarkerHandler; it supplies the marker type, reference, X
        /// index and absolute Y that the trace refresh copies onto the graph.
        /// </summary>
        private ChpMarkerDataHandler m_dataHandler;
        
        /// <summary>
        /// These arrays are indexed by zero-based marker position, while m_selectedMarker holds a
        /// one-based number, so every lookup by selection subtracts one.
        /// </summary>
        private IBooleanParameterArray m_markerStateArray;
        private IIntParameterArray m_relativeToArray;
        private IIntParameter m_selectedMarker;
        private IFrequencyParameterArray m_markerXArray;
        private IDoubleParameterArray m_markerXIndexArray;
        private IAmplitudeParameterArray m_markerYArray;
        private IEnumParameterArray m_markerTypeArray;
        private IEnumParameterArray m_markerTraceArray;
        private IBooleanParameter m_markerCoupling;

        #endregion
        
        #region Ctor/Dtors

        public ChpMarkerUIHandler(ChpViewContainer theViewContainer, SoftPanelContainer softPanelContainer, Agilent.SA.Application.IMeasurement theMeas, ChpGraphControl theGraph)
        {
            m_parentViewContainer = theViewContainer;
            m_SoftPanelContainer = softPanelContainer;
            this.m_parentMeas = (ChpMeasurementBase)theMeas;
            this.m_theGraph = theGraph.ChpSpectrumGraph;
            this.m_dataHandler = m_parentMeas.MarkerHandler;
            
            this.m_theGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
            m_theGraph.MarkerResults.SelectMarkerText.BFMode = BandFunctionType.None;
            // Each marker gets the next marker as its default delta reference, wrapping at the
            // end: index 0 (marker 1) gets 2, index 10 gets 12, and index 11 (marker 12) gets 1.
            for (int mIndex = 0; mIndex < 12; mIndex++)
            {
                this.m_theGraph.Markers[ mIndex].TraceData = this.m_theGraph.Traces[0];
                if (mIndex != 11)
                {
                    this.m_theGraph.Markers[mIndex].RefNumber = mIndex + 2;
                }
                else
                {
                    this.m_theGraph.Markers[mIndex].RefNumber = 1;
                }
            }
            IDataContainer temp = theMeas as IDataContainer;
            this.m_data = temp.DataDictionary;
            m_theGraph.IsCustomerMarker = true;
            m_theGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;

            // The data objects must be cached before the event handlers are attached, because both
            // handlers dereference m_selectedMarker and the marker arrays.
            InitializeDataObjects();
            CreateSoftPanels();
            InitializeEventHandlers();

        }

        
 
        #endregion

        #region Initialization

        /// <summary>
        /// Cache the IData objects
        /// </summary>
        private void InitializeDataObjects()
        {
           
            this.m_markerXArray = m_data.SafeGet<IFrequencyParameterArray>("MarkerXValue");
            this.m_markerXIndexArray = m_data.SafeGet<IDoubleParameterArray>("MarkerXPosition");
            this.m_markerYArray = m_data.SafeGet<IAmplitudeParameterArray>("MarkerYValue");
            this.m_selectedMarker = m_data.SafeGet<IIntParameter>("SelectedMarker");
            this.m_markerTypeArray = m_data.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
            this.m_markerTraceArray = m_data.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
            this.m_relativeToArray = m_data.SafeGet<IIntParameterArray>("ReferenceTo");
            this.m_markerStateArray = m_data.SafeGet<IBooleanParameterArray>("MarkerState");
            this.m_markerCoupling = m_data.SafeGet<IBooleanParameter>("CoupleMarkers");
        }
        
        /// <summary>
        /// Create Soft Panels
        /// </summary>
        private void CreateSoftPanels()
        {
           
            MeasurementViewContainer.SetSoftPanelAutoControl(this, true);
        }



        /// <summary>
        /// Removing a freshly constructed delegate works because delegate equality compares target
        /// and method. The null check covers a handler whose graph was never assigned.
        /// </summary>
        internal void DisconnectEvents()
        {
            if (this.m_theGraph != null)
            {
                this.m_theGraph.SelectMarkerNumChanged -= new EventHandler(ChpGraph_SelectMarkerNumChanged);
                this.m_theGraph.SelectMarkerXChanged -= new EventHandler(ChpGraph_SelectMarkerXChanged);
            }
        }
        
    private void InitializeEventHandlers()
        {
            // Hook up the graph's Select Marker Number and X events.
            this.m_theGraph.SelectMarkerNumChanged   += new EventHandler(ChpGraph_SelectMarkerNumChanged);
            this.m_theGraph.SelectMarkerXChanged     += new EventHandler(ChpGraph_SelectMarkerXChanged);
        }

        #endregion 





        #region Data Object Changed Event Handlers

        /// <summary>
        /// Handle the Marker key being pressed
        /// </summary>
        public void MarkerHKeyPressed()
        {
           // Turns the selected marker on if it is off. It then hands that marker's X parameter to
           // the active function.
           if (!m_markerStateArray[m_selectedMarker.Value-1].Value)
           {
               m_markerStateArray[m_selectedMarker.Value-1].Value = true;
           }

           m_parentViewContainer.ActiveFunction.SelectedObject = m_markerXArray[m_selectedMarker.Value - 1];
        }

        /// <summary>
        /// Handle the select marker on the graph, make the selected marker data object match
        /// the graph select marker
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ChpGraph_SelectMarkerNumChanged(object sender, EventArgs e)
        {
            // Copies the graph's selection as-is; SyncPanelsToDataObjects copies it back
            // unconverted, so both sides use the same one-based number.
            m_selectedMarker.Value = m_theGraph.SelectedMarker;
        }

        
        /// <summary>
        /// Handle the user changing the marker x value in the graph, make the selected marker data and the
        /// index data object match the graph
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ChpGraph_SelectMarkerXChanged(object sender,EventArgs e)
        {
            // Only the X position index is written here; the marker's frequency value in
            // m_markerXArray is left untouched.
            int index = m_selectedMarker.Value-1;
            m_markerXIndexArray[index].Value = m_theGraph.Markers[index].XIndex;
        }

        #endregion
        
        
        public void SpectrumGraphView_TraceRefreshed(object sender, EventArgs e)
        {
            // Held across all marker updates so the data objects cannot change between reading a
            // marker's type, position and trace.
            lock (DataObject.SyncRoot)
            {
                 for (int markerIndex = 0; markerIndex < 12; markerIndex++)
                 {
                     if (m_markerStateArray[markerIndex].Value)
                     {
                         // Only Discrete and Delta set a mode; any other marker type keeps
                         // whatever mode the graph marker already had.
                         if (m_dataHandler.GetMarkerType(markerIndex).Equals(MarkerDepInfos.MarkerType.Discrete))
                         {
                             m_theGraph.Markers[markerIndex].Mode = MarkerMode.Discrete;
                         }
                         else if (m_dataHandler.GetMarkerType(markerIndex).Equals(MarkerDepInfos.MarkerType.Delta))
                         {
                             // Delta markers replace the constructor's default reference with the
                             // one held by the data handler.
                             this.m_theGraph.Markers[markerIndex].RefNumber = m_dataHandler.GetMarkerReference(markerIndex);
                             
                             m_theGraph.Markers[markerIndex].Mode = MarkerMode.DeltaV3;
                         }
                         m_theGraph.Markers[markerIndex].WidthVisible = false;
                         // Math.Round uses banker's rounding, so a fractional index of 100.5
                         // becomes 100 and 101.5 becomes 102.
                         m_theGraph.Markers[markerIndex].XIndex = (int)Math.Round(m_dataHandler.GetMarkerXIndex(markerIndex));

                         m_theGraph.Markers[markerIndex].Y = m_dataHandler.GetMarkerAbsYPosition(markerIndex);
                         // The trace enum value is one-based; a value of 1 selects Traces[0].
                         m_theGraph.Markers[markerIndex].TraceData = m_theGraph.Traces[(int)m_markerTraceArray[markerIndex].Value - 1];
                     }
                     else
                     {
                         m_theGraph.Markers[markerIndex].Mode = MarkerMode.Off;
                     }


                }
                // Active function input is ended on each refresh unless the user is still entering
                // a value.
                if (!m_parentViewContainer.ActiveFunction.InputInProgress())
                {
                    m_parentViewContainer.ActiveFunction.EndInput();
                }
                // The readout shows the selected marker's frequency and Y string. The Y string is
                // built with a flag saying whether that marker is a delta marker. It is left
                // unchanged when every marker is off.
                if (m_dataHandler.IsAnyMarkerOn)
                {
                    int index = m_selectedMarker.Value - 1;
                    m_theGraph.MarkerReadOut.FirstLineText.Value = m_markerXArray[index].Value;
                    m_theGraph.MarkerReadOut.SecondLineText.FormatedString = MarkerUtilities.ConstructMarkerYReadoutString(m_markerYArray[index], m_dataHandler.GetMarkerType(index).Equals(MarkerDepInfos.MarkerType.Delta));
                       
                }
            }
            // Called after the lock is released; the sync takes the same lock again itself.
            SyncPanelsToDataObjects();
        }
        /// <summary>
        /// Updates soft panel controls to match data objects
        /// </summary>
        private void SyncPanelsToDataObjects()
        {
            lock(DataObject.SyncRoot)
            {
                m_theGraph.SelectedMarker               = m_selectedMarker.Value;

                // highlight and unhighlight the selected marker value        
                foreach (IDoubleParameter markerData in m_markerXArray)
                {
                    if ((m_parentViewContainer.ActiveFunction.SelectedObject != null) && m_parentViewContainer.ActiveFunction.SelectedObject.Equals(markerData))
                    {
                        m_parentViewContainer.ActiveFunction.SelectedObject = m_markerXArray[m_selectedMarker.Value - 1];
                        break;
                    }
                }

                
                
                // Repaints the graph without invalidating child controls.
                m_theGraph.Invalidate(false);
            }
        }

       
     
    }
}
