/*
 * Keeps the markers drawn on eight measurement graphs in step with marker parameters held in a
 * shared data dictionary, and turns hard-key presses, softkey clicks and graph interactions into
 * changes to those parameters. The constructor wires the graph events, the view's trace-refresh
 * event and the parameter change events. After that, each trace refresh redraws every marker that
 * is on from values read through MarkerDataHandler, then points the active function at the
 * selected marker's X parameter. Graph drags and marker-number picks write back into the same
 * arrays, and x-scale changes re-express stored X values in the new unit, converting each
 * reference before the deltas that depend on it. Marker arrays are indexed 0-based, while the
 * selected-marker and relative-to values are 1-based marker numbers.
 */
using System;
using System.Diagnostics;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Graph;
using Agilent.SA.Measurements.ModAccuracyMeasurement;
using MarkerType = Agilent.SA.Measurements.MarkerDepInfos.MarkerType;

namespace Agilent.SA.Measurements.CMMBEvmMeasurement
{
    using MarkerMode = Agilent.SA.Graph.MarkerMode;

    /// <summary>
    /// One instance serves every marker slot and all eight graphs. It keeps no marker values of its
    /// own, only references to parameters and graphs, so each method reads the current state from
    /// the dictionary when it runs.
    /// </summary>
    public class MarkerUIHandler
    {
        #region DataObjectNames
        /// <summary>
        /// Source of every marker parameter. Some methods read keys such as "Center Frequency",
        /// "Mode", "XScaleType" and "MarkerXValue" from it again on each call instead of using the
        /// cached fields.
        /// </summary>
        private IDataDictionary m_data;
        private CMMBEvmViewContainer m_viewContainer;
        /// <summary>
        /// Supplies the computed marker values (X data, Y lists, positions, reference numbers) and
        /// runs the peak searches and X initialisation. This class only draws and routes input.
        /// </summary>
        private MarkerDataHandler m_markerDataHandler;
        // graphs
        private ConstellationGraph m_iqPolarGraph;
        /// <summary>
        /// All eight graph fields get the same marker setup in the constructor. ClearMarker and
        /// RefreshMarker touch all of them, while UpdateMarkerText touches only the graphs that
        /// belong to a marker's trace.
        /// </summary>
        private IqErrorVsSymbolGraph m_MERVsCarrGraph;
        private DigitalVideoIqErrorVsSymbolGraph m_AmptdVsCarrGraph;
        private DigitalVideoIqErrorVsSymbolGraph m_phaseVsCarrGraph;
        private DigitalVideoIqErrorVsSymbolGraph m_GDVsCarrGraph;
        private IqErrorVsSymbolGraph m_AmptdVsTimeGraph;
        private IqErrorVsSymbolGraph m_SpecFlatGraph;
        private IqErrorVsSymbolGraph m_PeakTableTraceGraph;

        // mkr arrays
        IDoubleParameterArray m_markerXArray;
        IDoubleParameterArray m_markerXIndexArray; // used for marker operations in IQPolar diagram
        IListParameterArray m_markerYArray;

        // scalers
        IIntParameter m_selectedMarker;

        // enum arrays
        IEnumParameterArray m_markerTypeArray;
        /// <summary>
        /// Per-marker trace choice. UpdateMarkerText, the two x-scale handlers and
        /// SelectRelativeToNumButton_Click switch on it to decide which graphs a marker is drawn on
        /// or converted for.
        /// </summary>
        IEnumParameterArray m_markerTraceArray;

        // int arrays
        IIntParameterArray m_relativeToArray;


        // bool arrays
        IBooleanParameterArray m_markerStateArray;

        // bool scalers
        IBooleanParameter m_markerCoupling;

        // x scale and subcarrier related scalers
        IEnumParameter m_XScaleType;
        /// <summary>
        /// X unit of the impulse-response trace. Its change handler converts markers on the CHIMP
        /// trace between seconds and metres.
        /// </summary>
        IEnumParameter m_XScaleTypeForCirView;
        /// <summary>
        /// Holds the "Mode" parameter. updateMERXRefArrayFromXcaleType reads the same key to pick
        /// its bin width.
        /// </summary>
        IEnumParameter m_FFTSize;
        /// <summary>
        /// Center frequency and mode changes both go to the same MarkerDataHandler callback.
        /// </summary>
        IFrequencyParameter m_centerFreq;
        #endregion

        /// <summary>
        /// The view container must already hold every graph control named below, because each one
        /// is dereferenced at once. Every dictionary key read here is fetched a single time and
        /// kept for the object's lifetime.
        /// </summary>
        public MarkerUIHandler(IDataDictionary data, CMMBEvmViewContainer viewContainer, MarkerDataHandler markerDataHandler)
        {
            this.m_data = data;
            this.m_viewContainer = viewContainer;
            this.m_markerDataHandler = markerDataHandler;

            //  Store graph references
            this.m_iqPolarGraph = this.m_viewContainer.IqPolarView.PolarGraphResultControl.PolarGraph;
            this.m_MERVsCarrGraph = this.m_viewContainer.IQErrorQuadView.SubcarrierMERControl.MERVsCarrierGraph;
            this.m_AmptdVsCarrGraph = this.m_viewContainer.ChannelFreqResponseView.AmpvsFreqControl.AmpVsCarrierGraph;
            this.m_phaseVsCarrGraph = this.m_viewContainer.ChannelFreqResponseView.PhasevsFreqControl.PhaseVsCarrierGraph;
            this.m_GDVsCarrGraph = this.m_viewContainer.ChannelFreqResponseView.GroupDelayvsFreqControl.GDVsCarrierGraph;
            this.m_AmptdVsTimeGraph = this.m_viewContainer.ChannelImpulseRespView.AmpvsTimeControl.AmpVsTimeGraph;
            this.m_SpecFlatGraph = this.m_viewContainer.SpecFlatView.SpecFlatControl.AmpVsCarrierGraph;
            this.m_PeakTableTraceGraph = this.m_viewContainer.PeakTableView.AmpvsTimeControl.AmpVsTimeGraph;
            //  Initialize data references
            //      Arrays and scalers
            //      Store data object references
            #region Initialize Data References

            // initialize all graphs
            for (int i = 0; i < MarkerDataHandler.MARKER_NUM; ++i)
            {
                // Before anything is drawn, each marker is bound to the first trace of a graph.
                // UpdateMarkerText binds it again for most traces whenever it draws.
                this.m_iqPolarGraph.Markers[i].TraceData = this.m_iqPolarGraph.Traces[0];
                this.m_MERVsCarrGraph.Markers[i].TraceData = this.m_MERVsCarrGraph.Traces[0];
                this.m_AmptdVsCarrGraph.Markers[i].TraceData = this.m_AmptdVsCarrGraph.Traces[0];
                this.m_phaseVsCarrGraph.Markers[i].TraceData = this.m_phaseVsCarrGraph.Traces[0];
                this.m_GDVsCarrGraph.Markers[i].TraceData = this.m_GDVsCarrGraph.Traces[0];
                this.m_AmptdVsTimeGraph.Markers[i].TraceData = this.m_AmptdVsTimeGraph.Traces[0];
                this.m_SpecFlatGraph.Markers[i].TraceData = this.m_AmptdVsCarrGraph.Traces[0];
                this.m_PeakTableTraceGraph.Markers[i].TraceData = this.m_AmptdVsTimeGraph.Traces[0];


                // Default reference numbers are 1-based and point to the next marker, wrapping at
                // the end. Index 0 (marker 1) refers to 2, index 1 refers to 3, and the last index
                // refers to 1, so with more than one marker none refers to itself.
                if (i != (MarkerDataHandler.MARKER_NUM - 1))
                {
                    this.m_iqPolarGraph.Markers[i].RefNumber = i + 2;
                    this.m_MERVsCarrGraph.Markers[i].RefNumber = i + 2;
                    this.m_AmptdVsCarrGraph.Markers[i].RefNumber = i + 2;
                    this.m_phaseVsCarrGraph.Markers[i].RefNumber = i + 2;
                    this.m_GDVsCarrGraph.Markers[i].RefNumber = i + 2;
                    this.m_AmptdVsTimeGraph.Markers[i].RefNumber = i + 2;
                    this.m_SpecFlatGraph.Markers[i].RefNumber = i + 2;
                    this.m_PeakTableTraceGraph.Markers[i].RefNumber = i + 2;
                }
                else
                {
                    this.m_iqPolarGraph.Markers[i].RefNumber = 1;
                    this.m_MERVsCarrGraph.Markers[i].RefNumber = 1;
                    this.m_AmptdVsCarrGraph.Markers[i].RefNumber = 1;
                    this.m_phaseVsCarrGraph.Markers[i].RefNumber = 1;
                    this.m_GDVsCarrGraph.Markers[i].RefNumber = 1;
                    this.m_AmptdVsTimeGraph.Markers[i].RefNumber = 1;
                    this.m_SpecFlatGraph.Markers[i].RefNumber = 1;
                    this.m_PeakTableTraceGraph.Markers[i].RefNumber = 1;
                }
            }

            // The first graph Init
            this.m_iqPolarGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            this.m_iqPolarGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
            this.m_iqPolarGraph.MarkerReadOut.ThirdLineText.UseExternalFormat = true;
            // All eight graphs share the same two handlers. These cast the sender back to
            // DisplayBase to learn which marker the user picked or moved.
            this.m_iqPolarGraph.SelectMarkerXChanged += new EventHandler(SelectMarkerXChanged);
            this.m_iqPolarGraph.SelectMarkerNumChanged += new EventHandler(SelectMarkerNumChanged);

            // The second graph Init
            this.m_MERVsCarrGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            this.m_MERVsCarrGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
            this.m_MERVsCarrGraph.SelectMarkerXChanged += new EventHandler(SelectMarkerXChanged);
            this.m_MERVsCarrGraph.SelectMarkerNumChanged += new EventHandler(SelectMarkerNumChanged);

            // The third graph Init
            this.m_AmptdVsCarrGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            this.m_AmptdVsCarrGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
            this.m_AmptdVsCarrGraph.SelectMarkerXChanged += new EventHandler(SelectMarkerXChanged);
            this.m_AmptdVsCarrGraph.SelectMarkerNumChanged += new EventHandler(SelectMarkerNumChanged);

            // The forth graph Init
            this.m_phaseVsCarrGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            this.m_phaseVsCarrGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
            this.m_phaseVsCarrGraph.SelectMarkerXChanged += new EventHandler(SelectMarkerXChanged);
            this.m_phaseVsCarrGraph.SelectMarkerNumChanged += new EventHandler(SelectMarkerNumChanged);

            // The fifth graph Init
            this.m_GDVsCarrGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            this.m_GDVsCarrGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
            this.m_GDVsCarrGraph.SelectMarkerXChanged += new EventHandler(SelectMarkerXChanged);
            this.m_GDVsCarrGraph.SelectMarkerNumChanged += new EventHandler(SelectMarkerNumChanged);

            // The sixth graph Init
            this.m_AmptdVsTimeGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            this.m_AmptdVsTimeGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
            this.m_AmptdVsTimeGraph.SelectMarkerXChanged += new EventHandler(SelectMarkerXChanged);
            this.m_AmptdVsTimeGraph.SelectMarkerNumChanged += new EventHandler(SelectMarkerNumChanged);

            // The seventh graph Init
            this.m_SpecFlatGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            this.m_SpecFlatGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
            this.m_SpecFlatGraph.SelectMarkerXChanged += new EventHandler(SelectMarkerXChanged);
            this.m_SpecFlatGraph.SelectMarkerNumChanged += new EventHandler(SelectMarkerNumChanged);

            // The eighth graph Init
            this.m_PeakTableTraceGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            this.m_PeakTableTraceGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
            this.m_PeakTableTraceGraph.SelectMarkerXChanged += new EventHandler(SelectMarkerXChanged);
            this.m_PeakTableTraceGraph.SelectMarkerNumChanged += new EventHandler(SelectMarkerNumChanged);

            //  Arrays
            this.m_markerXArray = m_data.SafeGet<IDoubleParameterArray>("MarkerXValue");
            this.m_markerXIndexArray = m_data.SafeGet<IDoubleParameterArray>("MarkerXPosition");
            this.m_markerYArray = m_data.SafeGet<IListParameterArray>("MarkerYValue");

            // Scalers
            this.m_selectedMarker = m_data.SafeGet<IIntParameter>("SelectedMarker");

            // Enum Arrays
            this.m_markerTypeArray = m_data.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
            this.m_markerTraceArray = m_data.SafeGet<IEnumParameterArray>("MarkerTraceEnum");

            // Int arrays
            this.m_relativeToArray = m_data.SafeGet<IIntParameterArray>("ReferenceTo");

            // Bool arrays
            this.m_markerStateArray = m_data.SafeGet<IBooleanParameterArray>("MarkerState");

            // Bool scalers
            this.m_markerCoupling = m_data.SafeGet<IBooleanParameter>("CoupleMarkers");
            #endregion

            //  Add event handlers to views, data objects                   
            // All: Trace refreshed events
            this.m_viewContainer.TraceRefreshed +=
                new EventHandler(this.GraphView_TraceRefreshed);

            // To mkr UI String block: all forms: selectedMarkerNum field value change
            this.m_viewContainer.EventConnectionManager.Add(this.m_selectedMarker,
                new EventHandler(this.SelectedMarker_ValueChanged)
                );

            // There are two x-scale converters. The subcarrier-trace one scales by a bin width;
            // the impulse-response one scales by LIGHT_SPEED.
            this.m_XScaleType = m_data.SafeGet<IEnumParameter>("XScaleType");
            m_XScaleType.AfterValueChanged += this.OnXScaleTypeValueChanged;
            this.m_XScaleTypeForCirView = m_data.SafeGet<IEnumParameter>("XScaleTypeForCirView");
            m_XScaleTypeForCirView.AfterValueChanged += this.OnXScaleTypeForCirView_ValueChanged;
            this.m_FFTSize = m_data.SafeGet<IEnumParameter>("Mode");
            // FFT size and center frequency feed subcarrier-related values inside
            // MarkerDataHandler, so their changes go straight to it instead of through this class.
            m_FFTSize.AfterValueChanged += this.m_markerDataHandler.SubCarrierArrayRelated_ValueChanged;
            this.m_centerFreq = m_data.SafeGet<IFrequencyParameter>("Center Frequency");
            m_centerFreq.AfterValueChanged += this.m_markerDataHandler.SubCarrierArrayRelated_ValueChanged;
        }

        /// <summary>
        /// Runs after XScaleType has changed, so the converters read the new unit. Markers that are
        /// on and on Trace1 are converted: references through MarkerDataHandler, deltas by scaling
        /// their stored offset. A delta is never converted before the marker it is relative to. The
        /// method first walks the relative-to chain to its end, converts that end, then converts
        /// the chain backwards toward the starting marker.
        /// </summary>
        private void OnXScaleTypeValueChanged(object sender, EventArgs e)
        {
            int realIdx;
            // All twelve X values are captured before anything is rewritten. Each delta is then
            // scaled from its old-unit value, even after earlier steps in this pass have written
            // new values into the array.
            double[] xValuesBackup = new double[12];
            int count = 0;
            bool needToUpdate = true;
            // Holds the indices already converted in this pass; -1 marks an unused slot and count
            // is the number of filled slots. No marker is added twice, so twelve slots suffice.
            int[] doneIdxs = new int[12];   // udpate done marker index

            // only valid for frequency marker
            for (int j = 0; j < 12; j++)
            {
                doneIdxs[j] = -1;
                xValuesBackup[j] = this.m_markerXArray[j].Value;
            }

            // update reference marker <--> frequency trace
            for (int i = 0; i < 12; i++)
            {
                realIdx = i;
                needToUpdate = true;

                // Markers converted by an earlier chain are skipped, because converting them again
                // would scale a value that is already in the new unit.
                for (int k = 0; k < count; k++)
                {
                    if (realIdx == doneIdxs[k])
                    {
                        needToUpdate = false;
                        break;
                    }
                }

                // reference marker & delta marker are both OK,
                // in case of frequency trace.
                if (needToUpdate
                    && this.m_markerStateArray[realIdx].Value
                    && this.m_markerTraceArray[realIdx].Value.Equals(MarkerTrace.Trace1) )
                {
                    // realIdx_array records the markers visited by the walk and is used to stop on
                    // a loop. index_for_backup records, at the same position, the delta that
                    // pointed to each of them. The start marker is never stored, and entries are
                    // distinct, so eleven entries are enough.
                    bool midUpdate = false;
                    int[] realIdx_array = new int[11];
                    int[] index_for_backup = new int[11];
                    int inner_count = 0;
                    for (int k = 0; k < 11; k++)
                    {
                        realIdx_array[k] = -1;
                        index_for_backup[k] = -1;
                    }

                    // Worked example: index 4 (marker 5) is a delta relative to 3, and index 2
                    // (marker 3) is a delta relative to 1, which is a reference. The walk stores
                    // visited 2 and 0, paired with the deltas 4 and 2, and ends at index 0. It
                    // converts index 0 through the data handler, then index 2, then index 4 by
                    // scaling.
                    if (this.m_markerTypeArray[realIdx].Value.Equals(MarkerType.D))
                    { 
                        // if delta marker, search reference marker to get reference marker freq value
                        int realIdxForDelta = realIdx;
                        while (this.m_markerTypeArray[realIdxForDelta].Value.Equals(MarkerType.R) == false)
                        {
                            midUpdate = true;
                            // Subtracting 1 turns the 1-based relative-to number into an array
                            // index.
                            int nextRefNum = this.m_relativeToArray[realIdxForDelta].Value - 1;
                            // If the next marker was already converted in this pass, the walk
                            // stops. The current marker becomes the end of the chain, so the
                            // finished reference is not converted a second time.
                            for (int k = 0; k < count; k++)
                            {
                                if (nextRefNum == doneIdxs[k])
                                {
                                    midUpdate = false;
                                    break;
                                }
                            }
                            if (midUpdate == false)
                            {
                                break;
                            }
                            // The walk also stops at a marker that is off or already in this
                            // chain. The delta that points to it is then converted by scaling
                            // alone, in the else branch below.
                            if (!this.m_markerStateArray[nextRefNum].Value || nextRefNum == realIdx || Array.IndexOf(realIdx_array, nextRefNum) >= 0)
                            {
                                break;
                            }
                            // The current delta is stored beside the marker it leads to, so the
                            // backward loop can convert it once that marker is done.
                            realIdx_array[inner_count] = nextRefNum;
                            index_for_backup[inner_count] = realIdxForDelta;
                            realIdxForDelta = nextRefNum;
                            inner_count++;
                        }

                        // The chain end is either a reference, which the data handler converts, or
                        // a delta where the walk stopped, which is scaled from its snapshot value.
                        if (this.m_markerTypeArray[realIdxForDelta].Value.Equals(MarkerType.R))
                        {
                            // update reference marker
                            this.m_markerDataHandler.updateMERXArrayFromXcaleType(realIdxForDelta);
                            // Each converted index is recorded at once, so later iterations of the
                            // outer loop skip it.
                            doneIdxs[count++] = realIdxForDelta;
                        }
                        else
                        {
                            // update 1st delta marker
                            updateMERXRefArrayFromXcaleType(xValuesBackup[realIdxForDelta], realIdxForDelta);
                            doneIdxs[count++] = realIdxForDelta;
                        }

                        // update delta marker
                        for (int k = (inner_count-1);k>=0; k--)
                        {
                            updateMERXRefArrayFromXcaleType(xValuesBackup[index_for_backup[k]], index_for_backup[k]);
                            doneIdxs[count++] = index_for_backup[k];
                        }
                    }
                    else
                    {
                        // update reference marker
                        this.m_markerDataHandler.updateMERXArrayFromXcaleType(realIdx);
                        doneIdxs[count++] = realIdx;
                    }       
                }
            }
        }

        /// <summary>
        /// Scales one delta offset between subcarriers and Hz by a fixed bin width chosen from
        /// "Mode". It reads the already changed XScaleType. For SUBCARR, a Hz offset is divided and
        /// rounded to a whole subcarrier; otherwise a subcarrier offset is multiplied. Example with
        /// Mode 4096: 10 subcarriers become 24421.33 Hz, and 24421.33 Hz become Math.Round(10.0) =
        /// 10.
        /// </summary>
        private void updateMERXRefArrayFromXcaleType(double deltaVal, int index)
        {
            var cf_fine_tuned_hz = this.m_data.SafeGet<IFrequencyParameter>("Center Frequency").Value;
            var mode_value = (int)this.m_data.SafeGet<IEnumParameter>("Mode").Value;
            double hzPerFFTBin;
            // Any Mode value other than 4096 uses the second bin width.
            if (mode_value == 4096)
            {
                hzPerFFTBin = 2442.1326397919374;
            }
            else
            {
                hzPerFFTBin = 2445.859872611465;
            }

            if (this.m_data.SafeGet<IEnumParameter>("XScaleType").Value.Equals(XScaleType.SUBCARR))
            {
                // Math.Round rounds halves to even by default, so an offset of exactly 2.5 bins
                // becomes 2, and 3.5 becomes 4.
                this.m_markerXArray[index].Value = (int)Math.Round(deltaVal / hzPerFFTBin);
            }
            else 
            {
                // No rounding is applied in this direction, so the Hz value keeps the fraction of
                // the bin width.
                this.m_markerXArray[index].Value = deltaVal * hzPerFFTBin;
            }
        }

        /// <summary>
        /// Uses the same chain walk, skip list and conversion order as OnXScaleTypeValueChanged,
        /// applied to markers that are on and on the CHIMP trace, and driven by
        /// XScaleTypeForCirView. References go to
        /// MarkerDataHandler.updateCirViewXArrayFromXcaleType. Deltas are scaled by
        /// updateCirViewXRefArrayFromXcaleType from the snapshot taken first.
        /// </summary>
        private void OnXScaleTypeForCirView_ValueChanged(object sender, EventArgs e)
        {
            int realIdx;
            // As in the subcarrier handler, the values are captured before any write, so each
            // delta is scaled exactly once from its old-unit value.
            double[] xValuesBackup = new double[12];
            int count = 0;
            bool needToUpdate = true;
            int[] doneIdxs = new int[12];   // udpate done marker index

            // only valid for frequency marker
            for (int j = 0; j < 12; j++)
            {
                doneIdxs[j] = -1;
                xValuesBackup[j] = this.m_markerXArray[j].Value;
            }

            // update reference marker <--> frequency trace
            for (int i = 0; i < 12; i++)
            {
                realIdx = i;
                needToUpdate = true;

                // Markers done by an earlier chain are skipped, so none is scaled twice.
                for (int k = 0; k < count; k++)
                {
                    if (realIdx == doneIdxs[k])
                    {
                        needToUpdate = false;
                        break;
                    }
                }

                // reference marker & delta marker are both OK,
                // in case of frequency trace.
                if (needToUpdate
                    && this.m_markerStateArray[realIdx].Value
                    && this.m_markerTraceArray[realIdx].Value.Equals(MarkerTrace.CHIMP))
                {
                    bool midUpdate = false;
                    int[] realIdx_array = new int[11];
                    int[] index_for_backup = new int[11];
                    int inner_count = 0;
                    for (int k = 0; k < 11; k++)
                    {
                        realIdx_array[k] = -1;
                        index_for_backup[k] = -1;
                    }

                    // A delta walks back toward its reference first. The walk stops at a
                    // reference, at a marker already converted, at a marker that is off, or at a
                    // marker already in the chain.
                    if (this.m_markerTypeArray[realIdx].Value.Equals(MarkerType.D))
                    { 
                        // if delta marker, search reference marker to get reference marker freq value
                        int realIdxForDelta = realIdx;
                        while (this.m_markerTypeArray[realIdxForDelta].Value.Equals(MarkerType.R) == false)
                        {
                            midUpdate = true;
                            // Relative-to numbers are 1-based, hence the subtraction.
                            int nextRefNum = this.m_relativeToArray[realIdxForDelta].Value - 1;
                            for (int k = 0; k < count; k++)
                            {
                                if (nextRefNum == doneIdxs[k])
                                {
                                    midUpdate = false;
                                    break;
                                }
                            }
                            if (midUpdate == false)
                            {
                                break;
                            }
                            if (!this.m_markerStateArray[nextRefNum].Value || nextRefNum == realIdx || Array.IndexOf(realIdx_array, nextRefNum) >= 0)
                            {
                                break;
                            }
                            realIdx_array[inner_count] = nextRefNum;
                            index_for_backup[inner_count] = realIdxForDelta;
                            realIdxForDelta = nextRefNum;
                            inner_count++;
                        }

                        // The chain end is converted first and then the stored deltas from nearest
                        // to farthest, so no delta is converted before the marker it depends on.
                        if (this.m_markerTypeArray[realIdxForDelta].Value.Equals(MarkerType.R))
                        {
                            // update reference marker
                            this.m_markerDataHandler.updateCirViewXArrayFromXcaleType(realIdxForDelta);
                            doneIdxs[count++] = realIdxForDelta;
                        }
                        else
                        {
                            // update 1st delta marker
                            updateCirViewXRefArrayFromXcaleType(xValuesBackup[realIdxForDelta], realIdxForDelta);
                            doneIdxs[count++] = realIdxForDelta;
                        }

                        // update delta marker
                        for (int k = (inner_count-1);k>=0; k--)
                        {
                            updateCirViewXRefArrayFromXcaleType(xValuesBackup[index_for_backup[k]], index_for_backup[k]);
                            doneIdxs[count++] = index_for_backup[k];
                        }
                    }
                    else
                    {
                        // update reference marker
                        this.m_markerDataHandler.updateCirViewXArrayFromXcaleType(realIdx);
                        doneIdxs[count++] = realIdx;
                    }       
                }
            }
        }

        /// <summary>
        /// Converts one delta offset between metres and seconds using LIGHT_SPEED, which is 3.0e8,
        /// and reads the already changed XScaleTypeForCirView. Into VAL_NSEC the metre offset is
        /// divided, so 30 m gives 1e-7 s. Otherwise the seconds offset is multiplied, so 1e-7 s
        /// gives 30 m. Neither direction rounds.
        /// </summary>
        private void updateCirViewXRefArrayFromXcaleType(double deltaVal, int index)
        {
            const double LIGHT_SPEED = 3.0*1000000000 / 10;  // about 0.3m per nS

            if (this.m_XScaleTypeForCirView.Value.Equals(XScaleTypeForCIR.VAL_NSEC))
            {
                this.m_markerXArray[index].Value = deltaVal / LIGHT_SPEED;
            }
            else
            {
                this.m_markerXArray[index].Value = deltaVal * LIGHT_SPEED;
            }
        }

        /// <summary>
        /// Opens the marker soft panel and, when no marker is on yet, turns on the selected marker
        /// on the trace that fits the current view. The panel receives
        /// SelectRelativeToNumButton_Click and MarkerTraceMemberButton_Click as its handlers.
        /// Finally the selected marker's X becomes the active function's object whether or not a
        /// marker was turned on.
        /// </summary>
        public void MarkerHKeyPressed()
        {
            IDataDictionary data = this.m_data;
            CMMBEvmViewContainer viewContainer = this.m_viewContainer;

            //  Set the SpecificPanelInfo for the MarkerGroup soft panel
            viewContainer.PanelBase.SetContext(
                new SoftPanelActivationInfo(typeof(VideoMarkerPanelInfo),
                    new object[] {
                        new int[]{40232,
                            40135,
                            40135,
                            40135,
                            40140,
                            40141 },
                        new int[] { 40136 },
                        new int[]{ 40134,
                            40134,
                            40134,
                            40134,
                            40134,
                            40134,
                            40134,
                            40134,
                            40134,
                            40134,
                            40134,
                            40134,
                            40134
                        },
                        new int[]{ 40138,
                            40138,
                            40138,
                            40138,
                            40138,
                            40138,
                            40138,
                            40138,
                            40138,
                            40138,
                            40138,
                            40138,
                            40138
                        },
                        typeof(MarkerTracePanelInfo),
                        true,
                        40139,
                        new EventHandler(this.SelectRelativeToNumButton_Click),
                        new EventHandler(this.MarkerTraceMemberButton_Click)
                    }
                )
            );
            //initialize marker state if need be
            int markerIndex = this.m_selectedMarker.Value - 1;
            // With no marker on, the selected marker's trace comes from the displayed view, and
            // for the frequency-response view from the focused window. A view or window not listed
            // leaves the trace as it was.
            if (this.m_markerDataHandler.IsAnyMarkerOn == false)
            {
                ViewType viewType = (ViewType)data.SafeGet<IEnumParameter>("DispViewType").Value;
                switch (viewType)
                {
                    case ViewType.kViewTypeIQErrorQuad:
                        this.m_markerTraceArray[markerIndex].Value = MarkerTrace.Trace0;
                        break;
                    case ViewType.kViewTypeIQErrorSubcarrier:
                        this.m_markerTraceArray[markerIndex].Value = MarkerTrace.Trace1;
                        break;
                    case ViewType.kViewTypeChannelFrequencyResponse:
                        ChannelFreqResponseWindowTypeEnum windowChannelFrequencyResponseState = this.m_viewContainer.ChannelFreqResponseView.WindowFocus;
                        switch (windowChannelFrequencyResponseState)
                        {
                            case ChannelFreqResponseWindowTypeEnum.LeftAmplitude:
                                this.m_markerTraceArray[markerIndex].Value = MarkerTrace.Trace2;
                                break;
                            case ChannelFreqResponseWindowTypeEnum.RightPhase:
                                this.m_markerTraceArray[markerIndex].Value = MarkerTrace.Trace3;
                                break;
                            case ChannelFreqResponseWindowTypeEnum.LeftDelay:
                                this.m_markerTraceArray[markerIndex].Value = MarkerTrace.Trace4;
                                break;
                        }
                        break;
                    case ViewType.kViewTypeChannelImpulseResponse:
                        this.m_markerTraceArray[markerIndex].Value = MarkerTrace.CHIMP;
                        break;
                    case ViewType.kViewTypeIQPolar:
                        this.m_markerTraceArray[markerIndex].Value = MarkerTrace.Trace0;
                        break;
                    default:
                        break;
                }
            }

            int index = this.m_selectedMarker.Value - 1;
            IEnumParameter typeNum = this.m_markerTraceArray[index];
            MarkerTrace markerType = (MarkerTrace)typeNum.Value;
            // The marker is turned on only after its trace is set, so
            // initializeXArrayFromMarkerTrace starts the X value from the trace just chosen.
            if (this.m_markerDataHandler.IsAnyMarkerOn == false)
            {
                this.m_markerStateArray[this.m_selectedMarker.Value - 1].Value = true;
                this.m_markerDataHandler.initializeXArrayFromMarkerTrace(index);

            }
            // set softkey marker value

            this.m_viewContainer.ActiveFunction.SelectedObject = (IParameter)this.m_markerXArray[index];
        }


        /// <summary>
        /// Opens the peak search soft panel, wiring its buttons to the search handlers below, then
        /// moves the selected marker to the maximum of its trace. With no marker on, the trace is
        /// first chosen from the view much as in MarkerHKeyPressed, with two differences. The IQ
        /// error subcarrier view looks at the IQ error quad view's window focus, and the IQ polar
        /// view picks Trace2. This method does not itself turn a marker on.
        /// </summary>
        public void PeakSearchHKeyPressed()
        {
            IDataDictionary data = this.m_data;
            CMMBEvmViewContainer viewContainer = this.m_viewContainer;

            // These numbers go to the panel unchanged. The label and shadow slots share one value,
            // and the coupling slot gets 0 with a null handler in the list below.
            int panelTitleIndex = 40166;
            int nextLowerIndex = 40167;
            int nextRightIndex = 40168;
            int nextLeftIndex = 40169;
            int markerDeltaIndex = 40170;
            int markerCouplingFormIndex = 0;
            int markerMaxIndex = 40171;
            int markerMinIndex = 40172;
            int softkeyShadowIndex = 40222;
            int softkeyLabelIndex = 40222;
            // The argument list is positional, so handlers and numbers must stay in this order.
            viewContainer.PanelBase.SetContext(
                new SoftPanelActivationInfo(typeof(DVBPeakSearchPanelInfo),
                    new object[] {
                        panelTitleIndex,
                        nextLowerIndex,
                        nextRightIndex,
                        nextLeftIndex,
                        markerDeltaIndex,
                        markerCouplingFormIndex,
                        markerMaxIndex,
                        markerMinIndex,
                        new EventHandler(this.NextLowerButton_Click),
                        new EventHandler(this.NextRightButton_Click),
                        new EventHandler(this.NextLeftButton_Click),
                        new EventHandler(this.MarkerDeltaButton_Click),
                        null,
                        new EventHandler(this.PkToPkSearchButton_Click),
                        new EventHandler(this.MinSearchButton_Click),
                        true,
                        softkeyLabelIndex,
                        softkeyShadowIndex,
                        this.m_viewContainer
                    }
                )
            );
            //initialize marker state if need be
            int selectedMarkerIndex = this.m_selectedMarker.Value - 1;
            if (this.m_markerDataHandler.IsAnyMarkerOn == false)
            {
                ViewType viewType = (ViewType)data.SafeGet<IEnumParameter>("DispViewType").Value;
                switch (viewType)
                {
                    case ViewType.kViewTypeIQErrorQuad:
                        this.m_markerTraceArray[selectedMarkerIndex].Value = MarkerTrace.Trace0;
                        break;
                    case ViewType.kViewTypeIQErrorSubcarrier:
                        // An unlisted window focus falls back to Trace1 here, unlike the
                        // frequency-response switch below, which leaves the trace unchanged.
                        QuadWindowTypeEnum windowQuadState = this.m_viewContainer.IQErrorQuadView.WindowFocus;
                        switch (windowQuadState)
                        {
                            case QuadWindowTypeEnum.EVM:
                                this.m_markerTraceArray[selectedMarkerIndex].Value = MarkerTrace.Trace1;
                                break;
                            case QuadWindowTypeEnum.PhaseTracking:
                                this.m_markerTraceArray[selectedMarkerIndex].Value = MarkerTrace.Trace0;
                                break;
                            default:
                                this.m_markerTraceArray[selectedMarkerIndex].Value = MarkerTrace.Trace1;
                                break;
                        }
                        break;
                    case ViewType.kViewTypeChannelFrequencyResponse:
                        ChannelFreqResponseWindowTypeEnum windowChannelFrequencyResponseState = this.m_viewContainer.ChannelFreqResponseView.WindowFocus;
                        switch (windowChannelFrequencyResponseState)
                        {
                            case ChannelFreqResponseWindowTypeEnum.LeftAmplitude:
                                this.m_markerTraceArray[selectedMarkerIndex].Value = MarkerTrace.Trace2;
                                break;
                            case ChannelFreqResponseWindowTypeEnum.RightPhase:
                                this.m_markerTraceArray[selectedMarkerIndex].Value = MarkerTrace.Trace3;
                                break;
                            case ChannelFreqResponseWindowTypeEnum.LeftDelay:
                                this.m_markerTraceArray[selectedMarkerIndex].Value = MarkerTrace.Trace4;
                                break;
                        }
                        break;
                    case ViewType.kViewTypeChannelImpulseResponse:
                        this.m_markerTraceArray[selectedMarkerIndex].Value = MarkerTrace.CHIMP;
                        break;
                    case ViewType.kViewTypeIQPolar:
                        this.m_markerTraceArray[selectedMarkerIndex].Value = MarkerTrace.Trace2;
                        break;
                    default:
                        break;
                }
            }

            // PeakSearchMax receives the 1-based marker number, not the array index.
            int selectedMarker = this.m_selectedMarker.Value;
            this.m_markerDataHandler.PeakSearchMax(selectedMarker);
        }

        /*****************************************************************************************/

        private void GraphView_TraceRefreshed(object sender, EventArgs e)
        {
            // With any marker on, all markers are redrawn. With none on, every marker is switched
            // off on all graphs, so no marker stays drawn from before.
            if (this.m_markerDataHandler.IsAnyMarkerOn)
            {
                this.UpdateMarker();
            }
            else
            {
                for (int i = 0; i < MarkerDataHandler.MARKER_NUM; i++)
                {
                    this.ClearMarker(i);
                }
            }

            // The overlay refresh runs on all eight graphs after the marker modes, positions and
            // readouts above have been set.
            DrawEngine.RefreshType refreshType = DrawEngine.RefreshType.Overlay;
            this.RefreshMarker(refreshType);
            // Finally the active function is moved to the selected marker, but only if it was
            // already editing some marker's X.
            this.SyncPanelsToDataObjects();
        }

        /*****************************************************************************************/

        public void UpdateMarker()
        {
            // Holds DataObject.SyncRoot while reading and drawing every marker. This serializes
            // the redraw with SyncPanelsToDataObjects and any other code taking the same lock.
            lock (DataObject.SyncRoot)
            {
                int activeNum = this.m_selectedMarker.Value - 1;

                // update All marker per Active Channel trace
                for (int i = 0; i < MarkerDataHandler.MARKER_NUM; ++i)
                {
                    // Markers that are off are cleared on all graphs. Markers that are on, other
                    // than the active one, are drawn in this loop.
                    if (this.m_markerStateArray[i].Value)
                    {
                        // Just for marker significancy is high.
                        if (i != activeNum)
                        {
                            UpdateMarkerText(i);
                        }
                    }
                    else
                    {
                        ClearMarker(i);
                    }
                }

                // draw active marker directly. 
                if (this.m_markerStateArray[activeNum].Value)
                {
                    ClearMarker(activeNum);
                    UpdateMarkerText(activeNum);
                }

                // The active-function input is ended only when no entry is in progress, so a value
                // being typed is left alone.
                if (this.m_viewContainer.ActiveFunction.InputInProgress() == false)
                {
                    this.m_viewContainer.ActiveFunction.EndInput();
                }
            }
        }

        /*****************************************************************************************/

        private void ClearMarker(int index)
        {
            // The marker is switched off on every graph, not only on its trace's graphs, so a
            // marker whose trace changed does not stay visible on the old graph.
            this.m_iqPolarGraph.Markers[index].Mode = MarkerMode.Off;
            this.m_MERVsCarrGraph.Markers[index].Mode = MarkerMode.Off;
            this.m_AmptdVsCarrGraph.Markers[index].Mode = MarkerMode.Off;
            this.m_phaseVsCarrGraph.Markers[index].Mode = MarkerMode.Off;
            this.m_GDVsCarrGraph.Markers[index].Mode = MarkerMode.Off;
            this.m_AmptdVsTimeGraph.Markers[index].Mode = MarkerMode.Off;
            this.m_SpecFlatGraph.Markers[index].Mode = MarkerMode.Off;
            this.m_PeakTableTraceGraph.Markers[index].Mode = MarkerMode.Off;
        }

        /// <summary>
        /// Redraws all eight graphs with the given refresh type; GraphView_TraceRefreshed passes
        /// Overlay.
        /// </summary>
        private void RefreshMarker(DrawEngine.RefreshType refreshType)
        {
            this.m_iqPolarGraph.Refresh(refreshType);
            this.m_MERVsCarrGraph.Refresh(refreshType);
            this.m_AmptdVsCarrGraph.Refresh(refreshType);
            this.m_phaseVsCarrGraph.Refresh(refreshType);
            this.m_GDVsCarrGraph.Refresh(refreshType);
            this.m_AmptdVsTimeGraph.Refresh(refreshType);
            this.m_SpecFlatGraph.Refresh(refreshType);
            this.m_PeakTableTraceGraph.Refresh(refreshType);
        }

        /*****************************************************************************************/

        private void UpdateMarkerText(int markerNum)
        {
            // Type and trace come from the data handler, which also supplies the X data, Y lists
            // and positions used below.
            MarkerType activeMarkerType = this.m_markerDataHandler.GetMarkerType(markerNum);
            MarkerTrace activeMarkerTrace = (MarkerTrace)this.m_markerDataHandler.GetMarkerTrace(markerNum);

            int intXPoint = 0;
            int intXValue = 0;

            // Update Graphs
            // Mkr: reference marker, Dmk: difference marker
            int markNum = markerNum + 1;
            // Only a reference gets the plain prefix; any other type gets the Δ form. Example:
            // markerNum 2 of type D gives "ΔMkr3 ".
            String deltaStr = (activeMarkerType == MarkerType.R) ? 
                "Mkr" + markNum.ToString() + " " : "ΔMkr" + markNum.ToString() + " " ;

            // The suffix of all twelve X parameters is reset to subcarr on every call, and the
            // Trace1 Hz case and the CHIMP case overwrite it. Because UpdateMarker draws the
            // active marker last, its trace decides the suffix that remains.
            IDoubleParameterArray markerXValue = m_data.SafeGet<IDoubleParameterArray>("MarkerXValue");
            // MarkerXValue NumericSuffix
            for (int i = 0; i < 12; i++)
                ((INumericParameter)(markerXValue[i])).FormattedValueSuffix = "subcarr";

            switch (activeMarkerTrace)
            {
                // IQ Polar
                case MarkerTrace.Trace0:
                    #region Trace0
                    {
                        ListValue markerYVal = this.m_markerDataHandler.GetMarkerYList(markerNum);
                        ListValue markerAbsYPosition = this.m_markerDataHandler.GetMarkerAbsYPosList(markerNum);
                        // polar is true for every trace except CHIMP, so these markers get the
                        // polar reference and delta modes.
                        this.SetMarkerPointer(this.m_iqPolarGraph, markerNum, activeMarkerType, true);

                        // The IQ polar marker is placed at a 2D point: position list element 0 is
                        // X and element 1 is Y, each cast to Single and then widened.
                        this.m_iqPolarGraph.Markers[markerNum].X = (double)(Single)markerAbsYPosition[0];
                        this.m_iqPolarGraph.Markers[markerNum].Y = (double)(Single)markerAbsYPosition[1];

                        string str = this.m_markerDataHandler.GetMarkerXData(markerNum).ToString("F5");
                        this.m_iqPolarGraph.MarkerReadOut.FirstLineText.FormatedString = deltaStr + str + " subcarr";

                        string mkrYValStr = ((Single)markerYVal[0]).ToString("F5");
                        string mkrYPositionStr = ((Single)markerYVal[1]).ToString("F5");

                        this.m_iqPolarGraph.MarkerReadOut.SecondLineText.FormatedString = "I: " + mkrYValStr;
                        this.m_iqPolarGraph.MarkerReadOut.ThirdLineText.FormatedString = "Q: " + mkrYPositionStr;
                    }
                    #endregion
                    break;
                // MER vs Carrier
                case MarkerTrace.Trace1:
                    #region Trace1
                    {
                        ListValue markerYVal = this.m_markerDataHandler.GetMarkerYList(markerNum);
                        ListValue markerAbsYPosition = this.m_markerDataHandler.GetMarkerAbsYPosList(markerNum);
                        this.m_MERVsCarrGraph.Markers[markerNum].TraceData = this.m_MERVsCarrGraph.Traces[0];
                        this.SetMarkerPointer(this.m_MERVsCarrGraph, markerNum, activeMarkerType, true);

                        // The int casts truncate toward zero, so an X data of 12.7 shows as 12 and
                        // -3.9 shows as -3. The graph position is truncated the same way.
                        intXPoint = (int)this.m_markerDataHandler.GetMarkerAbsXPosition(markerNum);
                        intXValue = (int)this.m_markerDataHandler.GetMarkerXData(markerNum);
                        this.m_MERVsCarrGraph.Markers[markerNum].X = (double)intXPoint;
                        this.m_MERVsCarrGraph.Markers[markerNum].Y = (double)(Single)markerAbsYPosition[0];

                        string str = deltaStr + intXValue.ToString();
                        string mkrYValStr = ((Single)markerYVal[0]).ToString("F5");


                        // In the Hz scale the readout still uses the truncated integer, so
                        // fractional Hz are dropped. The suffix of all twelve X parameters
                        // switches to Hz as well.
                        if (this.m_XScaleType.Value.Equals(XScaleType.SUBCARR))
                        {
                            this.m_MERVsCarrGraph.MarkerReadOut.FirstLineText.FormatedString = str + " subcarr";
                        }
                        else
                        {
                            for (int i = 0; i < 12; i++)
                                ((INumericParameter)(markerXValue[i])).FormattedValueSuffix = "Hz";
                            this.m_MERVsCarrGraph.MarkerReadOut.FirstLineText.FormatedString = str + " Hz";
                        }                        

                        // A DECIBEL YScaleType shows dB; any other scale shows percent.
                        if (this.m_data.SafeGet<IEnumParameter>("YScaleType").Value.Equals(ScaleType.DECIBEL))
                        {
                            this.m_MERVsCarrGraph.MarkerReadOut.SecondLineText.FormatedString = mkrYValStr + " dB";
                        }
                        else
                        {
                            this.m_MERVsCarrGraph.MarkerReadOut.SecondLineText.FormatedString = mkrYValStr + " %";
                        }
                    }
                    #endregion
                    break;
                // Amplitude vs Carrier
                case MarkerTrace.Trace2:
                    #region Trace2
                    {
                        ListValue markerYVal = this.m_markerDataHandler.GetMarkerYList(markerNum);
                        ListValue markerAbsYPosition = this.m_markerDataHandler.GetMarkerAbsYPosList(markerNum);
                        // Trace2 is drawn on the amplitude graph and on the spectral flatness
                        // graph at the same position with the same readout.
                        this.m_AmptdVsCarrGraph.Markers[markerNum].TraceData = this.m_AmptdVsCarrGraph.Traces[0];
                        this.SetMarkerPointer(this.m_AmptdVsCarrGraph, markerNum, activeMarkerType, true);
                        this.m_SpecFlatGraph.Markers[markerNum].TraceData = this.m_SpecFlatGraph.Traces[0];
						this.SetMarkerPointer(this.m_SpecFlatGraph, markerNum, activeMarkerType, true);

                        intXPoint = (int)this.m_markerDataHandler.GetMarkerAbsXPosition(markerNum);
                        intXValue = (int)this.m_markerDataHandler.GetMarkerXData(markerNum);
                        this.m_AmptdVsCarrGraph.Markers[markerNum].X = (double)intXPoint;
                        this.m_AmptdVsCarrGraph.Markers[markerNum].Y = (double)(Single)markerAbsYPosition[0];
                        this.m_SpecFlatGraph.Markers[markerNum].X = (double)intXPoint;
                        this.m_SpecFlatGraph.Markers[markerNum].Y = (double)(Single)markerAbsYPosition[0];

                        string str = deltaStr + intXValue.ToString();
                        string mkrYValStr = ((Single)markerYVal[0]).ToString("F5");
                        this.m_AmptdVsCarrGraph.MarkerReadOut.FirstLineText.FormatedString = str + " subcarr";
                        this.m_AmptdVsCarrGraph.MarkerReadOut.SecondLineText.FormatedString = mkrYValStr + " dB";
                        this.m_SpecFlatGraph.MarkerReadOut.FirstLineText.FormatedString = str + " subcarr";
                        this.m_SpecFlatGraph.MarkerReadOut.SecondLineText.FormatedString = mkrYValStr + " dB";
                    }
                    #endregion
                    break;
                // Phase vs Carrier
                case MarkerTrace.Trace3:
                    #region Trace3
                    {
                        // Same pattern as Trace2 on the phase graph alone, with degrees as the Y
                        // unit.
                        ListValue markerYVal = this.m_markerDataHandler.GetMarkerYList(markerNum);
                        ListValue markerAbsYPosition = this.m_markerDataHandler.GetMarkerAbsYPosList(markerNum);
                        this.m_phaseVsCarrGraph.Markers[markerNum].TraceData = this.m_phaseVsCarrGraph.Traces[0];
                        this.SetMarkerPointer(this.m_phaseVsCarrGraph, markerNum, activeMarkerType, true);

                        intXPoint = (int)this.m_markerDataHandler.GetMarkerAbsXPosition(markerNum);
                        intXValue = (int)this.m_markerDataHandler.GetMarkerXData(markerNum);
                        this.m_phaseVsCarrGraph.Markers[markerNum].X = (double)intXPoint;
                        this.m_phaseVsCarrGraph.Markers[markerNum].Y = (double)(Single)markerAbsYPosition[0];

                        string str = deltaStr + intXValue.ToString();
                        string mkrYValStr = ((Single)markerYVal[0]).ToString("F5");
                        this.m_phaseVsCarrGraph.MarkerReadOut.FirstLineText.FormatedString = str + " subcarr";
                        this.m_phaseVsCarrGraph.MarkerReadOut.SecondLineText.FormatedString = mkrYValStr + " deg";
                    }
                    #endregion
                    break;
                // Group delay vs Carrier
                case MarkerTrace.Trace4:
                    #region Trace4
                    {
                        // Same pattern on the group delay graph, with the Y value in ns.
                        ListValue markerYVal = this.m_markerDataHandler.GetMarkerYList(markerNum);
                        ListValue markerAbsYPosition = this.m_markerDataHandler.GetMarkerAbsYPosList(markerNum);
                        this.m_GDVsCarrGraph.Markers[markerNum].TraceData = this.m_GDVsCarrGraph.Traces[0];
                        this.SetMarkerPointer(this.m_GDVsCarrGraph, markerNum, activeMarkerType, true);

                        intXPoint = (int)this.m_markerDataHandler.GetMarkerAbsXPosition(markerNum);
                        intXValue = (int)this.m_markerDataHandler.GetMarkerXData(markerNum);
                        this.m_GDVsCarrGraph.Markers[markerNum].X = (double)intXPoint;
                        this.m_GDVsCarrGraph.Markers[markerNum].Y = (double)(Single)markerAbsYPosition[0];

                        string str = deltaStr + intXValue.ToString();
                        string mkrYValStr = ((Single)markerYVal[0]).ToString("F5");
                        this.m_GDVsCarrGraph.MarkerReadOut.FirstLineText.FormatedString = str + " subcarr";
                        this.m_GDVsCarrGraph.MarkerReadOut.SecondLineText.FormatedString = mkrYValStr + " ns";
                    }
                    #endregion
                    break;
                // Channel Impulse Response
                case MarkerTrace.CHIMP:
                    #region CHIMP
                    {
                        // The impulse-response trace is drawn on the amplitude-vs-time graph and
                        // the peak table graph, using ordinary (non-polar) marker modes.
                        ListValue markerYVal = this.m_markerDataHandler.GetMarkerYList(markerNum);
                        ListValue markerAbsYPosition = this.m_markerDataHandler.GetMarkerAbsYPosList(markerNum);
                        this.m_AmptdVsTimeGraph.Markers[markerNum].TraceData = this.m_AmptdVsTimeGraph.Traces[0];
                        this.SetMarkerPointer(this.m_AmptdVsTimeGraph, markerNum, activeMarkerType, false);
                        this.m_PeakTableTraceGraph.Markers[markerNum].TraceData = this.m_PeakTableTraceGraph.Traces[0];
                        this.SetMarkerPointer(this.m_PeakTableTraceGraph, markerNum, activeMarkerType, false);

                        double intXPointReal = this.m_markerDataHandler.GetMarkerAbsXPosition(markerNum);    // X position on the display, [nSec] unit
                        double markerXData = this.m_markerDataHandler.GetMarkerXData(markerNum);  // Get Markerdata

                        // 3.0e8, the same constant as in updateCirViewXRefArrayFromXcaleType.
                        // Outside VAL_NSEC the position is divided by it before placement, so 30
                        // becomes 1e-7.
                        const double LIGHT_SPEED = 3.0 * 1000000000 / 10;
                        // set x marker position
                        if (this.m_XScaleTypeForCirView.Value.Equals(XScaleTypeForCIR.VAL_NSEC))
                        {
                            this.m_AmptdVsTimeGraph.Markers[markerNum].X = intXPointReal;
                            this.m_PeakTableTraceGraph.Markers[markerNum].X = intXPointReal;
                        }
                        else
                        {
                            this.m_AmptdVsTimeGraph.Markers[markerNum].X = intXPointReal / LIGHT_SPEED;
                            this.m_PeakTableTraceGraph.Markers[markerNum].X = intXPointReal / LIGHT_SPEED;
                        }
                        this.m_AmptdVsTimeGraph.Markers[markerNum].Y = (double)(Single)markerAbsYPosition[0];
                        this.m_PeakTableTraceGraph.Markers[markerNum].Y = (double)(Single)markerAbsYPosition[0];

                        // need to be cautious to 'XScaleTypeForCirView'
                        if (this.m_XScaleTypeForCirView.Value.Equals(XScaleTypeForCIR.VAL_NSEC))
                        {
                            // Seconds are shown with seven decimals, for example 2.5e-6 as
                            // 0.0000025 s; metres below use three decimals.
                            string str = deltaStr +  markerXData.ToString("F7");
                            string mkrYValStr = ((Single)markerYVal[0]).ToString("F5");
                            for (int i=0;i<12;i++)
                               ((INumericParameter)(markerXValue[i])).FormattedValueSuffix = "s";
                            this.m_AmptdVsTimeGraph.MarkerReadOut.FirstLineText.FormatedString = str + " s";
                            this.m_PeakTableTraceGraph.MarkerReadOut.FirstLineText.FormatedString = str + " s";
                        }
                        else
                        {
                            string str = deltaStr + markerXData.ToString("F3");
                            string mkrYValStr = ((Single)markerYVal[0]).ToString("F5");
                            for (int i = 0; i < 12; i++)
                                ((INumericParameter)(markerXValue[i])).FormattedValueSuffix = "m";
                            
                            this.m_AmptdVsTimeGraph.MarkerReadOut.FirstLineText.FormatedString = str + " m";
                            this.m_PeakTableTraceGraph.MarkerReadOut.FirstLineText.FormatedString = str + " m";
                        }
                        // The Y readout is the same in both scales: element 0 in dB with five
                        // decimals.
                        string mkrYValStr1 = ((Single)markerYVal[0]).ToString("F5");
                        this.m_AmptdVsTimeGraph.MarkerReadOut.SecondLineText.FormatedString = mkrYValStr1 + " dB";
                        this.m_PeakTableTraceGraph.MarkerReadOut.SecondLineText.FormatedString = mkrYValStr1 + " dB";
                    }
                    #endregion
                    break;
            }
        }

        /// <summary>
        /// Maps the marker type and the polar flag to a graph marker mode. R and D choose reference
        /// or delta, polar chooses the polar or ordinary variant, and any other type, such as O,
        /// turns the marker off. It then makes markerNum + 1 the graph's selected marker, which is
        /// why UpdateMarker draws the active marker last.
        /// </summary>
        private void SetMarkerPointer(DisplayBase graph, int markerNum, MarkerType markerType, bool polar)
        {
            switch (markerType)
            {
                case MarkerType.R:
                    if (polar)
                    {
                        graph.Markers[markerNum].Mode = MarkerMode.PolarReference;
                    }
                    else
                    {
                        graph.Markers[markerNum].Mode = MarkerMode.OrdinaryReference;
                    }
                    break;
                case MarkerType.D:
                    if (polar)
                    {
                        graph.Markers[markerNum].Mode = MarkerMode.PolarDelta;
                    }
                    else
                    {
                        graph.Markers[markerNum].Mode = MarkerMode.OrdinaryDelta;
                    }
                    break;
                default:
                    graph.Markers[markerNum].Mode = MarkerMode.Off;
                    break;
            }
            graph.SelectedMarker = markerNum + 1;
        }

        /*****************************************************************************************/

        private void SyncPanelsToDataObjects()
        {
            // Takes the same lock as UpdateMarker.
            lock (DataObject.SyncRoot)
            {
                AppCommon.ActiveFunctionControl funcControl = this.m_viewContainer.ActiveFunction;
                if (funcControl != null)
                {
                    // The active function is switched to the selected marker's X only when it
                    // currently edits one of the marker X parameters. If it edits something else,
                    // or nothing, it is left as is, and the loop returns at the first match.
                    foreach (IParameter m in this.m_markerXArray)
                    {
                        if ((funcControl.SelectedObject != null) && (funcControl.SelectedObject).Equals(m))
                        {
                            funcControl.SelectedObject = (IParameter)this.m_markerXArray[this.m_selectedMarker.Value - 1];
                            return;
                        }
                    }
                }
            }
        }

        /*****************************************************************************************/

        private void SelectMarkerNumChanged(object sender, EventArgs e)
        {
            // The graph's selection is already 1-based, so it is copied into SelectedMarker as is.
            // The active function then follows that marker if it is on, or is cleared if it is
            // off.
            DisplayBase obj = (DisplayBase)sender;
            m_selectedMarker.Value = obj.SelectedMarker;
            int activeNum = obj.SelectedMarker - 1;

            if (this.m_markerStateArray[activeNum].Value)
            {
                this.m_viewContainer.ActiveFunction.SelectedObject = (IParameter)this.m_markerXArray[activeNum];
            }
            else
            {
                this.m_viewContainer.ActiveFunction.SelectedObject = null;
            }
        }

        private void SelectMarkerXChanged(object sender, EventArgs e)
        {
            // Called when a marker is moved on a graph. A reference stores the graph X as is. A
            // delta stores its distance from its reference's stored X, so a graph X of 150 with
            // the reference at 100 stores 50. A marker of type O is left unchanged.
            DisplayBase obj = (DisplayBase)sender;
            int activeNum = obj.SelectedMarker - 1;

            IEnumParameter typeNum = this.m_markerTraceArray[activeNum];
            MarkerTrace markerType = (MarkerTrace)typeNum.Value;

                if ((MarkerType)this.m_markerTypeArray[activeNum].Value != MarkerType.O)
                {
                    Double graphMarkerData = obj.SelectedMarkerData.X;

                    if ((MarkerType)this.m_markerTypeArray[activeNum].Value == MarkerType.R)
                    {
                        this.m_markerXArray[activeNum].Value = graphMarkerData;
                    }
                    else
                    {
                        // GetMarkerReference returns a 1-based number, hence the subtraction.
                        int referenceMarker = this.m_markerDataHandler.GetMarkerReference(activeNum) - 1;
                        this.m_markerXArray[activeNum].Value = graphMarkerData - this.m_markerXArray[referenceMarker].Value;
                    }
                }
            }

        private void SelectedMarker_ValueChanged(object sender, EventArgs e)
        {
            // Unlike SelectMarkerNumChanged, the active function gets the X parameter even when
            // the marker is off. The display name is refreshed only for a marker that is on, with
            // a Δ suffix for a delta.
            int activeNum = this.m_selectedMarker.Value - 1;
            MarkerTrace markerTrace = (MarkerTrace)this.m_markerTraceArray[activeNum].Value;
            this.m_viewContainer.ActiveFunction.SelectedObject = (IParameter)this.m_markerXArray[activeNum];

            if (this.m_markerStateArray[this.m_selectedMarker.Value - 1].Value == true)
            {
                if ((MarkerType)this.m_markerTypeArray[activeNum].Value == MarkerType.R)
                {
                    this.m_markerXArray[activeNum].DisplayName = "Marker " + (activeNum + 1).ToString();
                }
                else if ((MarkerType)this.m_markerTypeArray[activeNum].Value == MarkerType.D)
                {
                    this.m_markerXArray[activeNum].DisplayName = "Marker " + (activeNum + 1).ToString() + " Δ";
                }
            }
        }

        // marker button handling
        private void MarkerTypeButton_Click(object sender, EventArgs e)
        {
            // ButtonData selects the new type of the selected marker: 1 reference, 2 delta, 4 off;
            // any other value throws. With no marker on, the trace is first chosen from the view
            // as in MarkerHKeyPressed; emptyNum and activeNum are the same index.
            AppCommon.OneOfNSelectionButton btn = (AppCommon.OneOfNSelectionButton)sender;

            int activeNum = this.m_selectedMarker.Value - 1;

            int emptyNum = this.m_selectedMarker.Value - 1;
            if (this.m_markerDataHandler.IsAnyMarkerOn == false)
            {
                ViewType viewType = (ViewType)m_data.SafeGet<IEnumParameter>("DispViewType").Value;
                switch (viewType)
                {
                    case ViewType.kViewTypeIQErrorQuad:
                        this.m_markerTraceArray[emptyNum].Value = MarkerTrace.Trace0;
                        break;
                    case ViewType.kViewTypeIQErrorSubcarrier:
                        this.m_markerTraceArray[emptyNum].Value = MarkerTrace.Trace1;
                        break;
                    case ViewType.kViewTypeChannelFrequencyResponse:
                        ChannelFreqResponseWindowTypeEnum windowChannelFrequencyResponseState = this.m_viewContainer.ChannelFreqResponseView.WindowFocus;
                        switch (windowChannelFrequencyResponseState)
                        {
                            case ChannelFreqResponseWindowTypeEnum.LeftAmplitude:
                                this.m_markerTraceArray[emptyNum].Value = MarkerTrace.Trace2;
                                break;
                            case ChannelFreqResponseWindowTypeEnum.RightPhase:
                                this.m_markerTraceArray[emptyNum].Value = MarkerTrace.Trace3;
                                break;
                            case ChannelFreqResponseWindowTypeEnum.LeftDelay:
                                this.m_markerTraceArray[emptyNum].Value = MarkerTrace.Trace4;
                                break;
                        }
                        break;
                    case ViewType.kViewTypeChannelImpulseResponse:
                        this.m_markerTraceArray[emptyNum].Value = MarkerTrace.CHIMP;
                        break;
                    case ViewType.kViewTypeIQPolar:
                        this.m_markerTraceArray[emptyNum].Value = MarkerTrace.Trace0;
                        break;
                    default:
                        break;
                }
            }

            if ((int)btn.ButtonData == 1)
            {
                this.m_markerTypeArray[activeNum].Value = MarkerType.R;
                this.m_markerXArray[activeNum].DisplayName = "Marker " + (activeNum + 1).ToString();
            }
            else if ((int)btn.ButtonData == 2)
            {

                // Becoming a delta turns the marker on if needed, moves its current X onto its
                // reference marker, and sets its own offset to 0, so the delta starts at the
                // reference point. Example: X 200 relative to marker 1 sets marker 1 to 200 and
                // this marker to 0.
                if (this.m_markerStateArray[activeNum].Value == false)
                {
                    this.m_markerStateArray[activeNum].Value = true;
                    this.m_markerDataHandler.initializeXArrayFromMarkerTrace(activeNum);
                }
                double graphMarkerData = this.m_markerXArray[activeNum].Value;

                this.m_markerTypeArray[activeNum].Value = MarkerType.D;
                int referenceMarker = this.m_markerDataHandler.GetMarkerReference(activeNum) - 1;
                this.m_markerXArray[referenceMarker].Value = graphMarkerData;
                this.m_markerXArray[activeNum].Value = 0;

                this.m_markerXArray[activeNum].DisplayName = "Marker " + (activeNum + 1).ToString() + " Δ";
            }
            else if ((int)btn.ButtonData == 4)
            {
                // Turning a marker off first adds its X to each delta relative to it. An offset of
                // 30 from a marker at 100 becomes 130, so those deltas keep the sum they had
                // before.
                for (int i = 0; i < MarkerDataHandler.MARKER_NUM; i++)
                {
                    if (this.m_markerDataHandler.GetMarkerReference(i) == this.m_selectedMarker.Value) //still coupled with the selected marker (don't trust the marker state)
                    {
                        if (this.m_markerTypeArray[i].Value.Equals(MarkerType.D))
                        { // mkr type is delta 
                            this.m_markerXArray[i].Value = this.m_markerXArray[i].Value + this.m_markerXArray[this.m_selectedMarker.Value - 1].Value;

                        }
                    }
                }
                this.m_markerTypeArray[this.m_selectedMarker.Value - 1].Value = MarkerType.O;
            }
            else
            {
                throw new Exception("EVM MarkerHandler.cs: MarkerTypeNum does not exist.");
            }

            // The active function follows the marker's state after the change.
            if (this.m_markerStateArray[activeNum].Value)
            {
                this.m_viewContainer.ActiveFunction.SelectedObject = (IParameter)this.m_markerXArray[activeNum];
            }
            else
            {
                this.m_viewContainer.ActiveFunction.SelectedObject = null;
            }
        }

        private void MarkerTraceMemberButton_Click(object sender, EventArgs e)
        {
            // After a trace choice, the active function, the display name and a reference flag are
            // refreshed, then the data handler recomputes X for the new trace. The flag is true
            // for a reference and false for a delta; for other types it keeps the initial value of
            // the new BooleanParameter.
            int activeNum = this.m_selectedMarker.Value - 1;
            IEnumParameter typeNum = this.m_markerTraceArray[activeNum];
            MarkerTrace markerType = (MarkerTrace)typeNum.Value;

            if (this.m_markerStateArray[activeNum].Value)
            {
                this.m_viewContainer.ActiveFunction.SelectedObject = (IParameter)this.m_markerXArray[activeNum];
            }
            else
            {
                this.m_viewContainer.ActiveFunction.SelectedObject = null;
            }

            IBooleanParameter phasorOn = new BooleanParameter();
            if ((MarkerType)this.m_markerTypeArray[activeNum].Value == MarkerType.R)
            {
                this.m_markerXArray[activeNum].DisplayName = "Marker " + (activeNum + 1).ToString();
                phasorOn.Value = true;
            }
            else if ((MarkerType)this.m_markerTypeArray[activeNum].Value == MarkerType.D)
            {
                this.m_markerXArray[activeNum].DisplayName = "Marker " + (activeNum + 1).ToString() + " Δ";
                phasorOn.Value = false;
            }

            this.m_markerDataHandler.updateXArrayFromMarkerTrace(activeNum, phasorOn.Value);
        }

        private void SelectRelativeToNumButton_Click(object sender, EventArgs e)
        {
            AppCommon.OneOfNSelectionButton btn = (AppCommon.OneOfNSelectionButton)sender;

            // ButtonData is stored as the 1-based number of the marker to be relative to.
            this.m_relativeToArray[this.m_selectedMarker.Value - 1].Value = (int)btn.ButtonData;
														 
            int activeNum = this.m_selectedMarker.Value - 1;
            IEnumParameter typeNum = this.m_markerTraceArray[activeNum];
            MarkerTrace markerType = (MarkerTrace)typeNum.Value;
            // The graph markers of this trace take the reference number from the data handler, so
            // the graph links the delta to the same marker as the data. Trace2 and CHIMP update
            // both of their graphs.
            switch (markerType)
            {
                //Modulation Analysis Graphs
                case MarkerTrace.Trace0:
                    this.m_iqPolarGraph.Markers[activeNum].RefNumber = this.m_markerDataHandler.GetMarkerReference(activeNum);
                    break;
                case MarkerTrace.Trace1:
                    this.m_MERVsCarrGraph.Markers[activeNum].RefNumber = this.m_markerDataHandler.GetMarkerReference(activeNum);
                    break;
                case MarkerTrace.Trace2:
                    this.m_AmptdVsCarrGraph.Markers[activeNum].RefNumber = this.m_markerDataHandler.GetMarkerReference(activeNum);
                    this.m_SpecFlatGraph.Markers[activeNum].RefNumber = this.m_markerDataHandler.GetMarkerReference(activeNum);
                    break;
                case MarkerTrace.Trace3:
                    this.m_phaseVsCarrGraph.Markers[activeNum].RefNumber = this.m_markerDataHandler.GetMarkerReference(activeNum);
                    break;
                case MarkerTrace.Trace4:
                    this.m_GDVsCarrGraph.Markers[activeNum].RefNumber = this.m_markerDataHandler.GetMarkerReference(activeNum);
                    break;
                case MarkerTrace.CHIMP:
                    this.m_AmptdVsTimeGraph.Markers[activeNum].RefNumber = this.m_markerDataHandler.GetMarkerReference(activeNum);
                    this.m_PeakTableTraceGraph.Markers[activeNum].RefNumber = this.m_markerDataHandler.GetMarkerReference(activeNum);
                    break;
            }

            // GetMarkerReference returns the 1-based reference number, which is converted to an
            // index for the initializer.
            int refarNum = this.m_markerDataHandler.GetMarkerReference(activeNum) - 1;
            this.m_markerDataHandler.initializeXArrayFromMarkerTrace(refarNum);
        }

        private void NextLowerButton_Click(object sender, EventArgs e)
        {
            // Each peak search button asks the data handler for the selected marker and runs the
            // matching search on it.
            int selectedMarker = this.m_markerDataHandler.GetSelectedMarker();
            this.m_markerDataHandler.PeakSearchNext(selectedMarker);
        }

        private void NextLeftButton_Click(object sender, EventArgs e)
        {
            int selectedMarker = this.m_markerDataHandler.GetSelectedMarker();
            this.m_markerDataHandler.PeakSearchNextLeft(selectedMarker);
        }

        private void NextRightButton_Click(object sender, EventArgs e)
        {
            int selectedMarker = this.m_markerDataHandler.GetSelectedMarker();
            this.m_markerDataHandler.PeakSearchNextRight(selectedMarker);
        }

        private void PkToPkSearchButton_Click(object sender, EventArgs e)
        {
            int selectedMarker = this.m_markerDataHandler.GetSelectedMarker();
            this.m_markerDataHandler.PeakSearchPkToPk(selectedMarker);
        }

        private void MinSearchButton_Click(object sender, EventArgs e)
        {
            int selectedMarker = this.m_markerDataHandler.GetSelectedMarker();
            this.m_markerDataHandler.PeakSearchMin(selectedMarker);
        }

        private void MarkerDeltaButton_Click(object sender, EventArgs e)
        {
            // Only the type changes. Unlike the delta case of MarkerTypeButton_Click, the marker
            // is not turned on and no X value is moved.
            this.m_markerTypeArray[this.m_selectedMarker.Value - 1].Value = MarkerType.D;
        }
    }
}
