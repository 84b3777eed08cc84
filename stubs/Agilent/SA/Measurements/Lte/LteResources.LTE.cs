// Stand-in for the host's LTE label catalog under the LTE object model's namespace: labels read from the LTE label catalog (stubs/MeasCore/VxaMeas/LteMeasurement/LteResources.resx).
namespace Agilent.SA.Measurements.LTE {
    public static class LteResources {
        private static readonly System.Resources.ResourceManager Manager =
            new System.Resources.ResourceManager("Agilent.SA.MeasCore.VxaMeas.LteMeasurement.LteResources", typeof(LteResources).Assembly);

        public static string AntennaDetect { get { return Manager.GetString("AntennaDetect"); } }
        public static string AntennaPath { get { return Manager.GetString("AntennaPath"); } }
        public static string Auto { get { return Manager.GetString("Auto"); } }
        public static string CarrierAllocated { get { return Manager.GetString("CarrierAllocated"); } }
        public static string CrsPorts { get { return Manager.GetString("CrsPorts"); } }
        public static string HalfSubcarrier { get { return Manager.GetString("HalfSubcarrier"); } }
        public static string Inactive { get { return Manager.GetString("Inactive"); } }
        public static string NumCrsPorts { get { return Manager.GetString("NumCrsPorts"); } }
        public static string NumberOf { get { return Manager.GetString("NumberOf"); } }
        public static string Off { get { return Manager.GetString("Off"); } }
        public static string On { get { return Manager.GetString("On"); } }
        public static string PssSssAnt { get { return Manager.GetString("PssSssAnt"); } }
        public static string PuschDft { get { return Manager.GetString("PuschDft"); } }
        public static string RefCrsPort { get { return Manager.GetString("RefCrsPort"); } }
        public static string Shift { get { return Manager.GetString("Shift"); } }
        public static string Swap { get { return Manager.GetString("Swap"); } }
        public static string SyncFormat { get { return Manager.GetString("SyncFormat"); } }
        public static string SyncType { get { return Manager.GetString("SyncType"); } }
        public static string Threshold { get { return Manager.GetString("Threshold"); } }
    }
}
