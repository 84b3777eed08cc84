// Stand-in for the host's IApplicationContainer: holds the application (mode) now running.
namespace Agilent.SA.InstInterfaces {
    public interface IApplicationContainer {
        object CurrentApplication { get; }
        /// <summary>The loaded application of that mode name, or null.</summary>
        object GetApplication(string name);
    }
}
