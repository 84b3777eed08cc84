// Stand-in for the host's enumFECType: the DVB-T2 PLP FEC frame length, under the names the code gives them.
namespace Agilent.SA.Measurements.T2EVMMeasurement {
    public enum enumFECType {
        Normal,
        Short,
    }
}
