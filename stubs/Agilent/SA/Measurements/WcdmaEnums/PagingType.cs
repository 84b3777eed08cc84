// Stand-in for the host's W-CDMA paging of a result table: page and scroll steps.
namespace Agilent.SA.Measurements.WcdmaEnums {
    public enum PagingType {
        PrevPage,
        NextPage,
        ScrollUp,
        ScrollDown,
        FirstPage,
        LastPage,
    }
}
