// Stand-in for the host's soft-key setup from a resource set: the key takes its label from the resource named prefix + "Label".
using System.Resources;

namespace Agilent.SA.Application {
    public static class SoftKeyResourceExtensions {
        public static void SetPropertiesFromResource(this ISoftKeyInfo key, string prefix, ResourceManager resources) {
            string label = null;
            try {
                label = resources == null ? null : resources.GetString(prefix + "Label");
            } catch (MissingManifestResourceException) {
            }
            key.SetMultilineLabels(label ?? prefix.TrimEnd('.').Substring(prefix.TrimEnd('.').LastIndexOf('.') + 1));
        }
    }
}
