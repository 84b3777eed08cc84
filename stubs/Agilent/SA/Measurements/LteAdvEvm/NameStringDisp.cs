// Stand-in for the host's LTE-Advanced display name strings: per trace, its component carrier and its result name.
namespace Agilent.SA.Measurements.LteAdvEvm {
    public static class NameStringDisp {
        public static readonly string[] SelectCCForTrace = { "SelectCCForTrace1", "SelectCCForTrace2", "SelectCCForTrace3", "SelectCCForTrace4" };
        public static readonly string[] SelectNameForTrace = { "SelectNameForTrace1", "SelectNameForTrace2", "SelectNameForTrace3", "SelectNameForTrace4" };
    }
}
