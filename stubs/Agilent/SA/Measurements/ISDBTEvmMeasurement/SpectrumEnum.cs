// Stand-in for the host's ISDB-T spectrum orientation.
namespace Agilent.SA.Measurements.ISDBTEvmMeasurement {
    public enum SpectrumEnum {
        Normal, Invert,
    }
}
