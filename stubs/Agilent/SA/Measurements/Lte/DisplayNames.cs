// Stand-in for the host's LTE trace name helper: a trace name's component carrier suffix.
namespace Agilent.SA.Measurements.Lte {
    public static class DisplayNames {
        /// <summary>The trace name for a carrier: carrier 0 keeps the name, the others get " CCn" appended.</summary>
        public static string GetRightName(string name, int carrier) {
            int cut = name.IndexOf(" CC", System.StringComparison.Ordinal);
            string plain = cut >= 0 ? name.Substring(0, cut) : name;
            return carrier <= 0 ? plain : plain + " CC" + carrier;
        }
    }
}
