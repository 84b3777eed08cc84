// Stand-in for the host's enumPLPCR: the DVB-T2 PLP code rate, under the names the code gives them.
namespace Agilent.SA.Measurements.T2EVMMeasurement {
    public enum enumPLPCR {
        Rate1_2,
        Rate3_5,
        Rate2_3,
        Rate3_4,
        Rate4_5,
        Rate5_6,
        Rate1_3,
        Rate2_5,
    }
}
