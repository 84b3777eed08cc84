// Stand-in for the host's LTE measurement resources: its assembly holds the LTE label catalog
// Agilent.SA.MeasCore.VxaMeas.LteMeasurement.LteResources (stubs/MeasCore/VxaMeas/LteMeasurement/LteResources.resx), read by the labels below.
namespace Agilent.SA.Measurements.Lte {
    public static class LteResources {
        private static readonly System.Resources.ResourceManager Manager =
            new System.Resources.ResourceManager("Agilent.SA.MeasCore.VxaMeas.LteMeasurement.LteResources", typeof(LteResources).Assembly);

        public static string Basic { get { return Manager.GetString("Basic"); } }
        public static string CrossCarriers { get { return Manager.GetString("CrossCarriers"); } }
        public static string MeasSummary { get { return Manager.GetString("MeasSummary"); } }
        public static string MimoSummary { get { return Manager.GetString("MimoSummary"); } }
        public static string PresetView { get { return Manager.GetString("PresetView"); } }
        public static string RBSlotMes { get { return Manager.GetString("RBSlotMes"); } }
        public static string SubcarrierMeas { get { return Manager.GetString("SubcarrierMeas"); } }
    }
}
