// Stand-in for the engine's analog demod view choices (the "View" parameter): the views the code names.
namespace Agilent.SA.Measurements.ADemod {
    public enum ADemodViews {
        QuadView,
        RFSpectrumView,
        DemodWaveformView,
        AFSpectrumView,
        AttackView,
        SpectrumView = RFSpectrumView,
        AfSpectrumView = AFSpectrumView,
        AttackReleaseTimeView = AttackView,
        Quad = QuadView,
        RFSpectrum = RFSpectrumView,
        DemodWaveform = DemodWaveformView,
        AFSpectrum = AFSpectrumView,
        Metric = 4, // the fourth window: the metrics, where no attack view is shown
    }
}
