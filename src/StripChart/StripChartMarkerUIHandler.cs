/*
 * Keeps the marker parameters in the data dictionary in step with the strip chart graph, and
 * formats the selected marker's Y value. The constructor connects two graph events through the
 * view container's EventConnectionManager and caches the parameters the handlers need.
 * SelectMarkerXChanged turns the graph's on-screen x index into a sample index in MarkerXPosition,
 * and SelectMarkerNumChanged copies the graph's selected marker into SelectedMarker.
 * GetMarkerAbsYValue copies the raw Y value of the selected marker into the display and SCPI
 * arrays and returns its formatted text.
 */
using System;
using System.Windows.Forms;

using Keysight.SA.Data;
using Agilent.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Presentation;
using Agilent.SA.GpsaTypes;    //NameStrings
using Agilent.SA.Measurements;
using Agilent.SAPhysics;
using Agilent.SA.Physics;       
using Agilent.SA.Types;        //Enums
using Agilent.TMFramework;

using Agilent.SA.Vsa;   //NameParams
using Agilent.SA.Vsa.GeneralPurpose.UI.ObjectModel;

namespace Agilent.SA.Measurements.StripChart
{
    /// <summary>
    /// User Interface handler of marker in StripChart measuremnet
    /// </summary>
    public class StripChartMarkerUIHandler
    {
        // Attribute
        IDataDictionary m_dataDict;
        StripChartViewContainer m_viewContainer;
        StripChartGraph m_stripChartGraph;
        IIntParameter m_selectedMarker;
        IDoubleParameterArray m_markerXIndexArray;
        ITimeParameter m_schMaxDuration;
        ITimeParameter m_MeasTime;
        ITimeParameter m_ScalePerDiv;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="view">View container</param>
        /// <param name="data">Refers to localDataDictionary</param>
        public StripChartMarkerUIHandler(StripChartViewContainer view, IDataDictionary data)
        {
            m_viewContainer = view;
            m_dataDict = data;
            // The graph reference is taken once, so the result view and its graph must already
            // exist when this handler is constructed.
            m_stripChartGraph = m_viewContainer.StripChartResultView.StripChartGraph;

            // Tie the notification events of the graph to appropriate event handlers
            m_viewContainer.EventConnectionManager.Add(m_stripChartGraph, SelectMarkerXChanged, "SelectMarkerXChanged");
            m_viewContainer.EventConnectionManager.Add(m_stripChartGraph, SelectMarkerNumChanged, "SelectMarkerNumChanged");

            // These parameters are cached because every graph notification reads them.
            m_markerXIndexArray = m_dataDict.SafeGet<IDoubleParameterArray>("MarkerXPosition");
            m_selectedMarker = m_dataDict.SafeGet<IIntParameter>("SelectedMarker");
            m_schMaxDuration = m_dataDict.SafeGet<ITimeParameter>(NameStrings.SchMaxDuration);
            m_MeasTime = m_dataDict.SafeGet<ITimeParameter>(Agilent.SA.Names.MeasTime);
            m_ScalePerDiv = m_dataDict.SafeGet<ITimeParameter>(NameStrings.XScalePerDiv);
        }

        /// <summary>
        /// Select marker xchanged
        /// </summary>
        /// <param name="sender">Object of who send this event</param>
        /// <param name="e">Event Argument</param>
        private void SelectMarkerXChanged(object sender, EventArgs e)
        {
            int index = m_selectedMarker.Value - 1;

            // Gives the last sample index of the whole chart. For example, a 100 s maximum
            // duration and a 0.1 s measurement time give 1000 samples, so the last index is 999.
            // The int cast truncates any fraction.
            int currentMaxIndex = (int)(m_schMaxDuration.Value / m_MeasTime.Value) - 1;
            // The visible width is ten divisions, so this is the number of samples across it. For
            // example, 5 s per division times 10, divided by 0.1 s, gives 500.
            int xAxisRightMostSampleIndex = (int)(m_ScalePerDiv.Value * 10 / m_MeasTime.Value);
            
            // Lines up the right edge of the view with the last sample, so the graph's left-based
            // XIndex becomes an index into the whole record. With the numbers above, XIndex 499
            // gives 999 - (500 - 500) = 999, and XIndex 0 gives 999 - 499 = 500.
            m_markerXIndexArray[index].Value = currentMaxIndex - (xAxisRightMostSampleIndex -
                                                (m_stripChartGraph.Markers[index].XIndex + 1));
        }

        /// <summary>
        /// Select marker num changed.
        /// </summary>
        /// <param name="sender">Object of who send this event</param>
        /// <param name="e">Event Argument</param>
        private void SelectMarkerNumChanged(object sender, EventArgs e)
        {
            // Both marker panels subscribe to SelectedMarker's AfterValueChanged, so this write
            // can rebind their keys to the newly selected marker.
            m_selectedMarker.Value = m_stripChartGraph.SelectedMarker;
        }

        /// <summary>
        /// Get Marker absolute value
        /// </summary>
        /// <returns>Absolute value of marker</returns>
        public string GetMarkerAbsYValue()
        {
            IDoubleParameterArray dataAbsValue = m_dataDict["MarkerYValue"] as IDoubleParameterArray;
            IMarkerYParameterArray markerYValue = m_dataDict["MarkerY"] as IMarkerYParameterArray;
            IImpedanceParameter imp = (IImpedanceParameter)m_dataDict["Impedance"];
            IAmplitudeUnitParameter yAxisUnit = (IAmplitudeUnitParameter)m_dataDict["Y Axis Unit"];
            IAmplitudeParameterArray markerYScpiValue = (IAmplitudeParameterArray)m_dataDict[NameStrings.MarkerYScpi];

            IIntParameter selMarker = (IIntParameter)m_dataDict["SelectedMarker"];
            int index = selMarker.Value - 1;

            // The unit and impedance are set before the value, so the formatted text uses the
            // current Y axis unit and impedance.
            markerYValue[index].AmplitudeUnit = yAxisUnit;
            markerYValue[index].Impedance = imp;
						// The same raw value goes to both the display array and the SCPI array, so
						// the two stay equal for this marker.
						markerYValue[index].Value = dataAbsValue[index].Value;
            markerYScpiValue[index].Value = dataAbsValue[index].Value;

            // The format string is replaced only while FormattedValue is read and is restored
            // afterwards, so the parameter's stored format does not change.
            string prevFormat = markerYValue[index].FormatString;
            // The override applies only when the graph's Y axis uses a linear unit whose type is
            // not watts, and it appends the unit's name after the number.
            if (m_viewContainer.StripChartResultView.StripChartGraph.IsYLinUnit() &&
				Measurements.EmiUtilities.GetYUnitType(yAxisUnit) != YUnitType.W)
			{
				//set the format if the unit is A or V
				markerYValue[index].FormatString = "{0:A4} " + yAxisUnit;
			} 

            string strValue = markerYValue[index].FormattedValue;
            markerYValue[index].FormatString = prevFormat;
            return strValue;
        }

    }
}
