/*
 * Provides a two-key panel that chooses whether the selected marker sits on the RF envelope or the
 * RF spectrum trace. It binds to one element of the MarkerTraceEnum array, and it rebinds whenever
 * SelectedMarker changes, so the keys always act on the marker in use.
 */
using System;

using Keysight.SA.Data;
using Agilent.SA.Application;

using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.IbspMeasurement
{
    /// <summary>
    /// Select trace panel for selecting the trace of the selected marker.
    /// </summary>
    public class SelectTracePanel : OneOfNSelectPanelInfo
    {
        private IIntParameter m_selectedMarker;
        private IEnumParameterArray m_markerTraceArray;

        public SelectTracePanel(IDataDictionary data)
            : this(data, null)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dd"></param>
        /// <param name="args"></param>
        public SelectTracePanel(IDataDictionary dd, object[] args) :
            base(dd,
                Agilent.SA.Application.ResourceCatalog.SoftpanelResources.MarkerTraceTitle,
                new string[] { "RF Envelope",
                               "RF Spectrum"},
                42321,
                null,
                null)
        {
            m_selectedMarker = _dataDictionary.SafeGet<IIntParameter>("SelectedMarker");
            m_markerTraceArray = _dataDictionary.SafeGet<IEnumParameterArray>("MarkerTraceEnum");

            // Key order follows the label array passed to the base: index 0 is RF Envelope and
            // index 1 is RF Spectrum.
            this._keyList[0].ButtonData = MarkerTrace.Envelope;
            this._keyList[1].ButtonData = MarkerTrace.Spectrum;

            // SelectedMarker is one-based, so marker 2 binds array element 1.
            base.BindParameter(m_markerTraceArray[m_selectedMarker.Value - 1]);
            this.AddEventInfo(m_selectedMarker, new EventHandler(OnSelectedMarkerChanged), "AfterValueChanged", true);
        }

        private void OnSelectedMarkerChanged(object sender, EventArgs e)
        {
            // Rebinding on each change moves the keys to the new marker's trace entry; otherwise
            // they would keep editing the marker chosen at construction.
            base.BindParameter(m_markerTraceArray[m_selectedMarker.Value - 1]);
        }
    }
}
