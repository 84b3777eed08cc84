/*
 * Keeps the log-plot graph, its marker table, the two-line marker readout and the band soft keys
 * in step with marker parameters held in a shared data dictionary. The constructor binds twelve
 * graph markers to the first trace, fetches the marker parameter arrays by name and subscribes to
 * graph, trace-refresh and selected-marker events. When the user drags a marker, its linear graph
 * X is turned into a log-scale frequency and handed to the marker data handler. On each trace
 * refresh the reverse mapping places every marker again, fills or blanks its table row and
 * rebuilds the readout under DataObject.SyncRoot, then SyncPanelsToDataObjects pushes the
 * selection outward. The selected marker parameter is read as one-based, while graph markers and
 * parameter arrays are indexed from zero.
 */
using System;
using System.Windows.Forms;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Keysight.SA.Data.Algorithm;
using Agilent.SA.Graph;
using Agilent.SA.Measurements;
using AppFramework;
using AppFramework.Graph;
using Agilent.SA.Application;
using xsa.Presentation;
using Agilent.SA.Utils;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Graph.DrawEngine.Shapes;
using Agilent.SA.Vsa.LTE.UI.ObjectModel;

namespace Agilent.SA.Measurements.LogPlot
{
    using DataObject = Keysight.SA.Data.DataObject;
    using MarkerMode = Agilent.SA.Graph.MarkerMode;
    /// <summary>
    /// Graph, table and panel side of the log-plot markers; positions and function results come
    /// from LogPlotMarkerDataHandler, and this class only reads them back and displays them.
    /// </summary>
    public class LogPlotUIMarkerHandler
    {
        private delegate void EventHandlerWithArgs(object sender, EventArgs e);

        /// <summary>
        /// The graph marker list and every per-marker parameter array are walked with this count,
        /// so each is indexed 0 to 11 here.
        /// </summary>
        private const int NUM_OF_MARKERS = 12;

        // Marker table columns:
        private const int NUM_COL = 0;
        private const int TYPE_COL = 1;
        private const int TRACE_COL = 2;
        private const int X_VALUE_COL = 3;
        private const int Y_VALUE_COL = 4;
        private const int FUNCTION_COL = 5;
        private const int WIDTH_COL = 6;
        private const int RESULT_COL = 7;

        /// <summary>
        /// Used only in the constructor to look up the parameters below by name.
        /// </summary>
        private IDataDictionary m_data;

        // Marker table stuff:
        private LogPlotViewContainer m_logPlotViewContainer = null;
        private DisplayBase m_logPlotGraph;
        private LogPlotMarkerTable m_markerTable;
        private LogPlotMarkerDataHandler m_markerDataHandler;
        /// <summary>
        /// Per-marker X and Y values; the X entry of the selected marker is what the active
        /// function edits.
        /// </summary>
        private IDoubleParameterArray m_markerXArray, m_markerYArray;
        /// <summary>
        /// Read as a one-based marker number; every array or graph lookup subtracts one from it.
        /// </summary>
        private IIntParameter m_selectedMarker;
        private IEnumParameterArray m_markerTypeArray;
        private IEnumParameterArray m_markerTraceArray;
        private IBooleanParameterArray m_markerStateArray;
        private IEnumParameterArray m_deltaMarkerScale;
        private IEnumParameterArray m_markerRmsNoiseTypeArray;
        private IDoubleParameterArray m_bandSpanArray;
        private IDoubleParameterArray m_bandRightArray;
        private IDoubleParameterArray m_bandLeftArray;
        /// <summary>
        /// Per-trace list parameters whose values are LogPlotListValue objects; indexed by trace
        /// number minus one to compare each trace's own offset range with the displayed one.
        /// </summary>
        private IListParameterArray m_traceArray;

        // Active function soft key strings:
        private static string MKR = "Mkr";
        /// <summary>
        /// Units used on the readout lines; DECADES and OCTAVES begin with a space because they are
        /// appended straight after a number.
        /// </summary>
        private static string DBC_PER_HZ = "dBc/Hz";
        private static string DB = "dB", DECADES = " decades", OCTAVES = " octaves";
        private static string DEG = "Deg", RAD = "rad", SEC = "s", DBC = "dBc", HZ = "Hz";

        // Marker table strings:
        private static string NONE = "N";
        /// <summary>
        /// Delta prefix for both the readout and the table type column, where the reference marker
        /// number follows it, for example Δ3.
        /// </summary>
        private static string DELTA = "Δ";
        private static string RESIDUAL_FM = "Residual FM", INTEG_NOISE = "Integ Noise", AVERAGE = "Average";
        private static string PER_DECADE = " / decade", PER_OCTAVE = " / octave";
        /// <summary>
        /// Short unit forms used only in the table Y column for peak markers; the longer PER_DECADE
        /// and PER_OCTAVE forms go to the readout.
        /// </summary>
        private static string PER_DECADE_SHORT = "/dec.", PER_OCTAVE_NOSPACE = "/octave";

        /// <summary>
        /// Start and stop of the displayed range; the graph X axis runs linearly between them while
        /// marker frequencies are mapped on a log scale, so the mapping needs both values positive
        /// and unequal.
        /// </summary>
        private IDoubleParameter m_startOffset;
        private IDoubleParameter m_stopOffset;
        private IBooleanParameter m_markerTableState;
        /// <summary>
        /// Serves as a formatter for the width column: a band span is written into it and its
        /// FormattedValue is read back.
        /// </summary>
        private IDoubleParameter m_multiplierHandler;

        /// <summary>
        /// Needs the view container's graph and marker table to exist already, since both are read
        /// from it before any parameter lookup.
        /// </summary>
        public LogPlotUIMarkerHandler(IDataDictionary dataContainer, LogPlotViewContainer parentMeasView, LogPlotMarkerDataHandler dataHandler)
        {
            m_data = dataContainer;

            m_logPlotViewContainer = parentMeasView;
            m_logPlotGraph = m_logPlotViewContainer.LogPlotResultControl.LogPlotGraph;
            m_markerTable = m_logPlotViewContainer.MarkerTableResultControl.MarkerTable;
            m_markerDataHandler = dataHandler;

            // Every marker starts on the first graph trace with a default reference to the next
            // marker number, so marker 1 (index 0) refers to marker 2 and marker 11 to marker 12;
            // delta markers get their actual reference on each trace refresh.
            for (int i = 0; i < NUM_OF_MARKERS; i++)
            {
                ((BasicMarker)m_logPlotGraph.Markers[i]).TraceData = m_logPlotGraph.Traces[0];
                if (i != (NUM_OF_MARKERS - 1))
                {
                    m_logPlotGraph.Markers[i].RefNumber = i + 2;
                }
                else // last marker refers to marker 1
                {
                    m_logPlotGraph.Markers[i].RefNumber = 1;
                }
            }
            m_logPlotGraph.IsCustomerMarker = true;
            // Both readout lines use external format, so the graph shows the FormatedString text
            // built in LogPlotGraphView_TraceRefreshed.
            m_logPlotGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            m_logPlotGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
            // Graph-side selection and drag events flow into the parameters; trace refresh flows
            // the parameters back out to the graph, table and readout.
            m_logPlotGraph.SelectMarkerNumChanged += LogPlotGraph_SelectMarkerNumChanged;
            m_logPlotGraph.SelectMarkerXChanged += LogPlotGraph_SelectMarkerXChanged;
            m_logPlotViewContainer.TraceRefreshed += LogPlotGraphView_TraceRefreshed;

            m_markerXArray = m_data.SafeGet<IDoubleParameterArray>("MarkerXValue");
            m_markerYArray = m_data.SafeGet<IDoubleParameterArray>("MarkerYValue");
            m_selectedMarker = m_data.SafeGet<IIntParameter>("SelectedMarker");
            m_markerTypeArray = m_data.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
            m_markerTraceArray = m_data.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
            m_markerStateArray = m_data.SafeGet<IBooleanParameterArray>("MarkerState");
            m_deltaMarkerScale = m_data.SafeGet<IEnumParameterArray>(NameStrings.DeltaMarkerScale);
            m_markerRmsNoiseTypeArray = m_data.SafeGet<IEnumParameterArray>(NameStrings.MarkerRmsNoiseType);
            m_bandSpanArray = m_data.SafeGet<IDoubleParameterArray>(NameStrings.MarkerBandSpan);
            m_bandRightArray = m_data.SafeGet<IDoubleParameterArray>(NameStrings.MarkerBandRight);
            m_bandLeftArray = m_data.SafeGet<IDoubleParameterArray>(NameStrings.MarkerBandLeft);
            m_traceArray = m_data.SafeGet<IListParameterArray>("ResultTraceArray");
            m_startOffset = m_data.SafeGet<IDoubleParameter>(NameStrings.StartOffset);
            m_stopOffset = m_data.SafeGet<IDoubleParameter>(NameStrings.StopOffset);
            m_markerTableState = m_data.SafeGet<IBooleanParameter>(NameStrings.MarkerTable);
            m_multiplierHandler = m_data.SafeGet<IDoubleParameter>(NameStrings.MultiplierHandler);

            // The handler posts its work through SafeBeginInvoke, so selection changes reach the
            // active function on the view's thread.
            m_logPlotViewContainer.EventConnectionManager.Add(m_selectedMarker, OnSelectedMarkerChanged);
        }

        /// <summary>
        /// Hard key path: activates the selected marker without changing the soft key panel.
        /// </summary>
        public void MarkerHKeyPressed()
        {
            ActivateMarker();
        }

        /// <summary>
        /// Switches the soft panel to the marker function menu before the same activation the hard
        /// key does.
        /// </summary>
        public void MarkerFunctionKeyPressed()
        {
            m_logPlotViewContainer.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(LogPlotMarkerFunctionPanelInfo)));
            ActivateMarker();
        }

        /// <summary>
        /// Turns on the selected marker only when every marker is off, so a press does not add a
        /// marker while another is showing; either way the active function is pointed at the
        /// selected marker's X value for entry.
        /// </summary>
        public void ActivateMarker()
        {
            if (! m_markerDataHandler.IsAnyMarkerOn)
            {
                // turn on the current marker if no other marker is on
                m_markerStateArray[m_selectedMarker.Value - 1].Value = true;
            }
            m_logPlotViewContainer.ActiveFunction.SelectedObject = m_markerXArray[m_selectedMarker.Value - 1];
        }

        /// <summary>
        /// Copies the graph's selection into the parameter, which is watched by
        /// OnSelectedMarkerChanged.
        /// </summary>
        private void LogPlotGraph_SelectMarkerNumChanged(object sender, EventArgs args)
        {
            m_selectedMarker.Value = m_logPlotGraph.SelectedMarker;
        }

        /// <summary>
        /// Converts a dragged marker's linear graph X into a frequency on the log scale between
        /// start and stop offset.
        /// </summary>
        private void LogPlotGraph_SelectMarkerXChanged(object sender, EventArgs args)
        {
            int dataIndex = m_selectedMarker.Value - 1;

            // Example: start 10, stop 1e6, X at 500005 gives position (500005 - 10) / 999990 =
            // 0.5, exponent 0.5 * log10(1e5) + log10(10) = 3.5, so about 3162 is stored.
            double markerPosition = (m_logPlotGraph.Markers[dataIndex].X - m_startOffset.Value) / (m_stopOffset.Value - m_startOffset.Value);
            double markerExponent = ((markerPosition) * (Math.Log10(m_stopOffset.Value / m_startOffset.Value)) + Math.Log10(m_startOffset.Value));


            // Only the data handler is updated here; the graph marker itself is placed again from
            // the stored value on the next trace refresh.
            m_markerDataHandler.SetMarkerAbsXPosition(dataIndex, Math.Pow(10, markerExponent));
        }

        private void LogPlotGraphView_TraceRefreshed(object sender, EventArgs args)
        {
            // Sync the graph, marker table, and front panel when the graph indicates
            // a trace refresh, which should be whenever enough data has been retrieved. Aka TheMeasuredCallback.
            lock (DataObject.SyncRoot)
            {
                // Each marker is handled independently; markers that are on are positioned and
                // shown, markers that are off are hidden and their table rows cleared.
                for (int i = 0; i < NUM_OF_MARKERS; i++)
                {
                    if (m_markerStateArray[i].Value) // if this marker is on
                    {
                        // A type that is neither normal nor delta leaves the marker mode
                        // unchanged.
                        if (m_markerDataHandler.GetMarkerType(i) == MarkerDepInfos.MarkerType.Normal)
                        {
                            ((BasicMarker)m_logPlotGraph.Markers[i]).Mode = MarkerMode.NormalMarker;
                        }
                        else if (m_markerDataHandler.GetMarkerType(i) == MarkerDepInfos.MarkerType.Delta)
                        {
                            // The data handler's reference replaces the default next-marker
                            // reference set in the constructor.
                            m_logPlotGraph.Markers[i].RefNumber = m_markerDataHandler.GetMarkerReference(i);
                            ((BasicMarker)m_logPlotGraph.Markers[i]).Mode = MarkerMode.DeltaMarker;
                        }
                        // set marker width to wing mode
                        if (m_markerDataHandler.GetMarkerFunctionType(i) == MarkerFunctionType.Peaks)
                        {
                            // A peaks function has no band, so the wings are hidden.
                            m_logPlotGraph.Markers[i].WidthVisible = false;
                        }
                        else
                        {
                            m_logPlotGraph.Markers[i].WidthVisible = true;
                            m_logPlotGraph.Markers[i].WingFullHeight = true;
                            // Wings are graph-axis distances: the left one spans band left to the
                            // marker, the right one the marker to band right.
                            m_logPlotGraph.Markers[i].LeftWidth = ConvertLogWidthToDisplayWidth(
                                                                                                m_markerDataHandler.GetBandLeft(i),
                                                                                                m_markerDataHandler.GetMarkerAbsXPosition(i));

                            m_logPlotGraph.Markers[i].RightWidth = ConvertLogWidthToDisplayWidth(
                                                                                                 m_markerDataHandler.GetMarkerAbsXPosition(i),
                                                                                                 m_markerDataHandler.GetBandRight(i));

                        }
                        // Inverse of LogPlotGraph_SelectMarkerXChanged: with start 10 and stop
                        // 1e6, a marker at 3162 gives log10(316.2) / log10(1e5) = 2.5 / 5 = 0.5,
                        // and the next step places it at the axis midpoint, 500005.
                        double markerPosition =  Math.Log10(
                            m_markerDataHandler.GetMarkerAbsXPosition(i) /
                            m_startOffset.Value) / Math.Log10(
                                m_stopOffset.Value /
                                m_startOffset.Value);

                        m_logPlotGraph.Markers[i].X =
                                m_startOffset.Value +
                                (m_stopOffset.Value - m_startOffset.Value) * markerPosition;

                        // Marker trace numbers are one-based; the list value of that trace carries
                        // the offset range it was measured over.
                        LogPlotListValue selectedTraceObj =
                                (LogPlotListValue)m_traceArray[m_markerDataHandler.GetMarkerTrace(i) - 1].Value;
                        if (selectedTraceObj.StartOffset != m_startOffset.Value ||
                            selectedTraceObj.StopOffset != m_stopOffset.Value)
                        {
                            // if the log range of the selected trace is not the same as the primary trace
                            // disable the Y value of the marker: changing the trace will result in to different y value
                            m_logPlotGraph.Markers[i].Y = Double.NaN;
                        }
                        else
                        {
                            m_logPlotGraph.Markers[i].Y =
                                m_markerDataHandler.GetMarkerAbsYPosition(i);
                        }
                        ((BasicMarker)m_logPlotGraph.Markers[i]).TraceData = m_logPlotGraph.Traces[(int)m_markerTraceArray[i].Value - 1];

                        // Rows are written only while the table is shown, and rewritten on every
                        // refresh.
                        if (m_markerTableState.Value) // if marker table state is displayed
                        {
                            UpdateMarkerTable(i);
                        } // end if marker table state is displayed
                    }
                    else // marker[i] state is off
                    {
                        // With the table shown, each column's visible text is emptied, its
                        // DataTable cell set to DBNull and the trace number reset to 0.
                        m_logPlotGraph.Markers[i].Mode = MarkerMode.NoMarker; // turn off this marker

                        if (m_markerTableState.Value) // reset marker tables to blank
                        {
                            m_markerTable.Data.MarkerTable.Rows[i][TYPE_COL] = System.DBNull.Value;
                            m_markerTable.MrkTraceCol.TraceNum[i] = 0;
                            m_markerTable.Data.MarkerTable.Rows[i][TRACE_COL] = System.DBNull.Value;
                            m_markerTable.MrkXCol.SetText("", i);
                            m_markerTable.Data.MarkerTable.Rows[i][X_VALUE_COL] = System.DBNull.Value;
                            m_markerTable.MrkYCol.SetText("", i);
                            m_markerTable.Data.MarkerTable.Rows[i][Y_VALUE_COL] = System.DBNull.Value;
                            m_markerTable.MrkFuncCol.SetText("", i);
                            m_markerTable.Data.MarkerTable.Rows[i][FUNCTION_COL] = System.DBNull.Value;
                            m_markerTable.MrkWidthCol.SetText("", i);
                            m_markerTable.Data.MarkerTable.Rows[i][WIDTH_COL] = System.DBNull.Value;
                            m_markerTable.MrkResCol.SetText("", i);
                            m_markerTable.Data.MarkerTable.Rows[i][RESULT_COL] = System.DBNull.Value;
                        }
                    } // end if marker state is off
                } // end for each marker

                // When no entry is being typed, the active function's input is ended on every
                // refresh; an entry in progress is left alone.
                if (!m_logPlotViewContainer.ActiveFunction.InputInProgress())
                {
                    m_logPlotViewContainer.ActiveFunction.EndInput();
                }

                // With every marker off, the readout text is not rebuilt.
                if (m_markerDataHandler.IsAnyMarkerOn)
                {
                    int selectedMarker = m_selectedMarker.Value - 1;
                    string mkrDeltaMarkerStr = "";
                    string mkrDeltaMarkerUnit = "";
                    string mkrYValueUnit = "";
                    // Normal markers read Mkr<n> with dBc/Hz; delta markers read ΔMkr<n> with dB,
                    // and the log and octave scales also add an X unit, so delta marker 3 on the
                    // octave scale gives ΔMkr3 with unit octaves and Y unit dB / octave.
                    if (m_markerTypeArray[selectedMarker].Value.Equals(MarkerDepInfos.MarkerType.Normal))
                    {
                        mkrDeltaMarkerStr = MKR + m_selectedMarker.Value.ToString() + " ";
                        mkrYValueUnit = DBC_PER_HZ;
                    }
                    else if (m_markerTypeArray[selectedMarker].Value.Equals(MarkerDepInfos.MarkerType.Delta))
                    {
                        mkrDeltaMarkerStr = DELTA + MKR + m_selectedMarker.Value.ToString() + " ";
                        mkrYValueUnit = DB;
                        if (m_deltaMarkerScale[selectedMarker].Value.Equals(DeltaMarkerScale.Logarithmic))
                        {
                            mkrDeltaMarkerUnit = DECADES;
                            mkrYValueUnit = DB + PER_DECADE;
                        }
                        else if (m_deltaMarkerScale[selectedMarker].Value.Equals(DeltaMarkerScale.Octave))
                        {
                            mkrDeltaMarkerUnit = OCTAVES;
                            mkrYValueUnit = DB + PER_OCTAVE;
                        }
                    }
                    // Set on every refresh, so the suffix is empty again for normal markers and
                    // absolute-scale delta markers.
                    m_markerXArray[selectedMarker].FormattedValueSuffix = mkrDeltaMarkerUnit;

                    // A marker function overrides the Y unit chosen above: band takes the unit of
                    // its RMS noise type (a type not listed keeps the earlier unit), residual uses
                    // Hz and averaging dBc/Hz; peaks keeps the marker-type unit.
                    if (m_markerDataHandler.GetMarkerFunctionType(selectedMarker) == MarkerFunctionType.Band)
                    {
                        switch ((MarkerRmsNoiseType)m_markerRmsNoiseTypeArray[selectedMarker].Value)
                        {
                            case MarkerRmsNoiseType.PhaseDegree:
                                mkrYValueUnit = DEG;
                                break;
                            case MarkerRmsNoiseType.PhaseRadians:
                                mkrYValueUnit = RAD;
                                break;
                            case MarkerRmsNoiseType.TimeSec:
                                mkrYValueUnit = SEC;
                                break;
                            case MarkerRmsNoiseType.dBc:
                                mkrYValueUnit = DBC;
                                break;
                        }
                    }
                    else if (m_markerDataHandler.GetMarkerFunctionType(selectedMarker) == MarkerFunctionType.Residual)
                    {
                        mkrYValueUnit = HZ;
                    }
                    else if (m_markerDataHandler.GetMarkerFunctionType(selectedMarker) == MarkerFunctionType.Averaging)
                    {
                        mkrYValueUnit = DBC_PER_HZ;
                    }

                    // Relative delta scales show the raw X number followed by decades or octaves,
                    // for example ΔMkr3 1.5 octaves; other cases use the parameter's formatted
                    // value.
                    if (m_markerTypeArray[selectedMarker].Value.Equals(MarkerDepInfos.MarkerType.Delta) && 
                        !m_deltaMarkerScale[selectedMarker].Value.Equals(DeltaMarkerScale.Absolute))
                    {
                        m_logPlotGraph.MarkerReadOut.FirstLineText.FormatedString = mkrDeltaMarkerStr + m_markerXArray[selectedMarker].Value.ToString() + mkrDeltaMarkerUnit;
                    }
                    else
                    {
                        m_logPlotGraph.MarkerReadOut.FirstLineText.FormatedString = mkrDeltaMarkerStr + m_markerXArray[selectedMarker].FormattedValue;
                    }

                    // The Y unit is appended with no space in between.
                    m_logPlotGraph.MarkerReadOut.SecondLineText.FormatedString = m_markerYArray[selectedMarker].FormattedValue + mkrYValueUnit;
                }
            } // end lock

            // Runs after the lock is released; SyncPanelsToDataObjects takes the same lock itself.
            SyncPanelsToDataObjects();
        }

        /// <summary>
        /// Fills one table row from the data handler and parameter arrays; called only for markers
        /// that are on while the table is shown. Visible text is written through each column
        /// object, while the matching DataTable cell is set to DBNull for the X, Y, function, width
        /// and result columns.
        /// </summary>
        private void UpdateMarkerTable(int markerNum)
        {
            // Type column reads N for normal and Δ plus the reference number for delta, such as
            // Δ2; any other type leaves the cell as it was.
            if (m_markerDataHandler.GetMarkerType(markerNum) == MarkerDepInfos.MarkerType.Normal) // normal marker
            {
                m_markerTable.Data.MarkerTable.Rows[markerNum][TYPE_COL] = NONE;
            }
            else if (m_markerDataHandler.GetMarkerType(markerNum) == MarkerDepInfos.MarkerType.Delta) // delta marker
            {
                m_markerTable.Data.MarkerTable.Rows[markerNum][TYPE_COL] = DELTA + m_markerDataHandler.GetMarkerReference(markerNum);
            }
            // end delta marker

            int markerTrace = (int)(MarkerTraceEnum)m_markerTraceArray[markerNum].Value;
            // Trace numbers 1 to 3 take theme colors; any other number keeps plain yellow.
            System.Drawing.Color markerTraceColor = System.Drawing.Color.Yellow;
            switch (markerTrace)
            {
                case 1:
                    markerTraceColor = m_logPlotGraph.Themes.YellowColor;
                    break;
                case 2:
                    markerTraceColor = m_logPlotGraph.Themes.SkyBlueAnnotColor;
                    break;
                case 3:
                    markerTraceColor = m_logPlotGraph.Themes.VioletAnnotColor;
                    break;
            }

            m_markerTable.MrkTraceCol.TextColors[markerNum] = markerTraceColor;
            m_markerTable.MrkTraceCol.TraceNum[markerNum] = markerTrace;
            m_markerTable.Data.MarkerTable.Rows[markerNum][TRACE_COL] = markerTrace;

            // The X prefix is shown only for delta markers.
            m_markerTable.MrkXCol.ShowPrefix[markerNum] = m_markerTypeArray[markerNum].Value.Equals(MarkerDepInfos.MarkerType.Delta);
            // Same rule as the readout: relative delta scales show the raw number with decades or
            // octaves, other cases the formatted value.
            if (m_markerTypeArray[markerNum].Value.Equals(MarkerDepInfos.MarkerType.Delta) && 
                !m_deltaMarkerScale[markerNum].Value.Equals(DeltaMarkerScale.Absolute))
            {
                if (m_deltaMarkerScale[markerNum].Value.Equals(DeltaMarkerScale.Logarithmic))
                {
                    m_markerTable.MrkXCol.SetText(m_markerXArray[markerNum].Value.ToString() + DECADES, markerNum);
                }
                else if (m_deltaMarkerScale[markerNum].Value.Equals(DeltaMarkerScale.Octave))
                {
                    m_markerTable.MrkXCol.SetText(m_markerXArray[markerNum].Value.ToString() + OCTAVES, markerNum);
                }
            }
            else
            {
                m_markerTable.MrkXCol.SetText(m_markerXArray[markerNum].FormattedValue, markerNum);
            }
            m_markerTable.Data.MarkerTable.Rows[markerNum][X_VALUE_COL] = System.DBNull.Value;

            // With a band, residual or averaging function, the Y column shows the absolute level
            // with two decimals in dBc/Hz, such as -120.35 dBc/Hz, and the function, width and
            // result columns are filled.
            if (m_markerDataHandler.GetMarkerFunctionType(markerNum) !=
                MarkerFunctionType.Peaks)
            {
                m_markerTable.MrkYCol.ShowPrefix[markerNum] = false;
                m_markerTable.MrkYCol.SetText(m_markerDataHandler.GetMarkerAbsYPosition(markerNum).ToString("0.00") + " " + DBC_PER_HZ, markerNum);
                m_markerTable.Data.MarkerTable.Rows[markerNum][Y_VALUE_COL] = System.DBNull.Value;

                string functionString = "";
                if (m_markerDataHandler.GetMarkerFunctionType(markerNum) == MarkerFunctionType.Residual)
                {
                    functionString = RESIDUAL_FM;
                }
                else if (m_markerDataHandler.GetMarkerFunctionType(markerNum) == MarkerFunctionType.Band)
                {
                    functionString = INTEG_NOISE;
                }
                else
                {
                    // Every function that is neither residual nor band is labeled Average here.
                    functionString = AVERAGE;
                }
                m_markerTable.MrkFuncCol.SetText(functionString, markerNum);
                m_markerTable.Data.MarkerTable.Rows[markerNum][FUNCTION_COL] = System.DBNull.Value;

                // This changes the shared multiplier parameter's value, not only its text, before
                // its formatted value is read.
                m_multiplierHandler.Value = m_bandSpanArray[markerNum].Value;
                m_markerTable.MrkWidthCol.SetText(m_multiplierHandler.FormattedValue, markerNum);
                m_markerTable.Data.MarkerTable.Rows[markerNum][WIDTH_COL] = System.DBNull.Value;

                // Uses the same unit mapping as the readout's second line; a band noise type not
                // listed leaves the suffix empty.
                string resultSuffix = "";
                if (m_markerDataHandler.GetMarkerFunctionType(markerNum) == MarkerFunctionType.Band)
                {
                    switch ((MarkerRmsNoiseType)m_markerRmsNoiseTypeArray[markerNum].Value)
                    {
                        case MarkerRmsNoiseType.PhaseDegree:
                            resultSuffix = DEG;
                            break;
                        case MarkerRmsNoiseType.PhaseRadians:
                            resultSuffix = RAD;
                            break;
                        case MarkerRmsNoiseType.TimeSec:
                            resultSuffix = SEC;
                            break;
                        case MarkerRmsNoiseType.dBc:
                            resultSuffix = DBC;
                            break;
                    }
                }
                else if (m_markerDataHandler.GetMarkerFunctionType(markerNum) == MarkerFunctionType.Residual)
                {
                    resultSuffix = HZ;
                }
                else if (m_markerDataHandler.GetMarkerFunctionType(markerNum) == MarkerFunctionType.Averaging)
                {
                    resultSuffix = DBC_PER_HZ;
                }
                m_markerTable.MrkResCol.SetText(m_markerYArray[markerNum].FormattedValue + " " + resultSuffix, markerNum);
                m_markerTable.Data.MarkerTable.Rows[markerNum][RESULT_COL] = System.DBNull.Value;
            }
            else
            // marker function is off: blank out those rows
            {
                // Peak markers show the marker Y value with dBc/Hz, or dB, dB/dec. or dB/octave
                // for delta markers, for example -3.10 dB/octave.
                string suffix = DBC_PER_HZ;
                if (m_markerTypeArray[markerNum].Value.Equals(MarkerDepInfos.MarkerType.Delta))
                {
                    suffix = DB;
                    if (m_deltaMarkerScale[markerNum].Value.Equals(DeltaMarkerScale.Logarithmic))
                    {
                        suffix = DB + PER_DECADE_SHORT;
                    }
                    else if (m_deltaMarkerScale[markerNum].Value.Equals(DeltaMarkerScale.Octave))
                    {
                        suffix = DB + PER_OCTAVE_NOSPACE;
                    }
                }

                m_markerTable.MrkYCol.ShowPrefix[markerNum] = m_markerTypeArray[markerNum].Value.Equals(MarkerDepInfos.MarkerType.Delta);
                m_markerTable.MrkYCol.SetText(m_markerYArray[markerNum].FormattedValue + " " + suffix, markerNum);
                m_markerTable.Data.MarkerTable.Rows[markerNum][Y_VALUE_COL] = System.DBNull.Value;
                m_markerTable.MrkFuncCol.SetText("", markerNum);
                m_markerTable.Data.MarkerTable.Rows[markerNum][FUNCTION_COL] = System.DBNull.Value;
                m_markerTable.MrkWidthCol.SetText("", markerNum);
                m_markerTable.Data.MarkerTable.Rows[markerNum][WIDTH_COL] = System.DBNull.Value;
                m_markerTable.MrkResCol.SetText("", markerNum);
                m_markerTable.Data.MarkerTable.Rows[markerNum][RESULT_COL] = System.DBNull.Value;
            }
        }

        /// <summary>
        /// Pushes the selected marker number to the graph and, while shown, to the table, numbers
        /// the table's first column 1 to 12, and refreshes the band soft keys of the current panel.
        /// </summary>
        private void SyncPanelsToDataObjects()
        {
            lock (DataObject.SyncRoot)
            {
                m_logPlotGraph.SelectedMarker = m_selectedMarker.Value;

                if (m_markerTableState.Value)
                {
                    m_markerTable.MrkNumCol.SelectNum = m_selectedMarker.Value;
                    m_markerTable.MrkNumCol.SelectColor = m_logPlotGraph.Themes.SelectColor;

                    for (int i = 0; i < NUM_OF_MARKERS; i++)
                    {
                        m_markerTable.Data.MarkerTable.Rows[i][NUM_COL] = i + 1;
                    }
                }

                m_logPlotGraph.SelectedMarker = m_selectedMarker.Value;

                // Only the band adjust panel is updated, with left band on soft key 1 and right
                // band on soft key 2; either key info may be null and is then skipped.
                SoftPanelInfo panelInfo = m_logPlotViewContainer.PanelBase.CurrentContextInfo;
                if (panelInfo is LogPlotBandAdjustPanelInfo)
                {
                    ISoftKeyInfo leftBandKeyInfo = panelInfo.CurrentSoftkeyInfo(1);
                    if (leftBandKeyInfo != null)
                    {
                        leftBandKeyInfo.DataText = m_bandLeftArray[m_selectedMarker.Value - 1].FormattedValue;
                        leftBandKeyInfo.ApplyProperties();
                    }
                    ISoftKeyInfo rightBandKeyInfo = panelInfo.CurrentSoftkeyInfo(2);
                    if (rightBandKeyInfo != null)
                    {
                        rightBandKeyInfo.DataText = m_bandRightArray[m_selectedMarker.Value - 1].FormattedValue;
                        rightBandKeyInfo.ApplyProperties();
                    }
                }
            }

            // Repaint is requested after the lock is released.
            m_logPlotGraph.Invalidate(false);
        }

        /// <summary>
        /// Turns a frequency interval into a distance on the linear graph axis: both ends become
        /// display point indexes and their difference is scaled by the axis span per point. If
        /// DISPLAY_POINTS were 1001 with start 10 and stop 1e6, one point is 999.99 wide and an
        /// index gap of 100 gives 99999.
        /// </summary>
        private double ConvertLogWidthToDisplayWidth(double leftFreq, double rightFreq)
        {
            double leftIndex = LogPlotMeasurement.ConvertFreqToIndex(m_startOffset.Value, m_stopOffset.Value, leftFreq);
            double rightIndex = LogPlotMeasurement.ConvertFreqToIndex(m_startOffset.Value, m_stopOffset.Value, rightFreq);

            double displayWidth = (m_stopOffset.Value - m_startOffset.Value) / (LogPlotMeasurement.DISPLAY_POINTS - 1);

            return (rightIndex - leftIndex) * displayWidth;
        }

        /// <summary>
        /// While an entry is being typed, the active function keeps its current object, so typed
        /// input is not moved to another marker; otherwise it follows the new selection.
        /// </summary>
        private void OnSelectedMarkerChanged(object sender, EventArgs args)
        {
            m_logPlotViewContainer.SafeBeginInvoke(new MethodInvoker(delegate
            {
                if (m_logPlotViewContainer != null && !m_logPlotViewContainer.ActiveFunction.InputInProgress())
                {
                    m_logPlotViewContainer.ActiveFunction.SelectedObject = m_markerXArray[m_selectedMarker.Value - 1];
                }
            }));
        }
    }
}
