// Stand-in for the host graph's x unit of a marker readout: a plain unit (seconds) or time in h:m:s.
namespace Agilent.SA.Graph {
    public enum XUnitType {
        Unit,
        TimeSH,
    }
}
