// Stand-in for the host's help topics of the limit menus (kept only).
namespace Agilent.SA.Application.ResourceCatalog {
    public enum HelpContext {
        LimitPanelOffsets = 32304,
        LimitPanelOffsets_XOffset,
        LimitPanelOffsets_YOffset,
        LimitPanelOffsets_ApplyOffsets,
    }
}
