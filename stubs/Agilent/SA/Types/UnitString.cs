// Stand-in for the host's unit labels of a result.
namespace Agilent.SA.Types {
    public static class UnitString {
        public const string DBC = "dBc";
        public const string DBM = "dBm";
    }
}
