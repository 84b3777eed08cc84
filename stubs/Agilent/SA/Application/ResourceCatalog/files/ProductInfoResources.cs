// Stand-in for the host's product information catalog: the strings MeasPresentation reads, from ProductInfoResources.resx beside this file.
using System.Globalization;
using System.Resources;

namespace Agilent.SA.Application.ResourceCatalog.files {
    public static class ProductInfoResources {
        private static ResourceManager resourceMan;

        public static ResourceManager ResourceManager {
            get {
                if (resourceMan == null) {
                    resourceMan = new ResourceManager(typeof(ProductInfoResources));
                }
                return resourceMan;
            }
        }

        public static CultureInfo Culture { get; set; }

    }
}
