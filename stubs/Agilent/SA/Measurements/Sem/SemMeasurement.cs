// Stand-in for the host's spectrum emission mask measurement: holds the measurement mode that its panels read.
namespace Agilent.SA.Measurements.Sem {
    public class SemMeasurement {
        public MeasMode MeasurementMode { get; set; }
    }
}
