// Stand-in for the host's IMoreSoftKeyInfo: the More key of a panel, paging through its pages.
namespace Agilent.SA.Application {
    public interface IMoreSoftKeyInfo : ISoftKeyInfo {
        int NumberOfPages { get; set; }
        bool InAllPages { get; set; }
    }
}
