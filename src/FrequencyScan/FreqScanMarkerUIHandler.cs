/*
 * Keeps the graph's marker selection and the data-dictionary marker parameters in step, and fills
 * in the selected marker's Y readout. The constructor resolves the graph, the marker data handler
 * and two parameters. It then registers handlers with the view container's event connection
 * manager for the graph's marker-number and marker-X events. Those handlers copy the graph's
 * selected marker into SelectedMarker, and that marker's XIndex into MarkerXPosition.
 * GetMarkerAbsYValue copies the selected marker's Y value, unit and impedance into MarkerY.
 */
using System;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

using Agilent.SA.Measurements;
using Agilent.SA.Types;


namespace Agilent.SA.Measurements.FrequencyScan
{

    public class FreqScanMarkerUIHandler
    {
        public delegate void PeakSearchDelegate(int markerNum);

        private IDataDictionary m_data;
        private FreqScanViewContainer m_viewContainer;
        private FreqScanMarkerDataHandler _markerDataHandler;
        private FreqScanGraph m_freqScanGraph;
        private IIntParameter m_selectedMarker;
        private IDoubleParameterArray m_markerXIndexArray;


        public FreqScanMarkerUIHandler(FreqScanViewContainer view)
        {
            this.m_viewContainer = view;

            this.m_data = m_viewContainer.DataDictionary;

            FreqScanMeasurement fsm = (view.Measurement as FreqScanMeasurement);
            if (fsm != null)
            {
                // The handler stays null when the measurement is not a FreqScanMeasurement, and
                // GetMarkerAbsYValue then returns without doing anything.
                _markerDataHandler = fsm.MarkerDataHandler;
            }

            this.m_freqScanGraph = this.m_viewContainer.FSGraphView.FreqScanGraph;

            m_viewContainer.EventConnectionManager.Add(this.m_freqScanGraph, new EventHandler(this.SelectMarkerXChanged), "SelectMarkerXChanged");
            m_viewContainer.EventConnectionManager.Add(this.m_freqScanGraph, new EventHandler(this.SelectMarkerNumChanged), "SelectMarkerNumChanged");

            m_selectedMarker = m_data.SafeGet<IIntParameter>("SelectedMarker");
            m_markerXIndexArray = m_data.SafeGet<IDoubleParameterArray>("MarkerXPosition");
        }

        private void SelectMarkerXChanged(object sender, EventArgs e)
        {
            // SelectedMarker is 1-based, so marker 1 maps to index 0 in both the graph's marker
            // list and the parameter array.
            int numMarker = m_selectedMarker.Value - 1;
            m_markerXIndexArray[numMarker].Value = this.m_freqScanGraph.Markers[numMarker].XIndex;
        }

        private void SelectMarkerNumChanged(object sender, EventArgs e)
        {
            // Copies the selection in one direction only, from the graph into the parameter.
            m_selectedMarker.Value = this.m_freqScanGraph.SelectedMarker;
        }

        public void GetMarkerAbsYValue()
        {
            // get the markers
            IDataDictionary d = m_viewContainer.DataDictionary;
            IDoubleParameterArray y = d["MarkerYValue"] as IDoubleParameterArray;
            IMarkerYParameterArray my = d["MarkerY"] as IMarkerYParameterArray;
            IImpedanceParameter zParam = d.SafeGet<IImpedanceParameter>("Impedance");
            IAmplitudeUnitParameter unit = d.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
            
            if (_markerDataHandler == null)
                return;

            // The index comes from the marker data handler, not from the SelectedMarker parameter.
            int selectedMarker = _markerDataHandler.GetSelectedMarker() - 1;

            // The unit and impedance are set alongside the value, so MarkerY has what it needs to
            // present the reading.
            my[selectedMarker].AmplitudeUnit = unit;
            my[selectedMarker].Impedance = zParam;
            my[selectedMarker].Value = y[selectedMarker].Value;

            // The format is overridden only for a Normal marker on a linear Y-unit graph whose
            // unit is not a voltage time-domain type. Otherwise the existing format string stays.
            if (_markerDataHandler.GetMarkerType(selectedMarker) == MarkerDepInfos.MarkerType.Normal && m_viewContainer.FSGraphView.FreqScanGraph.IsYLinUnit() && EmiUtilities.GetYUnitType(unit) != YUnitType.VoltageTimeDomain)
            {
                my[selectedMarker].FormatString = "{0:A4} " + unit;
            }
        }

        
    }
}
