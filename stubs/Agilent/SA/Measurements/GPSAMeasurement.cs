// Stand-in for the host framework's Agilent.SA.Measurements.GPSAMeasurement (not part of this product's source).
namespace Agilent.SA.Measurements {
    public class GPSAMeasurement {
    }
}
