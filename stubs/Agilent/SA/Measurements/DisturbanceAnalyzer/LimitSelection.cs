// Stand-in for the host's LimitSelection choices of the DisturbanceAnalyzer measurement: the limit from the CISPR table or the user's.
namespace Agilent.SA.Measurements.DisturbanceAnalyzer {
    public enum LimitSelection {
        UseTable,
        UserDefined,
    }
}
