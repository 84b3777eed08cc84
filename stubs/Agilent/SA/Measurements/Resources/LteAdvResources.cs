// Stand-in for the host's LTE-Advanced measurement resources: labels read from LteAdvResources.resx beside it.
namespace Agilent.SA.Measurements.Resources {
    public static class LteAdvResources {
        private static readonly System.Resources.ResourceManager Manager =
            new System.Resources.ResourceManager("Agilent.SA.Measurements.Resources.LteAdvResources", typeof(LteAdvResources).Assembly);

        public static string Aggregated { get { return Manager.GetString("Aggregated"); } }
        public static string AvgSetupPanel_Title { get { return Manager.GetString("AvgSetupPanel_Title"); } }
        public static string B10M { get { return Manager.GetString("B10M"); } }
        public static string B10M_Readback { get { return Manager.GetString("B10M_Readback"); } }
        public static string B10M_Sup { get { return Manager.GetString("B10M_Sup"); } }
        public static string B15M { get { return Manager.GetString("B15M"); } }
        public static string B15M_Readback { get { return Manager.GetString("B15M_Readback"); } }
        public static string B15M_Sup { get { return Manager.GetString("B15M_Sup"); } }
        public static string B1M4 { get { return Manager.GetString("B1M4"); } }
        public static string B1M4_Readback { get { return Manager.GetString("B1M4_Readback"); } }
        public static string B1M4_Sup { get { return Manager.GetString("B1M4_Sup"); } }
        public static string B200K { get { return Manager.GetString("B200K"); } }
        public static string B200K_Sup { get { return Manager.GetString("B200K_Sup"); } }
        public static string B20M { get { return Manager.GetString("B20M"); } }
        public static string B20M_Readback { get { return Manager.GetString("B20M_Readback"); } }
        public static string B20M_Sup { get { return Manager.GetString("B20M_Sup"); } }
        public static string B3M { get { return Manager.GetString("B3M"); } }
        public static string B3M_Readback { get { return Manager.GetString("B3M_Readback"); } }
        public static string B3M_Sup { get { return Manager.GetString("B3M_Sup"); } }
        public static string B5M { get { return Manager.GetString("B5M"); } }
        public static string B5M_Readback { get { return Manager.GetString("B5M_Readback"); } }
        public static string B5M_Sup { get { return Manager.GetString("B5M_Sup"); } }
        public static string Carrier1BW { get { return Manager.GetString("Carrier1BW"); } }
        public static string Carrier2BW { get { return Manager.GetString("Carrier2BW"); } }
        public static string Carrier3BW { get { return Manager.GetString("Carrier3BW"); } }
        public static string Carrier4BW { get { return Manager.GetString("Carrier4BW"); } }
        public static string Carrier5BW { get { return Manager.GetString("Carrier5BW"); } }
        public static string CarrierInSB { get { return Manager.GetString("CarrierInSB"); } }
        public static string CarrierIndex { get { return Manager.GetString("CarrierIndex"); } }
        public static string CarrierSide { get { return Manager.GetString("CarrierSide"); } }
        public static string Channel { get { return Manager.GetString("Channel"); } }
        public static string DwGpUpLen { get { return Manager.GetString("DwGpUpLen"); } }
        public static string InSubblock { get { return Manager.GetString("InSubblock"); } }
        public static string Index { get { return Manager.GetString("Index"); } }
        public static string MaxComponentCarriers { get { return Manager.GetString("MaxComponentCarriers"); } }
        public static string PresetToStdTitle { get { return Manager.GetString("PresetToStdTitle"); } }
        public static string SysBandwidth { get { return Manager.GetString("SysBandwidth"); } }
        public static string UlDlAlloc { get { return Manager.GetString("UlDlAlloc"); } }
    }
}
