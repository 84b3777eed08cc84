/*
 * Draws the markers of the WLAN MIMO EVM views. It holds seven kinds of result graph, four of
 * each, and puts each marker's position and readout text on the graph that the marker's trace maps
 * to. InitGraphs fills the graph arrays from the view container and must run first, because every
 * other method indexes those arrays. ConnectEvents then hooks the marker-trace, selected-marker
 * and per-graph select-marker-X events, and DisconnectEvents removes the same handlers. When a
 * marker is updated, UpdateMarkerText picks the graph kind from the view-selection parameter and
 * the slot from ConvertMarkerTraceToGraphIndex, which combines the marker's trace, the radio
 * standard and the MIMO type. Parameters come from the shared data dictionary, and marker values
 * come from the marker data handler passed to the base class.
 */
using System;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.WlanEvm;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.WlanEvmMimo
{
    using RefreshType = Agilent.SA.DrawEngine.RefreshType;
    /// <summary>
    /// WlanMimoEVMMarkerUIHandler
    /// </summary>
    public class WlanMimoEVMMarkerUIHandler : WlanEVMMarkerUIHandler
    {
        /// <summary>
        /// MimoEvmViewContainer
        /// </summary>
        protected WLANEvmMimoViewContainer MimoEvmViewContainer
        {
            get
            {
                // Casts the container field held by the base class on every read; if that field
                // held any other container type, the cast would throw InvalidCastException.
                return (WLANEvmMimoViewContainer)m_viewContainer;
            }
        }


        #region Member
        /// <summary>
        /// Selected view. UpdateMarkerText switches on it to pick the graph kind, and
        /// ConvertMarkerTraceToGraphIndex uses it to pick a trace-to-slot table.
        /// </summary>
        private IEnumParameter m_viewSelection;
        /// <summary>
        /// MIMO configuration. It picks the trace-to-slot table when the standard is not one of the
        /// Auto values, and on page 2 of 8x8 it adds 4 to the EVM vs symbol readout number.
        /// </summary>
        private IEnumParameter m_mimoType;
        /// <summary>
        /// Radio standard. Its two Auto values use the 4x4 tables whatever the MIMO type; every
        /// other value goes to the tables chosen by MIMO type.
        /// </summary>
        private IEnumParameter m_radioStd;
        /// <summary>
        /// Page of the MIMO view. It is read only for the EVM vs symbol readout, and only page 2 of
        /// 8x8 changes the number shown.
        /// </summary>
        private IIntParameter m_pageNum;
        /// <summary>
        /// Trace number of each marker, indexed by zero-based marker number.
        /// ConvertMarkerTraceToGraphIndex reads it to find a marker's slot.
        /// </summary>
        private IIntParameterArray m_currentMarkerTraceIndexArray;
        /// <summary>
        /// Decides whether the EVM vs symbol readout labels its number as a channel or a stream.
        /// </summary>
        private IEnumParameter m_evsViewType;
        #endregion Member

        /// <summary>
        /// Each array here holds one graph per slot 0 to 3 and is filled by InitGraphs. Every loop
        /// in the class walks exactly these four slots.
        /// </summary>
        private ConstellationGraph[] _iqPolarGraph = new ConstellationGraph[4];
        private IqErrorVsSymbolGraph[] _freqRespGraph = new IqErrorVsSymbolGraph[4];
        private IqErrorVsSymbolGraph[] _eqImplGraph = new IqErrorVsSymbolGraph[4];
        private IqErrorVsSymbolGraph[] _evmVsCarrierGraph = new IqErrorVsSymbolGraph[4];
        private IqErrorVsSymbolGraph[] _evmVsSymbolGraph = new IqErrorVsSymbolGraph[4];
        private IqErrorVsSymbolGraph[] _semSpectrumGraph = new IqErrorVsSymbolGraph[4];
        private IqErrorVsSymbolGraph[] _flatnessGraph = new IqErrorVsSymbolGraph[4];

        /// <summary>
        /// Construtor
        /// </summary>
        /// <param name="data">IDataDictionary</param>
        /// <param name="viewContainer">MeasViewContainerBase</param>
        /// <param name="markerDataHandler">MarkerDataHandlerBase</param>
        public WlanMimoEVMMarkerUIHandler(IDataDictionary data, WLANEvmMimoViewContainer viewContainer, MarkerDataHandlerBase markerDataHandler)
            : base(data, viewContainer, markerDataHandler)
        {
            // All six parameters are looked up by name in the shared dictionary. The view
            // selection uses the single-stream measurement's name string, so both measurements
            // share that parameter.
            m_viewSelection = m_data.SafeGet<IEnumParameter>(Agilent.SA.Measurements.WlanEvm.NameStrings.ViewSelect);
            m_mimoType = m_data.SafeGet<IEnumParameter>(NameStrings.MimoType);
            m_radioStd = m_data.SafeGet<IEnumParameter>("WLANRadioStd");
            m_pageNum = m_data.SafeGet<IIntParameter>("MimoViewPageNumber");
            m_currentMarkerTraceIndexArray = m_data.SafeGet<IIntParameterArray>("WLAN_EVM_Mimo_CurrentMarkerTraceIndexArray");
            m_evsViewType = m_data.SafeGet<IEnumParameter>("MimoEvmVsSymbolViewType");
        }

        /// <summary>
        /// InitGraphs
        /// </summary>
        protected override void InitGraphs()
        {
            // Slot traceNum takes the graph at the same index from each result collection of the
            // container, so each collection must offer at least four entries.
            for (int traceNum = 0; traceNum < 4; traceNum++)
            {
                _iqPolarGraph[traceNum] = this.MimoEvmViewContainer.IQPolarGraphResultStrm[traceNum].PolarGraph;
                _freqRespGraph[traceNum] = this.MimoEvmViewContainer.FreqRespGraphResult[traceNum].TraceStrmXChXGraph;
                _evmVsCarrierGraph[traceNum] = this.MimoEvmViewContainer.EvmVsCarrierGraphResultStrm[traceNum].TraceStrmXChXGraph;
                _evmVsSymbolGraph[traceNum] = this.MimoEvmViewContainer.EvmVsSymbolGraphResult[traceNum].TraceStrmXChXGraph;
                _eqImplGraph[traceNum] = this.MimoEvmViewContainer.EqImpRespGraphResult[traceNum].TraceStrmXChXGraph;
                _semSpectrumGraph[traceNum] = MimoEvmViewContainer.FftSemResultChan[traceNum].TraceStrmXChXGraph;
                _flatnessGraph[traceNum] = MimoEvmViewContainer.FlatnessResult[traceNum].TraceStrmXChXGraph;

                // Every marker on every graph is first bound to that graph's first trace.
                // UpdateMarkerText binds it again before each placement, so the binding holds even
                // if a trace was replaced.
                for (int markerIndex = 0; markerIndex < WlanEVMMarkerDataHandler.MARKER_NUM; markerIndex++)
                {
                    _iqPolarGraph[traceNum].Markers[markerIndex].TraceData = _iqPolarGraph[traceNum].Traces[0];
                    _freqRespGraph[traceNum].Markers[markerIndex].TraceData = _freqRespGraph[traceNum].Traces[0];
                    _evmVsCarrierGraph[traceNum].Markers[markerIndex].TraceData = _evmVsCarrierGraph[traceNum].Traces[0];
                    _evmVsSymbolGraph[traceNum].Markers[markerIndex].TraceData = _evmVsSymbolGraph[traceNum].Traces[0];
                    _eqImplGraph[traceNum].Markers[markerIndex].TraceData = _eqImplGraph[traceNum].Traces[0];
                    _semSpectrumGraph[traceNum].Markers[markerIndex].TraceData = _semSpectrumGraph[traceNum].Traces[0];
                    _flatnessGraph[traceNum].Markers[markerIndex].TraceData = _flatnessGraph[traceNum].Traces[0];

                    // Reference numbers are the marker index plus two, except for the last marker:
                    // index 0 gets 2, index 1 gets 3, and so on, while the last marker gets 1. The
                    // same numbering is applied to all seven graph kinds.
                    if (markerIndex != (WlanEVMMarkerDataHandler.MARKER_NUM - 1))
                    {
                        _iqPolarGraph[traceNum].Markers[markerIndex].RefNumber = markerIndex + 2;
                        _freqRespGraph[traceNum].Markers[markerIndex].RefNumber = markerIndex + 2;
                        _evmVsCarrierGraph[traceNum].Markers[markerIndex].RefNumber = markerIndex + 2;
                        _evmVsSymbolGraph[traceNum].Markers[markerIndex].RefNumber = markerIndex + 2;
                        _eqImplGraph[traceNum].Markers[markerIndex].RefNumber = markerIndex + 2;
                        _semSpectrumGraph[traceNum].Markers[markerIndex].RefNumber = markerIndex + 2;
                        _flatnessGraph[traceNum].Markers[markerIndex].RefNumber = markerIndex + 2;
                    }
                    else
                    {
                        _iqPolarGraph[traceNum].Markers[markerIndex].RefNumber = 1;
                        _freqRespGraph[traceNum].Markers[markerIndex].RefNumber = 1;
                        _evmVsCarrierGraph[traceNum].Markers[markerIndex].RefNumber = 1;
                        _evmVsSymbolGraph[traceNum].Markers[markerIndex].RefNumber = 1;
                        _eqImplGraph[traceNum].Markers[markerIndex].RefNumber = 1;
                        _semSpectrumGraph[traceNum].Markers[markerIndex].RefNumber = 1;
                        _flatnessGraph[traceNum].Markers[markerIndex].RefNumber = 1;
                    }
                }

                // External formatting lets UpdateMarkerText write the readout strings itself. The
                // polar graph uses three lines (header, I, Q) and the other kinds use two.
                _iqPolarGraph[traceNum].MarkerReadOut.FirstLineText.UseExternalFormat = true;
                _iqPolarGraph[traceNum].MarkerReadOut.SecondLineText.UseExternalFormat = true;
                _iqPolarGraph[traceNum].MarkerReadOut.ThirdLineText.UseExternalFormat = true;

                _freqRespGraph[traceNum].MarkerReadOut.FirstLineText.UseExternalFormat = true;
                _freqRespGraph[traceNum].MarkerReadOut.SecondLineText.UseExternalFormat = true;

                _evmVsCarrierGraph[traceNum].MarkerReadOut.FirstLineText.UseExternalFormat = true;
                _evmVsCarrierGraph[traceNum].MarkerReadOut.SecondLineText.UseExternalFormat = true;

                _evmVsSymbolGraph[traceNum].MarkerReadOut.FirstLineText.UseExternalFormat = true;
                _evmVsSymbolGraph[traceNum].MarkerReadOut.SecondLineText.UseExternalFormat = true;

                _eqImplGraph[traceNum].MarkerReadOut.FirstLineText.UseExternalFormat = true;
                _eqImplGraph[traceNum].MarkerReadOut.SecondLineText.UseExternalFormat = true;

                _semSpectrumGraph[traceNum].MarkerReadOut.FirstLineText.UseExternalFormat = true;
                _semSpectrumGraph[traceNum].MarkerReadOut.SecondLineText.UseExternalFormat = true;

                _flatnessGraph[traceNum].MarkerReadOut.FirstLineText.UseExternalFormat = true;
                _flatnessGraph[traceNum].MarkerReadOut.SecondLineText.UseExternalFormat = true;
            }
        }

        /// <summary>
        /// Connects the events.
        /// </summary>
        public override void ConnectEvents()
        {
            // Hooks the base class's MarkerTraceChanged to each marker trace parameter, so that
            // changing a marker's trace reaches the base handling.
            for (int i = 0; i < m_currentMarkerTraceIndexArray.Size; i++)
            {
                m_markerTraceArray[i].AfterValueChanged += new EventHandler(MarkerTraceChanged);
            }

            m_selectedMarker.AfterValueChanged += new EventHandler(SelectedMarkerValueChanged);
            // All 28 graphs report select-marker-X changes, each graph kind to its own handler.
            // The handlers choose the slot from the selected marker, not from the sender.
            for (int traceNum = 0; traceNum < 4; traceNum++)
            {
                _iqPolarGraph[traceNum].SelectMarkerXChanged += new EventHandler(IqGraphSelectMarkerXChanged);
                _freqRespGraph[traceNum].SelectMarkerXChanged += new EventHandler(FrGraphSelectMarkerXChanged);
                _evmVsCarrierGraph[traceNum].SelectMarkerXChanged += new EventHandler(EcGraphSelectMarkerXChanged);
                _evmVsSymbolGraph[traceNum].SelectMarkerXChanged += new EventHandler(EsGraphSelectMarkerXChanged);
                _eqImplGraph[traceNum].SelectMarkerXChanged += new EventHandler(EqImplGraphSelectMarkerXChanged);
                _semSpectrumGraph[traceNum].SelectMarkerXChanged += new EventHandler(SemSpectrumGraphSelectMarkerXChanged);
                _flatnessGraph[traceNum].SelectMarkerXChanged += new EventHandler(FlatnessGraphSelectMarkerXChanged);
            }
        }

        /// <summary>
        /// Disconnects the events.
        /// </summary>
        public override void DisconnectEvents()
        {
            // Removing a freshly created delegate works because delegates with the same target and
            // method compare equal, so each line undoes the matching subscription made in
            // ConnectEvents.
            for (int i = 0; i < m_markerTraceArray.Size; i++)
            {
                m_markerTraceArray[i].AfterValueChanged -= new EventHandler(MarkerTraceChanged);
            }

            m_selectedMarker.AfterValueChanged -= new EventHandler(SelectedMarkerValueChanged);
            for (int traceNum = 0; traceNum < 4; traceNum++)
            {
                _iqPolarGraph[traceNum].SelectMarkerXChanged -= new EventHandler(IqGraphSelectMarkerXChanged);
                _freqRespGraph[traceNum].SelectMarkerXChanged -= new EventHandler(FrGraphSelectMarkerXChanged);
                _evmVsCarrierGraph[traceNum].SelectMarkerXChanged -= new EventHandler(EcGraphSelectMarkerXChanged);
                _evmVsSymbolGraph[traceNum].SelectMarkerXChanged -= new EventHandler(EsGraphSelectMarkerXChanged);
                _eqImplGraph[traceNum].SelectMarkerXChanged -= new EventHandler(EqImplGraphSelectMarkerXChanged);
                _semSpectrumGraph[traceNum].SelectMarkerXChanged -= new EventHandler(SemSpectrumGraphSelectMarkerXChanged);
                _flatnessGraph[traceNum].SelectMarkerXChanged -= new EventHandler(FlatnessGraphSelectMarkerXChanged);
            }
        }

        /// <summary>
        /// The seven select-marker-X handlers share one shape. A null sender is ignored, the
        /// selected marker's one-based value becomes a zero-based marker number and is mapped to a
        /// slot, and the call on that slot's graph is posted to the view container's UI thread.
        /// </summary>
        private void IqGraphSelectMarkerXChanged(object sender, EventArgs e)
        {
            if (null == sender)
                return;

            // The slot is computed here, on the raising thread, before posting, so the posted call
            // uses the mapping as it stood when the event came in. Example: selected value 2 gives
            // marker number 1; if that marker's trace is 2 under an Auto standard in
            // BasicEvmSummary, slot 2 is used.
            int graph_index = this.ConvertMarkerTraceToGraphIndex(m_selectedMarker.Value - 1);

            ControlsHelper.SafeBeginInvoke(m_viewContainer, () =>
            {
                this.SetSelectMarkerX(_iqPolarGraph[graph_index]);
            });
        }

        /// <summary>
        /// Same shape as the IQ handler, applied to the frequency response graphs.
        /// </summary>
        private void FrGraphSelectMarkerXChanged(object sender, EventArgs e)
        {
            if (null == sender)
                return;
            int graph_index = this.ConvertMarkerTraceToGraphIndex(m_selectedMarker.Value - 1);
            ControlsHelper.SafeBeginInvoke(m_viewContainer, () =>
            {
                this.SetSelectMarkerX(_freqRespGraph[graph_index]);
            });
        }

        /// <summary>
        /// Same shape, applied to the EVM vs carrier graphs.
        /// </summary>
        private void EcGraphSelectMarkerXChanged(object sender, EventArgs e)
        {
            if (null == sender)
                return;
            int graph_index = this.ConvertMarkerTraceToGraphIndex(m_selectedMarker.Value - 1);
            ControlsHelper.SafeBeginInvoke(m_viewContainer, () =>
            {
                this.SetSelectMarkerX(_evmVsCarrierGraph[graph_index]);
            });
        }

        /// <summary>
        /// Same shape, applied to the EVM vs symbol graphs.
        /// </summary>
        private void EsGraphSelectMarkerXChanged(object sender, EventArgs e)
        {
            if (null == sender)
                return;
            int graph_index = this.ConvertMarkerTraceToGraphIndex(m_selectedMarker.Value - 1);
            ControlsHelper.SafeBeginInvoke(m_viewContainer, () =>
            {
                this.SetSelectMarkerX(_evmVsSymbolGraph[graph_index]);
            });
        }

        /// <summary>
        /// Same shape, applied to the equalizer impulse response graphs.
        /// </summary>
        private void EqImplGraphSelectMarkerXChanged(object sender, EventArgs e)
        {
            if (null == sender)
                return;
            int graph_index = this.ConvertMarkerTraceToGraphIndex(m_selectedMarker.Value - 1);
            ControlsHelper.SafeBeginInvoke(m_viewContainer, () =>
            {
                this.SetSelectMarkerX(_eqImplGraph[graph_index]);
            });
        }

        /// <summary>
        /// Same shape, applied to the FFT/SEM spectrum graphs.
        /// </summary>
        private void SemSpectrumGraphSelectMarkerXChanged(object sender, EventArgs e)
        {
            if (null == sender)
                return;
            int graph_index = this.ConvertMarkerTraceToGraphIndex(m_selectedMarker.Value - 1);
            ControlsHelper.SafeBeginInvoke(m_viewContainer, () =>
            {
                this.SetSelectMarkerX(_semSpectrumGraph[graph_index]);
            });
        }

        /// <summary>
        /// Same shape, applied to the flatness graphs.
        /// </summary>
        private void FlatnessGraphSelectMarkerXChanged(object sender, EventArgs e)
        {
            if (null == sender)
                return;
            int graph_index = this.ConvertMarkerTraceToGraphIndex(m_selectedMarker.Value - 1);
            ControlsHelper.SafeBeginInvoke(m_viewContainer, () =>
            {
                SetSelectMarkerX(_flatnessGraph[graph_index]);
            });
        }

        #region Setup for marker info panel
        /// <summary>
        /// SetMarkerPanelInfoInstance
        /// </summary>
        public override void SetMarkerPanelInfoInstance()
        {
            // Installs the soft panel context for markers: the MarkerPanelInfo type with its
            // constructor arguments, which are four integer arrays, the SelectTracePanelInfo type
            // and true. They are passed as a positional object array, so their order must match
            // what MarkerPanelInfo takes.
            m_viewContainer.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MarkerPanelInfo), new object[]
                {
                    new[]{58021,58023,58023,58023,58029,58030},
                    new[]{58024},
                    new[]{58022,58022,58022,58022,58022,58022,58022,58022,58022,58022,58022,58022,58022},
                    new[]{58026,58026,58026,58026,58026,58026,58026,58026,58026,58026,58026,58026,58026},
                    typeof(SelectTracePanelInfo),
                    true
                }));
        }
        #endregion

        /// <summary>
        /// to clear marker of the index
        /// </summary>
        /// <param name="index"></param>
        protected override void ClearMarker(int index)
        {
            // Turns the marker off at the same index on all four slots of every graph kind, since
            // any slot may have shown it. The index must be valid on every one of the 28 graphs.
            for (int traceNum = 0; traceNum < 4; traceNum++)
            {
                _iqPolarGraph[traceNum].Markers[index].Mode = Graph.MarkerMode.Off;
                _freqRespGraph[traceNum].Markers[index].Mode = Graph.MarkerMode.Off;
                _evmVsCarrierGraph[traceNum].Markers[index].Mode = Graph.MarkerMode.Off;
                _evmVsSymbolGraph[traceNum].Markers[index].Mode = Graph.MarkerMode.Off;
                _eqImplGraph[traceNum].Markers[index].Mode = Graph.MarkerMode.Off;
                _semSpectrumGraph[traceNum].Markers[index].Mode = Graph.MarkerMode.Off;
                _flatnessGraph[traceNum].Markers[index].Mode = Graph.MarkerMode.Off;
            }
        }

        /// <summary>
        /// RefreshMarker
        /// </summary>
        /// <param name="refreshType"></param>
        protected override void RefreshMarker(RefreshType refreshType)
        {
            // Refreshes all 28 graphs whichever view is shown. The cast between the two
            // RefreshType enums converts by underlying numeric value, not by name.
            for (int traceNum = 0; traceNum < 4; traceNum++)
            {
                _iqPolarGraph[traceNum].Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)refreshType);
                _freqRespGraph[traceNum].Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)refreshType);
                _evmVsCarrierGraph[traceNum].Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)refreshType);
                _evmVsSymbolGraph[traceNum].Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)refreshType);
                _eqImplGraph[traceNum].Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)refreshType);
                _semSpectrumGraph[traceNum].Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)refreshType);
                _flatnessGraph[traceNum].Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)refreshType);
            }
        }

        /// <summary>
        /// Updates the marker text: the marker's trace (Trace1 to Trace4) is drawn on the graph of the
        /// selected view that ConvertMarkerTraceToGraphIndex gives it.
        /// </summary>
        /// <param name="markerNum">marker index.</param>
        protected override void UpdateMarkerText(int markerNum)
        {
            // The marker type sets the header: marker number 1 reads "Mkr2 " as a normal marker
            // and "ΔMkr2 " as any other type, since the shown number is one-based.
            MarkerDepInfos.MarkerType markerType = m_markerDataHandler.GetMarkerType(markerNum);
            // The slot is looked up once here and used by whichever case of the switch below is
            // taken.
            int graphIndex = this.ConvertMarkerTraceToGraphIndex(markerNum);

            int displayMarkerIndex = markerNum + 1;
            string markerHeader;
            if (markerType == MarkerDepInfos.MarkerType.NormalMarker)
                markerHeader = "Mkr" + displayMarkerIndex.ToString() + " ";
            else
                markerHeader = "ΔMkr" + displayMarkerIndex.ToString() + " ";

            ListValue listValue = m_markerDataHandler.GetMarkerYList(markerNum);
            ListValue listValueForPoint = m_markerDataHandler.GetMarkerAbsYPosList(markerNum);
            // A trace with no result yet has no point to put the marker on.
            if (listValue.Length < 1 || listValueForPoint.Length < 1)
                return;

            // Set by the non-polar cases for the shared placement code after the switch.
            IqErrorVsSymbolGraph graph;
            // As on the single stream time graph, no triangle is drawn on the time graph.
            bool polar = true;
            string readout1;
            string readout2;
            // Each case either finishes the polar graph itself and returns, or sets graph,
            // readout1 and readout2 and breaks to the shared placement code.
            switch ((ViewSelect)m_viewSelection.Value)
            {
                case ViewSelect.IqPolar:
                    ConstellationGraph polarGraph = _iqPolarGraph[graphIndex];
                    SetMarkerPointer(polarGraph, markerNum, markerType, true);
                    SetRefNumber(polarGraph, markerNum);
                    polarGraph.Markers[markerNum].X = (double)listValueForPoint[0];
                    polarGraph.Markers[markerNum].Y = (double)listValueForPoint[1];
                    // The first line is the header plus the marker's X value with five decimals.
                    polarGraph.MarkerReadOut.FirstLineText.FormatedString = markerHeader + m_markerDataHandler.GetMarkerScpiX(markerNum).ToString("F5");
                    if (m_iqNormalize.Value)
                    {
                        polarGraph.MarkerReadOut.SecondLineText.FormatedString = "I: " + ((double)listValue[0]).ToString("F5");
                        polarGraph.MarkerReadOut.ThirdLineText.FormatedString = "Q: " + ((double)listValue[1]).ToString("F5");
                    }
                    else
                    {
                        polarGraph.MarkerReadOut.SecondLineText.FormatedString = "I: " + ((double)listValue[0] / 1000.0).ToString("F5") + "mV";
                        polarGraph.MarkerReadOut.ThirdLineText.FormatedString = "Q: " + ((double)listValue[1] / 1000.0).ToString("F5") + "mV";
                    }
                    return;
                case ViewSelect.FreqResp:
                    graph = _freqRespGraph[graphIndex];
                    // Carrier views print the subcarrier number, for example "Mkr1 10 Carr" for
                    // subcarrier 10 on a normal marker 1.
                    readout1 = markerHeader + m_markerDataHandler.GetMarkerSubCarr(markerNum).ToString() + " Carr";
                    readout2 = ((double)listValue[0]).ToString("F5") + " dB";
                    break;
                case ViewSelect.EVMvsCarrier:
                    graph = _evmVsCarrierGraph[graphIndex];
                    readout1 = markerHeader + m_markerDataHandler.GetMarkerSubCarr(markerNum).ToString() + " Carr";
                    readout2 = ((double)listValue[0]).ToString("F5") + " %";
                    break;
                case ViewSelect.SpectrumFlatness:
                    graph = _flatnessGraph[graphIndex];
                    readout1 = markerHeader + m_markerDataHandler.GetMarkerSubCarr(markerNum).ToString() + " Carr";
                    readout2 = ((double)listValue[0]).ToString("F5") + " dB";
                    break;
                case ViewSelect.EVMvsSymbol:
                    graph = _evmVsSymbolGraph[graphIndex];
                    // The graph shows a stream's or a channel's EVM, the second page of 8x8 the
                    // streams 5 to 8, as its title names them.
                    int number = graphIndex + 1 + (m_pageNum.Value == 2 && (WlanMimoType)m_mimoType.Value == WlanMimoType.WLAN_MIMOTYPE_8X8 ? 4 : 0);
                    string name = (EvmVsSymbolViewType)m_evsViewType.Value == EvmVsSymbolViewType.ByChannel ? " Chan" : " Strm";
                    readout1 = markerHeader + m_markerDataHandler.GetMarkerSymbol(markerNum).ToString() + " Symb" + name + number.ToString();
                    readout2 = ((double)listValue[0]).ToString("F5") + " %";
                    break;
                case ViewSelect.EqImpResp:
                    graph = _eqImplGraph[graphIndex];
                    polar = false;
                    // Unit is chosen from the raw seconds before the value is scaled.
                    double time = m_markerDataHandler.GetMarkerTime(markerNum);
                    // Example: 2.5e-6 s falls in the microsecond band, so the first line reads
                    // "2.500 μs" after the header. The unit string brings its own leading space.
                    string timeUnit = ConvertTimeUnit(time);
                    readout1 = markerHeader + ConvertTimeValue(time).ToString("F3") + timeUnit;
                    readout2 = ((double)listValue[0]).ToString("F5") + " dB";
                    break;
                case ViewSelect.FFT_SEM:
                    graph = _semSpectrumGraph[graphIndex];
                    // Example: 2.412e9 Hz prints as "2.41200 GHz". The frequency unit has no
                    // leading space, so one is added here.
                    double freq = m_markerDataHandler.GetMarkerScpiX(markerNum);
                    readout1 = markerHeader + ConvertFreqValue(freq).ToString("F5") + " " + ConvertFreqUnit(freq);
                    readout2 = ((double)listValue[0]).ToString("F5") + " dBm";
                    break;
                // The summaries and the channel matrix have no graph to draw a marker on.
                default:
                    return;
            }

            // Shared placement: the marker is rebound to the graph's first trace, its pointer and
            // reference number are set, and X comes from the symbol-axis position while Y comes
            // from the position list's first entry.
            graph.Markers[markerNum].TraceData = graph.Traces[0];
            SetMarkerPointer(graph, markerNum, markerType, polar);
            SetRefNumber(graph, markerNum);
            graph.Markers[markerNum].X = m_markerDataHandler.GetMarkerXSymbol(markerNum);
            graph.Markers[markerNum].Y = (double)listValueForPoint[0];
            graph.MarkerReadOut.FirstLineText.FormatedString = readout1;
            graph.MarkerReadOut.SecondLineText.FormatedString = readout2;
        }

        /// <summary>
        /// Maps a marker's trace number (1 to 4) to a graph slot 0 to 3, choosing a table by view,
        /// radio standard and MIMO type. Any trace or combination not listed below keeps the
        /// default slot 0.
        /// </summary>
        private int ConvertMarkerTraceToGraphIndex(int markerNum)
        {
            int graphIndex = 0;
            // markerNum is zero-based here and must be within the trace index array.
            int traceIndex = this.m_currentMarkerTraceIndexArray[markerNum].Value;
            WlanMimoType mimotype = (WlanMimoType)m_mimoType.Value;
            ViewSelect viewType = (ViewSelect)m_viewSelection.Value;
            WLANRadioStandard radioStd = (WLANRadioStandard)m_radioStd.Value;

            // Summary view, Auto standards: traces 2 and 3 swap slots, so trace 1 goes to slot 0,
            // trace 2 to slot 2, trace 3 to slot 1 and trace 4 to slot 3.
            if (ViewSelect.BasicEvmSummary == viewType)
            {
                switch (radioStd)
                {
                    case WLANRadioStandard.AutoWlanAny:
                    case WLANRadioStandard.AutoWlan://all use the 4x4 
                        {
                            switch (traceIndex)
                            {
                                case 1:
                                    graphIndex = 0;
                                    break;
                                case 2:
                                    graphIndex = 2;
                                    break;
                                case 3:
                                    graphIndex = 1;
                                    break;
                                case 4:
                                    graphIndex = 3;
                                    break;
                                default: break;
                            }
                        }
                        break;
                    default: //802.11n
                        {
                            // For 2x2 only traces 1 and 3 have slots, 0 and 1; traces 2 and 4 fall
                            // back to slot 0.
                            if (mimotype == WlanMimoType.Mimo2x2) //2x2
                            {
                                switch (traceIndex)
                                {
                                    case 1:
                                        graphIndex = 0;
                                        break;
                                    case 3:
                                        graphIndex = 1;
                                        break;
                                    default: break;
                                }
                            }
                            else if (mimotype == WlanMimoType.Mimo3x3)//3x3
                            {
                                // 3x3 uses the same swap without trace 4, which falls back to slot
                                // 0.
                                switch (traceIndex)
                                {
                                    case 1:
                                        graphIndex = 0;
                                        break;
                                    case 2:
                                        graphIndex = 2;
                                        break;
                                    case 3:
                                        graphIndex = 1;
                                        break;
                                    default: break;
                                }
                            }
                                //4x4 6x6 8x8
                            else if (mimotype == WlanMimoType.Mimo4x4 || mimotype == WlanMimoType.Mimo6x6 || mimotype == WlanMimoType.Mimo8x8)
                            {
                                // 4x4, 6x6 and 8x8 share the Auto table, so on page 2 of 8x8 the
                                // same four slots are reused.
                                switch (traceIndex)
                                {
                                    case 1:
                                        graphIndex = 0;
                                        break;
                                    case 2:
                                        graphIndex = 2;
                                        break;
                                    case 3:
                                        graphIndex = 1;
                                        break;
                                    case 4:
                                        graphIndex = 3;
                                        break;
                                    default: break;
                                }
                            }
                        }
                        break;
                }
            }
            else if (ViewSelect.TxVsFrequencyReceiver == viewType || ViewSelect.AllCarriers == viewType ||
                ViewSelect.ImpulseResponse == viewType || ViewSelect.Equalizer == viewType)
            {
                switch (radioStd)
                {
                    case WLANRadioStandard.AutoWlan:
                    case WLANRadioStandard.AutoWlanAny://all use the 4x4 
                        {
                            // Integer division pairs the traces: traces 1 and 2 give slot 0,
                            // traces 3 and 4 give slot 1.
                            if (viewType == ViewSelect.ImpulseResponse)
                            {
                                graphIndex = (traceIndex - 1) / 2;
                            }
                            else//TxVsFrequencyReceiver AllCarriers Equalizer
                            {
                                // The other views of this group use the swap table, in which trace
                                // 4 maps to slot 3.
                                if (traceIndex == 1 || traceIndex == 4)
                                {
                                    graphIndex = traceIndex - 1;
                                }
                                else if (traceIndex == 2)
                                {
                                    graphIndex = 2;
                                }
                                else if (traceIndex == 3)
                                {
                                    graphIndex = 1;
                                }
                            }
                            break;
                        }
                    default: //802.11n
                        {
                            // 2x2 and 3x3 map trace n to slot n - 1 in order. A trace beyond the
                            // stream count returns slot 0 at once; for example, trace 3 on 2x2
                            // gives 0, not 2.
                            if (mimotype == WlanMimoType.Mimo2x2)
                            {
                                graphIndex = traceIndex - 1;
                                if (traceIndex >= 3) return 0;
                            }
                            else if (mimotype == WlanMimoType.Mimo3x3)
                            {
                                graphIndex = traceIndex - 1;
                                if (traceIndex >= 4) return 0;
                            }
                            else if (mimotype == WlanMimoType.Mimo4x4 || mimotype == WlanMimoType.Mimo6x6 || mimotype == WlanMimoType.Mimo8x8)
                            {
                                // 4x4, 6x6 and 8x8 use the same swap of traces 2 and 3 as the Auto
                                // case.
                                if (traceIndex == 1 || traceIndex == 4)
                                {
                                    graphIndex = traceIndex - 1;
                                }
                                else if (traceIndex == 2)
                                {
                                    graphIndex = 2;
                                }
                                else if (traceIndex == 3)
                                {
                                    graphIndex = 1;
                                }
                            }
                        }
                        break;
                }
            }
            else if (ViewSelect.EvmPerSymbol == viewType || ViewSelect.Flatness == viewType)
            {
                // These views use the swap table for every standard and MIMO type.
                if (traceIndex == 1 || traceIndex == 4)
                {
                    graphIndex = traceIndex - 1;
                }
                else if (traceIndex == 2)
                {
                    graphIndex = 2;
                }
                else if (traceIndex == 3)
                {
                    graphIndex = 1;
                }
            }
            return graphIndex;
        }

        /// <summary>
        /// Names the display unit for a time in seconds by magnitude. Zero or above 1 stays in s,
        /// above 1e-3 is ms, above 1e-6 is μs, and anything smaller is ns. ConvertTimeValue tests
        /// the same bounds, and the two must stay in step for value and unit to agree.
        /// </summary>
        private string ConvertTimeUnit(double val)
        {
            string strTimeUnit = "";
            double tmp = Math.Abs(val);
            // Zero is kept in seconds rather than falling through to ns. The bounds are exclusive,
            // so exactly 1.0 lands in ms.
            if (tmp == 0 || tmp > 1.0)
            {
                strTimeUnit = " s";
            }
            else if (tmp > (1e-3))
            {
                strTimeUnit = " ms";
            }
            else if (tmp > (1e-6))
            {
                strTimeUnit = " μs";
            }
            else
            {
                strTimeUnit = " ns";
            }
            return strTimeUnit;
        }
        /// <summary>
        /// Scales a frequency in Hz to GHz, MHz or kHz by magnitude, keeping the sign. The bounds
        /// are inclusive, so 1e6 gives 1 and 999 stays 999. ConvertFreqUnit must use the same
        /// thresholds.
        /// </summary>
        private double ConvertFreqValue(double val)
        {
            double result = 0;
            if (Math.Abs(val) >= (1e9))
            {
                result = val / (1e9);
            }
            else if (Math.Abs(val) >= (1e6))
            {
                result = val / (1e6);
            }
            else if (Math.Abs(val) >= (1e3))
            {
                result = val / (1e3);
            }
            else
            {
                result = val;
            }
            return result;
        }
        /// <summary>
        /// Gives the unit text for the bands of ConvertFreqValue; for example, 5e3 gives "kHz" and
        /// -2e9 gives "GHz".
        /// </summary>
        private string ConvertFreqUnit(double val)
        {
            string strFreqUnit = "";
            if (Math.Abs(val) >= (1e9))
            {
                strFreqUnit = "GHz";
            }
            else if (Math.Abs(val) >= (1e6))
            {
                strFreqUnit = "MHz";
            }
            else if (Math.Abs(val) >= (1e3))
            {
                strFreqUnit = "kHz";
            }
            else
            {
                strFreqUnit = "Hz";
            }
            return strFreqUnit;
        }
        /// <summary>
        /// Scales seconds into the unit that ConvertTimeUnit names: 1.0 is not above 1, so it
        /// becomes 1000 (ms), and -2e-9 becomes -2 (ns).
        /// </summary>
        private double ConvertTimeValue(double val)
        {
            double result = 0;
            double tmp = Math.Abs(val);
            if (tmp == 0 || tmp > 1.0)
            {
                result = val;
            }
            else if (tmp > (1e-3))
            {
                result = val / (1e-3);
            }
            else if (tmp > (1e-6))
            {
                result = val / (1e-6);
            }
            else
            {
                result = val / (1e-9);
            }
            return result;
        }
    }
}
