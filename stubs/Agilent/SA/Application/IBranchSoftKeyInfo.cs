// Stand-in for the host's IBranchSoftKeyInfo: a key that opens another soft panel (its BranchContext) through the panel manager.
using Agilent.SA.AppCommon;

namespace Agilent.SA.Application {
    public interface IBranchSoftKeyInfo : ISoftKeyInfo {
        BranchStyle ButtonStyle { get; set; }
        SoftPanelActivationInfo BranchContext { get; set; }
        string IndirectText { get; set; }
        OneOfNMenuInfo OneOfNMenuInfo { get; set; }
        bool AutoExpandOneOfNMenu { get; set; }
    }
}
