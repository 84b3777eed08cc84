// Stand-in for the host's SoftpanelStyles: the usual key styles of the soft panels, one value a kind of key.
namespace Agilent.SA.AppCommon {
    public static class SoftpanelStyles {
        public static readonly BranchStyle Branch = BranchStyle.Normal;
        public static readonly BranchStyle BranchSupplemental = BranchStyle.Normal;
        public static readonly GreenButtonStyle Green = GreenButtonStyle.Plain;
        public static readonly ImmediateActionStyle Immediate = ImmediateActionStyle.Normal;
        public static readonly ImmediateActionStyle ImmediateNoArrow = ImmediateActionStyle.NoArrow;
        public static readonly RotaryStyle Rotary = RotaryStyle.Normal;
    }
}
