// Stand-in for the host's XScaleTypeForCIR: the X scale of the DVB-T2 channel impulse response, under the names the code gives them.
namespace Agilent.SA.Measurements.T2EVMMeasurement {
    public enum XScaleTypeForCIR {
        Time,
        Distance,
        Symbols,
    }
}
