// Stand-in for the host's application error text catalog: the strings MeasPresentation reads, from AppErrorResources.resx beside this file.
using System.Globalization;
using System.Resources;

namespace Agilent.SA.Application.ResourceCatalog {
    public static class AppErrorResources {
        private static ResourceManager resourceMan;

        public static ResourceManager ResourceManager {
            get {
                if (resourceMan == null) {
                    resourceMan = new ResourceManager(typeof(AppErrorResources));
                }
                return resourceMan;
            }
        }

        public static CultureInfo Culture { get; set; }

    }
}
