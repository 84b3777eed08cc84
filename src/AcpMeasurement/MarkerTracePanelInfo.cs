/*
 * Offers a one-of-two choice of trace for the selected marker, RF Envelope or RF Spectrum, and
 * keeps that choice bound to the correct marker. The constructor gives the two keys their
 * MarkerTrace values and binds them to the selected marker's entry in the MarkerTraceEnum array.
 * Each later change of SelectedMarker rebinds the keys to the new marker's entry.
 */
using System;

using Agilent.SA.Graph;
using Agilent.SA.Utils;
using Agilent.SA.DataInterface;
using Agilent.SA.DataInterface.DAO;
using Agilent.SA.DataInterface.Models;
using Agilent.SA.Utils.Drawing;
using Agilent.SA.Utils.PopupNumberEntry;
using Agilent.SA.AppCommon;
using Agilent.SA.Measurements;
using Agilent.SA.Utils.EmbeddedResource;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Serialize;


namespace Agilent.SA.Measurements.AcpMeasurement
{
internal class MarkerTracePanelInfo : OneOfNSelectPanelInfo 
    { 
        IIntParameter m_selectedMarker;
        IEnumParameterArray m_markerTraceArray;

        public MarkerTracePanelInfo(IDataDictionary data):this(data, null)
        { }

        public MarkerTracePanelInfo(IDataDictionary data, object[] args):
            base(data,ResourceCatalog.SoftpanelResources.MarkerTraceTitle,new string[] {"RF Envelope", "RF Spectrum"}
            , 42119, null, null)
        {
            m_selectedMarker = _dataDictionary.SafeGet<IIntParameter>("SelectedMarker");
            m_markerTraceArray = _dataDictionary.SafeGet<IEnumParameterArray>("MarkerTraceEnum");

            _keyList[0].ButtonData = MarkerTrace.RFEnvelope;
            _keyList[1].ButtonData = MarkerTrace.RFSpec;

            // Markers count from 1, so SelectedMarker 3 binds element 2; OnSelectedMarkerChanged
            // uses the same index rule.
            BindParameter(m_markerTraceArray[m_selectedMarker.Value-1]);
            this.AddEventInfo(m_selectedMarker, OnSelectedMarkerChanged, "AfterValueChanged", true);
        }

        void OnSelectedMarkerChanged(object sender, EventArgs e)
        {
            BindParameter(m_markerTraceArray[m_selectedMarker.Value-1]);
        }
}
}
