/*
 * Handles the marker and peak-search hardkeys for a PvT view by setting the soft-panel context,
 * changing marker parameters, and pointing the view's active function at the selected marker's X
 * value. The selected marker is read from the 1-based "SelectedMarker" parameter and used as index
 * minus one into 0-based parameter arrays. Peak search delegates the move to MarkerDataHandler.
 * Disposing removes marker parameters from the container's EventConnectionManager and nulls all
 * three references.
 */
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.MarkerDepInfos;
using System;

namespace Agilent.SA.Measurements.PvT1xev
{
	public class MarkerUIHandler : IDisposable
	{
		/// <summary>
		/// The shared dictionary, the marker data handler and the view container. They are set in
		/// the constructor and set to null by Dispose.
		/// </summary>
		private IDataDictionary m_data;
		private MarkerDataHandler m_dataHandler;
		private PvTViewContainer m_pvtViewContainer;

		public MarkerUIHandler(IDataDictionary dataContainer, PvTViewContainer parentMeasView, MarkerDataHandler markerDataHandler)
		{
			m_data = dataContainer;
			m_dataHandler = markerDataHandler;
			m_pvtViewContainer = parentMeasView;
			BindEvents();
		}

		private void BindEvents()
		{
			
			IIntParameter ip = m_data.SafeGet<IIntParameter>("SelectedMarker");
			IEnumParameterArray etypearray = m_data.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
			IIntParameterArray rfcncarray  = m_data.SafeGet<IIntParameterArray>("ReferenceTo");
		}

		/// <summary>
		/// Runs only while the container, its connection manager and the dictionary all exist. It
		/// removes the selected-marker parameter and elements 0 to 11 of the type and reference
		/// arrays, so both arrays need at least 12 entries.
		/// </summary>
		private void UnBindEvents()
		{
			if (m_pvtViewContainer != null
				&& m_pvtViewContainer.EventConnectionManager != null
				&& m_data != null)
			{
				IIntParameter ip = m_data.SafeGet<IIntParameter>("SelectedMarker");
				m_pvtViewContainer.EventConnectionManager.Remove(ip);
				
				IEnumParameterArray etypearray = m_data.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
				IIntParameterArray rfcncarray = m_data.SafeGet<IIntParameterArray>("ReferenceTo");
				for (int i = 0; i < 12; i++)
				{
					m_pvtViewContainer.EventConnectionManager.Remove(etypearray[i]);
					m_pvtViewContainer.EventConnectionManager.Remove(rfcncarray[i]);
				}
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// The fields are nulled whether or not disposing is true. A second Dispose therefore skips
		/// UnBindEvents, because the container guard fails.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				UnBindEvents();
			}

			m_data = null;
			m_dataHandler = null;
			m_pvtViewContainer = null;
		}

		public void MarkerHKeyPressed()
		{
			// The panel context is set first, so the marker panel opens even when a later lookup
			// returns early.
			m_pvtViewContainer.PanelBase.SetContext(new SoftPanelActivationInfo(
				typeof(MarkerPanelInfo), new object[]{
                new int[]	{28833,				// help all;
								28834, 28834, 28834, 28842, 28843 }, 
                new int[]	{28838 },	// context;
                new int[]	{28839, 28839, 28839, 28839, 28839, 28839, 28839, 28839, 28839, 28839, 28839, 28839, 28839}, // Help Mkr 1 - 12
                new int[]	{28840, 28840, 28840, 28840, 28840, 28840, 28840, 28840, 28840, 28840, 28840, 28840, 28840},	// Help Mkr Rfrc 1 - 12
                typeof(MarkerTracePanelInfo), true, 28841
            }));

            var activeMarker = m_data.SafeGet<IIntParameter>("SelectedMarker");
            if (activeMarker == null)
                return;

            // Turns on the selected marker only when no marker is on. For example, with
            // SelectedMarker 3, markerStateArr[2] is set true.
            if (m_dataHandler.IsAnyMarkerOn == false)
            {
                var markerStateArr = m_data.SafeGet<IBooleanParameterArray>("MarkerState");
                if (markerStateArr == null)
                    return;

			    var selectedMarkerButtonState = markerStateArr[activeMarker.Value - 1];
                selectedMarkerButtonState.Value = true;
            }

			var selectedMarkerButtonX = m_data.SafeGet<IDoubleParameterArray>("MarkerXValue");
			if (selectedMarkerButtonX == null)
				return;

			// Makes the active function edit the selected marker's X value, using the same 1-based
			// to 0-based index mapping.
			m_pvtViewContainer.ActiveFunction.SelectedObject = selectedMarkerButtonX[activeMarker.Value - 1];


		}
		public void PeakSearchHKeyPressed()
		{
				m_pvtViewContainer.PanelBase.SetContext(new SoftPanelActivationInfo
				(typeof(BlankPanelInfo),new object[] { SoftpanelResources.PeakSearch, 28846 }));
				// The data handler moves its selected marker to the maximum, and the active
				// function is then pointed at that marker's X value.
				m_dataHandler.MarkerMax(m_dataHandler.GetSelectedMarker());
				SetMarkerActiveFunction();
		}

		private void MarkerTypeButton_Click(object sender, EventArgs e)
		{
			var button = sender as OneOfNSelectionButton;

			if (button == null)
				return;

			var markerTypeParamArr = m_data.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
			if (markerTypeParamArr == null)
				return;

			var activeMarker = m_data.SafeGet<IIntParameter>("SelectedMarker");
			if (activeMarker == null)
				return;

			// Normal, Delta and Fixed write the matching type into the selected marker's slot. Any
			// other ButtonData leaves the type unchanged but still resets the active function.
			switch((MarkerType)button.ButtonData)
			{
				case MarkerType.Normal:
					markerTypeParamArr[activeMarker.Value - 1].Value = MarkerType.Normal;
					break;
                case MarkerType.Delta:
					markerTypeParamArr[activeMarker.Value - 1].Value = MarkerType.Delta;
					break;
				case MarkerType.Fixed:
					markerTypeParamArr[activeMarker.Value - 1].Value = MarkerType.Fixed;
					break;
			}
			
			SetMarkerActiveFunction();

		}

		/// <summary>
		/// Reads "SelectedMarker" again on each call, so the active function follows the marker
		/// selected at that moment.
		/// </summary>
		private void SetMarkerActiveFunction()
		{
			var activeMarker = m_data.SafeGet<IIntParameter>("SelectedMarker");
			var selectedMarkerButtonX = m_data.SafeGet<IDoubleParameterArray>("MarkerXValue");
			m_pvtViewContainer.ActiveFunction.SelectedObject = selectedMarkerButtonX[activeMarker.Value - 1];
		}
	}
}
