/*
 * Binds the measurement's marker parameters, keeps them in step with the front panel, and draws
 * each marker's position and readout text on the graphs that show each marker trace. The
 * constructor binds the parameters, subscribes to selected-marker, per-marker trace and per-marker
 * state changes, and sets up every graph's markers, in that order. Hard-key methods and change
 * handlers edit parameters, end the active input where needed and ask the data handler to flag the
 * display for update. UpdateMarkers then walks every marker under DataObject.SyncRoot and draws it
 * in polar form on a ConstellationGraph or as symbol/value points on other graphs. Marker numbers
 * in SelectedMarker are 1-based, while marker arrays and graph marker lists are 0-based.
 */
using Agilent.SA.Application;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using System;
using System.Collections;
using System.Windows.Forms;
using Xsa.Presentation.DrawEngineBase;
using DataObject = Keysight.SA.Data.DataObject;
using MarkerMode = Agilent.SA.Graph.MarkerMode;

namespace Agilent.SA.Measurements.EdgeEvm
{
    /// <summary>
    /// Handles the display side of Edge EVM markers; marker values themselves come from
    /// EdgeEvmMarkerDataHandler.
    /// </summary>
    public class EdgeEvmMarkerUIHandler
    {
        #region data members
        private IDataDictionary m_data;
        private EdgeEvmViewContainer m_viewContainer;
        private EdgeEvmMarkerDataHandler m_dataHandler;
        /// <summary>
        /// Keys are MarkerTrace values and values are the DisplayBase graph for that trace, as
        /// GetTargetDisplay and InitializeGraphs read it; shared with the view container.
        /// </summary>
        private Hashtable m_graphToMarkerTable;

        // Data objects
        private IDoubleParameterArray m_markerX;
        /// <summary>
        /// Holds a 1-based marker number, so every array lookup with it subtracts 1.
        /// </summary>
        private IIntParameter m_selectedMarker;
        /// <summary>
        /// Per-marker type; MarkerDepInfos.MarkerType.Off hides the marker on all graphs in
        /// UpdateIndexedMarker.
        /// </summary>
        private IEnumParameterArray m_markerType;
        /// <summary>
        /// Per-marker trace; its value chooses which graph in m_graphToMarkerTable draws that
        /// marker.
        /// </summary>
        private IEnumParameterArray m_markerTrace;
        private IBooleanParameterArray m_markerState;
        private IEnumParameter m_viewSwitch;
        #endregion data members

        #region construction
        public EdgeEvmMarkerUIHandler(EdgeEvmMeasurement theMeas, EdgeEvmViewContainer viewContainer, EdgeEvmMarkerDataHandler dataHandler)
        {
            m_viewContainer = viewContainer;
            m_graphToMarkerTable = viewContainer.GraphToMarkerTable;
            m_data = theMeas.DataDictionary;
            m_dataHandler = dataHandler;

            // Binding must come first because InitializeEvents indexes m_markerTrace and
            // m_markerState, which are null until bound.
            InitializeDataObjects();
            InitializeEvents();
            InitializeGraphs();
        }

        /// <summary>
        /// Each parameter is found in the measurement's data dictionary by its string name; the
        /// array parameters hold one entry per marker, indexed 0 to MARKER_NUM - 1.
        /// </summary>
        private void InitializeDataObjects()
        {
            m_markerX = (IDoubleParameterArray)DicUtil.SafeBind(m_data, "MarkerXValue", typeof(IDoubleParameterArray));
            m_selectedMarker = (IIntParameter)DicUtil.SafeBind(m_data, "SelectedMarker", typeof(IIntParameter));
            m_markerType = (IEnumParameterArray)DicUtil.SafeBind(m_data, "MarkerTypeEnum", typeof(IEnumParameterArray));
            m_markerTrace = (IEnumParameterArray)DicUtil.SafeBind(m_data, "MarkerTraceEnum", typeof(IEnumParameterArray));
            m_markerState = (IBooleanParameterArray)DicUtil.SafeBind(m_data, "MarkerState", typeof(IBooleanParameterArray));
            m_viewSwitch = (IEnumParameter)DicUtil.SafeBind(m_data, "ViewSwitch", typeof(IEnumParameter));
        }

        private void InitializeEvents()
        {
            m_viewContainer.EventConnectionManager.Add(m_selectedMarker, new EventHandler(SelectedMarker_ValueChanged));
            EventHandler markerTraceEventHandler = new EventHandler(MarkerTrace_ValueChanged);
            EventHandler markerStateEventHandler = new EventHandler(MarkerState_ValueChanged);
            // One trace handler and one state handler instance are shared by every marker entry,
            // so a handler cannot tell markers apart by handler identity.
            for (int i = 0; i < EdgeEvmMarkerDataHandler.MARKER_NUM; i++)
            {
                m_viewContainer.EventConnectionManager.Add(m_markerTrace[i], markerTraceEventHandler);
                m_viewContainer.EventConnectionManager.Add(m_markerState[i], markerStateEventHandler);
            }
        }

        private void InitializeGraphs()
        {
            DisplayBase display;

            foreach (DictionaryEntry pair in m_graphToMarkerTable)
            {
                display = (DisplayBase)pair.Value;
                // External format lets UpdateIndexedMarker write the three readout lines through
                // FormatedString.
                display.MarkerReadOut.FirstLineText.UseExternalFormat = true;
                display.MarkerReadOut.SecondLineText.UseExternalFormat = true;
                display.MarkerReadOut.ThirdLineText.UseExternalFormat = true;

                for (int i = 0; i < EdgeEvmMarkerDataHandler.MARKER_NUM; i++)
                {
                    // Every marker on every graph is attached to that graph's first trace.
                    display.Markers[i].TraceData = display.Traces[0];
                    // Each marker's default reference is the next marker number and the last one
                    // wraps to marker 1; with four markers, markers 1, 2 and 3 reference 2, 3 and
                    // 4, and marker 4 references 1.
                    if (i != EdgeEvmMarkerDataHandler.MARKER_NUM -1)
                    {
                        display.Markers[i].RefNumber = i + 2;
                    }
                    else
                    {
                        display.Markers[i].RefNumber = 1;
                    }
                }
            }
        }
        #endregion construction

        #region public methods
        /// <summary>
        /// Opens the marker soft panel with fixed panel arguments. If no marker is on yet, it turns
        /// on the selected marker and first moves it to a trace the current view can show.
        /// </summary>
        public void MarkerHKeyPressed()
        {
            m_viewContainer.PanelBase.SetContext(
              new SoftPanelActivationInfo(
                  typeof(MarkerPanelInfo),
                  new object[]
                      {
                          new int[] { 10508, 10553, 10553, 10553, 10560, 10561 },
                          new int[] { 10557 },
                          new int[] { 10526, 10526, 10526, 10526, 10526, 10526, 10526, 10526, 10526, 10526, 10526, 10526, 10526 },
                          new int[] { 10558, 10558, 10558, 10558, 10558, 10558, 10558, 10558, 10558, 10558, 10558, 10558, 10558 },
                          typeof(MarkerTracePanelInfo),
                          true,
                          10559,
                      }));
            // Marker states are changed only when every marker is off; otherwise the hard key just
            // opens the panel and syncs.
            if (!m_dataHandler.IsAnyMarkerOn)
            {
                if (!IsMarkerTraceValidForView())
                {
                    // The trace is corrected before the state is set, so the marker is turned on
                    // against a trace the current view accepts.
                    m_markerTrace[m_selectedMarker.Value - 1].Value = ViewToDefaultMarkerTrace();
                }
                m_markerState[m_selectedMarker.Value - 1].Value = true;
            }
            SyncAllFpInputAndDisplay();
        }

        public void PeakSearchHKeyPressed()
        {
            // Passes the 1-based selected marker number; OnMarkerMax keeps it 1-based.
            OnMarkerMax(m_selectedMarker.Value);
        }
        #endregion public methods

        #region private methods
        /// <summary>
        /// Takes the marker from SelectedMarker (1-based), unlike GetTraceByIndex, which takes a
        /// 0-based index.
        /// </summary>
        private MarkerTrace GetTraceSelected()
        {
            int index = m_selectedMarker.Value;
            MarkerTrace selectedTrace = (MarkerTrace)m_markerTrace[index - 1].Value;
            return selectedTrace;
        }

        private MarkerTrace GetTraceByIndex(int index)
        {
            MarkerTrace selectedTrace = (MarkerTrace)m_markerTrace[index].Value;
            return selectedTrace;
        }

        private bool GetMarkerStateSelected()
        {
            int markIndex = m_selectedMarker.Value;
            bool onOrOff = m_markerState[markIndex - 1].Value;
            return onOrOff;
        }

        private bool GetMarkerStateByIndex(int index)
        {
            bool onOrOff = m_markerState[index].Value;
            return onOrOff;
        }

        /// <summary>
        /// Looks up the graph by the marker's current trace; the Hashtable indexer returns null for
        /// a trace with no graph, and UpdateIndexedMarker returns early in that case.
        /// </summary>
        private DisplayBase GetTargetDisplay(int markerIndex)
        {
            MarkerTrace selectedTrace = GetTraceByIndex(markerIndex);
            return (DisplayBase)m_graphToMarkerTable[selectedTrace];
        }

        /// <summary>
        /// Location and Summary views accept only the Constellation trace; every other view accepts
        /// only the nine IqTime, IqPolar and Demod traces and their error and error-spectrum forms.
        /// For example, a marker on IqTime while the Summary view is shown is invalid, and
        /// MarkerHKeyPressed moves it to Constellation.
        /// </summary>
        private bool IsMarkerTraceValidForView()
        {
            MarkerTrace selectedTrace = GetTraceSelected();
            if ((ViewSelectType)m_viewSwitch.Value == ViewSelectType.LocationView
                || (ViewSelectType)m_viewSwitch.Value == ViewSelectType.SummaryView)
            {
                if (selectedTrace == MarkerTrace.Constellation)
                {
                    return true;
                }
                return false;
            }
            else
            {
                switch (selectedTrace)
                {
                    case MarkerTrace.IqTime:
                    case MarkerTrace.IqTimeError:
                    case MarkerTrace.IqTimeErrorSpectrum:
                    case MarkerTrace.IqPolar:
                    case MarkerTrace.IqPolarError:
                    case MarkerTrace.IqPolarErrorSpectrum:
                    case MarkerTrace.Demod:
                    case MarkerTrace.DemodError:
                    case MarkerTrace.DemodErrorSpectrum:
                        return true;
                    default:
                        break;
                }
            }
            return false;
        }

        /// <summary>
        /// Each trace returned here passes IsMarkerTraceValidForView for the same view:
        /// Constellation for Location and Summary, IqTime for the other views.
        /// </summary>
        private MarkerTrace ViewToDefaultMarkerTrace()
        {
            if ((ViewSelectType)m_viewSwitch.Value == ViewSelectType.LocationView
                || (ViewSelectType)m_viewSwitch.Value == ViewSelectType.SummaryView)
            {
                return MarkerTrace.Constellation;
            }
            return MarkerTrace.IqTime;
        }

        private void SetActiveFunction()
        {
            // With no active function there is nothing to point at the marker's X value, so this
            // step is skipped.
            if (m_viewContainer.ActiveFunction != null)
            {
                m_viewContainer.ActiveFunction.SelectedObject = m_markerX[m_selectedMarker.Value - 1];
            }
        }

        private void RefreshGraphs()
        {
            foreach (DictionaryEntry pair in m_graphToMarkerTable)
            {
                ((DisplayBase)pair.Value).Invalidate(false);
            }
        }

        /// <summary>
        /// Shared final step of the hard keys and change handlers: it points the active function at
        /// the selected marker's X value and then asks the data handler to flag the display for
        /// update.
        /// </summary>
        private void SyncAllFpInputAndDisplay()
        {
            SetActiveFunction();
            m_dataHandler.SetStatusForUpdate();
        }

        /// <summary>
        /// This method updates all markers readout
        /// </summary>
        public void UpdateMarkers()
        {
            // The lock covers the whole loop, so all markers are read under one hold of
            // DataObject.SyncRoot; the graphs are repainted after it is released.
            lock (DataObject.SyncRoot)
            {
                for (int i = 0; i < EdgeEvmMarkerDataHandler.MARKER_NUM; i++)
                {
                    UpdateIndexedMarker(i);
                }
            }
            RefreshGraphs();
        }

        /// <summary>
        /// Draws marker index (0-based) on the graph for its trace and hides it on every other
        /// graph. Only the selected marker writes readout text, its reference marker is placed, and
        /// all other markers only get a position.
        /// </summary>
        protected virtual void UpdateIndexedMarker(int index)
        {
            DisplayBase selectedDisplay = GetTargetDisplay(index);
            if (selectedDisplay == null)
            {
                return;
            }

            // Computed once because it both hides the marker on every graph in the loop below and
            // ends the method early.
            bool isMarkerOff = m_markerType[index].Value.Equals(MarkerDepInfos.MarkerType.Off);
            foreach (DictionaryEntry pair in m_graphToMarkerTable)
            {
                DisplayBase currentDisplay = (DisplayBase)pair.Value;
                // The marker is turned off on every graph except its own, and on its own graph too
                // when its type is Off.
                if (!currentDisplay.Equals(selectedDisplay) || isMarkerOff)
                {
                    currentDisplay.Markers[index].Mode = MarkerMode.Off;
                    currentDisplay.Invalidate(false);
                }
            }

            if (isMarkerOff)
            {
                return;
            }

            // 1-based marker number used in readout labels such as "Mkr3".
            int markerIdx = index + 1;

            if (selectedDisplay is ConstellationGraph)
            {
                int markerWithDelta;
                double yValue;
                double refYValue;
                double markerUnitsValue;
                double deltaSymbols = 0.0;
                // Index of the selected marker
                markerWithDelta = m_dataHandler.GetSelectedMarker() - 1;

                if (index == markerWithDelta)  // Selected marker
                {
                    string markerValStr;

                    // A normal marker shows its absolute symbol index and complex value. A delta
                    // marker shows the differences from its reference: a marker at symbol 120 with
                    // its reference at symbol 100 gives deltaSymbols 20.
                    if (m_dataHandler.GetMarkerType(index) == MarkerDepInfos.MarkerType.Marker)  // Marker Type : Marker
                    {
                        selectedDisplay.Markers[index].Mode = MarkerMode.PolarMarkerOnDisplay;
                        markerUnitsValue = m_dataHandler.GetMarkerSymbolIndex(index);
                        yValue = m_dataHandler.GetMarkerComplexRealByMarkerIndex(index);
                        refYValue = m_dataHandler.GetMarkerComplexImagByMarkerIndex(index);
                        markerValStr = "Mkr" + markerIdx.ToString() + " ";
                    }
                    else
                    {
                        selectedDisplay.Markers[index].Mode = MarkerMode.PolarDeltaMarkerOnDisplay;
                        selectedDisplay.Markers[index].RefNumber = m_dataHandler.GetMarkerReference(index);

                        markerUnitsValue = m_dataHandler.GetMarkerSymbolIndex(index);
                        int refIndex = m_dataHandler.GetMarkerReference(index) - 1;
                        double refMarkerUnitsValue = m_dataHandler.GetMarkerSymbolIndex(refIndex);
                        deltaSymbols = markerUnitsValue - refMarkerUnitsValue;
                        // When the data handler rejects the marker/reference pair, both complex
                        // differences become NaN and the readout shows "---".
                        if (m_dataHandler.IsDeltaMarkerValid(index, refIndex))
                        {
                            yValue = m_dataHandler.GetMarkerComplexRealByMarkerIndex(index) - m_dataHandler.GetMarkerComplexRealByMarkerIndex(refIndex);
                            refYValue = m_dataHandler.GetMarkerComplexImagByMarkerIndex(index) - m_dataHandler.GetMarkerComplexImagByMarkerIndex(refIndex);
                        }
                        else
                        {
                            yValue = double.NaN;
                            refYValue = double.NaN;
                        }
                        markerValStr = "Δ" + "Mkr" + markerIdx.ToString() + " ";
                    }

                    // yValue holds the real part and refYValue the imaginary part; they fill the X
                    // and Y readout lines, and the symbol text is the absolute index for a normal
                    // marker or the delta for a delta marker.
                    GetMarkerReadoutTextPolar(index, yValue, refYValue, markerUnitsValue, deltaSymbols, 
                        out string xText, out string yText, out string markText);

                    // The symbol index is truncated to int; UpdatePolarMarkerPosition clamps
                    // positions outside the trace.
                    UpdatePolarMarkerPosition(index, (int)markerUnitsValue, selectedDisplay);

                    selectedDisplay.MarkerReadOut.FirstLineText.FormatedString = markerValStr + markText + " " + "symbols";
                    selectedDisplay.MarkerReadOut.SecondLineText.FormatedString = "X: " + xText;
                    selectedDisplay.MarkerReadOut.ThirdLineText.FormatedString = "Y: " + yText;
                }
                else if (index == m_dataHandler.GetMarkerReference(markerWithDelta) - 1)
                {
                    // This branch is for the selected marker's reference. It is drawn only when it
                    // is a normal marker; a reference of another type is not updated here.
                    if (m_dataHandler.GetMarkerType(index) == MarkerDepInfos.MarkerType.Marker)
                    {
                        selectedDisplay.Markers[index].Mode = MarkerMode.PolarMarkerOnDisplay;
                        markerUnitsValue = m_dataHandler.GetMarkerSymbolIndex(index);

                        UpdatePolarMarkerPosition(index, (int)markerUnitsValue, selectedDisplay);
                    }
                }
                else
                {
                    // Markers that are neither selected nor the reference only get a position;
                    // their mode is not set here.
                    markerUnitsValue = m_dataHandler.GetMarkerSymbolIndex(index);

                    UpdatePolarMarkerPosition(index, (int)markerUnitsValue, selectedDisplay);
                }
            }
            else
            {
                // On non-constellation graphs the marker's trace sample index comes from the data
                // handler, truncated to int.
                selectedDisplay.Markers[index].XIndex = (int)m_dataHandler.GetMarkerXIndex(index);
                double xVal;
                double yVal;
                int markerWithDelta = m_dataHandler.GetSelectedMarker() - 1;

                if (index == markerWithDelta)  // Selected marker
                {
                    string markerValStr;
                    string xValStr;
                    string yValStr;
                    string unit;

                    // A normal marker shows its symbol index and absolute value. A delta marker
                    // also places its reference marker on this graph.
                    if (m_dataHandler.GetMarkerType(index) == MarkerDepInfos.MarkerType.Marker)
                    {
                        selectedDisplay.Markers[index].Mode = MarkerMode.MarkerOnDisplay;
                        yVal = m_dataHandler.GetMarkerAbsYPosition(index);
                        xVal = m_dataHandler.GetMarkerSymbolIndex(index);
                        markerValStr = "Mkr" + markerIdx.ToString() + " ";
                        selectedDisplay.Markers[index].X = xVal;
                        selectedDisplay.Markers[index].Y = yVal;
                    }
                    else
                    {
                        selectedDisplay.Markers[index].Mode = MarkerMode.DeltaMarkerOnDisplay;
                        selectedDisplay.Markers[index].RefNumber = m_dataHandler.GetMarkerReference(index);

                        int refIndex = m_dataHandler.GetMarkerReference(index) - 1;
                        double xAbsVal = m_dataHandler.GetMarkerSymbolIndex(index);
                        double xRefVal = m_dataHandler.GetMarkerSymbolIndex(refIndex);
                        double yAbsVal = m_dataHandler.GetMarkerAbsYPosition(index);
                        double yRefVal = m_dataHandler.GetMarkerAbsYPosition(refIndex);
                        selectedDisplay.Markers[index].X = xAbsVal;
                        selectedDisplay.Markers[refIndex].X = xRefVal;
                        selectedDisplay.Markers[index].Y = yAbsVal;
                        selectedDisplay.Markers[refIndex].Y = yRefVal;

                        // The X delta is always reported, but the Y delta becomes NaN ("---") when
                        // the data handler rejects the pair. For example, a marker at symbol 50
                        // with value 2.0 and a reference at symbol 30 with value 1.5 reads "ΔMkr…
                        // 20 symbols" and "0.50000".
                        if (m_dataHandler.IsDeltaMarkerValid(index, refIndex))
                        {
                            yVal = yAbsVal - yRefVal;
                        }
                        else
                        {
                            yVal = double.NaN;
                        }
                        xVal = xAbsVal - xRefVal;
                        markerValStr = "Δ" + "Mkr" + markerIdx.ToString() + " ";
                    }
                    // First readout line is the label plus symbol text, second is the value plus a
                    // unit chosen from the marker's trace.
                    GetMarkerReadoutText(index, xVal, yVal,
                                        out xValStr, out yValStr, out unit);
                 
                    selectedDisplay.MarkerReadOut.FirstLineText.FormatedString = markerValStr + xValStr + " " + "symbols";
                    selectedDisplay.MarkerReadOut.SecondLineText.FormatedString = yValStr + unit;
                }
                else if (index == m_dataHandler.GetMarkerReference(markerWithDelta) - 1)
                {
                    // When the selected marker's reference is itself a delta marker, its own
                    // reference point is also placed on this graph.
                    if (m_dataHandler.GetMarkerType(index) == MarkerDepInfos.MarkerType.Marker)
                    {
                        selectedDisplay.Markers[index].Mode = MarkerMode.MarkerOnDisplay;
                        selectedDisplay.Markers[index].X = m_dataHandler.GetMarkerSymbolIndex(index);
                        selectedDisplay.Markers[index].Y = m_dataHandler.GetMarkerAbsYPosition(index);
                    }
                    else if (m_dataHandler.GetMarkerType(index) == MarkerDepInfos.MarkerType.Delta)
                    {
                        selectedDisplay.Markers[index].Mode = MarkerMode.DeltaMarkerOnDisplay;
                        int refIndex = m_dataHandler.GetMarkerReference(index) - 1;
                        selectedDisplay.Markers[index].X = m_dataHandler.GetMarkerSymbolIndex(index);
                        selectedDisplay.Markers[refIndex].X = m_dataHandler.GetMarkerSymbolIndex(refIndex);
                        selectedDisplay.Markers[index].Y = m_dataHandler.GetMarkerAbsYPosition(index);
                        selectedDisplay.Markers[refIndex].Y = m_dataHandler.GetMarkerAbsYPosition(refIndex);
                    }
                }
                else
                {
                    // Other markers only get their symbol and value position.
                    selectedDisplay.Markers[index].X = m_dataHandler.GetMarkerSymbolIndex(index);
                    selectedDisplay.Markers[index].Y = m_dataHandler.GetMarkerAbsYPosition(index);
                }
            }

            // Each target graph is told the data handler's selected marker number, which is
            // 1-based.
            selectedDisplay.SelectedMarker = m_dataHandler.GetSelectedMarker();
        }

        /// <summary>
        /// Demod, DemodError and DemodErrorSpectrum traces use degrees and all others use percent.
        /// Values are printed to five decimals (0.123456 gives "0.12346"), symbols use default
        /// formatting, and NaN prints as "---".
        /// </summary>
        private void GetMarkerReadoutText(int index, double symbolVal, double yVal,
                                        out string symbolValStr,out string yValStr, out string unit)
        {
            if (m_markerTrace[index].Value.Equals(MarkerTrace.Demod)
                || m_markerTrace[index].Value.Equals(MarkerTrace.DemodError)
                || m_markerTrace[index].Value.Equals(MarkerTrace.DemodErrorSpectrum))
            {
                unit = "°";
            }
            else
            {
                unit = "%";
            }

            if (!double.IsNaN(yVal))
            {
                yValStr = yVal.ToString("F5");
            }
            else
            {
                yValStr = "---";
            }

            if (!double.IsNaN(symbolVal))
            {
                symbolValStr = symbolVal.ToString();
            }
            else
            {
                symbolValStr = "---";
            }

        }

        /// <summary>
        /// Real and imaginary parts print to five decimals. The symbol text is the absolute index
        /// for a normal marker and the symbol difference for any other type, and NaN prints as
        /// "---" in every field.
        /// </summary>
        private void GetMarkerReadoutTextPolar(int index, double xVal, double yVal, double symbolVal, double deltaSymbolVal,
                                              out string xValStr, out string yValStr, out string symbolValStr)
        {
            if (!double.IsNaN(xVal))
            {
                xValStr = xVal.ToString("F5");
            }
            else
            {
                xValStr = "---";
            }

            if (!double.IsNaN(yVal))
            {
                yValStr = yVal.ToString("F5");
            }
            else
            {
                yValStr = "---";
            }

            if (m_dataHandler.GetMarkerType(index) == MarkerDepInfos.MarkerType.Marker)
            {
                if (!double.IsNaN(symbolVal))
                {
                    symbolValStr = symbolVal.ToString();
                }
                else
                {
                    symbolValStr = "---";
                }
            }
            else
            {
                if (!double.IsNaN(deltaSymbolVal))
                {
                    symbolValStr = deltaSymbolVal.ToString();
                }
                else
                {
                    symbolValStr = "---";
                }
            }
        }

        /// <summary>
        /// Set marker position to edge when marker value is negative or larger than Trace Length.
        /// </summary>
        /// <param name="markerIndex">Marker's Index</param>
        /// <param name="symbolVal">Marker's current symbol value</param>
        /// <param name="graph">DisplayBase</param>
        private void UpdatePolarMarkerPosition(int markerIndex, int symbolVal, DisplayBase graph)
        {
            // Integer division: a trace length of 200 or 201 gives 100, so symbols 0 to 99 are
            // drawn at their own complex value.
            int traceTotalLength = m_dataHandler.GetTraceLengthInSymbol(MarkerTrace.Constellation);
            int halfTraceTotalLength = traceTotalLength / 2;

            // A negative symbol puts the marker at trace values 0 and 1. A symbol past the bound,
            // such as 150 with a length of 200, is drawn at the complex value of symbol 99.
            if (symbolVal < 0)
            {
                graph.Markers[markerIndex].X = m_dataHandler.GetTraceValue(MarkerTrace.Constellation, 0);
                graph.Markers[markerIndex].Y = m_dataHandler.GetTraceValue(MarkerTrace.Constellation, 1);
            }
            else if (symbolVal > halfTraceTotalLength - 1)
            {
                graph.Markers[markerIndex].X = m_dataHandler.GetMarkerComplexRealBySymbolIndex(halfTraceTotalLength - 1);
                graph.Markers[markerIndex].Y = m_dataHandler.GetMarkerComplexImagBySymbolIndex(halfTraceTotalLength - 1);
            }
            else
            {
                graph.Markers[markerIndex].X = m_dataHandler.GetMarkerComplexRealByMarkerIndex(markerIndex);
                graph.Markers[markerIndex].Y = m_dataHandler.GetMarkerComplexImagByMarkerIndex(markerIndex);
            }
        }
        #endregion private methods

        #region event handler
        private void SelectedMarker_ValueChanged(object sender, EventArgs e)
        {
            // The work runs through SafeBeginInvoke on the view container instead of directly in
            // the handler.
            ControlsHelper.SafeBeginInvoke(m_viewContainer, new MethodInvoker(() =>
            {
                // Ends the pending input only if the active function is editing the newly selected
                // marker's X value.
                EndInputActiveFunction(m_selectedMarker.Value);
                SyncAllFpInputAndDisplay();
            }));
        }

        private void MarkerState_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(m_viewContainer, new MethodInvoker(() =>
            {
                EndInputActiveFunction(m_selectedMarker.Value);
                SyncAllFpInputAndDisplay();
            }));
        }

        private void MarkerTrace_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(m_viewContainer, new MethodInvoker(() =>
            {
                int markIndex = m_selectedMarker.Value;
                // The sender is the marker trace parameter that changed; its PreviousValue finds
                // the graph the marker was drawn on, so it can be hidden there.
                IEnumParameter markerTraceNew = (IEnumParameter)sender;
                // The marker index is taken from SelectedMarker, not from which array entry raised
                // the event, and the old graph is touched only when that marker's type is not Off.
                if ((MarkerDepInfos.MarkerType)m_markerType[markIndex - 1].Value != MarkerDepInfos.MarkerType.Off)
                {
                    ((DisplayBase)m_graphToMarkerTable[markerTraceNew.PreviousValue]).Markers[markIndex - 1].Mode = MarkerMode.Off;
                }

                SyncAllFpInputAndDisplay();
            }));
        }

        /// <summary>
        /// To End Current Input For Selected Marker.
        /// </summary>
        /// <param name="markerIndex">Marker Index</param>
        private void EndInputActiveFunction(int markerIndex)
        {
            // Input is ended only when nothing is being typed and the active function targets this
            // marker's X value; markerIndex is 1-based.
            if (m_viewContainer.ActiveFunction != null && !m_viewContainer.ActiveFunction.InputInProgress()
               && (m_viewContainer.ActiveFunction.SelectedObject == m_markerX[markerIndex - 1]))
            {
                m_viewContainer.ActiveFunction.EndInput();
            }
        }

        /// <summary>
        /// Peak search
        /// </summary>
        /// <param name="markerIndex">Marker Index</param>
        private void OnMarkerMax(int markerIndex)
        {
            // The data handler moves the 1-based marker to the peak, and then any input on that
            // marker's X value is ended.
            ControlsHelper.SafeBeginInvoke(m_viewContainer, new MethodInvoker(() =>
            {

                m_dataHandler.OnMarkerMax(markerIndex);
                EndInputActiveFunction(markerIndex);

            }));
        }
        #endregion event handler
    }
}
