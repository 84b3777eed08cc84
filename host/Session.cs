using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;

namespace MeasHost {
    /// <summary>
    /// One opened view container: the stand-in measurement, the application view that owns the
    /// soft panels, and the container itself, built through its own constructor as the
    /// application builds it.
    /// </summary>
    public class Session {
        /// <summary>The hard keys of the front panel, each the name of a Process...Key method.</summary>
        public static readonly string[] HardKeys = {
            "Frequency", "Span", "Amplitude", "BW", "Sweep", "Trace", "Marker", "MarkerFunction",
            "NextMarker", "PeakSearch", "MeasSetup", "ViewDisplay", "Trigger", "InputOutput",
            "ModeSetup", "System",
        };

        // The measurement stand-in that each view container casts its measurement to.
        private static readonly Dictionary<string, Func<IMeasurement>> Measurements =
            new Dictionary<string, Func<IMeasurement>> {
                { "GpsaMeasViewContainer", () => new GPSAMeasurement() },
                { "ListSweepViewContainer", () => new GPSAMeasurement() },

                // Channel power family
                { "ChpViewContainer", () => new Agilent.SA.Measurements.ChannelPower.ChpMeasurement() },
                { "Cdma2kChpViewContainer", () => new Agilent.SA.Measurements.ChannelPower.ChpMeasurement(MeasMode.Cdma2k) },
                { "Cdma1xevChpViewContainer", () => new Agilent.SA.Measurements.ChannelPower.ChpMeasurement(MeasMode.Cdma1xEVDO) },
                { "Agilent.SA.Measurements.OccupiedBW.ObwViewContainer", () => new Agilent.SA.Measurements.OccupiedBW.ObwMeasurement(MeasMode.NormalSweeping) },
                { "CMMBObwViewContainer", () => new Agilent.SA.Measurements.OccupiedBW.ObwMeasurement(MeasMode.Cmmb, "CMMB") },
                { "ISDBTObwViewContainer", () => new Agilent.SA.Measurements.OccupiedBW.ObwMeasurement(MeasMode.Isdbt, "ISDB-T") },
                { "TdscdmaObwViewContainer", () => new Agilent.SA.Measurements.OccupiedBW.ObwMeasurement(MeasMode.TdScdma) },
                { "McObwViewContainer", () => new Agilent.SA.Measurements.OccupiedBW.ObwMeasurement(MeasMode.Lte) },
                { "LteAdvObwViewContainer", () => new Agilent.SA.Measurements.OccupiedBW.ObwMeasurement(MeasMode.Lte) },
                { "TddLteAdvObwViewContainer", () => new Agilent.SA.Measurements.OccupiedBW.ObwMeasurement(MeasMode.Lte) },
                { "AcprViewContainer", () => new Agilent.SA.Measurements.Acpr.AcprMeasurement() },
                { "DigitalCATVAcprViewContainer", () => new Agilent.SA.Measurements.Acpr.AcprMeasurement(MeasMode.Dvbt, "DigitalCATV") },
                { "DigitalVideoAcprViewContainer", () => new Agilent.SA.Measurements.Acpr.AcprMeasurement(MeasMode.Dvbt, "DigitalVideo") },
                { "ISDBTAcprViewContainer", () => new Agilent.SA.Measurements.Acpr.AcprMeasurement(MeasMode.Isdbt, "ISDB-T") },
                { "TdscdmaAcprViewContainer", () => new Agilent.SA.Measurements.Acpr.AcprMeasurement(MeasMode.TdScdma) },
                { "DTMBAcprViewContainer", () => new Agilent.SA.Measurements.Acpr.AcprMeasurement(MeasMode.Dtmb, "DTMB") },
                { "BTObwViewContainer", () => new Agilent.SA.Measurements.OccupiedBW.ObwMeasurement(MeasMode.BT) },
                { "DigitalVideoChpViewContainer", () => new Agilent.SA.Measurements.ChannelPower.DigitalVideoChpMeasurement(MeasMode.Dvbt, "DVBTH", 7.61e6, Agilent.SA.Measurements.ChannelPower.enumViewSelectDVBTH.RfSpectrum) },
                { "DigitalCATVChpViewContainer", () => new Agilent.SA.Measurements.ChannelPower.DigitalVideoChpMeasurement(MeasMode.Dvbt, "DigitalCATV", 7.61e6, Agilent.SA.Measurements.ChannelPower.enumViewSelectDVBTH.RfSpectrum) },
                { "DTMBChpViewContainer", () => new Agilent.SA.Measurements.ChannelPower.DigitalVideoChpMeasurement(MeasMode.Dtmb, "DTMB", 7.56e6, Agilent.SA.Measurements.ChannelPower.enumViewSelectDTMB.NormalSpectrum) },
                { "CMMBChpViewContainer", () => new Agilent.SA.Measurements.ChannelPower.DigitalVideoChpMeasurement(MeasMode.Cmmb, "CMMB", 7.512e6, Agilent.SA.Measurements.ChannelPower.enumViewSelectCMMB.RfSpectrum) },
                { "ISDBTChpViewContainer", () => new Agilent.SA.Measurements.ChannelPower.DigitalVideoChpMeasurement(MeasMode.Isdbt, "ISDBT", 5.6e6, Agilent.SA.Measurements.ChannelPower.enumViewSelectISDBT.Rf_Spectrum) },
                { "AcpMeasViewContainer", () => new Agilent.SA.Measurements.AcpMeasurement.AcpMeasurement() },
                { "McChpViewContainer", () => new Agilent.SA.Measurements.ChannelPower.McChpMeasurement("LTEADVFDD") },
                { "LteAdvChpViewContainer", () => new Agilent.SA.Measurements.ChannelPower.McChpMeasurement("LTEADVFDD") },
                { "WlanChpViewContainer", () => new Agilent.SA.Measurements.ChannelPower.WlanChpMeasurement() },
                // The multi-standard radio screens: their Frequency key opens the MSR carrier setup chain.
                { "MsrChpViewContainer", () => new Agilent.SA.Measurements.ChannelPower.MsrChpMeasurement() },
                { "MsrObwViewContainer", () => new Agilent.SA.Measurements.OccupiedBW.ObwMeasurement(MeasMode.Msr) },
                { "CMMBAcprViewContainer", () => new Agilent.SA.Measurements.Acpr.AcprMeasurement(MeasMode.Cmmb, "CMMB") },
                { "McAcprViewContainer", () => new Agilent.SA.Measurements.Acpr.McAcprMeasurement(false) },
                { "LteAdvFDDAcprViewContainer", () => new Agilent.SA.Measurements.Acpr.McAcprMeasurement(false) },
                { "LteAdvTDDAcprViewContainer", () => new Agilent.SA.Measurements.Acpr.McAcprMeasurement(true) },
                { "MsrAcprViewContainer", () => new Agilent.SA.Measurements.Acpr.MsrAcprMeasurement() },

                // Spectrum power measurements
                { "ToiViewContainer", () => new Agilent.SA.Measurements.Toi.ToiMeasurement() },
                { "HarmonicsViewContainer", () => new Agilent.SA.Measurements.Harmonics.HarmonicsMeasurement() },
                { "SpotFrequencyViewContainer", () => new Agilent.SA.Measurements.SpotFrequency.SpotFrequencyMeasurement() },
                { "CcdfViewContainer", () => new Agilent.SA.Measurements.Ccdf.CcdfMeasurement() },
                { "MsrCcdfViewContainer", () => new Agilent.SA.Measurements.Ccdf.CcdfMeasurement(MeasMode.Msr, "MSR") },
                { "CMMBCcdfViewContainer", () => new Agilent.SA.Measurements.Ccdf.CcdfMeasurement(MeasMode.Cmmb, "CMMB") },
                { "DTMBCcdfViewContainer", () => new Agilent.SA.Measurements.Ccdf.CcdfMeasurement(MeasMode.Dtmb, "DTMB") },
                { "DigitalCATVCcdfViewContainer", () => new Agilent.SA.Measurements.Ccdf.CcdfMeasurement(MeasMode.Dvbt, "DigitalCATV") },
                { "DigitalVideoCcdfViewContainer", () => new Agilent.SA.Measurements.Ccdf.CcdfMeasurement(MeasMode.Dvbt, "DigitalVideo") },
                { "ISDBTCcdfViewContainer", () => new Agilent.SA.Measurements.Ccdf.CcdfMeasurement(MeasMode.Isdbt, "ISDB-T") },
                { "SemMeasurementViewContainer", () => new Agilent.SA.Measurements.Sem.SemMeasurement() },
                { "DTMBSemViewContainer", () => new Agilent.SA.Measurements.Sem.SemMeasurement(MeasMode.Dtmb, "DTMB") },
                { "DigitalCATVSemViewContainer", () => new Agilent.SA.Measurements.Sem.SemMeasurement(MeasMode.Dvbt, "DigitalCATV") },
                { "SpuriousEmissionViewContainer", () => new Agilent.SA.Measurements.SpuriousEmission.SpuriousEmissionMeasurement() },
                { "McSpurViewContainer", () => new Agilent.SA.Measurements.SpuriousEmission.SpuriousEmissionMeasurement(MeasMode.LTEADV) },
                { "CMMBSemViewContainer", () => new Agilent.SA.Measurements.Sem.SemMeasurement(MeasMode.Cmmb, "CMMB") },
                { "DigitalVideoSemViewContainer", () => new Agilent.SA.Measurements.Sem.SemMeasurement(MeasMode.DigitalVideoSem, "DigitalVideo") },
                { "ISDBTSemViewContainer", () => new Agilent.SA.Measurements.Sem.SemMeasurement(MeasMode.DigitalVideoSem, "ISDB-T") },
                { "TdscdmaSemMeasurementViewContainer", () => new Agilent.SA.Measurements.Sem.SemMeasurement(MeasMode.TdScdma) },
                { "WlanSemMeasurementViewContainer", () => new Agilent.SA.Measurements.Sem.WlanSemMeasurement() },
                { "TddLteCcdfViewContainer", () => new Agilent.SA.Measurements.Ccdf.CcdfMeasurement(MeasMode.TdLte) },
                { "LteAdvSemViewContainer", () => new Agilent.SA.Measurements.Sem.McSemMeasurement() },
                { "MsrSemViewContainer", () => new Agilent.SA.Measurements.Sem.MsrSemMeasurement() },
                { "TdscdmaCcdfViewContainer", () => new Agilent.SA.Measurements.Ccdf.CcdfMeasurement(MeasMode.TdScdma) },
                { "TxSpurViewContainer", () => new Agilent.SA.Measurements.TxSpur.TxSpurMeasurement() },
                { "IdenPowerMeasViewContainer", () => new Agilent.SA.Measurements.IdenPower.IdenPowerMeasurement() },
                { "DemodMotoTalkMeasViewContainer", () => new Agilent.SA.Measurements.MotoTalk.MotoTalkMeasurement() },
                { "DemodIdenMeasViewContainer", () => new Agilent.SA.Measurements.Iden.DemodIdenMeasurement() },
                { "TdscdmaTxPowerViewContainer", () => new Agilent.SA.Measurements.TxPower.TxPowerMeas(MeasMode.TDSCDMA) },
                { "ApdViewContainer", () => new Agilent.SA.Measurements.Apd.ApdMeasurement() },
                { "SpectralFlatViewContainer", () => new Agilent.SA.Measurements.SpectralFlatness.SpectralFlatnessMeasurement() },
                { "TdscdmaSpuriousEmissionViewContainer", () => new Agilent.SA.Measurements.SpuriousEmission.SpuriousEmissionMeasurement(MeasMode.TdScdma) },
                { "MsrSpurViewContainer", () => new Agilent.SA.Measurements.SpuriousEmission.SpuriousEmissionMeasurement(MeasMode.X6) },
                { "DigitalVideoSpuriousEmissionViewContainer", () => new Agilent.SA.Measurements.SpuriousEmission.SpuriousEmissionMeasurement(MeasMode.Dvbt, "DigitalVideo") },

                // EMI and monitoring
                { "RtsaMeasViewContainer", () => new Agilent.SA.Measurements.Rtsa.RtsaMeasurement() },
                { "MonitorSpecViewContainer", () => new Agilent.SA.Measurements.MonitorSpectrum.MonitorSpecMeasurement() },
                { "GsmMonitorSpecViewContainer", () => new Agilent.SA.Measurements.MonitorSpectrum.GsmMonitorSpecMeasurement() },
                { "Cdma2kMonitorSpecViewContainer", () => new Agilent.SA.Measurements.MonitorSpectrum.MonitorSpecMeasurement() },
                { "Cdma1xevMonitorSpecViewContainer", () => new Agilent.SA.Measurements.MonitorSpectrum.MonitorSpecMeasurement() },
                { "StripChartViewContainer", () => new Agilent.SA.Measurements.StripChart.StripChartMeasurement() },
                { "CMMBMonitorSpecViewContainer", () => new Agilent.SA.Measurements.MonitorSpectrum.DigitalVideoMonitorSpecMeasurement("CMMB") },
                { "DTMBMonitorSpecViewContainer", () => new Agilent.SA.Measurements.MonitorSpectrum.DigitalVideoMonitorSpecMeasurement("DTMB") },
                { "DigitalCATVMonitorSpecViewContainer", () => new Agilent.SA.Measurements.MonitorSpectrum.DigitalVideoMonitorSpecMeasurement("DigitalCATV") },
                { "DigitalVideoMonitorSpecViewContainer", () => new Agilent.SA.Measurements.MonitorSpectrum.DigitalVideoMonitorSpecMeasurement("DigitalVideo") },
                { "BTMonitorSpecViewContainer", () => new Agilent.SA.Measurements.MonitorSpectrum.BtMonitorSpecMeasurement() },
                { "ISDBTMonitorSpecViewContainer", () => new Agilent.SA.Measurements.MonitorSpectrum.DigitalVideoMonitorSpecMeasurement("ISDB-T") },
                { "PhaseNoiseMonitorSpecViewContainer", () => new Agilent.SA.Measurements.MonitorSpectrum.MonitorSpecMeasurement() },
                { "TdscdmaMonitoSpecViewContainer", () => new Agilent.SA.Measurements.MonitorSpectrum.MonitorSpecMeasurement(Agilent.SA.Types.RadioStandard.TDScdma) },
                { "WlanMonitorSpecViewContainer", () => new Agilent.SA.Measurements.MonitorSpectrum.MonitorSpecMeasurement(Agilent.SA.Types.WLANRadioStandard.IEEE802_11a) },
                { "LteAdvMonitorSpecViewContainer", () => new Agilent.SA.Measurements.MonitorSpectrum.McMonitorSpectrum() },
                { "McMonitorSpecViewContainer", () => new Agilent.SA.Measurements.MonitorSpectrum.McMonitorSpectrum() },
                { "MsrMonitorSpecViewContainer", () => new Agilent.SA.Measurements.MonitorSpectrum.MsrMonitorSpectrum() },
                { "TddLteAdvMonitorSpecViewContainer", () => new Agilent.SA.Measurements.MonitorSpectrum.McMonitorSpectrum(Agilent.SA.LteDuplexDivisionMode.Tdd) },
                { "WimaxMonitorSpecViewContainer", () => new Agilent.SA.Measurements.MonitorSpectrum.MonitorSpecMeasurement(Agilent.SA.Measurements.WimaxOfdmaRadioStandard.WiMAX) },
                { "FreqScanViewContainer", () => new Agilent.SA.Measurements.FrequencyScan.FreqScanMeasurement() },
                { "LogPlotViewContainer", () => new Agilent.SA.Measurements.LogPlot.LogPlotMeasurement() },
                { "DanViewContainer", () => new Agilent.SA.Measurements.DisturbanceAnalyzer.DanMeasurement() },
                { "MonitorSpectrumViewContainer", () => new Agilent.SA.Measurements.IFMonitorSpectrum.MonitorSpectrumMeasurement() },

                // Noise figure, analog demod and IQ
                { "WaveformViewContainer", () => new Agilent.SA.Measurements.Waveform.WaveformMeas() },
                { "IQAnalyzerWaveformViewContainer", () => new Agilent.SA.Measurements.Waveform.WaveformMeas() },
                { "PhaseNoiseWaveformViewContainer", () => new Agilent.SA.Measurements.Waveform.WaveformMeas() },
                { "TdscdmaWaveformViewContainer", () => new Agilent.SA.Measurements.Waveform.WaveformMeas() },
                { "WcdmaWaveformViewContainer", () => new Agilent.SA.Measurements.Waveform.WaveformMeas() },
                { "Cdma1xevWaveformViewContainer", () => new Agilent.SA.Measurements.Waveform.WaveformMeas() },
                { "Cdma2kWaveformViewContainer", () => new Agilent.SA.Measurements.Waveform.WaveformMeas() },
                { "ComplexSpectrumViewContainer", () => new Agilent.SA.Measurements.ComplexSpectrum.ComplexSpectrumMeas() },
                { "VectorMeasViewContainer", () => new Agilent.SA.Measurements.Vector.VectorMeasurement() },
                { "DemodDigMeasViewContainer", () => new Agilent.SA.Measurements.DemodDig.DemodDigMeasurement() },
                { "DemodAnaMeasViewContainer", () => new Agilent.SA.Measurements.DemodAna.DemodAnaMeasurement() },
                { "CMMBWaveformViewContainer", () => new Agilent.SA.Measurements.Waveform.WaveformMeas("Waveform", "CMMB") },
                { "DTMBWaveformViewContainer", () => new Agilent.SA.Measurements.Waveform.WaveformMeas("Waveform", "DTMB") },
                { "ISDBTWaveformViewContainer", () => new Agilent.SA.Measurements.Waveform.WaveformMeas("Waveform", "ISDB-T") },
                { "DigitalCATVWaveformViewContainer", () => new Agilent.SA.Measurements.Waveform.WaveformMeas("Waveform", "DigitalCATV") },
                { "DigitalVideoWaveformViewContainer", () => new Agilent.SA.Measurements.Waveform.WaveformMeas("Waveform", "DigitalVideo") },
                { "LteAdvWaveformViewContainer", () => new Agilent.SA.Measurements.Waveform.WaveformMeas("Waveform", "LTE-Advanced") },
                { "MsrWaveformViewContainer", () => new Agilent.SA.Measurements.Waveform.WaveformMeas("Waveform", "MSR") },
                { "GsmWaveformViewContainer", () => new Agilent.SA.Measurements.Waveform.WaveformMeas("Waveform", "GSM") },
                { "WlanWaveformViewContainer", () => new Agilent.SA.Measurements.Waveform.WaveformMeas("Waveform", "WLAN") },
                { "WimaxOfdmaWaveformViewContainer", () => new Agilent.SA.Measurements.Waveform.WaveformMeas("Waveform", "WiMAX OFDMA") },
                { "ADemodViewContainer", () => new Agilent.SA.Measurements.ADemod.ADemodMeasurement("FM") },
                { "FMStereoViewContainer", () => new Agilent.SA.Measurements.ADemod.ADemodMeasurement("FMSTereo") },
                { "NoiseFigureViewContainer", () => new Agilent.SA.Measurements.NoiseFigure.NoiseFigureMeasurement() },

                // cdma2000 and 1xEV-DO
                { "Agilent.SA.Measurements.PvT1xev.PvTViewContainer", () => new Agilent.SA.Measurements.PvT1xev.PvTMeasurement() },
                { "RhoCdma2kViewContainer", () => new Agilent.SA.Measurements.Cdma2kRho.RhoCdma2kMeasurement() },
                { "CdpCdma2kViewContainer", () => new Agilent.SA.Measurements.CodeDomainCdma2k.CdpCdma2kMeasurement() },
                { "Cdp1xEvdoViewContainer", () => new Agilent.SA.Measurements.Cdp1xEvdo.Cdp1xEvdoMeasurement() },
                { "CdpRL1xEvdoViewContainer", () => new Agilent.SA.Measurements.Cdp1xEvdo.CdpRL1xEvdoMeasurement() },
                { "RhoCdma1xevViewContainer", () => new Agilent.SA.Measurements.RhoCdma1xev.RhoCdma1xevMeasurement() },
                { "RLRhoCdma1xevViewContainer", () => new Agilent.SA.Measurements.RLRhoCdma1xev.RLRhoCdma1xevMeasurement() },

                // W-CDMA and TD-SCDMA
                { "TdscdmaPvTViewContainer", () => new Agilent.SA.Measurements.TdPvT.TdscdmaPvTMeasurement() },
                { "QpskEvmViewContainer", () => new Agilent.SA.Measurements.QpskEvm.QpskEvmMeasurement() },
                { "WcdmaQpskEvmViewContainer", () => new Agilent.SA.Measurements.QpskEvm.QpskEvmMeasurement() },
                { "RhoWcdmaViewContainer", () => new Agilent.SA.Measurements.WcdmaRho.RhoWcdmaMeasurement() },
                { "CdpWcdmaViewContainer", () => new Agilent.SA.Measurements.CodeDomainWcdma.CdpWcdmaMeasurement() },
                { "TdEvmViewContainer", () => new Agilent.SA.Measurements.TdEvm.TdEvmMeasurement() },
                { "TdCdpViewContainer", () => new Agilent.SA.Measurements.TdCdp.TdCdpMeasurement() },
                { "CombinedWcdmaViewContainer", () => new Agilent.SA.Measurements.CombinedWcdma.CombinedWcdmaMeasurement() },

                // GSM, EDGE and power steps
                { "Agilent.SA.Measurements.PvT.PvTViewContainer", () => new Agilent.SA.Measurements.PvT.PvTMeasurement() },
                { "PferViewContainer", () => new Agilent.SA.Measurements.GmskPfer.PferMeas() },
                { "EdgeEvmViewContainer", () => new Agilent.SA.Measurements.EdgeEvm.EdgeEvmMeasurement() },
                { "OrfsViewContainer", () => new Agilent.SA.Measurements.Orfs.OrfsMeasurement() },
                { "CGsmViewContainer", () => new Agilent.SA.Measurements.CombinedGsm.CGsmMeasurement() },
                { "LPSViewContainer", () => new Agilent.SA.Measurements.ListPowerStep.ListPowerStepMeasurement() },
                { "GsmLPSViewContainer", () => new Agilent.SA.Measurements.ListPowerStep.ListPowerStepMeasurement() },
                { "PowerStepViewContainer", () => {
                    var meas = new Agilent.SA.Measurements.PowerStep.PowerStepMeas();
                    meas.MarkerPG.MarkerImmediate = new Agilent.SA.Measurements.PowerStep.MarkerImmediate(meas.DataDictionary, meas.MarkerPG);
                    return meas;
                } },

                // LTE, MSR and VSA
                { "VsaMeasViewContainer", () => new Agilent.SA.Measurements.VSA.VsaMeasurementBase() },
                { "VsaMeasViewContainerEx", () => new Agilent.SA.Measurements.VSA.VsaMeasurementBaseEx() },
                { "EtcTimingViewContainer", () => new Agilent.SA.Measurements.EtcTiming.EtcTimingMeas() },
                { "LteAdvPvTViewContainer", () => new Agilent.SA.Measurements.LtePvT.LteAdvPvTMeasurement() },
                { "LteAdvEvmViewContainer", () => new Agilent.SA.Measurements.LteAdvEvm.LteAdvEvmMeasurement() },
                { "MsrCevmViewContainer", () => new Agilent.SA.Measurements.MsrCevm.MsrCevmMeasurement() },
                { "TransmitAnalysisMeasViewContainer", () => new Agilent.SA.Measurements.TransmitAnalysisMeasurement.TransmitAnalysisMeasurement() },
                { "LteAdvCevmViewContainer", () => new Agilent.SA.Measurements.LteAdvCevm.LteAdvCevmMeasurement() },

                // WLAN and WiMAX
                { "Agilent.SA.Measurements.WlanPvT.PvTViewContainer", () => new Agilent.SA.Measurements.WlanPvT.WlanPvTMeasurement() },
                { "WlanOfdmMeasViewContainer", () => new Agilent.SA.Measurements.WlanOfdm.WlanOfdmMeasurement() },
                { "WlanDsssMeasViewContainer", () => new Agilent.SA.Measurements.WlanDsss.WlanDsssMeasurement() },
                { "WimaxMeasViewContainer", () => new Agilent.SA.Measurements.Wimax.WimaxMeasurement() },
                { "Agilent.SA.Measurements.WlanEvm.WlanEvmViewContainer", () => new Agilent.SA.Measurements.WlanEvm.WlanEvmMeasurement() },
                { "WLANEvmMimoViewContainer", () => new Agilent.SA.Measurements.WlanEvmMimo.WlanEvmMimo() },
                { "CWlanViewContainer", () => new Agilent.SA.Measurements.CombinedWlan.WlanCombinedMeasurement() },
                { "CFWimaxViewContainer", () => new Agilent.SA.Measurements.CombinedFixWimax.CombinedFixWimaxMeasurement() },
                { "FlexibleCaptureWlanMeasViewContainer", () => new Agilent.SA.Measurements.WLANFlexibleCaptureMeasurement.FlexibleCaptureWlanMeasurement() },
                { "FlexibleCaptureMeasViewContainer", () => new Agilent.SA.Measurements.FlexibleCaptureMeasurement.FlexibleCaptureMeasurement() },
                { "Agilent.SA.Measurements.WlanIbspMeasurement.IbspMeasViewContainer", () => new Agilent.SA.Measurements.WlanIbspMeasurement.IbspMeasurement() },
                { "WimaxOfdmaModAnalysisViewContainer", () => new Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement.WimaxOfdmaModAnalysisMeasurement() },

                // Digital video
                { "CMMBEvmViewContainer", () => new Agilent.SA.Measurements.CMMBEvmMeasurement.CMMBEvmMeasurement() },
                { "DTMBEvmViewContainer", () => new Agilent.SA.Measurements.DTMBEvmMeasurement.DTMBEvmMeasurement() },
                { "DigitalCATVEvmViewContainer", () => new Agilent.SA.Measurements.DigitalCATVEvmMeasurement.DigitalCATVEvmMeasurement() },
                { "EVMDigitalVideoViewContainer", () => new Agilent.SA.Measurements.EVMDigitalVideoMeasurement.EVMDigitalVideoMeasurement() },
                { "ISDBTEvmViewContainer", () => new Agilent.SA.Measurements.ISDBTEvmMeasurement.ISDBTEvmMeasurement() },
                { "IbemMeasViewContainer", () => new Agilent.SA.Measurements.IbemMeasurement.IbemMeasurement() },
                { "Agilent.SA.Measurements.IbspMeasurement.IbspMeasViewContainer", () => new Agilent.SA.Measurements.SweptBT.IbspMeasurement() },
                { "T2EVMViewContainer", () => new Agilent.SA.Measurements.T2EVMMeasurement.T2EVMMeasurement() },

                // Shared panels and views of src/
                { "McCcdfViewContainer", () => new Agilent.SA.Measurements.Ccdf.CcdfMeasurement(MeasMode.Fdd, "LTE") },
                { "WcdmaCcdfViewContainer", () => new Agilent.SA.Measurements.Ccdf.CcdfMeasurement(MeasMode.W3g, "W-CDMA") },
                { "LteAdvCcdfViewContainer", () => new Agilent.SA.Measurements.Ccdf.CcdfMeasurement(MeasMode.Fdd, "LTE-Advanced FDD") },
                { "TddLteAdvCcdfViewContainer", () => new Agilent.SA.Measurements.Ccdf.CcdfMeasurement(MeasMode.TdLte, "LTE-Advanced TDD") },
                { "SAMViewContainer", () => new Agilent.SA.Measurements.SAMMeasurement() },
            };

        public ApplicationView View { get; }
        public IMeasurement Measurement { get; private set; }
        public MeasurementViewContainer Container { get; private set; }

        /// <summary>Opens the container NAME; onScreen: as the start does, with the application's view on screen (its window made) first.</summary>
        public Session(string containerName, bool onScreen = false) {
            if (ContainerTypes().All(t => KeyOf(t) != containerName))
                throw new ArgumentException("no view container named " + containerName + "; run with no argument for the list");
            InstrumentServiceProvider.AddService<ISAResourceManagerFactory>(new SAResourceManagerFactory());
            View = new ApplicationView();
            // The application's window is on screen before a measurement is chosen.
            if (onScreen)
                View.CreateControl();
            // The application answers a view's request for the Meas panel, and Restore Mode
            // Defaults (the state manager's mode preset) presets the shown measurement.
            View.MeasurePanelRequested += (s, e) => View.PanelBase.SetContext(new SoftPanelActivationInfo(new MeasurePanelInfo(this)));
            StateManager states = InstrumentServiceProvider.GetService<IStateManager>() as StateManager;
            if (states != null)
                states.PresetRequested += type => { if (_shown == this) PresetMode(); };
            // One application shows one measurement: a session opened after another takes its place, whose screen stops
            // drawing and listening.
            if (_shown != null && _shown.Container != null && !_shown.Container.IsDisposed)
                _shown.View.ShowMeasurementView(null);
            _shown = this;
            Open(containerName);
        }

        // The session last opened, whose screen is the one shown.
        private static Session _shown;

        // The application (mode) the shown measurement belongs to.
        private IApplication _mode;

        /// <summary>Shows the view container NAME for a new stand-in measurement, as a measurement is chosen in the application.</summary>
        public void Open(string containerName) {
            Type type = ContainerTypes().First(t => KeyOf(t) == containerName);
            Measurement = Measurements[containerName]();
            // The application the measurement belongs to, as the panels ask the application container for it.
            ApplicationContainer apps = InstrumentServiceProvider.GetService<IApplicationContainer>() as ApplicationContainer;
            string lteAdv = LteAdvModeName(containerName);
            Agilent.SA.Measurements.MeasurementBase measurementBase = Measurement as Agilent.SA.Measurements.MeasurementBase;
            if (lteAdv != null && measurementBase != null && measurementBase.ParentApplication.Name != lteAdv)
                measurementBase.ParentApplication = new ModeApplication(Measurement, lteAdv);
            // The IQ analyzer screens run in the IQ analyzer mode, the application with the IQ capture buffer.
            if (IqScreens.Contains(containerName) && measurementBase != null)
                measurementBase.ParentApplication = new IQCaptureApplication(Measurement, measurementBase.ApplicationName);
            _mode = Measurement.ParentApplication ?? new ModeApplication(Measurement, lteAdv ?? measurementBase?.ApplicationName ?? "SA");
            if (apps != null)
                apps.CurrentApplication = _mode;
            // The panels a container opens while it is made read the selected measurement's settings.
            View.PanelBase.DataDictionary = Measurement.DataDictionary;
            object[] args = { Measurement, View };
            object[] extra;
            if (ContainerArgs.TryGetValue(containerName, out extra))
                args = args.Concat(extra.Select(a => a is Func<IMeasurement, object> made ? made(Measurement) : a)).ToArray();
            Container = (MeasurementViewContainer)Activator.CreateInstance(type, args);
            View.ShowMeasurementView(Container);
            // The VSA screens: the application joins the measurement's traces to the screen's trace windows.
            type.GetMethod("ConnectMeasurementToDisplay", new[] { typeof(System.ComponentModel.ISynchronizeInvoke) })?.Invoke(Container, new object[] { Container });
        }

        // Mode preset: the measurement's settings back to their presets, then the view's own preset.
        private void PresetMode() {
            GPSAMeasurement gpsa = Measurement as GPSAMeasurement;
            if (gpsa != null)
                gpsa.MeasPreset(this, EventArgs.Empty);
            (Measurement as Agilent.SA.Measurements.MeasurementBase)?.Preset();
            Container.DoModePreset();
        }

        /// <summary>The view containers of MeasPresentation that the start can open.</summary>
        public static IEnumerable<string> ContainerNames() {
            return ContainerTypes().Select(KeyOf).OrderBy(n => n, StringComparer.Ordinal);
        }

        private static IEnumerable<Type> ContainerTypes() {
            return LoadableTypes()
                .Where(t => KeyOf(t) != null && IsContainer(t));
        }

        // A container whose fields take WPF types does not load where WPF does not run (Mono).
        private static bool IsContainer(Type t) {
            try {
                return !t.IsAbstract && typeof(MeasurementViewContainer).IsAssignableFrom(t);
            } catch (TypeLoadException) {
                return false;
            }
        }

        // The assembly's WPF classes do not load where WPF does not run (Mono); the others still do.
        private static IEnumerable<Type> LoadableTypes() {
            try {
                return Plugin.GetTypes();
            } catch (ReflectionTypeLoadException e) {
                return e.Types.Where(t => t != null);
            }
        }

        /// <summary>The measurement presentation assembly, loaded by name as the application loads it.</summary>
        private static readonly Assembly Plugin = Assembly.Load("MeasPresentation");

        public SoftPanelInfo Panel {
            get { return View.PanelBase.CurrentContextInfo; }
        }

        // The application's File menu: the Import Data and Export Data panels of each screen's mode, by container name
        // (null where the mode has no such panel).
        private static readonly Type[] Dvb = { typeof(DVBImportPanel), typeof(DVBExportPanel) };
        private static readonly Type[] Isdb = { typeof(ISDBImportPanel), typeof(ISDBExportPanel) };
        private static readonly Type[] DvCommon = { typeof(DigitalVideoCommonImportPanel), typeof(DigitalVideoCommonExportPanel) };
        private static readonly Type[] Msr = { typeof(MsrImportDataPanelInfo), typeof(MsrExportDataPanelInfo) };
        private static readonly Type[] Wlan = { typeof(WlanImportPanel), typeof(WlanExportPanel) };
        private static readonly Type[] FlexCap = { typeof(Agilent.SA.Measurements.FlexibleCaptureMeasurement.FlexCapImportDataPanel), typeof(Agilent.SA.Measurements.FlexibleCaptureMeasurement.FlexCapExportDataPanel) };
        private static readonly Type[] Vsa = { typeof(Agilent.SA.UI.VSA.SoftPanels.ImportDataPanel), typeof(Agilent.SA.UI.VSA.SoftPanels.ExportDataPanel) };
        private static readonly Type[] LteAdv = { typeof(Agilent.SA.Measurements.LteAdvCommon.LteAdvImportDataPanelInfo), typeof(Agilent.SA.Measurements.LteAdvCommon.LteAdvExportDataPanelInfo) };
        private static readonly Type[] Emi = { typeof(EmiImportDataPanelInfo), typeof(EmiExportDataPanelInfo) };
        private static readonly Type[] Soapp = { typeof(SoappImportPanel), typeof(SoappExportPanel) };
        private static readonly Dictionary<string, Type[]> DataPanels = new Dictionary<string, Type[]> {
            { "EVMDigitalVideoViewContainer", Dvb }, { "T2EVMViewContainer", Dvb }, { "DigitalVideoAcprViewContainer", Dvb },
            { "DigitalVideoChpViewContainer", Dvb }, { "DigitalVideoCcdfViewContainer", Dvb }, { "DigitalVideoSemViewContainer", Dvb },
            { "DigitalVideoSpuriousEmissionViewContainer", Dvb }, { "DigitalVideoMonitorSpecViewContainer", Dvb },
            { "DigitalVideoWaveformViewContainer", Dvb },
            { "ISDBTEvmViewContainer", Isdb }, { "ISDBTObwViewContainer", Isdb }, { "ISDBTAcprViewContainer", Isdb },
            { "ISDBTChpViewContainer", Isdb }, { "ISDBTCcdfViewContainer", Isdb }, { "ISDBTSemViewContainer", Isdb },
            { "ISDBTMonitorSpecViewContainer", Isdb }, { "ISDBTWaveformViewContainer", Isdb },
            { "CMMBEvmViewContainer", DvCommon }, { "CMMBObwViewContainer", DvCommon }, { "CMMBAcprViewContainer", DvCommon },
            { "CMMBChpViewContainer", DvCommon }, { "CMMBCcdfViewContainer", DvCommon }, { "CMMBSemViewContainer", DvCommon },
            { "CMMBMonitorSpecViewContainer", DvCommon }, { "CMMBWaveformViewContainer", DvCommon },
            { "DTMBEvmViewContainer", DvCommon }, { "DTMBAcprViewContainer", DvCommon }, { "DTMBChpViewContainer", DvCommon },
            { "DTMBCcdfViewContainer", DvCommon }, { "DTMBSemViewContainer", DvCommon }, { "DTMBMonitorSpecViewContainer", DvCommon },
            { "DTMBWaveformViewContainer", DvCommon },
            { "DigitalCATVEvmViewContainer", DvCommon }, { "DigitalCATVAcprViewContainer", DvCommon }, { "DigitalCATVChpViewContainer", DvCommon },
            { "DigitalCATVCcdfViewContainer", DvCommon }, { "DigitalCATVSemViewContainer", DvCommon },
            { "DigitalCATVMonitorSpecViewContainer", DvCommon }, { "DigitalCATVWaveformViewContainer", DvCommon },
            { "GpsaMeasViewContainer", new[] { typeof(GPSAImportDataPanel), typeof(GPSAExportDataPanel) } },
            { "MsrAcprViewContainer", Msr }, { "MsrCcdfViewContainer", Msr }, { "MsrCevmViewContainer", Msr }, { "MsrChpViewContainer", Msr },
            { "MsrMonitorSpecViewContainer", Msr }, { "MsrObwViewContainer", Msr }, { "MsrSemViewContainer", Msr },
            { "MsrSpurViewContainer", Msr }, { "MsrWaveformViewContainer", Msr },
            { "WlanChpViewContainer", Wlan }, { "WlanSemMeasurementViewContainer", Wlan }, { "WlanMonitorSpecViewContainer", Wlan },
            { "WlanWaveformViewContainer", Wlan }, { "WlanOfdmMeasViewContainer", Wlan }, { "WlanDsssMeasViewContainer", Wlan },
            { "WLANEvmMimoViewContainer", Wlan }, { "Agilent.SA.Measurements.WlanEvm.WlanEvmViewContainer", Wlan },
            { "Agilent.SA.Measurements.WlanIbspMeasurement.IbspMeasViewContainer", Wlan }, { "Agilent.SA.Measurements.WlanPvT.PvTViewContainer", Wlan },
            { "WimaxOfdmaModAnalysisViewContainer", new[] { typeof(Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement.ImportPanel), typeof(Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement.ExportPanel) } },
            { "FlexibleCaptureMeasViewContainer", FlexCap }, { "FlexibleCaptureWlanMeasViewContainer", FlexCap },
            { "VsaMeasViewContainer", Vsa }, { "VsaMeasViewContainerEx", Vsa },
            { "StripChartViewContainer", new[] { typeof(Agilent.SA.Measurements.StripChart.StripChartImportDataPanelInfo), typeof(Agilent.SA.Measurements.StripChart.StripChartExportDataPanelInfo) } },
            { "ApdViewContainer", new[] { typeof(Agilent.SA.Measurements.Apd.ApdImportDataPanelInfo), typeof(Agilent.SA.Measurements.Apd.ApdExportDataPanelInfo) } },
            { "FreqScanViewContainer", new[] { typeof(Agilent.SA.Measurements.FrequencyScan.FreqScanImportDataPanelInfo), typeof(Agilent.SA.Measurements.FrequencyScan.FreqScanExportDataPanelInfo) } },
            { "DanViewContainer", new[] { typeof(Agilent.SA.Measurements.DisturbanceAnalyzer.DanImportDataPanelInfo), typeof(Agilent.SA.Measurements.DisturbanceAnalyzer.DanExportDataPanelInfo) } },
            { "MonitorSpectrumViewContainer", Emi },
            { "RtsaMeasViewContainer", new[] { typeof(Agilent.SA.Measurements.Rtsa.RtsaImportDataPanel), typeof(Agilent.SA.Measurements.Rtsa.RtsaExportDataPanel) } },
            { "LteAdvObwViewContainer", LteAdv }, { "TddLteAdvObwViewContainer", LteAdv }, { "LteAdvChpViewContainer", LteAdv },
            { "LteAdvFDDAcprViewContainer", LteAdv }, { "LteAdvTDDAcprViewContainer", LteAdv }, { "LteAdvSemViewContainer", LteAdv },
            { "LteAdvMonitorSpecViewContainer", LteAdv }, { "TddLteAdvMonitorSpecViewContainer", LteAdv }, { "LteAdvWaveformViewContainer", LteAdv },
            { "LteAdvPvTViewContainer", LteAdv }, { "LteAdvEvmViewContainer", LteAdv }, { "LteAdvCevmViewContainer", LteAdv },
            { "LteAdvCcdfViewContainer", LteAdv }, { "TddLteAdvCcdfViewContainer", LteAdv },
            { "WaveformViewContainer", Soapp }, { "IQAnalyzerWaveformViewContainer", Soapp }, { "ComplexSpectrumViewContainer", Soapp },
        };

        // File: the menu of the container's import and export data panels; none where the table has no entry.
        private bool OpenFileMenu() {
            Type[] panels;
            if (!DataPanels.TryGetValue(KeyOf(Container.GetType()), out panels))
                return false;
            // The mode's settings that these panels read in its dictionary: amplitude corrections allowed (as in
            // the SA mode) and, for ISDB-T, the radio standard: the measurement's own, else the mode's at its preset.
            IDataDictionary mode = _mode.DataDictionary;
            if (!mode.Contains("AmpcorLLAllowed"))
                mode["AmpcorLLAllowed"] = true;
            if (panels == Isdb && !mode.Contains("Radio Std"))
                mode["Radio Std"] = Measurement.DataDictionary["Radio Std"] as Keysight.SA.Data.IEnumParameter
                    ?? new Keysight.SA.Data.EnumParameter<ISDBTModeParamStateFactory.enumRadioStd>("Radio Std", ISDBTModeParamStateFactory.enumRadioStd.ISDBT);
            // The swept SA's: its measurement's dictionary ("GPSA"), the platform database, the result chosen to export.
            if (panels[1] == typeof(GPSAExportDataPanel) && !mode.Contains("GPSA")) {
                mode["GPSA"] = Measurement.DataDictionary;
                mode["PlatformDatabase"] = InstrumentServiceProvider.GetService<ISystemDataService>().DataDictionary["PlatformDatabase"];
                mode["GpsaMeasResultType"] = new Keysight.SA.Data.EnumParameter<Agilent.SA.Types.GpsaMeasResultType>("GpsaMeasResultType", Agilent.SA.Types.GpsaMeasResultType.PeakTable);
            }
            // The LTE-Advanced mode's: the component carrier a carrier setup import fills, the data register a trace import fills, and the carriers in use.
            IDataDictionary data = View.PanelBase.DataDictionary;
            if (panels == LteAdv && !data.Contains("ImportComponentCarrier")) {
                data["ImportComponentCarrier"] = new Keysight.SA.Data.EnumParameter<Agilent.SA.Measurements.LteAdvCevm.ImportComponentCarrier>(
                    "ImportComponentCarrier", Agilent.SA.Measurements.LteAdvCevm.ImportComponentCarrier.All);
                if (!data.Contains("ImportRegNum"))
                    data["ImportRegNum"] = new Keysight.SA.Data.IntParameter("ImportRegNum", 1, 1, 6);
                if (!data.Contains("NumComponentCarriers"))
                    data["NumComponentCarriers"] = new Agilent.SA.Measurements.LteAdvCevm.LteAdvCevmMeasurement().DataDictionary["NumComponentCarriers"];
            }
            // The LTE-Advanced export reads its trace choices in the shown measurement's dictionary; a measurement other than
            // a VSA one exports its results (LteNr): one "name,value" line a parameter, as its screen shows them.
            if (panels == LteAdv && !Measurement.DataDictionary.Contains(Agilent.SA.Measurements.VSA.NameStringTrace.NumTraces)) {
                IDataDictionary meas = Measurement.DataDictionary;
                meas[Agilent.SA.Measurements.VSA.NameStringTrace.NumTraces] = 1;
                meas[Agilent.SA.Measurements.VSA.NameStringApp.ExportTraceNum] = new Keysight.SA.Data.IntParameter(Agilent.SA.Measurements.VSA.NameStringApp.ExportTraceNum, 1, 1, 1);
                meas[Agilent.SA.Measurements.VSA.NameStringApp.IncludeTraceHdr] = new Keysight.SA.Data.BooleanParameter(Agilent.SA.Measurements.VSA.NameStringApp.IncludeTraceHdr, true);
                ((SaveRecallService)InstrumentServiceProvider.GetService<ISaveRecallService>()).Register(Agilent.SA.Serialize.DataContainerType.LteNr,
                    i => string.Join(Environment.NewLine, ((Keysight.SA.Data.DataDictionary)meas).Names.OrderBy(n => n)
                        .Select(n => meas[n] as Keysight.SA.Data.IParameter).Where(p => p != null).Select(p => p.Name + "," + p.FormattedValue)) + Environment.NewLine, null);
            }
            // The IQ analyzer's capture buffer file: written from the shown measurement's samples, read back into them.
            if (_mode is IQCaptureApplication)
                ((IQCaptureApplication)_mode).RegisterCaptureBuffer((SaveRecallService)InstrumentServiceProvider.GetService<ISaveRecallService>());
            SoftPanelInfo file = new SoftPanelInfo { Name = "FilePanel", Title = "File" };
            if (panels[0] != null)
                file.AddBranchKey(BranchStyle.Normal, "Import Data", new SoftPanelActivationInfo(panels[0], ArgsOf(panels[0])));
            if (panels[1] != null)
                file.AddBranchKey(BranchStyle.Normal, "Export Data", new SoftPanelActivationInfo(panels[1], ArgsOf(panels[1])));
            View.PanelBase.SetContext(new SoftPanelActivationInfo(file));
            return true;
        }

        // The application's Mode Setup menu for each screen's mode, by container name: the mode's own Mode Setup panel, or the
        // common one (ModeSetupPanelInfo) with the Radio and Demod keys that the mode turns on, branching to its panels.
        private static readonly string[] SaScreens = { "GpsaMeasViewContainer", "ListSweepViewContainer", "ChpViewContainer",
            "Agilent.SA.Measurements.OccupiedBW.ObwViewContainer", "AcprViewContainer", "ToiViewContainer", "HarmonicsViewContainer",
            "CcdfViewContainer", "SemMeasurementViewContainer", "SpuriousEmissionViewContainer" };
        private static readonly string[] IqScreens = { "WaveformViewContainer", "IQAnalyzerWaveformViewContainer", "ComplexSpectrumViewContainer" };
        private static readonly Type[] Gsm = { typeof(GsmRadioPanelInfo), typeof(GsmDemodPanelInfo) };
        private static readonly Type[] Cdma2k = { typeof(C2KRadioPanelInfo), null };
        private static readonly Type[] Wcdma = { typeof(RadioPanel), typeof(WcdmaDemodPanel) };
        private static readonly Type[] Tdscdma = { null, typeof(TdscdmaFixedReferenceChannelPanelInfo) };
        private static readonly Dictionary<string, Type[]> RadioDemod = new Dictionary<string, Type[]> {
            { "Agilent.SA.Measurements.PvT.PvTViewContainer", Gsm }, { "PferViewContainer", Gsm }, { "OrfsViewContainer", Gsm },
            { "CGsmViewContainer", Gsm }, { "GsmLPSViewContainer", Gsm }, { "GsmMonitorSpecViewContainer", Gsm },
            { "GsmWaveformViewContainer", Gsm }, { "TxSpurViewContainer", Gsm },
            { "Cdma2kChpViewContainer", Cdma2k }, { "RhoCdma2kViewContainer", Cdma2k }, { "CdpCdma2kViewContainer", Cdma2k },
            { "Cdma2kMonitorSpecViewContainer", Cdma2k }, { "Cdma2kWaveformViewContainer", Cdma2k },
            { "RhoWcdmaViewContainer", Wcdma }, { "CdpWcdmaViewContainer", Wcdma }, { "CombinedWcdmaViewContainer", Wcdma },
            { "WcdmaQpskEvmViewContainer", Wcdma }, { "WcdmaWaveformViewContainer", Wcdma }, { "WcdmaCcdfViewContainer", Wcdma },
            { "TdscdmaPvTViewContainer", Tdscdma }, { "TdEvmViewContainer", Tdscdma }, { "TdCdpViewContainer", Tdscdma },
            { "TdscdmaObwViewContainer", Tdscdma }, { "TdscdmaAcprViewContainer", Tdscdma }, { "TdscdmaSemMeasurementViewContainer", Tdscdma },
            { "TdscdmaCcdfViewContainer", Tdscdma }, { "TdscdmaTxPowerViewContainer", Tdscdma }, { "TdscdmaSpuriousEmissionViewContainer", Tdscdma },
            { "TdscdmaMonitoSpecViewContainer", Tdscdma }, { "TdscdmaWaveformViewContainer", Tdscdma },
        };

        // The application's Save and Recall menus, hard keys beside File: the panels of the screen's mode, by container name.
        private static readonly Dictionary<string, Type[]> SaveRecallPanels = new Dictionary<string, Type[]> {
            { "FlexibleCaptureMeasViewContainer", new[] { typeof(Agilent.SA.Measurements.FlexibleCaptureMeasurement.FlexCapSavePanelInfo), typeof(Agilent.SA.Measurements.FlexibleCaptureMeasurement.FlexCapRecallPanel) } },
            { "FlexibleCaptureWlanMeasViewContainer", new[] { typeof(Agilent.SA.Measurements.FlexibleCaptureMeasurement.FlexCapSavePanelInfo), typeof(Agilent.SA.Measurements.FlexibleCaptureMeasurement.FlexCapRecallPanel) } },
            { "RtsaMeasViewContainer", new[] { typeof(Agilent.SA.Measurements.Rtsa.RtsaSavePanelInfo), typeof(Agilent.SA.Measurements.Rtsa.RtsaRecallPanel) } },
        };

        // Save (0) or Recall (1): the mode's panel; false where the screen's mode has none.
        private bool OpenSaveRecall(int which) {
            Type[] panels;
            if (!SaveRecallPanels.TryGetValue(KeyOf(Container.GetType()) ?? "", out panels))
                return false;
            View.PanelBase.SetContext(new SoftPanelActivationInfo(panels[which]));
            return true;
        }

        // The LTE-Advanced screens run in the LTE-Advanced FDD or TDD mode, named as the application names it; null for other screens.
        private static string LteAdvModeName(string containerName) {
            if (!containerName.StartsWith("LteAdv") && !containerName.StartsWith("TddLteAdv"))
                return null;
            return containerName.StartsWith("TddLteAdv") || containerName.Contains("TDD") ? "LTEADVTDD" : "LTEADVFDD";
        }

        // Mode Setup: the panel of the screen's mode.
        private SoftPanelActivationInfo ModeSetupPanel() {
            string name = KeyOf(Container.GetType()) ?? "";
            IDataDictionary data = View.PanelBase.DataDictionary;
            string lteAdv = LteAdvModeName(name);
            if (lteAdv != null) {
                // The LTE-Advanced panel tells FDD from TDD by its mode's name.
                Keysight.SA.Data.DataDictionary dic = data as Keysight.SA.Data.DataDictionary;
                if (dic != null && dic.Parent == null)
                    dic.Parent = new Keysight.SA.Data.DataDictionary(lteAdv);
                return new SoftPanelActivationInfo(typeof(Agilent.SA.Measurements.LteAdvCommon.LteAdvModeSetupPanelInfo));
            }
            if (name.StartsWith("Msr")) {
                // Its Radio and Format keys wait for the application to turn them on; the format panel takes the view.
                MsrModeSetupPanelInfo msr = new MsrModeSetupPanelInfo(data, new object[] { View });
                msr.RadioKey.UserEnabled = true;
                msr.FormatKey.UserEnabled = true;
                return new SoftPanelActivationInfo(msr);
            }
            if (SaScreens.Contains(name))
                return new SoftPanelActivationInfo(typeof(SAModeSetupPanelInfo), (object)null);
            if (IqScreens.Contains(name)) {
                // The IF path in use and its auto state, as the IQ analyzer's mode holds them.
                if (!data.Contains("IFPathMode")) {
                    data["IFPathMode"] = new Keysight.SA.Data.EnumParameter<IFPathMode>("IFPathMode", IFPathMode.BandWidth25MHZ);
                    data["IFPathModeAuto"] = new Keysight.SA.Data.BooleanParameter("IFPathModeAuto", true);
                }
                return new SoftPanelActivationInfo(typeof(ModeSetupPanelInfoIFPath), (object)null);
            }
            Type[] keys;
            RadioDemod.TryGetValue(name, out keys);
            // The mode's settings that its Radio and Demod panels read: the radio device, the GSM demodulation settings.
            if (keys != null && keys[0] != null && !data.Contains("Radio Device"))
                data["Radio Device"] = new Keysight.SA.Data.EnumParameter<Agilent.SA.Types.RadioDevice>("Radio Device", Agilent.SA.Types.RadioDevice.Bts);
            if (keys == Gsm)
                GsmModeSettings.Fill(data);
            if (keys == Tdscdma && !data.Contains("Fixed Reference Channel"))
                data["Fixed Reference Channel"] = new Keysight.SA.Data.EnumParameter<Agilent.SA.Types.StateFactoryTdscdmaModeSetup.EnumFixedReferenceChannel>(
                    "Fixed Reference Channel", Agilent.SA.Types.StateFactoryTdscdmaModeSetup.EnumFixedReferenceChannel.None);
            // Arguments: the handler that turns the mode's keys on, Global Settings shown.
            EventHandler turnOn = (s, e) => {
                ModeSetupPanelInfo panel = (ModeSetupPanelInfo)s;
                if (keys != null) {
                    TurnOn(panel.RadioKey, keys[0]);
                    TurnOn(panel.DemodKey, keys[1]);
                }
                if (name == "NoiseFigureViewContainer")
                    panel.AddBranchKey(BranchStyle.Normal, "Advanced", new SoftPanelActivationInfo(typeof(Agilent.SA.Measurements.NoiseFigure.ModeSetupAdvancePanelInfo)));
            };
            return new SoftPanelActivationInfo(Plugin.GetType("Agilent.SA.Application.ModeSetupPanelInfo", true), turnOn, true);
        }

        // A Radio or Demod key of the mode: on, branching to its panel (the TD-SCDMA reference channel panel takes its help id).
        private static void TurnOn(IBranchSoftKeyInfo key, Type panel) {
            if (panel == null)
                return;
            key.UserEnabled = true;
            key.BranchContext = panel == typeof(TdscdmaFixedReferenceChannelPanelInfo)
                ? new SoftPanelActivationInfo(panel, 0)
                : new SoftPanelActivationInfo(panel);
        }

        // What the panel's fullest constructor takes after the dictionary: the mode, the measurement or the view, by type;
        // an argument array stands for the arguments themselves (none).
        private object[] ArgsOf(Type panel) {
            // The LTE-Advanced import: the mode, the view, and the mode's CEVM and EVM measurements (the shown one where it is one).
            if (panel == typeof(Agilent.SA.Measurements.LteAdvCommon.LteAdvImportDataPanelInfo)) {
                object[] made = { _mode, View,
                    Measurement as Agilent.SA.Measurements.LteAdvCevm.LteAdvCevmMeasurement ?? new Agilent.SA.Measurements.LteAdvCevm.LteAdvCevmMeasurement(),
                    Measurement as Agilent.SA.Measurements.LteAdvEvm.LteAdvEvmMeasurement ?? new Agilent.SA.Measurements.LteAdvEvm.LteAdvEvmMeasurement() };
                // A measurement made here leaves the shown screen's mode the one the instrument runs.
                ((ApplicationContainer)InstrumentServiceProvider.GetService<IApplicationContainer>()).CurrentApplication = _mode;
                return made;
            }
            object[] given = { _mode, Measurement, View };
            ParameterInfo[] parameters = panel.GetConstructors().OrderByDescending(c => c.GetParameters().Length).First().GetParameters();
            return parameters.Skip(1).Where(p => p.ParameterType != typeof(object[]))
                .Select(p => given.FirstOrDefault(p.ParameterType.IsInstanceOfType) ?? (p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null)).ToArray();
        }

        // The current panel where it has keys of its own (a SoftPanel, such as an import or export data panel), else null.
        private SoftPanel OwnPanel {
            get { return Panel == null ? View.PanelBase.CurrentContext : null; }
        }

        /// <summary>The visible keys of a panel with keys of its own, top to bottom as the panel places them (by Location, else
        /// Position); none for a panel info.</summary>
        public IEnumerable<SoftKey> OwnKeys() {
            SoftPanel panel = OwnPanel;
            return panel == null ? Enumerable.Empty<SoftKey>()
                : panel.Controls.OfType<SoftKey>().Where(k => k.Visible).OrderBy(k => k.Location.Y).ThenBy(k => (int)k.Position);
        }

        /// <summary>A key's label as `show` prints it and `soft` takes it: its label lines on one line.</summary>
        public static string LabelOf(SoftKey key) {
            return (key.Text ?? "").Replace('\n', ' ');
        }

        /// <summary>A key's state as `show` prints it, as a user reads it: its data text where it shows one, else its setting's
        /// value where it is bound to one, then "selected" for the chosen key (as the panel infos read it).</summary>
        public static string StateOf(SoftKey key) {
            if (key.DataEnabled && !string.IsNullOrEmpty(key.DataText))
                return key.DataText;
            return (key.ValueText + " " + (key.SelectedKeyState || OneOfNSelectionSoftKeyInfo.IsLit(key.KeyState) ? "selected" : "")).Trim();
        }

        /// <summary>Presses a hard key; Mode Setup, System and File open the application's own panels.</summary>
        public bool PressHardKey(string name) {
            switch (name) {
                case "ModeSetup":
                    View.PanelBase.SetContext(ModeSetupPanel());
                    return true;
                case "File":
                    return OpenFileMenu();
                case "Save":
                    return OpenSaveRecall(0);
                case "Recall":
                    return OpenSaveRecall(1);
                case "System":
                    View.PanelBase.SetContext(new SoftPanelActivationInfo(Plugin.GetType("Agilent.SA.Application.RemoteConfigPanelInfo", true), View));
                    return true;
                default:
                    return Container.ProcessHardKey(name);
            }
        }

        /// <summary>Presses the visible soft key whose label is <paramref name="label"/>; "label#2" presses the second key of that label.</summary>
        public bool PressSoftKey(string label) {
            int nth = 1, mark = label.LastIndexOf('#');
            if (mark > 0 && int.TryParse(label.Substring(mark + 1), out nth))
                label = label.Substring(0, mark);
            else
                nth = 1;
            ISoftKeyInfo key = Panel?.VisibleKeys.Where(k => string.Equals(k.Label, label, StringComparison.OrdinalIgnoreCase)).Skip(nth - 1).FirstOrDefault();
            if (key == null) {
                // A panel with keys of its own: its key is clicked, as the front panel's soft key presses it (disabled: its DisabledClick).
                SoftKey own = OwnKeys().Where(k => string.Equals(LabelOf(k), label, StringComparison.OrdinalIgnoreCase)).Skip(nth - 1).FirstOrDefault();
                if (own == null)
                    return false;
                typeof(System.Windows.Forms.Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(own, new object[] { EventArgs.Empty });
                return true;
            }
            key.Press();
            return true;
        }

        /// <summary>Enters a value into the active function of the current panel.</summary>
        public bool Enter(string text) {
            IActiveFunctionSoftKeyInfo active = Panel?.ActiveFunction;
            if (active != null) {
                active.EnterValue(text);
                return true;
            }
            // Some panels hand their active function to the panel manager directly.
            ActiveFunctionControl function = View.PanelBase.ActiveFunction;
            if (function == null || function.SelectedObject == null)
                return false;
            // A key of a panel of its own with an Auto/Man readout goes to Man on an entered value, as a panel info's key does.
            ActiveFunctionButton key = OwnPanel?.CurrentActiveFunction;
            if (key != null && key.BinaryDataVisible && key.SelectedBooleanParameter != null && (key.BinaryRightText ?? "Man") == "Man")
                key.SelectedBooleanParameter.Value = false;
            function.InputText(text);
            function.EndInput();
            return true;
        }

        /// <summary>Prints the panel's title, each key's label and state, and the active value.</summary>
        public void Show(TextWriter output) {
            SoftPanelInfo panel = Panel;
            SoftPanel own = OwnPanel;
            if (panel == null && own != null) {
                output.WriteLine("panel: " + (own.Title ?? own.Name));
                foreach (SoftKey key in OwnKeys()) {
                    string state = StateOf(key);
                    output.WriteLine("  [" + LabelOf(key) + "]" + (state == "" ? "" : " " + state) + (key.Enabled ? "" : " (disabled)"));
                }
                if (own.CurrentActiveFunction != null)
                    output.WriteLine("active: " + LabelOf(own.CurrentActiveFunction) + " = " + StateOf(own.CurrentActiveFunction));
                return;
            }
            if (panel == null) {
                output.WriteLine("(no panel)");
                return;
            }
            output.WriteLine("panel: " + panel.Title);
            foreach (ISoftKeyInfo key in panel.VisibleKeys) {
                string state = key.StateText;
                output.WriteLine("  [" + key.Label + "]" + (string.IsNullOrEmpty(state) ? "" : " " + state) + (key.Enabled ? "" : " (disabled)"));
            }
            ISoftKeyInfo active = panel.ActiveFunction;
            if (active != null)
                output.WriteLine("active: " + active.Label + " = " + active.StateText);
        }

        // Arguments a container's constructor takes after the measurement and the application view,
        // as the application gives them (the radio standard of a GSM/EDGE screen, ...).
        // The frequency panel, made for the measurement, that several containers take as their default panel.
        private static readonly Func<IMeasurement, object> FreqPanel = m => new SoftPanelActivationInfo(typeof(FreqPanelInfo), m, true, false);

        private static readonly Dictionary<string, object[]> ContainerArgs =
            new Dictionary<string, object[]> {
                // GSM, EDGE and power steps
                { "Agilent.SA.Measurements.PvT.PvTViewContainer", new object[] { MeasMode.GSM } },
                { "OrfsViewContainer", new object[] { MeasMode.GSM } },
                { "CGsmViewContainer", new object[] { null } },
                { "GsmLPSViewContainer", new object[] { null } },
                { "EdgeEvmViewContainer", new object[] { null } },
                // Spectrum power measurements: the spectrum emission mask screen takes its mode.
                { "SemMeasurementViewContainer", new object[] { MeasMode.Sem } },
                { "DTMBSemViewContainer", new object[] { MeasMode.Dtmb } },
                { "DigitalCATVSemViewContainer", new object[] { MeasMode.Dvbt } },
                { "CMMBSemViewContainer", new object[] { MeasMode.Cmmb } },
                { "DigitalVideoSemViewContainer", new object[] { MeasMode.DigitalVideoSem } },
                { "ISDBTSemViewContainer", new object[] { MeasMode.DigitalVideoSem } },
                // The multi-carrier channel power screens take their frequency panel (made for the measurement).
                { "McChpViewContainer", new object[] { FreqPanel } },
                { "LteAdvChpViewContainer", new object[] { FreqPanel } },
                { "McAcprViewContainer", new object[] { FreqPanel } },
                { "LteAdvFDDAcprViewContainer", new object[] { FreqPanel } },
                { "LteAdvTDDAcprViewContainer", new object[] { FreqPanel } },
                // The multi-carrier spurious emission screen takes its frequency panel (made for the measurement).
                { "McSpurViewContainer", new object[] { FreqPanel } },
                { "LteAdvSemViewContainer", new object[] { MeasMode.FddLteAdvSem, FreqPanel } },
                { "MsrSemViewContainer", new object[] { MeasMode.Msr } },
                // EMI and monitoring: the GSM monitor takes its mode's default panel (none here).
                { "GsmMonitorSpecViewContainer", new object[] { null } },
                // The multi-carrier monitors take their frequency panel (made for the measurement).
                { "LteAdvMonitorSpecViewContainer", new object[] { FreqPanel } },
                { "TddLteAdvMonitorSpecViewContainer", new object[] { FreqPanel } },
                { "McMonitorSpecViewContainer", new object[] { FreqPanel } },
                // The GSM waveform screen takes its mode's default panel (none here).
                { "GsmWaveformViewContainer", new object[] { null } },
                // LTE, MSR and VSA: the LTE-Advanced power vs time screen takes its frequency panel (made for the measurement).
                { "LteAdvPvTViewContainer", new object[] { (Func<IMeasurement, object>)(m => new SoftPanelActivationInfo(typeof(FreqPanelInfo), m,
                    m.DataDictionary.Contains("Center Frequency Step"), m.DataDictionary.Contains("Frequency Offset"))) } },
                // The LTE-Advanced modulation analysis screen takes the LTE-Advanced (FDD) frequency panel.
                { "LteAdvEvmViewContainer", new object[] { new SoftPanelActivationInfo(typeof(Agilent.SA.Measurements.LteAdvCommon.LteAdvFreqPanelInfo), true, false) } },
                { "LteAdvCevmViewContainer", new object[] { new SoftPanelActivationInfo(typeof(Agilent.SA.Measurements.LteAdvCommon.LteAdvFreqPanelInfo), true, false) } },
                // The MSR composite EVM screen takes the frequency panel (the MSR one waits for the MSR carrier setup panels).
                { "MsrCevmViewContainer", new object[] { (Func<IMeasurement, object>)(m => new SoftPanelActivationInfo(typeof(FreqPanelInfo), m, false, true)) } },
                // WLAN and WiMAX
                { "Agilent.SA.Measurements.WlanPvT.PvTViewContainer", new object[] { MeasMode.Wlan } },
            };

        // The name a container is started by: its full name where several containers share a class
        // name (the start maps it so), else its class name; null when the start maps neither.
        private static string KeyOf(Type t) {
            if (Measurements.ContainsKey(t.FullName)) return t.FullName;
            return Measurements.ContainsKey(t.Name) ? t.Name : null;
        }
    }
}
