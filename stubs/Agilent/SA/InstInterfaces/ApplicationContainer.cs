// Stand-in for the host's application container: the application the host set as current (none until it does).
namespace Agilent.SA.InstInterfaces {
    public class ApplicationContainer : IApplicationContainer {
        public object CurrentApplication { get; set; }

        private readonly System.Collections.Generic.Dictionary<string, object> _applications = new System.Collections.Generic.Dictionary<string, object>();

        /// <summary>Registers a loaded application under its mode name.</summary>
        public void AddApplication(string name, object application) {
            _applications[name] = application;
        }

        /// <summary>The loaded application of that mode name; null when the host has not loaded it.</summary>
        public object GetApplication(string name) {
            object application;
            return _applications.TryGetValue(name, out application) ? application : null;
        }
    }
}
