// Stand-in for the host's XScaleType: the X scale of the DVB-T2 subcarrier traces, under the names the code gives them.
namespace Agilent.SA.Measurements.T2EVMMeasurement {
    public enum XScaleType {
        Subcarrier,
        Frequency,
        Distance,
        Carrier,
        Freq,
    }
}
