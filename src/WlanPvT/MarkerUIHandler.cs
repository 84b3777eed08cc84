/*
 * Turns mouse and hard-key marker actions on the three PvT graphs (RF envelope, rise and fall)
 * into changes of the marker parameters in the measurement's data dictionary. The constructor
 * stores the data dictionary, the marker data handler and the view container, takes the three
 * graphs from the container and caches the SelectedMarker and MarkerXValue parameters.
 * ConnectEvents subscribes to each graph's marker-move event; each handler queues SetSelectMarkerX
 * on the container's UI thread, and that method writes the graph marker's X back into
 * MarkerXValue. The hard-key methods switch the soft panel context and then focus or peak-search
 * the selected marker. SelectedMarker is 1-based, so every array access uses its value minus one.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;

using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Agilent.SA.Measurements;

using Agilent.SA.Utils.UI.EventBridging;
using Agilent.SA.Graph;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Vsa;

namespace Agilent.SA.Measurements.WlanPvT
{
	/// <summary>
	/// Handles marker related user interaction for the PvT graphs.
	/// </summary>
	public class MarkerUIHandler : IDisposable
	{
		#region Private data

		// Application data
		private IDataDictionary m_data;
		/// <summary>
		/// Used for the marker-on query, peak search and reference-marker lookups.
		/// </summary>
		private MarkerDataHandler m_dataHandler;
		
		// Measurement-specific data
		private PvTViewContainer m_pvtViewContainer;
		
		// Measurement graphs
		private PvTRFEnvelopeGraphWlan m_rfEnvGraph;
		private PvTFallGraphWlan m_fallGraph;
		private PvTRiseGraphWlan m_riseGraph;
		
		// parameter information
		private IIntParameter m_selectedMarker;
		/// <summary>
		/// Cached in the constructor and written by SetSelectMarkerX at index SelectedMarker - 1.
		/// </summary>
		private IDoubleParameterArray m_markerXArray;		
		
		#endregion
		
		#region Methods

		#region Construction/destruction
		
		/// <summary>
		/// Constructs MarkerUIHandler for the specified data, view and marker data handler.
		/// </summary>
		public MarkerUIHandler( IDataDictionary dataContainer,
							 PvTViewContainer parentMeasView,
							 MarkerDataHandler markerDataHandler,
							 MeasMode measMode )
		{
			m_data = dataContainer;
			m_dataHandler = markerDataHandler;
			m_pvtViewContainer = parentMeasView;

			// InitGraphs reads the graphs from m_pvtViewContainer, so it must run after that field
			// is assigned above; ConnectEvents needs these graph fields to be set.
			CreateSoftPanels(measMode);
			InitGraphs();
			
			// Cached here for the graph event path, while the hard-key and button handlers look
			// the parameter up again on each call.
			m_selectedMarker = m_data.SafeGet<IIntParameter>("SelectedMarker");						
			m_markerXArray = m_data.SafeGet<IDoubleParameterArray>("MarkerXValue");	
		}	
		
		protected virtual void InitGraphs()
		{
			m_rfEnvGraph = m_pvtViewContainer.RfEnvelopeView.RfEnvelopeGraph;
			m_riseGraph = m_pvtViewContainer.RiseAndFallView.RiseGraph;
			m_fallGraph = m_pvtViewContainer.RiseAndFallView.FallGraph;
		}
		

		#endregion

		#region EventBridging

		#region Private methods
		
		private void CreateSoftPanels(MeasMode measMode)
		{
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Call only after construction and pair it with DisconnectEvents; calling it twice adds
		/// each handler twice, so one marker move runs two updates.
		/// </summary>
		public void ConnectEvents()
		{
			// Graph UI updates and events
			m_rfEnvGraph.SelectMarkerXChanged += EnvGraph_SelectMarkerXChanged;
			m_riseGraph.SelectMarkerXChanged += RiseGraph_SelectMarkerXChanged;
			m_fallGraph.SelectMarkerXChanged += FallGraph_SelectMarkerXChanged;
		}

		/// <summary>
		/// Removing a handler that was never added does nothing, so this call is harmless when
		/// events are not connected.
		/// </summary>
		public void DisconnectEvents()
		{
			// Graph UI updates and events
			m_rfEnvGraph.SelectMarkerXChanged -= EnvGraph_SelectMarkerXChanged;
			m_riseGraph.SelectMarkerXChanged -= RiseGraph_SelectMarkerXChanged;
			m_fallGraph.SelectMarkerXChanged -= FallGraph_SelectMarkerXChanged;
		}
		#endregion

		#region Disposal
		
		/// <summary>
		/// Disposes of the object by calling Dispose(true).
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Only drops references; the graph event handlers use m_pvtViewContainer, so
		/// DisconnectEvents should run before disposal.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			m_data = null;
			m_dataHandler = null;
			m_pvtViewContainer = null;
		}

		#endregion // Disposal
		#endregion

		#region UI Event Handling Methods

		#region Hard key handling

		public void MarkerHKeyPressed()
		{
            // Shows the marker soft panel, with the marker trace panel as the second panel type
            // and the given resource ID tables.
            m_pvtViewContainer.PanelBase.SetContext(
				new SoftPanelActivationInfo(typeof(MarkerPanelInfo),
											new int[] { 40656, 40658, 40658, 40658, 40664, 40665 },
											new int[] { 40660 },
											new int[] { 40657, 40657, 40657, 40657, 40657, 40657, 40657, 40657, 40657, 40657, 40657, 40657, 40657 },
											new int[] { 26475, 26475, 26475, 26475, 26475, 26475, 26475, 26475, 26475, 26475, 26475, 26475, 26475 },
											typeof(MarkerTracePanelInfo),
											true, 40663));

			IIntParameter selMarker = m_data.SafeGet<IIntParameter>("SelectedMarker");
			if (selMarker == null)
				return;

			// When every marker is off, the key turns on the selected one; for example
			// SelectedMarker 1 sets MarkerState[0] to true.
			if(m_dataHandler.IsAnyMarkerOn == false)
			{
				IBooleanParameterArray markerState = m_data.SafeGet<IBooleanParameterArray>("MarkerState");
				if (markerState == null)
					return;

				markerState[selMarker.Value-1].Value = true;
			}
			
			// Change the softtab to marker x tab
			IDoubleParameterArray markerXParamArray = m_data.SafeGet<IDoubleParameterArray>("MarkerXValue");
			if (markerXParamArray == null)
				return;
	
			// Makes the selected marker's X parameter the active function, so later value entry
			// edits that marker's position.
			m_pvtViewContainer.ActiveFunction.SelectedObject = 
								markerXParamArray[selMarker.Value-1];
		}

		public void PeakSearchHKeyPressed()
		{
			m_pvtViewContainer.PanelBase.SetContext(
				new SoftPanelActivationInfo(typeof(BlankPanelInfo),
				SoftpanelResources.PeakSearch, 40678));			
			// Peak search moves the currently selected marker to the maximum through the data
			// handler.
			m_dataHandler.MarkerMax(m_dataHandler.GetSelectedMarker());
		}
		
		#endregion
		
		/// <summary>
		/// Sets the selected marker's type from the button's ButtonData; a value other than Normal,
		/// Delta or Fixed leaves the type unchanged.
		/// </summary>
		private void MarkerTypeButton_Click(object sender, System.EventArgs e)
		{
			OneOfNSelectionButton button = sender as OneOfNSelectionButton;
			if ( button == null )
				return;
			
			IEnumParameterArray markerTypeArray = m_data.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
			if ( markerTypeArray == null)
				return;
			
			IIntParameter selMarkerIndex = m_data.SafeGet<IIntParameter>("SelectedMarker");
			if (selMarkerIndex == null)
				return;
			
			switch ((MarkerDepInfos.MarkerType)button.ButtonData)
			{
				case MarkerDepInfos.MarkerType.Normal:
					markerTypeArray[selMarkerIndex.Value-1].Value = MarkerDepInfos.MarkerType.Normal;
					break;
				case MarkerDepInfos.MarkerType.Delta:
					markerTypeArray[selMarkerIndex.Value-1].Value = MarkerDepInfos.MarkerType.Delta;
					break;
				case MarkerDepInfos.MarkerType.Fixed:
					markerTypeArray[selMarkerIndex.Value-1].Value = MarkerDepInfos.MarkerType.Fixed;
					break;
			}
		}
	
		
		#endregion

		#region Graph event handling
		/// <summary>
		/// The update is queued on the container's thread, so it runs after this event returns.
		/// </summary>
		private void EnvGraph_SelectMarkerXChanged(object sender, System.EventArgs e)
		{
			m_pvtViewContainer.SafeBeginInvoke(delegate()
			{
				SetSelectMarkerX(m_rfEnvGraph);
			});
		}

		private void RiseGraph_SelectMarkerXChanged(object sender, System.EventArgs e)
		{
			m_pvtViewContainer.SafeBeginInvoke(delegate()
			{
				SetSelectMarkerX(m_riseGraph);
			});
		}

		private void FallGraph_SelectMarkerXChanged(object sender, System.EventArgs e)
		{
			m_pvtViewContainer.SafeBeginInvoke(delegate()
			{
				SetSelectMarkerX(m_fallGraph);
			});
		}

		/// <summary>
		/// For a Normal marker it stores the graph's absolute X. For a Delta marker it stores X
		/// minus the reference marker's absolute X, for example 25 µs - 10 µs = 15 µs. Any other
		/// type writes nothing.
		/// </summary>
		private void SetSelectMarkerX(DisplayBase graph)
		{
			IEnumParameterArray markerTypeArray = m_data.SafeGet<IEnumParameterArray>("MarkerTypeEnum");

			if((MarkerDepInfos.MarkerType)markerTypeArray[m_selectedMarker.Value-1].Value == MarkerDepInfos.MarkerType.Normal)
			{
				m_markerXArray[m_selectedMarker.Value-1].Value = graph.Markers[m_selectedMarker.Value-1].X;
			}
			else if((MarkerDepInfos.MarkerType)markerTypeArray[m_selectedMarker.Value-1].Value == MarkerDepInfos.MarkerType.Delta)
			{
				// The reference returned is turned into a zero-based index by subtracting one
				// before the absolute-position lookup.
				int refMarkerIndex = m_dataHandler.GetMarkerReference(m_selectedMarker.Value-1) - 1;
				double refMarkerPosition;
				refMarkerPosition = m_dataHandler.GetMarkerAbsXPosition(refMarkerIndex);
				m_markerXArray[m_selectedMarker.Value-1].Value = graph.Markers[m_selectedMarker.Value-1].X - refMarkerPosition;
			}
		}

		#endregion

		#endregion
	}
}
