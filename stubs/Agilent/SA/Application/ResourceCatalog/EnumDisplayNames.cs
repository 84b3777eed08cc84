// Stand-in for the host's enum display-name catalog: the strings MeasPresentation reads, from EnumDisplayNames.resx beside this file.
using System.Globalization;
using System.Resources;

namespace Agilent.SA.Application.ResourceCatalog {
    public class EnumDisplayNames {
        protected EnumDisplayNames() { }

        private static ResourceManager resourceMan;

        public static ResourceManager ResourceManager {
            get {
                if (resourceMan == null) {
                    resourceMan = new ResourceManager(typeof(EnumDisplayNames));
                }
                return resourceMan;
            }
        }

        public static CultureInfo Culture { get; set; }

        public static string GpsaBalance { get { return ResourceManager.GetString("GpsaBalance", Culture); } }
        public static string GpsaBestSpurs { get { return ResourceManager.GetString("GpsaBestSpurs", Culture); } }
        public static string GpsaClose { get { return ResourceManager.GetString("GpsaClose", Culture); } }
        public static string GpsaFMT { get { return ResourceManager.GetString("GpsaFMT", Culture); } }
        public static string GpsaFast { get { return ResourceManager.GetString("GpsaFast", Culture); } }
        public static string GpsaPxi { get { return ResourceManager.GetString("GpsaPxi", Culture); } }
        public static string GpsaTV { get { return ResourceManager.GetString("GpsaTV", Culture); } }
        public static string GpsaTrigAlarm { get { return ResourceManager.GetString("GpsaTrigAlarm", Culture); } }
        public static string GpsaTrigExternal1 { get { return ResourceManager.GetString("GpsaTrigExternal1", Culture); } }
        public static string GpsaTrigExternal2 { get { return ResourceManager.GetString("GpsaTrigExternal2", Culture); } }
        public static string GpsaTrigFree { get { return ResourceManager.GetString("GpsaTrigFree", Culture); } }
        public static string GpsaTrigIfVideo { get { return ResourceManager.GetString("GpsaTrigIfVideo", Culture); } }
        public static string GpsaTrigLan { get { return ResourceManager.GetString("GpsaTrigLan", Culture); } }
        public static string GpsaTrigLine { get { return ResourceManager.GetString("GpsaTrigLine", Culture); } }
        public static string GpsaTrigPeriod { get { return ResourceManager.GetString("GpsaTrigPeriod", Culture); } }
        public static string GpsaTrigRfBurst { get { return ResourceManager.GetString("GpsaTrigRfBurst", Culture); } }
        public static string GpsaTrigVideo { get { return ResourceManager.GetString("GpsaTrigVideo", Culture); } }
        public static string GpsaWide { get { return ResourceManager.GetString("GpsaWide", Culture); } }
        public static string MwPathFullLabel { get { return ResourceManager.GetString("MwPathFullLabel", Culture); } }
        public static string MwPathLNPLabel { get { return ResourceManager.GetString("MwPathLNPLabel", Culture); } }
        public static string MwPathMPBLabel { get { return ResourceManager.GetString("MwPathMPBLabel", Culture); } }
        public static string MwPathStandardLabel { get { return ResourceManager.GetString("MwPathStandardLabel", Culture); } }
        public static string Explicit { get { return ResourceManager.GetString("Explicit", Culture); } }
        public static string Level { get { return ResourceManager.GetString("Level", Culture); } }
        public static string SweepSpeed { get { return ResourceManager.GetString("SweepSpeed", Culture); } }
        public static string CommonCont { get { return ResourceManager.GetString("CommonCont", Culture); } }
        public static string GsmBurst { get { return ResourceManager.GetString("GsmBurst", Culture); } }
        public static string AvgTypeLogPwrRB { get { return ResourceManager.GetString("AvgTypeLogPwrRB", Culture); } }
        public static string AvgTypeRmsPwrRB { get { return ResourceManager.GetString("AvgTypeRmsPwrRB", Culture); } }
    }
}
