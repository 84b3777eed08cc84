// Stand-in for the host's frequency error search range of the GSM/EDGE demodulation: narrow or wide.
namespace Agilent.SA.Types {
    public enum FreqErrorTolRange {
        Narrow,
        Wide,
    }
}
