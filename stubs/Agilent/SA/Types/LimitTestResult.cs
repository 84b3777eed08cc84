// Stand-in for the host's limit test result: the outcomes a pass/fail indicator shows.
namespace Agilent.SA.Types {
    public enum LimitTestResult {
        Pass,
        Fail,
        Off,
        None,
        NotTested,
        Disable,
        Undefined = None,
        FAIL = 7,
    }
}
