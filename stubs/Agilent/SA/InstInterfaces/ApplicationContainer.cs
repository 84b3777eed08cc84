// Stand-in for the host's application container: the application the host set as current (none until it does).
namespace Agilent.SA.InstInterfaces {
    public class ApplicationContainer : IApplicationContainer {
        public object CurrentApplication { get; set; }
    }
}
