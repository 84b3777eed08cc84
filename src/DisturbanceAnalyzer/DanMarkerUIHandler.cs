/*
 * Keeps the marker parameters in the data dictionary in step with the graph, and formats the
 * selected marker's Y readout. The constructor subscribes to the graph's marker-position and
 * marker-selection events through the view container's connection manager. Graph changes are then
 * copied into SelectedMarker and MarkerXPosition. GetMarkerAbsYValue copies the selected marker's
 * stored Y into the display and SCPI parameters, applies the current unit and impedance, and
 * returns the formatted text.
 */
using Agilent.SA.Application;
using Agilent.SA.AppResource;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.ConformanceLimits;
using Agilent.SA.Types;
using Keysight.SA.Data;
using System;

namespace Agilent.SA.Measurements.DisturbanceAnalyzer
{
    public class DanMarkerUIHandler
    {
        IDataDictionary m_dataDict;
        DanViewContainer m_viewContainer;
        DanGraph m_danGraph;

        protected SAListParameterArray<float> m_resultTraceArray; 
        protected IDoubleParameter m_xRefLevel;
        protected ITimeParameter m_xScalePerDiv;
        protected ITimeParameter m_usedCaptureTime;
        protected IDoubleParameter m_danMaxDuration;
        protected IIntParameter m_acqPoints;
        protected IIntParameter m_markerZoomNum;

        protected IDoubleParameterArray m_prevXScalePerDiv;
        protected IDoubleParameterArray m_prevXRef;

        IIntParameter m_selectedMarker;
        IDoubleParameterArray m_markerXIndexArray;

        public DanMarkerUIHandler(DanViewContainer view, IDataDictionary data)
        {
            m_viewContainer = view;
            m_dataDict = data;
            m_danGraph = m_viewContainer.DanResultView.DanGraph;

            m_viewContainer.EventConnectionManager.Add(m_danGraph, new EventHandler(SelectMarkerXChanged), "SelectMarkerXChanged");
            m_viewContainer.EventConnectionManager.Add(m_danGraph, new EventHandler(SelectMarkerNumChanged), "SelectMarkerNumChanged");

            m_markerXIndexArray = m_dataDict.SafeGet<IDoubleParameterArray>("MarkerXPosition");
            m_selectedMarker = m_dataDict.SafeGet<IIntParameter>("SelectedMarker");
        }

        private void SelectMarkerXChanged(object sender, EventArgs e)
        {
            // SelectedMarker is 1-based and the arrays are 0-based: marker 1 maps to index 0, and
            // a value of 0 would give index -1.
            int markerIndex = m_selectedMarker.Value - 1;
            m_markerXIndexArray[markerIndex].Value = m_danGraph.Markers[markerIndex].XIndex;
        }

        private void SelectMarkerNumChanged(object sender, EventArgs e)
        {            
            // Stores the graph's marker number as is; both handlers then read it back as the
            // 1-based SelectedMarker.
            m_selectedMarker.Value = m_danGraph.SelectedMarker;
        }

        public string GetMarkerAbsYValue()
        {
            IDoubleParameterArray yValue = m_dataDict["MarkerYValue"] as IDoubleParameterArray;
            IMarkerYParameterArray markerY = m_dataDict["MarkerY"] as IMarkerYParameterArray;
            IImpedanceParameter impedance = (IImpedanceParameter)m_dataDict["Impedance"];
            IAmplitudeUnitParameter spectrumAmplUnits = (IAmplitudeUnitParameter)m_dataDict[NameStrings.YAxisUnit];
            IAmplitudeParameterArray markerYScpi = (IAmplitudeParameterArray)m_dataDict[NameStrings.MarkerYScpi];

            IIntParameter selectedMarker = (IIntParameter)m_dataDict["SelectedMarker"];

            // The same 1-based to 0-based conversion as SelectMarkerXChanged: marker 2 reads and
            // writes index 1 of each array.
            int markerIndex = selectedMarker.Value - 1;
            // Unit and impedance are set before the value so that FormattedValue renders in the
            // current Y-axis unit.
            markerY[markerIndex].AmplitudeUnit = spectrumAmplUnits;
            markerY[markerIndex].Impedance = impedance;
            
            markerY[markerIndex].Value = yValue[markerIndex].Value;
            markerYScpi[markerIndex].Value = yValue[markerIndex].Value;

            // The format is swapped only for the FormattedValue read and restored afterwards, so
            // the parameter keeps its usual format elsewhere.
            string prevFormat = markerY[markerIndex].FormatString;
            // Linear Y units whose type is not LogW use the {0:A4} format followed by the unit
            // name. All other units keep the existing format.
            if (m_viewContainer.DanResultView.DanGraph.IsYLinUnit() && EmiUtilities.GetYUnitType(spectrumAmplUnits) != YUnitType.LogW)
            {
                markerY[markerIndex].FormatString = "{0:A4} " + spectrumAmplUnits;
            }
            string value = markerY[markerIndex].FormattedValue;
            markerY[markerIndex].FormatString = prevFormat;
            return value;
        }
    }
}
