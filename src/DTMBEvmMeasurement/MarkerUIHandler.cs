/*
 * Keeps the marker display on the DTMB EVM measurement's nine graphs in step with the marker
 * parameters in the shared data dictionary, and turns user actions on graphs and soft panels into
 * parameter changes. The constructor fetches every graph and parameter once, binds each graph's
 * markers to a trace, sets default reference numbers and readout formats, and subscribes to graph,
 * view and parameter events. After each trace refresh, UpdateMarker redraws every enabled marker
 * through UpdateMarkerText, which uses the marker's trace to pick the graph or graphs, the pointer
 * mode and the readout text; all graphs are then refreshed and the active-function panel is
 * re-pointed. Positions, Y values, peak searches and X initialization are delegated to
 * MarkerDataHandler, while this class handles selection, panel setup and delta chains when the X
 * scale changes. Marker parameter arrays are indexed from 0, while SelectedMarker and reference
 * numbers count from 1.
 */
using System;

using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;

using MarkerType = Agilent.SA.Measurements.MarkerDepInfos.MarkerType;



namespace Agilent.SA.Measurements.DTMBEvmMeasurement
{
    using MarkerMode = Agilent.SA.Graph.MarkerMode;

    /// <summary>
    /// Stores no marker values of its own: positions, types and states live in dictionary
    /// parameters and in MarkerDataHandler, and this class reads them to draw and writes them back
    /// from user input.
    /// </summary>
    public class MarkerUIHandler
    {
        #region constructor

        /// <summary>
        /// Every graph and parameter is fetched here and cached in fields, so the view container's
        /// views and the named parameters must already exist; only a few handlers look parameters
        /// up again through m_data.
        /// </summary>
        public MarkerUIHandler(IDataDictionary data, DTMBEvmViewContainer viewContainer,
            MarkerDataHandler markerDataHandler )
        {
            m_data = data;
            m_viewContainer = viewContainer;
            m_markerDataHandler = markerDataHandler;

            // The markers at one index on all nine graphs stand for the same logical marker, which
            // is why later methods write the same index to each graph.
            m_iqPolarGraph = m_viewContainer.IqPolarView.PolarGraphResultControl.PolarGraph;
            m_MERVsCarrGraph = m_viewContainer.IQErrorQuadView.SubcarrierMERControl.MERVsCarrierGraph;
            m_SpectrumGraph = m_viewContainer.IQErrorQuadView.SpectrumControl.SpectrumGraph;
            m_AmptdVsCarrGraph = m_viewContainer.ChannelFreqResponseView.AmpvsFreqControl.AmpVsCarrierGraph;
            m_phaseVsCarrGraph = m_viewContainer.ChannelFreqResponseView.PhasevsFreqControl.PhaseVsCarrierGraph;
            m_GDVsCarrGraph = m_viewContainer.ChannelFreqResponseView.GroupDelayvsFreqControl.GDVsCarrierGraph;
            m_AmptdVsTimeGraph = m_viewContainer.ChannelImpulseRespView.AmpvsTimeControl.AmpVsTimeGraph;
            m_SpecFlatGraph = m_viewContainer.SpecFlatView.SpecFlatControl.AmpVsCarrierGraph;
            m_PeakTableTraceGraph = m_viewContainer.PeakTableView.AmpvsTimeControl.AmpVsTimeGraph;

            //initialize the Marker Ref Number
            for (int i = 0; i < MarkerDataHandler.MARKER_NUM; i++)
            {                
                // Every marker starts bound to a Traces[0]; UpdateMarkerText binds the drawing
                // graph's markers to that graph's own Traces[0] again each time it draws them.
                m_iqPolarGraph.Markers[i].TraceData = m_iqPolarGraph.Traces[0];
                m_MERVsCarrGraph.Markers[i].TraceData = m_MERVsCarrGraph.Traces[0];
                m_SpectrumGraph.Markers[i].TraceData = m_SpectrumGraph.Traces[0];
                m_AmptdVsCarrGraph.Markers[i].TraceData = m_AmptdVsCarrGraph.Traces[0];
                m_phaseVsCarrGraph.Markers[i].TraceData = m_phaseVsCarrGraph.Traces[0];
                m_GDVsCarrGraph.Markers[i].TraceData = m_GDVsCarrGraph.Traces[0];
                m_AmptdVsTimeGraph.Markers[i].TraceData = m_AmptdVsTimeGraph.Traces[0];
                // Here the spectrum-flatness and peak-table markers take the amplitude-vs-carrier
                // and amplitude-vs-time traces; the AmptdVsCarr and CCDFGauss cases of
                // UpdateMarkerText rebind them to their own graphs' traces.
                m_SpecFlatGraph.Markers[i].TraceData = m_AmptdVsCarrGraph.Traces[0];
                m_PeakTableTraceGraph.Markers[i].TraceData = m_AmptdVsTimeGraph.Traces[0];

                // Default references form a ring in 1-based numbers: marker 1 refers to marker 2,
                // marker 2 to marker 3 and so on, and the last marker wraps round to marker 1.
                // With more than one marker, no marker refers to itself.
                if (i != MarkerDataHandler.MARKER_NUM-1)
                {
                    m_iqPolarGraph.Markers[i].RefNumber = i + 2;
                    m_MERVsCarrGraph.Markers[i].RefNumber = i + 2;
                    m_SpectrumGraph.Markers[i].RefNumber = i + 2;
                    m_AmptdVsCarrGraph.Markers[i].RefNumber = i + 2;
                    m_phaseVsCarrGraph.Markers[i].RefNumber = i + 2;
                    m_GDVsCarrGraph.Markers[i].RefNumber = i + 2;
                    m_AmptdVsTimeGraph.Markers[i].RefNumber = i + 2;
                    m_SpecFlatGraph.Markers[i].RefNumber = i + 2;
                    m_PeakTableTraceGraph.Markers[i].RefNumber = i + 2;
 
                }
                else
                {
                    m_iqPolarGraph.Markers[i].RefNumber = 1;
                    m_MERVsCarrGraph.Markers[i].RefNumber = 1;
                    m_SpectrumGraph.Markers[i].RefNumber = 1;
                    m_AmptdVsCarrGraph.Markers[i].RefNumber = 1;
                    m_phaseVsCarrGraph.Markers[i].RefNumber = 1;
                    m_GDVsCarrGraph.Markers[i].RefNumber = 1;
                    m_AmptdVsTimeGraph.Markers[i].RefNumber = 1;
                    m_SpecFlatGraph.Markers[i].RefNumber = 1;
                    m_PeakTableTraceGraph.Markers[i].RefNumber = 1;
                }

                    
 
            }
            
            //initialize the Marker line text format
            m_iqPolarGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            m_iqPolarGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
            m_iqPolarGraph.MarkerReadOut.ThirdLineText.UseExternalFormat = true;
            // All nine graphs share these two handlers; each handler casts the sender back to
            // DisplayBase to learn which graph the user acted on.
            m_iqPolarGraph.SelectMarkerXChanged += SelectMarkerXChanged;
            m_iqPolarGraph.SelectMarkerNumChanged += SelectMarkerNumChanged;


            m_MERVsCarrGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            m_MERVsCarrGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
            m_MERVsCarrGraph.SelectMarkerXChanged += SelectMarkerXChanged;
            m_MERVsCarrGraph.SelectMarkerNumChanged += SelectMarkerNumChanged;


            m_SpectrumGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            m_SpectrumGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
            m_SpectrumGraph.SelectMarkerXChanged += SelectMarkerXChanged;
            m_SpectrumGraph.SelectMarkerNumChanged += SelectMarkerNumChanged;


            m_AmptdVsCarrGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            m_AmptdVsCarrGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
            m_AmptdVsCarrGraph.SelectMarkerXChanged += SelectMarkerXChanged;
            m_AmptdVsCarrGraph.SelectMarkerNumChanged += SelectMarkerNumChanged;


            m_phaseVsCarrGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            m_phaseVsCarrGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
            m_phaseVsCarrGraph.SelectMarkerXChanged += SelectMarkerXChanged;
            m_phaseVsCarrGraph.SelectMarkerNumChanged += SelectMarkerNumChanged;


            m_GDVsCarrGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            m_GDVsCarrGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
            m_GDVsCarrGraph.SelectMarkerXChanged += SelectMarkerXChanged;
            m_GDVsCarrGraph.SelectMarkerNumChanged += SelectMarkerNumChanged;


            m_AmptdVsTimeGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            m_AmptdVsTimeGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
            m_AmptdVsTimeGraph.SelectMarkerXChanged += SelectMarkerXChanged;
            m_AmptdVsTimeGraph.SelectMarkerNumChanged += SelectMarkerNumChanged;

            m_SpecFlatGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            m_SpecFlatGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
            m_SpecFlatGraph.SelectMarkerXChanged += SelectMarkerXChanged;
            m_SpecFlatGraph.SelectMarkerNumChanged += SelectMarkerNumChanged;

            m_PeakTableTraceGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            m_PeakTableTraceGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
            m_PeakTableTraceGraph.SelectMarkerXChanged += SelectMarkerXChanged;
            m_PeakTableTraceGraph.SelectMarkerNumChanged += SelectMarkerNumChanged;

            //marker parameter
            m_markerXArray = m_data.SafeGet<IDoubleParameterArray>("MarkerXValue");
            // Every array here is indexed by 0-based marker number. SelectedMarker alone is a
            // single 1-based value, hence the recurring Value - 1 throughout the class.
            m_markerXIndexArray = m_data.SafeGet<IDoubleParameterArray>("MarkerXPosition");
            m_markerYArray = m_data.SafeGet<IListParameterArray>("MarkerYValue");
            m_selectedMarker = m_data.SafeGet<IIntParameter>("SelectedMarker");
            m_markerTypeArray = m_data.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
            m_markerTraceArray = m_data.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
            m_relativeToArray = m_data.SafeGet<IIntParameterArray>("ReferenceTo");
            m_markerStateArray = m_data.SafeGet<IBooleanParameterArray>("MarkerState");
            m_markerCoupling = m_data.SafeGet<IBooleanParameter>("CoupleMarkers");

            //view event handlers
            m_viewContainer.TraceRefreshed += GraphView_TraceRefreshed;

            // Any change of SelectedMarker, whether from a graph click or from the panel, reaches
            // SelectedMarker_ValueChanged through the view container's connection manager.
            m_viewContainer.EventConnectionManager.Add(m_selectedMarker, SelectedMarker_ValueChanged);
            m_XScaleType = m_data.SafeGet<IEnumParameter>("XScaleType");
            // Only a change of the X scale reaches this class; it rescales the X values of
            // MER-vs-carrier markers.
            m_XScaleType.AfterValueChanged += OnXScaleTypeValueChanged;
            m_headerType = m_data.SafeGet<IEnumParameter>("Header Type");
            // Changes of header type and center frequency are handled by MarkerDataHandler, not
            // here; this class only connects the events.
            m_headerType.AfterValueChanged += m_markerDataHandler.SubCarrierArrayRelated_ValueChanged;
            m_centerFreq = m_data.SafeGet<IFrequencyParameter>("Center Frequency");
            m_centerFreq.AfterValueChanged += m_markerDataHandler.SubCarrierArrayRelated_ValueChanged;
            }
        #endregion
        #region private members
        /// <summary>
        /// Named-parameter store; some handlers also use it for lookups on each call, such as
        /// DispViewType, YScaleType and Center Frequency.
        /// </summary>
        private IDataDictionary m_data;

        private DTMBEvmViewContainer m_viewContainer;
        /// <summary>
        /// Does the numeric marker work this class relies on: positions, Y lists, references, peak
        /// searches and X initialization from traces.
        /// </summary>
        private MarkerDataHandler m_markerDataHandler;

        /// <summary>
        /// Graphs whose markers mirror the shared marker parameters; marker index n on each graph
        /// is logical marker n + 1.
        /// </summary>
        private ConstellationGraph m_iqPolarGraph;
        private IqErrorVsSymbolGraph m_MERVsCarrGraph;
        private IqErrorVsSymbolGraph m_SpectrumGraph;
        private IqErrorVsSymbolGraph m_AmptdVsCarrGraph;
        private IqErrorVsSymbolGraph m_phaseVsCarrGraph;
        private IqErrorVsSymbolGraph m_GDVsCarrGraph;
        private IqErrorVsSymbolGraph m_AmptdVsTimeGraph;
        private IqErrorVsSymbolGraph m_SpecFlatGraph;
        private IqErrorVsSymbolGraph m_PeakTableTraceGraph;

        /// <summary>
        /// Per-marker arrays, indexed from 0: X value, X position, Y values, type, trace, 1-based
        /// reference number and on/off state.
        /// </summary>
        IDoubleParameterArray m_markerXArray;
        IDoubleParameterArray m_markerXIndexArray;
        IListParameterArray m_markerYArray;
        /// <summary>
        /// 1-based number of the marker currently selected; UpdateMarker draws it last and the
        /// panel edits its X.
        /// </summary>
        IIntParameter m_selectedMarker;
        IEnumParameterArray m_markerTypeArray;
        IEnumParameterArray m_markerTraceArray;
        IIntParameterArray m_relativeToArray;
        IBooleanParameterArray m_markerStateArray;
        IBooleanParameter m_markerCoupling;
        /// <summary>
        /// Scale of the MER-vs-carrier X axis, either subcarrier index in channel or frequency; a
        /// change runs OnXScaleTypeValueChanged.
        /// </summary>
        IEnumParameter m_XScaleType;
        IEnumParameter m_headerType;
        IFrequencyParameter m_centerFreq;
        #endregion 

        #region Event handling

        /// <summary>
        /// Rescales the X values of enabled MER-vs-carrier markers when the X scale changes. Normal
        /// markers are converted by MarkerDataHandler, while delta markers are rescaled here from
        /// their own offset, after the marker they refer to. Example: marker 1 is Delta relative to
        /// marker 2, marker 2 is Normal, and both are on. At k=0 the walk records index 1 and
        /// converts it through the handler, then converts index 0 from the snapshot. At k=1, index
        /// 1 is already in orderArray and is skipped.
        /// </summary>
        private void OnXScaleTypeValueChanged(object sender, EventArgs e)
        {
            int selectP;
            // Snapshot of all 12 X values taken before any conversion, so each delta marker is
            // rescaled from its value in the old scale even after other markers have been
            // rewritten. The loops assume the marker arrays have at least 12 entries.
            double[] tempXVal = new double[12];
            // orderArray lists the marker indices already converted in this pass, in the order
            // they were converted; -1 marks unused slots, and orderArrayUpdatedCount counts the
            // filled ones.
            int[] orderArray = new int[12];
            int orderArrayUpdatedCount=0;
            // True while the marker under test is not yet in orderArray, that is, not yet
            // converted in this pass.
            bool exceedRefCountFlag = true;

            for(int nn=0; nn<12;++nn)
            {
                orderArray[nn]=-1;
                tempXVal[nn] = m_markerXArray[nn].Value;
            }

            for (int k = 0; k < 12; ++k)
            {
                // Every marker index is tried as a starting point. The walk below may convert
                // markers further along its chain, and orderArray lets later starts skip them.
                selectP = k;
                exceedRefCountFlag = true;
                //check if the maker xvalue is already updated
                for (int i = 0; i < orderArrayUpdatedCount; ++i)
                {
                    if(selectP == orderArray[i])
                    {
                        exceedRefCountFlag = false;
                    }
                }
                
                // Only markers that are on and lie on the MER-vs-carrier trace start a conversion;
                // markers on other traces keep their X values when the scale changes.
                if (exceedRefCountFlag && m_markerStateArray[selectP].Value && m_markerTraceArray[selectP].Value.Equals(MarkerTrace.MERVsCarrTrace))
                {
                    bool NeedToUpdateDeltaRefFlag = false;
                    // depenMarkerIndexList[j] is a reference met during the walk, and
                    // depenMarkerRelList[j] is the marker that refers to it. Both are sized
                    // MARKER_NUM - 1 because the starting marker itself is never stored as a
                    // reference.
                    int[] depenMarkerIndexList = new int[MarkerDataHandler.MARKER_NUM - 1];
                    int[] depenMarkerRelList = new int[MarkerDataHandler.MARKER_NUM - 1];
                    int deltaMarkerIndexCount = 0;

                    // Marks all 11 slots unused. The Array.IndexOf test below relies on -1 never
                    // equalling a real marker index.
                    for (int i = 0; i < 11; ++i)
                    {
                        depenMarkerIndexList[i] = -1;
                        depenMarkerRelList[i] = -1;
                    }

                    // A delta marker's offset is meaningful only against its reference, so its
                    // chain of references is handled before the marker itself.
                    if (m_markerTypeArray[selectP].Value.Equals(MarkerType.Delta))
                    {
                        int tmpMarkerID = selectP;
                        // Follows references from selectP until it reaches a Normal marker or a
                        // stop condition. The 1-based reference number is turned into an index by
                        // subtracting 1.
                        while (!m_markerTypeArray[tmpMarkerID].Value.Equals(MarkerType.Normal))
                        {
                            // Reset on each step, so only the current reference is checked against
                            // orderArray.
                            NeedToUpdateDeltaRefFlag = true;
                            int refMarkerIndx = m_relativeToArray[tmpMarkerID].Value - 1;
                            //check if the maker xvalue is already updated
                            for (int i = 0; i < orderArrayUpdatedCount; ++i)
                            {
                                if (refMarkerIndx == orderArray[i])
                                {
                                    NeedToUpdateDeltaRefFlag = false;
                                }
                            }
                            // An off reference, one that is already converted or one already in
                            // this chain ends it. tmpMarkerID then stays on the last marker still
                            // needing conversion.
                            if (NeedToUpdateDeltaRefFlag && m_markerStateArray[refMarkerIndx].Value &&
                                refMarkerIndx != selectP && Array.IndexOf(depenMarkerIndexList, refMarkerIndx) < 0)
                            {
                                depenMarkerIndexList[deltaMarkerIndexCount] = refMarkerIndx;
                                depenMarkerRelList[deltaMarkerIndexCount] = tmpMarkerID;
                                // Moves to the reference and keeps walking; deltaMarkerIndexCount
                                // is the length of the recorded chain.
                                tmpMarkerID = refMarkerIndx;
                                deltaMarkerIndexCount++;
                            }
                            else
                            {
                                break;
                            }
                        }

                        // A Normal marker at the end of the walk is the root and is converted by
                        // MarkerDataHandler. A delta marker at the end means its reference was
                        // off, already converted, selectP itself or already in the chain, so only
                        // its own offset is rescaled from the snapshot.
                        if (m_markerTypeArray[tmpMarkerID].Value.Equals(MarkerType.Normal))
                        {
                            m_markerDataHandler.updateMERXArrayFromXcaleType(tmpMarkerID);
                            // Recording each converted marker lets later outer iterations skip it,
                            // so no marker is rescaled twice in one pass.
                            orderArray[orderArrayUpdatedCount++] = tmpMarkerID;
                        }
                        else
                        {
                            updateMERXRefArrayFromXcaleType(tempXVal[tmpMarkerID], tmpMarkerID);
                            orderArray[orderArrayUpdatedCount++] = tmpMarkerID;
                        }

                        // Walks back from the root toward selectP, so each delta marker is
                        // rescaled after the marker it refers to. When the chain is non-empty,
                        // depenMarkerRelList[0] is selectP, so it is converted last.
                        for (int i = deltaMarkerIndexCount - 1; i >= 0; --i)
                        {
                            
                            updateMERXRefArrayFromXcaleType(tempXVal[depenMarkerRelList[i]], depenMarkerRelList[i]);
                            orderArray[orderArrayUpdatedCount++] = depenMarkerRelList[i];
                        }
                    }
                    else
                    {
                        // A Normal marker has no reference to wait for and is converted directly.
                        m_markerDataHandler.updateMERXArrayFromXcaleType(selectP);
                        orderArray[orderArrayUpdatedCount++] = selectP;
                    }
                }
            }
        }

        /// <summary>
        /// Rescales one delta marker's X offset by the fixed subCarrWidth of 2000. For the
        /// subcarrier-index scale it divides and rounds, so 6000 becomes 3; for the other scale it
        /// multiplies, so 3 becomes 6000. Math.Round rounds halves to even here, so 5000 becomes 2.
        /// The caller passes the value from its pre-conversion snapshot.
        /// </summary>
        private void updateMERXRefArrayFromXcaleType( double deltaVal, int index)
        {
            double centerFreq = ((IParameter<double>)m_data.SafeGet<IFrequencyParameter>("Center Frequency")).Value;
            double subCarrWidth = 2000;

            if(m_XScaleType.Value.Equals(XScaleType.SubCarrIndexInChannel))
            {
                m_markerXArray[index].Value = (Math.Round(deltaVal / subCarrWidth));
            }
            else
            {
                m_markerXArray[index].Value = deltaVal * subCarrWidth;
            }
        }


        /// <summary>
        /// Handles the Marker hard key. It opens the marker soft panel with its button IDs and the
        /// relative-to and trace-selection click handlers. When every marker is off, it points the
        /// selected marker at the trace of the view and window in focus, turns that marker on and
        /// initializes its X from the trace. The panel edits the selected marker's X only if that
        /// marker is on.
        /// </summary>
        public void MarkerHKeyPressed()
        {
            //marker panel
            m_viewContainer.PanelBase.SetContext( new SoftPanelActivationInfo(typeof(Agilent.SA.Measurements.ModAccuracyMeasurement.VideoMarkerPanelInfo),
                                            new object[]{  new int[] {31021, 30940, 30940, 30940, 30945, 30946},
                                                           new int[] {30941},
                                                           new int[] {  30939, 30939, 30939, 30939, 30939, 30939, 30939,
                                                                        30939, 30939, 30939, 30939, 30939, 30939,
                                                                        },
                                                           new int[] {  30943, 30943, 30943, 30943, 30943, 30943, 30943,
                                                                        30943, 30943, 30943, 30943, 30943, 30943,
                                                                        },
                                                          
                                                          typeof(SelectTracePanelInfo),
                                                          true, //true to show the delete all markers button
                                                          30944,
                                                          new EventHandler(SelectRelativeToNumButton_Click),
                                                          new EventHandler(MarkerTraceMemberButton_Click)
                                                          }));

            // SelectedMarker counts from 1, and the marker arrays count from 0.
            int selectP = ((IParameter<int>)m_selectedMarker).Value - 1;


            // The trace is reassigned only while no marker is on, so pressing the key again keeps
            // traces the user has already chosen.
            if (m_markerDataHandler.IsAnyMarkerOn == false)
            {
                //update the trace to which the selected marker points
                switch ((ViewType)m_data.SafeGet<IEnumParameter>("DispViewType").Value)
                {
                    case ViewType.IQConstellationView:
                        m_markerTraceArray[selectP].Value = MarkerTrace.IqPolarTrace;
                        break;
                    case ViewType.IQErrorQuadView:
                        switch (m_viewContainer.IQErrorQuadView.WindowFocus)
                        {
                            case Agilent.SA.Measurements.DTMBEvmMeasurement.IqErrorQuadWindowTypeEnum.SubcarrierMER:
                                m_markerTraceArray[selectP].Value = MarkerTrace.MERVsCarrTrace;
                                break;
                            case Agilent.SA.Measurements.DTMBEvmMeasurement.IqErrorQuadWindowTypeEnum.Spectrum:
                                m_markerTraceArray[selectP].Value = MarkerTrace.SpectrumTrace;
                                break;
                            // A focused spectrum-flatness window maps to the constellation trace,
                            // and any other focus in this view falls back to MER vs carrier.
                            case Agilent.SA.Measurements.DTMBEvmMeasurement.IqErrorQuadWindowTypeEnum.Spectrum_Flatness:
                                m_markerTraceArray[selectP].Value = MarkerTrace.IqPolarTrace;
                                break;
                            default:
                                m_markerTraceArray[selectP].Value = MarkerTrace.MERVsCarrTrace;
                                break;
                        }
                        break;
                    case ViewType.ChannelFrequencyResponseView:
                        switch (m_viewContainer.ChannelFreqResponseView.WindowFocus)
                        {
                            case ChannelFreqResponseWindowTypeEnum.Amp_vs_Sub_Carrier:
                                m_markerTraceArray[selectP].Value = MarkerTrace.AmptdVsCarrTrace;
                                break;
                            case ChannelFreqResponseWindowTypeEnum.Phase_vs_Subcarrier:
                                m_markerTraceArray[selectP].Value = MarkerTrace.PhaseVsCarrTrace;
                                break;
                            case ChannelFreqResponseWindowTypeEnum.Grpup_Delay_vs_Subcarrier:
                                m_markerTraceArray[selectP].Value = MarkerTrace.GDelayVsCarrTrace;
                                break;
                            // In this view an unrecognized focus leaves the marker's trace as it
                            // was, unlike the I/Q error view above.
                            default:
                                break;
                        }
                        break;
                    case ViewType.ChannelImpulseResponseView:
                        // The impulse-response view's markers are drawn on the amplitude-vs-time
                        // and peak-table graphs, which UpdateMarkerText handles under
                        // CCDFGaussTrace.
                        m_markerTraceArray[selectP].Value = MarkerTrace.CCDFGaussTrace;
                        break;
                    case ViewType.AALView:
                        m_markerTraceArray[selectP].Value = MarkerTrace.AmptdVsCarrTrace;
                        break;
                    default:
                        break;
                }

            }
            //if dont de do this the trace watermark will over shadow the measurement on startup
            if (m_markerDataHandler.IsAnyMarkerOn == false)
            {
                // Turning the marker on here means this block runs only on a key press made while
                // all markers are off. initializeXArrayFromMarkerTrace then gives the marker an X
                // value on its chosen trace.
                m_markerStateArray[selectP].Value = true;
                m_markerDataHandler.initializeXArrayFromMarkerTrace(selectP);
            }

            if (m_markerStateArray[selectP].Value)
            {
                // With the marker on, the panel edits that marker's X; null clears the active
                // function, so the panel never edits the X of an off marker.
                m_viewContainer.ActiveFunction.SelectedObject = m_markerXArray[selectP]; //show enabled markerX in panel
            }
            else
            {
                m_viewContainer.ActiveFunction.SelectedObject = null;
            }
        }

        //marker search function

        public void PeakSearchHKeyPressed()
        {
            // Handles the Peak Search hard key. It opens the peak-search panel, connects its next,
            // peak-to-peak, minimum and delta buttons to this class, picks a trace for the
            // selected marker when all markers are off, and then runs a maximum search. Unlike
            // MarkerHKeyPressed, it does not turn the marker on here.
            int selectP;
            

            int PkSearchNextPID = 30960;
            int PkSearchNextRID = 30961;
            int PkSearchNextLID = 30962;
            int PkSearchPkToPkPID = 30963;
            int PkSearchMinSearchPID = 30964;
            // The panel receives these values as a positional object array, so reordering the IDs
            // or handlers below changes which slot each one fills.
            int MinSearchPID = 0;
            int PkSearchDeltaMarkerPID = 30965;
            int PkSearchMultiPeakPID = 30966;

            int PkSearchHalfDivisionAlphaPID = 31012;

            int PkSearchHalfDivisionOnOffPID = 31016;

            m_viewContainer.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(Agilent.SA.Measurements.ModAccuracyMeasurement.DVBPeakSearchPanelInfo),
                                new object[]{
                                               PkSearchNextPID,//next lower button
                                               PkSearchNextRID,//next right button
                                               PkSearchNextLID,//next left button
                                               PkSearchPkToPkPID,//pk-pk button
                                               PkSearchMinSearchPID,//min searh button
                                               MinSearchPID, //peak right/left
                                               PkSearchDeltaMarkerPID, //delta marker button
                                               PkSearchMultiPeakPID, //multi peak button
                                               new EventHandler(NextLowerButton_Click),
                                               new EventHandler(NextRightButton_Click),
                                               new EventHandler(NextLeftButton_Click),
                                               new EventHandler(MarkerDeltaButton_Click),
                                               null,
                                               new EventHandler(PkToPkSearchButton_Click),
                                               new EventHandler(MinSearchButton_Click),
                                               true,
                                               PkSearchHalfDivisionAlphaPID,
                                              PkSearchHalfDivisionOnOffPID,
                                               m_viewContainer

                }));

            // Same 1-based to 0-based conversion as in MarkerHKeyPressed.
            selectP = ((IParameter<int>)m_selectedMarker).Value - 1;

            // Same trace selection as MarkerHKeyPressed, so a search started with every marker off
            // runs on the trace of the view in focus.
            if (m_markerDataHandler.IsAnyMarkerOn == false)
            {
                //update the trace to which the selected marker points
                switch ((ViewType)m_data.SafeGet<IEnumParameter>("DispViewType").Value)
                {
                    case ViewType.IQConstellationView:
                        m_markerTraceArray[selectP].Value = MarkerTrace.IqPolarTrace;
                        break;
                    case ViewType.IQErrorQuadView:
                        switch (m_viewContainer.IQErrorQuadView.WindowFocus)
                        {
                            case Agilent.SA.Measurements.DTMBEvmMeasurement.IqErrorQuadWindowTypeEnum.SubcarrierMER:
                                m_markerTraceArray[selectP].Value = MarkerTrace.MERVsCarrTrace;
                                break;
                            case Agilent.SA.Measurements.DTMBEvmMeasurement.IqErrorQuadWindowTypeEnum.Spectrum:
                                m_markerTraceArray[selectP].Value = MarkerTrace.SpectrumTrace;
                                break;
                            case Agilent.SA.Measurements.DTMBEvmMeasurement.IqErrorQuadWindowTypeEnum.Spectrum_Flatness:
                                m_markerTraceArray[selectP].Value = MarkerTrace.IqPolarTrace;
                                break;
                            default:
                                m_markerTraceArray[selectP].Value = MarkerTrace.MERVsCarrTrace;
                                break;
                        }
                        break;
                    case ViewType.ChannelFrequencyResponseView:
                        switch (m_viewContainer.ChannelFreqResponseView.WindowFocus)
                        {
                            case ChannelFreqResponseWindowTypeEnum.Amp_vs_Sub_Carrier:
                                m_markerTraceArray[selectP].Value = MarkerTrace.AmptdVsCarrTrace;
                                break;
                            case ChannelFreqResponseWindowTypeEnum.Phase_vs_Subcarrier:
                                m_markerTraceArray[selectP].Value = MarkerTrace.PhaseVsCarrTrace;
                                break;
                            case ChannelFreqResponseWindowTypeEnum.Grpup_Delay_vs_Subcarrier:
                                m_markerTraceArray[selectP].Value = MarkerTrace.GDelayVsCarrTrace;
                                break;
                            default:
                                break;
                        }
                        break;
                    case ViewType.ChannelImpulseResponseView:
                        m_markerTraceArray[selectP].Value = MarkerTrace.CCDFGaussTrace;
                        break;
                    case ViewType.AALView:
                        m_markerTraceArray[selectP].Value = MarkerTrace.AmptdVsCarrTrace;
                        break;
                    default:
                        break;
                }
            }

            // PeakSearchMax receives the 1-based marker number, not selectP.
            int selectedMarker = m_selectedMarker.Value;

            m_markerDataHandler.PeakSearchMax(selectedMarker);
        }



        /// <summary>
        /// Runs after the view container refreshes its traces. It redraws markers from current data
        /// when any is on; otherwise it switches every marker off on all graphs. It then refreshes
        /// all nine graphs and re-points the panel.
        /// </summary>
        void GraphView_TraceRefreshed(object sender, EventArgs e)
        {
            RefreshType refreshType;


            if (m_markerDataHandler.IsAnyMarkerOn)
            {
                UpdateMarker();
            }
            else
            {
                // With no marker on, all marker indices are cleared on every graph, so no pointer
                // stays on screen.
                for (int i = 0; i < MarkerDataHandler.MARKER_NUM; ++i)
                {
                    ClearMarker(i);
                }
            }

            // All graphs are redrawn with SelectedTraceChanged whether or not any marker changed.
            refreshType = RefreshType.SelectedTraceChanged;
            RefreshMarker(refreshType);
            SyncPanelsToDataObjects();
            }

        /// <summary>
        /// Under DataObject.SyncRoot, checks whether the active function is editing any marker's X;
        /// if so, it switches to the selected marker's X. If it is editing another parameter or
        /// nothing, it is left alone. Returns at once when the view has no active function.
        /// </summary>
        private void SyncPanelsToDataObjects()
        {
            lock (DataObject.SyncRoot)
            {
                ActiveFunctionControl activeFunction = m_viewContainer.ActiveFunction;
                if (activeFunction == null)
                    return;


                    // The loop stops at the first match; only the question of whether some
                    // marker's X is being edited matters, not which one.
                    foreach ( var markerX in m_markerXArray )
                    {
                        if (activeFunction.SelectedObject != null &&
                            activeFunction.SelectedObject.Equals(markerX))
                        {
                            activeFunction.SelectedObject = m_markerXArray[((IParameter<int>)m_selectedMarker).Value - 1];
                            break;
                        }
                    }                
            }
        }
        #endregion

        #region Update Marker

        /// <summary>
        /// Redraws all markers under DataObject.SyncRoot. Enabled markers other than the selected
        /// one are drawn, disabled ones are switched off on every graph, and the selected marker is
        /// drawn last. Each graph has one readout, and SetMarkerPointer sets the graph's
        /// SelectedMarker, so drawing the selected marker last leaves both showing it when it
        /// shares a graph with other markers.
        /// </summary>
        public void UpdateMarker()
        {
            lock (DataObject.SyncRoot)
            {
                int selectP = ((IParameter<int>)m_selectedMarker).Value - 1;
            
                for (int i=0; i< MarkerDataHandler.MARKER_NUM; ++i)
                {
                    if (m_markerStateArray[i].Value)
                    {
                        // The selected marker is skipped here and drawn after the loop.
                        if (i != selectP)
                        {
                            UpdateMarkerText(i);
                        }
                    }
                    else
                    {
                        ClearMarker(i);
                    }
                }

                //at last draw the the muliplecharacter marker
                if (m_markerStateArray[selectP].Value)
                {
                    // Switching it off on every graph first removes its pointer from graphs of an
                    // earlier trace, so after drawing it shows only on the graph or graphs of its
                    // current trace.
                    ClearMarker(selectP);
                    UpdateMarkerText(selectP);
                }
        
                // Ends panel input only when no entry is in progress, so a refresh does not end an
                // entry the user is still typing.
                if (m_viewContainer.ActiveFunction.InputInProgress() == false)
                {
                    m_viewContainer.ActiveFunction.EndInput();
                }            
            }
        }

        /// <summary>
        /// Switches one logical marker, at a 0-based index, off on all nine graphs.
        /// </summary>
        private void ClearMarker(int index)
        {
            m_iqPolarGraph.Markers[index].Mode = MarkerMode.OFF;
            m_MERVsCarrGraph.Markers[index].Mode = MarkerMode.OFF;
            m_SpectrumGraph.Markers[index].Mode = MarkerMode.OFF;
            m_AmptdVsCarrGraph.Markers[index].Mode = MarkerMode.OFF;
            m_phaseVsCarrGraph.Markers[index].Mode = MarkerMode.OFF;
            m_GDVsCarrGraph.Markers[index].Mode = MarkerMode.OFF;
            m_AmptdVsTimeGraph.Markers[index].Mode = MarkerMode.OFF;
            m_SpecFlatGraph.Markers[index].Mode = MarkerMode.OFF;
            m_PeakTableTraceGraph.Markers[index].Mode = MarkerMode.OFF;
        }

        /// <summary>
        /// Casts the local RefreshType to the draw engine's RefreshType by numeric value, so the
        /// two enums must keep matching values.
        /// </summary>
        private void RefreshMarker(RefreshType refreshType)
        {
            m_iqPolarGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)refreshType);
            m_MERVsCarrGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)refreshType);
            m_SpectrumGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)refreshType);
            m_AmptdVsCarrGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)refreshType);
            m_phaseVsCarrGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)refreshType);
            m_GDVsCarrGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)refreshType);
            m_AmptdVsTimeGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)refreshType);
            m_SpecFlatGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)refreshType);
            m_PeakTableTraceGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)refreshType);
        }

        /// <summary>
        /// Function update the Marker MarkerName Period data
        /// These data is stored per Marker
        /// </summary>
        /// <param name="markerNum"></param>
        private void UpdateMarkerText(int markerNum)
        {
               

            int mkrX = 0, mkrY = 0;
            int markerName = 0;

            string Xaxis, YAxis, Period, myXString = "";


            int i = 0;
            
            
            // Type and trace come from MarkerDataHandler. The trace decides which graph or graphs
            // draw this marker, its readout units and its X format.
            MarkerType markerType = (MarkerType)m_markerDataHandler.GetMarkerType(markerNum);

            MarkerTrace selectedTrace = (MarkerTrace)m_markerDataHandler.GetMarkerTrace(markerNum);

            markerName = markerNum + 1;
            // Any type other than Normal, including Fixed, gets the Δ prefix; for example, marker
            // index 2 as Delta reads "ΔMkr3 ".
            String delta = (markerType == MarkerType.Normal) ? "Mkr" + markerName + " " : "ΔMkr" + markerName + " ";

            //always subcarrier
            for (int subcarr = 0; subcarr < 12; ++subcarr)
            {
                // All 12 X parameters share this suffix, and it is reset on every call. Cases
                // below may override it, so after UpdateMarker the suffix follows the trace of the
                // last marker drawn, normally the selected one.
                m_markerXArray[subcarr].FormattedValueSuffix = "subcarr";
            }


            switch (selectedTrace)
            {
                

                case MarkerTrace.IqPolarTrace:
                    ListValue yValue = m_markerDataHandler.GetMarkerYList(markerNum);
                    ListValue yAbsValue = m_markerDataHandler.GetMarkerAbsYList(markerNum);// get I,Q normalized

                    //set the marker type and graph marker pos
                    SetMarkerPointer(m_iqPolarGraph, markerNum, markerType, true /*polar*/);

                    // Values are narrowed to float before being widened to double, so positions
                    // carry only float precision.
                    m_iqPolarGraph.Markers[markerNum].X = (double)((float)yAbsValue[0]);
                    m_iqPolarGraph.Markers[markerNum].Y = (double)((float)yAbsValue[1]);

                    // The first readout line shows the marker's X data to five decimals.
                    Period = m_markerDataHandler.GetMarkerXData(markerNum).ToString("F5");
                    m_iqPolarGraph.MarkerReadOut.FirstLineText.FormatedString = delta + Period + " subcarr";

                    string IVal = ((float)yValue[0]).ToString("F5");
                    string QVal = ((float)yValue[1]).ToString("F5");


                    m_iqPolarGraph.MarkerReadOut.SecondLineText.FormatedString = "I: " + IVal;
                    m_iqPolarGraph.MarkerReadOut.ThirdLineText.FormatedString = "Q: " + QVal;
                    
                    break;
                // MER vs carrier: both the plotted X and the readout X are cast to int, which
                // truncates toward zero, so an X data value of 12.7 reads as 12.
                case MarkerTrace.MERVsCarrTrace:                    
                    ListValue MERvsCarryYVal = m_markerDataHandler.GetMarkerYList(markerNum);
                    ListValue MERvsCarranYAbsVal = m_markerDataHandler.GetMarkerAbsYList(markerNum);// get I,Q normalized
                    //set the marker type and graph marker pos
                    m_MERVsCarrGraph.Markers[markerNum].TraceData = m_MERVsCarrGraph.Traces[0];
                    SetMarkerPointer(m_MERVsCarrGraph, markerNum, markerType, true /*polar*/);

                    mkrX = (int)m_markerDataHandler.GetMarkerAbsXPosition(markerNum);
                    mkrY = (int)m_markerDataHandler.GetMarkerXData(markerNum);

                    m_MERVsCarrGraph.Markers[markerNum].X = (double)(mkrX);
                    m_MERVsCarrGraph.Markers[markerNum].Y = (double)((float)MERvsCarranYAbsVal[0]);
                    
                    
                    
                    Xaxis = delta + mkrY.ToString();
                    YAxis = ((float)MERvsCarryYVal[0]).ToString("F5");

                    // Only this trace follows XScaleType: the subcarrier-index scale keeps the
                    // subcarr suffix, and any other scale switches every X parameter to Hz.
                    if(m_XScaleType.Value.Equals(XScaleType.SubCarrIndexInChannel))
                    {   
                        m_MERVsCarrGraph.MarkerReadOut.FirstLineText.FormatedString = Xaxis + " subcarr";
                    }
                    else
                    {
                        for (int subcarr = 0; subcarr < 12; ++subcarr)
                        {
                            m_markerXArray[subcarr].FormattedValueSuffix = "Hz";
                        }
                        m_MERVsCarrGraph.MarkerReadOut.FirstLineText.FormatedString = Xaxis + " Hz";
                    }
                    // Y units follow YScaleType: a dB scale reads dB, and any other scale reads %.
                    if (m_data.SafeGet<IEnumParameter>("YScaleType").Value.Equals(ScaleType.dB))
                    {
                        m_MERVsCarrGraph.MarkerReadOut.SecondLineText.FormatedString = YAxis + " dB";
                    }
                    else
                    {
                        m_MERVsCarrGraph.MarkerReadOut.SecondLineText.FormatedString = YAxis + " %";
                    }

                    break;
            
                // Spectrum X stays a double and is shown to two decimals in Hz, unlike the
                // subcarrier traces, which truncate to int.
                case MarkerTrace.SpectrumTrace:
                    // temporarily switch all markers to Hz
                    for (int subcarr = 0; subcarr < 12; ++subcarr)
                    {
                        m_markerXArray[subcarr].FormattedValueSuffix = "Hz";
                    }

                    ListValue SpectrumFreqYVal = m_markerDataHandler.GetMarkerYList(markerNum);
                    ListValue SpectrumFreqYAbsVal = m_markerDataHandler.GetMarkerAbsYList(markerNum);// get I,Q normalized

                    //set the marker type and graph marker pos
                    m_SpectrumGraph.Markers[markerNum].TraceData = m_SpectrumGraph.Traces[0];
                    SetMarkerPointer(m_SpectrumGraph, markerNum, markerType, true /*polar*/);


                    double mkrXAbsPos = m_markerDataHandler.GetMarkerAbsXPosition(markerNum);
                    double mkrXVal = m_markerDataHandler.GetMarkerXData(markerNum);

                    m_SpectrumGraph.Markers[markerNum].X = mkrXAbsPos;
                    m_SpectrumGraph.Markers[markerNum].Y = (double)((float)SpectrumFreqYAbsVal[0]);

                    Xaxis = delta + mkrXVal.ToString("F2");
                    YAxis = ((float)SpectrumFreqYVal[0]).ToString("F5");

                    m_SpectrumGraph.MarkerReadOut.FirstLineText.FormatedString = Xaxis + " Hz";
                    m_SpectrumGraph.MarkerReadOut.SecondLineText.FormatedString = YAxis + " dBm";
                    
                    break;

                // Amplitude vs carrier is drawn on both the amplitude graph and the
                // spectrum-flatness graph with the same position and readout, so the marker
                // appears in either view.
                case MarkerTrace.AmptdVsCarrTrace:
                    ListValue yAmptdVsCarrVal = m_markerDataHandler.GetMarkerYList(markerNum);
                    ListValue yAmptdVsCarrAbsVal = m_markerDataHandler.GetMarkerAbsYList(markerNum);// get I,Q normalized

                    //set the marker type and graph marker pos
                    m_AmptdVsCarrGraph.Markers[markerNum].TraceData = m_AmptdVsCarrGraph.Traces[0];
                    SetMarkerPointer(m_AmptdVsCarrGraph, markerNum, markerType, true /*polar*/);
                    m_SpecFlatGraph.Markers[markerNum].TraceData = m_SpecFlatGraph.Traces[0];
                    SetMarkerPointer(m_SpecFlatGraph, markerNum, markerType, true /*polar*/);


                    // The same truncated subcarrier position serves both graphs.
                    mkrX = (int)m_markerDataHandler.GetMarkerAbsXPosition(markerNum);
                    mkrY = (int)m_markerDataHandler.GetMarkerXData(markerNum);

                    m_AmptdVsCarrGraph.Markers[markerNum].X = (double)(mkrX);
                    m_AmptdVsCarrGraph.Markers[markerNum].Y = (double)((float)yAmptdVsCarrAbsVal[0]);

                    m_SpecFlatGraph.Markers[markerNum].X = (double)(mkrX);
                    m_SpecFlatGraph.Markers[markerNum].Y = (double)((float)yAmptdVsCarrAbsVal[0]);

                    

                    Period = delta + mkrY.ToString();
                    myXString = ((float)yAmptdVsCarrVal[0]).ToString("F5");

                    m_AmptdVsCarrGraph.MarkerReadOut.FirstLineText.FormatedString = Period + " subcarr";
                    m_AmptdVsCarrGraph.MarkerReadOut.SecondLineText.FormatedString = myXString + " dB";

                    m_SpecFlatGraph.MarkerReadOut.FirstLineText.FormatedString = Period + " subcarr";
                    m_SpecFlatGraph.MarkerReadOut.SecondLineText.FormatedString = myXString + " dB";

                    break;

                // Phase vs carrier uses the same int truncation as MER vs carrier, with the
                // readout in degrees.
                case MarkerTrace.PhaseVsCarrTrace:
                    ListValue PhasevsCarrYVal = m_markerDataHandler.GetMarkerYList(markerNum);
                    ListValue PhaseVsCarrAbsYVal = m_markerDataHandler.GetMarkerAbsYList(markerNum);// get I,Q normalized

                    //set the marker type and graph marker pos
                    m_phaseVsCarrGraph.Markers[markerNum].TraceData = m_phaseVsCarrGraph.Traces[0];
                    SetMarkerPointer(m_phaseVsCarrGraph, markerNum, markerType, true /*polar*/);

                    mkrX = (int)m_markerDataHandler.GetMarkerAbsXPosition(markerNum);
                    mkrY = (int)m_markerDataHandler.GetMarkerXData(markerNum);

                    m_phaseVsCarrGraph.Markers[markerNum].X = (double)(mkrX);
                    m_phaseVsCarrGraph.Markers[markerNum].Y = (double)((float)PhaseVsCarrAbsYVal[0]);

                    Xaxis = delta + mkrY.ToString();
                    YAxis = ((float)PhasevsCarrYVal[0]).ToString("F5");
                    
                    m_phaseVsCarrGraph.MarkerReadOut.FirstLineText.FormatedString = Xaxis + " subcarr";
                    m_phaseVsCarrGraph.MarkerReadOut.SecondLineText.FormatedString = YAxis + " deg";
                    break;
                    
                // Group delay uses the same int truncation, with the readout in ns.
                case MarkerTrace.GDelayVsCarrTrace:
                    ListValue GrpDelayvsCarrYVal = m_markerDataHandler.GetMarkerYList(markerNum);
                    ListValue GrpDelayVsCarrAbsYVal = m_markerDataHandler.GetMarkerAbsYList(markerNum);// get I,Q normalized

                    //set the marker type and graph marker pos
                    m_GDVsCarrGraph.Markers[markerNum].TraceData = m_GDVsCarrGraph.Traces[0];
                    SetMarkerPointer(m_GDVsCarrGraph, markerNum, markerType, true /*polar*/);

                    mkrX = (int)m_markerDataHandler.GetMarkerAbsXPosition(markerNum);
                    mkrY = (int)m_markerDataHandler.GetMarkerXData(markerNum);

                    m_GDVsCarrGraph.Markers[markerNum].X = (double)(mkrX);
                    m_GDVsCarrGraph.Markers[markerNum].Y = (double)((float)GrpDelayVsCarrAbsYVal[0]);

                    Xaxis = delta + mkrY.ToString();
                    YAxis = ((float)GrpDelayvsCarrYVal[0]).ToString("F5");
                    
                    m_GDVsCarrGraph.MarkerReadOut.FirstLineText.FormatedString = Xaxis + " subcarr";
                    m_GDVsCarrGraph.MarkerReadOut.SecondLineText.FormatedString = YAxis + " ns";
                    break;
                    
                // Time-domain trace: the X suffixes switch to seconds, and the marker is drawn
                // with non-polar modes on both the amplitude-vs-time graph and the peak-table
                // graph.
                case MarkerTrace.CCDFGaussTrace:
                    for (i = 0; i < 12; ++i)
                        m_markerXArray[i].FormattedValueSuffix = "s";

                    ListValue CCDFGaussYVal = m_markerDataHandler.GetMarkerYList(markerNum);
                    ListValue CCDFGaussAbsYVal = m_markerDataHandler.GetMarkerAbsYList(markerNum);// get I,Q normalized

                    //set the marker type and graph marker pos
                    m_AmptdVsTimeGraph.Markers[markerNum].TraceData = m_AmptdVsTimeGraph.Traces[0];
                    SetMarkerPointer(m_AmptdVsTimeGraph, markerNum, markerType, false/*non-polar*/);

                    m_PeakTableTraceGraph.Markers[markerNum].TraceData = m_PeakTableTraceGraph.Traces[0];
                    SetMarkerPointer(m_PeakTableTraceGraph, markerNum, markerType, false /*non-polar*/);

                    // X stays a double here and is shown to seven decimals.
                    double mkrXPos = (double)m_markerDataHandler.GetMarkerAbsXPosition(markerNum);
                    double mkrDeltaXVal = m_markerDataHandler.GetMarkerXData(markerNum);



                    m_AmptdVsTimeGraph.Markers[markerNum].X = mkrXPos;
                    m_AmptdVsTimeGraph.Markers[markerNum].Y = (double)((float)CCDFGaussAbsYVal[0]);

                    m_PeakTableTraceGraph.Markers[markerNum].X = mkrXPos;
                    m_PeakTableTraceGraph.Markers[markerNum].Y = (double)((float)CCDFGaussAbsYVal[0]);
                    
                    Period = delta +mkrDeltaXVal.ToString("F7");
                    myXString = ((float)CCDFGaussYVal[0]).ToString("F5");
                    
                    m_AmptdVsTimeGraph.MarkerReadOut.FirstLineText.FormatedString = Period + " s";
                    m_AmptdVsTimeGraph.MarkerReadOut.SecondLineText.FormatedString = myXString + " dB";

                    m_PeakTableTraceGraph.MarkerReadOut.FirstLineText.FormatedString = Period + " s";
                    m_PeakTableTraceGraph.MarkerReadOut.SecondLineText.FormatedString = myXString + " dB";
                    break;
                    
                // Any other trace draws nothing, but the suffix reset above has already been
                // applied.
                default:
                    break;
            }
        }



        /// <summary>
        /// Maps the marker type to the graph's pointer mode, polar or not; Fixed and any other type
        /// switch the pointer off. It also makes this marker, numbered from 1, the graph's selected
        /// marker, which is why UpdateMarker draws the selected marker last.
        /// </summary>
        void SetMarkerPointer(DisplayBase graph, int markerNum, MarkerType markerType, bool polar)
        {
            switch (markerType)
            {
                case MarkerType.Normal:
                    if (polar)
                    {
                        graph.Markers[markerNum].Mode = MarkerMode.POLAR;
                    }
                    else
                    {
                        graph.Markers[markerNum].Mode = MarkerMode.NORMAL;
                    }
                    break;
                case MarkerType.Delta:
                    if (polar)
                    {
                        graph.Markers[markerNum].Mode = MarkerMode.POLAR_DELTA;
                    }
                    else
                    {
                        graph.Markers[markerNum].Mode = MarkerMode.DELTA;
                    }
                    break;
                default:
                    graph.Markers[markerNum].Mode = MarkerMode.OFF;
                    break;
            }            
            graph.SelectedMarker = markerNum + 1;
            
        }


        /// <summary>
        /// Raised when the user selects a marker on a graph. It copies the graph's 1-based choice
        /// into SelectedMarker, then points the panel at that marker's X if the marker is on, or
        /// clears the panel if it is off.
        /// </summary>
        private void SelectMarkerNumChanged(object sender, EventArgs e)
        {
            DisplayBase graph = (DisplayBase)sender;
            m_selectedMarker.Value = graph.SelectedMarker;
            int selectP = graph.SelectedMarker - 1;
            //select the corresponding Marker X value for panel.
            if (m_markerStateArray[selectP].Value)
            {
                m_viewContainer.ActiveFunction.SelectedObject = m_markerXArray[selectP];
            }
            else
            {
                m_viewContainer.ActiveFunction.SelectedObject = null;
            }


        }

        /// <summary>
        /// Raised when the user moves a marker on a graph. Fixed markers ignore the move, and a
        /// Normal marker stores the graph X as it is. A delta marker stores its offset from the
        /// reference's absolute X; for example, dragged to 150 with the reference at 100, it stores
        /// 50.
        /// </summary>
        private void SelectMarkerXChanged(object sender, EventArgs e)
        {
            DisplayBase graph = (DisplayBase)sender;

            int selectP = graph.SelectedMarker - 1;

            IDataObject member = m_markerTraceArray[selectP];

            MarkerTrace selTrace = (MarkerTrace)member.Value;

            if ((MarkerType)m_markerTypeArray[selectP].Value != MarkerType.Fixed)
            {
                double markerXValue = graph.SelectedMarkerData.X;
                if ((MarkerType)m_markerTypeArray[selectP].Value == MarkerType.Normal)
                {
                    m_markerXArray[selectP].Value = markerXValue;
                }
                else
                {
                    // The reference number is 1-based, hence the subtraction before the
                    // reference's absolute position is read.
                    int relativeMarkerIndex = ((Measurements.MarkerDataHandlerBase)m_markerDataHandler).GetMarkerReference(selectP) - 1;
                    m_markerXArray[selectP].Value = markerXValue - m_markerDataHandler.GetMarkerAbsXPosition(relativeMarkerIndex);
                }
            }
            
            
        }

        /// <summary>
        /// Runs whenever SelectedMarker changes. If the new marker is on, the panel edits its X,
        /// and the X label names the marker, with Δ for delta markers. A Fixed marker keeps its
        /// previous label, and an off marker leaves the panel unchanged.
        /// </summary>
        private void SelectedMarker_ValueChanged(object sender, EventArgs e)
        {
            int selectP = ((IParameter<int>)m_selectedMarker).Value - 1;
            MarkerTrace selTrace = (MarkerTrace)m_markerTraceArray[selectP].Value;
            if (m_markerStateArray[((IParameter<int>)m_selectedMarker).Value - 1].Value)
            {
               //select the corresponding Marker X value for panel.
               m_viewContainer.ActiveFunction.SelectedObject = m_markerXArray[selectP];
               if ((MarkerType)m_markerTypeArray[selectP].Value == MarkerType.Normal)
               {
                   m_markerXArray[selectP].DisplayName = "Marker " + (selectP + 1);
               }
               else if ((MarkerType)m_markerTypeArray[selectP].Value == MarkerType.Delta)
               {
                   m_markerXArray[selectP].DisplayName = "Marker " + (selectP + 1) + " Δ";
               }
        
            }        
        }

        /// <summary>
        /// Runs after a trace is chosen for the selected marker on the soft panel. For an enabled
        /// marker, it points the panel at its X, relabels it and has MarkerDataHandler update its X
        /// for the trace, passing true for Normal and false for Delta. For an off marker, it clears
        /// the panel.
        /// </summary>
        private void MarkerTraceMemberButton_Click(object sender, EventArgs e)
        {
            int selectP = ((IParameter<int>)m_selectedMarker).Value - 1;

            IDataObject member = m_markerTraceArray[selectP];

            MarkerTrace selTrace = (MarkerTrace)member.Value;

            // A local flag holder only; it is not added to m_data.
            Keysight.SA.Data.IBooleanParameter normalTypeFlag = new Keysight.SA.Data.BooleanParameter();
            if (m_markerStateArray[selectP].Value)
            {
                //select the corresponding Marker X value for panel.
                m_viewContainer.ActiveFunction.SelectedObject = m_markerXArray[selectP];
                if ((MarkerType)m_markerTypeArray[selectP].Value == MarkerType.Normal)
                {
                    m_markerXArray[selectP].DisplayName = "Marker " + (selectP + 1);
                    normalTypeFlag.Value = true;
                }
                else if ((MarkerType)m_markerTypeArray[selectP].Value == MarkerType.Delta)
                {
                    m_markerXArray[selectP].DisplayName = "Marker " + (selectP + 1) + " Δ";
                    normalTypeFlag.Value = false;
                }
                //if normal Type update to trace l+Q,if Delta type not update till relative marker changed

                m_markerDataHandler.updateXArrayFromMarkerTrace(selectP, normalTypeFlag.Value);
            }
            else
            {
                m_viewContainer.ActiveFunction.SelectedObject = null;
            }

        }

        /// <summary>
        /// Runs when a relative-to button is pressed. ButtonData is the chosen reference as a
        /// 1-based marker number. It is stored for the selected marker and shown as the reference
        /// only on the graph or graphs of that marker's current trace. The referenced marker's X is
        /// then initialized from its trace.
        /// </summary>
        private void SelectRelativeToNumButton_Click(object sender, EventArgs e)
        {
            Agilent.SA.AppCommon.OneOfNSelectionButton button = (Agilent.SA.AppCommon.OneOfNSelectionButton)sender;

            m_relativeToArray[((IParameter<int>)m_selectedMarker).Value - 1].Value = (int)button.ButtonData;

            int selectP = ((IParameter<int>)m_selectedMarker).Value - 1;
            IDataObject member = m_markerTraceArray[selectP];

            MarkerTrace selTrace = (MarkerTrace)member.Value;

            // RefNumber is set only on the graphs of the current trace; the other graphs keep
            // whatever reference they last showed for this marker.
            switch (selTrace)
            {
                case MarkerTrace.IqPolarTrace:
                    m_iqPolarGraph.Markers[selectP].RefNumber = (int)button.ButtonData;
                    break;
                case MarkerTrace.MERVsCarrTrace:
                    m_MERVsCarrGraph.Markers[selectP].RefNumber = (int)button.ButtonData;
                    break;
                case MarkerTrace.SpectrumTrace:
                    m_SpectrumGraph.Markers[selectP].RefNumber = (int)button.ButtonData;
                    break;
                case MarkerTrace.AmptdVsCarrTrace:
                    m_AmptdVsCarrGraph.Markers[selectP].RefNumber = (int)button.ButtonData;
                    m_SpecFlatGraph.Markers[selectP].RefNumber = (int)button.ButtonData;
                    break;
                case MarkerTrace.PhaseVsCarrTrace:
                    m_phaseVsCarrGraph.Markers[selectP].RefNumber = (int)button.ButtonData;
                    break;
                case MarkerTrace.GDelayVsCarrTrace:
                    m_GDVsCarrGraph.Markers[selectP].RefNumber = (int)button.ButtonData;
                    break;
                case MarkerTrace.CCDFGaussTrace:
                    m_AmptdVsTimeGraph.Markers[selectP].RefNumber = (int)button.ButtonData;
                    m_PeakTableTraceGraph.Markers[selectP].RefNumber = (int)button.ButtonData;
                    break;
                default:
                    break;
            }

            // The reference is read back through MarkerDataHandler and converted to 0-based before
            // its X is initialized.
            int resMarkerNum = m_markerDataHandler.GetMarkerReference(selectP) - 1;
            m_markerDataHandler.initializeXArrayFromMarkerTrace(resMarkerNum);
        }

        /// <summary>
        /// Each peak-search button asks the base handler for the selected marker and runs the
        /// matching search on it, leaving all search work to MarkerDataHandler.
        /// </summary>
        private void NextLowerButton_Click(object sender, EventArgs e)
        {
            int selectedMarker = ((Measurements.MarkerDataHandlerBase)m_markerDataHandler).GetSelectedMarker();
            m_markerDataHandler.PeakSearchNext(selectedMarker);
        }
        private void NextLeftButton_Click(object sender, EventArgs e)
        {
            int selectedMarker = ((Measurements.MarkerDataHandlerBase)m_markerDataHandler).GetSelectedMarker();
            m_markerDataHandler.PeakSearchNextLeft(selectedMarker);
        }
        private void NextRightButton_Click(object sender, EventArgs e)
        {
            int selectedMarker = ((Measurements.MarkerDataHandlerBase)m_markerDataHandler).GetSelectedMarker();
            m_markerDataHandler.PeakSearchNextRight(selectedMarker);
        }
        private void PkToPkSearchButton_Click(object sender, EventArgs e)
        {
            int selectedMarker = ((Measurements.MarkerDataHandlerBase)m_markerDataHandler).GetSelectedMarker();
            m_markerDataHandler.PeakSearchPkToPk(selectedMarker);
        }
        private void MinSearchButton_Click(object sender, EventArgs e)
        {
            int selectedMarker = ((Measurements.MarkerDataHandlerBase)m_markerDataHandler).GetSelectedMarker();
            m_markerDataHandler.PeakSearchMin(selectedMarker);
        }

        /// <summary>
        /// Changes only the selected marker's type and does no redraw itself; the next UpdateMarker
        /// pass shows the delta pointer and Δ readout.
        /// </summary>
        private void MarkerDeltaButton_Click(object sender, EventArgs e)
        {
            m_markerTypeArray[((IParameter<int>)m_selectedMarker).Value - 1].Value = MarkerType.Delta;
        }
        #endregion
    }
}
