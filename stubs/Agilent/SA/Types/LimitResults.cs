// Stand-in for the host's limit test results: off, passed or failed, as the numbers a limit check returns.
namespace Agilent.SA.Types {
    public static class LimitResults {
        public const int OFF = 0;
        public const int PASS = 1;
        public const int FAIL = 2;
    }
}
