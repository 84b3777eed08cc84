/*
 * Keeps the markers of a digital video EVM measurement in step between named marker parameters in
 * a shared data dictionary and nine graphs in the view container. The constructor binds each
 * graph's markers to that graph's first trace, caches the marker parameter arrays, and hooks graph
 * selection events, the view's trace-refresh event and parameter-change events. On each trace
 * refresh, every marker is redrawn from positions and values supplied by MarkerDataHandler, shown
 * only on the graphs of its chosen trace, with readout text built here. When an x-scale setting
 * changes, marker X values are converted by walking delta reference chains, so a reference marker
 * is converted before the delta markers that point at it. Hard-key handlers set up soft panels
 * and, if no marker is on, pick a trace from the current view before enabling the selected marker
 * or peak-searching with it.
 */
using System;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.MarkerDepInfos;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.ModAccuracyMeasurement;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using Agilent.SA.Vsa.LTE.ObjectModel;
using DrawEngineRefreshType = Xsa.Presentation.DrawEngineBase.RefreshType;

namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement
{
    using MarkerMode = Agilent.SA.Graph.MarkerMode;

    /// <summary>
    /// Marker state lives in the data dictionary and in MarkerDataHandler. This class mirrors that
    /// state onto the graphs and routes graph and panel input back into the parameters.
    /// </summary>
    public class MarkerUIHandler
    {
        /// <summary>
        /// Scales CIR marker X values when the CIR x-scale switches, and places CIR markers when
        /// the scale is not Samples. The same constant divides in one direction and multiplies in
        /// the other, so a switch followed by a switch back restores the value.
        /// </summary>
        private const double SpeedOfLight = 3e8;

        /// <summary>
        /// Every parameter this class uses is fetched from this dictionary by name through SafeGet.
        /// Some are cached in the fields below, and others are looked up again on each use.
        /// </summary>
        IDataDictionary m_data;
        EVMDigitalVideoViewContainer m_viewContainer;
        /// <summary>
        /// Typed as the concrete MarkerDataHandler because the constructor casts the base-typed
        /// argument. The cast throws InvalidCastException if a different MarkerDataHandlerBase
        /// subclass is passed.
        /// </summary>
        MarkerDataHandler m_markerDataHandler;
        /// <summary>
        /// This field and the eight below are the nine graphs driven here. A marker index means the
        /// same marker on all of them, and only the graph or graphs that match the marker's trace
        /// show it.
        /// </summary>
        ConstellationGraph m_iqPolarGraph;
        IqErrorVsSymbolGraph m_MERVsCarrGraph;
        IqErrorVsSymbolGraph m_SpectrumGraph;
        DigitalVideoIqErrorVsSymbolGraph m_AmptdVsCarrGraph;
        DigitalVideoIqErrorVsSymbolGraph m_phaseVsCarrGraph;
        DigitalVideoIqErrorVsSymbolGraph m_GDVsCarrGraph;
        IqErrorVsSymbolGraph m_AmptdVsTimeGraph;
        IqErrorVsSymbolGraph m_MERvsTimeGraph;
        IqErrorVsSymbolGraph m_PeakTableTraceGraph;
        /// <summary>
        /// X value for each marker index from 0 to 11. For a normal marker it is the absolute X.
        /// For a delta marker it is X relative to its reference, as SelectMarkerXChanged stores it.
        /// </summary>
        IDoubleParameterArray m_markerXArray;
        /// <summary>
        /// Holds a 1-based marker number. Every use subtracts 1 before indexing the per-marker
        /// arrays.
        /// </summary>
        IIntParameter m_selectedMarker;
        /// <summary>
        /// Normal or Delta per marker. The chain walks and the readout labels branch on this value.
        /// </summary>
        IEnumParameterArray m_markerTypeArray;
        /// <summary>
        /// Which trace, and therefore which graph, each marker belongs to.
        /// </summary>
        IEnumParameterArray m_markerTraceArray;
        /// <summary>
        /// 1-based number of the marker that each delta marker refers to. The chain walks subtract
        /// 1 to get an index.
        /// </summary>
        IIntParameterArray m_relativeToArray;
        /// <summary>
        /// On or off per marker. Off markers are cleared on every graph and never start a chain
        /// walk.
        /// </summary>
        IBooleanParameterArray m_markerStateArray;
        /// <summary>
        /// X-scale selector for the MER-versus-carrier trace. Switching it converts the X values of
        /// markers on that trace.
        /// </summary>
        IEnumParameter m_XScaleType;
        /// <summary>
        /// X-scale selector for the channel impulse response trace. It picks Samples or the other
        /// unit for CIR markers.
        /// </summary>
        IEnumParameter m_XScaleTypeForCirView;
        /// <summary>
        /// Cached for its change event, which is routed to the data handler.
        /// updateMERXRefArrayFromXcaleType reads the value again by name.
        /// </summary>
        IEnumParameter m_FFTSize;
        IFrequencyParameter m_centerFreq;
        IEnumParameter m_BW;
        #region constructor
        /// <summary>
        /// Expects the container's views, their controls and graphs to exist already, since all
        /// nine graphs are read here at once. No method of this class removes the subscriptions
        /// made here.
        /// </summary>
        public MarkerUIHandler(IDataDictionary data, EVMDigitalVideoViewContainer viewContainer, MarkerDataHandlerBase markerDataHandler)
        {
            m_data = data;
            m_viewContainer = viewContainer;
            // Cast from the base type so the concrete update, peak-search and subcarrier handlers
            // can be called directly.
            m_markerDataHandler = (MarkerDataHandler)markerDataHandler;

            m_iqPolarGraph = m_viewContainer.IqMeasuredPolarView.PolarResultControl.PolarGraph;
            m_MERVsCarrGraph = m_viewContainer.IQErrorQuadView.SubcarrierMERControl.MERVsCarrierGraph;
            m_SpectrumGraph = m_viewContainer.IQErrorQuadView.SpectrumControl.SpectrumGraph;
            m_AmptdVsCarrGraph = m_viewContainer.ChannelFreqResponseView.AmpvsFreqControl.AmpVsCarrierGraph;
            m_phaseVsCarrGraph = m_viewContainer.ChannelFreqResponseView.PhasevsFreqControl.PhaseVsCarrierGraph;
            m_GDVsCarrGraph = m_viewContainer.ChannelFreqResponseView.GroupDelayvsFreqControl.GDVsCarrierGraph;
            m_AmptdVsTimeGraph = m_viewContainer.ChannelImpulseRespView.AmpvsTimeControl.AmpVsTimeGraph;
            m_MERvsTimeGraph = m_viewContainer.MERvsTimeView.MERvsTimeControl.MERvsTimeGraph;
            m_PeakTableTraceGraph = m_viewContainer.PeakTableView.AmpvsTimeControl.AmpVsTimeGraph;
            // Gives each marker index the same trace and default reference on all nine graphs.
            // Without the TraceData binding, a marker would not be tied to any curve on that
            // graph.
            for (int i = 0; i < MarkerDataHandler.MARKER_NUM; ++i)
            {
                m_iqPolarGraph.Markers[i].TraceData = m_iqPolarGraph.Traces[0];
                m_MERVsCarrGraph.Markers[i].TraceData = m_MERVsCarrGraph.Traces[0];
                m_SpectrumGraph.Markers[i].TraceData = m_SpectrumGraph.Traces[0];
                m_AmptdVsCarrGraph.Markers[i].TraceData = m_AmptdVsCarrGraph.Traces[0];
                m_phaseVsCarrGraph.Markers[i].TraceData = m_phaseVsCarrGraph.Traces[0];
                m_GDVsCarrGraph.Markers[i].TraceData = m_GDVsCarrGraph.Traces[0];
                m_AmptdVsTimeGraph.Markers[i].TraceData = m_AmptdVsTimeGraph.Traces[0];
                m_MERvsTimeGraph.Markers[i].TraceData = m_MERvsTimeGraph.Traces[0];
                m_PeakTableTraceGraph.Markers[i].TraceData = m_PeakTableTraceGraph.Traces[0];

                // Default references form a ring. Marker 1 (index 0) refers to marker 2, marker 2
                // refers to 3, and so on, and the last marker refers back to marker 1, so no
                // marker refers to itself by default.
                if (i != MarkerDataHandler.MARKER_NUM - 1)
                {
                    m_iqPolarGraph.Markers[i].RefNumber = i + 2;
                    m_MERVsCarrGraph.Markers[i].RefNumber = i + 2;
                    m_SpectrumGraph.Markers[i].RefNumber = i + 2;
                    m_AmptdVsCarrGraph.Markers[i].RefNumber = i + 2;
                    m_phaseVsCarrGraph.Markers[i].RefNumber = i + 2;
                    m_GDVsCarrGraph.Markers[i].RefNumber = i + 2;
                    m_AmptdVsTimeGraph.Markers[i].RefNumber = i + 2;
                    m_MERvsTimeGraph.Markers[i].RefNumber = i + 2;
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
                    m_MERvsTimeGraph.Markers[i].RefNumber = 1;
                    m_PeakTableTraceGraph.Markers[i].RefNumber = 1;
                }
            }

            m_iqPolarGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            m_iqPolarGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
            m_iqPolarGraph.MarkerReadOut.ThirdLineText.UseExternalFormat = true;
            // All nine graphs share these two handlers. Each handler casts the sender back to
            // DisplayBase to learn which graph raised the event.
            m_iqPolarGraph.SelectMarkerXChanged += new EventHandler(SelectMarkerXChanged);
            m_iqPolarGraph.SelectMarkerNumChanged += new EventHandler(SelectMarkerNumChanged);

            // The remaining graphs use two readout lines: the label with its X value, then the Y
            // value with its unit.
            m_MERVsCarrGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            m_MERVsCarrGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
            m_MERVsCarrGraph.SelectMarkerXChanged += new EventHandler(SelectMarkerXChanged);
            m_MERVsCarrGraph.SelectMarkerNumChanged += new EventHandler(SelectMarkerNumChanged);

            m_SpectrumGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            m_SpectrumGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
            m_SpectrumGraph.SelectMarkerXChanged += new EventHandler(SelectMarkerXChanged);
            m_SpectrumGraph.SelectMarkerNumChanged += new EventHandler(SelectMarkerNumChanged);

            m_AmptdVsCarrGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            m_AmptdVsCarrGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
            m_AmptdVsCarrGraph.SelectMarkerXChanged += new EventHandler(SelectMarkerXChanged);
            m_AmptdVsCarrGraph.SelectMarkerNumChanged += new EventHandler(SelectMarkerNumChanged);

            m_phaseVsCarrGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            m_phaseVsCarrGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
            m_phaseVsCarrGraph.SelectMarkerXChanged += new EventHandler(SelectMarkerXChanged);
            m_phaseVsCarrGraph.SelectMarkerNumChanged += new EventHandler(SelectMarkerNumChanged);

            m_GDVsCarrGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            m_GDVsCarrGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
            m_GDVsCarrGraph.SelectMarkerXChanged += new EventHandler(SelectMarkerXChanged);
            m_GDVsCarrGraph.SelectMarkerNumChanged += new EventHandler(SelectMarkerNumChanged);

            m_AmptdVsTimeGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            m_AmptdVsTimeGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
            m_AmptdVsTimeGraph.SelectMarkerXChanged += new EventHandler(SelectMarkerXChanged);
            m_AmptdVsTimeGraph.SelectMarkerNumChanged += new EventHandler(SelectMarkerNumChanged);

            m_MERvsTimeGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            m_MERvsTimeGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
            m_MERvsTimeGraph.SelectMarkerXChanged += new EventHandler(SelectMarkerXChanged);
            m_MERvsTimeGraph.SelectMarkerNumChanged += new EventHandler(SelectMarkerNumChanged);

            m_PeakTableTraceGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            m_PeakTableTraceGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
            m_PeakTableTraceGraph.SelectMarkerXChanged += new EventHandler(SelectMarkerXChanged);
            m_PeakTableTraceGraph.SelectMarkerNumChanged += new EventHandler(SelectMarkerNumChanged);

            // These marker arrays are looked up once and cached. The lookup names must match the
            // names under which the data dictionary registers them.
            m_markerXArray = m_data.SafeGet<IDoubleParameterArray>("MarkerXValue");
            m_selectedMarker = m_data.SafeGet<IIntParameter>("SelectedMarker");
            m_markerTypeArray = m_data.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
            m_markerTraceArray = m_data.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
            m_relativeToArray = m_data.SafeGet<IIntParameterArray>("ReferenceTo");
            m_markerStateArray = m_data.SafeGet<IBooleanParameterArray>("MarkerState");
            // The container's trace refresh is what drives marker redraw. Markers are not redrawn
            // when their parameters change.
            m_viewContainer.TraceRefreshed += new EventHandler(GraphView_TraceRefreshed);

            // The selected-marker subscription goes through the container's
            // EventConnectionManager, unlike the direct += subscriptions around it.
            m_viewContainer.EventConnectionManager.Add(m_selectedMarker, new EventHandler(SelectedMarker_ValueChanged));

            m_XScaleType = m_data.SafeGet<IEnumParameter>("XScaleType");
            // Subscribed to AfterValueChanged, so the handler reads the x-scale after it has
            // switched. The conversion direction depends on that new value.
            m_XScaleType.AfterValueChanged += new EventHandler(OnXScaleTypeValueChanged);

            m_XScaleTypeForCirView = m_data.SafeGet<IEnumParameter>("XScaleTypeForCirView");
            // Same pattern for the CIR x-scale. Its handler runs after the new value is set.
            m_XScaleTypeForCirView.AfterValueChanged += new EventHandler(OnXScaleTypeForCirView_ValueChanged);

            m_FFTSize = m_data.SafeGet<IEnumParameter>("FFT Size");
            // FFT size, center frequency and radio bandwidth changes go straight to the data
            // handler's subcarrier handler. This class does not recompute anything for them.
            m_FFTSize.AfterValueChanged += new EventHandler(m_markerDataHandler.SubCarrierArrayRelated_ValueChanged);

            m_centerFreq = m_data.SafeGet<IFrequencyParameter>("Center Frequency");
            m_centerFreq.AfterValueChanged += new EventHandler(m_markerDataHandler.SubCarrierArrayRelated_ValueChanged);

            m_BW = m_data.SafeGet<IEnumParameter>("Radio BW");
            m_BW.AfterValueChanged += new EventHandler(m_markerDataHandler.SubCarrierArrayRelated_ValueChanged);
        }
        #endregion


        #region event handlers
        /// <summary>
        /// Converts the X values of markers on the MER-versus-carrier trace after XScaleType
        /// changes. A normal marker is recomputed by the data handler. A delta value is scaled from
        /// its value before the switch. Each chain is converted from its reference outward, and
        /// each marker is converted at most once because every converted index is recorded.
        /// </summary>
        private void OnXScaleTypeValueChanged(object sender, EventArgs e)
        {
            int markerNum;
            // Snapshot of all 12 X values taken before any conversion. Delta markers are scaled
            // from these values, so a marker already rewritten earlier in this call is never
            // scaled a second time.
            double[]  val = new double[12];

            // used to reserve for the 2nd recursive calling
            int[] auIndexArray = new int[12];
            // auIndexArray lists converted marker indices and auID_index counts them. Unused slots
            // hold -1, so no real index matches them.
            int auID_index = 0;
            bool auIndexExisted = true;
            for (int i = 0; i < 12; ++i)
            {
                auIndexArray[i] = -1;
                val[i] = m_markerXArray[i].Value;
            }

            // Every marker index is tried in turn. Indices already converted as part of an earlier
            // chain are skipped by the search just below.
            for (int u = 0; u < 12; u++)
            {
                markerNum = u;
                auIndexExisted = true;
                //this for loop will exit when reach 11 or meet mark(i) is delta not ref
                for (int t = 0; t < auID_index; t++)
                {
                    if (markerNum == auIndexArray[t])
                    {
                        auIndexExisted = false;
                        break;
                    }
                }
                if (auIndexExisted == false)
                    continue;

                // Only markers that are on and on the IQMerVsCarr trace start a conversion.
                // Markers reached through a chain are converted without a trace check.
                if (!m_markerStateArray[markerNum].Value || !m_markerTraceArray[markerNum].Value.Equals(MarkerTrace.IQMerVsCarr))
                    continue;

                bool outLoopFalg = false;
                // A chain holds at most 11 links because there are 12 markers. A reference loop
                // among delta markers ends when it reaches a marker that has already been
                // converted or is already in this chain.
                int[] referenceIndexArray = new int[11];
                // At each step of the walk, referenceIndexArray gets the marker referred to and
                // this array gets the delta marker that referred to it. auReferenceArrayID counts
                // the steps.
                int[] arrayOfMarkerwithRefDetected = new int[11];
                int auReferenceArrayID = 0;
                for (int i = 0; i < 11; i++)
                {
                    referenceIndexArray[i] = -1;
                    arrayOfMarkerwithRefDetected[i] = -1;
                }
                // Example: index 0 is Delta referring to marker 2 (index 1), which is Normal, and
                // both are on. The walk records 1 and 0, then stops at index 1. Index 1 is
                // recomputed as normal, then index 0 is scaled as a delta, and index 1 is skipped
                // when u reaches it.
                if (m_markerTypeArray[markerNum].Value.Equals(MarkerType.Delta))
                {
                    int refIndex = markerNum;
                    // The walk follows references until it stands on a normal marker, unless one
                    // of the breaks below stops it first.
                    while (!m_markerTypeArray[refIndex].Value.Equals(MarkerType.Normal))
                    {
                        outLoopFalg = true;
                        // The stored reference is a 1-based marker number, so it becomes an index
                        // here.
                        int toBeReferenceMarkerNumber = m_relativeToArray[(refIndex)].Value - 1;
                        // A reference that is already in auIndexArray was converted earlier. Going
                        // on would convert it twice.
                        for (int i = 0; i < auID_index; i++)
                        {
                            if (toBeReferenceMarkerNumber == auIndexArray[i])
                            {
                                outLoopFalg = false;
                                break;
                            }
                        }

                        // The walk stops when it reaches a marker that is already converted, one
                        // that is off or one already in this chain. In that case refIndex is still
                        // the last delta marker reached, and it is converted as a delta below.
                        if (toBeReferenceMarkerNumber == markerNum || Array.IndexOf(referenceIndexArray, toBeReferenceMarkerNumber, 0, auReferenceArrayID) >= 0)
                            outLoopFalg = false;
                        if (outLoopFalg == false || !m_markerStateArray[toBeReferenceMarkerNumber].Value)
                            break;

                        // Record the step, then move to the referenced marker.
                        referenceIndexArray[auReferenceArrayID] = toBeReferenceMarkerNumber;
                        arrayOfMarkerwithRefDetected[auReferenceArrayID] = refIndex;
                        refIndex = toBeReferenceMarkerNumber;
                        ++auReferenceArrayID;
                    }

                    // if to be reference marker is normal then marker(i) is delta or ref
                    // only by the following and next one reference if statement to decid the x value of the reference
                    if (m_markerTypeArray[refIndex].Value.Equals(MarkerType.Normal))
                    {
                        // update the X value from marker trace and data property
                        m_markerDataHandler.updateMERXArrayFromXcaleType(refIndex);
                        auIndexArray[auID_index++] = refIndex;
                    }// mark(i) is delta ang the reference to mark(i) is delta ref
                    else
                    {
                        // A delta marker that ends the walk is scaled from its value before the
                        // switch, just like the chain members after it.
                        updateMERXRefArrayFromXcaleType(val[refIndex], refIndex);
                        auIndexArray[auID_index++] = refIndex;
                    }

                    // Walks the recorded chain backwards, from the marker nearest the reference
                    // outward. In the example above, this converts index 0 after index 1.
                    for (int i = auReferenceArrayID - 1; i >= 0; --i)
                    {
                        updateMERXRefArrayFromXcaleType(val[arrayOfMarkerwithRefDetected[i]], arrayOfMarkerwithRefDetected[i]);
                        auIndexArray[auID_index++] = arrayOfMarkerwithRefDetected[i];
                    }
                }
                else
                {
                    // only by this statement to decide the x value of the normal marker
                    m_markerDataHandler.updateMERXArrayFromXcaleType(markerNum);
                    // A normal starting marker needs no walk. The data handler recomputes its X
                    // from the new scale.
                    auIndexArray[auID_index++] = markerNum;
                }

            }

        }
        /// <summary>
        /// for Hz and symbol is different
        /// m_dataDictionary.FFTSize.Value.IntValue),this care for subcarrier number
        /// radio bw is because of the resample
        /// </summary>
        private void updateMERXRefArrayFromXcaleType(double deltaVal, int index)
        {
            // Both enum values are cast to int and used as numbers in the factor below.
            int xf = (int)m_data.SafeGet<IEnumParameter>("FFT Size").Value;
            int bw = (int)m_data.SafeGet<IEnumParameter>("Radio BW").Value;
            // Example: with FFT Size 4096 and Radio BW 1792, the factor is (2048 / 4096) × 1792 /
            // 1792 = 0.5. The double cast keeps 2048 / xf from truncating to an integer.
            double scalefactor = ((double)2048 / xf) * bw / 1792;
            // The direction follows the x-scale value at call time. Switching to Subcarriers
            // divides the delta, so 100 becomes round(100 / 0.5) = 200. Any other scale multiplies
            // it, so 100 becomes 50.
            if (m_data.SafeGet<IEnumParameter>("XScaleType").Value.Equals(XScaleType.Subcarriers))
            {
                // Rounded and cast to int so that a delta in subcarriers is a whole number.
                m_markerXArray[index].Value = (int)Math.Round(deltaVal / scalefactor);
            }
            else
            {
                m_markerXArray[index].Value = deltaVal * scalefactor;
            }
        }


        /// <summary>
        /// Same chain conversion as OnXScaleTypeValueChanged, but for markers on the IQAmptdVsRsms
        /// (CIR) trace after XScaleTypeForCirView changes. Normal markers go through
        /// updateCirViewXArrayFromXcaleType, and delta markers are scaled by SpeedOfLight.
        /// </summary>
        private void OnXScaleTypeForCirView_ValueChanged(object sender, EventArgs e)
        {
            int markerNum;
            // Pre-switch snapshot, for the same reason as in the MER handler: each delta is scaled
            // from its old value exactly once.
            double[] val = new double[12];

            // used to reserve for the 2nd recursive calling
            int[] auIndexArray = new int[12];
            // Converted indices and their count. Unused slots are -1, so no real index matches
            // them.
            int auID_index = 0;
            bool auIndexExisted = true;
            for (int i = 0; i < 12; ++i)
            {
                auIndexArray[i] = -1;
                val[i] = m_markerXArray[i].Value;
            }

            for (int u = 0; u < 12; u++)
            {
                markerNum = u;
                auIndexExisted = true;
                //this for loop will exit when reach 11 or meet mark(i) is delta not ref
                for (int t = 0; t < auID_index; t++)
                {
                    if (markerNum == auIndexArray[t])
                    {
                        auIndexExisted = false;
                        break;
                    }
                }
                if (auIndexExisted == false)
                    continue;

                // Only markers that are on and on the CIR trace start a walk. Markers reached
                // through a chain are converted whatever their trace.
                if (!m_markerStateArray[markerNum].Value || !m_markerTraceArray[markerNum].Value.Equals(MarkerTrace.IQAmptdVsRsms))
                    continue;

                bool outLoopFalg = false;
                int[] referenceIndexArray = new int[11];
                int[] arrayOfMarkerwithRefDetected = new int[11];
                int auReferenceArrayID = 0;
                for (int i = 0; i < 11; i++)
                {
                    referenceIndexArray[i] = -1;
                    arrayOfMarkerwithRefDetected[i] = -1;
                }
                // A delta marker starts a walk toward its normal reference. It uses the same stop
                // rules and the same recording as the MER handler.
                if (m_markerTypeArray[markerNum].Value.Equals(MarkerType.Delta))
                {
                    int refIndex = markerNum;
                    while (!m_markerTypeArray[refIndex].Value.Equals(MarkerType.Normal))
                    {
                        outLoopFalg = true;
                        // 1-based reference number converted to an index.
                        int toBeReferenceMarkerNumber = m_relativeToArray[(refIndex)].Value - 1;
                        for (int i = 0; i < auID_index; i++)
                        {
                            if (toBeReferenceMarkerNumber == auIndexArray[i])
                            {
                                outLoopFalg = false;
                                break;
                            }
                        }

                        // The walk stops on a marker that is already converted, switched off or
                        // already in this chain. That delta marker is then scaled as a delta below.
                        if (toBeReferenceMarkerNumber == markerNum || Array.IndexOf(referenceIndexArray, toBeReferenceMarkerNumber, 0, auReferenceArrayID) >= 0)
                            outLoopFalg = false;
                        if(outLoopFalg == false || !m_markerStateArray[toBeReferenceMarkerNumber].Value)
                            break;

                        // Record the step and move on to the referenced marker.
                        referenceIndexArray[auReferenceArrayID] = toBeReferenceMarkerNumber;
                        arrayOfMarkerwithRefDetected[auReferenceArrayID] = refIndex;
                        refIndex = toBeReferenceMarkerNumber;
                        ++auReferenceArrayID;
                    }
                    // if to be reference marker is normal then marker(i) is delta or ref
                    // only by the following and next one reference if statement to decid the x value of the reference
                    if (m_markerTypeArray[refIndex].Value.Equals(MarkerType.Normal))
                    {    // update the X value from marker trace and data property
                        m_markerDataHandler.updateCirViewXArrayFromXcaleType(refIndex);
                        auIndexArray[auID_index++] = refIndex;
                    }// mark(i) is delta ang the reference to mark(i) is delta ref
                    else
                    {
                        updateCirViewXRefArrayFromXcaleType(val[refIndex], refIndex);
                        auIndexArray[auID_index++] = refIndex;
                    }

                    // The recorded delta markers are then converted in reverse order, nearest the
                    // reference first.
                    for (int i = auReferenceArrayID - 1; i >= 0; --i)
                    {
                        updateCirViewXRefArrayFromXcaleType(val[arrayOfMarkerwithRefDetected[i]], arrayOfMarkerwithRefDetected[i]);
                        auIndexArray[auID_index++] = arrayOfMarkerwithRefDetected[i];
                    }
                }
                else
                {
                    // only by this statement to decide the x value of the normal marker
                    m_markerDataHandler.updateCirViewXArrayFromXcaleType(markerNum);
                    // A normal starting marker is recomputed directly by the data handler.
                    auIndexArray[auID_index++] = markerNum;
                }

            }
        }

        /// <summary>
        /// Scales one CIR delta value by SpeedOfLight, in the direction set by the current CIR
        /// x-scale. Called only from the CIR handler, after the scale has changed.
        /// </summary>
        private void updateCirViewXRefArrayFromXcaleType(double deltaVal, int index)
        {
            if (m_data.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value.Equals(XScaleTypeForCIR.Samples))
            {
                // Switching to samples divides by SpeedOfLight and keeps the fraction, because
                // the delta is read out in seconds: a delta of 30 becomes 1e-7.
                m_markerXArray[index].Value = deltaVal / SpeedOfLight;
            }
            else
            {
                // The reverse of the Samples branch: 1e-7 × 3e8 gives back 30.
                m_markerXArray[index].Value = deltaVal * SpeedOfLight;
            }
        }
        #endregion


        #region member functions
        /// <summary>
        /// Marker hard key. Registers the marker soft panel, and if no marker is on, picks a trace
        /// for the selected marker from the current view, turns it on and sets its X. In every case
        /// it then makes the selected marker's X the active function.
        /// </summary>
        public void MarkerHKeyPressed()
        {

            // Soft-key IDs passed as they are to the panel context. The second ID appears three
            // times in a row.
            int[] markerFixedSKeyIDArray = 
                { 
                    31247,
                    31139,
                    31139,
                    31139,
                    31144,
                    31145
                };

            int[] relativeToSKeyID = 
                { 
                    31140,
                };
            // Thirteen slots each, every slot holding the same active-marker ID or the same
            // delta-marker ID.
            int[] activeMarkerSKeyIDArray = new int[13];
            int[] deltaMarkerSKeyIDArray = new int[13];
            for (int key = 0; key < 13; ++key)
            {
                activeMarkerSKeyIDArray[key] = 31138;
                deltaMarkerSKeyIDArray[key] = 31142;
            }

            // Passed to the panel context together with the starting key ID below.
            bool isMultiSelectionState = true;

            int setContextMarkerSelectSKeyStartKeyID = 31143;

            // regiter the markerpanel
            m_viewContainer.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(VideoMarkerPanelInfo),
                                                                             markerFixedSKeyIDArray,
                                                                             relativeToSKeyID,
                                                                             activeMarkerSKeyIDArray,
                                                                             deltaMarkerSKeyIDArray,
                                                                             typeof(SelectTracePanelInfo),
                                                                             isMultiSelectionState,
                                                                             setContextMarkerSelectSKeyStartKeyID,
                                                                             new EventHandler(SelectRelativeToNumButton_Click),
                                                                             new EventHandler(MarkerTraceMemberButton_Click)));

            // 0-based index of the selected marker, taken from the 1-based parameter.
            int selectedMarker = m_selectedMarker.Value - 1;

            // check whether there is any marker on
            if (!this.m_markerDataHandler.IsAnyMarkerOn)
            {
                // Runs only when every marker is off. PeakTable, unknown views and unmatched
                // window focus leave the marker's trace as it was.
                switch ((ViewType)m_data.SafeGet<IEnumParameter>("DispViewType").Value)
                {
                    case ViewType.ChannelImpulseResponse:
                        m_markerTraceArray[selectedMarker].Value = MarkerTrace.IQAmptdVsRsms;
                        break;
                    case ViewType.IQErrorQuadMeasured:
                        // set the marker trace based on window focus of the IQerrorQuadView
                        switch (m_viewContainer.IQErrorQuadView.WindowFocus)
                        {
                            case IqErrorQuadWindowTypeEnum.MerVsCarrierQuad:
                                m_markerTraceArray[selectedMarker].Value = MarkerTrace.IQMerVsCarr;
                                break;
                            case IqErrorQuadWindowTypeEnum.SpectrumQuad:
                                m_markerTraceArray[selectedMarker].Value = MarkerTrace.IQSpectrum;
                                break;
                            case IqErrorQuadWindowTypeEnum.ConstellationQuad:
                                m_markerTraceArray[selectedMarker].Value = MarkerTrace.IQMeasuredPolar;
                                break;
                            // The EVM quadrant uses the same IQMerVsCarr trace as the MER
                            // quadrant.
                            case IqErrorQuadWindowTypeEnum.EvmVsCarrierQuad:
                                m_markerTraceArray[selectedMarker].Value = MarkerTrace.IQMerVsCarr;
                                break;
                            default:
                                break;
                        }
                        break;
                    case ViewType.ChannelFreqResponse:
                        switch (m_viewContainer.ChannelFreqResponseView.WindowFocus)
                        {
                            case ChannelFreqResponseWindowTypeEnum.AmplitudeQuad:
                                m_markerTraceArray[selectedMarker].Value = MarkerTrace.ChanfreqRespAmptdVsCarr;
                                break;
                            case ChannelFreqResponseWindowTypeEnum.PhaseQuad:
                                m_markerTraceArray[selectedMarker].Value = MarkerTrace.ChanFreqRespPhaseVsCarr;
                                break;
                            case ChannelFreqResponseWindowTypeEnum.GroupDelayQuad:
                                m_markerTraceArray[selectedMarker].Value = MarkerTrace.ChanFreqRespGrdelayVsCarr;
                                break;
                            default:
                                break;
                        }
                        break;
                    case ViewType.MerVsTime:
                        m_markerTraceArray[selectedMarker].Value = MarkerTrace.MerVsTime;
                        break;
                    case ViewType.PeakTable:
                        break;
                    case ViewType.Summary:
                        // The summary view puts a new marker on the measured polar trace.
                        m_markerTraceArray[selectedMarker].Value = MarkerTrace.IQMeasuredPolar;
                        break;
                    default:
                        break;
                }
            }

            // refresh the marker x
            int index = m_selectedMarker.Value - 1;

            // check whether there is any marker on
            if (!this.m_markerDataHandler.IsAnyMarkerOn)
            {
                // The marker is turned on after its trace is set above, and its X is then set up
                // by initializeXArrayFromMarkerTrace for that marker.
                m_markerStateArray[m_selectedMarker.Value - 1].Value = true;
                m_markerDataHandler.initializeXArrayFromMarkerTrace(index);
            }

            // The selected marker's X becomes the active function even when markers were already
            // on, so the knob edits the selected marker.
            m_viewContainer.ActiveFunction.SelectedObject = m_markerXArray[index];
        }


        /// <summary>
        /// Peak-search hard key. Registers the peak-search soft panel, picks a trace for the
        /// selected marker when all markers are off, then searches for the maximum. Unlike
        /// MarkerHKeyPressed, it does not turn the marker on here.
        /// </summary>
        public void PeakSearchHKeyPressed()
        {
            // regiter the peak search panel
            int localDifine_PeakSearchSKeyID = 31163;
            int localDifine_PeakSearchSKeySKeyID = 31164;
            int localDifine_SelectSignalDemod_SKeyID = 31165;
            int localDifine_GlobalPeakSearch_SKeyID = 31166;
            int localDifine_SearchNewPeak_SKeyID = 31167;
            // Passed as the plus/minus argument of the panel context.
            int localDifine_PlusElseMinus = 0;
            int localDifine_SearchSettingPage = 31168;
            int localDifine_NextPeak_SKeyID = 31169;
            int localDifine_PlusToRight_SKeyID = 31235;
            int localDifine_MinusToLeft_SKeyID = 31231;

            // The argument order must match this SoftPanelActivationInfo constructor. One handler
            // slot receives null, and the container itself is passed last.
            m_viewContainer.PanelBase.SetContext(new SoftPanelActivationInfo(
                 typeof(DVBPeakSearchPanelInfo),
                 localDifine_PeakSearchSKeyID,
                 localDifine_PeakSearchSKeySKeyID,
                 localDifine_SelectSignalDemod_SKeyID,
                 localDifine_GlobalPeakSearch_SKeyID,
                 localDifine_SearchNewPeak_SKeyID,
                 localDifine_PlusElseMinus,
                 localDifine_SearchSettingPage,
                 localDifine_NextPeak_SKeyID,
                 new EventHandler(NextLowerButton_Click),
                 new EventHandler(NextRightButton_Click),
                 new EventHandler(NextLeftButton_Click),
                 new EventHandler(MarkerDeltaButton_Click),
                 null,
                 new EventHandler(PkToPkSearchButton_Click),
                 new EventHandler(MinSearchButton_Click),
                 true,
                 localDifine_MinusToLeft_SKeyID,
                 localDifine_PlusToRight_SKeyID,
                 m_viewContainer));

            // Index used only for the trace choice below.
            int selectedMarker = m_selectedMarker.Value - 1;

            // check whether there is any marker on
            if (!this.m_markerDataHandler.IsAnyMarkerOn)
            {
                // Same view-to-trace mapping as in MarkerHKeyPressed, and it likewise runs only
                // when every marker is off.
                switch ((ViewType)m_data.SafeGet<IEnumParameter>("DispViewType").Value)
                {
                    case ViewType.ChannelImpulseResponse:
                        m_markerTraceArray[selectedMarker].Value = MarkerTrace.IQAmptdVsRsms;
                        break;
                    case ViewType.IQErrorQuadMeasured:
                        // set the marker trace based on window focus of the IQerrorQuadView
                        switch (m_viewContainer.IQErrorQuadView.WindowFocus)
                        {
                            case IqErrorQuadWindowTypeEnum.MerVsCarrierQuad:
                                m_markerTraceArray[selectedMarker].Value = MarkerTrace.IQMerVsCarr;
                                break;
                            case IqErrorQuadWindowTypeEnum.SpectrumQuad:
                                m_markerTraceArray[selectedMarker].Value = MarkerTrace.IQSpectrum;
                                break;
                            case IqErrorQuadWindowTypeEnum.ConstellationQuad:
                                m_markerTraceArray[selectedMarker].Value = MarkerTrace.IQMeasuredPolar;
                                break;
                            case IqErrorQuadWindowTypeEnum.EvmVsCarrierQuad:
                                m_markerTraceArray[selectedMarker].Value = MarkerTrace.IQMerVsCarr;
                                break;
                            default:
                                break;
                        }
                        break;
                    case ViewType.ChannelFreqResponse:
                        switch (m_viewContainer.ChannelFreqResponseView.WindowFocus)
                        {
                            case ChannelFreqResponseWindowTypeEnum.AmplitudeQuad:
                                m_markerTraceArray[selectedMarker].Value = MarkerTrace.ChanfreqRespAmptdVsCarr;
                                break;
                            case ChannelFreqResponseWindowTypeEnum.PhaseQuad:
                                m_markerTraceArray[selectedMarker].Value = MarkerTrace.ChanFreqRespPhaseVsCarr;
                                break;
                            case ChannelFreqResponseWindowTypeEnum.GroupDelayQuad:
                                m_markerTraceArray[selectedMarker].Value = MarkerTrace.ChanFreqRespGrdelayVsCarr;
                                break;
                            default:
                                break;
                        }
                        break;
                    case ViewType.MerVsTime:
                        m_markerTraceArray[selectedMarker].Value = MarkerTrace.MerVsTime;
                        break;
                    case ViewType.PeakTable:
                        break;
                    case ViewType.Summary:
                        m_markerTraceArray[selectedMarker].Value = MarkerTrace.IQMeasuredPolar;
                        break;
                    default:
                        break;
                }
            }

            // PeakSearchMax receives the 1-based marker number itself, while the trace arrays
            // above are indexed with the number minus 1.
            int selectedMarkerAbsVal = m_selectedMarker.Value;
            // now do the peak search
            m_markerDataHandler.PeakSearchMax(selectedMarkerAbsVal);
        }

        /// <summary>
        /// Runs on every container trace refresh. It sets or clears marker modes and text first,
        /// then refreshes all nine graphs once, and last re-points the active function.
        /// </summary>
        void GraphView_TraceRefreshed(object sender, EventArgs e)
        {
            // check whether there is any marker on
            if (m_markerDataHandler.IsAnyMarkerOn)
            {
                UpdateMarker();
            }
            else
            {
                // With no marker on, each index is switched off on every graph, so markers left
                // from earlier traces disappear.
                for (int i = 0; i < MarkerDataHandler.MARKER_NUM; ++i)
                {
                    ClearMarker(i);
                }
            }

            // The local RefreshType is passed on, and RefreshMarker converts it to the draw
            // engine's type for each graph.
            RefreshType tempRefreshType = RefreshType.MarkerTrace;
            RefreshMarker(tempRefreshType);
            // sync the marker function panel to marker x array objects
            // this will cover the situations that : when markers are set as off, the marker function panel is marker x  
            SyncPanelsToDataObjects();
        }

        /// <summary>
        /// Sets the marker function panel to marker x array objects
        /// </summary>
        void SyncPanelsToDataObjects()
        {
            // Held while the active function is compared and replaced, so the selection is not
            // changed by another thread holding the same lock in the middle.
            lock (DataObject.SyncRoot)
            {
                ActiveFunctionControl functionControl = m_viewContainer.ActiveFunction;
                if (functionControl != null)
                {
                    foreach (IParameter item in m_markerXArray)
                    {
                        // Acts only when the active function currently holds one of the marker X
                        // parameters. Any other active object is left alone.
                        if (functionControl.SelectedObject != null && functionControl.SelectedObject.Equals(item))
                        {
                            // Points it at the selected marker's X and stops at the first match.
                            functionControl.SelectedObject = m_markerXArray[m_selectedMarker.Value - 1];
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Redraws marker modes, positions and readouts for every marker under the data lock. The
        /// selected marker is done last, so each graph it touches ends with SelectedMarker pointing
        /// at it and its readout text left on that graph.
        /// </summary>
        public void UpdateMarker()
        {
            lock (DataObject.SyncRoot)
            {
                // 0-based selected index, left out of the loop and handled after it.
                int m_selectedMarkerVal = m_selectedMarker.Value - 1;
                int index;
                for (index = 0; index < MarkerDataHandler.MARKER_NUM; ++index)
                {
                    // update marker text only when marker is on
                    if (m_markerStateArray[index].Value)
                    {
                        // The selected marker is skipped here and updated after the loop.
                        if (index != m_selectedMarkerVal)
                            UpdateMarkerText(index);
                    }
                    else
                    {
                        ClearMarker(index);
                    }
                }

                // The selected marker is cleared on all graphs before its text is set. If its
                // trace has changed, the old graph stops showing it, because UpdateMarkerText sets
                // the mode only on the new trace's graph.
                if (m_markerStateArray[m_selectedMarkerVal].Value)
                {
                    ClearMarker(m_selectedMarkerVal);
                    UpdateMarkerText(m_selectedMarkerVal);
                }

                // Input is ended only when no input is in progress. Input the user is typing is
                // left open.
                if (!m_viewContainer.ActiveFunction.InputInProgress())
                {
                    m_viewContainer.ActiveFunction.EndInput();
                }
            }
        }

        /// <summary>
        /// Sets marker index to Off on all nine graphs, whichever trace it was on.
        /// </summary>
        void ClearMarker(int index)
        {
            m_iqPolarGraph.Markers[index].Mode = MarkerMode.Off;
            m_MERVsCarrGraph.Markers[index].Mode = MarkerMode.Off;
            m_SpectrumGraph.Markers[index].Mode = MarkerMode.Off;
            m_AmptdVsCarrGraph.Markers[index].Mode = MarkerMode.Off;
            m_phaseVsCarrGraph.Markers[index].Mode = MarkerMode.Off;
            m_GDVsCarrGraph.Markers[index].Mode = MarkerMode.Off;
            m_AmptdVsTimeGraph.Markers[index].Mode = MarkerMode.Off;
            m_MERvsTimeGraph.Markers[index].Mode = MarkerMode.Off;
            m_PeakTableTraceGraph.Markers[index].Mode = MarkerMode.Off;
        }

        /// <summary>
        /// The enum cast is by numeric value, so each RefreshType member must have the same number
        /// as the draw-engine member it is meant to match.
        /// </summary>
        void RefreshMarker(RefreshType refreshType)
        {
            m_iqPolarGraph.Refresh((DrawEngineRefreshType)refreshType);
            m_MERVsCarrGraph.Refresh((DrawEngineRefreshType)refreshType);
            m_SpectrumGraph.Refresh((DrawEngineRefreshType)refreshType);
            m_AmptdVsCarrGraph.Refresh((DrawEngineRefreshType)refreshType);
            m_phaseVsCarrGraph.Refresh((DrawEngineRefreshType)refreshType);
            m_GDVsCarrGraph.Refresh((DrawEngineRefreshType)refreshType);
            m_AmptdVsTimeGraph.Refresh((DrawEngineRefreshType)refreshType);
            m_MERvsTimeGraph.Refresh((DrawEngineRefreshType)refreshType);
            m_PeakTableTraceGraph.Refresh((DrawEngineRefreshType)refreshType);
        }

        /// <summary>
        /// Places one marker on the graph or graphs of its trace, using positions from the data
        /// handler, and writes the readout text. It also sets the X-value suffix of all 12 marker X
        /// parameters, so the last marker updated decides the suffix shown for every marker.
        /// </summary>
        void UpdateMarkerText(int markerNum)
        {
            MarkerType markerType = m_markerDataHandler.GetMarkerType(markerNum);
            MarkerTrace markerTrace = (MarkerTrace)m_markerDataHandler.GetMarkerTrace(markerNum);
            int markerStateX = 0;
            int markerSampleNum = 0;

            string markerReadoutVarName;
            int m_markerNumber = markerNum + 1;
            // Example: marker index 2, when Normal, gives "Mkr3 ", and otherwise "ΔMkr3 ".
            string markerReadoutVarNameForPolar = (markerType == MarkerType.Normal) ? "Mkr" + m_markerNumber.ToString() + " " : "ΔMkr" + m_markerNumber.ToString() + " ";

            IDoubleParameterArray m_markerXVal_ParameterArray = m_data.SafeGet<IDoubleParameterArray>("MarkerXValue");
            // The suffix is reset to "subcarr" before the switch. Traces with other units
            // overwrite it below, and the polar and channel response traces keep it.
            for (int s = 0; s < 12; s++)
            {
                m_markerXVal_ParameterArray[s].FormattedValueSuffix = "subcarr";
            }
            switch (markerTrace)
            {
                case MarkerTrace.IQMeasuredPolar:
                    ListValue tmpresult = m_markerDataHandler.GetMarkerYList(markerNum);
                    ListValue TmpposList = m_markerDataHandler.GetMarkerAbsYPosList(markerNum);
                    // redraw only the markers of diamond type
                    SetMarkerPointer(m_iqPolarGraph, markerNum, markerType, true);
                    // The polar marker's position takes two values from the absolute position
                    // list, used as X and Y.
                    m_iqPolarGraph.Markers[markerNum].X = (float)TmpposList[0];
                    m_iqPolarGraph.Markers[markerNum].Y = (float)TmpposList[1];
                    markerReadoutVarName = markerReadoutVarNameForPolar + m_markerDataHandler.GetMarkerXData(markerNum).ToString("F5") + " subcarr";
                    m_iqPolarGraph.MarkerReadOut.FirstLineText.FormatedString = markerReadoutVarName;
                    string scalarYVal = ((float)tmpresult[0]).ToString("F5");
                    string scalarYVal2 = ((float)tmpresult[1]).ToString("F5");
                    m_iqPolarGraph.MarkerReadOut.SecondLineText.FormatedString = "I: " + scalarYVal;
                    m_iqPolarGraph.MarkerReadOut.ThirdLineText.FormatedString = "Q: " + scalarYVal2;
                    break;
                case MarkerTrace.IQMerVsCarr:
                    ListValue scalaryResult = m_markerDataHandler.GetMarkerYList(markerNum);
                    ListValue scalaryPos = m_markerDataHandler.GetMarkerAbsYPosList(markerNum);
                    // redraw only the markers of diamond type
                    m_MERVsCarrGraph.Markers[markerNum].TraceData = m_MERVsCarrGraph.Traces[0];
                    SetMarkerPointer(m_MERVsCarrGraph, markerNum, markerType, true);
                    // Both X values are truncated to int. A stored X of 12.7 is drawn and labelled
                    // as 12.
                    markerStateX = (int)m_markerDataHandler.GetMarkerAbsXPosition(markerNum);
                    markerSampleNum = (int)m_markerDataHandler.GetMarkerXData(markerNum);
                    m_MERVsCarrGraph.Markers[markerNum].X = markerStateX;
                    m_MERVsCarrGraph.Markers[markerNum].Y = (float)scalaryPos[0];
                    markerReadoutVarName = markerReadoutVarNameForPolar + markerSampleNum.ToString();
                    string scalarQRResult = ((float)scalaryResult[0]).ToString("F5");
                    // Under any scale other than Subcarriers, the readout and all suffixes switch
                    // to Hz.
                    if (m_data.SafeGet<IEnumParameter>("XScaleType").Value.Equals(XScaleType.Subcarriers))
                    {
                        m_MERVsCarrGraph.MarkerReadOut.FirstLineText.FormatedString = markerReadoutVarName + " subcarr";
                    }
                    else
                    {
                        for (int s = 0; s < 12; s++)
                        {
                            m_markerXVal_ParameterArray[s].FormattedValueSuffix = "Hz";
                        }
                        m_MERVsCarrGraph.MarkerReadOut.FirstLineText.FormatedString = markerReadoutVarName + " Hz";
                    }
                    // The Y unit follows YScaleType: dB on a log scale, otherwise %.
                    if (m_data.SafeGet<IEnumParameter>("YScaleType").Value.Equals(ScaleType.Log))
                    {
                        m_MERVsCarrGraph.MarkerReadOut.SecondLineText.FormatedString = scalarQRResult + " dB";
                    }
                    else
                    {
                        m_MERVsCarrGraph.MarkerReadOut.SecondLineText.FormatedString = scalarQRResult + " %";
                    }
                    break;
                case MarkerTrace.IQSpectrum:
                    ListValue spectrumResults = m_markerDataHandler.GetMarkerYList(markerNum);
                    ListValue spectrumResultsPos = m_markerDataHandler.GetMarkerAbsYPosList(markerNum);
                    // redraw only the markers of diamond type
                    for (int s = 0; s < 12; s++)
                    {
                        m_markerXVal_ParameterArray[s].FormattedValueSuffix = "Hz";
                    }
                    m_SpectrumGraph.Markers[markerNum].TraceData = m_SpectrumGraph.Traces[0];
                    SetMarkerPointer(m_SpectrumGraph, markerNum, markerType, true);
                    // Spectrum X stays a double and the label shows two decimals. Y is shown in
                    // dBm.
                    double markerFreq = m_markerDataHandler.GetMarkerAbsXPosition(markerNum);
                    double MarkerSpectrumAbs = m_markerDataHandler.GetMarkerXData(markerNum);
                    m_SpectrumGraph.Markers[markerNum].X = markerFreq;
                    m_SpectrumGraph.Markers[markerNum].Y = (float)spectrumResultsPos[0];
                    markerReadoutVarName = markerReadoutVarNameForPolar + MarkerSpectrumAbs.ToString("F2");
                    string spectrumResultVal = ((float)spectrumResults[0]).ToString("F5");
                    m_SpectrumGraph.MarkerReadOut.FirstLineText.FormatedString = markerReadoutVarName + " Hz";
                    m_SpectrumGraph.MarkerReadOut.SecondLineText.FormatedString = spectrumResultVal + " dBm";
                    break;
                case MarkerTrace.ChanfreqRespAmptdVsCarr:
                    ListValue AmptdVsCarrResult = m_markerDataHandler.GetMarkerYList(markerNum);
                    ListValue AmptdVsCarrPos = m_markerDataHandler.GetMarkerAbsYPosList(markerNum);
                    // redraw only the markers of diamond type
                    m_AmptdVsCarrGraph.Markers[markerNum].TraceData = m_AmptdVsCarrGraph.Traces[0];
                    SetMarkerPointer(m_AmptdVsCarrGraph, markerNum, markerType, true);

                    // Carrier-axis X values are truncated to int for both placement and label, and
                    // the Y value is shown in dB.
                    markerStateX = (int)m_markerDataHandler.GetMarkerAbsXPosition(markerNum);
                    markerSampleNum = (int)m_markerDataHandler.GetMarkerXData(markerNum);
                    m_AmptdVsCarrGraph.Markers[markerNum].X = markerStateX;
                    m_AmptdVsCarrGraph.Markers[markerNum].Y = (float)AmptdVsCarrPos[0];
                    markerReadoutVarName = markerReadoutVarNameForPolar + markerSampleNum.ToString();
                    string AmptdVsCarrResultVal = ((float)AmptdVsCarrResult[0]).ToString("F5");
                    m_AmptdVsCarrGraph.MarkerReadOut.FirstLineText.FormatedString = markerReadoutVarName + " subcarr";
                    m_AmptdVsCarrGraph.MarkerReadOut.SecondLineText.FormatedString = AmptdVsCarrResultVal + " dB";
                    break;
                case MarkerTrace.ChanFreqRespPhaseVsCarr:
                    ListValue phaseVsCarrResult = m_markerDataHandler.GetMarkerYList(markerNum);
                    ListValue phaseVsCarrPos = m_markerDataHandler.GetMarkerAbsYPosList(markerNum);
                    // redraw only the markers of diamond type
                    m_phaseVsCarrGraph.Markers[markerNum].TraceData = m_phaseVsCarrGraph.Traces[0];
                    SetMarkerPointer(m_phaseVsCarrGraph, markerNum, markerType, true);
                    // Same truncation as the amplitude trace, and the Y value is shown in degrees.
                    markerStateX = (int)m_markerDataHandler.GetMarkerAbsXPosition(markerNum);
                    markerSampleNum = (int)m_markerDataHandler.GetMarkerXData(markerNum);
                    m_phaseVsCarrGraph.Markers[markerNum].X = markerStateX;
                    m_phaseVsCarrGraph.Markers[markerNum].Y = (float)phaseVsCarrPos[0];
                    markerReadoutVarName = markerReadoutVarNameForPolar + markerSampleNum.ToString();
                    string phaseVsCarrResultVal = ((float)phaseVsCarrResult[0]).ToString("F5");
                    m_phaseVsCarrGraph.MarkerReadOut.FirstLineText.FormatedString = markerReadoutVarName + " subcarr";
                    m_phaseVsCarrGraph.MarkerReadOut.SecondLineText.FormatedString = phaseVsCarrResultVal + " deg";
                    break;
                case MarkerTrace.ChanFreqRespGrdelayVsCarr:

                    ListValue GDVsCarrResult = m_markerDataHandler.GetMarkerYList(markerNum);
                    ListValue GDVsCarrPos = m_markerDataHandler.GetMarkerAbsYPosList(markerNum);
                    // redraw only the markers of diamond type
                    m_GDVsCarrGraph.Markers[markerNum].TraceData = m_GDVsCarrGraph.Traces[0];
                    SetMarkerPointer(m_GDVsCarrGraph, markerNum, markerType, true);
                    // Same truncation, and the group delay is shown in ns.
                    markerStateX = (int)m_markerDataHandler.GetMarkerAbsXPosition(markerNum);
                    markerSampleNum = (int)m_markerDataHandler.GetMarkerXData(markerNum);
                    m_GDVsCarrGraph.Markers[markerNum].X = markerStateX;
                    m_GDVsCarrGraph.Markers[markerNum].Y = (float)GDVsCarrPos[0];
                    markerReadoutVarName = markerReadoutVarNameForPolar + markerSampleNum.ToString();
                    string GDVsCarrResultVal = ((float)GDVsCarrResult[0]).ToString("F5");
                    m_GDVsCarrGraph.MarkerReadOut.FirstLineText.FormatedString = markerReadoutVarName + " subcarr";
                    m_GDVsCarrGraph.MarkerReadOut.SecondLineText.FormatedString = GDVsCarrResultVal + " ns";
                    break;
                // A CIR marker is drawn on both the amplitude-versus-time graph and the peak
                // table's trace graph. They get the same mode, position and text.
                case MarkerTrace.IQAmptdVsRsms:
                    ListValue cirResult = m_markerDataHandler.GetMarkerYList(markerNum);
                    ListValue cirPos = m_markerDataHandler.GetMarkerAbsYPosList(markerNum);
                    // redraw only the markers of diamond type
                    m_AmptdVsTimeGraph.Markers[markerNum].TraceData = m_AmptdVsTimeGraph.Traces[0];
                    // The flag is false, so CIR markers use the plain Normal or Delta modes rather
                    // than the polar ones.
                    SetMarkerPointer(m_AmptdVsTimeGraph, markerNum, markerType, false);
                    //this three line is for draw a line to visualize where the existed peak is in the constellation
                    m_PeakTableTraceGraph.Markers[markerNum].TraceData = m_PeakTableTraceGraph.Traces[0];
                    SetMarkerPointer(m_PeakTableTraceGraph, markerNum, markerType, false);

                    // The position is kept as a double. It is plotted as it is in Samples mode and
                    // divided by SpeedOfLight otherwise.
                    double cirPosAxisIndex = m_markerDataHandler.GetMarkerAbsXPosition(markerNum);
                    double markerCirState = m_markerDataHandler.GetMarkerXData(markerNum);
                    if (m_data.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value.Equals(XScaleTypeForCIR.Samples))
                    {
                        m_AmptdVsTimeGraph.Markers[markerNum].X = cirPosAxisIndex;
                        m_PeakTableTraceGraph.Markers[markerNum].X = cirPosAxisIndex;
                    }
                    else
                    {
                        m_AmptdVsTimeGraph.Markers[markerNum].X = cirPosAxisIndex / SpeedOfLight;
                        m_PeakTableTraceGraph.Markers[markerNum].X = cirPosAxisIndex / SpeedOfLight;
                    }
                    m_AmptdVsTimeGraph.Markers[markerNum].Y = (float)cirPos[0];
                    m_PeakTableTraceGraph.Markers[markerNum].Y = (float)cirPos[0];
                    string cirResultVal;
                    if (m_data.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value.Equals(XScaleTypeForCIR.Samples))
                    {
                        // Samples mode labels X with seven decimals and the unit "s". The other
                        // mode uses three decimals and "m".
                        markerReadoutVarName = markerReadoutVarNameForPolar + markerCirState.ToString("F7");
                        cirResultVal = ((float)cirResult[0]).ToString("F5");

                        for (int s = 0; s < 12; s++)
                        {
                            m_markerXVal_ParameterArray[s].FormattedValueSuffix = "s";
                        }
                        m_AmptdVsTimeGraph.MarkerReadOut.FirstLineText.FormatedString = markerReadoutVarName + " s";
                        m_PeakTableTraceGraph.MarkerReadOut.FirstLineText.FormatedString = markerReadoutVarName + " s";
                    }
                    else
                    {
                        markerReadoutVarName = markerReadoutVarNameForPolar + markerCirState.ToString("F3");
                        cirResultVal = ((float)cirResult[0]).ToString("F5");
                        for (int s = 0; s < 12; s++)
                        {
                            m_markerXVal_ParameterArray[s].FormattedValueSuffix = "m";
                        }
                        m_AmptdVsTimeGraph.MarkerReadOut.FirstLineText.FormatedString = markerReadoutVarName + " m";
                        m_PeakTableTraceGraph.MarkerReadOut.FirstLineText.FormatedString = markerReadoutVarName + " m";
                    }
                    m_AmptdVsTimeGraph.MarkerReadOut.SecondLineText.FormatedString = cirResultVal + " dB";
                    m_PeakTableTraceGraph.MarkerReadOut.SecondLineText.FormatedString = cirResultVal + " dB";
                    break;
                // The MER-versus-time suffix is emptied because the readout shows a formatted time
                // field in place of a number with a unit.
                case MarkerTrace.MerVsTime:
                    for (int s = 0; s < 12; s++)
                    {
                        m_markerXVal_ParameterArray[s].FormattedValueSuffix = "";
                    }
                    ListValue MERvsTimeResult = m_markerDataHandler.GetMarkerYList(markerNum);
                    ListValue MERvsTimePos = m_markerDataHandler.GetMarkerAbsYPosList(markerNum);
                    // redraw only the markers of diamond type
                    m_MERvsTimeGraph.Markers[markerNum].TraceData = m_MERvsTimeGraph.Traces[0];
                    SetMarkerPointer(m_MERvsTimeGraph, markerNum, markerType, true);
                    // The X data is truncated to an int and then used as an index into the
                    // ResMERXTime list.
                    markerStateX = (int)m_markerDataHandler.GetMarkerAbsXPosition(markerNum);
                    markerSampleNum = (int)m_markerDataHandler.GetMarkerXData(markerNum);
                    m_MERvsTimeGraph.Markers[markerNum].X = markerStateX;
                    m_MERvsTimeGraph.Markers[markerNum].Y = (float)MERvsTimePos[0];
                    SAListParameter<double> aResTime = m_data.SafeGet<SAListParameter<double>>("ResMERXTime");
                    // A NaN result, a negative index or an index past the end of the list makes
                    // the label "NaN" rather than reading the list.
                    if (!float.IsNaN((float)MERvsTimeResult[0]) && markerSampleNum >= 0 && aResTime.Value.Length > markerSampleNum)
                    {       
                        // The list entry is a double. It is truncated to an unsigned integer so
                        // its bits can be masked.
                        ulong uTime = (ulong)(double)aResTime.Value[markerSampleNum];
                        // Six bit fields are printed as dddd-dd-dd dd:dd:dd. The fields are bits
                        // 26–37, then 22–25, 17–21, 12–16, 6–11 and 0–5. For example, 130 (2 × 64
                        // + 2) gives 02 in both of the two lowest fields.
                        markerReadoutVarName = markerReadoutVarNameForPolar +
                                               ((int)(uTime >> 26) & 0xfff).ToString("D4") + "-" +
                                               ((int)((uTime >> 22) & 0xf)).ToString("D2") + "-" +
                                               ((int)((uTime >> 17) & 0x1f)).ToString("D2") + " " +
                                               ((int)((uTime >> 12) & 0x1f)).ToString("D2") + ":" +
                                               ((int)((uTime >> 6) & 0x3f)).ToString("D2") + ":" +
                                               ((int)(uTime & 0x3f)).ToString("D2");
                    }
                    else
                    {
                        markerReadoutVarName = markerReadoutVarNameForPolar + "NaN";
                    }

                    string MERvsTimeResultVal = ((float)MERvsTimeResult[0]).ToString("F5");
                    m_MERvsTimeGraph.MarkerReadOut.FirstLineText.FormatedString = markerReadoutVarName;
                    m_MERvsTimeGraph.MarkerReadOut.SecondLineText.FormatedString = MERvsTimeResultVal + " dB";
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Picks the marker mode from its type and the polar flag; any other type switches the
        /// marker off. It also makes this marker the graph's selected one, as a 1-based number.
        /// </summary>
        void SetMarkerPointer(DisplayBase graph, int markerNum, MarkerType markerType, bool polar)
        {
            switch (markerType)
            {
                case MarkerType.Normal:
                    if (polar)
                        graph.Markers[markerNum].Mode = MarkerMode.NormalPolar;
                    else
                        graph.Markers[markerNum].Mode = MarkerMode.Normal;
                    break;
                case MarkerType.Delta:
                    if (polar)
                        graph.Markers[markerNum].Mode = MarkerMode.DeltaPolar;
                    else
                        graph.Markers[markerNum].Mode = MarkerMode.Delta;
                    break;
                default:
                    graph.Markers[markerNum].Mode = MarkerMode.Off;
                    break;
            }
            // Graphs number markers from 1, so index 0 becomes 1 here.
            graph.SelectedMarker = markerNum + 1;
        }
        #endregion




        #region event handler
        /// <summary>
        /// This function is to update the FocusTraceType by SelectedMarker
        /// </summary>
        private void SelectMarkerNumChanged(object sender, EventArgs e)
        {
            // The sender is whichever of the nine graphs changed selection. Any other sender type
            // throws InvalidCastException.
            DisplayBase display = (DisplayBase)sender;

            // The graph's 1-based selected marker is stored directly, with no conversion.
            m_selectedMarker.Value = display.SelectedMarker;

            // under Marker_Selected_DataObject mode, and the marker x object isn't activated, 
            // the function panel need to be changed to the selected marker x
            int selectedMarkerIndex = display.SelectedMarker - 1;
            // The active function follows the selection only when the marker is on. Otherwise it
            // is cleared to null.
            if (m_markerStateArray[selectedMarkerIndex].Value)
            {
                m_viewContainer.ActiveFunction.SelectedObject = m_markerXArray[selectedMarkerIndex];
            }
            else
            {
                m_viewContainer.ActiveFunction.SelectedObject = null;
            }
        }

        /// <summary>
        /// For cross select from marker number
        /// </summary>
        private void SelectMarkerXChanged(object sender, EventArgs e)
        {
            // Runs when a marker is moved on a graph. It writes the new X back into the marker X
            // parameter.
            DisplayBase display = (DisplayBase)sender;

            int markerNumber = display.SelectedMarker - 1;

            IEnumParameter markerTrace = m_markerTraceArray[markerNumber];

            // Markers whose type equals IQAmptdVsSymbol are left unchanged. All other types go on
            // to the branches below.
            if ((MarkerType)m_markerTypeArray[markerNumber].Value != MarkerType.IQAmptdVsSymbol)
            {
                // get the X value from the selected marker
                double markerXVal = display.SelectedMarkerData.X;

                // just simply set the markerX data object to new value if it's normal marker
                if ((MarkerType)m_markerTypeArray[markerNumber].Value == MarkerType.Normal)
                {
                    // A normal marker stores the graph X unchanged.
                    m_markerXArray[markerNumber].Value = markerXVal;
                    return;
                }
                    // if it's reference marker, get it's first normal reference marker of it
                    // and set the X value base on the normal marker
                else
                {
                    // GetMarkerReference returns a 1-based number, so 1 is subtracted to get the
                    // index.
                    int normalMarkerIndex = m_markerDataHandler.GetMarkerReference(markerNumber) - 1;
                    // A delta marker stores X relative to its reference. For example, moving it to
                    // 120 with the reference at 100 stores 20.
                    m_markerXArray[markerNumber].Value = markerXVal - m_markerDataHandler.GetMarkerAbsXPosition(normalMarkerIndex);
                }
            }
        }

        /// <summary>
        /// for cross select from marker x object to marker number
        /// </summary>
        private void SelectedMarker_ValueChanged(object sender, EventArgs e)
        {
            // Converts the 1-based selection to an index. The active function follows it even when
            // that marker is off.
            int markerNumber = m_selectedMarker.Value - 1;

            m_viewContainer.ActiveFunction.SelectedObject = m_markerXArray[markerNumber];

            // The display name is changed only for markers that are on: "Marker 4" for a normal
            // marker and "Marker 4 Δ" for a delta marker.
            if (m_markerStateArray[m_selectedMarker.Value - 1].Value)
            {
                switch ((MarkerType)m_markerTypeArray[markerNumber].Value)
                {
                    case MarkerType.Normal:
                        m_markerXArray[markerNumber].DisplayName = "Marker " + (markerNumber + 1).ToString();
                        break;
                    case MarkerType.Delta:
                        m_markerXArray[markerNumber].DisplayName = "Marker " + (markerNumber + 1).ToString() + " Δ";
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Event handler for the MarkerTrace panel display member buttons
        /// </summary>
        void MarkerTraceMemberButton_Click(object sender, EventArgs e)
        {
            // Runs after a trace is chosen on the marker trace panel. It re-targets the active
            // function, renames the X parameter and has the data handler recompute X and state for
            // the new trace.
            int markerNum = m_selectedMarker.Value - 1;
            IEnumParameter markerTrace = m_markerTraceArray[markerNum];

            if (m_markerStateArray[markerNum].Value)
            {
                m_viewContainer.ActiveFunction.SelectedObject = m_markerXArray[markerNum];
            }
            else
            {
                m_viewContainer.ActiveFunction.SelectedObject = null;
            }

            // A fresh BooleanParameter that only carries the Normal (true) or Delta (false) flag
            // to the data handler.
            IBooleanParameter markerSpecficParameter = new BooleanParameter();

            if (m_markerTypeArray[markerNum].Value.Equals(MarkerType.Normal))
            {
                m_markerXArray[markerNum].DisplayName = "Marker " + (markerNum + 1).ToString();
                markerSpecficParameter.Value = true;
            }
            else if (m_markerTypeArray[markerNum].Value.Equals(MarkerType.Delta))
            {
                m_markerXArray[markerNum].DisplayName = "Marker " + (markerNum + 1).ToString() + " Δ";
                markerSpecficParameter.Value = false;
            }

            // now update x value and marker state
            m_markerDataHandler.updateXArrayFromMarkerTrace(markerNum, markerSpecficParameter.Value);
        }

        /// <summary>
        /// Stores the reference chosen on the relative-to panel for the selected marker. It updates
        /// RefNumber on the graph or graphs of that marker's trace, then re-initializes the X of
        /// the referenced marker.
        /// </summary>
        void SelectRelativeToNumButton_Click(object sender, EventArgs e)
        {
            // Modify the action for marker select
            OneOfNSelectionButton button = (OneOfNSelectionButton)sender;
            int markerNumber = m_selectedMarker.Value - 1;
            // The button's data is the 1-based marker number to refer to.
            m_relativeToArray[markerNumber].Value = (int)button.ButtonData;

            IEnumParameter markerTrace = m_markerTraceArray[markerNumber];

            // Only the graph of the marker's current trace gets the new RefNumber. CIR markers
            // update both of their graphs, and any other trace value updates no graph.
            switch ((MarkerTrace)markerTrace.Value)
            {
                case MarkerTrace.IQMeasuredPolar:
                    m_iqPolarGraph.Markers[markerNumber].RefNumber = m_markerDataHandler.GetMarkerReference(markerNumber);
                    break;
                case MarkerTrace.IQMerVsCarr:
                    m_MERVsCarrGraph.Markers[markerNumber].RefNumber = m_markerDataHandler.GetMarkerReference(markerNumber);
                    break;
                case MarkerTrace.ChanfreqRespAmptdVsCarr:
                    m_AmptdVsCarrGraph.Markers[markerNumber].RefNumber = m_markerDataHandler.GetMarkerReference(markerNumber);
                    break;
                case MarkerTrace.ChanFreqRespPhaseVsCarr:
                    m_phaseVsCarrGraph.Markers[markerNumber].RefNumber = m_markerDataHandler.GetMarkerReference(markerNumber);
                    break;
                case MarkerTrace.ChanFreqRespGrdelayVsCarr:
                    m_GDVsCarrGraph.Markers[markerNumber].RefNumber = m_markerDataHandler.GetMarkerReference(markerNumber);
                    break;
                case MarkerTrace.IQSpectrum:
                    m_SpectrumGraph.Markers[markerNumber].RefNumber = m_markerDataHandler.GetMarkerReference(markerNumber);
                    break;
                case MarkerTrace.IQAmptdVsRsms:
                    m_AmptdVsTimeGraph.Markers[markerNumber].RefNumber = m_markerDataHandler.GetMarkerReference(markerNumber);
                    m_PeakTableTraceGraph.Markers[markerNumber].RefNumber = m_markerDataHandler.GetMarkerReference(markerNumber);
                    break;
                case MarkerTrace.MerVsTime:
                    m_MERvsTimeGraph.Markers[markerNumber].RefNumber = m_markerDataHandler.GetMarkerReference(markerNumber);
                    break;
            }

            // refresh x
            int markerNum = m_markerDataHandler.GetMarkerReference(markerNumber) - 1;

            // X is re-initialized for the reference marker, found through GetMarkerReference minus
            // 1, not for the marker that was selected.
            m_markerDataHandler.initializeXArrayFromMarkerTrace(markerNum);
        }

        /// <summary>
        /// Event handler for the PeakSearch panel's "Next Lower" button
        /// </summary>
        void NextLowerButton_Click(object sender, EventArgs e)
        {
            // These peak-search buttons all take the marker from the data handler's
            // GetSelectedMarker and pass it on unchanged.
            int markerNum = m_markerDataHandler.GetSelectedMarker();
            m_markerDataHandler.PeakSearchNext(markerNum);
        }

        void NextLeftButton_Click(object sender, EventArgs e)
        {
            int markerNum = m_markerDataHandler.GetSelectedMarker();
            m_markerDataHandler.PeakSearchNextLeft(markerNum);
        }

        void NextRightButton_Click(object sender, EventArgs e)
        {
            int markerNum = m_markerDataHandler.GetSelectedMarker();
            m_markerDataHandler.PeakSearchNextRight(markerNum);
        }

        void PkToPkSearchButton_Click(object sender, EventArgs e)
        {
            int markerNum = m_markerDataHandler.GetSelectedMarker();
            m_markerDataHandler.PeakSearchPkToPk(markerNum);
        }

        void MinSearchButton_Click(object sender, EventArgs e)
        {
            int markerNum = m_markerDataHandler.GetSelectedMarker();
            m_markerDataHandler.PeakSearchMin(markerNum);
        }

        void MarkerDeltaButton_Click(object sender, System.EventArgs e)
        {
            // Only the marker type changes here. Its graphs change on the next trace refresh, when
            // UpdateMarker redraws them.
            m_markerTypeArray[m_selectedMarker.Value - 1].Value = MarkerType.Delta;
        }
        #endregion
    }
}
