// Stand-in for the host's IIQCaptureApplication: an application that captures I/Q data (its import and export panels offer the capture buffer).
namespace Agilent.SA.Application {
    public interface IIQCaptureApplication {
    }
}
