// Stand-in for the host's running application (mode): the measurement the start shows and the mode's name.
namespace Agilent.SA.Application {
    public class ModeApplication : IApplication {
        public ModeApplication(IMeasurement measurement, string name) {
            CurrentMeasurement = measurement;
            ApplicationInfo = new ApplicationInfo(name, name.ToUpperInvariant());
        }

        public IMeasurement CurrentMeasurement { get; private set; }
        public ApplicationInfo ApplicationInfo { get; private set; }
    }
}
