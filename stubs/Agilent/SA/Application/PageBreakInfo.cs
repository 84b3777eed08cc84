// Stand-in for the host's page break of a menu: a hidden key that marks where the menu's next page begins.
namespace Agilent.SA.Application {
    public class PageBreakInfo : ImmediateActionSoftKeyInfo {
        public PageBreakInfo() {
            Name = "PageBreak";
            Visible = false;
        }
    }
}
