// Stand-in for the host's MeasResultOutputFormat choices of the FrequencyScan measurement: the members its panels name.
namespace Agilent.SA.Measurements.FrequencyScan {
    public enum MeasResultOutputFormat {
        HTML,
        Html,
        OUTPUT_FORMAT_HTML,
        OUTPUT_FORMAT_PDF,
        PDF,
    }
}
