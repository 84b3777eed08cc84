// Stand-in for the host's names of the parameters every summary (SAM) measurement shares: the view choice, the "show all summary items" switch and the selected row.
namespace Agilent.SA.Measurements {
    public static class SAMParameterNameString {
        public const string ViewSelect = "SAM_ViewSelect";
        public const string ShowAllSummaryItems = "SAM_ShowAllSummaryItems";
        public const string SelectedRowNum = "SAM_SelectedRowNum";
    }
}
