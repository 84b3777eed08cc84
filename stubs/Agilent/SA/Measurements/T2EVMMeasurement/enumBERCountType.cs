// Stand-in for the host's enumBERCountType: where the DVB-T2 bit errors are counted, under the names the code gives them.
namespace Agilent.SA.Measurements.T2EVMMeasurement {
    public enum enumBERCountType {
        BER_BEFORE_LDPC,
        BER_BEFORE_BCH,
    }
}
