/*
 * Links the marker parameters in a data dictionary and a marker data handler to nine result graphs
 * in a view container. The constructor collects the graphs, attaches every marker to a trace,
 * chains marker reference numbers and fetches the marker parameters by name. Each TraceRefreshed
 * event either redraws the enabled markers or switches all of them off, then forces one refresh of
 * every graph and points the active function back at the selected marker. The marker and
 * peak-search hard-key methods open soft panels whose buttons call back into the click handlers
 * here, and these pass the work to the data handler. The selected-marker parameter is 1-based, so
 * each array lookup subtracts one.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.AppCommon;
using Keysight.SA.AppCommon;
using Agilent.SA.Graph;
using Xsa.Presentation.DrawEngineBase;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Vsa;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api;
using Agilent.SA.Application;

namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    using MarkerMode = Agilent.SA.Graph.MarkerMode;
    using DataObject = Keysight.SA.Data.DataObject;
    /// <summary>
    /// Holds no marker values itself. Positions and readout values come from the data handler on
    /// each refresh, and on/off state and selection come from the shared parameter objects, so the
    /// graphs only mirror that state.
    /// </summary>
    public class WimaxOfdmaModAnalysisMarkerUIHandler
    {
        /// <summary>
        /// Dictionary from which the constructor fetches all marker parameters by name; it is not
        /// read again after construction.
        /// </summary>
        IDataDictionary m_data;
        /// <summary>
        /// Source of the nine graphs, the soft-panel host, the active function control and the
        /// TraceRefreshed event that drives every marker redraw.
        /// </summary>
        WimaxOfdmaModAnalysisViewContainer m_viewContainer;
        /// <summary>
        /// Kept as the WIMAX OFDMA subclass because the constructor casts the base handler passed
        /// in; a handler of any other type makes the constructor throw InvalidCastException.
        /// </summary>
        WimaxOfdmaModAnalysisMarkerDataHandler m_markerDataHandler;

        // graph resources
        ConstellationGraph m_iqPolarGraph;
        /// <summary>
        /// Four graphs share the IqErrorVsSymbolGraph type: error and power, each against
        /// subcarrier and against symbol.
        /// </summary>
        IqErrorVsSymbolGraph m_errorVsCarrGraph;
        IqErrorVsSymbolGraph m_errorVsSymbGraph;
        IqErrorVsSymbolGraph m_powerVsCarrGraph;
        IqErrorVsSymbolGraph m_powerVsSymbGraph;
        /// <summary>
        /// The absolute and differential flatness graphs share one type and are handled the same
        /// way in UpdateMarkerText.
        /// </summary>
        OfdmaSpectralFlatnessGraph m_absFlatnessGraph;
        OfdmaSpectralFlatnessGraph m_diffFlatnessGraph;
        OfdmaSpectrumGraph m_spectrumGraph;
        OfdmaWaveformGraph m_waveFormGraph;

        // data object
        IDoubleParameterArray m_markerXArray;
        IDoubleParameterArray m_markerXIndexArray;
        /// <summary>
        /// Per-marker lists of readout values, indexed like the other arrays by 0-based marker
        /// number.
        /// </summary>
        IListParameterArray m_markerYArray;
        /// <summary>
        /// Currently selected marker, stored 1-based; every array access in this class uses Value -
        /// 1.
        /// </summary>
        IIntParameter m_selectedMarker;
        /// <summary>
        /// Per-marker marker type, which MarkerDeltaButton_Click writes for the selected marker.
        /// </summary>
        IEnumParameterArray m_markerTypeArray;
        IEnumParameterArray m_markerTraceArray;
        IIntParameterArray m_relativeToArray;
        /// <summary>
        /// Per-marker on/off flags, read by UpdateMarker to decide between drawing and clearing
        /// each marker; MarkerHKeyPressed may set one of them.
        /// </summary>
        IBooleanParameterArray m_markerStateArray;
        IBooleanParameter m_markerCoupling;
        IListParameterArray m_traceArray;

        /// <summary>
        /// Reads graphs from the view container's nested views at once, so those views must already
        /// exist. Each of the nine graphs must have at least MARKER_NUM markers, each castable to
        /// BasicMarker, and at least one trace, or the setup loop throws.
        /// </summary>
        public WimaxOfdmaModAnalysisMarkerUIHandler(IDataDictionary data,
            WimaxOfdmaModAnalysisViewContainer viewContainer,
            MarkerDataHandlerBase markerDataHandler)
        {
            m_data = data;
            m_viewContainer = viewContainer;
            m_markerDataHandler = (WimaxOfdmaModAnalysisMarkerDataHandler)markerDataHandler;

            // set up graph resources
            m_iqPolarGraph = m_viewContainer.IqMeasuredPolarView.PolarResultControl.PolarGraph;
            m_errorVsCarrGraph = m_viewContainer.SymbolErrorQuadView.SubcarrierEvmControl.ErrorVsCarrGraph;
            m_errorVsSymbGraph = m_viewContainer.SymbolErrorQuadView.SymbolEvmControl.ErrorVsSymbGraph;
            m_powerVsCarrGraph = m_viewContainer.SymbolPowerQuadView.SubcarrierPowerControl.PowerVsCarrGraph;
            m_powerVsSymbGraph = m_viewContainer.SymbolPowerQuadView.SymbolPowerControl.PowerVsSymbGraph;
            m_absFlatnessGraph = m_viewContainer.SpectralFlatnessView.AbsFlatnessControl.AbsFlatnessGraph;
            m_diffFlatnessGraph = m_viewContainer.SpectralFlatnessView.DiffFlatnessControl.DiffFlatnessGraph;
            m_spectrumGraph = m_viewContainer.OfdmaSpectrumResultView.SpectrumResultControl.SpectrumGraph;
            m_waveFormGraph = m_viewContainer.OfdmaSpectrumResultView.WaveformResultControl.TimeDomainGraph;

            //Set markers to be attached to the top-most, most opaque trace
            for (int i = 0; i < WimaxOfdmaModAnalysisMarkerDataHandler.MARKER_NUM; i++)
            {
                ((BasicMarker)m_iqPolarGraph.Markers[i]).TraceData = m_iqPolarGraph.Traces[0];
                ((BasicMarker)m_errorVsCarrGraph.Markers[i]).TraceData = m_errorVsCarrGraph.Traces[0];
                ((BasicMarker)m_errorVsSymbGraph.Markers[i]).TraceData = m_errorVsSymbGraph.Traces[0];
                ((BasicMarker)m_powerVsCarrGraph.Markers[i]).TraceData = m_powerVsCarrGraph.Traces[0];
                ((BasicMarker)m_powerVsSymbGraph.Markers[i]).TraceData = m_powerVsSymbGraph.Traces[0];
                ((BasicMarker)m_absFlatnessGraph.Markers[i]).TraceData = m_absFlatnessGraph.Traces[0];
                ((BasicMarker)m_diffFlatnessGraph.Markers[i]).TraceData = m_diffFlatnessGraph.Traces[0];
                ((BasicMarker)m_spectrumGraph.Markers[i]).TraceData = m_spectrumGraph.Traces[0];
                ((BasicMarker)m_waveFormGraph.Markers[i]).TraceData = m_waveFormGraph.Traces[0];

                //Change RefNumber for attaching markers across graphs
                if (i != WimaxOfdmaModAnalysisMarkerDataHandler.MARKER_NUM - 1)
                {
                    // Marker i, shown to the user as number i + 1, gets reference number i + 2, so
                    // each marker points at the next one. If MARKER_NUM were 4, markers 0 to 3
                    // would get 2, 3, 4 and then 1 from the else branch.
                    m_iqPolarGraph.Markers[i].RefNumber = i + 2;
                    m_errorVsCarrGraph.Markers[i].RefNumber = i + 2;
                    m_errorVsSymbGraph.Markers[i].RefNumber = i + 2;
                    m_powerVsCarrGraph.Markers[i].RefNumber = i + 2;
                    m_powerVsSymbGraph.Markers[i].RefNumber = i + 2;
                    m_absFlatnessGraph.Markers[i].RefNumber = i + 2;
                    m_diffFlatnessGraph.Markers[i].RefNumber = i + 2;
                    m_spectrumGraph.Markers[i].RefNumber = i + 2;
                    m_waveFormGraph.Markers[i].RefNumber = i + 2;
                }
                else
                {
                    // The last marker wraps around to reference number 1, closing the chain back
                    // to the first marker.
                    m_iqPolarGraph.Markers[i].RefNumber = 1;
                    m_errorVsCarrGraph.Markers[i].RefNumber = 1;
                    m_errorVsSymbGraph.Markers[i].RefNumber = 1;
                    m_powerVsCarrGraph.Markers[i].RefNumber = 1;
                    m_powerVsSymbGraph.Markers[i].RefNumber = 1;
                    m_absFlatnessGraph.Markers[i].RefNumber = 1;
                    m_diffFlatnessGraph.Markers[i].RefNumber = 1;
                    m_spectrumGraph.Markers[i].RefNumber = 1;
                    m_waveFormGraph.Markers[i].RefNumber = 1;
                }
            }

            //Marker Readout setting.
            m_iqPolarGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            // Makes the readout lines show the FormatedString text that UpdateMarkerText writes.
            // The polar graph uses three lines (position, I, Q) and the error, power and flatness
            // graphs use two. The spectrum and waveform graphs are not set here, and
            // UpdateMarkerText writes no readout text for them.
            m_iqPolarGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
            m_iqPolarGraph.MarkerReadOut.ThirdLineText.UseExternalFormat = true;
            m_errorVsCarrGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            m_errorVsCarrGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
            m_errorVsSymbGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            m_errorVsSymbGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
            m_powerVsCarrGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            m_powerVsCarrGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
            m_powerVsSymbGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            m_powerVsSymbGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
            m_absFlatnessGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            m_absFlatnessGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
            m_diffFlatnessGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            m_diffFlatnessGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;

            // listen for updates
            m_viewContainer.TraceRefreshed += new EventHandler(GraphView_TraceRefreshed);

            // save data object
            m_markerXArray = m_data.SafeGet<IDoubleParameterArray>("MarkerXValue");
            // These parameter objects are the state this class shares with the data handler and
            // the soft panels; the string keys must match the names under which the parameters
            // were registered in the dictionary.
            m_markerXIndexArray = m_data.SafeGet<IDoubleParameterArray>("MarkerXPosition");
            m_markerYArray = m_data.SafeGet<IListParameterArray>("MarkerYValue");
            m_selectedMarker = m_data.SafeGet<IIntParameter>("SelectedMarker");
            m_markerTypeArray = m_data.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
            m_markerTraceArray = m_data.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
            m_relativeToArray = m_data.SafeGet<IIntParameterArray>("ReferenceTo");
            m_markerStateArray = m_data.SafeGet<IBooleanParameterArray>("MarkerState");
            m_markerCoupling = m_data.SafeGet<IBooleanParameter>("CoupleMarkers");
            // Fetched with SafeGetIfExists instead of SafeGet, unlike the other parameters above.
            m_traceArray = m_data.SafeGetIfExists<IListParameterArray>("ResultTraceArray");
        }

        /// <summary>
        /// Opens the marker soft panel. It is given integer ID arrays, the trace sub-panel type, a
        /// flag and one more ID, all packed in a single object array.
        /// </summary>
        public void MarkerHKeyPressed()
        {
            // show marker panel
            m_viewContainer.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MarkerPanelInfo),
                new Object[] {   new int[] { 20392, 20317, 20317, 20317, 20323, 20324 },
                                 new int[] { 20393 },
                                 new int[] { 20394, 20394, 20394, 20394, 20394, 20394, 20394,
                                             20394, 20394, 20394, 20394, 20394, 20394 },
                                 new int[] { 20321, 20321, 20321, 20321, 20321, 20321, 20321,
                                             20321, 20321, 20321, 20321, 20321, 20321 },
                                 typeof(MarkerTracePanelInfo), false, 20322}));

            // turn first marker on if no marker is active when hard key is pressed
            if (!m_markerDataHandler.IsAnyMarkerOn)
                m_markerStateArray[m_selectedMarker.Value - 1].Value = true;

            // Points the active function at the selected marker's X parameter so further entry
            // edits that marker's position; SyncPanelsToDataObjects keeps this in step on later
            // refreshes.
            m_viewContainer.ActiveFunction.SelectedObject = m_markerXArray[m_selectedMarker.Value - 1];
        }

        /// <summary>
        /// Opens the peak-search soft panel and then moves the selected marker to the maximum peak.
        /// </summary>
        public void PeakSearchHKeyPressed()
        {
            // The panel info gets one object array whose slots hold IDs, a 0, a null and six
            // button handlers. Reordering the entries changes which value or handler each slot
            // receives.
            m_viewContainer.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(PeakSearchPanelInfo),
                new Object[] {
                    20395,
                    20326,
                    20327,
                    20328,
                    20396,
                    0,
                    20330,
                    20331,
                    new EventHandler(NextLowerButton_Click),
                    new EventHandler(NextRightButton_Click),
                    new EventHandler(NextLeftButton_Click),
                    new EventHandler(MarkerDeltaButton_Click),
                    null,
                    new EventHandler(PkToPkSearchButton_Click),
                    new EventHandler(MinSearchButton_Click) }));

            // Passed as stored, without the minus-one conversion used for array indexing in this
            // class; the click handlers get the marker from the data handler's GetSelectedMarker
            // instead.
            int selectedMarkerIndex = m_selectedMarker.Value;

            // find the max peak 
            m_markerDataHandler.PeakSearchMax(selectedMarkerIndex);
        }

        // update markers when graph is refreshed
        void GraphView_TraceRefreshed(object sender, EventArgs e)
        {
            // update marker text
            if (m_markerDataHandler.IsAnyMarkerOn)
            {
                // With at least one marker on, UpdateMarker handles each marker separately,
                // drawing the enabled ones and clearing the rest.
                UpdateMarker();
            }
            else
            {
                // No marker is on, so every marker's pointer is switched off on all nine graphs.
                // Otherwise a pointer from an earlier refresh would stay on screen after the last
                // marker was turned off.
                for (int i = 0; i < WimaxOfdmaModAnalysisMarkerDataHandler.MARKER_NUM; i++)
                {
                    ClearMarker(i);
                }
            }

            // One forced update is requested for every graph, so marker modes and positions set
            // above show even when the trace itself did not change.
            DrawEngine.RefreshType refreshType = DrawEngine.RefreshType.ForceSingleUpdate;

            // Must come after the marker update or clear, so the redraw uses the new marker modes,
            // positions and readout text.
            RefreshMarker(refreshType);

            // Runs last, after the marker state has been applied to the graphs.
            SyncPanelsToDataObjects();
        }

        /// <summary>
        /// Holds DataObject.SyncRoot for the whole pass so marker state, selection and data-handler
        /// values are read under the same lock that SyncPanelsToDataObjects takes.
        /// </summary>
        public void UpdateMarker()
        {
            lock (DataObject.SyncRoot)
            {
                // Converts the 1-based selection to an array index, for example Value 3 gives
                // index 2.
                int selectedMarkerIndex = m_selectedMarker.Value - 1;

                for (int i = 0; i < WimaxOfdmaModAnalysisMarkerDataHandler.MARKER_NUM; i++)
                {
                    if (m_markerStateArray[i].Value == true)
                    {
                        // The selected marker is skipped here and drawn after the loop.
                        // SetMarkerPointer sets each graph's SelectedMarker to the marker it last
                        // drew, so drawing the selected one last leaves it as the graph's selected
                        // marker.
                        if (i != selectedMarkerIndex)
                        {
                            UpdateMarkerText(i);
                        }
                    }
                    else
                    {
                        // for markers not turned on, clear the pointer on the display.
                        ClearMarker(i);
                    }
                }

                // The selected marker is first switched off on all nine graphs and then drawn
                // again. Its pointer then stays only on the graphs for its current trace, so
                // moving it from Constellation to AbsEqFlat removes it from the polar graph.
                if (m_markerStateArray[selectedMarkerIndex].Value == true)
                {
                    ClearMarker(selectedMarkerIndex);
                    UpdateMarkerText(selectedMarkerIndex);
                }

                // EndInput is called only when no input is in progress, so a value the user is
                // still typing is not ended by a trace refresh.
                if (!m_viewContainer.ActiveFunction.InputInProgress())
                {
                    m_viewContainer.ActiveFunction.EndInput();
                }
            }
        }

        //For markers not turned on, clear the pointer on the display
        void ClearMarker(int index)
        {
            // Sets the Mode of marker index (0-based) to Off on all nine graphs at once. The
            // graphs are not redrawn here; RefreshMarker does that.
            m_iqPolarGraph.Markers[index].Mode = MarkerMode.Off;
            m_errorVsCarrGraph.Markers[index].Mode = MarkerMode.Off;
            m_errorVsSymbGraph.Markers[index].Mode = MarkerMode.Off;
            m_powerVsCarrGraph.Markers[index].Mode = MarkerMode.Off;
            m_powerVsSymbGraph.Markers[index].Mode = MarkerMode.Off;
            m_absFlatnessGraph.Markers[index].Mode = MarkerMode.Off;
            m_diffFlatnessGraph.Markers[index].Mode = MarkerMode.Off;
            m_spectrumGraph.Markers[index].Mode = MarkerMode.Off;
            m_waveFormGraph.Markers[index].Mode = MarkerMode.Off;
        }

        /// <summary>
        /// Requests the same refresh on all nine graphs. The cast from DrawEngine.RefreshType to
        /// RefreshType converts by the enum's numeric value, so the two enums must use matching
        /// values.
        /// </summary>
        void RefreshMarker(DrawEngine.RefreshType refreshType)
        {
            m_iqPolarGraph.Refresh((RefreshType)refreshType);
            m_errorVsCarrGraph.Refresh((RefreshType)refreshType);
            m_errorVsSymbGraph.Refresh((RefreshType)refreshType);
            m_powerVsCarrGraph.Refresh((RefreshType)refreshType);
            m_powerVsSymbGraph.Refresh((RefreshType)refreshType);
            m_absFlatnessGraph.Refresh((RefreshType)refreshType);
            m_diffFlatnessGraph.Refresh((RefreshType)refreshType);
            m_spectrumGraph.Refresh((RefreshType)refreshType);
            m_waveFormGraph.Refresh((RefreshType)refreshType);
        }

        /// <summary>
        /// Draws one marker on the graphs that belong to its trace. Graph positions come from
        /// GetMarkerAbsYPosList and GetMarkerAbsXPosition, while readout text comes from
        /// GetMarkerYList and the SCPI subcarrier, symbol and X getters. Pointer coordinates and
        /// displayed numbers can therefore differ.
        /// </summary>
        void UpdateMarkerText(int markerNum)
        {
            MarkerDepInfos.MarkerType markerType = m_markerDataHandler.GetMarkerType(markerNum);

            // The data handler's trace value is cast straight to MarkerTrace, and a value outside
            // the cases below falls to the default branch.
            MarkerTrace markerTrace = (MarkerTrace)m_markerDataHandler.GetMarkerTrace(markerNum);

            int subcarrier, symbol, scpiSubcarrier, scpiSymbol;
            subcarrier = symbol = scpiSubcarrier = scpiSymbol = 0;

            // Converts the 0-based index for display; markerNum 2 gives "Mkr3 " for a Fixed marker
            // and "ΔMkr3 " for any other type.
            int markerNumForDisplay = markerNum + 1;
            String markerStr;
            // Only Fixed gets the plain prefix; Delta and every other type get the delta sign.
            if (markerType == MarkerDepInfos.MarkerType.Fixed)
                markerStr = "Mkr" + markerNumForDisplay.ToString() + " ";
            else
                markerStr = "ΔMkr" + markerNumForDisplay.ToString() + " ";

            switch (markerTrace)
            {
                // All draws the marker on five graphs at once (polar, error and power against
                // subcarrier and symbol). It leaves the flatness, spectrum and waveform graphs
                // untouched and does not rebind any marker's TraceData.
                case MarkerTrace.All:
                    {
                        ListValue yValues = m_markerDataHandler.GetMarkerYList(markerNum);
                        ListValue xyValues = m_markerDataHandler.GetMarkerAbsYPosList(markerNum);

                        // Marker setup for Polar Constellation Graph
                        SetMarkerPointer(m_iqPolarGraph, markerNum, markerType, true);
                        m_iqPolarGraph.Markers[markerNum].X = Convert.ToDouble(xyValues[0]);
                        m_iqPolarGraph.Markers[markerNum].Y = Convert.ToDouble(xyValues[1]);
                        // The "F5" format gives five decimals in the current culture, so 0.5
                        // becomes "0.50000", or "0,50000" where comma is the decimal mark.
                        String scpiXStr = (m_markerDataHandler.GetMarkerScpiX(markerNum)).ToString("F5");
                        m_iqPolarGraph.MarkerReadOut.FirstLineText.FormatedString = markerStr + scpiXStr;

                        String yIStr = Convert.ToDouble(yValues[0]).ToString("F5");
                        String yQStr = Convert.ToDouble(yValues[1]).ToString("F5");
                        m_iqPolarGraph.MarkerReadOut.SecondLineText.FormatedString = "I: " + yIStr;
                        m_iqPolarGraph.MarkerReadOut.ThirdLineText.FormatedString = "Q: " + yQStr;

                        // In the All layout, entry 2 holds the error value for a linear Y scale
                        // and entry 3 the one for a dBm scale. A graph showing dBm therefore reads
                        // index 3, otherwise index 2.
                        int yIdx = (DrawEngine.YCoordType)m_errorVsCarrGraph.CScale.YCoordinate == DrawEngine.YCoordType.DBm ? 3 : 2;

                        // Marker setup for IqErrorVsCarrGraph
                        SetMarkerPointer(m_errorVsCarrGraph, markerNum, markerType, true);
                        // The XSubCarrier and XSymbol values place the pointer on the graph axis,
                        // while the SCPI subcarrier and symbol are what the readout text shows.
                        subcarrier = m_markerDataHandler.GetMarkerXSubCarrier(markerNum);
                        symbol = m_markerDataHandler.GetMarkerXSymbol(markerNum);
                        scpiSubcarrier = m_markerDataHandler.GetMarkerSubCarr(markerNum);
                        scpiSymbol = m_markerDataHandler.GetMarkerSymbol(markerNum);
                        m_errorVsCarrGraph.Markers[markerNum].X = Convert.ToDouble(subcarrier);
                        // The Y position uses the same entry chosen for this graph's scale, so
                        // pointer and readout stay on one scale.
                        m_errorVsCarrGraph.Markers[markerNum].Y = Convert.ToDouble(xyValues[yIdx]);

                        // The readout looks like "Mkr1 12/3" (subcarrier, then symbol) and is
                        // reused for all four carrier and symbol graphs in this case.
                        String markerText = markerStr + scpiSubcarrier.ToString() + "/" + scpiSymbol.ToString();
                        String yStr = Convert.ToDouble(yValues[yIdx]).ToString("F5");
                        m_errorVsCarrGraph.MarkerReadOut.FirstLineText.FormatedString = markerText;
                        m_errorVsCarrGraph.MarkerReadOut.SecondLineText.FormatedString = yStr;

                        // Chosen again because the symbol graph can use a different Y scale than
                        // the carrier graph.
                        yIdx = (DrawEngine.YCoordType)m_errorVsSymbGraph.CScale.YCoordinate == DrawEngine.YCoordType.DBm ? 3 : 2;

                        // Marker setup for IqErrorVsSymbGraph
                        SetMarkerPointer(m_errorVsSymbGraph, markerNum, markerType, true);
                        m_errorVsSymbGraph.Markers[markerNum].X = Convert.ToDouble(symbol);
                        m_errorVsSymbGraph.Markers[markerNum].Y = Convert.ToDouble(xyValues[yIdx]);

                        yStr = Convert.ToDouble(yValues[yIdx]).ToString("F5");
                        m_errorVsSymbGraph.MarkerReadOut.FirstLineText.FormatedString = markerText;
                        m_errorVsSymbGraph.MarkerReadOut.SecondLineText.FormatedString = yStr;

                        // idx 4 for corrected Power
                        // Marker setup for IqPowerVsCarrGraph
                        SetMarkerPointer(m_powerVsCarrGraph, markerNum, markerType, true);
                        // Entry 4 holds the power value and is used whatever the graph's scale.
                        m_powerVsCarrGraph.Markers[markerNum].X = Convert.ToDouble(subcarrier);
                        m_powerVsCarrGraph.Markers[markerNum].Y = Convert.ToDouble(xyValues[4]);

                        // Computed once and shared with the power-versus-symbol graph below, since
                        // both show entry 4.
                        yStr = Convert.ToDouble(yValues[4]).ToString("F5");
                        m_powerVsCarrGraph.MarkerReadOut.FirstLineText.FormatedString = markerText;
                        m_powerVsCarrGraph.MarkerReadOut.SecondLineText.FormatedString = yStr;

                        // Marker setup for IqPowerVsSymbGraph
                        SetMarkerPointer(m_powerVsSymbGraph, markerNum, markerType, true);
                        m_powerVsSymbGraph.Markers[markerNum].X = Convert.ToDouble(symbol);
                        m_powerVsSymbGraph.Markers[markerNum].Y = Convert.ToDouble(xyValues[4]);

                        m_powerVsSymbGraph.MarkerReadOut.FirstLineText.FormatedString = markerText;
                        m_powerVsSymbGraph.MarkerReadOut.SecondLineText.FormatedString = yStr;
                    }
                    break;
                // Same polar setup as in the All case, but only the constellation graph is
                // touched.
                case MarkerTrace.Constellation:
                    {
                        ListValue yValues = m_markerDataHandler.GetMarkerYList(markerNum);
                        ListValue xyValues = m_markerDataHandler.GetMarkerAbsYPosList(markerNum);

                        // Marker setup for Polar Constellation Graph
                        SetMarkerPointer(m_iqPolarGraph, markerNum, markerType, true);
                        m_iqPolarGraph.Markers[markerNum].X = Convert.ToDouble(xyValues[0]);
                        m_iqPolarGraph.Markers[markerNum].Y = Convert.ToDouble(xyValues[1]);
                        String scpiXStr = (m_markerDataHandler.GetMarkerScpiX(markerNum)).ToString("F5");
                        m_iqPolarGraph.MarkerReadOut.FirstLineText.FormatedString = markerStr + scpiXStr;

                        String yIStr = Convert.ToDouble(yValues[0]).ToString("F5");
                        String yQStr = Convert.ToDouble(yValues[1]).ToString("F5");
                        m_iqPolarGraph.MarkerReadOut.SecondLineText.FormatedString = "I: " + yIStr;
                        m_iqPolarGraph.MarkerReadOut.ThirdLineText.FormatedString = "Q: " + yQStr;
                    }
                    break;
                // Rebinds the marker to trace 0, because the ErrorVsCarrAve case moves it to trace
                // 1 and the binding would otherwise stay there.
                case MarkerTrace.ErrorVsCarr:
                    {
                        ListValue yValues = m_markerDataHandler.GetMarkerYList(markerNum);
                        ListValue xyValues = m_markerDataHandler.GetMarkerAbsYPosList(markerNum);

                        // With a single trace the list layout is shorter: entry 0 for a linear
                        // scale and entry 1 for dBm.
                        int yIdx = (DrawEngine.YCoordType)m_errorVsCarrGraph.CScale.YCoordinate == DrawEngine.YCoordType.DBm ? 1 : 0;

                        // Marker setup for IqErrorVsCarrGraph
                        ((BasicMarker)m_errorVsCarrGraph.Markers[markerNum]).TraceData = m_errorVsCarrGraph.Traces[0];
                        SetMarkerPointer(m_errorVsCarrGraph, markerNum, markerType, true);
                        subcarrier = m_markerDataHandler.GetMarkerXSubCarrier(markerNum);
                        symbol = m_markerDataHandler.GetMarkerXSymbol(markerNum);
                        scpiSubcarrier = m_markerDataHandler.GetMarkerSubCarr(markerNum);
                        scpiSymbol = m_markerDataHandler.GetMarkerSymbol(markerNum);
                        m_errorVsCarrGraph.Markers[markerNum].X = Convert.ToDouble(subcarrier);
                        m_errorVsCarrGraph.Markers[markerNum].Y = Convert.ToDouble(xyValues[yIdx]);

                        String markerText = markerStr + scpiSubcarrier.ToString() + "/" + scpiSymbol.ToString();
                        String yStr = Convert.ToDouble(yValues[yIdx]).ToString("F5");
                        m_errorVsCarrGraph.MarkerReadOut.FirstLineText.FormatedString = markerText;
                        m_errorVsCarrGraph.MarkerReadOut.SecondLineText.FormatedString = yStr;
                    }
                    break;
                // Same as ErrorVsCarr but bound to trace 1 of the error-versus-subcarrier graph.
                // The readout shows only the subcarrier, so no symbol is read.
                case MarkerTrace.ErrorVsCarrAve:
                    {
                        ListValue yValues = m_markerDataHandler.GetMarkerYList(markerNum);
                        ListValue xyValues = m_markerDataHandler.GetMarkerAbsYPosList(markerNum);

                        int yIdx = (DrawEngine.YCoordType)m_errorVsCarrGraph.CScale.YCoordinate == DrawEngine.YCoordType.DBm ? 1 : 0;

                        // Marker setup for IqErrorVsCarrGraph
                        ((BasicMarker)m_errorVsCarrGraph.Markers[markerNum]).TraceData = m_errorVsCarrGraph.Traces[1];
                        SetMarkerPointer(m_errorVsCarrGraph, markerNum, markerType, true);
                        subcarrier = m_markerDataHandler.GetMarkerXSubCarrier(markerNum);
                        scpiSubcarrier = m_markerDataHandler.GetMarkerSubCarr(markerNum);
                        m_errorVsCarrGraph.Markers[markerNum].X = Convert.ToDouble(subcarrier);
                        m_errorVsCarrGraph.Markers[markerNum].Y = Convert.ToDouble(xyValues[yIdx]);

                        String markerText = markerStr + scpiSubcarrier.ToString();
                        String yStr = Convert.ToDouble(yValues[yIdx]).ToString("F5");
                        m_errorVsCarrGraph.MarkerReadOut.FirstLineText.FormatedString = markerText;
                        m_errorVsCarrGraph.MarkerReadOut.SecondLineText.FormatedString = yStr;
                    }
                    break;
                // Binds the marker back to trace 0 of the symbol graph; the readout shows
                // subcarrier and symbol, as in the carrier case.
                case MarkerTrace.ErrorVsSymb:
                    {
                        ListValue yValues = m_markerDataHandler.GetMarkerYList(markerNum);
                        ListValue xyValues = m_markerDataHandler.GetMarkerAbsYPosList(markerNum);

                        int yIdx = (DrawEngine.YCoordType)m_errorVsSymbGraph.CScale.YCoordinate == DrawEngine.YCoordType.DBm ? 1 : 0;

                        // Marker setup for IqErrorVsSymbGraph
                        ((BasicMarker)m_errorVsSymbGraph.Markers[markerNum]).TraceData = m_errorVsSymbGraph.Traces[0];
                        SetMarkerPointer(m_errorVsSymbGraph, markerNum, markerType, true);
                        subcarrier = m_markerDataHandler.GetMarkerXSubCarrier(markerNum);
                        symbol = m_markerDataHandler.GetMarkerXSymbol(markerNum);
                        scpiSubcarrier = m_markerDataHandler.GetMarkerSubCarr(markerNum);
                        scpiSymbol = m_markerDataHandler.GetMarkerSymbol(markerNum);
                        m_errorVsSymbGraph.Markers[markerNum].X = Convert.ToDouble(symbol);
                        m_errorVsSymbGraph.Markers[markerNum].Y = Convert.ToDouble(xyValues[yIdx]);

                        String markerText = markerStr + scpiSubcarrier.ToString() + "/" + scpiSymbol.ToString();
                        String yStr = Convert.ToDouble(yValues[yIdx]).ToString("F5");
                        m_errorVsSymbGraph.MarkerReadOut.FirstLineText.FormatedString = markerText;
                        m_errorVsSymbGraph.MarkerReadOut.SecondLineText.FormatedString = yStr;
                    }
                    break;
                // Bound to trace 1 of the symbol graph; the readout shows only the SCPI symbol
                // number.
                case MarkerTrace.ErrorVsSymbAve:
                    {
                        ListValue yValues = m_markerDataHandler.GetMarkerYList(markerNum);
                        ListValue xyValues = m_markerDataHandler.GetMarkerAbsYPosList(markerNum);

                        int yIdx = (DrawEngine.YCoordType)m_errorVsSymbGraph.CScale.YCoordinate == DrawEngine.YCoordType.DBm ? 1 : 0;

                        // Marker setup for IqErrorVsSymbGraph
                        ((BasicMarker)m_errorVsSymbGraph.Markers[markerNum]).TraceData = m_errorVsSymbGraph.Traces[1];
                        SetMarkerPointer(m_errorVsSymbGraph, markerNum, markerType, true);
                        symbol = m_markerDataHandler.GetMarkerXSymbol(markerNum);
                        scpiSymbol = m_markerDataHandler.GetMarkerSymbol(markerNum);
                        m_errorVsSymbGraph.Markers[markerNum].X = Convert.ToDouble(symbol);
                        m_errorVsSymbGraph.Markers[markerNum].Y = Convert.ToDouble(xyValues[yIdx]);

                        String markerText = markerStr + scpiSymbol.ToString();
                        String yStr = Convert.ToDouble(yValues[yIdx]).ToString("F5");
                        m_errorVsSymbGraph.MarkerReadOut.FirstLineText.FormatedString = markerText;
                        m_errorVsSymbGraph.MarkerReadOut.SecondLineText.FormatedString = yStr;
                    }
                    break;
                // Power cases read entry 0 of both lists whatever the graph's scale, unlike the
                // error cases.
                case MarkerTrace.PowerVsCarr:
                    {
                        ListValue yValues = m_markerDataHandler.GetMarkerYList(markerNum);
                        ListValue xyValues = m_markerDataHandler.GetMarkerAbsYPosList(markerNum);

                        // Marker setup for IqPowerVsCarrGraph
                        ((BasicMarker)m_powerVsCarrGraph.Markers[markerNum]).TraceData = m_powerVsCarrGraph.Traces[0];
                        SetMarkerPointer(m_powerVsCarrGraph, markerNum, markerType, true);
                        subcarrier = m_markerDataHandler.GetMarkerXSubCarrier(markerNum);
                        symbol = m_markerDataHandler.GetMarkerXSymbol(markerNum);
                        scpiSubcarrier = m_markerDataHandler.GetMarkerSubCarr(markerNum);
                        scpiSymbol = m_markerDataHandler.GetMarkerSymbol(markerNum);
                        m_powerVsCarrGraph.Markers[markerNum].X = Convert.ToDouble(subcarrier);
                        m_powerVsCarrGraph.Markers[markerNum].Y = Convert.ToDouble(xyValues[0]);

                        String markerText = markerStr + scpiSubcarrier.ToString() + "/" + scpiSymbol.ToString();
                        String yStr = Convert.ToDouble(yValues[0]).ToString("F5");
                        m_powerVsCarrGraph.MarkerReadOut.FirstLineText.FormatedString = markerText;
                        m_powerVsCarrGraph.MarkerReadOut.SecondLineText.FormatedString = yStr;
                    }
                    break;
                // Bound to trace 1, with only the subcarrier in the readout.
                case MarkerTrace.PowerVsCarrAve:
                    {
                        ListValue yValues = m_markerDataHandler.GetMarkerYList(markerNum);
                        ListValue xyValues = m_markerDataHandler.GetMarkerAbsYPosList(markerNum);

                        // Marker setup for IqPowerVsCarrGraph
                        ((BasicMarker)m_powerVsCarrGraph.Markers[markerNum]).TraceData = m_powerVsCarrGraph.Traces[1];
                        SetMarkerPointer(m_powerVsCarrGraph, markerNum, markerType, true);
                        subcarrier = m_markerDataHandler.GetMarkerXSubCarrier(markerNum);
                        scpiSubcarrier = m_markerDataHandler.GetMarkerSubCarr(markerNum);
                        m_powerVsCarrGraph.Markers[markerNum].X = Convert.ToDouble(subcarrier);
                        m_powerVsCarrGraph.Markers[markerNum].Y = Convert.ToDouble(xyValues[0]);

                        String markerText = markerStr + scpiSubcarrier.ToString();
                        String yStr = Convert.ToDouble(yValues[0]).ToString("F5");
                        m_powerVsCarrGraph.MarkerReadOut.FirstLineText.FormatedString = markerText;
                        m_powerVsCarrGraph.MarkerReadOut.SecondLineText.FormatedString = yStr;
                    }
                    break;
                // Trace 0 of the power-versus-symbol graph, positioned by symbol, with subcarrier
                // and symbol in the readout.
                case MarkerTrace.PowerVsSymb:
                    {
                        ListValue yValues = m_markerDataHandler.GetMarkerYList(markerNum);
                        ListValue xyValues = m_markerDataHandler.GetMarkerAbsYPosList(markerNum);

                        // Marker setup for IqPowerVsSymbGraph
                        ((BasicMarker)m_powerVsSymbGraph.Markers[markerNum]).TraceData = m_powerVsSymbGraph.Traces[0];
                        SetMarkerPointer(m_powerVsSymbGraph, markerNum, markerType, true);
                        subcarrier = m_markerDataHandler.GetMarkerXSubCarrier(markerNum);
                        symbol = m_markerDataHandler.GetMarkerXSymbol(markerNum);
                        scpiSubcarrier = m_markerDataHandler.GetMarkerSubCarr(markerNum);
                        scpiSymbol = m_markerDataHandler.GetMarkerSymbol(markerNum);
                        m_powerVsSymbGraph.Markers[markerNum].X = Convert.ToDouble(symbol);
                        m_powerVsSymbGraph.Markers[markerNum].Y = Convert.ToDouble(xyValues[0]);

                        String markerText = markerStr + scpiSubcarrier.ToString() + "/" + scpiSymbol.ToString();
                        String yStr = Convert.ToDouble(yValues[0]).ToString("F5");
                        m_powerVsSymbGraph.MarkerReadOut.FirstLineText.FormatedString = markerText;
                        m_powerVsSymbGraph.MarkerReadOut.SecondLineText.FormatedString = yStr;
                    }
                    break;
                // Bound to trace 1, positioned and labelled by symbol only.
                case MarkerTrace.PowerVsSymbAve:
                    {
                        ListValue yValues = m_markerDataHandler.GetMarkerYList(markerNum);
                        ListValue xyValues = m_markerDataHandler.GetMarkerAbsYPosList(markerNum);

                        // Marker setup for IqPowerVsSymbGraph
                        ((BasicMarker)m_powerVsSymbGraph.Markers[markerNum]).TraceData = m_powerVsSymbGraph.Traces[1];
                        SetMarkerPointer(m_powerVsSymbGraph, markerNum, markerType, true);
                        symbol = m_markerDataHandler.GetMarkerXSymbol(markerNum);
                        scpiSymbol = m_markerDataHandler.GetMarkerSymbol(markerNum);
                        m_powerVsSymbGraph.Markers[markerNum].X = Convert.ToDouble(symbol);
                        m_powerVsSymbGraph.Markers[markerNum].Y = Convert.ToDouble(xyValues[0]);

                        String markerText = markerStr + scpiSymbol.ToString();
                        String yStr = Convert.ToDouble(yValues[0]).ToString("F5");
                        m_powerVsSymbGraph.MarkerReadOut.FirstLineText.FormatedString = markerText;
                        m_powerVsSymbGraph.MarkerReadOut.SecondLineText.FormatedString = yStr;
                    }
                    break;
                // Flatness markers use the non-polar Fixed or Delta modes. The pointer X is the
                // double from GetMarkerAbsXPosition, while the readout shows the SCPI X cast to
                // int, which truncates toward zero: 12.7 shows as 12 and -3.5 as -3.
                case MarkerTrace.AbsEqFlat:
                    {
                        ListValue yValues = m_markerDataHandler.GetMarkerYList(markerNum);
                        ListValue xyValues = m_markerDataHandler.GetMarkerAbsYPosList(markerNum);

                        // Marker setup for absolute flatness graph
                        SetMarkerPointer(m_absFlatnessGraph, markerNum, markerType, false);

                        // show scpi position, but not xy axis position
                        scpiSubcarrier = (int)m_markerDataHandler.GetMarkerScpiX(markerNum);
                        m_absFlatnessGraph.Markers[markerNum].X = m_markerDataHandler.GetMarkerAbsXPosition(markerNum);
                        m_absFlatnessGraph.Markers[markerNum].Y = Convert.ToDouble(xyValues[0]);

                        String markerText = markerStr + scpiSubcarrier.ToString();
                        String yStr = Convert.ToDouble(yValues[0]).ToString("F5");
                        m_absFlatnessGraph.MarkerReadOut.FirstLineText.FormatedString = markerText;
                        m_absFlatnessGraph.MarkerReadOut.SecondLineText.FormatedString = yStr;
                    }
                    break;
                // Same handling as absolute flatness, on the differential flatness graph.
                case MarkerTrace.DiffEqFlat:
                    {
                        ListValue yValues = m_markerDataHandler.GetMarkerYList(markerNum);
                        ListValue xyValues = m_markerDataHandler.GetMarkerAbsYPosList(markerNum);

                        // Marker setup for differential flatness graph
                        SetMarkerPointer(m_diffFlatnessGraph, markerNum, markerType, false);

                        // show scpi position, but not xy axis position
                        scpiSubcarrier = (int)m_markerDataHandler.GetMarkerScpiX(markerNum);
                        m_diffFlatnessGraph.Markers[markerNum].X = m_markerDataHandler.GetMarkerAbsXPosition(markerNum);
                        m_diffFlatnessGraph.Markers[markerNum].Y = Convert.ToDouble(xyValues[0]);

                        String markerText = markerStr + scpiSubcarrier.ToString();
                        String yStr = Convert.ToDouble(yValues[0]).ToString("F5");
                        m_diffFlatnessGraph.MarkerReadOut.FirstLineText.FormatedString = markerText;
                        m_diffFlatnessGraph.MarkerReadOut.SecondLineText.FormatedString = yStr;
                    }
                    break;
                // Only the pointer is placed on the spectrum graph; no readout text is written,
                // and the readout lists fetched here are not used.
                case MarkerTrace.LogMagnitude:
                    {
                        ListValue yValues = m_markerDataHandler.GetMarkerYList(markerNum);
                        ListValue xyValues = m_markerDataHandler.GetMarkerAbsYPosList(markerNum);

                        // Marker setup for ofdmaSpectrum
                        SetMarkerPointer(m_spectrumGraph, markerNum, markerType, false);
                        m_spectrumGraph.Markers[markerNum].X = m_markerDataHandler.GetMarkerAbsXPosition(markerNum);
                        m_spectrumGraph.Markers[markerNum].Y = Convert.ToDouble(xyValues[0]);
                    }
                    break;
                // Same as the spectrum case, on the time-domain waveform graph.
                case MarkerTrace.WaveForm:
                    {
                        ListValue yValues = m_markerDataHandler.GetMarkerYList(markerNum);
                        ListValue xyValues = m_markerDataHandler.GetMarkerAbsYPosList(markerNum);

                        // Marker setup for ofdmaWaveform
                        SetMarkerPointer(m_waveFormGraph, markerNum, markerType, false);
                        m_waveFormGraph.Markers[markerNum].X = m_markerDataHandler.GetMarkerAbsXPosition(markerNum);
                        m_waveFormGraph.Markers[markerNum].Y = Convert.ToDouble(xyValues[0]);
                    }
                    break;
                // An unknown trace leaves every graph as it was. The selected marker therefore
                // stays switched off after the clear in UpdateMarker.
                default:
                    return;
            }
        }

        /// <summary>
        /// Maps the marker type to a graph marker mode. The polar flag picks the polar variants for
        /// the constellation, error and power graphs, and any type other than Fixed or Delta turns
        /// the pointer off.
        /// </summary>
        void SetMarkerPointer(DisplayBase graph, int markerNum, MarkerDepInfos.MarkerType markerType, bool polar)
        {
            switch (markerType)
            {
                case MarkerDepInfos.MarkerType.Fixed:
                    {
                        if (polar)
                            graph.Markers[markerNum].Mode = MarkerMode.FixedPolar;
                        else
                            graph.Markers[markerNum].Mode = MarkerMode.Fixed;
                    }
                    break;
                case MarkerDepInfos.MarkerType.Delta:
                    {
                        if (polar)
                            graph.Markers[markerNum].Mode = MarkerMode.DeltaPolar;
                        else
                            graph.Markers[markerNum].Mode = MarkerMode.Delta;
                    }
                    break;

                default:
                    graph.Markers[markerNum].Mode = MarkerMode.Off;
                    break;
            }

            // The graph's selected marker is 1-based, so markerNum 0 becomes 1. It is set even
            // when the mode was set to Off.
            graph.SelectedMarker = markerNum + 1;
        }

        /// <summary>
        /// If the active function is currently editing any marker's X parameter, it is moved to the
        /// selected marker's X parameter. If it is editing something else or nothing, it is left
        /// alone, so a refresh does not take over an unrelated entry.
        /// </summary>
        void SyncPanelsToDataObjects()
        {
            lock (DataObject.SyncRoot)
            {
                ActiveFunctionControl aFunctionCtrlPtr = m_viewContainer.ActiveFunction;
                if (aFunctionCtrlPtr != null)
                {
                    foreach (IParameter dataObject in m_markerXArray)
                    {
                        // Compared with Equals against each X parameter; the loop stops at the
                        // first match since only one reassignment is needed.
                        if (aFunctionCtrlPtr.SelectedObject != null &&
                            aFunctionCtrlPtr.SelectedObject.Equals(dataObject))
                        {
                            aFunctionCtrlPtr.SelectedObject = m_markerXArray[m_selectedMarker.Value - 1];
                            return;
                        }
                    }
                }
            }
        }

        void AllMarkerOff_Click(object sender, EventArgs e)
        {
            // All marker state changes go through the data handler; the graphs follow on the next
            // trace refresh.
            m_markerDataHandler.MarkerAllOff();
        }

        void NextLowerButton_Click(object sender, EventArgs e)
        {
            // Each search button asks the data handler which marker is selected instead of reading
            // m_selectedMarker, and passes that marker to the matching search.
            int selectedMarkerIndex = m_markerDataHandler.GetSelectedMarker();
            m_markerDataHandler.PeakSearchNext(selectedMarkerIndex);
        }

        void NextLeftButton_Click(object sender, EventArgs e)
        {
            // Same pattern as the other search buttons, searching to the left.
            int selectedMarkerIndex = m_markerDataHandler.GetSelectedMarker();
            m_markerDataHandler.PeakSearchNextLeft(selectedMarkerIndex);
        }

        void NextRightButton_Click(object sender, EventArgs e)
        {
            // Same pattern, searching to the right.
            int selectedMarkerIndex = m_markerDataHandler.GetSelectedMarker();
            m_markerDataHandler.PeakSearchNextRight(selectedMarkerIndex);
        }

        void PkToPkSearchButton_Click(object sender, EventArgs e)
        {
            // Same pattern, for the peak-to-peak search.
            int selectedMarkerIndex = m_markerDataHandler.GetSelectedMarker();
            m_markerDataHandler.PeakSearchPkToPk(selectedMarkerIndex);
        }

        void MinSearchButton_Click(object sender, EventArgs e)
        {
            // Same pattern, for the minimum search.
            int selectedMarkerIndex = m_markerDataHandler.GetSelectedMarker();
            m_markerDataHandler.PeakSearchMin(selectedMarkerIndex);
        }

        void MarkerDeltaButton_Click(object sender, EventArgs e)
        {
            // Only the selected marker's type parameter is written (1-based selection turned into
            // an index); no graph is changed directly here.
            m_markerTypeArray[m_selectedMarker.Value - 1].Value = MarkerDepInfos.MarkerType.Delta;
        }
    }
}
