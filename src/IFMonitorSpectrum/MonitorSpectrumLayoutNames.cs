/*
 * Holds the four layout names that MonitorSpectrumViewContainer registers with AddLayout and
 * activates with ActiveLayout, one for each view type it supports.
 */
namespace Agilent.SA.Measurements.IFMonitorSpectrum
{
    public class MonitorSpectrumLayoutNames
    {
        public static readonly string Spectrum = "Spectrum";
        public static readonly string SpectrumWithLimitsTableEditor = "Spectrum with LimitsTableEditor";
        public static readonly string SpectrumWithFreqScan = "Spectrum with FreqScan";
        public static readonly string SpectrumWithLimitsTableEditorWithFreqScan = "Spectrum with LimitsTableEditor with FreqScan";
    }
}
