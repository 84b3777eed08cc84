// Stand-in for the host's W-CDMA transient period of the slot results: included or excluded.
namespace Agilent.SA.Measurements.WcdmaEnums {
    public enum TransientType {
        INCLUDE,
        EXCLUDE,
    }
}
