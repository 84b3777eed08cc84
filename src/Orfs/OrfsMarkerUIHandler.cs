/*
 * Keeps the graph markers of the ORFS views in step with the marker parameters held in a data
 * dictionary. The constructor looks the parameters up by name and subscribes to the view
 * container's trace-refresh event and to the selected-marker-X events of two spectrum graphs. On
 * each trace refresh, the measurement method picks the target. Offset sweeping updates the RF
 * envelope graph. Swept mode updates the carrier-info spectrum graph or the main spectrum graph,
 * depending on the view selection. Each refresh walks 12 marker slots under DataObject.SyncRoot,
 * then updates the selected marker's readout and repaints. When a marker is moved in a spectrum
 * graph, its X goes back through the data handler.
 */
using System;
using MarkerMode = Agilent.SA.Graph.MarkerMode;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Graph;
using Agilent.SA.Spectrum;
using Agilent.SA.Measurements;
using Agilent.SA.MAC.Orfs;
using Agilent.SA.Measurements.MeasurementCore;
using Diag = System.Diagnostics;

namespace Agilent.SA.Measurements.Orfs
{
	public class OrfsMarkerUIHandler
	{
		private IDataDictionary m_data;
		private OrfsViewContainer m_viewContainer;
		private SemGraph m_spectrumGraph;        // Bottom Graph
        /// <summary>
        /// Spectrum graph of the carrier-info swept view. It shares the same marker slots and
        /// handlers as m_spectrumGraph.
        /// </summary>
        private SemGraph m_spectrumGraphForCarrInfo;
        private OrfsRfEnvelopeGraph m_rfEnvGraph; // Top Graph
		/// <summary>
		/// Supplies each marker's type, reference, absolute positions and readout values, and takes
		/// new X positions from the graphs.
		/// </summary>
		private OrfsMarkerDataHandler m_dataHandler;

		/// <summary>
		/// Per-marker arrays are indexed from 0 for the 12 slots the refresh loops walk. The X and
		/// Y arrays also feed the readout text.
		/// </summary>
		private IDoubleParameterArray m_markerXArray;
		private IDoubleParameterArray m_markerXIndexArray;
		private IDoubleParameterArray m_markerYArray;
		/// <summary>
		/// Marker number counted from 1: a value of 1 addresses array index 0 and graph marker 0,
		/// so it must lie in 1 to 12.
		/// </summary>
		private IIntParameter m_selectedMarker;
		private IEnumParameterArray m_markerTypeArray;
		private IEnumParameterArray m_markerTraceArray;
		private IIntParameterArray m_relativeToArray;
		private IBooleanParameterArray m_markerStateArray;

		private IBooleanParameter m_markerCoupling;
		/// <summary>
		/// Decides which graph a trace refresh updates.
		/// </summary>
		private IEnumParameter m_measMethod;
		/// <summary>
		/// Only consulted in swept mode, to choose between the two spectrum graphs.
		/// </summary>
		private IEnumParameter m_viewSelection;

		/// <summary>
		/// The graphs are taken from the view container here, so its views must already exist. Any
		/// later replacement of those graphs is not seen by this handler.
		/// </summary>
		public OrfsMarkerUIHandler(IDataDictionary dic, OrfsMeasurement theMeas, OrfsViewContainer viewContainer, OrfsMarkerDataHandler dataHandler, string scpiNodeName)
		{
			m_data = dic;
			m_viewContainer = viewContainer;
			m_spectrumGraph = viewContainer.SpectrumView.SpectrumGraphWindow;
            m_spectrumGraphForCarrInfo = viewContainer.CarrierInfoSweptView.SpectrumGraphWindow;
			m_rfEnvGraph = viewContainer.SingleOffsetView.RfEnvelopeWindow;
			m_dataHandler = dataHandler;

			m_markerXArray = m_data.SafeGet<IDoubleParameterArray>("MarkerXValue");
			m_markerXIndexArray = m_data.SafeGet<IDoubleParameterArray>("MarkerXPosition");
			m_markerYArray = m_data.SafeGet<IDoubleParameterArray>("MarkerYValue");
			m_selectedMarker = m_data.SafeGet<IIntParameter>("SelectedMarker");
			m_markerTypeArray = m_data.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
			m_markerTraceArray = m_data.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
			m_relativeToArray = m_data.SafeGet<IIntParameterArray>("ReferenceTo");
			m_markerStateArray = m_data.SafeGet<IBooleanParameterArray>("MarkerState");

			m_markerCoupling = m_data.SafeGet<IBooleanParameter>("CoupleMarkers");
			m_measMethod = m_data.SafeGet<IEnumParameter>("MeasMethod");
			m_viewSelection = m_data.SafeGet<IEnumParameter>("ViewSelection");

			// Register for value refreshed events from Spectrum
			m_spectrumGraph.SelectMarkerXChanged += new EventHandler(OnSpectrumGraphSelectedMarkerXChanged);
			// Both spectrum graphs share one handler, which tells them apart by the sender.
			m_spectrumGraphForCarrInfo.SelectMarkerXChanged += new EventHandler(OnSpectrumGraphSelectedMarkerXChanged);

			// Marker display is rebuilt only from trace refreshes. Changing a parameter alone does
			// not move a graph marker.
			m_viewContainer.TraceRefreshed += new EventHandler(OnTraceRefreshed);
		}

		/// <summary>
		/// Any measurement method other than the two below leaves all markers untouched.
		/// </summary>
		void OnTraceRefreshed(object sender, EventArgs e)
		{
			MeasMethod measMethod = (MeasMethod)m_measMethod.Value;

			if (measMethod == MeasMethod.OffsetSweeping)
			{
				RefreshRfEnvMarkers();
			}
			else if (measMethod == MeasMethod.Swept)
			{
				// Choose the right graph on which to place the markers
				if (((OrfsMeasurement.ViewSelection)m_viewSelection.Value) == OrfsMeasurement.ViewSelection.CarrierInfo)
				{
                    // Carrier-info view shows its own spectrum graph, so markers go there instead
                    // of the main spectrum graph.
                    RefreshSpectrumMarkers(m_spectrumGraphForCarrInfo);
				}
				else
				{
                    RefreshSpectrumMarkers(m_spectrumGraph);
				}
			}
		}

		// For traces 3 and 4, map them here
		private void RefreshSpectrumMarkers(SemGraph graph)
		{
			// Holding the lock keeps the parameter reads and marker writes together against other
			// code locking the same object. The repaint runs after release.
			lock (DataObject.SyncRoot)
			{
				// Fixed count of 12 marker slots, so each parameter array and graph.Markers must
				// hold at least 12 entries.
				for (int i = 0; i < 12; i ++)
				{
					// Disable markers that are assigned to different traces from those displayed in this graph
					OrfsMeasurement.MarkerTrace traceNum = (OrfsMeasurement.MarkerTrace)m_markerTraceArray[i].Value;
					if (m_markerStateArray[i].Value == true)
					{
						// Figure out if this marker is intended for us or not
						if (!((traceNum == OrfsMeasurement.MarkerTrace.Trace3) || (traceNum == OrfsMeasurement.MarkerTrace.Trace4)))
						{
							// Markers belonging to another trace are turned off here, and continue
							// skips their position and trace update.
							graph.Markers[i].Mode = MarkerMode.Off;
							continue;
						}

						if (m_dataHandler.GetMarkerType(i) == MarkerDepInfos.MarkerType.Position)
						{
							graph.Markers[i].Mode = MarkerMode.Normal;
							graph.Markers[i].Visible = true;
						}
						else if (m_dataHandler.GetMarkerType(i) == MarkerDepInfos.MarkerType.Delta)
						{
							graph.Markers[i].RefNumber = m_dataHandler.GetMarkerReference(i);
							graph.Markers[i].Mode = MarkerMode.Relative;
							graph.Markers[i].Visible = true;
						}
						else	// Marker type = OFF
						{
							// An Off type only hides the marker: its mode is kept, and position
							// and trace are still updated below.
							graph.Markers[i].Visible = false;
						}

						graph.Markers[i].X = m_dataHandler.GetMarkerAbsXPosition(i);
						graph.Markers[i].Y = m_dataHandler.GetMarkerAbsYPosition(i);
						int kXG_index = (int)m_markerTraceArray[i].Value;
						// Trace values above 2 map to this graph's traces from zero, so 3 uses
						// Traces[0] and 4 uses Traces[1].
						if (kXG_index > 2)	// Traces 3 and above
						{
							graph.Markers[i].TraceData = graph.Traces[kXG_index - 3];
						}
						else
						{
							// Only logs. The marker keeps whatever TraceData it had before.
							Diag.Trace.WriteLine("OrfsMarkerUIHandlerSpectrum.RefreshSpectrumMarkers(): MarkerTrace is invalid.");
						}
					}
					else
					{
						graph.Markers[i].Mode = MarkerMode.Off;
					}
				}

				// Ends active-function input only when no entry is under way, so a value being
				// typed is left alone.
				if (!m_viewContainer.ActiveFunction.InputInProgress())
					m_viewContainer.ActiveFunction.EndInput();

				int selectedMarker = m_selectedMarker.Value;
				// Readout changes only when the selected marker is shown in this graph. Otherwise
				// the old readout text stays.
				if (graph.Markers[selectedMarker - 1].Mode != MarkerMode.Off)
				{
					graph.Markers.SelectedMarkerNum = selectedMarker;
					// Recomputes the readout values from the data handler and stores them back
					// into the parameter arrays before showing them.
					m_markerXArray[selectedMarker - 1].Value = m_dataHandler.GetMarkerScpiX(selectedMarker - 1);
					m_markerYArray[selectedMarker - 1].Value = m_dataHandler.GetMarkerScpiY(selectedMarker - 1);
					graph.MarkerReadOut.FirstLineText.Value = m_markerXArray[selectedMarker - 1].Value;
					graph.MarkerReadOut.SecondLineText.Value = m_markerYArray[selectedMarker - 1].Value;
				}
			}
			// Draw the results
			graph.Invalidate(false);
		}

		// For the RMax and PSum traces, map them here
		public void RefreshRfEnvMarkers()
		{
			// Same steps as RefreshSpectrumMarkers, but for the RMax and PSum traces on the RF
			// envelope graph.
			lock (DataObject.SyncRoot)
			{
				for (int i = 0; i < 12; i ++)
				{
					// Disable markers that are assigned to different traces from those displayed in this graph
					OrfsMeasurement.MarkerTrace traceNum = (OrfsMeasurement.MarkerTrace)m_markerTraceArray[i].Value;
					if (m_markerStateArray[i].Value == true)
					{
						// Figure out if this marker is intended for us or not
						if (!((traceNum == OrfsMeasurement.MarkerTrace.RMax) || (traceNum == OrfsMeasurement.MarkerTrace.PSum)))
						{
							m_rfEnvGraph.Markers[i].Mode = MarkerMode.Off;
							continue;
						}

						if (m_dataHandler.GetMarkerType(i) == MarkerDepInfos.MarkerType.Position)
						{
							m_rfEnvGraph.Markers[i].Mode = MarkerMode.Normal;
							m_rfEnvGraph.Markers[i].Visible = true;
						}
						else if (m_dataHandler.GetMarkerType(i) == MarkerDepInfos.MarkerType.Delta)
						{
							m_rfEnvGraph.Markers[i].RefNumber = m_dataHandler.GetMarkerReference(i);
							m_rfEnvGraph.Markers[i].Mode = MarkerMode.Relative;
							m_rfEnvGraph.Markers[i].Visible = true;
						}
						else	// Marker type = OFF
						{
							m_rfEnvGraph.Markers[i].Visible = false;
						}

						m_rfEnvGraph.Markers[i].X = m_dataHandler.GetMarkerAbsXPosition(i);
						m_rfEnvGraph.Markers[i].Y = m_dataHandler.GetMarkerAbsYPosition(i);
						int kXG_index = (int)m_markerTraceArray[i].Value;
						// RMax and PSum are enum values below 3 and map to envelope traces from
						// zero, so value 1 uses Traces[0] and value 2 uses Traces[1].
						if (kXG_index < 3)	// RMax and PSum Traces
						{
							m_rfEnvGraph.Markers[i].TraceData = m_rfEnvGraph.Traces[kXG_index - 1];
						}
						else
						{
							// Only logs, and TraceData is not changed.
							Diag.Trace.WriteLine("OrfsMarkerUIHandlerSpectrum.RefreshRfEnvMarkers(): MarkerTrace is invalid.");
						}
					}
					else
					{
						m_rfEnvGraph.Markers[i].Mode = MarkerMode.Off;
					}
				}

				if (!m_viewContainer.ActiveFunction.InputInProgress())
					m_viewContainer.ActiveFunction.EndInput();

				int selectedMarker = m_selectedMarker.Value;
				// Unlike the spectrum path, the readout copies the stored X and Y values without
				// recomputing them.
				if (m_rfEnvGraph.Markers[selectedMarker - 1].Mode != MarkerMode.Off)
				{
					m_rfEnvGraph.Markers.SelectedMarkerNum = selectedMarker;
					m_rfEnvGraph.MarkerReadOut.FirstLineText.Value = m_markerXArray[selectedMarker - 1].Value;
					m_rfEnvGraph.MarkerReadOut.SecondLineText.Value = m_markerYArray[selectedMarker - 1].Value;
				}
			}
			// Draw the results
			m_rfEnvGraph.Invalidate(false);
		}

		/// <summary>
		/// SelectedMarker counts from 1, so marker 2 writes its X to index 1 in the data handler.
		/// </summary>
		private void OnSpectrumGraphSelectedMarkerXChanged(object sender, EventArgs e)
		{
			DisplayBase theGraph = (DisplayBase)sender;
			int displayedMarkerIndex = theGraph.SelectedMarker - 1;

			m_dataHandler.SetMarkerAbsXPosition(displayedMarkerIndex, theGraph.SelectedMarkerData.X);
		}
	}

}
