// Stand-in for the host's message box text catalog: the strings MeasPresentation reads, from MessageResource.resx beside this file.
using System.Globalization;
using System.Resources;

namespace Agilent.SA.Application.ResourceCatalog.files {
    public static class MessageResource {
        private static ResourceManager resourceMan;

        public static ResourceManager ResourceManager {
            get {
                if (resourceMan == null) {
                    resourceMan = new ResourceManager(typeof(MessageResource));
                }
                return resourceMan;
            }
        }

        public static CultureInfo Culture { get; set; }

        public static string Common_IFGainAutorangeWithDBus { get { return ResourceManager.GetString("Common_IFGainAutorangeWithDBus", Culture); } }
        public static string MsgXAxisUnit { get { return ResourceManager.GetString("MsgXAxisUnit", Culture); } }
        public static string MsgXAxisUnitHeader { get { return ResourceManager.GetString("MsgXAxisUnitHeader", Culture); } }
    }
}
