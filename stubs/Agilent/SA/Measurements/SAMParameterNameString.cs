// Stand-in for the host's names of the simple analysis measurements' common parameters: the view shown, the selected result row, and whether the summary shows every item.
namespace Agilent.SA.Measurements {
    public static class SAMParameterNameString {
        public const string ViewSelect = "ViewSelect";
        public const string SelectedRowNum = "SelectedRowNum";
        public const string ShowAllSummaryItems = "ShowAllSummaryItems";
    }
}
