/*
 * Ties the OBW spectrum graph's markers to the marker parameters in the measurement's data
 * dictionary. The constructor links the twelve graph markers to the first trace and sets their
 * reference numbers. It also loads the parameter arrays and hooks the graph's selection and
 * position events, which write back to "SelectedMarker" and "MarkerXPosition". On each trace
 * refresh, marker state, mode, position and trace are copied from the data handler onto the graph,
 * the readout is updated, and the selection is pushed back to the graph.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.AppCommon;
using Agilent.SA.AppService;
using Agilent.SA.AppService.Display;
using Agilent.SA.Data;
using Agilent.SA.Graph;
using Agilent.SA.Graph.ChannelPower;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.ChannelPower;
using Agilent.SA.Spectrum;
using Agilent.SA.Types;
using Keysight.SA.Data;
using MarkerMode = Agilent.SA.Graph.MarkerMode;

namespace Agilent.SA.Measurements.OccupiedBW
{
	/// <summary>
	/// OBW version of the CHP marker handler.
	/// </summary>
    public class ObwMarkerUIHandler
    {
        ChpMeasurementBase m_parentMeas;
        ObwViewContainer m_parentViewContainer;
        ChpGraph m_theGraph;
        IDataDictionary m_data;
        ChpMarkerDataHandler m_dataHandler;
        IBooleanParameterArray m_markerStateArray;
        IIntParameter m_selectedMarker;
        IFrequencyParameterArray m_markerXArray;
        IDoubleParameterArray m_markerXIndexArray;
        IAmplitudeParameterArray m_markerYArray;
        IEnumParameterArray m_markerTraceArray;
        ///********************* Constructors / Destructors ***************************/

        /// <summary>
		/// Constructor
		/// </summary>
        public ObwMarkerUIHandler(ObwViewContainer theViewContainer, SoftPanelContainer softPanelContainer, IMeasurement theMeas, ChpGraphControl theGraph)
		{
            m_parentViewContainer = theViewContainer;
            // The cast throws for any measurement that is not a ChpMeasurementBase; its
            // MarkerHandler supplies each marker's type, reference, position and the any-marker-on
            // flag.
            m_parentMeas = (ChpMeasurementBase)theMeas;
            m_theGraph = theGraph.ChpSpectrumGraph;
            m_dataHandler = m_parentMeas.MarkerHandler;
			m_theGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
			m_theGraph.MarkerResults.SelectMarkerText.BFMode = BandFunctionType.BandPowerFunction;

			// Big Numbers marker is handled manually.  It is the last marker
			for (int markerIndex = 0; markerIndex < 12; ++markerIndex)
			{
				m_theGraph.Markers[markerIndex].TraceData = m_theGraph.Traces[0];

				if (markerIndex != 11)
				{
					// Marker indexes 0 to 10 get reference numbers 2 to 12 (index 0 refers to 2),
					// while index 11 refers to 1.
					m_theGraph.Markers[markerIndex].RefNumber = markerIndex + 2;
				}
				else
				{
					m_theGraph.Markers[markerIndex].RefNumber = 1;
				}
			}

            IDataContainer temp = (IDataContainer) theMeas;
            m_data = temp.DataDictionary;

            m_theGraph.IsCustomerMarker = true;
            m_theGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;

            // Parameter arrays must be loaded before the event handlers that read m_selectedMarker
            // and the X arrays are hooked.
            InitializeDataObjects();
			CreateSoftPanels();
            InitializeEventHandlers();
		}

		void InitializeDataObjects()
		{
			m_markerXArray = m_data.SafeGet<IFrequencyParameterArray>("MarkerXValue");
			m_markerXIndexArray = m_data.SafeGet<IDoubleParameterArray>("MarkerXPosition");

			m_markerYArray = m_data.SafeGet<IAmplitudeParameterArray>("MarkerYValue");

			m_selectedMarker = m_data.SafeGet<IIntParameter>("SelectedMarker");
			m_markerTraceArray = m_data.SafeGet<IEnumParameterArray>("MarkerTraceEnum");

			m_markerStateArray = m_data.SafeGet<IBooleanParameterArray>("MarkerState");
		}

		void CreateSoftPanels()
		{
			// Set the Marker_Control panels to be controled/auto-hooked-up by MeasurementViewContainer.
			MeasurementViewContainer.SetSoftPanelAutoControl(this, true);
		}

		internal void DisconnectEvents()
		{
            if (m_theGraph != null)
            {
                m_theGraph.SelectMarkerNumChanged -= ChpGraph_SelectMarkerNumChanged;
                m_theGraph.SelectMarkerXChanged -= ChpGraph_SelectMarkerXChanged;
            }
		}

		void InitializeEventHandlers()
		{
            m_theGraph.SelectMarkerNumChanged += ChpGraph_SelectMarkerNumChanged;
            m_theGraph.SelectMarkerXChanged += ChpGraph_SelectMarkerXChanged;
        }

		/// <summary>
		/// Make the marker, indicated by the marker menu, the active parameter and activate the
		///   ActiveFunction.
		/// </summary>
		public void MarkerHKeyPressed()
		{
			// SelectedMarker is one-based, so marker 1 maps to array index 0. A marker that is off
			// is switched on before its X value becomes the active function.
			if (!m_markerStateArray[m_selectedMarker.Value - 1].Value)
			{
				m_markerStateArray[m_selectedMarker.Value - 1].Value = true;
			}

			m_parentViewContainer.ActiveFunction.SelectedObject = m_markerXArray[m_selectedMarker.Value - 1];
		}

		void ChpGraph_SelectMarkerNumChanged(object sender, EventArgs e)
		{
			// Copies the graph's selection into the parameter; the same one-based number is used,
			// since the other handlers subtract 1 from it.
			m_selectedMarker.Value = m_theGraph.SelectedMarker;
		}

        void ChpGraph_SelectMarkerXChanged(object sender, EventArgs e)
        {
            int idx = m_selectedMarker.Value - 1;
            // The selected graph marker's XIndex is written back to "MarkerXPosition", so a
            // position change on the graph reaches the data dictionary.
            m_markerXIndexArray[idx].Value = m_theGraph.Markers[idx].XIndex;
        }

		/// <summary>
		/// Handles the SpectrumView Refresh event.
		/// </summary>
		public void SpectrumGraphView_TraceRefreshed(object sender, EventArgs e)
		{
            // The marker loop and the readout update run as one locked section.
            lock (DataObject.SyncRoot)
            {
				// Update marker position and mode on graph
				// Calculate the correct X Value for that marker. The X Value is
				// based on the selected marker mode which is either TraceData or Reference
				//
				for (int i = 0; i < 12; ++i)
				{
					if (m_markerStateArray[i].Value)
					{
						// Markers of any other type keep their previous mode but still get their
						// position, Y and trace updated below.
						if (m_dataHandler.GetMarkerType(i) == MarkerDepInfos.MarkerType.TraceData)
						{
							m_theGraph.Markers[i].Mode = MarkerMode.TraceData;
						}
						else if (m_dataHandler.GetMarkerType(i) == MarkerDepInfos.MarkerType.Reference)
						{
							m_theGraph.Markers[i].RefNumber = m_dataHandler.GetMarkerReference(i);
							m_theGraph.Markers[i].Mode = MarkerMode.Reference;
						}

						m_theGraph.Markers[i].WidthVisible = false;
						// The data handler's fractional X index is rounded to the nearest point;
						// 250.5 becomes 250 under Math.Round's default round-to-even rule.
						m_theGraph.Markers[i].XIndex = (int)(Math.Round(m_dataHandler.GetMarkerXIndex(i)));
						m_theGraph.Markers[i].Y = m_dataHandler.GetMarkerAbsYPosition(i);

						// MarkerTraceEnum is also one-based: a value of 1 selects Traces[0].
						m_theGraph.Markers[i].TraceData =
							m_theGraph.Traces[(int)m_markerTraceArray[i].Value - 1];
					}
					else
					{
						m_theGraph.Markers[i].Mode = MarkerMode.OFF;
					}
				}

				if (!m_parentViewContainer.ActiveFunction.InputInProgress())
				{
					m_parentViewContainer.ActiveFunction.EndInput();
				}

				// The readout shows the selected marker's X, plus a Y string built for either
				// absolute or reference type; when no marker is on, the readout is left untouched.
				if (m_dataHandler.IsAnyMarkerOn)
				{
					int markerIndex = m_selectedMarker.Value - 1;

					m_theGraph.MarkerReadOut.FirstLineText.Value = m_markerXArray[markerIndex].Value;
					m_theGraph.MarkerReadOut.SecondLineText.FormatedString =
                        MarkerUtilities.ConstructMarkerYReadoutString(
                                                    m_markerYArray[markerIndex],
                                                    m_dataHandler.GetMarkerType(markerIndex).Equals(MarkerDepInfos.MarkerType.Reference));
				}
			}

			// Called after the lock is released; it takes the lock again itself.
			SyncPanelsToDataObjects();
		}


        void SyncPanelsToDataObjects()
		{
            lock (DataObject.SyncRoot)
            {
				m_theGraph.SelectedMarker = m_selectedMarker.Value;

				// If the active function is currently editing any marker's X value, it is moved to
				// the selected marker's X, so the entry follows a change of marker.
				foreach (IDoubleParameter param in m_markerXArray)
				{
					if (m_parentViewContainer.ActiveFunction.SelectedObject != null
						&& m_parentViewContainer.ActiveFunction.SelectedObject.Equals(param))
					{
						m_parentViewContainer.ActiveFunction.SelectedObject =
							m_markerXArray[m_selectedMarker.Value - 1];
						break;
					}
				}

				m_theGraph.Invalidate(false);
            }
		}
	}
}
