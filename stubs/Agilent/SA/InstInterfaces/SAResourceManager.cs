// Stand-in for the host's message catalogs: every catalog reads SAResourceManager.resx, whose keys are the full message keys.
using System.Resources;

namespace Agilent.SA.InstInterfaces {
    public class SAResourceManager : ISAResourceManager {
        private static readonly ResourceManager Messages = new ResourceManager(typeof(SAResourceManager));
        private readonly string _name;

        public SAResourceManager(string name) {
            _name = name;
        }

        /// <summary>The text of the message key; a key the catalog does not hold comes back as given.</summary>
        public string GetMessage(string key) {
            return Messages.GetString(key) ?? key;
        }
    }
}
