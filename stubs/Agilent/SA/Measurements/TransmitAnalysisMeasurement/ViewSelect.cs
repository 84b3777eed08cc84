// Stand-in for the host's transmit analysis view choices: the quad packet analysis view, one plot over the metrics (envelope, demod or polar, spectrum) or the numeric results.
namespace Agilent.SA.Measurements.TransmitAnalysisMeasurement {
    public enum ViewSelect {
        PacketAnalysis,
        DualTopPlot,
        DualBottomPlot,
        DualSpectrum,
        Numeric,
        SpectrumMeas,
        WaveformMeas,
        AllMeas,
        QuadView = PacketAnalysis,
        Quad = PacketAnalysis,
        RFEnvelope = DualTopPlot,
        Demod = DualBottomPlot,
        RfSpectrum = DualSpectrum,
        NumericResults = Numeric,
    }
}
