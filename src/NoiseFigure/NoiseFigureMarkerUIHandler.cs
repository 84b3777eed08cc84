/*
 * Keeps the on-screen markers of up to three graphs in step with marker parameters held in a data
 * dictionary: two split graphs in slots 0 and 1, and one combined graph in slot 2. The constructor
 * fetches the parameters and subscribes to their change events and to the view container's trace
 * refresh. The Add methods then register the graphs. On each refresh, under DataObject.SyncRoot,
 * marker mode, position, trace and readout text are pushed from the marker data handler to
 * whichever graph shows each marker, while clicks on a graph flow back as a selected marker number
 * and an X position. A static helper picks readout colors from trace state and the current theme.
 */
using System;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.NoiseFigure.NoiseFigureEnums;
using Agilent.SA.Graph;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.NoiseFigure
{
    using MarkerMode = Agilent.SA.Graph.MarkerMode;
    using MarkerTraceEnum = Agilent.SA.Measurements.NoiseFigure.NoiseFigureEnums.MarkerTraceEnum;
    /// <summary>
    /// Parameter arrays are indexed from 0, while m_selectedMarker and each graph's SelectedMarker
    /// count from 1, which is why "- 1" and "+ 1" recur throughout.
    /// </summary>
    class NoiseFigureMarkerUIHandler
    {
        #region Private Fields
        private NoiseFigureViewContainer  m_noiseFigureViewContainer;
        /// <summary>
        /// Slots 0 and 1 are filled by AddSplitGraphs and slot 2 by AddCombinedGraphs; each stays
        /// null until then, and the setup loops stop at the first null slot.
        /// </summary>
        private SpuriousEmissionGraph[] m_Graphs;
        private IFrequencyParameterArray m_markerXArray;
        private IDoubleParameterArray m_markerYArray;
        private IIntParameter m_selectedMarker;
        private IEnumParameterArray m_markerTypeArray;
        private IEnumParameterArray m_markerTraceArray;
        private IBooleanParameterArray m_markerStateArray;
        /// <summary>
        /// In overlay mode, On places each marker on its trace's Y value; Off draws a vertical line
        /// with the marker at a fixed height near the top.
        /// </summary>
        private IOnOffParameter   m_markerType;
        private IEnumParameter m_SelectedTrace;
        /// <summary>
        /// TraceRefreshed treats this parameter being Off as its local "overlayed" case, which
        /// routes every marker to the combined graph.
        /// </summary>
        private IOnOffParameter m_OverlayedTraces;
        private NoiseFigureMarkerDataHandler m_dataHandler;
        #endregion

        #region Public Methods
        /// <summary>
        /// The helper is cast directly, so a helper of any other type throws InvalidCastException
        /// here. Handlers are attached per element, so a change to any single marker's trace or
        /// state runs the matching handler.
        /// </summary>
        public NoiseFigureMarkerUIHandler(IDataDictionary data, NoiseFigureViewContainer parentMeasView, MarkerDataHandlerBase helper)
        {
            m_noiseFigureViewContainer = parentMeasView;
            m_Graphs = new SpuriousEmissionGraph[3];
            m_dataHandler = (NoiseFigureMarkerDataHandler)helper;
            // Graphs must be added before the container raises TraceRefreshed, because the refresh
            // dereferences the graph slots.
            m_noiseFigureViewContainer.TraceRefreshed += TraceRefreshed;
            m_markerXArray = data.SafeGet<IFrequencyParameterArray>("MarkerXValue");
            m_markerYArray = data.SafeGet<IDoubleParameterArray>("MarkerYValue");
            m_selectedMarker = data.SafeGet<IIntParameter>("SelectedMarker");
            m_markerTypeArray = data.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
            m_markerTraceArray = data.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
            m_markerStateArray = data.SafeGet<IBooleanParameterArray>("MarkerState");
            m_markerType = data.SafeGet<IOnOffParameter>(NameStrings.MarkerYType);
            m_SelectedTrace = data.SafeGet<IEnumParameter>(NameStrings.SelectedTrace);
            m_OverlayedTraces = data.SafeGet<IOnOffParameter>(NameStrings.OverlayedTraces);
            for (int i = 0; i < m_markerTraceArray.Size; i++)
            {
                m_markerTraceArray[i].AfterValueChanged += MarkerTraceChanged;
            }
            for (int i = 0; i < m_markerStateArray.Size; i++)
            {
                m_markerStateArray[i].AfterValueChanged += MarkerStateChanged;
            }
        }

        /// <summary>
        /// Only the first two elements are used, so the array needs at least two. The inner loop
        /// gives markers 0, 1 and 2 the reference numbers 2, 3 and 4, and marker 3 gets 1. In
        /// 1-based terms each marker references the next one, and marker 4 wraps to marker 1.
        /// </summary>
        public void AddSplitGraphs(NoiseFigureGraph[] graphs)
        {
            m_Graphs[0] = graphs[0];
            m_Graphs[1] = graphs[1];

            foreach (var graph in m_Graphs)
            {
                // This is break, not continue, so the first empty slot ends the loop. When only
                // split graphs exist, slot 2 is null and the loop ends there.
                if (graph == null) break;
                for (int j = 0; j < 4; j++)
                {
                    graph.Markers[j].TraceData = graph.Traces[0];

                    if (j != 4 - 1)
                    {
                        graph.Markers[j].RefNumber = j + 2;
                    }
                    else
                    {
                        graph.Markers[j].RefNumber = 1;
                    }
                }
                graph.IsCustomerMarker = true;
                graph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
                graph.SelectMarkerNumChanged += SelectMarkerNumChanged;
                graph.SelectMarkerXChanged += SelectMarkerXChanged;
            }
        }

        /// <summary>
        /// The loop below restarts from slot 0 and stops at the first null slot. AddSplitGraphs
        /// must therefore run first; otherwise slot 0 is null and the combined graph never gets its
        /// marker setup or event subscriptions.
        /// </summary>
        public void AddCombinedGraphs(NoiseFigureCombineGraph graph)
        {
            m_Graphs[2] = graph;
            for (int i = 0; i < 4; i++)
            {
                m_Graphs[2].Markers[i].VertLine.LineColor = System.Drawing.Color.FromArgb(0, 0, 255);
                m_Graphs[2].Markers[i].DrawVLine = true;
                m_Graphs[2].MarkerReadOut.FourthLineText.UseExternalFormat = true;
            }

            foreach (var graph2 in m_Graphs)
            {
                if (graph2 == null) break;
                for (int j = 0; j < 4; j++)
                {
                    graph2.Markers[j].TraceData = graph2.Traces[0];

                    if (j != 4 - 1)
                    {
                        graph2.Markers[j].RefNumber = j + 2;
                    }
                    else
                    {
                        graph2.Markers[j].RefNumber = 1;
                    }
                }
                graph2.IsCustomerMarker = true;
                graph2.MarkerReadOut.SecondLineText.UseExternalFormat = true;
                graph2.SelectMarkerNumChanged += SelectMarkerNumChanged;
                graph2.SelectMarkerXChanged += SelectMarkerXChanged;
            }
        }

        /// <summary>
        /// The selected marker is switched on only when no marker is on at all. The active function
        /// is then pointed at that marker's X parameter, so the next entry edits its frequency; for
        /// example, selected marker 2 uses m_markerXArray[1].
        /// </summary>
        public void MarkerHKeyPressed()
        {
            m_noiseFigureViewContainer.PanelBase.SetContext(new SoftPanelActivationInfo(
                typeof(NFMarkerPanelInfo), new object[]
                    {
                        new[] {27570,27571,27571,27571,27576,27593}, new[] {27573}, 
                                    new[] {27574,27574,27574,27574,27574,27574,27574,27574,27574,27574,27574,27574,27574}, 
                                    new[] {27606,27606,27606,27606,27606,27606,27606,27606,27606,27606,27606,27606,27606}, 
                                    typeof (SelectTracePanelInfo), true,27575
                    }));
            if (!m_dataHandler.IsAnyMarkerOn)
                m_markerStateArray[m_selectedMarker.Value - 1].Value = true;
            m_noiseFigureViewContainer.ActiveFunction.SelectedObject = m_markerXArray[m_selectedMarker.Value - 1];
        }

        /// <summary>
        /// The data handler receives the 1-based marker number, while the X array lookup needs the
        /// 0-based index.
        /// </summary>
        public void PeakSearchHKeyPressed(MarkerPeakSearchType type)
        {
            m_dataHandler.PeakSearch(m_selectedMarker.Value, type);
            m_noiseFigureViewContainer.ActiveFunction.SelectedObject = m_markerXArray[m_selectedMarker.Value - 1];
        }

        public void DoPkToPkSearch()
        {
            m_dataHandler.PkToPkSearch(m_selectedMarker.Value);
        }

        /// <summary>
        /// After this, TraceRefreshed draws the marker in Reference mode against the number
        /// returned by GetMarkerReference.
        /// </summary>
        internal void SetMarkerDelta()
        {
            m_markerTypeArray[m_selectedMarker.Value - 1].Value = MarkerDepInfos.MarkerType.MarkerRelative;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// The sender's identity decides the trace: a click on split graph 0 forces Trace1, and a
        /// click on split graph 1 forces Trace2. A click on the combined graph keeps Trace1 if it
        /// is already set and writes Trace2 for any other value. Each branch then makes the graph's
        /// selected marker the current one and points the active function at its X parameter.
        /// </summary>
        private void SelectMarkerNumChanged(object sender, EventArgs e)
        {
            if (sender == m_Graphs[0])
            {
                // The trace is written only when it differs from the current value.
                if ((NoiseFigureEnums.MarkerTraceEnum)m_SelectedTrace.Value != MarkerTraceEnum.Trace1)
                {
                    m_SelectedTrace.Value = MarkerTraceEnum.Trace1;
                }
                m_selectedMarker.Value = m_Graphs[0].SelectedMarker;
                m_noiseFigureViewContainer.ActiveFunction.SelectedObject = m_markerXArray[m_selectedMarker.Value - 1];
            }
            else if (sender == m_Graphs[1])
            {
                if ((NoiseFigureEnums.MarkerTraceEnum)m_SelectedTrace.Value != MarkerTraceEnum.Trace2)
                {
                    m_SelectedTrace.Value = MarkerTraceEnum.Trace2;
                }
                m_selectedMarker.Value = m_Graphs[1].SelectedMarker;
                m_noiseFigureViewContainer.ActiveFunction.SelectedObject = m_markerXArray[m_selectedMarker.Value - 1];
            }
            else
            {
                if ((NoiseFigureEnums.MarkerTraceEnum)m_SelectedTrace.Value == MarkerTraceEnum.Trace1)
                {
                    m_SelectedTrace.Value = MarkerTraceEnum.Trace1;
                }
                else
                {
                    m_SelectedTrace.Value = MarkerTraceEnum.Trace2;
                }
                m_selectedMarker.Value = m_Graphs[2].SelectedMarker;
                m_noiseFigureViewContainer.ActiveFunction.SelectedObject = m_markerXArray[m_selectedMarker.Value - 1];
            }
        }

        /// <summary>
        /// The cast throws if the sender is not a DisplayBase. The graph's 1-based selected marker
        /// becomes a 0-based index, so for example marker 3 sends index 2 with the graph's X value.
        /// </summary>
        private void SelectMarkerXChanged(object sender, EventArgs e)
        {
            DisplayBase graph = (DisplayBase)sender;
            int markerNum = graph.SelectedMarker - 1;
            m_dataHandler.SetMarkerAbsXPosition(markerNum, graph.SelectedMarkerData.X);
        }

        /// <summary>
        /// A marker on Trace1 is turned off on split graph 1, and any other trace turns it off on
        /// split graph 0. Showing it on the correct graph is left to the next TraceRefreshed. Both
        /// split graphs must already be added.
        /// </summary>
        private void MarkerTraceChanged(object sender, EventArgs e)
        {
            for (int i = 0; i < m_markerTraceArray.Size; i++)
            {
                if ((NoiseFigureEnums.MarkerTraceEnum)(object)m_markerTraceArray[i].Value == MarkerTraceEnum.Trace1)
                {
                    m_Graphs[1].Markers[i].Mode = MarkerMode.Off;
                }
                else
                {
                    m_Graphs[0].Markers[i].Mode = MarkerMode.Off;
                }
            }
        }

        /// <summary>
        /// Markers are only switched off here; switching one on takes effect at the next refresh.
        /// Null graph slots are skipped.
        /// </summary>
        private void MarkerStateChanged(object sender, EventArgs e)
        {
            for (int i = 0; i < m_markerStateArray.Size; i++)
            {
                if (!m_markerStateArray[i].Value)
                {
                    foreach (var graph in m_Graphs)
                    {
                        if (graph != null)
                        {
                            graph.Markers[i].Mode = MarkerMode.Off;
                        }
                    }
                }
            }
        }

        private void TraceRefreshed(object sender, EventArgs e)
        {
            lock (DataObject.SyncRoot)
            {
                // When overlayed is true, GetGraph sends all markers to slot 2. When it is false,
                // each marker goes to the split graph for its trace.
                bool overlayed = m_OverlayedTraces.Value == OnOffValue.Off;

                // Four markers are fixed here, so each marker parameter array must hold at least
                // four elements.
                for (int i = 0; i < 4; i++)
                {
                    SpuriousEmissionGraph graph = GetGraph(overlayed, i);
                    if (m_markerStateArray[i].Value)
                    {
                        // A marker type that is neither absolute nor relative leaves the graph
                        // marker's Mode as it was.
                        if (m_dataHandler.GetMarkerType(i) == MarkerDepInfos.MarkerType.MarkerAbsolute)
                        {
                            graph.Markers[i].Mode = MarkerMode.Absolute;
                        }
                        else if (m_dataHandler.GetMarkerType(i) == MarkerDepInfos.MarkerType.MarkerRelative)
                        {
                            graph.Markers[i].RefNumber = m_dataHandler.GetMarkerReference(i);
                            graph.Markers[i].Mode = MarkerMode.Reference;
                        }

                        graph.Markers[i].X = m_dataHandler.GetMarkerAbsXPosition(i);
                        if (!overlayed)
                        {
                            graph.Markers[i].Y = m_dataHandler.GetMarkerAbsYPosition(i);
                        }
                        else
                        {
                            // With On, trace 2 values are rescaled onto the trace 1 axis, because
                            // both traces share one combined plot. With Off, Y sits 5.5% of the
                            // span below the top: for SclYMax 10 and SclYMin -10, 20 / 10 * 0.55 =
                            // 1.1, so Y = 8.9.
                            if (m_markerType.Value == OnOffValue.On)
                            {
                                graph.Markers[i].DrawVLine = false;
                                if (m_dataHandler.GetMarkerTrace(i) == 1)
                                {
                                    graph.Markers[i].Y = m_dataHandler.GetMarkerAbsYPosition(i);
                                }
                                else
                                {
                                    graph.Markers[i].Y = TransTrace2ScaleToTrace1(m_dataHandler.GetMarkerAbsYPosition(i));
                                }
                            }
                            else
                            {
                                graph.Markers[i].DrawVLine = true;
                                graph.Markers[i].Y = graph.SclYMax - (graph.SclYMax - graph.SclYMin) / 10.0 * 0.55;
                            }
                        }
                        // The enum value minus one indexes Traces, so a value of 1 selects
                        // Traces[0].
                        graph.Markers[i].TraceData = graph.Traces[(int)m_markerTraceArray[i].Value - 1];
                    }
                    else
                    {
                        graph.Markers[i].Mode = MarkerMode.Off;
                    }
                }

                if (!m_noiseFigureViewContainer.ActiveFunction.InputInProgress())
                {
                    m_noiseFigureViewContainer.ActiveFunction.EndInput();
                }

                // UpdateMarkerText sets graph.SelectedMarker on every call. The other markers that
                // are on are therefore written first, and the selected marker last, so the
                // selected marker ends up as each graph's selection and readout.
                if (m_dataHandler.IsAnyMarkerOn)
                {
                    int i = m_selectedMarker.Value - 1;
                    for (int j = 0; j < 4; j++)
                    {
                        if (m_markerStateArray[j].Value && j != i)
                        {
                            UpdateMarkerText(j, GetGraph(overlayed, j), overlayed);
                        }
                    }
                    UpdateMarkerText(i, GetGraph(overlayed, i), overlayed);
                }

                foreach (var graph in m_Graphs)
                {
                    if (graph != null)
                    {
                        graph.Invalidate(true);
                    }
                }
                
                // This takes DataObject.SyncRoot again on the same thread; C# lock is reentrant,
                // so the nested lock does not block.
                SyncPanelsToDataObjects();
            }
        }

        private void UpdateMarkerText(int markerNum, SpuriousEmissionGraph graph, bool overlayed)
        {
            if (!overlayed)
            {
                graph.MarkerReadOut.FirstLineText.Value = m_markerXArray[markerNum].Value;
                graph.MarkerReadOut.SecondLineText.FormatedString = m_markerYArray[markerNum].FormattedValue +
                    " " + graph.MarkerReadOut.SecondLineText.Unit;
            }
            else
            {
                graph.MarkerReadOut.FirstLineText.Value = m_markerXArray[markerNum].Value;
                if (m_markerType.Value == OnOffValue.Off)
                {
                    graph.MarkerReadOut.SecondLineText.FormatedString = graph.MarkerReadOut.SecondLineText.Name +
                                                                        FormatText(m_dataHandler.GetTraceValues(markerNum + 1, 0)) +
                                                                        " " + graph.MarkerReadOut.SecondLineText.Unit;
                    graph.MarkerReadOut.FourthLineText.FormatedString = graph.MarkerReadOut.FourthLineText.Name +
                                                                        FormatText(m_dataHandler.GetTraceValues(markerNum + 1, 1)) +
                                                                        " " + graph.MarkerReadOut.FourthLineText.Unit;
                }
                else
                {
                    if ((MarkerTraceEnum)m_markerTraceArray[markerNum].Value == MarkerTraceEnum.Trace1)
                    {
                        graph.MarkerReadOut.SecondLineText.FormatedString =
                                    FormatText(m_dataHandler.GetSelectedTraceValue(markerNum + 1)) + " " + graph.MarkerReadOut.SecondLineText.Unit;
                    }
                    else
                    {
                        graph.MarkerReadOut.SecondLineText.FormatedString =
                                    FormatText(m_dataHandler.GetSelectedTraceValue(markerNum + 1)) + " " + graph.MarkerReadOut.FourthLineText.Unit;
                    }
                }
            }
            graph.SelectedMarker = markerNum + 1;
        }

        /// <summary>
        /// With overlay the combined graph is returned. Otherwise a Trace1 marker maps to slot 0,
        /// and any other trace maps to slot 1.
        /// </summary>
        private SpuriousEmissionGraph GetGraph(bool overlayed, int i)
        {
            SpuriousEmissionGraph graph;
            if (overlayed)
            {
                graph = m_Graphs[2];
            }
            else if ((MarkerTraceEnum)m_markerTraceArray[i].Value == MarkerTraceEnum.Trace1)
            {
                graph = m_Graphs[0];
            }
            else
            {
                graph = m_Graphs[1];
            }
            return graph;
        }

        /// <summary>
        /// The active function is retargeted only when it is currently editing one of the marker X
        /// parameters; it then moves to the selected marker's X. Any other selected object is left
        /// alone.
        /// </summary>
        private void SyncPanelsToDataObjects()
        {
            lock (DataObject.SyncRoot)
            {
                ActiveFunctionControl function = m_noiseFigureViewContainer.ActiveFunction;
                if (function != null)
                {
                    foreach (IParameter begXFreq in m_markerXArray)
                    {
                        if (function.SelectedObject != null && function.SelectedObject.Equals(begXFreq))
                        {
                            function.SelectedObject = m_markerXArray[m_selectedMarker.Value - 1];
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// NaN and either infinity become " --- ", including its spaces. Other values use two
        /// decimals, for example 3.14159 becomes "3.14". "F2" follows the current culture's decimal
        /// separator.
        /// </summary>
        private string FormatText(double result)
        {
            if (double.IsNaN(result) || double.IsNegativeInfinity(result) || double.IsPositiveInfinity(result))
                return " --- ";
            else
                return result.ToString("F2");
        }

        /// <summary>
        /// The combined graph's Parent must be an NFCombineGraphResult, or the cast throws. That
        /// parent performs the trace 2 to trace 1 scale conversion.
        /// </summary>
        private double TransTrace2ScaleToTrace1(double yPos2)
        {
            NFCombineGraphResult graphResult = (NFCombineGraphResult)m_Graphs[2].Parent;
            return graphResult.TransTrace2ScaleToTrace1(yPos2);
        }
        #endregion
    }
    
    /// <summary>
    /// Readout colors are chosen from the trace's display and update flags and the current theme.
    /// In both methods traceNum counts from 1.
    /// </summary>
    public static class NFNumericResultsColorUtil
    {
        /// <summary>
        /// A displayed, updating trace gives red on the four listed themes, white on Evolution and
        /// black on any other theme. A displayed trace that is not updating gives dark red on those
        /// four themes and gray otherwise. A hidden trace gives black on three themes and white
        /// otherwise.
        /// </summary>
        public static System.Drawing.Color GetErrorColor(IDataDictionary dic, int traceNum)
        {
            IBooleanParameterArray traceDisplayState = dic.SafeGet<IBooleanParameterArray>(NameStrings.TraceDisplayState);
            IBooleanParameterArray traceUpdateState = dic.SafeGet<IBooleanParameterArray>(NameStrings.TraceUpdateState);
            IEnumParameter BkColor = dic.SafeGet<IEnumParameter>("Themes");
            System.Drawing.Color color;
            if (traceDisplayState[traceNum - 1].Value)
            {
                if (traceUpdateState[traceNum - 1].Value)
                {
                    if ((Themes)BkColor.Value == Themes.Beckett || (Themes)BkColor.Value == Themes.Classic ||
                        (Themes)BkColor.Value == Themes.Soho || (Themes)BkColor.Value == Themes.Engineer)
                        color = System.Drawing.Color.Red;
                    else if ((Themes)BkColor.Value == Themes.Evolution)
                        color = System.Drawing.Color.White;
                    else
                        color = System.Drawing.Color.Black;
                }
                else
                {
                    if ((Themes)BkColor.Value == Themes.Beckett || (Themes)BkColor.Value == Themes.Classic ||
                        (Themes)BkColor.Value == Themes.Soho || (Themes)BkColor.Value == Themes.Engineer)
                        color = System.Drawing.Color.DarkRed;
                    else
                        color = System.Drawing.Color.Gray;
                }
            }
            else
            {
                if ((Themes)BkColor.Value == Themes.Beckett || (Themes)BkColor.Value == Themes.Evolution ||
                    (Themes)BkColor.Value == Themes.Soho)
                    color = System.Drawing.Color.Black;
                else
                    color = System.Drawing.Color.White;
            }
            return color;
        }

        /// <summary>
        /// A displayed, updating trace gives white on three themes and black otherwise. A displayed
        /// trace that is not updating is gray on every theme. A hidden trace matches
        /// GetErrorColor's hidden case. The initial black is overwritten on every path.
        /// </summary>
        public static System.Drawing.Color GetNormalColor(IDataDictionary dic, int traceNum)
        {
            IBooleanParameterArray traceDisplayState = dic.SafeGet<IBooleanParameterArray>(NameStrings.TraceDisplayState);
            IBooleanParameterArray traceUpdateState = dic.SafeGet<IBooleanParameterArray>(NameStrings.TraceUpdateState);
            IEnumParameter BkColor = dic.SafeGet<IEnumParameter>("Themes");
            System.Drawing.Color color = System.Drawing.Color.Black;
            if (traceDisplayState[traceNum - 1].Value)
            {
                if (traceUpdateState[traceNum - 1].Value)
                {
                    if ((Themes)BkColor.Value == Themes.Beckett || (Themes)BkColor.Value == Themes.Evolution ||
                        (Themes)BkColor.Value == Themes.Soho)
                        color = System.Drawing.Color.White;
                    else
                        color = System.Drawing.Color.Black;
                }
                else
                {
                    color = System.Drawing.Color.Gray;
                }
            }
            else
            {
                if ((Themes)BkColor.Value == Themes.Beckett || (Themes)BkColor.Value == Themes.Evolution ||
                    (Themes)BkColor.Value == Themes.Soho)
                    color = System.Drawing.Color.Black;
                else
                    color = System.Drawing.Color.White;
            }
            return color;
        }
    }
}
