using System;
using System.Collections.Generic;
using Agilent.SA.Measurements.WlanEvm;

namespace Agilent.SA.Measurements.WlanEvmMimo {
    using Utilities = Agilent.SA.Measurements.WlanEvm.Utilities;
    [System.ComponentModel.DesignerCategory("")]
    public class WLANEvmMimoViewContainer : Agilent.SA.Measurements.WlanEvm.WlanEvmViewContainer {

        private Keysight.SA.Data.IEnumParameter m_mimoType = null;
        /// <summary>
        /// Number of channels in the test setup
        /// </summary>
        public const int CHANNEL_NUMBER_MAX = 8;
        /// <summary>
        /// Number of streams in the test setup
        /// </summary>
        public const int STREAM_NUMBER_MAX = 8;

        public const int SEG2_CHANNEL_NUMBER_MAX = 4;
        public const int SEG2_STREAM_NUMBER_MAX = 4;

        /// <summary>
        /// Enumeration for view type
        /// </summary>
        public enum CURR_VIEW {NonT80_2x2, NonT80_3x3, NonT80_4x4, NonT80_8x8, NonT80_8x8p2, T80_1x1, T80_2x2, T80_4x4, T80_4x4p2 };

        private static readonly int[][] RINX_IN_GRAPH = new int[][]       
        { new int[] { 0, 1, 0, 0 },       // 0 streams/chann/seg per display for IqPolar
                   new int[] { 0, 1, 2, 0 }, // 1  stream/chann/seg per display for IqPolar
                   new int[] { 0, 1, 2, 3 }, // 2  stream/chann/seg per display for IqPolar
                   new int[] { 0, 1, 2, 3 }, // 3 stream/chann/seg per display for IqPolar
                   new int[] { 4, 5, 6, 7 }, // 4 stream/chann/seg per display for IqPolar
                   new int[] { 0, 0, 0, 0 }, // 5 siso 80p80: no valid streams/chann
                   new int[] { 0, 1, 0, 1 }, // 6 stream/chann/seg per display for IqPolar
                   new int[] { 0, 1, 2, 3 }, // 7 stream/chann/seg per display for IqPolar
                   new int[] { 0, 1, 2, 3 }, // 8 stream/chann/seg per display for IqPolar
                 };

        private static readonly int[][] SEGINX_IN_GRAPH = new int[][]
        { new int[] { 1, 1, 1, 1 },       // 0 seg per display for IqPolar
                   new int[] { 1, 1, 1, 1 }, // 1 seg per display for IqPolar
                   new int[] { 1, 1, 1, 1 }, // 2 seg per display for IqPolar
                   new int[] { 1, 1, 1, 1 }, // 3 seg per display for IqPolar
                   new int[] { 1, 1, 1, 1 }, // 4 seg per display for IqPolar
                   new int[] { 1, 2, 1, 1 }, // 5 seg1, seg2
                   new int[] { 1, 1, 2, 2 }, // 6 seg1, seg1, seg2, seg2
                   new int[] { 1, 1, 1, 1 }, // 7 seg per display for IqPolar
                   new int[] { 2, 2, 2, 2 } // 8 seg2 per display for IqPolar
                 };

        private Keysight.SA.Data.IIntParameter m_selectedWindow = null;
        private string m_resultArrayName = "";
        private int m_resultArrayIndex;
        private int[] result_index = new int[4];
        private int[] seg_index = new int[] { 1, 1, 1, 1 };

        private Keysight.SA.Data.IntParameter m_viewPageNumber = null;
        
        private Keysight.SA.Data.EnumParameter m_evsViewtype = null;

        /// <summary>
        /// Freq Resp Data parameters
        /// </summary>
        private Keysight.SA.Data.IIntParameterArray m_freqRespStreamArray = null;
        /// <summary>
        /// Freq Resp Data parameters
        /// </summary>
        private Keysight.SA.Data.IIntParameterArray m_freqRespChanArray = null;
        /// <summary>
        /// Freq Resp Data parameters
        /// </summary>
        private Keysight.SA.Data.IIntParameterArray m_freqRespSegArray = null;

        /// <summary>
        /// Equalizer Impulse Resp Data parameters
        /// </summary>
        private Keysight.SA.Data.IIntParameterArray m_eqImpRespStreamArray = null;
        /// <summary>
        /// Equalizer Impulse Resp Data parameters
        /// </summary>
        private Keysight.SA.Data.IIntParameterArray m_eqImpRespChanArray = null;
        /// <summary>
        /// Equalizer Impulse Resp Data parameters
        /// </summary>
        private Keysight.SA.Data.IIntParameterArray m_eqImpRespSegArray = null;

        private WlanMimoIqPolarGraphResult[] _iqPolarGraphResultStrm = null;
        /// <summary>
        /// I/Q Polar Graph Results
        /// </summary>
        public WlanMimoIqPolarGraphResult[] IQPolarGraphResultStrm { get { return _iqPolarGraphResultStrm; } }

        private WlanMimo2x2EvmResultSummary _iqPolar2x2StrmSummray = null;
        /// <summary>
        /// I/Q Polar 2x2 Streams Summary
        /// </summary>
        public WlanMimo2x2EvmResultSummary IQPolarNumericResultStrm { get { return _iqPolar2x2StrmSummray; } }

        private WlanMimoEvmResultSummary _iqPolarNumericStrmResult = null;
        /// <summary>
        /// I/Q Polar Streams Summary, SISO2@2x2, SISO4@4x4 or MIMO2x2@4x4
        /// </summary>
        public WlanMimoEvmResultSummary IQPolarNumericStrmResult { get { return _iqPolarNumericStrmResult; } }

        private WlanMimoEvmResultSummary _iqPolarNumericChanResult = null;
        /// <summary>
        /// I/Q Polar Channels Summary
        /// </summary>
        public WlanMimoEvmResultSummary IQPolarNumericChanResult { get { return _iqPolarNumericChanResult; } }

        private WlanMimoTraceStrmXChXGraph[] _freqRespGraphResult = null;
        /// <summary>
        /// Frequency Response Results
        /// </summary>
        public WlanMimoTraceStrmXChXGraph[] FreqRespGraphResult { get { return _freqRespGraphResult; } }

        private WlanMimoTraceStrmXChXGraph[] _evmVsCarrierGraphResultStrm = null;
        /// <summary>
        /// EVM vs. Carrier Results of Streams
        /// </summary>
        public WlanMimoTraceStrmXChXGraph[] EvmVsCarrierGraphResultStrm { get { return _evmVsCarrierGraphResultStrm; } }

        private WlanMimoTraceStrmXChXGraph[] _evmVsSymbolGraphResult = null;
        /// <summary>
        /// EVM vs. Symbol Results
        /// </summary>
        public WlanMimoTraceStrmXChXGraph[] EvmVsSymbolGraphResult { get { return _evmVsSymbolGraphResult; } }

        private WlanChanMatrixResultsMimo _channelMatrixMimoTextResult = null;
        /// <summary>
        /// Channel Matrix
        /// </summary>
        public WlanChanMatrixResultsMimo ChannelMatrixMimoTextResult { get { return _channelMatrixMimoTextResult; } }
        
        private WlanChanMatrixResultsMimo _channelMatrixMimoTextResultWin2 = null;
        /// <summary>
        /// Channel Matrix Second Window
        /// </summary>
        public WlanChanMatrixResultsMimo ChannelMatrixMimoTextResultWin2 { get { return _channelMatrixMimoTextResultWin2; } }

        private WlanNumericResultsMimoMetric _streamSummaryResult = null;
        /// <summary>
        /// Stream Summary Results
        /// </summary>
        public WlanNumericResultsMimoMetric StreamSummaryResult { get { return _streamSummaryResult; } }

        private WlanNumericResultsMimoMetric _streamSummaryResultWin2 = null;
        /// <summary>
        /// Stream Summary Results Second Window
        /// </summary>
        public WlanNumericResultsMimoMetric StreamSummaryResultWin2 { get { return _streamSummaryResultWin2; } }

        private WlanNumericResultsMimoMetric _channelSummaryResult = null;
        /// <summary>
        /// Channel Summary Results
        /// </summary>
        public WlanNumericResultsMimoMetric ChannelSummaryResult { get { return _channelSummaryResult; } }

        private WlanNumericResultsMimoMetric _channelSummaryResultWin2 = null;
        /// <summary>
        /// Channel Summary Results Second Window
        /// </summary>
        public WlanNumericResultsMimoMetric ChannelSummaryResultWin2 { get { return _channelSummaryResultWin2; } }

        private Agilent.SA.Measurements.WlanEvm.WlanBurstInfoControl _burstInfoResult = null;
        /// <summary>
        /// Burst Info Results
        /// </summary>
        public Agilent.SA.Measurements.WlanEvm.WlanBurstInfoControl BurstInfoResult { get { return _burstInfoResult; } }

        private Agilent.SA.Measurements.WlanEvm.HTLSigControl _htlSigInfoResult = null;
        public Agilent.SA.Measurements.WlanEvm.HTLSigControl HTLSigInfoResult { get { return _htlSigInfoResult; } }

        private Agilent.SA.Measurements.WlanEvm.AcVHTLSigControl _acVHTLSigInfoResult = null;
        public Agilent.SA.Measurements.WlanEvm.AcVHTLSigControl AcVHTSigInfoResult { get { return _acVHTLSigInfoResult; } }

        private Agilent.SA.Measurements.WlanEvm.AxHELSigControl _axVHTLSigInfoResult = null;
        public Agilent.SA.Measurements.WlanEvm.AxHELSigControl AxVHTSigInfoResult { get { return _axVHTLSigInfoResult; } }

        private Agilent.SA.Measurements.WlanEvm.UserInfoSummaryControl _userInfoResult = null;
        /// <summary>
        /// User Summary Info Results
        /// </summary>
        public Agilent.SA.Measurements.WlanEvm.UserInfoSummaryControl UserInfoResult { get { return _userInfoResult; } }

        private Agilent.SA.Measurements.WlanEvm.SigBUserInfoControl _sigBUserInfoResult = null;
        public Agilent.SA.Measurements.WlanEvm.SigBUserInfoControl SigBUserInfoResult { get { return _sigBUserInfoResult; } }
        private Agilent.SA.Measurements.WlanEvm.SigBCommonInfoControl _sigBCommonInfoResult = null;
        public Agilent.SA.Measurements.WlanEvm.SigBCommonInfoControl SigBCommonInfoResult { get { return _sigBCommonInfoResult; } }

        private WlanMimoTraceStrmXChXGraph[] _eqImpRespGraphResult = null;
        /// <summary>
        /// Equalizer Impulse Response Results
        /// </summary>
        public WlanMimoTraceStrmXChXGraph[] EqImpRespGraphResult { get { return _eqImpRespGraphResult; } }

        private WlanMimoTraceStrmXChXGraph[] _fftSemResultChan = null;
        /// <summary>
        /// FFT SEM Results
        /// </summary>
        public WlanMimoTraceStrmXChXGraph[] FftSemResultChan { get { return _fftSemResultChan; } }

        private WlanMimoTraceStrmXChXGraph[] _flatnessResult = null;
        /// <summary>
        /// Spect Flatness Results
        /// </summary>
        public WlanMimoTraceStrmXChXGraph[] FlatnessResult { get { return _flatnessResult; } }

        /// <summary>
        /// Constructor
        /// </summary>
        public WLANEvmMimoViewContainer(Agilent.SA.Application.IMeasurement theMeas, Agilent.SA.Application.Controls.IApplicationView parentView)
             : base(theMeas, parentView) {
            m_parentMeas = (Agilent.SA.Measurements.WlanEvm.WlanEvmMeasurement)theMeas;
            m_data = m_parentMeas.DataDictionary;
            this.Name = "WlanEvmMimoViewContainer";
        }

        protected override Agilent.SA.Measurements.WlanEvm.WlanEVMMarkerUIHandler CreateMarkerUIHandlerInstance() {
            return new WlanMimoEVMMarkerUIHandler(m_data, this, this.m_parentMeas.MarkerDataHandler);
        }

        protected override void Dispose(bool disposing) {
            if (disposing) {
                int idx;

                for (idx = 0; idx < SEG2_CHANNEL_NUMBER_MAX; idx++) {
                    _iqPolarGraphResultStrm[idx].ControlInactivate();
                    _evmVsCarrierGraphResultStrm[idx].ControlInactivate();
                    _evmVsSymbolGraphResult[idx].ControlInactivate();
                    _freqRespGraphResult[idx].ControlInactivate();
                    _eqImpRespGraphResult[idx].ControlInactivate();
                    _flatnessResult[idx].ControlInactivate();
                    _fftSemResultChan[idx].ControlInactivate();
                }
                _iqPolar2x2StrmSummray.ControlInactivate();
                _iqPolarNumericStrmResult.ControlInactivate();
                _iqPolarNumericChanResult.ControlInactivate();

                _channelMatrixMimoTextResult.ControlInactivate();
                _channelMatrixMimoTextResultWin2.ControlInactivate();
                _streamSummaryResult.ControlInactivate();
                _streamSummaryResultWin2.ControlInactivate();
                _channelSummaryResult.ControlInactivate();
                _channelSummaryResultWin2.ControlInactivate();
                _burstInfoResult.ControlInactivate();
                _htlSigInfoResult.ControlInactivate();
                _acVHTLSigInfoResult.ControlInactivate();
                _userInfoResult.ControlInactivate();
                _sigBUserInfoResult.ControlInactivate();
                _sigBCommonInfoResult.ControlInactivate(); 

                for (idx = 0; idx < SEG2_CHANNEL_NUMBER_MAX; idx++) {
                    _iqPolarGraphResultStrm[idx].Dispose();
                    _iqPolarGraphResultStrm[idx] = null;

                    _evmVsCarrierGraphResultStrm[idx].Dispose();
                    _evmVsCarrierGraphResultStrm[idx] = null;

                    _evmVsSymbolGraphResult[idx].Dispose();
                    _evmVsSymbolGraphResult[idx] = null;

                    _freqRespGraphResult[idx].Dispose();
                    _freqRespGraphResult[idx] = null;

                    _eqImpRespGraphResult[idx].Dispose();
                    _eqImpRespGraphResult[idx] = null;

                    _flatnessResult[idx].Dispose();
                    _flatnessResult[idx] = null;

                    _fftSemResultChan[idx].Dispose();
                    _fftSemResultChan[idx] = null;
                }

                _iqPolar2x2StrmSummray.Dispose();
                _iqPolar2x2StrmSummray = null;

                _iqPolarNumericStrmResult.Dispose();
                _iqPolarNumericStrmResult = null;

                _iqPolarNumericChanResult.Dispose();
                _iqPolarNumericChanResult = null;

                _channelMatrixMimoTextResult.Dispose();
                _channelMatrixMimoTextResult = null;

                _channelMatrixMimoTextResultWin2.Dispose();
                _channelMatrixMimoTextResultWin2 = null;

                _streamSummaryResult.Dispose();
                _streamSummaryResult = null;

                _streamSummaryResultWin2.Dispose();
                _streamSummaryResultWin2 = null;

                _channelSummaryResult.Dispose();
                _channelSummaryResult = null;

                _channelSummaryResultWin2.Dispose();
                _channelSummaryResultWin2 = null;

                _burstInfoResult.Dispose();
                _burstInfoResult = null;

                _htlSigInfoResult.Dispose();
                _htlSigInfoResult = null;

                _acVHTLSigInfoResult.Dispose();
                _acVHTLSigInfoResult = null;

                _userInfoResult.Dispose();
                _userInfoResult = null;

                _sigBUserInfoResult.Dispose();
                _sigBUserInfoResult = null;

                _sigBCommonInfoResult.Dispose();
                _sigBCommonInfoResult = null;

            }
            base.Dispose(disposing);
        }

        void SwitchLayout() {
            int graph_count = 2;  // WLAN_MIMOTYPE_2X2
            int graph_index = 0;
            GetGraphInfo(ref graph_count, ref graph_index);

            switch (m_viewSwitch.Value) {
                case ViewSelect.FreqResp:
                    if ((Agilent.SA.Types.WlanMimoType)m_mimoType.Value == Agilent.SA.Types.WlanMimoType.WLAN_MIMOTYPE_1X1)
                        ShowDualFreqRespLayout();
                    else ShowQuadFreqRespLayout();
                    break;

                case ViewSelect.EqImpResp:
                    if ((Agilent.SA.Types.WlanMimoType)m_mimoType.Value == Agilent.SA.Types.WlanMimoType.WLAN_MIMOTYPE_1X1)
                        ShowDualEqImpRespLayout();
                    else ShowQuadEqImpRespLayout();
                    break;

                default:
                case ViewSelect.IqPolar:
                    if (graph_index == (int)CURR_VIEW.T80_1x1) ShowTwo80SisoIqPolarLayout();
                    else if (graph_index == (int)CURR_VIEW.NonT80_2x2) ShowMimo2x2IqPolarLayout();
                    else if (graph_index == (int)CURR_VIEW.NonT80_3x3) ShowMimo3x3IqPolarLayout();
                    else ShowMimo4x4IqPolarLayout(); 
                    break;
                case ViewSelect.EVMvsCarrier:
                    if (graph_count == 2)
                        ShowMimoDualEvmVsCarrierLayout();
                    else if (graph_count == 3)
                        ShowMimoTripleEvmVsCarrierLayout();
                    else
                        ShowMimoQuadEvmVsCarrierLayout();
                    break;
                case ViewSelect.EVMvsSymbol:
                    if (graph_count == 2)
                        ShowMimoDualEvmVsSymbolLayout();
                    else if (graph_count == 3)
                        ShowMimoTripleEvmVsSymbolLayout();
                    else
                        ShowMimoQuadEvmVsSymbolLayout();
                    break;
                case ViewSelect.FFT_SEM:
                    if (!Utilities.IsTwo80(m_radioStd))
                    {
                        if ((Agilent.SA.Types.WlanMimoType)m_mimoType.Value == Agilent.SA.Types.WlanMimoType.WLAN_MIMOTYPE_2X2)
                            ShowDualFftSemLayout();
                        else if ((Agilent.SA.Types.WlanMimoType)m_mimoType.Value == Agilent.SA.Types.WlanMimoType.WLAN_MIMOTYPE_3X3)
                            ShowTripleFftSemLayout();
                        else
                            ShowQuadFftSemLayout();
                    }
                    else
                    {
                        if ((Agilent.SA.Types.WlanMimoType)m_mimoType.Value == Agilent.SA.Types.WlanMimoType.WLAN_MIMOTYPE_1X1)
                            ShowSingleFftSemLayout();
                        else if ((Agilent.SA.Types.WlanMimoType)m_mimoType.Value == Agilent.SA.Types.WlanMimoType.WLAN_MIMOTYPE_2X2)
                            ShowDualFftSemLayout();
                        else if ((Agilent.SA.Types.WlanMimoType)m_mimoType.Value == Agilent.SA.Types.WlanMimoType.WLAN_MIMOTYPE_4X4)
                            ShowQuadFftSemLayout();
                    }
                    break;
                case ViewSelect.SpectrumFlatness:
                    if (graph_count == 2)
                        ShowDualFlatnessLayout();
                    else if (graph_count == 3)
                        ShowTripleFlatnessLayout();
                    else if (graph_count == 4)
                        ShowQuadFlatnessLayout();
                    break;
                case ViewSelect.ChannelMatrix:
                    if ((graph_index == (int)CURR_VIEW.T80_4x4) ||
                        (graph_index == (int)CURR_VIEW.T80_4x4p2))
                        ShowDualChannelMatrixLayout();
                    else
                        ShowSingleChannelMatrixLayout();
                    break;
                case ViewSelect.StreamSummary:
                    if ((graph_index == (int)CURR_VIEW.NonT80_8x8) ||
                        (graph_index == (int)CURR_VIEW.NonT80_8x8p2) ||
                        (graph_index == (int)CURR_VIEW.T80_4x4) ||
                        (graph_index == (int)CURR_VIEW.T80_4x4p2))
                        ShowDualStreamSummaryLayout();
                    else
                        ShowSingleStreamSummaryLayout();
                    break;
                case ViewSelect.ChannelSummary:
                    if ((graph_index == (int)CURR_VIEW.NonT80_8x8) ||
                        (graph_index == (int)CURR_VIEW.NonT80_8x8p2) ||
                        (graph_index == (int)CURR_VIEW.T80_4x4) ||
                        (graph_index == (int)CURR_VIEW.T80_4x4p2))
                        ShowDualChannelSummaryLayout();
                    else
                        ShowSingleChannelSummaryLayout();
                    break;
                case ViewSelect.BurstInfo:
                    ShowBurstInfoLayout();
                    break;
                case ViewSelect.UserInfo:
                    if (m_radioStd.Value == Agilent.SA.Types.WLANRadioStandard.WLANStandard_80211_AX_HE20 ||
                    m_radioStd.Value == Agilent.SA.Types.WLANRadioStandard.WLANStandard_80211_AX_HE40 ||
                    m_radioStd.Value == Agilent.SA.Types.WLANRadioStandard.WLANStandard_80211_AX_HE80 ||
                    m_radioStd.Value == Agilent.SA.Types.WLANRadioStandard.WLANStandard_80211_AX_HE80P80 ||
                    m_radioStd.Value == Agilent.SA.Types.WLANRadioStandard.WLANStandard_80211_AX_HE160 ||
                    m_radioStd.Value == Agilent.SA.Types.WLANRadioStandard.WLANStandard_80211_AC_VHT20 ||
                    m_radioStd.Value == Agilent.SA.Types.WLANRadioStandard.WLANStandard_80211_AC_VHT40 ||
                    m_radioStd.Value == Agilent.SA.Types.WLANRadioStandard.WLANStandard_80211_AC_VHT80 ||
                    m_radioStd.Value == Agilent.SA.Types.WLANRadioStandard.WLANStandard_80211_AC_VHT160 ||
                    m_radioStd.Value == Agilent.SA.Types.WLANRadioStandard.WLANStandard_80211_N_HT80P80)
                        ShowUserInfoLayout();
                    break;
            }
        }

        private void GetGraphInfo(ref int graph_count, ref int graph_index) {
            graph_count = 2;
            graph_index = 0;

            if (!Utilities.IsTwo80(m_radioStd))
            {
                    if ((Agilent.SA.Types.WlanMimoType)m_mimoType.Value == Agilent.SA.Types.WlanMimoType.WLAN_MIMOTYPE_2X2)
                    {
                        graph_count = 2;
                        graph_index = (int)CURR_VIEW.NonT80_2x2;
                    }
                    else if ((Agilent.SA.Types.WlanMimoType)m_mimoType.Value == Agilent.SA.Types.WlanMimoType.WLAN_MIMOTYPE_3X3)
                    {
                        graph_count = 3;
                        graph_index = (int)CURR_VIEW.NonT80_3x3;
                    }
                    else if ((Agilent.SA.Types.WlanMimoType)m_mimoType.Value == Agilent.SA.Types.WlanMimoType.WLAN_MIMOTYPE_4X4)
                    {
                        graph_count = 4;
                        graph_index = (int)CURR_VIEW.NonT80_4x4;
                    }
                    else if ((Agilent.SA.Types.WlanMimoType)m_mimoType.Value == Agilent.SA.Types.WlanMimoType.WLAN_MIMOTYPE_8X8)
                    {
                        graph_count = 4;
                        if (m_viewPageNumber.Value == 1)
                            graph_index = (int)CURR_VIEW.NonT80_8x8;
                        else
                            graph_index = (int)CURR_VIEW.NonT80_8x8p2;
                    }
            }
            else
            {
                    if ((Agilent.SA.Types.WlanMimoType)m_mimoType.Value == Agilent.SA.Types.WlanMimoType.WLAN_MIMOTYPE_1X1)
                    {
                        graph_count = 2;
                        graph_index = (int)CURR_VIEW.T80_1x1;
                    }
                    else if ((Agilent.SA.Types.WlanMimoType)m_mimoType.Value == Agilent.SA.Types.WlanMimoType.WLAN_MIMOTYPE_2X2)
                    {
                        graph_count = 4;
                        graph_index = (int)CURR_VIEW.T80_2x2;
                    }
                    else if ((Agilent.SA.Types.WlanMimoType)m_mimoType.Value == Agilent.SA.Types.WlanMimoType.WLAN_MIMOTYPE_4X4)
                    {
                        graph_count = 4;
                        if (m_viewPageNumber.Value == 1)
                            graph_index = (int)CURR_VIEW.T80_4x4;
                        else
                            graph_index = (int)CURR_VIEW.T80_4x4p2;
                    }
            }

        }
        protected override void AddDisplays() {
            base.UseSplitterLayout();
           
            _iqPolarGraphResultStrm = new WlanMimoIqPolarGraphResult[SEG2_CHANNEL_NUMBER_MAX];
            for (int i = 0; i < SEG2_CHANNEL_NUMBER_MAX; i++) {
                _iqPolarGraphResultStrm[i] = new WlanMimoIqPolarGraphResult(m_parentMeas);
                _iqPolarGraphResultStrm[i].FixedStreamIndex = i;
                _iqPolarGraphResultStrm[i].BackColor = System.Drawing.Color.White;
                _iqPolarGraphResultStrm[i].PolarGraph.CScale.YCoordinate = Xsa.Presentation.DrawEngineBase.YCoordType.Imag;
                _iqPolarGraphResultStrm[i].ControlActivate();
               
            }

            _iqPolar2x2StrmSummray = new WlanMimo2x2EvmResultSummary(m_parentMeas);
            _iqPolar2x2StrmSummray.ControlActivate();

            _iqPolarNumericStrmResult = new WlanMimoEvmResultSummary(m_parentMeas, SEG2_CHANNEL_NUMBER_MAX, SEG2_STREAM_NUMBER_MAX, false);
            _iqPolarNumericChanResult = new WlanMimoEvmResultSummary(m_parentMeas, SEG2_CHANNEL_NUMBER_MAX, SEG2_STREAM_NUMBER_MAX, true);
          
            _iqPolarNumericStrmResult.ControlActivate();
            _iqPolarNumericChanResult.ControlActivate();

            _freqRespGraphResult = new WlanMimoTraceStrmXChXGraph[SEG2_CHANNEL_NUMBER_MAX];
            for (int i = 0; i < SEG2_CHANNEL_NUMBER_MAX; i++)
            {
                _freqRespGraphResult[i] = new WlanMimoTraceStrmXChXGraph(m_parentMeas, WlanMimoTraceStrmXChXGraph.ViewType.FrequencyResponse,
                NameStrings.TraceStrmChListArray_ + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FREQRESP], i);
                _freqRespGraphResult[i].NextWindowOrder = i + 1;
                _freqRespGraphResult[i].ControlActivate();
            }

            _evmVsCarrierGraphResultStrm = new WlanMimoTraceStrmXChXGraph[SEG2_CHANNEL_NUMBER_MAX];
            for (int i = 0; i < SEG2_CHANNEL_NUMBER_MAX; i++)
            {
                _evmVsCarrierGraphResultStrm[i] = new WlanMimoTraceStrmXChXGraph(m_parentMeas, WlanMimoTraceStrmXChXGraph.ViewType.EvmVsCarrier,
                NameStrings.TraceStrmChListArray_ + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMCARRIER], i);
                _evmVsCarrierGraphResultStrm[i].NextWindowOrder = i + 1;
                _evmVsCarrierGraphResultStrm[i].ControlActivate();
            }

            _evmVsSymbolGraphResult = new WlanMimoTraceStrmXChXGraph[SEG2_CHANNEL_NUMBER_MAX];
            for (int i = 0; i < SEG2_CHANNEL_NUMBER_MAX; i++)
            {
                _evmVsSymbolGraphResult[i] = new WlanMimoTraceStrmXChXGraph(m_parentMeas, WlanMimoTraceStrmXChXGraph.ViewType.EvmVsSymbol,
                NameStrings.TraceStrmChListArray_ + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL], i);
                _evmVsSymbolGraphResult[i].NextWindowOrder = i + 1;
                _evmVsSymbolGraphResult[i].ControlActivate();
            }

            _channelMatrixMimoTextResult = new WlanChanMatrixResultsMimo(m_parentMeas, CHANNEL_NUMBER_MAX, false);
            _channelMatrixMimoTextResult.Caption = "Channel Matrix";
            _channelMatrixMimoTextResult.Name = "ChanMatrixTextResult";
            _channelMatrixMimoTextResult.ControlActivate();

            _channelMatrixMimoTextResultWin2 = new WlanChanMatrixResultsMimo(m_parentMeas, SEG2_CHANNEL_NUMBER_MAX, true);
            _channelMatrixMimoTextResultWin2.Caption = "Channel Matrix";
            _channelMatrixMimoTextResultWin2.Name = "ChanMatrixTextResultWin2";
            _channelMatrixMimoTextResultWin2.ControlActivate();

            _streamSummaryResult = new WlanNumericResultsMimoMetric(m_parentMeas, false, false);
            _streamSummaryResult.Name = "StreamSummaryResult";
            _streamSummaryResult.ControlActivate();

            _streamSummaryResultWin2 = new WlanNumericResultsMimoMetric(m_parentMeas, false, true);
            _streamSummaryResultWin2.Name = "StreamSummaryResultWin2";
            _streamSummaryResultWin2.ControlActivate();

            _channelSummaryResult = new WlanNumericResultsMimoMetric(m_parentMeas, true, false);
            _channelSummaryResult.Name = "ChannelSummaryResult";
            _channelSummaryResult.ControlActivate();

            _channelSummaryResultWin2 = new WlanNumericResultsMimoMetric(m_parentMeas, true, true);
            _channelSummaryResultWin2.Name = "ChannelSummaryResultWin2";
            _channelSummaryResultWin2.ControlActivate();

            _burstInfoResult = new WlanBurstInfoControl(m_parentMeas);
            _burstInfoResult.Name = "Burst Info Control";
            _burstInfoResult.Dock = System.Windows.Forms.DockStyle.Fill;
            _burstInfoResult.NextWindowOrder = 1;
            _burstInfoResult.ControlActivate();

            _htlSigInfoResult = new HTLSigControl(m_parentMeas);
            _htlSigInfoResult.Name = "HTLSigControl";
            _htlSigInfoResult.Dock = System.Windows.Forms.DockStyle.Fill;
            _htlSigInfoResult.NextWindowOrder = 2;
            _htlSigInfoResult.ControlActivate();

            _acVHTLSigInfoResult = new AcVHTLSigControl(m_parentMeas);
            _acVHTLSigInfoResult.Name = "VHTLSigControl";
            _acVHTLSigInfoResult.Dock = System.Windows.Forms.DockStyle.Fill;
            _acVHTLSigInfoResult.NextWindowOrder = 2;
            _acVHTLSigInfoResult.ControlActivate();

            //11ax
            _axVHTLSigInfoResult = new AxHELSigControl(m_parentMeas);
            _axVHTLSigInfoResult.Name = "HELSigControl";
            _axVHTLSigInfoResult.Dock = System.Windows.Forms.DockStyle.Fill;
            _axVHTLSigInfoResult.NextWindowOrder = 2;
            _axVHTLSigInfoResult.ControlActivate();

            _userInfoResult = new UserInfoSummaryControl(m_parentMeas);
            _userInfoResult.Name = "User Info Control";
            _userInfoResult.Dock = System.Windows.Forms.DockStyle.Fill;
            _userInfoResult.NextWindowOrder = 1;
            _userInfoResult.ControlActivate();

            _sigBUserInfoResult = new SigBUserInfoControl(m_parentMeas);
            _sigBUserInfoResult.Name = "HE-SIG-B User Control";
            _sigBUserInfoResult.Dock = System.Windows.Forms.DockStyle.Fill;
            _sigBUserInfoResult.NextWindowOrder = 2;
            _sigBUserInfoResult.ControlActivate();

            _sigBCommonInfoResult = new SigBCommonInfoControl(m_parentMeas);
            _sigBCommonInfoResult.Name = "HE-SIG-B Common Control";
            _sigBCommonInfoResult.Dock = System.Windows.Forms.DockStyle.Fill;
            _sigBCommonInfoResult.NextWindowOrder = 3;
            _sigBCommonInfoResult.ControlActivate();


            _eqImpRespGraphResult = new WlanMimoTraceStrmXChXGraph[SEG2_CHANNEL_NUMBER_MAX];
            for (int i = 0; i < SEG2_CHANNEL_NUMBER_MAX; i++)
            {
                _eqImpRespGraphResult[i] = new WlanMimoTraceStrmXChXGraph(m_parentMeas, WlanMimoTraceStrmXChXGraph.ViewType.EqImpl,
                NameStrings.TraceStrmChListArray_ + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EQIMPL], i);
                _eqImpRespGraphResult[i].NextWindowOrder = i + 1;
                _eqImpRespGraphResult[i].ControlActivate();
            }


            _fftSemResultChan = new WlanMimoTraceStrmXChXGraph[SEG2_CHANNEL_NUMBER_MAX];
            for (int i = 0; i < SEG2_CHANNEL_NUMBER_MAX; i++)
            {
                _fftSemResultChan[i] = new WlanMimoTraceStrmXChXGraph(m_parentMeas, WlanMimoTraceStrmXChXGraph.ViewType.FftSemSpectrum,
                    NameStrings.TraceStrmChListArray_ + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FFTSEMSPEC], i);
                _fftSemResultChan[i].NextWindowOrder = i + 1;
                _fftSemResultChan[i].ControlActivate();
            }

            _flatnessResult = new WlanMimoTraceStrmXChXGraph[SEG2_CHANNEL_NUMBER_MAX];
            for (int i = 0; i < SEG2_CHANNEL_NUMBER_MAX; i++) {
                _flatnessResult[i] = new WlanMimoTraceStrmXChXGraph(m_parentMeas, WlanMimoTraceStrmXChXGraph.ViewType.SpectralFlatness, 
                    NameStrings.TraceStrmChListArray_ + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_SPECFLATNESS], i);
                _flatnessResult[i].NextWindowOrder = i + 1;
                _flatnessResult[i].ControlActivate();
            }
        }

        protected override void CreateViews() {}

        void ShowMimo2x2IqPolarLayout() {
            if (!FindLayout("WlanMimo2x2IqPolarLayout")) {
                List<System.Windows.Forms.Control> list = new List<System.Windows.Forms.Control>();
                list.Add(_iqPolarGraphResultStrm[0]);
                list.Add(_iqPolarGraphResultStrm[1]);
                list.Add(_iqPolar2x2StrmSummray);

                AddLayout("WlanMimo2x2IqPolarLayout", Agilent.SA.Application.Controls.LayoutType.Wide7030Bottom, list);
            }

            ActiveLayout("WlanMimo2x2IqPolarLayout", 1);
          
            int clientWidth = ViewClientSize.Width;
            int clientHeight = ViewClientSize.Height;

            int width = clientWidth / 2;
            int heightGraphViewUpper = (int)(clientHeight*0.53);
            int heightGraphViewLower = (int)(clientHeight*0.47);
         
            _iqPolarGraphResultStrm[0].DesiredSize = new System.Drawing.Size(width, heightGraphViewUpper);
            _iqPolarGraphResultStrm[1].DesiredSize = new System.Drawing.Size(width, heightGraphViewUpper);
            _iqPolar2x2StrmSummray.DesiredSize = new System.Drawing.Size(clientWidth, heightGraphViewLower);

            SizeLayout();
        }

        void ShowMimo3x3IqPolarLayout() {
            if (!FindLayout("WlanMimo3x3IqPolarLayout")) {
                List<System.Windows.Forms.Control> list = new List<System.Windows.Forms.Control>();
                for (int idx = 0; idx < 3; idx++) {
                    list.Add(_iqPolarGraphResultStrm[idx]);
                }
                list.Add(_iqPolarNumericStrmResult);

                AddLayout("WlanMimo3x3IqPolarLayout", Agilent.SA.Application.Controls.LayoutType.Quad, list);
            }

            ActiveLayout("WlanMimo3x3IqPolarLayout", 1);

            int clientWidth = ViewClientSize.Width;
            int clientHeight = ViewClientSize.Height;

            int width = clientWidth / 2;
            int height = clientHeight / 2;
            for (int idx = 0; idx < 3; idx++) {
                _iqPolarGraphResultStrm[idx].DesiredSize = new System.Drawing.Size(width, height);
            }
            _iqPolarNumericStrmResult.DesiredSize = new System.Drawing.Size(width, height);

            SizeLayout();
        }

        void ShowMimo4x4IqPolarLayout() {
            if (!FindLayout("WlanMimo4x4IqPolarLayout")) {
                List<System.Windows.Forms.Control> list = new List<System.Windows.Forms.Control>();
                list.Add(_iqPolarGraphResultStrm[0]);
                list.Add(_iqPolarGraphResultStrm[1]);
                list.Add(_iqPolarNumericStrmResult);
                list.Add(_iqPolarGraphResultStrm[2]);
                list.Add(_iqPolarGraphResultStrm[3]);
                list.Add(_iqPolarNumericChanResult);

                AddLayout("WlanMimo4x4IqPolarLayout", Agilent.SA.Application.Controls.LayoutType.Three4x4Five6x6, list);
            }

            ActiveLayout("WlanMimo4x4IqPolarLayout", 1);
            int clientWidth = ViewClientSize.Width;
            int clientHeight = ViewClientSize.Height;

            int narrowWidth = clientWidth * 3 / 10;
            int wideWidth = clientWidth * 4 / 10;
            int height = clientHeight / 2;

            _iqPolarGraphResultStrm[0].DesiredSize = new System.Drawing.Size(narrowWidth, height);
            _iqPolarGraphResultStrm[1].DesiredSize = new System.Drawing.Size(narrowWidth, height);
            _iqPolarNumericStrmResult.DesiredSize = new System.Drawing.Size(wideWidth, height);
            _iqPolarGraphResultStrm[2].DesiredSize = new System.Drawing.Size(narrowWidth, height);
            _iqPolarGraphResultStrm[3].DesiredSize = new System.Drawing.Size(narrowWidth, height);
            _iqPolarNumericChanResult.DesiredSize = new System.Drawing.Size(wideWidth, height);


            SizeLayout();
        }

        void ShowTwo80SisoIqPolarLayout() {
            if (!FindLayout("WlanTwo80SisoIqPolarLayout")) {
                List<System.Windows.Forms.Control> list = new List<System.Windows.Forms.Control>();
                list.Add(_iqPolarGraphResultStrm[0]);
                list.Add(_iqPolarGraphResultStrm[1]);
                list.Add(_iqPolarNumericStrmResult);
                list.Add(_iqPolarNumericChanResult);

                AddLayout("WlanTwo80SisoIqPolarLayout", Agilent.SA.Application.Controls.LayoutType.Quad, list);
            }
            ActiveLayout("WlanTwo80SisoIqPolarLayout", 1);

            int clientWidth = ViewClientSize.Width;
            int clientHeight = ViewClientSize.Height;

            int width = clientWidth / 2;
            int heightGraphViewUpper = (int)(clientHeight * 0.53);
            int heightGraphViewLower = (int)(clientHeight * 0.47);

            _iqPolarGraphResultStrm[0].DesiredSize = new System.Drawing.Size(width, heightGraphViewUpper);
            _iqPolarGraphResultStrm[1].DesiredSize = new System.Drawing.Size(width, heightGraphViewUpper);
            _iqPolarNumericStrmResult.DesiredSize = new System.Drawing.Size(clientWidth, heightGraphViewLower);
            _iqPolarNumericChanResult.DesiredSize = new System.Drawing.Size(clientWidth, heightGraphViewLower);

            SizeLayout();
        }

        void ShowQuadFreqRespLayout() {
            if (!FindLayout("WlanFreqRespLayout")) {
                List<System.Windows.Forms.Control> list = new List<System.Windows.Forms.Control>();
                for (int idx = 0; idx < 4; idx++) {
                    list.Add(_freqRespGraphResult[idx]);
                }

                AddLayout("WlanFreqRespLayout", Agilent.SA.Application.Controls.LayoutType.Quad, list);
            }

            ActiveLayout("WlanFreqRespLayout", 1);

            int clientWidth = ViewClientSize.Width;
            int clientHeight = ViewClientSize.Height;

            int width = clientWidth/2;
            int height = clientHeight/2;
            for (int idx = 0; idx < 4; idx++) {
                _freqRespGraphResult[idx].DesiredSize = new System.Drawing.Size(width, height);
            }

            SizeLayout();
        }

        void ShowDualFreqRespLayout() {
            if (!FindLayout("WlanTwo80SisoFreqRespLayout")) {
                List<System.Windows.Forms.Control> list = new List<System.Windows.Forms.Control>();
                for (int idx = 0; idx < 2; idx++) {
                    list.Add(_freqRespGraphResult[idx]);
                }

                AddLayout("WlanTwo80SisoFreqRespLayout", Agilent.SA.Application.Controls.LayoutType.Dual, list);
            }

            ActiveLayout("WlanTwo80SisoFreqRespLayout", 1);

            int clientWidth = ViewClientSize.Width;
            int clientHeight = ViewClientSize.Height;

            int height = clientHeight / 2;
            for (int idx = 0; idx < 2; idx++) {
                _freqRespGraphResult[idx].DesiredSize = new System.Drawing.Size(clientWidth, height);
            }

            SizeLayout();
        }


        void ShowMimoDualEvmVsCarrierLayout() {
            if (!FindLayout("WlanMimo2x2EvmVsCarrierLayout")) {
                List<System.Windows.Forms.Control> list = new List<System.Windows.Forms.Control>();
                list.Add(_evmVsCarrierGraphResultStrm[0]);
                list.Add(_evmVsCarrierGraphResultStrm[1]);

                AddLayout("WlanMimo2x2EvmVsCarrierLayout", Agilent.SA.Application.Controls.LayoutType.Dual, list);
            }

            ActiveLayout("WlanMimo2x2EvmVsCarrierLayout", 1);
            int clientWidth = ViewClientSize.Width;
            int clientHeight = ViewClientSize.Height;

            int height = clientHeight / 2;

            _evmVsCarrierGraphResultStrm[0].DesiredSize = new System.Drawing.Size(clientWidth, height);
            _evmVsCarrierGraphResultStrm[1].DesiredSize = new System.Drawing.Size(clientWidth, height);

            SizeLayout();
        }

        void ShowMimoTripleEvmVsCarrierLayout() {
            if (!FindLayout("WlanMimo3x3EvmVsCarrierLayout")) {
                List<System.Windows.Forms.Control> list = new List<System.Windows.Forms.Control>();
                for (int idx = 0; idx < 3; idx++) {
                    list.Add(_evmVsCarrierGraphResultStrm[idx]);
                }
                AddLayout("WlanMimo3x3EvmVsCarrierLayout", Agilent.SA.Application.Controls.LayoutType.Triple, list);
            }
            ActiveLayout("WlanMimo3x3EvmVsCarrierLayout", 1);
            int clientWidth = ViewClientSize.Width;
            int clientHeight = ViewClientSize.Height;
            int height = clientHeight / 3;
            for (int idx = 0; idx < 3; idx++) {
                _evmVsCarrierGraphResultStrm[idx].DesiredSize = new System.Drawing.Size(clientWidth, height);
            }

            SizeLayout();
        }

        void ShowMimoQuadEvmVsCarrierLayout() {
            if (!FindLayout("WlanMimo4x4EvmVsCarrierLayout")) {
                List<System.Windows.Forms.Control> list = new List<System.Windows.Forms.Control>();
                for (int idx = 0; idx < 4; idx++) {
                    list.Add(_evmVsCarrierGraphResultStrm[idx]);
                }
                AddLayout("WlanMimo4x4EvmVsCarrierLayout", Agilent.SA.Application.Controls.LayoutType.Quad, list);
            }
            ActiveLayout("WlanMimo4x4EvmVsCarrierLayout", 1);
            int clientWidth = ViewClientSize.Width;
            int clientHeight = ViewClientSize.Height;

            int width = clientWidth/2;
            int height = clientHeight/2;
            for (int idx = 0; idx < 4; idx++) {
                _evmVsCarrierGraphResultStrm[idx].DesiredSize = new System.Drawing.Size(width, height);
            }

            SizeLayout();
        }

        void ShowMimoDualEvmVsSymbolLayout()
        {
            if (!FindLayout("WlanMimo2x2EvmVsSymbolLayout"))
            {
                List<System.Windows.Forms.Control> list = new List<System.Windows.Forms.Control>();
                list.Add(_evmVsSymbolGraphResult[0]);
                list.Add(_evmVsSymbolGraphResult[1]);

                AddLayout("WlanMimo2x2EvmVsSymbolLayout", Agilent.SA.Application.Controls.LayoutType.Dual, list);
            }

            ActiveLayout("WlanMimo2x2EvmVsSymbolLayout", 1);
            int clientWidth = ViewClientSize.Width;
            int clientHeight = ViewClientSize.Height;

            int height = clientHeight / 2;

            _evmVsSymbolGraphResult[0].DesiredSize = new System.Drawing.Size(clientWidth, height);
            _evmVsSymbolGraphResult[1].DesiredSize = new System.Drawing.Size(clientWidth, height);

            SizeLayout();
        }

        void ShowMimoTripleEvmVsSymbolLayout()
        {
            if (!FindLayout("WlanMimo3x3EvmVsSymbolLayout"))
            {
                List<System.Windows.Forms.Control> list = new List<System.Windows.Forms.Control>();
                for (int idx = 0; idx < 3; idx++)
                {
                    list.Add(_evmVsSymbolGraphResult[idx]);
                }
                AddLayout("WlanMimo3x3EvmVsSymbolLayout", Agilent.SA.Application.Controls.LayoutType.Triple, list);
            }
            ActiveLayout("WlanMimo3x3EvmVsSymbolLayout", 1);
            int clientWidth = ViewClientSize.Width;
            int clientHeight = ViewClientSize.Height;
            int height = clientHeight / 3;
            for (int idx = 0; idx < 3; idx++)
            {
                _evmVsSymbolGraphResult[idx].DesiredSize = new System.Drawing.Size(clientWidth, height);
            }

            SizeLayout();
        }

        void ShowMimoQuadEvmVsSymbolLayout()
        {
            if (!FindLayout("WlanMimo4x4EvmVsSymbolLayout"))
            {
                List<System.Windows.Forms.Control> list = new List<System.Windows.Forms.Control>();
                for (int idx = 0; idx < 4; idx++)
                {
                    list.Add(_evmVsSymbolGraphResult[idx]);
                }
                AddLayout("WlanMimo4x4EvmVsSymbolLayout", Agilent.SA.Application.Controls.LayoutType.Quad, list);
            }
            ActiveLayout("WlanMimo4x4EvmVsSymbolLayout", 1);
            int clientWidth = ViewClientSize.Width;
            int clientHeight = ViewClientSize.Height;

            int width = clientWidth / 2;
            int height = clientHeight / 2;
            for (int idx = 0; idx < 4; idx++)
            {
                _evmVsSymbolGraphResult[idx].DesiredSize = new System.Drawing.Size(width, height);
            }

            SizeLayout();
        }

        void ShowSingleChannelMatrixLayout() {
            if (!FindLayout("WlanChannelMatrixLayout")) {
                List<System.Windows.Forms.Control> list = new List<System.Windows.Forms.Control>();
                list.Add(_channelMatrixMimoTextResult);

                AddLayout("WlanChannelMatrixLayout", Agilent.SA.Application.Controls.LayoutType.Single, list);
            }

            ActiveLayout("WlanChannelMatrixLayout", 1);
            int clientWidth = ViewClientSize.Width;
            int clientHeight = ViewClientSize.Height;

            _channelMatrixMimoTextResult.DesiredSize = new System.Drawing.Size(clientWidth, clientHeight);
            _channelMatrixMimoTextResult.Size = new System.Drawing.Size(clientWidth, clientHeight);

            SizeLayout();
        }

        void ShowDualChannelMatrixLayout() {
            if (!FindLayout("WlanChannelMatrixLayoutDual4x4")) {
                List<System.Windows.Forms.Control> list = new List<System.Windows.Forms.Control>();
                list.Add(_channelMatrixMimoTextResult);
                list.Add(_channelMatrixMimoTextResultWin2);

                AddLayout("WlanChannelMatrixLayoutDual4x4", Agilent.SA.Application.Controls.LayoutType.Dual, list);
            }

            ActiveLayout("WlanChannelMatrixLayoutDual4x4", 1);
            int clientWidth = ViewClientSize.Width;
            int clientHeight = ViewClientSize.Height;
          
            int width = clientWidth;
            int height = clientHeight/2;
            
            _channelMatrixMimoTextResult.DesiredSize = new System.Drawing.Size(width, height);
            _channelMatrixMimoTextResult.Size = new System.Drawing.Size(width, height);

            _channelMatrixMimoTextResultWin2.DesiredSize = new System.Drawing.Size(width, height);
            _channelMatrixMimoTextResultWin2.Size = new System.Drawing.Size(width, height);

            SizeLayout();
        }

        void ShowSingleStreamSummaryLayout() {
            if (!FindLayout("WlanStreamSummaryLayout")) {
                List<System.Windows.Forms.Control> list = new List<System.Windows.Forms.Control>();
                list.Add(_streamSummaryResult);

                AddLayout("WlanStreamSummaryLayout", Agilent.SA.Application.Controls.LayoutType.Single, list);
            }

            ActiveLayout("WlanStreamSummaryLayout", 1);
            int clientWidth = ViewClientSize.Width;
            int clientHeight = ViewClientSize.Height;

            _streamSummaryResult.DesiredSize = new System.Drawing.Size(clientWidth, clientHeight);
            _streamSummaryResult.Size = new System.Drawing.Size(clientWidth, clientHeight);

            SizeLayout();
        }

        void ShowDualStreamSummaryLayout() {
            if (!FindLayout("WlanStreamSummaryLayout8x8")) {
                List<System.Windows.Forms.Control> list = new List<System.Windows.Forms.Control>();
                list.Add(_streamSummaryResult);
                list.Add(_streamSummaryResultWin2);

                AddLayout("WlanStreamSummaryLayout8x8", Agilent.SA.Application.Controls.LayoutType.Dual, list);
            }

            ActiveLayout("WlanStreamSummaryLayout8x8", 1);
            int clientWidth = ViewClientSize.Width;
            int clientHeight = ViewClientSize.Height;
          
            int width = clientWidth;
            int height = clientHeight/2;

            _streamSummaryResult.DesiredSize = new System.Drawing.Size(width, height);
            _streamSummaryResult.Size = new System.Drawing.Size(width, height);

            _streamSummaryResultWin2.DesiredSize = new System.Drawing.Size(width, height);
            _streamSummaryResultWin2.Size = new System.Drawing.Size(width, height);

            SizeLayout();
        }

        void ShowSingleChannelSummaryLayout() {
            if (!FindLayout("WlanChannelSummaryLayout")) {
                List<System.Windows.Forms.Control> list = new List<System.Windows.Forms.Control>();
                list.Add(_channelSummaryResult);

                AddLayout("WlanChannelSummaryLayout", Agilent.SA.Application.Controls.LayoutType.Single, list);
            }

            ActiveLayout("WlanChannelSummaryLayout", 1);
            int clientWidth = ViewClientSize.Width;
            int clientHeight = ViewClientSize.Height;

            _channelSummaryResult.DesiredSize = new System.Drawing.Size(clientWidth, clientHeight);
            _channelSummaryResult.Size = new System.Drawing.Size(clientWidth, clientHeight);

            SizeLayout();
        }

        void ShowDualChannelSummaryLayout() {
            if (!FindLayout("WlanChannelSummaryLayout8x8")) {
                List<System.Windows.Forms.Control> list = new List<System.Windows.Forms.Control>();
                list.Add(_channelSummaryResult);
                list.Add(_channelSummaryResultWin2);

                AddLayout("WlanChannelSummaryLayout8x8", Agilent.SA.Application.Controls.LayoutType.Dual, list);
            }

            ActiveLayout("WlanChannelSummaryLayout8x8", 1);
            int clientWidth = ViewClientSize.Width;
            int clientHeight = ViewClientSize.Height;
          
            int width = clientWidth;
            int height = clientHeight/2;

            _channelSummaryResult.DesiredSize = new System.Drawing.Size(width, height);
            _channelSummaryResult.Size = new System.Drawing.Size(width, height);
            
            _channelSummaryResultWin2.DesiredSize = new System.Drawing.Size(width, height);
            _channelSummaryResultWin2.Size = new System.Drawing.Size(width, height);

            SizeLayout();
        }

        void ShowBurstInfoLayout() {
            if (m_radioStd.Value ==Agilent.SA.Types.WLANRadioStandard.WLANStandard_80211_AC_VHT20 ||
               m_radioStd.Value == Agilent.SA.Types.WLANRadioStandard.WLANStandard_80211_AC_VHT40 ||
               m_radioStd.Value == Agilent.SA.Types.WLANRadioStandard.WLANStandard_80211_AC_VHT80 ||
               m_radioStd.Value == Agilent.SA.Types.WLANRadioStandard.WLANStandard_80211_AC_VHT160 ||
               m_radioStd.Value == Agilent.SA.Types.WLANRadioStandard.WLANStandard_80211_N_HT80P80)
            {
                if (!FindLayout("WlanBurstInfoLayout"))
                {
                    List<System.Windows.Forms.Control> list = new List<System.Windows.Forms.Control>();
                    list.Add(_burstInfoResult);
                    list.Add(_acVHTLSigInfoResult);
                    AddLayout("WlanBurstInfoLayout", Agilent.SA.Application.Controls.LayoutType.Dual, list);
                }
                ActiveLayout("WlanBurstInfoLayout", 1);
            }
            else if(m_radioStd.Value == Agilent.SA.Types.WLANRadioStandard.WLANStandard_80211_AX_HE20 ||
               m_radioStd.Value == Agilent.SA.Types.WLANRadioStandard.WLANStandard_80211_AX_HE40 ||
               m_radioStd.Value == Agilent.SA.Types.WLANRadioStandard.WLANStandard_80211_AX_HE80 ||
               m_radioStd.Value == Agilent.SA.Types.WLANRadioStandard.WLANStandard_80211_AX_HE80P80 ||
               m_radioStd.Value == Agilent.SA.Types.WLANRadioStandard.WLANStandard_80211_AX_HE160)
            {
                if (!FindLayout("WlanAxBurstInfoLayout"))
                {
                    List<System.Windows.Forms.Control> list = new List<System.Windows.Forms.Control>();
                    list.Add(_burstInfoResult);
                    list.Add(_axVHTLSigInfoResult);
                    AddLayout("WlanAxBurstInfoLayout", Agilent.SA.Application.Controls.LayoutType.Dual, list);
                }
                ActiveLayout("WlanAxBurstInfoLayout", 1);
            }
            else
            {
                if (!FindLayout("WlanAcBurstInfoLayout"))
                {
                    List<System.Windows.Forms.Control> list = new List<System.Windows.Forms.Control>();
                    list.Add(_burstInfoResult);
                    list.Add(_htlSigInfoResult);
                    AddLayout("WlanAcBurstInfoLayout", Agilent.SA.Application.Controls.LayoutType.Dual, list);
                }
                ActiveLayout("WlanAcBurstInfoLayout", 1);
            }
            int clientWidth = ViewClientSize.Width;
            int clientHeight = ViewClientSize.Height;
          
            int width = clientWidth;
            int height = clientHeight/2;

                _burstInfoResult.DesiredSize = new System.Drawing.Size(width, height);
                _htlSigInfoResult.DesiredSize = new System.Drawing.Size(width, height);
                _acVHTLSigInfoResult.DesiredSize = new System.Drawing.Size(width, height);
                _axVHTLSigInfoResult.DesiredSize = new System.Drawing.Size(width, height);
            

            SizeLayout();
        }

        void ShowQuadEqImpRespLayout() {
            if (!FindLayout("WlanEqImpRespLayout")) {
                List<System.Windows.Forms.Control> list = new List<System.Windows.Forms.Control>();
                for (int idx = 0; idx < 4; idx++) {
                    list.Add(_eqImpRespGraphResult[idx]);
                }

                AddLayout("WlanEqImpRespLayout", Agilent.SA.Application.Controls.LayoutType.Quad, list);
            }

            ActiveLayout("WlanEqImpRespLayout", 1);
            
            int clientWidth = ViewClientSize.Width;
            int clientHeight = ViewClientSize.Height;

            int width = clientWidth/2;
            int height = clientHeight/2;
            for (int idx = 0; idx < 4; idx++) {
                _eqImpRespGraphResult[idx].DesiredSize = new System.Drawing.Size(width, height);
            }

            SizeLayout();
        }

        void ShowDualEqImpRespLayout() {
            if (!FindLayout("WlanTwo80SisoEqImpRespLayout")) {
                List<System.Windows.Forms.Control> list = new List<System.Windows.Forms.Control>();
                for (int idx = 0; idx < 2; idx++) {
                    list.Add(_eqImpRespGraphResult[idx]);
                }

                AddLayout("WlanTwo80SisoEqImpRespLayout", Agilent.SA.Application.Controls.LayoutType.Dual, list);
            }

            ActiveLayout("WlanTwo80SisoEqImpRespLayout", 1);
           
            int clientWidth = ViewClientSize.Width;
            int clientHeight = ViewClientSize.Height;

            int height = clientHeight / 2;
            for (int idx = 0; idx < 2; idx++) {
                _eqImpRespGraphResult[idx].DesiredSize = new System.Drawing.Size(clientWidth, height);
            }

            SizeLayout();
        }

        void ShowDualFftSemLayout() {
            if (!FindLayout("WlanMimo2x2FftSemLayout")) {
                List<System.Windows.Forms.Control> list = new List<System.Windows.Forms.Control>();
                list.Add(_fftSemResultChan[0]);
                list.Add(_fftSemResultChan[1]);

                AddLayout("WlanMimo2x2FftSemLayout", Agilent.SA.Application.Controls.LayoutType.Dual, list);
            }

            ActiveLayout("WlanMimo2x2FftSemLayout", 1);
            int clientWidth = ViewClientSize.Width;
            int clientHeight = ViewClientSize.Height;

            int height = clientHeight/2;

            _fftSemResultChan[0].DesiredSize = new System.Drawing.Size(clientWidth, height);
            _fftSemResultChan[1].DesiredSize = new System.Drawing.Size(clientWidth, height);

            SizeLayout();
        }
        void ShowSingleFftSemLayout()
        {
            if (!FindLayout("WlanSiso80p80FftSemLayout"))
            {
                List<System.Windows.Forms.Control> list = new List<System.Windows.Forms.Control>();
                list.Add(_fftSemResultChan[0]);

                AddLayout("WlanSiso80p80FftSemLayout", Agilent.SA.Application.Controls.LayoutType.Single, list);
            }

            ActiveLayout("WlanSiso80p80FftSemLayout", 1);
            int clientWidth = ViewClientSize.Width;
            int clientHeight = ViewClientSize.Height;
            _fftSemResultChan[0].DesiredSize = new System.Drawing.Size(clientWidth, clientHeight);

            SizeLayout();
        }

        void ShowTripleFftSemLayout() {
            if (!FindLayout("WlanMimo3x3FftSemLayout")) {
                List<System.Windows.Forms.Control> list = new List<System.Windows.Forms.Control>();
                for (int idx = 0; idx < 3; idx++) {
                    list.Add(_fftSemResultChan[idx]);
                }
                AddLayout("WlanMimo3x3FftSemLayout", Agilent.SA.Application.Controls.LayoutType.Triple, list);
            }
            ActiveLayout("WlanMimo3x3FftSemLayout", 1);
            int clientWidth = ViewClientSize.Width;
            int clientHeight = ViewClientSize.Height;
            int height = clientHeight/3;
            for (int idx = 0; idx < 3; idx++) {
                _fftSemResultChan[idx].DesiredSize = new System.Drawing.Size(clientWidth, height);
            }

            SizeLayout();
        }

        void ShowQuadFftSemLayout() {
            if (!FindLayout("WlanMimo4x4FftSemLayout")) {
                List<System.Windows.Forms.Control> list = new List<System.Windows.Forms.Control>();
                for (int idx = 0; idx < 4; idx++) {
                    list.Add(_fftSemResultChan[idx]);
                }
                AddLayout("WlanMimo4x4FftSemLayout", Agilent.SA.Application.Controls.LayoutType.Quad, list);
            }
            ActiveLayout("WlanMimo4x4FftSemLayout", 1);
            int clientWidth = ViewClientSize.Width;
            int clientHeight = ViewClientSize.Height;

            int width = clientWidth/2;
            int height = clientHeight/2;
            for (int idx = 0; idx < 4; idx++) {
                _fftSemResultChan[idx].DesiredSize = new System.Drawing.Size(width, height);
            }
            
            SizeLayout();
        }

        void ShowDualFlatnessLayout() {
            if (!FindLayout("WlanMimo2x2FlatnessLayout")) {
                List<System.Windows.Forms.Control> list = new List<System.Windows.Forms.Control>();
                for (int idx = 0; idx < 2; idx++) {
                    list.Add(_flatnessResult[idx]);
                }
                AddLayout("WlanMimo2x2FlatnessLayout", Agilent.SA.Application.Controls.LayoutType.Dual, list);
            }
            ActiveLayout("WlanMimo2x2FlatnessLayout", 1);
            int clientWidth = ViewClientSize.Width;
            int clientHeight = ViewClientSize.Height;

            int height = clientHeight/2;
            for (int idx = 0; idx < 2; idx++) {
                _flatnessResult[idx].DesiredSize = new System.Drawing.Size(clientWidth, height);
            }

            SizeLayout();
        }

        void ShowTripleFlatnessLayout() {
            if (!FindLayout("WlanMimo3x3FlatnessLayout")) {
                List<System.Windows.Forms.Control> list = new List<System.Windows.Forms.Control>();
                for (int idx = 0; idx < 3; idx++) {
                    list.Add(_flatnessResult[idx]);
                }
                AddLayout("WlanMimo3x3FlatnessLayout", Agilent.SA.Application.Controls.LayoutType.Triple, list);
            }
            ActiveLayout("WlanMimo3x3FlatnessLayout", 1);
            int clientWidth = ViewClientSize.Width;
            int clientHeight = ViewClientSize.Height;

            int height = clientHeight/3;
            for (int idx = 0; idx < 3; idx++) {
                _flatnessResult[idx].DesiredSize = new System.Drawing.Size(clientWidth, height);
            }

            SizeLayout();
        }

        void ShowQuadFlatnessLayout() {
            if (!FindLayout("WlanMimo4x4FlatnessLayout")) {
                List<System.Windows.Forms.Control> list = new List<System.Windows.Forms.Control>();
                for (int idx = 0; idx < 4; idx++) {
                    list.Add(_flatnessResult[idx]);
                }
                AddLayout("WlanMimo4x4FlatnessLayout", Agilent.SA.Application.Controls.LayoutType.Quad, list);
            }
            ActiveLayout("WlanMimo4x4FlatnessLayout", 1);
                        
            int clientWidth = ViewClientSize.Width;
            int clientHeight = ViewClientSize.Height;

            int width = clientWidth/2;
            int height = clientHeight/2;
            for (int idx = 0; idx < 4; idx++) {
                _flatnessResult[idx].DesiredSize = new System.Drawing.Size(width, height);
            }

            SizeLayout();
        }       

        void ShowUserInfoLayout()
        {
            if (!FindLayout("WlanUserInfoLayout"))
            {
                List<System.Windows.Forms.Control> list = new List<System.Windows.Forms.Control>();
                list.Add(_userInfoResult);
                list.Add(_sigBUserInfoResult);
                list.Add(_sigBCommonInfoResult);
                AddLayout("WlanUserInfoLayout", Agilent.SA.Application.Controls.LayoutType.Triple, list);
            }
            ActiveLayout("WlanUserInfoLayout", 1);
            int clientWidth = ViewClientSize.Width;
            int clientHeight = ViewClientSize.Height;
            int height = clientHeight / 3;
                _userInfoResult.DesiredSize = new System.Drawing.Size(clientWidth, height);
                _sigBUserInfoResult.DesiredSize = new System.Drawing.Size(clientWidth, height);
                _sigBCommonInfoResult.DesiredSize = new System.Drawing.Size(clientWidth, height);
            SizeLayout();
        }

        protected  override void InitializeDataObjects() {

            base.InitializeDataObjects();
            
            m_selectedWindow = m_data.SafeGet<Keysight.SA.Data.IIntParameter>("WLAN_EVM_Mimo_CurrentSelectedWindow");
            m_selectedWindow.Value = SelectedWindow;
            
            m_mimoType = m_data.SafeGet<Keysight.SA.Data.IEnumParameter>(NameStrings.MimoType);
            EventConnectionManager.Add(m_mimoType, ViewSwitchValueChanged);
            m_freqRespStreamArray = m_data.SafeGet<Keysight.SA.Data.IIntParameterArray>("WLAN_EVM_Mimo_FreqResStrmArray");
            m_freqRespChanArray = m_data.SafeGet<Keysight.SA.Data.IIntParameterArray>("WLAN_EVM_Mimo_FreqResChanArray");
            m_freqRespSegArray = m_data.SafeGet<Keysight.SA.Data.IIntParameterArray>("WLAN_EVM_Mimo_FreqResSegArray");
            m_eqImpRespStreamArray = m_data.SafeGet<Keysight.SA.Data.IIntParameterArray>("WLAN_EVM_Mimo_EqImpulseStrmArray");
            m_eqImpRespChanArray = m_data.SafeGet<Keysight.SA.Data.IIntParameterArray>("WLAN_EVM_Mimo_EqImpulseChanArray");
            m_eqImpRespSegArray = m_data.SafeGet<Keysight.SA.Data.IIntParameterArray>("WLAN_EVM_Mimo_EqImpulseSegArray");
            EventConnectionManager.Add(m_freqRespStreamArray, FreqRespDataValueChanged);
            EventConnectionManager.Add(m_freqRespChanArray, FreqRespDataValueChanged);
            EventConnectionManager.Add(m_freqRespSegArray, FreqRespDataValueChanged);
            EventConnectionManager.Add(m_eqImpRespStreamArray, EqImpRespDataValueChanged);
            EventConnectionManager.Add(m_eqImpRespChanArray, EqImpRespDataValueChanged);
            EventConnectionManager.Add(m_eqImpRespSegArray, EqImpRespDataValueChanged);

            m_viewPageNumber = m_data.SafeGet<Keysight.SA.Data.IntParameter>("MimoViewPageNumber");
            EventConnectionManager.Add(m_viewPageNumber, this.ViewPageNumberChanged);
          
            m_evsViewtype = m_data.SafeGet<Keysight.SA.Data.EnumParameter>("MimoEvmVsSymbolViewType");
            EventConnectionManager.Add(m_evsViewtype, this.ChannelStreamSelectionChanged);

            Agilent.SA.Application.Controls.ResultsView view = CurrentView as Agilent.SA.Application.Controls.ResultsView;

            if (view != null) {
                view.ActiveResultWindowChanged += new EventHandler(SelectedWindowChanged);
            }
        }

        protected override void RadioStandardChanged() {
            Agilent.SA.Types.WLANRadioStandard currStd = (Agilent.SA.Types.WLANRadioStandard)m_radioStd.Value;
            Agilent.SA.Types.WLANRadioStandard prevStd = (Agilent.SA.Types.WLANRadioStandard)m_radioStd.PreviousValue;

            if ((currStd == Agilent.SA.Types.WLANRadioStandard.WLANStandard_80211_AC_VHT160 && prevStd != Agilent.SA.Types.WLANRadioStandard.WLANStandard_80211_AC_VHT160) ||
                (prevStd == Agilent.SA.Types.WLANRadioStandard.WLANStandard_80211_AC_VHT160 && currStd != Agilent.SA.Types.WLANRadioStandard.WLANStandard_80211_AC_VHT160))
            {
                this.SwitchLayout();
                m_parentMeas.IsResultsUpdated = true;
            }
            if ((currStd == Agilent.SA.Types.WLANRadioStandard.WLANStandard_80211_AX_HE160 && prevStd != Agilent.SA.Types.WLANRadioStandard.WLANStandard_80211_AX_HE160) ||
               (prevStd == Agilent.SA.Types.WLANRadioStandard.WLANStandard_80211_AX_HE160 && currStd != Agilent.SA.Types.WLANRadioStandard.WLANStandard_80211_AX_HE160))
            {
                this.SwitchLayout();
                m_parentMeas.IsResultsUpdated = true;
            }

            Keysight.SA.Data.EnumParameter tempcurrstdpara = new Keysight.SA.Data.EnumParameter(typeof(Agilent.SA.Types.WLANRadioStandard));
            Keysight.SA.Data.EnumParameter tempprevstdpara = new Keysight.SA.Data.EnumParameter(typeof(Agilent.SA.Types.WLANRadioStandard));
            
            tempcurrstdpara.Value = currStd;
            tempprevstdpara.Value = prevStd;

            if (Utilities.Is11ax(tempprevstdpara) &&!Utilities.Is11ax(tempcurrstdpara)) {
                this.SwitchLayout();
                m_parentMeas.IsResultsUpdated = true;
            }
            if (m_viewSwitch.Value == Agilent.SA.Measurements.WlanEvm.ViewSelect.BurstInfo)
            {
                this.SwitchLayout();
                m_parentMeas.IsResultsUpdated = true;
            }
        }

        protected void FreqRespDataValueChanged(object sender, EventArgs e) {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this,
                new System.Windows.Forms.MethodInvoker(this.RedrawFreqResp));
        }
        
        protected void EqImpRespDataValueChanged(object sender, EventArgs e) {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this,
                new System.Windows.Forms.MethodInvoker(this.RedrawEqImpResp));
        }

        protected void SelectedWindowChanged(object sender, EventArgs e) {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this,
                new System.Windows.Forms.MethodInvoker(this.changeSelectedWindow));
        }

        protected void ViewPageNumberChanged(object sender, EventArgs e)
        {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this,
                new System.Windows.Forms.MethodInvoker(this.PageNumberChanged));
        }

        protected void PageNumberChanged()
        {
            SwitchLayout();
            m_parentMeas.IsResultsUpdated = true;
        }

        protected void ChannelStreamSelectionChanged(object sender, EventArgs e)
        {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this,
                new System.Windows.Forms.MethodInvoker(this.ChannelStreamChanged));
        }

        protected void ChannelStreamChanged()
        {
            SwitchLayout();
            m_parentMeas.IsResultsUpdated = true;
        }

        protected override void SwitchView() {
            SwitchLayout();
            m_parentMeas.IsResultsUpdated = true;
        }

        private void CalculateResultArrayNameIndex(int graphIndex)
        {
            Keysight.SA.Data.IIntParameterArray strm = new Keysight.SA.Data.IntParameterArray();
            Keysight.SA.Data.IIntParameterArray chan = new Keysight.SA.Data.IntParameterArray();
            Keysight.SA.Data.IIntParameterArray seg = new Keysight.SA.Data.IntParameterArray();

            int strm_num = 1;
            int chan_num = 1;
            int seg_num = 1;
            int chan_stream_num = WlanEvmMimo.GetChannelStreamNumber(m_mimoType);
            if (m_viewSwitch.Value == ViewSelect.FreqResp)
            {
                strm = m_data.SafeGet<Keysight.SA.Data.IIntParameterArray>("WLAN_EVM_Mimo_FreqResStrmArray");
                chan = m_data.SafeGet<Keysight.SA.Data.IIntParameterArray>("WLAN_EVM_Mimo_FreqResChanArray");
                seg = m_data.SafeGet<Keysight.SA.Data.IIntParameterArray>("WLAN_EVM_Mimo_FreqResSegArray");
                strm_num = strm[graphIndex].Value;
                chan_num = chan[graphIndex].Value;
                seg_num = seg[graphIndex].Value;

                if (seg_num == 1)
                    m_resultArrayName = NameStrings.TraceStrmChListArray_ + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FREQRESP];
                else
                    m_resultArrayName = NameStrings.TraceStrmChSeg2ListArray_ + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FREQRESP];

                m_resultArrayIndex = (strm_num - 1) * chan_stream_num + chan_num - 1;

                _freqRespGraphResult[graphIndex].ReconnectDynamicXYScaleParameters();
                _freqRespGraphResult[graphIndex].ResultArrayName = m_resultArrayName;
                _freqRespGraphResult[graphIndex].ResultArrayIndex = m_resultArrayIndex;
                _freqRespGraphResult[graphIndex].Stream = strm_num;
                _freqRespGraphResult[graphIndex].Chan = chan_num;
                _freqRespGraphResult[graphIndex].Seg = seg_num;
            }
            else if (m_viewSwitch.Value == ViewSelect.EqImpResp)
            {
                strm = m_data.SafeGet<Keysight.SA.Data.IIntParameterArray>("WLAN_EVM_Mimo_EqImpulseStrmArray");
                chan = m_data.SafeGet<Keysight.SA.Data.IIntParameterArray>("WLAN_EVM_Mimo_EqImpulseChanArray");
                seg = m_data.SafeGet<Keysight.SA.Data.IIntParameterArray>("WLAN_EVM_Mimo_EqImpulseSegArray");
                strm_num = strm[graphIndex].Value;
                chan_num = chan[graphIndex].Value;
                seg_num = seg[graphIndex].Value;

                if (seg_num == 1)
                    m_resultArrayName = NameStrings.TraceStrmChListArray_ + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EQIMPL];
                else
                    m_resultArrayName = NameStrings.TraceStrmChSeg2ListArray_ + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EQIMPL];

                m_resultArrayIndex = (strm_num - 1) * chan_stream_num + chan_num - 1;

                _eqImpRespGraphResult[graphIndex].ReconnectDynamicXYScaleParameters();
                _eqImpRespGraphResult[graphIndex].ResultArrayName = m_resultArrayName;
                _eqImpRespGraphResult[graphIndex].ResultArrayIndex = m_resultArrayIndex;
                _eqImpRespGraphResult[graphIndex].Stream = strm_num;
                _eqImpRespGraphResult[graphIndex].Chan = chan_num;
                _eqImpRespGraphResult[graphIndex].Seg = seg_num;
            }
        }

        protected override void DrawResults()
        {
            if ((m_viewSwitch.Value == ViewSelect.EVMvsSymbol) || (m_viewSwitch.Value == ViewSelect.EVMvsCarrier))
            {
                m_parentMeas.IsResultsUpdated = true;
            }

            base.DrawResults();
        }

        protected override void DoDrawResults() {

            int graph_count = 2;
            int graph_index = 0;
            GetGraphInfo(ref graph_count, ref graph_index);

            result_index = RINX_IN_GRAPH[graph_index];
            seg_index = SEGINX_IN_GRAPH[graph_index];


            switch (m_viewSwitch.Value) {
                case ViewSelect.FreqResp:
                    for (int idx = 0; idx < SEG2_CHANNEL_NUMBER_MAX; idx++)
                    {
                        CalculateResultArrayNameIndex(idx);
                        _freqRespGraphResult[idx].DrawResults();
                    }
                    break;
                case ViewSelect.EqImpResp:
                    for (int idx = 0; idx < SEG2_CHANNEL_NUMBER_MAX; idx++)
                    {
                        CalculateResultArrayNameIndex(idx);
                        _eqImpRespGraphResult[idx].DrawResults();
                    }
                    break;
                case ViewSelect.IqPolar:
                    for (int i = 0; i < graph_count; i++) {
                        _iqPolarGraphResultStrm[i].DrawResults(result_index[i], seg_index[i]);
                    }
                    if ((graph_count == 2) && (graph_index == (int)CURR_VIEW.NonT80_2x2))
                        _iqPolar2x2StrmSummray.DrawResults();
                    else if ((graph_count == 2) && (graph_index == (int)CURR_VIEW.T80_1x1))
                    {
                        _iqPolarNumericStrmResult.DrawResults();     
                        _iqPolarNumericChanResult.DrawResults();
                    }
                    else if (graph_count == 3)
                    {
                        _iqPolarNumericStrmResult.DrawResults();
                    }
                    else
                    {
                        _iqPolarNumericStrmResult.DrawResults();
                        _iqPolarNumericChanResult.DrawResults();
                    }
                   
                    break;
                case ViewSelect.EVMvsCarrier:
                    for (int i = 0; i < graph_count; i++) {
                        if (seg_index[i] == 1)
                            m_resultArrayName = NameStrings.TraceStrmChListArray_ + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMCARRIER];
                        else
                            m_resultArrayName = NameStrings.TraceStrmChSeg2ListArray_ + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMCARRIER];

                        _evmVsCarrierGraphResultStrm[i].ResultArrayName = m_resultArrayName;
                        _evmVsCarrierGraphResultStrm[i].ResultArrayIndex = result_index[i];
                        _evmVsCarrierGraphResultStrm[i].Seg = seg_index[i];
                        _evmVsCarrierGraphResultStrm[i].DrawResults();
                    }
                    break;

                case ViewSelect.EVMvsSymbol:

                    string resultArrayStr;
                    if (m_evsViewtype.Value == EvmVsSymbolViewType.Stream)
                    {
                        resultArrayStr = WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL];
                    }
                    else
                    {
                        resultArrayStr = WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL_CHAN];
                    }

                    for (int i = 0; i < graph_count; i++)
                    {
                        if (seg_index[i] == 1)
                            m_resultArrayName = NameStrings.TraceStrmChListArray_ + resultArrayStr;
                        else
                            m_resultArrayName = NameStrings.TraceStrmChSeg2ListArray_ + resultArrayStr;

                        _evmVsSymbolGraphResult[i].ResultArrayName = m_resultArrayName;
                        _evmVsSymbolGraphResult[i].ResultArrayIndex = result_index[i];
                        _evmVsSymbolGraphResult[i].Seg = seg_index[i];
                        _evmVsSymbolGraphResult[i].DrawResults();
                    }
                    break;
                case ViewSelect.SpectrumFlatness:
                    for (int i = 0; i < graph_count; i++) {
                        if (seg_index[i] == 1)
                            m_resultArrayName = NameStrings.TraceStrmChListArray_ + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_SPECFLATNESS];
                        else
                            m_resultArrayName = NameStrings.TraceStrmChSeg2ListArray_ + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_SPECFLATNESS];

                        _flatnessResult[i].ResultArrayName = m_resultArrayName;
                        _flatnessResult[i].ResultArrayIndex = result_index[i];
                        _flatnessResult[i].Stream = result_index[i] + 1;
                        _flatnessResult[i].Chan = result_index[i] + 1;
                        _flatnessResult[i].Seg = seg_index[i];
                        _flatnessResult[i].DrawResults();
                    }
                    break;
                case ViewSelect.FFT_SEM:
                    if (Utilities.IsTwo80(m_radioStd))
                    {
                        if ((Agilent.SA.Types.WlanMimoType)m_mimoType.Value == Agilent.SA.Types.WlanMimoType.WLAN_MIMOTYPE_1X1)
                            graph_count = 1;
                        else if ((Agilent.SA.Types.WlanMimoType)m_mimoType.Value == Agilent.SA.Types.WlanMimoType.WLAN_MIMOTYPE_2X2)
                            graph_count = 2;
                        else if ((Agilent.SA.Types.WlanMimoType)m_mimoType.Value == Agilent.SA.Types.WlanMimoType.WLAN_MIMOTYPE_4X4)
                            graph_count = 4;
                    }
                    for (int i = 0; i < graph_count; i ++)
                    {
                        m_resultArrayName = NameStrings.TraceStrmChListArray_ + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FFTSEMSPEC];
                        if (!Utilities.IsTwo80(m_radioStd) &&
                            (Agilent.SA.Types.WlanMimoType)m_mimoType.Value == Agilent.SA.Types.WlanMimoType.WLAN_MIMOTYPE_8X8 &&
                            m_viewPageNumber.Value == 2)
                            m_resultArrayIndex = i + 4;
                        else
                            m_resultArrayIndex = i;
                        
                        _fftSemResultChan[i].ResultArrayName = m_resultArrayName; 
                        _fftSemResultChan[i].ResultArrayIndex = m_resultArrayIndex;
                        _fftSemResultChan[i].DrawResults();
                    }
                    break;
                case ViewSelect.ChannelMatrix:
                    _channelMatrixMimoTextResult.DrawResults();
                    if (Utilities.IsTwo80(m_radioStd) && (Agilent.SA.Types.WlanMimoType)m_mimoType.Value == Agilent.SA.Types.WlanMimoType.WLAN_MIMOTYPE_4X4)
                        _channelMatrixMimoTextResultWin2.DrawResults();
                    break;
                case ViewSelect.StreamSummary:
                    _streamSummaryResult.DrawResults();

                    if (((Agilent.SA.Types.WlanMimoType)m_mimoType.Value == Agilent.SA.Types.WlanMimoType.WLAN_MIMOTYPE_8X8) ||
                        ((Agilent.SA.Types.WlanMimoType)m_mimoType.Value == Agilent.SA.Types.WlanMimoType.WLAN_MIMOTYPE_6X6) ||
                        (Utilities.IsTwo80(m_radioStd) && (Agilent.SA.Types.WlanMimoType)m_mimoType.Value == Agilent.SA.Types.WlanMimoType.WLAN_MIMOTYPE_4X4))
                        _streamSummaryResultWin2.DrawResults();
                    break;
                case ViewSelect.ChannelSummary:
                    _channelSummaryResult.DrawResults();

                    if (((Agilent.SA.Types.WlanMimoType)m_mimoType.Value == Agilent.SA.Types.WlanMimoType.WLAN_MIMOTYPE_8X8) ||
                        ((Agilent.SA.Types.WlanMimoType)m_mimoType.Value == Agilent.SA.Types.WlanMimoType.WLAN_MIMOTYPE_6X6) ||
                        (Utilities.IsTwo80(m_radioStd) && (Agilent.SA.Types.WlanMimoType)m_mimoType.Value == Agilent.SA.Types.WlanMimoType.WLAN_MIMOTYPE_4X4))
                        _channelSummaryResultWin2.DrawResults();
                    break;
                case ViewSelect.BurstInfo:
                    _burstInfoResult.DrawResults();
                    if (Utilities.Is11ac(m_radioStd))
                    {
                        _acVHTLSigInfoResult.DrawResults();
                    }
                    else if (Utilities.Is11ax(m_radioStd))
                    {
                        _axVHTLSigInfoResult.DrawResults();
                    }
                    else
                    {
                        _htlSigInfoResult.DrawResults();
                    }
                    break;
                case ViewSelect.UserInfo:
                    _userInfoResult.DrawResults();
                    _sigBUserInfoResult.DrawResults();
                    _sigBCommonInfoResult.DrawResults();
                    break;
            }
        }

        protected void RedrawFreqResp() {
            for (int idx = 0; idx < 4; idx++)
            {
                CalculateResultArrayNameIndex(idx);
                _freqRespGraphResult[idx].DrawResults();
            }
        }

        protected void RedrawEqImpResp() {
            for (int idx = 0; idx < 4; idx++)
            {
                CalculateResultArrayNameIndex(idx);
                _eqImpRespGraphResult[idx].DrawResults();
            }
            
        }

        protected void changeSelectedWindow()
        {
            m_selectedWindow.Value = CurrentView.SelectedWindow;
        }
        protected override void ProcessViewDisplayKey() {
            ActiveFunction.SelectedObject = null;
            // Load the window type panel, and call WlanEvm.ViewDisplay.setContext
            PanelBase.SetContext(new Agilent.SA.Application.SoftPanelActivationInfo(
                typeof(ViewDisplayPanelInfo), new object[] { this }));
        }
        protected override void ProcessTraceKey() {
            PanelBase.SetContext(new Agilent.SA.Application.SoftPanelActivationInfo(
                typeof(TraceDetectorPanelInfo), new object[] { this }));
        }

        protected override void ProcessAmplitudeKey() {
            PanelBase.SetContext(new Agilent.SA.Application.SoftPanelActivationInfo(
                typeof(EvmMimoAmpYScalePanelInfo), new object[] { this }));
        }

        protected override void ProcessSpanKey() {
            PanelBase.SetContext(new Agilent.SA.Application.SoftPanelActivationInfo(
                typeof(EvmMimoXScalePanelInfo), new object[] { this }));
        }

        protected override void ProcessTriggerKey() {
            if (Agilent.SA.Utils.IoUtils.SyncPXIeSupported)
            {
                PanelBase.SetContext(new Agilent.SA.Application.SoftPanelActivationInfo(
                    typeof(WlanMimoTriggerPannelInfoEx), new object[] { DataDictionary }));
            }
            else
            {
                PanelBase.SetContext(new Agilent.SA.Application.SoftPanelActivationInfo(
                    typeof(Agilent.SA.Measurements.OnlyOneTriggerPannelInfoEx), new object[] { DataDictionary }));
            }
        }

        protected override void ProcessMeasSetupKey() {
            if (Agilent.SA.Utils.IoUtils.SyncPXIeSupported)
            {
                PanelBase.SetContext(new Agilent.SA.Application.SoftPanelActivationInfo(
                    typeof(WlanMimoEvmMeasSetupPanelInfo), new object[] { this }));
            }
            else
            {
                base.ProcessMeasSetupKey();
            }
        }

    }
}
