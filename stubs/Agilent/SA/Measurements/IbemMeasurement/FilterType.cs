// Stand-in for the host's in-band emission resolution bandwidth shapes: Gaussian or flat top.
namespace Agilent.SA.Measurements.IbemMeasurement {
    public enum FilterType {
        Gaussian,
        Flattop,
    }
}
