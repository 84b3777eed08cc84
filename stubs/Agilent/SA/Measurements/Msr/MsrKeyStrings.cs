// Stand-in for the host's MsrKeyStrings: the names of each radio format's three parameter-set dictionaries in the measurement's dictionary.
namespace Agilent.SA.Measurements.Msr {
    public static class MsrKeyStrings {
        public static readonly string[] Cdma2kParamSet = { "Cdma2kParamSet1", "Cdma2kParamSet2", "Cdma2kParamSet3" };
        public static readonly string[] EvdoParamSet = { "EvdoParamSet1", "EvdoParamSet2", "EvdoParamSet3" };
        public static readonly string[] GsmParamSet = { "GsmParamSet1", "GsmParamSet2", "GsmParamSet3" };
        public static readonly string[] LteFddParamSet = { "LteFddParamSet1", "LteFddParamSet2", "LteFddParamSet3" };
        public static readonly string[] LteTddParamSet = { "LteTddParamSet1", "LteTddParamSet2", "LteTddParamSet3" };
        public static readonly string[] TdscdmaParamSet = { "TdscdmaParamSet1", "TdscdmaParamSet2", "TdscdmaParamSet3" };
        public static readonly string[] WcdmaParamSet = { "WcdmaParamSet1", "WcdmaParamSet2", "WcdmaParamSet3" };
    }
}
