// Stand-in for the host's ClickRateLqType choices of the DisturbanceAnalyzer measurement: Lq from the click rate the analysis measured (TR, the analysis level) or from the user's click rate.
namespace Agilent.SA.Measurements.DisturbanceAnalyzer {
    public enum ClickRateLqType {
        TR,
        UserDefined,
        AnalysisLevel = TR,
    }
}
