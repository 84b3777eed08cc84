// Stand-in for the host's GSM definitions: whether a base station transmits one carrier or several.
namespace Agilent.SA.Measurements {
    public static class GsmDefs {
        /// <summary>More than one carrier is set up for the base station.</summary>
        public static bool IsMultiCarrier(GsmBtsClass btsClass, int numberOfCarriers) {
            return numberOfCarriers > 1;
        }

        public static bool IsSingleCarrier(GsmBtsClass btsClass, int numberOfCarriers) {
            return !IsMultiCarrier(btsClass, numberOfCarriers);
        }
    }
}
