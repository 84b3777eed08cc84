// Stand-in for the host's message catalog service: hands out one SAResourceManager a catalog name.
using System.Collections.Generic;

namespace Agilent.SA.InstInterfaces {
    public class SAResourceManagerFactory : ISAResourceManagerFactory {
        private readonly Dictionary<string, ISAResourceManager> _managers = new Dictionary<string, ISAResourceManager>();

        public ISAResourceManager GetResourceManager(string name) {
            ISAResourceManager manager;
            if (!_managers.TryGetValue(name, out manager)) {
                manager = new SAResourceManager(name);
                _managers[name] = manager;
            }
            return manager;
        }
    }
}
