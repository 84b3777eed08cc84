// Stand-in for the host's message box text catalog: the strings MeasPresentation reads, from MessageResource.resx beside this file.
using System.Globalization;
using System.Resources;

namespace Agilent.SA.Application.ResourceCatalog.files {
    public class MessageResource {
        protected MessageResource() { }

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
        public static string MsgDeleteExtLO { get { return ResourceManager.GetString("MsgDeleteExtLO", Culture); } }
        public static string MsgDeleteExtLOHeader { get { return ResourceManager.GetString("MsgDeleteExtLOHeader", Culture); } }
        public static string MsgDeleteSignal { get { return ResourceManager.GetString("MsgDeleteSignal", Culture); } }
        public static string MsgDeleteAllSignal { get { return ResourceManager.GetString("MsgDeleteAllSignal", Culture); } }
        public static string MsgDeleteMarkSignal { get { return ResourceManager.GetString("MsgDeleteMarkSignal", Culture); } }
        public static string MsgDeleteUnMarkSignal { get { return ResourceManager.GetString("MsgDeleteUnMarkSignal", Culture); } }
        public static string MsgCorrGroupImport { get { return ResourceManager.GetString("MsgCorrGroupImport", Culture); } }
        public static string MsgCorrGroupImportHeader { get { return ResourceManager.GetString("MsgCorrGroupImportHeader", Culture); } }
        public static string MsgDeleteAllDisturbances { get { return ResourceManager.GetString("MsgDeleteAllDisturbances", Culture); } }
    }
}
