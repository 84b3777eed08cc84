// Stand-in for the host's DTMB EVM X scale choice (the XScaleType setting): subcarrier or frequency.
namespace Agilent.SA.Measurements.DTMBEvmMeasurement {
    public enum XScaleType {
        SubCarr = 0,
        SCtr = 0,
        XSubcarr = 0,
        SubCarrIndexInChannel = 0,
        Freq = 1,
    }
}
