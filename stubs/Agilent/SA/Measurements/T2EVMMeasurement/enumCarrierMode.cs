// Stand-in for the host's enumCarrierMode: the DVB-T2 carrier mode (normal or extended), under the names the code gives them.
namespace Agilent.SA.Measurements.T2EVMMeasurement {
    public enum enumCarrierMode {
        eExtendedCarrierMode,
        Extended,
        MODE_EXTENDED,
        Normal,
        Multi,
    }
}
