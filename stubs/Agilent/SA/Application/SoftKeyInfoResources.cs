// Stand-in for the host's soft key resource loading: a key takes its label lines from a resource set, under prefix + property name.
using System.Resources;

namespace Agilent.SA.Application {
    public static class SoftKeyInfoResources {
        public static void SetPropertiesFromResource(this ISoftKeyInfo key, string prefix, ResourceManager resources) {
            string label = resources.GetString(prefix + "LabelText1");
            if (label != null) key.LabelText1 = label;
        }
    }
}
