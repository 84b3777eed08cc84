/*
 * Keeps the marker drawings and readouts on nine graphs of the digital CATV EVM views in step with
 * the marker parameters held in the shared data dictionary and a MarkerDataHandler. The
 * constructor caches each graph, binds every marker slot to that graph's first trace, and sets a
 * default chain of reference markers. It then subscribes to each graph's marker events, to the
 * container's TraceRefreshed event and to the SelectedMarker parameter. On each trace refresh,
 * markers that are on are redrawn through UpdateMarkerText, which picks the one graph that matches
 * the marker's trace and writes its position and readout text; markers that are off are switched
 * off everywhere. Graph drags and selection changes flow the other way, writing the 1-based
 * SelectedMarker and the per-marker X parameters, and the Marker and Peak Search hard-key methods
 * open soft panels whose buttons call back into this class and the data handler.
 */
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.MarkerDepInfos;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using System;

namespace Agilent.SA.Measurements.DigitalCATVEvmMeasurement
{
    using MarkerMode = Agilent.SA.Graph.MarkerMode;

    /// <summary>
    /// Must be constructed after the view container has built all its views, because the
    /// constructor reaches every graph through them and indexes their Markers and Traces
    /// collections straight away.
    /// </summary>
    public class MarkerUIHandler
    {
        #region Helper members
        
        /// <summary>
        /// Shared data dictionary. Marker parameters are fetched from it once by name, and
        /// UpdateMarkerText and the hard-key methods read further parameters such as ViewSwitch,
        /// Center Frequency and Symbol Rate from it each time they run.
        /// </summary>
        private IDataDictionary m_data;
        /// <summary>
        /// Source of every graph, the active function, the soft panel host and the TraceRefreshed
        /// event that drives marker redraws.
        /// </summary>
        private DigitalCATVEvmViewContainer m_viewContainer;
        /// <summary>
        /// Held as the concrete MarkerDataHandler, which supplies marker type, trace, positions, Y
        /// values, references and the peak searches.
        /// </summary>
        private MarkerDataHandler m_markerDataHandler;

        /// <summary>
        /// Single graph for the constellation view; dot-trace markers are drawn here, with both X
        /// and Y taken from the handler's absolute position list.
        /// </summary>
        private ConstellationGraph m_IqPolarGraph;

        /// <summary>
        /// Quad-view graphs plotted against symbol index; their marker X is an absolute position
        /// cast to int.
        /// </summary>
        private EvmTimeDomainGraph m_MagErrVsSymbolGraph;
        private EvmTimeDomainGraph m_PhaseErrVsSymbolGraph;
        private EvmTimeDomainGraph m_EvmVsSymbolGraph;

        /// <summary>
        /// Channel frequency response graphs, plotted in screen points rather than hertz; marker X
        /// is converted between the two using the center frequency and the symbol rate.
        /// </summary>
        private IqErrorVsSymbolGraph m_AmptdVsFreqGraph;
        private IqErrorVsSymbolGraph m_PhaseVsFreqGraph;
        private IqErrorVsSymbolGraph m_GDVsFreqGraph;

        /// <summary>
        /// Impulse response graph, whose marker X is used directly in seconds.
        /// </summary>
        private IqErrorVsSymbolGraph m_AmptdVsTimeGraph;

        /// <summary>
        /// Peak table trace graph; it mirrors AmptdVsTime markers and gets the same mode, position,
        /// reference number and readout as m_AmptdVsTimeGraph.
        /// </summary>
        private IqErrorVsSymbolGraph m_PeakTableTraceGraph;

        /// <summary>
        /// Per-marker X values indexed from 0. Normal markers hold the absolute X and Delta markers
        /// the offset from their reference marker, as written in SelectMarkerXChanged. The active
        /// function's selected object points at one entry of this array.
        /// </summary>
        private IDoubleParameterArray m_markerXArray;
        private IDoubleParameterArray m_markerXIndexArray;
        private IListParameterArray m_markerYArray;
        /// <summary>
        /// 1-based number of the selected marker; every use subtracts one to index the parameter
        /// arrays, and each graph's SelectedMarker uses the same 1-based numbering.
        /// </summary>
        private IIntParameter m_selectedMarker;

        /// <summary>
        /// Per-marker MarkerType stored as enum parameters and cast back to MarkerType when read.
        /// </summary>
        private IEnumParameterArray m_markerTypeArray;
        /// <summary>
        /// Per-marker MarkerTrace, which decides the graph a marker is drawn on and how its X is
        /// converted; UpdateMarkerText, SelectMarkerXChanged and SelectRelativeToNumButton_Click
        /// all switch on it.
        /// </summary>
        private IEnumParameterArray m_markerTraceArray;
        /// <summary>
        /// Per-marker reference marker number, written from the clicked relative-to button's data.
        /// </summary>
        private IIntParameterArray m_relativeToArray;
        /// <summary>
        /// Per-marker on/off flags; markers that are off are switched off on all nine graphs in
        /// UpdateMarker.
        /// </summary>
        private IBooleanParameterArray m_markerStateArray;
        private IBooleanParameter m_markerCoupling;
        #endregion

        #region Structure

        /// <summary>
        /// Wires views, markers and parameters once. Graph fields are set first because the marker
        /// loop and the event hookups use them, and the data-dictionary lookups come before the
        /// container subscriptions so that the handlers find their parameter fields already set.
        /// </summary>
        public MarkerUIHandler(IDataDictionary data,
                                DigitalCATVEvmViewContainer viewContainer,
                                MarkerDataHandlerBase markerDataHandler)
        {
            m_data = data;
            m_viewContainer = viewContainer;
            // The argument is typed as the base class but cast to MarkerDataHandler here, so the
            // caller has to pass that concrete type or the cast throws InvalidCastException.
            m_markerDataHandler = (MarkerDataHandler)markerDataHandler;

            // Each graph is reached through its view and control, so all of these views and
            // controls must already exist when the handler is built.
            m_IqPolarGraph = m_viewContainer.IqPolarView.PolarResultControl.PolarGraph;
            m_MagErrVsSymbolGraph = m_viewContainer.QuadView.MagErrorGraphControl.MagErrorGraph;
            m_PhaseErrVsSymbolGraph = m_viewContainer.QuadView.PhaseErrorGraphControl.PhaseErrorGraph;
            m_EvmVsSymbolGraph = m_viewContainer.QuadView.EVMGraphControl.EvmGraph;

            m_AmptdVsFreqGraph = m_viewContainer.ChannelFreqResponseView.AmpVsFreqControl.AmpVsFreqGraph;
            m_PhaseVsFreqGraph = m_viewContainer.ChannelFreqResponseView.PhaseVsFreqControl.PhaseVsFreqGraph;
            m_GDVsFreqGraph = m_viewContainer.ChannelFreqResponseView.GroupDelayVsFreqControl.GDVsFreqGraph;

            m_AmptdVsTimeGraph = m_viewContainer.ChannelImpulseRespView.AmpVsTimeResultControl.AmpVsTimeGraph;

            m_PeakTableTraceGraph = m_viewContainer.PeakTableView.AmpVsTimeResultControl.AmpVsTimeGraph;

            // Every marker slot on all nine graphs is bound to that graph's first trace, so any
            // marker placed later reads trace 0's data.
            for (int index = 0; index < MarkerDataHandler.MARKER_NUM; index++)
            {
                m_IqPolarGraph.Markers[index].TraceData = m_IqPolarGraph.Traces[0];
                m_MagErrVsSymbolGraph.Markers[index].TraceData = m_MagErrVsSymbolGraph.Traces[0];
                m_PhaseErrVsSymbolGraph.Markers[index].TraceData = m_PhaseErrVsSymbolGraph.Traces[0];
                m_AmptdVsFreqGraph.Markers[index].TraceData = m_AmptdVsFreqGraph.Traces[0];
                m_PhaseVsFreqGraph.Markers[index].TraceData = m_PhaseVsFreqGraph.Traces[0];
                m_GDVsFreqGraph.Markers[index].TraceData = m_GDVsFreqGraph.Traces[0];
                m_AmptdVsTimeGraph.Markers[index].TraceData = m_AmptdVsTimeGraph.Traces[0];
                m_EvmVsSymbolGraph.Markers[index].TraceData = m_EvmVsSymbolGraph.Traces[0];
                m_PeakTableTraceGraph.Markers[index].TraceData = m_PeakTableTraceGraph.Traces[0];

                // Default reference chain: slot i refers to marker i+2 in 1-based numbering, that
                // is the next marker, and the last slot wraps round to marker 1. With four
                // markers, markers 1, 2 and 3 refer to 2, 3 and 4, and marker 4 refers to 1, so no
                // marker starts as its own reference.
                if (index != MarkerDataHandler.MARKER_NUM - 1)
                {
                    m_IqPolarGraph.Markers[index].RefNumber = index + 2;
                    m_MagErrVsSymbolGraph.Markers[index].RefNumber = index + 2;
                    m_PhaseErrVsSymbolGraph.Markers[index].RefNumber = index + 2;
                    m_AmptdVsFreqGraph.Markers[index].RefNumber = index + 2;
                    m_PhaseVsFreqGraph.Markers[index].RefNumber = index + 2;
                    m_GDVsFreqGraph.Markers[index].RefNumber = index + 2;
                    m_AmptdVsTimeGraph.Markers[index].RefNumber = index + 2;
                    m_EvmVsSymbolGraph.Markers[index].RefNumber = index + 2;
                    m_PeakTableTraceGraph.Markers[index].RefNumber = index + 2;
                }
                else
                {
                    m_IqPolarGraph.Markers[index].RefNumber = 1;
                    m_MagErrVsSymbolGraph.Markers[index].RefNumber = 1;
                    m_PhaseErrVsSymbolGraph.Markers[index].RefNumber = 1;
                    m_AmptdVsFreqGraph.Markers[index].RefNumber = 1;
                    m_PhaseVsFreqGraph.Markers[index].RefNumber = 1;
                    m_GDVsFreqGraph.Markers[index].RefNumber = 1;
                    m_AmptdVsTimeGraph.Markers[index].RefNumber = 1;
                    m_EvmVsSymbolGraph.Markers[index].RefNumber = 1;
                    m_PeakTableTraceGraph.Markers[index].RefNumber = 1;
                }
            }

            m_IqPolarGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            m_IqPolarGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
            m_IqPolarGraph.MarkerReadOut.ThirdLineText.UseExternalFormat = true;
            // All nine graphs share the same two handlers, and each handler recovers its graph
            // from sender, so the handler code needs no per-graph branches.
            m_IqPolarGraph.SelectMarkerXChanged += new EventHandler(SelectMarkerXChanged);
            m_IqPolarGraph.SelectMarkerNumChanged += new EventHandler(SelectMarkerNumChanged);

            // The other graphs use two readout lines, the X label and the Y value with its unit.
            m_MagErrVsSymbolGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            m_MagErrVsSymbolGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
            m_MagErrVsSymbolGraph.SelectMarkerXChanged += new EventHandler(SelectMarkerXChanged);
            m_MagErrVsSymbolGraph.SelectMarkerNumChanged += new EventHandler(SelectMarkerNumChanged);

            m_PhaseErrVsSymbolGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            m_PhaseErrVsSymbolGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
            m_PhaseErrVsSymbolGraph.SelectMarkerXChanged += new EventHandler(SelectMarkerXChanged);
            m_PhaseErrVsSymbolGraph.SelectMarkerNumChanged += new EventHandler(SelectMarkerNumChanged);

            m_AmptdVsFreqGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            m_AmptdVsFreqGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
            m_AmptdVsFreqGraph.SelectMarkerXChanged += new EventHandler(SelectMarkerXChanged);
            m_AmptdVsFreqGraph.SelectMarkerNumChanged += new EventHandler(SelectMarkerNumChanged);

            m_PhaseVsFreqGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            m_PhaseVsFreqGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
            m_PhaseVsFreqGraph.SelectMarkerXChanged += new EventHandler(SelectMarkerXChanged);
            m_PhaseVsFreqGraph.SelectMarkerNumChanged += new EventHandler(SelectMarkerNumChanged);

            m_GDVsFreqGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            m_GDVsFreqGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
            m_GDVsFreqGraph.SelectMarkerXChanged += new EventHandler(SelectMarkerXChanged);
            m_GDVsFreqGraph.SelectMarkerNumChanged += new EventHandler(SelectMarkerNumChanged);

            m_AmptdVsTimeGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            m_AmptdVsTimeGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
            m_AmptdVsTimeGraph.SelectMarkerXChanged += new EventHandler(SelectMarkerXChanged);
            m_AmptdVsTimeGraph.SelectMarkerNumChanged += new EventHandler(SelectMarkerNumChanged);

            m_EvmVsSymbolGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            m_EvmVsSymbolGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
            m_EvmVsSymbolGraph.SelectMarkerXChanged += new EventHandler(SelectMarkerXChanged);
            m_EvmVsSymbolGraph.SelectMarkerNumChanged += new EventHandler(SelectMarkerNumChanged);

            m_PeakTableTraceGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            m_PeakTableTraceGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
            m_PeakTableTraceGraph.SelectMarkerXChanged += new EventHandler(SelectMarkerXChanged);
            m_PeakTableTraceGraph.SelectMarkerNumChanged += new EventHandler(SelectMarkerNumChanged);

            // Marker parameters are looked up by name, so these keys must match the names
            // registered in the data dictionary.
            m_markerXArray = m_data.SafeGet<IDoubleParameterArray>("MarkerXValue");
            m_markerXIndexArray = m_data.SafeGet<IDoubleParameterArray>("MarkerXPosition");
            m_markerYArray = m_data.SafeGet<IListParameterArray>("MarkerYValue");
            m_selectedMarker = m_data.SafeGet<IIntParameter>("SelectedMarker");

            m_markerTypeArray = m_data.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
            m_markerTraceArray = m_data.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
            m_relativeToArray = m_data.SafeGet<IIntParameterArray>("ReferenceTo");
            m_markerStateArray = m_data.SafeGet<IBooleanParameterArray>("MarkerState");
            m_markerCoupling = m_data.SafeGet<IBooleanParameter>("CoupleMarkers");

            // These subscriptions come last, so no refresh or selection event reaches the handlers
            // before the fields above are set.
            m_viewContainer.TraceRefreshed += new EventHandler(GraphView_TraceRefreshed);
            // Connected through the container's EventConnectionManager, so
            // SelectedMarker_ValueChanged runs when the selected marker parameter changes.
            m_viewContainer.EventConnectionManager.Add((IParameter)m_selectedMarker, new EventHandler(SelectedMarker_ValueChanged));
        }

        #endregion

        #region External Method Call

        /// <summary>
        /// Handles the Marker hard key. It opens the video marker soft panel, and when no marker is
        /// on yet it gives the selected marker a trace that matches the current view and focused
        /// window, turns it on and seeds its X. It then points the active function at that marker's
        /// X parameter. If a marker is already on, only the panel and the active function change.
        /// </summary>
        public void MarkerHKeyPressed()
        {
            // The panel reads the argument array by position, so the resource-ID arrays, the trace
            // subpanel type, the flag, the other-button ID and the two click handlers must stay in
            // this order. The first optional handler changes the relative-to reference and the
            // second refreshes the marker's X parameter label and active function.
            m_viewContainer.PanelBase.SetContext(
                new SoftPanelActivationInfo(typeof(Agilent.SA.Measurements.ModAccuracyMeasurement.VideoMarkerPanelInfo),
                            new object[] 
                            {
                                    //StaticText
                                    new int[]
                                    {
                                        41831, 41739, 41739, 41739, 41747, 41748                    //Bank 0: Lines 0-5 in UI Resource file
                                    },

                                    new int[]
                                    {
                                        41743                                                       //Bank 1: Lines 0-1 in UI Resource file
                                    },

                                    //MarkerTypeMembers
                                    new int[]
                                    {
                                        //Bank  2
                                        41738, 41738, 41738, 41738, 41738,                          //Lines 0-4 in UI Resource file 
                                        41738, 41738, 41738, 41738, 41738,                          //Lines 5-9 in UI Resource file                                    
                                        41738, 41738, 41738                                         //Lines 10-12 in UI Resource file    
                                    },

                                    //MarkerTraceMembers
                                    new int[]
                                    {
                                        //Bank  3
                                        41745, 41745, 41745, 41745, 41745,                          //Lines 0-4 in UI Resource file  
                                        41745, 41745, 41745, 41745, 41745,                          //Lines 5-9 in UI Resource file                             
                                        41745, 41745, 41745                                         //Lines 10-12 in UI Resource file    
                                    },

                                    //TraceSubPanel
                                    typeof(MarkerTracePanelInfo),                                   //Used to pop up MarkerTrace panel
                                    true,
                                    
                                    //Other button
                                    41746,
                                    
                                    //OptionalClickHandler1
                                    new EventHandler(SelectRelativeToNumButton_Click),
                                    
                                    //OptionalClickHandler2
                                    new EventHandler(MarkerTraceMemberButton_Click)
                            }));

            // 0-based index of the selected marker, used to write its trace.
            int selectedMarker = m_selectedMarker.Value - 1;
            // The trace is chosen automatically only while every marker is off, so pressing the
            // key again does not overwrite a trace the user has already chosen.
            if (!m_markerDataHandler.IsAnyMarkerOn)
            {
                switch ((ViewType)m_data.SafeGet<IEnumParameter>("ViewSwitch").Value)
                {
                    case ViewType.Constellation:
                        m_markerTraceArray[selectedMarker].Value = MarkerTrace.dot;
                        break;
                    case ViewType.Quad:
                        // The quad view takes the trace from its focused window; the meter window
                        // has no trace of its own and falls back to the magnitude-error trace.
                        switch (m_viewContainer.QuadView.WindowFocus)
                        {
                            case IqErrorQuadWindowTypeEnum.Magnitude:
                                m_markerTraceArray[selectedMarker].Value = MarkerTrace.MagErrorVSym;
                                break;
                            case IqErrorQuadWindowTypeEnum.Phase:
                                m_markerTraceArray[selectedMarker].Value = MarkerTrace.PhErrorVSym;
                                break;
                            case IqErrorQuadWindowTypeEnum.EVM:
                                m_markerTraceArray[selectedMarker].Value = MarkerTrace.EVMVSym;
                                break;
                            case IqErrorQuadWindowTypeEnum.Meter:
                                m_markerTraceArray[selectedMarker].Value = MarkerTrace.MagErrorVSym;
                                break;
                        }
                        break;
                    case ViewType.ChannelResponse:
                        // The channel response view chooses among its three frequency graphs by
                        // focus; a focus not listed leaves the trace unchanged.
                        switch (m_viewContainer.ChannelFreqResponseView.WindowFocus)
                        {
                            case ChannelFreqResponseWindowTypeEnum.AmptdVsFreq:
                                m_markerTraceArray[selectedMarker].Value = MarkerTrace.AmptdVsFreq;
                                break;
                            case ChannelFreqResponseWindowTypeEnum.PhaseVsFreq:
                                m_markerTraceArray[selectedMarker].Value = MarkerTrace.PhaseVsFreq;
                                break;
                            case ChannelFreqResponseWindowTypeEnum.GpDlyVsFreq:
                                m_markerTraceArray[selectedMarker].Value = MarkerTrace.GroupDelayVsFreq;
                                break;
                        }
                        break;
                    case ViewType.ChannelImpulseResponse:
                        m_markerTraceArray[selectedMarker].Value = MarkerTrace.AmptdVsTime;
                        break;
                    // Views not listed here, such as the peak table, leave the marker's stored
                    // trace as it was.
                    default:
                        break;
                }
            }

            // Same 0-based index as above, taken again after the trace has been written.
            int currMarker = m_selectedMarker.Value - 1;
            // The order is trace, then state, then initialization: the marker is turned on and its
            // X array is seeded from the trace chosen just above.
            if (!m_markerDataHandler.IsAnyMarkerOn)
            {
                m_markerStateArray[m_selectedMarker.Value - 1].Value = true;
                m_markerDataHandler.initializeXArrayFromMarkerTrace(currMarker);
            }

            // The active function is pointed at the selected marker's X parameter whether or not a
            // marker was just turned on.
            m_viewContainer.ActiveFunction.SelectedObject = m_markerXArray[currMarker];
        }

        /// <summary>
        /// Handles the Peak Search hard key. It opens the DVB peak search panel with its button
        /// handlers and, when all markers are off, picks a trace for the selected marker the same
        /// way MarkerHKeyPressed does. It then runs a maximum search for that marker.
        /// </summary>
        public void PeakSearchHKeyPressed()
        {
            // Resource IDs for the panel's static text, buttons and excursion and threshold
            // entries, passed by position in the array below.
            int peakSearchStaticTextInvalidIndex = 41774;
            int peakSearchStaticTextMarkerControl = 41775;
            int peakSearchStaticTextDVBPeakResultsAmplitude = 41776;
            int peakSearchStaticTextDVBPeakResultsFrequencySymb = 41777;
            int peakSearchStaticTextDVBPeakResultsTimeIndex = 41778;
            int peakSearchStaticTextStatisticValues = 0;
            int otherButton = 41787;
            int otherButton2 = 41788;

            int excursionValue = 41779;
            int thresholdValue = 41783;
            // Positional arguments: six static-text IDs, two other-button IDs, five click handlers
            // with the fifth slot null, the peak-to-peak and minimum handlers, the excursion flag
            // with the excursion and threshold IDs, and finally the view container.
            m_viewContainer.PanelBase.SetContext(
                new SoftPanelActivationInfo(typeof(Agilent.SA.Measurements.ModAccuracyMeasurement.DVBPeakSearchPanelInfo),
                     new object[] 
                        {
                           // StaticText Index (Bank 0)
                            peakSearchStaticTextInvalidIndex,
                            peakSearchStaticTextMarkerControl,
                            peakSearchStaticTextDVBPeakResultsAmplitude,
                            peakSearchStaticTextDVBPeakResultsFrequencySymb,
                            peakSearchStaticTextDVBPeakResultsTimeIndex,
                            peakSearchStaticTextStatisticValues,
                            
                            otherButton,
                            otherButton2,

                             
                            new EventHandler(NextLowerButton_Click),
                            new EventHandler(NextRightButton_Click),
                            new EventHandler(NextLeftButton_Click),
                            new EventHandler(MarkerDeltaButton_Click),
                            null,

                            new EventHandler(PkToPkSearchButton_Click),
                            new EventHandler(MinSearchButton_Click),

                            //excursion
                            true,
                            excursionValue,
                            thresholdValue,

                            m_viewContainer
                         }
                         )
            );

            // 0-based index of the selected marker, used only for the trace choice below.
            int selectedMarker = m_selectedMarker.Value - 1;
            if (!m_markerDataHandler.IsAnyMarkerOn)
            {
                // Unlike MarkerHKeyPressed, this switch names the peak table and preview trace
                // views, but for them it still leaves the trace unchanged.
                switch ((ViewType)m_data.SafeGet<IEnumParameter>("ViewSwitch").Value)
                {
                    case ViewType.PeakTable:
                        break;

                    case ViewType.PreviewTrace:
                        break;

                    case ViewType.Constellation:
                        m_markerTraceArray[selectedMarker].Value = MarkerTrace.dot;
                        break;

                    case ViewType.Quad:
                        switch (m_viewContainer.QuadView.WindowFocus)
                        {
                            case IqErrorQuadWindowTypeEnum.Magnitude:
                                m_markerTraceArray[selectedMarker].Value = MarkerTrace.MagErrorVSym;
                                break;

                            case IqErrorQuadWindowTypeEnum.Phase:
                                m_markerTraceArray[selectedMarker].Value = MarkerTrace.PhErrorVSym;
                                break;

                            case IqErrorQuadWindowTypeEnum.EVM:
                                m_markerTraceArray[selectedMarker].Value = MarkerTrace.EVMVSym;
                                break;
                            case IqErrorQuadWindowTypeEnum.Meter:
                                m_markerTraceArray[selectedMarker].Value = MarkerTrace.MagErrorVSym;
                                break;
                        }
                        break;

                    case ViewType.ChannelResponse:
                        switch (m_viewContainer.ChannelFreqResponseView.WindowFocus)
                        {
                            case ChannelFreqResponseWindowTypeEnum.AmptdVsFreq:
                                m_markerTraceArray[selectedMarker].Value = MarkerTrace.AmptdVsFreq;
                                break;

                            case ChannelFreqResponseWindowTypeEnum.PhaseVsFreq:
                                m_markerTraceArray[selectedMarker].Value = MarkerTrace.PhaseVsFreq;
                                break;

                            case ChannelFreqResponseWindowTypeEnum.GpDlyVsFreq:
                                m_markerTraceArray[selectedMarker].Value = MarkerTrace.GroupDelayVsFreq;
                                break;
                        }
                        break;

                    case ViewType.ChannelImpulseResponse:
                        m_markerTraceArray[selectedMarker].Value = MarkerTrace.AmptdVsTime;
                        break;

                    default:
                        break;
                }
            }

            //Marker Status Change
            int markerNum = m_selectedMarker.Value;
            // Passes the 1-based marker number, while the trace choice above used the 0-based
            // index. This method does not set the marker's on/off state itself.
            m_markerDataHandler.PeakSearchMax(markerNum);
        }


        #endregion

        #region Known Event Handler

        /// <summary>
        /// Runs after the container refreshes its traces. Marker modes, positions and texts are
        /// rebuilt first, then every graph is redrawn with RefreshType.Data, and the active
        /// function is re-pointed last, so the redraw already sees the new marker state.
        /// </summary>
        private void GraphView_TraceRefreshed(object sender, EventArgs e)
        {
            //Update X/Y value
            if (m_markerDataHandler.IsAnyMarkerOn)
            {
                UpdateMarker();
            }
            else
            {
                // With no marker on, every slot is switched off on all graphs, which clears
                // anything still drawn from an earlier refresh.
                for (int index = 0; index < MarkerDataHandler.MARKER_NUM; index++)
                {
                    ClearMarker(index);
                }
            }

            //Refresh
            RefreshType refreshType = RefreshType.Data;
            RefreshMarker(refreshType);

            //Active Function Panel Sync
            SyncPanelsToDataObjects();
        }

        /// <summary>
        /// Synchronize all panels to new data object location.
        /// </summary>
        private void SyncPanelsToDataObjects()
        {
            // Holds DataObject.SyncRoot while it reads the active function and the marker X array;
            // UpdateMarker takes the same lock.
            lock (DataObject.SyncRoot)
            {
                var fn = m_viewContainer.ActiveFunction;
                if (fn != null)
                {
                    // If the active function is editing any marker's X parameter, it is moved to
                    // the selected marker's entry; if it is editing something else or nothing, it
                    // is left alone. The loop returns at the first match, since one reassignment
                    // is enough.
                    foreach (IParameter obj in this.m_markerXArray)
                    {
                        if (fn.SelectedObject != null && fn.SelectedObject.Equals(obj))
                        {
                            var newObj = this.m_markerXArray[m_selectedMarker.Value - 1];
                            fn.SelectedObject = newObj;
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Public, so it can also be called outside a refresh. Markers that are on but not selected
        /// are redrawn first and markers that are off are switched off. The selected marker is
        /// handled last, so the graph.SelectedMarker write in SetMarkerPointer leaves its graph
        /// selecting it.
        /// </summary>
        public void UpdateMarker()
        {
            lock (DataObject.SyncRoot)
            {
                //Note that this part relies on the XY value are already valid (not NaN)
                int currMarker = m_selectedMarker.Value - 1;
                for (int index = 0; index < MarkerDataHandler.MARKER_NUM; index++)
                {
                    if (m_markerStateArray[index].Value)
                    {
                        if (index != currMarker)
                        {
                            UpdateMarkerText(index);
                        }
                    }
                    else
                    {
                        ClearMarker(index);
                    }
                }
                // The selected marker is first switched off on all nine graphs and then redrawn,
                // so it stays visible only on the graph its trace picks in UpdateMarkerText.
                if (m_markerStateArray[currMarker].Value)
                {
                    ClearMarker(currMarker);
                    UpdateMarkerText(currMarker);
                }
                if (!m_viewContainer.ActiveFunction.InputInProgress())
                {
                    m_viewContainer.ActiveFunction.EndInput();
                }
            }
        }

        /// <summary>
        /// Turns one 0-based slot off on every graph, whatever trace it uses; the index must be
        /// below MARKER_NUM because every graph's Markers collection is indexed directly.
        /// </summary>
        private void ClearMarker(int index)
        {
            m_IqPolarGraph.Markers[index].Mode = MarkerMode.Off;
            m_MagErrVsSymbolGraph.Markers[index].Mode = MarkerMode.Off;
            m_PhaseErrVsSymbolGraph.Markers[index].Mode = MarkerMode.Off;
            m_AmptdVsFreqGraph.Markers[index].Mode = MarkerMode.Off;
            m_PhaseVsFreqGraph.Markers[index].Mode = MarkerMode.Off;
            m_GDVsFreqGraph.Markers[index].Mode = MarkerMode.Off;
            m_AmptdVsTimeGraph.Markers[index].Mode = MarkerMode.Off;
            m_EvmVsSymbolGraph.Markers[index].Mode = MarkerMode.Off;
            m_PeakTableTraceGraph.Markers[index].Mode = MarkerMode.Off;
        }

        /// <summary>
        /// Redraws all nine graphs with the same refresh type, including graphs whose views are not
        /// currently shown.
        /// </summary>
        private void RefreshMarker(RefreshType refreshType)
        {
            m_IqPolarGraph.Refresh(refreshType);
            m_MagErrVsSymbolGraph.Refresh(refreshType);
            m_PhaseErrVsSymbolGraph.Refresh(refreshType);
            m_AmptdVsFreqGraph.Refresh(refreshType);
            m_PhaseVsFreqGraph.Refresh(refreshType);
            m_GDVsFreqGraph.Refresh(refreshType);
            m_AmptdVsTimeGraph.Refresh(refreshType);
            m_EvmVsSymbolGraph.Refresh(refreshType);
            m_PeakTableTraceGraph.Refresh(refreshType);
        }

        /// <summary>
        /// Places one marker, given by its 0-based markerNum, on the graph its trace selects and
        /// writes that graph's readout. From the data handler, GetMarkerYList gives the values
        /// shown, GetMarkerAbsYPosList the plot Y (and both coordinates for the constellation),
        /// GetMarkerAbsXPosition the absolute X and GetMarkerXData the X printed in the label.
        /// </summary>
        private void UpdateMarkerText(int markerNum)
        {
            MarkerType markerType = m_markerDataHandler.GetMarkerType(markerNum);
            MarkerTrace markerTrace = (MarkerTrace)m_markerDataHandler.GetMarkerTrace(markerNum);

            int markerAbsXPosi = default(int);
            int markerXData = default(int);
            double markerAbsXPosiDouble = default(double);
            double markerXDataDouble = default(double);
            // Center frequency and symbol rate define the frequency graphs' screen axis; only the
            // three frequency cases use the values derived from them.
            IFrequencyParameter centerFrequ = m_data.SafeGet<IFrequencyParameter>("Center Frequency");
            IFrequencyParameter symbolRate = m_data.SafeGet<IFrequencyParameter>("Symbol Rate");

            // Screen point 0 sits at the center frequency minus half the symbol rate, and each
            // point is symbolRate/1023 Hz wide. For example, a center of 100 MHz and a symbol rate
            // of 5.115 MHz give firstFrequ = 97.4425 MHz and a step of 5 kHz.
            double firstFrequ = centerFrequ.Value - symbolRate.Value / 2;
            double screenFreqPointDis = symbolRate.Value / 1023;


            string suppStr;
            string markerI;
            string markerQ;
            string markerMag;
            string markerPh;
            string markerGd;



            // Label prefix: a Normal marker at index 2 gives "Mkr3 ", and any other type gives
            // "ΔMkr3 ".
            var markerStr = markerType == MarkerType.Normal ? "Mkr" + (markerNum + 1).ToString() + " " : "ΔMkr" + (markerNum + 1).ToString() + " ";
            // Looked up by name again. The suffixes written below go to the first twelve X
            // parameters of all markers, not only to markerNum.
            var markerXArray = m_data.SafeGet<IDoubleParameterArray>("MarkerXValue");
            // Every call first resets the suffix to "symbol", and the frequency and time cases
            // below overwrite it with "Hz" or "s". The marker drawn last therefore sets the suffix
            // every marker's X parameter shows.
            for (int index = 0; index < 12; index++)
            {
                // set the formatted suffix to "symbol" for the remaining graphs
                markerXArray[index].FormattedValueSuffix = "symbol";
            }
            switch (markerTrace)
            {
                case MarkerTrace.dot:
                    {
                        ListValue markerYList = m_markerDataHandler.GetMarkerYList(markerNum);
                        ListValue markerPosi = m_markerDataHandler.GetMarkerAbsYPosList(markerNum);
                        // polar is true here, so the marker gets the Normal or Delta mode.
                        SetMarkerPointer(m_IqPolarGraph, markerNum, markerType, true);
                        m_IqPolarGraph.Markers[markerNum].X = (float)markerPosi[0];
                        m_IqPolarGraph.Markers[markerNum].Y = (float)markerPosi[1];

                        suppStr = m_markerDataHandler.GetMarkerXData(markerNum).ToString();

                        m_IqPolarGraph.MarkerReadOut.FirstLineText.FormatedString = markerStr + suppStr + " symbol";

                        markerI = ((float)markerYList[0]).ToString("F5");
                        markerQ = ((float)markerYList[1]).ToString("F5");

                        m_IqPolarGraph.MarkerReadOut.SecondLineText.FormatedString = "I: " + markerI;
                        m_IqPolarGraph.MarkerReadOut.ThirdLineText.FormatedString = "Q: " + markerQ;
                    }
                    break;

                // Magnitude error: X is the absolute position cast to int, which truncates toward
                // zero (12.7 becomes 12), and Y is entry 0 of the position list. The readout shows
                // the symbol and the value to five decimals in percent.
                case MarkerTrace.MagErrorVSym:
                    {
                        ListValue markerYList = m_markerDataHandler.GetMarkerYList(markerNum);
                        ListValue markerPosi = m_markerDataHandler.GetMarkerAbsYPosList(markerNum);

                        //Setup Marker
                        m_MagErrVsSymbolGraph.Markers[markerNum].TraceData = m_MagErrVsSymbolGraph.Traces[0];
                        SetMarkerPointer(m_MagErrVsSymbolGraph, markerNum, markerType, true);
                        markerAbsXPosi = (int)m_markerDataHandler.GetMarkerAbsXPosition(markerNum);
                        markerXData = (int)m_markerDataHandler.GetMarkerXData(markerNum);
                        m_MagErrVsSymbolGraph.Markers[markerNum].X = markerAbsXPosi;
                        m_MagErrVsSymbolGraph.Markers[markerNum].Y = (float)markerPosi[0];

                        //get marker title and tar_img data
                        markerStr = markerStr + markerXData.ToString();
                        markerMag = ((float)markerYList[0]).ToString("F5");

                        m_MagErrVsSymbolGraph.MarkerReadOut.FirstLineText.FormatedString = markerStr + " symbol";
                        m_MagErrVsSymbolGraph.MarkerReadOut.SecondLineText.FormatedString = markerMag + " %";
                    }
                    break;

                // Phase error: same layout as magnitude error, with the value read out in degrees.
                case MarkerTrace.PhErrorVSym:
                    {
                        ListValue markerYList = m_markerDataHandler.GetMarkerYList(markerNum);
                        ListValue markerPosi = m_markerDataHandler.GetMarkerAbsYPosList(markerNum);

                        //Setup Marker
                        m_PhaseErrVsSymbolGraph.Markers[markerNum].TraceData = m_PhaseErrVsSymbolGraph.Traces[0];
                        SetMarkerPointer(m_PhaseErrVsSymbolGraph, markerNum, markerType, true);
                        markerAbsXPosi = (int)m_markerDataHandler.GetMarkerAbsXPosition(markerNum);
                        markerXData = (int)m_markerDataHandler.GetMarkerXData(markerNum);
                        m_PhaseErrVsSymbolGraph.Markers[markerNum].X = markerAbsXPosi;
                        m_PhaseErrVsSymbolGraph.Markers[markerNum].Y = (float)markerPosi[0];

                        //get marker title and tar_img data
                        markerStr = markerStr + markerXData.ToString();
                        markerPh = ((float)markerYList[0]).ToString("F5");
                        m_PhaseErrVsSymbolGraph.MarkerReadOut.FirstLineText.FormatedString = markerStr + " symbol";
                        m_PhaseErrVsSymbolGraph.MarkerReadOut.SecondLineText.FormatedString = markerPh + " deg";
                    }
                    break;

                // EVM: same layout as the other symbol graphs. The unit follows the YScaleType
                // parameter, "dB" when it equals YScaleType.dB and "%" otherwise.
                case MarkerTrace.EVMVSym:
                    {
                        ListValue markerYList = m_markerDataHandler.GetMarkerYList(markerNum);
                        ListValue markerPosi = m_markerDataHandler.GetMarkerAbsYPosList(markerNum);

                        //Setup Marker
                        m_EvmVsSymbolGraph.Markers[markerNum].TraceData = m_EvmVsSymbolGraph.Traces[0];
                        SetMarkerPointer(m_EvmVsSymbolGraph, markerNum, markerType, true);
                        markerAbsXPosi = (int)m_markerDataHandler.GetMarkerAbsXPosition(markerNum);
                        markerXData = (int)m_markerDataHandler.GetMarkerXData(markerNum);
                        m_EvmVsSymbolGraph.Markers[markerNum].X = markerAbsXPosi;
                        m_EvmVsSymbolGraph.Markers[markerNum].Y = (float)markerPosi[0];

                        //get marker title and tar_img data
                        markerStr = markerStr + markerXData.ToString();
                        markerMag = ((float)markerYList[0]).ToString("F5");

                        m_EvmVsSymbolGraph.MarkerReadOut.FirstLineText.FormatedString = markerStr + " symbol";

                        if (m_data.SafeGet<IEnumParameter>("YScaleType").Value.Equals(YScaleType.dB))
                        {
                            m_EvmVsSymbolGraph.MarkerReadOut.SecondLineText.FormatedString = markerMag + " dB";
                        }
                        else
                        {
                            m_EvmVsSymbolGraph.MarkerReadOut.SecondLineText.FormatedString = markerMag + " %";
                        }
                    }
                    break;
                            
                // Amplitude vs frequency: the X parameters get the "Hz" suffix and the absolute
                // frequency is mapped to a screen point. With the example above, a marker at 100
                // MHz lands at (100 − 97.4425) MHz / 5 kHz = 511.5. The label shows the X data in
                // hertz to two decimals and the value in dB.
                case MarkerTrace.AmptdVsFreq:
                    for (int index = 0; index < 12; index++)
                    {
                        markerXArray[index].FormattedValueSuffix = "Hz";
                    }

                    ListValue markerYLis = m_markerDataHandler.GetMarkerYList(markerNum);
                    ListValue markerPosit = m_markerDataHandler.GetMarkerAbsYPosList(markerNum);

                    //Setup Marker
                    m_AmptdVsFreqGraph.Markers[markerNum].TraceData = m_AmptdVsFreqGraph.Traces[0];
                    SetMarkerPointer(m_AmptdVsFreqGraph, markerNum, markerType, true);

                    markerAbsXPosiDouble = m_markerDataHandler.GetMarkerAbsXPosition(markerNum);
                    markerXDataDouble = m_markerDataHandler.GetMarkerXData(markerNum);

                    // This is the inverse of the mapping in SelectMarkerXChanged, which turns a
                    // dragged screen point back into hertz.
                    m_AmptdVsFreqGraph.Markers[markerNum].X = (markerAbsXPosiDouble - firstFrequ) / screenFreqPointDis;
                    m_AmptdVsFreqGraph.Markers[markerNum].Y = (float)markerPosit[0];

                    //get marker title and tar_img data
                    markerStr = markerStr + markerXDataDouble.ToString("F2");
                    markerMag = ((float)markerYLis[0]).ToString("F5");

                    m_AmptdVsFreqGraph.MarkerReadOut.FirstLineText.FormatedString = markerStr + " Hz";
                    m_AmptdVsFreqGraph.MarkerReadOut.SecondLineText.FormatedString = markerMag + " dB";
                    break;

                // Phase vs frequency: same frequency mapping and label as amplitude, with the
                // value in degrees.
                case MarkerTrace.PhaseVsFreq:
                    for (int index = 0; index < 12; index++)
                    {
                        markerXArray[index].FormattedValueSuffix = "Hz";
                    }

                    ListValue markerYList_PVF = m_markerDataHandler.GetMarkerYList(markerNum);
                    ListValue markerPosi_PVF = m_markerDataHandler.GetMarkerAbsYPosList(markerNum);

                    //Setup Marker
                    m_PhaseVsFreqGraph.Markers[markerNum].TraceData = m_PhaseVsFreqGraph.Traces[0];
                    SetMarkerPointer(m_PhaseVsFreqGraph, markerNum, markerType, true);

                    markerAbsXPosiDouble = m_markerDataHandler.GetMarkerAbsXPosition(markerNum);
                    markerXDataDouble = m_markerDataHandler.GetMarkerXData(markerNum);

                    m_PhaseVsFreqGraph.Markers[markerNum].X = (markerAbsXPosiDouble - firstFrequ) / screenFreqPointDis;
                    m_PhaseVsFreqGraph.Markers[markerNum].Y = (float)markerPosi_PVF[0];

                    //get marker title and tar_img data
                    markerStr = markerStr + markerXDataDouble.ToString("F2");
                    markerPh = ((float)markerYList_PVF[0]).ToString("F5");

                    m_PhaseVsFreqGraph.MarkerReadOut.FirstLineText.FormatedString = markerStr + " Hz";
                    m_PhaseVsFreqGraph.MarkerReadOut.SecondLineText.FormatedString = markerPh + " deg";
                    break;

                // Group delay vs frequency: same frequency mapping and label, with the value in
                // ns.
                case MarkerTrace.GroupDelayVsFreq:
                    for (int index = 0; index < 12; index++)
                    {
                        markerXArray[index].FormattedValueSuffix = "Hz";
                    }

                    ListValue markerYList_GDVF = m_markerDataHandler.GetMarkerYList(markerNum);
                    ListValue markerPosi_GDVF = m_markerDataHandler.GetMarkerAbsYPosList(markerNum);

                    //Setup Marker
                    m_GDVsFreqGraph.Markers[markerNum].TraceData = m_GDVsFreqGraph.Traces[0];
                    SetMarkerPointer(m_GDVsFreqGraph, markerNum, markerType, true);

                    markerAbsXPosiDouble = m_markerDataHandler.GetMarkerAbsXPosition(markerNum);
                    markerXDataDouble = m_markerDataHandler.GetMarkerXData(markerNum);

                    m_GDVsFreqGraph.Markers[markerNum].X = (markerAbsXPosiDouble - firstFrequ) / screenFreqPointDis;
                    m_GDVsFreqGraph.Markers[markerNum].Y = (float)markerPosi_GDVF[0];

                    //get marker title and tar_img data
                    markerStr = markerStr + markerXDataDouble.ToString("F2");
                    markerGd = ((float)markerYList_GDVF[0]).ToString("F5");

                    m_GDVsFreqGraph.MarkerReadOut.FirstLineText.FormatedString = markerStr + " Hz";
                    m_GDVsFreqGraph.MarkerReadOut.SecondLineText.FormatedString = markerGd + " ns";
                    break;

                // Impulse response: X is used directly in seconds, and the marker is mirrored onto
                // the peak table graph with the same mode, position and readout. The label shows
                // the X data to eight decimals of seconds and the value to two decimals of dB.
                case MarkerTrace.AmptdVsTime:
                    for (int index = 0; index < 12; index++)
                    {
                        markerXArray[index].FormattedValueSuffix = "s";
                    }

                    ListValue markerYList_AVT = m_markerDataHandler.GetMarkerYList(markerNum);
                    ListValue markerPosi_AVT = m_markerDataHandler.GetMarkerAbsYPosList(markerNum);

                    //Setup Marker
                    m_AmptdVsTimeGraph.Markers[markerNum].TraceData = m_AmptdVsTimeGraph.Traces[0];
                    // polar is false for both time graphs, so SetMarkerPointer gives them the
                    // NormalVideo or DeltaVideo mode.
                    SetMarkerPointer(m_AmptdVsTimeGraph, markerNum, markerType, false);

                    m_PeakTableTraceGraph.Markers[markerNum].TraceData = m_PeakTableTraceGraph.Traces[0];
                    SetMarkerPointer(m_PeakTableTraceGraph, markerNum, markerType, false);

                    markerAbsXPosiDouble = m_markerDataHandler.GetMarkerAbsXPosition(markerNum);
                    markerXDataDouble = m_markerDataHandler.GetMarkerXData(markerNum);

                    m_AmptdVsTimeGraph.Markers[markerNum].X = markerAbsXPosiDouble;
                    m_AmptdVsTimeGraph.Markers[markerNum].Y = (float)markerPosi_AVT[0];

                    m_PeakTableTraceGraph.Markers[markerNum].X = markerAbsXPosiDouble;
                    m_PeakTableTraceGraph.Markers[markerNum].Y = (float)markerPosi_AVT[0];

                    //get marker title and tar_img data
                    markerStr = markerStr + markerXDataDouble.ToString("F8");

                    markerMag = ((float)markerYList_AVT[0]).ToString("F2");

                    m_AmptdVsTimeGraph.MarkerReadOut.FirstLineText.FormatedString = markerStr + " s";
                    m_AmptdVsTimeGraph.MarkerReadOut.SecondLineText.FormatedString = markerMag + " dB";

                    m_PeakTableTraceGraph.MarkerReadOut.FirstLineText.FormatedString = markerStr + " s";
                    m_PeakTableTraceGraph.MarkerReadOut.SecondLineText.FormatedString = markerMag + " dB";
                    break;
            }
        }

        /// <summary>
        /// Sets one marker's drawing mode from its type and makes it the graph's selected marker,
        /// in 1-based numbering. polar true gives Normal or Delta, false gives NormalVideo or
        /// DeltaVideo, and any other type turns the marker off. Example: Delta, polar false,
        /// markerNum 2 gives DeltaVideo and SelectedMarker 3.
        /// </summary>
        private void SetMarkerPointer(DisplayBase graph, int markerNum, MarkerType markerType, bool polar)
        {
            switch (markerType)
            {
                case MarkerType.Normal:
                    if (polar)
                    {
                        graph.Markers[markerNum].Mode = MarkerMode.Normal;
                    }
                    else
                    {
                        graph.Markers[markerNum].Mode = MarkerMode.NormalVideo;
                    }
                    break;
                case MarkerType.Delta:
                    if (polar)
                    {
                        graph.Markers[markerNum].Mode = MarkerMode.Delta;
                    }
                    else
                    {
                        graph.Markers[markerNum].Mode = MarkerMode.DeltaVideo;
                    }
                    break;
                default:
                    graph.Markers[markerNum].Mode = MarkerMode.Off;
                    break;
            }
            // This is set even when the mode is Off, so each call moves the graph's selection to
            // this marker.
            graph.SelectedMarker = markerNum + 1;
        }

        /// <summary>
        /// Raised by any of the nine graphs when the user changes its selected marker. The graph's
        /// 1-based number is copied to the shared parameter, and the active function is pointed at
        /// that marker's X parameter only if the marker is on; otherwise it is cleared.
        /// </summary>
        void SelectMarkerNumChanged(object sender, EventArgs e)
        {
            var graph = (DisplayBase)sender;
            m_selectedMarker.Value = graph.SelectedMarker;
            int currMarker = graph.SelectedMarker - 1;
            if (m_markerStateArray[currMarker].Value)
            {
                m_viewContainer.ActiveFunction.SelectedObject = m_markerXArray[currMarker];
            }
            else
            {
                m_viewContainer.ActiveFunction.SelectedObject = null;
            }
        }

        /// <summary>
        /// Raised when the user moves the selected marker on a graph. The new graph position is
        /// written into that marker's X parameter, converted from screen points to hertz on
        /// frequency traces and taken relative to the reference marker for Delta markers.
        /// </summary>
        void SelectMarkerXChanged(object sender, EventArgs e)
        {
            var graph = (DisplayBase)sender;
            int currMarker = graph.SelectedMarker - 1;
            // The marker's trace decides whether the dragged position needs converting to hertz.
            IEnumParameter markerTrace = m_markerTraceArray[currMarker];
            //User controls X position point by point
            MarkerTrace memberBase = (MarkerTrace)markerTrace.Value;
            // If the marker is off we can't get the locationin of the marker.
            if ((MarkerType)m_markerTypeArray[currMarker].Value != MarkerType.OFF)
            {
                // Graph X of the selected marker, in the graph's own units: symbols, seconds or
                // screen points.
                double newY = graph.SelectedMarkerData.X;
                // The frequency graphs are plotted in screen points, so the position is turned
                // back into hertz.
                if (memberBase == MarkerTrace.AmptdVsFreq || memberBase == MarkerTrace.PhaseVsFreq || memberBase == MarkerTrace.GroupDelayVsFreq)
                {
                    double symbolRateValue = m_data.SafeGet<IFrequencyParameter>("Symbol Rate").Value;
                    // Example: symbol rate 5.115 MHz, center 100 MHz and point 511.5 give 97.4425
                    // MHz + 511.5 × 5 kHz = 100 MHz, the inverse of the mapping in
                    // UpdateMarkerText.
                    newY = m_data.SafeGet<IFrequencyParameter>("Center Frequency").Value - symbolRateValue / 2 + newY * (symbolRateValue / 1023);
                }

                // OFF was excluded above, so any type that is not Normal is handled as Delta here.
                if ((MarkerType)m_markerTypeArray[currMarker].Value == MarkerType.Normal)
                {
                    m_markerXArray[currMarker].Value = newY;
                }
                else
                {
                    // Reference numbers are 1-based, so one is subtracted to index the X array.
                    // The delta X is the absolute graph position minus the reference marker's
                    // absolute X.
                    int relativeIndex = m_markerDataHandler.GetMarkerReference(currMarker) - 1;
                    // Example: Delta marker 2 refers to marker 1 at absolute position 40, is
                    // dragged to 55, and stores 15.
                    m_markerXArray[currMarker].Value = newY - m_markerDataHandler.GetMarkerAbsXPosition(relativeIndex);
                }
            }
        }

        /// <summary>
        /// Runs when the SelectedMarker parameter changes. It always points the active function at
        /// the new marker's X parameter, even when that marker is off. For a marker that is on, it
        /// also sets the display name: "Marker 3" for Normal or "Marker 3 Δ" for Delta at index 2.
        /// Any other type keeps the name it had.
        /// </summary>
        private void SelectedMarker_ValueChanged(object sender, System.EventArgs e)
        {
            int scanMarker = m_selectedMarker.Value - 1;
            MarkerTrace markerTrace = (MarkerTrace)(m_markerTraceArray[scanMarker].Value);
            m_viewContainer.ActiveFunction.SelectedObject = m_markerXArray[scanMarker];

            if (m_markerStateArray[m_selectedMarker.Value - 1].Value)
            {
                if ((MarkerType)m_markerTypeArray[scanMarker].Value == MarkerType.Normal)
                {
                    m_markerXArray[scanMarker].DisplayName = "Marker " + (scanMarker + 1).ToString();
                }
                else if ((MarkerType)m_markerTypeArray[scanMarker].Value == MarkerType.Delta)
                {
                    m_markerXArray[scanMarker].DisplayName = "Marker " + (scanMarker + 1).ToString() + " Δ";
                }
            }
        }

        #endregion

        #region UI Event Handler
        /// <summary>
        /// Wired as the marker panel's second optional click handler. It sets the active function
        /// the way SelectMarkerNumChanged does, clearing it when the marker is off, and renames the
        /// X parameter the way SelectedMarker_ValueChanged does.
        /// </summary>
        private void MarkerTraceMemberButton_Click(object sender, System.EventArgs e)
        {
            int scanMarker = m_selectedMarker.Value - 1;
            IEnumParameter markerTrace = m_markerTraceArray[scanMarker];
            MarkerTrace memberBase = (MarkerTrace)markerTrace.Value;
            if (m_markerStateArray[scanMarker].Value)
            {
                m_viewContainer.ActiveFunction.SelectedObject = m_markerXArray[scanMarker];
            }
            else
            {
                m_viewContainer.ActiveFunction.SelectedObject = null;
            }

            IBooleanParameter tempbool = new BooleanParameter();
            if ((MarkerType)m_markerTypeArray[scanMarker].Value == MarkerType.Normal)
            {
                m_markerXArray[scanMarker].DisplayName = "Marker " + (scanMarker + 1).ToString();
                tempbool.Value = true;
            }
            else if ((MarkerType)m_markerTypeArray[scanMarker].Value == MarkerType.Delta)
            {
                m_markerXArray[scanMarker].DisplayName = "Marker " + (scanMarker + 1).ToString() + " Δ";
                tempbool.Value = false;
            }
        }

        /// <summary>
        /// Handler for the relative-to buttons: the clicked button's data, an int marker number,
        /// becomes the selected marker's reference.
        /// </summary>
        private void SelectRelativeToNumButton_Click(object sender, EventArgs e)
        {
            OneOfNSelectionButton currButton = (OneOfNSelectionButton)sender;
            m_relativeToArray[m_selectedMarker.Value - 1].Value = (int)currButton.ButtonData;

            int scanMarker = m_selectedMarker.Value - 1;
            IEnumParameter markerTrace = m_markerTraceArray[scanMarker];

            MarkerTrace memberBase = (MarkerTrace)markerTrace.Value;
            // Only the graph the selected marker's trace uses gets the new reference number;
            // AmptdVsTime updates both the impulse graph and the peak table graph, as in drawing.
            switch (memberBase)
            {
                case MarkerTrace.dot:
                    m_IqPolarGraph.Markers[scanMarker].RefNumber = m_markerDataHandler.GetMarkerReference(scanMarker);
                    break;
                case MarkerTrace.MagErrorVSym:
                    m_MagErrVsSymbolGraph.Markers[scanMarker].RefNumber = m_markerDataHandler.GetMarkerReference(scanMarker);
                    break;
                case MarkerTrace.PhErrorVSym:
                    m_PhaseErrVsSymbolGraph.Markers[scanMarker].RefNumber = m_markerDataHandler.GetMarkerReference(scanMarker);
                    break;
                case MarkerTrace.EVMVSym:
                    m_EvmVsSymbolGraph.Markers[scanMarker].RefNumber = m_markerDataHandler.GetMarkerReference(scanMarker);
                    break;
                case MarkerTrace.AmptdVsFreq:
                    m_AmptdVsFreqGraph.Markers[scanMarker].RefNumber = m_markerDataHandler.GetMarkerReference(scanMarker);
                    break;
                case MarkerTrace.PhaseVsFreq:
                    m_PhaseVsFreqGraph.Markers[scanMarker].RefNumber = m_markerDataHandler.GetMarkerReference(scanMarker);
                    break;
                case MarkerTrace.GroupDelayVsFreq:
                    m_GDVsFreqGraph.Markers[scanMarker].RefNumber = m_markerDataHandler.GetMarkerReference(scanMarker);
                    break;
                case MarkerTrace.AmptdVsTime:
                    m_AmptdVsTimeGraph.Markers[scanMarker].RefNumber = m_markerDataHandler.GetMarkerReference(scanMarker);
                    m_PeakTableTraceGraph.Markers[scanMarker].RefNumber = m_markerDataHandler.GetMarkerReference(scanMarker);
                    break;
            }

            // GetMarkerReference returns a 1-based number, so one is subtracted, and the X array
            // is then initialized for the reference marker rather than for the selected one.
            int markerNum = m_markerDataHandler.GetMarkerReference(scanMarker) - 1;
            m_markerDataHandler.initializeXArrayFromMarkerTrace(markerNum);
        }

        /// <summary>
        /// The peak search buttons take the marker from the data handler's GetSelectedMarker rather
        /// than from the SelectedMarker parameter, and each forwards to one search method of
        /// MarkerDataHandler.
        /// </summary>
        private void NextLowerButton_Click(object sender, System.EventArgs e)
        {
            int selectedMarker = m_markerDataHandler.GetSelectedMarker();
            m_markerDataHandler.PeakSearchNext(selectedMarker);
        }

        private void NextLeftButton_Click(object sender, System.EventArgs e)
        {
            int selectedMarker = m_markerDataHandler.GetSelectedMarker();
            m_markerDataHandler.PeakSearchNextLeft(selectedMarker);
        }

        private void NextRightButton_Click(object sender, System.EventArgs e)
        {
            int selectedMarker = m_markerDataHandler.GetSelectedMarker();
            m_markerDataHandler.PeakSearchNextRight(selectedMarker);
        }

        /// <summary>
        /// Same pattern for the peak-to-peak search, which takes the marker from GetSelectedMarker
        /// as well.
        /// </summary>
        private void PkToPkSearchButton_Click(object sender, System.EventArgs e)
        {
            int selectedMarker = m_markerDataHandler.GetSelectedMarker();
            m_markerDataHandler.PeakSearchPkToPk(selectedMarker);
        }

        /// <summary>
        /// Same pattern for the minimum search.
        /// </summary>
        private void MinSearchButton_Click(object sender, System.EventArgs e)
        {
            int selectedMarker = m_markerDataHandler.GetSelectedMarker();
            m_markerDataHandler.PeakSearchMin(selectedMarker);
        }

        /// <summary>
        /// Only the selected marker's type parameter changes here; its drawing mode and readout
        /// prefix change on the next UpdateMarker, which reads the type through the data handler.
        /// </summary>
        private void MarkerDeltaButton_Click(object sender, EventArgs e)
        {
            m_markerTypeArray[m_selectedMarker.Value - 1].Value = MarkerType.Delta;
        }

        #endregion

    }
}
