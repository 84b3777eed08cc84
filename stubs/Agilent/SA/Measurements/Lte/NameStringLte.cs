// Stand-in for the host's LTE parameter name helper: the names of the per user parameter arrays.
namespace Agilent.SA.Measurements.Lte {
    public static class NameStringLte {
        /// <summary>The array of a user setting: downlink or uplink users, the decoded PDSCH users apart.</summary>
        public static string GetArrayKey(string suffix, bool downlink, bool decoded = false) {
            return (downlink ? "DemodLTEDlUser" : "DemodLTEUlUser") + (decoded ? "Decoded" : string.Empty) + suffix;
        }
    }
}
