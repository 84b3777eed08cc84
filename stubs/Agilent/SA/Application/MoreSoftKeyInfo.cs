// Stand-in for the host's MoreSoftKeyInfo: a More key that knows how many pages it pages through.
namespace Agilent.SA.Application {
    public class MoreSoftKeyInfo : ImmediateActionSoftKeyInfo, IMoreSoftKeyInfo {
        public MoreSoftKeyInfo() {
            NumberOfPages = 1;
            SetMultilineLabels("More");
        }

        public int NumberOfPages { get; set; }
        public bool InAllPages { get; set; }
    }
}
