using System;
using System.Diagnostics;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;

namespace Agilent.SA.Measurements.IbemMeasurement
{
    /// <summary>
    /// The Select Trace softpanel
    /// </summary>
    public class SelectTracePanel : OneOfNSelectPanelInfo
    {
        /// <summary>
        /// The currently selected marker
        /// </summary>
        private Keysight.SA.Data.IIntParameter m_selectedMarker;

        /// <summary>
        /// The markers trace enum array
        /// </summary>
        private Keysight.SA.Data.IEnumParameterArray m_markerTraceArray;

        public SelectTracePanel(SA.InstInterfaces.IDataDictionary data)
            : this(data, null)
        {
        }

        /// <summary>
        /// The Select Trace constructor
        /// </summary>
        /// <param name="dd">The data dictionary</param>
        /// <param name="args">The help context</param>
        public SelectTracePanel(SA.InstInterfaces.IDataDictionary dd, object[] args)
            : base(dd, SoftpanelResources.MarkerTraceTitle, new string[] { "RF Envelope", "RF Spectrum" }, 
                   42621, (object[])null, (Keysight.SA.Data.IParameter)null)
        {
            // Both parameters are read once here. Only the element index changes when the marker
            // selection changes.
            m_selectedMarker = _dataDictionary.SafeGet<Keysight.SA.Data.IIntParameter>("SelectedMarker");
            m_markerTraceArray = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameterArray>("MarkerTraceEnum");
            // Key order must match the label array passed to the base constructor: index 0 is RF
            // Envelope and index 1 is RF Spectrum.
            _keyList[0].ButtonData = MarkerTrace.RFEnvelope;
            _keyList[1].ButtonData = MarkerTrace.RFSpectrum;


            // Selected marker values are 1-based, so marker 1 binds to array element 0.
            BindParameter(m_markerTraceArray[m_selectedMarker.Value - 1]);
            // Hook up active marker change event
            AddEventInfo(m_selectedMarker, new EventHandler(OnSelectedMarkerChanged), "AfterValueChanged", true);
        }

        /// <summary>
        /// Rebinds the keys so they show and edit the trace of the newly selected marker.
        /// </summary>
        private void OnSelectedMarkerChanged(object sender, EventArgs e)
        {
            BindParameter(m_markerTraceArray[m_selectedMarker.Value - 1]);
        }

    }
}
