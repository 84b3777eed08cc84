// Stand-in for the host's mark of a measurement whose IQ data can go to (and come from) the capture buffer.
namespace Agilent.SA.InstInterfaces {
    public interface IIQCaptureMeasurement {
    }
}
