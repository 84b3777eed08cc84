// Stand-in for the host's IIQCaptureMeasurement: a measurement that holds an I/Q capture buffer.
namespace Agilent.SA.Application {
    public interface IIQCaptureMeasurement {
    }
}
