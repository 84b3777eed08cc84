// Stand-in for the host's IApplication: a running application (mode) and the measurement it shows.
namespace Agilent.SA.Application {
    public interface IApplication {
        IMeasurement CurrentMeasurement { get; }
        ApplicationInfo ApplicationInfo { get; }
    }
}
