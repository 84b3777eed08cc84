// Stand-in for the host's marker type info (a namespace, as the panels import it): the marker types the marker panels name.
namespace Agilent.SA.Measurements.MarkerDepInfos {
    public enum MarkerType {
        Normal,
        Delta,
        Off,
        normal = Normal,
        delta = Delta,
        off = Off,
        DELTA, Function, MODE_ABSOLUTE, MODE_DELTA, MODE_RESULTVIEW, NORMAL, POWER,
    }
}
