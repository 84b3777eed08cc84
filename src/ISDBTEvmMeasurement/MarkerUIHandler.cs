/*
 * Handles the marker user interface of the ISDB-T EVM views, keeping eight graphs in step with the
 * marker parameters held in the shared data dictionary. The constructor binds every marker slot to
 * a trace and a default reference, and subscribes to graph, view-container and parameter events.
 * Each trace refresh runs GraphView_TraceRefreshed, which redraws or hides markers through
 * UpdateMarker and UpdateMarkerText, refreshes all graphs and then re-targets the active function.
 * X-scale changes rescale marker X values by following delta-reference chains, and the hardkey and
 * button handlers set panel context or hand peak searches to MarkerDataHandler. The selected
 * marker and ReferenceTo values are 1-based, while arrays and graph marker slots are 0-based.
 */
using System;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Graph;
using Agilent.SA.Measurements.ModAccuracyMeasurement;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;

namespace Agilent.SA.Measurements.ISDBTEvmMeasurement
{
    /// <summary>
    /// User Interface event handling class for Marker operation.
    /// </summary>
    public class MarkerUIHandler
    {
        /// <summary>
        /// Source of every marker, scale and mode parameter used here, each fetched by its string
        /// name through SafeGet.
        /// </summary>
        private IDataDictionary m_data;
        private ISDBTEvmViewContainer m_viewContainer;
        /// <summary>
        /// Holds the base-typed handler passed to the constructor, cast to MarkerDataHandler there,
        /// so passing any other subclass throws InvalidCastException during construction.
        /// </summary>
        private MarkerDataHandler m_markerDataHandler;

        /// <summary>
        /// The eight graphs are captured once in the constructor; ClearMarker, RefreshMarker and
        /// the constructor loop touch all eight, while UpdateMarkerText touches only the graph or
        /// graphs that belong to a marker's trace.
        /// </summary>
        private ConstellationGraph m_iqPolarGraph;
        private IqErrorVsSymbolGraph m_MERVsCarrGraph;
        private DigitalVideoIqErrorVsSymbolGraph m_AmptdVsCarrGraph;
        private DigitalVideoIqErrorVsSymbolGraph m_phaseVsCarrGraph;
        private DigitalVideoIqErrorVsSymbolGraph m_GDVsCarrGraph;
        private IqErrorVsSymbolGraph m_AmptdVsTimeGraph;
        private IqErrorVsSymbolGraph m_SpecFlatGraph;
        private IqErrorVsSymbolGraph m_PeakTableTraceGraph;

        /// <summary>
        /// Per-marker X values in the current scale, indexed 0-based; for a delta marker the value
        /// is an offset from its reference marker's absolute position, as SelectMarkerXChanged
        /// shows.
        /// </summary>
        private IDoubleParameterArray m_markerXArray;
        private IDoubleParameterArray m_markerXIndexArray;
        private IListParameterArray m_markerYArray;
        /// <summary>
        /// 1-based marker number; every read in this class subtracts 1 before indexing the arrays.
        /// </summary>
        private IIntParameter m_selectedMarker;
        private IEnumParameterArray m_markerTypeArray;
        private IEnumParameterArray m_markerTraceArray;
        /// <summary>
        /// Per-marker reference, stored as a 1-based marker number and turned into an index by
        /// subtracting 1.
        /// </summary>
        private IIntParameterArray m_relativeToArray;
        private IBooleanParameterArray m_markerStateArray;
        private IBooleanParameter m_markerCoupling;

        /// <summary>
        /// XScaleType governs the MER-versus-carrier marker units; XScaleTypeForCirView governs the
        /// channel impulse response units.
        /// </summary>
        private IEnumParameter m_XScaleType;
        private IEnumParameter m_XScaleTypeForCirView;

        /// <summary>
        /// These three parameters are not read for marker drawing here; the constructor wires their
        /// changes straight to the data handler.
        /// </summary>
        private IEnumParameter m_mode;
        private IFrequencyParameter m_centerFreq;
        private IIntParameter m_segNum;

        // >>>>>>>>>>>>>>>> Implementation <<<<<<<<<<<<<<<<<

        /// <summary>
        /// Initialize event handler of Marker
        /// </summary>
        public MarkerUIHandler(IDataDictionary data, ISDBTEvmViewContainer viewContainer, MarkerDataHandlerBase markerDataHandler)
        {
            m_data = data;
            m_viewContainer = viewContainer;
            // Throws InvalidCastException if the handler given is not a MarkerDataHandler.
            m_markerDataHandler = (MarkerDataHandler)markerDataHandler;

            // The view container must already have built all these view controls, otherwise these
            // property chains fail during construction.
            m_iqPolarGraph = m_viewContainer.IqPolarView.PolarGraphResultControl.PolarGraph;
            m_MERVsCarrGraph = m_viewContainer.IQErrorQuadView.SubcarrierMERControl.MERVsCarrierGraph;
            m_AmptdVsCarrGraph = m_viewContainer.ChannelFreqResponseView.AmpvsFreqControl.AmpVsCarrierGraph;
            m_phaseVsCarrGraph = m_viewContainer.ChannelFreqResponseView.PhasevsFreqControl.PhaseVsCarrierGraph;
            m_GDVsCarrGraph = m_viewContainer.ChannelFreqResponseView.GroupDelayvsFreqControl.GDVsCarrierGraph;
            m_AmptdVsTimeGraph = m_viewContainer.ChannelImpulseRespView.AmpvsTimeControl.AmpVsTimeGraph;
            m_SpecFlatGraph = m_viewContainer.SpecFlatView.SpecFlatControl.AmpVsCarrierGraph;
            m_PeakTableTraceGraph = m_viewContainer.PeakTableView.AmpvsTimeControl.AmpVsTimeGraph;
            //Attach all Markers to TraceHistory and Set MarkerReadOut
            for (int i = 0; i < MarkerDataHandler.MARKER_NUM; ++i)
            {
                // Every marker slot on each graph gets a trace bound up front so the graph has
                // data behind the slot before the first redraw; UpdateMarkerText rebinds the slot
                // again for the trace being drawn.
                m_iqPolarGraph.Markers[i].TraceData = m_iqPolarGraph.Traces[0];
                m_MERVsCarrGraph.Markers[i].TraceData = m_MERVsCarrGraph.Traces[0];
                m_AmptdVsCarrGraph.Markers[i].TraceData = m_AmptdVsCarrGraph.Traces[0];
                m_phaseVsCarrGraph.Markers[i].TraceData = m_phaseVsCarrGraph.Traces[0];
                m_GDVsCarrGraph.Markers[i].TraceData = m_GDVsCarrGraph.Traces[0];
                m_AmptdVsTimeGraph.Markers[i].TraceData = m_AmptdVsTimeGraph.Traces[0];
                m_SpecFlatGraph.Markers[i].TraceData = m_AmptdVsCarrGraph.Traces[0];
                m_PeakTableTraceGraph.Markers[i].TraceData = m_AmptdVsTimeGraph.Traces[0];
                // Default references form a ring: slot i refers to marker number i + 2 and the
                // last slot refers to marker 1. For example slot 0 (marker 1) refers to marker 2,
                // slot 2 (marker 3) refers to marker 4, and the last marker wraps back to marker
                // 1.
                if(i!=MarkerDataHandler.MARKER_NUM-1)
                {
                    m_iqPolarGraph.Markers[i].RefNumber = i + 2;
                    m_MERVsCarrGraph.Markers[i].RefNumber = i + 2;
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
                    m_AmptdVsCarrGraph.Markers[i].RefNumber = 1;
                    m_phaseVsCarrGraph.Markers[i].RefNumber = 1;
                    m_GDVsCarrGraph.Markers[i].RefNumber = 1;
                    m_AmptdVsTimeGraph.Markers[i].RefNumber = 1;
                    m_SpecFlatGraph.Markers[i].RefNumber = 1;
                    m_PeakTableTraceGraph.Markers[i].RefNumber = 1;
                }
          }

            m_iqPolarGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            m_iqPolarGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
            m_iqPolarGraph.MarkerReadOut.ThirdLineText.UseExternalFormat = true;
            
            // Every graph shares the same two handlers, which identify the graph from the sender,
            // so a new graph only needs these two subscriptions to take part.
            m_iqPolarGraph.SelectMarkerXChanged += new System.EventHandler(SelectMarkerXChanged);
            m_iqPolarGraph.SelectMarkerNumChanged += new System.EventHandler(SelectMarkerNumChanged);

            // The non-polar graphs show two readout lines: position on the first, the Y value with
            // its unit on the second.
            m_MERVsCarrGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            m_MERVsCarrGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;

            m_MERVsCarrGraph.SelectMarkerXChanged += new System.EventHandler(SelectMarkerXChanged);
            m_MERVsCarrGraph.SelectMarkerNumChanged += new System.EventHandler(SelectMarkerNumChanged);

            m_AmptdVsCarrGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            m_AmptdVsCarrGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
            m_AmptdVsCarrGraph.SelectMarkerXChanged += new System.EventHandler(SelectMarkerXChanged);
            m_AmptdVsCarrGraph.SelectMarkerNumChanged += new System.EventHandler(SelectMarkerNumChanged);

            m_phaseVsCarrGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            m_phaseVsCarrGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
            m_phaseVsCarrGraph.SelectMarkerXChanged += new System.EventHandler(SelectMarkerXChanged);
            m_phaseVsCarrGraph.SelectMarkerNumChanged += new System.EventHandler(SelectMarkerNumChanged);

            m_GDVsCarrGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            m_GDVsCarrGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
            m_GDVsCarrGraph.SelectMarkerXChanged += new System.EventHandler(SelectMarkerXChanged);
            m_GDVsCarrGraph.SelectMarkerNumChanged += new System.EventHandler(SelectMarkerNumChanged);

            m_AmptdVsTimeGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            m_AmptdVsTimeGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
            m_AmptdVsTimeGraph.SelectMarkerXChanged += new System.EventHandler(SelectMarkerXChanged);
            m_AmptdVsTimeGraph.SelectMarkerNumChanged += new System.EventHandler(SelectMarkerNumChanged);

            m_SpecFlatGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            m_SpecFlatGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
            m_SpecFlatGraph.SelectMarkerXChanged += new System.EventHandler(SelectMarkerXChanged);
            m_SpecFlatGraph.SelectMarkerNumChanged += new System.EventHandler(SelectMarkerNumChanged);

            m_PeakTableTraceGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            m_PeakTableTraceGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
            m_PeakTableTraceGraph.SelectMarkerXChanged += new System.EventHandler(SelectMarkerXChanged);
            m_PeakTableTraceGraph.SelectMarkerNumChanged += new System.EventHandler(SelectMarkerNumChanged);

            /// Retrieves the interface to the markers on this data.
            m_markerXArray = m_data.SafeGet<IDoubleParameterArray>("MarkerXValue");
            // Each parameter is looked up once by name and kept; the X-scale handlers and
            // UpdateMarkerText depend on these cached references staying the same objects for the
            // handler's lifetime.
            m_markerXIndexArray = m_data.SafeGet<IDoubleParameterArray>("MarkerXPosition");
            m_markerYArray = m_data.SafeGet<IListParameterArray>("MarkerYValue");
            m_selectedMarker = m_data.SafeGet<IIntParameter>("SelectedMarker");
            m_markerTypeArray = m_data.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
            m_markerTraceArray = m_data.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
            m_relativeToArray = m_data.SafeGet<IIntParameterArray>("ReferenceTo");
            m_markerStateArray= m_data.SafeGet<IBooleanParameterArray>("MarkerState");
            m_markerCoupling = m_data.SafeGet<IBooleanParameter>("CoupleMarkers");

            // Trace refreshes are the sole trigger for redrawing markers, so marker parameter
            // edits become visible on the next refresh.
            m_viewContainer.TraceRefreshed += new System.EventHandler(GraphView_TraceRefreshed);

            // The selected-marker listener goes through the view container's connection manager
            // rather than a direct event subscription like the others.
            m_viewContainer.EventConnectionManager.Add(m_selectedMarker, SelectedMarker_ValueChanged);

            m_XScaleType = m_data.SafeGet<IEnumParameter>("XScaleType");
            // A scale change rewrites marker X values in place, so the listener runs after the new
            // scale value has been stored and the conversion helpers can read it.
            m_XScaleType.AfterValueChanged += new System.EventHandler(OnXScaleTypeValueChanged);

            m_XScaleTypeForCirView = m_data.SafeGet<IEnumParameter>("XScaleTypeForCirView");
            m_XScaleTypeForCirView.AfterValueChanged += new System.EventHandler(OnXScaleTypeForCirView_ValueChanged);

            m_mode = m_data.SafeGet<IEnumParameter>("Mode");
            // Mode, centre frequency and segment number changes go to the data handler directly;
            // this class does no work for them.
            m_mode.AfterValueChanged += new System.EventHandler(m_markerDataHandler.SubCarrierArrayRelated_ValueChanged);

            m_centerFreq = m_data.SafeGet<IFrequencyParameter>("Center Frequency");
            m_centerFreq.AfterValueChanged += new System.EventHandler(m_markerDataHandler.SubCarrierArrayRelated_ValueChanged);

            m_segNum = m_data.SafeGet<IIntParameter>("Segment Num");
            m_segNum.AfterValueChanged += new System.EventHandler(m_markerDataHandler.SubCarrierArrayRelated_ValueChanged);
    }

        /// <summary>
        /// Rescales every enabled MER-trace marker after XScaleType changes. A Normal marker is
        /// converted by the data handler; a Delta marker first follows its ReferenceTo chain toward
        /// a Normal marker, converts the end of the chain, then converts each delta in the chain on
        /// the way back. The isAlreadyChanged list ensures no marker is converted twice during one
        /// call, even when several chains share markers.
        /// </summary>
        private void OnXScaleTypeValueChanged(object sender, System.EventArgs e)
        {
            int index;
            // Snapshot of all twelve X values taken before any conversion, so a delta is rescaled
            // from its old value even after earlier steps have rewritten other entries; the twelve
            // is fixed here independently of MarkerDataHandler.MARKER_NUM.
            double[] deltaVal = new double[12];
            // Filled with -1 so that unused slots never match a real index 0 to 11.
            int[] isAlreadyChanged = new int[12];
            int changeNum = 0;
            bool notConvertedYet = true;
           
            for (int i = 0; i < 12; i++)
            {
                isAlreadyChanged[i] = -1;
                deltaVal[i] = m_markerXArray[i].Value;
            }

            for (int j = 0; j < 12; j++)
            {
                index = j;
                notConvertedYet = true;
                // Skips a marker already converted as part of an earlier marker's chain.
                for (int m = 0; m < changeNum; ++m)
                {
                    if (index == isAlreadyChanged[m])
                    {
                        notConvertedYet = false;
                        break;
                    }
                }
                // Only markers that are switched on and placed on the MER-versus-carrier trace are
                // rescaled; others keep their X value.
                if (notConvertedYet && m_markerStateArray[index].Value && m_markerTraceArray[index].Value.Equals(MarkerTrace.MERvsCarr))
                {
                    bool tempFlag = false;
                    // Eleven slots are enough for the longest chain among twelve markers;
                    // firstIndexTemp holds each visited reference and secondIndexTemp the delta
                    // marker that pointed to it, at the same position.
                    int[] firstIndexTemp = new int[11];
                    int[] secondIndexTemp = new int[11];
                    int validLen = 0;
                    for (int i = 0; i < 11; i++)
                    {
                        firstIndexTemp[i] = -1;
                        secondIndexTemp[i] = -1;
                    }

                    if (m_markerTypeArray[index].Value.Equals(MarkerDepInfos.MarkerType.Delta))
                    {
                        int curIndex = index;
                        // Walks from the delta marker toward a Normal marker, one reference per
                        // step.
                        while (!m_markerTypeArray[curIndex].Value.Equals(MarkerDepInfos.MarkerType.Normal))
                        {
                            tempFlag = true;
                            // ReferenceTo is 1-based, so 1 is subtracted to get the array index of
                            // the reference.
                            int tempCurIndex = m_relativeToArray[curIndex].Value - 1;

                            // A reference already converted in this call ends the chain, so its
                            // new value is not converted a second time.
                            for (int i = 0; i < changeNum; ++i)
                            {
                                if (tempCurIndex == isAlreadyChanged[i])
                                {
                                    tempFlag = false;
                                    break;
                                }
                            }
                            // The chain stops early at a reference that was already converted, is
                            // switched off or is already in this chain. In that case curIndex is
                            // still a delta, and it is rescaled on its own below.
                            if (!tempFlag || !m_markerStateArray[tempCurIndex].Value ||
                                tempCurIndex == index || Array.IndexOf(firstIndexTemp, tempCurIndex) >= 0)
                            {
                                break;
                            }

                            // Records one link: the reference and the delta that pointed at it,
                            // then steps to the reference.
                            firstIndexTemp[validLen] = tempCurIndex;
                            secondIndexTemp[validLen] = curIndex;
                            curIndex = tempCurIndex;
                            ++validLen;
                        }
                        // The chain end is converted first: a Normal end through the data handler,
                        // a still-delta end from its snapshot value through the local helper.
                        if (m_markerTypeArray[curIndex].Value.Equals(MarkerDepInfos.MarkerType.Normal))
                        {
                            m_markerDataHandler.updateMERXArrayFromXcaleType(curIndex);
                            isAlreadyChanged[changeNum++] = curIndex;
                        }
                        else
                        {
                          updateMERXRefArrayFromXcaleType(deltaVal[curIndex], curIndex);
                          isAlreadyChanged[changeNum++] = curIndex;
                        }

                        // Converts the recorded deltas from the end of the chain back toward the
                        // starting marker. Example: marker 1 is a delta referring to marker 2,
                        // which is Normal; for j = 0 the walk records first[0] = 1 and second[0] =
                        // 0, converts index 1 through the data handler, then index 0 from
                        // deltaVal[0], leaving isAlreadyChanged = [1, 0].
                        for (int i = validLen - 1; i >= 0; --i)
                        {
                          updateMERXRefArrayFromXcaleType(deltaVal[secondIndexTemp[i]], secondIndexTemp[i]);
                          isAlreadyChanged[changeNum++] = secondIndexTemp[i];
                        }
                    }
                    else
                    {
                        // A Normal marker has no chain and is converted directly by the data
                        // handler.
                        m_markerDataHandler.updateMERXArrayFromXcaleType(index);
                        isAlreadyChanged[changeNum++] = index;
                    }

                }
            }

        }

        /// <summary>
        /// Rescales a delta X value between the subcarrier and frequency scales, using the scale
        /// already set in XScaleType. The step per subcarrier is a mode constant divided by 6e6 and
        /// multiplied by the integer value of Radio BW. Example: mode 1 and a Radio BW value of 6
        /// give a step of 3968.253968253968 / 6e6 * 6 = 0.00396825...; a delta of 1.0 becomes
        /// round(1.0 / 0.00396825...) = 252 in SubCarrier scale, and 252 becomes 252 *
        /// 0.00396825... = 1.0 in the other scale.
        /// </summary>
        private void updateMERXRefArrayFromXcaleType(double deltaVal, int index)
        {
            double centerFreq = m_data.SafeGet<IFrequencyParameter>("Center Frequency").Value;
            // The mode enum is read as its integer value on every call, so each call uses the
            // current mode.
            int mode = (int)m_data.SafeGet<IEnumParameter>("Mode").Value;

            double tempMHz;
            // Mode 3 and any value other than 1 or 2 share the default constant.
            switch (mode)
            {
                case 1:
                    tempMHz = 3968.253968253968;
                    break;
                case 2:
                    tempMHz = 1984.126984126984;
                    break;           
                case 3:
                default:
                    tempMHz = 992.063492063492;
                    break;
            }
            // The Radio BW enum is used through its integer value as a multiplier.
            double segMHz = tempMHz / 6e6 * ((int)m_data.SafeGet<IEnumParameter>("Radio BW").Value);

            if (m_XScaleType.Value.Equals(XScaleType.SubCarrier))
            {
                // SubCarrier results are rounded to a whole subcarrier count; the other direction
                // keeps the fraction.
                m_markerXArray[index].Value = (int)Math.Round(deltaVal / segMHz);
            }
            else
            {
                m_markerXArray[index].Value = deltaVal * segMHz;
            }
        }


        /// <summary>
        /// Rescales every enabled impulse-response marker after XScaleTypeForCirView changes, using
        /// the same chain walk as OnXScaleTypeValueChanged: Normal markers through the data
        /// handler, delta chains converted from the chain end back to the starting marker, each
        /// marker at most once per call.
        /// </summary>
        private void OnXScaleTypeForCirView_ValueChanged(object sender, System.EventArgs e)
        {
            int index;
            // Snapshot of the twelve X values before any conversion, so each delta is rescaled
            // from its old value.
            double[] deltaVal = new double[12];
            int[] isAlreadyChanged = new int[12];
            int changeNum = 0;
            bool notConvertedYet = true;

            for (int i = 0; i < 12; i++)
            {
                isAlreadyChanged[i] = -1;
                deltaVal[i] = m_markerXArray[i].Value;
            }
            
            for (int j = 0; j < 12; j++)
                {
                index = j;
                notConvertedYet = true;
                // Skips markers already converted while following an earlier chain.
                for (int m = 0; m < changeNum; ++m)
                {
                    if (index == isAlreadyChanged[m])
                    {
                        notConvertedYet = false;
                        break;
                    }
                }
                // Only enabled markers on the ChannelImpulseResp trace take part.
                if (notConvertedYet && m_markerStateArray[index].Value && m_markerTraceArray[index].Value.Equals(MarkerTrace.ChannelImpulseResp))
                {
                    bool tempFlag = false;
                    // Eleven slots hold at most eleven links among twelve markers; both arrays are
                    // filled in step.
                    int[] firstIndexTemp = new int[11];
                    int[] secondIndexTemp = new int[11];
                    int validLen = 0;                   
                   
                    for(int i = 0;i<11;i++)
                    {
                        firstIndexTemp[i] = -1;
                        secondIndexTemp[i] = -1;
                    }

                    if (m_markerTypeArray[index].Value.Equals(MarkerDepInfos.MarkerType.Delta))
                    {
                        int curIndex = index;
                        while (!m_markerTypeArray[curIndex].Value.Equals(MarkerDepInfos.MarkerType.Normal))
                        {
                            tempFlag = true;
                            // Converts the 1-based ReferenceTo value to an array index.
                            int tempCurIndex = m_relativeToArray[curIndex].Value - 1;

                            // A reference converted earlier in this call ends the chain here.
                            for (int i = 0; i < changeNum; ++i)
                            {
                                if (tempCurIndex == isAlreadyChanged[i])
                                {
                                    tempFlag = false;
                                    break;
                                }
                            }
                            // Stops at a reference that is converted, switched off, the starting
                            // marker or already visited, which keeps the walk finite when
                            // references form a loop.
                            if (!tempFlag || !m_markerStateArray[tempCurIndex].Value ||
                                tempCurIndex == index || Array.IndexOf(firstIndexTemp, tempCurIndex) >= 0)
                            {
                                break;
                            }

                            firstIndexTemp[validLen] = tempCurIndex;
                            secondIndexTemp[validLen] = curIndex;
                            curIndex = tempCurIndex;
                            ++validLen;
                        }
                        // The chain end is converted first, through the data handler when it is
                        // Normal, otherwise from its snapshot.
                        if (m_markerTypeArray[curIndex].Value.Equals(MarkerDepInfos.MarkerType.Normal))
                        {
                            m_markerDataHandler.updateCirViewXArrayFromXcaleType(curIndex);
                            isAlreadyChanged[changeNum++] = curIndex;
                        }
                        else
                        {
                            updateCirViewXRefArrayFromXcaleType(deltaVal[curIndex], curIndex);
                            isAlreadyChanged[changeNum++] = curIndex;
                        }

                        // Converts the recorded deltas from the chain end back to the starting
                        // marker, so each one follows its reference's conversion.
                        for (int i = validLen - 1; i >= 0; --i)
                        {
                            updateCirViewXRefArrayFromXcaleType(deltaVal[secondIndexTemp[i]], secondIndexTemp[i]);
                            isAlreadyChanged[changeNum++] = secondIndexTemp[i];
                        }
                    }
                    else
                    {
                        // Normal markers are converted directly by the data handler.
                        m_markerDataHandler.updateCirViewXArrayFromXcaleType(index);
                        isAlreadyChanged[changeNum++] = index;
                    }

                }
            }
        }

        /// <summary>
        /// Converts a delta between the two impulse-response scales with the factor 3e8;
        /// UpdateMarkerText labels the SubCarrier scale in seconds and the other in meters.
        /// Example: a delta of 900 becomes 900 / 3e8 = 3e-6 in SubCarrier scale, and 3e-6 becomes
        /// 3e-6 * 3e8 = 900 in the other.
        /// </summary>
        private void updateCirViewXRefArrayFromXcaleType(double deltaVal, int index)
        {
            if (m_XScaleTypeForCirView.Value.Equals(XScaleTypeForCIR.SubCarrier))
            {
                // Kept as a fraction in the SubCarrier scale, because the delta is read out in
                // seconds.
                m_markerXArray[index].Value = deltaVal / 3e8;
            }
            else
            {
                // The non-SubCarrier scale multiplies back by the same factor, so one round trip
                // restores the value.
                m_markerXArray[index].Value = deltaVal * 3e8;
            }
        }
          
        /// <summary>
        /// Common M Key processing for Marker measurement
        /// </summary>
        public void MarkerHKeyPressed()
        {
            // set panel context
            m_viewContainer.PanelBase.SetContext(
                new SoftPanelActivationInfo(typeof(VideoMarkerPanelInfo),
                new object[]{
                            new int[]{40428, 40334, 40334, 40334, 40339, 40340}, // Normal Delta
                            new int[]{40335}, // Marker Mode
                            new int[]{40333, 40333, 40333, 40333, 40333, 40333, 40333, 40333,
                                    40333, 40333, 40333, 40333, 40333}, // Marker Number
                            new int[]{40337, 40337, 40337, 40337, 40337, 40337, 40337, 40337,
                                    40337, 40337, 40337, 40337, 40337}, // Marker Status
                            typeof(SelectTracePanelInfo), // select trace panel
                            true, // Marker Trace Data
                            40338, // Reference To
                            new System.EventHandler(SelectRelativeToNumButton_Click), // Marker RelativeTo SelectMarker1 Button
                            new System.EventHandler(MarkerTraceMemberButton_Click), // Marker Trace Member Button
                        }));

            // When no marker is on yet, the selected marker's trace is chosen from the view shown,
            // so the first marker appears on the visible graph; block views and unlisted views
            // leave the trace unchanged.
            int selectMarkerNum = m_selectedMarker.Value - 1;
            if (!m_markerDataHandler.IsAnyMarkerOn)
            {
                switch (m_data.SafeGet<IEnumParameter>("DispViewType").Value)
                {
                    case ViewType.BlockSummaryView:
                    case ViewType.BlockDemodView:
                    case ViewType.BlockAllView:
                    case ViewType.BlockListView:
                        // block views have no markers
                        break;
                    case ViewType.ConstellationView:
                        m_markerTraceArray[selectMarkerNum].Value = MarkerTrace.Constellation;
                        break;
                    case ViewType.MERView:
                        m_markerTraceArray[selectMarkerNum].Value = MarkerTrace.MERvsCarr;
                        break;
                    case ViewType.ChannelFreqRespView:
                        // In the channel frequency response view the focused window picks the
                        // trace; a focus value not listed leaves the trace unchanged.
                        switch (m_viewContainer.ChannelFreqResponseView.WindowFocus)
                        {
                            case ChannelFreqResponseWindowTypeEnum.AMP_VS_FREQ:
                                m_markerTraceArray[selectMarkerNum].Value = MarkerTrace.AmpvsFreq;
                                break;
                            case ChannelFreqResponseWindowTypeEnum.PHASE_VS_FREQ:
                                m_markerTraceArray[selectMarkerNum].Value = MarkerTrace.PhasevsFreq;
                                break;
                            case ChannelFreqResponseWindowTypeEnum.GROUPDELAY_VS_FREQ:
                                m_markerTraceArray[selectMarkerNum].Value = MarkerTrace.GroupDelayvsFreq;
                                break;
                        }
                        break;
                    case ViewType.ChannelCIRView:
                        m_markerTraceArray[selectMarkerNum].Value = MarkerTrace.ChannelImpulseResp;
                        break;
                    // The spectral flatness view uses the AmpvsFreq trace, which UpdateMarkerText
                    // draws on both the amplitude-versus-carrier and the flatness graphs.
                    case ViewType.SpecFlatView:
                        m_markerTraceArray[selectMarkerNum].Value = MarkerTrace.AmpvsFreq;
                        break;
                    default:
                        break;
                }
            }// if m_markerDataHandler.IsAnyMarkerOn

            // IsAnyMarkerOn is checked again here because the block above only set the trace; in
            // that case the selected marker is switched on before its X value is initialised from
            // the trace, so the state is already on when the data handler runs.
            int curMarkerIndex = m_selectedMarker.Value - 1;
            if(!m_markerDataHandler.IsAnyMarkerOn)
            {
                m_markerStateArray[m_selectedMarker.Value - 1].Value = true;
                m_markerDataHandler.initializeXArrayFromMarkerTrace(curMarkerIndex);
            }
            // Makes the selected marker's X parameter the active function, so numeric entry and
            // the knob act on it.
            m_viewContainer.ActiveFunction.SelectedObject = m_markerXArray[curMarkerIndex];
        }

        /// <summary>
        /// Common PeakSearch Key processing for Marker measurement
        /// </summary>
        public void PeakSearchHKeyPressed()
        {
            // Set Panel context
            int continuousPanelID = 40356; //PeakSearch
            // These panel IDs and the handlers below are passed in one positional object array, so
            // their order must match what DVBPeakSearchPanelInfo expects.
            int nextPanelID = 40357;       //Next Peak
            int nextRightPanelID = 40358;  //Next Peak Right
            int nextLeftPanelID = 40359;   //Next Peak Left
            int markerDeltaPanelID = 40360;//Marker->
            // The Peak Excursion slot gets 0 here and a null handler in the matching handler
            // position of the array.
            int peakExcursonPanelID = 0;
            int pkToPkPanelID = 40361;     //Peak-Peak
            int minSearchPanelID = 40362;  //Min Search

            int markerDeltaVisibleID = 40411;//Marker->  is visible or invisible on the VideoMarkerPanelInfo
            int peakExcursionVisibleID = 40407;//Peak Excursion is visible or invisible on the VideoMarkerPanelInfo

            // The positional array carries eight panel IDs, seven handler slots, a flag, two
            // visibility IDs and the view container, in that order.
            m_viewContainer.PanelBase.SetContext(
            new SoftPanelActivationInfo(typeof(DVBPeakSearchPanelInfo),
                    new object[]{
                                continuousPanelID,
                                nextPanelID,
                                nextRightPanelID,
                                nextLeftPanelID,
                                markerDeltaPanelID,
                                peakExcursonPanelID,
                                pkToPkPanelID,
                                minSearchPanelID,
                                new System.EventHandler(NextLowerButton_Click),
                                new System.EventHandler(NextRightButton_Click),
                                new System.EventHandler(NextLeftButton_Click),
                                new System.EventHandler(MarkerDeltaButton_Click),
                                null,
                                new System.EventHandler(PkToPkSearchButton_Click),
                                new System.EventHandler(MinSearchButton_Click),
                                true,
                                peakExcursionVisibleID,
                                markerDeltaVisibleID,
                                m_viewContainer,
            }));

            // Same trace selection as MarkerHKeyPressed: used only while no marker is on, taken
            // from the displayed view, block views unchanged.
            int selectMarkerNum = m_selectedMarker.Value - 1;
            if (!m_markerDataHandler.IsAnyMarkerOn)
            {
                switch (m_data.SafeGet<IEnumParameter>("DispViewType").Value)
                {
                    case ViewType.BlockSummaryView:
                    case ViewType.BlockDemodView:
                    case ViewType.BlockAllView:
                    case ViewType.BlockListView:
                        // block views have no markers
                        break;
                    case ViewType.ConstellationView:
                        m_markerTraceArray[selectMarkerNum].Value = MarkerTrace.Constellation;
                        break;
                    case ViewType.MERView:
                        m_markerTraceArray[selectMarkerNum].Value = MarkerTrace.MERvsCarr;
                        break;
                    case ViewType.ChannelFreqRespView:
                        switch (m_viewContainer.ChannelFreqResponseView.WindowFocus)
                        {
                            case ChannelFreqResponseWindowTypeEnum.AMP_VS_FREQ:
                                m_markerTraceArray[selectMarkerNum].Value = MarkerTrace.AmpvsFreq;
                                break;
                            case ChannelFreqResponseWindowTypeEnum.PHASE_VS_FREQ:
                                m_markerTraceArray[selectMarkerNum].Value = MarkerTrace.PhasevsFreq;
                                break;
                            case ChannelFreqResponseWindowTypeEnum.GROUPDELAY_VS_FREQ:
                                m_markerTraceArray[selectMarkerNum].Value = MarkerTrace.GroupDelayvsFreq;
                                break;
                        }
                        break;
                    case ViewType.ChannelCIRView:
                        m_markerTraceArray[selectMarkerNum].Value = MarkerTrace.ChannelImpulseResp;
                        break;
                    case ViewType.SpecFlatView:
                        m_markerTraceArray[selectMarkerNum].Value = MarkerTrace.AmpvsFreq;
                        break;
                    default:
                        break;
                }
            }
            // The 1-based selected marker number is passed unchanged to PeakSearchMax, unlike the
            // 0-based indexes used elsewhere in this method; this key does not switch the marker
            // on here.
            int curMarkerIndex_1 = m_selectedMarker.Value;
            m_markerDataHandler.PeakSearchMax(curMarkerIndex_1);
        }
        //>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>
        // Plot Marker when trace refreshed event arrives
        //>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>
        private void GraphView_TraceRefreshed(object sender, System.EventArgs e)
        {
            // With at least one marker on, all markers are redrawn; otherwise every marker slot is
            // hidden on all eight graphs.
            if (m_markerDataHandler.IsAnyMarkerOn)
            {
                UpdateMarker();
            }
            else
            {
                for (int i = 0; i < MarkerDataHandler.MARKER_NUM; i++)
                {
                    ClearMarker(i);
                }
            }

            // Each graph is refreshed with the Object refresh type after the marker modes and
            // positions have been set.
            Agilent.SA.Graph.DrawEngine.RefreshType refreshType = Agilent.SA.Graph.DrawEngine.RefreshType.Object;
            RefreshMarker(refreshType);

            // Runs after the redraw so the active function points at the marker that is selected
            // now.
            SyncPanelsToDataObjects();
        }

        /// <summary>
        /// Sync up panels edit buffer to current data objects
        /// </summary>
        private void SyncPanelsToDataObjects()
        {
            // Locks the same DataObject.SyncRoot as UpdateMarker, so re-targeting and redraw don't
            // interleave.
            lock (DataObject.SyncRoot)
            {
                // sync up panels edit buffer to current data objects
                ActiveFunctionControl activeFuncCntrl = m_viewContainer.ActiveFunction;
                // make sure to check for a panel before proceeding since a panel may not exist, yet.
                // this could happen if this is called by the UpdateMarker enqueued call from SelectRelativeToNumButton_Click()
                // before an active function control has been created
                if (null != activeFuncCntrl)
                {
                    // in the new architecture the selected marker may or may not be a marker x array value,
                    // but the palette call below requires the selected object to be a marker x array value
                    foreach (IParameter paraMarkerX in m_markerXArray)
                    {
                        // Only when the active function already targets some marker X parameter is
                        // it moved to the selected marker's; any other target is left alone.
                        if (activeFuncCntrl.SelectedObject != null &&
                            activeFuncCntrl.SelectedObject.Equals(paraMarkerX))
                        {
                            // select the new Voffset Array updated object
                            activeFuncCntrl.SelectedObject = m_markerXArray[
                                m_selectedMarker.Value - 1];
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Update Marker pointer and label when trace refreshed event arrives
        /// </summary>
        public void UpdateMarker()
        {
            // Draws the non-selected markers first and the selected marker last: SetMarkerPointer
            // sets each graph's SelectedMarker, so drawing the selected one last leaves it
            // selected on its graph. The selected marker is also cleared from all graphs first, so
            // it shows only where its trace is drawn.
            lock (DataObject.SyncRoot)
            {
                int selectMarker = m_selectedMarker.Value - 1;

                for (int i = 0; i < MarkerDataHandler.MARKER_NUM; i++)
                {
                    // Switched-off markers are hidden on every graph; switched-on ones are drawn
                    // on their trace's graph.
                    if (m_markerStateArray[i].Value)
                    {
                        if (i != selectMarker)
                        {
                            UpdateMarkerText(i);
                        }
                    }
                    else
                    {
                        ClearMarker(i);
                    }
                }
                if (m_markerStateArray[selectMarker].Value)
                {
                    ClearMarker(selectMarker);
                    UpdateMarkerText(selectMarker);
                }

                // EndInput is called only when no entry is in progress, so a value being typed is
                // not ended by a trace refresh.
                if (!m_viewContainer.ActiveFunction.InputInProgress())
                {
                    m_viewContainer.ActiveFunction.EndInput();
                }
            }
        }


        /// <summary>
        /// Hides one marker slot on all eight graphs; the marker's parameters are not touched.
        /// </summary>
        private void ClearMarker(int index)
        {
            m_iqPolarGraph.Markers[index].Mode = Agilent.SA.Graph.MarkerMode.Invisible;
            m_MERVsCarrGraph.Markers[index].Mode = Agilent.SA.Graph.MarkerMode.Invisible;
            m_AmptdVsCarrGraph.Markers[index].Mode = Agilent.SA.Graph.MarkerMode.Invisible;
            m_phaseVsCarrGraph.Markers[index].Mode = Agilent.SA.Graph.MarkerMode.Invisible;
            m_GDVsCarrGraph.Markers[index].Mode = Agilent.SA.Graph.MarkerMode.Invisible;
            m_AmptdVsTimeGraph.Markers[index].Mode = Agilent.SA.Graph.MarkerMode.Invisible;
            m_SpecFlatGraph.Markers[index].Mode = Agilent.SA.Graph.MarkerMode.Invisible;
            m_PeakTableTraceGraph.Markers[index].Mode = Agilent.SA.Graph.MarkerMode.Invisible;
        }

        /// <summary>
        /// The refresh type is converted by underlying enum value to the draw engine's type before
        /// each graph refresh.
        /// </summary>
        private void RefreshMarker(Agilent.SA.Graph.DrawEngine.RefreshType refreshType)
        {
            m_iqPolarGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)refreshType);
            m_MERVsCarrGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)refreshType);
            m_AmptdVsCarrGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)refreshType);
            m_phaseVsCarrGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)refreshType);
            m_GDVsCarrGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)refreshType);
            m_AmptdVsTimeGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)refreshType);
            m_SpecFlatGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)refreshType);
            m_PeakTableTraceGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)refreshType);
        }

        /// <summary>
        /// Update Marker Read Out Text
        /// </summary>
        private void UpdateMarkerText(int markerNum)
        {
            // Builds the readout head from the marker type: marker 3 (markerNum 2) gives "Mkr3 "
            // when Normal and "ΔMkr3 " for any other type.
            MarkerDepInfos.MarkerType markerType = m_markerDataHandler.GetMarkerType(markerNum);
            MarkerTrace markerTrace = (MarkerTrace)m_markerDataHandler.GetMarkerTrace(markerNum);
            int markerPos = 0;
            int markerData = 0;
            int markerNo = markerNum + 1;
            string markerHead;
            if (markerType == MarkerDepInfos.MarkerType.Normal)
            {
                markerHead = "Mkr" + markerNo.ToString() + " ";
            }
            else
            {
                markerHead = "ΔMkr" + markerNo.ToString() + " ";
            }
            // The unit suffix is reset to "subcarr" on all twelve X parameters on each call and
            // overwritten by the MER frequency and impulse-response branches. Because it applies
            // to all twelve, the marker drawn last decides it, which UpdateMarker makes the
            // selected marker.
            var markerXArray = m_data.SafeGet<IDoubleParameterArray>("MarkerXValue");
            for (int i = 0; i < 12; i++)
            {
                markerXArray[i].FormattedValueSuffix = "subcarr";
            }
            switch (markerTrace)
            {
                case MarkerTrace.Constellation:
                    {
                        var markerYData = m_markerDataHandler.GetMarkerYList(markerNum);
                        var markerAbsYPos = m_markerDataHandler.GetMarkerAbsYPosList(markerNum);

                        SetMarkerPointer(m_iqPolarGraph, markerNum, markerType, true);

                        m_iqPolarGraph.Markers[markerNum].X = (float)markerAbsYPos[0];
                        m_iqPolarGraph.Markers[markerNum].Y = (float)markerAbsYPos[1];

                        // The X readout shows five decimals for the constellation, while the other
                        // carrier traces show a whole number.
                        string position = m_markerDataHandler.GetMarkerXData(markerNum).ToString("F5");
                        string dataI;
                        string dataQ;

                        m_iqPolarGraph.MarkerReadOut.FirstLineText.FormatedString = markerHead + position + " subcarr";

                        dataI = ((float)markerYData[0]).ToString("F5");
                        dataQ = ((float)markerYData[1]).ToString("F5");
                        m_iqPolarGraph.MarkerReadOut.SecondLineText.FormatedString = "I: " + dataI;
                        m_iqPolarGraph.MarkerReadOut.ThirdLineText.FormatedString = "Q: " + dataQ;
                    }
                    break;
                case MarkerTrace.MERvsCarr:
                    {
                        var markerYData = m_markerDataHandler.GetMarkerYList(markerNum);
                        var markerAbsYPos = m_markerDataHandler.GetMarkerAbsYPosList(markerNum);

                        m_MERVsCarrGraph.Markers[markerNum].TraceData = m_MERVsCarrGraph.Traces[0];
                        SetMarkerPointer(m_MERVsCarrGraph, markerNum, markerType, true);
                        // The absolute X position and the X data are truncated to whole numbers;
                        // for example 12.7 becomes 12 on both the marker and the readout.
                        markerPos = (int)m_markerDataHandler.GetMarkerAbsXPosition(markerNum);
                        markerData = (int)m_markerDataHandler.GetMarkerXData(markerNum);
                        m_MERVsCarrGraph.Markers[markerNum].X = markerPos;
                        m_MERVsCarrGraph.Markers[markerNum].Y = (float)markerAbsYPos[0];

                        string position = markerHead + markerData.ToString();
                        string data = ((float)markerYData[0]).ToString("F5");
                        // The X unit follows XScaleType: subcarriers, otherwise Hz, and the Hz
                        // case also switches the suffix of all twelve X parameters.
                        if (m_data.SafeGet<IEnumParameter>("XScaleType").Value.Equals(XScaleType.SubCarrier))
                        {
                            m_MERVsCarrGraph.MarkerReadOut.FirstLineText.FormatedString = position + " subcarr";
                        }
                        else
                        {
                            for (int i = 0; i < 12; i++)
                            {
                                markerXArray[i].FormattedValueSuffix = "Hz";
                            }
                            m_MERVsCarrGraph.MarkerReadOut.FirstLineText.FormatedString = position + " Hz";
                        }

                        // LOG Y scale reads out in dB; any other Y scale reads out in percent.
                        if (m_data.SafeGet<IEnumParameter>("YScaleType").Value.Equals(ScaleType.LOG))
                        {
                            m_MERVsCarrGraph.MarkerReadOut.SecondLineText.FormatedString = data + " dB";
                        }
                        else
                        {
                            m_MERVsCarrGraph.MarkerReadOut.SecondLineText.FormatedString = data + " %";
                        }
                    }
                    break;
                case MarkerTrace.AmpvsFreq:
                    {
                        var markerYData = m_markerDataHandler.GetMarkerYList(markerNum);
                        var markerAbsYPos = m_markerDataHandler.GetMarkerAbsYPosList(markerNum);

                        m_AmptdVsCarrGraph.Markers[markerNum].TraceData = m_AmptdVsCarrGraph.Traces[0];
                        SetMarkerPointer(m_AmptdVsCarrGraph, markerNum, markerType, true);
                        // AmpvsFreq markers are drawn on both the amplitude-versus-carrier and the
                        // flatness graphs, each bound to its own first trace and given the same
                        // position and readout.
                        m_SpecFlatGraph.Markers[markerNum].TraceData = m_SpecFlatGraph.Traces[0];
                        SetMarkerPointer(m_SpecFlatGraph, markerNum, markerType, true);
                        markerPos = (int)m_markerDataHandler.GetMarkerAbsXPosition(markerNum);
                        markerData = (int)m_markerDataHandler.GetMarkerXData(markerNum);
                        m_AmptdVsCarrGraph.Markers[markerNum].X = markerPos;
                        m_AmptdVsCarrGraph.Markers[markerNum].Y = (float)markerAbsYPos[0];
                        m_SpecFlatGraph.Markers[markerNum].X = markerPos;
                        m_SpecFlatGraph.Markers[markerNum].Y = (float)markerAbsYPos[0];

                        string position = markerHead + markerData.ToString();
                        string data = ((float)markerYData[0]).ToString("F5");
                        m_AmptdVsCarrGraph.MarkerReadOut.FirstLineText.FormatedString = position + " subcarr";
                        m_AmptdVsCarrGraph.MarkerReadOut.SecondLineText.FormatedString = data + " dB";
                        m_SpecFlatGraph.MarkerReadOut.FirstLineText.FormatedString = position + " subcarr";
                        m_SpecFlatGraph.MarkerReadOut.SecondLineText.FormatedString = data + " dB";
                    }
                    break;
                case MarkerTrace.PhasevsFreq:
                    {
                        var markerYData = m_markerDataHandler.GetMarkerYList(markerNum);
                        var markerAbsYPos = m_markerDataHandler.GetMarkerAbsYPosList(markerNum);

                        // Phase-versus-carrier readout: whole-number subcarrier position and the Y
                        // value in degrees.
                        m_phaseVsCarrGraph.Markers[markerNum].TraceData = m_phaseVsCarrGraph.Traces[0];
                        SetMarkerPointer(m_phaseVsCarrGraph, markerNum, markerType, true);
                        markerPos = (int)m_markerDataHandler.GetMarkerAbsXPosition(markerNum);
                        markerData = (int)m_markerDataHandler.GetMarkerXData(markerNum);
                        m_phaseVsCarrGraph.Markers[markerNum].X = markerPos;
                        m_phaseVsCarrGraph.Markers[markerNum].Y = (float)markerAbsYPos[0];

                        string position = markerHead + markerData.ToString();
                        string data = ((float)markerYData[0]).ToString("F5");
                        m_phaseVsCarrGraph.MarkerReadOut.FirstLineText.FormatedString = position + " subcarr";
                        m_phaseVsCarrGraph.MarkerReadOut.SecondLineText.FormatedString = data + " deg";
                    }
                    break;
                case MarkerTrace.GroupDelayvsFreq:
                    {
                        var markerYData = m_markerDataHandler.GetMarkerYList(markerNum);
                        var markerAbsYPos = m_markerDataHandler.GetMarkerAbsYPosList(markerNum);

                        // Group-delay readout: whole-number subcarrier position and the Y value in
                        // nanoseconds.
                        m_GDVsCarrGraph.Markers[markerNum].TraceData = m_GDVsCarrGraph.Traces[0];
                        SetMarkerPointer(m_GDVsCarrGraph, markerNum, markerType, true);
                        markerPos = (int)m_markerDataHandler.GetMarkerAbsXPosition(markerNum);
                        markerData = (int)m_markerDataHandler.GetMarkerXData(markerNum);
                        m_GDVsCarrGraph.Markers[markerNum].X = markerPos;
                        m_GDVsCarrGraph.Markers[markerNum].Y = (float)markerAbsYPos[0];

                        string position = markerHead + markerData.ToString();
                        string data = ((float)markerYData[0]).ToString("F5");
                        m_GDVsCarrGraph.MarkerReadOut.FirstLineText.FormatedString = position + " subcarr";
                        m_GDVsCarrGraph.MarkerReadOut.SecondLineText.FormatedString = data + " ns";
                    }
                    break;
                case MarkerTrace.ChannelImpulseResp:
                    {
                        var markerYData = m_markerDataHandler.GetMarkerYList(markerNum);
                        var markerAbsYPos = m_markerDataHandler.GetMarkerAbsYPosList(markerNum);

                        // 1. Graph m_AmptdVsTimeGraph display
                        m_AmptdVsTimeGraph.Markers[markerNum].TraceData = m_AmptdVsTimeGraph.Traces[0];
                        // Passing false selects the plain Normal and Delta modes for the two
                        // impulse-response graphs, while the other traces use the polar modes.
                        SetMarkerPointer(m_AmptdVsTimeGraph, markerNum, markerType, false);
                        // 2. Graph m_PeakTableTraceGraph display
                        m_PeakTableTraceGraph.Markers[markerNum].TraceData = m_PeakTableTraceGraph.Traces[0];
                        SetMarkerPointer(m_PeakTableTraceGraph, markerNum, markerType, false);

                        double markerPosX = m_markerDataHandler.GetMarkerAbsXPosition(markerNum);
                        double markerDataX = m_markerDataHandler.GetMarkerXData(markerNum);

                        // In SubCarrier scale the absolute position is plotted as is; in the other
                        // scale it is divided by 3e8, so 900 is plotted at 3e-6.
                        if (m_data.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value.Equals(XScaleTypeForCIR.SubCarrier))
                        {
                            m_AmptdVsTimeGraph.Markers[markerNum].X = markerPosX;
                            m_PeakTableTraceGraph.Markers[markerNum].X = markerPosX;
                        }
                        else
                        {
                            m_AmptdVsTimeGraph.Markers[markerNum].X = markerPosX / 3e8;
                            m_PeakTableTraceGraph.Markers[markerNum].X = markerPosX / 3e8;
                        }
                        m_AmptdVsTimeGraph.Markers[markerNum].Y = (float)markerAbsYPos[0];
                        m_PeakTableTraceGraph.Markers[markerNum].Y = (float)markerAbsYPos[0];

                        // The SubCarrier scale shows seven decimals in seconds and the other scale
                        // three decimals in meters; for example 3e-6 reads "0.0000030 s" and 900
                        // reads "900.000 m".
                        if (m_data.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value.Equals(XScaleTypeForCIR.SubCarrier))
                        {
                            markerHead = markerHead + markerDataX.ToString("F7");
                            string data = ((float)markerYData[0]).ToString("F5");
                            for (int i = 0; i < 12; i++)
                            {
                                markerXArray[i].FormattedValueSuffix = "s";
                            }
                            m_AmptdVsTimeGraph.MarkerReadOut.FirstLineText.FormatedString = markerHead + " s";
                            m_PeakTableTraceGraph.MarkerReadOut.FirstLineText.FormatedString = markerHead + " s";
                        }
                        else
                        {
                            markerHead = markerHead + markerDataX.ToString("F3");//is formatted per user design accordingly
                            string data = ((float)markerYData[0]).ToString("F5");
                            for (int i = 0; i < 12; i++)
                            {
                                markerXArray[i].FormattedValueSuffix = "m";
                            }
                            m_AmptdVsTimeGraph.MarkerReadOut.FirstLineText.FormatedString = markerHead + " m";
                            m_PeakTableTraceGraph.MarkerReadOut.FirstLineText.FormatedString = markerHead + " m";
                        }
                        // Both impulse-response graphs show the same Y value in dB on the second
                        // line.
                        string data1 = ((float)markerYData[0]).ToString("F5");
                        m_AmptdVsTimeGraph.MarkerReadOut.SecondLineText.FormatedString = data1 + " dB";
                        m_PeakTableTraceGraph.MarkerReadOut.SecondLineText.FormatedString = data1 + " dB";
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Set Marker Pointer according to Marker type and Graph type
        /// </summary>
        private void SetMarkerPointer(Agilent.SA.Graph.DisplayBase graph, int markerNum,
            MarkerDepInfos.MarkerType markerType, bool polar)
        {
            // Chooses the drawing mode from the marker type and the polar flag: Normal gives
            // NormalPolar or Normal, Delta gives DeltaPolar or Delta, and any other type hides the
            // marker.
            switch (markerType)
            {
                case MarkerDepInfos.MarkerType.Normal:
                    if (polar)
                    {
                        graph.Markers[markerNum].Mode = Agilent.SA.Graph.MarkerMode.NormalPolar;
                    }
                    else
                    {
                        graph.Markers[markerNum].Mode = Agilent.SA.Graph.MarkerMode.Normal;
                    }
                    break;
                case MarkerDepInfos.MarkerType.Delta:
                    if (polar)
                    {
                        graph.Markers[markerNum].Mode = Agilent.SA.Graph.MarkerMode.DeltaPolar;
                    }
                    else
                    {
                        graph.Markers[markerNum].Mode = Agilent.SA.Graph.MarkerMode.Delta;
                    }
                    break;
                default:
                    graph.Markers[markerNum].Mode = Agilent.SA.Graph.MarkerMode.Invisible;
                    break;
            }
            // The graph's selected marker is 1-based, so markerNum 0 selects marker 1.
            graph.SelectedMarker = markerNum + 1;
        }

        /// <summary>
        /// Runs when a marker is picked on any graph. Writing the 1-based number into
        /// SelectedMarker can raise SelectedMarker_ValueChanged, and the lines after it then set
        /// the active function again, clearing it when the marker is off.
        /// </summary>
        private void SelectMarkerNumChanged(object sender, System.EventArgs e)
        {
            DisplayBase graph = (DisplayBase)sender;
            m_selectedMarker.Value = graph.SelectedMarker;     // 1 Origin

            int index = graph.SelectedMarker - 1;
            if (m_markerStateArray[index].Value)
            {
                m_viewContainer.ActiveFunction.SelectedObject = m_markerXArray[index];
            }
            else
            {
                m_viewContainer.ActiveFunction.SelectedObject = null;
            }

        }

        private void SelectMarkerXChanged(object sender, System.EventArgs e)
        {
            // The sender is cast to DisplayBase, so only graphs may raise this event.
            DisplayBase graph = (DisplayBase)sender;
            int index = graph.SelectedMarker - 1;
            IEnumParameter traceMemParameter = m_markerTraceArray[index];
            MarkerTrace markerTraceMem = (MarkerTrace)traceMemParameter.Value;

            // An OffReference marker keeps its X value when dragged.
            if ((MarkerDepInfos.MarkerType)m_markerTypeArray[index].Value != MarkerDepInfos.MarkerType.OffReference)
            {
                // Normal markers store the graph X directly; deltas store the difference from
                // their reference's absolute position, so dragging to 120 with the reference at
                // 100 stores 20.
                double pos = graph.SelectedMarkerData.X;
                if ((MarkerDepInfos.MarkerType)m_markerTypeArray[index].Value == MarkerDepInfos.MarkerType.Normal)
                {
                    m_markerXArray[index].Value = pos;
                }
                else
                {
                    // The 1-based reference number is turned into an index before its absolute
                    // position is read.
                    int refNum = m_markerDataHandler.GetMarkerReference(index) - 1;
                    m_markerXArray[index].Value = pos - m_markerDataHandler.GetMarkerAbsXPosition(refNum);
                }
            }
        }

        /// <summary>
        /// Targets the active function at the newly selected marker and names its X parameter, for
        /// example "Marker 4" or "Marker 4 Δ" for index 3; the name changes only while the marker
        /// is on.
        /// </summary>
        private void SelectedMarker_ValueChanged(object sender, System.EventArgs e)
        {
            int index = m_selectedMarker.Value - 1;
            MarkerTrace traceMem = (MarkerTrace)m_markerTraceArray[index].Value;

            m_viewContainer.ActiveFunction.SelectedObject = m_markerXArray[index];

            if (m_markerStateArray[m_selectedMarker.Value - 1].Value)
            {
                if ((MarkerDepInfos.MarkerType)m_markerTypeArray[index].Value == MarkerDepInfos.MarkerType.Normal)
                {
                    m_markerXArray[index].DisplayName = "Marker " + (index + 1).ToString();
                }
                else if ((MarkerDepInfos.MarkerType)m_markerTypeArray[index].Value == MarkerDepInfos.MarkerType.Delta)
                {
                    m_markerXArray[index].DisplayName = "Marker " + (index + 1).ToString() + " Δ";
                }
            }
        }

        // <summary>
        // Marker Trace button Click
        // </summary>
        private void MarkerTraceMemberButton_Click(object sender, System.EventArgs e)
        {
            //update the x array and graph immediately after a plot button selection
            int index = m_selectedMarker.Value - 1;
            // Runs after a trace button is chosen for the selected marker; the active function
            // targets the marker's X parameter only while the marker is on.
            IEnumParameter traceMemParameter = m_markerTraceArray[index];
            MarkerTrace markerTraceMem = (MarkerTrace)traceMemParameter.Value;

            if (m_markerStateArray[index].Value)
            {
                m_viewContainer.ActiveFunction.SelectedObject = m_markerXArray[index];
            }
            else
            {
                m_viewContainer.ActiveFunction.SelectedObject = null;
            }

            // A fresh BooleanParameter carries the flag: Normal sets it true, Delta sets it false,
            // and the value is passed to updateXArrayFromMarkerTrace together with the marker
            // index.
            IBooleanParameter isDelta = new BooleanParameter();
            if ((MarkerDepInfos.MarkerType)m_markerTypeArray[index].Value == MarkerDepInfos.MarkerType.Normal)
            {
                // The display name follows the type, as in SelectedMarker_ValueChanged.
                m_markerXArray[index].DisplayName = "Marker " + (index + 1).ToString();
                isDelta.Value = true;
            }
            else if ((MarkerDepInfos.MarkerType)m_markerTypeArray[index].Value == MarkerDepInfos.MarkerType.Delta)
            {
                m_markerXArray[index].DisplayName = "Marker " + (index + 1).ToString() + " Δ";
                isDelta.Value = false;
            }
            m_markerDataHandler.updateXArrayFromMarkerTrace(index, isDelta.Value);
        }

        /// <summary>
        /// Marker RelativeTo button Click
        /// </summary>
        private void SelectRelativeToNumButton_Click(object sender, System.EventArgs e)
        {
            // The button's data is the chosen 1-based reference number, written to the selected
            // marker's ReferenceTo.
            AppCommon.OneOfNSelectionButton button = (AppCommon.OneOfNSelectionButton)sender;
            m_relativeToArray[m_selectedMarker.Value - 1].Value = (int)button.ButtonData;

            int cruMarkerIndex = m_selectedMarker.Value - 1;
            IEnumParameter traceMemParameter = m_markerTraceArray[cruMarkerIndex];
            MarkerTrace traceMem = (MarkerTrace)traceMemParameter.Value;

            // The new reference number is copied to the marker slot on the graph or graphs of the
            // selected marker's trace; other graphs keep their earlier RefNumber.
            switch (traceMem)
            {
                case MarkerTrace.Constellation:
                    m_iqPolarGraph.Markers[cruMarkerIndex].RefNumber = m_markerDataHandler.GetMarkerReference(cruMarkerIndex);
                    break;
                case MarkerTrace.MERvsCarr:
                    m_MERVsCarrGraph.Markers[cruMarkerIndex].RefNumber = m_markerDataHandler.GetMarkerReference(cruMarkerIndex);
                    break;
                case MarkerTrace.AmpvsFreq:
                    m_AmptdVsCarrGraph.Markers[cruMarkerIndex].RefNumber = m_markerDataHandler.GetMarkerReference(cruMarkerIndex);
                    m_SpecFlatGraph.Markers[cruMarkerIndex].RefNumber = m_markerDataHandler.GetMarkerReference(cruMarkerIndex);
                    break;
                case MarkerTrace.PhasevsFreq:
                    m_phaseVsCarrGraph.Markers[cruMarkerIndex].RefNumber = m_markerDataHandler.GetMarkerReference(cruMarkerIndex);
                    break;
                case MarkerTrace.GroupDelayvsFreq:
                    m_GDVsCarrGraph.Markers[cruMarkerIndex].RefNumber = m_markerDataHandler.GetMarkerReference(cruMarkerIndex);
                    break;
                case MarkerTrace.ChannelImpulseResp:
                    m_AmptdVsTimeGraph.Markers[cruMarkerIndex].RefNumber = m_markerDataHandler.GetMarkerReference(cruMarkerIndex);
                    m_PeakTableTraceGraph.Markers[cruMarkerIndex].RefNumber = m_markerDataHandler.GetMarkerReference(cruMarkerIndex);
                    break;
                default:
                    break;
            }

            // Initialises the X value of the reference marker, found by converting its 1-based
            // number to an index, rather than of the selected marker.
            int curMarkerIndex = m_markerDataHandler.GetMarkerReference(cruMarkerIndex) - 1;
            m_markerDataHandler.initializeXArrayFromMarkerTrace(curMarkerIndex);
        }

        /// <summary>
        /// Next Peak Lower Peak Button Click
        /// </summary>
        private void NextLowerButton_Click(object sender, System.EventArgs e)
        {
            // Each peak button takes the marker number from the data handler's GetSelectedMarker
            // and passes it to the matching search.
            int selectMarkerNum = m_markerDataHandler.GetSelectedMarker();
            m_markerDataHandler.PeakSearchNext(selectMarkerNum);
        }
        /// <summary>
        /// Next Peak Left Peak Button Click
        /// </summary>
        private void NextLeftButton_Click(object sender, System.EventArgs e)
        {
            // Searches for the next peak to the left of the selected marker.
            int selectMarkerNum = m_markerDataHandler.GetSelectedMarker();
            m_markerDataHandler.PeakSearchNextLeft(selectMarkerNum);
        }
        /// <summary>
        /// Next Peak Right Peak Button Click
        /// </summary>
        private void NextRightButton_Click(object sender, System.EventArgs e)
        {
            // Searches for the next peak to the right of the selected marker.
            int selectMarkerNum = m_markerDataHandler.GetSelectedMarker();
            m_markerDataHandler.PeakSearchNextRight(selectMarkerNum);
        }
        /// <summary>
        /// Peak-Peak Search Button Click
        /// </summary>
        private void PkToPkSearchButton_Click(object sender, System.EventArgs e)
        {
            // Runs the peak-to-peak search for the selected marker.
            int selectMarkerNum = m_markerDataHandler.GetSelectedMarker();
            m_markerDataHandler.PeakSearchPkToPk(selectMarkerNum);
        }
        /// <summary>
        /// Min Search Button Click
        /// </summary>
        private void MinSearchButton_Click(object sender, System.EventArgs e)
        {
            // Runs the minimum search for the selected marker.
            int selectMarkerNum = m_markerDataHandler.GetSelectedMarker();
            m_markerDataHandler.PeakSearchMin(selectMarkerNum);
        }
        /// <summary>
        /// Marker-> to Delta Button Click
        /// </summary>
        private void MarkerDeltaButton_Click(object sender, System.EventArgs e)
        {
            // Only the marker type changes to Delta here; its X value and reference are left as
            // they are.
            m_markerTypeArray[m_selectedMarker.Value - 1].Value = MarkerDepInfos.MarkerType.Delta;
        }
    }
}
