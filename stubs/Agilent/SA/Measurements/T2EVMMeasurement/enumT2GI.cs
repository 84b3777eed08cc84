// Stand-in for the host's enumT2GI: the DVB-T2 guard interval, under the names the code gives them.
namespace Agilent.SA.Measurements.T2EVMMeasurement {
    public enum enumT2GI {
        GI_1_DIV_4,
        GI_1_DIV_8,
        GI_1_DIV_16,
        GI_1_DIV_32,
        GI_1_DIV_128,
        GI_19_DIV_128,
        GI_19_DIV_256,
    }
}
