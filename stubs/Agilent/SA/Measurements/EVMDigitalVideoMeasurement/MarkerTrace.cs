// Stand-in for the host's DVB-T/H EVM marker traces under each caller's name.
namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement {
    public enum MarkerTrace {
        IQMeasuredPolar, IQMerVsCarr, IQSpectrum, ChanfreqRespAmptdVsCarr, ChanFreqRespPhaseVsCarr, ChanFreqRespGrdelayVsCarr, IQAmptdVsRsms, MerVsTime,
        Polar = IQMeasuredPolar, MERvsCarrier = IQMerVsCarr, Frequency = IQSpectrum, AmtdvsCarrier = ChanfreqRespAmptdVsCarr,
        PhsvsCarrier = ChanFreqRespPhaseVsCarr, GraphdelayvsCarrier = ChanFreqRespGrdelayVsCarr, AmtdvsSymbol = IQAmptdVsRsms, MERvsSymbol = MerVsTime,
    }
}
