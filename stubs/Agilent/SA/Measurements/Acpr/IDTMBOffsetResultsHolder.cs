// Stand-in for the host's ACP offset result of the DTMB screen: the offset's relative and absolute power as shown, and its filter.
namespace Agilent.SA.Measurements.Acpr {
    public interface IDTMBOffsetResultsHolder {
        string RelativeDBc { get; }
        string AbsoluteDBm { get; }
        string Filter { get; }
    }
}
