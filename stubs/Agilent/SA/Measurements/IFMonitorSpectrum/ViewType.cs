// Stand-in for the host's IF monitor view choices: the spectrum with the signal list, with the limits
// table editor, with the frequency scan, or with both.
namespace Agilent.SA.Measurements.IFMonitorSpectrum {
    public enum ViewType {
        Spectrum,
        SpectrumWithLimitsTableEditor,
        SpectrumWithFreqScan,
        SpectrumWithLimitsTableEditorWithFreqScan,
        FreqScanSpectrum = SpectrumWithFreqScan,
    }
}
